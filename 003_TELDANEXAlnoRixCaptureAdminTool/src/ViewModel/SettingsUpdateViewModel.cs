/*
 * Backs the update settings page: the check mode, the interval in weeks, whether availability is
 * checked, and buttons to check now, reset the check stamps and open the download page. Most
 * properties read and write Utilities.m_PSCSettings directly instead of keeping their own copy.
 * CheckForUpdate decides whether to show a CheckToUpdateAvailable window, creates it on the main
 * window's dispatcher, and stores last-notification and last-check times as strings.
 * AutoCheckForUpdate adds the configured weeks to the last-check stamp and runs CheckForUpdate in
 * automatic mode once that point is passed. Setters and commands end by asking the weakly held
 * view to refresh its Save button.
 */
namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Win32;
    using TELDANEX.AlnoRix.Capture.AdminTool.View;
    using TELDANEX.AlnoRix.Capture.AdminTool.Util;

    public class SettingsUpdateViewModel : WorkspaceViewModel
    {
        public bool m_bIsSaveButtonIsEnable = false;

        /// <summary>
        /// WeakReference to view associated with this ViewModel
        /// </summary>
        private WeakReference _viewHolder;

        public string PSCAdminRegKey = @"SOFTWARE\TELDANEX\AlnoRix Capture Admin";
        /// <summary>
        /// The check-mode pair starts with automatic on and specified off.
        /// </summary>
        private bool _specifiedCheck = false;
    	private string _maintenanceStatusText = string.Empty;
    	private string _maintenanceExpirationDate = string.Empty;
    	private bool _automaticallyCheck = true;
    	private bool _maintenanceStatusEnabled = false;
    	private bool _maintenanceExpirationDateEnabled = false;

        /// <summary>
        /// Sets the maintenance fields to fixed display values, probes the registry, then chooses a
        /// check mode from m_bIsCheckAutomaticall. The mode is chosen through the property setters,
        /// and those write the setting only when given true, so the stored value is written back
        /// unchanged. No view exists yet, so each Save-button call here does nothing.
        /// </summary>
        public SettingsUpdateViewModel(bool isSaveButtonIsEnable)
        {
            this.m_bIsSaveButtonIsEnable = isSaveButtonIsEnable;

            this.MaintenanceStatusText = "Current";
            this.MaintenanceExpirationDate = "January 31, 2016";
            this.MaintenanceStatusEnabled = false;
            this.MaintenanceExpirationDateEnabled = false;
            // Registry errors are swallowed inside, so construction continues with whatever path
            // PSCAdminRegKey holds.
            this.GetRegeditKey();
            bool ischeck = Utilities.m_PSCSettings.m_bIsCheckAutomaticall;
            if(ischeck)
            {
                this.AutomaticallyCheck = true;
            }
            else{
                this.SpecifiedCheck = true;
            }
        }

        public SettingsUpdateView view
        {
            get 
            {
                // Returns null when no view is set or the view was collected; the as-cast also
                // gives null for any other type.
                if ((_viewHolder == null) || (_viewHolder.IsAlive == false))

                    return null;

                return _viewHolder.Target as SettingsUpdateView;
            }

            set
            {
                if (value == null)

                    _viewHolder = null;

                else

                    _viewHolder = new WeakReference(value);
            }
        }

    	public SettingsUpdateViewModel(SettingsGeneralView _view)
    	{
    	}

        /// <summary>
        /// Probes for the Capture Lite key under the plain path first. If that key is absent, it
        /// probes the Wow6432Node path, the location Windows uses for 32-bit software on 64-bit
        /// systems. PSCAdminRegKey follows whichever layout matched, and if neither exists it keeps
        /// the plain path. The key is only a probe and is closed in finally. Any exception leaves
        /// the path as already set.
        /// </summary>
        private void GetRegeditKey()
        {

            RegistryKey regKey = null;

            try
            {
                regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TELDANEX\AlnoRix Capture Lite");
                PSCAdminRegKey = @"SOFTWARE\TELDANEX\AlnoRix Capture Admin";

                if (regKey == null)
                {
                    regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\TELDANEX\AlnoRix Capture Lite");
                    if (regKey != null)
                    {
                        PSCAdminRegKey = @"SOFTWARE\Wow6432Node\TELDANEX\AlnoRix Capture Admin";
                    }
                }

            }
            catch(Exception )
            {
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

        }

        /// <summary>
        /// InputNumber Property
        /// </summary>
        public int InputNumber
        {
            // There is no backing field; the interval lives only in m_PSCSettings.m_iUpdateWeeks.
            // AutoCheckForUpdate multiplies it by 7 to get days.
            get
            {
                return  Utilities.m_PSCSettings.m_iUpdateWeeks;
            }
            set
            {
                Utilities.m_PSCSettings.m_iUpdateWeeks = value;
                OnPropertyChanged("InputNumber");
                UpdateToolSaveButtonEnable();
            }
        }

        /// <summary>
		/// MaintenanceStatusText Property
		/// </summary>
        public string MaintenanceStatusText
		{
			get { return _maintenanceStatusText; }
			set {
				_maintenanceStatusText = value;
				OnPropertyChanged("MaintenanceStatusText");
			    UpdateToolSaveButtonEnable();
			}
		}

        /// <summary>
		/// MaintenanceExpirationDate Property
		/// </summary>
        public string MaintenanceExpirationDate
        {
            get { return _maintenanceExpirationDate; }
            set
            {
                _maintenanceExpirationDate = value;
                OnPropertyChanged("MaintenanceExpirationDate");
                UpdateToolSaveButtonEnable();
			}
		}

        /// <summary>
		/// AutomaticallyCheck Property
		/// </summary>
        public bool AutomaticallyCheck
        {
            get { return _automaticallyCheck; }
            set {
                _automaticallyCheck = value;
                // AutomaticallyCheck and SpecifiedCheck work as a pair. Each writes
                // m_bIsCheckAutomaticall only when set to true, storing true and false
                // respectively. Clearing one leaves the setting alone, so the other property's
                // true assignment decides the stored value.
                if (_automaticallyCheck)
                {
                    Utilities.m_PSCSettings.m_bIsCheckAutomaticall = true;
                }
				OnPropertyChanged("AutomaticallyCheck");
				UpdateToolSaveButtonEnable();
			}
		}

        public bool SpecifiedCheck
        {
            get { return _specifiedCheck; }
            set {
               _specifiedCheck = value;
                if (_specifiedCheck)
                {
                    Utilities.m_PSCSettings.m_bIsCheckAutomaticall = false;
                }
				OnPropertyChanged("SpecifiedCheck");
				UpdateToolSaveButtonEnable();
			}
		}

        /// <summary>
		/// MaintenanceStatusEnabled Property
		/// </summary>
        public bool MaintenanceStatusEnabled
        {
            get { return _maintenanceStatusEnabled; }
            set {
				_maintenanceStatusEnabled = value;
				OnPropertyChanged("MaintenanceStatusEnabled");
				UpdateToolSaveButtonEnable();
			}
		}

        /// <summary>
		/// MaintenanceExpirationDateEnabled Property
		/// </summary>
        public bool MaintenanceExpirationDateEnabled
    	{
			get { return _maintenanceExpirationDateEnabled; }
			set {
				_maintenanceExpirationDateEnabled = value;
				OnPropertyChanged("MaintenanceExpirationDateEnabled");
				UpdateToolSaveButtonEnable();
			}
		}

        /// <summary>
        ///  UpdateAvailableCheck Property
        ///  Check Update Available
        /// </summary>
        public bool UpdateAvailableCheck
        {
            get
            {
                // Also gates AutoCheckForUpdate: while this is false, automatic checks never run,
                // but CheckNowCommand still does.
                return Utilities.m_PSCSettings.m_bIsCheckUpdateAvailable;
            }
            set
            {
                Utilities.m_PSCSettings.m_bIsCheckUpdateAvailable = value;
                OnPropertyChanged("UpdateAvailableCheck");
                UpdateToolSaveButtonEnable();
            }
        }

    	#region CheckNowCommand

        /// <summary>
        /// Shared by all three command getters. Each getter builds a new RelayCommand and
        /// overwrites this field, so it holds only whichever command was read last.
        /// </summary>
        RelayCommand _Command;

        /// <summary>
        /// Returns Command
        /// CheckNow click
        /// </summary>
        public ICommand CheckNowCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.CheckNowClick(), null);
                return _Command;
            }
        }

        /// <summary>
        /// ResetAutoCheckDateCommand
        /// </summary>
        public ICommand ResetAutoCheckDateCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ResetAutoCheckDateClick(), null);
                return _Command;
            }
        }

        public ICommand UpdateCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.UpdateButtonClick(), null);
                return _Command;
            }
        }
        #endregion

        #region CheckNowCommand menthed
        /// <summary>
        /// CheckNowClick Button process event
        /// </summary>
        private void CheckNowClick()
        {
            // A manual check passes autocheck false, so the result is always displayed and the
            // once-a-day suppression is bypassed.
            CheckForUpdate(false);
        }

        /// <summary>
        /// ResetAutoCheckDateClick Button process event
        /// </summary>
        private void ResetAutoCheckDateClick()
        {
            // Clearing both stamps makes the next AutoCheckForUpdate treat the last check as
            // DateTime.MinValue, so a check is due at once. An automatic notification is then not
            // held back for today.
            Utilities.m_PSCSettings.m_strLastUpdateCheck = string.Empty;
            Utilities.m_PSCSettings.m_strLastUpdateNotification = string.Empty;
            UpdateToolSaveButtonEnable();
        }

        /// <summary>
        /// UpdateButtonClick Button process event
        /// </summary>
        private void UpdateButtonClick()
        {
            string DownloadURL = Utilities.ReadOnlySettings.m_bUpdateUrlEN;
            // A return of 1041 switches to the JP URL; any other value keeps the EN URL.
            if (Utilities.GetInstallLanguage() == 1041)
            {
                DownloadURL = Utilities.ReadOnlySettings.m_bUpdateUrlJP;
            }
            Utilities.StartLink(DownloadURL);
        }

        /// <summary>
        /// CheckForUpdate
        /// </summary>
        /// <param name="autocheck"></param>
        private void CheckForUpdate(bool autocheck= false)
        {
            try
            {
                bool display = true;

                bool update_available = false;
                // Availability always comes from CheckUpdateAvailable, whether or not
                // UpdateAvailableCheck is set.
                if (UpdateAvailableCheck)
                {
                    update_available = CheckUpdateAvailable();
                }
                else{
                    update_available = CheckUpdateAvailable();
                }
                
                // Display rules: automatic with no update is hidden; automatic with an update is
                // hidden if a notification is already stamped for today or later; manual is always
                // shown. For example, with autocheck true, an update available and a stamp from
                // earlier today, temp.Date equals today's date, so display is false.
                if (autocheck && !update_available)
                {
                    display = false;
                }
                // If checking at start-up then don't display again for same day
                else if (autocheck)
                {
                    string strLastUpdateNotification = Utilities.m_PSCSettings.m_strLastUpdateNotification;
                    // Parse last notification date
                    DateTime temp = DateTime.MinValue;
                    // A null or empty stamp leaves temp at MinValue, whose date is before today,
                    // so the notification is shown. An unparseable stamp is logged and treated the
                    // same way.
                    if (strLastUpdateNotification != null && strLastUpdateNotification !=  "")
                    {
                        try
                        { 
						    temp = DateTime.Parse(strLastUpdateNotification);
                        }
                        catch (Exception ex)
                        {
                            temp = DateTime.MinValue;
                            Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Exception looking for last notification time check - {0}", ex.Message));
                        }
					}

                    // Only dates are compared, so any notification earlier today suppresses
                    // another one; a stamp dated in the future also suppresses it.
                    if (temp.Date >= DateTime.Now.Date)
                    {
                        display = false;
                    }
                }

                if (display)
                {
                    MainWindow mw = System.Windows.Application.Current.MainWindow as MainWindow;

                    try
                    {
                        // When this global flag is set, no window opens, but the notification time
                        // below is still stamped.
                        if (!Utilities.m_bIsCheckToUpdateAcaliableWindowShow)
                        {
                            // Invoke runs the window creation synchronously on the main window's
                            // UI thread. The empty string is the argument required by the
                            // Action<string> signature and is not used.
                            mw.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action<string>((s) =>
                            {
                                CheckToUpdateAvailable win3 = new CheckToUpdateAvailable();

                                if (update_available)
                                {
                                    win3.VM.ShowTextHyperlink = System.Windows.Visibility.Visible;
                                    win3.VM.ShowTextNoHyperlink= System.Windows.Visibility.Hidden;
                                    win3.VM.ShowWindowTitle = TELDANEX.AlnoRix.Capture.AdminTool.Properties.Strings.ShowDoUpdateAvailable;
                                    win3.VM.ShowLinkString = Utilities.ReadOnlySettings.m_strUpdateWebsite;
                                }
                                else{
                                    win3.VM.ShowTextHyperlink = System.Windows.Visibility.Hidden;
                                    win3.VM.ShowTextNoHyperlink= System.Windows.Visibility.Visible;
                                    win3.VM.ShowWindowTitle = TELDANEX.AlnoRix.Capture.AdminTool.Properties.Strings.ShowNoUpdateAvailable;
                                }

                                win3.Show();
                            }), "");
                        }
                    }
                    catch (Exception ex)
                    {
                        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("CheckToUpdateAvailable Error:{0}", ex.Message));
                    }

                    // Written with DateTime.Now.ToString() in the current culture and read back by
                    // DateTime.Parse, which also uses the current culture. If parsing fails, the
                    // stamp counts as MinValue.
                    Utilities.m_PSCSettings.m_strLastUpdateNotification = DateTime.Now.ToString();

                }

                // Recorded on every pass that reaches this line, whether or not anything was
                // shown. This restarts the AutoCheckForUpdate interval.
                Utilities.m_PSCSettings.m_strLastUpdateCheck = DateTime.Now.ToString();
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("CheckForUpdate Error:{0}", ex.Message));
            }
            // Placed outside the try, so the Save button is re-evaluated even after an exception
            // was logged.
            UpdateToolSaveButtonEnable();
        }

        /// <summary>
        /// AutoCheckForUpdate
        /// </summary>
        public void AutoCheckForUpdate()
        {
            
			// If we want to auto check for updates see if the configured number of weeks has passed
			if (UpdateAvailableCheck)
			{
                // A null, empty or unparseable stamp leaves checkdate at MinValue, so the interval
                // counts as elapsed and the check runs.
                string strLastUpdateCheck = Utilities.m_PSCSettings.m_strLastUpdateCheck;

				// Parse last update check
                DateTime checkdate = DateTime.MinValue;
				if (strLastUpdateCheck != null && strLastUpdateCheck != "")
				{
					try
					{
						checkdate = DateTime.Parse(strLastUpdateCheck);
					}
					catch (Exception ex)
					{
						checkdate = DateTime.MinValue;
                        Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Exception looking for last update check - {0}", ex.Message));
					}
				}

				// Now see if the interval has elapsed
                DateTime now = DateTime.Now;
                // Example: InputNumber 2 gives 14 days. With the last check at noon on day 1,
                // check is noon on day 15, and because the comparison is strictly greater, the
                // first call after that moment triggers the check.
                int weeks = InputNumber * 7;
                DateTime check = checkdate.AddDays(weeks);

                // In automatic mode CheckForUpdate may show nothing, but it still stamps
                // m_strLastUpdateCheck, so the next interval starts from now.
                if (now > check)
					CheckForUpdate(true);
			}
        }

        private bool CheckUpdateAvailable()
        {
            return false;
        }

        /// <summary>
        /// GetCurrentVersion
        /// </summary>
        private string GetCurrentVersion()
        {
            string strVersion = "";

            string PFPWDPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            string exePath = System.IO.Path.Combine(PFPWDPath, @"fiScanner\AlnoRix Capture\TELDANEX.AlnoRix.Capture.exe");
            System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(exePath);
            strVersion = fvi.ProductVersion;

            return strVersion;
        }

        /// <summary>
        /// UpdateToolSaveButtonEnable
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            if (this.view != null)
            {
                // Hands the button's current enabled state to IsDocumentTypeModify and stores the
                // result; this runs only while the view is alive.
                this.view.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(this.view.ToolButtonView.SaveButton.IsEnabled);
            }
        }
        #endregion
    }
}
