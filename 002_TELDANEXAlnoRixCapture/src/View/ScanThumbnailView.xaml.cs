/*
 * Shows scanned pages as a grid of thumbnails and turns mouse, touch, wheel and keyboard input
 * into selection, drag-and-drop, scrolling and zoom requests for the view model. On load it
 * creates a ScanThumbnailViewModel and fills it, either by taking pages over from another open
 * view or by loading them itself. It then registers the view model in the workspace and attaches
 * keyboard, window-size and right-click handlers, which an Unloaded delegate detaches again. Mouse
 * and touch on the grid draw a rubber-band rectangle whose final bounds go to the shared
 * DragAndDropController, while pressing and moving on a checked item starts a WPF drag of every
 * checked item, shown with stacked adorner ghosts. PageUp/PageDown drive a 50 ms DispatcherTimer
 * that keeps scrolling while the key is held. The drag, key and timer fields are shared across
 * these handlers, so InitHandler has to run after the view model exists.
 */
namespace TELDANEX.AlnoRix.Capture.View
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Threading;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.View.Controller;
    using TELDANEX.AlnoRix.Capture.View.UIParts;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    public partial class ScanThumbnailView : UserControl
    {
        /// <summary>
        /// ScanThumbnailViewModel({参照} ScanThumbnailViewModel)を取得します。
        /// </summary>
        /// <returns>ScanThumbnailViewModel。</returns>
        public ScanThumbnailViewModel VM
        {
            // Uses an as-cast, so this is null before WindowLoaded sets the DataContext or when
            // the DataContext is some other type. Many handlers below cast DataContext directly
            // instead; in that case they throw inside their try blocks and the failure is only
            // logged.
            get { return this.DataContext as ScanThumbnailViewModel; }
        }

        /// <remarks>最後のタップ時刻。ドラッグを判定するために使用する。</remarks>
        DateTime lastTapTime = DateTime.MinValue;

        /// <remarks>ドラッグ選択開始の座標。</remarks>
        Point previousPoint = new Point(0, 0);
        /// <remarks>ドラッグ選択の現在座標。</remarks>
        Point CurrentPosition = new Point(0, 0);
        /// <remarks>SizeChangedEventHandler.</remarks>
        private SizeChangedEventHandler sizeChangedEventHandler;
        /// <remarks>MouseButtonEventHandler.</remarks>
        private MouseButtonEventHandler handlerPrevMouseRightButtonUp;
        /// <remarks>KeyEventHandler.</remarks>
        private KeyEventHandler handlerKeyUp;
        /// <remarks>KeyEventHandler.</remarks>
        private KeyEventHandler handlerPreviewKeyDown;
        /// <remarks>KeyEventHandler.</remarks>
        private KeyEventHandler handlerKeyDown;
        /// <remarks>timerEvent.</remarks>
        private EventHandler timerEvent;
        /// <remarks>DispatcherTimer.</remarks>
        private System.Windows.Threading.DispatcherTimer timer;
        /// <remarks>DragAndDropController.</remarks>
        DragAndDropController dadController;
        /// <remarks>PageUpスクロールフラグ.</remarks>
        bool doScrollUp = false;
        /// <remarks>PageDownスクロールフラグ.</remarks>
        bool doScrollDown = false;
        /// <remarks>キー押下スクロールの継続時間.</remarks>
        int timerDuration = 0;
        /// <remarks>Ctrl+Wheel検知.</remarks>
        public bool bCtrlPressed = false;
        /// <remarks>前回のウィンドウサイズ.</remarks>
        private Size oldRenderSize;
        /// <remarks>前回のサムネイルペイン横幅.</remarks>
        private double oldImageListSize;
        /// <remarks>ドラッグ選択中フラグ.</remarks>
        public bool dragSelectionMode;
        /// <remarks>ドラッグ対象のアイテム.</remarks>
        private ListBoxItem dragItem;
        /// <remarks>ドラッグ開始座標.</remarks>
        private Point dragStartPos;
        /// <remarks>ドラッグ中に表示するアイテム.</remarks>
        private DragAdorner dragGhost;
        /// <remarks>ドラッグ中に表示するアイテムのコレクション.</remarks>
        private ObservableCollection<DragAdorner> dragGhostCollection;
        /// <remarks>タッチダウン検知.</remarks>
        private bool TouchDownFlag;

        /// <summary>
        /// ScanThumbnailView({参照} ScanThumbnailView)を初期化します。
        /// </summary>
        /// <since>5.7.0</since>
        public ScanThumbnailView()
        {
            // The constructor only hooks Loaded. The view model, the data load and every
            // window-level handler are created in WindowLoaded, so no input handling in this
            // control works until the control has been loaded.
            try
            {
                InitializeComponent();
                // Loaded can fire again if the control leaves the visual tree and is added back.
                // WindowLoaded then runs in full again: it creates a new view model and attaches a
                // new set of handlers.
                this.Loaded += new RoutedEventHandler(WindowLoaded);
            }
            catch (Exception ex)
            {
                // A failure here is only logged. The control may be left without its XAML parts or
                // without the Loaded hook, and in the second case WindowLoaded never runs.
                LoggerPSC.Default.Error(string.Format("Failed to ScanThumbnailView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// InitHandlerの初期化します。
        /// </summary>
        /// <since>5.7.0</since>
        private void InitHandler()
        {
            // Every handler is first stored in a field and only then attached. This lets the
            // Unloaded delegate remove exactly the same delegate instances later; a lambda
            // attached inline could not be detached.
            try
            {
                // The keyboard and size handlers hang on the application's main window, not on
                // this control, so they see keys typed anywhere in that window. If the main window
                // is not a MainWindow, win is null and the first dereference throws into the outer
                // catch.
                MainWindow win = Application.Current.MainWindow as MainWindow;
                // The Unloaded delegate is registered before any handler is created. If
                // InitHandler fails part way, unloading still cleans up whatever was attached up
                // to that point.
                this.Unloaded += delegate
                {
                    // Each removal is guarded because a handler field is still null when
                    // InitHandler threw before assigning it.
                    if (this.sizeChangedEventHandler != null)
                    {
                        win.SizeChanged -= this.sizeChangedEventHandler;
                    }

                    if (this.handlerPrevMouseRightButtonUp != null)
                    {
                        this.PreviewMouseRightButtonUp -= this.handlerPrevMouseRightButtonUp;
                    }

                    if (this.handlerKeyUp != null)
                    {
                        win.KeyUp -= this.handlerKeyUp;
                    }

                    if (this.handlerKeyDown != null)
                    {
                        win.KeyDown -= this.handlerKeyDown;
                    }

                    if (this.handlerPreviewKeyDown != null)
                    {
                        win.PreviewKeyDown -= this.handlerPreviewKeyDown;
                    }

                    // The timer only exists once a key press has passed the busy check in the
                    // preview handler, so it can still be null here. Its Tick handler is removed
                    // and the reference dropped, so a reloaded view builds a new timer.
                    if (this.timer != null)
                    {
                        if (this.timerEvent != null)
                        {
                            this.timer.Tick -= this.timerEvent;
                        }

                        this.timer = null;
                    }
                };

                // ウィンドウのサイズが変わったときのイベントリスナー
                this.sizeChangedEventHandler = (_, e) =>
                {
                    // The list is passed as sender and null as the event args. viewer_SizeChanged
                    // ignores both and reads the sizes directly from the main window and the list.
                    this.viewer_SizeChanged(this.list, null);
                };

                win.SizeChanged += this.sizeChangedEventHandler;

                // マウス右クリックでのマルチストリーム表示の更新
                this.handlerPrevMouseRightButtonUp = (s, e) =>
                {
                    // Runs on every right-button release anywhere inside this control, because
                    // preview events tunnel down from it. It rebuilds the display-switch buttons
                    // and menu items from the view model's current maximum stream count.
                    this.UpdateMultiStream(((ScanThumbnailViewModel)this.DataContext).m_iMaxMultiStreamNum);
                };
                // Attached to this control itself, unlike the key and size handlers, which are
                // attached to the main window.
                this.PreviewMouseRightButtonUp += this.handlerPrevMouseRightButtonUp;

                this.handlerKeyUp = (s, e) =>
                {
                    // Releasing any key clears both modifier flags, not only releasing Ctrl or
                    // Shift. For example, holding Ctrl and releasing an arrow key turns Ctrl+wheel
                    // zooming off until the next Ctrl key-down event sets the flag again.
                    this.bCtrlPressed = false;
                    ((ScanThumbnailViewModel)this.DataContext).bIsCtrlOrShiftPressed = false;
                    var scrollViewer = GetScrollViewer(this.list);

                    // Releasing PageUp or PageDown only clears its flag. The timer keeps running
                    // and stops itself on its next tick once neither flag is set.
                    if (e.Key == Key.Prior)
                    {
                        this.doScrollUp = false;
                    }
                    else if (e.Key == Key.Next)
                    {
                        this.doScrollDown = false;
                    }
                };
                // KeyUp bubbles, so this runs after any handler inside the window that receives
                // the release, as long as that handler does not mark it handled.
                win.KeyUp += this.handlerKeyUp;

                // Runs in the bubbling phase, after handlerPreviewKeyDown has already processed
                // the same key press.
                this.handlerKeyDown = delegate(object s, KeyEventArgs e)
                {
                    try
                    {
                        // ビジー状態の時は、キー操作で選択を移動できない様にする (2013.04.23)
                        if (this.VM == null ||
                            this.VM.itemViewModel == null ||
                            this.VM.itemViewModel.Count == 0 ||
                            this.VM.IsSeparatorWinVisible ||
                            win.VM.AnimationVisibility ||
                            win.VM.EventBlockVisibility ||
                            App.mainWin != null &&
                            App.mainWin.VM != null &&
                            App.mainWin.VM.AnimationVisibility)
                        {
                            // Besides the checks the preview handler makes, this one also looks at
                            // App.mainWin's animation state. When that animation is the only busy
                            // signal, the preview handler still sends arrows and Space to
                            // KeyboardSelect, but this handler returns without marking them
                            // handled.
                            return;
                        }

                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Space:
                            case System.Windows.Input.Key.Left:
                            case System.Windows.Input.Key.Up:
                            case System.Windows.Input.Key.Right:
                            case System.Windows.Input.Key.Down:
                                // Arrows and Space have already been turned into a selection move
                                // by the preview handler. Marking them handled keeps handlers that
                                // run after this one, and that respect Handled, from acting on the
                                // same key again.
                                e.Handled = true;
                                break;
                            // Shift or Ctrl going down tells the view model that a multi-select
                            // modifier is held. handlerKeyUp clears the flag on any key release.
                            case System.Windows.Input.Key.LeftShift:
                            case System.Windows.Input.Key.RightShift:
                            case System.Windows.Input.Key.LeftCtrl:
                            case System.Windows.Input.Key.RightCtrl:
                                ((ScanThumbnailViewModel)this.DataContext).bIsCtrlOrShiftPressed = true;
                                break;
                            // PageUp, PageDown, End and Home are listed here but do nothing in
                            // this handler. The PageUp/PageDown scrolling is done in the preview
                            // handler.
                            case System.Windows.Input.Key.Prior:
                                break;
                            case System.Windows.Input.Key.Next:
                                break;
                            case System.Windows.Input.Key.End:
                                break;
                            case System.Windows.Input.Key.Home:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
                    }
                };
                win.KeyDown += this.handlerKeyDown;

                // Tunnels, so it runs before handlerKeyDown. Grid_PreviewKeyDown is called before
                // the busy check, so Ctrl shortcuts such as Undo, Cut and Select All fire even
                // while the view is busy or empty. The zoom shortcuts in Slider_PreviewKeyDown run
                // only after that check has passed.
                this.handlerPreviewKeyDown = delegate(object s, KeyEventArgs e)
                {
                    try
                    {
                        this.Grid_PreviewKeyDown(s, e);
                        // Cleared on every key down and set again only when the key is Ctrl
                        // itself. So Ctrl followed by another key, such as Ctrl+Z, leaves
                        // Ctrl+wheel zoom off until the next Ctrl key-down.
                        this.bCtrlPressed = false;

                        // ビジー状態の時は、キー操作で選択を移動できない様にする (2013.04.23)
                        if (this.VM == null ||
                            this.VM.itemViewModel == null ||
                            this.VM.itemViewModel.Count == 0 ||
                            this.VM.IsSeparatorWinVisible ||
                            win.VM.AnimationVisibility ||
                            win.VM.EventBlockVisibility)
                        {
                            return;
                        }

                        // The timer is created lazily on the first key press that passes the busy
                        // check, at Normal priority with a 50 ms interval. InitHandler assigns
                        // timerEvent before it returns, so by the time any key arrives, Tick is
                        // given the real handler.
                        if (this.timer == null)
                        {
                            this.timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
                            this.timer.Tick += this.timerEvent;
                            this.timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                        }

                        // Whether the main window itself holds keyboard focus is passed as
                        // KeyboardSelect's second argument.
                        IInputElement ie = System.Windows.Input.Keyboard.FocusedElement;
                        ScrollViewer sv = GetScrollViewer(this.list) as ScrollViewer;

                        switch (e.Key)
                        {
                            case System.Windows.Input.Key.Prior:
                                // Scrolls one step right away, and the timer then takes over.
                                // Keyboard auto-repeat comes back through here: each repeat
                                // scrolls one more step and resets timerDuration to 0, so the
                                // timer's delayed stepping does not begin while repeats keep
                                // arriving.
                                sv.ScrollToVerticalOffset(sv.VerticalOffset - 1);
                                this.doScrollUp = true;
                                this.doScrollDown = false;
                                this.timerDuration = 0;
                                this.timer.Start();
                                break;
                            // Mirror of PageUp. Clearing doScrollUp means a quick switch from one
                            // key to the other reverses the direction on the next tick.
                            case System.Windows.Input.Key.Next:
                                sv.ScrollToVerticalOffset(sv.VerticalOffset + 1);
                                this.doScrollDown = true;
                                this.doScrollUp = false;
                                this.timerDuration = 0;
                                this.timer.Start();
                                break;
                            case System.Windows.Input.Key.Space:
                            case System.Windows.Input.Key.Left:
                            case System.Windows.Input.Key.Up:
                            case System.Windows.Input.Key.Right:
                            case System.Windows.Input.Key.Down:
                                // Space and the four arrows are handed to the view model, which
                                // decides how the selection changes. handlerKeyDown later marks
                                // these keys handled.
                                VM.KeyboardSelect(e.Key, (ie as MainWindow) != null);
                                break;
                            case System.Windows.Input.Key.LeftCtrl:
                            case System.Windows.Input.Key.RightCtrl:
                                // Only a Ctrl key down arms Ctrl+wheel zoom, and the clear at the
                                // top of this handler disarms it on any other key.
                                this.bCtrlPressed = true;
                                break;
                            case System.Windows.Input.Key.End:
                                break;
                            case System.Windows.Input.Key.Home:
                                break;
                        }

                        // Zoom shortcuts are checked last and only when the busy check passed. A
                        // key bound to a toolbar command and to a zoom entry therefore runs both
                        // in one press.
                        this.Slider_PreviewKeyDown(s, e);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to IsPasteEnabled.ErrorCode:{0}", ex.Message));
                    }
                };
                win.PreviewKeyDown += this.handlerPreviewKeyDown;

                // Runs every 50 ms while the timer is enabled. With a key held, timerDuration
                // grows by 50 per tick until it is above 500: starting from 0 that takes 11 ticks
                // (reaching 550). From the 12th tick the list scrolls one step per tick, about 20
                // steps a second, until handlerKeyUp clears the flag.
                this.timerEvent = delegate(object s, EventArgs e)
                {
                    ScrollViewer sv = GetScrollViewer(this.list) as ScrollViewer;

                    // The preview handler clears the opposite flag on every press, so at most one
                    // direction is active. The up branch is tested first.
                    if (this.doScrollUp)
                    {
                        if (this.timerDuration > 500)
                        {
                            sv.ScrollToVerticalOffset(sv.VerticalOffset - 1);
                        }
                        else
                        {
                            this.timerDuration += 50;
                        }
                    }
                    else if (this.doScrollDown)
                    {
                        if (this.timerDuration > 500)
                        {
                            sv.ScrollToVerticalOffset(sv.VerticalOffset + 1);
                        }
                        else
                        {
                            this.timerDuration += 50;
                        }
                    }
                    else
                    {
                        // With neither flag set the timer stops itself. It is started again by the
                        // next PageUp/PageDown press.
                        this.timer.Stop();
                    }
                };
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to IsPasteEnabled.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// WindowLoadedの初期化します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Each run builds a new view model and either loads it fully or gives up. Only a
            // successful load registers the view model, makes the toolbar buttons unfocusable,
            // schedules the focus and scroll work, and attaches the handlers.
            try
            {
                // A fresh view model replaces any earlier one on every Loaded. It gets its
                // back-reference to this view before any loading, so loading code in the view
                // model can already reach the view.
                this.DataContext = new ScanThumbnailViewModel(true);
                if (this.VM != null)
                {
                    this.VM.view = this;
                }

                // ドラッグ＆ドロップ・コントローラの生成
                dadController = DragAndDropController.singleton();

                // If any of the four views is already registered in the workspace, the pages are
                // taken over from it. Otherwise the view model loads them itself. Both calls
                // return false when there is nothing to show.
                bool isReady = false;
                if (WorkSpaceInstance.Instance.getBrowseView() != null ||
                    WorkSpaceInstance.Instance.getThumbnailView() != null ||
                    WorkSpaceInstance.Instance.getFullPageView() != null ||
                    WorkSpaceInstance.Instance.getTwoPageView() != null)
                {
                    isReady = ((ScanThumbnailViewModel)this.DataContext).LoadFromOtherView();
                }
                else
                {
                    isReady = ((ScanThumbnailViewModel)this.DataContext).LoadAndSetView();
                }

                // 読込みできなかった場合は終了する
                if (!isReady)
                {
                    // 表示を行わないため、メモリを開放する。
                    WorkSpaceInstance.Instance.ReleaseMemory();
                    // On failure the workspace memory is released and the method stops here. The
                    // view model is then not registered, the buttons stay focusable, and no
                    // keyboard, size or unload handler is attached.
                    return;
                }

                // ワークスペースに保持
                WorkSpaceInstance.Instance.setThumbnailView(this.VM);

                // ボタンのスペースバー操作を制御するため、Focusableをfalseにする
                SetBtnFocusable();

                // ムービングアニメーション中はロードがされないことになっているので、ロード完了時に実施する
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    // SystemIdle is the lowest dispatcher priority, so the focus call runs after
                    // all other pending work, including the moving animation mentioned above. It
                    // is scheduled only when stream 1 is current. The lambda ignores its string
                    // argument; String.Empty is passed only to satisfy Action<string>.
                    App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action<string>(s =>
                    {
                        // メインウィンドウをフォーカスする。
                        Application.Current.MainWindow.Focus();

                    }), String.Empty);
                }

                // 選択していた項目まで自動スクロールさせる。
                this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Input,
                    new Action(() =>
                {
                    // Input priority is lower than Loaded and Render, so ScrollView runs after the
                    // pending layout and render passes. By then the line containers it scrolls to
                    // can exist.
                    this.ScrollView();
                }));

                // 項目がある場合は完了ボタンにフォーカスする
                if (this.list != null && this.list.Items != null && this.list.Items.Count > 0)
                {
                    // Only done when the list has at least one item; with an empty list, keyboard
                    // focus is left where it is. btnCompleteBatch is not in SetBtnFocusable's
                    // list, so it can still take focus.
                    btnCompleteBatch.Focus();
                }

                // Handlers are attached only after a successful load. A failed load never
                // intercepts the main window's keys, resizes or right clicks.
                InitHandler();

                this.VM.ShortcutKeyInitial();
            }
            catch (Exception ex)
            {
                // Anything thrown after the view model was created is only logged. Steps later in
                // the sequence, such as attaching the handlers, may then never have run.
                LoggerPSC.Default.Error(string.Format("Failed to WindowLoaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// パネルのボタンをフォーカス不可にします。
        /// </summary>
        public void SetBtnFocusable()
        {
            // Keeps the toolbar buttons listed here out of keyboard focus. Space, which the
            // main-window preview handler sends to KeyboardSelect, is then not also taken as a
            // click on a focused button. Each assignment runs in order, so one missing part stops
            // the rest and is logged.
            try
            {
                // スキャンパネル
                btnReAddScan.Focusable = false;
                btnAssistedAddScan.Focusable = false;
                btnReplaceScan.Focusable = false;
                btnAssistedReplaceScan.Focusable = false;
                btnAfterScanCorrection.Focusable = false;
                // 回転パネル
                btnReRotate.Focusable = false;
                btnRotateNegative90.Focusable = false;
                btnRotate180.Focusable = false;
                // 編集パネル
                btnReDelete.Focusable = false;
                btnReCut.Focusable = false;
                btnReCopy.Focusable = false;
                btnRePaste.Focusable = false;
                btnSplitDoc.Focusable = false;
                btnMergeDoc.Focusable = false;
                // マークパネル
                btnReMark.Focusable = false;
                btnUnmark.Focusable = false;
                // Undo/Redoパネル
                btnReUndo.Focusable = false;
                btnRedo.Focusable = false;
                // 画面切替パネル
                btnBrowseView.Focusable = false;
                btnBrowseThumbnailView.Focusable = false;
                btnBrowseFullPageView.Focusable = false;
                btnBrowseTwoPageView.Focusable = false;
                //フィットパネル
                checkBoxFitToScale.Focusable = false;
                checkReBoxFitToWidth.Focusable = false;
                checkBoxFitToWhole.Focusable = false;
                //フィルタOFF/マークパネル
                btnReFilterOff.Focusable = false;
                btnFilterMultifeed.Focusable = false;
                btnFilterAIQC.Focusable = false;
                btnFilterBlankPage.Focusable = false;
                btnFilterMarkView.Focusable = false;
                btnFilterUnindexed.Focusable = false;
                // 表示切替パネル
                btnDisplaySharp11.Focusable = false;
                btnDisplaySharp21.Focusable = false;
                btnDisplaySharp31.Focusable = false;
                //ファイルパネル
                btnReInsertFile.Focusable = false;
                btnPrint.Focusable = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetBtnFocusable.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マルチストリーム数に応じて表示切替ボタンとメニューを更新します。
        /// </summary>
        /// <param name="iMaxMultiNum">最大マルチストリーム数。</param>
        public void UpdateMultiStream(int iMaxMultiNum)
        {
            // Starts from a clean state: all nine display buttons and all three menu items are
            // collapsed. Then only the button row for the current display mode is shown again, up
            // to the given count.
            try
            {
                this.btnDisplaySharp11.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp12.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp13.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp21.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp22.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp23.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp31.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp32.Visibility = Visibility.Collapsed;
                this.btnDisplaySharp33.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage1.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage2.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage3.Visibility = Visibility.Collapsed;

                // Example: in mode DISPLAYSHARP2 with iMaxMultiNum 2, btnDisplaySharp21 and 22 and
                // menu pages 1 and 2 are shown, and DisplaySharp2ViewHeight ends at 68 (34 per
                // visible button). A count of 0 or less shows nothing and leaves the height
                // property unchanged. A count above 3 behaves like 3.
                if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP1)
                {
                    // Each step overwrites the height property with the running total, so the last
                    // step taken decides the final value.
                    if (iMaxMultiNum >= 1)
                    {
                        this.btnDisplaySharp11.Height = 34;
                        this.btnDisplaySharp11.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage1.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp1ViewHeight = 34;
                    }
                    if (iMaxMultiNum >= 2)
                    {
                        this.btnDisplaySharp12.Height = 34;
                        this.btnDisplaySharp12.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage2.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp1ViewHeight = 34 + 34;
                    }
                    if (iMaxMultiNum >= 3)
                    {
                        this.btnDisplaySharp13.Height = 34;
                        this.btnDisplaySharp13.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage3.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp1ViewHeight = 34 + 34 + 34;
                    }
                }
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP2)
                {
                    // Same pattern for the second display mode. Only this mode's buttons and its
                    // DisplaySharp2ViewHeight are changed.
                    if (iMaxMultiNum >= 1)
                    {
                        this.btnDisplaySharp21.Height = 34;
                        this.btnDisplaySharp21.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage1.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp2ViewHeight = 34;
                    }
                    if (iMaxMultiNum >= 2)
                    {
                        this.btnDisplaySharp22.Height = 34;
                        this.btnDisplaySharp22.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage2.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp2ViewHeight = 34 + 34;
                    }
                    if (iMaxMultiNum >= 3)
                    {
                        this.btnDisplaySharp23.Height = 34;
                        this.btnDisplaySharp23.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage3.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp2ViewHeight = 34 + 34 + 34;
                    }
                }
                else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP3)
                {
                    // Same pattern for the third display mode. Any mode other than the three
                    // leaves every button and menu item collapsed.
                    if (iMaxMultiNum >= 1)
                    {
                        this.btnDisplaySharp31.Height = 34;
                        this.btnDisplaySharp31.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage1.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp3ViewHeight = 34;
                    }
                    if (iMaxMultiNum >= 2)
                    {
                        this.btnDisplaySharp32.Height = 34;
                        this.btnDisplaySharp32.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage2.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp3ViewHeight = 34 + 34;
                    }
                    if (iMaxMultiNum >= 3)
                    {
                        this.btnDisplaySharp33.Height = 34;
                        this.btnDisplaySharp33.Visibility = Visibility.Visible;
                        this.menuItem_DisplayPage3.Visibility = Visibility.Visible;
                        ((ScanThumbnailViewModel)this.DataContext).DisplaySharp3ViewHeight = 34 + 34 + 34;
                    }
                }

                // Check marks are handled separately from visibility. The menu item for the
                // current stream number is checked even if the count above hid it, and a stream
                // number outside 1 to 3 leaves none checked.
                this.menuItem_DisplayPage1.IsChecked = false;
                this.menuItem_DisplayPage2.IsChecked = false;
                this.menuItem_DisplayPage3.IsChecked = false;

                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    this.menuItem_DisplayPage1.IsChecked = true;
                }
                else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 2)
                {
                    this.menuItem_DisplayPage2.IsChecked = true;
                }
                else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 3)
                {
                    this.menuItem_DisplayPage3.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                // A failure part way is only logged, which can leave some buttons collapsed and
                // the check marks as they were.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateMultiStream.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ウィンドウサイズ算出を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} SizeChangedEventArgs)。</param>
        /// <since>5.7.0</since>
        public void viewer_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Called for main-window resizes through the stored size handler. It sets the list
            // height and the image row height from the window height, then recomputes the columns
            // per line.
            try
            {
                MainWindow win = Application.Current.MainWindow as MainWindow;
                // Returns early when neither the main window size nor the list width has changed
                // since the last pass. oldImageListSize is written by refreshLineWidth, so a
                // slider change, which also calls refreshLineWidth, updates it too.
                if (win.RenderSize == this.oldRenderSize && this.oldImageListSize == this.list.ActualWidth)
                {
                    return;
                }

                // Stored before the heights are applied, so a failure further down still counts
                // this size as handled next time.
                this.oldRenderSize = win.RenderSize;

                //リストボックスの高さを変更
                double newListBoxHeight = win.RenderSize.Height - 263;
                // Example: an 800-unit tall window gives a list height of 537. A window shorter
                // than 263 would give a negative value, so the list falls back to 490 instead.
                if (newListBoxHeight < 0)
                {
                    newListBoxHeight = 490; //規定値を単純に割り当て
                }

                this.list.Height = newListBoxHeight;

                //画像一覧行の高さを変更
                double newListBoxRowHeight = win.RenderSize.Height - 193;

                // The grid row uses an offset of 193, which is 70 less than the list's 263. An
                // 800-tall window therefore gives a row of 607. Unlike the list height, no
                // fallback is applied to this value.
                this.ImageViewList.Height = new GridLength(newListBoxRowHeight);

                // 一行あたりの列数を更新する
                refreshLineWidth();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to viewer_SizeChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 行幅初期化を行います。
        /// </summary>
        private void refreshLineWidth()
        {
            // Derives the number of thumbnails per line from the list's current width and the size
            // slider. It is shared by viewer_SizeChanged and valueChanged.
            try
            {
                MainWindow win = Application.Current.MainWindow as MainWindow;

                // サムネイルペインの横幅
                double viewerWidth = this.list.ActualWidth;

                // Saved before the column count is computed, so viewer_SizeChanged can later tell
                // whether the list width has changed.
                this.oldImageListSize = viewerWidth;

                // 大きさ調整用スライダーで現定められているサムネイルの横幅
                double itemWidth = this.VM.SliderValue + 9;

                // 一行あたりの列数
                int newUnitCount = (int)(viewerWidth / itemWidth);

                // Example: a list 900 wide with SliderValue 141 gives 900 / 150 = 6.0, so 6
                // thumbnails per line; each thumbnail counts as SliderValue plus 9. Fractions are
                // truncated toward zero, and a list narrower than one thumbnail gives 0.
                this.VM.UnitCount = newUnitCount;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to refreshLineWidth.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスダウンイベントでドラッグ処理を開始します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseButtonEventArgs)。</param>
        /// <since>6.3.0</since>
        public void grid_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Starts a rubber-band selection on a left press. The press is recorded even when it
            // does not start a band, and the rectangle is reset to zero size.
            try
            {
                // Without the shared controller there is nowhere to send the band, so no band is
                // ever started.
                if (this.dadController == null)
                {
                    return;
                }

                // While an item drag is running, the band is cancelled, so an item drag and a band
                // selection never run at the same time.
                if (this.dadController.DraggingMode)
                {
                    this.dragSelectionMode = false;
                    return;
                }

                // Recorded before the bounds checks, so even a press outside the selectable area
                // restarts the 300 ms window that the up handlers measure.
                this.lastTapTime = DateTime.Now;

                IInputElement element = sender as IInputElement;
                // Taken relative to the element the handler is attached to. The move and up
                // handlers use the same sender, so all band points share one coordinate space.
                this.previousPoint = e.GetPosition(element);

                // A band is not started for presses left of 0, in the right-most 20 units of the
                // list width, above 0, or more than 40 units below the list height. Example: with
                // a 600 by 400 list, a press at X 590 or at Y 450 is ignored.
                if (this.previousPoint.X < 0 || this.previousPoint.X > ((int)this.list.ActualWidth - 20))
                {
                    return;
                }

                if (this.previousPoint.Y < 0 || this.previousPoint.Y > ((int)this.list.ActualHeight + 40))
                {
                    return;
                }

                this.dragSelectionMode = true;

                // Reset rectangle on MouseDown.
                this.selectionRectangle.Width = 0;
                // The rectangle is shown with zero size. Its Margin still holds the last band's
                // position until the first mouse move places it again.
                this.selectionRectangle.Height = 0;
                this.selectionRectangle.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスがグリッドから離れた際にステータスバー表示をクリアします。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseEventArgs)。</param>
        private void grid_PreviewMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Fires when the pointer leaves the grid. It undoes the OTHERVIEW status that
            // grid_PreviewMouseMove sets on every move.
            try
            {
                // フォーカスがはずれた際にステータスバー表示をクリア
                this.VM.SetStatusMessage(-1, Const.STATUSMSGFLG.EMPTYVIEW, string.Empty, 0);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewMouseLeave.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスムーブイベントで選択状態を更新します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseEventArgs)。</param>
        private void grid_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The status bar is set to OTHERVIEW on every move, before any drag check, so this
            // happens even when no band is active.
            try
            {
                // ステータスバー制御
                VM.SetStatusMessage(-1, Const.STATUSMSGFLG.OTHERVIEW, string.Empty, 0);

                if (this.dadController == null)
                {
                    return;
                }

                // Same cancellation as in mouse-down: an item drag that starts in the middle of a
                // band ends the band.
                if (this.dadController.DraggingMode)
                {
                    this.dragSelectionMode = false;
                    return;
                }

                // Moves without an active band only hide the rectangle.
                if (!this.dragSelectionMode)
                {
                    this.selectionRectangle.Visibility = Visibility.Collapsed;
                    return;
                }

                IInputElement element = sender as IInputElement;

                // The move point is clamped into the same box that mouse-down accepts: X from 0 to
                // list width minus 20, and Y from 0 to list height plus 40. Example: with a
                // 600-wide list, a move to X 700 is drawn at 580.
                this.CurrentPosition = e.GetPosition(element);
                if (this.CurrentPosition.X < 0)
                {
                    this.CurrentPosition.X = 0;
                }
                else if (this.CurrentPosition.X > ((int)this.list.ActualWidth - 20))
                {
                    this.CurrentPosition.X = (int)this.list.ActualWidth - 20;
                }

                if (this.CurrentPosition.Y < 0)
                {
                    this.CurrentPosition.Y = 0;
                }
                else if (this.CurrentPosition.Y > (int)this.list.ActualHeight + 40)
                {
                    this.CurrentPosition.Y = (int)this.list.ActualHeight + 40;
                }

                // The rectangle is always spanned from the press point to the clamped current
                // point.
                this.UpdateDragSelectionRect(this.previousPoint, this.CurrentPosition);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewMouseMove.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスアップイベントで選択処理を確定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseEventArgs)。</param>
        private void grid_PreviewMouseUp(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Ends a mouse band. Only presses held longer than 300 ms with band mode still on
            // produce a selection area.
            try
            {
                if (this.dadController == null)
                {
                    return;
                }

                DateTime tap = DateTime.Now;
                // Milliseconds since the last left press on the grid. Because lastTapTime starts
                // at DateTime.MinValue, this value is huge if no press has been recorded yet.
                double tapTiming = (tap - this.lastTapTime).TotalMilliseconds;

                // A quick click of 300 ms or less is not treated as a band, so the list's own
                // click handling decides the selection.
                if (tapTiming > 300 && this.dragSelectionMode)
                {
                    IInputElement element = sender as IInputElement;
                    this.CurrentPosition = e.GetPosition(element);
                    // A band whose end point equals its start point is ignored. Otherwise the
                    // existing selection is cleared and the rectangle is handed to the controller.
                    // Rect orders the corners, so dragging up-left works the same as down-right.
                    // The up point is used as it is, without the clamping applied on move.
                    if (this.CurrentPosition != this.previousPoint)
                    {
                        ((ScanThumbnailViewModel)this.DataContext).ClearAll();
                        this.dadController.MouseDragArea = new Rect(this.previousPoint, this.CurrentPosition);
                    }
                }

                // Band mode and the rectangle are reset on every release, including quick clicks.
                // Handled stays false, so the list still sees the release.
                this.dragSelectionMode = false;
                this.selectionRectangle.Visibility = Visibility.Collapsed;
                e.Handled = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewMouseUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// タッチ開始時のドラッグ初期値を作成します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void grid_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Places and shows a zero-size rectangle at the touch point. This handler neither
            // switches band mode on nor records lastTapTime.
            try
            {
                Object o = e.OriginalSource;
                // The test matches only when the original source is exactly a ScrollBar instance;
                // a touch on one of its inner parts has a different type and passes through.
                if (o.GetType().Equals(typeof(System.Windows.Controls.Primitives.ScrollBar)))
                {
                    return;
                }

                System.Windows.Point pos;
                IInputElement element = sender as IInputElement;
                // The point is taken relative to the sender, the same space grid_PreviewTouchMove
                // uses for the band's other corner.
                pos = new System.Windows.Point(e.GetTouchPoint(element).Position.X, e.GetTouchPoint(element).Position.Y);

                this.selectionRectangle.Margin = new Thickness(pos.X, pos.Y, 0, 0);
                this.selectionRectangle.Width = 0;
                this.selectionRectangle.Height = 0;

                this.previousPoint.X = pos.X;
                this.previousPoint.Y = pos.Y;
                this.selectionRectangle.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewTouchDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// タッチ移動時の制御を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void grid_PreviewTouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            try
            {
                // If a band is active, it is resized to the finger. Otherwise, if a list item was
                // touched, the move is treated as a possible item drag. Unlike the mouse path,
                // touch points are not clamped.
                if (this.dragSelectionMode)
                {
                    IInputElement element = sender as IInputElement;
                    this.CurrentPosition = new Point(e.GetTouchPoint(element).Position.X, e.GetTouchPoint(element).Position.Y);
                    this.UpdateDragSelectionRect(this.previousPoint, this.CurrentPosition);
                }
                else if (this.TouchDownFlag)
                {
                    // The sender here is the grid, not the item. listBoxItem_PreviewTouchMove
                    // finds the item under the finger by hit-testing every generated item itself.
                    this.listBoxItem_PreviewTouchMove(sender, e);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewTouchMove.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// タッチを検知しドラッグの幅を確定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void grid_PreviewTouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Touch counterpart of grid_PreviewMouseUp. It hands the band to the controller under
            // the same 300 ms rule.
            try
            {
                if (this.dadController == null)
                {
                    return;
                }

                DateTime tap = DateTime.Now;
                double tapTiming = (tap - this.lastTapTime).TotalMilliseconds;

                // lastTapTime is written only by the grid's mouse-down handler, so the 300 ms here
                // is measured from the last recorded mouse press. Unlike the mouse path, the
                // selection is not cleared first, and band mode is left on.
                if (tapTiming > 300 && this.dragSelectionMode)
                {
                    IInputElement element = sender as IInputElement;
                    this.CurrentPosition = new Point(e.GetTouchPoint(element).Position.X, e.GetTouchPoint(element).Position.Y);
                    this.dadController.MouseDragArea = new Rect(this.previousPoint, this.CurrentPosition);
                }

                // The rectangle is hidden on every touch release. Handled stays false, so the
                // element below still receives it.
                this.selectionRectangle.Visibility = Visibility.Collapsed;
                e.Handled = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to grid_PreviewTouchUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ドラッグ選択範囲を示す枠を作成します。
        /// </summary>
        /// <param name="pt1">座標1({参照} POINT)。</param>
        /// <param name="pt2">座標2({参照} POINT)。</param>
        private void UpdateDragSelectionRect(System.Windows.Point pt1, System.Windows.Point pt2)
        {
            // Rect(pt1, pt2) normalises the corners. For example, pt1 (100, 80) and pt2 (40, 20)
            // give X 40, Y 20, width 60 and height 60, so the rectangle is placed through its
            // top-left Margin and sized by the absolute distances.
            try
            {
                Rect dragRect = new Rect(pt1, pt2);

                this.selectionRectangle.Margin = new Thickness(dragRect.X, dragRect.Y, 0, 0);
                this.selectionRectangle.Width = dragRect.Width;
                this.selectionRectangle.Height = dragRect.Height;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateDragSelectionRect.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// タッチ開始時のドラッグ初期値を作成します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void list_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // The touch start on the list itself. This is the only touch handler that switches
            // band mode on.
            try
            {
                Object o = e.OriginalSource;
                // Same exact-type ScrollBar test as grid_PreviewTouchDown.
                if (o.GetType().Equals(typeof(System.Windows.Controls.Primitives.ScrollBar)))
                {
                    return;
                }

                System.Windows.Point pos;
                ListBox element = sender as ListBox;
                // The point is taken relative to the list, while the grid handlers use the grid.
                // Both write previousPoint, so the handler that runs last decides where the band
                // starts.
                pos = new System.Windows.Point(e.GetTouchPoint(element).Position.X, e.GetTouchPoint(element).Position.Y);

                // listBoxItem_PreviewTouchDown sets band mode back to false, so a touch that
                // starts on an item ends up in the item-drag path or in band mode, depending on
                // which handler runs last.
                this.dragSelectionMode = true;
                this.selectionRectangle.Margin = new Thickness(pos.X, pos.Y, 0, 0);
                this.selectionRectangle.Width = 0;
                this.selectionRectangle.Height = 0;

                this.previousPoint.X = pos.X;
                this.previousPoint.Y = pos.Y;
                this.selectionRectangle.Visibility = Visibility.Visible;
                this.dragSelectionMode = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to list_PreviewTouchDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// タッチを確定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void list_PreviewTouchUp(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Ends a touch on the list. No rectangle is passed to the controller on this path.
            try
            {
                DateTime tap = DateTime.Now;
                double tapTiming = (tap - this.lastTapTime).TotalMilliseconds;

                // Less than 300 ms since lastTapTime cancels the band and hides the rectangle.
                // Because lastTapTime is written only by the grid's mouse-down handler, the timing
                // reflects the last recorded mouse press.
                if (tapTiming < 300)
                {
                    this.dragSelectionMode = false;
                    this.selectionRectangle.Visibility = Visibility.Collapsed;
                    e.Handled = false;
                    return;
                }

                // For a longer touch in band mode, the end point is stored and selectedItem ends
                // the band.
                if (this.dragSelectionMode)
                {
                    ListBox element = sender as ListBox;
                    this.CurrentPosition = new Point(e.GetTouchPoint(element).Position.X, e.GetTouchPoint(element).Position.Y);
                    this.selectedItem();
                    e.Handled = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to list_PreviewTouchUp.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// リストの初期状態を取得します。
        /// </summary>
        /// <param name="itemsControl">コントロール。</param>
        /// <param name="index">位置。</param>
        /// <returns>コンテナ({参照} DependencyObject|未選択={参照} null)。</returns>
        private DependencyObject getContainerItem(ItemsControl itemsControl, int index)
        {
            // Returns the container for an index of the given ItemsControl, or null when
            // containers are not ready, the container is not realised, or the lookup throws.
            DependencyObject dependencyObject = null;

            try
            {
                ItemContainerGenerator ig = itemsControl.ItemContainerGenerator;
                // Containers exist only once the generator has finished. Before that, for example
                // right after the items change, this returns null without asking for one.
                if (ig.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    return null;
                }

                try
                {
                    // ContainerFromIndex returns null for an index with no realised container,
                    // such as a virtualised off-screen row. Any exception from it is also turned
                    // into null.
                    dependencyObject = ig.ContainerFromIndex(index);
                }
                catch (Exception)
                {
                    dependencyObject = null;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to getContainerItem.ErrorCode:{0}", ex.Message));
            }

            return dependencyObject;
        }

        /// <summary>
        /// 選択状態を確定します。
        /// </summary>
        private void selectedItem()
        {
            // Ends a touch band: band mode is cleared and the rectangle hidden. The view model's
            // selection is not changed here.
            try
            {
                this.dragSelectionMode = false;
                this.selectionRectangle.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to selectedItem.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// タッチ開始時のドラッグ初期値を作成します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void listBoxItem_PreviewTouchDown(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Starts the touch path for an item drag. It records the touched item and the point on
            // it, and switches the grid's touch moves over to the item-drag path.
            try
            {
                // listBoxItem_PreviewTouchMove only starts a drag when the item under the finger
                // is still this one.
                this.dragItem = sender as System.Windows.Controls.ListBoxItem;
                this.dragStartPos = new Point(e.GetTouchPoint(this.dragItem).Position.X, e.GetTouchPoint(this.dragItem).Position.Y);
                // TouchDownFlag routes later grid touch moves to listBoxItem_PreviewTouchMove.
                // Band mode is switched off so those moves do not resize the rectangle.
                this.TouchDownFlag = true;
                this.dragSelectionMode = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to listBoxItem_PreviewTouchDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// リストドラッグアイテムを移動します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} TouchEventArgs)。</param>
        /// <since>6.3.0</since>
        private void listBoxItem_PreviewTouchMove(object sender, System.Windows.Input.TouchEventArgs e)
        {
            // Touch counterpart of listBoxItem_PreviewMouseMove. The item is found by hit-testing
            // rather than taken from sender.
            try
            {
                // When no item is hit, GetCurrentModel returns a new detached ListBoxItem whose
                // DataContext is null, so the cast below gives null and nothing happens.
                ListBoxItem lbi = GetCurrentModel(e.GetTouchPoint);
                if (lbi != null)
                {
                    ScanThumbnailItemViewModel selectedModel = lbi.DataContext as ScanThumbnailItemViewModel;

                    // 未選択なら無視
                    if (selectedModel != null)
                    {
                        // A drag can only start from a checked item. Touching an unchecked one
                        // also clears TouchDownFlag, so the rest of this touch no longer takes the
                        // item-drag path.
                        if (selectedModel.isChecked == false)
                        {
                            this.TouchDownFlag = false;
                            return;
                        }

                        int selectedIndex = selectedModel.IndexItem;
                        ObservableCollection<ScanThumbnailItemViewModel> selectedObject =
                            new ObservableCollection<ScanThumbnailItemViewModel>();

                        // No drag starts while a ghost from a running drag exists, or when the
                        // finger is over a different item than the one first touched.
                        if (this.dragGhost == null && this.dragItem == lbi)
                        {
                            // Taken relative to the item, the same space as dragStartPos, so
                            // CommonDragLogic can compare the two for the drag threshold.
                            System.Windows.Point lbiP = new System.Windows.Point(e.GetTouchPoint(lbi).Position.X, e.GetTouchPoint(lbi).Position.Y);
                            this.CommonDragLogic(lbiP, lbi, selectedObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to listBoxItem_PreviewTouchMove.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// リストボックスアイテムを取得します。
        /// </summary>
        /// <param name="index">番目。</param>
        /// <returns>リストボックスアイテム({参照} ListBoxItem|該当しない={参照} null)。</returns>
        private ListBoxItem GetListBoxItem(int index)
        {
            // Narrows getContainerItem's result for this list to a ListBoxItem; anything else,
            // including null, comes back as null.
            return getContainerItem(this.list, index) as ListBoxItem;
        }

        /// <summary>
        /// タッチ位置にあるリストボックスアイテムを取得します。
        /// </summary>
        /// <param name="getPosition">ポジション({参照} globalPoint)</param>
        /// <returns>リストボックスアイテム({参照} ListBoxItem)。</returns>
        private ListBoxItem GetCurrentModel(GetPositionDelegate getPosition)
        {
            // model and sourceList are filled in but not read; only currentModel is returned.
            int model = -1;
            ObservableCollection<ScanThumbnailItemViewModel> sourceList = ((ScanThumbnailViewModel)this.DataContext).itemViewModel;
            // The default result is a new ListBoxItem, not null. It is returned when no generated
            // item contains the point or when an exception is caught.
            ListBoxItem currentModel = new ListBoxItem();
            try
            {
                // Items are tested in index order and the first hit wins. An item whose container
                // is not generated is skipped.
                for (var i = 0; i < this.list.Items.Count; i++)
                {
                    ListBoxItem lbi = this.GetListBoxItem(i);
                    if (lbi != null && this.IsTouchTarget(lbi, getPosition))
                    {
                        model = i;
                        currentModel = this.GetListBoxItem(model);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCurrentModel.ErrorCode:{0}", ex.Message));
            }

            return currentModel;
        }

        /// <summary>
        /// リストボックスにタッチイベントが該当しているか確認します。
        /// </summary>
        /// <param name="target">ターゲット({参照} Visual)。</param>
        /// <param name="getPosition">ポジション({参照} globalPoint)。</param>
        /// <returns>対象({参照} true={参照} false)。</returns>
        private bool IsTouchTarget(Visual target, GetPositionDelegate getPosition)
        {
            // The item's rendered bounds, including descendants that draw outside its layout box,
            // in its own coordinates. The touch point is also taken relative to the item, so both
            // are in the same space.
            Rect region = VisualTreeHelper.GetDescendantBounds(target);
            Point point = getPosition((IInputElement)target).Position;
            Point p = new Point(point.X, getPosition((IInputElement)target).Position.Y);
            // Rect.Contains includes the edges, so a point exactly on the border counts as a hit.
            return region.Contains(p);
        }

        /// <summary>
        /// マウスダウンイベントでドラッグ処理の準備を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseEventArgs)。</param>
        /// <since>6.3.0</since>
        private void listBoxItem_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Prepares a mouse item drag on a left press over an item. The drag itself starts in
            // listBoxItem_PreviewMouseMove once the pointer has moved far enough.
            try
            {
                if (this.dadController != null)
                {
                    // The shared controller is pointed at this list and its adorner layer on each
                    // press, so the view that received the last press is the one the controller
                    // works with.
                    this.dadController.adornerLayer = AdornerLayer.GetAdornerLayer(this.list);
                    this.dadController.baseListBox = this.list;
                }

                ListBoxItem item = sender as ListBoxItem;

                if (item != null)
                {
                    // The pressed item is made non-focusable, so clicking a thumbnail does not
                    // move keyboard focus onto it. The item stays non-focusable afterwards.
                    item.Focusable = false;
                    this.dragItem = item;
                    // Recorded relative to the item, the same space the move handler uses for the
                    // drag threshold.
                    this.dragStartPos = e.GetPosition(item);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to listBoxItem_PreviewMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスムーブイベントでドラッグ処理を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseEventArgs)。</param>
        /// <since>6.3.0</since>
        private void listBoxItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Starts a mouse drag from a checked item once the move passes the system drag
            // threshold. All drag work is done in CommonDragLogic.
            try
            {
                ListBoxItem item = sender as ListBoxItem;

                if (item != null)
                {
                    ScanThumbnailItemViewModel selectedModel = item.DataContext as ScanThumbnailItemViewModel;
                    if (selectedModel != null)
                    {
                        // 未選択なら無視
                        if (selectedModel.isChecked == false)
                        {
                            // Moving over an unchecked item never starts a drag. It also clears
                            // TouchDownFlag, which the touch path uses.
                            this.TouchDownFlag = false;
                            return;
                        }

                        int selectedIndex = selectedModel.IndexItem;
                        ObservableCollection<ScanThumbnailItemViewModel> selectedObject =
                            new ObservableCollection<ScanThumbnailItemViewModel>();

                        // A drag needs the left button still held, no ghost from a running drag,
                        // and the pointer over the same item that was pressed. DoDragDrop blocks
                        // inside CommonDragLogic, and dragGhost stays non-null until it returns.
                        if (e.LeftButton == MouseButtonState.Pressed && this.dragGhost == null && this.dragItem == item)
                        {
                            System.Windows.Point lbiP = e.GetPosition(item);
                            this.CommonDragLogic(lbiP, item, selectedObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to listBoxItem_PreviewMouseMove.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ドラッグ管理処理を行います。
        /// </summary>
        /// <param name="nowPos">現在座標。</param>
        /// <param name="lbi">リストボックスアイテム。</param>
        /// <param name="selectedObject">選択オブジェクト。</param>
        private void CommonDragLogic(System.Windows.Point nowPos, ListBoxItem lbi, ObservableCollection<ScanThumbnailItemViewModel> selectedObject)
        {
            // Collects the checked items, builds the adorner ghosts, runs a blocking WPF drag with
            // the checked items as data and Move as the effect, then removes the ghosts and resets
            // the drag state.
            try
            {
                ObservableCollection<ScanThumbnailItemViewModel> sourceList = ((ScanThumbnailViewModel)this.DataContext).itemViewModel;
                // A new ghost collection is created on every call, even when the threshold below
                // is not reached.
                this.dragGhostCollection = new ObservableCollection<DragAdorner>();

                // ドラッグを開始すると判断する位置に達しているか判定する。
                // 達していなければドラッグ開始は行わない。
                if (Math.Abs(nowPos.X - this.dragStartPos.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(nowPos.Y - this.dragStartPos.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Reached only once the pointer has moved past the system minimum drag
                    // distance on either axis from dragStartPos. The list accepts drops only
                    // during this drag; AllowDrop is switched off again after DoDragDrop returns.
                    this.list.AllowDrop = true;

                    // ドラッグ中に表示するアイテムを作成する
                    int selectCount = 0;
                    // Checked items are collected in list order. The count test sits inside the
                    // loop, so the drag is abandoned as soon as the running count reaches total
                    // minus 1. With 5 items, it returns at the fourth checked item even when all 5
                    // are checked. A single unchecked item gives 0 == 0 and returns; a single
                    // checked item counts 1 and goes on to drag.
                    foreach (ScanThumbnailItemViewModel model in sourceList)
                    {
                        if (model.isChecked == true)
                        {
                            selectedObject.Add(model);
                            selectCount++;
                        }

                        // 選択数が全件数-1に達した場合は、ドラッグを行わない
                        if (selectCount == sourceList.Count() - 1)
                        {
                            return;
                        }
                    }

                    AdornerLayer aLayer = AdornerLayer.GetAdornerLayer(this.list);
                    {
                        // The value passed as top starts at 0.8 and drops by 0.2 for each checked
                        // item, so the first ghosts get 0.8, 0.6, 0.4. Each ghost is stored in
                        // dragGhostCollection before the test but added to the layer only after
                        // it. The ghost whose step brings top to 0 or below is collected but never
                        // shown, and later items get no ghost.
                        double top = 0.8;
                        // 選択中のアイテムを、不透明度を下げながら重ねて表示する
                        foreach (ScanThumbnailItemViewModel item in selectedObject)
                        {
                            // The container is looked up by the item's IndexItem in this list.
                            ListBoxItem lbiTemp = this.GetListBoxItem(item.IndexItem);

                            // ドラッグ中に表示するアイテムを作成しコレクションに保存しておく
                            this.dragGhost = new DragAdorner(this.list, lbiTemp, top, this.dragStartPos);
                            this.dragGhostCollection.Add(this.dragGhost);

                            top = top - 0.2;

                            if (top <= 0.0)
                            {
                                break;
                            }

                            // ドラッグ時に背景に表示する選択状態のアイテムを表示する
                            aLayer.Add(this.dragGhost);
                        }

                        // ドラッグを開始し、ドロップ／ドラッグ中止したら、このStatementに抜ける
                        DragDrop.DoDragDrop(lbi, selectedObject, DragDropEffects.Move);

                        // ドラッグ終了時（＝ドロップ時）にアイテムを削除する。
                        foreach (DragAdorner dragItem in this.dragGhostCollection)
                        {
                            // Runs only after DoDragDrop has returned. WPF runs the whole drag in
                            // a nested loop, so any Drop handlers have already run when the ghosts
                            // are removed.
                            aLayer.Remove(dragItem);
                        }

                        // Clearing dragGhost and dragItem lets the move handlers start the next
                        // drag, which still needs a fresh press on an item.
                        this.dragGhost = null;
                        this.dragItem = null;

                        this.list.AllowDrop = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CommonDragLogic.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 最終選択項目まで自動スクロールさせます。
        /// </summary>
        public void ScrollViewToLastCheckedItem()
        {
            // Scrolls the list to the last line that holds a checked thumbnail. It does nothing
            // without a view model, without lines, or without a checked item.
            try
            {
                bool find = false;
                if (this.VM == null)
                {
                    return;
                }

                if (this.VM.linedItemsSource == null)
                {
                    return;
                }

                // 最終行から選択行を検索する。
                int n = this.VM.linedItemsSource.Count - 1;
                while (n > -1)
                {
                    foreach (var model in this.VM.linedItemsSource[n].ItemsSource)
                    {
                        if (model.isChecked == true)
                        {
                            find = true;
                            break;
                        }
                    }

                    if (find)
                    {
                        break;
                    }

                    n--;
                }

                if (n < 0 || n > this.VM.linedItemsSource.Count - 1)
                {
                    return;
                }

                // ScrollIntoView is given the line view model, so the list scrolls by whole lines,
                // not by single thumbnails.
                this.list.ScrollIntoView(this.VM.linedItemsSource[n]);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScrollViewToLastCheckedItem.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 先頭選択項目まで自動スクロールさせます。
        /// </summary>
        public void ScrollView()
        {
            // Scrolls the list to the first line that holds a checked thumbnail. WindowLoaded
            // queues it at Input priority so the lines are laid out first.
            int n = 0;
            bool find = false;
            try
            {
                if (this.VM == null)
                {
                    return;
                }

                if (this.VM.linedItemsSource == null)
                {
                    return;
                }

                foreach (var line in this.VM.linedItemsSource)
                {
                    foreach (var model in line.ItemsSource)
                    {
                        if (model.isChecked == true)
                        {
                            find = true;
                            break;
                        }
                    }

                    if (find)
                    {
                        break;
                    }

                    n++;
                }

                if (n < 0 || n > this.VM.linedItemsSource.Count - 1)
                {
                    return;
                }

                // As in ScrollViewToLastCheckedItem, the whole line is brought into view.
                this.list.ScrollIntoView(this.VM.linedItemsSource[n]);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScrollView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ドロップ後にアイテム一覧を再設定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} DragEventArgs)。</param>
        /// <since>6.3.0</since>
        private void listBox_Drop(object sender, DragEventArgs e)
        {
            // The drop data is not read here. The current collection is assigned back to
            // itemViewModel, which runs that property's setter again on the same instance.
            try
            {
                ObservableCollection<ScanThumbnailItemViewModel> currentList = ((ScanThumbnailViewModel)this.DataContext).itemViewModel;
                ((ScanThumbnailViewModel)this.DataContext).itemViewModel = currentList;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to listBox_Drop.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マウスホイールでスクロールし、Ctrl+マウスホイールでサムネイルの大きさを変更します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseWheelEventArgs)。</param>
        public void ListBox_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel either scrolls the list by one step or, while bCtrlPressed is set, changes
            // the thumbnail size.
            try
            {
                double wheelDelta = e.Delta; // 変動数(+120, or -120)

                // Plain wheel: one offset step per event, whatever the size of the delta. A
                // positive delta scrolls up and anything else scrolls down, so a delta of 0
                // scrolls down.
                if (!this.bCtrlPressed)
                {
                    ScrollViewer scroller = GetScrollViewer(this.list) as ScrollViewer;
                    double scrollbarPosition = 0;

                    if (scroller != null)
                    {
                        scrollbarPosition = scroller.VerticalOffset; // 初期（現在）位置
                    }

                    double newPosition = scrollbarPosition; // 変動後の位置

                    if (wheelDelta > 0) // ホイールアップの場合
                    {
                        newPosition = scrollbarPosition - 1;
                    }
                    else
                    {
                        newPosition = scrollbarPosition + 1;
                    }

                    // ScrollViewer keeps the offset within its range, so stepping past the top or
                    // the bottom has no effect.
                    scroller.ScrollToVerticalOffset(newPosition);

                    return;
                }

                // ホイールダウン(-)の場合、サムネイルサイズを縮小する
                // ホイールアップ(+)の場合、サムネイルサイズを拡大する
                if (wheelDelta < 0)
                {
                    // With Ctrl held, a negative delta shrinks the thumbnails through SliderMinus
                    // and any other delta enlarges them through SliderPlus.
                    // DragScrollViewer.bIsCanScroll is turned off around each call and turned back
                    // on afterwards.
                    DragScrollViewer.bIsCanScroll = false;
                    ((ScanThumbnailViewModel)this.DataContext).SliderMinus();
                    DragScrollViewer.bIsCanScroll = true;
                }
                else
                {
                    DragScrollViewer.bIsCanScroll = false;
                    ((ScanThumbnailViewModel)this.DataContext).SliderPlus();
                    DragScrollViewer.bIsCanScroll = true;
                }

                return;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ListBox_MouseWheel.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// メインの背景部分をクリックした際に、パネルの表示を解除します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} MouseEventArgs)。</param>
        private void MainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any mouse button pressed on the main background reaches this handler, not only the
            // left one. PNL_NONE is the value passed for no panel.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_NONE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MainGrid_MouseDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ビジュアルツリーからScrollViewerを検索します。
        /// </summary>
        /// <param name="o">DependencyObject。</param>
        /// <returns>DependencyObject。</returns>
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Depth-first search of the visual tree in child order, returning the first
            // ScrollViewer found. The object itself counts, so passing a ScrollViewer returns it.
            // When nothing is found, for example before the list's template is applied, the result
            // is null.
            try
            {
                if (o is ScrollViewer)
                {
                    return o;
                }

                // VisualTreeHelper throws for an object that is not a visual. The catch then logs
                // the error and the method falls through to return null.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
                {
                    var child = VisualTreeHelper.GetChild(o, i);

                    var result = GetScrollViewer(child);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetScrollViewer.ErrorCode:{0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// 値を設定します。
        /// </summary>
        private void valueChanged(object sender, RoutedEventArgs e)
        {
            // Runs when the size slider changes. It pushes the new value into the view model,
            // recomputes the columns, and keeps the first checked thumbnail in view.
            try
            {
                // The slider value goes to the view model first, then refreshLineWidth computes
                // UnitCount from it. The cursor search below runs only after both.
                this.VM.SetSliderValue();
                this.refreshLineWidth();

                // 調整後、サムネイルの選択カーソルを見失わないようにする
                ObservableCollection<ScanThumbnailItemViewModel> sourceList = ((ScanThumbnailViewModel)this.DataContext).itemViewModel;
                int idx = 0;

                // 選択されていたカーソルを取得する
                ScanThumbnailItemViewModel checkedModel = null;
                if (sourceList != null)
                {
                    // 選択状態を取得する
                    foreach (ScanThumbnailItemViewModel model in sourceList)
                    {
                        // Only the first checked item in list order is followed; later checked
                        // items are ignored.
                        if (model.isChecked == true)
                        {
                            checkedModel = model;
                            break;
                        }

                        idx++;
                    }
                }

                // 見失った場合、通常のViewの挙動に任せる
                if (checkedModel == null)
                {
                    return;
                }

                // 見つけたら、そのサムネイルがある行までスクロールさせる
                idx = 0;
                // Lines are scanned in order for the one whose ItemsSource contains that exact
                // item object. If no line does, nothing scrolls.
                foreach (ScanThumbnailLineViewModel lvm in ((ScanThumbnailViewModel)this.DataContext).linedItemsSource)
                {
                    if (lvm.ItemsSource.Contains(checkedModel))
                    {
                        this.list.ScrollIntoView(lvm);
                        break;
                    }

                    idx++;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to valueChanged.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：スキャンパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void ScanPanelChecked(object sender, RoutedEventArgs e)
        {
            // Like every Checked handler below, this one only forwards its own process type to
            // SetStoryboardUnchecked and leaves the panel state to the view model. The direct
            // DataContext cast throws before WindowLoaded has run, and that failure is only
            // logged.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_SCAN);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：アシスト付き読み込みパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void AssistedAddScanPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_ASSISTED_ADD_SCAN);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScanPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：取替えパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void ReplaceScanPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_REPLACE_SCAN);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：アシスト付き取替えパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void AssistedReplaceScanPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_ASSISTED_REPLACE_SCAN);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedReplaceScanPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：読み込み後補正パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.8.0</since>
        private void AfterScanCorrectionPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_AFTER_SCAN_CORRECTION);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：回転パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void RotatePanelChecked(object sender, RoutedEventArgs e)
        {
            // Despite the general name, the type forwarded is PNL_ROTATE_90; the other two
            // rotation handlers forward their own types.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_ROTATE_90);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RotatePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：回転パネル（反時計まわり）の表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void RotateNegative90PanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_ROTATE_NEGATIVE_90);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RotateNegative90PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：回転パネル（180度）の表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void Rotate180PanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_ROTATE_180);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Rotate180PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：編集パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void DeletePanelChecked(object sender, RoutedEventArgs e)
        {
            // The edit-panel toggle forwards PNL_DELETE as its process type.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_DELETE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DeletePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：切取りパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void CutPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_CUT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CutPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：コピーパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void CopyPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_COPY);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CopyPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：貼付けパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void PastePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_PASTE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PastePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：文書分割パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void SplitDocPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_SPLIT_DOC);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SplitDocPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：文書結合パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void MergeDocPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_MERGE_DOC);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MergeDocPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：マークパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void MarkPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_MARK);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MarkPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：マーク解除パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void UnmarkPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_UNMARK);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UnmarkPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：Undo/Redoパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void UndoRedoPanelChecked(object sender, RoutedEventArgs e)
        {
            // The combined Undo/Redo toggle forwards PNL_UNDO, while RedoPanelChecked forwards
            // PNL_REDO separately.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_UNDO);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UndoRedoPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：Redoパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void RedoPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_REDO);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to RedoPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：画面切替パネル「画面」ボタンパネルをクリックした時の動作設定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void BrowsePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_BROWSE_VIEW);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BrowsePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：画面切替パネル「サムネイル」ボタンをクリックした時の動作設定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void ThumbnailPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_THUMBNAIL_VIEW);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ThumbnailPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：画面切替パネル「全ページ」ボタンをクリックした時の動作設定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void FullPagePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FULL_PAGE_VIEW);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FullPagePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：画面切替パネル「両面」ボタンをクリックした時の動作設定します。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void TwoPagePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_TWO_PAGE_VIEW);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to TwoPagePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィットパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void FitToScalePanelChecked(object sender, RoutedEventArgs e)
        {
            // The three fit toggles each forward their own fit type; none of them changes the
            // slider or the column count directly.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FIT_SCALE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToScalePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィットパネル（幅）の表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void FitToWidthPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FIT_WIDTH);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToWidthPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィットパネル（全体）の表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void FitToWholePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FIT_WHOLE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FitToWholePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィルタOFF／マークパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void FilterOffPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILTER_OFF);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FilterOffPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィルタOFF／マーク[マルチフィード]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void MultifeedPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILTER_MULTIFEED);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MultifeedPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィルタOFF／マーク[AIQC]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void AIQCPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILTER_AIQC);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AIQCPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィルタOFF／マーク[白紙ページ]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void BlankPagePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILTER_BLANKPAGE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BlankPagePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィルタOFF／マーク[マーク表示]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void MarkViewPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILTER_MARKVIEW);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MarkViewPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：フィルタOFF／マーク[未検知（読取り不可）]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void UnindexedPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILTER_UNINDEXED);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UnindexedPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：表示切替パネル[マルチストリーム数１]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void DisplaySharp1PanelChecked(object sender, RoutedEventArgs e)
        {
            // The three display-switch toggles forward numbered types; UpdateMultiStream decides
            // which of the matching buttons are visible.
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_DISPLAYSHARP_1);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp1PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：表示切替パネル[マルチストリーム数２]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void DisplaySharp2PanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_DISPLAYSHARP_2);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp2PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：表示切替パネル[マルチストリーム数３]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void DisplaySharp3PanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_DISPLAYSHARP_3);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DisplaySharp3PanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：ファイルパネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void FilePanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_FILE);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to FilePanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Checkedイベント：ファイルパネル[印刷]パネルの表示を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} RoutedEventArgs)。</param>
        /// <since>5.7.0</since>
        private void PrintPanelChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                ((ScanThumbnailViewModel)this.DataContext).SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.PNL_PRINT);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to PrintPanelChecked.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ショートカットキー処理を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} KeyEventArgs)。</param>
        /// <since>5.7.0</since>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handles Ctrl shortcuts for Undo, Redo, Cut, Copy, Paste, Delete and Select All. It
            // is called from the main-window preview key handler before the busy check, so these
            // shortcuts work even while the view is busy.
            try
            {
                string inputKey = string.Empty;
                bool bCtrl = false, bAlt = false;

                // ChangeInputKey turns the key event into a string that is compared with each
                // entry's strShortcutKey, and reports Ctrl and Alt through the ref flags. Only
                // combinations with Ctrl are acted on, and bAlt is not consulted.
                inputKey = Utilities.Instance.ChangeInputKey(inputKey, e, ref bCtrl, ref bAlt);

                if (bCtrl)
                {
                    if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
                    {
                        // Entries are checked in list order; the first one whose function name and
                        // key both match runs and ends the loop. Undo and Redo match in any
                        // stream. Cut, Copy, Paste and Delete match only when stream 1 is current;
                        // in other streams their entries are passed over and the search goes on.
                        foreach (var item in GlobalVariablesModel.settings.shortcutToolbarList)
                        {
                            if (item.strEnglishFunctionItem.Equals("Undo") && inputKey == item.strShortcutKey)
                            {
                                this.VM.Undo();
                                break;
                            }
                            else if (item.strEnglishFunctionItem.Equals("Redo") && inputKey == item.strShortcutKey)
                            {
                                this.VM.Redo();
                                break;
                            }

                            // 下記４つはマルチストリーム1表示時のみ使用可能
                            if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                            {
                                if (item.strEnglishFunctionItem.Equals("Cut") && inputKey == item.strShortcutKey)
                                {
                                    this.VM.Cut();
                                    break;
                                }
                                else if (item.strEnglishFunctionItem.Equals("Copy") && inputKey == item.strShortcutKey)
                                {
                                    this.VM.Copy();
                                    break;
                                }
                                else if (item.strEnglishFunctionItem.Equals("Paste") && inputKey == item.strShortcutKey)
                                {
                                    this.VM.Paste();
                                    break;
                                }
                                else if (item.strEnglishFunctionItem.Equals("Delete") && inputKey == item.strShortcutKey)
                                {
                                    this.VM.Delete();
                                    break;
                                }
                            }
                        }
                    }

                    // Checked independently of the toolbar list, so a key bound in both lists runs
                    // both actions.
                    if (GlobalVariablesModel.settings.shortcutImageOperationList != null && GlobalVariablesModel.settings.shortcutImageOperationList.Count > 0)
                    {
                        foreach (var item in GlobalVariablesModel.settings.shortcutImageOperationList)
                        {
                            // Only the first matching Select All entry runs.
                            if (item.strEnglishFunctionItem.Equals("Select All Image") && inputKey == item.strShortcutKey)
                            {
                                this.VM.SelectAll();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Grid_PreviewKeyDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ズーム処理を行います。
        /// </summary>
        /// <param name="sender">送信元のオブジェクト。</param>
        /// <param name="e">イベントデータ({参照} KeyEventArgs)。</param>
        /// <since>5.7.0</since>
        private void Slider_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handles the Zoom In and Zoom Out shortcuts. The main-window preview key handler
            // calls it last, and only after its busy check has passed.
            try
            {
                string inputKey = string.Empty;
                bool bCtrl = false, bAlt = false;

                // Same key conversion as Grid_PreviewKeyDown. Only the toolbar list is searched,
                // and it calls the same SliderPlus and SliderMinus as Ctrl+wheel.
                inputKey = Utilities.Instance.ChangeInputKey(inputKey, e, ref bCtrl, ref bAlt);
                if (bCtrl)
                {
                    if (GlobalVariablesModel.settings.shortcutToolbarList != null && GlobalVariablesModel.settings.shortcutToolbarList.Count > 0)
                    {
                        foreach (var item in GlobalVariablesModel.settings.shortcutToolbarList)
                        {
                            // The first matching zoom entry wins. A key that also matches a
                            // toolbar command in Grid_PreviewKeyDown runs both actions in one
                            // press.
                            if (item.strEnglishFunctionItem.Equals("Zoom In") && inputKey == item.strShortcutKey)
                            {
                                ((ScanThumbnailViewModel)this.DataContext).SliderPlus();
                                break;
                            }
                            else if (item.strEnglishFunctionItem.Equals("Zoom Out") && inputKey == item.strShortcutKey)
                            {
                                ((ScanThumbnailViewModel)this.DataContext).SliderMinus();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Slider_PreviewKeyDown.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
