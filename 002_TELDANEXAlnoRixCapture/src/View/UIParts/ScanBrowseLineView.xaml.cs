#region using
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View.Controller;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.Windows.Threading;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Util;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using IScan = TELDANEX.AlnoRix.Capture.Proc.Interface.IScan;
#endregion

namespace TELDANEX.AlnoRix.Capture.View.UIParts {
    /// <summary>
    /// ScanBrowseLineView.xaml の相互作用ロジック
    /// </summary>
    public partial class ScanBrowseLineView : IWeakEventListener {
        #region Constructor

        /// <summary>
        /// Controller returned by DragAndDropController.singleton(); its DraggingMode,
        /// DraggingItem, DragStartPoint, DragGhosts, itemsList, baseListBox and adornerLayer are
        /// read and written by the press, move, drag and drop handlers below, so the order press,
        /// move, drop matters.
        /// </summary>
        private DragAndDropController dadController;

        /// <summary>
        /// The property caches nothing: every read goes through
        /// CommunicationTool.Instance.GetProc(...) and GetScanChannel again, so listBox_Drop, which
        /// reads it several times for GetPageCount and GetPageInfo, repeats that lookup on each
        /// use.
        /// </summary>
        private IScan ScanChannel {
            get {
                return CommunicationTool.Instance.GetProc(default(CommonFunc.PROC_KEY), true, true, "", "").GetScanChannel(true);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScanBrowseLineView()
        {
            try {
                InitializeComponent();

                // The controller is fetched before subscribing because the weak-event manager
                // registers this view as a listener on that controller as the event source;
                // ReceiveWeakEvent runs whenever the controller raises MouseDragAreaChanged.
                this.dadController = DragAndDropController.singleton();
                DragAndDropController.MouseDragAreaChangedEventManager.AddListener(this.dadController, this);

                // Unloaded detaches both the weak listener and the right-button handler, so a view
                // that has left the tree no longer reacts to rubber-band changes or rebuilds the
                // page menu.
                this.Unloaded += (sender, e) =>
                {
                    DragAndDropController.MouseDragAreaChangedEventManager.RemoveListener(this.dadController, this);
                    if (handlerPrevMouseRightButtonUp != null) {
                        this.PreviewMouseRightButtonUp -= handlerPrevMouseRightButtonUp;
                    }
                };

                // Subscribed before the lambda below, so on every Loaded the key binding step runs
                // first and the listener and handler are re-attached afterwards.
                this.Loaded += new RoutedEventHandler(this.UserControl_Loaded);

                // Both are attached again when the view is loaded after an unload.
                this.Loaded += (sender, e) =>
                {
                    // Removing before adding keeps a single registration: on the first Loaded the
                    // constructor has already added the listener and handler, and without the
                    // removal they would be attached twice and run twice per event.
                    DragAndDropController.MouseDragAreaChangedEventManager.RemoveListener(this.dadController, this);
                    DragAndDropController.MouseDragAreaChangedEventManager.AddListener(this.dadController, this);
                    if (handlerPrevMouseRightButtonUp != null) {
                        this.PreviewMouseRightButtonUp -= handlerPrevMouseRightButtonUp;
                        this.PreviewMouseRightButtonUp += handlerPrevMouseRightButtonUp;
                    }
                };

                // The lambdas above read this field when they run, not when they are created, so
                // assigning it here is early enough. On every right-button release inside the view
                // (preview, so before child handlers) it rebuilds the page menu items from the
                // parent view model's m_iMaxMultiStreamNum.
                handlerPrevMouseRightButtonUp = (s, e) =>  UpdateMultiStream((this.DataContext as ScanBrowseLineViewModel).parentViewModel.m_iMaxMultiStreamNum);
                if (handlerPrevMouseRightButtonUp != null) {
                    this.PreviewMouseRightButtonUp += handlerPrevMouseRightButtonUp;
                }
            } catch (Exception e) {
                LoggerPSC.Default.Error(String.Format("Failed to ScanBrowseLineView.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// Kept in a field so the very same delegate instance can be removed and re-added; a fresh
        /// lambda would not match on -= and would leave the old one attached.
        /// </summary>
        private MouseButtonEventHandler handlerPrevMouseRightButtonUp;
        /// <summary>
        /// UpdateMultiStream
        /// </summary>
        /// <param name="iMaxMultiNum">iMaxMultiStreamNum</param>
        public void UpdateMultiStream(int iMaxMultiNum)
        {
            // Shows one display-page menu item per available stream, capped at three, then checks
            // the one matching the current stream. Example: iMaxMultiNum 2 and
            // m_iCurrentMultiStreamNumber 1 give pages 1 and 2 visible, page 3 collapsed, page 1
            // checked; 0 or a negative count collapses all three.
            try {
                // Collapsing all three first lets a smaller count than last time hide items that
                // an earlier call made visible.
                this.menuItem_DisplayPage1.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage2.Visibility = Visibility.Collapsed;
                this.menuItem_DisplayPage3.Visibility = Visibility.Collapsed;
                if (iMaxMultiNum >= 1) {
                    this.menuItem_DisplayPage1.Visibility = Visibility.Visible;
                }
                if (iMaxMultiNum >= 2) {
                    this.menuItem_DisplayPage2.Visibility = Visibility.Visible;
                }
                if (iMaxMultiNum >= 3) {
                    this.menuItem_DisplayPage3.Visibility = Visibility.Visible;
                }
                // Checks are cleared first so at most one item stays checked; a current stream
                // number outside 1..3 leaves none checked, and the check does not depend on
                // visibility.
                this.menuItem_DisplayPage1.IsChecked = false;
                this.menuItem_DisplayPage2.IsChecked = false;
                this.menuItem_DisplayPage3.IsChecked = false;
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1) {
                    this.menuItem_DisplayPage1.IsChecked = true;
                }
                else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 2) {
                    this.menuItem_DisplayPage2.IsChecked = true;
                }
                else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 3) {
                    this.menuItem_DisplayPage3.IsChecked = true;
                }
            } catch (Exception e) {
                LoggerPSC.Default.Error(String.Format("Failed to UpdateMultiStream.ErrorCode:{0}", e.Message));
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Get Container Item
        /// </summary>
        /// <returns></returns>
        private DependencyObject getContainerItem(ItemsControl itemsControl, int index)
        {
            // Returns the container generated for the item at index, or null when generation is
            // not finished or ContainerFromIndex fails; the inner catch turns a failure of that
            // call into null, the outer one covers reading the generator.
            DependencyObject container = null;
            try {
                // Get ItemsContainerGenerator
                ItemContainerGenerator generator = itemsControl.ItemContainerGenerator;
                // Until the generator reports ContainersGenerated, for example right after the
                // items change, there are no containers to ask for, so the method stops and
                // returns null.
                if (generator.Status != GeneratorStatus.ContainersGenerated) { return null; }

                // Get Container
                try {
                    container = generator.ContainerFromIndex(index);
                }
                catch (Exception e) {
                    LoggerPSC.Default.Error(String.Format("Failed to getContainerItem.ErrorCode:{0}", e.Message));
                    container = null;
                }
            } catch (Exception e) {
                LoggerPSC.Default.Error(String.Format("Failed to getContainerItem.ErrorCode:{0}", e.Message));
            }
            return container;
        }

        #endregion

        #region IWeakEventListener メンバ
        
        /// <summary>
        /// Following the IWeakEventListener contract, returning false tells the manager that an
        /// event of another manager type was not handled; for MouseDragAreaChanged it returns true
        /// even when processing failed and was logged.
        /// </summary>
        Boolean IWeakEventListener.ReceiveWeakEvent(System.Type type, System.Object sender, System.EventArgs e)
		{
			if (type != typeof(DragAndDropController.MouseDragAreaChangedEventManager))
				return false;

            // A failure part way through the loop, such as a PageVal that Int32.Parse rejects, is
            // logged and leaves the items before it already updated while CountCheckedDocuments is
            // skipped.
            try {
                // EventArgs
                DragAndDropController.MouseDragAreaChangedEventArgs args = e as DragAndDropController.MouseDragAreaChangedEventArgs;
                // ViewModel
                Collection<ScanBrowseItemViewModel> items = (this.DataContext as ScanBrowseLineViewModel).ItemsSource;
                // index advances in step with the foreach, so the container at index is assumed to
                // belong to the current item, that is, linedList shows ItemsSource in its own
                // order.
                int index = 0;
                // マウスドラッグ領域
                ListBox parentListBox = Utilities.SearchParentItem<ListBox>(this);
                ScanBrowseViewModel parentViewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;

                // Every item of this row is re-evaluated on each change of the drag area, so an
                // item that was checked but now falls outside the area becomes unchecked; after
                // the loop the parent recounts checked documents with CountCheckedDocuments(1,
                // false) to refresh the status display.
                foreach (ScanBrowseItemViewModel item in items) {
                    //アイテム取得
                    ListBoxItem lbi = (ListBoxItem) getContainerItem(this.linedList, index);

                    //座標更新
                    Point leftTop = lbi.TranslatePoint(new Point(0, 0), parentListBox);
                    // The container's top-left corner is first translated into the coordinates of
                    // the enclosing ListBox, the same space as args.MouseDragArea, and combined
                    // with its rendered size so the two rectangles can be compared.
                    Rect itemRect = new Rect(leftTop, new Size(lbi.ActualWidth, lbi.ActualHeight));
                    item.isChecked = args.MouseDragArea.Contains(itemRect);

                    if (parentViewModel != null) {
                        if ((item.isChecked == true)) {
                            // PageVal is parsed as a 1-based page number, so "5" sets
                            // m_iScanItemFocusedIndex to 4; when several items are checked, the
                            // last checked one in the loop wins.
                            parentViewModel.m_iScanItemFocusedIndex = Int32.Parse(item.PageVal) - 1;
                        }
                    }
                    //次のアイテム
                    index++;
                }

                // ステータス表示更新
                if (parentViewModel != null)
                    parentViewModel.CountCheckedDocuments(1, false);
			} catch (Exception ee) {
                LoggerPSC.Default.Error(String.Format("Failed to ReceiveWeakEvent.ErrorCode:{0}", ee.Message));
			}

			return true;
		}

		#endregion
        #region Context Menu Command

        /// <summary>
        /// SidebarViewとの接続のため、取得できるビューを制限する。
        /// </summary>
        public ScanBrowseView parentView {
            // Returns null when the DataContext is not a ScanBrowseLineViewModel or has no
            // parentViewModel; otherwise the view stored on the parent view model, not one found
            // by walking the visual tree.
            get {
                ScanBrowseLineViewModel viewModel = this.DataContext as ScanBrowseLineViewModel;
                if (viewModel == null) {
                    return null;
                }
                ScanBrowseViewModel parentViewModel = viewModel.parentViewModel;
                if (parentViewModel == null) {
                    return null;
                }
                return parentViewModel.view;
            }
        }
        #endregion
        #region EventHandler
        
        private void grid_Drop(object sender, DragEventArgs e)
        {
            // Handles a drop onto the row's grid: the dragged pages go into this row's group
            // (iSepIndex - 1, INSERTSEPA_GROUP) rather than to a page position, and DraggingMode
            // is cleared afterwards. An exception before the last line is logged and leaves
            // DraggingMode unchanged.
            try {
                Collection<ScanBrowseItemViewModel> itemsViewModel = new Collection<ScanBrowseItemViewModel>();
            	// listBoxItem_PreviewMouseMove started the drag with DoDragDrop(lbi, lbi, ...), so
            	// the data object holds the dragged ListBoxItem under its type and
            	// GetData(typeof(ListBoxItem)) returns that container.
            	ListBoxItem lbi = e.Data.GetData(typeof(ListBoxItem)) as ListBoxItem;
                ScanBrowseItemViewModel sel = lbi.DataContext as ScanBrowseItemViewModel;
                // 現在ドラッグしているアイテムを取得します。
                // ドラッグしているアイテムを配列に格納します。
                itemsViewModel.Add(sel);
                // The dragged item goes first and then every checked item of the controller's
                // itemsList that is not yet in the list; dragging page 3 while pages 2 and 3 are
                // checked gives [page 3, page 2], with no duplicate of page 3.
                foreach (ScanBrowseItemViewModel item in dadController.itemsList) {
                    // ドラッグ中のアイテムを配列に格納します。
                    if (item.isChecked == true && !itemsViewModel.Contains(item)) {
                        itemsViewModel.Add(item);
                    }
                }
                List<int> itemIndexList = new List<int>();
                foreach (ScanBrowseItemViewModel item in itemsViewModel) {
                    // A null entry, from a dragged container whose DataContext is not a
                    // ScanBrowseItemViewModel, is skipped so only real IndexItem values reach
                    // MoveImage.
                    if (item != null) {
                        itemIndexList.Add(item.IndexItem);
                    }
                }

                ScanBrowseViewModel viewModel = (DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (viewModel != null) {
                    viewModel.MoveImage((this.DataContext as ScanBrowseLineViewModel).iSepIndex -1, itemIndexList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, false);
                }
                dadController.DraggingMode = false;
            } catch (Exception err) {
                LoggerPSC.Default.Error(String.Format("Failed to grid_Drop.ErrorCode:{0}", err.Message));
            }
        }

        private void listBox_Drop(object sender, DragEventArgs e)
        {
            // Unlike grid_Drop, this drop targets a position between pages: the drop X is matched
            // against each item of this row to pick a destination IndexItem, and MoveImage either
            // inserts the dragged pages at that index or moves them into a separator group.
            if (dadController == null) {
                return;
            }
            try {
                //Xの数値のみ必要なので、Yの座標は見なくていい。
                Point pos = e.GetPosition(this.linedList);
                ListBoxItem lbi_Drop = e.Data.GetData(typeof(ListBoxItem)) as ListBoxItem;
                ScanBrowseItemViewModel sel = lbi_Drop.DataContext as ScanBrowseItemViewModel;
                // itemsSource is this row's items, while itemsViewModel is the parent's full list
                // of pages; the code treats PageVal as a 1-based position in itemsViewModel, so
                // itemsViewModel[PageVal] is the page after the item and itemsViewModel[PageVal -
                // 1] is the item itself.
                Collection<ScanBrowseItemViewModel> itemsSource = DragAndDropController.ItemsSource(this);
                Collection<ScanBrowseItemViewModel> itemsViewModel = (DataContext as ScanBrowseLineViewModel).parentViewModel.itemViewModel;
                Collection<ScanBrowseItemViewModel> dragItemsViewModel = new Collection<ScanBrowseItemViewModel>();

                List<int> itemIndexList = new List<int>();
                // 現在ドラッグしているアイテムを取得します。
                //　ドラッグしているアイテムを配列に格納します。
                dragItemsViewModel.Add(sel);
                foreach (ScanBrowseItemViewModel item in dadController.itemsList) {
                    // ドラッグ中のアイテムを配列に格納します。
                    if (item.isChecked == true && !dragItemsViewModel.Contains(item)) {
                        dragItemsViewModel.Add(item);
                    }
                }

                // pageNum ends as the matched page position and dstItemIndex as the IndexItem to
                // insert at; -1 means no item matched.
                int pageNum = 0, dstItemIndex = -1;
                // Each item's top-centre is converted into linedList coordinates as tmpGuid.
                // Example with 100-wide items from x 0 showing pages 4, 5, 6 and a drop at X 160:
                // item 0 (centre 50) matches neither test, item 1 (centre 150) matches the
                // right-half test, so pageNum is 5 and the destination is itemsViewModel[5], page
                // 6.
                for (int i = 0; i < itemsSource.Count; ++i) {
                    //該当アイテム取得
                    ListBoxItem lbi = (ListBoxItem)this.linedList.ItemContainerGenerator.ContainerFromIndex(i);
                    //ListBox コレクション取得処理の修正acquire=>guid
                    Point tmpGuid = this.linedList.PointFromScreen(lbi.PointToScreen(new Point(lbi.ActualWidth / 2, 0)));
                    //該当アイテムViewModel取得
                    ScanBrowseItemViewModel sbivm = lbi.DataContext as ScanBrowseItemViewModel;
                    //ListBox コレクション取得処理の修正acquire=>guid
                    if (i != itemsSource.Count - 1) {
                        
                        // Right half of a non-last item: insert before the following page, or at
                        // the last page's IndexItem when no following page exists in the full
                        // list.
                        if (pos.X > tmpGuid.X && pos.X <= tmpGuid.X + (lbi.ActualWidth / 2)) {
                            //選択しているアイテムの前の位置に挿入する
                            pageNum = Int32.Parse(sbivm.PageVal);
                            if (pageNum < itemsViewModel.Count) {
                                dstItemIndex = itemsViewModel[Int32.Parse(sbivm.PageVal)].IndexItem;
                            }
                            else {
                                dstItemIndex = itemsViewModel[itemsViewModel.Count - 1].IndexItem;
                            }
                            break;
                        }
                        else if (pos.X >= 0 && pos.X <= tmpGuid.X) {
                            //選択しているアイテムの後ろの位置に挿入する
                            pageNum = Int32.Parse(sbivm.PageVal) - 1;
                            // The left-half test has 0 as its lower bound, not the item's left
                            // edge; earlier items have centres left of the drop point and fail it,
                            // so the first item whose centre is right of X wins, which also
                            // catches drops in the gap between two thumbnails.
                            dstItemIndex = itemsViewModel[pageNum].IndexItem;
                            break;
                        }
                    }
                    else if (i == itemsSource.Count - 1) {
                        //ListBox コレクション取得処理の修正acquire=>guid
                        pageNum = Int32.Parse(itemsSource[itemsSource.Count -1].PageVal);
                        //スキャン後に仕分け線を付けた時のドキュメント数が改ページ後に増えるを参考に、下記条件が追加する
                        if (pageNum < itemsViewModel.Count) {
                            // Last item of the row while more pages follow in other rows: with
                            // bVerticalIndicatorAfter set, the destination is the next page, one
                            // less when the last item shows its before-marker; otherwise it is the
                            // last item itself.
                            if ((DataContext as ScanBrowseLineViewModel).parentViewModel.bVerticalIndicatorAfter) {
                                dstItemIndex = itemsViewModel[pageNum].IndexItem;
                                if (itemsViewModel[pageNum - 1].AdornerVisible == true) {
                                    dstItemIndex--;
                                }
                            }
                            else {
                                dstItemIndex = itemsViewModel[(pageNum - 1)].IndexItem;
                            }
                        }
                        else {
                            // Last item of the row and final page overall: left of its centre
                            // inserts at that page, anything else gets GetPageCount(), an index
                            // past the end that sends the pages into the group branch below.
                            if (pos.X >= 0 && pos.X <= tmpGuid.X) {
                                dstItemIndex = itemsViewModel[itemsViewModel.Count - 1].IndexItem;
                                break;
                            }
                            else {
                                dstItemIndex = this.ScanChannel.GetPageCount();
                            }
                        }
                        (DataContext as ScanBrowseLineViewModel).parentViewModel.bVerticalIndicatorAfter = true;
                        break;
                        //スキャン後に仕分け線を付けた時のドキュメント数が改ページ後に増えるを参考に、上記条件が追加する
                    }
                }
                // dstItemIndex stays -1 when the loop ran over no items, for example an empty row;
                // the drop then targets index 0.
                if (dstItemIndex == -1) {
                    dstItemIndex = 0;
                }
                foreach (ScanBrowseItemViewModel item in dragItemsViewModel) {
                    // ドラッグ中のアイテムを配列に格納します。
                    if (item != null) {
                        itemIndexList.Add(item.IndexItem);
                    }
                }

                // When every page is being dragged there is nothing left to move them relative to,
                // so the drop ends with DraggingMode cleared and no MoveImage call.
                if (itemIndexList.Count == itemsViewModel.Count) {
                    dadController.DraggingMode = false;
                    return;
                }

                // pageInfo is the matched page; pageNum is 0 after a drop left of page 1's centre
                // or when nothing matched, and is raised to 1 so index 0 is read instead of -1.
                // The group branch is taken when the destination is at or past the page count, or
                // when the next page lies in another separator while the matched page shows its
                // after-marker; the pages then go to SeparatorIndex - 1 with INSERTSEPA_GROUP,
                // else to dstItemIndex with INSERTSEPA_PAGE.
                PageInfo pageInfo = null;
                //複数ドキュメント機能を利用時にドキュメント移動の問題を直す修正
                if (pageNum != 0) {
                    pageInfo = this.ScanChannel.GetPageInfo(itemsViewModel[pageNum -1].IndexItem);
                }
                else {
                    pageNum++;
                    pageInfo = this.ScanChannel.GetPageInfo(itemsViewModel[pageNum -1].IndexItem);
                }

                //次に移動される用紙は、セパレータ用紙で、次の改ページの標識を付けた場合
                if (dstItemIndex >= this.ScanChannel.GetPageCount() ||
                    (dstItemIndex < this.ScanChannel.GetPageCount()
                    && pageNum < itemsViewModel.Count
                    && pageInfo.SeparatorIndex != this.ScanChannel.GetPageInfo(itemsViewModel[pageNum].IndexItem).SeparatorIndex
                    && itemsViewModel[(pageNum - 1)].AdornerVisibleAfter == true)) 
                {
                    (DataContext as ScanBrowseLineViewModel).parentViewModel.MoveImage(pageInfo.SeparatorIndex -1, itemIndexList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_GROUP, false);
                }
                else {
                    (DataContext as ScanBrowseLineViewModel).parentViewModel.MoveImage(dstItemIndex, itemIndexList, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE, false);
                }
                // Reached only after a MoveImage call; the all-pages case above clears the flag
                // itself, and a caught exception leaves DraggingMode unchanged.
                dadController.DraggingMode = false;
            //現在スキャン中の画像を操作は、再挑戦と続行のみが許可される。 E60ドラッグの処理中に例外が投げられた   ADD  START 
            } catch (FaultException<PSCProcException> fe) {
                // FaultException<PSCProcException> is the typed WCF fault from the service calls
                // in this handler; its Detail is shown to the user through ShowScanErrorMessage
                // with process type -1 as well as being logged, while other exceptions are only
                // logged.
                Utilities.Instance.ShowScanErrorMessage(fe.Detail, (CommonFunc.PROCESS_TYPE)(-1), false);
                LoggerPSC.Default.Error(String.Format("Failed to listBox_Drop.ErrorCode:{0}", fe.Message));
            //現在スキャン中の画像を操作は、再挑戦と続行のみが許可される。 E60ドラッグの処理中に例外が投げられた   ADD  END
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to listBox_Drop.ErrorCode:{0}", ex.Message));
            }
        }

        private void OnSepDragOver(object sender, DragEventArgs e)
        {
            try {
                // The separator header switches to m_brushSepOver while a drag is over it, marking
                // it as the group drop target; OnSepDragLeave restores m_brushSepNormal.
                this.gdSepHeader.Background = GlobalVariablesModel.m_brushSepOver;
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnSepDragOver.ErrorCode:{0}", ex.Message));
            }
        }

        private void OnSepDragLeave(object sender, DragEventArgs e)
        {
            try {
                this.gdSepHeader.Background = GlobalVariablesModel.m_brushSepNormal;
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnSepDragLeave.ErrorCode:{0}", ex.Message));
            }
        }

        //DragOverイベント発生時
        private void OnDragOver(object sender, DragEventArgs e)
        {
            try {
                // Re-evaluates the markers of the item saved by linedList_DragEnter as the pointer
                // moves over it; nothing happens before an item was entered or after
                // linedList_DragLeave cleared it.
                if (currentEnterItem != null) {
                    this.SetAdornerVisible(currentEnterItem, e);
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnDragOver.ErrorCode:{0}", ex.Message));
            }
        }

        // ScrollViewer Search
        public static DependencyObject GetScrollViewer(DependencyObject o)
        {
            // Depth-first search of the visual tree: returns o itself when it is a ScrollViewer,
            // otherwise the first ScrollViewer found in child order, or null when there is none or
            // the walk fails.
            try {
                // Return the DependencyObject if it is a ScrollViewer
                if (o is ScrollViewer) { return o; }

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++) {
                    DependencyObject child = VisualTreeHelper.GetChild(o, i);

                    var result = GetScrollViewer(child);
                    if (result != null) {
                        return result;
                    }
                }
            } catch (Exception e) {
                LoggerPSC.Default.Error(String.Format("Failed to GetScrollViewer.ErrorCode:{0}", e.Message));
            }
            return null;
        }
        
        //DragLeaveイベント発生時
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            // Leaving the list at or to the right of the last item's centre turns off AllowDrop on
            // linedList, so the list stops being a drop target there; leaving further left turns
            // it back on. Example: last item spanning 400 to 500 has its centre at 450, so leaving
            // at X 470 disables and at X 120 enables.
            try {
                //Xの数値のみ必要なので、Yの座標は見なくていい。
                Point pos = e.GetPosition(this.linedList);
                Collection<ScanBrowseItemViewModel> itemsSource = DragAndDropController.ItemsSource(this);
                //該当アイテム取得
                ListBoxItem lbi = (ListBoxItem)this.linedList.ItemContainerGenerator.ContainerFromIndex(itemsSource.Count -1);
                Point tmpGuid = this.linedList.PointFromScreen(lbi.PointToScreen(new Point(lbi.ActualWidth / 2, 0)));
                if (pos.X >= tmpGuid.X) {
                    linedList.AllowDrop = false;
                }
                else {
                    linedList.AllowDrop = true;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnDragLeave.ErrorCode:{0}", ex.Message));
            }
        }

        private void listBoxItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try {
                // Arms a possible drag: records the pressed container and the start point in
                // baseListBox coordinates, and sets DraggingMode, which PreviewMouseMove requires.
                // The container is made non-focusable and focus is handed back to the main window
                // at SystemIdle priority, so the focus change runs after the dispatcher has
                // finished higher-priority work queued by the click.
                if (dadController != null) {
        			dadController.DraggingItem = sender as ListBoxItem;
                    dadController.DragStartPoint = e.GetPosition(dadController.baseListBox);
                    dadController.DraggingMode = true;
                    //[サムネイル/ページビュー]ドラッグ＆ドロップ処理成功後にキーボード操作が出来ない 
                    dadController.DraggingItem.Focusable = false;
                    //[サムネイル/ページビュー]ドラッグ＆ドロップ処理成功後にキーボード操作が出来ない
                    //サムネイル/ページビュー　 ドラッグ＆ドロップ処理の後のキーボード操作が出来ない  start 安全方法を取るために、システム優先度を係して同期操作を行う
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                                              new Action<String>(s =>
                                                    {
                                                        Application.Current.MainWindow.Focus(); 
                                                    }),""); 
                    //サムネイル/ページビュー　 ドラッグ＆ドロップ処理の後のキーボード操作が出来ない  end
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to listBoxItem_PreviewMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        private void listBoxItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try {
                // A release that reaches here clears the armed drag, so a press and release that
                // never moved 10 units starts no DoDragDrop; focus is again queued to the main
                // window at SystemIdle.
                if (dadController != null) {
                    dadController.DraggingMode = false;
                    dadController.DraggingItem = null;
                    //[サムネイル/ページビュー]ドラッグ＆ドロップ処理成功後にキーボード操作が出来ない
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, 
                                              new Action<String>(s =>
                                                    {
                                                        Application.Current.MainWindow.Focus(); 
                                                    }),""); 
                    //[サムネイル/ページビュー]ドラッグ＆ドロップ処理成功後にキーボード操作が出来ない
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to listBoxItem_PreviewMouseLeftButtonUp.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// Static, so every row view sees it: the PageVal of the page being dragged, recorded by
        /// the row where the drag started, lets SetAdornerVisible in any row hide markers on that
        /// page. It is reset on each PreviewMouseMove and set again only when all drag conditions
        /// hold.
        /// </summary>
        private static String dragItemPageVal = String.Empty;
        private void listBoxItem_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try {
                if (dadController != null) {
        			ListBoxItem lbi = sender as ListBoxItem;
                    dragItemPageVal = String.Empty;
                    //サムネイル/ページビュー　ドラッグ＆ドロップのドラッグが失敗した場合はダイアログを表示して処理を止める
                    ScanBrowseView sbv = Util.Utilities.SearchParentItem<ScanBrowseView>(this);

                    // A drag starts only when the sender is a ListBoxItem inside a ScanBrowseView,
                    // the left button is down, no ghosts exist yet, rubber-band selection is off,
                    // DraggingMode was armed, itemsList exists, there are at least two items or
                    // more than one group, the first item's MultiImageNumber is 1, and baseListBox
                    // is set; GetGroupCount is called only when itemsList has one item or fewer.
                    if ((lbi == null) || (sbv == null) || (e.LeftButton != MouseButtonState.Pressed) || (dadController.DragGhosts != null) ||
                        (sbv.dragSelectionMode) || (dadController.DraggingMode == false) || dadController.itemsList == null || (dadController.itemsList.Count() <= 1 && this.ScanChannel.GetGroupCount() <= 1 ||  
                        (dadController.itemsList[0].MultiImageNumber != 1 || dadController.baseListBox == null))) {
                        return;
                    }
                    dragItemPageVal = (lbi.DataContext as ScanBrowseItemViewModel).PageVal;
                    Point pos = e.GetPosition(dadController.baseListBox);

                    // Movement threshold of 10 units on either axis from the press point: start
                    // (100,100) and pointer (105,108) starts nothing, pointer (112,100) starts the
                    // drag.
                    if (Math.Abs(pos.X - dadController.DragStartPoint.X) >= 10
                     || Math.Abs(pos.Y - dadController.DragStartPoint.Y) >= 10) {
                        var adornerLayer = dadController.adornerLayer;
                        // With maxNum 1 only i = 0 runs, creating one ghost of the dragged item at
                        // opacity 0.6 at DragStartPoint, attached to the controller's adorner
                        // layer.
                        var maxNum = 1;
                        var dragAdorners = new Collection<DragAdorner>();
                        for (int i = 0; i < maxNum; ++i) {
                            var opacity = 0.6 - i * 0.2;
                            if (opacity < 0) break;
                            var startPoint = dadController.DragStartPoint;
                            startPoint.X += i * 10;
                            startPoint.Y += i * 10;
                            var adorner = new DragAdorner(dadController.baseListBox,
                                lbi,
                                opacity,
                                startPoint);
                            dragAdorners.Add(adorner);
                            adornerLayer.Add(adorner);
                        }

                        // マウスドラッグ状態を記憶します。
                        dadController.DragGhosts = dragAdorners;

                        //DragAndDropを開始するイベント
                        DragDrop.DoDragDrop(lbi, lbi, DragDropEffects.Move);
                        // DoDragDrop blocks until the drop or cancel, so the drop handlers have
                        // already run here; the ghosts are then removed and the controller
                        // cleared. Non-null DragGhosts during the drag is what keeps a second drag
                        // from starting and what QueryContinueDrag checks.
                        foreach (DragAdorner adorner in dadController.DragGhosts) adornerLayer.Remove(adorner);
                        dadController.DraggingItem = null;
                        dadController.DragGhosts = null;
                        e.Handled = false;
                    }
                }
                //現在スキャン中の画像を操作は、再挑戦と続行のみが許可される。 E60ドラッグの処理中に例外が投げられたADD  START 
                } catch (FaultException<PSCProcException> fe) {
                    Utilities.Instance.ShowScanErrorMessage(fe.Detail, (CommonFunc.PROCESS_TYPE)(-1), false);
                    LoggerPSC.Default.Error(String.Format("Failed to listBoxItem_PreviewMouseMove.ErrorCode:{0}", fe.Message));
                //スキャン動作中は、ドラッグ＆ドロップ処理が動作できるようにする END
                } catch (Exception ex) {
                    LoggerPSC.Default.Error(String.Format("Failed to listBoxItem_PreviewMouseMove.ErrorCode:{0}", ex.Message));
                }
        }
        //現在スキャン中の画像を操作は、再挑戦と続行のみが許可される。 E60ドラッグの処理中に例外が投げられた:END 

        private void listBoxItem_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // QueryContinueDrag keeps firing on the drag source during DoDragDrop, which makes it
            // the place to move the ghosts; without ghosts the drag was not started by
            // PreviewMouseMove and nothing is moved.
            if (dadController == null) { return; }
            if (dadController.DragGhosts == null) { return; }
            try {
                // 新しいMouseDown位置を取る
			    Point pos =  CursorInfo.GetNowPosition(this.dadController.baseListBox);

                // 取った位置でIndicatorを移動する
                int i = 0;
                // Each ghost follows the current cursor position in baseListBox coordinates, the
                // i-th one shifted by i * 10 on both axes, so with one ghost it sits exactly at
                // the cursor.
                foreach (var adorner in dadController.DragGhosts) {
                    adorner.LeftOffset = pos.X + i * 10;
                    adorner.TopOffset = pos.Y + i * 10;
                    ++i;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to listBoxItem_QueryContinueDrag.ErrorCode:{0}", ex.Message));
            }
        }

        private void listBoxItem_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            try {
                // Records the touched container and touch point like the mouse press, but does not
                // set DraggingMode.
                if (dadController != null) {
                    dadController.DraggingItem = sender as ListBoxItem;
                    dadController.DragStartPoint = e.GetTouchPoint(dadController.baseListBox).Position;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to listBoxItem_PreviewTouchDown.ErrorCode:{0}", ex.Message));
            }
        }
		
        private void listItem_MouseDown(object sender, MouseButtonEventArgs e) {
            try {
                // Any mouse press on a list item makes the parent view model run
                // SetStoryboardUnchecked with process type -1.
                ScanBrowseViewModel parentViewModel = (DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (parentViewModel != null) {
                    parentViewModel.SetStoryboardUnchecked((CommonFunc.PROCESS_TYPE)(-1));
                }
            } catch (Exception ex) {
            	LoggerPSC.Default.Error(String.Format("Failed to listItem_MouseDown.ErrorCode:{0}", ex.Message));
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try {
                // Adds a Ctrl shortcut on linedList bound to the browse view model's
                // SelectAllCommand, only when WorkSpaceInstance has a browse view; the key is E
                // when the language id is 3082 and A otherwise, and the binding acts while
                // keyboard focus is inside the list.
                if (WorkSpaceInstance.Instance.getBrowseView() != null) {
                    KeyBinding ctrlAKeyBinding = new KeyBinding();
                    int currentLanguageCode = (int)CommonFunc.GetLanguageId();
                    if (currentLanguageCode == 3082) {
                        ctrlAKeyBinding.Key = Key.E;
                    }
                    else {
                        ctrlAKeyBinding.Key = Key.A;
                    }
                    ctrlAKeyBinding.Modifiers = ModifierKeys.Control;
                    ctrlAKeyBinding.Command = WorkSpaceInstance.Instance.getBrowseView().SelectAllCommand;

                    linedList.InputBindings.Add(ctrlAKeyBinding);
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to UserControl_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        private void SetAdornerVisible(ListBoxItem lbi, DragEventArgs e)
        {
            // Chooses the insertion marker for one item during a drag. Example with an item from X
            // 200 to 300: tmpGuid.X is 250, X 230 sets the before-marker, X 280 the after-marker,
            // and X 310 leaves both cleared. No marker is shown when more than one stream is
            // displayed.
            try {
                //サムネイル-ページビュー機能の場合
                if (Model.GlobalVariablesModel.m_iCurrentMultiStreamNumber > 1) {
                    return;
                }
                //アイテム内のポジションを取得
                Point pos = e.GetPosition(linedList);
                //該当アイテム取得
                Point tmpGuid = linedList.PointFromScreen(lbi.PointToScreen(new Point(lbi.ActualWidth / 2, 0)));
                //該当アイテムViewModel取得
                ScanBrowseItemViewModel sel = lbi.DataContext as ScanBrowseItemViewModel;
                //アイテムリスト取得
                Collection<ScanBrowseItemViewModel> itemsSource = DragAndDropController.ItemsSource(this);
                // An item that is not in this row's ItemsSource, for example a container belonging
                // to another row, is ignored.
                int index = itemsSource.IndexOf(sel);
                if (index < 0) {
                    return;
                }
                if (sel != null) {
                    if (itemsSource != null) {

                        int nTotalSize = itemsSource.Count;         //アイテムの数を取得する。
                        // The page being dragged never shows a marker over itself: dragging page
                        // "5" across its own thumbnail leaves both flags cleared.
                        if (sel.PageVal == dragItemPageVal) {         //行けば行かないほど。
                            sel.AdornerVisible = false;
                            sel.AdornerVisibleAfter = false;
                        }
                        else if (index != nTotalSize - 1) {
                            sel.AdornerVisible = false;
                            sel.AdornerVisibleAfter = false;
                            //まずマウスを左側設定する
                            if (pos.X > 0 && pos.X <= tmpGuid.X) {
                                //選択しているアイテムの前の位置に挿入する
                                itemsSource[index].AdornerVisible = true;
                                itemsSource[index].AdornerVisibleAfter = false;
                            }
                            //それから左側においてはマウスの位置は右側
                            else if (pos.X > tmpGuid.X && pos.X <= tmpGuid.X + lbi.ActualWidth / 2) {
                                //選択しているアイテムの後の位置に挿入する
                                //Xの値を右側を戻ると、次のアイテムのアイテムの左側場所が取れます。
                                //もし該当の右側を指定する場合、マウスの位置を自分のアイテム内だけ左に判断します。
                                itemsSource[index].AdornerVisible = false;
                                itemsSource[index].AdornerVisibleAfter = true;
                            }
                        }
                        else if (index == itemsSource.Count - 1) {
                            sel.AdornerVisible = false;
                            sel.AdornerVisibleAfter = false;
                            //まずマウスを左側設定する
                            if (pos.X <= tmpGuid.X && pos.X > 0) {
                                //選択しているアイテムの前の位置に挿入する
                                itemsSource[index].AdornerVisible = true;
                                itemsSource[index].AdornerVisibleAfter = false;
                            }
                            //それから左側においてはマウスの位置は右側
                            else if (pos.X > tmpGuid.X && pos.X <= tmpGuid.X + lbi.ActualWidth / 2) {
                                //選択しているアイテムの後の位置に挿入する
                                //Xの値を右側を戻ると、次のアイテムのアイテムの左側場所が取れます。
                                //もし該当の右側を指定する場合、マウスの位置を自分のアイテム内だけ左に判断します。
                                itemsSource[index].AdornerVisible = false;
                                itemsSource[index].AdornerVisibleAfter = true;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SetAdornerVisible.ErrorCode:{0}", ex.Message));
            }
        }

        private void linedList_DragEnter(object sender, DragEventArgs e)
        {
            // Saves the entered item so OnDragOver can keep updating its markers while the pointer
            // moves over it, then sets its markers at once.
            try {
                //カーソル外にListboxに０番目隠れた表示を判断するため、保存してください。
                currentEnterItem = sender as ListBoxItem;
                this.SetAdornerVisible(currentEnterItem, e);
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to linedList_DragEnter.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Item most recently entered during a drag, set by linedList_DragEnter, read by OnDragOver
        /// and cleared by linedList_DragLeave.
        /// </summary>
        private ListBoxItem currentEnterItem;
        private void linedList_DragLeave(object sender, DragEventArgs e)
        {
            // Clears the markers of the item being left, and the before-marker of the following
            // item, which marks the boundary just right of the item being left, so no stale marker
            // stays once the drag moves on.
            try {
                ListBoxItem lbi = sender as ListBoxItem;
                if (lbi != null) {
                    ScanBrowseItemViewModel sel = lbi.DataContext as ScanBrowseItemViewModel;
                    Collection<ScanBrowseItemViewModel> itemsSource = DragAndDropController.ItemsSource(this);
                    if (itemsSource != null && itemsSource.Count > 0) {
                        if (sel != null) {
                            int selIndex = itemsSource.IndexOf(sel);
                            sel.AdornerVisible = false;
                            sel.AdornerVisibleAfter = false;
                            if (selIndex >= 0 && (selIndex < itemsSource.Count - 1) && itemsSource[selIndex+1].AdornerVisible == true) {
                                itemsSource[selIndex+1].AdornerVisible = false;
                                itemsSource[selIndex+1].AdornerVisibleAfter = false;
                            }
                            currentEnterItem = null;
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to linedList_DragLeave.ErrorCode:{0}", ex.Message));
            }
        }

        private void CheckBox_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                // A ScanBrowseView ancestor whose DataContext is not a ScanBrowseViewModel stops
                // the handler; with no such ancestor at all it goes on to UpdateMenuItem on this
                // row's view model.
                ScanBrowseView parentView = Utilities.SearchParentItem<ScanBrowseView>(this);
                if (parentView != null) {
                    ScanBrowseViewModel parentViewModel = parentView.DataContext as ScanBrowseViewModel;  
                    if (parentViewModel == null) {
                        return;
                    }
                }
                (DataContext as ScanBrowseLineViewModel).UpdateMenuItem(this);
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to CheckBox_PreviewMouseRightButtonUp.ErrorCode:{0}", ex.Message));
            }
        }

        private void linedList_MouseLeave(object sender, MouseEventArgs e) {
            try {
                // Works on the whole browse view's item list, not only this row. While any item
                // has a checked indicator or Ctrl or Shift is held, markers are left as they are;
                // otherwise every marker is cleared when the pointer leaves the list.
                ScanBrowseViewModel viewModel = WorkSpaceInstance.Instance.getBrowseView();
                // ViewModel
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null && items.Count > 0) {
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorIsChecked || items[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed) {
                                return;
                            }
                        }
                        for(int i = 0; i < items.Count; i++) {
                            items[i].AdornerVisible = false;
                            items[i].AdornerVisibleAfter = false;
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to linedList_DragLeave.ErrorCode:{0}", ex.Message));
            }
        }

        private void OnSepHeaderMouseLeave(object sender, MouseEventArgs e) {
            try {
                // Leaving the separator header sets the EMPTYVIEW status message with this row's
                // document name and page count, replacing the LINEVIEW message shown while
                // hovering it.
                ScanBrowseLineViewModel dataContext = this.DataContext as ScanBrowseLineViewModel;
                if (dataContext != null) {
                    string strDocumentName = dataContext.DocumentName;
                    int intDocumentPages = dataContext.DocumentPages;
                    ScanBrowseViewModel parentViewModel = dataContext.parentViewModel;
                    if (parentViewModel != null) {
                        parentViewModel.SetStatusMessage(-1,
                            Const.STATUSMSGFLG.EMPTYVIEW,
                            strDocumentName,
                            intDocumentPages);       
                    }
                }   
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnSepHeaderMouseLeave.ErrorCode:{0}", ex.Message));
            }
        }
        private void OnSepHeaderMouseMove(object sender, MouseEventArgs e) {
            try {
                // Hovering the separator header shows the LINEVIEW status for this row's document,
                // except while an indicator is checked or Ctrl or Shift is held, in which case the
                // status is left unchanged.
                ScanBrowseViewModel parentViewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (parentViewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = parentViewModel.itemViewModel;
                    if (items != null) {
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorIsChecked || items[i].IndicatorAfterIsChecked || parentViewModel.bIsCtrlOrShiftPressed) {
                                return;
                            }
                        }
                        string strDocumentName = (this.DataContext as ScanBrowseLineViewModel).DocumentName;
                        int intDocumentPages = (this.DataContext as ScanBrowseLineViewModel).DocumentPages;
                        parentViewModel.SetStatusMessage(-1,
                            Const.STATUSMSGFLG.LINEVIEW,
                            strDocumentName,
                            intDocumentPages);
                    }
                }  
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnSepHeaderMouseMove.ErrorCode:{0}", ex.Message));
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e) {
            try {
                //サムネイル-ページビュー機能の場合
                if (Model.GlobalVariablesModel.m_iCurrentMultiStreamNumber > 1) {
                    return;
                }
                Collection<ScanBrowseItemViewModel> itemsSource = DragAndDropController.ItemsSource(this);
                // ViewModel
                ScanBrowseViewModel viewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;
                // ViewModel
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null) {
                        // A checked indicator or a held Ctrl or Shift freezes the markers, so the
                        // hover code below does not move them.
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorIsChecked || items[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed) {
                                return;
                            }
                        }
                    }
                    //アイテムリスト取得
                    Point pos = e.GetPosition(this.linedList);

                    int nCurrentIndex = 0;      //マウス位置に渡すページ.  
                    int nToSetByIndex = 0;      //ページを格納する変数 
                    // tmpGuid here is the item's top-right corner. Example with 100-wide items
                    // from X 0 showing pages 4, 5, 6: X 160 matches page 5 and, being in its right
                    // half, sets the before-marker of page 6 with index 5; X 120 sets the
                    // before-marker of page 5 with index 4; X 260 on the last item sets page 6's
                    // after-marker with index 6.
                    for (int i = 0; i < itemsSource.Count; ++i) {
                        //該当アイテム取得
                        ListBoxItem lbi = (ListBoxItem)this.linedList.ItemContainerGenerator.ContainerFromIndex(i);
                        //ListBox コレクション取得処理の修正acquire=>guid
                        Point tmpGuid = this.linedList.PointFromScreen(lbi.PointToScreen(new Point(lbi.ActualWidth, 0)));
                        //該当アイテムViewModel取得
                        ScanBrowseItemViewModel sel = lbi.DataContext as ScanBrowseItemViewModel;
                        // Items of this row are cleared as the loop passes them, up to and
                        // including the matched one; only the page right after the match is
                        // cleared beyond that.
                        sel.AdornerVisible = false;
                        sel.AdornerVisibleAfter = false;
                        //ListBox コレクション取得処理の修正acquire=>guid
                        double tmpActualWidth = lbi.ActualWidth;
                        //同一ページにおいてマウスを移動する場合、前部の標識を表示して、マウスを移動する位置を一部のページの赤線を提示してください。
                        if (pos.X > tmpGuid.X - tmpActualWidth && pos.X <= tmpGuid.X) {
                            ScanBrowseItemViewModel moveItem = lbi.DataContext as ScanBrowseItemViewModel;
                            nCurrentIndex = Int32.Parse(sel.PageVal);
                            // sel is switched to the same page in the parent's full list and
                            // moveItem to the page after it, so markers are set on the parent's
                            // items, which can cross into the next row.
                            sel = items[nCurrentIndex - 1];
                            if (i != itemsSource.Count -1) {
                                moveItem = items[nCurrentIndex];
                                moveItem.AdornerVisible = false;
                                moveItem.AdornerVisibleAfter = false;
                            }
                            //前部にはだ位置
                            if (pos.X > 0 && pos.X <= tmpActualWidth / 2) {
                                    sel.AdornerVisible = true;
                                    //サムネイル　垂直改行２行削除問題 start
                                    nToSetByIndex = nCurrentIndex -1;
                                }
                            //後部表記の場合
                            else if (pos.X > tmpGuid.X - tmpActualWidth / 2 && pos.X <= tmpGuid.X && i != itemsSource.Count - 1) {
                                nToSetByIndex = nCurrentIndex;
                                moveItem.AdornerVisible = true;
                            }
                            else if (pos.X > tmpGuid.X - tmpActualWidth && pos.X <= tmpGuid.X - tmpActualWidth / 2) {
                                sel.AdornerVisible = true;
                                nToSetByIndex = nCurrentIndex -1;
                            }
                            else if (pos.X > tmpGuid.X - tmpActualWidth && i == itemsSource.Count - 1) {
                                sel.AdornerVisibleAfter = true;
                                nToSetByIndex = nCurrentIndex;
                            }
                            // The parent view model receives the chosen boundary as
                            // iVerticalIndicatorIndex: PageVal - 1 for a marker before the page,
                            // PageVal for one after it.
                            viewModel.iVerticalIndicatorIndex = nToSetByIndex;
                            break;
                            //サムネイル　垂直改行２行削除問題 end
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnMouseMove.ErrorCode:{0}", ex.Message));
            }
        }

        private void OnMouseLeave(object sender, MouseEventArgs e) {
            try {
                // First pass: while Ctrl or Shift is held, markers on items without a checked
                // indicator are cleared. Second pass: markers are cleared in order up to the first
                // item with a checked indicator; with item 2 checked among items 0 to 4, items 0
                // and 1 are cleared and items 2 to 4 keep theirs.
                ScanBrowseViewModel viewModel = WorkSpaceInstance.Instance.getBrowseView();
                // ViewModel
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null) {
                        //サムネイルビューの表示異常 Start  【画面解像度により、表示異常となる 】（2）『3枚目のドキュメントを改ページ操作しようとすると、その前のドキュメントの境界線が濃くなる』の場合
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorIsChecked || items[i].IndicatorAfterIsChecked || viewModel.bIsCtrlOrShiftPressed) {
                                if (items[i].AdornerVisible || items[i].AdornerVisibleAfter) {
                                    if (viewModel.bIsCtrlOrShiftPressed && !items[i].IndicatorIsChecked && !items[i].IndicatorAfterIsChecked) {
                                        items[i].AdornerVisible = false;
                                        items[i].AdornerVisibleAfter = false;
                                    }
                                }
                            }
                        }  
                        //サムネイルビューの表示異常 End
                        for(int i = 0; i < items.Count; i++) {
                            //サムネイルビューの表示異常 Start
                            if (items[i].IndicatorIsChecked == true || items[i].IndicatorAfterIsChecked == true) {
                            //サムネイルビューの表示異常 End
                                return;
                            }
                            items[i].AdornerVisible = false;
                            items[i].AdornerVisibleAfter = false;
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to OnMouseLeave.ErrorCode:{0}", ex.Message));
            }
        }

        private void VerticalIndicatorChecked(object sender, RoutedEventArgs e) {
            try {
                // Checking the before-indicator turns the first item showing a before-marker into
                // a checked indicator, enables splitting, and clears any page selection so the
                // split and the selection do not both apply.
                ScanBrowseViewModel viewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null) {
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].AdornerVisible) {
                                items[i].IndicatorIsChecked = true;
                                break;
                            }
                        }
                    }
                    viewModel.IsSplitDocEnabled = true;
                    if (viewModel.SelectedPageCount > 0) viewModel.ClearAll();
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to VerticalIndicatorChecked.ErrorCode:{0}", ex.Message));
            }
        }
        private void VerticalIndicatorUnchecked(object sender, RoutedEventArgs e) {
            try {
                // Unchecks the first checked before-indicator, sets IsSplitDocEnabled to false as
                // soon as any item has IndicatorAfterIsChecked false, and clears every marker.
                ScanBrowseViewModel viewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null) {
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorIsChecked) {
                                items[i].IndicatorIsChecked = false;
                                break;
                            }
                        }
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorAfterIsChecked == false) {
                                viewModel.IsSplitDocEnabled = false;
                            }
                            if (items[i].AdornerVisible || items[i].AdornerVisibleAfter) {
                                items[i].AdornerVisible = false;
                                items[i].AdornerVisibleAfter = false;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to VerticalIndicatorUnchecked.ErrorCode:{0}", ex.Message));
            }
        }
        private void VerticalIndicatorAfterChecked(object sender, RoutedEventArgs e) {
            try {
                // Mirror of VerticalIndicatorChecked for the after-marker: the first item showing
                // AdornerVisibleAfter gets IndicatorAfterIsChecked, splitting is enabled, and a
                // page selection is cleared.
                ScanBrowseViewModel viewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null) {
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].AdornerVisibleAfter) {
                                items[i].IndicatorAfterIsChecked = true;
                                break;
                            }
                        }
                    }
                    viewModel.IsSplitDocEnabled = true;
                    if (viewModel.SelectedPageCount > 0) viewModel.ClearAll();
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to VerticalIndicatorAfterChecked.ErrorCode:{0}", ex.Message));
            }
        }
        private void VerticalIndicatorAfterUnchecked(object sender, RoutedEventArgs e) {
            try {
                // Mirror of VerticalIndicatorUnchecked: unchecks the first checked
                // after-indicator, sets IsSplitDocEnabled to false as soon as any item has
                // IndicatorIsChecked false, and clears every marker.
                ScanBrowseViewModel viewModel = (this.DataContext as ScanBrowseLineViewModel).parentViewModel;
                if (viewModel != null) {
                    Collection<ScanBrowseItemViewModel> items = viewModel.itemViewModel;
                    if (items != null)
                    {
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorAfterIsChecked) {
                                items[i].IndicatorAfterIsChecked = false;
                                break;
                            }
                        }
                        for(int i = 0; i < items.Count; i++) {
                            if (items[i].IndicatorIsChecked == false) {
                                viewModel.IsSplitDocEnabled = false;
                            }
                            if (items[i].AdornerVisible || items[i].AdornerVisibleAfter) {
                                items[i].AdornerVisible = false;
                                items[i].AdornerVisibleAfter = false;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to VerticalIndicatorAfterUnchecked.ErrorCode:{0}", ex.Message));
            }
        }

        #endregion

    }
}
