/*
 * Holds the bindable toolbar, menu and status state of the scan thumbnail view model, along with
 * the commands its buttons and menu items invoke. Most properties store a value in a private field
 * and then call OnPropertyChanged with their own name as a literal string. A few are computed on
 * every read from GlobalVariablesModel: the language style, the current multi-stream number, and
 * the scan-from-view mode with its document or suspended-job settings. These have no setter, so
 * nothing in their getters announces a change. Each command property wraps one method of the
 * class, such as AddScan, Rotate, Mark or DisplaySharp, in a RelayCommand. The only state written
 * outside the instance is GlobalVariablesModel.m_bIsSeparatorEditShow, which IsSeparatorWinVisible
 * keeps equal to its own field.
 */
using System.Windows;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// スキャンサムネイルヘッダのビューモデルクラスです。
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// ペースト有効無効属性を取得または設定します。
        /// </summary>
        public bool IsPasteEnabled {
            // IsPasteEnabled is a plain bool, so unlike the nullable flags that follow it can
            // never hold null; the getter returns the field exactly as last set.
            get { return _isPasteEnabled; }
            set
            {
                // The field is assigned before OnPropertyChanged is called, so anything that reads
                // the property while handling the notification already sees the new value.
                _isPasteEnabled = value;
                // There is no equality check, so assigning the value it already holds still calls
                // OnPropertyChanged; the literal name must be renamed together with the property.
                OnPropertyChanged("IsPasteEnabled");
            }
        }

        /// <summary>
        /// ドキュメント分割有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsSplitDocEnabled
        {
            // IsSplitDocEnabled is bool?, so true, false and null can all be stored, and the
            // getter passes null through unchanged.
            get { return _isSplitDocEnabled; }
            set
            {
                // No rule ties this flag to IsMergeDocEnabled; each is set independently by its
                // callers.
                _isSplitDocEnabled = value;
                OnPropertyChanged("IsSplitDocEnabled");
            }
        }

        /// <summary>
        /// ドキュメント統合有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsMergeDocEnabled
        {
            get { return _isMergeDocEnabled; }
            set
            {
                _isMergeDocEnabled = value;
                OnPropertyChanged("IsMergeDocEnabled");
            }
        }

        /// <summary>
        /// マーク有効無効属性を取得します。
        /// </summary>
        public bool? IsMarkEnabled
        {
            // True only when at least one page is selected, the current multi-stream number is
            // exactly 1, and CheckSelectedPageMarkState returns false. Because && short-circuits,
            // the check method is not called when nothing is selected or the stream number is not
            // 1. Example: 3 selected pages, stream 1, check false gives true; the same selection
            // on stream 2 gives false. The type is bool?, but the result is never null.
            get { return SelectedPageCount > 0 && GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1 && CheckSelectedPageMarkState() == false; }
        }

        /// <summary>
        /// マーク解除有効無効属性を取得します。
        /// </summary>
        public bool? IsUnmarkEnabled
        {
            // Same shape as IsMarkEnabled with CheckSelectedPageUnmarkState as the last test; for
            // example, 0 selected pages gives false without calling the check. Neither getter has
            // a setter or calls OnPropertyChanged, so a change in any input is seen only when the
            // getter is read again.
            get { return SelectedPageCount > 0 && GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1 && CheckSelectedPageUnmarkState() == false; }
        }

        /// <summary>
        /// アンドゥ有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsUndoEnabled
        {
            get { return _isUndoEnabled; }
            set
            {
                // The undo and redo flags are stored separately; setting one never changes or
                // notifies the other.
                _isUndoEnabled = value;
                OnPropertyChanged("IsUndoEnabled");
            }
        }

        /// <summary>
        /// リドゥ有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsRedoEnabled
        {
            get { return _isRedoEnabled; }
            set
            {
                _isRedoEnabled = value;
                OnPropertyChanged("IsRedoEnabled");
            }
        }

        /// <summary>
        /// 参照画面表示有効無効属性（シートダイアログはこの項目を無視）を取得または設定します。
        /// </summary>
        public bool? IsBrowseEnabled
        {
            get { return _isBrowseEnabled; }
            set
            {
                // The getter returns whatever was last stored; no condition on the dialog kind is
                // applied in this property.
                _isBrowseEnabled = value;
                OnPropertyChanged("IsBrowseEnabled");
            }
        }

        /// <summary>
        /// サムネイル画面表示（ビュー）属性を取得または設定します。
        /// </summary>
        public bool? IsThumbnailViewEnabled
        {
            get { return _isThumbnailViewEnabled; }
            set
            {
                // The view-mode flags for thumbnail, full-page and two-page display are
                // independent fields; nothing here keeps exactly one of them set.
                _isThumbnailViewEnabled = value;
                OnPropertyChanged("IsThumbnailViewEnabled");
            }
        }

        /// <summary>
        /// 全頁表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsFullPageViewEnabled
        {
            get { return _isFullPageViewEnabled; }
            set
            {
                // No check against the other view flags is made, so several can be true or null at
                // once if callers set them that way.
                _isFullPageViewEnabled = value;
                OnPropertyChanged("IsFullPageViewEnabled");
            }
        }

        /// <summary>
        /// ２頁表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsTwoPageViewEnabled
        {
            get { return _isTwoPageViewEnabled; }
            set
            {
                _isTwoPageViewEnabled = value;
                OnPropertyChanged("IsTwoPageViewEnabled");
            }
        }

        /// <summary>
        /// 倍率設定表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsFitToScaleEnabled
        {
            get { return _isFitToScaleEnabled; }
            set
            {
                // The three fit flags (scale, width, whole) each store and notify on their own;
                // none of these setters clears the others.
                _isFitToScaleEnabled = value;
                OnPropertyChanged("IsFitToScaleEnabled");
            }
        }

        /// <summary>
        /// 枠に合わせる有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsFitToWidthEnabled
        {
            get { return _isFitToWidthEnabled; }
            set
            {
                _isFitToWidthEnabled = value;
                OnPropertyChanged("IsFitToWidthEnabled");
            }
        }

        /// <summary>
        /// 全体表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsFitToWholeEnabled {
            get { return _isFitToWholeEnabled; }
            set {
                // Same store-then-notify order as the other flags, written in compact brace style.
                _isFitToWholeEnabled = value;
                OnPropertyChanged("IsFitToWholeEnabled");
            }
        }

        /// <summary>
        /// 拡大鏡有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsMagnifierEnabled
        {
            get { return _isMagnifierEnabled; }
            set
            {
                // Magnifier and zoom-on-rectangle are separate flags, and setting one leaves the
                // other as it was.
                _isMagnifierEnabled = value;
                OnPropertyChanged("IsMagnifierEnabled");
            }
        }

        /// <summary>
        /// 矩形拡大有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsZoomOnRectangleEnabled
        {
            get { return _isZoomOnRectangleEnabled; }
            set
            {
                _isZoomOnRectangleEnabled = value;
                OnPropertyChanged("IsZoomOnRectangleEnabled");
            }
        }

        /// <summary>
        /// 標準状態に戻す有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsFilterOffEnabled
        {
            get { return _isFilterOffEnabled; }
            set
            {
                // FilterOff has only this enable flag; no matching checked state is kept in this
                // class.
                _isFilterOffEnabled = value;
                OnPropertyChanged("IsFilterOffEnabled");
            }
        }

        /// <summary>
        /// マルチフィード有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsMultifeedViewEnabled
        {
            get { return _isMultifeedViewEnabled; }
            set
            {
                // The detection view flags (multifeed, AIQC, blank page, mark, unindexed) each
                // keep their own field and notify under their own property name only.
                _isMultifeedViewEnabled = value;
                OnPropertyChanged("IsMultifeedViewEnabled");
            }
        }

        /// <summary>
        /// AIQC有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsAIQCViewEnabled
        {
            get { return _isAIQCViewEnabled; }
            set
            {
                _isAIQCViewEnabled = value;
                OnPropertyChanged("IsAIQCViewEnabled");
            }
        }

        /// <summary>
        /// 白紙検出有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsBlankPageViewEnabled
        {
            get { return _isBlankPageViewEnabled; }
            set
            {
                // Null is stored as given; code reading the flag must treat null as distinct from
                // false.
                _isBlankPageViewEnabled = value;
                OnPropertyChanged("IsBlankPageViewEnabled");
            }
        }

        /// <summary>
        /// マーク検出有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsMarkViewEnabled
        {
            get { return _isMarkViewEnabled; }
            set
            {
                _isMarkViewEnabled = value;
                OnPropertyChanged("IsMarkViewEnabled");
            }
        }

        /// <summary>
        /// 未編集ページ表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsUnIndexedViewEnabled
        {
            get { return _isUnIndexedViewEnabled; }
            set
            {
                // Like the other detection flags, there is no coupling to IsMarkEnabled or any
                // selection count.
                _isUnIndexedViewEnabled = value;
                OnPropertyChanged("IsUnIndexedViewEnabled");
            }
        }

        /// <summary>
        /// シャープ1表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsDisplaySharp1Enabled
        {
            get { return buttonEnabledSharp1; }
            set
            {
                // The sharp flags use fields named buttonEnabledSharp1 to buttonEnabledSharp3
                // rather than the _is prefix, but notify under their public property names, so a
                // binding to IsDisplaySharp1Enabled is refreshed while the other two are not.
                buttonEnabledSharp1 = value;
                OnPropertyChanged("IsDisplaySharp1Enabled");
            }
        }

        /// <summary>
        /// シャープ2表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsDisplaySharp2Enabled
        {
            get { return buttonEnabledSharp2; }
            set
            {
                buttonEnabledSharp2 = value;
                OnPropertyChanged("IsDisplaySharp2Enabled");
            }
        }

        /// <summary>
        /// シャープ3表示有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsDisplaySharp3Enabled
        {
            get { return buttonEnabledSharp3; }
            set
            {
                buttonEnabledSharp3 = value;
                OnPropertyChanged("IsDisplaySharp3Enabled");
            }
        }

        /// <summary>
        /// ファイル挿入有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsInsertFileEnabled
        {
            get { return _isInsertFileEnabled; }
            set
            {
                // The setter does not look at PageNum, so insertion can be enabled regardless of
                // the page number held there.
                _isInsertFileEnabled = value;
                OnPropertyChanged("IsInsertFileEnabled");
            }
        }

        /// <summary>
        /// 印刷有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsPrintEnabled
        {
            get { return _isprintEnabled; }
            set
            {
                // The backing field is _isprintEnabled, with a lower-case p; it is the only field
                // this property reads or writes.
                _isprintEnabled = value;
                OnPropertyChanged("IsPrintEnabled");
            }
        }

        /// <summary>
        /// バッチを完了する有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsCompleteBatchEnabled
        {
            get { return _isCompleteBatchEnabled; }
            set
            {
                // Setting this flag does not change the button margin, which is computed
                // separately in BtnCompleteBatchMargin.
                _isCompleteBatchEnabled = value;
                OnPropertyChanged("IsCompleteBatchEnabled");
            }
        }

        /// <summary>
        /// スキャン画面ボタンマージン
        /// </summary>
        public Thickness BtnCompleteBatchMargin
        {
            get
            {
                // Thickness takes left, top, right, bottom. Italian style gives 5 units on the
                // left and right and none above or below; every other style gives zero on all
                // sides.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bItalianStyle)
                {
                    return new Thickness(5, 0, 5, 0);
                }
                else
                {
                    // The margin is computed on each read and never notified, so a change of
                    // language style takes effect only when a binding reads the property again.
                    return new Thickness(0, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// バッチを中止する有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsSuspendBatchOpenEnabled
        {
            get { return _isSuspendBatchOpenEnabled; }
            set
            {
                // The suspend and cancel enable flags are stored independently of
                // IsCompleteBatchEnabled.
                _isSuspendBatchOpenEnabled = value;
                OnPropertyChanged("IsSuspendBatchOpenEnabled");
            }
        }

        /// <summary>
        /// スキャンを中止し前の画面に戻る有効無効属性を取得または設定します。
        /// </summary>
        public bool? IsCancelBatchEnabled
        {
            get { return _isCancelBatchEnabled; }
            set
            {
                _isCancelBatchEnabled = value;
                OnPropertyChanged("IsCancelBatchEnabled");
            }
        }

        /// <summary>
        /// 切り出された画像数表示属性を取得または設定します。
        /// </summary>
        public string SeparatorContent
        {
            get { return strSeparatorContent; }
            set
            {
                // Any string, including null or empty, is stored and shown as given; no count
                // formatting happens here.
                strSeparatorContent = value;
                OnPropertyChanged("SeparatorContent");
            }
        }

        /// <summary>
        /// 「バッチ閲覧続行」ボタンの名称を取得または設定します。
        /// </summary>
        public string CompleteBatchName
        {
            get { return _completeBatchName; }
            set
            {
                // The caption is whatever string the caller supplies; this property holds no
                // default text.
                _completeBatchName = value;
                OnPropertyChanged("CompleteBatchName");
            }
        }

        /// <summary>
        /// 中止ボタンの名称を取得または設定します。
        /// </summary>
        public string CancelBatchName
        {
            get { return _cancelBatchName; }
            set
            {
                _cancelBatchName = value;
                OnPropertyChanged("CancelBatchName");
            }
        }

        /// <summary>
        /// 区切りバー表示属性を取得または設定します。
        /// </summary>
        public string SeparatorTitle
        {
            get { return strEditSeparatorTitle; }
            set
            {
                // SeparatorTitle is backed by strEditSeparatorTitle, a different field from
                // SeparatorContent's strSeparatorContent, so the title and the content text change
                // independently.
                strEditSeparatorTitle = value;
                OnPropertyChanged("SeparatorTitle");
            }
        }

        /// <summary>
        /// 区切りバー表示属性を取得または設定します。
        /// </summary>
        public bool IsSeparatorWinVisible
        {
            get { return isSeparatorWinVisible; }
            set
            {
                isSeparatorWinVisible = value;
               // The global flag is copied from the field just after it is assigned, so
               // GlobalVariablesModel.m_bIsSeparatorEditShow matches this property after every
               // set. Code that writes the global flag directly bypasses both this field and the
               // notification below.
               GlobalVariablesModel.m_bIsSeparatorEditShow = this.isSeparatorWinVisible;
                OnPropertyChanged("IsSeparatorWinVisible");
            }
        }

        /// <summary>
        /// 切り出された画像枚数属性を取得または設定します。
        /// </summary>
        public double MultiImageNumber
        {
            get { return multiImageNum; }
            set
            {
                // Stored as a double with no rounding or range check, so fractional, zero or
                // negative values are kept exactly as given.
                multiImageNum = value;
                OnPropertyChanged("MultiImageNumber");
            }
        }

        /// <summary>
        /// ファイル挿入(最初のページ番号)属性を取得または設定します。
        /// </summary>
        public int PageNum
        {
            get { return pageNum; }
            set
            {
                // Any int is accepted, including zero and negative numbers; no bounds are enforced
                // in this setter.
                pageNum = value;
                OnPropertyChanged("PageNum");
            }
        }

        /// <summary>
        /// シートの切り出し位置属性を取得または設定します。
        /// </summary>
        public int SeparateNum
        {
            get { return separateNum; }
            set
            {
                // SeparateNum is likewise stored unchecked, with no relation enforced to PageNum
                // or MultiImageNumber.
                separateNum = value;
                OnPropertyChanged("SeparateNum");
            }
        }

        /// <summary>
        /// スライダーの位置を取得または設定します。
        /// </summary>
        public double SliderValue
        {
            get { return _sliderValue; }
            set
            {
                // The setter applies no minimum or maximum, so SliderValue holds whatever double
                // it is given.
                _sliderValue = value;
                OnPropertyChanged("SliderValue");
            }
        }

        /// <summary>
        /// 一括スキャン中止時の挿入前後属性を取得または設定します。
        /// </summary>
        public bool Separate
        {
            get { return separate; }
            set
            {
                // A plain bool that cannot be null, unlike the enable flags above.
                separate = value;
                OnPropertyChanged("Separate");
            }
        }

        /// <summary>
        /// テキストボックスとボタンの有効無効属性を取得または設定します。
        /// </summary>
        public bool? ButtonEnabled
        {
            get { return _buttonEnabled; }
            set
            {
                // ButtonEnabled is a single bool? shared by the text box and button bindings, so
                // one assignment changes both.
                _buttonEnabled = value;
                OnPropertyChanged("ButtonEnabled");
            }
        }

        /// <summary>
        /// MinusButtonEnabledを取得または設定します。
        /// </summary>
        public bool? IsMinusEnabled
        {
            get { return _isMinusEnabled; }
            set
            {
                // The minus and plus flags are independent; setting one never recomputes the other
                // from SliderValue.
                _isMinusEnabled = value;
                OnPropertyChanged("IsMinusEnabled");
            }
        }

        /// <summary>
        /// PlusButtonEnabledを取得または設定します。
        /// </summary>
        public bool? IsPlusEnabled
        {
            get { return _isPlusEnabled; }
            set
            {
                _isPlusEnabled = value;
                OnPropertyChanged("IsPlusEnabled");
            }
        }

        /// <summary>
        /// UndoMenuItemを取得または設定します。
        /// </summary>
        public string UndoMenuItem
        {
            get { return _undoMenuItem; }
            set
            {
                // The undo and redo menu captions and their shortcut texts are four separate
                // strings, each notifying under its own name.
                _undoMenuItem = value;
                OnPropertyChanged("UndoMenuItem");
            }
        }

        /// <summary>
        /// UndoMenuItemShortcutを取得または設定します。
        /// </summary>
        public string UndoMenuItemShortcut
        {
            get { return _undoMenuItemShortcut; }
            set
            {
                _undoMenuItemShortcut = value;
                OnPropertyChanged("UndoMenuItemShortcut");
            }
        }

        /// <summary>
        /// RedoMenuItemを取得または設定します。
        /// </summary>
        public string RedoMenuItem
        {
            get { return _redoMenuItem; }
            set
            {
                _redoMenuItem = value;
                OnPropertyChanged("RedoMenuItem");
            }
        }

        /// <summary>
        /// RedoMenuItemShortcutを取得または設定します。
        /// </summary>
        public string RedoMenuItemShortcut
        {
            get { return _redoMenuItemShortcut; }
            set
            {
                _redoMenuItemShortcut = value;
                OnPropertyChanged("RedoMenuItemShortcut");
            }
        }

        /// <summary>
        /// LiteralSmallermenuItemを取得または設定します。
        /// </summary>
        public string LiteralSmallermenuItem
        {
            get { return _literalSmallermenuItem; }
            set
            {
                // The smaller and larger literal captions follow the same pattern: plain strings
                // with no localisation or validation in the setter.
                _literalSmallermenuItem = value;
                OnPropertyChanged("LiteralSmallermenuItem");
            }
        }

        /// <summary>
        /// LiteralSmallermenuItemShortcutを取得または設定します。
        /// </summary>
        public string LiteralSmallermenuItemShortcut
        {
            get { return _literalSmallermenuItemShortcut; }
            set
            {
                _literalSmallermenuItemShortcut = value;
                OnPropertyChanged("LiteralSmallermenuItemShortcut");
            }
        }

        /// <summary>
        /// LiteralLargermenuItemを取得または設定します。
        /// </summary>
        public string LiteralLargermenuItem
        {
            get { return _literalLargermenuItem; }
            set
            {
                _literalLargermenuItem = value;
                OnPropertyChanged("LiteralLargermenuItem");
            }
        }

        /// <summary>
        /// LiteralLargermenuItemShortcutを取得または設定します。
        /// </summary>
        public string LiteralLargermenuItemShortcut
        {
            get { return _literalLargermenuItemShortcut; }
            set
            {
                _literalLargermenuItemShortcut = value;
                OnPropertyChanged("LiteralLargermenuItemShortcut");
            }
        }

        /// <summary>
        /// ToolTipDeleteShortcutを取得または設定します。
        /// </summary>
        public string ToolTipDeleteShortcut
        {
            get { return _toolTipDeleteShortcut; }
            set
            {
                // The tooltip shortcut strings for delete, cut, copy, paste, undo and redo are
                // stored as text only; assigning them does not bind any key.
                _toolTipDeleteShortcut = value;
                OnPropertyChanged("ToolTipDeleteShortcut");
            }
        }

        /// <summary>
        /// ToolTipCutShortcutを取得または設定します。
        /// </summary>
        public string ToolTipCutShortcut
        {
            get { return _toolTipCutShortcut; }
            set
            {
                _toolTipCutShortcut = value;
                OnPropertyChanged("ToolTipCutShortcut");
            }
        }

        /// <summary>
        /// ToolTipCopyShortcutを取得または設定します。
        /// </summary>
        public string ToolTipCopyShortcut
        {
            get { return _toolTipCopyShortcut; }
            set
            {
                _toolTipCopyShortcut = value;
                OnPropertyChanged("ToolTipCopyShortcut");
            }
        }

        /// <summary>
        /// ToolTipPasteShortcutを取得または設定します。
        /// </summary>
        public string ToolTipPasteShortcut
        {
            get { return _toolTipPasteShortcut; }
            set
            {
                _toolTipPasteShortcut = value;
                OnPropertyChanged("ToolTipPasteShortcut");
            }
        }

        /// <summary>
        /// ToolTipUndoShortcutを取得または設定します。
        /// </summary>
        public string ToolTipUndoShortcut
        {
            get { return _toolTipUndoShortcut; }
            set
            {
                _toolTipUndoShortcut = value;
                OnPropertyChanged("ToolTipUndoShortcut");
            }
        }

        /// <summary>
        /// ToolTipRedoShortcutを取得または設定します。
        /// </summary>
        public string ToolTipRedoShortcut
        {
            get { return _toolTipRedoShortcut; }
            set
            {
                _toolTipRedoShortcut = value;
                OnPropertyChanged("ToolTipRedoShortcut");
            }
        }

        /// <summary>
        /// ボタン文字列折り返し
        /// </summary>
        public TextWrapping ButtonLiteralWrap
        {
            get
            {
                // Russian style uses TextWrapping.Wrap, which in WPF breaks a line even inside a
                // word that does not fit. Every other style uses WrapWithOverflow, which breaks
                // only between words and lets an over-long word run past the edge.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bRussianStyle)
                {
                    return TextWrapping.Wrap;
                }
                else
                {
                    return TextWrapping.WrapWithOverflow;
                }
            }
        }

        /// <summary>
        /// シャープ１ボタン文字列
        /// </summary>
        public string DisplaySharp1
        {
            get
            {
                // When opened from the batch manager the release settings come from the suspended job; in
                // every other mode they come from the current document type. The choice must match
                // the one made for the switch mode on the next line, or the two inputs would
                // describe different jobs.
                ReleaseSettingsInfo releaseSettInfo  = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                // The same mode test as the line above is repeated, so the switch mode is taken
                // from the same bean as the release settings.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                // CommonFunc.GetSwitchByCodeSheetMode combines the release settings with the
                // stored switch mode, and only its result is compared below; the stored mode alone
                // never decides the caption.
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = Proc.Interface.Utilities.CommonFunc.GetSwitchByCodeSheetMode(releaseSettInfo, switchByCodeSheetMode);
                // Only AUTOCOLOR_DETECT_STYLE selects the code-sheet caption; every other mode
                // value falls through to the sharp 1 caption. The getter is recomputed on each
                // read and raises no notification.
                if (codeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    return TELDANEX.AlnoRix.Capture.Properties.Strings.TextCodeSheet;
                }
                else
                {
                    return TELDANEX.AlnoRix.Capture.Properties.Strings.TextSharp1;
                }
            }
        }

        /// <summary>
        /// シャープ１マウスオーバー文字列
        /// </summary>
        public string ToolTipDisplaySharp1
        {
            get
            {
                // Repeats DisplaySharp1's choice between the suspended job and the current
                // document type. The two getters must keep the same choice so that the caption and
                // its tooltip describe the same job.
                ReleaseSettingsInfo releaseSettInfo  = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_ReleaseSettingsInfo : GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = (GlobalVariablesModel.m_ScanFromViewMode == Util.Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER) ? GlobalVariablesModel.suspendJobBean.m_SwitchByCodeSheetMode : GlobalVariablesModel.documentTypeBean.m_SwitchByCodeSheetMode;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE codeSheetMode = Proc.Interface.Utilities.CommonFunc.GetSwitchByCodeSheetMode(releaseSettInfo, switchByCodeSheetMode);
                // In code-sheet mode the tooltip is the same TextCodeSheet string as the caption;
                // otherwise it uses ToolTipDisplaySharp1 rather than TextSharp1, so caption and
                // tooltip differ.
                if (codeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                {
                    return TELDANEX.AlnoRix.Capture.Properties.Strings.TextCodeSheet;
                }
                else
                {
                    return TELDANEX.AlnoRix.Capture.Properties.Strings.ToolTipDisplaySharp1;
                }
            }
        }

        /// <summary>
        /// Width of the menu item text column: 120 in German style and 100 otherwise, recomputed on
        /// every read.
        /// </summary>
        public double MenuItemTextWidth
        {
            get {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle) {
                    return 120;
                } else {
                    return 100;
                }
            }
        }

        /// <summary>
        /// 130 in German style and 150 otherwise. Together with MenuItemTextWidth the two columns
        /// total 250 in both cases (120 + 130, 100 + 150), so German style moves 20 units from the
        /// shortcut column to the text column without changing the total.
        /// </summary>
        public double MenuItemShortcutWidth
        {
            get {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle) {
                    return 130;
                } else {
                    return 150;
                }
            }
        }

        /// <summary>
        /// スキャン追加
        /// </summary>
        public System.Windows.Input.ICommand AddScanCommand
        {
            get
            {
                // Every read builds a new RelayCommand and stores it in the shared _Command field,
                // which the other command properties overwrite in the same way. Two reads of this
                // property therefore give different instances, and _Command refers only to
                // whichever command was read last.
                _Command = new RelayCommand(param => AddScan());
                return _Command;
            }
        }

        /// <summary>
        /// 補正付スキャン追加
        /// </summary>
        public System.Windows.Input.ICommand AssistedAddScanCommand
        {
            get
            {
                // The lambda ignores its parameter, as every command here does, and only an
                // execute delegate is passed to RelayCommand.
                _Command = new RelayCommand(param => AssistedAddScan());
                return _Command;

            }
        }

        /// <summary>
        /// スキャン差し替え
        /// </summary>
        public System.Windows.Input.ICommand ReplaceScanCommand
        {
            get
            {
                // Replace scan and assisted replace scan call separate methods rather than one
                // method with a flag.
                _Command = new RelayCommand(param => ReplaceScan());
                return _Command;
            }
        }

        /// <summary>
        /// 補正付スキャン差し替え
        /// </summary>
        public System.Windows.Input.ICommand AssistedReplaceScanCommand
        {
            get
            {
                _Command = new RelayCommand(param => AssistedReplaceScan());
                return _Command;
            }
        }

        /// <summary>
        /// 画像補正
        /// </summary>
        public System.Windows.Input.ICommand AfterScanCorrectionCommand
        {
            get
            {
                // AfterScanCorrection takes no argument; the pages it works on are not passed from
                // the command.
                _Command = new RelayCommand(param => AfterScanCorrection());
                return _Command;
            }
        }

        /// <summary>
        /// 右90度回転
        /// </summary>
        public System.Windows.Input.ICommand Rotate90Command
        {
            get
            {
                // The three rotation commands all call Rotate and differ only in the
                // ROTATE_DEGREES value; this one passes CW90.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW90));
                return _Command;
            }
        }

        /// <summary>
        /// 左90度回転
        /// </summary>
        public System.Windows.Input.ICommand RotateNegative90Command
        {
            get
            {
                // Passes CCW90, the opposite quarter turn to Rotate90Command.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CCW90));
                return _Command;
            }
        }

        /// <summary>
        /// 左右反転
        /// </summary>
        public System.Windows.Input.ICommand Rotate180Command
        {
            get
            {
                // Passes CW180, a half turn, to the same Rotate method the quarter-turn commands
                // use.
                _Command = new RelayCommand(param => Rotate(DocumentTypeBean.ROTATE_DEGREES.CW180));
                return _Command;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                // Delete, cut, copy and paste each call their own parameterless method; the
                // command parameter is never forwarded.
                _Command = new RelayCommand(param => Delete());
                return _Command;
            }
        }

        /// <summary>
        /// 切り取り
        /// </summary>
        public System.Windows.Input.ICommand CutCommand
        {
            get
            {
                _Command = new RelayCommand(param => Cut());
                return _Command;
            }
        }

        /// <summary>
        /// コピー
        /// </summary>
        public System.Windows.Input.ICommand CopyCommand
        {
            get
            {
                _Command = new RelayCommand(param => Copy());
                return _Command;
            }
        }

        /// <summary>
        /// 貼付け
        /// </summary>
        public System.Windows.Input.ICommand PasteCommand
        {
            get
            {
                _Command = new RelayCommand(param => Paste());
                return _Command;
            }
        }

        /// <summary>
        /// 分割
        /// </summary>
        public System.Windows.Input.ICommand SplitDocCommand {
            get {
                // Split and merge call SplitDoc and MergeDoc, while their enable state is held
                // separately in IsSplitDocEnabled and IsMergeDocEnabled.
                _Command = new RelayCommand(param => SplitDoc());
                return _Command;
            }
        }

        /// <summary>
        /// 統合
        /// </summary>
        public System.Windows.Input.ICommand MergeDocCommand {
            get {
                _Command = new RelayCommand(param => MergeDoc());
                return _Command;
            }
        }

        /// <summary>
        /// マーク
        /// </summary>
        public System.Windows.Input.ICommand MarkCommand
        {
            get
            {
                // Mark and unmark share one method: this command passes true and UnmarkCommand
                // passes false.
                _Command = new RelayCommand(param => Mark(true));
                return _Command;
            }
        }

        /// <summary>
        /// マーク解除
        /// </summary>
        public System.Windows.Input.ICommand UnmarkCommand
        {
            get
            {
                // Passes false to the same Mark method used by MarkCommand.
                _Command = new RelayCommand(param => Mark(false));
                return _Command;
            }
        }

        /// <summary>
        /// 元に戻す
        /// </summary>
        public System.Windows.Input.ICommand UndoCommand
        {
            get
            {
                // Undo and Redo are invoked without arguments; the menu texts and enable flags
                // above are not updated by these getters.
                _Command = new RelayCommand(param => Undo());
                return _Command;
            }
        }

        /// <summary>
        /// やり直し
        /// </summary>
        public System.Windows.Input.ICommand RedoCommand
        {
            get
            {
                _Command = new RelayCommand(param => Redo());
                return _Command;
            }
        }

        /// <summary>
        /// 参照ウィンドウの表示切替
        /// </summary>
        public System.Windows.Input.ICommand BrowseCommand
        {
            get
            {
                // Browse is invoked with no argument, so whether it shows or hides the window is
                // decided inside that method.
                _Command = new RelayCommand(param => Browse());
                return _Command;
            }
        }

        /// <summary>
        /// サムネイルに戻る
        /// </summary>
        public System.Windows.Input.ICommand ThumbnailViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => ThumbnailView());
                return _Command;
            }
        }

        /// <summary>
        /// 全頁表示
        /// </summary>
        public System.Windows.Input.ICommand FullPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => FullPageView());
                return _Command;
            }
        }

        /// <summary>
        /// ２頁表示
        /// </summary>
        public System.Windows.Input.ICommand TwoPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => TwoPageView());
                return _Command;
            }
        }

        /// <summary>
        /// 縮小
        /// </summary>
        public System.Windows.Input.ICommand SliderMinusCommand
        {
            get
            {
                // The command only calls SliderMinus; nothing in this getter changes SliderValue
                // or the minus and plus flags directly.
                _Command = new RelayCommand(param => SliderMinus());
                return _Command;
            }
        }

        /// <summary>
        /// 拡大
        /// </summary>
        public System.Windows.Input.ICommand SliderPlusCommand
        {
            get
            {
                // Mirrors SliderMinusCommand by calling SliderPlus.
                _Command = new RelayCommand(param => SliderPlus());
                return _Command;
            }
        }

        /// <summary>
        /// 倍率調整
        /// </summary>
        public System.Windows.Input.ICommand FitToScaleCommand
        {
            get
            {
                // The fit commands call FitToScale, FitToWidth and FitToWhole; none of these
                // getters sets the matching enable flags.
                _Command = new RelayCommand(param => FitToScale());
                return _Command;
            }
        }

        /// <summary>
        /// 幅調整
        /// </summary>
        public System.Windows.Input.ICommand FitToWidthCommand
        {
            get
            {
                _Command = new RelayCommand(param => FitToWidth());
                return _Command;
            }
        }

        /// <summary>
        /// 全体表示
        /// </summary>
        public System.Windows.Input.ICommand FitToWholeCommand
        {
            get
            {
                _Command = new RelayCommand(param => FitToWhole());
                return _Command;
            }
        }

        /// <summary>
        /// 拡大鏡
        /// </summary>
        public System.Windows.Input.ICommand MagnifierCommand
        {
            get
            {
                _Command = new RelayCommand(param => Magnifier());
                return _Command;
            }
        }

        /// <summary>
        /// 矩形拡大
        /// </summary>
        public System.Windows.Input.ICommand ZoomOnRectangleCommand
        {
            get
            {
                _Command = new RelayCommand(param => ZoomOnRectangle());
                return _Command;
            }
        }

        /// <summary>
        /// もとに戻す　その２
        /// </summary>
        public System.Windows.Input.ICommand FilterOffCommand
        {
            get
            {
                // FilterOffCommand calls FilterOff, a separate method from Undo even though both
                // are described as going back.
                _Command = new RelayCommand(param => FilterOff());
                return _Command;
            }
        }

        /// <summary>
        /// マルチフィード
        /// </summary>
        public System.Windows.Input.ICommand MultifeedViewCommand
        {
            get
            {
                // Each detection view command calls its own parameterless view method.
                _Command = new RelayCommand(param => MultifeedView());
                return _Command;
            }
        }

        /// <summary>
        /// AIQC
        /// </summary>
        public System.Windows.Input.ICommand AIQCViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => AIQCView());
                return _Command;
            }
        }

        /// <summary>
        /// 白紙
        /// </summary>
        public System.Windows.Input.ICommand BlankPageViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => BlankPageView());
                return _Command;
            }
        }

        /// <summary>
        /// マーク検出
        /// </summary>
        public System.Windows.Input.ICommand MarkViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => MarkView());
                return _Command;
            }
        }

        /// <summary>
        /// 未編集
        /// </summary>
        public System.Windows.Input.ICommand UnIndexedViewCommand
        {
            get
            {
                _Command = new RelayCommand(param => UnIndexedView());
                return _Command;
            }
        }

        /// <summary>
        /// シャープ１
        /// </summary>
        public System.Windows.Input.ICommand DisplaySharp1Command
        {
            get
            {
                // DisplaySharp takes the sharp number and a second argument. All three sharp
                // commands pass true as that second argument, so they differ only in the number,
                // here 1.
                _Command = new RelayCommand(param => DisplaySharp(1, true));
                return _Command;
            }
        }

        /// <summary>
        /// シャープ２
        /// </summary>
        public System.Windows.Input.ICommand DisplaySharp2Command
        {
            get
            {
                // Passes 2 with the same true argument.
                _Command = new RelayCommand(param => DisplaySharp(2, true));
                return _Command;
            }
        }

        /// <summary>
        /// シャープ３
        /// </summary>
        public System.Windows.Input.ICommand DisplaySharp3Command
        {
            get
            {
                // Passes 3 with the same true argument.
                _Command = new RelayCommand(param => DisplaySharp(3, true));
                return _Command;
            }
        }


        /// <summary>
        /// ファイル挿入
        /// </summary>
        public System.Windows.Input.ICommand InsertFileCommand
        {
            get
            {
                // InsertFile takes no argument; PageNum is not passed by the command.
                _Command = new RelayCommand(param => InsertFile());
                return _Command;
            }
        }

        /// <summary>
        /// 印刷
        /// </summary>
        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                _Command = new RelayCommand(param => Print());
                return _Command;
            }
        }

        /// <summary>
        /// 全ページを選択する
        /// </summary>
        public System.Windows.Input.ICommand SelectAllCommand
        {
            get
            {
                // Select all and clear all call separate methods rather than one method with a
                // flag.
                _Command = new RelayCommand(param => SelectAll());
                return _Command;
            }
        }

        /// <summary>
        /// 選択ページを解除する
        /// </summary>
        public System.Windows.Input.ICommand ClearAllCommand
        {
            get
            {
                _Command = new RelayCommand(param => ClearAll());
                return _Command;
            }
        }

        /// <summary>
        /// 区切りバー編集完了
        /// </summary>
        public System.Windows.Input.ICommand ConfirmEditSeparatorCommand
        {
            get
            {
                // Confirm and cancel of the separator edit call separate methods; neither getter
                // touches IsSeparatorWinVisible.
                _Command = new RelayCommand(param => ConfirmEditSeparator());
                return _Command;
            }
        }

        /// <summary>
        /// 区切りバー編集キャンセル
        /// </summary>
        public System.Windows.Input.ICommand CancelEditSeparatorCommand
        {
            get
            {
                _Command = new RelayCommand(param => CancelEditSeparator());
                return _Command;
            }
        }

        /// <summary>
        /// 区切りバー表示（追加）
        /// </summary>
        public System.Windows.Input.ICommand ShowAddSeparatorCommand
        {
            get
            {
                // Both separator commands open the same window through ShowEditSeparatorWindow;
                // this one passes SEPARATOR_EDIT_MODE.ADD.
                _Command = new RelayCommand(param => ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.ADD));
                return _Command;
            }
        }

        /// <summary>
        /// 区切りバー表示（挿入）
        /// </summary>
        public System.Windows.Input.ICommand ShowInsertSeparatorPageCommand
        {
            get
            {
                // Passes SEPARATOR_EDIT_MODE.INSERT_PAGE to the same method.
                _Command = new RelayCommand(param => ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.INSERT_PAGE));
                return _Command;
            }
        }

        /// <summary>
        /// バッチを完了する
        /// </summary>
        public ICommand CompleteBatchCommand
        {
            get
            {
                // Unlike the commands above, the last three return a new RelayCommand directly
                // without storing it in _Command, so reading them leaves _Command unchanged.
                return new RelayCommand(param => CompleteBatch());
            }
        }

        /// <summary>
        /// スキャンを中止し前の画面に戻る
        /// </summary>
        public ICommand CancelBatchCommand
        {
            get
            {
                // Like CompleteBatchCommand, a fresh command is returned on every read.
                return new RelayCommand(param => CancelBatch());
            }
        }

        /// <summary>
        /// 一括スキャンを中止する
        /// </summary>
        public ICommand SuspendBatchCommand
        {
            get
            {
                // SuspendBatch is called with no argument; the Separate flag is not passed by the
                // command.
                return new RelayCommand(param => SuspendBatch());
            }
        }
    }
}
