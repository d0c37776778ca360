/*
 * A WPF window that runs three WCF service hosts: one for document types, one for scanning and one
 * for execute info. It listens on local named pipes when no ip or port was given, and on
 * WSDualHttp endpoints otherwise. Each endpoint address ends with procKey, so several instances
 * can listen side by side. When loaded, it opens the services first, then hooks the window's
 * messages to swallow Alt+F4. In pipe mode it starts a one-second timer that shuts the application
 * down once the process whose id it was given has exited. The public fields hold state shared with
 * other code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Scan;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Services;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Threading;
using System.Windows.Interop;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Win32 message values for a key pressed or released while Alt is held; WndProc matches
        /// msg against these two.
        /// </summary>
        public const int WM_SYSKEYDOWN = 0x104;

        public const int WM_SYSKEYUP = 0x105;

        /// <summary>
        /// Virtual-key code of F4; for WM_SYSKEY messages the key code arrives in wParam, so this
        /// value together with Alt held means Alt+F4.
        /// </summary>
        public const int ALT_F4 = 0x73;

        // サービスホスト
        private ServiceHost DocumentTypeBeanServiceHost;
        private ServiceHost ScanServiceHost;
        private ServiceHost ControlServiceHost;

        // Get envrironment and paraminfo 
        private string ip;

        /// <summary>
        /// Read-only access to the key that is appended to every service endpoint name opened in
        /// OpenService.
        /// </summary>
        public string ProcKey
        {
            get { return procKey; }
        }

        private string port;
        private string procKey;
        /// <summary>
        /// Kept as a string and parsed on each timer tick until a process is found; a value that is
        /// not a number makes every tick fail and shut the application down.
        /// </summary>
        private string captureProcessId;

        //DispatcherTimer 
        private DispatcherTimer timer;

        /// <summary>
        /// Cached after the first successful lookup, so later ticks only read HasExited.
        /// </summary>
        private Process captureProc;
        
        ///////////////////////////////////////////////////////////////
        // Begin Permanent variable zone 
        ////////////////////////////////////////////////////////////////

        // Current Document type 
        public DocumentTypeBean CurrentDocumentTypeBean;

        // Current Suspend Job type

        public SuspendJobBean CurrentSuspendJobBean;


        //Current Fi
        public TWAINManager CurrentFiScn;

        public bool? messageResult = null;

        public IEvent ScanCallBack;
        public CommonFunc.PROCESS_TYPE ProcessType;

        // バーコードによる設定変更が実施されているかどうか
        public bool bIsSetSelectedSettingFile;

        public IntPtr handle;

        public bool m_isImageFromScanView;
 
        public System.Windows.Forms.DialogResult m_FixNameStatus;

        public DocumentTypeBeanImplementation CurrentDocTypeBeanImplementation;

        /// <summary>
        /// Created with the window, so it is not null unless other code replaces it.
        /// </summary>
        public BatchInfo PermanetBatch = new BatchInfo();

        // Store Scanner list information.
        public List<string> ScannerListInfo;

        /// <summary>
        /// バッチプロファイル
        /// </summary>
        public ProfileSettings PermanetBatchProfile;

        /// <summary>
        /// 設定情報
        /// </summary>
        public PSCSettings PermanetSettings;

        /// <summary>
        /// 文字列情報
        /// </summary>
        public ProcStrings PermanetStrings;

        /// <summary>
        /// ライセンス情報
        /// </summary>
        public PSCLicense.LicenseTypes PermanetLicType;

        /// <summary>
        /// 読み取り専用設定情報
        /// </summary>
        public PSCReadOnlySettings PermanetReadOnlySettings;

        public bool getCallBackResult;

        public bool HasInitialed = false;

        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<BatchSeparatorSuspendInfoBean> BatchSepaSuspInfoBeanlst = new List<BatchSeparatorSuspendInfoBean>();

        public string ScanStartTime = String.Empty;

        public string PDFPassword = String.Empty;

        public int FTPDlgResult = 0;

        public int FTPDlgApply = 0;

        public bool SPOverWriteStatus = false;

        public int LockScannerProfileResult = 0;

        public CommonFunc.RELEASE_EXEC_STATE ReleaseExecState = CommonFunc.RELEASE_EXEC_STATE.FIN;

        public string ReleaseExecJobID = string.Empty;

        public CommonFunc.SUSPEND_EXEC_STATE SuspendExecState = CommonFunc.SUSPEND_EXEC_STATE.FIN;

        public string SuspendExecJobID = string.Empty;

        // サムネイル作成の同時実行数の上限値
        public int CreateThumbnailCnt = 0;

        /// <summary>
        /// Stays non-null once created, so the session-end dialog is shown at most once, even if
        /// SessionEnding is raised again.
        /// </summary>
        private CallBackDialog sessionEndDlg = null;
        ///////////////////////////////////////////////////////////////
        // End Permanent variable zone
        ////////////////////////////////////////////////////////////////

        private HwndSource source;

        /// <summary>
        /// Only stores its arguments here; the services are not opened until Window_Loaded. An
        /// empty ip or port selects named pipes and the process watchdog.
        /// </summary>
        public MainWindow(string procKey, string id, string ip = "", string port = "")
        {
            InitializeComponent();

            this.procKey = procKey;
            this.captureProcessId = id;
            this.ip = ip;
            this.port = port;
            // ログオフイベントを登録する
            Application.Current.SessionEnding += this.Application_SessionEnding;
        }

        /// <summary>
        /// MainWindowのメッセージ処理
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only system key messages whose key is F4 are marked handled, so Alt+F4 never reaches
            // default processing and cannot close the window. Every other message passes through
            // untouched.
            try
            {
                switch (msg)
                {
                    // システムキー押下
                    case WM_SYSKEYDOWN: // 260
                        {
                            // F4押下
                            if (wParam.ToInt32() == ALT_F4)
                            {
                                // Windowsへのメッセージ送信を止める
                                handled = true;
                            }
                        }
                        break;
                    // システムキー解放
                    case WM_SYSKEYUP: // 261
                        {
                            // F4押下
                            if (wParam.ToInt32() == ALT_F4)
                            {
                                // Windowsへのメッセージ送信を止める
                                handled = true;
                            }
                        }
                        break;
                }
            }
            catch(Exception err)
            {
                // Errors are logged and not rethrown, since this runs inside a message hook.
                LoggerPSC.Default.Error(string.Format("Failed to WndProc.ErrorCode:{0}", err.Message));
            }
            return hwnd;
        }

        /// <summary>
        /// ログオフイベント
        /// </summary>
        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            // 作成されたことがないなら
            if (this.sessionEndDlg == null)
            {
                // Shown modelessly so the handler returns at once; e.Cancel is never set, so the
                // session end itself is not blocked.
                this.sessionEndDlg = new CallBackDialog(false);
                this.sessionEndDlg.Show();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (captureProc == null)
                {
                    // int.Parse throws on a non-numeric id, and GetProcessById throws if no
                    // process has that id; both fall into the catch below.
                    captureProc = Process.GetProcessById(int.Parse(this.captureProcessId));
                }
                if (captureProc == null || captureProc.HasExited)
                {
                    // Thrown only to reach the shared catch, so an exited process and a failed
                    // lookup both lead to the same shutdown. Example: the process with id 1234
                    // exits, and within about one second a tick sees HasExited and shuts down.
                    throw new ArgumentNullException();
                }

            }
            catch
            {
                // The capture process is gone, so shut down the application
                Application.Current.Shutdown();
                return;
            }

        }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
            // Subscribe service events
            OpenService();

			// The hook goes on App.mainWin's window source; if that is not an HwndSource, no hook
			// is added and Alt+F4 is not blocked.
			this.source = PresentationSource.FromVisual((Visual)App.mainWin) as HwndSource;
			if (this.source != null)
			{
				this.source.AddHook(this.WndProc);
			}

            // Uses the same test that selects named pipes in OpenService, so the HTTP mode gets no
            // process watchdog.
            if (String.IsNullOrEmpty(ip) || String.IsNullOrEmpty(port))
            {
                timer = new System.Windows.Threading.DispatcherTimer();
                timer.Interval = TimeSpan.FromSeconds(1);
                timer.Tick += new EventHandler(timer_Tick);
                timer.Start();
            }

        }

        /// <summary>
		/// Closeイベント
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
            try
            {
                // The base close runs first; the hook is then removed so WndProc stops receiving
                // messages for a closed window.
                base.OnClosed(e);

                if (this.source != null)
                {
                    this.source.RemoveHook(this.WndProc);
                }
            }
            catch(Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnClosed.ErrorCode:{0}", err.Message));
            }
		}

        #region Open SeviceHost
        /// <summary>
        /// 共有オブジェクト、Hubサービスを登録する。
        /// </summary>
        private void OpenService()
        {
            try
            {
                // Named pipes are used when either value is missing; HTTP needs both.
                if (String.IsNullOrEmpty(port) || String.IsNullOrEmpty(ip))
                {
                    NetNamedPipeBinding binding = new NetNamedPipeBinding();
                    this.SetBindingTimeOut(binding);
                    // Equals int.MaxValue, the largest size the property accepts.
                    binding.MaxReceivedMessageSize = 2147483647;
                    // With procKey "A1" the pipe name ends in LiteDocumentTypeBeanServiceA1. One
                    // binding object is shared by all three endpoints.
                    string uri = "net.pipe://localhost/" + "LiteDocumentTypeBeanService" + procKey;

                    // ドキュメントタイプサービス
                    DocumentTypeBeanServiceHost = new ServiceHost(typeof(DocumentTypeBeanImplementation));
                    // Pipe endpoints take the full address directly, while the HTTP branch below
                    // sets it as the host's base address with an empty relative address.
                    DocumentTypeBeanServiceHost.AddServiceEndpoint(typeof(IDocumentTypeBean), binding, uri);

                    //Add scanner interface to PSCSPI at here.
                    uri = "net.pipe://localhost/" + "LiteScanService" + procKey;
                    ScanServiceHost = new ServiceHost(typeof(ScanImplementation));
                    ScanServiceHost.AddServiceEndpoint(typeof(IScan), binding, uri);

                    //Add control info interface .
                    uri = "net.pipe://localhost/" + "LiteExecuteInfoService" + procKey;
                    ControlServiceHost = new ServiceHost(typeof(ExecuteInfoImplementation));
                    ControlServiceHost.AddServiceEndpoint(typeof(IExecuteInfo), binding, uri);
                }
                else
                {
                    WSDualHttpBinding binding = new WSDualHttpBinding();
                    this.SetBindingTimeOut(binding);
                    binding.MaxReceivedMessageSize = 2147483647;
                    // Message-level security applies to all three HTTP endpoints, since they share
                    // this binding.
                    binding.Security.Mode = WSDualHttpSecurityMode.Message;
                    // Built as http, then ip, a colon, port, a slash, and the service name with
                    // procKey appended, for example LiteDocumentTypeBeanServiceA1.
                    string uri = "http://" + this.ip + ":" + this.port + "/" + "LiteDocumentTypeBeanService" + procKey;

                    // ドキュメントタイプサービス
                    DocumentTypeBeanServiceHost = new ServiceHost(typeof(DocumentTypeBeanImplementation), new Uri(uri));
                    DocumentTypeBeanServiceHost.AddServiceEndpoint(typeof(IDocumentTypeBean), binding, "");

                    //Add scanner interface to PSCSPI at here.
                    uri = "http://" + this.ip + ":" + this.port + "/" + "LiteScanService" + procKey;
                    ScanServiceHost = new ServiceHost(typeof(ScanImplementation), new Uri(uri));
                    ScanServiceHost.AddServiceEndpoint(typeof(IScan), binding, "");

                    //Add control info interface .
                    uri = "http://" + this.ip + ":" + this.port + "/" + "LiteExecuteInfoService" + procKey;
                    ControlServiceHost = new ServiceHost(typeof(ExecuteInfoImplementation), new Uri(uri));
                    ControlServiceHost.AddServiceEndpoint(typeof(IExecuteInfo), binding, "");
                }

                // The hosts open in this order; if any Open throws, the catch logs the error and
                // shuts the application down.
                DocumentTypeBeanServiceHost.Open();
                ScanServiceHost.Open();
                ControlServiceHost.Open();
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to OpenService", err));
                // Shuts down instead of running on without its service endpoints.
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Set networking parameter.
        /// </summary>
        /// <param name="binding"></param>
        private void SetBindingTimeOut(System.ServiceModel.Channels.Binding binding)
        {
            // All four timeouts are set to 24 hours, so opening, closing, sending and idle
            // receiving may each wait up to a day before WCF times out.
            binding.OpenTimeout = new TimeSpan(24, 0, 0);
            binding.CloseTimeout = new TimeSpan(24, 0, 0);
            binding.SendTimeout = new TimeSpan(24, 0, 0);
            binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
        }

        #endregion
    }
}
