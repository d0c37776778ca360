/*
 * Handles the two-page scan view's toolbar commands: fit-to-width and fit-to-whole zoom, the
 * magnifier and zoom-on-rectangle toggles, turning the image filter off, switching the display
 * mode, inserting a local file and printing. The commands share the fit, filter and file modes
 * held in GlobalVariablesModel. They also share two pairs of page positions: m_iCurrentPageIndex
 * and m_iNextPageIndex are display positions, and their InScanJob counterparts are scan-job
 * positions. FilterOff and InsertFile run their ScanChannel call on a BackgroundWorker, and a
 * completion handler attached before the worker starts detaches the handlers, reloads the images
 * and restores the buttons. Each command catches and logs its own exceptions instead of letting
 * them propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanTwoPageViewModel
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// FitToWidth Function
        /// </summary>
        public void FitToWidth()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                //After execPageRead is completed
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.FITTOWIDTH;
                // Both the temporary and the committed fit mode become FITTOWIDTH, so a later
                // ZoomOnRectangle, which changes only the temporary one, leaves this committed
                // choice in place.
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;

                SetFittoModeVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                // ChangeWideRange does the actual rescaling; if it or an earlier call throws, the
                // error is only logged and the mode fields keep their new value.
                ChangeWideRange();
            }

            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FitToWidth.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToWhole Function
        /// </summary>
        public void FitToWhole()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                //After execPageRead is completed
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.FITTOWHOLE;
                // Same sequence as FitToWidth, with FITTOWHOLE and ChangeFullRange in place of the
                // width variant.
                GlobalVariablesModel.m_FitToMode = GlobalVariablesModel.m_TempFitToMode;

                SetFittoModeVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                ChangeFullRange();
            }

            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FitToWhole.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Magnifier Function
        /// </summary>
        public void Magnifier()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // A null ButtonEnabled or IsMagnifierEnabled counts as enabled, and only an
                // explicit false blocks the toggle; the End entry is logged before leaving so each
                // Start has a matching End.
                if ((ButtonEnabled != null && (bool)ButtonEnabled == false) || (IsMagnifierEnabled != null && (bool)IsMagnifierEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
                // IsMagnifierChecked is read as it stands when this runs, i.e. the state being
                // switched to; drag scrolling is off while the magnifier is on and returns when it
                // is turned off.
                DragScrollViewer.bIsCanScroll = !IsMagnifierChecked;

                if (IsMagnifierChecked == true)
                {
                    // The magnifier and zoom-on-rectangle exclude each other: turning the
                    // magnifier on disables and unchecks the rectangle tool, hides both clip
                    // grids, then locks the other buttons.
                    IsZoomOnRectangleEnabled = false;

                    //Close Zoom on rectangle
                    if (view != null)
                    {
                        IsZoomOnRectangleChecked = false;
                        view.ClipGrid.Visibility = Visibility.Hidden;
                        view.ClipGridRight.Visibility = Visibility.Hidden;
                    }

                    SetButtonStatus(false);
                }
                else
                {
                    // Turning the magnifier off makes the rectangle tool available again and
                    // restores the buttons.
                    IsZoomOnRectangleEnabled = true;
                    ResetButtonStatus();
                }
            }

            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Magnifier.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ZoomOnRectangle Function
        /// </summary>
        public void ZoomOnRectangle()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Same guard as Magnifier, using the rectangle tool's own enabled flag.
                if ((ButtonEnabled != null && (bool)ButtonEnabled == false) || (IsZoomOnRectangleEnabled != null && (bool)IsZoomOnRectangleEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                // Only the temporary fit mode is set, so m_FitToMode keeps the previous width or
                // whole choice.
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.ZOOMONRECTANGLE;
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                DragScrollViewer.bIsCanScroll = !IsZoomOnRectangleChecked;

                // Any magnifier drawing on the view is cleared whichever way the toggle goes.
                if (view != null)
                    view.ClearMagnifer();

                // Mirror of Magnifier: while the rectangle tool is on, the magnifier is disabled
                // and the other buttons locked; turning it off restores both.
                if (IsZoomOnRectangleChecked == true)
                {
                    IsMagnifierEnabled = false;
                    SetButtonStatus(false);
                }
                else
                {
                    IsMagnifierEnabled = true;
                    ResetButtonStatus();
                }
            }

            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ZoomOnRectangle.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FilterOff Function
        /// </summary>
        private void FilterOff()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Same enable guard as the other toggles; a null flag does not block the command.
                if ((ButtonEnabled != null && (bool)ButtonEnabled == false) || (IsFilterOffEnabled != null && (bool)IsFilterOffEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                // The filter mode is recorded, and the filter visibility and button states are
                // updated on the calling thread before the service call starts.
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;
                SetFilterVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_FILTEROFF);
                //Create Worker
                Worker = new BackgroundWorker();
                // doHandler and compHandler are kept in fields so the completion handler can
                // detach exactly the delegates attached to this new Worker.
                doHandler = new DoWorkEventHandler(Worker_FilterOffWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // BackgroundWorker raises RunWorkerCompleted on the starting thread's
                // synchronization context, so this handler can update the view-model. It also runs
                // when Worker_FilterOffWork caught a failure, so the display is refreshed either
                // way.
                compHandler = (param0, param1) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // After the filter change the view returns to the first display page: display
                    // index 0 is converted to its scan-job index before the images are reloaded.
                    m_iCurrentPageIndex = 0;
                    //Convert & GetCurrentIndex
                    m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                    SetMultiImageSource();

                    RefreshFilterMode();
                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;
                // If RunWorkerAsync throws, the error is only logged and the completion handler
                // never runs, so no reload or button reset follows.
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
                LoggerPSC.Default.Error(String.Format("Failed to FilterOff.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Worker_FilterOffWork
        /// </summary>
        /// <param name="sender">Thread</param>
        /// <param name="e">Parameter</param>
        private void Worker_FilterOffWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // This runs on a thread-pool thread. A service fault is shown through
                // Dispatcher.Invoke because the dialog must be raised on the UI thread, and Invoke
                // blocks this thread until the callback returns. Other exceptions are only logged.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.OFF);
            }
            catch (FaultException<PSCProcException> ex)
            {
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_FILTEROFF);
                }), "");
                LoggerPSC.Default.Error(String.Format("Failed to FilterOff.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to FilterOff.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #region Disabled
        /// <summary>
        /// MultifeedView Function
        /// </summary>
        private void MultifeedView()
        {
        }

        /// <summary>
        /// AIQCView Function
        /// </summary>
        private void AIQCView()
        {
        }

        /// <summary>
        /// BlankPageView Function
        /// </summary>
        private void BlankPageView()
        {
        }

        /// <summary>
        /// MarkView Function
        /// </summary>
        private void MarkView()
        {
        }

        /// <summary>
        /// UnIndexedView Function
        /// </summary>
        private void UnIndexedView()
        {
        }
        #endregion

        /// <summary>
        /// DisplaySharp Function
        /// </summary>
        /// <param name="iSharp">0-Single page 1-Multi page</param>
        private void DisplaySharp(int iSharp)
        {
            try
            {
                // The Start entry is logged inside try, so no End entry is written when an
                // exception is caught.
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

                // The shared display mode and stream number are switched first, because the index
                // adjustment below reads the new m_iCurrentMultiStreamNumber.
                GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(iSharp);
                SetDisplaySharpVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
                //Get Stream count by current page index
                PageInfo PageInfoBean = ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);
                // The scan-job index is shifted by the new stream number minus the page's
                // StreamCount. For example, index 10 with StreamCount 3 and stream number 1 gives
                // 1 - 3 + 10 = 8. A null page info leaves the index unchanged.
                if (PageInfoBean != null)
                {
                    m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentMultiStreamNumber - PageInfoBean.StreamCount + m_iCurrentPageIndexInScanJob;
                }

                //SetMultiImageSource
                GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                // The display total is recomputed for the new mode before the scan-job index is
                // converted back to a display index, and the images are reloaded from these
                // values.
                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);

                SetMultiImageSource();

                // All key bindings of the main window are removed. When the stream number is 1,
                // focus goes back to the main window through BeginInvoke at SystemIdle priority,
                // so it happens only after the dispatcher has finished higher-priority pending
                // work.
                Application.Current.MainWindow.InputBindings.Clear();
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<string>(s =>
                    {
                        Application.Current.MainWindow.Focus();
                    }), "");
                }

                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
            catch (FaultException<PSCProcException> ex)
            {
                // This method runs on the calling thread, so the fault dialog is shown directly,
                // without a dispatcher hop.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PRCESS_NONE);
                LoggerPSC.Default.Error(String.Format("Failed to DisplaySharp.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to DisplaySharp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// InsertFile Function
        /// </summary>
        private void InsertFile()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // iInsertIndex stays -1 when neither side is checked. iOldPageCount is declared
            // outside try so that the completion handler and the fault handler can both compare it
            // with the count after the insert.
            int iInsertIndex = -1;
            int iOldPageCount = 0;
            try
            {
                // Returning here still writes the End entry through the finally block.
                if ((ButtonEnabled != null && (bool)ButtonEnabled == false) || (IsInsertFileEnabled != null && (bool)IsInsertFileEnabled == false))
                {
                    return;
                }

                iOldPageCount = ScanChannel.GetPageCount();
                GlobalVariablesModel.m_FileMode = Const.FILE_MODE.INSERTFILE;
                SetFileVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PROCESS_INSERTFILE);


                // The left side maps to the current scan-job page and the right side to the next
                // one; left wins when both are checked.
                if (isCheckedLeft != null && (bool)isCheckedLeft == true)
                {
                    iInsertIndex = m_iCurrentPageIndexInScanJob;
                }
                else if (isCheckedRight != null && (bool)isCheckedRight == true)
                {
                    iInsertIndex = m_iNextPageIndexInScanJob;
                }

                //<V1.0.22>
                InsertFilePath = WorkSpaceInstance.Instance.OpenLocalFileDialog();
                // A null path is treated as a cancelled dialog: the buttons are restored, and the
                // method returns before the job log entry is written.
                if (InsertFilePath != null)
                {
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_InsertFileWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    // The page count is compared with the baseline taken before the insert. Only
                    // if it changed does the handler commit with DoneEdit, select the left page,
                    // reload the images and set bImageFromFile to the negation of
                    // IsPSCProVersion(). The buttons are restored in both cases.
                    compHandler = (param0, param1) =>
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
                            ScanChannel.DoneEdit();
                            isCheckedLeft = true;
                            isCheckedRight = false;
                            SetMultiImageSource();
                            bImageFromFile = !GlobalVariablesModel.IsPSCProVersion();
                        }
                        ResetButtonStatus(false, true);
                    };
                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            // The chosen side's index is passed as the worker argument;
                            // Worker_InsertFileWork also reads the checked sides again itself.
                            Worker.RunWorkerAsync(iInsertIndex);
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(String.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, true);
                    return;
                }

                // This job and document-type entry is written once the worker has been started,
                // not once it has finished.
                LoggerPSC.Default.Info(string.Format("ScanTwoPageViewModel.cs P0E003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault raised on this thread, such as from GetPageCount, still commits
                // and redraws if the page count already changed; then the error is shown and the
                // buttons are restored.
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    SetMultiImageSource();
                }
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_INSERTFILE);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to execPageInsert.ErrorCode:{0}", ex.Detail.ErrorCode));
            }

            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to InsertFile.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }

        }

        /// <summary>
        /// Worker_InsertFileWork
        /// </summary>
        /// <param name="sender">Thread</param>
        /// <param name="e">Parameter</param>
        private void Worker_InsertFileWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            int iStatus = 0;
            // The argument is the int passed by InsertFile, parsed back from its string form.
            int iInsertIndex = int.Parse(e.Argument.ToString());
            int iNextIndex;
            try
            {
                // iNextIndex is the scan-job index of the page after the selected side: after the
                // right page when right is checked, otherwise after the left page. It stays
                // negative when neither side is checked or no next page is found.
                iNextIndex = -1;
                //right checked
                if (isCheckedRight != null && (bool)isCheckedRight == true)
                {
                    iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                }
                //left checked
                else if (isCheckedLeft != null && (bool)isCheckedLeft == true)
                {
                    iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                }

                // The group count fetched next is kept in iStatus and compared with the selected
                // page's SeparatorIndex when that page is the last display page.
                int iTotalCount = ScanChannel.GetPageCount();
                //</V1.0.22>
                iStatus = ScanChannel.GetGroupCount();
                //<V1.0.9>
                if (isCheckedRight != null && (bool)isCheckedRight == true)
                {
                    // The right page is not the last display page when, for example, the total is
                    // 5 and its display index is 3, since 3 < 4. If the following page has a
                    // different SeparatorIndex, DocumentAddFile is called on the selected page and
                    // the total and next index are recomputed. Otherwise InsertFile is called with
                    // the following page's index.
                    if (m_iNextPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        //<V1.0.36>
                        if (iNextIndex >= 0 && ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iNextIndex).SeparatorIndex)
                        {
                            ScanChannel.DocumentAddFile(m_iNextPageIndexInScanJob, InsertFilePath);
                            GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                            iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                        }
                        else
                        {
                            ScanChannel.InsertFile(iNextIndex, InsertFilePath);
                        }
                        //</V1.0.36>
                    }
                    else if (ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex < iStatus)
                    {
                        //<V1.0.36>
                        ScanChannel.DocumentAddFile(m_iNextPageIndexInScanJob, InsertFilePath);
                        // This DocumentAddFile branch is taken for the last display page when its
                        // SeparatorIndex is below the group count, for example 2 with a group
                        // count of 3. The total and the next index are recomputed after the add.
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                        //</V1.0.36>
                    }
                    else
                    {
                        // AddFile is reached when the selected page is the last display page and
                        // its SeparatorIndex is not below the group count, for example 3 with a
                        // group count of 3.
                        ScanChannel.AddFile(InsertFilePath);
                    }
                }
                else if (isCheckedLeft != null && (bool)isCheckedLeft == true)
                {
                    // The left branch repeats the same three cases, using the current page's
                    // display and scan-job indices in place of the next page's.
                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        //<V1.0.36>
                        if (iNextIndex >= 0 && ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iNextIndex).SeparatorIndex)
                        {
                            ScanChannel.DocumentAddFile(m_iCurrentPageIndexInScanJob, InsertFilePath);
                            GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                            iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                        }
                        else
                        {
                            ScanChannel.InsertFile(iNextIndex, InsertFilePath);
                        }
                        //</V1.0.36>

                    }
                    else if (ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex < iStatus)
                    {
                        //<V1.0.36>
                        ScanChannel.DocumentAddFile(m_iCurrentPageIndexInScanJob, InsertFilePath);
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                        //</V1.0.36>
                    }
                    else
                    {
                        ScanChannel.AddFile(InsertFilePath);
                    }
                }
                //<V1.0.9>

                //SetMultiImageSource
                GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                //<V1.0.22>
                if (iNextIndex >= 0)
                {
                    // The current page moves to iNextIndex, and its display index is derived from
                    // that scan-job index. This happens here on the worker thread, and the
                    // completion handler reloads the images afterwards.
                    m_iCurrentPageIndexInScanJob = iNextIndex;
                    //m_iCurrentPageIndex is the Index in DisplaySharp mode
                    m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                }
                else
                {
                    // If no next index was found yet, one is looked up from the current page; if
                    // that lookup also fails, both indices stay as they were.
                    iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    if (iNextIndex >= 0)
                    {
                        m_iCurrentPageIndexInScanJob = iNextIndex;
                        m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                    }
                }
                //</V1.0.22>
            }

            catch (FaultException<PSCProcException> ex)
            {
                // These two error codes show the Msg2DBarcodeUnreg message. Both messages are
                // passed through the dispatcher so the dialog is raised on the UI thread.
                if (ex.Detail.ErrorCode == 10031 || ex.Detail.ErrorCode == 10054)
                {
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                    {
                        Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }), "");
                }
                else
                {
                    //Displays error messages
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                    {
                        Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROCESS_INSERTFILE);
                    }), "");
                }
                // The buttons are restored here and again in InsertFile's completion handler,
                // which still runs because this method catches the fault.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to execPageInsert.ErrorCode:{0}", ex.Detail.ErrorCode));
            }

            catch (Exception ex)
            {
                // Other exceptions are only logged; the completion handler still decides from the
                // page count whether to commit.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_InsertFileWork.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Print Function
        /// </summary>
        private void Print()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Print is recorded as the file mode, and the file visibility updated, before the
                // print arguments are gathered.
                GlobalVariablesModel.m_FileMode = Const.FILE_MODE.PRINT;
                SetFileVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                string strDocument = Utilities.GetPrintDocumentName();
                // iPageIndex is the 1-based display number of the first selected page, and
                // lstPageNum holds scan-job indices with the left page first. With both sides
                // checked and m_iCurrentPageIndex 4, iPageIndex is 5 and the list holds the
                // current then the next scan-job index. With only the right side checked and
                // m_iNextPageIndex 5, iPageIndex is 6. With neither checked it stays 1 and the
                // list is empty.
                int iPageIndex = 1;
                List<int> lstPageNum = new List<int>();
                if (isCheckedLeft != null && (bool)isCheckedLeft == true)
                {
                    iPageIndex = m_iCurrentPageIndex + 1;
                    lstPageNum.Add(m_iCurrentPageIndexInScanJob);
                }
                if (isCheckedRight != null && (bool)isCheckedRight == true)
                {
                    if (lstPageNum.Count <= 0)
                    {
                        iPageIndex = m_iNextPageIndex + 1;
                    }
                    lstPageNum.Add(m_iNextPageIndexInScanJob);
                }
                Utilities.PrintDocument(iPageIndex, lstPageNum, strDocument);
            }
            catch (Exception ex)
            {
                // Print errors are logged here, and the finally block still writes the End entry.
                LoggerPSC.Default.Error(String.Format("Print failed", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }

        }
    }
}
