/*
 * Starts the detection process from a command line of exactly two arguments, a key and a process
 * id, both handed to MainWindow, and shuts down at once for any other count. Both loggers are
 * initialised before the window exists, so later log lines carry their headers. At session end it
 * lets the SessionEnding handlers run and then asks the system to cancel the end.
 */
using TELDANEX.AlnoRix.Capture.DetectProc.Barcode;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.DetectProc
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 通信作成
        /// </summary>
        private const string PortReleaseGuid = "9D2AC89A-B1FF-47D8-B9AF-8A5E088004D3";

        /// <summary>
        /// Window
        /// </summary>
        public static MainWindow MainWin;

        /// <summary>
        /// Startup Event
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Must come before any Logger.Default access, because the header is read only when
            // Default first builds its appender.
            Logger.Init("PSCDetectProc");

            if (e.Args.Length == 2)
            {
                string key = e.Args[0];
                string id = e.Args[1];
                
                LoggerPSC.Init(CommonFunc.LOG_HEADER_DETECTPROC);

                MainWin = new MainWindow(key, id);
                Application.Current.MainWindow = MainWin;
                MainWin.Show();
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// 擬似的に画面のクローズイベントを作る
        /// <see cref="Application"/>の仮想メソッド
        /// </summary>
        /// <param name="e"><see cref="SessionEndingCancelEventArgs"/></param>
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            try
            {
                base.OnSessionEnding(e);
                // Set after base.OnSessionEnding, which raises SessionEnding, so MainWindow's
                // handler shows its modal dialog first and only then is the end cancelled.
                e.Cancel = true;
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnSessionEnding.ErrorCode:{0}", err.Message));
            }
        }
    }
}
