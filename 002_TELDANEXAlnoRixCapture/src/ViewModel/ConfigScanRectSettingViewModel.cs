using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ConfigScanRectSettingViewModel Class
    /// </summary>
    public class ConfigScanRectSettingViewModel : WorkspaceViewModel
    {
        #region Declares

        /// <summary>
        /// Document type handed in by the run-time constructor. BatchScan and DoReplaceScan read
        /// its scanner name, selected profile and release settings, and pass it to the channel
        /// through UpdateDocumentTypeBean before scanning, without a null check, so it must be set
        /// before either scan command runs.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean m_DocumentTypeInfo;

        /// <summary>
        /// Handler slots and worker for rotation. Rotate builds a new BackgroundWorker on each call
        /// and keeps the handlers in these fields so that its completion lambda can detach the same
        /// delegates from that worker once the rotation is done.
        /// </summary>
        private System.ComponentModel.ProgressChangedEventHandler chgHandler;
        private System.ComponentModel.RunWorkerCompletedEventHandler compHandler;
        private System.ComponentModel.DoWorkEventHandler doHandler;
        private System.ComponentModel.BackgroundWorker Worker;

        /// <summary>
        /// Page index in the scan job that the next rotation applies to, copied by Rotate from the
        /// parent screen's m_iCurrentPageIndex. Worker_RotateWork skips rotating while it is -1,
        /// and the rotation completion reloads the viewer at this index.
        /// </summary>
        private int RotateIndex = -1;
        /// <summary>
        /// Rotation chosen by the latest Rotate call. It is written before the worker starts and
        /// read on the worker thread by Worker_RotateWork.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES m_rotateDegree;
        /// <summary>
        /// Ratio between the displayed image size and the pixel size of the image from
        /// ViewImageInstance. The plus and minus steps move it by 0.25, every fit and zoom path
        /// clamps it to the range 0.25 to 4, and SetSliderValue uses those bounds to enable or
        /// disable the plus and minus buttons.
        /// </summary>
        public double zoomScale = 1;
        /// <summary>
        /// Scroll offsets worked out by ChangeZoomOnRectangleRange when it sets a new size (rate
        /// times the zoom point). Later calls that only redraw at the current scale scroll back to
        /// these same offsets.
        /// </summary>
        public double coodinatePointX;
        public double coodinatePointY;
        /// <summary>
        /// Size of the rectangle drawn for zoom on rectangle, set from outside this class.
        /// calculateRateMagnify divides the grid size by one of these, and comparing the two picks
        /// whether the zoom fits the rectangle's width or its height.
        /// </summary>
        public double zoomOnRectangleWidth;
        public double zoomOnRectangleHeight;

        /// <summary>
        /// Page count read from the scan channel when a scan completes; -1 until the first
        /// completion.
        /// </summary>
        public int m_iPageCount = -1;
        /// <summary>
        /// Page index that a scan completion loads into the viewer. After an add scan it is one
        /// past the page that was current before scanning.
        /// </summary>
        public int m_iPageindex = -1;
        /// <summary>
        /// Separator kind this panel serves. It picks the process type given to
        /// ShowScanErrorMessage, decides which separator's test string ClearConfigDetectRang shows,
        /// and chooses the branch in ResetScanButtonStatus.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATOR_TYPE m_SepraratorType;
        /// <summary>
        /// Separation type; ZONEOCR shows the OCR separation image's test string and BARCODE shows
        /// the barcode separation image's test string after ranges are cleared.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATION_TYPE m_ZoneType;
        /// <summary>
        /// Set true by both scan completion handlers when they load a freshly scanned page into the
        /// viewer.
        /// </summary>
        public bool m_bIsFromScan = false;
        /// <summary>
        /// False after construction. Scan, replace scan, rotate and delete set it true once they
        /// get past their checks and confirmation dialogs.
        /// </summary>
        public bool bIsSaveButtonEnable = false;

        #endregion Declares

        #region Private members

        /// <summary>
        /// The view is held through a WeakReference, so this view model does not keep the control
        /// from being garbage collected; the view getter returns null once the target is gone.
        /// </summary>
        private WeakReference _viewHolder;
        private ObservableCollection<ScanBrowseItemViewModel> item;

        /// <summary>
        /// Enable flags are nullable and start true. Guards compare them with == false, so a null
        /// value counts as enabled.
        /// </summary>
        private bool? _isFitToScaleEnabled = true;
        private bool? _isFitToWidthEnabled = true;
        private bool? _isFitToWholeEnabled = true;
        private bool _isMagnifierChecked;
        private bool _isZoomOnRectangleChecked;
        /// <summary>
        /// Checked flags of the flyout panels; both SetStoryboardUnchecked overloads clear them.
        /// </summary>
        private bool? _isScanPanelChecked = false;
        private bool? _isReplaceScanPanelChecked = false;
        private bool? _isAddScanEnabled = true;
        private bool? _isReplaceScanEnabled = true;
        private bool? _isMinusEnabled = true;
        private bool? _isPlusEnabled = true;
        private bool? _isRotatePanelChecked = false;
        private bool? _isRotateNegative90PanelChecked = false;
        private bool? _isRotate180PanelChecked = false;
        private bool? _isFitToScalePanelChecked = false;
        private bool? _isFitToWidthPanelChecked = false;
        private bool? _isFitToWholePanelChecked = false;
        /// <summary>
        /// Visibility flags choosing which mode icon shows for replace scan, each rotation and each
        /// fit mode. InitialiseStoryboard starts with the +90 rotation icon and the fit-to-whole
        /// icon shown.
        /// </summary>
        private bool _replaceScanModeVisibility;
        private bool _rotate90ModeVisibility;
        private bool _rotateNegative90ModeVisibility;
        private bool _rotate180ModeVisibility;
        private bool _fitToScaleModeVisibility;
        private bool _fitToWidthModeVisibility;
        private bool _fitToWholeModeVisibility;

        /// <summary>
        /// The add-scan icon is shown until SetScanVisibility picks a scan mode.
        /// </summary>
        private bool _addScanModeVisibility = true;
        /// <summary>
        /// Master switch for the toolbar. SetButtonStatus sets it false for the length of an
        /// operation and ResetButtonStatus sets it true again; Magnifier, ZoomOnRectangle,
        /// SliderMinus, SliderPlus and Delete return at once while it is false.
        /// </summary>
        private bool? _buttonEnabled = true;
        private bool? _isDrawZoneChecked = false;
        /// <summary>
        /// Both image areas stay hidden until a page is loaded; SetMultiImageSource and a scan
        /// completion with pages make them visible, and deleting the last page hides them again.
        /// </summary>
        private Visibility _mImageVisibility = Visibility.Hidden;
        private Visibility _mainImageVisibility = Visibility.Hidden;
        private bool? _isRotate90Enabled = true;
        private bool? _isRotateNegative90Enabled = true;
        private bool? _isRotate180Enabled = true;
        private bool? _isDeleteEnabled = true;
        private bool _isICRSettingVisible;
        private bool? _isMagnifierEnabled = true;
        private bool? _IsZoomOnRectangleEnabled = true;
        private bool? _isDrawZoneEnabled = true;
        private double _iCRSettingX;
        private double _iCRSettingY;
        /// <summary>
        /// Navigation state saved by SetButtonStatusDrawZone(true) before it disables the Next and
        /// Previous buttons, and put back by ResetButtonStatusDrawZone(true).
        /// </summary>
        private bool tempCanNext = false;
        private bool tempCanPrevious = false;

        /// <summary>
        /// -1 means no entry of the compression list is selected.
        /// </summary>
        private int _fieldListSelectedCompressionIndex = -1;
        private ObservableCollection<string> _fieldListCompressionList = new ObservableCollection<string>();

        #endregion Private members

        #region Constructor

        /// <summary>
        /// Use for design time support
        /// </summary>
        public ConfigScanRectSettingViewModel()
        {
        }

        /// <summary>
        /// Use for run-time      
        /// </summary>
        public ConfigScanRectSettingViewModel(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean docType, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATOR_TYPE separator = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATION_TYPE separation = default(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATION_TYPE))
        {
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            this.bIsSaveButtonEnable = false;
            // Each new panel starts in fit-to-whole mode, which matches the fit-to-whole icon set
            // by InitialiseStoryboard below.
            GlobalVariablesModel.m_TempFitToMode = TELDANEX.AlnoRix.Capture.Util.Const.FITTO_MODE.FITTOWHOLE;
            // A null docType leaves m_DocumentTypeInfo unset, so the public field has to be
            // assigned before scanning.
            if (docType != null)
            {
                this.m_DocumentTypeInfo = docType;
            }

            InitialiseStoryboard();
            this.m_SepraratorType = separator;
            this.m_ZoneType = separation;

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Proc Interface
        /// </summary>
        public TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            get
            {
                // Each read looks up the SCAN proc through CommunicationTool and asks it for its
                // scan channel again; nothing is cached here, so every GetPageCount or GetPageInfo
                // call in this class goes through this lookup.
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true);
            }
        }

        /// <summary>
        /// View View mapping model
        /// </summary>
        public TELDANEX.AlnoRix.Capture.View.UIParts.ConfigScanRectSetting view
        {
            set
            {
                // Assigning null drops the holder; any other view is wrapped in a new
                // WeakReference.
                if (value == null)
                {
                    this._viewHolder = null;
                }
                else
                {
                    this._viewHolder = new WeakReference(value);
                }
            }
            get
            {
                // Null when no view was ever set, it was cleared, or the control has been
                // collected; most methods check for null before they touch controls.
                if (this._viewHolder == null || false == this._viewHolder.IsAlive)
                {
                    return null;
                }

                return this._viewHolder.Target as TELDANEX.AlnoRix.Capture.View.UIParts.ConfigScanRectSetting;
            }
        }

        /// <summary>
        /// Determines if the zoom level  "FitToScale" is to be Enabled
        /// </summary>
        public bool? IsFitToScaleEnabled
        {
            get
            {
                return this._isFitToScaleEnabled;
            }
            set
            {
                this._isFitToScaleEnabled = value;
                OnPropertyChanged("IsFitToScaleEnabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "FitToWidth" is to be Enabled
        /// </summary>
        public bool? IsFitToWidthEnabled
        {
            get
            {
                return this._isFitToWidthEnabled;
            }
            set
            {
                this._isFitToWidthEnabled = value;
                OnPropertyChanged("IsFitToWidthEnabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "FitToWhole" is to be Enabled
        /// </summary>
        public bool? IsFitToWholeEnabled
        {
            get
            {
                return this._isFitToWholeEnabled;
            }
            set
            {
                this._isFitToWholeEnabled = value;
                OnPropertyChanged("IsFitToWholeEnabled");
            }
        }

        /// <summary>
        /// View ViewMode mapping model
        /// </summary>
        public ObservableCollection<ScanBrowseItemViewModel> itemViewModel
        {
            get { return item; }
            set
            {
                item = value;
                OnPropertyChanged("itemViewModel");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "AddScanModeVisibility" is Display or non Visibility
        /// </summary>
        public bool AddScanModeVisibility
        {
            get
            {
                return _addScanModeVisibility;
            }
            set
            {
                _addScanModeVisibility = value;
                OnPropertyChanged("AddScanModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the "ScanPanel" is Checked
        /// </summary>
        public bool? IsScanPanelChecked
        {
            get
            {
                return _isScanPanelChecked;
            }
            set
            {
                _isScanPanelChecked = value;
                OnPropertyChanged("IsScanPanelChecked");
            }
        }

        /// <summary>
        /// Determines if the "ReplaceScanPanel" is Checked
        /// </summary>
        public bool? IsReplaceScanPanelChecked
        {
            get
            {
                return _isReplaceScanPanelChecked;
            }
            set
            {
                _isReplaceScanPanelChecked = value;
                OnPropertyChanged("IsReplaceScanPanelChecked");
            }
        }

        /// <summary>
        /// Determines if the is "IsAddScanEnabled" to be Enabled
        /// </summary>
        public bool? IsAddScanEnabled
        {
            get
            {
                return _isAddScanEnabled;
            }
            set
            {
                _isAddScanEnabled = value;
                OnPropertyChanged("IsAddScanEnabled");
            }
        }

        /// <summary>
        /// Determines if the is "IsReplaceScanEnabled" to be Enabled
        /// </summary>
        public bool? IsReplaceScanEnabled
        {
            get
            {
                return _isReplaceScanEnabled;
            }
            set
            {
                _isReplaceScanEnabled = value;
                OnPropertyChanged("IsReplaceScanEnabled");
            }
        }

        /// <summary>
        /// Determines if the is "IsMinusEnabled" to be Enabled
        /// </summary>
        public bool? IsMinusEnabled
        {
            get
            {
                return _isMinusEnabled;
            }
            set
            {
                _isMinusEnabled = value;
                OnPropertyChanged("IsMinusEnabled");
            }
        }

        /// <summary>
        /// Determines if the is "IsPlusEnabled" to be Enabled
        /// </summary>
        public bool? IsPlusEnabled
        {
            get
            {
                return _isPlusEnabled;
            }
            set
            {
                _isPlusEnabled = value;
                OnPropertyChanged("IsPlusEnabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "ReplaceScanModeVisibility" is Display or non Visibility
        /// </summary>
        public bool ReplaceScanModeVisibility
        {
            get
            {
                return _replaceScanModeVisibility;
            }
            set
            {
                _replaceScanModeVisibility = value;
                OnPropertyChanged("ReplaceScanModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "Rotate90ModeVisibility" is Display or non Visibility
        /// </summary>
        public bool Rotate90ModeVisibility
        {
            get
            {
                return _rotate90ModeVisibility;
            }
            set
            {
                _rotate90ModeVisibility = value;
                OnPropertyChanged("Rotate90ModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "RotateNegative90ModeVisibility" is Display or non Visibility
        /// </summary>
        public bool RotateNegative90ModeVisibility
        {
            get
            {
                return _rotateNegative90ModeVisibility;
            }
            set
            {
                _rotateNegative90ModeVisibility = value;
                OnPropertyChanged("RotateNegative90ModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "Rotate180ModeVisibility" is Display or non Visibility
        /// </summary>
        public bool Rotate180ModeVisibility
        {
            get
            {
                return _rotate180ModeVisibility;
            }
            set
            {
                _rotate180ModeVisibility = value;
                OnPropertyChanged("Rotate180ModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "FitToScaleModeVisibility" is Display or non Visibility
        /// </summary>
        public bool FitToScaleModeVisibility
        {
            get
            {
                return _fitToScaleModeVisibility;
            }
            set
            {
                _fitToScaleModeVisibility = value;
                OnPropertyChanged("FitToScaleModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "FitToWidthModeVisibility" is Display or non Visibility
        /// </summary>
        public bool FitToWidthModeVisibility
        {
            get
            {
                return _fitToWidthModeVisibility;
            }
            set
            {
                _fitToWidthModeVisibility = value;
                OnPropertyChanged("FitToWidthModeVisibility");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "FitToWholeModeVisibility" is Display or non Visibility
        /// </summary>
        public bool FitToWholeModeVisibility
        {
            get
            {
                return _fitToWholeModeVisibility;
            }
            set
            {
                _fitToWholeModeVisibility = value;
                OnPropertyChanged("FitToWholeModeVisibility");
            }
        }

        /// <summary>
        /// whether enable buttons
        /// </summary>
        public bool? ButtonEnabled
        {
            get
            {
                return this._buttonEnabled;
            }
            set
            {
                this._buttonEnabled = value;
                OnPropertyChanged("ButtonEnabled");
            }
        }

        /// <summary>
        /// FieldSeparationConfigSetting IsDrawZoneChecked on or off
        /// </summary>
        public bool? IsDrawZoneChecked
        {
            get
            {
                return this._isDrawZoneChecked;
            }
            set
            {
                this._isDrawZoneChecked = value;
                OnPropertyChanged("IsDrawZoneChecked");
            }
        }

        /// <summary>
        /// FieldSeparationConfigSetting is visible icr Setting;
        /// </summary>
        public bool IsICRSettingVisible
        {
            get
            {
                return _isICRSettingVisible;
            }
            set
            {
                _isICRSettingVisible = value;
                OnPropertyChanged("IsICRSettingVisible");
            }
        }

        /// <summary>
        /// Get or set m_ImgVisibility
        /// </summary>
        public Visibility MImageVisibility
        {
            set
            {
                this._mImageVisibility = value;
                OnPropertyChanged("MImageVisibility");
            }
            get
            {
                return this._mImageVisibility;
            }
        }

        /// <summary>
        /// Get or set MainImageVisibility
        /// </summary>
        public Visibility MainImageVisibility
        {
            set
            {
                this._mainImageVisibility = value;
                OnPropertyChanged("MainImageVisibility");
            }
            get
            {
                return this._mainImageVisibility;
            }
        }

        /// <summary>
        /// FieldSeparationConfigSetting  ICRSettingX
        /// </summary>
        public double ICRSettingX
        {
            get
            {
                return _iCRSettingX;
            }
            set
            {
                _iCRSettingX = value;
                OnPropertyChanged("ICRSettingX");
            }
        }

        /// <summary>
        /// FieldSeparationConfigSetting  ICRSettingY
        /// </summary>
        public double ICRSettingY
        {
            get
            {
                return _iCRSettingY;
            }
            set
            {
                _iCRSettingY = value;
                OnPropertyChanged("ICRSettingY");
            }
        }

        /// <summary>
        /// Determines if the is NavigationButton CanNext
        /// </summary>
        public bool CanNext
        {
            get
            {
                try
                {
                    // Reads the flag from the image viewer's ScanMultiImageViewModel. Any failure,
                    // such as a missing view or a DataContext of another type, is logged and
                    // reported as false, so navigation stays disabled.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).CanNext;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanNext.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Determines if the is NavigationButton CanPrevious
        /// </summary>
        public bool CanPrevious
        {
            get
            {
                try
                {
                    // Same lookup as CanNext; any failure gives false.
                    return ((ScanMultiImageViewModel)this.view.ImageViewer.DataContext).CanPrevious;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanPrevious.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Scan command
        /// </summary>
        public ICommand ScanCommand
        {
            get
            {
                // Every command getter builds a new RelayCommand on each read and stores it in the
                // shared _Command field, which therefore holds whichever command was read last.
                _Command = new RelayCommand((param) => this.BatchScan());
                return _Command;
            }
        }

        /// <summary>
        /// ReplaceScan command
        /// </summary>
        public ICommand ReplaceScanCommand
        {
            get
            {
                // Binds straight to DoReplaceScan, so an exception thrown outside its own try
                // block goes back to the command caller.
                _Command = new RelayCommand((param) => this.DoReplaceScan());
                return _Command;
            }
        }

        /// <summary>
        /// Determines if the zoom level  "90" is to be Enabled
        /// </summary>
        public bool? IsRotate90Enabled
        {
            get
            {
                return this._isRotate90Enabled;
            }
            set
            {
                this._isRotate90Enabled = value;
                OnPropertyChanged("IsRotate90Enabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "-90" is to be Enabled
        /// </summary>
        public bool? IsRotateNegative90Enabled
        {
            get
            {
                return this._isRotateNegative90Enabled;
            }
            set
            {
                this._isRotateNegative90Enabled = value;
                OnPropertyChanged("IsRotateNegative90Enabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "180" is to be Enabled
        /// </summary>
        public bool? IsRotate180Enabled
        {
            get
            {
                return this._isRotate180Enabled;
            }
            set
            {
                this._isRotate180Enabled = value;
                OnPropertyChanged("IsRotate180Enabled");
            }
        }

        /// <summary>
        /// Determines if the is "IsRotatePanelChecked" to be Enabled
        /// </summary>
        public bool? IsRotatePanelChecked
        {
            get
            {
                return this._isRotatePanelChecked;
            }
            set
            {
                this._isRotatePanelChecked = value;
                OnPropertyChanged("IsRotatePanelChecked");
            }
        }

        /// <summary>
        /// Determines if the is "IsRotateNegative90PanelChecked" to be Enabled
        /// </summary>
        public bool? IsRotateNegative90PanelChecked
        {
            get
            {
                return this._isRotateNegative90PanelChecked;
            }
            set
            {
                this._isRotateNegative90PanelChecked = value;
                OnPropertyChanged("IsRotateNegative90PanelChecked");
            }
        }

        /// <summary>
        /// Determines if the is "IsRotate180PanelChecked" to be Enabled
        /// </summary>
        public bool? IsRotate180PanelChecked
        {
            get
            {
                return this._isRotate180PanelChecked;
            }
            set
            {
                this._isRotate180PanelChecked = value;
                OnPropertyChanged("IsRotate180PanelChecked");
            }
        }

        /// <summary>
        /// Determines if the is "IsFitToScalePanelChecked" to be Enabled
        /// </summary>
        public bool? IsFitToScalePanelChecked
        {
            get
            {
                return this._isFitToScalePanelChecked;
            }
            set
            {
                this._isFitToScalePanelChecked = value;
                OnPropertyChanged("IsFitToScalePanelChecked");
            }
        }

        /// <summary>
        /// Determines if the is "IsFitToWidthPanelChecked" to be Enabled
        /// </summary>
        public bool? IsFitToWidthPanelChecked
        {
            get
            {
                return this._isFitToWidthPanelChecked;
            }
            set
            {
                this._isFitToWidthPanelChecked = value;
                OnPropertyChanged("IsFitToWidthPanelChecked");
            }
        }

        /// <summary>
        /// Determines if the is "IsFitToWholePanelChecked" to be Enabled
        /// </summary>
        public bool? IsFitToWholePanelChecked
        {
            get
            {
                return this._isFitToWholePanelChecked;
            }
            set
            {
                this._isFitToWholePanelChecked = value;
                OnPropertyChanged("IsFitToWholePanelChecked");
            }
        }

        /// <summary>
        /// Determines if "Delete" is to be Enabled
        /// </summary>
        public bool? IsDeleteEnabled
        {
            get
            {
                return this._isDeleteEnabled;
            }
            set
            {
                this._isDeleteEnabled = value;
                OnPropertyChanged("IsDeleteEnabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "Magnifier" is Checked or not
        /// </summary>
        public bool IsMagnifierChecked
        {
            get
            {
                return this._isMagnifierChecked;
            }
            set
            {
                this._isMagnifierChecked = (bool)value;
                OnPropertyChanged("IsMagnifierChecked");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "IsMagnifierEnabled" is be Enabled or not
        /// </summary>
        public bool? IsMagnifierEnabled
        {
            get
            {
                return this._isMagnifierEnabled;
            }
            set
            {
                this._isMagnifierEnabled = value;
                OnPropertyChanged("IsMagnifierEnabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "ZoomOnRectangle" is Checked or not
        /// </summary>
        public bool IsZoomOnRectangleChecked
        {
            get
            {
                return this._isZoomOnRectangleChecked;
            }
            set
            {
                this._isZoomOnRectangleChecked = (bool)value;
                OnPropertyChanged("IsZoomOnRectangleChecked");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "IsZoomOnRectangleEnabled" is be Enabled or not
        /// </summary>
        public bool? IsZoomOnRectangleEnabled
        {
            get
            {
                return this._IsZoomOnRectangleEnabled;
            }
            set
            {
                this._IsZoomOnRectangleEnabled = value;
                OnPropertyChanged("IsZoomOnRectangleEnabled");
            }
        }

        /// <summary>
        /// Determines if the zoom level  "IsDrawZoneEnabled" is be Enabled or not
        /// </summary>
        public bool? IsDrawZoneEnabled
        {
            get
            {
                return this._isDrawZoneEnabled;
            }
            set
            {
                this._isDrawZoneEnabled = value;
                OnPropertyChanged("IsDrawZoneEnabled");
            }
        }

        /// <summary>
        /// +90 command
        /// </summary>
        public ICommand Rotate90Command
        {
            get
            {
                // The three rotation commands differ only in the ROTATE_DEGREES value they pass to
                // Rotate.
                _Command = new RelayCommand((param) => this.Rotate(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CW90));
                return _Command;
            }
        }

        /// <summary>
        /// -90 command
        /// </summary>
        public ICommand RotateNegative90Command
        {
            get
            {
                _Command = new RelayCommand((param) => this.Rotate(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CCW90));
                return _Command;
            }
        }

        /// <summary>
        /// 180 command
        /// </summary>
        public ICommand Rotate180Command
        {
            get
            {
                _Command = new RelayCommand((param) => this.Rotate(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CW180));
                return _Command;
            }
        }

        /// <summary>
        /// FitToScale command
        /// </summary>
        public ICommand FitToScaleCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.FitToScale());
                return _Command;
            }
        }

        /// <summary>
        /// FitToWidth command
        /// </summary>
        public ICommand FitToWidthCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.FitToWidth());
                return _Command;
            }
        }

        /// <summary>
        /// FitToWhole command
        /// </summary>
        public ICommand FitToWholeCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.FitToWhole());
                return _Command;
            }
        }

        /// <summary>
        /// Delete command
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.Delete());
                return _Command;
            }
        }

        /// <summary>
        ///  SliderMinus command
        /// </summary>
        public ICommand SliderMinusCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.SliderMinus());
                return _Command;
            }
        }

        /// <summary>
        /// SliderPlus command
        /// </summary>
        public ICommand SliderPlusCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.SliderPlus());
                return _Command;
            }
        }

        /// <summary>
        /// Magnifier command
        /// </summary>
        public ICommand MagnifierCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.Magnifier());
                return _Command;
            }
        }

        /// <summary>
        /// ZoomOnRectangle command
        /// </summary>
        public ICommand ZoomOnRectangleCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.ZoomOnRectangle());
                return _Command;
            }
        }

        /// <summary>
        /// DrawZone command
        /// </summary>
        public ICommand DrawZoneCommand
        {
            get
            {
                _Command = new RelayCommand((param) => this.DrawZone());
                return _Command;
            }
        }

        /// <summary>
        /// Single backing field written by every command getter above.
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Get or set m_ZoomOnRectangleVisibility
        /// </summary>
        public bool ZoomOnRectangleVisibility
        {
            get
            {
                return _zoomOnRectangleVisibility;
            }
            set
            {
                _zoomOnRectangleVisibility = value;
                OnPropertyChanged("ZoomOnRectangleVisibility");
            }
        }

        private bool _zoomOnRectangleVisibility;

        /// <summary>
        /// Get or set FieldListSelectedCompressionIndex
        /// </summary>
        public int FieldListSelectedCompressionIndex
        {
            // -1 means no selection.
            get { return _fieldListSelectedCompressionIndex; }
            set
            {
                _fieldListSelectedCompressionIndex = value;
                OnPropertyChanged("FieldListSelectedCompressionIndex");
            }
        }

        /// <summary>
        /// Get or set FieldListCompressionList
        /// </summary>
        public ObservableCollection<string> FieldListCompressionList
        {
            get { return _fieldListCompressionList; }
            set
            {
                _fieldListCompressionList = value;
                OnPropertyChanged("FieldListCompressionList");
            }
        }

        #endregion properties

        #region Methods

        /// <summary>
        /// DrawZone
        /// </summary>
        public void DrawZone()
        {
            // Turns zone drawing on or off according to the current IsDrawZoneChecked value.
            // Turning it on shows the close button of a drawn rectangle and opens the ICR setting,
            // disables the magnifier and zoom on rectangle, and locks the other buttons after
            // saving the navigation state. Turning it off hides the close button, closes the ICR
            // setting and unlocks everything, restoring navigation. Either way the rectangles are
            // cleared from the viewer at the end.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Closes any open flyout panel before the mode changes.
                this.SetStoryboardUnchecked();
                if (this.IsDrawZoneChecked == true && (bool)this.IsDrawZoneChecked)
                {
                    if (view != null)
                    {
                        var model1 = (ScanMultiImageViewModel)this.view.ImageViewer.DataContext;

                        if (model1 != null)
                        {
                            // A rectangle counts as not drawn only when both its height and width
                            // are 0. It then gets no close button and the ICR setting is not
                            // opened; any other size opens it.
                            if (model1.view.rectField.Height == 0 && model1.view.rectField.Width == 0)
                            {
                                ((ExRectangleViewModel)model1.view.rectField.DataContext).CloseExRectVisibility = false;
                            }
                            else
                            {
                                ((ExRectangleViewModel)model1.view.rectField.DataContext).CloseExRectVisibility = true;
                                this.view.bIsICRSettingVisible = true;

                                // The ICR setting window is created for this panel's view, after
                                // the view's own flag marks it visible.
                                WorkSpaceInstance.Instance.CreateICRSetting(this.view);
                            }
                        }
                    }

                    // Zone drawing, the magnifier and zoom on rectangle are kept apart: switching
                    // one on disables the other two.
                    this.IsMagnifierEnabled = false;
                    this.IsZoomOnRectangleEnabled = false;

                    if (this.view != null)
                    {
                        // Zoom on rectangle is also unchecked and the clip grid hidden, so a
                        // rectangle zoom left on earlier does not stay active under zone drawing.
                        this.IsZoomOnRectangleChecked = false;
                        this.view.ClipGrid.Visibility = Visibility.Hidden;
                    }

                    // Passing true saves CanNext and CanPrevious before navigation is disabled, so
                    // that ResetButtonStatusDrawZone(true) in the off branch can restore them.
                    SetButtonStatusDrawZone(true);

                }
                else
                {
                    if (view != null)
                    {
                        var model1 = (ScanMultiImageViewModel)this.view.ImageViewer.DataContext;

                        if (model1 != null)
                        {
                            ((ExRectangleViewModel)model1.view.rectField.DataContext).CloseExRectVisibility = false;
                        }

                        // The view's flag is cleared before CloseICRSetting is called on it.
                        this.view.bIsICRSettingVisible = false;
                        this.view.CloseICRSetting();
                    }

                    // Leaving zone drawing re-enables the other two modes and unlocks the toolbar,
                    // restoring the saved navigation state.
                    this.IsMagnifierEnabled = true;
                    this.IsZoomOnRectangleEnabled = true;
                    ResetButtonStatusDrawZone(true);
                }

                if (this.view != null && this.view.ImageViewer != null)
                {
                    // Runs for both on and off, so the viewer's rectangles are cleared after every
                    // toggle.
                    this.view.ImageViewer.DisplayRect(false);
                }
            }
            catch (Exception ex)
            {
                // A failure part way through unlocks the toolbar so the panel does not stay
                // disabled.
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("DrawZone.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /******************************************
* Scan Command WorkerCompleted
******************************************/
        private void ConfigScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion handler of the add scan started by BatchScan. It clears the scanning
            // flag, reports an error or a cancel, and then, only if the page count changed, loads
            // the page after the previously current one and makes it the parent screen's current
            // page. The image areas are shown whenever any page exists, and the toolbar is
            // unlocked at the end on every path, including failures.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The scanning flag is cleared first so that a failure later in this handler does
                // not leave it set.
                GlobalVariablesModel.m_bIsScanning = false;
                // The result is read as a CallBackArgument; it carries the proc exception and
                // iOldPageCount, the count that BatchScan recorded before scanning.
                CallBackArgument callBackArguments = e.Result as CallBackArgument;

                // Check error
                PSCProcException procEx = callBackArguments.PSCProcEx;
                if (procEx != null)
                {
                    // A cancel takes priority: when the cancel flag is set the error is shown as a
                    // cancel notice instead of as a scan error.
                    if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCancelScan, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                        // The parent screen is told apart by a substring of the type name of the
                        // first workspace view model, so that collection must hold at least one
                        // entry. If the parent is neither screen, no error message is shown.
                        if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                        {
                            Utilities.Instance.ShowScanErrorMessage(procEx, CommonFunc.PROCESS_TYPE.CONFIG_SCANRECT, true);
                        }
                        else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                        {
                            // On the separation screen the document or batch separator process
                            // type picks the wording of the error message.
                            if (m_SepraratorType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                            {
                                Utilities.Instance.ShowScanErrorMessage(procEx, CommonFunc.PROCESS_TYPE.CONFIG_SEPARATIONDOC, true);
                            }
                            else
                            {
                                Utilities.Instance.ShowScanErrorMessage(procEx, CommonFunc.PROCESS_TYPE.CONFIG_SEPARATIONBATCH, true);
                            }
                        }
                    }

                    //Clear Rects
                    view.ImageViewer.DisplayRect(false);
                }

                // A fresh count from the channel is compared with the count from before the scan.
                // If they are equal, for example 3 before and 3 after, the viewer is not reloaded.
                m_iPageCount = ScanChannel.GetPageCount();
                if (m_iPageCount != callBackArguments.iOldPageCount)
                {
                    // Start from the parent screen's current page, which is -1 when no parent or
                    // page is found.
                    m_iPageindex = GetVMCurrentPageIndex();
                    this.m_bIsFromScan = true;
                    var model = new ScanMultiImageModel();
                    // The new current page is the one right after the previously current page:
                    // with page 2 current and the count going from 3 to 5, index 3 is shown; with
                    // -1 before the first scan, index 0 is shown.
                    m_iPageindex += 1;
                    ScanChannel.GetPageInfo(m_iPageindex);
                    // The displayed total is synced to the new channel count before the model is
                    // built.
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = m_iPageCount;
                    // Start and end index are equal, so the viewer model holds exactly one page.
                    model.SetMultiSourcePath(m_iPageindex, m_iPageindex, null, false, false);
                    this.view.ImageViewer.SetModel(model);
                    this.view.ImageViewer.DelayLoad(false);

                    // Navigation buttons are refreshed after the new model is loaded.
                    ScanMultiImageViewModel muilVM = (ScanMultiImageViewModel)this.view.ImageViewer.DataContext;
                    if (muilVM != null)
                    {
                        muilVM.SetNavigationButtonEnabled();
                    }

                    // The chosen index is written back to the parent screen so that its current
                    // page matches what the viewer shows.
                    this.ResetVMCurrentPageIndex(m_iPageindex);
                }
                // With at least one page the image areas become visible; with 0 pages their
                // visibility is left as it is.
                if (m_iPageCount != 0)
                {
                    this.MImageVisibility = Visibility.Visible;
                    this.MainImageVisibility = Visibility.Visible;
                }

                ResetButtonStatus();
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // A fault from the channel during this handler is shown with PROCESS_TYPE.NONE,
                // not with a screen-specific type.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, true);

                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanWorkerCompleted.ErrorCode:{0}", ex.Message));

            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanWorkerCompleted.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetScanAnimationVisibility
        /// </summary>
        /// <param name="bIsVisibility"></param>
        public void SetScanAnimationVisibility(bool bIsVisibility, bool bIsShowStopButton = false)
        {
            // Shows or hides the scanning animation and the stop button on whichever parent screen
            // is active, found by walking up from this panel's view. While the animation is shown
            // the return button is disabled, and on the metadata screen the field list is disabled
            // too. bIsShowStopButton is used only when showing; hiding always hides the stop
            // button and re-enables those controls.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (bIsVisibility)
                {
                    ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                    if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                    {
                        // The parent view is used without a null check, so if it is not found the
                        // resulting exception ends in the catch below.
                        TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView configMetaDataView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                        configMetaDataView.ScanningAnimation.Visibility = Visibility.Visible;
                        // SetButtonStatus calls this without the stop button; the scan methods
                        // call it again with true so the stop button appears and is enabled.
                        if (bIsShowStopButton)
                        {
                            configMetaDataView.buttonStop.Visibility = Visibility.Visible;
                            configMetaDataView.buttonStop.IsEnabled = true;
                        }
                        else
                        {
                            configMetaDataView.buttonStop.Visibility = Visibility.Hidden;
                        }
                        if (view != null)
                        {
                            view.ReturnButton.IsEnabled = false;
                            view.FieldLIst.IsEnabled = false;
                        }
                    }
                    else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView configSeparationView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                        configSeparationView.ScannngAnimation.Visibility = Visibility.Visible;
                        if (bIsShowStopButton)
                        {
                            configSeparationView.buttonStop.Visibility = Visibility.Visible;
                            configSeparationView.buttonStop.IsEnabled = true;
                        }
                        else
                        {
                            configSeparationView.buttonStop.Visibility = Visibility.Hidden;
                        }
                        if (this.view != null)
                        {
                            this.view.ReturnButton.IsEnabled = false;
                        }
                    }
                }
                else
                {
                    ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                    // Hiding uses the same parent lookup as showing and restores each control that
                    // the showing branch disabled.
                    if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                    {
                        TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView configMetaDataView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                        configMetaDataView.ScanningAnimation.Visibility = Visibility.Hidden;
                        configMetaDataView.buttonStop.Visibility = Visibility.Hidden;
                        if (view != null)
                        {
                            view.ReturnButton.IsEnabled = true;
                            view.FieldLIst.IsEnabled = true;
                        }
                    }
                    else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                    {
                        TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView configSeparationView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                        configSeparationView.ScannngAnimation.Visibility = Visibility.Hidden;
                        configSeparationView.buttonStop.Visibility = Visibility.Hidden;
                        if (this.view != null)
                        {
                            this.view.ReturnButton.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while showing calls ResetButtonStatus, which calls this method again
                // with false. A failure while hiding does not call it again.
                if (bIsVisibility)
                {
                    ResetButtonStatus();
                }
                LoggerPSC.Default.Error(string.Format("Failed to SetScanAnimationVisibility.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Magnifier
        /// </summary>
        public void Magnifier()
        {
            // Turns the magnifier on or off according to IsMagnifierChecked. It does nothing while
            // the toolbar is locked or the magnifier is disabled; a null flag passes these checks.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (this.ButtonEnabled == false || this.IsMagnifierEnabled == false)
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            try
            {
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
                // The drag-scroll flag is static, so it applies to every DragScrollViewer; drag
                // scrolling is off for as long as the magnifier is on.
                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = !(this.IsMagnifierChecked);
                if (this.IsMagnifierChecked)
                {
                    // With the magnifier on, zone drawing and zoom on rectangle are disabled, the
                    // other buttons are locked with the navigation state saved, and any active
                    // rectangle zoom is unchecked with its clip grid hidden.
                    this.IsDrawZoneEnabled = false;
                    this.IsZoomOnRectangleEnabled = false;
                    SetButtonStatusDrawZone(true);
                    if (this.view != null)
                    {
                        this.IsZoomOnRectangleChecked = false;
                        this.view.ClipGrid.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    // Turning the magnifier off enables the other two modes again and restores the
                    // saved navigation through ResetButtonStatusDrawZone(true).
                    this.IsDrawZoneEnabled = true;
                    this.IsZoomOnRectangleEnabled = true;
                    this.ResetButtonStatusDrawZone(true);
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to Magnifier.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ZoomOnRectangle
        /// </summary>
        public void ZoomOnRectangle()
        {
            // Turns zoom on rectangle on or off according to IsZoomOnRectangleChecked, with the
            // same guard, drag-scroll switch and locking as Magnifier.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (this.ButtonEnabled == false || this.IsZoomOnRectangleEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // The fit mode is recorded as zoom on rectangle even when this call turns the mode
                // off.
                GlobalVariablesModel.m_TempFitToMode = TELDANEX.AlnoRix.Capture.Util.Const.FITTO_MODE.ZOOMONRECTANGLE;
                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);
                TELDANEX.AlnoRix.Capture.View.UIParts.DragScrollViewer.bIsCanScroll = !(this.IsZoomOnRectangleChecked);
                if (this.IsZoomOnRectangleChecked)
                {
                    this.IsDrawZoneEnabled = false;
                    this.IsMagnifierEnabled = false;
                    if (this.view != null)
                    {
                        // The magnifier is switched off through the view's checkbox control, not
                        // by setting IsMagnifierChecked.
                        this.view.checkBoxMagnifier.IsChecked = false;
                        this.view.ClipGrid.Visibility = Visibility.Hidden;
                    }
                    SetButtonStatusDrawZone(true);
                }
                else
                {
                    this.IsDrawZoneEnabled = true;
                    this.IsMagnifierEnabled = true;
                    this.ResetButtonStatusDrawZone(true);
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ZoomOnRectangle.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SliderMinus
        /// </summary>
        public void SliderMinus()
        {
            // Steps the zoom down by one notch unless the toolbar is locked or the minus button is
            // disabled, then closes any open flyout panel.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (this.ButtonEnabled == false || this.IsMinusEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                this.SetControllerSlider("-");
                this.SetStoryboardUnchecked();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SliderMinus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SliderPlus
        /// </summary>
        public void SliderPlus()
        {
            // Steps the zoom up by one notch unless the toolbar is locked or the plus button is
            // disabled, then closes any open flyout panel.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (this.ButtonEnabled == false || this.IsPlusEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                this.SetControllerSlider("+");
                this.SetStoryboardUnchecked();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SliderPlus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetControllerSlider
        /// </summary>
        /// <param name="value"></param>
        public void SetControllerSlider(string value)
        {
            // Moves zoomScale by 0.25 in the direction given by "+" or "-" and applies it to the
            // view. Any other string leaves the scale unchanged but still reapplies it.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The fit mode becomes SLIDER, so the earlier fit-to mode no longer applies.
                GlobalVariablesModel.m_TempFitToMode = TELDANEX.AlnoRix.Capture.Util.Const.FITTO_MODE.SLIDER;

                if (value.Equals("+"))
                {
                    // Clamped at 4: from 3.9, one step gives 4.15, which is set to 4.
                    this.zoomScale += 0.25;
                    if (this.zoomScale >= 4)
                    {
                        this.zoomScale = 4;
                    }
                }
                else if (value.Equals("-"))
                {
                    // Clamped at 0.25: from 0.4, one step gives 0.15, which is set to 0.25.
                    this.zoomScale -= 0.25;
                    if (this.zoomScale <= 0.25)
                    {
                        this.zoomScale = 0.25;
                    }
                }

                this.SetZoomScaleToView();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetControllerSlider.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetZoomScaleToView
        /// </summary>
        public void SetZoomScaleToView()
        {
            // Resizes the viewer to the image size multiplied by zoomScale. The plus and minus
            // buttons are re-evaluated first, but only when no drawing, magnifier or rectangle
            // mode is on, because those modes keep the buttons locked.
            try
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

                if (this.IsDrawZoneChecked == false && !this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
                {
                    this.SetSliderValue();
                }

                // Invisible case.
                if (view == null ||
                    view.ImageViewer == null ||
                    view.ImageViewer.VM == null ||
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                    (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                     view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                    ViewImageInstance.getImage() == null)
                {
                    //Image does not have the content.
                    return;
                }

                // Size is derived from the height and the aspect ratio: an 800 by 1000 image at
                // scale 1.25 gets a height of 1250 and a width of 1250 times 0.8, which is 1000.
                double width = ViewImageInstance.getImage().Width;
                double height = ViewImageInstance.getImage().Height;

                double ratio = width / height;

                double calculatedHeight = height * this.zoomScale;
                double calculatedWidth = calculatedHeight * ratio;

                ViewerSizeChange(calculatedWidth, calculatedHeight);
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetZoomScaleToView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ViewerSizeChange
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void ViewerSizeChange(double width, double height)
        {
            // Gives the image control, the main grid and the image viewer the same size so the
            // three stay in step, then clears the rectangles drawn on the viewer after each
            // resize. Without a view, viewer or image control nothing is changed.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (this.view == null || this.view.ImageViewer == null || this.view.ImageViewer.multiImageControl == null)
            {
                return;
            }
            try
            {
                this.view.ImageViewer.multiImageControl.Height = height;
                this.view.ImageViewer.multiImageControl.Width = width;
                this.view.MainGrid.Height = height;
                this.view.MainGrid.Width = width;
                this.view.ImageViewer.Height = height;
                this.view.ImageViewer.Width = width;

                this.view.ImageViewer.DisplayRect(false);
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ViewerSizeChange.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Scan execution
        /// </summary>
        public void BatchScan()
        {
            // Add scan. In order: set the scan mode and its icon, lock the toolbar, show the
            // animation with the stop button, and check the scanner name, profile and release
            // settings; a failed check shows an error and unlocks. Then it records the state
            // before scanning, chooses insert, first scan or append, and starts the scan worker.
            // The rest of the work happens in ConfigScanWorkerCompleted.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Scan
            ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();

            GlobalVariablesModel.m_ScanMode = TELDANEX.AlnoRix.Capture.Util.Const.SCAN_MODE.ADDSCAN;
            // Shows the add-scan icon, because the mode was just set to ADDSCAN.
            this.SetScanVisibility();

            //Irregular Parameters
            this.SetButtonStatus();
            // SetButtonStatus already showed the animation without the stop button; this call adds
            // the stop button for the scan.
            SetScanAnimationVisibility(true, true);
            // An empty scanner name stops the scan before the channel is used; ResetButtonStatus
            // undoes the locking done above.
            if (m_DocumentTypeInfo.m_strScannerName.Equals(string.Empty))
            {
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyScannerName, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.ResetButtonStatus();
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            if (m_DocumentTypeInfo.m_strProfileSelected.Equals(string.Empty))
            {
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptySettingProfileName, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.ResetButtonStatus();
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            // Release settings must exist and hold at least one entry before scanning is allowed.
            if (this.m_DocumentTypeInfo.ReleaseSettingsInfo == null ||
                this.m_DocumentTypeInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                this.m_DocumentTypeInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
            {
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.ResetButtonStatus();
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            // Stays false in this method, so the fault handler below chooses its message by
            // separator type.
            bool bIsMetaDataMode = false;
            bIsSaveButtonEnable = true;
            try
            {
                // The page count and the current page index are captured before scanning; the
                // count goes to the completion handler, which uses it to detect new pages.
                int oldPageCount = ScanChannel.GetPageCount();
                int oldVMCurrentPageIndex = GetVMCurrentPageIndex();

                // The cancel flag is reset before scanning so that a cancel left over from an
                // earlier scan is not reported again.
                GlobalVariablesModel.m_bIsScanCancelled = false;
                GlobalVariablesModel.m_bIsScanning = true;

                // The channel is given the current document type before any scan call.
                ScanChannel.UpdateDocumentTypeBean(m_DocumentTypeInfo);

                //Will to insert scanned image into the startiing index of image field.
                int oldNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(oldVMCurrentPageIndex);
                // The three cases are tried in order. Insert at the index after the current page
                // when GetNextIndexInScanJob returns 0 or more and the current index is below the
                // displayed total. Otherwise do a first FieldScan when nothing is displayed.
                // Otherwise append with AddScan.
                if (oldNextIndexInScanJob >= 0 && oldVMCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount)
                {
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs S0C002 FieldInsertScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                    ScanChannel.InsertScan(oldNextIndexInScanJob, false);
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs E0C002 FieldInsertScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                }
                else if (GlobalVariablesModel.m_iDisplaySharpTotalCount == 0)
                {
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs S0C001 FieldScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                    ScanChannel.FieldScan(m_DocumentTypeInfo);
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs E0C001 FieldScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                }
                else
                {
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs S0C002 FieldAddScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                    ScanChannel.AddScan(false);
                    LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs E0C002 FieldAddScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                }
                // The callback argument carries this view model, the old page count and the chosen
                // insert index; the shared channel callback work runs the worker and
                // ConfigScanWorkerCompleted handles the result.
                CallBackArgument cbArgument = new CallBackArgument();
                cbArgument.scanRectSettingViewModel = this;
                cbArgument.iOldPageCount = oldPageCount;
                cbArgument.iOldNextIndexInScanJob = oldNextIndexInScanJob;
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Util.WorkSpaceInstance.Instance.Worker_ChannelCallBackWork, ConfigScanWorkerCompleted, true, cbArgument);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // A channel fault while starting clears the scanning flag and unlocks the toolbar
                // before the error message is shown.
                GlobalVariablesModel.m_bIsScanning = false;
                this.ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to execRotate.ErrorCode:{0}", fex.Detail.ErrorCode));
                if (bIsMetaDataMode)
                {
                    Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.CONFIG_SCANRECT, true);
                }
                else
                {
                    // The separator type decides whether the message uses the document separator
                    // or batch separator process type.
                    if (m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                    {
                        Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.CONFIG_SEPARATIONDOC, true);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.CONFIG_SEPARATIONBATCH, true);
                    }
                }
                LoggerPSC.Default.Error(string.Format("Failed to BatchScan.ErrorCode:{0}", fex.Message));
            }
            catch (Exception ex)
            {
                GlobalVariablesModel.m_bIsScanning = false;
                this.ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to BatchScan.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ReplaceScan
        /// </summary>
        private void ReplaceScan()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                DoReplaceScan();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// DoReplaceScan
        /// </summary>
        private void DoReplaceScan()
        {
            // Replace scan of the current page. It sets the mode icon, locks the toolbar and runs
            // the same checks as BatchScan. If ranges are set on the current page's image it asks
            // before going on and clears them, then replaces one page at the parent's current
            // index. The rest of the work happens in ReplaceScanWorkerCompleted.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Replace Scan
            ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();

            GlobalVariablesModel.m_ScanMode = TELDANEX.AlnoRix.Capture.Util.Const.SCAN_MODE.REPLACESCAN;
            this.SetScanVisibility();

            //Irregular Parameters
            this.SetButtonStatus();
            SetScanAnimationVisibility(true, true);
            if (m_DocumentTypeInfo.m_strScannerName.Equals(string.Empty))
            {
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyScannerName, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.ResetButtonStatus();
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            if (m_DocumentTypeInfo.m_strProfileSelected.Equals(string.Empty))
            {
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptySettingProfileName, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.ResetButtonStatus();
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            if (this.m_DocumentTypeInfo.ReleaseSettingsInfo == null ||
                this.m_DocumentTypeInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList == null ||
                this.m_DocumentTypeInfo.ReleaseSettingsInfo.ReleaseSettingsInfoList.Count == 0)
            {
                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgEmptyReleaseSettingInfo, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.ResetButtonStatus();
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            MessageBoxResult dialogRes;
            // A question is asked only when the page count is above 0 and a field or separator
            // image bound to the current page's file has a detect range set.
            if (ExistsImageField())
            {
                string msgString = Properties.Strings.MsgAskDeleteImages;
                dialogRes = Utilities.Instance.PSCMessageBox(msgString, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);

                // Only an explicit No stops here; any other answer goes on and clears the ranges
                // bound to this page.
                if (dialogRes == MessageBoxResult.No)
                {
                    this.ResetButtonStatus();
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                //Clear DetectRange
                ClearConfigDetectRang();
            }

            bIsSaveButtonEnable = true;
            // The index stays -1 when the parent screen, or its view model, is not found; both
            // lookups here check for null.
            int currentPageIndex = -1;
            ObservableCollection<WorkspaceViewModel> viewModels1 = WorkSpaceInstance.Instance.getInstance();
            if (viewModels1[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView configview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                if (configview != null)
                {
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configview.DataContext;
                    if (configMetaDataSettingViewModel != null)
                    {
                        currentPageIndex = configMetaDataSettingViewModel.m_iCurrentPageIndex;
                    }
                }
            }
            else if (viewModels1[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView configSeparationSettingView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                if (configSeparationSettingView != null)
                {
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationSettingView.DataContext;
                    if (configSeparationSettingViewModel != null)
                    {
                        currentPageIndex = configSeparationSettingViewModel.m_iCurrentPageIndex;
                    }
                }
            }

            try
            {
                LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs S0C003 FieldReplaceScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                // As in BatchScan, the cancel flag is reset and the scanning flag set before the
                // channel is called.
                GlobalVariablesModel.m_bIsScanCancelled = false;
                GlobalVariablesModel.m_bIsScanning = true;

                ScanChannel.UpdateDocumentTypeBean(m_DocumentTypeInfo);
                int iPageCnt = ScanChannel.GetPageCount();
                int iGroupCnt = ScanChannel.GetGroupCount();

                // Replaces 1 page starting at the parent's current page index.
                ScanChannel.ReplaceScan(currentPageIndex, 1, true);
                LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs E0C003 FieldReplaceScan {0}", this.m_DocumentTypeInfo.m_strDocumentTypeXmlName));
                // No callback argument is passed here; the completion handler reads its error from
                // the worker result.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Util.WorkSpaceInstance.Instance.Worker_ChannelCallBackWork, ReplaceScanWorkerCompleted, true, null);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> fex)
            {
                // A channel fault is shown as a replace-scan error before the flags and the
                // toolbar are reset.
                Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.CONFIG_REPLACESCAN, true);
                GlobalVariablesModel.m_bIsScanning = false;
                this.ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", fex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                GlobalVariablesModel.m_bIsScanning = false;
                this.ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /******************************************
        * Scan Command WorkerCompleted
        ******************************************/
        private void ReplaceScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion handler of the replace scan. It clears the scanning flag, reports an
            // error or a cancel, then always reloads the viewer at the parent screen's current
            // index, with no +1 and no page-count comparison, and unlocks the toolbar at the end.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                GlobalVariablesModel.m_bIsScanning = false;
                CallBackArgument callBackArguments = e.Result as CallBackArgument;

                // Check error
                PSCProcException procEx = callBackArguments.PSCProcEx;
                if (procEx != null)
                {
                    if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCancelScan, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(procEx, CommonFunc.PROCESS_TYPE.CONFIG_REPLACESCAN, true);
                    }
                    //Clear Rects
                    view.ImageViewer.DisplayRect(false);
                }

                // The replaced page is shown at the index that was current before the scan.
                m_iPageindex = GetVMCurrentPageIndex();
                this.m_bIsFromScan = true;
                ScanMultiImageModel model = new ScanMultiImageModel();
                m_iPageCount = ScanChannel.GetPageCount();
                ScanChannel.GetPageInfo(m_iPageindex);
                // The displayed total is synced to the channel count, which a replace scan may
                // have changed.
                GlobalVariablesModel.m_iDisplaySharpTotalCount = m_iPageCount;
                model.SetMultiSourcePath(m_iPageindex, m_iPageindex, null, false, false);
                this.view.ImageViewer.SetModel(model);
                this.view.ImageViewer.DelayLoad(false);

                ScanMultiImageViewModel muilVM = (ScanMultiImageViewModel)this.view.ImageViewer.DataContext;
                if (muilVM != null)
                {
                    muilVM.SetNavigationButtonEnabled();
                }

                this.ResetVMCurrentPageIndex(m_iPageindex);
                ResetButtonStatus();
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.NONE, true);

                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanWorkerCompleted.ErrorCode:{0}", ex.Message));

            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanWorkerCompleted.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Storyboard Initialiser
        /// </summary>
        private void InitialiseStoryboard()
        {
            // Sets the default icons: +90 for rotation and fit to whole for zoom, the second
            // matching the fit mode set in the constructor.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                this.Rotate90ModeVisibility = true;
                this.RotateNegative90ModeVisibility = false;
                this.Rotate180ModeVisibility = false;

                this.FitToScaleModeVisibility = false;
                this.FitToWidthModeVisibility = false;
                this.FitToWholeModeVisibility = true;
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to InitialiseStoryboard.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetStoryboardUnchecked
        /// </summary>
        private void SetStoryboardUnchecked()
        {
            // Clears all eight flyout panel flags; the overload that takes a process type keeps
            // one of them checked.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                this.IsScanPanelChecked = false;
                this.IsReplaceScanPanelChecked = false;
                this.IsFitToScalePanelChecked = false;
                this.IsFitToWidthPanelChecked = false;
                this.IsFitToWholePanelChecked = false;
                this.IsRotatePanelChecked = false;
                this.IsRotateNegative90PanelChecked = false;
                this.IsRotate180PanelChecked = false;
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Rotate the image
        /// </summary>
        private void Rotate(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES rotateDegree)
        {
            // Rotates the current page on a background worker. It returns without locking when
            // there are no pages or the page count cannot be read. If ranges are set on the page
            // it asks first and clears them; it then locks the toolbar, records the page and the
            // direction, and starts the worker. The worker's completion detaches its handlers,
            // clears ranges again, reloads the viewer at the rotated page and unlocks the toolbar.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (this.ScanChannel.GetPageCount() <= 0)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Rotate.ErrorCode:{0}", ex.Message));
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            // The question appears only when a detect range is set on the current page's image.
            if (ExistsImageField())
            {
                MessageBoxResult dialogRes = System.Windows.MessageBoxResult.None;
                dialogRes = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgAskRotateFromConfigImage, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.QUESTION, System.Windows.MessageBoxButton.YesNo);
                // Any answer other than No clears the ranges and goes on with the rotation.
                if (dialogRes != System.Windows.MessageBoxResult.No)
                {
                    //Clear DetectRange
                    ClearConfigDetectRang();
                }
                else
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
            }

            bIsSaveButtonEnable = true;
            this.SetButtonStatus();

            //Rotate the Start Index
            ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
            // The page to rotate comes from the parent screen; if neither screen is active,
            // RotateIndex keeps its previous value, which is -1 before any rotation, and the
            // worker then does nothing.
            if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView view = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(this.view);
                ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)view.DataContext;
                RotateIndex = configMetaDataSettingViewModel.m_iCurrentPageIndex;
            }
            else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView view = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(this.view);
                ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)view.DataContext;
                RotateIndex = configSeparationSettingViewModel.m_iCurrentPageIndex;
            }

            // Stored in a field because the worker method takes no arguments and reads the
            // direction from here.
            m_rotateDegree = rotateDegree;

            try
            {
                // Each branch first lets SetRotateVisibility pick an icon from the global rotate
                // mode, then overrides it so that the icon shown matches rotateDegree.
                if (rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW90)
                {
                    this.SetRotateVisibility();
                    this.Rotate90ModeVisibility = true;
                    this.RotateNegative90ModeVisibility = false;
                    this.Rotate180ModeVisibility = false;
                }
                if (rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                {
                    this.SetRotateVisibility();
                    this.Rotate90ModeVisibility = false;
                    this.RotateNegative90ModeVisibility = true;
                    this.Rotate180ModeVisibility = false;
                }
                if (rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                {
                    this.SetRotateVisibility();
                    this.Rotate90ModeVisibility = false;
                    this.RotateNegative90ModeVisibility = false;
                    this.Rotate180ModeVisibility = true;
                }

                // Flyout panels are closed before the worker starts.
                SetStoryboardUnchecked();
                // A new worker is created for each rotation and replaces the one in the Worker
                // field.
                Worker = new System.ComponentModel.BackgroundWorker();
                doHandler = new System.ComponentModel.DoWorkEventHandler(Worker_RotateWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = new System.ComponentModel.RunWorkerCompletedEventHandler((sender, arg) =>
                {
                    // Handlers are detached from the worker in the field, so that worker keeps no
                    // references to these delegates.
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // RunWorkerCompleted is raised back on the thread that started the worker, so
                    // the range clearing and the viewer reload here run on the UI thread after the
                    // channel has rotated the image.
                    this.ClearConfigDetectRang();
                    SetMultiImageSource(RotateIndex);
                    ResetButtonStatus();
                });
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanRectSettingViewModel.ErrorCode:{0}", ex.Message));
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to Rotate.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetMultiImageSource
        /// </summary>
        /// <param name="iIndex"></param>
        public void SetMultiImageSource(int iIndexInScanJob, int iIndexPage = 0)
        {
            // Reloads the viewer with one page, or with none. The image areas are made visible, a
            // new model is built and loaded, and the drawn rectangles are cleared. Only the first
            // index argument decides which page is shown.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                this.MImageVisibility = Visibility.Visible;
                this.MainImageVisibility = Visibility.Visible;

                ScanMultiImageModel model = new ScanMultiImageModel();
                // A negative index, such as the -1 Delete passes after removing the last page,
                // gives an empty image list and automatic scroll bars.
                if (iIndexInScanJob < 0)
                {
                    model.SourcePaths = new List<System.Windows.Media.Imaging.BitmapImage>();
                    this.view.scrollViewer1.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                    this.view.scrollViewer1.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                }
                else
                {
                    model.SetMultiSourcePath(iIndexInScanJob, iIndexInScanJob);
                }
                this.view.ImageViewer.SetModel(model);
                this.view.ImageViewer.DelayLoad(false);
                this.view.ImageViewer.DisplayRect(false);
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiImageSource.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetSliderValue
        /// </summary>
        public void SetSliderValue()
        {
            // Sets the plus and minus buttons from zoomScale. At 4 or above only minus is enabled,
            // at 0.25 or below only plus is enabled, and between them, for example at 1.0, both
            // are enabled.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (zoomScale >= 4)
                {
                    this.IsPlusEnabled = false;
                    this.IsMinusEnabled = true;
                }
                else if (zoomScale <= 0.25)
                {
                    this.IsPlusEnabled = true;
                    this.IsMinusEnabled = false;
                }
                else
                {
                    this.IsPlusEnabled = true;
                    this.IsMinusEnabled = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSliderValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetStoryboardUnchecked
        /// </summary>
        public void SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE processType)
        {
            // Clears every flyout panel flag except the one that belongs to processType, so the
            // panel that was just opened stays checked. Magnifier and ZoomOnRectangle pass NONE.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_SCAN)
                {
                    this.IsScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_REPLACESCAN)
                {
                    this.IsReplaceScanPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_ROTATE)
                {
                    this.IsRotatePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_ROTATENEGATIVE90)
                {
                    this.IsRotateNegative90PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_ROTATE180)
                {
                    this.IsRotate180PanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_SCANRECT_FITTOSCALE)
                {
                    this.IsFitToScalePanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_SCANRECT_FITTOWIDTH)
                {
                    this.IsFitToWidthPanelChecked = false;
                }
                if (processType != CommonFunc.PROCESS_TYPE.CONFIG_SCANRECT_FITTOWHOLE)
                {
                    this.IsFitToWholePanelChecked = false;
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetRotateVisibility
        /// </summary>
        private void SetRotateVisibility()
        {
            // Hides all three rotation icons, then shows only the one that matches the global
            // rotate mode; with any other mode none is shown.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Rotate
                this.Rotate90ModeVisibility = false;
                this.RotateNegative90ModeVisibility = false;
                this.Rotate180ModeVisibility = false;
                if (GlobalVariablesModel.m_RotateMode == TELDANEX.AlnoRix.Capture.Util.Const.EDITROTATE_MODE.ROTATE90)
                {
                    this.Rotate90ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_RotateMode == TELDANEX.AlnoRix.Capture.Util.Const.EDITROTATE_MODE.ROTATENEGATIVE90)
                {
                    this.RotateNegative90ModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_RotateMode == TELDANEX.AlnoRix.Capture.Util.Const.EDITROTATE_MODE.ROTATE180)
                {
                    this.Rotate180ModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetRotateVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Edit image
        /// </summary>
        private void Worker_RotateWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread and asks the channel to rotate the page at RotateIndex in
            // the stored direction, then to finish the edit.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // -1 means no page was recorded, so the channel is not called.
                if (this.RotateIndex != -1)
                {
                    ScanChannel.RotateImage(this.RotateIndex, m_rotateDegree);
                    ScanChannel.DoneEdit();
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // This runs on the worker thread. The button reset and the error message below
                // are passed to the UI thread.
                App.mainWin.Dispatcher.Invoke((Action)(() => ResetButtonStatus()));
                LoggerPSC.Default.Error(string.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke((Action)(() => Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.CONFIG_ROTATE, true)));
            }
            catch (Exception ex)
            {
                // Other failures also unlock the toolbar through the dispatcher, but show no
                // message; the completion handler still runs afterwards.
                App.mainWin.Dispatcher.Invoke((Action)(() => ResetButtonStatus()));
                LoggerPSC.Default.Error(string.Format("Failed to Worker_RotateWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

        }

        /// <summary>
        /// GetRotateValue
        /// </summary>
        /// <param name="rotate"></param>
        /// <param name="rotateDegree"></param>
        /// <returns></returns>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION GetRotateValue(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION rotate, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES rotateDegree)
        {
            // Works out the orientation after a rotation from the current orientation, in steps of
            // 90 degrees wrapping at 360. CW90 adds 90, CCW90 subtracts 90 and CW180 adds 180: for
            // example 270 with CCW90 gives 180, and 270 with CW90 wraps to 0. Any other rotation
            // value, or a failure, returns ORIENTATION_0.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0;
            try
            {
                if (rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW90)
                {
                    if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_90;
                    }
                    else if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_90)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_180;
                    }
                    else if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_180)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_270;
                    }
                    else
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0;
                    }
                }
                else if (rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                {
                    if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_270;
                    }
                    else if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_90)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0;
                    }
                    else if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_180)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_90;
                    }
                    else
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_180;
                    }
                }
                else if (rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                {
                    if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_180;
                    }
                    else if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_90)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_270;
                    }
                    else if (rotate == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_180)
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_0;
                    }
                    else
                    {
                        rotateValue = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.ORIENTATION.ORIENTATION_90;
                    }
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to GetRotateValue.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return rotateValue;
        }

        /// <summary>
        /// ChangeFullScale
        /// </summary>
        public void ChangeFullScale()
        {
            // Shows the image at its pixel size, with zoomScale reset to 1. It returns at once
            // when fit to scale is disabled or no image is loaded. The plus and minus buttons are
            // refreshed afterwards unless a drawing, magnifier or rectangle mode is on.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (this.IsFitToScaleEnabled == false || view == null ||
                view.ImageViewer == null ||
                view.ImageViewer.VM == null ||
                view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                 view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                ViewImageInstance.getImage() == null)
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            double heightImage;
            double widthImage;

            try
            {
                heightImage = ViewImageInstance.getImage().Height;
                widthImage = ViewImageInstance.getImage().Width;
                zoomScale = 1;

                ViewerSizeChange(widthImage, heightImage);
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to changeFullScale.ErrorCode:{0}", ex.Message));
            }

            if (this.IsDrawZoneChecked == false && !this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
            {
                this.SetSliderValue();
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ChangeWideRange
        /// </summary>
        public void ChangeWideRange()
        {
            // Fits the image to the width of the main grid and sets zoomScale from the result. It
            // returns at once when fit to width is disabled or no image is loaded.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (this.IsFitToWidthEnabled == false || view == null ||
                view.ImageViewer == null ||
                view.ImageViewer.VM == null ||
                view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                 view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                ViewImageInstance.getImage() == null)
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            double gridWidth = 0;
            double heightImage;
            double widthImage;
            double rateImage = 0;
            double changedHeight = 0;
            try
            {
                gridWidth = 0;
                gridWidth = view.Gridlayout_Main.ActualWidth;

                heightImage = ViewImageInstance.getImage().Height;
                widthImage = ViewImageInstance.getImage().Width;

                rateImage = 0;
                // The height comes from the grid width times the height-to-width ratio: a 2000 by
                // 3000 image on a 1000-wide grid gives a ratio of 1.5 and a height of 1500.
                rateImage = heightImage / widthImage;

                changedHeight = gridWidth * rateImage;

                // Getting the value of vertical Scroll Bar
                if (view.scrollViewer1.ViewportHeight < changedHeight)
                {
                    gridWidth -= System.Windows.SystemParameters.VerticalScrollBarWidth;
                    changedHeight = gridWidth * rateImage;
                }

                // Clamping changes only zoomScale; the size passed to ViewerSizeChange is the
                // fitted size itself.
                this.zoomScale = gridWidth / widthImage;
                if (this.zoomScale >= 4)
                {
                    this.zoomScale = 4;
                }
                else if (this.zoomScale <= 0.25)
                {
                    this.zoomScale = 0.25;
                }
                ViewerSizeChange(gridWidth, changedHeight);
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to changeWideRange.ErrorCode:{0}", ex.Message));
            }

            if (this.IsDrawZoneChecked == false && !this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
            {
                this.SetSliderValue();
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ChangeFullRange
        /// </summary>
        public void ChangeFullRange()
        {
            // Fits the whole image inside the grid and sets zoomScale from the result. It returns
            // at once when fit to whole is disabled or no image is loaded.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (this.IsFitToWholeEnabled == false || view == null ||
                view.ImageViewer == null ||
                view.ImageViewer.VM == null ||
                view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                 view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                ViewImageInstance.getImage() == null)
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }

            double widthImage;
            double heightImage;
            double gridHeight = 0;
            double calculatedWidth = 0;
            double calculatedHeight = 0;
            double rateImage = 0;
            try
            {
                widthImage = ViewImageInstance.getImage().Width;
                heightImage = ViewImageInstance.getImage().Height;
                gridHeight = 0;
                calculatedWidth = 0;
                calculatedHeight = 0;

                rateImage = heightImage / widthImage;

                // Portrait: start from the grid height and derive the width. A 1000 by 2000 image
                // (ratio 2) on an 800-high grid gets width 400; if that exceeds layout_Main's
                // width, the width is capped and the height becomes the whole-number part of width
                // times the ratio. 400 by 800 gives zoomScale 0.4.
                if (widthImage < heightImage)
                {
                    gridHeight = view.Gridlayout_Main.ActualHeight;
                    double setWidth = 0;
                    setWidth = gridHeight / rateImage;
                    if (setWidth > view.layout_Main.ActualWidth)
                    {
                        calculatedWidth = view.layout_Main.ActualWidth;
                        gridHeight = (int)(calculatedWidth * rateImage);
                    }
                    else
                    {
                        calculatedWidth = setWidth;
                    }

                    this.zoomScale = calculatedWidth / widthImage;

                    if (this.zoomScale >= 4)
                    {
                        this.zoomScale = 4;
                    }
                    else if (this.zoomScale <= 0.25)
                    {
                        this.zoomScale = 0.25;
                    }

                    ViewerSizeChange(calculatedWidth, gridHeight);
                }
                else
                {
                    // Landscape or square: gridHeight here holds the grid width, and the height is
                    // derived from it. A 2000 by 1000 image (ratio 0.5) on a 1200-wide grid gives
                    // height 600; if the grid is only 500 high, the height becomes 500 and the
                    // width the whole-number part of 500 / 0.5, which is 1000, so zoomScale is
                    // 0.5.
                    gridHeight = view.Gridlayout_Main.ActualWidth;
                    double setHeight = 0;
                    setHeight = gridHeight * rateImage;
                    if (setHeight > view.Gridlayout_Main.ActualHeight)
                    {
                        calculatedHeight = view.Gridlayout_Main.ActualHeight;
                        gridHeight = (int)(calculatedHeight / rateImage);
                    }
                    else
                    {
                        calculatedHeight = setHeight;
                    }

                    this.zoomScale = gridHeight / widthImage;
                    if (this.zoomScale >= 4)
                    {
                        this.zoomScale = 4;
                    }
                    else if (this.zoomScale <= 0.25)
                    {
                        this.zoomScale = 0.25;
                    }

                    ViewerSizeChange(gridHeight, calculatedHeight);
                }
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to changeFullRange.ErrorCode:{0}", ex.Message));
            }

            if (this.IsDrawZoneChecked == false && !this.IsMagnifierChecked && !this.IsZoomOnRectangleChecked)
            {
                this.SetSliderValue();
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToScale
        /// </summary>
        public void FitToScale()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Records the fit mode, shows its icon alone, closes the flyout panels and applies
                // the pixel-size view.
                GlobalVariablesModel.m_TempFitToMode = TELDANEX.AlnoRix.Capture.Util.Const.FITTO_MODE.FITTOSCALE;
                this.FitToScaleModeVisibility = true;
                this.FitToWidthModeVisibility = false;
                this.FitToWholeModeVisibility = false;
                this.SetStoryboardUnchecked();
                this.ChangeFullScale();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to FitToScale.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToWidth
        /// </summary>
        public void FitToWidth()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Records the fit mode, shows its icon alone, closes the flyout panels and fits
                // the image to the grid width.
                GlobalVariablesModel.m_TempFitToMode = TELDANEX.AlnoRix.Capture.Util.Const.FITTO_MODE.FITTOWIDTH;
                this.FitToScaleModeVisibility = false;
                this.FitToWidthModeVisibility = true;
                this.FitToWholeModeVisibility = false;
                this.SetStoryboardUnchecked();
                this.ChangeWideRange();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to FitToWidth.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// FitToWhole
        /// </summary>
        public void FitToWhole()
        {
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Records the fit mode, shows its icon alone, closes the flyout panels and fits
                // the whole image in the grid.
                GlobalVariablesModel.m_TempFitToMode = TELDANEX.AlnoRix.Capture.Util.Const.FITTO_MODE.FITTOWHOLE;
                this.FitToScaleModeVisibility = false;
                this.FitToWidthModeVisibility = false;
                this.FitToWholeModeVisibility = true;
                this.SetStoryboardUnchecked();
                this.ChangeFullRange();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to FitToWhole.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetButtonStatus
        /// </summary>
        public void SetButtonStatus()
        {
            // Locks the toolbar for an operation: the master switch goes off, the scanning
            // animation appears without the stop button, and the flyout panels close.
            // ResetButtonStatus undoes it.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                this.ButtonEnabled = false;
                this.SetScanAnimationVisibility(true);
                this.SetStoryboardUnchecked();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ResetButtonStatus
        /// </summary>
        public void ResetButtonStatus()
        {
            // Unlocks the toolbar after an operation or a failure: it queues a focus request for
            // the main window, turns the master switch on, resets the per-screen buttons and hides
            // the scanning animation.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Queued at SystemIdle, the lowest dispatcher priority, so the focus change runs
                // after pending UI work and this call does not wait for it.
                App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                   new Action<string>((s) =>
                   {
                       Application.Current.MainWindow.Focus();
                   }), "");

                this.ButtonEnabled = true;
                ResetScanButtonStatus();
                this.SetScanAnimationVisibility(false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ResetScanButtonStatus
        /// </summary>
        private void ResetScanButtonStatus()
        {
            // Re-enables buttons according to the parent screen and the page count. With no pages
            // only add scan and the panel checkboxes are enabled. With pages everything is
            // unlocked, without restoring the saved navigation, and the three viewing modes are
            // enabled. On the separation screen both separator types get the same treatment, and
            // any other separator value changes nothing.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView configview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configview.DataContext;

                    // Each page-count check goes through the channel, so a channel fault ends in
                    // the first catch below.
                    if (ScanChannel.GetPageCount() <= 0)
                    {
                        this.IsAddScanEnabled = true;
                        CheckBoxCheckStatus();
                    }
                    else
                    {
                        ResetButtonStatusDrawZone(false);
                        this.IsDrawZoneEnabled = true;
                        this.IsMagnifierEnabled = true;
                        this.IsZoomOnRectangleEnabled = true;
                    }
                }
                else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView configSeparationView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationView.DataContext;
                    if (m_SepraratorType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                    {
                        if (ScanChannel.GetPageCount() <= 0)
                        {
                            this.IsAddScanEnabled = true;
                            CheckBoxCheckStatus();
                        }
                        else
                        {
                            ResetButtonStatusDrawZone(false);
                            this.IsDrawZoneEnabled = true;
                            this.IsMagnifierEnabled = true;
                            this.IsZoomOnRectangleEnabled = true;
                        }
                    }
                    else if (m_SepraratorType == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                    {
                        if (ScanChannel.GetPageCount() <= 0)
                        {
                            this.IsAddScanEnabled = true;
                            CheckBoxCheckStatus();
                        }
                        else
                        {
                            ResetButtonStatusDrawZone(false);
                            this.IsDrawZoneEnabled = true;
                            this.IsMagnifierEnabled = true;
                            this.IsZoomOnRectangleEnabled = true;
                        }
                    }
                }

            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConfigScanRectSettingViewModel.ErrorCode:{0}", ex.Message));
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Rotate.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetButtonStatusDrawZone
        /// </summary>
        /// <param name="bSetNavigation">NavigationButton Save Flag</param>
        public void SetButtonStatusDrawZone(bool bSetNavigation = false)
        {
            // Locks every toolbar action while a viewing mode or an operation is active: scan,
            // replace, zoom steps, fit modes, rotations and delete are disabled, the flyout panel
            // checkboxes are disabled, and navigation and the page number box are turned off.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                this.IsAddScanEnabled = false;
                this.IsReplaceScanEnabled = false;
                this.IsMinusEnabled = false;
                this.IsPlusEnabled = false;
                this.IsFitToScaleEnabled = false;
                this.IsFitToWidthEnabled = false;
                this.IsFitToWholeEnabled = false;
                this.IsRotate90Enabled = false;
                this.IsRotateNegative90Enabled = false;
                this.IsRotate180Enabled = false;
                this.IsDeleteEnabled = false;
                ScanMultiImageViewModel model1 = this.view.ImageViewer.DataContext as ScanMultiImageViewModel;

                // The navigation state is saved only when asked, so a call with false keeps the
                // values saved earlier for a later restore.
                if (bSetNavigation && view != null && view.ImageViewer != null && model1 != null)
                {
                    tempCanNext = model1.CanNext;
                    tempCanPrevious = model1.CanPrevious;
                }
                if (view != null)
                {
                    // The return button and the field list are disabled only while zone drawing,
                    // the magnifier or zoom on rectangle is on.
                    if ((this.IsDrawZoneChecked == true && (bool)this.IsDrawZoneChecked) || this.IsMagnifierChecked || this.IsZoomOnRectangleChecked)
                    {
                        view.ReturnButton.IsEnabled = false;
                        view.FieldLIst.IsEnabled = false;
                    }

                    view.checkBoxScanPanel.IsEnabled = false;
                    view.checkBoxReplaceScanPanel.IsEnabled = false;
                    view.checkBoxRotatePanel.IsEnabled = false;
                    view.checkBoxRotateNegative90Panel.IsEnabled = false;
                    view.checkBoxRotate180Panel.IsEnabled = false;
                    view.checkBoxFitToScalePanel.IsEnabled = false;
                    view.checkBoxFitToViewPanel.IsEnabled = false;
                    view.checkBoxFitToWholePanel.IsEnabled = false;

                    if (model1 != null)
                    {
                        model1.CanNext = false;
                        model1.CanPrevious = false;
                        model1.EnterNumberTextBoxEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetButtonStatusDrawZone.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ResetButtonStatusDrawZone
        /// </summary>
        /// <param name="bResetNavigation">NavigationButton Save Flag</param>
        public void ResetButtonStatusDrawZone(bool bResetNavigation = false)
        {
            // Undoes SetButtonStatusDrawZone: the return button, field list, panel checkboxes and
            // page number box are enabled again, and navigation is restored from the saved values
            // only when asked. The enable flags for the three viewing modes are left for callers
            // to set.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    view.ReturnButton.IsEnabled = true;
                    view.FieldLIst.IsEnabled = true;
                    CheckBoxCheckStatus();

                    ScanMultiImageViewModel model1 = this.view.ImageViewer.DataContext as ScanMultiImageViewModel;

                    if (model1 != null)
                    {
                        model1.EnterNumberTextBoxEnabled = true;
                        if (bResetNavigation)
                        {
                            model1.CanNext = tempCanNext;
                            model1.CanPrevious = tempCanPrevious;
                        }
                    }
                }

                // Plus and minus are set from zoomScale instead of being enabled outright, so a
                // scale at a bound keeps one of them off.
                SetSliderValue();
                this.IsFitToScaleEnabled = true;
                this.IsFitToWidthEnabled = true;
                this.IsFitToWholeEnabled = true;
                this.IsRotate90Enabled = true;
                this.IsRotateNegative90Enabled = true;
                this.IsRotate180Enabled = true;
                this.IsDeleteEnabled = true;
                this.IsAddScanEnabled = true;
                this.IsReplaceScanEnabled = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ResetButtonStatusDrawZone.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetButtonStatusInitial
        /// </summary>
        public void SetButtonStatusInitial()
        {
            // Button state for a panel with no pages: everything is locked except add scan and the
            // flyout panel checkboxes, and the three viewing modes are disabled.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                SetButtonStatusDrawZone(false);
                this.IsAddScanEnabled = true;

                CheckBoxCheckStatus();
                this.IsDrawZoneEnabled = false;
                this.IsMagnifierEnabled = false;
                this.IsZoomOnRectangleEnabled = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetScanButtonStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #region Private DeletePage Method

        /// <summary>
        /// Delete
        /// </summary>
        private void Delete()
        {
            // Deletes the current page. It returns while the toolbar is locked, delete is disabled
            // or there are no pages. If ranges are set on the page it asks first, and only an
            // explicit Yes goes on. It then reads the current index and the profile name from the
            // parent screen and clears the ranges bound to the page. Deleting the last remaining
            // page resets the panel to empty; otherwise the page is removed through the channel
            // and a neighbouring page is shown.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (this.ButtonEnabled == false || this.IsDeleteEnabled == false)
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return;
            }
            try
            {
                // Flyout panels close before the page count is read.
                this.SetStoryboardUnchecked();
                int pagecount = this.ScanChannel.GetPageCount();
                if (pagecount <= 0)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                if (ExistsImageField())
                {
                    MessageBoxResult result = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgAskDeleteFromConfigImage, TELDANEX.AlnoRix.Capture.Util.Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    // Unlike Rotate and DoReplaceScan, any answer other than Yes cancels here.
                    if (MessageBoxResult.Yes != result)
                    {
                        LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }
                }

                bIsSaveButtonEnable = true;
                string ProfileName = string.Empty;

                int currentPageIndex = -1;
                ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView configview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)configview.DataContext;
                    currentPageIndex = configMetaDataSettingViewModel.m_iCurrentPageIndex;
                    ProfileName = configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName;
                    ConfigImage SelImageConfig = configMetaDataSettingViewModel.m_Field.FieldImage;
                }
                else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView configSeparationView = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)configSeparationView.DataContext;
                    currentPageIndex = configSeparationSettingViewModel.m_iCurrentPageIndex;
                    ProfileName = configSeparationSettingViewModel.m_UsingdocumentProfileInfo.m_strDocumentTypeXmlName;
                    if (m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                    {
                        if (configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_bUseBarcodeSep)
                        {
                            ConfigImage SelImageConfig = configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage;
                        }
                        else
                        {
                            ConfigImage SelImageConfig = configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage;
                        }
                    }
                    else if (m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.BATCH_SEPARATOR)
                    {
                        if (configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_bUseBarcodeSep)
                        {
                            ConfigImage SelImageConfig = configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage;
                        }
                        else
                        {
                            ConfigImage SelImageConfig = configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage;
                        }
                    }
                }
                LoggerPSC.Default.Info(string.Format("ConfigScanRectSettingViewModel.cs P0E001 {0} ScanRectDelete", ProfileName));
                ClearConfigDetectRang();

                GlobalVariablesModel.m_EditMode = TELDANEX.AlnoRix.Capture.Util.Const.EDITDELETE_MODE.DELETE;
                // When only one page is left, the page is released, the displayed total is set to
                // 0, the viewer is emptied and hidden, the image is disposed, the profile's config
                // job is deleted and the current index becomes -1, before the initial button state
                // is applied.
                if (pagecount == 1)
                {
                    // Clear Config Image
                    WorkSpaceInstance.Instance.ReleasePage(false, false);
                    ConfigImage configImage = new ConfigImage();
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = 0;
                    SetMultiImageSource(iIndexInScanJob: -1);
                    this.MImageVisibility = Visibility.Hidden;
                    this.MainImageVisibility = Visibility.Hidden;
                    ViewImageInstance.DisposeImage();

                    // Clear ProfileName
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.DeleteProfileConfigJob(ProfileName);

                    ResetVMCurrentPageIndex(-1);
                    SetButtonStatusInitial();
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                List<int> pageIndex = new List<int>();

                PageInfo retPageInfo = null;
                retPageInfo = ScanChannel.GetPageInfo(currentPageIndex);
                // A page that the channel cannot find is not deleted; the toolbar is still
                // unlocked below.
                if (retPageInfo != null)
                {
                    pageIndex.Add(currentPageIndex);
                    ScanChannel.DeletePage(pageIndex.ToArray());
                    // When the deleted page was the last one displayed, the current index moves
                    // back one: with a total of 3 and index 2, the index becomes 1 and the total
                    // 2. Index 0 of 3 stays 0, and index 0 is reloaded.
                    if (currentPageIndex + 1 == GlobalVariablesModel.m_iDisplaySharpTotalCount)
                    {
                        currentPageIndex--;

                        ResetVMCurrentPageIndex(currentPageIndex);
                    }
                    GlobalVariablesModel.m_iDisplaySharpTotalCount--;
                    SetMultiImageSource(currentPageIndex, currentPageIndex);
                }

                ResetButtonStatus();
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to DeletePage.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion Private DeletePage Method

        #region Private ZoomOnRectangleMethod

        /// <summary>
        /// ChangeZoomOnRectangleRange
        /// </summary>
        /// <param name="bSetSize">bSetSize false.not show image change true show image change</param>
        public void ChangeZoomOnRectangleRange(bool bSetSize)
        {
            // Same as the overload below, with the zoom point at the origin.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                ChangeZoomOnRectangleRange(new Point(0, 0), bSetSize);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ChangeZoomOnRectangleRange.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ChangeZoomOnRectangleRange
        /// </summary>
        /// <param name="zoomPoint">zoomPoint</param>
        /// <param name="bSetSize">bSetSize false.not show image change true show image change</param>
        public void ChangeZoomOnRectangleRange(Point zoomPoint, bool bSetSize)
        {
            // Zooms the viewer so the drawn rectangle fills the grid, or redraws at the current
            // scale. It returns when no image is loaded.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (view == null || view.ImageViewer == null ||
                    view.ImageViewer.VM == null ||
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel() == null ||
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1 == null ||
                    (view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.UriSource == null &&
                    view.ImageViewer.VM.GetCurrentMultiImageControlViewModel().Source1.StreamSource == null) ||
                    ViewImageInstance.getImage() == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                double width = ViewImageInstance.getImage().Width;
                double height = ViewImageInstance.getImage().Height;

                double rate = 1;

                double ratio = width / height;

                // Set Size
                if (bSetSize)
                {
                    double calculatedHeight = 0;
                    double calculatedWidth = 0;

                    // Set WideRange
                    if (zoomOnRectangleWidth >= zoomOnRectangleHeight)
                    {
                        // A rectangle at least as wide as it is high fits to the grid width; a
                        // taller one fits to the grid height.
                        rate = calculateRateMagnify(zoomScale, true);

                        calculatedHeight = height * this.zoomScale * rate;

                        calculatedWidth = calculatedHeight * ratio;
                    }
                    else
                    {
                        rate = calculateRateMagnify(zoomScale, false);

                        calculatedWidth = width * this.zoomScale * rate;

                        calculatedHeight = calculatedWidth / ratio;
                    }
                    zoomScale = calculatedWidth / width;
                    if (this.zoomScale >= 4)
                    {
                        this.zoomScale = 4;
                    }
                    else if (this.zoomScale <= 0.25)
                    {
                        this.zoomScale = 0.25;
                    }

                    ViewerSizeChange(calculatedWidth, calculatedHeight);
                    coodinatePointX = rate * zoomPoint.X;
                    coodinatePointY = rate * zoomPoint.Y;

                    view.scrollViewer1.ScrollToHorizontalOffset(coodinatePointX);
                    view.scrollViewer1.ScrollToVerticalOffset(coodinatePointY);
                }
                else
                {
                    // With bSetSize false the size is rebuilt from width times zoomScale and the
                    // view scrolls back to the offsets saved by the last sizing call.
                    double calculatedHeightNotSet = 0;
                    double calculatedWidthNotSet = 0;

                    calculatedWidthNotSet = (width) * this.zoomScale;

                    calculatedHeightNotSet = calculatedWidthNotSet / ratio;

                    ViewerSizeChange(calculatedWidthNotSet, calculatedHeightNotSet);

                    view.scrollViewer1.ScrollToHorizontalOffset(coodinatePointX);
                    view.scrollViewer1.ScrollToVerticalOffset(coodinatePointY);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ChangeZoomOnRectangleRange.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// calculateRateMagnify
        /// </summary>
        /// <param name="tempZoomScale">tempZoomScale</param>
        /// <param name="WidthFlag">WidthFlag</param>
        private double calculateRateMagnify(double tempZoomScale, bool WidthFlag)
        {
            // Works out how much to enlarge so the drawn rectangle spans the grid. It divides the
            // grid's width or height by the rectangle's, then lowers the rate so that scale times
            // rate does not pass 4: at scale 2 a rate of 3 would give 6, so the rate becomes 2. A
            // rectangle side of 0 gives an infinite double, which the cap turns into 4 divided by
            // the scale.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            double rate = 1;
            try
            {
                if (WidthFlag)
                {
                    rate = view.Gridlayout_Main.ActualWidth / zoomOnRectangleWidth;
                }
                else
                {
                    rate = view.Gridlayout_Main.ActualHeight / zoomOnRectangleHeight;
                }
                if (tempZoomScale * rate > 4)
                {
                    rate = 4 / tempZoomScale;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to calculateRateMagnify.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return rate;
        }

        #endregion Private ZoomOnRectangleMethod

        /// <summary>
        /// SetScanVisibility
        /// </summary>
        private void SetScanVisibility()
        {
            // Hides both scan icons, then shows the one that matches the global scan mode.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Scan
                this.AddScanModeVisibility = false;
                this.ReplaceScanModeVisibility = false;
                if (GlobalVariablesModel.m_ScanMode == TELDANEX.AlnoRix.Capture.Util.Const.SCAN_MODE.ADDSCAN)
                {
                    this.AddScanModeVisibility = true;
                }
                else if (GlobalVariablesModel.m_ScanMode == TELDANEX.AlnoRix.Capture.Util.Const.SCAN_MODE.REPLACESCAN)
                {
                    this.ReplaceScanModeVisibility = true;
                }

            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SetScanVisibility.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// GetExistsImageName
        /// </summary>
        /// <returns></returns>
        private string GetExistsImageName()
        {
            // Returns the file name, without its folder, of the current page's temporary file as
            // reported by the channel. It is empty when the page info is null or the parent is
            // neither screen, and it is the key compared with the page file names stored in field
            // and separator images.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            string filename = string.Empty;
            ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
            if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView metaview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)metaview.DataContext;
                PageInfo pageInfo = ScanChannel.GetPageInfo(configMetaDataSettingViewModel.m_iCurrentPageIndex);
                if (pageInfo != null)
                {
                    filename = Path.GetFileName(pageInfo.TempFilePath);
                }
            }
            else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView separationview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)separationview.DataContext;
                PageInfo pageInfo = ScanChannel.GetPageInfo(configSeparationSettingViewModel.m_iCurrentPageIndex);
                if (pageInfo != null)
                {
                    filename = Path.GetFileName(pageInfo.TempFilePath);
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return filename;
        }

        /// <summary>
        /// ClearConfigDetectRang
        /// </summary>
        private void ClearConfigDetectRang()
        {
            // Clears every detect range bound to the current page and detaches those images. Each
            // field whose image names this page gets its barcode, JSON, OCR and manual entry
            // ranges cleared and a new empty ConfigImage; each of the four separator images that
            // names this page gets its range cleared and is replaced the same way. Nothing happens
            // with no pages or no file name.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                string filename = GetExistsImageName();
                if (ScanChannel.GetPageCount() <= 0 || string.IsNullOrEmpty(filename))
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView metaview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)metaview.DataContext;
                    foreach (TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field field in configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.FieldSettingsList)
                    {
                        if (field.FieldImage.m_strPageFileName.Equals(filename))
                        {
                            ClearDetectRang(field.BarcodeSetting.BarcodeSepRange);
                            ClearDetectRang(field.JSONParsingSetting.BarcodeSepRange);
                            ClearDetectRang(field.OcrSetting.OcrSepRange);
                            ClearDetectRang(field.ManualEntryDetectRange);
                            field.FieldImage = new ConfigImage();
                        }
                    }

                    if (configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange);
                        configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage = new ConfigImage();
                    }
                    if (configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange);
                        configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage = new ConfigImage();
                    }
                    if (configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange);
                        configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage = new ConfigImage();
                    }
                    if (configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange);
                        configMetaDataSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage = new ConfigImage();
                    }
                    // Pushes the current field image's test string to the view after clearing.
                    if (view != null)
                    {
                        view.SetcanFieldViewModelTestShowString(configMetaDataSettingViewModel.m_Field.FieldImage.m_strTestShowString);
                    }
                }
                else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView separationview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)separationview.DataContext;
                    foreach (TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.Field field in configSeparationSettingViewModel.m_UsingdocumentProfileInfo.FieldSettingsList)
                    {
                        if (field.FieldImage.m_strPageFileName.Equals(filename))
                        {
                            ClearDetectRang(field.BarcodeSetting.BarcodeSepRange);
                            ClearDetectRang(field.JSONParsingSetting.BarcodeSepRange);
                            ClearDetectRang(field.OcrSetting.OcrSepRange);
                            ClearDetectRang(field.ManualEntryDetectRange);
                            field.FieldImage = new ConfigImage();
                        }
                    }

                    if (configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange);
                        configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage = new ConfigImage();
                    }
                    if (configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange);
                        configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage = new ConfigImage();
                    }
                    if (configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange);
                        configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage = new ConfigImage();
                    }
                    if (configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strPageFileName.Equals(filename))
                    {
                        ClearDetectRang(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange);
                        configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage = new ConfigImage();
                    }
                    // On the separation screen the test string shown comes from the separator and
                    // zone type this panel serves: document or batch, and OCR or barcode image.
                    if (m_SepraratorType == DocumentTypeBean.SEPARATOR_TYPE.DOC_SEPARATOR)
                    {
                        if (m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                        {
                            if (view != null)
                            {
                                view.SetcanFieldViewModelTestShowString(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strTestShowString);
                            }
                        }
                        else if (m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                        {
                            if (view != null)
                            {
                                view.SetcanFieldViewModelTestShowString(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.DocSeparator.SeparationImage.m_strTestShowString);
                            }
                        }
                    }
                    else
                    {
                        if (m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.ZONEOCR)
                        {
                            if (view != null)
                            {
                                view.SetcanFieldViewModelTestShowString(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strTestShowString);
                            }
                        }
                        else if (m_ZoneType == DocumentTypeBean.SEPARATION_TYPE.BARCODE)
                        {
                            if (view != null)
                            {
                                view.SetcanFieldViewModelTestShowString(configSeparationSettingViewModel.m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage.m_strTestShowString);
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ExistsImageField
        /// </summary>
        /// <returns></returns>
        private bool ExistsImageField()
        {
            // True only when pages exist, the current page has a file name and IsDetectRange finds
            // a set range bound to it; any exception gives false. Rotate, DoReplaceScan and Delete
            // use it to decide whether to ask before changing the page.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool isExistsImage = false;
            try
            {
                string filename = GetExistsImageName();
                if (ScanChannel.GetPageCount() <= 0 || string.IsNullOrEmpty(filename))
                {
                    LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return false;
                }

                ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
                if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView metaview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)metaview.DataContext;
                    if (IsDetectRange(configMetaDataSettingViewModel.m_UsingdocumentProfileInfo))
                    {
                        LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return true;
                    }
                }
                else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
                {
                    TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView separationview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)separationview.DataContext;
                    if (IsDetectRange(configSeparationSettingViewModel.m_UsingdocumentProfileInfo))
                    {
                        LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                isExistsImage = false;
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return isExistsImage;
        }

        /// <summary>
        /// IsDetectRange
        /// </summary>
        /// <param name="m_UsingdocumentProfileInfo">Document Profile</param>
        /// <returns></returns>
        private bool IsDetectRange(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean m_UsingdocumentProfileInfo)
        {
            // Checks, in order, each field whose image names the current page (any of its four
            // ranges set), then the four separator images, each against its own range. It returns
            // true at the first match and false when none is found.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Looks up the file name again through the channel, not using the name the caller
            // already fetched.
            string filename = GetExistsImageName();
            for (int i = 0; i < m_UsingdocumentProfileInfo.FieldSettingsList.Count; i++)
            {
                if (m_UsingdocumentProfileInfo.FieldSettingsList[i].FieldImage.m_strPageFileName.Equals(filename))
                {
                    if (IsDetectRangeSetArea(m_UsingdocumentProfileInfo.FieldSettingsList[i].BarcodeSetting.BarcodeSepRange) ||
                        IsDetectRangeSetArea(m_UsingdocumentProfileInfo.FieldSettingsList[i].JSONParsingSetting.BarcodeSepRange) ||
                        IsDetectRangeSetArea(m_UsingdocumentProfileInfo.FieldSettingsList[i].OcrSetting.OcrSepRange) ||
                        IsDetectRangeSetArea(m_UsingdocumentProfileInfo.FieldSettingsList[i].ManualEntryDetectRange))
                    {
                        LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return true;
                    }
                }
            }
            if (m_UsingdocumentProfileInfo.DocSeparator.SeparationImage.m_strPageFileName.Equals(filename) &&
                IsDetectRangeSetArea(m_UsingdocumentProfileInfo.DocSeparator.m_BarcodeSep.BarcodeSepRange))
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return true;
            }
            if (m_UsingdocumentProfileInfo.DocSeparator.SeparationOcrImage.m_strPageFileName.Equals(filename) &&
                IsDetectRangeSetArea(m_UsingdocumentProfileInfo.DocSeparator.m_OcrSep.OcrSepRange))
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return true;
            }
            if (m_UsingdocumentProfileInfo.BatchSeparator.SeparationImage.m_strPageFileName.Equals(filename) &&
                IsDetectRangeSetArea(m_UsingdocumentProfileInfo.BatchSeparator.m_BarcodeSep.BarcodeSepRange))
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return true;
            }
            if (m_UsingdocumentProfileInfo.BatchSeparator.SeparationOcrImage.m_strPageFileName.Equals(filename) &&
                IsDetectRangeSetArea(m_UsingdocumentProfileInfo.BatchSeparator.m_OcrSep.OcrSepRange))
            {
                LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                return true;
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return false;
        }

        /// <summary>
        /// IsDetectRangeSetArea
        /// </summary>
        /// <param name="detectRange">DetectRange</param>
        /// <returns></returns>
        private bool IsDetectRangeSetArea(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange detectRange)
        {
            // Uses DetectRangeHelper's test for whether a range has an area set.
            return DetectRangeHelper.IsDetectRangeSetArea(detectRange);
        }

        /// <summary>
        /// ClearDetectRang
        /// </summary>
        /// <param name="detectRange">DetectRange</param>
        private void ClearDetectRang(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DetectRange detectRange)
        {
            // Only ranges with an area set are cleared.
            if (DetectRangeHelper.IsDetectRangeSetArea(detectRange))
            {
                DetectRangeHelper.ClearDetectRange(detectRange);
            }
        }

        /// <summary>
        /// ResetVMCurrentPageIndex
        /// </summary>
        /// <param name="iIndex"></param>
        private void ResetVMCurrentPageIndex(int iIndex)
        {
            // Writes the index into the active parent screen's m_iCurrentPageIndex. The parent
            // lookups here have no null checks, so the view must be attached to a parent screen
            // when this is called.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
            if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView metaview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)metaview.DataContext;
                configMetaDataSettingViewModel.m_iCurrentPageIndex = iIndex;
            }
            else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView separationview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)separationview.DataContext;
                configSeparationSettingViewModel.m_iCurrentPageIndex = iIndex;
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// GetVMCurrentPageIndex
        /// </summary>
        /// <returns></returns>
        public int GetVMCurrentPageIndex()
        {
            // Reads the active parent screen's current page index, or returns -1 when no parent
            // view or view model is found.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            int index = -1;
            ObservableCollection<WorkspaceViewModel> viewModels = WorkSpaceInstance.Instance.getInstance();
            if (viewModels[0].GetType().ToString().Contains("ConfigMetaDataSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView metaview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigMetaDataSettingView>(view);
                if (metaview != null)
                {
                    ConfigMetaDataSettingViewModel configMetaDataSettingViewModel = (ConfigMetaDataSettingViewModel)metaview.DataContext;
                    if (configMetaDataSettingViewModel != null)
                    {
                        index = configMetaDataSettingViewModel.m_iCurrentPageIndex;
                    }
                }
            }
            else if (viewModels[0].GetType().ToString().Contains("ConfigSeparationSettingViewModel"))
            {
                TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView separationview = Utilities.SearchParentItem<TELDANEX.AlnoRix.Capture.View.ConfigSeparationSettingView>(view);
                if (separationview != null)
                {
                    ConfigSeparationSettingViewModel configSeparationSettingViewModel = (ConfigSeparationSettingViewModel)separationview.DataContext;
                    if (configSeparationSettingViewModel != null)
                    {
                        index = configSeparationSettingViewModel.m_iCurrentPageIndex;
                    }
                }
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return index;
        }

        /// <summary>
        /// UpdateMenuItem
        /// </summary>
        public void UpdateMenuItem()
        {
            // Raises change notifications for fifteen properties without changing them, so
            // bindings read their values again; CanNext and CanPrevious are recomputed from the
            // viewer on each read.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                this.OnPropertyChanged("IsDeleteEnabled");
                this.OnPropertyChanged("IsRotate90Enabled");
                this.OnPropertyChanged("IsRotateNegative90Enabled");
                this.OnPropertyChanged("IsRotate180Enabled");
                this.OnPropertyChanged("IsPlusEnabled");
                this.OnPropertyChanged("IsMinusEnabled");
                this.OnPropertyChanged("IsFitToWholeEnabled");
                this.OnPropertyChanged("IsFitToWidthEnabled");
                this.OnPropertyChanged("IsFitToScaleEnabled");
                this.OnPropertyChanged("IsMagnifierEnabled");
                this.OnPropertyChanged("IsAddScanEnabled");
                this.OnPropertyChanged("IsReplaceScanEnabled");
                this.OnPropertyChanged("IsDrawZoneEnabled");
                this.OnPropertyChanged("CanNext");
                this.OnPropertyChanged("CanPrevious");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateMenuItem.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// CheckBoxsChecked
        /// </summary>
        private void CheckBoxCheckStatus()
        {
            // Enables all eight flyout panel checkboxes when the view is attached.
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (view != null)
                {
                    view.checkBoxScanPanel.IsEnabled = true;
                    view.checkBoxReplaceScanPanel.IsEnabled = true;
                    view.checkBoxRotatePanel.IsEnabled = true;
                    view.checkBoxRotateNegative90Panel.IsEnabled = true;
                    view.checkBoxRotate180Panel.IsEnabled = true;
                    view.checkBoxFitToScalePanel.IsEnabled = true;
                    view.checkBoxFitToViewPanel.IsEnabled = true;
                    view.checkBoxFitToWholePanel.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckBoxCheckStatus.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ConfigScanRectSettingViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion Methods
    }
}
