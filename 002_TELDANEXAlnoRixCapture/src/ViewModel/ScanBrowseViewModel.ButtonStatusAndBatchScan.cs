/*
 * Disables and re-enables the scan-browse screen's commands, menu items and storyboard panels
 * around scan and edit operations, and starts a batch scan. BatchScan first calls the PROCESS_TYPE
 * overload of SetButtonStatus to clear the batch buttons. It may then take a batch folder string
 * from the command line or from a modal dialog, report a start event and call
 * ScanChannel.BatchScan. It then hands the rest of the work to a background worker that runs
 * Worker_ScanDisplayEndWork and BatchScanWorkerCompleted. The bool overload of SetButtonStatus
 * switches off nearly every edit, view and file command. The two ResetButtonStatus overloads
 * switch them back on, and the parameterless one also restores the single checked item. These
 * methods share GlobalVariablesModel flags such as m_bEditedBatchJob, m_bIsScanning and
 * m_bIsScanCancelled, and the early exits in BatchScan call ResetButtonStatus(true, false) and
 * navigate back so the screen does not stay locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using TELDANEX.AlnoRix.Capture.View;
using System.Windows;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System.Reflection;
using System.Drawing.Printing;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region refresh

        /// <summary>
        /// control button status
        /// </summary>
        private void SetButtonStatus(TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE iScanType)
        {
            // Each method here logs a Debug line with the method name at start and at end, so the
            // two lines bracket the call in the log.
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));

            try
            {
                // These four flags are cleared before any branching, so every process type starts
                // with complete, suspend and cancel batch disabled. Only the default branch of the
                // switch below changes more.
                ButtonEnabled = false;
                IsCompleteBatchEnabled = false;
                IsSuspendBatchOpenEnabled = false;
                IsCancelBatchEnabled = false;

                // For any type other than these five, the global edited flag is set. For example,
                // BATCH_SCAN or BATCH_DISP leaves m_bEditedBatchJob as it was, while
                // BATCH_SCAN_IMP sets it to true.
                if (iScanType != CommonFunc.PROCESS_TYPE.SCAN_DISP_CHG_MAX
                    && iScanType != CommonFunc.PROCESS_TYPE.BATCH_DISP
                    && iScanType != CommonFunc.PROCESS_TYPE.FETCH_AIQCIMG
                    && iScanType != CommonFunc.PROCESS_TYPE.BATCH_SCAN
                    && iScanType != CommonFunc.PROCESS_TYPE.SHOW_IMP_WINDOW)
                {
                    GlobalVariablesModel.m_bEditedBatchJob = true;
                }

                // Called with NONE for every process type, before the switch, so it runs whether
                // or not the workspace is asked to do anything further.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                switch (iScanType)
                {
                    // These scan types fall through to a bare break, so the workspace's own button
                    // handling is skipped. When BatchScan passes BATCH_SCAN, only the four flags
                    // above and the storyboard reset take effect.
                    case CommonFunc.PROCESS_TYPE.BATCH_SCAN:
                    case CommonFunc.PROCESS_TYPE.SHOW_IMP_WINDOW:
                    case CommonFunc.PROCESS_TYPE.BATCH_SCAN_IMP:
                    case CommonFunc.PROCESS_TYPE.BATCH_SCAN_BLANK:
                    case CommonFunc.PROCESS_TYPE.BATCH_SCAN_PAGE:
                    case CommonFunc.PROCESS_TYPE.ALLN_SCAN:
                        break;

                    default:

                        // Every type not listed above, for example SCAN_DISP_CHG_MAX, is passed on
                        // to the workspace, which applies its own status changes for that type.
                        WorkSpaceInstance.Instance.SetButtonStatus(iScanType);

                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failure partway through leaves the
                // flags that were already cleared at false.
                LoggerPSC.Default.Error(string.Format("Failed to InitButtonStatus.ErrorCode:{0}",
                      ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Display Scan Information
        /// </summary>
        /// <param name="iScanType"></param>
        public void SetDisplayScanStatus(TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
            // Public entry point for other classes. It adds only the Start/End logging around the
            // private PROCESS_TYPE overload.
            SetButtonStatus(iScanType);
            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Control button enable or disenable
        /// </summary>
        private void SetButtonStatus(bool bScanSet = false)
        {
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
            try
            {
                // Unlike the PROCESS_TYPE overload, this overload marks the job as edited every
                // time, whatever operation is starting.
                GlobalVariablesModel.m_bEditedBatchJob = true;
                // All six menu arguments are false here. ResetButtonStatus later passes true,
                // true, false, false, true, true, so the third and fourth menu items stay off in
                // both states.
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);

                // Shows the event block list while the operation runs. The parameterless
                // ResetButtonStatus hides it again.
                EventBlockListVisibility = true;

                // Change the input button status
                if (bScanSet)
                {
                    // With bScanSet true, only the magnifier and zoom-rectangle tools are
                    // disabled. With false, only the three fit buttons are disabled. In either
                    // case the other group keeps whatever state it had.
                    IsMagnifierEnabled = false;
                    IsZoomOnRectangleEnabled = false;
                }
                else
                {
                    IsFitToScaleEnabled = false;
                    IsFitToWidthEnabled = false;
                    IsFitToWholeEnabled = false;
                }

                IsAddScanEnabled = false;

                // In ASC replace mode the ASC field panel is shown at height 170 and after-scan
                // correction is disabled. Otherwise the panel is hidden at height 136 and
                // IsAfterScanCorrectionEnabled is left untouched.
                if (m_bASCReplaceEnabled)
                {
                    ASCFiledModeVisibility = true;
                    ASCModeViewHeight = 170;
                    IsAfterScanCorrectionEnabled = false;
                }
                else
                {
                    ASCFiledModeVisibility = false;
                    ASCModeViewHeight = 136;
                }

                IsAssistedAddScanEnabled = false;
                IsReplaceScanEnabled = false;
                IsAssistedReplaceScanEnabled = false;

                // Change the edit button status
                IsRotate90Enabled = false;
                IsRotateNegative90Enabled = false;
                IsRotate180Enabled = false;
                IsDeleteEnabled = false;
                IsCutEnabled = false;
                IsCopyEnabled = false;
                IsPasteEnabled = false;
                IsSplitDocEnabled = false;
                IsMergeDocEnabled = false;
                // The mark state is stored in a field here. The two OnPropertyChanged calls that
                // follow make bindings re-read both IsMarkEnabled and IsUnmarkEnabled.
                _MarkEnableFlag = false;
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
                IsUndoEnabled = false;
                IsRedoEnabled = false;

                // Change view button status
                IsThumbnailViewEnabled = false;
                IsFullPageViewEnabled = false;
                IsTwoPageViewEnabled = false;
                IsMinusEnabled = false;
                IsPlusEnabled = false;
                IsFilterOffEnabled = false;
                IsMultifeedViewEnabled = false;
                IsAIQCViewEnabled = false;
                IsBlankPageViewEnabled = false;
                IsMarkViewEnabled = false;
                IsUnIndexedViewEnabled = false;

                // Change display sheet  button status
                IsDisplaySharp1Enabled = false;
                IsDisplaySharp2Enabled = false;
                IsDisplaySharp3Enabled = false;

                // Change the file button status
                IsInsertFileEnabled = false;
                IsPrintEnabled = false;

                IsCompleteBatchEnabled = false;
                IsSuspendBatchOpenEnabled = false;
                IsCancelBatchEnabled = false;

                // Change storybord status
                if (view != null)
                {
                    // The view's storyboard checkboxes are disabled directly, and only when a view
                    // is attached. With no view, only the view-model flags above change.
                    // ResetButtonStatus() re-enables this same list of 38 panels.
                    view.checkBoxScanPanel.IsEnabled = false;
                    view.checkBoxAssistedAddScanPanel.IsEnabled = false;
                    view.checkBoxReplaceScanPanel.IsEnabled = false;
                    view.checkBoxAssistedReplaceScanPanel.IsEnabled = false;
                    view.checkBoxAfterScanCorrectionPanel.IsEnabled = false;
                    view.checkBoxReplacePanel.IsEnabled = false;
                    view.checkBoxAssistedReplacePanel.IsEnabled = false;
                    view.checkBoxASCorrectionPanel.IsEnabled = false;
                    view.checkBoxAddScanPanel.IsEnabled = false;
                    view.checkBoxAssistedAddPanel.IsEnabled = false;
                    view.checkBoxRotatePanel.IsEnabled = false;
                    view.checkBoxRotateNegative90Panel.IsEnabled = false;
                    view.checkBoxRotate180Panel.IsEnabled = false;
                    view.checkBoxEditPanel.IsEnabled = false;
                    view.checkBoxCutPanel.IsEnabled = false;
                    view.checkBoxCopyPanel.IsEnabled = false;
                    view.checkBoxPastePanel.IsEnabled = false;
                    view.checkBoxSplitDocPanel.IsEnabled = false;
                    view.checkBoxMergeDocPanel.IsEnabled = false;
                    view.checkBoxMarkPanel.IsEnabled = false;
                    view.checkBoxUnmarkPanel.IsEnabled = false;
                    view.checkBoxUndoRedoPanel.IsEnabled = false;
                    view.checkBoxRedoPanel.IsEnabled = false;
                    view.checkBoxBrowsePanel.IsEnabled = false;
                    view.checkBoxFitToScalePanel.IsEnabled = false;
                    view.checkBoxFitToViewPanel.IsEnabled = false;
                    view.checkBoxFitToWholePanel.IsEnabled = false;
                    view.checkBoxFilterOffPanel.IsEnabled = false;
                    view.checkBoxMultifeedPanel.IsEnabled = false;
                    view.checkBoxAIQCPanel.IsEnabled = false;
                    view.checkBoxBlankPagePanel.IsEnabled = false;
                    view.checkBoxMarkViewPanel.IsEnabled = false;
                    view.checkBoxUnindexedPanel.IsEnabled = false;
                    view.checkBoxDisplaySharp1Panel.IsEnabled = false;
                    view.checkBoxDisplaySharp2Panel.IsEnabled = false;
                    view.checkBoxDisplaySharp3Panel.IsEnabled = false;
                    view.checkBoxFilePanel.IsEnabled = false;
                    view.checkBoxPrintPanel.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so any property set before the exception keeps its new
                // value.
                LoggerPSC.Default.Error(string.Format("Failed to SetButtonStatus.ErrorCode:{0}",
                      ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reset button status after scan,edit or close job
        /// </summary>
        /// <param name="bIsScan">Whether action is scan.</param>
        public void ResetButtonStatus(bool bIsScan, bool checkUndoStatus)
        {
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));

            try
            {
                // Reset menu item enable flag
                Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);

                // Focus is returned to the main window at SystemIdle priority, so it runs after
                // the other pending dispatcher work. The string argument is passed but the lambda
                // ignores it.
                App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action<string>(s => Application.Current.MainWindow.Focus()), string.Empty);
                // Restores the general button flag and the three batch buttons that both
                // SetButtonStatus overloads cleared.
                ButtonEnabled = true;

                IsCompleteBatchEnabled = true;
                IsSuspendBatchOpenEnabled = true;
                IsCancelBatchEnabled = true;

                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    // Resume Animation
                    App.mainWin.VM.AnimationVisibility = false;
                }

                if (checkUndoStatus)
                {
                    // Undo and redo availability is queried from the scan channel only when the
                    // caller asks. The abort paths in BatchScan pass false, leaving both flags as
                    // they were.
                    IsUndoEnabled = ScanChannel.IsEnableUndo();
                    IsRedoEnabled = ScanChannel.IsEnableRedo();
                }

                //Scan from scan process
                if (bIsScan)
                {
                    // set the do scan hotkey again
                    Utilities.Instance.SetDoScanHotKey();

                    // Scan state is cleared whenever bIsScan is true. m_bIsScanCancelled is set to
                    // true on this path regardless of how the scan ended.
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    GlobalVariablesModel.m_bIsScanning = false;
                    GlobalVariablesModel.m_bIsScanCancelled = true;

                    if (App.mainWin != null)
                    {
                        // Re-enables the main window's cancel button, guarded against a missing
                        // main window.
                        App.mainWin.btnCancel.IsEnabled = true;
                    }
                    
                    // Resume the previous state of mainWindow.eventBlockView
                    if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages && App.mainWin != null && App.mainWin.VM != null)
                    {
                        // Only when the document type displays pages during scanning, the
                        // event-block overlay is hidden and the window becomes resizable again.
                        App.mainWin.VM.EventBlockVisibility = false;
                        App.mainWin.ResizeMode = System.Windows.ResizeMode.CanResize;
                    }
                }
            }
            catch (FaultException<PSCProcException> psce)
            {
                // A PSCProcException fault from the channel calls is shown to the user as a scan
                // error and also logged. Other exceptions are only logged.
                Utilities.Instance.ShowScanErrorMessage(psce.Detail, CommonFunc.PROCESS_TYPE.NONE);

                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}",
                    psce.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}",
                      ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reset button status after scan,edit or close job
        /// </summary>
        private void ResetButtonStatus()
        {
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));

            try
            {
                // Reset menu item enable flag
                Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);

                // Hides the event block list that SetButtonStatus(bool) showed. Unlike the public
                // overload, this one does not touch ButtonEnabled or the scan flags.
                EventBlockListVisibility = false;

                // Change the edit button status
                _MarkEnableFlag = true;
                // This overload always re-reads undo and redo availability from the scan channel,
                // and mark is re-enabled through the field just set.
                IsUndoEnabled = ScanChannel.IsEnableUndo();
                IsRedoEnabled = ScanChannel.IsEnableRedo();
                IsFilterOffEnabled = true;
                IsMultifeedViewEnabled = true;
                IsAIQCViewEnabled = true;
                IsBlankPageViewEnabled = true;
                IsMarkViewEnabled = true;
                IsUnIndexedViewEnabled = true;

                IsCompleteBatchEnabled = true;
                IsSuspendBatchOpenEnabled = true;
                IsCancelBatchEnabled = true;

                // Change storybord status
                if (view != null)
                {
                    // Re-enables the same 38 storyboard panels that SetButtonStatus(bool)
                    // disabled, again only when a view is attached.
                    view.checkBoxScanPanel.IsEnabled = true;
                    view.checkBoxAssistedAddScanPanel.IsEnabled = true;
                    view.checkBoxReplaceScanPanel.IsEnabled = true;
                    view.checkBoxAssistedReplaceScanPanel.IsEnabled = true;
                    view.checkBoxAfterScanCorrectionPanel.IsEnabled = true;
                    view.checkBoxReplacePanel.IsEnabled = true;
                    view.checkBoxAssistedReplacePanel.IsEnabled = true;
                    view.checkBoxASCorrectionPanel.IsEnabled = true;
                    view.checkBoxAddScanPanel.IsEnabled = true;
                    view.checkBoxAssistedAddPanel.IsEnabled = true;
                    view.checkBoxRotatePanel.IsEnabled = true;
                    view.checkBoxRotateNegative90Panel.IsEnabled = true;
                    view.checkBoxRotate180Panel.IsEnabled = true;
                    view.checkBoxEditPanel.IsEnabled = true;
                    view.checkBoxCutPanel.IsEnabled = true;
                    view.checkBoxCopyPanel.IsEnabled = true;
                    view.checkBoxPastePanel.IsEnabled = true;
                    view.checkBoxSplitDocPanel.IsEnabled = true;
                    view.checkBoxMergeDocPanel.IsEnabled = true;
                    view.checkBoxMarkPanel.IsEnabled = true;
                    view.checkBoxUnmarkPanel.IsEnabled = true;
                    view.checkBoxUndoRedoPanel.IsEnabled = true;
                    view.checkBoxRedoPanel.IsEnabled = true;
                    view.checkBoxBrowsePanel.IsEnabled = true;
                    view.checkBoxFitToScalePanel.IsEnabled = true;
                    view.checkBoxFitToViewPanel.IsEnabled = true;
                    view.checkBoxFitToWholePanel.IsEnabled = true;
                    view.checkBoxFilterOffPanel.IsEnabled = true;
                    view.checkBoxMultifeedPanel.IsEnabled = true;
                    view.checkBoxAIQCPanel.IsEnabled = true;
                    view.checkBoxBlankPagePanel.IsEnabled = true;
                    view.checkBoxMarkViewPanel.IsEnabled = true;
                    view.checkBoxUnindexedPanel.IsEnabled = true;
                    view.checkBoxDisplaySharp1Panel.IsEnabled = true;
                    view.checkBoxDisplaySharp2Panel.IsEnabled = true;
                    view.checkBoxDisplaySharp3Panel.IsEnabled = true;
                    view.checkBoxFilePanel.IsEnabled = true;
                    view.checkBoxPrintPanel.IsEnabled = true;
                }

                // Change last selected single-check item check status 
                List<ScanBrowseItemViewModel> checkedList = new List<ScanBrowseItemViewModel>();
                // When items exist, the item at m_iSingleSelectedIndex is checked again and
                // becomes the only entry in the list. The index must lie within itemViewModel.
                // With no items the list stays empty.
                if (itemViewModel != null && itemViewModel.Count > 0)
                {
                    itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                    checkedList.Add(itemViewModel[m_iSingleSelectedIndex]);
                }

                // Called in both cases with the list built above, so an empty list is passed when
                // there are no items.
                CountCheckedDocuments(1, false, false, checkedList);
            }
            catch (FaultException<PSCProcException> psce)
            {
                Utilities.Instance.ShowScanErrorMessage(psce.Detail, CommonFunc.PROCESS_TYPE.NONE);

                // This overload logs the fault's ErrorCode from its detail rather than the
                // exception message.
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}",
                    psce.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}",
                      ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region scan

        /// <summary>
        /// Scan scanDoc or imprint paper batch count
        /// </summary>
        public void BatchScan()
        {
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));

            try
            {
                // Change the button status
                SetButtonStatus(CommonFunc.PROCESS_TYPE.BATCH_SCAN);

                // Stays 0 unless the inner catch runs, where it receives the channel's page count
                // to decide whether to reset.
                int iAllCount = 0;
                try
                {
                    // Show batch number following page number setting
                    GlobalVariablesModel.m_bIsScanBatchFolderEditShow = false;

                    // Modify Batch Folder of Scan Settings
                    if (CommonFunc.IsSupportBatchFolder(GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo, GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder) == true)
                    {
                        try
                        {
                            // Create and display Scan Batch Folder screen
                            Nullable<bool> bRetDialog = null;
                            // A command-line scan with a batch folder string skips the dialog. The
                            // string is first cleaned by the workspace, and if nothing remains the
                            // scan is abandoned before it starts.
                            if (GlobalVariablesModel.m_bCommandLineScan && !string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                            {
                                // Cutting out invalid characters
                                WorkSpaceInstance.Instance.CheckCommandLineBatchFolderString();
                                // check if batch folder string is valid
                                if (string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                                {
                                    // Abort sequence: mark the scan as failed, clear the batch
                                    // scan display flag, restore buttons without querying undo,
                                    // and navigate back to the scan front view. The same sequence
                                    // repeats for a cancelled dialog and for an exception.
                                    isScanSuccess = false;
                                    doScanDisplayBatchScan = false;
                                    ResetButtonStatus(true, false);
                                    WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);

                                    LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
                                    return;
                                }
                            }

                            // Checked again after cleaning. A command-line scan that reaches here
                            // has a non-empty string, uses it as PrintString, and leaves
                            // bRetDialog null.
                            if (GlobalVariablesModel.m_bCommandLineScan && !string.IsNullOrEmpty(GlobalVariablesModel.m_strCommandLineBatchFolder))
                            {
                                GlobalVariablesModel.documentTypeBean.PrintString = GlobalVariablesModel.m_strCommandLineBatchFolder;
                            }
                            else
                            {
                                // bRetDialog is captured by the lambda and set from the dialog.
                                // Dispatcher.Invoke is synchronous, so the value is set before the
                                // check below runs.
                                System.Action<String> action = s =>
                                {
                                    // The dialog is built inside the dispatcher action, owned by
                                    // and centred on the main window, with the driver type
                                    // narrowed to short.
                                    ScanBatchEditDlg = new ScanBatchFolderEdit((short)Utilities.Instance.GetDriverType());
                                    ScanBatchEditDlg.Owner = App.mainWin;
                                    ScanBatchEditDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                    bRetDialog = ScanBatchEditDlg.ShowDialog();
                                    // PrintString is read from the dialog whichever way it closed.
                                    // The cancel case is handled by the check below.
                                    GlobalVariablesModel.documentTypeBean.PrintString = ScanBatchEditDlg.GetBatchFoloderPrintString();
                                };
                                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, action, "");
                            }


                            // Ended with no change
                            if (bRetDialog == false)
                            {
                                // Only an explicit false aborts. Both true from the dialog and
                                // null from the command-line path continue, and set
                                // m_bIsScanBatchFolderEditShow to true.
                                isScanSuccess = false;
                                doScanDisplayBatchScan = false;
                                ResetButtonStatus(true, false);
                                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);

                                LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
                                return;
                            }
                            else
                            {
                                // Show batch number following page number setting          
                                GlobalVariablesModel.m_bIsScanBatchFolderEditShow = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the batch folder step aborts like a cancel. This
                            // path logs an error and returns without writing the End debug line.
                            isScanSuccess = false;
                            doScanDisplayBatchScan = false;
                            ResetButtonStatus(true, false);
                            WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);

                            LoggerPSC.Default.Error(string.Format("Failed to InputBatchFolderDuringScan.Error:{0}",
                                ex.Message));
                            return;
                        }
                    }

                    // The start-scan event is reported, and m_bIsScanning is set, only once the
                    // batch folder step has passed.
                    EventLogInfo evTemp = new EventLogInfo(EVENT_LOG_KIND.STARTSCAN, EVENT_LOG_MSG.BATCH_SCAN);
                    Utilities.Instance.PSCReportEvent(evTemp);

                    // Record scan start flag
                    GlobalVariablesModel.m_bIsScanning = true;

                    // Record whether batch folder is output with barcode counter
                    // Query request "Print Batch Folder Counter"
                    bool isBatchCounter = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter && 
                        GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder && 
                        GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter == false;
                    // True only when the folder is linked with the printer, the batch folder is
                    // used, and page counter printing is off. For example, with all three options
                    // switched on the result is false.
                    GlobalVariablesModel.m_bIsScanBatchFolderUsingPrinter = isBatchCounter;
                    // ended Query request Print Batch Folder Counter

                    SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.BATCH_SCAN);
                    // The S0C001 and E0C001 info lines bracket the ScanChannel.BatchScan call with
                    // the job ID and document type XML name. The code after the call runs only
                    // once it returns.
                    LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0C001 {0}/{1}", 
                        GlobalVariablesModel.m_strJobID, 
                        GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));

                    ScanChannel.BatchScan(GlobalVariablesModel.documentTypeBean,GlobalVariablesModel.m_strJobID);

                    LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0C001 {0}/{1}", 
                        GlobalVariablesModel.m_strJobID, 
                        GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));

                    // Posted at Background priority, so the busy animation is hidden only after the
                    // higher-priority UI work already queued has run.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate()
                    {
                        // Posted at Background priority, so the busy animation is hidden only
                        // after the higher-priority dispatcher work already queued.
                        App.mainWin.VM.AnimationVisibility = false;
                    }));

                    // Create the CallBackArgument
                    CallBackArgument callArg = new CallBackArgument();
                    // The argument carries this view model and an old page count of 0 into the
                    // SCAN proc's worker. That worker runs Worker_ScanDisplayEndWork and then
                    // BatchScanWorkerCompleted, so the rest of the scan display finishes outside
                    // this method.
                    callArg.scanBrowseViewModel = this;
                    callArg.iOldPageCount = 0;

                    // Call the background work
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(Worker_ScanDisplayEndWork, BatchScanWorkerCompleted, true, callArg);
                }
                catch (Exception ex)
                {
                    // The failure path focuses the application window and shows an
                    // unexpected-error message with Yes/No buttons. The answer is not read.
                    Utilities.Instance.SetPSCWindowOnFocus();
                    string strMsg = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToScan);
                    Utilities.Instance.PSCMessageBox(strMsg,
                           MESSAGE_TYPE.ERROR,
                           MessageBoxButton.YesNo);
                    LoggerPSC.Default.Error(string.Format("Failed to BatchScan.ErrorMessage:{0}",
                           ex.Message));

                    // If a number of scan page has 0, reset button state.
                    iAllCount = ScanChannel.GetPageCount();
                    // Buttons are reset here only when the channel reports no pages. If some pages
                    // were already scanned, the buttons keep the state set at the start.
                    if (iAllCount == 0)
                    {
                        isScanSuccess = false;
                        doScanDisplayBatchScan = false;
                        // A command-line scan that asked to exit ends the application. Otherwise
                        // memory is released and the view returns to the scan front view.
                        if (GlobalVariablesModel.m_bCommandLineScan && GlobalVariablesModel.m_bCommandLineExit)
                        {
                            WorkSpaceInstance.Instance.ExitAppAfterScan();
                        }
                        else
                        {
                            ReleaseMemory();
                            doScanDisplayBatchScan = false;
                            WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                        }

                        // Runs after either branch, so it is also reached after ExitAppAfterScan
                        // returns.
                        ResetButtonStatus(true, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch only logs. It does not reset buttons or scan flags.
                LoggerPSC.Default.Error(string.Format("Failed to BatchScan.ErrorMessage:{0}",
                       ex.Message));
            }

            // Logged on the normal path and after the outer catch, but not after the early
            // returns, which log their own End line or, for the batch folder exception, none.
            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "ScanBrowseViewModel.cs", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
