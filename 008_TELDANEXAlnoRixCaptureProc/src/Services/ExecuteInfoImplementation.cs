/*
 * Answers IExecuteInfo queries by reading release and suspend state from the application's main
 * window. Other code can ask whether a release or suspend operation is executing and whether one
 * was called for a given job ID. Connect always returns true. Both state getters return true on an
 * exception, so a failed read is treated as still executing.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    public class ExecuteInfoImplementation : IExecuteInfo
    {
        private MainWindow MainWin
        {
            get { return App.mainWin; }
        }

        private CommonFunc.RELEASE_EXEC_STATE ReleaseExecState
        {
            get { return MainWin.ReleaseExecState; }
        }

        private string ReleaseExecJobID
        {
            get { return this.MainWin.ReleaseExecJobID; }
        }

        private CommonFunc.SUSPEND_EXEC_STATE SuspendExecState
        {
            get { return MainWin.SuspendExecState; }
        }

        private string SuspendExecJobID
        {
            get { return MainWin.SuspendExecJobID; }
        }

        /// <summary>
        /// 接続
        /// </summary>
        /// <returns>変換処理が正常に完了したかどうか</returns>
        public bool Connect()
        {
            return true;
        }

        /// <summary>
        /// 開放処理実行中の場合はTrue, それ以外はFalse
        /// 自身開放処理実行中子プロセスが処理を強制終了されないために使用
        /// 例外が発生したときのフェールセーフ策でtrueを返す。
        /// </summary>
        /// <returns></returns>
        public bool GetReleaseCurrentState()
        {
            bool result = false;
            try
            {
                // The state is read through App.mainWin, so a null main window surfaces here as an
                // exception and is reported as executing.
                result = ReleaseExecState.Equals(CommonFunc.RELEASE_EXEC_STATE.EXECUTING);
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetReleaseCurrentState.Error:{0}", ex.Message));
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 開放処理が呼び出されていればTrue, それ以外はFalse
        /// 自身開放処理実行中子プロセスが処理を強制終了されないために使用
        /// </summary>
        /// <returns></returns>
        public bool CheckReleaseCallSuccess(string jobID)
        {
            // A null or empty stored job ID means no release call is recorded, so false is
            // returned even when jobID is also empty. Otherwise the comparison is ordinal and
            // case-sensitive.
            if (string.IsNullOrEmpty(ReleaseExecJobID))
            {
                return false;
            }

            return this.ReleaseExecJobID.Equals(jobID);
        }


        /// <summary>
        /// 中断処理実行中の場合はTrue, それ以外はFalse
        /// 自身開放処理実行中子プロセスが処理を強制終了されないために使用
        /// </summary>
        /// <returns></returns>
        public bool GetSuspendCurrentState()
        {
            bool result = false;
            try
            {
                result = SuspendExecState.Equals(CommonFunc.SUSPEND_EXEC_STATE.EXECUTING);
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetSuspendCurrentState.Error:{0}", ex.Message));
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 中断処理が呼び出されていればTrue, それ以外はFalse
        /// 自身開放処理実行中子プロセスが処理を強制終了されないために使用
        /// </summary>
        /// <returns></returns>
        public bool CheckSuspendCallSuccess(string jobID)
        {
            // Same rule as the release check, applied to the suspend job ID. Unlike the state
            // getters, an exception here propagates to the caller.
            if (string.IsNullOrEmpty(SuspendExecJobID))
            {
                return false;
            }

            return this.SuspendExecJobID.Equals(jobID);
        }
    }
}
