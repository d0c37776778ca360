/*
 * Starts a WPF process from its command-line arguments: a key, a server temp path, and an optional
 * log server and log level. It sets up logging with a header chosen from the key, creates a local
 * and a global named mutex, and then shows a MainWindow built from those arguments. If the
 * arguments are missing or the key is not accepted, the app shuts down instead. On exit the
 * process is ended outright, and a Windows session-ending request is answered by asking to cancel
 * it.
 */
using System;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>排他制御セマフォ</summary>
        private static Mutex _mutexAdmin = null;
        /// <summary>排他制御セマフォ</summary>
        private static Mutex _globlemutexAdmin = null;
        /// <summary>ローカル排他制御フラグ</summary>
        private bool m_bLocalMutexCreated = false;
        /// <summary>グローバル排他制御フラグ</summary>
        private bool m_bGlobalMutexCreated = false;
        /// <summary>MainWindow</summary>
        public static MainWindow mainWin = null;

        /// <summary>
        /// アプリケーション起動時の処理
        /// </summary>
        /// <param name="e">StartupEventArgs</param>
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);
            // Both the key and the server temp path are required; with fewer than two arguments
            // the app shuts down before any logging is set up.
            if (e.Args.Length > 1)
            {
                string strKey = e.Args[0];
                string strServerTempPath = e.Args[1];
                string strLogServer = "";
                string strLogLevel = "";
                // Log server and level are read only when there are exactly four arguments; with
                // three, both stay empty strings.
                if(e.Args.Length == 4)
                {
                    strLogServer = e.Args[2];
                    strLogLevel = e.Args[3];
                }


                // A key not found in CommonFunc.PROC_KEY_LIST leads straight to shutdown, so
                // nothing is logged for it.
                if (Array.IndexOf(CommonFunc.PROC_KEY_LIST, strKey) != -1)
                {
                    // The logger must be initialised before the mutex methods run, because they
                    // write through LoggerPSC.Default.
                    LoggerPSC.Init(GetLogHeader(strKey));   // Logger初期化

                    // The result only decides whether a debug line is written; startup goes on
                    // either way, even when the named mutex already existed.
                    if (bIsLocalMutexCreated())
                    {
                        LoggerPSC.Default.Debug(string.Format("Local mutex created success!"));
                    }

                    if (bIsGlobalMutexCreated())
                    {
                        LoggerPSC.Default.Debug(string.Format("Global mutex created success!"));
                    }
                    // The window is kept in a static field, so other code can reach it as
                    // App.mainWin as well as through Application.MainWindow.
                    mainWin = new MainWindow(strKey, strServerTempPath, strLogServer, strLogLevel);
                    this.MainWindow = mainWin;

                    mainWin.Show();
                }
                else
                {
                    // shut down
                    Current.Shutdown();
                }
            }
            else
            {
                // shut down
                Current.Shutdown();
            }
        }
        /// <summary>
        /// アプリケーション終了時の処理
        /// </summary>
        /// <param name="e">ExitEventArgs</param>
        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            base.OnExit(e);

            // 強制終了
            try
            {
                // Environment.Exit(0) ends the whole process with exit code 0, including any
                // threads still running; a failure is retried once and a second failure is
                // ignored.
                Environment.Exit(0);
            }
            catch
            {
                try
                {
                    Environment.Exit(0);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// OS終了イベント処理
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnSessionEnding(System.Windows.SessionEndingCancelEventArgs e)
        {
          try
          {
            base.OnSessionEnding(e);

            // Setting Cancel to true asks Windows to cancel the logoff or shutdown; any exception
            // is only logged.
            e.Cancel = true;
          }
          catch (Exception ex)
          {
            LoggerPSC.Default.Error(string.Format("Failed to OnSessionEnding.ErrorCode:{0}", ex.Message));
          }
        }

        /// <summary>
        /// ローカル排他の状態取得
        /// </summary>
        /// <returns>状態（true：作成処理成功 ／ false：作成処理失敗）</returns>
        private bool bIsLocalMutexCreated()
        {
            try
            {
                //排他制御
                _mutexAdmin = new Mutex(false, "TELDANEX.AlnoRix.Capture.Proc", out m_bLocalMutexCreated);
                if (m_bLocalMutexCreated)
                {
                    LoggerPSC.Default.Debug(string.Format("Local mutex was created!"));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Local mutex was created! " + ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// グローバル排他の状態取得
        /// </summary>
        /// <returns>状態（true：作成処理成功 ／ false：作成処理失敗）</returns>
        private bool bIsGlobalMutexCreated()
        {
            try
            {
                // The Global\ prefix places this mutex in the namespace shared by all sessions.
                _globlemutexAdmin = new Mutex(false, "Global\\GPFU.AlnoRix.Capture.Proc", out m_bGlobalMutexCreated);
                if (m_bGlobalMutexCreated)
                {
                    LoggerPSC.Default.Debug(string.Format("Global mutex was created!"));
                }

                // Grants Everyone full control; this is applied even when the mutex already
                // existed, and if it throws, false is returned while the mutex stays assigned.
                MutexAccessRule rule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                MutexSecurity mSec = new MutexSecurity();
                mSec.AddAccessRule(rule);
                _globlemutexAdmin.SetAccessControl(mSec);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Global mutex was created! " + ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// ログヘッダの取得
        /// </summary>
        /// <param name="procKey">プロセスキー</param>
        private string GetLogHeader(string procKey)
        {
            string strLogHeader = string.Empty;

            // Maps the three known keys to their log headers; any other key yields string.Empty.
            switch(procKey)
            {
                case "SCAN":
                    strLogHeader = CommonFunc.LOG_HEADER_SCANPROC;

                    break;
                case "SUSPEND":
                    strLogHeader = CommonFunc.LOG_HEADER_SUSPENDPROC;

                    break;
                case "RELEASE":
                    strLogHeader = CommonFunc.LOG_HEADER_RELEASEPROC;

                    break;
            }
            return strLogHeader;
        }

    }
}
