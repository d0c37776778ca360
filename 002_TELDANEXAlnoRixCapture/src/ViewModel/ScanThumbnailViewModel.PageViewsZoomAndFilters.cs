/*
 * Switches the scan thumbnail screen to the full-page or two-page viewer, steps the thumbnail size
 * slider, and applies the off, multifeed, AIQC and blank-page filters. TwoPageView and each filter
 * command follow the same pattern. They check ButtonEnabled and their own enable flag, then write
 * the chosen mode to GlobalVariablesModel and update visibility and button state. Finally they
 * start a new BackgroundWorker, kept in the shared Worker field with its handlers in doHandler and
 * compHandler. Filter workers call ScanChannel.SetFilter off the UI thread. View workers marshal
 * back to the main window dispatcher to replace the workspace contents. Completion handlers detach
 * the handlers; filter completions then reload the scan items and check the first result, and all
 * of them end with ResetButtonStatus.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using log4net;
using System.Reflection;
using System.ServiceModel;
using System.ComponentModel;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Class of scan image view
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region FullPageView

        /// <summary>
        /// work in FullPageViewWork
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_FullPageViewWork(object sender, DoWorkEventArgs e)
        {
            // The Start and End debug lines bracket every method here; MethodBase.GetCurrentMethod
            // supplies the method signature for the log text.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Although this runs as a BackgroundWorker's DoWork, the whole body is marshalled
                // synchronously onto the main window's dispatcher at Background priority, because
                // the workspace collection and input bindings belong to the UI thread. The worker
                // thread blocks until the lambda returns, and the empty string only satisfies the
                // Action<string> signature.
                App.mainWin.Dispatcher.Invoke(
                DispatcherPriority.Background, (Action<string>)((s) =>
                {
                    // Stores this thumbnail view model in the WorkSpaceInstance singleton before
                    // the workspace collection is cleared, so a reference to it is still held
                    // after it leaves the displayed workspace.
                    WorkSpaceInstance.Instance.setThumbnailView(this);
                    var viewModel = new ScanFullPageViewModel();
                    ObservableCollection<WorkspaceViewModel> workspace = WorkSpaceInstance.Instance.getInstance();
                    // Clearing first leaves the new full-page view model as the only workspace
                    // entry. Clearing the main window's InputBindings removes every key binding
                    // attached by the previous screen before the new view is shown.
                    workspace.Clear();
                    Application.Current.MainWindow.InputBindings.Clear();
                    workspace.Add(viewModel);
                    // The view model must already be in the workspace collection before it is made
                    // active.
                    SetActiveWorkspace(viewModel);
                    viewModel = null;
                }), "");
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke rethrows exceptions raised inside the lambda, so a failure
                // while building the view is logged here and the worker still completes normally.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_FullPageViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Two page view
        /// </summary>
        private void TwoPageView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Copies both the overall selected index and the index within the scan job into
                // GlobalVariablesModel, so the selection stays available after this view model is
                // replaced in the workspace.
                GlobalVariablesModel.m_iCurrentIndex = this.m_iSingleSelectedIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = this.m_iSingleSelectedIndexInScanJob;
                // Keeps the fit-to mode that was in effect before the switch in m_TempFitToMode.
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                // The display mode is written before SetDisplayModeVisibility and SetButtonStatus
                // are called, so both calls see TWOPAGE as the current mode.
                GlobalVariablesModel.m_DisplayMode = Capture.Proc.Interface.Bean.SuspendJobBean.DISPLAY_MODE.TWOPAGE;
                SetDisplayModeVisibility();
                SetButtonStatus(Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCANVIEW_TWOPAGEVIEW);

                // A new worker is created on every call and replaces whatever the shared Worker
                // field held before; doHandler and compHandler are likewise overwritten.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_TwoPageViewWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                // The completion handler reads the Worker, doHandler, compHandler and chgHandler
                // fields when it runs, not when it is created, and detaches whatever they hold at
                // that moment. BackgroundWorker raises RunWorkerCompleted on the context that
                // called RunWorkerAsync, so ResetButtonStatus and ReleaseMemory run back on the UI
                // thread.
                compHandler = new RunWorkerCompletedEventHandler(delegate (object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    ResetButtonStatus(false, true);
                    ReleaseMemory();
                });
                this.Worker.RunWorkerCompleted += compHandler;


                // If the background operation has not already been started, then start it.
                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        // RunWorkerAsync throws InvalidOperationException if the worker is already
                        // running; that is logged here rather than propagated.
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the setup steps above is logged and swallowed, so the caller
                // never sees an exception from this command.
                LoggerPSC.Default.Error(string.Format("Failed to TwoPageView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Work in TwoPageViewWork
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_TwoPageViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Same sequence as the full-page worker, except that a ScanTwoPageViewModel
                // becomes the sole active workspace entry.
                App.mainWin.Dispatcher.Invoke(
                DispatcherPriority.Background, (Action<string>)((s) =>
                {
                    WorkSpaceInstance.Instance.setThumbnailView(this);
                    var viewModel = new ScanTwoPageViewModel();
                    ObservableCollection<WorkspaceViewModel> workspace = WorkSpaceInstance.Instance.getInstance();
                    // Clearing removes the thumbnail view model from the displayed workspace; it
                    // stays reachable through the setThumbnailView registration just above.
                    workspace.Clear();
                    Application.Current.MainWindow.InputBindings.Clear();
                    workspace.Add(viewModel);
                    SetActiveWorkspace(viewModel);
                    viewModel = null;
                }), "");
            }
            catch (Exception ex)
            {
                // Exceptions rethrown by Invoke from the lambda are logged, and the completion
                // handler still runs ResetButtonStatus and ReleaseMemory.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_TwoPageViewWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        #endregion

        #region Slider

        /// <summary>
        /// reduce image size when minus button is clicked
        /// </summary>
        public void SliderMinus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Does nothing while buttons are globally disabled or the minus button is
                // disabled; the finally block still writes the End log on this early return.
                if (ButtonEnabled == false || IsMinusEnabled == false)
                    return;
                // The step size comes from the thumbnail quality setting. For example, if
                // GetSliderChangeStep returned 10 for the current quality, a SliderValue of 50
                // would become 40. No lower bound is applied in this method apart from the
                // IsMinusEnabled guard.
                SliderValue = SliderValue - Utilities.GetSliderChangeStep(GlobalVariablesModel.settings.m_ThumbnailQuality);
                // After the size change, SetStoryboardUnchecked is called with PROCESS_TYPE.NONE.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SliderMinus.ErrorCode:{0}", ex.Message));
                return;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// enlarge image size when plus button is clicked
        /// </summary>
        public void SliderPlus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Mirrors SliderMinus: the global ButtonEnabled flag and the plus button's own
                // flag must both be true.
                if (ButtonEnabled == false || IsPlusEnabled == false)
                    return;
                // Adds one quality-dependent step; with a step of 10, a SliderValue of 40 becomes
                // 50. No upper bound is applied here apart from the IsPlusEnabled guard.
                SliderValue = SliderValue + Utilities.GetSliderChangeStep(GlobalVariablesModel.settings.m_ThumbnailQuality);
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SliderPlus.ErrorCode:{0}", ex.Message));
                return;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion

        #region Fit To View
        /// <summary>
        /// Fit the longest image to the display area
        /// </summary>
        public void FitToScale()
        {

        }

        /// <summary>
        /// Fit the width of image to the display area
        /// </summary>
        public void FitToWidth()
        {

        }

        /// <summary>
        /// Fit the whole image to the display area
        /// </summary>
        public void FitToWhole()
        {

        }

        #endregion

        #region AMagnifier

        /// <summary>
        /// Magnify image by drawing rectangle in any place of image
        /// </summary>
        private void Magnifier()
        {

        }

        /// <summary>
        /// Zoom in the image by drawing rectangle in any place of image
        /// </summary>
        private void ZoomOnRectangle()
        {

        }

        #endregion

        #region Filter Off

        /// <summary>
        /// Off filter
        /// </summary>
        private void FilterOff()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Without a finally block, the End log has to be written by hand before this early
                // return.
                if (ButtonEnabled == false || IsFilterOffEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // The global filter mode is set before SetFilterVisibility and SetButtonStatus are
                // called, and before the service is asked to change its filter.
                GlobalVariablesModel.m_FilterMode = Capture.Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTEROFF;
                SetFilterVisibility();
                SetButtonStatus(Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCANVIEW_FILTEROFF);

                // Same worker setup as TwoPageView: a new worker in the shared field, with DoWork
                // pointing at the filter-off work method.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_FilterOffWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                // This completion handler runs on the UI thread even when SetFilter failed,
                // because the worker catches every exception, so the item list is reloaded in
                // either case.
                compHandler = new RunWorkerCompletedEventHandler(delegate (object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // SetScanViewModel runs only after the worker's SetFilter call has returned,
                    // so whatever it loads reflects the filter request.
                    SetScanViewModel();

                    List<ScanThumbnailItemViewModel> listview = new List<ScanThumbnailItemViewModel>();
                    // With at least one item (for example five), only item 0 is checked, and a
                    // one-element list is passed to CountCheckedDocuments with mode 1. A null or
                    // empty list instead shows the no-filter-result message and calls
                    // CountCheckedDocuments with mode 2 and no list.
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        listview.Add(itemViewModel[0]);
                        this.CountCheckedDocuments(1, false, false, listview);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        this.CountCheckedDocuments(2, false);
                    }

                    // Buttons are restored on both branches, after the checked count has been
                    // updated.
                    ResetButtonStatus(false, true);
                });
                this.Worker.RunWorkerCompleted += compHandler;

                // If the background operation has not already been started, then start it.
                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FilterOff.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// work in FilterOff
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_FilterOffWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The service call runs on the worker thread so the UI stays responsive while the
                // filter is applied.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.OFF);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The fault detail is shown through the main window dispatcher because this code
                // runs on the worker thread; the error code from the fault detail is then logged.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCANVIEW_FILTEROFF, false);
                }), "");
                LoggerPSC.Default.Error(string.Format("Failed to FilterOff.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Non-fault exceptions are only logged; no message is shown to the user.
                LoggerPSC.Default.Error(string.Format("Failed to FilterOff.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Multifeed view

        /// <summary>
        /// Show only multifeed images
        /// </summary>
        private void MultifeedView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Same guard as the other filters, with IsMultifeedViewEnabled as the
                // command-specific flag.
                if (ButtonEnabled == false || IsMultifeedViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // Records FILTERMULTIFEED globally before the visibility and button updates and
                // before the worker asks the service to filter.
                GlobalVariablesModel.m_FilterMode = Capture.Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTERMULTIFEED;
                SetFilterVisibility();
                SetButtonStatus(Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCANVIEW_MULTIFEEDVIEW);

                // Replaces the shared worker and handler fields, as TwoPageView does.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_MultifeedWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                // Same completion sequence as FilterOff: detach handlers, reload items through
                // SetScanViewModel, check the first result or show the no-result text, then
                // ResetButtonStatus.
                compHandler = new RunWorkerCompletedEventHandler(delegate (object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    SetScanViewModel();

                    // When the filter leaves no pages, for example because none of them were
                    // multifeed, the else branch shows StrNoFilterResult instead of checking an
                    // item.
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        List<ScanThumbnailItemViewModel> listview = new List<ScanThumbnailItemViewModel>();
                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        listview.Add(itemViewModel[0]);
                        this.CountCheckedDocuments(1, false, false, listview);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        this.CountCheckedDocuments(2, false);
                    }

                    ResetButtonStatus(false, true);
                });
                this.Worker.RunWorkerCompleted += compHandler;

                // If the background operation has not already been started, then start it.
                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MultifeedView.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// work in MultifeedView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_MultifeedWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Asks the scan service to restrict the pages to the MULTIFEED filter kind.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.MULTIFEED);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Fault details are reported with the multifeed view process type, and the fault's
                // ErrorCode is logged.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCANVIEW_MULTIFEEDVIEW, false);
                LoggerPSC.Default.Error(string.Format("Failed to MultifeedView.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MultifeedView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region AIQC View

        /// <summary>
        /// Show only AIQC images
        /// </summary>
        private void AIQCView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The command runs only when ButtonEnabled and IsAIQCViewEnabled are both true;
                // otherwise the End log is written and nothing changes.
                if (ButtonEnabled == false || IsAIQCViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // FILTERAIQC is stored in GlobalVariablesModel before the visibility and button
                // updates and before the worker starts.
                GlobalVariablesModel.m_FilterMode = Capture.Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTERAIQC;
                SetFilterVisibility();
                SetButtonStatus(Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCANVIEW_AIQCVIEW);

                // A new worker replaces the shared Worker field, and DoWork is wired to the AIQC
                // work method.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_AIQCViewWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                // When the worker finishes, handlers are detached from the current Worker field,
                // items are reloaded, and the first result is checked, or the no-result text is
                // shown if the list is null or empty.
                compHandler = new RunWorkerCompletedEventHandler(delegate (object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    SetScanViewModel();

                    List<ScanThumbnailItemViewModel> listview = new List<ScanThumbnailItemViewModel>();
                    // The listview list is created before the check but is only filled and passed
                    // on when at least one item exists.
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        listview.Add(itemViewModel[0]);
                        this.CountCheckedDocuments(1, false, false, listview);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        this.CountCheckedDocuments(2, false);
                    }

                    // The reset runs whether or not any AIQC pages were found.
                    ResetButtonStatus(false, true);
                });
                this.Worker.RunWorkerCompleted += compHandler;

                // If the background operation has not already been started, then start it.
                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AIQCView.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// work in AIQCView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_AIQCViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Requests the AIQC filter kind from the scan service on the worker thread.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.AIQC);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The fault detail is passed to ShowScanErrorMessage with the AIQC view process
                // type, and the error code is logged; the completion handler still reloads the
                // list afterwards.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCANVIEW_AIQCVIEW, false);
                LoggerPSC.Default.Error(string.Format("Failed to AIQCView.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AIQCView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Blank page view
        /// <summary>
        /// Show only blank page images
        /// </summary>
        private void BlankPageView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Guarded by ButtonEnabled and IsBlankPageViewEnabled, with the End log written by
                // hand before returning.
                if (ButtonEnabled == false || IsBlankPageViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // The filter mode FILTERBLANCKPAGE is paired with the SCANVIEW_BLANKPAGECHECK
                // process type in the button update and in the error reporting below.
                GlobalVariablesModel.m_FilterMode = Capture.Proc.Interface.Bean.SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE;
                SetFilterVisibility();
                SetButtonStatus(Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.SCANVIEW_BLANKPAGECHECK);

                // Same pattern as the other filters: a new worker in the shared field, and DoWork
                // wired to the blank-page work method.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_BlankPageWork);
                this.Worker.DoWork += doHandler;
                this.Worker.WorkerSupportsCancellation = false;
                // Detaches the handlers held in the shared fields, then reloads and selects
                // exactly as the other filter completions do.
                compHandler = new RunWorkerCompletedEventHandler(delegate (object param0, RunWorkerCompletedEventArgs param1)
                {
                    if (Worker != null)
                    {
                        this.Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    SetScanViewModel();

                    List<ScanThumbnailItemViewModel> listview = new List<ScanThumbnailItemViewModel>();
                    // A non-empty result checks only the first page; a null or empty list shows
                    // StrNoFilterResult and calls CountCheckedDocuments with mode 2.
                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        listview.Add(itemViewModel[0]);
                        this.CountCheckedDocuments(1, false, false, listview);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        this.CountCheckedDocuments(2, false);
                    }

                    ResetButtonStatus(false, true);
                });
                this.Worker.RunWorkerCompleted += compHandler;

                // If the background operation has not already been started, then start it.
                if (!this.Worker.IsBusy)
                {
                    try
                    {
                        this.Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // This catch covers only fault exceptions thrown by the setup calls in this
                // method; faults from the SetFilter call are caught inside Worker_BlankPageWork.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCANVIEW_BLANKPAGECHECK, false);
                LoggerPSC.Default.Error(string.Format("Failed to BlankPageView.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BlankPageView.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// work in BlankPageView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_BlankPageWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Asks the scan service to show only pages of the BLANK filter kind; the call runs
                // on the worker thread.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.BLANK);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Fault details are reported with the blank-page check process type and their
                // error code is logged; other exceptions are only logged.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCANVIEW_BLANKPAGECHECK, false);
                LoggerPSC.Default.Error(string.Format("Failed to BlankPageView.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BlankPageView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
