/*
 * Holds the state and bindable properties for a WPF scan-thumbnail workspace view model. Private
 * fields track scanning counts, selection indices, image moves, separator editing, two-page layout
 * and display colors. Most public properties store a value in a backing field and then call
 * OnPropertyChanged with their own name as a string literal, and that literal must stay identical
 * to the property name for bindings to update. Two private properties fetch the scan and
 * document-type channels from CommunicationTool.Instance on every read. The view is held only
 * through a WeakReference, and UnitCount clamps its input and calls SetLineViewList when the value
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.Controller;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// ----------------------------------------------------------------------------------------------
    /// <summary>
    /// ScanThumbnail View Model Class.
    /// </summary>
    /// ----------------------------------------------------------------------------------------------
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region delegate

        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread. It raises
        /// ProgressChanged and RunWorkerCompleted through the synchronization context that was
        /// current when RunWorkerAsync was called, which is the UI thread when it is started from
        /// there. The three handler fields below hold delegates of exactly those three event types.
        /// </summary>
        System.ComponentModel.BackgroundWorker Worker;
        /// <summary>
        /// DoWork runs off the UI thread, so code attached through this handler should not touch UI
        /// elements directly.
        /// </summary>
        System.ComponentModel.DoWorkEventHandler doHandler;
        System.ComponentModel.ProgressChangedEventHandler chgHandler;
        /// <summary>
        /// RunWorkerCompleted fires once per run, and it also fires after an exception in DoWork,
        /// with that exception carried in the event arguments.
        /// </summary>
        System.ComponentModel.RunWorkerCompletedEventHandler compHandler;

        #endregion

        #region variable

        /// <summary>
        /// Hold current scan page count because of form info field
        /// </summary>
        private int m_iCurrentScanCount;

        /// <summary>
        /// Hold the scan type to suspend rebatching.
        /// </summary>
        private CommonFunc.PROCESS_TYPE scanSuspendType = CommonFunc.PROCESS_TYPE.NO_INFLUENCE;

        /// <summary>
        /// Hold the replace scan index when re-scan.
        /// </summary>
        private int allReplaceScanCount;

        /// <summary>
        /// Hold the after scan correction mode enable flag.
        /// </summary>
        private bool m_bASCReplaceEnabled = false;

        /// <summary>
        /// Hold the whether perform check assisted scan panel buttons.
        /// </summary>
        private bool m_bHasCheckedAssistedScan = false;

        /// <summary>
        /// Hold the image rotate degree.
        /// </summary>
        private DocumentTypeBean.ROTATE_DEGREES m_rotateDegree = DocumentTypeBean.ROTATE_DEGREES.CW90;

        /// <summary>
        /// Hold the display state of the scan view.
        /// </summary>
        private bool m_bShowedScanView = false;

        /// <summary>
        /// Hold the last selected index in all thumbnail items.
        /// </summary>
        public int m_iSingleSelectedIndex { get; set; }

        /// <summary>
        /// Hold the last selected index in scanning batch.
        /// </summary>
        public int m_iSingleSelectedIndexInScanJob { get; set; }

        /// <summary>
        /// Hold the last selected item model.
        /// </summary>
        private ScanThumbnailItemModel preModel = null;

        /// <summary>
        /// Hold whether the images are inserted from files.
        /// </summary>
        private bool bImageFromFile = false;
        /// <summary>
        /// Paired with bImageFromFile above. The path array has no initializer, so it stays null
        /// until it is assigned. isFileHasAccess starts false, so a check of either field before
        /// any files are chosen sees that initial state.
        /// </summary>
        private string[] InsertFilePath;
        private bool   isFileHasAccess = false;

        /// <summary>
        /// Hold the last move image count when the last move image.
        /// </summary>
        private int preMoveImageCount = 0;

        /// <summary>
        /// Hold all the move image count.
        /// </summary>
        private int allMovedImageCount = 0;

        /// <summary>
        /// Hold move image index of all image.
        /// </summary>
        private int moveImageIndex = 0;

        /// <summary>
        /// Hold the move image end flag.
        /// </summary>
        private bool isMovedImageDone = false;

        /// <summary>
        /// Hold the editing separater mode.
        /// </summary>
        private SEPARATOR_EDIT_MODE sepEditMode = SEPARATOR_EDIT_MODE.ADD;

        /// <summary>
        /// Hold the separater view model.
        /// </summary>
        public ScanThumbnailLineViewModel editingSepLineVM = null;

        /// <summary>
        /// Hold the enable state of separator, true:enable, false:disable.
        /// </summary>
        public bool IsEditSeparatorEnabled = false;

        /// <summary>
        /// Hold the error scan page count.
        /// </summary>
        private int errorScanPageCount = 0;

        /// <summary>
        /// 本体スキャン中にプレビューがメモリー不足になる為、不具合回避の処理
        /// </summary>
        private bool isOutOfDiskMemory = false;

        /// <summary>
        /// Hold the image shift index when select it by Shift key and mouse.
        /// </summary>
        private int shiftSelectFirstIndex = 0;

        /// <summary>
        /// Hold whether the Ctrl or Shift key is pressed.
        /// </summary>
        public bool bIsCtrlOrShiftPressed = false;

        /// <summary>
        /// Hold the twp page show indicator.
        /// </summary>
        public bool bVerticalIndicatorAfter = false;

        /// <summary>
        /// Hold the move image index, indicating page.
        /// </summary>
        public int iVerticalIndicatorIndex { get; set; }

        /// <summary>
        /// Hold the loop times.
        /// </summary>
        private int iloopCnt;

        /// <summary>
        /// Hold the 1-non split display unit count per line, use using two page view mode.
        /// </summary>
        private int iUnitCnt;

        /// <summary>
        /// Hold the current document group.
        /// </summary>
        private string strLastGroup;

        /// <summary>
        /// Hold the drag data controller.
        /// </summary>
        private DragAndDropController dadController;

        /// <summary>
        /// Hold the current operate document.
        /// </summary>
        private ScanThumbnailLineViewModel SingleLine;

        /// <summary>
        /// Hold the last operate document.
        /// </summary>
        private ScanThumbnailLineViewModel LastSingleLine;

        /// <summary>
        /// Hold the sharp list for color1, color2 and color3.
        /// </summary>
        private List<DocumentTypeBean.PIXEL_TYPE_KIND> DisplaySharpColorList = new List<DocumentTypeBean.PIXEL_TYPE_KIND>();

        /// <summary>
        /// The scan result of thumbnail list items.
        /// </summary>
        private ObservableCollection<ScanThumbnailItemViewModel> item;

        /// <summary>
        /// The weak reference to the thumbnail view.
        /// </summary>
        private WeakReference _viewHolder;

        /// <summary>
        /// The scan result of thumbnail list items after convert to line view items.
        /// </summary>
        private ObservableCollection<ScanThumbnailLineViewModel> _linedItemsSource;

        /// <summary>
        /// The main text on scan view image.
        /// </summary>
        public bool _scanViewMainTextVisibility = false;
        /// <summary>
        /// Backs ScanViewMainText. The visibility field just above is public, so code that assigns
        /// it directly raises no change notification. Only the ScanViewMainTextVisibility setter
        /// notifies the view.
        /// </summary>
        private string _scanViewMainText;

        /// <summary>
        /// The whether style change when view mode change
        /// </summary>
        private bool styleChange;

        /// <summary>
        /// The whether selected documents count.
        /// </summary>
        private int checkedDocumentCount;

        /// <summary>
        /// The display unit resize scale.
        /// </summary>
        private double sliderMax;
        /// <summary>
        /// sliderMin and sliderMax back sliderMinValue and sliderMaxValue and start at 0.0. Those
        /// setters store whatever pair they are given without comparing the two, so the caller
        /// decides their order.
        /// </summary>
        private double sliderMin;

        #region panel visibility

        /// <summary>
        /// Visibility of button panel items
        /// </summary>
        private bool _addScanModeVisibility;
        /// <summary>
        /// Each of these fields backs the public property with the matching name further down, for
        /// example _assistedAddScanModeVisibility backs AssistedAddScanModeVisibility. Like every
        /// bool field, they all start false.
        /// </summary>
        private bool _assistedAddScanModeVisibility;
        private bool _replaceScanModeVisibility;
        /// <summary>
        /// The replace-scan flags come in plain and assisted pairs, mirroring the add-scan pair
        /// above, and each pair is exposed as two separate properties.
        /// </summary>
        private bool _assistedReplaceScanModeVisibility;
        private bool _afterScanCorrectionModeVisibility;

        /// <summary>
        /// Visibility of after scan correction mode field
        /// </summary>
        private bool _scanASCFiledModeVisibility;
        /// <summary>
        /// Unlike the bool fields around it, this is an int and backs ASCModeViewHeight. It
        /// therefore holds a height value, not an on/off state, and starts at 0.
        /// </summary>
        private int _scanASCModeViewHeight;
        /// <summary>
        /// This second group of scan flags (no "Mode" in the name) backs ReplaceScanVisibility,
        /// AssistedReplaceScanVisibility, AfterScanCorrectionVisibility, AddScanVisibility and
        /// AssistedAddScanVisibility. It is separate from the ...ModeVisibility flags above.
        /// </summary>
        private bool _replaceScanVisibility;
        private bool _assistedReplaceScanVisibility;
        private bool _afterScanCorrectionVisibility;
        private bool _addScanVisibility;
        private bool _assistedAddScanVisibility;


        /// <summary>
        /// One flag per rotation button: 90, negative 90 and 180. Each flag pairs with an
        /// IsRotate...Enabled and an Is...PanelChecked property.
        /// </summary>
        private bool _rotate90ModeVisibility;
        private bool _rotateNegative90ModeVisibility;
        private bool _rotate180ModeVisibility;

        /// <summary>
        /// Editing button flags. Undo and redo each have their own visibility flag here, while the
        /// checked state is split into IsUndoRedoPanelChecked and IsRedoPanelChecked.
        /// </summary>
        private bool _deleteModeVisibility;
        private bool _cutModeVisibility;
        private bool _copyModeVisibility;
        private bool _pasteModeVisibility;
        private bool _splitDocModeVisibility;
        private bool _mergeDocModeVisibility;
        private bool _markModeVisibility;
        private bool _unmarkModeVisibility;
        private bool _undoModeVisibility;
        private bool _redoModeVisibility;

        /// <summary>
        /// View-mode and fit-mode button flags. _thubmnailModeVisibility is spelled this way and
        /// backs ThumbnailModeVisibility, so a text search for the property name will not find its
        /// field.
        /// </summary>
        private bool _browseModeVisibility;
        private bool _thubmnailModeVisibility;
        private bool _fullPageModeVisibility;
        private bool _twoPageModeVisibility;
        private bool _fitToScaleModeVisibility;
        private bool _fitToWidthModeVisibility;
        private bool _fitToWholeModeVisibility;


        /// <summary>
        /// Filter button flags, one per filter kind. Each flag is exposed as a Filter...Visibility
        /// property.
        /// </summary>
        private bool _filterOffVisibility;
        private bool _filterMultifeedVisibility;
        private bool _filterAIQCVisibility;
        private bool _filterBlankPageVisibility;
        private bool _filterMarkViewVisibility;
        private bool _filterUnindexedVisibility;

        /// <summary>
        /// Flags for the three display sharp buttons, plus insert-file, print and suspend-batch.
        /// The three sharp flags pair with the int heights below and with DisplaySharp1Color
        /// through DisplaySharp3Color.
        /// </summary>
        private bool _displaySharp1ModeVisibility;
        private bool _displaySharp2ModeVisibility;
        private bool _displaySharp3ModeVisibility;
        private bool _insertFileModeVisibility;
        private bool _printModeVisibility;
        private bool _suspendBatchVisibility;

        /// <summary>
        /// Int heights for the three display sharp views, exposed as DisplaySharp1ViewHeight to
        /// DisplaySharp3ViewHeight. They start at 0.
        /// </summary>
        private int _displaySharp1ViewHeight;
        private int _displaySharp2ViewHeight;
        private int _displaySharp3ViewHeight;

        #endregion

        /// <summary>
        /// The paste button enable flag.
        /// </summary>
        private bool _isPasteEnabled = false;

        /// <summary>
        /// The separator name in separator window.
        /// </summary>
        private string strEditSeparatorTitle;

        /// <summary>
        /// The flag of separator window display.
        /// </summary>
        private bool isSeparatorWinVisible;

        /// <summary>
        /// Display number of multi image document.
        /// </summary>
        private double multiImageNum;

        /// <summary>
        /// Display number of separate image document.
        /// </summary>
        private int pageNum;

        /// <summary>
        /// Display number of separator window.
        /// </summary>
        private int separateNum;

        /// <summary>
        /// Hold the flag of separator window status , true:display "separator" , false:display "ScanSeparatorPage".
        /// </summary>
        private bool separate;

        /// <summary>
        /// Hold the command.
        /// </summary>
        private RelayCommand _Command;
        #endregion

        #region property

        /// <summary>
        /// Each read calls CommunicationTool.Instance.GetProc with the SCAN key and then
        /// GetScanChannel on the result, and nothing is cached in this class. Two reads in one
        /// method therefore make two lookups, and any exception from GetProc surfaces at the point
        /// of access. When several calls need the channel, hold the result in a local.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                // The arguments true, true, "", "" are passed unchanged on every read.
                // DocumentBeanChannel below uses the identical GetProc call and differs only in
                // the channel getter it calls afterwards.
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true);
            }
        }

        /// <summary>
        /// Document type bean interface
        /// </summary>
        private IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                // Same per-read lookup as ScanChannel, ending in GetDocumentTypeBeanChannel(true)
                // instead. Each access goes back through CommunicationTool.Instance.
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetDocumentTypeBeanChannel(true);
            }
        }

        /// <summary>
        /// The image view model list in each line.
        /// </summary>
        public ObservableCollection<ScanThumbnailItemViewModel> itemViewModel
        {
            // Returns the collection reference itself. Adding or removing items raises the
            // collection's own change events, but not OnPropertyChanged("itemViewModel"); that
            // fires only when the whole collection is replaced through the setter.
            get { return item; }
            set { item = value; OnPropertyChanged("itemViewModel"); }
        }

        /// <summary>
        /// The thumbnail view.
        /// </summary>
        public ScanThumbnailView view
        {
            get
            {
                // Null is returned in two cases: no view was assigned (or null was assigned), or
                // the view object has already been garbage collected. Every caller must be ready
                // for null.
                if (null == _viewHolder || !_viewHolder.IsAlive)
                    return null;
                // Target can become null after the IsAlive check if a collection happens in
                // between. The as cast then yields null instead of throwing, and it also yields
                // null if the target is some other type.
                return _viewHolder.Target as ScanThumbnailView;
            }
            set
            {
                // Assigning null clears the holder instead of wrapping null, so the getter returns
                // through its first null check.
                if (null == value)
                {
                    _viewHolder = null;
                }
                else
                {
                    // A WeakReference does not keep the view alive, so holding it here does not
                    // extend the view's lifetime. Each assignment creates a new holder. This
                    // setter raises no property change notification, so bindings are not told the
                    // view changed.
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// The line view model display list in each view.
        /// </summary>
        public ObservableCollection<ScanThumbnailLineViewModel> linedItemsSource
        {
            get { return _linedItemsSource; }
            // Assigning a new collection notifies bindings of the swap. Edits inside the current
            // collection are reported by ObservableCollection's own events instead.
            set { _linedItemsSource = value; OnPropertyChanged("linedItemsSource"); }
        }

        /// <summary>
        /// The main text on scan view image.
        /// </summary>
        public bool ScanViewMainTextVisibility
        {
            get { return _scanViewMainTextVisibility; }
            // The setter stores and notifies even when the value is unchanged, and the same holds
            // for every simple property in this class except UnitCount.
            set { _scanViewMainTextVisibility = value; OnPropertyChanged("ScanViewMainTextVisibility"); }
        }

        public string ScanViewMainText
        {
            get { return _scanViewMainText; }
            // Accepts null or an empty string without checks, and passes it straight to the
            // binding.
            set { _scanViewMainText = value; OnPropertyChanged("ScanViewMainText"); }
        }

        /// <summary>
        /// Hold the ButtonPanel`s panel button is checked or not, binding to the button panel`s checked event.
        /// </summary>
        public Nullable<bool> IsScanPanelChecked
        {
            get { return _isScanPanelChecked; }
            // Like every Is...PanelChecked property, this one is a Nullable<bool>, so null is a
            // third state distinct from true and false and is stored and notified as given. The
            // name string must match the property name exactly, because WPF binding paths are
            // case-sensitive.
            set { _isScanPanelChecked = value; OnPropertyChanged("IsScanPanelChecked"); }
        }

        public Nullable<bool> IsAssistedAddScanPanelChecked
        {
            get { return _isAssistedAddScanPanelChecked; }
            set { _isAssistedAddScanPanelChecked = value; OnPropertyChanged("IsAssistedAddScanPanelChecked"); }
        }

        public Nullable<bool> IsReplaceScanPanelChecked
        {
            get { return _isReplaceScanPanelChecked; }
            set { _isReplaceScanPanelChecked = value; OnPropertyChanged("IsReplaceScanPanelChecked"); }
        }

        public Nullable<bool> IsAssistedReplaceScanPanelChecked
        {
            get { return _isAssistedReplaceScanPanelChecked; }
            set { _isAssistedReplaceScanPanelChecked = value; OnPropertyChanged("IsAssistedReplaceScanPanelChecked"); }
        }

        public Nullable<bool> IsAfterScanCorrectionPanelChecked
        {
            get { return _isAfterScanCorrectionPanelChecked; }
            set { _isAfterScanCorrectionPanelChecked = value; OnPropertyChanged("IsAfterScanCorrectionPanelChecked"); }
        }

        public Nullable<bool> IsRotatePanelChecked
        {
            get { return _isRotatePanelChecked; }
            set { _isRotatePanelChecked = value; OnPropertyChanged("IsRotatePanelChecked"); }
        }

        public Nullable<bool> IsRotateNegative90PanelChecked
        {
            get { return _isRotateNegative90PanelChecked; }
            set { _isRotateNegative90PanelChecked = value; OnPropertyChanged("IsRotateNegative90PanelChecked"); }
        }

        public Nullable<bool> IsRotate180PanelChecked
        {
            get { return _isRotate180PanelChecked; }
            set { _isRotate180PanelChecked = value; OnPropertyChanged("IsRotate180PanelChecked"); }
        }

        public Nullable<bool> IsEditPanelChecked
        {
            get { return _isEditPanelChecked; }
            set { _isEditPanelChecked = value; OnPropertyChanged("IsEditPanelChecked"); }
        }

        public Nullable<bool> IsCutPanelChecked
        {
            get { return _isCutPanelChecked; }
            set { _isCutPanelChecked = value; OnPropertyChanged("IsCutPanelChecked"); }
        }

        public Nullable<bool> IsCopyPanelChecked
        {
            get { return _isCopyPanelChecked; }
            set { _isCopyPanelChecked = value; OnPropertyChanged("IsCopyPanelChecked"); }
        }

        public Nullable<bool> IsPastePanelChecked
        {
            get { return _isPastePanelChecked; }
            set { _isPastePanelChecked = value; OnPropertyChanged("IsPastePanelChecked"); }
        }

        public Nullable<bool> IsSplitDocPanelChecked
        {
            get { return _isSplitDocPanelChecked; }
            set { _isSplitDocPanelChecked = value; OnPropertyChanged("IsSplitDocPanelChecked"); }
        }

        public Nullable<bool> IsMergeDocPanelChecked
        {
            get { return _isMergeDocPanelChecked; }
            set { _isMergeDocPanelChecked = value; OnPropertyChanged("IsMergeDocPanelChecked"); }
        }

        public Nullable<bool> IsMarkPanelChecked
        {
            get { return _isMarkPanelChecked; }
            set { _isMarkPanelChecked = value; OnPropertyChanged("IsMarkPanelChecked"); }
        }

        public Nullable<bool> IsUnmarkPanelChecked
        {
            get { return _isUnmarkPanelChecked; }
            set { _isUnmarkPanelChecked = value; OnPropertyChanged("IsUnmarkPanelChecked"); }
        }

        public Nullable<bool> IsUndoRedoPanelChecked
        {
            get { return _isUndoRedoPanelChecked; }
            // Undo and redo checked states are held separately. Setting IsUndoRedoPanelChecked
            // does not change IsRedoPanelChecked, so the two can disagree.
            set { _isUndoRedoPanelChecked = value; OnPropertyChanged("IsUndoRedoPanelChecked"); }
        }

        public Nullable<bool> IsRedoPanelChecked
        {
            get { return _isRedoPanelChecked; }
            set { _isRedoPanelChecked = value; OnPropertyChanged("IsRedoPanelChecked"); }
        }

        public Nullable<bool> IsBrowsePanelChecked
        {
            get { return _isBrowsePanelChecked; }
            set { _isBrowsePanelChecked = value; OnPropertyChanged("IsBrowsePanelChecked"); }
        }

        public Nullable<bool> IsThumbnailPanelChecked
        {
            get { return _isThumbnailPanelChecked; }
            set { _isThumbnailPanelChecked = value; OnPropertyChanged("IsThumbnailPanelChecked"); }
        }

        public Nullable<bool> IsFullPagePanelChecked
        {
            get { return _isFullPagePanelChecked; }
            set { _isFullPagePanelChecked = value; OnPropertyChanged("IsFullPagePanelChecked"); }
        }

        public Nullable<bool> IsTwoPagePanelChecked
        {
            get { return _isTwoPagePanelChecked; }
            set { _isTwoPagePanelChecked = value; OnPropertyChanged("IsTwoPagePanelChecked"); }
        }

        public Nullable<bool> IsFitToScalePanelChecked
        {
            get { return _isFitToScalePanelChecked; }
            set { _isFitToScalePanelChecked = value; OnPropertyChanged("IsFitToScalePanelChecked"); }
        }

        public Nullable<bool> IsFitToWidthPanelChecked
        {
            get { return _isFitToWidthPanelChecked; }
            set { _isFitToWidthPanelChecked = value; OnPropertyChanged("IsFitToWidthPanelChecked"); }
        }

        public Nullable<bool> IsFitToWholePanelChecked
        {
            get { return _isFitToWholePanelChecked; }
            set { _isFitToWholePanelChecked = value; OnPropertyChanged("IsFitToWholePanelChecked"); }
        }

        public Nullable<bool> IsFilterOffPanelChecked
        {
            get { return _isFilterOffPanelChecked; }
            set { _isFilterOffPanelChecked = value; OnPropertyChanged("IsFilterOffPanelChecked"); }
        }

        public Nullable<bool> IsMultifeedPanelChecked
        {
            get { return _isMultifeedPanelChecked; }
            set { _isMultifeedPanelChecked = value; OnPropertyChanged("IsMultifeedPanelChecked"); }
        }

        public Nullable<bool> IsAIQCPanelChecked
        {
            get { return _isAIQCPanelChecked; }
            set { _isAIQCPanelChecked = value; OnPropertyChanged("IsAIQCPanelChecked"); }
        }

        public Nullable<bool> IsBlankPagePanelChecked
        {
            get { return _isBlankPagePanelChecked; }
            set { _isBlankPagePanelChecked = value; OnPropertyChanged("IsBlankPagePanelChecked"); }
        }

        public Nullable<bool> IsMarkViewPanelChecked
        {
            get { return _isMarkViewPanelChecked; }
            set { _isMarkViewPanelChecked = value; OnPropertyChanged("IsMarkViewPanelChecked"); }
        }

        public Nullable<bool> IsUnindexedPanelChecked
        {
            get { return _isUnindexedPanelChecked; }
            set { _isUnindexedPanelChecked = value; OnPropertyChanged("IsUnindexedPanelChecked"); }
        }

        public Nullable<bool> IsDisplaySharp1PanelChecked
        {
            get { return _isDisplaySharp1PanelChecked; }
            // The three display sharp checked states are independent of one another. Setting one
            // to true does nothing to the other two here.
            set { _isDisplaySharp1PanelChecked = value; OnPropertyChanged("IsDisplaySharp1PanelChecked"); }
        }

        public Nullable<bool> IsDisplaySharp2PanelChecked
        {
            get { return _isDisplaySharp2PanelChecked; }
            set { _isDisplaySharp2PanelChecked = value; OnPropertyChanged("IsDisplaySharp2PanelChecked"); }
        }

        public Nullable<bool> IsDisplaySharp3PanelChecked
        {
            get { return _isDisplaySharp3PanelChecked; }
            set { _isDisplaySharp3PanelChecked = value; OnPropertyChanged("IsDisplaySharp3PanelChecked"); }
        }

        public Nullable<bool> IsFilePanelChecked
        {
            get { return _isFilePanelChecked; }
            set { _isFilePanelChecked = value; OnPropertyChanged("IsFilePanelChecked"); }
        }

        public Nullable<bool> IsPrintPanelChecked
        {
            get { return _isPrintPanelChecked; }
            set { _isPrintPanelChecked = value; OnPropertyChanged("IsPrintPanelChecked"); }
        }
        
        /// <summary>
        /// 分割記号を／***／に挿入して、そのLineのVisibilityをTrueに設定
        /// </summary>
        public bool TxtWrappingWrapOverFlow
        {
            // Backed by txtWrappingWrapOverFlow. The getter and setter only store the bool and
            // raise a notification named "TxtWrappingWrapOverFlow".
            get { return txtWrappingWrapOverFlow; }
            set { txtWrappingWrapOverFlow = value; OnPropertyChanged("TxtWrappingWrapOverFlow"); }
        }

        public bool IsStyleChange
        {
            get { return styleChange; }
            // Backed by styleChange, so writing that field directly changes IsStyleChange without
            // telling the view.
            set { styleChange = value; OnPropertyChanged("IsStyleChange"); }
        }

        /// <summary>
        /// 選択したドキュメント枚数
        /// </summary>
        public int SelectedPageCount
        {
            // Backed by checkedDocumentCount, so this property and that field always hold the same
            // number. Only this setter raises the "SelectedPageCount" notification, and it accepts
            // any int, including negatives.
            get { return checkedDocumentCount; }
            set { checkedDocumentCount = value; OnPropertyChanged("SelectedPageCount"); }
        }        

        public double sliderMaxValue
        {
            get { return sliderMax; }
            // The notification name keeps the lower-camel casing of sliderMaxValue. A binding path
            // must use the same casing or it will not match.
            set { sliderMax = value; OnPropertyChanged("sliderMaxValue"); }
        }

        public double sliderMinValue
        {
            get { return sliderMin; }
            // Does not compare the new value against sliderMaxValue, so for example setting min 10
            // while max is 5 is stored as given.
            set { sliderMin = value; OnPropertyChanged("sliderMinValue"); }
        }

        public int UnitCount
        {
            get
            {
                // Returns the stored count. After any set through this property the value is at
                // least 1, because the setter below clamps.
                return this._unitCount;
            }
            set
            {
                // Zero and negative inputs are raised to 1, so setting 0 or -3 stores 1. There is
                // no upper bound.
                if (value <= 0)
                    value = 1;

                // The comparison uses the clamped value. Setting 4 when 4 is stored returns here,
                // and so does setting -3 while 1 is stored, since -3 becomes 1 first. In both
                // cases SetLineViewList is not called.
                if (this._unitCount == value) return;

                // The field is written before SetLineViewList runs, so anything that reads
                // UnitCount during that call sees the new value.
                this._unitCount = value;

                // Unlike the other properties in this class, this setter raises no
                // OnPropertyChanged itself. Its only effect after storing is this call.
                this.SetLineViewList();
            }
        }
        /// <summary>
        /// Display sharps each color
        /// </summary>
        public string DisplaySharp1Color
        {
            get { return _displaySharp1Color; }
            // The three sharp colors are plain strings passed through unchecked, including null or
            // empty.
            set { _displaySharp1Color = value; OnPropertyChanged("DisplaySharp1Color"); }
        }
        public string DisplaySharp2Color
        {
            get { return _displaySharp2Color; }
            set { _displaySharp2Color = value; OnPropertyChanged("DisplaySharp2Color"); }
        }
        public string DisplaySharp3Color
        {
            get { return _displaySharp3Color; }
            set { _displaySharp3Color = value; OnPropertyChanged("DisplaySharp3Color"); }
        }

        /// <summary>
        /// The visibility of button panel items
        /// </summary>
        public bool AddScanModeVisibility
        {
            get { return _addScanModeVisibility; }
            // The ...ModeVisibility properties are bools, not WPF Visibility values, so a binding
            // to a Visibility target needs a converter.
            set { _addScanModeVisibility = value; OnPropertyChanged("AddScanModeVisibility"); }
        }

        public bool AssistedAddScanModeVisibility
        {
            get { return _assistedAddScanModeVisibility; }
            set { _assistedAddScanModeVisibility = value; OnPropertyChanged("AssistedAddScanModeVisibility"); }
        }

        public bool ReplaceScanModeVisibility
        {
            get { return _replaceScanModeVisibility; }
            set { _replaceScanModeVisibility = value; OnPropertyChanged("ReplaceScanModeVisibility"); }
        }

        public bool AssistedReplaceScanModeVisibility
        {
            get { return _assistedReplaceScanModeVisibility; }
            set { _assistedReplaceScanModeVisibility = value; OnPropertyChanged("AssistedReplaceScanModeVisibility"); }
        }

        public bool AfterScanCorrectionModeVisibility
        {
            get { return _afterScanCorrectionModeVisibility; }
            set { _afterScanCorrectionModeVisibility = value; OnPropertyChanged("AfterScanCorrectionModeVisibility"); }
        }

        /// <summary>
        /// The visibility of after scan correction mode display content style.
        /// </summary>
        public bool ASCFiledModeVisibility
        {
            get { return _scanASCFiledModeVisibility; }
            // The property name ASCFiledModeVisibility differs from its field
            // _scanASCFiledModeVisibility. The string given to OnPropertyChanged is the property
            // name, which is what bindings match.
            set { _scanASCFiledModeVisibility = value; OnPropertyChanged("ASCFiledModeVisibility"); }
        }
        public int ASCModeViewHeight
        {
            get { return _scanASCModeViewHeight; }
            // Stores any int, including 0 or negative, with no clamping, unlike UnitCount.
            set { _scanASCModeViewHeight = value; OnPropertyChanged("ASCModeViewHeight"); }
        }
        public bool ReplaceScanVisibility
        {
            get { return _replaceScanVisibility; }
            set { _replaceScanVisibility = value; OnPropertyChanged("ReplaceScanVisibility"); }
        }

        public bool AssistedReplaceScanVisibility
        {
            get { return _assistedReplaceScanVisibility; }
            set { _assistedReplaceScanVisibility = value; OnPropertyChanged("AssistedReplaceScanVisibility"); }
        }

        public bool AfterScanCorrectionVisibility
        {
            get { return _afterScanCorrectionVisibility; }
            set { _afterScanCorrectionVisibility = value; OnPropertyChanged("AfterScanCorrectionVisibility"); }
        }

        public bool AddScanVisibility
        {
            get { return _addScanVisibility; }
            set { _addScanVisibility = value; OnPropertyChanged("AddScanVisibility"); }
        }

        public bool AssistedAddScanVisibility
        {
            get { return _assistedAddScanVisibility; }
            set { _assistedAddScanVisibility = value; OnPropertyChanged("AssistedAddScanVisibility"); }
        }

        public bool Rotate90ModeVisibility
        {
            get { return _rotate90ModeVisibility; }
            set { _rotate90ModeVisibility = value; OnPropertyChanged("Rotate90ModeVisibility"); }
        }

        public bool RotateNegative90ModeVisibility
        {
            get { return _rotateNegative90ModeVisibility; }
            set { _rotateNegative90ModeVisibility = value; OnPropertyChanged("RotateNegative90ModeVisibility"); }
        }

        public bool Rotate180ModeVisibility
        {
            get { return _rotate180ModeVisibility; }
            set { _rotate180ModeVisibility = value; OnPropertyChanged("Rotate180ModeVisibility"); }
        }

        public bool DeleteModeVisibility
        {
            get { return _deleteModeVisibility; }
            set { _deleteModeVisibility = value; OnPropertyChanged("DeleteModeVisibility"); }
        }

        public bool CutModeVisibility
        {
            get { return _cutModeVisibility; }
            set { _cutModeVisibility = value; OnPropertyChanged("CutModeVisibility"); }
        }

        public bool CopyModeVisibility
        {
            get { return _copyModeVisibility; }
            set { _copyModeVisibility = value; OnPropertyChanged("CopyModeVisibility"); }
        }

        public bool PasteModeVisibility
        {
            get { return _pasteModeVisibility; }
            set { _pasteModeVisibility = value; OnPropertyChanged("PasteModeVisibility"); }
        }

        public bool SplitDocModeVisibility
        {
            get { return _splitDocModeVisibility; }
            set { _splitDocModeVisibility = value; OnPropertyChanged("SplitDocModeVisibility"); }
        }

        public bool MergeDocModeVisibility
        {
            get { return _mergeDocModeVisibility; }
            set { _mergeDocModeVisibility = value; OnPropertyChanged("MergeDocModeVisibility"); }
        }

        public bool MarkModeVisibility
        {
            get { return _markModeVisibility; }
            set { _markModeVisibility = value; OnPropertyChanged("MarkModeVisibility"); }
        }

        public bool UnmarkModeVisibility
        {
            get { return _unmarkModeVisibility; }
            set { _unmarkModeVisibility = value; OnPropertyChanged("UnmarkModeVisibility"); }
        }

        public bool UndoModeVisibility
        {
            get { return _undoModeVisibility; }
            set { _undoModeVisibility = value; OnPropertyChanged("UndoModeVisibility"); }
        }

        public bool RedoModeVisibility
        {
            get { return _redoModeVisibility; }
            set { _redoModeVisibility = value; OnPropertyChanged("RedoModeVisibility"); }
        }

        public bool BrowseModeVisibility
        {
            get { return _browseModeVisibility; }
            set { _browseModeVisibility = value; OnPropertyChanged("BrowseModeVisibility"); }
        }

        public bool ThumbnailModeVisibility
        {
            get { return _thubmnailModeVisibility; }
            // Reads and writes _thubmnailModeVisibility. The raised name "ThumbnailModeVisibility"
            // follows the property, not the field's spelling.
            set { _thubmnailModeVisibility = value; OnPropertyChanged("ThumbnailModeVisibility"); }
        }

        public bool FullPageModeVisibility
        {
            get { return _fullPageModeVisibility; }
            set { _fullPageModeVisibility = value; OnPropertyChanged("FullPageModeVisibility"); }
        }

        public bool TwoPageModeVisibility
        {
            get { return _twoPageModeVisibility; }
            set { _twoPageModeVisibility = value; OnPropertyChanged("TwoPageModeVisibility"); }
        }

        public bool FitToScaleModeVisibility
        {
            get { return _fitToScaleModeVisibility; }
            set { _fitToScaleModeVisibility = value; OnPropertyChanged("FitToScaleModeVisibility"); }
        }

        public bool FitToWidthModeVisibility
        {
            get { return _fitToWidthModeVisibility; }
            set { _fitToWidthModeVisibility = value; OnPropertyChanged("FitToWidthModeVisibility"); }
        }

        public bool FitToWholeModeVisibility
        {
            get { return _fitToWholeModeVisibility; }
            set { _fitToWholeModeVisibility = value; OnPropertyChanged("FitToWholeModeVisibility"); }
        }

        public bool FilterOffVisibility
        {
            get { return _filterOffVisibility; }
            set { _filterOffVisibility = value; OnPropertyChanged("FilterOffVisibility"); }
        }

        public bool FilterMultifeedVisibility
        {
            get { return _filterMultifeedVisibility; }
            set { _filterMultifeedVisibility = value; OnPropertyChanged("FilterMultifeedVisibility"); }
        }

        public bool FilterAIQCVisibility
        {
            get { return _filterAIQCVisibility; }
            set { _filterAIQCVisibility = value; OnPropertyChanged("FilterAIQCVisibility"); }
        }

        public bool FilterBlankPageVisibility
        {
            get { return _filterBlankPageVisibility; }
            set { _filterBlankPageVisibility = value; OnPropertyChanged("FilterBlankPageVisibility"); }
        }

        public bool FilterMarkViewVisibility
        {
            get { return _filterMarkViewVisibility; }
            set { _filterMarkViewVisibility = value; OnPropertyChanged("FilterMarkViewVisibility"); }
        }

        public bool FilterUnindexedVisibility
        {
            get { return _filterUnindexedVisibility; }
            set { _filterUnindexedVisibility = value; OnPropertyChanged("FilterUnindexedVisibility"); }
        }

        public bool DisplaySharp1ModeVisibility
        {
            get { return _displaySharp1ModeVisibility; }
            set { _displaySharp1ModeVisibility = value; OnPropertyChanged("DisplaySharp1ModeVisibility"); }
        }

        public bool DisplaySharp2ModeVisibility
        {
            get { return _displaySharp2ModeVisibility; }
            set { _displaySharp2ModeVisibility = value; OnPropertyChanged("DisplaySharp2ModeVisibility"); }
        }

        public bool DisplaySharp3ModeVisibility
        {
            get { return _displaySharp3ModeVisibility; }
            set { _displaySharp3ModeVisibility = value; OnPropertyChanged("DisplaySharp3ModeVisibility"); }
        }

        public bool InsertFileModeVisibility
        {
            get { return _insertFileModeVisibility; }
            set { _insertFileModeVisibility = value; OnPropertyChanged("InsertFileModeVisibility"); }
        }

        public bool PrintModeVisibility
        {
            get { return _printModeVisibility; }
            set { _printModeVisibility = value; OnPropertyChanged("PrintModeVisibility"); }
        }

        public bool SuspendBatchVisibility
        {
            get { return _suspendBatchVisibility; }
            // SuspendBatchVisibility has no matching Is...PanelChecked or Is...Enabled property
            // here, only this flag.
            set { _suspendBatchVisibility = value; OnPropertyChanged("SuspendBatchVisibility"); }
        }
        public int DisplaySharp1ViewHeight
        {
            get { return _displaySharp1ViewHeight; }
            // Heights are ints set as given. A value of 0, which is also the field's starting
            // value, reaches the binding unchanged.
            set { _displaySharp1ViewHeight = value; OnPropertyChanged("DisplaySharp1ViewHeight"); }
        }
        public int DisplaySharp2ViewHeight
        {
            get { return _displaySharp2ViewHeight; }
            set { _displaySharp2ViewHeight = value; OnPropertyChanged("DisplaySharp2ViewHeight"); }
        }
        public int DisplaySharp3ViewHeight
        {
            get { return _displaySharp3ViewHeight; }
            set { _displaySharp3ViewHeight = value; OnPropertyChanged("DisplaySharp3ViewHeight"); }
        }

        /// <summary>
        /// Hold the scan add mode panel enable flag.
        /// </summary>
        public Nullable<bool> IsAddScanEnabled
        {
            get { return _isAddScanEnabled; }
            // The Is...Enabled properties are Nullable<bool> like the checked ones. Null is stored
            // and notified as a separate value, so a binding target must handle it as well as true
            // and false.
            set { _isAddScanEnabled = value; OnPropertyChanged("IsAddScanEnabled"); }
        }

        /// <summary>
        /// Hold the scan assisted add mode panel enable flag.
        /// </summary>
        public Nullable<bool> IsAssistedAddScanEnabled
        {
            get { return _isAssistedAddScanEnabled; }
            set { _isAssistedAddScanEnabled = value; OnPropertyChanged("IsAssistedAddScanEnabled"); }
        }

        /// <summary>
        /// Hold the scan replace mode panel enable flag.
        /// </summary>
        public Nullable<bool> IsReplaceScanEnabled
        {
            get { return _isReplaceScanEnabled; }
            set { _isReplaceScanEnabled = value; OnPropertyChanged("IsReplaceScanEnabled"); }
        }

        /// <summary>
        /// Hold the scan assisted replace mode panel enable flag.
        /// </summary>
        public Nullable<bool> IsAssistedReplaceScanEnabled
        {
            get { return _isAssistedReplaceScanEnabled; }
            set { _isAssistedReplaceScanEnabled = value; OnPropertyChanged("IsAssistedReplaceScanEnabled"); }
        }

        /// <summary>
        /// Hold the scan after scan correction mode panel enable flag.
        /// </summary>
        public Nullable<bool> IsAfterScanCorrectionEnabled
        {
            get { return _isAfterScanCorrectionEnabled; }
            set { _isAfterScanCorrectionEnabled = value; OnPropertyChanged("IsAfterScanCorrectionEnabled"); }
        }

        /// <summary>
        /// Hold the scan whether rotate panel enable flag.
        /// </summary>
        public Nullable<bool> IsRotate90Enabled
        {
            get { return _isRotate90Enabled; }
            // One enabled flag per rotation, matching the three Rotate...ModeVisibility flags and
            // the three rotate checked states.
            set { _isRotate90Enabled = value; OnPropertyChanged("IsRotate90Enabled"); }
        }

        public Nullable<bool> IsRotateNegative90Enabled
        {
            get { return _isRotateNegative90Enabled; }
            set { _isRotateNegative90Enabled = value; OnPropertyChanged("IsRotateNegative90Enabled"); }
        }

        public Nullable<bool> IsRotate180Enabled
        {
            get { return _isRotate180Enabled; }
            set { _isRotate180Enabled = value; OnPropertyChanged("IsRotate180Enabled"); }
        }

        /// <summary>
        /// Hold the scan whether scan delete mode panel enable flag.
        /// </summary>
        public Nullable<bool> IsDeleteEnabled
        {
            get { return _isDeleteEnabled; }
            // Delete has an enabled flag here, while its visibility is the DeleteModeVisibility
            // bool above.
            set { _isDeleteEnabled = value; OnPropertyChanged("IsDeleteEnabled"); }
        }

        public Nullable<bool> IsCutEnabled
        {
            get { return _isCutEnabled; }
            // Cut and copy enabled flags follow the same store-then-notify pattern. The paste
            // enabled state is held in the plain bool _isPasteEnabled, which starts false.
            set { _isCutEnabled = value; OnPropertyChanged("IsCutEnabled"); }
        }

        public Nullable<bool> IsCopyEnabled
        {
            get { return _isCopyEnabled; }
            set { _isCopyEnabled = value; OnPropertyChanged("IsCopyEnabled"); }
        }
        #endregion
    }
}
