/*
 * Drives the list of document profiles offered for batch scanning. It builds one item view model
 * per profile from the global settings list and keeps the selected row in step with a static index
 * and a current profile name. It also renders a summary panel for the selected profile and starts
 * a batch scan when an item is chosen. Choosing an item (Selected, then InnerSelected) either
 * loads the profile locally and calls BatchScan, or, with a server, checks locks, downloads the
 * scanner profile and then the document profile through two chained completion handlers before
 * scanning. Failures on that path go through RevertAfterEx, which re-enables the controls and
 * clears the selection, while SortDocList reorders the global list, rebuilds the items through
 * SetVM and restores the selection, including the automatic command-line selection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Every bindable property below raises its change notification through OnPropertyChanged,
    /// which is not declared in this class and so comes from WorkspaceViewModel.
    /// </summary>
    public class ScanDocListViewModel : WorkspaceViewModel
    {
        #region constructor
        /// <summary>
        /// Leaves the view and itemViewModel null, which is why the SelectedIndex setter and
        /// RenderSummaryInfo check itemViewModel for null before indexing it.
        /// </summary>
        public ScanDocListViewModel()
        {
        }

        ~ScanDocListViewModel()
        {
        }

        /// <summary>
        /// Only creates an empty itemViewModel and leaves it empty; SetVM, called from SortDocList,
        /// fills it. Any exception is logged and swallowed, so construction always completes,
        /// possibly with only part of this setup done.
        /// </summary>
        public ScanDocListViewModel(ScanDocListView _view)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Goes through the view property setter, so the view is held only by a weak
                // reference.
                this.view = _view;
                // Both modes are set to the scan-list value so that code reading them later treats
                // this list as the origin of scans and configuration.
                GlobalVariablesModel.m_ScanFromViewMode = Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST;
                GlobalVariablesModel.m_ConfigDocFromView = Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST;

                // Clears any suspended job state each time the list is opened.
                GlobalVariablesModel.suspendJobBean.m_JobState = SuspendJobBean.JOB_STATE.NONE;

                var currentMwvm = WorkSpaceInstance.Instance.getMainWindowInstance();
                // Checks the first of the four main-window buttons and unchecks the other three.
                currentMwvm.SetMainWindowButtonChecked(true, false, false, false);

                //AfterScan is used for command line, after scanning workspace and program shut down. You will not see to scanlist view
                if (GlobalVariablesModel.m_bAfterScanExitApp)
                {
                    // No scan hotkey should fire while the application is waiting to exit after
                    // its scan, so the hotkey is dropped before the window is locked.
                    Utilities.Instance.UnregisterScanHotKey();
                    Utilities.Instance.SetMainWindowButtonEnabled(false);
                    Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                    // Raises the event-block flag that the view binds to; it stays raised until
                    // RevertAfterEx or an interactive SortDocList clears it.
                    EventBlockListVisibility = true;
                }
                else if (GlobalVariablesModel.m_iScanListIndex >= 0)
                {
                    Utilities.Instance.SetMainWindowButtonEnabled(false);
                    Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                }
                else
                {
                    // Interactive case: the main buttons and all six menu entries are enabled and
                    // the block flag is cleared.
                    Utilities.Instance.SetMainWindowButtonEnabled(true);
                    Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
                    EventBlockListVisibility = false;
                }

                // The pending profile's file name is captured before the list is refreshed because
                // UpdateDocumentProfileList may reorder it. The index is then found again by name,
                // for example index 2 holding "B.xml" becomes 0 if "B.xml" moves to the front.
                string strCurrentScanProfile = string.Empty;
                if (GlobalVariablesModel.m_iScanListIndex >= 0)
                {
                    strCurrentScanProfile = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strDocumentXmlFileName;
                }

                //Should get the sort information and update the list
                Utilities.Instance.UpdateDocumentProfileList(false);

                // If no profile with the captured name is found, m_iScanListIndex keeps its old
                // value.
                if (GlobalVariablesModel.m_iScanListIndex >= 0)
                {
                    //To check the index in new list if same to original list
                    for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; ++i)
                    {
                        if (GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName == strCurrentScanProfile)
                        {
                            GlobalVariablesModel.m_iScanListIndex = i;
                            break;
                        }
                    }
                }

                // The collection is created even when there are no profiles, so later code can
                // test Count instead of null.
                itemViewModel = new ObservableCollection<ScanDocItemViewModel>();

                // Do not add profile when the document list is empty.
                if (GlobalVariablesModel.settings == null || GlobalVariablesModel.settings.DocumentProfileList == null || GlobalVariablesModel.settings.DocumentProfileList.Count <= 0)
                {
                    DocumentProfileNotExist = true;
                    if (view != null)
                    {
                        view.informationListGrid.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }

                if (GlobalVariablesModel.settings.m_bShowSummaryForView)
                {
                    // A stored list width too wide for the current window is reset to 512. For
                    // example, with an 800-pixel window the limit is 800 - 59 = 741, so a stored
                    // 760 becomes 512.
                    if (GlobalVariablesModel.settings.m_dDocListWidth > App.mainWin.RenderSize.Width - 29d - 30d)
                    {
                        GlobalVariablesModel.settings.m_dDocListWidth = 512d;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocListViewModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region properties
        /// <summary>
        /// Get the service channel
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
               return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).GetScanChannel();
            }
        }

        /// <summary>
        /// Get the service channel
        /// </summary>
        private IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                // Resolves the document-type channel on every access, so each GetDocumentTypeBean
                // call below asks CommunicationTool for it again instead of using a cached
                // channel.
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).GetDocumentTypeBeanChannel();
            }
        }

        /// <summary>
        /// One-shot flag set by SortDocList so that the next SelectedIndex assignment renders the
        /// summary even when the index is unchanged; the setter clears it after rendering.
        /// </summary>
        private bool m_bRenderSummary;
        /// <summary>
        /// View Model list
        /// </summary>
        public ObservableCollection<ScanDocItemViewModel> itemViewModel { get; set; }

         /// <summary>
        /// Seelcted document index
        /// </summary>
        public static int SelectedDocIndex { get; set; }
        
        private bool styleChange;
        public bool IsStyleChange 
        {
            get
            {
                return styleChange;
            }
            set
            {
                styleChange = value;
                OnPropertyChanged("IsStyleChange");
            }
        }

        /// <summary>
        /// Flag of SortByDataGrid Enabled status
        /// </summary>
        private bool _isSortByDataGridEnabled = true;
        /// <summary>
        /// Turned off while a scan is being started in InnerSelected and turned back on by
        /// RevertAfterEx.
        /// </summary>
        public bool IsSortByDataGridEnabled
        {
            get
            {
                return _isSortByDataGridEnabled;
            }
            set
            {
                _isSortByDataGridEnabled = value;
                OnPropertyChanged("IsSortByDataGridEnabled");
            }
        }

        /// <summary>
        ///Flag of SortByComboBox Enabled status
        /// </summary>
        private bool _isSortByComboBoxEnabled = true;
        public bool IsSortByComboBoxEnabled
        {
            get
            {
                return _isSortByComboBoxEnabled;
            }
            set
            {
                _isSortByComboBoxEnabled = value;
                OnPropertyChanged("IsSortByComboBoxEnabled");
            }
        }

        /// <summary>
        /// Starts hidden; the mouse-enter and mouse-leave handlers below toggle it between Visible
        /// and Hidden.
        /// </summary>
        private Visibility _sortByVisbility = Visibility.Hidden;
        public Visibility SortByVisbility
        {
            get
            {
                return _sortByVisbility;
            }
            set
            {
                _sortByVisbility = value;
                OnPropertyChanged("SortByVisbility");
            }
        }

        private bool _eventBlockListVisibility = false;
        /// <summary>
        /// Set when the application will exit after scanning, and cleared on interactive entry, in
        /// interactive SortDocList and by RevertAfterEx.
        /// </summary>
        public bool EventBlockListVisibility
        {
            get
            {
                return _eventBlockListVisibility;
            }
            set
            {
                _eventBlockListVisibility = value;
                OnPropertyChanged("EventBlockListVisibility");
            }
        }
        
        /// <summary>
        /// A weak reference to the window that will render our IPView object.
        /// </summary>
        private WeakReference _viewHolder;

        /// <summary>
        /// The view our view model.
        /// This property keeps track of the view that corresponds to this view model
        /// and is used during garbage collection.
        /// </summary>
        public ScanDocListView view
        {
            // Returns null when no view was given and also when the weakly held view has been
            // collected, so every caller has to handle null.
            get
            {
                if (this._viewHolder == null || !this._viewHolder.IsAlive)
                {
                    return null;
                }

                return this._viewHolder.Target as ScanDocListView;
            }
            set
            {
                // Assigning null drops the reference outright instead of wrapping null in a
                // WeakReference.
                if (value == null)
                {
                    this._viewHolder = null;
                }
                else
                {
                    this._viewHolder = new WeakReference(value);
                }
            }
        }

        private int _selectedIndex;
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }

            // Setting the index can clear a warning icon, update CurrentProfile and the global
            // selected file name, and trigger a summary render. Exceptions are logged and
            // swallowed, and the notification is raised even when nothing changed.
            set
            {
                try
                {
                    // The backing field always takes the value, even when it is negative or past
                    // the end of the list.
                    _selectedIndex = value;

                    bool isSelectedIndexChane = false;
                    if (_selectedIndex >= 0)
                    {
                        // When the new row names a different profile than CurrentProfile, the
                        // warning icon is hidden on the previous profile's row. That row is
                        // located by file name, not by index, so the right row is found even after
                        // the list has been re-sorted.
                        if (itemViewModel != null && value < itemViewModel.Count && !CurrentProfile.Equals(itemViewModel[value].strDocumentXmlFileName))
                        {
                            int indexOld = -1;
                            for (int i = 0; i < itemViewModel.Count; i++)
                            {
                                if (CurrentProfile == itemViewModel[i].strDocumentXmlFileName)
                                {
                                    indexOld = i;
                                    break;
                                }
                            }
                            if (indexOld >= 0)
                            {
                                itemViewModel[indexOld].ProfileWarningVisbility = false;
                            }
                        }

                        // A change is only detected against the static SelectedDocIndex. For
                        // example, with the static index at 1, setting 3 updates it, sets
                        // CurrentProfile to row 3's file and renders; setting 3 again renders only
                        // if m_bRenderSummary is set.
                        if (ScanDocListViewModel.SelectedDocIndex != _selectedIndex)
                        {
                            isSelectedIndexChane = true;

                            //Added just for update content
                            ScanDocListViewModel.SelectedDocIndex = _selectedIndex;

                            if (itemViewModel != null && ScanDocListViewModel.SelectedDocIndex < itemViewModel.Count)
                            {
                                CurrentProfile = itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName;
                            }

                        }

                        if (itemViewModel != null && ScanDocListViewModel.SelectedDocIndex < itemViewModel.Count)
                        {
                            // The global selected file name is refreshed on every in-range
                            // assignment; SortDocList uses it to reselect the same profile after
                            // sorting.
                            GlobalVariablesModel.m_strSelectedDocumentXmlFileName = itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName;
                        }
                    }

                    // A negative index leaves the static index untouched, so a render forced by
                    // m_bRenderSummary then uses the previously selected row.
                    if (isSelectedIndexChane || m_bRenderSummary)
                    {
                        m_bRenderSummary = false;
                        // Render woring area
                        RenderSummaryInfo();
                    }

                    OnPropertyChanged("SelectedIndex");
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to SelectedIndex.{0}", ex.Message));
                }
            }
        }

        private string currentProfile = string.Empty;
        /// <summary>
        /// it is used to keep track of currently selected ConfigDocInfoSummary.
        /// </summary>
        public string CurrentProfile
        {
            get
            {
                return currentProfile;
            }
            set
            {
                currentProfile = value;
            }
        }

        public bool _DocumentProfileNotExist = false;

        /// <summary>
        /// Set when no profiles exist, both at construction and when SortDocList rebuilds an empty
        /// list; nothing in this class sets it back to false.
        /// </summary>
        public bool DocumentProfileNotExist
        {
            get
            {
                return _DocumentProfileNotExist;
            }
            set
            {
                _DocumentProfileNotExist = value;
                OnPropertyChanged("DocumentProfileNotExist");
            }
        }

        /// <summary>
        /// The item whose scan is being started. InnerSelected sets it, RevertAfterEx clears it,
        /// and the download completion handlers read it, so it must stay set until the server chain
        /// reaches BatchScan.
        /// </summary>
        private ScanDocItemViewModel _selected;
        /// <summary>
        /// This property get or set the model which is selected
        /// </summary>
        public ScanDocItemViewModel Selected
        {
            get
            {
                return inner_Selected;
            }
            // Assignment is routed through inner_Selected, where InnerSelected does the real work.
            set
            {
                inner_Selected = value;
            }
        }

        private ScanDocItemViewModel inner_Selected
        {
            get
            {
                return _selected;
            }
            // InnerSelected raises "Selected" only when it accepts the value. The raise here is
            // unconditional, so bindings re-read even when a null or repeated value was ignored
            // and _selected kept the old item.
            set
            {
                InnerSelected(value);
                OnPropertyChanged("Selected");
            }
        }

        public FlowDirection FlowDirec
        {
            get
            {
                // The Arabic style flag switches the list to right-to-left layout; otherwise it is
                // left-to-right.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return System.Windows.FlowDirection.RightToLeft;
                }
                return System.Windows.FlowDirection.LeftToRight;
            }
        }
        #endregion

        #region summary render and show business logics

        /// <summary>
        /// Chooses which stored width GridSizeInstance returns and updates; only
        /// RefreshDoclistAndSummary changes it.
        /// </summary>
        private bool IsCkbShowSummuryChecked = false;

        /// <summary>
        /// Records the checkbox state first, so the ScanDoclistGridLength getter, re-read after the
        /// notification, computes the width for the new state.
        /// </summary>
        public void RefreshDoclistAndSummary(bool ShowSummuryChecked = false)
        {
            IsCkbShowSummuryChecked = ShowSummuryChecked;
            OnPropertyChanged("ScanDoclistGridLength");
            OnPropertyChanged("ShowSummary");
            OnPropertyChanged("SummaryVisibility");
        }

        public bool ShowSummary
        {

            get
            {
                return GlobalVariablesModel.settings.m_bShowSummaryForView;
            }
            // SummaryVisibility depends on this setting, so both notifications are raised.
            set
            {
                GlobalVariablesModel.settings.m_bShowSummaryForView = value;
                OnPropertyChanged("ShowSummary");
                OnPropertyChanged("SummaryVisibility");
            }
        }

        public Visibility SummaryVisibility
        {
            get
            {
                // Collapsed when the summary panel has no child yet, when the profile list is
                // empty, or when summaries are turned off; visible only when all three checks
                // pass.
                if (view != null)
                {
                    if (view.DocListInforMation.Children != null && view.DocListInforMation.Children.Count == 0)
                    {
                        return Visibility.Collapsed;
                    }
                }
                if (GlobalVariablesModel.settings.DocumentProfileList != null && GlobalVariablesModel.settings.DocumentProfileList.Count == 0)
                {
                    return Visibility.Collapsed;
                }
                if (!GlobalVariablesModel.settings.m_bShowSummaryForView)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
            // The assigned value is discarded; the setter only asks bindings to evaluate the
            // getter again.
            set 
            {
                OnPropertyChanged("SummaryVisibility");
            }
        }

        public GridLength _scanDoclistGridLength;

        public GridLength ScanDoclistGridLength
        {
            // Recomputed on every read from GridSizeInstance for the current checkbox state,
            // overwriting whatever the setter stored; for example, 400 gives a 400-pixel
            // GridLength.
            get
            {
                _scanDoclistGridLength = new GridLength(GridSizeInstance.GetDocListViewGridWidth(IsCkbShowSummuryChecked));

                return _scanDoclistGridLength;
            }
            // Stores the width under the current checkbox state, so the summary-shown and
            // summary-hidden layouts keep separate widths.
            set 
            {
                _scanDoclistGridLength = value;
                GridSizeInstance.SetDocListViewGridWidth(_scanDoclistGridLength.Value, IsCkbShowSummuryChecked);
                OnPropertyChanged("ScanDoclistGridLength");
                OnPropertyChanged("ShowSummary");
            }
        }
        #endregion

        #region Command
        private RelayCommand _Command;

        /// <summary>
        /// New creation click
        /// </summary>
        public ICommand MakeNewDocCommand
        {
            // Builds a new RelayCommand on every read and keeps the latest one in _Command;
            // executing it calls MakeNewDoc.
            get
            {
                _Command = new RelayCommand(param => this.MakeNewDoc(), null);
                return _Command;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Works on the row at the static SelectedDocIndex and does nothing when that index is
        /// negative or outside itemViewModel. With a server it downloads the profile asynchronously
        /// and renders in Worker_DownloadProfileComplete; locally it renders at once.
        /// </summary>
        public void RenderSummaryInfo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (ScanDocListViewModel.SelectedDocIndex >= 0 && itemViewModel != null && ScanDocListViewModel.SelectedDocIndex < itemViewModel.Count)
                {
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        TransmissionObject transmitObj = new TransmissionObject();

                        // Not Download all file to local for white list
                        transmitObj.DoNotDownloadAllFile = true;
                        // DoNotDownloadAllFile limits the download to what the profile needs; the
                        // render happens later, on the completion callback.
                        TransmissionFunc.Instance.DownloadProfile(itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName, CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), StorageProfileFunc.GetUserID(), Worker_DownloadProfileComplete, transmitObj);
                    }
                    else
                    {
                        RefreshSummary(itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to renderSummaryInfo.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Download profile complete event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Worker_DownloadProfileComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                TransmissionObject transObject = e.Result as TransmissionObject;
                if (transObject != null && transObject.Authorization != null && 
                    transObject.Authorization.DocumentTypeProfileXmlName == itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName)
                {
                    RefreshSummary(itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName);
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocListViewModel.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocListViewModel.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Clears the panel and hides the grid before loading, so a failed load leaves an empty
        /// panel and SummaryVisibility then reports Collapsed.
        /// </summary>
        private void RefreshSummary(string xmlFileName)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    if (view.DocListInforMation.Children != null)
                    {
                        view.DocListInforMation.Children.Clear();
                        view.informationListGrid.Visibility = System.Windows.Visibility.Collapsed;
                    }

                    // Passed by reference, so GetDocumentTypeBean can replace this starting TWAIN
                    // value before it reaches the summary view.
                    DocumentTypeBean.DRIVER_TYPE driverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;

                    LoggerPSC.Default.Info(string.Format("ScanDocListViewModel.cs S0A004 {0}", xmlFileName));
                    // The third argument is true here and false in the scan paths; the bean is
                    // kept only for this summary view, not stored globally.
                    DocumentTypeBean dtb = DocumentBeanChannel.GetDocumentTypeBean(xmlFileName, GlobalVariablesModel.settings, true, ref driverType);
                    LoggerPSC.Default.Info(string.Format("ScanDocListViewModel.cs E0A004 {0}", xmlFileName));
                    ConfigDocInfoSummaryView indexView = new ConfigDocInfoSummaryView(dtb, driverType);

                    if (view != null)
                    {
                        if (view.DocListInforMation.Children != null)
                        {
                            view.DocListInforMation.Children.Add(indexView);
                            // The grid is shown only if summaries are enabled, even though the
                            // view has been added.
                            view.informationListGrid.Visibility = GlobalVariablesModel.settings.m_bShowSummaryForView ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        }
                    }

                   if (App.mainWin != null)
                   {
                        // The warning icon update is queued at Input priority to run after the
                        // summary view is built. It reads SelectedDocIndex when it runs, not when
                        // it was queued.
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                        {
                            if (indexView != null && indexView.VM != null)
                            {
                                if (itemViewModel != null && itemViewModel.Count > 0 && ScanDocListViewModel.SelectedDocIndex < itemViewModel.Count)
                                {
                                    if (indexView.VM.bWarnningFlag)
                                    {
                                        itemViewModel[ScanDocListViewModel.SelectedDocIndex].ProfileWarningVisbility = true;
                                    }
                                    else
                                    {
                                        itemViewModel[ScanDocListViewModel.SelectedDocIndex].ProfileWarningVisbility = false;
                                    }
                                }
                            }
                        }));
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshSummary.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshSummary.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #region private methods

        /// <summary>
        /// Create new document command process
        /// </summary>
        public void MakeNewDoc()
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                MainWindowViewModel mwvm = App.mainWin.DataContext as MainWindowViewModel;
                if (mwvm != null)
                {
                    mwvm.ShowConfigureProfileView();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MakeNewDoc.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        } 

        /// <summary>
        /// Starts a batch scan for the chosen item. A null item or the item already being scanned
        /// returns at once, which stops repeated selections from restarting the scan. Every failure
        /// branch ends in RevertAfterEx, which clears _selected again.
        /// </summary>
        public void InnerSelected(ScanDocItemViewModel value)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                if (_selected == value || value == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                _selected = value;
                OnPropertyChanged("Selected");

                // The scan-list mode is set again here because selection can happen well after
                // construction.
                GlobalVariablesModel.m_ScanFromViewMode = Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST;

                Utilities util = Utilities.Instance;
                if (!GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    //Simulate batch scan
                    bool autoStart = false;
                    // Three outcomes: a false result reverts and shuts down if autoStart was set;
                    // a true result with autoStart reverts and shuts down; a true result without
                    // autoStart goes on to the normal scan below.
                    if (!util.CheckSimulateBatchStart(out autoStart))
                    {
                        RevertAfterEx(String.Empty, true, true);
                        if (autoStart)
                        {
                            WorkSpaceInstance.Instance.AutoShutDown();
                        }
                    }
                    else if (autoStart)
                    {
                        RevertAfterEx(String.Empty, true, true);
                        WorkSpaceInstance.Instance.AutoShutDown();
                    }
                    else
                    {
                        //Get the current working space viewmodel
                        MainWindowViewModel currentMwvm = WorkSpaceInstance.Instance.getMainWindowInstance();
                        currentMwvm.SetMainWindowButtonChecked(true, false, false, false);

                        // The window and sort controls are locked before the profile is loaded, so
                        // nothing else can be started while the scan begins.
                        util.SetMainWindowButtonEnabled(false);
                        util.SetMainWindowMenuStatus(false, false, false, false, false, false);

                        this.IsSortByDataGridEnabled = false;
                        this.IsSortByComboBoxEnabled = false;

                        DocumentTypeBean.DRIVER_TYPE driverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;

                        LoggerPSC.Default.Info(string.Format("ScanDocListViewModel.cs S0A004 {0}", value.strDocumentXmlFileName));
                        // The loaded bean is stored in the global documentTypeBean, which
                        // BatchScan and RevertAfterEx's exit check read later.
                        GlobalVariablesModel.documentTypeBean = DocumentBeanChannel.GetDocumentTypeBean(value.strDocumentXmlFileName, GlobalVariablesModel.settings, false, ref driverType);
                        LoggerPSC.Default.Info(string.Format("ScanDocListViewModel.cs E0A004 {0}", value.strDocumentXmlFileName));
                        // The false doCancel on failure makes no difference here because
                        // RevertAfterEx only cancels when running with a server, which this branch
                        // excludes.
                        if (GlobalVariablesModel.documentTypeBean.IsLoadBatchProfileSucceed)
                            value.BatchScan();
                        else
                            RevertAfterEx(Strings.MsgFailedToLoadProfile, false, true);
                    }
                }
                else
                {
                    // Both the document profile check and the read request on "ScannerProfile.pav"
                    // must return IDLE to continue. The state tested below may come from either
                    // call, so BEING_USED can also mean the scanner profile is locked.
                    SvcResult res = StorageProfileFunc.Instance.CheckProfileBeforeBatchScan(value.strDocumentXmlFileName);

                    if (res.State == FileState.IDLE)
                    {
                        res = StorageProfileFunc.Instance.EditScannerProfile(RequestMessage.RequestType.PROFILE_READ, "ScannerProfile.pav");
                    }

                    if (res.State == FileState.IDLE)
                    {
                        try
                        {
                            //Simulate batch scan
                            bool autoStart = false;
                            if (!util.CheckSimulateBatchStart(out autoStart))
                            {
                                RevertAfterEx(String.Empty, true, true);
                                if (autoStart)
                                {
                                    WorkSpaceInstance.Instance.AutoShutDown();
                                }
                            }
                            else if (autoStart)
                            {
                                RevertAfterEx(String.Empty, true, true);
                                WorkSpaceInstance.Instance.AutoShutDown();
                            }
                            else
                            {
                                util.SetMainWindowButtonEnabled(false);
                                util.SetMainWindowMenuStatus(false, false, false, false, false, false);

                                this.IsSortByDataGridEnabled = false;
                                this.IsSortByComboBoxEnabled = false;
                                //If there is no lock, start download scanner profile.
                                TransmissionFunc.Instance.DownloadScannerProfile(GlobalVariablesModel.GetProfileFolder(), StorageProfileFunc.GetUserID(), DownloadScannerProfileCompleted);
                            }
                        }
                        catch (Exception ex)
                        {
                            RevertAfterEx(String.Empty, true, true);
                            LoggerPSC.Default.Error(string.Format("Failed to InnerSelected.ErrorCode:{0}", ex.Message));
                        }
                    }
                    else if (res.State == FileState.BEING_USED)
                    {
                        RevertAfterEx(Strings.MsgConfigScanUsingProfile, true, true);
                        // The lock holder is written only to the log; the user sees the generic
                        // profile-in-use message.
                        LoggerPSC.Default.Error(string.Format("Failed to InnerSelected.ErrorCode:Be used by {0}", res.LockedBy));
                    }
                    else if (res.State == FileState.NOT_EXIST)
                    {
                        RevertAfterEx(Strings.MsgConfigNoDocumentProfile, true, true);
                    }
                    else
                    {
                        RevertAfterEx(String.Empty, true, true);
                        LoggerPSC.Default.Error(string.Format("Failed to InnerSelected.ErrorCode:{0}", res.State.ToString()));
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshSummary.ErrorCode:{0}", ex.Message));
                // Only fault code 10012 shows the load-failure message; every other fault code
                // reverts silently.
                if (ex.Detail.ErrorCode == 10012)
                {
                    RevertAfterEx(Strings.MsgFailedToLoadProfile, true, true);
                    LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                else
                {
                    RevertAfterEx(String.Empty, true, true);
                }
            }
            catch (Exception ex)
            {
                RevertAfterEx(String.Empty, true, true);
                LoggerPSC.Default.Error(string.Format("Failed to InnerSelected.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Download profile function
        /// </summary>
        private void DownloadScannerProfileCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_READ);

                TransmissionObject res = e.Result as TransmissionObject;

                // A transfer exception is shown to the user, with its message placed into
                // MsgFailedGetStorageData.
                if (res != null && res.TransEx != null)
                {
                    string msg = string.Format(Strings.MsgFailedGetStorageData, res.TransEx.Message);
                    RevertAfterEx(msg, true, true);
                }
                else if (e.Error == null && _selected != null)
                {
                    if (res.DoImportProfile)
                    {
                        // The downloaded scanner profile is imported only when the transfer result
                        // asks for it.
                        CommonFunc.ImportProfile(Path.Combine(GlobalVariablesModel.GetProfileFolder(), "ScannerProfile.pav"));
                    }

                    // A fresh TransmissionObject is used for the document-profile download,
                    // continuing in DownloadCommonWorkerCompleted.
                    res = new TransmissionObject();
                    // Not Download all file to local for white list
                    res.DoNotDownloadAllFile = true;
                    TransmissionFunc.Instance.DownloadProfile(_selected.strDocumentXmlFileName, CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), StorageProfileFunc.GetUserID(), DownloadCommonWorkerCompleted, transObj: res);
                }
                else
                {
                    RevertAfterEx(String.Empty, true, true);
                }
            }
            catch (Exception ex)
            {
                // Failures here are reported with MsgUnexpectedError, which has
                // MsgFailedToCancelScan placed into it.
                string msg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToCancelScan);
                RevertAfterEx(msg, true, true);
                LoggerPSC.Default.Error(string.Format("Failed to DownloadScannerProfileCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Last step of the server chain: it loads the selected profile into the global
        /// documentTypeBean and starts BatchScan, or reverts on a transfer error or a cleared
        /// selection.
        /// </summary>
        private void DownloadCommonWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                TransmissionObject res = e.Result as TransmissionObject;

                if (res != null && res.TransEx != null)
                {
                    string msg = string.Format(Strings.MsgFailedGetStorageData, res.TransEx.Message);
                    RevertAfterEx(msg, true, true);
                }
                else if (e.Error == null && _selected != null)
                {
                    DocumentTypeBean.DRIVER_TYPE driverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;

                    LoggerPSC.Default.Info(string.Format("ScanDocListViewModel.cs S0A004 {0}", _selected.strDocumentXmlFileName));
                    GlobalVariablesModel.documentTypeBean = DocumentBeanChannel.GetDocumentTypeBean(_selected.strDocumentXmlFileName, GlobalVariablesModel.settings, false, ref driverType);
                    LoggerPSC.Default.Info(string.Format("ScanDocListViewModel.cs E0A004 {0}", _selected.strDocumentXmlFileName));
                    _selected.BatchScan();
                }
                else
                {
                    RevertAfterEx(String.Empty, true, true);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToCancelScan);
                RevertAfterEx(msg, true, true);
                LoggerPSC.Default.Error(string.Format("Failed to DownloadCommonWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sort DocList
        /// </summary>
        public void SortDocList(string strSortby, string strDesc)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //main process start
                IOrderedEnumerable<DocumentProfileInfo> orderResult = null;
                // OrderBy and OrderByDescending are stable, so profiles with equal keys keep their
                // previous relative order.
                if (strSortby == Strings.SortbyModifyDate)
                {
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString())
                    {
                        orderResult = GlobalVariablesModel.settings.DocumentProfileList.OrderByDescending(s => s.m_dtModifyTime);
                    }
                    else
                    {
                        orderResult = GlobalVariablesModel.settings.DocumentProfileList.OrderBy(s => s.m_dtModifyTime);
                    }
                }
                else if (strSortby == Strings.ButtonWizardDocType)
                {
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString())
                    {
                        orderResult = GlobalVariablesModel.settings.DocumentProfileList.OrderByDescending(s => s.m_strDocumentName);
                    }
                    else
                    {
                        orderResult = GlobalVariablesModel.settings.DocumentProfileList.OrderBy(s => s.m_strDocumentName);
                    }
                }
                else if (strSortby == Strings.LabelCreationDate)
                {
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString())
                    {
                        orderResult = GlobalVariablesModel.settings.DocumentProfileList.OrderByDescending(s => s.m_dtCreateTime);
                    }
                    else
                    {
                        orderResult = GlobalVariablesModel.settings.DocumentProfileList.OrderBy(s => s.m_dtCreateTime);
                    }
                }

                // Replaces the global list with a sorted copy, so indexes held elsewhere into the
                // old list no longer match.
                GlobalVariablesModel.settings.DocumentProfileList = orderResult.ToList();

                // Hotkeys are registered again after the list order changes.
                Utilities.Instance.UnregisterScanHotKey();
                Utilities.Instance.SetDoScanHotKey();

                //To check the index in new list if same to original list
                if (GlobalVariablesModel.m_iScanListIndex >= 0)
                {
                    bool bFindSameItem = false;
                    for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; i++)
                    {
                        if (GlobalVariablesModel.m_strScanDocXmlFileName.Equals(GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName)
                            && GlobalVariablesModel.m_strHotkeyName.Equals(GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey))
                        {
                            GlobalVariablesModel.m_iScanListIndex = i;
                            GlobalVariablesModel.m_strScanDocXmlFileName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strDocumentXmlFileName;
                            GlobalVariablesModel.m_strHotkeyName = GlobalVariablesModel.settings.DocumentProfileList[GlobalVariablesModel.m_iScanListIndex].m_strHotKey;
                            bFindSameItem = true;
                            break;
                        }
                    }
                    if (!bFindSameItem)
                    {
                        Utilities.Instance.ResetCommandLineFlags();
                    }
                }

                orderResult = null;
                //main process end


                if (itemViewModel != null)
                {
                    // SetVM only appends, so the old items must be cleared first or every profile
                    // would appear twice.
                    itemViewModel.Clear();
                }

                SetVM();

                if (itemViewModel != null && itemViewModel.Count > 0)
                {
                    bool isSameDoc = false;
                    // The pending index is looked up again against itemViewModel because SetVM can
                    // skip profiles. For example, list index 3 becomes row 2 when one earlier
                    // profile is hidden.
                    if (GlobalVariablesModel.m_iScanListIndex >= 0)
                    {
                        for (int index = 0; index < itemViewModel.Count; index++)
                        {
                            if (GlobalVariablesModel.m_strScanDocXmlFileName.Equals(itemViewModel[index].strDocumentXmlFileName)
                                && GlobalVariablesModel.m_strHotkeyName.Equals(itemViewModel[index].strDocumentHotkey))
                            {
                                GlobalVariablesModel.m_iScanListIndex = index;
                                ScanDocListViewModel.SelectedDocIndex = index;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Keep the same batch profile selected after sorting.
                        for (int i=0; i < itemViewModel.Count; i++)
                        {
                            if (GlobalVariablesModel.m_strSelectedDocumentXmlFileName.Equals(itemViewModel[i].strDocumentXmlFileName))
                            {
                                isSameDoc = true;
                                ScanDocListViewModel.SelectedDocIndex = i;
                                break;
                            }
                        }

                        if (!isSameDoc)
                        {
                            ScanDocListViewModel.SelectedDocIndex = 0;
                        }
                    }
                    
                    // Forces the SelectedIndex setter below to render, because the static index
                    // already equals the value being assigned and no change would otherwise be
                    // detected.
                    m_bRenderSummary = true;

                    if (ScanDocListViewModel.SelectedDocIndex >= 0 && ScanDocListViewModel.SelectedDocIndex < itemViewModel.Count)
                    {
                        // CurrentProfile is set before SelectedIndex so the setter sees no profile
                        // change and leaves that row's warning icon alone.
                        CurrentProfile = itemViewModel[ScanDocListViewModel.SelectedDocIndex].strDocumentXmlFileName;
                    }
                    SelectedIndex = ScanDocListViewModel.SelectedDocIndex;
                    int index2 = ScanDocListViewModel.SelectedDocIndex;
                    if (index2 >= 0)
                    {
                        // ContainerFromIndex returns null when the row's container has not been
                        // generated yet; focus then goes to the main window's ScanMode control
                        // instead.
                        ListBoxItem lstFocusItem = (view.ScanDocList.ItemContainerGenerator.ContainerFromIndex(index2)) as ListBoxItem;

                        if (lstFocusItem != null)
                        {
                            if(App.mainWin != null)
                            {
                               // Focus is queued on the dispatcher so it is applied after the
                               // rebuilt list has been laid out.
                               App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<string>(s => lstFocusItem.Focus()), "");
                            }
                        }
                        else
                        {
                            if (App.mainWin != null)
                            {
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<string>(s => App.mainWin.ScanMode.Focus()), "");
                            }
                        }
                    }
                    else
                    {
                        if (App.mainWin != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<string>(s => App.mainWin.ScanMode.Focus()), "");
                        }
                    }

                    // The same three-way window state as in the constructor, except that the
                    // interactive case also clears m_bIsDoingBatchScan.
                    if (GlobalVariablesModel.m_bAfterScanExitApp)
                    {
                        Utilities.Instance.UnregisterScanHotKey();
                        Utilities.Instance.SetMainWindowButtonEnabled(false);
                        Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                        EventBlockListVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_iScanListIndex >= 0)
                    {
                        Utilities.Instance.SetMainWindowButtonEnabled(false);
                        Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
                    }
                    else
                    {
                        Utilities.Instance.SetMainWindowButtonEnabled(true);
                        Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
                        EventBlockListVisibility = false;
                        GlobalVariablesModel.m_bIsDoingBatchScan = false;
                    }


                    //the following code is for command line scanning
                    //auto hide the scan doclist and auto select the document profile to start scan process
                    if (GlobalVariablesModel.m_iScanListIndex >= 0 && !GlobalVariablesModel.m_bCommandLineScanning)
                    {
                        //use flag to avoid repeat executing of this code.
                        GlobalVariablesModel.m_bCommandLineScanning = true;

                        // The index is copied into a local so the queued action uses the value at
                        // queuing time, even if the global changes before it runs.
                        int iScanIndex = GlobalVariablesModel.m_iScanListIndex;
                        if (App.mainWin != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<string>(s => {
                                view.ScanDocList.SelectedItem = itemViewModel[iScanIndex];
                                ListBoxItem lstFocusItem = (view.ScanDocList.ItemContainerGenerator.ContainerFromIndex(iScanIndex)) as ListBoxItem;
                                if (lstFocusItem != null)
                                {
                                    lstFocusItem.Focus();
                                }
                                // Assigning Selected runs InnerSelected, which starts the scan for
                                // the automatically chosen profile.
                                Selected = itemViewModel.ElementAt(iScanIndex);
                            }), "");
                        }
                    }
                }
                else
                {
                    // An empty rebuilt list unlocks the window, clears the scan flags and hides
                    // the information grid.
                    Utilities.Instance.SetMainWindowButtonEnabled(true);
                    Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
                    EventBlockListVisibility = false;
                    GlobalVariablesModel.m_bIsDoingBatchScan = false;
                    DocumentProfileNotExist = true;
                    if (view != null)
                    {
                        view.informationListGrid.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set view model
        /// </summary>
        public void SetVM()
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ScanDocItemViewModel vm;
                string xmlName = string.Empty;
                int iTempIndex = -1;
                for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; i++)
                {
                    // For MF Clinet Mode, Profile with type DocumentProfile can not be displayed.
                    if (Utilities.IsScanTerminal() && GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PRIVATE)
                    {
                        continue;
                    }

                    // Sample profiles listed in DOCTYPE_SAMPLE_XML_LIST are hidden unless the
                    // display-sample setting is on.
                    if (GlobalVariablesModel.settings.m_bDisplaySampleProfile == false && Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName) != -1)
                    {
                        continue;
                    }
                    // Counts only the kept profiles, so Index is the row position. For example, [A
                    // private, B, C] on a scan terminal gives B index 0 and C index 1.
                    iTempIndex++;
                    vm = new ScanDocItemViewModel();
                    vm.listView = this.view;
                    vm.listViewModel = this;

                    // Drops the last four characters of the file name to find a matching icon, so
                    // "Invoice.xml" looks for "Invoice.png" in the profile folder; when that file
                    // is absent the item has no image.
                    xmlName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName.Substring(0, GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName.Length - 4);

                    if (FileExist.IsFileExist(Path.Combine(GlobalVariablesModel.GetProfileFolder(),xmlName+".png")))
                    {
                        vm.DocumentImage = Utilities.GetBitmapIconImageData(Path.Combine(GlobalVariablesModel.GetProfileFolder(), xmlName + ".png"));
                    }

                    vm.DocumentImageName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentName;
                    // The raw hotkey is always stored because SortDocList matches on it; the
                    // bracketed display text is built only when it is non-empty.
                    vm.strDocumentHotkey = GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey;

                    if (GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey != string.Empty)
                    {

                        vm.DocumentHotkey = Utilities.BracketString(Utilities.Instance.HotKeyToString(GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey));
                    }
                    vm.DocumentDescription = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentDescription;

                    // Only HIGH priority profiles show the priority marker.
                    if (GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfilePriority == DocumentTypeBean.PROFILE_PRIORITY.HIGH)
                    {
                        vm.ProfilePriorityVisbility = true;
                    }
                    else
                    {
                        vm.ProfilePriorityVisbility = false;
                    }
                    // Tooltip captions are localized labels followed by a colon; the values after
                    // them come from the profile entry.
                    vm.ToolTipButtonWizardDocType = Strings.ButtonWizardDocType + Strings.LabelColon;
                    vm.ToolTipConfigWizardSource = Strings.ConfigWizardSource + Strings.LabelColon;
                    vm.ToolTipLabelDestination = Strings.LabelDestination + Strings.LabelColon;
                    vm.ToolTipConfigWizardMetaData = Strings.ConfigWizardMetaData + Strings.LabelColon;
                    vm.ToolTipButtonWizardDocSeparate = Strings.ButtonWizardDocSeparate + Strings.LabelColon;
                    vm.ToolTipProfileName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentName;
                    vm.ToolTipDescription = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentDescription;
                    vm.ToolTipScannerName = Utilities.GetScannerNameWithoutPort(GlobalVariablesModel.settings.DocumentProfileList[i].m_strScannerName);
                    vm.ToolTipScannerProfile = CommonFunc.ConvertDriverProfileName(GlobalVariablesModel.settings.DocumentProfileList[i].m_strScannerProfile, false);
                    vm.ToolTipRelease = Utilities.Instance.GetToolTipReleaseTo(GlobalVariablesModel.settings.DocumentProfileList[i]);
                    vm.ToolTipMetaData = Utilities.GetWizardMetaDataInfo(GlobalVariablesModel.settings.DocumentProfileList[i].m_iFieldCount);
                    vm.ToolTipSeparation = Utilities.GetToolTipSeparationInfo(GlobalVariablesModel.settings.DocumentProfileList[i]);

                    // The XML file name is the key used everywhere to match items to profiles,
                    // selections and downloads.
                    vm.strDocumentXmlFileName = GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName;
                    vm.Index = iTempIndex;
                    itemViewModel.Add(vm);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Check do batch scanning
        /// </summary>
        /// <returns></returns>
        public bool CheckDoBatchScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                bool dontDoBatchScan = false;

                foreach (ScanDocItemViewModel item in itemViewModel)
                {
                    if (item.AnimationVisibility == true || GlobalVariablesModel.m_bIsDoingBatchScan == true)
                    {
                        dontDoBatchScan = true;
                    }
                    else
                    {
                        item.eventBlockVisibility = true;
                    }
                }

                if (dontDoBatchScan)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }
                else
                {
                    // On success the main window buttons are disabled only when an item is
                    // selected.
                    if (Selected != null)
                    {
                        if (!dontDoBatchScan)
                        {
                            Utilities.Instance.SetMainWindowButtonEnabled(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDoBatchScan.ErrorCode:{0}", ex.Message));
            }
            // Reached on success and after a caught exception, so the global busy flag is set in
            // both cases.
            GlobalVariablesModel.m_bIsDoingBatchScan = true;
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        public void ScanDocListSort_MouseEnter(object sender, MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Shows the sort controls while the pointer is over the sort area; the leave
                // handler hides them again.
                SortByVisbility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocListSort_MouseEnter.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void ScanDocListSort_MouseLeave(object sender, MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                SortByVisbility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocListSort_MouseLeave.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Restores the list after a failed or cancelled scan start: it unlocks sorting, clears the
        /// busy and block flags, stops the item animation and drops the selection. It then
        /// optionally shows exMsg and checks whether the application should exit.
        /// </summary>
        public void RevertAfterEx(String exMsg, bool doCancel, bool doCheckExit)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                EventBlockListVisibility = false;
                IsSortByDataGridEnabled = true;
                IsSortByComboBoxEnabled = true;
                GlobalVariablesModel.m_bIsDoingBatchScan = false;

                // Selected returns _selected, so both checks refer to the same item.
                if (Selected != null)
                {
                    Selected.AnimationVisibility = false;
                }

                if (_selected != null)
                {
                    // With a server, cancelling ends the scanner-profile read and the edit on the
                    // selected document profile, releasing what InnerSelected requested.
                    if (doCancel && GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_READ);
                        StorageProfileFunc.Instance.CancelEditAction(_selected.strDocumentXmlFileName, true);
                    }
                    // Clearing _selected makes any download completion still in flight take its
                    // revert branch instead of scanning.
                    _selected = null;
                }

                Utilities.Instance.RefreshMainWindow();

                if (!String.IsNullOrEmpty(exMsg))
                {
                    // Shown only for a non-empty message, so callers pass String.Empty to revert
                    // silently.
                    Utilities.Instance.PSCMessageBox(exMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }

                if (doCheckExit)
                {
                    // Command Line Release Close.
                    if ((GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan && GlobalVariablesModel.documentTypeBean.m_bAfterScanClose) ||
                        ( GlobalVariablesModel.m_bCommandLineScan && GlobalVariablesModel.m_bCommandLineExit) )
                    {
                        WorkSpaceInstance.Instance.AutoShutDown();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RevertAfterEx.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocListViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #endregion
    }
}
