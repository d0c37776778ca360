/*
 * Moves dragged thumbnail pages to a new position in the batch on a BackgroundWorker, and runs the
 * complete, suspend and cancel batch actions plus selection helpers. MoveImage stores the insert
 * index and dragged page list in fields. Worker_MoveImageWork reads those fields, fills
 * preMoveImageCount and allMovedImageCount, calls ScanChannel.MoveImage and sets isMovedImageDone.
 * The completion lambda reads that flag and those counters to rebuild and reselect, then clears
 * them for the next move. CompleteBatch and SuspendBatch check the UI state, record
 * scanSuspendType and end in ScanSuspendBatch, which sends the checked page indices to the
 * workspace. Most failure paths put the buttons back with ResetButtonStatus and recount with
 * CountCheckedDocuments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View.Controller;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region Method

        /// <summary>
        /// MoveImage move the selected image to other jobs within batch.
        /// </summary>
        public void MoveImage(int iInsertIndex,
                               List<int> dragIndexList,
                               DocumentTypeBean.SEP_INSERT_MODE sepInsertMode,
                               bool isPasteToSep)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            int count = 0;
            moveImageIndex = 0;

            // The insert index and dragged list reach the worker through fields, and only the
            // separator insert mode travels as the worker argument. The field holds the caller's
            // own list object, so the Sort in the worker also reorders dragIndexList as the
            // completion lambda sees it.
            moveImageIndex = iInsertIndex;
            moveImageIndexList = dragIndexList;

            try
            {
                // The page count is taken before anything moves so the FaultException handler
                // below can tell whether the service changed pages before it failed.
                count = ScanChannel.GetPageCount();

                // Buttons are switched into the move state here; the completion lambda and the
                // FaultException path both call ResetButtonStatus to switch them back.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.MOVE_SCANNED_IMAGE);

                // A fresh worker is built for every move, and its handlers are kept in fields so
                // the completion lambda can detach them from this same instance.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_MoveImageWork);

                Worker.DoWork += doHandler;

                Worker.WorkerSupportsCancellation = false;

                compHandler = null;
                // The lambda first unsubscribes itself, doHandler and chgHandler so a later worker
                // does not run stale handlers; removing a delegate that was never added, or a null
                // one, does nothing in C#.
                compHandler = (param0, param1) => {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // The worker sets this flag only after ScanChannel.MoveImage returns, or when
                    // a fault left the page count changed; otherwise the else branch only recounts
                    // the checked documents.
                    if (isMovedImageDone)
                    {
                        SetScanViewModel();

                        // In separator-page insert mode the first image to select is the insert
                        // index less the moved images that sat before it. For example, with
                        // iInsertIndex 10 and preMoveImageCount 3, selection starts at 7 and
                        // covers allMovedImageCount images.
                        if (sepInsertMode == DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE)
                        {
                            int imgIndex = iInsertIndex - this.preMoveImageCount;
                            SelectNewImage(imgIndex, allMovedImageCount);
                        }
                        else if (dragIndexList != null && dragIndexList.Count > 0)
                        {
                            // In the other modes the dropped group is reselected by walking back
                            // from the target job, using only the number of dragged pages.
                            SelectNewImageAfterGroupDrop(iInsertIndex, dragIndexList);
                        }

                        //PageView list's scrollview.
                        if (view != null)
                        {
                            // The scroll is queued on the main window dispatcher at Input priority
                            // instead of running inside the completion lambda.
                            App.mainWin.Dispatcher.BeginInvoke(
                                DispatcherPriority.Input, new Action(
                                    () => { view.ScrollView(); }
                                ));
                        }
                    }
                    else
                    {
                        CountCheckedDocuments(1, false);
                    }
                    // These must be cleared because the worker adds to preMoveImageCount with +
                    // instead of assigning it, so a leftover value would shift the next move's
                    // selection.
                    isMovedImageDone = false;
                    preMoveImageCount = 0;
                    allMovedImageCount = 0;

                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // sepInsertMode becomes e.Argument, which Worker_MoveImageWork casts back
                        // to SEP_INSERT_MODE.
                        Worker.RunWorkerAsync(sepInsertMode);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(
                            string.Format("Failed to RunWorkerAsync.Error:{0}",
                            ex.Message));
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // Only faults raised on this thread land here, such as from GetPageCount or
                // SetButtonStatus. Faults inside the worker are caught in Worker_MoveImageWork.
                LoggerPSC.Default.Error(
                    string.Format("Failed to Move Image.ErrorCode:{0}",
                    ex.Detail.ErrorCode));

                // A paste onto a separator gets its own Yes/No error box; every other move shows
                // the standard scan error for MOVE_SCANNED_IMAGE.
                if (isPasteToSep)
                {
                    Util.Utilities.Instance.PSCMessageBox(
                    Properties.Strings.MsgFailedToPasteImage,
                    Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                }
                else
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail,
                        CommonFunc.PROCESS_TYPE.MOVE_SCANNED_IMAGE, false);
                }

                // If the page count differs from the one read at the start, pages were changed
                // before the fault. DoneEdit commits them, the view is rebuilt, and the moved
                // images are reselected the same way as in separator-page mode.
                int chkCount = ScanChannel.GetPageCount();

                if (chkCount != count)
                {
                    ScanChannel.DoneEdit();
                    SetScanViewModel();

                    int imgIndex = iInsertIndex - this.preMoveImageCount;
                    SelectNewImage(imgIndex, allMovedImageCount);


                    //PageView list's scrollview.
                    if (view != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(
                            DispatcherPriority.Input, new Action(
                                () => { view.ScrollView(); }
                            ));
                    }
                }
                else
                {
                    CountCheckedDocuments(1, false);
                }
                // Unlike the completion lambda, this path leaves isMovedImageDone as it is.
                preMoveImageCount = 0;
                allMovedImageCount = 0;

                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, and the button state is not reset here.
                LoggerPSC.Default.Error(
                    string.Format("Failed to MoveImage.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Runs on the worker thread. It reports back only through isMovedImageDone,
        /// preMoveImageCount and allMovedImageCount, which the completion lambda reads.
        /// </summary>
        private void Worker_MoveImageWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));
            // -1 means the page count was never read, so the fault handler skips its count
            // comparison if GetPageCount itself threw.
            int pagecount = -1;
            try
            {
                DocumentTypeBean.SEP_INSERT_MODE sep_insert_mode =
                    (DocumentTypeBean.SEP_INSERT_MODE)e.Argument;

                List<int> allImageIndexList = new List<int>();
                pagecount = ScanChannel.GetPageCount();

                // Each dragged page index is mapped to its images. Only pages whose PageInfo is
                // non-null, Filtered and has exactly one stream add their real image indices to
                // the list.
                for (int i = 0; i < moveImageIndexList.Count; i++)
                {
                    int indexPage = moveImageIndexList[i];

                    PageInfo pageInfo = null;
                    pageInfo = ScanChannel.GetPageInfo(indexPage);
                    if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == 1)//added checking of stream count to exclude the imaging jobs with diff scan 

                    {
                        int[] indexImages = ScanChannel.GetPageAllStreamRealIndexs(indexPage);
                        allImageIndexList.AddRange(indexImages);

                        // Images from pages before the insert index are added to
                        // preMoveImageCount. For example, if pages 2 and 5 are dragged to index 4
                        // and page 2 yields two real indices, the count becomes 2.
                        if (indexPage < moveImageIndex)
                        {
                            preMoveImageCount = preMoveImageCount + indexImages.Length;
                        }
                    }
                }

                // ScanChannel.MoveImage receives the page indices in ascending order. The image
                // list is sorted too, so the contiguity test below can compare its first and last
                // entries.
                moveImageIndexList.Sort();
                allImageIndexList.Sort();
                // allMovedImageCount is read later by the completion lambda and by MoveImage's
                // fault path when they reselect images.
                allMovedImageCount = allImageIndexList.Count;

                //for avoid insert duplicate image
                if (sep_insert_mode == DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE
                    && allMovedImageCount > 0
                    && allMovedImageCount
                        == allImageIndexList[allMovedImageCount - 1] - allImageIndexList[0] + 1)
                {
                    // This check runs only when the collected image indices form one unbroken run,
                    // because the count then equals last minus first plus one, for example {4,5,6}
                    // gives 3 = 6-4+1. The move is then abandoned if the insert index equals any
                    // of those indices.
                    for (int j = 0; j < allMovedImageCount; j++)
                    {
                        //not all selected images, got the same image as insert frame
                        if (moveImageIndex == allImageIndexList[j])
                        {
                            // Leaving the flag false makes the completion lambda skip the rebuild,
                            // and ScanChannel.MoveImage is never called for this drop.
                            isMovedImageDone = false;
                            LoggerPSC.Default.Debug(
                                    string.Format("ScanThumbnailViewModel.cs {0}:End"
                                    , System.Reflection.MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                }

                // The service gets page indices, not image indices; the image list only feeds the
                // counters and the duplicate-insert check above.
                ScanChannel.MoveImage(moveImageIndex, moveImageIndexList.ToArray(), sep_insert_mode);

                // Set only after MoveImage returns without throwing, so the completion lambda
                // rebuilds only after a completed move.
                isMovedImageDone = true;
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(
                    string.Format(
                    "Failed to MoveImage.ErrorCode:{0}", ex.Detail.ErrorCode));

                // The error box has to run on the main window's dispatcher because this code is on
                // the worker thread. Invoke waits for the delegate to finish, so the page-count
                // check below runs after the message call has returned.
                App.mainWin.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Background,
                new Action<string>((s) =>
                    {
                        Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail,
                                            CommonFunc.PROCESS_TYPE.MOVE_SCANNED_IMAGE, false);
                    }
                    ), "");

                // A change in page count means the service partly applied the edit, so it is
                // committed and the completion handler rebuilds and reselects.
                if (pagecount >= 0 && ScanChannel.GetPageCount() != pagecount)
                {
                    ScanChannel.DoneEdit();
                    isMovedImageDone = true;
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged and leave isMovedImageDone unchanged.
                LoggerPSC.Default.Error(
                string.Format("Failed to Worker_MoveImageWork.ErrorCode:{0}",ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Select the image after group drop.
        /// </summary>
        /// <param name="iSepIndex"></param>
        /// <param name="dragIndexList"></param>
        private void SelectNewImageAfterGroupDrop(int iSepIndex, List<int> dragIndexList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Get the job which moved image to.
                int targetjobIndex = 0;
                bool isFind = false;
                // Finds the last row in linedItemsSource whose iSepIndex equals iSepIndex + 1. The
                // loop keeps updating while the matching rows continue and stops at the first row
                // that does not match. For example, rows with iSepIndex 1, 2, 2, 3 and an argument
                // of 1 give targetjobIndex 2. If no row matches, targetjobIndex stays 0.
                for (int i = 0; i < linedItemsSource.Count; i++)
                {
                    if (linedItemsSource[i].iSepIndex == iSepIndex + 1)
                    {
                        targetjobIndex = i;
                        isFind = true;
                    }
                    else
                    {
                        if (isFind)
                        {
                            // targetjobIndex is the previous job of inserting position.
                            break;
                        }
                    }
                }

                // Check the images moved.
                List<ScanThumbnailItemViewModel> ListItemVM = new List<ScanThumbnailItemViewModel>();
                int movedImgCount = 0;

                // Walks backward from the last thumbnail of the target row into earlier rows and
                // checks as many thumbnails as there are entries in dragIndexList. For example,
                // three dragged pages with two thumbnails in the target row also check the last
                // thumbnail of the row before it. After the limit is reached the loops keep
                // running but change nothing.
                for (int i = targetjobIndex; i > -1; i--)
                {
                    for (int j = linedItemsSource[i].ItemsSource.Count - 1; j > -1; j--)
                    {
                        if (movedImgCount < dragIndexList.Count)
                        {
                            ScanThumbnailItemViewModel itemVM =
                                linedItemsSource[i].ItemsSource[j];
                            itemVM.isChecked = true;
                            ListItemVM.Add(itemVM);

                            if (movedImgCount == 0)
                            {
                                // The first item visited is the last thumbnail of the group, so
                                // shiftSelectFirstIndex gets that item's zero-based page index,
                                // taken from the one-based PageVal.
                                shiftSelectFirstIndex = int.Parse(itemVM.PageVal) - 1;
                            }
                            movedImgCount++;
                        }
                    }
                }
                // The list was built backward, so it is reversed into display order before
                // CountCheckedDocuments receives it.
                ListItemVM.Reverse();

                CountCheckedDocuments(1, false, false, ListItemVM);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                string.Format("Failed to SelectNewImageAfterGroupDrop.ErrorCode:{0}",
                ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Completes the batch.
        /// </summary>
        private void CompleteBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // If any of these conditions holds, the method returns before SetButtonStatus, so
                // the buttons are never switched into the complete state and nothing has to be
                // reset.
                if (IsSeparatorWinVisible || ButtonEnabled == false
                    || IsCompleteBatchEnabled == false
                    || (App.mainWin != null && App.mainWin.VM != null
                    && App.mainWin.VM.AnimationVisibility == true))
                {
                    return;
                }

                SetButtonStatus(CommonFunc.PROCESS_TYPE.COMPLETE_BATCH);
                // ScanSuspendBatch passes scanSuspendType on to the workspace, which is how the
                // shared suspend path knows this is a completion.
                scanSuspendType = CommonFunc.PROCESS_TYPE.COMPLETE_BATCH;

                // If CheckNextBatchSepJobUploading returns false, the batch is not completed.
                // Buttons are reset and documents recounted through the main window dispatcher.
                if (!WorkSpaceInstance.Instance.CheckNextBatchSepJobUploading())
                {
                    App.mainWin.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Background,
                        new Action<string>((s) =>
                        {
                            ResetButtonStatus(false, false);
                            CountCheckedDocuments(1, false);
                        }
                       ), "");
                    return;
                }

                // Both CompleteBatchResult and CompleteBatch must return true before
                // ScanSuspendBatch runs; a false from either one resets the buttons and recounts.
                if (WorkSpaceInstance.Instance.CompleteBatchResult())
                {
                    LoggerPSC.Default.Info(
                        string.Format("ScanThumbnailViewModel.cs S0F002 {0}",
                        GlobalVariablesModel.m_strJobID));

                    if (WorkSpaceInstance.Instance.CompleteBatch() == false)
                    {
                        App.mainWin.Dispatcher.Invoke(
                            System.Windows.Threading.DispatcherPriority.Background,
                            new Action<string>((s) =>
                            {
                                ResetButtonStatus(false, false);
                                CountCheckedDocuments(1, false);
                            }
                           ), "");
                    }
                    else
                    {
                        // Completing the batch ends in the same ScanSuspendBatch call as
                        // suspending, differing only in the scanSuspendType recorded above.
                        ScanSuspendBatch();
                        LoggerPSC.Default.Info(
                            string.Format("ScanThumbnailViewModel.cs E0F002 {0}",
                            GlobalVariablesModel.m_strJobID));
                    }
                }
                else
                {
                    ResetButtonStatus(false, false);
                    CountCheckedDocuments(1, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Failures while completing pass false as the second argument to
                // ResetButtonStatus, where the suspend and move paths pass true.
                ResetButtonStatus(false, false);
                CountCheckedDocuments(1, false);
                LoggerPSC.Default.Error(
                    string.Format("Failed to CompleteBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Suspend the batch.
        /// </summary>
        private void SuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // The start marker is logged before the guard, so it also appears when the guard
                // below returns without suspending.
                LoggerPSC.Default.Info(
                        string.Format("ScanThumbnailViewModel.cs S0F003 {0}",
                        GlobalVariablesModel.m_strJobID));
                // Same guard as CompleteBatch, but it tests IsSuspendBatchOpenEnabled instead of
                // IsCompleteBatchEnabled.
                if (IsSeparatorWinVisible || ButtonEnabled == false
                    || IsSuspendBatchOpenEnabled == false
                    || (App.mainWin != null && App.mainWin.VM != null
                    && App.mainWin.VM.AnimationVisibility == true))
                {
                    return;
                }

                scanSuspendType = CommonFunc.PROCESS_TYPE.SUSPEND_BATCH;

                SetButtonStatus(CommonFunc.PROCESS_TYPE.SUSPEND_BATCH);

                // When SuspendBatchResult returns false, focus goes back to the suspend button if
                // the view still exists, and the buttons are reset before returning.
                if (WorkSpaceInstance.Instance.SuspendBatchResult() == false)
                {
                    if (view != null)
                    {
                        view.btnSuspendBatch.Focus();
                    }
                    ResetButtonStatus(false, true);
                    CountCheckedDocuments(1, false);
                    return;
                }
                ScanSuspendBatch();

                LoggerPSC.Default.Info(
                        string.Format("ScanThumbnailViewModel.cs E0F003 {0}",
                        GlobalVariablesModel.m_strJobID));
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                CountCheckedDocuments(1, false);
                LoggerPSC.Default.Error(
                    string.Format("Failed to SuspendBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Scan suspend batch.
        /// </summary>
        void ScanSuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            // The thumbnail list is copied before the try, so an exception here is not caught by
            // this method. CompleteBatch and SuspendBatch both call it inside their own try
            // blocks.
            var chkViewModel = from ListItem in itemViewModel
                               select ListItem;
            List<ScanThumbnailItemViewModel> chkViewModelList = chkViewModel.ToList();
            List<int> chkIndexList = new List<int>();

            try
            {
                foreach (var itemChkdViewModel in chkViewModelList)
                {
                    if (itemChkdViewModel.isChecked == true)
                    {
                        // PageVal is one-based and the workspace gets zero-based indices, so a
                        // PageVal of "3" is sent as 2. A non-numeric PageVal throws and is caught
                        // below.
                        chkIndexList.Add(int.Parse(itemChkdViewModel.PageVal) - 1);
                    }
                }

                LoggerPSC.Default.Info(
                        string.Format("ScanThumbnailViewModel.cs S0F001 {0}",
                        GlobalVariablesModel.m_strJobID));

                // The action, the checked indices, bImageFromFile, thumbnail display mode and the
                // global filter mode are sent together. A false result resets the buttons, while
                // success leaves them as they are.
                bool processResult = WorkSpaceInstance.Instance.ScanSuspendBatch(scanSuspendType,
                                                        chkIndexList, bImageFromFile
                                                        , SuspendJobBean.DISPLAY_MODE.THUMBNAIL,
                                                       GlobalVariablesModel.m_FilterMode, false);
                LoggerPSC.Default.Info(
                        string.Format("ScanThumbnailViewModel.cs E0F001 {0}",
                        GlobalVariablesModel.m_strJobID));

                if (processResult == false)
                {
                    ResetButtonStatus(false, true);
                    CountCheckedDocuments(1, false);

                    return;
                }

            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                CountCheckedDocuments(1, false);
                LoggerPSC.Default.Error(
                string.Format("Failed to ScanSuspendBatch.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Cancel the batch.
        /// </summary>
        private void CancelBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Same guard as the other batch actions, checked against IsCancelBatchEnabled.
                if (IsSeparatorWinVisible || ButtonEnabled == false
                    || IsCancelBatchEnabled == false
                    || (App.mainWin != null && App.mainWin.VM != null
                    && App.mainWin.VM.AnimationVisibility == true))
                {
                    return;
                }
                SetButtonStatus(CommonFunc.PROCESS_TYPE.CANCEL_BATCH);
                // Only a No answer aborts and resets the buttons; any other result goes on to
                // cancel.
                if (WorkSpaceInstance.Instance.CancelBatchResult()
                    == System.Windows.MessageBoxResult.No)
                {
                    ResetButtonStatus(false, true);
                    return;
                }

                try
                {
                    // ReleaseMemory runs whether CancelBatch returns or throws, so the thumbnail
                    // collections and view reference are dropped either way, and the buttons are
                    // not reset afterwards.
                    WorkSpaceInstance.Instance.CancelBatch();

                    ReleaseMemory();
                }
                catch (Exception ex)
                {
                    ReleaseMemory();
                    LoggerPSC.Default.Error(
                        string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Sets the state of the mark.
        /// </summary>
        private void SetMarkState()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Each thumbnail gets the mark state of the page at its IndexItem. An exception
                // stops the loop, so later thumbnails keep their old state.
                foreach (ScanThumbnailItemViewModel thumbnailItemVM in itemViewModel)
                {
                    PageInfo pageInfo =
                        ScanChannel.GetPageInfo(thumbnailItemVM.IndexItem);

                    int state = pageInfo.MarkState;

                    thumbnailItemVM.MarkState = state;
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail,
                       CommonFunc.PROCESS_TYPE.CHANGE_MARK_STATE, false);
                LoggerPSC.Default.Error(
                    string.Format("Failed to SetMarkState.ErrorCode:{0}",
                    ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to Mark Check(ScanThumbnail).Error:{0}",
                    ex.Message));
            }
            finally
            {
                // The notifications are in finally so the mark and unmark enabled states are
                // re-read after a partial or failed update as well.
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End"
                , System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Checks the thumbnail item.
        /// </summary>
        /// <param name="bln">if set to <c>true</c> [BLN].</param>
        /// <param name="_viewModel">The viewmodel.</param>
        /// <param name="doRemberIndex">doRemberIndex.</param>
        public void CheckThumbnailItem(bool bln, ScanThumbnailItemViewModel _viewModel
            , bool doRemberIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start"
                , System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (_viewModel == null)
                {
                    LoggerPSC.Default.Debug(
                        string.Format("ScanThumbnailViewModel.cs {0}:End"
                        , System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Looks up the item in itemViewModel by one-based PageVal, so PageVal "1" maps to
                // itemViewModel[0]. This relies on itemViewModel being in page order, and a bad or
                // out-of-range value is caught and logged.
                int index = int.Parse(_viewModel.PageVal) - 1;

                itemViewModel[index].isChecked = _viewModel.isChecked == true ? true : false;

                // The focused index is stored only when the caller asks for it.
                if (doRemberIndex == true)
                {
                    // Remember the focused index.
                    m_iScanItemFocusedIndex = index;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to CheckThumbnailItem.ErrorCode:{0}",
                    ex.Message));
            }
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:End",
                System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Shows the scan thumbnail view.
        /// </summary>
        private void ShowScanThumbnailView()
        {
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:Start",
                System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Only when the scan view is not marked as shown: a new view model replaces every
                // workspace in the shared collection and becomes the active one.
                if (!m_bShowedScanView)
                {
                    ScanThumbnailViewModel scanView = new ScanThumbnailViewModel();
                    ObservableCollection<WorkspaceViewModel> workspaces =
                    WorkSpaceInstance.Instance.getInstance();

                    workspaces.Clear();
                    workspaces.Add(scanView);
                    SetActiveWorkspace(scanView);

                    scanView = null;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to ShowScanThumbnailView.ErrorCode:{0}",
                    ex.Message));
            }
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:End",
                System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 初始化ViewModel
        /// </summary>
        private void InitViewModel()
        {
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:Start",
                System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Existing instances are kept, so repeated calls do not replace the drag-and-drop
                // controller or a populated thumbnail collection.
                if (dadController == null)
                    dadController = DragAndDropController.singleton();

                if (itemViewModel == null)
                    itemViewModel = new ObservableCollection<ScanThumbnailItemViewModel>();

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to InitViewModel.ErrorCode:{0}",
                    ex.Message));
            }
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:End",
                System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Release the memory.
        /// </summary>
        public void ReleaseMemory()
        {
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:Start",
                System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Drops the view reference so later completion handlers skip scrolling.
                if (view != null)
                {
                    view = null;
                }

                // itemViewModel is an ObservableCollection, so Clear notifies bound views before
                // the field is set to null. Afterwards, methods that index it throw into their own
                // catch blocks.
                if (itemViewModel != null)
                {
                    itemViewModel.Clear();
                    itemViewModel = null;
                }

                if (linedItemsSource != null)
                {
                    linedItemsSource.Clear();
                    linedItemsSource = null;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ex.Message);
            }
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:End",
                System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Gets the first checked in scan job.
        /// </summary>
        /// <returns>index of the first checked in scan job.</returns>
        private int GetFirstCheckedInScanJob(List<ScanThumbnailItemViewModel> viewItems)
        {
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:Start",
                System.Reflection.MethodBase.GetCurrentMethod()));

            int firstChecked = 0;

            try
            {
                // Returns the IndexItem of the first item that is both checked and enabled, not
                // its position in viewItems. It returns 0 when none qualifies or the list is
                // empty, and a null list is caught and also gives 0.
                foreach (ScanThumbnailItemViewModel item in viewItems)
                {
                    // Separator image is not started can not be selected. [that has no image data to display]
                    if (item.isChecked == true && item.IsEnabled == true)
                    {
                        firstChecked = item.IndexItem;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to GetFirstCheckedInScanJob.ErrorCode:{0}",
                    ex.Message));
            }
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:End",
                System.Reflection.MethodBase.GetCurrentMethod()));
            return firstChecked;
        }

        /// <summary>
        /// Gets the last checked index.
        /// </summary>
        /// <returns>index of the last checked item, or -1.</returns>
        private int GetLastCheckedIndex()
        {
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:Start",
                System.Reflection.MethodBase.GetCurrentMethod()));

            int lastChecked = -1;

            try
            {
                // Scans itemViewModel from the end and returns the position, not the IndexItem, of
                // the last item that is both checked and enabled. It returns -1 when none
                // qualifies or itemViewModel is null.
                for (int i = itemViewModel.Count - 1; i >= 0 ; i--)
                {
                    // Separator image is not started can not be selected. [that has no image data to display]
                    if (itemViewModel[i].isChecked == true &&
                        itemViewModel[i].IsEnabled == true)
                    {
                        lastChecked = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to GetLastCheckedInScanJob.ErrorCode:{0}",
                    ex.Message));
            }
            LoggerPSC.Default.Debug(
                string.Format("ScanThumbnailViewModel.cs {0}:End",
                System.Reflection.MethodBase.GetCurrentMethod()));
            return lastChecked;
        }
        #endregion 
    }
}
