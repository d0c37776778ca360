using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// The admin tool's shared state (the settings it edits) and helpers.
    /// </summary>
    public static class Utilities
    {
        #region Win32

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessageNative(IntPtr hWnd, int msg, IntPtr wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
        private static extern bool GetWindowPlacementNative(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll", EntryPoint = "SetWindowPlacement")]
        private static extern bool SetWindowPlacementNative(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        /// <summary>
        /// The native window-placement layout
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINTAPI ptMinPosition;
            public POINTAPI ptMaxPosition;
            public RECT rcNormalPosition;
        }

        /// <summary>
        /// The native point layout
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINTAPI
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// The native rectangle layout
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The settings as edited on the pages
        /// </summary>
        public static PSCSettings m_PSCSettings = new PSCSettings();

        /// <summary>
        /// The settings as last loaded or saved, to tell whether anything was edited
        /// </summary>
        public static PSCSettings m_PSCReadOnlySettings = new PSCSettings();

        /// <summary>
        /// The hidden settings (PSCReadOnlySettings.xml)
        /// </summary>
        public static PSCReadOnlySettings ReadOnlySettings = new PSCReadOnlySettings();

        /// <summary>
        /// The tool buttons of the page now shown (null while none is loaded)
        /// </summary>
        public static ToolButtonlView g_ToolButtonlView = null;

        /// <summary>
        /// The placement of the admin tool's window
        /// </summary>
        public static WINDOWPLACEMENT m_WindowPlacement = new WINDOWPLACEMENT();

        /// <summary>
        /// True while a message box is shown
        /// </summary>
        public static bool m_bIsMessageBoxShow = false;

        /// <summary>
        /// True while the update-available window is shown
        /// </summary>
        public static bool m_bIsCheckToUpdateAcaliableWindowShow = false;

        /// <summary>
        /// The Save button's state
        /// </summary>
        public static bool m_bIsSaveButtonEnable = false;

        /// <summary>
        /// The storage server address typed on the station page
        /// </summary>
        public static string m_strStorageAddress = string.Empty;

        /// <summary>
        /// Whether the storage tool last opened the firewall for the storage server
        /// </summary>
        private static bool m_bIsFirewallOpen = false;

        #endregion

        #region Settings

        /// <summary>
        /// The product type: the Lite edition, as 002 GlobalVariablesModel.GetPSCProductType
        /// </summary>
        public static PSCLicense.PSCProductType GetPSCProudctType()
        {
            return PSCLicense.PSCProductType.PSCLITE;
        }

        /// <summary>
        /// Whether the storage is this station's own (single mode)
        /// </summary>
        public static bool CheckIsSingleMode()
        {
            string strAddress = m_PSCSettings.m_strStorageSeverAddress;
            return (GetPSCProudctType() != PSCLicense.PSCProductType.ALNORIX_CAPTURE) ||
                (m_PSCSettings.m_bIsMyStorageSever && (strAddress.Equals(Const.ISMYSTORAGESEVERIP) || strAddress.Equals(Const.ISMYSTORAGESEVERLOCALHOST)));
        }

        /// <summary>
        /// The Save button's new state: still enabled, or the settings differ from the saved ones
        /// </summary>
        /// <param name="bIsEnable">the Save button's present state</param>
        public static bool IsDocumentTypeModify(bool bIsEnable)
        {
            return bIsEnable || !CommonFunc.DeepValueCompare(m_PSCSettings, m_PSCReadOnlySettings);
        }

        /// <summary>
        /// Save the edited settings to settings.xml
        /// </summary>
        /// <returns>true: saved</returns>
        public static bool SaveAdminTool()
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool bResult = false;
            try
            {
                bResult = PSCSettingsManager.Instance.SaveSettings(m_PSCSettings, string.Empty);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SaveAdminTool.Error:{0}", ex.Message));
                bResult = false;
            }
            if (!bResult)
            {
                PSCMessageBox(Strings.MsgFailSaveSettingsFile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.OK);
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bResult;
        }

        /// <summary>
        /// Ask whether to save before the tool closes
        /// </summary>
        /// <param name="toolButtonView">the tool buttons of the page now shown</param>
        /// <returns>true: close; false: stay</returns>
        public static bool CheckExitMessage(ToolButtonlView toolButtonView)
        {
            if (toolButtonView == null || !toolButtonView.SaveButton.IsEnabled)
            {
                return true;
            }
            CloseAskForEdit dlg = new CloseAskForEdit(toolButtonView);
            dlg.Owner = App.mainWin;
            return dlg.ShowDialog().GetValueOrDefault();
        }

        /// <summary>
        /// The name of a sample profile, read from its XML in the Sample folder
        /// </summary>
        /// <param name="index">DocumentTypeBean.EnTeldanexSampleProfile</param>
        public static string GetSampleName(int index)
        {
            string strXmlName = CommonFunc.DOCTYPE_SAMPLE_XML_LIST[index];
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Path.Combine(Const.SettingFilesDirectory, "Sample", strXmlName));
                foreach (XmlNode node in doc.SelectNodes(Const.XMLROOT_NAME + "/item"))
                {
                    XmlElement item = node as XmlElement;
                    if (item != null && item.GetAttribute(Const.CONFIGFILE_NAME) == Const.CONFIGFILE_DOCTYPENAME)
                    {
                        return item.GetAttribute(Const.CONFIGFILE_VALUE);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetSampleName.Error:{0}", ex.Message));
            }
            return Path.GetFileNameWithoutExtension(strXmlName);
        }

        /// <summary>
        /// Whether a folder holds batches (job folders with their job XML)
        /// </summary>
        /// <param name="strFolder">the work folder</param>
        public static bool IsUnReleasedBatchExist(string strFolder)
        {
            if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder))
            {
                return false;
            }
            foreach (string strJobFolder in Directory.GetDirectories(strFolder))
            {
                string strJobId = Path.GetFileName(strJobFolder);
                if (File.Exists(Path.Combine(strJobFolder, strJobId + ".XML")))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Storage

        /// <summary>
        /// Whether the storage service answers
        /// </summary>
        public static bool IsServiceOpen()
        {
            try
            {
                StorageProfileFunc.Instance.Init();
                return StorageProfileFunc.Instance.ConnectServer();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to IsServiceOpen.Error:{0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Whether the firewall is open for the storage service
        /// </summary>
        public static bool IsFirewallOpen()
        {
            return m_bIsFirewallOpen;
        }

        /// <summary>
        /// Run the storage tool: "-s open|close" starts or stops the service, "-f open|close"
        /// opens or closes the firewall
        /// </summary>
        /// <param name="strParameter">the tool's arguments</param>
        public static void RunStorageToolProc(string strParameter)
        {
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                using (Process proc = Process.Start(Path.Combine(Const.CurrentDirectory, Const.STORAGETOOL_NAME), strParameter))
                {
                    proc.WaitForExit();
                    if (proc.ExitCode == 0 && strParameter.StartsWith("-f"))
                    {
                        m_bIsFirewallOpen = strParameter.EndsWith("open");
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RunStorageToolProc.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Window

        /// <summary>
        /// The admin tool's main window: this process's own, or the one of a running instance
        /// </summary>
        public static IntPtr FindAdminToolWindowHwnd()
        {
            if (App.mainWin != null)
            {
                IntPtr hwnd = new WindowInteropHelper(App.mainWin).Handle;
                if (hwnd != IntPtr.Zero)
                {
                    return hwnd;
                }
            }
            return FindWindow(null, Strings.MainWindowAdminTitleLite);
        }

        /// <summary>
        /// The main window of the program that started the tool (/callbackid)
        /// </summary>
        public static IntPtr GetPSCProWindowHandle()
        {
            try
            {
                return Process.GetProcessById(App.ParentProcId).MainWindowHandle;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetPSCProWindowHandle.Error:{0}", ex.Message));
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Post a message to a window
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam)
        {
            return PostMessageNative(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Read a window's placement
        /// </summary>
        public static bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement)
        {
            placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            return GetWindowPlacementNative(hWnd, ref placement);
        }

        /// <summary>
        /// Set a window's placement
        /// </summary>
        public static bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT placement)
        {
            placement.length = Marshal.SizeOf(typeof(WINDOWPLACEMENT));
            return SetWindowPlacementNative(hWnd, ref placement);
        }

        /// <summary>
        /// The window title
        /// </summary>
        public static string SetWinInfo()
        {
            return Const.MSG_TITLE;
        }

        /// <summary>
        /// The nearest parent of a type in the visual tree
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
        /// A system icon ("Question", "Error", ...) as an image
        /// </summary>
        public static BitmapSource GetSystemIcon(object parameter)
        {
            try
            {
                System.Drawing.Icon icon = (System.Drawing.Icon)typeof(System.Drawing.SystemIcons)
                    .GetProperty(parameter.ToString(), BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
                return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetSystemIcon.Error:{0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Show a message box titled with the tool's name
        /// </summary>
        /// <param name="outputString">the message</param>
        /// <param name="type">the message type</param>
        /// <param name="questionStyle">the buttons of a question</param>
        /// <param name="showWindow">the owner (the main window when null)</param>
        public static MessageBoxResult PSCMessageBox(string outputString, Const.MESSAGE_TYPE type, MessageBoxButton questionStyle = MessageBoxButton.YesNo, Window showWindow = null)
        {
            MessageBoxResult ret = MessageBoxResult.None;
            MessageBoxOptions options = Const.IsArabic ? (MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading) : MessageBoxOptions.None;
            MessageBoxButton button = MessageBoxButton.OK;
            MessageBoxImage image = MessageBoxImage.Error;
            switch (type)
            {
                case Const.MESSAGE_TYPE.QUESTION:
                    button = (questionStyle == MessageBoxButton.OK) ? MessageBoxButton.YesNo : questionStyle;
                    image = MessageBoxImage.Question;
                    break;
                case Const.MESSAGE_TYPE.WARNING:
                    image = MessageBoxImage.Warning;
                    break;
                case Const.MESSAGE_TYPE.INFOMATION:
                    image = MessageBoxImage.Information;
                    break;
            }
            m_bIsMessageBoxShow = true;
            try
            {
                Window owner = showWindow ?? App.mainWin;
                if (owner != null && owner.IsLoaded)
                {
                    ret = MessageBox.Show(owner, outputString, Const.MSG_TITLE, button, image, MessageBoxResult.None, options);
                }
                else
                {
                    ret = MessageBox.Show(outputString, Const.MSG_TITLE, button, image, MessageBoxResult.None, options);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PSCMessageBox.Error:{0}", ex.Message));
            }
            m_bIsMessageBoxShow = false;
            return ret;
        }

        #endregion

        #region Help and links

        /// <summary>
        /// The language the system was installed in (an LCID)
        /// </summary>
        public static int GetInstallLanguage()
        {
            return CultureInfo.InstalledUICulture.LCID;
        }

        /// <summary>
        /// Open a link in the browser
        /// </summary>
        public static void StartLink(string strLink)
        {
            try
            {
                Process.Start(strLink);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to StartLink.Error:{0}", ex.Message));
                PSCMessageBox(Strings.MsgFaildStartWebSite, Const.MESSAGE_TYPE.WARNING, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Open the help file
        /// </summary>
        public static void ShowHelp()
        {
            string strChmFile = Path.Combine(CommonFunc.GetInstallationDirectory(), Const.HELPFILENAME);
            if (File.Exists(strChmFile))
            {
                System.Windows.Forms.Help.ShowHelp(null, strChmFile);
            }
        }

        #endregion
    }
}
