/*
 * Code-behind for the update settings page. It resizes its settings area and line with the main
 * window, and picks title and info panels by product type. Two handlers share oldNum and
 * isNeedRestoreText to keep numeric boxes valid. TextBoxNumber_Error picks a corrected value when
 * IntValidationRule flags a bad number, and the next TextChanged queues writing it back. Otherwise
 * TextChanged records each parseable text. On load it links the view model, starts the automatic
 * update check and sets focus and the Save button.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// SettingsUpdateView.xaml ã¸ã®ç¸äºä½ç¨ãã¸ã㯠
    /// </summary>
    public partial class SettingsUpdateView : UserControl
    {
        /// <summary> Updateç»é¢ã»ã¥ã¼ UIã®ã¨ãªã¢é«ãã®å¤ </summary>
        private const int UPDATERENDERSIZEHEIGHT = 154;
        /// <summary> Updateç»é¢ã»ã¥ã¼ UIã®ã¨ãªã¢å¹ã®å¤ </summary>
        private const int UPDATERENDERSIZEWIDTH = 670;
        /// <summary> Updateç»é¢ã»ã¥ã¼ ã©ã¤ã³å¹å </summary>
        private const int UPDATERENDUPDATESETTINGSWIDTH = 194;
        /// <summary>
        /// Holds the last parseable text, or the value to restore; it starts at "1".
        /// </summary>
        private string oldNum = "1";
        public SettingsUpdateViewModel VM
        {
            get { return DataContext as SettingsUpdateViewModel; }
        }
        private SizeChangedEventHandler sizeChangedEventHandler;
        /// <summary>
        /// Set by TextBoxNumber_Error and cleared by the next NumberTextBox_TextChanged, which then
        /// restores oldNum.
        /// </summary>
        private bool isNeedRestoreText;

        /// <summary>
        /// ã³ã³ã¹ãã©ã¯ã¿
        /// </summary>
        public SettingsUpdateView()
        {
            InitializeComponent();
            MainWindow win = System.Windows.Application.Current.MainWindow as MainWindow;
            sizeChangedEventHandler = (param0, param1) =>
            {
                //è¨­å®ç»é¢éƒé«ãã¯ãã¤ã³ãã¦ã»ã¥ã¼ã®éãé«ãã¯154å¼ã
                var layoutSettingHeight = win.RenderSize.Height - UPDATERENDERSIZEHEIGHT;

                //ãã¤ã³ãã¦ã»ã¥ã¼éãé«ãã¯154ããå°ãªãå ´åã¯ãåºå®é«ãã¯154
                if (layoutSettingHeight < 0)
                {
                    layoutSettingHeight = UPDATERENDERSIZEHEIGHT;
                }

                //ãã¤ã³ãã¦ã»ã¥ã¼é«ãã«åããã¦é«ãã¯å¤æ´
                layoutSettingRoot.Height = new System.Windows.GridLength(layoutSettingHeight);
                //ãã¤ã³ãã¦ã»ã¥ã¼å¹ã«åããã¦ã©ã¤ã³ã®é·ãã¯å¤æ´
                UpdateSettingsLine.Width = win.RenderSize.Width - UPDATERENDUPDATESETTINGSWIDTH;
            };
            win.SizeChanged += sizeChangedEventHandler;
            sizeChangedEventHandler(this, null);
            this.Unloaded += (param0, param1) =>
            {
                if (sizeChangedEventHandler != null)
                {
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            };

            // Exactly one panel of each title/info pair is visible: the FcpaBasic ones for that
            // product type, and the standard ones for every other type.
            if (Utilities.GetPSCProudctType() == PSCLicense.PSCProductType.FcpaBasic)
            {
                this.UpdateSettingTitle.Visibility = Visibility.Collapsed;
                this.FcpaBasicUpdateSettingTitle.Visibility = Visibility.Visible;

                this.UpdateSettingInfo.Visibility = Visibility.Collapsed;
                this.FcpaBasicUpdateSettingInfo.Visibility = Visibility.Visible;
            }
            else
            {
                this.UpdateSettingTitle.Visibility = Visibility.Visible;
                this.FcpaBasicUpdateSettingTitle.Visibility = Visibility.Collapsed;

                this.UpdateSettingInfo.Visibility = Visibility.Visible;
                this.FcpaBasicUpdateSettingInfo.Visibility = Visibility.Collapsed;
            }
        }
        private void TextBoxNumber_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Acts only when IntValidationRule has flagged a wrong number; the flag is reset at
            // the end, so each flagged error is handled once.
            if (IntValidationRule.IsNumberValidWrong)
            {
                System.Windows.Controls.TextBox txtBox = sender as System.Windows.Controls.TextBox;
                // ErrorContent is treated as the entered text; empty or "0" restores "1".
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "1";
                }
                else
                {
                    long tmpInt = 0;
                    //å¤ãæ»ã£ã¦ãééãã®æ°å­ã®å ´åã
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out tmpInt) || (e.Error.ErrorContent.ToString()).StartsWith("0"))
                    {
                        //æå¾ã«è¨ªãæ£ããæ°å­
                        if (long.TryParse(txtBox.Text.ToString(), out tmpInt))
                        {
                            isNeedRestoreText = true;
                            oldNum = txtBox.Text;
                        }

                    }
                    else if (tmpInt < 1)
                    {
                        // e.g. "-3" restores "1".
                        isNeedRestoreText = true;
                        oldNum = "1";
                    }
                    else if (txtBox.Name.Equals("nud_dcStartValue") || txtBox.Name.Equals("nud_pcStartValue"))
                    {
                        // The two start-value boxes are capped at 12, so "15" restores "12";
                        // values 1 to 12 queue nothing.
                        if (tmpInt > 12)
                        {
                            isNeedRestoreText = true;
                            oldNum = "12";
                        }
                    }
                    else if (tmpInt > 12)
                    {
                        // Any other box gets the same cap of 12.
                        isNeedRestoreText = true;
                        oldNum = "12";
                    }
                }
                IntValidationRule.IsNumberValidWrong = false;
            }
        }
        private void NumberTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            long tempLongValue = 0;
            if (isNeedRestoreText)
            {
                // The write is queued at ApplicationIdle so it runs after the current text change
                // has finished. The lambda reads oldNum when it runs, not when it is queued.
                isNeedRestoreText = false;
                // ããã¹ãä¸åå¾ã«äºå®ãã¦ããã³ã¡ã³ãã·ãã¥ã¬ã¼ãã§æ¢å­æåã®æå¾ã« "hogehoge" ãè¿½å ãã¦ããªãã¯ãã¦ã¿ãã¨åé¡ããããnew Action()ã«ãã¦ä¸é£ã®åä½ã«ã§ãããresizeã§ç·¨éä¸æ­»å¯¾ç­ã
                // ãã®ä¸é£ã®åä½ã§ç·¨éãæ§æããã»ã¼ä¸åï¼ä½è§å½¢ï¼ã«ãªãã¾ã§å¤§ããããã¨ç·¨éãæ¢ã¾ã
                // ã¦ã£ã³ãã¦ãµã¤ãºã®å¤æ´ãèµ·ããªãå ´åãéããã¹ãã¼ã¿ã¹ãã¼ã®ãµã¤ãºã®å¤æ´ãèµ·ããã¨ç·¨éåæ­¢ 
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    textBox.Text = oldNum;
                }));

                // Returning skips the parse below, so the rejected text never replaces oldNum.
                return;
            }
            // Empty text or text such as "12a" fails to parse and is reverted to the last accepted
            // value.
            if (!(long.TryParse(textBox.Text, out tempLongValue)))
            {
                // ããã¹ãä¸åå¾ã«äºå®ãã¦ããã³ã¡ã³ãã·ãã¥ã¬ã¼ãã§æ¢å­æåã®æå¾ã« "hogehoge" ãè¿½å ãã¦ããªãã¯ãã¦ã¿ãã¨åé¡ããããnew Action()ã«ãã¦ä¸é£ã®åä½ã«ã§ãããresizeã§ç·¨éä¸æ­»å¯¾ç­ã
                // ãã®ä¸é£ã®åä½ã§ç·¨éãæ§æããã»ã¼ä¸åï¼ä½è§å½¢ï¼ã«ãªãã¾ã§å¤§ããããã¨ç·¨éãæ¢ã¾ã
                // ã¦ã£ã³ãã¦ãµã¤ãºã®å¤æ´ãèµ·ããªãå ´åãéããã¹ãã¼ã¿ã¹ãã¼ã®ãµã¤ãºã®å¤æ´ãèµ·ããã¨ç·¨éåæ­¢ 
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    textBox.Text = oldNum;
                }));
            }
            else
            {
                // Any parseable text is recorded here, including "0" or "99"; range limits come
                // only from the error handler.
                oldNum = textBox.Text;
            }
        }
        private void WindowLoad(object sender, RoutedEventArgs ex)
        {
            // Gives the view model a reference back to this page.
            VM.view = this;
            this.DataContext = VM;
            // Runs the view model's automatic update check each time the page loads.
            this.VM.AutoCheckForUpdate();
            this.WizardPanelView.UpdateButton.Focus();
            // VM is null if DataContext is not a SettingsUpdateViewModel, and every VM use above
            // then fails.
            this.ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(this.VM.m_bIsSaveButtonIsEnable);
        }

    }
}
