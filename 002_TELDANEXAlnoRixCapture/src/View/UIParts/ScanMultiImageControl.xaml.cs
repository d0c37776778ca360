/*
 * Hosts the image parts image0, image1 and image2 in a clipped container, rescales them when the
 * container is resized and drives their slide animations. On each resize, the first workspace view
 * model's type name picks the enclosing view, and the global fit mode picks which zoom method of
 * that view's model runs. SetVM hands the view model to the image parts and snaps them to their
 * resting layout. NextImage and PreviousImage swap in a new view model and set their storyboard's
 * key frames to the control's current width. When the control is unloaded, the view model's memory
 * is released.
 */
namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Media.Animation;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Util;
    using System.Collections.ObjectModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    /// <summary>
  /// 画像配置、表示コントロール。
  /// 固定長複画像の2ページ分を配置したコントロール。
  /// 2ページ分の画像をスライド表示をするためのコントロールでもある。
  /// </summary>
  public partial class ScanMultiImageControl : UserControl
  {
    /// <summary>
    /// 次頁アニメーション
    /// </summary>
    private Storyboard nextImageStoryboard;
 
    /// <summary>
    /// 前頁アニメーション
    /// </summary>
    private Storyboard previousImageStoryboard;
 
    /// <summary>
    /// 通常アニメーション
    /// </summary>
    private Storyboard showCurrentImageStoryboard;

    #region コンストラクタ

    /// <summary>
    /// ScanMultiImageControl クラスの新しいインスタンスを生成。
    /// </summary>
    public ScanMultiImageControl()
    {
      // Every step is inside one try, so a failure in InitializeComponent or a resource lookup
      // also skips the later subscriptions.
      try
      {
          // 初期化
          InitializeComponent();
 
          // ストーリーボードの取得
          nextImageStoryboard = this.Resources["NextImageStoryboard"] as Storyboard;
          // These lookups use "as", so a resource that is missing or of another type leaves its
          // field null. The Stop and Begin calls in SetVM then throw into that method's catch
          // block.
          previousImageStoryboard = this.Resources["PreviousImageStoryboard"] as Storyboard;
          showCurrentImageStoryboard = this.Resources["ShowCurrentImageStoryboard"] as Storyboard;
 
          // コンテナエレメントのサイズの変更
          layoutRoot.SizeChanged += (s, e) =>
          {
              // 表示領域以外を表示しない。
              layoutRoot.Clip = new RectangleGeometry(new Rect(e.NewSize));
              // The clip set just above is a rectangle from the origin to the new size, so images
              // moved outside the control by the slide offsets are not drawn. The zoom of the
              // hosting view is then recomputed for the new size.
              Layout_SizeChanged();

          };

          // Unloaded triggers a release of the view model's memory, so the control should not be
          // shown again with the same view model afterwards.
          this.Unloaded += new RoutedEventHandler(UnWindowLoaded);
      }
      catch (Exception ex)
      {
          // Errors are logged and not rethrown, so the control can exist with null storyboards or
          // no size handling.
          LoggerPSC.Default.Error("Failed to ScanMultiImageControl." +
            "ErrorCode:" + ex.Message);      
      }
    }
    #endregion
    
    #region layout_SizeChanged
    /// <summary>
    /// 画面サイズが変更されていく時に自動的にビュー表示エリアに合わせて画像をスケール調整する
    /// </summary>
    public void Layout_SizeChanged()
    {
        // Runs on every container resize and can also be called directly. Each branch picks a view
        // model, then calls the zoom method that matches GlobalVariablesModel.m_TempFitToMode.
        try
        {
            // Only the first element of the shared workspace collection decides which branch runs.
            // A null or empty collection makes the whole method do nothing.
            ObservableCollection<WorkspaceViewModel> currentVMs = WorkSpaceInstance.Instance.getInstance();
            if (currentVMs != null
                && currentVMs.Count > 0
                && currentVMs[0].GetType() != null)
            {
                // The match is a substring test on the full type name, so any type whose name
                // contains this text takes this branch. Branch order matters when more than one
                // name would match.
                if (currentVMs[0].GetType().ToString().Contains("ScanBrowseViewModel"))
                {
                    // Walks up from this control to the enclosing ScanBrowseView. If the control
                    // is not hosted inside one, the result is null and nothing is rescaled.
                    ScanBrowseView scanBrowseView = Utilities.SearchParentItem<ScanBrowseView>(this);
                    if (scanBrowseView != null)
                    {
                        if (scanBrowseView.VM != null)
                        {
                            // Any mode not listed below falls through to SetZoomScaleToView. In
                            // the ZOOMONRECTANGLE case, ChangeZoomOnRectangleRange is called with
                            // false in every branch.
                            if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE)
                            {
                                scanBrowseView.VM.FitToWhole();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH)
                            {
                                scanBrowseView.VM.FitToWidth();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE)
                            {
                                scanBrowseView.VM.FitToScale();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.ZOOMONRECTANGLE)
                            {
                                scanBrowseView.VM.ChangeZoomOnRectangleRange(false);
                            }
                            else
                            {
                                scanBrowseView.VM.SetZoomScaleToView();
                            }
                        }
                    }
                }
                else if (currentVMs[0].GetType().ToString().Contains("ScanFullPageViewModel"))
                {
                    // Same pattern as the browse branch, but for a control placed inside a
                    // ScanFullPageView.
                    ScanFullPageView scanFullPageView = Utilities.SearchParentItem<ScanFullPageView>(this);
                    if (scanFullPageView != null)
                    {
                        if (scanFullPageView.VM != null)
                        {
                            if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE)
                            {
                                scanFullPageView.VM.FitToWhole();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH)
                            {
                                scanFullPageView.VM.FitToWidth();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE)
                            {
                                scanFullPageView.VM.FitToScale();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.ZOOMONRECTANGLE)
                            {
                                scanFullPageView.VM.ChangeZoomOnRectangleRange(false);
                            }
                            else
                            {
                                scanFullPageView.VM.SetZoomScaleToView();
                            }                            
                        }
                    }
                }
                else if (currentVMs[0].GetType().ToString().Contains("ScanTwoPageViewModel"))
                {
                    // Same pattern again, for the two-page view.
                    ScanTwoPageView scanTwoPageView = Utilities.SearchParentItem<ScanTwoPageView>(this);
                    if (scanTwoPageView != null)
                    {
                        if (scanTwoPageView.VM != null)
                        {
                            if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE)
                            {
                                scanTwoPageView.VM.FitToWhole();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH)
                            {
                                scanTwoPageView.VM.FitToWidth();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE)
                            {
                                scanTwoPageView.VM.FitToScale();
                            }
                            else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.ZOOMONRECTANGLE)
                            {
                                scanTwoPageView.VM.ChangeZoomOnRectangleRange(false);
                            }
                            else
                            {
                                scanTwoPageView.VM.SetZoomScaleToView();
                            }
                        }
                    }
                }
                else if (currentVMs[0].GetType().ToString().Contains("ConfigMetaDataSettingView")
                    || currentVMs[0].GetType().ToString().Contains("ConfigSeparationSettingView"))
                {
                    // Unlike the other branches, this view model comes from the shared workspace
                    // instance instead of a parent search, so it does not depend on where this
                    // control sits in the tree.
                    ConfigScanRectSettingViewModel vm = WorkSpaceInstance.Instance.getConfigScanRectSettingView();
                    if (vm != null)
                    {
                        if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWHOLE)
                        {
                            vm.FitToWhole();
                        }
                        else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOWIDTH)
                        {
                            vm.FitToWidth();
                        }
                        else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.FITTOSCALE)
                        {
                            vm.FitToScale();
                        }
                        else if (GlobalVariablesModel.m_TempFitToMode == Const.FITTO_MODE.ZOOMONRECTANGLE)
                        {
                            vm.ChangeZoomOnRectangleRange(false);
                        }
                        else
                        {
                            vm.SetZoomScaleToView();
                        }
                    }
                }
            }
           
        }
        catch (Exception ex)
        {
            // Exceptions from any view model's zoom method end up here, and the resize itself
            // still completes.
            LoggerPSC.Default.Error("Failed to Layout_SizeChanged." +
                "ErrorCode:" + ex.Message);
        }
    }
    #endregion

    #region UserControl_Unloaded

    private void UnWindowLoaded(object sender, RoutedEventArgs e)
    {
        try
        {
            // The cast throws if DataContext holds another type. That exception is caught and
            // logged only at Debug level.
            if (this.DataContext != null)
            {
                ((ScanMultiImageControlViewModel)this.DataContext).ReleaseMemory();
            }
        }
        catch (Exception ex)
        {
            LoggerPSC.Default.Debug("Failed to UserControl_Unloaded." +
                  "ErrorCode:" + ex.Message);
        }
    }

    #endregion
    
    #region メソッド
 
    /// <summary>
    /// 画面表示の時にページを初期表示するためのメソッド。
    /// </summary>
    public void SetVM(ScanMultiImageControlViewModel vm)
    {
        try
        {
            //親画面の情報をもらう
            image0.ParentControlInfo = vm.Info;
            // All three image parts get the same Info object, so they size themselves against the
            // same parent details.
            image1.ParentControlInfo = vm.Info;
            image2.ParentControlInfo = vm.Info;
            // Setting DataContext lets the bindings of the image parts pick up the new view
            // model's pages.
            this.DataContext = vm;
 
            // 初期表示するためのアニメーションを開始する
            showCurrentImageStoryboard.Stop();
            // Stopping all three storyboards first means the offsets of an earlier next or
            // previous slide no longer hold their values.
            nextImageStoryboard.Stop();
            previousImageStoryboard.Stop();
            showCurrentImageStoryboard.Begin();
            // SkipToFill jumps straight to the end state of the show-current animation, so the
            // first display appears without a visible transition.
            showCurrentImageStoryboard.SkipToFill();
        }
        catch (Exception ex)
        {
            LoggerPSC.Default.Error("Failed to SetVM." +
               "ErrorCode:" + ex.Message);
        }
    }
 
    /// <summary>
    /// 次ページのアニメーションを表示のメソッド。
    /// </summary>
    public void NextImage(ScanMultiImageControlViewModel vm)
    {
        try
        {
            // The new view model is bound before the key frames change. The storyboard itself is
            // not begun in this method.
            this.DataContext = vm;
 
            // 次ページのアニメーションを設定する
            foreach (Timeline timeline in nextImageStoryboard.Children)
            {
                // Only key-frame double animations are adjusted; other child timelines keep their
                // values from the resource.
                if (timeline is DoubleAnimationUsingKeyFrames)
                {
                    DoubleAnimationUsingKeyFrames dbl = timeline as DoubleAnimationUsingKeyFrames;
                    string targetImageName = Storyboard.GetTargetName(dbl);
                    if (targetImageName == image0.Name)
                    {
                        // The entry offset scales with the current width. For a width of 800,
                        // image0's first frame becomes 800, one full width to the right.
                        dbl.KeyFrames[0].Value = this.ActualWidth;
                    }
                    else if (targetImageName == image1.Name)
                    {
                        // For the same width, image1's second frame becomes -800, one full width
                        // to the left.
                        dbl.KeyFrames[1].Value = -this.ActualWidth;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LoggerPSC.Default.Error("Failed to NextImage." +
              "ErrorCode:" + ex.Message);
        }
    }
 
    /// <summary>
    /// 前ページのアニメーションを表示のメソッド。
    /// </summary>
    public void PreviousImage(ScanMultiImageControlViewModel vm)
    {
        try
        {
            // As with NextImage, only the view model and the offsets are updated here.
            this.DataContext = vm;
 
            // 前ページのアニメーションを設定する
            foreach (Timeline timeline in previousImageStoryboard.Children)
            {
                if (timeline is DoubleAnimationUsingKeyFrames)
                {
                    DoubleAnimationUsingKeyFrames dbl = timeline as DoubleAnimationUsingKeyFrames;
                    string targetImageName = Storyboard.GetTargetName(dbl);
                    if (targetImageName == image1.Name)
                    {
                        // This mirrors NextImage: for a width of 800, image1's second frame
                        // becomes 800, one width to the right.
                        dbl.KeyFrames[1].Value = this.ActualWidth;
                    }
                    else if (targetImageName == image2.Name)
                    {
                        // For the same width, image2's first frame becomes -800, one full width to
                        // the left. An ActualWidth of 0 before layout gives offsets of 0.
                        dbl.KeyFrames[0].Value = -this.ActualWidth;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A storyboard with fewer key frames than the indexes used above raises an
            // out-of-range exception, which is logged here.
            LoggerPSC.Default.Error("Failed to PreviousImage." +
              "ErrorCode:" + ex.Message);
        }
    }
    #endregion
  }
}
