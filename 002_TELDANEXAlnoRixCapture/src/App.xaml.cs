/*
 * Starts the capture application and manages its helper processes. OnStartup checks that the
 * worker files are installed, picks style dictionaries from the current culture, and parses
 * slash-style command-line options. It then uses named mutexes to detect an admin tool, a running
 * import or export, or another instance, and hands scanner button events to whichever window
 * already runs. If startup goes on, it loads settings, optionally checks the storage server, runs
 * the initialization dialog and shows MainWindow. Static helpers start, reconnect to and kill the
 * worker processes held in shared static dictionaries, and OnExit saves settings, closes those
 * processes and releases the mutexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using System.Resources;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using SPLiberationLib;
using System.ServiceModel;
using System.Windows.Threading;
using System.Runtime.Serialization.Formatters;


namespace TELDANEX.AlnoRix.Capture
{
    public partial class App : Application
    {
        /// <summary>
        /// Session-local single-instance mutex. OnStartup tries to take it without waiting, and
        /// only the process that owns it goes on to show a window. OnExit releases it.
        /// </summary>
        private static Mutex _mutex = null;
        /// <summary>
        /// Machine-wide mutex shared across sessions. Its created flag, not its ownership, tells
        /// OnStartup whether another instance already exists anywhere on the machine.
        /// </summary>
        private static Mutex _globlemutex = null;
        /// <summary>
        /// Machine-wide mutex with the Lite suffix. OnStartup only reads its created flag, to
        /// choose which product title to show in the "already in use" messages.
        /// </summary>
        private static Mutex _globlemutexLite = null;
        /// <summary>
        /// These three flags receive the createdNew out value of the matching Mutex constructor.
        /// They stay false if the constructor throws, and they keep their value if only the later
        /// SetAccessControl call fails.
        /// </summary>
        private bool m_bLocalMutexCreated = false;
        private bool m_bGlobalMutexCreated = false;
        private bool m_bLiteGlobalMutexCreated = false;
        /// <summary>
        /// Index of the pressed scanner button, found from the STI launch information; -1 means
        /// there is no button event. It indexes m_strEventScanFileList and is posted as lParam to
        /// the running window.
        /// </summary>
        private int iFunctionSendToNum = -1;
        /// <summary>
        /// Set on every early shutdown path in OnStartup. When it is true, OnExit skips saving
        /// settings, so an instance that refused to start never overwrites the settings file.
        /// </summary>
        private bool bIsUsedImpExp = false;
        /// <summary>
        /// Result of GVM.LoadSettings. OnExit saves settings back only when this is true, so a
        /// failed load is never written over the file on disk.
        /// </summary>
        private bool bLoadSettingSuccess = false;
        /// <summary>
        /// Set only after the storage-server checks pass in OnStartup. It gates the
        /// ClearUserRequest call at the end of OnExit.
        /// </summary>
        private bool connectServerSuccess = false;
        /// <summary>
        /// Unnamed, process-local mutex that serialises DelayStartProc, so two callers cannot both
        /// see the release or control process as missing and start it twice.
        /// </summary>
        private static Mutex startProcMutex = new Mutex();
        /// <summary>
        /// OnStartup reads this right after the initialization dialog closes, and shuts down unless
        /// it is true by then.
        /// </summary>
        public static bool m_bInitializeViewClose = false;//コールバック関数TRACE対応

        public static bool AppExitAfterActiveFailed = true;

        /// <summary>
        /// Set true by DelayStartProc once the release process is running or already existed, and
        /// reset to false by CloseProc(RELEASE).
        /// </summary>
        public static bool IsReleaseProcStarted = false;

        /// <summary>
        /// True when GlobalVariablesModel.IsPSCProVersion() returned false during OnStartup. It is
        /// set before settings are loaded.
        /// </summary>
        public static bool IsBasicVersionWindow
        {
            get { return isBasicVersionWindow; }
        }

        /// <summary>
        /// Detector processes keyed by "Barcode" or "OCR". The dictionary is created on first use
        /// by StartDetectProc, so it is null until then.
        /// </summary>
        private static Dictionary<string, Process> dicDetectPrcess = null;

        /// <summary>
        /// Worker processes keyed by PROC_KEY. It is created lazily by StartProc; UpdateSettings,
        /// CloseProc and IsProcessAlive all index it directly.
        /// </summary>
        private static Dictionary<CommonFunc.PROC_KEY, Process> dicProcess = null;
        /// <summary>
        /// The single control process. StartControlProc replaces it on each call, and OnExit kills
        /// it.
        /// </summary>
        private static Process CtrlProcess = null;

        /// <summary>
        /// Set in OnStartup just before the view model loads. SetStatusMessage and the retry loops
        /// only touch the UI when this is non-null.
        /// </summary>
        public static MainWindow mainWin = null;

        private static bool isBasicVersionWindow = false;

        /// <summary>
        /// Win32 imports used to bring an already running window forward and to post numeric
        /// requests to it. The ShowWindowAsync values used below are the standard SW_SHOWNOACTIVATE
        /// (4) and SW_SHOW (5).
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, int lParamB);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, string lParam);

        /// <summary>
        /// PostMessage queues the message and returns without waiting, so startup can shut down
        /// right after handing a request to another window.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle([MarshalAs(UnmanagedType.LPWStr)]string lpModuleName);

        [DllImport("User32.dll ")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Creates the Still Image COM object that GetPushedButtonNumber queries for the event that
        /// launched this process.
        /// </summary>
        [DllImportAttribute("sti.dll", EntryPoint = "StiCreateInstanceW", CharSet = CharSet.Unicode)]
        private static extern int StiCreateInstance(
            IntPtr hinst,
            int dwVer,
            out IStillImage ppSti,
            IntPtr punkOuter);


        /// <summary>
        /// Creates or opens the machine-wide mutex, records in m_bGlobalMutexCreated whether this
        /// call created it, and widens its access list. Returns false on any exception, although
        /// the flag may already be set by then.
        /// </summary>
        private bool bIsGlobalMutexCreated()
        {
            try
            {
                // initiallyOwned is false, so this only creates or opens the mutex without
                // acquiring it. Ownership of this mutex is only attempted in OnExit.
                _globlemutex = new Mutex(false, @"Global\GPFU.AlnoRix.Capture", out m_bGlobalMutexCreated);
                if (m_bGlobalMutexCreated == true)
                {
                    LoggerPSC.Default.Debug(string.Format(@"Global mutex was created!"));
                }

                //Mutex オブジェクトのセキュリティ設定を取得
                System.Security.AccessControl.MutexAccessRule accessRule = new System.Security.AccessControl.MutexAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null), System.Security.AccessControl.MutexRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                System.Security.AccessControl.MutexSecurity security = new System.Security.AccessControl.MutexSecurity();
                security.AddAccessRule(accessRule);
                // Replaces the mutex's access list with one rule that grants the world SID full
                // control. This lets processes running under other accounts open the same Global
                // name.
                _globlemutex.SetAccessControl(security);

            }
            catch (Exception ex)
            {
                // The exception message is appended to the log text, so a failure to create or
                // secure the mutex can be found in the debug log.
                LoggerPSC.Default.Debug(string.Format(@"Global mutex was created! " + ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same steps as bIsGlobalMutexCreated, but for the Lite-suffixed Global name. The outcome
        /// goes to m_bLiteGlobalMutexCreated.
        /// </summary>
        private bool bIsLiteGlobalMutexCreated()
        {
            try
            {
                _globlemutexLite = new Mutex(false, @"Global\GPFU.AlnoRix.Capture.Lite", out m_bLiteGlobalMutexCreated);
                if (m_bLiteGlobalMutexCreated == true)
                {
                    LoggerPSC.Default.Debug(string.Format(@"Global mutex was created!"));
                }

                //Mutex オブジェクトのセキュリティ設定を取得
                System.Security.AccessControl.MutexAccessRule accessRule = new System.Security.AccessControl.MutexAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null), System.Security.AccessControl.MutexRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                System.Security.AccessControl.MutexSecurity security = new System.Security.AccessControl.MutexSecurity();
                security.AddAccessRule(accessRule);
                _globlemutexLite.SetAccessControl(security);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format(@"Global mutex was created! " + ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates or opens the mutex without a Global prefix, which puts it in the current
        /// session's namespace. No access rule is set here.
        /// </summary>
        private bool bIsLocalMutexCreated()
        {
            try
            {
                _mutex = new Mutex(false, @"TELDANEX.AlnoRix.Capture", out m_bLocalMutexCreated);
                if (m_bLocalMutexCreated == true)
                {
                    LoggerPSC.Default.Debug(string.Format(@"Local mutex was created!"));
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format(@"Local mutex was created! " + ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定ウィンドウ以外で常に最小化状態で起動するかを取得に取得する
        /// </summary>
        /// <returns></returns>
        private bool GetIsWindowMinimizeStartUp(string strScanDocTypeName)
        {
            bool isMimimize = false;
            try
            {
                // In server mode the profile is first downloaded into the profile folder. The loop
                // below then waits for the file to appear.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    TransmissionFunc.Instance.DownloadProfile(strScanDocTypeName, CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), StorageProfileFunc.GetUserID(), null, null, null);

                    // Polls for the downloaded file up to 10 times, sleeping i+1 seconds after
                    // each miss. That is 1+2+…+9 = 45 seconds at most. On the tenth check (i = 9)
                    // it throws, which the catch turns into "not minimized".
                    for (int i = 0; i < 10; i++)
                    {
                        if (File.Exists(System.IO.Path.Combine(CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), strScanDocTypeName)))
                        {
                            break;
                        }
                        if (i == 9)
                        {
                            throw new FileNotFoundException(string.Format("File{0} not found", strScanDocTypeName));
                        }
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(i + 1));
                    }
                }
                
                LoggerPSC.Default.Info(string.Format("App.xaml.cs S0A004{0}", strScanDocTypeName));
                DocumentTypeBean readData = DocumentTypeBeanManager.Instance.Load_DocumentTypeSettings(strScanDocTypeName, GlobalVariablesModel.settings,GlobalVariablesModel.GetProfileFolder());
                LoggerPSC.Default.Info(string.Format("App.xaml.cs E0A004{0}", strScanDocTypeName));

                // The window starts minimized only when the profile asks for a minimized scan
                // window and also turns off page display. For example, m_bScanDisplayPages=false
                // with m_bScanWindowMinimize=true gives true; any other pair gives false.
                if (!readData.m_bScanDisplayPages && readData.m_bScanWindowMinimize)
                {
                    isMimimize = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing profile or a load error, is logged and treated
                // as "do not minimize". The caller then shows the initialization dialog instead.
                LoggerPSC.Default.Error(string.Format("Failed to GetIsWindowMinimizeStartUp.ErrorCode:{0}", ex.Message));
                return false;
            }
            return isMimimize;
        }

        /// <summary>
        /// 起動の読み込みに全体のスタイルを取得する
        /// </summary>
        private void AfterLoadStyle()
        {
            // For Arabic cultures, a top-level ShortcutTextBlock style is set to left-to-right,
            // left-aligned text. WPF looks in the application's own dictionary before its merged
            // dictionaries, so this entry overrides any style of the same key in the merged files.
            // It must run after those files are merged.
            if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
            {
                Style m_style = new Style();
                m_style.TargetType = typeof(TextBlock);
                m_style.Setters.Add(new Setter(TextBlock.FlowDirectionProperty, System.Windows.FlowDirection.LeftToRight));
                m_style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, System.Windows.TextAlignment.Left));
                System.Windows.Application.Current.Resources["ShortcutTextBlock"] = m_style;
            }
        }

        /// <summary>
        /// The order matters: logging first, then the install check, culture and styles,
        /// command-line parsing, the mutex checks, loading settings, the existing-instance
        /// hand-off, the server checks, the init dialog, and finally building and showing
        /// MainWindow. Every refusal path calls Shutdown and returns; the two catches at the end
        /// also shut down.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            bool isButtonEvent = false;
            bool isIndicateDocType = false;
            bool isExitCode = false;
            bool isNoErr = false;
            string strDocumentFileName = string.Empty;
            bool isNoWarning = false;
            bool isBatchFolder = false;
            string batchFolderValue = string.Empty;

            try
            {
                // Calling the base first lets WPF raise the Startup event before the custom
                // startup logic runs.
                base.OnStartup(e);

                // The logger must be initialized before any LoggerPSC.Default call below,
                // including those inside the mutex helpers.
                LoggerPSC.Init(CommonFunc.LOG_HEADER_CAPTURE);
                LoggerPSC.Default.Debug("Application Starts");

                string eDriveExecutable = CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.Proc.exe";
                string eDriveDll = CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.Proc.Interface.dll";
                string eDriveConfig = CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.Proc.exe.config";
                // PSFU-08-000660 start
                string LicenseFile = CommonFunc.GetInstallationDirectory() + @"LicenseUtility.exe";
                // PSFU-08-000660 end
                //最初に導入ファイルがそろってるか確認する

                GlobalVariablesModel GVM = new GlobalVariablesModel();
                GVM.LoadPscSettings();

                // If any of the worker executable, its interface DLL or its config file is
                // missing, the app stops here. It sets bIsUsedImpExp so that OnExit does not save
                // settings.
                if (!File.Exists(eDriveExecutable) || !File.Exists(eDriveDll) || !File.Exists(eDriveConfig))
                {
                    bIsUsedImpExp = true;
                    Utilities.Instance.PSCMessageBox(string.Format(Strings.MsgPSCUsed, Strings.MainWindowTitleLite),
                        Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                //Const.cs内の固定値をセットする
                Const lsConst = new Const();
                // Fills the fixed lists held by Const; later code in this startup reads them.
                lsConst.SetConstLists();

                // Aligns the UI culture with the current culture, so that resource lookups for
                // Strings match the culture used to pick styles below.
                if (CultureInfo.CurrentCulture != System.Threading.Thread.CurrentThread.CurrentUICulture)
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
                }

                string CurrentCulture = CultureInfo.CurrentCulture.ToString();
                LoggerPSC.Default.Debug("CultureInfo：" + CurrentCulture);
                string DictionaryPath = @"/TELDANEX.AlnoRix.Capture;component/BaseStyles.xaml";
                // Picks the base style dictionary and the per-language flags. Western cultures
                // keep BaseStyles.xaml. Japanese, Korean and Chinese set m_bStyleChange and use
                // their own dictionaries, and Arabic uses its own as well. Any other culture, for
                // example "nl-NL", gets BaseStyles.xaml and sets no flag. Russian matches "ru-RU"
                // exactly, not "ru-".
                if (CurrentCulture.StartsWith("en-") || CurrentCulture.StartsWith("de-") || CurrentCulture.StartsWith("es-") || CurrentCulture.StartsWith("fr-") || CurrentCulture.StartsWith("pt-") || CurrentCulture == "ru-RU" || CurrentCulture.StartsWith("it-") || CurrentCulture.StartsWith("tr-"))
                {
                    if (CurrentCulture == "ru-RU")
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle = true;
                    }
                    else if (CurrentCulture.StartsWith("de-"))
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle = true;
                    }
                    else if (CurrentCulture.StartsWith("it-"))
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle = true;
                    }
                    else if (CurrentCulture.StartsWith("pt-"))
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bPortugueseStyle = true;
                    }
                    else if (CurrentCulture.StartsWith("tr-"))
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bTurkishStyle = true;
                    }
                }
                else if (CurrentCulture == "ja-JP" || CurrentCulture == "ko-KR" || CurrentCulture.StartsWith("zh-"))
                {
                    GlobalVariablesModel.LANGUAGESTYLE.m_bStyleChange = true;
                    if (CurrentCulture == "ko-KR")
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bKoreanStyle = true;
                        DictionaryPath = @"/TELDANEX.AlnoRix.Capture;component/BaseStylesForKorean.xaml";

                    }
                    else if (CurrentCulture == "zh-HK" || CurrentCulture == "zh-TW" || CurrentCulture == "zh-MO")
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bChineseHantStyle = true;
                        DictionaryPath = @"/TELDANEX.AlnoRix.Capture;component/BaseStylesForZhHant.xaml";
                    }
                    else if (CurrentCulture == "zh-CN" || CurrentCulture == "zh-SG")
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bChineseStyle = true;
                        DictionaryPath = @"/TELDANEX.AlnoRix.Capture;component/BaseStylesForZhHans.xaml";
                    }
                    else if (CurrentCulture == "ja-JP")
                    {
                        GlobalVariablesModel.LANGUAGESTYLE.m_bJapanStyle = true;
                        DictionaryPath = @"/TELDANEX.AlnoRix.Capture;component/BaseStylesForJapan.xaml";
                    }
                }
                else if (CurrentCulture.StartsWith("ar-"))
                {
                    GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle = true;
                    DictionaryPath = @"/TELDANEX.AlnoRix.Capture;component/BaseStylesForArabic.xaml";
                }
                // Spanish and French flags are set in a separate chain. They are not exclusive
                // with the branch above; "es-ES" first goes through the Western branch, which sets
                // nothing for it, and is flagged here.
                if (CurrentCulture.StartsWith("es-"))
                {
                    GlobalVariablesModel.LANGUAGESTYLE.m_bSpanishStyle = true;
                }
                else if (CurrentCulture.StartsWith("fr-"))
                {
                    GlobalVariablesModel.LANGUAGESTYLE.m_bFrenchStyle = true;
                }
                // The culture dictionary is merged first, then the common styles, then the literal
                // strings. Where keys repeat, WPF uses the dictionary merged last.
                Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(DictionaryPath,
                    UriKind.Relative)) as System.Windows.ResourceDictionary);
                Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/TELDANEX.AlnoRix.Capture;component/CommonStyle.xaml",
                    UriKind.Relative)) as System.Windows.ResourceDictionary);
                Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri("/TELDANEX.AlnoRix.Capture;component/LiteralDictionary.xaml",
                    UriKind.Relative)) as System.Windows.ResourceDictionary);

                // Must follow the merges so that its top-level entry is added after the merged
                // dictionaries exist.
                AfterLoadStyle();

                // NextToken pre-increments the index, so starting at -1 makes the first token
                // index 0. Blank arguments are skipped.
                string[] param = Environment.GetCommandLineArgs();
                int i = -1;
                string buf = NextToken(param,ref i);

                // Each token is read as "/key" or "/key:value". For example, "/doctype:Invoice"
                // gives parnStr "doctype:Invoice", key "doctype" and value "Invoice". Keys are
                // compared without regard to case.
                while (buf != null)
                {
                    // Only the text after the last '/' is used. A token with no '/' at all is
                    // skipped without being looked at.
                    int n = buf.LastIndexOf("/");
                    string parnStr = buf.Substring(n + 1);
                    if (n == -1)
                    {
                        buf = NextToken(param, ref i);
                        continue;//略す
                    }

                    // The key is the part before the first ':', or the whole token when there is
                    // no ':'. "/StiEvent:…" and "/StiDevice:…" mark a scanner-button launch, and
                    // the button index comes from the STI interface, not from the token.
                    if (string.Compare((parnStr.Substring(0, parnStr.IndexOf(":") == -1 ? parnStr.Length : parnStr.IndexOf(":"))), "StiEvent", true) == 0 || string.Compare((parnStr.Substring(0, parnStr.IndexOf(":") == -1 ? parnStr.Length : parnStr.IndexOf(":"))), "StiDevice", true) == 0)
                    {
                        isButtonEvent = true;
                        try
                        {
                            iFunctionSendToNum = GetPushedButtonNumber();
                        }
                        catch
                        {
                            return;
                        }
                    }
                    // "/doctype:Name" keeps everything after the first ':' as the document type
                    // name. Later it is matched against m_strDocumentName, not against the XML
                    // file name.
                    if (string.Compare((parnStr.Substring(0, parnStr.IndexOf(":") == -1 ? parnStr.Length : parnStr.IndexOf(":"))), "doctype", true) == 0)
                    {
                        isIndicateDocType = true;
                        strDocumentFileName = parnStr.Substring(parnStr.IndexOf(":") + 1);
                    }
                    //AlnoRixCapture.exe /BATCHFOLDER:[バッチ名] TypeName:ドキュメントタイプ名”
                    if(parnStr.Contains(":"))
                    {
                        // "/BATCHFOLDER:Daily" gives batchFolderValue "Daily". The outer Contains
                        // check means a bare "/batchfolder" with no colon is ignored.
                        if (string.Compare((parnStr.Substring(0, parnStr.IndexOf(":") == -1 ? parnStr.Length : parnStr.IndexOf(":"))), "batchfolder", true) == 0)
                        {
                            isBatchFolder = true;
                            batchFolderValue = parnStr.Substring(parnStr.IndexOf(":") + 1);
                        }
                    }

                    // exit, noerr and nowarning are compared with the whole token, so they count
                    // only without a ':' suffix; "/exit:1" does not match.
                    if (string.Compare(parnStr, "exit", true) == 0)
                    {
                        isExitCode = true;
                    }
                    if (string.Compare(parnStr, "noerr", true) == 0)
                    {
                        isNoErr = true;
                    }
                    if (string.Compare(parnStr, "nowarning", true) == 0)
                    {
                        isNoWarning = true;
                    }
                    buf = NextToken(param, ref i);
                }

                // When the admin tool holds its global mutex and no main instance is running, this
                // process only forwards to the admin tool and then shuts down without creating its
                // own mutexes.
                if (IsMutexExist(@"Global\GPFU.AlnoRix.Capture.AdminTool") && !IsMutexExist(@"Global\GPFU.AlnoRix.Capture"))
                {
                    try
                    {
                        Process[] processes = Process.GetProcessesByName(@"TELDANEX.AlnoRix.Capture.AdminTool");
                        // The error box is skipped only for a valid button event while the admin
                        // tool's session-local mutex also exists. In that case the event is
                        // forwarded silently.
                        if (iFunctionSendToNum < 0 || !isButtonEvent
                                                   || !IsMutexExist(@"TELDANEX.AlnoRix.Capture.AdminTool"))
                        {
                            if (IsMutexExist(@"Global\GPFU.AlnoRix.Capture.Lite.AdminTool"))
                            {
                                Utilities.Instance.PSCMessageBox(
                                    string.Format(Strings.MsgPSCAdminToolUsed, Strings.MainWindowTitleLite),
                                    Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }
                            else
                            {
                                Utilities.Instance.PSCMessageBox(
                                    string.Format(Strings.MsgPSCAdminToolUsed, Strings.MainWindowTitleBasic),
                                    Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }
                        }
                        // processes[0] throws when no admin-tool process is found. The catch below
                        // logs it and the shutdown still happens.
                        SetForegroundWindow(processes[0].MainWindowHandle);
                        ShowWindowAsync(processes[0].MainWindowHandle, 5);
                        if (iFunctionSendToNum >= 0)
                        {
                            if (isButtonEvent)
                            {
                                // lParam is the current time as mmssffff. For example, 07 minutes,
                                // 42.1234 seconds gives "07421234", parsed as 7421234. The largest
                                // value, 59599999, still fits in an int.
                                PostMessage(processes[0].MainWindowHandle, 1032, IntPtr.Zero, int.Parse(DateTime.Now.ToString(@"mmssffff")));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to Startup.Error:{0}", ex.Message));
                    }

                    // Set before Shutdown so that OnExit does not save settings for this process.
                    bIsUsedImpExp = true;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // While any of the three import/export/import-process mutexes exists, the capture
                // app will not start. The Lite variants only decide which product title the
                // message uses.
                if (IsMutexExist(@"Global\AlnoRixCaptureSettingExport")
                        || IsMutexExist(@"Global\AlnoRixCaptureSettingImport")
                        || IsMutexExist(@"Global\AlnoRixCaptureSettingImpProc"))
                {
                    if (IsMutexExist(@"Global\AlnoRixCaptureLiteSettingExport")
                        || IsMutexExist(@"Global\AlnoRixCaptureLiteSettingImport")
                        || IsMutexExist(@"Global\AlnoRixCaptureLiteSettingImpProc"))
                    {
                        Utilities.Instance.PSCMessageBox(string.Format(Strings.MsgImpExpAlreadyStartedup, Strings.MainWindowTitleLite),
                        Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.PSCMessageBox(string.Format(Strings.MsgImpExpAlreadyStartedup, Strings.MainWindowTitleBasic),
                        Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }

                    bIsUsedImpExp = true;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // Mutex生成return値の正しくない処理対応
                // 確認結果から、2019/02/22「処理なし」で対応することになりました。--- START ---
                if (bIsLocalMutexCreated())
                {
                    LoggerPSC.Default.Debug(string.Format("Local mutex created success!"));
                }

                // By this point the local mutex has been created or opened; this call and the next
                // do the same for the two global names. Their return values are only logged, and
                // the decisions below read the created flags instead.
                if (bIsGlobalMutexCreated())
                {
                    LoggerPSC.Default.Debug(string.Format("Global mutex created success!"));
                }

                if (bIsLiteGlobalMutexCreated())
                {
                    LoggerPSC.Default.Debug(string.Format("Lite global mutex created success!"));
                }
                // Mutex生成return値の正しくない処理対応
                // 確認結果から、2019/02/22「処理なし」で対応することになりました。--- END ---

                if (m_bLocalMutexCreated == true && m_bGlobalMutexCreated == false)
                {
                    // The local mutex is new but the global one already existed, which means
                    // another instance runs outside this session. The app shows an error and
                    // exits. Note that the title is Basic when the Lite mutex was newly created,
                    // and Lite otherwise.
                    bIsUsedImpExp = true;
                    if (m_bLiteGlobalMutexCreated == true)
                    {
                        Utilities.Instance.PSCMessageBox(
                            string.Format(Strings.MsgPSCUsed, Strings.MainWindowTitleBasic),
                            Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.PSCMessageBox(
                            string.Format(Strings.MsgPSCUsed, Strings.MainWindowTitleLite),
                            Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // The window is built before settings are loaded so that SetWindowMinimize can be
                // applied later. It is only shown if every check below passes.
                MainWindow window = new MainWindow();

                isBasicVersionWindow = !GlobalVariablesModel.IsPSCProVersion();

                GlobalVariablesModel.b_mIsGetProductTypeFromLicense = true;

                bool isExistsSettingsFile;
                // isExistsSettingsFile is used again in the server checks further down.
                bLoadSettingSuccess = GVM.LoadSettings(true, out isExistsSettingsFile);
                
                // Command-line values are copied into the global model only after settings have
                // been loaded.
                if (isBatchFolder)
                {
                    GlobalVariablesModel.m_strCommandLineBatchFolder = batchFolderValue;
                }
                // The exit flag takes effect only together with /doctype; "/exit" on its own is
                // ignored.
                if (isExitCode)
                {
                    if (isIndicateDocType)
                    {
                        GlobalVariablesModel.m_bCommandLineExit = true;
                    }
                }
                if (isNoErr)
                {
                    GlobalVariablesModel.ReadOnlySettings.m_bNoError = true;
                }
                if (isNoWarning)
                {
                    GlobalVariablesModel.ReadOnlySettings.m_bNoWarning = true;
                }

                bool isMimimize = false;

                // The minimize decision needs loaded settings. If loading failed, isMimimize stays
                // false and the init dialog runs, after which the app reports the load failure and
                // exits.
                if (bLoadSettingSuccess)
                {
                    if (isButtonEvent)
                    {
                        // The button index must be inside m_strEventScanFileList. The file name
                        // found there is then looked up among the document profiles by XML file
                        // name.
                        if (iFunctionSendToNum >= 0 && iFunctionSendToNum < GlobalVariablesModel.settings.m_strEventScanFileList.Count
                                                  && GlobalVariablesModel.settings.DocumentProfileList != null)
                        {
                            string strDocumentXmlFileName = GlobalVariablesModel.settings.m_strEventScanFileList[iFunctionSendToNum];

                            for (int cnt = 0; cnt < GlobalVariablesModel.settings.DocumentProfileList.Count; cnt++)
                            {
                                // On a scan terminal, private profiles are skipped, so a button or
                                // doctype mapped to a private profile never causes a minimized
                                // start.
                                if (Utilities.IsScanTerminal()
                                && (GlobalVariablesModel.settings.DocumentProfileList[cnt].m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PRIVATE))
                                {
                                    continue;
                                }

                                if (GlobalVariablesModel.settings.DocumentProfileList[cnt].m_strDocumentXmlFileName.Equals(strDocumentXmlFileName))
                                {
                                    isMimimize = GetIsWindowMinimizeStartUp(strDocumentXmlFileName);
                                    break;
                                }
                            }
                        }
                    }
                    else if (isIndicateDocType && GlobalVariablesModel.settings.DocumentProfileList != null)
                    {
                        for (int cnt = 0; cnt < GlobalVariablesModel.settings.DocumentProfileList.Count; cnt++)
                        {
                            if (Utilities.IsScanTerminal()
                                && (GlobalVariablesModel.settings.DocumentProfileList[cnt].m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PRIVATE))
                            {
                                continue;
                            }

                            // /doctype matches the display name (m_strDocumentName) but reads the
                            // profile through that entry's XML file name. Only the first match
                            // counts.
                            if (GlobalVariablesModel.settings.DocumentProfileList[cnt].m_strDocumentName.Equals(strDocumentFileName))
                            {
                                isMimimize = GetIsWindowMinimizeStartUp(GlobalVariablesModel.settings.DocumentProfileList[cnt].m_strDocumentXmlFileName);
                                break;
                            }
                        }
                    }
                }

                // A zero-timeout WaitOne takes ownership of the local mutex if no other process in
                // this session holds it. If it fails, this is a second instance: it wakes the
                // first one, passes on any button event, and shuts down.
                if (!_mutex.WaitOne(0, false))
                {

                    // Handle of the running capture window. When it is zero there is nothing to
                    // hand off to, and the process simply shuts down.
                    IntPtr hWnd = Utilities.Instance.GetPSCProWindowHandle();
                    if (!hWnd.Equals(IntPtr.Zero))
                    {
                        try
                        {
                            Boolean adminToolExist = false;
                            Process[] adminToolProcesses = Process.GetProcessesByName(@"TELDANEX.AlnoRix.Capture.AdminTool");
                            if (adminToolProcesses.Length > 0)
                            {
                                adminToolExist = true;
                            }

                            // The warning is shown only when the Lite global mutex was newly
                            // created by this process.
                            if (m_bLiteGlobalMutexCreated == true)
                            {
                                Utilities.Instance.PSCMessageBox(
                                    string.Format(Strings.MsgPSCProToolUsed, Strings.MainWindowTitleBasic),
                                    Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }

                            // A minimized window is restored with SW_SHOWNOACTIVATE (4) only when
                            // this launch is not a minimized start and no admin tool is running. A
                            // visible window gets SW_SHOW (5) unless the admin tool is running.
                            if (IsIconic(hWnd))
                            {
                                if (!isMimimize && !adminToolExist)
                                {
                                    ShowWindowAsync(hWnd, 4);
                                }
                            }
                            else
                            {
                                if (!adminToolExist)
                                {
                                    ShowWindowAsync(hWnd, 5);
                                }
                            }

                            // When the admin tool is running, it is brought to the front instead
                            // of the capture window and receives the same timestamp message as in
                            // the admin-tool branch above.
                            if (adminToolProcesses.Length > 0)
                            {
                                SetForegroundWindow(adminToolProcesses[0].MainWindowHandle);
                                if (!adminToolExist)
                                {
                                    ShowWindowAsync(adminToolProcesses[0].MainWindowHandle, 5);
                                }
                                if (iFunctionSendToNum >= 0)
                                {
                                    if (isButtonEvent)
                                    {
                                        PostMessage(adminToolProcesses[0].MainWindowHandle, 1032, IntPtr.Zero, int.Parse(DateTime.Now.ToString(@"mmssffff")));
                                    }
                                }
                            }
                            else
                            {
                                SetForegroundWindow(hWnd);
                            }

                            // The running capture window receives the button index as lParam of
                            // message 1026. This is the same message this process posts to itself
                            // on a scan terminal.
                            if (iFunctionSendToNum >= 0)
                            {
                                if (isButtonEvent)
                                {
                                    PostMessage(hWnd, 1026, IntPtr.Zero, iFunctionSendToNum);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            SetForegroundWindow(hWnd);
                            LoggerPSC.Default.Error(string.Format("Failed to Startup.Error:{0}", ex.Message));
                        }
                    }

                    // Shutdown happens after the hand-off whether or not a window was found.
                    // bIsUsedImpExp is not set, but OnExit returns early because this process does
                    // not own the local mutex.
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // The worker process's global mutex still exists although no main instance owns
                // the capture mutex. The app reports an abnormal state and exits without saving
                // settings.
                if (IsMutexExist(@"Global\GPFU.AlnoRix.Capture.Proc"))
                {
                    Utilities.Instance.PSCMessageBox(
                        Strings.MsgPSCExitAbmormal,
                        Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    bIsUsedImpExp = true;
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // Applies the minimize decision to the window before the init dialog and before
                // the window is shown.
                window.SetWindowMinimize(isMimimize);

                // In server mode the app refuses to run when a local settings file exists, or when
                // the server does not support this app. IsSupportedByServer may rewrite
                // isExistsSettingsFile, and a value that is not true then picks the
                // MsgNotFitStoragePSC text instead.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    String strErrMsg = String.Empty;
                    if (isExistsSettingsFile == true)
                    {
                        strErrMsg = Strings.MsgNoStorageServer;
                    }
                    else if (!StorageProfileFunc.Instance.IsSupportedByServer(ref isExistsSettingsFile))
                    {
                        strErrMsg = Strings.MsgNoStorageServer;

                        if(isExistsSettingsFile != true)
                            strErrMsg = Strings.MsgNotFitStoragePSC;
                    }

                    if (!String.IsNullOrEmpty(strErrMsg))
                    {
                        Utilities.Instance.PSCMessageBox(strErrMsg,Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }

                    // Only now is the server connection treated as confirmed, which allows OnExit
                    // to send ClearUserRequest.
                    connectServerSuccess = true;
                }

                //常に最小化状態で起動する指定がされた場合は、initPopupを表示させないように制御
                if (!isMimimize)
                {
                    // The initialization dialog is modal. It has to set m_bInitializeViewClose for
                    // startup to go on; otherwise the app exits without saving settings.
                    PSCInitializeView initViewModel = new PSCInitializeView();
                    initViewModel.ShowDialog();
                    if (!m_bInitializeViewClose)//コールバック関数TRACE対応
                    {
                        bIsUsedImpExp = true;
                        System.Windows.Application.Current.Shutdown();
                        return;
                    }
                }
                else
                {
                    // A minimized start skips the dialog and starts the scan worker directly.
                    // mainWin is still null at this point, so StartProc shows no status text or
                    // error box while it connects.
                    StartProc(CommonFunc.PROC_KEY.SCAN);
                    window.WindowState = WindowState.Minimized;
                }
                
                // Checked after the init dialog, so even a failed settings load goes through the
                // dialog before the error is shown.
                if (!bLoadSettingSuccess)
                {
                    Utilities.Instance.PSCMessageBox(Strings.MsgFailLoadSettingsFile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    System.Windows.Application.Current.Shutdown();
                    return;
                }

                // The same call is repeated in OnExit after settings are saved.
                Utilities.Instance.SetEventScanDAT();

                MainWindowViewModel vm = new MainWindowViewModel();
                EventHandler requestCloseHandler = null;
                // The handler removes itself before closing the window, so a second RequestClose
                // does not call Close again. The variable is set to null first so that the
                // delegate can refer to itself.
                requestCloseHandler = delegate
                {
                    vm.RequestClose -= requestCloseHandler;
                    window.Close();
                };
                vm.RequestClose += requestCloseHandler;

                window.DataContext = vm;

                // The workspace registry must be filled before MainWindow_Loded runs.
                // IsProcessAlive later reads the main view model back through WorkSpaceInstance.
                WorkSpaceInstance.Instance.getInstance();
                WorkSpaceInstance.Instance.set(vm.Workspaces);

                // mainWin is set before the view model loads, so status messages from worker
                // start-ups triggered from here can reach the window.
                mainWin = window;
                vm.MainWindow_Loded();

                SPLiberationLib.Global.Init(ProfileController.AppType.PSC);

                // The window is shown only after every check has passed and the view model has
                // been wired up.
                window.Show();

                IntPtr pschWnd = Utilities.Instance.GetPSCProWindowHandle();
                if (pschWnd.Equals(IntPtr.Zero))
                {
                    // Falls back to this window's own handle. After Show, WindowInteropHelper
                    // returns a non-zero handle.
                    pschWnd = new System.Windows.Interop.WindowInteropHelper(window).Handle;
                }

                // On a scan terminal, the launch request is posted to the capture window so that
                // it is handled after startup finishes: 1026 carries the button index, 1027
                // carries the doctype.
                if (Utilities.IsScanTerminal() && !pschWnd.Equals(IntPtr.Zero))
                {
                    if (isButtonEvent)
                    {
                        PostMessage(pschWnd, 1026, IntPtr.Zero, iFunctionSendToNum);
                    }
                    else if (isIndicateDocType)//doctype
                    {
                        GlobalVariablesModel.m_bCommandLineScan = true;
                        // lParam is the address of an unmanaged ANSI copy of the document type
                        // name, made by StringToHGlobalAnsi. The name is passed as a pointer, not
                        // by value.
                        PostMessage(pschWnd, 1027, IntPtr.Zero, Marshal.StringToHGlobalAnsi(strDocumentFileName));//doctype
                    }
                }

                // Hotkey registration comes last, after the window exists. OnExit undoes it with
                // UnregisterScanHotKey.
                Utilities.Instance.SetDoScanHotKey();

            }
            catch (FaultException<PSCProcException> fault)
            {
                // WCF faults raised by a worker during startup carry an error code in their
                // detail, and that code is logged before shutdown.
                LoggerPSC.Default.Error(string.Format("Failed to BatchProfile.Init().ErrorCode:{0} Error:{1}", fault.Detail.ErrorCode, fault.Message));
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Startup.Error:{0}", ex.Message));
                System.Windows.Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Lets the user stop a logoff or shutdown. If CheckExitMessage returns false, the session
        /// end is cancelled; an exception while asking is logged and the session is allowed to end.
        /// </summary>
        protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
        {
            try
            {
                base.OnSessionEnding(e);
                if (!Utilities.Instance.CheckExitMessage())
                {
                    e.Cancel = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnSessionEnding.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Cleanup runs only in the process that owns the instance mutexes. It saves settings,
        /// deletes the work folder, unregisters the hotkey, stops worker and control processes,
        /// deletes the log file, releases the mutexes and finally clears the server user. Each step
        /// that can fail has its own try block, so one failure does not stop the rest.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                base.OnExit(e);
                // A mutex is reentrant for its owning thread, so the primary instance takes it
                // again at once. A second instance that shut down in OnStartup does not own it,
                // gets false, and returns here before touching settings or child processes.
                if (_mutex != null && !_mutex.WaitOne(0, false))
                {

                    return;
                }
                // Same check for the global mutex. OnStartup never acquires it, so the
                // zero-timeout wait here is the first attempt to take it.
                if (_globlemutex != null && !_globlemutex.WaitOne(0, false))
                {

                    return;
                }

                // Settings are saved only by an instance that did not abort startup and whose load
                // succeeded. The profile list is saved only when the main settings save returned
                // true.
                if (!bIsUsedImpExp && (bLoadSettingSuccess))
                {
                    if (PSCSettingsManager.Instance.SaveSettings(GlobalVariablesModel.settings,""))
                    {
                        Utilities.Instance.SetEventScanDAT();
                        var profileList = new DocumentProfileInfoList();
                        profileList.DocumentProfileList = GlobalVariablesModel.settings.DocumentProfileList;
                        PSCSettingsManager.Instance.SaveProfileList(profileList, GlobalVariablesModel.GetProfileFolder());
                    }
                }

                // The temporary AlnoRixCaptureConfig folder under the profile folder is deleted
                // recursively. A failure to delete is only logged.
                string strWorkFolder = Path.Combine(GlobalVariablesModel.GetProfileFolder(), "AlnoRixCaptureConfig");
                try
                {
                    if (Directory.Exists(strWorkFolder) == true)
                    {
                        Directory.Delete(strWorkFolder, true);
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to OnExit.ErrorCode:{0}", ex.Message));
                }

                Utilities.Instance.UnregisterScanHotKey();

                try 
                {

                    if (dicProcess != null)
                    {
                        // The keys are copied first because CloseProc removes entries from
                        // dicProcess, and changing a dictionary while enumerating it would throw.
                        List<CommonFunc.PROC_KEY> keyList = new List<CommonFunc.PROC_KEY>(dicProcess.Keys);

                        for (int cnt = 0; cnt < keyList.Count; cnt++)
                        {
                            try
                            {
                                CloseProc(keyList[cnt]);
                            }
                            catch (Exception ex)
                            {
                                LoggerPSC.Default.Error(string.Format("Failed to OnExit.Error:{0}", ex.Message));
                            }
                        }
                    }
                }
                catch (FaultException<PSCProcException> fault)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to BatchProfile.Exit().ErrorCode:{0} Error:{1}", fault.Detail.ErrorCode, fault.Message));
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to OnExit.ErrorCode:{0}", ex.Message));
                }

                try 
                {
                    // The control process is killed without waiting for it to exit.
                    if (CtrlProcess != null)
                    {
                        CtrlProcess.Kill();
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to OnExit.Error:{0}",ex.Message));
                }

                try 
                {
                    // Stops the keep-alive sender before the mutexes are released and before the
                    // server user is cleared.
                    ClientKeepAliveSender.Instance.Stop();
                }
                catch(Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to OnExit.Error:{0}", ex.Message));
                }

                LoggerPSC.DeleteLogFile();

               
                // Releases the ownership taken in OnStartup and OnExit, then disposes the handle.
                if (_mutex != null)
                {
                    _mutex.ReleaseMutex();
                    _mutex.Dispose();
                }
               

                if (_globlemutex != null)
                {
                    _globlemutex.ReleaseMutex();
                    _globlemutex.Dispose();
                }

                //ClearUserの実施を行う。

                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && connectServerSuccess)
                {
                    // The server is told to clear the user only in server mode, and only when the
                    // server checks in OnStartup passed. The result flag is not used.
                    bool result = false;
                    StorageProfileFunc.Instance.ClearUserRequest(out result);
                }

                LoggerPSC.Default.Info(string.Format("App End"));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnExit.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Advances i to the next argument whose trimmed text is not empty and returns that text,
        /// or null when the arguments run out. For {"app.exe", " ", "/exit"} with i = 0, it skips
        /// index 1 and returns "/exit" with i = 2.
        /// </summary>
        private static string NextToken(string[] args, ref int i)
        {
            try
            {
                i++;
                while (i < args.Length)
                {
                    // Tokens are trimmed, so surrounding spaces do not affect the key comparisons
                    // in OnStartup.
                    String str = args[i].Trim();
                    if (str != String.Empty)
                    {
                        return str;
                    }
                    else
                    {
                        i++;
                    }

                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to NextToken.Error:{0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Reports whether a named mutex is currently held open by some process. OpenExisting
        /// throws WaitHandleCannotBeOpenedException when the name does not exist, and that is
        /// logged at debug level as "not started up". Any other error, such as access denied, is
        /// logged as an error and also returns false.
        /// </summary>
        private bool IsMutexExist(string name)
        {
            bool isMutextExist = false;
            Mutex mtx = null;
            try
            {
                mtx = Mutex.OpenExisting(name);
                if (mtx != null)
                {
                    isMutextExist = true;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                LoggerPSC.Default.Debug(string.Format("{0} is not started up.",name));
            }
            catch(Exception ex)
            {
                LoggerPSC.Default.Error(ex.Message);
            }
            return isMutextExist;
        }

        /// <summary>
        /// Pushes the current settings and read-only settings to a running worker over its scan
        /// channel and returns the worker's answer. A worker that is not running counts as success.
        /// Any exception, including dicProcess still being null, returns false.
        /// </summary>
        public static bool UpdateSettings(CommonFunc.PROC_KEY procKey)
        {
            try
            {
                if (dicProcess.ContainsKey(procKey) && dicProcess[procKey] != null && !dicProcess[procKey].HasExited)
                {
                    PSCSettings tmpSettings = GlobalVariablesModel.settings;
                    PSCReadOnlySettings tmpReadOnlySettings = GlobalVariablesModel.ReadOnlySettings;

                    return CommunicationTool.Instance.GetProc(procKey, true, true, "", "").GetScanChannel(true).UpdateSettings(tmpSettings,tmpReadOnlySettings, PSCLicense.LicenseTypes.NONE, false, GlobalVariablesModel.GetPSCProductType());
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitProc.Error:{0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Reports separately whether the release worker and the control process are running. A
        /// null dictionary, a missing entry or an exited process all count as not running.
        /// </summary>
        private static void IsProcAllStarted(out bool existReleaseProc,out bool existControlProc)
        {
            existReleaseProc = false;
            existControlProc = false;

            if (dicProcess != null && dicProcess.ContainsKey(CommonFunc.PROC_KEY.RELEASE)
                && dicProcess[CommonFunc.PROC_KEY.RELEASE] != null && !dicProcess[CommonFunc.PROC_KEY.RELEASE].HasExited)
            {
                existReleaseProc = true;
            }

            if (CtrlProcess != null && !CtrlProcess.HasExited)
            {
                existControlProc = true;
            }
        }

        /// <summary>
        /// Starts the release worker and then the control process, skipping either one that is
        /// already running. startProcMutex is held for the whole check-and-start, so concurrent
        /// callers cannot start duplicates.
        /// </summary>
        public static void DelayStartProc()
        {
            startProcMutex.WaitOne();

            try
            {
                bool existReleaseProc, existControlProc;
                IsProcAllStarted(out existReleaseProc, out existControlProc);

                // If the release worker fails to start, the exception skips both
                // IsReleaseProcStarted and the control-process start.
                if (!existReleaseProc)
                {
                    if (!StartProc(CommonFunc.PROC_KEY.RELEASE))
                    {
                        throw new Exception("Failed to start RELEASE process");
                    }
                }

                // Set before the control process starts, so it stays true even if the control
                // start then fails.
                IsReleaseProcStarted = true;

                if (!existControlProc)
                {
                    if (!StartControlProc())
                    {
                        throw new Exception("Failed to start Control process");
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DelayStartProc.Error:{0}", ex.Message));
            }

            // Released after the catch, so the mutex is freed whether the starts succeeded or
            // threw.
            startProcMutex.ReleaseMutex();
        }

        /// <summary>
        /// DetectProcの起動
        /// </summary>
        /// <returns></returns>
        public static bool StartDetectProc(string detectKey)
        {
            // procName is only used in log lines. An unknown key still launches the detector, with
            // that key as its argument.
            string procName = string.Empty;
            if (detectKey == "Barcode")
            {
                procName = "DetectBarcodeProc";
            }
            else if (detectKey == "OCR")
            {
                procName = "DetectOCRProc";
            }


            try
            {
                LoggerPSC.Default.Info(string.Format("App.xaml.cs S0G001 {0}", procName));
                if (dicDetectPrcess == null)
                {
                    dicDetectPrcess = new Dictionary<string, Process>();
                }

                // The detector gets "<key> <this process id>" on its command line, for example
                // "Barcode 4120". A running detector for the same key is killed and waited for
                // before it is replaced, so there is at most one per key.
                if (!dicDetectPrcess.ContainsKey(detectKey))
                {
                    dicDetectPrcess.Add(detectKey, Process.Start(CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.DetectProc.exe", detectKey.ToString() + @" " + Process.GetCurrentProcess().Id));
                }
                else
                {
                    if (dicDetectPrcess[detectKey] != null && !dicDetectPrcess[detectKey].HasExited)
                    {
                        dicDetectPrcess[detectKey].Kill();
                        dicDetectPrcess[detectKey].WaitForExit();
                    }
                    dicDetectPrcess[detectKey]= Process.Start(CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.DetectProc.exe", detectKey.ToString() + @" " + Process.GetCurrentProcess().Id);
                }
                LoggerPSC.Default.Info(string.Format("App.xaml.cs E0G001 {0},{1}", procName, dicDetectPrcess[detectKey].Id.ToString()));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to StartProc.Error:{0}", ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts, or restarts, the worker for procKey, then retries connecting until the worker
        /// answers. After connecting it sends the shared strings, the product type and the current
        /// settings. Returns false if the launch throws or the retries run out.
        /// </summary>
        public static bool StartProc(CommonFunc.PROC_KEY procKey)
        {
            // procName only labels the log lines; the worker itself receives procKey.ToString().
            string procName = string.Empty;
            if (procKey == CommonFunc.PROC_KEY.RELEASE)
            {
                procName = "ReleaseProc";
            }
            else if (procKey == CommonFunc.PROC_KEY.RELEASECTRL)
            {
                procName = "ReleaseCtrlProc";
            }
            else if (procKey == CommonFunc.PROC_KEY.SCAN)
            {
                procName = "ScanProc";
            }
            else if (procKey == CommonFunc.PROC_KEY.SUSPEND)
            {
                procName = "SuspendProc";
            }
            else if (procKey == CommonFunc.PROC_KEY.SUSPENDCTRL)
            {
                procName = "SuspendCtrlProc";
            }
            else
            {
                procName = string.Empty;
            }

            try
            {
                LoggerPSC.Default.Info(string.Format("App.xaml.cs S0G001 {0}", procName));
                if (dicProcess == null)
                {
                    dicProcess = new Dictionary<CommonFunc.PROC_KEY, Process>();
                }

                // Starting the scan worker also (re)starts the barcode detector, and
                // CloseProc(SCAN) stops it again.
                if (procKey == CommonFunc.PROC_KEY.SCAN)
                {
                    StartDetectProc("Barcode");
                }

                // The worker is launched as "<PROC_KEY name> <this process id>", for example "SCAN
                // 4120".
                if (!dicProcess.ContainsKey(procKey))
                {
                    dicProcess.Add(procKey, Process.Start(CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.Proc.exe", procKey.ToString() + @" " + Process.GetCurrentProcess().Id));
                }
                else
                {
                    // A running worker is first closed through the communication channel, then
                    // killed and waited for, so the new instance never runs next to the old one.
                    if (dicProcess[procKey] != null && !dicProcess[procKey].HasExited)
                    {
                        CommunicationTool.Instance.CloseProc(procKey);
                        dicProcess[procKey].Kill();
                        dicProcess[procKey].WaitForExit();
                    }
                    dicProcess[procKey]= Process.Start(CommonFunc.GetInstallationDirectory() + "TELDANEX.AlnoRix.Capture.Proc.exe", procKey.ToString() + @" " + Process.GetCurrentProcess().Id);
                }
                LoggerPSC.Default.Info(string.Format("App.xaml.cs E0G001 {0},{1}", procName,dicProcess[procKey].Id.ToString()));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to StartProc.Error:{0}", ex.Message));
                return false;
            }

            bool statusExist = false;
            int retryCount = 0;
            while (true)
            {
                try
                {
                    // Each pass tries one connection. On success, the strings, the product type
                    // and the settings are sent in that order, and the loop ends.
                    bool success = CommunicationTool.Instance.GetProc(procKey, false, true, "", "").GetScanChannel(true).Connect();
                    if (success)
                    {
                        // The strings object is built once and reused for every later worker
                        // start.
                        InitProcStrings(ref GlobalVariablesModel.ProcStrings);
                        CommunicationTool.Instance.GetProc(procKey, false, true, "", "").GetScanChannel(true).InitProc(GlobalVariablesModel.ProcStrings,GlobalVariablesModel.GetPSCProductType());

                        UpdateSettings(procKey);

                        if (statusExist)
                        {
                            SetStatusMessage(string.Empty);
                        }
                        break;
                    }
                }
                catch
                {
                    // Only attempts that throw are counted, and a Connect that returns false
                    // without throwing leaves the count unchanged. An exception from InitProc or
                    // UpdateSettings is counted the same way.
                    retryCount++;
                }

                // The limit is m_iRetryStartCount * 10 thrown attempts, each followed by a 100 ms
                // sleep. For example, 20 gives up on the 201st failure, after roughly 20 seconds
                // plus the time spent in the calls. The error box is shown through the UI thread
                // only when mainWin exists, and Invoke waits for the delegate to finish.
                if (retryCount > GlobalVariablesModel.ReadOnlySettings.m_iRetryStartCount * 10)
                {
                    if (mainWin != null)
                    {
                        mainWin.Dispatcher.Invoke(new System.Action(() => 
                        {
                            if (statusExist)
                            {
                                mainWin.StatusMessage.Text = string.Empty;
                            }
                            Utilities.Instance.PSCMessageBox(Strings.MsgTryToRestartProgram, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        })
                        , DispatcherPriority.SystemIdle);
                    }
                    return false;
                }

                // After 100 failures, the status text toggles between the restarting message and
                // empty on each further failure. If the limit above is 100 or less, the loop
                // returns before this ever runs.
                if (retryCount > 100)
                {
                    if (!statusExist)
                    {
                        SetStatusMessage(Strings.MsgRestartingProc);
                        statusExist = true;
                    }
                    else
                    {
                        SetStatusMessage(string.Empty);
                        statusExist = false;
                    }
                }


                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));

            }

            return true;
        }

        /// <summary>
        /// Stops one worker. For SCAN, it first asks the communication tool to close the worker and
        /// then stops the barcode detector; for RELEASE, it clears IsReleaseProcStarted. Then it
        /// kills the process, waits for it to exit and removes its entry.
        /// </summary>
        public static void CloseProc(CommonFunc.PROC_KEY procKey)
        {
            try
            {
                if (dicProcess.ContainsKey(procKey) && dicProcess[procKey] != null && !dicProcess[procKey].HasExited)
                {
                    var process = dicProcess[procKey];

                    if (procKey == CommonFunc.PROC_KEY.SCAN)
                    {
                        CommunicationTool.Instance.CloseProc(procKey);
                        CloseDetectProc("Barcode");
                    }

                    if (procKey == CommonFunc.PROC_KEY.RELEASE)
                    {
                        IsReleaseProcStarted = false;
                    }

                    process.Kill();
                    process.WaitForExit();

                    dicProcess.Remove(procKey);
                }
            }
            catch(Exception ex)
            {
                // On any failure the entry is removed anyway, so the next StartProc takes the Add
                // path and launches a fresh worker.
                if (dicProcess != null && dicProcess.ContainsKey(procKey))
                {
                    dicProcess.Remove(procKey);
                }

                LoggerPSC.Default.Error(string.Format("Failed to CloseProc.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Waits up to about a minute for the worker to be running and returns true as soon as it
        /// is. If it never starts, the result depends on doRestartScanProc: without a restart it
        /// returns true, and with one only SCAN is restarted, which returns true. Other keys return
        /// false.
        /// </summary>
        public static bool IsProcessAlive(CommonFunc.PROC_KEY procKey, bool doRestartScanProc)
        {
            bool isRestarting = false;

            try
            {
                int retryCount = 0;

                // Checks 62 times in all (retryCount 0 through 61), sleeping one second after each
                // of the first 61 checks.
                while (true)
                {
                    if (dicProcess.ContainsKey(procKey) && dicProcess[procKey] != null && !dicProcess[procKey].HasExited)
                    {
                        return true;
                    }

                    if (retryCount > 60)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                    retryCount++;
                }

                if (!doRestartScanProc)
                {
                    return true;
                }
                else
                {
                    // Restarting the scan worker runs on the calling thread. The UI reset is
                    // queued with BeginInvoke at SystemIdle priority, so this method returns
                    // before the UI work runs.
                    if (procKey == CommonFunc.PROC_KEY.SCAN)
                    {
                        StartProc(procKey);
                        isRestarting = true;
                        // In server mode the server user is cleared first. Then the menu is shown
                        // again, the batch-scan flag is reset, the exit configuration view is
                        // opened and the status text is cleared.
                        mainWin.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                //ClearUser
                                bool isDeleteProfile = false;

                                StorageProfileFunc.Instance.ClearUserRequest(out isDeleteProfile);
                            }

                            MainWindowViewModel vmMainWindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                            mainWin.MainWinMenu.Visibility = Visibility.Visible;
                            GlobalVariablesModel.m_bIsDoingBatchScan = false;
                            vmMainWindow.ShowExitConfigureView(true);
                            mainWin.StatusMessage.Text = string.Empty;
                        }), DispatcherPriority.SystemIdle);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to IsProcessAlive.Error:{0}", ex.Message));
            }
            return isRestarting;
        }

        /// <summary>
        /// Fills the shared ProcStrings from the localized Strings resources, only when it is still
        /// null. StartProc passes the result to each worker's InitProc.
        /// </summary>
        public static void InitProcStrings(ref ProcStrings procStrings)
        {
            if (procStrings == null)
            {
                procStrings = new ProcStrings();
                procStrings.CurrentSetting = Strings.CurrentSetting;
                procStrings.ScanParaStringList = Utilities.GetScanParaStringList();
                procStrings.StrManualEntryString = Strings.StrManualEntry;
                procStrings.CheckConfigBarcodeString = Strings.CheckConfigBarcode;
                procStrings.LabelZonalOCRString = Strings.LabelZonalOCR;
                procStrings.strSystemString = Strings.strSystem;
                procStrings.MetaDataProfileNameString = Strings.MetaDataProfileName;
                procStrings.LabelBatchNameString = Strings.LabelBatchName;
                procStrings.MetaDataOriginalFileNameString = Strings.MetaDataOriginalFileName;
                procStrings.MetaDataUserNameString = Strings.MetaDataUserName;
                procStrings.MetaDataStationNameString = Strings.MetaDataStationName;
                procStrings.LabelDocumentCounterString = Strings.LabelDocumentCounter;
                procStrings.LabelPageCounterString = Strings.LabelPageCounter;
                procStrings.StrEnviromentString = Strings.StrEnviroment;
                procStrings.MetaDataDateString = Strings.MetaDataDate;
                procStrings.strNameRule13String = Strings.strNameRule13;
                procStrings.MetaDataChoiceListString = Strings.MetaDataChoiceList;
                procStrings.MetaDataDatabaseLookupString = Strings.MetaDataDatabaseFillin;
                procStrings.MetaDataCombinationMetaDataString = Strings.MetaDataCombinationMetaData;
                procStrings.MetaDataSplitString = Strings.MetaDataSplit;
                procStrings.MetaDataJSONPARSINGString = Strings.MetaDataJSONParsing;
                procStrings.MetaDataJSONVALUEString = Strings.MetaDataJSONValue;
            }
        }

        /// <summary>
        /// Starts, or replaces, the control process with this process id as its only argument, then
        /// retries the control-channel connection. The retry limits and status toggling are the
        /// same as in StartProc.
        /// </summary>
        public static bool StartControlProc()
        {
            try
            {
                LoggerPSC.Default.Info(string.Format("App.xaml.cs S0G001(StartControlProc)"));
                if (CtrlProcess == null)
                {
                    CtrlProcess = Process.Start(CommonFunc.GetInstallationDirectory() + @"TELDANEX.AlnoRix.Capture.Control.exe", Process.GetCurrentProcess().Id.ToString());
                }
                else
                {
                    // Unlike StartProc, the old control process is killed without waiting for it
                    // to exit before the new one starts.
                    if (!CtrlProcess.HasExited)
                    {
                        CtrlProcess.Kill();
                    }
                    CtrlProcess = Process.Start(CommonFunc.GetInstallationDirectory() + @"TELDANEX.AlnoRix.Capture.Control.exe", Process.GetCurrentProcess().Id.ToString());
                }
                LoggerPSC.Default.Info(string.Format("App.xaml.cs E0G001(StartControlProc){0}", CtrlProcess.Id.ToString()));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to StartControlProc.Error:{0}", ex.Message));
                return false;
            }

            bool statusExist = false;
            int retryCount = 0;
            while (true)
            {
                try
                {
                    // The connection always goes through the channel keyed SUSPENDCTRL. Success
                    // only clears any status text; nothing else is sent to the control process.
                    bool success = CommunicationTool.Instance.GetControlChannel(TELDANEX.AlnoRix.Capture.Control.Interface.Helper.CommonTool.CTRL_PROC_KEY.SUSPENDCTRL)
                                                             .Connect();
                    if (success)
                    {
                        if (statusExist)
                        {
                            SetStatusMessage(string.Empty);
                        }
                        break;
                    }
                }
                catch
                {
                    retryCount++;
                }

                // Same rule as in StartProc: m_iRetryStartCount * 10 thrown attempts, then an
                // error box through the UI thread and false.
                if (retryCount > GlobalVariablesModel.ReadOnlySettings.m_iRetryStartCount * 10)
                {
                    if (mainWin != null)
                    {
                        mainWin.Dispatcher.Invoke(new System.Action(() =>
                        {
                            if (statusExist)
                            {
                                mainWin.StatusMessage.Text = string.Empty;
                            }
                            Utilities.Instance.PSCMessageBox(Strings.MsgTryToRestartProgram, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        })
                        , DispatcherPriority.SystemIdle);
                    }
                    return false;
                }

                if (retryCount > 100)
                {
                    if (!statusExist)
                    {
                        SetStatusMessage(Strings.MsgRestartingProc);
                        statusExist = true;
                    }
                    else
                    {
                        SetStatusMessage(string.Empty);
                        statusExist = false;
                    }
                }


                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));

            }

            return true;
        }

        /// <summary>
        /// Stops one detector process and removes its entry. If the dictionary is still null, the
        /// lookup throws, and the null check in the catch stops a second exception.
        /// </summary>
        private static void CloseDetectProc(string detectKey)
        {
            try
            {
                if (dicDetectPrcess.ContainsKey(detectKey) && dicDetectPrcess[detectKey] != null && !dicDetectPrcess[detectKey].HasExited)
                {
                    var process = dicDetectPrcess[detectKey];
                    process.Kill();
                    process.WaitForExit();

                    dicDetectPrcess.Remove(detectKey);
                }
            }
            catch (Exception ex)
            {
                if (dicDetectPrcess != null && dicDetectPrcess.ContainsKey(detectKey))
                {
                    dicDetectPrcess.Remove(detectKey);
                }

                LoggerPSC.Default.Error(string.Format("Failed to CloseProc.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Sets the main window's status text on the UI thread. Invoke blocks the caller until the
        /// UI thread runs the delegate at SystemIdle priority. Nothing happens before mainWin is
        /// assigned.
        /// </summary>
        private static void SetStatusMessage(string msg)
        {
            if (mainWin != null)
            {
                mainWin.Dispatcher.Invoke(new System.Action(() =>
                {
                    mainWin.StatusMessage.Text = msg;
                })
                , DispatcherPriority.SystemIdle);
            }
        }

        #region Fast Copy
        /// <summary>
        /// Asks the Still Image service for the name of the event that launched this process and
        /// returns its position in the table below, or -1. A thrown exception, including the one
        /// raised for "no match", is logged and not passed on.
        /// </summary>
        private int GetPushedButtonNumber()
        {
            int pushedButtonNumber = -1;
            // A table of 52 event names. A button's index is its position here, and OnStartup uses
            // that index both to choose a scan file from m_strEventScanFileList and as a message
            // parameter.
            string[] imageEventIDTable =
            {
                "{A6C5A715-8C6E-11D2-977A-0000F87A926F}",
                "{F5D8E3A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E4A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E5A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E6A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E7A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E8A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E9A0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8EAA0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8EBA0-CCA4-11D2-B118-00A0C93EE7E0}",
                "{F5D8E2A0-CCA5-11D2-B118-00A0C93EE7E0}",

                "{F5D8E3A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E4A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E5A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E6A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E7A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E8A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E9A0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8EAA0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8EBA0-CCA5-11D2-B118-00A0C93EE7E0}",
                "{F5D8E2A0-CCA6-11D2-B118-00A0C93EE7E0}",

                "{F5D8E3A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E4A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E5A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E6A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E7A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E8A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E9A0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8EAA0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8EBA0-CCA6-11D2-B118-00A0C93EE7E0}",
                "{F5D8E2A0-CCA7-11D2-B118-00A0C93EE7E0}",

                "{F5D8E3A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E4A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E5A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E6A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E7A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E8A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E9A0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8EAA0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8EBA0-CCA7-11D2-B118-00A0C93EE7E0}",
                "{F5D8E2A0-CCA8-11D2-B118-00A0C93EE7E0}",

                "{F5D8E3A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E4A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E5A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E6A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E7A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E8A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E9A0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8EAA0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8EBA0-CCA8-11D2-B118-00A0C93EE7E0}",
                "{F5D8E2A0-CCA9-11D2-B118-00A0C93EE7E0}",

                "{F5D8E2A0-CCA4-11D2-B118-00A0C93EE7E0}"
            };

            try
            {

                StringBuilder pwszLaunchDeviceId = new StringBuilder(128);
                UInt32 dwEventCode = 0;

                StringBuilder strBufName = new StringBuilder(128);

                IStillImage pSti = null;
                // GetModuleHandle(null) returns the handle of this executable's module. The
                // HRESULT returned by StiCreateInstance is not checked.
                StiCreateInstance(GetModuleHandle(null), 0x01000002, out pSti, IntPtr.Zero);

                // Fills strBufName with the launching event's name. The comparison below is an
                // exact, case-sensitive string match against the table.
                pSti.GetSTILaunchInformation(pwszLaunchDeviceId,
                    dwEventCode,
                    strBufName
                );

                for (int cnt = 0; cnt < imageEventIDTable.Length; cnt++)
                {
                    if (strBufName.ToString().Equals(imageEventIDTable[cnt]))
                    {
                        pushedButtonNumber = cnt;
                        break;
                    }
                }

                // The last table entry (index 51) is mapped to 0, so it selects the same scan file
                // as the first entry. For example, a match at index 3 returns 3 and a match at
                // index 51 returns 0.
                if (pushedButtonNumber >= imageEventIDTable.Length - 1)
                {
                    pushedButtonNumber = 0;
                }

                // No match leaves -1. The throw is caught just below and only logged, so the
                // method still returns -1.
                if (pushedButtonNumber == -1)
                {
                    throw new Exception();
                }
            }
            catch(Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetPushedButtonNumber.ErrorCode:{0}", ex.Message));
            }

            // Returns -1 for no match or any failure, otherwise a value from 0 to 50.
            return pushedButtonNumber;
        }

        /// <summary>
        /// COM interop declaration of the Still Image interface. Because it derives from IUnknown,
        /// calls are dispatched by vtable position, so the methods must stay in this order even
        /// though only GetSTILaunchInformation is called.
        /// </summary>
        [Guid("641BD880-2DC8-11D0-90EA-00AA0060F86C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IStillImage
        {
            void Initialize(IntPtr hinst, [In] int dwVersion);

            void GetDeviceList(
                    [In]int dwType,
                    [In]int dwFlags,
                    out int pdwItemsReturned,
                    [In, Out]IntPtr ppBuffer
                    );

            void GetDeviceInfo(
                [In, MarshalAs(UnmanagedType.LPWStr)]string pwszDeviceName,
                [In, Out]IntPtr ppBuffer
                );

            void CreateDevice(
                [In, MarshalAs(UnmanagedType.LPWStr)]string pwszDeviceName,
                [In]int dwMode,
                [In, Out]IntPtr pDevice,
                [In, Out]IntPtr punkOuter
                );

            void GetDeviceValue(
                [In, MarshalAs(UnmanagedType.LPWStr)]string pwszDeviceName,
                [In, MarshalAs(UnmanagedType.LPWStr)]string pValueName,
                [In, Out]ref int pType,
                [In, Out]System.Text.StringBuilder pData,
                [In, Out]ref int cbData
                );

            void SetDeviceValue(
                [In, MarshalAs(UnmanagedType.LPWStr)]string pwszDeviceName,
                [In, MarshalAs(UnmanagedType.LPWStr)]string pValueName,
                [In]int Type,
                [In, Out]IntPtr pData,
                [In]int cbData
                );

            /// <summary>
            /// The two StringBuilders are marshalled as wide-character buffers that the COM method
            /// writes into. Their capacity of 128 is set by the caller.
            /// </summary>
            void GetSTILaunchInformation(
                [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder pwszDeviceName,
                System.UInt32 pdwEventCode,
                [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder pwszEventName
                );
        }
        #endregion
    }
}
