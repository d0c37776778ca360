/*
 * Gives the two-page scan screen its bindable state and its commands. Stored properties keep a
 * backing field and call OnPropertyChanged with their own name, so every assignment, even of an
 * unchanged value, makes bound controls read it again. Computed getters instead read
 * GlobalVariablesModel, or the ScanMultiImageViewModel behind view.ImageViewer, on every read.
 * Each command getter wraps one operation method of this class in a fresh RelayCommand on each
 * read, and all but the last store it in the shared _Command field before returning it. Getters
 * that reach the image viewer turn any exception into a logged error and a false result.
 */
using System;
using System.Windows.Input;
using System.Windows;
using Microsoft.Win32;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using LocalizeTELDANEX = TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanTwoPageView用ViewModel
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region // プロパティ

        /// <summary>
        /// 画面操作ShortcutKey(toolStripMenuItem_NextDoc)アクセサ
        /// 
        /// パフォーマンスチューニング対応
        /// </summary>
        public string NextDocPagemenuItemShortcut
        {
            // Returns the shortcut text last assigned for the next-document menu item; nothing
            // here works it out, so it stays at the field's default until some code sets it.
            get { return _nextDocPagemenuItemShortcut; }
            set
            {
                _nextDocPagemenuItemShortcut = value;
                // The string passed to OnPropertyChanged must match the property name exactly,
                // because bindings listen for that text; renaming the property without renaming
                // the string leaves the bound menu text stale with no error.
                OnPropertyChanged("NextDocPagemenuItemShortcut");
            }
        }

        /// <summary>
        /// 画面操作ToolTip(button_Delete)ShortcutKeyアクセサ
        /// 
        /// パフォーマンスチューニング対応
        /// </summary>
        public string ToolTipDeleteShortcut
        {
            // Shortcut text shown in the delete button's tooltip, stored as given with no check on
            // its format.
            get { return _toolTipDeleteShortcut; }
            set
            {
                _toolTipDeleteShortcut = value;
                // Notification is raised on every assignment with no equality check, so assigning
                // the same text twice still makes the tooltip binding read it again.
                OnPropertyChanged("ToolTipDeleteShortcut");
            }
        }

        /// <summary>
        /// 画面操作ToolTip(button_Cut)ShortcutKeyアクセサ
        /// 
        /// パフォーマンスチューニング対応
        /// </summary>
        public string ToolTipCutShortcut
        {
            // Shortcut text for the cut button's tooltip; it behaves the same way as the delete
            // and paste variants and is only as current as its last assignment.
            get { return _toolTipCutShortcut; }
            set
            {
                _toolTipCutShortcut = value;
                // The name string ties this setter to the ToolTipCutShortcut bindings; a typo here
                // would compile but silently stop the tooltip from updating.
                OnPropertyChanged("ToolTipCutShortcut");
            }
        }

        /// <summary>
        /// 画面操作ToolTip(button_Copy)ShortcutKeyアクセサ
        /// </summary>
        public string ToolTipCopyShortcut
        {
            // Shortcut text for the copy button's tooltip, kept in its own backing field apart
            // from the other tooltip strings.
            get { return _toolTipCopyShortcut; }
            set
            {
                _toolTipCopyShortcut = value;
                // Raising the change event is the only way a bound tooltip learns of a new value,
                // because WPF does not poll the getter.
                OnPropertyChanged("ToolTipCopyShortcut");
            }
        }

        /// <summary>
        /// 画面操作ToolTip(button_Paste)ShortcutKeyアクセサ
        /// 
        /// パフォーマンスチューニング対応
        /// </summary>
        public string ToolTipPasteShortcut
        {
            // Shortcut text for the paste button's tooltip; a null assignment is stored and passed
            // to the binding as it is.
            get { return _toolTipPasteShortcut; }
            set
            {
                _toolTipPasteShortcut = value;
                // Notifies bindings on every write, so callers need not compare with the old value
                // before they assign.
                OnPropertyChanged("ToolTipPasteShortcut");
            }
        }

        /// <summary>
        /// 画面操作ToolTip(button_Undo)ShortcutKeyアクセサ
        /// 
        /// パフォーマンスチューニング対応
        /// </summary>
        public string ToolTipUndoShortcut
        {
            // Shortcut text for the undo button's tooltip, paired with ToolTipRedoShortcut below;
            // the two are stored and notified independently.
            get { return _toolTipUndoShortcut; }
            set
            {
                _toolTipUndoShortcut = value;
                // The property name string must stay in step with the declaration above, or the
                // undo tooltip keeps its first value.
                OnPropertyChanged("ToolTipUndoShortcut");
            }
        }

        /// <summary>
        /// 画面操作ToolTip(button_Redo)ShortcutKeyアクセサ
        /// 
        /// パフォーマンスチューニング対応
        /// </summary>
        public string ToolTipRedoShortcut
        {
            // Shortcut text for the redo button's tooltip; like the other shortcut strings, it is
            // only a holder for text that other code supplies.
            get { return _toolTipRedoShortcut; }
            set
            {
                _toolTipRedoShortcut = value;
                // Bindings on ToolTipRedoShortcut refresh through this call and only through it.
                OnPropertyChanged("ToolTipRedoShortcut");
            }
        }

        /// <summary>
        /// Border1のUserMark色アクセサ
        /// </summary>
        public string BorderColor1UserMark
        {
            // Colour for the first border's user-mark state, held as a string, so no parsing or
            // validation happens in this class.
            get { return borderColor1UserMark; }
            set
            {
                borderColor1UserMark = value;
                // Raised so the bound border colour changes as soon as a new value is assigned.
                OnPropertyChanged("BorderColor1UserMark");
            }
        }

        /// <summary>
        /// Border1のMultifeed色アクセサ
        /// </summary>
        public string BorderColor1Multifeed
        {
            // Colour for the first border's multifeed state, held as a string next to the
            // user-mark and blank-page colours; each of the three has its own field.
            get { return borderColor1Multifeed; }
            set
            {
                borderColor1Multifeed = value;
                // Each colour property raises under its own name, so changing one border colour
                // leaves the others' bindings untouched.
                OnPropertyChanged("BorderColor1Multifeed");
            }
        }

        /// <summary>
        /// Border1のBlankPage色アクセサ
        /// </summary>
        public string BorderColor1BlankPage
        {
            // Colour for the first border's blank-page state, stored as given.
            get { return _borderColor1BlankPage; }
            set
            {
                _borderColor1BlankPage = value;
                // Notification makes the bound border repaint with the new colour string.
                OnPropertyChanged("BorderColor1BlankPage");
            }
        }

        /// <summary>
        /// Sharp1エリアのサイズ
        /// </summary>
        public int DisplaySharp1ViewHeight
        {
            // Height for the first Sharp display area as an int; there is no range check, so zero
            // or a negative number reaches the binding unchanged.
            get { return _displaySharp1ViewHeight; }
            set
            {
                _displaySharp1ViewHeight = value;
                // Raising the event lets the layout pick up the new height at once.
                OnPropertyChanged("DisplaySharp1ViewHeight");
            }
        }

        /// <summary>
        /// Sharp2エリアのサイズ
        /// </summary>
        public int DisplaySharp2ViewHeight
        {
            // Height for the second Sharp display area, set and notified independently of the
            // other two heights.
            get { return _displaySharp2ViewHeight; }
            set
            {
                _displaySharp2ViewHeight = value;
                OnPropertyChanged("DisplaySharp2ViewHeight");
            }
        }

        /// <summary>
        /// Sharp3エリアのサイズ
        /// </summary>
        public int DisplaySharp3ViewHeight
        {
            // Height for the third Sharp display area; the three heights are separate fields, so
            // code that resizes the areas has to assign each one it means to change.
            get { return _displaySharp3ViewHeight; }
            set
            {
                _displaySharp3ViewHeight = value;
                // Notifies bindings for the third area only.
                OnPropertyChanged("DisplaySharp3ViewHeight");
            }
        }

        /// <summary>
        /// テキストブロックの中身を変更するための公開プロパティ
        /// </summary>
        public string SuspendComment
        {
            // Text for a text block on the suspend part of the screen; whatever string is
            // assigned, null included, is shown as it is.
            get { return _suspendComment; }
            set
            {
                _suspendComment = value;
                // Without this call the text block would keep showing the previous comment.
                OnPropertyChanged("SuspendComment");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(追加読取)
        /// </summary>
        public bool? IsAddScanEnabled
        {
            // Enabled state of the add-scan button; like most of the enable flags here it is a
            // nullable bool, so null is a third value that passes to the binding as it is.
            get { return _isAddScanEnabled; }
            set
            {
                _isAddScanEnabled = value;
                // Every enable flag raises under its own name, so several flags can be set one
                // after another and each control refreshes on its own.
                OnPropertyChanged("IsAddScanEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(アシスト付追加読取)
        /// </summary>
        public bool? IsAssistedAddScanEnabled
        {
            // Enabled state of the assisted add-scan button, kept apart from the plain add-scan
            // flag so the two buttons can differ.
            get { return _isAssistedAddScanEnabled; }
            set
            {
                _isAssistedAddScanEnabled = value;
                OnPropertyChanged("IsAssistedAddScanEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(差替え読取)
        /// </summary>
        public bool? IsReplaceScanEnabled
        {
            // Enabled state of the replace-scan button.
            get { return _isReplaceScanEnabled; }
            set
            {
                _isReplaceScanEnabled = value;
                OnPropertyChanged("IsReplaceScanEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(アシスト付差替え読取)
        /// </summary>
        public bool? IsAssistedReplaceScanEnabled
        {
            // Enabled state of the assisted replace-scan button, independent of
            // IsReplaceScanEnabled.
            get { return _isAssistedReplaceScanEnabled; }
            set
            {
                _isAssistedReplaceScanEnabled = value;
                OnPropertyChanged("IsAssistedReplaceScanEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(読取補正)
        /// </summary>
        public bool? IsAfterScanCorrectionEnabled
        {
            // Enabled state of the post-scan correction button.
            get { return _isAfterScanCorrectionEnabled; }
            set
            {
                _isAfterScanCorrectionEnabled = value;
                OnPropertyChanged("IsAfterScanCorrectionEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(右に90°回転)
        /// </summary>
        public bool? IsRotate90Enabled
        {
            // Enabled state of the rotate-right-90 button; the three rotate flags are separate, so
            // a caller can disable one direction and leave the others on.
            get { return _isRotate90Enabled; }
            set
            {
                _isRotate90Enabled = value;
                OnPropertyChanged("IsRotate90Enabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(左に90°回転)
        /// </summary>
        public bool? IsRotateNegative90Enabled
        {
            // Enabled state of the rotate-left-90 button.
            get { return _isRotateNegative90Enabled; }
            set
            {
                _isRotateNegative90Enabled = value;
                OnPropertyChanged("IsRotateNegative90Enabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ180度回転
        /// </summary>
        public bool? IsRotate180Enabled
        {
            // Enabled state of the rotate-180 button.
            get { return _isRotate180Enabled; }
            set
            {
                _isRotate180Enabled = value;
                OnPropertyChanged("IsRotate180Enabled");
            }
        }


        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(削除)
        /// </summary>
        public bool? IsDeleteEnabled
        {
            // Enabled state of the delete button.
            get { return _isDeleteEnabled; }
            set
            {
                _isDeleteEnabled = value;
                OnPropertyChanged("IsDeleteEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(切り取り)
        /// </summary>
        public bool? IsCutEnabled
        {
            // Enabled state of the cut button.
            get { return _isCutEnabled; }
            set
            {
                _isCutEnabled = value;
                OnPropertyChanged("IsCutEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(複写)
        /// </summary>
        public bool? IsCopyEnabled
        {
            // Enabled state of the copy button.
            get { return _isCopyEnabled; }
            set
            {
                _isCopyEnabled = value;
                OnPropertyChanged("IsCopyEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(貼り付け)
        /// </summary>
        public bool IsPasteEnabled
        {
            // Unlike its neighbours, this flag is a plain bool, so it can never be null and reads
            // false until something assigns it.
            get { return _isPasteEnabled; }
            set
            {
                // Stored without a check; the paste button's state depends only on what callers
                // write here.
                _isPasteEnabled = value;
                OnPropertyChanged("IsPasteEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(分割)
        /// </summary>
        public bool? IsSplitDocEnabled
        {
            // Enabled state of the split-document button.
            get { return _isSplitDocEnabled; }
            set
            {
                _isSplitDocEnabled = value;
                OnPropertyChanged("IsSplitDocEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(結合)
        /// </summary>
        public bool? IsMergeDocEnabled
        {
            // Enabled state of the merge-document button.
            get { return _isMergeDocEnabled; }
            set
            {
                _isMergeDocEnabled = value;
                OnPropertyChanged("IsMergeDocEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(マーク)
        /// </summary>
        public bool? IsMarkEnabled
        {
            // Enabled state of the mark button; MarkCommand below calls Mark(true) when that
            // button fires.
            get { return _isMarkEnabled; }
            set
            {
                _isMarkEnabled = value;
                OnPropertyChanged("IsMarkEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(解除)
        /// </summary>
        public bool? IsUnmarkEnabled
        {
            // Enabled state of the unmark button; UnmarkCommand calls Mark(false).
            get { return _isUnmarkEnabled; }
            set
            {
                _isUnmarkEnabled = value;
                OnPropertyChanged("IsUnmarkEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(Undo)
        /// </summary>
        public bool? IsUndoEnabled
        {
            // Enabled state of the undo button.
            get { return _isUndoEnabled; }
            set
            {
                _isUndoEnabled = value;
                OnPropertyChanged("IsUndoEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(Redo)
        /// </summary>
        public bool? IsRedoEnabled
        {
            // Enabled state of the redo button.
            get { return _isRedoEnabled; }
            set
            {
                _isRedoEnabled = value;
                OnPropertyChanged("IsRedoEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(トリミング)
        /// </summary>
        public bool? IsBrowseEnabled
        {
            // Enabled state of the button that BrowseCommand drives.
            get { return _isBrowseEnabled; }
            set
            {
                _isBrowseEnabled = value;
                OnPropertyChanged("IsBrowseEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(サムネイル表示)
        /// </summary>
        public bool? IsThumbnailViewEnabled
        {
            // Enabled state of the thumbnail-view button; the thumbnail, full-page and two-page
            // flags are independent, so nothing here keeps exactly one of them on.
            get { return _isThumbnailViewEnabled; }
            set
            {
                _isThumbnailViewEnabled = value;
                OnPropertyChanged("IsThumbnailViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(フルページ表示)
        /// </summary>
        public bool? IsFullPageViewEnabled
        {
            // Enabled state of the full-page-view button.
            get { return _isFullPageViewEnabled; }
            set
            {
                _isFullPageViewEnabled = value;
                OnPropertyChanged("IsFullPageViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(2画面表示)
        /// </summary>
        public bool? IsTwoPageViewEnabled
        {
            // Enabled state of the two-page-view button.
            get { return _isTwoPageViewEnabled; }
            set
            {
                _isTwoPageViewEnabled = value;
                OnPropertyChanged("IsTwoPageViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(フィット)
        /// </summary>
        public bool? IsFitToScaleEnabled
        {
            // Enabled state of the fit-to-scale button.
            get { return _isFitToScaleEnabled; }
            set
            {
                _isFitToScaleEnabled = value;
                OnPropertyChanged("IsFitToScaleEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(幅サイズ)
        /// </summary>
        public bool? IsFitToWidthEnabled
        {
            // Enabled state of the fit-to-width button.
            get { return _isFitToWidthEnabled; }
            set
            {
                _isFitToWidthEnabled = value;
                OnPropertyChanged("IsFitToWidthEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(ページサイズ)
        /// </summary>
        public bool? IsFitToWholeEnabled
        {
            // Enabled state of the fit-to-whole-page button.
            get { return _isFitToWholeEnabled; }
            set
            {
                _isFitToWholeEnabled = value;
                OnPropertyChanged("IsFitToWholeEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(100%)
        /// </summary>
        public bool? IsMagnifierEnabled
        {
            // Enabled state of the magnifier button.
            get { return _isMagnifierEnabled; }
            set
            {
                _isMagnifierEnabled = value;
                OnPropertyChanged("IsMagnifierEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(拡大縮小)
        /// </summary>
        public bool? IsZoomOnRectangleEnabled
        {
            // Enabled state of the zoom-on-rectangle button.
            get { return _isZoomOnRectangleEnabled; }
            set
            {
                _isZoomOnRectangleEnabled = value;
                OnPropertyChanged("IsZoomOnRectangleEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(切出し)
        /// </summary>
        public bool? IsFilterOffEnabled
        {
            // Enabled state of the button that FilterOffCommand drives.
            get { return _isFilterOffEnabled; }
            set
            {
                _isFilterOffEnabled = value;
                OnPropertyChanged("IsFilterOffEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(重送マーク)
        /// </summary>
        public bool? IsMultifeedViewEnabled
        {
            // Enabled state of the multifeed-view toggle.
            get { return _isMultifeedViewEnabled; }
            set
            {
                _isMultifeedViewEnabled = value;
                OnPropertyChanged("IsMultifeedViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(AIQC)
        /// </summary>
        public bool? IsAIQCViewEnabled
        {
            // Enabled state of the AIQC-view toggle.
            get { return _isAIQCViewEnabled; }
            set
            {
                _isAIQCViewEnabled = value;
                OnPropertyChanged("IsAIQCViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(BlankPage)
        /// </summary>
        public bool? IsBlankPageViewEnabled
        {
            // Enabled state of the blank-page-view toggle.
            get { return _isBlankPageViewEnabled; }
            set
            {
                _isBlankPageViewEnabled = value;
                OnPropertyChanged("IsBlankPageViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(ユーザーマーク)
        /// </summary>
        public bool? IsMarkViewEnabled
        {
            // Enabled state of the user-mark-view toggle.
            get { return _isMarkViewEnabled; }
            set
            {
                _isMarkViewEnabled = value;
                OnPropertyChanged("IsMarkViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(未登録イメージ)
        /// </summary>
        public bool? IsUnIndexedViewEnabled
        {
            // Enabled state of the unindexed-image-view toggle.
            get { return _isUnIndexedViewEnabled; }
            set
            {
                _isUnIndexedViewEnabled = value;
                OnPropertyChanged("IsUnIndexedViewEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(Sharp1)
        /// </summary>
        public bool? IsDisplaySharp1Enabled
        {
            // Backed by buttonEnabledSharp1, whose naming differs from the underscore fields, but
            // the property raises IsDisplaySharp1Enabled like the rest.
            get { return buttonEnabledSharp1; }
            set
            {
                buttonEnabledSharp1 = value;
                OnPropertyChanged("IsDisplaySharp1Enabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(Sharp2)
        /// </summary>
        public bool? IsDisplaySharp2Enabled
        {
            // Enabled state of the second Sharp button, backed by buttonEnabledSharp2.
            get { return buttonEnabledSharp2; }
            set
            {
                buttonEnabledSharp2 = value;
                OnPropertyChanged("IsDisplaySharp2Enabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(Sharp3)
        /// </summary>
        public bool? IsDisplaySharp3Enabled
        {
            // Enabled state of the third Sharp button, backed by buttonEnabledSharp3.
            get { return buttonEnabledSharp3; }
            set
            {
                buttonEnabledSharp3 = value;
                OnPropertyChanged("IsDisplaySharp3Enabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(ブック挿入)
        /// </summary>
        public bool? IsInsertFileEnabled
        {
            // Enabled state of the insert-file button.
            get { return _isInsertFileEnabled; }
            set
            {
                _isInsertFileEnabled = value;
                OnPropertyChanged("IsInsertFileEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(印刷)
        /// </summary>
        public bool? IsPrintEnabled
        {
            // Backed by _isprintEnabled, in lower case, while the notification uses the property's
            // own name, IsPrintEnabled.
            get { return _isprintEnabled; }
            set
            {
                _isprintEnabled = value;
                OnPropertyChanged("IsPrintEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ
        /// </summary>
        public bool? IsCompleteBatchEnabled
        {
            // Enabled state of the complete-batch button.
            get { return _isCompleteBatchEnabled; }
            set
            {
                _isCompleteBatchEnabled = value;
                OnPropertyChanged("IsCompleteBatchEnabled");
            }
        }

        /// <summary>
        /// BtnCompleteBatchのマージン
        /// </summary>
        public Thickness BtnCompleteBatchMargin
        {
            // Computed on each read from the language style: with the Italian style the button
            // gets 5 units of left and right margin (Thickness takes left, top, right, bottom),
            // otherwise no margin; with no setter and no notification, bindings see a change in
            // the style only when they read again.
            get { return GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle ? new Thickness(5, 0, 5, 0) : new Thickness(0, 0, 0, 0); }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ
        /// </summary>
        public bool? IsSuspendBatchOpenEnabled
        {
            // Enabled state of the suspend-batch button.
            get { return _isSuspendBatchOpenEnabled; }
            set
            {
                _isSuspendBatchOpenEnabled = value;
                OnPropertyChanged("IsSuspendBatchOpenEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ
        /// </summary>
        public bool? IsCancelBatchEnabled
        {
            // Enabled state of the cancel-batch button.
            get { return _isCancelBatchEnabled; }
            set
            {
                _isCancelBatchEnabled = value;
                OnPropertyChanged("IsCancelBatchEnabled");
            }
        }

        /// <summary>
        /// ボタン名アクセサ(バッチ完了)
        /// </summary>
        public string CompleteBatchName
        {
            // Caption of the complete-batch button, assigned by other code rather than read from
            // resources here.
            get { return _completeBatchName; }
            set
            {
                _completeBatchName = value;
                OnPropertyChanged("CompleteBatchName");
            }
        }

        /// <summary>
        /// ボタン名アクセサ(バッチ取消)
        /// </summary>
        public string CancelBatchName
        {
            // Caption of the cancel-batch button.
            get { return _cancelBatchName; }
            set
            {
                _cancelBatchName = value;
                OnPropertyChanged("CancelBatchName");
            }
        }

        /// <summary>
        /// ページ指定のアクセサ
        /// </summary>
        public int PageNum
        {
            // Page number for the page-entry box; there is no range check, so 0 or a number past
            // the last page is stored and notified as it is.
            get { return pageNum; }
            set
            {
                pageNum = value;
                OnPropertyChanged("PageNum");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ
        /// </summary>
        public bool? ButtonEnabled
        {
            // General enable flag bound under the name ButtonEnabled, separate from the per-button
            // flags above.
            get { return _buttonEnabled; }
            set
            {
                _buttonEnabled = value;
                OnPropertyChanged("ButtonEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(マイナス)
        /// </summary>
        public bool? IsMinusEnabled
        {
            // Enabled state of the minus button; SliderMinusCommand is the action paired with it.
            get { return _isMinusEnabled; }
            set
            {
                _isMinusEnabled = value;
                OnPropertyChanged("IsMinusEnabled");
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えアクセサ(プラス)
        /// </summary>
        public bool? IsPlusEnabled
        {
            // Enabled state of the plus button, paired with SliderPlusCommand.
            get { return _isPlusEnabled; }
            set
            {
                _isPlusEnabled = value;
                OnPropertyChanged("IsPlusEnabled");
            }
        }

        /// <summary>
        /// テキストラベル(Sharp1/コード用紙)アクセサ
        /// </summary>
        public string DisplaySharp1
        {
            get
            {
                // When the screen was opened from the batch manager, the settings come from the
                // suspended job; in any other mode they come from the current document type, so
                // both beans must be populated in their own mode for this getter to read them.
                ReleaseSettingsInfo releaseSettingsInfo = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER
                                                            ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo
                                                            : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                
                // The stored code-sheet mode is taken from the same source as the release
                // settings, so the two inputs to the next call always come from one bean.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE refSwitchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER
                                                            ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode
                                                            : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // CommonFunc.GetSwitchByCodeSheetMode combines the release settings with the
                // stored mode into the mode that is actually in effect.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, refSwitchByCodeSheetMode);

                // コード用紙単体モードの場合
                if (switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    // In the code-sheet-only mode the first Sharp button is labelled with the
                    // code-sheet text; for example, AUTOCOLOR_DETECT_STYLE gives
                    // Strings.TextCodeSheet, and any other mode falls through to TextSharp1.
                    return LocalizeTELDANEX.Strings.TextCodeSheet;
                }

                // Default label for every mode other than AUTOCOLOR_DETECT_STYLE.
                return LocalizeTELDANEX.Strings.TextSharp1;
            }
        }

        /// <summary>
        /// 表示切替ボタン Sharp1 のツールチップ
        /// </summary>
        public string ToolTipDisplaySharp1
        {
            get
            {
                // Repeats the source choice made in DisplaySharp1, so the label and the tooltip
                // always come from the same bean for the current mode.
                ReleaseSettingsInfo releaseSettingsInfo = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER
                                                            ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo
                                                            : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;

                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE refSwitchByCodeSheetMode = GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER
                                                            ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode
                                                            : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // The same effective-mode calculation as for the label, worked out again on each
                // read of the tooltip.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, refSwitchByCodeSheetMode);

                // コード用紙単体モードの場合
                if (switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    // In the code-sheet-only mode the tooltip shows the same code-sheet text as
                    // the label, rather than a separate tooltip string.
                    return LocalizeTELDANEX.Strings.TextCodeSheet;
                }

                // Default tooltip text for every other mode.
                return LocalizeTELDANEX.Strings.ToolTipDisplaySharp1;
            }
        }

        /// <summary>
        /// Pageに設定されたマーク(AIQC)
        /// </summary>
        public bool PageMarkAIQC
        {
            // Auto-property with no change notification: bindings pick up a new value only when
            // something else makes them read it again.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(UserMark)
        /// </summary>
        public bool PageMarkUserMarked
        {
            // User-mark flag for the page, stored without notification.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(Multifeed)
        /// </summary>
        public bool PageMarkMultifeed
        {
            // Multifeed flag for the page, stored without notification.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(BlankPage)
        /// </summary>
        public bool PageMarkBlankPage
        {
            // Blank-page flag for the page, stored without notification.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(AIQC)
        /// </summary>
        public bool PageMarkAIQCRight
        {
            // Right-suffixed counterpart of PageMarkAIQC; the left and right flags are separate
            // auto-properties, so each must be set on its own.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(UserMark)
        /// </summary>
        public bool PageMarkUserMarkedRight
        {
            // Right-suffixed counterpart of PageMarkUserMarked.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(Multifeed)
        /// </summary>
        public bool PageMarkMultifeedRight
        {
            // Right-suffixed counterpart of PageMarkMultifeed.
            get;
            set;
        }

        /// <summary>
        /// Pageに設定されたマーク(BlankPage)
        /// </summary>
        public bool PageMarkBlankPageRight
        {
            // Right-suffixed counterpart of PageMarkBlankPage.
            get;
            set;
        }

        /// <summary>
        /// ボタン(操作部)Textの改行折り返し可否対応
        /// </summary>
        public TextWrapping ButtonLiteralWrap
        {
            // With the Russian style, button text uses Wrap, which may break a word that is too
            // long for the width; otherwise WrapWithOverflow lets such a word run past the edge
            // instead.
            get { return GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle ? TextWrapping.Wrap : TextWrapping.WrapWithOverflow; }
        }

        /// <summary>
        /// ボタンのIsEnabled切替え前後ページ移動ボタン(&gt;)
        /// </summary>
        public bool CanNext
        {
            get
            {
                try
                {
                    // Forwards to the image viewer's view model; if view or ImageViewer is null,
                    // or the DataContext is not a ScanMultiImageViewModel, the exception lands in
                    // the catch below.
                    return ((ScanMultiImageViewModel)view.ImageViewer.DataContext).CanNext;
                }
                catch (Exception ex)
                {
                    // The log entry carries the exception's message under the label ErrorCode; the
                    // stack trace is not logged.
                    LoggerPSC.Default.Error(string.Format("Failed to CanNext.ErrorCode:{0}", ex.Message));
                    // Returning false on any failure leaves the next-page button disabled rather
                    // than passing the exception up to the binding.
                    return false;
                }
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替え前後ページ移動ボタン(&gt;&gt;)
        /// </summary>
        public bool CanNextDoc
        {
            get
            {
                try
                {
                    // Same forwarding and fallback as CanNext, but for moving to the next
                    // document.
                    return ((ScanMultiImageViewModel)view.ImageViewer.DataContext).CanNextDoc;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanNextDoc.ErrorCode:{0}", ex.Message));
                    // A failure disables the next-document button.
                    return false;
                }
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替え前後ページ移動ボタン(&lt;)
        /// </summary>
        public bool CanPrevious
        {
            get
            {
                try
                {
                    // Forwards to the viewer model's CanPrevious; any exception yields false after
                    // logging.
                    return ((ScanMultiImageViewModel)view.ImageViewer.DataContext).CanPrevious;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanPrevious.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替え前後ページ移動ボタン(&lt;&lt;)
        /// </summary>
        public bool CanPreviousDoc
        {
            get
            {
                try
                {
                    // Forwards to the viewer model's CanPreviousDoc, with the same logged false
                    // fallback.
                    return ((ScanMultiImageViewModel)view.ImageViewer.DataContext).CanPreviousDoc;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CanPreviousDoc.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// ボタンのIsEnabled切替えページ移動ボックス
        /// </summary>
        public bool EnterNumberTextBoxEnabled
        {
            get
            {
                try
                {
                    // Enabled state of the page-number entry box, taken from the viewer model; a
                    // failure disables the box.
                    return ((ScanMultiImageViewModel)view.ImageViewer.DataContext).EnterNumberTextBoxEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to EnterNumberTextBoxEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }
        #endregion

        #region // コマンド

        /// <summary>
        /// 前後ページの移動コマンドプロパティです。次ページ
        /// </summary>
        public ICommand CanNextImage
        {
            get
            {
                // A new RelayCommand is built on every read and overwrites the shared _Command
                // field; the parameter is ignored and the viewer is asked to move forward one
                // image.
                _Command = new RelayCommand(
                    param => view.ImageViewer.NextImage()
                   );
                // The caller receives the instance just built, so a binding keeps its own command
                // even after another getter replaces _Command.
                return _Command;
            }
        }

        /// <summary>
        /// 前後ページの移動コマンドプロパティです。前ページ
        /// </summary>
        public ICommand CanPreviousImage
        {
            get
            {
                // Moves the viewer back one image; like the other getters, it replaces whatever
                // _Command held before.
                _Command = new RelayCommand(
                    param => view.ImageViewer.PreviousImage()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(追加読取)
        /// </summary>
        public ICommand AddScanCommand
        {
            get
            {
                // Runs AddScan when invoked; the command parameter is not used.
                _Command = new RelayCommand(
                    param => AddScan()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(アシスト付追加読取)
        /// </summary>
        public ICommand AssistedAddScanCommand
        {
            get
            {
                // Runs AssistedAddScan.
                _Command = new RelayCommand(
                    param => AssistedAddScan()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(差替え読取)
        /// </summary>
        public ICommand ReplaceScanCommand
        {
            get
            {
                // Runs ReplaceScan.
                _Command = new RelayCommand(
                    param => ReplaceScan()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(アシスト付差替え読取)
        /// </summary>
        public ICommand AssistedReplaceScanCommand
        {
            get
            {
                // Runs AssistedReplaceScan.
                _Command = new RelayCommand(
                    param => AssistedReplaceScan()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(読取補正)
        /// </summary>
        public ICommand AfterScanCorrectionCommand
        {
            get
            {
                // Runs AfterScanCorrection.
                _Command = new RelayCommand(
                    param => AfterScanCorrection()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(右に90°回転)
        /// </summary>
        public ICommand Rotate90Command
        {
            get
            {
                // The three rotate commands share Rotate and differ only in the ROTATE_DEGREES
                // value passed in; this one passes CW90.
                _Command = new RelayCommand(
                    param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW90)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(左に90°回転)
        /// </summary>
        public ICommand RotateNegative90Command
        {
            get
            {
                // Passes CCW90 for a quarter turn to the left.
                _Command = new RelayCommand(
                    param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CCW90)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(180度回転)
        /// </summary>
        public ICommand Rotate180Command
        {
            get
            {
                // Passes CW180 for a half turn.
                _Command = new RelayCommand(
                    param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW180)
                   );
                return _Command;
            }
        }


        /// <summary>
        /// 画面操作コマンドプロパティです。(削除)
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                // Runs Delete.
                _Command = new RelayCommand(
                    param => Delete()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(切り取り)
        /// </summary>
        public ICommand CutCommand
        {
            get
            {
                // Runs Cut.
                _Command = new RelayCommand(
                    param => Cut()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(複写)
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                // Runs Copy.
                _Command = new RelayCommand(
                    param => Copy()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(貼り付け)
        /// </summary>
        public ICommand PasteCommand
        {
            get
            {
                // Runs Paste.
                _Command = new RelayCommand(
                    param => Paste()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(分割)
        /// </summary>
        public ICommand SplitDocCommand
        {
            get
            {
                // Runs SplitDoc.
                _Command = new RelayCommand(
                    param => SplitDoc()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(結合)
        /// </summary>
        public ICommand MergeDocCommand
        {
            get
            {
                // Runs MergeDoc.
                _Command = new RelayCommand(
                    param => MergeDoc()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(マーク)
        /// </summary>
        public ICommand MarkCommand
        {
            get
            {
                // Mark and unmark share one method; true here sets the mark.
                _Command = new RelayCommand(
                    param => Mark(true)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(解除)
        /// </summary>
        public ICommand UnmarkCommand
        {
            get
            {
                // Passes false to the same Mark method to remove the mark.
                _Command = new RelayCommand(
                    param => Mark(false)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(Undo)
        /// </summary>
        public ICommand UndoCommand
        {
            get
            {
                // Runs Undo.
                _Command = new RelayCommand(
                    param => Undo()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(Redo)
        /// </summary>
        public ICommand RedoCommand
        {
            get
            {
                // Runs Redo.
                _Command = new RelayCommand(
                    param => Redo()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(トリミング)
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                // Runs Browse.
                _Command = new RelayCommand(
                    param => Browse()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(サムネイル表示)
        /// </summary>
        public ICommand ThumbnailViewCommand
        {
            get
            {
                // Runs ThumbnailView.
                _Command = new RelayCommand(
                    param => ThumbnailView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(フルページ表示)
        /// </summary>
        public ICommand FullPageViewCommand
        {
            get
            {
                // Runs FullPageView.
                _Command = new RelayCommand(
                    param => FullPageView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(2画面表示)
        /// </summary>
        public ICommand TwoPageViewCommand
        {
            get
            {
                // Runs TwoPageView.
                _Command = new RelayCommand(
                    param => TwoPageView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(サイズ縮小)
        /// </summary>
        public ICommand SliderMinusCommand
        {
            get
            {
                // Runs SliderMinus to step the size down.
                _Command = new RelayCommand(
                    param => SliderMinus()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(サイズ拡大)
        /// </summary>
        public ICommand SliderPlusCommand
        {
            get
            {
                // Runs SliderPlus to step the size up.
                _Command = new RelayCommand(
                    param => SliderPlus()
                   );
                return _Command;
            }
        }
        /// <summary>
        /// 画面操作コマンドプロパティです。(フィット)
        /// </summary>
        public ICommand FitToScaleCommand
        {
            get
            {
                // Runs FitToScale.
                _Command = new RelayCommand(
                    param => FitToScale()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(幅サイズ)
        /// </summary>
        public ICommand FitToWidthCommand
        {
            get
            {
                // Runs FitToWidth.
                _Command = new RelayCommand(
                    param => FitToWidth()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(ページサイズ)
        /// </summary>
        public ICommand FitToWholeCommand
        {
            get
            {
                // Runs FitToWhole.
                _Command = new RelayCommand(
                    param => FitToWhole()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(100%)
        /// </summary>
        public ICommand MagnifierCommand
        {
            get
            {
                // Runs Magnifier.
                _Command = new RelayCommand(
                    param => Magnifier()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(拡大縮小)
        /// </summary>
        public ICommand ZoomOnRectangleCommand
        {
            get
            {
                // Runs ZoomOnRectangle.
                _Command = new RelayCommand(
                    param => ZoomOnRectangle()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(切出し)
        /// </summary>
        public ICommand FilterOffCommand
        {
            get
            {
                // Runs FilterOff.
                _Command = new RelayCommand(
                    param => FilterOff()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(重送マーク)
        /// </summary>
        public ICommand MultifeedViewCommand
        {
            get
            {
                // Runs MultifeedView.
                _Command = new RelayCommand(
                    param => MultifeedView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(AIQC)
        /// </summary>
        public ICommand AIQCViewCommand
        {
            get
            {
                // Runs AIQCView.
                _Command = new RelayCommand(
                    param => AIQCView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(BlankPage)
        /// </summary>
        public ICommand BlankPageViewCommand
        {
            get
            {
                // Runs BlankPageView.
                _Command = new RelayCommand(
                    param => BlankPageView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(ユーザーマーク)
        /// </summary>
        public ICommand MarkViewCommand
        {
            get
            {
                // Runs MarkView.
                _Command = new RelayCommand(
                    param => MarkView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(未登録イメージ)
        /// </summary>
        public ICommand UnIndexedViewCommand
        {
            get
            {
                // Runs UnIndexedView.
                _Command = new RelayCommand(
                    param => UnIndexedView()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(Sharp1)
        /// </summary>
        public ICommand DisplaySharp1Command
        {
            get
            {
                // The three Sharp commands share DisplaySharp and pass 1, 2 or 3 to select the
                // area.
                _Command = new RelayCommand(
                    param => DisplaySharp(1)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(Sharp2)
        /// </summary>
        public ICommand DisplaySharp2Command
        {
            get
            {
                // Passes 2 to select the second Sharp area.
                _Command = new RelayCommand(
                    param => DisplaySharp(2)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(Sharp3)
        /// </summary>
        public ICommand DisplaySharp3Command
        {
            get
            {
                // Passes 3 to select the third Sharp area.
                _Command = new RelayCommand(
                    param => DisplaySharp(3)
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(ブック挿入)
        /// </summary>
        public ICommand InsertFileCommand
        {
            get
            {
                // Runs InsertFile.
                _Command = new RelayCommand(
                    param => InsertFile()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// 画面操作コマンドプロパティです。(印刷)
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                // Runs Print.
                _Command = new RelayCommand(
                    param => Print()
                   );
                return _Command;
            }
        }

        /// <summary>
        /// Commandプロパティ
        /// </summary>
        /// <returns></returns>
        public ICommand CompleteBatchCommand
        {
            get
            {
                // Unlike every other command getter, this one returns the new RelayCommand without
                // storing it in _Command, so reading it leaves that field unchanged.
                return new RelayCommand(
                    param => CompleteBatch()
                );
            }
        }

        #endregion
    }
}
