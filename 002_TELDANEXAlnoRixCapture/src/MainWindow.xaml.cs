/*
 * Hosts the application's main window and turns Win32 messages into scan actions. A hook added in
 * OnSourceInitialized sends every message to WndProc. That method dispatches the Escape key,
 * registered hotkeys, custom messages from the event-key and command-line paths, a minimize
 * request and DPI changes. The three scan paths each resolve a position in
 * GlobalVariablesModel.settings.DocumentProfileList, store it with its XML file name and hotkey
 * name in GlobalVariablesModel, set m_bIsDoingBatchScan, and ask the main view model to show the
 * scan view. Window_Loaded restores the saved placement, wires size, location and mouse handlers,
 * and prunes icon entries whose files are gone.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Runtime.Serialization.Json;
using System.Collections.ObjectModel;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using Microsoft.Win32;
using System.Security.Principal;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model.Win32;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using Application = System.Windows.Application;

namespace TELDANEX.AlnoRix.Capture
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Kept in a field so the Unloaded handler added in InitHandler can detach the same
        /// delegate instance it attached.
        /// </summary>
        private MouseButtonEventHandler handlerMouseDown;

        /// <summary>
        /// Used in CheckHotkeyScanProfile to test whether this window has focus before reporting
        /// that a hotkey cannot scan here.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();
        /// <summary>
        /// Win32 SetWindowPos, called with size and move suppressed so only the Z-order changes;
        /// the instance method SetWindowPos() below is a different member.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, int uFlags);
        /// <summary>
        /// Z-order sentinels for SetWindowPos: -1 raises the window into the topmost band and -2
        /// drops it back out.
        /// </summary>
        static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);

        /// <summary>
        /// Shows the admin tool as a modal dialog owned by this window and kept off the taskbar;
        /// the call blocks until the dialog closes, and any exception is only logged.
        /// </summary>
        public void openWindow()
        {
            try
            {
                AdminToolView _adminToolView = new AdminToolView();
                _adminToolView.Owner = this;
                _adminToolView.ShowInTaskbar = false;
                _adminToolView.ShowDialog();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to openWindow.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Clears the Ctrl (and on list views Ctrl-or-Shift) pressed flags so a modifier held when
        /// a hotkey fired does not linger. Only the first view found is reset, checked in the order
        /// browse, thumbnail, full page, two page.
        /// </summary>
        public void resetFlag()
        {
            try
            {
                ScanBrowseView ScanBrowsePage = this.Descendants<ScanBrowseView>().FirstOrDefault();
                ScanThumbnailView ScanThumbnailView = this.Descendants<ScanThumbnailView>().FirstOrDefault();
                ScanFullPageView ScanPage = this.Descendants<ScanFullPageView>().FirstOrDefault();
                ScanTwoPageView ScanTwoPage = this.Descendants<ScanTwoPageView>().FirstOrDefault();

                if (ScanBrowsePage != null)
                {
                    ScanBrowsePage.bCtrlPressed = false;
                    ScanBrowsePage.VM.bIsCtrlOrShiftPressed = false;
                }
                else if (ScanThumbnailView != null)
                {
                    ScanThumbnailView.bCtrlPressed = false;
                    ScanThumbnailView.VM.bIsCtrlOrShiftPressed = false;
                }
                else if (ScanPage != null)
                {
                    ScanPage.bCtrlPressed = false;
                }
                else if (ScanTwoPage != null)
                {
                    ScanTwoPage.bCtrlPressed = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to openWindow.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Looked up through CommunicationTool on every get, so each access asks for the scan
        /// process channel again rather than reusing a stored one.
        /// </summary>
        IScan ScanChannel
        {
            get
            {
                var channelFactory = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "");
                return channelFactory.GetScanChannel(true);
            }
        }

        IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                var channelFactory = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "");
                return channelFactory.GetDocumentTypeBeanChannel(true);
            }
        }

        /// <summary>
        /// Null when the DataContext is not a MainWindowViewModel; members below dereference it
        /// without a check.
        /// </summary>
        public MainWindowViewModel VM
        {
            get { return this.DataContext as MainWindowViewModel; }
        }

        /// <summary>
        /// m_bBeforeLoadMainWindow stays true from here until Window_Loaded clears it.
        /// </summary>
        public MainWindow()
        {
            try
            {
                InitializeComponent();
                m_bBeforeLoadMainWindow = true;
                Application.Current.SessionEnding += new SessionEndingCancelEventHandler(Application_SessionEnding);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainWindow.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Must be called before Window_Loaded, because SetWindowPos reads IsWindowMinimizeStartUp
        /// only at load time.
        /// </summary>
        public void SetWindowMinimize(bool bWindowMinimize)
        {
            IsWindowMinimizeStartUp = bWindowMinimize;
        }

        /// <summary>
        /// The hook is attached to the handle of Application.Current.MainWindow, while OnClosed
        /// removes it through the source stored in Window_Loaded.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            try
            {
                var hwnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                var hwndSource = HwndSource.FromHwnd(hwnd);
                if (hwndSource != null)
                {
                    hwndSource.AddHook(new HwndSourceHook(WndProc));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnSourceInitialized.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Vetoes Windows logoff or shutdown whenever CheckExitMessage returns false, keeping the
        /// application running.
        /// </summary>
        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            if (!Utilities.Instance.CheckExitMessage())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns hwnd for every message, and sets handled only for WM_DPICHANGED, so every other
        /// message still reaches WPF's own processing.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                switch (msg)
                {
                    case 0x0100: //WM_KEYDOWN
                        {
                            // 0x1B is the Escape virtual-key code.
                            if (wParam == (IntPtr)0x1B)
                            {
                                CheckEscapeKey();
                            }
                            break;
                        }
                    case 0x0312: //WM_HOTKEY
                        {
                            CheckHotkeyScanProfile(wParam);
                            break;
                        }
                    case 0x0400 + 2: //#DEF COM_START_SCAN CheckEventScanProfile
                        {
                            // While a list view's splitter is being dragged the request is dropped
                            // and the stored scan index is left unchanged.
                            if (isOnDragging(WorkSpaceInstance.Instance.getInstance()[0].GetType().ToString()))
                            {
                                return hwnd;
                            }
                            // lParam carries a slot in m_strEventScanFileList, not a profile
                            // position; CheckEventScanProfile translates it and returns -1 to
                            // refuse.
                            GlobalVariablesModel.m_iScanListIndex = CheckEventScanProfile(lParam);
                            if (GlobalVariablesModel.m_iScanListIndex >= 0)
                            {
                                // m_iScanListIndex is a position in the full DocumentProfileList.
                                GlobalVariablesModel.m_strScanDocXmlFileName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strDocumentXmlFileName;
                                GlobalVariablesModel.m_strHotkeyName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strHotKey;

                                MainWindowViewModel MainWindowInstance = WorkSpaceInstance.Instance.getMainWindowInstance();
                                ObservableCollection<WorkspaceViewModel> WorkSpace = WorkSpaceInstance.Instance.getInstance();
                                // Leaves the configuration view first so the scan view can replace
                                // it.
                                if (WorkSpace[0].GetType().ToString().Contains("ConfigDocListView"))
                                {
                                    MainWindowInstance.ShowExitConfigureView(false);
                                }

                                GlobalVariablesModel.m_bIsDoingBatchScan = true;

                                MainWindowInstance.ShowScanView(false);
                            }
                            break;
                        }
                    case 0x0400 + 3: //#DEF COM_START_SCAN_BY_COMMANDLINE CheckDocTypeFileName
                        {
                            // lParam points to an ANSI string in unmanaged memory; it is read and
                            // then freed here, so the poster hands ownership of a block allocated
                            // in this process and must not free it itself.
                            string filename = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(lParam);
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(lParam);

                            // -1 means no matching profile, or the reserved name "DocType"; with
                            // m_bCommandLineExit set the application then shuts down.
                            GlobalVariablesModel.m_iScanListIndex = CheckCommandLineScanProfile(filename);
                            if (GlobalVariablesModel.m_iScanListIndex >= 0)
                            {
                                GlobalVariablesModel.m_strScanDocXmlFileName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strDocumentXmlFileName;
                                GlobalVariablesModel.m_strHotkeyName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strHotKey;

                                MainWindowViewModel MainWindowInstance = WorkSpaceInstance.Instance.getMainWindowInstance();
                                ObservableCollection<WorkspaceViewModel> WorkSpace = WorkSpaceInstance.Instance.getInstance();
                                if (WorkSpace[0].GetType().ToString().Contains("ConfigDocListView"))
                                {
                                    MainWindowInstance.ShowExitConfigureView(false);
                                }

                                GlobalVariablesModel.m_bIsDoingBatchScan = true;

                                MainWindowInstance.ShowScanView(false);
                            }
                            else if(GlobalVariablesModel.m_bCommandLineExit)
                            {
                                Application.Current.Shutdown();
                            }
                            break;
                        }
                    // Sent from outside the window to minimize it, the message route for starting
                    // minimized after launch.
                    case 0x400 + 11: //#DEF COM_NOTIFY_MINIMIZE
                        {
                            Application.Current.MainWindow.WindowState = WindowState.Minimized;
                            break;
                        }
                    case 0x02E0: //WM_DPICHANGED
                        // For WM_DPICHANGED Win32 puts the Y-axis DPI in the high word of wParam
                        // and the X-axis DPI in the low word; both are passed to Dpi in that
                        // order.
                        ushort hiWord = wParam.ToHiWord();
                        ushort lowWord = wParam.ToLoWord();
                        ChangeDpi(new Dpi(hiWord, lowWord));
                        handled = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WndProc.ErrorCode:{0}", ex.Message));
            }

            return hwnd;
        }

        /// <summary>
        /// Escape cancels only a running scan that shows pages and whose type is SCAN, SCANMOI or
        /// LOCATING_SCAN; in any other state the key does nothing here.
        /// </summary>
        private void CheckEscapeKey()
        {
            try
            {
                if (GlobalVariablesModel.m_bIsScanning
                    && GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                    && (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SCAN
                        || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SCANMOI
                        || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.LOCATING_SCAN))
                {
                    Utilities.Instance.CancelScan();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckEscapeKey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// wParam is the hotkey id: 100 cancels a running scan, 300 runs a test scan from the
        /// configuration test view, and 100+i+1 picks profile i. Busy states block every id except
        /// 100.
        /// </summary>
        private void CheckHotkeyScanProfile(IntPtr wParam)
        {
            try
            {
                if((GlobalVariablesModel.m_bMessageBoxShow
                    || VM.AnimationAutoShutdownVisibility
                    || GlobalVariablesModel.m_bIsScanning
                    || GlobalVariablesModel.m_bIsDoingBatchScan)
                    && wParam != (IntPtr)100)
                {
                    return;
                }
                else if (VM.m_bAdminUtilityViewShow == true)
                {
                    MainWindowViewModel MainWindowInstance = WorkSpaceInstance.Instance.getMainWindowInstance();
                    if (MainWindowInstance != null)
                    {
                        if (MainWindowInstance.m_AdminToolProcess != null)
                        {
                            // Posts message 1033 to the admin tool window instead of scanning.
                            // lParam is the current minute, second and fraction as digits, e.g.
                            // 12:34.5678 gives 12345678, so the value changes from one press to
                            // the next.
                            App.PostMessage(MainWindowInstance.m_AdminToolProcess.MainWindowHandle,
                                1033, IntPtr.Zero, Int32.Parse(DateTime.Now.ToString("mmssffff")));
                            App.SetForegroundWindow(MainWindowInstance.m_AdminToolProcess.MainWindowHandle);
                        }
                    }
                    return;
                }

                // A shown overview, about view or modal dialog, or a machine that is not a scan
                // terminal, rejects the hotkey with an error box.
                if (VM.m_bOverViewShow == true || VM.m_bAboutViewShow == true ||
                    GlobalVariablesModel.m_bModalDialogShow == true ||
                    Utilities.IsScanTerminal() == false)
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgHotKeyCantScan,
                                                        MESSAGE_TYPE.ERROR);
                    return;
                }
                ObservableCollection<WorkspaceViewModel> WorkSpace = WorkSpaceInstance.Instance.getInstance();
                // A splitter drag in a list view swallows the hotkey silently.
                if (isOnDragging(WorkSpace[0].GetType().ToString()))
                {
                    return;
                }
                else if (!(wParam == (IntPtr)100) && 
                            !WorkSpace[0].GetType().ToString().Contains("ScanDocListView")
                        && !WorkSpace[0].GetType().ToString().Contains("ConfigDocListView")
                        && !WorkSpace[0].GetType().ToString().Contains("BatchManagerView"))
                {
                    if (WorkSpace[0].GetType().ToString().Contains("ConfigTestSettingView") &&
                        wParam == (IntPtr)300)
                    {
                        ConfigTestSettingView ConfigTestView = WorkSpaceInstance.Instance.getConfigTestView();
                        if (ConfigTestView != null && ConfigTestView.VM != null)
                        {
                            ConfigTestView.VM.DocumentTypePanelVM.ConfigTestDoScan(ConfigTestView);
                        }
                    }
                    else
                    {
                        IntPtr hWnd;
                        IntPtr check_hWnd;
                        MainWindow mainWindow;
                        hWnd = new WindowInteropHelper(this).Handle;
                        check_hWnd = GetForegroundWindow();
                        // The error box appears only when this window has focus, so a hotkey
                        // pressed in another application on this view stays silent.
                        if (hWnd == check_hWnd)
                        {
                            mainWindow = Application.Current.MainWindow as MainWindow;
                            mainWindow.resetFlag();
                            Utilities.Instance.PSCMessageBox(Properties.Strings.MsgHotKeyCantScan,
                                                        MESSAGE_TYPE.ERROR);
                        }
                    }
                    return;
                }
                IntPtr handle = new WindowInteropHelper(this).Handle;
                // Raising to topmost and at once lowering to non-topmost brings the window to the
                // front without keeping it on top; flags 0x0001 and 0x0002 keep its size and
                // position.
                SetWindowPos(handle, (int)HWND_TOPMOST, 0, 0, 0, 0, 0x0001 | 0x0002);
                SetWindowPos(handle, (int)HWND_NOTOPMOST, 0, 0, 0, 0, 0x0001 | 0x0002);

                if (wParam == (IntPtr)100)
                {
                    try
                    {
                        // The cancelled flag is set before the call so scan code reading it sees
                        // the cancel even if the channel call fails.
                        GlobalVariablesModel.m_bIsScanCancelled = true;
                        ScanChannel.CancelScan();
                    }
                    catch (FaultException<PSCProcException> ex)
                    {
                        string strMessage = string.Format(Properties.Strings.MsgUnexpectedError,
                            Properties.Strings.MsgFailedToCancelScan);
                        Utilities.Instance.PSCMessageBox(strMessage,
                                                        MESSAGE_TYPE.ERROR);
                        LoggerPSC.Default.Error("failed to Cancel Scan:" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to ProcessHotkey.ErrorCode:{0}", ex.Message));
                    }
                    return;
                }

                // Hotkey id 100+i+1 selects the profile at position i of the full list, and i is
                // stored.
                for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; ++i)
                {
                    // Private profiles are skipped on a scan terminal. Since non-terminals already
                    // returned above, that is the case that applies, yet i still counts every
                    // profile, so ids keep matching full-list positions.
                    if (Utilities.IsScanTerminal() == false ||
                        (Utilities.IsScanTerminal() &&
                        GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfileType !=
                        DocumentTypeBean.PROFILE_TYPE.PRIVATE))
                    {
                        if (wParam == (IntPtr)(100 + i + 1))
                        {
                            GlobalVariablesModel.m_iScanListIndex = i;
                            if (GlobalVariablesModel.m_iScanListIndex >= 0)
                            {
                                GlobalVariablesModel.m_strScanDocXmlFileName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strDocumentXmlFileName;
                                GlobalVariablesModel.m_strHotkeyName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strHotKey;
                            }

                            MainWindowViewModel MainWindowInstance = WorkSpaceInstance.Instance.getMainWindowInstance();
                            if (WorkSpace[0].GetType().ToString().Contains("ConfigDocListView"))
                            {
                                MainWindowInstance.ShowExitConfigureView(false);
                            }
                            GlobalVariablesModel.m_bIsDoingBatchScan = true;
                            MainWindowInstance.ShowScanView(false);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ProcessHotkey.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// イベントキープロファイルのチェック
        /// </summary>
        private int CheckEventScanProfile(IntPtr index)
        {
            try
            {
                // These states mean a scan or dialog already owns the UI, so a new event scan is
                // ignored without any message.
                if (GlobalVariablesModel.m_bMessageBoxShow
                    || GlobalVariablesModel.m_bIsContinueScanShow
                    || GlobalVariablesModel.m_bIsScanStopHotkey 
                    || GlobalVariablesModel.m_bIsScanning
                    || GlobalVariablesModel.m_bIsDoingBatchScan
                    || VM.m_bAdminUtilityViewShow
                    || VM.AnimationAutoShutdownVisibility)
                {
                    return -1;
                }
                else if (VM.m_bOverViewShow == true || VM.m_bAboutViewShow == true ||
                    GlobalVariablesModel.m_bModalDialogShow == true ||
                    Utilities.IsScanTerminal() == false)
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEventCantScan,
                                                        MESSAGE_TYPE.ERROR);
                    return -1;
                }
                ObservableCollection<WorkspaceViewModel> WorkSpace = WorkSpaceInstance.Instance.getInstance();
                if (!WorkSpace[0].GetType().ToString().Contains("ScanDocListView")
                        && !WorkSpace[0].GetType().ToString().Contains("ConfigDocListView")
                        && !WorkSpace[0].GetType().ToString().Contains("BatchManagerView"))
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEventCantScan,
                                                        MESSAGE_TYPE.ERROR);
                    return -1;
                }

                int target = (int)index;
                string filename = "";

                filename = GlobalVariablesModel.settings.m_strEventScanFileList[target];
                for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; ++i)
                {
                    if (Utilities.IsScanTerminal() == false ||
                       (Utilities.IsScanTerminal() &&
                       GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfileType !=
                       DocumentTypeBean.PROFILE_TYPE.PRIVATE))
                    {
                        // Match is by XML file name with ordinal Equals, so case must agree
                        // exactly; the first eligible match wins.
                        if (GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName.Equals(filename))
                        {
                            return i;
                        }
                    }
                }

                string event_type = "";
                // Builds the action label for the notice: slot 0 is "Scan", and slot n inserts n
                // at index 17, so slot 2 gives "Send to (Function2)".
                if (target == 0)
                {
                    event_type = "Scan";
                } else {
                    event_type = "Send to (Function)";
                    event_type = event_type.Insert(17, target.ToString());
                }

                string notice = Properties.Strings.MsgEventNotEventAction;
                notice = string.Format(Properties.Strings.MsgEventNotEventAction, event_type);
                Utilities.Instance.PSCMessageBox(notice,
                                MESSAGE_TYPE.INFOMATION);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckEventScanFileList.ErrorCode:{0}", ex.Message));
            }
            return -1;
        }

        /// <summary>
        /// コマンドラインで指定されたプロファイル名に対応するリストのインデックスを返す。
        /// </summary>
        private int CheckCommandLineScanProfile(string sDocName)
        {
            try
            {
                // "DocType", in any case, returns -1 without a message box.
                if (string.Compare(sDocName, "DocType", true) == 0)
                {
                    return -1;
                }

                string strDocumentName = sDocName;

                for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; ++i)
                {
                    if (Utilities.IsScanTerminal() == false ||
                        (Utilities.IsScanTerminal() &&
                        GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfileType !=
                        DocumentTypeBean.PROFILE_TYPE.PRIVATE))
                    {
                        // Sample profiles can be chosen by name only when m_bDisplaySampleProfile
                        // is set.
                        if (GlobalVariablesModel.settings.m_bDisplaySampleProfile || Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName) == -1)
                        {
                            // Name match is case-sensitive, unlike the "DocType" test above.
                            if (GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentName.Equals(strDocumentName))
                            {
                                return i;
                            }
                        }
                    }
                }

                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgBatchNoProfile,
                                                    MESSAGE_TYPE.ERROR);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDocTypeFileName.ErrorCode:{0}", ex.Message));
            }
            return -1;
        }

        /// <summary>
        /// Runs the load-time setup in order: handlers, system DPI, the HwndSource later used by
        /// OnClosed, minimum height, saved placement, then icon pruning.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                m_bBeforeLoadMainWindow = false;
                InitHandler();
                this.systemDpi = this.GetSystemDpi();
                this.source = PresentationSource.FromVisual(this) as HwndSource;
                var dpiScaleFactor = this.GetDpiScaleFactor();
                var dpiScaleFactorX = dpiScaleFactor.X;
                var dpiScaleFactorY = dpiScaleFactor.Y;
                // 0.8 × 960 = 768 device-independent pixels. A primary screen of 1080 px at scale
                // 1.5 is 720 high, which is not above 768, so MinHeight becomes the working area
                // height divided by 1.5; taller screens get 768.
                if ((SystemInformation.PrimaryMonitorSize.Height / dpiScaleFactorY) <= .8 * 960)
                {
                    this.MinHeight = SystemInformation.WorkingArea.Height / dpiScaleFactorY;
                }
                else
                {
                    this.MinHeight = .8 * 960;
                }
                this.SetWindowPos();
                CheckProfileIconFilePath();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// The Unloaded delegate detaches exactly the handlers attached below, so the window holds
        /// no stale subscriptions after unload.
        /// </summary>
        private void InitHandler()
        {
            try
            {
                this.Unloaded += delegate
                {
                    if (handlerMouseDown != null)
                    {
                        this.MouseDown -= handlerMouseDown;
                    }
                    this.SizeChanged -= Window_SizeChanged;
                    this.LocationChanged -= Window_LocationChanged;
                };
                handlerMouseDown = (s, e) =>
                {
                    // A mouse press on the window passes false, while a press on the menu passes
                    // true in MenuPreviewMouseDown.
                    WorkSpaceInstance.Instance.SetStoryboardUnchecked(false);
                };
                this.MouseDown += handlerMouseDown;
                this.SizeChanged += Window_SizeChanged;
                this.LocationChanged += Window_LocationChanged;

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        private void MenuPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                WorkSpaceInstance.Instance.SetStoryboardUnchecked(true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MarkPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }


        /// <summary>
        /// Read only by SetWindowPos at load time; set through SetWindowMinimize.
        /// </summary>
        bool IsWindowMinimizeStartUp;
        /// <summary>
        /// True from construction until Window_Loaded runs; public so other code can tell whether
        /// the window has finished loading.
        /// </summary>
        public bool m_bBeforeLoadMainWindow;
        /// <summary>
        /// Copies the saved WINDOWPLACEMENT into the shared Utilities.m_WindowPlacement and applies
        /// it to the current window handle; nothing happens when that handle is zero.
        /// </summary>
        public void SetWindowPos()
        {
            try
            {
                IntPtr hWnd = Utilities.Instance.GetCurrentWindowHandle();

                if (!hWnd.Equals(IntPtr.Zero))
                {
                    Utilities.m_WindowPlacement.flags = GlobalVariablesModel.settings.m_WindowPlacement.flags;
                    Utilities.m_WindowPlacement.length = GlobalVariablesModel.settings.m_WindowPlacement.length;
                    Utilities.m_WindowPlacement.ptMaxPosition.x = GlobalVariablesModel.settings.m_WindowPlacement.ptMaxPosition.x;
                    Utilities.m_WindowPlacement.ptMaxPosition.y = GlobalVariablesModel.settings.m_WindowPlacement.ptMaxPosition.y;
                    Utilities.m_WindowPlacement.ptMinPosition.x = GlobalVariablesModel.settings.m_WindowPlacement.ptMinPosition.x;
                    Utilities.m_WindowPlacement.ptMinPosition.y = GlobalVariablesModel.settings.m_WindowPlacement.ptMinPosition.y;
                    Utilities.m_WindowPlacement.rcNormalPosition.bottom = GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.bottom;
                    Utilities.m_WindowPlacement.rcNormalPosition.left = GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.left;
                    Utilities.m_WindowPlacement.rcNormalPosition.right = GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.right;
                    Utilities.m_WindowPlacement.rcNormalPosition.top = GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.top;
                    Utilities.m_WindowPlacement.showCmd = GlobalVariablesModel.settings.m_WindowPlacement.showCmd;

                    // Every saved field being zero means no placement was ever stored. The current
                    // placement is then read back from the window and only the show state is
                    // changed.
                    if (GlobalVariablesModel.settings.m_WindowPlacement.flags == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.length == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.showCmd == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.ptMaxPosition.x == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.ptMaxPosition.y == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.ptMinPosition.x == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.ptMinPosition.y == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.left == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.top == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.right == 0
                        &&
                        GlobalVariablesModel.settings.m_WindowPlacement.rcNormalPosition.bottom == 0
                        )
                    {
                        Utilities.GetWindowPlacement(hWnd, ref Utilities.m_WindowPlacement);
                        if (IsWindowMinimizeStartUp)
                        {
                            Utilities.m_WindowPlacement.showCmd = (int)SHOWWINDOW_SWITCH.SW_SHOWMINIMIZED;
                        }
                        else
                        {
                            Utilities.m_WindowPlacement.showCmd = (int)SHOWWINDOW_SWITCH.SW_NORMAL;
                        }
                        Utilities.SetWindowPlacement(hWnd, ref Utilities.m_WindowPlacement);
                    }
                    else
                    {
                        // Minimized startup wins; otherwise a saved maximized state is kept and
                        // any other saved state, minimized included, becomes normal.
                        if (IsWindowMinimizeStartUp)
                        {
                            Utilities.m_WindowPlacement.showCmd = (int)SHOWWINDOW_SWITCH.SW_SHOWMINIMIZED;
                        }
                        else if (GlobalVariablesModel.settings.m_WindowPlacement.showCmd != (int)SHOWWINDOW_SWITCH.SW_MAXIMIZE)
                        {
                            //最大化で起動しない場合
                            Utilities.m_WindowPlacement.showCmd = (int)SHOWWINDOW_SWITCH.SW_NORMAL;
                        }

                        Utilities.SetWindowPlacement(hWnd, ref Utilities.m_WindowPlacement);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetWindowPos.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Closing is always cancelled here; shutdown goes through MainWindowViewModel.Exit
        /// instead. If that instance is null the window stays open.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;

                MainWindowViewModel MainWindowInstance = WorkSpaceInstance.Instance.getMainWindowInstance();
                if (MainWindowInstance != null)
                {
                    MainWindowInstance.Exit();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Window_Closing.ErrorCode:{0}", ex.Message));
            }
            return;
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            MoveProcMainWindow();
        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            MoveProcMainWindow();
        }

        /// <summary>
        /// Sends this window's centre to the scan process: X is the top edge plus half the height
        /// and Y the left edge plus half the width, so Top 100 and Height 600 give X 400. It runs
        /// on every size and location change.
        /// </summary>
        private void MoveProcMainWindow()
        {
            try
            {
                int X = (int)(this.Top + (this.Height / 2));
                int Y = (int)(this.Left + (this.Width / 2));

                IScan channelFactory = CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true);
                channelFactory.MoveProcWindowLocation(X, Y);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MoveProcMainWindow.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Drops icon list entries whose file no longer exists under SettingFilesIconPath. After
        /// RemoveAt, j is decremented so the item that slid into j is checked next: in [a,b,c] with
        /// b gone, c is checked at index 1.
        /// </summary>
        private void CheckProfileIconFilePath()
        {
            try
            {
                string strFilePath = string.Empty;
                for (int j = 0; j < GlobalVariablesModel.settings.m_strIconList.Count; j++)
                {
                    strFilePath = CommonFunc.SettingFilesIconPath + GlobalVariablesModel.settings.m_strIconList[j];
                    if (!File.Exists(strFilePath))
                    {
                        GlobalVariablesModel.settings.m_strIconList.RemoveAt(j);
                        j--;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckProfileIconFilePath.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Set in Window_Loaded; OnClosed removes the WndProc hook through it only when it is
        /// non-null.
        /// </summary>
        HwndSource source;
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                base.OnClosed(e);
                if (source != null)
                {
                    source.RemoveHook(WndProc);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnClosed.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// systemDpi is filled once at load; currentDpi holds the last value from WM_DPICHANGED.
        /// </summary>
        Dpi systemDpi;
        private Dpi currentDpi;
        /// <summary>
        /// Recomputes MinHeight with the same 768-pixel rule as Window_Loaded, using the scale
        /// factor after the change, then records the new DPI.
        /// </summary>
        private void ChangeDpi(Dpi dpi)
        {
            try
            {
                var dpiScaleFactor = this.GetDpiScaleFactor();
                var dpiScaleFactorX = dpiScaleFactor.X;
                var dpiScaleFactorY = dpiScaleFactor.Y;
                if ((SystemInformation.PrimaryMonitorSize.Height / dpiScaleFactorY) <= .8 * 960)
                {
                    this.MinHeight = SystemInformation.WorkingArea.Height / dpiScaleFactorY;
                }
                else
                {
                    this.MinHeight = .8 * 960;
                }

                this.currentDpi = dpi;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ChangeDpi.ErrorCode:{0}", ex.Message));
            }
        }

        private void StatusJobRunningMessage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindow.xaml.cs {0}:Start", MethodBase.GetCurrentMethod()));
            StatusJobRunningPopup.IsOpen = true;
            LoggerPSC.Default.Debug(string.Format("MainWindow.xaml.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// True only when the named view is the scan or configuration document list and its grid
        /// splitter is mid-drag; any exception is logged and gives false, so the caller proceeds.
        /// </summary>
        private bool isOnDragging(string viewName)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindow.xaml.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (viewName.Contains("ScanDocListView") || viewName.Contains("ConfigDocListView"))
                {
                    if (WorkSpaceInstance.Instance.getGridSplitter().IsDragging)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to isOnDragging.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindow.xaml.cs {0}:End", MethodBase.GetCurrentMethod()));
            return false;
        }
    }
}
