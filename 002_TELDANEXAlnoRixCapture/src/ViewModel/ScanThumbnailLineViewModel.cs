/*
 * Backs one separator line in the scan thumbnail list. It builds the line's display name,
 * separator text and separator index either from a separator index or from a page item, and it
 * asks the scan channel for the text when the item does not already carry it. Almost every menu
 * enable state, menu title and command is passed through to the shared parent thumbnail view
 * model, which is looked up from a singleton on each read; UpdateMenuItem raises their change
 * notifications again so bindings re-read the parent. Setting GroupChecked runs IsGroupChecked,
 * which checks or unchecks the pages whose names match the first four characters of DocumentName
 * and repaints every header brush in the parent's line list. The edit and insert commands record
 * this line and its index on the parent before asking it to open the separator dialog, and the
 * paste command passes the index to the parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;

using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using Utilities = TELDANEX.AlnoRix.Capture.Util.Utilities;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;


namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanThumbnailLineViewModel クラス
    /// 
    /// このクラスのインスタンスがサムネイル一覧の分離紙行 (ScanThumbnailLineView) の ViewModel となります。
    /// ViewModel 内のデータを変更したときは OnPropertyChange イベントを発火させ、
    /// 変更をアプリに通知します。
    /// 
    /// </summary>
    public class ScanThumbnailLineViewModel : ViewModelBase
    {
        #region private variables
        /// <summary>
        /// Holds the bound ScanThumbnailLineView through a weak reference, so this view model does
        /// not keep a discarded view alive; the view property reads and writes it.
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Backing value of GroupChecked. Only an assignment through the property runs the group
        /// selection logic in IsGroupChecked; writing this field alone does not.
        /// </summary>
        private bool _groupChecked;

        /// <summary>
        /// Set to Visible by the separator-index constructor and to Collapsed by the two page-based
        /// constructors.
        /// </summary>
        private Visibility coverVisibility;
        private bool _indicatorIsChecked;
        private bool _indicatorAfterIsChecked;
        /// <summary>
        /// Formatted display name. Its first four characters are the group key that IsGroupChecked
        /// compares with each page's documentImageName.
        /// </summary>
        private string _documentName;
        private int _documentPages;
        private bool _groupStart;
        private bool _groupEnd;

        /// <summary>
        /// Holds either a fresh empty collection or the caller's collection, depending on which
        /// constructor ran. The third constructor stores the passed reference itself.
        /// </summary>
        private ObservableCollection<ScanThumbnailItemViewModel> _itemsSource;

        /// <summary>
        /// Shared by the four separator command getters. Each read of any of them replaces it with
        /// a new RelayCommand.
        /// </summary>
        private RelayCommand _Command;
#endregion

        #region public variables

        /// <summary>
        /// 先頭ページのindex番号とページサイズ
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// 分離紙のindex番号
        /// </summary>
        public int iSepIndex { get; private set; }
        /// <summary>
        /// Raw separator text as fetched, which may be null or empty. The EDIT mode of
        /// ShowEditSeparatorWindow preloads the dialog with it.
        /// </summary>
        public string SepContent {get; private set;}

        /// <summary>
        /// Resolved through the CommunicationTool singleton on every access and never cached, so
        /// each separator lookup uses whatever scan channel the process object returns at that
        /// moment.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                return CommunicationTool.Instance.GetProc().GetScanChannel();
            }
        }

        /// <summary>
        /// 親ViewModelクラスを取得
        /// </summary>
        public ScanThumbnailViewModel parentViewModel
        {
            // Looked up from the WorkSpaceInstance singleton on each read, so all line view models
            // share one parent and none of them stores it. When this returns null, the forwarding
            // getters below throw and catch the NullReferenceException.
            get
            {
                return WorkSpaceInstance.Instance.getThumbnailView();
            }
        }

        /// <summary>
        /// 親アイテムViewModelクラスを取得
        /// </summary>
        public ScanThumbnailItemViewModel parentItemViewModel
        {
            get
            {
                // Also looked up from the singleton on each read. The paste menu titles are the
                // only members here that read it.
                return WorkSpaceInstance.Instance.getThumbnailItemView();
            }
        }

        /// <summary>
        /// このViewModelが属するViewを取得
        /// </summary>
        public ScanThumbnailLineView view
        {
            get
            {
                // 取得前準備
                if (_viewHolder == null || _viewHolder.IsAlive == false)
                {
                    // Returns null both when no view was ever registered and when the registered
                    // view has already been garbage collected.
                    return null;
                }

                // 取得
                return _viewHolder.Target as ScanThumbnailLineView;
            }
            set
            {
                // 開放
                if (value == null)
                {
                    // Passing null drops the weak reference entirely, after which the getter
                    // returns null.
                    _viewHolder = null;
                    return;
                }

                // 登録
                _viewHolder = new WeakReference(value);

            }
        }
        //オブジェクトのチェック
        public bool GroupChecked
        {
            get { return _groupChecked; }
            set
            {
                _groupChecked = value;
                // IsGroupChecked runs on every assignment, even when the value has not changed. It
                // raises the GroupChecked change notification itself, which is why none is raised
                // here.
                IsGroupChecked();
            }
        }

        /// <summary>
        /// 一時的に隠すために保持する
        /// </summary>
        public Visibility CoverVisibility
        {
            get
            {
                return coverVisibility;
            }
            set
            {
                coverVisibility = value;
                OnPropertyChanged("CoverVisibility");
            }
        }
        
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
        /// <summary>
        /// スキャン中のアイテムの表示 true のときに表示する
        /// </summary>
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

        /// <summary>
        /// Header brush of this separator line. IsGroupChecked sets it to m_brushSepOver or
        /// m_brushSepNormal on every line of the parent's linedItemsSource to mark which group is
        /// selected.
        /// </summary>
        public Brush SepHeaderBackground
        {
            get { return _sepHeaderBackground; }
            set 
            {
                _sepHeaderBackground = value;
                OnPropertyChanged("SepHeaderBackground");
            }
        }

        public string DocumentName
        {
            get
            {
                return _documentName;
            }
            set
            {
                _documentName = value;
                OnPropertyChanged("DocumentName");
            }
        }

        public int DocumentPages
        {
            get
            {
                return _documentPages;
            }
            set
            {
                _documentPages = value;
                OnPropertyChanged("DocumentPages");
            }
        }

        /// <summary>
        /// IsGroupChecked treats a line as a group header only when this is true and its iSepIndex
        /// matches. Only such a line can receive the selected brush.
        /// </summary>
        public bool GroupStart
        {
            get
            {
                return _groupStart;
            }
            set
            {
                _groupStart = value;
                OnPropertyChanged("GroupStart");
            }
        }

        public bool GroupEnd
        {
            get
            {
                return _groupEnd;
            }
            set
            {
                _groupEnd = value;
                OnPropertyChanged("GroupEnd");
            }
        }

        /// <summary>
        /// 次文書より前の文書アイテムコレクションを参照する。
        /// </summary>
        public ObservableCollection<ScanThumbnailItemViewModel> ItemsSource
        {
            set
            {
                _itemsSource = value;

                OnPropertyChanged("ItemsSource");
                // DocumentPages is notified together with ItemsSource, so bindings on the page
                // count read it again whenever the collection is replaced.
                OnPropertyChanged("DocumentPages");
            }
            get
            {
                return _itemsSource;
            }
        }

        /// <summary>
        /// 元に戻すボタンの押下可否を返す
        /// </summary>
        public bool? IsUndoEnabled
        {
            get
            {
                // Passes the parent's nullable value through unchanged. Any exception while
                // reading it, including a NullReferenceException when the parent lookup returns
                // null, is logged and the button reads false; the enable-state getters below
                // follow the same pattern.
                try
                {
                    return parentViewModel.IsUndoEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsUndoEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// やり直しボタンの押下可否を返す
        /// </summary>
        public bool? IsRedoEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsRedoEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsRedoEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 追加スキャンボタンの押下可否を返す
        /// </summary>
        public bool? IsAddScanEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsAddScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAddScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// アシスト付き追加スキャンボタンの押下可否を返す
        /// </summary>
        public bool? IsAssistedAddScanEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsAssistedAddScanEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsAssistedAddScanEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 小さくするボタンの押下可否を返す
        /// </summary>
        public bool? IsMinusEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsMinusEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsMinusEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 大きくするボタンの押下可否を返す
        /// </summary>
        public bool? IsPlusEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsPlusEnabled;
                }
                catch (Exception ex)
                {

                    LoggerPSC.Default.Error(string.Format("Failed to IsPlusEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 表示先鋭化ボタン(1)の押下可否を返す
        /// </summary>
        public bool? IsDisplaySharp1Enabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsDisplaySharp1Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDisplaySharp1Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 表示先鋭化ボタン(2)の押下可否を返す
        /// </summary>
        public bool? IsDisplaySharp2Enabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsDisplaySharp2Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDisplaySharp2Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 表示先鋭化ボタン(3)の押下可否を返す
        /// </summary>
        public bool? IsDisplaySharp3Enabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsDisplaySharp3Enabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsDisplaySharp3Enabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 印刷ボタンの押下可否を返す
        /// </summary>
        public bool? IsPrintEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsPrintEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsPrintEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 分離紙部分の貼付ボタンの押下可否を返す
        /// </summary>
        public bool IsSepPasteEnabled
        {
            get
            {
                try
                {
                    // Pasting onto a separator is allowed only while additional scanning is
                    // allowed; comparing the nullable value with true treats null as false. Only
                    // after that does the global m_bCanPaste flag decide.
                    if (parentViewModel.IsAddScanEnabled == true)
                    {
                        return GlobalVariablesModel.m_bCanPaste;
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to IsSepPasteEnabled.ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// 編集ボタンの押下可否を返す
        /// </summary>
        public bool IsEditSeparatorEnabled
        {
            get
            {
                try
                {
                    // Returns the parent's separator-edit state as is, and false when reading it
                    // throws.
                    return parentViewModel.IsEditSeparatorEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to get value(IsEditSeparatorEnabled).ErrorCode:{0}", ex.Message));
                    return false;
                }

            }
        }

        /// <summary>
        /// 文書結合ボタンの押下可否を返す
        /// </summary>
        public bool? IsMergeDocEnabled
        {
            get
            {
                try
                {
                    return parentViewModel.IsMergeDocEnabled;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to get value(IsMergeDocEnabled).ErrorCode:{0}", ex.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// メニューアイテムの幅取得
        /// </summary>
        public double MenuItemTextWidth
        {
            get
            {
                // The German language style flag selects a wider text column (120 versus 100). The
                // shortcut column below does the opposite (130 versus 150), so the two widths sum
                // to 250 in both styles.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle)
                {
                    // Initial menu maximum width 120 + margin.
                    return 120;
                }
                else
                {
                    // Initial menu maximum width 100 + margin.
                    return 100;
                }
            }
        }

        /// <summary>
        /// メニューショートカットの幅取得
        /// </summary>
        public double MenuItemShortcutWidth
        {
            get
            {
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bGermanStyle)
                {
                    // Initial menu maximum width 130 + margin.
                    return 130;
                }
                else
                {
                    // Initial menu maximum width 150 + margin.
                    return 150;
                }
            }
        }

        #region コマンド
        /// <summary>
        /// 追加スキャンボタンの処理
        /// </summary>
        public ICommand AddScanCommand
        {
            get
            {
                try
                {
                    // Hands out the parent's own command object, so running it from this line's
                    // menu runs the same action as the parent's button. Returning null on failure
                    // leaves the menu item without a command.
                    return parentViewModel.AddScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AddScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// アシスト付き追加スキャンボタンの処理
        /// </summary>
        public ICommand AssistedAddScanCommand
        {
            get
            {
                try
                {
                    return parentViewModel.AssistedAddScanCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScanCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 元に戻すボタンの処理
        /// </summary>
        public ICommand UndoCommand
        {
            get
            {
                try
                {
                    return parentViewModel.UndoCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UndoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// やり直しボタンの処理
        /// </summary>
        public ICommand RedoCommand
        {
            get
            {
                try
                {
                    return parentViewModel.RedoCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to RedoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 小さくするボタンの処理
        /// </summary>
        public ICommand SliderMinusCommand
        {
            get
            {
                try
                {
                    return parentViewModel.SliderMinusCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UndoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 大きくするボタンの処理
        /// </summary>
        public ICommand SliderPlusCommand
        {
            get
            {
                try
                {
                    return parentViewModel.SliderPlusCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to UndoCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 表示先鋭化ボタン(1)の処理
        /// </summary>
        public ICommand DisplaySharp1Command
        {
            get
            {
                try
                {
                    return parentViewModel.DisplaySharp1Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp1Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 表示先鋭化ボタン(2)の処理
        /// </summary>
        public ICommand DisplaySharp2Command
        {
            get
            {
                try
                {
                    return parentViewModel.DisplaySharp2Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp2Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 表示先鋭化ボタン(3)の処理
        /// </summary>
        public ICommand DisplaySharp3Command
        {
            get
            {
                try
                {
                    return parentViewModel.DisplaySharp3Command;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp3Command.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 印刷ボタンの処理
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                try
                {
                    return parentViewModel.PrintCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to PrintCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// 編集ボタンの処理
        /// </summary>
        public ICommand ShowEditSeparatorCommand
        {
            get
            {
                // Each read creates a new RelayCommand and stores it in the shared _Command field.
                // The lambda captures this line, so the separator dialog opens for this separator
                // in EDIT mode.
                _Command = new RelayCommand((param) => this.ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.EDIT));
                return _Command;
            }
        }

        /// <summary>
        /// 文書結合ボタンの処理
        /// </summary>
        public ICommand MergeDocCommand
        {
            get
            {
                try
                {
                    return parentViewModel.MergeDocCommand;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to MergeDocCommand.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// 貼り付けのメニューアイテムタイトル
        /// </summary>
        public string PastemenuItem { get { return parentItemViewModel.PastemenuItem; } }

        /// <summary>
        /// 貼り付けのメニューアイテムのショートカットキータイトル
        /// </summary>
        public string PastemenuItemShortcut { get { return parentItemViewModel.PastemenuItemShortcut; } }

        /// <summary>
        /// 元に戻すのメニューアイテムタイトル
        /// </summary>
        public string UndoMenuItem { get { return parentViewModel.UndoMenuItem; } }

        /// <summary>
        /// 元に戻すのメニューアイテムのショートカットキータイトル
        /// </summary>
        public string UndoMenuItemShortcut { get { return parentViewModel.UndoMenuItemShortcut; } }

        /// <summary>
        /// やり直しのメニューアイテムタイトル
        /// </summary>
        public string RedoMenuItem { get { return parentViewModel.RedoMenuItem; } }

        /// <summary>
        /// やり直しのメニューアイテムのショートカットキータイトル
        /// </summary>
        public string RedoMenuItemShortcut { get { return parentViewModel.RedoMenuItemShortcut; } }

        /// <summary>
        /// 小さくするのメニューアイテムタイトル
        /// </summary>
        public string LiteralSmallermenuItem { get { return parentViewModel.LiteralSmallermenuItem; } }

        /// <summary>
        /// 小さくするのメニューアイテムのショートカットキータイトル
        /// </summary>
        public string LiteralSmallermenuItemShortcut { get { return parentViewModel.LiteralSmallermenuItemShortcut; } }

        /// <summary>
        /// 大きくするのメニューアイテムタイトル
        /// </summary>
        public string LiteralLargermenuItem { get { return parentViewModel.LiteralLargermenuItem; } }

        /// <summary>
        /// 大きくするのメニューアイテムのショートカットキータイトル
        /// </summary>
        public string LiteralLargermenuItemShortcut { get { return parentViewModel.LiteralLargermenuItemShortcut; } }

        /// <summary>
        /// 表示先鋭化(1)のメニューアイテムタイトル
        /// </summary>
        public string DisplaySharp1 { get { return parentViewModel.DisplaySharp1; } }

        /// <summary>
        /// 上位グループに挿入ボタンの処理
        /// </summary>
        public ICommand ShowInsertSeparatorGroupCommand
        {
            get
            {
                // Same pattern with INSERT_GROUP, for which ShowEditSeparatorWindow clears the
                // dialog content before opening it.
                _Command = new RelayCommand((param) =>
                    this.ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.INSERT_GROUP));

                return _Command;
            }
        }

        /// <summary>
        /// 分離紙を挿入ボタンの処理
        /// </summary>
        public ICommand ShowAddSeparatorCommand
        {
            get
            {
                // Same pattern with ADD mode, which also opens the dialog with empty content.
                _Command = new RelayCommand((param) =>
                    this.ShowEditSeparatorWindow(Const.SEPARATOR_EDIT_MODE.ADD));

                return _Command;
            }
        }

        /// <summary>
        /// 分離紙貼り付けボタンの処理
        /// </summary>
        public ICommand PasteToSepCommand
        {
            get
            {
                // Delegates to PasteToSeparator, which checks the parent and the separator index
                // before asking the parent to paste.
                _Command = new RelayCommand((param) => this.PasteToSeparator());

                return _Command;
            }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// iSepIndex:分離紙index
        /// </summary>
        /// <param name="iSepIndex"></param>
        public ScanThumbnailLineViewModel(int iSepIndex)
        {
            // Builds a line for a separator known only by its index: it sets the empty collection,
            // shows the cover, then fetches the separator text. Any failure is logged and the
            // partly filled object is still returned.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Assigned through the property, so the ItemsSource and DocumentPages
                // notifications fire even during construction.
                ItemsSource = new ObservableCollection<ScanThumbnailItemViewModel>();

                // 分離紙表示時は見えるように ユーザ編集欄のセパレータカバー表示
                CoverVisibility = System.Windows.Visibility.Visible;

                // getInformation(int) catches its own exceptions. A failed lookup therefore leaves
                // iSepIndex at 0 and DocumentName null instead of reaching the catch below.
                getInformation(iSepIndex);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailLineViewModel.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ItemsSourse:コレクションの先頭画像アイテム
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="docViewModel"></param>
        public ScanThumbnailLineViewModel(int startIndex, ScanThumbnailItemViewModel docViewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Only the two page-based constructors set StartIndex; the separator-index
                // constructor leaves it at 0.
                StartIndex = startIndex;

                ItemsSource = new ObservableCollection<ScanThumbnailItemViewModel>();

                // Takes the name and separator index from the page item instead of an index
                // argument. The cover is collapsed after this call, and because the call catches
                // its own failures, that happens even when the lookup fails.
                getInformation(docViewModel);

                // 分離紙表示時は見えないように ユーザ編集欄のセパレータカバーを周さない
                CoverVisibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailLineViewModel.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <param name="startIndex"></param>
        /// <param name="itemsSource"></param>
        /// <param name="docViewModel"></param>
        public ScanThumbnailLineViewModel(int startIndex, ObservableCollection<ScanThumbnailItemViewModel> itemsSource, ScanThumbnailItemViewModel docViewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                StartIndex = startIndex;

                // Stores the caller's collection reference, so items added to that collection
                // elsewhere also appear in this line's ItemsSource.
                ItemsSource = itemsSource;

                getInformation(docViewModel);

                // 分離紙表示時は見えないように ユーザ編集欄のセパレータカバーを周さない
                CoverVisibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailLineViewModel.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 分離紙情報取得
        /// 
        /// </summary>
        public void getInformation(int iSepIndex)
        {
            // The channel lookup runs before any field is assigned, so if it throws, DocumentName,
            // SepContent and iSepIndex all keep their previous values.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // 分離紙の内容を取得
                string sepData = ScanChannel.GetSeparatorString(iSepIndex);

                // A null or empty separator string gives only the padded index. The format 0000
                // pads to at least four digits: index 3 with text "Invoice" gives "0003
                // (Invoice)", and with no text gives "0003".
                if (sepData != null && !sepData.Equals(string.Empty))
                {
                    DocumentName = String.Format("{0:0000} ({1})", iSepIndex, sepData);
                }
                else
                {
                    DocumentName = String.Format("{0:0000}", iSepIndex);
                }

                // SepContent keeps the raw text, which may be null, while DocumentName holds the
                // formatted form.
                SepContent = sepData;
                this.iSepIndex = iSepIndex;
            }
            catch (System.ServiceModel.FaultException<PSCProcException> psc)
            {
                // A fault carrying a PSCProcException from the service call is shown to the user
                // through ShowScanErrorMessage and logged with its error code. Any other exception
                // is only logged.
                Utilities.Instance.ShowScanErrorMessage(psc.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", psc.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ページ部分情報取得
        /// 
        /// </summary>
        private void getInformation(ScanThumbnailItemViewModel viewModel)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // 分離紙の内容を取得
                string sepData = viewModel.SeparatorString;

                // The page item's own SeparatorString is preferred. The channel is asked only when
                // that string is null or empty, with documentImageName parsed as the separator
                // index; for example, "0002" parses to 2.
                if (string.IsNullOrEmpty(sepData))
                {
                    // int.Parse throws FormatException on a non-numeric name. The general catch
                    // logs it, and DocumentName, SepContent and iSepIndex stay unset.
                    sepData = ScanChannel.GetSeparatorString(int.Parse(viewModel.documentImageName));
                }

                if ((sepData != null) && (!sepData.Equals(string.Empty)))
                {
                    // Builds the same "name (text)" shape as the index overload, but uses
                    // documentImageName as it is; "0002" with "A" gives "0002 (A)". A four-digit
                    // name therefore still puts the group key in the first four characters.
                    DocumentName = viewModel.documentImageName + " (" + sepData + ")";
                }
                else
                {
                    DocumentName = viewModel.documentImageName;
                }

                // 分離紙の内容を格納
                SepContent = sepData;
                // The index is parsed after DocumentName and SepContent are set. When
                // SeparatorString was non-empty and the name is not numeric, those two end up set
                // but iSepIndex keeps its previous value.
                iSepIndex = int.Parse(viewModel.documentImageName);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> psc)
            {
                Utilities.Instance.ShowScanErrorMessage(psc.Detail, CommonFunc.PROCESS_TYPE.NONE, false);
                LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", psc.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getInformation.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// メニューアイテムを更新する
        /// </summary>
        public void UpdateMenuItem(ScanThumbnailLineView view)
        {
            // Raises change notifications for the passed-through enable states and menu titles so
            // bindings read the parent's current values again. Nothing is stored here, because
            // those getters read from the parent each time.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                OnPropertyChanged("IsAddScanEnabled");
                OnPropertyChanged("IsAssistedAddScanEnabled");
                OnPropertyChanged("IsSepPasteEnabled");
                OnPropertyChanged("IsEditSeparatorEnabled");
                OnPropertyChanged("IsMergeDocEnabled");
                OnPropertyChanged("UndoMenuItem");
                OnPropertyChanged("RedoMenuItem");
                OnPropertyChanged("LiteralSmallermenuItem");
                OnPropertyChanged("LiteralLargermenuItem");
                OnPropertyChanged("IsUndoEnabled");
                OnPropertyChanged("IsRedoEnabled");
                OnPropertyChanged("IsPlusEnabled");
                OnPropertyChanged("IsMinusEnabled");
                OnPropertyChanged("IsDisplaySharp1Enabled");
                OnPropertyChanged("IsDisplaySharp2Enabled");
                OnPropertyChanged("IsDisplaySharp3Enabled");
                OnPropertyChanged("IsPrintEnabled");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateMenuItem.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 分離紙の編集ウインドウの表示
        /// </summary>
        private void ShowEditSeparatorWindow(Util.Const.SEPARATOR_EDIT_MODE sepEditMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // Returns before changing any state when the parent cannot be found.
                if ( parentViewModel == null )
                {
                    LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // 紙間index
                parentViewModel.editSepIndex = iSepIndex;
                // イメージエリアグループのインジケータ付きグループ
                parentViewModel.editingSepLineVM = this;

                // editSepIndex and editingSepLineVM on the parent now point at this line, so only
                // the dialog's initial content depends on the mode.
                switch (sepEditMode)
                {
                    case Util.Const.SEPARATOR_EDIT_MODE.ADD:
                    case Util.Const.SEPARATOR_EDIT_MODE.INSERT_GROUP:
                    case Util.Const.SEPARATOR_EDIT_MODE.INSERT_PAGE:
                        // Modes that create a new separator start the dialog empty.
                        parentViewModel.SeparatorContent = String.Empty;
                        break;
                    case Util.Const.SEPARATOR_EDIT_MODE.EDIT:
                        // EDIT preloads the current separator text, which may be null. Any other
                        // mode leaves the parent's previous SeparatorContent in place.
                        parentViewModel.SeparatorContent = SepContent;
                        break;
                    default:
                        break;
                }

                // The parent opens the dialog only after the index, the line and the initial
                // content have been set above.
                parentViewModel.ShowEditSeparatorWindow(sepEditMode);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowEditSeparatorWindow.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 分離紙への貼り付け
        /// </summary>
        private void PasteToSeparator()
        {
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (parentViewModel == null)
                {
                    return;
                }

                // An index below 1 is not passed on. A line whose getInformation failed keeps the
                // default index 0 and stops here.
                if (iSepIndex < 1)
                {
                    return;
                }

                // The parent performs the paste for this separator's index.
                parentViewModel.PasteToSeparator(iSepIndex);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PasteToSeparator.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// This field initializer runs before any constructor body, so every line starts with the
        /// normal separator brush.
        /// </summary>
        private Brush _sepHeaderBackground = GlobalVariablesModel.m_brushSepNormal;
        /// <summary>
        /// グループチェック
        /// </summary>
        private void IsGroupChecked()
        {
            // Toggles the selection of the pages in this separator's group and highlights its
            // header. If every page of the group is already checked, all of them are unchecked;
            // otherwise the group is checked and every other page unchecked.
            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // The group key is the first four characters of DocumentName, for example "0003" from
            // "0003 (Invoice)". A null or shorter name makes Substring throw, and the catch below
            // only logs it.
            try
            {
                // プロパティの変更通知
                OnPropertyChanged("GroupChecked");

                // 分離紙文書名称を取得
                string strBeforePaperSepName = DocumentName.Substring(0, 4);
                // chk ends up false only when the group has pages and all of them are checked.
                // IsCheckedFlag is set only when no page matches the key.
                bool chk = true;
                bool IsCheckedFlag = false;
                int cntCheck = 0;
                bool IsInsertFlag = false;
                bool backgoundFlag = false;

                List<ScanThumbnailItemViewModel> viewmodels = new List<ScanThumbnailItemViewModel>();
                // Collects the first contiguous run of pages whose documentImageName equals the
                // key and counts the checked ones. The loop breaks at the first non-matching page
                // after a match, so a later run with the same name is left out: with names 0001,
                // 0002, 0002, 0003 and key 0002, the two middle pages are collected.
                foreach (var vm in parentViewModel.itemViewModel)
                {
                    if (vm.documentImageName.Equals(strBeforePaperSepName))
                    {
                        IsInsertFlag = true;
                        viewmodels.Add(vm);
                        if (vm.isChecked == true)
                        {
                            cntCheck++;
                        }
                    }
                    else
                    {
                        if (IsInsertFlag == true)
                        {
                            break;
                        }
                    }
                }
                // Three cases: no matching page, some but not all pages checked (the group gets
                // checked), or all pages checked (the group gets unchecked).
                if (viewmodels.Count == 0)
                {
                    IsCheckedFlag = true;
                }
                else if (cntCheck != viewmodels.Count)
                {
                    chk = true;
                }
                else
                {
                    chk = false;
                }
                // チェックされない場合
                if (chk == false)
                {
                    // Unchecks the group. The focused index is set for each page in turn, so it
                    // ends on the last page's PageVal minus 1; pages "5", "6" and "7" leave it at
                    // 6.
                    foreach (var item in viewmodels)
                    {
                        item.isChecked = chk;
                        parentViewModel.m_iScanItemFocusedIndex = Int32.Parse(item.PageVal) - 1;
                    }
                }
                // チェックされる場合
                else
                {
                    // In this branch either IsInsertFlag or IsCheckedFlag is true, so each page
                    // inside the group is checked and each page outside it is unchecked. With no
                    // matching page at all, every page ends up unchecked.
                    foreach (var vm in parentViewModel.itemViewModel)
                    {
                        if (vm.documentImageName.Equals(strBeforePaperSepName))
                        {
                            vm.isChecked = chk;
                        }
                        else
                        {
                            if ((IsInsertFlag == true) || (IsCheckedFlag == true))
                            {
                                vm.isChecked = !chk;
                            }
                        }
                    }
                }
                // 分離紙の選択背景変更
                {
                    // Repaints every line's header. Only lines with this iSepIndex and GroupStart
                    // set can get m_brushSepOver; all other lines are reset to m_brushSepNormal.
                    for (int iLine = 0; iLine < parentViewModel.linedItemsSource.Count; iLine++)
                    {
                        if (parentViewModel.linedItemsSource[iLine].iSepIndex == this.iSepIndex &&
                            parentViewModel.linedItemsSource[iLine].GroupStart == true)
                        {
                            // IsCheckedFlag can only be true while chk is still true, so this
                            // branch covers both the checking case and the no-pages case.
                            // GroupCheckedIndex records the line's position in linedItemsSource.
                            if (chk == true || IsCheckedFlag == true)
                            {
                                // 選択中の分離紙Index
                                parentViewModel.GroupCheckedIndex = iLine;
                                // 選択
                                if (IsCheckedFlag == true)
                                {
                                    // With no matching pages the header toggles. A header already
                                    // holding the shared m_brushSepOver instance goes back to
                                    // normal; otherwise it is highlighted and backgoundFlag is
                                    // set.
                                    if (parentViewModel.linedItemsSource[iLine].SepHeaderBackground == TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_brushSepOver)
                                    {
                                        parentViewModel.linedItemsSource[iLine].SepHeaderBackground = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_brushSepNormal;
                                    }
                                    else
                                    {
                                        backgoundFlag = true;
                                        parentViewModel.linedItemsSource[iLine].SepHeaderBackground = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_brushSepOver;
                                    }
                                }
                                else
                                {
                                    // When the group has just been checked, the header is always
                                    // highlighted.
                                    backgoundFlag = true;
                                    parentViewModel.linedItemsSource[iLine].SepHeaderBackground = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_brushSepOver;
                                }
                            }
                            else
                            {
                                // 非選択
                                parentViewModel.linedItemsSource[iLine].SepHeaderBackground = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_brushSepNormal;
                            }

                        }
                        else
                        {
                            // 非選択
                            parentViewModel.linedItemsSource[iLine].SepHeaderBackground = TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.m_brushSepNormal;
                        }
                    }
                    // Called once after the repaint, with 1 and a flag saying whether a header was
                    // highlighted in this pass. backgoundFlag stays false when the group was
                    // unchecked or when a header was toggled back to normal.
                    parentViewModel.CountCheckedDocuments(1, backgoundFlag);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to IsGroupChecked.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanThumbnailLineViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
