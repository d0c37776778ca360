namespace TELDANEX.AlnoRix.Capture.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    /// <summary>
    /// Interaction logic for ScanFullPageView.xaml.
    /// </summary>
    public partial class ScanFullPageView : UserControl
    {
        /// <summary>
        /// ScanFullPageViewModel を取得します。
        /// </summary>
        public ScanFullPageViewModel VM
        {
            get { return this.DataContext as ScanFullPageViewModel; }
        }

        /// <remarks>Ctrl+Wheel検知.</remarks>
        public bool bCtrlPressed = false;
        /// <remarks>ページ番号入力欄のフォーカス.</remarks>
        public bool bIsEnterNumberTextBoxGotFocus = false;
        /// <remarks>入力欄のフォーカス.</remarks>
        public bool bIsFieldGotFocus = false;
        /// <remarks>ICR設定の表示.</remarks>
        public bool bIsICRSettingVisible = false;
        /// <remarks>ICR設定を作成した時のスクロール位置.</remarks>
        public double dHorizontalOffset;
        /// <remarks>ICR設定を作成した時のスクロール位置.</remarks>
        public double dVerticalOffset;

        /// <summary>
        /// ScanFullPageView を初期化します。
        /// </summary>
        public ScanFullPageView()
        {
            try
            {
                InitializeComponent();
                this.Loaded += new RoutedEventHandler(WindowLoaded);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanFullPageView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 画面ロード時に ViewModel を生成し、データを読み込みます。
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new ScanFullPageViewModel(true);
                if (this.VM != null)
                {
                    this.VM.view = this;
                }

                bool isReady = false;
                // The data is taken over from a view that is already registered, or loaded fresh.
                if (WorkSpaceInstance.Instance.getBrowseView() != null ||
                    WorkSpaceInstance.Instance.getThumbnailView() != null ||
                    WorkSpaceInstance.Instance.getFullPageView() != null ||
                    WorkSpaceInstance.Instance.getTwoPageView() != null)
                {
                    isReady = this.VM.LoadFromOtherView();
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
                WorkSpaceInstance.Instance.setFullPageView(this.VM);

                this.VM.ShortcutKeyInitial();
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
        /// 画像のメモリを解放します。
        /// </summary>
        /// <param name="bNavigateView">画面遷移の場合 true: 表示中の画像は残す。</param>
        public void ReleaseMemory(bool bNavigateView)
        {
            try
            {
                // When the call comes from navigation, the displayed image is kept for the next view.
                if (!bNavigateView)
                {
                    ViewImageInstance.DisposeImage();
                }
                if (this.ImageViewer != null)
                {
                    // Events are detached before the memory stream is released, so no handler
                    // runs against a freed stream.
                    this.ImageViewer.ReleaseEvent();
                    this.ImageViewer.ReleaseMemoryStream();
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseMemory.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// マルチストリーム数に応じて表示切替ボタンとメニューを更新します。
        /// </summary>
        /// <param name="iMaxMultiNum">最大マルチストリーム数。</param>
        public void UpdateMultiStream(int iMaxMultiNum)
        {
            try
            {
                Button[][] buttons = new Button[][]
                {
                    new Button[] { this.btnDisplaySharp11, this.btnDisplaySharp12, this.btnDisplaySharp13 },
                    new Button[] { this.btnDisplaySharp21, this.btnDisplaySharp22, this.btnDisplaySharp23 },
                    new Button[] { this.btnDisplaySharp31, this.btnDisplaySharp32, this.btnDisplaySharp33 },
                };
                MenuItem[] menuItems = new MenuItem[] { this.menuItem_DisplayPage1, this.menuItem_DisplayPage2, this.menuItem_DisplayPage3 };

                // Every button and menu item is hidden first, so only the set for the current mode
                // is shown.
                foreach (Button[] row in buttons)
                {
                    foreach (Button button in row)
                    {
                        button.Visibility = Visibility.Collapsed;
                    }
                }
                foreach (MenuItem menuItem in menuItems)
                {
                    menuItem.Visibility = Visibility.Collapsed;
                }

                // A count of N shows the first N buttons of the current mode, 34 high each.
                int iMode = (int)GlobalVariablesModel.m_DisplaySharpMode;
                int iCount = Math.Max(0, Math.Min(3, iMaxMultiNum));
                for (int i = 0; i < iCount; i++)
                {
                    buttons[iMode][i].Height = 34;
                    buttons[iMode][i].Visibility = Visibility.Visible;
                    menuItems[i].Visibility = Visibility.Visible;
                }
                if (iCount > 0)
                {
                    if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP1)
                    {
                        this.VM.DisplaySharp1ViewHeight = 34 * iCount;
                    }
                    else if (GlobalVariablesModel.m_DisplaySharpMode == Const.DISPLAYSHARP_MODE.DISPLAYSHARP2)
                    {
                        this.VM.DisplaySharp2ViewHeight = 34 * iCount;
                    }
                    else
                    {
                        this.VM.DisplaySharp3ViewHeight = 34 * iCount;
                    }
                }

                // The check mark follows the stream currently shown.
                for (int i = 0; i < menuItems.Length; i++)
                {
                    menuItems[i].IsChecked = (GlobalVariablesModel.m_iCurrentMultiStreamNumber == i + 1);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateMultiStream.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// 表示ページを設定します。
        /// </summary>
        /// <param name="mode">PAGE_CHANGE: ページの変更、FIELD_CHANGE: 項目のあるページへ移動。</param>
        /// <param name="iIndexInScanJob">ジョブ内のページ位置。</param>
        /// <param name="iIndex">表示中のページ位置。</param>
        public void SetPageIndex(Const.IMAGE_CHANGE_MODE mode, int iIndexInScanJob, int iIndex)
        {
            try
            {
                if (mode == Const.IMAGE_CHANGE_MODE.FIELD_CHANGE)
                {
                    // The field panel keeps its view model; the caller selects the field on it.
                    this.VM.FieldPage(iIndexInScanJob, iIndex);
                }
                else
                {
                    ScanFieldViewModel fieldViewModel = this.VM.SetPageIndex(iIndexInScanJob, iIndex);
                    if (WorkSpaceInstance.Instance.CheckIsExistField() && this.RightPanel != null)
                    {
                        this.RightPanel.DataContext = fieldViewModel;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetPageIndex.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ICR設定を閉じます。
        /// </summary>
        public void CloseICRSetting()
        {
            try
            {
                this.bIsICRSettingVisible = false;
                this.VM.IsICRSettingVisible = false;
                if ((this.ICRSettingView != null)
                    && (this.ICRSettingView.Children != null))
                {
                    this.ICRSettingView.Children.Clear();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseICRSetting.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// ICR設定を領域の近くに表示します。
        /// </summary>
        /// <param name="rectStart">開始ポイント</param>
        /// <param name="rectEnd">終了ポイント</param>
        public void CreateICRSetting(Point rectStart, Point rectEnd)
        {
            try
            {
                this.dHorizontalOffset = this.scrollViewer1.HorizontalOffset;
                this.dVerticalOffset = this.scrollViewer1.VerticalOffset;
                double dViewWidth = this.scrollViewer1.ViewportWidth;
                double dViewHeight = this.scrollViewer1.ViewportHeight;
                double dImageViewWidth = this.ImageViewer.multiImageControl.Width;

                // An image narrower than the viewport is centred; otherwise the scroll offset is
                // subtracted.
                double arrowX = (dViewWidth >= dImageViewWidth)
                    ? (dViewWidth - dImageViewWidth) / 2 + rectStart.X
                    : rectStart.X - this.dHorizontalOffset;
                double arrowY = rectStart.Y - this.dVerticalOffset;
                double arrowRectEndY = rectEnd.Y - this.dVerticalOffset;

                //領域座標が表示枠を超えた場合
                if (arrowX > dViewWidth || arrowY > dViewHeight || arrowRectEndY < 0)
                {
                    this.VM.IsICRSettingVisible = false;
                    return;
                }

                // The panel is 150 wide: it is kept inside the viewport, under the zone when
                // there is room there and over it otherwise.
                this.VM.ICRSettingX = Math.Max(0, Math.Min(arrowX, dViewWidth - 150));
                this.VM.ICRSettingY = ((dViewHeight - arrowRectEndY) >= 75) ? arrowRectEndY + 125 : Math.Max(120, arrowY + 40);
                this.VM.IsICRSettingVisible = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CreateICRSetting.ErrorCode:{0}", ex.Message));
            }
        }

    }
}
