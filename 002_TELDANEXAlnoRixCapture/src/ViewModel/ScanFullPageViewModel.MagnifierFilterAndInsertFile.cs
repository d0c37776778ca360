using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using System.ComponentModel;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Media.Animation;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using System.Windows.Controls.Primitives;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Logic relating to ScanFullPage
    /// </summary>
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region setStoryboard
        /// <summary>
        /// Magnifier
        /// </summary>
        public void Magnifier()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Guard: when buttons are globally off or the magnifier is disabled, nothing
                // changes. The End entry is logged here because the early return skips the closing
                // log line.
                if ((ButtonEnabled == false) || (IsMagnifierEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The same reset, with process type INVALID and both flags false, opens
                // ZoomOnRectangle, DisplaySharp and Print.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID, false, false);

                // image can not scroll
                DragScrollViewer.bIsCanScroll = !IsMagnifierChecked;

                //magnifier button pressed
                if (IsMagnifierChecked)
                {
                    // With the magnifier on, drawing zones and rectangle zoom are disabled, so
                    // only one image tool is active at a time.
                    IsDrawZoneEnabled = false;
                    IsZoomOnRectangleEnabled = false;

                    // With no view attached, unchecking rectangle zoom and hiding ClipGrid are
                    // skipped, but the enabled flags above are still cleared.
                    if (view != null)
                    {
                        IsZoomOnRectangleChecked = false;
                        view.ClipGrid.Visibility = Visibility.Hidden;
                    }

                    //Button are all unable to operate
                    SetButtonStatus(false);
                }
                else
                {
                    #region Magnifier not pressed
                    // Drawing is re-enabled only if the current field, MFIELD.m_iFieldIndex,
                    // allows it. Otherwise IsDrawZoneEnabled keeps the false value set when the
                    // magnifier was turned on.
                    if (WorkSpaceInstance.Instance.CheckIsDrawZoneEnabled(GlobalVariablesModel.MFIELD.m_iFieldIndex))
                    {
                        IsDrawZoneEnabled = true;
                    }
                    
                    // Rectangle zoom is re-enabled unconditionally, undoing the step taken when
                    // the magnifier was switched on.
                    IsZoomOnRectangleEnabled = true;
                    ResetButtonStatus();

                    #endregion
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a step that throws can leave the flags
                // partly updated.
                LoggerPSC.Default.Error(string.Format("Failed to Magnifier.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// ZoomOnRectangle
        /// </summary>
        public void ZoomOnRectangle()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same guard as in Magnifier, keyed on IsZoomOnRectangleEnabled.
                if ((ButtonEnabled == false) || (IsZoomOnRectangleEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // The temporary fit-to mode is set before the check state is read, so it becomes
                // ZOOMONRECTANGLE both when the tool is turned on and when it is turned off.
                GlobalVariablesModel.m_TempFitToMode = Const.FITTO_MODE.ZOOMONRECTANGLE;
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID, false, false);
                // image can not scroll
                DragScrollViewer.bIsCanScroll = !IsZoomOnRectangleChecked;
                // The magnifier overlay is cleared in both directions of the toggle.
                if (view != null )
                {
                    view.ClearMagnifer();
                }

                //zoom retangle button pressed
                if (IsZoomOnRectangleChecked)
                {
                    // Mirrors Magnifier: while rectangle zoom is checked, drawing and the
                    // magnifier are disabled.
                    IsDrawZoneEnabled = false;
                    IsMagnifierEnabled = false;
                    
                    //Button are all unable to operate
                    SetButtonStatus(false);
                }
                else
                {
                    #region zoom retangle not pressed
                    // Drawing comes back only where the current field permits it, as in Magnifier.
                    if (WorkSpaceInstance.Instance.CheckIsDrawZoneEnabled(GlobalVariablesModel.MFIELD.m_iFieldIndex))
                    {
                        IsDrawZoneEnabled = true;
                    }
                    IsMagnifierEnabled = true;

                    ResetButtonStatus();

                    #endregion
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ZoomOnRectangle.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// FilterOff
        /// </summary>
        void FilterOff()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Guard on the global button flag and IsFilterOffEnabled.
                if ((ButtonEnabled == false) || (IsFilterOffEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // The global filter mode and its visibility are updated before the worker runs, so
                // the UI shows FILTEROFF even if the service call fails later.
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;
                SetFilterVisibility();
                // Locks the buttons for the FILTER process until the completion handler calls
                // ResetButtonStatus.
                SetButtonStatus(CommonFunc.PROCESS_TYPE.FILTER, false);
                // A new worker replaces the shared field on each run. The handlers are kept in the
                // fields doHandler and compHandler so that the completion lambda can detach
                // exactly the delegates that were attached.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_FilterOffWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Runs after DoWork ends, including when DoFilterOff has caught a failure, because
                // the worker methods swallow their exceptions.
                compHandler = (sender1, e1) =>
                {
                    if (Worker != null)
                    {
                        // Removing chgHandler, which is never attached here, is a no-op for a C#
                        // event.
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    // After filter off the view returns to the first displayed page, and its
                    // scan-job index is derived from that display index.
                    m_iCurrentPageIndex = 0;
                    m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                    SetMultiImageSource(true);
                    // Redraws the image first, then refreshes the filter mode, then restores the
                    // buttons.
                    RefreshFilterMode();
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
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }


            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FilterOff.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Runs on the worker thread. It catches everything so that the completion handler always
        /// runs the UI refresh.
        /// </summary>
        void Worker_FilterOffWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                DoFilterOff();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FilterOff.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        void DoFilterOff()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {

                #region
                // The only service call of this operation. It switches the scan service's filter
                // to OFF.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.OFF);
                #endregion
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Invoke is synchronous, so the worker thread waits until the error message call
                // returns on the UI thread. The empty string is the unused delegate argument.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)
                delegate(string s) { Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.FILTER, false); }, "");
                LoggerPSC.Default.Error(string.Format("Failed to DoFilterOff.ErrorCode:{0}", exp.Message));
            }
            catch (Exception e)
            {
                // Other exceptions are only logged, with no message shown to the user.
                LoggerPSC.Default.Error(string.Format("Failed to FilterOff.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// MultifeedView
        /// </summary>
        void MultifeedView()
        {
        }

        /// <summary>
        /// AIQCView
        /// </summary>
        void AIQCView()
        {
        }

        void BlankPageView()
        {
        }

        void MarkView()
        {
        }

        /// <summary>
        /// UnIndexedView
        /// </summary>
        void UnIndexedView()
        {
        }
        #endregion
        /// <summary>
        /// Set main window the current stream and display sharp mode having changed
        /// </summary>
        /// <param ></param>
        void DisplaySharp(int iSharp)
        {
            try
            {
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
                // Stores the selected stream number and display sharp mode globally. Every index
                // computed below depends on it.
                GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(iSharp);
                SetDisplaySharpVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID, false, false);


                //Update the current page
                #region
                PageInfo streamBean = ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);
                // Moves the scan-job index from the stream shown before to the selected one. Page
                // info is read from the old index before it is overwritten. Trace: index 10 whose
                // page has StreamCount 2, switching to stream 1, gives 1 - 2 + 10 = 9.
                m_iCurrentPageIndexInScanJob = GlobalVariablesModel.m_iCurrentMultiStreamNumber - streamBean.StreamCount + m_iCurrentPageIndexInScanJob;

                //Update display sharp total count
                GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                // The display index is recomputed only after the total for the new sharp mode has
                // been refreshed.
                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                SetMultiImageSource(true);

                // Removes all key bindings of the main window.
                Application.Current.MainWindow.InputBindings.Clear();
                // Only for stream 1 is focus returned to the main window. BeginInvoke at
                // SystemIdle queues the call and runs it after pending dispatcher work.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                        (Action<string>)delegate(string s)
                        {
                            Application.Current.MainWindow.Focus();
                        }, "");
                }

                #endregion

                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            catch (FaultException<PSCProcException> exp)
            {
                // No dispatcher marshalling is used here, unlike the worker paths, because this
                // method touches the main window directly.
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.INVALID, false);
                // Logs the fault's ErrorCode rather than its message. The End entry is written
                // only on the success path, since it sits inside the try.
                LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp.ErrorCode:{0}", exp.Detail.ErrorCode));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp.ErrorCode:{0}", e.Message));
            }
        }
        /// <summary>
        /// Insert file
        /// </summary>
        void InsertFile()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Declared outside the try so the fault handler can compare page counts as well.
            int iOldPageCount = 0;
            try
            {
                if ((ButtonEnabled == false) || (IsInsertFileEnabled == false))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
                // The page count is taken before the dialog opens. The completion handler compares
                // against it to detect whether pages were added.
                iOldPageCount = ScanChannel.GetPageCount();

                GlobalVariablesModel.m_FileMode = Const.FILE_MODE.INSERTFILE;
                SetFileVisibility();
                // Locks the buttons for INSERTFILE before the dialog opens. Every later exit path
                // calls ResetButtonStatus(false, true).
                SetButtonStatus(CommonFunc.PROCESS_TYPE.INSERTFILE, true);

                // A null path means the dialog returned no file. The else branch then restores the
                // buttons and returns without starting a worker.
                InsertFilePath = WorkSpaceInstance.Instance.OpenLocalFileDialog();
                if (InsertFilePath != null)
                {
                    #region
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_InsertFileWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    compHandler = (sender1, e1) =>
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }


                        // The new count is read after Worker_InsertFileWork has finished,
                        // including when it caught a fault.
                        int iNewPageCount = ScanChannel.GetPageCount();

                        //Updated when the number of pages changed
                        if (iNewPageCount != iOldPageCount)
                        {
                            // Only when pages were added is the edit committed with DoneEdit and
                            // the image redrawn. bImageFromFile becomes true unless
                            // IsPSCProVersion returns true.
                            ScanChannel.DoneEdit();
                            SetMultiImageSource(true);
                            bImageFromFile = !GlobalVariablesModel.IsPSCProVersion();
                        }
                        // Buttons are restored whether or not the page count changed.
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
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                    #endregion
                }
                else
                {
                    // Dialog returned null: restore the buttons and leave without the info log
                    // below.
                    ResetButtonStatus(false, true);
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }


                // This info entry with the job ID and document type XML name is written once the
                // worker has been started, not when the insertion completes.
                LoggerPSC.Default.Info(string.Format("ScanFullPageViewModel.cs P0E003{0}/{1}",
                   GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Catches only faults from the synchronous calls in this method. Faults inside the
                // worker are handled by Worker_InsertFileWork itself.
                LoggerPSC.Default.Error(string.Format("Failed to execPageInsert.ErrorCode:{0}", exp.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.INSERTFILE, false);
                // Same recovery as in the completion handler: commit and redraw only if pages were
                // added, then restore the buttons.
                int iNewPageCount = ScanChannel.GetPageCount();

                //Updated when the number of pages changed
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    SetMultiImageSource(true);
                }
                ResetButtonStatus(false, true);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InsertFile.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Insert file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Worker_InsertFileWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // The threshold for the SeparatorIndex test in the last-page branch, fixed at 0.
            int iHasScanSeparator = 0;

            try
            {
                ScanChannel.GetPageCount();
                // The scan-job index after the current page. It is checked against >= 0 below, so
                // a negative value means there is no such index.
                int iInsertPosition = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);

                // Separates a middle page from the last displayed page. With a total of 5, display
                // index 3 gives 3 < 4 and takes the middle branch, while index 4 takes the
                // last-page branch.
                if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                {
                    //Whether across SEP
                    if (iInsertPosition >= 0
                        && ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iInsertPosition).SeparatorIndex)
                    {
                        //after separtor page,add file
                        ScanChannel.DocumentAddFile(m_iCurrentPageIndexInScanJob, InsertFilePath);



                        //Update display sharp total count
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                        // DocumentAddFile changed the page list, so the total and the next index
                        // are recomputed before they are used for the current page.
                        iInsertPosition = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    }
                    else
                    {
                        // The next page is in the same separator group, so the file is inserted at
                        // that scan-job index and ends up directly after the current page.
                        ScanChannel.InsertFile(iInsertPosition, InsertFilePath);
                    }
                }
                else
                {
                    //Whether with SEP
                    if (ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex < iHasScanSeparator)
                    {
                        //after separtor page,add file
                        ScanChannel.DocumentAddFile(m_iCurrentPageIndexInScanJob, InsertFilePath);


                        //Update display sharp total count
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        // As in the middle branch, the next index is taken again after the page
                        // list has changed.
                        iInsertPosition = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    }
                    else
                    {
                        // Appends the file at the end of the scan job. The next index computed
                        // earlier is unchanged and may still be negative.
                        ScanChannel.AddFile(InsertFilePath);
                    }
                }
                //Update display sharp total count
                GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                // Moves the current page to the insertion index, or to the next index recomputed
                // after DocumentAddFile. These fields are written on the worker thread and read by
                // SetMultiImageSource in the completion handler.
                if (iInsertPosition >= 0)
                {
                    //Update the current page
                    m_iCurrentPageIndexInScanJob = iInsertPosition;
                    m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                }
                else
                {
                    //Update the current page
                    iInsertPosition = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    // When no next index existed beforehand, as with the current page last in the
                    // job, it is computed again now that pages may follow the current one.
                    if (iInsertPosition >= 0)
                    {
                        m_iCurrentPageIndexInScanJob = iInsertPosition;
                        m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                    }
                }

            }
            catch (FaultException<PSCProcException> exp)
            {
                // These two error codes show the Msg2DBarcodeUnreg message as an error with Yes
                // and No buttons. They are not logged and the answer is not used.
                if (exp.Detail.ErrorCode == 10031
                    || exp.Detail.ErrorCode == 10054)
                {
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)
                    delegate(string s)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR,
                            MessageBoxButton.YesNo);
                    }, "");
                }
                else
                {
                    // Any other fault is logged and shown through ShowScanErrorMessage, marshalled
                    // synchronously to the UI thread.
                    LoggerPSC.Default.Error(string.Format("Failed to execPageInsert.ErrorCode:{0}", exp.Detail.ErrorCode));
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, (Action<string>)
                    delegate(string s) { Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.INSERTFILE, false); }, "");
                }               
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_InsertFileWork.ErrorCode:{0}", exp.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Print
        /// </summary>
        void Print()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {

                #region
                // The file mode and visibility switch to PRINT before printing. There is no button
                // guard here, unlike the other actions.
                GlobalVariablesModel.m_FileMode = Const.FILE_MODE.PRINT;
                SetFileVisibility();
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID, false, false);

                string printDocName = Utilities.GetPrintDocumentName();
                // The page number is the 1-based display position, so display index 0 prints as
                // page 1. The list carries the scan-job index of that single page.
                int printPageNo = m_iCurrentPageIndex + 1;
                List<int> printPageIndex = new List<int>();
                printPageIndex.Add(m_iCurrentPageIndexInScanJob);
                Utilities.PrintDocument(printPageNo, printPageIndex, printDocName);

                #endregion

            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Print failed", e.Message));
            }
            finally
            {
                // The finally block logs the End entry on both the success and failure paths.
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #region PasteToSeparator
        /// <summary>
        /// insert the separator for all page index 
        /// of scaned document after a certain separator 
        /// </summary>
        /// <param name="iInsertSepIndex">The index of separator page that will be inserted after</param>
        public void PasteToSeparator(int iInsertSepIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            int iOldPageCount = 0;

            try
            {
                #region

                // Taken before the worker starts. Both the completion handler and the fault
                // handler compare the page count against it.
                iOldPageCount = ScanChannel.GetPageCount();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.PASTETOSEPARETOR, true);
                Worker = new BackgroundWorker();
                // The work itself is WorkSpaceInstance.Worker_PasteToSeparatorWork.
                // iInsertSepIndex is not passed to the worker and is used only after completion.
                doHandler = new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_PasteToSeparatorWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = (sender1, e1) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // Read once the paste work has finished, to detect whether pages were added.
                    int iNewPageCount = ScanChannel.GetPageCount();

                    //Updated when the number of pages changed
                    if (iNewPageCount != iOldPageCount)
                    {
                        List<int> listIndex = new List<int>();
                        // Examines as many pages, counting from index 0, as were added. Old 10 and
                        // new 13 check pages 0, 1 and 2, and collect the PageIndex of each one
                        // that is Filtered with StreamCount 1.
                        for (int i = iNewPageCount - iOldPageCount, count = 0; count < i; count++)
                        {
                            PageInfo info = ScanChannel.GetPageInfo(count);
                            if (info != null && info.Filtered)
                            {
                                if (info.StreamCount == 1)
                                {
                                    listIndex.Add(info.PageIndex);
                                }
                            }
                        }

                        //Only new insert a file when it's double image
                        if (listIndex.Count > 0)
                        {
                            // When any page qualifies, it is moved to just before iInsertSepIndex
                            // as a separator group. DoneEdit, the redraw and the button reset are
                            // not called in this branch; they are left to MoveImage.
                            MoveImage(iInsertSepIndex - 1, listIndex, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                        }
                        else
                        {
                            // Pages were added but none qualified: commit, redraw and restore the
                            // buttons.
                            ScanChannel.DoneEdit();
                            SetMultiImageSource(true);
                            ResetButtonStatus(false, true);
                        }
                    }
                    else
                    {
                        // No page count change: redraw and restore the buttons without DoneEdit.
                        SetMultiImageSource(true);
                        ResetButtonStatus(false, true);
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
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
                #endregion
            }
            catch (FaultException<PSCProcException> exp)
            {
                // Handles faults from the synchronous calls before the worker starts, such as the
                // initial GetPageCount, and applies the same page-count logic as the completion
                // handler.
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSep.ErrorCode:{0}", exp.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(exp.Detail, CommonFunc.PROCESS_TYPE.PASTETOSEPARETOR, false);
                int iNewPageCount = ScanChannel.GetPageCount();

                //Updated when the number of pages changed
                if (iNewPageCount != iOldPageCount)
                {
                    List<int> listIndex = new List<int>();
                    for (int i = iNewPageCount - iOldPageCount, count = 0; count < i; count++)
                    {
                        PageInfo info = ScanChannel.GetPageInfo(count);
                        if (info != null && info.Filtered)
                        {
                            if (info.StreamCount == 1)
                            {
                                listIndex.Add(info.PageIndex);
                            }
                        }
                    }

                    //Only new insert a file when it's double image
                    if (listIndex.Count > 0)
                    {
                       MoveImage(iInsertSepIndex - 1, listIndex, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, true);
                    }
                    else
                    {
                        ScanChannel.DoneEdit();
                        SetMultiImageSource(true);
                        ResetButtonStatus(false, true);
                    }
                }
                else
                {
                    // Count unchanged after a fault: the buttons are restored and no redraw is
                    // done.
                    ResetButtonStatus(false, true);
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSeparator.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion PasteToSeparator
    }
}
