/*
 * Builds the scan browse list of page thumbnails while a scan runs, and finishes the view when the
 * scan ends. ShowBatchScanImage and ShowOtherScanImage are called once per page. Each filters the
 * page by scan type, filter flag and stream count, then passes it to SetItemViewModelForBatchScan
 * or SetScanningViewerListAdd, followed by SetFrameData to update the page and separator totals.
 * Those two methods build an item, copy its mark state and append it to itemViewModel; for batch
 * scans and AccendScan they also leave only the newest item checked and show its preview.
 * ReviewWorker_Completed takes the background worker's result, stores the document type and
 * suspend job beans in GlobalVariablesModel, and then runs either the command-line suspend flow or
 * DoSubScanWorkerCompleted. Their failure paths share one cleanup: clear doScanDisplayBatchScan,
 * call ResetButtonStatus(true, false) and return to the scan front view.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Threading;

    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Util;

    using DATA = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.GENERIC_DATA_KEY;
    using PROCESS_TYPE = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE;

    /// <summary>
    /// Class for batch scan browse viewer
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Scan Review BackGroundWorker Complete Events
        /// </summary>
        /// <param name="sender">worker process</param>
        /// <param name="e">args held the object of count page num</param>
        private void ReviewWorker_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Every method here logs a Start and an End debug entry; where a finally block exists,
            // the End entry is written even on an early return.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // RunWorkerCompletedEventArgs.Result rethrows when the worker ended with an
                // exception, and a result of another type makes result null so the next line
                // throws; in both cases the catch block below performs the failure cleanup.
                CallBackArgument result = e.Result as CallBackArgument;
                PSCProcException pscProcEx = result.PSCProcEx;

                // error ocurred while scanning,show error message
                if (pscProcEx != null)
                {
                    string strErrMsg = null;
                    // Each known error code is mapped to its own resource message, and 10044 and
                    // 10047 share one message. Any other code leaves strErrMsg null, which selects
                    // the generic scan error display below.
                    switch (pscProcEx.ErrorCode)
                    {
                        case 10048:
                            strErrMsg = Strings.MsgReleaseFolderDiskFull;
                            break;

                        case 10043:
                            strErrMsg = Strings.MsgNoShareFolderPath;
                            break;

                        case 10044:
                            strErrMsg = Strings.MsgFailedToRestoreJobInfoFile;
                            break;

                        case 10045:
                            strErrMsg = Strings.MsgFailedToLoadProfile;
                            break;

                        case 10046:
                            strErrMsg = Strings.MsgFailedToRestoreProfile;
                            break;

                        case 10047:
                            strErrMsg = Strings.MsgFailedToRestoreJobInfoFile;
                            break;
                    }

                    // show error message
                    if (!string.IsNullOrEmpty(strErrMsg))
                    {
                        // The message box uses Yes/No buttons, but its return value is not read,
                        // so the user's answer does not change what happens next.
                        Utilities.Instance.PSCMessageBox(strErrMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                    else
                    {
                        // Unmapped codes pass the exception itself to ShowScanErrorMessage, always
                        // with AccendScan as the process type.
                        Utilities.Instance.ShowScanErrorMessage(pscProcEx, PROCESS_TYPE.AccendScan, false);
                    }

                    // On the error path the scan is marked as failed and the view returns to the
                    // front screen; the return skips storing the beans, so GlobalVariablesModel
                    // keeps its earlier bean values.
                    this.isScanSuccess = false;
                    doScanDisplayBatchScan = false;
                    this.ResetButtonStatus(true, false);
                    WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                    return;
                }

                // success,show result
                GlobalVariablesModel.m_pScanType = PROCESS_TYPE.ScanType;
                // The return value of SetScanViewModel is ignored here, whereas
                // DoSubScanWorkerCompleted aborts when it is false.
                this.SetScanViewModel();

                // set last item with checked (value==true)
                List<ScanBrowseItemViewModel> selectedChecked = new List<ScanBrowseItemViewModel>();
                // The guard lets an empty list pass through, and selectedChecked then reaches
                // CountCheckedDocuments empty.
                if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                {
                    // The last item is the most recently added page; with three items, index 2
                    // becomes checked.
                    this.itemViewModel[this.itemViewModel.Count - 1].isChecked = true;
                    selectedChecked.Add(this.itemViewModel[this.itemViewModel.Count - 1]);
                }

                this.CountCheckedDocuments(1, false, false, selectedChecked);

                // document type is recorded
                GlobalVariablesModel.documentTypeBean = result.DataDictionary[DATA.DOCUMENT_TYPE_BEAN.ToString()].Object as DocumentTypeBean;

                // suspend job info is recorded
                GlobalVariablesModel.suspendJobBean = result.DataDictionary[DATA.SUSPEND_JOB_INFO.ToString()].Object as SuspendJobBean;
                // The bean takes the current job ID now, before the command-line branch below; if
                // that branch creates a new job ID, the bean keeps the value it had here.
                GlobalVariablesModel.suspendJobBean.m_JobID = GlobalVariablesModel.m_strJobID;

                // Registered "Batch Separator:Auto"is Type1
                bool bHoldScan = false;
                // The command-line flow runs only when both the command-line scan flag and the
                // exit flag are set; otherwise bHoldScan stays false and the normal display path
                // follows.
                if (GlobalVariablesModel.m_bCommandLineScan && GlobalVariablesModel.m_bCommandLineExit)
                {
                    // After a successful command-line scan, a job ID is ensured and
                    // ScanSuspendBatch runs in browse mode with filtering off. bHoldScan = true
                    // then keeps the browse screen and skips DoSubScanWorkerCompleted.
                    if (this.isScanSuccess)
                    {
                        if (string.IsNullOrEmpty(GlobalVariablesModel.m_strJobID))
                        {
                            // A job ID is generated only when none exists, so an existing ID is
                            // reused.
                            GlobalVariablesModel.m_strJobID = CommonFunc.CreateJobID(GlobalVariablesModel.ReadOnlySettings);
                        }

                        // scan start
                        LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0F001 {0}", GlobalVariablesModel.m_strJobID));
                        // The S0F001 and E0F001 info entries bracket the suspend call and carry
                        // the job ID. Its boolean result decides whether the command-line flags
                        // are reset.
                        bool bBatchSep = WorkSpaceInstance.Instance.ScanSuspendBatch(PROCESS_TYPE.SuspendType, null, false, SuspendJobBean.DISPLAY_MODE.BROWSE, SuspendJobBean.FILTER_MODE.FILTEROFF, true);

                        // scan end
                        LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0F001 {0}", GlobalVariablesModel.m_strJobID));
                        bHoldScan = true;
                        // A false result clears the command-line flags through
                        // ResetCommandLineFlags, and a true result leaves them set.
                        if (!bBatchSep)
                        {
                            // Not Register  Batch Separator:Auto" or Type2
                            Utilities.Instance.ResetCommandLineFlags();
                        }
                    }
                    else
                    {
                        // exit application after scan for commandline option
                        WorkSpaceInstance.Instance.ExitAppAfterScan();
                        // A failed command-line scan exits the application, and this return skips
                        // every display step below.
                        return;
                    }
                }

                // In case of "scan failuer", "scan is canceled during scan", "scan failue and hw suspend"
                if (!bHoldScan && !this.isScanSuccess)
                {
                    // A failure outside the command-line flow also calls ReleaseMemory before the
                    // shared cleanup, so the thumbnails built during the scan are released.
                    this.ReleaseMemory(false);
                    doScanDisplayBatchScan = false;
                    this.ResetButtonStatus(true, false);
                    WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                    return;
                }

                if (!bHoldScan)
                {
                    // Batch separator numbering is reset to -1 and set to 1 only when the job ID
                    // passes the format check below.
                    GlobalVariablesModel.m_iBatchSepJobIDNo = -1;
                    GlobalVariablesModel.m_bRecycleShowBatchSepJob = false;
                    // The check reads the character five positions from the end. For "JOB_0001"
                    // (length 8), index 3 is '_', so the number becomes 1. An ID shorter than five
                    // characters makes Substring throw, and the catch block performs the failure
                    // cleanup.
                    if (GlobalVariablesModel.m_strJobID.Substring(
                                  GlobalVariablesModel.m_strJobID.Length - 5, 1).Equals("_"))
                    {
                        // set the base jobid of batchseparator
                        GlobalVariablesModel.m_iBatchSepJobIDNo = 1;
                    }

                    // Passing false means DoSubScanWorkerCompleted calls SetScanViewModel again
                    // when the paper supply is a carrier sheet spread.
                    this.DoSubScanWorkerCompleted(false);
                }
                else
                {
                    // When held by the command-line flow, buttons are re-enabled, scrolling is
                    // queued and focus goes to Complete Batch without DoSubScanWorkerCompleted.
                    this.ResetButtonStatus(true, false);

                    // BeginInvoke queues RefreshScrollViewer on the main window's dispatcher, so
                    // it runs after this handler returns rather than inline.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                    {
                        this.RefreshScrollViewer();
                    }));

                    // complete batch
                    if (this.view != null)
                    {
                        // The view can be null, so the focus call is guarded.
                        this.view.btnCompleteBatch.Focus();
                    }

                    doScanDisplayBatchScan = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception on the success path (missing dictionary key, null bean, short job
                // ID) gets the full cleanup including ReleaseMemory; only the exception message is
                // logged.
                this.ReleaseMemory(false);
                doScanDisplayBatchScan = false;
                this.ResetButtonStatus(true, false);
                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                LoggerPSC.Default.Error(string.Format("Failed to ReviewWorker_Completed.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        ///  after scan success for other series
        /// </summary>
        /// <param name="bDoRefresh">refresh</param>
        public void DoSubScanWorkerCompleted(bool bDoRefresh = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // set total numbers of itemViewModel page
                foreach (ScanBrowseItemViewModel model in this.itemViewModel)
                {
                    // Every item gets the same total, equal to the list count; with 12 items, each
                    // shows "12". A null list throws here and the catch performs the cleanup.
                    model.TotalPage = this.itemViewModel.Count.ToString();
                }

                // Create data for mark.
                ScanBrowseLineViewModel tmpSingleLine = this.CreateEmptySeparator(
                    int.Parse(this.strLastGroup), -1, ref this.iLineIndex, ref this.strLastGroup, ref this.iUnitCnt);

                // 分離行ができた場合、記録する
                if (tmpSingleLine != null)
                {
                    // CreateEmptySeparator receives strLastGroup parsed with int.Parse, so a
                    // non-numeric value throws into the catch. Its ref arguments can advance
                    // iLineIndex, strLastGroup and iUnitCnt. A non-null result becomes SingleLine
                    // and clears LastSingleLine; a null result leaves both unchanged.
                    this.SingleLine = tmpSingleLine;
                    this.LastSingleLine = null;
                }

                // Seller media, Scan again area initialization
                if (GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD)
                {
                    // Only carrier-sheet spread supply runs the parameterless SetFrameData
                    // overload and, unless bDoRefresh is set, another SetScanViewModel.
                    this.SetFrameData();

                    // scan again
                    if (!bDoRefresh && !this.SetScanViewModel())
                    {
                        // With bDoRefresh true, && short-circuits and SetScanViewModel is never
                        // called. Otherwise a false return triggers the cleanup. The End entry is
                        // logged by hand because this method has no finally block.
                        this.ReleaseMemory(false);
                        doScanDisplayBatchScan = false;
                        this.ResetButtonStatus(true, false);
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                        LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }
                }

                // SetMultiStream runs for every paper supply type once the carrier-sheet branch
                // has passed.
                this.SetMultiStream();

                // set last item with checked (value==true)
                List<ScanBrowseItemViewModel> selectedChecked = new List<ScanBrowseItemViewModel>();
                // There is no empty check here; an empty list makes the index -1, which throws
                // ArgumentOutOfRangeException and sends control to the cleanup in the catch.
                selectedChecked.Add(this.itemViewModel[this.itemViewModel.Count - 1]);
                this.CountCheckedDocuments(1, false, false, selectedChecked);
                this.ResetButtonStatus(true, false);

                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
                {
                    this.RefreshScrollViewer();
                }));

                // complete batch
                if (this.view != null)
                {
                    this.view.btnCompleteBatch.Focus();
                }

                // if main window don't have focus,activate it.
                if (App.mainWin != null && !App.mainWin.Activate())
                {
                    App.mainWin.Activate();
                }

                doScanDisplayBatchScan = false;
            }
            catch (Exception ex)
            {
                // The catch does not return, so the End entry after it is still logged.
                LoggerPSC.Default.Error(string.Format("Failed to DoSubScanWorkerCompleted.ErrorCode:{0}", ex.Message));
                this.ReleaseMemory(false);
                doScanDisplayBatchScan = false;
                this.ResetButtonStatus(true, false);
                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        ///  set front and back of framework data
        /// </summary>
        /// <param name="pageInfoList">pageInfoList</param>
        /// <returns>success if true</returns>
        private bool SetFrameData(PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Scan Error PageCount reset
                if (this.errorScanPageCount != 0)
                {
                    this.errorScanPageCount = 0;
                }

                // A null list is the only case that returns false; callers then return false too.
                if (this.itemViewModel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return false;
                }

                // PageNum mirrors the item count, and SeparateNum is taken from the page list's
                // separator total.
                this.PageNum = this.itemViewModel.Count;
                this.SeparateNum = pageInfoList.SeparatorCount;

                if (this.dadController != null)
                {
                    // dadController receives the same list object, not a copy, so it sees items
                    // added later.
                    this.dadController.itemsList = this.itemViewModel;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, and execution falls through to return true.
                LoggerPSC.Default.Error(string.Format("Failed to SetFrameData.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        ///  display thumnail after the scan is completed
        /// </summary>
        /// <param name="pageInfo">pageinfo</param>
        /// <param name="iScanType">scan type</param>
        /// <param name="pageInfoList">pageInfoList</param>
        /// <returns>bool</returns>
        public bool ShowBatchScanImage(PageInfo pageInfo, PROCESS_TYPE iScanType, PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool res = false;
            try
            {
                // Null arguments return false without incrementing m_iSanDisplayCount; every other
                // exit of this method increments it once.
                if (pageInfo == null || pageInfoList == null)
                {
                    return false;
                }

                // scan type
                GlobalVariablesModel.m_pScanType = iScanType;
                // m_iMaxMultiStreamNum keeps the highest stream count seen across calls and is
                // never lowered here.
                if (pageInfo.StreamCount > this.m_iMaxMultiStreamNum)
                {
                    this.m_iMaxMultiStreamNum = pageInfo.StreamCount;
                }

                // Only filtered single-stream pages of ScanType or RescanType are added. Any other
                // page returns true, still counted but not displayed.
                if ((pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == 1))
                {
                    if (iScanType == PROCESS_TYPE.ScanType || iScanType == PROCESS_TYPE.RescanType)
                    {
                        // InitViewModel runs before each page is added.
                        this.InitViewModel();
                        res = this.SetItemViewModelForBatchScan(pageInfo, iScanType, pageInfoList);
                        if (!res)
                        {
                            // On failure the window is focused and the disk-full message is shown
                            // once before its flag is cleared. Memory is released and
                            // RestoreJob(false) returns the job to its state before editing.
                            Utilities.Instance.SetPSCWindowOnFocus();

                            // IF ScanToHighQuality and ThumbnailDiskFull,not show normal message.
                            if (this.isOutOfDiskMemory)
                            {
                                Utilities.Instance.PSCMessageBox(Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                                this.isOutOfDiskMemory = false;
                            }

                            this.ReleaseMemory(false);

                            // to suspend status before edit
                            WorkSpaceInstance.Instance.RestoreJob(false);
                            LoggerPSC.Default.Error("Failed to ShowBatchScanImage.");
                            GlobalVariablesModel.m_iSanDisplayCount++;
                            return false;
                        }

                        // ShowErrorMsg runs only after the item was added successfully.
                        this.ShowErrorMsg();
                        if (!this.SetFrameData(pageInfoList))
                        {
                            GlobalVariablesModel.m_iSanDisplayCount++;
                            return false;
                        }
                    }
                }

                // The display count advances once per processed page, whether or not the page was
                // shown.
                GlobalVariablesModel.m_iSanDisplayCount++;
                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowBatchScanImage.{0}", ex.Message));
                Utilities.Instance.SetPSCWindowOnFocus();
                // MsgUnexpectedError acts as a format string, with MsgFailedToEditJob inserted as
                // its argument.
                var message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(message, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                this.ReleaseMemory(false);
                WorkSpaceInstance.Instance.RestoreJob(false);
                GlobalVariablesModel.m_iSanDisplayCount++;
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        ///  Set ScanBrowseViewModel in Scanning
        /// </summary>
        /// <param name="pageInfo">pageInfo</param>
        /// <param name="iScanType">scan type</param>
        /// <param name="pageInfoList">pageInfoList</param>
        /// <returns>success if true</returns>
        public bool ShowOtherScanImage(PageInfo pageInfo, PROCESS_TYPE iScanType, PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool res = false;
            try
            {
                if (pageInfo == null || pageInfoList == null)
                {
                    return false;
                }

                // increase count
                GlobalVariablesModel.m_iSanDisplayCount++;

                // stream count
                if (pageInfo.StreamCount > this.m_iMaxMultiStreamNum)
                {
                    this.m_iMaxMultiStreamNum = pageInfo.StreamCount;
                }

                // add item
                if ((pageInfo != null && pageInfo.Filtered && iScanType == PROCESS_TYPE.BackSion && pageInfo.StreamCount == 1) ||
                    (iScanType == PROCESS_TYPE.AccendScan && pageInfo.StreamCount == GlobalVariablesModel.m_iJobDisplaySharp))
                {
                    // Two cases add a page: a filtered single-stream BackSion page, or an
                    // AccendScan page whose StreamCount equals m_iJobDisplaySharp, with no filter
                    // check. If m_iJobDisplaySharp is 2, an AccendScan page with 2 streams is
                    // added and one with 1 stream returns true unshown.
                    this.InitViewModel();
                    res = this.SetScanningViewerListAdd(pageInfo, iScanType, pageInfoList);
                    if (!res)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();

                        // IF ScanToHighQuality and ThumbnailDiskFull,not show normal message.
                        if (this.isOutOfDiskMemory)
                        {
                            Utilities.Instance.PSCMessageBox(Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            this.isOutOfDiskMemory = false;
                        }

                        this.ReleaseMemory(false);

                        // to suspend status
                        WorkSpaceInstance.Instance.RestoreJob(false);
                        // This return does not touch m_iSanDisplayCount, because it was already
                        // incremented at the start.
                        return false;
                    }
                    else
                    {
                        this.ShowErrorMsg();

                        // Seller media, Scan again initialization
                        if (!this.SetFrameData(pageInfoList))
                        {
                            // A false result from SetFrameData happens only when itemViewModel is
                            // null.
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanBrowseViewModelInScanning.{0}", ex.Message));
                Utilities.Instance.SetPSCWindowOnFocus();
                var message = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(message, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                this.ReleaseMemory(false);
                WorkSpaceInstance.Instance.RestoreJob(false);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        ///  Set ScanBrowseViewModel in Scanning
        /// </summary>
        /// <param name="pageInfo">pageInfo</param>
        /// <param name="iScanType">scan type</param>
        /// <param name="pageInfoList">pageInfoList</param>
        /// <returns>success if true</returns>
        private bool SetScanningViewerListAdd(PageInfo pageInfo, PROCESS_TYPE iScanType, PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            ScanBrowseItemViewModel model = null;
            int iInsertIndex = 0;

            try
            {
                // count rescan. thumbnail,img size
                int iPageCount = pageInfoList.PageCount;

                // get DocumentImage. set pageVal and 2nd boolean param
                if (iScanType == PROCESS_TYPE.AccendScan)
                {
                    // AccendScan passes false as GetDocumentViewModel's second argument, and every
                    // other type passes true.
                    model = this.GetDocumentViewModel(pageInfo, false, iScanType);
                }
                else
                {
                    model = this.GetDocumentViewModel(pageInfo, true, iScanType);
                }

                // A null model returns false before anything is added to the list.
                if (model == null)
                {
                    return false;
                }

                // Set the past mark state.
                this.SetMarkState(pageInfo, model);

                // Add a new item
                this.itemViewModel.Add(model);

                // The model is already in the list when this check runs, so a false return leaves
                // it there and the caller then calls ReleaseMemory. With PageCount 3 and
                // errorScanPageCount 3, the difference is 0 and the method returns false.
                if (iPageCount - this.errorScanPageCount <= 0)
                {
                    return false;
                }

                // get last index
                iInsertIndex = this.itemViewModel.Count - 1;

                // The insert index is the last position, so refreshIndex renumbers just this new
                // item.
                if (!this.refreshIndex(iInsertIndex, pageInfo))
                {
                    return false;
                }

                // set line for mark
                if (!this.SetLineViewListBatchScan(model, pageInfo, pageInfoList))
                {
                    // SetLineViewListBatchScan places the new item into the line rows used for
                    // marks; a failure aborts the add.
                    return false;
                }

                // set last item with checked (value==true)
                if (this.itemViewModel != null && iScanType == PROCESS_TYPE.AccendScan)
                {
                    // set last item with checked (value==true)
                    List<ScanBrowseItemViewModel> selectedChecked = new List<ScanBrowseItemViewModel>();
                    // Only AccendScan changes check state and shows a preview here; other types
                    // keep the existing check marks.
                    selectedChecked.Add(this.itemViewModel[this.itemViewModel.Count - 1]);

                    // set the others with isChecked(value==false)
                    for (int i = 0; i < this.itemViewModel.Count - 1; i++)
                    {
                        // Clearing all but the last item leaves exactly one checked. With four
                        // items, indices 0 to 2 become false and index 3 true.
                        this.itemViewModel[i].isChecked = false;
                    }

                    this.itemViewModel[this.itemViewModel.Count - 1].isChecked = true;

                    // Displaying the preview image.
                    this.SetMultiImageSource(pageInfo.PageIndex, this.itemViewModel.Count - 1, pageInfo, true);
                }

                // scroll to bottom when scan added
                this.RefreshScrollViewerAfterScan(iScanType);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // FaultException<PSCProcException> is a WCF typed fault; its Detail carries the
                // service's exception, which is shown to the user. It must stay above the general
                // Exception catch.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, iScanType, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetScanningViewerListAdd.ErrorCode:{0}", ex.Message));
                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Get Scanning Viewer List Failed", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }

            // This is reached only when no return fired in the try block; the finally block has
            // already logged End.
            return true;
        }

        /// <summary>
        /// scan thumbnail. refresh index
        /// </summary>
        /// <param name="iInsertIndex">insert index</param>
        /// <param name="pageInfo">pageinfo</param>
        /// <returns>success if it is true</returns>
        private bool refreshIndex(int iInsertIndex, PageInfo pageInfo)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            int iPageVal = 1;
            int iIndexItem = 0;
            int iSeparatoIndex = 0;
            string strPageSide = string.Empty;

            try
            {
                // PageVal is one-based: insert index 4 gives "5", and each later item adds one.
                iPageVal = iInsertIndex + 1;
                iIndexItem = pageInfo.PageIndex;
                iSeparatoIndex = pageInfo.SeparatorIndex;

                if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                {
                    // Every item from the insert index to the end gets the page's index, advanced
                    // after each item by m_iFront or m_iBack according to that item's side. After
                    // a front item, the next one gets PageIndex + m_iFront.
                    for (int i = iInsertIndex; i < this.itemViewModel.Count; i++)
                    {
                        this.itemViewModel[i].iPageIndex = iIndexItem;
                        this.itemViewModel[i].IndexItem = iIndexItem;
                        this.itemViewModel[i].PageVal = iPageVal.ToString();

                        // Separator indexes up to 1000 are zero-padded to four digits (7 becomes
                        // "0007"), and larger ones are used as they are. PadLeft never truncates.
                        // Every item in the loop receives the same name.
                        if (iSeparatoIndex > 1000)
                        {
                            this.itemViewModel[i].documentImageName = iSeparatoIndex.ToString();
                        }
                        else
                        {
                            this.itemViewModel[i].documentImageName =
                                iSeparatoIndex.ToString().PadLeft(4, '0');
                        }

                        strPageSide = this.itemViewModel[i].PageSide;

                        // PageSide is compared with the enum name FRONT_SIDE; any other value,
                        // including null, advances by m_iBack.
                        if (pageInfo != null && PageInfo.PAGE_SIDE.FRONT_SIDE.ToString() == strPageSide)
                        {
                            iIndexItem += this.m_iFront;
                        }
                        else
                        {
                            iIndexItem += this.m_iBack;
                        }

                        iPageVal++;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A WCF fault is shown with -1 converted to PROCESS_TYPE and then logged; control
                // falls through to return true, while other exceptions return false.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, unchecked((PROCESS_TYPE)(-1)), false);
                LoggerPSC.Default.Error(string.Format("Failed to refreshIndex.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Refresh Index Failed", ex.Message));
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return false;
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        ///  Set ScanBrowseViewModel for batch scan
        /// </summary>
        /// <param name="pageInfo">page info</param>
        /// <param name="iScanType">scan type</param>
        /// <param name="pageInfoList">page list</param>
        /// <returns>success if true</returns>
        private bool SetItemViewModelForBatchScan(PageInfo pageInfo, PROCESS_TYPE iScanType, PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            ScanBrowseItemViewModel model = null;

            try
            {
                // count rescan. thumbnail,img size
                int iPageCount = pageInfoList.PageCount;

                // get DocumentImage. set pageVal and 2nd boolean param
                model = this.GetDocumentViewModel(pageInfo, false, iScanType);

                // Set the past mark state.
                this.SetMarkState(pageInfo, model);

                this.itemViewModel.Add(model);
                // As in SetScanningViewerListAdd, the model is added before this check, so
                // PageCount minus errorScanPageCount at or below zero returns false with the item
                // left in the list.
                if (iPageCount - this.errorScanPageCount <= 0)
                {
                    return false;
                }

                // This path does not call refreshIndex, so the item keeps whatever page and index
                // values GetDocumentViewModel assigned.
                if (!this.SetLineViewListBatchScan(model, pageInfo, pageInfoList))
                {
                    return false;
                }

                // set last item with checked (value==true)
                if (this.itemViewModel != null)
                {
                    // set last item with checked (value==true)
                    List<ScanBrowseItemViewModel> selectedChecked = new List<ScanBrowseItemViewModel>();
                    selectedChecked.Add(this.itemViewModel[this.itemViewModel.Count - 1]);

                    // set the others with isChecked(value==false)
                    for (int i = 0; i < this.itemViewModel.Count - 1; i++)
                    {
                        // Every batch-scan add leaves only the newest item checked and shows its
                        // preview, whatever the scan type.
                        this.itemViewModel[i].isChecked = false;
                    }

                    this.itemViewModel[this.itemViewModel.Count - 1].isChecked = true;

                    // Displaying the preview image.
                    this.SetMultiImageSource(pageInfo.PageIndex, this.itemViewModel.Count - 1, pageInfo, true);
                }

                // scroll to bottom when scan added
                this.RefreshScrollViewerAfterScan(iScanType);
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, iScanType, false);
                // Unlike the other fault handlers, this one logs the fault detail's ErrorCode
                // rather than the exception message.
                LoggerPSC.Default.Error(string.Format("Failed to SetItemViewModelForBatchScan.ErrorCode:{0}", ex.Detail.ErrorCode));
                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Get Scanning Viewer List Failed", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }

            return true;
        }

        /// <summary>
        /// Set the past mark state.
        /// </summary>
        /// <param name="pageInfo">pageInfo</param>
        /// <param name="vm">ViewModel</param>
        private void SetMarkState(PageInfo pageInfo, ScanBrowseItemViewModel vm)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Only the mark state is copied from the page info to the item.
                int markState = pageInfo.MarkState;
                vm.MarkState = markState;
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, unchecked((PROCESS_TYPE)(-1)), false);
                LoggerPSC.Default.Error(string.Format("Failed to SetMarkState.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Mark Check(ScanBrowse).Error:{0}", ex.Message));
            }
            finally
            {
                // Both notifications are raised in finally, so mark and unmark bindings re-read
                // their state even when copying failed.
                this.OnPropertyChanged("IsMarkEnabled");
                this.OnPropertyChanged("IsUnmarkEnabled");
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
