/*
 * Drives the batch list screen. It holds the rows shown in the grid, tracks the selected row and
 * copies its job ID into global state, and turns the Delete, Reload and Resume All buttons into
 * calls on the shared workspace instance. The view is held weakly, and most actions end by calling
 * the view's BatchManagerLoad to refill the list. SortBatchList rebuilds the displayed collection
 * from SuspendItemsList, filtered by the priorities the view keeps. Long actions run between
 * SetButtonStatus, which shows the busy animation and locks the buttons and main window menus, and
 * ResetButtonStatus, which unlocks them, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel {
    /// <summary>
    /// BatchManagerViewModel
    /// </summary>
    public class BatchManagerViewModel : WorkspaceViewModel {
        /// <summary>
        /// Identity of this instance. IsSameViewModel compares against it, and the finalizer passes
        /// it to the workspace so the registration that matches this instance can be cleared.
        /// </summary>
        private Guid guid = Guid.NewGuid();
        /// <summary>
        /// variable for record prev SelectedIndex
        /// </summary>
        public int PrevSelectedItemIndex = -1;

        private int _selectedIndex = -1;
        /// <summary>
        /// selected index
        /// </summary>
        public int SelectedIndex {
            get { return _selectedIndex; }
            set {
                // Only a move away from a real row is recorded. Going from 2 to 5 stores 2, going
                // from -1 to 3 stores nothing, and setting the same value twice leaves the
                // previous index as it was.
                if (_selectedIndex != value && _selectedIndex >= 0) {
                    PrevSelectedItemIndex = _selectedIndex;
                }
                _selectedIndex = value;
                // A non-negative index must fall inside itemViewModel, because the row at that
                // position supplies the global selected job ID. Setting -1 leaves the global ID
                // unchanged, so callers that clear the selection also reset m_strSelectedJobID
                // themselves.
                if (_selectedIndex >= 0) {
                    GlobalVariablesModel.m_strSelectedJobID = itemViewModel[_selectedIndex].JobID;
                }
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// list item model
        /// </summary>
        public ObservableCollection<BatchManagerModel> itemViewModel { get; set; }
        /// <summary>
        /// list SuspendItems
        /// </summary>
        public List<BatchManagerModel> SuspendItemsList;

        /// <summary>
        /// Weak so this view model does not keep the view alive. Every use goes through the view
        /// property and must handle null.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Get/Set the View of this ViewModel.
        /// </summary>
        public BatchManagerView view {
            get {
                // ensure that the view hasn't been garbage collected
                if (this._viewHolder == null || !this._viewHolder.IsAlive) {
                    return null;
                }
                else {
                    return (BatchManagerView)this._viewHolder.Target;
                }
            }
            set {
                if (value == null) {
                    this._viewHolder = null;
                }
                else {
                    this._viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// scan channel.
        /// </summary>
        private IScan ScanChannel {
            // Looked up again on each read from the scan proc registered with the communication
            // tool; nothing is cached in this class.
            get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).GetScanChannel(true); }
        }

        private bool _isComBoxOpened = false;
        /// <summary>
        /// flag for Priority Dropdown Opened
        /// </summary>
        public bool IsComBoxOpened {
            get {
                return this._isComBoxOpened;
            }
            set {
                this._isComBoxOpened = value;
                OnPropertyChanged("IsComBoxOpened");
            }
        }

        private bool _isCheckedHigh = false;
        /// <summary>
        /// flag for Priority HigCheck changed
        /// </summary>
        public bool IsCheckedHigh {
            get {
                return this._isCheckedHigh;
            }
            set {
                this._isCheckedHigh = value;
                OnPropertyChanged("IsCheckedHigh");
            }
        }

        private bool _isCheckedNormal = false;
        /// <summary>
        /// flag for Priority NormalCheck changed
        /// </summary>
        public bool IsCheckedNormal {
            get {
                return this._isCheckedNormal;
            }
            set {
                this._isCheckedNormal = value;
                OnPropertyChanged("IsCheckedNormal");
            }
        }

        private double _labelPri = 0;
        /// <summary>
        /// Width of PriorityCombobox Label
        /// </summary>
        public double LabelPriWidth {
            get {
                return this._labelPri;
            }
            set {
                this._labelPri = value;
                OnPropertyChanged("LabelPriWidth");
            }
        }
        /// <summary>
        /// Delete searches itemViewModel for the row whose JobID equals this value, so the value
        /// must name a listed job before Delete runs.
        /// </summary>
        private string _batchJobID = string.Empty;
        /// <summary>
        /// record selected Data to Delete
        /// </summary>
        public string BatchJobID {
            get {
                return this._batchJobID;
            }
            set {
                this._batchJobID = value;
                OnPropertyChanged("BatchJobID");
            }
        }

        /// <summary>
        /// Starts false; ResetButtonStatus sets it from the current grid selection and the user's
        /// rights.
        /// </summary>
        private bool _isDeleteEnabled = false;
        /// <summary>
        /// flag to check BatchManagerDeleteBtn is enabled.
        /// </summary>
        public bool IsDeleteEnabled {
            get {
                return this._isDeleteEnabled;
            }
            set {
                this._isDeleteEnabled = value;
                OnPropertyChanged("IsDeleteEnabled");
            }
        }
        private bool _isReloadEnabled = true;
        /// <summary>
        /// flag to check BatchManagerReloadBtn is enabled.
        /// </summary>
        public bool IsReloadEnabled {
            get {
                return this._isReloadEnabled;
            }
            set {
                this._isReloadEnabled = value;
                OnPropertyChanged("IsReloadEnabled");
            }
        }
        private bool _isResumeAllEnabled = false;
        /// <summary>
        /// flag to check BatchManagerResumeAllBtn is enabled.
        /// </summary>
        public bool IsResumeAllEnabled {
            get {
                return this._isResumeAllEnabled;
            }
            set {
                this._isResumeAllEnabled = value;
                OnPropertyChanged("IsResumeAllEnabled");
            }
        }
        /// <summary>
        /// width of ReloadCommand
        /// </summary>
        public double ReloadCommandWidth {
            get {
                // The German language style gets a wider button, 150 instead of 120.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle) {
                    return 150;
                } else {
                    return 120;
                }
            }
        }
        /// <summary>
        /// width of ResumeAll Command
        /// </summary>
        public double ResumeAllCommandWidth {
            get {
                // French is checked first, then Spanish; both give 150 and every other style gives
                // 130.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bFrenchStyle) {
                    return 150;
                } else if (GlobalVariablesModel.LANGUAGESTYLE.m_bSpanishStyle) {
                    return 150;
                } else {
                    return 130;
                }
            }
        }
        /// <summary>
        /// Shared by all three command properties. Each getter builds a new RelayCommand and
        /// overwrites this field, so the field holds whichever command was read last.
        /// </summary>
        RelayCommand _Command;
        /// <summary>
        /// BatchManagerDeleteBtn EventHandler
        /// </summary>
        public ICommand DeleteCommand {
            get {
                this._Command = new RelayCommand(
                    param => Delete()
                );
                return this._Command;
            }
        }
        /// <summary>
        /// BatchManagerReloadBtn EventHandler for Reload
        /// </summary>
        public ICommand ReloadCommand {
            get {
                this._Command = new RelayCommand(
                    param => Reload()
                );
                return this._Command;
            }
        }
        /// <summary>
        ///  BatchManagerResumeAllBtn EventHandler for ResumeAll
        /// </summary>
        public ICommand ResumeAllCommand {
            get {
                _Command = new RelayCommand(
                    param => ResumeAll()
                );
                return _Command;
            }
        }

        #region constructor
        /// <summary>
        /// BatchManagerViewModel
        /// </summary>
        public BatchManagerViewModel() {
        }
        /// <summary>
        /// Deconstructor
        /// </summary>
        ~BatchManagerViewModel() {
            // Runs when the collector reclaims this instance. It empties and drops each row's
            // lookup dictionaries, releases the row collection and the view's grid, and asks the
            // workspace to forget this instance by its guid.
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (itemViewModel != null) {
                for (int i = 0; i < itemViewModel.Count; i++) {
                    if (itemViewModel[i].dicJobState != null) {
                        itemViewModel[i].dicJobState.Clear();
                        itemViewModel[i].dicJobState = null;
                    }
                    if (itemViewModel[i].dicJobStatus != null) {
                        itemViewModel[i].dicJobStatus.Clear();
                        itemViewModel[i].dicJobStatus = null;
                    }
                    if (itemViewModel[i].dicPriority != null) {
                        itemViewModel[i].dicPriority.Clear();
                        itemViewModel[i].dicPriority = null;
                    }
                    if (itemViewModel[i].dicJobOperator != null) {
                        itemViewModel[i].dicJobOperator.Clear();
                        itemViewModel[i].dicJobOperator = null;
                    }
                }
                if (itemViewModel != null) {
                    itemViewModel = null;
                }
            }
            // view reads null once the weak target is gone, so the grid reference is cleared only
            // while the view is still alive.
            if (view != null) {
                view.BatchDataGrid = null;
                view = null;
            }
            WorkSpaceInstance.Instance.ClearBatchManagerView(guid);
            GC.Collect();
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// BatchManagerViewModel
        /// </summary>
        /// <param name="_view">BatchManagerView</param>
        public BatchManagerViewModel(BatchManagerView _view) {
            // Entering the batch manager marks its main window button as checked and records the
            // batch manager as the origin for scanning and document configuration. It also resets
            // the global suspend job state and re-enables the main window buttons and all six menu
            // entries.
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try {
                MainWindowViewModel mainWindowInstance = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainWindowInstance.SetMainWindowButtonChecked(false, false, false, true);
                GlobalVariablesModel.m_ScanFromViewMode = Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                GlobalVariablesModel.m_ConfigDocFromView = Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER;
                GlobalVariablesModel.suspendJobBean.m_JobState = SuspendJobBean.JOB_STATE.NONE;
                Util.Utilities.Instance.SetMainWindowButtonEnabled(true);
                Util.Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
                view = _view;
                if (SuspendItemsList != null) {
                    SuspendItemsList.Clear();
                    SuspendItemsList = null;
                }
                // On the first show after startup, when IsPSCProVersion holds and
                // m_bAutoShowNextQCAndIndexJob is set, the workspace opens the next batch and
                // itemViewModel is not created on that path. Clearing m_bIsInitial afterwards
                // limits this branch to one time.
                if (GlobalVariablesModel.IsPSCProVersion() && GlobalVariablesModel.m_bIsInitial == true && GlobalVariablesModel.settings.m_bAutoShowNextQCAndIndexJob == true) {
                    WorkSpaceInstance.Instance.AutoShowNextBatch(false);
                } else {
                    itemViewModel = new ObservableCollection<BatchManagerModel>();
                }
                GlobalVariablesModel.m_bIsInitial = false;
                // Registers this instance with the workspace, which is how other code reaches it;
                // reloadAfterResumeAllJob finds it again through getBatchManagerView.
                WorkSpaceInstance.Instance.setBatchManagerView(this);
            } catch (Exception ex) {
                // Any failure is only logged, so construction can finish with only some of the
                // steps above done.
                LoggerPSC.Default.Error(String.Format("Failed to BatchManagerViewModel.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Checks if the given guid is equal to the guid of this view model.
        /// </summary>
        /// <param name="compareGuid">compare object</param>
        /// <returns></returns>
        public bool IsSameViewModel(Guid compareGuid) {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try {
                // CompareTo returns 0 only for equal Guid values, so this is a plain equality
                // test; Guid is a value type and cannot be null.
                return compareGuid.CompareTo(this.guid) == 0;
            }
            catch {
                return false;
            }
            finally {
                LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        #region main process
        /// <summary>
        /// Delete the BatchJob selected
        /// </summary>
        public void Delete() {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Non-administrators are stopped with an error before any button state changes, so
            // this path needs no reset.
            if (!Util.Utilities.Instance.IsAdministrator()) {
                Util.Utilities.Instance.PSCMessageBox(Properties.Strings.MsgNoPrevilegeToDelete, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                return;
            }
            try {
                // Locks the buttons and shows the busy animation before asking for confirmation.
                // Every exit below calls ResetButtonStatus to undo it.
                SetButtonStatus();

                MessageBoxResult result = Util.Utilities.Instance.PSCMessageBox(Properties.Strings.MsgAskToRemoveJobs, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                // Only an explicit No cancels. The list is then reloaded through the view, if it
                // is still alive.
                if (result == MessageBoxResult.No) {
                    LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    this.ResetButtonStatus();
                    if (view != null) view.BatchManagerLoad(false);
                    return;
                }

                var searchItemViewModel = from s in itemViewModel where s.JobID == BatchJobID select s;
                // If no row matches BatchJobID, indexing [0] on the empty list throws, and the
                // catch below resets the buttons and logs the message.
                BatchManagerModel batchManagerModel = searchItemViewModel.ToList()[0];

                // Set by DeleteSuspendJob through its out parameter; it stays false when the job
                // is refused below.
                bool Delete = false;
                LoggerPSC.Default.Info(String.Format("BatchManagerViewModel.cs S0B004 {0}", batchManagerModel.JobID));

                // Deletion goes ahead when running with a server, or when the job has no pending
                // redo. A local job that has a redo type is refused with an in-use message.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer
                    || batchManagerModel.RedoType == SuspendJobBean.JOB_REDOTYPE.NONE) {
                    WorkSpaceInstance.Instance.DeleteSuspendJob(batchManagerModel.JobID, batchManagerModel.JobInfoPath,
                        batchManagerModel.BackupNo, out Delete, false);
                }
                else {
                    Util.Utilities.Instance.PSCMessageBox(Properties.Strings.MsgDeleteJobInUse, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }

                LoggerPSC.Default.Info(String.Format("BatchManagerViewModel.cs E0B004 {0}", batchManagerModel.JobID));
                // After a failure or refusal, the global selection is cleared and the list is
                // reloaded. After a success, both lists are emptied and Delete is disabled here,
                // with no reload in this method.
                if (!Delete) {
                    GlobalVariablesModel.m_strSelectedJobID = string.Empty;
                    view.BatchManagerLoad(false);
                } else {
                    if (itemViewModel != null) {
                        itemViewModel.Clear();
                    }
                    if (SuspendItemsList != null) {
                        SuspendItemsList.Clear();
                    }
                    IsDeleteEnabled = false;
                }
                this.ResetButtonStatus();
            } catch (Exception ex) {
                this.ResetButtonStatus();
                LoggerPSC.Default.Error(String.Format("Failed to DeleteBatchProfile.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// timer for Resume All.
        /// </summary>
        private DispatcherTimer resumeTimer;
        /// <summary>
        /// list for Suspended JobData to Resume.
        /// </summary>
        private List<BatchManagerModel> resumeList;
        /// <summary>
        /// ResumeAll Method
        /// </summary>
        public void ResumeAll() {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Disabled for the whole run; this class only ever sets it to false.
            IsResumeAllEnabled = false;
            if (resumeTimer == null) {
                resumeTimer = new DispatcherTimer();
                resumeTimer.Tick += new EventHandler(timer_Tick);
                resumeTimer.Interval = TimeSpan.FromSeconds(1);
            }
            resumeList = new List<BatchManagerModel>();
            // Queues every row that has a redo type and skips rows with NONE. For example, three
            // rows with SUSPEND, NONE and RELEASE queue two jobs.
            if (itemViewModel != null && itemViewModel.Count > 0) {
                for (int i = 0; i < itemViewModel.Count; i++) {
                    if (itemViewModel[i].RedoType != SuspendJobBean.JOB_REDOTYPE.NONE) {
                        resumeList.Add(itemViewModel[i]);
                    }
                }
            }
            // The first queued job runs at once. With two queued, one resumes now and the timer
            // resumes the other a second later, reloading on that same tick. With nothing queued,
            // the list is reloaded right away.
            if (resumeList.Count > 0) {
                this.Resume(resumeList[0]);
                resumeList.RemoveAt(0);
            }
            if (resumeList.Count > 0) {
                resumeTimer.Start();
            } else {
                this.reloadAfterResumeAllJob();
            }

            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Timer Tick.
        /// </summary>
        /// <param name="sender">Timer</param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e) {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Each tick resumes one job from the front of the queue.
            if (resumeList != null && resumeList.Count > 0) {
                this.Resume(resumeList[0]);
                resumeList.RemoveAt(0);
            }
            // Checked after the resume, so the tick that takes the last job also reloads and stops
            // the timer, and no idle tick follows.
            if (resumeList == null || resumeList.Count == 0) {
                this.reloadAfterResumeAllJob();
                resumeTimer.Stop();
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reload after Resume.
        /// </summary>
        private void reloadAfterResumeAllJob() {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // With a live view, the reload goes through it. Otherwise the registered batch manager
            // is reloaded, but only when the first workspace's type name contains
            // "BatchManagerView", as "BatchManagerViewModel" does, and the main window shows no
            // busy animation.
            if (view != null) view.BatchManagerLoad(false);
            else {
                ObservableCollection<WorkspaceViewModel> workspace = WorkSpaceInstance.Instance.getInstance();
                if (workspace != null && workspace.Count > 0) {
                    if (workspace[0].GetType().ToString().Contains("BatchManagerView") && App.mainWin != null
                        && App.mainWin.VM != null && !App.mainWin.VM.AnimationVisibility) {
                        BatchManagerViewModel batchManagerView = WorkSpaceInstance.Instance.getBatchManagerView();
                        // This can be another instance than this one, found through the workspace
                        // registration. Its Reload refills the list only while its own view is
                        // alive.
                        if (batchManagerView != null) batchManagerView.Reload();
                    }
                }
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        ///  Resume the BatchJobData selected
        /// </summary>
        /// <param name="batchManagerModel"></param>
        public void Resume(BatchManagerModel batchManagerModel) {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            //Upload
            if (batchManagerModel.RedoType == SuspendJobBean.JOB_REDOTYPE.RELEASE_UPLOAD
                       || batchManagerModel.RedoType == SuspendJobBean.JOB_REDOTYPE.SUSPEND_UPLOAD) {
                WorkSpaceInstance.Instance.UploadAbortedJob(batchManagerModel.JobID, batchManagerModel.JobBatchName, batchManagerModel.DocumentProfileName, batchManagerModel.RedoType);
            }
            //Suspend
            else if (batchManagerModel.RedoType == SuspendJobBean.JOB_REDOTYPE.SUSPEND) {
                WorkSpaceInstance.Instance.SuspendAbortedJob(batchManagerModel.JobID, batchManagerModel.JobBatchName, batchManagerModel.DocumentProfileName);
            }
            //Release
            else if (batchManagerModel.RedoType == SuspendJobBean.JOB_REDOTYPE.RELEASE) {
                WorkSpaceInstance.Instance.ReleaseAbortedJob(batchManagerModel.JobID, batchManagerModel.JobBatchName,
                    batchManagerModel.DocumentProfileName);
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reload BatchList
        /// </summary>
        public void Reload() {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try {
                // The reload runs between the busy-state calls. Without a live view, the buttons
                // are only switched off and back on.
                SetButtonStatus();
                if (view != null) {
                    view.BatchManagerLoad(false);
                }
                this.ResetButtonStatus();
            } catch (Exception ex) {
                this.ResetButtonStatus();
                LoggerPSC.Default.Error(String.Format("Failed to Reload.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Sort Batch List.
        /// </summary>
        /// <param name="strSortby">column to Sort</param>
        /// <param name="strDesc">return flag for Sort Desc</param>
        public void SortBatchList(string strSortby, string strDesc) {
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try {
                // Stays null unless strSortby equals one of the localized column headers below.
                // With no match, the ToList call after the chain throws, and the catch logs it
                // with itemViewModel left unchanged.
                IOrderedEnumerable<BatchManagerModel> tempResults = null;
                List<BatchManagerModel> preResults = new List<BatchManagerModel>();

                // Filtering happens only with a live view. Rows are gathered priority by priority
                // in listPriority order, so a job whose priority is not listed is dropped. Without
                // a view, preResults stays empty and the grid ends up cleared.
                if (view != null && BatchManagerView.listPriority != null && BatchManagerView.listPriority.Count >= 0) {
                    foreach (string strPri in BatchManagerView.listPriority) {
                        IEnumerable<BatchManagerModel> temp = from s in SuspendItemsList where s.JobPriority == strPri select s;
                        preResults.AddRange(temp);
                    }
                    // With one priority left, a selected row of another priority would be filtered
                    // out, so the selection is cleared. With no priorities, no row remains and
                    // nothing can stay selected.
                    if (BatchManagerView.listPriority.Count == 1) {
                        if (view.BatchDataGrid.SelectedItem != null
                            && ((BatchManagerModel)view.BatchDataGrid.SelectedItem).JobPriority != BatchManagerView.listPriority[0]) {
                            SelectedIndex = -1;
                            GlobalVariablesModel.m_strSelectedJobID = string.Empty;
                        }
                    } else if (BatchManagerView.listPriority.Count == 0) {
                        SelectedIndex = -1;
                        GlobalVariablesModel.m_strSelectedJobID = string.Empty;
                    }
                }

                // Each branch also saves the chosen column in settings as the job order. Keys use
                // their type's default ordering, and ties are broken by JobID in the same
                // direction. For example, two batches named A with IDs 7 and 3 sort as 3, 7
                // ascending and 7, 3 descending.
                if (strSortby == Properties.Strings.LabelBatchName) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBBATCHNAME;
                    // Only the exact text of ListSortDirection.Descending sorts downward; null,
                    // empty or any other text sorts ascending.
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        tempResults = preResults.OrderByDescending(s => s.JobBatchName).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobBatchName).ThenBy(s => s.JobID);
                    }
                } else if (strSortby == Properties.Strings.BatchState) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBSTATE;
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        tempResults = preResults.OrderByDescending(s => s.JobState).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobState).ThenBy(s => s.JobID);
                    }
                } else if (strSortby == Properties.Strings.BatchStatus) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBSTATUS;
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        tempResults = preResults.OrderByDescending(s => s.JobStatus).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobStatus).ThenBy(s => s.JobID);
                    }
                } else if (strSortby == Properties.Strings.LabelCreationDate) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBCREATIONDATE;
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        tempResults = preResults.OrderByDescending(s => s.JobLongCreationDate).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobLongCreationDate).ThenBy(s => s.JobID);
                    }
                } else if (strSortby == Properties.Strings.LabelPriority) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBPRIORITY;
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        // Priority is ordered by the same value that was matched against
                        // listPriority above, not by the order of listPriority itself.
                        tempResults = preResults.OrderByDescending(s => s.JobPriority).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobPriority).ThenBy(s => s.JobID);
                    }
                } else if (strSortby == Properties.Strings.BatchOperator) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBOPERATOR;
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        tempResults = preResults.OrderByDescending(s => s.JobOperator).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobOperator).ThenBy(s => s.JobID);
                    }
                } else if (strSortby == Properties.Strings.BatchRemarks) {
                    GlobalVariablesModel.settings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBREMARKS;
                    if (!string.IsNullOrEmpty(strDesc) && strDesc == ListSortDirection.Descending.ToString()) {
                        tempResults = preResults.OrderByDescending(s => s.JobRemarks).ThenByDescending(s => s.JobID);
                    } else {
                        tempResults = preResults.OrderBy(s => s.JobRemarks).ThenBy(s => s.JobID);
                    }
                }
                // The lazy ordered query is turned into a list here, so it is evaluated once
                // before itemViewModel is touched.
                preResults = tempResults.ToList<BatchManagerModel>();
                tempResults = null;

                // The same collection instance is cleared and refilled row by row rather than
                // replaced, so the grid binding keeps pointing at it and sees one Clear followed
                // by one Add per row.
                if (itemViewModel != null) {
                    itemViewModel.Clear();
                    GC.Collect();
                }
                if (preResults != null && preResults.Count > 0) {
                    foreach (BatchManagerModel resultBatchManagerModel in preResults) {
                        if (itemViewModel != null) {
                            itemViewModel.Add(resultBatchManagerModel);
                        }
                    }
                }

                preResults = null;

            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SortDocList.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Set Button Status
        /// </summary>
        private void SetButtonStatus() {
            // Shows the busy animation with no cancel option. Disables the three batch buttons,
            // the main window buttons and all six menu entries; ResetButtonStatus is the
            // counterpart.
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (App.mainWin != null && App.mainWin.VM != null) {
                App.mainWin.VM.AnimationVisibility = true;
                App.mainWin.VM.AnimationCancelVisibility = false;
            }
            IsReloadEnabled = false;
            IsDeleteEnabled = false;
            IsResumeAllEnabled = false;
            Util.Utilities.Instance.SetMainWindowButtonEnabled(false);
            Util.Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Reset Button Status
        /// </summary>
        public void ResetButtonStatus() {
            // Hides the animation, re-enables Reload and the main window, and decides Delete from
            // the grid selection. Resume All is left disabled.
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (App.mainWin != null && App.mainWin.VM != null) {
                App.mainWin.VM.AnimationVisibility = false;
            }
            IsReloadEnabled = true;
            if (view != null && view.BatchDataGrid != null && view.BatchDataGrid.SelectedItem != null) {
                BatchManagerModel model = (BatchManagerModel)view.BatchDataGrid.SelectedItem;
                // JobStatus holds the status number as text, so the EXCEPTION value is turned into
                // an int and then a string for the comparison. Delete is enabled only for a
                // selected non-exception row, an administrator and a non-negative SelectedIndex.
                if (model.JobStatus != Convert.ToInt32(SuspendJobBean.JOB_STATUS.EXCEPTION).ToString())
                    if (Util.Utilities.Instance.IsAdministrator() && this.SelectedIndex >= 0) {
                        IsDeleteEnabled = true;
                    } else {
                        IsDeleteEnabled = false;
                    }
                else {
                    IsDeleteEnabled = false;
                }
            } else {
                IsDeleteEnabled = false;
            }
            Util.Utilities.Instance.SetMainWindowButtonEnabled(true);
            Util.Utilities.Instance.SetMainWindowMenuStatus(true, true, true, true, true, true);
            LoggerPSC.Default.Debug(String.Format("BatchManagerViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion 
    }
}
