/*
 * Handles page moves in the full-page scan view, and also batch completion, suspension and
 * cancellation and viewer zoom. MoveImage stores the drop target and dragged indexes in fields and
 * starts Worker_MoveImageWork on a BackgroundWorker. The worker calls the scan service and sets
 * isMovedImageDone, and the completion handler reads that flag to decide whether to advance the
 * current page before redrawing. CompleteBatch and SuspendBatch set scanSuspendType before handing
 * off to ScanSuspendBatch, which passes it on. SetControllerSlider, SetZoomScaleToView and
 * ChangeFullScale compute a size from zoomScale and the current image and apply it through
 * ViewerSizeChange.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.ComponentModel;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using SPLiberationLib;
using TELDANEX.AlnoRix.Capture.View;
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region Refactore

        /// <summary>
        /// Returns as soon as the worker is started, so the moved pages appear only when the
        /// completion handler runs. iInsertIndex is the drop position and dragIndexList holds the
        /// dragged page indexes. sepInsertMode travels to the worker as its argument. isPasteToSep
        /// only selects which error message the synchronous fault path shows.
        /// </summary>
        public void MoveImage(int iInsertIndex, List<int> dragIndexList, DocumentTypeBean.SEP_INSERT_MODE sepInsertMode, bool isPasteToSep)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            //ドラッグ開始時点の総ページ数
            int startImagePage = 0;

            moveImageIndex = 0;

            // The worker reads these fields rather than arguments, so they must be set before
            // RunWorkerAsync. The list is stored by reference and the worker sorts it in place, so
            // the caller's list ends up reordered.
            moveImageIndex = iInsertIndex;
            moveImageIndexList = dragIndexList;
            
            try
            {
                // Page count before any change; the fault handler compares against it to tell
                // whether the service partly applied the move.
                startImagePage = ScanChannel.GetPageCount();

                // Puts the buttons into the image-move state. Every path that reaches the
                // completion handler or the fault handler calls ResetButtonStatus to leave it.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.IMAGE_MOVE_PROCESS, true);

                // A fresh worker is made on each call. Its handlers are kept in the fields
                // doHandler and compHandler so the completion handler can detach exactly these
                // delegates.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_MoveImageWork);
                Worker.DoWork += doHandler;

                Worker.WorkerSupportsCancellation = false;

                // BackgroundWorker raises this on the context that called RunWorkerAsync, so
                // view-model state and images are updated there rather than on the worker thread.
                // After a move, the position advances to the next index from the workspace and the
                // display count is refreshed. Either way the images are redrawn and the buttons
                // are restored.
                compHandler = delegate(object param0, RunWorkerCompletedEventArgs param1)
                {

                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    if (isMovedImageDone)
                    {

                        // A negative result means there is no next index. In that case the current
                        // position and counts are left unchanged, and only the redraw below
                        // happens.
                        int iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                        if (iNextIndex >= 0)
                        {
                            m_iCurrentPageIndexInScanJob = iNextIndex;

                            GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                            m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                        }

                        SetMultiImageSource(true, false, null);

                    }
                    else
                    {
                        SetMultiImageSource(true, false, null);
                    }
                    // Cleared here so the next move starts from false, whatever this one produced.
                    isMovedImageDone = false;

                    ResetButtonStatus(false, true);

                 
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        // The insert mode is boxed into e.Argument and cast back to
                        // SEP_INSERT_MODE in the worker.
                        Worker.RunWorkerAsync(sepInsertMode);
                    }
                    catch (Exception exDoWork)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", exDoWork.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                // Only the synchronous calls above can raise this, before the worker has run. A
                // paste into a separator gets its own message; any other move shows the standard
                // scan error.
                LoggerPSC.Default.Error(string.Format("Failed to Move Image.ErrorCode:{0}", fe.Detail.ErrorCode));

                if (isPasteToSep)
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFailedToPasteImage, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                }
                else
                {
                    Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.IMAGE_MOVE_PROCESS, false);
                }

                // Same partial-edit rule as the worker uses. A changed page count means something
                // was applied, so the edit is committed with DoneEdit and the position advances as
                // on success.
                int endImagePage = ScanChannel.GetPageCount();
                if(endImagePage != startImagePage)
                {
                    ScanChannel.DoneEdit();

                    int iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    if (iNextIndex >= 0)
                    {
                        m_iCurrentPageIndexInScanJob = iNextIndex;
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                        m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                    }

                    SetMultiImageSource(true, false, null);
                    
                }
                else
                {
                    SetMultiImageSource(true, false, null);

                }
                ResetButtonStatus(false, true);

            }
            catch (Exception ex)
            {
              
                LoggerPSC.Default.Error(string.Format("Failed to MoveImage.ErrorCode:{0}", ex.Message));
            }



            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Runs on the worker thread and reads moveImageIndex and moveImageIndexList set by
        /// MoveImage. For filtered pages with a single stream it gathers the indexes returned by
        /// GetPageAllStreamRealIndexs. In INSERTSEPA_PAGE mode, a drop target that falls inside a
        /// contiguous run of those indexes cancels the move. Otherwise ScanChannel.MoveImage is
        /// called. The outcome is reported only through isMovedImageDone.
        /// </summary>
        void Worker_MoveImageWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // -1 means the count was never read. The fault handler then skips its partial-edit
            // check, because there is nothing to compare against.
            int pagecount = -1;
            try
            {

                DocumentTypeBean.SEP_INSERT_MODE json = (DocumentTypeBean.SEP_INSERT_MODE)e.Argument;
                List<int> pageIndexList = new List<int>();
                
                             
                pagecount = ScanChannel.GetPageCount();
              
                //塊状マルチ矩形の場合、（同じ文書）のページのインデックス一覧を取得する
                for (int i = 0; i < moveImageIndexList.Count; i++)
                {
                    int pageindex = (int)moveImageIndexList[i];                    

                    PageInfo pi = null;
                    pi = ScanChannel.GetPageInfo(pageindex);
                    
                    // Only pages with Filtered set and exactly one stream contribute indexes. Null
                    // page info and all other pages are ignored.
                    if (pi != null &&
                        pi.Filtered == true &&
                        pi.StreamCount == 1
                        )
                    {
                        int[] ilist = ScanChannel.GetPageAllStreamRealIndexs(pageindex);
                   
                        pageIndexList.AddRange(ilist);
                       
                    }

                }

              
                // The service receives the dragged indexes in ascending order, because this
                // in-place sort runs before ToArray below.
                moveImageIndexList.Sort();
                    
                pageIndexList.Sort();
                int pageCount = pageIndexList.Count;

                // For sorted distinct values, last − first + 1 equals the count only when there
                // are no gaps. For example, [4,5,6] gives 6−4+1 = 3, which is contiguous, while
                // [4,6,7] gives 4 ≠ 3, which is not. The pageCount > 0 test keeps the index access
                // from failing on an empty list.
                if (json == DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE
                   && pageCount > 0
                   && pageCount == pageIndexList[pageCount - 1] - pageIndexList[0] + 1)
                {
                   
                    // With the run [4,5,6], a drop target of 5 abandons the move and leaves
                    // isMovedImageDone false, so the completion handler only redraws. A drop
                    // target of 7 falls through to the service call.
                    for (int i = 0; i < pageCount; i++)
                    {
                        if (moveImageIndex == pageIndexList[i])
                        {
                            isMovedImageDone = false;
                            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

                            return;

                        }
                        
                    }
                    
                }

                
                //Tuning Move Image Process API(call directly, do not use delay judging)

                ScanChannel.MoveImage(moveImageIndex, moveImageIndexList.ToArray(), json);
                // Reached only if MoveImage returned without throwing.
                isMovedImageDone = true;
            }
            catch (FaultException<PSCProcException> fe)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MoveImage.ErrorCode:{0}", fe.Detail.ErrorCode));
                // Dialogs must be shown on the UI thread, so the call is marshalled through the
                // main window's dispatcher. Invoke waits until the delegate has run before the
                // page-count check continues. The empty string argument is not used by the lambda.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.IMAGE_MOVE_PROCESS, false);

                }), "");

                // A change in page count means the service partly applied the edit, so it is
                // committed and the completion handler advances the position.
                if (pagecount >= 0 && ScanChannel.GetPageCount() != pagecount)
                {
                    ScanChannel.DoneEdit();
                    isMovedImageDone = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_MoveImageWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Does nothing while buttons are disabled, while completion is disabled, or while the main
        /// window's animation is visible. It first checks CheckNextBatchSepJobUploading, then
        /// CompleteBatchResult, and only then calls WorkSpaceInstance.CompleteBatch. A field-check
        /// failure moves the view to the failing page. Success hands off to ScanSuspendBatch.
        /// </summary>
        public void CompleteBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {

                if (ButtonEnabled == false || IsCompleteBatchEnabled == false
                    || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                {
                    return;
                }

                SetButtonStatus(CommonFunc.PROCESS_TYPE.COMPLETE_BATCH_PROCESS, false);
                // ScanSuspendBatch passes this field to the workspace, so it must hold the
                // completion type before the hand-off below.
                scanSuspendType = CommonFunc.PROCESS_TYPE.COMPLETE_BATCH_PROCESS;

                // When this check is false, buttons are restored and documents recounted on the
                // dispatcher, and nothing is completed.
                if (!WorkSpaceInstance.Instance.CheckNextBatchSepJobUploading())
                {   
                    App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>(s =>
                    {
                        ResetButtonStatus(false, false);
                        CountCheckedDocuments();
                    }), "");   
                    return;
                }

                bool bComplete = WorkSpaceInstance.Instance.CompleteBatchResult();               
                if (bComplete)
                {
                    LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs S0F002 {0}", GlobalVariablesModel.m_strJobID));
                    bool? bRet = WorkSpaceInstance.Instance.CompleteBatch();
                    
                    // The result is a nullable bool. Only an explicit false enters this branch;
                    // both true and null go on to ScanSuspendBatch.
                    if (bRet == false)
                    {
                        // A value of 0 or more is the index of the page that failed the field
                        // check. The field list selection is cleared and any filter is switched
                        // off before GetCurrentIndex converts the index, so the conversion happens
                        // in the unfiltered state.
                        if (GlobalVariablesModel.m_iFieldCheckFailedIndex >= 0)
                        {
                            //フィールドチェックエラー文書のページインデックスに移動

                            ScanFieldViewModel fieldViewModel = view.RightPanel.DataContext as ScanFieldViewModel;

                            if (fieldViewModel != null)
                            {
                                if (fieldViewModel.SelectedIndex != -1)
                                {
                                    fieldViewModel.SelectedIndex = -1;
                                }
                            }
                            
                            if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF)
                            {
                                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;
                                this.SetFilterVisibility();

                                DoFilterOff();
                            }

                            m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iFieldCheckFailedIndex;
                            // Reset to -1 so a later completion attempt does not jump to the same
                            // page again.
                            GlobalVariablesModel.m_iFieldCheckFailedIndex = -1;

                            m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                            SetMultiImageSource(false, false, null);
                            ResetButtonStatus(false, true);
                        }
                        else
                        {
                            App.mainWin.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string>(s =>
                            {
                                ResetButtonStatus(false, false);
                                CountCheckedDocuments();
                            }), "");   
                        }
                            
                    }
                    else
                    {
                        ScanSuspendBatch();
                     
                        LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs E0F002 {0}", GlobalVariablesModel.m_strJobID));
                    }
                }
                else
                {
                    // CompleteBatchResult returned false. Buttons are restored with false as the
                    // second argument, unlike the field-check path.
                    ResetButtonStatus(false, false);
                    CountCheckedDocuments();
                    return;
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, false);
                CountCheckedDocuments();
                LoggerPSC.Default.Error(string.Format("Failed to CompleteBatch.ErrorCode:{0}", ex.Message));
               
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// The S0F003 log line is written before the guard, so it also appears when the call
        /// returns early. If SuspendBatchResult is false, focus goes back to the suspend button and
        /// the buttons are restored. Otherwise the shared ScanSuspendBatch does the work with the
        /// suspend type.
        /// </summary>
        public void SuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs S0F003 {0}", GlobalVariablesModel.m_strJobID));

                if (ButtonEnabled == false || IsSuspendBatchOpenEnabled == false
                    || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                {
                    return;
                }

                scanSuspendType = CommonFunc.PROCESS_TYPE.SUSPEND_BATCH_PROCESS;
                SetButtonStatus(CommonFunc.PROCESS_TYPE.SUSPEND_BATCH_PROCESS, false);

                bool bScanSuspend = WorkSpaceInstance.Instance.SuspendBatchResult();

                if (!bScanSuspend)
                {
                    if (view != null)
                    {
                        view.btnSuspendBatch.Focus();
                    }

                    ResetButtonStatus(false, true);
                    CountCheckedDocuments();
                    return;
                }
                ScanSuspendBatch();

                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs E0F003 {0}", GlobalVariablesModel.m_strJobID));

            }
            catch (Exception ex)
            {

                LoggerPSC.Default.Error(string.Format("Failed to SuspendBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {

                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Shared by completion and suspension. It sends the current scan-job position as a
        /// one-element list, together with scanSuspendType, bImageFromFile, the FULLPAGE display
        /// mode and the current filter mode. A false result or an exception restores the buttons
        /// and recounts, so the view stays usable.
        /// </summary>
        private void ScanSuspendBatch()
        {

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                List<int> indexList = new List<int>();

                indexList.Add(m_iCurrentPageIndexInScanJob);
               
                //ドキュメント単位の表示モードを使用する
                SuspendJobBean.DISPLAY_MODE displayMode = SuspendJobBean.DISPLAY_MODE.FULLPAGE;


                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs S0F001 {0}", GlobalVariablesModel.m_strJobID));
                bool bScanSuspend = WorkSpaceInstance.Instance.ScanSuspendBatch(scanSuspendType, indexList, bImageFromFile, displayMode, GlobalVariablesModel.m_FilterMode, false);
                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs E0F001 {0}", GlobalVariablesModel.m_strJobID));

                if (bScanSuspend == false)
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
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Passes the same guard as the other batch actions. Only a No from CancelBatchResult
        /// aborts; any other MessageBoxResult goes ahead with the cancel. After a successful cancel
        /// the view's memory is released and view is set to null, so methods here that check view
        /// for null return early from then on.
        /// </summary>
        public void CancelBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {

                if (ButtonEnabled == false || IsCancelBatchEnabled == false
                    || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                {
                    return;
                }

                SetButtonStatus(CommonFunc.PROCESS_TYPE.CANCEL_BATCH_PROCESS, false);

                MessageBoxResult result = WorkSpaceInstance.Instance.CancelBatchResult();

                if (result == MessageBoxResult.No)
                {
                    ResetButtonStatus(false, true);
                    return;
                }

                try
                {
                    WorkSpaceInstance.Instance.CancelBatch();

                    if (view != null)
                    {
                        view.ReleaseMemory(false);
                        view = null;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
                }                
            }
            catch (Exception ex)
            {
              
                LoggerPSC.Default.Error(string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// Stores both indexes and recounts documents, but does not redraw. It returns a new
        /// ScanFieldViewModel on view.RightPanel on every call, even when the try block failed.
        /// </summary>
        public ScanFieldViewModel SetPageIndex(int iIndexInScanJob, int iIndex)
        {         
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {                
                m_iCurrentPageIndex = iIndex;
                m_iCurrentPageIndexInScanJob = iIndexInScanJob;

                CountCheckedDocuments();

            }
            catch (Exception ex)
            {               
                LoggerPSC.Default.Error(string.Format("Failed to NextPage.ErrorCode:{0}", ex.Message));

            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

            return new ScanFieldViewModel(view.RightPanel);
        }


        /// <summary>
        /// Moves to the given position, redraws and recounts. DisplayRect(false) is called only for
        /// a non-negative index when the multi-image field mode is DEFAULT.
        /// </summary>
        public void FieldPage(int iIndexInScanJob, int iIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {                
                m_iCurrentPageIndexInScanJob = iIndexInScanJob;
                m_iCurrentPageIndex = iIndex;

                SetMultiImageSource(false, false, null);

                CountCheckedDocuments();

                if (iIndexInScanJob >= 0
                    && (int)GlobalVariablesModel.MFIELD.m_iToMultiImage == (int)Util.Const.FIELD_MODE.DEFAULT
                    && view != null
                    && view.ImageViewer != null)
                {
                    view.ImageViewer.DisplayRect(false);
                }

            }
            catch (Exception ex)
            {
              
                LoggerPSC.Default.Error(string.Format("Failed to FieldPage.ErrorCode:{0}", ex.Message));

            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Gives the multi-image control, the main grid and the image viewer the same width and
        /// height, then calls DisplayRect(false). It returns silently if any of the view, the
        /// viewer or the multi-image control is missing.
        /// </summary>
        private void ViewerSizeChange(double width, double height)
        {
          
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                if (view == null || view.ImageViewer == null || view.ImageViewer.multiImageControl == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

                    return;
                }
              

                view.ImageViewer.multiImageControl.Height = height;
                view.ImageViewer.multiImageControl.Width = width;

                view.MainGrid.Height = height;
                view.MainGrid.Width = width;

                view.ImageViewer.Height = height;
                view.ImageViewer.Width = width;

                view.ImageViewer.DisplayRect(false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ViewerSizeChange.ErrorCode:{0}", ex.Message));

            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// "+" adds 0.25 and caps the result at 4, and "-" subtracts 0.25 and floors it at 0.25.
        /// For example, 3.9 becomes 4.15 and is clamped to 4, and 0.4 becomes 0.15 and is raised to
        /// 0.25. Any other value leaves zoomScale unchanged, but the fit mode is still set to
        /// SLIDER and the scale is reapplied.
        /// </summary>
        public void SetControllerSlider(string value)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                GlobalVariablesModel.m_TempFitToMode = Util.Const.FITTO_MODE.SLIDER;
                switch (value)
                {
                    case "+":
                        zoomScale = zoomScale + 0.25;
                        if (zoomScale >= 4)
                            zoomScale = 4;
                        break;
                    case "-":
                        zoomScale = zoomScale - 0.25;
                        if (zoomScale <= 0.25)
                            zoomScale = 0.25;
                        break;
                }
                SetZoomScaleToView();
            }
            catch (Exception ex)
            {                
                LoggerPSC.Default.Error(string.Format("Failed to SetControllerSlider.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// The slider is synced only when drawing a zone, the magnifier and zoom-on-rectangle are
        /// all off. Resizing needs an image source with a URI or stream and a loaded image;
        /// otherwise the method returns before sizing.
        /// </summary>
        public void SetZoomScaleToView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {

                if (IsDrawZoneChecked == false && IsMagnifierChecked == false && IsZoomOnRectangleChecked == false)
                {
                    SetSliderValue();
                }

                if (view == null
                    || view.ImageViewer == null
                    || view.ImageViewer.VM == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null
                    || ((view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                       view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                       ViewImageInstance.getImage() == null)
                    )
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

                    return;
                }

                double width = ViewImageInstance.getImage().Width;
                double height = ViewImageInstance.getImage().Height;
              
                // The aspect ratio times the scaled height comes back to width × zoomScale. For
                // example, a 2000×1000 image at 0.5 gives a ratio of 2, a height of 500 and a
                // width of 1000. With a height of 0 these double operations yield NaN rather than
                // throwing.
                double diagonal = width / height;
                double temp2 = height * zoomScale;
                double temp3 = temp2 * diagonal;

                ViewerSizeChange(temp3, temp2);
       
            }
            catch (Exception ex)
            {               
                LoggerPSC.Default.Error(string.Format("Failed to setZoomScaleToView.ErrorCode:{0}", ex.Message));

            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Requires IsFitToScaleEnabled as well as the same image checks as SetZoomScaleToView. It
        /// sets zoomScale to 1 and sizes the viewer to the image's own width and height.
        /// </summary>
        public void ChangeFullScale()
        {
            LoggerPSC.Default.Debug(string.Format("CommonPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                if (IsFitToScaleEnabled == false
                    || view == null 
                    || view.ImageViewer == null
                    || view.ImageViewer.VM == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null
                    || view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null
                    || ((view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                       view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                       ViewImageInstance.getImage() == null)
                    )
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

                    return;
                }

                double height = ViewImageInstance.getImage().Height;
                double width = ViewImageInstance.getImage().Width;

                zoomScale = 1;
                ViewerSizeChange(width, height);

            }
            catch (Exception ex)
            {              
                LoggerPSC.Default.Error(string.Format("Failed to changeFullScale.ErrorCode:{0}", ex.Message));

            }
            // Runs after zoomScale has been set to 1, so the slider shows the new scale. The early
            // return inside the try block skips this step.
            if (IsDrawZoneChecked == false && IsMagnifierChecked == false && IsZoomOnRectangleChecked == false)
            {
                SetSliderValue();
            }

            LoggerPSC.Default.Debug(string.Format("CommonPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
