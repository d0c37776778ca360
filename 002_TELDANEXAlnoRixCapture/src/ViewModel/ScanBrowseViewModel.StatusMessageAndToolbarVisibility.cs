/*
 * Keeps the scan/browse workspace's toolbar flags in step with shared global modes and writes the
 * text of the main window's status bar. SetStoryboardUnchecked clears every control panel checked
 * flag except the one that matches the given process type. SetStatusMessage builds one status line
 * from the job name, the document group count from ScanChannel and the data of the selected page,
 * then queues it to the UI thread. SetToolBarButtonVisibility runs a fixed chain of helpers. Each
 * helper sets all flags in its group false and then sets the single flag that matches the current
 * mode in GlobalVariablesModel. Each method logs its exceptions and does not rethrow them.
 */
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View;
using Microsoft.Win32;
using System;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region Public Methods
        /// <summary>
        ///To unchecked all Control Panel's Storyboard(ON<-->OFF)
        /// </summary>
        /// <param name="processType">Process Type</param>
        public void SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE processType)
        {
            // Start and End debug entries bracket the work, and the End entry is written even when
            // the catch below runs.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Each test below clears one panel's checked flag unless processType names that
                // panel. The matching flag is left as it was and is never set true here. For
                // example, CUT_ON clears every flag except IsCutPanelChecked, so a cut panel that
                // is already open stays open. A process type that matches no test clears every
                // panel.
                if (processType != CommonFunc.PROCESS_TYPE.ADDSCAN_ON)
                {
                    IsScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN_ON)
                {
                    IsAssistedAddScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.REPLACESCAN_ON)
                {
                    IsReplaceScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ASSISTEDREPLACESCAN_ON)
                {
                    IsAssistedReplaceScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION_ON)
                {
                    IsAfterScanCorrectionPanelChecked = false;
                }

                if (processType != CommonFunc.PROCESS_TYPE.ROTATE90_ON)
                {
                    IsRotatePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ROTATENEGATIVE90_ON)
                {
                    IsRotateNegative90PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ROTATE180_ON)
                {
                    IsRotate180PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.EDIT_ON)
                {
                    IsEditPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CUT_ON)
                {
                    IsCutPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.COPY_ON)
                {
                    IsCopyPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.PASTE_ON)
                {
                    IsPastePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.SPLITDOC_ON)
                {
                    IsSplitDocPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MERGEDOC_ON)
                {
                    IsMergeDocPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MARK_ON)
                {
                    IsMarkPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.UNMARK_ON)
                {
                    IsUnmarkPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.UNDO_ON)
                {
                    // UNDO_ON is the value that spares IsUndoRedoPanelChecked. REDO_ON spares
                    // IsRedoPanelChecked, which is a separate flag.
                    IsUndoRedoPanelChecked = false;//for undo and Redo - only one panel to show
                }
                if (processType != CommonFunc.PROCESS_TYPE.REDO_ON)
                {
                    IsRedoPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.BROWSE_ON)
                {
                    IsBrowsePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.THUMBNAIL_ON)
                {
                    IsThumbnailPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FULLPAGE_ON)
                {
                    IsFullPagePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.TWOPAGE_ON)
                {
                    IsTwoPagePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FITTOSCALE_ON)
                {
                    IsFitToScalePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FITTOWIDTH_ON)
                {
                    IsFitToWidthPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FITTOWHOLE_ON)
                {
                    IsFitToWholePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.REMOVEFILTER_ON)
                {
                    IsFilterOffPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MFDSET_ON)
                {
                    IsMultifeedPanelChecked = false;
                }
                // AIQCON has no _ON suffix, unlike the other values, so it is the value to pass to
                // keep IsAIQCPanelChecked.
                if (processType != CommonFunc.PROCESS_TYPE.AIQCON)
                {
                    IsAIQCPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.BLANKSETTING_ON)
                {
                    IsBlankPagePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MARKVIEW_ON)
                {
                    IsMarkViewPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.UNINDEXEDPATCHCODE_ON)
                {
                    IsUnindexedPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP1_ON)
                {
                    IsDisplaySharp1PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP2_ON)
                {
                    IsDisplaySharp2PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP3_ON)
                {
                    IsDisplaySharp3PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FILE_ON)
                {
                    IsFilePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.PRINT_ON)
                {
                    IsPrintPanelChecked = false;
                }
            }
            catch (Exception ex)
            {
                // The error is only logged. Flags cleared before the failing assignment stay
                // cleared, and later ones keep their old values.
                LoggerPSC.Default.Error(string.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Set StatusBar Message
        /// </summary>
        /// <param name="selectedindex">selected Item index</param>
        /// <param name="statusMsgFlg">StatusMessage flag</param>
        /// <param name="strDocName">document name</param>
        /// <param name="iDocPages">pages of documnet</param>
        public void SetStatusMessage(int selectedindex, STATUSMSGFLG statusMsgFlg, string strDocName, int iDocPages)
        {
            try
            {
                // With no items, the method returns before it reaches the dispatcher, so the
                // status bar keeps its previous text and is not cleared.
                if (null == itemViewModel || itemViewModel.Count <= 0)
                {
                    return;
                }
                var strStatusMsg = string.Empty;
                // The job name always leads the message, so flags that match none of the branches
                // below still give a bracketed job name on its own.
                string strJobName = GlobalVariablesModel.suspendJobBean.m_JobName;
                // The group count is read once here and shared by the document-number segments.
                // This service call is the likely source of the FaultException handled below.
                string strDocNoReGrouped = ScanChannel.GetGroupCount().ToString();
                string strPagesOfItemView = itemViewModel.Count.ToString();
                string strSelectedPageCount = SelectedPageCount.ToString();

                strStatusMsg = Utilities.BracketString(strJobName);

                ScanBrowseItemViewModel item;
                ScanBrowseItemViewModel itemSel;
                // In item view, the selected index comes from the check boxes rather than the
                // argument, whenever any item is checked.
                if (STATUSMSGFLG.ITEMVIEW == statusMsgFlg)
                {
                    foreach (ScanBrowseItemViewModel tmpItem in itemViewModel)
                    {
                        // When several items are checked, the last one in list order wins. The
                        // argument selectedindex is kept only when no item is checked.
                        if (tmpItem.isChecked == true)
                        {
                            // PageVal is 1-based text, so "3" gives index 2. Text that is not a
                            // number makes int.Parse throw, and the general catch below logs it.
                            selectedindex = int.Parse(tmpItem.PageVal) - 1;
                        }
                    }
                    // If no item is checked and the caller passed -1, the status bar is cleared on
                    // the UI thread and nothing else is built.
                    if (selectedindex == -1)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                        {
                            App.mainWin.StatusMessage.Text = string.Empty;
                        }));
                        return;
                    }

                    // Any index outside the list throws from the indexer, and the general catch
                    // below logs it.
                    item = itemViewModel[selectedindex];
                    // The segments are joined with StatusMsg_SplitBrackets: the document name with
                    // the group count, then the page number with the total item count, then depth,
                    // Y and X resolution, height and width.
                    strStatusMsg += Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarNumOfDocMsg(item.documentImageName, strDocNoReGrouped)
                        + Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarNumOfPageMsg(item.PageVal, itemViewModel.Count.ToString())
                        + Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarPageMsg(item.DepthVal
                            , item.ResolutionY
                            , item.ResolutionX
                            , item.HeightVal
                            , item.WidthVal);
                }
                else if (STATUSMSGFLG.ITEMVIEW == statusMsgFlg)
                {
                    // This branch tests the same ITEMVIEW flag as the branch above, so control
                    // only reaches it when that first test did not match.
                    itemSel = itemViewModel[selectedindex];
                    strStatusMsg += Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarNumOfDocMsg(itemSel.documentImageName, strDocNoReGrouped)
                        + Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarNumOfPageMsg(itemSel.PageVal, itemViewModel.Count.ToString())
                        + Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarPageMsg(itemSel.DepthVal
                            , itemSel.ResolutionY
                            , itemSel.ResolutionX
                            , itemSel.HeightVal
                            , itemSel.WidthVal);
                }
                else if (STATUSMSGFLG.LINEVIEW == statusMsgFlg)
                {
                    // Line view uses the document name and page count from the arguments instead
                    // of an item, so selectedindex is not read here.
                    strStatusMsg += Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarNumOfDocMsg(strDocName, strDocNoReGrouped)
                        + Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarDocPagesMsg(iDocPages);
                }
                else if (STATUSMSGFLG.OTHERVIEW == statusMsgFlg)
                {
                    // Other views show totals only: the group count, the item count and
                    // SelectedPageCount, all read at the top of the method.
                    strStatusMsg += Strings.StatusMsg_SplitBrackets
                        + Utilities.GetStatusBarTotalDocPageInfo(strDocNoReGrouped, strPagesOfItemView, strSelectedPageCount);
                }
                else if (STATUSMSGFLG.EMPTYVIEW == statusMsgFlg)
                {
                    // Empty view replaces the whole message, job name included, so the status bar
                    // is cleared.
                    strStatusMsg = string.Empty;
                }

                // BeginInvoke queues the update to the main window's UI thread and returns without
                // waiting. The text is therefore set later, from the strStatusMsg value the
                // delegate captures.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    if (App.mainWin != null)
                    {
                        App.mainWin.StatusMessage.Text = strStatusMsg;
                    }
                    // Logging happens inside the queued delegate, so the log entry records the
                    // text as it is actually applied.
                    LoggerPSC.Default.Info("Set StatusMsg:" + strStatusMsg);
                }));
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault that carries PSCProcException details is shown to the user and
                // logged by its error code. C# requires this specific catch to come before the
                // general one.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, and the status bar keeps whatever text it
                // had.
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// To set visibility of controlpanel and job status based on Job mode
        /// </summary>
        /// <param name="JobState">Suspend/Resume</param>
        public void SetToolBarButtonVisibility(SuspendJobBean.JOB_STATE JobState)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Only the scan group depends on JobState. Each later call reads its own mode from
                // GlobalVariablesModel, so the calls do not rely on one another's order.
                SetScanVisibility(JobState);
                // SetScanVisibility through SetFittoModeVisibility each catch and log their own
                // exceptions, so a failure in one of them does not skip the calls that follow.
                SetRotateVisibility();
                SetEditVisibility();
                SetMarkVisibility();
                SetUndoRedoVisibility();
                SetDisplayModeVisibility();
                SetFittoModeVisibility();
                SetFilterVisibility();
                SetDisplaySharpVisibility();
                SetFileVisibility();
            }
            catch (Exception ex)
            {
                // This catch handles only exceptions that escape a helper, and every call after
                // the failing one is then skipped.
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseViewModelVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Set Visibility
        /// <summary>
        /// To set visibility of Scan control panel and job status based on Job mode
        /// </summary>
        /// <param name="JobState">Suspend/Resume</param>
        private void SetScanVisibility(SuspendJobBean.JOB_STATE JobState)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Scan-stage job states (scan, test scan) drive the *Visibility
                // flags; every other state drives the separate *ModeVisibility flags. Each branch
                // leaves the other set of flags unchanged.
                switch (JobState)
                {
                    // SCAN and TEST_SCAN share one branch. Any other job state, including values
                    // added later, falls to default.
                    case SuspendJobBean.JOB_STATE.SCAN:
                    case SuspendJobBean.JOB_STATE.TEST_SCAN:
                        AddScanVisibility = false;
                        AssistedAddScanVisibility = false;
                        ReplaceScanVisibility = false;
                        AssistedReplaceScanVisibility = false;
                        AfterScanCorrectionVisibility = false;
                        // If m_ScanMode matches none of the five modes, all five flags in this
                        // group stay false.
                        if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.ADDSCAN)
                        {
                            AddScanVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.ASSISTEDADDSCAN)
                        {
                            AssistedAddScanVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.REPLACESCAN)
                        {
                            ReplaceScanVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.ASSISTEDREPLACESCAN)
                        {
                            AssistedReplaceScanVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.AFTERSCANCORRECTION)
                        {
                            AfterScanCorrectionVisibility = true;
                        }
                        break;
                    // This branch resets only the *ModeVisibility flags. The *Visibility flags
                    // keep whatever the last scan-state call left them as.
                    default:
                        AddScanModeVisibility = false;
                        AssistedAddScanModeVisibility = false;
                        ReplaceScanModeVisibility = false;
                        AssistedReplaceScanModeVisibility = false;
                        AfterScanCorrectionModeVisibility = false;
                        // The same five-way choice as above. A scan mode outside the list leaves
                        // every mode flag false.
                        if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.ADDSCAN)
                        {
                            AddScanModeVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.ASSISTEDADDSCAN)
                        {
                            AssistedAddScanModeVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.REPLACESCAN)
                        {
                            ReplaceScanModeVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.ASSISTEDREPLACESCAN)
                        {
                            AssistedReplaceScanModeVisibility = true;
                        }
                        else if (GlobalVariablesModel.m_ScanMode == SCAN_MODE.AFTERSCANCORRECTION)
                        {
                            AfterScanCorrectionModeVisibility = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // If the exception is thrown after the reset, some flags may already be false
                // while the flag for the current mode is not yet set true.
                LoggerPSC.Default.Error(string.Format("Failed to SetScanVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// To set visibility of Rotate control panel based on Rotate mode
        /// </summary>
        private void SetRotateVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All three flags are reset first, so at most one rotate indicator is true
                // afterwards.
                Rotate90ModeVisibility = false;
                RotateNegative90ModeVisibility = false;
                Rotate180ModeVisibility = false;

                // A rotate mode other than these three leaves every rotate flag false.
                if (GlobalVariablesModel.m_RotateMode == EDITROTATE_MODE.ROTATE90)
                {
                    Rotate90ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_RotateMode == EDITROTATE_MODE.ROTATENEGATIVE90)
                {
                    RotateNegative90ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_RotateMode == EDITROTATE_MODE.ROTATE180)
                {
                    Rotate180ModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetRotateVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// To set visibility of Edit control panel and job status based on Edit mode
        /// </summary>
        private void SetEditVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All six flags are reset first, and exactly one is set true again below.
                DeleteModeVisibility = false;
                CutModeVisibility = false;
                CopyModeVisibility = false;
                PasteModeVisibility = false;
                SplitDocModeVisibility = false;
                MergeDocModeVisibility = false;

                // The checks run in order. Any edit mode that is not DELETE, CUT, COPY, PASTE or
                // SPLITDOC falls to the final else and turns on the merge indicator.
                if (GlobalVariablesModel.m_EditMode == EDITDELETE_MODE.DELETE)
                {
                    DeleteModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == EDITDELETE_MODE.CUT)
                {
                    CutModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == EDITDELETE_MODE.COPY)
                {
                    CopyModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == EDITDELETE_MODE.PASTE)
                {
                    PasteModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == EDITDELETE_MODE.SPLITDOC)
                {
                    SplitDocModeVisibility = true;
                }
                else
                {
                    // Because this is a plain else, this group never ends with all flags false,
                    // unlike the other groups.
                    MergeDocModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetEditVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// To set visibility of Mark control panel and job status based on Mark mode
        /// </summary>
        private void SetMarkVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The mark group has two states. Any other MARK_MODE value leaves both flags
                // false.
                MarkModeVisibility = false;
                UnmarkModeVisibility = false;

                if (GlobalVariablesModel.m_MarkMode == MARK_MODE.MARK)
                {
                    MarkModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_MarkMode == MARK_MODE.UNMARK)
                {
                    UnmarkModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetMarkVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// To set visibility of Undo and Redo control panel and job status based on Undo and Redo mode
        /// </summary>
        private void SetUndoRedoVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Undo and redo are reset together and at most one is set again. A mode other than
                // UNDO or REDO hides both.
                UndoModeVisibility = false;
                RedoModeVisibility = false;

                if (GlobalVariablesModel.m_UndoRedoMode == UNDOREDO_MODE.UNDO)
                {
                    UndoModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_UndoRedoMode == UNDOREDO_MODE.REDO)
                {
                    RedoModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetUndoRedoVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// To set visibility of DisplayMode control panel and job status based on DisplayMode mode
        /// </summary>
        private void SetDisplayModeVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The four display-mode flags are reset first. The one chosen comes from
                // m_DisplayMode, the DISPLAY_MODE enum nested in SuspendJobBean.
                BrowseModeVisibility = false;
                ThumbnailModeVisibility = false;
                FullPageModeVisibility = false;
                TwoPageModeVisibility = false;

                // A display mode outside these four leaves all four flags false.
                if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.BROWSE)
                {
                    BrowseModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.THUMBNAIL)
                {
                    ThumbnailModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.FULLPAGE)
                {
                    FullPageModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.TWOPAGE)
                {
                    TwoPageModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetDisplayModeVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// To set visibility of Fittoscale control panel and job status based on Scan mode
        /// </summary>
        private void SetFittoModeVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This group reads m_TempFitToMode, not a separate fit-to field, so it follows
                // that field's value.
                FitToScaleModeVisibility = false;
                FitToWidthModeVisibility = false;
                FitToWholeModeVisibility = false;

                // At most one of the three flags ends true. Any other FITTO_MODE value leaves all
                // three false.
                if (GlobalVariablesModel.m_TempFitToMode == FITTO_MODE.FITTOSCALE)
                {
                    FitToScaleModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_TempFitToMode == FITTO_MODE.FITTOWIDTH)
                {
                    FitToWidthModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_TempFitToMode == FITTO_MODE.FITTOWHOLE)
                {
                    FitToWholeModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                // After this error is logged, SetToolBarButtonVisibility continues with the next
                // helper in its chain.
                LoggerPSC.Default.Error(string.Format("Failed to SetFittoModeVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
