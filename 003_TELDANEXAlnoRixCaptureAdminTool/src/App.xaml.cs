/*
 * Runs the admin tool's startup as a sequence of gates, each of which can end the app. It starts
 * logging, loads the settings, and reads the /modalwindow and /callbackid:N switches. It then
 * refuses to run while related capture, import or export tools hold their named mutexes. Next it
 * picks a style dictionary from the current culture, claims its own local and global mutexes to
 * keep one instance, and wires the main window to its view model. It may ask for a password before
 * showing the window. Other members later notify a parent process, delete the log on exit, and may
 * veto session end.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.ServiceModel;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Core;
using System.Windows.Interop;
using TELDANEX.AlnoRix.Capture.AdminTool.Model;
using System.Windows.Controls;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

namespace TELDANEX.AlnoRix.Capture.AdminTool
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
        /// <summary>
        /// Set during startup before the view model is attached; the close handler reads it to
        /// decide whether to close the window.
        /// </summary>
        public static MainWindow mainWin;
		/// <summary>
		/// the message when flag is false,the save message highlight would not show
		/// </summary>
		public static bool m_bIsSaveMessageBoxShow = false;

		public static bool AppExitAfterActiveFailed = true;

		/// <summary>
		/// Set to true before the settings are loaded, so the catch block shows the settings-file
		/// message only for failures in base.OnStartup or logger setup.
		/// </summary>
		private bool bIsLoadSettingSuc;
        /// <summary>
        /// Kept in static fields so the handles stay open, and the names stay visible to other
        /// processes, for as long as the app runs.
        /// </summary>
        private static System.Threading.Mutex _mutexAdmin;
        private static Mutex _globlemutexAdmin; //MultipleInstanceCheck
        private static Mutex _globlemutexLiteAdmin; //MultipleInstanceCheck
        /// <summary>
        /// Filled from the Mutex constructor's out parameter: true when this process created the
        /// named mutex, false when the name already existed.
        /// </summary>
        private bool m_bLocalMutexCreated;
		private bool m_bGlobalMutexCreated;
		private bool m_bLiteGlobalMutexCreated;
		/// <summary>
		/// True when launched with /modalwindow; this skips the check for the running capture
		/// application and the password prompt.
		/// </summary>
		public static bool m_bIsStartFromPsc = false;
        /// <summary>
        /// Parent process id
        /// </summary>
        private static int parentProcId;

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Used with SetForegroundWindow to bring an already running instance's window forward.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Gets Parent Process ID
        /// </summary>
        public static int ParentProcId
        {
            get
            {
                return parentProcId;
            }
        }

        /// <summary>
		/// Raises the System.Windows.Application.Startup event.
		/// </summary>
		/// <param name="e">A System.Windows.StartupEventArgs that contains the event data.</param>
		protected override void OnStartup(StartupEventArgs e)
		{
			bool bModalDialog = false;
			
			try
			{
				// Raises the Startup event before any of this class's own setup runs.
				base.OnStartup(e);
                LoggerPSC.Init(CommonFunc.LOG_HEADER_ADMINTOOL);
                LoggerPSC.Default.Debug("Application Starts");
                bIsLoadSettingSuc = true;
 
				//Load setting file
				Utilities.m_PSCReadOnlySettings = new PSCSettings();
				Utilities.m_PSCSettings = new PSCSettings();
				Utilities.m_PSCReadOnlySettings = PSCSettingsManager.Instance.LoadPSCSettings("");
				// Any object created just above is replaced by these results; a null from either
				// load ends startup at the check below.
				Utilities.m_PSCSettings = PSCSettingsManager.Instance.LoadPSCSettings("");
                //since 4.5
                PSCReadOnlySettingsManager.Instance.LoadSettings(CommonFunc.HiddenSettingFileName, ref Utilities.ReadOnlySettings);

				if (Utilities.m_PSCReadOnlySettings == null || Utilities.m_PSCSettings == null)
				{
					Current.Shutdown();
					return;
				}

				//判断是Lite还是专业版Logo显示
                if (Utilities.m_PSCReadOnlySettings.m_ApVersion == CommonFunc.RELEASE_VERSION_PROFESSIONAL)
                {
                    Const.MSG_TITLE = AdminTool.Properties.Strings.MainWindowAdminTitleBasic;
                }
                else if (Utilities.m_PSCReadOnlySettings.m_ApVersion == CommonFunc.RELEASE_VERSION_LITE)
                {
                    Const.MSG_TITLE = AdminTool.Properties.Strings.MainWindowAdminTitleLite;
                }

                string addToolName = CommonFunc.GetInstallationDirectory() + "LicenseUtility.exe";
				// An empty work folder gets a default written to both settings objects so they
				// agree. The concatenation adds no separator, so the path depends on
				// SettingFilesDirectory ending with one.
				if (Utilities.m_PSCSettings.m_strStorageSeverWorkFolder.Equals(String.Empty))
				{
					string tempDefaultStorageWorkFolder = CommonFunc.SettingFilesDirectory + "Storage";
					Utilities.m_PSCSettings.m_strStorageSeverWorkFolder = tempDefaultStorageWorkFolder;
					Utilities.m_PSCReadOnlySettings.m_strStorageSeverWorkFolder = tempDefaultStorageWorkFolder;
				}

				string[] args = Environment.GetCommandLineArgs();

				// Starts at -1 because NextToken increments before reading, so the first call
				// examines args[0], the program path.
				int ii = -1;
				string curText = NextToken(args, ref ii);

				while (curText != null)
				{
					// Only the text after the last '/' is the command; "/callbackid:1234" gives
					// "callbackid:1234". Tokens without any '/' are skipped.
					int index = curText.LastIndexOf("/");
                    string cmd = curText.Substring(index + 1);
					if (index == -1)
					{
						curText = NextToken(args, ref ii);
						continue;
					}

					if (string.Compare(cmd, "modalwindow", true) == 0)
					{
						bModalDialog = true;
					}

					// Compares the part before the first ':' (or the whole command when there is
					// none) with "callbackid", ignoring case. "/CallbackId:4321" sets parentProcId
					// to 4321. "/callbackid:abc" and a bare "/callbackid" both leave it at 0,
					// because TryParse fails.
					if (string.Compare(cmd.Substring(0, cmd.IndexOf(":") == -1 ? cmd.Length : cmd.IndexOf(":")), "callbackid", true) == 0)
					{
						string id = cmd.Substring(cmd.IndexOf(":") + 1);
						int.TryParse(id, out parentProcId);
					}
					curText = NextToken(args, ref ii);
				}
                m_bIsStartFromPsc = bModalDialog;
                // Both settings objects are forced to the loopback address, overriding whatever
                // was loaded.
                Utilities.m_PSCSettings.m_strStorageSeverAddress = "127.0.0.1";
                Utilities.m_PSCReadOnlySettings.m_strStorageSeverAddress = "127.0.0.1";
				// Refuses to start while the main capture application runs, unless launched
				// modally or an admin tool global mutex already exists. The message names Lite
				// when the Lite mutex exists and Basic otherwise, and the box's answer is not
				// used.
				if (IsMutexExist(Const.ALNORIXCAPTURE) && !m_bIsStartFromPsc && !IsMutexExist(Const.ALNORIXCAPTUREADMINTOOL))
				{
					if (IsMutexExist(Const.ALNORIXCAPTURELITE))
						Utilities.PSCMessageBox(string.Format(AdminTool.Properties.Strings.MsgPSCProToolUsed, AdminTool.Properties.Strings.MainWindowTitleLite)
							, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					else
						Utilities.PSCMessageBox(string.Format(AdminTool.Properties.Strings.MsgPSCProToolUsed, AdminTool.Properties.Strings.MainWindowTitleBasic)
						, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					Current.Shutdown();
					return;
				}
				// Any running import, export or import-processing tool blocks startup.
				if (IsMutexExist(Const.ALNORIXCAPTUREEXPORT) || IsMutexExist(Const.ALNORIXCAPTUREIMPORT) || IsMutexExist(Const.ALNORIXCAPTUREIMPPROC))
				{
					Utilities.PSCMessageBox(AdminTool.Properties.Strings.MsgPSCProToolForImpExpUsed
						, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					Current.Shutdown();
					return;
				}
				if (IsMutexExist(Const.ALNORIXCAPTURELITEEXPORT) || IsMutexExist(Const.ALNORIXCAPTURELITEIMPORT) || IsMutexExist(Const.ALNORIXCAPTURELITEIMPPROC))
				{
					Utilities.PSCMessageBox(string.Format(AdminTool.Properties.Strings.MsgLiteToolUsed, AdminTool.Properties.Strings.MainWindowTitleLite)
						, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					Current.Shutdown();
					return;
				}

				// Aligns the UI culture with the regional culture so localized strings match the
				// culture used to pick the style below.
				if (CultureInfo.CurrentCulture != Thread.CurrentThread.CurrentUICulture)
				{
					Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
				}

				
				string cultureInfo = CultureInfo.CurrentCulture.ToString();
                LoggerPSC.Default.Debug("CultureInfo：" + cultureInfo);
				string dictionaryFileName = PSCConst.STYLE_FILE_NAME_BASIC;
				// Examples: "ru-RU" keeps the basic style but sets IsRussian. "ko-KR" sets
				// IsStyleChg and IsKorean and loads the Korean style. "ja-JP" sets IsChinese and
				// loads the Japanese style. "zh-XX", when not listed below, sets only IsStyleChg.
				// "nl-NL" or "ru-BY" get the basic style with no flags.
				if (cultureInfo.StartsWith("en-") || cultureInfo.StartsWith("de-") || cultureInfo.StartsWith("es-") || cultureInfo.StartsWith("fr-") || cultureInfo.StartsWith("pt-") || cultureInfo == "ru-RU" || cultureInfo.StartsWith("it-") || cultureInfo.StartsWith("tr-"))
				{
					if (cultureInfo == "ru-RU") Const.IsRussian = true;
				}
				else if (cultureInfo == "ja-JP" || cultureInfo == "ko-KR" || cultureInfo.StartsWith("zh-"))
				{
					Const.IsStyleChg = true;
					if (cultureInfo == "ko-KR")
					{
						Const.IsKorean = true;
						dictionaryFileName = PSCConst.STYLE_FILE_NAME_KOREAN;
					}
					else if (cultureInfo == "zh-HK" || cultureInfo == "zh-TW" || cultureInfo == "zh-MO")
					{
						Const.IsChinese = true;
						dictionaryFileName = PSCConst.STYLE_FILE_NAME_ZH_HANT;
					}
					else if (cultureInfo == "zh-CN" || cultureInfo == "zh-SG")
					{
						Const.IsChinese = true;
						dictionaryFileName = PSCConst.STYLE_FILE_NAME_ZH_HANS;
					}
					else if (cultureInfo == "ja-JP")
					{
						Const.IsChinese = true;
						dictionaryFileName = PSCConst.STYLE_FILE_NAME_JAPAN;
					}
				}
				else if (cultureInfo.StartsWith("ar-"))
				{
					Const.IsArabic = true;
					dictionaryFileName = PSCConst.STYLE_FILE_NAME_ARABIC;
				}
				// Order matters: in WPF, later merged dictionaries win on duplicate keys, so
				// common and literal resources override the culture style.
				this.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(dictionaryFileName, UriKind.Relative))
					 as ResourceDictionary);

				//Load common style
				this.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(PSCConst.COMMON_DICTIONARY_FILE_NAME, UriKind.Relative))
					 as ResourceDictionary);

				this.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(PSCConst.LITERAL_DICTIONARY_FILE_NAME, UriKind.Relative))
					 as ResourceDictionary);
				
				//Create mutex to run one AdminTool instance
				if (bIsLocalMutexCreated())
				{
					LoggerPSC.Default.Debug(String.Format("Local mutex created success!"));
				}

				if (bIsGlobalMutexCreated())
				{
					LoggerPSC.Default.Debug(String.Format("Global mutex created success!"));
				}
				if (bIsLiteGlobalMutexCreated())
				{
					LoggerPSC.Default.Debug(String.Format("Lite global mutex created success!"));
				}
				// Covers the case where the session-local name already existed while the global
				// name was new. The message names Basic or Lite depending on whether the Lite
				// global mutex was also new.
				if (!m_bLocalMutexCreated && m_bGlobalMutexCreated)
				{
					if(m_bLiteGlobalMutexCreated)
						Utilities.PSCMessageBox(string.Format(AdminTool.Properties.Strings.MsgAdminToolUsed, AdminTool.Properties.Strings.MainWindowTitleBasic)
						, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					else
						Utilities.PSCMessageBox(string.Format(AdminTool.Properties.Strings.MsgAdminToolUsed, AdminTool.Properties.Strings.MainWindowTitleLite)
						, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					Current.Shutdown();
					return;
				}
				// Tries to acquire the local mutex without waiting; false means another process
				// owns it. A modal launch ignores this and continues. An abandoned mutex makes
				// WaitOne throw, which ends in the general catch.
				if (!_mutexAdmin.WaitOne(0, false) && !bModalDialog)
				{
					//Mutex already exits, find main window handler by window handler
					IntPtr hwnd = Utilities.FindAdminToolWindowHwnd();

					// When no window is found, the app still shuts down, silently.
					if (!hwnd.Equals(IntPtr.Zero))
					{
						if (m_bLiteGlobalMutexCreated)
							Utilities.PSCMessageBox(string.Format(AdminTool.Properties.Strings.MsgPSCAdminToolUsed, AdminTool.Properties.Strings.MainWindowTitleBasic)
							, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        
                        //Non-minimized case, show to top most
                        ShowWindowAsync(hwnd, 4);
                        SetForegroundWindow(hwnd);
					}

					Current.Shutdown();
					return;
				}

				// Created before Workspaces.Init, because WPF makes the first window created the
				// Application.MainWindow, whose dispatcher is passed there.
				MainWindow window = new MainWindow();

                App.mainWin = window;

				MainWindowViewModel viewModel = new MainWindowViewModel();

				// Declared as null first so the delegate can refer to itself and unsubscribe,
				// making it run at most once.
				EventHandler handler = null;
				handler = delegate
				{
					viewModel.RequestClose -= handler;
					Window window1 = App.mainWin;
					if (window1 != null)
					{
						window.Close();
					}
				};

				viewModel.RequestClose += handler;

				window.DataContext = viewModel;

				Workspaces.Init(Application.Current.MainWindow.Dispatcher);
				WorkSpaceInstance.getInstance();
				WorkSpaceInstance.set(viewModel.Workspaces);

                // Any result other than true from the dialog, including null, ends the app before
                // the main window is shown.
                if (Utilities.m_PSCSettings.m_bUsePassword &&
                   !m_bIsStartFromPsc)
                {
                    bool? bChkPass = false;
                    SettingsPasswordCheck frmSetPassCheck = null;

                    frmSetPassCheck = new SettingsPasswordCheck();
                    bChkPass = frmSetPassCheck.ShowDialog();

                    if (!bChkPass.GetValueOrDefault())
                    {
                        Current.Shutdown();
                        return;
                    }
                }

				window.Show();
			}
			catch (FaultException<PSCProcException> fe)
			{
				// A fault raised by a service call is logged with its error code, and the app
				// closes without a message box.
				LoggerPSC.Default.Error(string.Format("Failed to BatchProfile.Init().ErrorCode:{0} Error:{1}", fe.Detail.ErrorCode, fe.Message));
                Current.Shutdown();
			}
			catch (System.Exception ex)
			{
				if (!bIsLoadSettingSuc)
				{
					Utilities.PSCMessageBox(AdminTool.Properties.Strings.MsgFailLoadSettingsFile, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
					Current.Shutdown();
					return;
				}
				LoggerPSC.Default.Error(string.Format("Failed to Startup.Error:{0}", ex.Message));
				Current.Shutdown();
			}
		}

		/// <summary>
		/// override the default OnExit(ExitEventArgs e) 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnExit(ExitEventArgs e)
		{
			//clear app log
			LoggerPSC.DeleteLogFile();
			// The log file is deleted before the base handler raises the Exit event.
			base.OnExit(e);
		}

        /// <summary>
        /// Send callback message to the parent process (PSCProToGo)
        /// </summary>
        public static void SendCallBackMessage()
        {
            // Only acts when a callback id was given. It locates the parent window through
            // GetPSCProWindowHandle rather than by the id, and posts without waiting; if no window
            // is found, nothing is sent.
            if (ParentProcId != 0)
            {
                IntPtr hwnd = Utilities.GetPSCProWindowHandle();
                if (hwnd != IntPtr.Zero)
                {
                    Utilities.PostMessage(hwnd, 1035, IntPtr.Zero, 0);
                }
                return;
            }
        }

		/// <summary>
		/// Reads the Path value of this executable name's App Paths entry under HKEY_LOCAL_MACHINE,
		/// opened read-only.
		/// </summary>
		private static string GetInstallationDirectory()
		{
			string appName = "TELDANEX.AlnoRix.Capture.Lite";
			string valueName = "Path";
			string keyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\";
			RegistryKey localMachine = Registry.LocalMachine;
			RegistryKey appKey = localMachine.OpenSubKey(keyPath + appName + ".exe", false);
			object path = appKey.GetValue(valueName);
			return path.ToString();
		}

		/// <summary>
		/// The mutex is created unowned, so this returns true whether or not the name already
		/// existed; ownership is taken later by WaitOne.
		/// </summary>
		private bool bIsLocalMutexCreated()
		{
			//Create mutex to run one AdminTool instance
			try
			{
				_mutexAdmin = new System.Threading.Mutex(false, Const.ALNORIXCAPTUREADMINTOOL_LOCAL, out m_bLocalMutexCreated);

				if (m_bLocalMutexCreated)
				{
					LoggerPSC.Default.Debug(String.Format("Local mutex was created!"));
				}
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Debug(String.Format("Local mutex was created! " + ex.Message));
				return false;
			}
			return true;
		}

		private bool bIsGlobalMutexCreated()
		{
			//Create mutex to run one AdminTool instance
			try
			{
				_globlemutexAdmin = new System.Threading.Mutex(false, Const.ALNORIXCAPTUREADMINTOOL, out m_bGlobalMutexCreated);

				if (m_bGlobalMutexCreated)
				{
                    LoggerPSC.Default.Debug(String.Format("Global mutex was created!"));
				}
				// Grants Everyone full control so that processes under other accounts can open the
				// name. If the name existed and this process may not change its rules, the throw
				// returns false after m_bGlobalMutexCreated is already set.
				MutexAccessRule mutexRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                                    MutexRights.FullControl,
                                                    AccessControlType.Allow);
                MutexSecurity mutexSecurity = new MutexSecurity();
				mutexSecurity.AddAccessRule(mutexRule);
                _globlemutexAdmin.SetAccessControl(mutexSecurity);
            
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Debug(String.Format("Global mutex was created! " + ex.Message));
				return false;
			}
			return true;
		}

		private bool bIsLiteGlobalMutexCreated()
		{
			//Create mutex to run one AdminTool instance
			try
			{
				_globlemutexLiteAdmin = new System.Threading.Mutex(false, Const.ALNORIXCAPTURELITEADMINTOOL, out m_bLiteGlobalMutexCreated);

				if (m_bLiteGlobalMutexCreated)
				{
					LoggerPSC.Default.Debug(String.Format("Global mutex was created!"));
				}
				// Same access rule as the Basic global mutex, with the same failure behavior.
				MutexAccessRule mutexRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
													MutexRights.FullControl,
													AccessControlType.Allow);
				MutexSecurity mutexSecurity = new MutexSecurity();
				mutexSecurity.AddAccessRule(mutexRule);
				_globlemutexLiteAdmin.SetAccessControl(mutexSecurity);

			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Debug(String.Format("Global mutex was created! " + ex.Message));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Moves ii past blank or whitespace-only arguments and returns the next one trimmed,
		/// leaving ii at its index; at the end of the array it returns null.
		/// </summary>
		static string NextToken(string[] args, ref int ii)
		{
			ii++;
			while (ii < args.Length)
			{
				string arg = args[ii].Trim();
				if (arg != string.Empty)
				{
					return arg;
				}
				ii++;
			}
			return null;
		}

		/// <summary>
		/// Opens the name only to test whether it exists. A missing name is logged as not started.
		/// Any other error, such as denied access, is logged and also reported as not existing.
		/// </summary>
		private bool IsMutexExist(string name)
		{
			bool bFlag = false;
			Mutex mutex = null;
			try
			{
				mutex = Mutex.OpenExisting(name);
				if (mutex != null)
				{
					bFlag = true;
				}
			}
			catch(WaitHandleCannotBeOpenedException)
			{
				LoggerPSC.Default.Debug(String.Format("{0} is not started up.", name));
			}
			catch (Exception ex)
			{
				LoggerPSC.Default.Error(ex.Message);
			}
			return bFlag;
		}

		protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
		{
            // After the base handler runs, a false result from CheckExitMessage cancels the logoff
            // or shutdown.
            base.OnSessionEnding(e);
            
			if (!Utilities.CheckExitMessage(Utilities.g_ToolButtonlView))
			{
				e.Cancel = true;
			}
		}
    }
}
