/*
 * Code-behind for a user control backed by a new ScanControllerViewModel. It hides the page
 * navigation buttons when opened from configuration and shows only the index element that matches
 * the language style. Two handlers guard its number text box and share oldNum and
 * isNeedRestoreText. TextBoxNumber_Error picks a value to put back, clamped to 3..8, and sets the
 * flag; the next NumberTextBox_TextChanged consumes the flag and writes oldNum back. Otherwise
 * TextChanged keeps the last text that parses as a number. The focus handlers tell the enclosing
 * full-page or two-page view whether the box has focus.
 */
namespace TELDANEX.AlnoRix.Capture.View.Controller
{
    using System;
    using System.Windows.Controls;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.View;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Model;

    public partial class ScanMultiImageController : UserControl
    {
        /// <summary>
        /// old number string
        /// </summary>
        string oldNum = "1";

        /// <summary>
        /// whether need restore the text of textbox,true:need restore,false:no need restore
        /// </summary>
        bool isNeedRestoreText;

        #region Method
        /// <summary>
        /// ScanMultiImageController
        /// </summary>
        public ScanMultiImageController(bool bFromConfig = false)
        {
            // A failure here is logged and leaves the control partly set up instead of failing its
            // creation.
            try
            {
                this.InitializeComponent();
                this.DataContext = new ScanControllerViewModel();
                // When bFromConfig is true, the previous and next document page buttons are
                // hidden.
                if (bFromConfig)
                {
                    this.PrevDocPage.Visibility = System.Windows.Visibility.Collapsed;
                    this.NextDocPage.Visibility = System.Windows.Visibility.Collapsed;
                }

                // Exactly one of the two index elements stays visible, chosen by the Arabic style
                // flag.
                if (TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    this.indexForNormal.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.indexForArabic.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to ScanMultiImageController.ErrorCode:{0}", ex.Message)
                    );
            }
        }

        /// <summary>
        /// TextBox Text event changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            long iNumber = 0;
            // A restore requested by TextBoxNumber_Error takes precedence. Clearing the flag first
            // lets the TextChanged raised by the write-back pass through and store oldNum.
            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;

                // The write-back goes through the dispatcher, so the text is not changed from
                // inside its own TextChanged event.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => textBox.Text = oldNum));

                return;

            }

            // Text that is empty or not a number reverts to the last accepted value; for example,
            // typing "5a" after "5" restores "5".
            if (!long.TryParse(textBox.Text, out iNumber))
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => textBox.Text = oldNum));

                return;
            }

            // Any text that parses as a long is remembered here, even out of range;
            // TextBoxNumber_Error handles the range.
            oldNum = textBox.Text;
        }

        /// <summary>
        /// TextBox input number error event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxNumber_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Acts only while IntValidationRule.IsNumberValidWrong is set, and clears it at the
            // end so each reported error is handled once.
            if (Util.IntValidationRule.IsNumberValidWrong)
            {
                TextBox textBox = sender as TextBox;
                // Empty error content, or "0", restores the minimum value "3".
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "3";
                }
                else
                {
                    long inputNumber = 0;
                    // For content that is not a number or has a leading zero, such as "05", the
                    // box's current text is restored, but only if that text is numeric.
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out inputNumber) || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        if (long.TryParse(textBox.Text.ToString(), out inputNumber))
                        {
                            isNeedRestoreText = true;
                            oldNum = textBox.Text;
                        }
                    }
                    else
                    {
                        // Clamps to 3..8; for example, "2" restores "3", "12" restores "8", and 3
                        // through 8 request no restore.
                        if (inputNumber < 3)
                        {
                            isNeedRestoreText = true;
                            oldNum = 3.ToString();
                        }
                        else if (inputNumber > 8)
                        {
                            isNeedRestoreText = true;
                            oldNum = 8.ToString();
                        }
                    }
                }

                IntValidationRule.IsNumberValidWrong = false;
            }
        }

        /// <summary>
        /// EnterNumberTextBox_GotFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnterNumberTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Searches the ancestors; when both views are found, only the full-page view is
            // flagged.
            ScanFullPageView fullPage = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanFullPageView>(this);
            ScanTwoPageView twoPage = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanTwoPageView>(this);
            if (fullPage != null)
            {
                fullPage.bIsEnterNumberTextBoxGotFocus = true;
            }
            else if (twoPage != null)
            {
                twoPage.bIsEnterNumberTextBoxGotFocus = true;
            }

        }

        /// <summary>
        /// EnterNumberTextBox_LostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnterNumberTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Clears the same flag set in EnterNumberTextBox_GotFocus, with the same preference
            // for the full-page view.
            ScanFullPageView fullPage = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanFullPageView>(this);
            ScanTwoPageView twoPage = TELDANEX.AlnoRix.Capture.Util.Utilities.SearchParentItem<ScanTwoPageView>(this);
            if (fullPage != null)
            {
                fullPage.bIsEnterNumberTextBoxGotFocus = false;
            }
            else if (twoPage != null)
            {
                twoPage.bIsEnterNumberTextBoxGotFocus = false;
            }
        }
        #endregion
    }
}
