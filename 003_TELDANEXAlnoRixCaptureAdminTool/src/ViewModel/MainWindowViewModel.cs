/*
 * Sets up the admin tool's main window: on load it sets the title and logo, then replaces the
 * workspace list with a single general settings view model and makes it active. The logo comes
 * from the configured path, falling back to a bundled image when that path is blank or fails to
 * load. About, Help and Exit commands route to methods that log, show a dialog or ask
 * Utilities.CheckExitMessage before shutting the application down. Every command getter builds a
 * new RelayCommand and stores it in the same _Command field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    public class MainWindowViewModel : WorkspaceViewModel
    {

        /// <summary>
        /// Clase for registion of logo
        /// </summary>
        private System.Windows.Media.ImageSource logoImageSource;

        /// <summary>
        /// About dialog instance.
        /// </summary>
        private AboutView AboutViewDlg;

        /// <summary>
        /// Whether the About dialog is being shown.
        /// </summary>
        public bool m_bAboutViewShow;

        /// <summary>
        /// Command object.
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Clase for registion of logo
        /// </summary>
        public ImageSource LogoImageSource
        {
            // Setting this raises LogoImageSource change notification so a bound image refreshes;
            // MainWindow_Loded sets it once on load.
            get
            {
                return logoImageSource;
            }
            set
            {
                logoImageSource = value;
                OnPropertyChanged("LogoImageSource");
            }
        }

        /// <summary>
        /// Stays empty until MainWindow_Loded assigns the localized title.
        /// </summary>
        private string adminToolMainWinTitle = string.Empty;

        public MainWindowViewModel()
        {
        }

        public string AdminToolMainWinTitle
        {
            get
            {
                return adminToolMainWinTitle;
            }
            set
            {
                adminToolMainWinTitle = value;
                OnPropertyChanged("AdminToolMainWinTitle");
            }
        }

        /// <summary>
        /// Get direction of flow.
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // Evaluated on every read, so the direction follows Const.IsArabic at the moment a
                // binding asks for it.
                if (Const.IsArabic == true)
                {
                    return FlowDirection.RightToLeft;
                }
                else
                {
                    return FlowDirection.LeftToRight;
                }
            }
        }

        /// <summary>
        /// GetMainWindow view model.
        /// </summary>
        public void MainWindow_Loded()
        {
            // Any exception while setting the title or logo is logged here and GeneralView still
            // runs afterwards. A null configured path makes Replace throw, so no logo is set in
            // that case.
            try
            {
                AdminToolMainWinTitle = TELDANEX.AlnoRix.Capture.AdminTool.Properties.Strings.MainWindowAdminTitleLite;
                //Initially registering logo.
                if (Utilities.m_PSCSettings.m_strLogoImageFilePath.Replace(" ", "").Equals(""))
                {
                    // Reached when the configured path is empty once every space is removed, e.g.
                    // "   " becomes "" and counts as unset.
                    LogoImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(Const.CurrentDirectory + "\\assets\\img_logo_PSClite.png"));
                }
                else
                {
                    // If building the Uri or the BitmapImage from the configured path throws, the
                    // bundled image is used instead of leaving the logo empty.
                    try
                    {
                        LogoImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(Utilities.m_PSCSettings.m_strLogoImageFilePath));
                    }
                    catch (Exception)
                    {
                        LogoImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(Const.CurrentDirectory + "\\assets\\img_logo_PSClite.png"));
                    }
                }

            }
            catch (Exception mainExp)
            {
                //Write the log
                LoggerPSC.Default.Error(string.Format("MainWindow_Loded.Error:{0}", mainExp.Message));
            }

            // Called outside the try so the general view is shown even when title or logo setup
            // failed.
            GeneralView();
        }

        public void GeneralView()
        {
            SettingsGeneralViewModel ogeneralViewModel = new SettingsGeneralViewModel(false);

            // Order matters: register this window as the workspace owner, clear the list, add the
            // new view model, then activate it, so exactly one workspace remains.
            WorkSpaceInstance.setMainWindowWorkSpace(this);
            WorkSpaceInstance.getInstance().Clear();

            // Removes every input binding on the main window, so no earlier shortcut stays active
            // once the general view is shown.
            Application.Current.MainWindow.InputBindings.Clear();


            WorkSpaceInstance.getInstance().Add(ogeneralViewModel);
            SetActiveWorkspace(ogeneralViewModel);
        }

        /// <summary>
        /// Same check and shutdown as Exit, but without logging or exception handling, so errors
        /// reach the caller.
        /// </summary>
        public void ExitPro()
        {
            // When CheckExitMessage returns false the application keeps running.
            if (!Utilities.CheckExitMessage(Utilities.g_ToolButtonlView))
            {
                return;
            }

            Application.Current.Shutdown();
        }


        #region About

        /// <summary>
        /// Define the command for the About button.
        /// </summary>
        public System.Windows.Input.ICommand AboutCommand
        {
            get
            {
                // Each read creates a fresh RelayCommand and overwrites the shared _Command field;
                // the returned instance is the one the caller binds to.
                _Command = new RelayCommand(
            (param) =>
            {
                ShowAboutView();
            },
            null);

                return _Command;
            }
        }
        #endregion

        /// <summary>
        /// Define the command for the Exit button.
        /// </summary>
        public System.Windows.Input.ICommand ExitCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                Exit();

            },
            null);

                return _Command;
            }
        }
        /// <summary>
        /// Help command object property
        /// </summary>
        public System.Windows.Input.ICommand HelpCommand
        {
            get
            {
                _Command = new RelayCommand(
            (param) =>
            {
                ShowHelpView();
            },
            null);

                return _Command;
            }
        }
        /// <summary>
        /// Help window show method
        /// </summary>
        public void ShowHelpView()
        {
            // Start and end debug entries bracket the call, with GetCurrentMethod supplying the
            // method name.
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Exceptions from ShowHelp are logged rather than rethrown.
                Utilities.ShowHelp();
            }
            catch (Exception ex)
            {
                //Write the log
                LoggerPSC.Default.Error(string.Format("Failed to ShowHelpView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Method to show About dialog
        /// </summary>
        public void ShowAboutView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The cast yields null if the main window is not a MainWindow, and the dialog then
                // opens without an owner.
                var wnd = Application.Current.MainWindow as MainWindow;

                // The flag is true only while ShowDialog blocks. If creating or showing the dialog
                // throws, it is not reset to false.
                m_bAboutViewShow = true;
                AboutViewDlg = new AboutView();
                AboutViewDlg.Owner = wnd;
                AboutViewDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // This call blocks until the user closes the About dialog.
                AboutViewDlg.ShowDialog();
                m_bAboutViewShow = false;
            }
            catch (Exception ex)
            {
                //Write the log
                LoggerPSC.Default.Error(string.Format("Failed to ShowAboutView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Method to Exit Application
        /// </summary>
        //2015/06/04 PSC Modify Start
        public void Exit()
        {
            // Unlike ExitPro, this wraps the exit check and shutdown in logging and exception
            // handling.
            LoggerPSC.Default.Debug(string.Format("Admin Tool MainWindowViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A false result from the exit check returns early, but the finally block still
                // writes the end log entry.
                if (!Utilities.CheckExitMessage(Utilities.g_ToolButtonlView))
                {
                    return;
                }
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                //Write the log
                LoggerPSC.Default.Error(string.Format("Admin Tool Failed to Exit.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                // Runs on every path, whether the user cancels, shutdown is requested or an
                // exception is caught.
                LoggerPSC.Default.Debug(string.Format("Admin Tool MainWindowViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }
        //2015/06/04 PSC Modify End
    }
}
