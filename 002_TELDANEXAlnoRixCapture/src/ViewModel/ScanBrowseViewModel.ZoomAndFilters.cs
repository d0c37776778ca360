/*
 * Handles the browse screen's zoom, fit, magnifier, rectangle-zoom and filter buttons, and the
 * switch to the two-page view. Most click handlers first require both ButtonEnabled and a
 * per-button flag, then write modes into GlobalVariablesModel and reset the storyboard. The
 * magnifier and rectangle-zoom handlers disable each other and turn drag scrolling off while
 * checked. The three filter handlers share one sequence: set m_FilterMode, refresh visibility and
 * disable buttons, then run a new BackgroundWorker that calls ScanChannel.SetFilter. On completion
 * it rebuilds the item list, selects the first item and restores the buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.Controller;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// [拡大シーケンス]
        /// </summary>
        private void Worker_TwoPageViewWork(object sender, DoWorkEventArgs e)
        {
            // This has the BackgroundWorker DoWork signature, so it does no UI work directly; it
            // only builds a delegate and hands it to the main window's dispatcher.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // The lambda takes a string only because the Dispatcher.Invoke overload used below
                // passes one argument; the empty string given there is not read inside the body.
                Action<string> param = (string s) =>
                {
                    // TwoPageViewの生成及び切り替え
                    WorkSpaceInstance.Instance.setBrowseView(this);

                    // setBrowseView receives this view model before the workspace collection is
                    // cleared, so WorkSpaceInstance still holds it after it leaves the collection.
                    ScanTwoPageViewModel vm = new ScanTwoPageViewModel();
                    ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();
                    // Clearing the shared collection first leaves the new two-page view model as
                    // the only workspace once it is added.
                    workspaces.Clear();
                    // Key bindings on the main window are removed, so shortcuts registered for the
                    // browse screen no longer fire while the two-page view is shown.
                    Application.Current.MainWindow.InputBindings.Clear();
                    workspaces.Add(vm);
                    // The view model is activated only after it has been added to the workspace
                    // collection.
                    this.SetActiveWorkspace(vm);
                    // Clearing the local reference does not release the view model, which stays
                    // reachable through the workspace collection.
                    vm = null;
                };

                // Dispatcher.Invoke is synchronous: the calling thread waits until the UI thread
                // has run the delegate at Background priority. Exceptions thrown inside the
                // delegate come back through Invoke and land in the catch below.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, param, "");
            }
            catch (Exception ex)
            {
                // Only the message is logged; nothing is shown to the user and the method returns
                // normally.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_TwoPageViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// 縮小ボタンクリック時の動作
        /// </summary>
        public void SliderMinus()
        {
            // Each click moves the zoom slider by one step toward smaller sizes through
            // SetControllerSlider with "-".
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // The click is ignored unless both the global ButtonEnabled flag and the minus
                // button's own flag are true.
                if (ButtonEnabled == false || IsMinusEnabled == false)
                {
                    // The End log is still written on this early return because it sits in the
                    // finally block.
                    return;
                }

                //スライダーに設定する値を取得する
                SetControllerSlider("-");

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SliderMinus.ErrorCode:{0}", e.Message));
            }
            finally
            {
                // finally writes the End log on every path: early return, normal finish or a
                // caught exception.
                LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
            }
        }

        /// <summary>
        /// 拡大ボタンクリック時の動作
        /// </summary>
        public void SliderPlus()
        {
            // Mirrors SliderMinus, but passes "+" to SetControllerSlider and is gated by
            // IsPlusEnabled.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // With either flag false, the slider and the storyboard stay untouched.
                if (ButtonEnabled == false || IsPlusEnabled == false)
                {
                    return;
                }

                //スライダーに設定する値を取得する
                SetControllerSlider("+");

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SliderPlus.ErrorCode:{0}", e.Message));
            }
            finally
            {
                // As in SliderMinus, finally makes sure End is logged even after the early return.
                LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
            }
        }

        /// <summary>
        /// [全体表示]ボタンがクリックされた場合の動作
        /// </summary>
        public void FitToScale()
        {
            // No ButtonEnabled check guards this handler, so it runs whenever it is invoked.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // [全体表示]ボタンを押している時
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.FITTOSCALE;
                // The mode goes into the temporary slot and is copied to m_FitToMode, so both
                // globals hold FITTOSCALE before the visibility toggle and the rescale run.
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;

                // [全体表示][横幅表示][全体表示(範囲指定)]の表示切替
                SetFittoModeVisibility();

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);

                // 画像を全体表示
                ChangeFullScale();
            }
            catch (Exception ex)
            {
                // Steps after a failing one are skipped, but the two fit-mode globals were set
                // first and keep FITTOSCALE.
                LoggerPSC.Default.Error(string.Format("Failed to FitToScale.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// [横幅表示]ボタンがクリックされた場合の動作
        /// </summary>
        public void FitToWidth()
        {
            // Same sequence as FitToScale, but with FITTOWIDTH and ChangeWideRange.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // [横幅表示]ボタンを押している時
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.FITTOWIDTH;
                // Both globals hold FITTOWIDTH before SetFittoModeVisibility runs, matching the
                // order in FitToScale.
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;

                // [全体表示][横幅表示][全体表示(範囲指定)]の表示切替
                SetFittoModeVisibility();

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);

                // 横方向に最大化
                ChangeWideRange();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToWidth.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// [全体表示(範囲指定)]ボタンがクリックされた場合の動作
        /// </summary>
        public void FitToWhole()
        {
            // Same sequence as the other fit buttons, but with FITTOWHOLE and ChangeFullRange.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // [全体表示(範囲指定)]ボタンを押している時
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.FITTOWHOLE;
                // As in the other fit handlers, both the temporary and the current fit mode are
                // set before anything that depends on them.
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;

                // [全体表示][横幅表示][全体表示(範囲指定)]の表示切替
                SetFittoModeVisibility();

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);

                // 画像の領域分最大化
                ChangeFullRange();
            }
            catch (Exception ex)
            {
                // If ChangeFullRange or an earlier step throws, the fit-mode globals already hold
                // FITTOWHOLE.
                LoggerPSC.Default.Error(string.Format("Failed to FitToWhole.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// [拡大鏡]ボタンがクリックされた場合の動作
        /// </summary>
        public void Magnifier()
        {
            // Toggles the magnifier. The branch below reads IsMagnifierChecked as it stands when
            // this runs, and drag scrolling is set from the same value, so drag scrolling is off
            // exactly while the magnifier is checked.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // The click is ignored when ButtonEnabled or IsMagnifierEnabled is false;
                // ZoomOnRectangle sets the latter to false while rectangle zoom is checked.
                if (ButtonEnabled == false || IsMagnifierEnabled == false)
                {
                    // Without a finally block here, each early return must log End itself.
                    LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);

                //ドラッグスクローラでのスクロール可否設定
                DragScrollViewer.bIsCanScroll = !this.IsMagnifierChecked;

                //ClipGridは拡大鏡/矩形拡大チェックの有無に関わらず更新
                if (view != null)
                {
                    view.ClipGrid.Visibility = Visibility.Hidden;
                }

                // When the magnifier is checked, rectangle zoom is unchecked and disabled. When it
                // is unchecked, rectangle zoom is only re-enabled; its checked state is left
                // false.
                if (this.IsMagnifierChecked == true)
                {
                    // チェック時
                    if ((view != null) && (view.dadController != null))
                    {
                        // The null checks skip the drag-mode change when no view or dadController
                        // is attached; the rest of the branch still runs.
                        view.dadController.DraggingMode = false;
                    }

                    // [矩形拡大]チェックを外す
                    this.IsZoomOnRectangleChecked = false;
                    // Unchecking and disabling rectangle zoom keeps both tools from being on
                    // together; ZoomOnRectangle does the mirror step on IsMagnifierEnabled.
                    this.IsZoomOnRectangleEnabled = false;

                    // ボタンの有効・無効設定処理
                    this.SetButtonStatus(false);
                }
                else
                {
                    // チェック解除時
                    // [矩形拡大]有効にする
                    this.IsZoomOnRectangleEnabled = true;

                    // ボタンの有効・無効設定処理
                    this.ResetButtonStatus();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Magnifier.ErrorCode:{0}", ex.Message));
            }

            // Written after normal completion and after a logged exception alike.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// [矩形拡大]ボタンがクリックされた場合の動作
        /// </summary>
        public void ZoomOnRectangle()
        {
            // Toggles rectangle zoom. Past the guard, only m_TempFitToMode becomes
            // ZOOMONRECTANGLE; m_FitToMode keeps its previous value, unlike the three fit buttons,
            // which set both.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // IsZoomOnRectangleEnabled is false while the magnifier is checked, because
                // Magnifier clears it, so this click is then ignored.
                if (ButtonEnabled == false || IsZoomOnRectangleEnabled == false)
                {
                    // As in Magnifier, the End log must be written by hand before returning.
                    LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // 仮画面取得
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.ZOOMONRECTANGLE;

                // ストーリーボードのリセット
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ILLEGAL_PROCESS_TYPE);

                //ドラッグスクローラでのスクロール可否設定
                DragScrollViewer.bIsCanScroll = !this.IsZoomOnRectangleChecked;

                //ClipGridを常に更新
                if (view != null)
                {
                    // ClearMagnifer runs on both check and uncheck, while Magnifier only hides
                    // ClipGrid.
                    view.ClearMagnifer();
                }

                // Drag scrolling was set from the same checked value, so it is off exactly while
                // rectangle zoom is checked. This branch disables the magnifier button but does
                // not change IsMagnifierChecked.
                if (this.IsZoomOnRectangleChecked == true)
                {
                    // チェック時
                    if ((view != null) && (view.dadController != null))
                    {
                        // Dragging through dadController is turned off only when both the view and
                        // its controller exist.
                        view.dadController.DraggingMode = false;
                    }

                    // [拡大鏡]無効にする
                    this.IsMagnifierEnabled = false;

                    // ボタンの有効・無効設定処理
                    this.SetButtonStatus(false);
                }
                else
                {
                    // チェック解除時
                    // [拡大鏡]有効にする
                    this.IsMagnifierEnabled = true;

                    // ボタンの有効・無効設定処理
                    this.ResetButtonStatus();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ZoomOnRectangle.ErrorCode:{0}", ex.Message));
            }

            // Logged on normal completion and after a caught exception; the early return above
            // logs its own End.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// 全て表示ボタンを押したときの処理
        /// </summary>
        private void FilterOff()
        {
            // The first of three filter handlers; MultifeedView and AIQCView repeat this flow with
            // another filter mode, PROCESS_TYPE and worker method.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // The click is ignored unless both ButtonEnabled and IsFilterOffEnabled are true.
                if (ButtonEnabled == false || IsFilterOffEnabled == false)
                {
                    LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // 絞込み状態を解除して再描画
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;
                // The filter global and its visibility are updated on the calling thread before
                // the worker starts, so the screen shows the new filter while the service call is
                // in progress.
                SetFilterVisibility();

                // ボタンの有効・無効設定処理
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_FILTEROFF);

                // A new BackgroundWorker replaces this.Worker on every run; the Worker, doHandler
                // and compHandler fields are shared with MultifeedView and AIQCView, which assign
                // them the same way.
                this.Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_FilterOffWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;

                // BackgroundWorker raises RunWorkerCompleted on the thread that started it when
                // that thread has a synchronization context, such as the WPF dispatcher. The first
                // step detaches this run's handlers from the worker.
                compHandler = delegate
                {
                    if (this.Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        this.Worker.DoWork -= doHandler;
                        this.Worker.ProgressChanged -= chgHandler;
                    }

                    // itemViewModel is read only after SetScanViewModel has run, so the branch
                    // below sees the list as it is after filtering.
                    SetScanViewModel();

                    // With a non-empty list, only item 0 is checked and passed as a one-element
                    // list with mode 1. For example, three filtered items leave item 0 checked and
                    // items 1 and 2 as they were.
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        var vm = new List<ScanBrowseItemViewModel>();
                        ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        vm.Add(this.itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, vm);
                    }
                    else
                    {
                        // A null or empty list shows the StrNoFilterResult text instead, and
                        // CountCheckedDocuments is called with 2 and no item list.
                        ScanViewMainTextVisibility = true;
                        ScanViewMainText = Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }

                    //ボタンの有効・無効設定処理
                    ResetButtonStatus(false, true);
                };

                // The completion handler is attached before RunWorkerAsync, so it is already
                // subscribed when the work finishes.
                this.Worker.RunWorkerCompleted += compHandler;

                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        // RunWorkerAsync starts Worker_FilterOffWork on a thread-pool thread and
                        // returns at once, so End is logged before the filter has been applied.
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception e)
            {
                // Failures before the worker starts are only logged.
                LoggerPSC.Default.Error(String.Format("Failed to FilterOff.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// 全て表示シーケンス
        /// </summary>
        private void Worker_FilterOffWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; completion handling in FilterOff follows once this
            // returns.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // DoFilterOff catches its own exceptions, so this outer try mostly guards the
                // logging around it.
                DoFilterOff();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FilterOff.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// 全て表示処理
        /// </summary>
        private void DoFilterOff()
        {
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                // A WCF typed fault from SetFilter carries a PSCProcException in Detail, which
                // goes to ShowScanErrorMessage with PROCESS_FILTEROFF. Other exceptions are only
                // logged. Either way the worker ends normally, so the completion handler still
                // rebuilds the list.
                ScanChannel.SetFilter(FILTER_KIND.OFF);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> e)
            {
                Util.Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.PROCESS_FILTEROFF, false);
                LoggerPSC.Default.Error(String.Format("Failed to DoFilterOff.ErrorCode:{0}", e.Message));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FilterOff.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// マルチフィードを押したときの処理
        /// </summary>
        private void MultifeedView()
        {
            // Same flow as FilterOff, with FILTERMULTIFEED and PROCESS_MULTIFEED_VIEW, and
            // Worker_MultifeedWork as the work method.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // The click is ignored unless both ButtonEnabled and IsMultifeedViewEnabled are
                // true.
                if (ButtonEnabled == false || IsMultifeedViewEnabled == false)
                {
                    LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // マルチフィード状態にして再描画
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERMULTIFEED;
                SetFilterVisibility();

                // ボタンの有効・無効設定処理
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_MULTIFEED_VIEW);

                // Reassigns the shared Worker, doHandler and compHandler fields, just as FilterOff
                // and AIQCView do.
                this.Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_MultifeedWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;

                // Detaches its handlers, rebuilds the list, then selects item 0 or shows
                // StrNoFilterResult, exactly as in FilterOff.
                compHandler = delegate
                {
                    if (this.Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        this.Worker.DoWork -= doHandler;
                        this.Worker.ProgressChanged -= chgHandler;
                    }

                    SetScanViewModel();

                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        var vm = new List<ScanBrowseItemViewModel>();
                        ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        vm.Add(this.itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, vm);
                    }
                    else
                    {
                        ScanViewMainTextVisibility = true;
                        ScanViewMainText = Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }

                    // ボタンの有効・無効設定処理
                    ResetButtonStatus(false, true);
                };

                this.Worker.RunWorkerCompleted += compHandler;

                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        // Returns at once; Worker_MultifeedWork then runs on a thread-pool thread.
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to MultifeedView.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// マルチフィードシーケンス
        /// </summary>
        private void Worker_MultifeedWork(object sender, DoWorkEventArgs e)
        {
            // Calls ScanChannel.SetFilter directly, without a helper like DoFilterOff.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // A typed PSCProcException fault is shown with PROCESS_MULTIFEED_VIEW; any other
                // exception is only logged. The completion handler runs in both cases.
                ScanChannel.SetFilter(FILTER_KIND.MULTIFEED);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_MULTIFEED_VIEW, false);
                LoggerPSC.Default.Error(String.Format("Failed to Worker_MultifeedWork.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to MultifeedView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// AIQCを押したときの処理
        /// </summary>
        private void AIQCView()
        {
            // Same flow as FilterOff, with FILTERAIQC, PROCESS_AIQC_VIEW and Worker_AIQCViewWork.
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // The click is ignored unless both ButtonEnabled and IsAIQCViewEnabled are true.
                if (ButtonEnabled == false || IsAIQCViewEnabled == false)
                {
                    LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
                    return;
                }


                // AIQC状態にして再描画
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERAIQC;
                SetFilterVisibility();

                // ボタンの有効・無効設定処理
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_AIQC_VIEW);

                // Replaces the shared worker and handler fields, as the other two filter handlers
                // do.
                this.Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_AIQCViewWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;

                // Completion steps match FilterOff: detach handlers, rebuild the list, select item
                // 0 or show StrNoFilterResult, then restore the buttons.
                compHandler = delegate
                {
                    if (this.Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        this.Worker.DoWork -= doHandler;
                        this.Worker.ProgressChanged -= chgHandler;
                    }

                    SetScanViewModel();

                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        var vm = new List<ScanBrowseItemViewModel>();
                        ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        vm.Add(this.itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, vm);
                    }
                    else
                    {
                        ScanViewMainTextVisibility = true;
                        ScanViewMainText = Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }

                    //ボタンの有効・無効設定処理
                    ResetButtonStatus(false, true);
                };

                this.Worker.RunWorkerCompleted += compHandler;

                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        // Returns immediately; Worker_AIQCViewWork runs afterwards on a
                        // thread-pool thread.
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to AIQCView.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// AIQCシーケンス
        /// </summary>
        private void Worker_AIQCViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":Start");

            try
            {
                // A typed PSCProcException fault is shown with PROCESS_AIQC_VIEW and logged; other
                // exceptions are only logged, so the worker still completes normally.
                ScanChannel.SetFilter(FILTER_KIND.AIQC);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_AIQC_VIEW, false);
                LoggerPSC.Default.Error(String.Format("Failed to Worker_AIQCViewWork.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to AIQCView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanBrowseViewModel.cs " + MethodBase.GetCurrentMethod() + ":End");
        }
    }
}
