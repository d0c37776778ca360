/*
 * Runs the thumbnail screen's mark, undo, redo, browse and full-page actions. Each action hands
 * its slow step to a BackgroundWorker and updates the screen once that step finishes. Undo, Redo,
 * Browse and FullPageView follow one pattern: set the global mode flags and button states on the
 * calling thread, store a new worker in the shared Worker field, keep its handlers in the
 * doHandler and compHandler fields, and start it. Each completion delegate first detaches those
 * handlers, including chgHandler, and then refreshes the view or switches to another one. Worker
 * bodies call the scan service through ScanChannel and send window or view changes to the main
 * window's Dispatcher, while GlobalVariablesModel carries the chosen page index and display mode
 * between views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using Thread=System.Threading.Thread;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Class for thumbnail view model
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region "Mark API"
        /// <summary>
        /// Work mark function
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void Worker_MarkWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            
            try
            {
                // The untyped item collection is cast to a typed list so
                // GetSelectedItemPageIndexLst can read which thumbnails are selected. It returns
                // the indexes that are then passed to ScanChannel.GetPageInfo, Mark and Unmark.
                IList _itemCollection = itemViewModel;
                IEnumerable<ScanThumbnailItemViewModel> lst = _itemCollection.Cast<ScanThumbnailItemViewModel>();
                List<ScanThumbnailItemViewModel> page = lst.ToList<ScanThumbnailItemViewModel>();
                PageInfo pageInfo = null;

                // This empty list is replaced by the out parameter on the next line. If no indexes
                // come back, no page is changed, but SetMarkState still runs afterwards.
                List<int> pageIndexLst = new List<int>(); 

                GetSelectedItemPageIndexLst(page, out pageIndexLst);
                
                foreach (int idx in pageIndexLst)
                {
                    // Each page's mark state is read from the service just before it is changed.
                    // State 0 is treated as unmarked. Marking therefore touches only pages in
                    // state 0, and unmarking touches only pages with a nonzero state. A page that
                    // already carries some mark state keeps it when marking is requested.
                    pageInfo = ScanChannel.GetPageInfo(idx);
                    int m_state = pageInfo.MarkState;
                    
                    // Only a boxed true argument selects marking. False, null, or an argument of
                    // any other type goes to the unmark branch. For example, RunWorkerAsync(true)
                    // sets every selected page in state 0 to USER. A worker started with no
                    // argument unmarks every selected page whose state is nonzero.
                    if (((e.Argument as bool?) == true)&&((e.Argument as bool?).HasValue))
                    {
                        // mark the pages
                        if (m_state == 0)
                        {
                            ScanChannel.Mark(idx, PageInfo.MARK_STATE.USER);
                        }
                    }
                    else
                    {
                        // unmark the pages
                        if (m_state != 0)
                        {
                            ScanChannel.Unmark(idx);
                        }
                    }
                }

                // Invoke blocks this worker thread until SetMarkState has run on the UI thread, so
                // the mark display is updated before the worker completes. The lambda ignores its
                // string parameter; the empty string only satisfies the Action<string> signature.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    SetMarkState();
                }), "");            
            }
            catch (FaultException<PSCProcException> fe)
            {
                // A service fault ends the loop early. Pages handled before the fault keep their
                // new state, and SetMarkState is not called on this path. The error dialog is sent
                // to the UI thread because this method runs on the worker thread.
                var Detail = fe.Detail;
                LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(Detail,CommonFunc.PROCESS_TYPE.MARK, false);
                }), "");
            }
            catch (Exception ex)
            {
                // Any other exception is only logged and is not rethrown, so the worker finishes
                // without an error result.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_MarkWork.ErrorCode:{0}", ex.Message));
            }
            
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region "Undo API"
        /// <summary>
        /// Undo function
        /// </summary>
        public void Undo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Undo is ignored while ButtonEnabled or IsUndoEnabled is false, or while the
                // separator window is visible. A null ButtonEnabled or IsUndoEnabled does not
                // block, because each test also requires HasValue.
                if ((ButtonEnabled == false && ButtonEnabled.HasValue) || (IsUndoEnabled == false && IsUndoEnabled.HasValue) || IsSeparatorWinVisible == true)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // This flag is declared outside the inner try so that both the completion
                // delegate, which captures it, and the fault handler below can read it. It records
                // whether exactly one page was selected before the undo, so that single selection
                // can be restored on the refreshed list.
                bool bSingleSelectedState = false;
                try
                {
                    if (SelectedPageCount == 1)
                    {
                        bSingleSelectedState = true;
                    }
                    // The undo mode is set first, then undo/redo visibility and the button states
                    // are switched for the undo process. Those states stay in place until
                    // ResetButtonStatus runs in the completion delegate or in the fault handler.
                    GlobalVariablesModel.m_UndoRedoMode = Const.UNDOREDO_MODE.UNDO;
                    SetUndoRedoVisibility();
                    SetButtonStatus(CommonFunc.PROCESS_TYPE.UNDO);
                    // Each call creates a new worker in the shared Worker field. Its handlers are
                    // kept in the doHandler and compHandler fields so the completion delegate can
                    // remove exactly these subscriptions.
                    this.Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(this.Worker_UndoWork);
                    this.Worker.DoWork += doHandler;
                    this.Worker.WorkerSupportsCancellation = false;
                    compHandler = null;
                    // compHandler is cleared and then assigned a delegate that reads the same
                    // field to unsubscribe itself. Worker_UndoWork catches all of its own
                    // exceptions, so this delegate also runs when the undo step failed.
                    compHandler=delegate
                    { 
                        if (Worker != null)
                        {
                            // This removes the completion handler, the DoWork handler and
                            // chgHandler from this worker. Removing a handler that was never
                            // attached, as chgHandler is not in this method, has no effect on a C#
                            // event.
                            this.Worker.RunWorkerCompleted -= compHandler;
                            this.Worker.DoWork-= doHandler;
                            this.Worker.ProgressChanged-= chgHandler;
                        }
                        // The maximum stream count is read again only while a stream other than 1
                        // is current. For example, if stream 3 is current and the new maximum is
                        // 2, the next test chooses DisplaySharp(1, false) and skips the list
                        // refresh and status message below.
                        if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                        {
                            m_iMaxMultiStreamNum = WorkSpaceInstance.Instance.GetMaxStreamCount();
                        }
                        if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                        {
                            DisplaySharp(1, false);
                        }
                        else
                        {
                            SetScanViewModel();
                            if (itemViewModel != null && itemViewModel.Count > 0)
                            {
                                // The earlier single selection is restored only if its index still
                                // fits the list. With 4 items, a saved index of 3 is checked again
                                // and passed alone to CountCheckedDocuments(1, ...), while a saved
                                // index of 4 goes to the else branch.
                                if (bSingleSelectedState && m_iSingleSelectedIndex <= itemViewModel.Count - 1)
                                {
                                    itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                                    List<ScanThumbnailItemViewModel> lstViewModel = new List<ScanThumbnailItemViewModel>();
                                    lstViewModel.Add(itemViewModel[m_iSingleSelectedIndex]);
                                    if (view != null)
                                    {
                                        // Scrolling is queued with BeginInvoke at Input priority
                                        // rather than run here, so this delegate does not wait for
                                        // the view to scroll. The queued call first brings the
                                        // last checked item into view, then raises the view's
                                        // scroll handling.
                                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                        {
                                            this.view.ScrollViewToLastCheckedItem();
                                            // view scroll event
                                            this.view.ScrollView();
                                        }));
                                    }
                                    CountCheckedDocuments(1, false, false, lstViewModel);
                                }
                                else
                                {
                                    // When the saved index is past the end of the list, both the
                                    // list index and its scan-job index are reset to the first
                                    // item. For example, a saved index of 5 with 3 items becomes
                                    // 0, and its scan-job index becomes
                                    // itemViewModel[0].IndexItem. An in-range index from a
                                    // multi-page selection is left unchanged and only counted with
                                    // mode 2.
                                    if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                                    {
                                        m_iSingleSelectedIndex = 0;
                                        m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                                    }
                                    CountCheckedDocuments(2, false);
                                }
                            }
                            else
                            {
                                // A null or empty list still gets CountCheckedDocuments(2, false).
                                // The saved indexes are left unchanged because there is no first
                                // item to reset them to.
                                CountCheckedDocuments(2, false);
                            }
                            // The main view's status message is cleared on every path except the
                            // DisplaySharp one.
                            SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                        }
                        // Buttons are reset on every path through this delegate, including after
                        // DisplaySharp.
                        ResetButtonStatus(false, true);
                    };
                    this.Worker.RunWorkerCompleted += compHandler;
                    // If RunWorkerAsync throws, the error is only logged. In that case the
                    // completion delegate does not run and the buttons keep the state set by
                    // SetButtonStatus above.
                    if (this.Worker.IsBusy != true)
                    {
                        try
                        {
                            this.Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                catch(FaultException<PSCProcException> fe)
                {
                    // Faults from the undo step itself are caught inside Worker_UndoWork and never
                    // reach here. This handler covers service faults raised on this thread by the
                    // preparation calls above. It repeats the completion delegate's refresh, then
                    // shows the error with the UNDO process type and resets the buttons.
                    LoggerPSC.Default.Error(string.Format("Failed to Undo Edit.ErrorCode:{0}", fe.Detail.ErrorCode));
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        m_iMaxMultiStreamNum = WorkSpaceInstance.Instance.GetMaxStreamCount();
                    }
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                    {
                        DisplaySharp(1, false);
                    }
                    else
                    {
                        SetScanViewModel();
                        if (itemViewModel != null && itemViewModel.Count > 0)
                        {
                            if (bSingleSelectedState && m_iSingleSelectedIndex <= itemViewModel.Count - 1)
                            {
                                itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                                List<ScanThumbnailItemViewModel> lstViewModel = new List<ScanThumbnailItemViewModel>();
                                lstViewModel.Add(itemViewModel[m_iSingleSelectedIndex]);
                                if (view != null)
                                {
                                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                   {
                                       this.view.ScrollViewToLastCheckedItem();
                                       // view scroll event
                                       this.view.ScrollView();
                                   }));
                                }
                                CountCheckedDocuments(1, false, false, lstViewModel);
                            }
                            else
                            {
                                if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                                {
                                    m_iSingleSelectedIndex = 0;
                                    m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                                }
                                CountCheckedDocuments(2, false);
                            }
                        }
                        else
                        {
                            CountCheckedDocuments(2, false);
                        }
                        SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                    }
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail,CommonFunc.PROCESS_TYPE.UNDO, false);
                    ResetButtonStatus(false, true);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged and the method returns. Mode and button changes
                // made before the exception are not undone here.
                LoggerPSC.Default.Error(string.Format("Failed to Undo.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// undo work handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void Worker_UndoWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The undo is a single scan-service call made on the worker thread. The thumbnail
                // list is refreshed afterwards by the completion delegate that Undo attached.
                ScanChannel.EditUndo();
            }
            catch (FaultException<PSCProcException> fe)
            {
                // Faults are shown and logged here instead of being rethrown, so
                // RunWorkerCompleted sees a normal finish and the refresh in Undo still runs.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.UNDO, false);
                LoggerPSC.Default.Error(string.Format("Failed to Worker_UndoWork.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_UndoWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }
        #endregion
        
        #region "Redo API"
        /// <summary>
        /// Redo function
        /// </summary>
        public void Redo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // This is the same guard as in Undo, but it checks IsRedoEnabled. A null value
                // does not block.
                if ((ButtonEnabled == false && ButtonEnabled.HasValue) || (IsRedoEnabled == false && IsRedoEnabled.HasValue) || IsSeparatorWinVisible == true)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // The steps from here on match Undo, with REDO mode, the REDO button process and
                // Worker_RedoWork as the DoWork handler. The selection restore, stream check and
                // index reset in the completion delegate follow the same rules and examples.
                bool bSingleSelectedState = false;
                try
                {
                    if (SelectedPageCount == 1)
                    {
                        bSingleSelectedState = true;
                    }
                    GlobalVariablesModel.m_UndoRedoMode = Const.UNDOREDO_MODE.REDO;
                    SetUndoRedoVisibility();
                    SetButtonStatus(CommonFunc.PROCESS_TYPE.REDO);
                    this.Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(this.Worker_RedoWork);
                    this.Worker.DoWork += doHandler;
                    this.Worker.WorkerSupportsCancellation = false;
                    compHandler = null;
                    // Like the Undo delegate, this one unsubscribes itself, the DoWork handler and
                    // chgHandler, then refreshes the list or calls DisplaySharp(1, false), and
                    // finally resets the buttons.
                    compHandler=delegate
                    { 
                        if (Worker != null)
                        {
                            this.Worker.RunWorkerCompleted -= compHandler;
                            this.Worker.DoWork-= doHandler;
                            this.Worker.ProgressChanged-= chgHandler;
                        }
                        if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                        {
                            m_iMaxMultiStreamNum = WorkSpaceInstance.Instance.GetMaxStreamCount();
                        }
                        if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                        {
                            DisplaySharp(1, false);
                        }
                        else
                        {
                            SetScanViewModel();
                            if (itemViewModel != null && itemViewModel.Count > 0)
                            {
                                if (bSingleSelectedState && m_iSingleSelectedIndex <= itemViewModel.Count - 1)
                                {
                                    itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                                    List<ScanThumbnailItemViewModel> lstViewModel = new List<ScanThumbnailItemViewModel>();
                                    lstViewModel.Add(itemViewModel[m_iSingleSelectedIndex]);
                                    if (view != null)
                                    {
                                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                        {
                                            this.view.ScrollViewToLastCheckedItem();
                                            // view scroll event
                                            this.view.ScrollView();
                                        }));
                                    }
                                    CountCheckedDocuments(1, false, false, lstViewModel);
                                }
                                else
                                {
                                    if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                                    {
                                        m_iSingleSelectedIndex = 0;
                                        m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                                    }
                                    CountCheckedDocuments(2, false);
                                }
                            }
                            else
                            {
                                CountCheckedDocuments(2, false);
                            }
                            SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                        }
                        ResetButtonStatus(false, true);
                    };
                    this.Worker.RunWorkerCompleted += compHandler;
                    if (this.Worker.IsBusy != true)
                    {
                        try
                        {
                            this.Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                catch (FaultException<PSCProcException> fe)
                {
                    // As in Undo, faults from the redo step are caught in Worker_RedoWork. This
                    // handler covers faults raised while preparing the redo. It repeats the
                    // refresh and then reports the error with the REDO process type.
                    LoggerPSC.Default.Error(string.Format("Failed to Redo Edit.ErrorCode:{0}", fe.Detail.ErrorCode));
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        m_iMaxMultiStreamNum = WorkSpaceInstance.Instance.GetMaxStreamCount();
                    }
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                    {
                        DisplaySharp(1, false);
                    }
                    else
                    {
                        SetScanViewModel();
                        if (itemViewModel != null && itemViewModel.Count > 0)
                        {
                            if (bSingleSelectedState && m_iSingleSelectedIndex <= itemViewModel.Count - 1)
                            {
                                itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                                List<ScanThumbnailItemViewModel> lstViewModel = new List<ScanThumbnailItemViewModel>();
                                lstViewModel.Add(itemViewModel[m_iSingleSelectedIndex]);
                                if (view != null)
                                {
                                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                    {
                                        this.view.ScrollViewToLastCheckedItem();
                                        // view scroll event
                                        this.view.ScrollView();
                                    }));
                                }
                                CountCheckedDocuments(1, false, false, lstViewModel);
                            }
                            else
                            {
                                if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                                {
                                    m_iSingleSelectedIndex = 0;
                                    m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                                }
                                CountCheckedDocuments(2, false);
                            }
                        }
                        else
                        {
                            CountCheckedDocuments(2, false);
                        }
                        SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                    }
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.REDO, false);
                    ResetButtonStatus(false, true);
                }   
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Redo.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Redo worker handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void Worker_RedoWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The redo is a single scan-service call on the worker thread. Faults are reported
                // and logged here rather than rethrown, so the completion delegate in Redo still
                // refreshes the list.
                ScanChannel.EditRedo();
            }
            catch (FaultException<PSCProcException> fe)
            {
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.REDO, false);
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RedoWork.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch(Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RedoWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region "Browse API"
        /// <summary>
        /// Browses this instance.
        /// </summary>
        private void Browse()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The selected page's index in the list and its index in the scan job are copied
                // to the globals as the current page. The current fit-to mode is saved in
                // m_TempFitToMode before the display mode switches to browse. Unlike Undo and
                // Redo, this method has no enabled-state or separator-window guard.
                GlobalVariablesModel.m_iCurrentIndex = m_iSingleSelectedIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iSingleSelectedIndexInScanJob;
                GlobalVariablesModel.m_TempFitToMode=GlobalVariablesModel.m_FitToMode;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.BROWSE;
                SetDisplayModeVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.BROWSE_MODE);
                this.Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(this.Worker_BrowseViewWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                // This completion delegate only unsubscribes the handlers, resets the buttons and
                // calls ReleaseMemory. It does not refresh the thumbnail list, because the worker
                // has already replaced this workspace with the browse view.
                compHandler = null;
                compHandler=delegate
                { 
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        this.Worker.DoWork-= doHandler;
                        this.Worker.ProgressChanged-= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    ReleaseMemory();
                };
                this.Worker.RunWorkerCompleted += compHandler;
                if (this.Worker.IsBusy != true)
                {
                    try
                    {
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }   
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BrowseView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker work for browse handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
        private void Worker_BrowseViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The whole body runs synchronously on the UI thread because it changes the main
                // window's input bindings and the workspace collection. The worker thread just
                // waits for it to finish.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    // This thumbnail view model is handed to WorkSpaceInstance before the
                    // workspace list is cleared, so a reference to it is kept after it leaves that
                    // list.
                    TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.setThumbnailView(this);
                    // load the browse view model and make it the active work space
                    ScanBrowseViewModel scanBrowseViewModel = new ScanBrowseViewModel();
                    ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
                    workspaces.Clear();
                    // Clearing the main window's input bindings removes every key and mouse
                    // binding registered on it, so none of the thumbnail view's bindings stay
                    // active under the browse view.
                    System.Windows.Application.Current.MainWindow.InputBindings.Clear();
                    workspaces.Add(scanBrowseViewModel);
                    // The browse view model is now the only workspace and the active one. Setting
                    // the local variable to null on the next line only drops this reference; the
                    // workspace collection still holds the object.
                    SetActiveWorkspace(scanBrowseViewModel);
                    scanBrowseViewModel = null;
                }), "");
            }
           
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_BrowseViewWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        
        /// <summary>
        /// Thumbnails the view.
        /// </summary>
        private void ThumbnailView()
        {
        }
        #endregion

        #region "Full Page API"
        /// <summary>
        /// Full Page API
        /// </summary>
        public void FullPageView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The setup matches Browse: the current page indexes and fit-to mode are copied to
                // the globals, but the display mode becomes FULLPAGE and the buttons switch to the
                // full-page process.
                GlobalVariablesModel.m_iCurrentIndex = m_iSingleSelectedIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iSingleSelectedIndexInScanJob;
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.FULLPAGE;
                SetDisplayModeVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.FULL_PAGE_MODE);
                // When the basic fields have something to show, the field mode records a move from
                // browse to full page. Otherwise m_iToMultiImage keeps whatever value it had
                // before.
                if (GlobalVariablesModel.IsBasicHasFieldToShow())
                {
                    GlobalVariablesModel.MFIELD.m_iToMultiImage = Const.FIELD_MODE.BROWSETOFULLPAGE;
                }
                this.Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(this.Worker_FullPageViewWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                // As in Browse, this delegate only unsubscribes the handlers, resets the buttons
                // and releases memory. Worker_FullPageViewWork performs the view switch itself.
                compHandler=delegate
                { 
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        this.Worker.DoWork-= doHandler;
                        this.Worker.ProgressChanged-= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    ReleaseMemory();
                };
                this.Worker.RunWorkerCompleted += compHandler;
                if (this.Worker.IsBusy != true)
                {
                    try
                    {
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FullPageView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
