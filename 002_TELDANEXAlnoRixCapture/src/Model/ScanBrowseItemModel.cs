/*
 * Item model for one page in the scan browse list: it keeps an image file path, loads that file as
 * an ImageSource on every read and carries page metadata and row heights for the view. The path
 * falls back to a NoImage picture when the given one is empty or missing, and the thumbnail size
 * setting picks fixed line and item heights.
 */
using System;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows;

using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;


using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Model
{
    public class ScanBrowseItemModel
    {
        /// <summary>
        /// Only SetImagePath writes it; the parameterless constructor leaves it null, so
        /// documentImage returns null until a path is set.
        /// </summary>
        private String path { get; set; }

        public ScanBrowseItemModel() { }

        public ScanBrowseItemModel(string _path)
        {
            SetImagePath(_path);
        }

        public String documentImagePath
        {
            get{return path;}
        }

        public void SetImagePath(String _path)
        {
            if( String.IsNullOrEmpty(_path) || !File.Exists(_path) )
            {
                // A placeholder under CommonFunc.CurrentDirectory; it is not checked for
                // existence, and documentImage returns null if it is absent too.
                path = CommonFunc.CurrentDirectory + "assets\\NoImage.JPG";
                return;
            }
            path = _path;
        }

        public ImageSource documentImage
        {
            // A new BitmapImage is built on every get. OnLoad reads the whole file during EndInit
            // so no file handle stays open, and IgnoreImageCache makes a changed file at the same
            // path load fresh rather than from the WPF image cache. Any load error is logged and
            // gives null.
            get
            {
                try
                {
                    if (File.Exists(path))
                    {
                        BitmapImage bmg = new BitmapImage();
                        bmg.BeginInit();
                        bmg.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
                        bmg.CacheOption = BitmapCacheOption.OnLoad;
                        bmg.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                        bmg.EndInit();

                        return bmg;
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(
                        string.Format("Failed to documentImage.ErrorCode:{0}", ex.Message));
                    return null;
                }
            }
        }

        /// <summary>
        /// SMALL gives 86/60 and MIDDLE gives 101/75; any other value, including unknown ones,
        /// gives the large 133/112. Line height is the item height plus 26, 26 or 21.
        /// </summary>
        public void SetBrowseLineHeightAndItemHeight(int iBrowseThumbnailSize)
        {
            if (iBrowseThumbnailSize == (int)Const.BROWSE_THUMBNAIL_SIZE.SMALL)
            {
                this.BrowseLineHeight = 86d;
                this.BrowseItemHeight = 60d;
            }
            else if (iBrowseThumbnailSize == (int)Const.BROWSE_THUMBNAIL_SIZE.MIDDLE)
            {
                this.BrowseLineHeight = 101d;
                this.BrowseItemHeight = 75d;
            }
            else
            {
                this.BrowseLineHeight = 133d;
                this.BrowseItemHeight = 112d;
            }
        }

        public string documentImageName { get; set; }
        public int batchSeparatorIndex { get; set; }
        public Util.Const.PAGE_STATE pageState { get; set; }
        public string batchSepDocumentName { get; set; }
        public BitmapImage bmiImage { get; set; }
        public string rotateState { get; set; }
        public int iPageIndex { get; set; }
        public int index { get; set; }
        public bool TwoSidesFlag { get; set; }
        public string PageSide { get; set; }  
        public double multiStreamNum { get; set; }
        public string ResolutionX { get; set; }
        public string ResolutionY { get; set; }
        public string WidthVal { get; set; }
        public string HeightVal { get; set; }
        public string DepthVal { get; set; }
        public string pageNo { get; set; }
        public string SeparatorString { get; set; }
        public string TotalpageNo { get; set; }
        public BitmapScalingMode ScaleMode { get; set; }
        public EdgeMode EdgeMode { get; set; }
        public int MarkState { get; set; }
        public double BrowseLineHeight { get; set; }
        public double BrowseItemHeight { get; set; }
    }
}
