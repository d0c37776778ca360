/*
 * Builds the scan browse view from the pages reported by the scan service. SetScanViewModel resets
 * the model, fills the flat thumbnail list from ScanChannel page data, groups those thumbnails
 * into display lines per document, then publishes counts and the list to the frame and the
 * drag-and-drop controller. The flat list itemViewModel is the shared state: SetScanningViewerList
 * fills it, SetLineViewList reads it to build linedItemsSource, and SetFrameData hands it on, so
 * the three must run in that order. The error page counter errorScanPageCount is read while lines
 * are built and cleared afterwards by SetFrameData. Service faults are shown to the user and
 * logged; other exceptions are only logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.IO;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.View.Controller;
using System.Reflection;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Set the frame data (page counts, drag and drop list)
        /// </summary>
        private bool SetFrameData()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Clears the count of pages that failed during scanning. SetLineViewList reads
                // this count to decide whether to rewrite each item's total page, so the reset
                // must come after the line list is built, which is the order SetScanViewModel
                // uses.
                if (errorScanPageCount != 0)
                {
                    errorScanPageCount = 0;
                }

                // Without an item list there is nothing to count or hand over, so this is the one
                // path that returns false; exceptions caught below still fall through to true.
                if (itemViewModel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }

                SetMarkState();
                // PageNum counts the thumbnails actually listed, which can be fewer than the
                // service's page count in SeparateNum when pages are left out; e.g. 10 scanned
                // pages with 7 listed give 7 and 10.
                PageNum = itemViewModel.Count;
                SeparateNum = ScanChannel.GetPageCount();

                if (dadController != null)
                {
                    // The drag-and-drop controller is given the same collection reference the view
                    // shows, not a separate list.
                    dadController.itemsList = itemViewModel;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A fault from the scan service carries a detail object that is shown to the user
                // before logging; execution then continues and still returns true.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetFrameData.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetFrameData.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Build the thumbnail item list from the scanned pages
        /// </summary>
        public bool SetScanningViewerList()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // The service page count drives the loop, while the display total comes from the
                // workspace and is written unchanged onto every listed item.
                int iPageCount = ScanChannel.GetPageCount();
                int iTotalPageCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                if (iPageCount > 0)
                {
                    // Tracks the largest stream count seen across all pages, starting from 1,
                    // including pages that end up not listed.
                    m_iMaxMultiStreamNum = 1;
                    // Display page numbers start at 1 and advance only for pages that are added,
                    // so they stay contiguous when pages are skipped; e.g. if the pages at indexes
                    // 0 and 2 are listed, they show as 1 and 2.
                    int iPageNo = 1;

                    if (itemViewModel != null)
                    {
                        // Clearing before the loop keeps a rebuild from appending duplicates of
                        // pages already listed.
                        itemViewModel.Clear();
                    }

                    for (int iIndex = 0; iIndex < iPageCount; iIndex++)
                    {
                        PageInfo pageInfo = ScanChannel.GetPageInfo(iIndex);
                        m_iMaxMultiStreamNum = pageInfo.StreamCount > m_iMaxMultiStreamNum ? pageInfo.StreamCount : m_iMaxMultiStreamNum;

                        // A page is listed only when it belongs to the currently selected stream
                        // number and is marked Filtered; other pages are skipped without affecting
                        // the result.
                        if (pageInfo == null || (pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber && pageInfo.Filtered))
                        {
                            // Only the temp image file is checked for existence; the thumbnail
                            // path is passed to the model as it is.
                            if (File.Exists(pageInfo.TempFilePath))
                            {
                                ScanBrowseItemModel model = new ScanBrowseItemModel(pageInfo.TempThumbnailFilePath);
                                // iPageIndex and index keep the scanner's index, which differs
                                // from the display page number whenever earlier pages were
                                // skipped.
                                model.iPageIndex = iIndex;
                                model.bmiImage = null;
                                model.index = iIndex;
                                model.documentImageName = string.Empty;

                                // The document name is the separator index as text, zero-padded to
                                // four digits up to 1000; e.g. 7 becomes "0007" and 1234 stays
                                // "1234". SetLineViewList groups by this name and parses it back
                                // to an integer, so it must stay purely numeric.
                                int iSeparatorIndex = pageInfo.SeparatorIndex;
                                if (iSeparatorIndex > 1000)
                                {
                                    model.documentImageName += iSeparatorIndex.ToString();
                                }
                                else
                                {
                                    model.documentImageName += iSeparatorIndex.ToString().PadLeft(4, '0');
                                }

                                model.multiStreamNum = pageInfo.StreamCount;
                                model.ResolutionX = pageInfo.ResolutionX.ToString();
                                model.ResolutionY = pageInfo.ResolutionY.ToString();
                                model.TwoSidesFlag = true;
                                model.DepthVal = pageInfo.BitCount.ToString();

                                // For 1-bit pages the rendering depends on the gray-scale setting:
                                // high-quality scaling when it is on, aliased edges otherwise.
                                // Other bit depths keep the model defaults.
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

                                model.pageNo = (iPageNo++).ToString();
                                model.TotalpageNo = iTotalPageCount.ToString();
                                model.PageSide = pageInfo.PageSide.ToString();

                                // Rotation is applied to the item view model before the model is
                                // attached to it.
                                ScanBrowseItemViewModel vm = new ScanBrowseItemViewModel();
                                SetOrientation(vm, pageInfo);

                                // Quarter-turn pages are listed with width and height swapped, so
                                // a 2480 by 3508 page at 90 degrees shows as 3508 wide and 2480
                                // high; 0 and 180 keep the stored values.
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

                                // Item and line heights follow the configured thumbnail size and
                                // must be set before SetVM hands the model over.
                                model.SetBrowseLineHeightAndItemHeight(GlobalVariablesModel.ReadOnlySettings.m_iBrowseThumbnailSize);
                                vm.SetVM(model);

                                // When the document type does not display scanned pages as
                                // selected, each new item starts unchecked.
                                if (!GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages)
                                {
                                    vm.isChecked = false;
                                }

                                itemViewModel.Add(vm);
                            }
                            else
                            {
                                // A missing image file stops the build at once and returns false.
                                // The items added so far stay in the list and the filter refresh
                                // is skipped; SetScanViewModel then shows an error and restores
                                // the job.
                                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                                return false;
                            }
                        }
                    }

                    // Filter mode is read after the list is built because it needs the final item
                    // count to decide whether an empty list is a failure.
                    if (!RefreshFilterMode())
                    {
                        return false;
                    }
                }

                // Fails when every scanned page is counted as an error or when there are no pages
                // at all; e.g. 3 pages with 3 errors gives 0 and returns false.
                if (iPageCount - errorScanPageCount <= 0)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetBrowseScanningViewerList.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception also fails the build, but unlike the service-fault path it
                // is only logged.
                LoggerPSC.Default.Error(string.Format("Failed to SetBrowseScanningViewerList.ErrorCode:{0}", ex.Message));
                return false;
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Build the line list grouped by document
        /// </summary>
        public bool SetLineViewList()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Running state for the walk: iItemIndex is the position in the flat list, iUnitIndex
            // the position within the current line, strGroup the previous item's document name,
            // and iLine the last line index assigned, starting at -1 so the first line gets 0.
            int iItemIndex = 0;
            int iUnitIndex = 0;
            int iPageCount = 0;
            string strGroup = null;
            int iLine = -1;
            ScanBrowseLineViewModel line = null;

            try
            {
                iPageCount = ScanChannel.GetPageCount();

                // A null item list leaves the line list untouched, and the final step then does
                // nothing because no line was made.
                if (itemViewModel != null)
                {
                    if (linedItemsSource == null)
                    {
                        linedItemsSource = new ObservableCollection<ScanBrowseLineViewModel>();
                    }
                    // The line list is emptied and rebuilt from scratch on every call.
                    linedItemsSource.Clear();

                    foreach (ScanBrowseItemViewModel item in itemViewModel)
                    {
                        // Each item's total page is rewritten to the service's page count only
                        // when some pages failed.
                        if (errorScanPageCount != 0)
                        {
                            item.TotalPage = iPageCount.ToString();
                        }

                        // A change of document closes the current line and resets the unit
                        // counter, which forces a new line for the next document even when the
                        // current line is not full.
                        if (line != null && strGroup != null && strGroup != item.documentImageName)
                        {
                            line.GroupEnd = true;
                            iUnitIndex = 0;
                        }

                        // A new line starts every UnitCount items within a document; e.g. with
                        // UnitCount 4 and a 5-page document, items 0 to 3 fill one line, and item
                        // 4 starts a second line that is not a group start.
                        if (iUnitIndex % UnitCount == 0)
                        {
                            if (line != null)
                            {
                                // A line is added only when it is replaced, so the last line of
                                // the loop is added after the loop ends.
                                linedItemsSource.Add(line);
                            }

                            line = new ScanBrowseLineViewModel(iItemIndex, item);
                            iLine++;
                            item.LineIndex = iLine;

                            // A line starts a group for the very first item, or when the document
                            // name differs from the previous item's.
                            line.GroupStart = (strGroup == null || strGroup != item.documentImageName);
                            if (line.GroupStart)
                            {
                                if (strGroup != null)
                                {
                                    // The previous and current separator numbers are parsed from
                                    // the numeric document names. The line, group and unit
                                    // counters are passed by reference, so their values may change
                                    // before this item is added.
                                    CreateEmptySeparator(int.Parse(strGroup), int.Parse(item.documentImageName), ref iLine, ref strGroup, ref iUnitIndex);
                                }
                                else
                                {
                                    // For the first document, the previous separator number passed
                                    // is 0.
                                    CreateEmptySeparator(0, int.Parse(item.documentImageName), ref iLine, ref strGroup, ref iUnitIndex);
                                }

                                // Count the pages of the document
                                string strDocument = item.documentImageName;
                                // Counts consecutive items sharing this document name, starting at
                                // this item. Counting stops at the first different name, so
                                // non-adjacent pages of the same document are not included.
                                int iDocumentPages = 1;
                                for (int iNext = iItemIndex + 1; iNext < itemViewModel.Count; iNext++)
                                {
                                    if (strDocument != itemViewModel[iNext].documentImageName)
                                    {
                                        break;
                                    }
                                    iDocumentPages++;
                                }
                                line.DocumentPages = iDocumentPages;
                            }
                        }

                        // Each item records the line it lands on; for items after the first of a
                        // line, this is the line opened earlier.
                        item.LineIndex = iLine;
                        line.ItemsSource.Add(item);
                        strGroup = item.documentImageName;
                        iUnitIndex++;
                        iItemIndex++;
                    }
                }

                // Adds the last open line, then asks for a closing separator after the last
                // document, using -1 as the next separator number. A returned separator line
                // becomes the line kept in SingleLine.
                if (line != null)
                {
                    linedItemsSource.Add(line);
                    ScanBrowseLineViewModel separatorLine = CreateEmptySeparator(int.Parse(strGroup), -1, ref iLine, ref strGroup, ref iUnitIndex);
                    if (separatorLine != null)
                    {
                        line = separatorLine;
                    }

                    // The final counters are saved to fields so that the line index, item count,
                    // unit count, last document name and last line remain available after this
                    // method returns; LastSingleLine is cleared.
                    iLineIndex = iLine;
                    iloopCnt = iItemIndex;
                    iUnitCnt = iUnitIndex;
                    strLastGroup = strGroup;
                    SingleLine = line;
                    LastSingleLine = null;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setBrowseLineViewList.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to setBrowseLineViewList.ErrorCode:{0}", ex.Message));
                return false;
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// Set up the scan browse view model
        /// </summary>
        public bool SetScanViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Resets the view model before the thumbnail list is built. The three builds below
                // then run in order, each depending on the previous one's result.
                InitViewModel();
                bool bResult = SetScanningViewerList();
                if (!bResult)
                {
                    // On a failed build the window is focused and at most one reason message is
                    // shown: folder access is checked first, then disk full, which is reset after
                    // showing. Memory is then released and the job restored, and the browse view
                    // is not set up.
                    Utilities.Instance.SetPSCWindowOnFocus();
                    if (isFileHasAccess)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.MsgFolderNoAccess, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                    else if (isOutOfDiskMemory)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        isOutOfDiskMemory = false;
                    }

                    ReleaseMemory(false);
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    LoggerPSC.Default.Error("Failed to SetBrowseViewModel.");
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }

                // Error messages are shown after the thumbnails exist, but before lines are built
                // and before SetFrameData clears the error page count.
                ShowErrorMsg();

                if (!SetLineViewList())
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }

                if (!SetFrameData())
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }

                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return true;
            }
            catch (Exception ex)
            {
                // Unexpected exceptions show a generic edit-job failure message and restore the
                // job, like the build-failure path but without releasing memory.
                Utilities.Instance.SetPSCWindowOnFocus();
                string strMessage = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                WorkSpaceInstance.Instance.RestoreJob(false);
                LoggerPSC.Default.Error(string.Format("Failed to SetBrowseViewModel.{0}", ex.Message));
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return false;
            }
        }

        /// <summary>
        /// Refresh the filter mode from the first page
        /// </summary>
        private bool RefreshFilterMode()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Hides the main text first; it is shown again only when a filter leaves nothing
                // to display.
                ScanViewMainTextVisibility = false;
                // The filter mode for the whole view is taken from the first page only and stored
                // in the shared global settings before visibility is updated.
                PageInfo pageInfo = ScanChannel.GetPageInfo(0);
                GlobalVariablesModel.m_FilterMode = Utilities.ConvertFilterKind2Mode(pageInfo.Filter);
                SetFilterVisibility();

                // With filtering off, an empty or missing list is reported as false, which fails
                // the list build.
                if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTEROFF)
                {
                    if (itemViewModel == null || itemViewModel.Count <= 0)
                    {
                        return false;
                    }
                }

                // With a filter on, an empty list is a valid result: the main text tells the user
                // that no page matched, and the method still returns true.
                if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF && itemViewModel != null && itemViewModel.Count <= 0)
                {
                    ScanViewMainTextVisibility = true;
                    ScanViewMainText = Strings.StrNoFilterResult;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Exceptions are logged and do not fail the refresh; the method returns true after
                // them.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to RefreshFilterMode.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RefreshFilterMode.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

            return true;
        }

        /// <summary>
        /// Select the new dialed thumbnail image(the page)
        /// </summary>
        /// <param name="iIndexInsert">the 1st number position to insert.</param>
        /// <param name="iChangedCount">Numbers changed in.</param>
        private void SelectNewImage(int iIndexInsert, int iChangedCount)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // Collects the items checked here so that CountCheckedDocuments receives only
                // these new pages.
                List<ScanBrowseItemViewModel> lstCheckedStateModels = new List<ScanBrowseItemViewModel>();
                foreach (ScanBrowseItemViewModel item in itemViewModel)
                {
                    // Items whose IndexItem lies in the half-open range of inserted positions are
                    // selected; e.g. iIndexInsert 3 and iChangedCount 2 select IndexItem 3 and 4.
                    // The target is looked up by its page value minus one, treating PageVal as a
                    // 1-based position in the list.
                    if (item.IndexItem >= iIndexInsert && item.IndexItem < iIndexInsert + iChangedCount)
                    {
                        itemViewModel[int.Parse(item.PageVal) - 1].isChecked = true;
                        lstCheckedStateModels.Add(itemViewModel[int.Parse(item.PageVal) - 1]);

                        // Both the shift-selection anchor and the focused index end on the last
                        // matching page, because each later match overwrites them.
                        shiftSelectFirstIndex = int.Parse(item.PageVal) - 1;
                        m_iScanItemFocusedIndex = int.Parse(item.PageVal) - 1;
                    }

                    // Stops once past the range, which relies on IndexItem rising through the
                    // list.
                    if (item.IndexItem >= iIndexInsert + iChangedCount)
                    {
                        break;
                    }
                }

                CountCheckedDocuments(1, false, false, lstCheckedStateModels);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SelectNewImage.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Rotate the thumbnail according to the page orientation
        /// </summary>
        private void SetOrientation(ScanBrowseItemViewModel vm, PageInfo pageInfo)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                double dAngle = 0d;
                // Maps the orientation to a rotation angle. 270 becomes -90, a quarter turn the
                // other way, and any value not listed leaves the angle at 0.
                switch (pageInfo.Orientation)
                {
                    case PageInfo.ORIENTATION.ORIENTATION_0:
                        dAngle = 0d;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_90:
                        dAngle = 90d;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_270:
                        dAngle = -90d;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_180:
                        dAngle = 180d;
                        break;
                }

                // No rotate call is made for pages whose angle stays at 0.
                if (dAngle != 0d)
                {
                    vm.operationRotate(dAngle);
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetOrientation.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetOrientation.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Forwards to the four-argument overload with true as its second argument and no item
        /// list, logging any exception instead of letting it propagate.
        /// </summary>
        public void CountCheckedDocuments(int iCheckedFlag, bool bGroupCheckedFlag)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                CountCheckedDocuments(iCheckedFlag, true, bGroupCheckedFlag, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CountCheckedDocuments.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
