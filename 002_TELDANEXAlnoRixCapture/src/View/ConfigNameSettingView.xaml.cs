namespace TELDANEX.AlnoRix.Capture.View
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.ViewModel;

    /// <summary>
    /// This ConfigNameSettingView class is used for DocumentSettingView's Children.This Class manages Name
    /// </summary>
    public partial class ConfigNameSettingView : UserControl
    {
        /// <summary>
        /// instance for DocumentTypeViewModel
        /// </summary>
        public ConfigNameSettingViewModel VM
        {
            get
            {
                return this.DataContext as ConfigNameSettingViewModel;
            }
        }

        #region HotKey---------------------------------------------------
        /// <summary>
        /// Hot key is assign or not.
        /// </summary>
        private bool bIsSetHotKey;

        /// <summary>
        /// Hotkey from KeyUp or
        /// </summary>
        private string strHotKeyt = string.Empty;
        #endregion

        /// <summary>
        /// for move max window event
        /// </summary>
        SizeChangedEventHandler sizeChangedEventHandler = null;

        /// <summary>
        /// Get the system menu of a window
        /// </summary>
        /// <param name="hWnd">window handle</param>
        /// <param name="bRevert">revert flag</param>
        /// <returns>menu handle</returns>
        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        /// <summary>
        /// Enable or disable a menu item
        /// </summary>
        /// <param name="hMenu">menu handle</param>
        /// <param name="uIDEnableItem">menu item</param>
        /// <param name="uEnable">enable flag</param>
        /// <returns>previous state</returns>
        [DllImport("User32.dll", EntryPoint = "EnableMenuItem")]
        public static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        /// <summary>
        /// constructor
        /// </summary>
        public ConfigNameSettingView()
        {
            this.InitializeComponent();

            // The main window must be a MainWindow; the menu bar and exit label it hides are not
            // shown again by this class.
            MainWindow win = Application.Current.MainWindow as MainWindow;
            //when we come into any Document profile interface
            //we hide the whole menubar and the label which on the right corner of the window.
            win.MainWinMenu.Visibility = Visibility.Collapsed;
            win.ExitDocListView.Visibility = Visibility.Collapsed;

            //set size of controls
            sizeChangedEventHandler = new SizeChangedEventHandler((p1, p2) =>
            {
                // The name-setting row takes the window height minus 140, or 140 when that would
                // be negative, then loses another 40. Example: a 700 px window gives 560 - 40 =
                // 520.
                double height = win.RenderSize.Height - 140;
                if (height < 0)
                {
                    height = 140;
                }

                var largescreenHeight = height - 40;

                layoutNameSettingRoot.Height = new GridLength(largescreenHeight);
                // The text boxes and icon list widen only when the window is wider than 615 px; a
                // 1015 px window gives them 400 px and moves the buttons to a left margin of 285.
                if ((win.RenderSize.Width - 615) > 0)
                {
                    //document Name
                    this.txtProfileName.Width = win.RenderSize.Width - 615;
                    //document description
                    this.txtProfileDescription.Width = win.RenderSize.Width - 615;
                    //document icon listview
                    this.ProfileIconIconList.Width = win.RenderSize.Width - 615;
                    //Button Area
                    this.btnStakpanel.Margin = new Thickness(win.RenderSize.Width - 730, 5, 0, 0);
                }
            });
            win.SizeChanged += this.sizeChangedEventHandler;
            // Runs once now so the layout fits the current window size before any resize.
            sizeChangedEventHandler(this, null);

            this.Unloaded += new RoutedEventHandler((p1, p2) =>
            {
                // The handler is removed on unload so the main window holds no reference to a
                // closed page.
                if (sizeChangedEventHandler != null)
                {
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            });

            //to open Enter Name, Description and Hotkey region by default. 
            bIsSetHotKey = true;
            // The page registers itself in the workspace here, and Leave_DocTypeNameSetting
            // removes it on unload.
            WorkSpaceInstance.Instance.setConfigNameSettingView(this);
        }

        /// <summary>
        /// This event raises when DocumentTypeSetting control loaded.
        /// </summary>
        /// <param name="sender">is DocTypeNameSetting's instance</param>
        /// <param name="ex">is RoutedEventArgs's instance</param>
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // DataContext is already set by the parent; assigning it back keeps it unchanged, and
            // the view must be linked before InitializeView runs.
            this.VM.view = this;
            this.DataContext = this.VM;
            this.VM.InitializeView();
            this.VM.ListIconData = this.VM.SearchForIconList();
            this.SetNameTextBlock();
            this.SetDescriptionTextBlock();

            //if current Configmode is Edit mode.
            if (VM.m_bIsJobSaved && VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
            {
                ////Disable DocumentName and Profile Priority controls.
                txtProfileName.IsEnabled = false;
                cmbProfilePriority.IsEnabled = false;
            }

            //get the documentHotkey.when add new DocumentType, bIsSettingHotkey=false. 
            if (this.VM.m_UsingdocumentProfileInfo.m_strHotKey.Equals(string.Empty)
                || this.VM.m_UsingdocumentProfileInfo.m_strHotKey.Equals(CommonFunc.INPUT_NOTHING))
            {
                this.VM.txtProfileHotkey = CommonFunc.INPUT_NOTHING;
            }
            else
            {
                this.VM.txtProfileHotkey = this.VM.m_UsingdocumentProfileInfo.m_strHotKey;
            }

            //Unregister the HotKey used in doctype when load doctype config screen.
            this.UnregisterMyHotkey();

            //when doctype is sample doc, if hotkey status, hotkey control is IsEnabled=false.
            if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, this.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName) != -1)
            {
                txtProfileHotkey.IsEnabled = false;
            }

            // The insertion point for batch-name tags starts at the end of the bound text, so a
            // menu tag added before any click is appended.
            if (this.BatchNameConfigTbx.Text.Length > 0)
            {
                this.VM.m_iBatchNameConfigIndex = this.BatchNameConfigTbx.Text.Length;
            }
            if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
            {
                this.cmbProfilePriority.IsDropDownOpen = true;
                this.cmbProfilePriority.IsDropDownOpen = false;
            }
            this.VM.CheckNewBatchNameLength(this.VM.BatchNameConfig);
            this.tbHotKeyWarning.Text = ShowHotKeyWarningInfo(CommonFunc.HotKeyCheck(VM.m_UsingdocumentProfileInfo.m_strHotKey, GlobalVariablesModel.settings));
            // Saving is enabled only when the edited profile differs from its read-only copy or
            // the modify flag is set.
            this.ToolButtonView.SaveButton.IsEnabled =
                Utilities.Instance.IsDocumentTypeModify(this.VM.m_ReadOnlydocumentProfile,
                this.VM.m_UsingdocumentProfileInfo, this.VM.m_bIsDocumentTypeModify);
        }

        /// <summary>
        /// This event raises when Hotkey TextBox or Ctrl/Alt checkbox lost Focus
        /// </summary>
        /// <param name="sender">ConfigNameSettingView's instance</param>
        /// <param name="e">e is RoutedEventArgs's instance</param>
        private void HotKeyLostFocus(object sender, RoutedEventArgs e)
        {
            this.SetHotkey();
        }

        /// <summary>
        /// This event raises when Hotkey TextBox KeyUp
        /// </summary>
        /// <param name="sender">ConfigNameSettingView's instance</param>
        /// <param name="e">e is RoutedEventArgs's instance</param>
        private void HotKeykeyUp(object sender, RoutedEventArgs e)
        {
            this.SetHotkey();
        }

        /// <summary>
        /// Set Hotkey
        /// </summary>
        private void SetHotkey()
        {
            // If the last key press left no complete key, leaving the box or releasing a key
            // resets the shown hotkey to "nothing" and clears the warning and the panel's hotkey.
            if (!bIsSetHotKey)
            {
                this.txtProfileHotkey.Text = Strings.SettingDialogHotKeyNothing;
                this.tbHotKeyWarning.Text = "";

                // set the toast's hotkey
                this.VM.DocumentTypePanelVM.DocumentHotkey = "";

                strHotKeyt = null;
            }
            else
            {
                if (Utilities.Instance.HotKeyToString(this.VM.m_UsingdocumentProfileInfo.m_strHotKey) != string.Empty)
                {
                    // The panel shows the hotkey in brackets, and an empty hotkey stays empty with
                    // no brackets.
                    this.VM.DocumentTypePanelVM.DocumentHotkey = Utilities.BracketString(Utilities.Instance.HotKeyToString(this.VM.m_UsingdocumentProfileInfo.m_strHotKey));
                }
                else
                {
                    this.VM.DocumentTypePanelVM.DocumentHotkey = Utilities.Instance.HotKeyToString(this.VM.m_UsingdocumentProfileInfo.m_strHotKey);
                }

                this.tbHotKeyWarning.Text = ShowHotKeyWarningInfo(CommonFunc.HotKeyCheck(VM.m_UsingdocumentProfileInfo.m_strHotKey, GlobalVariablesModel.settings));
            }
        }

        /// <summary>
        /// Show warning message
        /// </summary>
        /// <param name="iHotKey">hotkey status</param>
        /// <returns>text of warning message</returns>
        private string ShowHotKeyWarningInfo(int iHotKey)
        {
            string strRet = string.Empty;
            // 1 and 2 are the only HotKeyCheck results that show a warning; any other value clears
            // it.
            if (iHotKey == 1)
            {
                strRet = string.Format(Strings.HotKeyUpWarringSame,
                    Strings.MainWindowTitleLite);
            }
            else if (iHotKey == 2)
            {
                strRet = Strings.HotKeyUpWarringNoWith;
            }

            return strRet;
        }

        /// <summary>
        /// This event raises when a key is pressed in the Hotkey TextBox
        /// </summary>
        /// <param name="sender">param for collect the data</param>
        /// <param name="e">param for collect the envent</param>
        private void HotKeyKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                return;
            }

            this.CheckHotKey_KeyDown(e);
        }

        /// <summary>
        ///  check hotkey 
        /// </summary>
        /// <param name="e">KeyboardEventArgs</param>
        private void CheckHotKey_KeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Handled is set on every key so the pressed key is never typed into the hotkey box;
            // only the view model's txtProfileHotkey changes its text.
            e.Handled = true;

            //initialize temp Variant
            if (e.Key == Key.C)
            {
                strHotKeyt = string.Empty;
            }
            string strHotKeyTemp = string.Empty;

            //Get Ctrl key pressed status from keyboard 
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // A held modifier clears bIsSetHotKey; only a non-modifier key sets it back to
                // true, so a modifier pressed alone leaves the hotkey incomplete.
                bIsSetHotKey = false;
                strHotKeyTemp = strHotKeyTemp + "Ctrl + ";
            }

            //Get Shift key pressed status from keyboard 
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                bIsSetHotKey = false;
                strHotKeyTemp = strHotKeyTemp + "Shift + ";
            }

            //Get Alt key pressed status from keyboard 
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                bIsSetHotKey = false;
                strHotKeyTemp = strHotKeyTemp + "Alt + ";
            }

            // Modifiers, navigation and editing keys never become the main key. Delete,
            // ImeProcessed and System are excluded here so they reach the branches below.
            if (e.Key != Key.LeftShift
                    && e.Key != Key.LeftCtrl
                    && e.Key != Key.System
                    && e.Key != Key.LeftAlt
                    && e.Key != Key.RightAlt
                    && e.Key != Key.Escape
                    && e.Key != Key.Tab
                    && e.Key != Key.LWin
                    && e.Key != Key.RWin
                    && e.Key != Key.Back
                    && e.Key != Key.Return 
                    && e.Key != Key.Delete
                    && e.Key != Key.Pause
                    && e.Key != Key.LeftShift
                    && e.Key != Key.ImeProcessed 
                    && e.Key != Key.System  
                    && e.Key != Key.RightShift 
                    && e.Key != Key.RightCtrl)
            {
                bIsSetHotKey = true;

                ////the special key 
                if (e.Key == Key.OemAttn
                    || e.Key == Key.Capital
                    || e.Key == Key.KanaMode
                    || e.Key == Key.OemFinish)
                {
                    strHotKeyTemp = Key.Capital.ToString();
                }
                else
                {
                    strHotKeyTemp += e.Key.ToString();   
                }
            }
            else if (e.Key == Key.Delete)
            {
                // Delete clears the hotkey and shows INPUT_NOTHING in place of a key name.
                bIsSetHotKey = false;
                strHotKeyTemp = CommonFunc.INPUT_NOTHING;
            }
            else if (e.Key == Key.ImeProcessed)
            {
                bIsSetHotKey = true;
                ////the special key process for eager opration
                if (e.ImeProcessedKey == Key.OemCopy || e.ImeProcessedKey == Key.Capital)
                {
                    strHotKeyTemp = Key.Capital.ToString();
                }
                else
                {
                    strHotKeyTemp += e.ImeProcessedKey.ToString();
                }
            }
            else if (e.Key == Key.System)
            {
                if (e.SystemKey == Key.LeftAlt
                    || e.SystemKey == Key.RightAlt
                    || e.SystemKey == Key.RightShift
                    || e.SystemKey == Key.LeftShift
                    || e.SystemKey == Key.RWin
                    || e.SystemKey == Key.LWin
                    || e.SystemKey == Key.Escape
                    || e.SystemKey == Key.NumLock
                    || e.SystemKey == Key.Return 
                    || e.SystemKey == Key.Pause
                    || e.SystemKey == Key.Delete
                    || e.SystemKey == Key.Back)
                {
                    // Alt, Shift, Win and editing keys pressed under Alt leave the hotkey
                    // incomplete, and the text shows only the modifier prefix.
                    bIsSetHotKey = false;
                }
                else
                {
                    bIsSetHotKey = true;

                    if (e.SystemKey == Key.OemFinish || e.SystemKey == Key.Capital)
                    {
                        strHotKeyTemp = Key.Capital.ToString();
                    }
                    else
                    {
                        strHotKeyTemp += e.SystemKey.ToString();
                    }
                }
            }

            // strHotKeyt always holds the text built by the last key press; SetTextBoxShowHotKey
            // shows INPUT_NOTHING when that text is empty.
            strHotKeyt = strHotKeyTemp;

            this.SetTextBoxShowHotKey();
        }

        /// <summary>
        /// set set Textbox to show HotKey Keyboard
        /// </summary>
        private void SetTextBoxShowHotKey()
        {
            if (strHotKeyt.Equals(""))
            {
                (this.DataContext as ConfigNameSettingViewModel).txtProfileHotkey = CommonFunc.INPUT_NOTHING;
            }
            else
            {
                (this.DataContext as ConfigNameSettingViewModel).txtProfileHotkey = strHotKeyt;
            }
        }

        /// <summary>
        /// This event raises when the DocumentNameSetting loss focus
        /// </summary>
        /// <param name="sender">sender is DocTypeNameSetting's instance</param>
        /// <param name="e">e is RoutedEventArgs's instance</param>
        private void Leave_DocTypeNameSetting(object sender, RoutedEventArgs e)
        {
            // Icon memory is released on unload before the page is removed from the workspace.
            VM.ReleaseIconMemory();
            WorkSpaceInstance.Instance.DelConfigNameSettingView();
        }

        /// <summary>
        /// This event raises when ListView double click
        /// </summary>
        /// <param name="sender">sender is ConfigNameSettingView's instance</param>
        /// <param name="e">e is RoutedEventArgs's instance</param>
        /// <remarks>
        /// Icon Grid
        /// </remarks>
        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // if click the empty area of the ListView, return
            object oCurSelectItem = this.ProfileIconIconList.SelectedItem;
            // A double click on empty space leaves nothing selected and does nothing.
            if (oCurSelectItem == null)
            {
                return;
            }

            this.VM.SetIconListIndexItem();
        }

        /// <summary>
        /// This event occurs when DocumentName input region lost focus
        /// </summary>
        /// <param name="sender">DocumentTypeSetting Object</param>
        /// <param name="e">RoutedEventArgs Object</param>
        /// <remarks>
        /// Name Grid
        /// </remarks>
        private void NameTextBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            this.SetNameTextBlock();
        }

        /// <summary>
        /// This event occurs when DocumentName input region gotfoucus
        /// </summary>
        /// <param name="sender">DocumentTypeSetting Object</param>
        /// <param name="e">RoutedEventArgs Object</param>
        /// <remarks>
        /// Name Grid
        /// </remarks>
        private void NameTextBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            // Gray text marks the "enter name" placeholder, so focus clears it before typing.
            // Brushes.Gray is compared by reference, which only matches the brush set by
            // SetNameTextBlock.
            if (this.txtProfileName.Foreground == Brushes.Gray)
            {
                this.txtProfileName.Text = string.Empty;
            }

            //Set Forregroung black of DocumentName textbox
            this.txtProfileName.Foreground = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// set Name textbox
        /// </summary>
        private void SetNameTextBlock()
        {
            // The placeholder depends on the profile's stored name, not the box text, so text
            // typed but not yet stored still brings it back when the box loses focus.
            if (string.IsNullOrEmpty(this.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeName))
            {
                this.txtProfileName.Foreground = Brushes.Gray;
                this.txtProfileName.Text = Strings.ConfigNameLabEnterName;
            }
            else
            {
                this.txtProfileName.Foreground = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// This event occurs when Description input region lost focus
        /// </summary>
        /// <param name="sender">DocumentTypeSetting Object</param>
        /// <param name="e">RoutedEventArgs Object</param>
        /// <remarks>
        /// Discription Grid
        /// </remarks>
        private void DescriptionTextBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            this.SetDescriptionTextBlock();
        }

        /// <summary>
        /// This event occurs when Description input region has the gotfoucus
        /// </summary>
        /// <param name="sender">DocumentTypeSetting Object</param>
        /// <param name="e">RoutedEventArgs Object</param>
        /// <remarks>
        /// Discription Grid
        /// </remarks>
        private void DescriptionTextBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.txtProfileDescription.Foreground == Brushes.Gray)
            {
                this.txtProfileDescription.Text = string.Empty;
            }

            //Set Forregroung black of DocumentName textbox
            this.txtProfileDescription.Foreground = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// set Description textbox focus
        /// </summary>
        private void SetDescriptionTextBlock()
        {
            // As with the name, the placeholder follows the stored description.
            if (string.IsNullOrEmpty(this.VM.m_UsingdocumentProfileInfo.m_strDescComment))
            {
                this.txtProfileDescription.Foreground = Brushes.Gray;
                this.txtProfileDescription.Text = Strings.ConfigNameLabEnterDescription;
            }
            else
            {
                this.txtProfileDescription.Foreground = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// Icon Listbox SelectionChange process
        /// </summary>
        /// <param name="sender">sender is ConfigNameSettingView's instance</param>
        /// <param name="e">e is RoutedEventArgs's instance</param>
        /// <remarks>
        /// Icon Grid
        /// </remarks>
        private void ListIcon_SelectionChange(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ListBox comboBox = sender as ListBox;
                if (comboBox != null)
                {
                    ConfigNameSettingViewModel.IconData selectedBean = comboBox.SelectedItem as ConfigNameSettingViewModel.IconData;
                    if (selectedBean != null)
                    {
                        this.VM.m_strSelectIconFileName = selectedBean.strImageFileName;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ComboBox_SelectionChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// UnregisterHotKey
        /// </summary>
        private void UnregisterMyHotkey()
        {
            try
            {
                // release the doctype scanhotkey id
                Utilities.Instance.UnregisterScanHotKey();

                if (!(GlobalVariablesModel.settings == null)
                    && !(GlobalVariablesModel.settings.DocumentProfileList == null)
                    && !(GlobalVariablesModel.settings.DocumentProfileList.Count <= 0))
                {
                    for (int i = 0; i < GlobalVariablesModel.settings.DocumentProfileList.Count; i++)
                    {
                        // Simple App doc the hotkey display PLUS
                        if (Utilities.IsScanTerminal()
                            && GlobalVariablesModel.settings.DocumentProfileList[i].m_ProfileType == DocumentTypeBean.PROFILE_TYPE.PUBLIC)
                        {
                            continue;
                        }

                        // re-register the hot key of every other document
                        if (!string.IsNullOrEmpty(GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey)
                            && GlobalVariablesModel.settings.DocumentProfileList[i].m_strDocumentXmlFileName != this.VM.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName)
                        {
                            // Hotkey ids are 101 plus the profile's list index, so profile 0 uses
                            // id 101 and profile 3 uses id 104. The profile being edited is
                            // skipped so its own shortcut stays free while a new one is entered
                            // here.
                            Utilities.Instance.SetStringToHotKey((101 + i), GlobalVariablesModel.settings.DocumentProfileList[i].m_strHotKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UnregisterMyHotkey.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// BatchName config Area
        /// </summary>
        /// <param name="sender">param for collect the data</param>
        /// <param name="e">param for collect the envent</param>
        private void Button_MouseRightButtonDownUp(object sender, MouseButtonEventArgs e)
        {
            // Marking both right-button down and up as handled stops WPF from opening the context
            // menu on a right click, so the tag menu appears only through btnMenu_Click with its
            // placement set.
            e.Handled = true;
        }

        /// <summary>
        /// BatchName config Area
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void MItem_click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = e.OriginalSource as MenuItem;
            ContextMenu ctms = mi.Parent as ContextMenu;
            if (ctms == null)
            {
                MenuItem monp = mi.Parent as MenuItem;
                ctms = monp.Parent as ContextMenu;
            }
            // The menu header text such as "<yyyyMMdd>" is passed as the tag; items under Date
            // reach here through their parent item.
            this.VM.SetNewBatchName(mi.Header.ToString());
        }

        /// <summary>
        /// menu button
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;

            // open the Batch Name menu below its button.
            if (btn.Name.Equals(this.BatchNameConfigButton.Name))
            {
                BatchNameConfigContextMenu.PlacementTarget = this.BatchNameConfigButton;
                BatchNameConfigContextMenu.Placement = PlacementMode.Bottom;
                BatchNameConfigContextMenu.IsOpen = true;
            }
        }
        #region batch name config area
        /// <summary>
        /// Event LostFocus and SelectionChanged 
        /// </summary>  
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.SetTextboxSelectionStart();
        }

        /// <summary>
        /// Event LostFocus and SelectionChanged 
        /// </summary>  
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void TextBox_LeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.SetTextboxSelectionStart();
        }

        /// <summary>
        /// Set selection start of BetchName textbox
        /// </summary>
        private void SetTextboxSelectionStart()
        {
            // The caret position is saved so the next menu tag is inserted there.
            if (this.BatchNameConfigTbx.SelectionStart > -1)
            {
                VM.m_iBatchNameConfigIndex = this.BatchNameConfigTbx.SelectionStart;
            }
        }

        /// <summary>
        /// Short key of Counter textbox for selection
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void TextBox_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            if (sender != null)
            {
                TextBox tb = sender as TextBox;
                int iCursorIndex = tb.SelectionStart;
                string strComment = tb.Text;
                try
                {
                    char[] cc = strComment.ToCharArray();
                    int iBack = -1;
                    int iAhead = -1;
                    // A caret at 0 or at the end of the text selects no tag; the bounds also keep
                    // both scans inside the char array.
                    if (iCursorIndex > 0 && iCursorIndex < strComment.Length)
                    {
                        for (int ahead = iCursorIndex; ahead < strComment.Length; ahead++)
                        {
                            if (cc[ahead] == '>')
                            {
                                iAhead = ahead;
                                break;
                            }
                        }
                        // The backward scan starts one character past the caret so a double-click
                        // landing just before '<' still finds that bracket. Example: in "ab<dd>"
                        // with the caret at 2, the scan starts at 3, steps back and finds '<' at
                        // 2, while the forward scan finds '>' at 5, so Select(2, 4) selects
                        // "<dd>".
                        for (int back = Math.Min(iCursorIndex + 1, strComment.Length - 1); back >= 0; back--)
                        {
                            if (cc[back] == '<')
                            {
                                iBack = back;
                                break;
                            }
                        }
                        // The tag is selected only when both brackets are found and '>' lies after
                        // '<'; otherwise WPF's default word selection stays.
                        if (iAhead > -1 && iBack > -1 && iAhead - iBack > 0)
                        {
                            tb.Select(iBack, iAhead - iBack + 1);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("TextBox_MouseDoubleClick.ErrorCode:{0}", ex.Message));
                }
            }
        }
        #endregion
    }
}
