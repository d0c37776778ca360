/*
 * Runs the two-page scan screen's redo command, its switches to the browse, thumbnail and
 * full-page screens, and its zoom and fit-to-scale commands. Redo and the three screen switches
 * share one pattern. Shared GlobalVariablesModel and button state are updated on the calling
 * thread, then a new BackgroundWorker is started. Its DoWork does the service call or screen
 * change, and its completion handler detaches the shared handler fields and calls
 * ResetButtonStatus. Worker_UndoWork is the matching DoWork body for undo. The slider and
 * fit-to-scale commands run synchronously.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Util;
using System.Timers;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Reflection;

using LoggerPSC = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using App = TELDANEX.AlnoRix.Capture.App;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanTwoPageViewModelクラス
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region ＢｇＷ終了処理（Undo）

        /// <summary>
        /// Worker_UndoWorkイベント
        /// </summary>
        private void Worker_UndoWork(object sender, DoWorkEventArgs e)
        {
            // Runs as a BackgroundWorker DoWork body on a thread-pool thread. Exceptions from
            // EditUndo are caught here, so they never reach RunWorkerCompletedEventArgs.Error, and
            // any completion handler runs the same way on success or failure.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                ScanChannel.EditUndo();
            }
            catch (FaultException<PSCProcException> fe)
            {
                // A service fault carries a PSCProcException detail, which is shown to the user as
                // an undo error before its error code is logged.
                Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.ACT_EDITUNDO, false);
                LoggerPSC.Default.Error(string.Format("Failed to Worker_UndoWork.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, with no message to the user.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_UndoWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region ＢｇＷ終了処理（Redo）

        /// <summary>
        /// Redoボタン処理
        /// </summary>
        public void Redo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            //変数宣言
            int iMaxMultiNum = 1;

            // iMaxMultiNum starts at 1 and is captured by the completion handler. It is raised
            // only when the current multi-stream number is not 1, so for stream 1 the later test
            // is 1 > 1, which falls through to the page refresh.
            try
            {
                // Proceeds only when both the general ButtonEnabled flag and IsRedoEnabled are
                // true. Otherwise it logs its own End marker, because the early return skips the
                // one at the bottom.
                if ((ButtonEnabled == false) || (IsRedoEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                //Redoのモードを設定する
                GlobalVariablesModel.m_UndoRedoMode = Const.UNDOREDO_MODE.REDO;
                // The redo mode is stored in the shared GlobalVariablesModel before the undo/redo
                // visibility and button updates that follow.
                SetUndoRedoVisibility();
                // SetButtonStatus with ACT_EDITREDO is paired with ResetButtonStatus(false, true),
                // which is called both in the completion handler and in the fault path below.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ACT_EDITREDO);

                // A fresh worker is made for each redo. Worker, doHandler and compHandler are
                // shared fields that the screen-switch commands also assign, so the completion
                // handler detaches whatever those fields hold when it runs.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_RedoWork);
                Worker.DoWork += doHandler;
                // Cancellation is off, so once started the redo runs until EditRedo returns.
                Worker.WorkerSupportsCancellation = false;
                compHandler = null;
                // When RunWorkerAsync is called from the UI thread, BackgroundWorker raises
                // RunWorkerCompleted back on that thread, so this handler can update view state
                // directly.
                compHandler = delegate(object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        // All three handlers are detached so the worker keeps no references to
                        // this view model. Removing chgHandler when it was never added has no
                        // effect.
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //画面表示
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        // Example: with stream number 3 and a page maximum of 2, iMaxMultiNum
                        // becomes 2 and 3 > 2 selects DisplaySharp(1). With a maximum of 3, the
                        // page is redrawn instead.
                        iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                    }
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum)
                    {
                        // The selected stream is beyond what the page now holds, so display falls
                        // back to stream 1.
                        DisplaySharp(1);
                    }
                    else
                    {
                        // The displayable page count is re-read after the redo, since the earlier
                        // value may no longer match the workspace.
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        // The current index is kept only when 0 <= index < total. For example,
                        // with a total of 5, index 4 stays and index 5 takes the else branch.
                        if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                        {
                            // The scan-job index is derived from the display index, so it must be
                            // refreshed before SetMultiImageSource redraws the page.
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(null, false);
                        }
                        else
                        {
                            // An out-of-range index restarts display at the first page, and its
                            // scan-job index is looked up again.
                            m_iCurrentPageIndex = 0;
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(null, false);
                        }
                    }

                    //エラーメッセージが出している場合
                    if (m_bLeftStatusMessage)
                    {
                        // m_bLeftStatusMessage decides whether the main-view status message stays
                        // shown after the redraw or is hidden.
                        SetStatusMessage(Const.STATUSMSGFLG.MAINVIEW, true);
                    }
                    else
                    {
                        //ステータスバーメッセージ非表示
                        SetStatusMessage(Const.STATUSMSGFLG.MAINVIEW, false);
                    }


                    // The filter mode is refreshed before the buttons are reset, so the button
                    // reset is the last step of the completion.
                    RefreshFilterMode();
                    ResetButtonStatus(false, true);
                };
                // The handler is attached before RunWorkerAsync, so completion cannot be missed.
                Worker.RunWorkerCompleted += compHandler;
                //Workerがビジー状態では無い場合
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // RunWorkerAsync returns at once, so Redo logs its End marker before
                        // EditRedo has finished.
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        // A failure to start the worker is only logged.
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> fe)
            {
                // This path repeats the completion handler's redraw, status-message, filter and
                // button-reset steps, with the redo error dialog added.
                LoggerPSC.Default.Error(string.Format("Failed to Redo Edit.ErrorCode:{0}", fe.Detail.ErrorCode));
                //画面表示
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                {
                    // Same stream check as the completion handler: iMaxMultiNum stays 1 unless the
                    // stream number differs from 1.
                    iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                }
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum)
                {
                    DisplaySharp(1);
                }
                else
                {
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                    {

                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(null, false);
                    }
                    else
                    {
                        m_iCurrentPageIndex = 0;
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(null, false);
                    }
                }

                //エラーメッセージが出している場合
                if (m_bLeftStatusMessage)
                {
                    SetStatusMessage(Const.STATUSMSGFLG.MAINVIEW, true);
                }
                else
                {
                    //ステータスバーメッセージ非表示
                    SetStatusMessage(Const.STATUSMSGFLG.MAINVIEW, false);
                }
                // The redo error is shown after the status bar has been updated, and before the
                // filter refresh and button reset.
                Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.ACT_EDITREDO, false);

                RefreshFilterMode();
                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged. No redraw or button reset happens on this
                // path.
                LoggerPSC.Default.Error(string.Format("Failed to Redo.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_RedoWorkイベント
        /// </summary>
        private void Worker_RedoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork body for Redo. EditRedo runs off the UI thread, and every exception is caught
            // here, so the completion handler's redraw and button reset run whether the redo
            // succeeded or not.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                ScanChannel.EditRedo();
            }
            catch (FaultException<PSCProcException> fe)
            {
                // A fault is shown as a redo error, using the detail carried by the
                // FaultException, and then its error code is logged.
                Util.Utilities.Instance.ShowScanErrorMessage(fe.Detail, CommonFunc.PROCESS_TYPE.ACT_EDITREDO, false);
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RedoWork.ErrorCode:{0}", fe.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Any other exception is only logged.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RedoWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region  参照

        /// <summary>
        /// FiMenu.Browseボタン押下 
        /// </summary>
        private void Browse()
        {
            // Switches from the two-page screen to the browse screen. State is prepared
            // synchronously here, and the workspace swap happens through Worker_BrowseViewWork.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The current fit mode is copied into m_TempFitToMode before leaving. FullPageView
                // does the same, while ThumbnailView does not.
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                // If the left page is checked, the current page's indices are stored globally. If
                // the right page is checked, the next page's indices are stored. If neither is
                // checked, the global indices keep their previous values.
                if ((isCheckedLeft == true))
                {
                    GlobalVariablesModel.m_iCurrentIndex = m_iCurrentPageIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iCurrentPageIndexInScanJob;
                }
                else if (isCheckedRight == true)
                {
                    GlobalVariablesModel.m_iCurrentIndex = m_iNextPageIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iNextPageIndexInScanJob;
                }
                // The display mode is stored in the shared model first, then the visibility and
                // button state are updated for ACT_BROWSE.
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.BROWSE;
                SetDisplayModeVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ACT_BROWSE);

                // 画像インスタンス破棄
                ViewImageInstance.DisposeImage();

                // A new worker is made and assigned to the shared Worker field. Its DoWork only
                // marshals the screen change back to the UI thread.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_BrowseViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                compHandler = null;
                // On completion, the handlers are detached, the buttons are reset, and the view's
                // memory is released. The view is then dropped so this release happens once.
                compHandler = delegate(object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    ResetButtonStatus(false, true);
                    // view is checked for null because it may already have been released and
                    // cleared.
                    if (null != view)
                    {
                        view.ReleaseMemory(true);
                        view = null;
                    }
                };
                Worker.RunWorkerCompleted += compHandler;
                //Workerがビジー状態では無い場合
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // Starts the worker. Browse returns before the screen has changed.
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
                LoggerPSC.Default.Error(string.Format("Failed to BrowseView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_BrowseViewWork
        /// </summary>
        private void Worker_BrowseViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // WPF objects belong to the UI thread, so the whole screen swap is marshalled to
                // the main window's dispatcher. Invoke blocks this worker thread until it
                // finishes. Background priority runs it after pending input and render work.
                System.Windows.Threading.Dispatcher dis = App.mainWin.Dispatcher;
                // The empty string only fills the Action<string> parameter; the lambda ignores its
                // argument.
                dis.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action<string>(
                    (s) =>
                    {
                        // シングルトンインスタンスのメンバ変数に今のスキャン画面インスタンスを入れる
                        WorkSpaceInstance.Instance.setTwoPageView(this);

                        // 次画面を作成
                        ScanBrowseViewModel vm = new ScanBrowseViewModel();
                        // setTwoPageView(this) has already stored this view model in the
                        // singleton, so it stays reachable after the workspace collection is
                        // cleared.
                        ObservableCollection<WorkspaceViewModel> o = WorkSpaceInstance.Instance.getInstance();
                        o.Clear();
                        // The collection and the main window's input bindings are cleared before
                        // the new view model is added. This drops this screen's keyboard shortcuts
                        // before the browse screen becomes active.
                        App.Current.MainWindow.InputBindings.Clear();
                        o.Add(vm);
                        // The new browse view model is made the active workspace only after it is
                        // in the collection.
                        this.SetActiveWorkspace(vm);
                        vm = null;
                        return;
                    }), "");
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the marshalled swap come back through Invoke and are logged
                // here.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_BrowseViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region  一覧

        /// <summary>
        /// FiMenu.Thumbnailボタン押下 
        /// </summary>
        private void ThumbnailView()
        {
            // Same flow as Browse, but it selects THUMBNAIL mode and leaves m_TempFitToMode
            // untouched.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The left or right selection decides which page's indices are handed to the next
                // screen. With neither selected, the previous global values remain.
                if ((isCheckedLeft == true))
                {
                    GlobalVariablesModel.m_iCurrentIndex = m_iCurrentPageIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iCurrentPageIndexInScanJob;
                }
                else if (isCheckedRight == true)
                {
                    GlobalVariablesModel.m_iCurrentIndex = m_iNextPageIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iNextPageIndexInScanJob;
                }

                // The mode is stored before the visibility and button updates for ACT_THUMBNAIL.
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.THUMBNAIL;
                SetDisplayModeVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ACT_THUMBNAIL);

                // 画像インスタンス破棄
                ViewImageInstance.DisposeImage();

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_ThumbnailViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                compHandler = null;
                // The completion handler detaches the shared handlers, resets the buttons, and
                // releases and drops the view, as in Browse.
                compHandler = delegate(object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    ResetButtonStatus(false, true);
                    if (null != view)
                    {
                        view.ReleaseMemory(true);
                        view = null;
                    }
                };
                Worker.RunWorkerCompleted += compHandler;
                //Workerがビジー状態では無い場合
                if (!Worker.IsBusy)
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
                LoggerPSC.Default.Error(string.Format("Failed to ThumbnailView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_ThumbnailViewWork
        /// </summary>
        private void Worker_ThumbnailViewWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and marshals the swap to the UI dispatcher. The workspace
            // is replaced by a new ScanThumbnailViewModel in the same order as the browse switch.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                System.Windows.Threading.Dispatcher dis = App.mainWin.Dispatcher;
                dis.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action<string>(
                    (s) =>
                    {
                        // シングルトンインスタンスのメンバ変数に今のスキャン画面インスタンスを入れる
                        WorkSpaceInstance.Instance.setTwoPageView(this);

                        // 次画面を作成
                        ScanThumbnailViewModel vm = new ScanThumbnailViewModel();
                        ObservableCollection<WorkspaceViewModel> o = WorkSpaceInstance.Instance.getInstance();
                        // Clearing the collection and input bindings before adding the thumbnail
                        // view model leaves exactly one workspace, the new one.
                        o.Clear();
                        App.Current.MainWindow.InputBindings.Clear();
                        o.Add(vm);
                        this.SetActiveWorkspace(vm);
                        vm = null;
                        return;
                    }), "");
            }
            catch (Exception ex)
            {
                // Exceptions from the marshalled swap are logged here.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ThumbnailViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region  画像毎

        /// <summary>
        /// FiMenu.TwoPageView_FullPageボタン押下 
        /// </summary>
        public void FullPageView()
        {
            // Switches to the full-page screen. It follows Browse's flow and also sets the field
            // mode when basic information has fields to show.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The fit mode is copied into m_TempFitToMode, as in Browse.
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                if ((isCheckedLeft == true))
                {
                    GlobalVariablesModel.m_iCurrentIndex = m_iCurrentPageIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iCurrentPageIndexInScanJob;
                }
                else if (isCheckedRight == true)
                {
                    GlobalVariablesModel.m_iCurrentIndex = m_iNextPageIndex;
                    GlobalVariablesModel.m_iCurrentIndexScanJob = m_iNextPageIndexInScanJob;
                }

                // FULLPAGE is stored as the display mode before the visibility and button updates
                // for ACT_FULLPAGE.
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.FULLPAGE;
                SetDisplayModeVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ACT_FULLPAGE);

                // 画像インスタンス破棄
                ViewImageInstance.DisposeImage();

                //基本情報にデータがあったら
                if (GlobalVariablesModel.IsBasicHasFieldToShow() == true)
                {
                    // This runs only when basic information has fields to show. Otherwise
                    // m_iToMultiImage keeps whatever value it already had.
                    GlobalVariablesModel.MFIELD.m_iToMultiImage = Const.FIELD_MODE.BROWSETOFULLPAGE;
                }

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_FullPageViewWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                compHandler = null;
                // The completion handler detaches the shared handlers, resets the buttons, and
                // releases and drops the view, as in the other screen switches.
                compHandler = delegate(object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    ResetButtonStatus(false, true);
                    if (null != view)
                    {
                        view.ReleaseMemory(true);
                        view = null;
                    }
                };
                Worker.RunWorkerCompleted += compHandler;
                //Workerがビジー状態では無い場合
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // Starts the worker, which swaps in the full-page view model on the UI
                        // thread.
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
                LoggerPSC.Default.Error(string.Format("Failed to FullPageView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_FullPageViewWork
        /// </summary>
        private void Worker_FullPageViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                System.Windows.Threading.Dispatcher dis = App.mainWin.Dispatcher;
                // The swap is marshalled to the main window's dispatcher at Background priority
                // and blocks until a new ScanFullPageViewModel is the only, active workspace.
                dis.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action<string>(
                    (s) =>
                    {
                        // シングルトンインスタンスのメンバ変数に今のスキャン画面インスタンスを入れる
                        WorkSpaceInstance.Instance.setTwoPageView(this);

                        // 次画面を作成
                        ScanFullPageViewModel vm = new ScanFullPageViewModel();
                        ObservableCollection<WorkspaceViewModel> o = WorkSpaceInstance.Instance.getInstance();
                        o.Clear();
                        // Input bindings are cleared before the full-page view model is added, so
                        // this screen's shortcuts do not stay active.
                        App.Current.MainWindow.InputBindings.Clear();
                        o.Add(vm);
                        this.SetActiveWorkspace(vm);
                        vm = null;
                        return;
                    }), "");
            }
            catch (Exception ex)
            {
                // Exceptions from the marshalled swap are logged here.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_FullPageViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FiMenu.TwoPageView_TwoPageボタン押下 
        /// </summary>
        private void TwoPageView()
        {
        }
        #endregion

        #region  拡大縮小

        /// <summary>
        /// FiMenu.Slider_Ｍinusボタン押下
        /// </summary>
        public void SliderMinus()
        {
            // Zooms out one slider step synchronously on the calling thread.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Requires both ButtonEnabled and IsMinusEnabled. The early return logs its own
                // End marker.
                if ((ButtonEnabled == false) || (IsMinusEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The storyboard state is reset with NORMAL before the slider is moved.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NORMAL);
                // "-" tells SetControllerSlider which direction to step. SliderPlus passes "+".
                SetControllerSlider("-");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SliderMinus.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FiMenu.Slider_Ｐlusボタン押下
        /// </summary>
        public void SliderPlus()
        {
            // Zooms in one slider step, mirroring SliderMinus.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Requires both ButtonEnabled and IsPlusEnabled. Otherwise it logs End and
                // returns.
                if ((ButtonEnabled == false) || (IsPlusEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NORMAL);
                // "+" selects the step direction in SetControllerSlider, after the storyboard
                // reset.
                SetControllerSlider("+");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SliderPlus.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Fi147.FitToScaleボタン押下
        /// </summary>
        public void FitToScale()
        {
            // Fit-to-scale is not gated by ButtonEnabled, unlike the slider commands.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Both the temporary and the current fit modes become FITTOSCALE. Later Browse or
                // FullPage calls copy m_FitToMode into m_TempFitToMode, so they carry this choice.
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.FITTOSCALE;
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;
                SetFittoModeVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NORMAL);
                // ChangeFullScale runs last, after the fit-mode visibility and the storyboard
                // reset.
                ChangeFullScale();
            }
            catch (Exception ex)
            {
                // Any exception from these steps is only logged, and the fit mode stays at
                // FITTOSCALE if it was already set.
                LoggerPSC.Default.Error(string.Format("Failed to FitToScale.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
