using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// 画像サムネイルのModelクラス
    /// </summary>
    public class ScanThumbnailItemModel
    {
        /// <summary>
        /// Xml管理表のPath属性
        /// </summary>
        private string path { get; set; }

        /// <summary>
        /// 画像サムネイルのModelクラス
        /// </summary>
        public ScanThumbnailItemModel()
        {
        }

        /// <summary>
        /// strPath
        /// </summary>
        /// <param name="_path">The _Path parameter.</param>
        public ScanThumbnailItemModel(string _path)
        {
            // A null, empty or missing file falls back to the bundled no-image picture, so
            // documentImagePath is never null or empty after this constructor. The plain
            // concatenation relies on CurrentDirectory ending with a path separator.
            if (string.IsNullOrEmpty(_path) || File.Exists(_path) == false)
            {
                path = CommonFunc.CurrentDirectory + "assets\\NoImage.JPG";
            }
            else
            {
                path = _path;
            }
        }

        /// <summary>
        /// Xml管理表のPath属性
        /// </summary>
        public string documentImagePath { get { return path; } }

        /// <summary>
        /// 画像
        /// </summary>
        public ImageSource documentImage
        {
            // A new BitmapImage is built on every read, so each binding refresh reopens the file.
            // Nothing is kept in bmiImage.
            get
            {
                // The file is checked again because it may be deleted after construction. The
                // parameterless constructor leaves path null, and File.Exists(null) returns false,
                // so that case yields null.
                try
                {
                    //ファイルが有る場合
                    if (File.Exists(path))
                    {
                        //画像設定情報BitmapImageクラスを作成
                        BitmapImage image = new BitmapImage();
                        //画像設定情報のソースファイルを取得
                        image.BeginInit();
                        image.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
                        //画像設定情報のソースファイルを作成
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        //画像設定情報が無視するキャッシュ
                        image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                        // OnLoad reads the whole file here and releases it, so the file can be
                        // replaced or deleted while shown. IgnoreImageCache makes a rewritten file
                        // at the same path show its new pixels.
                        image.EndInit();
                        return image;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // Decode and I/O errors yield null instead of throwing into the binding, so a
                    // bad file just shows no picture. The logged "ErrorCode" is the exception
                    // message.
                    LoggerPSC.Default.Error(string.Format("Failed to documentImage.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// パスから取得したファイル名（画像ファイル名拡張子無し）
        /// </summary>
        public string documentImageName { get; set; }

        /// <summary>
        /// Gets or sets the BmiImage.
        /// </summary>
        public BitmapImage bmiImage { get; set; }

        /// <summary>
        /// Gets or sets the rotateState.
        /// </summary>
        public string rotateState { get; set; }

        /// <summary>
        /// Gets or sets the current ImagePageIndex.
        /// </summary>
        public int iPageIndex { get; set; }

        /// <summary>
        /// Gets or sets the Index.
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether TwoSidesFlag.
        /// </summary>
        public bool TwoSidesFlag { get; set; }

        /// <summary>
        /// Gets or sets the PageSide.
        /// </summary>
        public string PageSide { get; set; }

        /// <summary>
        /// Gets or sets the multiStreamNum.
        /// </summary>
        public double multiStreamNum { get; set; }

        /// <summary>
        /// Gets or sets the ResolutionX.
        /// </summary>
        public string ResolutionX { get; set; }

        /// <summary>
        /// Gets or sets the ResolutionY.
        /// </summary>
        public string ResolutionY { get; set; }

        /// <summary>
        /// Gets or sets the WidthVal.
        /// </summary>
        public string WidthVal { get; set; }

        /// <summary>
        /// Gets or sets the HeightVal.
        /// </summary>
        public string HeightVal { get; set; }

        /// <summary>
        /// Gets or sets the DepthVal.
        /// </summary>
        public string DepthVal { get; set; }

        /// <summary>
        /// Gets or sets the pageNo.
        /// </summary>
        public string pageNo { get; set; }

        /// <summary>
        /// Gets or sets the SepatorString.
        /// </summary>
        public string SeparatorString { get; set; }

        /// <summary>
        /// Gets or sets the TotalpageNo.
        /// </summary>
        public string TotalpageNo { get; set; }

        /// <summary>
        /// Gets or sets the ScaleMode.
        /// </summary>
        public BitmapScalingMode ScaleMode { get; set; }

        /// <summary>
        /// Gets or sets the EdgeMode.
        /// </summary>
        public EdgeMode EdgeMode { get; set; }

        /// <summary>
        /// Gets or sets the MarkState.
        /// </summary>
        public int MarkState { get; set; }
    }
}
