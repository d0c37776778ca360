/*
 * Builds and maintains the thumbnail workspace for scanned pages. When a page arrives after a
 * scan, ShowOtherScanImage passes it through SetScanningViewerListAdd. That step builds an item
 * with GetDocumentViewModel, copies its mark, appends it to itemViewModel, renumbers it with
 * refreshIndex, places it in a grouped line with setLineViewListBatchScan and scrolls the view.
 * Those steps share state kept on the instance: itemViewModel, linedItemsSource, the current and
 * group-start lines, the last group name, running counters and errorScanPageCount. SetButtonStatus
 * disables the batch buttons while a process runs and ResetButtonStatus re-enables them
 * afterwards. The failure paths free memory and restore the job.
 */
using System;
using System.Reflection;
using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Threading;
using System.ServiceModel;
using System.Windows.Media;
using System.Collections.Generic;
using System.Diagnostics;


using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Class for ViewModel of ScanThumbnail View
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region METHODS

        /// ***************************************************************
        /// * [Summary]     : load view from browse view
        /// * [Return]      : bool -> true : success 
        ///                          false : failed    
        /// ***************************************************************
        public bool LoadFromOtherView()
        {
            // Each method logs Start on entry and End on exit. Where the End log sits in a finally
            // block, it is written even on the early returns.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The four workspace views are read only to check that at least one exists. The
                // method gives up only when all four are null.
                ScanBrowseViewModel browseView = WorkSpaceInstance.Instance.getBrowseView();
                ScanThumbnailViewModel thumbView = WorkSpaceInstance.Instance.getThumbnailView();
                ScanFullPageViewModel fullPageView = WorkSpaceInstance.Instance.getFullPageView();
                ScanTwoPageViewModel twoPageView = WorkSpaceInstance.Instance.getTwoPageView();
                if (browseView == null && thumbView == null && fullPageView == null && twoPageView == null)
                {
                    return false;
                }

                // Takes the current page and scan-job indices from the shared globals so the
                // selection matches the view that was left. The shift-select anchor starts at the
                // same page.
                m_iSingleSelectedIndex = GlobalVariablesModel.m_iCurrentIndex;
                m_iSingleSelectedIndexInScanJob = GlobalVariablesModel.m_iCurrentIndexScanJob;
                shiftSelectFirstIndex = m_iSingleSelectedIndex;

                // Rebuilds the displayed items for the current multi-stream number. The emptiness
                // check below depends on the itemViewModel this call leaves behind.
                DisplaySharp(GlobalVariablesModel.m_iCurrentMultiStreamNumber, true);

                // With no items there is nothing to show, so memory is released and the job
                // restored before reporting failure.
                if (itemViewModel == null || itemViewModel.Count <= 0)
                {
                    ReleaseMemory();
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    return false;
                }

                SetConfigTestModeView();
                SetToolBarButtonVisibility();

                // Carries over the layout (items per line, slider zoom and focused item) from the
                // thumbnail view registered in the workspace, so the thumbnail layout is kept on
                // return.
                if (thumbView != null)
                {
                    UnitCount = thumbView.UnitCount;
                    this.SliderValue = thumbView.SliderValue;
                    this.m_iScanItemFocusedIndex = thumbView.m_iScanItemFocusedIndex;
                }

                // Undo and redo availability is queried from the scan channel rather than kept
                // locally, so it reflects edits made in the other views.
                IsRedoEnabled = ScanChannel.IsEnableRedo();
                IsUndoEnabled = ScanChannel.IsEnableUndo();

                // The menu update is queued at Input priority on the main window's dispatcher
                // instead of being run inline.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action)(() =>
                {
                    Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                }));
                if (App.mainWin != null)
                {
                    // A second Activate call is made only when the first one reports that the
                    // window did not become active.
                    if (!App.mainWin.Activate())
                    {
                        App.mainWin.Activate();
                    }
                }

                return true;
            }
            catch (FaultException<PSCProcException> ex)
            {
                string strMsg = string.Format(Capture.Properties.Strings.MsgUnexpectedError, Capture.Properties.Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanThumbnailViewModel.{0}", ex.Message));
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to LoadFromOtherView.ErrorCode:{0}", ex.Detail.ErrorCode));

                return false;
            }
            catch (Exception ex)
            {
                string strMsg = string.Format(Capture.Properties.Strings.MsgUnexpectedError, Capture.Properties.Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                LoggerPSC.Default.Error(string.Format("Failed to Load ScanThumbnailViewModel.{0}", ex.Message));
                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);

                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Puts the view into its busy state before a process of type iScanType starts.
        /// ResetButtonStatus undoes the four flags set here.
        /// </summary>
        private void SetButtonStatus(CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All four batch-level actions are disabled together, so complete, suspend and
                // cancel cannot be triggered while the process runs.
                ButtonEnabled = false;
                IsCompleteBatchEnabled = false;
                IsSuspendBatchOpenEnabled = false;
                IsCancelBatchEnabled = false;
                // Any process other than the three image-load variants, a normal scan or a
                // multi-stream scan counts as editing the batch job. For example, REPLACE or
                // DELETE sets the edited flag, while LOADIMAGE does not.
                if (iScanType != CommonFunc.PROCESS_TYPE.LOADIMAGE
                    && iScanType != CommonFunc.PROCESS_TYPE.LOADIMAGE_EWITHSEP
                    && iScanType != CommonFunc.PROCESS_TYPE.LOADIMAGE_EWITHLEN
                    && iScanType != CommonFunc.PROCESS_TYPE.NORMALSCAN
                    && iScanType != CommonFunc.PROCESS_TYPE.MULTISTREAMSCAN)
                {
                    GlobalVariablesModel.m_bEditedBatchJob = true;
                }
                // Clears any checked storyboard state. NOT_DEFINE is passed rather than iScanType.
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NOT_DEFINE);
                // Normal and multi-stream scans, plus REPLACE, INSERT, CONTINUESCAN and DELETE,
                // leave the other workspace buttons alone. Every other type, such as the
                // load-image variants, is passed on to the workspace's own SetButtonStatus.
                switch (iScanType)
                {
                    case CommonFunc.PROCESS_TYPE.NORMALSCAN:
                    case CommonFunc.PROCESS_TYPE.MULTISTREAMSCAN:
                        break;
                    default:
                        if (iScanType == CommonFunc.PROCESS_TYPE.REPLACE
                            || iScanType == CommonFunc.PROCESS_TYPE.INSERT
                            || iScanType == CommonFunc.PROCESS_TYPE.CONTINUESCAN
                            || iScanType == CommonFunc.PROCESS_TYPE.DELETE)
                        { }
                        else
                        {
                            WorkSpaceInstance.Instance.SetButtonStatus(iScanType);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failure part-way can leave some flags changed and
                // others not.
                LoggerPSC.Default.Error(string.Format("Failed to InitButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Returns the view to its idle state after a process. Pass bIsScan when a scan has ended,
        /// and checkUndoStatus when the undo/redo history may have changed.
        /// </summary>
        public void ResetButtonStatus(bool bIsScan, bool checkUndoStatus)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Unlike LoadFromOtherView, this call applies the same menu state synchronously.
                Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);

                // Focus is queued at SystemIdle, the lowest dispatcher priority, so the main
                // window takes focus only after pending rendering and input work is done. The
                // empty string only fills the Action<string> parameter.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, (Action<string>)((s) =>
                {
                    Application.Current.MainWindow.Focus();
                }), "");

                // Mirrors the four flags that SetButtonStatus cleared.
                ButtonEnabled = true;
                IsCompleteBatchEnabled = true;
                IsSuspendBatchOpenEnabled = true;
                IsCancelBatchEnabled = true;
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    // Stop progress animation.
                    App.mainWin.VM.AnimationVisibility = false;
                }

                if (checkUndoStatus)
                {
                    IsUndoEnabled = ScanChannel.IsEnableUndo();
                    IsRedoEnabled = ScanChannel.IsEnableRedo();
                }

                // Scan-specific cleanup restores the scan hotkey and clears the scanning and
                // stop-hotkey flags. It also marks the scan as cancelled and re-enables the Cancel
                // button.
                if (bIsScan == true)
                {
                    Utilities.Instance.SetDoScanHotKey();
                    GlobalVariablesModel.m_bIsScanStopHotkey = false;
                    GlobalVariablesModel.m_bIsScanning = false;
                    GlobalVariablesModel.m_bIsScanCancelled = true;
                    if (App.mainWin != null)
                    {
                        App.mainWin.btnCancel.IsEnabled = true;
                    }
                    // The main window's events are unblocked only when the document type displays
                    // pages during scanning.
                    if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages == true)
                    {
                        SetMainWindowEventBlock(false);
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Service faults are shown to the user. Other exceptions are only logged.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NOT_DEFINE, false);
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex.Message)
                );
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// ***************************************************************
        /// * [Summary]     : set Frame Data
        /// * [Return]      : boolean -> true : Success
        ///                          false : Fail
        /// ***************************************************************
        private bool SetFrameData(PagesInfo pageInfoList)
        {
            try
            {
                // The reset happens before the null check, so the count is zeroed even when false
                // is returned.
                if (errorScanPageCount != 0)
                    errorScanPageCount = 0;

                // False only when there is no item collection. An exception is logged and still
                // yields true.
                if (itemViewModel == null)
                    return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to SetFrameData.ErrorCode:{0}", ex.Message));
            }
            return true;
        }

        /// <summary>
        /// ***************************************************************
        /// * [Summary]     : show pageInfo after scan
        /// * [Return]      : boolean -> True : success
        ///                          false : failed
        /// ***************************************************************
        /// </summary>
        public bool ShowOtherScanImage(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo pageInfo, CommonFunc.PROCESS_TYPE iScanType
           , TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            bool bRet = false;
            try
            {
                if (pageInfo == null || pageInfoList == null)
                {
                    return false;
                }

                // Counts every page handed in, including pages the filter below skips.
                TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_iSanDisplayCount++;

                // Keeps the largest stream count seen so far. For example, after pages with counts
                // 1, 3 and 2 the value stays at 3.
                m_iMaxMultiStreamNum = (pageInfo.StreamCount > m_iMaxMultiStreamNum) ? pageInfo.StreamCount : m_iMaxMultiStreamNum;

                // Only filtered pages from a single stream are added to the thumbnails. Any other
                // page returns true without changing the view.
                if (pageInfo != null &&
                   pageInfo.Filtered == true && pageInfo.StreamCount == 1)
                {
                    // Called before the add so the item collections exist when
                    // SetScanningViewerListAdd appends to them.
                    InitViewModel();
                    bRet = SetScanningViewerListAdd(pageInfo, iScanType, pageInfoList);
                    if (bRet == false)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        //Clear Memory
                        if (isOutOfDiskMemory == true)
                        {
                            Utilities.Instance.PSCMessageBox(Capture.Properties.Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            isOutOfDiskMemory = false;
                        }

                        ReleaseMemory();
                        WorkSpaceInstance.Instance.RestoreJob(false);
                        return false;
                    }
                    // Runs before SetFrameData so the error count gathered for this page is still
                    // set when messages are shown.
                    ShowErrorMsg();
                    if (!SetFrameData(pageInfoList))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Failed to SetScanThumbnailViewModelInScanning.{0}", ex.Message));

                //エラーが発生しました。操作を中止します。
                Utilities.Instance.SetPSCWindowOnFocus();
                string strMsg = string.Format(Capture.Properties.Strings.MsgUnexpectedError, Capture.Properties.Strings.MsgFailedToScan);
                Utilities.Instance.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);

                ReleaseMemory();
                WorkSpaceInstance.Instance.RestoreJob(false);

                return false;

            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

        }

        /// <summary>
        /// ***************************************************************
        /// * [Summary]     : add the scanned page to the viewer list
        /// * [Return]      : boolean -> True : success
        ///                          false : failed
        /// ***************************************************************
        /// </summary>
        private bool SetScanningViewerListAdd(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo pageInfo, CommonFunc.PROCESS_TYPE iScanType
            , TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            ScanThumbnailItemViewModel viewModel = null;
            int item_index = 0;
            try
            {
                int iPageCount =  pageInfoList.PageCount;
                // Always created checked (bFlag true). The CONTINUESCAN and LONGSCAN scrolling
                // relies on the newest item being a checked one.
                viewModel = GetDocumentViewModel(pageInfo, true, iPageCount, iScanType);
                if (viewModel == null)
                {
                    return false;
                }
                // The mark is copied before the item is appended, so it is already set when the
                // item enters the list.
                SetMarkState(pageInfo, viewModel);
                // The item is appended before the page-count check. A false result below therefore
                // leaves it in itemViewModel.
                itemViewModel.Add(viewModel);

                // Fails when error pages account for every page in the batch. For example,
                // PageCount 3 with errorScanPageCount 3 gives 0 and returns false.
                if (iPageCount - errorScanPageCount <= 0)
                {
                    return false;
                }

                // The new item is last, so refreshIndex renumbers only that one item.
                item_index = itemViewModel.Count - 1;
                if (!refreshIndex(item_index, pageInfo))
                {
                    return false;
                }

                if (!setLineViewListBatchScan(viewModel, pageInfo, pageInfoList))
                {
                    return false;
                }

                RefreshScrollViewerAfterScan(iScanType);
            }
            catch (Exception ex)
            {
                // Any exception turns into false, which makes ShowOtherScanImage release memory
                // and restore the job.
                LoggerPSC.Default.Error(
                   string.Format("Get Scanning Viewer List Failed", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

            return true;
        }

        /// <summary>
        /// Renumbers items from iInsertIndex to the end of itemViewModel. The first item gets
        /// pageInfo's page index, and each later one steps by m_iFront or m_iBack according to the
        /// side of the item before it.
        /// </summary>
        bool refreshIndex(int iInsertIndex, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo pageInfo)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int pageVal = 1;
            int iPageIndex = 0;
            int iSeparatorIndex = 0;
            string pageSide = string.Empty;
            try
            {
                // PageVal is the 1-based list position. For example, inserting at index 4 labels
                // that item "5".
                pageVal = iInsertIndex + 1;
                iPageIndex = pageInfo.PageIndex;
                iSeparatorIndex = pageInfo.SeparatorIndex;
                if (itemViewModel != null && itemViewModel.Count > 0)
                {
                    for (int i = iInsertIndex; i < itemViewModel.Count; i++)
                    {
                        itemViewModel[i].iPageIndex = iPageIndex;
                        itemViewModel[i].IndexItem = iPageIndex;
                        itemViewModel[i].PageVal = pageVal.ToString();
                        // Separator indexes above 1000 are used as is, and smaller ones are
                        // zero-padded to four digits: 7 becomes "0007", 1000 becomes "1000", 1234
                        // stays "1234". This must match GetDocumentViewModel, because lines are
                        // grouped by comparing these strings.
                        if (iSeparatorIndex > 1000)
                        {
                            itemViewModel[i].documentImageName = iSeparatorIndex.ToString();
                        }
                        else
                        {
                            itemViewModel[i].documentImageName = iSeparatorIndex.ToString().PadLeft(4, '0');
                        }

                        // The step is chosen from the side of the item just numbered. A front page
                        // adds m_iFront to the index for the next item, and any other side adds
                        // m_iBack.
                        pageSide = itemViewModel[i].PageSide;
                        if (pageInfo != null && PageInfo.PAGE_SIDE.FRONT_SIDE.ToString() == pageSide)
                        {
                            iPageIndex = iPageIndex + m_iFront;
                        }
                        else
                        {
                            iPageIndex = iPageIndex + m_iBack;
                        }

                        pageVal++;
                    }
                }
                
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault is shown and the method still returns true. Any other exception
                // returns false.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NOT_DEFINE, false);
                LoggerPSC.Default.Error(string.Format("Failed to refreshIndex.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                    string.Format("Refresh Index Failed", ex.Message));
                return false;
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Copies the page's mark state onto its thumbnail item.
        /// </summary>
        private void SetMarkState(PageInfo pageInfo, ScanThumbnailItemViewModel vm)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                int markState = pageInfo.MarkState;
                vm.MarkState = markState;
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NOT_DEFINE, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetMarkState.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(
                        string.Format("Failed to Mark Check(ScanThumbnail).Error:{0}", ex.Message));
            }
            finally
            {
                // Raised in finally so the mark and unmark states are re-read even when copying
                // the mark failed.
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// refresh scroll view after scan
        /// </summary>
        /// <returns></returns>
        private void RefreshScrollViewerAfterScan(TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Nothing scrolls when the view is not attached.
                if (view != null)
                {
                    // Full scans and replacements refresh the whole scroll viewer. Continue and
                    // long scans scroll to the last checked item, since new items are added
                    // checked. Other types leave the scroll position alone.
                    switch (iScanType)
                    {
                        case CommonFunc.PROCESS_TYPE.NORMALSCAN:
                        case CommonFunc.PROCESS_TYPE.REPLACE:
                        case CommonFunc.PROCESS_TYPE.MULTISTREAMSCAN:
                            RefreshScrollViewer();
                            break;
                        case CommonFunc.PROCESS_TYPE.CONTINUESCAN:
                        case CommonFunc.PROCESS_TYPE.LONGSCAN:
                            view.ScrollViewToLastCheckedItem();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NOT_DEFINE, false);
                LoggerPSC.Default.Error(string.Format("Failed to RefreshScrollViewerAfterScan.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshScrollViewerAfterScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Convert the itemViewModel collection to a collection of ItemsSource ScanThumbnailLineViewModel
        /// </summary>
        public bool setLineViewListBatchScan(ScanThumbnailItemViewModel viewModel, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo pageInfo, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PagesInfo pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                int iPageCount = pageInfoList.PageCount;
                if (itemViewModel != null)
                {
                    // The line collection is created on first use, so the first scanned page
                    // builds it.
                    if (linedItemsSource == null)
                    {
                        linedItemsSource = new ObservableCollection<ScanThumbnailLineViewModel>();
                    }

                    // The total page count is written only when some pages of the batch had
                    // errors.
                    if (errorScanPageCount != 0)
                    {
                        viewModel.TotalPage = iPageCount.ToString();
                    }

                    // A change of group closes the current line and resets the per-line counter.
                    // This forces the next check to open a fresh line for the new group.
                    if (strLastGroup != null && strLastGroup != viewModel.documentImageName)
                    {
                        SingleLine.GroupEnd = true;
                        iUnitCnt = 0;
                    }

                    // True when the current line is full or a group has just started. For example,
                    // with UnitCount 4, iUnitCnt reaches 4 after four items of one group, so the
                    // fifth opens a second line. A UnitCount of 0 makes the modulo throw, and the
                    // generic catch returns false.
                    if (iUnitCnt % this.UnitCount == 0)
                    {
                        bool bCreateNewLineitem = true;
                        if (SingleLine != null)
                        {
                            // An empty line already opened for the same group is reused rather
                            // than left blank. Its cover is collapsed so it shows as a normal
                            // line.
                            if (strLastGroup == viewModel.documentImageName && SingleLine.ItemsSource.Count == 0)
                            {
                                SingleLine.CoverVisibility = Visibility.Collapsed;
                                bCreateNewLineitem = false;
                            }
                            else
                            {
                                SingleLine = null;
                            }
                        }

                        if (bCreateNewLineitem)
                        {
                            SingleLine = new ScanThumbnailLineViewModel(iloopCnt, viewModel);
                            linedItemsSource.Add(SingleLine);
                            iLineIndex++;
                            viewModel.LineIndex = iLineIndex;

                            // A new line starts a group when there was no previous group or the
                            // name changed. That line becomes LastSingleLine, the line that
                            // carries the group's page count.
                            if (strLastGroup == null || strLastGroup != viewModel.documentImageName)
                            {
                                SingleLine.GroupStart = true;
                                LastSingleLine = SingleLine;
                            }
                            else
                            {
                                SingleLine.GroupStart = false;
                                // A continuation line keeps the existing group-start line. Only
                                // when none is remembered does it search backwards for the nearest
                                // line marked GroupStart.
                                if (LastSingleLine == null)
                                {
                                    for (int i = linedItemsSource.Count - 1; i >= 0; i--)
                                    {
                                        if (linedItemsSource[i].GroupStart)
                                        {
                                            LastSingleLine = linedItemsSource[i];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Covers the case where a line was reused or the item joined an existing line
                    // without a group-start line on record. The backward search finds the nearest
                    // earlier GroupStart line.
                    if (LastSingleLine == null)
                    {
                        for (int i = linedItemsSource.Count - 1; i >= 0; i--)
                        {
                            if (linedItemsSource[i].GroupStart)
                            {
                                LastSingleLine = linedItemsSource[i];
                                break;
                            }
                        }
                    }

                    // The separator page count is stored on the group's first line, and is
                    // overwritten as each page of the group arrives.
                    LastSingleLine.DocumentPages = pageInfoList.SeparatorPageCount;

                    viewModel.LineIndex = iLineIndex;
                    SingleLine.ItemsSource.Add(viewModel);
                    // strLastGroup is updated after the item is placed, so the next call compares
                    // its name against this item's group.
                    strLastGroup = viewModel.documentImageName;
                    iUnitCnt++;
                    iloopCnt++;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault is shown and the method returns true. Other exceptions return
                // false, which fails the whole add.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NOT_DEFINE, false);
                LoggerPSC.Default.Error(string.Format("Failed to setLineViewListBatchScan.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ex.Message);
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return true;
        }


        /// <summary>
        ///    * [Summary]     : Return ScanThumbnailItemViewModel from image information
        /// </summary>
        /// <param name="pageInfo"></param>
        /// <param name="bFlag"></param>
        /// <returns></returns>
        private ScanThumbnailItemViewModel GetDocumentViewModel(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo pageInfo, bool bFlag, int iPageCount, CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            ScanThumbnailItemViewModel viewModel = null;
            ScanThumbnailItemModel model = null;
            int iPageNo = 1;
            try
            {
                model = new ScanThumbnailItemModel(pageInfo.TempThumbnailFilePath);


                model.iPageIndex = pageInfo.PageIndex;
                model.bmiImage = null;
                model.index = pageInfo.PageIndex ;
                model.documentImageName = string.Empty;
                int iSeparatorIndex = pageInfo.SeparatorIndex;
                // Same formatting as refreshIndex: above 1000 the index is used as is, otherwise
                // it is padded to four digits, for example 42 becomes "0042".
                if (iSeparatorIndex > 1000)
                {
                    // documentImageNameの値をidとして使用しているのでここを修正すると大変なことになる。
                    model.documentImageName += iSeparatorIndex;
                }
                else
                {
                    model.documentImageName += iSeparatorIndex.ToString().PadLeft(4, '0');
                }

                model.multiStreamNum = pageInfo.StreamCount;

                // iPageNo is local and starts at 1, so every item built here gets pageNo "1".
                model.pageNo = (iPageNo++).ToString();
                model.ResolutionX = pageInfo.ResolutionX.ToString();
                model.ResolutionY = pageInfo.ResolutionY.ToString();

                model.TwoSidesFlag = true;

                model.DepthVal = pageInfo.BitCount.ToString();

                // Only 1-bit images get special rendering. With grayscale display on they use
                // high-quality scaling, otherwise aliased edges keep black-and-white pixels sharp.
                if (pageInfo.BitCount == 1)
                {
                    if (GlobalVariablesModel.settings.m_bIsGrayScale)
                    {
                        model.ScaleMode = BitmapScalingMode.HighQuality;
                    }
                    else
                    {
                        model.EdgeMode = EdgeMode.Aliased;
                    }
                }

                model.PageSide = pageInfo.PageSide.ToString();
                viewModel = new ScanThumbnailItemViewModel();
                // Orientation is applied to the view model before the model is attached with
                // SetVM.
                setOrientation(viewModel, pageInfo);
                // For 90 and 270 degree rotations the displayed width and height are swapped. For
                // example, a 2480 by 3508 page shows as width "3508" and height "2480".
                if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_90 ||
                    pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_270)
                {
                    model.WidthVal = pageInfo.Height.ToString();
                    model.HeightVal = pageInfo.Width.ToString();
                }
                else
                {
                    model.WidthVal = pageInfo.Width.ToString();
                    model.HeightVal = pageInfo.Height.ToString();
                }
                viewModel.SetVM(model);
                viewModel.isChecked = bFlag;
                // The last model built is kept in preModel on the instance.
                preModel = model;
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A service fault is shown with the process type and falls through to return
                // viewModel, which is null if the fault came before it was created. Other
                // exceptions also return the viewModel as it stands.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, iScanType, false);
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentViewModel.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Check file size failed", ex.Message));
                return viewModel;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

            return viewModel;
        }

        #endregion
    }
}
