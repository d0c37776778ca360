/*
 * Lets the user edit batch counter numbers and puts a number back whenever an edit is rejected.
 * TextBoxNumber_Error runs on a binding validation error, picks the replacement text into oldNum
 * and sets the restore flag. The next NumberTextBox_TextChanged consumes the flag and posts the
 * restore through the Dispatcher; it also rolls back text that does not parse as long. On load, a
 * parent ConfigNameSettingView, if found, gets SubViewNum 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigBatchCounterView.xaml
    /// </summary>
    public partial class ConfigBatchCounterView : UserControl
    {
        // Whether need to restore text
        private Boolean isNeedRestoreText = false;

        // old num
        private string oldNum = "1";
        /// <summary>
        /// Last text that parsed as long, kept per text box; a box with no entry yet falls back to
        /// "1".
        /// </summary>
        private System.Collections.Generic.Dictionary<TextBox, string> lastNums = new System.Collections.Generic.Dictionary<TextBox, string>();

        /// <summary>
        /// Constractor
        /// </summary>
        public ConfigBatchCounterView(BatchNameSchema batchNameSchema)
        {
            InitializeComponent();
            this.DataContext = new ConfigBatchCounterViewModel(batchNameSchema);

            // Must follow the DataContext assignment, because VM reads DataContext and would be
            // null before it.
            VM.view = this;
        }

        /// <summary>
        /// Get the ViewModel
        /// </summary>
        public ConfigBatchCounterViewModel VM
        {
            get { return this.DataContext as ConfigBatchCounterViewModel; }
        }

        /// <summary>
        /// NumberTextBox_TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // Restore the text requested by the validation error
            if (isNeedRestoreText)
            {
                // Cleared before posting, so the TextChanged raised by the restore itself takes
                // the normal parse path and is recorded in lastNums.
                isNeedRestoreText = false;
                // Delegate need the method does not has arguments and return
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    // The lambda reads the oldNum field when it runs, not when it is posted, so a
                    // later change to oldNum wins.
                    textBox.Text = oldNum;
                }));
                return;
            }
            long num = 0;
            // For example "12a" or empty text fails here, and the box goes back to its last parsed
            // value or "1".
            if (!long.TryParse(textBox.Text, out num))
            {
                oldNum = lastNums.ContainsKey(textBox) ? lastNums[textBox] : "1";
                // Delegate need the method does not has arguments and return
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    textBox.Text = oldNum;
                }));
                return;
            }
            // oldNum is shared by all boxes; only lastNums keeps a value per box.
            oldNum = textBox.Text;           
            lastNums[textBox] = textBox.Text;
        }

        /// <summary>
        /// TextBoxNumber_Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
        {
            // Acts only when IntValidationRule has flagged the input; the reset at the end handles
            // each flagged error once.
            if (IntValidationRule.IsNumberValidWrong)
            {
                TextBox textBox = sender as TextBox;
                // Empty or "0" error content is restored to the minimum "1".
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "1";
                }
                else
                {
                    long num = 0;
                    // Unparseable or leading-zero content such as "007" restores the box's current
                    // text, and only when that text parses.
                    if (!long.TryParse(e.Error.ErrorContent.ToString().Trim(), out num)
                        || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        if (long.TryParse(textBox.Text.ToString().Trim(), out num))
                        {
                            //Restore the old input value
                            isNeedRestoreText = true;
                            oldNum = textBox.Text;
                        }
                        
                    }
                    else if (num < 1)
                    {
                        // Min Value
                        isNeedRestoreText = true;
                        // A negative value such as "-3" becomes "1".
                        oldNum = "1";
                    }
                    else if (textBox.Name.Equals("nud_dcStartValue")
                        || textBox.Name.Equals("nud_pcStartValue"))
                    {
                        // Start Value Max Value
                        if (num > 2000000000L)
                        {
                            isNeedRestoreText = true;
                            // Start values are capped, so "2500000000" becomes "2000000000".
                            oldNum = "2000000000";
                        }                        
                    }
                    else
                    {
                        // Digit Max Value
                        if (num > 10L)
                        {
                            //Restore the old input value
                            isNeedRestoreText = true;
                            // Every other box is capped at 10, so "12" becomes "10".
                            oldNum = "10";
                        }
                    }

                }

                IntValidationRule.IsNumberValidWrong = false;
            }
        }

        /// <summary>
        /// ConfigBatchCounterView Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // Null when no ConfigNameSettingView is found among the ancestors; SubViewNum is then
            // left as is.
            VM.confView = Utilities.SearchParentItem<ConfigNameSettingView>(this);
            if (VM.confView != null)
            {
                VM.confView.VM.SubViewNum = 1;
            }
        }
    }
}
