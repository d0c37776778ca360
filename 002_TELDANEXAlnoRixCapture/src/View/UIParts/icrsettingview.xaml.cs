/*
 * Lets the user pick an ICR recognition mode from an eight-entry combo box and a character length
 * in a numeric text box, and pushes each committed change to one of two places. On the scan
 * full-page screen the change goes through WorkSpaceInstance.UpdateField. On configuration screens
 * it is written into the field or separator settings, followed by a test OCR run. On load it first
 * pulls the current mode and length from the enclosing configuration view, then builds the view
 * model with that length and wires key handlers. oldICRTextLength tracks the latest accepted
 * text-box entry and iICRTextLength the committed one; LostFocus, Return or Escape copy the former
 * into the latter, and the type name of the first workspace view model chooses the target.
 */
namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;

    /// <summary>
    /// ICR setting View
    /// </summary>
    public partial class ICRSettingView
    {
        /// <summary>
        /// Preview key down event
        /// </summary>
        private KeyEventHandler handlerPreviewKeyDown;

        /// <summary>
        /// Text lenth key down event
        /// </summary>
        private KeyEventHandler txtICRLengthhandlerPreviewKeyDown;

        /// <summary>
        /// ICR Mode Type
        /// </summary>
        public DocumentTypeBean.ICR_MODETYPE ICRModeType;

        /// <summary>
        /// old ICR Mode Type
        /// </summary>
        private DocumentTypeBean.ICR_MODETYPE oldICRModeType;

        /// <summary>
        /// bit need restore
        /// </summary>
        private bool isNumericNeedRestoreText;

        /// <summary>
        /// m_bIsFromConfig
        /// </summary>
        public bool m_bIsFromConfig;

        /// <summary>
        /// m_ConfigDocumentTypeBean
        /// </summary>
        public DocumentTypeBean m_ConfigDocumentTypeBean;

        #region ScanChannel
        /// <summary>
        /// 取得Interface
        /// </summary>
        private IScan ScanChannel
        {
            // Resolved again on every read from the scan process channel; it is read only to look
            // up the current page's temp image for the test OCR runs in SetConfigDocumentTypeBean.
            get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).GetScanChannel(true); }
        }
        #endregion

        /// <summary>
        /// Caption input text
        /// </summary>
        public int iICRTextLength = 1;

        /// <summary>
        /// caption input text
        /// </summary>
        private int oldICRTextLength = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ICRSettingView" /> class.
        /// </summary>
        public ICRSettingView()
        {
            // The real setup happens in WindowLoaded, which walks up the parent chain to find the
            // enclosing config or scan view.
            try
            {
                this.InitializeComponent();
                this.Loaded += new RoutedEventHandler(this.WindowLoaded);
            }
            catch (Exception exp)
            {
                // Failures in InitializeComponent or the Loaded wiring are only logged, so the
                // control can still be created without its setup.
                LoggerPSC.Default.Error("Failed to ICRSettingView.ErrorCode:" + exp.Message);
            }
        }

        /// <summary>
        /// Gets vm.
        /// </summary>
        public ICRSettingViewModel VM
        {
            // Null until WindowLoaded assigns an ICRSettingViewModel, and null whenever
            // DataContext holds some other type.
            get { return this.DataContext as ICRSettingViewModel; }
        }

        /// <summary>
        /// InitHandler
        /// </summary>
        private void InitHandler()
        {
            try
            {
                // The Escape handler hangs on the main window rather than on this control, so it
                // fires wherever focus is; the Unloaded lambda removes both handlers so the main
                // window stops calling into the view once it is unloaded.
                var win = Application.Current.MainWindow as MainWindow;
                Unloaded += (s, e) =>
                {
                    if (handlerPreviewKeyDown != null)
                    {
                        win.PreviewKeyDown -= handlerPreviewKeyDown;
                    }
                    if (txtICRLengthhandlerPreviewKeyDown != null)
                    {
                        txtICRLength.PreviewKeyDown -= txtICRLengthhandlerPreviewKeyDown;
                    }
                };

                this.handlerPreviewKeyDown = (s1, e1) =>
                {
                    // Only acts when this control sits inside a ScanFullPageView with a view
                    // model; on config screens the search finds nothing and Escape is ignored
                    // here.
                    var v = Utilities.SearchParentItem<ScanFullPageView>(this);
                    if (null != v && null != v.VM && e1.Key == Key.Escape)
                    {
                        // While the mode drop-down is open, Escape is left to close the drop-down
                        // instead of committing the length and leaving draw-zone mode.
                        if (!this.SortByComboBox.IsDropDownOpen)
                        {
                            // Commits any pending length first, so the field is updated before
                            // draw-zone mode is switched off and the zone redrawn.
                            this.txtICRLength_LostFocus(s1, e1);
                            v.VM.IsDrawZoneChecked = false;
                            v.VM.DrawZone();
                        }
                    }
                };
                win.PreviewKeyDown += handlerPreviewKeyDown;


                this.txtICRLengthhandlerPreviewKeyDown = (s1, e1) =>
                {
                    // Return commits the typed length at once, through the same path as losing
                    // focus.
                    if (e1.Key == Key.Return)
                    {
                        this.txtICRLength_LostFocus(s1, e1);
                    }
                };
                this.txtICRLength.PreviewKeyDown += txtICRLengthhandlerPreviewKeyDown;

            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("Failed to InitHandler.ErrorCode:" + exp.Message);
            }
        }

        /// <summary>
        /// Window loaded
        /// </summary>
        /// <param name="sender">thie object</param>
        /// <param name="e">event argument</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Order matters: GetConfigDocumentTypeBean overwrites ICRModeType and
                // iICRTextLength from the config view, so it runs before the view model is built
                // with the length and before oldICRModeType snapshots the mode; the first
                // selection change is then compared against the loaded mode.
                m_ConfigDocumentTypeBean = GetConfigDocumentTypeBean();
                this.DataContext = new ICRSettingViewModel(iICRTextLength);
                VM.view = this;
                this.oldICRModeType = this.ICRModeType;
                this.InitHandler();
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("Failed to WindowLoaded.ErrorCode:" + exp.Message);
            }

           
        }

        /// <summary>
        /// Load comboBox
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void ICRSettingComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Entry order must match both index mappings in this class: index 0 is simple text
                // and indexes 1 to 7 follow the ICR_MODETYPE cases in the order listed.
                List<string> ICRSettingOptions = new List<string>();
                ICRSettingOptions.Add(Strings.ShowToolTipSimpleText);
                ICRSettingOptions.Add(Strings.ShowToolTipUnderlinedText);
                ICRSettingOptions.Add(Strings.ShowToolTipTextInFrame);
                ICRSettingOptions.Add(Strings.ShowToolTipGreyBoxes);
                ICRSettingOptions.Add(Strings.ShowToolTipCharBoxSeries);
                ICRSettingOptions.Add(Strings.ShowToolTipSimpleComb);
                ICRSettingOptions.Add(Strings.ShowToolTipCombInFrame);
                ICRSettingOptions.Add(Strings.ShowToolTipPartionedFrame);

                var comboBox = sender as ComboBox;
                comboBox.ItemsSource = ICRSettingOptions;

                // Example: ICRModeType GREYBOXES selects index 3; a mode not listed, such as
                // SIMPLETEXT, falls to index 0.
                switch (ICRModeType)
                {
                    case DocumentTypeBean.ICR_MODETYPE.UNDERLINEDTEXT:
                        comboBox.SelectedIndex = 1;
                        break;
                    case DocumentTypeBean.ICR_MODETYPE.TEXTINFRAME:
                        comboBox.SelectedIndex = 2;
                        break;
                    case DocumentTypeBean.ICR_MODETYPE.GREYBOXES:
                        comboBox.SelectedIndex = 3;
                        break;
                    case DocumentTypeBean.ICR_MODETYPE.CHARBOXSERIES:
                        comboBox.SelectedIndex = 4;
                        break;
                    case DocumentTypeBean.ICR_MODETYPE.SIMPLECOMB:
                        comboBox.SelectedIndex = 5;
                        break;
                    case DocumentTypeBean.ICR_MODETYPE.COMBINFRAME:
                        comboBox.SelectedIndex = 6;
                        break;
                    case DocumentTypeBean.ICR_MODETYPE.PARTIONEDFRAME:
                        comboBox.SelectedIndex = 7;
                        break;
                    default:  // LKF_ICR_TYPE_NONE
                        comboBox.SelectedIndex = 0;
                        break;
                }

                // Indexes 0 to 2 (simple, underlined and framed text) take no length, so the
                // length box is disabled and focus goes to the combo box. For 3 to 7 the box is
                // enabled and focused; for example, COMBINFRAME gives index 6, so the length box
                // gets focus.
                if (comboBox.SelectedIndex <= 2)
                {
                    ((ICRSettingViewModel)this.DataContext).IsICRLengthEnabled = false;
                    this.SortByComboBox.Focus();
                }
                else
                {
                    ((ICRSettingViewModel)this.DataContext).IsICRLengthEnabled = true;
                    this.txtICRLength.Focus();
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("Failed to ICRSettingComboBox_Loaded.ErrorCode:" + exp.Message);
            }

        }

        /// <summary>
        /// The ICR setting combo box_ selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The selectionChanged event argument.</param>
        private void ICRSettingComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var comboBox = sender as ComboBox;
                if (comboBox == null)
                {
                    return;
                }

                // Inverse of the mapping in ICRSettingComboBox_Loaded; an index outside 1 to 7,
                // including -1 for no selection, yields SIMPLETEXT.
                switch (comboBox.SelectedIndex)
                {
                    case 1:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.UNDERLINEDTEXT;
                        break;
                    case 2:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.TEXTINFRAME;
                        break;
                    case 3:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.GREYBOXES;
                        break;
                    case 4:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.CHARBOXSERIES;
                        break;
                    case 5:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLECOMB;
                        break;
                    case 6:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.COMBINFRAME;
                        break;
                    case 7:
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.PARTIONEDFRAME;
                        break;
                    default:  // LKF_ICR_TYPE_NONE
                        this.ICRModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
                        break;
                }

                // Stops when the mapped mode equals the last one applied, so selecting the mode
                // that is already loaded triggers no redraw and no test OCR.
                if (this.ICRModeType == this.oldICRModeType)
                {
                    return;
                }

                this.oldICRModeType = this.ICRModeType;


                // Same enable rule as on load: only indexes 3 to 7 use the length box.
                if (comboBox.SelectedIndex <= 2)
                {
                    ((ICRSettingViewModel)this.DataContext).IsICRLengthEnabled = false;
                }
                else
                {
                    ((ICRSettingViewModel)this.DataContext).IsICRLengthEnabled = true;
                }

                //Draw and OCR new OCR char on workspace.
                ObservableCollection<WorkspaceViewModel> list = WorkSpaceInstance.Instance.getInstance();

                // On the scan full-page screen the field is redrawn through UpdateField with the
                // enclosing ScanFullPageView. Otherwise the config settings are updated and
                // test-recognised.
                if (list[0].GetType().ToString().Contains("ScanFullPageViewModel")) //ScanFullPageView
                {
                    ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                    WorkSpaceInstance.Instance.UpdateField(scanFullPageView, this.ICRModeType, this.iICRTextLength, false);
                }
                else
                {
                    SetConfigDocumentTypeBean();
                }

               
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("Failed to ICRSettingComboBox_SelectionChanged.ErrorCode:" + exp.Message);
            }
        }

        /// <summary>
        /// The caption input text_ lost focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void txtICRLength_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // oldICRTextLength holds the most recent accepted entry, and nothing happens
                // unless it differs from the committed value. Example: committed 4, user types 6,
                // then 6 is committed and the field updated.
                if (this.iICRTextLength == this.oldICRTextLength)
                {
                    return;
                }

                // From here on UpdateField and SetConfigDocumentTypeBean read the new length.
                this.iICRTextLength = this.oldICRTextLength;

                //Draw and OCR new OCR char on workspace.
                ObservableCollection<WorkspaceViewModel> list = WorkSpaceInstance.Instance.getInstance();
                // Here the full-page view comes from WorkSpaceInstance.getFullPageView rather than
                // the parent chain; if that returns null, the length stays committed but nothing
                // is redrawn.
                if (list != null && list.Count > 0 && list[0].GetType().ToString().Contains("ScanFullPageViewModel"))  // ScanFullPageView
                {
                    ScanFullPageViewModel FullPageView = WorkSpaceInstance.Instance.getFullPageView();
                    if (null != FullPageView)
                    {
                        var view = FullPageView.view;
                        WorkSpaceInstance.Instance.UpdateField(view, this.ICRModeType, this.iICRTextLength, false);
                    }
                } 
                else
                {
                    SetConfigDocumentTypeBean();
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Debug("Failed to InputTextChanged.ErrorCode:" + exp.Message);
            }
        }

        /// <summary>
        /// Nuermic box text changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument</param>
        private void NuermicBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var textBox = sender as TextBox;
                long switchValue = 0;

                // Set by TextBoxNuerNumber_Error after it has picked a replacement value; this
                // pass only writes that value back into the box.
                if (this.isNumericNeedRestoreText)
                {
                    this.isNumericNeedRestoreText = false;
                    // The rewrite is queued on the dispatcher rather than done inside TextChanged,
                    // so it runs after the current change finishes; the TextChanged it causes then
                    // parses cleanly and stores the same value again.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        textBox.Text = this.oldICRTextLength.ToString();
                    }));

                    return;
                }

                // Non-numeric input, including an empty box, is reverted to the last accepted
                // value. Example: last value 5, user types x, and the text goes back to 5.
                if (!long.TryParse(textBox.Text, out switchValue))
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        textBox.Text = this.oldICRTextLength.ToString();
                    }));
                    return;
                }

                // A value that fits in long but not in int makes Convert.ToInt32 throw; the catch
                // logs it and oldICRTextLength keeps its previous value.
                this.oldICRTextLength = Convert.ToInt32(textBox.Text);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("NuermicBox_TextChanged.ErrorCode:" + exp.Message);
            }
        }

        /// <summary>
        /// validation error event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ValidationErrorEventArgs</param>
        private void TextBoxNuerNumber_Error(object sender, ValidationErrorEventArgs e)
        {
            try
            {
                // Acts only when IntValidationRule has raised its static IsNumberValidWrong flag,
                // and clears that flag at the end so the next error is judged afresh.
                if (IntValidationRule.IsNumberValidWrong)
                {
                    var source = sender as TextBox;
                    double dText = 0;
                    // Unparseable text leaves dText at 0, which lands in the below-1 case.
                    double.TryParse(source.Text.ToString(), out dText);
                    // Empty, zero or out-of-range input is clamped: above int.MaxValue becomes
                    // int.MaxValue, and anything else here becomes 1. Example: 0 becomes 1, and
                    // 9999999999 becomes 2147483647; the restore flag makes the next TextChanged
                    // write the value into the box.
                    if (string.IsNullOrEmpty(e.Error.ErrorContent.ToString()) || e.Error.ErrorContent.Equals("0") || dText > int.MaxValue || dText < 1 )
                    {
                        this.isNumericNeedRestoreText = true;
                        if (dText > int.MaxValue)
                        {
                            this.oldICRTextLength = int.MaxValue;
                        }
                        else
                        {
                            this.oldICRTextLength = 1;
                        }
                    }
                    else
                    {
                        long numberText = 0;
                        // Other validation errors on whole numbers in range keep the typed value
                        // as the accepted length and still request a rewrite.
                        if (long.TryParse(source.Text, out numberText))
                        {
                            this.isNumericNeedRestoreText = true;
                            this.oldICRTextLength = Convert.ToInt32(source.Text);
                        }
                    }

                    IntValidationRule.IsNumberValidWrong = false;
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("TextBoxNuerNumber_Error.ErrorCode:" + exp.Message);
            }
        }

        /// <summary>
        /// Get Config DocumentTypeBean
        /// </summary>
        /// <returns>Config DocumentTypeBean</returns>
        private DocumentTypeBean GetConfigDocumentTypeBean()
        {
            // Stays null when the first workspace view model is neither config type or the parent
            // view is not found. SetConfigDocumentTypeBean needs both this bean and
            // m_bIsFromConfig, so it does nothing in those cases.
            DocumentTypeBean bean = null;
            try
            {
                //ConfigMetaDataSettingView or ConfigSeparationSettingView
                ObservableCollection<WorkspaceViewModel> list = WorkSpaceInstance.Instance.getInstance();
                if (list[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))  // ConfigMetaDataSettingView
                {
                    ConfigMetaDataSettingView configMetaDataSettingView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(this);
                    if (null != configMetaDataSettingView && null != configMetaDataSettingView.VM)
                    {
                        bean = configMetaDataSettingView.VM.m_UsingdocumentProfileInfo;
                        // Manual-entry fields keep their ICR mode and length in dedicated
                        // properties and OCR fields in OcrSetting; other field types leave
                        // ICRModeType and iICRTextLength unchanged.
                        if (DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY == configMetaDataSettingView.VM.m_Field.m_FieldType)
                        {
                            this.ICRModeType = configMetaDataSettingView.VM.m_Field.ManualEntryIcrModeType;
                            this.iICRTextLength = configMetaDataSettingView.VM.m_Field.ManualEntryIcrTextLength;
                        }
                        else if (DocumentTypeBean.FIELD_TYPE.OCR == configMetaDataSettingView.VM.m_Field.m_FieldType)
                        {
                            this.ICRModeType = configMetaDataSettingView.VM.m_Field.OcrSetting.iIcrModeType;
                            this.iICRTextLength = configMetaDataSettingView.VM.m_Field.OcrSetting.iIcrTextLength;
                        }
                    }
                    this.m_bIsFromConfig = true;
                }
                else if (list[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))  //ConfigSeparationSettingView
                {
                    ConfigSeparationSettingView configSeparationSettingView = Utilities.SearchParentItem<ConfigSeparationSettingView>(this);
                    if (null != configSeparationSettingView && null != configSeparationSettingView.VM)
                    {
                        bean = configSeparationSettingView.VM.m_UsingdocumentProfileInfo;
                        if (null != configSeparationSettingView.VM.ScanRectView && null != configSeparationSettingView.VM.ScanRectView.VM)
                        {
                            // Batch and document separators each carry their own OCR settings; the
                            // rect view's separator type chooses which one is read.
                            if (DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR == configSeparationSettingView.VM.ScanRectView.VM.m_SepraratorType)
                            {
                                this.ICRModeType = bean.BatchSeparator.m_OcrSep.iIcrModeType;
                                this.iICRTextLength = bean.BatchSeparator.m_OcrSep.iIcrTextLength;
                            }
                            else if (DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR == configSeparationSettingView.VM.ScanRectView.VM.m_SepraratorType)
                            {
                                this.ICRModeType = bean.DocSeparator.m_OcrSep.iIcrModeType;
                                this.iICRTextLength = bean.DocSeparator.m_OcrSep.iIcrTextLength;
                            }
                        }    
                    }
                        // Set once the workspace type matches, even if the parent view lookup
                        // failed.
                        this.m_bIsFromConfig = true;
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("GetConfigDocumentTypeBean.ErrorCode:" + exp.Message);
            }

            return bean;
        }

        /// <summary>
        /// Update Config DocumentTypeBean
        /// </summary>
        private void SetConfigDocumentTypeBean()
        {
            try
            {
                // Only acts on config screens, where GetConfigDocumentTypeBean found a bean and
                // set m_bIsFromConfig.
                if (null != this.m_ConfigDocumentTypeBean && this.m_bIsFromConfig)
                {
                    ConfigScanRectSetting configScanRect = null;
                    string strTemp = String.Empty;
                    //ConfigMetaDataSettingView or ConfigSeparationSettingView
                    ObservableCollection<WorkspaceViewModel> list = WorkSpaceInstance.Instance.getInstance();
                    if (list[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))  // ConfigMetaDataSettingView
                    {
                        ConfigMetaDataSettingViewModel ModeModel = list[0] as ConfigMetaDataSettingViewModel;
                        configScanRect = ModeModel.indexView;

                        if (null != ModeModel)
                        {
                            // The current page's temp image is the input for the test recognition,
                            // and the returned text becomes the field image's test string.
                            PageInfo  pageInfo = this.ScanChannel.GetPageInfo(ModeModel.m_iCurrentPageIndex);
                            if (DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY == ModeModel.m_Field.m_FieldType)
                            {
                                // Mode and length are stored before the test so the run uses the
                                // new settings.
                                ModeModel.m_Field.ManualEntryIcrModeType = this.ICRModeType;
                                ModeModel.m_Field.ManualEntryIcrTextLength = this.iICRTextLength;
                                strTemp = Utilities.Instance.testManualEntry(pageInfo.TempFilePath, ModeModel.m_Field.OcrSetting, ModeModel.m_Field.ManualEntryDetectRange, 
                                    ModeModel.m_Field.FieldImage, ModeModel.m_Field.ManualEntryIcrModeType, ModeModel.m_Field.ManualEntryIcrTextLength);
                                ModeModel.m_Field.FieldImage.m_strTestShowString = strTemp;
                            }
                            else if (DocumentTypeBean.FIELD_TYPE.OCR == ModeModel.m_Field.m_FieldType)
                            {
                                ModeModel.m_Field.OcrSetting.iIcrModeType = this.ICRModeType;
                                ModeModel.m_Field.OcrSetting.iIcrTextLength = this.iICRTextLength;
                                strTemp = Utilities.Instance.testOCR(pageInfo.TempFilePath, ModeModel.m_Field.OcrSetting, ModeModel.m_Field.FieldImage);
                                ModeModel.m_Field.FieldImage.m_strTestShowString = strTemp;
                            }
                        }
                    }
                    else if (list[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))  // ConfigSeparationSettingView
                    {
                        ConfigSeparationSettingViewModel sepModel = list[0] as ConfigSeparationSettingViewModel;
                        configScanRect = sepModel.ScanRectView;
                        if (null != sepModel && null != sepModel.ScanRectView && null != sepModel.ScanRectView.VM)
                        {
                            // Same sequence for separators: store mode and length in the chosen
                            // separator's OCR settings, then test against the current page.
                            PageInfo pageInfo = this.ScanChannel.GetPageInfo(sepModel.m_iCurrentPageIndex);
                            if (DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR == sepModel.ScanRectView.VM.m_SepraratorType)
                            {
                                sepModel.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.iIcrModeType = this.ICRModeType;
                                sepModel.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.iIcrTextLength = this.iICRTextLength;
                                strTemp = Utilities.Instance.testOCR(pageInfo.TempFilePath, sepModel.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep, sepModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage);
                                sepModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strTestShowString = strTemp;
                            }
                            else if (DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR == sepModel.ScanRectView.VM.m_SepraratorType)
                            {
                                sepModel.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.iIcrModeType = this.ICRModeType;
                                sepModel.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.iIcrTextLength = this.iICRTextLength;
                                strTemp = Utilities.Instance.testOCR(pageInfo.TempFilePath, sepModel.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep, sepModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage);
                                sepModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strTestShowString = strTemp;
                            }
                        }

                    }

                    // The UI update is posted to the dispatcher, and is skipped when
                    // configScanRect stayed null because neither config type matched. FieldResult
                    // of the first right-panel item is set to empty and then to the test result,
                    // so the second assignment is a change even when the text matches the old
                    // result, and the field is then made read-only.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (null != configScanRect)
                        {
                            ScanFieldViewModel scanRect = configScanRect.RightPanel.DataContext as ScanFieldViewModel;
                            if (null != scanRect && null != scanRect.itemViewModel && scanRect.itemViewModel.Count > 0)
                            {
                                scanRect.itemViewModel[0].FieldResult = string.Empty;
                                scanRect.itemViewModel[0].FieldResult = strTemp;
                                scanRect.itemViewModel[0].IsFieldReadOnly = true;
                            }
                        }
                    }));
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error("SetConfigDocumentTypeBean.ErrorCode:" + exp.Message);
            }
        }
    }
}
