namespace TELDANEX.AlnoRix.Capture.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.View.Controller;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    /// <summary>
    /// Interaction logic for ScanBrowseView.xaml: the page list of the batch beside the image of
    /// the selected page.
    /// </summary>
    public partial class ScanBrowseView : UserControl
    {
        /// <summary>
        /// ScanBrowseViewModel を取得します。
        /// </summary>
        public ScanBrowseViewModel VM
        {
            get { return this.DataContext as ScanBrowseViewModel; }
        }

        /// <remarks>Ctrl+Wheel検知.</remarks>
        public bool bCtrlPressed = false;
        /// <remarks>ドラッグ選択中フラグ.</remarks>
        public bool dragSelectionMode;
        /// <remarks>DragAndDropController.</remarks>
        public DragAndDropController dadController;

        /// <summary>
        /// ScanBrowseView を初期化します。
        /// </summary>
        public ScanBrowseView()
        {
            try
            {
                InitializeComponent();
                this.Loaded += new RoutedEventHandler(WindowLoaded);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanBrowseView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 画面ロード時に ViewModel を生成し、データを読み込みます。
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new ScanBrowseViewModel(true);
                if (this.VM != null)
                {
                    this.VM.view = this;
                }

                // ドラッグ＆ドロップ・コントローラの生成
                dadController = DragAndDropController.singleton();

                bool isReady = false;
                // The scan or review the view is opened for. It runs last, after the view is
                // registered, because DoReview and the end of the review find the view there.
                Action start = null;
                // The data is taken over from a view that is already registered, or loaded fresh.
                if (WorkSpaceInstance.Instance.getBrowseView() != null ||
                    WorkSpaceInstance.Instance.getThumbnailView() != null ||
                    WorkSpaceInstance.Instance.getFullPageView() != null ||
                    WorkSpaceInstance.Instance.getTwoPageView() != null)
                {
                    isReady = this.VM.LoadFromOtherView();
                }
                else if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER
                    && GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage)
                {
                    // Display while reviewing: the batch is not loaded here but shown by its review.
                    isReady = this.VM.LoadFromReviewingDisplayPage();
                    start = () => WorkSpaceInstance.Instance.DoReview();
                }
                else if (ScanBrowseViewModel.doScanDisplayBatchScan)
                {
                    // Display pages during scan: no batch exists yet, the scan fills the view.
                    this.VM.LoadFromScanDisplayPageScan();
                    isReady = true;
                    start = this.VM.BatchScan;
                }
                else
                {
                    isReady = this.VM.LoadAndSetView();
                }

                // 読込みできなかった場合は終了する
                if (!isReady)
                {
                    WorkSpaceInstance.Instance.ReleaseMemory();
                    return;
                }

                // ワークスペースに保持
                WorkSpaceInstance.Instance.setBrowseView(this.VM);

                // 選択していた項目まで自動スクロールさせる。
                this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                {
                    this.ScrollView();
                }));

                this.VM.ShortcutKeyInitial();

                if (start != null)
                {
                    start();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WindowLoaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 拡大鏡を解除します。
        /// </summary>
        public void ClearMagnifer()
        {
            try
            {
                this.VM.IsMagnifierChecked = false;
                this.ClipGrid.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ClearMagnifer.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 最終選択項目まで自動スクロールさせます。
        /// </summary>
        public void ScrollViewToLastCheckedItem()
        {
            try
            {
                if (this.VM == null || this.VM.linedItemsSource == null)
                {
                    return;
                }

                // 最終行から選択行を検索する。
                for (int n = this.VM.linedItemsSource.Count - 1; n > -1; n--)
                {
                    foreach (var model in this.VM.linedItemsSource[n].ItemsSource)
                    {
                        if (model.isChecked == true)
                        {
                            this.list.ScrollIntoView(this.VM.linedItemsSource[n]);
                            return;
                        }
                    }
                }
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
            try
            {
                if (this.VM == null || this.VM.linedItemsSource == null)
                {
                    return;
                }

                // 先頭行から選択行を検索する。
                foreach (var line in this.VM.linedItemsSource)
                {
                    foreach (var model in line.ItemsSource)
                    {
                        if (model.isChecked == true)
                        {
                            this.list.ScrollIntoView(line);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScrollView.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
