/*
 * Hosts the IControl WCF service from a WPF window and keeps the application running only while
 * its checks pass. With no ip or port it listens on a local named pipe; otherwise it listens on
 * TCP and, if opening fails, retries with a port from App.FindNextAvailableTCPPort. Once the host
 * is open, a one-second dispatcher timer reports the port to the storage profile service in TCP
 * mode, watches the capture process in pipe mode, and checks running jobs in the release and
 * suspend queues. A failure while loading or in any tick shuts the application down.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Control.Services;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows.Controls;
using System.Diagnostics;
using SessionEndingDlg = TELDANEX.AlnoRix.Capture.DetectProc.SessionEndingDlg;

namespace TELDANEX.AlnoRix.Capture.Control
{
    /// <summary>
    /// MainWindow.xaml 
    /// </summary>
    public partial class MainWindow : Window
    {
        private ServiceHost ControlServiceHost = null;
        private string ip = "";
        private string port = "";
        private string captureProcessId = "";
        private DispatcherTimer timer;
        private Process captureProc = null;
        /// <summary>
        /// Set to true only on the TCP path of OpenService, and read by timer_Tick to decide
        /// whether to report the port.
        /// </summary>
        private bool isServer = false;
        private SessionEndingDlg sessionEndDlg = null;

        public bool IsServer
        {
            get { return isServer; }
        }

        /// <summary>
        /// An empty ip or port selects named-pipe mode, where id must parse as an integer process
        /// id when the timer first ticks.
        /// </summary>
        public MainWindow(string id, string ip = "", string port = "")
        {
            this.InitializeComponent();

            this.captureProcessId = id;
            this.ip = ip;
            this.port = port;

            Application.Current.SessionEnding += new System.Windows.SessionEndingCancelEventHandler(Application_SessionEnding);
        }
        /// <summary>
        /// Shows a new modal SessionEndingDlg each time the session ends, replacing any earlier
        /// reference; e.Cancel is left unchanged.
        /// </summary>
        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            if (null != this.sessionEndDlg)
            {
                this.sessionEndDlg = null;
            }
            this.sessionEndDlg = new SessionEndingDlg();

            this.sessionEndDlg.ShowDialog();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The loop ends only when OpenService succeeds or one of the shutdown cases below
                // returns.
                while (true)
                {
                    if (OpenService())
                    {
                        break;
                    }
                    // Pipe mode and port 65535 are not retried. For example, if port "8080" fails,
                    // the loop sleeps 100 ms, takes a new port and tries again.
                    if (("65535" == port) || (string.IsNullOrEmpty(ip)) || (string.IsNullOrEmpty(port)))
                    {
                        Application.Current.Shutdown();
                        return;
                    }
                    System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));
                    port = App.FindNextAvailableTCPPort().ToString();
                }
                // The timer starts only after the host is open, so ticks never run without a
                // listening service.
                timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(1);
                timer.Tick += new EventHandler(timer_Tick);
                timer.Start();

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.Error:{0}", ex.Message));
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Returns false after logging any exception, which lets Window_Loaded decide whether to
        /// retry.
        /// </summary>
        private bool OpenService()
        {
            try
            {
                if (string.IsNullOrEmpty(port) || string.IsNullOrEmpty(ip))
                {
                    // ControlService
                    NetNamedPipeBinding CN_controlBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                    SetBindingTimeOut(CN_controlBinding);
                    // Raised to int.MaxValue so large control messages are not rejected on the
                    // pipe.
                    CN_controlBinding.MaxReceivedMessageSize = int.MaxValue;
                    string controlAddress = string.Format("net.pipe://localhost/{0}", ConstInfo.CONTROL_SERVICE_ADDRESS);
                    this.ControlServiceHost = new ServiceHost(typeof(ControlImplementation), new Uri[0]);
                    this.ControlServiceHost.AddServiceEndpoint(typeof(IControl), CN_controlBinding, controlAddress);
                }
                else
                {
                    // ControlService
                    NetTcpContextBinding TCPControlBinding = new NetTcpContextBinding();
                    SetBindingTimeOut(TCPControlBinding);
                    TCPControlBinding.Security.Mode = SecurityMode.Transport;
                    string controlAddress = string.Format("net.tcp://localhost:{0}/{1}",port, ConstInfo.CONTROL_SERVICE_ADDRESS);
                    this.ControlServiceHost = new ServiceHost(typeof(ControlImplementation), new Uri[0]);
                    this.ControlServiceHost.AddServiceEndpoint(typeof(IControl), TCPControlBinding, controlAddress);

                    isServer = true;
                }
                ControlServiceHost.Open();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OpenService.Error:{0}",ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Errors are only logged, so a failed report does not stop the queue checks in the same
        /// tick.
        /// </summary>
        private void SetControlPortOnServer()
        {
            try
            {
                TELDANEX.AlnoRix.Capture.Storage.Interface.Interface.IProfile proxy =
                Communication.Instance.GetStorageProfileChannel();
                proxy.SetReleaseControlPort(this.port);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetControlPortOnServer.Error:{0}",ex.Message));
            }
        }
        /// <summary>
        /// Sets all four timeouts to 24 hours on whichever binding OpenService built.
        /// </summary>
        private void SetBindingTimeOut(Binding binding)
        {
            binding.OpenTimeout = new TimeSpan(24, 0, 0);
            binding.CloseTimeout = new TimeSpan(24, 0, 0);
            binding.SendTimeout = new TimeSpan(24, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (isServer)
                {
                    SetControlPortOnServer();
                }
                if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(port))
                {
                    // The process is looked up once and cached. A non-numeric id or a process that
                    // does not exist throws and leads to shutdown.
                    if (captureProc == null)
                        captureProc = Process.GetProcessById(Int32.Parse(captureProcessId));

                    // Throwing here only routes control to the catch, which ends the application
                    // once the capture process has exited.
                    if (captureProc == null || captureProc.HasExited == true)
                        throw new ArgumentNullException();
                }
                // The queue checks run every tick in both modes.
                QueueManager.ReleaseQueue.Instance.CheckRunningJob();
                QueueManager.SuspendQueue.Instance.CheckRunningJob();
            }
            catch
            {
                // Any exception from the port report, the process check or the queue checks ends
                // the application.
                Application.Current.Shutdown();
            }
        }
    }
}
