/*
 * Code-behind for the FTP settings panel: it builds a view model from the given Ftp bean, makes it
 * the DataContext and links it back to this view. It also keeps its number boxes holding whole
 * numbers. The validation Error handler and the TextChanged handler share isNeedRestoreText and
 * oldNum: the error handler picks a value to restore, and the next text change queues that value
 * back into the box. On load it sets the login option from the anonymous flag and tells the parent
 * destination view which sub view is shown.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.View
{
    public partial class ConfigFtpSettingView
    {
        private bool isNeedRestoreText;
        private String oldNum = "1";
        /// <summary>
        /// Last text of each box that parsed as a long, keyed by the TextBox instance; a box with
        /// no entry falls back to "1".
        /// </summary>
        private System.Collections.Generic.Dictionary<TextBox, string> lastNums = new System.Collections.Generic.Dictionary<TextBox, string>();

        public ConfigFtpSettingView(Proc.Interface.Bean.Ftp ftpSettings)
        {
            InitializeComponent();
            this.DataContext = new ViewModel.ConfigFtpSettingViewModel(ftpSettings);
            VM.view = this;
        }

        public ViewModel.ConfigFtpSettingViewModel VM
        {
            get { return DataContext as ViewModel.ConfigFtpSettingViewModel; }
        }

        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox text = sender as TextBox;
            long i = 0;
            // The flag is used once. The write is queued with BeginInvoke at Input priority
            // instead of being set inside this TextChanged, so the current change finishes first;
            // the queued write raises TextChanged again and, with the flag cleared, takes the
            // parse path.
            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    text.Text = oldNum;

                }));
                return;
            }

            // Empty text and text such as "12a" fail TryParse and revert to the box's last good
            // value. "-3" parses as a long, so negatives pass here.
            if (!long.TryParse(text.Text, out i))
            {
                oldNum = lastNums.ContainsKey(text) ? lastNums[text] : "1";
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    text.Text = oldNum;

                }));
                return;
            }

            oldNum = text.Text;
            lastNums[text] = text.Text;
        }

        private void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
        {
            // IsNumberValidWrong is a static flag on IntValidationRule and is cleared below, so
            // each failed validation is handled once. Empty or "0" error content restores "1";
            // otherwise the box's current text is kept for restoring, if it parses as a long.
            if (IntValidationRule.IsNumberValidWrong)
            {
                TextBox text = sender as TextBox;

                if (String.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "1";
                }
                else
                {
                    long i = 0;
                    if (long.TryParse(text.Text.ToString(), out i))
                    {
                        isNeedRestoreText = true;
                        oldNum = text.Text;
                    }
                }

                IntValidationRule.IsNumberValidWrong = false;
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // The view model holds only the anonymous flag, so the user login button is set here.
            UserLogin.IsChecked = !VM.DoFtpAnonymous;
            // Null when this panel is not inside a ConfigDestinatoinSettingView, so SubViewNum is
            // only set when a parent is found.
            VM.confView = Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);

            if (VM.confView != null)
            {
                VM.confView.VM.SubViewNum = (int)DestinationSettingNum.FtpSetting;
            }
        }

        /// <summary>
        /// Hands the typed password to the view model, whose OkCommand puts it into the profile.
        /// </summary>
        private void FtpPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            VM.Password = FtpPasswordBox.Password;
        }
    }
}
