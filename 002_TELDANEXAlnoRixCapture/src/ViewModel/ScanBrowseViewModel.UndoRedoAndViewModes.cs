/*
 * Runs undo, redo and display-mode switches for the scan browse screen, each by creating a fresh
 * BackgroundWorker held in the shared Worker, doHandler and compHandler fields. Undo and Redo
 * first check a guard, record the mode globally and update the buttons. They then send the edit to
 * ScanChannel on the worker thread. When the worker completes, a handler refreshes the stream
 * count and either calls DisplaySharp or rebuilds the item list and its check state, then restores
 * the buttons. The view switches save the selected indexes and fit mode into GlobalVariablesModel,
 * let the worker replace the workspace through the UI dispatcher, and release memory on
 * completion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.View;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Control.Interface;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Undo
        /// </summary>
        public void Undo()
        {
            // Starts an undo without blocking the caller: it returns as soon as the worker is
            // started, and the list refresh happens later, when RunWorkerCompleted raises the
            // handler built below.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            // Captured by the completion lambda, so the selection state at the moment Undo is
            // called decides, after the edit, whether one item is re-checked or checks are
            // recounted over the whole list.
            bool bSingleSelectedState = false;

            try
            {

                // Does nothing while buttons are disabled, undo is unavailable, the separator
                // window is open or the event block list is shown. Only the end log is written,
                // and no mode, button or worker state is changed.
                if (ButtonEnabled == false || IsUndoEnabled == false || IsSeparatorWinVisible || EventBlockListVisibility)
                {
                    LoggerPSC.Default.Debug(
                        string.Format("ScanBrowseViewModel.cs {0}:End",
                        MethodBase.GetCurrentMethod()));
                    return;
                }

                // Only a count of exactly one sets the flag; zero or several selected pages leave
                // it false, and the refresh then recounts with mode 2 instead of re-checking a
                // single item.
                if (SelectedPageCount == 1)
                {
                    //1ページ選択時はITEMに対して変更処理を行うので、
                    //起動前の1ページ目にチェックがついたものとして、
                    //undo/redo後に強制的に1ページ目にチェックをいれる
                    //起動後のサムネイル選択はReleaseMemmoryで行うので以下の関数では行わない
                    bSingleSelectedState = true;
                }

                // Written to the shared global before the UI is updated; Redo writes REDO to the
                // same field, so it holds whichever operation ran last.
                GlobalVariablesModel.m_UndoRedoMode = Const.UNDOREDO_MODE.UNDO;

                //Set UI
                SetUndoRedoVisibility();
                // Puts the buttons into their undo-in-progress state; ResetButtonStatus(false,
                // true), in the completion handler or the fault path, restores them.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.UNDO);

                // A new worker is created on every call and replaces whatever the shared Worker
                // field held; the handlers are kept in fields so the completion handler can detach
                // them again.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_UndoWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Raised through the synchronization context captured when RunWorkerAsync is
                // called. Worker_UndoWork catches its own exceptions, so this handler runs the
                // normal refresh whether or not the edit succeeded.
                compHandler = delegate
                {
                    // Detaches through the shared fields, so those fields must still refer to this
                    // worker and its handlers when it completes.
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //Resident m_iCurrentMultiStreamNumber Fromが1以上の時は再起動したStreamに変更する
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        // The maximum stream count is re-read only when the current stream is not
                        // 1; on stream 1 the cached m_iMaxMultiStreamNum is compared as it is.
                        this.m_iMaxMultiStreamNum = Util.WorkSpaceInstance.Instance.GetMaxStreamCount();
                    }

                    //Resident m_iCurrentMultiStreamNumber Fromが１以上の時
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                    {
                        //サムネイル一覧ボタンを押下
                        DisplaySharp(1, false);
                    }
                    else
                    {
                        // Reached when the current stream is within the maximum, e.g. stream 2
                        // with a maximum of 3. Stream 3 with a maximum of 2 gives 3 > 2 and takes
                        // the DisplaySharp branch instead. The list is rebuilt here before any
                        // index into itemViewModel is used.
                        SetScanViewModel();
                        if (itemViewModel != null && itemViewModel.Count > 0)
                        {
                            if (bSingleSelectedState)
                            {
                                // Keeps the stored index inside a list that may have shrunk after
                                // the edit. Example: with index 5 and 3 items, 5 > 2, so the
                                // selection falls back to item 0 and its scan-job index is taken
                                // from that item's IndexItem.
                                if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                                {
                                    m_iSingleSelectedIndex = 0;
                                    m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                                }
                                // The index is in range here; the single item is checked and then
                                // passed alone to CountCheckedDocuments with mode 1.
                                itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                                List<ScanBrowseItemViewModel> items = new List<ScanBrowseItemViewModel>();
                                items.Add(itemViewModel[m_iSingleSelectedIndex]);
                                //Fromから遷移した場合で、選択部が漏れていたら移動
                                if (view != null)
                                {
                                    // Queued at Input priority instead of run at once, so the
                                    // scrolling happens after this handler returns and brings the
                                    // item just checked into view.
                                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                    {
                                        view.ScrollViewToLastCheckedItem();
                                        view.ScrollView();
                                    }));
                                }
                                CountCheckedDocuments(1, false, false, items);
                            }
                            else
                            {
                                // Several or no pages were selected before the edit, so counting
                                // uses mode 2 without an item list.
                                CountCheckedDocuments(2, false);
                            }
                        }
                        else
                        {
                            // A null or empty list also counts with mode 2, and no item is
                            // checked.
                            CountCheckedDocuments(2, false);
                        }
                        SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                    }
                    // Runs after both branches, so the buttons are restored whether the list was
                    // rebuilt or DisplaySharp was called.
                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format(
                            "Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                // Catches a typed service fault thrown on this thread while the undo is being set
                // up. Faults from the edit itself are handled inside Worker_UndoWork. This path
                // repeats the completion handler's refresh, then shows the fault as an undo error
                // and restores the buttons.
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Undo Edit.ErrorCode:{0}", faultEx.Detail.ErrorCode));

                //Resident m_iCurrentMultiStreamNumber Fromが1以上の時は再起動したStreamに変更する
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                {
                    // The same stream-count check as in the completion handler: re-read unless the
                    // current stream is 1.
                    this.m_iMaxMultiStreamNum = Util.WorkSpaceInstance.Instance.GetMaxStreamCount();
                }

                //Resident m_iCurrentMultiStreamNumber Fromが１以上の時
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                {
                    //サムネイル一覧ボタンを押下
                    DisplaySharp(1, false);
                }
                else
                {
                    // Rebuilds the list before the single-selection index is checked against its
                    // new size.
                    SetScanViewModel();
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        if (bSingleSelectedState)
                        {
                            // Same fallback as in the completion handler: an index past the last
                            // item resets the selection to item 0.
                            if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                            {
                                m_iSingleSelectedIndex = 0;
                                m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                            }
                            itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                            List<ScanBrowseItemViewModel> items = new List<ScanBrowseItemViewModel>();
                            items.Add(itemViewModel[m_iSingleSelectedIndex]);
                            //Fromから遷移した場合で、選択部が漏れていたら移動
                            if (view != null)
                            {
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                {
                                    view.ScrollViewToLastCheckedItem();
                                    view.ScrollView();
                                }));
                            }
                            CountCheckedDocuments(1, false, false, items);
                        }
                        else
                        {
                            CountCheckedDocuments(2, false);
                        }
                    }
                    else
                    {
                        CountCheckedDocuments(2, false);
                    }

                    SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                }
                // The error is shown after the view has been refreshed and before the buttons are
                // re-enabled.
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.UNDO, false);
                ResetButtonStatus(false, true);
            }
            catch (System.Exception ex)
            {
                // Other exceptions are only logged; no refresh, message or button reset is done on
                // this path.
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Undo.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Undo処理
        /// </summary>
        private void Worker_UndoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and makes the one blocking call to the scan service's
            // undo. Exceptions from that call are caught here, so the worker finishes without an
            // Error, and the completion handler's refresh still runs.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            try
            {
                ScanChannel.EditUndo();
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                // A typed fault is shown to the user as an undo error from the worker thread, then
                // logged with its error code.
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.UNDO, false);
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Worker_UndoWork.ErrorCode:{0}", faultEx.Detail.ErrorCode));
            }
            catch (System.Exception ex)
            {
                // Any other exception is logged only and not shown to the user.
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Worker_UndoWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Redo
        /// </summary>
        public void Redo()
        {
            // Mirrors Undo step for step. It differs only in checking IsRedoEnabled, in the REDO
            // mode and process type, and in running Worker_RedoWork, which calls EditRedo.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            bool bSingleSelectedState = false;

            try
            {
                // The same guard as in Undo, but it checks redo availability; a blocked call
                // changes no state.
                if (ButtonEnabled == false || IsRedoEnabled == false || IsSeparatorWinVisible || EventBlockListVisibility)
                {
                    LoggerPSC.Default.Debug(
                        string.Format("ScanBrowseViewModel.cs {0}:End",
                        MethodBase.GetCurrentMethod()));
                    return;
                }

                if (SelectedPageCount == 1)
                {
                    //1ページ選択時はITEMに対して変更処理を行うので、
                    //起動前の1ページ目にチェックがついたものとして、
                    //undo/redo後に強制的に1ページ目にチェックをいれる
                    //起動後のサムネイル選択はReleaseMemmoryで行うので以下の関数では行わない
                    bSingleSelectedState = true;
                }

                // Overwrites the UNDO value that an earlier Undo may have left in this shared
                // field.
                GlobalVariablesModel.m_UndoRedoMode = Const.UNDOREDO_MODE.REDO;

                //Set UI
                SetUndoRedoVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.REDO);

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_RedoWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Identical to Undo's completion handler: it detaches itself, refreshes the stream
                // count, rebuilds or redirects the view and restores the buttons.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //Resident m_iCurrentMultiStreamNumber Fromが1以上の時は再起動したStreamに変更する
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        this.m_iMaxMultiStreamNum = Util.WorkSpaceInstance.Instance.GetMaxStreamCount();
                    }

                    //Resident m_iCurrentMultiStreamNumber Fromが１以上の時
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                    {
                        //サムネイル一覧ボタンを押下
                        DisplaySharp(1, false);
                    }
                    else
                    {
                        SetScanViewModel();
                        if (itemViewModel != null && itemViewModel.Count > 0)
                        {
                            if (bSingleSelectedState)
                            {
                                // Example: index 4 with 2 items left after redo gives 4 > 1, so
                                // the selection returns to item 0.
                                if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                                {
                                    m_iSingleSelectedIndex = 0;
                                    m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                                }
                                itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                                List<ScanBrowseItemViewModel> items = new List<ScanBrowseItemViewModel>();
                                items.Add(itemViewModel[m_iSingleSelectedIndex]);
                                //Fromから遷移した場合で、選択部が漏れていたら移動
                                if (view != null)
                                {
                                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                    {
                                        view.ScrollViewToLastCheckedItem();
                                        view.ScrollView();
                                    }));
                                }
                                CountCheckedDocuments(1, false, false, items);
                            }
                            else
                            {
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
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format(
                            "Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                // Setup-time service faults get the same refresh as Undo's fault path, and the
                // message is shown with the REDO process type.
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Redo Edit.ErrorCode:{0}", faultEx.Detail.ErrorCode));
                //Resident m_iCurrentMultiStreamNumber Fromが1以上の時は再起動したStreamに変更する
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                {
                    this.m_iMaxMultiStreamNum = Util.WorkSpaceInstance.Instance.GetMaxStreamCount();
                }

                //Resident m_iCurrentMultiStreamNumber Fromが１以上の時
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > m_iMaxMultiStreamNum)
                {
                    //サムネイル一覧ボタンを押下
                    DisplaySharp(1, false);
                }
                else
                {
                    SetScanViewModel();
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        if (bSingleSelectedState)
                        {
                            if (m_iSingleSelectedIndex > itemViewModel.Count - 1)
                            {
                                m_iSingleSelectedIndex = 0;
                                m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                            }
                            itemViewModel[m_iSingleSelectedIndex].isChecked = true;
                            List<ScanBrowseItemViewModel> items = new List<ScanBrowseItemViewModel>();
                            items.Add(itemViewModel[m_iSingleSelectedIndex]);
                            //Fromから遷移した場合で、選択部が漏れていたら移動
                            if (view != null)
                            {
                                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                                {
                                    view.ScrollViewToLastCheckedItem();
                                    view.ScrollView();
                                }));
                            }
                            CountCheckedDocuments(1, false, false, items);
                        }
                        else
                        {
                            CountCheckedDocuments(2, false);
                        }
                    }
                    else
                    {
                        CountCheckedDocuments(2, false);
                    }
                    SetStatusMessage(-1, Const.STATUSMSGFLG.MAINVIEW, "", 0);
                }
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.REDO, false);
                ResetButtonStatus(false, true);
            }
            catch (System.Exception ex)
            {
                // Other exceptions are only logged, as in Undo.
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Redo.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Redo処理
        /// </summary>
        private void Worker_RedoWork(object sender, DoWorkEventArgs e)
        {
            // The worker-thread body for redo; like Worker_UndoWork, it keeps every exception
            // inside so the completion handler always receives a normal result.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            try
            {
                ScanChannel.EditRedo();
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                // The fault is reported as a redo error before it is logged.
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.REDO, false);
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Worker_RedoWork.ErrorCode:{0}", faultEx.Detail.ErrorCode));
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Worker_RedoWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Browse
        /// </summary>
        private void Browse()
        {
        }

        /// <summary>
        /// サムネイル一覧ボタン押下処理
        /// </summary>
        private void ThumbnailView()
        {
            // Switches the browse screen to the thumbnail workspace. State is written into
            // GlobalVariablesModel first, and the workspace swap itself is done by
            // Worker_ThumbnailViewWork on the UI dispatcher.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            try
            {
                //Set Viewer Image or Thumbnail
                GlobalVariablesModel.m_iCurrentIndex = m_iSingleSelectedIndex;
                // Both the list index and the scan-job index of the single selection are copied,
                // so the two globals refer to the same page.
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iSingleSelectedIndexInScanJob;

                // The current fit mode is saved to m_TempFitToMode before the display mode
                // changes, so it keeps the value in use while browsing.
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.THUMBNAIL;
                SetDisplayModeVisibility();

                // The buttons stay in the thumbnail-switch state until the completion handler
                // calls ResetButtonStatus.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.THUMBNAIL_VIEW);

                // The viewer image is disposed before the worker replaces the workspace.
                ViewImageInstance.DisposeImage();

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_ThumbnailViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Runs after the workspace swap has finished, because the worker body waits on a
                // synchronous dispatcher call. The buttons are restored first, then
                // ReleaseMemory(true) runs.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    ReleaseMemory(true);
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format(
                            "Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(
                    "Failed to ThumbnailView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        private void Worker_ThumbnailViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            try
            {
                // DoWork runs off the UI thread, but every step here touches WPF objects, so the
                // whole body is marshalled with a synchronous Dispatcher.Invoke at Background
                // priority. The worker thread waits until the swap is done. The "" argument only
                // satisfies Action<string> and is not read.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    // This view model is handed to WorkSpaceInstance before the workspace list
                    // holding it is cleared.
                    Util.WorkSpaceInstance.Instance.setBrowseView(this);
                    ScanThumbnailViewModel workspace = new ScanThumbnailViewModel();
                    ObservableCollection<WorkspaceViewModel> list = Util.WorkSpaceInstance.Instance.getInstance();
                    // Clearing the list leaves the new view model as its only entry. Clearing
                    // InputBindings drops every key and mouse binding registered on the main
                    // window before the new workspace is activated.
                    list.Clear();
                    System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                    list.Add(workspace);
                    // The new workspace is added to the list first and then made active.
                    SetActiveWorkspace(workspace);

                    //ビュー削除
                    workspace = null;
                }), "");
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Worker_ThumbnailViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Nページ表示ボタン押下処理
        /// </summary>
        public void FullPageView()
        {
            // Switches to the N-page view the same way ThumbnailView switches to thumbnails, with
            // the FULLPAGE display mode and an extra field-mode step.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            try
            {
                //Set Viewer Image or Thumbnail
                GlobalVariablesModel.m_iCurrentIndex = m_iSingleSelectedIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iSingleSelectedIndexInScanJob;

                // The same fit-mode save as in the thumbnail switch, done before the display mode
                // changes.
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.FULLPAGE;
                SetDisplayModeVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.N_PAGE_VIEW);
                ViewImageInstance.DisposeImage();
                //Set Field
                if (WorkSpaceInstance.Instance.CheckIsIndexMode() || GlobalVariablesModel.IsBasicHasFieldToShow())
                {
                    // Set only when index mode is on or basic fields exist to show; otherwise
                    // m_iToMultiImage keeps its previous value.
                    GlobalVariablesModel.MFIELD.m_iToMultiImage = Const.FIELD_MODE.BROWSETOFULLPAGE;
                }

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_FullPageViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Like the thumbnail switch: it runs after the full-page workspace is in place,
                // restores the buttons and then releases memory.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    ReleaseMemory(true);
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format(
                            "Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(
                    "Failed to FullPageView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        private void Worker_FullPageViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:Start",
                MethodBase.GetCurrentMethod()));

            try
            {
                // The same synchronous UI-thread swap as Worker_ThumbnailViewWork, but it installs
                // a ScanFullPageViewModel.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Util.WorkSpaceInstance.Instance.setBrowseView(this);
                    ScanFullPageViewModel workspace
                            = new ScanFullPageViewModel();
                    ObservableCollection<WorkspaceViewModel> list = Util.WorkSpaceInstance.Instance.getInstance();
                    list.Clear();
                    // Key and mouse bindings on the main window are cleared before the full-page
                    // workspace is added and activated.
                    System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                    list.Add(workspace);
                    SetActiveWorkspace(workspace);

                    //ビュー削除
                    workspace = null;
                }), "");
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(
                    "Failed to Worker_FullPageViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ２ページ表示ボタン押下処理
        /// </summary>
        private void TwoPageView()
        {
            // Switches to the two-page view with the same steps as the other view switches, using
            // the TWOPAGE mode. Unlike FullPageView, it leaves the field mode unchanged.
            LoggerPSC.Default.Debug(
                 string.Format("ScanBrowseViewModel.cs {0}:Start",
                 MethodBase.GetCurrentMethod()));

            try
            {
                //Set Viewer Image or Thumbnail
                GlobalVariablesModel.m_iCurrentIndex = m_iSingleSelectedIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iSingleSelectedIndexInScanJob;

                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                // The display mode is set after the fit mode is saved, matching the order used in
                // the other switches.
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.TWOPAGE;
                SetDisplayModeVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.TWO_PAGE_VIEW);
                ViewImageInstance.DisposeImage();

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_TwoPageViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // The completion is identical to the other view switches: it detaches the
                // handlers, restores the buttons, then calls ReleaseMemory(true).
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    ReleaseMemory(true);
                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // The worker is new, so it is started once here; an exception while
                        // starting it is only logged.
                        Worker.RunWorkerAsync();
                    }
                    catch (System.Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format(
                            "Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(
                    "Failed to TwoPageView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(
                string.Format("ScanBrowseViewModel.cs {0}:End",
                MethodBase.GetCurrentMethod()));
        }
    }
}
