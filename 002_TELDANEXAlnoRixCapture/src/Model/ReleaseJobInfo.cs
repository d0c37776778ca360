/*
 * Keeps a job identifier, a profile name and a suspend-data bean together as one read-only record.
 * All three values are set once through the constructor and are exposed only through getters, so
 * nothing in this class changes them after construction. A holder can keep the record and read the
 * three values back later.
 */
namespace TELDANEX.AlnoRix.Capture.Model
{
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using System.Reflection;

    /// <summary>
    /// ジョブタブの情報を保存（解放用）
    /// </summary>
    public class ReleaseJobInfo
    {
        /// <summary>ジョブID</summary>
        private string jobId;
        /// <summary>プロファイル名</summary>
        private string profileName;

        /// <summary>中断データ</summary>
        private SuspendJobBean suspendJobBean;

        /// <summary>
        /// ジョブID プロパティ
        /// </summary>
        public string JobId
        {
            get
            {
                return this.jobId;
            }
        }

        /// <summary>
        /// プロファイル名 プロパティ
        /// </summary>
        public string ProfileName
        {
            get
            {
                return this.profileName;
            }
        }

        /// <summary>
        /// 中断データ プロパティ
        /// </summary>
        public SuspendJobBean SuspendJobBean
        {
            get
            {
                return suspendJobBean;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="jobId">ジョブID</param>
        /// <param name="profileName">プロファイル名</param>
        /// <param name="suspendJobBean">中断データ</param>
        public ReleaseJobInfo(string jobId, string profileName, SuspendJobBean suspendJobBean)
        {
            // The constructor does no checks, so null or empty arguments are stored as given. The
            // Debug calls around the assignments only trace entry and exit.
            LoggerPSC.Default.Debug(string.Format("ReleaseJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));
            this.jobId = jobId;
            this.suspendJobBean = suspendJobBean;
            this.profileName = profileName;
            LoggerPSC.Default.Debug(string.Format("ReleaseJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
