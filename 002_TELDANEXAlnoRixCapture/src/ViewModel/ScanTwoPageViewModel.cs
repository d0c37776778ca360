using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Windows.Media;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.ComponentModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Drawing;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using log4net;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows.Interop;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Scan view model (two pages). This kind of view shows two pages side by side
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// These zoom-area values are plain public fields, not properties. Writing them raises no
        /// change notification, so bound controls will not refresh on their own when they change.
        /// </summary>
        public double zoomOnRectangleWidth;
        public double zoomOnRectangleHeight;
        public double coodinatePointX;
        public double coodinatePointY;

        /// <summary>
        /// These are the right-page versions of the zoom-area fields above. Keep the left and right
        /// sets updated together when both pages are zoomed.
        /// </summary>
        public double zoomOnRectangleWidthRight;
        public double zoomOnRectangleHeightRight;
        public double coodinatePointXRight;
        public double coodinatePointYRight;

        private int m_iCurrentScanCount = 0;

        private PageInfo pageInfoDisplayPageLeft;

        /// <summary>
        /// BackgroundWorker, use for scan job
        /// </summary>
        private BackgroundWorker Worker;

        /// <summary>
        /// handler of BackgroundWorker's DoWork method
        /// </summary>
        private DoWorkEventHandler doHandler = null;

        /// <summary>
        ///  handler of BackgroundWorker's ProgressChanged method 
        /// </summary>
        private ProgressChangedEventHandler chgHandler = null;

        /// <summary>
        /// handler of BackgroundWorker's RunWorkerCompleted method
        /// </summary>
        private RunWorkerCompletedEventHandler compHandler = null;

        #region ScanChannel
        /// <summary>
        /// ETScanChannel
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                // Each read of this property asks the shared connection helper for the main-view
                // process again, so no channel is cached here. Callers that use the channel
                // several times in a row should read it once into a local rather than going
                // through this getter on every call.
                ProcChannel Proc = CommunicationTool.Instance.GetProc(
                    CommonFunc.PROC_KEY.SCAN
                    , true, true, "", "");

                // The channel is taken from the process object fetched just above. Two reads of
                // ScanChannel may therefore return channels from different process objects if the
                // helper hands out a new one in between.
                return Proc.GetScanChannel(true);
            }
        }
        #endregion
        #region DocumentBeanChannel
        /// <summary>
        /// Document Type
        /// </summary>
        private IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                // This works the same way as ScanChannel. Each read goes through the helper with
                // the main-view key, and nothing is kept on this view model.
                ProcChannel Proc = CommunicationTool.Instance.GetProc(
                    CommonFunc.PROC_KEY.SCAN
                    , true, true, "", "");

                // Hold the returned channel in a local when it is used more than once, so a single
                // operation talks to one channel.
                return Proc.GetDocumentTypeBeanChannel(true);
            }
        }
        #endregion

        /// <summary>
        /// Rotate degree of the rotate operation
        /// </summary>        
        private DocumentTypeBean.ROTATE_DEGREES m_rotateDegree;

        /// <summary>
        /// Store insert image file path
        /// </summary>
        private string[] InsertFilePath;

        /// <summary>
        /// Indicate whether the displayed image is read from file
        /// </summary>
        private bool bImageFromFile = false;

        /// <summary>
        /// Get or set the current page index
        /// In fact it's the same thing with the next page index
        /// </summary>
        public static int m_iCurrentPageIndex { get; set; }

        /// <summary>
        /// Get or set the current page index inside scan job
        /// </summary>
        public static int m_iCurrentPageIndexInScanJob { get; set; }

        /// <summary>
        /// Get or set the next page index
        /// In fact it's the same thing with the current page index
        /// </summary>
        public static int m_iNextPageIndex { get; set; }

        /// <summary>
        /// Get or set the next page index inside scan job
        /// </summary>
        public static int m_iNextPageIndexInScanJob { get; set; }

        /// <summary>
        /// Indicate whether the ASC replace is enabled
        /// </summary>
        private bool m_bASCReplaceEnabled;

        /// <summary>
        /// Indicate whether the auto assistance scan function has been
        /// executed in current scan job
        /// </summary>
        private bool m_bHasCheckedAssistedScan;

        /// <summary>
        /// The reason why the scan is suspended
        /// </summary>
        private PROCESS_TYPE scanSuspendType;

        /// <summary>
        /// Move image index
        /// </summary>
        private int moveImageIndex;
        
        /// <summary>
        /// Moved image flg
        /// </summary>
        private bool isMovedImageDone;

        /// <summary>
        /// Scan view - main text visibility
        /// </summary>
        public bool _scanViewMainTextVisibility;

        /// <summary>
        /// Left status message
        /// </summary>
        private bool m_bLeftStatusMessage;

        /// <summary>
        /// text
        /// </summary>
        private string _scanViewMainText;

        /// <summary>
        /// Indicated whether the magnifier is checked
        /// </summary>
        private bool _isMagnifierChecked;

        /// <summary>
        /// Indicated whether the zoom on rectangle is checked
        /// </summary>
        private bool _isZoomOnRectangleChecked;

        /// <summary>
        /// Indicates the mode of display in the main view
        /// </summary>
        private System.Collections.Generic.List<DocumentTypeBean.PIXEL_TYPE_KIND> DisplaySharpColorList; 

        /// <summary>
        /// Indicates whether the DisplaySharp1 mode is visibility
        /// </summary>
        private bool _displaySharp1ModeVisibility;
        /// <summary>
        /// Indicates whether the DisplaySharp2 mode is visibility
        /// </summary>
        private bool _displaySharp2ModeVisibility;
        /// <summary>
        /// Indicates whether the DisplaySharp3 mode is visibility
        /// </summary>
        private bool _displaySharp3ModeVisibility;
        /// <summary>
        /// Indicates whether the menu InsertFile-mode is visibility
        /// </summary>
        private bool _insertFileModeVisibility;
        /// <summary>
        /// Indicates whether the PrintModeVisibility is visibility
        /// </summary>
        private bool _printModeVisibility;

        /// <summary>
        /// Indicates whether the _isSuspendBatch is visibility
        /// </summary>
        private bool _suspendBatchVisibility;
        /// <summary>
        /// Indicates reason code of batch suspend
        /// </summary>
        private int _suspendReason;
        /// <summary>
        /// Indicates DisplaySharp1View Height. If visibility is false then height = 0
        /// </summary>
        private int _displaySharp1ViewHeight;
        /// <summary>
        /// Indicates DisplaySharp2View Height. If visibility is false then height = 0
        /// </summary>
        private int _displaySharp2ViewHeight;
        /// <summary>
        /// Indicates DisplaySharp3View Height. If visibility is false then height = 0
        /// </summary>
        private int _displaySharp3ViewHeight;
        /// <summary>
        /// Indicates free comment of batch suspend
        /// </summary>
        private String _suspendComment;

        /// <summary>
        /// Page number
        /// </summary>
        private int pageNum;
        
        /// <summary>
        /// Command
        /// </summary>
        private RelayCommand _Command;

        /// <summary>
        /// Left check box are checked
        /// </summary>
        public Nullable<bool> isCheckedLeft
        {
            // This is nullable so the bound check box can show a third, indeterminate state
            // alongside checked and unchecked.
            get { return _checkedLeft; }
            set
            {
                // The setter assigns and notifies without comparing to the old value. Setting the
                // same value again still raises PropertyChanged, and any handler on this property
                // runs again.
                _checkedLeft = value;
                // The string passed here must match the property name exactly, including its
                // lower-case first letter. With a different string, bindings to isCheckedLeft
                // would not update.
                OnPropertyChanged("isCheckedLeft");
            }
        }
        /// <summary>
        /// Right check box are checked
        /// </summary>
        public Nullable<bool> isCheckedRight
        {
            get { return _checkedRight; }
            set
            {
                // This follows the same rule as the left box: the notification string must stay
                // identical to the property name.
                _checkedRight = value;
                OnPropertyChanged("isCheckedRight");
            }
        }
        /// <summary>
        /// Get or set ScanViewMainTextVisibility
        /// </summary>
        public bool ScanViewMainTextVisibility
        {
            get { return _scanViewMainTextVisibility; }
            set
            {
                // The backing field is public, so code that writes _scanViewMainTextVisibility
                // directly bypasses this setter. That way the view is never notified.
                _scanViewMainTextVisibility = value;
                OnPropertyChanged("ScanViewMainTextVisibility");
            }
        }
        /// <summary>
        /// Get or set ScanViewMainText
        /// </summary>
        public string ScanViewMainText
        {
            get { return _scanViewMainText; }
            set
            {
                // A null value is stored and passed to the binding unchanged, since no check is
                // made here.
                _scanViewMainText = value;
                OnPropertyChanged("ScanViewMainText");
            }
        }
        /// <summary>
        /// Get or set IsScanPanelChecked
        /// </summary>
        public Nullable<bool> IsScanPanelChecked
        {
            get { return _isScanPanelChecked; }
            set
            {
                // The panel-check properties below all share this pattern. Each stores a nullable
                // bool and notifies with its own exact property name. When renaming a property,
                // change its string too, or the matching button's checked state stops refreshing.
                _isScanPanelChecked = value;
                OnPropertyChanged("IsScanPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsAssistedAddScanPanelChecked
        /// </summary>
        public Nullable<bool> IsAssistedAddScanPanelChecked
        {
            get { return _isAssistedAddScanPanelChecked; }
            set
            {
                _isAssistedAddScanPanelChecked = value;
                OnPropertyChanged("IsAssistedAddScanPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsReplaceScanPanelChecked
        /// </summary>
        public Nullable<bool> IsReplaceScanPanelChecked
        {
            get { return _isReplaceScanPanelChecked; }
            set
            {
                _isReplaceScanPanelChecked = value;
                OnPropertyChanged("IsReplaceScanPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsAssistedReplaceScanPanelChecked
        /// </summary>
        public Nullable<bool> IsAssistedReplaceScanPanelChecked
        {
            get { return _isAssistedReplaceScanPanelChecked; }
            set
            {
                _isAssistedReplaceScanPanelChecked = value;
                OnPropertyChanged("IsAssistedReplaceScanPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsAfterScanCorrectionPanelChecked
        /// </summary>
        public Nullable<bool> IsAfterScanCorrectionPanelChecked
        {
            get { return _isAfterScanCorrectionPanelChecked; }
            set
            {
                _isAfterScanCorrectionPanelChecked = value;
                OnPropertyChanged("IsAfterScanCorrectionPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsRotatePanelChecked
        /// </summary>
        public Nullable<bool> IsRotatePanelChecked
        {
            get { return _isRotatePanelChecked; }
            set
            {
                _isRotatePanelChecked = value;
                OnPropertyChanged("IsRotatePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsRotateNegative90PanelChecked
        /// </summary>
        public Nullable<bool> IsRotateNegative90PanelChecked
        {
            get { return _isRotateNegative90PanelChecked; }
            set
            {
                _isRotateNegative90PanelChecked = value;
                OnPropertyChanged("IsRotateNegative90PanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsRotate180PanelChecked
        /// </summary>
        public Nullable<bool> IsRotate180PanelChecked
        {
            get { return _isRotate180PanelChecked; }
            set
            {
                _isRotate180PanelChecked = value;
                OnPropertyChanged("IsRotate180PanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsEditPanelChecked
        /// </summary>
        public Nullable<bool> IsEditPanelChecked
        {
            get { return _isEditPanelChecked; }
            set
            {
                _isEditPanelChecked = value;
                OnPropertyChanged("IsEditPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsCutPanelChecked
        /// </summary>
        public Nullable<bool> IsCutPanelChecked
        {
            get { return _isCutPanelChecked; }
            set
            {
                _isCutPanelChecked = value;
                OnPropertyChanged("IsCutPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsCopyPanelChecked
        /// </summary>
        public Nullable<bool> IsCopyPanelChecked
        {
            get { return _isCopyPanelChecked; }
            set
            {
                _isCopyPanelChecked = value;
                OnPropertyChanged("IsCopyPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsPastePanelChecked
        /// </summary>
        public Nullable<bool> IsPastePanelChecked
        {
            get { return _isPastePanelChecked; }
            set
            {
                _isPastePanelChecked = value;
                OnPropertyChanged("IsPastePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsSplitDocPanelChecked
        /// </summary>
        public Nullable<bool> IsSplitDocPanelChecked
        {
            get { return _isSplitDocPanelChecked; }
            set
            {
                _isSplitDocPanelChecked = value;
                OnPropertyChanged("IsSplitDocPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsMergeDocPanelChecked
        /// </summary>
        public Nullable<bool> IsMergeDocPanelChecked
        {
            get { return _isMergeDocPanelChecked; }
            set
            {
                _isMergeDocPanelChecked = value;
                OnPropertyChanged("IsMergeDocPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsMagnifierChecked
        /// </summary>
        public bool IsMagnifierChecked
        {
            get { return _isMagnifierChecked; }
            set
            {
                // The magnifier and zoom-on-rectangle flags are plain bools, not nullable like the
                // panel checks. Their toggles can only be on or off.
                _isMagnifierChecked = value;
                OnPropertyChanged("IsMagnifierChecked");
            }
        }
        /// <summary>
        /// Get or set IsZoomOnRectangleChecked
        /// </summary>
        public bool IsZoomOnRectangleChecked
        {
            get { return _isZoomOnRectangleChecked; }
            set
            {
                // Nothing here clears IsMagnifierChecked when this is turned on. If the two tools
                // must be exclusive, the caller has to set both flags.
                _isZoomOnRectangleChecked = value;
                OnPropertyChanged("IsZoomOnRectangleChecked");
            }
        }
        /// <summary>
        /// Get or set IsMarkPanelChecked
        /// </summary>
        public Nullable<bool> IsMarkPanelChecked
        {
            get { return _isMarkPanelChecked; }
            set
            {
                _isMarkPanelChecked = value;
                OnPropertyChanged("IsMarkPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsUnmarkPanelChecked
        /// </summary>
        public Nullable<bool> IsUnmarkPanelChecked
        {
            get { return _isUnmarkPanelChecked; }
            set
            {
                _isUnmarkPanelChecked = value;
                OnPropertyChanged("IsUnmarkPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsUndoRedoPanelChecked
        /// </summary>
        public Nullable<bool> IsUndoRedoPanelChecked
        {
            get { return _isUndoRedoPanelChecked; }
            set
            {
                _isUndoRedoPanelChecked = value;
                OnPropertyChanged("IsUndoRedoPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsRedoPanelChecked
        /// </summary>
        public Nullable<bool> IsRedoPanelChecked
        {
            get { return _isRedoPanelChecked; }
            set
            {
                _isRedoPanelChecked = value;
                OnPropertyChanged("IsRedoPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsBrowsePanelChecked
        /// </summary>
        public Nullable<bool> IsBrowsePanelChecked
        {
            get { return _isBrowsePanelChecked; }
            set
            {
                _isBrowsePanelChecked = value;
                OnPropertyChanged("IsBrowsePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsThumbnailPanelChecked
        /// </summary>
        public Nullable<bool> IsThumbnailPanelChecked
        {
            get { return _isThumbnailPanelChecked; }
            set
            {
                _isThumbnailPanelChecked = value;
                OnPropertyChanged("IsThumbnailPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsFullPagePanelChecked
        /// </summary>
        public Nullable<bool> IsFullPagePanelChecked
        {
            get { return _isFullPagePanelChecked; }
            set
            {
                _isFullPagePanelChecked = value;
                OnPropertyChanged("IsFullPagePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsTwoPagePanelChecked
        /// </summary>
        public Nullable<bool> IsTwoPagePanelChecked
        {
            get { return _isTwoPagePanelChecked; }
            set
            {
                _isTwoPagePanelChecked = value;
                OnPropertyChanged("IsTwoPagePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsFitToScalePanelChecked
        /// </summary>
        public Nullable<bool> IsFitToScalePanelChecked
        {
            get { return _isFitToScalePanelChecked; }
            set
            {
                _isFitToScalePanelChecked = value;
                OnPropertyChanged("IsFitToScalePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsFitToWidthPanelChecked
        /// </summary>
        public Nullable<bool> IsFitToWidthPanelChecked
        {
            get { return _isFitToWidthPanelChecked; }
            set
            {
                _isFitToWidthPanelChecked = value;
                OnPropertyChanged("IsFitToWidthPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsFitToWholePanelChecked
        /// </summary>
        public Nullable<bool> IsFitToWholePanelChecked
        {
            get { return _isFitToWholePanelChecked; }
            set
            {
                _isFitToWholePanelChecked = value;
                OnPropertyChanged("IsFitToWholePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsFilterOffPanelChecked
        /// </summary>
        public Nullable<bool> IsFilterOffPanelChecked
        {
            get { return _isFilterOffPanelChecked; }
            set
            {
                _isFilterOffPanelChecked = value;
                OnPropertyChanged("IsFilterOffPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsMultifeedPanelChecked
        /// </summary>
        public Nullable<bool> IsMultifeedPanelChecked
        {
            get { return _isMultifeedPanelChecked; }
            set
            {
                _isMultifeedPanelChecked = value;
                OnPropertyChanged("IsMultifeedPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsAIQCPanelChecked
        /// </summary>
        public Nullable<bool> IsAIQCPanelChecked
        {
            get { return _isAIQCPanelChecked; }
            set
            {
                _isAIQCPanelChecked = value;
                OnPropertyChanged("IsAIQCPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsBlankPagePanelChecked
        /// </summary>
        public Nullable<bool> IsBlankPagePanelChecked
        {
            get { return _isBlankPagePanelChecked; }
            set
            {
                _isBlankPagePanelChecked = value;
                OnPropertyChanged("IsBlankPagePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsMarkViewPanelChecked
        /// </summary>
        public Nullable<bool> IsMarkViewPanelChecked
        {
            get { return _isMarkViewPanelChecked; }
            set
            {
                _isMarkViewPanelChecked = value;
                OnPropertyChanged("IsMarkViewPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsUnindexedPanelChecked
        /// </summary>
        public Nullable<bool> IsUnindexedPanelChecked
        {
            get { return _isUnindexedPanelChecked; }
            set
            {
                _isUnindexedPanelChecked = value;
                OnPropertyChanged("IsUnindexedPanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsDisplaySharp1PanelChecked
        /// </summary>
        public Nullable<bool> IsDisplaySharp1PanelChecked
        {
            get { return _isDisplaySharp1PanelChecked; }
            set
            {
                // Each of the three DisplaySharp check flags is independent. Ticking one does not
                // untick the others here.
                _isDisplaySharp1PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp1PanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsDisplaySharp2PanelChecked
        /// </summary>
        public Nullable<bool> IsDisplaySharp2PanelChecked
        {
            get { return _isDisplaySharp2PanelChecked; }
            set
            {
                _isDisplaySharp2PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp2PanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsDisplaySharp3PanelChecked
        /// </summary>
        public Nullable<bool> IsDisplaySharp3PanelChecked
        {
            get { return _isDisplaySharp3PanelChecked; }
            set
            {
                _isDisplaySharp3PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp3PanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsFilePanelChecked
        /// </summary>
        public Nullable<bool> IsFilePanelChecked
        {
            get { return _isFilePanelChecked; }
            set
            {
                _isFilePanelChecked = value;
                OnPropertyChanged("IsFilePanelChecked");
            }
        }
        /// <summary>
        /// Get or set IsPrintPanelChecked
        /// </summary>
        public Nullable<bool> IsPrintPanelChecked
        {
            get { return _isPrintPanelChecked; }
            set
            {
                _isPrintPanelChecked = value;
                OnPropertyChanged("IsPrintPanelChecked");
            }
        }

        #region ScanTwoPageView
       /// <summary>
        /// Get or set the ScanTwoPageView which is the corresponding view of the view model.
        /// If the ScanTwoPageView is disposed , return null.
        /// </summary>
        public ScanTwoPageView view
        {
            get
            {
                // The view is held only weakly, so the view model never keeps a closed view alive.
                // Check for null: it comes back when no view was set, when it was cleared, or when
                // the garbage collector has reclaimed it.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                    return null;

                // The "as" cast yields null if the target is not a ScanTwoPageView, so callers see
                // the same null as for a collected view.
                return _viewHolder.Target as ScanTwoPageView;
            }
            set
            {
                // Assigning null drops the weak reference entirely instead of wrapping null, so
                // the getter's null check covers both cases.
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }
        /// <summary>
        ///  a weak reference to the ScanTwoPageView
        /// </summary>
        private WeakReference _viewHolder;
        #endregion

        /// <summary>
        /// Indicates whether line wrap on or off 
        /// </summary>
        public bool TxtWrappingWrapOverFlow
        { 
            get { return txtWrappingWrapOverFlow; }
            set 
            {
                // This notifies under "TxtWrappingWrapOverFlow", so the binding path must use that
                // exact casing.
                txtWrappingWrapOverFlow = value;
                OnPropertyChanged("TxtWrappingWrapOverFlow");
            }
        }

        
        /// <summary>
        /// Indicates whether use to change theme then reload to grid.
        /// </summary>
        private bool styleChange = false;
        public bool IsStyleChange
        {
            // Per its comment, this flag tells the view to reload the grid after a theme change.
            // The view learns of it only through the notification raised in the setter.
            get { return styleChange; }
            set 
            {
                // The flag is not reset here once the reload has happened. It stays set until
                // someone assigns false.
                styleChange = value;
                OnPropertyChanged("IsStyleChange");
            }
        }
        
        /// <summary>
        /// Indicates whether the AddScanModeVisibility mode is visibility
        /// </summary>
        private bool _addScanModeVisibility;
        /// <summary>
        /// Indicates whether the AssitstedAddScanModeVisibility mode is visibility
        /// </summary>
        private bool _assistedAddScanModeVisibility;
        /// <summary>
        /// Indicates whether the ReplaceScanModeVisibility mode is visibility
        /// </summary>
        private bool _replaceScanModeVisibility;
        /// <summary>
        /// Indicates whether the AssitstedReplaceScanModeVisibility mode is visibility
        /// </summary>
        private bool _assistedReplaceScanModeVisibility;
        /// <summary>
        /// Indicates whether the AfterScanCorrectionModeVisibility mode is visibility
        /// </summary>
        private bool _afterScanCorrectionModeVisibility;
        /// <summary>
        /// Indicates whether the ScanASCFiledModeVisibility mode is visibility
        /// </summary>
        private bool _scanASCFiledModeVisibility;
        /// <summary>
        /// Indicates ScanASCModeViewHeight Height. If visibility is false then height = 0
        /// </summary>
        private int _scanASCModeViewHeight;
        /// <summary>
        /// Indicates whether the ReplaceScanVisibility is visibility
        /// </summary>
        private bool _replaceScanVisibility;
        /// <summary>
        /// Indicates whether the AssitstedReplaceScanVisibility Replace-scan is visibility
        /// </summary>
        private bool _assistedReplaceScanVisibility;
        /// <summary>
        /// Indicates whether the AfterScanCorrectionVisibility  Replace-scan is visibility
        /// </summary>
        private bool _afterScanCorrectionVisibility;
        /// <summary>
        /// Indicates whether the AddScanVisibility is visibility
        /// </summary>
        private bool _addScanVisibility;
         /// <summary>
        /// Indicates whether the AssistedScanVisibility is visibility
        /// </summary>
        private bool _assistedAddScanVisibility;
        /// <summary>
        /// Indicates whether the Rotate90ModeVisibility is visibility
        /// </summary>
        private bool _rotate90ModeVisibility;
        /// <summary>
        /// Indicates whether the RotateNegative90ModeVisibility is visibility
        /// </summary>
        private bool _rotateNegative90ModeVisibility;
        /// <summary>
        /// Indicates whether the Rotate180ModeVisibility is visibility
        /// </summary>
        private bool _rotate180ModeVisibility;
        /// <summary>
        /// Indicates whether the DeleteModeVisibility is visibility
        /// </summary>
        private bool _deleteModeVisibility;
        /// <summary>
        /// Indicates whether the CutModeVisibility is visibility
        /// </summary>
        private bool _cutModeVisibility;
        /// <summary>
        /// Indicates whether the CopyModeVisibility is visibility
        /// </summary>
        private bool _copyModeVisibility;
        /// <summary>
        /// Indicates whether the PasteModeVisibility is visibility
        /// </summary>
        private bool _pasteModeVisibility;
        /// <summary> 
        /// Indicates whether the SplitModeVisibility is visibility
        /// </summary> 
        private bool _splitDocModeVisibility;
        /// <summary> 
        /// Indicates whether the MergeModeVisibility is visibility
        /// </summary> 
        private bool _mergeDocModeVisibility;
        /// <summary>
        /// Indicates whether the MarkModeVisibility is visibility
        /// </summary>
        private bool _markModeVisibility;
        /// <summary>
        /// Indicates whether the UnmarkModeVisibility is visibility
        /// </summary>
        private bool _unmarkModeVisibility;
        /// <summary>
        /// Indicates whether the UndoModeVisibility is visibility
        /// </summary>
        private bool _undoModeVisibility;
        /// <summary>
        /// Indicates whether the RedoModeVisibility is visibility
        /// </summary>
        private bool _redoModeVisibility;
         /// <summary>
        /// Indicates whether the BrowsePanel is visibility
        /// </summary>
        private bool _browseModeVisibility;
         /// <summary>
        /// Indicates whether the ThumbnailPanel is visibility
        /// </summary>
        private bool _thubmnailModeVisibility;
        /// <summary>
        /// Indicates whether the FullPagePanel is visibility
        /// </summary>
        private bool _fullPageModeVisibility;
        /// <summary>
        /// Indicates whether the TwoPagePanel is visibility
        /// </summary>
        private bool _twoPageModeVisibility;
        /// <summary>
        /// Indicates whether the ZoomOnRectangle is visibility
        /// </summary>
        private bool _zoomOnRectangleVisibility;
        /// <summary>
        /// Indicates whether the FitToScalePanel is visibility
        /// </summary>
        private bool _fitToScaleModeVisibility;
        /// <summary>
        /// Indicates whether the FitToWidthPanel is visibility
        /// </summary>
        private bool _fitToWidthModeVisibility;
        /// <summary>
        /// Indicates whether the FitToWholePanel is visibility
        /// </summary>
        private bool _fitToWholeModeVisibility;
        /// <summary>
        /// Indicates whether the FilterOffPanel is visibility
        /// </summary>
        private bool _filterOffVisibility;
        /// <summary>
        /// Indicates whether the MultifeedPanel is visibility
        /// </summary>
        private bool _filterMultifeedVisibility;
        /// <summary>
        /// Indicates whether the FilterAIQCPanel is visibility
        /// </summary>
        private bool _filterAIQCVisibility;
        /// <summary>
        /// Indicates whether the BlankPagePanel is visibility
        /// </summary>
        private bool _filterBlankPageVisibility;
        /// <summary>
        /// Indicates whether the MarkViewPanel is visibility
        /// </summary>
        private bool _filterMarkViewVisibility;
        /// <summary>
        /// Indicates whether the UnindexedPanel is visibility
        /// </summary>
        private bool _filterUnindexedVisibility;

        /// <summary>
        /// Indicates whether the paste button is enabled
        /// </summary>
        private bool _isPasteEnabled;

        #region Border Color setting
        /// <summary>
        /// Indicates DisplaySharp1Color
        /// </summary>
        public string DisplaySharp1Color
        {
            get { return _displaySharp1Color; }
            set
            {
                // The color is kept as a string and passed straight to the binding. Any value the
                // bound converter cannot parse shows up there, not here.
                _displaySharp1Color = value;
                OnPropertyChanged("DisplaySharp1Color");
            }
        }
        /// <summary>
        /// Indicates DisplaySharp2Color
        /// </summary>
        public string DisplaySharp2Color
        {
            get { return _displaySharp2Color; }
            set
            {
                _displaySharp2Color = value;
                OnPropertyChanged("DisplaySharp2Color");
            }
        }
        /// <summary>
        /// Indicates DisplaySharp3Color
        /// </summary>
        public string DisplaySharp3Color
        {
            get { return _displaySharp3Color; }
            set
            {
                _displaySharp3Color = value;
                OnPropertyChanged("DisplaySharp3Color");
            }
        }
        #endregion Border Color setting
        #region visivility
        /// <summary>
        /// Get or set AddScanModeVisibility
        /// </summary>
        public bool AddScanModeVisibility
        {
            get { return _addScanModeVisibility; }
            set
            {
                // The visibility properties below are bools, not Visibility values. The view needs
                // a converter to turn each one into shown or collapsed.
                _addScanModeVisibility = value;
                OnPropertyChanged("AddScanModeVisibility");
            }
        }
        /// <summary>
        /// Get or set AssistedAddScanModeVisibility
        /// </summary>
        public bool AssistedAddScanModeVisibility
        {
            get { return _assistedAddScanModeVisibility; }
            set
            {
                _assistedAddScanModeVisibility = value;
                OnPropertyChanged("AssistedAddScanModeVisibility");
            }
        }
        /// <summary>
        /// Get or set ReplaceScanModeVisibility
        /// </summary>
        public bool ReplaceScanModeVisibility
        {
            get { return _replaceScanModeVisibility; }
            set
            {
                _replaceScanModeVisibility = value;
                OnPropertyChanged("ReplaceScanModeVisibility");
            }
        }
        /// <summary>
        /// Get or set AssistedReplaceScanModeVisibility
        /// </summary>
        public bool AssistedReplaceScanModeVisibility
        {
            get { return _assistedReplaceScanModeVisibility; }
            set
            {
                _assistedReplaceScanModeVisibility = value;
                OnPropertyChanged("AssistedReplaceScanModeVisibility");
            }
        }
        /// <summary>
        /// Get or set AfterScanCorrectionModeVisibility
        /// </summary>
        public bool AfterScanCorrectionModeVisibility
        {
            get { return _afterScanCorrectionModeVisibility; }
            set
            {
                _afterScanCorrectionModeVisibility = value;
                OnPropertyChanged("AfterScanCorrectionModeVisibility");
            }
        }
        /// <summary>
        /// Get or set ScanASCFiledModeVisibility
        /// </summary>
        public bool ASCFiledModeVisibility
        {
            // The property name differs from its backing field (_scanASCFiledModeVisibility). The
            // notification uses the property name, which is what bindings listen for, so keep it
            // that way when renaming either one.
            get { return _scanASCFiledModeVisibility; }
            set
            {
                _scanASCFiledModeVisibility = value;
                // This must stay "ASCFiledModeVisibility" and not the field name, or the bound
                // element will never change visibility.
                OnPropertyChanged("ASCFiledModeVisibility");
            }
        }
        /// <summary>
        /// Get or set ASCModeView height.
        /// </summary>
        public int ASCModeViewHeight
        {
            // According to the field's comment, this height is expected to be 0 while the ASC
            // section is hidden. This setter does not enforce that, so the caller must set the
            // height together with ASCFiledModeVisibility.
            get { return _scanASCModeViewHeight; }
            set
            {
                // Because it is an int, any fractional height gets truncated before it arrives
                // here.
                _scanASCModeViewHeight = value;
                OnPropertyChanged("ASCModeViewHeight");
            }
        }

        /// <summary>
        /// Get or set ReplaceScanVisibility
        /// </summary>
        public bool ReplaceScanVisibility
        {
            get { return _replaceScanVisibility; }
            set
            {
                _replaceScanVisibility = value;
                OnPropertyChanged("ReplaceScanVisibility");
            }
        }
        /// <summary>
        /// Get or set AssistedReplaceScanVisibility
        /// </summary>
        public bool AssistedReplaceScanVisibility
        {
            get { return _assistedReplaceScanVisibility; }
            set
            {
                _assistedReplaceScanVisibility = value;
                OnPropertyChanged("AssistedReplaceScanVisibility");
            }
        }
        /// <summary>
        /// Get or set AfterScanCorrectionVisibility
        /// </summary>
        public bool AfterScanCorrectionVisibility
        {
            get { return _afterScanCorrectionVisibility; }
            set
            {
                _afterScanCorrectionVisibility = value;
                OnPropertyChanged("AfterScanCorrectionVisibility");
            }
        }
        /// <summary>
        /// Get or set AddScanVisibility
        /// </summary>
        public bool AddScanVisibility
        {
            get { return _addScanVisibility; }
            set
            {
                _addScanVisibility = value;
                OnPropertyChanged("AddScanVisibility");
            }
        }
        /// <summary>
        /// Get or set AssistedAddScanVisibility
        /// </summary>
        public bool AssistedAddScanVisibility
        {
            get { return _assistedAddScanVisibility; }
            set
            {
                _assistedAddScanVisibility = value;
                OnPropertyChanged("AssistedAddScanVisibility");
            }
        }
        /// <summary>
        /// Get or set Rotate90Mode
        /// </summary>
        public bool Rotate90ModeVisibility
        {
            get { return _rotate90ModeVisibility; }
            set
            {
                _rotate90ModeVisibility = value;
                OnPropertyChanged("Rotate90ModeVisibility");
            }
        }
        /// <summary>
        /// Get or set RotateNegative90Mode
        /// </summary>
        public bool RotateNegative90ModeVisibility
        {
            get { return _rotateNegative90ModeVisibility; }
            set
            {
                _rotateNegative90ModeVisibility = value;
                OnPropertyChanged("RotateNegative90ModeVisibility");
            }
        }
        /// <summary>
        /// Get or set Rotate180Mode
        /// </summary>
        public bool Rotate180ModeVisibility
        {
            get { return _rotate180ModeVisibility; }
            set
            {
                _rotate180ModeVisibility = value;
                OnPropertyChanged("Rotate180ModeVisibility");
            }
        }
        /// <summary>
        /// Get or set DeleteMode
        /// </summary>
        public bool DeleteModeVisibility
        {
            get { return _deleteModeVisibility; }
            set
            {
                _deleteModeVisibility = value;
                OnPropertyChanged("DeleteModeVisibility");
            }
        }
        /// <summary>
        /// Get or set CutMode
        /// </summary>
        public bool CutModeVisibility
        {
            get { return _cutModeVisibility; }
            set
            {
                _cutModeVisibility = value;
                OnPropertyChanged("CutModeVisibility");
            }
        }
        /// <summary>
        /// Get or set CopyMode
        /// </summary>
        public bool CopyModeVisibility
        {
            get { return _copyModeVisibility; }
            set
            {
                _copyModeVisibility = value;
                OnPropertyChanged("CopyModeVisibility");
            }
        }
        /// <summary>
        /// Get or set PasteMode
        /// </summary>
        public bool PasteModeVisibility
        {
            get { return _pasteModeVisibility; }
            set
            {
                _pasteModeVisibility = value;
                OnPropertyChanged("PasteModeVisibility");
            }
        }
        /// <summary>
        /// Get or set SplitMode
        /// </summary>
        public bool SplitDocModeVisibility
        {
            get { return _splitDocModeVisibility; }
            set
            {
                _splitDocModeVisibility = value;
                OnPropertyChanged("SplitDocModeVisibility");
            }
        }
        /// <summary>
        /// Get or set MergeMode
        /// </summary>
        public bool MergeDocModeVisibility
        {
            get { return _mergeDocModeVisibility; }
            set
            {
                _mergeDocModeVisibility = value;
                OnPropertyChanged("MergeDocModeVisibility");
            }
        }
        /// <summary>
        /// Get or set MarkMode
        /// </summary>
        public bool MarkModeVisibility
        {
            get { return _markModeVisibility; }
            set
            {
                _markModeVisibility = value;
                OnPropertyChanged("MarkModeVisibility");
            }
        }
        /// <summary>
        /// Get or set UnmarkMode
        /// </summary>
        public bool UnmarkModeVisibility
        {
            get { return _unmarkModeVisibility; }
            set
            {
                _unmarkModeVisibility = value;
                OnPropertyChanged("UnmarkModeVisibility");
            }
        }
        /// <summary>
        /// Get or set UndoMode
        /// </summary>
        public bool UndoModeVisibility
        {
            get { return _undoModeVisibility; }
            set
            {
                _undoModeVisibility = value;
                OnPropertyChanged("UndoModeVisibility");
            }
        }
        /// <summary>
        /// Get or set RedoMode
        /// </summary>
        public bool RedoModeVisibility
        {
            get { return _redoModeVisibility; }
            set
            {
                _redoModeVisibility = value;
                OnPropertyChanged("RedoModeVisibility");
            }
        }
         /// <summary>
        /// Get or set BrowsePanel
        /// </summary>
        public bool BrowseModeVisibility
        {
            get { return _browseModeVisibility; }
            set
            {
                _browseModeVisibility = value;
                OnPropertyChanged("BrowseModeVisibility");
            }
        }
         /// <summary>
        /// Get or set Thumbnail
        /// </summary>
        public bool ThumbnailModeVisibility
        {
            // The backing field name is misspelled ("thubmnail"), but the notification uses the
            // correctly spelled property name. Keep the string matched to the property, not to the
            // field.
            get { return _thubmnailModeVisibility; }
            set
            {
                _thubmnailModeVisibility = value;
                OnPropertyChanged("ThumbnailModeVisibility");
            }
        }
         /// <summary>
        /// Get or set FullPagePanel
        /// </summary>
        public bool FullPageModeVisibility
        {
            get { return _fullPageModeVisibility; }
            set
            {
                _fullPageModeVisibility = value;
                OnPropertyChanged("FullPageModeVisibility");
            }
        }
         /// <summary>
        /// Get or set TwoPagePanel
        /// </summary>
        public bool TwoPageModeVisibility
        {
            get { return _twoPageModeVisibility; }
            set
            {
                _twoPageModeVisibility = value;
                OnPropertyChanged("TwoPageModeVisibility");
            }
        }
        /// <summary>
        /// Get or set ZoomOnRectangle
        /// </summary>
        public bool ZoomOnRectangleVisibility
        {
            get { return _zoomOnRectangleVisibility; }
            set
            {
                _zoomOnRectangleVisibility = value;
                OnPropertyChanged("ZoomOnRectangleVisibility");
            }
        }
         /// <summary>
        /// Get or set FitToScale
        /// </summary>
        public bool FitToScaleModeVisibility
        {
            get { return _fitToScaleModeVisibility; }
            set
            {
                _fitToScaleModeVisibility = value;
                OnPropertyChanged("FitToScaleModeVisibility");
            }
        }
        /// <summary>
        /// Get or set FitToWidth
        /// </summary>
        public bool FitToWidthModeVisibility
        {
            get { return _fitToWidthModeVisibility; }
            set
            {
                _fitToWidthModeVisibility = value;
                OnPropertyChanged("FitToWidthModeVisibility");
            }
        }
         /// <summary>
        /// Get or set FitToWhole
        /// </summary>
        public bool FitToWholeModeVisibility
        {
            get { return _fitToWholeModeVisibility; }
            set
            {
                _fitToWholeModeVisibility = value;
                OnPropertyChanged("FitToWholeModeVisibility");
            }
        }
        /// <summary>
        /// Get or set FiterOff
        /// </summary>
        public bool FilterOffVisibility
        {
            get { return _filterOffVisibility; }
            set
            {
                _filterOffVisibility = value;
                OnPropertyChanged("FilterOffVisibility");
            }
        }
        /// <summary>
        /// Get or set Multifeed
        /// </summary>
        public bool FilterMultifeedVisibility
        {
            get { return _filterMultifeedVisibility; }
            set
            {
                _filterMultifeedVisibility = value;
                OnPropertyChanged("FilterMultifeedVisibility");
            }
        }
        /// <summary>
        /// Get or set AIQC
        /// </summary>
        public bool FilterAIQCVisibility
        {
            get { return _filterAIQCVisibility; }
            set
            {
                _filterAIQCVisibility = value;
                OnPropertyChanged("FilterAIQCVisibility");
            }
        }
        /// <summary>
        /// Get or set BlankPage
        /// </summary>
        public bool FilterBlankPageVisibility
        {
            get { return _filterBlankPageVisibility; }
            set
            {
                _filterBlankPageVisibility = value;
                OnPropertyChanged("FilterBlankPageVisibility");
            }
        }
        /// <summary>
        /// Get or set MarkView
        /// </summary>
        public bool FilterMarkViewVisibility
        {
            get { return _filterMarkViewVisibility; }
            set
            {
                _filterMarkViewVisibility = value;
                OnPropertyChanged("FilterMarkViewVisibility");
            }
        }
        /// <summary>
        /// Get or set Unindexed 
        /// </summary>
        public bool FilterUnindexedVisibility
        {
            get { return _filterUnindexedVisibility; }
            set
            {
                _filterUnindexedVisibility = value;
                OnPropertyChanged("FilterUnindexedVisibility");
            }
        }
        /// <summary>
        /// Get or set DisplaySharp1Mode
        /// </summary>
        public bool DisplaySharp1ModeVisibility
        {
            // Going by the field comments, each DisplaySharpN visibility goes with a DisplaySharpN
            // view height that should be 0 when hidden. Nothing here links the two, so both need
            // setting.
            get { return _displaySharp1ModeVisibility; }
            set
            {
                _displaySharp1ModeVisibility = value;
                OnPropertyChanged("DisplaySharp1ModeVisibility");
            }
        }
        /// <summary>
        /// Get or set DisplaySharp2Mode
        /// </summary>
        public bool DisplaySharp2ModeVisibility
        {
            get { return _displaySharp2ModeVisibility; }
            set
            {
                _displaySharp2ModeVisibility = value;
                OnPropertyChanged("DisplaySharp2ModeVisibility");
            }
        }
        /// <summary>
        /// Get or set DisplaySharp3Mode
        /// </summary>
        public bool DisplaySharp3ModeVisibility
        {
            get { return _displaySharp3ModeVisibility; }
            set
            {
                _displaySharp3ModeVisibility = value;
                OnPropertyChanged("DisplaySharp3ModeVisibility");
            }
        }
        /// <summary>
        /// Get or set FilePanel
        /// </summary>
        public bool InsertFileModeVisibility
        {
            // Despite the summary, this property maps to _insertFileModeVisibility, which is the
            // insert-file menu entry. It is separate from IsFilePanelChecked, which only tracks
            // the checked state.
            get { return _insertFileModeVisibility; }
            set
            {
                _insertFileModeVisibility = value;
                OnPropertyChanged("InsertFileModeVisibility");
            }
        }
        /// <summary>
        /// Get or set PrintPanel
        /// </summary>
        public bool PrintModeVisibility
        {
            get { return _printModeVisibility; }
            set
            {
                _printModeVisibility = value;
                OnPropertyChanged("PrintModeVisibility");
            }
        }
        /// <summary>
        /// Get or set Suspend Batch
        /// </summary>
        public bool SuspendBatchVisibility
        {
            get { return _suspendBatchVisibility; }
            set
            {
                _suspendBatchVisibility = value;
                OnPropertyChanged("SuspendBatchVisibility");
            }
        }
        /// <summary>
        /// Get or set suspend reason
        /// </summary>
        public int SuspendReason
        {
            // The suspend reason is a raw int code with no range check. Whatever value is assigned
            // reaches the binding as it is.
            get { return _suspendReason; }
            set
            {
                _suspendReason = value;
                OnPropertyChanged("SuspendReason");
            }
        }        
        /// <summary>
        /// Get or set left border color of AIQC
        /// </summary>
        public string BorderColor1Aiqc
        {
            // The notification name starts with a capital B, matching the property. The backing
            // field is the lower-case borderColor1Aiqc.
            get { return borderColor1Aiqc; }
            set
            {
                borderColor1Aiqc = value;
                OnPropertyChanged("BorderColor1Aiqc");
            }
        }

        /// <summary>
        /// Get or set DelectMenuItem
        /// </summary>
        public String DeletemenuItem
        {
            // The menu caption and shortcut strings below are separate properties. Updating a
            // caption does not update its shortcut text, so set both when the menu changes.
            get { return _deletemenuItem; }
            set
            {
                _deletemenuItem = value;
                OnPropertyChanged("DeletemenuItem");
            }
        }
        /// <summary>
        /// Get DeletemenuItemShortcut
        /// </summary>
        public String DeletemenuItemShortcut
        {
            // The summary says "Get", but this has a public setter like the rest, and assigning it
            // notifies the bound menu item.
            get { return _deletemenuItemShortcut; }
            set
            {
                _deletemenuItemShortcut = value;
                OnPropertyChanged("DeletemenuItemShortcut");
            }
        }
        /// <summary>
        /// Get CutmenuItemShortcut
        /// </summary>
        public String CutmenuItemShortcut
        {
            get { return _cutmenuItemShortcut; }
            set
            {
                _cutmenuItemShortcut = value;
                OnPropertyChanged("CutmenuItemShortcut");
            }
        }
        /// <summary>
        /// Get CutmenuItem
        /// </summary>
        public String CutmenuItem
        {
            get { return _cutmenuItem; }
            set
            {
                _cutmenuItem = value;
                OnPropertyChanged("CutmenuItem");
            }
        }
        /// <summary>
        /// Get or set CopymenuItem
        /// </summary>
        public String CopymenuItem
        {
            get { return _copymenuItem; }
            set
            {
                _copymenuItem = value;
                OnPropertyChanged("CopymenuItem");
            }
        }
        /// <summary>
        /// Get CopymenuItemShortcut
        /// </summary>
        public String CopymenuItemShortcut
        {
            get { return _copymenuItemShortcut; }
            set
            {
                _copymenuItemShortcut = value;
                OnPropertyChanged("CopymenuItemShortcut");
            }
        }
        /// <summary>
        /// Get or set PastemenuItem
        /// </summary>
        public String PastemenuItem
        {
            get { return _pastemenuItem; }
            set
            {
                _pastemenuItem = value;
                OnPropertyChanged("PastemenuItem");
            }
        }
        /// <summary>
        /// Get PastemenuItemShortcut
        /// </summary>
        public String PastemenuItemShortcut
        {
            get { return _pastemenuItemShortcut; }
            set
            {
                _pastemenuItemShortcut = value;
                OnPropertyChanged("PastemenuItemShortcut");
            }
        }
        /// <summary>
        /// Get or set LiteralSmallermenuItem
        /// </summary>
        public String LiteralSmallermenuItem
        {
            get { return _literalSmallermenuItem; }
            set
            {
                _literalSmallermenuItem = value;
                OnPropertyChanged("LiteralSmallermenuItem");
            }
        }
        /// <summary>
        /// Get LiteralSmallermenuItemShortcut
        /// </summary>
        public String LiteralSmallermenuItemShortcut
        {
            get { return _literalSmallermenuItemShortcut; }
            set
            {
                _literalSmallermenuItemShortcut = value;
                OnPropertyChanged("LiteralSmallermenuItemShortcut");
            }
        }
        /// <summary>
        /// Get or set LiteralLargermenuItem
        /// </summary>
        public String LiteralLargermenuItem
        {
            get { return _literalLargermenuItem; }
            set
            {
                _literalLargermenuItem = value;
                OnPropertyChanged("LiteralLargermenuItem");
            }
        }
        /// <summary>
        /// Get LiteralLargermenuItemShortcut
        /// </summary>
        public String LiteralLargermenuItemShortcut
        {
            get { return _literalLargermenuItemShortcut; }
            set
            {
                _literalLargermenuItemShortcut = value;
                OnPropertyChanged("LiteralLargermenuItemShortcut");
            }
        }
        /// <summary>
        /// Get or set PrevPagemenuItem
        /// </summary>
        public String PrevPagemenuItem
        {
            get { return _prevPagemenuItem; }
            set
            {
                _prevPagemenuItem = value;
                OnPropertyChanged("PrevPagemenuItem");
            }
        }
        /// <summary>
        /// Get PrevPagemenuItemShortcut
        /// </summary>
        public String PrevPagemenuItemShortcut
        {
            get { return _prevPagemenuItemShortcut; }
            set
            {
                _prevPagemenuItemShortcut = value;
                OnPropertyChanged("PrevPagemenuItemShortcut");
            }
        }
        /// <summary>
        /// Get or set NextPagemenuItem
        /// </summary>
        public String NextPagemenuItem
        {
            get { return _nextPagemenuItem; }
            set
            {
                _nextPagemenuItem = value;
                OnPropertyChanged("NextPagemenuItem");
            }
        }
        /// <summary>
        /// Get NextPagemenuItemShortcut
        /// </summary>
        public String NextPagemenuItemShortcut
        {
            get { return _nextPagemenuItemShortcut; }
            set
            {
                _nextPagemenuItemShortcut = value;
                OnPropertyChanged("NextPagemenuItemShortcut");
            }
        }
        /// <summary>
        /// Get or set PrevDocPagemenuItem
        /// </summary>
        public String PrevDocPagemenuItem
        {
            get { return _prevDocPagemenuItem; }
            set
            {
                _prevDocPagemenuItem = value;
                OnPropertyChanged("PrevDocPagemenuItem");
            }
        }
        /// <summary>
        /// Get PrevDocPagemenuItemShortcut
        /// </summary>
        public String PrevDocPagemenuItemShortcut
        {
            get { return _prevDocPagemenuItemShortcut; }
            set
            {
                _prevDocPagemenuItemShortcut = value;
                OnPropertyChanged("PrevDocPagemenuItemShortcut");
            }
        }
        /// <summary>
        /// Get NextDocPagemenuItem
        /// </summary>
        public String NextDocPagemenuItem
        {
            // The summary says "Get", yet this property can also be set. Unlike the other
            // captions, it has no matching shortcut property here.
            get { return _nextDocPagemenuItem; }
            set
            {
                _nextDocPagemenuItem = value;
                OnPropertyChanged("NextDocPagemenuItem");
            }
        }
        #endregion
    }
}
