/*
 * Code-behind for one line of scan thumbnails under a separator header: it turns mouse, touch and
 * drag-and-drop input on the line's ListBox into calls on ScanThumbnailLineViewModel, its parent
 * ScanThumbnailViewModel and the scan channel. Drag state lives in the shared
 * DragAndDropController singleton. A left-button press records the item and start point, a move
 * past a 10-pixel threshold adds a ghost adorner and runs DragDrop.DoDragDrop, and the drop
 * handlers collect the IndexItem values of the dragged and checked thumbnails and call MoveImage.
 * Rubber-band selection arrives as a weak event from the controller and checks each thumbnail
 * whose bounds lie fully inside the dragged rectangle. Hover and drag-over handlers set each
 * item's AdornerVisible and AdornerVisibleAfter flags to mark the gap before or after a thumbnail,
 * and the vertical-indicator handlers turn a marked gap into a checked indicator that enables
 * document splitting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View.Controller;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ScanThumbnailLineView.xaml の相互作用ロジック
    /// </summary>
    public partial class ScanThumbnailLineView : UserControl, IWeakEventListener
    {
        /// <summary>
        /// Static, so it is shared by every instance. listBoxItem_PreviewMouseMove empties it on
        /// each move and, once all drag checks pass, stores the dragged thumbnail's PageVal.
        /// SetAdornerVisible compares against it so that the dragged thumbnail never shows an
        /// insertion marker for itself.
        /// </summary>
        private static string dragItemPageVal = string.Empty;

        /// <summary>
        /// When CommonFunc.GetLanguageId returns this value, UserControl_Loaded binds select-all to
        /// Ctrl+E; any other value gets Ctrl+A.
        /// </summary>
        private const int SpanishLanguageId = 3082;

        /// <summary>
        /// Kept in a field because removing a handler with -= needs the same delegate instance that
        /// was added. The Unloaded and Loaded lambdas detach and reattach it through this field.
        /// </summary>
        private MouseButtonEventHandler handlerPrevMouseRightButtonUp;
        /// <summary>
        /// Singleton shared by all thumbnail views. It carries the drag state that this control
        /// reads and writes: DraggingItem, DragStartPoint, DraggingMode, DragGhosts,
        /// itemsListThumbnail, baseListBox and adornerLayer.
        /// </summary>
        private DragAndDropController dadController;
        /// <summary>
        /// Set by linedList_DragEnter to the item the drag entered and cleared by
        /// linedList_DragLeave. OnDragOver uses it to keep that item's markers in step with the
        /// pointer.
        /// </summary>
        private ListBoxItem currentEnterItem;

        /// <summary>
        /// スキャンチャネルインタフェースを取得します。
        /// </summary>
        private IScan ScanChannel
        {
            // Each read asks CommunicationTool for the scan process and its channel again. Code
            // that reads ScanChannel several times, as listBox_Drop does with GetPageCount,
            // therefore makes a separate call each time.
            get
            {
                return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").GetScanChannel(true);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScanThumbnailLineView()
        {
            // Any exception during setup is logged and the constructor still returns normally,
            // leaving the control with whichever subscriptions were made before the failure.
            try
            {
                //// レイアウトコンポーネントを初期化
                this.InitializeComponent();

                this.dadController = DragAndDropController.singleton();
                // Registered through the weak event manager, so the long-lived singleton does not
                // keep this control alive; notifications come back through ReceiveWeakEvent.
                DragAndDropController.MouseDragAreaChangedEventManager.AddListener(this.dadController, this);

                // The Unloaded cleanup undoes both subscriptions made in this constructor. If the
                // control is loaded again, the Loaded handler below attaches them again.
                this.Unloaded += (s, e) =>
                {
                    DragAndDropController.MouseDragAreaChangedEventManager.RemoveListener(this.dadController, this);
                    if (this.handlerPrevMouseRightButtonUp != null)
                    {
                        this.PreviewMouseRightButtonUp -= this.handlerPrevMouseRightButtonUp;
                    }
                };

                this.Loaded += (s, e) =>
                {
                    // Removing before adding keeps a single registration, so the first Loaded
                    // after construction, where the constructor has already added the listener,
                    // does not register it twice.
                    DragAndDropController.MouseDragAreaChangedEventManager.RemoveListener(this.dadController, this);
                    DragAndDropController.MouseDragAreaChangedEventManager.AddListener(this.dadController, this);
                    if (this.handlerPrevMouseRightButtonUp != null)
                    {
                        // Same remove-then-add pattern. In C#, -= with a delegate that is not in
                        // the invocation list does nothing, so the handler ends up attached
                        // exactly once.
                        this.PreviewMouseRightButtonUp -= this.handlerPrevMouseRightButtonUp;
                        this.PreviewMouseRightButtonUp += this.handlerPrevMouseRightButtonUp;
                    }
                };

                // Runs on every Loaded, including a reload after Unloaded, after the lambda
                // registered above.
                this.Loaded += new RoutedEventHandler(this.UserControl_Loaded);

                // Refreshes the display-page menu items from the parent view model's
                // m_iMaxMultiStreamNum whenever the right button is released over the control. The
                // direct cast requires DataContext to be a ScanThumbnailLineViewModel at that
                // moment.
                this.handlerPrevMouseRightButtonUp 
                    = (s, e) => { this.UpdateMultiStream(((ScanThumbnailLineViewModel)this.DataContext).parentViewModel.m_iMaxMultiStreamNum); };
                this.PreviewMouseRightButtonUp += this.handlerPrevMouseRightButtonUp;

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to ScanThumbnailLineView.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// メニュー項目を更新します。
        /// </summary>
        public void UpdateMultiStream(int iMaxMultiNum)
        {
            // Visibility and check state are both reset first, so the result depends only on the
            // argument and the global stream number and not on what the menu showed before.
            try
            {
                this.menuItem_DisplayPage1.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage2.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage3.Visibility = Visibility.Collapsed;

                // Shows the first iMaxMultiNum items, capped at three. A value of 2 shows pages 1
                // and 2 and leaves page 3 collapsed, 5 shows all three, and 0 or a negative value
                // leaves all three hidden.
                if (iMaxMultiNum >= 1)
                {
                    this.menuItem_DisplayPage1.Visibility = Visibility.Visible;
                }

                if (iMaxMultiNum >= 2)
                {
                    this.menuItem_DisplayPage2.Visibility = Visibility.Visible;
                }

                if (iMaxMultiNum >= 3)
                {
                    this.menuItem_DisplayPage3.Visibility = Visibility.Visible;
                }

                this.menuItem_DisplayPage1.IsChecked = false;
                this.menuItem_DisplayPage2.IsChecked = false;
                this.menuItem_DisplayPage3.IsChecked = false;

                // One item is checked when the global current stream number is 1, 2 or 3. Any
                // other value leaves all three unchecked, even if they are visible.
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
                LoggerPSC.Default.Error("Failed to UpdateMultiStream.ErrorCode:" + ex.Message);
            }
        }

     
        /// <summary>
        /// Returns the container realized for the given index. It returns null while the generator
        /// has not finished creating containers or when the lookup throws. ReceiveWeakEvent is its
        /// caller, and a null result there ends in that method's catch block.
        /// </summary>
        private DependencyObject getContainerItem(ItemsControl itemsControl, int index)
        {
            DependencyObject reItem = null;
            try
            {
                ItemContainerGenerator generator = itemsControl.ItemContainerGenerator;
                // ContainerFromIndex is used only after generation has completed, so any other
                // generator status yields null at once.
                if (generator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    return null;
                }
                try
                {
                    reItem = generator.ContainerFromIndex(index);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error("Failed to getContainerItem.ErrorCode:" + ex.Message);
                    reItem = null; 
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error("Failed to getContainerItem.ErrorCode:" + e.Message);
            }
            return reItem;
        }

        /// <summary>
        /// 弱い参照リスナーイベントです。
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type type, object sender, EventArgs e)
        {
            // Only drag-area notifications are handled. Returning false tells the weak event
            // manager that this listener did not handle that event type.
            if (type != typeof(DragAndDropController.MouseDragAreaChangedEventManager))
            {
                return false;
            }

            try
            {
                //// ドラッグ領域変更通知。
                DragAndDropController.MouseDragAreaChangedEventArgs args = e as DragAndDropController.MouseDragAreaChangedEventArgs;
                Collection<ScanThumbnailItemViewModel> itemsSource = ((ScanThumbnailLineViewModel)this.DataContext).ItemsSource;

                // iItemIndex advances alongside the foreach, so the n-th view model is paired with
                // the n-th generated container of linedList. This pairing depends on ItemsSource
                // having the same order as the list's items.
                int iItemIndex = 0;
                 
                ListBox parent = Utilities.SearchParentItem<ListBox>(this);
                ScanThumbnailViewModel scanThumbnailViewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;

                foreach (ScanThumbnailItemViewModel itemsView in itemsSource)
                {
                    ListBoxItem i = (ListBoxItem)getContainerItem(this.linedList, iItemIndex);
                    // Maps the item's top-left corner into the enclosing ListBox's coordinate
                    // space and builds the item's bounds there from its actual size.
                    Point point = i.TranslatePoint(new Point(0, 0), parent);
                    Rect myRect = new Rect(point, new Size(i.ActualWidth, i.ActualHeight));

                    // 選択する
                    itemsView.isChecked = args.MouseDragArea.Contains(myRect);

                    if (scanThumbnailViewModel != null)
                    {
                        // The focused index treats PageVal as one-based: a checked thumbnail with
                        // PageVal "5" sets index 4. When several thumbnails are checked, the last
                        // one in line order wins.
                        if (itemsView.isChecked == true && itemsView.isChecked.HasValue == true)
                        {
                            scanThumbnailViewModel.m_iScanItemFocusedIndex = int.Parse(itemsView.PageVal) - 1;
                        }
                    }
                    iItemIndex++;
                }
                if (scanThumbnailViewModel != null)
                {
                    // Called once, after the whole line has been updated, rather than once per
                    // item.
                    scanThumbnailViewModel.CountCheckedDocuments(1, false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to ReceiveWeakEvent.ErrorCode:" + ex.Message);
            }
            // Returns true even when the body failed and only logged the error, so the manager
            // still treats the event as handled.
            return true;
        }

        /// <summary>
        /// 親VIEWを取得する。
        /// </summary>
        public ScanThumbnailView parentView
        {
            get
            {
                // Follows DataContext, then its parentViewModel, then that model's view, returning
                // null if either view-model link is missing. A DataContext of any other type makes
                // the direct cast throw.
                ScanThumbnailLineViewModel lineViewModel = (ScanThumbnailLineViewModel)this.DataContext;
                if (lineViewModel == null)
                {
                    return null;
                }
                ScanThumbnailViewModel viewModel = lineViewModel.parentViewModel;
                if (viewModel == null)
                {
                    return null;
                }
                ScanThumbnailView parentView = viewModel.view;

                return parentView;
            }
        }

        /// <summary>
        /// グリッド上でドロップされた時に呼び出されます。
        /// </summary>
        private void grid_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // A drop on the separator grid moves the dragged thumbnail, together with every
                // other checked thumbnail, into this line's separator group.
                Collection<ScanThumbnailItemViewModel> itemsSource = new Collection<ScanThumbnailItemViewModel>();
                List<int> itemsList = new List<int>();

                // The drag data is the ListBoxItem itself, as passed to DragDrop.DoDragDrop in
                // listBoxItem_PreviewMouseMove. If the data holds no ListBoxItem, the dereference
                // below ends in the catch block and DraggingMode is left unchanged.
                ListBoxItem listBoxItem = e.Data.GetData(typeof(ListBoxItem)) as ListBoxItem;

                //// ドラッグ開始位置のサムネイルならば、対象リストに登録して終了
                ScanThumbnailItemViewModel lbi = listBoxItem.DataContext as ScanThumbnailItemViewModel;
                // The dragged item goes first, and checked items follow without duplicates. For
                // example, dragging IndexItem 4 while items 2 and 4 are checked gives itemsList
                // [4, 2].
                itemsSource.Add(lbi);

                //// 選択中のサムネイルをコレクションに登録
                foreach (ScanThumbnailItemViewModel item in dadController.itemsListThumbnail)
                {
                    if (item.isChecked == true && !itemsSource.Contains(item))
                    {
                        itemsSource.Add(item);
                    }
                }

                //選択中の文書番号コレクションを登録する
                foreach (ScanThumbnailItemViewModel itemView in itemsSource)
                {
                    // A null entry, which occurs when the dragged item's DataContext is not a
                    // ScanThumbnailItemViewModel, is skipped rather than passed on.
                    if (itemView != null)
                    {
                        itemsList.Add(itemView.IndexItem);
                    }
                }

                {
                    //// 対象画像を移動する
                    ScanThumbnailViewModel scanThumbnailViewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;
                    if (scanThumbnailViewModel != null)
                    {
                        // The destination argument here is this line's iSepIndex minus one, not a
                        // page position as in listBox_Drop.
                        scanThumbnailViewModel.MoveImage(((ScanThumbnailLineViewModel)this.DataContext).iSepIndex - 1, itemsList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, false);
                    }
                }

                // Reset only after MoveImage returns normally; an exception leaves DraggingMode as
                // it was.
                dadController.DraggingMode = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to grid_Drop.ErrorCode:" + ex.Message);
            }

        }

        /// <summary>
        /// リストボックス上でドロップされた時に呼び出されます。
        /// </summary>
        private void listBox_Drop(object sender, DragEventArgs e)
        {
            // Without the shared controller there is no selection or drag state to work from, so
            // the drop is ignored.
            if (dadController == null)
            {
                return;
            }

            try
            {

                // All hit tests below use this position in linedList coordinates.
                Point position = e.GetPosition(this.linedList);

                ListBoxItem selectedItem = e.Data.GetData(typeof(ListBoxItem)) as ListBoxItem;

                ScanThumbnailItemViewModel selectItem = selectedItem.DataContext as ScanThumbnailItemViewModel;

                // listBoxItems holds only this line's thumbnails, while itemViewModel is the
                // parent's list of all thumbnails. The code indexes itemViewModel by one-based
                // PageVal, so PageVal "n" refers to itemViewModel[n-1].
                Collection<ScanThumbnailItemViewModel> listBoxItems = DragAndDropController.ItemsSourceThumbnail(this);
                Collection<ScanThumbnailItemViewModel> itemViewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel.itemViewModel;
                Collection<ScanThumbnailItemViewModel> itemsSource = new Collection<ScanThumbnailItemViewModel>();
                List<int> itemsList = new List<int>();
                // Same collection order as in grid_Drop: the dragged item first, then the other
                // checked thumbnails.
                itemsSource.Add(selectItem);

                foreach (ScanThumbnailItemViewModel item in dadController.itemsListThumbnail)
                {
                    if (item.isChecked == true && !itemsSource.Contains(item))
                    {
                        itemsSource.Add(item);
                    }
                }

                // 移動するページを検索。
                int iPageCount = 0;
                // iPageCount ends as the number of pages before the drop gap, and iPageNo as the
                // IndexItem that MoveImage receives; -1 means that no branch matched.
                int iPageNo = -1;
                for (int i = 0; i < listBoxItems.Count; i++)
                {
                    ListBoxItem test = this.linedList.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                    // point is the horizontal midpoint of the item's top edge. Each thumbnail is
                    // thereby split into a left half, meaning insert before it, and a right half,
                    // meaning insert after it.
                    Point point = this.linedList.PointFromScreen(test.PointToScreen(new Point(test.ActualWidth / 2, 0)));

                    //判断鼠标指针坐标是否在label区域内
                    ScanThumbnailItemViewModel test2 = test.DataContext as ScanThumbnailItemViewModel;
                    if (i != listBoxItems.Count - 1)
                    {
                        // Right half of a non-last item: the gap is after this page. Take three
                        // thumbnails 100 wide at x 0–300 with PageVal "3", "4" and "5", and a drop
                        // at x=180. Item 0 fails both tests and item 1 matches here, so iPageCount
                        // becomes 4 and iPageNo becomes the IndexItem of itemViewModel[4], the
                        // page with PageVal "5".
                        if (position.X > point.X && position.X <= point.X + test.ActualWidth / 2)
                        {
                            iPageCount = int.Parse(test2.PageVal);
                            // When this page is the last of the whole list there is no following
                            // page, so the last page's IndexItem is used instead.
                            if (iPageCount < itemViewModel.Count)
                            {
                                iPageNo = itemViewModel[int.Parse(test2.PageVal)].IndexItem;
                            }
                            else
                            {
                                iPageNo = itemViewModel[itemViewModel.Count - 1].IndexItem;
                            }
                            break;
                        }
                        else if (position.X >= 0 && position.X <= point.X)
                        {
                            iPageCount = int.Parse(test2.PageVal) - 1;
                            iPageNo = itemViewModel[iPageCount].IndexItem;
                            break;
                        }
                    }
                    else if (i == listBoxItems.Count - 1)
                    {
                        iPageCount = int.Parse(listBoxItems[listBoxItems.Count - 1].PageVal);
                        // If more pages follow in other lines and bVerticalIndicatorAfter is set,
                        // the target is the next page's IndexItem, reduced by one when the last
                        // page of this line shows its before-marker. Otherwise the target is that
                        // last page itself.
                        if (iPageCount < itemViewModel.Count)
                        {
                            if (((ScanThumbnailLineViewModel)this.DataContext).parentViewModel.bVerticalIndicatorAfter == true)
                            {
                                iPageNo = itemViewModel[iPageCount].IndexItem;

                                if (itemViewModel[iPageCount - 1].AdornerVisible)
                                {
                                    iPageNo--;
                                }
                            }
                            else
                            {
                                iPageNo = itemViewModel[iPageCount - 1].IndexItem;
                            }
                        }
                        else
                        {
                            // This line holds the final page. A drop on its left part targets that
                            // page, and anything further right uses the scan channel's page count
                            // as a position past the end. The break here skips setting
                            // bVerticalIndicatorAfter.
                            if (position.X >= 0 && position.X <= point.X)
                            {
                                iPageNo = itemViewModel[itemViewModel.Count - 1].IndexItem;
                                break;
                            }
                            else
                            {
                                iPageNo = ScanChannel.GetPageCount();
                            }
                        }

                        ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel.bVerticalIndicatorAfter = true;
                        break;
                    }
                }

                // When nothing matched, for example because the line has no thumbnails, the target
                // falls back to the start of the list.
                if (iPageNo == -1)
                {
                    iPageNo = 0;
                }

                foreach (ScanThumbnailItemViewModel itemView in itemsSource)
                {
                    if (itemView != null)
                    {
                        itemsList.Add(itemView.IndexItem);
                    }
                }

                // When the selection covers every page, the drag ends without any move.
                if (itemsList.Count == itemViewModel.Count)
                {
                    dadController.DraggingMode = false;
                    return;
                }

                // 追加
                PageInfo pageInfo = null;
                // pageInfo describes the page just before the gap. When iPageCount is 0, a drop
                // before the very first page, iPageCount is raised to 1 and the first page is
                // used; the raised value also feeds the check below.
                if (iPageCount != 0)
                {
                    pageInfo = ScanChannel.GetPageInfo(itemViewModel[iPageCount - 1].IndexItem);
                }
                else
                {
                    iPageCount++;
                    pageInfo = ScanChannel.GetPageInfo(itemViewModel[iPageCount - 1].IndexItem);
                }

                // The separator-based destination is used when the target lies at or past the page
                // count. It is also used when the pages on either side of the gap have different
                // SeparatorIndex values and the page before shows its after-marker. In those cases
                // MoveImage receives the preceding page's SeparatorIndex minus one instead of
                // iPageNo.
                if (iPageNo >= ScanChannel.GetPageCount() ||
                    (iPageNo < ScanChannel.GetPageCount() &&
                     iPageCount < itemViewModel.Count &&
                     pageInfo.SeparatorIndex != ScanChannel.GetPageInfo(itemViewModel[iPageCount].IndexItem).SeparatorIndex &&
                     itemViewModel[iPageCount - 1].AdornerVisibleAfter == true))
                {
                    ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel.MoveImage(pageInfo.SeparatorIndex - 1, itemsList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, false);
                }
                else
                {
                    ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel.MoveImage(iPageNo, itemsList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, false);
                }

                dadController.DraggingMode = false;
            }
            catch (FaultException<PSCProcException> pe)
            {
                // A FaultException from the scan process is shown to the user as a server error
                // before being logged. Neither error path resets DraggingMode.
                Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.SERVER_ERR, false);
                LoggerPSC.Default.Error("Failed to listBox_Drop.ErrorCode:" + pe.Message);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listBox_Drop.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// セパレータヘッダ領域がドロップ領域に進入したときにハイライト表示。
        /// </summary>
        private void OnSepDragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Highlights the separator header while something is dragged over it;
                // OnSepDragLeave restores the normal brush.
                this.gdSepHeader.Background = GlobalVariablesModel.m_brushSepOver;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnSepDragOver.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// セパレータヘッダ領域がドロップ領域から退出したときにハイライト表示を戻す。
        /// </summary>
        private void OnSepDragLeave(object sender, DragEventArgs e)
        {
            try
            {
                this.gdSepHeader.Background = GlobalVariablesModel.m_brushSepNormal;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnSepDragLeave.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// ドラッグ移動を開始する
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            try
            {

                // Only the item recorded by linedList_DragEnter is refreshed; with none recorded,
                // dragging over the list changes no markers.
                if (this.currentEnterItem != null)
                {
                    this.SetAdornerVisible(this.currentEnterItem, e);
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnDragOver.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. It returns o itself if o is a ScrollViewer,
        /// otherwise the first ScrollViewer found among its descendants in child order, or null. An
        /// exception during the walk is logged and also yields null.
        /// </summary>
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            try
            {

                // Return the DependencyObject if it is a ScrollViewer
                if (o is ScrollViewer)
                { return o; }

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
                {
                    var child = VisualTreeHelper.GetChild(o, i);

                    var result = GetScrollViewer(child);
                    if (result == null)
                    {
                        continue;
                    }
                    else
                    {
                        return result;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to GetScrollViewer.ErrorCode:" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// ドラッグ移動が終了する
        /// </summary>
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            try
            {
                Point position = e.GetPosition(this.linedList);

                // If the line has no items, no usable container is found for the last index and
                // the exception that follows is logged.
                Collection<ScanThumbnailItemViewModel> listBoxItems = DragAndDropController.ItemsSourceThumbnail(this);
                ListBoxItem listBoxItem = this.linedList.ItemContainerGenerator.ContainerFromIndex(listBoxItems.Count - 1) as ListBoxItem;
                Point point = this.linedList.PointFromScreen(listBoxItem.PointToScreen(new Point(listBoxItem.ActualWidth / 2, 0)));
                // Dropping on linedList is turned off when the drag leaves at or right of the last
                // thumbnail's midpoint, and turned back on when it leaves anywhere left of it.
                // With the last midpoint at x=250, leaving at x=260 disables dropping and leaving
                // at x=120 enables it.
                if (position.X >= point.X)
                {
                    this.linedList.AllowDrop = false;
                }
                else
                {
                    this.linedList.AllowDrop = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnDragLeave.ErrorCode:" + ex.Message);
            }
        }

        private void listBoxItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Arms a possible drag; the drag itself starts only in
                // listBoxItem_PreviewMouseMove once the pointer has moved far enough with
                // DraggingMode set.
                if (dadController == null)
                {
                    return;
                }
                //ドラッグ操作を開始し、DragDrop.DoDragDropメソッドに、ドラッグしたアイテムを指定
                dadController.DraggingItem = sender as ListBoxItem;

                //ドラッグ操作を開始したクリック位置を保持
                dadController.DragStartPoint = e.GetPosition(dadController.baseListBox);

                dadController.DraggingMode = true;

                // With Focusable false, the item cannot take keyboard focus from this click.
                dadController.DraggingItem.Focusable = false;

                // Focus is handed to the main window later, at SystemIdle priority, after the
                // dispatcher has processed pending higher-priority work. The string argument is
                // not used by the lambda.
                App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action<string>(s => Application.Current.MainWindow.Focus()), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listBoxItem_PreviewMouseLeftButtonDown.ErrorCode:" + ex.Message);
            }
        }

        private void listBoxItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (dadController == null)
                {
                    return;
                }

                //ドラッグ操作を終了
                dadController.DraggingMode = false;

                dadController.DraggingItem = null;

                App.mainWin.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action<string>(s => Application.Current.MainWindow.Focus()), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listBoxItem_PreviewMouseLeftButtonUp.ErrorCode:" + ex.Message);
            }
        }

        private void listBoxItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // ドラッグ移動中なら、「影」を表示

                if (dadController != null)
                {


                    ListBoxItem dragListBoxItem = sender as ListBoxItem;
                    // Emptied before the checks, so any early return leaves no dragged page
                    // recorded for SetAdornerVisible.
                    dragItemPageVal = string.Empty;
                    ScanThumbnailView docView = Utilities.SearchParentItem<ScanThumbnailView>(this);

                    // 影を表示するための初期チェック
                    if (dragListBoxItem == null)
                    {
                        return;
                    }

                    if (docView == null)
                    {
                        return;
                    }

                    if (e.LeftButton != MouseButtonState.Pressed)
                    {
                        return;
                    }

                    // Ghosts are non-null only while DoDragDrop below is running, which stops a
                    // nested drag from starting during an active one.
                    if (dadController.DragGhosts != null)
                    {
                        return;
                    }

                    if (docView.dragSelectionMode)
                    {
                        return;
                    }

                    if (!dadController.DraggingMode)
                    {
                        return;
                    }

                    if (dadController.itemsListThumbnail == null)
                    {
                        return;
                    }


                    // No drag starts in three cases: there is at most one thumbnail and at most
                    // one group, the first entry's MultiImageNumber is not 1, or baseListBox is
                    // missing. GetGroupCount is called only when the thumbnail count is 1 or less.
                    if (((dadController.itemsListThumbnail.Count() <= 1) && (ScanChannel.GetGroupCount() <= 1)) || (dadController.itemsListThumbnail[0].MultiImageNumber != 1) || dadController.baseListBox == null)
                    {
                        return;
                    }

                    dragItemPageVal = (dragListBoxItem.DataContext as ScanThumbnailItemViewModel).PageVal;

                    Point currentPosition = e.GetPosition(dadController.baseListBox);
                    // Drag threshold: the drag waits while both offsets are under 10 pixels. From
                    // a start of (100,100), a move to (108,95) is ignored and a move to (110,100)
                    // starts the drag.
                    if (Math.Abs(currentPosition.X - dadController.DragStartPoint.X) < 10 &&
                        Math.Abs(currentPosition.Y - dadController.DragStartPoint.Y) < 10)
                    {

                        return;

                    }


                    AdornerLayer layer = dadController.adornerLayer;

                    int iIndex = 0;
                    // iIndex fixes the number of ghosts at one, so the loop below creates a single
                    // ghost at opacity 0.6 placed at DragStartPoint. Each further ghost would be
                    // 0.2 fainter and 10 pixels further down and right.
                    iIndex = 1;



                    Collection<DragAdorner> ghosts = new Collection<DragAdorner>();

                    for (int i = 0; i < iIndex; i++)
                    {
                        double opacity = 0.6 - i * 0.2;
                        if (opacity < 0)
                        {
                            break;
                        }

                        Point p = dadController.DragStartPoint;
                        p.X += i * 10;
                        p.Y += i * 10;

                        DragAdorner ghost = new DragAdorner(dadController.baseListBox, dragListBoxItem, opacity, p);
                        ghosts.Add(ghost);

                        // アドーナー層へ「影」を追加する
                        layer.Add(ghost);
                    }

                    // Publishing the ghosts before DoDragDrop lets listBoxItem_QueryContinueDrag
                    // move them while the drag runs.
                    dadController.DragGhosts = ghosts;



                    // ドラッグ操作を開始し、DragDrop.DoDragDropメソッドに、ドラッグしたアイテムを指定
                    DragDrop.DoDragDrop(dragListBoxItem, dragListBoxItem, DragDropEffects.Move);


                    // 「影」を削除する
                    foreach (DragAdorner ghost in dadController.DragGhosts)
                    {
                        layer.Remove(ghost);
                    }
                    // Clearing DraggingItem and DragGhosts lets the next press and move start a
                    // fresh drag.
                    dadController.DraggingItem = null;
                    dadController.DragGhosts = null;

                    e.Handled = false;

                }
            }
            catch (FaultException<PSCProcException> pe)
            {
                Utilities.Instance.ShowScanErrorMessage(pe.Detail, CommonFunc.PROCESS_TYPE.SERVER_ERR, false);
                LoggerPSC.Default.Error("Failed to listBoxItem_PreviewMouseMove.ErrorCode:" + pe.Message);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listBoxItem_PreviewMouseMove.ErrorCode:" + ex.Message);
            }
        }

        private void listBoxItem_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Runs repeatedly during DoDragDrop. While DragGhosts is null it does nothing.
            if (dadController == null)
            {
                return;
            }

            if (dadController.DragGhosts == null)
            {
                return;
            }
            try
            {
                Point point = CursorInfo.GetNowPosition(dadController.baseListBox);
                int iIndex = 0;

                foreach (DragAdorner ghost in dadController.DragGhosts)
                {
                    // The n-th ghost, counting from zero, is placed n*10 pixels down and right of
                    // the point that CursorInfo.GetNowPosition returns for baseListBox. e.Action
                    // is not changed, so the drag continues under its default rules.
                    ghost.LeftOffset = point.X + iIndex * 10;
                    ghost.TopOffset = point.Y + iIndex * 10;
                    iIndex++;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listBoxItem_QueryContinueDrag.ErrorCode:" + ex.Message);
            }
        }

        private void listBoxItem_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            try
            {
                if (dadController == null)
                {
                    return;
                }
                // Records the touched item and its start point like the mouse-down handler, but
                // leaves DraggingMode and focus unchanged.
                dadController.DraggingItem = sender as ListBoxItem;
                dadController.DragStartPoint = e.GetTouchPoint(dadController.baseListBox).Position;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listBoxItem_PreviewTouchDown.ErrorCode:" + ex.Message);
            }
        }

        /// <summary>
        /// リストアイテムをクリックしました場合、ハンドラ
        /// </summary>
        private void listItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ScanThumbnailViewModel thumbnailViewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;

                if (thumbnailViewModel != null)
                {
                    // Every click on an item passes INVALID_IDX as the index argument to
                    // SetStoryboardUnchecked.
                    thumbnailViewModel.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.INVALID_IDX);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to listItem_MouseDown.ErrorCode:" + ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The select-all binding is added only when the workspace thumbnail view model
                // already exists at load time. It is attached to linedList, so the shortcut
                // applies while focus is within the list.
                if (WorkSpaceInstance.Instance.getThumbnailView() != null)
                {
                    KeyBinding keyBindingForSelectAll = new KeyBinding();
                    int iLanguageId = (int)CommonFunc.GetLanguageId();

                    if (iLanguageId == SpanishLanguageId)
                    {
                        keyBindingForSelectAll.Key = Key.E;
                    }
                    else
                    {
                        keyBindingForSelectAll.Key = Key.A;
                    }
                    keyBindingForSelectAll.Modifiers = ModifierKeys.Control;
                    keyBindingForSelectAll.Command = WorkSpaceInstance.Instance.getThumbnailView().SelectAllCommand;

                    this.linedList.InputBindings.Add(keyBindingForSelectAll);
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to UserControl_Loaded.ErrorCode:" + ex.Message);
            }
        }

        private void SetAdornerVisible(ListBoxItem lbi, DragEventArgs e)
        {
            try
            {

                // No insertion markers are drawn while more than one multi-stream is current;
                // OnMouseMove has the same gate.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > 1)
                {
                    return;
                }

                Point position = e.GetPosition(this.linedList);
                Point point = this.linedList.PointFromScreen(lbi.PointToScreen(new Point(lbi.ActualWidth / 2, 0)));//DragnDropで挿入するのはドロップするItemの左か右かを判定する場所
                ScanThumbnailItemViewModel test2 = lbi.DataContext as ScanThumbnailItemViewModel;
                Collection<ScanThumbnailItemViewModel> itemViewModel = DragAndDropController.ItemsSourceThumbnail(this);
                // IndexOf searches this line's thumbnail list, so an item from another line gives
                // -1 and nothing changes.
                int iIndex = itemViewModel.IndexOf(test2);
                if (iIndex < 0)
                {
                    return;
                }
                if (test2 != null && itemViewModel != null)
                {
                    int itemViewModelCount = itemViewModel.Count;
                    // The thumbnail being dragged never shows a marker.
                    if (test2.PageVal == dragItemPageVal)
                    {
                        test2.AdornerVisible = false;
                        test2.AdornerVisibleAfter = false;
                    }
                    else if (iIndex != itemViewModelCount - 1)
                    {
                        // Both branches first clear the item's markers. They then mark the gap
                        // before it for any X above 0 up to the midpoint, even over earlier
                        // thumbnails, and the gap after it for its right half. For an item
                        // spanning 100–200 with midpoint 150, x=90 and x=120 mark before, x=170
                        // marks after, and x=210 leaves both off.
                        test2.AdornerVisible = false;
                        test2.AdornerVisibleAfter = false;
                        if (position.X > 0 && position.X <= point.X)
                        {
                            itemViewModel[iIndex].AdornerVisible = true;
                            itemViewModel[iIndex].AdornerVisibleAfter = false;
                        }
                        else if (position.X > point.X && position.X <= point.X + lbi.ActualWidth / 2)
                        {
                            itemViewModel[iIndex].AdornerVisible = false;
                            itemViewModel[iIndex].AdornerVisibleAfter = true;
                        }
                    }
                    else if (iIndex == itemViewModel.Count - 1)
                    {
                        test2.AdornerVisible = false;
                        test2.AdornerVisibleAfter = false;
                        if (position.X <= point.X && position.X > 0)
                        {
                            itemViewModel[iIndex].AdornerVisible = true;
                            itemViewModel[iIndex].AdornerVisibleAfter = false;
                        }
                        else if (position.X > point.X && position.X <= point.X + lbi.ActualWidth / 2)
                        {
                            itemViewModel[iIndex].AdornerVisible = false;
                            itemViewModel[iIndex].AdornerVisibleAfter = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to SetAdornerVisible.ErrorCode:" + ex.Message);
            }
        }

        private void linedList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                //リストボックスのアイテムを全てDrop許可させたい場合、PreviewDragEnterイベントで実装
                this.currentEnterItem = sender as ListBoxItem;
                this.SetAdornerVisible(this.currentEnterItem, e);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to linedList_DragEnter.ErrorCode:" + ex.Message);
            }
        }

        private void linedList_DragLeave(object sender, DragEventArgs e)
        {
            try
            {
                ListBoxItem selectedItem = sender as ListBoxItem;

                if (selectedItem != null)
                {
                    ScanThumbnailItemViewModel selectedItemVM = selectedItem.DataContext as ScanThumbnailItemViewModel;
                    Collection<ScanThumbnailItemViewModel> itemViewModel = DragAndDropController.ItemsSourceThumbnail(this);

                    if (itemViewModel != null && itemViewModel.Count > 0)
                    {
                        if (selectedItemVM != null)
                        {
                            int iIndex = itemViewModel.IndexOf(selectedItemVM);

                            if (selectedItemVM != null)
                            {
                                // Clears the markers of the item being left. If the next thumbnail
                                // in this line shows a before-marker, that marker, which sits
                                // right after the item being left, is cleared too.
                                selectedItemVM.AdornerVisible = false;
                                selectedItemVM.AdornerVisibleAfter = false;
                                if (iIndex >= 0 && iIndex < itemViewModel.Count - 1)
                                {
                                    if (itemViewModel[iIndex + 1].AdornerVisible)
                                    {
                                        itemViewModel[iIndex + 1].AdornerVisible = false;
                                        itemViewModel[iIndex + 1].AdornerVisibleAfter = false;
                                    }
                                }
                                this.currentEnterItem = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to linedList_DragLeave.ErrorCode:" + ex.Message);
            }
        }

        private void CheckBox_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Returns early only when a ScanThumbnailView ancestor exists whose DataContext is
                // not a ScanThumbnailViewModel. With no such ancestor at all, UpdateMenuItem still
                // runs.
                ScanThumbnailView docView = Utilities.SearchParentItem<ScanThumbnailView>(this);

                if (docView != null)
                {
                    ScanThumbnailViewModel scanThumbnailViewModel = docView.DataContext as ScanThumbnailViewModel;
                    if (scanThumbnailViewModel == null)
                    {
                        return;
                    }
                }

                ((ScanThumbnailLineViewModel)this.DataContext).UpdateMenuItem(this);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to CheckBox_PreviewMouseRightButtonUp.ErrorCode:" + ex.Message);
            }
        }

        private void linedList_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Uses WorkSpaceInstance's thumbnail view model rather than this line's parent
                // view model.
                ScanThumbnailViewModel viewModel = WorkSpaceInstance.Instance.getThumbnailView();

                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;

                    if (itemViewModel == null || itemViewModel.Count <= 0)
                    {
                        return;
                    }
                    // Markers stay as they are when any thumbnail has a checked before or after
                    // indicator, or when bIsCtrlOrShiftPressed is set. Otherwise every thumbnail
                    // in the list loses both markers.
                    for (int i = 0; i < itemViewModel.Count; i++)
                    {
                        if (itemViewModel[i].IndicatorIsChecked ||
                            itemViewModel[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed)
                        {
                            return;
                        }
                    }
                    for (int i = 0; i < itemViewModel.Count; i++)
                    {
                        itemViewModel[i].AdornerVisible = false;
                        itemViewModel[i].AdornerVisibleAfter = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to linedList_DragLeave.ErrorCode:" + ex.Message);
            }
        }

        private void OnSepHeaderMouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                ScanThumbnailLineViewModel lineViewModel = this.DataContext as ScanThumbnailLineViewModel;
                if (lineViewModel != null)
                {
                    string documentName = lineViewModel.DocumentName;
                    int documentPages = lineViewModel.DocumentPages;
                    ScanThumbnailViewModel viewModel = lineViewModel.parentViewModel;
                    if (viewModel != null)
                    {
                        // Leaving the separator header sets the status message in EMPTYVIEW mode,
                        // passing index -1 with this line's document name and page count.
                        viewModel.SetStatusMessage(-1, Const.STATUSMSGFLG.EMPTYVIEW, documentName, documentPages);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnSepHeaderMouseLeave.ErrorCode:" + ex.Message);
            }
        }

        private void OnSepHeaderMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                ScanThumbnailViewModel viewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;
                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;

                    if (itemViewModel != null)
                    {
                        // While an indicator is checked or Ctrl/Shift is held, hovering the header
                        // leaves the status message as it is. Otherwise it shows the LINEVIEW
                        // status for this line.
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorIsChecked ||
                                itemViewModel[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed)
                            {
                                return;
                            }
                        }
                        string documentName = ((ScanThumbnailLineViewModel)this.DataContext).DocumentName;
                        int documentPages = ((ScanThumbnailLineViewModel)this.DataContext).DocumentPages;

                        // Hiển thị message
                        viewModel.SetStatusMessage(-1, Const.STATUSMSGFLG.LINEVIEW, documentName, documentPages);

                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnSepHeaderMouseMove.ErrorCode:" + ex.Message);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Hover preview of split positions without dragging. The hovered thumbnail is
                // found, one gap marker is shown, and the gap is stored in
                // iVerticalIndicatorIndex. It is disabled while more than one multi-stream is
                // current, while any indicator is checked, or while Ctrl/Shift is held.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > 1)
                {
                    return;
                }

                // listBoxItems holds only this line's thumbnails and drives the hit test;
                // itemViewModel below is the parent's full list, indexed by PageVal.
                Collection<ScanThumbnailItemViewModel> listBoxItems = DragAndDropController.ItemsSourceThumbnail(this);
                ScanThumbnailViewModel viewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;
                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;

                    if (itemViewModel != null)
                    {
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorIsChecked ||
                                itemViewModel[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed)
                            {
                                return;
                            }
                        }
                        Point position = e.GetPosition(this.linedList);

                        int pageNo = 0;
                        int addAfter = 0;

                        for (int i = 0; i < listBoxItems.Count; i++)
                        {
                            ListBoxItem test = this.linedList.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                            // Here point is the item's right edge, so the hit test covers the
                            // whole width, from just past (right - width) up to right.
                            Point point = this.linedList.PointFromScreen(test.PointToScreen(new Point(test.ActualWidth, 0)));
                            ScanThumbnailItemViewModel test2 = test.DataContext as ScanThumbnailItemViewModel;

                            // Markers are cleared on each item scanned, up to and including the
                            // hovered one; items after it keep their markers.
                            test2.AdornerVisible = false;
                            test2.AdornerVisibleAfter = false;

                            double iThumbWidth = test.ActualWidth;

                            //判断鼠标指针坐标是否在label区域内
                            if (position.X > point.X - iThumbWidth && position.X <= point.X)
                            {
                                ScanThumbnailItemViewModel itemViewModel1 = test.DataContext as ScanThumbnailItemViewModel;
                                // PageVal maps into the full list: test2 becomes this page and
                                // itemViewModel1 the following page. The following page's markers
                                // are cleared as well unless this is the line's last thumbnail.
                                pageNo = int.Parse(test2.PageVal);
                                test2 = itemViewModel[pageNo - 1];

                                if (i != listBoxItems.Count - 1)
                                {
                                    itemViewModel1 = itemViewModel[pageNo];
                                    itemViewModel1.AdornerVisible = false;
                                    itemViewModel1.AdornerVisibleAfter = false;
                                }

                                //Dtop vị trí đầu left hoặc touch size/2 
                                if (position.X > 0 && position.X <= iThumbWidth / 2)
                                {
                                    test2.AdornerVisible = true;
                                    addAfter = pageNo - 1;
                                }
                                else if (position.X > point.X - iThumbWidth / 2 && position.X <= point.X && i != listBoxItems.Count - 1)
                                {
                                    addAfter = pageNo;
                                    itemViewModel1.AdornerVisible = true;
                                }
                                else if (position.X > point.X - iThumbWidth && position.X <= point.X - iThumbWidth / 2)
                                {
                                    test2.AdornerVisible = true;
                                    addAfter = pageNo - 1;
                                }
                                else if (position.X > point.X - iThumbWidth && i == listBoxItems.Count - 1)
                                {
                                    test2.AdornerVisibleAfter = true;
                                    addAfter = pageNo;
                                }

                                // Stores the number of pages before the marked gap. With
                                // thumbnails 100 wide at x 0–100 and 100–200 showing PageVal "6"
                                // and "7": x=30 marks page 6 before and stores 5, x=60 marks page
                                // 7 before and stores 6, and x=170 marks page 7 after and stores
                                // 7. If no branch matches, 0 is stored.
                                viewModel.iVerticalIndicatorIndex = addAfter;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnMouseMove.ErrorCode:" + ex.Message);
            }
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                ScanThumbnailViewModel viewModel = WorkSpaceInstance.Instance.getThumbnailView();

                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;
                    if (itemViewModel != null)
                    {
                        // While Ctrl/Shift is held, this pass hides the markers on thumbnails that
                        // show one but have no checked indicator.
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorIsChecked ||
                                itemViewModel[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed)
                            {
                                if (itemViewModel[i].AdornerVisible || itemViewModel[i].AdornerVisibleAfter)
                                {
                                    if (viewModel.bIsCtrlOrShiftPressed && !itemViewModel[i].IndicatorIsChecked
                                        && !itemViewModel[i].IndicatorAfterIsChecked)
                                    {
                                        itemViewModel[i].AdornerVisible = false;
                                        itemViewModel[i].AdornerVisibleAfter = false;
                                    }
                                }
                            }
                        }

                        // Clears markers in list order until the first thumbnail with a checked
                        // indicator, then stops. With thumbnails A, B and C where only B is
                        // checked, A is cleared while B and C keep their markers.
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorIsChecked || itemViewModel[i].IndicatorAfterIsChecked)
                            {
                                return;
                            }
                            else
                            {
                                itemViewModel[i].AdornerVisible = false;
                                itemViewModel[i].AdornerVisibleAfter = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to OnMouseLeave.ErrorCode:" + ex.Message);
            }
        }

        private void VerticalIndicatorChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Turns the first visible before-marker into a checked indicator, then enables
                // document splitting and clears any page selection. Splitting is enabled even when
                // no marker was found.
                ScanThumbnailViewModel viewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;
                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;
                    if (itemViewModel != null)
                    {
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].AdornerVisible == true)
                            {
                                itemViewModel[i].IndicatorIsChecked = true;
                                break;
                            }
                        }
                    }

                    viewModel.IsSplitDocEnabled = true;
                    if (viewModel.SelectedPageCount > 0)
                    {
                        viewModel.ClearAll();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to VerticalIndicatorChecked.ErrorCode:" + ex.Message);
            }
        }

        private void VerticalIndicatorUnchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecks the first checked before-indicator, then scans all thumbnails.
                // IsSplitDocEnabled turns false as soon as any thumbnail lacks a checked
                // after-indicator, so it keeps its value only when every thumbnail has one. All
                // visible markers are cleared in the same pass.
                ScanThumbnailViewModel viewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;
                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;
                    if (itemViewModel != null)
                    {
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorIsChecked == true)
                            {
                                itemViewModel[i].IndicatorIsChecked = false;
                                break;
                            }
                        }

                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorAfterIsChecked == false)
                            {
                                viewModel.IsSplitDocEnabled = false;
                            }
                            if (itemViewModel[i].AdornerVisible || itemViewModel[i].AdornerVisibleAfter)
                            {
                                itemViewModel[i].AdornerVisible = false;
                                itemViewModel[i].AdornerVisibleAfter = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to VerticalIndicatorUnchecked.ErrorCode:" + ex.Message);
            }
        }

        private void VerticalIndicatorAfterChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Counterpart of VerticalIndicatorChecked for the gap after a thumbnail.
                ScanThumbnailViewModel viewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;
                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;
                    if (itemViewModel != null)
                    {
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            // The first item showing an after-marker becomes checked.
                            // IsSplitDocEnabled is enabled and selection is cleared no matter
                            // which item matches.
                            if (itemViewModel[i].AdornerVisibleAfter == true)
                            {
                                itemViewModel[i].IndicatorAfterIsChecked = true;
                                break;
                            }
                        }
                    }

                    viewModel.IsSplitDocEnabled = true;
                    if (viewModel.SelectedPageCount > 0)
                    {
                        viewModel.ClearAll();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to VerticalIndicatorAfterChecked.ErrorCode:" + ex.Message);
            }
        }

        private void VerticalIndicatorAfterUnchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Counterpart of VerticalIndicatorUnchecked for the after-indicator. It unchecks
                // the first checked after-indicator, and IsSplitDocEnabled turns false unless
                // every thumbnail has a checked before-indicator. All visible markers are cleared
                // in the same pass.
                ScanThumbnailViewModel viewModel = ((ScanThumbnailLineViewModel)this.DataContext).parentViewModel;

                if (viewModel != null)
                {
                    Collection<ScanThumbnailItemViewModel> itemViewModel = viewModel.itemViewModel;
                    if (itemViewModel != null)
                    {
                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorAfterIsChecked == true)
                            {
                                itemViewModel[i].IndicatorAfterIsChecked = false;
                                break;
                            }
                        }

                        for (int i = 0; i < itemViewModel.Count; i++)
                        {
                            if (itemViewModel[i].IndicatorIsChecked == false)
                            {
                                viewModel.IsSplitDocEnabled = false;
                            }
                            if (itemViewModel[i].AdornerVisible || itemViewModel[i].AdornerVisibleAfter)
                            {
                                itemViewModel[i].AdornerVisible = false;
                                itemViewModel[i].AdornerVisibleAfter = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error("Failed to VerticalIndicatorAfterUnchecked.ErrorCode:" + ex.Message);
            }
        }
    }
}
