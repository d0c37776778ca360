/*
 * Sets up the scan browse view model each time it is entered, by resetting the shared editing
 * modes in GlobalVariablesModel, sizing the field panel and restoring which thumbnails are
 * selected. Opening a job goes through LoadAndSetView, the reviewing display page through
 * LoadFromReviewingDisplayPage, switching from another scan view through LoadFromOtherView, and
 * scanning from the display page through LoadFromScanDisplayPageScan. State passes between them
 * only through GlobalVariablesModel, the suspended job bean and WorkSpaceInstance, so the order in
 * which globals are written matters. The three bool loaders handle a caught exception the same
 * way: they show an error, release memory, restore the job and return false. fourNeighbor turns an
 * arrow-key direction into the page number next to the first checked thumbnail, in a grid
 * UnitCount items wide.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Manage the view model for ScanBrowse View
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Load and set view
        /// </summary>
        /// <returns>True: Success false:Fail</returns>
        public bool LoadAndSetView()
        {
            // Start and End debug entries bracket the method, and the finally block writes the End
            // entry on every exit, including the early return false after SetScanViewModel.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // On the batch manager path the job's saved filter and display sharp settings are
                // restored from the suspended job bean; the doc list and config test paths later
                // overwrite them with defaults.
                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // BeginInvoke queues the batch-folder notice on the main window dispatcher at
                    // Input priority, so it appears after this load finishes instead of blocking
                    // it; the Yes/No answer is not read.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(delegate
                    {
                        // The second argument is true only when the suspended job has a non-empty
                        // manual batch folder, and that folder name is what the message shows.
                        if (CommonFunc.IsSupportBatchFolder(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo, !string.IsNullOrEmpty(GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder)))
                        {
                            string message = string.Format(Strings.MsgUseBatchFolderInfo, GlobalVariablesModel.suspendJobBean.m_ManualInputBatchFolder);
                            Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                    }));

                    GlobalVariablesModel.m_FilterMode = GlobalVariablesModel.suspendJobBean.m_FilterMode;
                    GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(GlobalVariablesModel.suspendJobBean.m_DisplaySharp);
                }

                // QC and index jobs replace existing pages when scanning, and every other job
                // appends, so the scan mode depends only on the job type.
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() || GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                {
                    GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.REPLACESCAN;
                }
                else
                {
                    GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.ADDSCAN;
                }
                // Every edit mode is reset to its default here because these are shared globals,
                // and values left by the previously opened job would otherwise carry into this
                // one.
                GlobalVariablesModel.m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATE90;
                GlobalVariablesModel.m_EditMode = Util.Const.EDITDELETE_MODE.DELETE;
                GlobalVariablesModel.m_MarkMode = Util.Const.MARK_MODE.MARK;
                GlobalVariablesModel.m_UndoRedoMode = Util.Const.UNDOREDO_MODE.UNDO;
                GlobalVariablesModel.m_DisplayMode = Proc.Interface.Bean.SuspendJobBean.DISPLAY_MODE.BROWSE;
                GlobalVariablesModel.m_FitToMode = Util.Const.FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_TempFitToMode = Util.Const.FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_FileMode = Util.Const.FILE_MODE.INSERTFILE;
                // A freshly loaded job starts as unedited and with nothing to paste.
                GlobalVariablesModel.m_bEditedBatchJob = false;
                GlobalVariablesModel.m_bCanPaste = false;

                // For doc list and config test entry the filter is forced off and stream 1 with
                // display sharp 1 is used, replacing the batch manager values set earlier only on
                // those paths.
                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST
                    || GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    GlobalVariablesModel.m_FilterMode = Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTEROFF;
                    GlobalVariablesModel.m_iCurrentMultiStreamNumber = 1;
                    GlobalVariablesModel.m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP1;
                }

                // Uses the job state from the suspended job bean; LoadFromReviewingDisplayPage
                // passes the global job state instead.
                SetConfigTestModeView(GlobalVariablesModel.suspendJobBean.m_JobState);

                // Field index -1 together with an empty field ID means no field is selected when
                // the view opens.
                GlobalVariablesModel.MFIELD.m_iFieldIndex = -1;
                GlobalVariablesModel.MFIELD.m_strFieldID = string.Empty;
                GlobalVariablesModel.MFIELD.m_iToMultiImage = Util.Const.FIELD_MODE.BATCHMANAGERTOFULLPAGE;

                // Index mode gets the half-height field panel (68 instead of 136) with the field
                // view mode hidden; all other modes get the full panel.
                if (WorkSpaceInstance.Instance.CheckIsIndexMode())
                {
                    FieldModeViewHeight = 68;
                    FieldViewModeVisibility = false;
                }
                else
                {
                    FieldModeViewHeight = 136;
                    FieldViewModeVisibility = true;
                }
           
                // The thumbnails are built and the selection is restored except on the batch
                // manager path with reviewing display page enabled; that combination skips this
                // whole block and leaves the selection as it was.
                if (!GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage || GlobalVariablesModel.m_ScanFromViewMode != Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // A failure here returns false without a message or job restore from this
                    // method, unlike the catch blocks below.
                    if (!SetScanViewModel())
                    {
                        return false;
                    }

                    if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                    {
                        // Image-from-file comes from the job only on non-pro versions; on the pro
                        // version it is always false.
                        bImageFromFile = !GlobalVariablesModel.IsPSCProVersion() && GlobalVariablesModel.suspendJobBean.m_ImageFromFile;
                        List<ScanBrowseItemViewModel> lstItemSelected = new List<ScanBrowseItemViewModel>();
                        List<int> selectedPagesIndex = new List<int>();
                        selectedPagesIndex = GlobalVariablesModel.suspendJobBean.m_ListSelectedPagesIndex;
                        // The saved selection is replayed: each saved index that falls inside
                        // itemViewModel is checked and collected, and any index outside it is
                        // skipped. For example, saved {0, 5} with 3 items checks only item 0 and
                        // collects one item.
                        if (selectedPagesIndex != null && selectedPagesIndex.Count > 0)
                        {
                            for (int iTemp = 0; iTemp < selectedPagesIndex.Count; iTemp++)
                            {
                                if(itemViewModel!=null && selectedPagesIndex[iTemp] < itemViewModel.Count)
                                {
                                    itemViewModel[selectedPagesIndex[iTemp]].isChecked = true;
                                    lstItemSelected.Add(itemViewModel[selectedPagesIndex[iTemp]]);

                                    // The single-selection anchors are recorded only when exactly
                                    // one index was saved: its position in the list and its
                                    // IndexItem in the scan job. If that one index is out of
                                    // range, neither anchor is updated.
                                    if (selectedPagesIndex.Count == 1)
                                    {
                                        // Get Selected Index position.
                                        m_iSingleSelectedIndex = selectedPagesIndex[iTemp];
                                        m_iSingleSelectedIndexInScanJob = itemViewModel[selectedPagesIndex[iTemp]].IndexItem;
                                    }
                                }
                            }

                            // The collected items are passed with the first argument set to 1.
                            // When no selection was saved, the call uses 2 and passes no list.
                            CountCheckedDocuments(1, false, false, lstItemSelected);
                        }
                        else
                        {
                            CountCheckedDocuments(2, false);
                        }
                    }
                    else
                    {
                        // Selected Index position.
                        GlobalVariablesModel.m_iCurrentIndex = 0;
                        // Pages from other entry paths start at the first page, both in the view
                        // and in the scan job.
                        GlobalVariablesModel.m_iCurrentIndexScanJob = 0;
                        // Initializes with the first thumbnail as checked
                        itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                        // The checked item is read at m_iSingleSelectedIndex, which this branch
                        // does not set. If the list is empty, the indexer throws and the generic
                        // catch reports the error and restores the job.
                        List<ScanBrowseItemViewModel> lstItemSelected = new List<ScanBrowseItemViewModel>();
                        lstItemSelected.Add(itemViewModel[m_iSingleSelectedIndex]);
                        // Set to count checked documents
                        CountCheckedDocuments(1, false, false, lstItemSelected);
                    }
                }

                // Scan Edit Icons Enable/Disable based on ViewMode
                SetToolBarButtonVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);

                // The main window menu state is queued at Input priority, like the notice above,
                // so it is applied after this method returns.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(delegate
                {
                    Util.Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                }));

                // Window.Activate returns false when the window could not be brought to the
                // foreground, and in that case it is tried once more with the result ignored.
                if (App.mainWin != null)
                {
                    if (!App.mainWin.Activate())
                    {
                        App.mainWin.Activate();
                    }
                }

                return true;
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ere)
            {
                // A FaultException carrying a PSCProcException detail comes from the service call
                // path. It is caught before the general Exception and handled the same way, except
                // that the log entry and cleanup run in a different order.
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadAndSetView.ErrorCode:{0}", ere.Message));
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure shows the same message, then logs, releases memory and calls
                // RestoreJob(false), and the method reports false.
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanBrowseViewModel.{0}", ex.Message));
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Method to Load And Set View From ReadOnly
        /// </summary>
        /// <returns>True: Success false:Fail</returns>
        public bool LoadFromReviewingDisplayPage()
        {
            // Unlike LoadAndSetView, this path takes the filter and display sharp values from the
            // job-level globals. It does not rebuild thumbnails, restore the selection or reset
            // the field selection.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Set Filter Mode and Display Sharp mode
                GlobalVariablesModel.m_FilterMode = GlobalVariablesModel.m_JobFilterMode;
                GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(GlobalVariablesModel.m_iJobDisplaySharp);

                // The job state comes from the global m_strJobState rather than the suspended job
                // bean. The QC and index states, including their test variants, select replace
                // scan, and every other state selects add scan.
                SuspendJobBean.JOB_STATE jobState = GlobalVariablesModel.m_strJobState;
                if (jobState == SuspendJobBean.JOB_STATE.QC ||
                   jobState == SuspendJobBean.JOB_STATE.TEST_QC ||
                   jobState == SuspendJobBean.JOB_STATE.TEST_INDEX ||
                   jobState == SuspendJobBean.JOB_STATE.INDEX)
                {
                    GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.REPLACESCAN;
                }
                else
                {
                    GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.ADDSCAN;
                }

                // These are the same default edit modes that LoadAndSetView sets, so both entry
                // paths start editing from an identical state.
                GlobalVariablesModel.m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATE90;
                GlobalVariablesModel.m_EditMode = Util.Const.EDITDELETE_MODE.DELETE;
                GlobalVariablesModel.m_MarkMode = Util.Const.MARK_MODE.MARK;
                GlobalVariablesModel.m_UndoRedoMode = Util.Const.UNDOREDO_MODE.UNDO;
                GlobalVariablesModel.m_DisplayMode = Proc.Interface.Bean.SuspendJobBean.DISPLAY_MODE.BROWSE;
                GlobalVariablesModel.m_FitToMode = Util.Const.FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_TempFitToMode = Util.Const.FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_FileMode = Util.Const.FILE_MODE.INSERTFILE;
                GlobalVariablesModel.m_bEditedBatchJob = false;
                GlobalVariablesModel.m_bCanPaste = false;

                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST
                    || GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    // For doc list and config test entry this overrides the job filter and display
                    // sharp values that were applied at the top of the method.
                    GlobalVariablesModel.m_FilterMode = Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTEROFF;
                    GlobalVariablesModel.m_iCurrentMultiStreamNumber = 1;
                    GlobalVariablesModel.m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP1;
                }
                // The same job state drives both the config test view and the toolbar, keeping
                // them consistent with the scan mode chosen above.
                SetConfigTestModeView(jobState);

                //display fieldscan view
                FieldModeViewHeight = 136;
                // The full field panel is always shown here, without the index mode check that the
                // other loaders make.
                FieldViewModeVisibility = true;
                SetToolBarButtonVisibility(jobState);

                // The window is activated twice at most, as in LoadAndSetView, and the second
                // result is ignored.
                if (App.mainWin != null)
                {
                    if (!App.mainWin.Activate())
                    {
                        App.mainWin.Activate();
                    }
                }
                // Success here does not update the main window menu status, which LoadAndSetView
                // and LoadFromOtherView do.
                return true;
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ere)
            {
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadAndSetView.ErrorCode:{0}", ere.Message));
                return false;
            }
            catch (Exception ex)
            {
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanBrowseViewModel.{0}", ex.Message));
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Method to Load And Set View From Other View
        /// </summary>
        /// <returns>True: Success false:Fail</returns>
        public bool LoadFromOtherView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Each getter returns the existing view model for that view or null. If all four
                // are null, there is nothing to switch from, so false is returned without showing
                // a message or restoring the job.
                ScanBrowseViewModel scanBrowse = WorkSpaceInstance.Instance.getBrowseView();
                ScanThumbnailViewModel scanThumb = WorkSpaceInstance.Instance.getThumbnailView();
                ScanFullPageViewModel scanFullPage = WorkSpaceInstance.Instance.getFullPageView();
                ScanTwoPageViewModel scanTwoPage = WorkSpaceInstance.Instance.getTwoPageView();

                if (scanBrowse == null && scanThumb == null && scanFullPage == null && scanTwoPage == null)
                {
                    return false;
                }

                // Selected Index position.
                m_iSingleSelectedIndex = GlobalVariablesModel.m_iCurrentIndex;
                // The selection is taken from the global current index, so the page selected in
                // the previous view stays selected here, and the shift-select range starts from
                // that same page.
                m_iSingleSelectedIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                shiftSelectFirstIndex = m_iSingleSelectedIndex;

                // The same index mode rule as LoadAndSetView applies: a 68-high panel with field
                // view hidden in index mode, otherwise 136 and visible.
                if (WorkSpaceInstance.Instance.CheckIsIndexMode())
                {
                    FieldModeViewHeight = 68;
                    FieldViewModeVisibility = false;
                }
                else
                {
                    FieldModeViewHeight = 136;
                    FieldViewModeVisibility = true;
                }

                // Set Display sharp value
                DisplaySharp(GlobalVariablesModel.m_iCurrentMultiStreamNumber, true);

                // An empty thumbnail list leaves nothing to browse, so memory is released and the
                // job restored before returning false. This check comes after DisplaySharp has
                // already run.
                if (itemViewModel == null || itemViewModel.Count <= 0)
                {
                    ReleaseMemory();
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    return false;
                }

                // The grid width and focused item are copied from the browse view model only when
                // one exists; otherwise this instance keeps its current values.
                if (scanBrowse != null)
                {
                    UnitCount = scanBrowse.UnitCount;
                    m_iScanItemFocusedIndex = scanBrowse.m_iScanItemFocusedIndex;
                }

                SetConfigTestModeView(GlobalVariablesModel.suspendJobBean.m_JobState);
                SetToolBarButtonVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
                // Set Redo,undo property value
                IsRedoEnabled = ScanChannel.IsEnableRedo();
                // Undo and redo availability is queried from ScanChannel, so the buttons reflect
                // the edit history carried over from the previous view.
                IsUndoEnabled = ScanChannel.IsEnableUndo();

                // The menu status is queued on the dispatcher with the same six flags as in
                // LoadAndSetView.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(delegate
                {
                    Util.Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                }));

                // The window is activated once more if the first Activate call returns false.
                if (App.mainWin != null)
                {
                    if (!App.mainWin.Activate())
                    {
                        App.mainWin.Activate();
                    }
                }
                return true;
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ere)
            {
                // Failures are handled as in the other loaders, and the log entry names this
                // method.
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadFromOtherView.ErrorCode:{0}", ere.Message));
                return false;
            }
            catch (Exception ex)
            {
                string message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Util.Utilities.Instance.PSCMessageBox(message, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanBrowseViewModel.{0}", ex.Message));
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Method to Load And Set View From Scan Display Page Scan
        /// </summary>
        public void LoadFromScanDisplayPageScan()
        {
            // This loader returns nothing. A failure is only logged: no message is shown and the
            // job is not restored. The End entry is written after the try block, which still runs
            // because the catch swallows the exception.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                //display fieldscan view
                FieldModeViewHeight = 136;
                // The full field panel is always shown here, without checking index mode.
                FieldViewModeVisibility = true;

                // Initialize selected page postition.
                GlobalVariablesModel.m_iCurrentIndex = 0;
                // Both the view position and the scan job position restart at the first page.
                GlobalVariablesModel.m_iCurrentIndexScanJob = 0;

                // Same rule as LoadAndSetView: QC and index jobs replace pages, and all other jobs
                // append.
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() || GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                {
                    GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.REPLACESCAN;
                }
                else
                {
                    GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.ADDSCAN;
                }

                // These edit mode defaults match the other loaders, so a scan started from the
                // display page opens in the same editing state.
                GlobalVariablesModel.m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATE90;
                GlobalVariablesModel.m_EditMode = Util.Const.EDITDELETE_MODE.DELETE;
                GlobalVariablesModel.m_MarkMode = Util.Const.MARK_MODE.MARK;
                GlobalVariablesModel.m_UndoRedoMode = Util.Const.UNDOREDO_MODE.UNDO;
                GlobalVariablesModel.m_DisplayMode = Proc.Interface.Bean.SuspendJobBean.DISPLAY_MODE.BROWSE;
                GlobalVariablesModel.m_FitToMode = Util.Const.FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_TempFitToMode = Util.Const.FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_FileMode = Util.Const.FILE_MODE.INSERTFILE;
                GlobalVariablesModel.m_bEditedBatchJob = false;
                GlobalVariablesModel.m_bCanPaste = false;

                if (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST
                    || GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    // The doc list and config test paths force the filter off and use stream 1
                    // with display sharp 1.
                    GlobalVariablesModel.m_FilterMode = Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTEROFF;
                    GlobalVariablesModel.m_iCurrentMultiStreamNumber = 1;
                    GlobalVariablesModel.m_DisplaySharpMode = Util.Const.DISPLAYSHARP_MODE.DISPLAYSHARP1;
                }

                // The job state from the suspended job bean drives both the config test view and
                // the toolbar.
                SetConfigTestModeView(GlobalVariablesModel.suspendJobBean.m_JobState);

                // Scan Edit Icons Enable/Disable based on ViewMode
                SetToolBarButtonVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to LoadFromScanDisplayPageScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Get the page id for keyboard shortcut to specific direction
        /// </summary>
        /// <param name="direction">Direction towards which to select</param>
        /// <returns>Page id,Return -1 if no page found</returns>
        private int fourNeighbor(string direction)
        {
            // The result is a 1-based page number, because the bounds below accept 1 through
            // itemViewModel.Count. It is -1 when nothing is checked, the move would leave the
            // grid, the direction is unknown, or an exception occurs.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // iTemp serves only as a flag showing whether a checked thumbnail was found.
                int iTemp = 0;

                // Only the first checked thumbnail sets focusIndex, so with several checked the
                // move starts from the earliest one. If itemViewModel is null, or PageVal is not
                // an integer, the exception is caught and -1 is returned.
                foreach (ScanBrowseItemViewModel item in itemViewModel)
                {
                    if (item.isChecked == true)
                    {
                        focusIndex = int.Parse(item.PageVal);
                        iTemp++;
                        break;
                    }
                }
                if (iTemp == 0)
                {
                    return -1;
                }

                // Left and right step by one page, and up and down step by a whole row of
                // UnitCount pages. With UnitCount 4, focus 6 and 10 items: up is 2, down is 10,
                // left is 5 and right is 7. Left and right ignore row edges, so from focus 5 left
                // gives 4, the last page of the row above.
                int ileftIndex = focusIndex - 1;
                int irightIndex = focusIndex + 1;
                // to find upper index
                int iupperIndex = focusIndex - UnitCount;
                int ilowerIndex = focusIndex + UnitCount;

                // Direction strings are compared exactly, so only the lowercase "up", "down",
                // "left" and "right" are recognized.
                if (direction == "up")
                {
                    // From the first row the upper index is below 1. For example, with UnitCount 4
                    // and focus 3 it is -1, which means no page is found.
                    iupperIndex = iupperIndex < 1 ? -1 : iupperIndex;
                    return iupperIndex;
                }
                else if (itemViewModel != null && direction == "down")
                {
                    // A lower index past the last page is rejected. For example, with UnitCount 4,
                    // focus 9 and 10 items it is 13, which becomes -1.
                    ilowerIndex = ilowerIndex > itemViewModel.Count ? -1 : ilowerIndex;
                    return ilowerIndex;
                }
                else if (direction == "left")
                {
                    // Moving left from page 1 gives 0, which becomes -1.
                    ileftIndex = ileftIndex < 1 ? -1 : ileftIndex;
                    return ileftIndex;
                }
                else if (itemViewModel != null && direction == "right")
                {
                    // Moving right from the last page gives Count + 1, which becomes -1.
                    irightIndex = irightIndex > itemViewModel.Count ? -1 : irightIndex;
                    return irightIndex;
                }
                else
                {
                    // Any other direction string, or a down or right request while itemViewModel
                    // is null, returns -1.
                    return -1;
                }
            }
            catch (Exception er)
            {
                // Any failure while finding the neighbor, such as a PageVal that is not a number,
                // is logged and treated as no page found.
                LoggerPSC.Default.Error(string.Format("Failed to SetScanBrowseShortcut.ErrorCode:{0}", er.Message));
                return -1;
            }
            finally
            {
                // The End entry is written in finally, so it also follows each early return.
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }
    }
}
