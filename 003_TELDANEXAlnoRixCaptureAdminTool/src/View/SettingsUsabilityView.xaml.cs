/*
 * Code-behind for a usability settings panel. It sizes the panel to the main window and keeps it
 * in step as that window resizes. On load it copies the click mode and the stop-scan hotkey from
 * Utilities.m_PSCSettings into the view model. It turns raw key presses in the hotkey box into
 * text such as "Ctrl + Shift + F5" and writes that text to HotkeyDialogSetScanStop.
 * bIsSetStopHotKey links the key handlers: a press marks whether a full key was captured, and
 * key-up or focus loss resets the box when none was.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows.Controls.Primitives;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// SettingsUsabilityView.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingsUsabilityView : UserControl
    {
        #region Field
        /// <summary>
        /// Pixel offsets subtracted from the main window's render size when the panel is sized in
        /// the constructor.
        /// </summary>
        private const int USABILITYRENDERSIZEHEIGHT = 154;
        private const int USABILITYRENDERSIZEWIDTH = 670;
        private const int USABILITYLINEWIDTH = 194;
        private const int USABILITYEVENTWIDTH = 394;
        /// <summary>
        /// Kept as a field so the Unloaded handler can detach the same delegate that was attached.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler = null;
       /// <summary>
        /// Ham xac dinh bam phim da setting bam phim thiet lap bam phim dung quet
        /// </summary>
        private bool bIsSetStopHotKey = false;
        #endregion
        #region Properties
        /// <summary>
        /// The View Model Lite.
        /// </summary>
        public SettingsUsabilityViewModel VM
        {
            get
            {
                // Null until a SettingsUsabilityViewModel is set as DataContext, so members that
                // read VM need that to happen first.
                return this.DataContext as SettingsUsabilityViewModel;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public SettingsUsabilityView()
        {
            InitializeComponent();
            var mainWindow = (Application.Current.MainWindow as MainWindow);
            // The handler ignores its arguments and reads the main window's RenderSize. With a
            // 900x600 window the root row gets 446 and both lines get 706. The event list gets
            // 506.
            sizeChangedEventHandler = new SizeChangedEventHandler((x, y) =>
            {
                var height = mainWindow.RenderSize.Height - USABILITYRENDERSIZEHEIGHT;
                var width = mainWindow.RenderSize.Width;
                // A window shorter than the offset would give a negative GridLength. Instead the
                // row falls back to 154: a 100-high window gives -54, so the row becomes 154.
                if (height < 0)
                {
                    height = USABILITYRENDERSIZEHEIGHT;
                }
                
                double iheight;
                iheight = height;
                layoutSettingRoot.Height = new GridLength(iheight);
                this.DisplayLine.Width = mainWindow.RenderSize.Width - USABILITYLINEWIDTH;
                this.KeyBoardLine.Width = mainWindow.RenderSize.Width - USABILITYLINEWIDTH;
                this.EventViewListbox.Width = mainWindow.RenderSize.Width - USABILITYEVENTWIDTH;
                
            });
            mainWindow.SizeChanged += sizeChangedEventHandler;
            // Runs the handler once so the panel is sized before the first resize event. Passing
            // null is fine because the lambda never reads its arguments.
            sizeChangedEventHandler(this, null);

            // The main window's event holds a reference to this view. Detaching on unload stops an
            // unloaded panel from being resized and kept alive.
            this.Unloaded += (x, y) =>
            {
                if (sizeChangedEventHandler != null)
                {
                    mainWindow.SizeChanged -= sizeChangedEventHandler;
                }
            };
        }
        #endregion
        
        #region Define information on the unit window
        private string strHotStopKeyt = string.Empty;

        /// <summary>
        /// Event occurred on load the screen.
        /// </summary>
        /// <param name="sender">Control sent the event.</param>
        /// <param name="ex">Information of the event</param>
        private void WindowLoad(object sender, RoutedEventArgs ex)
        {
            // Condition(1) : "DataContext"
            VM.view = this;
            this.DataContext = VM;

            // Save button
            ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(VM.m_bIsSaveButtonIsEnable);

            ((SettingsUsabilityViewModel)this.DataContext).view = this;

            // The saved flag picks one of the two options: single click when true, double click
            // otherwise.
            if (Utilities.m_PSCSettings.m_bIsSingleClick)
            {
                VM.IsCheckSingle = true;
            }
            else
            {
                VM.IsCheckDouble = true;
            }


            // An empty setting and CommonFunc.INPUT_NOTHING both mean no stop key. The flag stays
            // false, so a later key-up or focus loss resets the box.
            if (Utilities.m_PSCSettings.m_strHotKeyStopScan.Equals(string.Empty)
                || Utilities.m_PSCSettings.m_strHotKeyStopScan.Equals(CommonFunc.INPUT_NOTHING))
            {
                // nothing
                bIsSetStopHotKey = false;
                VM.HotkeyDialogSetScanStop = CommonFunc.INPUT_NOTHING;
            }
            else
            {
                bIsSetStopHotKey = true;
                VM.HotkeyDialogSetScanStop = Utilities.m_PSCSettings.m_strHotKeyStopScan;
            }
            // Moves focus to the wizard's usability button, so the hotkey box does not start
            // focused.
            WizardPanelView.UsabilityButton.Focus();


            // Shows the warning for the saved stop key on first display. An empty string means
            // there is nothing to warn about.
            tbHotKeyWarning.Text = ShowHotKeyWarningInfo(CommonFunc.HotKeyCheck(Utilities.m_PSCSettings.m_strHotKeyStopScan,Utilities.m_PSCSettings));
       
        }


        /// <summary>
        /// Check HotKey lostfocus
        /// </summary>
        /// <param name="sender">Control sent the event.</param>
        /// <param name="e">Information of the event</param>
        private void HotKeyLostFocus(object sender, RoutedEventArgs e)
        {
            // When the last press captured only modifiers or a reserved key, leaving the box puts
            // back the "nothing" text and clears the warning.
            if (bIsSetStopHotKey == false)
            {
                ((SettingsUsabilityViewModel)this.DataContext).HotkeyDialogSetScanStop = CommonFunc.INPUT_NOTHING;
                tbHotKeyWarning.Text = "";
                strHotStopKeyt = null;
            }
        }

        private void HotKeykeyUp(object sender, RoutedEventArgs e)
        {
            // The same reset runs on key release. Pressing and releasing Ctrl alone shows "Ctrl +
            // " and then clears it.
            if (bIsSetStopHotKey == false)
            {
                ((SettingsUsabilityViewModel)this.DataContext).HotkeyDialogSetScanStop = CommonFunc.INPUT_NOTHING;
                tbHotKeyWarning.Text = "";
                strHotStopKeyt = null;
            }
        }

        /// <summary>
        /// Check HotKey keydow
        /// </summary>
        /// <param name="sender">Control sent the event.</param>
        /// <param name="e">Information of the event</param>
        private void HotKeyKeyDown(object sender, KeyEventArgs e)
        {
            // 「［タブレット版］ホットキーとバッチセパレータシートでForge画面入力が出来ない」対応する。
            // コントロールにTab入力可能。退出場合
            if (e.Key == Key.Tab)
            {
                // Tab is returned early and not marked handled, so it still moves focus out of the
                // box.
                return;
            }
            CheckHotKey_KeyDown(e);
        }

        /// <summary>
        /// Check input hotkey exist: find hotkey data;check hotkey valid;find mini key;
        /// </summary>
        /// <param name="e">Information of the event</param>
        private void CheckHotKey_KeyDown(KeyEventArgs e)
        {
            // Marking the event handled stops the TextBox from inserting the typed character; the
            // box only shows the built text.
            e.Handled = true;
            if (e.Key == Key.C)
            {
                strHotStopKeyt = string.Empty;
            }
            string KeyText = string.Empty;
            // Each held modifier adds its prefix in the fixed order Ctrl, Shift, Alt. It also
            // marks the key as incomplete until a non-modifier key sets the flag again.
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                bIsSetStopHotKey = false;
                KeyText = KeyText + "Ctrl + ";
            }
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                bIsSetStopHotKey = false;
                KeyText = KeyText + "Shift + ";
            }
            if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                bIsSetStopHotKey = false;
                KeyText = KeyText + "Alt + ";
            }
            // Modifier, navigation and editing keys listed here add no key name. The text stays a
            // bare prefix such as "Ctrl + ", with the flag false.
            switch (e.Key)
            {
                case Key.LeftShift:
                case Key.LeftCtrl:
                case Key.System:
                case Key.LeftAlt:
                case Key.RightAlt:
                case Key.Escape:
                case Key.Tab:
                case Key.LWin:
                case Key.RWin:
                case Key.Back:
                case Key.Return:
                case Key.Delete:
                case Key.Pause:
                case Key.ImeProcessed:
                case Key.RightShift:
                case Key.RightCtrl:
                    break;
                default:
                    {
                        // Any other key completes the combination. For example, Ctrl+Shift+F5
                        // becomes "Ctrl + Shift + F5".
                        bIsSetStopHotKey = true;
                        // These keys all become "Capital" and replace the whole text, so any
                        // modifier prefix is dropped.
                        if (e.Key == Key.OemAttn || e.Key == Key.Capital || e.Key == Key.KanaMode || e.Key == Key.OemFinish)
                        {
                            KeyText = Key.Capital.ToString();
                        }
                        else
                        {
                            KeyText += e.Key.ToString();
                        }
                    }
                    break;
            }
            // Delete overrides everything before it and sets the box to the "nothing" text, which
            // removes the hotkey.
            if (e.Key == Key.Delete)
            {
                bIsSetStopHotKey = false;
                KeyText = CommonFunc.INPUT_NOTHING;
            }
            // While an IME is active the pressed key arrives as ImeProcessed, and the actual key
            // is in ImeProcessedKey.
            if (e.Key == Key.ImeProcessed)
            {
                bIsSetStopHotKey = true;
                if (e.ImeProcessedKey == Key.OemCopy || e.ImeProcessedKey == Key.Capital)
                {
                    KeyText = Key.Capital.ToString();
                }
                else
                {
                    KeyText += e.ImeProcessedKey.ToString();
                }
            }
            // Alt combinations arrive as Key.System, with the actual key in SystemKey. Alt+F gives
            // "Alt + " plus "F", which is "Alt + F".
            if (e.Key == Key.System)
            {
                switch (e.SystemKey)
                {
                    case Key.LeftAlt:
                    case Key.RightAlt:
                    case Key.RightShift:
                    case Key.LeftShift:
                    case Key.RWin:
                    case Key.LWin:
                    case Key.Escape:
                    case Key.NumLock:
                    case Key.Return:
                    case Key.Pause:
                    case Key.Delete:
                    case Key.Back:
                        {
                            // Pressing these keys with Alt does not count as a complete hotkey, so
                            // key-up will reset the box.
                            bIsSetStopHotKey = false;
                        }
                        break;
                    default:
                        {
                            bIsSetStopHotKey = true;
                            if (e.SystemKey == Key.OemFinish || e.SystemKey == Key.Capital)
                            {
                                KeyText = Key.Capital.ToString();
                            }
                            else
                            {
                                KeyText += e.SystemKey.ToString();
                            }
                        }
                        break;
                }
            }
            // Stores the built text and pushes it to the view model along with a fresh warning.
            strHotStopKeyt = KeyText;
            SetTextBoxShowHotKey();
        }

        /// <summary>
        /// Check HotKey to warnning
        /// </summary>
        /// <param name="iHotKey"></param>
        /// <returns></returns>
        private string ShowHotKeyWarningInfo(int iHotKey)
        {
            var strWarning = string.Empty;
            // Maps the code from CommonFunc.HotKeyCheck to a message. Code 1 uses a message filled
            // with the main window title and code 2 a fixed one. Any other code gives an empty
            // string, which clears the warning.
            switch (iHotKey)
            {
                case 1:
                    {
                        strWarning = string.Format(Strings.HotKeyUpWarringSame, Strings.MainWindowTitleLite);
                    }
                    break;
                case 2:
                    {
                        strWarning = Strings.HotKeyUpWarringNoWith;
                    }
                    break;
            }
            return strWarning;
        }

        /// <summary>
        /// Check HotKey to warnning
        /// </summary>
        private void SetTextBoxShowHotKey()
        {
            ((SettingsUsabilityViewModel)this.DataContext).HotkeyDialogSetScanStop = strHotStopKeyt;
            // The warning is computed from the saved setting in Utilities.m_PSCSettings, not from
            // the text just typed.
            tbHotKeyWarning.Text = ShowHotKeyWarningInfo(CommonFunc.HotKeyCheck(Utilities.m_PSCSettings.m_strHotKeyStopScan, Utilities.m_PSCSettings));
        }

        /// <summary>
        /// Clear listview item selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventView_SelectChange(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection as soon as it changes keeps the event list from showing a
            // selected item.
            EventViewListbox.SelectedIndex = -1;
        }

        #endregion
     
    }
}
