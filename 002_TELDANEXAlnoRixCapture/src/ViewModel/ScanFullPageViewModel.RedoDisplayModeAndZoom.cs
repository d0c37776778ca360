/*
 * Runs the full-page view's redo and undo edits, its switches to the browse, thumbnail and
 * two-page workspaces, and its zoom and fit commands. Redo and each view switch follow one
 * pattern. A public or private entry method updates the shared GlobalVariablesModel state, locks
 * the buttons with SetButtonStatus and builds a new BackgroundWorker. The worker is kept in the
 * Worker field, and its handlers are kept in the doHandler and compHandler fields so the
 * completion delegate can detach them. The DoWork method calls ScanChannel, or marshals back to
 * the UI dispatcher to replace the workspace. The completion delegate then detaches the handlers
 * and restores the buttons and view. The slider and fit methods run at once on the calling thread
 * and do no background work.
 */
using System;
using System.Windows;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System.ServiceModel;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using System.Windows.Threading;

using static TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        ///******************************************************
        /// <summary>
        /// undo
        /// </summary>
        private void Worker_UndoWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Worker_UndoWork runs as a BackgroundWorker DoWork body. Every exception is caught
            // here, so RunWorkerCompleted always sees a normal finish and any completion logic
            // still runs after a failed undo.
            try
            {
                ScanChannel.EditUndo();
            }
            catch (FaultException<PSCProcException> ex)
            {
                // The typed fault is caught before the general Exception clause so its
                // PSCProcException detail can be shown to the user under PROCESS_TYPE.UNDO. Other
                // exceptions are only logged.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, PROCESS_TYPE.UNDO, false);
                LoggerPSC.Default.Error(String.Format("Failed to Worker_UndoWork.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_UndoWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// redo
        /// </summary>
        public void Redo()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Defaults to 1 so that when the current multi-stream number is 1 the later comparison
            // (1 > 1) is false and no stream lookup is needed. The lambda below captures this
            // local, so the completion delegate and the fault handler share it.
            int iMaxMultiNum = 1;
            try
            {
                // Redo does nothing while buttons are globally disabled or redo is not offered.
                // The End log is written here because this return skips the one at the bottom.
                if ((ButtonEnabled == false) || (IsRedoEnabled == false))
                {
                    LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The global mode is set to REDO before SetUndoRedoVisibility so that the
                // visibility update reads the new mode.
                GlobalVariablesModel.m_UndoRedoMode = UNDOREDO_MODE.REDO;
                SetUndoRedoVisibility();

                // Buttons are put into the redo-in-progress state before the worker starts. They
                // are only restored by ResetButtonStatus in the completion delegate or in the
                // fault handler below.
                SetButtonStatus(PROCESS_TYPE.REDO, true);
                // A fresh worker is created on every call. The handler is stored in doHandler so
                // the completion delegate can remove exactly this subscription.
                Worker = new BackgroundWorker();
                doHandler = Worker_RedoWork;
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // RunWorkerCompleted is raised on the synchronization context that started the
                // worker, so when Redo is called from the UI thread this delegate can touch view
                // state directly.
                compHandler = delegate
                {
                    // All three handlers are detached so the worker holds no references back to
                    // this view model. chgHandler is never attached here, but removing a delegate
                    // that is not subscribed is a no-op in C#.
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // The page's stream count is queried only when a stream other than the first
                    // is shown. For example, if stream 3 is shown and the page now has 2 streams,
                    // 3 > 2 and the display falls back to stream 1 through DisplaySharp(1).
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                    }
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum)
                    {
                        DisplaySharp(1);
                    }
                    else
                    {
                        // The total page count is re-read after the redo instead of reusing an
                        // earlier value. The current display index is then kept only if it lies in
                        // [0, total).
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        if ((m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount) && (m_iCurrentPageIndex >= 0))
                        {
                            // Maps the display index to its index in the scan job before
                            // redrawing, because SetMultiImageSource works from
                            // m_iCurrentPageIndexInScanJob.
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(false, false, null);
                        }
                        else
                        {
                            // Out-of-range index, for example index 5 with a total of 5, or a
                            // negative index: the view jumps back to the first page and redraws
                            // it.
                            m_iCurrentPageIndex = 0;
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(false, false, null);
                        }
                    }
                    // These three steps run on both branches above, so filters, buttons and the
                    // status bar are refreshed whichever page ends up shown.
                    RefreshFilterMode();
                    ResetButtonStatus(false, true);
                    SetStatusMessage(STATUSMSGFLG.MAINVIEW);

                };
                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        // RunWorkerAsync returns at once. Redo then logs End while EditRedo may
                        // still be running, and the page update happens later in compHandler.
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
                // A service fault in Redo's own body gets the same page repositioning and UI reset
                // as the normal completion path, plus an error message. This leaves the buttons
                // out of the redo-in-progress state.
                LoggerPSC.Default.Error(String.Format("Failed to Redo Edit.ErrorCode:{0}", ex.Detail.ErrorCode));
                
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                {
                    iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                }
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum)
                {
                    DisplaySharp(1);
                }
                else
                {
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    if ((m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount) && (m_iCurrentPageIndex >= 0))
                    {
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(false, false, null);
                    }
                    else
                    {
                        m_iCurrentPageIndex = 0;
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(false, false, null);
                    }
                }
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, PROCESS_TYPE.REDO, false);
                RefreshFilterMode();
                ResetButtonStatus(false, true);
                SetStatusMessage(STATUSMSGFLG.MAINVIEW);
            }
            catch (Exception ex)
            {
                // Other exceptions are logged only. None of the view or button reset steps run on
                // this path.
                LoggerPSC.Default.Error(String.Format("Failed to Redo.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// redo
        /// </summary>
        private void Worker_RedoWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Runs on the worker thread. Every failure is caught and logged, so compHandler in
                // Redo always runs afterward and repositions the page from whatever state the
                // service is in.
                ScanChannel.EditRedo();
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Typed service faults are shown to the user under PROCESS_TYPE.REDO. Any other
                // exception is only written to the log.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, PROCESS_TYPE.REDO, false);
                LoggerPSC.Default.Error(String.Format("Failed to Worker_RedoWork.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_RedoWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// browse
        /// </summary>
        private void Browse()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Saves the current display index, scan-job index and fit mode into shared globals
                // before the full-page view model is replaced, since this instance stops being the
                // active workspace afterward.
                GlobalVariablesModel.m_iCurrentIndex = m_iCurrentPageIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iCurrentPageIndexInScanJob;
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                // The display mode is set before SetDisplayModeVisibility so that the visibility
                // update reflects BROWSE.
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.BROWSE;
                SetDisplayModeVisibility();
                SetButtonStatus(PROCESS_TYPE.BROWSE_VIEW, false);

                // Releases the shown image before the switch starts.
                ViewImageInstance.DisposeImage();

                Worker = new BackgroundWorker();
                doHandler = Worker_BrowseViewWork;
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // Runs after the workspace swap. It restores the buttons, then releases the view's
                // memory and drops the reference so this view model no longer holds the old view.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    if(this.view!= null)
                    {
                        this.view.ReleaseMemory(true);
                        this.view = null;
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
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to BrowseView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// browse
        /// </summary>
        private void Worker_BrowseViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Add BrowseViewModel
                App.mainWin.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action<string>((s) =>
                    {
                        // Hands this full-page view model to WorkSpaceInstance before the
                        // workspace list is cleared.
                        WorkSpaceInstance.Instance.setFullPageView(this);
                        ScanBrowseViewModel browseviewmodel = new ScanBrowseViewModel();
                        ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();

                        // The workspace list and the main window's input bindings are cleared
                        // before the browse model is added. The list then holds only the new
                        // model, and no key bindings set for this view stay active.
                        workspaces.Clear();
                        System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                        workspaces.Add(browseviewmodel);
                        // Makes the new browse model the active workspace right after it is added,
                        // still on the UI thread.
                        SetActiveWorkspace(browseviewmodel);

                        browseviewmodel = null;
                    }),
                    "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_BrowseViewWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// thumbnail view
        /// </summary>
        public void ThumbnailView()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same order as Browse: save the indices and fit mode, set the mode and its
                // visibility, lock the buttons and dispose of the image, then start the worker
                // that swaps in the thumbnail workspace.
                GlobalVariablesModel.m_iCurrentIndex = m_iCurrentPageIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iCurrentPageIndexInScanJob;
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.THUMBNAIL;
                SetDisplayModeVisibility();
               SetButtonStatus(PROCESS_TYPE.THUMBNAIL_VIEW, false);

                // Releases the current full-page image before the switch.
                ViewImageInstance.DisposeImage();

                Worker = new BackgroundWorker();
                doHandler = Worker_ThumbnailViewWork;
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // Runs after the thumbnail workspace has been installed. It restores the buttons
                // and releases and drops the old view.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    if (this.view != null)
                    {
                        this.view.ReleaseMemory(true);
                        this.view = null;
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
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ThumbnailView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// thumbnail view
        /// </summary>
        private void Worker_ThumbnailViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Add ThumbnailViewModel
                App.mainWin.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action<string>((s) =>
                    {
                        WorkSpaceInstance.Instance.setFullPageView(this);
                        ScanThumbnailViewModel thumbnailviewmodel = new ScanThumbnailViewModel();
                        ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();

                        // Clearing the list and the input bindings before the add leaves the
                        // thumbnail model as the only workspace, with no stale key bindings.
                        workspaces.Clear();
                        System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                        workspaces.Add(thumbnailviewmodel);
                        SetActiveWorkspace(thumbnailviewmodel);

                        thumbnailviewmodel = null;

                    }),
                    "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_ThumbnailViewWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        private void FullPageView()
        {
        }

        /// <summary>
        /// two page view
        /// </summary>
        private void TwoPageView()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same sequence as Browse and ThumbnailView, with TWOPAGE as the display mode and
                // TWO_PAGE_VIEW as the button state.
                GlobalVariablesModel.m_iCurrentIndex = m_iCurrentPageIndex;
                GlobalVariablesModel.m_iCurrentIndexScanJob = m_iCurrentPageIndexInScanJob;
                GlobalVariablesModel.m_TempFitToMode = GlobalVariablesModel.m_FitToMode;
                GlobalVariablesModel.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.TWOPAGE;
                SetDisplayModeVisibility();
                SetButtonStatus(PROCESS_TYPE.TWO_PAGE_VIEW, false);
                
                // Releases the current full-page image before the switch.
                ViewImageInstance.DisposeImage();

                Worker = new BackgroundWorker();
                doHandler = Worker_TwoPageViewWork;
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // Completion runs after the two-page workspace is in place: it restores the
                // buttons and releases the old view.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    ResetButtonStatus(false, true);
                    if (this.view != null)
                    {
                        this.view.ReleaseMemory(true);
                        this.view = null;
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
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to TwoPageView.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// two page view
        /// </summary>
        private void Worker_TwoPageViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Add TwoPageViewModel
                App.mainWin.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Background,
                    new Action<string>((s) =>
                    {
                        WorkSpaceInstance.Instance.setFullPageView(this);
                        ScanTwoPageViewModel twopageviewmodel = new ScanTwoPageViewModel();
                        ObservableCollection<WorkspaceViewModel> workspaces = WorkSpaceInstance.Instance.getInstance();

                        // Clear first, then add, so the two-page model ends up as the only
                        // workspace and no old input bindings stay on the main window.
                        workspaces.Clear();
                        System.Windows.Application.Current.MainWindow.InputBindings.Clear();

                        workspaces.Add(twopageviewmodel);
                        SetActiveWorkspace(twopageviewmodel);

                        twopageviewmodel = null;
                    }),
                    "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_TwoPageViewWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// slider minus
        /// </summary>
        public void SliderMinus()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Zooming out is ignored while buttons are globally disabled or the minus control
                // is disabled. The End log is written here because the return skips the final one.
                if ((ButtonEnabled == false) || (IsMinusEnabled == false))
                {
                    LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // Steps the zoom slider one step down via SetControllerSlider, then calls
                // SetStoryboardUnchecked with PROCESS_TYPE.CUSTOM, which is also what the fit
                // methods call after changing mode.
                SetControllerSlider("-");
                SetStoryboardUnchecked(PROCESS_TYPE.CUSTOM, false, false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SliderMinus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// slider plus
        /// </summary>
        public void SliderPlus()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Zooming in is ignored while buttons are globally disabled or the plus control is
                // disabled.
                if ((ButtonEnabled == false) || (IsPlusEnabled == false))
                {
                    LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // Steps the zoom slider one step up, then makes the same
                // SetStoryboardUnchecked(PROCESS_TYPE.CUSTOM) call as SliderMinus.
                SetControllerSlider("+");
                SetStoryboardUnchecked(PROCESS_TYPE.CUSTOM, false, false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SliderPlus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// full scale
        /// </summary>
        public void FitToScale()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both the temporary and the current fit mode are set to FITTOSCALE. The view
                // switches later copy m_FitToMode into m_TempFitToMode, so the two must agree.
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.FITTOSCALE;
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;
                // Visibility is updated from the new mode before ChangeFullScale applies the
                // scaling to the image.
                SetFittoModeVisibility();
                SetStoryboardUnchecked(PROCESS_TYPE.CUSTOM, false, false);
                ChangeFullScale();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FitToScale.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// wide range
        /// </summary>
        public void FitToWidth()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both fit-mode globals are set to FITTOWIDTH, then the visibility and storyboard
                // are updated before ChangeWideRange resizes the image.
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.FITTOWIDTH;
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;
                SetFittoModeVisibility();
                SetStoryboardUnchecked(PROCESS_TYPE.CUSTOM, false, false);
                ChangeWideRange();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FitToWidth.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// range of whole
        /// </summary>
        public void FitToWhole()
        {
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both fit-mode globals are set to FITTOWHOLE, then the visibility and storyboard
                // are updated before ChangeFullRange fits the whole page.
                GlobalVariablesModel.m_TempFitToMode = FITTO_MODE.FITTOWHOLE;
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;
                SetFittoModeVisibility();
                SetStoryboardUnchecked(PROCESS_TYPE.CUSTOM, false, false);
                ChangeFullRange();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FitToWhole.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

    } // end ScanFullPageViewModel
} // end TELDANEX.AlnoRix.Capture.ViewModel
