/*
 * Runs the paste, separator insert (split), separator delete (merge) and mark/unmark operations of
 * the scan browse screen, each as a BackgroundWorker job that calls the ScanChannel service off
 * the UI thread. The starting methods (SplitDoc, MergeDoc, Mark) run their checks and
 * confirmations and change the edit mode and button state. Each then creates a fresh worker in the
 * shared Worker field and attaches a DoWork handler and a completion delegate through the
 * doHandler and compHandler fields. The DoWork handlers send dialogs and view refreshes back to
 * the UI thread with Dispatcher.Invoke. The completion delegates detach the handlers, restore
 * selection or indicator state and call ResetButtonStatus. Positions move between the UI side and
 * the workers through the fields iVerticalIndicatorIndex, pasteIndex, editSepIndex and
 * deleteSepIndex.
 */
using System;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Xml.Serialization;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.IO.Packaging;
using System.Windows.Markup;
using TELDANEX.AlnoRix.Capture.Control;
using System.Windows.Controls.Primitives;
using System.Drawing.Imaging;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// スキャンブラウズ画面のViewModel
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region Private Event Handler
        /// <summary>
        /// ペースト用BackgroundWorkerのDOWORKイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">DOWORKイベント情報</param>
        private void Worker_PasteWork(object sender, DoWorkEventArgs e)
        {
            // Runs as a BackgroundWorker DoWork handler, so the service calls below happen off the
            // UI thread and any dialog has to go through the Dispatcher.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                //現在処理しているスキャンジョブを取得する
                ScanChannel.GetPageCount();
                //垂直セパレータのインデックスを取得する
                Int32 indexOfVertIndicator = this.GetVerticalIndicatorPageIndex();

                //Pasteメソッドに指定する挿入前のScanJobのページインデックスを設定する
                //貼り付けボタン使用時は、常にSelectedPageCountは0になる。
                //数値が大きい方をセパレータの前に貼り付ける
                if (0 <= indexOfVertIndicator && this.itemViewModel.Count - 1 > indexOfVertIndicator)
                {
                    // When the vertical indicator sits before the last item (positions 0 to
                    // Count-2), the paste target depends on the selection: with no page selected
                    // the page at the indicator is used, otherwise the page just after it. For
                    // example, with 5 items and the indicator at 2, the target is item 2's
                    // IndexItem or item 3's IndexItem.
                    if (this.SelectedPageCount <= 0)
                    {
                        this.pasteIndex = this.itemViewModel[indexOfVertIndicator].IndexItem;
                    }
                    else
                    {
                        //垂直セパレータの下側のページのインデックスを取得
                        this.pasteIndex = this.itemViewModel[indexOfVertIndicator + 1].IndexItem;
                    }
                }
                else if (indexOfVertIndicator == this.itemViewModel.Count - 1)
                {
                    // An indicator on the last item always uses that item's page index. For an
                    // index outside both ranges, pasteIndex keeps whatever value the field already
                    // held and that value is pasted.
                    this.pasteIndex = this.itemViewModel[indexOfVertIndicator].IndexItem;
                }
                // PastePage receives the page index as the insertion point. The count returned by
                // GetPageCount above is discarded, so that call matters here only because it can
                // raise the fault handled below.
                ScanChannel.PastePage(this.pasteIndex);
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Paste.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Dispatcher.Invoke blocks this worker thread until the error dialog has been
                // shown on the UI thread; the string argument is not used by the lambda.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PASTE_PROCESSING, false);
                }), string.Empty);
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged, and the user sees no dialog for them.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_PasteWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// セパレータ挿入処理
        /// </summary>
        private void SplitDoc()
        {
            // Starts the separator insert flow. After the enable checks it switches the screen
            // into split edit mode and runs Worker_SplitDocWork on a new BackgroundWorker. On
            // completion that worker clears the separator indicator that started the split.
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #region ボタン使用不可判定

            // ボタンまたはSplitDocボタンが使用不可の場合はreturnする。
            if (ButtonEnabled == false || IsSplitDocEnabled == false)
            {
                LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            #endregion

            try
            {
                // The returned group count is discarded. A service fault here is caught below,
                // which shows the error and restores the buttons before any worker starts.
                ScanChannel.GetGroupCount();

                // Edit mode and button state are changed on this thread before the worker starts,
                // so ResetButtonStatus in the completion delegate or in the catch blocks has to
                // undo them.
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.SPLITDOC;
                SetEditVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.SPLIT_PROCESSING);
                // Each run creates a new worker and stores it and its handlers in the shared
                // Worker, doHandler and compHandler fields, which the completion delegate reads to
                // detach itself.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_SplitDocWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                // The delegate reads the compHandler field when it runs, so it removes whatever
                // delegate the field holds at that moment. chgHandler is removed as well even
                // though this method never attaches it; removing a handler that is not subscribed
                // has no effect.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // iVerticalIndicatorIndex equal to Count means the indicator lies after the
                    // last item, where only that item's after-indicator exists. For example, with
                    // 4 items and index 4, item 3's IndicatorAfterIsChecked is cleared.
                    if (this.itemViewModel != null && this.iVerticalIndicatorIndex == this.itemViewModel.Count)
                    {
                        #region 右端下部のセパレータが選択状態の処理(無視)

                        if (this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked)
                        {
                            this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked = false;
                            // IsSplitDocEnabled is turned off only when no page is selected,
                            // because a selection alone still lets Worker_SplitDocWork choose an
                            // insert point.
                            if (SelectedPageCount <= 0)
                            {
                                IsSplitDocEnabled = false;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 右端上部のセパレータが選択状態の処理

                        // At an inner boundary the split may have come from either side, the
                        // before-indicator of item i or the after-indicator of item i-1, so both
                        // are cleared together. Index 0 is excluded because no item lies before
                        // it.
                        if (this.itemViewModel != null
                           && this.iVerticalIndicatorIndex > 0
                           && this.iVerticalIndicatorIndex < this.itemViewModel.Count
                           && (this.itemViewModel[this.iVerticalIndicatorIndex].IndicatorIsChecked
                           || this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked))
                        {
                            this.itemViewModel[this.iVerticalIndicatorIndex].IndicatorIsChecked = false;
                            this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked = false;

                            if (SelectedPageCount <= 0)
                            {
                                IsSplitDocEnabled = false;
                            }
                        }
                        #endregion

                        #region 左端上部のセパレータが選択状態の処理

                        else
                        {
                            // Index 0 is the left edge, where only item 0's before-indicator
                            // exists.
                            if (this.itemViewModel != null
                               && this.itemViewModel.Count > 0
                               && this.iVerticalIndicatorIndex == 0
                               && this.itemViewModel[0].IndicatorIsChecked)
                            {
                                this.itemViewModel[0].IndicatorIsChecked = false;
                                if (SelectedPageCount <= 0)
                                {
                                    IsSplitDocEnabled = false;
                                }
                            }
                        }

                        #endregion
                    }

                    // -1 means no indicator is active. While the index stays -1,
                    // Worker_SplitDocWork can only take its selection branch or keep the ADD
                    // default.
                    this.iVerticalIndicatorIndex = -1;

                    ResetButtonStatus(false, true);
                };

                Worker.RunWorkerCompleted += compHandler;

                // IsBusy is false for the worker created just above.
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // RunWorkerCompleted is raised through the SynchronizationContext captured
                        // by RunWorkerAsync. When this call is made on the UI thread, the
                        // completion delegate can therefore change itemViewModel directly.
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Any exception that reaches these catches happened before the worker started,
                // because errors from RunWorkerAsync are caught inside. The buttons are restored
                // here since no completion delegate will run.
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SPLIT_PROCESSING, false);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to SplitDoc.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to SplitDoc.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 分割用BackgroundWorkerのDOWORKイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">DOWORKイベント情報</param>
        private void Worker_SplitDocWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // The items are copied into a typed list, a new list of the same references, that
                // GetFirstCheckedInScanJob reads below. Cast throws if an element is not a
                // ScanBrowseItemViewModel, and that exception ends in the generic catch.
                IList lstBrowseItemsViewModel = this.itemViewModel;

                IEnumerable<ScanBrowseItemViewModel> scanBrowseItems = lstBrowseItemsViewModel.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> lstScanBrowse = scanBrowseItems.ToList();
                this.SeparatorContent = string.Empty;
                // ADD is the default. When no branch below matches, mode stays ADD and
                // editSepIndex keeps its earlier value.
                TELDANEX.AlnoRix.Capture.Util.Const.SEPARATOR_EDIT_MODE mode =
                    TELDANEX.AlnoRix.Capture.Util.Const.SEPARATOR_EDIT_MODE.ADD;

                #region coordinate the current location of the tag,confirm the value of mode

                // The branches are tried in order and the first match wins. The before-indicator
                // of the very first page (IndexItem 0) inserts a separator in front of page 0.
                if (this.iVerticalIndicatorIndex == 0
                    && this.itemViewModel[0].IndexItem == 0
                    && this.itemViewModel[0].IndicatorIsChecked)
                {
                    this.editSepIndex = this.itemViewModel[0].IndexItem;
                    mode = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                }
                //右端のセパレータで、作成するセパレータの下にページがない場合
                else if (this.itemViewModel != null && this.iVerticalIndicatorIndex > 0
                    && this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked
                    && Util.Utilities.Instance.IsStreamLstPage(this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndexItem))
                {
                    // This branch comes before the general after-indicator branch below, since
                    // both need item i-1's after-indicator; here the page must also pass
                    // IsStreamLstPage.
                    Int32 scanJobLimit = ScanChannel.GetGroupCount();

                    PageInfo pageInfLastPage = ScanChannel.GetPageInfo(this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndexItem);
                    // If the page's separator index equals the group count, for example 3 and 3, a
                    // separator is added at that page's IndexItem with ADD. Otherwise, for example
                    // SeparatorIndex 1, a group is inserted at 2 with INSERT_GROUP.
                    if (pageInfLastPage.SeparatorIndex == scanJobLimit)
                    {
                        this.editSepIndex = this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndexItem;
                        mode = Const.SEPARATOR_EDIT_MODE.ADD;
                    }
                    else
                    {
                        this.editSepIndex = pageInfLastPage.SeparatorIndex + 1;
                        mode = Const.SEPARATOR_EDIT_MODE.INSERT_GROUP;
                    }
                }
                else if (this.iVerticalIndicatorIndex > -1 && this.iVerticalIndicatorIndex < this.itemViewModel.Count
                    && this.itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked)
                {
                    // The before-indicator of item i at any position puts the separator in front
                    // of that page's IndexItem. When both indicators at a boundary are checked and
                    // the stream-last-page branch above did not apply, this branch wins over the
                    // after-indicator branch below.
                    this.editSepIndex = this.itemViewModel[this.iVerticalIndicatorIndex].IndexItem;
                    mode = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                }
                else if (this.iVerticalIndicatorIndex > 0 && this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked)
                {
                    //左上のページインデックスがセパレータ画面で扱う、最終ページのインデックスの場合
                    if (TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.IsSeparatorLstPage(this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndexItem))
                    {
                        // For the last page the separator screen handles, the new separator
                        // becomes the next group, SeparatorIndex + 1.
                        PageInfo pageInfLastPage = ScanChannel.GetPageInfo(this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndexItem);
                        this.editSepIndex = pageInfLastPage.SeparatorIndex + 1;
                        mode = Const.SEPARATOR_EDIT_MODE.INSERT_GROUP;
                    }
                    else
                    {
                        // Otherwise the insert point is the page right after it; for example,
                        // IndexItem 7 gives editSepIndex 8.
                        this.editSepIndex = this.itemViewModel[this.iVerticalIndicatorIndex - 1].IndexItem + 1;
                        mode = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                    }
                }
                else if (this.SelectedPageCount > 0)
                {
                    // With no active indicator but with pages selected, the separator goes in
                    // front of the first checked page that GetFirstCheckedInScanJob finds in the
                    // copied list.
                    this.editSepIndex = this.GetFirstCheckedInScanJob(lstScanBrowse) + 0;
                    mode = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                }

                #endregion

                //The editSepIndex: entity of the index of the page which inserted separator
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    // Dispatcher.Invoke is synchronous, so this worker waits until
                    // ShowEditSeparatorWindow returns on the UI thread. As a result, the
                    // completion delegate in SplitDoc that clears the indicators runs only after
                    // that.
                    ShowEditSeparatorWindow(mode);
                }), string.Empty);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault is shown on the UI thread and logged with its message. Other
                // exceptions, including a failed Cast, are only logged.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SPLIT_PROCESSING, false);
                }), string.Empty);
                LoggerPSC.Default.Error(String.Format("Failed to SplitDoc.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SplitDoc.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// セパレータ削除処理
        /// </summary>
        private void MergeDoc()
        {
            // Deletes the separator of the checked group line after a yes/no confirmation. It then
            // runs Worker_MergeDocWork, and on completion rebuilds the view, reapplies the page
            // selection and scrolls near the removed line.
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Edit mode and storyboard state change before the dialog, so they are already in
                // place even if the user answers No; only the button state waits for confirmation.
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.MERGEDOC;
                SetEditVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
                ScanChannel.GetGroupCount();

                //削除確認メッセージを表示する
                String strSepNo = String.Format("{0:0000}", this.linedItemsSource[GroupCheckedIndex].iSepIndex);
                // The separator number is zero-padded to four digits, so iSepIndex 7 shows as 0007
                // in the confirmation text.
                String strMsg = String.Format(Strings.MsgConfirmToDelSep, strSepNo);
                MessageBoxResult result = MessageBoxResult.None;
                // Invoke runs the message box on the UI thread and blocks until it closes, so
                // result holds the answer by the time it is tested below.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    result = Util.Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo, App.mainWin);
                }), string.Empty);

                // Any answer other than Yes returns before SetButtonStatus, so no button state
                // needs resetting.
                if (result != MessageBoxResult.Yes)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                SetButtonStatus(CommonFunc.PROCESS_TYPE.MERGE_PROCESSING);
                // IndexOf returns the first position whose entry equals the checked one. That is
                // GroupCheckedIndex unless an earlier entry compares equal. The position is
                // captured now, before the worker runs, for the scroll in the completion delegate.
                Int32 iDelLineIndex = this.linedItemsSource.IndexOf(this.linedItemsSource[GroupCheckedIndex]);
                // The current page selection is captured before the delete so the completion
                // delegate can apply it again after SetScanViewModel.
                List<Int32> lstSelectedItem = GetSelectedItemList();
                // deleteSepIndex passes the number shown to the user over to Worker_MergeDocWork,
                // which deletes deleteSepIndex - 1. For example, separator 0003 leads to
                // DeleteSeparator(2).
                this.deleteSepIndex = this.linedItemsSource[GroupCheckedIndex].iSepIndex;

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_MergeDocWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // SetSelectedItem is called after SetScanViewModel, so the selection captured
                    // before the delete is applied last.
                    SetScanViewModel();
                    SetSelectedItem(lstSelectedItem);

                    //削除したセパレータの位置までスクロールする
                    if (this.view != null)
                    {
                        if (iDelLineIndex == 0)
                        {
                            this.view.list.ScrollIntoView(this.linedItemsSource[0]);
                        }
                        else
                        {
                            this.view.list.ScrollIntoView(this.linedItemsSource[iDelLineIndex - 1]);
                        }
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
            catch (FaultException<PSCProcException> ex)
            {
                // Faults reaching here happened before the worker started, because errors from
                // RunWorkerAsync are caught inside. The buttons are restored because no completion
                // delegate will run.
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MERGE_PROCESSING, false);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged.
                LoggerPSC.Default.Error(String.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// セパレータ削除用BackgroundWorkerのDOWORKイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">DOWORKイベント情報</param>
        private void Worker_MergeDocWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // This is the only service call made on the worker thread. The index passed is one
                // less than the separator number confirmed in MergeDoc.
                ScanChannel.DeleteSeparator(this.deleteSepIndex - 1);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The error dialog is shown on the UI thread through the Dispatcher, like the
                // paste and mark handlers.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MERGE_PROCESSING, false);
                }), string.Empty);
                LoggerPSC.Default.Error(String.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Other errors are only logged, with no dialog.
                LoggerPSC.Default.Error(String.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// マーク状態変更処理
        /// </summary>
        /// <param name="bMark">True:マークする False:マークしない</param>
        private void Mark(Boolean? bMark)
        {
            // Switches the selected pages to marked or unmarked. It sets the mark mode and button
            // state here, runs Worker_MarkWork with bMark as the argument, and calls
            // ScanChannel.DoneEdit when the worker completes.
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                SetButtonStatus(CommonFunc.PROCESS_TYPE.MARK_PROCESSING);

                // Only true selects MARK; both false and null select UNMARK. This matches
                // Worker_MarkWork, which also treats a null argument as unmark.
                if (bMark == true)
                {
                    GlobalVariablesModel.m_MarkMode = Const.MARK_MODE.MARK;
                }
                else
                {
                    GlobalVariablesModel.m_MarkMode = Const.MARK_MODE.UNMARK;
                }

                SetMarkVisibility();
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_MarkWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // DoneEdit runs in the completion delegate after every worker run, including
                    // runs in which Worker_MarkWork caught an exception.
                    ScanChannel.DoneEdit();

                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        // bMark is boxed as the worker argument, so a null bMark arrives as a null
                        // e.Argument.
                        Worker.RunWorkerAsync(bMark);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A fault before the worker starts still ends the edit with DoneEdit, just as the
                // completion delegate would.
                ScanChannel.DoneEdit();
                // These two error codes get their own log lines naming mark or unmark. Any other
                // code is reported only through the dialog below.
                if (ex.Detail.ErrorCode == 1131)
                {
                    LoggerPSC.Default.Error(String.Format("Failed to Mark.ErrorCode:{0}", 1131));
                }
                else if (ex.Detail.ErrorCode == 1132)
                {
                    LoggerPSC.Default.Error(String.Format("Failed to Unmark.ErrorCode:{0}", 1132));
                }
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MARK_PROCESSING, false);
                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged.
                LoggerPSC.Default.Error(String.Format("Failed to Mark.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// マーク状態変更用BackgroundWorkerのDOWORKイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信者</param>
        /// <param name="e">DOWORKイベント情報</param>
        private void Worker_MarkWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The items are copied into a list for GetSelectedItemPageIndexLst, which supplies
                // the selected page indexes through its out parameter and replaces the empty list
                // created above.
                IList lstBrowseItemsViewModel = itemViewModel;
                IEnumerable<ScanBrowseItemViewModel> scanBrowseItems = lstBrowseItemsViewModel.Cast<ScanBrowseItemViewModel>();
                List<ScanBrowseItemViewModel> lstSorted = scanBrowseItems.ToList();

                //選択ページのインデックスを取得する
                List<Int32> lstTmp = new List<Int32>();
                GetSelectedItemPageIndexLst(lstSorted, out lstTmp);

                PageInfo pageInf = null;
                // Each page's info is fetched one at a time. A fault part way through stops the
                // loop, leaves the pages already processed changed, and skips the refresh below.
                foreach (Int32 iTemp in lstTmp)
                {
                    pageInf = ScanChannel.GetPageInfo(iTemp);
                    Int32 iMarkState = pageInf.MarkState;

                    // Marking changes only pages whose state is NONE and sets them to USER;
                    // unmarking clears any state other than NONE. Pages already in the target
                    // state cause no service call.
                    if (e.Argument is Boolean && (Boolean)e.Argument)
                    {
                        //マークしないの状態か調べて、していならマークする
                        if (iMarkState == (Int32)PageInfo.MARK_STATE.NONE)
                        {
                            ScanChannel.Mark(iTemp, PageInfo.MARK_STATE.USER);
                        }
                    }
                    else
                    {
                        //マークしないの状態か調べて、していなければマークしないにする
                        if (iMarkState != (Int32)PageInfo.MARK_STATE.NONE)
                        {
                            ScanChannel.Unmark(iTemp);
                        }
                    }
                }
                // モードに関係なくマーク状態を反映させる
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    SetMarkState();
                    // When exactly one page is selected, SetMultiImageSource is also called for
                    // it, using the indexes held in m_iSingleSelectedIndexInScanJob and
                    // m_iSingleSelectedIndex.
                    if (SelectedPageCount == 1)
                    {
                        SetMultiImageSource(m_iSingleSelectedIndexInScanJob, m_iSingleSelectedIndex, null, false);
                    }
                }), string.Empty);

            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Mark.ErrorCode:{0}", ex.Detail.ErrorCode));
                // The dialog is shown on the UI thread while this worker waits, and Mark's
                // completion delegate still runs DoneEdit afterwards.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MARK_PROCESSING, false);
                }), string.Empty);
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged, with no dialog.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_MarkWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
