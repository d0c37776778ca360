/*
 * Backs the main window through data binding. Bindable properties raise change notifications for
 * the window's logo, flow direction, enable and visibility flags, mode check states and a job
 * status popup, and command properties send menu and button clicks to handler methods. A view
 * switch replaces the single entry of the shared workspace collection held by WorkSpaceInstance,
 * clears the window's input bindings and activates the new view model; the switch to the batch
 * manager waits for a dispatcher timer. AddWorkingJob and DeleteWorkingJob move onto the window's
 * dispatcher, guard four job lists with one mutex, and end by recomputing popup counts and
 * visibilities in UpdateStatusPopup. Release errors are answered by a dialog matched to
 * CompleteBatchErrorType, whose result goes back over the release channel.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Threading;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// View model for the main window. ShowReleaseError reads CompleteBatchErrorType and its
    /// companion properties (CompleteBatchFileName, hasExistOverwriteErr, SharpType,
    /// MultiTiffOver2GBPageIndex, FTPUploadFileOverWriteResult), so those must be assigned before
    /// it runs. Most public methods catch and log exceptions instead of passing them to the caller.
    /// </summary>
    public class MainWindowViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Modal dialogs are held in fields only while shown; each Show method builds a fresh
        /// instance every time rather than reusing the previous one.
        /// </summary>
        private OverViewView OverViewDlg;
        private AboutView AboutViewDlg;

        /// <summary>
        /// Dialogs for the scan-save password and overwrite prompts, also rebuilt on every call to
        /// SetScanSavePassword and SetScanSaveOverwrite.
        /// </summary>
        private ScanSavePasswordView ScanSavePasswordDlg;
        private ScanSaveOverwriteView ScanSaveOverwriteDlg;

        /// <summary>
        /// One mutex guards all four job lists below. AddWorkingJob, DeleteWorkingJob and
        /// AbortAllJob each take it around every read or change of those lists.
        /// </summary>
        private Mutex mutPopupJob = new Mutex();
        /// <summary>
        /// Overflow list for suspending jobs. Once five are visible, later jobs wait here in
        /// arrival order, and DeleteWorkingJob promotes the oldest one into the visible list when a
        /// visible slot frees up.
        /// </summary>
        private List<WorkingJobItemViewModel> otherSuspendingJobItemSource = new List<WorkingJobItemViewModel>();
        /// <summary>
        /// Visible suspending jobs bound to the popup. AddWorkingJob keeps this list at no more
        /// than five entries.
        /// </summary>
        private ObservableCollection<WorkingJobItemViewModel> suspendingJobItemSource = new ObservableCollection<WorkingJobItemViewModel>();
        /// <summary>
        /// Overflow list for releasing jobs, filled and drained by the same five-slot rule as the
        /// suspending overflow.
        /// </summary>
        private List<WorkingJobItemViewModel> otherReleasingJobItemSource = new List<WorkingJobItemViewModel>();
        /// <summary>
        /// Visible releasing jobs bound to the popup, also capped at five by AddWorkingJob.
        /// </summary>
        private ObservableCollection<WorkingJobItemViewModel> releasingJobItemSource = new ObservableCollection<WorkingJobItemViewModel>();

        /// <summary>
        /// Initial popup width; MainWindow_Loded sets the same 450 again through the property so
        /// that the binding is notified.
        /// </summary>
        private double statusPopupWidth = 450;
        /// <summary>
        /// True only while ShowOverView's modal dialog is open, because ShowDialog blocks between
        /// setting and clearing it.
        /// </summary>
        public bool m_bOverViewShow = false;
        public bool m_bAboutViewShow = false;
        /// <summary>
        /// Set by ShowLaunchAdminUtilityView before the admin window opens; that method does not
        /// clear it.
        /// </summary>
        public bool m_bAdminUtilityViewShow = false;

        public Process m_AdminToolProcess = null;
        /// <summary>
        /// Static, so all instances share one title. It is computed once at type initialization. An
        /// empty description gives the title resource alone; a description such as "Desk 2" gives
        /// "Desk 2 - " followed by that resource.
        /// </summary>
        public static string m_strMainWindowTitle =
            GlobalVariablesModel.settings.m_strDescription.Equals(string.Empty) ?
            Strings.MainWindowTitleLite :
            GlobalVariablesModel.settings.m_strDescription + " - " + Strings.MainWindowTitleLite;

        /// <summary>
        /// Timer for a pending, delayed switch to the batch manager; null when no switch is
        /// pending.
        /// </summary>
        private DispatcherTimer pageChangeDispatcherTimer;

        /// <summary>
        /// Backing field for the popup's open state. UpdateStatusPopup can close the popup but
        /// never opens it.
        /// </summary>
        private bool isStatusPopupOpen = false;

        private ImageSource _naviImageSource;
        private ImageSource _logoImageSource;
        private FlowDirection flowDirec;
        private FlowDirection _imageFlowDirection;
        private bool _overViewIsEnable = true;
        private bool _aboutIsEnable = true;
        private bool _onlinehelpIsEnable = true;
        private Visibility _onlineHelpIsVisibility;
        private bool _configureProfileIsEnable = true;
        private bool _exitConfigurationIsEnable = true;
        private bool _launchAdminUtilityIsEnable = true;
        /// <summary>
        /// Backing fields for busy-animation and event-block flags, which the view binds to.
        /// EventBlockVisibility is raised by ShowBatchManagerView during its delay.
        /// </summary>
        private bool _animationVisibility = false;
        private bool _animationAutoShutdownVisibility = false;
        private bool _animationCancelVisibility = true;
        private bool _eventBlockVisibility = false;
        private bool _releaseErrorVisibility = false;
        /// <summary>
        /// Totals of visible plus overflow jobs, recomputed only by UpdateStatusPopup and used for
        /// the popup labels.
        /// </summary>
        private int suspendingBatchsCount = 0;
        private int releasingBatchsCount = 0;
        /// <summary>
        /// Popup section visibilities start collapsed, matching zero jobs.
        /// </summary>
        private Visibility suspendingListVisibility = Visibility.Collapsed;
        private Visibility suspendingListMoreVisibility = Visibility.Collapsed;
        private Visibility releasingListVisibility = Visibility.Collapsed;
        private Visibility releasingListMoreVisibility = Visibility.Collapsed;

        /// <summary>
        /// Nullable check states for the four mode buttons. SetMainWindowButtonChecked assigns
        /// plain bools, so that path never leaves them null.
        /// </summary>
        private bool? _isScanChecked = false;
        private bool? _isQCChecked = false;
        private bool? _isIndexChecked = false;
        private bool? _isBatchManagerChecked = false;

        /// <summary>
        /// Default margin for the status message. ShowReleaseError and ResetReleaseError restore
        /// exactly this value.
        /// </summary>
        Thickness _statusMessageMargin = new Thickness(0, 6, 0, 0);

        /// <summary>
        /// Resolved again on every read through the CommunicationTool singleton, using the proc
        /// returned by GetProc with no key.
        /// </summary>
        private static TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc().GetScanChannel();
            }
        }

        /// <summary>
        /// Resolved again on every read through the proc stored under the RELEASE key.
        /// SetReleaseCallBackResult sends dialog answers through this channel.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ReleaseChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE).GetScanChannel();
            }
        }

        /// <summary>
        /// Selects the dialog that ShowReleaseError shows. It is compared with fixed strings using
        /// ordinal equality, so case matters, and a value matching none of them, including null,
        /// shows no dialog.
        /// </summary>
        public string CompleteBatchErrorType { get; set; }
        /// <summary>
        /// File name shown by the overwrite and FTP dialogs in ShowReleaseError.
        /// </summary>
        public string CompleteBatchFileName { get; set; }
        /// <summary>
        /// Passed to the overwrite dialog together with CompleteBatchFileName.
        /// </summary>
        public bool hasExistOverwriteErr { get; set; }
        public DocumentTypeBean.SHARP_TYPE SharpType { get; set; }
        /// <summary>
        /// Inputs for the MultiTiffOver2GB dialog branch of ShowReleaseError.
        /// </summary>
        public int MultiTiffOver2GBPageIndex { get; set; }
        /// <summary>
        /// Starting result handed by reference to the FTP overwrite dialog; the value the dialog
        /// leaves behind is the one sent back.
        /// </summary>
        public int FTPUploadFileOverWriteResult { get; set; }

        /// <summary>
        /// Replacing the collection notifies the binding. Changes to the items inside it reach the
        /// view through the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<WorkingJobItemViewModel> SuspendingJobItemSource
        {
            get { return suspendingJobItemSource; }
            set
            {
                suspendingJobItemSource = value;
                OnPropertyChanged("SuspendingJobItemSource");
            }
        }

        public ObservableCollection<WorkingJobItemViewModel> ReleasingJobItemSource
        {
            get { return releasingJobItemSource; }
            set
            {
                releasingJobItemSource = value;
                OnPropertyChanged("ReleasingJobItemSource");
            }
        }

        /// <summary>
        /// Bound width of the status popup.
        /// </summary>
        public double StatusPopupWidth
        {
            get { return statusPopupWidth; }
            set
            {
                statusPopupWidth = value;
                OnPropertyChanged("StatusPopupWidth");
            }
        }

        /// <summary>
        /// Bound open state of the status popup.
        /// </summary>
        public bool IsStatusPopupOpen
        {
            get
            {
                return isStatusPopupOpen;
            }
            set
            {
                isStatusPopupOpen = value;
                OnPropertyChanged("IsStatusPopupOpen");
            }
        }

        /// <summary>
        /// Reads and writes the static title, so setting it on one instance changes the value every
        /// instance returns, but only the instance that is set raises the notification.
        /// </summary>
        public string MainWindowTitle
        {
            get
            {
                return m_strMainWindowTitle;
            }

            set
            {
                m_strMainWindowTitle = value;
                OnPropertyChanged("MainWindowTitle");
            }
        }

        /// <summary>
        /// Bound navigation image; not assigned anywhere in this class.
        /// </summary>
        public ImageSource NaviImageSource
        {
            get { return _naviImageSource; }
            set
            {
                _naviImageSource = value;
                OnPropertyChanged("NaviImageSource");
            }
        }

        /// <summary>
        /// Gets or sets Logo Image.
        /// </summary>
        public ImageSource LogoImageSource
        {
            // Assigned by MainWindow_Loded from the configured logo path or the default asset.
            get { return _logoImageSource; }
            set
            {
                _logoImageSource = value;
                OnPropertyChanged("LogoImageSource");
            }
        }

        /// <summary>
        /// Gets or sets FlowDirec.
        /// </summary>
        public FlowDirection FlowDirec
        {
            // Set to right-to-left for the Arabic language style and to left-to-right otherwise.
            get { return flowDirec; }
            set
            {
                flowDirec = value;
                OnPropertyChanged("FlowDirec");
            }
        }

        /// <summary>
        /// Gets DocklistRadioButton Width.
        /// </summary>
        public double DockRadioButtonWidth
        {
            // Computed on each read: 130 for the German language style and 120 otherwise. No
            // change notification is raised, so a binding sees a new style only when it reads the
            // property again.
            get
            {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle)
                {
                    return 130;
                }
                return 120;
            }
        }

        /// <summary>
        /// Gets or sets ImageFlowDirection.
        /// </summary>
        public FlowDirection ImageFlowDirection
        {
            // Kept equal to FlowDirec by MainWindow_Loded.
            get { return _imageFlowDirection; }
            set
            {
                _imageFlowDirection = value;
                OnPropertyChanged("ImageFlowDirection");
            }
        }

        /// <summary>
        /// Gets or sets OverViewIsEnable.
        /// </summary>
        public bool OverViewIsEnable
        {
            // Each of these enable flags starts true and only notifies; nothing in this class
            // changes it.
            get { return _overViewIsEnable; }
            set
            {
                _overViewIsEnable = value;
                OnPropertyChanged("OverViewIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets AboutIsEnable.
        /// </summary>
        public bool AboutIsEnable
        {
            get { return _aboutIsEnable; }
            set
            {
                _aboutIsEnable = value;
                OnPropertyChanged("AboutIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets OnlineHelpIsEnable.
        /// </summary>
        public bool OnlineHelpIsEnable
        {
            get { return _onlinehelpIsEnable; }
            set
            {
                _onlinehelpIsEnable = value;
                OnPropertyChanged("OnlineHelpIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets OnlineHelpIsVisibility.
        /// </summary>
        public Visibility OnlineHelpIsVisibility
        {
            get
            {
                // For any product type other than PSCLITE the getter returns Collapsed whatever
                // was stored. The setter still stores the value and notifies, so the stored value
                // takes effect only for PSCLITE.
                if (GlobalVariablesModel.GetPSCProductType() != PSCLicense.PSCProductType.PSCLITE)
                {
                    return Visibility.Collapsed;
                }
                return _onlineHelpIsVisibility;
            }

            set
            {
                _onlineHelpIsVisibility = value;
                OnPropertyChanged("OnlineHelpIsVisibility");
            }
        }

        /// <summary>
        /// Gets or sets ConfigureProfile.
        /// </summary>
        public bool ConfigureProfileIsEnable
        {
            get { return _configureProfileIsEnable; }
            set
            {
                _configureProfileIsEnable = value;
                OnPropertyChanged("ConfigureProfileIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets ExitConfigurationIsEnable.
        /// </summary>
        public bool ExitConfigurationIsEnable
        {
            get { return _exitConfigurationIsEnable; }
            set
            {
                _exitConfigurationIsEnable = value;
                OnPropertyChanged("ExitConfigurationIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets LaunchAdminUtilityIsEnable.
        /// </summary>
        public bool LaunchAdminUtilityIsEnable
        {
            get { return _launchAdminUtilityIsEnable; }
            set
            {
                _launchAdminUtilityIsEnable = value;
                OnPropertyChanged("LaunchAdminUtilityIsEnable");
            }
        }

        /// <summary>
        /// Gets or sets AnimationVisibility.
        /// </summary>
        public bool AnimationVisibility
        {
            // Animation and event-block flags are plain notifying properties; ShowBatchManagerView
            // toggles EventBlockVisibility around its delayed switch.
            get { return _animationVisibility; }
            set
            {
                _animationVisibility = value;
                OnPropertyChanged("AnimationVisibility");
            }
        }

        /// <summary>
        /// Gets or sets AnimationAutoShutdownVisibility.
        /// </summary>
        public bool AnimationAutoShutdownVisibility
        {
            get { return _animationAutoShutdownVisibility; }
            set
            {
                _animationAutoShutdownVisibility = value;
                OnPropertyChanged("AnimationAutoShutdownVisibility");
            }
        }

        /// <summary>
        /// Gets or sets AnimationCancelVisibility.
        /// </summary>
        public bool AnimationCancelVisibility
        {
            get { return _animationCancelVisibility; }
            set
            {
                _animationCancelVisibility = value;
                OnPropertyChanged("AnimationCancelVisibility");
            }
        }

        /// <summary>
        /// Gets or sets EventBlockVisibility.
        /// </summary>
        public bool EventBlockVisibility
        {
            get { return _eventBlockVisibility; }
            set
            {
                _eventBlockVisibility = value;
                OnPropertyChanged("EventBlockVisibility");
            }
        }

        /// <summary>
        /// Gets or sets IsScanChecked.
        /// </summary>
        public bool? IsScanChecked
        {
            // Check states of the mode buttons, normally set together through
            // SetMainWindowButtonChecked.
            get { return _isScanChecked; }
            set
            {
                _isScanChecked = value;
                OnPropertyChanged("IsScanChecked");
            }
        }

        /// <summary>
        /// Gets or sets IsQCChecked.
        /// </summary>
        public bool? IsQCChecked
        {
            get { return _isQCChecked; }
            set
            {
                _isQCChecked = value;
                OnPropertyChanged("IsQCChecked");
            }
        }

        /// <summary>
        /// Gets or sets IsIndexChecked.
        /// </summary>
        public bool? IsIndexChecked
        {
            get { return _isIndexChecked; }
            set
            {
                _isIndexChecked = value;
                OnPropertyChanged("IsIndexChecked");
            }
        }

        /// <summary>
        /// Gets or sets IsBatchManagerChecked.
        /// </summary>
        public bool? IsBatchManagerChecked
        {
            get { return _isBatchManagerChecked; }
            set
            {
                _isBatchManagerChecked = value;
                OnPropertyChanged("IsBatchManagerChecked");
            }
        }

        /// <summary>
        /// Moved by other code while a release error is shown; reset to 0,6,0,0 when the error is
        /// cleared.
        /// </summary>
        public Thickness StatusMessageMargin
        {
            get { return _statusMessageMargin; }
            set
            {
                _statusMessageMargin = value;
                OnPropertyChanged("StatusMessageMargin");
            }
        }

        /// <summary>
        /// Gets or sets ReleaseErrorVisibility.
        /// </summary>
        public bool ReleaseErrorVisibility
        {
            // Cleared by ShowReleaseError and ResetReleaseError.
            get { return _releaseErrorVisibility; }
            set
            {
                _releaseErrorVisibility = value;
                OnPropertyChanged("ReleaseErrorVisibility");
            }
        }

        public string SuspendingBatchs
        {
            get
            {
                // Formats the total count into the resource text; for example 5 visible and 2
                // overflow jobs give a count of 7. There is no setter, so the change notification
                // comes from UpdateStatusPopup.
                return string.Format(Strings.LabelSuspendingList, suspendingBatchsCount);
            }
        }

        public string ReleasingBatchs
        {
            get
            {
                // Same rule as SuspendingBatchs, using the releasing total.
                return string.Format(Strings.LabelReleasingList, releasingBatchsCount);
            }
        }

        /// <summary>
        /// Collapsed when there are no suspending jobs, Visible otherwise; set by
        /// UpdateStatusPopup.
        /// </summary>
        public Visibility SuspendingListVisibility
        {
            get { return suspendingListVisibility; }
            set
            {
                suspendingListVisibility = value;
                OnPropertyChanged("SuspendingListVisibility");
            }
        }

        /// <summary>
        /// Visible only when more than five suspending jobs exist, that is, when some wait in the
        /// overflow list.
        /// </summary>
        public Visibility SuspendingListMoreVisibility
        {
            get { return suspendingListMoreVisibility; }
            set
            {
                suspendingListMoreVisibility = value;
                OnPropertyChanged("SuspendingListMoreVisibility");
            }
        }

        /// <summary>
        /// Releasing counterpart of SuspendingListVisibility.
        /// </summary>
        public Visibility ReleasingListVisibility
        {
            get { return releasingListVisibility; }
            set
            {
                releasingListVisibility = value;
                OnPropertyChanged("ReleasingListVisibility");
            }
        }

        /// <summary>
        /// Visible only when more than five releasing jobs exist.
        /// </summary>
        public Visibility ReleasingListMoreVisibility
        {
            get { return releasingListMoreVisibility; }
            set
            {
                releasingListMoreVisibility = value;
                OnPropertyChanged("ReleasingListMoreVisibility");
            }
        }

        /// <summary>
        /// Shared by every command getter. Each read of any command property builds a new
        /// RelayCommand and overwrites this field, so it holds only the most recently read command.
        /// </summary>
        private RelayCommand _Command;
        public ICommand ScanCommand
        {
            get
            {
                // Passes true so that a click does nothing when the scan list is already the
                // current workspace.
                _Command = new RelayCommand(param => this.ShowScanView(true), null);
                return _Command;
            }
        }

        public ICommand QCCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowQCView(), null);
                return _Command;
            }
        }

        public ICommand IndexCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowIndexView(), null);
                return _Command;
            }
        }

        public ICommand BatchManagerCommand
        {
            get
            {
                // Passes true so that a click does nothing when the batch manager is already
                // current; the switch itself happens after the timer delay.
                _Command = new RelayCommand(param => this.ShowBatchManagerView(true), null);
                return _Command;
            }
        }

        public ICommand OverViewCommand
        {
            get
            {
                // Passes false, which is the only value for which ShowOverView opens the dialog.
                _Command = new RelayCommand(param => this.ShowOverView(false), null);
                return _Command;
            }
        }

        public ICommand AboutCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowAboutView(), null);
                return _Command;
            }
        }

        public ICommand OnlineHelpCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowOnlineHelpView(), null);
                return _Command;
            }
        }

        public ICommand ConfigureProfileCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowConfigureProfileView(), null);
                return _Command;
            }
        }

        public ICommand ExitConfigureCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowExitConfigureView(), null);
                return _Command;
            }
        }

        public ICommand LaunchAdminUtilityCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowLaunchAdminUtilityView(), null);
                return _Command;
            }
        }

        public ICommand ExitCommand
        {
            get
            {
                // Exit shuts the application down only when the exit check returns true.
                _Command = new RelayCommand(param => this.Exit(), null);
                return _Command;
            }
        }

        public ICommand HelpCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.ShowHelpView(), null);
                return _Command;
            }
        }

        public ICommand ReleaseErrorCommand
        {
            get
            {
                // Shows the dialog for the current release error and sends the answer back over
                // the release channel.
                _Command = new RelayCommand(param => this.ShowReleaseError(), null);
                return _Command;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.Cancel(), null);
                return _Command;
            }
        }

        public ICommand AbortAllJobCommand
        {
            get
            {
                // Aborts every job in both popup lists, visible and overflow.
                _Command = new RelayCommand(param => this.AbortAllJob(), null);
                return _Command;
            }
        }

        /// <summary>
        /// Runs once the window has loaded. It sets the logo and flow direction, fixes which mode
        /// buttons show and are enabled, opens the start view (scan list on scan terminals,
        /// otherwise the batch manager after its delay), and empties the popup job lists. Any
        /// failure in these steps is logged, and the remaining steps are skipped.
        /// </summary>
        public void MainWindow_Loded()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Spaces are stripped before the check, so a path of only spaces counts as empty
                // and the default logo under the program directory is used.
                if (GlobalVariablesModel.settings.m_strLogoImageFilePath.Replace(" ", "").Equals(""))
                {
                    try
                    {
                        LogoImageSource = new BitmapImage(new Uri(Const.CURRENTDIRECTORY + "\\assets\\img_logo_PSClite.png"));
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Invalid image file path.Error:{0}", ex.Message));
                    }
                }
                else
                {
                    try
                    {
                        // The configured path is tried first. If building the image fails, the
                        // error is logged and the default asset is tried, with its own failure
                        // only logged.
                        LogoImageSource = new BitmapImage(new Uri(GlobalVariablesModel.settings.m_strLogoImageFilePath));
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Invalid image file path.Error:{0}", ex.Message));
                        try
                        {
                            LogoImageSource = new BitmapImage(new Uri(Const.CURRENTDIRECTORY + "\\assets\\img_logo_PSClite.png"));
                        }
                        catch (Exception ex1)
                        {
                            LoggerPSC.Default.Error(string.Format("Invalid image file path.Error:{0}", ex1.Message));
                        }

                    }

                }

                // The Arabic language style turns both text and image flow right-to-left.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    FlowDirec = FlowDirection.RightToLeft;
                    ImageFlowDirection = FlowDirection.RightToLeft;
                }
                else
                {
                    FlowDirec = FlowDirection.LeftToRight;
                    ImageFlowDirection = FlowDirection.LeftToRight;
                }

                // init proc
                MainWindow mainWinProc = Application.Current.MainWindow as MainWindow;
                // Test-mode buttons and their separators are always hidden here, whatever the
                // product type.
                mainWinProc.TestScanMode.Visibility = Visibility.Hidden;
                mainWinProc.SplitLine6.Visibility = Visibility.Hidden;
                mainWinProc.TestQCMode.Visibility = Visibility.Hidden;
                mainWinProc.SplitLine7.Visibility = Visibility.Hidden;
                mainWinProc.TestIndexMode.Visibility = Visibility.Hidden;
                mainWinProc.SplitLine8.Visibility = Visibility.Hidden;

                if (GlobalVariablesModel.GetPSCProductType() != PSCLicense.PSCProductType.PSCLITE)   // not Psc lite
                {
                    // Recomputes the title with the same rule as the static initializer, so
                    // settings changed since type initialization are used, then notifies the
                    // binding.
                    if (GlobalVariablesModel.settings.m_strDescription.Equals(string.Empty))
                        m_strMainWindowTitle = Strings.MainWindowTitleLite;
                    else
                        m_strMainWindowTitle = GlobalVariablesModel.settings.m_strDescription + " - " + Strings.MainWindowTitleLite;
                    OnPropertyChanged("MainWindowTitle");
                }

                if (GlobalVariablesModel.GetPSCProductType() != PSCLicense.PSCProductType.PSCLITE)   // not Psc lite
                {
                    // Types other than PSCLITE hide the QC and Index buttons and their separators;
                    // PSCLITE shows them.
                    mainWinProc.QCMode.Visibility = Visibility.Hidden;
                    mainWinProc.SplitLine3.Visibility = Visibility.Hidden;
                    mainWinProc.IndexMode.Visibility = Visibility.Hidden;
                    mainWinProc.SplitLine4.Visibility = Visibility.Hidden;
                }
                else
                {
                    mainWinProc.QCMode.Visibility = Visibility.Visible;
                    mainWinProc.SplitLine3.Visibility = Visibility.Visible;
                    mainWinProc.IndexMode.Visibility = Visibility.Visible;
                    mainWinProc.SplitLine4.Visibility = Visibility.Visible;
                }

                if (GlobalVariablesModel.settings.m_bQCTerminal && GlobalVariablesModel.settings.m_bAutoShowNextQCAndIndexJob)
                {
                    // These branches only enable. When the terminal flag or the auto-show flag is
                    // off, the button keeps whatever IsEnabled value it already had.
                    mainWinProc.QCMode.IsEnabled = true;
                }

                if (GlobalVariablesModel.settings.m_bIndexTerminal && GlobalVariablesModel.settings.m_bAutoShowNextQCAndIndexJob)
                {
                    mainWinProc.IndexMode.IsEnabled = true;
                }

                // A scan terminal starts on the scan list. Passing false stops the early return
                // for an already-current scan list.
                if (Utilities.IsScanTerminal())
                {
                    mainWinProc.ScanMode.IsEnabled = true;
                    ShowScanView(false);
                }
                else
                {
                    mainWinProc.ScanMode.IsEnabled = false;
                    // On other terminals the initial flag is set and the selected job cleared
                    // before the batch manager is requested.
                    GlobalVariablesModel.m_bIsInitial = true;
                    GlobalVariablesModel.m_strSelectedJobID = String.Empty;
                    // Passing false skips the already-current check, but ShowBatchManagerView
                    // still returns at once if m_iScanListIndex is zero or more.
                    ShowBatchManagerView(false);
                }

                // Empties the popup state. The visible collections go through their setters so
                // bindings refresh; the overflow lists are plain fields. The counts are not
                // recomputed here.
                StatusPopupWidth = 450;
                SuspendingJobItemSource = new ObservableCollection<WorkingJobItemViewModel>();
                ReleasingJobItemSource = new ObservableCollection<WorkingJobItemViewModel>();
                otherSuspendingJobItemSource = new List<WorkingJobItemViewModel>();
                otherReleasingJobItemSource = new List<WorkingJobItemViewModel>();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainWindow_Loded.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show ScanDocList
        /// </summary>
        public void ShowScanView(bool bShow = false)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The indexer runs only when bShow is true, because && short-circuits. If the
                // collection is empty at that point, the index throws and the catch logs it.
                ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
                if (bShow && workspaces[0].GetType().ToString().Contains("ScanDocListView"))
                {
                    LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Switch sequence shared by the view methods: register this object as the main
                // workspace, empty the shared collection, drop window key bindings, add the new
                // view model and activate it.
                ScanDocListViewModel vm = new ScanDocListViewModel();
                MainWindowViewModel vm1 = this;
                WorkSpaceInstance.Instance.setMainWindowWorkSpace(vm1);
                // Clearing before adding keeps the new view as the only and first entry, which the
                // index 0 checks in ShowScanView and ShowBatchManagerView rely on.
                WorkSpaceInstance.Instance.getInstance().Clear();
                // Window input bindings are cleared so that key gestures registered for the
                // previous view stop working.
                Application.Current.MainWindow.InputBindings.Clear();
                WorkSpaceInstance.Instance.getInstance().Add(vm);
                this.SetActiveWorkspace(vm);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowScanView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show QC
        /// </summary>
        public void ShowQCView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //AutoShowNextBatch
                GlobalVariablesModel.m_ScanFromViewMode = Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                // Marks the next batch as coming from the batch manager in the QC state before
                // AutoShowNextBatch is called; ShowIndexView differs only in the job state and
                // m_bBeforeIsQC.
                GlobalVariablesModel.m_ConfigDocFromView = Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                GlobalVariablesModel.suspendJobBean.m_JobState = SuspendJobBean.JOB_STATE.QC;
                GlobalVariablesModel.m_bBeforeIsQC = true;
                GlobalVariablesModel.m_bIsInitial = false;
                WorkSpaceInstance.Instance.AutoShowNextBatch();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowScanView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show Index
        /// </summary>
        public void ShowIndexView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //AutoShowNextBatch
                GlobalVariablesModel.m_ScanFromViewMode = Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                // Same global setup as ShowQCView, but with the INDEX job state and m_bBeforeIsQC
                // false.
                GlobalVariablesModel.m_ConfigDocFromView = Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                GlobalVariablesModel.suspendJobBean.m_JobState = SuspendJobBean.JOB_STATE.INDEX;
                GlobalVariablesModel.m_bBeforeIsQC = false;
                GlobalVariablesModel.m_bIsInitial = false;
                WorkSpaceInstance.Instance.AutoShowNextBatch();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowScanView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show BatchManager
        /// </summary>
        public void ShowBatchManagerView(bool bShow = false)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
                // Returns at once when bShow is true and the batch manager is already current, or
                // whenever m_iScanListIndex is zero or more, which keeps the current view.
                if ((bShow && workspaces[0].GetType().ToString().Contains("BatchManagerView"))
                    || GlobalVariablesModel.m_iScanListIndex >= 0)
                {
                    LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // A pending timer is stopped and replaced, so when calls arrive close together
                // only the latest one performs the switch.
                if (pageChangeDispatcherTimer != null)
                    pageChangeDispatcherTimer.Stop();
                // The event block is shown for the whole delay and hidden in the tick handler.
                EventBlockVisibility = true;
                pageChangeDispatcherTimer = new DispatcherTimer();
                // TimeSpan ticks are 100 ns, so 8,000,000 ticks gives a 0.8 second delay before
                // the switch.
                pageChangeDispatcherTimer.Interval = new System.TimeSpan(8000000);
                pageChangeDispatcherTimer.Tick += (s, e) =>
                {
                    // The first tick hides the block and stops and discards the timer, so the
                    // handler runs only once.
                    EventBlockVisibility = false;
                    pageChangeDispatcherTimer.Stop();
                    pageChangeDispatcherTimer = null;
                    //refresh page result:showscandolist
                    if (GlobalVariablesModel.m_iScanListIndex >= 0)
                    {
                        // m_iScanListIndex is read again at tick time, so if it became zero or
                        // more during the delay, no switch happens.
                        LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                    //refresh page result: showbatchmanager
                    BatchManagerViewModel vm = new BatchManagerViewModel();
                    MainWindowViewModel vm1 = this;
                    // Same switch sequence as ShowScanView, with a new BatchManagerViewModel.
                    WorkSpaceInstance.Instance.setMainWindowWorkSpace(vm1);
                    WorkSpaceInstance.Instance.getInstance().Clear();
                    Application.Current.MainWindow.InputBindings.Clear();
                    WorkSpaceInstance.Instance.getInstance().Add(vm);
                    this.SetActiveWorkspace(vm);
                };
                // The method returns before the switch; the switch happens on the dispatcher when
                // the timer fires.
                pageChangeDispatcherTimer.Start();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowBatchManagerView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show OverView
        /// </summary>
        public void ShowOverView(bool bShow)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The dialog opens only when bShow is false; true makes the method do nothing but
                // log.
                if (!bShow)
                {
                    MainWindow mainWin = (MainWindow)System.Windows.Application.Current.MainWindow;
                    // The window's resetFlag runs before the modal dialog opens, as it also does
                    // for the About dialog.
                    mainWin.resetFlag();

                    this.m_bOverViewShow = true;
                    this.OverViewDlg = new OverViewView();
                    this.OverViewDlg.Owner = App.mainWin;
                    this.OverViewDlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    // ShowDialog blocks until the dialog closes, which brackets m_bOverViewShow.
                    this.OverViewDlg.ShowDialog();
                    this.m_bOverViewShow = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowOverView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show About
        /// </summary>
        public void ShowAboutView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same pattern as ShowOverView, without the bShow condition: reset the window
                // flag, mark the dialog shown, block on it, then clear the mark.
                MainWindow mainWin = (MainWindow)System.Windows.Application.Current.MainWindow;
                mainWin.resetFlag();

                this.m_bAboutViewShow = true;
                this.AboutViewDlg = new AboutView();
                this.AboutViewDlg.Owner = App.mainWin;
                this.AboutViewDlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                this.AboutViewDlg.ShowDialog();
                this.m_bAboutViewShow = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowOverView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show OnlineHelp
        /// </summary>
        public void ShowOnlineHelpView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // A single browser control is created on first use, stored globally and reused by
                // later calls.
                if (GlobalVariablesModel.browserOnlineResource == null)
                {
                    GlobalVariablesModel.browserOnlineResource = new System.Windows.Controls.WebBrowser();
                }

                // An invalid online resource string makes the Uri constructor throw; the catch
                // below logs it.
                Uri link = new Uri(GlobalVariablesModel.ReadOnlySettings.m_strOnlineResource);

                // The second argument names the target frame of the navigation.
                GlobalVariablesModel.browserOnlineResource.Navigate(link, "PSC OnlineResource", null, null);

                //Check Webpage navigated compelete.
                if (Utilities.Instance.WaitForNavigated(GlobalVariablesModel.ReadOnlySettings.m_strOnlineResource))
                {
                    // The same address is navigated again only when WaitForNavigated returns true
                    // for it.
                    GlobalVariablesModel.browserOnlineResource.Navigate(link, "PSC OnlineResource", null, null);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowOnlineHelpView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show ConfigureProfile
        /// </summary>
        public void ShowConfigureProfileView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // When password use is on, a password check dialog must pass before the profile
                // configuration opens.
                if(GlobalVariablesModel.settings.m_bUsePassword)
                {
                    bool? bRetDialog = false;
                    // Dispatcher.Invoke runs the lambda synchronously on the window's thread, so
                    // bRetDialog already holds the dialog result when the check below runs.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, (Action<string>)(s =>
                    {
                        // m_bModalDialogShow is true only while the check dialog is open.
                        GlobalVariablesModel.m_bModalDialogShow = true;
                        SettingsPasswordCheck modalPasswordCheck = null;
                        // The admin tool utilities receive the current settings before the check
                        // dialog is constructed.
                        TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings = GlobalVariablesModel.settings;
                        modalPasswordCheck = new SettingsPasswordCheck();
                        modalPasswordCheck.Owner = App.mainWin;
                        modalPasswordCheck.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                        bRetDialog = modalPasswordCheck.ShowDialog();
                        GlobalVariablesModel.m_bModalDialogShow = false;
                    }), "");
                    // Returns only when the dialog result is exactly false. A null result fails
                    // HasValue and the method goes on to open the configuration.
                    if (!bRetDialog.GetValueOrDefault() && bRetDialog.HasValue)
                    {
                        LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                }
                
                // Switches to the profile configuration list with the same sequence as the other
                // views, constructing it with false.
                ConfigDocListViewModel vm = new ConfigDocListViewModel(false);
                MainWindowViewModel vm1 = this;
                WorkSpaceInstance.Instance.setMainWindowWorkSpace(vm1);
                WorkSpaceInstance.Instance.getInstance().Clear();
                Application.Current.MainWindow.InputBindings.Clear();
                WorkSpaceInstance.Instance.getInstance().Add(vm);
                this.SetActiveWorkspace(vm);

                // Swaps the main menu for the exit button and hides the mode buttons;
                // ShowExitConfigureView reverses all three steps.
                App.mainWin.MainWinMenu.Visibility = Visibility.Hidden;
                App.mainWin.ExitDocListView.Visibility = Visibility.Visible;
                this.SetMainWindowButtonVisibility(false);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowConfigureProfileView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show ExitConfigure
        /// </summary>
        public void ShowExitConfigureView(bool forceToBatchManager = false)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (App.mainWin != null)
                {
                    // BeginInvoke only queues the background reset, so it may run after the rest
                    // of this method.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action<string>)(s =>
                    {
                        App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarNormal;
                    }), "");
                }
                App.mainWin.ExitDocListView.Visibility = Visibility.Hidden;
                App.mainWin.MainWinMenu.Visibility = Visibility.Visible;
                this.SetMainWindowButtonVisibility(true);

                // forceToBatchManager skips the scan-terminal choice and always requests the batch
                // manager.
                if (forceToBatchManager)
                {
                    this.ShowBatchManagerView(false);
                }
                else
                {
                    // A scan terminal goes back to the scan list when a scan list index is set or
                    // the configuration was opened from the scan list. For example, a non-scan
                    // terminal with m_iScanListIndex 2 requests the batch manager, which then
                    // returns at once and leaves the view as it is.
                    if (Utilities.IsScanTerminal() && (GlobalVariablesModel.m_iScanListIndex >= 0
                        || GlobalVariablesModel.m_ConfigDocFromView == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST))
                    {
                        this.ShowScanView(false);
                    }
                    else
                    {
                        this.ShowBatchManagerView(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowExitConfigureView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show AdminUtility
        /// </summary>
        public void ShowLaunchAdminUtilityView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same password gate as ShowConfigureProfileView; only an explicit false result
                // stops the launch.
                if (GlobalVariablesModel.settings.m_bUsePassword)
                {
                    bool? bRetDialog = false;
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, (Action<string>)(s =>
                    {
                        GlobalVariablesModel.m_bModalDialogShow = true;
                        SettingsPasswordCheck modalPasswordCheck = null;
                        TELDANEX.AlnoRix.Capture.AdminTool.Util.Utilities.m_PSCSettings = GlobalVariablesModel.settings;
                        modalPasswordCheck = new SettingsPasswordCheck();
                        modalPasswordCheck.Owner = App.mainWin;
                        modalPasswordCheck.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                        bRetDialog = modalPasswordCheck.ShowDialog();
                        GlobalVariablesModel.m_bModalDialogShow = false;
                    }), "");
                    if (!bRetDialog.GetValueOrDefault() && bRetDialog.HasValue)
                    {
                        LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                }

                // The flag is set and the window's buttons and six menu entries are disabled
                // before the admin window opens.
                m_bAdminUtilityViewShow = true;
                Utilities.Instance.SetMainWindowButtonEnabled(false);
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                // The profile list is written and the event signalled only when the settings save
                // succeeds. The admin window opens whether or not the save worked.
                if (PSCSettingsManager.Instance.SaveSettings(GlobalVariablesModel.settings, ""))
                {
                    //send event to the ScanDAT
                    Utilities.Instance.SetEventScanDAT();

                    //Save ProfileList to the binary file.
                    DocumentProfileInfoList profileList = new DocumentProfileInfoList();
                    // The profile list is wrapped in a new DocumentProfileInfoList and saved under
                    // the profile folder.
                    profileList.DocumentProfileList = GlobalVariablesModel.settings.DocumentProfileList;
                    PSCSettingsManager.Instance.SaveProfileList(profileList, GlobalVariablesModel.GetProfileFolder());
                }
                MainWindow mainWin = (MainWindow)System.Windows.Application.Current.MainWindow;
                mainWin.openWindow();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowLaunchAdminUtilityView.Error{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Exit
        /// </summary>
        public void Exit()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Storyboards are unchecked first, so they are reset even when the exit check then
                // declines.
                WorkSpaceInstance.Instance.SetStoryboardUnchecked();
                if (Utilities.Instance.CheckExitMessage())
                {
                    // Shutdown runs only when CheckExitMessage returns true.
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Exit.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show Help
        /// </summary>
        public void ShowHelpView()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                WorkSpaceInstance.Instance.SetStoryboardUnchecked();
                // Unchecks storyboards, as Exit does, then opens help with argument 0.
                Utilities.Instance.ShowHelp(0);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowHelpView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Abort All Job
        /// </summary>
        private void AbortAllJob()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The mutex is held for the whole abort, so no job can be added or removed while the
            // snapshot is taken and the aborts run.
            mutPopupJob.WaitOne();
            try
            {
                // Copies all four lists into one snapshot, each in reverse order: overflow
                // releasing, visible releasing, overflow suspending, then visible suspending. The
                // loop below walks the copy, so changes to the source lists during an abort do not
                // disturb it.
                List<WorkingJobItemViewModel> jobItems = new List<WorkingJobItemViewModel>();
                for (int i = otherReleasingJobItemSource.Count - 1; i >= 0; i--)
                {
                    jobItems.Add(otherReleasingJobItemSource[i]);
                }

                for (int i = releasingJobItemSource.Count - 1; i >= 0; i--)
                {
                    jobItems.Add(releasingJobItemSource[i]);
                }

                for (int i = otherSuspendingJobItemSource.Count - 1; i >= 0; i--)
                {
                    jobItems.Add(otherSuspendingJobItemSource[i]);
                }

                for (int i = suspendingJobItemSource.Count - 1; i >= 0; i--)
                {
                    jobItems.Add(suspendingJobItemSource[i]);
                }

                foreach (WorkingJobItemViewModel item in jobItems)
                {
                    // Items are aborted in snapshot order. An exception stops the remaining aborts
                    // and is logged.
                    item.Abort();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AbortAllJob.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                // Released in finally, so the mutex is freed even when an abort throws.
                mutPopupJob.ReleaseMutex();
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Cancel ScanReview
        /// </summary>
        private void Cancel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // A scan review is cancelled through CancelReview; any other process type goes
                // through CancelScan.
                if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SCAN_REVIEW)
                {
                    Utilities.Instance.CancelReview();
                }
                else
                {
                    Utilities.Instance.CancelScan();
                }
            }
            catch (Exception ex)
            {
                // On failure the main window is refreshed before the error is logged.
                Utilities.Instance.RefreshMainWindow();
                LoggerPSC.Default.Error(string.Format("Failed to Review.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void ShowReleaseError()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Answer variables for the dialogs; bFlag is overwritten by every branch that uses
                // it.
                bool bFlag = true;
                string strPDFPassword = string.Empty;

                Dictionary<String, GenericData> genericDatas = new Dictionary<string, GenericData>();
                // Each branch shows one dialog and sends its answer under a result key. Booleans
                // are sent as the strings "True" or "False".
                if (this.CompleteBatchErrorType == "MultiTiffOver2GB")
                {
                    bFlag = CallBackDialog.MultiTiffOver2GB(SharpType, MultiTiffOver2GBPageIndex);
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(bFlag.ToString()));
                    // SetReleaseCallBackResult logs and swallows its own errors, so the reset at
                    // the end of this method still runs.
                    SetReleaseCallBackResult(genericDatas);
                }
                else if (this.CompleteBatchErrorType == "OverWrite")
                {
                    bFlag = CallBackDialog.OverWrite(CompleteBatchFileName, hasExistOverwriteErr);
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(bFlag.ToString()));
                    SetReleaseCallBackResult(genericDatas);
                }
                else if (this.CompleteBatchErrorType == "OverWriteToAsk")
                {
                    bFlag = CallBackDialog.OverWriteToAsk();
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(bFlag.ToString()));
                    SetReleaseCallBackResult(genericDatas);
                }
                else if (this.CompleteBatchErrorType == "SetPDFPassword")
                {
                    // The entered PDF password goes under its own key rather than the shared
                    // result key.
                    strPDFPassword = CallBackDialog.InputPDFPassword();
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.PDFPassword.ToString(), new GenericData(strPDFPassword));
                    SetReleaseCallBackResult(genericDatas);
                }
                else if (this.CompleteBatchErrorType == "FTPUploadFileOverWrite")
                {
                    // The overwrite dialog starts from the stored result and may change both it
                    // and bApply through ref. Both are then sent as strings, for example "2" and
                    // "False".
                    int iResult = this.FTPUploadFileOverWriteResult;
                    bool bApply = false;
                    CallBackDialog.FTPFileOverWrite(ref iResult, ref bApply, CompleteBatchFileName);
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.FTP_RESULT.ToString(), new GenericData(iResult.ToString()));
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.FTP_APPLYALL.ToString(), new GenericData(bApply.ToString()));
                    SetReleaseCallBackResult(genericDatas);
                }
                else if (this.CompleteBatchErrorType == "FTPUploadFileErr")
                {
                    // The upload error dialog always starts from result 1 with apply-to-all off.
                    int iResult = 1;
                    bool bApply = false;
                    CallBackDialog.FTPFileUploadErr(ref iResult, ref bApply, CompleteBatchFileName);
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.FTP_RESULT.ToString(), new GenericData(iResult.ToString()));
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.FTP_APPLYALL.ToString(), new GenericData(bApply.ToString()));
                    SetReleaseCallBackResult(genericDatas);
                }
                else if (this.CompleteBatchErrorType == "FixFileName")
                {
                    bFlag = CallBackDialog.FixFileName();
                    genericDatas.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(bFlag.ToString()));
                    SetReleaseCallBackResult(genericDatas);
                }

                // Runs for every error type, including an unmatched one, so the error indicator is
                // hidden even when no dialog was shown.
                ReleaseErrorVisibility = false;
                StatusMessageMargin = new Thickness(0, 6, 0, 0);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowReleaseError.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        private void SetReleaseCallBackResult(Dictionary<String, GenericData> args)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The release channel is looked up fresh for each answer.
                this.ReleaseChannel.SetCallBackResult(args);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetCallBackResult.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void ResetReleaseError()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Runs synchronously on the window's dispatcher at SystemIdle priority, so the caller
            // waits until the dispatcher is idle and the reset is done.
            App.mainWin.Dispatcher.Invoke(new Action(() =>
            {
                ReleaseErrorVisibility = false;
                StatusMessageMargin = new Thickness(0, 6, 0, 0);
            }), DispatcherPriority.SystemIdle, null);

            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Show ScanSave Password
        /// </summary>
        public string SetScanSavePassword()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Stays empty when the dialog is cancelled or an exception occurs.
            string strPassword = string.Empty;
            try
            {
                this.ScanSavePasswordDlg = new ScanSavePasswordView();
                this.ScanSavePasswordDlg.Owner = App.mainWin;
                this.ScanSavePasswordDlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                // Only a true dialog result counts as confirmation; false or null returns an empty
                // string.
                var isOk = this.ScanSavePasswordDlg.ShowDialog();
                if (isOk != null && isOk.Value)
                {
                    // Surrounding spaces are trimmed, so " abc " is returned as "abc".
                    strPassword = this.ScanSavePasswordDlg.txtPsw.Password.Trim();
                }
                else
                {
                    strPassword = string.Empty;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanSavePassword.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strPassword;
        }

        /// <summary>
        /// Show ScanSave Overwrite
        /// </summary>
        public string SetScanSaveOverwrite(int iResult, bool bApply, int iWindowFlg, string strFileName)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            string strRetContent = string.Empty;

            try
            {
                // The dialog receives the caller's values as its starting state.
                this.ScanSaveOverwriteDlg = new ScanSaveOverwriteView();
                this.ScanSaveOverwriteDlg.Owner = App.mainWin;
                this.ScanSaveOverwriteDlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                this.ScanSaveOverwriteDlg.iResult = iResult;
                this.ScanSaveOverwriteDlg.bApply = bApply;
                this.ScanSaveOverwriteDlg.iWindowFlg = iWindowFlg;
                // Only the file name is shown; for example "out\a.pdf" becomes "a.pdf".
                this.ScanSaveOverwriteDlg.strFileName = System.IO.Path.GetFileName(strFileName);
                var isOk = this.ScanSaveOverwriteDlg.ShowDialog();
                // On a true result the dialog's edited values replace the inputs; otherwise the
                // inputs are returned unchanged.
                if (isOk != null && isOk.Value)
                {
                    iResult = this.ScanSaveOverwriteDlg.iResult;
                    bApply = this.ScanSaveOverwriteDlg.bApply;
                }
                // Returns "result|apply"; for example inputs 1 and false on cancel give "1|False".
                // An exception returns an empty string.
                strRetContent = string.Format("{0}|{1}", iResult, bApply);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanSaveOverwrite.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return strRetContent;
        }

        /// <summary>
        /// Set MainWindow Button Visibility
        /// </summary>
        public void SetMainWindowButtonVisibility(bool bIsDispaly)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Nothing changes when the main window is not yet set.
                if (App.mainWin != null)
                {
                    if (bIsDispaly)
                    {
                        App.mainWin.SplitLine1.Visibility = Visibility.Visible;
                        App.mainWin.ScanMode.Visibility = Visibility.Visible;
                        App.mainWin.SplitLine2.Visibility = Visibility.Visible;
                        // When shown, QC and Index appear only when IsPSCProVersion is true;
                        // Hidden keeps their layout space.
                        if (GlobalVariablesModel.IsPSCProVersion())
                        {
                            App.mainWin.QCMode.Visibility = Visibility.Visible;
                            App.mainWin.SplitLine3.Visibility = Visibility.Visible;
                            App.mainWin.IndexMode.Visibility = Visibility.Visible;
                            App.mainWin.SplitLine4.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            App.mainWin.QCMode.Visibility = Visibility.Hidden;
                            App.mainWin.SplitLine3.Visibility = Visibility.Hidden;
                            App.mainWin.IndexMode.Visibility = Visibility.Hidden;
                            App.mainWin.SplitLine4.Visibility = Visibility.Hidden;
                        }
                        App.mainWin.BatchManagerMode.Visibility = Visibility.Visible;
                        App.mainWin.SplitLine5.Visibility = Visibility.Visible;
                        App.mainWin.MenuAboutPSC.Visibility = Visibility.Visible;
                        App.mainWin.MenuConfigureProfile.Visibility = Visibility.Visible;
                        App.mainWin.MenuAdminTool.Visibility = Visibility.Visible;
                        // Online help is set through the bound property, whose getter still
                        // returns Collapsed for product types other than PSCLITE.
                        this.OnlineHelpIsVisibility = Visibility.Visible;
                        App.mainWin.MenuExit.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Hiding covers every mode button and menu entry, including QC and Index
                        // whatever the version.
                        App.mainWin.SplitLine1.Visibility = Visibility.Hidden;
                        App.mainWin.ScanMode.Visibility = Visibility.Hidden;
                        App.mainWin.SplitLine2.Visibility = Visibility.Hidden;
                        App.mainWin.QCMode.Visibility = Visibility.Hidden;
                        App.mainWin.SplitLine3.Visibility = Visibility.Hidden;
                        App.mainWin.IndexMode.Visibility = Visibility.Hidden;
                        App.mainWin.SplitLine4.Visibility = Visibility.Hidden;
                        App.mainWin.BatchManagerMode.Visibility = Visibility.Hidden;
                        App.mainWin.SplitLine5.Visibility = Visibility.Hidden;
                        App.mainWin.MenuAboutPSC.Visibility = Visibility.Hidden;
                        App.mainWin.MenuConfigureProfile.Visibility = Visibility.Hidden;
                        App.mainWin.MenuAdminTool.Visibility = Visibility.Hidden;
                        // Online help uses Collapsed while the other entries use Hidden, which
                        // keeps their layout space.
                        this.OnlineHelpIsVisibility = Visibility.Collapsed;
                        App.mainWin.MenuExit.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMainWindowButtonVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set MainWindow Button Checked
        /// </summary>
        public void SetMainWindowButtonChecked(bool bScanMode, bool bQCMode, bool bIndexMode, bool bBatchManagerMode)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The four flags are assigned independently; nothing here forces exactly one of
                // them to be checked.
                IsScanChecked = bScanMode;
                IsQCChecked = bQCMode;
                IsIndexChecked = bIndexMode;
                IsBatchManagerChecked = bBatchManagerMode;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMainWindowButtonIsEnable.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Add BatchData to PopupStatus.
        /// </summary>
        public void AddWorkingJob(WorkingJobInfo workingJobInfo, CommonFunc.PROCESS_TYPE type)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Dispatcher.Invoke blocks the caller until the lambda has run on the window's thread
            // at Background priority.
            App.mainWin.Dispatcher.Invoke(new Action(() =>
            {
                // The mutex is taken inside the dispatched lambda, so it is held on the window's
                // thread.
                mutPopupJob.WaitOne();
                try
                {
                    if (type == CommonFunc.PROCESS_TYPE.RELEASE)
                    {
                        // A job joins the visible list while fewer than five are shown; the sixth
                        // goes to overflow, where the popup's "more" indicator reports it.
                        if (releasingJobItemSource.Count < 5)
                        {
                            // Add visible items to ReleaseStack
                            releasingJobItemSource.Add(new WorkingJobItemViewModel(workingJobInfo));
                        }
                        else
                        {
                            // Add hidden items to other ReleaseStack
                            otherReleasingJobItemSource.Add(new WorkingJobItemViewModel(workingJobInfo));
                        }
                    }
                    else if (type == CommonFunc.PROCESS_TYPE.SUSPEND)
                    {
                        // Same five-slot rule for suspending jobs.
                        if (suspendingJobItemSource.Count < 5)
                        {
                            // Add visible items to SuspendStack
                            suspendingJobItemSource.Add(new WorkingJobItemViewModel(workingJobInfo));
                        }
                        else
                        {

                            // Add hidden items to other SuspendStack
                            otherSuspendingJobItemSource.Add(new WorkingJobItemViewModel(workingJobInfo));
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AddWorkingJob.Error:{0}", ex.Message));
                }

                // The popup update and the mutex release sit after the try/catch, so they also run
                // after a logged add failure.
                UpdateStatusPopup();
                mutPopupJob.ReleaseMutex();
            }), DispatcherPriority.Background, null);

            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Delete BatchData to PopupStatus.
        /// </summary>
        public void DeleteWorkingJob(string jobId, CommonFunc.PROCESS_TYPE type)
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            App.mainWin.Dispatcher.Invoke(new Action(() =>
            {
                mutPopupJob.WaitOne();
                try
                {
                    // isVisible becomes true when the job is found in either list of the chosen
                    // type.
                    bool isVisible = false;
                    if (type == CommonFunc.PROCESS_TYPE.RELEASE)
                    {
                        // Delete job from release stack
                        if (releasingJobItemSource != null)
                        {
                            // Only the first visible entry with a matching JobId is removed.
                            for (int i = 0; i < releasingJobItemSource.Count; i++)
                            {
                                if (jobId == releasingJobItemSource[i].JobId)
                                {
                                    isVisible = true;
                                    releasingJobItemSource.RemoveAt(i);
                                    break;
                                }
                            }

                            // Keep buffer in release stack
                            if (isVisible)
                            {
                                // After a visible removal, the oldest overflow job (index 0) moves
                                // into the freed slot, keeping arrival order.
                                if (releasingJobItemSource.Count < 5 && otherReleasingJobItemSource.Count > 0)
                                {
                                    this.releasingJobItemSource.Add(otherReleasingJobItemSource[0]);
                                    otherReleasingJobItemSource.RemoveAt(0);
                                }
                            }
                            else
                            {
                                // The overflow list is searched only when the job was not visible.
                                // A job found in neither list leaves everything unchanged.
                                for (int i = 0; i < otherReleasingJobItemSource.Count; i++)
                                {
                                    if (jobId == otherReleasingJobItemSource[i].JobId)
                                    {
                                        isVisible = true;
                                        otherReleasingJobItemSource.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (type == CommonFunc.PROCESS_TYPE.SUSPEND)
                    {
                        // Delete job from suspend stack
                        if (suspendingJobItemSource != null)
                        {
                            // Mirrors the releasing branch for suspending jobs.
                            for (int i = 0; i < suspendingJobItemSource.Count; i++)
                            {
                                if (jobId == suspendingJobItemSource[i].JobId)
                                {
                                    isVisible = true;
                                    suspendingJobItemSource.RemoveAt(i);
                                    break;
                                }
                            }

                            // Keep buffer in suspend stack
                            if (isVisible)
                            {
                                // Promotes the oldest waiting suspending job into the freed
                                // visible slot.
                                if (suspendingJobItemSource.Count < 5 && otherSuspendingJobItemSource.Count > 0)
                                {
                                    this.suspendingJobItemSource.Add(otherSuspendingJobItemSource[0]);
                                    otherSuspendingJobItemSource.RemoveAt(0);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < otherSuspendingJobItemSource.Count; i++)
                                {
                                    if (jobId == otherSuspendingJobItemSource[i].JobId)
                                    {
                                        isVisible = true;
                                        otherSuspendingJobItemSource.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DeleteWorkingJob.Error:{0}", ex.Message));
                }

                // Counts and visibilities are recomputed on every call, even when nothing was
                // removed.
                UpdateStatusPopup();
                mutPopupJob.ReleaseMutex();

            }), DispatcherPriority.Background, null);

            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary >
        /// Update job list information in Popup
        /// </summary >
        private void UpdateStatusPopup()
        {
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Totals include overflow; for example 5 visible and 2 waiting releasing jobs give 7.
            releasingBatchsCount = releasingJobItemSource.Count + otherReleasingJobItemSource.Count;
            suspendingBatchsCount = suspendingJobItemSource.Count + otherSuspendingJobItemSource.Count;

            // The popup is closed once both totals reach zero; this method never opens it.
            if(releasingBatchsCount == 0 && suspendingBatchsCount == 0)
            {
                IsStatusPopupOpen = false;
            }
            if (releasingBatchsCount == 0)
            {
                ReleasingListVisibility = Visibility.Collapsed;
                ReleasingListMoreVisibility = Visibility.Collapsed;
            }
            else
            {
                ReleasingListVisibility = Visibility.Visible;
                // More than five means overflow holds jobs, so the "more" indicator shows; exactly
                // five hides it.
                if (releasingBatchsCount > 5)
                {
                    ReleasingListMoreVisibility = Visibility.Visible;
                }
                else
                {
                    ReleasingListMoreVisibility = Visibility.Collapsed;
                }
            }

            if (suspendingBatchsCount == 0)
            {
                SuspendingListVisibility = Visibility.Collapsed;
                SuspendingListMoreVisibility = Visibility.Collapsed;
            }
            else
            {
                SuspendingListVisibility = Visibility.Visible;
                if (suspendingBatchsCount > 5)
                {
                    SuspendingListMoreVisibility = Visibility.Visible;
                }
                else
                {
                    SuspendingListMoreVisibility = Visibility.Collapsed;
                }
            }

            // Notify Popup view update
            OnPropertyChanged("ReleasingJobItemSource");
            // The label properties have no setters, so they are notified here to pick up the new
            // counts.
            OnPropertyChanged("SuspendingJobItemSource");
            OnPropertyChanged("SuspendingBatchs");
            OnPropertyChanged("ReleasingBatchs");
            LoggerPSC.Default.Debug(string.Format("MainWindowViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
