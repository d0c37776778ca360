/*
 * Handles the scan-browse view's page moves and its Complete, Suspend and Cancel batch commands,
 * and keeps item selection and mark state in step with the scan channel. A background worker moves
 * dragged pages through ScanChannel. The batch handlers return early while the UI is busy, set
 * button status, ask WorkSpaceInstance to confirm and carry out the action, and restore buttons
 * when the user declines or the call fails. CompleteBatch and SuspendBatch set scanSuspendType
 * before calling ScanSuspendBatch, which reads it together with the checked items. Pages carry
 * one-based numbers as strings in PageVal, converted to zero-based indexes into itemViewModel.
 * ReleaseMemory drops the view and item collections, and InitViewModel recreates the item
 * collection when it is null.
 */
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows;
using System.Reflection;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region method

        #region MoveImage函数
        #region Backgroundworker
        /// <summary>
        /// BackgroundWorker DoWork handler that moves the pages in moveImageIndexList to
        /// moveImageIndex, leaving the outcome in isMovedImageDone, allMovedImageCount and
        /// preMoveImageCount for the caller to read after the worker completes.
        /// </summary>
        private void Worker_MoveImageWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The worker argument must be a SEP_INSERT_MODE value; any other argument type
                // throws here and lands in the generic catch, leaving isMovedImageDone unchanged.
                Proc.Interface.Bean.DocumentTypeBean.SEP_INSERT_MODE sEP_INSERT_MODE = (Proc.Interface.Bean.DocumentTypeBean.SEP_INSERT_MODE)e.Argument;
                //临时变量List
                List<int> tmpList = new List<int>();
                int count = ScanChannel.GetPageCount();
                //取得每个实际图片的序号List
                for (int i = 0; i < moveImageIndexList.Count; i++)
                {
                    int index = moveImageIndexList[i];
                    PageInfo pageInfo = null;
                    pageInfo = ScanChannel.GetPageInfo(index);
                    // Only filtered pages with a single stream contribute their real stream
                    // indexes to tmpList; other dragged pages are skipped here but are still
                    // passed to MoveImage below.
                    if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == 1)
                    {
                        int[] indexes = ScanChannel.GetPageAllStreamRealIndexs(index);
                        tmpList.AddRange(indexes);
                        // preMoveImageCount is added to rather than reset, so it counts streams of
                        // dragged pages that sit before the drop target on top of whatever value
                        // the field already held.
                        if (index < moveImageIndex)
                        {
                            preMoveImageCount += indexes.Length;
                        }
                    }
                }
                // Both lists are sorted so the contiguity test below can compare first and last
                // elements and MoveImage receives the page indexes in ascending order.
                moveImageIndexList.Sort();
                tmpList.Sort();
                allMovedImageCount = tmpList.Count;
                // In separator-page insert mode, a contiguous block is detected when last minus
                // first plus one equals the count, e.g. sorted indexes 4,5,6 give 6-4+1 = 3, equal
                // to the count of 3.
                if (sEP_INSERT_MODE == Proc.Interface.Bean.DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE && allMovedImageCount > 0 && allMovedImageCount == tmpList[allMovedImageCount - 1] - tmpList[0] + 1)
                {//拖拉过来的是连续的
                    for (int i = 0; i < allMovedImageCount; i++)
                    {
                        //和sep-After的第一张一样的场合
                        if (moveImageIndex == tmpList[i])
                        {
                            // Dropping a contiguous block onto one of its own images in
                            // separator-insert mode is a no-op: nothing is moved and
                            // isMovedImageDone reports false.
                            isMovedImageDone = false;
                            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                            return;
                        }
                    }
                }
                // Only reached when the early return above did not fire; isMovedImageDone becomes
                // true only if MoveImage returns without throwing.
                ScanChannel.MoveImage(moveImageIndex, moveImageIndexList.ToArray(), sEP_INSERT_MODE);
                isMovedImageDone = true;
            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> fault)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MoveImage.ErrorCode:{0}", fault.Detail.ErrorCode));
                // The error dialog is marshalled to the main window's dispatcher because this
                // handler runs on the worker thread; the empty string only satisfies the
                // Action<string> signature.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(fault.Detail, Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.DRAG);
                }), "");
            }
            catch (Exception err)
            {
                // Any other failure is only logged, and isMovedImageDone keeps its previous value.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_MoveImageWork.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// roman move到certificate结束后，重新选择新的image被选中
        /// </summary>
        /// <param name="iSepIndex"></param>
        /// <param name="dragIndexList"></param>
        private void SelectNewImageAfterGroupDrop(int iSepIndex, List<int> dragIndexList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Finds the row whose iSepIndex is one past the given separator; within the first
                // run of matching rows the last one wins, and if none match the search starts from
                // row 0.
                int iSepLineIndex = 0;
                bool find = false;
                for (int i = 0; i < linedItemsSource.Count; i++)
                {
                    if (linedItemsSource[i].iSepIndex == iSepIndex + 1)
                    {
                        iSepLineIndex = i;
                        find = true;
                    }
                    else if (find)
                    {
                        break;
                    }
                }
                List<ScanBrowseItemViewModel> newSelect = new List<ScanBrowseItemViewModel>();
                int count = 0;      // 拖拉移动后选中的项数
                // Walks rows and items backwards from that row, checking one item per dragged page
                // until dragIndexList.Count items are checked.
                for (int i = iSepLineIndex; i > -1; i--)
                {
                    for (int j = linedItemsSource[i].ItemsSource.Count - 1; j > -1; j--)
                    {
                        if (count < dragIndexList.Count)
                        {
                            ScanBrowseItemViewModel item = linedItemsSource[i].ItemsSource[j];
                            item.isChecked = true;
                            newSelect.Add(item);
                            if (count == 0)
                            {
                                // The first item checked is the last in display order, and its
                                // zero-based page index becomes the shift-select anchor, e.g.
                                // PageVal "9" gives 8.
                                shiftSelectFirstIndex = int.Parse(item.PageVal) - 1;
                            }
                            count++;
                        }
                    }
                }
                // Reversing restores display order, so for a three-page drop ending at page 9 the
                // list becomes pages 7, 8, 9.
                newSelect.Reverse();
                CountCheckedDocuments(1, false, false, newSelect);
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SelectNewImageAfterGroupDrop.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #endregion

        #region Complete Batch按钮的回调函数
        /// <summary>
        /// Complete Batch handler; it either passes through ScanSuspendBatch, jumps to the page
        /// that failed the field check, or resets the buttons.
        /// </summary>
        private void CompleteBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Ignored without any feedback while the separator window, event block list or
                // main window animation is showing, or while the relevant buttons are disabled.
                if (IsSeparatorWinVisible
                 || ButtonEnabled == false
                 || IsCompleteBatchEnabled == false
                 || EventBlockListVisibility
                 || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                {
                    return;
                }

                // Button status and scanSuspendType are set before the confirmation so
                // ScanSuspendBatch sees SCAN_COMPLETE; every refusal path below must reset the
                // buttons again.
                SetButtonStatus(Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCAN_COMPLETE);
                scanSuspendType = Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCAN_COMPLETE;
                //检查picking区域有没有Batch scan正在上传中
                if (!WorkSpaceInstance.Instance.CheckNextBatchSepJobUploading())
                {
                    // While a batch scan in the picking area is still uploading, completion is
                    // abandoned and the buttons are restored on the dispatcher.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                    {
                        ResetButtonStatus();
                        CountCheckedDocuments(2, false);
                    }), "");
                    return;
                }

                //显示面板，确定supend
                if (WorkSpaceInstance.Instance.CompleteBatchResult())
                {
                    LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0F002 {0}", GlobalVariablesModel.m_strJobID));
                    //执行逻辑（详见010_Scan_FD_Scan01_Detail.md）
                    if (WorkSpaceInstance.Instance.CompleteBatch() != false)//scan suppend
                    {
                        // A true result from CompleteBatch continues into the shared suspend path
                        // with scanSuspendType still SCAN_COMPLETE.
                        ScanSuspendBatch();
                        LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0F002 {0}", GlobalVariablesModel.m_strJobID));
                    }
                    else if (GlobalVariablesModel.m_iFieldCheckFailedIndex >= 0)
                    {
                        // A non-negative failed-field index means the field check rejected a page;
                        // filter mode is turned off before that page is located below.
                        if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF)
                        {
                            //如果Suppend扫描出现错误,永远退出Filter
                            GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;
                            //关闭filter模式
                            SetFilterVisibility();
                            //关闭doc type过滤
                            DoFilterOff();
                        }
                        m_iSingleSelectedIndexInScanJob = GlobalVariablesModel.m_iFieldCheckFailedIndex;
                        // The global index is cleared to -1 after being copied so a later
                        // completion does not jump to a stale page.
                        GlobalVariablesModel.m_iFieldCheckFailedIndex = -1;
                        // The page index in the scan job is mapped to the current list index
                        // before FullPageView opens that page.
                        m_iSingleSelectedIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iSingleSelectedIndexInScanJob);
                        FullPageView();
                    }
                    else
                    {
                        App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                        {
                            ResetButtonStatus();
                            CountCheckedDocuments(2, false);
                        }), "");
                    }
                }
                else
                {
                    // Declining the confirmation resets the buttons directly rather than through
                    // the dispatcher, since no background work has run yet.
                    ResetButtonStatus();
                    CountCheckedDocuments(2, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                CountCheckedDocuments(2, false);
                LoggerPSC.Default.Error(string.Format("Failed to CompleteBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        #region Suspend Batch按钮的回调函数
        /// <summary>
        /// Suspend Batch按钮的回调函数
        /// </summary>
        private void SuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This start marker is logged before the busy check, so it also appears for clicks
                // that are ignored.
                LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0F003 {0}", GlobalVariablesModel.m_strJobID));
                if (IsSeparatorWinVisible
                 || ButtonEnabled == false
                 || IsSuspendBatchOpenEnabled == false
                 || EventBlockListVisibility
                 || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                {
                    return;
                }
                // scanSuspendType must be set before ScanSuspendBatch runs, since that method
                // passes it on to the workspace.
                scanSuspendType = Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCAN_SUSPEND;

                SetButtonStatus(Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCAN_SUSPEND);

                //显示面板，确定supend
                if (WorkSpaceInstance.Instance.SuspendBatchResult())
                {
                    //执行逻辑（详见010_Scan_FD_Scan01_Detail.md）
                    //scan suppend 
                    ScanSuspendBatch();

                    LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0F003 {0}", GlobalVariablesModel.m_strJobID));
                }
                else
                {
                    // When the user declines, focus returns to the Suspend button and the buttons
                    // are restored.
                    if (view != null)
                    {
                        view.btnSuspendBatch.Focus();
                    }
                    ResetButtonStatus(false, true);
                    CountCheckedDocuments(2, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                CountCheckedDocuments(2, false);
                LoggerPSC.Default.Error(string.Format("Failed to SuspendBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        #region 调用suspend批处理
        /// <summary>
        /// Shared by Complete and Suspend: gathers the checked pages and hands them to
        /// WorkSpaceInstance.ScanSuspendBatch with the current scanSuspendType and filter mode.
        /// </summary>
        private void ScanSuspendBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // True when scanning was started from the document list or config test and the
                // document type releases after scan; in that case no page selection is collected
                // and an empty list is passed.
                bool newFromScanSuppend = (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST || GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST) && GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan;

                List<int> selectIndexs = new List<int>();
                if (newFromScanSuppend == false)
                {
                    //取得选择的页面
                    List<ScanBrowseItemViewModel> itemViewModellist = itemViewModel.Cast<ScanBrowseItemViewModel>().ToList();
                    foreach (ScanBrowseItemViewModel item in itemViewModellist)
                    {
                        if (item.isChecked == true)
                        {
                            // PageVal is one-based, so page "3" is stored as index 2.
                            selectIndexs.Add(int.Parse(item.PageVal) - 1);
                        }
                    }
                }
                //给子项目编号赋值
                SuspendJobBean.DISPLAY_MODE displayMode = SuspendJobBean.DISPLAY_MODE.BROWSE;
                if (newFromScanSuppend && scanSuspendType == Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCAN_COMPLETE && GlobalVariablesModel.IsPSCProVersion() == false && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                {//如果设定了property且有settings的时候需要扫描后打开batch面板 FieldCheck)
                    displayMode = SuspendJobBean.DISPLAY_MODE.BROWSE;
                }
                LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs S0F001 {0}", GlobalVariablesModel.m_strJobID));
                //suppend处理
                bool isScanSuspendBatch = WorkSpaceInstance.Instance.ScanSuspendBatch(scanSuspendType, selectIndexs, bImageFromFile, displayMode, GlobalVariablesModel.m_FilterMode);
                // This end marker is logged whether or not the suspend call succeeded.
                LoggerPSC.Default.Info(string.Format("ScanBrowseViewModel.cs E0F001 {0}", GlobalVariablesModel.m_strJobID));
                // A false result means the batch was not suspended, so the buttons and checked
                // count are restored for another attempt.
                if (isScanSuspendBatch == false)
                {
                    ResetButtonStatus(false, true);
                    CountCheckedDocuments(2, false);
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                CountCheckedDocuments(2, false);
                LoggerPSC.Default.Error(string.Format("Failed to ScanSuspendBatch.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region 关闭Suspend View，返回到扫描数据列表
        /// <summary>
        /// 关闭Suspend View，返回到扫描数据列表
        /// </summary>
        public void ReleaseMemory(bool bNavigateView = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Passing true keeps the image held by ViewImageInstance and releases only the
                // view and item collections.
                if (!bNavigateView)
                {
                    ViewImageInstance.DisposeImage();
                }

                if (view != null)
                {
                    if (view.ImageViewer != null)
                    {
                        // Viewer events and its memory stream are released before the viewer and
                        // view references are dropped.
                        view.ImageViewer.ReleaseEvent();
                        view.ImageViewer.ReleaseMemoryStream();
                        if (view != null)
                        {
                            view.ImageViewer = null;
                        }
                    }
                    view = null;
                }

                // itemViewModel is left null afterwards; InitViewModel recreates it, but
                // linedItemsSource is not recreated there.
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
            catch (Exception err)
            {
                // The first exception stops the remaining release steps, so later collections may
                // stay populated.
                LoggerPSC.Default.Error(err.Message);
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region 取消batch的回调函数
        /// <summary>
        /// Cancel Batch handler; after confirmation the workspace cancels the batch and this view
        /// model releases its view and items.
        /// </summary>
        private void CancelBatch()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (IsSeparatorWinVisible
                 || ButtonEnabled == false
                 || IsCancelBatchEnabled == false
                 || EventBlockListVisibility
                 || (App.mainWin != null && App.mainWin.VM != null && App.mainWin.VM.AnimationVisibility))
                {
                    return;
                }

                // Only a No answer aborts; any other dialog result proceeds with the cancel.
                if (WorkSpaceInstance.Instance.CancelBatchResult() == MessageBoxResult.No)
                {
                    ResetButtonStatus(false, true);
                    return;
                }

                // Button status is set only after confirmation, so the No path above resets
                // buttons without ever having set them.
                SetButtonStatus(Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCAN_REMOVE_BATCH);

                //执行逻辑（详见010_Scan_FD_Scan01_Detail.md）
                WorkSpaceInstance.Instance.CancelBatch();

                //释放内存
                ReleaseMemory();
            }
            catch (Exception ex)
            {
                // Memory is released even when cancelling fails, leaving the view model without
                // its view or item collections.
                ReleaseMemory();
                LoggerPSC.Default.Error(string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        //取得图片当前状态（mark，unmark）
        private void SetMarkState()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Copies each item's mark state from the page info for its IndexItem; an exception
                // stops the loop, leaving the remaining items with their previous state.
                foreach (ScanBrowseItemViewModel item in itemViewModel)
                {
                    PageInfo pageInfo = ScanChannel.GetPageInfo(item.IndexItem);
                    int markState = pageInfo.MarkState;
                    item.MarkState = markState;
                }

            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> fault)
            {
                // The error dialog is shown directly, so this method runs on the UI thread rather
                // than on the worker.
                Util.Utilities.Instance.ShowScanErrorMessage(fault.Detail, Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.MARK_BTN);
                LoggerPSC.Default.Error(string.Format("Failed to SetMarkState.ErrorCode:{0}", fault.Message));
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Mark Check(ScanBrowse).Error:{0}", err.Message));
            }
            finally
            {
                // Raised in finally so the Mark and Unmark bindings re-evaluate even after a
                // failure.
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 修改viewModel里的checkbox状态
        /// </summary>
        /// <param name="bln">状态</param>
        /// <param name="_viewModel">Data View Model</param>
        /// <param name="doRemberIndex">是否保存滚动bar位置</param>
        public void CheckBrowseItem(bool bln, ScanBrowseItemViewModel _viewModel, bool doRemberIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (_viewModel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // PageVal is the one-based page number, e.g. "5" maps to itemViewModel[4]; a
                // non-numeric or out-of-range value is caught and logged.
                int index = int.Parse(_viewModel.PageVal) - 1;
                // Any value other than true is stored as unchecked.
                itemViewModel[index].isChecked = _viewModel.isChecked == true ? true : false;

                if (doRemberIndex)
                {
                    // The focused index is remembered only on request, so callers can check items
                    // without moving the scroll position.
                    m_iScanItemFocusedIndex = index;
                }

            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckBrowseItem.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #region 显示扫描了result(success,suspend,cancel)
        /// <summary>
        /// 显示扫描了result
        /// </summary>
        private void ShowScanBrowseView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // A fresh ScanBrowseViewModel is created only when the scan view has not been
                // shown yet.
                if (!m_bShowedScanView)
                {
                    ScanBrowseViewModel SBVM = new ScanBrowseViewModel();
                    ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
                    // The shared workspace collection is emptied so the new view model is the only
                    // workspace before it is activated.
                    workspaces.Clear();
                    workspaces.Add(SBVM);
                    SetActiveWorkspace(SBVM);
                    SBVM = null;
                }
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowScanBrowseView.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both members are created lazily, so repeated calls keep the existing controller
                // and item collection.
                if (dadController == null)
                {
                    dadController = View.Controller.DragAndDropController.singleton();
                }

                if (itemViewModel == null)
                {
                    itemViewModel = new ObservableCollection<ScanBrowseItemViewModel>();
                }
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitViewModel.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region 取到第一个checked下标（用于左右键选择时）
        //取到第一个checked下标（用于左右键选择时）
        private int GetFirstCheckedInScanJob(List<ScanBrowseItemViewModel> List)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Returns 0 when no item is both checked and enabled, or when an exception is caught.
            int flag = 0;
            try
            {
                foreach (ScanBrowseItemViewModel item in List)
                {
                    if (item.isChecked == true && item.IsEnabled == true)
                    {
                        // Returns the item's IndexItem, not its position in the list, unlike
                        // GetLastCheckedIndex.
                        flag = item.IndexItem;
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetFirstCheckedInScanJob.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return flag;
        }
        #endregion

        #region 取到最后checked下标（用于左右键选择时）
        //取到最后checked下标（用于左右键选择时）
        private int GetLastCheckedIndex()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Returns -1 when nothing is both checked and enabled, otherwise a position in
            // itemViewModel.
            int flag = -1;
            try
            {
                // Scans from the end so the first match is the last checked, enabled item.
                for (int i = itemViewModel.Count - 1; i >= 0; i--)
                {
                    if (itemViewModel[i].isChecked == true && itemViewModel[i].IsEnabled == true)
                    {
                        flag = i;
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetLastCheckedInScanJob.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return flag;
        }
        #endregion

        #region 显示Error MSG
        private void ShowErrorMsg()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Disk-full takes priority; at most one message is shown per call, and a pending
                // folder-access error waits for the next call.
                if (isOutOfDiskMemory)
                {
                    Util.Utilities.Instance.SetPSCWindowOnFocus();
                    Util.Utilities.Instance.PSCMessageBox(Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    // Each flag is cleared after its message so the same error is not shown twice.
                    isOutOfDiskMemory = false;
                }
                else if (isFileHasAccess)
                {
                    Util.Utilities.Instance.SetPSCWindowOnFocus();
                    Util.Utilities.Instance.PSCMessageBox(Strings.MsgFolderNoAccess, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    isFileHasAccess = false;
                }
            }
            catch (Exception err)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowErrorMsg.ErrorCode:{0}", err.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
        #endregion
    }
}
