/*
 * Holds the scan browse view's toolbar, filter, view-mode, page-mark and batch-button state as
 * bindable properties, and wraps each toolbar action in an ICommand. Nearly every property pairs a
 * private field with a setter that stores the value and then calls OnPropertyChanged with the
 * property's own name, so other code changes the toolbar by assigning these properties. A few
 * getters compute their value on each read instead, from GlobalVariablesModel language flags, the
 * scan source mode, the selection and the zoom and magnifier state; they have no setter and raise
 * no notification here. Each command getter builds a new RelayCommand around an action method,
 * stores it in the shared _Command field and returns it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// フィットスケールモードの表示、非表示
        /// </summary>
        public bool FitToScaleModeVisibility
        {
            // Visibility flags in this group are plain bool with no null state, unlike the
            // nullable Is...Enabled flags further down; the getter returns the field exactly as
            // last stored.
            get => _fitToScaleModeVisibility;

            set
            {
                // The field is written before OnPropertyChanged, so anything reacting to the
                // notification reads the new value back; there is no equality check, so assigning
                // the same value again still raises the notification.
                _fitToScaleModeVisibility = value;
                // The string must stay identical to the property name; renaming the property
                // without updating the string puts the two out of step, and the compiler does not
                // catch it.
                OnPropertyChanged("FitToScaleModeVisibility");
            }
        }

        /// <summary>
        /// フィット幅モードの表示、非表示
        /// </summary>
        public bool FitToWidthModeVisibility
        {
            get => _fitToWidthModeVisibility;

            set
            {
                _fitToWidthModeVisibility = value;
                // This setter touches only its own field and does not clear the other fit-mode
                // flags, so scale, width and whole visibility can all be true at once unless the
                // caller sets them together.
                OnPropertyChanged("FitToWidthModeVisibility");
            }
        }

        /// <summary>
        /// フィット全体モードの表示、非表示
        /// </summary>
        public bool FitToWholeModeVisibility
        {
            get => _fitToWholeModeVisibility;

            set
            {
                _fitToWholeModeVisibility = value;
                // Same store-then-notify pattern as the other fit modes; whichever combination of
                // the three the caller leaves set is what the view receives.
                OnPropertyChanged("FitToWholeModeVisibility");
            }
        }

        /// <summary>
        /// 矩形拡大モードの表示、非表示
        /// </summary>
        public bool ZoomOnRectangleVisibility
        {
            get => _zoomOnRectangleVisibility;

            set
            {
                _zoomOnRectangleVisibility = value;
                // This flag only controls whether the zoom-on-rectangle control is shown;
                // IsMarkEnabled and IsUnmarkEnabled read IsZoomOnRectangleChecked, a different
                // member, and ignore this value.
                OnPropertyChanged("ZoomOnRectangleVisibility");
            }
        }

        /// <summary>
        /// オフフィルタモードの表示、非表示
        /// </summary>
        public bool FilterOffVisibility
        {
            get => _filterOffVisibility;

            set
            {
                _filterOffVisibility = value;
                // The filter visibility flags that follow (off, multifeed, AIQC, blank page, mark
                // view, unindexed) are independent fields; nothing in these setters keeps exactly
                // one of them set.
                OnPropertyChanged("FilterOffVisibility");
            }
        }

        /// <summary>
        /// マルチフィードフィルタモードの表示、非表示
        /// </summary>
        public bool FilterMultifeedVisibility
        {
            get => _filterMultifeedVisibility;

            set
            {
                _filterMultifeedVisibility = value;
                OnPropertyChanged("FilterMultifeedVisibility");
            }
        }

        /// <summary>
        /// AIQCビューフィルタモードの表示、非表示
        /// </summary>
        public bool FilterAIQCVisibility
        {
            get => _filterAIQCVisibility;

            set
            {
                // Setting the AIQC filter visibility does not change PageMarkAIQC or
                // BorderColor1Aiqc; frame display and colour are separate properties further down.
                _filterAIQCVisibility = value;
                OnPropertyChanged("FilterAIQCVisibility");
            }
        }

        /// <summary>
        /// ブランクフィルタモードの表示、非表示
        /// </summary>
        public bool FilterBlankPageVisibility
        {
            get => _filterBlankPageVisibility;

            set
            {
                _filterBlankPageVisibility = value;
                OnPropertyChanged("FilterBlankPageVisibility");
            }
        }

        /// <summary>
        /// マーク画像 モードの表示、非表示
        /// </summary>
        public bool FilterMarkViewVisibility
        {
            get => _filterMarkViewVisibility;

            set
            {
                _filterMarkViewVisibility = value;
                OnPropertyChanged("FilterMarkViewVisibility");
            }
        }

        /// <summary>
        /// 未登録フィルター モードの表示、非表示
        /// </summary>
        public bool FilterUnindexedVisibility
        {
            get => _filterUnindexedVisibility;

            set
            {
                // Like the other filter flags, this one is stored without any check against the
                // matching IsUnIndexedViewEnabled flag, so a button can be visible but disabled or
                // the reverse.
                _filterUnindexedVisibility = value;
                OnPropertyChanged("FilterUnindexedVisibility");
            }
        }

        /// <summary>
        /// Sharp OHPの表示に戻すボタンの表示、非表示
        /// </summary>
        public bool DisplaySharp1ModeVisibility
        {
            get => _displaySharp1ModeVisibility;

            set
            {
                // The three DisplaySharp visibility flags are set separately; the text shown for
                // the first one is chosen by the DisplaySharp1 getter further down, not by this
                // flag.
                _displaySharp1ModeVisibility = value;
                OnPropertyChanged("DisplaySharp1ModeVisibility");
            }
        }

        /// <summary>
        /// Sharp OHP２の表示に戻すボタンの表示、非表示
        /// </summary>
        public bool DisplaySharp2ModeVisibility
        {
            get => _displaySharp2ModeVisibility;

            set
            {
                _displaySharp2ModeVisibility = value;
                OnPropertyChanged("DisplaySharp2ModeVisibility");
            }
        }

        /// <summary>
        /// Sharp OHP３の表示に戻すボタンの表示、非表示
        /// </summary>
        public bool DisplaySharp3ModeVisibility
        {
            get => _displaySharp3ModeVisibility;

            set
            {
                _displaySharp3ModeVisibility = value;
                OnPropertyChanged("DisplaySharp3ModeVisibility");
            }
        }

        /// <summary>
        /// INSERTFILEに戻すボタンの表示、非表示
        /// </summary>
        public bool InsertFileModeVisibility
        {
            get => _insertFileModeVisibility;

            set
            {
                // InsertFile and Print visibility follow the same store-then-notify pattern and
                // leave IsInsertFileEnabled and IsPrintEnabled untouched.
                _insertFileModeVisibility = value;
                OnPropertyChanged("InsertFileModeVisibility");
            }
        }

        /// <summary>
        /// PRINTに戻すボタンの表示、非表示
        /// </summary>
        public bool PrintModeVisibility
        {
            get => _printModeVisibility;

            set
            {
                _printModeVisibility = value;
                OnPropertyChanged("PrintModeVisibility");
            }
        }

        /// <summary>
        /// バッチの中断ボタンの表示、非表示
        /// </summary>
        public bool SuspendBatchVisibility
        {
            get => _suspendBatchVisibility;

            set
            {
                // Hiding the suspend button here leaves IsSuspendBatchOpenEnabled unchanged;
                // visibility and enablement are kept in separate fields.
                _suspendBatchVisibility = value;
                OnPropertyChanged("SuspendBatchVisibility");
            }
        }

        /// <summary>
        /// ページ追加スキャンの有効、無効
        /// </summary>
        public bool? IsAddScanEnabled
        {
            // From here most enabled flags are bool?, so they can hold true, false or null; the
            // setter stores any of the three as given.
            get => _isAddScanEnabled;

            set
            {
                // No notification is suppressed for null, so assigning null raises
                // IsAddScanEnabled just as true or false would.
                _isAddScanEnabled = value;
                OnPropertyChanged("IsAddScanEnabled");
            }
        }

        /// <summary>
        /// 挿し込みスキャンの有効・無効
        /// </summary>
        public bool? IsAssistedAddScanEnabled
        {
            get => _isAssistedAddScanEnabled;

            set
            {
                _isAssistedAddScanEnabled = value;
                OnPropertyChanged("IsAssistedAddScanEnabled");
            }
        }

        /// <summary>
        /// 置き換えスキャンの有効・無効
        /// </summary>
        public bool? IsReplaceScanEnabled
        {
            get => _isReplaceScanEnabled;

            set
            {
                // The four scan flags (add, assisted add, replace, assisted replace) are set one
                // by one; no setter here derives one from another.
                _isReplaceScanEnabled = value;
                OnPropertyChanged("IsReplaceScanEnabled");
            }
        }

        /// <summary>
        /// 挿し替えスキャンの有効・無効
        /// </summary>
        public bool? IsAssistedReplaceScanEnabled
        {
            get => _isAssistedReplaceScanEnabled;

            set
            {
                _isAssistedReplaceScanEnabled = value;
                OnPropertyChanged("IsAssistedReplaceScanEnabled");
            }
        }

        /// <summary>
        /// 画像修正の有効・無効
        /// </summary>
        public bool? IsAfterScanCorrectionEnabled
        {
            get => _isAfterScanCorrectionEnabled;

            set
            {
                // IsAfterScanCorrectionEnabled is independent of the scan flags above; the
                // AfterScanCorrection command getter does not read it.
                _isAfterScanCorrectionEnabled = value;
                OnPropertyChanged("IsAfterScanCorrectionEnabled");
            }
        }

        /// <summary>
        /// 時計周りに90度回転の有効・無効
        /// </summary>
        public bool? IsRotate90Enabled
        {
            get => _isRotate90Enabled;

            set
            {
                // The three rotate flags are independent, and the rotate command getters further
                // down do not read them before calling Rotate.
                _isRotate90Enabled = value;
                OnPropertyChanged("IsRotate90Enabled");
            }
        }

        /// <summary>
        /// 反時計回りに90度回転の有効・無効
        /// </summary>
        public bool? IsRotateNegative90Enabled
        {
            get => _isRotateNegative90Enabled;

            set
            {
                _isRotateNegative90Enabled = value;
                OnPropertyChanged("IsRotateNegative90Enabled");
            }
        }

        /// <summary>
        /// 180度回転の有効・無効
        /// </summary>
        public bool? IsRotate180Enabled
        {
            get => _isRotate180Enabled;

            set
            {
                _isRotate180Enabled = value;
                OnPropertyChanged("IsRotate180Enabled");
            }
        }

        /// <summary>
        /// 削除の有効・無効
        /// </summary>
        public bool? IsDeleteEnabled
        {
            get => _isDeleteEnabled;

            set
            {
                // Storing a new delete flag does not touch cut or copy; each edit button has its
                // own field and notification.
                _isDeleteEnabled = value;
                OnPropertyChanged("IsDeleteEnabled");
            }
        }

        /// <summary>
        /// カットの有効・無効
        /// </summary>
        public bool? IsCutEnabled
        {
            get => _isCutEnabled;

            set
            {
                _isCutEnabled = value;
                OnPropertyChanged("IsCutEnabled");
            }
        }

        /// <summary>
        /// コピーの有効・無効
        /// </summary>
        public bool? IsCopyEnabled
        {
            get => _isCopyEnabled;

            set
            {
                // Cut and copy flags are nullable while paste below is not, so code that copies
                // one into the other must handle the null case.
                _isCopyEnabled = value;
                OnPropertyChanged("IsCopyEnabled");
            }
        }

        /// <summary>
        /// ペーストの有効・無効
        /// </summary>
        public bool IsPasteEnabled
        {
            get => _isPasteEnabled;

            set
            {
                // IsPasteEnabled is a plain bool, unlike the nullable cut and copy flags beside
                // it, so it cannot be set to null.
                _isPasteEnabled = value;
                OnPropertyChanged("IsPasteEnabled");
            }
        }


        /// <summary>
        /// 文書を分割の有効・無効
        /// </summary>
        public bool? IsSplitDocEnabled
        {
            get => _isSplitDocEnabled;

            set
            {
                // Split and merge flags are stored independently; nothing here prevents both being
                // enabled at once.
                _isSplitDocEnabled = value;
                OnPropertyChanged("IsSplitDocEnabled");
            }
        }

        /// <summary>
        /// 文書を結合の有効・無効
        /// </summary>
        public bool? IsMergeDocEnabled
        {
            get => _isMergeDocEnabled;

            set
            {
                // Same pattern as IsSplitDocEnabled; the merge command getter further down calls
                // MergeDoc without consulting this value.
                _isMergeDocEnabled = value;
                OnPropertyChanged("IsMergeDocEnabled");
            }
        }

        /// <summary>
        /// マーク付けの有効・無効
        /// </summary>
        public bool? IsMarkEnabled
        {
            // Recomputed on every read, with no field or setter, so this file raises no change
            // notification for it. The && chain stops at the first false term: with one page
            // selected, stream number 1, neither zoom-on-rectangle nor magnifier checked and
            // _MarkEnableFlag true, the result is the negation of CheckSelectedPageMarkState(); if
            // the stream number is 2, the result is false and that check is never called. The
            // value is never null despite the bool? type.
            get => SelectedPageCount > 0 && GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1 && !IsZoomOnRectangleChecked && !IsMagnifierChecked && _MarkEnableFlag && !CheckSelectedPageMarkState();
        }

        /// <summary>
        /// マーク解除の有効・無効
        /// </summary>
        public bool? IsUnmarkEnabled
        {
            // Same gate as IsMarkEnabled except for the last term, which calls
            // CheckSelectedPageUnmarkState instead; with zero selected pages both are false, and
            // otherwise they differ only through those two checks.
            get => SelectedPageCount > 0 && GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1 && !IsZoomOnRectangleChecked && !IsMagnifierChecked && _MarkEnableFlag && !CheckSelectedPageUnmarkState();
        }

        /// <summary>
        /// 元に戻すの有効・無効
        /// </summary>
        public bool? IsUndoEnabled
        {
            get => _isUndoEnabled;

            set
            {
                // Undo and redo flags are stored separately; enabling one does not change the
                // other.
                _isUndoEnabled = value;
                OnPropertyChanged("IsUndoEnabled");
            }
        }

        /// <summary>
        /// やり直しの有効・無効
        /// </summary>
        public bool? IsRedoEnabled
        {
            get => _isRedoEnabled;

            set
            {
                // Same pattern as IsUndoEnabled; whatever value the caller assigns, null included,
                // is what the redo button binds to.
                _isRedoEnabled = value;
                OnPropertyChanged("IsRedoEnabled");
            }
        }

        /// <summary>
        /// ブラウザー
        /// </summary>
        public bool? IsBrowseEnabled
        {
            get => _isBrowseEnabled;

            set
            {
                // IsBrowseEnabled follows the same store-then-notify pattern; the Browse command
                // getter does not read it.
                _isBrowseEnabled = value;
                OnPropertyChanged("IsBrowseEnabled");
            }
        }

        /// <summary>
        /// 一覧表示の有効・無効
        /// </summary>
        public bool? IsThumbnailViewEnabled
        {
            get => _isThumbnailViewEnabled;

            set
            {
                // The thumbnail, full-page and two-page view flags are stored independently; these
                // setters do not switch off one view's button when another is enabled.
                _isThumbnailViewEnabled = value;
                OnPropertyChanged("IsThumbnailViewEnabled");
            }
        }

        /// <summary>
        /// 一ページ表示の有効・無効
        /// </summary>
        public bool? IsFullPageViewEnabled
        {
            get => _isFullPageViewEnabled;

            set
            {
                _isFullPageViewEnabled = value;
                OnPropertyChanged("IsFullPageViewEnabled");
            }
        }

        /// <summary>
        /// 見開き表示の有効・無効
        /// </summary>
        public bool? IsTwoPageViewEnabled
        {
            get => _isTwoPageViewEnabled;

            set
            {
                // Same as the other view-mode flags; no check ties two-page view to the number of
                // pages.
                _isTwoPageViewEnabled = value;
                OnPropertyChanged("IsTwoPageViewEnabled");
            }
        }

        /// <summary>
        /// フィットスケールの有効・無効
        /// </summary>
        public bool? IsFitToScaleEnabled
        {
            get => _isFitToScaleEnabled;

            set
            {
                // The fit-to-scale, width and whole enabled flags are separate from the matching
                // visibility flags at the top of the class.
                _isFitToScaleEnabled = value;
                OnPropertyChanged("IsFitToScaleEnabled");
            }
        }

        /// <summary>
        /// フィット幅の有効・無効
        /// </summary>
        public bool? IsFitToWidthEnabled
        {
            get => _isFitToWidthEnabled;

            set
            {
                // Stored without reference to IsFitToScaleEnabled or IsFitToWholeEnabled; each fit
                // button's state is set on its own.
                _isFitToWidthEnabled = value;
                OnPropertyChanged("IsFitToWidthEnabled");
            }
        }


        /// <summary>
        /// フィット全体の有効・無効
        /// </summary>
        public bool? IsFitToWholeEnabled
        {
            get => _isFitToWholeEnabled;

            set
            {
                // Same pattern; the FitToWhole command getter calls FitToWhole without reading
                // this flag.
                _isFitToWholeEnabled = value;
                OnPropertyChanged("IsFitToWholeEnabled");
            }
        }

        /// <summary>
        /// 拡大鏡の有効・無効
        /// </summary>
        public bool? IsMagnifierEnabled
        {
            get => _isMagnifierEnabled;

            set
            {
                // IsMagnifierEnabled only decides whether the magnifier button can be used; the
                // mark gates read IsMagnifierChecked, a different member.
                _isMagnifierEnabled = value;
                OnPropertyChanged("IsMagnifierEnabled");
            }
        }

        /// <summary>
        /// 矩形拡大の有効・無効
        /// </summary>
        public bool? IsZoomOnRectangleEnabled
        {
            get => _isZoomOnRectangleEnabled;

            set
            {
                // Like the magnifier flag, this is the enablement of the zoom-on-rectangle button,
                // not its checked state.
                _isZoomOnRectangleEnabled = value;
                OnPropertyChanged("IsZoomOnRectangleEnabled");
            }
        }

        /// <summary>
        /// フィルタ オフの有効・無効
        /// </summary>
        public bool? IsFilterOffEnabled
        {
            get => _isFilterOffEnabled;

            set
            {
                // Filter enabled flags below are independent of one another and of the filter
                // visibility flags above.
                _isFilterOffEnabled = value;
                OnPropertyChanged("IsFilterOffEnabled");
            }
        }

        /// <summary>
        /// マルチフィードフィルタの有効・無効
        /// </summary>
        public bool? IsMultifeedViewEnabled
        {
            get => _isMultifeedViewEnabled;

            set
            {
                // IsMultifeedViewEnabled is set without reference to FilterMultifeedVisibility;
                // both must be set for a visible, usable button.
                _isMultifeedViewEnabled = value;
                OnPropertyChanged("IsMultifeedViewEnabled");
            }
        }

        /// <summary>
        /// AIQCビューの有効・無効
        /// </summary>
        public bool? IsAIQCViewEnabled
        {
            get => _isAIQCViewEnabled;

            set
            {
                // Same store-then-notify pattern as the other filter flags.
                _isAIQCViewEnabled = value;
                OnPropertyChanged("IsAIQCViewEnabled");
            }
        }

        /// <summary>
        /// ブランクページフィルタの有効・無効
        /// </summary>
        public bool? IsBlankPageViewEnabled
        {
            get => _isBlankPageViewEnabled;

            set
            {
                // The blank-page filter flag is independent of PageMarkBlankPage and
                // BorderColor1BlankPage below.
                _isBlankPageViewEnabled = value;
                OnPropertyChanged("IsBlankPageViewEnabled");
            }
        }

        /// <summary>
        /// Aiqc Mark枠表示内容の有効・無効
        /// </summary>
        public bool PageMarkAIQC { get; set; }

        /// <summary>
        /// User Mark枠表示内容の有効・無効
        /// </summary>
        public bool PageMarkUserMarked { get; set; }

        /// <summary>
        /// Multi Feed Mark枠表示内容の有効・無効
        /// </summary>
        public bool PageMarkMultifeed { get; set; }

        /// <summary>
        /// Blank Page Mark枠表示内容の有効・無効
        /// </summary>
        public bool PageMarkBlankPage { get; set; }

        /// <summary>
        /// Aiqc Markの色
        /// </summary>
        public string BorderColor1Aiqc
        {
            // The colour is stored as a string exactly as given; no parsing or validation happens
            // in this setter.
            get => borderColor1Aiqc;

            set
            {
                borderColor1Aiqc = value;
                OnPropertyChanged("BorderColor1Aiqc");
            }
        }

        /// <summary>
        ///  User Markの色
        /// </summary>
        public string BorderColor1UserMark
        {
            get => borderColor1UserMark;

            set
            {
                // Same as BorderColor1Aiqc; the four mark colours are separate strings, each with
                // its own notification.
                borderColor1UserMark = value;
                OnPropertyChanged("BorderColor1UserMark");
            }
        }

        /// <summary>
        /// Multi Feed Markの色
        /// </summary>
        public string BorderColor1Multifeed
        {
            get => borderColor1Multifeed;

            set
            {
                borderColor1Multifeed = value;
                OnPropertyChanged("BorderColor1Multifeed");
            }
        }

        /// <summary>
        /// Blank Paged Markの色
        /// </summary>
        public string BorderColor1BlankPage
        {
            get => _borderColor1BlankPage;

            set
            {
                // The blank-page colour follows the same pattern; the value reaches the binding
                // unchanged.
                _borderColor1BlankPage = value;
                OnPropertyChanged("BorderColor1BlankPage");
            }
        }

        /// <summary>
        /// FieldModeViewHeightのプロパティー
        /// </summary>
        public int FieldModeViewHeight
        {
            get => _fieldModeViewHeight;

            set
            {
                // The view heights are int values stored without range checks; zero or negative
                // values pass to the binding unchanged.
                _fieldModeViewHeight = value;
                OnPropertyChanged("FieldModeViewHeight");
            }
        }

        /// <summary>
        /// DisplaySharp1ViewHeightのプロパティー
        /// </summary>
        public int DisplaySharp1ViewHeight
        {
            get => _displaySharp1ViewHeight;

            set
            {
                _displaySharp1ViewHeight = value;
                OnPropertyChanged("DisplaySharp1ViewHeight");
            }
        }

        /// <summary>
        /// DisplaySharp2ViewHeightのプロパティー
        /// </summary>
        public int DisplaySharp2ViewHeight
        {
            get => _displaySharp2ViewHeight;

            set
            {
                // Each DisplaySharp view height is its own field; changing one does not resize the
                // others.
                _displaySharp2ViewHeight = value;
                OnPropertyChanged("DisplaySharp2ViewHeight");
            }
        }

        /// <summary>
        /// DisplaySharp3ViewHeightのプロパティー
        /// </summary>
        public int DisplaySharp3ViewHeight
        {
            get => _displaySharp3ViewHeight;

            set
            {
                // Same pattern as the other two DisplaySharp heights.
                _displaySharp3ViewHeight = value;
                OnPropertyChanged("DisplaySharp3ViewHeight");
            }
        }

        /// <summary>
        /// フィールドビューモードの表示非表示のプロパティー
        /// </summary>
        public bool FieldViewModeVisibility
        {
            get => _fieldViewModeVisibility;

            set
            {
                // Field view visibility is a plain bool, stored and announced like the other
                // visibility flags.
                _fieldViewModeVisibility = value;
                OnPropertyChanged("FieldViewModeVisibility");
            }
        }

        /// <summary>
        /// マーク画像のプロパティー
        /// </summary>
        public bool? IsMarkViewEnabled
        {
            get => _isMarkViewEnabled;

            set
            {
                // IsMarkViewEnabled belongs to the mark-view filter button; IsMarkEnabled does not
                // read it.
                _isMarkViewEnabled = value;
                OnPropertyChanged("IsMarkViewEnabled");
            }
        }

        /// <summary>
        /// 未登録フィルター のプロパティー
        /// </summary>
        public bool? IsUnIndexedViewEnabled
        {
            get => _isUnIndexedViewEnabled;

            set
            {
                // The unindexed filter flag is nullable and stored as given, like the other filter
                // flags.
                _isUnIndexedViewEnabled = value;
                OnPropertyChanged("IsUnIndexedViewEnabled");
            }
        }

        /// <summary>
        /// Sharp OHPの表示に戻すボタンの利用可能有効のプロパティー
        /// </summary>
        public bool? IsDisplaySharp1Enabled
        {
            get => buttonEnabledSharp1;

            set
            {
                // The backing field is buttonEnabledSharp1, whose name does not match the
                // property; search for that field when tracing writes that bypass the
                // notification.
                buttonEnabledSharp1 = value;
                OnPropertyChanged("IsDisplaySharp1Enabled");
            }
        }

        /// <summary>
        /// Sharp OHP２の表示に戻すボタンの利用可能有効のプロパティー
        /// </summary>
        public bool? IsDisplaySharp2Enabled
        {
            get => buttonEnabledSharp2;

            set
            {
                // Backed by buttonEnabledSharp2, again named differently from the property.
                buttonEnabledSharp2 = value;
                OnPropertyChanged("IsDisplaySharp2Enabled");
            }
        }

        /// <summary>
        /// Sharp OHP３の表示に戻すボタンの利用可能有効のプロパティー
        /// </summary>
        public bool? IsDisplaySharp3Enabled
        {
            get => buttonEnabledSharp3;

            set
            {
                // Backed by buttonEnabledSharp3; the three Sharp enabled flags are independent.
                buttonEnabledSharp3 = value;
                OnPropertyChanged("IsDisplaySharp3Enabled");
            }
        }

        /// <summary>
        /// INSERTFILEに戻すボタンの利用可能有効のプロパティー
        /// </summary>
        public bool? IsInsertFileEnabled
        {
            get => _isInsertFileEnabled;

            set
            {
                // IsInsertFileEnabled is separate from InsertFileModeVisibility; setting one
                // leaves the other as it was.
                _isInsertFileEnabled = value;
                OnPropertyChanged("IsInsertFileEnabled");
            }
        }


        /// <summary>
        /// PRINTに戻すボタンの利用可能有効のプロパティー
        /// </summary>
        public bool? IsPrintEnabled
        {
            get => _isprintEnabled;

            set
            {
                // The backing field is _isprintEnabled, with a lower-case p, so a search for the
                // property-style name will miss it.
                _isprintEnabled = value;
                OnPropertyChanged("IsPrintEnabled");
            }
        }

        /// <summary>
        /// バッチの完了ボタンの表示非表示のプロパティー
        /// </summary>
        public bool? IsCompleteBatchEnabled
        {
            get => _isCompleteBatchEnabled;

            set
            {
                // Stored as given; the complete button's margin and caption come from
                // BtnCompleteBatchMargin and CompleteBatchName, not from this flag.
                _isCompleteBatchEnabled = value;
                OnPropertyChanged("IsCompleteBatchEnabled");
            }
        }

        /// <summary>
        /// イタリア語バージョン使用CompleteBatchMarginのプロパティー
        /// </summary>
        public Thickness BtnCompleteBatchMargin
        {
            get
            {
                // Italian style gets 5 units of space on the left and right of the complete-batch
                // button, since Thickness takes left, top, right, bottom; every other language
                // gets zero. A new Thickness is built on each read from the global flag, and no
                // notification is raised here if that flag changes.
                return GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle ? new Thickness(5, 0, 5, 0) : new Thickness(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// バッチの中断ボタンのプロパティー
        /// </summary>
        public bool? IsSuspendBatchOpenEnabled
        {
            get => _isSuspendBatchOpenEnabled;

            set
            {
                // Enablement of the suspend button, independent of SuspendBatchVisibility above.
                _isSuspendBatchOpenEnabled = value;
                OnPropertyChanged("IsSuspendBatchOpenEnabled");
            }
        }

        /// <summary>
        /// バッチの中止ボタンの表示非表示のプロパティー
        /// </summary>
        public bool? IsCancelBatchEnabled
        {
            get => _isCancelBatchEnabled;

            set
            {
                // Same pattern as IsCompleteBatchEnabled; the two batch buttons are enabled
                // separately.
                _isCancelBatchEnabled = value;
                OnPropertyChanged("IsCancelBatchEnabled");
            }
        }

        /// <summary>
        /// セパレーターページのコンテンツのプロパティー
        /// </summary>
        public string SeparatorContent
        {
            get => strSeparatorContent;

            set
            {
                // The separator content string is stored as given and announced under
                // SeparatorContent.
                strSeparatorContent = value;
                OnPropertyChanged("SeparatorContent");
            }
        }

        /// <summary>
        /// バッチの完了の文字列種別のプロパティー
        /// </summary>
        public string CompleteBatchName
        {
            get => _completeBatchName;

            set
            {
                // The complete and cancel captions are plain strings stored as given; nothing here
                // picks them by language.
                _completeBatchName = value;
                OnPropertyChanged("CompleteBatchName");
            }
        }

        /// <summary>
        /// バッチの中止の文字列種別のプロパティー
        /// </summary>
        public string CancelBatchName
        {
            get => _cancelBatchName;

            set
            {
                _cancelBatchName = value;
                OnPropertyChanged("CancelBatchName");
            }
        }



        /// <summary>
        /// セパレーターページのタイトルのプロパティー
        /// </summary>
        public string SeparatorTitle
        {
            get { return strEditSeparatorTitle; }
            // SeparatorTitle is backed by strEditSeparatorTitle, not a field named after the
            // property; it raises the notification on every assignment, unchanged values included.
            set { strEditSeparatorTitle = value; OnPropertyChanged("SeparatorTitle"); }
        }

        /// <summary>
        /// SeparatorWinVisibleのプロパティー
        /// </summary>
        public bool IsSeparatorWinVisible
        {
            get { return isSeparatorWinVisible; }
            // The setter copies the value into GlobalVariablesModel.m_bIsSeparatorEditShow before
            // notifying, so code that reads the global flag sees the same state; assigning the
            // field directly would let the two drift apart.
            set { isSeparatorWinVisible = value; GlobalVariablesModel.m_bIsSeparatorEditShow = isSeparatorWinVisible; OnPropertyChanged("IsSeparatorWinVisible"); }
        }

        /// <summary>
        /// 複数イメージの枚数のプロパティー
        /// </summary>
        public double MultiImageNumber
        {
            get { return multiImageNum; }
            // Stored as a double with no rounding, so a value such as 2.5 stays 2.5.
            set { multiImageNum = value; OnPropertyChanged("MultiImageNumber"); }
        }

        /// <summary>
        /// ページ枚数のプロパティー
        /// </summary>
        public int PageNum
        {
            get { return pageNum; }
            // PageNum is an int with no range check; zero or negative values are accepted as
            // given.
            set { pageNum = value; OnPropertyChanged("PageNum"); }
        }

        /// <summary>
        /// 文書種名のプロパティー
        /// </summary>
        public string Doctypename
        {
            get { return _doctypename; }
            // The document type name is stored as given; null is not replaced here.
            set { _doctypename = value; OnPropertyChanged("Doctypename"); }
        }

        /// <summary>
        /// 分割する枚数のプロパティー
        /// </summary>
        public int SeparateNum
        {
            get { return separateNum; }
            // SeparateNum is an unchecked int, like PageNum; it is stored independently of the
            // Separate check box.
            set { separateNum = value; OnPropertyChanged("SeparateNum"); }
        }

        /// <summary>
        /// CheckBoxのチェックのプロパティー
        /// </summary>
        public bool Separate
        {
            get { return separate; }
            // Unchecking the box does not reset SeparateNum; the count keeps its last value.
            set { separate = value; OnPropertyChanged("Separate"); }
        }

        /// <summary>
        /// OKボタンの押下プロパティー
        /// </summary>
        public bool? ButtonEnabled
        {
            get => _buttonEnabled;

            set
            {
                // ButtonEnabled is bool? and accepts null like the other enabled flags.
                _buttonEnabled = value;
                OnPropertyChanged("ButtonEnabled");
            }
        }

        /// <summary>
        /// 縮小の有効・無効
        /// </summary>
        public bool? IsMinusEnabled
        {
            get => _isMinusEnabled;

            set
            {
                // Zoom out and zoom in flags are separate; the slider command getters further down
                // call SliderMinus and SliderPlus without reading them.
                _isMinusEnabled = value;
                OnPropertyChanged("IsMinusEnabled");
            }
        }

        /// <summary>
        /// 拡大の有効・無効
        /// </summary>
        public bool? IsPlusEnabled
        {
            get => _isPlusEnabled;

            set
            {
                // Same pattern as IsMinusEnabled; no check keeps the two in any fixed relation.
                _isPlusEnabled = value;
                OnPropertyChanged("IsPlusEnabled");
            }
        }

        /// <summary>
        /// TextWrappingの取得
        /// </summary>
        public TextWrapping ButtonLiteralWrap
        {
            get
            {
                // Russian style uses TextWrapping.Wrap, which breaks a word that does not fit,
                // while other languages use WrapWithOverflow, which lets an over-long word run
                // past the edge. Read from the global flag each time, so no notification is raised
                // here.
                return GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle ? TextWrapping.Wrap : TextWrapping.WrapWithOverflow;
            }
        }

        /// <summary>
        /// Sharp OHPの該当のテキスト
        /// </summary>
        public string DisplaySharp1
        {
            get
            {
                // 文書種類で、「装着ユニットにて設定する」を選択した場合は、Sharp OHPをCODE SHEETに変える
                var releaseSettingInfo = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                // When scanning came from the batch manager, both inputs come from the suspended
                // job bean; otherwise both come from the current document type bean. The two
                // lookups repeat the same mode check, so they always pick the same source.
                var switchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // Both values go to CommonFunc.GetSwitchByCodeSheetMode, and only its returned
                // mode is compared below.
                var switchByCodeSheet = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingInfo, switchByCodeSheetMode);
                // Only AUTOCOLOR_DETECT_STYLE switches the text to Strings.TextCodeSheet; any
                // other returned mode keeps Strings.TextSharp1.
                return (switchByCodeSheet == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE) ? Strings.TextCodeSheet : Strings.TextSharp1;
            }
        }

        /// <summary>
        /// Sharp OHPのボタンのツールチップのテキスト
        /// </summary>
        public string ToolTipDisplaySharp1
        {
            get
            {
                // 文書種類で、「装着ユニットにて設定する」を選択した場合は、Sharp OHPをCODE SHEETに変える
                var releaseSettingInfo = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                // Same source selection as DisplaySharp1; keep the two getters in step, or the
                // button text and its tooltip could follow different beans.
                var switchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                var switchByCodeSheet = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingInfo, switchByCodeSheetMode);
                // In AUTOCOLOR_DETECT_STYLE the tooltip shows Strings.TextCodeSheet, the same
                // string as the button text; otherwise it uses the separate
                // Strings.ToolTipDisplaySharp1.
                return (switchByCodeSheet == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE) ? Strings.TextCodeSheet : Strings.ToolTipDisplaySharp1;
            }
        }

        /// <summary>
        /// 右ペインの表示非表示の取得と設定
        /// </summary>
        public GridLength ThumbnailListWidth
        {
            // The getter does not read the saved setting itself; it builds the GridLength from
            // GridSizeInstance.BrowseViewGridWidth() on each read.
            get { return new GridLength(GridSizeInstance.BrowseViewGridWidth()); }
            // Widths below 198 are not saved: setting 250 stores 250 in
            // settings.m_dBrowseListWidth, while setting 150 leaves the saved width as it was. The
            // notification is raised in both cases.
            set { if (value.Value >= 198) { GlobalVariablesModel.settings.m_dBrowseListWidth = value.Value; } OnPropertyChanged("ThumbnailListWidth"); }
        }

        /// <summary>
        /// MenuItemTextの取得
        /// </summary>
        public double MenuItemTextWidth
        {
            get
            {
                // German style widens the text column to 120 and narrows the shortcut column to
                // 130; other languages use 100 and 150. Both pairs add to 250, so the total item
                // width stays the same.
                return GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle ? 120 : 100;
            }
        }

        /// <summary>
        /// MenuItemShortcutの取得
        /// </summary>
        public double MenuItemShortcutWidth
        {
            get
            {
                return GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle ? 130 : 150;
            }
        }

        /// <summary>
        /// ページ追加スキャン ボタン押下時
        /// </summary>
        public ICommand AddScanCommand
        {
            get
            {
                // Each read builds a new RelayCommand and overwrites the shared _Command field,
                // which every command getter in this file writes; the field holds only the command
                // read most recently. The lambda ignores its parameter.
                _Command = new RelayCommand(param => AddScan());
                return _Command;
            }
        }

        /// <summary>
        /// 挿し込みスキャン ボタン押下時
        /// </summary>
        public ICommand AssistedAddScanCommand
        {
            get
            {
                // A new instance on each read, as with AddScanCommand; AssistedAddScan takes no
                // argument, so any command parameter from the view is dropped.
                _Command = new RelayCommand(param => AssistedAddScan());
                return _Command;
            }
        }

        /// <summary>
        /// 置き換えスキャン ボタン押下時
        /// </summary>
        public ICommand ReplaceScanCommand
        {
            get
            {
                // Replace scan runs through the same new-instance pattern; the getter does not
                // read IsReplaceScanEnabled.
                _Command = new RelayCommand(param => ReplaceScan());
                return _Command;
            }
        }

        /// <summary>
        /// 挿し替えスキャン ボタン押下時
        /// </summary>
        public ICommand AssistedReplaceScanCommand
        {
            get
            {
                _Command = new RelayCommand(param => AssistedReplaceScan());
                return _Command;
            }
        }

        /// <summary>
        /// 画像修正 ボタン押下時
        /// </summary>
        public ICommand AfterScanCorrectionCommand
        {
            get
            {
                _Command = new RelayCommand(param => AfterScanCorrection());
                return _Command;
            }
        }

        /// <summary>
        /// 時計回りに90度回転 ボタン押下時
        /// </summary>
        public ICommand Rotate90Command
        {
            get
            {
                // CW90, CCW90 and CW180 are the only values these three getters pass to Rotate;
                // the direction is fixed per command, not taken from the command parameter.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW90));
                return _Command;
            }
        }

        /// <summary>
        /// 反時計回りに90度回転 ボタン押下時
        /// </summary>
        public ICommand RotateNegative90Command
        {
            get
            {
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CCW90));
                return _Command;
            }
        }

        /// <summary>
        /// 180度回転 ボタン押下時
        /// </summary>
        public ICommand Rotate180Command
        {
            get
            {
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW180));
                return _Command;
            }
        }

        /// <summary>
        /// 削除 ボタン押下時
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                // Delete is called directly from the lambda; this getter does not consult
                // IsDeleteEnabled.
                _Command = new RelayCommand(param => Delete());
                return _Command;
            }
        }

        /// <summary>
        /// カット ボタン押下時
        /// </summary>
        public ICommand CutCommand
        {
            get
            {
                // Cut, copy and paste each get a fresh command on every read, all stored in the
                // same _Command field.
                _Command = new RelayCommand(param => Cut());
                return _Command;
            }
        }

        /// <summary>
        /// コピー ボタン押下時
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                _Command = new RelayCommand(param => Copy());
                return _Command;
            }
        }

        /// <summary>
        /// ペースト ボタン押下時
        /// </summary>
        public ICommand PasteCommand
        {
            get
            {
                _Command = new RelayCommand(param => Paste());
                return _Command;
            }
        }

        /// <summary>
        /// 文書を分割 ボタン押下時
        /// </summary>
        public ICommand SplitDocCommand
        {
            get
            {
                // SplitDoc runs with no arguments; how a split is set up is left to that method.
                _Command = new RelayCommand(param => SplitDoc());
                return _Command;
            }
        }

        /// <summary>
        /// 文書を結合 ボタン押下時
        /// </summary>
        public ICommand MergeDocCommand
        {
            get
            {
                _Command = new RelayCommand(param => MergeDoc());
                return _Command;
            }
        }

        /// <summary>
        /// マーク付け ボタン押下時
        /// </summary>
        public ICommand MarkCommand
        {
            get
            {
                // Marking and unmarking share one method: true here, false in UnmarkCommand.
                _Command = new RelayCommand(param => Mark(true));
                return _Command;
            }
        }

        /// <summary>
        /// マーク解除 ボタン押下時
        /// </summary>
        public ICommand UnmarkCommand
        {
            get
            {
                _Command = new RelayCommand(param => Mark(false));
                return _Command;
            }
        }

        /// <summary>
        /// 元に戻す ボタン押下時
        /// </summary>
        public ICommand UndoCommand
        {
            get
            {
                // Undo and redo commands are built fresh on each read and ignore their parameter.
                _Command = new RelayCommand(param => Undo());
                return _Command;
            }
        }

        /// <summary>
        /// やり直し ボタン押下時
        /// </summary>
        public ICommand RedoCommand
        {
            get
            {
                _Command = new RelayCommand(param => Redo());
                return _Command;
            }
        }

        /// <summary>
        /// ブラウザー ボタン押下時
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                // Browse is invoked with no argument; IsBrowseEnabled is not read here.
                _Command = new RelayCommand(param => Browse());
                return _Command;
            }
        }

        /// <summary>
        /// 一覧表示 ボタン押下時
        /// </summary>
        public ICommand ThumbnailViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => ThumbnailView());
                return _Command;
            }
        }

        /// <summary>
        /// 一ページ表示 ボタン押下時
        /// </summary>
        public ICommand FullPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => FullPageView());
                return _Command;
            }
        }

        /// <summary>
        /// 見開き表示 ボタン押下時
        /// </summary>
        public ICommand TwoPageViewCommand
        {
            get
            {
                // The three view-mode commands follow the same pattern, each calling its own
                // method.
                _Command = new RelayCommand(param => TwoPageView());
                return _Command;
            }
        }

        /// <summary>
        /// 縮小ボタン押下時
        /// </summary>
        public ICommand SliderMinusCommand
        {
            get
            {
                // Zoom out calls SliderMinus; the getter does not check IsMinusEnabled first.
                _Command = new RelayCommand(param => SliderMinus());
                return _Command;
            }
        }
        /// <summary>
        /// 拡大ボタン押下時
        /// </summary>
        public ICommand SliderPlusCommand
        {
            get
            {
                // Zoom in calls SliderPlus with the same pattern as the zoom-out command above.
                _Command = new RelayCommand(param => SliderPlus());
                return _Command;
            }
        }

        /// <summary>
        /// フィットスケール ボタン押下時
        /// </summary>
        public ICommand FitToScaleCommand
        {
            get
            {
                _Command = new RelayCommand(param => FitToScale());
                return _Command;
            }
        }

        /// <summary>
        /// フィット幅 ボタン押下時
        /// </summary>
        public ICommand FitToWidthCommand
        {
            get
            {
                // The fit commands call FitToScale, FitToWidth and FitToWhole respectively, each
                // with no argument.
                _Command = new RelayCommand(param => FitToWidth());
                return _Command;
            }
        }

        /// <summary>
        /// フィット全体 ボタン押下時
        /// </summary>
        public ICommand FitToWholeCommand
        {
            get
            {
                _Command = new RelayCommand(param => FitToWhole());
                return _Command;
            }
        }

        /// <summary>
        /// 拡大鏡 ボタン押下時
        /// </summary>
        public ICommand MagnifierCommand
        {
            get
            {
                _Command = new RelayCommand(param => Magnifier());
                return _Command;
            }
        }

        /// <summary>
        /// 矩形拡大 ボタン押下時
        /// </summary>
        public ICommand ZoomOnRectangleCommand
        {
            get
            {
                // ZoomOnRectangle is invoked without reading IsZoomOnRectangleEnabled or the
                // checked state.
                _Command = new RelayCommand(param => ZoomOnRectangle());
                return _Command;
            }
        }

        /// <summary>
        /// フィルタ オフ ボタン押下時
        /// </summary>
        public ICommand FilterOffCommand
        {
            get
            {
                _Command = new RelayCommand(param => FilterOff());
                return _Command;
            }
        }

        /// <summary>
        /// マルチフィードフィルター ボタン押下時
        /// </summary>
        public ICommand MultifeedViewCommand
        {
            get
            {
                // Filter commands each call their own method and overwrite _Command like the rest.
                _Command = new RelayCommand(param => MultifeedView());
                return _Command;
            }
        }

        /// <summary>
        /// AIQCビュー ボタン押下時
        /// </summary>
        public ICommand AIQCViewCommand
        {
            get
            {
                // The last of the command getters; like the rest it overwrites _Command, so the
                // field ends up holding whichever command property was read last.
                _Command = new RelayCommand(param => AIQCView());
                return _Command;
            }
        }
    }
}
