using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// The shared instance of Utilities, its state and the Win32 functions its pieces call.
    /// </summary>
    public partial class Utilities
    {
        #region Win32

        [DllImport("user32.dll")]
        internal static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        [DllImport("user32.dll")]
        internal static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        internal static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, ref uint lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, uint lParam);

        [DllImport("kernel32.dll")]
        private static extern void SetLastError(uint dwErrCode);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, Keys vk);

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, int fAttach);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("hhctrl.ocx", CharSet = CharSet.Unicode)]
        private static extern IntPtr HtmlHelp(int hwndCaller, string pszFile, uint uCommand, string dwData);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr tokenHandle, TokenInformationClass tokenInformationClass,
            IntPtr tokenInformation, int tokenInformationLength, out int returnLength);

        #endregion

        #region Fields

        private static Utilities instance;

        /// <summary>
        /// The placement of the main window, as last read or restored.
        /// </summary>
        internal static WINDOWPLACEMENT m_WindowPlacement = new WINDOWPLACEMENT();

        /// <summary>
        /// Id of the process whose window the last window search found.
        /// </summary>
        private static uint PSCProWindowProcessId = 0;

        /// <summary>
        /// The dialog shown while the scan process suspends the profile's images.
        /// </summary>
        private SyncDialog syncDlg = null;

        #endregion

        /// <summary>
        /// The shared instance, created on first use.
        /// </summary>
        public static Utilities Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Utilities();
                }
                return instance;
            }
        }

        /// <summary>
        /// The scan channel of the scan process.
        /// </summary>
        private static IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN,
                    true, true, string.Empty, string.Empty).GetScanChannel(true);
            }
        }

        /// <summary>
        /// The document type bean channel of the scan process.
        /// </summary>
        public IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN,
                    true, true, string.Empty, string.Empty).GetDocumentTypeBeanChannel(true);
            }
        }

        /// <summary>
        /// Shows the message box; when doOutputLog is set the message is also written to the log.
        /// </summary>
        public MessageBoxResult PSCMessageBox(string outputString, Const.MESSAGE_TYPE type, bool doOutputLog)
        {
            if (doOutputLog)
            {
                LoggerPSC.Default.Info(outputString);
            }
            return PSCMessageBox(outputString, type);
        }

        /// <summary>
        /// The nearest parent of a type in the visual tree (null when there is none).
        /// </summary>
        public static T SearchParentItem<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null && !(obj is T))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }
            return obj as T;
        }

        /// <summary>
        /// The scanner driver type of the settings.
        /// </summary>
        public DocumentTypeBean.DRIVER_TYPE GetDriverType()
        {
            return GlobalVariablesModel.settings.m_DriverType;
        }

        /// <summary>
        /// Brings the main window back to its idle state: no busy animation, no event block.
        /// </summary>
        public void RefreshMainWindow()
        {
            if (App.mainWin != null && App.mainWin.VM != null)
            {
                App.mainWin.VM.AnimationVisibility = false;
                App.mainWin.VM.EventBlockVisibility = false;
                App.mainWin.btnCancel.IsEnabled = true;
            }
        }
    }
}
