/*
 * Runs page edits on the selected thumbnails: rotate, delete, cut and copy. Each public entry
 * point checks whether editing is allowed, records the edit mode in the global model and disables
 * buttons through SetButtonStatus. It then starts a new BackgroundWorker whose DoWork method
 * gathers the checked pages' indices and calls the ScanChannel service. The Worker, doHandler,
 * compHandler and chgHandler fields are shared by all four operations, so each start replaces
 * them. The completion handler unhooks them, refreshes the view where pages may have changed, and
 * re-enables the buttons with ResetButtonStatus(false, true).
 */
using log4net;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region Revolve

        /// <summary>
        /// Revolve
        /// </summary>
        /// <param name="rotateDegree"></param>
        private void Rotate(DocumentTypeBean.ROTATE_DEGREES rotateDegree)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The worker starts with RunWorkerAsync() and no argument, so the chosen direction
                // is passed to Worker_RotateWork through this field.
                m_rotateDegree = rotateDegree;

                // Disables the editing buttons before work starts; they are re-enabled by the
                // completion handler or by the FaultException catch below.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_ROTATE);

                // Only CW90, CCW90 and CW180 set a global rotate mode and refresh rotate
                // visibility; any other value leaves m_RotateMode as it was.
                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW90)
                {
                    GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE90;
                    SetRotateVisibility();
                }

                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                {
                    GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATENEGATIVE90;
                    SetRotateVisibility();
                }

                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                {
                    GlobalVariablesModel.m_RotateMode = EDITROTATE_MODE.ROTATE180;
                    SetRotateVisibility();
                }
                // Each call builds a new worker, so Worker, doHandler and compHandler always refer
                // to the most recent operation.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_RotateWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false; // It doesn't support.

                this.compHandler = null;
                if (this.compHandler == null)
                {
                    // Runs on the UI thread after Worker_RotateWork returns. Because the worker
                    // catches all of its own exceptions, this always runs, and the buttons come
                    // back even when rotation failed.
                    this.compHandler = (param0, param1) =>
                    {
                        if (this.Worker != null)
                        {
                            this.Worker.RunWorkerCompleted -= this.compHandler;
                            this.Worker.DoWork -= this.doHandler;
                            this.Worker.ProgressChanged -= this.chgHandler;
                        }

                        ResetButtonStatus(false, true);
                    };
                }

                Worker.RunWorkerCompleted += this.compHandler;

                // A worker created just above is not yet running; a failure to start is only
                // logged here.
                if (Worker.IsBusy != true)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }


                }
            }
            catch (FaultException<PSCProcException> pe)
            {
                // Shows the service fault to the user and restores the buttons that
                // SetButtonStatus disabled.
                Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_ROTATE, false);

                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to execRotate.ErrorCode:{0}", pe.Detail.ErrorCode));

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Rotate.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Runs on the background thread. It rotates each checked page on the service, then calls
        /// DoneEdit, then updates the thumbnail orientation of each checked item. If the service
        /// faults on one page, the pages before it are already rotated, but DoneEdit and every
        /// thumbnail update are skipped. For example, with checked pages [0, 2, 5] and a fault on
        /// page 2, only page 0 is rotated on the service side.
        /// </summary>
        private void Worker_RotateWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Copies itemViewModel into a new list so the loops below work on a snapshot. An
                // item that is not a ScanThumbnailItemViewModel makes Cast throw, and the general
                // catch below logs it.
                var objList = (IList)this.itemViewModel;
                var listv = (IEnumerable<ScanThumbnailItemViewModel>)objList.Cast<ScanThumbnailItemViewModel>();
                List<ScanThumbnailItemViewModel> vList = (List<ScanThumbnailItemViewModel>)listv.ToList();

                //選択アイテムのpageindex取得
                List<int> pageIndexArr = new List<int>();
                // The out argument replaces the empty list created above.
                GetSelectedItemPageIndexLst(vList, out pageIndexArr);

                // With no checked pages, or a null list, no page is rotated on the service, but
                // DoneEdit still runs after this block.
                if (pageIndexArr != null && pageIndexArr.Count > 0)
                {
                    for (int i = 0; i < pageIndexArr.Count(); i++)
                    {
                        int pageIndex = pageIndexArr[i];
                        // One service call per page, in the order the indices were returned.
                        ScanChannel.RotateImage(pageIndex, m_rotateDegree);
                    }
                }

                //回転が終了でエイブルする
                ScanChannel.DoneEdit();

                // Runs after the DoneEdit call above, so thumbnails are turned only once every
                // service rotation has succeeded.
                foreach (ScanThumbnailItemViewModel model in vList)
                {
                    if (model.isChecked == true && model.isChecked != null)
                    {

                        // CCW90 maps to ORIENTATION_270 and CW180 to ORIENTATION_180. Every other
                        // value, CW90 included, falls to the else branch and gives ORIENTATION_90.
                        if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                        {
                            model.operationRotate(PageInfo.ORIENTATION.ORIENTATION_270);
                        }

                        else if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                        {
                            model.operationRotate(PageInfo.ORIENTATION.ORIENTATION_180);
                        }
                        else
                        {
                            model.operationRotate(PageInfo.ORIENTATION.ORIENTATION_90);
                        }


                    }
                }


            }
            catch (FaultException<PSCProcException> pe)
            {
                FaultException<PSCProcException> ex = pe;
                LoggerPSC.Default.Error(String.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Dispatcher.Invoke is synchronous, so the worker waits until the message call has
                // run on the UI thread. As a result, the error is shown before the completion
                // handler resets the buttons.
                App.mainWin.Dispatcher.Invoke(
                   DispatcherPriority.Background,
                   new Action<string>((s) =>
                   {
                       Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_ROTATE, false);
                   }),
                   "");
            }
            catch (Exception ex)
            {
                // Other exceptions are logged only; nothing is shown to the user.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_RotateWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Set before the worker starts and captured by the completion lambda below. After the
            // work, the page count is compared with this value to tell whether anything was
            // actually deleted.
            int iOldPageCount = 0;
            try
            {
                try
                {
                    // Returns only when the separator window is hidden and ButtonEnabled or
                    // IsDeleteEnabled is explicitly false; a null value does not block. The return
                    // still passes through the finally block, which logs End.
                    if ((!IsSeparatorWinVisible) && ((ButtonEnabled == false && ButtonEnabled != null) || (IsDeleteEnabled == false && IsDeleteEnabled != null)))
                        return;

                    GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.DELETE;

                    SetEditVisibility();

                    // Read before any deletion; a fault here goes to the FaultException catch with
                    // iOldPageCount still 0.
                    iOldPageCount = ScanChannel.GetPageCount();

                    SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_PAGEDELETE);

                    MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                    mainWindow.resetFlag();

                    // Deleting every displayed page takes a separate path that runs on the UI
                    // thread without the background worker.
                    Int32 iAll = WorkSpaceInstance.Instance.GetDisplaySharpTotalPageCount();
                    if (SelectedPageCount == iAll)
                    {
                        // Buttons are restored before the confirmation dialog, since this path
                        // returns whatever the answer is.
                        ResetButtonStatus(false, true);
                        //Please confirm whether this operation will cause the job to be deleted.
                        MessageBoxResult mbr = Utilities.Instance.PSCMessageBox(Strings.MsgDeleteAllImage, MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo, null);
                        if (MessageBoxResult.Yes == mbr)
                        {
                            EventLogInfo info = new EventLogInfo(EVENT_LOG_KIND.DELETE, EVENT_LOG_MSG.PAGE_DELETE);
                            Utilities.Instance.PSCReportEvent(info, false);

                            //ページが削除する
                            WorkSpaceInstance.Instance.ReleasePage(false, true);

                            // Releases the pages first, then decides whether the whole job must
                            // also be removed. That decision is passed to the navigation back to
                            // the scan front view.
                            bool bNeedToDeleteAllPageInJob = WorkSpaceInstance.Instance.IsNeedToDeleteJob(GlobalVariablesModel.documentTypeBean, GlobalVariablesModel.m_ScanFromViewMode);

                            WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, bNeedToDeleteAllPageInJob);
                        }
                        // A No answer also ends here, so the all-pages case never reaches the
                        // normal delete confirmation.
                        return;
                    }

                    // Partial delete: the worker starts only on a Yes answer; a No answer just
                    // restores the buttons in the else branch.
                    MessageBoxResult mbrs = Utilities.Instance.PSCMessageBox(Strings.MsgAskToDeleteImage, MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo, null);
                    if (MessageBoxResult.Yes == mbrs)
                    {
                        Worker = new BackgroundWorker();
                        doHandler = new DoWorkEventHandler(Worker_DeleteWork);
                        Worker.DoWork += doHandler;
                        Worker.WorkerSupportsCancellation = false; // It doesn't support.

                        this.compHandler = null;
                        if (this.compHandler == null)
                        {
                            // Runs on the UI thread after Worker_DeleteWork. DoneEdit is sent only
                            // when the page count moved. For example, with 10 pages and 3 deleted,
                            // the count reads 7, which differs from 10, so DoneEdit is called. If
                            // DeletePage faulted, the count stays 10 and DoneEdit is skipped. The
                            // view is rebuilt and the checked count recounted in either case.
                            this.compHandler = (param0, param1) =>
                            {
                                if (this.Worker != null)
                                {
                                    this.Worker.RunWorkerCompleted -= this.compHandler;
                                    this.Worker.DoWork -= this.doHandler;
                                    this.Worker.ProgressChanged -= this.chgHandler;
                                }

                                int iChangedPageCount = ScanChannel.GetPageCount();

                                if (iChangedPageCount != iOldPageCount)
                                {
                                    ScanChannel.DoneEdit();
                                }

                                SetScanViewModel();

                                //对象行数
                                CountCheckedDocuments(2, false);

                                ResetButtonStatus(false, true);
                            };
                        }

                        Worker.RunWorkerCompleted += this.compHandler;

                        if (Worker.IsBusy != true)
                        {
                            try
                            {
                                Worker.RunWorkerAsync();
                            }
                            catch (Exception ex)
                            {
                                LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                            }
                        }
                    }
                    else
                    {
                        // The user declined, so nothing is deleted and the buttons disabled above
                        // are restored.
                        ResetButtonStatus(false, true);
                    }
                    // Logged after either answer of the partial-delete dialog, with the current
                    // job ID and document type XML name.
                    LoggerPSC.Default.Info(String.Format("ScanThumbnailViewModel.cs P0E001 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));

                }
                catch (FaultException<PSCProcException> pe)
                {
                    // A fault may arrive after some pages were already removed; if the count
                    // changed, the edit is closed and the view rebuilt before the error is shown.
                    int iChangedPageCount = ScanChannel.GetPageCount();
                    if (iChangedPageCount != iOldPageCount)
                    {
                        ScanChannel.DoneEdit();
                        SetScanViewModel();
                    }

                    Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGEDELETE, false);

                    ResetButtonStatus(false, true);
                    LoggerPSC.Default.Error(String.Format("Failed to Delete.ErrorCode:{0}", pe.Detail.ErrorCode));

                }
                catch (Exception ex)
                {

                    // Unlike the fault path, this path does not check the page count or rebuild
                    // the view.
                    ResetButtonStatus(false, true);
                    LoggerPSC.Default.Error(String.Format("Failed to Delete.ErrorCode:{0}", ex.Message));
                }
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Worker_Delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_DeleteWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the background thread. The delete event is reported before the service call,
            // so it is recorded even when there is no selection or DeletePage faults.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                EventLogInfo info = new EventLogInfo(EVENT_LOG_KIND.DELETE, EVENT_LOG_MSG.PAGE_DELETE);
                Utilities.Instance.PSCReportEvent(info, false);

                var objList = (IList)this.itemViewModel;
                var listv = (IEnumerable<ScanThumbnailItemViewModel>)objList.Cast<ScanThumbnailItemViewModel>();
                List<ScanThumbnailItemViewModel> vList = (List<ScanThumbnailItemViewModel>)listv.ToList();

                //選択アイテムのpageindex取得
                List<int> pageIndexArr = new List<int>();
                GetSelectedItemPageIndexLst(vList, out pageIndexArr);

                // All checked indices are sent in one DeletePage call; an empty or null list skips
                // the call.
                if (pageIndexArr != null && pageIndexArr.Count > 0)
                {
                    ScanChannel.DeletePage(pageIndexArr.ToArray());
                }


            }
            catch (FaultException<PSCProcException> pe)
            {
                FaultException<PSCProcException> ex = pe;
                LoggerPSC.Default.Error(String.Format("Failed to execDelete.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Shows the fault on the UI thread and waits for it, so the completion handler
                // runs afterwards and still compares page counts.
                App.mainWin.Dispatcher.Invoke(
                   DispatcherPriority.Background,
                   new Action<string>((s) =>
                   {
                       Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGEDELETE, false);
                   }),
                   "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_DeleteWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Cut

        /// <summary>
        /// Cut
        /// </summary>
        public void Cut()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Same guard as Delete, using IsCutEnabled. Cut has no finally block, so End is
                // logged here before returning.
                if ((!IsSeparatorWinVisible) && ((ButtonEnabled == false && ButtonEnabled != null) || (IsCutEnabled == false && IsCutEnabled != null)))
                {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                int iOldPageCount = 0;

                // Read outside the inner try. A fault here goes to the outer catch, which does not
                // reset buttons because SetButtonStatus has not run yet.
                iOldPageCount = ScanChannel.GetPageCount();

                try
                {
                    GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.CUT;

                    SetEditVisibility();

                    SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_PAGECUT);

                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_CutWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false; // It doesn't support.

                    this.compHandler = null;
                    if (this.compHandler == null)
                    {
                        // Same sequence as Delete's completion: unhook, send DoneEdit only if the
                        // page count changed since iOldPageCount, rebuild the view, recount the
                        // checked items and restore the buttons. It does not update IsPasteEnabled
                        // itself.
                        this.compHandler = (param0, param1) =>
                        {
                            if (this.Worker != null)
                            {
                                this.Worker.RunWorkerCompleted -= this.compHandler;
                                this.Worker.DoWork -= this.doHandler;
                                this.Worker.ProgressChanged -= this.chgHandler;
                            }
                            int iChangedPageCount = ScanChannel.GetPageCount();

                            if (iChangedPageCount != iOldPageCount)
                            {
                                ScanChannel.DoneEdit();
                            }

                            SetScanViewModel();

                            //对象行数
                            CountCheckedDocuments(2, false);

                            ResetButtonStatus(false, true);
                        };
                    }

                    Worker.RunWorkerCompleted += this.compHandler;

                    if (Worker.IsBusy != true)
                    {
                        try
                        {
                            Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }

                    }
                    // Logged once the worker has been started, with the job ID and document type
                    // XML name.
                    LoggerPSC.Default.Info(String.Format("ScanThumbnailViewModel.cs P0E002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                }
                catch (FaultException<PSCProcException> pe)
                {
                    // For a fault raised while the worker is being set up, the error is shown
                    // first, then the view is reconciled with the page count and the buttons are
                    // restored.
                    LoggerPSC.Default.Error(String.Format("Failed to Cut.ErrorCode:{0}", pe.Detail.ErrorCode));

                    Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGECUT, false);

                    // A changed page count means pages were already cut, so the edit is closed and
                    // the thumbnails rebuilt.
                    int iChangedPageCount = ScanChannel.GetPageCount();
                    if (iChangedPageCount != iOldPageCount)
                    {
                        ScanChannel.DoneEdit();
                        SetScanViewModel();
                    }

                    CountCheckedDocuments(2, false);

                    ResetButtonStatus(false, true);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(String.Format("Failed to Cut.ErrorCode:{0}", ex.Message));
                }
            }
            catch (FaultException<PSCProcException> pe)
            {
                // Reached only by faults before the inner try, such as from GetPageCount; the
                // buttons were never disabled, so none are reset.
                Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGECUT, false);

                LoggerPSC.Default.Error(String.Format("Failed to Cut.ErrorCode:{0}", pe.Detail.ErrorCode));

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Cut.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_Cut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_CutWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the background thread. It cuts the checked pages in one service call and
            // marks paste as possible in the global model.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var objList = (IList)this.itemViewModel;
                var listv = (IEnumerable<ScanThumbnailItemViewModel>)objList.Cast<ScanThumbnailItemViewModel>();
                List<ScanThumbnailItemViewModel> vList = (List<ScanThumbnailItemViewModel>)listv.ToList();

                //選択アイテムのpageindex取得
                List<int> pageIndexArr = new List<int>();
                GetSelectedItemPageIndexLst(vList, out pageIndexArr);

                // The cut is reported with the DELETE event kind and the PAGE_CUT message, before
                // the selection is checked.
                EventLogInfo info = new EventLogInfo(EVENT_LOG_KIND.DELETE, EVENT_LOG_MSG.PAGE_CUT);
                Utilities.Instance.PSCReportEvent(info, false);
                if (pageIndexArr != null && pageIndexArr.Count > 0)
                {
                    // m_bCanPaste is set only after CutPage returns; a fault leaves the flag as it
                    // was.
                    ScanChannel.CutPage(pageIndexArr.ToArray());
                    GlobalVariablesModel.m_bCanPaste = true;
                }

            }
            catch (FaultException<PSCProcException> pe)
            {
                FaultException<PSCProcException> ex = pe;
                LoggerPSC.Default.Error(String.Format("Failed to Cut.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Marshals the error display to the UI thread and blocks until it returns, before
                // the completion handler runs.
                App.mainWin.Dispatcher.Invoke(
                   DispatcherPriority.Background,
                   new Action<string>((s) =>
                   {

                       Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGECUT, false);
                   }),
                   "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_CutWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Copy

        /// <summary>
        /// Copy
        /// </summary>
        public void Copy()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Same guard as Cut, using IsCopyEnabled; End is logged before the early return.
                if ((!IsSeparatorWinVisible) && ((ButtonEnabled == false && ButtonEnabled != null) || (IsCopyEnabled == false && IsCopyEnabled != null)))
                {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.COPY;

                SetEditVisibility();

                // Copy does not read the page count, and its completion does not call DoneEdit or
                // rebuild the view.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_PAGECOPY);

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_CopyWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false; // It doesn't support.

                this.compHandler = null;
                if (this.compHandler == null)
                {
                    // Runs on the UI thread after Worker_CopyWork. It copies the global paste flag
                    // into IsPasteEnabled, so a successful copy enables paste, and a failed one
                    // leaves the previous value.
                    this.compHandler = (param0, param1) =>
                    {
                        if (this.Worker != null)
                        {
                            this.Worker.RunWorkerCompleted -= this.compHandler;
                            this.Worker.DoWork -= this.doHandler;
                            this.Worker.ProgressChanged -= this.chgHandler;
                        }
                        IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;
                        ResetButtonStatus(false, true);
                    };
                }

                Worker.RunWorkerCompleted += this.compHandler;

                if (Worker.IsBusy != true)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }


                }
            }
            catch (FaultException<PSCProcException> pe)
            {
                // A service fault while starting shows the error and restores the buttons; other
                // exceptions below are only logged.
                Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGECOPY, false);

                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to Copy.ErrorCode:{0}", pe.Detail.ErrorCode));

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Copy.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_Copy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_CopyWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Uses the same snapshot and selection steps as the other workers, then sends
                // every checked index in a single CopyPage call.
                var objList = (IList)this.itemViewModel;
                var listv = (IEnumerable<ScanThumbnailItemViewModel>)objList.Cast<ScanThumbnailItemViewModel>();
                List<ScanThumbnailItemViewModel> vList = (List<ScanThumbnailItemViewModel>)listv.ToList();

                //選択アイテムのpageindex取得
                List<int> pageIndexArr = new List<int>();
                GetSelectedItemPageIndexLst(vList, out pageIndexArr);
                // With no checked pages, CopyPage is not called and m_bCanPaste keeps its earlier
                // value.
                if (pageIndexArr != null && pageIndexArr.Count > 0)
                {
                    ScanChannel.CopyPage(pageIndexArr.ToArray());
                    GlobalVariablesModel.m_bCanPaste = true;
                }


            }
            catch (FaultException<PSCProcException> pe)
            {
                FaultException<PSCProcException> ex = pe;
                LoggerPSC.Default.Error(String.Format("Failed to Copy.ErrorCode:{0}", ex.Detail.ErrorCode));
                // The error is shown synchronously on the UI thread, so IsPasteEnabled is read
                // only after the user has seen it.
                App.mainWin.Dispatcher.Invoke(
                   DispatcherPriority.Background,
                   new Action<string>((s) =>
                   {
                       Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_PAGECOPY, false);
                   }),
                   "");
            }
            catch (Exception ex)
            {
                // Logged only; the completion handler still runs and restores the buttons.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_CopyWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
