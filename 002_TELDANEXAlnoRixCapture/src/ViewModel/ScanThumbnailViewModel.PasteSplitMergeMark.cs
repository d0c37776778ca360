/*
 * Implements four thumbnail editing commands: pasting pages, splitting a document by opening the
 * separator editor, merging documents by deleting a separator, and marking or unmarking pages.
 * Each command runs the same way. The command method checks its enable flags, records the mode in
 * GlobalVariablesModel, disables buttons through SetButtonStatus and creates a fresh
 * BackgroundWorker. The worker's DoWork handler makes the ScanChannel call, and its completion
 * delegate detaches the handlers, refreshes the view and calls ResetButtonStatus. Instance fields
 * carry values between the two sides: pasteIndex, editSepIndex, deleteSepIndex and
 * iVerticalIndicatorIndex.
 */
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
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Paste
        /// </summary>
        public void Paste()
        {
            // Paste only starts a worker when no shortcut applies. A checked page at the end of
            // the list or at the end of a separator group, or a vertical indicator on a group,
            // sends the paste to PasteToSeparator instead. Otherwise Worker_PasteWork computes the
            // position and pastes. The completion delegate then compares page counts to decide
            // whether to refresh and select the new images.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            // Cleared on every call so a position from an earlier paste is never reused.
            // Worker_PasteWork overwrites it only when the indicator lies inside the list;
            // otherwise PastePage receives -1.
            pasteIndex = -1;
            // Stays 0 until the count is read just before the worker starts. A fault thrown by an
            // earlier channel call is therefore compared against 0 in the catch block.
            var iOldPageCount = 0;
            try
            {
                // if separator window is visible, or button is disabled, exit function
                if (IsSeparatorWinVisible || ButtonEnabled == false || !IsPasteEnabled || itemViewModel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
                    return;
                }

                // The mode is recorded before any branch, so the PasteToSeparator routes also run
                // with PASTE set.
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.PASTE;
                SetEditVisibility();

                // checked Items is not null
                if (SelectedPageCount > 0)
                {
                    // select lastItem
                    var iItemIndex = GetLastCheckedIndex();

                    // Routes to PasteToSeparator when the last checked index is the final
                    // thumbnail or past it. With 5 items, index 4 pastes into the group of item
                    // 4's page. Index 5 uses GetGroupCount() as the group. A negative index skips
                    // both this test and the next one and falls through to the worker.
                    if (iItemIndex >= itemViewModel.Count - 1)
                    {
                        if (iItemIndex > itemViewModel.Count - 1)
                        {
                            PasteToSeparator(ScanChannel.GetGroupCount());
                        }
                        else
                        {
                            PasteToSeparator(ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex);
                        }

                        LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));

                        return;
                    }

                    // A checked page whose following thumbnail has a different SeparatorIndex is
                    // the last page of its group. For example, items 2 and 3 in groups 1 and 2
                    // give PasteToSeparator(1). Pages inside a group fall through to the worker
                    // paste.
                    if (iItemIndex >= 0 && iItemIndex < itemViewModel.Count - 1)
                    {
                        if (ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex !=
                            ScanChannel.GetPageInfo(itemViewModel[iItemIndex + 1].IndexItem).SeparatorIndex)
                        {
                            PasteToSeparator(ScanChannel.GetPageInfo(itemViewModel[iItemIndex].IndexItem).SeparatorIndex);

                            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End",
                                                                  MethodInfo.GetCurrentMethod()));

                            return;
                        }
                    }
                }
                else
                {
                    // Vertical Indicator index
                    var iVerIndex = GetVerticalIndicatorGroupIndex();
                    // With nothing checked, an indicator on a group (index 0 or more) pastes into
                    // that group; a negative index falls through to the worker.
                    if (iVerIndex >= 0)
                    {
                        PasteToSeparator(iVerIndex);

                        LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));

                        return;
                    }
                }

                // Read immediately before the worker so the completion delegate can measure how
                // many pages were added. For example, 10 before and 13 after selects 3 new images
                // starting at pasteIndex.
                iOldPageCount = ScanChannel.GetPageCount();

                // Buttons stay disabled until ResetButtonStatus runs in the completion delegate or
                // in one of the catch blocks below.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PASTE);

                // Create BackgroundWorker
                Worker = new BackgroundWorker();

                // Define BackgroundWorker action
                doHandler = Worker_PasteWork;
                // The handlers are kept in fields so the completion delegate can unsubscribe them
                // from this worker. Removing chgHandler, which is not attached here, does nothing.
                Worker.DoWork += doHandler;

                // BackgroundWorker Supports Cancellation
                Worker.WorkerSupportsCancellation = false;

                // Define BackgroundWorker action completed action
                compHandler = null;
                // Runs after DoWork returns, through the synchronization context captured by
                // RunWorkerAsync. Worker_PasteWork swallows its own exceptions, so this delegate
                // also runs after a failed paste and relies on the page count to tell the cases
                // apart.
                compHandler = delegate
                    {
                        if (Worker != null)
                        {
                            // Remove RunWorkerCompleted action
                            Worker.RunWorkerCompleted -= compHandler;

                            // Remove doHandler action
                            Worker.DoWork -= doHandler;

                            // Remove chgHandler action
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // An unchanged count means nothing was pasted. Only the checked-document
                        // count is refreshed; no selection or scrolling is done.
                        var iNewCount = ScanChannel.GetPageCount();

                        if (iNewCount != iOldPageCount)
                        {
                            // execute the method of finish the process which has nothing to do with ScanJob
                            ScanChannel.DoneEdit();
                            // The order matters: DoneEdit closes the edit, SetScanViewModel runs,
                            // and only then does SelectNewImage select the new pages by paste
                            // position and count added.
                            SetScanViewModel();

                            // Select the New Pasted image
                            SelectNewImage(pasteIndex, iNewCount - iOldPageCount);

                            if (view != null)
                            {
                                // BeginInvoke at Input priority queues the scroll behind pending
                                // layout and render work, so it acts on the refreshed list rather
                                // than running inside this handler.
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() =>
                                {
                                    view.ScrollView();
                                }));
                            }
                        }
                        else
                        {
                            CountCheckedDocuments(1, false);
                        }

                        // Reached on both branches, so buttons are re-enabled whether or not pages
                        // were added.
                        ResetButtonStatus(false, true);
                    };

                //Add RunWorkerCompleted action
                Worker.RunWorkerCompleted += compHandler;

                // A worker created a few lines above is not yet busy, so RunWorkerAsync is reached
                // here; a start failure is only logged.
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();

                    }
                    catch (Exception ex)
                    {
                        // log
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));

                    }
                }
            }
            catch (FaultException<PSCProcException> exa)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", exa.Detail.ErrorCode));
                // Faults from channel calls made on this thread land here, such as GetPageInfo,
                // GetPageCount or PasteToSeparator. They get the same count-based recovery as the
                // completion delegate.
                Utilities.Instance.ShowScanErrorMessage(exa.Detail, CommonFunc.PROCESS_TYPE.PASTE);

                var iNewPageCount = ScanChannel.GetPageCount();

                if (iNewPageCount != iOldPageCount)//when error occurs,count number has changed.
                {
                    // execute the method of finish the process which has nothing to do with ScanJob
                    ScanChannel.DoneEdit();
                    SetScanViewModel();

                    // Select the New Pasted image
                    SelectNewImage(pasteIndex, iNewPageCount - iOldPageCount);

                    if (view != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() =>
                        {
                            // Unlike the completion path, this path first scrolls the last checked
                            // item into view and then calls ScrollView.
                            view.ScrollViewToLastCheckedItem();
                            view.ScrollView();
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
                // Any other failure only re-enables buttons and logs; the page list is not
                // refreshed.
                ResetButtonStatus(false,true);
                // log
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_PasteWork
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        void Worker_PasteWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The insertion page comes from the vertical indicator. At
            // thumbnail 3 of 8 with nothing checked, the paste goes at item 3's IndexItem; with
            // pages checked it goes at item 4's IndexItem. On the last thumbnail it always uses
            // that item's own IndexItem. The range excludes Count-1 because the checked case reads
            // iIndicatorIndex+1.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

            try
            {
                // Call PSC PastePage
                ScanChannel.GetPageCount();
                var iIndicatorIndex = GetVerticalIndicatorPageIndex();
                if (iIndicatorIndex >= 0 && iIndicatorIndex < itemViewModel.Count - 1)
                {
                    if (SelectedPageCount <= 0)
                    {
                        pasteIndex = itemViewModel[iIndicatorIndex].IndexItem;
                    }
                    else
                    {
                        pasteIndex = itemViewModel[iIndicatorIndex + 1].IndexItem;
                    }
                }
                else if (iIndicatorIndex == itemViewModel.Count - 1)
                {
                    pasteIndex = itemViewModel[iIndicatorIndex].IndexItem;
                }

                // Passes -1 when no indicator case matched above.
                ScanChannel.PastePage(pasteIndex);

            }
            catch (FaultException<PSCProcException> ex)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", ex.Detail.ErrorCode));

                // Dispatcher.Invoke shows the error on the UI thread and blocks this thread until
                // it is closed. The empty string only fills the Action<string> parameter. The
                // fault is not rethrown, so the completion delegate still runs normally.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)(s =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PASTE);
                }), "");
            }
            catch (Exception ex)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to Worker_PasteWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// SplitDoc
        /// </summary>
        private void SplitDoc()
        {
            // SplitDoc disables buttons and starts Worker_SplitDocWork, which chooses a separator
            // position and mode and opens the separator editor. After the worker returns, the
            // completion delegate clears the indicator check that selected the position and resets
            // iVerticalIndicatorIndex.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

            try
            {
                // ComboBox can't enabled,or SplitDoc is disabled
                if (ButtonEnabled == false || IsSplitDocEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
                    return;
                }

                var groupCount = ScanChannel.GetGroupCount();

                // Recorded before the worker starts, so it is already set when Worker_SplitDocWork
                // opens the editor.
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.SPLITDOC;
                SetEditVisibility();

                // Button Disabled
                SetButtonStatus(CommonFunc.PROCESS_TYPE.SABUN_KIRI);

                // Create BackgroundWorker
                Worker = new BackgroundWorker();

                // Define BackgroundWorker action
                doHandler = Worker_SplitDocWork;
                Worker.DoWork += doHandler;

                // BackgroundWorker Supports Cancellation
                Worker.WorkerSupportsCancellation = false;

                // Define BackgroundWorker action completed action
                compHandler = null;
                compHandler = delegate
                    {
                        if (Worker != null)
                        {
                            // Remove RunWorkerCompleted action
                            Worker.RunWorkerCompleted -= compHandler;

                            // Remove doHandler action
                            Worker.DoWork -= doHandler;

                            // Remove chgHandler action
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // Three indicator positions are cleared. Index equal to Count means the
                        // indicator sits after the last thumbnail, so only that item's after-check
                        // is cleared. For example, with 6 items, index 6 clears item 5. When no
                        // pages remain checked, the split command is disabled again.
                        if (iVerticalIndicatorIndex == itemViewModel.Count &&
                            itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked)
                        {
                            itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked = false;
                            if (SelectedPageCount <= 0)
                            {
                                IsSplitDocEnabled = false;
                            }
                        }
                        else
                        {
                            // For an interior index, such as 3, both checks at that boundary are
                            // cleared: item 3's before-check and item 2's after-check.
                            if (iVerticalIndicatorIndex > 0 && iVerticalIndicatorIndex < itemViewModel.Count &&
                                (itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked ||
                                 itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked))
                            {
                                itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked = false;
                                itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked = false;

                                if (SelectedPageCount <= 0)
                                {
                                    IsSplitDocEnabled = false;
                                }
                            }
                            else if (iVerticalIndicatorIndex == 0 && itemViewModel[0].IndicatorIsChecked)
                            {
                                itemViewModel[0].IndicatorIsChecked = false;
                                if (SelectedPageCount <= 0)
                                {
                                    IsSplitDocEnabled = false;
                                }
                            }
                        }

                        // Reset so the next split cannot reuse a stale position. Every position
                        // test in Worker_SplitDocWork fails for -1, leaving only the checked-pages
                        // branch.
                        iVerticalIndicatorIndex = -1;

                        ResetButtonStatus(false, true);
                    };

                // Add RunWorkerCompleted action
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();

                    }
                    catch (Exception ex)
                    {
                        // log
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> exa)
            {
                // message
                Utilities.Instance.ShowScanErrorMessage(exa.Detail, CommonFunc.PROCESS_TYPE.SABUN_KIRI);

                ResetButtonStatus(false, true);

                // log
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", exa.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                ResetButtonStatus(false, true);
                // log
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_SplitDocWork
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void Worker_SplitDocWork(object sender, DoWorkEventArgs e)
        {
            // The first matching branch wins. editSepIndex is a page index (IndexItem) for
            // INSERT_PAGE and ADD, and a group index (SeparatorIndex + 1) for INSERT_GROUP. If no
            // branch matches, the mode stays ADD and editSepIndex keeps its previous value.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

            try
            {
                var list = itemViewModel;
                IEnumerable<ScanThumbnailItemViewModel> collection = from ScanThumbnailItemViewModel dynamic in list
                                                                     select dynamic;
                // A List snapshot of the thumbnail items, cast to ScanThumbnailItemViewModel, that
                // GetFirstCheckedInScanJob uses in the last branch.
                var result = collection.ToList();

                // Cleared so the editor opens without text left from an earlier edit.
                SeparatorContent = string.Empty;
                var bIsLst = Const.SEPARATOR_EDIT_MODE.ADD;

                // first IndicatorIsChecked,show whole 4 parameters view
                if (iVerticalIndicatorIndex == 0 && itemViewModel[0].IndexItem == 0 && itemViewModel[0].IndicatorIsChecked)
                {
                    editSepIndex = itemViewModel[0].IndexItem;
                    bIsLst = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                }
                else if (itemViewModel != null && iVerticalIndicatorIndex > 0 && itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked &&
                         Utilities.Instance.IsStreamLstPage(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem))
                {
                    // single stream's previous page is checked
                    var iNextGroupIndex = ScanChannel.GetGroupCount();
                    var item = ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem);
                    if (item.SeparatorIndex == iNextGroupIndex)
                    {
                        editSepIndex = itemViewModel[iVerticalIndicatorIndex - 1].IndexItem;
                        bIsLst = Const.SEPARATOR_EDIT_MODE.ADD;
                    }
                    else
                    {
                        editSepIndex = item.SeparatorIndex + 1;
                        bIsLst = Const.SEPARATOR_EDIT_MODE.INSERT_GROUP;
                    }
                }
                else if (iVerticalIndicatorIndex > -1 && iVerticalIndicatorIndex < itemViewModel.Count &&
                         itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked)
                {
                    // show seperator mid two parameters
                    editSepIndex = itemViewModel[iVerticalIndicatorIndex].IndexItem;
                    bIsLst = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                }
                else if (iVerticalIndicatorIndex > 0 && itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked)
                {
                    // show seperator mid one parameter
                    if (Utilities.Instance.IsSeparatorLstPage(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem))
                    {
                        var item = ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem);
                        editSepIndex = item.SeparatorIndex + 1;
                        bIsLst = Const.SEPARATOR_EDIT_MODE.INSERT_GROUP;
                    }
                    else
                    {
                        editSepIndex = itemViewModel[iVerticalIndicatorIndex - 1].IndexItem + 1;
                        bIsLst = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                    }
                }
                else if (SelectedPageCount > 0)
                {
                    // first PageIndex in Scan Job
                    editSepIndex = GetFirstCheckedInScanJob(result);
                    bIsLst = Const.SEPARATOR_EDIT_MODE.INSERT_PAGE;
                }


                // Invoke blocks this thread until ShowEditSeparatorWindow returns, so the
                // completion delegate clears the indicators only afterwards.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)(s =>
                {
                    ShowEditSeparatorWindow(bIsLst);
                }), "");

            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SABUN_KIRI);

                // log
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Deletes the separator.
        /// </summary>
        private void MergeDoc()
        {
            // MergeDoc asks for confirmation, then deletes the checked group's separator on a
            // worker. Before the delete it saves the selection and the line position, so the
            // completion delegate can restore the selection and scroll near the removed line.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

            try
            {
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.MERGEDOC;
                SetEditVisibility();

                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                // Separate Index
                ScanChannel.GetGroupCount();
                // The separator number is padded to four digits for the message, for example 7
                // becomes "0007".
                string strSepInfo = string.Format("{0:0000}", linedItemsSource[GroupCheckedIndex].iSepIndex);

                // confirm
                string strMsg = string.Format(Strings.MsgConfirmToDelSep, strSepInfo);
                var result = MessageBoxResult.None;

                // Invoke waits for the answer, which the lambda writes into result.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)(s =>
                {
                    result = Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo, App.mainWin);
                }), "");

                // Any answer other than Yes returns before the buttons are disabled; the MERGEDOC
                // mode stays recorded.
                if (result != MessageBoxResult.Yes)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
                    return;
                }

                SetButtonStatus(CommonFunc.PROCESS_TYPE.MERGE_DOC);

                // Saved before the delete so the completion delegate can scroll relative to where
                // the removed line was.
                var iDelLineIndex = linedItemsSource.IndexOf(linedItemsSource[GroupCheckedIndex]);

                // The selection is captured now and restored by SetSelectedItem after the list is
                // refreshed.
                var listSel = GetSelectedItemList();

                // Read by Worker_MergeDocWork, which passes one less. For example, iSepIndex 5,
                // shown as "0005", gives DeleteSeparator(4).
                deleteSepIndex = linedItemsSource[GroupCheckedIndex].iSepIndex;
                // Create BackgroundWorker
                Worker = new BackgroundWorker();

                // Define BackgroundWorker action
                doHandler = Worker_MergeDocWork;
                Worker.DoWork += doHandler;

                // BackgroundWorker Supports Cancellation
                Worker.WorkerSupportsCancellation = false;

                // Define BackgroundWorker action completed action
                compHandler = null;
                compHandler = delegate
                    {
                        if (Worker != null)
                        {
                            // Remove RunWorkerCompleted action
                            Worker.RunWorkerCompleted -= compHandler;

                            // Remove doHandler action
                            Worker.DoWork -= doHandler;

                            // Remove chgHandler action
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // The refresh runs before SetSelectedItem, so the saved selection is
                        // applied to the refreshed list.
                        SetScanViewModel();

                        SetSelectedItem(listSel);

                        if (view != null)
                        {
                            if (iDelLineIndex == 0)
                            {
                                view.list.ScrollIntoView(linedItemsSource[0]);
                            }
                            else
                            {
                                view.list.ScrollIntoView(linedItemsSource[iDelLineIndex - 1]);
                            }
                        }

                        // Buttons are re-enabled even if the delete failed, since the worker
                        // swallows its exceptions.
                        ResetButtonStatus(false, true);
                    };

                // Add RunWorkerCompleted action
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        // log
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> exa)
            {
                // Faults raised on this thread by the channel calls before the worker starts are
                // shown to the user and end with buttons re-enabled.
                Utilities.Instance.ShowScanErrorMessage(exa.Detail, CommonFunc.PROCESS_TYPE.MERGE_DOC);

                ResetButtonStatus(false, true);
                // log
                LoggerPSC.Default.Error(string.Format("Failed to DeleteSeparator.ErrorCode:{0}", exa.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_MergeDocWork
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        void Worker_MergeDocWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and makes a single channel call. Errors are shown and
            // logged here and not rethrown, so the completion delegate still refreshes the list.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

            try
            {
                // Delete separator
                ScanChannel.DeleteSeparator(deleteSepIndex - 1);
            }

            catch (FaultException<PSCProcException> ex)
            {
                // message
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MERGE_DOC);

                // log
                LoggerPSC.Default.Error(string.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to DeleteSeparator.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// Marks the specified b mark.
        /// </summary>
        /// <param name="bMark">The b mark.</param>
        private void Mark(bool? bMark)
        {
            // A bMark of true selects MARK, while false or null selects UNMARK. bMark also goes to
            // RunWorkerAsync, so the DoWork handler receives it as e.Argument. Buttons are
            // disabled before the mode is set. The completion delegate calls DoneEdit and then
            // ResetButtonStatus.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));

            try
            {
                SetButtonStatus(CommonFunc.PROCESS_TYPE.MARK);

                if (bMark == true)
                {
                    GlobalVariablesModel.m_MarkMode = Const.MARK_MODE.MARK;
                }
                else
                {
                    GlobalVariablesModel.m_MarkMode = Const.MARK_MODE.UNMARK;
                }

                SetMarkVisibility();

                // Create BackgroundWorker
                Worker = new BackgroundWorker();

                // Define BackgroundWorker action
                doHandler = Worker_MarkWork;
                Worker.DoWork += doHandler;

                // BackgroundWorker Supports Cancellation
                Worker.WorkerSupportsCancellation = false;

                // Define BackgroundWorker action completed action
                compHandler = null;
                compHandler = delegate
                    {
                        if (Worker != null)
                        {
                            // Remove RunWorkerCompleted action
                            Worker.RunWorkerCompleted -= compHandler;

                            // Remove doHandler action
                            Worker.DoWork -= doHandler;

                            // Remove chgHandler action
                            Worker.ProgressChanged -= chgHandler;
                        }

                        // DoneEdit runs before the buttons are re-enabled.
                        ScanChannel.DoneEdit();

                        ResetButtonStatus(false, true);
                    };

                //Add RunWorkerCompleted action
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync(bMark);
                    }
                    catch (Exception ex)
                    {
                        // log
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> exa)
            {
                // DoneEdit is called on the fault path too, before the message is shown.
                ScanChannel.DoneEdit();

                // The two codes only choose which log text is written; any other code is not
                // logged here but is still shown by ShowScanErrorMessage.
                switch (exa.Detail.ErrorCode)
                {
                    case 1131://mark
                        LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", 1131));
                        break;
                    case 1132://unmark
                        LoggerPSC.Default.Error(string.Format("Failed to Unmark.ErrorCode:{0}", 1132));
                        break;
                }

                // message
                Utilities.Instance.ShowScanErrorMessage(exa.Detail, CommonFunc.PROCESS_TYPE.MARK);

                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // log
                LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }
    }
}
