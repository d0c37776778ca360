/*
 * Handles add scanning in the scan browse view and turns scanned pages into thumbnail rows.
 * AddScan checks that the buttons allow a scan, sets add-scan mode and the button state, then
 * calls DoAddScan. DoAddScan reads the checked page and the page separators and the blank-page
 * markers around it, then chooses an insert scan, a document add scan or a plain add scan. It then
 * starts a background worker with the page and group counts it took before the scan.
 * GetDocumentViewModel builds one page's thumbnail model and SetLineViewListBatchScan places it
 * into a row. Both keep state from the call before, so pages must arrive in scan order.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using Microsoft.Win32;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// RefreshScrollViewerAfterScan
        /// </summary>
        private void RefreshScrollViewerAfterScan(CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // With no view attached there is nothing to scroll, so the method only logs its
                // start and end.
                if (view != null)
                {
                    // Load, add, feeder and batch-add scans refresh the whole scroll viewer; batch
                    // and insert scans scroll to the last checked item instead; any other scan
                    // type leaves the view as it is.
                    switch (iScanType)
                    {
                        case CommonFunc.PROCESS_TYPE.SCAN_LOADREQ:
                        case CommonFunc.PROCESS_TYPE.SCAN_ADD:
                        case CommonFunc.PROCESS_TYPE.SCAN_FEEDERREQ:
                            RefreshScrollViewer();
                            break;
                        case CommonFunc.PROCESS_TYPE.SCAN_BATCH:
                        case CommonFunc.PROCESS_TYPE.SCAN_INSERT:
                            view.ScrollViewToLastCheckedItem();
                            break;
                        case CommonFunc.PROCESS_TYPE.SCAN_BATCH_ADD:
                            RefreshScrollViewer();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Errors are shown or logged here and never rethrown, so a failed scroll does not
                // stop the scan flow that called it.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.INVALID, false);
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to RefreshScrollViewerAfterScan.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to RefreshScrollViewerAfterScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetLineViewListBatchScan
        /// </summary>
        /// <param name="viewModel">viewModel</param>
        /// <param name="pageInfo">pageInfo</param>
        /// <param name="pageInfoList">pageInfoList</param>
        public bool SetLineViewListBatchScan(ScanBrowseItemViewModel viewModel, PageInfo pageInfo, PagesInfo pageInfoList)
        {
            // Appends one page to the current row of linedItemsSource. A row holds at most
            // UnitCount pages and ends early when the document changes, or when the batch
            // separator changes in batch-add mode. The row counters, the last group names and the
            // row references persist between calls, so each call continues from where the previous
            // page left off. If itemViewModel is null, nothing is added and the method still
            // returns true.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            int iTotalPage = pageInfoList.PageCount;
            // In batch-add mode the batch separator name also counts as a group boundary, next to
            // the document name.
            bool m_Scanned = (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SCAN_BATCH_ADD);

            try
            {
                if (itemViewModel != null)
                {
                    if (linedItemsSource == null)
                    {
                        linedItemsSource = new ObservableCollection<ScanBrowseLineViewModel>();
                    }
                    if (errorScanPageCount != 0)
                    {
                        // Only while errorScanPageCount is nonzero does the page get the total
                        // page count from pageInfoList.
                        viewModel.TotalPage = iTotalPage.ToString();
                    }

                    // A change of group closes the current row and resets iUnitCnt to 0, so the
                    // modulo test below starts a new row at once, even if the current row is not
                    // full.
                    if ((strLastGroup != null && strLastGroup != viewModel.documentImageName) || (strBatchSepLastGroup != null && (strBatchSepLastGroup != viewModel.batchSepDocumentName) && m_Scanned))
                    {
                        SingleLine.GroupEnd = true;
                        iUnitCnt = 0;
                    }
                    //追加スキャン
                    if (iUnitCnt % UnitCount == 0)
                    {
                        // A new row is needed whenever iUnitCnt reaches a multiple of UnitCount.
                        // For example, with UnitCount 5, pages 0 to 4 fill one row and the page
                        // with iUnitCnt 5 starts the next one.
                        bool createLine = true;

                        if (SingleLine != null)
                        {
                            bool tmpCheck = true;
                            if (m_Scanned)
                            {
                                // In batch-add mode a row can be reused only if the batch
                                // separator is also unchanged.
                                tmpCheck = (strBatchSepLastGroup == viewModel.batchSepDocumentName);
                            }

                            //追加スキャンランプのみの場合、新しい行を作らない
                            if (tmpCheck && strLastGroup == viewModel.documentImageName && SingleLine.ItemsSource.Count == 0)
                            {
                                // A row in the same group with no pages yet (the existing comment
                                // above calls it an add-scan lamp only row) is reused: its cover
                                // is hidden and the page goes into it instead of into a new row.
                                SingleLine.CoverVisibility = Visibility.Collapsed;
                                createLine = false;
                            }
                            else
                            { 
                                // Dropping the reference makes the code below build a fresh row.
                                // The old row stays in linedItemsSource.
                                SingleLine = null;
                            }
                        }

                        if (createLine)
                        {
                            // iloopCnt, the running page count, is passed into the new row.
                            // iLineIndex counts the rows added so far and is stamped on the page.
                            SingleLine = new ScanBrowseLineViewModel(iloopCnt, viewModel);
                            linedItemsSource.Add(SingleLine);
                            iLineIndex++;
                            viewModel.LineIndex = iLineIndex;

                            //追加スキャンの現在表示位置情報初期化
                            if (strLastGroup == null || (strLastGroup != viewModel.documentImageName || (strBatchSepLastGroup == null || strBatchSepLastGroup != viewModel.batchSepDocumentName) && m_Scanned))
                            {
                                // Because && binds tighter than ||, the row starts a group when it
                                // is the first row, when the document name changed, or, in
                                // batch-add mode only, when the batch separator name is null or
                                // changed.
                                SingleLine.GroupStart = true;
                                LastSingleLine = SingleLine;
                            }
                            else
                            {
                                SingleLine.GroupStart = false;

                                //最後の追加スキャン開始行データを取得
                                if (LastSingleLine == null)
                                {
                                    // A continuation row needs the row that started its group. If
                                    // no such row is held, the search walks back from the end to
                                    // the nearest row marked GroupStart.
                                    for (int i = linedItemsSource.Count - 1; i >= 0; i--)
                                    {
                                        if (linedItemsSource[i].GroupStart == true)
                                        {
                                            LastSingleLine = linedItemsSource[i];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //最後の追加スキャン開始行データを取得
                    if (LastSingleLine == null)
                    {
                        // The same backward search runs again for pages added to an existing row,
                        // so LastSingleLine is set before DocumentPages is written below.
                        for (int i = linedItemsSource.Count - 1; i >= 0; i--)
                        {
                            if (linedItemsSource[i].GroupStart == true)
                            {
                                LastSingleLine = linedItemsSource[i];
                                break;
                            }
                        }
                    }
                    if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SCAN_BATCH_ADD)
                    {
                        // Here too && binds tighter than ||. In batch-add mode a change of
                        // document name or batch separator name restarts the document page count.
                        if ((strLastGroup != null && strLastGroup != viewModel.documentImageName) || (strBatchSepLastGroup != null && strBatchSepLastGroup != viewModel.batchSepDocumentName) && m_Scanned)
                        {
                            // For example, pages named 0001, 0001, 0002 in a row leave the count
                            // at two more than its starting value after the second page, then
                            // reset it to 1 on the third.
                            m_iDocSepPageCount = 1;
                        }
                        else
                        {
                            m_iDocSepPageCount++;
                        }
                        LastSingleLine.DocumentPages = m_iDocSepPageCount;
                    }
                    else
                    {
                        // Outside batch-add mode the page count of the group comes straight from
                        // the separator page count of pageInfoList.
                        LastSingleLine.DocumentPages = pageInfoList.SeparatorPageCount;
                    }
                    viewModel.LineIndex = iLineIndex;
                    // LineIndex is set again here because a page that joins an existing row did
                    // not get one in the row-creation block.
                    SingleLine.ItemsSource.Add(viewModel);

                    // These names are the reference values that the next call compares against to
                    // find a group boundary.
                    strLastGroup = viewModel.documentImageName;
                    strBatchSepLastGroup = viewModel.batchSepDocumentName;
                    iUnitCnt++;
                    iloopCnt++;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A scan fault is shown to the user but still ends with a return of true; only
                // other exceptions make the method return false.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.INVALID, false);
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to SetLineViewListBatchScan.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, ex.Message));
                LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                // The end log entry is written here because this early return skips the one at the
                // end of the method.
                return false;
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// GetDocumentViewModel
        /// </summary>
        /// <param name="pageInfo">pageInfo</param>
        /// <param name="bFlag">bFlag</param>
        private ScanBrowseItemViewModel GetDocumentViewModel(PageInfo pageInfo, bool bFlag, CommonFunc.PROCESS_TYPE iScanType)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Builds a thumbnail model and its view model from one PageInfo. The null view model
            // is returned as is if an exception is raised before it is created.
            ScanBrowseItemViewModel viewModel = null;
            ScanBrowseItemModel model = null;
            try
            {
                // The model starts from the temporary thumbnail file path. No image is loaded
                // here, since bmiImage is left null.
                model = new ScanBrowseItemModel(pageInfo.TempThumbnailFilePath);
                model.iPageIndex = pageInfo.PageIndex;
                model.bmiImage = null;
                model.index = pageInfo.PageIndex;
                model.batchSeparatorIndex = pageInfo.BatchSeparatorIndex;
                model.batchSepDocumentName = "";
                model.documentImageName = "";
                int iDocIndex = pageInfo.SeparatorIndex;
                int iBatchSepIndex = pageInfo.BatchSeparatorIndex;
                // In batch-add mode the page state compares this page with the indexes kept from
                // the previous call. A new batch separator takes priority over a new document
                // separator, and otherwise the page is a normal page.
                if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.SCAN_BATCH_ADD)
                {
                    if (m_iBatchSepIndex != pageInfo.BatchSeparatorIndex)
                    {
                        model.pageState = Const.PAGE_STATE.BATCH_SEP_FIRST_PAGE;
                    }
                    else if (m_iDocSepIndex != pageInfo.SeparatorIndex)
                    {
                        model.pageState = Const.PAGE_STATE.DOC_SEP_FIRST_PAGE;
                    }
                    else
                    {
                        model.pageState = Const.PAGE_STATE.NORMAL;
                    }
                    // Indexes of 1000 or less are padded to four digits, so 7 becomes "0007".
                    // Larger values keep their own digits, such as 1234 giving "1234". Outside
                    // batch-add mode the batch separator name stays empty.
                    if (iBatchSepIndex > 1000)
                    {
                        model.batchSepDocumentName = model.batchSepDocumentName + iBatchSepIndex.ToString();
                    }
                    else
                    {
                        model.batchSepDocumentName = model.batchSepDocumentName + iBatchSepIndex.ToString().PadLeft(4, '0');
                    }
                }
                // The document name uses the same padding rule as the batch separator name, so
                // names of the same length compare consistently in SetLineViewListBatchScan.
                if (iDocIndex > 1000)
                {
                    model.documentImageName = model.documentImageName + iDocIndex.ToString();
                }
                else
                {
                    model.documentImageName = model.documentImageName + iDocIndex.ToString().PadLeft(4, '0');
                }
                // These are stored only after the page-state comparison above, and they are stored
                // in every scan mode, so the next call always compares with the page just built.
                m_iDocSepIndex = pageInfo.SeparatorIndex;
                m_iBatchSepIndex = pageInfo.BatchSeparatorIndex;

                model.multiStreamNum = pageInfo.StreamCount;
                model.ResolutionX = pageInfo.ResolutionX.ToString();
                model.ResolutionY = pageInfo.ResolutionY.ToString();
                model.TwoSidesFlag = true;
                model.DepthVal = pageInfo.BitCount.ToString();
                // One-bit pages use high-quality scaling when the grayscale setting is on, and
                // aliased edges otherwise; deeper pages keep the model defaults.
                if (1 == pageInfo.BitCount)
                {
                    if (GlobalVariablesModel.settings.m_bIsGrayScale)
                    {
                        model.ScaleMode = BitmapScalingMode.HighQuality;
                    }else
                    {
                        model.EdgeMode = EdgeMode.Aliased;
                    }
                }
                // The post-increment gives this page the current counter value and moves the
                // counter on for the next page.
                model.pageNo = (m_iScanDisplayPageNumber++).ToString();
                model.PageSide = pageInfo.PageSide.ToString();
                viewModel = new ScanBrowseItemViewModel();

                SetOrientation(viewModel, pageInfo);

                // Pages rotated by 90 or 270 degrees swap their dimensions; for example, Width
                // 2480 and Height 3508 at 90 degrees give WidthVal "3508" and HeightVal "2480".
                if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_90 || pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_270)
                {
                    model.WidthVal = pageInfo.Height.ToString();
                    model.HeightVal = pageInfo.Width.ToString();
                }
                else
                {
                    model.WidthVal = pageInfo.Width.ToString();
                    model.HeightVal = pageInfo.Height.ToString();
                }
                // The row and item heights depend on the configured thumbnail size, so they are
                // set after the width and height values.
                model.SetBrowseLineHeightAndItemHeight(GlobalVariablesModel.ReadOnlySettings.m_iBrowseThumbnailSize);
                viewModel.SetVM(model);
                viewModel.isChecked = bFlag;
                // preModel keeps the latest built model for use elsewhere in the class.
                preModel = model;
            }
            catch (FaultException<PSCProcException> ex)
            {
                // On a fault the error is shown for the caller's scan type. The method then
                // returns whatever view model exists, so callers must allow for null.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, iScanType, false);
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to GetDocumentViewModel.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Any other exception also ends the method early with the view model in its
                // current state, after logging the end entry that the normal path writes below.
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Check file size failed", ex.Message));
                LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return viewModel;
            }
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return viewModel;
        }

        /// <summary>
        /// 追加スキャン
        /// </summary>
        private void AddScan()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The finally block still logs the end entry when this guard returns early.
                if (ButtonEnabled == false || IsAddScanEnabled == false)
                {
                    return;
                }

                // Add-scan mode and the button state are set before DoAddScan, so the screen
                // already shows a scan in progress when the scan request is sent.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ADDSCAN;
                SetScanVisibility(GlobalVariablesModel.suspendJobBean.m_JobState);
                SetButtonStatus(true);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.SCAN_ADD);

                //RGB不可プロパティ指定
                if (assistedScanEnabled == true)
                    DocumentBeanChannel.SetScanMode(false);

                // When assisted scanning is on, the scan-mode call above (the existing comment
                // calls it an RGB not allowed property) is made before the scan request goes out.
                DoAddScan();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to AddScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        private void DoAddScan()
        {
            // Chooses the kind of scan from the checked page and its neighbours: InsertScan adds
            // pages before a given page, DocumentAddScan adds to the document of a given page, and
            // AddScan appends. Each call is preceded by SetScanDisplayInfo with the matching
            // process type. After the call, the result is finished by the background worker.
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Stays -1 unless an insert path sets it to the page before which the new pages go.
            int iAddStartPageIndex = -1;
            try
            {
                // The log line below reads documentTypeBean, so it follows this null check.
                if (GlobalVariablesModel.documentTypeBean == null || itemViewModel == null)
                {
                    ResetButtonStatus();
                    ResetButtonStatus(true, true);
                    return;
                }
                LoggerPSC.Default.Info(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs S0C002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                //押されたタイミングで、総数を取得して、後で比較する
                int iOldPageCount = ScanChannel.GetPageCount();
                // The group count taken before the scan also decides the branches below: a page
                // whose separator index is below it gets a document add scan instead of a plain
                // add scan.
                int iOldGroupCount = ScanChannel.GetGroupCount();

                //選択可否チェックボックスON状態のページインデックスを取得する（複数選択の場合は最後に取得できたインデックスを取得する）
                int iInsertIndex = GetVerticalIndicatorPageIndex();

                // The start-scan event is reported before the scan request goes out.
                EventLogInfo eventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN, Const.EVENT_LOG_MSG.ADD_SCAN);
                Utilities.Instance.PSCReportEvent(eventLogInfo, false);

                // While the scan-mode flag reads true, the main window's cancel button is disabled
                // for this scan.
                if (DocumentBeanChannel.GetScanMode())
                {
                    if (App.mainWin != null)
                    {
                        App.mainWin.btnCancel.IsEnabled = false;
                    }
                }
                // This branch covers a checked page that has another page after it. For example,
                // with 5 pages and iInsertIndex 1, the page at index 2 becomes the default insert
                // point.
                if (iInsertIndex >= 0 && iInsertIndex < itemViewModel.Count - 1)
                {
                    //IN直後の取得
                    iAddStartPageIndex = itemViewModel[iInsertIndex + 1].IndexItem;
                    // If the checked page is the first page of a new document and the page before
                    // it shows a blank marker after it, the scan adds to that previous document.
                    if (iInsertIndex > 0 && ScanChannel.GetPageInfo(itemViewModel[iInsertIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iInsertIndex].IndexItem).SeparatorIndex && itemViewModel[iInsertIndex - 1].AdornerVisibleAfter)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                        ScanChannel.DocumentAddScan(itemViewModel[iInsertIndex - 1].IndexItem, true);
                    }
                    else if (SelectedPageCount > 0 && ScanChannel.GetPageInfo(itemViewModel[iInsertIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(iAddStartPageIndex).SeparatorIndex)
                    {
                        // With pages selected and the checked page being the last page of its
                        // document, the scan adds to the checked page's document instead of
                        // inserting into the next one.
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                        ScanChannel.DocumentAddScan(itemViewModel[iInsertIndex].IndexItem, true);
                    }
                    else
                    {
                        // Otherwise the pages are inserted: before the checked page when nothing
                        // is selected, or before the page after it when something is selected.
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_INSERT);
                        if (SelectedPageCount <= 0)
                        {
                            iAddStartPageIndex = itemViewModel[iInsertIndex].IndexItem;
                        }
                        ScanChannel.InsertScan(iAddStartPageIndex, true);
                    }
                }
                else if (iInsertIndex == itemViewModel.Count - 1)
                {
                    // This branch covers the checked page being the last page. When the list is
                    // empty, Count - 1 is -1, so an index of -1 also lands here and reaches the
                    // plain add scan at the end.
                    if (SelectedPageCount <= 0 && itemViewModel.Count > 0 && itemViewModel[iInsertIndex].AdornerVisible)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_INSERT);
                        iAddStartPageIndex = itemViewModel[iInsertIndex].IndexItem;
                        ScanChannel.InsertScan(iAddStartPageIndex, true);
                    }
                    //最後がランプがあれば、ドキュメント追加スキャンを呼ぶ
                    else if (itemViewModel.Count > 1)
                    {
                        // A blank marker after the last or second-to-last page, with nothing
                        // selected, points at a document boundary at the end of the list.
                        if (SelectedPageCount <= 0 && (itemViewModel[iInsertIndex].AdornerVisibleAfter || itemViewModel[iInsertIndex - 1].AdornerVisibleAfter))
                        {
                            // If the last two pages belong to different documents, the scan adds
                            // to the second-to-last page's document; otherwise it inserts before
                            // the last page.
                            if (ScanChannel.GetPageInfo(itemViewModel[iInsertIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iInsertIndex - 1].IndexItem).SeparatorIndex)
                            {
                                SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                                ScanChannel.DocumentAddScan(itemViewModel[iInsertIndex - 1].IndexItem, true);
                            }
                            else
                            {
                                SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_INSERT);
                                iAddStartPageIndex = itemViewModel[iInsertIndex].IndexItem;
                                ScanChannel.InsertScan(iAddStartPageIndex, true);
                            }
                        }
                        else if ((iInsertIndex == itemViewModel.Count - 1) && (ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex < iOldGroupCount))
                        {
                            // For example, with 3 groups counted before the scan, a last page with
                            // separator index 2 gets a document add scan, while separator index 3
                            // falls through to the plain add scan.
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                            ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                        }
                        else
                        {
                            // None of the marker or separator cases apply, so the new pages are
                            // appended.
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_ADD);
                            ScanChannel.AddScan(true);
                        }
                    }
                    else if (itemViewModel.Count == 1)
                    {
                        // With a single page, a marker before it inserts ahead of it, a marker
                        // after it adds to its document, and a separator index below the old group
                        // count also adds to its document.
                        if (SelectedPageCount <= 0 && itemViewModel[iInsertIndex].AdornerVisible)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_INSERT);
                            iAddStartPageIndex = itemViewModel[iInsertIndex].IndexItem;
                            ScanChannel.InsertScan(iAddStartPageIndex, true);
                        }
                        else if (SelectedPageCount <= 0 && itemViewModel[iInsertIndex].AdornerVisibleAfter)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                            ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                        }
                        else if (ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex < iOldGroupCount)
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                            ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                        }
                        else
                        {
                            SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_ADD);
                            ScanChannel.AddScan(true);
                        }
                    }
                    else
                    {
                        // This is reached only with an empty list, where nothing exists to insert
                        // into or add to.
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_ADD);
                        ScanChannel.AddScan(true);
                    }
                }
                //最後が空白ランプの場合は、ドキュメント追加スキャンを呼ぶ
                else if (itemViewModel.Count == 1 && itemViewModel[0].AdornerVisibleAfter)
                {
                    // This branch is reached with one page that was not the checked index. That
                    // page's blank marker after it decides the scan, as in the single-page case
                    // above.
                    if (ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex < iOldGroupCount)
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                        ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                    }
                    else
                    {
                        SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_ADD);
                        ScanChannel.AddScan(true);
                    }
                }
                else if (itemViewModel[itemViewModel.Count - 1].AdornerVisibleAfter && ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex < iOldGroupCount)
                {
                    // If no page is checked for insertion, a marker after the last page together
                    // with a separator index below the old group count adds to that page's
                    // document.
                    SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_TREE_ADD);
                    ScanChannel.DocumentAddScan(itemViewModel[itemViewModel.Count - 1].IndexItem, true);
                }
                else
                {
                    // Plain append is the fallback when no position or marker rule matched.
                    SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.SCAN_ADD);
                    ScanChannel.AddScan(true);
                }
                LoggerPSC.Default.Info(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs E0C002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                // The counts and the checked index taken before the scan travel to the worker
                // callbacks, which can compare them with the state after scanning.
                CallBackArgument argument = new CallBackArgument();
                argument.scanBrowseViewModel = this;
                argument.iOldPageCount = iOldPageCount;
                argument.iOldGroupCount = iOldGroupCount;
                argument.iInsertIndex = iInsertIndex;
                // The worker is started only after a scan call returns without an exception, so
                // the failure paths below must restore the buttons themselves.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Worker_ScanDisplayEndWork, AddScanWorkerCompleted, true, argument);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Only the error code from the fault detail is logged here, before the error is
                // shown for an add scan.
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to execAdd.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCAN_ADD, false);
                // A scan fault updates the checked-document count and restores the buttons; other
                // exceptions are logged and restore the buttons.
                CountCheckedDocuments(1, false);
                ResetButtonStatus(true, true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to DoAddScan.ErrorCode:{0}", ex.Message));
                // The buttons set by AddScan are reset here because no worker was started to do
                // it.
                ResetButtonStatus(true, true);
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
    }
}
