/*
 * Displays a BitmapImage supplied through the MySource dependency property, switching layoutRoot
 * between loading, image and not-found visual states. Changing MySource invokes a static callback,
 * which forwards the new value to SetImageSource on the owning instance. SetImageSource chooses
 * the state from the value itself. For a usable image it assigns the image through
 * InnerSetImageSource and picks the final state from that method's completion callback. Load
 * failures that the Image control reports later arrive through Image_ImageFailed, which also shows
 * the not-found state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    public partial class ScanImageControl : UserControl
    {
        // Using a DependencyProperty as the backing store for MySource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MySourceProperty =
            DependencyProperty.Register("MySource", typeof(BitmapImage), typeof(ScanImageControl),
              new UIPropertyMetadata(null, new PropertyChangedCallback(MySourcePropertyChangedCallback)));

        /// <summary>
        /// 选中画像控件
        /// </summary>
        public string ParentControlInfo { get; set; }

        /// <summary>
        /// ソース
        /// </summary>
        public BitmapImage MySource
        {
            get
            {
                return (BitmapImage)GetValue(MySourceProperty);
            }
            set
            {
                SetValue(MySourceProperty, value);
            }
        }
        /// <summary>
        /// MySourceの値変更（デリゲート）
        /// </summary>
        /// <param name="d">依存オブジェクト</param>
        /// <param name="e">値</param>
        private static void MySourcePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // The callback is static, so the owning control is recovered from d, and any other
                // owner type is ignored.
                ScanImageControl scanImage = d as ScanImageControl;
                if (scanImage != null)
                {
                    scanImage.SetImageSource(e.NewValue as BitmapImage);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MySourcePropertyChangedCallback.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// 画像控件コンストラクタ
        /// </summary>
        /// <例外>なし</例外>
        public ScanImageControl()
        {
            try
            {

                this.InitializeComponent();
                // ImageFailed is attached only when the named Image part exists after
                // InitializeComponent.
                if (this.image != null)
                {
                    //画像読込エラー時
                    this.image.ImageFailed += this.Image_ImageFailed;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanImageControl.ErrorCode:{0}", ex.Message));
            }

        }
        /// <summary>
        /// 画像設定
        /// </summary>
        /// <param name="img">画像</param>
        private void SetImageSource(BitmapImage img)
        {
            try
            {

                // Snaps to ImageState without a transition first, so each state change below
                // starts from ImageState.
                VisualStateManager.GoToElementState(this.layoutRoot, this.ImageState.Name, false);
                // A null source means there is no image yet, so the loading state is shown.
                if (img == null)
                {
                    VisualStateManager.GoToElementState(this.layoutRoot, this.LoadingState.Name, true);
                }
                else if (img != null && img.UriSource == null && img.StreamSource == null)
                {
                    // A BitmapImage with neither UriSource nor StreamSource has nothing to load,
                    // so it goes straight to the not-found state.
                    VisualStateManager.GoToElementState(this.layoutRoot, this.NotFoundState.Name, true);
                }
                else
                {
                    // The callback gets null on success and the exception on failure, and picks
                    // ImageState or NotFoundState to match.
                    Action<Exception> callback = delegate(Exception error)
                    {
                        if (error == null)
                        {
                            VisualStateManager.GoToElementState(this.layoutRoot, this.ImageState.Name, true);
                        }
                        else
                        {
                            VisualStateManager.GoToElementState(this.layoutRoot, this.NotFoundState.Name, true);
                        }
                    };

                    this.InnerSetImageSource(img, callback);
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetImageSource.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// 画像設定内部処理
        /// </summary>
        /// <param name="img">画像</param>
        /// <param name="completed">完了</param>
        private void InnerSetImageSource(BitmapImage img, Action<Exception> completed)
        {
            try
            {
                if (this.image != null)
                {
                    this.image.Source = img;
                }

                // Success is reported synchronously right after the assignment; errors that the
                // Image raises later are handled by Image_ImageFailed instead.
                completed.Invoke(null);
            }
            catch (Exception ex)
            {
                // The caught exception goes to the callback, which shows the not-found state, and
                // is then logged.
                completed.Invoke(ex);
                LoggerPSC.Default.Error(string.Format("Failed to InnerSetImageSource.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Image_ImageFailed
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">引数</param>
        /// <例外>なし</例外>
        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            try
            {
                VisualStateManager.GoToElementState(this.layoutRoot, this.NotFoundState.Name, true);
                // Marking the event handled stops the routed event from travelling further up the
                // element tree.
                e.Handled = true;

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Image_ImageFailed.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
