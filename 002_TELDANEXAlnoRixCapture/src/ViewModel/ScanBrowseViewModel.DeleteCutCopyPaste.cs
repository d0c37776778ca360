/*
 * Implements the delete, cut, copy and paste page commands of the scan browse screen. Each public
 * command first checks a set of guard flags. It then stores its edit mode in GlobalVariablesModel,
 * disables the buttons and runs the page operation on a BackgroundWorker. The DoWork method turns
 * the selected items into page indexes and calls the scan channel. The completion handler unhooks
 * the handlers, calls DoneEdit when the page count changed, refreshes the view model and
 * re-enables the buttons. The Worker, doHandler, compHandler and chgHandler fields are shared by
 * all four commands, and each new command overwrites them.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// スキャンブラウズビューモデルクラス
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region コマンドメソッド
        /// <summary>
        /// ページを削除
        /// </summary>
        public void Delete()
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());

            // スキャンページ数の取得
            int iOldPageCount = 0;
            // iOldPageCount is declared outside the try so the FaultException handler can compare
            // against it. If the fault comes before the count is read, it is still 0, so any
            // non-empty document counts as changed there.
            try
            {
                // Returns before anything is changed when the separator window is open, buttons
                // are disabled, delete is not enabled or the event block list is showing. This
                // keeps a rejected request from touching the global edit mode.
                if (IsSeparatorWinVisible || ButtonEnabled == false || IsDeleteEnabled == false || EventBlockListVisibility)
                {
                    LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                    return;
                }
                //モードを削除モードに変更する
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.DELETE;

                // Called only after m_EditMode has been set, so it runs with the DELETE mode
                // already stored.
                SetEditVisibility();

                // Page count before any edit. The completion handler and the fault handler both
                // compare against it to decide whether DoneEdit and a view refresh are needed.
                iOldPageCount = ScanChannel.GetPageCount();

                // ボタン抑止設定
                SetButtonStatus(CommonFunc.PROCESS_TYPE.DELETE);

                #region 独自CachedPool対応
                // resetFlag
                MainWindow mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
                // Called for every delete that passes the guard, before the selection size is
                // checked and before the user is asked anything.
                mainWindow.resetFlag();
                #endregion

                // If every displayed page is selected (for example 5 of 5), the whole document
                // goes through the delete-all path instead of the worker.
                int pageCount = WorkSpaceInstance.Instance.GetDisplaySharpTotalPageCount();
                if (this.SelectedPageCount == pageCount)
                {
                    // Buttons are re-enabled before the question, so they are back in their normal
                    // state whether the answer is Yes or No.
                    ResetButtonStatus(false, true);
                    MessageBoxResult result = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgDeleteAllImage, MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    // On Yes, the event log entry, the page release, the job-deletion check and
                    // the navigation all run synchronously on this thread. The result of
                    // IsNeedToDeleteJob is passed on to the navigation call.
                    if (MessageBoxResult.Yes == result)
                    {
                        // イベントログ書き込み
                        EventLogInfo eventLogInfo = new EventLogInfo(EVENT_LOG_KIND.DELETE, EVENT_LOG_MSG.PAGE_DELETE);

                        Utilities.Instance.PSCReportEvent(eventLogInfo);
                        // 作業スレッドのページがないので、リセットする
                        WorkSpaceInstance.Instance.ReleasePage(false, true);
                        // ジョブは削除する必要があるかどうか取得する。
                        bool ret = WorkSpaceInstance.Instance.IsNeedToDeleteJob(GlobalVariablesModel.documentTypeBean, GlobalVariablesModel.m_ScanFromViewMode);
                        // 画面からのフォーカス移動
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, ret);
                    }
                    // The delete-all path returns here, so it never starts a worker and never
                    // writes the P0E001 info log.
                    LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                    return;
                }

                // 画面から選択した数個画像を削除
                MessageBoxResult msgResut = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgAskToDeleteImage, MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                if (MessageBoxResult.Yes == msgResut)
                {
                    // A fresh worker is created for each command. Because Worker is a shared
                    // field, this replaces whatever worker a previous command left there.
                    Worker = new BackgroundWorker();

                    // The handler is kept in a field so the completion handler can detach exactly
                    // this delegate.
                    doHandler = Worker_DeleteWork;
                    Worker.DoWork += doHandler;

                    Worker.WorkerSupportsCancellation = false;

                    // Runs after Worker_DeleteWork returns, even when that method caught its own
                    // exception, because DoWork never lets an exception escape.
                    compHandler = (sender, e) =>
                    {
                        //ハンドラを外す
                        if (Worker != null)
                        {
                            // Detaching all three handlers leaves the worker with no subscribers.
                            // chgHandler was never attached here, and removing a delegate that is
                            // not subscribed has no effect.
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }

                        //スキャンのページ数が変わったら
                        int iNewPageCount = ScanChannel.GetPageCount();
                        // Example: 10 pages before and 7 after deleting 3 gives a change, so
                        // DoneEdit is called. If DeletePage failed and 10 remain, DoneEdit is
                        // skipped.
                        if (iNewPageCount != iOldPageCount)
                        {
                            ScanChannel.DoneEdit();
                        }

                        // The view model is refreshed whether or not the page count changed.
                        SetScanViewModel();
                        //(2:is Page Checked, false:not executed from ThumbnailView)
                        CountCheckedDocuments(2, false);

                        // Buttons are re-enabled last, after the view has been refreshed and the
                        // checked documents counted.
                        ResetButtonStatus(false, true);
                    };
                    Worker.RunWorkerCompleted += compHandler;

                    // A worker created a few lines above is never busy, so this branch is always
                    // taken.
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            // A failure to start is only logged, and no completion event follows
                            // it.
                            Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.ErrorFormat("Failed to RunWorkerAsync.Error:{0}", ex.Message);
                        }
                    }
                }
                else
                {
                    // The user declined, so only the buttons are restored. m_EditMode stays
                    // DELETE.
                    ResetButtonStatus(false, true);
                }
                // Reached after the worker is started or after the user answers No, but not on the
                // delete-all path.
                LoggerPSC.Default.InfoFormat("ScanBrowseViewModel.cs P0E001 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName);
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Faults raised on this thread, such as from GetPageCount or the message box path,
                // are reported to the user. The view is refreshed only if pages were actually
                // removed before the fault.
                LoggerPSC.Default.ErrorFormat("Failed to execDelete.ErrorCode:{0}", exp.Detail.ErrorCode);
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.DELETE);
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    SetScanViewModel();
                }
                ResetButtonStatus(false, true);
            }
            catch (Exception exp)
            {
                // Any other exception only re-enables the buttons and is logged. No DoneEdit or
                // view refresh follows.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.ErrorFormat("Failed to Delete.ErrorCode:{0}", exp.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">バックグラウンド実行進捗状態変更イベント引数</param>
        private void Worker_DeleteWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());

            // Runs on the worker thread. Every exception is caught here, so the completion handler
            // always runs normally.
            try
            {
                // イベントログ書き込み
                EventLogInfo eventLogInfo = new EventLogInfo(EVENT_LOG_KIND.DELETE, EVENT_LOG_MSG.PAGE_DELETE);
                // The event log entry is written before the selection is read, so it is recorded
                // even when no page index is found.
                Utilities.Instance.PSCReportEvent(eventLogInfo);
                // itemViewModel is read as a non-generic IList and cast item by item. An element
                // of another type throws InvalidCastException, which is caught below. ToList
                // builds a separate list from the items.
                var tempImgViewModel = (System.Collections.IList)this.itemViewModel;
                var tempImgViewModel1 = tempImgViewModel.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> selectedItems = tempImgViewModel1.ToList();
                List<int> selectedPageIndex = new List<int>();
                // The out parameter replaces the empty list created on the line above.
                this.GetSelectedItemPageIndexLst(selectedItems, out selectedPageIndex);

                // A null or empty index list skips the channel call, so nothing is deleted and the
                // page count stays the same.
                if (selectedPageIndex != null && selectedPageIndex.Count > 0)
                {
                    this.ScanChannel.DeletePage(selectedPageIndex.ToArray());
                }
            }
            catch (FaultException<PSCProcException> exp)
            {
                LoggerPSC.Default.ErrorFormat("Failed to execDelete.ErrorCode:{0}", exp.Detail.ErrorCode);
                // The error dialog must be shown on the UI thread, so it is marshalled through the
                // main window dispatcher. Invoke blocks this worker until the dialog's delegate
                // returns. The empty string only fills the unused Action<string> argument.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((string s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.DELETE);
                }), "");
            }
            catch (Exception ex)
            {
                // Other errors are only logged. The completion handler still refreshes the view.
                LoggerPSC.Default.ErrorFormat("Failed to Worker_DeleteWork.ErrorCode:{0}", ex.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// ページ切り取り
        /// </summary>
        public void Cut()
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());
            // Kept outside the try for the same reason as in Delete: the fault handler compares
            // against it.
            int iOldPageCount = 0;

            try
            {
                // The same guard as Delete, but checking IsCutEnabled. Cut asks no confirmation
                // and does not call resetFlag.
                if (IsSeparatorWinVisible || ButtonEnabled == false || IsCutEnabled == false || EventBlockListVisibility)
                {
                    LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                    return;
                }
                // スキャンページ数の取得
                iOldPageCount = ScanChannel.GetPageCount();

                //モードを切り取りモードに変更する
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.CUT;

                SetEditVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.CUT);

                Worker = new BackgroundWorker();

                doHandler = Worker_CutWork;
                Worker.DoWork += doHandler;

                Worker.WorkerSupportsCancellation = false;

                // The same completion steps as Delete: unhook, call DoneEdit only on a count
                // change, refresh, count checked documents, re-enable buttons.
                compHandler = (sender, e) =>
                {
                    //ハンドラを外す
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //スキャンのページ数が変わったら
                    int iNewPageCount = ScanChannel.GetPageCount();
                    if (iNewPageCount != iOldPageCount)
                    {
                        ScanChannel.DoneEdit();
                    }

                    SetScanViewModel();
                    //(2:is Page Checked, false:not executed from ThumbnailView)
                    CountCheckedDocuments(2, false);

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
                        LoggerPSC.Default.ErrorFormat("Failed to RunWorkerAsync.Error:{0}", ex.Message);
                    }
                }
                // Logged as soon as the worker is started, before the cut has finished.
                LoggerPSC.Default.InfoFormat("ScanBrowseViewModel.cs P0E002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName);
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Besides showing the error and refreshing on a count change, this handler always
                // recounts checked documents before re-enabling the buttons.
                LoggerPSC.Default.ErrorFormat("Failed to Cut.ErrorCode:{0}", exp.Detail.ErrorCode);
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.CUT);
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    SetScanViewModel();
                }
                CountCheckedDocuments(2, false);
                ResetButtonStatus(false, true);
            }
            catch (Exception exp)
            {
                // Only logs. Unlike the fault handler it does not call ResetButtonStatus.
                LoggerPSC.Default.ErrorFormat("Failed to Cut.ErrorCode:{0}", exp.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// 切り取る
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">バックグラウンド実行進捗状態変更イベント引数</param>
        private void Worker_CutWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());

            // Unlike the delete worker, the selection is read before the event log entry is
            // written.
            try
            {
                var tempImgViewModel = (System.Collections.IList)this.itemViewModel;
                var tempImgViewModel1 = tempImgViewModel.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> selectedItems = tempImgViewModel1.ToList();
                List<int> selectedPageIndex = new List<int>();
                this.GetSelectedItemPageIndexLst(selectedItems, out selectedPageIndex);

                // イベントログ書き込み
                EventLogInfo eventLogInfo = new EventLogInfo(EVENT_LOG_KIND.DELETE, EVENT_LOG_MSG.PAGE_CUT);
                Utilities.Instance.PSCReportEvent(eventLogInfo);

                // m_bCanPaste becomes true only after CutPage returns without throwing. It is
                // never set back to false here.
                if (selectedPageIndex != null && selectedPageIndex.Count > 0)
                {
                    this.ScanChannel.CutPage(selectedPageIndex.ToArray());
                    // 切り取り画像の情報を保持する
                    GlobalVariablesModel.m_bCanPaste = true;
                }
            }
            catch (FaultException<PSCProcException> exp)
            {
                LoggerPSC.Default.ErrorFormat("Failed to Cut.ErrorCode:{0}", exp.Detail.ErrorCode);
                // Marshals the error dialog to the UI thread, in the same way as the delete
                // worker.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((string s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.CUT);
                }), "");
            }
            catch (Exception ex)
            {
                // Other errors are only logged, and the completion handler still runs.
                LoggerPSC.Default.ErrorFormat("Failed to Worker_CutWork.ErrorCode:{0}", ex.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// ページコピー
        /// </summary>
        public void Copy()
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());
            try
            {
                // The same guard pattern, checking IsCopyEnabled. Copy does not read page counts,
                // because copying leaves the page list unchanged.
                if (IsSeparatorWinVisible || ButtonEnabled == false || IsCopyEnabled == false || EventBlockListVisibility)
                {
                    LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                    return;
                }
                //モードをコピーモードに変更する
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.COPY;

                SetEditVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.COPY);

                Worker = new BackgroundWorker();

                doHandler = Worker_CopyWork;
                Worker.DoWork += doHandler;

                Worker.WorkerSupportsCancellation = false;

                // No DoneEdit or view refresh is needed here. The handler only publishes the paste
                // flag and re-enables the buttons.
                compHandler = (sender, e) =>
                {
                    //ハンドラを外す
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // Example: after the first successful copy, m_bCanPaste is true, so Paste
                    // becomes enabled. If the selection was empty, the flag keeps whatever value
                    // it had before.
                    this.IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;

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
                        LoggerPSC.Default.ErrorFormat("Failed to RunWorkerAsync.Error:{0}", ex.Message);
                    }
                }
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Re-enables the buttons, reports the fault, then writes the End log itself and
                // returns early.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.ErrorFormat("Failed to Copy.ErrorCode:{0}", exp.Detail.ErrorCode);
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.COPY);
                LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                return;
            }
            catch (Exception exp)
            {
                // Only logs, so buttons disabled by SetButtonStatus are not re-enabled here.
                LoggerPSC.Default.ErrorFormat("Failed to Copy.ErrorCode:{0}", exp.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// コピー
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">バックグラウンド実行進捗状態変更イベント引数</param>
        private void Worker_CopyWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());

            // No event log entry is written for copy, unlike the delete and cut workers.
            try
            {
                var tempImgViewModel = (System.Collections.IList)this.itemViewModel;
                var tempImgViewModel1 = tempImgViewModel.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> selectedItems = tempImgViewModel1.ToList();
                List<int> selectedPageIndex = new List<int>();
                this.GetSelectedItemPageIndexLst(selectedItems, out selectedPageIndex);

                // With no selected index, CopyPage is not called and m_bCanPaste keeps its earlier
                // value.
                if (selectedPageIndex != null && selectedPageIndex.Count > 0)
                {
                    this.ScanChannel.CopyPage(selectedPageIndex.ToArray());
                    // 貼り付け可能状態を保持する
                    GlobalVariablesModel.m_bCanPaste = true;
                }
            }
            catch (FaultException<PSCProcException> exp)
            {
                LoggerPSC.Default.ErrorFormat("Failed to Copy.ErrorCode:{0}", exp.Detail.ErrorCode);
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((string s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.COPY);
                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.ErrorFormat("Failed to Worker_CopyWork.ErrorCode:{0}", ex.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// 貼り付け
        /// </summary>
        public void Paste()
        {
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod());

            // Reset on every call, even one the guard rejects, so a position from an earlier paste
            // is not carried into this one.
            pasteIndex = -1;
            int iOldPageCount = 0;
            try
            {
                // Besides the usual flags, a null itemViewModel also stops the paste, because it
                // is indexed below.
                if (IsSeparatorWinVisible || ButtonEnabled == false || IsPasteEnabled == false || EventBlockListVisibility || itemViewModel == null)
                {
                    LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                    return;
                }
                //モードを貼り付けモードに変更する
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.PASTE;
                // The mode is stored before the branch choice, so it is PASTE even when a
                // separator paste handles the request.
                SetEditVisibility();

                // With pages checked, the paste target is worked out from the last checked item's
                // position in itemViewModel.
                if (SelectedPageCount > 0)
                {
                    int index = GetLastCheckedIndex();
                    // An index past the last item (for example 5 with 4 items) pastes at the
                    // separator position given by GetGroupCount. This returns without starting a
                    // worker or disabling buttons here.
                    if (index > (itemViewModel.Count - 1))
                    {
                        this.PasteToSeparator(this.ScanChannel.GetGroupCount());
                        LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                        return;
                    }
                    else if (index == (itemViewModel.Count - 1))
                    {
                        this.PasteToSeparator(this.ScanChannel.GetPageInfo(itemViewModel[index].IndexItem).SeparatorIndex);
                        LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                        return;
                    }
                    else if (index >= 0 && index < (itemViewModel.Count - 1)
                        && ((this.ScanChannel.GetPageInfo(itemViewModel[index].IndexItem).SeparatorIndex) !=
                        (this.ScanChannel.GetPageInfo(itemViewModel[index + 1].IndexItem).SeparatorIndex)))
                    {
                        this.PasteToSeparator(this.ScanChannel.GetPageInfo(itemViewModel[index].IndexItem).SeparatorIndex);
                        LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                        return;
                    }
                }
                else
                {
                    // With nothing checked, the vertical indicator's group decides the target. A
                    // negative result falls through to the worker paste.
                    int index = this.GetVerticalIndicatorGroupIndex();
                    if (index >= 0)
                    {
                        this.PasteToSeparator(index);
                        LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
                        return;
                    }
                }

                // スキャンページ数の取得
                iOldPageCount = ScanChannel.GetPageCount();
                // ボタン抑止設定
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PASTE);

                Worker = new BackgroundWorker();

                doHandler = Worker_PasteWork;
                Worker.DoWork += doHandler;

                Worker.WorkerSupportsCancellation = false;

                // On a count change this calls DoneEdit, refreshes the view and selects the new
                // pages starting at pasteIndex. The number selected is the growth in page count:
                // 10 before and 13 after selects 3. Without a change it only recounts the checked
                // documents.
                compHandler = (sender, e) =>
                {
                    //ハンドラを外す
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //スキャンのページ数が変わったら
                    int iNewPageCount = ScanChannel.GetPageCount();
                    if (iNewPageCount != iOldPageCount)
                    {
                        ScanChannel.DoneEdit();
                        SetScanViewModel();

                        this.SelectNewImage(this.pasteIndex, iNewPageCount - iOldPageCount);
                        // The scroll is queued with BeginInvoke at Input priority, so it runs
                        // later from the dispatcher queue rather than inside this handler.
                        if (this.view != null)
                        {
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                            {
                                this.view.ScrollView();
                            }));
                        }

                    }
                    else
                    {
                        CountCheckedDocuments(1, false);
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
                        LoggerPSC.Default.ErrorFormat("Failed to RunWorkerAsync.Error:{0}", ex.Message);
                    }
                }
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Faults raised on this thread take the same path as the completion handler. On a
                // page-count change this path also scrolls to the last checked item before the
                // general scroll.
                LoggerPSC.Default.ErrorFormat("Failed to Paste.ErrorCode:{0}", exp.Detail.ErrorCode);
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.PASTE);
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    SetScanViewModel();

                    this.SelectNewImage(this.pasteIndex, iNewPageCount - iOldPageCount);
                    if (this.view != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                        {
                            this.view.ScrollViewToLastCheckedItem();

                            this.view.ScrollView();
                        }));
                    }
                }
                else
                {
                    CountCheckedDocuments(1, false);
                }
                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Any other exception re-enables the buttons and is logged, with no view refresh.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.ErrorFormat("Failed to SplitDoc.Error:{0}", ex.Message);
            }
            LoggerPSC.Default.DebugFormat("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod());
        }
        #endregion
    }
}
