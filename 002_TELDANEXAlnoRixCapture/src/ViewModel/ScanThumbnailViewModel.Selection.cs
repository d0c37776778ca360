/*
 * Tracks which thumbnail pages are checked and which page has keyboard focus in the scan thumbnail
 * grid, and works out where the vertical insert indicator points. Pages are held twice: in the
 * flat list itemViewModel, where a page's position is its page number minus one, and as rows in
 * linedItemsSource, where each page records its LineIndex. KeyboardSelect handles the arrow and
 * Space keys. It reads the shared focus index m_iScanItemFocusedIndex, gets a target page from the
 * Up, Down, Left or Right helper, then checks pages directly or through ShiftSelect, which selects
 * a range from the anchor saved by SetShiftFirstIndex. Every method that changes checks then calls
 * CountCheckedDocuments, and most methods log Start and End and swallow their own exceptions.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Util;
using System.Windows;
using System.Windows.Threading;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Set selected items from the operation screen.
        /// </summary>
        /// <param name="lstSelectedItem"></param>
        public void SetSelectedItem(List<int> lstSelectedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Checks the pages at the given list indices and passes only this batch to
                // CountCheckedDocuments with count type 1.
                List<ScanThumbnailItemViewModel> lstViewModel = new List<ScanThumbnailItemViewModel>();

                // Pages are checked here but never unchecked, so earlier checks stay. A duplicated
                // index adds the same page to the list twice. An index out of range throws: pages
                // before it stay checked and the count call is skipped.
                for (int i = 0; i < lstSelectedItem.Count; i++)
                {
                    itemViewModel[lstSelectedItem[i]].isChecked = true;
                    lstViewModel.Add(itemViewModel[lstSelectedItem[i]]);
                }
                //Call the count function.
                CountCheckedDocuments(1, false, false, lstViewModel);
            }
            catch (Exception ex)
            {
                // The failure is only logged; the caller gets no signal that some indices were not
                // applied.
                LoggerPSC.Default.Error(string.Format("SetSelectedItem failed.", ex.Message));

            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 選択アイテムのリストを返却する
        /// </summary>
        public List<int> GetSelectedItemList()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                List<int> selectedItem = new List<int>();

                // itemViewModelからチェックされたアイテムのIndex情報を取得する
                for (int i = 0; i < this.itemViewModel.Count; i++)
                {
                    // Comparing with true treats a null isChecked as unchecked. The scan runs in
                    // list order, so the returned indices are ascending and each equals page
                    // number minus one.
                    if (itemViewModel[i].isChecked == true)
                    {

                        selectedItem.Add(i);
                    }
                }
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return selectedItem;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("GetSelectedItemList failed.", e.Message));
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                // A failure returns an empty list, the same result as when nothing is checked.
                return new List<int>();
            }
        }

        /// <summary>
        /// 区切り線のみのLineViewModelを生成する
        /// </summary>
        /// <param name="iLastSepIndex"></param>
        /// <param name="iCompareSepIndex"></param>
        /// <param name="iLineIndex"></param>
        /// <param name="unitCnt"></param>
        /// <param name="strLastGrp"></param>
        /// <returns></returns>
        private ScanThumbnailLineViewModel createEmptySeparator(int iLastSepIndex, int iCompareSepIndex, ref int iLineIndex, ref string strLastGrp, ref int unitCnt)
        {
            // Appends one row with no page items for each group between the last group written and
            // the group of the next page, so empty groups still get a separator row. Example: with
            // iLastSepIndex 1, iCompareSepIndex 4 and five groups, k=1 adds group 2, k=2 adds
            // group 3, and k=3 stops because 4 equals k+1. iLineIndex grows by 2 and strLastGrp
            // ends as "0003".
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                ScanThumbnailLineViewModel emptyItem = null;
                int iScanGroupCount = ScanChannel.GetGroupCount();
                //最後のグループから比較する
                for (int k = iLastSepIndex; k < iScanGroupCount; k++)
                {
                    // The loop stops just before the next page's group. If iCompareSepIndex never
                    // matches, rows are added up to the group numbered GetGroupCount().
                    if (iCompareSepIndex == k + 1)
                    {
                        break;
                    }
                    // No page items are added to this row here, and UpSelect and DownSelect skip
                    // any row whose ItemsSource is empty.
                    emptyItem = new ScanThumbnailLineViewModel(k + 1);
                    emptyItem.GroupStart = true;
                    // The ref outputs let the caller carry on with its layout. strLastGrp holds
                    // the group number zero-padded to four digits (group 12 becomes "0012"),
                    // unitCnt restarts at zero for the new row, and iLineIndex moves one row on.
                    strLastGrp = String.Format("{0:0000}", k + 1);
                    linedItemsSource.Add(emptyItem);
                    unitCnt = 0;
                    iLineIndex++;

                }
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                // Returns the last row added. It returns null when the first group tested already
                // matches iCompareSepIndex or when iLastSepIndex is not below the group count.
                return emptyItem;
            }
            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // A service fault from GetGroupCount is shown to the user and logged, then
                // rethrown to the caller.
                Util.Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.UNKNOWN, false);
                // ログを出力する。
                LoggerPSC.Default.Error(string.Format("Failed to createEmptySeparator.ErrorCode:{0}", fex.Detail.ErrorCode));
                throw fex;
            }
            catch (Exception e)
            {
                // Any other exception is rethrown after only the End trace; no error is logged
                // here.
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                throw e;
            }
        }
        
        /// <summary>
        /// Moves focus or changes checks for an arrow key or Space. focusedItemIsMainWin matters
        /// only for Space: when it is false, Space does nothing. For other keys, a focus index of
        /// -1 or one past the end lands on the first or last page without applying the arrow's
        /// move.
        /// </summary>
        public void KeyboardSelect(Key enterKey, bool focusedItemIsMainWin)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // With no pages there is nothing to focus. Returning here also stops the clamps
                // below from producing index -1 (Count - 1 when Count is 0).
                if (itemViewModel.Count == 0)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                ScanThumbnailItemViewModel NewFocusedItem = null;
                // -1 means no page has had focus yet, so any key other than Space lands on page 1.
                if (m_iScanItemFocusedIndex == -1 && enterKey != Key.Space)
                {
                    // 初回起動時かつSpaceでないとき
                    m_iScanItemFocusedIndex = 0;
                    NewFocusedItem = itemViewModel[0];
                }
                else if (m_iScanItemFocusedIndex > itemViewModel.Count - 1 && enterKey != Key.Space)
                {
                    // 最後のページまでチェックを入れていた状態で、
                    // 最後のページを削除した場合、選択するページのindexを調整する
                    m_iScanItemFocusedIndex = itemViewModel.Count - 1;
                    // For example, a stored focus of 9 with only 8 pages left is pulled back to 7,
                    // the last page.
                    NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                }
                else
                {
                    switch (enterKey)
                    {
                        case Key.Up:
                            // Each arrow helper starts from the current page. If it fails or
                            // reaches an edge, NewFocusedItem stays the current page.
                            NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                            UpSelect(ref NewFocusedItem);
                            break;
                        case Key.Down:
                            NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                            DownSelect(ref NewFocusedItem);
                            break;
                        case Key.Left:
                            NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                            LeftSelect(ref NewFocusedItem);
                            break;
                        case Key.Right:
                            NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                            RightSelect(ref NewFocusedItem);
                            break;
                        case Key.Space:
                            // Space skipped the clamps above, so the same clamps are applied here,
                            // but only while the main window has focus.
                            if (focusedItemIsMainWin)
                            {
                                if (m_iScanItemFocusedIndex == -1)
                                {
                                    m_iScanItemFocusedIndex = 0;
                                }
                                else if (m_iScanItemFocusedIndex > itemViewModel.Count - 1)
                                {
                                    m_iScanItemFocusedIndex = itemViewModel.Count - 1;
                                }

                                NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                            }
                            else
                            {
                                NewFocusedItem = null;
                            }
                            break;
                        // Any other key leaves NewFocusedItem null, so none of the selection or
                        // scrolling below runs.
                        default:
                            break;
                    }
                }

                if (NewFocusedItem != null)
                {                
                    // Shift with an arrow selects a range from the anchor instead of a single
                    // page. Shift with Space goes to the Space branch, whose default case ignores
                    // it.
                    if ((enterKey != System.Windows.Input.Key.Space) && (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift)))
                    {
                        ShiftSelect(NewFocusedItem);
                    }
                    else
                    {
                        if (enterKey == System.Windows.Input.Key.Space)
                        {
                            switch (Keyboard.Modifiers)
                            {
                                case ModifierKeys.None:
                                    // Plain Space only checks a page and never unchecks it. On an
                                    // already checked page it neither moves the anchor nor
                                    // recounts.
                                    if (NewFocusedItem.isChecked == false)
                                    {
                                        NewFocusedItem.isChecked = true;
                                        this.SetShiftFirstIndex(NewFocusedItem);
                                        CountCheckedDocuments(1, false);
                                    }
                                  
                                    break;
                                case ModifierKeys.Control:
                                    
                                    // Ctrl+Space toggles the page, and in both directions the page
                                    // becomes the new Shift anchor.
                                    NewFocusedItem.isChecked = !NewFocusedItem.isChecked;
                                    this.SetShiftFirstIndex(NewFocusedItem);
                                    
                                    CountCheckedDocuments(1, false);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // A plain arrow, meaning any modifier set other than exactly Control,
                            // makes the page the anchor and hands single selection to
                            // SingleSelect.
                            if (Keyboard.Modifiers != System.Windows.Input.ModifierKeys.Control)
                            {
                                this.SetShiftFirstIndex(NewFocusedItem);
                                NewFocusedItem.SingleSelect(this);
                            }                           
                            else
                            {
                                // Ctrl+arrow moves only the focus index and leaves every check as
                                // it was. PageVal is the one-based page number, so page 5 gives
                                // index 4.
                                m_iScanItemFocusedIndex = int.Parse(NewFocusedItem.PageVal) - 1;
                            }
                        }
                    }

                   

                    if (view != null)
                    {

                        // The row holding the page is found through its LineIndex and scrolled
                        // into view. This step is skipped when there is no view.
                        ScanThumbnailLineViewModel lineItem = linedItemsSource[NewFocusedItem.LineIndex];
                        view.list.ScrollIntoView(lineItem);
                    }

                   
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to KeyboardSelect.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }       

        /// <summary>
        /// Finds the page one row up in the same column. It walks upward past rows that have no
        /// items, finds the old page's position in its own row, and clamps that position to the
        /// target row's length.
        /// </summary>
        private void UpSelect(ref ScanThumbnailItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                ScanThumbnailItemViewModel OldFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                // 自分のいる行のlineitem
                ScanThumbnailLineViewModel lineItem = linedItemsSource[OldFocusedItem.LineIndex];

                if (OldFocusedItem.LineIndex > 0)
                {
                    // 自分のいる行から上の行に 
                    ScanThumbnailLineViewModel NewFocusedLine = null;
                    // Empty rows are skipped, so the move can cross separator-only group rows.
                    for (int i = OldFocusedItem.LineIndex - 1; i > -1; i--)
                    {
                        if (linedItemsSource[i].ItemsSource.Count > 0)
                        {
                            NewFocusedLine = linedItemsSource[i];
                            break;
                        }
                    }

                    if (NewFocusedLine != null)
                    {
                        // 自分の行のlineItem.Dataに入ってるitem
                        // lineItemのデータを探して見つかったindexを次にフォーカスする行のlineItemの
                        // 指定indexのアイテムを取り出して新しくフォーカスするデータのitemにいれる
                        int NewFocusedItemNoInLine =
                            lineItem.ItemsSource.IndexOf(OldFocusedItem);
                        // Example: the page is 4th in its row (position 3) and the row above holds
                        // 2 pages, so the 2nd page (position 1) is chosen.
                        if (NewFocusedItemNoInLine < NewFocusedLine.ItemsSource.Count)
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[NewFocusedItemNoInLine];
                        }
                        else
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[NewFocusedLine.ItemsSource.Count - 1];
                        }
                    }
                    else
                    {
                        // If no row above has items, focus stays where it is.
                        NewFocusedItem = OldFocusedItem;
                    }
                }
                else if (OldFocusedItem.LineIndex == 0)
                {
                    // On the top row, focus stays where it is.
                    NewFocusedItem = OldFocusedItem;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpSelect.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Mirrors UpSelect, searching downward for the next row with items. It keeps the same
        /// column, clamped to that row's last page. On the last row, or when only empty rows
        /// follow, focus stays.
        /// </summary>
        private void DownSelect(ref ScanThumbnailItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                ScanThumbnailItemViewModel OldFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                // 自分のいる行のlineitem
                ScanThumbnailLineViewModel lineItem = linedItemsSource[OldFocusedItem.LineIndex];

                if (OldFocusedItem.LineIndex < linedItemsSource.Count - 1)
                {
                    ScanThumbnailLineViewModel NewFocusedLine = null;
                    for (int i = OldFocusedItem.LineIndex + 1; i < linedItemsSource.Count; i++)
                    {
                        if (linedItemsSource[i].ItemsSource.Count > 0)
                        {
                            NewFocusedLine = linedItemsSource[i];
                            break;
                        }
                    }

                    if (NewFocusedLine != null)
                    {
                        // 自分のいる行から下の行に
                        // 自分の行のlineItem.Dataに入ってるitem
                        // lineItemのデータを探して見つかったindexを次にフォーカスする行のlineItemの
                        // 指定indexのアイテムを取り出して新しくフォーカスするデータのitemにいれる
                        int NewFocusedItemNoInLine =
                            lineItem.ItemsSource.IndexOf(OldFocusedItem);
                        // Example: position 2 in a row of 4 moving to a row that holds 1 page
                        // lands on that row's only page.
                        if (NewFocusedItemNoInLine < NewFocusedLine.ItemsSource.Count)
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[NewFocusedItemNoInLine];
                        }
                        else
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[NewFocusedLine.ItemsSource.Count - 1];
                        }
                    }
                    else
                    {
                        NewFocusedItem = OldFocusedItem;
                    }
                }
                else if (OldFocusedItem.LineIndex == linedItemsSource.Count - 1)
                {
                    NewFocusedItem = OldFocusedItem;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DownSelect.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Steps one page back by page number, ignoring rows, so the move can cross into the
        /// previous row. Page 1 stays where it is.
        /// </summary>
        private void LeftSelect(ref ScanThumbnailItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // 古いフォーカスアイテム衣を一旦格納する
                ScanThumbnailItemViewModel OldFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                if (m_iScanItemFocusedIndex > 0)
                {
                    NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex - 1];
                }
                else if (m_iScanItemFocusedIndex == 0)
                {
                    NewFocusedItem = OldFocusedItem;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to LeftSelect.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Steps one page forward by page number, crossing rows the same way. The last page stays
        /// where it is.
        /// </summary>
        private void RightSelect(ref ScanThumbnailItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // 古いフォーカスアイテム衣を一旦格納する
                ScanThumbnailItemViewModel OldFocusedItem = itemViewModel[m_iScanItemFocusedIndex];

                if (m_iScanItemFocusedIndex < itemViewModel.Count - 1)
                {
                    NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex + 1];
                }
                else if (m_iScanItemFocusedIndex == itemViewModel.Count - 1)
                {
                    NewFocusedItem = OldFocusedItem;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RightSelect.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// shiftキー同時選択開始位置indexを記憶しておく
        /// </summary>
        public void SetShiftFirstIndex(ScanThumbnailItemViewModel _viewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The anchor is stored as a zero-based list index, so PageVal "3" gives 2. If
                // PageVal does not parse, the error is logged and the old anchor is kept.
                shiftSelectFirstIndex = int.Parse(_viewModel.PageVal) - 1;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetShiftFirstIndex.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Shiftキー選択
        /// </summary>
        public void ShiftSelect(ScanThumbnailItemViewModel _viewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The target page becomes the new focus. The range runs between the target and the
                // anchor, whichever comes first.
                int index = int.Parse(_viewModel.PageVal) - 1;

                m_iScanItemFocusedIndex = index;

                // ページをbモードで取り込んでから、アプリを立ち上げるとshiftSelectFirstIndexにアクセスエラーが発生した問題に対応
                if (shiftSelectFirstIndex >= itemViewModel.Count)
                {
                    // An anchor at or past the page count is pulled back to the last index, so the
                    // range stays inside the list.
                    shiftSelectFirstIndex = itemViewModel.Count - 1;
                }

                int firstIndex;
                int lastIndex;

                // Example: anchor 5 and target 2 give the range 2 to 5, and both ends are
                // included.
                if (index < shiftSelectFirstIndex)
                {
                    firstIndex = index;
                    lastIndex = shiftSelectFirstIndex;
                }
                else
                {
                    firstIndex = shiftSelectFirstIndex;
                    lastIndex = index;
                }

                int chkType = 1;
                // chkType 3 is passed when the range runs from the first page to the last, and 1
                // otherwise. With 8 pages, a range of 0 to 7 gives 3.
                if ((firstIndex == 0) && (lastIndex == itemViewModel.Count - 1))
                {
                    chkType = 3;
                }

                List<ScanThumbnailItemViewModel> lstViewModel = new List<ScanThumbnailItemViewModel>();

                // Pages outside the range are unchecked, so a Shift selection replaces earlier
                // checks rather than adding to them. Only the pages in range are passed to the
                // count.
                for (int i = 0; i < itemViewModel.Count; i++)
                {
                    if ((i >= firstIndex) && (i <= lastIndex))
                    {
                        itemViewModel[i].isChecked = true;
                        lstViewModel.Add(itemViewModel[i]);
                    }
                    else
                    {
                        itemViewModel[i].isChecked = false;
                    }
                }
                CountCheckedDocuments(chkType, false, false, lstViewModel);
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShiftSelect.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
       
        /// <summary>
        /// check if every selected page has already been marked.
        /// </summary>
        /// <returns></returns>
        private bool CheckSelectedPageMarkState()
        {
            // Returns true when every checked page has at least one of MarkState's four low bits
            // set. A null isChecked makes Value throw, which is caught and gives false, as does a
            // null itemViewModel.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (itemViewModel != null)
                {
                    var checkedPage = itemViewModel.Where(vm => vm.isChecked.Value);

                    if (checkedPage == null) return false;

                    // Together the four bit tests mean MarkState & 15 is non-zero, so bits above 8
                    // on their own do not count as marked.
                    int markedNum = checkedPage.Count(vm => (vm.MarkState & 1) != 0 || (vm.MarkState & 2) != 0 || (vm.MarkState & 4) != 0 || (vm.MarkState & 8) != 0);

                    // With no checked pages both counts are 0, so the result is true.
                    return (markedNum == checkedPage.Count());
                }

                return false;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSelectedPageMarkState.ErrorCode:{0}", e.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// check if every selected page has not been marked yet.
        /// </summary>
        /// <returns></returns>
        private bool CheckSelectedPageUnmarkState()
        {
            // Counterpart of CheckSelectedPageMarkState, but stricter: a page counts only when
            // MarkState is exactly 0, so any set bit, including bits above 8, makes the result
            // false.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // not mark at all
                if (itemViewModel != null)
                {
                    var checkedPage = itemViewModel.Where(vm => vm.isChecked.Value);

                    if (checkedPage == null) return false;

                    int matchCondPageNum = checkedPage.Count(vm => vm.MarkState == 0);

                    // With no checked pages both counts are 0 and the result is true. A null
                    // itemViewModel or an exception gives false.
                    return (matchCondPageNum == checkedPage.Count());
                }

                return false;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSelectedPageUnmarkState.ErrorCode:{0}", e.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// get the current selected thumbnail item index.
        /// </summary>
        /// <param name="iInScanJobIndex">scanjob's index</param>
        /// <returns>thumbnail item index</returns>
        public int GetCurrentSelectedIndex(int iInScanJobIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // 0 is also returned when no page has that IndexItem or PageVal fails to parse, so the
            // caller cannot tell those cases from the first page.
            int iSelectedIndex = 0;
            try
            {
                foreach (ScanThumbnailItemViewModel model in itemViewModel)
                {
                    // The first page whose IndexItem matches wins, and its one-based PageVal is
                    // turned into a list index.
                    if (model.IndexItem == iInScanJobIndex)
                    {
                        iSelectedIndex = int.Parse(model.PageVal) - 1;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentSelectedIndex.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return iSelectedIndex;
        }

        /// <summary>
        /// 縦表示線の表示位置を取得する
        /// </summary>
        /// <returns></returns>
        public int GetVerticalIndicatorGroupIndex()
        {
            // Turns iVerticalIndicatorIndex, a gap between pages numbered from 0 before the first
            // page to Count after the last, into a group index using the tests below. Positions
            // that match none of them return -1, for example gap 0 when the first page has
            // IndicatorIsChecked.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            int iGroupIndex = -1;
            try
            {
                // A negative position returns GetGroupCount() at once. The next test picks an
                // interior gap where the two neighbouring pages have different SeparatorIndex
                // values and the page before has IndicatorAfterIsChecked. It returns that page's
                // SeparatorIndex, so pages in groups 2 and 3 give 2.
                if (iVerticalIndicatorIndex < 0)
                {
                    // 先頭表示線(グループ追加の場合)
                    iGroupIndex = ScanChannel.GetGroupCount();

                }
                else if (itemViewModel != null &&
                    iVerticalIndicatorIndex > 0 &&
                    iVerticalIndicatorIndex < itemViewModel.Count &&
                    ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem).SeparatorIndex
                    != ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex].IndexItem).SeparatorIndex &&
                    itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked)
                {
                    // グループの間(現ページを末尾に挿入し、新たにグループ追加の場合)
                    iGroupIndex = ScanChannel.GetPageInfo(itemViewModel[iVerticalIndicatorIndex - 1].IndexItem).SeparatorIndex;

                }
                else if (iVerticalIndicatorIndex == itemViewModel.Count ||
                    (iVerticalIndicatorIndex == 0 &&
                        !itemViewModel[0].IndicatorIsChecked) ||
                    (iVerticalIndicatorIndex > 0 &&
                        iVerticalIndicatorIndex < itemViewModel.Count &&
                        !itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked &&
                        !itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked))
                {
                    // Three positions reach this point: the end gap, gap 0 before an unflagged
                    // first page, and an interior gap with neither flag set. Only the end gap with
                    // the last page's IndicatorAfterIsChecked returns that page's SeparatorIndex.
                    // The others return GetGroupCount().
                    if (iVerticalIndicatorIndex == itemViewModel.Count &&
                        itemViewModel[itemViewModel.Count - 1].IndicatorAfterIsChecked)
                    {
                        // グループの間
                        iGroupIndex = ScanChannel.GetPageInfo(itemViewModel[itemViewModel.Count - 1].IndexItem).SeparatorIndex;
                    }
                    else
                    {
                        // 最終(グループ移動の場合)
                        iGroupIndex = ScanChannel.GetGroupCount();
                    }

                }
            }
            catch (FaultException<PSCProcException> fex)
            {
                // A service fault from GetPageInfo or GetGroupCount is logged and shown through
                // the main window's dispatcher, and -1 is returned. The empty string only fills
                // the Action parameter, which the lambda does not use.
                LoggerPSC.Default.Error(string.Format("Failed to GetVerticalIndicatorGroupIndex.ErrorCode:{0}", fex.Detail.ErrorCode));
                //Show the error message box.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s => Util.Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.ImageMove, false)), "");
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetVerticalIndicatorGroupIndex.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return iGroupIndex;
        }

        /// <summary>
        /// 縦表示線の表示位置を取得する
        /// </summary>
        /// <returns></returns>
        public int GetVerticalIndicatorPageIndex()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            int iIndex = -1;
            try
            {
                // An interior gap returns itself when the next page has IndicatorIsChecked or the
                // previous page has IndicatorAfterIsChecked. Gap 0 returns 0 when the first page
                // is flagged. Otherwise, when pages are selected, the last checked index is
                // fetched on the UI dispatcher. With nothing selected the result stays -1.
                if (iVerticalIndicatorIndex > 0 &&
                    iVerticalIndicatorIndex < itemViewModel.Count &&
                    (itemViewModel[iVerticalIndicatorIndex].IndicatorIsChecked ||
                    itemViewModel[iVerticalIndicatorIndex - 1].IndicatorAfterIsChecked))
                {
                    // グループの間
                    iIndex = iVerticalIndicatorIndex;
                }
                else if (iVerticalIndicatorIndex == 0 &&
                    itemViewModel[0].IndicatorIsChecked)
                {
                    // 先頭
                    iIndex = 0;
                }
                else if (SelectedPageCount > 0)
                {
                    // 末尾
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s => 
                        iIndex = GetLastCheckedIndex()), "");

                }
            }
            catch (FaultException<PSCProcException> fex)
            {
                // A service fault is logged and shown through the main window's dispatcher, and -1
                // is returned.
                LoggerPSC.Default.Error(string.Format("Failed to GetVerticalIndicatorPageIndex.ErrorCode:{0}", fex.Detail.ErrorCode));
                //Show the error message box.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s => Util.Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.ImageMove, false)), "");
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetVerticalIndicatorPageIndex.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            // Dispatcher.Invoke waits for GetLastCheckedIndex to finish on the UI thread, so
            // iIndex is already set when it is read here.
            return iIndex;
        }

        /// <summary>
        /// スライダーボタンの制御
        /// </summary>
        public void SetSliderValue()
        {
            // Sets the plus and minus buttons from where SliderValue sits between sliderMinValue
            // and sliderMaxValue. At or above the maximum only minus is enabled, at or below the
            // minimum only plus, and in between both. The maximum is tested first, so if the two
            // bounds were equal, plus would be off and minus on.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // 最大値のときにプラスボタンを不活性にする
                if (this.SliderValue >= sliderMaxValue)
                {
                    this.IsPlusEnabled = false;
                    this.IsMinusEnabled = true;
                }
                // 最小値のときにマイナスボタンを不活性にする
                else if (this.SliderValue <= sliderMinValue)
                {
                    this.IsPlusEnabled = true;
                    this.IsMinusEnabled = false;
                }
                else
                {
                    // それ以外のときはボタンを押せるようにする
                    this.IsPlusEnabled = true;
                    this.IsMinusEnabled = true;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSliderValue.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
