/*
 * Keeps the page-counter number boxes holding whole numbers. A validation error handler picks a
 * clamped value to restore, and the text-changed handler writes it back or reverts unparsable text
 * to that box's last good value. The view model gets back-references to this view and, once
 * loaded, to the enclosing settings view.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.View
{
    public partial class ConfigDocumentPageCounterView : UserControl
    {
        /// <summary>
        /// Set by the error handler and consumed by the next TextChanged, which then restores
        /// oldNum instead of parsing.
        /// </summary>
        private bool isNeedRestoreText = false;

        public ConfigDocumentPageCounterView(DocumentTypeBean.SHARP_TYPE shareType, FolderAndNameSchema folderAndNameSchema)
        {
            this.InitializeComponent();

            this.DataContext = new ConfigDocumentPageCounterViewModel(shareType, folderAndNameSchema);
            // Must follow the DataContext assignment, because VM reads DataContext back and is
            // null before it.
            this.VM.view = this;
        }

        public ConfigDocumentPageCounterViewModel VM
        {
            get
            {
                return this.DataContext as ConfigDocumentPageCounterViewModel;
            }
        }

        private string oldNum = "1";
        /// <summary>
        /// Holds the last parsed text for each box, so bad input reverts only that box's own value.
        /// </summary>
        private System.Collections.Generic.Dictionary<TextBox, string> lastNums = new System.Collections.Generic.Dictionary<TextBox, string>();

        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            long num = 0;

            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;
                // The text is written back later at Input priority instead of inside this handler.
                // The TextChanged this causes then parses oldNum and records it.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(delegate()
                {
                    txtBox.Text = oldNum;
                }));
            }
            else
            {
                if (!long.TryParse(txtBox.Text, out num))
                {
                    // Falls back to "1" when this box has never held a parsable value.
                    oldNum = lastNums.ContainsKey(txtBox) ? lastNums[txtBox] : "1";
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(delegate()
                    {
                        txtBox.Text = oldNum;
                    }));
                }
                else
                {
                    oldNum = txtBox.Text;
                    lastNums[txtBox] = txtBox.Text;
                }
            }
        }

        /// <summary>
        /// Acts only when IntValidationRule has raised its flag. It clears the flag afterwards, so
        /// one failure leads to one restore.
        /// </summary>
        private void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
        {
            if (IntValidationRule.IsNumberValidWrong)
            {
                TextBox box = sender as TextBox;
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "1";
                }
                else
                {
                    long value = 0;
                    // For unparsable content, or content starting with "0", the current box text
                    // is kept if it parses. Otherwise nothing is restored.
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out value) || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        if (long.TryParse(box.Text.ToString(), out value))
                        {
                            isNeedRestoreText = true;
                            oldNum = box.Text;
                        }
                    }
                    else if (value < 1)
                    {
                        isNeedRestoreText = true;
                        oldNum = "1";
                    }
                    else if (box.Name.Equals("nud_dcStartValue") || box.Name.Equals("nud_pcStartValue"))
                    {
                        if (value > 2000000000)
                        {
                            isNeedRestoreText = true;
                            oldNum = "2000000000";
                        }
                    }
                    else if (value > 10)
                    {
                        isNeedRestoreText = true;
                        oldNum = "10";
                    }
                }

                IntValidationRule.IsNumberValidWrong = false;
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // This is null when no ConfigDestinatoinSettingView encloses this view, and then
            // SubViewNum is left unchanged.
            VM.confView = Utilities.SearchParentItem<ConfigDestinatoinSettingView>(this);
            if (VM.confView != null)
            {
                VM.confView.VM.SubViewNum = 6;
            }
        }
    }
}
