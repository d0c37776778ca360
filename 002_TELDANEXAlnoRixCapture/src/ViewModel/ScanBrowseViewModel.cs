/*
 * View-model state for the scan and browse screen, shared across a partial class: it holds the
 * fields that scanning, document and batch separation, image moves, zoom and separator editing
 * read and write, plus the properties the WPF view binds to. Most public properties store a value
 * in a backing field and then raise OnPropertyChanged with their own name, so bound buttons,
 * menus, panels and text refresh. UnitCount instead clamps its input and calls SetLineViewList
 * only on a real change. The view is held through a WeakReference, and the scan and document-type
 * channels are fetched again from CommunicationTool on every read rather than cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View.Controller;

using System.ComponentModel.Design;



namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region Variable Declaration
        /// <summary>
        /// Background worker for long-running work, kept with its DoWork, ProgressChanged and
        /// RunWorkerCompleted handlers in the three fields below.
        /// </summary>
        private BackgroundWorker Worker;
        /// <summary>
        /// Keeping the handler delegate in a field lets the same instance be detached from the
        /// worker with -=. A freshly created delegate or lambda would not match the one that was
        /// attached.
        /// </summary>
        private DoWorkEventHandler doHandler;
        /// <summary>
        /// Progress handler delegate paired with Worker. It is stored for the same reason as
        /// doHandler, so it can later be removed from the same event it was added to.
        /// </summary>
        private ProgressChangedEventHandler chgHandler;
        /// <summary>
        /// Completion handler delegate paired with Worker. Like the other two, it is null until
        /// assigned.
        /// </summary>
        private RunWorkerCompletedEventHandler compHandler;
        /// <summary>
        /// Result flag of a scan. It starts false, as any bool field does, until scan code sets it.
        /// </summary>
        private bool isScanSuccess;
        /// <summary>
        /// Running counters for scanning and separation. As int fields they all start at 0, so a
        /// value of 0 also means "not yet counted".
        /// </summary>
        private int m_iCurrentScanCount;
        private int m_iDocSepPageCount;
        private int m_iDocSepIndex;
        private int m_iBatchSepIndex;
        /// <summary>
        /// Starts at PROCESS_TYPE.NONE, so no suspend type is in effect until scan code assigns
        /// one.
        /// </summary>
        private CommonFunc.PROCESS_TYPE scanSuspendType = CommonFunc.PROCESS_TYPE.NONE;
        /// <summary>
        /// Count used by replace scanning. It starts at 0 like the other int fields.
        /// </summary>
        private int allReplaceScanCount;
        private bool m_bASCReplaceEnabled;
        /// <summary>
        /// Latch that starts false; it remembers that the assisted-scan check has already been done
        /// for this instance.
        /// </summary>
        private bool m_bHasCheckedAssistedScan;

        /// <summary>
        /// Public auto-properties with no change notification. Setting them does not refresh any
        /// binding, and both start at 0, which is also a valid index.
        /// </summary>
        public int m_iSingleSelectedIndex { get; set; }
        public int m_iSingleSelectedIndexInScanJob { get; set; }

        /// <summary>
        /// Rotation to apply, typed by the document-type bean's ROTATE_DEGREES enum. It holds that
        /// enum's default value until assigned.
        /// </summary>
        private DocumentTypeBean.ROTATE_DEGREES m_rotateDegree;
        private bool m_bShowedScanView;
        /// <summary>
        /// Previously handled item model. It starts null, so any reader must allow for a null
        /// before the first assignment.
        /// </summary>
        private ScanBrowseItemModel preModel;
        /// <summary>
        /// List of pixel-type kinds for the display-sharp settings. It is not created here, so it
        /// stays null until code assigns a list.
        /// </summary>
        private List<DocumentTypeBean.PIXEL_TYPE_KIND> DisplaySharpColorList;
        /// <summary>
        /// Inputs for inserting images from files: a flag saying the source is a file, the chosen
        /// paths, and whether those files were accessible. The path array is null until set.
        /// </summary>
        private bool bImageFromFile;
        private string[] InsertFilePath;
        private bool isFileHasAccess;
        /// <summary>
        /// Bookkeeping for moving images: count before the move, total moved, the current position,
        /// and a completion flag. All start at 0 or false.
        /// </summary>
        private int preMoveImageCount;
        private int allMovedImageCount;
        private int moveImageIndex;
        private bool isMovedImageDone;
        /// <summary>
        /// The mode of the separator edit; ShowEditSeparatorWindow sets it when an edit starts.
        /// </summary>
        private SEPARATOR_EDIT_MODE sepEditMode = SEPARATOR_EDIT_MODE.ADD;                   //編集モード
        /// <summary>
        /// Line view model currently under separator edit. It is public and null until an edit
        /// assigns it, so outside readers must check for null.
        /// </summary>
        public ScanBrowseLineViewModel editingSepLineVM;
        /// <summary>
        /// Public field that gates separator editing. It has no notification, so bindings do not
        /// see changes made to it.
        /// </summary>
        public bool IsEditSeparatorEnabled;
        /// <summary>
        /// Static, so one value is shared by every ScanBrowseViewModel instance. The private setter
        /// means only this class can change it, while any code can read it.
        /// </summary>
        public static bool doScanDisplayBatchScan { get; private set; }
        /// <summary>
        /// Dialog used to edit the batch folder. It is null until one is created.
        /// </summary>
        private ScanBatchFolderEdit ScanBatchEditDlg;
        /// <summary>
        /// Count of pages that failed during scanning. It is declared as Int32, the same type as
        /// int.
        /// </summary>
        private Int32 errorScanPageCount;
        private bool isOutOfDiskMemory;
        /// <summary>
        /// Anchor index for a shift-click range selection. It starts at 0, the same as the first
        /// item, until a first click stores a real anchor.
        /// </summary>
        private int shiftSelectFirstIndex;
        /// <summary>
        /// Size of the zoom-on-rectangle area, public and starting at 0.0. A zero size is the
        /// untouched default, not a measured one.
        /// </summary>
        public double zoomOnRectangleWidth = 0.0;
        public double zoomOnRectangleHeight = 0.0;
        /// <summary>
        /// Point coordinates, public and starting at 0.0. Note that the field names use the
        /// spelling "coodinate".
        /// </summary>
        public double coodinatePointX = 0.0;
        public double coodinatePointY = 0.0;
        /// <summary>
        /// Public flag for whether Ctrl or Shift is held during selection. It starts false.
        /// </summary>
        public bool bIsCtrlOrShiftPressed = false;
        /// <summary>
        /// Position of the vertical insertion indicator: an index, plus a flag saying whether the
        /// indicator sits after that item rather than before it.
        /// </summary>
        public bool bVerticalIndicatorAfter;
        public  int iVerticalIndicatorIndex { get; set; }
        /// <summary>
        /// Not cached: each read calls CommunicationTool.Instance.GetProc with the SCAN key and the
        /// same arguments, then GetScanChannel(true). Two reads in one expression do two lookups,
        /// so storing the result in a local is what keeps one channel across a sequence of calls.
        /// </summary>
        private IScan ScanChannel
        {
            get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true); }
        }
        /// <summary>
        /// Same lookup as ScanChannel, but it ends in GetDocumentTypeBeanChannel(true). It is also
        /// resolved again on every read.
        /// </summary>
        private IDocumentTypeBean DocumentBeanChannel
        {
            get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetDocumentTypeBeanChannel(true); }
        }
        #endregion

        /// <summary>
        /// Loop and unit counters plus the last group names seen, for normal and for batch
        /// separation. They start at 0 and null, so a null last group means no group has been
        /// recorded yet.
        /// </summary>
        private int iloopCnt;
        private int iUnitCnt;
        private string strLastGroup;
        private string strBatchSepLastGroup;
        /// <summary>
        /// Drag-and-drop controller for the view. It is null until assigned.
        /// </summary>
        private DragAndDropController dadController;

        /// <summary>
        /// The current line and the last line, each a ScanBrowseLineViewModel. Both start null.
        /// </summary>
        private ScanBrowseLineViewModel SingleLine;
        private ScanBrowseLineViewModel LastSingleLine;
        /// <summary>
        /// Backing field for itemViewModel. Code that assigns this field directly bypasses the
        /// property and raises no change event.
        /// </summary>
        private ObservableCollection<ScanBrowseItemViewModel> item;
        /// <summary>
        /// Item view models bound to the view. Adding to or removing from the collection notifies
        /// through ObservableCollection itself; the setter's event is needed only when the whole
        /// collection is replaced, so bindings switch to the new instance.
        /// </summary>
        public ObservableCollection<ScanBrowseItemViewModel> itemViewModel 
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                OnPropertyChanged("itemViewModel");
            }       
        }

        /// <summary>
        /// Weak reference to the view, so this view model does not by itself keep a closed
        /// ScanBrowseView in memory.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Returns null in three cases: the view was never set, it was set to null, or it has been
        /// garbage-collected. The 'as' cast also gives null if the target is not a ScanBrowseView.
        /// Callers must therefore null-check every read.
        /// </summary>
        public ScanBrowseView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ScanBrowseView;
            }
            set
            {
                // Assigning null drops the holder entirely instead of wrapping null, so the
                // getter's first check catches it. Each non-null assignment creates a new
                // WeakReference.
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    _viewHolder = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// Starts null, so the line list has nothing to show until a collection is assigned.
        /// </summary>
        private ObservableCollection<ScanBrowseLineViewModel> _linedItemsSource = null;
        /// <summary>
        /// Line view models for the lined layout. As with itemViewModel, the setter's change event
        /// matters only when the collection is swapped for another one.
        /// </summary>
        public ObservableCollection<ScanBrowseLineViewModel> linedItemsSource
        {
            get
            {
                return _linedItemsSource;
            }
            set
            {
                _linedItemsSource = value;
                OnPropertyChanged("linedItemsSource");
            }
        }

        /// <summary>
        /// Public backing field with a default of true. Writing the field directly skips
        /// OnPropertyChanged, so assign through MainTextVisibility when the view must update.
        /// </summary>
        public bool _mainTextVisibility = true;
        public bool MainTextVisibility
        {
            get
            {
                return _mainTextVisibility;
            }
            set
            {
                // Like every plain setter in this class, it stores the value and raises the event
                // with a string literal equal to the property name. The event is raised even when
                // the value has not changed. Renaming the property without the string would
                // silently break its bindings.
                _mainTextVisibility = value;
                OnPropertyChanged("MainTextVisibility");
            }
        }

        /// <summary>
        /// Visibility of the main image, the counterpart to MainTextVisibility. It reads and writes
        /// _mainImageVisibility.
        /// </summary>
        public bool MainImageVisibility
        {
            get
            {
                return _mainImageVisibility;
            }
            set
            {
                _mainImageVisibility = value;
                OnPropertyChanged("MainImageVisibility");
            }
        }

        /// <summary>
        /// Public backing field with a default of false, so this image area starts hidden.
        /// </summary>
        public bool _mImageVisibility = false;
        public bool MImageVisibility
        {
            get
            {
                return _mImageVisibility;
            }
            set
            {
                _mImageVisibility = value;
                OnPropertyChanged("MImageVisibility");
            }
        }

        /// <summary>
        /// Public backing field with a default of true, so the scan view's main text starts
        /// visible.
        /// </summary>
        public bool _scanViewMainTextVisibility = true;
        public bool ScanViewMainTextVisibility
        {
            get
            {
                return _scanViewMainTextVisibility;
            }
            set
            {
                _scanViewMainTextVisibility = value;
                OnPropertyChanged("ScanViewMainTextVisibility");
            }
        }

        /// <summary>
        /// Starts null, so a bound text element shows nothing until a message is set.
        /// </summary>
        private string _scanViewMainText = null;
        public string ScanViewMainText
        {
            get
            {
                return _scanViewMainText;
            }
            set
            {
                _scanViewMainText = value;
                OnPropertyChanged("ScanViewMainText");
            }
        }

        #region Undo&Re-Do Text

        /// <summary>
        /// Menu label for Undo. This property and the three that follow carry display strings only;
        /// they do not perform undo or redo themselves.
        /// </summary>
        public string UndoMenuItem
        {
            get
            {
                return _undoMenuItem;
            }
            set
            {
                _undoMenuItem = value;
                OnPropertyChanged("UndoMenuItem");
            }
        }

        /// <summary>
        /// Shortcut text shown beside the Undo label. It is a plain string, separate from any key
        /// binding.
        /// </summary>
        public string UndoMenuItemShortcut
        {
            get
            {
                return _undoMenuItemShortcut;
            }
            set
            {
                _undoMenuItemShortcut = value;
                OnPropertyChanged("UndoMenuItemShortcut");
            }
        }

        public string RedoMenuItem
        {
            get
            {
                return _redoMenuItem;
            }
            set
            {
                _redoMenuItem = value;
                OnPropertyChanged("RedoMenuItem");
            }
        }

        public string RedoMenuItemShortcut
        {
            get
            {
                return _redoMenuItemShortcut;
            }
            set
            {
                _redoMenuItemShortcut = value;
                OnPropertyChanged("RedoMenuItemShortcut");
            }
        }

        #endregion

        #region Delete Menu Item Text

        /// <summary>
        /// Label and shortcut text for the Delete menu entry. They follow the same
        /// store-then-notify pattern as the undo properties.
        /// </summary>
        public string DeletemenuItem
        {
            get
            {
                return _deletemenuItem;
            }
            set
            {
                _deletemenuItem = value;
                OnPropertyChanged("DeletemenuItem");
            }
        }
        public string DeletemenuItemShortcut
        {
            get
            {
                return _deletemenuItemShortcut;
            }
            set
            {
                _deletemenuItemShortcut = value;
                OnPropertyChanged("DeletemenuItemShortcut");
            }
        }

        #endregion

        #region Cut Shortcut

        /// <summary>
        /// Shortcut text for Cut. It sits in its own region, apart from the Cut label below.
        /// </summary>
        public string CutmenuItemShortcut
        {
            get
            {
                return _cutmenuItemShortcut;
            }
            set
            {
                _cutmenuItemShortcut = value;
                OnPropertyChanged("CutmenuItemShortcut");
            }
        }

        #endregion

        #region Cut Menu Item Text

        public string CutmenuItem
        {
            get
            {
                return _cutmenuItem;
            }
            set
            {
                _cutmenuItem = value;
                OnPropertyChanged("CutmenuItem");
            }
        }

        #endregion

        #region Copy Menu Item Text

        /// <summary>
        /// Label and shortcut text for Copy, using the same store-then-notify pattern.
        /// </summary>
        public string CopymenuItem
        {
            get
            {
                return _copymenuItem;
            }
            set
            {
                _copymenuItem = value;
                OnPropertyChanged("CopymenuItem");
            }
        }
        public string CopymenuItemShortcut
        {
            get
            {
                return _copymenuItemShortcut;
            }
            set
            {
                _copymenuItemShortcut = value;
                OnPropertyChanged("CopymenuItemShortcut");
            }
        }

        #endregion

        #region Paste Menu Item Text

        /// <summary>
        /// Label and shortcut text for Paste.
        /// </summary>
        public string PastemenuItem
        {
            get
            {
                return _pastemenuItem;
            }
            set
            {
                _pastemenuItem = value;
                OnPropertyChanged("PastemenuItem");
            }
        }
        public string PastemenuItemShortcut
        {
            get
            {
                return _pastemenuItemShortcut;
            }
            set
            {
                _pastemenuItemShortcut = value;
                OnPropertyChanged("PastemenuItemShortcut");
            }
        }

        #endregion

        #region LiteralSmaller Menu Item Text

        /// <summary>
        /// Label and shortcut text for the LiteralSmaller menu entry.
        /// </summary>
        public string LiteralSmallermenuItem
        {
            get
            {
                return _literalSmallermenuItem;
            }
            set
            {
                _literalSmallermenuItem = value;
                OnPropertyChanged("LiteralSmallermenuItem");
            }
        }

        public string LiteralSmallermenuItemShortcut
        {
            get
            {
                return _literalSmallermenuItemShortcut;
            }
            set
            {
                _literalSmallermenuItemShortcut = value;
                OnPropertyChanged("LiteralSmallermenuItemShortcut");
            }
        }

        #endregion

        #region LiteralLarger Menu Item Text

        /// <summary>
        /// Label and shortcut text for the LiteralLarger menu entry.
        /// </summary>
        public string LiteralLargermenuItem
        {
            get
            {
                return _literalLargermenuItem;
            }
            set
            {
                _literalLargermenuItem = value;
                OnPropertyChanged("LiteralLargermenuItem");
            }
        }

        public string LiteralLargermenuItemShortcut
        {
            get
            {
                return _literalLargermenuItemShortcut;
            }
            set
            {
                _literalLargermenuItemShortcut = value;
                OnPropertyChanged("LiteralLargermenuItemShortcut");
            }
        }

        #endregion

        #region ToolTip Menu Text

        /// <summary>
        /// Shortcut strings for tooltips, held separately from the menu shortcut properties above.
        /// Setting one set does not update the other.
        /// </summary>
        public string ToolTipDeleteShortcut
        {
            get
            {
                return _toolTipDeleteShortcut;
            }
            set
            {
                _toolTipDeleteShortcut = value;
                OnPropertyChanged("ToolTipDeleteShortcut");
            }

        }
        public string ToolTipCutShortcut
        {
            get
            {
                return _toolTipCutShortcut;
            }
            set
            {
                _toolTipCutShortcut = value;
                OnPropertyChanged("ToolTipCutShortcut");
            }
        }
        public string ToolTipCopyShortcut
        {
            get
            {
                return _toolTipCopyShortcut;
            }
            set
            {
                _toolTipCopyShortcut = value;
                OnPropertyChanged("ToolTipCopyShortcut");
            }

        }
        public string ToolTipPasteShortcut
        {
            get
            {
                return _toolTipPasteShortcut;
            }
            set
            {
                _toolTipPasteShortcut = value;
                OnPropertyChanged("ToolTipPasteShortcut");
            }
        }
        public string ToolTipUndoShortcut
        {
            get
            {
                return _toolTipUndoShortcut;
            }
            set
            {
                _toolTipUndoShortcut = value;
                OnPropertyChanged("ToolTipUndoShortcut");
            }
        }
        public string ToolTipRedoShortcut
        {
            get
            {
                return _toolTipRedoShortcut;
            }
            set
            {
                _toolTipRedoShortcut = value;
                OnPropertyChanged("ToolTipRedoShortcut");
            }
        }
        #endregion

        #region Top Panel Button IsChecked / Visiility

        /// <summary>
        /// The panel states are typed bool?, matching the nullable IsChecked of WPF toggle buttons.
        /// A binding can therefore also push null, the indeterminate state, and this setter stores
        /// it as-is.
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
        /// Checked state of the assisted add-scan panel button. It uses the same nullable
        /// store-then-notify pattern as IsScanPanelChecked.
        /// </summary>
        public bool? IsAssistedAddScanPanelChecked
        {
            get
            {
                return _isAssistedAddScanPanelChecked;
            }
            set
            {
                _isAssistedAddScanPanelChecked = value;
                OnPropertyChanged("IsAssistedAddScanPanelChecked");
            }
        }

        /// <summary>
        /// Checked states for replace scan and assisted replace scan.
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

        public bool? IsAssistedReplaceScanPanelChecked
        {
            get
            {
                return _isAssistedReplaceScanPanelChecked;
            }
            set
            {
                _isAssistedReplaceScanPanelChecked = value;
                OnPropertyChanged("IsAssistedReplaceScanPanelChecked");
            }
        }

        /// <summary>
        /// Checked state for the after-scan correction panel.
        /// </summary>
        public bool? IsAfterScanCorrectionPanelChecked
        {
            get
            {
                return _isAfterScanCorrectionPanelChecked;
            }
            set
            {
                _isAfterScanCorrectionPanelChecked = value;
                OnPropertyChanged("IsAfterScanCorrectionPanelChecked");
            }
        }

        /// <summary>
        /// The three rotate states are separate properties. Nothing in these setters clears the
        /// other two, so any mutual exclusion has to come from the caller or the view.
        /// </summary>
        public bool? IsRotatePanelChecked
        {
            get
            {
                return _isRotatePanelChecked;
            }
            set
            {
                _isRotatePanelChecked = value;
                OnPropertyChanged("IsRotatePanelChecked");
            }
        }

        public bool? IsRotateNegative90PanelChecked
        {
            get
            {
                return _isRotateNegative90PanelChecked;
            }
            set
            {
                _isRotateNegative90PanelChecked = value;
                OnPropertyChanged("IsRotateNegative90PanelChecked");
            }
        }

        public bool? IsRotate180PanelChecked
        {
            get
            {
                return _isRotate180PanelChecked;
            }
            set
            {
                _isRotate180PanelChecked = value;
                OnPropertyChanged("IsRotate180PanelChecked");
            }
        }

        /// <summary>
        /// Checked states for the edit group: Edit, Cut, Copy and Paste. Each is an independent
        /// nullable flag.
        /// </summary>
        public bool? IsEditPanelChecked
        {
            get
            {
                return _isEditPanelChecked;
            }
            set
            {
                _isEditPanelChecked = value;
                OnPropertyChanged("IsEditPanelChecked");
            }
        }

        public bool? IsCutPanelChecked
        {
            get
            {
                return _isCutPanelChecked;
            }
            set
            {
                _isCutPanelChecked = value;
                OnPropertyChanged("IsCutPanelChecked");
            }
        }

        public bool? IsCopyPanelChecked
        {
            get
            {
                return _isCopyPanelChecked;
            }
            set
            {
                _isCopyPanelChecked = value;
                OnPropertyChanged("IsCopyPanelChecked");
            }
        }

        public bool? IsPastePanelChecked
        {
            get
            {
                return _isPastePanelChecked;
            }
            set
            {
                _isPastePanelChecked = value;
                OnPropertyChanged("IsPastePanelChecked");
            }
        }

        /// <summary>
        /// Checked states for splitting and merging documents.
        /// </summary>
        public bool? IsSplitDocPanelChecked
        {
            get
            {
                return _isSplitDocPanelChecked;
            }
            set
            {
                _isSplitDocPanelChecked = value;
                OnPropertyChanged("IsSplitDocPanelChecked");
            }
        }

        public bool? IsMergeDocPanelChecked
        {
            get
            {
                return _isMergeDocPanelChecked;
            }
            set
            {
                _isMergeDocPanelChecked = value;
                OnPropertyChanged("IsMergeDocPanelChecked");
            }
        }

        /// <summary>
        /// Unlike the panel states above, the magnifier and zoom-on-rectangle flags are plain bool
        /// with private backing fields declared next to them, so null is not possible here.
        /// </summary>
        private bool _isMagnifierChecked;
        public bool IsMagnifierChecked
        {
            get
            {
                return _isMagnifierChecked;
            }
            set
            {
                _isMagnifierChecked = value;
                OnPropertyChanged("IsMagnifierChecked");
            }
        }

        private bool _isZoomOnRectangleChecked;
        public bool IsZoomOnRectangleChecked
        {
            get
            {
                return _isZoomOnRectangleChecked;
            }
            set
            {
                _isZoomOnRectangleChecked = value;
                OnPropertyChanged("IsZoomOnRectangleChecked");
            }
        }

        /// <summary>
        /// Checked states for Mark and Unmark.
        /// </summary>
        public bool? IsMarkPanelChecked
        {
            get
            {
                return _isMarkPanelChecked;
            }
            set
            {
                _isMarkPanelChecked = value;
                OnPropertyChanged("IsMarkPanelChecked");
            }
        }

        public bool? IsUnmarkPanelChecked
        {
            get
            {
                return _isUnmarkPanelChecked;
            }
            set
            {
                _isUnmarkPanelChecked = value;
                OnPropertyChanged("IsUnmarkPanelChecked");
            }
        }

        /// <summary>
        /// Checked states for Undo and Redo.
        /// </summary>
        public bool? IsUndoRedoPanelChecked
        {
            get
            {
                return _isUndoRedoPanelChecked;
            }
            set
            {
                _isUndoRedoPanelChecked = value;
                OnPropertyChanged("IsUndoRedoPanelChecked");
            }
        }

        public bool? IsRedoPanelChecked
        {
            get
            {
                return _isRedoPanelChecked;
            }
            set
            {
                _isRedoPanelChecked = value;
                OnPropertyChanged("IsRedoPanelChecked");
            }
        }

        /// <summary>
        /// Checked states for the browse layouts: Browse, Thumbnail, Full Page and Two Page.
        /// </summary>
        public bool? IsBrowsePanelChecked
        {
            get
            {
                return _isBrowsePanelChecked;
            }
            set
            {
                _isBrowsePanelChecked = value;
                OnPropertyChanged("IsBrowsePanelChecked");
            }
        }

        public bool? IsThumbnailPanelChecked
        {
            get
            {
                return _isThumbnailPanelChecked;
            }
            set
            {
                _isThumbnailPanelChecked = value;
                OnPropertyChanged("IsThumbnailPanelChecked");
            }
        }

        public bool? IsFullPagePanelChecked
        {
            get
            {
                return _isFullPagePanelChecked;
            }
            set
            {
                _isFullPagePanelChecked = value;
                OnPropertyChanged("IsFullPagePanelChecked");
            }
        }

        public bool? IsTwoPagePanelChecked
        {
            get
            {
                return _isTwoPagePanelChecked;
            }
            set
            {
                _isTwoPagePanelChecked = value;
                OnPropertyChanged("IsTwoPagePanelChecked");
            }
        }

        /// <summary>
        /// Checked states for the fit modes: fit to scale, fit to width and fit to whole.
        /// </summary>
        public bool? IsFitToScalePanelChecked
        {
            get
            {
                return _isFitToScalePanelChecked;
            }
            set
            {
                _isFitToScalePanelChecked = value;
                OnPropertyChanged("IsFitToScalePanelChecked");
            }
        }

        public bool? IsFitToWidthPanelChecked
        {
            get
            {
                return _isFitToWidthPanelChecked;
            }
            set
            {
                _isFitToWidthPanelChecked = value;
                OnPropertyChanged("IsFitToWidthPanelChecked");
            }
        }

        public bool? IsFitToWholePanelChecked
        {
            get
            {
                return _isFitToWholePanelChecked;
            }
            set
            {
                _isFitToWholePanelChecked = value;
                OnPropertyChanged("IsFitToWholePanelChecked");
            }
        }

        /// <summary>
        /// Checked states for the filters: filter off, multifeed, AIQC, blank page, mark view and
        /// unindexed. Each is stored independently.
        /// </summary>
        public bool? IsFilterOffPanelChecked
        {
            get
            {
                return _isFilterOffPanelChecked;
            }
            set
            {
                _isFilterOffPanelChecked = value;
                OnPropertyChanged("IsFilterOffPanelChecked");
            }
        }

        public bool? IsMultifeedPanelChecked
        {
            get
            {
                return _isMultifeedPanelChecked;
            }
            set
            {
                _isMultifeedPanelChecked = value;
                OnPropertyChanged("IsMultifeedPanelChecked");
            }
        }

        public bool? IsAIQCPanelChecked
        {
            get
            {
                return _isAIQCPanelChecked;
            }
            set
            {
                _isAIQCPanelChecked = value;
                OnPropertyChanged("IsAIQCPanelChecked");
            }
        }

        public bool? IsBlankPagePanelChecked
        {
            get
            {
                return _isBlankPagePanelChecked;
            }
            set
            {
                _isBlankPagePanelChecked = value;
                OnPropertyChanged("IsBlankPagePanelChecked");
            }
        }

        public bool? IsMarkViewPanelChecked
        {
            get
            {
                return _isMarkViewPanelChecked;
            }
            set
            {
                _isMarkViewPanelChecked = value;
                OnPropertyChanged("IsMarkViewPanelChecked");
            }
        }

        public bool? IsUnindexedPanelChecked
        {
            get
            {
                return _isUnindexedPanelChecked;
            }
            set
            {
                _isUnindexedPanelChecked = value;
                OnPropertyChanged("IsUnindexedPanelChecked");
            }
        }

        /// <summary>
        /// Checked states for the three display-sharp settings, each paired with a color string
        /// further down.
        /// </summary>
        public bool? IsDisplaySharp1PanelChecked
        {
            get
            {
                return _isDisplaySharp1PanelChecked;
            }
            set
            {
                _isDisplaySharp1PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp1PanelChecked");
            }
        }

        public bool? IsDisplaySharp2PanelChecked
        {
            get
            {
                return _isDisplaySharp2PanelChecked;
            }
            set
            {
                _isDisplaySharp2PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp2PanelChecked");
            }
        }

        public bool? IsDisplaySharp3PanelChecked
        {
            get
            {
                return _isDisplaySharp3PanelChecked;
            }
            set
            {
                _isDisplaySharp3PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp3PanelChecked");
            }
        }

        /// <summary>
        /// Checked states for the file and print panels.
        /// </summary>
        public bool? IsFilePanelChecked
        {
            get
            {
                return _isFilePanelChecked;
            }
            set
            {
                _isFilePanelChecked = value;
                OnPropertyChanged("IsFilePanelChecked");
            }
        }

        public bool? IsPrintPanelChecked
        {
            get
            {
                return _isPrintPanelChecked;
            }
            set
            {
                _isPrintPanelChecked = value;
                OnPropertyChanged("IsPrintPanelChecked");
            }
        }

        #endregion

        #region Display Switchers

        /// <summary>
        /// Visibility of the event block list. It has a private bool backing field that starts
        /// false.
        /// </summary>
        private bool _eventBlockListVisibility;
        public bool EventBlockListVisibility
        {
            get
            {
                return _eventBlockListVisibility;
            }
            set
            {
                _eventBlockListVisibility = value;
                OnPropertyChanged("EventBlockListVisibility");
            }
        }

        /// <summary>
        /// Text wrapping flag. It reads and writes the lower-case field txtWrappingWrapOverFlow.
        /// </summary>
        public bool TxtWrappingWrapOverFlow
        {
            get
            {
                return txtWrappingWrapOverFlow;
            }
            set
            {
                txtWrappingWrapOverFlow = value;
                OnPropertyChanged("TxtWrappingWrapOverFlow");
            }
        }

        #endregion

        #region Scan Panel State Indicator
        /// <summary>
        /// Starts false. The view can bind to IsStyleChange to switch the scan panel's look.
        /// </summary>
        private bool styleChange = false;
        public bool IsStyleChange
        {
            get
            {
                return styleChange;
            }
            set
            {
                styleChange = value;
                OnPropertyChanged("IsStyleChange");
            }
        }
        #endregion

        #region Selected Page Count
        /// <summary>
        /// Backing field for SelectedPageCount. Its name differs from the property, so a search for
        /// the property name will not find direct writes to this field.
        /// </summary>
        int checkedDocumentCount;
        public int SelectedPageCount
        {
            get
            {
                return checkedDocumentCount;
            }
            set
            {
                checkedDocumentCount = value;
                OnPropertyChanged("SelectedPageCount");
            }
        }
        #endregion

       
        /// <summary>
        /// Zero or negative input is raised to 1, so the stored value is never below 1 once set
        /// through the property. An unchanged value returns early with no rebuild. Example: setting
        /// -3 or 0 stores 1; setting 1 again then does nothing; setting 4 stores 4 and calls
        /// SetLineViewList.
        /// </summary>
        public int UnitCount
        {
            get
            {
                return _unitCount;
            }
            set
            {
                if (value <= 0)
                {
                    value = 1;
                }

                // The equality check comes after the clamp, so repeated writes of 0 while the
                // value is already 1 also skip SetLineViewList.
                if (_unitCount == value)
                {
                    return;
                }

                _unitCount = value;
                // No OnPropertyChanged is raised here; the only follow-up on a change is
                // SetLineViewList.
                SetLineViewList();
            }
        }

        #region Presentation Text
        #region Tap Panel

        #region Display Sharp1
        /// <summary>
        /// Color text for Display Sharp 1, kept as a string for the view to bind to.
        /// </summary>
        public string DisplaySharp1Color
        {
            get
            {
                return _displaySharp1Color;
            }
            set
            {
                _displaySharp1Color = value;
                OnPropertyChanged("DisplaySharp1Color");
            }
        }
        #endregion

        #region Display Sharp2
        /// <summary>
        /// Color text for Display Sharp 2, following the same pattern.
        /// </summary>
        public string DisplaySharp2Color
        {
            get
            {
                return _displaySharp2Color;
            }
            set
            {
                _displaySharp2Color = value;
                OnPropertyChanged("DisplaySharp2Color");
            }
        }
        #endregion

        #region Display Sharp3
        /// <summary>
        /// Color text for Display Sharp 3.
        /// </summary>
        public string DisplaySharp3Color
        {
            get
            {
                return _displaySharp3Color;
            }
            set
            {
                _displaySharp3Color = value;
                OnPropertyChanged("DisplaySharp3Color");
            }
        }
        #endregion

        #endregion
        #endregion

        #region ASC Panel
        #region Scan Panel Visibility

        /// <summary>
        /// Private backing fields for the ASC panel's visibility and height properties. As bool and
        /// int fields they all start false or 0, so every mode button starts hidden and every
        /// height starts at 0 until set.
        /// </summary>
        private bool _addScanModeVisibility;
        private bool _assistedAddScanModeVisibility;
        private bool _replaceScanModeVisibility;
        private bool _assistedReplaceScanModeVisibility;
        private bool _afterScanCorrectionModeVisibility;
        private bool _scanASCFiledModeVisibility;
        private bool _replaceScanVisibility;
        private bool _assistedReplaceScanVisibility;
        private bool _afterScanCorrectionVisibility;
        private bool _addScanVisibility;
        private bool _assistedAddScanVisibility;
        /// <summary>
        /// Height of the ASC mode view, exposed as ASCModeViewHeight.
        /// </summary>
        private int _scanASCModeViewHeight;
        private bool _rotate90ModeVisibility;
        private bool _rotateNegative90ModeVisibility;
        private bool _rotate180ModeVisibility;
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
        private bool _browseModeVisibility;
        private bool _thubmnailModeVisibility;
        private bool _fullPageModeVisibility;
        private bool _twoPageModeVisibility;
        /// <summary>
        /// Fit, zoom, filter, display-sharp, insert-file, print and suspend-batch visibility flags,
        /// together with the paste-enabled flag and the view heights. All start false or 0.
        /// </summary>
        private bool _fitToScaleModeVisibility;
        private bool _fitToWidthModeVisibility;
        private bool _fitToWholeModeVisibility;
        private bool _zoomOnRectangleVisibility;
        private bool _filterOffVisibility;
        private bool _filterMultifeedVisibility;
        private bool _filterAIQCVisibility;
        private bool _filterBlankPageVisibility;
        private bool _filterMarkViewVisibility;
        private bool _filterUnindexedVisibility;
        private bool _displaySharp1ModeVisibility;
        private bool _displaySharp2ModeVisibility;
        private bool _displaySharp3ModeVisibility;
        private bool _insertFileModeVisibility;
        private bool _printModeVisibility;
        private bool _suspendBatchVisibility;
        private bool _isPasteEnabled;
        private int _fieldModeViewHeight;
        private int _displaySharp1ViewHeight;
        private int _displaySharp2ViewHeight;
        private int _displaySharp3ViewHeight;

        /// <summary>
        /// Visibility of the add-scan mode button. It and the ASC properties after it store the
        /// value and notify under their own names.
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

        public bool AssistedAddScanModeVisibility
        {
            get
            {
                return _assistedAddScanModeVisibility;
            }
            set
            {
                _assistedAddScanModeVisibility = value;
                OnPropertyChanged("AssistedAddScanModeVisibility");
            }
        }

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

        public bool AssistedReplaceScanModeVisibility
        {
            get
            {
                return _assistedReplaceScanModeVisibility;
            }
            set
            {
                _assistedReplaceScanModeVisibility = value;
                OnPropertyChanged("AssistedReplaceScanModeVisibility");
            }
        }

        public bool AfterScanCorrectionModeVisibility
        {
            get
            {
                return _afterScanCorrectionModeVisibility;
            }
            set
            {
                _afterScanCorrectionModeVisibility = value;
                OnPropertyChanged("AfterScanCorrectionModeVisibility");
            }
        }

        /// <summary>
        /// Reads and writes _scanASCFiledModeVisibility. The property and field names differ, and
        /// both are used as they stand.
        /// </summary>
        public bool ASCFiledModeVisibility
        {
            get
            {
                return _scanASCFiledModeVisibility;
            }
            set
            {
                _scanASCFiledModeVisibility = value;
                OnPropertyChanged("ASCFiledModeVisibility");
            }
        }

        /// <summary>
        /// ReplaceScanVisibility is a separate property from ReplaceScanModeVisibility, with its
        /// own field. Setting one leaves the other unchanged.
        /// </summary>
        public bool ReplaceScanVisibility
        {
            get
            {
                return _replaceScanVisibility;
            }
            set
            {
                _replaceScanVisibility = value;
                OnPropertyChanged("ReplaceScanVisibility");
            }
        }

        public bool AssistedReplaceScanVisibility
        {
            get
            {
                return _assistedReplaceScanVisibility;
            }
            set
            {
                _assistedReplaceScanVisibility = value;
                OnPropertyChanged("AssistedReplaceScanVisibility");
            }
        }

        public bool AfterScanCorrectionVisibility
        {
            get
            {
                return _afterScanCorrectionVisibility;
            }
            set
            {
                _afterScanCorrectionVisibility = value;
                OnPropertyChanged("AfterScanCorrectionVisibility");
            }
        }

        /// <summary>
        /// AddScanVisibility is likewise distinct from AddScanModeVisibility.
        /// </summary>
        public bool AddScanVisibility
        {
            get
            {
                return _addScanVisibility;
            }
            set
            {
                _addScanVisibility = value;
                OnPropertyChanged("AddScanVisibility");
            }
        }

        public bool AssistedAddScanVisibility
        {
            get
            {
                return _assistedAddScanVisibility;
            }
            set
            {
                _assistedAddScanVisibility = value;
                OnPropertyChanged("AssistedAddScanVisibility");
            }
        }

        /// <summary>
        /// An int height rather than a bool. It starts at 0 and raises its change event on every
        /// write.
        /// </summary>
        public int ASCModeViewHeight
        {
            get
            {
                return _scanASCModeViewHeight;
            }
            set
            {
                _scanASCModeViewHeight = value;
                OnPropertyChanged("ASCModeViewHeight");
            }
        }

        /// <summary>
        /// Visibility of the three rotate buttons, independent of the IsRotate…Checked states
        /// above.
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
        /// Visibility of the delete, cut, copy and paste buttons.
        /// </summary>
        public bool DeleteModeVisibility
        {
            get
            {
                return _deleteModeVisibility;
            }
            set
            {
                _deleteModeVisibility = value;
                OnPropertyChanged("DeleteModeVisibility");
            }
        }

        public bool CutModeVisibility
        {
            get
            {
                return _cutModeVisibility;
            }
            set
            {
                _cutModeVisibility = value;
                OnPropertyChanged("CutModeVisibility");
            }
        }

        public bool CopyModeVisibility
        {
            get
            {
                return _copyModeVisibility;
            }
            set
            {
                _copyModeVisibility = value;
                OnPropertyChanged("CopyModeVisibility");
            }
        }

        public bool PasteModeVisibility
        {
            get
            {
                return _pasteModeVisibility;
            }
            set
            {
                _pasteModeVisibility = value;
                OnPropertyChanged("PasteModeVisibility");
            }
        }

        /// <summary>
        /// Visibility of the split and merge buttons.
        /// </summary>
        public bool SplitDocModeVisibility
        {
            get
            {
                return _splitDocModeVisibility;
            }
            set
            {
                _splitDocModeVisibility = value;
                OnPropertyChanged("SplitDocModeVisibility");
            }
        }

        public bool MergeDocModeVisibility
        {
            get
            {
                return _mergeDocModeVisibility;
            }
            set
            {
                _mergeDocModeVisibility = value;
                OnPropertyChanged("MergeDocModeVisibility");
            }
        }

        /// <summary>
        /// Visibility of the mark and unmark buttons.
        /// </summary>
        public bool MarkModeVisibility
        {
            get
            {
                return _markModeVisibility;
            }
            set
            {
                _markModeVisibility = value;
                OnPropertyChanged("MarkModeVisibility");
            }
        }

        public bool UnmarkModeVisibility
        {
            get
            {
                return _unmarkModeVisibility;
            }
            set
            {
                _unmarkModeVisibility = value;
                OnPropertyChanged("UnmarkModeVisibility");
            }
        }

        /// <summary>
        /// Visibility of the undo and redo buttons.
        /// </summary>
        public bool UndoModeVisibility
        {
            get
            {
                return _undoModeVisibility;
            }
            set
            {
                _undoModeVisibility = value;
                OnPropertyChanged("UndoModeVisibility");
            }
        }

        public bool RedoModeVisibility
        {
            get
            {
                return _redoModeVisibility;
            }
            set
            {
                _redoModeVisibility = value;
                OnPropertyChanged("RedoModeVisibility");
            }
        }

        /// <summary>
        /// Visibility of the browse layout buttons.
        /// </summary>
        public bool BrowseModeVisibility
        {
            get
            {
                return _browseModeVisibility;
            }
            set
            {
                _browseModeVisibility = value;
                OnPropertyChanged("BrowseModeVisibility");
            }
        }

        /// <summary>
        /// The backing field is spelled _thubmnailModeVisibility while the property and its event
        /// name use "Thumbnail"; the string in OnPropertyChanged matches the property, which is
        /// what bindings need.
        /// </summary>
        public bool ThumbnailModeVisibility
        {
            get
            {
                return _thubmnailModeVisibility;
            }
            set
            {
                _thubmnailModeVisibility = value;
                OnPropertyChanged("ThumbnailModeVisibility");
            }
        }

        public bool FullPageModeVisibility
        {
            get
            {
                return _fullPageModeVisibility;
            }
            set
            {
                _fullPageModeVisibility = value;
                OnPropertyChanged("FullPageModeVisibility");
            }
        }

        /// <summary>
        /// Visibility of the two-page button, the last of the bound visibility properties here.
        /// </summary>
        public bool TwoPageModeVisibility
        {
            get
            {
                return _twoPageModeVisibility;
            }
            set
            {
                _twoPageModeVisibility = value;
                OnPropertyChanged("TwoPageModeVisibility");
            }
        }

        #endregion
        #endregion

        #region Edit Separator

        /// <summary>
        /// Title text for the separator edit window, and whether that window is visible. They start
        /// null and false.
        /// </summary>
        private string strEditSeparatorTitle;
        private bool isSeparatorWinVisible;
        #endregion
        #region CBB
        /// <summary>
        /// Multi-image number and page number. The first is a double; the second is an int.
        /// </summary>
        double multiImageNum;
        int pageNum;
        #endregion
        #region Apply Settings

        /// <summary>
        /// Settings to apply: a document-type name, a separation count and a separation flag. They
        /// start null, 0 and false.
        /// </summary>
        private String _doctypename;
        private int separateNum;
        private bool separate;
        #endregion

        #region Command
        /// <summary>
        /// Command field, null until a RelayCommand is assigned.
        /// </summary>
        private RelayCommand _Command;
        #endregion




    }
}
