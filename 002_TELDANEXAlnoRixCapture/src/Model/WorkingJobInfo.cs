using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// ジョブ関連情報
    /// </summary>
    public class WorkingJobInfo
    {
        /// <summary>
        /// ジョブID
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// バッチ名
        /// </summary>
        public string BatchName { get; set; }

        /// <summary>
        /// プロファイル名
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// アップロードの種類
        /// </summary>
        public CommonFunc.PROCESS_TYPE Type { get; set; }

        /// <summary>
        /// 作業中ジョブ種別
        /// </summary>
        public CommonFunc.WORKING_JOB_TYPE WorkingJobType { get; set; }

        /// <summary>
        /// アップロードジョブ完了通知処理済みのフラグ
        /// </summary>
        public bool HasNotified { get; set; }

        /// <summary>
        /// 中止指示ありのフラグ
        /// </summary>
        public bool Abort { get; set; }

        /// <summary>
        /// 自動中止可能のフラグ
        /// </summary>
        public bool CanDoAutoAbort { get; set; }

        /// <summary>
        /// 中断可能のフラグ
        /// </summary>
        public bool CanDoAbort { get; set; }

        /// <summary>
        /// バッチリリースリトライ中の場合、true。
        /// </summary>
        public bool IsBatchRelease { get; set; }

        /// <summary>
        /// ジョブ一覧表示用モデル
        /// </summary>
        public WorkingJobItemViewModel ItemViewModel { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="jobId">JobID</param>
        /// <param name="batchName">バッチ 名前</param>
        /// <param name="profileName">ドキュメントタイプ プロファイル名</param>
        /// <param name="type">アップロードの種類</param>
        public WorkingJobInfo(string jobId, string batchName, string profileName, CommonFunc.PROCESS_TYPE type)
        {
            // Entry and exit are logged at Debug level only.
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            JobId = jobId;
            BatchName = batchName;
            ProfileName = profileName;
            Type = type;
            // A new job starts as NORMAL and not yet notified. It can be aborted by the user but
            // not auto-aborted, and it is not a batch-release retry. Abort stays false and
            // ItemViewModel stays null until the caller sets them.
            HasNotified = false;
            WorkingJobType = CommonFunc.WORKING_JOB_TYPE.NORMAL;
            CanDoAutoAbort = false;
            CanDoAbort = true;
            IsBatchRelease = false;
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
