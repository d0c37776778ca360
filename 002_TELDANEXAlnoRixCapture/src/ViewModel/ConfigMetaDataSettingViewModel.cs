/*
 * Backs a WPF page for editing the metadata fields and index-file output of a document type. It
 * holds two DocumentTypeBean objects. The "using" profile is the one edited: property setters
 * write straight into its FieldSettingsList entries and OutPutIndexInfo. The read-only profile is
 * the baseline that UpdateToolSaveButtonEnable compares it with. The selected field, m_Field, is
 * copied into the bindable properties by SetFieldSource, and nearly every setter writes back into
 * m_Field or the profile and then re-evaluates the Save button. The view is held only through a
 * WeakReference, and SetSource, the field-list methods and the dialog commands read it directly,
 * so a live view must be attached before they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Threading;
using System.ComponentModel;
using System.Windows.Threading;


using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

using DOCTYPEPROC = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

using UTIL = TELDANEX.AlnoRix.Capture.Util;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using CONTROL = TELDANEX.AlnoRix.Capture.Control.Interface;

using GlobalVariablesModel = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel;
using ConfigDocTypeFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Helper.ConfigDocTypeFunc;
using ConfigCheckFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Helper.ConfigCheckFunc;

using MenuItem = System.Windows.Controls.MenuItem;
using log4net;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Text.RegularExpressions;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;
namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ConfigMetaDataSettingViewModel class
    /// </summary>
    public class ConfigMetaDataSettingViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// ドキュメントタイプの使用時の情報
        /// </summary>
        public DocumentTypeBean m_UsingdocumentProfileInfo = null;
        /// <summary>
        /// Baseline copy of the document type. UpdateToolSaveButtonEnable passes it with the using
        /// profile to IsDocumentTypeModify. OneForDocumentCheck may also fill in its automatic
        /// index file name.
        /// </summary>
        public DocumentTypeBean m_ReadOnlydocumentProfile = null;

        /// <summary>
        /// ConfigなのかBuildなのかを判断する
        /// </summary>
        public CommonFunc.CONFIG_MODE m_ConfigMode;

        /// <summary>
        /// 選択したフィールドの情報
        /// </summary>
        public Field m_Field = new Field();

        /// <summary>
        /// DocumentTypeModifyかどうか
        /// </summary>
        public bool m_bIsDocumentTypeModify = false;

        /// <summary>
        /// 保存されているかどうか
        /// </summary>
        public bool m_bIsDocumentSaved = false;

        /// <summary>
        /// ジョブが実行中かどうか
        /// </summary>
        public bool m_bIsJobSaved = false;

        /// <summary>
        /// ドライバの設定を編集するかどうか
        /// true:ドライバの設定を編集する
        /// false:ドライバの設定を編集しない
        /// </summary>
        public Boolean m_bIsEditDriverProfile = false;

        /// <summary>
        /// fieldListBoxの選択Index
        /// </summary>
        public int m_FieldListBoxIndex = 0;

        
        /// <summary>
        /// Barcodeの設定
        /// </summary>
        private BarCode _BarcodeSettings;
        /// <summary>
        /// ソースしたいフィールドライズ
        /// </summary>
        public int m_iIndexShowPage = -1;
        public int m_iCurrentPageIndex = -1;

        /// <summary>
        /// testStr
        /// </summary>
        public string _testString = String.Empty;
        /// <summary>
        /// Backing value for StringMaxWidth. It starts at 450 and changes only through that
        /// property's setter.
        /// </summary>
        private double stringMaxWidth = 450;

        /// <summary>
        /// Layout index for management
        /// </summary>
        public int selectedFieldIndex = -1;

        /// <summary>
        /// Rows of the field list box, one per entry of FieldSettingsList and in the same order, so
        /// a row index is also the field's position in that list. SetFieldSettingList and
        /// SetFieldSettingListShow clear and rebuild it in full.
        /// </summary>
        private ObservableCollection<ConfigViewFieldUIPartsViewModel> fieldIndeSource = new ObservableCollection<ConfigViewFieldUIPartsViewModel>();

        /// <summary>
        /// FieldName
        /// </summary>
        private string fieldName = String.Empty;

        /// <summary>
        /// fileRules
        /// </summary>
        private string fieldRules = String.Empty;

        /// <summary>
        /// FieldType
        /// </summary>
        private string fieldType = String.Empty;
        
        /// <summary>
        /// FieldTypeに対してのToolTip
        /// </summary>
        private string fieldTypeToolTip = String.Empty;

        /// <summary>
        /// Viewの参照を保持します。
        /// </summary>
        private WeakReference _viewHolder;

        // 子状態ビューの数
        private const int DEFAULT_SUB_VIEW_NUM = 0;
        /// <summary>
        /// SubViewNum accepts values from MIN_SUB_VIEW_NUM inclusive up to MAX_SUB_VIEW_NUM
        /// exclusive, so 0 to 4 are stored and 5 or more is ignored.
        /// </summary>
        private const int MIN_SUB_VIEW_NUM = 0;
        private const int MAX_SUB_VIEW_NUM = 5;
        private int subViewNum = DEFAULT_SUB_VIEW_NUM;

        // 機能ボタンまたは、設定ボタンのボタン表示設定
        private System.Windows.Visibility _functionPanelVisbility = System.Windows.Visibility.Hidden;
        /// <summary>
        /// Both panel visibilities start Hidden. The DatabaseLookupChecked setter switches them
        /// together, to Visible only while the pointer is over an enabled lookup checkbox.
        /// </summary>
        private System.Windows.Visibility _editBtnVisbility = System.Windows.Visibility.Hidden;
        
        /// <summary>
        /// 表示中のコンテキスト メニューを表すブール値を取得します。
        /// </summary>
        public bool _contextMenuIsOpen = false;

        /// <summary>
        /// FieldTypeIndex
        /// </summary>
        private int attributeTypeIndex = 0;

        /// <summary>
        /// UPC
        /// </summary>
        private bool fieldBarcodeTypeUPC = false;

        /// <summary>
        /// Code39
        /// </summary>
        private bool fieldBarcodeTypeCode39 = false;

        /// <summary>
        /// Code128
        /// </summary>
        private bool fieldBarcodeTypeCode128 = false;

        /// <summary>
        /// CodaBar
        /// </summary>
        private bool fieldBarcodeTypeCodaBar = false;

        /// <summary>
        /// ITF
        /// </summary>
        private bool fieldBarcodeTypeITF = false;

        /// <summary>
        /// PDF417
        /// </summary>
        private bool fieldBarcodeTypePDF417 = false;

        /// <summary>
        /// QR
        /// </summary>
        private bool fieldBarcodeTypeQR = false;

        /// <summary>
        /// DataMatrix
        /// </summary>
        private bool fieldBarcodeTypeDataMatrix = false;

        /// <summary>
        /// AztecCode
        /// </summary>
        private bool fieldBarcodeTypeAztecCode = false;

        /// <summary>
        /// Required
        /// </summary>
        private bool requiredChecked = false;

        /// <summary>
        /// ReadOnly
        /// </summary>
        private bool readOnlyChecked = false;

        /// <summary>
        /// DatabaseLookup
        /// </summary>
        private bool databaseLookupChecked = false;

        /// <summary>
        /// MetaDataの非表示のチェック
        /// </summary>
        private bool bIsBoxHideFieldChecked = false;

        /// <summary>
        /// CharacterMask
        /// </summary>
        private bool fieldCharacterMaskCheck = false;

        /// <summary>
        /// FieldLength
        /// </summary>
        private bool fieldLengthCheck = false;

        /// <summary>
        /// FieldNumeric
        /// </summary>
        private bool fieldNumericCheck = false;

        /// <summary>
        /// Index規則のApplied
        /// </summary>
        private string m_strIndexAppliedValue = String.Empty;

        /// <summary>
        /// IndexOutPutの追加のチェック
        /// </summary>
        private bool outputIndexOverWriteCheck = false;

        /// <summary>
        /// ２回目以降の名前付け規則
        /// </summary>
        private Visibility outputIndexOverWriteVisibility = Visibility.Collapsed;

        /// <summary>
        /// Indexファイルの保存
        /// </summary>
        private bool outputIndexCheck = false;

        /// <summary>
        /// Indexファイルの上書き
        /// </summary>
        private bool overwriteSameFileCheck = false;

        /// <summary>
        /// インデックスファイルを文書単位で作成するCheck 
        /// </summary>
        private bool oneForDocumentCheck = false; 

        /// <summary>
        /// インデックスファイルをバッチ単位で作成するCheck 
        /// </summary>
        private bool oneForBatchCheck = false;

        /// <summary>
        /// 名前付け規則
        /// </summary>
        private bool automaticallyCheck = false;

        /// <summary>
        /// 名前付け規則
        /// </summary>
        private bool specifiedCheck = false;

        /// <summary>
        /// 名前付け規則
        /// </summary>
        private bool automaticallyTbxEnable = false;

        /// <summary>
        /// 名前付け規則
        /// </summary>
        private bool specifiedtbxEnable = false;

        /// <summary>
        /// indexFileのフォーマット
        /// </summary>
        private int fileFormatSourceIndex = 0;

        /// <summary>
        /// 装飾ボタンコマンド
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// fieldListEdit
        /// </summary>
        private bool fieldListEdit = false;

        /// <summary>
        /// fieldSpecifiedPage
        /// </summary>
        private bool fieldSpecifiedPageEnable = true;

        /// <summary>
        /// fieldListDelete
        /// </summary>
        private bool fieldToDeleteEnable = true;

        /// <summary>
        /// fieldListAdd
        /// </summary>
        private bool fieldToAddEnable = true;


        /// <summary>
        /// scanオプションの情報
        /// </summary>
        public ConfigScanRectSetting indexView = null;
        /// <summary>
        /// 識別PageIndexTextBoxのshow visibility
        /// </summary>
        private Visibility showRectSettingDlg = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// 識別PageIndexTextBoxのshow visibility
        /// </summary>
        private Visibility showIndexTypeSettingDlg = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// 一覧リストのshow visibility
        /// </summary>
        private Visibility showChoiceListSettingDlg = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// ODBC設定のshow visibility
        /// </summary>
        private Visibility showODBCDlg = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// ビューモードの全体の設定
        /// </summary>
        private Visibility backgroudShow = System.Windows.Visibility.Collapsed;

        /// <summary>
        /// 使用中の設定画面の全体の設定
        /// </summary>
        private Visibility _grayBackgroudShow = System.Windows.Visibility.Collapsed;
        
        /// <summary>
        /// シールのチェックboxshow
        /// </summary>
        private Visibility checkBoxBarcodeTypeShow = Visibility.Collapsed;
        
        /// <summary>
        /// シールのチェックboxshow
        /// </summary>
        private Visibility checkBoxHideFieldShow = Visibility.Hidden;

        /// <summary>
        /// OCRのチェックboxshow
        /// </summary>
        private Visibility checkBoxOCRLanguageShow = Visibility.Collapsed;

        /// <summary>
        /// 文字分割の全体のshow
        /// </summary>
        private Visibility _splitGridShow = System.Windows.Visibility.Hidden;

        /// <summary>
        /// Only stores the two profiles, the mode and the four flags. It does not attach a view or
        /// load any data, so the caller must set view and then call SetSource to fill the page.
        /// </summary>
        public ConfigMetaDataSettingViewModel(DocumentTypeBean ReadOnlydocumentProfile, DocumentTypeBean UsingdocumentProfileInfo, CommonFunc.CONFIG_MODE configMode, bool isDocumentTypeModify, bool isDocumentSaved, bool isJobSaved, bool isEditDriverProfile)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // If either profile is null the constructor returns before storing anything. Both
            // profile fields then stay null and every flag keeps its default false, and members
            // that read m_UsingdocumentProfileInfo cannot be used on that instance.
            if (ReadOnlydocumentProfile == null || UsingdocumentProfileInfo == null)
            {
                LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            m_UsingdocumentProfileInfo = UsingdocumentProfileInfo;
            m_ReadOnlydocumentProfile = ReadOnlydocumentProfile;

            m_ConfigMode = configMode;
            m_bIsDocumentTypeModify = isDocumentTypeModify;
            m_bIsDocumentSaved = isDocumentSaved;
            m_bIsJobSaved = isJobSaved;
            m_bIsEditDriverProfile = isEditDriverProfile;

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        //Layout MVVM Event

        #region WindowEvent
        /// <summary>
        /// view を設定または取得します。
        /// </summary>
        public ConfigMetaDataSettingView view
        {
            // Returns null when no view was set, when null was assigned, or when the referenced
            // view has already been collected. Members that test view for null tolerate all three
            // cases.
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ConfigMetaDataSettingView;
            }
            set
            {
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    // Holding only a weak reference means this view model does not keep the view
                    // object alive on its own.
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// 子状態ビューの数を設定または取得します。
        /// </summary>
        public int SubViewNum
        {
            get { return subViewNum; }
            set
            {
                // Out-of-range values are dropped silently and subViewNum keeps its previous
                // value, for example assigning 5 or -1 changes nothing.
                if (MIN_SUB_VIEW_NUM <= value && value < MAX_SUB_VIEW_NUM)
                {
                    subViewNum = value;
                }
            }
        }

        /// <summary>
        /// FieldSource
        /// </summary>
        public void SetFieldSource()
        {
            // Copies m_Field into every bound property and then re-derives which controls are
            // enabled for it. It is called after the selected field changes, after an add, and
            // after the last field is deleted.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            
            try
            {
                // The FieldName setter writes the trimmed name back into m_Field and rewrites
                // destination name tokens, so even a reload runs UpdateDestinationFieldName.
                this.FieldName = m_Field.m_strFieldName;
                // The display text for the type is built from the field together with the whole
                // field list and the shared ProcStrings, so FieldType is display text only and is
                // never written back into m_Field.
                this.FieldType = CommonFunc.GetFieldTypeName(m_Field, m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);

                this.FieldTypeToolTip = this.FieldType;

                // Runs before the hide flag is read below, so the checkbox reflects m_bIsHideField
                // as it stands after ConfigDocTypeFunc.CorrectFieldHide has processed the field.
                ConfigDocTypeFunc.CorrectFieldHide(m_Field);

                // These three are written to backing fields rather than through their setters. The
                // setters would apply the SPS lock, clear the opposite Required/ReadOnly flag and
                // write back into m_Field, which a plain reload must not do.
                this.requiredChecked = m_Field.m_bRequire;
                this.readOnlyChecked = m_Field.m_bReadOnly;
                this.bIsBoxHideFieldChecked = m_Field.m_bIsHideField;
                OnPropertyChanged("RequiredChecked");
                OnPropertyChanged("ReadOnlyChecked");
                OnPropertyChanged("IsBoxHideFieldChecked");

                // For a sticky field the setter also runs CheckField4Sticky. That disables the
                // page box and sets IndexAppliedValue to "1". When that text differs from the
                // current one, m_iAppliedPageNo becomes 1 before the page number is read back
                // further down.
                this.StickyChecked = m_Field.m_bSticky;
                this.DatabaseLookupChecked = m_Field.m_bDatabaseLookup;

                // Must run before any FieldBarcodeType setter is used, because those setters write
                // into _BarcodeSettings, which is chosen here from the current field.
                SetBarcodeTypePanel(m_Field);

                //SplitSetting
                this.SplitNum = m_Field.m_iRefSplitFieldUseNo;
                this.IsCheckBoxUseSplit = m_Field.SplitSetting.m_bIsUseSplit;
                this.CharacterTbx = m_Field.SplitSetting.m_strCharacter;
                this.SplitTextLength = m_Field.SplitSetting.m_iWordLength;
                this.SplitLengthStartTbx = m_Field.m_iRefCustomSplitStart;
                this.SplitLengthEndTbx = m_Field.m_iRefCustomSplitEnd;
                // Passing the field's own split type with bSetSplitType false rewrites the same
                // type into SplitSetting and sets the two combo indices and the three split-box
                // flags to match it.
                this.SetFieldSplitType(m_Field.SplitSetting.Type);

                this.FieldCharacterMaskCheck = m_Field.m_bUseCharacterMask;
                this.FieldRules = m_Field.m_strUseCharacterRulesMask;
                this.FieldNumericCheck = m_Field.m_bUseNumericValue;
                this.NuermicMinNum = m_Field.m_dMinNumericValue;
                this.NuermicMaxNum = m_Field.m_dMaxNumericValue;
                this.FieldLengthCheck = m_Field.m_bUseLength;
                this.LengthMinNum = m_Field.m_iMinLength;
                this.LengthMaxNum = m_Field.m_iMaxLength;

                // Rebuilds the SPS attribute panels for this field from the release destination.
                // It runs before the layout step, which moves SPSTypePanel.
                this.SetSPSColumnInfo(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo, m_Field);

                // Only the value true has an effect in either setter, and it writes the value
                // m_Field already holds. So this mainly raises change notifications for the two
                // radio buttons.
                if (!m_Field.m_bAllPagesApplied)
                {
                    AppliedSpecifiedPageCheck = true;
                }
                else
                {
                    AppliedAllPageCheck = true;
                }
                // The page number is converted to text for the text box. Its setter parses the
                // text back into m_iAppliedPageNo only when the text actually changes.
                IndexAppliedValue = m_Field.m_iAppliedPageNo.ToString();
                // AttributeLanguageIndex has no backing field and is computed from
                // m_Field.OcrSetting, so a notification is enough to refresh it.
                OnPropertyChanged("AttributeLanguageIndex");

                this.SetFieldSourceAndSettingSource();

                // The checks below need the view, so they run only while one is attached. The
                // view's own delete-button check runs first, and the combination, split and JSON
                // checks can then force delete off for a referenced field.
                if (this.view != null)
                {
                    this.view.btnMenu.IsEnabled = true;
                    if (m_UsingdocumentProfileInfo.FieldSettingsList.Count >= 1) 
                    {
                        this.view.btnMenu.IsEnabled = true;
                    }

                    this.view.CheckDeleteButtonIsEnable();
                    this.CheckStickyIsEnable();
                    this.CheckRequiredIsEnable();
                    this.CheckFieldUsingForDatabaseLookup();
                    this.CheckFieldUsingForCombination();
                    this.CheckAttribute();
                    this.CheckFieldUsing4Split();
                    this.CheckFieldUsing4JSONValue();

                }
            }
            catch (Exception ex)
            {
                // Any exception only gets logged. Properties assigned before the failure keep
                // their new values, and the remaining ones keep those of the previous field.
                LoggerPSC.Default.Error(String.Format("Failed to SetFieldList.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod())); 
        }

        /// <summary>
        /// BarcodePanelSet
        /// </summary>
        /// <param name="field"></param>
        private void SetBarcodeTypePanel(Field field)
        {
            // Chooses which BarCode object the nine barcode-type checkboxes edit and loads their
            // values from it. If the field or either settings object is null it returns early, and
            // _BarcodeSettings keeps pointing at the previous field's object.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (field == null || field.BarcodeSetting == null || field.JSONParsingSetting == null)
            {
                LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            _BarcodeSettings = field.BarcodeSetting;
            // JSONPARSING fields keep their type flags in JSONParsingSetting, which has the same
            // BarCode type. The same checkbox set therefore edits that object instead of
            // BarcodeSetting.
            if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
            {
                _BarcodeSettings = field.JSONParsingSetting;
            }

            // Each setter writes its value straight back into _BarcodeSettings, so loading leaves
            // the settings unchanged apart from the change notifications.
            this.FieldBarcodeTypeUPC = _BarcodeSettings.IsBarcodeTypeUpcEanJan;
            this.FieldBarcodeTypeCode39 = _BarcodeSettings.IsBarcodeTypeCode39;
            this.FieldBarcodeTypeCode128 = _BarcodeSettings.IsBarcodeTypeCode128;
            this.FieldBarcodeTypeCodaBar = _BarcodeSettings.IsBarcodeTypeCodabar;
            this.FieldBarcodeTypeITF = _BarcodeSettings.IsBarcodeTypeITF;
            this.FieldBarcodeTypePDF417 = _BarcodeSettings.IsBarcodeTypePDF417;
            this.FieldBarcodeTypeQR = _BarcodeSettings.IsBarcodeTypeQRCode;
            this.FieldBarcodeTypeDataMatrix = _BarcodeSettings.IsBarcodeTypeDataMatrix;
            this.FieldBarcodeTypeAztecCode = _BarcodeSettings.IsBarcodeTypeAztecCode;
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Check Attribute
        /// </summary>
        private void CheckAttribute()
        {
            // Passes every field through ConfigDocTypeFunc.SetFieldReadOnly. COMBINATION fields
            // are forced to read-only, and any other type passes its own current flag.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            
            if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
            {
                ConfigDocTypeFunc.SetFieldReadOnly(m_Field, true);
            }
            else
            {
                ConfigDocTypeFunc.SetFieldReadOnly(m_Field, m_Field.m_bReadOnly);
            }

            // Both flags are read back from m_Field after the call into the backing fields,
            // without the setters, so the checkboxes show whatever SetFieldReadOnly left.
            readOnlyChecked = m_Field.m_bReadOnly;
            requiredChecked = m_Field.m_bRequire;

            OnPropertyChanged("RequiredChecked");
            OnPropertyChanged("ReadOnlyChecked");
            // IsCheckBoxHideFieldEnable depends on m_bRequire, which may have just been re-read,
            // so its binding is refreshed here as well.
            OnPropertyChanged("IsCheckBoxHideFieldEnable");
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// CombinationField Check
        /// </summary>
        private void CheckFieldUsingForCombination()
        {
            // A field that some combination field refers to cannot be deleted, so delete is forced
            // off. Otherwise the view's own CheckDeleteButtonIsEnable decides, when a view exists.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (IsFieldUsingForCombination())
            {
                this.FieldToDeleteEnable = false;
            }
            else
            {
                if (this.view != null)
                {
                    this.view.CheckDeleteButtonIsEnable();
                }
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Scans every COMBINATION field's m_strCombinationMetaDataIDList for the selected field's
        /// ID and stops at the first match. Example: if combination C lists IDs A and B, selecting
        /// A or B returns true, and selecting C itself returns false unless another combination
        /// lists C.
        /// </summary>
        public bool IsFieldUsingForCombination()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            //combinationを使ったフィールドを取得します。
            for (int i = 0; i < m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++)
            {
                //フィールドのComationを取ります。
                if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
                {
                    for (int j = 0; j < m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strCombinationMetaDataIDList.Count; j++)
                    {
                        if (m_Field.m_strFieldID == m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strCombinationMetaDataIDList[j])
                        {
                            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                            //今削除対象フィールドがcombinationに使っているから、削除が禁止になります。
                            return true;
                        }
                    }
                }
            }

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return false;
        }

        /// <summary>
        /// フィールドがDatabaseLookupに使われるかどうかと、スキャンとDBルック設定ボタンの状態をCheck
        /// </summary>
        private void CheckFieldUsingForDatabaseLookup()
        {
            // Only the applied-pages grid is changed here. It is disabled when m_bIsJobSaved is
            // set or the field list is empty, and enabled otherwise. The view is dereferenced
            // without a null test, so a view must be attached.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (this.m_bIsJobSaved)
            {
                view.AppliedPagesGrid.IsEnabled = false;
            }
            else
            {
                if (m_UsingdocumentProfileInfo.FieldSettingsList.Count != 0)
                {
                    //共通のフィールド設定
                    this.view.AppliedPagesGrid.IsEnabled = true;
                }
                else
                {
                    this.view.AppliedPagesGrid.IsEnabled = false;
                }
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールドの状態を判断する
        /// </summary>
        private void CheckStickyIsEnable()
        {
        }


        /// <summary>
        /// フィールドの状態を判断する
        /// </summary>
        private void CheckRequiredIsEnable()
        {
            // Sets which rule and Required controls may be used for the current field. It is
            // called from the Required and Hide setters, so those states follow each toggle.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            
            if (this.view == null)
            {
                LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            OnPropertyChanged("IsCheckBoxHideFieldEnable");

            // Runs before the Required decision so the rule panels are refreshed even when this
            // method goes on to disable Required.
            SetFieldRulesPanelEnable(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo, m_Field);

            // Required is disabled for hidden fields and for COMBINATION fields, and enabled for
            // every other field.
            if (m_Field.m_bIsHideField)
            {
                this.view.RequiredCheckBox.IsEnabled = false;
            }
            else
            {
                if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
                {
                    this.view.RequiredCheckBox.IsEnabled = false;
                }
                else
                {
                    this.view.RequiredCheckBox.IsEnabled = true;
                }
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールドのソースリストとボタプロパティなどの状態が見合う
        /// </summary>
        private void SetFieldSourceAndSettingSource()
        {
            // 定義生成画面のPro版・Express版による機能表示制御
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // IsPSCProVersionがtrueはPro版
            if (GlobalVariablesModel.IsPSCProVersion())
            {
                //指定属性の場合、上とは別のUIの組み合わせ
                if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                {
                    // In Pro mode, controls of other types are set to Hidden rather than
                    // Collapsed, so they keep their space. SPSTypePanel's top margin is therefore
                    // moved per type to sit under the visible block: 294 for BARCODE, 270 for
                    // JSONPARSING, 176 for OCR, and 146 or 162 otherwise.
                    CheckBoxOCRLanguageShow = Visibility.Hidden;
                    CheckBoxBarcodeTypeShow = Visibility.Visible;
                    CheckBoxHideFieldShow = Visibility.Hidden;
                    SplitGridShow = Visibility.Visible;
                    this.view.DatabaseLookupCheckBox.IsEnabled = true;
                    view.SPSTypePanel.Margin = new Thickness(26, 294, 0, 0);
                }
                else if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                {
                    CheckBoxOCRLanguageShow = Visibility.Hidden;
                    CheckBoxBarcodeTypeShow = Visibility.Visible;
                    CheckBoxHideFieldShow = Visibility.Hidden;
                    SplitGridShow = Visibility.Hidden;
                    this.view.DatabaseLookupCheckBox.IsEnabled = false;
                    view.SPSTypePanel.Margin = new Thickness(26, 270, 0, 0);
                }
                // LAYOUTの場合、表示UIのみ（以外は非表示）
                else if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR || m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                {
                    CheckBoxOCRLanguageShow = Visibility.Visible;
                    CheckBoxBarcodeTypeShow = Visibility.Hidden;
                    CheckBoxHideFieldShow = Visibility.Hidden;
                    SplitGridShow = Visibility.Hidden;
                    this.view.DatabaseLookupCheckBox.IsEnabled = true;
                    view.SPSTypePanel.Margin = new Thickness(26, 176, 0, 0);
                }
                else
                {
                    if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                    {
                        //[no.221]
                        CheckBoxHideFieldShow = Visibility.Hidden;
                        this.view.DatabaseLookupCheckBox.IsEnabled = true;
                        view.SPSTypePanel.Margin = new Thickness(26, 146, 0, 0);
                    }
                    else
                    {
                        CheckBoxHideFieldShow = Visibility.Visible;
                        this.view.DatabaseLookupCheckBox.IsEnabled = false;
                        view.SPSTypePanel.Margin = new Thickness(26, 162, 0, 0);
                    }
                    CheckBoxOCRLanguageShow = Visibility.Hidden;
                    CheckBoxBarcodeTypeShow = Visibility.Hidden;
                    SplitGridShow = Visibility.Hidden;
                }
            }
            else
            {

                //指定属性の場合、上とは別のUIの組み合わせ
                if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                {
                    // When IsPSCProVersion is false, unused controls are Collapsed instead, and
                    // the one visible panel, barcode types or OCR language, is moved up to a top
                    // margin of 76.
                    CheckBoxOCRLanguageShow = Visibility.Collapsed;
                    CheckBoxBarcodeTypeShow = Visibility.Visible;
                    CheckBoxHideFieldShow = Visibility.Collapsed;
                    SplitGridShow = Visibility.Collapsed;
                    view.BarcodeTypeStackPanel.Margin = new Thickness(26, 76, 0, 0);
                }
                else
                {
                    CheckBoxOCRLanguageShow = Visibility.Visible;
                    CheckBoxBarcodeTypeShow = Visibility.Collapsed;
                    CheckBoxHideFieldShow = Visibility.Collapsed;
                    SplitGridShow = Visibility.Collapsed;
                    view.OcrLangStackPanel.Margin = new Thickness(26, 76, 0, 0);
                }
            }

            //フィールドがDBルックアップに使うかどうか
            if (m_Field.DatabaseLookup.m_strTable != String.Empty && m_Field.DatabaseLookup.m_strChoiceField != String.Empty)
            {
                for (int i = 0; i < m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++)
                {
                    if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_bIsUsingDatabaseLookupFromOtherFieldID == m_Field.m_strFieldID)
                    {
                        if (m_UsingdocumentProfileInfo.FieldSettingsList[i].m_FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST)
                        {
                            this.view.DatabaseLookupCheckBox.IsEnabled = false;

                            break;
                        }
                    }
                }
            }

            //同じジョブないフィールドが登録されたら、削除出来ない、登録出来ます。
            bool isJobSaved = this.m_bIsJobSaved;
            // This check runs last, so an empty field list or a saved job disables the lookup
            // checkbox whatever the type branches above set.
            if ((this.m_UsingdocumentProfileInfo.FieldSettingsList.Count <= 0)
                || (isJobSaved))
            {
                this.view.DatabaseLookupCheckBox.IsEnabled = false;
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 画面の各ソースを設定する
        /// </summary>
        public void SetSource()
        {
            // Fills the whole page from the using profile when it is first shown: naming rule,
            // overwrite options, index file format, the field list with the first row selected,
            // add/delete availability, and the CSV separator. It dereferences view, so the view
            // must be attached first.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            FieldListEdit = true;

            // AutomaticallyCheck or SpecifiedCheck is set before OutputIndexCheck, so at this
            // point their setters still see OutputIndexCheck as false: they only disable their
            // text box and write nothing to the profile. The OutputIndexCheck assignment below
            // then enables the right box.
            if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bAutomatically)
            {
                AutomaticallyCheck = true;
            }
            else
            {
                SpecifiedCheck = true;
            }

            // The append option for later runs is hidden only for the XDOC destination and shown
            // for all others.
            if (m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo == DOCTYPEPROC.LINKING_TYPE.XDOC)
            {
                OutputIndexOverWriteVisibility = Visibility.Collapsed;
            }
            else
            {
                OutputIndexOverWriteVisibility = Visibility.Visible;
            }

            // For FILENET_CPS and SPS the page shows overwrite on and append off. The
            // OverwriteSameFileCheck setter does not store anything for these destinations, so the
            // profile's own flag stays as it was.
            if ((m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo == DOCTYPEPROC.LINKING_TYPE.FILENET_CPS) ||
                (m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo == DOCTYPEPROC.LINKING_TYPE.SPS))
            {
                OverwriteSameFileCheck = true;
                OutputIndexOverWriteCheck = false;
            }
            else
            {
                OverwriteSameFileCheck = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bIndexInfoOverwrite;
                OutputIndexOverWriteCheck = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfo;
            }
            // The setter writes m_bOutputIndexInfo back unchanged. It also sets the append check
            // again, false for FILENET_CPS and SPS and the same flag otherwise, and enables the
            // text box of the selected naming rule.
            OutputIndexCheck = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfo;

            // Either setter replaces the stored automatic file name with a fixed resource string,
            // for a document or a batch. The AutomaticallText assignment further down therefore
            // reads that string back, not the name the profile held before.
            if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfoEachDocument)
            {
                OneForDocumentCheck = true;
            }
            else
            {
                OneForBatchCheck = true;
            }

            // Maps the stored type to the format combo: UNICODE_TEXT to 0, XML to 1, CSV to 2. Any
            // other type leaves the index at its current value, and the FileFormatSourceIndex
            // setter then writes the type back and sets the CSV visibility itself.
            if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DOCTYPEPROC.INDEXINGINFO_FILETYPE.UNICODE_TEXT)
            {
                FileFormatSourceIndex = 0;
                if (this.view != null)
                {
                    IndexFileCSVVisibility = Visibility.Hidden;
                }
            }
            else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DOCTYPEPROC.INDEXINGINFO_FILETYPE.XML)
            {
                FileFormatSourceIndex = 1;
                if (this.view != null)
                {
                    IndexFileCSVVisibility = Visibility.Hidden;
                }
            }
            else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DOCTYPEPROC.INDEXINGINFO_FILETYPE.CSV)
            {
                FileFormatSourceIndex = 2;
                if (this.view != null)
                {
                    IndexFileCSVVisibility = Visibility.Visible;
                }
            }

            AutomaticallText = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexAutomaticallyFileName;
            SpecifiedText = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexFileName;

            // m_Field is not changed here, so the row selection inside SetFieldSettingList depends
            // on whatever m_Field holds. SelectedFieldIndex 0 then selects the first row, and
            // SetFieldSource loads m_Field into the controls.
            SetFieldSettingList();
            if (m_UsingdocumentProfileInfo.FieldSettingsList.Count != 0)
            {
                SelectedFieldIndex = 0;
                FieldListEdit = true;
            }
            else
            {
                FieldListEdit = false;
            }
            SetFieldSource();

            // Add is disabled at or above GlobalVariablesModel.m_bFieldMaxNumber, and delete is
            // disabled when the list is empty. For example, with a maximum of 10 and 10 fields,
            // only delete is available. The view's CheckDeleteButtonIsEnable has the last word on
            // delete.
            if (m_UsingdocumentProfileInfo.FieldSettingsList.Count >= GlobalVariablesModel.m_bFieldMaxNumber)
            {
                FieldToAddEnable = false;
                FieldToDeleteEnable = true;
            }
            else if (m_UsingdocumentProfileInfo.FieldSettingsList.Count <= 0)
            {
                FieldToAddEnable = true;
                FieldToDeleteEnable = false;
            }
            else
            {
                FieldToAddEnable = true;
                FieldToDeleteEnable = true;
            }
            this.view.CheckDeleteButtonIsEnable();

            // Stored separators map to the combo as follows: "," is 0, the two-character text
            // backslash-t is 1, ";" is 2, and anything else is 3 (Other) with CSVText. Setting
            // index 3 already rewrites a stored "SPACE" to a single space in the profile, so
            // either branch below leaves CSVText as one space.
            if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == ",")
            {
                CSVSourceIndex = 0;
            }
            else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == "\\t")
            {
                CSVSourceIndex = 1;
            }
            else if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == ";")
            {
                CSVSourceIndex = 2;
            }
            else
            {
                CSVSourceIndex = 3;
                if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == "SPACE")
                {
                    CSVText = " ";
                }
                else
                {
                    CSVText = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator;
                }
            }

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// コンビネーションフィールドの表示名を設定する
        /// </summary>
        public void SetFieldCombination()
        {
            // Rebuilds FieldType for a combination field as the combination label followed by each
            // referenced field name in angle brackets. Example: IDs [a, b] naming Date and No give
            // label - <Date><No>. An ID with no matching field adds "<>", an empty ID list leaves
            // FieldType empty, and the tooltip is not updated here.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                FieldType = String.Empty;
                for (int i = 0; i < m_Field.m_strCombinationMetaDataIDList.Count; i++)
                {
                    string strFieldName = String.Empty;
                    for (int j = 0; j < m_UsingdocumentProfileInfo.FieldSettingsList.Count; j++)
                    {
                        if (m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldID == m_Field.m_strCombinationMetaDataIDList[i])
                        {
                            strFieldName = m_UsingdocumentProfileInfo.FieldSettingsList[j].m_strFieldName;
                        }
                    }

                    if (FieldType == String.Empty)
                    {
                        FieldType = Properties.Strings.MetaDataCombinationMetaData + " - <" + strFieldName + ">";
                    }
                    else
                    {
                        FieldType = FieldType + "<" + strFieldName + ">";
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("SetFieldCombination.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールドリストの表示を更新する
        /// </summary>
        public void SetFieldSettingListShow()
        {
            // Rebuilds only the list rows and reselects the current field. Unlike
            // SetFieldSettingList it leaves the combination, split and JSON menus and the field's
            // references alone. bIsSelectFieldChange stays false for the whole rebuild, including
            // the SelectedFieldIndex assignment.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            this.view.bIsSelectFieldChange = false;
            SetFieldSourceAndSettingSource();

            FieldIndeSource.Clear();
            int selectIndex = -1;
            for (int i = 0; i < m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++)
            {
                ConfigViewFieldUIPartsViewModel item = new ConfigViewFieldUIPartsViewModel();
                item.IndexFieldName = m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldName;
                item.IndexFieldQuaility = CommonFunc.GetFieldTypeName(m_UsingdocumentProfileInfo.FieldSettingsList[i], m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
                FieldIndeSource.Add(item);

                if (m_Field.m_strFieldID == m_UsingdocumentProfileInfo.FieldSettingsList[i].m_strFieldID)
                {
                    selectIndex = i;
                }
            }

            // When m_Field is not in the list, for example a fresh Field after the last delete,
            // the previous selection index is kept.
            if (selectIndex != -1)
            {
                SelectedFieldIndex = selectIndex;
            }

            if (FieldIndeSource != null)
            {
                foreach (ConfigViewFieldUIPartsViewModel item in FieldIndeSource)
                {
                    item.AdornerVisible = false;
                    item.AdornerVisibleAfter = false;
                }
            }

            this.view.bIsSelectFieldChange = true;

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールドリストとメニューの状態を設定する
        /// </summary>
        public void SetFieldSettingList()
        {
            // Rebuilds the list rows and syncs the three reference menus with m_Field. Before
            // syncing, it clears any reference the field's type does not use: the combination ID
            // list when the field is not COMBINATION, the split source when not SPLIT, and the
            // JSON source when not JSONVALUE.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            this.view.bIsSelectFieldChange = false;
            SetFieldSourceAndSettingSource();

            //コンビネーションメニューのチェック状態
            if (m_Field.m_FieldType != DocumentTypeBean.FIELD_TYPE.COMBINATION)
            {
                m_Field.m_strCombinationMetaDataIDList.Clear();
            }

            // Menu item Name values are compared with field IDs. Every item is unchecked first and
            // only the IDs still in the list are checked again, so an ID removed from the list
            // ends unchecked.
            foreach (object obj in this.view.MItemCombinationMetaData.Items)
            {
                MenuItem menuItem = obj as MenuItem;
                if (menuItem != null)
                {
                    menuItem.IsChecked = false;
                }
            }

            foreach (string strFieldID in m_Field.m_strCombinationMetaDataIDList)
            {
                foreach (object obj in this.view.MItemCombinationMetaData.Items)
                {
                    MenuItem menuItem = obj as MenuItem;
                    if (menuItem != null && strFieldID == menuItem.Name)
                    {
                        menuItem.IsChecked = true;
                    }
                }
            }

            //分割メニューのチェック状態
            if (m_Field.m_FieldType != DocumentTypeBean.FIELD_TYPE.SPLIT)
            {
                m_Field.m_strRefSplitFieldID = String.Empty;
            }

            foreach (object obj in this.view.MItemSplitMetaData.Items)
            {
                MenuItem menuItem = obj as MenuItem;
                if (menuItem != null)
                {
                    // The split and JSON menus each allow a single reference, so at most the item
                    // whose Name equals the stored ID is checked. An empty stored ID matches an
                    // item only if that item's Name is empty.
                    menuItem.IsChecked = (m_Field.m_strRefSplitFieldID == menuItem.Name);
                }
            }

            //JSON値メニューのチェック状態
            if (m_Field.m_FieldType != DocumentTypeBean.FIELD_TYPE.JSONVALUE)
            {
                m_Field.m_strRefJSONPARSINGFieldID = String.Empty;
            }

            foreach (object obj in this.view.MItemJSONValueMetaData.Items)
            {
                MenuItem menuItem = obj as MenuItem;
                if (menuItem != null)
                {
                    menuItem.IsChecked = (m_Field.m_strRefJSONPARSINGFieldID == menuItem.Name);
                }
            }

            FieldIndeSource.Clear();
            foreach (Field field in m_UsingdocumentProfileInfo.FieldSettingsList)
            {
                ConfigViewFieldUIPartsViewModel item = new ConfigViewFieldUIPartsViewModel();
                item.IndexFieldName = field.m_strFieldName;
                item.IndexFieldQuaility = CommonFunc.GetFieldTypeName(field, m_UsingdocumentProfileInfo.FieldSettingsList, GlobalVariablesModel.ProcStrings);
                item.AdornerVisible = false;
                item.AdornerVisibleAfter = false;
                FieldIndeSource.Add(item);
            }

            this.view.bIsSelectFieldChange = true;

            // Unlike SetFieldSettingListShow, the row is selected after bIsSelectFieldChange is
            // set back to true. FindIndex returns -1 when m_Field's ID is not in the list, and the
            // selection is then left unchanged.
            int selectIndex = m_UsingdocumentProfileInfo.FieldSettingsList.FindIndex(p => p.m_strFieldID == m_Field.m_strFieldID);
            if (selectIndex != -1)
            {
                SelectedFieldIndex = selectIndex;
            }

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// コンテキストメニューの表示状態
        /// </summary>
        public bool ContextMenuIsOpen
        {
            // The getter ignores _contextMenuIsOpen and derives the state from the view's
            // isbtnMenuLostFoucs, so it needs a live view. The setter only stores the value and
            // raises the notification, which makes bindings read the getter again.
            get
            {
                if (this.view.isbtnMenuLostFoucs)
                {
                    return false;
                }
                return true;
            }
            set
            {
                _contextMenuIsOpen = value;
                OnPropertyChanged("ContextMenuIsOpen");
            }
        }

        /// <summary>
        /// testString定義
        /// </summary>
        public string TestString
        {
            get
            {
                return _testString;
            }
            set
            {
                _testString = value;
                OnPropertyChanged("TestString");
            }
        }

         /// <summary>
        /// FieldMaxDisplaymsgWidth定義
        /// </summary>
        public double StringMaxWidth
        {
            get
            {
                return stringMaxWidth;
            }
            set
            {
                stringMaxWidth = value;
                OnPropertyChanged("StringMaxWidth");
            }
        }
        #region FieldListBoxEvent

        /// <summary>
        /// Layout index for management
        /// </summary>
        public int SelectedFieldIndex
        {
            // There is no range check, and -1 is the starting value. Each assignment also
            // re-evaluates the Save button.
            get
            {
                return selectedFieldIndex;
            }
            set
            {
                selectedFieldIndex = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SelectedFieldIndex");
            }
        }

        /// <summary>
        /// Field情報配列定義
        /// </summary>
        public ObservableCollection<ConfigViewFieldUIPartsViewModel> FieldIndeSource
        {
            get
            {
                return fieldIndeSource;
            }
            set
            {
                fieldIndeSource = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldIndeSource");
            }
        }

        /// <summary>
        /// FieldName定義
        /// </summary>
        public string FieldName
        {
            get
            {
                return fieldName;
            }
            set
            {
                // The binding keeps the text as typed, while m_Field receives it trimmed. For
                // example, " Invoice " stays in the box but is stored as "Invoice".
                // UpdateDestinationFieldName then turns "<Field - name>" tokens that match a
                // current name into ID tokens.
                fieldName = value;
                m_Field.m_strFieldName = fieldName.Trim();
                UpdateDestinationFieldName();
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldName");
            }
        }

        /// <summary>
        /// FieldRules定義
        /// </summary>
        public string FieldRules
        {
            get
            {
                return fieldRules;
            }
            set
            {
                fieldRules = value;
                // Unlike FieldName, the mask text is stored in m_Field exactly as entered, without
                // trimming.
                m_Field.m_strUseCharacterRulesMask = fieldRules;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldRules");
            }
        }

        /// <summary>
        /// FieldType定義
        /// </summary>
        public string FieldType
        {
            get
            {
                return fieldType;
            }
            set
            {
                fieldType = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldType");

            }
        }

        /// <summary>
        /// FieldTypeToolTip定義
        /// </summary>
        public string FieldTypeToolTip
        {
            get
            {
                return fieldTypeToolTip;
            }
            set
            {
                fieldTypeToolTip = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldTypeToolTip");
            }

        }

        /// <summary>
        /// FieldTypeIndex定義
        /// </summary>
        public int AttributeTypeIndex
        {
            // The index is kept only in this view model and is not written into m_Field.
            get
            {
                return attributeTypeIndex;
            }
            set
            {
                attributeTypeIndex = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("AttributeTypeIndex");
            }
        }

        /// <summary>
        /// IndexLanguageの設定のSource
        /// </summary>
        public List<string> AttributeLanguageSource
        {
            get
            {
                // A new list is fetched on every read, and the language index getter and setter
                // read it more than once per call.
                return UTIL.Utilities.Instance.GetOCRLanguageList();
            }
        }

        /// <summary>
        /// IndexLanguageの設定のIndex
        /// </summary>
        public int AttributeLanguageIndex
        {
            get
            {
                // Finds the position of the display string for the field's OCR language ID. When
                // it is not in the list, the English position is used and assigned through the
                // setter, so reading the property writes ENGLISH into m_Field.
                int sel = AttributeLanguageSource.IndexOf(UTIL.Utilities.GetLanguageString(m_Field.OcrSetting.iOCRLanguage));
                if (sel < 0)
                {
                    sel = AttributeLanguageSource.IndexOf(UTIL.Utilities.GetLanguageString(DocumentTypeBean.LANG_ID_TYPE.ENGLISH));
                    AttributeLanguageIndex = sel;
                }
                return sel;
            }
            set
            {
                try
                {
                    // An index outside the list, including -1 when English is missing too, throws
                    // inside this try. The catch stores ENGLISH and logs the error.
                    m_Field.OcrSetting.iOCRLanguage = UTIL.Utilities.GetLanguageID(AttributeLanguageSource[value]);
                }
                catch (Exception ex)
                {
                    m_Field.OcrSetting.iOCRLanguage = DocumentTypeBean.LANG_ID_TYPE.ENGLISH;
                    LoggerPSC.Default.Error(String.Format("Failed to SetFieldList.ErrorCode:{0}", ex.Message));
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("AttributeLanguageIndex");
            }
        }
        #endregion

        #region FieldTypeEvent
        /// <summary>
        /// UPC定義
        /// </summary>
        public bool FieldBarcodeTypeUPC
        {
            get
            {
                return fieldBarcodeTypeUPC;
            }
            set
            {
                fieldBarcodeTypeUPC = value;
                // Each barcode-type setter writes into _BarcodeSettings, the BarcodeSetting or
                // JSONParsingSetting object that SetBarcodeTypePanel last selected. That method
                // must have run for a field with both objects present.
                _BarcodeSettings.IsBarcodeTypeUpcEanJan = fieldBarcodeTypeUPC;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeUPC");
            }
        }

        /// <summary>
        /// Code39定義
        /// </summary>
        public bool FieldBarcodeTypeCode39
        {
            get
            {
                return fieldBarcodeTypeCode39;
            }
            set
            {
                fieldBarcodeTypeCode39 = value;
                _BarcodeSettings.IsBarcodeTypeCode39 = fieldBarcodeTypeCode39;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeCode39");
            }
        }

        /// <summary>
        /// Code128定義
        /// </summary>
        public bool FieldBarcodeTypeCode128
        {
            get
            {
                return fieldBarcodeTypeCode128;
            }
            set
            {
                fieldBarcodeTypeCode128 = value;
                _BarcodeSettings.IsBarcodeTypeCode128 = fieldBarcodeTypeCode128;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeCode128");
            }
        }

        /// <summary>
        /// CodaBar定義
        /// </summary>
        public bool FieldBarcodeTypeCodaBar
        {
            get
            {
                return fieldBarcodeTypeCodaBar;
            }
            set
            {
                fieldBarcodeTypeCodaBar = value;
                _BarcodeSettings.IsBarcodeTypeCodabar = fieldBarcodeTypeCodaBar;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeCodaBar");
            }
        }

        /// <summary>
        /// ITF定義
        /// </summary>
        public bool FieldBarcodeTypeITF
        {
            get
            {
                return fieldBarcodeTypeITF;
            }
            set
            {
                fieldBarcodeTypeITF = value;
                _BarcodeSettings.IsBarcodeTypeITF = fieldBarcodeTypeITF;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeITF");
            }
        }

        /// <summary>
        /// PDF417定義
        /// </summary>
        public bool FieldBarcodeTypePDF417
        {
            get
            {
                return fieldBarcodeTypePDF417;
            }
            set
            {
                fieldBarcodeTypePDF417 = value;
                _BarcodeSettings.IsBarcodeTypePDF417 = fieldBarcodeTypePDF417;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypePDF417");
            }
        }

        /// <summary>
        /// QR定義
        /// </summary>
        public bool FieldBarcodeTypeQR
        {
           get
            {
                return fieldBarcodeTypeQR;
            }
            set
            {
                fieldBarcodeTypeQR = value;
                _BarcodeSettings.IsBarcodeTypeQRCode = fieldBarcodeTypeQR;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeQR");
            }
        }

        /// <summary>
        /// DataMatrix定義
        /// </summary>
        public bool FieldBarcodeTypeDataMatrix
        {
            get
            {
                return fieldBarcodeTypeDataMatrix;
            }
            set
            {
                fieldBarcodeTypeDataMatrix = value;
                _BarcodeSettings.IsBarcodeTypeDataMatrix = fieldBarcodeTypeDataMatrix;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeDataMatrix");
            }

        }

        /// <summary>
        /// AztecCode定義
        /// </summary>
        public bool FieldBarcodeTypeAztecCode
        {
            get
            {
                return fieldBarcodeTypeAztecCode;
            }
            set
            {
                fieldBarcodeTypeAztecCode = value;
                _BarcodeSettings.IsBarcodeTypeAztecCode = fieldBarcodeTypeAztecCode;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FieldBarcodeTypeAztecCode");
            }
        }

        /// <summary>
        /// 2DBarcodeとDataMatrixのインストール確認
        /// </summary>
        public bool Is2DBarcodeInstall 
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// AztecCode 対応するBarcodeインストール確認
        /// </summary>
        public bool Is2DBarcodeAztecCodeInstall
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 2DBarcodeとDataMatrixと有効化ボタンの設定
        /// </summary>
        public bool Is2DBarcodeInstallMessageShow
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region FieldCheckBoxEvent
        /// <summary>
        /// RequiredFieldCheckBox定義
        /// </summary>
        public bool RequiredChecked
        {
            get
            {
                return requiredChecked;
            }
            set
            {
                // While IsFieldSyncSPSRequired holds (SPS destination with a column type other
                // than NONE or BOOL), the change is dropped with no notification.
                if (IsFieldSyncSPSRequired(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo, m_Field))
                {
                    return;
                }
                // requiredChecked is stored before ReadOnlyChecked is cleared, so the COMBINATION
                // guard in the ReadOnly setter already sees Required as true and lets read-only be
                // turned off. Required and ReadOnly exclude each other.
                requiredChecked = value;
                m_Field.m_bRequire = requiredChecked;
                if (value)
                {
                    ReadOnlyChecked = false;
                }
                CheckRequiredIsEnable();
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("RequiredChecked");
                OnPropertyChanged("IsCheckBoxHideFieldEnable");
            }
        }

        /// <summary>
        /// ReadOnlyCheckBox定義
        /// </summary>
        public bool ReadOnlyChecked
        {
            get
            {
                return readOnlyChecked;
            }
            set
            {
                // A COMBINATION field cannot lose read-only unless it is required. For example,
                // unticking read-only on a combination field that is not required is ignored.
                if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION && !value && !this.RequiredChecked)
                {
                    return;
                }

                // Read-only changes are blocked only when the field is both required and under the
                // SPS lock.
                if (m_Field.m_bRequire && IsFieldSyncSPSRequired(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo, m_Field))
                {
                    return;
                }

                readOnlyChecked = value;
                m_Field.m_bReadOnly = readOnlyChecked;

                // Turning read-only on clears Required through its setter. That setter never sets
                // ReadOnly back to true, so the two setters cannot loop.
                if (value)
                {
                    this.RequiredChecked = false;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ReadOnlyChecked");
            }
        }

        /// <summary>
        /// StickyCheckBox定義
        /// </summary>
        public bool StickyChecked
        {
            // Has no backing field: the checkbox reads and writes m_Field.m_bSticky directly, and
            // CheckField4Sticky then applies the page rules.
            get
            {
                return m_Field.m_bSticky;
            }
            set
            {
                m_Field.m_bSticky = value;
                CheckField4Sticky(m_Field, value);
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("StickyChecked");
            }
        }

        /// <summary>
        /// DatabaseLookupChecked定義
        /// </summary>
        public bool DatabaseLookupChecked
        {
            get
            {
                return databaseLookupChecked;
            }
            set
            {
                databaseLookupChecked = value;
                m_Field.m_bDatabaseLookup = databaseLookupChecked;

                if (this.view != null)
                {
                    // The setup button follows CanFieldSetupDatabaseLookup for the field. The
                    // function panel and edit button become visible only if setup is allowed, the
                    // checkbox is enabled, and the pointer is over it at this moment.
                    this.view.DatabaseSetup.IsEnabled = ConfigCheckFunc.CanFieldSetupDatabaseLookup(m_Field);
                    if (this.view.DatabaseSetup.IsEnabled
                        && this.view.DatabaseLookupCheckBox.IsEnabled
                        && this.view.DatabaseLookupCheckBox.IsMouseOver)
                    {
                        FunctionPanelVisbility = System.Windows.Visibility.Visible;
                        EditBtnVisbility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        FunctionPanelVisbility = System.Windows.Visibility.Hidden;
                        EditBtnVisbility = System.Windows.Visibility.Hidden;
                    }

                    // The Save button is re-evaluated only when a view is attached, because the
                    // button lives in the view.
                    UpdateToolSaveButtonEnable();
                }

                OnPropertyChanged("DatabaseLookupChecked");
            }
        }

        /// <summary>
        /// 編集ボタンの表示制御値を設定または取得します。
        /// </summary>
        public Visibility EditBtnVisbility
        {
            get { return _editBtnVisbility; }
            set { _editBtnVisbility = value; OnPropertyChanged("EditBtnVisbility"); }
        }


        /// <summary>
        /// MetaDataの非表示checkbox定義
        /// </summary>
        public bool IsBoxHideFieldChecked
        {
            get
            {
                return bIsBoxHideFieldChecked;
            }
            set
            {
                // Like ReadOnly, hiding is blocked only for a required field under the SPS lock.
                if (m_Field.m_bRequire && IsFieldSyncSPSRequired(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo, m_Field))
                {
                    return;
                }

                bIsBoxHideFieldChecked = value;
                m_Field.m_bIsHideField = bIsBoxHideFieldChecked;
                // Hiding a field disables Required and all rule panels, so both are refreshed
                // here.
                CheckRequiredIsEnable();
                UpdateToolSaveButtonEnable();

                OnPropertyChanged("IsBoxHideFieldChecked");
            }
        }
        #endregion

        /// <summary>
        /// 機能ボタンメニューの表示制御値を設定または取得します。
        /// </summary>
        public Visibility FunctionPanelVisbility
        {
            get { return _functionPanelVisbility; }
            set { _functionPanelVisbility = value; OnPropertyChanged("FunctionPanelVisbility"); }
        }

        /// <summary>
        /// Margin Left Panel
        /// </summary>
        public Thickness DatabaseLookupTextGridMargin
        {
            get
            {
                // With the Spanish style flag set, the lookup text grid gets a 5-pixel top margin
                // instead of 1.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bSpanishStyle)
                {
                    return new Thickness(0, 5, 0, 0);
                }
                return new Thickness(0, 1, 0, 0);
            }
        } 
        #region FieldRuleEvent
        /// <summary>
        /// CharacterMaskCheck定義
        /// </summary>
        public bool FieldCharacterMaskCheck
        {
            get
            {
                return fieldCharacterMaskCheck;
            }
            set
            {
                fieldCharacterMaskCheck = value;
                m_Field.m_bUseCharacterMask = fieldCharacterMaskCheck;
                UpdateToolSaveButtonEnable();
                // The rule checkboxes notify IsCheckBoxHideFieldEnable because that value turns
                // false while ConfigCheckFunc.IsFieldUsingRules reports a rule in use.
                OnPropertyChanged("IsCheckBoxHideFieldEnable");
                OnPropertyChanged("FieldCharacterMaskCheck");
            }
        }

        /// <summary>
        /// LengthMin定義
        /// </summary>
        public int LengthMinNum
        {
            get
            {
                return m_Field.m_iMinLength;
            }
            set
            {
                // The length and numeric bounds are passed straight to m_Field with no check that
                // the minimum does not exceed the maximum.
                m_Field.m_iMinLength = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("LengthMinNum");
            }
        }

        /// <summary>
        /// LengthMax定義
        /// </summary>
        public int LengthMaxNum
        {
            get
            {
                return m_Field.m_iMaxLength;
            }
            set
            {
                m_Field.m_iMaxLength = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("LengthMaxNum");
            }
        }
        /// <summary>
        /// NuermicMin定義
        /// </summary>
        public double NuermicMinNum
        {
            get
            {
                return m_Field.m_dMinNumericValue;
            }
            set
            {
                m_Field.m_dMinNumericValue = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("NuermicMinNum");
            }
        }

        /// <summary>
        /// NuermicMax定義
        /// </summary>
        public double NuermicMaxNum
        {
            get
            {
                return m_Field.m_dMaxNumericValue;
            }
            set
            {
                m_Field.m_dMaxNumericValue = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("NuermicMaxNum");
            }
        }

        /// <summary>
        /// FieldLengthCheck定義
        /// </summary>
        public bool FieldLengthCheck
        {
            get
            {
                return fieldLengthCheck;
            }
            set
            {
                fieldLengthCheck = value;
                m_Field.m_bUseLength = fieldLengthCheck;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckBoxHideFieldEnable");
                OnPropertyChanged("FieldLengthCheck");
            }
        }

        /// <summary>
        /// FieldNumericChecked定義
        /// </summary>
        public bool FieldNumericCheck
        {
            get
            {
                return fieldNumericCheck;
            }
            set
            {
                fieldNumericCheck = value;
                m_Field.m_bUseNumericValue = fieldNumericCheck;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckBoxHideFieldEnable");
                OnPropertyChanged("FieldNumericCheck");
            }
        }

        /// <summary>
        /// IndexAppliedValue定義
        /// </summary>
        public string IndexAppliedValue
        {
            get
            {
                return m_strIndexAppliedValue;
            }
            set
            {
                // Runs only when the text changes. Text that Int32.Parse rejects, such as "",
                // "abc" or a value too large for an int, is logged and the page becomes 1 while
                // the box keeps the typed text. No range check is made, so "0" or "-2" is stored
                // as is.
                if (m_strIndexAppliedValue != value)
                {
                    m_strIndexAppliedValue = value;
                    try
                    {
                        m_Field.m_iAppliedPageNo = Int32.Parse(m_strIndexAppliedValue);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("NumSpecified.Error:{0}", ex.Message));
                        m_Field.m_iAppliedPageNo = 1;

                    }
                    SetAppledPageChangeForDatabaseLookupUsedField();
                    UpdateToolSaveButtonEnable();
                    OnPropertyChanged("IndexAppliedValue");
                }
            }
        }
        #endregion

        #region IndexEvent
        /// <summary>
        /// Applied All checkbox checked
        /// </summary>
        public bool AppliedAllPageCheck
        {
            get
            {
                return m_Field.m_bAllPagesApplied;
            }
            set
            {
                // A sticky field ignores this. For other fields only true changes
                // m_bAllPagesApplied; false leaves it for AppliedSpecifiedPageCheck to set.
                if (!m_Field.m_bSticky)
                {
                    if (value)
                    {
                        m_Field.m_bAllPagesApplied = true;
                    }
                    if (this.view != null)
                    {
                        CheckStickyIsEnable();
                    }
                }

                SetAppledPageChangeForDatabaseLookupUsedField();

                UpdateToolSaveButtonEnable();              
                OnPropertyChanged("AppliedAllPageCheck");
            }
        }

        /// <summary>
        /// Applied Specified checkbox checked
        /// </summary>
        public bool AppliedSpecifiedPageCheck
        {
            get
            {
                return !m_Field.m_bAllPagesApplied;
            }
            set
            {
                // Without a view the value is not stored and the Save button is not re-evaluated;
                // only the notification is raised.
                if (this.view != null)
                {
                    if (value)
                    {
                        m_Field.m_bAllPagesApplied = false;
                    }

                    SetAppledPageChangeForDatabaseLookupUsedField();

                    UpdateToolSaveButtonEnable();
                }
                OnPropertyChanged("AppliedSpecifiedPageCheck");
            }
        }

        /// <summary>
        /// OutputIndexOverWriteCheck定義
        /// </summary>
        public bool OutputIndexOverWriteCheck
        {
            get
            {
                return outputIndexOverWriteCheck;
            }
            set
            {
                outputIndexOverWriteCheck = value;
                OnPropertyChanged("OutputIndexOverWriteCheck");
            }
        }

        /// <summary>
        /// OutputIndexOverWriteVisibility定義
        /// </summary>
        public Visibility OutputIndexOverWriteVisibility
        {
            get
            {
                return outputIndexOverWriteVisibility;
            }
            set
            {
                outputIndexOverWriteVisibility = value;
                OnPropertyChanged("OutputIndexOverWriteVisibility");
            }
        }

        /// <summary>
        /// OutputIndexCheck定義
        /// </summary>
        public bool OutputIndexCheck
        {
            get
            {
                return outputIndexCheck;
            }
            set
            {
                outputIndexCheck = value;
                // For FILENET_CPS and SPS the append option is forced off; for other destinations
                // it follows the output check.
                if ((m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo == DOCTYPEPROC.LINKING_TYPE.FILENET_CPS) || 
                    (m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo == DOCTYPEPROC.LINKING_TYPE.SPS))
                {
                    OutputIndexOverWriteCheck = false;
                }
                else
                {
                    OutputIndexOverWriteCheck = value;
                }
                m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfo = outputIndexCheck;
                // With output on, only the text box of the selected naming rule is enabled; with
                // output off, both are disabled.
                if (outputIndexCheck)
                {
                    if (this.AutomaticallyCheck)
                    {
                        this.AutomaticallyTbxEnable = true;
                    }
                    else if (this.SpecifiedCheck)
                    {
                        this.SpecifiedtbxEnable = true;
                    }
                }
                else
                {
                    this.AutomaticallyTbxEnable = false;
                    this.SpecifiedtbxEnable = false;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("OutputIndexCheck");
            }
        }

        /// <summary>
        /// OverwriteSameFileCheck定義
        /// </summary>
        public bool OverwriteSameFileCheck
        {
            get
            {
                return overwriteSameFileCheck;
            }
            set
            {
                overwriteSameFileCheck = value;
                // For FILENET_CPS and SPS the checkbox changes only locally and the profile's
                // overwrite flag is not written.
                if ((m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo != DOCTYPEPROC.LINKING_TYPE.FILENET_CPS) && 
                    (m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo != DOCTYPEPROC.LINKING_TYPE.SPS))
                {
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bIndexInfoOverwrite = overwriteSameFileCheck;
                }
                    UpdateToolSaveButtonEnable();
                OnPropertyChanged("OverwriteSameFileCheck");
            }
        }

        /// <summary>
        /// OneForDocumentCheck定義
        /// </summary>
        public bool OneForDocumentCheck
        {
            get
            {
                return oneForDocumentCheck;
            }
            set
            {
                oneForDocumentCheck = value;
                // Only true has an effect, so the false sent to the deselected radio button
                // changes nothing. AutomaticallText is set first, so the read-only profile, when
                // its automatic name is empty, receives the new document label.
                if (oneForDocumentCheck)
                {
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfoEachDocument = true;
                    AutomaticallText = Properties.Strings.ConfigMetaDataDocumentInfo;
                        if (m_ReadOnlydocumentProfile.OutPutIndexInfo.m_strIndexAutomaticallyFileName.Equals(String.Empty))
                        {
                            m_ReadOnlydocumentProfile.OutPutIndexInfo.m_strIndexAutomaticallyFileName = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexAutomaticallyFileName;
                        }
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("OneForDocumentCheck");
            }
        }

        /// <summary>
        /// OneForBatchCheck定義
        /// </summary>
        public bool OneForBatchCheck
        {
            get
            {
                return oneForBatchCheck;
            }
            set
            {
                oneForBatchCheck = value;
                if (oneForBatchCheck)
                {
                    // Selecting per-batch output switches the stored flag and replaces the
                    // automatic file name with the batch label, through AutomaticallText.
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bOutputIndexInfoEachDocument = false;
                    AutomaticallText = Properties.Strings.ConfigMetaDataBatchInfo;
                }
                UpdateToolSaveButtonEnable();
                 OnPropertyChanged("OneForBatchCheck");
               
            }
        }

        /// <summary>
        /// AutomaticallyCheck定義
        /// </summary>
        public bool AutomaticallyCheck
        {
            get
            {
                return automaticallyCheck;
            }
            set
            {
                automaticallyCheck = value;
                // While index output is off, the choice is only kept locally and m_bAutomatically
                // is not written.
                if (!OutputIndexCheck)
                {
                    AutomaticallyTbxEnable = false;
                }
                else
                {
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bAutomatically = automaticallyCheck;
                    AutomaticallyTbxEnable = automaticallyCheck;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("AutomaticallyCheck");
            }
        }

        #region IndexFileCSVEvent
        /// <summary>
        /// IndexFileCSVVisibility定義
        /// </summary>
        private Visibility indexFileCSVVisibility = System.Windows.Visibility.Hidden;
        public Visibility IndexFileCSVVisibility
        {
            get
            {
                return indexFileCSVVisibility;
            }
            set
            {
                indexFileCSVVisibility = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IndexFileCSVVisibility");
            }
        }
        /// <summary>
        /// IndexFileCSVOtherTBXVisibility定義
        /// </summary>
        private Visibility indexFileCSVOtherTBXVisibility = System.Windows.Visibility.Hidden;
        public Visibility IndexFileCSVOtherTBXVisibility
        {
            get
            {
                return indexFileCSVOtherTBXVisibility;
            }
            set
            {
                indexFileCSVOtherTBXVisibility = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IndexFileCSVOtherTBXVisibility");
            }
        }
        #endregion

        /// <summary>
        /// SpecifiedCheck定義
        /// </summary>
        public bool SpecifiedCheck
        {
            get
            {
                return specifiedCheck;
            }
            set
            {
                specifiedCheck = value;
                if (!OutputIndexCheck)
                {
                    SpecifiedtbxEnable = false;
                }
                else
                {
                    // Both rule setters write m_bAutomatically, so when the radio pair flips,
                    // whichever setter runs last decides the stored value.
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_bAutomatically = !specifiedCheck;
                    SpecifiedtbxEnable = specifiedCheck;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SpecifiedCheck");
            }
        }

        /// <summary>
        /// AutomaticallyTbxEnable定義
        /// </summary>
        public bool AutomaticallyTbxEnable
        {
            get
            {
                return automaticallyTbxEnable;
            }
            set
            {
                automaticallyTbxEnable = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("AutomaticallyTbxEnable");
            }
        }

        /// <summary>
        /// SpecifiedtbxEnable定義
        /// </summary>
        public bool SpecifiedtbxEnable
        {
            get
            {
                return specifiedtbxEnable;
            }
            set
            {
                specifiedtbxEnable = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SpecifiedtbxEnable");
            }
        }

        /// <summary>
        /// ２回目以降の名前付け規則定義
        /// </summary>
        private string automaticallText = String.Empty;
        /// <summary>
        /// Each change is copied into the profile's automatic file name, including the labels that
        /// the per-document and per-batch setters assign.
        /// </summary>
        public string AutomaticallText
        {
            get
            {
                return automaticallText;
            }
            set
            {
                automaticallText = value;
                m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexAutomaticallyFileName = automaticallText;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("AutomaticallText");
            }
        }

        /// <summary>
        /// 識別する文書名称定義
        /// </summary>
        private string specifiedText = String.Empty;
        public string SpecifiedText
        {
            get
            {
                return specifiedText;
            }
            set
            {
                // Only space characters are trimmed from the ends, so tabs and other whitespace
                // stay in the stored index file name.
                specifiedText = value.Trim(new char[] { ' ' }); 
                m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexFileName = specifiedText;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SpecifiedText");
            }
        }

        /// <summary>
        /// CSVText定義
        /// </summary>
        private string cSVText = String.Empty;
        public string CSVText
        {
            get
            {
                return cSVText;
            }
            set
            {
                // The text is kept only here. The profile's separator is written by the
                // CSVSourceIndex setter, which copies it into CSVText for index 3.
                cSVText = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CSVText");
            }
        }

        /// <summary>
        /// ホルダー作成:FileFormatSource定義
        /// </summary>
        public List<string> FileFormatSource
        {
            get
            {
                // The entry order matches FileFormatSourceIndex: 0 is text, 1 is XML, 2 is CSV.
                return new List<string>() { Properties.Strings.IndexInfoFileExtentionTXT, Properties.Strings.IndexInfoFileExtentionXML, Properties.Strings.IndexInfoFileExtentionCSV };
            }
        }

        /// <summary>
        /// ホルダー作成ComboBoxのソースのIndex定義
        /// </summary>
        private int cSVSourceIndex = 1;
        /// <summary>
        /// The order comma, tab, semicolon, other matches the separator values that CSVSourceIndex
        /// writes. The backing index starts at 1.
        /// </summary>
        public List<string> CSVSource
        {
            get
            {
                return new List<string>() { Properties.Strings.StrComma, Properties.Strings.StrTab, Properties.Strings.StrSemicolon, Properties.Strings.StrOther };
            }
        }
        public int CSVSourceIndex
        {
            get
            {
                return cSVSourceIndex;
            }
            set
            {
                cSVSourceIndex = value;
                // Indices 0 to 2 store a fixed separator and hide the Other text box. Tab is
                // stored as the two characters backslash and t, not a tab character. Values above
                // 3 are only stored as the index.
                if (cSVSourceIndex == 0)
                {
                    IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator = ",";
                }
                else if (cSVSourceIndex == 1)
                {
                    IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator = "\\t";
                }
                else if (cSVSourceIndex == 2)
                {
                    IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator = ";";
                }
                else if (cSVSourceIndex == 3)
                {
                    // The Other text box is shown only while the file type is CSV. A stored
                    // "SPACE" is rewritten to a single space in the profile before being copied
                    // into CSVText.
                    if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType == DOCTYPEPROC.INDEXINGINFO_FILETYPE.CSV)
                    {
                        IndexFileCSVOtherTBXVisibility = Visibility.Visible;
                    }
                    else
                    {
                        IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                    }
                    if (m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator == "SPACE")
                    {
                        m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator = " ";
                    }
                    CSVText = m_UsingdocumentProfileInfo.OutPutIndexInfo.m_strIndexInfoCSVSeparator;
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CSVSourceIndex");
            }
        }

        /// <summary>
        /// fieldソースのIndex定義
        /// </summary>
        public int FileFormatSourceIndex
        {
            get
            {
                return fileFormatSourceIndex;
            }
            set
            {
                // Only 0, 1 and 2 change the stored file type. For CSV, the Other box is shown
                // again if the separator combo is already on Other. Any other index is only
                // stored.
                fileFormatSourceIndex = value;
                if (fileFormatSourceIndex == 0)
                {
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType = DOCTYPEPROC.INDEXINGINFO_FILETYPE.UNICODE_TEXT;
                    IndexFileCSVVisibility = Visibility.Hidden;
                    IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                }
                else if (fileFormatSourceIndex == 1)
                {
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType = DOCTYPEPROC.INDEXINGINFO_FILETYPE.XML;
                    IndexFileCSVVisibility = Visibility.Hidden;
                    IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                }
                else if (fileFormatSourceIndex == 2)
                {
                    m_UsingdocumentProfileInfo.OutPutIndexInfo.m_IndexInfoFileType = DOCTYPEPROC.INDEXINGINFO_FILETYPE.CSV;
                    IndexFileCSVVisibility = Visibility.Visible;
                    if (CSVSourceIndex == 3)
                    {
                        IndexFileCSVOtherTBXVisibility = Visibility.Visible;
                    }
                    else
                    {
                        IndexFileCSVOtherTBXVisibility = Visibility.Hidden;
                    }
                }
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("FileFormatSourceIndex");
            }
        }
        #endregion

        #region PROPERTYDEFINE
        /// <summary>
        /// fieldListにアイテム増加する装飾定義
        /// </summary>
        public ICommand FieldAddCommand
        {
            get
            {
                // Each read of a command property builds a new RelayCommand with no can-execute
                // test and stores it in the shared _Command field, which therefore holds only the
                // most recently created command.
                _Command = new RelayCommand((param) => this.FieldToAdd(),
                    null
                    );
                return _Command;
            }
        }

        /// <summary>
        /// fieldListのアイテム削装飾定義
        /// </summary>
        public ICommand FieldDelCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.FieldToDelete(),
                    null
                    );
                return _Command;
            }
        }

        /// <summary>
        /// インデックスファイル保存画面を表示する定義
        /// </summary>
        public ICommand BtnDlgMetaDataIndexSetting
        {
            get
            {
                _Command = new RelayCommand((param) =>
                {
                    // The dialog is given the profile's OutPutIndexInfo and both profiles, and is
                    // placed in the view's indexTypeSetting panel behind the gray overlay.
                    MetaDataIndexSettingView indexView = new MetaDataIndexSettingView(this.m_UsingdocumentProfileInfo.OutPutIndexInfo, this.m_UsingdocumentProfileInfo, this.m_ReadOnlydocumentProfile);
                    view.indexTypeSetting.Children.Add(indexView);
                    GrayBackgroudShow = Visibility.Visible;
                    ShowIndexTypeSettingDlg = Visibility.Visible;
                    //ダイアログ表示時の、テキストボックスのキーフォーカスをつけなおし
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                    {
                        indexView.lbx_enableItem.Focus();
                    }));
                },
                    null
                    );
                return _Command;
            }
        }
        /// <summary>
        /// スキャン処理位置選択画面を表示する定義
        /// </summary>
        public ICommand BtnDlgConfigScanRectSettingSetting
        {
            get
            {
                _Command = new RelayCommand((param) =>
                {
                    // The dialog is kept in the public indexView field and added to MetaDataScan.
                    // Unlike the other dialogs, this command changes no overlay or visibility.
                    indexView = new ConfigScanRectSetting(m_UsingdocumentProfileInfo, DOCTYPEPROC.SEPARATOR_TYPE.NONE, DOCTYPEPROC.SEPARATION_TYPE.NONE);
                    this.view.MetaDataScan.Children.Add(indexView);

                },
                    null
                    );
                return _Command;
            }
        }

        /// <summary>
        /// DBルック設定を表示する定義
        /// </summary>
        public ICommand DatabaseSetupCommand
        {
            get
            {
                _Command = new RelayCommand((param) =>
                {
                    // The lookup dialog edits m_Field, so it configures the field selected when
                    // the command ran.
                    ODBCDatabaseSetupView ODBCSetupDlg = new ODBCDatabaseSetupView(m_Field, false, null);

                    // Reserves 396 pixels of the root height for the rest of the page. For
                    // example, at 700 the dialog gets a MaxHeight of 304; at 396 or less MaxHeight
                    // is left unchanged.
                    if (this.view.BaseRoot.ActualHeight > 396) {
                        this.view.OBDCDatabaseSetting.MaxHeight = this.view.BaseRoot.ActualHeight - 396;
                    }

                    view.OBDCDatabaseSetting.Children.Add(ODBCSetupDlg);

                    GrayBackgroudShow = Visibility.Visible;
                    ShowODBCDlg = Visibility.Visible;
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                    {
                        ODBCSetupDlg.ODBCSourceCbx.Focus();
                    }));
                },
                    null
                    );
                return _Command;
            }
        }

        /// <summary>
        ///  一覧リスト設定を表示する定義
        /// </summary>
        public ICommand BtnDlgDefinitionForChoiceList
        {
            get
            {
                _Command = new RelayCommand((param) =>
                {
                    // Uses the same 396-pixel height rule as the lookup dialog and edits the
                    // choice list of the current m_Field.
                    ConfigChoiceList indexView = new ConfigChoiceList(m_Field);

                    if (this.view.BaseRoot.ActualHeight > 396) {
                        this.view.ChoiceListSetting.MaxHeight = this.view.BaseRoot.ActualHeight - 396;
                    }

                    view.ChoiceListSetting.Children.Add(indexView);

                    GrayBackgroudShow = Visibility.Visible;
                    ShowChoiceListSettingDlg = Visibility.Visible;
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                    {
                        indexView.ChoiceListStringTbx.Focus();
                    }));
                },
                    null
                    );
                return _Command;
            }
        }
        #endregion

        /// <summary>
        /// キャンセルコマンド定義
        /// </summary>
        public ICommand StopScanCommand
        {
            get
            {
                _Command = new RelayCommand((param) =>
                {
                    ScanStop();
                }
                , null);
                return _Command;
            }
        }

        /// <summary>
        /// RectSettingDlgを表示するかどうか
        /// </summary>
        public Visibility ShowRectSettingDlg
        {
            // The dialog commands set these to Visible, and each change re-evaluates the Save
            // button.
            get
            {
                return showRectSettingDlg;
            }
            set
            {
                showRectSettingDlg = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ShowRectSettingDlg");
            }
        }

        /// <summary>
        /// IndexTypeSettingDlgを表示するかどうか
        /// </summary>
        public Visibility ShowIndexTypeSettingDlg
        {
            get
            {
                return showIndexTypeSettingDlg;
            }
            set
            {
                showIndexTypeSettingDlg = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ShowIndexTypeSettingDlg");
            }
        }

        /// <summary>
        /// ChoiceListSettingDlgを表示するかどうか
        /// </summary>
        public Visibility ShowChoiceListSettingDlg
        {
            get
            {
                return showChoiceListSettingDlg;
            }
            set
            {
                showChoiceListSettingDlg = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ShowChoiceListSettingDlg");
            }
        }

        /// <summary>
        /// ODBCSettingDlgを表示するかどうか
        /// </summary>
        public Visibility ShowODBCDlg
        {
            get
            {
                return showODBCDlg;
            }
            set
            {
                showODBCDlg = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("ShowODBCDlg");
            }
        }

        /// <summary>
        /// 全画面灰色かどうか
        /// </summary>
        public Visibility BackgroudShow
        {
            get
            {
                return backgroudShow;
            }
            set
            {
                backgroudShow = value;
                OnPropertyChanged("BackgroudShow");
            }
        }

        /// <summary>
        /// 設定画面のビューモード灰色背景をつけます。
        /// </summary>
        public Visibility GrayBackgroudShow
        {
            get
            {
                return _grayBackgroudShow;
            }
            set
            {
                _grayBackgroudShow = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("GrayBackgroudShow");
            }
        }

        /// <summary>
        /// Visibility定義CheckBoxBarcodeTypeShow
        /// </summary>
        public Visibility CheckBoxBarcodeTypeShow
        {
            get
            {
                return checkBoxBarcodeTypeShow;
            }
            set
            {
                checkBoxBarcodeTypeShow = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CheckBoxBarcodeTypeShow");
            }
        }

        /// <summary>
        /// Visibility定義CheckBoxHideFieldShow
        /// </summary>
        public Visibility CheckBoxHideFieldShow
        {
            get
            {
                return checkBoxHideFieldShow;
            }
            set
            {
                checkBoxHideFieldShow = value;
                OnPropertyChanged("CheckBoxHideFieldShow");
            }
        }

        /// <summary>
        /// 非表示チェックボックスの活性化状態を取得する定義
        /// </summary>
        public bool IsCheckBoxHideFieldEnable
        {
            get
            {
                if (m_Field == null)
                {
                    return true;
                }

                // With no field, hiding is allowed. Otherwise it is allowed only when the field is
                // not required and ConfigCheckFunc.IsFieldUsingRules reports no rule.
                return !m_Field.m_bRequire && !ConfigCheckFunc.IsFieldUsingRules(m_Field);
            }
        }

        /// <summary>
        /// Visibility定義CheckBoxOCRLanguageShow
        /// </summary>
        public Visibility CheckBoxOCRLanguageShow
        {
            get
            {
                return checkBoxOCRLanguageShow;
            }
            set
            {
                checkBoxOCRLanguageShow = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CheckBoxOCRLanguageShow");
            }
        }

        /// <summary>
        /// fieldListEditを取る定義
        /// </summary>
        public bool FieldListEdit
        {
            get
            {
                return fieldListEdit;
            }
            set
            {
                fieldListEdit = value;
                OnPropertyChanged("FieldListEdit");
            }
        }

        /// <summary>
        /// fieldSpecifiedPageEnableを取る定義
        /// </summary>
        public bool FieldSpecifiedPageEnable
        {
            get
            {
                return fieldSpecifiedPageEnable;
            }
            set
            {
                fieldSpecifiedPageEnable = value;
                OnPropertyChanged("FieldSpecifiedPageEnable");
            }
        }

        /// <summary>
        /// FieldToDeleteEnableを取る定義
        /// </summary>
        public bool FieldToDeleteEnable
        {
            get
            {
                return fieldToDeleteEnable;
            }
            set
            {
                // The button is dimmed to 0.25 opacity when disabled and restored to 1.0 when
                // enabled. The flag is stored even without a view.
                if (this.view != null)
                {
                    if (value)
                    {
                        view.btn_FieldToDelete.Opacity = 1.0;
                    }
                    else
                    {
                        view.btn_FieldToDelete.Opacity = 0.25;
                    }
                }
                fieldToDeleteEnable = value;
                OnPropertyChanged("FieldToDeleteEnable");
            }
        }

        /// <summary>
        /// FieldToAddEnableを取る定義
        /// </summary>
        public bool FieldToAddEnable
        {
            get
            {
                return fieldToAddEnable;
            }
            set
            {
                if (this.view != null)
                {
                    if (value)
                    {
                        view.btn_FieldToAdd.Opacity = 1.0; 
                    }
                    else
                    {
                        view.btn_FieldToAdd.Opacity = 0.25;
                    }
                }
                fieldToAddEnable = value;
                OnPropertyChanged("FieldToAddEnable");
            }
        }

        /// <summary>
        /// FindFiledName Index
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        private string FindFieldName(int iIndex)
        {
            string strFieldName = String.Empty;

            // Every new field starts with the same resource name.
            strFieldName = Properties.Strings.StrNewFieldName;

            return strFieldName;
        }

        /// <summary>
        /// ドキュメントナメー追加ボタンのイベント
        /// </summary>
        private void FieldToAdd()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // At or above the field maximum the command returns without adding anything.
            if (m_UsingdocumentProfileInfo.FieldSettingsList.Count >= GlobalVariablesModel.m_bFieldMaxNumber)
            {
                LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            System.Threading.Thread.Sleep(100);

            FieldListEdit = true;

            //項目で追加する項目ドキュメント
            m_Field = null;
            // The new field gets the default type and the edition flag. When IsPSCProVersion is
            // false, it is switched to BARCODE if a default-type field already exists or the
            // document separator uses OCR. For example, a second field in that mode becomes
            // BARCODE.
            m_Field = ConfigDocTypeFunc.CreateField(FindFieldName(m_UsingdocumentProfileInfo.FieldSettingsList.Count), UTIL.Utilities.GetDefaultFieldType(), !GlobalVariablesModel.IsPSCProVersion());

            if (!GlobalVariablesModel.IsPSCProVersion())
            {
                if (m_UsingdocumentProfileInfo.FieldSettingsList.Exists(p => p.m_FieldType == UTIL.Utilities.GetDefaultFieldType())
                    || m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep)
                {
                    m_Field.m_FieldType = DocumentTypeBean.FIELD_TYPE.BARCODE;
                }
            }
            //項目ソースに新項目の追加
            m_UsingdocumentProfileInfo.FieldSettingsList.Add(new Field(m_Field));

            // The list stores new Field(m_Field), a separate object from m_Field. The rows are
            // rebuilt, the new last row is selected, and its values are loaded into the controls.
            SetFieldSettingList();
            SelectedFieldIndex = m_UsingdocumentProfileInfo.FieldSettingsList.Count - 1;
            SetFieldSource();

            if (m_UsingdocumentProfileInfo.FieldSettingsList.Count >= GlobalVariablesModel.m_bFieldMaxNumber)
            {
                FieldToAddEnable = false;
                FieldToDeleteEnable = true;
            }
            else
            {
                FieldToAddEnable = true;
                FieldToDeleteEnable = true;
            }

            if (!GlobalVariablesModel.IsPSCProVersion())
            {
                // When IsPSCProVersion is false and the OCR separator is on, adding is disabled as
                // soon as the list holds a field, which is always true after an add.
                if (m_UsingdocumentProfileInfo.DocSeparator.m_bUseOcrSep && m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
                {
                    FieldToAddEnable = false;
                    FieldToDeleteEnable = true;
                }
            }

            UpdateWizardMetaData();
            UpdateToolSaveButtonEnable();

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 項ドキュメントナメー削除ボタン項目定義
        /// </summary>
        private void FieldToDelete()
        {
            // Deletes the selected field after checking whether separators or output names refer
            // to it. A referenced field is removed only after DoDeleteUsedField returns Yes, which
            // also clears those references. A field with no references is removed without asking.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            //項目はあるとき項目項目を削除
            if (m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
            {
                System.Threading.Thread.Sleep(100);
                try
                {
                    MessageBoxResult messageResult = MessageBoxResult.No;
                    //使用中のフィールドかチェックする
                    //使用中の場合 -> メッセージ表示
                    bool checkField = CheckDeleteField(m_Field);
                    if (checkField)
                    {
                        messageResult = DoDeleteUsedField();
                    }

                    //メッセージの「はい」を押した場合のみ実行する。
                    if (messageResult == MessageBoxResult.Yes || !checkField)
                    {
                        // The selection is captured before removal and clamped afterwards. For
                        // example, with 3 fields and the last one selected, removal leaves 2 and
                        // the selection moves to index 1, whose entry becomes m_Field.
                        int listBoxSelectIndex = SelectedFieldIndex;

                        //現在使っている項目を削除
                        m_UsingdocumentProfileInfo.FieldSettingsList.RemoveAt(m_FieldListBoxIndex);


                        //項目があるとき、削除後のコンボボックスアイテムソース削除ドキュメント
                        if (m_UsingdocumentProfileInfo.FieldSettingsList.Count > 0)
                        {
                            if (listBoxSelectIndex >= m_UsingdocumentProfileInfo.FieldSettingsList.Count)
                            {
                                listBoxSelectIndex = m_UsingdocumentProfileInfo.FieldSettingsList.Count - 1;
                            }
                            SelectedFieldIndex = listBoxSelectIndex;
                            m_Field = m_UsingdocumentProfileInfo.FieldSettingsList[SelectedFieldIndex];
                            FieldToAddEnable = true;
                            FieldToDeleteEnable = true;
                        }
                        //項目がないとき、アイテムソースをクリア
                        else
                        {
                            // When the list becomes empty, m_Field is replaced by a new
                            // default-type Field so the controls still have an object to bind to,
                            // and editing and delete are turned off.
                            m_Field = null;
                            m_Field = new Field();
                            m_Field.m_FieldType = UTIL.Utilities.GetDefaultFieldType();
                            SetFieldSource();
                            FieldListEdit = false;
                            FieldToAddEnable = true;
                            FieldToDeleteEnable = false;
                        }

                        SetFieldSettingList();
                        UpdateWizardMetaData();
                    }
                }
                catch (System.Exception ex)
                {
                    LoggerPSC.Default.Error(String.Format("FieldToDelete.Error:{0}", ex.Message));
                }
            }
            else
            {
                FieldListEdit = false;
                FieldToAddEnable = true;
                FieldToDeleteEnable = false;
            }
            UpdateToolSaveButtonEnable();
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// DeleteField CheckField
        /// </summary>
        /// <param name="deleteField"></param>
        /// <returns></returns>
        private Boolean CheckDeleteField(Field deleteField)
        {
            // The outer tests skip a separator whose barcode and OCR field IDs are both empty, so
            // those IDs are compared only when at least one is set.
            try
            {
                // 区切り線に関する項目で使われているフィールドか判断する
                if (m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId != String.Empty
                    || m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId != String.Empty)
                {
                    if (m_UsingdocumentProfileInfo.DocSeparator.m_strBarcodeFieldId == deleteField.m_strFieldID
                        || m_UsingdocumentProfileInfo.DocSeparator.m_strOcrFieldId == deleteField.m_strFieldID)
                    {
                        return true;
                    }
                }
                if (m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId != String.Empty
                    || m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId != String.Empty)
                {
                    if (m_UsingdocumentProfileInfo.BatchSeparator.m_strBarcodeFieldId == deleteField.m_strFieldID
                        || m_UsingdocumentProfileInfo.BatchSeparator.m_strOcrFieldId == deleteField.m_strFieldID)
                    {
                        return true;
                    }
                }

                // 保存先のファイル名、場所で使われているフィールドか判断する
                foreach (FolderAndNameSchema dfSchemaItem in m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList)
                {
                    if (dfSchemaItem.m_bUseOutputFolder)
                    {
                        // Destination templates refer to a field by the token "<Field - " + ID +
                        // ">". Only destinations with m_bUseOutputFolder set are checked, in both
                        // the file name and the folder.
                        string fieldID = "<Field - " + deleteField.m_strFieldID + ">";
                        if (dfSchemaItem.m_strImageFileName.Contains(fieldID)
                            || dfSchemaItem.m_strOutputFolder.Contains(fieldID))
                        {
                            return true;
                        }
                    }
               }
            }
            catch (System.Exception ex)
            {
                // An exception is logged and the method returns false, so the field is treated as
                // unused.
                LoggerPSC.Default.Error(String.Format("Failed to CheckDeleteField.ErrorCode:{0}", ex.Message));
            }

            return false;
        }

        /// <summary>
        /// 全ての出力時の保存先、保存ファイル名が変更される
        /// </summary>
        public void UpdateDestinationFieldName()
        {
            // Rewrites each destination that uses an output folder, so name tokens in its file
            // name and folder become ID tokens. Errors are only logged.
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                foreach (FolderAndNameSchema dfSchemaItem in m_UsingdocumentProfileInfo.DestinationSettings.m_FolderAndSchemaSettingList)
                {
                    if (dfSchemaItem.m_bUseOutputFolder)
                    {
                        dfSchemaItem.m_strImageFileName = FileNameNameTurnToID(dfSchemaItem.m_strImageFileName);
                        dfSchemaItem.m_strOutputFolder = FileNameNameTurnToID(dfSchemaItem.m_strOutputFolder);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to UpdateDestinationFieldName.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ファイル名のfieldNameは、fieldIDに変更され、
        /// </summary>
        /// <param name="strFileName"></param>
        private string FileNameNameTurnToID(string strFileName)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Example: for a field with ID metadata-1 named Project, "<Field - Project>_x" becomes
            // "<Field - metadata-1>_x". Fields are processed in list order, and a string without
            // "<Field - " is returned unchanged.
            if (strFileName.Contains("<Field - "))
            {
                string sFieldID;    // metadata-xxx
                string sFieldName;  // project no.
                foreach (Field f in m_UsingdocumentProfileInfo.FieldSettingsList)
                {
                    sFieldID = "<Field - " + f.m_strFieldID + ">";
                    sFieldName = "<Field - " + f.m_strFieldName + ">"; // f.m_strFieldIDと置き換え
                    strFileName = strFileName.Replace(sFieldName, sFieldID);
                }
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

            return strFileName;
        }

        /// <summary>
        /// 使用中のフィールドを削除する
        /// </summary>
        public MessageBoxResult DoDeleteUsedField()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            MessageBoxResult result = MessageBoxResult.No;
            try
            {
                // When IsPSCProVersion is false the answer is Yes without asking; otherwise a
                // Yes/No question is shown.
                if (!GlobalVariablesModel.IsPSCProVersion())
                {
                    result = MessageBoxResult.Yes;
                }
                else
                {
                    result = UTIL.Utilities.Instance.PSCMessageBox(Properties.Strings.MsgConfigMetaDataDeleteField, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                }

                if (result == MessageBoxResult.Yes)
                {
                    // Passes the profile by reference together with the field's ID so
                    // DeleteUsingForField can clear every use of that ID before the caller removes
                    // the field.
                    UTIL.Utilities.Instance.DeleteUsingForField(ref this.m_UsingdocumentProfileInfo, m_Field.m_strFieldID);
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CheckDeleteField.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// DatabaseLookupを使っているのフィールドは、
        /// </summary>
        private void SetAppledPageChangeForDatabaseLookupUsedField()
        {
        }

        /// <summary>
        /// キャンセルボタンを処理する関数
        /// </summary>
        private void ScanStop()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            
            if (this.view != null)
            {
                // The stop button is disabled before the cancel request is made through Utilities.
                this.view.buttonStop.IsEnabled = false;
            }

            TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ConfigCancelScan();
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Checkフィールド
        /// </summary>
        /// <param name="currentField"></param>
        private void CheckField4Sticky(Field currentField, bool bSet)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigSeparationSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Sends the profile, the field's ID and the new flag to
            // ConfigDocTypeFunc.SetFieldSettingsSicky.
            ConfigDocTypeFunc.SetFieldSettingsSicky(m_UsingdocumentProfileInfo, currentField.m_strFieldID, bSet);

            //同じフィールドの内容を設定
            if (bSet)
            {
                // A sticky field is pinned to page 1 with the page box disabled. Turning sticky
                // off only enables the box again and keeps the page value.
                FieldSpecifiedPageEnable = false;
                IndexAppliedValue = "1";
            }
            else
            {
                FieldSpecifiedPageEnable = true;
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 文字分割初期化用のプロパティです。
        /// </summary>
        public int SplitNum
        {
            get
            {
                // The split properties below have no backing fields and read and write m_Field or
                // its SplitSetting directly.
                return m_Field.m_iRefSplitFieldUseNo;
            }
            set
            {
                m_Field.m_iRefSplitFieldUseNo = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SplitNum");
            }
        }

        /// <summary>
        /// 分割設定するチェック利用プロパティです。
        /// </summary>
        public Boolean IsCheckBoxUseSplit
        {
            get
            {
                return m_Field.SplitSetting.m_bIsUseSplit;
            }
            set
            {
                m_Field.SplitSetting.m_bIsUseSplit = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("IsCheckBoxUseSplit");
            }
        }

        #region Length
        /// <summary>
        /// プロパティド区切り装置の始まりの位置入力用TextBoxです。
        /// </summary>
        public int SplitLengthStartTbx
        {
            get
            {
                return m_Field.m_iRefCustomSplitStart;
            }
            set
            {
                m_Field.m_iRefCustomSplitStart = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SplitLengthStartTbx");
            }
        }

        /// <summary>
        /// ハングプロパティド区切り装置の終わりの位置入力用TextBoxです。
        /// </summary>
        public int SplitLengthEndTbx
        {
            get
            {
                return m_Field.m_iRefCustomSplitEnd;
            }
            set
            {
                m_Field.m_iRefCustomSplitEnd = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SplitLengthEndTbx");
            }
        }

        /// <summary>
        /// The three split-control flags are set only by SetFieldSplitType. CHAR shows the
        /// character box, CUSTOMIZE and WORD show the length combo, and WORD with fixed length also
        /// shows the length box.
        /// </summary>
        private bool _isSplitCharTxtBoxShow = false;
        /// <summary>
        /// TextBox用import
        /// </summary>
        public bool IsSplitCharTxtBoxShow
        {
            get
            {
                return _isSplitCharTxtBoxShow;
            }
            set
            {
                _isSplitCharTxtBoxShow = value;
                OnPropertyChanged("IsSplitCharTxtBoxShow");
            }
        }

        private bool _isSplitLengthComboBoxShow = false;
        /// <summary>
        /// /// ComboBox用import
        /// </summary>
        public bool IsSplitLengthComboBoxShow
        {
            get
            {
                return _isSplitLengthComboBoxShow;
            }
            set
            {
                _isSplitLengthComboBoxShow = value;
                OnPropertyChanged("IsSplitLengthComboBoxShow");
            }
        }

        private bool _isSplitLengthTxtBoxShow = false;
        /// <summary>
        /// TextBox用（区切るフィールド）import
        /// </summary>
        public bool IsSplitLengthTxtBoxShow
        {
            get
            {
                return _isSplitLengthTxtBoxShow;
            }
            set
            {
                _isSplitLengthTxtBoxShow = value;
                OnPropertyChanged("IsSplitLengthTxtBoxShow");
            }
        }

        public List<string> SplitUseTypeSource
        {
            get
            {
                // Index 0 means splitting by character and index 1 by length, as SetFieldSplitType
                // uses them.
                return new List<string> { Properties.Strings.SplitCharText, Properties.Strings.ConfigMeatDataRulesLength };
            }
        }

        private int _splitUseTypeSelectedIndex;
        /// <summary>
        /// クリエータ　利用方法現在配置大さい文字列
        /// </summary>
        /// 
        public int SplitUseTypeSelectedIndex
        {
            get
            {
                return _splitUseTypeSelectedIndex;
            }
            set
            {
                _splitUseTypeSelectedIndex = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SplitUseTypeSelectedIndex");
            }
        }

        /// <summary>
        /// Field情報によって、設定画面　利用方法現在配置大小文字　の表示設定関数
        /// </summary>
        /// 
        /// <param name="splitType"></param>
        public void SetFieldSplitType(SPLITTYPE splitType, bool bSetSplitType = false)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Applies a split type to the field and to the combos. Types other than CHAR,
            // CUSTOMIZE and WORD change nothing.
            switch (splitType)
            {
                case SPLITTYPE.CHAR:
                    m_Field.SplitSetting.Type = SPLITTYPE.CHAR;
                    SplitUseTypeSelectedIndex = 0;
                    IsSplitCharTxtBoxShow = true;
                    IsSplitLengthComboBoxShow = false;
                    IsSplitLengthTxtBoxShow = false;
                    break;

                case SPLITTYPE.CUSTOMIZE:
                    m_Field.SplitSetting.Type = SPLITTYPE.CUSTOMIZE;
                    SplitUseTypeSelectedIndex = 1;
                    SplitLengthTypeSelectedIndex = 1;
                    IsSplitCharTxtBoxShow = false;
                    IsSplitLengthComboBoxShow = true;
                    IsSplitLengthTxtBoxShow = false;
                    break;

                case SPLITTYPE.WORD:
                    // With bSetSplitType true, a field already set to CUSTOMIZE keeps that type.
                    // Example: Type CUSTOMIZE and a call with WORD and true leave Type as
                    // CUSTOMIZE with the length combo on 1. Without the flag, WORD always becomes
                    // the type.
                    if (bSetSplitType)
                    {
                        if (m_Field.SplitSetting.Type == SPLITTYPE.CUSTOMIZE)
                        {
                            SplitLengthTypeSelectedIndex = 1;
                            IsSplitLengthTxtBoxShow = false;
                        }
                        else
                        {
                            m_Field.SplitSetting.Type = SPLITTYPE.WORD;
                            SplitLengthTypeSelectedIndex = 0;
                            IsSplitLengthTxtBoxShow = true;
                        }
                    }
                    else
                    {
                        m_Field.SplitSetting.Type = SPLITTYPE.WORD;
                        SplitLengthTypeSelectedIndex = 0;
                        IsSplitLengthTxtBoxShow = true;
                    }
                    SplitUseTypeSelectedIndex = 1;
                    IsSplitCharTxtBoxShow = false;
                    IsSplitLengthComboBoxShow = true;
                    break;
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        public List<string> SplitLengthTypeSource
        {
            get
            {
                // Index 0 is fixed length (WORD) and index 1 is custom (CUSTOMIZE), matching
                // SplitLengthTypeSelectedIndex.
                return new List<string> { Properties.Strings.SplitLengthFixedText, Properties.Strings.SplitCustomizeText };
            }
        }

        private int _splitLengthTypeSelectedIndex = 0;
        /// <summary>
        /// クリエータ　長さは文字列現在配置場所文字列
        /// </summary>
        public int SplitLengthTypeSelectedIndex
        {
            get
            {
                return _splitLengthTypeSelectedIndex;
            }
            set
            {
                //ドロップダウンリストのクリアできない状態、ドロップダウンリスト０upx 
                if (-1 == value)
                {
                    return;
                }
                _splitLengthTypeSelectedIndex = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SplitLengthTypeSelectedIndex");
            }
        }

        /// <summary>
        /// プロパティ分割する文字列の入力用TextBoxです。
        /// </summary>
        public string CharacterTbx
        {
            get
            {
                return m_Field.SplitSetting.m_strCharacter;
            }
            set
            {
                m_Field.SplitSetting.m_strCharacter = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("CharacterTbx");
            }
        }
        /// <summary>
        /// プロパティ分割具合いの入力用TextBoxです。
        /// </summary>
        public int SplitTextLength
        {
            get
            {
                return m_Field.SplitSetting.m_iWordLength;
            }
            set
            {
                m_Field.SplitSetting.m_iWordLength = value;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SplitTextLength");
            }
        }
        #endregion

        /// <summary>
        /// プロパティ ペジの見える値
        /// </summary>
        public Visibility SplitGridShow
        {
            get
            {
                return _splitGridShow;
            }
            set
            {
                _splitGridShow = value;
                OnPropertyChanged("SplitGridShow");
            }
        }

        /// <summary>
        /// Field座っている分割設定Butonのイネーブル状態
        /// </summary>
        private void CheckFieldUsing4Split()
        {
            // A barcode field that a SPLIT field refers to loses the menu, the split grid and
            // delete. Without a view, nothing is changed.
            if (this.view == null)
            {
                return;
            }
            if (IsFieldUsingForSplit())
            {
                this.view.btnMenu.IsEnabled = false;
                this.view.SplitGrid.IsEnabled = false;
                this.FieldToDeleteEnable = false;
            }
            else
            {
                this.view.CheckDeleteButtonIsEnable();
            }

            // SPLIT fields and saved jobs always get a disabled split grid. Other fields get it
            // enabled unless a SPLIT field refers to them.
            if ((m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.SPLIT)
                || (m_bIsJobSaved))
            {
                this.view.SplitGrid.IsEnabled = false;
                return;
            }
            else
            {
                this.view.SplitGrid.IsEnabled = !IsFieldUsingForSplit();
            }

        }

        /// <summary>
        /// フィールドがCombinationに使われるかどうかチェックします。
        /// </summary>
        /// <returns></returns>
        public bool IsFieldUsingForSplit()
        {
            // Returns true only when ConfigCheckFunc.IsFieldUseSplit accepts the field, the field
            // is BARCODE, and some SPLIT field has a non-empty split reference equal to this
            // field's ID.
            if (!ConfigCheckFunc.IsFieldUseSplit(m_Field))
            {
                return false;
            }

            return m_UsingdocumentProfileInfo.FieldSettingsList.Exists(
                p => (p.m_FieldType == DocumentTypeBean.FIELD_TYPE.SPLIT
                    && !String.IsNullOrEmpty(p.m_strRefSplitFieldID)
                    && (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                    && (p.m_strRefSplitFieldID == m_Field.m_strFieldID)));
        }

        /// <summary>
        /// フィールドがJSON値定義に使われているかチェックします
        /// </summary>
        private void CheckFieldUsing4JSONValue()
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (this.view == null)
            {
                LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            // A JSONPARSING field that some JSONVALUE field refers to loses the menu and delete.
            // Otherwise the view's delete check decides.
            if (IsFieldUsingForJSONValue())
            {
                this.view.btnMenu.IsEnabled = false;
                this.FieldToDeleteEnable = false;
            }
            else
            {
                this.view.CheckDeleteButtonIsEnable();
            }
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールドがJSON値定義に使われているかどうかチェックします。
        /// </summary>
        /// <returns></returns>
        public bool IsFieldUsingForJSONValue()
        {
            // Only JSONPARSING fields can be referenced, and only by a JSONVALUE field whose
            // non-empty m_strRefJSONPARSINGFieldID equals this field's ID.
            if (m_Field.m_FieldType != DocumentTypeBean.FIELD_TYPE.JSONPARSING)
            {
                return false;
            }

            return m_UsingdocumentProfileInfo.FieldSettingsList.Exists(
                p => (p.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONVALUE
                    && !String.IsNullOrEmpty(p.m_strRefJSONPARSINGFieldID)
                    && (p.m_strRefJSONPARSINGFieldID == m_Field.m_strFieldID)));
        }

        #region SPS属性画面関連

        /// <summary>
        /// SPS属性種類コンボボックスのソース
        /// </summary>
        private List<string> _spsColumnTypeSource = new List<string> { Properties.Strings.LabelSPSFieldTypeText, 
                                                                      Properties.Strings.LabelSPSFieldTypeNumber, 
                                                                      Properties.Strings.LabelSPSFieldTypeCurrency, 
                                                                      Properties.Strings.LabelTime,
                                                                      Properties.Strings.LabelSPSFieldTypeBoolean};

        /// <summary>
        /// The five entries are ordered so that position = enum value minus 1 in
        /// SPSColumnTypeIndex.
        /// </summary>
        public List<string> SPSColumnTypeSource
        {
            get
            {
                return _spsColumnTypeSource;
            }
        }

        public int SPSColumnTypeIndex
        {
            get
            {
                // Converts the column type to a combo position as its numeric value minus 1. Any
                // result below 0 or past the five entries shows as position 0.
                int index = (int)(m_Field.SPSColumnInfo.ColumnType) - 1;

                if (index < 0 || index >= SPSColumnTypeSource.Count)
                {
                    index = 0;
                }

                return index;
            }
            set
            {
                if (-1 == value)
                {
                    return;
                }

                try
                {
                    // Stores position + 1 as the column type, then rebuilds the SPS panels and
                    // scrolls the field info to the end so the panel for the new type is in view.
                    m_Field.SPSColumnInfo.ColumnType = (SPSColType)(value + 1);
                }
                catch (Exception)
                {
                    m_Field.SPSColumnInfo.ColumnType = SPSColType.TEXT;
                }

                SetSPSColumnInfo(m_UsingdocumentProfileInfo.DestinationSettings.m_ReleaseTo, m_Field);

                if (this.view != null)
                {
                    this.view.FieldInfoScrollViewer.ScrollToEnd();
                }

                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SPSColumnTypeIndex");
            }
        }

        /// <summary>
        /// SPS属性表示パネルの見える値
        /// </summary>
        private bool _spsColumnTypeEnable = true;
        public bool SPSColumnTypeEnable
        {
            get
            {
                return _spsColumnTypeEnable;
            }
            set
            {
                _spsColumnTypeEnable = value;
                OnPropertyChanged("SPSColumnTypeEnable");
            }
        }

        //SPS属性表示パネルの見える値
        private bool _SPSTypePanelShow = true;
        public bool SPSTypePanelShow
        {
            get
            {
                return _SPSTypePanelShow;
            }
            set
            {
                _SPSTypePanelShow = value;
                OnPropertyChanged("SPSTypePanelShow");
            }
        }

        //SPS属性┗文字列：表示パネルの見える値
        private bool _SPSTypeStrPanelShow = true;
        public bool SPSTypeStrPanelShow
        {
            get
            {
                return _SPSTypeStrPanelShow;
            }
            set
            {
                _SPSTypeStrPanelShow = value;
                OnPropertyChanged("SPSTypeStrPanelShow");
            }
        }

        private string _SPSUniqueValue = string.Empty;
        public string SPSUniqueValue
        {
            get
            {
                return _SPSUniqueValue;
            }
            set
            {
                _SPSUniqueValue = value;
                OnPropertyChanged("SPSUniqueValue");
            }
        }

        //SPS属性┗数値：表示パネルの見える値
        private bool _SPSTypeNumPanelShow = false;
        public bool SPSTypeNumPanelShow
        {
            get
            {
                return _SPSTypeNumPanelShow;
            }
            set
            {
                _SPSTypeNumPanelShow = value;
                OnPropertyChanged("SPSTypeNumPanelShow");
            }
        }

        private string _SPSShowAsPercent = string.Empty;
        public string SPSShowAsPercent
        {
            get
            {
                return _SPSShowAsPercent;
            }
            set
            {
                _SPSShowAsPercent = value;
                OnPropertyChanged("SPSShowAsPercent");
            }
        }

        /// <summary>
        /// Index 0 means automatic and indices 1 to 6 mean 0 to 5 decimal places.
        /// </summary>
        private List<string> _spsDeciPlacesSource = new List<string> { Properties.Strings.LabelSPSAutoDecimal,
                                                                 "0",
                                                                 "1",
                                                                 "2",
                                                                 "3",
                                                                 "4",
                                                                 "5"};

        public List<string> SPSDeciPlacesSource
        {
            get
            {
                return _spsDeciPlacesSource;
            }
        }

        public int SPSDeciPlacesIndex
        {
            get
            {
                int index;

                // Non-numeric Decimals text, including empty, shows as 0 (automatic), and a number
                // n shows as n + 1. For example, "2" gives 3. The setter reverses this: 3 stores
                // "2", while 0 or an out-of-range index stores an empty string.
                if (!int.TryParse(m_Field.SPSColumnInfo.Decimals, out index))
                {
                    index = 0;
                }
                else
                {
                    ++index;
                }

                return index;
            }
            set
            {
                m_Field.SPSColumnInfo.Decimals = (value <= 0 || value >= SPSDeciPlacesSource.Count) ? string.Empty : (value - 1).ToString();
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SPSDeciPlacesIndex");
            }
        }

        //SPS属性┗通貨：表示パネルの見える値
        private bool _SPSTypeCurrencyPanelShow = false;
        public bool SPSTypeCurrencyPanelShow
        {
            get
            {
                return _SPSTypeCurrencyPanelShow;
            }
            set
            {
                _SPSTypeCurrencyPanelShow = value;
                OnPropertyChanged("SPSTypeCurrencyPanelShow");
            }
        }

        public List<CurrencyCultureInfo> SPSCurrencyFormatSource
        {
            get
            {
                return CommonFunc.CurrencyCultureInfoList;
            }
        }

        public int SPSCurrencyFormatIndex
        {
            get
            {
                // Finds the entry whose LCID equals the stored currency format, and returns -1
                // when none matches. The setter ignores any index outside the list.
                return SPSCurrencyFormatSource.FindIndex(p =>
                    {
                        return p.LCID == m_Field.SPSColumnInfo.CurrencyFormat;
                    });
            }
            set
            {
                if (value < 0 || value >= SPSCurrencyFormatSource.Count)
                {
                    return;
                }

                m_Field.SPSColumnInfo.CurrencyFormat = SPSCurrencyFormatSource[value].LCID;
                UpdateToolSaveButtonEnable();
                OnPropertyChanged("SPSCurrencyFormatIndex");
            }
        }

        //SPS属性┗日付：表示パネルの見える値
        private bool _SPSTypeDatePanelShow = false;
        public bool SPSTypeDatePanelShow
        {
            get
            {
                return _SPSTypeDatePanelShow;
            }
            set
            {
                _SPSTypeDatePanelShow = value;
                OnPropertyChanged("SPSTypeDatePanelShow");
            }
        }

        private string _SPSDateFormat = string.Empty;
        public string SPSDateFormat
        {
            get
            {
                return _SPSDateFormat;
            }
            set
            {
                _SPSDateFormat = value;
                OnPropertyChanged("SPSDateFormat");
            }
        }

        private string _SPSDateDisplayFormat = string.Empty;
        public string SPSDateDisplayFormat
        {
            get
            {
                return _SPSDateDisplayFormat;
            }
            set
            {
                _SPSDateDisplayFormat = value;
                OnPropertyChanged("SPSDateDisplayFormat");
            }
        }

        // from SPSの場合は表示パネルを表示状態にして、編集できないようにする
        //SPS属性表示パネルの見える値
        private bool _fromSPSPropertyShow = false;
        public bool FromSPSPropertyShow
        {
            get
            {
                return _fromSPSPropertyShow;
            }
            set
            {
                _fromSPSPropertyShow = value;
                OnPropertyChanged("FromSPSPropertyShow");
            }
        }

        /// <summary>
        /// 設定された属性によりパネルへのデータバインド制御
        /// </summary>
        /// <param name="linkType"></param>
        /// <param name="field"></param>
        private void SetSPSColumnInfo(DocumentTypeBean.LINKING_TYPE linkType, Field field)
        {
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // All SPS panels are hidden first. They are shown again only when IsPSCProVersion is
            // true and the field has SPSColumnInfo, so every other case ends with the panels
            // hidden.
            SPSTypePanelShow = false;
            SPSTypeStrPanelShow = false;
            SPSTypeNumPanelShow = false;
            SPSTypeCurrencyPanelShow = false;
            SPSTypeDatePanelShow = false;

            if (field == null || field.SPSColumnInfo == null || GlobalVariablesModel.IsPSCProVersion() == false)
            {
                return;
            }

            //SPS属性の場合
            bool IsFromSPS = false;
            if (linkType == DOCTYPEPROC.LINKING_TYPE.SPS)
            {
                IsFromSPS = true;
            }

            // from SPSの場合は表示パネルを表示状態にして、編集できないようにする
            SPSTypePanelShow = true;
            FromSPSPropertyShow = IsFromSPS;
            SPSColumnTypeEnable = !IsFromSPS;

            switch (field.SPSColumnInfo.ColumnType)
            {
                case SPSColType.CURRENCY:
                    {
                        SPSTypeCurrencyPanelShow = true;
                        SPSUniqueValue = UTIL.Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue);
                        OnPropertyChanged("SPSDeciPlacesIndex");
                        OnPropertyChanged("SPSCurrencyFormatIndex");
                    }
                    break;

                case SPSColType.DATETIME:
                    {
                        SPSTypeDatePanelShow = true;
                        SPSUniqueValue = UTIL.Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue);
                        SPSDateFormat = UTIL.Utilities.GetSPSDateFormatShowString(field.SPSColumnInfo.DateTimeFormat);
                        SPSDateDisplayFormat = UTIL.Utilities.GetSPSDateDisplayFormatShowString(field.SPSColumnInfo.DateTimeDisplayFormat);
                    }
                    break;

                case SPSColType.NUMBER:
                    {
                        SPSTypeNumPanelShow = true;
                        SPSUniqueValue = UTIL.Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue);
                        SPSShowAsPercent = UTIL.Utilities.GetBoolShowString(field.SPSColumnInfo.NumShowAsPercent);
                        this.OnPropertyChanged("SPSDeciPlacesIndex");
                    }
                    break;

                case SPSColType.TEXT:
                case SPSColType.OTHER:
                    {
                        // For TEXT and OTHER, the text sub-panel appears only for an SPS
                        // destination and only when EnforceUniqueValue holds a value.
                        if (IsFromSPS)
                        {
                            SPSTypeStrPanelShow = field.SPSColumnInfo.EnforceUniqueValue.HasValue;
                            SPSUniqueValue = UTIL.Utilities.GetBoolExShowString(field.SPSColumnInfo.EnforceUniqueValue);
                        }
                        break;
                    }
                default:
                    break;
            }

            this.OnPropertyChanged("SPSColumnTypeIndex");
            LoggerPSC.Default.Debug(String.Format("ConfigMetaDataSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region フィールド規則関連
        /// <summary>
        /// 設定された属性によりフィールド規則パネルの有効状態を設定する
        /// </summary>
        /// <param name="linkType"></param>
        /// <param name="field"></param>
        private void SetFieldRulesPanelEnable(DocumentTypeBean.LINKING_TYPE linkType, Field field)
        {
            if (field == null)
            {
                return;
            }

            // Every rule panel is enabled first, and later steps only turn some off. Hidden fields
            // lose all three.
            SetAllFieldRulesPanelEnable(true);

            if (field.m_bIsHideField)
            {
                SetAllFieldRulesPanelEnable(false);
                return;
            }

            // Outside SPS, or without a column type, all panels stay enabled.
            if (linkType != DOCTYPEPROC.LINKING_TYPE.SPS
                || field.SPSColumnInfo == null
                || field.SPSColumnInfo.ColumnType == SPSColType.NONE)
            {
                return;
            }

            // With SPS, the length rule follows TEXT and the numeric rule follows NUMBER or
            // CURRENCY, while the mask panel stays enabled. For example, an SPS NUMBER column gets
            // mask on, length off and numeric on.
            FieldRuleLengthPanelEnable = field.SPSColumnInfo.ColumnType == SPSColType.TEXT;
            FieldRuleNumericPanelEnable = field.SPSColumnInfo.ColumnType == SPSColType.NUMBER
                || field.SPSColumnInfo.ColumnType == SPSColType.CURRENCY;
        }

        /// <summary>
        /// フィールド規則パネルの有効状態を一括で設定する
        /// </summary>
        /// <param name="bSet"></param>
        private void SetAllFieldRulesPanelEnable(bool bSet)
        {
            FieldRuleCharacterMaskPanelEnable = bSet;
            FieldRuleLengthPanelEnable = bSet;
            FieldRuleNumericPanelEnable = bSet;
        }

        /// <summary>
        /// SPS属性に合わせて必須が固定されるかどうか
        /// </summary>
        /// <param name="linkType"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        private bool IsFieldSyncSPSRequired(DocumentTypeBean.LINKING_TYPE linkType, Field field)
        {
            if (linkType != DOCTYPEPROC.LINKING_TYPE.SPS)
            {
                return false;
            }

            // Reads the column info of m_Field. Callers pass m_Field as the field argument, so the
            // result matches. The lock applies to an SPS destination whose column type is set and
            // is not BOOL.
            if (m_Field.SPSColumnInfo == null
                || m_Field.SPSColumnInfo.ColumnType == SPSColType.NONE
                || m_Field.SPSColumnInfo.ColumnType == SPSColType.BOOL)
            {
                return false;
            }

            return true;
        }

        private bool _FieldRuleCharacterMaskPanelEnable = true;
        /// <summary>
        /// プロパティフィールド規則文字マスク：生効
        /// </summary>
        public bool FieldRuleCharacterMaskPanelEnable
        {
            get
            {
                return _FieldRuleCharacterMaskPanelEnable;
            }
            set
            {
                _FieldRuleCharacterMaskPanelEnable = value;
                OnPropertyChanged("FieldRuleCharacterMaskPanelEnable");
            }
        }
        private bool _FieldRuleLengthPanelEnable = true;
        /// <summary>
        /// プロパティフィールド規則長さ：生効
        /// </summary>
        public bool FieldRuleLengthPanelEnable
        {
            get
            {
                return _FieldRuleLengthPanelEnable;
            }
            set
            {
                _FieldRuleLengthPanelEnable = value;
                OnPropertyChanged("FieldRuleLengthPanelEnable");
            }
        }
        private bool _FieldRuleNumericPanelEnable = true;
        /// <summary>
        /// プロパティフィールド規則数値：生効
        /// </summary>
        public bool FieldRuleNumericPanelEnable
        {
            get
            {
                return _FieldRuleNumericPanelEnable;
            }
            set
            {
                _FieldRuleNumericPanelEnable = value;
                OnPropertyChanged("FieldRuleNumericPanelEnable");
            }
        }
        #endregion

        /// <summary>
        /// 保存ボタンをenableを設定する
        /// </summary>
        private void UpdateToolSaveButtonEnable()
        {
            // The warning flag is refreshed first. The Save button's state then comes from
            // IsDocumentTypeModify, given the baseline profile, the edited profile and the
            // button's current state.
            OnPropertyChanged("ReleaseAfterScanWarningShow");
            if (this.view != null)
            {
                this.view.ToolButtonView.SaveButton.IsEnabled = UTIL.Utilities.Instance.IsDocumentTypeModify(this.m_ReadOnlydocumentProfile, this.m_UsingdocumentProfileInfo, this.view.ToolButtonView.SaveButton.IsEnabled);
            }
        }

        /// <summary>
        /// 脱字警告
        /// </summary>
        public bool ReleaseAfterScanWarningShow
        {
            get
            {
                // The warning shows only when release-after-scan is on and
                // ConfigCheckFunc.CheckReleaseAfterScan rejects the profile for the current
                // edition.
                if (!m_UsingdocumentProfileInfo.m_bReleaseAfterScan)
                {
                    return false;
                }
                else
                {
                    return !ConfigCheckFunc.CheckReleaseAfterScan(m_UsingdocumentProfileInfo, GlobalVariablesModel.IsPSCProVersion());
                }
            }
        }

        /// <summary>
        /// 脱字ツールチップ
        /// </summary>
        public string ToolTipWarningMsg
        {
            get
            {
                return Properties.Strings.MsgReleaseAfterScanWarning;
            }
        }

        /// <summary>
        /// Pro版・Express版による機能表示制御
        /// </summary>
        public bool IsProFeaturesShow
        {
            get
            {
                return GlobalVariablesModel.IsPSCProVersion();
            }
        }

        /// <summary>
        /// 画面左の入力ガイドを更新する
        /// </summary>
        private void UpdateWizardMetaData()
        {
            // Passes the current field count to the view's wizard panel view model. view is read
            // without a null test, so a view must be attached.
            if (this.view.WizardPanelView.VM != null)
            {
                this.view.WizardPanelView.VM.UpdateWizardMetaData(this.m_UsingdocumentProfileInfo.FieldSettingsList.Count);
            }
        }
    }
}
