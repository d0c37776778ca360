/*
 * Handles the separator dialog, keyboard focus and checking in the scan browse list, and
 * conversion between list positions and scan job indexes. ConfirmEditSeparator validates the
 * pending separator text and index for the current sepEditMode and applies it through ScanChannel.
 * It saves the checked positions with GetSelectedItemList before SetScanViewModel rebuilds the
 * lists, then reapplies them with SetSelectedItem. KeyboardSelect uses the arrow helpers to choose
 * a target item, then single-selects it, extends a Shift range from the anchor kept by
 * SetShiftFirstIndex, or toggles it with Space. Shared state includes m_iScanItemFocusedIndex,
 * shiftSelectFirstIndex, itemViewModel (flat item order) and linedItemsSource (display lines).
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Data;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Applies the pending separator edit. If a validation check fails, the method returns
        /// before the inner try, so the dialog stays open and SeparatorContent, editSepIndex and
        /// editingSepLineVM are left unchanged for the user to correct.
        /// </summary>
        public void ConfirmEditSeparator()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // For group insert and edit, editSepIndex is a 1-based group number, valid from 1
                // to GetGroupCount(). With 3 groups, 1 to 3 pass, while 0 or 4 return silently
                // with no message.
                if (sepEditMode == Const.SEPARATOR_EDIT_MODE.INSERT_GROUP || sepEditMode == Const.SEPARATOR_EDIT_MODE.EDIT)
                {
                    if (editSepIndex < 1 || editSepIndex > ScanChannel.GetGroupCount())
                    {
                        return;
                    }
                }
                // For page insert, editSepIndex is a 0-based page position, valid from 0 to
                // GetPageCount()-1. ADD mode uses no index, so neither range check applies to it.
                if (sepEditMode == Const.SEPARATOR_EDIT_MODE.INSERT_PAGE)
                {
                    if (editSepIndex < 0 || editSepIndex >= ScanChannel.GetPageCount())
                    {
                        return;
                    }
                }
                // The 128 limit is on the byte length from GetBytesLengthOfString, not the
                // character count.
                int strLen = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetBytesLengthOfString(SeparatorContent);
                if (strLen > 128)
                {
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.PSCMessageBox(Strings.MsgSeparatorStringLengthOutOfRange, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }

                // The scan stops at the first character from FILE_INVALID_CHARS found in the text,
                // so only one error message is shown.
                foreach (char invalidChar in Const.FILE_INVALID_CHARS)
                {
                    if (SeparatorContent.IndexOf(invalidChar) >= 0)
                    {
                        string message = string.Format(Strings.MsgNgCharacter, Strings.LabelInputSeparatorString);
                        TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.PSCMessageBox(message, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        return;
                    }
                }
                // Text that IsUnicode reports as true is rejected with the unsupported-character
                // message.
                bool unicode = TELDANEX.AlnoRix.Capture.Util.FileExist.IsUnicode(SeparatorContent);
                if (unicode == true)
                {
                    string msg = string.Format(Strings.MsgUnSupportChar, Strings.LabelInputSeparatorString);
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.PSCMessageBox(msg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    return;
                }

                List<int> lstSelectedItem;
                ScrollViewer sv;
                double verticalOffset;
                try
                {
                    // Put before any change so the buttons reflect the running edit. The finally
                    // block below always restores them with ResetButtonStatus.
                    SetButtonStatus(CommonFunc.PROCESS_TYPE.EDIT_SEPARATE);

                    // The checked positions are captured before SetScanViewModel rebuilds
                    // itemViewModel, so SetSelectedItem can check the same positions again
                    // afterwards.
                    lstSelectedItem = GetSelectedItemList();

                    // The scroll offset is saved here and restored after the rebuild, so the list
                    // does not jump back to the top.
                    sv = WorkSpaceInstance.Instance.GetScrollViewer(view.list) as ScrollViewer;
                    //オフセットを取得
                    verticalOffset = sv.VerticalOffset;

                    switch (sepEditMode)
                    {
                        case Const.SEPARATOR_EDIT_MODE.ADD:
                            ScanChannel.AddSeparator(SeparatorContent);
                            SetScanViewModel();
                            SetSelectedItem(lstSelectedItem);
                            sv.ScrollToVerticalOffset(verticalOffset);
                            break;
                        case Const.SEPARATOR_EDIT_MODE.EDIT:
                            // Converts the 1-based group number to the 0-based index that
                            // UpdateSeparatorString takes. Group 2 is passed as 1.
                            ScanChannel.UpdateSeparatorString(editSepIndex - 1, SeparatorContent);
                            // When the edit started from a specific line, only that line refreshes
                            // its text through getInformation. Otherwise the whole view is rebuilt
                            // and its selection and offset are restored.
                            if (editingSepLineVM != null)
                            {
                                editingSepLineVM.getInformation(editingSepLineVM.iSepIndex);
                            }
                            else
                            {
                                SetScanViewModel();
                                SetSelectedItem(lstSelectedItem);
                                sv.ScrollToVerticalOffset(verticalOffset);
                            }
                            break;
                        case Const.SEPARATOR_EDIT_MODE.INSERT_GROUP:
                            // Group insert converts its 1-based number to 0-based. The page insert
                            // below passes editSepIndex unchanged, because that value is already a
                            // 0-based page position.
                            ScanChannel.InsertSeparator(editSepIndex - 1, SeparatorContent,
                                DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP);
                            SetScanViewModel();
                            SetSelectedItem(lstSelectedItem);
                            sv.ScrollToVerticalOffset(verticalOffset);
                            break;
                        case Const.SEPARATOR_EDIT_MODE.INSERT_PAGE:
                            ScanChannel.InsertSeparator(editSepIndex, SeparatorContent,
                                DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE);
                            SetScanViewModel();
                            SetSelectedItem(lstSelectedItem);

                            // Instead of restoring the old offset, this scrolls to the line that
                            // holds the first previously checked item. It depends on at least one
                            // item being checked, because lstSelectedItem[0] is read.
                            view.list.ScrollIntoView(linedItemsSource[itemViewModel[lstSelectedItem[0]].LineIndex]);

                            break;
                    }
                }
                catch (FaultException<PSCProcException> fex)
                {
                    // The service fault detail is shown to the user as well as logged. Other
                    // exceptions are only logged.
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.EDIT_SEPARATE, false);
                    LoggerPSC.Default.Error(string.Format("Failed to ConfirmEditSeparator.ErrorCode:{0}", fex.Detail.ErrorCode));
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("EditSeparator failed.", ex.Message));
                }
                finally
                {
                    // Runs whether the edit succeeded or failed. It clears the edit state and
                    // hides the dialog, so the next opening starts empty with no target index.
                    editingSepLineVM = null;
                    SeparatorContent = string.Empty;
                    editSepIndex = -1;
                    IsSeparatorWinVisible = false;
                    ResetButtonStatus(false, true);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("EditSeparator failed.", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Discards the pending edit by clearing the same fields that ConfirmEditSeparator clears.
        /// It does not reset buttons, because SetButtonStatus runs only after validation inside
        /// ConfirmEditSeparator.
        /// </summary>
        public void CancelEditSeparator()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                editSepIndex = -1;
                this.editingSepLineVM = null;
                IsSeparatorWinVisible = false;
                SeparatorContent = string.Empty;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("CancelEditSeparator failed.", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Checks each given position in itemViewModel and passes only those items to
        /// CountCheckedDocuments with status 1. The positions must refer to the rebuilt list. A
        /// position past its end throws, and the catch logs it, leaving the items before it
        /// checked.
        /// </summary>
        public void SetSelectedItem(List<int> lstSelectedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                List<ScanBrowseItemViewModel> lstChecked = new List<ScanBrowseItemViewModel>();
                for (int iSel = 0; iSel < lstSelectedItem.Count; iSel++)
                {
                    itemViewModel[lstSelectedItem[iSel]].isChecked = true;
                    lstChecked.Add(itemViewModel[lstSelectedItem[iSel]]);
                }
                CountCheckedDocuments(1, false, false, lstChecked);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("SetSelectedItem failed.", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Returns the itemViewModel positions of the checked items in ascending order. A null
        /// isChecked counts as unchecked through GetValueOrDefault, and an exception yields an
        /// empty list.
        /// </summary>
        public List<int> GetSelectedItemList()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                List<int> lstSelectedItem = new List<int>();
                for (int iSel = 0; iSel < this.itemViewModel.Count; iSel++)
                {
                    if (this.itemViewModel[iSel].isChecked.GetValueOrDefault() == true)
                    {
                        lstSelectedItem.Add(iSel);
                    }
                }
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return lstSelectedItem;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("GetSelectedItemList failed.", ex.Message));
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return new List<int>();
            }
        }

        /// <summary>
        /// Appends a header-only line for each group that has no pages. It starts at group
        /// iLastSepIndex+1 and stops before group iCompareSepIndex, or at the last group if that
        /// number is never reached. Group numbers are iSep+1, so they are 1-based.
        /// </summary>
        private ScanBrowseLineViewModel CreateEmptySeparator(int iLastSepIndex, int iCompareSepIndex,
            ref int iLineIndex, ref string strLastGrp, ref int unitCnt)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {

                ScanBrowseLineViewModel emptyVM = null;
                // Example: with iLastSepIndex 2, iCompareSepIndex 5 and 6 groups, iSep runs 2 and
                // 3, adding groups 3 and 4. The loop breaks at iSep 4 because 5 equals 4+1.
                int iSepCount = ScanChannel.GetGroupCount();
                for (int iSep = iLastSepIndex; iSep < iSepCount; iSep++)
                {
                    if (iCompareSepIndex == iSep + 1) break;

                    // Each new line is a group start with no items. The up and down navigation
                    // skips such lines because their ItemsSource is empty.
                    emptyVM = new ScanBrowseLineViewModel(iSep + 1);
                    emptyVM.GroupStart = true;
                    // Keeps the caller's last group label as a four-digit zero-padded number, so
                    // group 7 becomes "0007".
                    strLastGrp = string.Format("{0:0000}", iSep + 1);

                    linedItemsSource.Add(emptyVM);
                    // Every added line advances the caller's line counter and resets its unit
                    // count to 0 through the ref parameters. The method returns the last line
                    // added, or null if none was added.
                    unitCnt = 0; iLineIndex++;
                }

                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return emptyVM;
            }
            catch (FaultException<PSCProcException> fex)
            {
                // Service faults are shown and logged and then rethrown, so the caller's line
                // building stops as well.
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.UNDEFINED_PROCESS, false);
                LoggerPSC.Default.Error(string.Format("Failed to CreateEmptySeparator.ErrorCode:{0}", fex.Detail.ErrorCode));
                throw fex;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                throw ex;
            }
        }

        /// <summary>
        /// Moves keyboard focus and checks items. m_iScanItemFocusedIndex is a position in
        /// itemViewModel, and -1 means nothing is focused. An empty list does nothing.
        /// </summary>
        public void KeyboardSelect(Key enterKey, bool focusedItemIsMainWin)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (itemViewModel.Count == 0)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                ScanBrowseItemViewModel NewFocusedItem = null;
                // When nothing is focused, or the focus is past the end after the list shrank, a
                // non-Space key only places focus without moving by the arrow. Focus -1 goes to
                // item 0, and focus 10 with 8 items goes to item 7.
                if (m_iScanItemFocusedIndex == -1 && enterKey != Key.Space)
                {
                    m_iScanItemFocusedIndex = 0;
                    NewFocusedItem = itemViewModel[0];
                }
                else if (m_iScanItemFocusedIndex > itemViewModel.Count - 1 && enterKey != Key.Space)
                {
                    m_iScanItemFocusedIndex = itemViewModel.Count - 1;
                    NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                }
                else
                {
                    // Each arrow helper receives the currently focused item by ref and replaces it
                    // with the target. A key other than the four arrows and Space leaves
                    // NewFocusedItem null, so nothing happens.
                    switch (enterKey)
                    {
                        case Key.Up:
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
                            // Space acts only when the main window has focus. It clamps an
                            // out-of-range focus in the same way as the arrow keys.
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
                    }
                }

                if (NewFocusedItem != null)
                {
                    if (enterKey != Key.Space)
                    {
                        // Shift extends a range from the anchor. Any modifier state other than
                        // Control alone single-selects the target and makes it the new anchor.
                        if (Keyboard.IsKeyDown(Key.RightShift) ||
                            Keyboard.IsKeyDown(Key.LeftShift))
                        {
                            ShiftSelect(NewFocusedItem);
                        }
                        else if (Keyboard.Modifiers != ModifierKeys.Control)
                        {
                            SetShiftFirstIndex(NewFocusedItem);
                            NewFocusedItem.SingleSelect(this);
                        }
                        else
                        {
                            // Control with an arrow key moves focus only and leaves the checks
                            // unchanged. PageVal is 1-based, so "5" gives focus position 4, which
                            // assumes the item order matches page order.
                            m_iScanItemFocusedIndex = int.Parse(NewFocusedItem.PageVal) - 1;
                        }
                    }
                    else
                    {
                        // Space with no modifier only checks an unchecked item and never unchecks
                        // one. Ctrl+Space toggles the item. Other modifier combinations do
                        // nothing.
                        switch (Keyboard.Modifiers)
                        {
                            case ModifierKeys.None:
                                if (NewFocusedItem.isChecked == false)
                                {
                                    NewFocusedItem.isChecked = true;

                                    SetShiftFirstIndex(NewFocusedItem);
                                    this.CountCheckedDocuments(1, false);
                                }
                                break;
                            case ModifierKeys.Control:
                                // isChecked is a bool?, so negating a null value leaves it null.
                                NewFocusedItem.isChecked = !NewFocusedItem.isChecked;

                                SetShiftFirstIndex(NewFocusedItem);
                                this.CountCheckedDocuments(1, false);
                                break;
                        }
                    }

                    // Scrolls the display line that contains the new focus into view. This is
                    // skipped when no view is attached.
                    if (view != null)
                    {
                        ScanBrowseLineViewModel tempLine = linedItemsSource[NewFocusedItem.LineIndex];
                        this.view.list.ScrollIntoView(tempLine);
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to KeyboardSelect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Picks the item in the same column of the nearest earlier line that has items, skipping
        /// empty group lines. It only chooses the item and does not change m_iScanItemFocusedIndex.
        /// </summary>
        private void UpSelect(ref ScanBrowseItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ScanBrowseItemViewModel FocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                ScanBrowseLineViewModel FocusedLine = linedItemsSource[FocusedItem.LineIndex];

                if (FocusedItem.LineIndex > 0)
                {
                    ScanBrowseLineViewModel NewFocusedLine = null;
                    for (int i = FocusedItem.LineIndex - 1; i > -1; i--)
                    {
                        if (linedItemsSource[i].ItemsSource.Count > 0)
                        {
                            NewFocusedLine = linedItemsSource[i];
                            break;
                        }
                    }

                    if (NewFocusedLine != null)
                    {
                        // The column is the item's position within its own line. If the target
                        // line is shorter, the last item of that line is used instead. For
                        // example, column 2 with a 2-item line above gives column 1.
                        int i = FocusedLine.ItemsSource.IndexOf(FocusedItem);
                        if (i < NewFocusedLine.ItemsSource.Count)
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[i];
                        }
                        else
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[NewFocusedLine.ItemsSource.Count - 1];
                        }
                    }
                    else
                    {
                        NewFocusedItem = FocusedItem;
                    }
                }
                else if (FocusedItem.LineIndex == 0)
                {
                    NewFocusedItem = FocusedItem;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpSelect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Mirror of UpSelect that searches forward for the next line with items. It keeps the item
        /// unchanged on the last line or when only empty lines follow.
        /// </summary>
        private void DownSelect(ref ScanBrowseItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ScanBrowseItemViewModel FocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                ScanBrowseLineViewModel FocusedLine = linedItemsSource[FocusedItem.LineIndex];

                if (FocusedItem.LineIndex < linedItemsSource.Count - 1)
                {
                    ScanBrowseLineViewModel NewFocusedLine = null;
                    for (int i = FocusedItem.LineIndex + 1; i < linedItemsSource.Count; i++)
                    {
                        if (linedItemsSource[i].ItemsSource.Count > 0)
                        {
                            NewFocusedLine = linedItemsSource[i];
                            break;
                        }
                    }

                    if (NewFocusedLine != null)
                    {
                        int i = FocusedLine.ItemsSource.IndexOf(FocusedItem);
                        if (i < NewFocusedLine.ItemsSource.Count)
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[i];
                        }
                        else
                        {
                            NewFocusedItem = NewFocusedLine.ItemsSource[NewFocusedLine.ItemsSource.Count - 1];
                        }
                    }
                    else
                    {
                        NewFocusedItem = FocusedItem;
                    }
                }
                else if (FocusedItem.LineIndex == linedItemsSource.Count - 1)
                {
                    NewFocusedItem = FocusedItem;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DownSelect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Moves by flat itemViewModel order, not by display line, so it can cross lines. From the
        /// first item of a line it goes to the last item of the line above. At position 0 it stays
        /// put.
        /// </summary>
        private void LeftSelect(ref ScanBrowseItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ScanBrowseItemViewModel FocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                if (m_iScanItemFocusedIndex > 0)
                {
                    NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex - 1];
                }
                else if (m_iScanItemFocusedIndex == 0)
                {
                    NewFocusedItem = FocusedItem;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to LeftSelect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Mirror of LeftSelect that moves one position forward and stays on the last item.
        /// </summary>
        private void RightSelect(ref ScanBrowseItemViewModel NewFocusedItem)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ScanBrowseItemViewModel FocusedItem = itemViewModel[m_iScanItemFocusedIndex];
                if (m_iScanItemFocusedIndex < itemViewModel.Count - 1)
                {
                    NewFocusedItem = itemViewModel[m_iScanItemFocusedIndex + 1];
                }
                else if (m_iScanItemFocusedIndex == itemViewModel.Count - 1)
                {
                    NewFocusedItem = FocusedItem;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RightSelect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sets the anchor for Shift range selection to the item's 0-based page position, so
        /// PageVal "3" gives 2. A PageVal that cannot be parsed leaves the previous anchor in
        /// place.
        /// </summary>
        public void SetShiftFirstIndex(ScanBrowseItemViewModel _viewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                shiftSelectFirstIndex = int.Parse(_viewModel.PageVal) - 1;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetShiftFirstIndex.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Checks every item between the anchor and the target, inclusive and in either direction,
        /// and unchecks all other items. The anchor itself is not moved, so repeated Shift presses
        /// extend the range from the same start. Focus moves to the target.
        /// </summary>
        public void ShiftSelect(ScanBrowseItemViewModel _viewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                int shiftSelectSecondIndex = int.Parse(_viewModel.PageVal) - 1;
                m_iScanItemFocusedIndex = shiftSelectSecondIndex;

                // The anchor is clamped to the last position if the list has shrunk below it.
                if (shiftSelectFirstIndex >= itemViewModel.Count)
                {
                    shiftSelectFirstIndex = itemViewModel.Count - 1;
                } int StartIndex = 0;
                int EndIndex = 0;
                if (shiftSelectSecondIndex < shiftSelectFirstIndex)
                {
                    StartIndex = shiftSelectSecondIndex;
                    EndIndex = shiftSelectFirstIndex;
                }
                else
                {
                    StartIndex = shiftSelectFirstIndex;
                    EndIndex = shiftSelectSecondIndex;
                }
                // Status 3 is passed when the range covers every item, and status 1 otherwise.
                // With anchor 5, target 2 and 10 items, positions 2 to 5 are checked with status
                // 1. With anchor 0 and target 9, status is 3.
                int CheckStatus = 1;
                if (StartIndex == 0
                    && EndIndex == itemViewModel.Count - 1)
                {
                    CheckStatus = 3;
                }

                List<ScanBrowseItemViewModel> lstChecked = new List<ScanBrowseItemViewModel>();
                for (int iCount = 0; iCount < itemViewModel.Count; iCount++)
                {
                    if (iCount >= StartIndex && iCount <= EndIndex)
                    {
                        itemViewModel[iCount].isChecked = true;
                        lstChecked.Add(itemViewModel[iCount]);
                    }
                    else
                    {
                        itemViewModel[iCount].isChecked = false;
                    }
                }
                CountCheckedDocuments(CheckStatus, false, false, lstChecked);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShiftSelect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// Check whether all the selected documents are marked or not.
        /// </summary>
        /// <returns>yes:true, no:false</returns>
        private bool CheckSelectedPageMarkState()
        {
            // With no checked items, both counts are 0 and the method returns true. An item whose
            // isChecked is null makes .Value throw, and the catch turns that into false.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (this.itemViewModel != null)
                {
                    var checkedDocuments = this.itemViewModel.Where(vm => vm.isChecked.Value);

                    if (checkedDocuments == null)
                    {
                        return false;
                    }

                    // Any MarkState other than 0 counts as marked. The Where query is evaluated
                    // again for each Count call.
                    var markedDocuments = checkedDocuments.Count(vm => vm.MarkState != 0);

                    return (markedDocuments == checkedDocuments.Count());
                }

                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSelectedPageMarkState.ErrorCode:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Check whether all the selected documents are unmarked or not.
        /// </summary>
        /// <returns>yes:true, no:false</returns>
        private bool CheckSelectedPageUnmarkState()
        {
            // Counterpart of the marked check that counts items whose MarkState is 0. It also
            // returns true when nothing is checked.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (this.itemViewModel != null)
                {
                    var checkedDocuments = this.itemViewModel.Where(vm => vm.isChecked.Value);

                    if (checkedDocuments == null)
                    {
                        return false;
                    }

                    var unmarkedDocuments = checkedDocuments.Count(vm => vm.MarkState == 0);

                    return (unmarkedDocuments == checkedDocuments.Count());
                }

                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSelectedPageUnmarkState.ErrorCode:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        #region GetCurrentSelectedIndex

        /// <summary>
        /// GetCurrentSelectedIndex
        /// </summary>
        /// <param name="iInScanJobIndex"></param>
        public int GetCurrentSelectedIndex(int iInScanJobIndex)
        {
            // Maps a scan job index (IndexItem) to a 0-based list position derived from PageVal.
            // It returns 0 when no item matches or parsing fails, which cannot be told apart from
            // the first position.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int iSelectedIndex = 0;

            try
            {
                foreach (ScanBrowseItemViewModel vm in this.itemViewModel)
                {
                    if (vm.IndexItem == iInScanJobIndex)
                    {
                        iSelectedIndex = int.Parse(vm.PageVal) - 1;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentSelectedIndex.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iSelectedIndex;
        }
        #endregion GetCurrentSelectedIndex

        #region GetCurrentScanJobIndex

        /// <summary>
        /// GetCurrentScanJobIndex
        /// </summary>
        /// <param name="iSelectedIndex"></param>
        public int GetCurrentScanJobIndex(int iSelectedIndex)
        {
            // Reverse of GetCurrentSelectedIndex. It returns the IndexItem of the first item whose
            // PageVal-1 equals the position, or 0 when none matches.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int iScanJobIndex = 0;

            try
            {
                foreach (ScanBrowseItemViewModel vm in this.itemViewModel)
                {
                    if ((int.Parse(vm.PageVal) - 1) == iSelectedIndex)
                    {
                        iScanJobIndex = vm.IndexItem;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentScanJobIndex.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iScanJobIndex;
        }
        #endregion GetCurrentScanJobIndex
    }
}
