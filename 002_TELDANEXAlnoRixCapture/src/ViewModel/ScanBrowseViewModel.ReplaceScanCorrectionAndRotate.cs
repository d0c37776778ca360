/*
 * Handles the replace-scan, assisted replace-scan, after-scan-correction and rotate commands for
 * the thumbnails the user has checked in the scan browser. Each entry point reads the checked
 * ScanBrowseItemViewModel entries from itemViewModel and locks the buttons. It then sends page
 * indexes to ScanChannel and runs the rest on a background worker. A completion handler then
 * rebuilds the view model, restores or moves the selection, scrolls the view and unlocks the
 * buttons. The shared Worker, doHandler, compHandler and chgHandler fields hold the worker in
 * flight, so each completion path detaches them. An assisted replace scan first runs
 * Worker_AssistedScanWork and then chains into DoReplaceScan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Threading;
using System.ComponentModel;

using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;

using System.ServiceModel;



using static TELDANEX.AlnoRix.Capture.Util.Const;



namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ViewModel of AlnoRix Capture
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region Replace Scan
        #region 差し込み

        /// <summary>
        /// Replaces a contiguous page range that starts at the first checked item and ends after
        /// the last page of the last checked item. The page and group counts from before the call
        /// go to ReplaceScanWorkerCompleted, which compares them with the counts after the scan. If
        /// no item is checked, indexing ToList at position -1 throws, and the general catch only
        /// logs it.
        /// </summary>
        private void DoReplaceScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                int insertIndex = -1;
                int selectedPageCount = 0;
                // Both counts are read before any change so the completion handler can tell
                // whether the replace scan added or removed anything.
                int oldPageCount = ScanChannel.GetPageCount();
                int oldGroupCount = ScanChannel.GetGroupCount();
                
                var listSrc = itemViewModel as IList;
                var oc = listSrc.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> srcList = oc.ToList();

                List<ScanBrowseItemViewModel> ToList = new List<ScanBrowseItemViewModel>();

                // When no document type is selected, the buttons are unlocked and the method
                // returns before any event is logged or any scan is started.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    this.ResetButtonStatus();
                    ResetButtonStatus(true, true);
                    return;
                }

                EventLogInfo sLogInfo = new EventLogInfo(Util.Const.EVENT_LOG_KIND.STARTSCAN, Util.Const.EVENT_LOG_MSG.REPLACE_SCAN);
                Utilities.Instance.PSCReportEvent(sLogInfo, false);

                // While the channel reports scan mode, the main window's cancel button is
                // disabled, but only if the main window exists.
                if ((DocumentBeanChannel.GetScanMode()== true) && (App.mainWin != null))
                {
                    App.mainWin.btnCancel.IsEnabled = false;
                }

                foreach (ScanBrowseItemViewModel item in srcList)
                {
                    if ((item.isChecked == true))
                    {
                        ToList.Add(item);
                    }

                }

                // The insert index is taken from the full list, not from ToList, so it is a
                // position in the scan job.
                insertIndex = GetFirstCheckedInScanJob(srcList);

                int replaceScanPageCount = 0;
                int tempOldPageCount = 0;
                int tempNextPageCount = 0;

                #region calc old page count based on width of multiimage
                // This is the position of the last checked item in the full list, which is used to
                // find the item that follows it.
                int indexInToList = srcList.IndexOf(ToList[ToList.Count - 1]);

                //calculate replaced page count
                tempOldPageCount = srcList[indexInToList].IndexItem;

                // If another item follows, the last item's page span is the gap between the two
                // IndexItem values; for example, IndexItem 7 followed by 10 gives 3. For the final
                // item in the list, the span is counted from its index up to the total page count.
                if ((indexInToList + 1) <= (srcList.Count - 1))
                {
                    tempNextPageCount = srcList[indexInToList + 1].IndexItem;
                    replaceScanPageCount = tempNextPageCount - tempOldPageCount;
                }
                else
                {
                    replaceScanPageCount = Utilities.Instance.GetPageStreamCounter(tempOldPageCount, oldPageCount);
                }

                int startIndexInScan = 0;
                int lastIndexInScan = 0;

                // The check holds whenever execution reaches this point, because the lookup above
                // has already read the last element of ToList.
                if (ToList != null && ToList.Count > 0)
                {
                    startIndexInScan = ToList[0].IndexItem;
                    lastIndexInScan = ToList[ToList.Count - 1].IndexItem;

                    int multiNumberOfLastDoc = (int)(ToList[ToList.Count - 1].MultiImageNumber);
                    // Example: the first checked item is at 3 and the last at 7, the span is 3 and
                    // MultiImageNumber is 1. That gives lastIndexInScan = 7 + 3 - 1 = 9 and
                    // selectedPageCount = 9 - 3 + 1 = 7, which covers pages 3 to 9.
                    lastIndexInScan = ((lastIndexInScan + replaceScanPageCount) - multiNumberOfLastDoc);
                    selectedPageCount = ((lastIndexInScan - startIndexInScan) + 1);
                }
                #endregion

                LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // The scan display is set up for the replace-scan process before the channel call
                // starts the scan.
                this.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.REPLACESCAN);

                // The channel starts the replacement at insertIndex for selectedPageCount pages;
                // the result is collected by the worker started below.
                ScanChannel.ReplaceScan(insertIndex, selectedPageCount, true);
                LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // The callback argument carries this view model, the counts from before the scan
                // and the insert index. ReplaceScanWorkerCompleted reads it back from e.Result.
                CallBackArgument cbaEx = new CallBackArgument();
                cbaEx.scanBrowseViewModel = this;
                cbaEx.iOldPageCount = oldPageCount;
                cbaEx.iOldGroupCount = oldGroupCount;
                cbaEx.iInsertIndex = insertIndex;
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(
                    Worker_ScanDisplayEndWork, ReplaceScanWorkerCompleted, true, cbaEx);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // If the channel fault comes back synchronously, the error is shown, the checked
                // documents are recounted and the buttons are unlocked. A non-fault exception is
                // only logged and leaves the buttons as they were.
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                CountCheckedDocuments(1, false);

                ResetButtonStatus(true, true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Runs when the replace-scan worker finishes. Any error is reported first, and the result
        /// counts are still read afterwards. Success is judged by whether the page or group count
        /// changed.
        /// </summary>
        private void ReplaceScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                CallBackArgument cbaEx = e.Result as CallBackArgument;

                // Showing the message does not stop the method; the counts below are still
                // compared, so a partly finished scan can still refresh the view.
                if (cbaEx.PSCProcEx != null)
                {
                    // バーコード文書判別オブジェクトが見つからない場合
                    if (cbaEx.PSCProcEx.ErrorCode == 10031 ||
                        cbaEx.PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.Msg2DBarcodeUnreg, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCancelScan, MESSAGE_TYPE.INFOMATION, System.Windows.MessageBoxButton.YesNo);
                    }
                    //その他のエラー
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(cbaEx.PSCProcEx, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                    }
                }

                // The counts are stored in the data dictionary under the names of the enum keys. A
                // missing key or a value of another type throws, and the general catch only logs
                // it.
                int resultPageCount = (int)cbaEx.DataDictionary[CommonFunc.GENERIC_DATA_KEY.PageCount.ToString()].Object;
                int resultGroupCount = (int)cbaEx.DataDictionary[CommonFunc.GENERIC_DATA_KEY.GroupCount.ToString()].Object;

                // A change in either count is treated as a completed replacement.
                // allReplaceScanCount is the net page difference; for example, 20 pages before and
                // 23 after gives 3. It is 0 when only the group count changed.
                if (resultPageCount != cbaEx.iOldPageCount || resultGroupCount != cbaEx.iOldGroupCount)
                {
                    allReplaceScanCount = resultPageCount - cbaEx.iOldPageCount;
                    // DoneEdit runs before SetScanViewModel so the rebuilt items reflect the
                    // edited job. SelectNewImage then selects from the insert index over the net
                    // page count.
                    ScanChannel.DoneEdit();
                    this.SetScanViewModel();
                    SelectNewImage(cbaEx.iInsertIndex, allReplaceScanCount);

                    if (view != null)
                    {
                        // The scroll is queued at Input priority so it runs after the current
                        // dispatcher work that rebuilds the view.
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                        {
                            view.ScrollView();
                        }
                        ));
                    }
                }
                else
                {
                    // When nothing changed, only the checked-document count is refreshed, and the
                    // current view is kept.
                    CountCheckedDocuments(1, false);
                }

                ResetButtonStatus();
                ResetButtonStatus(true, true);

                // Detaches the shared handlers so the worker does not call them again on a later
                // run.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
        #endregion

        #region Assisted Replace Scan

        /// <summary>
        /// 補助型差し込みスキャンメソッド
        /// </summary>
        private void AssistedReplaceScan()
        {
            // Starts an assisted replace scan. A new BackgroundWorker runs
            // Worker_AssistedScanWork, and its completion handler calls DoReplaceScan when both
            // assistedScanEnabled and IsReplaceScanEnabled are true. Otherwise it only unlocks the
            // buttons.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The command does nothing while the buttons are disabled or the assisted replace
                // scan is unavailable; the scan mode is left unchanged.
                if (ButtonEnabled == false || IsAssistedReplaceScanEnabled == false)
                {
                    return;
                }

                // スキャンモード：補助型差し込みスキャン
                GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.ASSISTEDREPLACESCAN;
                this.SetScanVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDREPLACESCAN);

                // When m_bHasCheckedAssistedScan is already set, no worker is created and the
                // buttons are simply reset.
                if (m_bHasCheckedAssistedScan == false)
                {
                    // The new worker and its handlers are kept in the shared fields so that
                    // whichever completion path runs can detach them.
                    Worker = new BackgroundWorker();

                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    // The handler detaches itself and the work handlers first, so a later worker
                    // created in these fields starts with no leftover subscriptions.
                    compHandler = (param0, param1) =>
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // The buttons are reset before the chained replace scan; DoReplaceScan and
                        // its completion handler then reset them again.
                        this.ResetButtonStatus(false, false);

                        if ((assistedScanEnabled == true) && (IsReplaceScanEnabled == true))
                        {
                            DoReplaceScan();
                            return;
                        }
                        this.ResetButtonStatus(false, false);
                    };
                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            // A failure to start the worker is only logged, so the buttons stay in
                            // the state SetButtonStatus put them in.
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
                    this.ResetButtonStatus(false, false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        #region After scan correction
        /// <summary>
        /// スキャン後補正スキャンメソッド
        /// </summary>
        private void AfterScanCorrection()
        {
            // Starts an after-scan correction. The channel is switched to scan mode and
            // DoAfterScanCorrection runs at once on the calling thread, unless
            // m_bHasCheckedAssistedScan is set, in which case only the buttons are reset.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsAfterScanCorrectionEnabled == false)
                {
                    return;
                }

                // スキャンモード：スキャン後補正スキャン
                GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.AFTERSCANCORRECTION;
                this.SetScanVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);

                if (m_bHasCheckedAssistedScan == false)
                {
                    // Scan mode is set before the correction, and DoReplaceScan checks the same
                    // flag when it disables the cancel button.
                    DocumentBeanChannel.SetScanMode(true);
                    DoAfterScanCorrection();
                }
                else
                {
                    this.ResetButtonStatus(false, false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// スキャン後補正スキャン
        /// </summary>
        private void DoAfterScanCorrection()
        {
            // Sends the IndexItem of every checked item to ASCReplaceScan and then starts the
            // shared channel callback worker. AfterScanCorrectionWorkerComplete finishes the job.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // スキャン後補正スキャン前に選択されていたスキャン画像のIndexItemを保持する
                afterScanCorrectionSelectedItem = GetSelectedItemList();

                var listSrc = itemViewModel as IList;
                var oc = listSrc.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> srcList = oc.ToList();
                List<int> indexList = new List<int>();

                // Unlike a replace scan, which covers one range, each checked item is sent on its
                // own, so the checked items do not need to be adjacent.
                foreach (ScanBrowseItemViewModel item in srcList)
                {
                    if (item.isChecked == true)
                    {
                        indexList.Add(item.IndexItem);
                    }
                }

                // With no checked item, nothing is sent and no worker is started.
                if (indexList != null && indexList.Count > 0)
                {
                    ScanChannel.ASCReplaceScan(indexList.ToArray(), true);

                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(
                        WorkSpaceInstance.Instance.Worker_ChannelCallBackWork, AfterScanCorrectionWorkerComplete, true);
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A channel fault is shown, the checked documents are recounted and the buttons
                // are unlocked. Other exceptions are only logged.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                CountCheckedDocuments(1, false);
                this.ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Runs when the after-scan-correction worker finishes. Any error is reported, and the view
        /// is then always rebuilt and the earlier selection restored, whether or not the channel
        /// reported an error.
        /// </summary>
        private void AfterScanCorrectionWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                CallBackArgument cbaEx = e.Result as CallBackArgument;
                if (cbaEx.PSCProcEx != null)
                {
                    Utilities.Instance.ShowScanErrorMessage(cbaEx.PSCProcEx, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                }

                // DoneEdit has to come before SetScanViewModel, and the selection can only be
                // restored after the rebuild has created the new items.
                ScanChannel.DoneEdit();
                this.SetScanViewModel();
                SetSelectedItem(afterScanCorrectionSelectedItem);

                if (view != null)
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                    {
                        view.ScrollView();
                    }
                    ));
                }

                this.ResetButtonStatus(true, true);

                // Detaches the shared handlers to match the other completion paths.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
        #region rotate
        /// <summary>
        /// rotate
        /// </summary>
        /// <param name="rotateDegree"></param>
        private void Rotate(DocumentTypeBean.ROTATE_DEGREES rotateDegree)
        {
            // Rotates the pages of all checked items by rotateDegree on a new BackgroundWorker.
            // The degree is stored in m_rotateDegree, which the worker reads. Each of the three
            // directions sets its own global rotate mode and visibility; any other value leaves
            // the rotate mode unchanged, but the worker still runs.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                m_rotateDegree = rotateDegree;

                // Lock Rotate / ReplaceScan / AssistedReplaceScan / AfterScanCorrection Button
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ROTATE);

                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW90)
                {
                    //ローテーション　９０度
                    GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE90;
                    SetRotateVisibility();
                }

                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                {
                    //ローテーション　-９０度
                    GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATENEGATIVE90;
                    SetRotateVisibility();
                }

                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                {
                    //ローテーション　１８０度
                    GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE180;
                    SetRotateVisibility();
                }

                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_RotateWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // After the rotation, the large preview is refreshed only when exactly one page is
                // selected, using the stored single-selection indexes. The buttons are unlocked in
                // every case.
                compHandler = (param0, param1) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    if (SelectedPageCount == 1)
                    {
                        SetMultiImageSource(m_iSingleSelectedIndexInScanJob, m_iSingleSelectedIndex);
                    }
                    this.ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // A failure to start the worker is only logged, so the buttons stay
                        // locked.
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ROTATE);
                this.ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to Rotate.ErrorCode:{0}", ex.Detail.ErrorCode));
            }

            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Rotate.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// rotateイベント
        /// </summary>
        private void Worker_RotateWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the background thread. It rotates each selected page through the channel and
            // commits the edit with DoneEdit. It then updates the orientation of each checked item
            // so the thumbnails match without a reload.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var listSrc = itemViewModel as IList;
                var oc = listSrc.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> srcList = oc.ToList();
                List<int> indexList = null;

                // The page indexes come from the selected items. A null or empty list skips the
                // channel calls, but DoneEdit and the item updates still run.
                GetSelectedItemPageIndexLst(srcList, out indexList);

                if (indexList != null && indexList.Count > 0)
                {
                    // One RotateImage call is made per page index, and each uses the same stored
                    // degree.
                    for (int i = 0; i < indexList.Count(); i++)
                    {
                        int iindex = indexList[i];
                        ScanChannel.RotateImage(iindex, m_rotateDegree);
                    }
                }

                // Called once after all rotations so the edits are committed together, before the
                // items are updated.
                ScanChannel.DoneEdit();

                foreach (ScanBrowseItemViewModel item in srcList)
                {
                    if (item.isChecked == true)
                    {
                        //ローテーション　-９０度
                        if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                        {
                            item.operationRotate(PageInfo.ORIENTATION.ORIENTATION_270);
                        }
                        //ローテーション　１８０度
                        else if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                        {
                            item.operationRotate(PageInfo.ORIENTATION.ORIENTATION_180);
                        }
                        //ローテーション　９０度
                        else
                        {
                            item.operationRotate(PageInfo.ORIENTATION.ORIENTATION_90);
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
                // The error message is sent to the UI thread with Invoke because this handler runs
                // on the worker thread. The string argument only fills the Action's parameter.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ROTATE);
                }), string.Empty);
            }
            catch (Exception ex)
            {
                // A non-fault exception is only logged, and the completion handler still unlocks
                // the buttons.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RotateWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        #endregion
    }
}
