/*
 * Holds the bindable state of the full-page scan screen: a large set of checked, visibility,
 * enabled, margin, colour and height properties. Most of them store the value in a backing field
 * and then raise a change notification under the property's own name, so a bound WPF view
 * repaints. Access to the scan process goes through two channel properties, and both look up the
 * SCAN process from the shared CommunicationTool on every read. The page index inside the scan job
 * lives in static storage, so all instances read and write one value. The view is held only
 * through a weak reference, so it can be collected while this view model lives on.
 */
using System.ComponentModel;
using System.Windows;
using System.Collections.Generic;
using System;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region const

        /// <summary>
        /// Null until code creates a BackgroundWorker, so anything that attaches handlers or calls
        /// RunWorkerAsync on it must first check for null or create it.
        /// </summary>
        private BackgroundWorker Worker = null;
        /// <summary>
        /// The do-work, progress and completion delegates are kept in fields instead of being
        /// written inline, so the same delegate instances can later be passed to -= on the worker's
        /// events. A newly built lambda would not match the one that was added and would detach
        /// nothing.
        /// </summary>
        private DoWorkEventHandler doHandler = null;
        private ProgressChangedEventHandler chgHandler = null;
        private RunWorkerCompletedEventHandler compHandler = null;
        private int m_iCurrentScanCount = 0;
        private bool m_bASCReplaceEnabled = false;
        /// <summary>
        /// Public static storage behind m_iCurrentPageIndexInScanJob. Because it is static and
        /// public, every instance shares one value, and writes made straight to this field skip the
        /// property wrapper.
        /// </summary>
        public static int _iCurrentPageIndexInScanJob = 0;
        /// <summary>
        /// Starts false. The path array below starts null, so code reading InsertFilePath must
        /// handle null, and an empty array, before it indexes into it.
        /// </summary>
        private bool bImageFromFile = false;
        private string[] InsertFilePath = null;
        private bool m_bHasCheckedAssistedScan = false;
        /// <summary>
        /// Starts at PROCESS_TYPE.NONE, so code reading it before any assignment sees that value.
        /// </summary>
        TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE scanSuspendType =
            TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.NONE;
        /// <summary>
        /// Defaults to CW90 rather than to no rotation, so a read before any assignment yields the
        /// 90-degree clockwise value.
        /// </summary>
        Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES m_rotateDegree =
            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CW90;
        /// <summary>
        /// Starts at 0, and the flag below starts false, for every new instance. Both are
        /// per-instance fields, unlike the static page indexes.
        /// </summary>
        private int moveImageIndex = 0;
        private bool isMovedImageDone = false;
        /// <summary>
        /// Null until a list is created, so callers must check for null before calling Add, Count
        /// or enumerating it.
        /// </summary>
        private List<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.PIXEL_TYPE_KIND>
            DisplaySharpColorList = null;

        /// <summary>
        /// These four are public fields, not properties. WPF binding does not work on fields, and
        /// writing them raises no PropertyChanged, so they are read and written from code only. All
        /// of them start at zero.
        /// </summary>
        public double zoomOnRectangleWidth = 0;
        public double zoomOnRectangleHeight = 0;
        public double coodinatePointX = 0;
        public double coodinatePointY = 0;

        #endregion

        /// <summary>
        /// Each read calls CommunicationTool.Instance.GetProc for PROC_KEY.SCAN with the arguments
        /// true, true and two empty strings, then asks the returned ProcChannel for its scan
        /// channel with true. Nothing is cached in this class, so every access repeats the lookup.
        /// A caller that needs the channel several times can hold it in a local.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            get
            {
                // If GetProc returns null, the member access on the next line throws a
                // NullReferenceException. This getter does no null check of its own.
                TELDANEX.AlnoRix.Capture.Model.ProcChannel com =
                                TELDANEX.AlnoRix.Capture.Model.CommunicationTool.Instance.GetProc(Proc.Interface.Utilities.CommonFunc.PROC_KEY.SCAN, true, true, "", "");

                return com.GetScanChannel(true);
            }
        }

        /// <summary>
        /// Makes the same SCAN process lookup as ScanChannel with the same arguments, but returns
        /// the document-type bean channel. Two reads, one of each property, go through GetProc
        /// twice.
        /// </summary>
        private Proc.Interface.IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                TELDANEX.AlnoRix.Capture.Model.ProcChannel com = TELDANEX.AlnoRix.Capture.Model.CommunicationTool.Instance.
                    GetProc(Proc.Interface.Utilities.CommonFunc.PROC_KEY.SCAN, true, true, "", "");
                return com.GetDocumentTypeBeanChannel(true);
            }
        }

        /// <summary>
        /// Static auto-property, so one page index is shared by all instances and survives
        /// replacing the view model. It starts at zero.
        /// </summary>
        public static int m_iCurrentPageIndex { get; set; }

        /// <summary>
        /// Plain static wrapper over _iCurrentPageIndexInScanJob with no validation. Setting -1, or
        /// a value past the last page, stores that value unchanged, so range checks belong to the
        /// caller.
        /// </summary>
        public static int m_iCurrentPageIndexInScanJob
        {
            get { return _iCurrentPageIndexInScanJob; }
            set { _iCurrentPageIndexInScanJob = value; }
        }

        public static bool IsFirstPageInDocument
        {
            // Returns whatever WorkSpaceInstance.CompareCurrPageIndexInDoc gives for the shared
            // scan-job index and the value 1. Because the index is static, the answer follows
            // whichever instance or class last wrote it, not necessarily this one.
            get { return TELDANEX.AlnoRix.Capture.Util.WorkSpaceInstance.Instance.CompareCurrPageIndexInDoc(_iCurrentPageIndexInScanJob, 1); }
        }

        #region visibility
        // <summary>
        // UIのページ横のエリアの表示非表示値
        // </summary>
        public bool FieldVisibility
        {
            get { return _fieldVisibility; }
            // Stores the value and then raises PropertyChanged with a literal name. That string
            // must match the property name exactly, or bound controls keep the old value. The
            // event fires even when the value is unchanged, as in the other setters here that
            // follow this store-then-notify shape.
            set
            {
                _fieldVisibility = value;
                // The field is written before the event is raised, so a handler that reads
                // FieldVisibility during the notification already sees the new value. Reversing
                // the two lines would hand listeners the stale one.
                OnPropertyChanged("FieldVisibility");
            }
        }

        private bool _fieldVisibility;

        /// <summary>
        /// ScanView画面上部へのメッセージ
        /// </summary>
        public bool ScanViewMainTextVisibility
        {
            get { return _scanViewMainTextVisibility; }
            set
            {
                // Like the other setters, this one does not compare the old and new values.
                // Setting true twice raises two notifications, and a handler that reacts to the
                // event therefore runs twice.
                _scanViewMainTextVisibility = value;
                OnPropertyChanged("ScanViewMainTextVisibility");
            }
        }
        public bool _scanViewMainTextVisibility;

        /// <summary>
        /// ScanView画面上部へのメッセージ
        /// </summary>
        public string ScanViewMainText
        {
            get { return _scanViewMainText; }
            set
            {
                // Any string, including null or empty, is stored as given. A bound text element
                // shows null as empty text.
                _scanViewMainText = value;
                OnPropertyChanged("ScanViewMainText");
            }
        }
        private string _scanViewMainText;

        /// <summary>
        /// スキャンパネルCheckedチェックボタン
        /// </summary>
        public bool? IsScanPanelChecked
        {
            // Typed bool? to match the IsChecked of a WPF ToggleButton, where null is the
            // indeterminate third state. Code testing this property should use == true, because
            // null is neither checked nor unchecked.
            get { return _isScanPanelChecked; }
            set
            {
                // Only this one flag changes. Setting it clears no other panel's checked state, so
                // keeping just one panel checked at a time is up to the caller.
                _isScanPanelChecked = value;
                OnPropertyChanged("IsScanPanelChecked");
            }
        }

        /// <summary>
        /// 排紙補助原稿追加スキャンパネルCheckedチェックボタン
        /// </summary>
        public bool? IsAssistedAddScanPanelChecked
        {
            get { return _isAssistedAddScanPanelChecked; }
            set
            {
                // The assisted add panel has its own flag, separate from IsScanPanelChecked.
                // Checking one leaves the other as it was.
                _isAssistedAddScanPanelChecked = value;
                OnPropertyChanged("IsAssistedAddScanPanelChecked");
            }
        }


        /// <summary>
        /// 置換パネルCheckedチェックボタン
        /// </summary>
        public bool? IsReplaceScanPanelChecked
        {
            get { return _isReplaceScanPanelChecked; }
            set
            {
                // Raises the notification under "IsReplaceScanPanelChecked". A rename of the
                // property without a matching rename of this string silently breaks its bindings.
                _isReplaceScanPanelChecked = value;
                OnPropertyChanged("IsReplaceScanPanelChecked");
            }
        }

        /// <summary>
        /// 排紙補助原稿置換パネルCheckedチェックボタン
        /// </summary>
        public bool? IsAssistedReplaceScanPanelChecked
        {
            get { return _isAssistedReplaceScanPanelChecked; }
            set
            {
                // The assisted replace flag is separate from IsReplaceScanPanelChecked. Both can
                // hold true at the same moment, because neither setter touches the other.
                _isAssistedReplaceScanPanelChecked = value;
                OnPropertyChanged("IsAssistedReplaceScanPanelChecked");
            }
        }

        /// <summary>
        /// スキャン後補正パネルCheckedチェックボタン
        /// </summary>
        public bool? IsAfterScanCorrectionPanelChecked
        {
            get { return _isAfterScanCorrectionPanelChecked; }
            set
            {
                // Stores null as readily as true or false. A bound ToggleButton with IsThreeState
                // off still displays null as the indeterminate look.
                _isAfterScanCorrectionPanelChecked = value;
                OnPropertyChanged("IsAfterScanCorrectionPanelChecked");
            }
        }

        /// <summary>
        /// 回転パネルCheckedチェックボタン
        /// </summary>
        public bool? IsRotatePanelChecked
        {
            get { return _isRotatePanelChecked; }
            set
            {
                // The three rotate panels (this one, the negative 90 one and the 180 one) each
                // keep their own flag. This setter clears neither of the other two.
                _isRotatePanelChecked = value;
                OnPropertyChanged("IsRotatePanelChecked");
            }
        }

        /// <summary>
        /// 左に90回転パネルCheckedチェックボタン
        /// </summary>
        public bool? IsRotateNegative90PanelChecked
        {
            get { return _isRotateNegative90PanelChecked; }
            set
            {
                // This setter sets only the negative 90 flag. Any mutual exclusion with
                // IsRotatePanelChecked or IsRotate180PanelChecked has to be done by whoever sets
                // it.
                _isRotateNegative90PanelChecked = value;
                OnPropertyChanged("IsRotateNegative90PanelChecked");
            }
        }

        /// <summary>
        /// 180回転パネルCheckedチェックボタン
        /// </summary>
        public bool? IsRotate180PanelChecked
        {
            get { return _isRotate180PanelChecked; }
            set
            {
                // Same store-then-notify shape as the other rotate flags. The event name must stay
                // "IsRotate180PanelChecked" to reach bindings.
                _isRotate180PanelChecked = value;
                OnPropertyChanged("IsRotate180PanelChecked");
            }
        }

        /// <summary>
        /// 編集パネルCheckedチェックボタン
        /// </summary>
        public bool? IsEditPanelChecked
        {
            get { return _isEditPanelChecked; }
            set
            {
                // Stores the value as given and raises IsEditPanelChecked. It does not set or
                // clear the cut, copy or paste flags that follow.
                _isEditPanelChecked = value;
                OnPropertyChanged("IsEditPanelChecked");
            }
        }

        /// <summary>
        /// ハサミCheckedチェックボタン
        /// </summary>
        public bool? IsCutPanelChecked
        {
            get { return _isCutPanelChecked; }
            set
            {
                // Cut, copy and paste each keep an independent flag. Setting cut to true leaves
                // copy and paste unchanged.
                _isCutPanelChecked = value;
                OnPropertyChanged("IsCutPanelChecked");
            }
        }

        /// <summary>
        /// 複製Checkedチェックボタン
        /// </summary>
        public bool? IsCopyPanelChecked
        {
            get { return _isCopyPanelChecked; }
            set
            {
                // Notification name "IsCopyPanelChecked" must match the property, as for every
                // panel flag here.
                _isCopyPanelChecked = value;
                OnPropertyChanged("IsCopyPanelChecked");
            }
        }

        /// <summary>
        /// 貼付Checkedチェックボタン
        /// </summary>
        public bool? IsPastePanelChecked
        {
            get { return _isPastePanelChecked; }
            set
            {
                // The paste flag is only a checked state. The separate enable field
                // _isPasteEnabled further down is not touched by this setter.
                _isPastePanelChecked = value;
                OnPropertyChanged("IsPastePanelChecked");
            }
        }

        /// <summary>
        /// 分割Checkedチェックボタン
        /// </summary>
        public bool? IsSplitDocPanelChecked
        {
            get { return _isSplitDocPanelChecked; }
            set
            {
                // The split and merge flags are independent. Both can be true together unless the
                // caller prevents it.
                _isSplitDocPanelChecked = value;
                OnPropertyChanged("IsSplitDocPanelChecked");
            }
        }

        /// <summary>
        /// 連結Checkedチェックボタン
        /// </summary>
        public bool? IsMergeDocPanelChecked
        {
            get { return _isMergeDocPanelChecked; }
            set
            {
                // Stores the merge panel state and notifies under its own name only.
                _isMergeDocPanelChecked = value;
                OnPropertyChanged("IsMergeDocPanelChecked");
            }
        }

        /// <summary>
        /// 四角を描くCheckedチェックボタン
        /// </summary>
        public bool? IsDrawZoneChecked
        {
            get { return _isDrawZoneChecked; }
            set
            {
                // Nullable like most panel flags. A null written here reaches bindings as the
                // indeterminate state.
                _isDrawZoneChecked = value;
                OnPropertyChanged("IsDrawZoneChecked");
            }
        }

        /// <summary>
        /// 拡大鏡モードのオン／オフ
        /// </summary>
        public bool IsMagnifierChecked
        {
            // A plain bool, unlike most panel flags, so the magnifier has only on and off. Its
            // backing field is initialized to false, so a new instance starts with the magnifier
            // off.
            get { return _isMagnifierChecked; }
            set
            {
                _isMagnifierChecked = value;
                OnPropertyChanged("IsMagnifierChecked");
            }
        }
        private bool _isMagnifierChecked = false;

        /// <summary>
        /// ズームの四角を描くパネルのオン／オフ
        /// </summary>
        public bool IsZoomOnRectangleChecked
        {
            // Also a plain bool that starts false. The public zoomOnRectangleWidth,
            // zoomOnRectangleHeight and coordinate fields at the top are separate doubles that
            // this setter does not touch.
            get { return _isZoomOnRectangleChecked; }
            set
            {
                _isZoomOnRectangleChecked = value;
                OnPropertyChanged("IsZoomOnRectangleChecked");
            }
        }
        private bool _isZoomOnRectangleChecked = false;

        /// <summary>
        /// マークパネルCheckedチェックボタン
        /// </summary>
        public bool? IsMarkPanelChecked
        {
            get { return _isMarkPanelChecked; }
            set
            {
                // The mark and unmark flags are separate. Setting one does not reset the other.
                _isMarkPanelChecked = value;
                OnPropertyChanged("IsMarkPanelChecked");
            }
        }

        /// <summary>
        /// マーク解除パネルCheckedチェックボタン
        /// </summary>
        public bool? IsUnmarkPanelChecked
        {
            get { return _isUnmarkPanelChecked; }
            set
            {
                _isUnmarkPanelChecked = value;
                OnPropertyChanged("IsUnmarkPanelChecked");
            }
        }

        /// <summary>
        /// FieldEventBlockVisibility
        /// </summary>
        public bool FieldEventBlockVisibility
        {
            // A plain bool, so it cannot carry the indeterminate state that the bool? panel flags
            // allow.
            get { return _fieldEventBlockVisibility; }
            set
            {
                _fieldEventBlockVisibility = value;
                OnPropertyChanged("FieldEventBlockVisibility");
            }
        }
        private bool _fieldEventBlockVisibility;


        /// <summary>
        /// アンドゥ、リドゥパネルCheckedチェックボタン
        /// </summary>
        public bool? IsUndoRedoPanelChecked
        {
            get { return _isUndoRedoPanelChecked; }
            set
            {
                // The undo-redo panel and the redo panel below keep separate flags. Each setter
                // notifies only its own name.
                _isUndoRedoPanelChecked = value;
                OnPropertyChanged("IsUndoRedoPanelChecked");
            }
        }

        /// <summary>
        /// Redoパネルチェックボタン
        /// </summary>
        public bool? IsRedoPanelChecked
        {
            get { return _isRedoPanelChecked; }
            set
            {
                _isRedoPanelChecked = value;
                OnPropertyChanged("IsRedoPanelChecked");
            }
        }

        /// <summary>
        /// ブラウズモードCheckedチェックボタン
        /// </summary>
        public bool? IsBrowsePanelChecked
        {
            get { return _isBrowsePanelChecked; }
            set
            {
                // The browse flag is stored independently of the thumbnail, full-page and two-page
                // flags that follow.
                _isBrowsePanelChecked = value;
                OnPropertyChanged("IsBrowsePanelChecked");
            }
        }

        /// <summary>
        /// 全体リストパネルCheckedチェックボタン
        /// </summary>
        public bool? IsThumbnailPanelChecked
        {
            get { return _isThumbnailPanelChecked; }
            set
            {
                // Thumbnail, full-page and two-page are separate flags. Making one true does not
                // clear the others here.
                _isThumbnailPanelChecked = value;
                OnPropertyChanged("IsThumbnailPanelChecked");
            }
        }

        /// <summary>
        /// 複数表示しないパネルCheckedチェックボタン
        /// </summary>
        public bool? IsFullPagePanelChecked
        {
            get { return _isFullPagePanelChecked; }
            set
            {
                // Notifies "IsFullPagePanelChecked" only. Views bound to the other layout flags
                // are not refreshed by this change.
                _isFullPagePanelChecked = value;
                OnPropertyChanged("IsFullPagePanelChecked");
            }
        }

        /// <summary>
        /// ページ単位に表示パネルCheckedチェックボタン
        /// </summary>
        public bool? IsTwoPagePanelChecked
        {
            get { return _isTwoPagePanelChecked; }
            set
            {
                _isTwoPagePanelChecked = value;
                OnPropertyChanged("IsTwoPagePanelChecked");
            }
        }

        /// <summary>
        /// 拡大・縮小して全体表示Checkedチェックボタン
        /// </summary>
        public bool? IsFitToScalePanelChecked
        {
            get { return _isFitToScalePanelChecked; }
            set
            {
                // The three fit flags (scale, width, whole) are independent. A caller that wants
                // exactly one fit mode must clear the other two itself.
                _isFitToScalePanelChecked = value;
                OnPropertyChanged("IsFitToScalePanelChecked");
            }
        }

        /// <summary>
        /// 画像横幅にフィットさせるCheckedチェックボタン
        /// </summary>
        public bool? IsFitToWidthPanelChecked
        {
            get { return _isFitToWidthPanelChecked; }
            set
            {
                _isFitToWidthPanelChecked = value;
                OnPropertyChanged("IsFitToWidthPanelChecked");
            }
        }

        /// <summary>
        /// 表示エリアに合わせるCheckedチェックボタン
        /// </summary>
        public bool? IsFitToWholePanelChecked
        {
            get { return _isFitToWholePanelChecked; }
            set
            {
                // Same shape as the other fit flags: the field is stored first, then the
                // notification is raised.
                _isFitToWholePanelChecked = value;
                OnPropertyChanged("IsFitToWholePanelChecked");
            }
        }

        /// <summary>
        /// フィルターオフCheckedチェックボタン
        /// </summary>
        public bool? IsFilterOffPanelChecked
        {
            get { return _isFilterOffPanelChecked; }
            set
            {
                // The filter-off flag and the multifeed, AIQC, blank-page, mark-view and unindexed
                // filter flags below are all separate fields. Setting one changes none of the
                // rest.
                _isFilterOffPanelChecked = value;
                OnPropertyChanged("IsFilterOffPanelChecked");
            }
        }

        /// <summary>
        /// マルチフィードCheckedチェックボタン
        /// </summary>
        public bool? IsMultifeedPanelChecked
        {
            get { return _isMultifeedPanelChecked; }
            set
            {
                _isMultifeedPanelChecked = value;
                OnPropertyChanged("IsMultifeedPanelChecked");
            }
        }

        /// <summary>
        /// AIQCCheckedチェックボタン
        /// </summary>
        public bool? IsAIQCPanelChecked
        {
            get { return _isAIQCPanelChecked; }
            set
            {
                // Stores the AIQC panel state and raises the event under its exact property name.
                _isAIQCPanelChecked = value;
                OnPropertyChanged("IsAIQCPanelChecked");
            }
        }

        /// <summary>
        /// KICRblankページCheckedチェックボタン
        /// </summary>
        public bool? IsBlankPagePanelChecked
        {
            get { return _isBlankPagePanelChecked; }
            set
            {
                _isBlankPagePanelChecked = value;
                OnPropertyChanged("IsBlankPagePanelChecked");
            }
        }

        /// <summary>
        /// マーク表示Checkedチェックボタン
        /// </summary>
        public bool? IsMarkViewPanelChecked
        {
            get { return _isMarkViewPanelChecked; }
            set
            {
                // Mark-view filter state, kept apart from IsMarkPanelChecked. The two can differ
                // freely.
                _isMarkViewPanelChecked = value;
                OnPropertyChanged("IsMarkViewPanelChecked");
            }
        }

        /// <summary>
        /// 未インデックス表示Checkedチェックボタン
        /// </summary>
        public bool? IsUnindexedPanelChecked
        {
            get { return _isUnindexedPanelChecked; }
            set
            {
                _isUnindexedPanelChecked = value;
                OnPropertyChanged("IsUnindexedPanelChecked");
            }
        }

        /// <summary>
        /// DISPLAY SHARP Chceckedチェックボタン
        /// </summary>
        public bool? IsDisplaySharp1PanelChecked
        {
            get { return _isDisplaySharp1PanelChecked; }
            set
            {
                // The three display-sharp flags are independent. Each pairs by name with a colour
                // string and a mode-visibility flag further down, which this setter does not
                // change.
                _isDisplaySharp1PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp1PanelChecked");
            }
        }

        /// <summary>
        /// DISPLAY SHARP Chceckedチェックボタン
        /// </summary>
        public bool? IsDisplaySharp2PanelChecked
        {
            get { return _isDisplaySharp2PanelChecked; }
            set
            {
                _isDisplaySharp2PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp2PanelChecked");
            }
        }

        /// <summary>
        /// DISPLAY SHARP Chceckedチェックボタン
        /// </summary>
        public bool? IsDisplaySharp3PanelChecked
        {
            get { return _isDisplaySharp3PanelChecked; }
            set
            {
                // Same shape as the first two display-sharp flags, for the third one.
                _isDisplaySharp3PanelChecked = value;
                OnPropertyChanged("IsDisplaySharp3PanelChecked");
            }
        }

        /// <summary>
        /// ファイル挿入パネルCheckedチェックボタン
        /// </summary>
        public bool? IsFilePanelChecked
        {
            get { return _isFilePanelChecked; }
            set
            {
                // Only the file panel's checked state is stored. The InsertFilePath array near the
                // top is not touched here.
                _isFilePanelChecked = value;
                OnPropertyChanged("IsFilePanelChecked");
            }
        }

        /// <summary>
        /// 印刷パネルCheckedチェックボタン
        /// </summary>
        public bool? IsPrintPanelChecked
        {
            get { return _isPrintPanelChecked; }
            set
            {
                _isPrintPanelChecked = value;
                OnPropertyChanged("IsPrintPanelChecked");
            }
        }
        #endregion
        #region Window View

        /// <summary>
        /// Returns the user interface view object for this ScanFullPageViewModel, or null
        /// if the view does not exist.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.View.ScanFullPageView view
        {
            get
            {
                // Returns null in three cases: the view was never set, it was set to null, or the
                // garbage collector has reclaimed it. Callers must null-check every read.
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }

                // The target could be collected between the IsAlive check and this read, in which
                // case Target is null and the as cast yields null. The cast also yields null if
                // the target is some other type, so no exception escapes either way.
                return _viewHolder.Target as TELDANEX.AlnoRix.Capture.View.ScanFullPageView;
            }
            set
            {
                // Setting null drops the holder instead of wrapping null, so the getter's first
                // check returns null at once.
                if (value == null)
                {
                    _viewHolder = null;
                }
                else
                {
                    // Each non-null assignment builds a fresh WeakReference that replaces the
                    // previous one. Holding the view weakly means this view model does not keep a
                    // closed view alive.
                    _viewHolder = new WeakReference(value);
                }
            }
        }
        private WeakReference _viewHolder;



        /// <summary>
        /// txtWrappingWrapOverFlow: part of Style
        /// </summary>
        public bool TxtWrappingWrapOverFlow
        {
            get
            {

                // Reads the field txtWrappingWrapOverFlow, whose name differs from the property
                // only by its leading letter case. The setter's notification uses the property
                // name.
                return this.txtWrappingWrapOverFlow;
            }
            set
            {
                txtWrappingWrapOverFlow = value;
                OnPropertyChanged("TxtWrappingWrapOverFlow");
            }
        }

        public bool IsStyleChange
        {
            get
            {
                // Store-then-notify like the visibility properties. Each set raises IsStyleChange
                // even when the value is unchanged.
                return this.styleChange;
            }
            set
            {
                styleChange = value;
                OnPropertyChanged("IsStyleChange");
            }
        }
        private bool styleChange;

        public int UnitCount
        {
            // The setter clamps before storing. For example, setting 0 or -5 turns the value into
            // 1, and setting 3 keeps 3.
            get { return _unitCount; }
            set
            {
                // Reassigning the parameter affects only this call's local copy of value. The
                // clamped 1 is what the equality test below compares.
                if (value <= 0)
                    value = 1;
                // The comparison runs after clamping. With _unitCount already 1, setting -2
                // becomes 1, matches, and returns with nothing written.
                if (_unitCount == value)
                {
                    return;
                }
                else
                {
                    _unitCount = value;
                }

            }
        }

        /// <summary>
        /// DisplaySharp1チェック時の色
        /// </summary>
        public string DisplaySharp1Color
        {
            get { return _displaySharp1Color; }
            set
            {
                // Any string is stored without checking, including null or text that is not a
                // valid colour.
                _displaySharp1Color = value;
                OnPropertyChanged("DisplaySharp1Color");
            }
        }

        /// <summary>
        /// DisplaySharp2チェック時の色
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
        /// DisplaySharp3チェック時の色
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

        /// <summary>
        /// マークパネルの表示位置
        /// </summary>
        public Thickness MarkPanelMargin
        {
            // Thickness is a struct, so a read hands back a copy. Changing Left on that copy does
            // not update this property; assign a whole new Thickness to store it and raise the
            // notification.
            get { return _markPanelMargin; }
            set
            {
                _markPanelMargin = value;
                OnPropertyChanged("MarkPanelMargin");
            }
        }

        /// <summary>
        /// アンドゥリドゥパネルの表示位置
        /// </summary>
        public Thickness UndoRedoPanelMargin
        {
            get { return _undoRedoPanelMargin; }
            set
            {
                // As with MarkPanelMargin, only assigning a new Thickness triggers
                // UndoRedoPanelMargin; editing a copied value has no effect on the field.
                _undoRedoPanelMargin = value;
                OnPropertyChanged("UndoRedoPanelMargin");
            }
        }

        /// <summary>
        /// ブラウズパネルの表示位置
        /// </summary>
        public Thickness BrowsePanelMargin
        {
            get { return _browsePanelMargin; }
            set
            {
                _browsePanelMargin = value;
                OnPropertyChanged("BrowsePanelMargin");
            }
        }

        /// <summary>
        /// フィットビューパネルの表示位置
        /// </summary>
        public Thickness FitToViewPanelMargin
        {
            get { return _fitToViewPanelMargin; }
            set
            {
                // Stores the margin for the fit-to-view panel. One property covers all three fit
                // modes, unlike the separate fit checked flags.
                _fitToViewPanelMargin = value;
                OnPropertyChanged("FitToViewPanelMargin");
            }
        }

        /// <summary>
        /// フィルターオフパネルの表示位置
        /// </summary>
        public Thickness FilterOffPanelMargin
        {
            get { return _filterOffPanelMargin; }
            set
            {
                _filterOffPanelMargin = value;
                OnPropertyChanged("FilterOffPanelMargin");
            }
        }

        /// <summary>
        /// ディスプレイシャープパネルの表示位置
        /// </summary>
        public Thickness DsharpPanelMargin
        {
            get { return _dsharpPanelMargin; }
            set
            {
                // The display-sharp panel uses one margin shared by all three display-sharp modes.
                _dsharpPanelMargin = value;
                OnPropertyChanged("DsharpPanelMargin");
            }
        }

        /// <summary>
        /// ファイルパネルの表示位置
        /// </summary>
        public Thickness FilePanelMargin
        {
            get { return _filePanelMargin; }
            set
            {
                _filePanelMargin = value;
                OnPropertyChanged("FilePanelMargin");
            }
        }
        /// <summary>
        /// 原稿追加モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool AddScanModeVisibility
        {
            get { return _addScanModeVisibility; }
            set
            {
                // This mode flag is a separate field from AddScanVisibility further down. Setting
                // one leaves the other as it was, so code that switches add-scan mode may need to
                // set both.
                _addScanModeVisibility = value;
                OnPropertyChanged("AddScanModeVisibility");
            }
        }
        private bool _addScanModeVisibility;

        /// <summary>
        /// 排紙補助原稿追加モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool AssistedAddScanModeVisibility
        {
            get { return _assistedAddScanModeVisibility; }
            set
            {
                // Independent from AssistedAddScanVisibility. Each notifies only its own property
                // name.
                _assistedAddScanModeVisibility = value;
                OnPropertyChanged("AssistedAddScanModeVisibility");
            }
        }
        private bool _assistedAddScanModeVisibility;

        /// <summary>
        /// 置換モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _replaceScanModeVisibility;

        /// <summary>
        /// 排紙補助原稿置換モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool AssistedReplaceScanModeVisibility
        {
            get { return _assistedReplaceScanModeVisibility; }
            set
            {
                // The assisted replace mode flag is separate from AssistedReplaceScanVisibility,
                // even though both concern the same mode.
                _assistedReplaceScanModeVisibility = value;
                OnPropertyChanged("AssistedReplaceScanModeVisibility");
            }
        }
        private bool _assistedReplaceScanModeVisibility;

        /// <summary>
        /// スキャン後補正設定モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _afterScanCorrectionModeVisibility;

        /// <summary>
        /// ASCEventGridモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool ASCFiledModeVisibility
        {
            // Backed by _scanASCFiledModeVisibility, whose name differs from the property's. The
            // notification uses the property name ASCFiledModeVisibility, which is what bindings
            // listen for.
            get { return _scanASCFiledModeVisibility; }
            set
            {
                _scanASCFiledModeVisibility = value;
                OnPropertyChanged("ASCFiledModeVisibility");
            }
        }
        private bool _scanASCFiledModeVisibility;

        public int ASCModeViewHeight
        {
            get { return _scanASCModeViewHeight; }
            set
            {
                // No range check, so a negative or zero height is stored and passed on to bindings
                // as given.
                _scanASCModeViewHeight = value;
                OnPropertyChanged("ASCModeViewHeight");
            }
        }
        private int _scanASCModeViewHeight;
        /// <summary>
        /// 全原稿複数回置換モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool ReplaceScanVisibility
        {
            get { return _replaceScanVisibility; }
            set
            {
                // Paired in naming with ReplaceScanModeVisibility but kept in its own field.
                // Setting it does not change that property.
                _replaceScanVisibility = value;
                OnPropertyChanged("ReplaceScanVisibility");
            }
        }
        private bool _replaceScanVisibility;

        /// <summary>
        /// 排紙補助原稿置換モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _assistedReplaceScanVisibility;

        /// <summary>
        /// スキャン後補正設定モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool AfterScanCorrectionVisibility
        {
            get { return _afterScanCorrectionVisibility; }
            set
            {
                // Separate from AfterScanCorrectionModeVisibility. Each of the two flags must be
                // set on its own.
                _afterScanCorrectionVisibility = value;
                OnPropertyChanged("AfterScanCorrectionVisibility");
            }
        }
        private bool _afterScanCorrectionVisibility;

        /// <summary>
        /// 原稿追加モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _addScanVisibility;

        /// <summary>
        /// 排紙補助原稿追加モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _assistedAddScanVisibility;
        /// <summary>
        /// 回転モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool Rotate90ModeVisibility
        {
            get { return _rotate90ModeVisibility; }
            set
            {
                // The three rotate visibility flags keep separate fields. This setter does not
                // hide the negative 90 or 180 views.
                _rotate90ModeVisibility = value;
                OnPropertyChanged("Rotate90ModeVisibility");
            }
        }
        private bool _rotate90ModeVisibility;

        /// <summary>
        /// Negative回転モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _rotateNegative90ModeVisibility;

        /// <summary>
        /// 180回転モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _rotate180ModeVisibility;

        /// <summary>
        /// ページ・原稿削除モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool DeleteModeVisibility
        {
            get { return _deleteModeVisibility; }
            set
            {
                // Store-then-notify like the other mode flags. The value stays until code sets it
                // back.
                _deleteModeVisibility = value;
                OnPropertyChanged("DeleteModeVisibility");
            }
        }
        private bool _deleteModeVisibility;

        /// <summary>
        /// Cutモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool CutModeVisibility
        {
            get { return _cutModeVisibility; }
            set
            {
                // Cut, copy and paste visibility are independent, the same as their checked flags
                // above.
                _cutModeVisibility = value;
                OnPropertyChanged("CutModeVisibility");
            }
        }
        private bool _cutModeVisibility;

        /// <summary>
        /// Copyモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _copyModeVisibility;

        /// <summary>
        /// Pasteモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _pasteModeVisibility;

        /// <summary>
        /// Splitモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool SplitDocModeVisibility
        {
            get { return _splitDocModeVisibility; }
            set
            {
                // The split and merge mode visibilities can both be true at once unless the caller
                // clears one.
                _splitDocModeVisibility = value;
                OnPropertyChanged("SplitDocModeVisibility");
            }
        }
        private bool _splitDocModeVisibility;

        /// <summary>
        /// Mergeモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _mergeDocModeVisibility;

        /// <summary>
        /// 四角を描くモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool DrawZoneModeVisibility
        {
            get { return _drawZoneModeVisibility; }
            set
            {
                _drawZoneModeVisibility = value;
                OnPropertyChanged("DrawZoneModeVisibility");
            }
        }
        private bool _drawZoneModeVisibility;

        /// <summary>
        /// マークモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool MarkModeVisibility
        {
            get { return _markModeVisibility; }
            set
            {
                // Separate from UnmarkModeVisibility and from FilterMarkViewVisibility.
                _markModeVisibility = value;
                OnPropertyChanged("MarkModeVisibility");
            }
        }
        private bool _markModeVisibility;

        /// <summary>
        /// マーク解除Modeモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _unmarkModeVisibility;

        /// <summary>
        /// アンドゥーモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool UndoModeVisibility
        {
            get { return _undoModeVisibility; }
            set
            {
                // The undo and redo visibilities are set one at a time. Neither setter affects the
                // other.
                _undoModeVisibility = value;
                OnPropertyChanged("UndoModeVisibility");
            }
        }
        private bool _undoModeVisibility;

        /// <summary>
        /// リドゥーモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _redoModeVisibility;

        /// <summary>
        /// ブラウズモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _browseModeVisibility;

        /// <summary>
        /// サムネイルモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool ThumbnailModeVisibility
        {
            get { return _thubmnailModeVisibility; }
            set
            {
                // Backed by _thubmnailModeVisibility. The notification string must stay the
                // property name ThumbnailModeVisibility, not the field name, for bindings to
                // refresh.
                _thubmnailModeVisibility = value;
                OnPropertyChanged("ThumbnailModeVisibility");
            }
        }
        private bool _thubmnailModeVisibility;

        /// <summary>
        /// フルページモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _fullPageModeVisibility;

        /// <summary>
        /// 複数モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool TwoPageModeVisibility
        {
            get { return _twoPageModeVisibility; }
            set
            {
                // Thumbnail, full-page and two-page visibility are three separate flags. This
                // setter only changes the two-page one.
                _twoPageModeVisibility = value;
                OnPropertyChanged("TwoPageModeVisibility");
            }
        }
        private bool _twoPageModeVisibility;
        /// <summary>
        /// 拡大・縮小して全体表示Modeモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool FitToScaleModeVisibility
        {
            get { return _fitToScaleModeVisibility; }
            set
            {
                // The three fit visibilities are independent fields, like the fit checked flags
                // they sit next to.
                _fitToScaleModeVisibility = value;
                OnPropertyChanged("FitToScaleModeVisibility");
            }
        }
        private bool _fitToScaleModeVisibility;
        /// <summary>
        /// 画像横幅にフィットさせるModeモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _fitToWidthModeVisibility;

        /// <summary>
        /// 表示エリアに合わせるModeモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _fitToWholeModeVisibility;

        /// <summary>
        /// ZoomOnRectang descriptionモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool ZoomOnRectangleVisibility
        {
            get { return _zoomOnRectangleVisibility; }
            set
            {
                // Stored as given. The zoom rectangle size and coordinate fields at the top are
                // not updated here.
                _zoomOnRectangleVisibility = value;
                OnPropertyChanged("ZoomOnRectangleVisibility");
            }
        }
        private bool _zoomOnRectangleVisibility;

        /// <summary>
        /// フィルターオフモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool FilterOffVisibility
        {
            get { return _filterOffVisibility; }
            set
            {
                // The filter-off visibility is separate from the five filter visibilities that
                // follow.
                _filterOffVisibility = value;
                OnPropertyChanged("FilterOffVisibility");
            }
        }
        private bool _filterOffVisibility;

        /// <summary>
        /// マルチフィードモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _filterMultifeedVisibility;

        /// <summary>
        /// AIQCモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool FilterAIQCVisibility
        {
            get { return _filterAIQCVisibility; }
            set
            {
                // Store-then-notify for the AIQC filter view. No other filter flag changes.
                _filterAIQCVisibility = value;
                OnPropertyChanged("FilterAIQCVisibility");
            }
        }
        private bool _filterAIQCVisibility;

        /// <summary>
        /// KICR blankページモード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _filterBlankPageVisibility;

        /// <summary>
        /// マーク表示モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _filterMarkViewVisibility;

        /// <summary>
        /// 未インデックス表示モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _filterUnindexedVisibility;

        /// <summary>
        /// DisplaySharp1モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool DisplaySharp1ModeVisibility
        {
            get { return _displaySharp1ModeVisibility; }
            set
            {
                // Each display-sharp mode visibility goes with a checked flag and a colour string
                // of the same number, but this setter updates only itself.
                _displaySharp1ModeVisibility = value;
                OnPropertyChanged("DisplaySharp1ModeVisibility");
            }
        }
        private bool _displaySharp1ModeVisibility;

        /// <summary>
        /// DisplaySharp2モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _displaySharp2ModeVisibility;

        /// <summary>
        /// DisplaySharp3モード時のViewの表示を切り替える(View->ViewModel->View)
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
        private bool _displaySharp3ModeVisibility;

        /// <summary>
        /// ファイル挿入モード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool InsertFileModeVisibility
        {
            get { return _insertFileModeVisibility; }
            set
            {
                // The insert-file view flag is separate from IsFilePanelChecked and from
                // bImageFromFile.
                _insertFileModeVisibility = value;
                OnPropertyChanged("InsertFileModeVisibility");
            }
        }
        private bool _insertFileModeVisibility;

        /// <summary>
        /// Printモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool PrintModeVisibility
        {
            get { return _printModeVisibility; }
            set
            {
                // Raises PrintModeVisibility only. IsPrintPanelChecked keeps its own value.
                _printModeVisibility = value;
                OnPropertyChanged("PrintModeVisibility");
            }
        }
        private bool _printModeVisibility;

        /// <summary>
        /// SuspentBatchモード時のViewの表示を切り替える(View->ViewModel->View)
        /// </summary>
        public bool SuspendBatchVisibility
        {
            get { return _suspendBatchVisibility; }
            set
            {
                // Stores the suspend-batch view flag. The scanSuspendType field near the top is
                // not touched by this setter.
                _suspendBatchVisibility = value;
                OnPropertyChanged("SuspendBatchVisibility");
            }
        }
        private bool _suspendBatchVisibility;
        #endregion
        #region control enabled/visibile, name, other
        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsAddScanEnabled
        {
            get { return _isAddScanEnabled; }
            set
            {
                // Nullable although it reports an enabled state. Code reading it should test ==
                // true, since null counts as neither enabled nor disabled.
                _isAddScanEnabled = value;
                OnPropertyChanged("IsAddScanEnabled");
            }
        }

        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsAssistedAddScanEnabled
        {
            get { return _isAssistedAddScanEnabled; }
            set
            {
                // Separate from IsAddScanEnabled. Enabling one command leaves the other as it was.
                _isAssistedAddScanEnabled = value;
                OnPropertyChanged("IsAssistedAddScanEnabled");
            }
        }

        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsReplaceScanEnabled
        {
            get { return _isReplaceScanEnabled; }
            set
            {
                _isReplaceScanEnabled = value;
                OnPropertyChanged("IsReplaceScanEnabled");
            }
        }

        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsAssistedReplaceScanEnabled
        {
            get { return _isAssistedReplaceScanEnabled; }
            set
            {
                _isAssistedReplaceScanEnabled = value;
                OnPropertyChanged("IsAssistedReplaceScanEnabled");
            }
        }

        /// <summary>
        /// スキャン後補正設定ボタン有効制御
        /// </summary>
        public bool? IsAfterScanCorrectionEnabled
        {
            get { return _isAfterScanCorrectionEnabled; }
            set
            {
                // The same nullable store-then-notify shape as the scan enable flags.
                _isAfterScanCorrectionEnabled = value;
                OnPropertyChanged("IsAfterScanCorrectionEnabled");
            }
        }

        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsRotate90Enabled
        {
            get { return _isRotate90Enabled; }
            set
            {
                // Each rotate command has its own enable flag. This setter leaves the negative 90
                // and 180 flags alone.
                _isRotate90Enabled = value;
                OnPropertyChanged("IsRotate90Enabled");
            }
        }

        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsRotateNegative90Enabled
        {
            get { return _isRotateNegative90Enabled; }
            set
            {
                _isRotateNegative90Enabled = value;
                OnPropertyChanged("IsRotateNegative90Enabled");
            }
        }

        /// <summary>
        /// Command button is enabled or disabled. 
        /// </summary>
        public bool? IsRotate180Enabled
        {
            get { return _isRotate180Enabled; }
            set
            {
                // Stored and notified on its own, like the other two rotate enable flags.
                _isRotate180Enabled = value;
                OnPropertyChanged("IsRotate180Enabled");
            }
        }

        /// <summary>
        /// Plain private fields with default values (false, 0 and 0.0) unless code assigns them.
        /// Nothing shown here raises a notification when they change.
        /// </summary>
        private bool _isPasteEnabled;
        private int _fieldModeViewHeight;
        private int _displaySharp1ViewHeight;
        private int _displaySharp2ViewHeight;
        private int _displaySharp3ViewHeight;
        private bool _isICRSettingVisible;
        /// <summary>
        /// Coordinates stored as doubles, the unit type WPF uses for positions. Both start at 0.0.
        /// </summary>
        private double _iCRSettingX;
        private double _iCRSettingY;
        #endregion

        /// <summary>
        /// A single command field that starts null until a RelayCommand is assigned to it.
        /// </summary>
        RelayCommand _Command;
    }
}
