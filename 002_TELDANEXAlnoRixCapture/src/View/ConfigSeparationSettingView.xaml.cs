/*
 * Code-behind for a user control that edits document and batch separation settings: barcode and
 * OCR field choices, OCR languages and numeric page counts. Each change is written into the view
 * model's working document profile. On load it mirrors the profile into check boxes and language
 * combo boxes, registers itself with WorkSpaceInstance, and sets the Save button by comparing the
 * working profile with the read-only one; each language change repeats that comparison. Field
 * choices go through context menus rebuilt on each button click. Numeric boxes are pulled back
 * into 1 to 999 through a flag that the validation-error handler sets and the next TextChanged
 * call acts on.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using Microsoft.Win32;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows.Controls.Primitives;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigSeparationSetting.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigSeparationSettingView : UserControl
    {
        #region ----------変数定義----------
        /// <summary>
        /// Set by TextBoxNumber_Error and consumed by the next PageCountBox_TextChanged call, which
        /// clears it and writes oldNum back into the box instead of checking the new text.
        /// </summary>
        private bool isNeedRestoreText = false;

        /// <summary>
        /// OCR language values in the same order as the combo box items, so a SelectedIndex maps
        /// straight to its value; filled in WindowLoaded, so the selection handlers depend on it
        /// being loaded first.
        /// </summary>
        private List<DocumentTypeBean.LANG_ID_TYPE> LanguageValueList;

        /// <summary>
        /// Display names of the fields offered in the last opened field menu, in the same order as
        /// FieldIdList; both lists are recreated on every BtnGetFieldList_Click.
        /// </summary>
        private List<string> FieldNameList;

        /// <summary>
        /// Field IDs matching FieldNameList entry by entry.
        /// </summary>
        private List<string> FieldIdList;

        /// <summary>
        /// sizeChangedイベント
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        /// <summary>
        /// 数字保存用の文字列
        /// </summary>
        private string oldNum = "1";
        /// <summary>
        /// Last text that parsed as a long, kept for each numeric box, so bad input in a box is put
        /// back to that box's own last value rather than to oldNum, which all boxes share; a box
        /// with no entry yet falls back to "1".
        /// </summary>
        private System.Collections.Generic.Dictionary<TextBox, string> lastNums = new System.Collections.Generic.Dictionary<TextBox, string>();
        #endregion
        #region -------属性定義------------------
        /// <summary>
        /// 分割・セパレーションプロパティを取得する
        /// ViewModelのプロパティを返却する。
        /// </summary>
        /// <value>The VM.</value>
        public ConfigSeparationSettingViewModel VM
        {
            // Returns null when DataContext is not a ConfigSeparationSettingViewModel, and the
            // handlers below use VM without a check, so they expect the data context to be set
            // before they run.
            get { return DataContext as ConfigSeparationSettingViewModel; }
        }
        #endregion
        #region -------公用メソッド----------------
        /// <summary>
        /// ConfigSeparationSettingViewのコンストラクタ
        /// </summary>
        public ConfigSeparationSettingView()
        {
            InitializeComponent();
            // The control follows the main window's size rather than its own, so the window is
            // captured here and reused by the resize handler and by the Unloaded cleanup.
            MainWindow win = System.Windows.Application.Current.MainWindow as MainWindow;
            this.sizeChangedEventHandler = new System.Windows.SizeChangedEventHandler((param0, param1) =>
            {
                Size size = win.RenderSize;
                // The upper grid row gets the window height minus 140, then minus a further 40, but never below zero.
                // For example, an 800-high window gives 660, then 620. A window shorter than 140
                // uses 140 instead, so a 100-high window gives a row of 100.
                double height = size.Height - 140d;
                if (height < 0) height = 140d;
                double lyoutMang = Math.Max(0d, height - 40);
                this.layoutRoot.Height = new System.Windows.GridLength(lyoutMang);
                // Also moves the test text border's top-left corner to the centre of the window;
                // for example, a 1200 by 800 window gives a left margin of 600 and a top margin of
                // 400.
                this.TestStringBorder.Margin = new Thickness(win.RenderSize.Width / 2, win.RenderSize.Height / 2, 0, 0);
            });
            win.SizeChanged += this.sizeChangedEventHandler;
            // Runs once right away so the layout fits the current window before any resize
            // happens; the handler never reads the null event args.
            this.sizeChangedEventHandler(this, null);
            this.Unloaded += new RoutedEventHandler((param0, param1) =>
            {
                // Detaching on unload stops the window's event from keeping this control alive and
                // resizing a layout that is no longer shown.
                if (this.sizeChangedEventHandler != null) win.SizeChanged -= this.sizeChangedEventHandler;
            });
        }

        /// <summary>
        /// 分割・セパレーション「分割・セパレーション」テストありマウス左ボタンの押下処理
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void SeparationDownMoseDown(object sender, MouseButtonEventArgs e)
        {

            // If either the test text or the background overlay is visible, both are hidden, so
            // one click on this area dismisses the whole test display.
            if (TestStringBorder.Visibility == Visibility.Visible || VM.BackgroudShow == Visibility.Visible)
            {
                TestStringBorder.Visibility = Visibility.Hidden;
                VM.BackgroudShow = Visibility.Hidden;
            }

        }

        /// <summary>
        /// 分割・セパレーション「分割・セパレーション」設定テキスト「TextChangedイベント」
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void PageCountBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            long num = 0;
            // A pending restore from TextBoxNumber_Error takes priority: the new text is not
            // parsed, and the box gets oldNum back.
            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;
                // Deferred to ContextIdle so that Text is not changed from inside its own
                // TextChanged event; the delegate reads oldNum when it runs, not when it is
                // queued. Setting Text raises this handler again, and that second pass parses the
                // restored value and records it as the box's last good value.
                this.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority)System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)(delegate()
                {
                    txt.Text = oldNum;
                }));
                return;
            }
            // Text that is not a whole number, including empty text, is undone. For example,
            // typing "12a" after "12" puts "12" back, while a box with no earlier good value gets
            // "1". A signed value such as "-5" parses and passes this check; range limits come
            // only from TextBoxNumber_Error.
            if (!long.TryParse(txt.Text, out num))
            {
                oldNum = lastNums.ContainsKey(txt) ? lastNums[txt] : "1";
                this.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority)System.Windows.Threading.DispatcherPriority.ContextIdle, (Action)(delegate()
                {
                    txt.Text = oldNum;
                }));
                return;
            }
            // Accepted text becomes both the shared restore value and this box's own last good
            // value.
            oldNum = txt.Text;
            lastNums[txt] = txt.Text;
        }
        /// <summary>
        /// 数量チェック項目の入力チェック
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void TextBoxNumber_Error(object sender, ValidationErrorEventArgs e)
        {
            //IsNumberValidWrongの判定は一回限り、このテキストボックスのエラーの通知とその後textboxのイベントはただちに実行する
            if (IntValidationRule.IsNumberValidWrong)
            {
                TextBox textBox = sender as TextBox;
                // The error content is read as the rejected input: empty or "0" resets the box to
                // "1".
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "1";
                }
                else
                {
                    //数値０１の時に、もとの数値に置き換える。
                    long num;
                    // Content that is not a whole number or that has a leading zero, such as "01",
                    // queues a restore of the box's current text, but only if that text itself
                    // parses; otherwise no restore is queued.
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out num) || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        if (long.TryParse(textBox.Text.ToString(), out num))
                        {
                            isNeedRestoreText = true;
                            oldNum = textBox.Text;
                        }
                    }
                    else if (num < 1)
                    {
                        // Out-of-range numbers are clamped. For example, "-3" restores "1" and
                        // "1500" restores "999", while content from 1 to 999 queues no restore.
                        isNeedRestoreText = true;
                        oldNum = "1";
                    }
                    else if (num > 999)
                    {
                        isNeedRestoreText = true;
                        oldNum = 999.ToString();
                    }
                }
                // Clearing the static flag means this handler acts only once each time the
                // validation rule raises it; later error events for any box are ignored until the
                // rule sets it again.
                IntValidationRule.IsNumberValidWrong = false;
            }
        }
        /// <summary>
        /// 分割・セパレーション ドキュメント言語変更
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void DocOcrLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int language = DocOcrLanguagesComboBox.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, and the upper bound covers a combo
            // list longer than LanguageValueList; in either case the profile is left unchanged.
            if (language >= 0 && language < LanguageValueList.Count)
            {
                // The chosen value goes into the OCR settings of the working profile's document
                // separator. The Save button is then enabled or disabled by comparing that profile
                // with the read-only copy, passing in the button's current state.
                VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.iOCRLanguage = this.LanguageValueList[language];
                //文書タイプ変更をが行われているかを判定
                this.ToolButtonView.SaveButton.IsEnabled 
                    = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, this.ToolButtonView.SaveButton.IsEnabled);
            }
        }

        /// <summary>
        /// 分割・セパレーション バッチ言語変更
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void BatchOcrLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int language = BatchOcrLanguagesComboBox.SelectedIndex;

            if (language >= 0 && language < LanguageValueList.Count)
            {
                // Same steps as the document language handler, but the value is written to the
                // batch separator's OCR settings.
                VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.iOCRLanguage = this.LanguageValueList[language];
                //文書タイプ変更をが行われているかを判定
                this.ToolButtonView.SaveButton.IsEnabled 
                    = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, this.ToolButtonView.SaveButton.IsEnabled);
            }
        }

        /// <summary>
        /// 分割・セパレーション「分割・セパレーション」テストありマウス左ボタンの押下処理
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void checkBackGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        #region -------widowイベント--------
        /// <summary>
        /// IConditionSettingViewロードメソッド
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            //セパレーションのVMにUIのセパレーションをセットする画面の語句
            VM.view = this;
            // The test text always starts hidden when the view loads, whatever its earlier state.
            TestStringBorder.Visibility = System.Windows.Visibility.Hidden;

            // ドキュメント分割・セパレーションオプション—「バーコードコード」
            if (VM.m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId.ToString().Equals(string.Empty))
            {
                // Each use-field check box is checked exactly when its separator has a non-empty
                // field ID, which matches what MenuDataItemClick sets later.
                this.DocCheckBoxBarcodeUseField.IsChecked = false;
            }
            else
            {
                this.DocCheckBoxBarcodeUseField.IsChecked = true;
            }
            // ドキュメント分割・セパレーションオプション—「OCR」
            if (VM.m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId.ToString().Equals(string.Empty))
            {
                this.DocCheckBoxOcrUseField.IsChecked = false;
            }
            else
            {
                this.DocCheckBoxOcrUseField.IsChecked = true;
            }
            // バッチ分割・セパレーションオプション—「バーコード」
            if (VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId.ToString().Equals(string.Empty))
            {
                this.BatchCheckBoxBarcodeUseField.IsChecked = false;
            }
            else
            {
                this.BatchCheckBoxBarcodeUseField.IsChecked = true;
            }
            // バッチ分割・セパレーションオプション—「OCR」
            if (VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId.ToString().Equals(string.Empty))
            {
                this.BatchCheckBoxOcrUseField.IsChecked = false;
            }
            else
            {
                this.BatchCheckBoxOcrUseField.IsChecked = true;
            }

            // Both combo boxes are filled from the same language source. LanguageValueList must
            // line up with those items index by index, because the selection handlers turn an
            // index into a value.
            DocOcrLanguagesComboBox.ItemsSource = Utilities.Instance.GetOCRLanguageSource();
            BatchOcrLanguagesComboBox.ItemsSource = Utilities.Instance.GetOCRLanguageSource();

            LanguageValueList = Utilities.Instance.GetOCRLanguageValueList();

            int LanIndex;
            // Looks up the saved document OCR language in the list. When it is absent, the entry
            // whose value is 1033 is used instead; if that is also missing, the index stays -1 and
            // nothing is selected.
            LanIndex = LanguageValueList.FindIndex(LanValue => LanValue == VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.iOCRLanguage);
            if (LanIndex < 0)
            {
                LanIndex = LanguageValueList.FindIndex(LanValue => (Int32)LanValue == 1033);
            }
            // Setting SelectedIndex raises DocOcrLanguages_SelectionChanged, which writes the
            // matched or fallback value back into the working profile, so a saved language missing
            // from the list is replaced there by the fallback.
            DocOcrLanguagesComboBox.SelectedIndex = LanIndex;

            //バッチ
            LanIndex = LanguageValueList.FindIndex(LanValue => LanValue == VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.iOCRLanguage);
            if (LanIndex < 0)
            {
                LanIndex = LanguageValueList.FindIndex(LanValue => (Int32)LanValue == 1033);
            }
            // This selection likewise writes back through BatchOcrLanguages_SelectionChanged.
            // After it, the view registers with WorkSpaceInstance, and the Save button state is
            // computed from the profile comparison together with the view model's modify flag.
            BatchOcrLanguagesComboBox.SelectedIndex = LanIndex;
            //セパレーションのVMにUIのセパレーションをセットする画面の語句を終わる
            WorkSpaceInstance.Instance.setConfigSeparationSettingView(this);

            //文書タイプ変更を反映
            ToolButtonView.SaveButton.IsEnabled 
                = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, this.VM.m_bIsDocumentTypeModify);
        }

        /// <summary>
        /// IConditionSettingViewアンロードメソッド
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="ex">イベント引数</param>
        private void WindowUnLoaded(object sender, RoutedEventArgs ex)
        {
            // Undoes the registration made at the end of WindowLoaded.
            WorkSpaceInstance.Instance.DelConfigSeparationSettingView();
        }
        #endregion

        /// <summary>
        /// フィールド欄にある「ページ譲渡」の制限
        /// </summary>
        private void CheckSepDetectBatchStackPanelIsEnable()
        {
            // Does nothing while there is no view model. Otherwise the batch separation panel is
            // disabled when the profile releases after scanning and enabled when it does not.
            if (VM != null)
            {
                if(VM.m_UsingdocumentProfileInfo.m_bReleaseAfterScan)
                {
                    this.SepDetectBatchStackPanel.IsEnabled = false;
                }
                else
                {
                    this.SepDetectBatchStackPanel.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// バーコードリストとは丁度使います「ContextMenuの設定に合わせて」
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void MenuDataItemClick(object sender, RoutedEventArgs e)
        {
            // The clicked item's parent menu, matched by name, tells which of the four field
            // settings to change.
            MenuItem item = e.OriginalSource as MenuItem;
            ContextMenu contextMenu = item.Parent as ContextMenu;
            if (contextMenu.Name.Equals(this.DocBarcodeContextMenu.Name))
            {
                // The item's Name holds the field ID and its Header the display name, as set in
                // BtnGetFieldList_Click. The "none" item has an empty Name, so choosing it clears
                // the ID and unchecks the box.
                VM.m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId = item.Name.ToString();
                VM.DocBarcodeFieldName = item.Header.ToString();
                if (item.Name.ToString().Equals(string.Empty))
                {
                    this.DocCheckBoxBarcodeUseField.IsChecked = false;
                }
                else
                {
                    this.DocCheckBoxBarcodeUseField.IsChecked = true;
                }
            }
            else if (contextMenu.Name.Equals(this.DocOcrContextMenu.Name))
            {
                // Same steps for the document OCR field.
                VM.m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId = item.Name.ToString();
                VM.DocOcrFieldName = item.Header.ToString();
                if (item.Name.ToString().Equals(string.Empty))
                {
                    this.DocCheckBoxOcrUseField.IsChecked = false;
                }
                else
                {
                    this.DocCheckBoxOcrUseField.IsChecked = true;
                }
            }
            else if (contextMenu.Name.Equals(this.BatchBarcodeContextMenu.Name))
            {
                // Same steps for the batch barcode field.
                VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId = item.Name.ToString();
                VM.BatchBarcodeFieldName = item.Header.ToString();
                if (item.Name.ToString().Equals(string.Empty))
                {
                    this.BatchCheckBoxBarcodeUseField.IsChecked = false;
                }
                else
                {
                    this.BatchCheckBoxBarcodeUseField.IsChecked = true;
                }
            }
            else if (contextMenu.Name.Equals(this.BatchOcrContextMenu.Name))
            {
                // Same steps for the batch OCR field.
                VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId = item.Name.ToString();
                VM.BatchOcrFieldName = item.Header.ToString();
                if (item.Name.ToString().Equals(string.Empty))
                {
                    this.BatchCheckBoxOcrUseField.IsChecked = false;
                }
                else
                {
                    this.BatchCheckBoxOcrUseField.IsChecked = true;
                }
            }
        }
        /// <summary>
        /// 「バーコードコード」と「OCR」マウスのボタンの押し上げ/押し下げ処理.
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void Button_MouseRightButtonDownUp(object sender, MouseButtonEventArgs e)
        {
            // Marks the mouse event handled so it stops here and does not bubble further up the
            // element tree.
            e.Handled = true;
        }

        /// <summary>
        /// フィールドリスト取得ボタン「Click」イベント .
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベント</param>
        private void BtnGetFieldList_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button, one of four, decides which menu opens and, further down, which
            // field type the menu lists.
            Button button = e.OriginalSource as Button;
            // Both lists are rebuilt on each click and hold the same fields as the menu entries,
            // in the same order, without the none entry.
            FieldNameList = new List<string>();
            FieldIdList = new List<string>();
            if (button.Name.Equals(this.ButtonDocBarcodeUseField.Name))
            {
                // The menu opens below its button and is emptied before items are added, so
                // entries from an earlier click never pile up.
                DocBarcodeContextMenu.PlacementTarget = this.ButtonDocBarcodeUseField as UIElement;
                DocBarcodeContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                DocBarcodeContextMenu.IsOpen = true;
                DocBarcodeContextMenu.Items.Clear();
            }
            else if (button.Name.Equals(this.ButtonDocOcrUseField.Name))
            {
                DocOcrContextMenu.PlacementTarget = this.ButtonDocOcrUseField as UIElement;
                DocOcrContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                DocOcrContextMenu.IsOpen = true;
                DocOcrContextMenu.Items.Clear();
            }
            else if (button.Name.Equals(this.ButtonBatchBarcodeUseField.Name))
            {
                BatchBarcodeContextMenu.PlacementTarget = this.ButtonBatchBarcodeUseField as UIElement;
                BatchBarcodeContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                BatchBarcodeContextMenu.IsOpen = true;
                BatchBarcodeContextMenu.Items.Clear();
            }
            else if (button.Name.Equals(this.ButtonBatchOcrUseField.Name))
            {
                BatchOcrContextMenu.PlacementTarget = this.ButtonBatchOcrUseField as UIElement;
                BatchOcrContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                BatchOcrContextMenu.IsOpen = true;
                BatchOcrContextMenu.Items.Clear();
            }

            // A leading "none" entry with an empty Name lets the user clear the chosen field,
            // since MenuDataItemClick treats an empty Name as no field.
            MenuItem menuNoneItem = new MenuItem();
            menuNoneItem.Header = Strings.StrConfigUseNone;
            menuNoneItem.Name = string.Empty;
            menuNoneItem.Click += new RoutedEventHandler(MenuDataItemClick);

            if (button.Name.Equals(this.ButtonDocBarcodeUseField.Name))
            {
                DocBarcodeContextMenu.Items.Add(menuNoneItem);
            }
            else if (button.Name.Equals(this.ButtonDocOcrUseField.Name))
            {
                DocOcrContextMenu.Items.Add(menuNoneItem);
            }
            else if (button.Name.Equals(this.ButtonBatchBarcodeUseField.Name))
            {
                BatchBarcodeContextMenu.Items.Add(menuNoneItem);
            }
            else if (button.Name.Equals(this.ButtonBatchOcrUseField.Name))
            {
                BatchOcrContextMenu.Items.Add(menuNoneItem);
            }

            // Only fields of the button's kind are listed: barcode fields for the two barcode
            // buttons and OCR fields for the two OCR buttons. For example, with fields A
            // (barcode), B (OCR) and C (barcode), the document barcode button shows none, A and C,
            // and either OCR button shows none and B.
            foreach (Field field in VM.m_UsingdocumentProfileInfo.FieldSettingsList)
            {
                if ((field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE
                           && (button.Name.Equals(this.ButtonDocBarcodeUseField.Name) || button.Name.Equals(this.ButtonBatchBarcodeUseField.Name))
                        || (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                           && (button.Name.Equals(this.ButtonDocOcrUseField.Name) || button.Name.Equals(this.ButtonBatchOcrUseField.Name))))
                {
                    FieldNameList.Add(field.m_strFieldName);
                    FieldIdList.Add(field.m_strFieldID);
                    MenuItem menuItem = new MenuItem();
                    menuItem.Header = field.m_strFieldName;
                    // MenuDataItemClick reads this Name back as the field ID to store in the
                    // profile.
                    menuItem.Name = field.m_strFieldID;
                    menuItem.Click += new RoutedEventHandler(MenuDataItemClick);

                    if (button.Name.Equals(this.ButtonDocBarcodeUseField.Name))
                    {
                        DocBarcodeContextMenu.Items.Add(menuItem);
                    }
                    else if (button.Name.Equals(this.ButtonDocOcrUseField.Name))
                    {
                        DocOcrContextMenu.Items.Add(menuItem);
                    }
                    else if (button.Name.Equals(this.ButtonBatchBarcodeUseField.Name))
                    {
                        BatchBarcodeContextMenu.Items.Add(menuItem);
                    }
                    else if (button.Name.Equals(this.ButtonBatchOcrUseField.Name))
                    {
                        BatchOcrContextMenu.Items.Add(menuItem);
                    }
                }
            }
        }
        #endregion
    }
}
