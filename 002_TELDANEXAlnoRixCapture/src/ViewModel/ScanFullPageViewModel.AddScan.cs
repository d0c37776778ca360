/*
 * Runs the add-scan command of the full-page scan view. AddScan checks the buttons and puts the UI
 * into its scanning state. DoAddScan records the page and group counts, then adds the scanned
 * pages to the current document, inserts them after the current page, or appends them, and starts
 * a worker on the SCAN proc. Worker_ScanDisplayEndWork polls once a second on that worker until
 * the scan completes and, for a live-displayed append, until ShowOtherScanImage has counted as
 * many shown images as pages were added. AddScanWorkerCompleted reports errors, moves the current
 * page and refreshes the view when counts changed, and every error path calls the private
 * ResetButtonStatus and then the public one.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region Method
        /// <summary>
        /// File表示後、合計ページを表示する。
        /// 次、戻るボタンを活性化にする
        /// </summary>
        public void ResetButtonStatus(bool bIsScan, bool checkUndoStatus)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Queued at SystemIdle, so the main window takes focus only after the dispatcher
                // has finished its higher-priority work; the empty string argument is passed but
                // not used by the delegate.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>(delegate(string s)
                {
                    Application.Current.MainWindow.Focus();
                }), "");
                // Restores the flags that scanning turned off; undo and redo are refreshed only
                // when checkUndoStatus is true.
                ButtonEnabled = true;
                IsCompleteBatchEnabled = true;
                IsSuspendBatchOpenEnabled = true;
                IsCancelBatchEnabled = true;
                if (App.mainWin != null
                    && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                // Unlike the parameterless overload, which calls SetMainWindowMenuStatus directly,
                // this queues the same call at Input priority, so the menu state is applied after
                // the current dispatcher work; both overloads pass the same arguments.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate
                    {
                        Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                    }));
                if (checkUndoStatus)
                {
                    // Undo and redo availability comes from the scan service through ScanChannel,
                    // so a service fault here lands in the FaultException handler below.
                    IsUndoEnabled = ScanChannel.IsEnableUndo();
                    IsRedoEnabled = ScanChannel.IsEnableRedo();
                }
                if (bIsScan)
                {
                    // Resets the global scan flags for the next scan: scanning off, stop hotkey
                    // cleared and m_bIsScanCancelled set to true, which AddScanWorkerCompleted
                    // checks when choosing a message for a proc error.
                    Utilities.Instance.SetDoScanHotKey();
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    GlobalVariablesModel.m_bIsScanning = false;
                    GlobalVariablesModel.m_bIsScanCancelled = true;

                    if (App.mainWin != null)
                    {
                        // Re-enables the cancel button that DoAddScan disables while the scan
                        // service is in scan mode.
                        App.mainWin.btnCancel.IsEnabled = true;
                    }
                    // Only when the document type shows pages during scanning are the event block
                    // hidden and window resizing allowed again.
                    if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                        && App.mainWin != null && App.mainWin.VM != null)
                    {
                        App.mainWin.VM.EventBlockVisibility = false;
                        App.mainWin.ResizeMode = ResizeMode.CanResize;
                    }
                }
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ex1)
            {
                // A service fault is shown to the user with no process type; any other exception
                // is only logged, and in both cases the end marker is still logged.
                Utilities.Instance.ShowScanErrorMessage(ex1.Detail, CommonFunc.PROCESS_TYPE.NONE_PROCESS, false);
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex1.Detail.ErrorCode));
            }
            catch (Exception ex2)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex2.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// File表示後、合計ページを表示する。
        /// 次、戻るボタンを活性化にする
        /// </summary>
        private void ResetButtonStatus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Applies the menu status synchronously on the calling thread, while the public
                // overload queues it on the dispatcher.
                Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                IsCompleteBatchEnabled = true;
                IsSuspendBatchOpenEnabled = true;
                IsCancelBatchEnabled = true;
                // Alongside the batch flags this hides the field event block, refreshes undo and
                // redo from ScanChannel, and then enables every toolbar check box of the view when
                // the view exists.
                FieldEventBlockVisibility = false;
                IsUndoEnabled = ScanChannel.IsEnableUndo();
                IsRedoEnabled = ScanChannel.IsEnableRedo();
                if (view != null)
                {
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
                    view.checkBoxFullPagePanel.IsEnabled = true;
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
                    // The page number box is enabled when there is no field to fill or, if fields
                    // exist, when no field is selected (SelectedIndex -1); with a field selected
                    // it keeps its current state. Navigation buttons are recalculated whenever the
                    // image viewer model is present.
                    ScanMultiImageViewModel vm = view.ImageViewer.DataContext as ScanMultiImageViewModel;
                    if (vm != null)
                    {
                        if (WorkSpaceInstance.Instance.CheckIsExistField() && view.RightPanel != null)
                        {
                            ScanFieldViewModel fieldvm = view.RightPanel.DataContext as ScanFieldViewModel;
                            if (fieldvm != null && fieldvm.SelectedIndex == -1)
                            {
                                vm.EnterNumberTextBoxEnabled = true;
                            }
                        }
                        else
                        {
                            vm.EnterNumberTextBoxEnabled = true;
                        }
                        vm.SetNavigationButtonEnabled();
                    }
                }
                // Runs even when view is null, so the checked-document count is refreshed after
                // every reset.
                CountCheckedDocuments();
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ex1)
            {
                Utilities.Instance.ShowScanErrorMessage(ex1.Detail, CommonFunc.PROCESS_TYPE.NONE_PROCESS, false);
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex1.Detail.ErrorCode));
            }
            catch (Exception ex2)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex2.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ADD SCAN 操作
        /// </summary>
        private void AddScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Returns without doing anything when buttons are globally disabled or add scan is
                // not allowed; the finally block still logs the end marker.
                if (ButtonEnabled == false
                    || IsAddScanEnabled == false)
                {
                    return;
                }
                // Marks the global scan mode as add scan, then switches visibility and button
                // states into the S1501 scanning state before the scan starts.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ADDSCAN;
                SetScanVisibility();
                SetButtonStatus(true);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.S1501, true);
                // assistedScanEnabled is a nullable bool; null counts as false, so scan mode is
                // switched off on DocumentBeanChannel only when assisted scan is explicitly
                // enabled.
                if (assistedScanEnabled ?? false)
                {
                    DocumentBeanChannel.SetScanMode(false);
                }
                DoAddScan();
            }
            catch (Exception ex)
            {
                // Any exception from the preparation steps is logged and both overloads restore
                // the buttons, the private one first and then the public one with scan flags and
                // undo state.
                LoggerPSC.Default.Error(string.Format("Failed to AddScan.ErrorCode:{0}", ex.Message));
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Do add scan operation
        /// </summary>
        private void DoAddScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanuFllPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Logs the S0C002 start marker with job ID and document type XML name; the E0C002
                // marker below is logged once the scan call has returned and before the worker
                // starts.
                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs S0C002 {0}/{1}",
                    GlobalVariablesModel.m_strJobID,
                    GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // Page and group counts are read before scanning and passed to the worker, so
                // AddScanWorkerCompleted can compare them with the new counts and refresh only
                // when something was added.
                int iOldPageCount = ScanChannel.GetPageCount();
                int iOldGroupCount = ScanChannel.GetGroupCount();
                // Without a document type the buttons are restored and neither a scan nor a worker
                // is started.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    ResetButtonStatus();
                    ResetButtonStatus(true, true);
                    return;
                }

                // Writes a STARTSCAN event with the ADD_SCAN message through PSCReportEvent before
                // any scan call is made.
                EventLogInfo eLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN, Const.EVENT_LOG_MSG.ADD_SCAN);
                Utilities.Instance.PSCReportEvent(eLogInfo, false);

                //スキャン中はキャンセルを不可にする
                if (DocumentBeanChannel.GetScanMode() 
                    && App.mainWin != null)
                {
                    // Cancel stays disabled while the scan service reports scan mode; the public
                    // ResetButtonStatus enables it again at the end.
                    App.mainWin.btnCancel.IsEnabled = false;
                }
                //insert page index
                int iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                // iNextIndex is the scan job index of the page after the current one, negative
                // when there is none. m_iCurrentPageIndex is the displayed position and
                // m_iDisplaySharpTotalCount the displayed total: with 5 displayed pages, positions
                // 0 to 3 take this branch and position 4 the next one. A position past the last
                // page takes neither branch, and the worker below is still started.
                if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                {
                    //存在候補画像数の判定
                    if (iNextIndex >= 0 && ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iNextIndex).SeparatorIndex)
                    {
                        // The next page has a different separator index, so the current page is
                        // the last of its group: the scan is added to the current page's document
                        // with M0801 display info.
                        WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.M0801);
                        ScanChannel.DocumentAddScan(m_iCurrentPageIndexInScanJob, true);
                    }
                    else
                    {
                        // The next page is in the same group, or there is no next page: pages are
                        // inserted at iNextIndex with S1501_BOTTOM display info.
                        WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.S1501_BOTTOM);
                        ScanChannel.InsertScan(iNextIndex, true);
                    }
                }
                else if (m_iCurrentPageIndex == GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                {
                    //存在候補画像数の判定(現在が最終ページ)
                    if (ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex < iOldGroupCount)
                    {
                        // On the last displayed page, a separator index below the group count read
                        // before scanning sends the scan into the current document with M0801;
                        // otherwise the pages are appended to the end of the job with S1501
                        // display info.
                        WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.M0801);
                        ScanChannel.DocumentAddScan(m_iCurrentPageIndexInScanJob, true);
                    }
                    else
                    {
                        WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.S1501);
                        ScanChannel.AddScan(true);
                    }
                }
                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs E0C002 {0}/{1}",
                    GlobalVariablesModel.m_strJobID,
                    GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // The argument carries this view model and the pre-scan values;
                // iOldNextIndexInScanJob lets the completion handler choose its page movement by
                // whether a next page existed before the scan.
                CallBackArgument arg = new CallBackArgument();
                arg.scanFullPageViewModel = this;
                arg.iOldPageCount = iOldPageCount;
                arg.iOldGroupCount = iOldGroupCount;
                arg.iOldNextIndexInScanJob = iNextIndex;
                // Starts Worker_ScanDisplayEndWork as the background work and
                // AddScanWorkerCompleted as its completion on the SCAN proc, passing arg; on
                // success the buttons stay disabled until the completion handler resets them.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Worker_ScanDisplayEndWork, AddScanWorkerCompleted, true, arg);
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ex1)
            {
                // A service fault is shown as an S1501 error; faults and other exceptions both
                // restore the buttons here, because the completion handler that normally does this
                // may not run.
                LoggerPSC.Default.Error(string.Format("Failed to execAdd.ErrorCode:{0}", ex1.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex1.Detail, CommonFunc.PROCESS_TYPE.S1501, false);
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            catch (Exception ex2)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DoAddScan.ErrorCode:{0}", ex2.Message));
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Another side's scan image show over
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Worker_ScanDisplayEndWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This is the argument set in DoAddScan, and it is returned as e.Result on every
                // exit, including the error handlers, so the completion handler receives the old
                // counts.
                CallBackArgument arg = e.Argument as CallBackArgument;
                int iOldPageCount = arg.iOldPageCount;

                // timer is captured by the dispatcher callback and flips on the UI thread each
                // time the callback runs, alternating the status text between the scan label and
                // the scanning title about once per second.
                bool timer = true;
                // First loop: polls once per second until the argument reports the operation
                // completed.
                while (true)
                {
                    if (arg == null
                        || arg.OperationCompleted)
                    {
                        // Counts the pages added by this scan; for example, 12 pages now against 9
                        // before gives 3. With live page display for an S1501 scan the code moves
                        // on to wait for display; otherwise it finishes here.
                        m_iCurrentScanCount = ScanChannel.GetPageCount() - iOldPageCount;
                        if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                            && GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.S1501)
                        {
                            break;
                        }
                        e.Result = arg;
                        return;
                    }
                    if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                            && GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.S1501)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                        {
                            if (timer)
                            {
                                App.mainWin.StatusMessage.Text = Properties.Strings.SettingDialogLogfileLabelScan;
                                timer = false;
                            }
                            else
                            {
                                App.mainWin.StatusMessage.Text = Properties.Strings.MsgScanningTitle;
                                timer = true;
                            }
                        }));
                    }
                    // Sleeping blocks only the worker thread, not the UI dispatcher, so the queued
                    // status text updates keep running.
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
                // Second loop: m_iCurrentScanCount is no longer recomputed, so this waits until
                // ShowOtherScanImage has raised m_iSanDisplayCount to the same value or until the
                // stop-scan entry in the data dictionary is true. With 3 added pages it ends on
                // the first poll after m_iSanDisplayCount equals 3; otherwise it keeps polling
                // each second.
                while (true)
                {
                    bool bDoRefresh = false;
                    if (arg != null 
                        && arg.DataDictionary != null
                        && arg.DataDictionary.ContainsKey(CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()))
                    {
                        // bool.Parse throws on any value other than true/false. The generic catch
                        // then ends the worker with the argument as its result.
                        bDoRefresh = bool.Parse(arg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()].Object.ToString());
                        // Stored on the argument so the completion handler moves the current page
                        // to the last page of the current display group.
                        arg.bDoRefresh = bDoRefresh;
                    }
                    if (bDoRefresh || m_iCurrentScanCount == GlobalVariablesModel.m_iSanDisplayCount)
                    {
                        e.Result = arg;
                        return;
                    }
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ex1)
            {
                // The error dialog is dispatched to the UI thread because this runs on the worker
                // thread; the result is still set to the argument so the completion handler runs
                // its refresh and reset.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() => Utilities.Instance.ShowScanErrorMessage(ex1.Detail, CommonFunc.PROCESS_TYPE.NONE_PROCESS, false)));
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex1.Message));
                e.Result = e.Argument;
            }
            catch (Exception ex2)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex2.Message));
                e.Result = e.Argument;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// Show the image that is generated on the other side
        /// </summary>
        /// <param name="pageInfo">page information</param>
        /// <param name="iScanType">scan type</param>
        /// <param name="pageInfoList">page information list</param>
        /// <returns></returns>
        public Boolean ShowOtherScanImage(PageInfo pageInfo, CommonFunc.PROCESS_TYPE iScanType, PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both arguments must be present; pageInfoList is only checked and not otherwise
                // used.
                if (pageInfo == null || pageInfoList == null)
                {
                    return false;
                }
                // Every accepted page raises the display counter that the worker's second loop
                // compares with the scanned page count, even when this page is not shown.
                GlobalVariablesModel.m_iSanDisplayCount++;
                // Only a filtered page with exactly one stream is displayed: the displayed
                // position and total each grow by one and the current job index jumps to that
                // page, so the view follows the pages as they arrive.
                if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == 1)
                {
                    m_iCurrentPageIndex++;
                    GlobalVariablesModel.m_iDisplaySharpTotalCount++;
                    m_iCurrentPageIndexInScanJob = pageInfo.PageIndex;

                    SetMultiImageSource(false, true, pageInfo);
                }

                return true;
            }
            catch (Exception e)
            {
                // Errors are logged, the main window is focused, and an unexpected-error dialog
                // about editing the job is shown; the caller gets false.
                LoggerPSC.Default.Error(string.Format("Failed to ShowOtherScanImage.{0}", e.Message));
                Utilities.Instance.SetPSCWindowOnFocus();
                string strMessage = string.Format(Properties.Strings.MsgUnexpectedError, Properties.Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Add Scan Work Completed 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void AddScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The result is the argument from DoAddScan, also after a worker exception, since
                // the handlers there set it from e.Argument; a proc error stored in PSCProcEx
                // selects one of three messages.
                CallBackArgument arg = e.Result as CallBackArgument;
                if (arg != null && arg.PSCProcEx != null)
                {
                    // Error codes 10031 and 10054 show the Msg2DBarcodeUnreg message; otherwise
                    // the cancel flag chooses between the cancel notice and the general S1501 scan
                    // error dialog.
                    if (arg.PSCProcEx.ErrorCode == 10031 
                        || arg.PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCancelScan, Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo, null);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(arg.PSCProcEx, CommonFunc.PROCESS_TYPE.S1501, false);
                    }
                }


                //ページ数、または用紙数が変わった場合表示を更新する
                int iNewPageCount = ScanChannel.GetPageCount();
                int iNewGroupCount = ScanChannel.GetGroupCount();
                // A scan that changed neither count skips straight to the button reset, leaving
                // the current page and view as they were.
                if (arg != null && (iNewPageCount != arg.iOldPageCount
                    || iNewGroupCount != arg.iOldGroupCount))
                {
                    // DoneEdit is called on the scan service before any index is recomputed from
                    // the workspace.
                    ScanChannel.DoneEdit();
                    // This branch rebuilds positions from the job when pages are not shown during
                    // scanning, for inserts (S1501_BOTTOM), document adds (M0801) or virtual
                    // duplex supply. The else branch covers the rest, such as the live-display
                    // S1501 append, where ShowOtherScanImage has already moved the current page
                    // and raised the total.
                    if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                        || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.S1501_BOTTOM
                        || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.M0801
                        || GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo.PaperSupplyType == Proc.Interface.Bean.DocumentTypeBean.PAPER_SUPPLY_KIND.VIRTUAL_DUPLEX)
                    {
                        //ドキュメントイメージの追加スキャンを表示する場合
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        //iOldNextIndexInScanJob >= 0: DocumentBeanの追加スキャンの場合
                        if (arg.iOldNextIndexInScanJob >= 0)
                        {
                            //insert page
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                            // When a next page existed before the scan, the current job index
                            // moves one step forward and the displayed position is recomputed from
                            // that job index.
                            m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                        }
                        else
                        {
                            //現在表示の次表示ページの存在判定
                            int iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                            // When no next page existed before the scan, the current page moves
                            // forward only if a next page exists now; otherwise both indexes stay
                            // unchanged.
                            if (iNextIndex >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iNextIndex;
                                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                            }
                        }
                        // Reloads the image view from the recomputed indexes, passing no specific
                        // page.
                        SetMultiImageSource(true, false, null);
                    }
                    else
                    {
                        if (arg.bDoRefresh)
                        {
                            // When the stop-scan flag ended the wait, the current page jumps to
                            // the last page of the current display group; a negative result leaves
                            // the indexes unchanged.
                            int iCurrenrtIndex = WorkSpaceInstance.Instance.GetCurrentSharpLastIndexInScanJob(m_iCurrentPageIndexInScanJob);
                            if (iCurrenrtIndex >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iCurrenrtIndex;
                                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                            }
                        }
                        SetMultiImageSource(true, false, null);
                        //checked documents
                        CountCheckedDocuments();
                    }
                }
                // Buttons are restored whether or not the counts changed, the private overload
                // first.
                ResetButtonStatus();
                ResetButtonStatus(true, true);

                // Removes the stored compHandler and doHandler delegates from Worker's completion
                // and work events.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<Proc.Interface.Bean.PSCProcException> ex1)
            {
                // A service fault during the refresh is shown as an S1501 error; every failure in
                // the handler still restores the buttons through both overloads.
                Utilities.Instance.ShowScanErrorMessage(ex1.Detail, CommonFunc.PROCESS_TYPE.S1501, false);
                LoggerPSC.Default.Error(string.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", ex1.Detail.ErrorCode));
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            catch (Exception ex2)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", ex2.Message));
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion
    }
}
