/*
 * Edits the metadata fields of the document profile held by a ConfigMetaDataSettingViewModel, as
 * WPF code-behind that writes each choice into VM.m_Field and then asks the view model to refresh
 * its field list. Layout sizes follow the main window, and the field-type context menu is rebuilt
 * whenever btnMenu opens it, from environment variables and the profile's other fields. Numeric
 * boxes pair a Validation.Error handler, which picks a replacement value and raises a restore
 * flag, with a TextChanged handler that writes that value back through the dispatcher. Dragging
 * rows in FieldIndexList reorders FieldSettingsList using per-row adorner flags.
 */
using log4net;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigMetaDataSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigMetaDataSettingView : UserControl
    {
        /// <summary>
        /// ViewModel 
        /// </summary>
        public ConfigMetaDataSettingViewModel VM
        {
            // A plain cast of DataContext, so it is null until a ConfigMetaDataSettingViewModel
            // has been assigned. Most handlers below dereference it directly; only
            // CheckFieldUsedForSeparation and SetDefaultVal4SystemField test it for null first.
            get { return DataContext as ConfigMetaDataSettingViewModel; }
        }

        #region 类变量
        /// <summary>
        /// Snapshot of VM.m_bIsJobSaved taken in WindowLoaded. While it is true, drag-enter,
        /// drag-over and adorner updates return early, so rows cannot be reordered, and
        /// CheckDeleteButtonIsEnable skips its step that turns the delete button on.
        /// </summary>
        private Boolean m_bIsJobSave = false;
        /// <summary>
        /// A 150x150 clip rectangle. MoveMagnifier re-centres it on the cursor by offsetting 75 on
        /// each axis, so the cursor stays in the middle: a cursor at (200,100) gives
        /// Rect(125,25,150,150).
        /// </summary>
        private RectangleGeometry ClipRctGeo = new RectangleGeometry(new Rect(0, 0, 150, 150));

        private Path ClipPath = new Path();

        /// <summary>
        /// The resize lambda is kept in a field so that the Unloaded handler can detach the very
        /// same delegate instance from the main window's SizeChanged event; a new lambda would not
        /// match and could not be removed.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;
        // マウスがTreeViewItem上に来た
        private TreeViewItem mHoveredItem;

        // ドラッグ＆ドロップAdorner描画用
        private AdornerLayer mAdornerLayer;

        /// <summary>
        /// Zoom factor 1.8 on both axes; MoveMagnifier moves its centre to the cursor, so the point
        /// under the cursor stays fixed while its surroundings are enlarged.
        /// </summary>
        private ScaleTransform ScaleTr = new ScaleTransform(1.8, 1.8);
        /// <summary>
        /// 当前经过的ListBoxItem 
        /// </summary>
        private ListBoxItem currentEnterItem = null;

        //当前是否切换字段
        public Boolean bIsSelectFieldChange = true;

        /// <summary>
        /// Set by FieldNameTextBlock_LostFocus when the typed name matches another field with a
        /// different ID; FieldListSelectionChanged reads it to put the selection back on the field
        /// being edited, then clears it.
        /// </summary>
        Boolean m_bIsFieldNameSame = false;

        /// <summary>
        /// Set by FieldNameTextBlock_LostFocus when the field name is empty; consumed and cleared
        /// together with m_bIsFieldNameSame in FieldListSelectionChanged.
        /// </summary>
        Boolean m_bIsFieldNameNotSet = false;

        /// <summary>
        /// True after the field-type menu was closed by focus loss, a window move or deactivation,
        /// a background click, a scrollbar click or the Done item; btnMenu_Click sets it back to
        /// false when it opens the menu.
        /// </summary>
        public Boolean isbtnMenuLostFoucs = false;

        /// <summary>
        /// Restore flag shared by the NumberTextBox and LengthBox pairs. An Error handler sets it
        /// together with oldNum, and the next TextChanged on that box consumes it and writes oldNum
        /// back. Because oldNum is one field for all those boxes, the value restored is whatever
        /// the last handler stored there.
        /// </summary>
        private bool isNeedRestoreText = false;

        /// <summary>
        /// Restore flag of the NuermicBox pair; it works like isNeedRestoreText but with
        /// NumericoldNum as the value to write back.
        /// </summary>
        private bool isNumericNeedRestoreText = false;

        /// <summary>
        /// Restore flag of the SplitBox pair; it works like isNeedRestoreText but with SplitoldNum
        /// as the value to write back.
        /// </summary>
        private bool isSplitNoNeedRestoreText = false;

        /// <summary>
        /// 鼠标操作开始时间
        /// </summary>
        DateTime mStartHoverTime = DateTime.MinValue;

        /// <summary>
        /// 记录操作前的值
        /// </summary>
        private string oldNum = "1";

        /// <summary>
        /// Last accepted text of the NuermicBox boxes. It starts at "1" and is shared by every box
        /// wired to that handler, because that pair does not use lastNums.
        /// </summary>
        private string NumericoldNum = "1";

        /// <summary>
        /// Last accepted text of the SplitBox boxes, starting at "1"; the per-box history in
        /// lastNums takes precedence when a box already has an entry there.
        /// </summary>
        private string SplitoldNum = "1";
        /// <summary>
        /// Per-box memory of the last text that parsed as a long, keyed by the TextBox instance.
        /// The Number, Length and Split TextChanged handlers fall back to it when the current text
        /// does not parse, and to "1" when the box has no entry yet.
        /// </summary>
        private System.Collections.Generic.Dictionary<TextBox, string> lastNums = new System.Collections.Generic.Dictionary<TextBox, string>();

        /// <summary>
        /// Cleared while the numeric minimum or maximum holds an unparseable or out-of-range value.
        /// While it is false, FieldListSelectionChanged undoes any selection change, so the user
        /// cannot leave the field until the value is corrected.
        /// </summary>
        private bool bCanFieldListChange = true;

        #endregion 类变量

        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        public ConfigMetaDataSettingView()
        {
            // InitializeComponent has to run first, because SetFieldValuePropertiesLabel and the
            // resize lambda write to named elements that exist only after it.
            InitializeComponent();
            // The cast result is captured by both lambdas below, so the window that gets the
            // SizeChanged subscription is the same one it is later removed from.
            MainWindow win = Application.Current.MainWindow as MainWindow;
            SetFieldValuePropertiesLabel();
            // Every size is the main window's render size minus a fixed offset. For a 1600x900
            // window: settingHeight 760, rootHeight 718, FieldTypeName width 907, tbxCharacterMask
            // width 762, stroke lines and panels 1050, MetaDataScan height 760.
            sizeChangedEventHandler = (param0, param1) =>
            {
                double settingHeight = win.RenderSize.Height - 140;
                double contentWidth = win.RenderSize.Width - 670;
                // A window shorter than 140 would give a negative height, so it is replaced by
                // 140. With a height of 100, settingHeight becomes -40, is reset to 140, and
                // rootHeight becomes 98.
                if (settingHeight < 0)
                {
                    settingHeight = 140;
                }
                double rootHeight = settingHeight - 42;
                this.layoutSettingRoot.Height = new System.Windows.GridLength(rootHeight);
                // FieldTypeName's width must be set before AdjustBtnMenuWidth runs, because
                // btnMenu's width is derived from it.
                this.FieldTypeName.Width = win.RenderSize.Width - 693;
                this.tbxCharacterMask.Width = win.RenderSize.Width - 838;
                AdjustBtnMenuWidth();

                this.LineStroke.X2 = win.RenderSize.Width - 550;
                this.LineStroke2.X2 = win.RenderSize.Width - 550;
                this.LineStroke3.X2 = win.RenderSize.Width - 550;
                this.SPLength.Width = win.RenderSize.Width - 550;
                this.SPNumericValue.Width = win.RenderSize.Width - 550;
                // This height uses the raw window height minus 140 and does not go through the
                // clamp above.
                this.MetaDataScan.Height = win.RenderSize.Height - 140;
                // The test-string box is placed at half the content width plus 300 from the left
                // and half the root height from the top. With a 1600x900 window: contentWidth 930,
                // left 765, top 359.
                this.TestStringBorder.Margin = new Thickness(
                    contentWidth / 2 + 300,
                    rootHeight / 2,
                    0,
                    0);
            };

            win.SizeChanged += sizeChangedEventHandler;
            // Called once straight away with null arguments, so the layout is sized before the
            // first real resize; the lambda ignores both of its arguments.
            sizeChangedEventHandler(this, null);

            // TabItemから切替時に
            this.Unloaded += (param0, param1) =>
            {
                // Unhooking here keeps the main window from holding a reference to this control
                // after it leaves the visual tree.
                if (sizeChangedEventHandler != null)
                {
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            };
        }

        /// <summary>
        /// 调整btnMenu（区域被分割标记字段设定ロジック）宽度
        /// </summary>
        private void AdjustBtnMenuWidth()
        {
            // The first visible control wins, in this order: define-area button, choice setup
            // button, split-number panel, split-length panel. btnMenu shrinks by that control's
            // ActualWidth plus an 8-pixel gap; with FieldTypeName at 907 and an 80-wide
            // define-area button, btnMenu becomes 819.
            if (DefineAreaButton.Visibility == Visibility.Visible)
            {
                btnMenu.Width = FieldTypeName.Width - 8 - DefineAreaButton.ActualWidth;
            }
            else if (ChoiceSetupButton.Visibility == Visibility.Visible)
            {
                btnMenu.Width = FieldTypeName.Width - 8 - ChoiceSetupButton.ActualWidth;
            }
            else if (SplitNumStackPanel.Visibility == Visibility.Visible)
            {
                btnMenu.Width = FieldTypeName.Width - 8 - SplitNumStackPanel.ActualWidth;
            }
            else if (SplitLengthRangeStackPanel.Visibility == Visibility.Visible)
            {
                btnMenu.Width = FieldTypeName.Width - 8 - SplitLengthRangeStackPanel.ActualWidth;
            }
            else
            {
                // None of the side controls is visible, so btnMenu takes FieldTypeName's full
                // width.
                btnMenu.Width = FieldTypeName.Width;
            }
        }

        #endregion 构造

        #region 事件
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoaded(object sender, RoutedEventArgs ex)
        {
            // The test-string popup starts hidden; MetaDataDownMoseDown hides it again on
            // background clicks.
            TestStringBorder.Visibility = Visibility.Hidden;
            // Gives the view model a reference back to this view; the same assignment is repeated
            // a few lines below through the DataContext cast.
            VM.view = this;
            DataContext = VM;
            // All four side controls start collapsed, and CheckDefineAreaVisible below shows the
            // one that matches the field type.
            this.DefineAreaButton.Visibility = Visibility.Collapsed;
            this.ChoiceSetupButton.Visibility = Visibility.Collapsed;
            this.SplitNumStackPanel.Visibility = Visibility.Collapsed;
            this.SplitLengthRangeStackPanel.Visibility = Visibility.Collapsed;

            (this.DataContext as ConfigMetaDataSettingViewModel).view = this;
            // The settings panel starts visible and the scan panel hidden;
            // DefineArea_MouseLeftButtonDown swaps them the other way.
            MetaDataSettings.Visibility = Visibility.Visible;
            MetaDataScan.Visibility = Visibility.Hidden;
            // m_Field's type is set to the default before VM.SetSource runs, so SetSource sees the
            // default type.
            VM.m_Field.m_FieldType = Utilities.GetDefaultFieldType();
            VM.SetSource();

            // Drag support is wired here: the preview mouse move starts a drag from the selected
            // row, and QueryContinueDrag refreshes the adorner while the drag runs.
            FieldIndexList.PreviewMouseMove += OnPreviewListBoxMouseMove;
            FieldIndexList.QueryContinueDrag += OnQueryContinueDrag;

            // Must run after SetSource so the side controls and btnMenu width match the field type
            // that has just been loaded.
            CheckDefineAreaVisible();
            m_bIsJobSave = VM.m_bIsJobSaved;
            // A saved job opened in edit mode locks the field list: no editing, adding or
            // deleting. The rule grid and type panel stay enabled as long as the profile has at
            // least one field.
            if (m_bIsJobSave && VM.m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT)
            {
                VM.FieldListEdit = false;
                VM.FieldToAddEnable = false;
                VM.FieldToDeleteEnable = false;

                if (VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
                {
                    FieldRulesGrid.IsEnabled = true;
                    SPSTypePanel.IsEnabled = true;

                }
            }

            //以外来文档识别的有OCR区域的情况下，不可以增加OCR区域，OCR类型
            if (!GlobalVariablesModel.IsPSCProVersion() && VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep && VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
            {
                VM.FieldToAddEnable = false;
            }
            // 当前工作流程内如果使用的外部索引文件设定，起动时是否显示
            if (!GlobalVariablesModel.ReadOnlySettings.m_bExtendIndexFileSetting)
            {
                btnOutputIndex.Visibility = Visibility.Hidden;
            }
            else
            {
                btnOutputIndex.Visibility = Visibility.Visible;
            }
            // Registers this view with the workspace singleton; WindowUnLoaded removes it again.
            WorkSpaceInstance.Instance.setConfigMetaDataSettingView(this);

            // Moving or deactivating the main window closes the field-type menu. Both
            // subscriptions are removed in WindowUnLoaded, so an unloaded view is not kept alive
            // by them.
            App.mainWin.LocationChanged += Window_LocationChanged;
            App.mainWin.Deactivated += Window_Deactivated;

            // The save button is enabled from a comparison of the read-only and working profiles,
            // together with the view model's modify flag; TextBoxCsv_TextChanged repeats the same
            // call after each separator edit.
            ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, VM.m_bIsDocumentTypeModify);
        }

        /// <summary>
        /// 移除页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowUnLoaded(object sender, RoutedEventArgs ex)
        {
            // Mirrors WindowLoaded: the same two handlers are detached and the workspace
            // registration is dropped.
            App.mainWin.LocationChanged -= Window_LocationChanged;
            App.mainWin.Deactivated -= Window_Deactivated;
            WorkSpaceInstance.Instance.DelConfigMetaDataSettingView();
        }

        /// <summary>
        /// 画面表示属性标签文字列
        /// </summary>
        private void SetFieldValuePropertiesLabel()
        {
            // Each label is a resource string followed by the colon resource; the four
            // enforce-unique labels share the same text, and so do the two decimal-places labels.
            this.SPSTypeLabelTxt.Text = Properties.Strings.ConfigMetaDataAttributeType + Properties.Strings.LabelColon;
            this.SPSStrEnforceLabelTxt.Text = Properties.Strings.SPSEnforceUniqueText + Properties.Strings.LabelColon;
            this.SPSNumEnforceLabelTxt.Text = Properties.Strings.SPSEnforceUniqueText + Properties.Strings.LabelColon;
            this.SPSCurEnforceLabelTxt.Text = Properties.Strings.SPSEnforceUniqueText + Properties.Strings.LabelColon;
            this.SPSDateEnforceLabelTxt.Text = Properties.Strings.SPSEnforceUniqueText + Properties.Strings.LabelColon;
            this.SPSNumDeciPlaceLabTxt.Text = Properties.Strings.SPSDeciPlacesText + Properties.Strings.LabelColon;
            this.SPSCurDeciPlaceLabTxt.Text = Properties.Strings.SPSDeciPlacesText + Properties.Strings.LabelColon;
            this.SPSNumShowAsPerLabTxt.Text = Properties.Strings.SPSShowAsPerText + Properties.Strings.LabelColon;
            this.SPSCurFormatLabTxt.Text = Properties.Strings.SPSCurrencyFormatText + Properties.Strings.LabelColon;
            this.SPSDateFormatLabelTxt.Text = Properties.Strings.SPSDateTimeFormatText + Properties.Strings.LabelColon;
            this.SPSDateDisplayFormatLabelTxt.Text = Properties.Strings.SPSDateDisplayFormatText + Properties.Strings.LabelColon;
        }

        /// <summary>
        /// btnMenu窗口丢焦点时关闭菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenuLostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus closes the menu through the view model's ContextMenuIsOpen flag and
            // records how it was closed.
            isbtnMenuLostFoucs = true;
            VM.ContextMenuIsOpen = false;
        }

        /// <summary>
        /// 窗口变动时关闭菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Moving the main window closes the menu so it does not stay at its old screen
            // position.
            isbtnMenuLostFoucs = true;
            VM.ContextMenuIsOpen = false;
        }
        private void Window_Deactivated(object sender, EventArgs e)
        {
            // Deactivating the main window closes the menu in the same way as a move.
            isbtnMenuLostFoucs = true;
            VM.ContextMenuIsOpen = false;
        }

        /// <summary>
        /// TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs after every text change of a number box and works with TextBoxNumber_Error,
            // which may have queued a replacement value in oldNum.
            TextBox numberTbx = sender as TextBox;
            long tempVal = 0;

            // A pending restore from the Error handler is consumed first. The write is deferred
            // through the dispatcher because setting Text inside TextChanged would raise
            // TextChanged again while the current change is still running. When the deferred write
            // lands, this handler runs again, parses the restored text and records it.
            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = oldNum;
                }));
                return;
            }
            // Text that does not parse as a long, such as an empty box, letters or a value beyond
            // the long range, is reverted to this box's last good text, or to "1" if it has none.
            // Example: "12" followed by "12a" restores "12".
            if (!long.TryParse(numberTbx.Text, out tempVal))
            {
                oldNum = lastNums.ContainsKey(numberTbx) ? lastNums[numberTbx] : "1";
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = oldNum;
                }));
                return;
            }
            // Accepted text becomes both the shared fallback and this box's own entry in lastNums.
            oldNum = numberTbx.Text;
            lastNums[numberTbx] = numberTbx.Text;
        }

        /// <summary>
        /// 数值文本バリデート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxNumber_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Acts only when IntValidationRule has flagged a bad value, and clears that flag at
            // the end, so each validation failure is handled once.
            if (IntValidationRule.IsNumberValidWrong)
            {
                TextBox baseTextBox = sender as TextBox;

                // An empty error content, or exactly "0", restores "1" on the next TextChanged.
                if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.ToString().Equals("0"))
                {
                    isNeedRestoreText = true;
                    oldNum = "1";
                }
                else
                {
                    long tempVal = 0;
                    // Content that is not a long, or that starts with "0", keeps the box's current
                    // text if that text parses; otherwise no restore is queued and the TextChanged
                    // fallback applies.
                    if (!long.TryParse(e.Error.ErrorContent.ToString(), out tempVal) || e.Error.ErrorContent.ToString().StartsWith("0"))
                    {
                        if (long.TryParse(baseTextBox.Text.ToString(), out tempVal))
                        {
                            isNeedRestoreText = true;
                            oldNum = baseTextBox.Text;
                        }
                    }
                    else if (tempVal < 1)
                    {
                        isNeedRestoreText = true;
                        oldNum = 1.ToString();
                    }
                    else if (tempVal > 9999)
                    {
                        isNeedRestoreText = true;
                        oldNum = 9999.ToString();
                    }
                }
                IntValidationRule.IsNumberValidWrong = false;
            }
        }

        /// <summary>
        /// 点击背景菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MetaDataDownMoseDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the background hides the test-string border and the background overlay if
            // either is showing, then closes the field-type menu.
            if (TestStringBorder.Visibility == Visibility.Visible || VM.BackgroudShow == Visibility.Visible)
            {
                TestStringBorder.Visibility = Visibility.Hidden;
                VM.BackgroudShow = Visibility.Hidden;
            }
            isbtnMenuLostFoucs = true;
            VM.ContextMenuIsOpen = false;
        }

        /// <summary>
        /// 背景点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBackGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        #endregion 事件
        #region 方法

        /// <summary>
        /// 判断区域化设定是否可见
        /// </summary>
        private void CheckDefineAreaVisible()
        {
            // The define-area button is shown for OCR, barcode, manual-entry and JSON-parsing
            // fields and collapsed for every other type.
            if (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR ||
                VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE ||
                VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY ||
                VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING ||
                VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
            {
                DefineAreaButton.Visibility = Visibility.Visible;
            }
            else
            {
                DefineAreaButton.Visibility = Visibility.Collapsed;
            }

            // Only choice-list fields show the choice setup button.
            if (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST)
            {
                ChoiceSetupButton.Visibility = Visibility.Visible;
            }
            else
            {
                ChoiceSetupButton.Visibility = Visibility.Collapsed;
            }
            // For a split field the referenced source field decides which panel appears: a source
            // split by CHAR or WORD shows the split-number panel, any other split type shows the
            // length-range panel, and a missing source or one without split use shows neither.
            if (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.SPLIT)
            {
                Field field = ConfigDocTypeFunc.FindFieldById(VM.m_UsingdocumentProfileInfo, VM.m_Field.m_strRefSplitFieldID);
                if (field != null && ConfigCheckFunc.IsFieldUseSplit(field))
                {
                    if (field.SplitSetting.Type == SPLITTYPE.CHAR || field.SplitSetting.Type == SPLITTYPE.WORD)
                    {
                        this.SplitNumStackPanel.Visibility = Visibility.Visible;
                        this.SplitLengthRangeStackPanel.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.SplitNumStackPanel.Visibility = Visibility.Collapsed;
                        this.SplitLengthRangeStackPanel.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    this.SplitNumStackPanel.Visibility = Visibility.Collapsed;
                    this.SplitLengthRangeStackPanel.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.SplitNumStackPanel.Visibility = Visibility.Collapsed;
                this.SplitLengthRangeStackPanel.Visibility = Visibility.Collapsed;
            }
            // The visibilities above may have changed which control sits beside btnMenu, so its
            // width is recalculated.
            AdjustBtnMenuWidth();
        }

        /// <summary>
        /// Public so that other code can re-evaluate the delete button. The first step can only
        /// turn delete on; every later check can only turn it off, so the order of the checks
        /// matters.
        /// </summary>
        public void CheckDeleteButtonIsEnable()
        {
            //保存済みは削除ボタンをグレーアウトにします。

            if (!(m_bIsJobSave) && VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
            {
                VM.FieldToDeleteEnable = true;
            }

            // 削除したい項目が他の項目設定で引用された場合は、削除すくできません。
            //[分割項目], [結合項目] , [Ocr-Barcode-Lookup項目], [archived項目]
            if (VM.IsFieldUsingForSplit())
            {
                VM.FieldToDeleteEnable = false;
                return;
            }
            if (VM.IsFieldUsingForJSONValue())
            {
                VM.FieldToDeleteEnable = false;
                return;
            }

            // Any field whose combination list contains the current field's ID blocks deletion.
            // The break leaves only the inner loop, so the outer loop still visits the remaining
            // fields, which cannot turn delete back on.
            foreach (Field field in VM.m_UsingdocumentProfileInfo.FieldSettingsList)
            {


                foreach (String str in field.m_strCombinationMetaDataIDList)
                {
                    if (str == VM.m_Field.m_strFieldID)
                    {
                        VM.FieldToDeleteEnable = false;
                        break;
                    }
                }
            }

            //databaseLookup時的現在択しているfiledで使用していないか
            bool IsUsedOtherField = false;
            // Only a field that has both a lookup table and a choice field set can be borrowed;
            // another field borrows it when it is a DATABASE_LOOKUP field whose source ID equals
            // this field's ID.
            if (VM.m_Field.DatabaseLookup.m_strTable != string.Empty && VM.m_Field.DatabaseLookup.m_strChoiceField != string.Empty)
            {
                for (int k = 0; k < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; k++)
                {
                    if (VM.m_UsingdocumentProfileInfo.FieldSettingsList[k].m_bIsUsingDatabaseLookupFromOtherFieldID == VM.m_Field.m_strFieldID &&
                        VM.m_UsingdocumentProfileInfo.FieldSettingsList[k].m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP)
                    {
                        VM.FieldToDeleteEnable = false;
                        IsUsedOtherField = true;
                        break;
                    }
                }
            }
            // A borrowed field cannot edit its database setup. Otherwise setup is available only
            // when the database-lookup checkbox is ticked and the field is manual entry, OCR or
            // barcode.
            if (IsUsedOtherField)
            {
                DatabaseSetup.IsEnabled = false;
            }
            else
            {
                if (this.DatabaseLookupCheckBox.IsChecked == true && (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY
                     || VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR || VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE))
                {
                    DatabaseSetup.IsEnabled = true;
                }
                else
                {
                    DatabaseSetup.IsEnabled = false;
                }
            }

        }

        /// <summary>
        /// 检查menuItem是否可用
        /// </summary>
        public void CheckMenuItemIsEnable()
        {
            // A page image recorded for the field at under 200 dpi rules out zone-based types:
            // OCR, barcode and JSON parsing. A field with no page file name skips this check.
            if (VM.m_Field.FieldImage.m_strPageFileName != String.Empty && VM.m_Field.FieldImage.m_iPageDpi < 200)
            {
                MItemOCRZone.IsEnabled = false;
                MItemBarcodeZone.IsEnabled = false;
                //読取り区域解像度200dpi未満であれば、JSON抽出処理不可
                MItemJSONParsing.IsEnabled = false;
            }

            // The OCR zone item is disabled when the edition check in GlobalVariablesModel returns
            // false and the document separator uses OCR.
            if (!GlobalVariablesModel.IsPSCProVersion() && VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep)
            {
                MItemOCRZone.IsEnabled = false;
            }

            // When ConfigCheckFunc reports that the current field qualifies for database lookup,
            // every type that takes its value from elsewhere is disabled. Otherwise they are
            // enabled, except combination, split and JSON value, which follow the view model's
            // usage checks for this field.
            if (ConfigCheckFunc.CanFieldSetupDatabaseLookup(VM.m_Field))
            {
                MItemSystem.IsEnabled = false;
                MItemChoiceList.IsEnabled = false;
                MItemDatabaseLookup.IsEnabled = false;
                MItemCombinationMetaData.IsEnabled = false;
                MItemSplitMetaData.IsEnabled = false;
                MItemJSONValueMetaData.IsEnabled = false;
            }
            else
            {
                MItemSystem.IsEnabled = true;
                MItemChoiceList.IsEnabled = true;
                MItemDatabaseLookup.IsEnabled = true;
                if (VM.IsFieldUsingForCombination())
                {
                    MItemCombinationMetaData.IsEnabled = false;
                }
                else
                {
                    MItemCombinationMetaData.IsEnabled = true;
                }
                MItemSplitMetaData.IsEnabled = !VM.IsFieldUsingForSplit();
                MItemJSONValueMetaData.IsEnabled = !VM.IsFieldUsingForJSONValue();
            }
            // The submenus are rebuilt from scratch on each call; clearing them first keeps
            // entries from piling up across opens, and handlers are attached only to the items
            // just created, so no item gets two subscriptions.
            try
            {
                //用户变量
                List<string> UserlstSysVar = Utilities.GetSystemAllVariables(EnvironmentVariableTarget.User);
                //系统变量
                List<string> MachinelstSysVar = Utilities.GetSystemAllVariables(EnvironmentVariableTarget.Machine);
                // Each user-level environment variable name becomes one item; clicking it makes
                // the field a SYSTEM field through MenuDataItemUser_Click.
                MItemUser.Items.Clear();
                for (int i = 0; i < UserlstSysVar.Count; i++)
                {
                    MenuItem menuItem = new MenuItem();
                    menuItem.Header = UserlstSysVar[i];
                    MItemUser.Items.Add(menuItem);
                }
                for (int i = 0; i < MItemUser.Items.Count; i++)
                {
                    MenuItem menuItem = MItemUser.Items[i] as MenuItem;
                    menuItem.Click += new RoutedEventHandler(MenuDataItemUser_Click);
                }

                MItemMachine.Items.Clear();
                for (int i = 0; i < MachinelstSysVar.Count; i++)
                {
                    //删除系统变量中的UserName项
                    if (String.Compare(MachinelstSysVar[i], "UserName", true) != 0)
                    {
                        //将系统变量赋值给菜单栏，以头结的形式。
                        MenuItem menuItem = new MenuItem();
                        menuItem.Header = MachinelstSysVar[i];
                        menuItem.IsCheckable = true;
                        MItemMachine.Items.Add(menuItem);
                    }
                }
                //展示菜单栏上面系统变量中的内容
                for (int i = 0; i < MItemMachine.Items.Count; i++)
                {
                    MenuItem menuItem = MItemMachine.Items[i] as MenuItem;
                    menuItem.Click += new RoutedEventHandler(MenuDataItemMachine_Click);
                }

                // Lists every field that qualifies for database lookup and has a table, as
                // "name-table". Its children are the source's choice fields, and parent and child
                // both carry the source field's ID as Name, so the click handler gets the same ID
                // whichever level is clicked.
                MItemDatabaseLookup.Items.Clear();
                MenuItem menuItemdatabaseLookup = new MenuItem();
                for (int j = 0; j < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; j++)
                {
                    //かつ相関値提取ロジックと区切り位置調整ロジックを除外するため
                    //选项item放在ocr，barcode，handwritingstamp与databaselookup的item里
                    if (ConfigCheckFunc.CanFieldSetupDatabaseLookup(VM.m_UsingdocumentProfileInfo.FieldSettingsList[j]) && VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].DatabaseLookup.m_strTable != string.Empty)
                    {
                        MenuItem menuItemChild = new MenuItem();
                        String strTemp = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldName + "-" + VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].DatabaseLookup.m_strTable;
                        try
                        {
                            // Headers longer than 64 characters are cut to 60 plus "...": a
                            // 70-character "name-table" text is shown as 63 characters.
                            if (strTemp.Length > 64)
                            {
                                strTemp = strTemp.Substring(0, 60);
                                menuItemChild.Header = strTemp + "...";
                            }
                            else
                            {
                                menuItemChild.Header = strTemp;
                            }
                        }
                        catch (Exception ex)
                        {
                            menuItemChild.Header = strTemp;
                            //日志写入
                            LoggerPSC.Default.Error("btnMenu_Click Menuitem.ErrorCode:" + ex.Message);
                        }
                        menuItemChild.Name = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldID;
                        for (int i = 0; i < VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].DatabaseLookup.m_strChoiceFieldList.Count; i++)
                        {
                            MenuItem menuItemChildSub = new MenuItem();
                            menuItemChildSub.Header = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].DatabaseLookup.m_strChoiceFieldList[i];
                            menuItemChildSub.Name = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldID;
                            menuItemChild.Items.Add(menuItemChildSub);
                        }
                        MItemDatabaseLookup.Items.Add(menuItemChild);
                    }
                }
                // Click is attached to the parent items only. MenuItem.Click is a bubbling routed
                // event, so a click on a child reaches its parent's handler with the child as
                // OriginalSource.
                for (int i = 0; i < MItemDatabaseLookup.Items.Count; i++)
                {
                    MenuItem menuItem = MItemDatabaseLookup.Items[i] as MenuItem;
                    menuItem.Click += new RoutedEventHandler(MenuDataItemCombinationDatabaseLookup_Click);
                }
                // With no source field available the lookup submenu is disabled rather than left
                // empty.
                if (MItemDatabaseLookup.Items.Count == 0)
                {
                    MItemDatabaseLookup.IsEnabled = false;
                }

                MItemCombinationMetaData.Items.Clear();
                // Combination candidates are all fields except combination fields and the current
                // field. Candidates already in the current field's ID list are shown checked, and
                // StaysOpenOnClick lets several be toggled in one visit.
                for (int j = 0; j < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; j++)
                {
                    //計算値字段本身除外
                    //itemに乗っている項目一覧を編集します。
                    // そして、通常通りバインディング字段、Choice値提取、手動入力、計算値字段以外を追加する
                    //结合字段之间不能相互结合，而且计算值字段也不能添加到结合字段里面
                    if (VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_FieldType != DocumentTypeBean.FIELD_TYPE.COMBINATION&&
                        VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldID != VM.m_Field.m_strFieldID)
                    {
                        MenuItem menuItemChild = new MenuItem();
                        menuItemChild.Header = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldName;
                        menuItemChild.Name = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldID;
                        //選択した項目をチェック状況変更する
                        for (int k = 0; k < VM.m_Field.m_strCombinationMetaDataIDList.Count; k++)
                        {
                            if (VM.m_Field.m_strCombinationMetaDataIDList[k].Equals(menuItemChild.Name))
                            {
                                menuItemChild.IsChecked = true;
                            }
                        }
                        menuItemChild.StaysOpenOnClick = true;
                        MItemCombinationMetaData.Items.Add(menuItemChild);
                    }
                }
                if (MItemCombinationMetaData.Items.Count == 0)
                {
                    MItemCombinationMetaData.IsEnabled = false;
                }
                else
                {
                    // A separator and a Done item follow the candidates; Done closes the menu
                    // through MItemButtonModeDone_click.
                    MenuItem menuItemChildDone = new MenuItem();
                    menuItemChildDone.Header = TELDANEX.AlnoRix.Capture.Properties.Strings.ButtonModeDone;
                    menuItemChildDone.Click += new RoutedEventHandler(this.MItemButtonModeDone_click);
                    if (MItemCombinationMetaData.Items.Count < 1)
                    {
                        menuItemChildDone.IsEnabled = false;
                    }
                    MItemCombinationMetaData.Items.Add(new System.Windows.Controls.Separator());
                    MItemCombinationMetaData.Items.Add(menuItemChildDone);

                    // Only items with a Name get the toggle handler: the Done item has no Name,
                    // and the separator is not a MenuItem, so the cast gives null and it is
                    // skipped.
                    for (int i = 0; i < MItemCombinationMetaData.Items.Count; i++)
                    {
                        MenuItem menuItem = MItemCombinationMetaData.Items[i] as MenuItem;

                        if (menuItem != null && (!string.IsNullOrEmpty(menuItem.Name)))
                        {
                            menuItem.Click += new RoutedEventHandler(MenuDataItemCombinationMetaData_Click);
                        }
                    }
                }
                // Split and JSON-value submenus are filled last. Any exception in this block is
                // logged, which can leave the menus partly rebuilt.
                FillSplitMenuItems();
                FillJSONValueMenuItems();
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to SetFieldList.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LengthBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same logic as NumberTextBox_TextChanged, sharing isNeedRestoreText, oldNum and
            // lastNums; it is paired with TextBoxLenNumber_Error.
            TextBox numberTbx = sender as TextBox;
            long tempVal = 0;

            if (isNeedRestoreText)
            {
                isNeedRestoreText = false;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = oldNum;
                }));
                return;
            }
            if (!long.TryParse(numberTbx.Text, out tempVal))
            {
                oldNum = lastNums.ContainsKey(numberTbx) ? lastNums[numberTbx] : "1";
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = oldNum;
                }));
                return;
            }
            oldNum = numberTbx.Text;
            lastNums[numberTbx] = numberTbx.Text;
        }
        /// <summary>
        /// 数值文本バリデート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxLenNumber_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Upper bound 255, read from the box text parsed as int (0 when it does not parse). An
            // empty or "0" error content restores "1"; a box value above 255 restores "255", so
            // "300" becomes "255".
            if (IntValidationRule.IsNumberValidWrong)
            {
                try
                {
                    TextBox baseTextBox = sender as TextBox;
                    int reasltnumber = 0;
                    int.TryParse(baseTextBox.Text.ToString(), out reasltnumber);
                    if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.Equals("0") || reasltnumber > 255)
                    {
                        isNeedRestoreText = true;
                        if (reasltnumber > 255)
                            oldNum = 255.ToString();
                        else
                            oldNum = "1";
                    }
                    else
                    {
                        //空白以外は数値項目が設定される
                        long tempVal = 0;
                        if (long.TryParse(baseTextBox.Text.ToString(), out tempVal))
                        {
                            isNeedRestoreText = true;
                            oldNum = baseTextBox.Text;
                        }
                    }

                    IntValidationRule.IsNumberValidWrong = false;
                }
                catch (Exception ex)
                {
                    //日志写入
                    LoggerPSC.Default.Error("TextBoxLenNumber_Error.ErrorCode:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NuermicBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Like the number handler but with its own flag and NumericoldNum and no per-box
            // history. Text that is not a long, including decimals such as "1.5", is reverted to
            // the last accepted text of whichever numeric box changed most recently.
            TextBox numberTbx = sender as TextBox;
            long tempVal = 0;

            if (isNumericNeedRestoreText)
            {
                isNumericNeedRestoreText = false;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = NumericoldNum;
                }));
                return;
            }
            if (!long.TryParse(numberTbx.Text, out tempVal))
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = NumericoldNum;
                }));
                return;
            }
            NumericoldNum = numberTbx.Text;
        }
        /// <summary>
        /// 数值文本バリデート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxNuerNumber_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // The box text is read as a double and clamped to ±2,000,000,000: "3000000000"
            // restores "2000000000" and "-2500000000" restores "-2000000000". An empty or "0"
            // error content restores "1".
            if (IntValidationRule.IsNumberValidWrong)
            {
                try
                {
                    TextBox baseTextBox = sender as TextBox;
                    double reasltnumber = 0;
                    double.TryParse(baseTextBox.Text.ToString(), out reasltnumber);
                    if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.Equals("0") || reasltnumber > 2000000000 || reasltnumber < -2000000000)
                    {
                        isNumericNeedRestoreText = true;
                        if (reasltnumber > 2000000000)
                            NumericoldNum = "2000000000";
                        else if (reasltnumber < -2000000000)
                            NumericoldNum = "-2000000000";
                        else
                            NumericoldNum = "1";
                    }
                    else
                    {
                        //空白以外は数値項目が設定される
                        long tempVal = 0;
                        if (long.TryParse(baseTextBox.Text.ToString(), out tempVal))
                        {
                            isNumericNeedRestoreText = true;
                            NumericoldNum = baseTextBox.Text;
                        }
                    }

                    IntValidationRule.IsNumberValidWrong = false;
                }
                catch (Exception ex)
                {
                    //日志写入
                    LoggerPSC.Default.Error("TextBoxNuerNumber_Error.ErrorCode:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// TextChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same flow as NumberTextBox_TextChanged with the split flag and SplitoldNum; lastNums
            // still supplies the per-box fallback.
            TextBox numberTbx = sender as TextBox;
            long tempVal = 0;

            if (isSplitNoNeedRestoreText)
            {
                isSplitNoNeedRestoreText = false;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = SplitoldNum;
                }));
                return;
            }
            if (!long.TryParse(numberTbx.Text, out tempVal))
            {
                SplitoldNum = lastNums.ContainsKey(numberTbx) ? lastNums[numberTbx] : "1";
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    numberTbx.Text = SplitoldNum;
                }));
                return;
            }
            SplitoldNum = numberTbx.Text;
            lastNums[numberTbx] = numberTbx.Text;
        }
        /// <summary>
        /// 数值文本バリデート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxSplitNumber_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Split counts are capped at 3741: a box value of 5000 restores "3741", and an empty
            // or "0" error content restores "1".
            if (IntValidationRule.IsNumberValidWrong)
            {
                try
                {
                    TextBox baseTextBox = sender as TextBox;
                    double reasltnumber = 0;
                    double.TryParse(baseTextBox.Text.ToString(), out reasltnumber);
                    if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.Equals("0") || reasltnumber > 3741)
                    {
                        isSplitNoNeedRestoreText = true;
                        if (reasltnumber > 3741)
                            SplitoldNum = "3741";
                        else
                            SplitoldNum = "1";
                    }
                    else
                    {
                        //空白以外は数値項目が設定される
                        long tempVal = 0;
                        if (long.TryParse(baseTextBox.Text.ToString(), out tempVal))
                        {
                            isSplitNoNeedRestoreText = true;
                            SplitoldNum = baseTextBox.Text;
                        }
                    }

                    IntValidationRule.IsNumberValidWrong = false;
                }
                catch (Exception ex)
                {
                    //日志写入
                    LoggerPSC.Default.Error("TextBoxSplitNumber_Error.ErrorCode:" + ex.Message);
                }
            }
        }


        #region 元数据字段名
        /// <summary>
        /// 字段名称输入0长时判断重复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldNameTextBlock_LostFocus(object sender, RoutedEventArgs e)
        {
            // Trims the box text, then validates the model's name, VM.m_Field.m_strFieldName,
            // rather than the box text.
            TextBox tb = sender as TextBox;
            //用于字段名输入调整判断

            tb.Text = tb.Text.Trim();
            if (VM.m_Field.m_strFieldName.Equals(String.Empty))
            {
                // After the error message, focus goes back to the name box at Background priority,
                // so it runs once the focus change that raised LostFocus has finished; a direct
                // Focus call here would compete with that change.
                Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgNotSetFieldName, Util.Const.MESSAGE_TYPE.ERROR);

                m_bIsFieldNameNotSet = true;
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
                {
                    FieldTypeName.Focus();
                    FieldTypeName.SelectAll();

                }));
                return;
            }
            //相同的字段名无法声明
            for (int i = 0; i < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++)
            {
                if (VM.m_Field.m_strFieldName == VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldName && VM.m_Field.m_strFieldID != VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldID)
                {
                    Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgConfigMetaDataSameFieldName, Util.Const.MESSAGE_TYPE.ERROR);

                    m_bIsFieldNameSame = true;
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
                    {
                        FieldTypeName.Focus();
                        FieldTypeName.SelectAll();

                    }));
                    return;
                }
            }

        }
        #endregion 元数据字段名
        #region 区域化设定


        /// <summary>
        /// 设置拖拽可视区域
        /// </summary>
        /// <param name="lbi"></param>
        /// <param name="e"></param>
        private void SetAdornerVisible(ListBoxItem lbi, DragEventArgs e)
        {
            // Marks where a dropped row would land. absolutePoint is the hovered row's vertical
            // midpoint in list coordinates: above it sets AdornerVisible (insert before), from the
            // midpoint down to the row's bottom sets AdornerVisibleAfter (insert after).
            try
            {
                if (m_bIsJobSave)
                    return;
                // Example: a row whose top is at 100 with height 40 has its midpoint at 120; a
                // cursor at 110 marks before, one at 130 marks after, and one at 150 changes
                // neither flag.
                Point relativePoint = e.GetPosition(FieldIndexList);
                Point absolutePoint = FieldIndexList.PointFromScreen(lbi.PointToScreen(new Point(0, lbi.ActualHeight / 2)));//获取当前元素的屏幕坐标点

                ConfigViewFieldUIPartsViewModel color = e.Data.GetData(typeof(ConfigViewFieldUIPartsViewModel)) as ConfigViewFieldUIPartsViewModel;
                ConfigViewFieldUIPartsViewModel BeforeColor = currentEnterItem.DataContext as ConfigViewFieldUIPartsViewModel;
                Collection<ConfigViewFieldUIPartsViewModel> title = VM.FieldIndeSource;

                int indexFieldInfoChoice = FieldIndexList.Items.IndexOf(color);
                int indexFieldInfoChoiceBefore = FieldIndexList.Items.IndexOf(BeforeColor);

                // The hovered row's data item is not among the list's items, so no position can be
                // marked.
                if (indexFieldInfoChoiceBefore < 0)
                {
                    return;
                }
                if (color != null && title != null)
                {
                    int count = title.Count;
                    // Hovering the dragged row itself shows no marker; in every case the dragged
                    // row's own flags are cleared.
                    if (indexFieldInfoChoice == indexFieldInfoChoiceBefore)
                    {
                        color.AdornerVisible = false;
                        color.AdornerVisibleAfter = false;
                    }
                    else if (indexFieldInfoChoiceBefore != count - 1)
                    {
                        color.AdornerVisible = false;
                        color.AdornerVisibleAfter = false;
                        if (relativePoint.Y > 0 && relativePoint.Y <= absolutePoint.Y)
                        {
                            title[indexFieldInfoChoiceBefore].AdornerVisible = true;
                            title[indexFieldInfoChoiceBefore].AdornerVisibleAfter = false;
                        }
                        else if (relativePoint.Y > absolutePoint.Y && relativePoint.Y <= (absolutePoint.Y + lbi.ActualHeight / 2))
                        {
                            title[indexFieldInfoChoiceBefore].AdornerVisible = false;
                            title[indexFieldInfoChoiceBefore].AdornerVisibleAfter = true;
                        }
                    }
                    else if (indexFieldInfoChoiceBefore == count - 1)
                    {
                        color.AdornerVisible = false;
                        color.AdornerVisibleAfter = false;
                        if (relativePoint.Y > 0 && relativePoint.Y <= absolutePoint.Y)
                        {
                            title[indexFieldInfoChoiceBefore].AdornerVisible = true;
                            title[indexFieldInfoChoiceBefore].AdornerVisibleAfter = false;
                        }
                        else if (relativePoint.Y > absolutePoint.Y && relativePoint.Y <= (absolutePoint.Y + lbi.ActualHeight / 2))
                        {
                            title[indexFieldInfoChoiceBefore].AdornerVisible = false;
                            title[indexFieldInfoChoiceBefore].AdornerVisibleAfter = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to SetFieldList.ErrorCode:" + ex.Message);
            }
        }
        //获取目标列表
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            //判断当前元素是否为目标元素
            if (o is ScrollViewer)
            { return o; }
            // Depth-first search of the visual tree that returns the first ScrollViewer met in
            // child order, or the element itself if it already is one, and null when none is
            // found.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                //遍历当前元素的可视树的第i个元素
                var child = VisualTreeHelper.GetChild(o, i);
                //递归调用，判断是否为目标元素
                var result = GetScrollViewer(child);
                //如果result不为null，则为目标元素
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        // PreviewDragOver
        // ドラッグ中のオブジェクトがTreeViewItem or ListBoxItem上に乗っかったとき
        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Scrolls the list while the pointer is dragged near its edges, then passes the event
            // to SetAdornerVisible for the row the drag last entered.
            try
            {
                //获取屏幕的高（当前元素到顶端）
                ScrollViewer src = GetScrollViewer(FieldIndexList) as ScrollViewer;
                double verticalOffset = 0;
                if (src != null)
                {
                    verticalOffset = src.VerticalOffset;//获取垂直偏移
                }
                // Translating the list's origin into its own coordinates gives 0, so tempTop is 0
                // and tempBottom equals the list's ActualHeight.
                double tempTop = FieldIndexList.TranslatePoint(new Point(0, 0), FieldIndexList).Y;//获取绝对坐标位置
                double tempBottom = tempTop + FieldIndexList.ActualHeight;//下限(用当前元素的绝对坐标加上当前元素的高)
                double verticalOffset2 = verticalOffset;
                Point currentPoint = e.GetPosition(FieldIndexList);
                // Within 10 pixels of either edge the offset moves by 0.1 per drag-over event, so
                // the speed depends on how often the event fires. With a 300-pixel list, a pointer
                // at y=295 scrolls down and one at y=5 scrolls up.
                if (currentPoint.Y > tempTop && tempTop + 10 > currentPoint.Y)//如果如果鼠标当前坐标大于绝对坐标，并且绝对坐标加十大于鼠标当前坐标
                {//说明鼠标在当前元素上方有10的偏差
                    verticalOffset2 = verticalOffset - 0.1;//偏移-0.1
                }
                else if (tempBottom - 10 < currentPoint.Y && currentPoint.Y < tempBottom)
                {//鼠标在当前元素底部上方10的偏差，让元素下滑
                    verticalOffset2 = verticalOffset + 0.1;//偏移加0.1
                }
                //偏移位置
                src.ScrollToVerticalOffset(verticalOffset2);
                // Scrolling above still runs for a saved job; only the copy effect and the drop
                // markers are withheld.
                if (m_bIsJobSave)
                    return;
                e.Effects = DragDropEffects.Copy;
                if (null != currentEnterItem)
                    SetAdornerVisible(currentEnterItem, e);
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to SetFieldList.ErrorCode:" + ex.Message);
            }
        }
        /// <summary>
        /// listview拖拽事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linedList_DragEnter(object sender, DragEventArgs e)
        {
            // The sender is the ListBoxItem being entered; it is stored as the drop target that
            // OnDragOver and OnDrop read.
            try
            {
                if (m_bIsJobSave)
                    return;
                currentEnterItem = sender as ListBoxItem;
                SetAdornerVisible(currentEnterItem, e);
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to linedList_DragEnter.ErrorCode:" + ex.Message);
            }
        }

        // DragLeave
        // ドラッグ中のオブジェクトがTreeViewItem上から出たとき
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            // Clears the before and after markers of every row in the view model's list.
            try
            {

                Collection<ConfigViewFieldUIPartsViewModel> title = VM.FieldIndeSource;
                if (title != null)
                {
                    for (int i = 0; i < title.Count; i++)
                    {
                        title[i].AdornerVisible = false;
                        title[i].AdornerVisibleAfter = false;

                    }
                }
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to SetFieldList.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// 目渡区切改行指定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxCsv_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Validates and stores the CSV separator for the output index as the user types.
            try
            {
                TextBox numberTbx = sender as TextBox;
                char[] array = numberTbx.Text.ToCharArray();
                foreach (char x in array)
                {
                    // Only printable ASCII from space to '~' is allowed, and a double quote is
                    // rejected. Any other character clears the whole box through a deferred write:
                    // "," is kept, while a tab, a non-ASCII letter or '"' empties the box.
                    if (x > '~' || x < ' ' || x == '"')
                    {
                        e.Handled = true;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                        {
                            numberTbx.Text = string.Empty;
                        }));
                        return;
                    }
                }
                // A single space is stored as the token "SPACE"; any other text, including an
                // empty box, is stored as typed.
                if (numberTbx.Text == " ")
                {
                    VM.m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator = "SPACE";
                }
                else
                {
                    VM.m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator = numberTbx.Text;
                }

                // Each accepted edit recomputes whether the profile differs from its read-only
                // copy, which decides whether saving is enabled.
                ToolButtonView.SaveButton.IsEnabled = Utilities.Instance.IsDocumentTypeModify(VM.m_ReadOnlydocumentProfile, VM.m_UsingdocumentProfileInfo, ToolButtonView.SaveButton.IsEnabled);
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to TextBoxCsv_TextChanged.ErrorCode:" + ex.Message);
            }
        }
        #endregion 区域化设定



        /// <summary>
        /// 字段定义放下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Hit-tests the drop point first; a drop outside any visual of the list does
                // nothing.
                Point currentPoint = e.GetPosition(FieldIndexList);

                HitTestResult result = VisualTreeHelper.HitTest(FieldIndexList, currentPoint);
                if (result == null)
                {
                    return;
                }
                ConfigViewFieldUIPartsViewModel color = e.Data.GetData(typeof(ConfigViewFieldUIPartsViewModel)) as ConfigViewFieldUIPartsViewModel;
                ConfigViewFieldUIPartsViewModel BeforeColor = currentEnterItem.DataContext as ConfigViewFieldUIPartsViewModel;
                Collection<ConfigViewFieldUIPartsViewModel> title = VM.FieldIndeSource;

                // Positions come from FieldIndexList.Items but are applied to FieldSettingsList,
                // so both lists must hold the fields in the same order.
                int indexFieldInfoChoice = FieldIndexList.Items.IndexOf(color); //First
                int indexFieldInfoChoiceBefore = FieldIndexList.Items.IndexOf(BeforeColor);//Last

                if (indexFieldInfoChoice != indexFieldInfoChoiceBefore)
                {
                    // Moving down: inserting after the removal point leaves the original index
                    // unchanged, so the old copy is removed at indexFieldInfoChoice. Example:
                    // [A,B,C,D], A dropped on C's lower half: insert at 3 gives [A,B,C,A,D],
                    // remove at 0 gives [B,C,A,D].
                    if (indexFieldInfoChoice < indexFieldInfoChoiceBefore)
                    {
                        if (title[indexFieldInfoChoiceBefore].AdornerVisibleAfter)//判断集合里项目指向位置，有向前者
                        {
                            // The inserted object is VM.m_Field, not the dragged row. They match
                            // because a drag starts only from the selected row, and
                            // FieldListSelectionChanged keeps m_Field on the selected field.
                            VM.m_UsingdocumentProfileInfo.FieldSettingsList.Insert(indexFieldInfoChoiceBefore + 1, VM.m_Field);
                        }
                        else if (title[indexFieldInfoChoiceBefore].AdornerVisible)
                        {
                            VM.m_UsingdocumentProfileInfo.FieldSettingsList.Insert(indexFieldInfoChoiceBefore, VM.m_Field);
                        }
                        // Without a marker on the target neither an insert nor a removal happens,
                        // and the list is only refreshed.
                        if (title[indexFieldInfoChoiceBefore].AdornerVisibleAfter || title[indexFieldInfoChoiceBefore].AdornerVisible)
                        {
                            VM.m_UsingdocumentProfileInfo.FieldSettingsList.RemoveAt(indexFieldInfoChoice);
                        }
                        VM.SetFieldSettingList();
                    }
                    else
                    {
                        // Moving up: the insertion sits before the original position and shifts it
                        // by one, so the old copy is at indexFieldInfoChoice + 1. Example:
                        // [A,B,C,D], D dropped on A's upper half: insert at 0 gives [D,A,B,C,D],
                        // remove at 4 gives [D,A,B,C].
                        int tt = indexFieldInfoChoice + 1;
                        if (VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count + 1 > tt)
                        {
                            if (title[indexFieldInfoChoiceBefore].AdornerVisible)
                            {
                                VM.m_UsingdocumentProfileInfo.FieldSettingsList.Insert(indexFieldInfoChoiceBefore, VM.m_Field);
                            }
                            else if (title[indexFieldInfoChoiceBefore].AdornerVisibleAfter)
                            {
                                //判断集合里项目指向位置，有向后者
                                VM.m_UsingdocumentProfileInfo.FieldSettingsList.Insert(indexFieldInfoChoiceBefore + 1, VM.m_Field);
                            }
                            if (title[indexFieldInfoChoiceBefore].AdornerVisibleAfter || title[indexFieldInfoChoiceBefore].AdornerVisible)
                            {
                                VM.m_UsingdocumentProfileInfo.FieldSettingsList.RemoveAt(tt);
                            }
                            VM.SetFieldSettingList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to SetFieldList.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// Clicking the scrollbar closes the field-type menu as well.
        /// </summary>
        private void scrollBarMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isbtnMenuLostFoucs = true;
            VM.ContextMenuIsOpen = false;
        }

        /// <summary>
        /// 拖拽字段定义资讯part
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPreviewListBoxMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts as soon as the pointer moves with the left button held, without a
            // distance threshold, and only from the row that is already selected.
            try
            {
                if (Mouse.LeftButton != MouseButtonState.Pressed)
                {
                    return;
                }

                Point currentPoint = e.GetPosition(FieldIndexList);

                HitTestResult result = VisualTreeHelper.HitTest(FieldIndexList, currentPoint);
                if (result == null)
                {
                    return;
                }

                ListBoxItem item = Utilities.FindVisualParent<ListBoxItem>(result.VisualHit);

                if (item == null || item.Content != FieldIndexList.SelectedItem)
                {
                    return;
                }

                // ドラッグ用Adorner表示
                DragDropAdorner adorner = new DragDropAdorner(item);
                mAdornerLayer = AdornerLayer.GetAdornerLayer(FieldIndexList);
                mAdornerLayer.Add(adorner);

                ConfigViewFieldUIPartsViewModel row = item.Content as ConfigViewFieldUIPartsViewModel;
                DragDrop.DoDragDrop(FieldIndexList, row, DragDropEffects.Move);

                mStartHoverTime = DateTime.MinValue;
                mHoveredItem = null;

                mAdornerLayer.Remove(adorner);
                mAdornerLayer = null;
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to SetFieldList.ErrorCode:" + ex.Message);
            }
        }


        // QueryContinueDrag
        // ドラッグ操作の応答処理
        // ドラッグ中のマウスカーソル位置に応じた
        // Adornerの位置更新、および不完全な展開状態の表示更新を行う
        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // mAdornerLayer is non-null only while a drag started by OnPreviewListBoxMouseMove is
            // running, so drags from elsewhere do no adorner work.
            if (mAdornerLayer != null)
            {
                mAdornerLayer.Update();
                UpdateTreeViewExpandingState();
            }
        }

        // UpdateTreeViewExpandingState
        // ドラッグ中のマウスカーソル位置に応じた
        // TreeViewの不完全な展開状態の表示更新
        // カーソルが折りたたまれたTreeViewItem上に有る時間に応じて
        // TreeViewItemを自動的に展開させる
        private void UpdateTreeViewExpandingState()
        {
            // マウスカーソルのスクリーン座標から
            // TreeView上のカーソル座標を取得
            Win32.POINT pt = new Win32.POINT();
            // The cursor is read in screen coordinates through GetCursorPos and converted into the
            // list's coordinates, because drag events do not report a position here.
            if (Win32.GetCursorPos(ref pt))
            {
                Point hitTestPoint = new Point(pt.X, pt.Y);
                hitTestPoint = FieldIndexList.PointFromScreen(hitTestPoint);

                // 指定座標上のTreeViewItemを探し
                // 折りたたまれている場合
                // マウスが乗って
                // 一定時間が経ったならば展開する
                HitTestResult result =
                    VisualTreeHelper.HitTest(FieldIndexList, hitTestPoint);
                if (result != null)
                {
                    TreeViewItem item = Utilities.FindVisualParent<TreeViewItem>(result.VisualHit);
                    if (item != null)
                    {
                        // The hover timer restarts whenever the pointer reaches a different
                        // TreeViewItem; a collapsed item with children is expanded once the
                        // pointer has stayed on it for more than 2 seconds, for example on the
                        // call made 2.1 seconds after entry.
                        if (mHoveredItem != item)
                        {
                            mHoveredItem = item;
                            mStartHoverTime = DateTime.Now;
                        }
                        else
                        {
                            if ((mHoveredItem.Items.Count > 0) &&
                                (!mHoveredItem.IsExpanded))
                            {
                                if (((DateTime.Now - mStartHoverTime) >
                                    TimeSpan.FromSeconds(2)))
                                {
                                    mHoveredItem.IsExpanded = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 字段规则clikck icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRuleMenu_Initialized(object sender, EventArgs e)
        {
            // Removes the button's own context menu so that a right click does nothing;
            // btnRuleMenu_Click opens contextRuleMenu below the button on a normal click.
            btnRule.ContextMenu = null;
        }

        /// <summary>
        /// 字段规则clikck icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRuleMenu_Click(object sender, RoutedEventArgs e)
        {
            contextRuleMenu.PlacementTarget = btnRule;
            //假如是构造函数里，构建菜单定位方式为左下侧
            contextRuleMenu.Placement = PlacementMode.Bottom;
            //隐藏和显示菜单
            contextRuleMenu.IsOpen = true;
        }

        /// <summary>
        /// 字段规则item clikck
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemRuleAnyCharacter_click(object sender, RoutedEventArgs e)
        {
            // Each rule item appends one regular-expression fragment to VM.FieldRules; "." matches
            // any single character.
            VM.FieldRules += ".";
        }


        /// <summary>
        /// 字段规则item clikck
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemRuleAnyAlphaCharacter_click(object sender, RoutedEventArgs e)
        {
            // Clicking this item and then One Or More builds "[A-Za-z]+", one or more ASCII
            // letters.
            VM.FieldRules += "[A-Za-z]";
        }

        /// <summary>
        /// 字段规则item clikck
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemRuleAnyNumericCharacter_click(object sender, RoutedEventArgs e)
        {
            // Matches a single ASCII digit; followed by "*" it allows zero or more digits.
            VM.FieldRules += "[0-9]";
        }

        /// <summary>
        /// 字段规则item clikck
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemRuleOneOrMore_click(object sender, RoutedEventArgs e)
        {
            // "+" repeats the preceding fragment one or more times, so it only makes sense after
            // another fragment.
            VM.FieldRules += "+";
        }
        /// <summary>
        /// 字段规则item clikck
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemRuleZeroOrMore_click(object sender, RoutedEventArgs e)
        {
            // "*" repeats the preceding fragment zero or more times.
            VM.FieldRules += "*";
        }

        /// <summary>
        /// 字段定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenu_Initialized(object sender, EventArgs e)
        {
            // As with btnRule, the button's own context menu is removed and btnMenu_Click opens
            // contextMenu explicitly.
            btnMenu.ContextMenu = null;
        }

        /// <summary>
        /// 判断字段是否用于“区分”功能。
        /// </summary>
        /// <returns>如果是，弹出确认消息对话框，用户选择否则返回False，并放弃菜单项选择；
        /// 选择是则完成删除对该字段的区分功能关联等操作，返回True，按照完成菜单项选择处理。
        /// 对该字段的不是区分功能用途的选择，则不作判断，直接返回True。</returns>
        public bool CheckFieldTypeClick()
        {
            // Thin wrapper that returns CheckFieldUsedForSeparation's answer; each type-changing
            // menu handler calls it before changing anything.
            bool bwillContinue = false;
            if (CheckFieldUsedForSeparation())
            {
                bwillContinue = true;
            }
            return bwillContinue;
        }
        /// <summary>
        /// Checks four separator roles the current field can hold: document OCR, document barcode,
        /// batch OCR and batch barcode. If it holds any, the user is asked; No returns false, Yes
        /// clears exactly the roles it held and returns true. With no roles, or no view model, it
        /// returns true without asking.
        /// </summary>
        private bool CheckFieldUsedForSeparation()
        {
            bool bwillContinue = true;
            if (VM != null)
            {
                bool bOcrField = false;
                bool bBarcodeField = false;
                bool bBatchOCRField = false;
                bool bBatchBarcodeField = false;
                if (VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrField
                    && VM.m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId == VM.m_Field.m_strFieldID)
                {
                    bOcrField = true;
                }
                if (VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeField
                     && VM.m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId == VM.m_Field.m_strFieldID)
                {
                    bBarcodeField = true;
                }

                if (VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrField
                    && VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId == VM.m_Field.m_strFieldID)
                {
                    bBatchOCRField = true;
                }

                if (VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeField
                    && VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId == VM.m_Field.m_strFieldID)
                {
                    bBatchBarcodeField = true;
                }
                if (bOcrField || bBarcodeField || bBatchOCRField || bBatchBarcodeField)
                {
                    MessageBoxResult result = Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgChgFieldTypeUsed, Util.Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.No)
                    {
                        bwillContinue = false;
                    }
                    else
                    {
                        // Example: a field used only as the batch barcode field has only
                        // BatchSeparator's barcode flag cleared and its ID set to empty; the other
                        // three roles are not touched.
                        if (bOcrField)
                        {
                            VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrField = false;
                            VM.m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId = string.Empty;
                        }
                        if (bBarcodeField)
                        {
                            VM.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeField = false;
                            VM.m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId = string.Empty;
                        }
                        if (bBatchOCRField)
                        {
                            VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseOcrField = false;
                            VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId = string.Empty;
                        }
                        if (bBatchBarcodeField)
                        {
                            VM.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeField = false;
                            VM.m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId = string.Empty;
                        }
                    }
                }
            }

            return bwillContinue;
        }

        /// <summary>
        /// 字段定义clikck icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            // Opens the menu below btnMenu, then recomputes item enablement and rebuilds the
            // submenus for the current field.
            isbtnMenuLostFoucs = false;
            contextMenu.PlacementTarget = btnMenu;
            //假如是构造函数里，构建菜单定位方式为左下侧
            contextMenu.Placement = PlacementMode.Bottom;
            //隐藏和显示菜单
            contextMenu.IsOpen = true;
            CheckMenuItemIsEnable();
        }

        /// <summary>
        /// 添加所有items
        /// </summary>
        private void FillSplitMenuItems()
        {
            // Lists every other field that uses splitting. The item whose ID equals the current
            // field's split reference is checked, and the menu closes after a pick.
            ItemCollection itemCollection = MItemSplitMetaData.Items;
            List<Field> listField = VM.m_UsingdocumentProfileInfo.FieldSettingsList;
            itemCollection.Clear();
            foreach (Field fieldTemp in listField)
            {
                if (ConfigCheckFunc.IsFieldUseSplit(fieldTemp) &&
                    fieldTemp.m_strFieldID != VM.m_Field.m_strFieldID)
                {
                    MenuItem menuItemChild = new MenuItem();
                    menuItemChild.Header = fieldTemp.m_strFieldName;
                    menuItemChild.Name = fieldTemp.m_strFieldID;
                    menuItemChild.IsChecked = VM.m_Field.m_strRefSplitFieldID == fieldTemp.m_strFieldID;
                    menuItemChild.StaysOpenOnClick = false;
                    itemCollection.Add(menuItemChild);
                }
            }

            // No candidate disables the split submenu, whatever CheckMenuItemIsEnable decided
            // before.
            if (itemCollection.Count < 1)
            {
                MItemSplitMetaData.IsEnabled = false;
            }
            else
            {
                for (int i = 0; i < itemCollection.Count; i++)
                {
                    MenuItem menuItem = itemCollection[i] as MenuItem;

                    if (null != menuItem && !string.IsNullOrEmpty(menuItem.Name))
                    {
                        menuItem.Click += new RoutedEventHandler(MenuDataItemSplitMetaData_Click);
                    }
                }

            }
        }

        /// <summary>
        /// 区切字段选择字段事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDataItemSplitMetaData_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the split reference after the separator confirmation. Clicking an unchecked
            // source makes it the reference; clicking the checked one clears it, and an empty
            // reference turns the field back into manual entry. The menu is rebuilt on each open
            // with one checked item, so picking another source replaces the reference.
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SPLIT;
            MenuItem menu = e.OriginalSource as MenuItem;
            String MenuItemHeader = menu.Header.ToString();
            if (!menu.IsChecked)
            {
                VM.m_Field.m_strRefSplitFieldID = menu.Name;
                menu.IsChecked = true;
            }
            else
            {
                VM.m_Field.m_strRefSplitFieldID = String.Empty;
                menu.IsChecked = false;
            }
            if (string.IsNullOrEmpty(VM.m_Field.m_strRefSplitFieldID))
            {
                VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY;
            }
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 添加所有itemsJSON抽出処理
        /// </summary>
        private void FillJSONValueMenuItems()
        {
            // Same construction as FillSplitMenuItems, with other JSON-parsing fields as
            // candidates and the JSON-parsing reference deciding the checked item.
            ItemCollection itemCollection = MItemJSONValueMetaData.Items;
            List<Field> listField = VM.m_UsingdocumentProfileInfo.FieldSettingsList;
            itemCollection.Clear();
            foreach (Field fieldTemp in listField)
            {
                if (fieldTemp.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING &&
                    fieldTemp.m_strFieldID != VM.m_Field.m_strFieldID)
                {
                    MenuItem menuItemChild = new MenuItem();
                    menuItemChild.Header = fieldTemp.m_strFieldName;
                    menuItemChild.Name = fieldTemp.m_strFieldID;
                    menuItemChild.IsChecked = VM.m_Field.m_strRefJSONPARSINGFieldID == fieldTemp.m_strFieldID;
                    menuItemChild.StaysOpenOnClick = false;
                    itemCollection.Add(menuItemChild);
                }
            }
            if (itemCollection.Count < 1)
            {
                MItemJSONValueMetaData.IsEnabled = false;
            }
            else
            {
                for (int i = 0; i < itemCollection.Count; i++)
                {
                    MenuItem menuItem = itemCollection[i] as MenuItem;

                    if (null != menuItem && !string.IsNullOrEmpty(menuItem.Name))
                    {
                        menuItem.Click += new RoutedEventHandler(MenuDataItemJSONValueMetaData_Click);
                    }
                }

            }
        }

        /// <summary>
        /// Same toggle as the split handler: the field becomes JSONVALUE with the clicked source as
        /// its reference, and clearing the reference falls back to manual entry.
        /// </summary>
        private void MenuDataItemJSONValueMetaData_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.JSONVALUE;
            MenuItem menu = e.OriginalSource as MenuItem;
            String MenuItemHeader = menu.Header.ToString();
            if (!menu.IsChecked)
            {
                VM.m_Field.m_strRefJSONPARSINGFieldID = menu.Name;
                menu.IsChecked = true;
            }
            else
            {
                VM.m_Field.m_strRefJSONPARSINGFieldID = String.Empty;
                menu.IsChecked = false;
            }
            if (string.IsNullOrEmpty(VM.m_Field.m_strRefJSONPARSINGFieldID))
            {
                VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY;
            }
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }


        /// <summary>
        /// Re-choosing the current type returns before the separator confirmation, so the user is
        /// not asked for a change that would not happen.
        /// </summary>
        private void MItemJSONPARSING_Click(object sender, RoutedEventArgs e)
        {
            if (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
            {
                return;
            }
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.JSONPARSING;
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
            CheckMenuItemIsEnable();
        }

        /// <summary>
        /// 根据字段id获取字段名
        /// </summary>
        /// <param name="strID"></param>
        /// <returns></returns>
        private string GetFieldTypeName(string strID)
        {
            // Linear search by field ID that returns the first matching name, or an empty string
            // when no field has that ID.
            string fieldName = string.Empty;
            for (int j = 0; j < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; j++)
            {
                if (strID.Equals(VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldID))
                {
                    fieldName = VM.m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldName;
                    break;
                }
            }
            return fieldName;
        }

        /// <summary>
        /// 字段定义手动入力点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemManualEntry_click(object sender, RoutedEventArgs e)
        {
            // Unlike OCR and barcode, there is no early return when the field is already manual
            // entry, so the separator confirmation appears even then.
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY;
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
            CheckMenuItemIsEnable();
        }

        /// <summary>
        /// 字段定义OCR区域点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemOCRZone_click(object sender, RoutedEventArgs e)
        {
            // Re-choosing OCR returns before the confirmation. After a change, the side-control
            // visibility and menu enablement are refreshed for the new type.
            if (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
            {
                return;
            }
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.OCR;
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
            CheckMenuItemIsEnable();
        }

        /// <summary>
        /// 字段定义barcode区域点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemBarcodeZone_click(object sender, RoutedEventArgs e)
        {
            // Same flow as the OCR item, for barcode fields.
            if (VM.m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
            {
                return;
            }
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.BARCODE;
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
            CheckMenuItemIsEnable();
        }

        /// <summary>
        /// 字段定义current user变量点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDataItemUser_Click(object sender, RoutedEventArgs e)
        {
            // SetDefaultVal4SystemField must see the previous type, so it runs before the type is
            // overwritten with SYSTEM. The stored value is prefixed: choosing PATH stores "User
            // variables - PATH".
            if (!CheckFieldTypeClick())
            {
                return;
            }
            MenuItem menu = e.OriginalSource as MenuItem;
            String menuItemHeader = menu.Header.ToString();
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_strSystemEnvironmentValue = "User variables - " + menuItemHeader;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.ENVIRONMENT_VALUE;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            this.CheckDefineAreaVisible();
            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 字段定义machine变量点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDataItemMachine_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same as the user-variable handler, with the prefix "System variables - ".
            MenuItem menu = e.OriginalSource as MenuItem;
            String menuItemHeader = menu.Header.ToString();
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_strSystemEnvironmentValue = "System variables - " + menuItemHeader;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.ENVIRONMENT_VALUE;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);

            this.CheckDefineAreaVisible();
            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 字段定义profile名変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemProfileName_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Each system-value item follows the same order: confirmation, read-only default from
            // the old type, type set to SYSTEM, then the specific system value type.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }


        /// <summary>
        /// 字段定义batch名変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemBatchName_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Stores the batch-name system value; the display name is recomputed from the updated
            // field before the list refresh.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.BATCH_NAME;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义ユーザ名変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemUserName_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Stores the user-name system value, which stands in for the "UserName" entry left out
            // of the machine-variable list.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.USER_NAME;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义ステーション名変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MitemStationName_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.STATION_NAME;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义DocumentNumber変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemDocumentNumber_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Stores the document-number system value.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();

        }
        /// <summary>
        /// 字段定义PageNumber変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemPageNumber_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Stores the page-number system value.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义SysFormat日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemSysFormat_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Date items set both the DATE value type and a format; non-date system items leave
            // m_SystemDateFormat as it was, so it keeps the last format chosen.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.SYSFORMAT;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义yyyyMMdd日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemyyyyMMdd_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow with the YYYYMMDD format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.YYYYMMDD;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义mmddyyyy日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemmddyyyy_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow with the MMDDYYYY format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.MMDDYYYY;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义ddmmyyyy日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemddmmyyyy_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow with the DDMMYYYY format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.DDMMYYYY;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义DD日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemDD_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow, storing only the day-of-month format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.DD;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();

        }
        /// <summary>
        /// 字段定义MM日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemMM_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow, storing only the month format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.MM;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义YY日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemYY_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow, storing the two-digit year format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.YY;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义YYYY日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemYYYY_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow, storing the four-digit year format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.YYYY;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义YYDDD日期変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemYYDDD_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Same date flow with the YYDDD format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE;
            VM.m_Field.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.YYDDD;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }
        /// <summary>
        /// 字段定义DataTime時刻変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemDataTime_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Uses the TIME value type and does not touch the date format.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 字段定义现在出力面変数点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemOutputSide_click(object sender, RoutedEventArgs e)
        {
            if (!CheckFieldTypeClick())
            {
                return;
            }
            // Stores the output-side system value.
            SetDefaultVal4SystemField(VM.m_Field.m_FieldType);
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.SYSTEM;
            VM.m_Field.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.OUTPUT_SIDE;
            this.VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 字段定义OCR和barcode等变成系统定义ReadOnly变true
        /// </summary>
        /// <param name="fieldTypeBefore"></param>
        private void SetDefaultVal4SystemField(DocumentTypeBean.FIELD_TYPE fieldTypeBefore)
        {
            // Read-only is switched on only when the field becomes SYSTEM from another type;
            // moving between system values keeps whatever read-only choice the user made since
            // then.
            if (fieldTypeBefore != DocumentTypeBean.FIELD_TYPE.SYSTEM && VM != null)
            {
                VM.ReadOnlyChecked = true;
            }
        }
        /// <summary>
        /// 选择choice列表后更新按钮状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemChoiceList_click(object sender, RoutedEventArgs e)
        {
            // After the type change the visibility check shows the choice setup button; menu
            // enablement is not recomputed here.
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.CHOICE_LIST;
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
        }

        /// <summary>
        /// 选择choice列表后更新按钮状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemDatabaseLookup_click(object sender, RoutedEventArgs e)
        {
            // Selecting the lookup parent item directly sets the type only; the source field is
            // recorded by MenuDataItemCombinationDatabaseLookup_Click.
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP;
            VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
        }

        /// <summary>
        /// 字段定义Combination Meta Data点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemCombinationMetaData_click(object sender, RoutedEventArgs e)
        {
            // Sets the combination type and refreshes the list; the member fields are chosen
            // through MenuDataItemCombinationMetaData_Click.
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.COMBINATION;
            VM.SetFieldSettingList();
            CheckDefineAreaVisible();
        }

        /// <summary>
        /// -DatabaseLookup-DatabaseLookup
        /// 字段定义OBDC聯動点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDataItemCombinationDatabaseLookup_Click(object sender, RoutedEventArgs e)
        {
            // The clicked item's Name is the source field ID. The header stored depends on the
            // level clicked: the parent gives "name-table", possibly truncated, and a child gives
            // the choice field's name.
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP;
            MenuItem menu = e.OriginalSource as MenuItem;
            String MenuItemHeader = menu.Header.ToString();
            String MenuItemName = menu.Name.ToString();
            VM.m_Field.m_bIsUsingDatabaseLookupFromOtherFieldID = MenuItemName;
            VM.m_Field.m_bIsUsingDatabaseLookupFromOtherFieldFieldName = MenuItemHeader;

            // The table name is copied from the first field with that ID; if no field matches, the
            // previous table name stays.
            for (int i = 0; i < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; ++i)
            {
                if (VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldID == MenuItemName)
                {
                    VM.m_Field.m_bIsUsingDatabaseLookupFromOtherFieldTableName = VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].DatabaseLookup.m_strTable;
                    break;
                }
            }

            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 字段定义相关性ダーム值提取点击菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDataItemCombinationMetaData_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the clicked field in the combination ID list and keeps the tooltip in step.
            // Checking A and then B gives the IDs [idA, idB] and the tooltip "A\nB".
            if (!CheckFieldTypeClick())
            {
                return;
            }
            VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.COMBINATION;
            MenuItem menu = e.OriginalSource as MenuItem;
            String MenuItemHeader = menu.Header.ToString();

            if (!menu.IsChecked)
            {
                VM.m_Field.m_strCombinationMetaDataIDList.Add(menu.Name);
                menu.IsChecked = true;
                if (VM.FieldTypeToolTip == String.Empty)
                {
                    VM.FieldTypeToolTip += MenuItemHeader;
                }
                else
                {
                    VM.FieldTypeToolTip += "\n" + MenuItemHeader;
                }
            }
            else
            {
                VM.m_Field.m_strCombinationMetaDataIDList.Remove(menu.Name);
                // If the tooltip held only the removed header, it is cleared completely.
                if (VM.FieldTypeToolTip == MenuItemHeader)
                {
                    VM.FieldTypeToolTip = String.Empty;
                }
                else
                {
                    VM.FieldTypeToolTip = VM.FieldTypeToolTip.Replace(VM.FieldTypeToolTip, MenuItemHeader);
                }

                menu.IsChecked = false;
            }
            // Once the members are updated the view model recombines; an empty member list turns
            // the field back into manual entry with a recomputed display name.
            VM.SetFieldCombination();
            if (VM.m_Field.m_strCombinationMetaDataIDList.Count == 0)
            {
                VM.m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY;
                VM.FieldType = CommonFunc.GetFieldTypeName(VM.m_Field, VM.m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
            }
            VM.SetFieldSettingList();
        }

        /// <summary>
        /// 字段定义Combination Meta Data菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MItemButtonModeDone_click(object sender, RoutedEventArgs e)
        {
            // Closes the menu that StaysOpenOnClick held open while combination members were being
            // toggled.
            isbtnMenuLostFoucs = true;
            VM.ContextMenuIsOpen = false;
        }


        /// <summary>
        /// 根据鼠标位置调整放大镜位置
        /// </summary>
        /// <param name="position"></param>
        private void MoveMagnifier(Point position)
        {
            ScaleTr.CenterX = position.X;
            ScaleTr.CenterY = position.Y;
            ClipRctGeo.Rect = new Rect(position.X - 75, position.Y - 75, 150, 150);
        }


        /// <summary>
        /// 区域化设定画面显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefineArea_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Switches from the settings panel to the scan panel; WindowLoaded sets the reverse
            // state.
            MetaDataSettings.Visibility = Visibility.Hidden;
            MetaDataScan.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// 当前选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // While a numeric bound is invalid, the selection is pushed back to the stored index
            // and m_Field reloaded from it, so the edited field stays on screen.
            if (!bCanFieldListChange)
            {
                e.Handled = true;
                VM.SelectedFieldIndex = VM.m_FieldListBoxIndex;
                VM.m_Field = VM.m_UsingdocumentProfileInfo.FieldSettingsList[VM.SelectedFieldIndex];//数据 画面绑定不动
                VM.SetFieldSource();
                CheckDefineAreaVisible();
                return;
            }
            ListBox ItemSelectChanged = sender as ListBox;

            // The new index is recorded before any correction, and the locked branch above returns
            // to this value.
            VM.m_FieldListBoxIndex = ItemSelectChanged.SelectedIndex;
            // After a name error the selection goes back to the field being edited: if its name is
            // empty, to the first field with an empty name, otherwise to the field matching both
            // name and ID.
            if (m_bIsFieldNameSame || m_bIsFieldNameNotSet)  //確認信息点击ok时回复之前的位置
            {
                if (VM != null)
                {
                    for (int i = 0; i < VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++)
                    {
                        if (VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldName == VM.m_Field.m_strFieldName && VM.m_Field.m_strFieldName.Equals(String.Empty))
                        {
                            VM.SelectedFieldIndex = i;
                            break;
                        }
                        else if (VM.m_Field.m_strFieldName == VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldName && VM.m_Field.m_strFieldID == VM.m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldID)
                        {
                            VM.SelectedFieldIndex = i;
                            break;
                        }
                    }
                }

                m_bIsFieldNameSame = false;
                m_bIsFieldNameNotSet = false;
            }
            // bIsSelectFieldChange is public, so other code can suppress reloading. A cleared
            // selection (index -1) falls back to the last field: with 5 fields, m_Field becomes
            // the one at index 4.
            if (0 != VM.FieldIndeSource.Count && bIsSelectFieldChange)
            {
                try
                {
                    if (ItemSelectChanged.SelectedIndex == -1)
                    {
                        VM.m_Field = VM.m_UsingdocumentProfileInfo.FieldSettingsList[VM.m_UsingdocumentProfileInfo.FieldSettingsList.Count - 1];
                    }
                    else
                    {
                        VM.m_Field = VM.m_UsingdocumentProfileInfo.FieldSettingsList[ItemSelectChanged.SelectedIndex];
                    }

                    VM.SetFieldSource();
                    CheckDefineAreaVisible();
                }
                catch (Exception ex)
                {
                    //日志写入
                    LoggerPSC.Default.Error("FieldListSelectionChanged.ErrorCode:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 区切字段分割类型切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitUseTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 selects CHAR and index 1 selects WORD, each with its own second argument;
            // any other index, such as -1 while the combo is cleared, changes nothing.
            ComboBox comboxTemp = sender as ComboBox;
            if (comboxTemp.SelectedIndex == 0)//区切数字
            {
                VM.SetFieldSplitType(SPLITTYPE.CHAR, false);
            }
            else if (comboxTemp.SelectedIndex == 1) // 区切桁数
            {
                VM.SetFieldSplitType(SPLITTYPE.WORD, true);
            }
        }

        /// <summary>
        /// 区切字段分割类型切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SplitLengthComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 selects WORD and index 1 CUSTOMIZE, both with false, so WORD can be reached
            // from either combo.
            ComboBox comboxTemp = sender as ComboBox;
            if (comboxTemp.SelectedIndex == 0)//区切数字
            {
                VM.SetFieldSplitType(SPLITTYPE.WORD, false);
            }
            else if (comboxTemp.SelectedIndex == 1) // 区切桁数
            {
                VM.SetFieldSplitType(SPLITTYPE.CUSTOMIZE, false);
            }
        }


        /// <summary>
        /// 字段定义画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Each key release refreshes the field list display; failures are only logged.
                VM.SetFieldSettingListShow();
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("InputKeyUp.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// The minimum is committed when the box loses focus, and also on Enter through the KeyDown
        /// handler below.
        /// </summary>
        private void TextBoxNuermicMinNum_LostFocus(object sender, RoutedEventArgs e)
        {
            var newValue = ((TextBox)sender).Text;
            handleNuermicMin(newValue);
        }

        /// <summary>
        /// Only Key.Return commits; other keys leave the value to the LostFocus handler.
        /// </summary>
        private void TextBoxNuermicMinNum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var newValue = ((TextBox)sender).Text;
                handleNuermicMin(newValue);
            }
        }

        /// <summary>
        /// The maximum follows the same commit rules as the minimum.
        /// </summary>
        private void TextBoxNuermicMaxNum_LostFocus(object sender, RoutedEventArgs e)
        {
            var newValue = ((TextBox)sender).Text;
            handleNuermicMax(newValue);
        }

        /// <summary>
        /// Enter commits the maximum without waiting for focus to leave.
        /// </summary>
        private void TextBoxNuermicMaxNum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var newValue = ((TextBox)sender).Text;
                handleNuermicMax(newValue);
            }
        }
        /// <summary>
        /// Accepts text that parses as a double with a magnitude up to 1.79E+308. A value such as
        /// 1.795E+308 parses but is rejected.
        /// </summary>
        private void handleNuermicMin(string inputText)
        {
            Boolean isValueCorrect = false;
            double number;
            if (!double.TryParse(inputText, out number))
            {
                isValueCorrect = false;
            }
            else if (number < -1.79E+308 || number > 1.79E+308)
            {
                isValueCorrect = false;
            }
            else
            {
                isValueCorrect = true;
            }
            if (!isValueCorrect)
            {
                // A rejected value locks the field list, reports the fixed error code with a
                // "field/Numeric/Min" path, restores the box from the view model's current
                // minimum, and focuses the box again after the current focus change.
                bCanFieldListChange = false;


                Utilities.Instance.ShowConfigErrorMessage("SX04103E", VM.m_Field.m_strFieldName + "/" + Properties.Strings.ConfigMetaDataRulesNumeric + "/" + Properties.Strings.ConfigMetaDataRulesMin);
                TextBoxNuermicMinNum.Text = VM.NuermicMinNum.ToString();
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
                {
                    TextBoxNuermicMinNum.Focus();
                    TextBoxNuermicMinNum.SelectAll();

                }));
                return;
            }
            // A valid value is stored and unlocks the field list.
            VM.NuermicMinNum = number;
            bCanFieldListChange = true;
        }
        /// <summary>
        /// Mirror of handleNuermicMin for the maximum: same parse and range, same lock flag,
        /// restored from VM.NuermicMaxNum.
        /// </summary>
        private void handleNuermicMax(string inputText)
        {
            Boolean isValueCorrect = false;
            double number;
            if (!double.TryParse(inputText, out number))
            {
                isValueCorrect = false;
            }
            else if (number < -1.79E+308 || number > 1.79E+308)
            {
                isValueCorrect = false;
            }
            else
            {
                isValueCorrect = true;
            }
            if (!isValueCorrect)
            {
                bCanFieldListChange = false;
                Utilities.Instance.ShowConfigErrorMessage("SX04103E", VM.m_Field.m_strFieldName + "/" + Properties.Strings.ConfigMetaDataRulesNumeric + "/" + Properties.Strings.ConfigMetaDataRulesMax);
                TextBoxNuermicMaxNum.Text = VM.NuermicMaxNum.ToString();
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
                {
                    TextBoxNuermicMaxNum.Focus();
                    TextBoxNuermicMaxNum.SelectAll();
                }));
                return;
            }
            VM.NuermicMaxNum = number;
            bCanFieldListChange = true;
        }

        #endregion


        /// <summary>
        /// The function panel and edit button appear only while database setup is enabled, which
        /// CheckDeleteButtonIsEnable decides; Hidden keeps their layout space, so nothing moves.
        /// </summary>
        private void DatabaseLookup_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (DatabaseSetup.IsEnabled)
                {
                    (this.DataContext as ConfigMetaDataSettingViewModel).FunctionPanelVisbility = Visibility.Visible;
                    (this.DataContext as ConfigMetaDataSettingViewModel).EditBtnVisbility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to DatabaseLookup_MouseEnter.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// Leaving hides both unconditionally, whatever DatabaseSetup's state.
        /// </summary>
        private void DatabaseLookup_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                (this.DataContext as ConfigMetaDataSettingViewModel).FunctionPanelVisbility = Visibility.Hidden;
                (this.DataContext as ConfigMetaDataSettingViewModel).EditBtnVisbility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                //日志写入
                LoggerPSC.Default.Error("Failed to DatabaseLookup_MouseLeave.ErrorCode:" + ex.Message);
            }
        }
    }
}
