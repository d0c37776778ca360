/*
 * Handles the thumbnail view's commands for inserting a file next to a chosen thumbnail, printing
 * every listed page, checking or unchecking all thumbnails, and pasting pages into a separator.
 * File insertion and paste both go through ScanChannel and read its page count before changing
 * anything, so the result can be reported or compared afterwards. Select-all and paste each build
 * a fresh BackgroundWorker in the shared Worker field, keeping their handlers in doHandler and
 * compHandler so the completion delegate can detach them. Select-all, clear-all and paste disable
 * buttons with SetButtonStatus first and call ResetButtonStatus on most of their exit paths. Work
 * running off the UI thread reaches thumbnails and dialogs through App.mainWin.Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Model;
using System.ComponentModel;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.View;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// 選択したファイルを画像の前後に挿入する
        /// </summary>
        private void Worker_InsertFileWork(object sender, DoWorkEventArgs e)
        {
            // Runs as a DoWork handler and picks one of three ScanChannel calls. InsertFile places
            // the file at a page index. DocumentAddFile adds it relative to a page and is used
            // where a separator boundary is involved. AddFile appends it after the last page.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            var PageCount = 0;//ファイル挿入前の総ページ数(ファイル挿入後もこのページ数を比較につかう）
            // Compared with the last thumbnail's SeparatorIndex in the tail branches to choose
            // between DocumentAddFile into that group and a plain AddFile append.
            var GroupCount = 0;

            // Stays -1 until a branch picks a position, so a fault raised before that reaches
            // ShowInsertFileErrorMessage with -1.
            var iInsertIndex = -1;
            try
            {
                // The argument is a position in itemViewModel, not a page index. A null argument
                // throws here, and the general catch only logs it.
                var iItem = int.Parse(e.Argument.ToString());

                // Both counts are read before any change, so every later branch and error message
                // sees the state before the insert.
                PageCount = ScanChannel.GetPageCount();
                GroupCount = ScanChannel.GetGroupCount();

                //通常のファイル挿入処理
                if (iItem >= 0 && iItem < itemViewModel.Count - 1)
                {
                    //追加する時は選択した画像＋１からの相対位置を取得
                    iInsertIndex = itemViewModel[iItem + 1].IndexItem;

                    //区切り線が違う時でも前の区切りに追加
                    if (iItem > 0 &&
                        ScanChannel.GetPageInfo(itemViewModel[iItem - 1].IndexItem).SeparatorIndex !=
                        ScanChannel.GetPageInfo(itemViewModel[iItem].IndexItem).SeparatorIndex
                        && itemViewModel[iItem - 1].AdornerVisibleAfter == true
                        )
                    {
                        // Reached when the chosen thumbnail starts a different separator group
                        // from the one before it and that earlier thumbnail shows
                        // AdornerVisibleAfter. The file is then added through the earlier
                        // thumbnail's page instead of being inserted before the chosen one.
                        var fileName = InsertFilePath;
                        var genericRetOperaterView = ScanChannel.DocumentAddFile(itemViewModel[iItem - 1].IndexItem, fileName);

                        // DocumentAddFile reports its outcome through the returned dictionary
                        // rather than by throwing, so the new index and any error must both be
                        // read back from it; the returned DOCUMENT_ADD_INDEX replaces the position computed
                        // from the next thumbnail.
                        iInsertIndex = (int)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_INDEX.ToString()].Object);
                        // Every DocumentAddFile path in this method stores its index in
                        // m_iDocAddFileIndex. The InsertFile and AddFile paths leave it unchanged.
                        m_iDocAddFileIndex = iInsertIndex;
                        // A null DOCUMENT_ADD_ERR_EXCEP entry means the file was added; only a non-null entry
                        // shows the message, and the batch is not rolled back here.
                        PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                        if (null != pPSCProcException)
                        {
                            //2次元バーコード登録メッセージ表示
                            ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                        }
                    }
                    //画像挿入
                    else if (SelectedPageCount > 0 && ScanChannel.GetPageInfo(itemViewModel[iItem].IndexItem).SeparatorIndex !=
                        ScanChannel.GetPageInfo(iInsertIndex).SeparatorIndex)
                    {
                        // With pages selected, if the chosen thumbnail and the next one lie in
                        // different separator groups, the file is added through the chosen
                        // thumbnail's page rather than at the next thumbnail's position.
                        var fileName = InsertFilePath;
                        var genericRetOperaterView = ScanChannel.DocumentAddFile(itemViewModel[iItem].IndexItem, fileName);
                        iInsertIndex = (int)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_INDEX.ToString()].Object);
                        m_iDocAddFileIndex = iInsertIndex;

                        PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                        if (null != pPSCProcException)
                        {
                            //2次元バーコード登録メッセージ表示
                            ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                        }
                    }
                    else
                    {
                        // With nothing selected, the index taken from the next thumbnail is
                        // replaced, so the file goes before the chosen thumbnail. With a selection
                        // it stays and lands after it. Example: rows 0..4 showing pages 0..4 with
                        // iItem 2 insert at page 2 when nothing is selected, or at page 3 when
                        // something is.
                        if (SelectedPageCount <= 0)
                        {
                            iInsertIndex = itemViewModel[iItem].IndexItem;
                        }
                        ScanChannel.InsertFile(iInsertIndex, InsertFilePath);//挿入処理
                    }
                }
                else //最後の項目を選択し、ファイルを挿入しようとするとき
                    if (iItem == itemViewModel.Count - 1)
                    {
                        // On the last thumbnail, with nothing selected and AdornerVisible set, the
                        // file is inserted at that thumbnail's own page.
                        if (SelectedPageCount <= 0 && itemViewModel[iItem].AdornerVisible == true)
                        {
                            iInsertIndex = itemViewModel[iItem].IndexItem;
                            ScanChannel.InsertFile(iInsertIndex, InsertFilePath);//挿入処理
                        }
                        else if (itemViewModel.Count > 1)
                        {
                            //前ページがあるときは、（挿入を前の区切りに挿入）
                            if (SelectedPageCount <= 0 &&
                                (itemViewModel[iItem].AdornerVisibleAfter == true || itemViewModel[iItem - 1].AdornerVisibleAfter == true))
                            {
                                // When the last two thumbnails lie in different separator groups,
                                // the file is added through the second-to-last thumbnail's page.
                                // When they share a group, InsertFile places it at the last
                                // thumbnail's page.
                                if (ScanChannel.GetPageInfo(itemViewModel[iItem].IndexItem).SeparatorIndex !=
                                    ScanChannel.GetPageInfo(itemViewModel[iItem - 1].IndexItem).SeparatorIndex)
                                {
                                    var fileName = InsertFilePath;
                                    var genericRetOperaterView = ScanChannel.DocumentAddFile(itemViewModel[iItem - 1].IndexItem, fileName);

                                    // Unlike the first branch, the recorded index here is the list
                                    // position iItem, not the index returned in the
                                    // DocumentAddFile dictionary.
                                    iInsertIndex = iItem;
                                    m_iDocAddFileIndex = iInsertIndex;

                                    PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                                    if (null != pPSCProcException)
                                    {
                                        //2次元バーコード登録メッセージ表示
                                        ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                                    }
                                }
                                else
                                {
                                    iInsertIndex = itemViewModel[iItem].IndexItem;
                                    ScanChannel.InsertFile(iInsertIndex, InsertFilePath);//挿入処理
                                }
                            }
                            else if (iItem == itemViewModel.Count - 1 &&
                                ScanChannel.GetPageInfo(itemViewModel[iItem].IndexItem).SeparatorIndex < GroupCount)
                            {
                                // The last thumbnail's SeparatorIndex is below GroupCount, so its
                                // page is passed to DocumentAddFile instead of appending the file
                                // to the end.
                                var fileName = InsertFilePath;
                                var genericRetOperaterView = ScanChannel.DocumentAddFile(itemViewModel[iItem].IndexItem, fileName);

                                iInsertIndex = iItem;
                                m_iDocAddFileIndex = iInsertIndex;

                                PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                                if (null != pPSCProcException)
                                {
                                    //2次元バーコード登録メッセージ表示
                                    ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                                }
                            }
                            else
                            {
                                // Appending makes the old page count the index of the first new
                                // page. For example, 12 existing pages give the new page index 12.
                                iInsertIndex = PageCount;
                                ScanChannel.AddFile(InsertFilePath);
                            }
                        }
                        else if (itemViewModel.Count == 1)
                        {
                            // With a single thumbnail, the AdornerVisible case inserts at its
                            // page. Both remaining cases pass the list position iItem, which is 0
                            // here, to DocumentAddFile as the page argument.
                            if (SelectedPageCount <= 0 && itemViewModel[iItem].AdornerVisible == true)
                            {//後ろに挿入する場合
                                iInsertIndex = itemViewModel[iItem].IndexItem;
                                ScanChannel.InsertFile(iInsertIndex, InsertFilePath);//挿入処理
                            }
                            else if (SelectedPageCount <= 0 && itemViewModel[iItem].AdornerVisibleAfter == true)
                            {//前に挿入する場合
                                var fileName = InsertFilePath;
                                var genericRetOperaterView = ScanChannel.DocumentAddFile(iItem, fileName);

                                iInsertIndex = iItem;
                                m_iDocAddFileIndex = iInsertIndex;

                                PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                                if (null != pPSCProcException)
                                {
                                    //2次元バーコード登録メッセージ表示
                                    ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                                }
                            }
                            else
                            {//前に挿入する場合
                                var fileName = InsertFilePath;
                                var genericRetOperaterView = ScanChannel.DocumentAddFile(iItem, fileName);

                                iInsertIndex = iItem;
                                m_iDocAddFileIndex = iInsertIndex;

                                PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                                if (null != pPSCProcException)
                                {
                                    //2次元バーコード登録メッセージ表示
                                    ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                                }
                            }

                        }
                        else
                        {
                            // Reached only with an empty itemViewModel and iItem -1, so the file
                            // is appended.
                            iInsertIndex = PageCount;
                            ScanChannel.AddFile(InsertFilePath);
                        }

                    }
                    else //先頭の項目を選択し、ファイルを挿入しようとするとき
                        if (itemViewModel.Count == 1 && itemViewModel[0].AdornerVisibleAfter == true)
                        {
                            // From here on iItem is not a position in the list. A single thumbnail
                            // showing AdornerVisibleAfter takes the file at page 0.
                            var fileName = InsertFilePath;
                            var genericRetOperaterView = ScanChannel.DocumentAddFile(0, fileName);

                            iInsertIndex = 0;
                            m_iDocAddFileIndex = iInsertIndex;

                            PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                            if (null != pPSCProcException)
                            {
                                //2次元バーコード登録メッセージ表示
                                ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                            }
                        }
                        else
                            if (itemViewModel[itemViewModel.Count - 1].AdornerVisibleAfter == true &&
                                ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex < GroupCount)
                            {
                                // If the last thumbnail shows AdornerVisibleAfter and its group
                                // index is below GroupCount, the file is added through that
                                // thumbnail's page, and the recorded index is that page rather
                                // than a list position.
                                var fileName = InsertFilePath;
                                var genericRetOperaterView = ScanChannel.DocumentAddFile(itemViewModel[itemViewModel.Count - 1].IndexItem, fileName);

                                iInsertIndex = itemViewModel[itemViewModel.Count - 1].IndexItem;
                                m_iDocAddFileIndex = iInsertIndex;

                                PSCProcException pPSCProcException = (PSCProcException)(genericRetOperaterView[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_ADD_ERR_EXCEP.ToString()].Object);
                                if (null != pPSCProcException)
                                {
                                    //2次元バーコード登録メッセージ表示
                                    ShowInsertFileErrorMessage(pPSCProcException, iInsertIndex, PageCount);
                                }
                            }
                            else
                            {
                                iInsertIndex = PageCount;
                                ScanChannel.AddFile(InsertFilePath);
                            }
            }
            catch (FaultException<PSCProcException> fe)
            {
                // A fault from any ScanChannel call above is reported with whatever iInsertIndex
                // held at that moment. Other exceptions are only logged, so no dialog appears for
                // them.
                ShowInsertFileErrorMessage(fe.Detail, iInsertIndex, PageCount);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_InsertFileWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 2次元バーコード登録時のエラーメッセージを表示する
        /// </summary>
        /// <param name="detailError">PSCProcException</param>
        /// <param name="iInsertFileIndex">挿入したページインデックス</param>
        /// <param name="iOldPageCount">挿入する前のページ数</param>
        private void ShowInsertFileErrorMessage(PSCProcException detailError, int iInsertFileIndex, int iOldPageCount)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Codes 10031 and 10054 show the two-dimensional barcode registration message.
                // Every other code is logged and handed to ShowScanErrorMessage as an
                // IMAGE_INSERT_FILE failure.
                if (detailError.ErrorCode == 10031 ||
                         detailError.ErrorCode == 10054)
                {
                    //登録に失敗したらメッセージを表示
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.Msg2DBarcodeUnreg, MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo, null);
                    }), "");
                }
                else
                {
                    LoggerPSC.Default.Error(String.Format("Failed to execPageInsert.ErrorCode:{0}", detailError.ErrorCode));
                    // Both dialogs are marshalled to the main window's dispatcher because this
                    // method is also called from the insert worker thread; Invoke blocks the
                    // worker until the dialog code has run.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                    {
                        Utilities.Instance.ShowScanErrorMessage(detailError, CommonFunc.PROCESS_TYPE.IMAGE_INSERT_FILE, false);
                    }), "");
                }
            }
            catch (Exception ex)
            {
                // A failure while showing either dialog is logged under the insert worker's name,
                // not this method's.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_InsertFileWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sends every thumbnail currently listed to the printer in list order, whether or not it
        /// is checked.
        /// </summary>
        private void Print()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // With no thumbnails it returns before the file mode, visibility or button
                // animations change.
                if (itemViewModel == null || itemViewModel.Count <= 0)
                {
                    return;
                }
                // The global file mode is set to PRINT before SetFileVisibility and the storyboard
                // reset run.
                GlobalVariablesModel.m_FileMode = FILE_MODE.PRINT;
                SetFileVisibility();
                //各プロセスのボタンアニメーションを初期化
                SetStoryboardUnchecked((CommonFunc.PROCESS_TYPE)(-1));
                // The cast yields null if the main window is not a MainWindow. The call on the
                // next line then throws, and the catch below only logs it.
                var mainWindow = Application.Current.MainWindow as MainWindow;
                mainWindow.resetFlag();
                var name = Utilities.GetPrintDocumentName();
                // Page indexes come from each thumbnail's IndexItem, so the print order follows
                // the thumbnail list, not the page numbering.
                List<int> lstPrintPage = new List<int>();
                foreach (ScanThumbnailItemViewModel itemView in itemViewModel)
                {
                    lstPrintPage.Add(itemView.IndexItem);
                }
                Utilities.PrintDocument(1, lstPrintPage, name);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Print failed", ex.Message));
            }
            finally
            {
                // The closing debug line sits in finally, so it is also written after the early
                // return.
                LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Checks every thumbnail on a background worker. Then, back on the UI thread, it resets
        /// the shift-selection anchor and the focused item to 0 and recounts the checked documents.
        /// </summary>
        public void SelectAll()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Skipped while the separator window is open, while buttons are disabled, or when
                // SelectedPageCount already equals PageNum.
                if (IsSeparatorWinVisible == true || ButtonEnabled == false || SelectedPageCount == PageNum)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Buttons are disabled before the worker exists. compHandler or the catch below
                // re-enables them.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.THUMBNAIL_SELECT_ALL);
                try
                {
                    // The new worker replaces the one in the shared Worker field. The handlers are
                    // kept in fields so compHandler can detach exactly these delegates.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_SelectAllWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    compHandler = delegate
                    {
                        // RunWorkerCompleted is raised through the synchronization context
                        // captured by RunWorkerAsync, so when started from the UI thread these
                        // updates run there.
                        shiftSelectFirstIndex = 0;
                        m_iScanItemFocusedIndex = 0;
                        //選択結果に応じてシーケンス画像プレビューを設定
                        CountCheckedDocuments(3, false);

                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            // Removing chgHandler is harmless even though it was never attached,
                            // because removing a delegate that is not subscribed does nothing.
                            Worker.ProgressChanged -= chgHandler;
                        }
                        ResetButtonStatus(false, true);
                    };
                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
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
                catch (Exception ex)
                {
                    ResetButtonStatus(false, true);
                    LoggerPSC.Default.Error(String.Format("Failed to CheckAll.ErrorCode:{0}", ex.Message));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SelectAll.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        private void Worker_SelectAllWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. Each unchecked item is flipped on the UI thread through a
            // synchronous Invoke, so the loop waits for each change, and items already checked
            // cost no dispatch.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                foreach (var viewModel in itemViewModel)
                {
                    if (viewModel.isChecked == false)
                    {
                        App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                        {
                            viewModel.isChecked = true;
                        }), "");
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CheckAll.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void ClearAll()
        {
            // Unlike SelectAll, this unchecks items directly on the calling thread and has no
            // separator-window guard.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // A SelectedPageCount of 0 means nothing is checked, so there is nothing to clear.
                if (ButtonEnabled == false || SelectedPageCount == 0)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                SetButtonStatus(CommonFunc.PROCESS_TYPE.THUMBNAIL_CLEAR_ALL);
                foreach (var viewModel in itemViewModel)
                {
                    if (viewModel.isChecked == true)
                    {
                        viewModel.isChecked = false;
                    }
                }

                // The recount runs after the loop, so it sees the cleared state. SelectAll and
                // paste make the same call with a different first argument.
                CountCheckedDocuments(2, false);
                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Buttons are re-enabled on failure as well, since SetButtonStatus may already
                // have disabled them.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to CheckAll.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        //ページの貼り付け処理
        public void PasteToSeparator(int iInsertSepIndex)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // If the first GetPageCount raises the fault, this stays 0 and the fault handler
            // compares the current count against 0.
            var iOldPageCount = 0;
            try
            {
                // Counted before the worker runs, so completion can tell whether the paste added
                // pages.
                iOldPageCount = ScanChannel.GetPageCount();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.THUMBNAIL_PAGE_PASTE);

                Worker = new BackgroundWorker();
                // The paste itself runs in WorkSpaceInstance's handler on the worker thread. This
                // class only reacts once it completes.
                doHandler = new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_PasteToSeparatorWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = delegate
                {

                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //貼り付け前のページ数と貼り付け後のページ数を比較する
                    int iNowPageCount = ScanChannel.GetPageCount();

                    // A changed count means pages were added. An unchanged one only refreshes the
                    // checked-document count and the buttons.
                    if (iNowPageCount != iOldPageCount)
                    {
                        //差分のページインデックスを取得
                        List<int> lstPasteAfterPageIndex = new List<int>();
                        // Example: 10 pages before and 13 after give iDiffCount 3, so the loop
                        // reads the page info at positions 0, 1 and 2.
                        int iDiffCount = iNowPageCount - iOldPageCount;

                        for (int i = 0; i < iDiffCount; i++)
                        {
                            PageInfo pageInfo = ScanChannel.GetPageInfo(i);

                            // Only pages marked Filtered with exactly one stream are collected, by
                            // their PageIndex. A null page info is skipped.
                            if (pageInfo != null && pageInfo.Filtered == true && pageInfo.StreamCount == 1)
                            {
                                lstPasteAfterPageIndex.Add(pageInfo.PageIndex);
                            }

                        }

                        //差分のページインデックスをもとに挿入位置へ移動に渡してサムネイル更新（画像移動は空更新モードで処理）
                        if (lstPasteAfterPageIndex.Count > 0)
                        {
                            //↓完了後の再描画処理
                            MoveImage(iInsertSepIndex - 1, lstPasteAfterPageIndex, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                        }
                        else
                        {
                            // With no qualifying pages, the edit is committed and the thumbnails
                            // are rebuilt before SelectNewImage runs, so selection happens on the
                            // rebuilt list.
                            ScanChannel.DoneEdit();

                            SetScanViewModel();

                            //ページ位置の復帰
                            SelectNewImage(pasteIndex, iDiffCount);
                            // ScrollView is queued with BeginInvoke at Input priority, so it runs
                            // after the current dispatcher work, including this handler, has
                            // finished.
                            if (view != null)
                            {
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                {
                                    view.ScrollView();
                                }));
                            }

                            ResetButtonStatus(false, true);
                        }
                    }
                    else
                    {
                        //選択結果に応じてシーケンス画像プレビューを設定
                        CountCheckedDocuments(1, false);

                        ResetButtonStatus(false, true);
                    }
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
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
            catch (FaultException<PSCProcException> fe)
            {
                // Only calls made on this thread before the worker starts can land here. An
                // exception inside the paste worker is passed to RunWorkerCompleted instead.
                LoggerPSC.Default.Error(String.Format("Failed to PasteToSep.ErrorCode:{0}", fe.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.THUMBNAIL_PAGE_PASTE, false);

                // After the error dialog, the same page-count comparison as in compHandler runs,
                // so any pages that were added are still moved or shown.
                var iNowPageCount = ScanChannel.GetPageCount();

                if (iNowPageCount != iOldPageCount)
                {
                    //差分のページインデックスを取得
                    List<int> lstPasteAfterPageIndex = new List<int>();
                    int iDiffCount = iNowPageCount - iOldPageCount;

                    for (int i = 0; i < iDiffCount; i++)
                    {
                        PageInfo pageInfo = ScanChannel.GetPageInfo(i);

                        if (pageInfo != null && pageInfo.Filtered == true && pageInfo.StreamCount == 1)
                        {
                            lstPasteAfterPageIndex.Add(pageInfo.PageIndex);
                        }

                    }

                    //差分のページインデックスをもとに挿入位置へ移動に渡してサムネイル更新（画像移動は空更新モードで処理）
                    if (lstPasteAfterPageIndex.Count > 0)
                    {
                        //↓完了後の再描画処理
                        MoveImage(iInsertSepIndex - 1, lstPasteAfterPageIndex, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                    }
                    else
                    {
                        ScanChannel.DoneEdit();

                        SetScanViewModel();

                        //ページ位置の復帰
                        SelectNewImage(pasteIndex, iDiffCount);
                        if (view != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                            {
                                view.ScrollView();
                            }));
                        }

                        ResetButtonStatus(false, true);
                    }
                }    
                else
                {
                    //選択結果に応じてシーケンス画像プレビューを設定
                    CountCheckedDocuments(1, false);
                    ResetButtonStatus(false, true);
                }
            }
            catch (Exception e)
            {
                // Other exceptions, including one raised while building or starting the worker,
                // are only logged.
                LoggerPSC.Default.Error(String.Format("Failed to PasteToSeparator.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
