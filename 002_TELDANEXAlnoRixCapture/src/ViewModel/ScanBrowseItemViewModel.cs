/*
 * Holds the bindable state for one page tile in the scanned-image browse list, and routes that
 * tile's menu and input events to the shared browse view model. SetVM copies a ScanBrowseItemModel
 * into notifying properties once, but the image getters keep reading the stored model afterwards,
 * so SetVM has to run before bindings ask for documentImage. Every Is...Enabled flag and every
 * menu command is a live pass-through to the ScanBrowseViewModel returned by
 * WorkSpaceInstance.Instance.getBrowseView(), which is why UpdateMenuItem re-raises their names.
 * Mouse and touch selection is split between press and release handlers through _imageIsChecked,
 * lastTapTime and currentMousePoint.
 */
using System;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Reflection;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using System.Linq;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// 画像閲覧リスト表示の各要素一つ分のビューモデルです。
    /// </summary>
    public class ScanBrowseItemViewModel : ViewModelBase
    {
        #region プロパティ

        /// <summary>ビューの弱参照</summary>
        private WeakReference _viewHolder;

        /// <summary>対応するビュー</summary>
        public ScanBrowseItemView view
        {
            // Returns null both when no view was ever assigned and when the weakly held view has
            // already been collected, so every read has to be null-checked. Holding the view
            // through a WeakReference means this view model does not by itself keep the view
            // object alive.
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive)
                {
                    return null;
                }
                return _viewHolder.Target as ScanBrowseItemView;
            }
            set
            {
                // Assigning null drops the holder instead of wrapping null in a new WeakReference;
                // the getter's first check then reports null.
                if (value == null)
                {
                    _viewHolder = null;
                    return;
                }
                _viewHolder = new WeakReference(value);
            }
        }

        #region スワイプ機能変更

        /// <summary>前ページの境界線表示座標<summary>
        private bool adornerVisible = false;

        /// <summary>前ページの境界線表示座標<summary>
        public bool AdornerVisible
        {
            get
            {
                return adornerVisible;
            }
            set
            {
                // Notifies on every assignment, even when the value is unchanged;
                // AdornerVisibleAfter and both indicator flags below follow the same pattern and
                // are not written anywhere else in this class.
                adornerVisible = value;
                OnPropertyChanged("AdornerVisible");
            }
        }

        /// <summary>次ページの境界線表示座標<summary>
        private bool adornerVisibleAfter = false;

        /// <summary>次ページの境界線表示座標<summary>
        public bool AdornerVisibleAfter
        {
            get
            {
                return adornerVisibleAfter;
            }
            set
            {
                adornerVisibleAfter = value;
                OnPropertyChanged("AdornerVisibleAfter");
            }
        }

        #endregion

        #region 画像閲覧機能向上

        #region サムネイル機能向上
        /// <summary>サムネイルインディケータ前の表示座標<summary>
        private bool _indicatorIsChecked = false;

        /// <summary>サムネイルインディケータ前の表示座標<summary>
        public bool IndicatorIsChecked
        {
            get
            {
                return _indicatorIsChecked;
            }
            set
            {
                _indicatorIsChecked = value;
                OnPropertyChanged("IndicatorIsChecked");
            }
        }

        /// <summary>サムネイルインディケータ後の表示座標<summary>
        private bool _indicatorAfterIsChecked = false;

        /// <summary>サムネイルインディケータ後の表示座標<summary>
        public bool IndicatorAfterIsChecked
        {
            get
            {
                return _indicatorAfterIsChecked;
            }
            set
            {
                _indicatorAfterIsChecked = value;
                OnPropertyChanged("IndicatorAfterIsChecked");
            }
        }

        #endregion

        #endregion

        #region 削除

        /// <summary>削除名称</summary>
        private string _deletemenuItem = Properties.Strings.ButtonDelete;
        /// <summary>削除名称</summary>
        public string DeletemenuItem
        {
            get
            {
                return _deletemenuItem;
            }

            set
            {
                // Starts as the localized resource text and can be replaced at run time; the
                // matching shortcut property below starts empty and is filled only by the
                // constructor's scan of the shortcut settings.
                _deletemenuItem = value;

                OnPropertyChanged("DeletemenuItem");
            }
        }

        /// <summary>削除のショートカットキー</summary>
        private string _deletemenuItemShortcut = string.Empty;

        /// <summary>削除のショートカットキー</summary>
        public string DeletemenuItemShortcut
        {
            get
            {
                return _deletemenuItemShortcut;
            }

            set
            {
                // Stays string.Empty unless the constructor finds a "Delete" entry whose converted
                // key text differs from the localized "no key" string.
                _deletemenuItemShortcut = value;

                OnPropertyChanged("DeletemenuItemShortcut");
            }
        }
        #endregion

        #region Cut

        /// <summary>Cut名称</summary>
        private string _cutmenuItem = Properties.Strings.ButtonLiteralCut;

        /// <summary>Cut名称</summary>
        public string CutmenuItem
        {
            get
            {
                return _cutmenuItem;
            }

            set
            {
                // Cut, Copy and Paste use the same label-plus-shortcut pair as Delete; each label
                // comes from Properties.Strings when the instance is created.
                _cutmenuItem = value;

                OnPropertyChanged("CutmenuItem");
            }
        }

        /// <summary>Cutのショートカットキー</summary>
        private string _cutmenuItemShortcut = string.Empty;

        /// <summary>Cutのショートカットキー</summary>
        public string CutmenuItemShortcut
        {
            get
            {
                return _cutmenuItemShortcut;
            }

            set
            {
                // Filled only by the constructor for a "Cut" entry with a real key; otherwise the
                // menu shortcut text is empty.
                _cutmenuItemShortcut = value;

                OnPropertyChanged("CutmenuItemShortcut");
            }
        }
        #endregion

        #region Copy

        /// <summary>Copy名称</summary>
        private string _copymenuItem = Properties.Strings.ButtonLiteralCopy;

        /// <summary>Copy名称</summary>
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

        /// <summary>Copyのショートカットキー</summary>
        private string _copymenuItemShortcut = string.Empty;

        /// <summary>Copyのショートカットキー</summary>
        public string CopymenuItemShortcut
        {
            get
            {
                return _copymenuItemShortcut;
            }

            set
            {
                // Filled only by the constructor for a "Copy" entry with a real key; otherwise it
                // stays string.Empty.
                _copymenuItemShortcut = value;

                OnPropertyChanged("CopymenuItemShortcut");
            }
        }
        #endregion

        #region Paste

        /// <summary>Paste名称</summary>
        private string _pastemenuItem = Properties.Strings.ButtonLiteralPaste;

        /// <summary>Paste名称</summary>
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

        /// <summary>Pasteのショートカットキー</summary>
        private string _pastemenuItemShortcut = string.Empty;

        /// <summary>Pasteのショートカットキー</summary>
        public string PastemenuItemShortcut
        {
            get
            {
                return _pastemenuItemShortcut;
            }

            set
            {
                // Filled only by the constructor for a "Paste" entry with a real key; otherwise it
                // stays string.Empty.
                _pastemenuItemShortcut = value;

                OnPropertyChanged("PastemenuItemShortcut");
            }
        }
        #endregion

        #region ページの変手書き判定結果表示

        /// <summary>取得した変手書きの判定結果、画像縮小時に縮小方法</summary>
        private BitmapScalingMode scaleMode;
        /// <summary>取得した変手書きの判定結果、画像縮小時に縮小方法</summary>
        public BitmapScalingMode ScaleMode
        {
            get { return scaleMode; }
            set
            {
                // Copied once from the model in SetVM; the setter notifies so bindings pick up the
                // new BitmapScalingMode.
                scaleMode = value;
                OnPropertyChanged("ScaleMode");
            }
        }

        /// <summary>取得した変手書きの判定結果、ラウンジ部分の縮小方法</summary>
        private EdgeMode edgeMode;
        /// <summary>取得した変手書きの判定結果、ラウンジ部分の縮小方法</summary>
        public EdgeMode EdgeMode
        {
            get { return edgeMode; }
            set
            {
                // Copied once from the model in SetVM alongside ScaleMode, and notifies on every
                // assignment.
                edgeMode = value;
                OnPropertyChanged("EdgeMode");
            }
        }
        #endregion

        #region ページ情報の取得・保存機能向上
        /// <summary>画像の表示枠線色、表示条件：通常状態の場合</summary>
        private string borderColor1 = "#898989";
        /// <summary>画像の表示枠線色、表示条件：通常状態の場合</summary>
        public string BorderColor1
        {
            get { return borderColor1; }
            set
            {
                // Each border color is a hex string that notifies on every assignment. None of the
                // five color properties is assigned anywhere else in this class, so they keep
                // their initializer values unless a caller sets them.
                borderColor1 = value;
                OnPropertyChanged("BorderColor1");
            }
        }

        /// <summary>画像の表示枠線色、表示条件：AIQC存在する場合</summary>
        private string borderColor1Aiqc = "#D9E021";
        /// <summary>画像の表示枠線色、表示条件：AIQC存在する場合</summary>
        public string BorderColor1Aiqc
        {
            get { return borderColor1Aiqc; }
            set
            {
                borderColor1Aiqc = value; 
                OnPropertyChanged("BorderColor1Aiqc");
            }
        }
        
        /// <summary>画像の表示枠線色、表示条件：手動入力が存在する場合</summary>
        private string borderColor1UserMark = "#F7931E";
        /// <summary>画像の表示枠線色、表示条件：手動入力が存在する場合</summary>
        public string BorderColor1UserMark
        {
            get { return borderColor1UserMark; }
            set
            {
                borderColor1UserMark = value;
                OnPropertyChanged("BorderColor1UserMark");
            }

        }

        /// <summary>画像の表示枠線色、表示条件：マルチフィード存在する場合</summary>
        private string borderColor1Multifeed = "#c1272d";
        /// <summary>画像の表示枠線色、表示条件：マルチフィード存在する場合</summary>
        public string BorderColor1Multifeed
        {
            get { return borderColor1Multifeed; }
            set
            {
                borderColor1Multifeed = value;
                OnPropertyChanged("BorderColor1Multifeed");
            }

        }

        /// <summary>画像の表示枠線色、表示条件：BP存在する場合</summary>
        private string _borderColor1BlankPage = "#000000";
        /// <summary>画像の表示枠線色、表示条件：BP存在する場合</summary>
        public string BorderColor1BlankPage
        {
            get
            {
                return _borderColor1BlankPage;
            }
            set
            {
                _borderColor1BlankPage = value;
                OnPropertyChanged("BorderColor1BlankPage");
            }
        }

        /// <summary>変手書きの判定結果、多面取得画像か判定（true）標準の場合（false）</summary>
        public bool TwoSidesFlag { get; set; }

        /// <summary>変手書きの判定結果、AIQCが存在する場合=true、存在しない場合=false</summary>
        public bool PageMarkAIQC { get; set; }
        /// <summary>変手書きの判定結果、手動入力が存在する場合=true、存在しない場合=false</summary>
        public bool PageMarkUserMarked { get; set; }
        /// <summary>変手書きの判定結果、マルチフィードが存在する場合=true、存在しない場合=false</summary>
        public bool PageMarkMultifeed { get; set; }
        /// <summary>変手書きの判定結果、BPが存在する場合=true、存在しない場合=false</summary>
        public bool PageMarkBlankPage { get; set; }

        /// <summary>区切り紙種類情報を含む文字列。区切り紙ページのみ有効。</summary>
        public string SeparatorString { get; set; }
        #endregion

        #region 合成機能向上
        /// <summary>原稿の総ページ枚数</summary>
        private string _totalPage;
        /// <summary>原稿の総ページ枚数</summary>
        public string TotalPage
        {
            get
            {
                return _totalPage;
            }
            set
            {
                // Kept as text, copied from model.TotalpageNo in SetVM; unlike PageVal, it is
                // never parsed in this class.
                _totalPage = value;
                OnPropertyChanged("TotalPage");
            }
        }
        #endregion

        #region 画像閲覧機能向上
        /// <summary>チェックボックスVISIBLITY</summary>
        public bool? imageCheckBoxVisbility
        {
            get
            {
                return CheckBoxVisbility;
            }
            set
            {
                // Stores into the nullable CheckBoxVisbility field and notifies each time. The
                // isChecked setter and both mouse enter and leave handlers write it, so the most
                // recent of those writes decides its value.
                CheckBoxVisbility = value;
                OnPropertyChanged("imageCheckBoxVisbility");
            }
        }
        /// <summary>CheckBoxVisbility</summary>
        private bool? CheckBoxVisbility = false;

        #region サムネイル機能向上
        /// <summary>
        /// サムネイルの占用幅サイズ
        /// </summary>
        private double _browseThumbnailWidth = 150;
        /// <summary>
        /// サムネイルの占用幅サイズ
        /// </summary>
        public double BrowseThumbnailWidth
        {
            get
            {
                return _browseThumbnailWidth;
            }
            set
            {
                // The default of 150 applies only until SetVM or a 90 or 270 degree
                // operationRotate runs. Both of those assign BrowseItemHeight to this width, so a
                // model with item height 75 leaves the slot 75 wide.
                _browseThumbnailWidth = value;
                OnPropertyChanged("BrowseThumbnailWidth");
            }
        }

        /// <summary>
        /// サムネイルの占用行サイズ
        /// </summary>
        private double _browseLineHeight = 79;
        /// <summary>
        /// サムネイルの占用行サイズ
        /// </summary>
        public double BrowseLineHeight
        {
            get
            {
                return _browseLineHeight;
            }
            set
            {
                // Default 79, replaced by model.BrowseLineHeight in SetVM.
                _browseLineHeight = value;
                OnPropertyChanged("BrowseLineHeight");
            }
        }

        /// <summary>
        /// サムネイルの高度
        /// </summary>
        private double _browseItemHeight = 75;
        /// <summary>
        /// サムネイルの高度
        /// </summary>
        public double BrowseItemHeight
        {
            get
            {
                return _browseItemHeight;
            }
            set
            {
                // Default 75, replaced by model.BrowseItemHeight in SetVM; rotation also copies it
                // into BrowseThumbnailWidth.
                _browseItemHeight = value;
                OnPropertyChanged("BrowseItemHeight");
            }
        }

        #endregion

        #region ページ情報の取得・保存機能向上

        /// <summary>マーク表示。 4=手動入力、2=AIQC、1=マルチフィード、8=BP</summary>
        private int markState;
        /// <summary>マーク表示。 4=手動入力、2=AIQC、1=マルチフィード、8=BP</summary>
        public int MarkState
        {
            get
            {
                return markState;
            }

            set
            {
                markState = value;

                // 処理順は参考資料の「優先机」のとおり (AIQC → 手動 → マルチフィード → BP)
                PageMarkAIQC = false;
                // All four flags are cleared before the bit tests, so at most one of them ends up
                // true even when several bits are set.
                PageMarkUserMarked = false;
                PageMarkMultifeed = false;
                PageMarkBlankPage = false;
                // Bits are tested as 2, 4, 1, then 8, and the first set bit wins. MarkState 5
                // (4|1) sets only PageMarkUserMarked, 10 (8|2) sets only PageMarkAIQC, 9 (8|1)
                // sets only PageMarkMultifeed, and 0, or a value with none of these bits, leaves
                // all four false.
                if ((markState & 2) != 0)
                {
                    PageMarkAIQC = true;
                }
                else if ((markState & 4) != 0)
                {
                    PageMarkUserMarked = true;
                }
                else if ((markState & 1) != 0)
                {
                    PageMarkMultifeed = true;
                }
                else if ((markState & 8) != 0)
                {
                    PageMarkBlankPage = true;
                }

                // The PageMark flags are auto-properties with no notification of their own, so the
                // setter raises all four names here. Assigning a flag directly elsewhere would not
                // update its bindings.
                OnPropertyChanged("MarkState");
                OnPropertyChanged("PageMarkAIQC");
                OnPropertyChanged("PageMarkUserMarked");
                OnPropertyChanged("PageMarkMultifeed");
                OnPropertyChanged("PageMarkBlankPage");
            }
        }

        /// <summary>表示のページインデックス</summary>
        private int _index;
        /// <summary>表示のページインデックス</summary>
        public int iPageIndex
        {
            get
            {
                return _index;
            }
            set
            {
                // Raises no change notification, unlike most properties here; a binding sees a new
                // value only when it re-reads the property.
                _index = value;
            }
        }

        /// <summary>マルチ画像の番号</summary>
        private double multiImageNum;

        /// <summary>マルチ画像の番号</summary>
        public double MultiImageNumber
        {
            get
            {
                return multiImageNum;
            }
            set
            {
                // Holds model.multiStreamNum as a double and notifies on every assignment.
                multiImageNum = value;
                OnPropertyChanged("MultiImageNumber");
            }
        }

        /// <summary>カスタマイズ使用</summary>
        public double PanelWidth
        {
            get
            {
                return panelWidth;
            }

            set
            {
                // Not assigned anywhere in this class; it only stores and notifies whatever a
                // caller sets.
                panelWidth = value;
                OnPropertyChanged("PanelWidth");
            }
        }
        private double panelWidth;

        /// <summary>画像パス</summary>
        public string documentImagePath
        {
            get
            {
                return _documentImagePath;
            }

            set
            {
                // Also raises documentImage, because that getter reads myModel.documentImage. The
                // path itself is not handed to the model here; UpdateImagePath is the method that
                // forwards a path to the model.
                _documentImagePath = value;
                OnPropertyChanged("documentImagePath");
                OnPropertyChanged("documentImage");
            }
        }
        private string _documentImagePath;

        /// <summary>collectionされた画像</summary>
        public ImageSource documentImage
        {
            get
            {
                // Reads through to the model on every call and is not wrapped in a try, so a read
                // before SetVM has assigned myModel throws NullReferenceException.
                return myModel.documentImage;
            }
        }

        /// <summary>collectionされた画像</summary>
        public ImageSource documentThumbnailImage
        {
            get
            {
                // The as cast yields null when the model's image is some other ImageSource than a
                // BitmapImage. In that case the thumbnail binding gets null while documentImage
                // still returns the image.
                return myModel.documentImage as System.Windows.Media.Imaging.BitmapImage;
            }
        }

        /// <summary>画像のBitmapImage</summary>
        public System.Windows.Media.Imaging.BitmapImage bmiImage
        {
            set
            {
                // Not assigned anywhere in this class; it stores and notifies a bitmap that
                // callers set.
                _bmiImage = value;
                OnPropertyChanged("bmiImage");
            }
            get
            {
                return _bmiImage;
            }
        }
        private System.Windows.Media.Imaging.BitmapImage _bmiImage;

        /// <summary>箇所棒のインデックス</summary>
        public int batchSeparatorIndex
        {
            get
            {
                return _batchSeparatorIndex;
            }

            set
            {
                // Copied from model.batchSeparatorIndex in SetVM and notifies on every assignment.
                _batchSeparatorIndex = value;
                OnPropertyChanged("batchSeparatorIndex");
            }
        }
        private int _batchSeparatorIndex;

        /// <summary>ページステータス</summary>
        public Const.PAGE_STATE pageState
        {
            get
            {
                return _pageState;
            }

            set
            {
                // Copied from model.pageState in SetVM and notifies on every assignment.
                _pageState = value;
                OnPropertyChanged("pageState");
            }
        }
        /// <summary>ページステータス</summary>
        private Const.PAGE_STATE _pageState;

        /// <summary>画像名称</summary>
        public string documentImageName
        {
            get
            {
                return _imagename;
            }
            set
            {
                _imagename = value;
                OnPropertyChanged("documentImageName");
            }
        }
        ///<summary>画像名称</summary>
        private string _imagename;

        /// <summary>区間選択画像の名称</summary>
        public string batchSepDocumentName
        {
            get
            {
                return _batchSepDocumentName;
            }

            set
            {
                // Copied from model.batchSepDocumentName in SetVM and notifies on every
                // assignment.
                _batchSepDocumentName = value;
                OnPropertyChanged("batchSepDocumentName");
            }
        }
        private string _batchSepDocumentName;
        #endregion

        #region サブ機能選択

        /// <summary>チェックボックス選択状態</summary>
        public bool? isChecked
        {
            get
            {
                return _checked;
            }

            set
            {
                // The order is: store the value, notify, mirror it into imageCheckBoxVisbility,
                // then choose the border brush. Only true selects m_brushItemBackground; false and
                // null both fall through to m_brushItemNormal.
                _checked = value;
                OnPropertyChanged("isChecked");

                //imageCheckBox非表示設定
                imageCheckBoxVisbility = _checked;
                OnPropertyChanged("imageCheckBoxVisbility");

                // Because the brush follows the checked state, MouseLeave, which resets only items
                // whose isChecked is false, leaves selected tiles highlighted.
                if (_checked == true)
                {
                    BrowseItemResultBorder = GlobalVariablesModel.m_brushItemBackground;
                }
                else
                {
                    BrowseItemResultBorder = GlobalVariablesModel.m_brushItemNormal;
                }
            }

        }
        /// <summary>チェックボックス選択状態</summary>
        private bool? _checked = false;
        #endregion

        /// <summary>ボタンの使用可否状態</summary>
        public bool? IsEnabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                // Nullable and true by default; it stores and notifies without consulting the
                // browse view model, unlike the Is...Enabled flags below.
                _enabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        /// <summary>ボタンの使用可否状態</summary>
        private bool? _enabled = true;

        /// <summary>画像回転用変数</summary>
        public double Rotate
        {
            get
            {
                return _rotate;
            }

            set
            {
                // Also notifies ShadowRotate, because that value is computed from Rotate and has
                // no setter or field of its own. Rotate is never normalized here: the rotation
                // methods keep adding, so five 90 degree turns give 450, not 90.
                _rotate = value;
                OnPropertyChanged("Rotate");
                OnPropertyChanged("ShadowRotate");
            }
        }
        /// <summary>画像回転用変数</summary>
        private double _rotate;

        /// <summary>影用画像回転用変数</summary>
        public double ShadowRotate
        {
            get
            {
                // Shifts Rotate by minus 45 (minus 90 plus 45), then wraps once. Rotate 0 gives
                // minus 45 plus 360, which is 315. Rotate 90 gives 45. Rotate 450 gives 405 minus
                // 360, which is 45. Only a single wrap is applied, so the result lands in the
                // range 0 up to 360 only for Rotate from minus 315 up to, but not including, 765;
                // Rotate 900 gives 495.
                double dShadowRotate = Rotate - 90 + 45;

                if (dShadowRotate >= 360)
                {
                    dShadowRotate = dShadowRotate - 360;
                }
                else if (dShadowRotate < 0)
                {
                    dShadowRotate = dShadowRotate + 360;
                }

                return dShadowRotate;
            }
        }

        /// <summary>変更で使った画像高度</summary>
        public double ImageHeight
        {
            get
            {
                return height;
            }

            set
            {
                // Notifies only when the value actually changes, so reassigning the same height
                // raises nothing. Neither ImageHeight nor ImageWidth is assigned in this class.
                if (height != value)
                {
                    height = value;
                    OnPropertyChanged("ImageHeight");
                }
            }
        }

        /// <summary>変更で使った画像幅度</summary>
        public double ImageWidth
        {
            get
            {
                return width;
            }

            set
            {
                if (width != value)
                {
                    width = value;
                    OnPropertyChanged("ImageWidth");
                }
            }
        }

        /// <summary>解像度横</summary>
        public string ResolutionX { get; set; }

        /// <summary>解像度横</summary>
        public string ResolutionY { get; set; }

        /// <summary>画像幅度</summary>
        public string WidthVal
        {
            get
            {
                return widthVal;
            }

            set
            {
                // These are strings, not numbers. SetVM copies WidthVal and HeightVal from the
                // model, and operationRotate swaps them on 90 and 270 degree turns.
                widthVal = value;
                OnPropertyChanged("WidthVal");
            }
        }
        /// <summary>画像幅度</summary>
        private string widthVal;

        /// <summary>画像高度</summary>
        public string HeightVal
        {
            get
            {
                return heightVal;
            }

            set
            {
                heightVal = value;
                OnPropertyChanged("HeightVal");
            }
        }
        /// <summary>画像高度</summary>
        private string heightVal;

        /// <summary>画像色深</summary>
        public string DepthVal
        {
            get;
            set;
        }

        /// <summary>ページの表側/裏側</summary>
        public string PageSide
        {
            get;
            set;
        }
        /// <summary>ページ番号</summary>
        private string _pageVal;

        /// <summary>ページ番号</summary>
        public string PageVal
        {
            get
            {
                return _pageVal;
            }
            set
            {
                // Notifies only on a real change. The mouse move and leave handlers parse this
                // text with Int32.Parse and subtract one, so a null or non-numeric value makes
                // those handlers throw and log instead of updating the status message.
                if (_pageVal != value)
                {
                    _pageVal = value;
                    OnPropertyChanged("PageVal");
                }
            }
        }

        /// <summary>削除可能かどうかの判断</summary>
        public bool? IsDeleteEnabled
        {
            get
            {
                // Each read asks WorkSpaceInstance for the browse view model and returns its flag,
                // so nothing is cached here. Any exception, including the NullReferenceException
                // when getBrowseView returns null, is logged and turned into false. Every
                // Is...Enabled getter below follows this pattern and is re-read by bindings only
                // after UpdateMenuItem raises its name.
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsDeleteEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDeleteEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>90度回転可能かどうかの判断</summary>
        public bool? IsRotate90Enabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // Rotation, cut, copy, paste and mark flags read the browse view model's
                    // same-named flag in the same way, returning false on failure.
                    return viewm.IsRotate90Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsRotate90Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>負の90度回転可能かどうかの判断</summary>
        public bool? IsRotateNegative90Enabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsRotateNegative90Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsRotateNegative90Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>180度回転可能かどうかの判断</summary>
        public bool? IsRotate180Enabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsRotate180Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsRotate180Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>Cut可能かどうかの判断</summary>
        public bool? IsCutEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsCutEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsCutEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>Copy可能かどうかの判断</summary>
        public bool? IsCopyEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsCopyEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsCopyEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>Paste可能かどうかの判断</summary>
        public bool IsPasteEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // Unlike its siblings, this returns a plain bool. The flag still comes from
                    // the browse view model, and any failure still yields false.
                    return viewm.IsPasteEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsPasteEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>マーク可能かどうかの判断</summary>
        public bool? IsMarkEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsMarkEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsMarkEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }
        /// <summary>マーク解除可能かどうかの判断</summary>
        public bool? IsUnmarkEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsUnmarkEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsUnmarkEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>原稿追加可能かどうかの判断</summary>
        public bool? IsAddScanEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // The scan-related flags (add, assisted add, replace, assisted replace) are
                    // forwarded in the same way, so one browse view model decides them for every
                    // tile at once.
                    return viewm.IsAddScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAddScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>原稿追加（アシスト付き）可能かどうかの判断</summary>
        public bool? IsAssistedAddScanEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsAssistedAddScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAssistedAddScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>原稿差し替え可能かどうかの判断</summary>
        public bool? IsReplaceScanEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsReplaceScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsReplaceScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>原稿差し替え（アシスト付き）可能かどうかの判断</summary>
        public bool? IsAssistedReplaceScanEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsAssistedReplaceScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAssistedReplaceScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>文書分割可能かどうかの判断</summary>
        public bool? IsSplitDocEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsSplitDocEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsSplitDocEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>ファイル挿入可能かどうかの判断</summary>
        public bool? IsInsertFileEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsInsertFileEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsInsertFileEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>参照機能可能かどうかの判断</summary>
        public bool? IsBrowseEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsBrowseEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsFullPageViewEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>サムネイル機能可能かどうかの判断</summary>
        public bool? IsThumbnailViewEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsThumbnailViewEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsFullPageViewEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>全面表示機能可能かどうかの判断</summary>
        public bool? IsFullPageViewEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // View-mode flags (browse, thumbnail, full page, two page) are also shared
                    // from the browse view model, so each tile shows the same enabled state for
                    // these menu entries.
                    return viewm.IsFullPageViewEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsFullPageViewEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>２面表示機能可能かどうかの判断</summary>
        public bool? IsTwoPageViewEnabled
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.IsTwoPageViewEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsTwoPageViewEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>選択枠線の制御色</summary>
        public Brush BrowseItemResultBorder
        {
            get
            {
                return _browseItemResultBorder;
            }

            set
            {
                // Written by the isChecked setter and by MouseEnter and MouseLeave, so whichever
                // ran last decides the brush. The initial value is read from the static
                // GlobalVariablesModel.m_brushItemNormal when the instance is created.
                _browseItemResultBorder = value;
                OnPropertyChanged("BrowseItemResultBorder");
            }
        }

        /// <summary>選択枠線の制御色</summary>
        private Brush _browseItemResultBorder = GlobalVariablesModel.m_brushItemNormal;

        /// <summary>配列でのインデックス</summary>
        public int IndexItem
        {
            get
            {
                return indexItem;
            }

            set
            {
                // Copied from model.index in SetVM and defaults to -1. ShowEditSeparatorWindow
                // passes the backing field to the browse view model as editSepIndex, so an item
                // that never went through SetVM sends -1. Raises no notification.
                indexItem = value;
            }
        }
        /// <summary>配列でのインデックス</summary>
        private int indexItem = -1;
        #endregion

        #endregion

        #region Commands

        /// <summary>原稿追加</summary>
        public ICommand AddScanCommand
        {
            get
            {
                // Each command getter returns the browse view model's own command object, so all
                // tiles share one command instance per action. On any exception, including a null
                // browse view model, it logs and returns null, which leaves a bound control with
                // no command until the binding reads the property again.
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.AddScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AddScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>原稿追加（アシスト付き）</summary>
        public ICommand AssistedAddScanCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.AssistedAddScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }
        /// <summary>原稿差し替え</summary>
        public ICommand ReplaceScanCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.ReplaceScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>原稿差し替え（アシスト付き）</summary>
        public ICommand AssistedReplaceScanCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.AssistedReplaceScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AssistedReplaceScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>90度回転</summary>
        public ICommand Rotate90Command
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // The rotation commands are forwarded the same way; the angle bookkeeping on
                    // this tile is done separately by operationRotate.
                    return viewm.Rotate90Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Rotate90Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>負の90度回転</summary>
        public ICommand RotateNegative90Command
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.RotateNegative90Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to RotateNegative90Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>180度回転</summary>
        public ICommand Rotate180Command
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.Rotate180Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Rotate180Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>削除</summary>
        public ICommand DeleteCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // Delete, cut, copy, paste, split, mark and unmark commands are shared from
                    // the browse view model exactly like AddScanCommand, with null returned after
                    // a logged failure.
                    return viewm.DeleteCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DeleteCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>Cut</summary>
        public ICommand CutCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.CutCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CutCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>Copy</summary>
        public ICommand CopyCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.CopyCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CopyCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>Paste</summary>
        public ICommand PasteCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.PasteCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to PasteCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>文書分割</summary>
        public ICommand SplitDocCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.SplitDocCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to SplitDocCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>Mark</summary>
        public ICommand MarkCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.MarkCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to MarkCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }
        /// <summary>Unmark</summary>
        public ICommand UnmarkCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.UnmarkCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UnmarkCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>参照</summary>
        public ICommand BrowseCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.BrowseCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to FullPageViewCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        #region 画像閲覧機能向上
        #region サムネイル機能向上
        /// <summary>サムネイル</summary>
        public ICommand ThumbnailViewCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.ThumbnailViewCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to FullPageViewCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }

            }
        }
        #endregion

        /// <summary>全面表示</summary>
        public ICommand FullPageViewCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    // The view-mode and insert-file commands below use the same forwarding pattern
                    // and the same null-on-failure result.
                    return viewm.FullPageViewCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to FullPageViewCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }

            }
        }
        /// <summary>２面表示</summary>
        public ICommand TwoPageViewCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.TwoPageViewCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to TwoPageViewCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }
        /// <summary>ファイル挿入</summary>
        public ICommand InsertFileCommand
        {
            get
            {
                try
                {
                    ScanBrowseViewModel viewm = WorkSpaceInstance.Instance.getBrowseView();
                    return viewm.InsertFileCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to InsertFileCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        #region ページ情報の取得・保存機能向上
        /// <summary>区切り紙を追加する処理</summary>
        public ICommand ShowAddSeparatorCommand
        {
            get
            {
                // Each read builds a new RelayCommand and stores it in the shared _Command field,
                // overwriting whatever ShowInsertSeparatorPageCommand stored there, so the getter
                // returns a fresh instance every time instead of a cached one. The lambda ignores
                // its parameter and opens the separator dialog in ADD mode.
                _Command = new RelayCommand((param) =>
                {
                    ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.ADD);
                }, null);

                return _Command;
            }
        }

        /// <summary>区切り紙を挿入する処理</summary>
        public ICommand ShowInsertSeparatorPageCommand
        {
            get
            {
                // Built the same way as ShowAddSeparatorCommand but with INSERT_PAGE; both modes
                // follow the same path inside ShowEditSeparatorWindow.
                _Command = new RelayCommand((param) =>
                {
                    ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.INSERT_PAGE);
                }, null);

                return _Command;
            }
        }
        #endregion

        #endregion

        #endregion

        #region メソッド

        /// <summary>
        /// 表示欄画像のパスを更新
        /// </summary>
        /// <param name="path"></param>
        public void UpdateImagePath(String path)
        {
            // Forwards the path to the model only. No property on this view model changes or
            // notifies here, so documentImage bindings refresh only when documentImagePath is set
            // or documentImage is read again.
            myModel.SetImagePath(path);
        }

        /// <summary>
        /// Setting the viewmodel
        /// </summary>
        /// <param name="model"></param>
        public void SetVM(ScanBrowseItemModel model)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // myModel is assigned first because documentImage reads through it, and the
                // documentImagePath assignment below raises documentImage. The copies run in order
                // inside one try: if a model getter throws, every property after it keeps its
                // previous value and the error is only logged.
                myModel = model;

                iPageIndex = model.iPageIndex;
                documentImagePath = model.documentImagePath;
                documentImageName = model.documentImageName;
                batchSepDocumentName = model.batchSepDocumentName;
                pageState = model.pageState;
                batchSeparatorIndex = model.batchSeparatorIndex;
                IndexItem = model.index;
                // TwoSidesFlag, ResolutionX and ResolutionY, DepthVal, PageSide and
                // SeparatorString are auto-properties without notification, so a binding that read
                // them before SetVM keeps the old value.
                TwoSidesFlag = model.TwoSidesFlag;
                ResolutionX = model.ResolutionX;
                ResolutionY = model.ResolutionY;
                WidthVal = model.WidthVal;
                HeightVal = model.HeightVal;
                DepthVal = model.DepthVal;
                // multiStreamNum is stored as the double MultiImageNumber, and PageVal below only
                // notifies if the page text differs from the current one.
                MultiImageNumber = model.multiStreamNum;
                PageVal = model.pageNo;
                TotalPage = model.TotalpageNo;
                PageSide = model.PageSide;
                ScaleMode = model.ScaleMode;
                EdgeMode = model.EdgeMode;
                SeparatorString = model.SeparatorString;
                // Goes through the MarkState setter, which derives and notifies the four PageMark
                // flags, so those flags are not copied from the model one by one.
                MarkState = model.MarkState;
                // サムネイルのため、高さを取得
                BrowseLineHeight = model.BrowseLineHeight;

                // サムネイルの高度
                BrowseItemHeight = model.BrowseItemHeight;
                // サムネイルのため、高さを取得
                BrowseThumbnailWidth = model.BrowseItemHeight;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region フィールド

        /// <summary>画像アイテムの元モデル</summary>
        private ScanBrowseItemModel myModel;

        /// <summary>マウスアップ時に単独選択するかどうか</summary>
        private bool _imageIsChecked;

        #region サムネイル機能向上
        /// <summary>サムネイルをクリックするイベントが最後に呼び出された時間。</summary>
        private DateTime lastTapTime = DateTime.MinValue;
        #endregion

        #region スワイプ機能変更
        /// <summary>指定したインデックス</summary>
        public int LineIndex = -1;
        #endregion

        #region 削除
        #region 原稿向き補正

        /// <summary>カスタマイズ使用(高度)</summary>
        private double height;

        /// <summary>カスタマイズ使用(幅)</summary>
        private double width;
        #endregion
        #endregion

        /// <summary>マウスダウンのX、Y定点</summary>
        private Point currentMousePoint;

        /// <summary>マウスダウンする場合の時刻</summary>
        private DateTime mouseLeftButtonDownTime = DateTime.Now;

        private RelayCommand _Command;
        #endregion

        #region コンストラクター
        /// <summary>
        /// コンストラクター処理
        /// </summary>
        public ScanBrowseItemViewModel()
        {
            // Runs before SetVM, so after construction only the menu labels and shortcut texts are
            // filled; page data arrives later through SetVM.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            #region ショートカットキーの初期設定

            // ショートカットキーの設定情報を取得し、
            // ツールバーに表示されているボタンに対しては、ツールチップに勧告キーの情報を追加する。

            // ショートカット情報リストが空の場合（設定ファイルが壊れていたなどの場合）はスキップする
            if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
            {
                string shortcutKeyStr;


                // Entries are matched by their English function name with a case-sensitive Equals,
                // so only "Copy", "Paste", "Cut" and "Delete" are used and every other entry is
                // skipped. When one function appears more than once, the last entry with a real
                // key decides the shortcut text.
                foreach (ShortcutInfo shortcutInfo in GlobalVariablesModel.settings.shortcutToolbarList)
                {
                    shortcutKeyStr = Utilities.Instance.HotKeyToString(shortcutInfo.strShortcutKey);

                    if (shortcutInfo.strEnglishFunctionItem.Equals("Copy"))
                    {
                        // The converted key text is compared with the localized "no key" string.
                        // On a match, the shortcut property keeps its previous value, which is
                        // string.Empty unless an earlier entry set it.
                        if (!shortcutKeyStr.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                        {
                            CopymenuItemShortcut = shortcutKeyStr;
                        }
                    }
                    else if (shortcutInfo.strEnglishFunctionItem.Equals("Paste"))
                    {
                        if (!shortcutKeyStr.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                        {
                            PastemenuItemShortcut = shortcutKeyStr;
                        }
                    }
                    else if (shortcutInfo.strEnglishFunctionItem.Equals("Cut"))
                    {
                        if (!shortcutKeyStr.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                        {
                            CutmenuItemShortcut = shortcutKeyStr;
                        }
                    }
                    else if (shortcutInfo.strEnglishFunctionItem.Equals("Delete"))
                    {
                        if (!shortcutKeyStr.Equals(Properties.Strings.SettingDialogHotKeyNothing))
                        {
                            DeletemenuItemShortcut = shortcutKeyStr;
                        }
                    }
                }
            }



            #endregion

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        /// <summary>
        /// UpdateMenuItem
        /// </summary>
        public void UpdateMenuItem()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The Is...Enabled getters read the browse view model live and never notify on
                // their own, so raising their names here is what makes bindings query them again.
                // Call this after the browse view model's flags change. Commands are not in this
                // list, so their bindings are not refreshed by this method.
                OnPropertyChanged("IsAddScanEnabled");
                OnPropertyChanged("IsAssistedAddScanEnabled");
                OnPropertyChanged("IsReplaceScanEnabled");
                OnPropertyChanged("IsAssistedReplaceScanEnabled");

                OnPropertyChanged("IsRotate90Enabled");
                OnPropertyChanged("IsRotateNegative90Enabled");
                OnPropertyChanged("IsRotate180Enabled");
                OnPropertyChanged("IsDeleteEnabled");
                OnPropertyChanged("IsCutEnabled");
                OnPropertyChanged("IsCopyEnabled");
                OnPropertyChanged("IsPasteEnabled");
                OnPropertyChanged("IsSplitDocEnabled");
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
                OnPropertyChanged("IsBrowseEnabled");
                OnPropertyChanged("IsThumbnailViewEnabled");
                OnPropertyChanged("IsFullPageViewEnabled");
                OnPropertyChanged("IsTwoPageViewEnabled");
                OnPropertyChanged("IsInsertFileEnabled");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateMenuItem.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #region ページ情報の取得・保存機能向上
        /// <summary>
        /// 回転処理
        /// </summary>
        /// <param name="orientation">方向</param>
        public void operationRotate(PageInfo.ORIENTATION orientation)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // A 90 or 270 degree turn sets the thumbnail width to the item height, adds the
                // angle and swaps the size strings. For example, Rotate 0 with WidthVal "2480" and
                // HeightVal "3508" becomes Rotate 90, WidthVal "3508" and HeightVal "2480". Any
                // ORIENTATION value other than 90, 180 or 270 changes nothing.
                if (orientation == PageInfo.ORIENTATION.ORIENTATION_90)
                {
                    // サムネイルのため、高さを取得
                    BrowseThumbnailWidth = BrowseItemHeight;
                    Rotate = this.Rotate + 90;

                    String tempValue = this.HeightVal;
                    this.HeightVal = this.WidthVal;
                    this.WidthVal = tempValue;
                }
                else if (orientation == PageInfo.ORIENTATION.ORIENTATION_180)
                {
                    // A half turn leaves WidthVal, HeightVal and BrowseThumbnailWidth as they are
                    // and only adds 180 to the accumulated angle.
                    Rotate = this.Rotate + 180;
                }
                else if (orientation == PageInfo.ORIENTATION.ORIENTATION_270)
                {
                    // サムネイルのため、高さを取得
                    BrowseThumbnailWidth = BrowseItemHeight;
                    // Adds 270 rather than subtracting 90, so Rotate keeps growing: two 270 degree
                    // calls from 0 give 540, and ShadowRotate then computes 495 minus 360, which
                    // is 135.
                    Rotate = this.Rotate + 270;

                    String tempValue = this.HeightVal;
                    this.HeightVal = this.WidthVal;
                    this.WidthVal = tempValue;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to operationRotate.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region カスタマイズ機能向上
        /// <summary>カスタマイズで使った回転メソッド</summary>
        public void operationRotate(double dOrientation)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Adds any angle without swapping WidthVal and HeightVal or touching
                // BrowseThumbnailWidth, unlike the ORIENTATION overload; for example, Rotate 90
                // plus minus 90 gives 0.
                Rotate = this.Rotate + dOrientation;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to operationRotate.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>１ページ表示に回転するするメソッド</summary>
        public void operationPageViewRotate(double dOrientation)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Replaces the accumulated angle instead of adding to it, so afterwards Rotate
                // equals dOrientation exactly and ShadowRotate is recomputed from that value.
                Rotate = dOrientation;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to operationPageViewRotate.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region フォーカス制御
        /// <summary>クリックするの場合の処理</summary>
        public void SingleSelect(object sender, MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Finds the enclosing ScanBrowseView from the sender. The guard below drops the
                // click if it came from a CheckBox, if the pointer position relative to the main
                // window differs from the point ItemClickedDown stored in currentMousePoint, or if
                // no parent view or VM is found. Because of the position test, any pointer
                // movement between press and release prevents the single selection.
                ScanBrowseView itemView = Utilities.SearchParentItem<ScanBrowseView>(sender as FrameworkElement);

                //チェックボックスをクリック時イベントが起動しないように
                if ((e != null && e.Source.GetType() == typeof(System.Windows.Controls.CheckBox))
                    || currentMousePoint != e.GetPosition(Application.Current.MainWindow)
                    || itemView == null
                    || itemView.VM == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Hands the parent view's VM to the overload below, which performs the actual
                // selection.
                SingleSelect(itemView.VM);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SingleSelect.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>クリックするの場合の処理</summary>
        public void SingleSelect(ScanBrowseViewModel ScanBrowseViewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //--------------------------------------------------------------------------------------
                // マウスクリックは単独選択扱い
                //--------------------------------------------------------------------------------------
                isChecked = true;

                //他のアイテム.IsChecked=false
                var otherItemList = ScanBrowseViewModel.itemViewModel.Where(vm => (vm != this));
                // Every other item in itemViewModel is unchecked through its isChecked setter,
                // which also resets that item's border brush and checkbox flag. This item was set
                // to true just before, and the != comparison excludes it, so it is the only item
                // left checked.
                foreach (var otherItem in otherItemList)
                {
                    otherItem.isChecked = false;
                }

                //他のアイテム.Border.Brushを設定
                ScanBrowseViewModel.CheckBrowseItem(true, this, true);

                //選択アイテム数を設定 
                var twoPageList = new List<ScanBrowseItemViewModel>();
                // CountCheckedDocuments is called with 1, false, false and a one-element list that
                // holds only this item, matching the selection just made.
                twoPageList.Add(this);
                ScanBrowseViewModel.CountCheckedDocuments(1, false, false, twoPageList);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SingleSelect.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>キーボードのマウスで起動するの場合の制御処理</summary>
        public void ItemClickedDown(object sender, MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // SetStoryboardUnchecked is called before any guard, so it runs even for a click
                // that lands on the checkbox or outside a ScanBrowseView.
                ScanBrowseViewModel ScanView = WorkSpaceInstance.Instance.getBrowseView();
                //次のサムネイルチェックボタンチェックを設定
                ScanView.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID);

                //--------------------------------------------------------------------------------------
                // 【重要：マウスクリックイベント以外】
                // -	コードで該当の処理内容を呼出す場合は、TRUEを返却すると
                //   イベントをキャンセルするため以後の処理実行は不能になる
                //  （例：プロパティのIsSelectedを操作してイベントを起動）
                // -	不慮の発生を防ぐため、マウスクリックイベントのチェックは必須
                //--------------------------------------------------------------------------------------

                //チェックボックスをクリック時イベントが起動しないように
                if ((e != null && e.Source.GetType() == typeof(System.Windows.Controls.CheckBox)))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                ScanBrowseView scanBrowseView = Utilities.SearchParentItem<ScanBrowseView>(sender as FrameworkElement);

                if (scanBrowseView == null
                    || scanBrowseView.VM == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                //Shift
                if (Keyboard.IsKeyDown(Key.LeftShift) == true ||
                    Keyboard.IsKeyDown(Key.RightShift) == true)
                {
                    // Shift short-circuits only for the left button. A Shift plus right click
                    // falls through to SetShiftFirstIndex, the Ctrl test and the timing step
                    // below.
                    if (e.ChangedButton == MouseButton.Left)
                    {
                        scanBrowseView.VM.ShiftSelect(this);
                        LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                }

                // 複数選択は先に記録 (Ctrlの時は適用)
                scanBrowseView.VM.SetShiftFirstIndex(this);

                //Ctrl
                if (Keyboard.IsKeyDown(Key.LeftCtrl) == true ||
                    Keyboard.IsKeyDown(Key.RightCtrl) == true)
                {
                    // SetShiftFirstIndex(this) has already run, so a Ctrl click also records this
                    // item for a later ShiftSelect. Ctrl with a non-left button falls through to
                    // the timing step.
                    if (e.ChangedButton == MouseButton.Left)
                    {
                        // Toggles true to false and false to true, while null stays null. Because
                        // null is not true, it takes the CheckBrowseItem(false, ...) branch. The
                        // Ctrl path returns before the timing check, so rapid Ctrl clicks are not
                        // filtered and do not update lastTapTime.
                        isChecked = isChecked == null ? (bool?)null : !((bool)isChecked);
                        if (isChecked == true)
                        {
                            scanBrowseView.VM.CheckBrowseItem(true, this, true);
                        }
                        else
                        {
                            scanBrowseView.VM.CheckBrowseItem(false, this, true);
                        }

                        scanBrowseView.VM.CountCheckedDocuments(1, false);

                        LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }
                }

                // lastTapTime is updated on every press that gets this far, whether or not it is
                // handled, so presses closer than 500 ms keep being ignored. Presses at 0, 300 and
                // 900 ms are handled, ignored (300 ms gap) and handled (600 ms gap). The first
                // press after creation always passes because lastTapTime starts at
                // DateTime.MinValue.
                DateTime tapTime = DateTime.Now;
                double totalMilliSeconds = (tapTime - lastTapTime).TotalMilliseconds;
                lastTapTime = tapTime;

                if (totalMilliSeconds >= 500)
                {
                    // The position is stored before SingleSelect(sender, e) runs, so the immediate
                    // call below passes its position check, and ItemClickedUp later compares
                    // against this same point.
                    currentMousePoint = e.GetPosition(Application.Current.MainWindow);
                    //左ボタン
                    //未選択
                    if (isChecked == false)
                    {
                        // An unchecked item is selected on press, and _imageIsChecked is cleared
                        // so the matching release does not select it again. A checked or null item
                        // is left as it is now and is single-selected on release by ItemClickedUp,
                        // provided the pointer has not moved.
                        isChecked = true;
                        SingleSelect(sender, e);

                        // 意図せずシングル選択状態になるのを防ぐ
                        _imageIsChecked = false;
                    }
                    else
                    {
                        _imageIsChecked = true;
                    }

                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemClickedDown.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>クリックするの場合の処理</summary>
        public void ItemClickedUp(object sender, MouseButtonEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if ((e != null && e.Source.GetType() == typeof(System.Windows.Controls.CheckBox)))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Acts only when the press left _imageIsChecked set. The flag is cleared first so
                // that a second release cannot repeat the selection, and SingleSelect(sender, e)
                // then applies the checkbox, position and parent-view checks.
                if (_imageIsChecked)
                {
                    _imageIsChecked = false;
                    SingleSelect(sender, e);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemClickedUp.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>タッチで起動するの場合の制御処理</summary>
        public void ItemTouchedDown(object sender, TouchEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Mirrors ItemClickedDown with three differences: Shift and Ctrl act without any
                // button check, currentMousePoint is not recorded, and selection goes straight to
                // SingleSelect(ScanBrowseViewModel), which has no position test.
                ScanBrowseViewModel ScanView = WorkSpaceInstance.Instance.getBrowseView();
                //次のサムネイルチェックボタンチェックを設定
                ScanView.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID);

                //--------------------------------------------------------------------------------------
                // 【重要：マウスクリックイベント以外】
                // -	コードで該当の処理内容を呼出す場合は、TRUEを返却すると
                //   イベントをキャンセルするため以後の処理実行は不能になる
                //  （例：プロパティのIsSelectedを操作してイベントを起動）
                // -	不慮の発生を防ぐため、マウスクリックイベントのチェックは必須
                //--------------------------------------------------------------------------------------

                //チェックボックスをクリック時イベントが起動しないように
                if ((e != null && e.Source.GetType() == typeof(System.Windows.Controls.CheckBox)))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                ScanBrowseView scanBrowseView = Utilities.SearchParentItem<ScanBrowseView>(sender as FrameworkElement);

                if (scanBrowseView == null
                    || scanBrowseView.VM == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                //Shift
                if (Keyboard.IsKeyDown(Key.LeftShift) == true ||
                    Keyboard.IsKeyDown(Key.RightShift) == true)
                {
                    scanBrowseView.VM.ShiftSelect(this);
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // 複数選択は先に記録 (Ctrlの時は適用)
                scanBrowseView.VM.SetShiftFirstIndex(this);

                //Ctrl
                if (Keyboard.IsKeyDown(Key.LeftCtrl) == true ||
                    Keyboard.IsKeyDown(Key.RightCtrl) == true)
                {
                    // Same toggle as the mouse path: a null state stays null and is treated as
                    // unchecked by CheckBrowseItem(false, ...).
                    isChecked = isChecked == null ? (bool?)null : !((bool)isChecked);
                    if (isChecked == true)
                    {
                        scanBrowseView.VM.CheckBrowseItem(true, this, true);
                    }
                    else
                    {
                        scanBrowseView.VM.CheckBrowseItem(false, this, true);
                    }

                    scanBrowseView.VM.CountCheckedDocuments(1, false);

                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // lastTapTime is the same field the mouse handlers use, so a touch within 500 ms
                // of a mouse press, or the reverse, is also ignored.
                DateTime tapTime = DateTime.Now;
                double totalMilliSeconds = (tapTime - lastTapTime).TotalMilliseconds;
                lastTapTime = tapTime;

                if (totalMilliSeconds >= 500)
                {
                    //未選択
                    if (isChecked == false)
                    {
                        // A touch on an unchecked item selects it at once; a touch on a checked or
                        // null item defers the single selection to ItemTouchedUp through
                        // _imageIsChecked.
                        isChecked = true;
                        ScanBrowseView itemView = Utilities.SearchParentItem<ScanBrowseView>(sender as FrameworkElement);
                        if (itemView != null
                            && itemView.VM != null)
                        {
                            SingleSelect(itemView.VM);
                        }

                        // 意図せずシングル選択状態になるのを防ぐ
                        _imageIsChecked = false;
                    }
                    else
                    {
                        _imageIsChecked = true;
                    }

                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedDown.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>クリックするの場合の処理</summary>
        public void ItemTouchedUp(object sender, TouchEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if ((e != null && e.Source.GetType() == typeof(System.Windows.Controls.CheckBox)))
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Touch release does no position comparison, so any release after a deferred press
                // single-selects this item, provided a parent view with a VM is found.
                if (_imageIsChecked)
                {
                    _imageIsChecked = false;
                    ScanBrowseView itemView = Utilities.SearchParentItem<ScanBrowseView>(sender as FrameworkElement);
                    if (itemView != null
                        && itemView.VM != null)
                    {
                        this.SingleSelect(itemView.VM);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchedUp.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region ページ情報の取得・保存機能向上
        /// <summary>
        /// 区切り紙編集画面を表示する
        /// </summary>
        /// <param name="sepEditMode">ダイアログの編集モード</param>
        private void ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE sepEditMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // A null browse view model ends the method quietly, without opening any dialog.
                ScanBrowseViewModel ScanView = WorkSpaceInstance.Instance.getBrowseView();

                if (ScanView == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                switch (sepEditMode)
                {
                    case Const.SEPARATOR_EDIT_MODE.ADD:
                    case Const.SEPARATOR_EDIT_MODE.INSERT_PAGE:
                        // Both modes pass this item's indexItem (-1 if SetVM never ran) as
                        // editSepIndex and clear SeparatorContent before the dialog call, so both
                        // values are already assigned when it runs. Any other mode value does
                        // nothing.
                        ScanView.editSepIndex = this.indexItem;
                        ScanView.SeparatorContent = String.Empty;
                        ScanView.ShowEditSeparatorWindow(sepEditMode);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowEditSeparatorWindow.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region カスタマイズ機能向上

        /// <summary>マウス受信時(Enter)のイベント</summary>
        public void ScanBrowseItemView_MouseEnter(object sender, MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Sets the checkbox flag and the highlight brush regardless of selection;
                // MouseLeave undoes this only for items whose isChecked is exactly false.
                imageCheckBoxVisbility = true;
                BrowseItemResultBorder = GlobalVariablesModel.m_brushItemBackground;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseItemView_MouseEnter.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>マウス受信時(Leave)のイベント</summary>
        public void ScanBrowseItemView_MouseLeave(object sender, MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var scanview = WorkSpaceInstance.Instance.getBrowseView();
                // PageVal is one-based text, so "3" becomes index 2. Int32.Parse throws on null or
                // non-numeric text, and because it runs before the isChecked test, such a failure
                // also skips the border and checkbox reset; the exception is only logged.
                int pageIndex = Int32.Parse(this.PageVal) - 1;
                if (scanview != null)
                {
                    scanview.SetStatusMessage(pageIndex, Const.STATUSMSGFLG.ITEMVIEW, "", 0);
                }
                // A null isChecked is neither false nor true, so the tile keeps its hover look
                // after the pointer leaves.
                if (isChecked == false)
                {
                    imageCheckBoxVisbility = false;
                    BrowseItemResultBorder = GlobalVariablesModel.m_brushItemNormal;
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseItemView_MouseLeave.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>マウス受信時(Move)のイベント</summary>
        public void ScanBrowseItemView_MouseMove(object sender, MouseEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var scanview = WorkSpaceInstance.Instance.getBrowseView();
                // Runs on every pointer move, so the status message for this page is set again
                // continuously while the pointer is over the tile. The same parse rule applies as
                // in MouseLeave.
                int pageIndex = Int32.Parse(this.PageVal) - 1;
                if (scanview != null)
                {
                    scanview.SetStatusMessage(pageIndex, Const.STATUSMSGFLG.ITEMVIEW, "", 0);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseItemView_MouseMove.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
