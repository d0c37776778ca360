/*
 * Handles rotating, deleting, cutting and copying the selected pages of a two-page scan view.
 * Delete, Cut and Copy check their enabled flags, record the edit mode, update visibility and
 * button state, and then run a worker method on a fresh BackgroundWorker. Each worker reads the
 * selected page indexes through GetSelectedItemPageIndexLst and calls ScanChannel. The completion
 * delegates run once the worker ends: they detach the handlers, call DoneEdit when the page count
 * changed, and refresh the displayed images and buttons. The Worker, doHandler, compHandler and
 * chgHandler fields are shared by all three operations, along with GlobalVariablesModel state such
 * as m_bCanPaste and m_iDisplaySharpTotalCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region Rotate Operation
        /// <summary>
        /// Rotates every selected page by m_rotateDegree through ScanChannel, then calls DoneEdit
        /// once after the loop, even when nothing is selected. For example, selection {0, 1} with a
        /// degree of 90 makes two RotateImage calls followed by one DoneEdit.
        /// </summary>
        private void Worker_RotateWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));

            try
            {
                List<int> selIndex = new List<int>();
                // The out parameter replaces the list created above, so the null check guards
                // against the method handing back null.
                GetSelectedItemPageIndexLst(out selIndex);
                if (selIndex != null && selIndex.Count > 0)
                {
                    for (int i = 0; i < selIndex.Count(); i++)
                    {
                        //Rotate page
                        int index = selIndex[i];
                        // Each page is rotated by its own call. An exception on one page skips the
                        // remaining pages and also the DoneEdit below, because control jumps
                        // straight to a catch.
                        ScanChannel.RotateImage(index, m_rotateDegree);

                    }
                }
                ScanChannel.DoneEdit();
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
                // This method runs on a worker thread, so the message box is marshalled to the
                // main window's dispatcher. Invoke blocks until the message has been handled. The
                // empty string only fills the unused parameter of the Action<string>.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)((s) =>
                    {
                        Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.RESIZE);
                    }), "");
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, and the user sees nothing.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RotateWork.ErrorCode:{0}", ex.Message));                
            }
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }
        #endregion

        #region Delete Operation
        /// <summary>
        /// Delete button execute clicked event
        /// </summary>
        public void Delete()
        {
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));
            // Starts at 0 and is set before any page changes. If a fault is raised before the
            // count is read, the fault handler compares the current count against 0.
            int iOldPageCount = 0;
            try
            {
                // Returns early and writes its own End log, because the End log at the bottom sits
                // outside this early exit.
                if (ButtonEnabled == false || IsDeleteEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
                    return;
                }
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.DELETE;
                SetEditVisibility();
                // Page count before deletion, captured by the completion delegate so it can tell
                // whether the worker changed anything.
                iOldPageCount = ScanChannel.GetPageCount();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.DELETE);
                int iDisplaySharpTotalPageCount = WorkSpaceInstance.Instance.GetDisplaySharpTotalPageCount();
                // && binds tighter than ||, so this reads as (one display page and either side
                // checked) or (two display pages and both checked). With two pages and only the
                // left one checked, the condition is false and the code takes the worker path
                // below.
                if (iDisplaySharpTotalPageCount == 1 && (isCheckedLeft == true || isCheckedRight == true) || iDisplaySharpTotalPageCount == 2 && (isCheckedLeft == true && isCheckedRight == true))
                {
                    //All images are selected for delete
                    ResetButtonStatus(false, true);
                    MessageBoxResult result;
                    {
                        // Confirms deletion of every image. The buttons were already reset above,
                        // so choosing No needs no further reset.
                        result = Utilities.Instance.PSCMessageBox(Strings.MsgDeleteAllImage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    }

                    if (MessageBoxResult.Yes == result)
                    {
                        EventLogInfo log = new EventLogInfo(Const.EVENT_LOG_KIND.DELETE, Const.EVENT_LOG_MSG.PAGE_DELETE);
                        Utilities.Instance.PSCReportEvent(log);
                        // The all-pages path releases the pages directly on this thread, without a
                        // worker and without DoneEdit.
                        WorkSpaceInstance.Instance.ReleasePage(false, true);
                        // Evaluated after the pages are released, then passed as the last argument
                        // of the navigation call.
                        bool isScanFromViewNextToCloseWhenDeletingAllPages = WorkSpaceInstance.Instance.IsNeedToDeleteJob(GlobalVariablesModel.documentTypeBean, GlobalVariablesModel.m_ScanFromViewMode);
                        //If "Yes" then navigate to scanfrom view
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, isScanFromViewNextToCloseWhenDeletingAllPages);
                    }
                    LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
                    return;
                }
                //Both images are not selected 
                MessageBoxResult result1;
                {
                    result1 = Utilities.Instance.PSCMessageBox(Strings.MsgAskToDeleteImage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                }

                if (MessageBoxResult.Yes == result1)
                {
                    // A new worker replaces the field on every call. Its handlers are stored in
                    // fields so the completion delegate can detach exactly what was attached.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_DeleteWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    // The completion delegate captures iOldPageCount. A worker started from the UI
                    // thread raises RunWorkerCompleted on that thread, so the view can be updated
                    // directly here. Removing chgHandler, which this method never attached, leaves
                    // the event unchanged.
                    compHandler = new RunWorkerCompletedEventHandler(delegate(object param0, RunWorkerCompletedEventArgs param1)
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        int iPageCountAfterDelete = ScanChannel.GetPageCount();
                        // Commits only when the count moved. For example, 5 pages before and 4
                        // after triggers DoneEdit, while a worker that failed and left 5 pages
                        // skips it.
                        if (iPageCountAfterDelete != iOldPageCount)
                        {
                            ScanChannel.DoneEdit();
                        }
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        // Keeps the current position if it is still in range. Otherwise it falls
                        // back to 0. For example, index 3 after deletion leaves three display
                        // pages (0 to 2), so the index resets to 0.
                        if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount
                            && m_iCurrentPageIndex >= 0)
                        {
                            // Display the same image at the same position.
                            SetMultiImageSource(null, false);
                        }
                        else
                        {
                            // Select the first.
                            m_iCurrentPageIndex = 0;
                            // Maps the display index back to its position in the scan job.
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(null, false);
                        }

                        RefreshFilterMode();
                        ResetButtonStatus(false, true);
                    });
                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        // Start an asynchronous operation
                        try
                        {
                            // RunWorkerAsync returns at once, so the Info log below is written
                            // before the deletion finishes.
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
                    ResetButtonStatus(false, true);
                }
                // Written whenever the single-selection path is reached, whether the user answered
                // Yes or No.
                LoggerPSC.Default.Info(string.Format("{0}.cs P0E001 {1}/{2}", this.GetType().Name, GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Catches faults raised on this thread. Faults inside Worker_DeleteWork are
                // handled there instead. If the page count changed anyway, the commit and display
                // refresh mirror the completion delegate.
                LoggerPSC.Default.Error(string.Format("Failed to execDelete.ErrorCode:{0}", ex.Detail.ErrorCode));
                int iPageCountAfterDelete = ScanChannel.GetPageCount();
                if (iPageCountAfterDelete != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount
                        && m_iCurrentPageIndex >= 0)
                    {
                        // Display the same image at the same position.
                        SetMultiImageSource(null, false);
                    }
                    else
                    {
                        // Select the first.
                        m_iCurrentPageIndex = 0;
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(null, false);
                    }
                }
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.DELETE);
                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Other exceptions only restore the buttons and are logged.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to Delete.ErrorCode:{0}", ex.Message));
            }
            
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }
        /// <summary>
        /// Delete page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_DeleteWork(object sender, DoWorkEventArgs e)
        {
            // Reports the delete event before reading the selection, so the event is logged even
            // when nothing ends up selected.
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));

            try
            {
                EventLogInfo log = new EventLogInfo(Const.EVENT_LOG_KIND.DELETE, Const.EVENT_LOG_MSG.PAGE_DELETE);
                Utilities.Instance.PSCReportEvent(log);
                List<int> selIndex = new List<int>();
                GetSelectedItemPageIndexLst(out selIndex);
                if (selIndex != null && selIndex.Count > 0)
                {
                    // All selected indexes go to the service in a single DeletePage call.
                    ScanChannel.DeletePage(selIndex.ToArray());
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to execDelete.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Marshals the error message to the UI thread, as the rotate worker does.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.DELETE);
                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_DeleteWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }
        #endregion

        #region Cut Operation
        #region Cut
        /// <summary>
        /// Refuses to run when cutting is disabled, the buttons are disabled, or only one display
        /// page exists. Otherwise it starts Worker_CutWork and refreshes the view when that worker
        /// completes.
        /// </summary>
        public void Cut()
        {
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));

            try
            {
                if ((IsCutEnabled == false) || (ButtonEnabled == false || GlobalVariablesModel.m_iDisplaySharpTotalCount == 1))
                {
                    LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
                    return;
                }
                // Read inside the outer try, so a fault here is caught by the outer handler. The
                // value is captured by the completion delegate.
                int iOldPageCount = ScanChannel.GetPageCount();
                // The inner try covers setting up and starting the worker. The outer try covers
                // the guard and the page count read.
                try
                {
                    //Do Cut operation
                    GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.CUT;
                    SetEditVisibility();                    
                    SetButtonStatus(CommonFunc.PROCESS_TYPE.CUT);

                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_CutWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    compHandler = new RunWorkerCompletedEventHandler(delegate(object param0, RunWorkerCompletedEventArgs param1)
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        int iPageCountAfterCut = ScanChannel.GetPageCount();
                        if (iPageCountAfterCut != iOldPageCount)
                        {
                            ScanChannel.DoneEdit();
                        }
                        // Refreshes the count and either keeps or resets the page position, using
                        // the same rule and example as the delete completion.
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount
                            && m_iCurrentPageIndex >= 0)
                        {
                            // Display the same image at the same position.
                            SetMultiImageSource(null, false);
                        }
                        else
                        {
                            // Select the first.
                            m_iCurrentPageIndex = 0;
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(null, false);
                        }

                        // Unlike the delete completion, this also recounts the checked documents
                        // after the cut.
                        CountCheckedDocuments();                        
                        RefreshFilterMode();
                        ResetButtonStatus(false, true);
                    });
                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        // Start an asynchronous operation
                        try
                        {
                            Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                    // Written right after the worker starts, before the cut has finished.
                    LoggerPSC.Default.Info(string.Format("{0}.cs P0E002 {1}/{2}", this.GetType().Name, GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                }
                catch (FaultException<PSCProcException> ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Detail.ErrorCode));
                    // Shows the error first, then commits if the page count changed. It refreshes
                    // the images without rechecking whether the current index is in range.
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.CUT);
                    int iPageCountAfterDelete = ScanChannel.GetPageCount();
                    if (iPageCountAfterDelete != iOldPageCount)
                    {
                        ScanChannel.DoneEdit();
                        SetMultiImageSource(null, false);
                    }
                    ResetButtonStatus(false, true);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Message));
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.CUT);
                LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Reached only by exceptions that escape the inner handlers, such as those from
                // the guard or the page count read.
                LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }

        /// <summary>
        /// Code to Cut Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_CutWork(object sender, DoWorkEventArgs e)
        {
            // Reads the selection, reports a DELETE-kind event with the PAGE_CUT message, and then
            // cuts all selected pages in one call.
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));
            try
            {
                List<int> selIndex = new List<int>();
                GetSelectedItemPageIndexLst(out selIndex);
                EventLogInfo log = new EventLogInfo(Const.EVENT_LOG_KIND.DELETE, Const.EVENT_LOG_MSG.PAGE_CUT);
                Utilities.Instance.PSCReportEvent(log);
                if (selIndex != null && selIndex.Count > 0)
                {
                    ScanChannel.CutPage(selIndex.ToArray());
                    // Set only after CutPage returns normally. An empty selection or a fault
                    // leaves the flag as it was.
                    GlobalVariablesModel.m_bCanPaste = true;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)((s) =>
                {
                    // Marshals the cut error message to the main window's thread.
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.CUT);
                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_CutWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }
        #endregion
        #endregion

        #region Copy
        #region Copy Operation
        /// <summary>
        /// Copy takes no page count snapshot and never calls DoneEdit. Its completion delegate only
        /// copies the paste flag to IsPasteEnabled and restores the buttons.
        /// </summary>
        public void Copy()
        {
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));
            try
            {
                if (ButtonEnabled == false || IsCopyEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
                    return;
                }
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.COPY;
                SetEditVisibility();                                
                SetButtonStatus(CommonFunc.PROCESS_TYPE.COPY);
                // The worker and handler fields are overwritten here, as in Delete and Cut.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_CopyWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = new RunWorkerCompletedEventHandler(delegate(object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // Picks up the flag set by the worker. The flag is never cleared in this code,
                    // so a copy that failed still enables Paste if an earlier cut or copy had set
                    // it.
                    IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;
                    ResetButtonStatus(false, true);
                });
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    // Start an asynchronous operation
                    try
                    {
                        // Returns immediately, and the copy itself runs on the worker thread.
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
                // Faults raised while setting up the worker show a message and restore the
                // buttons.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.COPY);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to Copy.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Other exceptions here are only logged.
                LoggerPSC.Default.Error(string.Format("Failed to Copy.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }
        /// <summary>
        /// Copy the pages 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_CopyWork(object sender, DoWorkEventArgs e)
        {
            // Copies every selected page in one CopyPage call. Unlike cut and delete, it reports
            // no event log entry.
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", this.GetType().Name, (MethodBase.GetCurrentMethod())));
            try
            {
                List<int> selIndex = new List<int>();
                GetSelectedItemPageIndexLst(out selIndex);
                if (selIndex != null && selIndex.Count > 0)
                {
                    ScanChannel.CopyPage(selIndex.ToArray());
                    // Set only when CopyPage returns without throwing, and read by the completion
                    // delegate in Copy.
                    GlobalVariablesModel.m_bCanPaste = true;//Enable Paste

                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Copy.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Marshals the copy error message to the main window's thread.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.COPY);
                }), "");
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged, and m_bCanPaste keeps its previous value.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_CopyWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", this.GetType().Name, (MethodBase.GetCurrentMethod())));
        }
        #endregion

        #endregion
    }
}
