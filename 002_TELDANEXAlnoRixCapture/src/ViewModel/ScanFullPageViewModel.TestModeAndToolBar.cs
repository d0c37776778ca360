/*
 * Adjusts the scan full-page view's toolbar and window state from static flags in
 * GlobalVariablesModel and from page data read through ScanChannel. It switches the main window
 * between the normal layout and one of three test layouts. It takes the filter mode from the first
 * page and builds the status-bar text for the current page. It clears every panel toggle except
 * the one matching a process type, and sets the scan, rotate and edit mode indicators. Each method
 * catches and logs its own exceptions, so callers never see a failure; main-window controls are
 * changed through App.mainWin.Dispatcher.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using System.Windows.Forms;
using System.Windows.Threading;
using Control = System.Windows.Controls.Control;
using MessageBox = System.Windows.MessageBox;
using System.Diagnostics;

using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Model;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanView
    /// </summary>
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region Method

        #region SetConfigTestModeView

        // Tuning用UI設定
        public void SetConfigTestModeView()
        {
            // Logs entry using the reflected method name; the matching End log below also runs
            // after a failure, because the catch handles every exception and does not rethrow.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Test layout applies when the view was opened from config test, or when the
                // suspended job is in any of the three test states; every other combination takes
                // the normal-batch branch at the bottom.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST
                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN
                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_QC
                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                {
                    // Invoke is synchronous, so the calling thread waits until the UI thread has
                    // run the lambda and all label and visibility changes are in place when the
                    // method returns; the string argument is passed as empty and the lambda body
                    // does not use it.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<string>
                        (
                            s =>
                            {
                                // Every normal mode button and its split line are collapsed except
                                // SplitLine1, so the bar holds only the single test toggle chosen
                                // below.
                                App.mainWin.MainWinMenu.Visibility = Visibility.Collapsed;
                                App.mainWin.ExitDocListView.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine1.Visibility = Visibility.Visible;
                                App.mainWin.ScanMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine2.Visibility = Visibility.Collapsed;
                                App.mainWin.QCMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine3.Visibility = Visibility.Collapsed;
                                App.mainWin.IndexMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine4.Visibility = Visibility.Collapsed;
                                App.mainWin.BatchManagerMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine5.Visibility = Visibility.Collapsed;

                                // The cancel button is relabeled for leaving the test, and suspend
                                // is hidden in every test state; only the normal-batch branch sets
                                // SuspendBatchVisibility back to true.
                                this.CancelBatchName = Strings.ButtonTestExit;
                                this.SuspendBatchVisibility = false;

                                // The config-test launch mode is checked before the job state, so
                                // it wins: for example, FROMCONFIGTEST with a job state of TEST_QC
                                // still gets the test-scan complete label and the TestScanMode
                                // toggle.
                                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST
                                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN)
                                {
                                    this.CompleteBatchName = Strings.ButtonTestCompleteScan;

                                    if (App.mainWin != null)
                                    {
                                        // Only this test-scan branch resets the information bar to
                                        // the normal brush; the QC and index branches leave its
                                        // background as it was.
                                        App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarNormal;
                                        // Exactly one of the three test toggles is made visible
                                        // and checked, together with the split line that follows
                                        // it; the other two toggles and their split lines are
                                        // collapsed.
                                        App.mainWin.TestScanMode.Visibility = Visibility.Visible;
                                        App.mainWin.TestScanMode.IsChecked = true;
                                        App.mainWin.SplitLine6.Visibility = Visibility.Visible;
                                        App.mainWin.TestQCMode.Visibility = Visibility.Collapsed;
                                        App.mainWin.SplitLine7.Visibility = Visibility.Collapsed;
                                        App.mainWin.TestIndexMode.Visibility = Visibility.Collapsed;
                                        App.mainWin.SplitLine8.Visibility = Visibility.Collapsed;

                                    }
                                }
                                else if (GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_QC)
                                {
                                    // QC test state: the complete button gets the QC label, and
                                    // TestQCMode with SplitLine7 becomes the only visible, checked
                                    // test toggle.
                                    this.CompleteBatchName = Strings.ButtonTestCompleteQC;

                                    if (App.mainWin != null)
                                    {
                                        App.mainWin.TestScanMode.Visibility = Visibility.Collapsed;
                                        App.mainWin.SplitLine6.Visibility = Visibility.Collapsed;
                                        App.mainWin.TestQCMode.Visibility = Visibility.Visible;
                                        App.mainWin.TestQCMode.IsChecked = true;
                                        App.mainWin.SplitLine7.Visibility = Visibility.Visible;
                                        App.mainWin.TestIndexMode.Visibility = Visibility.Collapsed;
                                        App.mainWin.SplitLine8.Visibility = Visibility.Collapsed;
                                    }
                                }
                                else if (GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                                {
                                    // Index test state: the complete button gets the index label,
                                    // and TestIndexMode with SplitLine8 becomes the only visible,
                                    // checked test toggle.
                                    this.CompleteBatchName = Strings.ButtonTestCompleteIndex;

                                    if (App.mainWin != null)
                                    {
                                        App.mainWin.TestScanMode.Visibility = Visibility.Collapsed;
                                        App.mainWin.SplitLine6.Visibility = Visibility.Collapsed;
                                        App.mainWin.TestQCMode.Visibility = Visibility.Collapsed;
                                        App.mainWin.SplitLine7.Visibility = Visibility.Collapsed;
                                        App.mainWin.TestIndexMode.Visibility = Visibility.Visible;
                                        App.mainWin.TestIndexMode.IsChecked = true;
                                        App.mainWin.SplitLine8.Visibility = Visibility.Visible;
                                    }
                                }
                            }
                        ), "");
                }
                else
                {
                    // The normal path sets the bound properties directly on the calling thread
                    // without the dispatcher, and it leaves the main-window menu and mode buttons
                    // as they are.
                    this.CompleteBatchName = Strings.btnCompleteBatch;
                    this.CancelBatchName = Strings.btnCancelBatch;
                    this.SuspendBatchVisibility = true;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, so a caller cannot tell whether the layout
                // was switched fully, partly or not at all.
                LoggerPSC.Default.Error(string.Format("Failed to SetConfigTestModeView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion // SetConfigTestModeView

        #region RefreshFilterMode

        /// <summary>
        /// RefreshFilterMode
        /// </summary>
        private void RefreshFilterMode()
        {
            try
            {
                // With no pages (count 0), nothing changes: m_FilterMode, the main-text visibility
                // and the filter buttons all keep their previous values.
                int iGetCount = this.ScanChannel.GetPageCount();
                if (iGetCount > 0)
                {
                    this.ScanViewMainTextVisibility = false;

                    // The filter kind of page 0 alone decides the global filter mode for the whole
                    // job; the other pages are not read.
                    PageInfo pageinfo = this.ScanChannel.GetPageInfo(0);
                    // The shared global is written before SetFilterVisibility is called, so that
                    // call runs after the new mode is stored.
                    GlobalVariablesModel.m_FilterMode = Utilities.ConvertFilterKind2Mode(pageinfo.Filter);

                    SetFilterVisibility();
                    // The main text is shown again only when a filter is active and
                    // m_iDisplaySharpTotalCount is 0 or less. For example, an active filter with a
                    // count of 0 shows StrNoFilterResult and calls SetNoImageButtonStatus, while
                    // FILTEROFF with a count of 0 leaves the text hidden.
                    if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF && GlobalVariablesModel.m_iDisplaySharpTotalCount <= 0)
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        SetNoImageButtonStatus();
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault carrying PSCProcException detail is shown to the user with
                // PROCESS_TYPE.NONE and then logged by its error code; any other exception is only
                // logged by message.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetMultiStream.ErrorCode:{0}", ex.Message));
            }
        }

        #endregion // RefreshFilterMode

        #region SetStatusMessage

        /// <summary>
        /// SetStatusMessage
        /// </summary>
        /// <param name="statusMsgFlg"></param>
        public void SetStatusMessage(Const.STATUSMSGFLG statusMsgFlg)
        {
            try
            {
                PageInfo page = null;
                // The page is looked up by m_iCurrentPageIndexInScanJob, while the page number
                // shown in the text comes from m_iCurrentPageIndex; the two indexes are separate
                // fields.
                page = this.ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);
                // When no page info comes back, the status text is cleared whatever flag was
                // passed.
                if (page != null)
                {
                    // MAINVIEW builds the full text and EMPTYVIEW clears it; any other flag value
                    // leaves the status bar text unchanged.
                    if (statusMsgFlg == Const.STATUSMSGFLG.MAINVIEW)
                    {
                        string strStatusMsg = string.Empty;
                        // Document count comes from GetGroupCount, and the job name is later
                        // wrapped by BracketString to form the first segment.
                        string strDocName_sec = GlobalVariablesModel.suspendJobBean.m_JobName;
                        string strDocTotalCount = this.ScanChannel.GetGroupCount().ToString();
                        string strPageTotalCount = this.ScanChannel.GetPageCount().ToString();
                        int iPageWidth = 0;
                        int iPageHeight = 0;
                        // Width and height are swapped for any orientation other than 0 or 180, so
                        // the text shows the page as displayed. For example, a page stored as 2480
                        // wide by 3508 high with ORIENTATION_90 is reported as 3508 by 2480.
                        if (page.Orientation == PageInfo.ORIENTATION.ORIENTATION_0 || page.Orientation == PageInfo.ORIENTATION.ORIENTATION_180)
                        {
                            iPageWidth = page.Width;
                            iPageHeight = page.Height;
                        }
                        else
                        {
                            iPageWidth = page.Height;
                            iPageHeight = page.Width;
                        }

                        // Converts the zero-based current index to the one-based number shown to
                        // the user, so index 0 is shown as page 1.
                        int iPageNo = m_iCurrentPageIndex + 1;
                        // Segments are joined with StatusMsg_SplitBrackets in the order: job name,
                        // document number of the total, page number of m_iDisplaySharpTotalCount,
                        // then bit depth, resolutions and size. PadLeft only widens the separator
                        // index, so 7 becomes "0007" and 12345 stays unchanged.
                        strStatusMsg = Utilities.BracketString(strDocName_sec)
                                        + Strings.StatusMsg_SplitBrackets
                                        + Utilities.GetStatusBarNumOfDocMsg(page.SeparatorIndex.ToString().PadLeft(4, '0'), strDocTotalCount)
                                        + Strings.StatusMsg_SplitBrackets
                                        + Utilities.GetStatusBarNumOfPageMsg(iPageNo.ToString(), GlobalVariablesModel.m_iDisplaySharpTotalCount.ToString())
                                        + Strings.StatusMsg_SplitBrackets
                                        + Utilities.GetStatusBarPageMsg(page.BitCount.ToString(), page.ResolutionY.ToString(), page.ResolutionX.ToString(), iPageWidth.ToString(), iPageHeight.ToString());
                        // BeginInvoke queues the update and returns at once, so the text can
                        // change after this method has finished; the closure captures the finished
                        // string.
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                            new Action(
                                () => { App.mainWin.StatusMessage.Text = strStatusMsg; }));
                    }
                    else if (statusMsgFlg == Const.STATUSMSGFLG.EMPTYVIEW)
                    {
                        // Also queued asynchronously; a MAINVIEW update queued earlier would still
                        // be applied before this clear, since both use the same priority.
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                new Action(
                                    () => { App.mainWin.StatusMessage.Text = string.Empty; }));
                    }
                }
                else
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                               new Action(
                                () => { App.mainWin.StatusMessage.Text = string.Empty;}));
                }

            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Message));
            }
        }

        #endregion  // SetStatusMessage

        #region SetStoryboardUnchecked
        /// <summary>
        /// Sets every panel toggle flag to false except the one paired with processType, and leaves
        /// that one unchanged rather than setting it true. For example, ROTATE180 clears everything
        /// but IsRotate180PanelChecked. A process type paired with no flag clears them all.
        /// </summary>
        public void SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE processType, bool bResetFieldSelected = false, bool bMainWindowMenu = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (processType != CommonFunc.PROCESS_TYPE.SCAN)
                {
                    this.IsScanPanelChecked = false;
                }
                // Some pairs do not follow the flag names: ADD_SCAN keeps the assisted add-scan
                // flag and REPLACE keeps the assisted replace flag, while REPLACESCAN keeps the
                // plain replace flag.
                if (processType != CommonFunc.PROCESS_TYPE.ADD_SCAN)
                {
                    this.IsAssistedAddScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.REPLACESCAN)
                {
                    this.IsReplaceScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.REPLACE)
                {
                    this.IsAssistedReplaceScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION)
                {
                    this.IsAfterScanCorrectionPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ROTATE90)
                {
                    this.IsRotatePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ROTATENEGATIVE90)
                {
                    this.IsRotateNegative90PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.ROTATE180)
                {
                    this.IsRotate180PanelChecked = false;
                }
                // DELETE is paired with the edit panel flag, OFF further down with the filter-off
                // flag, UNKNOWN with the unindexed flag and SAVEASTIFF with the file flag.
                if (processType != CommonFunc.PROCESS_TYPE.DELETE)
                {
                    this.IsEditPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CUT)
                {
                    this.IsCutPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.COPY)
                {
                    this.IsCopyPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.PASTE)
                {
                    this.IsPastePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.SPLIT)
                {
                    this.IsSplitDocPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MERGE)
                {
                    this.IsMergeDocPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MARK)
                {
                    this.IsMarkPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.UNMARK)
                {
                    this.IsUnmarkPanelChecked = false;
                }
                // UNDOREDO is paired with the undo/redo flag and REDO with the separate redo flag,
                // so clearing one never spares the other.
                if (processType != CommonFunc.PROCESS_TYPE.UNDOREDO)
                {
                    this.IsUndoRedoPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.REDO)
                {
                    this.IsRedoPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.BROWSE)
                {
                    this.IsBrowsePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.THUMBNAIL)
                {
                    this.IsThumbnailPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FULLPAGE)
                {
                    this.IsFullPagePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.TWOPAGE)
                {
                    this.IsTwoPagePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FITTOSCALE)
                {
                    this.IsFitToScalePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FITTOWIDTH)
                {
                    this.IsFitToWidthPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.FITTOWHOLE)
                {
                    this.IsFitToWholePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.OFF)
                {
                    this.IsFilterOffPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MULTIFEED)
                {
                    this.IsMultifeedPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.AIQC)
                {
                    this.IsAIQCPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.BLANKPAGE)
                {
                    this.IsBlankPagePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.MarkView)
                {
                    this.IsMarkViewPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.UNKNOWN)
                {
                    this.IsUnindexedPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP1)
                {
                    this.IsDisplaySharp1PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP2)
                {
                    this.IsDisplaySharp2PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.DISPLAYSHARP3)
                {
                    this.IsDisplaySharp3PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.SAVEASTIFF)
                {
                    this.IsFilePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.PRINT)
                {
                    this.IsPrintPanelChecked = false;
                }

                // The field selection is reset only on request, and only when none of the
                // draw-zone, magnifier or zoom-on-rectangle tools is active, so a selection being
                // used by those tools is kept.
                if (bResetFieldSelected)
                {
                    if (this.IsDrawZoneChecked == false
                        && this.IsMagnifierChecked == false
                        && this.IsZoomOnRectangleChecked == false)
                    {
                        // Focus moves to btnLostFocus only when the call does not come from the
                        // main window menu; WPF focus calls need the UI thread, and a failure
                        // there ends up in the catch below.
                        if (bMainWindowMenu == false)
                        {
                            this.view.btnLostFocus.Focus();
                        }
                        // If the right panel's DataContext is missing or is not a
                        // ScanFieldViewModel, the as-cast gives null and the selection step is
                        // skipped.
                        ScanFieldViewModel fieldvm = this.view.RightPanel.DataContext as ScanFieldViewModel;
                        if (fieldvm != null)
                        {
                            // -1 means no field is selected; the index is written only when a
                            // field is actually selected.
                            if (fieldvm.SelectedIndex != -1)
                            {
                                fieldvm.SelectedIndex = -1;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the message is logged, and the flags cleared before the failure stay
                // cleared.
                LoggerPSC.Default.Error(string.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SetToolBarButtonVisibility

        /// <summary>
        /// SetToolBarButtonVisibility
        /// </summary>
        public void SetToolBarButtonVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The indicator setters run in this fixed order. SetScanVisibility,
            // SetRotateVisibility and SetEditVisibility each catch and log their own exceptions,
            // so a failure inside one of them does not stop the later setters; this outer catch
            // handles anything else and ends the sequence.
            try
            {
                // Scanモード表示設定
                SetScanVisibility();

                //Rotateモード表示設定
                SetRotateVisibility();

                //Editモード表示設定
                SetEditVisibility();

                //Markモード表示設定
                SetMarkVisibility();

                //UndoRedoモード表示設定
                SetUndoRedoVisibility();

                //表示モード表示設定
                SetDisplayModeVisibility();

                //FittoModeモード表示設定
                SetFittoModeVisibility();

                //Filterモード表示設定
                SetFilterVisibility();

                //DisplaySharpモード表示設定
                SetDisplaySharpVisibility();

                //Fileモード表示設定
                SetFileVisibility();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanFullPageModelVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetScanVisibility
        /// </summary>
        private void SetScanVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // QC and index jobs drive the *Visibility flags, and all other jobs drive the
                // separate *ModeVisibility flags. The branch that is not taken leaves its five
                // flags exactly as they were.
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() || GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                {
                    // All five flags are cleared first and at most one is set again from
                    // m_ScanMode. For example, ASSISTEDREPLACESCAN in a QC job leaves only
                    // AssistedReplaceScanVisibility true, while a scan mode matching none of the
                    // five leaves all five false.
                    this.AddScanVisibility = false;
                    this.AssistedAddScanVisibility = false;
                    this.ReplaceScanVisibility = false;
                    this.AssistedReplaceScanVisibility = false;
                    this.AfterScanCorrectionVisibility = false;
                    if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ADDSCAN)
                    {
                        this.AddScanVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDADDSCAN)
                    {
                        this.AssistedAddScanVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.REPLACESCAN)
                    {
                        this.ReplaceScanVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDREPLACESCAN)
                    {
                        this.AssistedReplaceScanVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                    {
                        this.AfterScanCorrectionVisibility = true;
                    }
                }
                else
                {
                    // Same reset-then-pick rule for the *ModeVisibility set, so after this branch
                    // at most one of the five is true.
                    this.AddScanModeVisibility = false;
                    this.AssistedAddScanModeVisibility = false;
                    this.ReplaceScanModeVisibility = false;
                    this.AssistedReplaceScanModeVisibility = false;
                    this.AfterScanCorrectionModeVisibility = false;
                    if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ADDSCAN)
                    {
                        this.AddScanModeVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDADDSCAN)
                    {
                        this.AssistedAddScanModeVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.REPLACESCAN)
                    {
                        this.ReplaceScanModeVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDREPLACESCAN)
                    {
                        this.AssistedReplaceScanModeVisibility = true;
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                    {
                        this.AfterScanCorrectionModeVisibility = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetRotateVisibility
        /// </summary>
        private void SetRotateVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Clears all three rotate indicators and then sets at most one from m_RotateMode;
                // a rotate mode other than the three listed leaves all three hidden.
                this.Rotate90ModeVisibility = false;
                this.RotateNegative90ModeVisibility = false;
                this.Rotate180ModeVisibility = false;
                if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATE90)
                {
                    this.Rotate90ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATENEGATIVE90)
                {
                    this.RotateNegative90ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATE180)
                {
                    this.Rotate180ModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetRotateVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetEditVisibility
        /// </summary>
        private void SetEditVisibility()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Clears all six edit indicators and then sets at most one from m_EditMode. For
                // example, MERGEDOC shows only MergeDocModeVisibility, and an unmatched mode shows
                // none.
                this.DeleteModeVisibility = false;
                this.CutModeVisibility = false;
                this.CopyModeVisibility = false;
                this.PasteModeVisibility = false;
                this.SplitDocModeVisibility = false;
                this.MergeDocModeVisibility = false;
                if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.DELETE)
                {
                    this.DeleteModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.CUT)
                {
                    this.CutModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.COPY)
                {
                    this.CopyModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.PASTE)
                {
                    this.PasteModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.SPLITDOC)
                {
                    this.SplitDocModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.MERGEDOC)
                {
                    this.MergeDocModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                // Flags cleared before a failure stay false, so the edit indicators can end up all
                // hidden after an error.
                LoggerPSC.Default.Error(string.Format("Failed to SetEditVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion // SetToolBarButtonVisibility

        #endregion // Method
    }
}
