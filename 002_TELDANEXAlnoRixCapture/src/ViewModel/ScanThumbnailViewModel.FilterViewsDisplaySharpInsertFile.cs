/*
 * Runs three page filters (mark, unindexed, insert from file) and the display-mode switch for the
 * scan thumbnail list. The two filter actions and file insertion share one pattern: the action
 * checks that its button is enabled, records the mode in GlobalVariablesModel, and locks the
 * buttons. It then runs the scan-channel call on a fresh BackgroundWorker stored in the shared
 * Worker, doHandler and compHandler fields. The completion handler detaches those handlers,
 * rebuilds the item list with SetScanViewModel, restores a checked selection and calls
 * ResetButtonStatus. DisplaySharp works synchronously and only rebuilds and reselects the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region Public Method
        // MarkView
        private void MarkView()
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // A disabled global button state or a disabled mark-view command makes this a
                // no-op, so keyboard or command triggers cannot start a filter while another
                // action holds the buttons.
                if (ButtonEnabled == false || IsMarkViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return;
                }

                // The filter mode is written to the shared global before SetFilterVisibility runs,
                // so the visibility refresh reads the new mode.
                TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERMARK;
                SetFilterVisibility();

                // The buttons are locked for the whole background run and unlocked only at the end
                // of the completion handler.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.MarkView);
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_MarkViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // The handler removes itself through the compHandler field, so that field must
                // still hold this lambda when the worker completes; assigning compHandler for
                // another action before then would detach the wrong delegate.
                compHandler = (s, e) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // The worker catches its own exceptions, so this rebuild runs whether or not
                    // SetFilter succeeded, and the list reflects whatever filter the channel now
                    // holds.
                    SetScanViewModel();
                    // When the filter leaves at least one page, the first item becomes the single
                    // checked item; with none, the no-result message is shown and a count is taken
                    // over an empty selection.
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        List<ScanThumbnailItemViewModel> thumbnailItemViewModel = new List<ScanThumbnailItemViewModel>();

                        ScanViewMainTextVisibility = false;
                        itemViewModel[0].isChecked = true;
                        thumbnailItemViewModel.Add(itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, thumbnailItemViewModel);
                    }
                    else
                    {
                        ScanViewMainTextVisibility = true;
                        ScanViewMainText = TELDANEX.AlnoRix.Capture.Properties.Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }
                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;
                // A newly created worker is never busy here, so the call is always attempted; a
                // failure to start is only logged and leaves the buttons locked.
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
                LoggerPSC.Default.Error(String.Format("Failed to MarkView.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// DoWork body: runs off the calling thread and asks the scan channel to apply the mark
        /// filter; the completion handler set up in MarkView reads the result back.
        /// </summary>
        private void Worker_MarkViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.MARK);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault carries a PSCProcException detail, which is shown to the user
                // and its error code logged; any other exception is only logged, and completion
                // still follows.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.MarkView, false);
                LoggerPSC.Default.Error(String.Format("Failed to Worker_MarkViewWork.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to MarkView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        // UnIndexedView
        private void UnIndexedView()
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // Same guard as MarkView, checked against the unindexed-view command's own enabled
                // flag.
                if (ButtonEnabled == false || IsUnIndexedViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return;
                }

                // Records the unindexed filter in the shared global mode before the visibility
                // refresh and the background filter call.
                TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERUNINDEXED;
                SetFilterVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.UnIndexedView);
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_UnIndexedViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Mirrors MarkView's completion: detach the shared handlers, rebuild the list,
                // then check the first remaining page or show the no-result text.
                compHandler = (s, e) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    SetScanViewModel();
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        List<ScanThumbnailItemViewModel> thumbnailItemViewModel = new List<ScanThumbnailItemViewModel>();

                        ScanViewMainTextVisibility = false;
                        itemViewModel[0].isChecked = true;
                        thumbnailItemViewModel.Add(itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, thumbnailItemViewModel);
                    }
                    else
                    {
                        ScanViewMainTextVisibility = true;
                        ScanViewMainText = TELDANEX.AlnoRix.Capture.Properties.Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }
                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;
                // The worker was created just above, so this check always passes and the start is
                // always attempted.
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
                LoggerPSC.Default.Error(String.Format("Failed to UnIndexedView.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// DoWork body for the unindexed filter; errors are handled here, so the completion handler
        /// always runs its rebuild.
        /// </summary>
        private void Worker_UnIndexedViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.UNINDEXED);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The fault detail drives the error message shown for this process type, and the
                // ErrorCode goes to the log.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.UnIndexedView, false);
                LoggerPSC.Default.Error(String.Format("Failed to Worker_UnIndexedViewWork.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to UnIndexedView.ErrorCode:{0}", ex.Message));
            }
           LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        // DisplaySharp
        private void DisplaySharp(int iSharp, bool bSingleSelectedState)
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            try
            {
                // The mode must be stored before the visibility and list rebuild below, because
                // both read it from GlobalVariablesModel.
                GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(iSharp);

                SetDisplaySharpVisibility();

                SetScanViewModel();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                // m_iSingleSelectedIndexInScanJob is a scan-job index; a negative value means
                // there is no single selection to restore.
                if (bSingleSelectedState && m_iSingleSelectedIndexInScanJob >= 0)
                {
                    // The remembered scan-job index is mapped to its index under the new display
                    // mode, and then to a position in itemViewModel, before the item is checked.
                    int iSelected = WorkSpaceInstance.Instance.GetDisplaySharpIndexInScanJob(m_iSingleSelectedIndexInScanJob);
                    int iCurrSelectedIndex = GetCurrentSelectedIndex(iSelected);
                    itemViewModel[iCurrSelectedIndex].isChecked = true;
                    List<ScanThumbnailItemViewModel> thumbnailItemViewModel = new List<ScanThumbnailItemViewModel>();
                    thumbnailItemViewModel.Add(itemViewModel[iCurrSelectedIndex]);
                    CountCheckedDocuments(1, false, false, thumbnailItemViewModel);
                }
                else
                {
                    CountCheckedDocuments(2, false);
                }

                // Clears every key and mouse binding on the main window.
                Application.Current.MainWindow.InputBindings.Clear();

                // When the current multi-stream number is 1, focus returns to the main window. The
                // call is queued at SystemIdle priority, so it runs after pending input, layout
                // and render work from the rebuild.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, (Action<string>)(s =>
                    {
                        Application.Current.MainWindow.Focus();
                    }), "");
                }

                // Resets the shift-click range anchor to the current scan-job index and clears the
                // keyboard-focused item, because old positions no longer match the rebuilt list.
                shiftSelectFirstIndex = GlobalVariablesModel.m_iCurrentIndexScanJob;
                m_iScanItemFocusedIndex = -1;
                LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to DisplaySharp.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        // Insert
        private void InsertFile()
        {
            LoggerPSC.Default.Debug(String.Format("{0} {1}:Start", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            // These locals are declared outside the try so the completion closure and the fault
            // handler can compare page counts and reuse the insert position.
            int iOldPageCount = 0;
            int iInsertFileIndex = -1;
            int iTempIndex = -1;
            try
            {
                if (ButtonEnabled == false || IsInsertFileEnabled == false)
                {
                    LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return;
                }

                // The page count is taken before anything changes; whether pages were added is
                // judged only by comparing it with the count afterwards.
                iOldPageCount = ScanChannel.GetPageCount();
                GlobalVariablesModel.m_FileMode = TELDANEX.AlnoRix.Capture.Util.Const.FILE_MODE.INSERTFILE;
                SetFileVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.INSERTFILE);
                // The insert position is read before the dialog opens and is captured by the
                // completion closure, so later indicator moves do not affect where the new pages
                // get selected.
                iTempIndex = GetVerticalIndicatorPageIndex();
                MainWindow mainWin = Application.Current.MainWindow as MainWindow;
                mainWin.resetFlag();

                // A null path means the dialog returned no file. That path skips the worker,
                // recounts and unlocks the buttons at once.
                InsertFilePath = TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.OpenLocalFileDialog();
                if (InsertFilePath != null)
                {
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_InsertFileWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    // Runs when the background insert finishes. If the page count changed, it
                    // commits the edit, rebuilds the list and selects the new pages. Otherwise it
                    // only recounts the checked pages.
                    compHandler = (s, e) =>
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        int iNewPageCount = ScanChannel.GetPageCount();
                        if (iNewPageCount != iOldPageCount)
                        {
                            // DoneEdit is called before SetScanViewModel, so the rebuilt list is
                            // read after the edit has been committed.
                            ScanChannel.DoneEdit();
                            SetScanViewModel();
                            // bImageFromFile becomes false on the Pro version and true otherwise.
                            bImageFromFile = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.IsPSCProVersion() ? false : true;

                            // This branch covers an indicator that sits on an item with a
                            // following item. With 5 items and iTempIndex 2, the candidate start
                            // is the IndexItem of item 3. An indicator at -1 or on the last item
                            // falls to the else branch.
                            if (iTempIndex >= 0 && iTempIndex < itemViewModel.Count - 1)
                            {
                                iInsertFileIndex = itemViewModel[iTempIndex + 1].IndexItem;
                                // && binds tighter than ||, so this is (item above 0 AND separator
                                // changes between the previous and the indicator item AND the
                                // previous item shows its after-adorner) OR (pages are selected
                                // AND the separator changes between the indicator item and the
                                // next item). When it holds, selection starts at
                                // m_iDocAddFileIndex instead.
                                if (iTempIndex > 0 && (ScanChannel.GetPageInfo(itemViewModel[iTempIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iTempIndex].IndexItem).SeparatorIndex)
                                    && itemViewModel[iTempIndex - 1].AdornerVisibleAfter == true || (SelectedPageCount > 0
                                     && ScanChannel.GetPageInfo(itemViewModel[iTempIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(iInsertFileIndex).SeparatorIndex))
                                {
                                    SelectNewImage(m_iDocAddFileIndex, iNewPageCount - iOldPageCount);
                                }
                                else
                                {
                                    // With no pages selected, the new pages are selected from the
                                    // indicator item's own index; with a selection, they are
                                    // selected from the following item's index.
                                    if (SelectedPageCount <= 0)
                                    {
                                        iInsertFileIndex = itemViewModel[iTempIndex].IndexItem;
                                    }
                                    SelectNewImage(iInsertFileIndex, iNewPageCount - iOldPageCount);
                                }
                            }
                            else
                            {
                                // Here the new pages are treated as appended: with 10 pages before
                                // and 13 after, SelectNewImage selects 3 pages starting at index
                                // 10.
                                SelectNewImage(iOldPageCount, iNewPageCount - iOldPageCount);
                            }

                            if (this.view != null)
                            {
                                // Scrolling is posted at Input priority so it runs after the list
                                // rebuilt above has been handed to the dispatcher.
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() =>
                                {
                                   this.view.ScrollView();
                                }));
                            }
                        }
                        else
                        {
                           // An unchanged page count means the insert added nothing, so the
                           // existing selection is only recounted.
                           CountCheckedDocuments(1, false);
                        }
                        ResetButtonStatus(false, true);
                    };
                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            // iTempIndex is passed as the worker argument, so the DoWork handler
                            // receives the same position the completion closure uses.
                            Worker.RunWorkerAsync(iTempIndex);
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    CountCheckedDocuments(1, false);
                    ResetButtonStatus(false, true);
                    LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return;
                }
                // Logged once the worker has been started, with the job ID and the document type's
                // XML name; the cancelled-dialog path returns before reaching it.
                LoggerPSC.Default.Info(String.Format("ScanThumbnailViewModel.cs P0E003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault on this thread can come after pages have already been added, so
                // the page counts are compared again and any new pages are selected with the same
                // position rules as the completion handler.
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    SetScanViewModel();

                    if (iTempIndex >= 0 && iTempIndex < itemViewModel.Count - 1)
                    {
                        iInsertFileIndex = itemViewModel[iTempIndex + 1].IndexItem;
                        if (iTempIndex > 0 && (ScanChannel.GetPageInfo(itemViewModel[iTempIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iTempIndex].IndexItem).SeparatorIndex)
                            && itemViewModel[iTempIndex - 1].AdornerVisibleAfter == true || (SelectedPageCount > 0
                             && ScanChannel.GetPageInfo(itemViewModel[iTempIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(iInsertFileIndex).SeparatorIndex))
                        {
                            SelectNewImage(m_iDocAddFileIndex, iNewPageCount - iOldPageCount);
                        }
                        else
                        {
                            if (SelectedPageCount <= 0)
                            {
                                iInsertFileIndex = itemViewModel[iTempIndex].IndexItem;
                            }
                            SelectNewImage(iInsertFileIndex, iNewPageCount - iOldPageCount);
                        }
                    }
                    else
                    {
                        SelectNewImage(iOldPageCount, iNewPageCount - iOldPageCount);
                    }

                    if (this.view != null)
                    {
                        App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() =>
                        {
                            this.view.ScrollView();
                        }));
                    }
                }
                else
                {
                   CountCheckedDocuments(1, false);
                }

                // The error message is shown after the list has been brought up to date, and the
                // buttons are then unlocked.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.INSERTFILE, false);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to execPageInsert.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged.
                LoggerPSC.Default.Error(String.Format("Failed to InsertFile.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("{0} {1}:End", "ScanThumbnailViewModel.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }
        #endregion
    }
}
