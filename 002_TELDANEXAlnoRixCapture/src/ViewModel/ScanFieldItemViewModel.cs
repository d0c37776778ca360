/*
 * Holds the bindable state of one row in a list of scan fields: its name, type label, result text,
 * visibility flags, border brush and error message, and the field's detect range. The row is
 * filled in one of two ways. SetVMFormCofig fills it from configuration objects. SetVM fills it
 * from the scan process, reached through ScanChannel and the shared
 * GlobalVariablesModel.documentTypeBean. UpdateFieldResultBorder turns the field's checks into a
 * red, green or normal border plus an error text, and both SetVM and UpdateCurrentField call it.
 * UpdateCurrentField sends an edit to the scan process, reads the field back into the shared
 * MFIELD.m_selectedField and refreshes related fields and undo/redo. OpenChoiceListField and the
 * click handlers rely on listViewModel and the weakly held listView being assigned by the owner.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanFieldItemViewModel
    /// </summary>
    public class ScanFieldItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Weak reference to the owning list view, so this view model does not keep the view alive;
        /// null means no view has been assigned or the last one was cleared.
        /// </summary>
        private WeakReference _viewHolder = null;
        /// <summary>内容</summary>
        private Visibility _fieldResultErrorVisibility = Visibility.Collapsed;

        /// <summary>
        /// ScanChannel
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                // The scan channel is looked up through CommunicationTool on every read instead of
                // being stored, so each use in the methods below goes through this lookup again.
                return Model.CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).GetScanChannel(true);
            }
        }

        /// <summary>
        /// listViewModel
        /// </summary>
        public ScanFieldViewModel listViewModel { get; set; }

        /// <summary>
        /// ScanFieldView View
        /// </summary>
        public ScanFieldView listView
        {
            get
            {
                // Returns null both when no view was ever assigned and when the referenced view
                // has already been garbage-collected, which is why every caller checks listView
                // for null.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }

                return _viewHolder.Target as ScanFieldView;
            }
            set
            {
                // Assigning null drops the holder completely instead of wrapping a null target, so
                // the getter's first check covers it.
                if (value == null)
                {
                    _viewHolder = null;

                    return;
                }

                _viewHolder = new WeakReference(value);
            }
        }

        /// <summary>
        /// Value bound as the combo box selection; SetVM and OpenChoiceListField copy the
        /// newline-flattened FieldResult into it.
        /// </summary>
        private string _choiceListSelectedValue = string.Empty;
        /// <summary>
        /// ChoiceListSelectedValue
        /// </summary>
        public string ChoiceListSelectedValue
        {
            get
            {
                return _choiceListSelectedValue;
            }
            set
            {
                _choiceListSelectedValue = value;
                OnPropertyChanged("ChoiceListSelectedValue");
            }
        }

        /// <summary>
        /// Bound open state of the choice-list drop-down; OpenChoiceListField forces it to false
        /// when the row is not an enabled, visible choice list.
        /// </summary>
        private bool isOpenChoiceList = false;
        /// <summary>
        /// IsOpenChoiceList
        /// </summary>
        public bool IsOpenChoiceList
        {
            get
            {
                return isOpenChoiceList;
            }
            set
            {
                isOpenChoiceList = value;
                OnPropertyChanged("IsOpenChoiceList");
            }
        }

        /// <summary>\
        /// FieldResultError
        /// </summary>
        public Visibility FieldResultErrorVisibility
        {
            get { return _fieldResultErrorVisibility; }
            set
            {
                // Collapsed by default; UpdateFieldResultBorder resets it to Collapsed on every
                // run and shows it only when an error message was built.
                _fieldResultErrorVisibility = value;
                OnPropertyChanged("FieldResultErrorVisibility");
            }
        }

        /// <summary>
        /// Starts collapsed and is switched to Visible only by SetVM for CHOICE_LIST fields, at the
        /// same time as TxtFieldVisibility is collapsed.
        /// </summary>
        private Visibility _combofieldVisibility = Visibility.Collapsed;
        /// <summary>
        /// ComboFieldVisibility
        /// </summary>
        public Visibility ComboFieldVisibility
        {
            get { return _combofieldVisibility; }
            set
            {
                _combofieldVisibility = value;
                OnPropertyChanged("ComboFieldVisibility");
            }
        }

        /// <summary>表示領域</summary>
        private Visibility _fieldVisibility;
        /// <summary>
        /// FieldVisibility
        /// </summary>
        public Visibility FieldVisibility
        {
            get { return _fieldVisibility; }
            set
            {
                _fieldVisibility = value;
                OnPropertyChanged("FieldVisibility");
            }
        }

        /// <summary>
        /// Also starts as Visible through the enum default; SetVM collapses it for choice lists so
        /// that the combo box takes the text box's place.
        /// </summary>
        private Visibility _txtfieldVisibility;
        /// <summary>
        /// TxtFieldVisibility
        /// </summary>
        public Visibility TxtFieldVisibility
        {
            get
            {
                return _txtfieldVisibility;
            }
            set
            {
                _txtfieldVisibility = value;
                OnPropertyChanged("TxtFieldVisibility");
            }
        }

        /// <summary>
        /// Starts Hidden; after that it is driven only through the IsUpdatedStickyField setter.
        /// </summary>
        private Visibility _stickyTipVisibility = Visibility.Hidden;
        /// <summary>
        /// StickyTipVisibility
        /// </summary>
        public Visibility StickyTipVisibility
        {
            get
            {
                return _stickyTipVisibility;
            }
            set
            {
                _stickyTipVisibility = value;
                OnPropertyChanged("StickyTipVisibility");
            }
        }

        /// <summary>
        /// Table with a single "Result" column whose rows are the choice-list entries. Callers
        /// replace it with a new DataTable rather than clearing it, so the binding gets a change
        /// notification for the new table.
        /// </summary>
        private DataTable _dtDataBase = new DataTable();
        /// <summary>
        /// DtDataBase
        /// </summary>
        public DataTable DtDataBase
        {
            get
            {
                return _dtDataBase;
            }
            set
            {
                _dtDataBase = value;
                OnPropertyChanged("DtDataBase");
            }
        }

        /// <summary>
        /// Bindable height of the zoomed clip; nothing in this class assigns it.
        /// </summary>
        private double _clipZoomHeight;
        /// <summary>
        /// ClipZoomHeight
        /// </summary>
        public double ClipZoomHeight
        {
            get { return _clipZoomHeight; }
            set
            {
                _clipZoomHeight = value;
                OnPropertyChanged("ClipZoomHeight");
            }
        }

        /// <summary>フィールドの左側の位置X座標の覚え</summary>
        private double _fieldRangeLeft;
        /// <summary>フィールドの上側の位置Y座標の覚え</summary>
        private double _fieldRangeTop;
        /// <summary>フィールドの右側の位置X座標の覚え</summary>
        private double _fieldRangeRight;
        /// <summary>フィールドの下側の位置Y座標の覚え</summary>
        private double _fieldRangeBottom;

        /// <summary>
        /// Clip geometry, scale transform, canvas position and zoom image are plain bindable
        /// values; this class only stores them and raises change notifications.
        /// </summary>
        private RectangleGeometry _clipRctGeo;
        /// <summary>ClipRctGeo</summary>
        public RectangleGeometry ClipRctGeo
        {
            get
            {
                return _clipRctGeo;
            }
            set
            {
                _clipRctGeo = value;
                OnPropertyChanged("ClipRctGeo");
            }
        }

        private ScaleTransform _scaleTr;
        /// <summary>ScaleTr</summary>
        public ScaleTransform ScaleTr
        {
            get
            {
                return _scaleTr;
            }
            set
            {
                _scaleTr = value;
                OnPropertyChanged("ScaleTr");
            }
        }

        private double _canvasLeft;
        /// <summary>
        /// CanvasLeft
        /// </summary>
        public double CanvasLeft
        {
            get { return _canvasLeft; }
            set
            {
                _canvasLeft = value;
                OnPropertyChanged("CanvasLeft");
            }
        }

        private double _canvasTop;
        /// <summary>
        /// CanvasTop
        /// </summary>
        public double CanvasTop
        {
            get { return _canvasTop; }
            set
            {
                _canvasTop = value;
                OnPropertyChanged("CanvasTop");
            }
        }

        private ImageSource _imageSourceZoom;
        /// <summary>ImageSourceZoom</summary>
        public ImageSource ImageSourceZoom
        {
            get
            {
                return _imageSourceZoom;
            }
            set
            {
                _imageSourceZoom = value;
                OnPropertyChanged("ImageSourceZoom");
            }
        }
        /// <summary>
        /// Clip Grid Zoom Visibility
        /// </summary>
        private Visibility _clipGridZoomVisibility;
        /// <summary>ピックグリッドズームの可視性</summary>
        public Visibility ClipGridZoomVisibility
        {
            get { return _clipGridZoomVisibility; }
            set
            {
                _clipGridZoomVisibility = value;
                OnPropertyChanged("ClipGridZoomVisibility");
            }
        }

        /// <summary>
        /// Set only for OCR and MANUAL_ENTRY fields by SetVM, and sent back to the scan process
        /// only for those two types in UpdateCurrentField.
        /// </summary>
        private DocumentTypeBean.ICR_MODETYPE _iCRModeType;

        /// <summary>
        /// ICR Set ModeType
        /// </summary>
        public DocumentTypeBean.ICR_MODETYPE ICRModeType
        {
            get { return _iCRModeType; }
            set
            {
                _iCRModeType = value;
                OnPropertyChanged("ICRModeType");
            }
        }


        /// <summary>
        /// Cell count paired with ICRModeType; it follows the same two field types and is sent as
        /// lCells.
        /// </summary>
        private int _iCRTextLength;

        /// <summary>
        /// ICR Text Length
        /// </summary>
        public int ICRTextLength
        {
            get { return _iCRTextLength; }
            set
            {
                _iCRTextLength = value;
                OnPropertyChanged("ICRTextLength");
            }
        }

        /// <summary>フィールドが表示されているかどうか</summary>
        private bool _isFieldItemChecked;
        /// <summary>
        /// IsFieldItemChecked
        /// </summary>
        public bool IsFieldItemChecked
        {
            // Plain bindable flag with change notification; no method here reads or writes it.
            get { return _isFieldItemChecked; }
            set
            {
                _isFieldItemChecked = value;
                OnPropertyChanged("IsFieldItemChecked");
            }
        }

        /// <summary>
        /// FieldKeywords
        /// </summary>
        private string _fieldKeywords;
        /// <summary>
        /// FieldKeywords
        /// </summary>
        public string FieldKeywords
        {
            get { return _fieldKeywords; }
            set
            {
                _fieldKeywords = value;
                OnPropertyChanged("FieldKeywords");
            }
        }

        /// <summary>
        /// FieldResult
        /// </summary>
        private string _fieldResult;
        /// <summary>
        /// FieldResult
        /// </summary>
        public string FieldResult
        {
            get
            {
                // The getter replaces each "\n" with a space so a multi-line result displays on
                // one line, while the stored value keeps its newlines. Every reader in this class,
                // including the equality test in UpdateCurrentField and ChoiceListSelectedValue,
                // sees the flattened form.
                if (_fieldResult != null)
                    return _fieldResult.Replace("\n", " ");
                else
                    return _fieldResult;
            }
            set { _fieldResult = value; OnPropertyChanged("FieldResult"); }
        }

        /// <summary>
        /// FieldResultError
        /// </summary>
        private string _fieldResultError;
        /// <summary>
        /// FieldResultError
        /// </summary>
        public string FieldResultError
        {
            get { return _fieldResultError; }
            set { _fieldResultError = value; OnPropertyChanged("FieldResultError"); }
        }

        /// <summary>
        /// IsFieldReadOnly
        /// </summary>
        private bool _isFieldReadOnly;
        /// <summary>
        /// IsFieldReadOnly
        /// </summary>
        public bool IsFieldReadOnly
        {
            // SetVM and SetVMFormCofig only ever set this to true, so an instance never returns to
            // editable through them.
            get { return _isFieldReadOnly; }
            set
            {
                _isFieldReadOnly = value;
                OnPropertyChanged("IsFieldReadOnly");
            }
        }

        /// <summary>
        /// IsFieldEnabled
        /// </summary>
        private bool _isFieldEnabled = true;
        /// <summary>
        /// IsFieldEnabled
        /// </summary>
        public bool IsFieldEnabled
        {
            // Starts true; OpenChoiceListField refuses to open the list while it is false.
            get { return _isFieldEnabled; }
            set
            {
                _isFieldEnabled = value;
                OnPropertyChanged("IsFieldEnabled");
            }
        }

        /// <summary>
        /// FieldResultBorder
        /// </summary>
        private Brush _fieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderNormal;
        /// <summary>
        /// FieldResultBorder
        /// </summary>
        public Brush FieldResultBorder
        {
            get { return _fieldResultBorder; }
            set
            {
                _fieldResultBorder = value;
                OnPropertyChanged("FieldResultBorder");
            }
        }

        /// <summary>
        /// Index in FieldSettings List
        /// </summary>
        private int _fieldIndex;
        /// <summary>
        /// FieldIndex
        /// </summary>
        public int FieldIndex
        {
            // Index into documentTypeBean.FieldSettingsList. ItemClickedDown also uses it as
            // listViewModel.SelectedIndex and compares it with MFIELD.m_iFieldIndex, so the code
            // treats the row position and the settings index as the same number. It raises no
            // change notification.
            get { return _fieldIndex; }
            set
            {
                _fieldIndex = value;
            }
        }

        /// <summary>
        /// FieldID
        /// </summary>
        private string _fieldID;
        /// <summary>
        /// FieldID
        /// </summary>
        public string FieldID
        {
            // Identifier used to fetch the field from the scan process in SetVM and to address it
            // in UpdateField in UpdateCurrentField.
            get { return _fieldID; }
            set
            {
                _fieldID = value;
            }
        }

        /// <summary>
        /// Field Name
        /// </summary>
        private string _fieldName;
        /// <summary>
        /// FieldName
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set
            {
                _fieldName = value;
            }
        }

        /// <summary>
        /// Field Type
        /// </summary>
        private string _fieldType;
        /// <summary>
        /// FieldType
        /// </summary>
        public string FieldType
        {
            // String form of the type, with two different sources. SetVM stores the FIELD_TYPE
            // enum name, while SetVMFormCofig stores a localized label. Only the enum-name form
            // matches the ToString comparisons in UpdateCurrentField and OpenChoiceListField.
            get { return _fieldType; }
            set
            {
                _fieldType = value;
            }
        }

        /// <summary>
        /// Field Type Name
        /// </summary>
        private string _fieldTypeName;
        /// <summary>
        /// FieldTypeName
        /// </summary>
        public string FieldTypeName
        {
            get { return _fieldTypeName; }
            set
            {
                _fieldTypeName = value;
            }
        }

        /// <summary>
        /// Field Attribute
        /// </summary>
        private string _fieldAttribute;
        /// <summary>
        /// FieldAttribute
        /// </summary>
        public string FieldAttribute
        {
            get { return _fieldAttribute; }
            set
            {
                _fieldAttribute = value;
            }
        }

        /// <summary>
        /// Field Is Required
        /// </summary>
        private bool _isFieldRequired;
        /// <summary>
        /// IsFieldRequired
        /// </summary>
        public bool IsFieldRequired
        {
            // Read by UpdateFieldResultBorder; SetVM assigns it only when the scan process
            // returned at least one field, otherwise it keeps its earlier value (false initially).
            get { return _isFieldRequired; }
            set
            {
                _isFieldRequired = value;
            }
        }

        /// <summary>
        /// Applied Page No
        /// </summary>
        private int _appliedPageNo;
        /// <summary>
        /// AppliedPageNo
        /// </summary>
        public int AppliedPageNo
        {
            // Copied from the first returned field in SetVM; nothing in this class reads it.
            get { return _appliedPageNo; }
            set
            {
                _appliedPageNo = value;
            }
        }

        /// <summary>
        /// FieldRangeLeft
        /// </summary>
        public double FieldRangeLeft
        {
            get { return _fieldRangeLeft; }
            set
            {
                _fieldRangeLeft = value;
            }
        }

        /// <summary>
        /// FieldRangeTop
        /// </summary>
        public double FieldRangeTop
        {
            get { return _fieldRangeTop; }
            set
            {
                _fieldRangeTop = value;
            }
        }

        /// <summary>
        /// FieldRangeRight
        /// </summary>
        public double FieldRangeRight
        {
            get { return _fieldRangeRight; }
            set
            {
                _fieldRangeRight = value;
            }
        }

        /// <summary>
        /// FieldRangeBottom
        /// </summary>
        public double FieldRangeBottom
        {
            get { return _fieldRangeBottom; }
            set
            {
                _fieldRangeBottom = value;
            }
        }

        /// <summary>
        /// Field IsUpdatedStickyField
        /// </summary>
        private bool _isUpdatedStickyField = false;
        /// <summary>
        /// IsUpdatedStickyField
        /// </summary>
        public bool IsUpdatedStickyField
        {
            get { return _isUpdatedStickyField; }
            set
            {
                // True hides the sticky tip and false shows it. The flag itself raises no change
                // notification; only StickyTipVisibility does.
                _isUpdatedStickyField = value;
                if (value)
                {
                    StickyTipVisibility = Visibility.Hidden;
                }
                else
                {
                    StickyTipVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public ScanFieldItemViewModel()
        {
        }

        /// <summary>
        /// set data item form from config
        /// </summary>
        /// <param name="bIsFromField">bIsFromField</param>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <param name="m_Field">m_Field</param>
        /// <param name="scanSettingsView">section setting view</param>
        public void SetVMFormCofig(bool bIsFromField, DocumentTypeBean documentTypeBean, Field m_Field, ConfigScanRectSetting scanSettingsView)
        {
            // Two sources exist. When bIsFromField is true and m_Field is given, the row is built
            // from the field's own type. Otherwise the separator settings in scanSettingsView pick
            // the source, and a true bIsFromField with a null m_Field also falls through to that
            // branch. Every filled branch sets FieldIndex 0, makes the row visible and read-only,
            // and shows the stored test string. Types or zones outside these branches leave all
            // properties untouched. There is no try block, so exceptions reach the caller.
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            //Display in manual entry field
            if (bIsFromField && m_Field != null)
            {
                FieldName = m_Field.m_strFieldName;
                if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                {
                    FieldTypeName = Strings.StrManualEntry;
                    FieldType = Strings.StrManualEntry;
                    FieldKeywords = FieldTypeName;
                    FieldIndex = 0;
                    FieldVisibility = Visibility.Visible;
                    IsFieldReadOnly = true;
                    FieldResult = m_Field.FieldImage.m_strTestShowString;
                    // The manual-entry range comes straight from the field, not from a nested
                    // setting object as in the other branches.
                    SetFieldRangeMembers(m_Field.ManualEntryDetectRange);

                }
                else if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                {
                    FieldTypeName = Strings.LabelZonalOCR;
                    FieldType = Strings.LabelZonalOCR;
                    FieldKeywords = FieldTypeName;
                    FieldIndex = 0;
                    FieldVisibility = Visibility.Visible;
                    IsFieldReadOnly = true;
                    FieldResult = m_Field.FieldImage.m_strTestShowString;
                    SetFieldRangeMembers(m_Field.OcrSetting.OcrSepRange);
                }
                else if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                {
                    FieldTypeName = Strings.CheckConfigBarcode;
                    FieldType = Strings.CheckConfigBarcode;
                    FieldKeywords = FieldTypeName;
                    FieldIndex = 0;
                    FieldVisibility = Visibility.Visible;
                    IsFieldReadOnly = true;
                    FieldResult = m_Field.FieldImage.m_strTestShowString;
                    SetFieldRangeMembers(m_Field.BarcodeSetting.BarcodeSepRange);
                }
                else if (m_Field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                {
                    FieldTypeName = Strings.MetaDataJSONParsing;
                    FieldType = Strings.MetaDataJSONParsing;
                    FieldKeywords = FieldTypeName;
                    FieldIndex = 0;
                    FieldVisibility = Visibility.Visible;
                    IsFieldReadOnly = true;
                    FieldResult = m_Field.FieldImage.m_strTestShowString;
                    // JSON parsing fields read their range from a member of JSONParsingSetting
                    // named BarcodeSepRange.
                    SetFieldRangeMembers(m_Field.JSONParsingSetting.BarcodeSepRange);
                }
            }
            //Display in separation field
            else if (scanSettingsView != null)
            {
                // Separation rows have no field name. The separator type chooses between
                // documentTypeBean.DocSeparator and BatchSeparator, and the zone type chooses OCR
                // or barcode inside it; documentTypeBean is dereferenced only in these branches.
                if (scanSettingsView.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                {
                    if (scanSettingsView.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                    {
                        FieldName = string.Empty;
                        FieldTypeName = Strings.LabelZonalOCR;
                        FieldType = Strings.LabelZonalOCR;
                        FieldKeywords = FieldTypeName;
                        FieldIndex = 0;
                        FieldVisibility = Visibility.Visible;
                        IsFieldReadOnly = true;
                        FieldResult = documentTypeBean.DocSeparator.SeparationOcrImage.m_strTestShowString;
                        SetFieldRangeMembers(documentTypeBean.DocSeparator.m_OcrSep.OcrSepRange);
                    }
                    else if (scanSettingsView.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                    {
                        FieldName = string.Empty;
                        FieldTypeName = Strings.CheckConfigBarcode;
                        FieldType = Strings.CheckConfigBarcode;
                        FieldKeywords = FieldTypeName;
                        FieldIndex = 0;
                        FieldVisibility = Visibility.Visible;
                        IsFieldReadOnly = true;
                        FieldResult = documentTypeBean.DocSeparator.SeparationImage.m_strTestShowString;
                        SetFieldRangeMembers(documentTypeBean.DocSeparator.m_BarcodeSep.BarcodeSepRange);
                    }

                }
                else if (scanSettingsView.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                {
                    if (scanSettingsView.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                    {
                        FieldName = string.Empty;
                        FieldType = Strings.LabelZonalOCR;
                        FieldTypeName = Strings.LabelZonalOCR;
                        FieldKeywords = FieldTypeName;
                        FieldIndex = 0;
                        FieldVisibility = Visibility.Visible;
                        IsFieldReadOnly = true;
                        FieldResult = documentTypeBean.BatchSeparator.SeparationOcrImage.m_strTestShowString;
                        SetFieldRangeMembers(documentTypeBean.BatchSeparator.m_OcrSep.OcrSepRange);

                    }
                    else if (scanSettingsView.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                    {
                        FieldName = string.Empty;
                        FieldTypeName = Strings.CheckConfigBarcode;
                        FieldType = Strings.CheckConfigBarcode;
                        FieldKeywords = FieldTypeName;
                        FieldIndex = 0;
                        FieldVisibility = Visibility.Visible;
                        IsFieldReadOnly = true;
                        FieldResult = documentTypeBean.BatchSeparator.SeparationImage.m_strTestShowString;
                        SetFieldRangeMembers(documentTypeBean.BatchSeparator.m_BarcodeSep.BarcodeSepRange);
                    }
                }
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetFieldRangeMembers
        /// </summary>
        /// <param name="range">range</param>

        private void SetFieldRangeMembers(DetectRange range)
        {
            // A null range leaves the previous coordinates in place rather than zeroing them.
            if (range == null) return;
            FieldRangeLeft = (double)range.m_iDetectRangeLeft;
            FieldRangeTop = (double)range.m_iDetectRangeTop;
            FieldRangeRight = (double)range.m_iDetectRangeRight;
            FieldRangeBottom = (double)range.m_iDetectRangeBottom;
        }

        /// <summary>
        /// set data item form main process
        /// </summary>
        /// <param name="iIndex">Index in FieldSettings List</param>
        /// <returns></returns>
        public Field[] SetVM(int iIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Stays null and is returned as null when the document index is negative or when any
            // exception is caught; in the exception case the properties set before the failure
            // keep their new values.
            Field[] field = null;
            try
            {
                // Every value is read by indexing FieldSettingsList with iIndex. An out-of-range
                // index throws, and the general catch below logs the error and returns null.
                FieldName = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_strFieldName;
                FieldTypeName = CommonFunc.GetFieldTypeName(GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex], GlobalVariablesModel.documentTypeBean.FieldSettingsList, GlobalVariablesModel.ProcStrings);
                FieldType = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_FieldType.ToString();
                FieldAttribute = Utilities.GetFieldAttributeName(GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex]);
                // Produces the name followed by the type label in parentheses, with a space before
                // the closing bracket; for example "Total" and "Text" give "Total(Text )".
                FieldKeywords = string.Format("{0}({1} )", FieldName, FieldTypeName);
                if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bReadOnly)
                {
                    IsFieldReadOnly = true;
                }
                FieldIndex = iIndex;
                FieldID = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_strFieldID;
                int iDocIndex = 0;
                int iPageIndex;
                // Sticky and all-pages fields are read from the page currently shown. Other fields
                // map their configured applied page number to a document index through the
                // workspace, so they show the value from the page the field belongs to.
                if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bSticky
                     || GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bAllPagesApplied)
                {
                    iDocIndex = ScanFullPageViewModel.m_iCurrentPageIndexInScanJob;
                }
                else
                {
                    iPageIndex = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_iAppliedPageNo;
                    iDocIndex = WorkSpaceInstance.Instance.GetCurrentDocIndexInScanJob(iPageIndex);
                }
                // A negative index skips the fetch, so field stays null and the result, range and
                // border updates that follow are skipped.
                if (iDocIndex >= 0)
                {
                    field = ScanChannel.GetField(iDocIndex, FieldID);
                }
                // Hide field
                if (GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bIsHideField)
                {
                    FieldVisibility = Visibility.Collapsed;
                }
                DocumentTypeBean.FIELD_TYPE fieldType = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_FieldType;
                // Everything that depends on processed data, including IsFieldRequired, is set
                // only when at least one field came back; the border check below needs
                // IsFieldRequired to be set first.
                if (field != null && field.Count() > 0)
                {
                    AppliedPageNo = field[0].m_iAppliedPageNo;
                    IsFieldRequired = GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_bRequire;
                    // System counter fields show a fixed label instead of the processed result,
                    // chosen by the document-number or page-number value type.
                    if (fieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM
                        && GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER)
                    {
                        FieldResult = Strings.LabelDocumentCounter;
                    }
                    else if (fieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM
                         && GlobalVariablesModel.documentTypeBean.FieldSettingsList[iIndex].m_SystemValueType == DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER)
                    {
                        FieldResult = Strings.LabelPageCounter;
                    }
                    else
                    {
                        FieldResult = field[0].m_strFieldResult;
                    }
                    UpdateStickyIconVisibility(field[0]);
                    // The arguments equal the method's defaults, so this is the check without any
                    // database lookup. For database choice lists the call further down runs the
                    // check again with the lookup results.
                    UpdateFieldResultBorder(field, false, true, false, null, "");
                    // Ranges here come from the processed field's settings, overriding anything
                    // set earlier. Only OCR and manual-entry fields also carry the ICR mode and
                    // length.
                    if (fieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                    {
                        SetFieldRangeMembers(field[0].OcrSetting.OcrSepRange);

                        ICRModeType = field[0].OcrSetting.iIcrModeType;
                        ICRTextLength = field[0].OcrSetting.iIcrTextLength;
                    }
                    else if (fieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                    {
                        SetFieldRangeMembers(field[0].BarcodeSetting.BarcodeSepRange);

                    }
                    else if (fieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                    {
                        SetFieldRangeMembers(field[0].JSONParsingSetting.BarcodeSepRange);
                    }
                    else if (fieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                    {
                        SetFieldRangeMembers(field[0].ManualEntryDetectRange);

                        ICRModeType = field[0].ManualEntryIcrModeType;
                        ICRTextLength = field[0].ManualEntryIcrTextLength;
                    }
                }
                // Choice-list rows switch to the combo box even when no field data came back. Only
                // database-backed lists are loaded here; lists stored as text are built later by
                // OpenChoiceListField.
                if (fieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST)
                {

                    ChoiceList choiceList = null;
                    if (field != null && field.Count() > 0)
                    {
                        choiceList = field[0].ChoiceList;
                    }
                    List<string> listChoice = new List<string>();
                    bool isTableAndColumnInODBC = false;
                    bool selectErr = false;
                    if (choiceList != null)
                    {

                        if (choiceList.m_bImportFromDatabase)
                        {
                            listChoice = OdbcFunc.Instance.GetChoiceList(choiceList.m_ChoiceListDataBase.m_strDataSource,
                                                                        choiceList.m_ChoiceListDataBase.m_strUserName,
                                                                        choiceList.m_ChoiceListDataBase.m_strPassword,
                                                                        choiceList.m_ChoiceListDataBase.m_strTable,
                                                                        choiceList.m_ChoiceListDataBase.m_strChoiceField,
                                                                        out selectErr, out isTableAndColumnInODBC);
                            // UpdateFieldResultBorder clears the previous error first, so this
                            // call replaces the result of the earlier call. It keeps the rule
                            // checks and adds any database connection, table or empty-result
                            // message.
                            UpdateFieldResultBorder(field, true, isTableAndColumnInODBC, selectErr, listChoice, choiceList.m_ChoiceListDataBase.m_strDataSource);
                            DtDataBase = new DataTable();
                            DtDataBase.Columns.Add("Result");
                            if (listChoice != null && listChoice.Count > 0)
                            {
                                for (int i = 0; i < listChoice.Count; i++)
                                {
                                    DataRow dr2 = DtDataBase.NewRow();
                                    dr2["Result"] = listChoice[i];
                                    DtDataBase.Rows.Add(dr2);
                                }
                            }
                        }
                    }
                    // The selection takes the flattened FieldResult, so a multi-line result is
                    // matched with spaces in place of newlines.
                    ChoiceListSelectedValue = FieldResult;
                    TxtFieldVisibility = Visibility.Collapsed;
                    ComboFieldVisibility = Visibility.Visible;
                }

            }
            catch (FaultException<PSCProcException> e)
            {
                Util.Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.ALL);
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", e.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return field;
        }

        /// <summary>
        /// UpdateStickyIconVisibility
        /// </summary>
        /// <param name="filed">Field</param>
        public void UpdateStickyIconVisibility(Field filed)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (filed != null)
            {
                // A non-sticky field always counts as updated, which hides the tip. A sticky field
                // shows the tip until its m_bUpdated flag is set. A null argument leaves the
                // current state unchanged.
                this.IsUpdatedStickyField = filed.m_bSticky ? filed.m_bUpdated : true;
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// UpdateFieldResultBorder
        /// </summary>
        /// <param name="fieldNew">Field result from main process</param>
        /// <param name="bDBLookupError">bDBLookupError</param>
        /// <param name="isTableAndColumnInODBC">isTableAndColumnInODBC</param>
        /// <param name="selectErr">selectErr</param>
        /// <param name="listChoice">Choice List</param>
        /// <param name="strDataSource">strDataSource</param>
        public void UpdateFieldResultBorder(Field[] fieldNew, bool bDBLookupError = false, bool isTableAndColumnInODBC = true, bool selectErr = false, List<string> listChoice = null, string strDataSource = "")
        {
            // Checks the first element of fieldNew. Each failed check turns the border red and
            // appends a message to FieldResultError, separated from earlier ones by "\r\n". For
            // example, a required field with an empty result that also fails its rules ends with a
            // red border and two messages joined by "\r\n". A non-empty message makes the error
            // visible; a field that enters the checks without producing a message ends green.
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Other fields that need to be checked, obtained from the shared configuration; a
                // non-empty result alone is enough to enter the checks below.
                List<Field> fieldlist = Util.Utilities.Instance.GetNeedCheckFieldList(fieldNew, GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray());
                // The reset to no message, hidden error and normal border comes first, so a field
                // that enters none of the checks keeps the normal look.
                FieldResultError = string.Empty;
                FieldResultErrorVisibility = Visibility.Collapsed;
                FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderNormal;
                bool bFieldSplitNumberExceed = false;
                bool bNoJSONObjectName = false;
                SPSColType spsColType = SPSColType.NUMBER;
                if (fieldNew != null && fieldNew.Count() > 0)
                {
                    bFieldSplitNumberExceed = fieldNew[0].m_bSplitNumberExceed;
                    bNoJSONObjectName = fieldNew[0].m_bJSONObjectNameNotExist;
                }
                // If none of these conditions hold, the method stops after the reset.
                if (this.IsFieldRequired || (fieldlist != null && fieldlist.Count > 0) || bDBLookupError || bFieldSplitNumberExceed || bNoJSONObjectName)
                {
                    if (this.IsFieldRequired)
                    {
                        if (fieldNew != null && fieldNew.Count() > 0)
                        {
                            // Only an empty or null result counts as a missing required value;
                            // whitespace is passed on to the rule check.
                            if (string.IsNullOrEmpty(fieldNew[0].m_strFieldResult))
                            {
                                FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                                FieldResultError += Strings.MsgRequiredFieldNotSetNoID;
                            }
                        }

                    }
                    if (fieldNew != null && fieldNew.Count() > 0)
                    {
                        SPSFieldInfo spsFieldInfo = null;
                        // The column info from GetFieldProperty feeds the rule check together with
                        // the required flag and the raw result.
                        CommonFunc.GetFieldProperty(fieldNew[0], GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray(), out spsFieldInfo);
                        if (!Util.Utilities.Instance.CheckFieldRules(fieldNew[0], this.IsFieldRequired, spsFieldInfo, fieldNew[0].m_strFieldResult))
                        {
                            FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                            if (!string.IsNullOrEmpty(FieldResultError))
                            {
                                FieldResultError += "\r\n";
                            }
                            FieldResultError += Strings.MsgFieldNotMatchRulesNoID;
                        }
                    }
                    if (fieldNew != null && fieldNew.Count() > 0)
                    {
                        // The property check runs only when DoNotCheckRuleOrPrperty, given the
                        // required flag and the result, returns false.
                        if (!Util.Utilities.Instance.DoNotCheckRuleOrPrperty(this.IsFieldRequired, fieldNew[0].m_strFieldResult))
                        {
                            CommonFunc.FIELD_PROPERTY_ERROR fielderror = CommonFunc.FIELD_PROPERTY_ERROR.NONE;
                            // The error kind is returned, and the column type comes back through
                            // the out parameter; the NUMBER value set earlier is only an initial
                            // value.
                            fielderror = CommonFunc.CheckFieldProperties(fieldNew[0], GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray(), out spsColType);
                            if (fielderror != CommonFunc.FIELD_PROPERTY_ERROR.NONE)
                            {
                                FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                                if (!string.IsNullOrEmpty(FieldResultError))
                                {
                                    FieldResultError += "\r\n";
                                }
                                string value = string.Empty;
                                // The column type picks the message. Boolean and date/time columns
                                // have a single message each. Currency and number columns show the
                                // decimal-exceeded text for a NUMBER error and their mismatch text
                                // for any other error kind. Any other column type gets the general
                                // rule message.
                                switch (spsColType)
                                {
                                    case SPSColType.BOOL:
                                        value = Strings.MsgBooleanFieldNotMatchNoID;
                                        break;
                                    case SPSColType.CURRENCY:
                                        if (fielderror == CommonFunc.FIELD_PROPERTY_ERROR.TYPE)
                                        {
                                            value = Strings.MsgCurrencyFieldNotMatchNoID;
                                        }
                                        else if (fielderror == CommonFunc.FIELD_PROPERTY_ERROR.NUMBER)
                                        {
                                            value = Strings.MsgFieldExceedsDecimal;

                                        }
                                        else
                                        {
                                            value = Strings.MsgCurrencyFieldNotMatchNoID;
                                        }
                                        break;
                                    case SPSColType.DATETIME:
                                        value = Strings.MsgDateAndTimeFieldNotMatchNoID;
                                        break;
                                    case SPSColType.NUMBER:
                                        if (fielderror == CommonFunc.FIELD_PROPERTY_ERROR.TYPE)
                                        {
                                            value = Strings.MsgNumberFieldNotMatchNoID;
                                        }
                                        else if (fielderror == CommonFunc.FIELD_PROPERTY_ERROR.NUMBER)
                                        {
                                            value = Strings.MsgFieldExceedsDecimal;

                                        }
                                        else
                                        {
                                            value = Strings.MsgNumberFieldNotMatchNoID;
                                        }
                                        break;
                                    default:
                                        value = Strings.MsgFieldNotMatchRulesNoID;
                                        break;
                                }
                                FieldResultError += value;
                            }
                        }
                    }
                    // Only one database message is added, in this order of priority: connection
                    // failure (selectErr set), then a missing table or column, then an empty
                    // result list. For example, selectErr true together with
                    // isTableAndColumnInODBC false reports only the connection failure.
                    if (bDBLookupError && selectErr != false)
                    {
                        FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(FieldResultError))
                        {
                            FieldResultError += "\r\n";
                        }
                        // The data source name is formatted into the connection-failure text.
                        string strMsgFailedToConnectODBC = string.Format(Strings.MsgFailedToConnectODBC, strDataSource);
                        FieldResultError += strMsgFailedToConnectODBC;
                    }
                    else if (bDBLookupError && !isTableAndColumnInODBC)
                    {
                        FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(FieldResultError))
                        {
                            FieldResultError += "\r\n";
                        }
                        FieldResultError += Strings.MsgNotExistODBC;
                    }
                    else if (bDBLookupError)
                    {
                        // A database list that returned no entries is marked as having no search
                        // result even though the connection and table were fine.
                        if (listChoice == null || listChoice.Count <= 0)
                        {
                            FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;

                            if (!string.IsNullOrEmpty(FieldResultError))
                            {
                                FieldResultError += "\r\n";
                            }
                            FieldResultError += Strings.MsgFieldNoSerarchResultNoID;
                        }
                    }

                    // The split-limit and missing-JSON-object flags come from the first field
                    // element and each adds its own warning.
                    if (bFieldSplitNumberExceed)
                    {
                        FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(FieldResultError))
                        {
                            FieldResultError += "\r\n";
                        }
                        FieldResultError += Strings.MsgWarnExceedSplitMax;
                    }
                    if (bNoJSONObjectName)
                    {
                        FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderRed;
                        if (!string.IsNullOrEmpty(FieldResultError))
                        {
                            FieldResultError += "\r\n";
                        }
                        FieldResultError += Strings.MsgWarnNoJSONObject;
                    }
                    // A message makes the error panel visible while the border stays red from the
                    // check that added it.
                    if (!string.IsNullOrEmpty(FieldResultError))
                    {
                        FieldResultErrorVisibility = Visibility.Visible;
                    }
                    else if (false == this.IsFieldRequired
                        && fieldlist != null && fieldlist.Count == 0
                        && false == bDBLookupError
                        && !bFieldSplitNumberExceed
                        && !bNoJSONObjectName)
                    {
                        FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderNormal;
                    }
                    else
                    {
                        // Reached when checks ran and produced no message, marking the field as
                        // checked and passed.
                        FieldResultBorder = Model.GlobalVariablesModel.m_brushFieldEditBorderGreen;
                    }
                }

            }
            catch (Exception e)
            {
                // The border and message keep whatever was set before the failure.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldResultBorder.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// UpdateCurrentField
        /// </summary>
        /// <param name="strFieldResult">Update Field Result parameter</param>
        public void UpdateCurrentField(string strFieldResult)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // This equality test runs before the try block, so strFieldResult must not be null. It
            // compares against the newline-flattened FieldResult: for a stored "A\nB", an argument
            // "A B" counts as unchanged and nothing is sent.
            if (strFieldResult.Equals(FieldResult))
            {
                LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            try
            {
                // The batch is flagged as edited before any service call, so the flag stays set
                // even if the update below fails.
                GlobalVariablesModel.m_bEditedBatchJob = true;
                UpdateFieldInfo fieldInfo = new UpdateFieldInfo();
                fieldInfo.FieldID = FieldID;
                // The region is rebuilt from the stored coordinates, cut to whole numbers.
                DetectRange range = new DetectRange();
                range.m_iDetectRangeLeft = (int)FieldRangeLeft;
                range.m_iDetectRangeTop = (int)FieldRangeTop;
                range.m_iDetectRangeRight = (int)FieldRangeRight;
                range.m_iDetectRangeBottom = (int)FieldRangeBottom;
                fieldInfo.Region = range;
                // FieldType matches these enum names only when SetVM filled the row; for other
                // rows no ICR data is sent.
                if (FieldType == DocumentTypeBean.FIELD_TYPE.OCR.ToString() ||
                    FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString())
                {
                    fieldInfo.FieldMarkingType = ICRModeType;
                    fieldInfo.lCells = ICRTextLength;
                }
                fieldInfo.StrValue = strFieldResult;
                // The DPI is the current page's horizontal resolution; when no page info comes
                // back FieldDpi keeps its default.
                PageInfo pageInfo = ScanChannel.GetPageInfo(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob);
                if (pageInfo != null)
                {
                    fieldInfo.FieldDpi = pageInfo.ResolutionX;
                }
                UpdateFieldInfo[] fieldArray = { fieldInfo };
                // The update always targets the page currently shown, not AppliedPageNo.
                ScanChannel.UpdateField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, fieldArray, false);

                // The field is read back into the shared selection so other code sees the
                // processed value; with a negative page index the previous selection stays in
                // place.
                if (ScanFullPageViewModel.m_iCurrentPageIndexInScanJob >= 0)
                {
                    GlobalVariablesModel.MFIELD.m_selectedField =
                    ScanChannel.GetField(ScanFullPageViewModel.m_iCurrentPageIndexInScanJob, fieldInfo.FieldID);
                }

                if (GlobalVariablesModel.MFIELD.m_selectedField != null && GlobalVariablesModel.MFIELD.m_selectedField.Count() > 0)
                {
                    // The display takes the value returned by the scan process, not the argument,
                    // so any change the process makes to the value becomes visible, and the border
                    // and sticky tip are recomputed from it.
                    FieldResult = GlobalVariablesModel.MFIELD.m_selectedField[0].m_strFieldResult;
                    UpdateStickyIconVisibility(GlobalVariablesModel.MFIELD.m_selectedField[0]);
                    UpdateFieldResultBorder(GlobalVariablesModel.MFIELD.m_selectedField);
                    // Edit field result without splits
                    if (!ConfigCheckFunc.IsFieldUseSplit(GlobalVariablesModel.MFIELD.m_selectedField[0])
                        && GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType != DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                    {
                        bool? bAssociated = WorkSpaceInstance.Instance.ShowDBFillinDialog(listViewModel, FieldIndex,
                             GlobalVariablesModel.MFIELD.m_selectedField, strFieldResult);
                        if (bAssociated == true || bAssociated == null)
                        {
                            listViewModel.UpdateRelatedField();
                        }
                    }
                    // Edit field result with splits
                    else if (ConfigCheckFunc.IsFieldUseSplit(GlobalVariablesModel.MFIELD.m_selectedField[0])
                             || GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                    {
                        listViewModel.UpdateRelatedField();
                    }
                }
                // DoneEdit runs after the update and the related-field refresh, so the undo and
                // redo states read next include this edit.
                ScanChannel.DoneEdit();
                ScanFullPageView parentItem;
                if (listView != null)
                {
                    // The full-page view is found by walking up from the list view. Undo and redo
                    // are refreshed only when no zone-drawing, magnifier or rectangle-zoom mode is
                    // active.
                    parentItem = Util.Utilities.SearchParentItem<ScanFullPageView>(listView);
                    if (parentItem != null && parentItem.VM != null)
                    {
                        if (parentItem.VM.IsDrawZoneChecked == false && !parentItem.VM.IsMagnifierChecked && !parentItem.VM.IsZoomOnRectangleChecked)
                        {
                            parentItem.VM.IsUndoEnabled = ScanChannel.IsEnableUndo();
                            parentItem.VM.IsRedoEnabled = ScanChannel.IsEnableRedo();
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                // A service fault shows the scan error dialog; both catches log the message and
                // skip the rest of the edit sequence.
                Util.Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.ALL);

                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldView.ErrorCode:{0}", e.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateFieldView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// OpenChoiceListField
        /// </summary>
        public void OpenChoiceListField()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The list opens only for an enabled row whose combo box is visible and whose
                // FieldType holds the CHOICE_LIST enum name; any other row just closes the
                // drop-down.
                if (this.ComboFieldVisibility == Visibility.Visible && this.IsFieldEnabled && this.FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST.ToString())
                {
                    // The combo box of the row at the list's selected index gets focus, which
                    // assumes this row is the selected one.
                    if (listView != null && listView.list != null && listViewModel.SelectedIndex >= 0)
                    {
                        var comboBoxItem = listView.list.ItemContainerGenerator.ContainerFromIndex(this.listViewModel.SelectedIndex) as ListBoxItem;
                        var comboBox = ScanFieldViewModel.GetVisualComboBoxChild<ComboBox>(comboBoxItem);
                        if (comboBox != null)
                            comboBox.Focus();
                    }

                    // Choices are taken from the shared selected field rather than from this row's
                    // own data, so the method relies on this row being the current selection.
                    Field[] field = Model.GlobalVariablesModel.MFIELD.m_selectedField;
                    ChoiceList choiceList = null;
                    if (field != null && field.Count() > 0)
                    {
                        choiceList = field[0].ChoiceList;
                    }
                    List<string> listChoice = new List<string>();
                    bool isTableAndColumnInODBC = false;
                    bool selectErr = false;
                    // Database-backed lists are queried again on every open and rechecked for
                    // errors through UpdateFieldResultBorder.
                    if (choiceList != null && choiceList.m_bImportFromDatabase)
                    {
                        listChoice = OdbcFunc.Instance.GetChoiceList(choiceList.m_ChoiceListDataBase.m_strDataSource,
                                                                        choiceList.m_ChoiceListDataBase.m_strUserName,
                                                                        choiceList.m_ChoiceListDataBase.m_strPassword,
                                                                        choiceList.m_ChoiceListDataBase.m_strTable,
                                                                        choiceList.m_ChoiceListDataBase.m_strChoiceField,
                                                                        out selectErr, out isTableAndColumnInODBC);
                        UpdateFieldResultBorder(field, true, isTableAndColumnInODBC, selectErr, listChoice, choiceList.m_ChoiceListDataBase.m_strDataSource);

                    }
                    else
                    {
                        // The text-stored list is parsed by CommonFunc.GetChoiceStringList. This
                        // branch is also taken when choiceList is null; the resulting exception is
                        // caught and logged, and DtDataBase keeps its old rows.
                        listChoice = CommonFunc.GetChoiceStringList(choiceList.m_strChoiceList);
                    }
                    DtDataBase = new DataTable();
                    DtDataBase.Columns.Add("Result");
                    // Records whether the current result already appears among the choices.
                    bool isFind = false;
                    if (listChoice != null && listChoice.Count > 0)
                    {
                        for (int i = 0; i < listChoice.Count; i++)
                        {
                            DataRow dr2 = DtDataBase.NewRow();
                            dr2["Result"] = listChoice[i];
                            if (string.Equals(FieldResult, listChoice[i]))
                            {
                                isFind = true;
                            }
                            DtDataBase.Rows.Add(dr2);
                        }
                    }

                    // A non-empty result that is not among the choices is added as an extra row so
                    // the combo box can still show it; for example, choices "A" and "B" with
                    // result "C" give the rows A, B, C.
                    if (!isFind && !string.IsNullOrEmpty(FieldResult))
                    {
                        DataRow dr2 = DtDataBase.NewRow();
                        dr2["Result"] = FieldResult;
                        DtDataBase.Rows.Add(dr2);
                    }

                    // The selection is set after the table is rebuilt so the bound value has a
                    // matching row.
                    ChoiceListSelectedValue = FieldResult;
                }
                else
                {
                    IsOpenChoiceList = false;
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OpenChoiceListField.ErrorCode:{0}", e.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFieldItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ItemClickedDown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void ItemClickedDown(object sender, MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The full-page storyboards are cleared for every press, before the stylus check,
                // so this also happens for mouse events raised by pen or touch.
                ScanFullPageViewModel viewModel = WorkSpaceInstance.Instance.getFullPageView();
                if (viewModel != null)
                {
                    viewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.ALL);
                }
                // A mouse event that carries a stylus device came from pen or touch, which
                // ItemTouchedDown already handles, so it returns here to avoid handling the same
                // press twice.
                if (e != null && e.StylusDevice != null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                // Clicking the row that is already selected changes nothing. Otherwise focus moves
                // to the full page's btnLostFocus before the selection changes, so the previous
                // row's editor loses focus first.
                if (GlobalVariablesModel.MFIELD.m_iFieldIndex != this.FieldIndex)
                {
                    if (listView != null)
                    {
                        ScanFullPageView parentItem = Util.Utilities.SearchParentItem<ScanFullPageView>(listView);
                        if (parentItem != null)
                        {
                            parentItem.btnLostFocus.Focus();
                        }
                    }
                    listViewModel.SelectedIndex = this.FieldIndex;
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemClickedDown.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        ///  ItemTouchedDown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void ItemTouchedDown(object sender, TouchEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The null event skips the stylus early return, so touch presses select the row
                // through the same code as mouse clicks.
                ItemClickedDown(sender, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedDown.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanDocItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }

}
