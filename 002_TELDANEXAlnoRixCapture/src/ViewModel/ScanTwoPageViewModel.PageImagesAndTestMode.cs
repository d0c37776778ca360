/*
 * Loads the current and next scanned page images into the left and right viewers of a two-page
 * scan view, turns each page's mark-state bits into bindable flags, and sets which toolbar
 * commands are enabled. SetMultiImageSourceLeft and SetMultiImageSourceRight build a
 * ScanMultiImageModel for m_iCurrentPageIndexInScanJob or m_iNextPageIndexInScanJob and call
 * SetPageMarkBorder. When no PageInfo is passed, they also refresh the global display count and
 * call CountCheckedDocuments, which recomputes command availability and calls SetSliderValue.
 * SetConfigTestModeView switches labels and main-window tabs for test scan, QC or index.
 * SetNoImageButtonStatus disables everything, and RefreshFilterMode uses it when a filter leaves
 * no pages. Every method catches and logs any exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.ServiceModel;
using System.Reflection;

using TELDANEX.AlnoRix.Capture.Control.Interface;

using TELDANEX.AlnoRix.Capture;
using TELDANEX.AlnoRix.Capture.Control;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region Public method

        #region SetMultiImageSourceLeft
        /// <summary>
        /// Fills the left viewer with the page at m_iCurrentPageIndexInScanJob. A null pageInfo
        /// means a full refresh: the display count is reloaded and command states are recomputed. A
        /// supplied pageInfo skips both and is passed to SetMultiSourcePath and SetPageMarkBorder,
        /// so SetPageMarkBorder does not fetch the page from ScanChannel.
        /// </summary>
        public void SetMultiImageSourceLeft(PageInfo pageInfo = null, bool bScanDispalyPage = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // The left image is always released before a new model is built, even when no page
                // follows; the right-side method disposes only when a next page exists.
                ViewImageInstance.DisposeImage();

                ScanMultiImageModel scanModel = new ScanMultiImageModel();

                // A negative index means there is no page to show. The empty source list makes the
                // viewer show nothing, and SetPageMarkBorder then treats the mark state as 0, so
                // every left mark flag is cleared.
                if (m_iCurrentPageIndexInScanJob < 0)
                {
                    scanModel.SourcePaths = new List<System.Windows.Media.Imaging.BitmapImage>();
                }
                else
                {
                    //Scan Display Page count at first time
                    if (pageInfo == null)
                    {
                        // The total is cached in a global. CountCheckedDocuments later reads it to
                        // decide whether Cut is allowed, and RefreshFilterMode reads it to detect
                        // an empty filter result.
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    }
                    // The final argument is false for the left viewer; SetMultiImageSourceRight
                    // passes true for the same call.
                    scanModel.SetMultiSourcePath(m_iCurrentPageIndexInScanJob, m_iCurrentPageIndex, pageInfo, bScanDispalyPage, false);
                }

                // This runs before CountCheckedDocuments because, in single-stream mode,
                // SetPageMarkBorder sets IsMarkEnabled and IsUnmarkEnabled. CountCheckedDocuments
                // may then refine or override them, and in multi-stream mode it turns both off.
                SetPageMarkBorder(m_iCurrentPageIndexInScanJob, true, pageInfo);

                if (pageInfo == null)
                {
                    CountCheckedDocuments();
                }

                // If the view is not attached yet, the model is built but never handed to a
                // viewer, and the mark flags and command states are still updated.
                if (view != null && view.ImageViewer != null)
                {
                    view.ImageViewer.SetModel(scanModel);

                    // When the first bitmap has neither a URI nor a stream source, the image is
                    // disposed again and the viewer is resized from the left layout panel's
                    // current actual size.
                    if (null != scanModel.SourcePaths && scanModel.SourcePaths.Count > 0 &&
                        scanModel.SourcePaths[0] != null && scanModel.SourcePaths[0].UriSource == null && scanModel.SourcePaths[0].StreamSource == null)
                    {
                        ViewImageInstance.DisposeImage();

                        ViewerSizeChange(view.layout_MainLeft.ActualWidth, view.layout_MainLeft.ActualHeight);
                    }

                    //Support multi Request 
                    view.ImageViewer.DelayLoad(false);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, so the left viewer may be left with its image
                // disposed and no new model set.
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiImageSourceLeft.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SetMultiImageSourceRight
        /// <summary>
        /// Fills the right viewer with the page at m_iNextPageIndexInScanJob. It also shows or
        /// hides the whole right pane and its checkbox, depending on whether a next page exists.
        /// </summary>
        public void SetMultiImageSourceRight(PageInfo pageInfo = null, bool bScanDispalyPage = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                ScanMultiImageModel scanModel = new ScanMultiImageModel();
                if (m_iNextPageIndexInScanJob < 0)
                {
                    scanModel.SourcePaths = new List<System.Windows.Media.Imaging.BitmapImage>();

                    if (view != null)
                    {
                        // With no next page, the right grid and its selection checkbox are
                        // collapsed so only the left page stays visible.
                        view.MainGridRight.Visibility = System.Windows.Visibility.Collapsed;
                        view.checkBoxRight.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    // A selection on the now-hidden right page moves to the left page. For
                    // example, left false and right true become left true and right false, so
                    // CountCheckedDocuments never sees a selection on a hidden pane.
                    if (isCheckedRight == true)
                    {
                        isCheckedLeft = true;
                        isCheckedRight = false;
                    }
                }
                else
                {
                    if (view != null)
                    {
                        // The right pane is made visible again whenever a next page exists, which
                        // undoes an earlier collapse.
                        view.MainGridRight.Visibility = System.Windows.Visibility.Visible;
                        view.checkBoxRight.Visibility = System.Windows.Visibility.Visible;
                    }

                    //Scan Display Page count at first time
                    if (pageInfo == null)
                    {
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    }
                    // The old right image is disposed only on this path; when there is no next
                    // page, the viewer simply receives an empty model.
                    ViewImageInstance.DisposeImageRight();
                    scanModel.SetMultiSourcePath(m_iNextPageIndexInScanJob, m_iNextPageIndex, pageInfo, bScanDispalyPage, true);
                }

                // Passing false makes SetPageMarkBorder write the *Right set of mark flags instead
                // of the left set.
                SetPageMarkBorder(m_iNextPageIndexInScanJob, false, pageInfo);
                if (pageInfo == null)
                {
                    CountCheckedDocuments();
                }
                if (view != null && view.ImageViewerRight != null)
                {
                    view.ImageViewerRight.SetModel(scanModel);

                    // Same check as the left side: a first bitmap with no URI and no stream source
                    // triggers a second dispose and a resize from the right layout panel.
                    if (null != scanModel.SourcePaths && scanModel.SourcePaths.Count > 0 &&
                        scanModel.SourcePaths[0] != null && scanModel.SourcePaths[0].UriSource == null && scanModel.SourcePaths[0].StreamSource == null)
                    {
                        ViewImageInstance.DisposeImageRight();
                        ViewerSizeChangeRight(view.layout_MainRight.ActualWidth, view.layout_MainRight.ActualHeight);
                    }
                    //Support multi Request
                    view.ImageViewerRight.DelayLoad(true);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only; visibility changes already made before the exception
                // stay in effect.
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiImageSourceRight.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SetPageMarkBorder
        /// <summary>
        /// Turns a page's MarkState bit field into exactly one visible mark flag for the chosen
        /// side. When pageInfo is null, the page is fetched from ScanChannel by index, and that
        /// call can raise the service fault handled below.
        /// </summary>
        public void SetPageMarkBorder(int iIndexInScanJob, bool bIsLeftType, PageInfo pageInfo = null)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (pageInfo == null)
                {
                    pageInfo = ScanChannel.GetPageInfo(iIndexInScanJob);
                }
                // The state defaults to 0 (unmarked) when no PageInfo is available or the index is
                // negative, so an empty slot shows no mark.
                int iMarkState = 0;

                if (pageInfo != null && iIndexInScanJob >= 0)
                {
                    iMarkState = pageInfo.MarkState;
                }
                // Any nonzero state counts as marked. For example, MarkState 6 gives a border
                // value of 1 and bMarked true.
                int iMarkBorder = iMarkState == 0 ? 0 : 1;
                bool bMarked = iMarkBorder == 1;

                // Only in single-stream mode does this set the Mark and Unmark buttons. A marked
                // page enables Unmark only and an unmarked page enables Mark only; in other modes
                // CountCheckedDocuments turns both off.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    IsMarkEnabled = !bMarked;
                    IsUnmarkEnabled = bMarked;
                }

                //set page page mark
                if (bIsLeftType)
                {
                    // All four left flags are cleared first, and then at most one is set, checking
                    // bits in the order 2, 4, 1, 8. For example, MarkState 6 (2|4) sets only
                    // PageMarkAIQC, and 9 (1|8) sets only PageMarkMultifeed.
                    PageMarkAIQC = false;
                    PageMarkUserMarked = false;
                    PageMarkMultifeed = false;
                    PageMarkBlankPage = false;

                    //AIQC page
                    if ((iMarkState & 2) != 0)
                    {
                        PageMarkAIQC = true;
                    }
                    //Manual Mark page
                    else if ((iMarkState & 4) != 0)
                    {
                        PageMarkUserMarked = true;
                    }
                    //Multifeed page
                    else if ((iMarkState & 1) != 0)
                    {
                        PageMarkMultifeed = true;
                    }
                    //Blankpage
                    else if ((iMarkState & 8) != 0)
                    {
                        PageMarkBlankPage = true;
                    }

                    // Change notifications are raised for all four names after the flags reach
                    // their final values, so bindings read one consistent combination.
                    OnPropertyChanged("PageMarkAIQC");
                    OnPropertyChanged("PageMarkUserMarked");
                    OnPropertyChanged("PageMarkMultifeed");
                    OnPropertyChanged("PageMarkBlankPage");
                }
                else
                {
                    // The right side uses the same clearing and the same bit priority as the left,
                    // writing to the *Right properties instead.
                    PageMarkAIQCRight = false;
                    PageMarkUserMarkedRight = false;
                    PageMarkMultifeedRight = false;
                    PageMarkBlankPageRight = false;

                    //AIQC page
                    if ((iMarkState & 2) != 0)
                    {
                        PageMarkAIQCRight = true;
                    }
                    //Manual Mark page
                    else if ((iMarkState & 4) != 0)
                    {
                        PageMarkUserMarkedRight = true;
                    }
                    //Multifeed page
                    else if ((iMarkState & 1) != 0)
                    {
                        PageMarkMultifeedRight = true;
                    }
                    //Blankpage
                    else if ((iMarkState & 8) != 0)
                    {
                        PageMarkBlankPageRight = true;
                    }

                    OnPropertyChanged("PageMarkAIQCRight");
                    OnPropertyChanged("PageMarkUserMarkedRight");
                    OnPropertyChanged("PageMarkMultifeedRight");
                    OnPropertyChanged("PageMarkBlankPageRight");
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // A service fault is shown to the user as a scan-operation error and its error
                // code is logged. Flags already cleared before the fault stay cleared.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.OperationScan, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetPageMarkBorder.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, with no message shown to the user.
                LoggerPSC.Default.Error(string.Format("Failed to SetPageMarkBorder.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

        }
        #endregion

        #region 
        /// <summary>
        /// Set Slider Value
        /// </summary>
        public void SetSliderValue()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // The zoom range runs from 0.25 to 4. Plus is disabled only when both viewers are
                // at or above 4, and Minus only when both are at or below 0.25. For example,
                // zoomScale 4 with zoomScaleRight 2 leaves both buttons enabled.
                if (zoomScale >= 4 && zoomScaleRight >= 4)
                {
                    IsPlusEnabled = false;
                    IsMinusEnabled = true;
                }
                else if (zoomScale <= 0.25 && zoomScaleRight <= 0.25)
                {
                    IsPlusEnabled = true;
                    IsMinusEnabled = false;
                }
                else
                {
                    IsPlusEnabled = true;
                    IsMinusEnabled = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSliderValue.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region
        /// <summary>
        /// Set Cofig Test Mode View
        /// </summary>
        public void SetConfigTestModeView()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Test mode applies when the view was opened from the configuration test or the
                // suspended job is in any of the three test states. Everything else takes the
                // normal-batch branch.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ||
                    GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN ||
                    GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_QC ||
                    GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                {
                    // The window changes are packed into an action for the main window's
                    // dispatcher. The string parameter is unused, and an empty string is passed
                    // for it.
                    Action<string> action = (string s) =>
                    {

                        // In test mode, every regular mode tab and the split lines around them are
                        // hidden, while SplitLine1 is kept visible.
                        App.mainWin.MainWinMenu.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.ExitDocListView.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine1.Visibility = System.Windows.Visibility.Visible;
                        App.mainWin.ScanMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine2.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.QCMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine3.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.IndexMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine4.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.BatchManagerMode.Visibility = System.Windows.Visibility.Collapsed;
                        App.mainWin.SplitLine5.Visibility = System.Windows.Visibility.Collapsed;

                        // The cancel button becomes a test-exit button and Suspend is hidden,
                        // because a test run is exited rather than suspended.
                        CancelBatchName = Properties.Strings.ButtonTestExit;
                        SuspendBatchVisibility = false;

                        // Entry from the configuration test is treated like TEST_SCAN and is
                        // checked first. Exactly one of the test tabs is then shown and checked,
                        // together with its split line, and only this scan branch also resets the
                        // information bar background.
                        if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ||
                        GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN)
                        {
                            CompleteBatchName = Properties.Strings.ButtonTestCompleteScan;
                            if (App.mainWin != null)
                            {
                                App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarNormal;
                                App.mainWin.TestScanMode.Visibility = Visibility.Visible;
                                App.mainWin.TestScanMode.IsChecked = true;
                                App.mainWin.SplitLine6.Visibility = Visibility.Visible;
                                App.mainWin.TestQCMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine7.Visibility = Visibility.Collapsed;
                                App.mainWin.TestIndexMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine8.Visibility = Visibility.Collapsed;
                            }
                        }
                        else if(GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_QC)
                        {
                            CompleteBatchName = Properties.Strings.ButtonTestCompleteQC;
                            if (App.mainWin != null)
                            {
                                App.mainWin.TestScanMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine6.Visibility = Visibility.Collapsed;
                                App.mainWin.TestQCMode.Visibility = Visibility.Visible;
                                App.mainWin.TestQCMode.IsChecked = true;
                                App.mainWin.SplitLine7.Visibility = Visibility.Visible;
                                App.mainWin.TestIndexMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine8.Visibility = Visibility.Collapsed;
                            }
                        }
                        else if (GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                        {
                            CompleteBatchName = Properties.Strings.ButtonTestCompleteIndex;
                            if (App.mainWin != null)
                            {
                                App.mainWin.TestScanMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine6.Visibility = Visibility.Collapsed;
                                App.mainWin.TestQCMode.Visibility = Visibility.Collapsed;
                                App.mainWin.SplitLine7.Visibility = Visibility.Collapsed;
                                App.mainWin.TestIndexMode.Visibility = Visibility.Visible;
                                App.mainWin.TestIndexMode.IsChecked = true;
                                App.mainWin.SplitLine8.Visibility = Visibility.Visible;
                            }
                        }
                    };
                    // Dispatcher.Invoke runs the action synchronously on the main window's thread,
                    // so the labels and tabs are set before this method logs its end.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, action, "");
                }
                else
                {
                    // Outside test mode, the standard complete and cancel labels and the Suspend
                    // button are restored; the main window tabs are not touched on this path.
                    CompleteBatchName = Properties.Strings.btnCompleteBatch;
                    CancelBatchName = Properties.Strings.btnCancelBatch;
                    SuspendBatchVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetConfigTestModeView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region RefreshFilterMode
        /// <summary>
        /// Refresh Filter Mode
        /// </summary>
        private void RefreshFilterMode()
        {
            try
            {
                // The filter mode is read from the first page only (index 0), and only when the
                // job has at least one page; with zero pages nothing changes.
                int scanPageCount = ScanChannel.GetPageCount();
                if (scanPageCount > 0)
                {
                    // The main message text is hidden first and shown again below only when the
                    // filter leaves nothing to display.
                    ScanViewMainTextVisibility = false;
                    PageInfo pageinfo = ScanChannel.GetPageInfo(0);
                    GlobalVariablesModel.m_FilterMode = Utilities.ConvertFilterKind2Mode(pageinfo.Filter);
                    SetFilterVisibility();
                    // The no-result case depends on m_iDisplaySharpTotalCount, which
                    // SetMultiImageSourceLeft and SetMultiImageSourceRight refresh. A value at or
                    // below 0 with any filter on shows the no-result text and disables every
                    // command through SetNoImageButtonStatus.
                    if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF &&
                        GlobalVariablesModel.m_iDisplaySharpTotalCount <= 0)
                    {
                        ScanViewMainTextVisibility = true;
                        ScanViewMainText = Properties.Strings.StrNoFilterResult;
                        SetNoImageButtonStatus();
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // Unlike SetPageMarkBorder, this passes only the fault detail to
                // ShowScanErrorMessage, with no operation type or flag.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail);
                LoggerPSC.Default.Error(string.Format("Failed to RefreshFilterMode.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshFilterMode.ErrorCode:{0}", ex.Message));
            }
        }
        #endregion

        #region CountCheckedDocuments
        /// <summary>
        /// Recomputes the enabled state of the view and edit commands from the current selection,
        /// the stream count and the job settings. Editing commands are enabled only when
        /// GlobalVariablesModel.m_iCurrentMultiStreamNumber is 1; otherwise they are all disabled.
        /// </summary>
        public void CountCheckedDocuments()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {

                // The largest stream count for the current page is passed to SetMultiStream before
                // the stream-number check below reads the global.
                int pageCount = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);

                SetMultiStream(pageCount);

                // The release settings come from the suspended job when the view was opened from
                // the batch manager, and from the document type otherwise; they feed the
                // code-sheet check near the end.
                ReleaseSettingsInfo releaseSettingsInfo = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;

                // Browse, thumbnail and full-page views are disabled while both pages are
                // selected, and enabled again when at most one is selected.
                if (isCheckedLeft == true && isCheckedRight == true)
                {
                    IsBrowseEnabled = false;
                    IsThumbnailViewEnabled = false;
                    IsFullPageViewEnabled = false;
                }
                else
                {
                    IsBrowseEnabled = true;
                    IsThumbnailViewEnabled = true;
                    IsFullPageViewEnabled = true;
                }
                // Zoom, fit, magnifier, filter-off and print are enabled unconditionally here;
                // SetNoImageButtonStatus is the path that turns them off.
                SetSliderValue();
                IsFitToScaleEnabled = true;
                IsFitToWidthEnabled = true;
                IsFitToWholeEnabled = true;
                IsMagnifierEnabled = true;
                IsZoomOnRectangleEnabled = true;
                IsFilterOffEnabled = true;
                IsPrintEnabled = true;
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    // Cut is disabled when the selection would cover every displayed page: one
                    // side checked with a total of 1, or both checked with a total of 2. For
                    // example, a total of 2 with only the left checked leaves Cut enabled.
                    if (((isCheckedLeft == false && isCheckedRight == true) ||
                         (isCheckedLeft == true && isCheckedRight == false)) &&
                         (GlobalVariablesModel.m_iDisplaySharpTotalCount == 1))
                    {
                        IsCutEnabled = false;
                    }
                    else if (isCheckedLeft == true &&
                            isCheckedRight == true &&
                            GlobalVariablesModel.m_iDisplaySharpTotalCount == 2)
                    {
                        IsCutEnabled = false;
                    }
                    else
                    {
                        IsCutEnabled = true;

                    }

                    //Set Paste enabled
                    IsPasteEnabled = GlobalVariablesModel.m_bCanPaste;

                    IsAddScanEnabled = true;
                    // With after-scan-correction replace enabled, the correction panel is shown at
                    // height 170 and enabled; otherwise it is hidden and the height falls back to
                    // 136.
                    if (m_bASCReplaceEnabled)
                    {
                        ASCFiledModeVisibility = true;
                        ASCModeViewHeight = 170;
                        IsAfterScanCorrectionEnabled = true;
                    }
                    else
                    {
                        ASCFiledModeVisibility = false;
                        ASCModeViewHeight = 136;
                    }
                    // When m_bHasCheckedAssistedScan is set, the assisted add and replace
                    // properties are not assigned here and keep their earlier values.
                    if (!m_bHasCheckedAssistedScan)
                    {
                        IsAssistedAddScanEnabled = true;
                    }

                    // Replace availability comes from CheckReplaceScanStatus, and assisted replace
                    // can only become enabled when replace itself is.
                    IsReplaceScanEnabled = CheckReplaceScanStatus();
                    if (IsReplaceScanEnabled == true && !m_bHasCheckedAssistedScan)
                    {
                        IsAssistedReplaceScanEnabled = true;
                    }

                    IsRotate90Enabled = true;
                    IsRotateNegative90Enabled = true;
                    IsRotate180Enabled = true;
                    IsDeleteEnabled = true;
                    IsCopyEnabled = true;                    
                    IsSplitDocEnabled = true;

                    //Set Mark and Unmark button Status
                    CheckSelectedPageMarkState();

                }
                else
                {
                    // In multi-stream mode, every editing command is disabled, including Mark and
                    // Unmark, which overrides what SetPageMarkBorder set. The correction panel
                    // stays visible but disabled when replace is on.
                    IsAddScanEnabled = false;
                    if (m_bASCReplaceEnabled)
                    {
                        ASCFiledModeVisibility = true;
                        ASCModeViewHeight = 170;
                        IsAfterScanCorrectionEnabled = false;
                    }
                    else
                    {
                        ASCFiledModeVisibility = false;
                        ASCModeViewHeight = 136;
                    }
                    IsAssistedAddScanEnabled = false;
                    IsReplaceScanEnabled = false;
                    IsAssistedReplaceScanEnabled = false;
                    IsRotate90Enabled = false;
                    IsRotateNegative90Enabled = false;
                    IsRotate180Enabled = false;
                    IsDeleteEnabled = false;
                    IsCutEnabled = false;
                    IsCopyEnabled = false;
                    IsPasteEnabled = false;
                    IsSplitDocEnabled = false;
                    IsMarkEnabled = false;
                    IsUnmarkEnabled = false;
                }
                // The code-sheet switch mode comes from the same source as the release settings
                // and is then resolved against those settings.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetModeTmp = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetStatus = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, switchByCodeSheetModeTmp);
                // Insert File is enabled only when the earlier maximum stream count is 1 or
                // code-sheet switching is not OFF, and after-scan-correction replace is off.
                if (GlobalVariablesModel.m_iOldMaxMultiStreamCount == 1 || switchByCodeSheetStatus != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF)
                {
                    if (!m_bASCReplaceEnabled)
                    {
                        IsInsertFileEnabled = true;
                    }
                    else
                    {
                        IsInsertFileEnabled = false;
                    }
                }
                else
                {
                    IsInsertFileEnabled = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CountCheckedDocuments.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SetNoImageButtonStatus
        /// <summary>
        /// Disables every command, including zoom, fit, view and the three display buttons, for the
        /// state where there is no image to act on. The correction panel's visibility and height
        /// still follow m_bASCReplaceEnabled.
        /// </summary>
        public void SetNoImageButtonStatus()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                IsAddScanEnabled = false;
                if (m_bASCReplaceEnabled)
                {
                    ASCFiledModeVisibility = true;
                    ASCModeViewHeight = 170;
                    IsAfterScanCorrectionEnabled = false;
                }
                else
                {
                    ASCFiledModeVisibility = false;
                    ASCModeViewHeight = 136;
                }
                IsAssistedAddScanEnabled = false;
                IsReplaceScanEnabled = false;
                IsAssistedReplaceScanEnabled = false;
                IsRotate90Enabled = false;
                IsRotateNegative90Enabled = false;
                IsRotate180Enabled = false;
                IsDeleteEnabled = false;
                IsCutEnabled = false;
                IsCopyEnabled = false;
                IsPasteEnabled = false;
                IsSplitDocEnabled = false;
                IsMarkEnabled = false;
                IsUnmarkEnabled = false;
                IsBrowseEnabled = false;
                IsThumbnailViewEnabled = false;
                IsFullPageViewEnabled = false;
                IsMinusEnabled = false;
                IsPlusEnabled = false;
                IsFitToScaleEnabled = false;
                IsFitToWidthEnabled = false;
                IsFitToWholeEnabled = false; 
                if (view != null)
                {
                    // The magnifier is cleared from the view before its command is disabled, so no
                    // magnifier stays on screen with nothing to magnify.
                    view.ClearMagnifer();
                }
                IsMagnifierEnabled = false;
                IsZoomOnRectangleEnabled = false;
                IsDisplaySharp1Enabled = false;
                IsDisplaySharp2Enabled = false;
                IsDisplaySharp3Enabled = false;
                IsInsertFileEnabled = false;
                IsPrintEnabled = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetNoImageButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #endregion
    }
}
