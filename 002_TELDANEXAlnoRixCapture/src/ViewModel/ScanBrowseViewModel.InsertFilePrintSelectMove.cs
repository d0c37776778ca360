/*
 * Handles file insertion, printing, select-all and clear-all of thumbnails, pasting images onto a
 * separator, and moving images in the scan browse view, with ScanChannel as the service for page
 * data. The longer operations share one pattern. Each records the page count, puts the buttons
 * into a busy state with SetButtonStatus and runs its work on a new BackgroundWorker held in the
 * shared Worker, doHandler and compHandler fields. Its completion handler detaches those handlers,
 * rebuilds or recounts the thumbnails and calls ResetButtonStatus. Starting a new operation
 * replaces the worker and handlers of the previous one, and PasteToSeparator can pass its result
 * on to MoveImage, whose completion then restores the buttons.
 */
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using TELDANEX.AlnoRix.Capture;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.View;
    /// <summary>
    /// Class ScanBrowseViewModel.
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Worker_s the insert file work.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Worker_InsertFileWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread with e.Argument holding a thumbnail position, not a page
            // index. Each branch maps that position to a page index through IndexItem, then
            // chooses InsertFile to put the file between pages, DocumentAddFile to start a new
            // document, or AddFile to append at the end. Document additions also store the chosen
            // index in the m_iDocAddFileIndex field.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Both keep these defaults if an exception is raised before they are set, and the
            // fault handler passes them on as they stand.
            int iOldPageCount = 0;
            int iInsertIndex = -1;
            try
            {
                // A non-numeric or null argument throws here and ends in the general catch, which
                // only logs it.
                int iItemIndex = int.Parse(e.Argument.ToString());
                iOldPageCount = ScanChannel.GetPageCount();
                // Holds the group count from the service. The last-page branches compare a page's
                // SeparatorIndex against it to decide between adding a document and plainly
                // appending.
                int iMaxPageNum = ScanChannel.GetGroupCount();

                // The position is inside the list but not the last thumbnail, so a following
                // thumbnail exists. Example: with IndexItem values 4, 5 and 6 and position 1,
                // iInsertIndex first becomes 6, the page after the target.
                if (iItemIndex >= 0 && iItemIndex < itemViewModel.Count - 1)
                {
                    iInsertIndex = itemViewModel[iItemIndex + 1].IndexItem;

                    // The target starts a new separator group when its SeparatorIndex differs from
                    // the previous thumbnail's. If the previous thumbnail also shows its
                    // after-adorner, the file becomes a new document placed after the previous
                    // page.
                    if (iItemIndex > 0
                        && ScanChannel.GetPageInfo(itemViewModel[iItemIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex
                        && itemViewModel[iItemIndex - 1].AdornerVisibleAfter)
                    {
                        Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(itemViewModel[iItemIndex - 1].IndexItem, InsertFilePath);

                        // The page index of the new document comes back from the service under
                        // DOCUMENT_ADD_INDEX rather than from the thumbnail list.
                        iInsertIndex = (int)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_INDEX.ToString()].Object;
                        m_iDocAddFileIndex = iInsertIndex;
                        // A failure inside DocumentAddFile comes back in the result dictionary
                        // instead of as a fault, so it is checked and reported here.
                        PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                        if (detailError != null)
                        {
                            ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                        }
                    }
                    else if (SelectedPageCount > 0
                        && ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(iInsertIndex).SeparatorIndex)
                    {
                        // With pages selected and the target being the last page of its separator
                        // group, a new document is added after the target page. The target is the
                        // last of its group when the next page's SeparatorIndex differs.
                        Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(itemViewModel[iItemIndex].IndexItem, InsertFilePath);
                        iInsertIndex = (int)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_INDEX.ToString()].Object;
                        m_iDocAddFileIndex = iInsertIndex;
                        PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                        if (detailError != null)
                        {
                            ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                        }
                    }
                    else
                    {
                        // Same group. With no selection the file goes before the target page,
                        // index 5 in the example. With a selection it keeps index 6 and goes after
                        // the target.
                        if (SelectedPageCount <= 0) iInsertIndex = itemViewModel[iItemIndex].IndexItem;
                        ScanChannel.InsertFile(iInsertIndex, InsertFilePath);
                    }
                }
                else if (iItemIndex >= 0 && iItemIndex == itemViewModel.Count - 1)
                {
                    // Last thumbnail. With no selection and the before-adorner showing, the file
                    // goes in front of the last page.
                    if (SelectedPageCount <= 0
                        && itemViewModel[iItemIndex].AdornerVisible)
                    {
                        iInsertIndex = itemViewModel[iItemIndex].IndexItem;
                        ScanChannel.InsertFile(iInsertIndex, InsertFilePath);
                    }
                    else
                        if (itemViewModel.Count > 1)
                        {
                            // Here either the last or the second-last thumbnail shows an
                            // after-adorner. Whether their separator groups differ decides between
                            // a new document after the second-last page and an insert before the
                            // last page.
                            if (SelectedPageCount <= 0 &&
                                (itemViewModel[iItemIndex].AdornerVisibleAfter || itemViewModel[iItemIndex - 1].AdornerVisibleAfter))
                            {
                                if (ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iItemIndex - 1].IndexItem).SeparatorIndex)
                                {
                                    Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(itemViewModel[iItemIndex - 1].IndexItem, InsertFilePath);
                                    // In this branch the recorded index is the thumbnail position,
                                    // not a value returned by the service.
                                    iInsertIndex = iItemIndex;
                                    m_iDocAddFileIndex = iInsertIndex;
                                    PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                                    if (detailError != null)
                                    {
                                        ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                                    }
                                }
                                else
                                {
                                    iInsertIndex = itemViewModel[iItemIndex].IndexItem;
                                    ScanChannel.InsertFile(iInsertIndex, InsertFilePath);
                                }
                            }
                            else if (iItemIndex == itemViewModel.Count - 1 && ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex < iMaxPageNum)
                            {
                                // A SeparatorIndex below the group count lets the file be added as
                                // a document after the last page; otherwise it is appended.
                                // Example: with group count 3, SeparatorIndex 2 adds a document
                                // and SeparatorIndex 3 appends.
                                Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(itemViewModel[iItemIndex].IndexItem, InsertFilePath);
                                iInsertIndex = iItemIndex;
                                m_iDocAddFileIndex = iInsertIndex;
                                PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                                if (detailError != null)
                                {
                                    ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                                }
                            }
                            else
                            {
                                // Appending places the first new page at the old page count, e.g.
                                // position 12 when 12 pages existed.
                                iInsertIndex = iOldPageCount;
                                ScanChannel.AddFile(InsertFilePath);
                            }
                        }
                        else if (itemViewModel.Count == 1)
                        {
                            // Single thumbnail at position 0. The before-adorner inserts in front
                            // of it, and every other case adds a document using position 0
                            // directly as the page index.
                            if (SelectedPageCount <= 0 && itemViewModel[iItemIndex].AdornerVisible)
                            {
                                iInsertIndex = itemViewModel[iItemIndex].IndexItem;
                                ScanChannel.InsertFile(iInsertIndex, InsertFilePath);
                            }
                            else if (SelectedPageCount <= 0 && itemViewModel[iItemIndex].AdornerVisibleAfter)
                            {
                                Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(iItemIndex, InsertFilePath);
                                iInsertIndex = iItemIndex;
                                m_iDocAddFileIndex = iInsertIndex;
                                PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                                if (detailError != null)
                                {
                                    ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                                }
                            }
                            else
                            {
                                Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(iItemIndex, InsertFilePath);
                                iInsertIndex = iItemIndex;
                                m_iDocAddFileIndex = iInsertIndex;
                                PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                                if (detailError != null)
                                {
                                    ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                                }
                            }
                        }
                        else
                        {
                            iInsertIndex = iOldPageCount;
                            ScanChannel.AddFile(InsertFilePath);
                        }
                }
                else if (itemViewModel.Count == 1 && itemViewModel[0].AdornerVisibleAfter)
                {
                    // The position is outside the list, either negative or past the end. If there
                    // is a single thumbnail showing its after-adorner, a new document goes after
                    // page 0.
                    Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(0, InsertFilePath);
                    iInsertIndex = 0;
                    m_iDocAddFileIndex = iInsertIndex;
                    PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                    if (detailError != null)
                    {
                        ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                    }
                }
                else if (itemViewModel.Count > 0 && itemViewModel[itemViewModel.Count - 1].AdornerVisibleAfter && ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex < iMaxPageNum)
                {
                    // Otherwise, a document is added after the last page if the last thumbnail
                    // shows its after-adorner and its SeparatorIndex is below the group count; if
                    // neither earlier case fits, the file is appended.
                    Dictionary<string, GenericData> ret = ScanChannel.DocumentAddFile(itemViewModel[itemViewModel.Count - 1].IndexItem, InsertFilePath);
                    iInsertIndex = itemViewModel[itemViewModel.Count - 1].IndexItem;
                    m_iDocAddFileIndex = iInsertIndex;
                    PSCProcException detailError = (PSCProcException)ret[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object;
                    if (detailError != null)
                    {
                        ShowInsertFileErrorMessage(detailError, iInsertIndex, iOldPageCount);
                    }
                }
                else
                {
                    iInsertIndex = iOldPageCount;
                    ScanChannel.AddFile(InsertFilePath);
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Faults thrown by the service calls above are reported the same way as errors
                // returned in a result dictionary.
                ShowInsertFileErrorMessage(ex.Detail, iInsertIndex, iOldPageCount);
            }
            catch (Exception ex)
            {
                // Any other exception, including a bad argument, is only logged.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_InsertFileWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Shows the insert file error message.
        /// </summary>
        /// <param name="detailError">The detail error.</param>
        /// <param name="iInsertFileIndex">Index of the i insert file.</param>
        /// <param name="iOldPageCount">The i old page count.</param>
        private void ShowInsertFileErrorMessage(PSCProcException detailError, int iInsertFileIndex, int iOldPageCount)
        {
            // Two specific error codes show the message box from the Msg2DBarcodeUnreg resource.
            // Every other code is logged and passed to ShowScanErrorMessage as a page-insert
            // error.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (detailError.ErrorCode == 10031 || detailError.ErrorCode == 10054)
                {
                    Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                }
                else
                {
                    LoggerPSC.Default.Error(string.Format("Failed to execPageInsert.ErrorCode:{0}", detailError.ErrorCode));
                    // Dispatcher.Invoke blocks the calling worker thread until the UI thread has
                    // run ShowScanErrorMessage.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background,
                        new Action<string>((string s) => { Utilities.Instance.ShowScanErrorMessage(detailError, CommonFunc.PROCESS_TYPE.PAGE_INSERT, false); }), "");
                }
            }
            catch (Exception ex)
            {
                // Errors raised while reporting are only logged, so they do not escape into the
                // worker.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_InsertFileWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Print.
        /// </summary>
        private void Print()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // There is nothing to print when the list is null or empty, and the finally block
                // still writes the End log.
                if (itemViewModel == null || itemViewModel.Count <= 0) return;
                GlobalVariablesModel.m_FileMode = Const.FILE_MODE.PRINT;
                SetFileVisibility();               // The mouse can not be operated during printing

                // Any active edit function is released before printing starts.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.RELEASE_ALL_EDIT_FUNCTIONS);

                // The cast expects Application.Current.MainWindow to be a MainWindow; any
                // exception from here on is logged by the catch below.
                MainWindow window = Application.Current.MainWindow as MainWindow;
                window.resetFlag();

                String PrintDocumentName = Utilities.GetPrintDocumentName();

                List<int> iGroupIndexes = new List<int>();

                // Every thumbnail's page index is collected in display order, so all shown pages
                // are printed, not only the selected ones.
                foreach (ScanBrowseItemViewModel item in this.itemViewModel)
                {
                    iGroupIndexes.Add(item.IndexItem);
                }

                Utilities.PrintDocument(1, iGroupIndexes, PrintDocumentName);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Print failed:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Selected all thumbnails.
        /// </summary>
        public void SelectAll()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Select-all is ignored in these cases: the separator window or event block list
                // is visible, buttons are explicitly disabled, or every page is already selected.
                // A null ButtonEnabled does not block it.
                if (this.IsSeparatorWinVisible
                    || (this.ButtonEnabled.HasValue && !this.ButtonEnabled.Value)
                    || this.SelectedPageCount == this.PageNum || this.EventBlockListVisibility)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // Buttons enter the select-all state first; the completion handler and the outer
                // catch restore them with ResetButtonStatus.
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.SELECT_ALL);

                // Execution in the thread
                Worker = new BackgroundWorker();
                // The worker and handler fields are shared with the other operations in this
                // class, so these assignments replace whatever they held before.
                doHandler = new DoWorkEventHandler(Worker_SelectAllWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // Runs when the worker ends. It sets shiftSelectFirstIndex and
                // m_iScanItemFocusedIndex back to 0, refreshes the checked count and detaches the
                // handlers before restoring the buttons.
                compHandler = (param0, param1) =>
                {
                    this.shiftSelectFirstIndex = 0;
                    this.m_iScanItemFocusedIndex = 0;
                    this.CountCheckedDocuments(3, false);
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    this.ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                // A freshly created worker is not busy, so this check passes here; a start failure
                // is only logged.
                if (Worker.IsBusy != true)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                this.ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to CheckAll.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Works the select all.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Worker_SelectAllWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Runs on the worker thread. Each explicitly unchecked item is set to checked
                // through a blocking Dispatcher.Invoke, so the property change happens on the UI
                // thread, and items whose isChecked is null are left as they are.
                foreach (ScanBrowseItemViewModel viewModel in this.itemViewModel)
                {
                    if (viewModel.isChecked.HasValue && !viewModel.isChecked.Value)
                    {
                        App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background,
                                new Action<string>((string s) => {viewModel.isChecked= true;  }), "");
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckAll.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Clear all thumbnails' selected status.
        /// </summary>
        public void ClearAll()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // There is nothing to do when buttons are explicitly disabled or no page is
                // selected.
                if ((this.ButtonEnabled.HasValue && !this.ButtonEnabled.Value)
                    || this.SelectedPageCount == 0)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.DESELECT_ALL);
                // Unlike select-all, this loop runs directly on the calling thread. Only items
                // currently checked are set to false, and null ones are skipped.
                foreach (ScanBrowseItemViewModel viewModel in this.itemViewModel)
                {
                    if (viewModel.isChecked != null && viewModel.isChecked.Value)
                    {
                        viewModel.isChecked = false;
                    }
                }
                // The count is refreshed once after the loop, not per item.
                this.CountCheckedDocuments(2, false);
                this.ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                this.ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to CheckAll.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Paste Document image to SEP.
        /// </summary>
        /// <param name="iInsertSepIndex">inserted sep index</param>
        public void PasteToSeparator(int iInsertSepIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int iOldPageCount = 0;
            try
            {
                // The page count before pasting is the baseline. The completion handler and the
                // fault handler compare against it to tell whether any page was added.
                iOldPageCount = ScanChannel.GetPageCount();
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.PASTE_IMAGE);

                // Execution in the thread
                Worker = new BackgroundWorker();
                // The paste itself is done by the DoWork handler on the WorkSpaceInstance
                // singleton, not by this class.
                doHandler = new DoWorkEventHandler(Util.WorkSpaceInstance.Instance.Worker_PasteToSeparatorWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                compHandler = (param0, param1) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // Runs when the worker ends, and a changed page count means pages were pasted.
                    // Example: 10 pages before and 13 after give count 3, so page positions 0, 1
                    // and 2 are examined.
                    int iNewPageCount = ScanChannel.GetPageCount();

                    if (iNewPageCount != iOldPageCount)
                    {
                        List<int> iDiffList = new List<int>();

                        int count = iNewPageCount - iOldPageCount;
                        for (int i = 0; i < count; i++)
                        {
                            PageInfo pageInfo = ScanChannel.GetPageInfo(i);
                            // Pages that are filtered and carry exactly one stream are collected
                            // by PageIndex so they can be moved.
                            if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == 1)
                            {
                                iDiffList.Add(pageInfo.PageIndex);
                            }
                        }

                        if (iDiffList.Count > 0)
                        {
                            // Those pages are moved into the group before the separator position.
                            // MoveImage then sets up its own worker and restores the buttons in
                            // its completion, which is why this handler returns without calling
                            // ResetButtonStatus.
                            MoveImage(iInsertSepIndex - 1, iDiffList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                            return;
                        }

                        // When no page needs moving, the edit is committed, the thumbnails are
                        // rebuilt, and the added pages starting at pasteIndex are selected.
                        ScanChannel.DoneEdit();
                        SetScanViewModel();

                        SelectNewImage(pasteIndex, iNewPageCount - iOldPageCount);

                        if (this.view != null)
                        {
                            // Scrolling is queued with BeginInvoke at Input priority, so this
                            // handler does not wait for it.
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                                new Action(() => { this.view.ScrollView(); }));
                        }

                        this.ResetButtonStatus(false, true);
                    }
                    else
                    {
                        // No page was added, so only the checked count is refreshed before the
                        // buttons are restored.
                        this.CountCheckedDocuments(1, false);
                        this.ResetButtonStatus(false, true);
                        return;
                    }
                };
                Worker.RunWorkerCompleted += compHandler;

                if (Worker.IsBusy != true)
                {
                    try
                    {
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
                // A fault raised before the worker starts, for example by GetPageCount or
                // SetButtonStatus, is shown here. The same recovery as in the completion handler
                // follows, because the page count is checked again to see whether pages changed.
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSep.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PASTE_IMAGE, false);
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    List<int> iDiffList = new List<int>();

                    int count = iNewPageCount - iOldPageCount;
                    for (int i = 0; i < count; i++)
                    {
                        PageInfo pageInfo = ScanChannel.GetPageInfo(i);
                        if (pageInfo != null && pageInfo.Filtered && pageInfo.StreamCount == 1)
                        {
                            iDiffList.Add(pageInfo.PageIndex);
                        }
                    }

                    if (iDiffList.Count > 0)
                    {
                        MoveImage(iInsertSepIndex - 1, iDiffList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                    }
                    else
                    {
                        ScanChannel.DoneEdit();
                        SetScanViewModel();

                        SelectNewImage(pasteIndex, iNewPageCount - iOldPageCount);

                        if (this.view != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                                new Action(() => { this.view.ScrollView(); }));
                        }

                        this.ResetButtonStatus(false, true);
                    }
                }
                else
                {
                    this.CountCheckedDocuments(1, false);
                    this.ResetButtonStatus(false, true);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSeparator.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Moves the image.
        /// </summary> 
        public void MoveImage(int iInsertIndex, List<int> dragIndexList, DocumentTypeBean.SEP_INSERT_MODE sepInsertMode, bool isPasteToSep)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int iOldPageCount = 0;
            // The target index and the list of page indexes to move are stored in moveImageIndex
            // and moveImageIndexList before the worker is created. The insert mode travels as the
            // worker argument instead.
            moveImageIndex = 0;
            moveImageIndex = iInsertIndex;
            moveImageIndexList = dragIndexList;
            try
            {
                iOldPageCount = ScanChannel.GetPageCount();
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.MOVE_IMAGE);

                // Execution in the thread
                Worker = new BackgroundWorker();
                // Worker_MoveImageWork performs the move. The completion handler below reads the
                // fields isMovedImageDone, preMoveImageCount and allMovedImageCount.
                doHandler = new DoWorkEventHandler(Worker_MoveImageWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                compHandler = (param0, param1) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // isMovedImageDone decides between rebuilding the thumbnails and only
                    // recounting the checked items.
                    if (isMovedImageDone)
                    {
                        SetScanViewModel();

                        // In group mode the selection starts at iInsertIndex minus
                        // preMoveImageCount and covers allMovedImageCount images. Example: insert
                        // index 8, preMoveImageCount 3 and allMovedImageCount 5 select five images
                        // starting at 5.
                        if (sepInsertMode == DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP)
                        {
                            // move image after a group(not last image) separator 
                            int selectedIndex = iInsertIndex - preMoveImageCount;

                            SelectNewImage(selectedIndex, allMovedImageCount);
                        }
                        else
                        {
                            // Other modes select by the dragged indexes, and a null or empty list
                            // selects nothing new.
                            if (dragIndexList != null && dragIndexList.Count > 0)
                            {
                                SelectNewImageAfterGroupDrop(iInsertIndex, dragIndexList);
                            }
                        }

                        if (this.view != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                                new Action(() => { this.view.ScrollView(); }));
                        }
                    }
                    else
                    {
                        this.CountCheckedDocuments(1, false);
                    }

                    // The flag and counters are cleared after every completed move, so the next
                    // call starts from zero.
                    isMovedImageDone = false;
                    preMoveImageCount = 0;
                    allMovedImageCount = 0;

                    this.ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                if (Worker.IsBusy != true)
                {
                    try
                    {
                        // sepInsertMode reaches Worker_MoveImageWork as e.Argument.
                        Worker.RunWorkerAsync(sepInsertMode);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A fault raised before the worker starts is reported with a paste message box
                // when the call came from PasteToSeparator. Otherwise it is reported as a
                // move-image scan error.
                LoggerPSC.Default.Error(string.Format("Failed to Move Image.ErrorCode:{0}", ex.Detail.ErrorCode));

                if (isPasteToSep)
                {
                    // paste to sep error
                    Utilities.Instance.PSCMessageBox(Strings.MsgFailedToPasteImage, Const.MESSAGE_TYPE.ERROR,
                           MessageBoxButton.YesNo, null);

                }
                else
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MOVE_IMAGE, false);
                }

                // If the page count changed anyway, the edit is committed and the view rebuilt,
                // using the same selection arithmetic as group mode. The counters are then cleared
                // and the buttons restored.
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();

                    SetScanViewModel();

                    int selectedIndex = iInsertIndex - preMoveImageCount;
                    SelectNewImage(selectedIndex, allMovedImageCount);

                    if (this.view != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                            new Action(() => { this.view.ScrollView(); }));
                    }
                }
                else
                {
                    this.CountCheckedDocuments(1, false);
                }
                preMoveImageCount = 0;
                allMovedImageCount = 0;
                this.ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged.
                LoggerPSC.Default.Error(string.Format("Failed to MoveImage.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
