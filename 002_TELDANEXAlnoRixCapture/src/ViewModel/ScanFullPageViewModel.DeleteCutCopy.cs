/*
 * Rotates, deletes, cuts or copies the page currently shown in the full-page scan view by calling
 * ScanChannel with that page's index in the scan job (m_iCurrentPageIndexInScanJob). Delete, Cut
 * and Copy run on the UI thread: each checks the nullable enable flags, sets
 * GlobalVariablesModel.m_EditMode, marks its button as busy, then starts a new BackgroundWorker
 * whose DoWork handler makes the ScanChannel call. Their completion handlers detach the handlers
 * held in the shared Worker, doHandler, compHandler and chgHandler fields, then refresh state:
 * Delete and Cut call DoneEdit when the page count changed, re-clamp the current index and redraw,
 * and Copy updates paste availability. Processing faults raised on a worker thread are shown on
 * the UI thread through the main window's Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
	public partial class ScanFullPageViewModel : WorkspaceViewModel
	{

        #region n90/n180/n270

        /// <summary>
        /// DoWork handler that rotates the current page by m_rotateDegree, re-reads the page's
        /// field data and then calls DoneEdit; it runs on a worker thread, so any dialog must go
        /// through the Dispatcher.
        /// </summary>
        private void Worker_RotateWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The list only ever holds the current page's scan-job index, so the loop below
                // makes exactly one RotateImage call.
                List<int> selectedImageIndex = new List<int>();

                selectedImageIndex.Add(m_iCurrentPageIndexInScanJob);

                if (null != selectedImageIndex && selectedImageIndex.Count > 0)
                {
                    for (int i = 0; i < selectedImageIndex.Count(); i++)
                    {
                        int iIndex = selectedImageIndex[i];
                        ScanChannel.RotateImage(iIndex, m_rotateDegree);
                    }
                }

                // Re-read both the selected field (looked up by m_strFieldID) and the page's field
                // for an empty ID from the rotated page; a negative index means no page is
                // current, so this is skipped.
                if (m_iCurrentPageIndexInScanJob >= 0)
                {
                    GlobalVariablesModel.MFIELD.m_selectedField = ScanChannel.GetField(m_iCurrentPageIndexInScanJob, GlobalVariablesModel.MFIELD.m_strFieldID);
                    GlobalVariablesModel.MFIELD.m_currentImageField = ScanChannel.GetField(m_iCurrentPageIndexInScanJob, string.Empty);
                }

                // DoneEdit runs after all rotations; if RotateImage or GetField throws, control
                // jumps to a catch and DoneEdit is not called.
                ScanChannel.DoneEdit();
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The error dialog touches UI, so it is marshalled to the main window's thread;
                // Invoke blocks this worker until the dialog code returns, and the empty string
                // argument is unused by the lambda.
                LoggerPSC.Default.Error(string.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ROTATE);
                    return;
                }), "");
            }
            catch (System.Exception ex)
            {
                // Other exceptions are only logged; no dialog is shown.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RotateWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Delete

        /// <summary>
        /// Deletes the current page after asking the user. When it is the only displayed page, the
        /// page is released synchronously and the view navigates away. Otherwise the deletion runs
        /// on a background worker whose completion handler commits the edit and fixes the current
        /// index.
        /// </summary>
        public void Delete()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Declared outside the try so the fault handler can compare page counts; it stays 0 if
            // an exception occurs before the snapshot is taken.
            int iOldPageCount = 0;
            try
            {
                // Both flags are nullable, so null counts as enabled and only an explicit false
                // blocks the command. For example, ButtonEnabled null with IsDeleteEnabled true
                // proceeds.
                if ((null != ButtonEnabled && false == ButtonEnabled) || (null != IsDeleteEnabled && false == IsDeleteEnabled))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.DELETE;
                SetEditVisibility();

                // Snapshot taken before any deletion so the completion and fault handlers can tell
                // whether a page was actually removed.
                iOldPageCount = ScanChannel.GetPageCount();

                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.DELETE, true);

                // With one displayed page left, deleting it would empty the view, so this case
                // skips the background worker and leaves the scan view instead.
                int count = WorkSpaceInstance.Instance.GetDisplaySharpTotalPageCount();
                //delete last image
                if (count == 1)
                {
                    // Buttons are reset before the question is asked, so they are re-enabled
                    // whatever the answer is.
                    ResetButtonStatus(false, true);
                    MessageBoxResult result = Utilities.Instance.PSCMessageBox(Strings.MsgDeleteAllImage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    if (MessageBoxResult.Yes == result)
                    {
                        EventLogInfo LogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.DELETE, Const.EVENT_LOG_MSG.PAGE_DELETE);
                        Utilities.Instance.PSCReportEvent(LogInfo);
                        // Yes logs the delete event, releases the page and navigates back.
                        // IsNeedToDeleteJob decides from the document type and m_ScanFromViewMode
                        // whether navigation also deletes the job.
                        WorkSpaceInstance.Instance.ReleasePage(false, true);

                        bool isNeedToDeleteJob = WorkSpaceInstance.Instance.IsNeedToDeleteJob(GlobalVariablesModel.documentTypeBean, GlobalVariablesModel.m_ScanFromViewMode);
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, isNeedToDeleteJob);
                    }
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // For two or more pages a different confirmation is shown; No only resets the
                // buttons (see the else branch).
                MessageBoxResult resultDelete = Utilities.Instance.PSCMessageBox(Strings.MsgAskToDeleteImage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                if (MessageBoxResult.Yes == resultDelete)
                {
                    // A new worker is created for each command, and its handlers are kept in
                    // fields so the completion lambda can detach them. Removing chgHandler, which
                    // this command does not attach, has no effect.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_DeleteWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    compHandler = null;
                    compHandler = new RunWorkerCompletedEventHandler(
                        (param, param2) =>
                        {
                            // RunWorkerCompleted is raised on the thread that started the worker
                            // (the UI thread here), so the redraw and button updates below may
                            // touch the view directly.
                            if (null != Worker)
                            {
                                Worker.RunWorkerCompleted -= compHandler;
                                Worker.DoWork -= doHandler;
                                Worker.ProgressChanged -= chgHandler;
                            }

                            // DoneEdit is called only when the page count differs from the
                            // snapshot; if DeletePage failed, the count is unchanged and nothing
                            // is committed.
                            int iNewPageCount = ScanChannel.GetPageCount();
                            if (iNewPageCount != iOldPageCount)
                            {
                                ScanChannel.DoneEdit();
                            }
                            GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                            // Keep the current index if it is still in range; otherwise fall back
                            // to the first page. Example: showing index 4 of 5 pages, a delete
                            // leaves 4 pages; 4 is not below 4, so the index becomes 0 and its
                            // scan-job index is looked up again.
                            if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                            {
                                this.SetMultiImageSource(true);
                            }
                            else
                            {
                                m_iCurrentPageIndex = 0;
                                m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                                this.SetMultiImageSource(true);
                            }
                            RefreshFilterMode();
                            ResetButtonStatus(false, true);
                        });

                    Worker.RunWorkerCompleted += compHandler;
                    // A freshly created worker is never busy, so this check passes and the delete
                    // starts.
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            Worker.RunWorkerAsync();
                        }
                        catch (System.Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, true);
                }
                // Reached whether the user answered Yes or No, and also right after the worker
                // starts; it does not wait for the delete to finish.
                LoggerPSC.Default.Info("ScanFullPageViewModel.cs P0E001" + GlobalVariablesModel.m_strJobID +"/"+ GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // This fault was raised on the UI thread (for example by GetPageCount), so the
                // dialog is shown directly without the Dispatcher.
                LoggerPSC.Default.Error(string.Format("Failed to execDelete.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.DELETE);

                // If the page count moved before the fault, the partial change is committed and
                // the page images are redrawn so the view matches the job.
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    this.SetMultiImageSource(true);
                }
                ResetButtonStatus(false, true);
            }
            catch (System.Exception ex)
            {
                // Any other failure re-enables the buttons so the view is not left in the busy
                // state.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to Delete.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// DoWork handler for Delete: reports the page-delete event, then deletes the current page
        /// by its scan-job index. The event is reported before DeletePage, so it is logged even
        /// when the deletion fails.
        /// </summary>
        private void Worker_DeleteWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                EventLogInfo LogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.DELETE, Const.EVENT_LOG_MSG.PAGE_DELETE);
                Utilities.Instance.PSCReportEvent(LogInfo);
                List<int> selectedImageIndex = new List<int>();
                selectedImageIndex.Add(m_iCurrentPageIndexInScanJob);
               
                if (null != selectedImageIndex && selectedImageIndex.Count > 0)
                {
                    ScanChannel.DeletePage(selectedImageIndex.ToArray());
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to execDelete.ErrorCode:{0}", ex.Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.DELETE);
                    return;
                }), "");
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_DeleteWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Cut

        /// <summary>
        /// Cuts the current page on a background worker without asking for confirmation; the
        /// completion handler commits the edit and re-clamps the current index exactly as Delete
        /// does.
        /// </summary>
        public void Cut()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int iOldPageCount = 0;
            try
            {
                // Besides the enable flags, a cut is refused when only one page is displayed, so
                // the last page cannot be cut away.
                if ((null != ButtonEnabled && false == ButtonEnabled) || (null != IsCutEnabled && false == IsCutEnabled) || (GlobalVariablesModel.m_iDisplaySharpTotalCount == 1))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Page count snapshot taken before the edit mode changes and the worker starts;
                // the completion and fault handlers compare against it.
                iOldPageCount = ScanChannel.GetPageCount();
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.CUT;
                SetEditVisibility();

                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.CUT, true);
                // Same worker and handler-field setup as Delete, here bound to Worker_CutWork.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_CutWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                compHandler = new RunWorkerCompletedEventHandler(
                    (param, param2) =>
                    {
                        if (null != Worker)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        // Commit only if CutPage removed a page, then keep or reset the current
                        // index. Example: cutting the only page beyond index 0 of 2 leaves 1 page,
                        // so index 1 falls back to 0.
                        int iNewPageCount = ScanChannel.GetPageCount();
                        if (iNewPageCount != iOldPageCount)
                        {
                            ScanChannel.DoneEdit();
                        }
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                        {
                            this.SetMultiImageSource(true);
                        }
                        else
                        {
                            m_iCurrentPageIndex = 0;
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            this.SetMultiImageSource(true);
                        }
                        RefreshFilterMode();
                        ResetButtonStatus(false, true);
                    });

                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
                // Logged as soon as the worker is started, before the cut completes.
                LoggerPSC.Default.Info("ScanFullPageViewModel.cs P0E002" + GlobalVariablesModel.m_strJobID + "/" + GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A fault raised on the UI thread is shown directly; if the page count already
                // changed, the edit is committed and the images are redrawn before the buttons are
                // reset.
                LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.CUT);

                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    this.SetMultiImageSource(true);
                }
                ResetButtonStatus(false, true);
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// DoWork handler for Cut: reports a DELETE-kind event with the PAGE_CUT message, cuts the
        /// current page, and marks paste as available.
        /// </summary>
        private void Worker_CutWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                List<int> selectedImageIndex = new List<int>();
                selectedImageIndex.Add(m_iCurrentPageIndexInScanJob);
                EventLogInfo LogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.DELETE, Const.EVENT_LOG_MSG.PAGE_CUT);
                Utilities.Instance.PSCReportEvent(LogInfo);
                if (null != selectedImageIndex && selectedImageIndex.Count > 0)
                {
                    ScanChannel.CutPage(selectedImageIndex.ToArray());
                    // Set only after CutPage returns normally; if it throws, the flag keeps
                    // whatever value an earlier cut or copy left.
                    GlobalVariablesModel.m_bCanPaste = true;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Cut.ErrorCode:{0}", ex.Detail.ErrorCode));
                // The worker thread cannot show UI itself, so the error dialog is invoked on the
                // main window's Dispatcher and the worker waits until it has been shown.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.CUT);
                    return;
                }), "");
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_CutWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Copy

        /// <summary>
        /// Copies the current page on a background worker. A copy does not change the page count,
        /// so no snapshot or DoneEdit is needed; the completion handler only updates paste
        /// availability and re-enables the buttons.
        /// </summary>
        public void Copy()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Null flags count as enabled; only an explicit false on either flag stops the
                // copy.
                if ((null != ButtonEnabled && false == ButtonEnabled) || (null != IsCopyEnabled && false == IsCopyEnabled))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.COPY;
                SetEditVisibility();

                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.COPY, true);
                // Same worker and handler-field setup as Delete and Cut, here bound to
                // Worker_CopyWork.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_CopyWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                compHandler = new RunWorkerCompletedEventHandler(
                    (param, param2) =>
                    {
                        if (null != Worker)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // Mirrors the global paste flag set by the cut or copy worker into the
                        // bindable property; a failed copy leaves the flag at its previous value.
                        IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;
                        ResetButtonStatus(false, true);
                    });

                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The dialog is shown before the fault is logged, and the buttons are reset
                // afterwards so the view leaves the busy state.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.COPY);
                LoggerPSC.Default.Error(string.Format("Failed to Copy.ErrorCode:{0}", ex.Detail.ErrorCode));
                ResetButtonStatus(false, true);
            }
            catch (System.Exception ex)
            {
                // Other exceptions are only logged here.
                LoggerPSC.Default.Error(string.Format("Failed to Copy.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// DoWork handler for Copy: copies the current page by its scan-job index and marks paste
        /// as available. Unlike cut and delete, no event is reported.
        /// </summary>
        private void Worker_CopyWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                List<int> selectedImageIndex = new List<int>();
                selectedImageIndex.Add(m_iCurrentPageIndexInScanJob);

                if (null != selectedImageIndex && selectedImageIndex.Count > 0)
                {
                    ScanChannel.CopyPage(selectedImageIndex.ToArray());
                    // Reached only when CopyPage returns without throwing; the Copy completion
                    // handler then reads this flag into IsPasteEnabled.
                    GlobalVariablesModel.m_bCanPaste = true;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Copy.ErrorCode:{0}", ex.Detail.ErrorCode));
                // The fault dialog is marshalled to the UI thread, and the worker blocks until it
                // returns.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.COPY);
                    return;
                }), "");
            }
            catch (System.Exception ex)
            {
                // Other exceptions are only logged, and m_bCanPaste is left unchanged.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_CopyWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
		#endregion
    }
}
