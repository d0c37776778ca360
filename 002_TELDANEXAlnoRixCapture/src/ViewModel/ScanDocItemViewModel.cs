/*
 * Represents one scan profile tile that the scan list and the configuration test screen bind to,
 * and runs a batch scan for that profile through the scan process channel. A scan begins in
 * BatchScan, which is reached from the list view model or from ConfigTestDoScan; ConfigTestDoScan
 * first saves the edited profile and, with a storage server, uploads it and continues in
 * UploadCommonWorkerCompleted. BatchScan starts the scanner and a background worker whose result
 * arrives in BatchScanWorkerCompleted. That handler either ends the run or chains batch suspend
 * and review through BatchSuspendScanWorkerCompleted and ReviewWorker_Completed. Many end paths
 * hand off to NavigateScanViewer, which uses m_bIsScanSuccess and
 * GlobalVariablesModel.m_ScanFromViewMode to pick the next screen. State is shared through static
 * GlobalVariablesModel fields (scanning flags, current profile bean, job ID) and through this
 * instance's bIsDoScan and batch-folder fields, and StopScan cancels a running scan.
 */
using System;
using TELDANEX.AlnoRix.Capture.View;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using log4net;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// One instance stands for one profile tile. Index and listViewModel link it back to the owning
    /// ScanDocListViewModel, while configTestSettingViewModel is the return target when a test scan
    /// was started from the configuration test screen; NavigateScanViewer chooses between the two
    /// through GlobalVariablesModel.m_ScanFromViewMode.
    /// </summary>
    public class ScanDocItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Window handle checked with Utilities.IsIconic in BatchScanWorkerCompleted before the
        /// main window is brought to the front; it starts at zero. NavigateScanViewer does not read
        /// this field and takes its own handle from the main window.
        /// </summary>
        private System.IntPtr iHandle = (System.IntPtr)0;

        /// <summary>
        /// Background worker whose completed and do-work handlers BatchScanWorkerCompleted detaches
        /// when the field is non-null; the scan workers themselves are started through
        /// CommunicationTool's WorkerStart.
        /// </summary>
        private BackgroundWorker Worker;

        /// <summary>
        /// True while a device scan or batch suspend started by this item is under way. BatchScan
        /// sets it just before calling the scan channel, and the completion and error paths in this
        /// class clear it; when BatchScan is entered while it is still true, that call resets the
        /// global scanning flags and returns without scanning.
        /// </summary>
        private bool bIsDoScan;

        /// <summary>
        /// Outcome of the last scan, read by NavigateScanViewer: true moves forward to the browse
        /// or full-page viewer, false goes back and releases any pages already scanned. It also
        /// gates the batch counter update and the batch suspend step in BatchScanWorkerCompleted.
        /// </summary>
        public bool m_bIsScanSuccess;

        /// <summary>
        /// Batch folder dialog of the current run. BatchScan sets it to null at the start of each
        /// run and fills it only when the dialog is actually shown; BatchScanWorkerCompleted hands
        /// it to UpdateBatchProfile after a successful scan, so on the command-line folder path it
        /// is null at that point.
        /// </summary>
        private ScanBatchFolderEdit ScanBatchEditDlg;



        /// <summary>
        /// Whether the current run uses a manually entered batch folder. It is computed once in
        /// BatchScan from the profile's release target and batch-folder flag, and read again in
        /// BatchScanWorkerCompleted to update the batch profile and to choose the folder passed to
        /// BatchSuspend.
        /// </summary>
        private bool bUseScanEditBatchFolder = false;

        /// <summary>
        /// Backing field for NoImageVisibilty. The DocumentImage setter makes it Visible when the
        /// image is set to null and Collapsed otherwise; before the first assignment it stays
        /// Collapsed even though the image is still null.
        /// </summary>
        private System.Windows.Visibility bNoImageVisibilty = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Holds the list view through a WeakReference, so this view model does not keep the view
        /// alive once nothing else references it.
        /// </summary>
        private WeakReference _viewHolder;

        private bool _profilePriorityVisbility = true;

        private bool _profileWarningVisbility = false;

        /// <summary>
        /// Border colour as a hex string for binding; white until a caller changes it.
        /// </summary>
        private string _showPanelBorderBackground = "#FFFFFF";

        /// <summary>
        /// scanFlag and topStartFlag are kept opposite by the TopStartFlag setter; setting ScanFlag
        /// directly does not change TopStartFlag.
        /// </summary>
        private bool scanFlag = true;

        private bool topStartFlag = false;

        private System.Windows.Media.ImageSource _documentImage = null;

        private string _documentHotkey;

        private string _documentImageName = string.Empty;

        private string _documentDescription = string.Empty;

        private string _scanColorMode = string.Empty;

        /// <summary>
        /// Defaults shown until documentOutputPath and documentOutputFileFormat are assigned.
        /// </summary>
        private string _outputPath = "C:";

        private string _outputFileFormat = "tif";

        private bool _animationVisibility = false;

        private bool _animationCancelVisibility = false;

        private bool _toolTipIsEnabled = true;

        /// <summary>
        /// Backing field for eventBlockVisibility; the change notification is raised under the
        /// property name, not the field name.
        /// </summary>
        private bool block = false;

        /// <summary>
        /// Holds the command most recently returned by StopScanCommand; its getter replaces this
        /// value on every read.
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Event Tooltip String
        /// </summary>
        public string ToolTipButtonWizardDocType { get; set; }

        /// <summary>
        /// These tooltip texts are auto-properties that raise no change notification, so a value
        /// assigned after the view has bound is not picked up by the binding.
        /// </summary>
        public string ToolTipConfigWizardSource { get; set; }

        public string ToolTipLabelDestination { get; set; }

        public string ToolTipConfigWizardMetaData { get; set; }

        public string ToolTipButtonWizardDocSeparate { get; set; }

        public string ToolTipProfileName { get; set; }

        public string ToolTipDescription { get; set; }

        public string ToolTipSeparation { get; set; }

        public string ToolTipScannerName { get; set; }

        public string ToolTipScannerProfile { get; set; }

        public string ToolTipRelease { get; set; }

        public string ToolTipMetaData { get; set; }

        public string ToolTipIndex { get; set; }

        /// <summary>
        /// get/set XML file name of profile
        /// </summary>
        public string strDocumentXmlFileName { get; set; }


        /// <summary>
        /// get/set Hotkey of profile
        /// </summary>
        public string strDocumentHotkey { get; set; }

        /// <summary>
        /// get/set index of profile
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// DocumentTypeList-ViewModel
        /// </summary>
        public ScanDocListViewModel listViewModel { get; set; }

        /// <summary>
        /// Config Setting
        /// </summary>
        public ConfigTestSettingViewModel configTestSettingViewModel { get; set; }

        /// <summary>
        /// Looked up through CommunicationTool on every access rather than cached, so each call
        /// uses the scan process entry that is current at that moment.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).GetScanChannel();
            }
        }

        /// <summary>
        /// Comes from the same scan process entry as ScanChannel and is also fetched on every
        /// access; used to read default and current document type beans.
        /// </summary>
        private IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).GetDocumentTypeBeanChannel();
            }
        }

        #region Mapping
        public ScanDocListView listView
        {
            get
            {
                // Returns null once the view has been collected or when none was set, so callers
                // must check the result before using it.
                if (_viewHolder == null || !_viewHolder.IsAlive) return null;
                return _viewHolder.Target as ScanDocListView;
            }
            set
            {                
                // Null drops the reference entirely; any other value replaces the previous weak
                // reference with a new one.
                if (value == null)
                {
                    // Clear the view holder
                    _viewHolder = null;
                }
                else
                {
                    // Save the new View Holder
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        public System.Windows.Visibility NoImageVisibilty
        {
            get { return bNoImageVisibilty; }
            set
            {
                // Set from the DocumentImage setter; the view binds to it to show the no-image
                // placeholder.
                bNoImageVisibilty = value;
                OnPropertyChanged("NoImageVisibilty");
            }
        }

        /// <summary>
        /// Property to control whether it is Priority visible or not
        /// </summary>
        public bool ProfilePriorityVisbility
        {
            get { return _profilePriorityVisbility; }
            set
            {
                _profilePriorityVisbility = value;
                OnPropertyChanged("ProfilePriorityVisbility");
            }
        }

        /// <summary>
        /// Property to control savedocument warning is visible or not
        /// </summary>
        public bool ProfileWarningVisbility
        {
            get { return _profileWarningVisbility; }
            set
            {
                _profileWarningVisbility = value;
                OnPropertyChanged("ProfileWarningVisbility");
            }
        }

        /// <summary>
        /// Property to set the color of the item panel border
        /// </summary>
        public string ShowPanelBorderBackground
        {
            get { return _showPanelBorderBackground; }
            set
            {
                _showPanelBorderBackground = value;
                OnPropertyChanged("ShowPanelBorderBackground");
            }
        }

        public bool ScanFlag
        {
            get
            {
                return scanFlag;
            }

            set
            {
                scanFlag = value;
                OnPropertyChanged("ScanFlag");
            }
        }

        public bool TopStartFlag
        {
            get
            {
                return topStartFlag;
            }

            set
            {
                topStartFlag = value;
                // ScanFlag is forced to the opposite of the new value, and its own change
                // notification fires before the one for TopStartFlag.
                if (topStartFlag)
                {
                    ScanFlag = false;
                }
                else
                {
                    ScanFlag = true;
                }
                OnPropertyChanged("TopStartFlag");
            }
        }

        public System.Windows.Media.ImageSource DocumentImage
        {
            get
            {
                return _documentImage;
            }
            set
            {
                _documentImage = value;
                // A null image shows the placeholder and any other image hides it; the
                // NoImageVisibilty notification fires before the DocumentImage one.
                if (value == null)
                {
                    NoImageVisibilty = System.Windows.Visibility.Visible;
                }
                else
                {
                    NoImageVisibilty = System.Windows.Visibility.Collapsed;
                }
                OnPropertyChanged("DocumentImage");
            }
        }

        /// <summary>
        /// Get/Set document image name
        /// </summary>
        public string DocumentImageName
        {
            get
            {
                return _documentImageName;
            }
            set
            {
                _documentImageName = value;
                OnPropertyChanged("DocumentImageName");
            }
        }

        /// <summary>
        /// Get/Set Profile description
        /// </summary>
        public string DocumentDescription
        {
            get
            {
                return _documentDescription;
            }
            set
            {
                _documentDescription = value;
                OnPropertyChanged("DocumentDescription");
            }
        }

        /// <summary>
        /// Get/Set Color mode
        /// </summary>
        public string documentScanColorMode
        {
            get
            {
                return _scanColorMode;
            }
            set
            {
                _scanColorMode = value;
                OnPropertyChanged("documentScanColorMode");
            }
        }

        public string documentOutputPath
        {
            get
            {
                return _outputPath;
            }
            set
            {
                _outputPath = value;
                OnPropertyChanged("documentOutputPath");
            }
        }

        public string documentOutputFileFormat
        {
            get
            {
                return _outputFileFormat;
            }
            set
            {
                _outputFileFormat = value;
                OnPropertyChanged("documentOutputFileFormat");
            }
        }

        /// <summary>
        /// Get/Set Hotkey
        /// </summary>
        public string DocumentHotkey
        {
            get { return _documentHotkey; }
            set
            {
                // The localized no-hotkey label is stored as an empty string, whether it arrives
                // plain or in the bracketed form built by Utilities.BracketString; every other
                // value is kept as given. For example, if that label were N, both N and its
                // bracketed form end up as an empty string.
                if (value == Strings.SettingDialogHotKeyNothing)
                {
                    _documentHotkey = string.Empty;
                }
                else if (value == Utilities.BracketString(Strings.SettingDialogHotKeyNothing))
                {
                    _documentHotkey = string.Empty;
                }
                else
                {
                    _documentHotkey = value;
                }
                OnPropertyChanged("DocumentHotkey");
            }
        }

        /// <summary>
        /// Property to control whether ScanningAnimation is Visible or not
        /// </summary>
        public bool AnimationVisibility
        {
            get { return _animationVisibility; }
            set
            {
                _animationVisibility = value;
                OnPropertyChanged("AnimationVisibility");
            }
        }

        /// <summary>
        /// Property to control whether ScanningAnimation CancelButton is Visible or not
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
        /// Property that controls the ability to receive events
        /// </summary>
        public bool eventBlockVisibility
        {
            get { return block; }
            set
            {
                block = value;
                OnPropertyChanged("eventBlockVisibility");
            }
        }

        public ICommand StopScanCommand
        {
            get
            {
                // A new RelayCommand bound to StopScan on this instance is built and stored each
                // time the property is read.
                _Command = new RelayCommand(param => this.StopScan());
                return _Command;
            }
        }

        /// <summary>
        /// Get/Set tooltip IsEnabled property
        /// </summary>
        public bool ToolTipIsEnabled
        {
            get
            {
                return _toolTipIsEnabled;
            }
            set
            {
                _toolTipIsEnabled = value;
                OnPropertyChanged("ToolTipIsEnabled");
            }
        }
        #endregion Mapping

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScanDocItemViewModel()
        {

        }

        /// <summary>
        ///  Do CancelScan
        /// </summary>
        private void StopScan()
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                // The cancel button is hidden and the scan hotkey restored before the cancel
                // request goes out, so the stop controls are gone even if CancelScan fails.
                AnimationCancelVisibility = false;
                Utilities.Instance.SetDoScanHotKey();
                GlobalVariablesModel.m_bIsScanStopHotkey = false;
                // m_bIsScanCancelled is raised before CancelScan so that BatchScanWorkerCompleted,
                // when the worker finishes, treats the run as cancelled: it suppresses the scan
                // error and, if pages exist, asks whether to discard them.
                GlobalVariablesModel.m_bIsScanCancelled = true;
                ScanChannel.CancelScan();
                // This instance is placed in the static m_waitForScanCancelModeBase field right
                // before WaitForScanCancel is called, giving that helper the item that issued the
                // cancel.
                Utilities.m_waitForScanCancelModeBase = this;
                Utilities.Instance.WaitForScanCancel();
            }
            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // On failure the list view model, when present, is told to revert with a generic
                // failed-to-cancel message; when listViewModel is null the error is only logged.
                if (listViewModel != null)
                {
                    string sErrorMessage = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToCancelScan);
                    listViewModel.RevertAfterEx(sErrorMessage, false, false);
                }
                LoggerPSC.Default.Error(string.Format("Failed to StopScan.ErrorCode:{0}", fex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                if (listViewModel != null)
                {
                    string sErrorMessage = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToCancelScan);
                    listViewModel.RevertAfterEx(sErrorMessage, false, false);
                }
                LoggerPSC.Default.Error(string.Format("Failed to StopScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }

        /// <summary>
        /// Method that executes on double-click of profile(ScanDocList)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ItemDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                // A double-click acts only when the single-click setting is off; in single-click
                // mode ItemClickedDown starts the profile and this handler does nothing.
                if (!GlobalVariablesModel.settings.m_bIsSingleClick)
                {
                    ObservableCollection<WorkspaceViewModel> activeWorkspace = WorkSpaceInstance.Instance.getInstance();
                    // The active screen is recognised by the type name of the first workspace
                    // entry; an empty workspace list throws here and ends in the catch below,
                    // which only logs.
                    if (activeWorkspace[0].GetType().ToString().Contains("ScanDocListViewModel"))
                    {
                        // SelectedIndex moves to this item before CheckDoBatchScan runs, so the
                        // selection changes even when the check refuses the scan; assigning
                        // Selected hands the item to the list view model only after the check
                        // passes.
                        listViewModel.SelectedIndex = this.Index;
                        if (listViewModel.CheckDoBatchScan())
                        {
                            listViewModel.Selected = this;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemClickedDown.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }

        /// <summary>
        /// Method that executes on clicking profile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ItemClickedDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                try
                {
                    // Mouse events promoted from stylus input carry a StylusDevice and are
                    // ignored. ItemTouchedDown calls this method with a null event argument, which
                    // passes this check, so one touch counts as one press.
                    if (e != null && e.StylusDevice != null)
                    {
                        //In Tablet computer,ignor StylusDevice Event
                        return;
                    }
                    ObservableCollection<WorkspaceViewModel> activeWorkspace = WorkSpaceInstance.Instance.getInstance();
                    // In the scan list a single press starts the profile only in single-click
                    // mode, and unlike ItemDoubleClick the selection moves only after
                    // CheckDoBatchScan passes.
                    if (activeWorkspace[0].GetType().ToString().Contains("ScanDocListViewModel"))
                    {
                        //In single click mode,after the launch of the profile selected
                        if (GlobalVariablesModel.settings.m_bIsSingleClick)
                        {
                            if (listViewModel.CheckDoBatchScan())
                            {
                                listViewModel.SelectedIndex = this.Index;
                                listViewModel.Selected = this;
                            }
                        }
                    }
                    else if (activeWorkspace[0].GetType().ToString().Contains("ConfigTestSettingViewModel"))
                    {

                        // The owning ConfigTestSettingView is found by walking up from the pressed
                        // element; when none is found ConfigTestDoScan receives null and returns
                        // at once.
                        ConfigTestSettingView view = Utilities.SearchParentItem<ConfigTestSettingView>(sender as System.Windows.FrameworkElement);

                        ConfigTestDoScan(view);
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ItemClickedDown.ErrorCode:{0}", ex.Message));
                }
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
            }

        }

        /// <summary>
        /// Saves the profile being edited in the configuration test screen and starts a test scan
        /// with it. After the save the profile is treated as an EDIT-mode profile. With a storage
        /// server, the connection, the profile limit and the storage client are checked, then the
        /// profile is uploaded and the scan continues in UploadCommonWorkerCompleted; without a
        /// server the batch-start check runs and BatchScan is called here. Each early exit taken
        /// after the tool-button animation has started stops it again.
        /// </summary>
        public void ConfigTestDoScan(ConfigTestSettingView view)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                try
                {
                    // Only a scan terminal runs test scans; a scan already in progress, shown by
                    // m_bIsScanning, or a missing view also end the call before any UI state is
                    // changed.
                    if (!Utilities.IsScanTerminal())
                    {
                        return;
                    }
                    ObservableCollection<WorkspaceViewModel> activeWorkspace = WorkSpaceInstance.Instance.getInstance();

                    if (GlobalVariablesModel.m_bIsScanning)
                    {
                        return;
                    }
                    if (view == null)
                    {
                        return;
                    }

                    // The tool-button animation starts here; the returns below stop it themselves,
                    // and the line after the finally block stops it when the method ends normally
                    // or after an exception was caught.
                    view.ToolButtonView.ScannngAnimationCtrl(true);

                    bool bIndexCheck = false;
                    if (view.VM != null)
                    {
                        // bIndexCheck tells the saver whether the skip-index setting differs
                        // between the read-only copy of the profile and the copy being edited; it
                        // stays false when the view has no view model.
                        bIndexCheck = Utilities.CheckAboutSkipIndexModified(view.VM.m_ReadOnlydocumentProfile, view.VM.m_UsingdocumentProfileInfo);
                    }

                    //driver profile edit and save
                    UsingforDocmentprofileSave docmentprofileSave = new UsingforDocmentprofileSave(view.WizardPanelView, null, false, bIndexCheck);

                    LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0A008 {0}",
                        GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO S0A008

                    // SaveDocumentType writes the edited profile and can replace
                    // GlobalVariablesModel.documentTypeBean and view.VM.m_bIsEditDriverProfile
                    // through the ref arguments. A false result skips the scan and goes to the
                    // final else branch of this method.
                    if (Utilities.Instance.SaveDocumentType(ref GlobalVariablesModel.documentTypeBean,
                                                            GlobalVariablesModel.configTestConfigMode,
                                                            docmentprofileSave, ref view.VM.m_bIsEditDriverProfile))
                    {

                        view.VM.m_UsingdocumentProfileInfo = GlobalVariablesModel.documentTypeBean;

                        GlobalVariablesModel.m_bIsDocumentProfileSave = true;

                        // The original config mode is captured before it is forced to EDIT,
                        // because the profile now exists as a saved profile; the captured value
                        // still decides below whether the ADD or CLONE limit check runs.
                        CONFIG_MODE mode = GlobalVariablesModel.configTestConfigMode;
                        //do confige test scan
                        GlobalVariablesModel.configTestConfigMode = CONFIG_MODE.EDIT;

                        // With a storage server, a failed connection check abandons the test scan
                        // and returns to the configuration document list.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            if (!StorageProfileFunc.Instance.CheckConnection(true))
                            {
                                view.ToolButtonView.ScannngAnimationCtrl(false);
                                WorkSpaceInstance.Instance.NavigateConfigDocListView();

                                return;
                            }
                        }
                        bool bRet = false;
                        // Only newly added or cloned profiles are checked against the server's
                        // document profile limit. CanAddNewDoc returning false with bRet false
                        // shows the over-limit message; returning false with bRet true skips the
                        // message, and in both cases the method stops here.
                        if (mode == CONFIG_MODE.ADD || mode == CONFIG_MODE.CLONE)
                        {


                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                if (!StorageProfileFunc.Instance.CanAddNewDoc(true, out bRet))
                                {
                                    if (!bRet)
                                    {
                                        string str = string.Format(Strings.MsgOverDocumentProfileLimit,
                                                Utilities.Instance.GetMaxDocumentProfileNumber());
                                        Utilities.Instance.PSCMessageBox(str, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                                    }

                                    view.ToolButtonView.ScannngAnimationCtrl(false);
                                    return;
                                }
                            }
                        }
                        // When bRet came back true from CanAddNewDoc, the method returns here
                        // without scanning; bRet stays false without a server or in EDIT mode, so
                        // those cases continue.
                        if (bRet)
                        {
                            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                            {
                                view.ToolButtonView.ScannngAnimationCtrl(false);
                            }
                            return;
                        }
                        // m_bIsScanning is raised here, so a further press is rejected by the
                        // guard at the top; the storage-client and batch-start failure paths below
                        // lower it again before returning.
                        GlobalVariablesModel.m_bIsScanning = true;

                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            // The storage server must report a live client for this profile before
                            // a scan may start; otherwise an error is shown and the screen goes
                            // back to the configuration document list.
                            if (!StorageProfileFunc.Instance.IsClientAlive(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName))
                            {
                                Utilities.Instance.PSCMessageBox(Strings.MsgFailedConnectStorageServerError, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                                WorkSpaceInstance.Instance.NavigateConfigDocListView();
                                GlobalVariablesModel.m_bIsScanning = false;
                                view.ToolButtonView.ScannngAnimationCtrl(false);
                                return;
                            }
                        }
                        // Wizard navigation, save and close are disabled and the view is flagged
                        // as test scanning; the catch block below restores the buttons and the
                        // flag if starting the scan throws.
                        if (view != null)
                        {
                            view.ToolButtonView.PreviousButton.IsEnabled = false;
                            view.ToolButtonView.NextButton.IsEnabled = false;
                            view.ToolButtonView.SaveButton.IsEnabled = false;
                            view.ToolButtonView.CloseButton.IsEnabled = false;
                            view.m_bIsTestScanning = true;
                        }

                        GlobalVariablesModel.configTestConfigMode = CONFIG_MODE.EDIT;

                        // Without a server, the default EDIT-mode profile is loaded now as the
                        // read-only baseline; in server mode the same load happens in
                        // UploadCommonWorkerCompleted once the upload has finished.
                        if (!GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            GlobalVariablesModel.configTestDocumentTypeBeanReadOnly =
                                DocumentBeanChannel.GetDefaultDocumentTypeBean(GlobalVariablesModel.configTestConfigMode, GlobalVariablesModel.settings.m_DriverType,
                                GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                        }

                        // The upload runs in the background and calls UploadCommonWorkerCompleted
                        // when done, so in server mode this method returns before any scan has
                        // started.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            //Upload Profile
                            ConfigTestSettingViewModel masterVM = (ConfigTestSettingViewModel)activeWorkspace[0];
                            int profileIndex;
                            profileIndex = Utilities.Instance.GetProfileIndex(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName,
GlobalVariablesModel.settings);
                            TransmissionObject ob = new TransmissionObject();
                            ob.DoNotUploadConfigJob = false;
                            TransmissionFunc.Instance.UploadProfile(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName
                                , UploadCommonWorkerCompleted, ob);
                        }
                        else
                        {
                            //Check Batch Start Settings
                            bool bCancel;
                            // CheckSimulateBatchStart returning false aborts the scan, with auto
                            // shutdown when bCancel is also set; true with bCancel set also ends
                            // here through auto shutdown, and only true with bCancel false lets
                            // the scan go on.
                            if (!Utilities.Instance.CheckSimulateBatchStart(out bCancel))
                            {
                                if (bCancel)
                                {
                                    WorkSpaceInstance.Instance.AutoShutDown();
                                }
                                GlobalVariablesModel.m_bIsScanning = false;
                                view.ToolButtonView.ScannngAnimationCtrl(false);
                                return;
                            }
                            if (bCancel)
                            {
                                WorkSpaceInstance.Instance.AutoShutDown();
                                view.ToolButtonView.ScannngAnimationCtrl(false);
                                return;
                            }

                            // Marking the origin as the configuration test makes BatchScan leave
                            // the main window buttons alone and makes NavigateScanViewer return to
                            // this screen instead of the scan list.
                            GlobalVariablesModel.m_ScanFromViewMode = SCANFROMVIEW_MODE.FROMCONFIGTEST;

                            // pnDriver starts as TWAIN and is passed by reference, so
                            // GetDocumentTypeBean can overwrite it with the driver type of the
                            // profile it loads.
                            DocumentTypeBean.DRIVER_TYPE pnDriver = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                            LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0A004 {0}"
                                , GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO S0A004
                            DocumentBeanChannel.GetDocumentTypeBean(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName,
                                                                    GlobalVariablesModel.settings, false,
                                                                    ref pnDriver);
                            LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0A004 {0}"
                                , GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO E0A004


                            // The batch folder is unlinked from the imprinter for the test scan;
                            // BatchScan combines this flag with m_bUseBatchFolder into
                            // m_bIsScanBatchFolderUsingPrinter, which therefore comes out false.
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter = false;

                            BatchScan();
                        }
                    }
                    else
                    {
                        // A failed save keeps whatever bean SaveDocumentType left in the global as
                        // the in-use profile and clears the scanning flag; no scan is started.
                        view.VM.m_UsingdocumentProfileInfo = GlobalVariablesModel.documentTypeBean;
                        GlobalVariablesModel.m_bIsScanning = false;
                        view.ToolButtonView.ScannngAnimationCtrl(false);

                        return;
                    }
                    LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0A008 {0}"
                       , GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO E0A008
                }
                catch (Exception ex)
                {
                    // If anything above throws, the scanning flag is lowered and the wizard
                    // buttons come back: Next stays disabled, and Save is enabled only when the
                    // edited profile still differs from the read-only one.
                    GlobalVariablesModel.m_bIsScanning = false;
                    if (view != null && view.VM != null)
                    {
                        view.ToolButtonView.PreviousButton.IsEnabled = true;
                        view.ToolButtonView.NextButton.IsEnabled = false;
                        view.ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(
                            view.VM.m_ReadOnlydocumentProfile, view.VM.m_UsingdocumentProfileInfo, view.VM.m_bIsDocumentTypeModify);
                        view.ToolButtonView.CloseButton.IsEnabled = true;
                        view.m_bIsTestScanning = false;
                        view.ToolButtonView.ScannngAnimationCtrl(false);
                    }
                    LoggerPSC.Default.Error(string.Format("Failed to ConfigTestDoScan.ErrorCode:{0}", ex.Message));
                }
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
            }
            // Runs when the try block finishes without returning or after its exception was
            // caught; the early returns inside the try skip this line.
            view.ToolButtonView.ScannngAnimationCtrl(false);
        }

        /// <summary>
        /// Continues a server-mode test scan once the profile upload has finished. An upload error
        /// or a full profile store ends the run through NavigateScanViewer with a failed result;
        /// otherwise the default baseline profile is loaded, the same batch-start check as the
        /// local path in ConfigTestDoScan runs, and BatchScan is called.
        /// </summary>
        private void UploadCommonWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {

                // The origin is set before anything can fail, so each NavigateScanViewer call
                // reached from here returns to the configuration test screen.
                GlobalVariablesModel.m_ScanFromViewMode = SCANFROMVIEW_MODE.FROMCONFIGTEST;

                int profileIndex;
                // profileIndex selects this profile's entry in DocumentProfileList for
                // SaveDocumentProfileEdit; an index outside the list throws and is handled by the
                // catch below.
                profileIndex = Utilities.Instance.GetProfileIndex(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName,
GlobalVariablesModel.settings);

                // トランス処理結果オブジェクト取得
                TransmissionObject ob = e.Result as TransmissionObject;
                // アップロードエラー処理判定
                if ((ob != null) && (ob.TransEx != null))
                {
                    // An upload failure is reported with the exception text taken from the
                    // transmission result and ends the run as a failed scan.
                    string message = string.Format(Strings.MsgFailedUploadStorageData, ob.TransEx.Message);
                    Utilities.Instance.PSCMessageBox(message, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);

                    m_bIsScanSuccess = false;
                    NavigateScanViewer(false, false, false);

                    return;
                }

                SvcResult result = new SvcResult();

                // XMLファイル書込み
                result =
                StorageProfileFunc.Instance.SaveDocumentProfileEdit(GlobalVariablesModel.settings.DocumentProfileList[profileIndex]);

                // MAX_RANGE from the storage save means the document profile limit is reached; the
                // same over-limit message as in ConfigTestDoScan is shown and the scan is
                // abandoned.
                if (result.State == FileState.MAX_RANGE)
                {
                    string message = string.Format(Strings.MsgOverDocumentProfileLimit,
                        Utilities.Instance.GetMaxDocumentProfileNumber());
                    Utilities.Instance.PSCMessageBox(message, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                    m_bIsScanSuccess = false;
                    NavigateScanViewer(false, false, false);

                    return;
                }
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    //Get Default DocumentTypeBean
                    GlobalVariablesModel.configTestDocumentTypeBeanReadOnly =
                        DocumentBeanChannel.GetDefaultDocumentTypeBean(GlobalVariablesModel.configTestConfigMode, GlobalVariablesModel.settings.m_DriverType,
                        GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);
                }

                //Check Batch Start Settings
                bool bCancel;
                // Same batch-start rules as the local path in ConfigTestDoScan: false aborts and
                // clears the scanning flag, with auto shutdown when bCancel is set, and true with
                // bCancel set shuts down without scanning.
                if (!Utilities.Instance.CheckSimulateBatchStart(out bCancel))
                {
                    if (bCancel)
                    {
                        WorkSpaceInstance.Instance.AutoShutDown();
                    }
                    GlobalVariablesModel.m_bIsScanning = false;
                    return;
                }
                if (bCancel)
                {
                    //Autoshutdown setting Enabled
                    WorkSpaceInstance.Instance.AutoShutDown();
                    return;
                }

                DocumentTypeBean.DRIVER_TYPE pnDriver = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0A004 {0}",
                    GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO S0A004

                // Reloads the saved profile from the scan process with the driver type starting as
                // TWAIN, then unlinks the batch folder from the imprinter before BatchScan reads
                // these settings.
                DocumentBeanChannel.GetDocumentTypeBean(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName,
                                                                    GlobalVariablesModel.settings, false,
                                                                    ref pnDriver);
                LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0A004 {0}",
                    GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO E0A004

                GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter = false;

                BatchScan();
            }
            catch (Exception ex)
            {
                // Any exception clears the scanning flag and is logged; no message box is shown.
                GlobalVariablesModel.m_bIsScanning = false;
                LoggerPSC.Default.Error(string.Format("Failed to UploadCommonWorkerCompleted.Error:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
            }
        }

        /// <summary>
        /// Event that execute by touching Profile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ItemTouchedDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                // Touch is routed to the click handler with a null event argument, which passes
                // the stylus filter there, so a touch behaves like one mouse press in both the
                // scan list and the configuration test screen.
                ItemClickedDown(sender, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedDown.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }


        /// <summary>
        /// BatchScan Main Process
        /// </summary>
        public void BatchScan()
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));

            try
            {
                // A call made while this item's scan is still marked as running does not start
                // another scan; the flags are reset and the call ends.
                if (bIsDoScan)
                {
                    bIsDoScan = false;
                    GlobalVariablesModel.m_bIsScanning = false;
                    GlobalVariablesModel.m_bIsDoingBatchScan = false;
                    LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
                    return;
                }
                // A new SuspendJobBean is created for each run; BatchScanWorkerCompleted later
                // stores the batch name in it, and ReviewWorker_Completed replaces it with the one
                // returned by review.
                GlobalVariablesModel.suspendJobBean = new SuspendJobBean();
                // When the profile displays pages during scanning, no device scan is started here:
                // a job ID is created and NavigateScanViewer is called with a successful result,
                // which opens the viewer.
                if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
                {
                    GlobalVariablesModel.m_strJobID = CommonFunc.CreateJobID(GlobalVariablesModel.ReadOnlySettings);
                    m_bIsScanSuccess = true;
                    NavigateScanViewer(true, false, false);
                    LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
                    return;
                }
            }
            catch (Exception ex)
            {
                // Failures while preparing are reported as a profile load error and handled as a
                // failed scan, which returns to the previous screen.
                Utilities.Instance.PSCMessageBox(Strings.MsgFailedToLoadProfile, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                m_bIsScanSuccess = false;
                NavigateScanViewer(false, false, false);
                LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
                return;
            }
            // Scan UI state switches on before the batch folder step: the animation shows, the
            // cancel button stays hidden until the scan is about to start, and the hotkey changes
            // from scan to stop.
            AnimationVisibility = true;
            AnimationCancelVisibility = false;
            Utilities.Instance.SetDoStopHotKey();
            GlobalVariablesModel.m_bIsScanStopHotkey = true;
            ScanBatchEditDlg = null;
            // The batch folder step is needed only when the release target supports it and the
            // profile asks for a batch folder; the result is kept for BatchScanWorkerCompleted.
            bUseScanEditBatchFolder = CommonFunc.IsSupportBatchFolder(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo, GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder);
            try
            {
                GlobalVariablesModel.m_bIsScanBatchFolderEditShow = false;
                if (bUseScanEditBatchFolder)
                {
                    try
                    {
                        //Write data BatchFolder Edit Viewer
                        bool? bRetDialog = null;
                        // A command-line batch folder is validated first; if the check empties it,
                        // the scan is abandoned with the same cleanup as a cancelled dialog,
                        // including raising m_bIsScanBatchFolderEditShow.
                        if (GlobalVariablesModel.m_bCommandLineScan && !string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                        {
                            WorkSpaceInstance.Instance.CheckCommandLineBatchFolderString();
                            if (string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                            {
                                m_bIsScanSuccess = false;
                                AnimationVisibility = false;
                                Utilities.Instance.SetDoScanHotKey();
                                GlobalVariablesModel.m_bIsScanStopHotkey = false;

                                GlobalVariablesModel.m_bIsScanBatchFolderEditShow = true;

                                NavigateScanViewer(false, false, false);

                                return;
                            }
                        }

                        // A command-line folder that survived the check becomes the print string
                        // and no dialog is shown, leaving bRetDialog null so the cancel check
                        // below lets the scan continue.
                        if (GlobalVariablesModel.m_bCommandLineScan && !string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                        {
                            GlobalVariablesModel.documentTypeBean.PrintString = GlobalVariablesModel.m_strCommandLineBatchFolder;
                        }
                        else
                        {

                            // The dialog is created and shown modally through the main window's
                            // Dispatcher, owned by and centred on the main window; the empty
                            // string argument only fills the Action<string> parameter and is not
                            // used inside.
                            App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action<string>)delegate(string s)
                            {

                                ScanBatchEditDlg = new ScanBatchFolderEdit((short)Utilities.Instance.GetDriverType());

                                ScanBatchEditDlg.Owner = App.mainWin;
                                ScanBatchEditDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                                bRetDialog = ScanBatchEditDlg.ShowDialog();

                                // The print string is read back from the dialog whatever its
                                // result, so a cancelled dialog still writes PrintString before
                                // the check below abandons the scan.
                                GlobalVariablesModel.documentTypeBean.PrintString = ScanBatchEditDlg.GetBatchFoloderPrintString();

                            }, "");
                        }

                        // ShowDialog returns false when the dialog closes without being confirmed;
                        // that abandons the scan and raises m_bIsScanBatchFolderEditShow, while
                        // true or null (no dialog shown) continue.
                        if (bRetDialog == false)
                        {
                            m_bIsScanSuccess = false;
                            AnimationVisibility = false;
                            Utilities.Instance.SetDoScanHotKey();
                            GlobalVariablesModel.m_bIsScanStopHotkey = false;

                            GlobalVariablesModel.m_bIsScanBatchFolderEditShow = true;

                            NavigateScanViewer(false, false, false);

                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception in the batch folder step abandons the scan like a cancel
                        // but leaves m_bIsScanBatchFolderEditShow lowered, unlike the two cancel
                        // paths above.
                        m_bIsScanSuccess = false;
                        AnimationVisibility = false;
                        Utilities.Instance.SetDoScanHotKey();
                        GlobalVariablesModel.m_bIsScanStopHotkey = false;

                        NavigateScanViewer(false, false, false);

                        LoggerPSC.Default.Error(string.Format("Failed to InputBatchFolderDuringScan.Error:{0}", ex.Message));

                        return;
                    }
                }

                //Minimize setting
                if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages && GlobalVariablesModel.documentTypeBean.m_bScanWindowMinimize)
                {
                    // With the minimize setting on, the main window goes to the taskbar for the
                    // duration of the scan; NavigateScanViewer later flashes the taskbar icon
                    // while the window is still minimized.
                    System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;
                }

                // A start-of-scan event is reported before the device is driven, and the cancel
                // button becomes visible from here on.
                EventLogInfo info = new EventLogInfo(EVENT_LOG_KIND.STARTSCAN, EVENT_LOG_MSG.BATCH_SCAN);
                Utilities.Instance.PSCReportEvent(info);

                AnimationCancelVisibility = true;

                //Start Scan
                bIsDoScan = true;
                // The main window toolbar buttons are updated only for scans started outside the
                // configuration test screen.
                if (GlobalVariablesModel.m_ScanFromViewMode != SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    MainWindowViewModel vm = WorkSpaceInstance.Instance.getMainWindowInstance();
                    vm.SetMainWindowButtonChecked(true, false, false, false);
                }
                GlobalVariablesModel.m_bIsScanning = true;
                // m_bIsScanCancelled is cleared so that a cancel from an earlier run does not make
                // BatchScanWorkerCompleted treat this run as cancelled.
                GlobalVariablesModel.m_bIsScanCancelled = false;

                // The batch folder counts as linked with the printer only when both flags are set;
                // for example, use batch folder true with link-up false gives false.
                GlobalVariablesModel.m_bIsScanBatchFolderUsingPrinter =
                    (GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder
                    && GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter);

                // A new job ID is created for each device scan and handed to the scan process; it
                // is logged with the profile name before and after the call.
                GlobalVariablesModel.m_strJobID = CommonFunc.CreateJobID(GlobalVariablesModel.ReadOnlySettings);
                LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0C001 {0}/{1}",
                    GlobalVariablesModel.m_strJobID,
                    GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO S0C001
                ScanChannel.BatchScan(GlobalVariablesModel.documentTypeBean, GlobalVariablesModel.m_strJobID);

                LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0C001 {0}/{1}",
                GlobalVariablesModel.m_strJobID,
                GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO E0C001

                // The background worker waits for the scan process callback and then runs
                // BatchScanWorkerCompleted; this method returns while the scan is still running.
                CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).
WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork),
    new RunWorkerCompletedEventHandler(BatchScanWorkerCompleted), true);

            }
            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // A fault from the scan process carries a PSCProcException detail that is shown
                // through the scan error formatter; both catch blocks undo the running state,
                // bring the window to the front and go back to the previous screen.
                bIsDoScan = false;
                m_bIsScanSuccess = false;
                AnimationVisibility = false;

                Utilities.Instance.SetDoScanHotKey();
                GlobalVariablesModel.m_bIsScanStopHotkey = false;
                GlobalVariablesModel.m_bIsScanning = false;

                Utilities.Instance.SetPSCWindowOnFocus();

                Utilities.Instance.ShowScanErrorMessage(fex.Detail, PROCESS_TYPE.SCAN);

                LoggerPSC.Default.Error(string.Format("Failed to BatchScan.ErrorMessage:{0}", fex.Message));

                NavigateScanViewer(false, false, false);
                return;
            }
            catch (Exception ex)
            {
                bIsDoScan = false;
                m_bIsScanSuccess = false;
                AnimationVisibility = false;

                Utilities.Instance.SetDoScanHotKey();
                GlobalVariablesModel.m_bIsScanStopHotkey = false;
                GlobalVariablesModel.m_bIsScanning = false;

                Utilities.Instance.SetPSCWindowOnFocus();

                string sErrorMessage = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToScan);
                Utilities.Instance.PSCMessageBox(sErrorMessage, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);

                LoggerPSC.Default.Error(string.Format("Failed to BatchScan.ErrorMessage:{0}", ex.Message));

                NavigateScanViewer(false, false, false);
                return;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
            }
        }

        /// <summary>
        /// BatchScan workercomplete process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));

            try
            {
                // Scanning flags are lowered at once, before the result is examined; the
                // batch-suspend branch below raises m_bIsScanning again while it keeps working.
                GlobalVariablesModel.m_bIsScanning = false;
                GlobalVariablesModel.m_bIsDoingBatchScan = false;

                // The worker result carries the scan process outcome; PSCProcEx holds its error,
                // if any, and is read by the checks below.
                CallBackArgument PSCEx =  e.Result as CallBackArgument;
                AnimationCancelVisibility = false;

                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BatchScanWorkerCompleted);
                    Worker.DoWork -= new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork);
                }

                // 前面移動
                try
                {
                    // Setting Topmost to true and straight back to false raises the main window
                    // above others without leaving it on top; it is skipped when the handle
                    // reports a minimized window, and any failure is only logged.
                    if (!Utilities.IsIconic((IntPtr)iHandle))
                    {
                        App.mainWin.Topmost = true;
                        App.mainWin.Topmost = false;
                    }

                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to check window Minimize.Error:{0}", ex.Message));
                }

                // For scans started from the scan list, the app is marked to exit afterwards when
                // the profile releases and closes after scanning, or when the command line asked
                // to exit.
                if (GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                {
                    if ((GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan && GlobalVariablesModel.documentTypeBean.m_bAfterScanClose)
                        || (GlobalVariablesModel.m_bCommandLineScan && GlobalVariablesModel.m_bCommandLineExit))
                    {
                        GlobalVariablesModel.m_bAfterScanExitApp = true;
                    }
                }


                // Some process error codes have dedicated messages; when one matches, it is shown
                // and the run ends as failed. Codes with no entry leave the message empty and fall
                // through to the generic handling below.
                if (PSCEx.PSCProcEx != null)
                {
                    string sErrorMessage = string.Empty;
                    switch (PSCEx.PSCProcEx.ErrorCode)
                    {
                        case 10030:
                            sErrorMessage = Strings.MsgNoShareFolderPath;
                            break;
                        case 10031:
                        case 10054:
                            sErrorMessage = Strings.Msg2DBarcodeUnreg;
                            break;
                        case 10032:
                            // The scanner-not-found text is built from the profile's scanner name,
                            // or from an empty name when no profile bean is set.
                            string configName = (GlobalVariablesModel.documentTypeBean != null) ? 
                                GlobalVariablesModel.documentTypeBean.m_strScannerName : string.Empty;
                            sErrorMessage = Utilities.Instance.GetScannerNotFoundMsg(configName, LicenseTypes.PSCPRO, false);
                            break;
                        case 10049:
                            sErrorMessage = Strings.MsgFolderNoAccess;
                            break;
                        default:
                            break;
                    }
                    if (sErrorMessage != string.Empty)
                    {
                        Utilities.Instance.PSCMessageBox(sErrorMessage, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                        bIsDoScan = false;
                        m_bIsScanSuccess = false;
                        AnimationVisibility = false;
                        Utilities.Instance.SetDoScanHotKey();
                        GlobalVariablesModel.m_bIsScanStopHotkey = false;
                        NavigateScanViewer();
                        LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
                        return;
                    }
                }


                //Scan success
                if ((PSCEx.PSCProcEx != null) && (!GlobalVariablesModel.m_bIsScanCancelled))
                {
                    // Remaining errors are shown through the generic formatter, except after a
                    // user cancel, where the error is suppressed.
                    Utilities.Instance.ShowScanErrorMessage(PSCEx.PSCProcEx, PROCESS_TYPE.SCAN);
                }

                // The page count decides the outcome: with no pages the run always ends as failed,
                // and a cancel that also left an error gets an informational cancel message
                // instead of an error.
                int nPageCount = ScanChannel.GetPageCount();
                if (nPageCount == 0)
                {
                    if ((PSCEx.PSCProcEx != null) && (GlobalVariablesModel.m_bIsScanCancelled))
                    {
                        Utilities.Instance.PSCMessageBox(Strings.MsgCancelScan, MESSAGE_TYPE.INFOMATION, System.Windows.MessageBoxButton.YesNo, null);
                    }

                    bIsDoScan = false;
                    m_bIsScanSuccess = false;
                    AnimationVisibility = false;
                    Utilities.Instance.SetDoScanHotKey();
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    NavigateScanViewer();
                    LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
                    return;
                }

                // A cancelled scan that still produced pages asks whether to discard them: Yes
                // marks the run failed, so NavigateScanViewer releases the pages, while No keeps
                // them as a success. Without a cancel, pages mean success.
                if (GlobalVariablesModel.m_bIsScanCancelled)
                {
                    MessageBoxResult result = Utilities.Instance.PSCMessageBox(Strings.MsgAskToCancelScanImage,
                        MESSAGE_TYPE.QUESTION, System.Windows.MessageBoxButton.YesNo, null);
                    if (System.Windows.MessageBoxResult.Yes == result)
                    {
                        m_bIsScanSuccess = false;
                    }
                    else
                    {
                        m_bIsScanSuccess = true;
                    }
                }
                else
                {
                    m_bIsScanSuccess = true;
                }

                // The in-progress flag and stop hotkey are reset here for both outcomes; the
                // batch-suspend branch below sets bIsDoScan again.
                bIsDoScan = false;
                Utilities.Instance.SetDoScanHotKey();
                GlobalVariablesModel.m_bIsScanStopHotkey = false;


                // The dialog kept by BatchScan is passed on only after a successful scan that used
                // a manually entered batch folder.
                if (m_bIsScanSuccess && bUseScanEditBatchFolder)
                {
                    WorkSpaceInstance.Instance.UpdateBatchProfile(ScanBatchEditDlg);
                }


                //Check use Batch Counter
                if (m_bIsScanSuccess)
                {
                    // The batch counter is advanced only when the batch name rules contain a
                    // batch-separator value; for example, a rule list with one such entry sets
                    // bUseExtBarcode, while rules without it, or no rules at all, leave the
                    // counter alone.
                    bool bUseExtBarcode = false;
                    bool bUseBatchRules = false;
                    List<BatchNameObject> list = CommonFunc.GetBatchNameRulesValues(GlobalVariablesModel.documentTypeBean.BatchNameSettings.BatchName, ref bUseBatchRules);
                    if (bUseBatchRules)
                    {
                        foreach (BatchNameObject obj in list)
                        {
                            BATCHNAME_TYPE type = obj.rulesType;
                            if ((BATCHNAME_TYPE.BATCH_SEPARATOR_VALUE == type))
                            {
                                bUseExtBarcode = true;
                            }
                        }
                    }
                    if (bUseExtBarcode)
                    {

                        LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0B009 {0}",
                            GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO S0B009
                        // With a storage server the counter comes from GetBatchCounter, otherwise
                        // from the local profile folder; -1 from either means the update failed,
                        // which is logged and leaves BatchStartValue unchanged.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            int counter = StorageProfileFunc.Instance.GetBatchCounter(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, true);
                            if (counter == -1)
                            {
                                LoggerPSC.Default.Info(string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}", "Update Batch Counter Error(Storage)"));
                            }
                            else
                            {
                                GlobalVariablesModel.documentTypeBean.BatchNameSettings.BatchStartValue = counter;
                            }
                        }
                        else
                        {
                            bool bCheckConnect = false;//no use
                            int nCounter = DocumentTypeBeanManager.Instance.UpdateBatchNameCounter(
                                GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName,
                                CommonFunc.GetProfileFolder(GlobalVariablesModel.settings,
                                        GlobalVariablesModel.ReadOnlySettings), bCheckConnect);
                            if (nCounter == -1)
                            {
                                LoggerPSC.Default.Info(string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}", "Update Batch Counter Error"));
                            }
                            else
                            {
                                GlobalVariablesModel.documentTypeBean.BatchNameSettings.BatchStartValue = nCounter;
                            }
                        }

                        LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0B009 {0}",
                            GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));//LOG_INFO E0B009
                    }

                }
                // DoBatchSuspend is asked only after a successful scan. When it reports true, the
                // run switches to batch separator suspend: the scanning state is turned back on
                // and another worker is started, so this method does not navigate in that case.
                if (m_bIsScanSuccess && ScanChannel.DoBatchSuspend())
                {
                    bIsDoScan = true;
                    GlobalVariablesModel.m_bIsScanning = true;
                    AnimationVisibility = true;


                    GlobalVariablesModel.m_pScanType = PROCESS_TYPE.BATCH_SEPARATOR_SUSPEND_RESUME;

                    string sBatchFolder = string.Empty;
                    // The manually entered batch folder is passed on only when this run used the
                    // batch folder step; otherwise an empty folder is passed.
                    if (m_bIsScanSuccess && bUseScanEditBatchFolder)
                    {
                        sBatchFolder = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder;
                    }
                    bool bConfigTest = GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMCONFIGTEST;
                    // The callback argument is replaced with an empty one before the next worker
                    // starts, so the suspend result does not carry over anything from the scan
                    // result just handled.
                    CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).SetCallBackArg(new CallBackArgument());



                    // With release after scan, the suspend also releases, quality check is
                    // requested unless the profile skips it, and completion goes to the release
                    // handler in WorkSpaceInstance; otherwise the suspend runs without release or
                    // quality check and completes in BatchSuspendScanWorkerCompleted.
                    if (GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan)
                    {
                        ScanChannel.BatchSuspend(sBatchFolder, bConfigTest,
                            WorkSpaceInstance.Instance.AutoReleaseCheckChangeJobState(),
                            !GlobalVariablesModel.documentTypeBean.m_bIsSkipQC);
                        CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).
                        WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_BatchSeparatorReleaseWork),
                            new RunWorkerCompletedEventHandler(WorkSpaceInstance.Instance.BatchReleaseScanWorkerCompleted));
                    }
                    else
                    {
                        ScanChannel.BatchSuspend(sBatchFolder, bConfigTest, false, false);
                        CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).
            WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_BatchSeparatorSuspendWork),
                new RunWorkerCompletedEventHandler(BatchSuspendScanWorkerCompleted));
                    }

                }
                else
                {

                    // Without batch suspend the batch name is built and capped at 256 characters
                    // before being stored as the job name; for example, a 300-character name keeps
                    // its first 256.
                    string sBatchName = CommonFunc.CreateBatchName(GlobalVariablesModel.documentTypeBean, false);
                    if (sBatchName.Length > 256)
                    {
                        sBatchName = sBatchName.Substring(0, 256);
                    }
                    GlobalVariablesModel.suspendJobBean.m_JobName = sBatchName;

                    // The full page viewer replaces the browse view only when pages were not
                    // displayed during scanning, the edition is not Pro, and the profile has any
                    // field settings; all three must hold.
                    bool bBanner = ((!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages) &&
                        (!GlobalVariablesModel.IsPSCProVersion()) &&
                        (GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings()));

                    // A command-line scan that should exit and does not release afterwards
                    // suspends the job here: on success the job goes through ScanSuspendBatch and
                    // the viewer opens only when that reports no error, and on failure the
                    // application shuts down.
                    if (GlobalVariablesModel.m_bCommandLineScan
                        && GlobalVariablesModel.m_bCommandLineExit
                        && (!GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan))
                    {
                        if (m_bIsScanSuccess)
                        {
                            // A job ID is created when none exists, so the suspend and its log
                            // lines have one.
                            if (string.IsNullOrEmpty(GlobalVariablesModel.m_strJobID))
                            {
                                GlobalVariablesModel.m_strJobID = CommonFunc.CreateJobID(GlobalVariablesModel.ReadOnlySettings);
                            }

                            LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0F001 {0}",
                                 GlobalVariablesModel.m_strJobID));//LOG_INFO S0F001

                            bool bError = WorkSpaceInstance.Instance.ScanSuspendBatch(PROCESS_TYPE.JOB_SUSPEND, null, false,
                SuspendJobBean.DISPLAY_MODE.BROWSE, SuspendJobBean.FILTER_MODE.FILTEROFF, true);

                            LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0F001 {0}",
                                GlobalVariablesModel.m_strJobID));//LOG_INFO E0F001

                            if (!bError)
                            {
                                NavigateScanViewer(true, true, bBanner);
                            }
                        }
                        else
                        {
                            System.Windows.Application.Current.Shutdown();
                        }
                    }
                    else
                    {
                        // All other cases open the next screen directly, going forward or back
                        // according to m_bIsScanSuccess.
                        NavigateScanViewer(true, true, bBanner);
                    }
                    
                }
            }

            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // Exceptions here clear the running state and are reported or logged, but no
                // navigation happens, so the current screen stays up.
                bIsDoScan = false;
                AnimationVisibility = false;
                GlobalVariablesModel.m_bIsScanning = false;
                Utilities.Instance.ShowScanErrorMessage(fex.Detail, PROCESS_TYPE.SCAN);
                LoggerPSC.Default.Error(string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}", fex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                bIsDoScan = false;
                AnimationVisibility = false;
                GlobalVariablesModel.m_bIsScanning = false;
                LoggerPSC.Default.Error(string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }

        /// <summary>
        /// Suspend Batch Scan back process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchSuspendScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                CallBackArgument PSCEx = e.Result as CallBackArgument;
                // Suspend errors with a dedicated message show that message, all others go to the
                // generic formatter for the suspend process; either way the run ends as failed and
                // goes back to the previous screen.
                if (PSCEx.PSCProcEx != null)
                {
                    string sErrorMessage = string.Empty;

                    if (10040 == PSCEx.PSCProcEx.ErrorCode)
                    {
                        sErrorMessage = Strings.MsgBackupError;
                    }

                    if ((10042 == PSCEx.PSCProcEx.ErrorCode) ||
                        (10041 == PSCEx.PSCProcEx.ErrorCode))
                    {
                        sErrorMessage = Strings.MsgFolderNoAccess;
                    }

                    if (!string.IsNullOrEmpty(sErrorMessage))
                    {
                        Utilities.Instance.PSCMessageBox(sErrorMessage, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(PSCEx.PSCProcEx, PROCESS_TYPE.JOB_SUSPEND);
                    }

                    bIsDoScan = false;
                    m_bIsScanSuccess = false;
                    AnimationVisibility = false;

                    Utilities.Instance.SetDoScanHotKey();
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    NavigateScanViewer();
                }
                else
                {
                    // On success the suspend produced separated jobs; their ID list is stored
                    // globally and the first job's ID, read from the callback data under
                    // FirstJobID, becomes the current job ID.
                    GlobalVariablesModel.m_batchSepJobIDList = PSCEx.batchSuspendJobIDList;
                    GlobalVariablesModel.m_strJobID = PSCEx.DataDictionary[GENERIC_DATA_KEY.FirstJobID.ToString()].Object.ToString();

                    // Settings are refreshed for the scan process before review, and the callback
                    // argument is emptied so the review result starts clean.
                    App.UpdateSettings(PROC_KEY.SCAN);
                    CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).SetCallBackArg(new CallBackArgument());
                    LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0D007 {0}",
                         GlobalVariablesModel.m_strJobID));//LOG_INFO S0D007
                    // Review of the first job runs in the scan process; its result arrives in
                    // ReviewWorker_Completed through the callback worker.
                    ScanChannel.Review(GlobalVariablesModel.m_strJobID);
                    LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0D007 {0}",
                         GlobalVariablesModel.m_strJobID));//LOG_INFO E0D007

                    CommunicationTool.Instance.GetProc(PROC_KEY.SCAN, true).
WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork),
    new RunWorkerCompletedEventHandler(ReviewWorker_Completed), false);
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // Failures while starting review are shown and logged; no navigation happens here.
                Utilities.Instance.ShowScanErrorMessage(fex.Detail, PROCESS_TYPE.JOB_SUSPEND);
                LoggerPSC.Default.Error(string.Format("Failed to BatchSuspendScanWorkerCompleted.ErrorCode:{0}", fex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BatchSuspendScanWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }

        /// <summary>
        ///　Review finish batch  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReviewWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                bool bSuccess = false;
                // The review result carries either an error, mapped to a dedicated message where
                // one exists, or the reviewed profile and suspended job data.
                CallBackArgument callBackArg = e.Result as CallBackArgument;
                PSCProcException pscEx = callBackArg.PSCProcEx;
                if (pscEx != null)
                {
                    string sErrorMessage = null;
                    switch (pscEx.ErrorCode)
                    {
                        case 10048:
                            sErrorMessage = Strings.MsgReleaseFolderDiskFull;
                            break;
                        case 10043:
                            sErrorMessage = Strings.MsgNoShareFolderPath;
                            break;
                        case 10044:
                            sErrorMessage = Strings.MsgFailedToRestoreJobInfoFile;
                            break;
                        case 10045:
                            sErrorMessage = Strings.MsgFailedToLoadProfile;
                            break;
                        case 10046:
                            sErrorMessage = Strings.MsgFailedToRestoreProfile;
                            break;
                        case 10047:
                            sErrorMessage = Strings.MsgFailedToRestoreJobInfoFile;
                            break;
                    }

                    if (!string.IsNullOrEmpty(sErrorMessage))
                    {
                        Utilities.Instance.PSCMessageBox(sErrorMessage, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(pscEx, PROCESS_TYPE.REVIEW);
                    }

                    // A review error ends the run as failed and goes back to the previous screen.
                    bIsDoScan = false;
                    m_bIsScanSuccess = false;
                    AnimationVisibility = false;

                    Utilities.Instance.SetDoScanHotKey();
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    NavigateScanViewer();
                    LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
                    return;
                }

                // The current profile and suspend job bean are replaced by the reviewed ones, and
                // the job ID set by the suspend step is written into the suspend job bean.
                GlobalVariablesModel.documentTypeBean = callBackArg.DataDictionary[GENERIC_DATA_KEY.DOCUMENT_TYPE_BEAN.ToString()].Object as DocumentTypeBean;
                GlobalVariablesModel.suspendJobBean = callBackArg.DataDictionary[GENERIC_DATA_KEY.SUSPEND_JOB_INFO.ToString()].Object as SuspendJobBean;
                GlobalVariablesModel.suspendJobBean.m_JobID = GlobalVariablesModel.m_strJobID;

                bSuccess = true;

                // The command-line exit rule from BatchScanWorkerCompleted applies here too, but
                // navigation below runs regardless of what ScanSuspendBatch returns.
                if (GlobalVariablesModel.m_bCommandLineScan
                        && GlobalVariablesModel.m_bCommandLineExit
                        && (!GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan))
                {
                    if (m_bIsScanSuccess)
                    {
                        if (string.IsNullOrEmpty(GlobalVariablesModel.m_strJobID))
                        {
                            GlobalVariablesModel.m_strJobID = CommonFunc.CreateJobID(GlobalVariablesModel.ReadOnlySettings);
                        }
                        LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs S0F001 {0}",
                             GlobalVariablesModel.m_strJobID));//LOG_INFO S0F001

                        WorkSpaceInstance.Instance.ScanSuspendBatch(PROCESS_TYPE.JOB_SUSPEND, null, false,
                SuspendJobBean.DISPLAY_MODE.BROWSE, SuspendJobBean.FILTER_MODE.FILTEROFF, true);

                        LoggerPSC.Default.Info(string.Format("ScanDocItemViewModel.cs E0F001 {0}",
                            GlobalVariablesModel.m_strJobID));//LOG_INFO E0F001
                    }
                    else
                    {
                        System.Windows.Application.Current.Shutdown();
                    }
                }

                if (bSuccess)
                {
                    // The batch separator job number starts at -1 and becomes 1 when the fifth
                    // character from the end of the job ID is an underscore; for example, in
                    // ABC_0001 (length 8) the character at index 3 is an underscore, so the number
                    // is 1.
                    GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                    GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;

                    if (GlobalVariablesModel.m_strJobID.Substring(GlobalVariablesModel.m_strJobID.Length - 5, 1).Equals("_"))
                    {
                        GlobalVariablesModel.m_iBatchSepJobIDNo = 1;
                    }
                    // m_bIsScanSuccess is still true from BatchScanWorkerCompleted, so
                    // NavigateScanViewer goes forward to the viewer; bCreateJobID is passed false
                    // and the other arguments keep their defaults.
                    NavigateScanViewer(false);
                }
                else
                {
                    NavigateScanViewer();
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReviewWorker_Completed.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }

        /// <summary>
        /// Move to the intended screen
        /// </summary>
        private void NavigateScanViewer(bool bCreateJobID = true, bool hasBatchScanComplete = true, bool bNavigateToFullPage = false)
        {
            MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", method));
            try
            {
                //Go to the review function completion screen 
                if (GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    // The screen to return to is recorded first: the configuration test view model
                    // for test scans, the scan list view model otherwise.
                    WorkSpaceInstance.Instance.setOldInstance(configTestSettingViewModel);
                }
                else
                {
                    WorkSpaceInstance.Instance.setOldInstance(listViewModel);
                }

                if (m_bIsScanSuccess)
                {
                    if (GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan)
                    {
                        // With release after scan, a ScanBrowseViewModel is constructed in release
                        // mode without display pages, and this method does not add it to the
                        // workspace.
                        ScanBrowseViewModel ScanDocBrowsing = new ScanBrowseViewModel(true, false);
                    }
                    else
                    {
                        if (bNavigateToFullPage)
                        {
                            WorkSpaceInstance.Instance.NavigateFullPageViewer();
                        }
                        else
                        {
                            ScanBrowseViewModel ScanDocBrowsing = new ScanBrowseViewModel(
                                GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan,
                                GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages);
                            ObservableCollection<WorkspaceViewModel> activeWorkspace = WorkSpaceInstance.Instance.getInstance();

                            // The workspace collection is emptied and the main window's input
                            // bindings cleared before the browse view is added and made the active
                            // workspace.
                            activeWorkspace.Clear();
                            System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                            activeWorkspace.Add(ScanDocBrowsing);

                            WorkspaceViewModel vw = new WorkspaceViewModel();
                            vw.SetActiveWorkspace(ScanDocBrowsing);

                            ScanDocBrowsing = null;
                        }

                        try
                        {
                            // The minimized check uses the main window's current handle; any
                            // failure while checking or flashing is logged and ignored.
                            IntPtr iHandle = new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;

                            if (Utilities.IsIconic((IntPtr)iHandle))
                            {
                                // タスクバーのアイコンを点滅させる
                                Utilities.FlashWindow(iHandle, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to check window Minimize or Add blink.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    //Connection to the server is, to produce canceled when returning from the scan
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer &&
                        GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                    {
                        // A failed scan from the scan list in server mode cancels the edit action
                        // held on the storage server for this profile.
                        StorageProfileFunc.Instance.CancelEditAction(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, true);
                    }

                    try
                    {
                        //Release Task Duty Return process in BG
                        int nPageCount = ScanChannel.GetPageCount();
                        // Pages left in the scan process are released in the background; release
                        // faults are shown to the user, other errors only logged.
                        if (nPageCount > 0)
                        {
                            WorkSpaceInstance.Instance.ReleasePage(false, true);
                        }
                    }
                    catch (System.ServiceModel.FaultException<PSCProcException> fex)
                    {
                        Utilities.Instance.ShowScanErrorMessage(fex.Detail, PROCESS_TYPE.RELEASE);
                        LoggerPSC.Default.Error(string.Format("Failed to NavigateScanViewer.ErrorCode:{0}", fex.Detail.ErrorCode));
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Debug(string.Format("Failed to NavigateScanViewer. Message:{0}",
                                            ex.Message));
                    }

                    // On a failed result the Temp subfolder of the job share folder is cleared.
                    string strTempPath = Path.Combine(GlobalVariablesModel.GetJobShareFolder(), "Temp");
                    Utilities.Instance.ClearTempFolder(strTempPath);

                    bool bAutoShutDown = false;
                    //Switch ScanDocListViewModel
                    //When batch Scan setting in ScanDocList
                    if (GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                    {
                        // Auto shutdown uses the same rule as the exit flag in
                        // BatchScanWorkerCompleted; when it fires, no screen is rebuilt.
                        if ((GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan && GlobalVariablesModel.documentTypeBean.m_bAfterScanClose)
                        || (GlobalVariablesModel.m_bCommandLineScan && GlobalVariablesModel.m_bCommandLineExit))
                        {
                            WorkSpaceInstance.Instance.AutoShutDown();
                            bAutoShutDown = true;
                        }
                    }
                    if (!bAutoShutDown)
                    {
                        // Test scans return to the scan front view; scans from the list reset the
                        // command-line flags and put a fresh ScanDocListViewModel into the emptied
                        // workspace.
                        if (GlobalVariablesModel.m_ScanFromViewMode == SCANFROMVIEW_MODE.FROMCONFIGTEST)
                        {
                            //From ConfigTest go to top scan view
                            WorkSpaceInstance.Instance.NavigateScanFromtView(false, false, false);
                        }
                        else
                        {
                            Utilities.Instance.ResetCommandLineFlags();

                            ScanDocListViewModel ScanDocList = new ScanDocListViewModel();
                            ObservableCollection<WorkspaceViewModel> activeWorkspace = WorkSpaceInstance.Instance.getInstance();

                            activeWorkspace.Clear();
                            System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                            activeWorkspace.Add(ScanDocList);

                            WorkspaceViewModel vw = new WorkspaceViewModel();
                            vw.SetActiveWorkspace(ScanDocList);

                            ScanDocList = null;
                        }


                        try
                        {
                            IntPtr iHandle = new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;

                            if (Utilities.IsIconic((IntPtr)iHandle))
                            {
                                // タスクバーのアイコンを点滅させる
                                Utilities.FlashWindow(iHandle, true);
                            }
                        }
                        catch (Exception ex)
                        {

                            LoggerPSC.Default.Error(string.Format("Failed to check window Minimize or Add blink.Error:{0}", ex.Message));
                        }
                    }
                }
                // The scanning flag always ends cleared, but m_bIsDoingBatchScan stays set in
                // display-pages mode, where BatchScan only opened the viewer.
                GlobalVariablesModel.m_bIsScanning = false;
                if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
                {
                    GlobalVariablesModel.m_bIsDoingBatchScan = false;
                }

            }
            catch (Exception ex)
            {
                // Any exception clears both scanning flags and is logged without showing a
                // message.
                GlobalVariablesModel.m_bIsScanning = false;
                GlobalVariablesModel.m_bIsDoingBatchScan = false;

                LoggerPSC.Default.Error(string.Format("Failed to NavigateScanViewer.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", method));
        }
    }
}
