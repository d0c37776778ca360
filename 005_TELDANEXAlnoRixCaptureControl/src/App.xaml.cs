using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Control
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Window
        /// </summary>
        public static MainWindow MainWin;

        /// <summary>
        /// Last TCP port tried for the control service
        /// </summary>
        private static int tcpPort;

        /// <summary>
        /// Startup Event: "&lt;parent process id&gt;" hosts the service on a named pipe,
        /// "&lt;parent process id&gt; &lt;ip&gt; &lt;port&gt;" over TCP.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            if (e.Args.Length == 1 || e.Args.Length == 3)
            {
                string id = e.Args[0];
                string ip = string.Empty;
                string port = string.Empty;
                if (e.Args.Length == 3)
                {
                    ip = e.Args[1];
                    port = e.Args[2];
                    int.TryParse(port, out tcpPort);
                }

                LoggerPSC.Init(CommonFunc.LOG_HEADER_CONTROLPROC);

                MainWin = new MainWindow(id, ip, port);
                Application.Current.MainWindow = MainWin;
                MainWin.Show();
            }
            else
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// The next TCP port above the last one tried that nothing listens on; 65535 when none is left.
        /// </summary>
        /// <returns>port number</returns>
        public static int FindNextAvailableTCPPort()
        {
            IPEndPoint[] listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            while (++tcpPort < 65535)
            {
                if (!listeners.Any(listener => listener.Port == tcpPort))
                {
                    return tcpPort;
                }
            }
            return 65535;
        }

        /// <summary>
        /// Keeps the process alive when the session ends; its lifetime follows the parent process.
        /// </summary>
        /// <param name="e"><see cref="SessionEndingCancelEventArgs"/></param>
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            try
            {
                base.OnSessionEnding(e);
                e.Cancel = true;
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnSessionEnding.ErrorCode:{0}", err.Message));
            }
        }
    }
}
