/*
 * Lets the user reassign keyboard shortcuts in seven categories. Each category is held as a
 * working list on ShortcutSettingViewModel, filled from Utilities.m_PSCSettings when the control
 * loads. Picking a category in CategoryItem shows its list in ShortcutDataGrid and selects the
 * first row; selecting a row copies its key into VM.strShortcutInput and focuses InputKeysValue.
 * Key presses there are swallowed and turned into a shortcut string by
 * CommonFunc.CheckShortcut_KeyDown, which also updates the bIsSetShortcutKey and bIsCtrlPressed
 * flags kept on this control. TextChanged then either refuses the key and restores the row's
 * stored key, or passes it to VM.SetList, using the category index shared by
 * CheckOnlyShortcutListSet, CheckSameList and CheckDiffList.
 */
using log4net;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// ShortcutSetting.xaml の相互作用ロジック
    /// </summary>
    public partial class ShortcutSetting : UserControl
    {

        /// <summary>
        /// Returns null if DataContext holds anything other than a ShortcutSettingViewModel, so the
        /// handlers below rely on the constructor having assigned one.
        /// </summary>
        public ShortcutSettingViewModel VM
        {
            get
            {
                return this.DataContext as ShortcutSettingViewModel;
            }
        }

        // If the setting shortcut is true.
        private bool bIsSetShortcutKey;

        // If you have pressed control.
        private bool bIsCtrlPressed;

        // Storage shortcut string.
        private string strShortcutKey = string.Empty;


        public ShortcutSetting()
        {
            InitializeComponent();

            DataContext = new ShortcutSettingViewModel();

            // VM reads DataContext, so the view model has to be assigned on the line before this
            // one.
            VM.view = this;
        }

        private void ShortcutSettingView_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                VM.view = this;

                DataContext = VM;

                // A fresh ShortcutTempModel supplies the first argument of each of the seven
                // calls. The list passed by ref is the VM working list that CheckSameList,
                // CheckDiffList and the per-category check methods later search.
                ShortcutTempModel shortcutTempModel = new ShortcutTempModel();

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutConfigList, Utilities.m_PSCSettings.shortcutConfigList, ref VM.newShortcutConfigList, true);

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutBatchManagerList, Utilities.m_PSCSettings.shortcutBatchManagerList, ref VM.newShortcutBatchManagerList, true);

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutToolbarList, Utilities.m_PSCSettings.shortcutToolbarList, ref VM.newShortcutToolbarList, true);

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutImageOperationList, Utilities.m_PSCSettings.shortcutImageOperationList, ref VM.newShortcutImageOperationList, true);

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutFieldPanelList, Utilities.m_PSCSettings.shortcutFieldPanelList, ref VM.newShortcutFieldPanelList, true);

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutDrawZoneList, Utilities.m_PSCSettings.shortcutDrawZoneList, ref VM.newShortcutDrawZoneList, true);

                VM.ChangeShortcutListKey(shortcutTempModel.shortcutIndexBatchOperationList, Utilities.m_PSCSettings.shortcutIndexBatchOperationList, ref VM.newshortcutIndexBatchOperationList, true);
            }
            catch (Exception ex)
            {
                // A failure is logged and the control stays usable with whatever lists were
                // prepared before it.
                LoggerPSC.Default.Error(string.Format("Failed to ShortcutSettingView_Loaded.ErrorCode:{0}", ex.Message));
            }
        }
       
        private void CategoryItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox cbox = sender as ComboBox;

                if (cbox != null)
                {
                    // SetShortcutListView receives the raw combo index, 0 to 6 in the order the
                    // labels are added in CategoryItem_Loaded.
                    VM.SetShortcutListView(cbox.SelectedIndex);

                    // Selecting row 0 raises ShortcutDataGrid_SelectionChanged, which loads that
                    // row's key into the input box and focuses it.
                    ShortcutDataGrid.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CategoryItem_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        private void CategoryItem_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once for the same control, so the labels are added
            // only when the combo is still empty, which avoids duplicate entries.
            if (CategoryItem.Items.Count == 0)
            {
                // Each label's position is the category index used by every check below: 0 profile
                // list, 1 review, 2 toolbar, 3 image operation, 4 field panel, 5 draw zone, 6
                // index batch operation. Reordering these lines changes which list each check
                // reads.
                CategoryItem.Items.Add(Properties.Strings.LabelCateProfileList);
                CategoryItem.Items.Add(Properties.Strings.NavigateReview);
                CategoryItem.Items.Add(Properties.Strings.LabelCateToolbar);
                CategoryItem.Items.Add(Properties.Strings.LabelCateImageOperation);
                CategoryItem.Items.Add(Properties.Strings.LabelCateIndexFieldPanel);
                CategoryItem.Items.Add(Properties.Strings.LabelCateIndexDrawZone);
                CategoryItem.Items.Add(Properties.Strings.LabelIndexBatchOperation);
            }

            // Moving from -1 to 0 raises CategoryItem_SelectionChanged and loads category 0. If
            // the index is already 0, WPF raises no change event.
            CategoryItem.SelectedIndex = 0;
        }
        private void ShortcutDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var dtGrid = sender as DataGrid;

                // With no row selected the box is cleared and disabled, so no key can be captured
                // for a missing row.
                if (dtGrid != null && dtGrid.SelectedItem != null)
                {
                    ShortcutTempInfo shortcutTempInfo = dtGrid.SelectedItem as ShortcutTempInfo;

                    if (shortcutTempInfo != null)
                    {
                        VM.strShortcutInput = shortcutTempInfo.strShortcutKey;

                        VM.IsInPutTextBoxEnable = true;

                        // Focus moves to the input box so the next key press is captured there
                        // rather than by the grid.
                        InputKeysValue.Focus();
                    }
                }
                else
                {
                    VM.strShortcutInput = string.Empty;

                    VM.IsInPutTextBoxEnable = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShortcutDataGrid_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        private void InputKeysValue_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The flag is false when focus leaves before CheckShortcut_KeyDown reported a
                // complete shortcut. The box then shows the row's stored key again and the partial
                // key buffer is dropped.
                if (!bIsSetShortcutKey)
                {
                    ShortcutTempInfo shortcutTempInfo = ShortcutDataGrid.SelectedItem as ShortcutTempInfo;

                    if (shortcutTempInfo != null)
                    {
                        VM.strShortcutInput = shortcutTempInfo.strShortcutKey;

                        strShortcutKey = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InputKeysValue_LostFocus.ErrorCode:{0}", ex.Message));
            }
        }

        private void InputKeysValue_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // This is the same revert as on LostFocus: releasing a key while no complete
                // shortcut is set restores the stored key and clears the buffer.
                if (!bIsSetShortcutKey)
                {
                    ShortcutTempInfo shortcutTempInfo = ShortcutDataGrid.SelectedItem as ShortcutTempInfo;

                    if (shortcutTempInfo != null)
                    {
                        VM.strShortcutInput = shortcutTempInfo.strShortcutKey;

                        strShortcutKey = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InputKeysValue_KeyUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Handle the previewkeydown event on the hotkeys textbox.
        /// </summary>
        private void InputKeysValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Marking the event handled keeps the TextBox from inserting the typed character;
                // the shown text is written by this control through SetTextBoxShowHotKey instead.
                e.Handled = true;

                bool bIsCtrl = false;

                // CheckShortcut_KeyDown updates the buffer and both fields by ref, which keeps the
                // modifier state across separate key-down events. bIsCtrl is local and is used
                // here only to decide whether to refresh the display.
                CommonFunc.CheckShortcut_KeyDown(e, ref strShortcutKey, ref bIsSetShortcutKey, ref bIsCtrlPressed, ref bIsCtrl);
                
                // The display is also refreshed when bIsCtrl is reported, so the buffer is shown
                // even while bIsSetShortcutKey stays false.
                if (bIsSetShortcutKey || bIsCtrl)
                {
                    SetTextBoxShowHotKey();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InputKeysValue_PreviewKeyDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Sets the hotkeys to the textbox.
        /// </summary>
        private void SetTextBoxShowHotKey()
        {
            try
            {
                // Three forms mean no shortcut: the localized SettingDialogHotKeyNothing text,
                // CommonFunc.INPUT_NOTHING and an empty buffer. All three are shown as
                // INPUT_NOTHING, so later checks compare against one value.
                if (strShortcutKey.Equals(Properties.Strings.SettingDialogHotKeyNothing)
                    || strShortcutKey.Equals(CommonFunc.INPUT_NOTHING) || string.IsNullOrEmpty(strShortcutKey))
                {
                    VM.strShortcutInput = CommonFunc.INPUT_NOTHING;
                }
                else
                {
                    VM.strShortcutInput = strShortcutKey;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetTextBoxShowHotKey.ErrorCode:{0}", ex.Message));
            }
        }
       
        private void InputKeysValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The validation below runs only while bIsSetShortcutKey is true, that is, after
                // CheckShortcut_KeyDown reported a complete shortcut.
                if (bIsSetShortcutKey)
                {
                    TextBox tbox = sender as TextBox;

                    if (tbox != null)
                    {
                        if (!string.IsNullOrEmpty(VM.strShortcutInput))
                        {
                            string strText = VM.strShortcutInput;

                            ShortcutTempInfo shortcutTempInfo = null;

                            if(ShortcutDataGrid.SelectedItem!=null)
                            {
                                shortcutTempInfo = ShortcutDataGrid.SelectedItem as ShortcutTempInfo;
                            }

                            // A key reserved for another category is refused without a message.
                            // The row's stored key is put back and the flag and buffer are
                            // cleared; for example, Escape typed while category 3 is open is
                            // refused here.
                            if (CheckOnlyShortcutListSet(strText))
                            {
                                if (shortcutTempInfo != null)
                                {
                                    VM.strShortcutInput = shortcutTempInfo.strShortcutKey;

                                    bIsSetShortcutKey = false;

                                    strShortcutKey = null;
                                }

                                return;
                            }

                            // Conflict checks apply only to a real key, so a no-shortcut value may
                            // be given to any number of rows.
                            if (!strText.Equals(Properties.Strings.SettingDialogHotKeyNothing) && !strText.Equals(CommonFunc.INPUT_NOTHING) && !string.IsNullOrEmpty(strText))
                            {
                                // Example: in toolbar category 2, a key already held by another
                                // toolbar row fails CheckSameList, and one held by an image
                                // operation, draw zone or index batch operation row fails
                                // CheckDiffList.
                                if (CheckSameList(strText) || CheckDiffList(strText))
                                {
                                    string strMgsCopy = Properties.Strings.MsgConflicShortcut;

                                    // The dialog's return value is not used; the stored key is
                                    // restored whether the user answers Yes or No.
                                    Util.Utilities.PSCMessageBox(strMgsCopy, Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);

                                    if (shortcutTempInfo != null)
                                    {
                                        VM.strShortcutInput = shortcutTempInfo.strShortcutKey;

                                        bIsSetShortcutKey = false;

                                        strShortcutKey = null;
                                    }

                                    return;
                                }
                            }

                            // An accepted key reaches VM.SetList only while a row is selected.
                            // Without a selected row, a no-shortcut value just clears the warning.
                            if (!string.IsNullOrEmpty(VM.strShortcutInput)
                                && ShortcutDataGrid.SelectedItem != null)
                            {
                                VM.SetList(strText);
                            }
                            else if (string.IsNullOrEmpty(VM.strShortcutInput)
                                || VM.strShortcutInput.Equals(Properties.Strings.SettingDialogHotKeyNothing)
                                || VM.strShortcutInput.Equals(CommonFunc.INPUT_NOTHING))
                            {
                                VM.strShortcutWarningText = string.Empty;
                            }
                        }
                    }
                }

                // This check runs on every text change, whether or not validation ran. The input
                // is compared with each document profile's hotkey and with the stop-scan hotkey; a
                // match only sets a warning text and does not block the key.
                bool bIsExist = false;

                foreach (DocumentProfileInfo item in Utilities.m_PSCSettings.DocumentProfileList)
                {
                    if (!string.IsNullOrEmpty(VM.strShortcutInput))
                    {
                        if (!VM.strShortcutInput.Equals(CommonFunc.INPUT_NOTHING)
                                && !VM.strShortcutInput.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                        {
                            if (VM.strShortcutInput.Equals(item.m_strHotKey) ||
                                VM.strShortcutInput.Equals(Utilities.m_PSCSettings.m_strHotKeyStopScan))
                            {
                                VM.strShortcutWarningText = Properties.Strings.MsgWarningHotkeyConflic;

                                bIsExist = true;

                                break;
                            }
                        }
                    }
                }

                // No match, or a no-shortcut value, clears any earlier warning.
                if (!bIsExist)
                {
                    VM.strShortcutWarningText = string.Empty;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InputKeysValue_TextChanged.ErrorCode:{0}", ex.Message));
            }
        }

        private bool CheckOnlyShortcutListSet(string strValue)
        {
            // Returns true when the key is reserved for a category other than the selected one.
            // Enter, Tab, Ctrl + Tab, Shift + Enter and Shift + Tab belong to the field panel (4),
            // and Escape to the draw zone (5). Ctrl + Enter and Ctrl + Delete belong to index
            // batch operation (6), Ctrl + Next and Ctrl + PageUp to toolbar (2) or field panel
            // (4), and Delete to categories 0 to 2. Any other key returns false.
            try
            {
                if (strValue.Equals("Enter") == true
                    || strValue.Equals("Tab") == true
                    || strValue.Equals("Ctrl + Tab") == true
                    || strValue.Equals("Shift + Enter") == true
                    || strValue.Equals("Shift + Tab") == true)
                {
                    if (CategoryItem.SelectedIndex != 4)
                    {
                        return true;
                    }
                }


                if (strValue.Equals("Escape"))
                {
                    if (CategoryItem.SelectedIndex != 5)
                    {
                        return true;
                    }
                }

                if (strValue.Equals("Ctrl + Enter") == true || strValue.Equals("Ctrl + Delete") == true)
                {
                    if (CategoryItem.SelectedIndex != 6)
                    {
                        return true;
                    }
                }

                // Example: Ctrl + PageUp in category 3 fails both index tests and is refused; in
                // category 2 it goes on to the normal conflict checks.
                if (strValue.Equals("Ctrl + Next") || strValue.Equals("Ctrl + PageUp"))
                {
                    if (CategoryItem.SelectedIndex != 2
                        && CategoryItem.SelectedIndex != 4)
                    {
                        return true;
                    }
                }

                if (strValue.Equals("Delete"))
                {
                    if (CategoryItem.SelectedIndex != 0
                        && CategoryItem.SelectedIndex != 1
                        && CategoryItem.SelectedIndex != 2)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckOnlyShortcutListSet.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckSameList(string strText)
        {
            bool bconflic = false;

            try
            {
                List<ShortcutTempInfo> newShortcutList = null;

                switch (CategoryItem.SelectedIndex)
                {
                    case 0:

                        newShortcutList = VM.newShortcutConfigList;

                        break;
                    case 1:

                        newShortcutList = VM.newShortcutBatchManagerList;

                        break;
                    case 2:

                        newShortcutList = VM.newShortcutToolbarList;

                        break;
                    case 3:

                        newShortcutList = VM.newShortcutImageOperationList;

                        break;
                    case 4:

                        newShortcutList = VM.newShortcutFieldPanelList;

                        break;
                    case 5:

                        newShortcutList = VM.newShortcutDrawZoneList;

                        break;
                    case 6:

                        newShortcutList = VM.newshortcutIndexBatchOperationList;

                        break;
                    default:

                        // An unknown index, including -1 when nothing is selected, reports no
                        // conflict.
                        return false;
                }

                // FindIndex returns the first row holding this key, and this comparison assumes
                // the grid rows follow the list order. A match at the selected row's own position
                // means the key was re-entered unchanged and is no conflict. Example: keys [Ctrl +
                // A, Ctrl + B] with row 1 selected; Ctrl + A gives 0, a conflict, while Ctrl + B
                // gives 1, none.
                int iIndex = -1;

                if (newShortcutList != null && newShortcutList.Count > 0)
                {
                    iIndex = newShortcutList.FindIndex(sti => sti.strShortcutKey.Equals(strText));
                }
                
                bconflic = iIndex != -1 && (iIndex != ShortcutDataGrid.SelectedIndex);

                return bconflic;
            }
            catch (Exception ex)
            {
                // Any exception, such as one from a row whose key is null, is logged and reported
                // as no conflict.
                LoggerPSC.Default.Error(string.Format("Failed to CheckSameList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckDiffList(string strText)
        {
            try
            {
                // Only these category pairs are cross-checked: toolbar (2) with image operation,
                // draw zone and index batch operation; field panel (4) with index batch operation;
                // draw zone (5) with index batch operation. Each pair is checked from both sides,
                // so a key taken in one is refused in the other. Categories 0 and 1 have no cross
                // check.
                if (CategoryItem.SelectedIndex == 2)
                {
                    if (CheckImageOperationList(strText) || CheckDrawZoneList(strText)
                        || CheckIndexBatchOperationList(strText))
                    {
                        return true;
                    }
                }
                else if (CategoryItem.SelectedIndex == 3)
                {
                    if (CheckToolbarList(strText))
                    {
                        return true;
                    }
                }
                else if (CategoryItem.SelectedIndex == 4)
                {
                    if (CheckIndexBatchOperationList(strText))
                    {
                        return true;
                    }
                }
                else if (CategoryItem.SelectedIndex == 5)
                {
                    if (CheckToolbarList(strText) || CheckIndexBatchOperationList(strText))
                    {
                        return true;
                    }
                }
                else if (CategoryItem.SelectedIndex == 6)
                {
                    if (CheckToolbarList(strText) || CheckFieldPanelList(strText) || CheckDrawZoneList(strText))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDiffList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        /// <summary>
        /// The five wrappers differ only in which VM working list they pass to CheckShortcutKeyLst,
        /// and each logs an exception and returns false.
        /// </summary>
        private bool CheckToolbarList(string strText)
        {
            try
            {
                return CheckShortcutKeyLst(VM.newShortcutToolbarList, strText);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckToolbarList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckImageOperationList(string strText)
        {
            try
            {
                return CheckShortcutKeyLst(VM.newShortcutImageOperationList, strText);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckImageOperationList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckFieldPanelList(string strText)
        {
            try
            {
                return CheckShortcutKeyLst(VM.newShortcutFieldPanelList, strText);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckFieldPanelList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckDrawZoneList(string strText)
        {
            try
            {
                return CheckShortcutKeyLst(VM.newShortcutDrawZoneList, strText);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDrawZoneList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckIndexBatchOperationList(string strText)
        {
            try
            {
                return CheckShortcutKeyLst(VM.newshortcutIndexBatchOperationList, strText);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckIndexBatchOperationList.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        private bool CheckShortcutKeyLst(List<ShortcutTempInfo> lst, string strText)
        {
            // Unlike CheckSameList, this ignores the selected row because the list belongs to
            // another category. A null or empty list never conflicts.
            if (lst != null && lst.Count > 0)
            {
                return lst.Exists(sti => sti.strShortcutKey.Equals(strText));
            }

            return false;
        }

        private void ShortcutDataGridRow_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus on any grid row is passed on to the input box, so key presses reach
            // InputKeysValue_PreviewKeyDown.
            InputKeysValue.Focus();
        }


    }
}
