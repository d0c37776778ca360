/*
 * Holds two preview images in static fields shared by the whole process: a front image and a
 * second (right) image. setImage and setImageRight keep the source BitmapImage and wrap it in a
 * TransformedBitmap with no transform, which the getters return. setTransImage rebuilds only the
 * front wrapper, from the stored source, with a rotation. Errors are logged, not thrown, so
 * callers see null or an older image instead of an exception.
 */
namespace TELDANEX.AlnoRix.Capture.Util
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

    /// <summary>For storing previewd image.</summary>
    public class ViewImageInstance
    {
        /// <summary>For front image.</summary>
        private static TransformedBitmap timageData;

        /// <summary>For front image.</summary>
        private static BitmapImage imageData;

        /// <summary>For back image.</summary>
        private static TransformedBitmap timageDataRight;

        /// <summary>For back image.</summary>
        private static BitmapImage imageDataRight;

        /// <summary>Rotates front image and set image to property.</summary>
        /// <param name="irotation">Angle.</param>
        public static void setTransImage(int irotation)
        {
            try
            {
                // Built from imageData, not from the current wrapper, so angles do not add up:
                // rotating by 90 and then by 90 again gives 90, not 180.
                TransformedBitmap _tb = new TransformedBitmap();
                _tb.BeginInit();
                _tb.Source = imageData;

                // The angle is in degrees; if this setup throws, the error is logged and
                // timageData keeps its previous image.
                RotateTransform _rotateTransform = new RotateTransform(irotation);
                _tb.Transform = _rotateTransform;
                _tb.EndInit();

                // Set this image to Preview.
                timageData = _tb;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to setTransImage.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>Gets rotated image.</summary>
        /// <returns>Rotated image.</returns>
        public static TransformedBitmap getImage()
        {
            // Null until setImage has run, and again after DisposeImage.
            return timageData;
        }

        /// <summary>Stores Front image to private property.</summary>
        /// <param name="_img">Front image.</param>
        public static void setImage(BitmapImage _img)
        {
            try
            {
                // The source is stored before the wrapper is built, so if building fails, getImage
                // still shows the old image while a later setTransImage rotates the new one.
                imageData = _img;

                TransformedBitmap tb = new TransformedBitmap();
                tb.BeginInit();
                tb.Source = imageData;
                tb.EndInit();

                timageData = tb;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to setImage.ErrorCode:{0}", e.Message));
            }
        }


        /// <summary>Release image.</summary>
        public static void DisposeImage()
        {
            try
            {
                // Only drops these references; the previous bitmaps stay alive while other code
                // still holds them.
                imageData = null;
                timageData = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to DisposeImage.ErrorCode:{0}", e.Message));
            }
        }

        #region Secound Picture about preview.

        /// <summary>Get second image.</summary>
        /// <returns>TransformedBitmap object.</returns>
        public static TransformedBitmap getImageRight()
        {
            // No rotation method exists for this side, so this always returns the unrotated
            // wrapper set by setImageRight.
            return timageDataRight;
        }

        /// <summary>Store second image to local private property.</summary>
        /// <param name="_imgRight">BitmapImage object of 2nd image.</param>
        public static void setImageRight(BitmapImage _imgRight)
        {
            try
            {
                // Same order as setImage: a failed wrapper leaves the new source with the old
                // wrapper.
                imageDataRight = _imgRight;

                TransformedBitmap tb = new TransformedBitmap();
                tb.BeginInit();
                tb.Source = imageDataRight;
                tb.EndInit();
                timageDataRight = tb;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to setImageRight.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>Release image in memory for Secound image.</summary>
        public static void DisposeImageRight()
        {
            try
            {
                // Clears only the right-side pair; the front image is untouched.
                imageDataRight = null;
                timageDataRight = null;
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(String.Format("Failed to DisposeImageRight.ErrorCode:{0}", e.Message));
            }
            
        }
    }

    #endregion
}
