/*
 * Hosts the barcode service for one capture process and ends this process when that one goes away.
 * The constructor keeps the pipe key and the watched process id and subscribes to session ending.
 * When the window loads, OpenService publishes BarcodeImplementation on a named pipe derived from
 * the key, and a one-second timer then checks the watched process. A failure to open the service,
 * or the loss of that process, shuts the application down.
 */
using TELDANEX.AlnoRix.Capture.DetectProc.Barcode;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;


namespace TELDANEX.AlnoRix.Capture.DetectProc
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Fields
        private ServiceHost BarcodeServiceHost;
        private string captureProcProcessId;
        private string key;
        private DispatcherTimer timer;
        private Process captureProc = null;
        private SessionEndingDlg sessionEndDlg;
        #endregion

        #region Contructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key"></param>
        /// <param name="id"></param>
        public MainWindow(string key, string id)
        {
            InitializeComponent();
            this.captureProcProcessId = id;
            this.key = key;
            Application.Current.SessionEnding += Application_SessionEnding;
        }
        #endregion

        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            if (this.sessionEndDlg != null)
            {
                this.sessionEndDlg = null;
            }

            // ShowDialog blocks this handler until the dialog is closed.
            this.sessionEndDlg = new SessionEndingDlg();
            this.sessionEndDlg.ShowDialog();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            OpenService();
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// open service
        /// </summary>
        private void OpenService()
        {
            try
            {
                NetNamedPipeBinding netNamed = new NetNamedPipeBinding();
                SetBindingTimeOut(netNamed);
                netNamed.MaxReceivedMessageSize = int.MaxValue;
                string uriBarcode = string.Format(@"net.pipe://localhost/{0}", "DetectService" + key);
                
                BarcodeServiceHost = new ServiceHost(typeof(Services.BarcodeImplementation));
                BarcodeServiceHost.AddServiceEndpoint(
                    typeof(Interface.IBarcode), netNamed, uriBarcode);
                
                BarcodeServiceHost.Open();
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OpenService.Error:{0}", err.Message));
                Application.Current.Shutdown();
            }
        }
        
        private void SetBindingTimeOut(System.ServiceModel.Channels.Binding binding)
        {
            // All four timeouts are set to 24 hours, so long recognitions or idle connections are
            // not cut off by the binding's shorter defaults.
            binding.OpenTimeout = new TimeSpan(24, 0, 0);
            binding.CloseTimeout = new TimeSpan(24, 0, 0);
            binding.SendTimeout = new TimeSpan(24, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
        }
        
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The process is looked up once and cached. A non-numeric id throws
                // FormatException, and a process that no longer exists makes GetProcessById throw;
                // both end in Shutdown.
                if (captureProc == null)
                {
                    captureProc = Process.GetProcessById(int.Parse(captureProcProcessId));
                }
                // Later ticks rely on HasExited; the throw only routes this case into the same
                // shutdown path.
                if (captureProc == null || captureProc.HasExited == true)
                {
                    throw(new ArgumentNullException());
                }
            }
            catch
            {
                Application.Current.Shutdown();
            }
        }
        
    }
}
