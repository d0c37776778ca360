/*
 * Handles the two-page scan screen's page edits and batch commands: pasting pages onto a
 * separator, moving pages, completing, suspending or cancelling a batch, resizing the two viewers
 * and stepping the zoom. Paste and move each build a fresh BackgroundWorker and store it, with its
 * handlers, in the shared Worker, doHandler and compHandler fields. Paste's completion handler
 * passes any newly added pages to MoveImage. MoveImage's worker reads its target from the
 * moveImageIndex and moveImageIndexList fields and reports success through isMovedImageDone to its
 * own completion handler. Complete and suspend first set scanSuspendType and then both go through
 * ScanSuspendBatch, which passes that type on to the workspace. The commands disable buttons with
 * SetButtonStatus before working and re-enable them through ResetButtonStatus in their completion
 * and refusal paths.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.Generic;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Properties;
using MS_Font = System.Drawing.Font;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region Control Event

        /// <summary>
        /// Insert Separator
        /// </summary>
        /// <param name="iInsertSepIndex">Click Sep Index</param>
        public void PasteToSeparator(int iInsertSepIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int iOldPageCount = 0;
            try
            {
                // The page count before the paste is kept so the completion handler can work out
                // how many pages the paste added.
                iOldPageCount = ScanChannel.GetPageCount();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PASTE_TO_SEPARATOR);
                // Each call creates a new worker and overwrites the shared Worker, doHandler and
                // compHandler fields, which MoveImage also reuses; the paste work itself runs in
                // WorkSpaceInstance.Worker_PasteToSeparatorWork.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_PasteToSeparatorWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                compHandler = ((param0, param1) =>
                {
                    // The handler detaches itself from the old worker first, because MoveImage,
                    // called below from inside this handler, replaces Worker and compHandler with
                    // new instances.
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    int iNewPageCount = ScanChannel.GetPageCount();
                    if (iNewPageCount != iOldPageCount)
                    {
                        List<int> dragIndexlist = new List<int>();

                        // For example, 10 pages before and 13 after give an offset of 3, so the
                        // page infos at indexes 0, 1 and 2 are examined.
                        int iOffset = iNewPageCount - iOldPageCount;
                        for (int i = 0; i < iOffset; i++)
                        {
                            PageInfo info = null;
                            info = ScanChannel.GetPageInfo(i);
                            // Only filtered pages with exactly one stream are passed on to be
                            // moved; a missing info is skipped.
                            if ((info == null) || (info.Filtered == false) || (info.StreamCount != 1))
                            {
                                continue;
                            }
                            dragIndexlist.Add(info.PageIndex);
                        }
                        if (dragIndexlist.Count > 0)
                        {
                            // The pasted pages are moved as one group to just before the clicked
                            // separator; MoveImage then refreshes the view and re-enables the
                            // buttons in its own completion handler.
                            MoveImage(iInsertSepIndex - 1, dragIndexlist, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                        }
                        else
                        {
                            // When pages were added but none qualify for the move, the edit is
                            // committed as it stands and the left viewer becomes the checked side
                            // before the view refreshes.
                            ScanChannel.DoneEdit();
                            isCheckedLeft = true;
                            isCheckedRight = false;
                            SetMultiImageSource(null, false);
                            ResetButtonStatus(false, true);
                        }
                    }
                    else
                    {
                        // An unchanged page count means nothing was pasted, so only the display
                        // and buttons are restored.
                        SetMultiImageSource(null, false);
                        ResetButtonStatus(false, true);
                    }
                });
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", e.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> addException)
            {
                // Service faults raised while starting the paste are shown to the user and then
                // handled with the same page-count comparison as the completion handler;
                // iOldPageCount is still 0 if the first GetPageCount call is the one that failed.
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSep.ErrorCode:{0}", addException.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(addException.Detail, CommonFunc.PROCESS_TYPE.PASTE_TO_SEPARATOR, false);

                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    List<int> dragIndexlist = new List<int>();
                    int iOffset = iNewPageCount - iOldPageCount;
                    for (int i = 0; i < iOffset; i++)
                    {
                        PageInfo info = null;
                        info = ScanChannel.GetPageInfo(i);
                        if ((info == null) || (info.Filtered == false) || (info.StreamCount != 1))
                        {
                            continue;
                        }
                        dragIndexlist.Add(info.PageIndex);
                    }
                    if (dragIndexlist.Count > 0)
                    {
                        MoveImage(iInsertSepIndex - 1, dragIndexlist, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                    }
                    else
                    {
                        // This path commits and refreshes but leaves the isCheckedLeft and
                        // isCheckedRight flags as they were.
                        ScanChannel.DoneEdit();
                        SetMultiImageSource(null, false);
                        ResetButtonStatus(false, true);
                    }
                }
                else
                {
                    ResetButtonStatus(false, true);
                }
                
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSeparator.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// MoveImage
        /// </summary>
        /// <param name="iInsertIndex">Insert pageindex</param>
        /// <param name="dragIndexList">Move pageindexs</param>
        /// <param name="sepInsertMode">sep position before or end</param>
        /// <param name="isPasteToSep">called from paste to separator</param>
        public void MoveImage(int iInsertIndex, List<int> dragIndexList, DocumentTypeBean.SEP_INSERT_MODE sepInsertMode, bool isPasteToSep)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            int iOldPageCount = 0;
            this.moveImageIndex = 0;
            // The target index and page list reach Worker_MoveImageWork through fields, since only
            // the insert mode travels as the worker argument; the list is the caller's own
            // instance, so the worker's Sort reorders it.
            this.moveImageIndex = iInsertIndex;
            this.moveImageIndexList = dragIndexList;

            try
            {
                // Set button status
                iOldPageCount = ScanChannel.GetPageCount();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.MOVE_IMAGE);

                Worker = new BackgroundWorker();
                // Unlike paste, the work method here is this class's Worker_MoveImageWork.
                doHandler = new DoWorkEventHandler(Worker_MoveImageWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // Move the images finish
                compHandler = ((param0, param1) =>
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // The worker sets isMovedImageDone only when the move was sent to the
                        // service, or when a partly applied failure was committed.
                        if (isMovedImageDone)
                        {
                            int iNextPageIndexInScanJob = -1;
                            // The next position is taken from the right page when the right side
                            // was checked and from the current page when the left side was; with
                            // neither side checked the index stays -1 and the position is
                            // unchanged.
                            if (isCheckedRight == true)
                            {
                                iNextPageIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                            }
                            else if (isCheckedLeft == true)
                            {
                                iNextPageIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                            }
                            
                            // A negative result from GetNextIndexInScanJob leaves the current
                            // position and the display count untouched.
                            if (iNextPageIndexInScanJob >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iNextPageIndexInScanJob;
                                GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                                // The display index is recomputed from the new scan-job index
                                // after the displayed total has been refreshed.
                                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                            }
                            // After a successful move the left viewer becomes the checked side.
                            isCheckedLeft = true;
                            isCheckedRight = false;
                            SetMultiImageSource(null, false);
                        }
                        else
                        {
                            SetMultiImageSource(null, false);
                        }
                        // The flag is cleared so the next move starts from false.
                        isMovedImageDone = false;
                        ResetButtonStatus(false, true);
                    });
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        // The insert mode is passed as the worker argument and cast back in
                        // Worker_MoveImageWork.
                        Worker.RunWorkerAsync(sepInsertMode);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> addException)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Move Image.ErrorCode:{0}", addException.Detail.ErrorCode));
                // A service fault while starting the move shows the paste failure message when
                // called from PasteToSeparator, and the generic move error otherwise.
                if (isPasteToSep)
                {
                    Utilities.Instance.PSCMessageBox(
                        Strings.MsgFailedToPasteImage,
                        MESSAGE_TYPE.ERROR,
                        MessageBoxButton.YesNo,
                        null);
                }
                else
                {
                    Utilities.Instance.ShowScanErrorMessage(addException.Detail, CommonFunc.PROCESS_TYPE.MOVE_IMAGE, false);
                }

                int iNewPageCount = ScanChannel.GetPageCount();
                // A changed page count means the service already altered the pages, so the edit is
                // committed and the position advanced in the same way as the completion handler
                // does it.
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    int iNextPageIndexInScanJob = -1;
                    if (isCheckedRight == true)
                    {
                        iNextPageIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                    }
                    else if (isCheckedLeft == true)
                    {
                        iNextPageIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    }

                    if (iNextPageIndexInScanJob >= 0)
                    {
                        m_iCurrentPageIndexInScanJob = iNextPageIndexInScanJob;
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                    }

                    SetMultiImageSource(null, false);
                }
                else
                {
                    SetMultiImageSource(null, false);
                }
                // Buttons are re-enabled whether or not the pages changed.
                ResetButtonStatus(false, true);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MoveImage.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker MoveImageWork Event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void Worker_MoveImageWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // pageConut stays -1 until the count is read, which stops the fault handler from
            // comparing against a count that was never taken.
            int pageConut = -1;
            try
            {
                DocumentTypeBean.SEP_INSERT_MODE sepInsertMode = 
                    (DocumentTypeBean.SEP_INSERT_MODE)e.Argument;
                List<int> drapIndexList = new List<int>();

                pageConut = ScanChannel.GetPageCount();

                // Each page to move is expanded into the real indexes of all its streams; only
                // filtered single-stream pages count, the same filter PasteToSeparator applies.
                for(int i = 0; i < moveImageIndexList.Count; ++i)
                {
                    int curIndex = (int)moveImageIndexList[i];
                    PageInfo curInf = null;
                    curInf = ScanChannel.GetPageInfo(curIndex);
                    if ((curInf != null) && curInf.Filtered && curInf.StreamCount == 1)
                    {
                        int[] sideIndexs = ScanChannel.GetPageAllStreamRealIndexs(curIndex);
                        drapIndexList.AddRange(sideIndexs);
                    }
                }

                // moveImageIndexList is sorted in place, so the service receives the page indexes
                // in ascending order.
                moveImageIndexList.Sort();
                drapIndexList.Sort();
                // If no page qualifies, allCnt is 0 and the run check below is skipped.
                int allCnt = drapIndexList.Count;

                // The sorted stream indexes form one unbroken run when their count equals the span
                // from first to last: 4, 5, 6 gives 3 == 6 - 4 + 1, while 4, 6, 7 gives 3 against
                // a span of 4; this check applies only to page-mode inserts.
                if (sepInsertMode == DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE && allCnt > 0 && 
                    allCnt == (drapIndexList[allCnt - 1] - drapIndexList[0] + 1))
                {
                    for(int i = 0; i < allCnt; ++i )
                    {
                        // Inserting an unbroken run at one of its own indexes is treated as a
                        // no-op: the move is skipped and isMovedImageDone stays false, so the
                        // completion handler only refreshes.
                        if (moveImageIndex == drapIndexList[i])
                        {
                            isMovedImageDone = false;
                            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                }

                // The move is sent with the page indexes themselves; the stream indexes collected
                // above serve only the run check.
                ScanChannel.MoveImage(moveImageIndex, moveImageIndexList.ToArray(), sepInsertMode);
                isMovedImageDone = true;
            }
            catch (FaultException<PSCProcException> addException)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MoveImage.ErrorCode:{0}", addException.Detail.ErrorCode));
                // This handler runs on the worker thread, so the error dialog is shown through the
                // main window's dispatcher, and Invoke waits until it has run.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                    {
                        Utilities.Instance.ShowScanErrorMessage(addException.Detail, CommonFunc.PROCESS_TYPE.MOVE_IMAGE, false);
                    }), "");

                // A change in page count means the service partly applied the edit, so it is
                // committed and the completion handler advances the position.
                if (pageConut >= 0 && ScanChannel.GetPageCount() != pageConut)
                {
                    ScanChannel.DoneEdit();
                    isMovedImageDone = true;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions do not set isMovedImageDone, so the completion handler does not
                // advance the position for them.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_MoveImageWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Complete batch
        /// </summary>
        private void CompleteBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The command is ignored while buttons are disabled, while Complete Batch is
                // disabled, or while the main window shows its animation; nothing has been
                // disabled yet, so no reset is needed.
                if ((ButtonEnabled == false) ||
                    ((IsCompleteBatchEnabled == false) ||
                    ((App.mainWin != null) &&
                    (App.mainWin.VM != null) &&
                    (App.mainWin.VM.AnimationVisibility == true))))
                {
                    // Buttuon was not pressed.
                    return;
                }

                // Set ButtonStatus
                SetButtonStatus(CommonFunc.PROCESS_TYPE.COMPLETE_BATCH);
                // scanSuspendType must be set before ScanSuspendBatch runs, because that method
                // passes it on to WorkSpaceInstance.ScanSuspendBatch.
                scanSuspendType = CommonFunc.PROCESS_TYPE.COMPLETE_BATCH;

                // When CheckNextBatchSepJobUploading returns false, the buttons are restored
                // through the dispatcher at background priority and the batch stays open.
                if (!WorkSpaceInstance.Instance.CheckNextBatchSepJobUploading())
                {
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                        {
                            ResetButtonStatus(false, false);
                        }), "");
                    return;
                }

                // If CompleteBatchResult returns false, the command stops before anything is
                // completed and the buttons are restored directly.
                if (WorkSpaceInstance.Instance.CompleteBatchResult())
                {
                    LoggerPSC.Default.Info("ScanTwoPageViewModel.cs S0F002 " + GlobalVariablesModel.m_strJobID);
                    // Complete the batch
                    if (WorkSpaceInstance.Instance.CompleteBatch() == false)
                    {
                        // A failed CompleteBatch call also stops here, before the suspend step.
                        App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                            {
                                ResetButtonStatus(false, false);
                            }), "");
                        return;
                    }

                    // After the batch completes, the shared suspend path finishes the job using
                    // the COMPLETE_BATCH type set above.
                    ScanSuspendBatch();
                    LoggerPSC.Default.Info("ScanTwoPageViewModel.cs E0F002 " + GlobalVariablesModel.m_strJobID);
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
                
            }
            catch (Exception ex)
            {
                // Any exception re-enables the buttons; the finally block logs the method end on
                // every path, the early returns included.
                ResetButtonStatus(false, false);
                LoggerPSC.Default.Error(string.Format("Failed to CompleteBatch.ErrorCode:{0}", ex.Message));
                return;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Suspend batch
        /// </summary>
        private void SuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This start marker is logged before the guard, so it appears even when the
                // command is ignored.
                LoggerPSC.Default.Info("ScanTwoPageViewModel.cs S0F003 " + GlobalVariablesModel.m_strJobID);
                if ((ButtonEnabled == false) ||
                    ((IsSuspendBatchOpenEnabled == false) ||
                    ((App.mainWin != null) &&
                    (App.mainWin.VM != null) &&
                    (App.mainWin.VM.AnimationVisibility == true))))
                {
                    // Buttuon was not pressed.
                    return;
                }

                // The type is stored before ScanSuspendBatch reads it.
                scanSuspendType = CommonFunc.PROCESS_TYPE.SCAN_SUSPEND;
                // Set ButtonStatus
                SetButtonStatus(CommonFunc.PROCESS_TYPE.SCAN_SUSPEND);

                // If SuspendBatchResult returns false, focus goes back to the suspend button, the
                // buttons are re-enabled and the checked documents are recounted.
                if (!WorkSpaceInstance.Instance.SuspendBatchResult())
                {
                    if (view != null) view.btnSuspendBatch.Focus();
                    ResetButtonStatus(false, true);
                    CountCheckedDocuments();
                    return;
                }
                ScanSuspendBatch();
                LoggerPSC.Default.Info("ScanTwoPageViewModel.cs E0F003 " + GlobalVariablesModel.m_strJobID);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SuspendBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Shared last step of Complete and Suspend: it collects the selected page indexes and asks
        /// the workspace to suspend the scan with the type in scanSuspendType, the two-page display
        /// mode, the current filter mode and the image-from-file flag.
        /// </summary>
        private void ScanSuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                List<int> pageIndexList = new List<int>();
                // The list created on the line above is replaced through the out parameter.
                GetSelectedItemPageIndexLst(out pageIndexList);

                LoggerPSC.Default.Info("ScanTwoPageViewModel.cs S0F001 " + GlobalVariablesModel.m_strJobID);
                // Suspend the scan
                bool isSuspend = WorkSpaceInstance.Instance.ScanSuspendBatch(scanSuspendType, pageIndexList,
                    bImageFromFile, SuspendJobBean.DISPLAY_MODE.TWOPAGE, GlobalVariablesModel.m_FilterMode, false);
                LoggerPSC.Default.Info("ScanTwoPageViewModel.cs E0F001 " + GlobalVariablesModel.m_strJobID);
                // On refusal or exception the buttons are re-enabled and the checked documents
                // recounted; on success nothing is reset here.
                if (!isSuspend)
                {
                    ResetButtonStatus(false, true);
                    CountCheckedDocuments();
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                CountCheckedDocuments();
                LoggerPSC.Default.Error(string.Format("Failed to ScanSuspendBatch.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Cancel batch
        /// </summary>
        private void CancelBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // This is the same guard the other batch commands use, here checked against
                // IsCancelBatchEnabled.
                if ((ButtonEnabled == false) ||
                    ((IsCancelBatchEnabled == false) ||
                    ((App.mainWin != null) &&
                    (App.mainWin.VM != null) &&
                    (App.mainWin.VM.AnimationVisibility == true))))
                {
                    // Buttuon was not pressed.
                    return;
                }

                // Set ButtonStatus
                SetButtonStatus(CommonFunc.PROCESS_TYPE.CANCEL_BATCH);

                // Only an explicit No answer aborts; any other MessageBoxResult goes on to cancel.
                if (WorkSpaceInstance.Instance.CancelBatchResult() == MessageBoxResult.No)
                {
                    ResetButtonStatus(false, true);
                    return;
                }
                try
                {
                    // After cancelling, the view's memory is released and the reference dropped;
                    // ViewerSizeChange and ViewerSizeChangeRight return early once view is null.
                    WorkSpaceInstance.Instance.CancelBatch();
                    if (view != null)
                    {
                        view.ReleaseMemory(false);
                        view = null;
                    }
                }
                catch (Exception ex)
                {
                    // The inner catch keeps a cancel failure from reaching the outer handler; both
                    // only log.
                    LoggerPSC.Default.Error(string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Viewer left Size Change
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void ViewerSizeChange(double width, double height)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Sizing happens only once the left viewer, its view model and its model exist;
                // otherwise the call changes nothing.
                if (view.ImageViewer != null && view.ImageViewer.VM != null && view.ImageViewer.VM.model != null)
                {
                    // The multi-image control, the grid and the viewer all get the same width and
                    // height so they stay aligned.
                    if (view.ImageViewer.multiImageControl != null)
                    {
                        view.ImageViewer.multiImageControl.Height = height;
                        view.ImageViewer.multiImageControl.Width = width;

                        view.MainGrid.Height = height;
                        view.MainGrid.Width = width;

                        view.ImageViewer.Height = height;
                        view.ImageViewer.Width = width;
                    }
                    else
                    {
                        // Without a multi-image control, the grid and viewer are collapsed to zero
                        // size.
                        view.MainGrid.Height = 0;
                        view.MainGrid.Width = 0;

                        view.ImageViewer.Height = 0;
                        view.ImageViewer.Width = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnDragOver.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Viewer right Size Change
        /// </summary>
        /// <param name="widthRight"></param>
        /// <param name="heightRight"></param>
        private void ViewerSizeChangeRight(double widthRight, double heightRight)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (view == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // This mirrors ViewerSizeChange for the right-hand viewer, grid and multi-image
                // control.
                if (view.ImageViewerRight != null && view.ImageViewerRight.VM != null && view.ImageViewerRight.VM.model != null)
                {
                    if (view.ImageViewerRight.multiImageControl != null)
                    {
                        view.ImageViewerRight.multiImageControl.Height = heightRight;
                        view.ImageViewerRight.multiImageControl.Width = widthRight;

                        view.MainGridRight.Height = heightRight;
                        view.MainGridRight.Width = widthRight;

                        view.ImageViewerRight.Height = heightRight;
                        view.ImageViewerRight.Width = widthRight;
                    }
                    else
                    {
                        view.MainGridRight.Height = 0;
                        view.MainGridRight.Width = 0;

                        view.ImageViewerRight.Height = 0;
                        view.ImageViewerRight.Width = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnDragOver.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Slider Change Event
        /// </summary>
        public void SetControllerSlider(string value)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Any call, even with an unrecognised value, switches the fit mode to SLIDER and
                // reapplies the zoom.
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.SLIDER;

                if(value.Equals("+"))
                {
                    // Both viewers step up by 0.25 together and are clamped at 4; for example 3.9
                    // becomes 4.15 and is then set to 4.
                    zoomScale = zoomScale + 0.25;
                    if (zoomScale >= 4) 
                    {
                        zoomScale = 4;
                    }

                    zoomScaleRight = zoomScaleRight + 0.25;
                    if (zoomScaleRight >= 4)
                    {
                        zoomScaleRight = 4;
                    }
                } else if (value.Equals("-"))
                {
                    // Stepping down is clamped at 0.25; for example 0.4 becomes 0.15 and is set to
                    // 0.25, and 0.5 lands exactly on 0.25.
                    zoomScale = zoomScale -0.25;
                    if (zoomScale <= 0.25)
                    {
                        zoomScale = 0.25;
                    }

                    zoomScaleRight = zoomScaleRight  -0.25;
                    if (zoomScaleRight <= 0.25)
                    {
                        zoomScaleRight = 0.25;
                    }
                }

                // The new scales are pushed to the view only after both have been updated.
                SetZoomScaleToView();
            }
            catch (Exception ex)
            {
                // A null value throws on Equals and ends up here with both scales unchanged,
                // although the fit mode has already been set to SLIDER.
                LoggerPSC.Default.Error(string.Format("Failed to SetControllerSlider.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

    }
}
