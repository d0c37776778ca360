/*
 * Writes JPEG output through WPF imaging: reduced-size thumbnails of a source image, and
 * grayscale, rotated copies of a page's temporary image. Both public methods build a
 * JpegBitmapEncoder with one frame and pass it to SaveEncoder, which replaces any file already at
 * the target path. The class is a lazily created singleton reached only through Instance.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media;

using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Batch;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    public class MediaImageFunc : ImageFunc
    {
        /// シングルトン
        private static MediaImageFunc instance;
        public static MediaImageFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MediaImageFunc();
                }
                return instance;
            }
        }

        private MediaImageFunc() { }

        /// <summary>
        /// サムネイル保存
        /// </summary>
        /// <param name="thumbnailFileName">保存先サムネイル画像ファイル名</param>
        /// <param name="srcFileName">格納元画像ファイル名</param>
        /// <param name="factor">縮小倍率</param>
        /// <param name="quality">画質</param>
        /// <param name="ii">ImageInfo 基本</param>
        public void CreateThumbnailImage(string thumbnailFileName, string srcFileName, int factor,
            out ImageInfo ii, int quality = 74)
        {
            int tmbWidth, tmbHeight;
            // 基本情報取得
            ii = new ImageInfo(srcFileName);
            // 1ページも読み込まれなかった場合
            if (ii.Height == 0 || ii.Width == 0)
            {
                // ii is already assigned at this point, so the caller still gets the zero
                // dimensions even though no thumbnail file is written.
                return;
            }

            // サムネイルサイズの計算
            CalcThumbnailSize((int)ii.Width, (int)ii.Height, factor, out tmbWidth, out tmbHeight);

            // Setting both decode sizes makes WPF decode straight to the thumbnail size instead of
            // the full image. OnLoad reads the whole file during EndInit so it is not held open,
            // and IgnoreImageCache forces a fresh decode even if this path was loaded before.
            BitmapImage bmi = new BitmapImage();
            bmi.BeginInit();
            bmi.UriSource = new Uri(srcFileName, UriKind.RelativeOrAbsolute);
            bmi.DecodePixelHeight = tmbHeight;
            bmi.DecodePixelWidth = tmbWidth;
            bmi.CacheOption = BitmapCacheOption.OnLoad;
            bmi.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            bmi.EndInit();
            JpegBitmapEncoder jpg = new JpegBitmapEncoder();
            jpg.QualityLevel = quality;
            jpg.Frames.Add(BitmapFrame.Create(bmi));

            SaveEncoder(jpg, thumbnailFileName);
        }

        // Jpegファイル保存
        public void SaveGrayJPEG(string dstFileName, PageInfo pi, int quality)
        {
            JpegBitmapEncoder jpg = new JpegBitmapEncoder();
            jpg.QualityLevel = quality;
            // The encoder applies the rotation while writing, so the page's temporary file itself
            // is left as it was.
            jpg.Rotation = GetJpegRotation(pi.Orientation);
            jpg.Frames.Add(BitmapFrame.Create(GetGrayBitmapSrc(pi)));
            SaveEncoder(jpg, dstFileName);
        }
        /// <summary>
        /// Deletes any file already at filePath, then writes the encoder output to a new stream.
        /// When a Check2GBMultiTiff is given, it is started before Save and stopped after it, and
        /// IsOver2GB is set if the finished file exceeds 2147483648 bytes (2 GiB). Neither public
        /// method here passes a check, so for them that branch is skipped.
        /// </summary>
        private void SaveEncoder(BitmapEncoder encoder, string filePath, Check2GBMultiTiff check = null)
        {
            try
            {
                // 同名画像の削除
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                // ファイル保存
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    // 2GBチェック 開始
                    if (check != null)
                    {
                        check.StartCheck(fs);
                    }
                    encoder.Save(fs);
                    // 2GBチェック 終了
                    if (check != null)
                    {
                        check.StopCheck();
                        if (fs.Length > 2147483648L)
                        {
                            check.IsOver2GB = true;
                        }
                    }
                    fs.Dispose();
                }
            }
            finally
            {
                encoder = null;
            }
        }
        /// <summary>
        /// Loads the page's temporary file fully into memory. It returns the image as is when
        /// BitCount is 8, and otherwise wraps it in a Gray8 conversion with a 256-shade palette.
        /// For example, a 24-bit colour page or a 1-bit page is converted, while an 8-bit page
        /// passes through.
        /// </summary>
        private BitmapSource GetGrayBitmapSrc(PageInfo pi)
        {
            BitmapImage img = new BitmapImage();
            img.BeginInit();
            img.CacheOption = BitmapCacheOption.OnLoad;
            // 読込
            img.UriSource = new Uri(pi.TempFileFullPath);
            img.EndInit();

            // グレースケール変換
            if (pi.BitCount != 8)
            {
                return new System.Windows.Media.Imaging.FormatConvertedBitmap(img, PixelFormats.Gray8, BitmapPalettes.Gray256, 0.0);
            }
            return img;
        }
        /// <summary>
        /// Any orientation value outside the four listed cases falls back to no rotation.
        /// </summary>
        private Rotation GetJpegRotation(PageInfo.PAGE_ORIENTATION orientation)
        {
            // 向き変更
            Rotation rotation = Rotation.Rotate0;
            switch (orientation)
            {
                // 未設定なら0度で保存
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_0:
                    rotation = Rotation.Rotate0;
                    break;
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_90:
                    rotation = Rotation.Rotate90;
                    break;
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_180:
                    rotation = Rotation.Rotate180;
                    break;
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_270:
                    rotation = Rotation.Rotate270;
                    break;
                default:
                    rotation = Rotation.Rotate0;
                    break;
            }

            return rotation;
        }
    }
}
