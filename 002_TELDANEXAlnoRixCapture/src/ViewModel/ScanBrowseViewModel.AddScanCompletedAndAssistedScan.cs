/*
 * Finishes an add scan, tracks a scan while it runs, and starts the assisted add scan and replace
 * scan. A background loop polls the shared CallBackArgument once a second until the operation
 * completes, blinking the status text. For the page-display scan types it then waits for the
 * expected page count. The add-scan completion handler compares the page and group counts with the
 * snapshot taken before the scan, rebuilds or extends the list, selects the new pages and scrolls.
 * The Worker, doHandler and compHandler fields are shared between the methods that start a worker
 * and the handlers that unbind it afterwards.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Scan Browse view model.
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region Method

        /// <summary>
        ///  execute after add scan done.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Reading e.Result throws if the worker reported an error or was cancelled. A
                // result that is not a CallBackArgument makes arg null. In each of these cases the
                // exception lands in the general catch, which only logs.
                CallBackArgument arg = e.Result as CallBackArgument;
                // A reported error is shown, but the method still goes on to update the view with
                // whatever pages did arrive.
                if (arg.PSCProcEx != null)
                {
                    // These codes are tested before the cancel flag, so they show their own
                    // message even when the scan was cancelled.
                    if (arg.PSCProcEx.ErrorCode == 10031
                     || arg.PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(
                            Strings.Msg2DBarcodeUnreg,
                            Const.MESSAGE_TYPE.ERROR,
                            MessageBoxButton.YesNo);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Strings.MsgCancelScan,
                            Const.MESSAGE_TYPE.INFOMATION,
                            MessageBoxButton.YesNo);
                    }
                    else
                    {
                        // Every other error goes through the common scan-error display as a
                        // single-scan process.
                        Utilities.Instance.ShowScanErrorMessage(arg.PSCProcEx, CommonFunc.PROCESS_TYPE.SINGLE_SCAN, false);
                    }
                }

                // Stream position from which the new pages are selected; every branch below
                // overwrites the -1.
                int iStreamIndex = -1;
                // The upper bound excludes the last item so that iInsertIndex + 1 stays a valid
                // index. Example with 5 items and iInsertIndex 2: with no selection the stream
                // index comes from item 2, and with a selection it comes from item 3.
                if (arg.iInsertIndex >= 0 && arg.iInsertIndex < (itemViewModel.Count - 1))
                {
                    if (SelectedPageCount <= 0)
                    {
                        iStreamIndex = itemViewModel[arg.iInsertIndex].IndexItem;
                    }
                    else
                    {
                        iStreamIndex = itemViewModel[arg.iInsertIndex + 1].IndexItem;
                    }
                }
                else if (arg.iInsertIndex == itemViewModel.Count - 1)
                {
                    if (SelectedPageCount <= 0)
                    {
                        iStreamIndex = itemViewModel[arg.iInsertIndex].IndexItem;
                    }
                    else
                    {
                        iStreamIndex = arg.iOldPageCount;
                    }
                }
                else
                {
                    iStreamIndex = arg.iOldPageCount;
                }

                // A change in either the page count or the group count against the pre-scan
                // snapshot means pages were added; when neither changed, only the checked count is
                // refreshed.
                int iPageCount = ScanChannel.GetPageCount();
                int iGroupCount = ScanChannel.GetGroupCount();
                if (iPageCount != arg.iOldPageCount || iGroupCount != arg.iOldGroupCount)
                {
                    ScanChannel.DoneEdit();

                    // These cases rebuild the whole list and select the new pages by stream index.
                    // In the remaining case, single display with pages shown, a separator is
                    // appended and selection starts at the old page count.
                    if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                     || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.MULTI_DOCUMENT_SCAN
                     || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.MULTI_DEVICE_SCAN
                     || GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.FLATBED)
                    {
                        SetScanViewModel();

                        if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.MULTI_DEVICE_SCAN)
                        {
                            // A document add reports its first new page index in the data
                            // dictionary; the cast fails if the key is missing or does not hold an
                            // int, and that exception ends in the general catch below.
                            int firstPageIndex = (int)arg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_APP_ADD_PAGE_FIRST_INSERT_INDEX.ToString()].Object;
                            // The number of new pages is the difference of the counts. Example: 10
                            // pages before and 13 after selects 3 pages starting at
                            // firstPageIndex.
                            SelectNewImage(firstPageIndex, iPageCount - arg.iOldPageCount);
                        }
                        else
                        {
                            SelectNewImage(iStreamIndex, iPageCount - arg.iOldPageCount);
                        }
                    }
                    else
                    {
                        // bDoRefresh is set by Worker_ScanDisplayEndWork when the batch stop flag
                        // parses as true, which forces a rebuild before the separator is added.
                        if (arg.bDoRefresh)
                        {
                            SetScanViewModel();
                        }

                        // Int32.Parse throws if strLastGroup is not numeric, which ends in the
                        // general catch. The ref arguments let CreateEmptySeparator advance the
                        // shared line index, last group and unit count.
                        ScanBrowseLineViewModel target = CreateEmptySeparator(Int32.Parse(strLastGroup), -1,
                            ref iLineIndex, ref strLastGroup, ref iUnitCnt);
                        if (target != null)
                        {
                            // A newly created separator becomes the current single line and clears
                            // the previous one. A null result leaves both as they are.
                            SingleLine = target;
                            LastSingleLine = null;
                        }

                        // Selects the pages whose IndexItem lies from the old page count up to,
                        // but not including, the old count plus the number added.
                        SelectNewImageInScannning(arg.iOldPageCount, (iPageCount - arg.iOldPageCount));
                    }

                    // Refresh scrollviewer.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, 
                        new System.Action(() =>
                        {
                            // DispatcherPriority.Input ranks below Render and Loaded, so this runs
                            // after pending layout. Single scan with pages shown scrolls to the
                            // end of the lined list; the other cases let the view scroll itself.
                            if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages && GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SINGLE_SCAN)
                            {
                                RefreshScrollViewer();
                                return;
                            }
                            if (view != null)
                            {
                                view.ScrollView();
                            }
                        }));
                }
                else
                {
                    // No pages or groups were added, so only the checked-document count is
                    // refreshed.
                    CountCheckedDocuments(1, false);
                }

                // Both overloads run whether or not pages were added, so the buttons come back
                // after an empty or failed scan too. They do not run when an exception reaches the
                // catches below.
                ResetButtonStatus();
                ResetButtonStatus(true, true);

                // Unbinding keeps these handlers from firing again when the Worker field is reused
                // for a later operation.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> fex)
            {
                // A service fault is shown with its detail before being logged.
                Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.SINGLE_SCAN, false);
                LoggerPSC.Default.Error(string.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", fex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));

        }

        /// <summary>
        /// Background Worker to deal with display info.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_ScanDisplayEndWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                CallBackArgument arg = e.Argument as CallBackArgument;
                BackgroundWorker worker = sender as BackgroundWorker;

                // Snapshot of the page count before the scan; every later count is measured
                // against it.
                int iOldCount = arg.iOldPageCount;
                // Captured by the dispatched lambda, which flips it on the UI thread. Successive
                // one-second passes therefore alternate between the two status texts.
                bool timer = true;
                while (true)
                {
                    // First loop: polls once a second until the operation reports completion,
                    // unless cancellation ends it first.
                    if (arg == null || arg.OperationCompleted)
                    {
                        /// fetch the total page count.
                        m_iCurrentScanCount = ScanChannel.GetPageCount() - iOldCount;

                        /// invoke data-set done notice.
                        if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages
                        && (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.TWAIN_SCAN 
                         || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.TWAIN_IMAGE_SCAN 
                         || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SINGLE_SCAN
                         || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.BATCH_SCAN_AFTER_EDIT))
                        {
                            // The page-display scan types go on to the second loop, which waits
                            // for the expected count. Every other type returns arg as the result
                            // at once.
                            break;
                        }
                        else
                        {
                            e.Result = arg;
                            return;
                        }
                    }
                    if (App.mainWin != null && GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
                    {
                        if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.TWAIN_SCAN
                         || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.TWAIN_IMAGE_SCAN
                         || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SINGLE_SCAN
                         || GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.BATCH_SCAN_AFTER_EDIT)
                        {
                            // On cancellation the worker clears the status text and returns with
                            // e.Cancel set and no result, so the completion handler must not read
                            // e.Result.
                            if (worker != null && worker.CancellationPending)
                            {
                                e.Cancel = true;
                                // BeginInvoke queues the UI update without blocking this worker
                                // thread.
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new System.Action(() =>
                                {
                                    App.mainWin.StatusMessage.Text = String.Empty;
                                }));
                                return;
                            }

                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new System.Action(() =>
                            {
                                if (timer)
                                {
                                    App.mainWin.StatusMessage.Text = Strings.SettingDialogLogfileLabelScan;
                                    timer = false;
                                }
                                else
                                {
                                    App.mainWin.StatusMessage.Text = Strings.MsgScanningTitle;
                                    timer = true;
                                }
                            }));
                        }
                    }
                    // Poll interval for both the status blink and the completion check.
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }

                /// wait until all pages have been scanned, then refresh display.
                while (true)
                {
                    // Second loop: ends when the batch stop flag is true or the scanned count
                    // equals m_iSanDisplayCount.
                    bool bRefreshUI = false;
                    if (arg != null && arg.DataDictionary != null && arg.DataDictionary.ContainsKey(CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()))
                    {
                        // Parses the flag from its text form. Text other than a boolean value
                        // throws, and the general catch then leaves e.Result unset.
                        bRefreshUI = bool.Parse(arg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()].Object.ToString());
                        // Stored on arg so that AddScanWorkerCompleted rebuilds the view model
                        // before adding the separator.
                        arg.bDoRefresh = bRefreshUI;
                    }
                    // m_iCurrentScanCount is computed once before this loop and not updated inside
                    // it. Unless it already matches, or either field is changed from outside, only
                    // the stop flag ends the wait.
                    if (bRefreshUI || m_iCurrentScanCount == GlobalVariablesModel.m_iSanDisplayCount)
                    {
                        e.Result = arg;
                        break;
                    }
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
            catch (FaultException<PSCProcException> fex)
            {
                // A service fault is reported with an undefined process type. Neither catch sets
                // e.Result.
                Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.UN_DEFINED, false);
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", fex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Refresh ScrollViewer
        /// </summary>
        private void RefreshScrollViewer()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Without the view, its list or the lined source there is nothing to scroll.
                if (view == null || view.list == null || linedItemsSource == null)
                {
                    return;
                }
                // If the lookup returns something other than a ScrollViewer, the cast yields null
                // and the next line throws into the catch.
                var scrollViewer = (WorkSpaceInstance.Instance.GetScrollViewer(view.list) as ScrollViewer);
                // The line count is used as the offset. ScrollViewer clamps offsets beyond the
                // scrollable extent, so this moves to the end of the list.
                scrollViewer.ScrollToVerticalOffset(linedItemsSource.Count());
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Refresh ScrollViewer Failed", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            }

        }

        /// <summary>
        /// Select new inserted item.
        /// </summary>
        private void SelectNewImageInScannning(int iIndexInsert, int iChangedCount) 
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));

            try
            {
                // Collects the newly selected items so that CountCheckedDocuments can treat them
                // as the current shift selection.
                List<ScanBrowseItemViewModel> newshift = new List<ScanBrowseItemViewModel>();
                foreach (ScanBrowseItemViewModel vm in itemViewModel)
                {
                    // Every item visited is unchecked first, so only the new range stays checked.
                    // Items after the break below keep their state.
                    vm.isChecked = false;
                    // Half-open range of stream indexes. Example: insert 10 and count 3 matches
                    // IndexItem 10, 11 and 12.
                    if (vm.IndexItem >= iIndexInsert && vm.IndexItem < iIndexInsert + iChangedCount)
                    {
                        // PageVal is a 1-based page number, so subtracting 1 gives its list
                        // position. The checked item can differ from vm when PageVal and list
                        // order disagree.
                        itemViewModel[Int32.Parse(vm.PageVal) - 1].isChecked = true;
                        newshift.Add(itemViewModel[Int32.Parse(vm.PageVal) - 1]);
                        // Both the shift anchor and the focus end on the last matched item.
                        shiftSelectFirstIndex = Int32.Parse(vm.PageVal) - 1;
                        m_iScanItemFocusedIndex = Int32.Parse(vm.PageVal) - 1;
                    }
                    // The stop relies on items being ordered by IndexItem; anything past the range
                    // is not visited.
                    if (vm.IndexItem >= iIndexInsert + iChangedCount)
                    {
                        break;
                    }
                    // The total-page text is updated only on items visited before the break.
                    vm.TotalPage = itemViewModel.Count.ToString();
                }
                CountCheckedDocuments(1, false, false, newshift);
                
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SelectNewImageInScannning.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Set Page Count per file and Scan display model
        /// </summary>
        /// <param name="iScanType"></param>
        private void SetScanDisplayInfo(CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // The workspace is updated first. The fields below are reset only when pages are
                // shown during the scan.
                WorkSpaceInstance.Instance.SetScanDisplayInfo(iScanType);
                if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
                {
                    if (iScanType == CommonFunc.PROCESS_TYPE.TWAIN_SCAN
                     || iScanType == CommonFunc.PROCESS_TYPE.TWAIN_IMAGE_SCAN
                     || iScanType == CommonFunc.PROCESS_TYPE.SINGLE_SCAN)
                    {
                        if (iScanType == CommonFunc.PROCESS_TYPE.SINGLE_SCAN)
                        {
                            // Front and back stream counts are captured only for single scan.
                            m_iFront = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.FRONT_SIDE);
                            m_iBack = ScanChannel.GetScanStreamCount(PageInfo.PAGE_SIDE.BACK_SIDE);
                        }

                        // A fresh model resets the state held from the previous display for the
                        // three scan types.
                        preModel = new ScanBrowseItemModel();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanDisplayInfo.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Obey Assisted Scan configuration in scanner.
        /// or display error information.
        /// </summary>
        private void AssistedAddScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Does nothing while the buttons are locked or assisted add scan is unavailable.
                if ((this.ButtonEnabled == false) ||
                    (this.IsAssistedAddScanEnabled == false))
                {
                    return;
                }

                // The mode and button states are set before the check runs, so the UI reflects the
                // pending add scan.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ASSISTEDADDSCAN;
                SetScanVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ADD_SCAN);

                // After a completed check, only the buttons are reset and no scan starts. This
                // flag is not set within these methods.
                if (!m_bHasCheckedAssistedScan)
                {
                    // A new worker replaces the shared field. The handlers are stored so that the
                    // completion lambda can detach them.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;

                    // Removing a handler that was never attached, as chgHandler is here, is a
                    // no-op for C# events, so all three removals are harmless.
                    compHandler = (param0, param1) =>
                    {
                        // unbind event-handlers.
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // invoke add scan, if can be.
                        if (this.assistedScanEnabled == true
                         && this.IsAddScanEnabled == true)
                        {
                            // Runs only when Worker_AssistedScanWork found assisted scan enabled
                            // and add scan is still allowed.
                            DoAddScan();
                        }

                        // restore button status.
                        else
                        {
                            ResetButtonStatus(false, false);
                            // On this path the end is logged from the completion callback, after
                            // the worker has finished.
                            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
                        }
                    };
                    Worker.RunWorkerCompleted += compHandler;

                    // RunWorkerAsync throws if the worker is already busy; that is logged here and
                    // the buttons stay as set above.
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// prepare for assisted scan.
        /// </summary>
        private void AssistedScanPreWork()
        {
        }

        /// <summary>
        ///  execute after download done.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownloadScannerProfileCompeleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Check Assisted Scan
        /// </summary>
        private void Worker_AssistedScanWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Dispatcher.Invoke runs the check on the UI thread at background priority and
                // blocks the worker until it ends. The string argument is not used.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new System.Action<string>((string s) =>
                {
                    try
                    {
                        // enable assisted-scan
                        if (ScanChannel.IsAssistedScanEnable())
                        {
                            // Enabling also switches the document scan mode on, which ReplaceScan
                            // later switches off.
                            this.assistedScanEnabled = true;
                            DocumentBeanChannel.SetScanMode(true);
                        }
                        // unable assisted-scan.
                        else
                        {
                            // A false flag stops the completion handler from calling DoAddScan.
                            // The message depends on whether the after-scan-correction mode is
                            // active.
                            this.assistedScanEnabled = false;

                            // AfterScanCorrection and Assisted Sacn PSi Setting can not at the same time.
                            if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                            {
                                Utilities.Instance.PSCMessageBox(
                                    Strings.MsgNotSupportASCPSIPSetting,
                                    Const.MESSAGE_TYPE.ERROR,
                                    MessageBoxButton.YesNo);
                            }
                            else
                            {
                                Utilities.Instance.PSCMessageBox(
                                    Strings.MsgAssistScanUnsupport,
                                    Const.MESSAGE_TYPE.ERROR,
                                    MessageBoxButton.YesNo);
                            }
                        }
                    }
                    catch (FaultException<PSCProcException> fex)
                    {
                        // A service fault also disables assisted scan, so no add scan follows.
                        this.assistedScanEnabled = false;
                        Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.ADD_SCAN, false);
                        LoggerPSC.Default.Error(string.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", fex.Message));
                    }
                }),
                "");
            }
            catch (Exception ex)
            {
                // Non-fault exceptions from the UI-thread delegate are rethrown by Invoke and
                // logged here. assistedScanEnabled then keeps its previous value.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Replace Scan
        /// </summary>
        private void ReplaceScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                if (this.ButtonEnabled == false
                 || this.IsReplaceScanEnabled == false)
                {
                    return;
                }

                // Mode and button states are set before the scan starts.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.REPLACESCAN;
                SetScanVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
                // The boolean overload and the process-type overload are both applied, in this
                // order.
                SetButtonStatus(true);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.REPLACESCAN);

                // switch assisted-scan status.
                if (this.assistedScanEnabled == true)
                {
                    // Replace scan runs with the document scan mode off when assisted scan had
                    // turned it on. The assistedScanEnabled field itself is left unchanged.
                    DocumentBeanChannel.SetScanMode(false);
                }

                DoReplaceScan();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            }

        }
        #endregion
    }
}
