/*
 * Backs a rectangle drawn over a scanned page image to mark a field or separator zone, holding its
 * size, margin, color and visibility for binding. The view model keeps only weak references to its
 * rectangle and metadata views, and each handler walks up the visual tree from the rectangle to
 * find whichever settings screen hosts it. Which screen that is depends on the type name of the
 * first entry in the shared workspace collection: metadata field setup, separation setup or
 * full-page scan. CloseExRect clears the zone stored for the current field or separator and
 * collapses the rectangle to zero size, while ExRect_MouseMove opens the ICR settings panel for a
 * drawn zone.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.Model;
using System.ComponentModel.Design;
using System.Windows.Documents.DocumentStructures;
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using System.ServiceModel;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public class ExRectangleViewModel : ViewModelBase
    {

        /// <summary>
        /// Nothing is cached: each read asks CommunicationTool for the scan process and then calls
        /// GetScanChannel on it, so every access repeats that lookup.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).GetScanChannel(true);
            }
        }

        public double top = 0;
        public double left = 0;
        /// <summary>
        /// Weak references let the rectangle view be collected even while this view model is alive,
        /// so the getters below can return null at any time.
        /// </summary>
        private WeakReference _viewHolder;

        private WeakReference _viewHolderOcr;


        private bool _closeExRectVisibility = false;

        private string _selectedFieldType;
      

        public ExRectangle view
        {
            get
            {
                // Returns null both when no view was set and when the referenced view has already
                // been garbage collected. Callers such as the handlers below pass the result
                // straight on, so a collected view surfaces as a null or an exception there.
                return (_viewHolder == null || (false == _viewHolder.IsAlive))
                ? (ExRectangle)null : _viewHolder.Target as ExRectangle;
            }
            set
            {
                // Assigning null drops the holder completely rather than wrapping null in a new
                // WeakReference.
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        public ConfigMetaDataSettingView metaDataView
        {
            get
            {
                // Same pattern as view: null when unset or collected.
                return (_viewHolderOcr == null || (false == _viewHolderOcr.IsAlive))
                ? (ConfigMetaDataSettingView)null : _viewHolderOcr.Target as ConfigMetaDataSettingView;
            }
            set
            {
                if (value == null)
                    _viewHolderOcr = null;
                else
                    _viewHolderOcr = new WeakReference(value);
            }
        }
        
        private string colorValue = string.Empty;
        /// <summary>
        /// Holds a color string in hex form that the binding turns into a brush; SetFieldRectColor
        /// is the method that chooses it.
        /// </summary>
        public string ExRectColor
        {
            get { return colorValue; }
            set
            {
                colorValue = value;
                OnPropertyChanged("ExRectColor");
            }
        }

        /// <summary>
        /// CloseExRect sets this to false after collapsing the rectangle.
        /// </summary>
        public bool CloseExRectVisibility
        {
            get { return _closeExRectVisibility; }
            set
            {
                _closeExRectVisibility = value;
                OnPropertyChanged("CloseExRectVisibility");
            }
        }

        public string SelectedFieldType
        {
            get { return _selectedFieldType; }
            set
            {
                _selectedFieldType = value;
                OnPropertyChanged("SelectedFieldType");
            }
        }
        private Thickness marginExRect;
        public Thickness MarginExRect
        {
            get { return marginExRect; }
            set
            {
                marginExRect = value;
                OnPropertyChanged("MarginExRect");
            }
        }
        private string fieldID;
        public string FieldID
        {
            get { return fieldID; }
            set
            {
                fieldID = value;
                OnPropertyChanged("FieldID");
            }
        }


        private double width;
        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                OnPropertyChanged("Width");
            }
        }

        private double height;
        public double Height
        {
            get { return height; }
            set
            {
                height = value;
                OnPropertyChanged("Height");
            }
        }

         private RelayCommand _Command;
         /// <summary>
         /// Each read of the property builds a new RelayCommand and overwrites _Command, so the
         /// bound button gets a fresh command object every time. The null second argument leaves no
         /// can-execute check, so the command is always enabled.
         /// </summary>
         public ICommand CloseExRectCommand
        {
            get
            {
                _Command = new RelayCommand(param => this.CloseExRect(), null);
                return _Command;
            }
        } 
       
        public ExRectangleViewModel()
        {

        }
  
        /// <summary>
        /// Resets the zone for whichever settings screen hosts the rectangle, then collapses the
        /// rectangle. If the workspace collection is empty, indexing element 0 throws, the general
        /// catch logs it, and the size reset at the end is skipped.
        /// </summary>
        public void CloseExRect()
        {
            LoggerPSC.Default.Debug(string.Format("ExRectangleViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                Utilities.SearchParentItem<ScanMultiImageView>(view);

                ObservableCollection<WorkspaceViewModel> l_objWorkspace = WorkSpaceInstance.Instance.getInstance();
                // The branch is chosen by a substring match on the full type name of the first
                // workspace entry, so any type whose name contains this text takes this path.
                if (l_objWorkspace[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    ConfigMetaDataSettingView l_objMetaDataView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);

                    if (l_objMetaDataView != null)
                    {
                        // A new empty ConfigImage replaces the field's captured image before its
                        // detect range is cleared.
                        l_objMetaDataView.VM.m_Field.FieldImage = new ConfigImage();

                        DocumentTypeBean.FIELD_TYPE ledFieldType = l_objMetaDataView.VM.m_Field.m_FieldType;
                        DetectRange detectRange = null;
                        // Only BARCODE, OCR, MANUAL_ENTRY and JSONPARSING have a range here; any
                        // other field type leaves detectRange null when it reaches
                        // ClearDetectRange. A JSON parsing field keeps its range in a property
                        // named BarcodeSepRange.
                        if (ledFieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                        {
                            detectRange = l_objMetaDataView.VM.m_Field.BarcodeSetting.BarcodeSepRange;
                        }
                        else if (ledFieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                        {
                            detectRange = l_objMetaDataView.VM.m_Field.OcrSetting.OcrSepRange;
                        }
                        else if (ledFieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                        {
                            detectRange = l_objMetaDataView.VM.m_Field.ManualEntryDetectRange;
                        }
                        else if (ledFieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
                        {
                            detectRange = l_objMetaDataView.VM.m_Field.JSONParsingSetting.BarcodeSepRange;
                        }
                        DetectRangeHelper.ClearDetectRange(detectRange);

                        // Failures in this block are swallowed so that the rectangle below is
                        // still collapsed even if the result panel or ICR settings cannot be
                        // reached.
                        try
                        {
                            ConfigScanRectSetting l_objConfigScanRectSetting = Utilities.SearchParentItem<ConfigScanRectSetting>(view);
                            ScanFieldViewModel l_objScanFieldViewModel = l_objConfigScanRectSetting.RightPanel.DataContext as ScanFieldViewModel;
                            // Only the first item of the right panel is reset: its result text is
                            // emptied and it becomes read-only, so no value remains for the
                            // cleared zone.
                            if (null != l_objConfigScanRectSetting && null != l_objScanFieldViewModel && null != l_objScanFieldViewModel.itemViewModel && l_objScanFieldViewModel.itemViewModel.Count > 0)
                            {
                                l_objScanFieldViewModel.itemViewModel[0].FieldResult = string.Empty;
                                l_objScanFieldViewModel.itemViewModel[0].IsFieldReadOnly = true;
                            }
                            if (null != l_objConfigScanRectSetting)
                            {
                                l_objConfigScanRectSetting.CloseICRSetting();
                            }
                        }
                        catch { }
                    }
                } // ConfigMetaDataSettingViewModel
                else if (l_objWorkspace[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    ConfigSeparationSettingView l_objSeparationView = Utilities.SearchParentItem<ConfigSeparationSettingView>(view);
                    if (l_objSeparationView != null)
                    {
                        ConfigScanRectSetting l_objScanRect = Utilities.SearchParentItem<ConfigScanRectSetting>(view);
                        // One new DetectRange replaces the stored range. At most one of the four
                        // targets below receives it per call, chosen by separator type (document
                        // or batch) and zone type (zone OCR or barcode).
                        DetectRange detectRange = new DetectRange();
                        if (l_objScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                        {
                            if (l_objScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                            {
                                // Zone OCR separators keep their image in SeparationOcrImage,
                                // barcode separators in SeparationImage, so each branch resets the
                                // image that matches its range.
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage = new ConfigImage();
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange = detectRange;
                            }
                            else if (l_objScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                            {
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage = new ConfigImage();
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange = detectRange;
                            }
                        }
                        else if (l_objScanRect.VM.m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                        {
                            if (l_objScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                            {
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage = new ConfigImage();
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange = detectRange;
                            }
                            else if (l_objScanRect.VM.m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                            {
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage = new ConfigImage();
                                l_objSeparationView.VM.m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange = detectRange;
                            }
                        }

                        try
                        {
                            ConfigScanRectSetting l_objConfigScanRectSetting = Utilities.SearchParentItem<ConfigScanRectSetting>(view);
                            ScanFieldViewModel l_objScanFieldViewModel = l_objConfigScanRectSetting.RightPanel.DataContext as ScanFieldViewModel;
                            if (null != l_objConfigScanRectSetting && null != l_objScanFieldViewModel && null != l_objScanFieldViewModel.itemViewModel && l_objScanFieldViewModel.itemViewModel.Count > 0)
                            {
                                l_objScanFieldViewModel.itemViewModel[0].FieldResult = string.Empty;
                                l_objScanFieldViewModel.itemViewModel[0].IsFieldReadOnly = true;
                            }
                            if (null != l_objConfigScanRectSetting)
                            {
                                l_objConfigScanRectSetting.CloseICRSetting();
                            }
                        }
                        catch { }
                    }
                }// ConfigSeparationSettingViewModel
                else if (l_objWorkspace[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                {
                    ScanFullPageView l_objFullPageView = Utilities.SearchParentItem<ScanFullPageView>(view);
                    // Exactly one selected OCR field keeps its own ICR mode and text length when
                    // the field is updated.
                    if (GlobalVariablesModel.MFIELD.m_selectedField != null
                              && (GlobalVariablesModel.MFIELD.m_selectedField.Count() == 1)
                              && GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                    { // OCR field edit             
                        WorkSpaceInstance.Instance.UpdateField(l_objFullPageView,
                            GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.iIcrModeType,
                            GlobalVariablesModel.MFIELD.m_selectedField[0].OcrSetting.iIcrTextLength,
                            true);
                    }
                    else if (GlobalVariablesModel.MFIELD.m_selectedField != null
                              && (GlobalVariablesModel.MFIELD.m_selectedField.Count() == 1)
                              && GlobalVariablesModel.MFIELD.m_selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY)
                    { // Manual entry field type edit
                        WorkSpaceInstance.Instance.UpdateField(l_objFullPageView,
                            GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryIcrModeType,
                            GlobalVariablesModel.MFIELD.m_selectedField[0].ManualEntryIcrTextLength,
                            true);
                    }
                    else
                    {
                        // Any other case, including no selection or more than one selected field,
                        // falls back to SIMPLETEXT with a text length of 1.
                        WorkSpaceInstance.Instance.UpdateField(l_objFullPageView,
                            DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT,
                            1,
                            true);
                    }

                    if (null != l_objFullPageView)
                    {//点击X 关闭ICR Setting 区域
                        l_objFullPageView.CloseICRSetting();
                    }
                }
                // Zero size makes the full-page branch of ExRect_MouseMove fail its width times
                // height check, so moving over a closed rectangle does not reopen the ICR panel
                // until a new one is drawn.
                view.Height = 0;
                view.Width = 0;
                this.CloseExRectVisibility = false;
            }
            catch (FaultException<PSCProcException> ex)
            {
                Util.Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.UNKNOWN, false);
                LoggerPSC.Default.Error(string.Format("Failed to CloseExRect.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseExRect.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ExRectangleViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set the field color according to the field type
        /// </summary>
        public void SetFieldRectColor()
        {
            LoggerPSC.Default.Debug(string.Format("ExRectangleViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (view.SelectedFieldType.Equals("OCR"))
                {
                    ExRectColor = "#FFFF2626";
                }
                else if (view.SelectedFieldType.Equals("BARCODE"))
                {
                    ExRectColor = "#FF2077FF";
                }
                else if (view.SelectedFieldType.Equals("JSON Parsing") || view.SelectedFieldType.Equals(DocumentTypeBean.FIELD_TYPE.JSONPARSING.ToString()))
                {
                    ExRectColor = "#FF2077FF";
                }
                else if (view.SelectedFieldType.Equals("SEP_BARCODE"))
                {
                    ExRectColor = "#FFEFD807";
                }
                else if (view.SelectedFieldType.Equals(DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY.ToString()))
                {
                    // This value has six hex digits with no alpha channel, unlike the eight-digit
                    // values above.
                    ExRectColor = "#00FF00";
                }
                else
                {
                    // Any unmatched type, including an empty string, gets the fallback color.
                    ExRectColor = "#FF8A8A8A";
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to valudateColor.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ExRectangleViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Opens the ICR settings panel the first time the pointer moves over a drawn zone. Each
        /// branch first checks that the panel is reported as not visible, so repeated move events
        /// do not create it again.
        /// </summary>
        public void ExRect_MouseMove(object sender, MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ExRectangleViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                ObservableCollection<WorkspaceViewModel> l_objWorkspace = WorkSpaceInstance.Instance.getInstance();
                if (l_objWorkspace[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    ConfigMetaDataSettingView l_objMetaView = Utilities.SearchParentItem<ConfigMetaDataSettingView>(view);
                    // The panel is created only when draw-zone mode is checked and the index view
                    // reports the panel as hidden.
                    if (l_objMetaView != null && (l_objMetaView.VM != null) && (null != l_objMetaView.VM.indexView)
                            && (false == l_objMetaView.VM.indexView.VM.IsICRSettingVisible)
                            && (true == l_objMetaView.VM.indexView.VM.IsDrawZoneChecked))
                    {
                        // The flag is set before CreateICRSetting runs, so the view already counts
                        // as showing the panel while it is being built.
                        l_objMetaView.VM.indexView.bIsICRSettingVisible = true;
                        WorkSpaceInstance.Instance.CreateICRSetting(l_objMetaView.VM.indexView);
                    }
                }
                else if (l_objWorkspace[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    ConfigSeparationSettingView l_objSepView = Utilities.SearchParentItem<ConfigSeparationSettingView>(view);
                    if (l_objSepView != null && (l_objSepView.VM != null) && (null != l_objSepView.VM.ScanRectView)
                            && (false == l_objSepView.VM.ScanRectView.VM.IsICRSettingVisible)
                            && (true == l_objSepView.VM.ScanRectView.VM.IsDrawZoneChecked))
                    {
                        l_objSepView.VM.ScanRectView.bIsICRSettingVisible = true;
                        WorkSpaceInstance.Instance.CreateICRSetting(l_objSepView.VM.ScanRectView);
                    }

                }
                else if (l_objWorkspace[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                {
                    ScanFullPageView l_objFullPageView = Utilities.SearchParentItem<ScanFullPageView>(view);
                    // The full-page screen also needs a selected field index of 0 or more and a
                    // rectangle with area. For example, a width of 120 and a height of 0 give a
                    // product of 0, so nothing opens; CloseExRect sets both sizes to 0 for exactly
                    // this reason.
                    if (l_objFullPageView != null && (l_objFullPageView.VM != null)
                        && (false == l_objFullPageView.VM.IsICRSettingVisible)
                        && (true == l_objFullPageView.VM.IsDrawZoneChecked)
                        && 0 <= GlobalVariablesModel.MFIELD.m_iFieldIndex
                        && (null != view) && (0 != (view.Width * view.Height)))
                    {
                        l_objFullPageView.bIsICRSettingVisible = true;
                        WorkSpaceInstance.Instance.CreateICRSetting(l_objFullPageView);
                    }
                }
                
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ExRect_MouseMove.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ExRectangleViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
    }
}
