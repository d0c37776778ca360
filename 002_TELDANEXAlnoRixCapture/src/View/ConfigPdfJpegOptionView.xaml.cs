/*
 * Code-behind for the PDF/JPEG option panel: it builds a view model from the given PdfJpegOption
 * and handles number boxes, the searchable-PDF (OCR) choice, the language list and the passwords.
 * For number boxes, TextChanged puts unparsable text back to the last good value of that box name.
 * The validation Error handler clamps values, JpegCompression to 1..7 and the other boxes to 1..5,
 * through isNeedRestoreText and oldNum, which the next text change writes back. On load it fills
 * the language combo, selects the view model's language or the 1033 entry, and registers the sub
 * view number with the parent destination view.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// PDF/JPEG Option
    /// </summary>
    public partial class ConfigPdfJpegOptionView
    {
        /// <summary>
        /// isNeedRestoreText and oldNum are shared by every number box in this view. The last
        /// valid text of each box is kept in lastNums, keyed by box name.
        /// </summary>
        private bool isNeedRestoreText;
        private String oldNum = "1";
        private Dictionary<string, String> lastNums = new Dictionary<string, String>();
        /// <summary>
        /// Parallel to the combo's items: combo index i selects LanguageValueList[i]. It is filled
        /// in UserControl_Loaded.
        /// </summary>
        private List<DocumentTypeBean.LANG_ID_TYPE> LanguageValueList;

        public ConfigPdfJpegOptionView(PdfJpegOption pdfJpegOption)
        {
            InitializeComponent();
            this.DataContext = new ViewModel.ConfigPdfJpegOptionViewModel(pdfJpegOption);
            VM.view = this;
        }

        public ViewModel.ConfigPdfJpegOptionViewModel VM
        {
            get { return DataContext as ViewModel.ConfigPdfJpegOptionViewModel; }
        }

        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox text = sender as TextBox;
            long i = 0;
            if (isNeedRestoreText)
            {
                // The restore is used once and queued rather than set inside this handler; the
                // queued write raises TextChanged again and then takes the parse path.
                isNeedRestoreText = false;
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    text.Text = oldNum;
                }));
                return;
            }

            if (!long.TryParse(text.Text, out i))
            {
                String lastNum;
                // lastNum is a local, so the shared oldNum is not touched on this path; entries
                // are keyed by Name, so a box with no stored value gets "1".
                if (!lastNums.TryGetValue(text.Name, out lastNum))
                {
                    lastNum = "1";
                }
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    text.Text = lastNum;
                }));
                return;
            }

            oldNum = text.Text;
            lastNums[text.Name] = text.Text;
        }

        private void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
        {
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
                    // i comes from the error content here. Content that is not a long, or that
                    // starts with "0" such as "07", restores the box text if that text parses.
                    // Otherwise "-2" gives "1", "9" in JpegCompression gives "7", and "8" in any
                    // other box gives "5". Values already in range set no restore.
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out i) || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        if (long.TryParse(text.Text.ToString(), out i))
                        {
                            isNeedRestoreText = true;
                            oldNum = text.Text;
                        }
                    }
                    else if (i < 1)
                    {
                        isNeedRestoreText = true;
                        oldNum = "1";
                    }
                    else if (text.Name.Equals("JpegCompression"))
                    {
                        if (i > 7)
                        {
                            isNeedRestoreText = true;
                            oldNum = "7";
                        }
                    }
                    else
                    {
                        if (i > 5)
                        {
                            isNeedRestoreText = true;
                            oldNum = "5";
                        }
                    }
                }

                IntValidationRule.IsNumberValidWrong = false;
            }
        }

        private void OCR_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult checkResult;
            // Checking the box asks for confirmation with an OK/Cancel warning, and Cancel
            // unchecks it again; unchecking clears m_bSearchablePDF without a prompt.
            if (OCR_checkBox.IsChecked == true)
            {
                checkResult = MessageBoxResult.None;
                checkResult = Util.Utilities.Instance.PSCMessageBox(Properties.Strings.MsgOutPutPDF, Const.MESSAGE_TYPE.WARNING, MessageBoxButton.OKCancel);
                if (MessageBoxResult.OK == checkResult)
                {
                    OCR_checkBox.IsChecked = true;
                    VM.m_bSearchablePDF = true;
                }
                else
                {
                    OCR_checkBox.IsChecked = false;
                    VM.m_bSearchablePDF = false;
                }
            }
            else
            {
                VM.m_bSearchablePDF = false;
            }
        }

        /// <summary>
        /// PDFの言語リスト選択制御処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDFLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int comboIndex = PDFLanguagesComboBox.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected; the bounds check leaves the view
            // model's language unchanged then.
            if (comboIndex >= 0 && comboIndex < LanguageValueList.Count)
            {
                VM.m_SearchablePDFLanguage = LanguageValueList[comboIndex];
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            PDFLanguagesComboBox.ItemsSource = Utilities.Instance.GetPdfSearchableLanguageList();
            LanguageValueList = Utilities.Instance.GetPDFSearchableLanguageValueList();
            
            // If the stored language is not in the list, the entry whose int value is 1033 is
            // used. If neither is found, the index stays -1 and no item is selected.
            int langIndex = LanguageValueList.FindIndex(LanValue => LanValue == VM.m_SearchablePDFLanguage);
            if (langIndex < 0)
            {
                langIndex = LanguageValueList.FindIndex(LanValue => (int)LanValue == 1033);
            }
            PDFLanguagesComboBox.SelectedIndex = langIndex;
            
            VM.confView = Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
            if (VM.confView != null)
            {
                VM.confView.VM.SubViewNum = (int)DestinationSettingNum.PdfJpegOption;
            }
        }

        /// <summary>
        /// Hands the typed password and its confirmation to the view model, which OkCommand
        /// compares and puts into the profile.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Any sender other than AdminPsswordBox is treated as the confirmation box.
            if (sender == AdminPsswordBox)
            {
                VM.Password = AdminPsswordBox.Password;
            }
            else
            {
                VM.PasswordConfirm = ConfirmPasswordBox.Password;
            }
        }

        private void checkPassword_Checked(object sender, RoutedEventArgs e)
        {
            if (this != null)
            {
                if (this.VM != null)
                {
                    // Only a check is tested: CheckPDFAUsePassword gets the parent's destination
                    // settings, and a false result turns CheckPassword back off. Nothing happens
                    // when no parent view is found.
                    if (this.VM.CheckPassword)
                    {
                        this.VM.confView = Util.Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
                        if (this.VM.confView != null)
                        {
                            if (!Util.Utilities.Instance.CheckPDFAUsePassword(this.VM.confView.VM.m_UsingdocumentProfileInfo.DestinationSettings,  this.VM.CheckPassword))
                            {
                                this.VM.CheckPassword = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
