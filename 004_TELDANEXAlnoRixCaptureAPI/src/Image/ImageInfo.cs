/*
 * Reads basic image properties (pixel size, DPI rounded to whole numbers, bit depth and a
 * gray-scale flag) either from a file or from an already loaded System.Drawing.Image. Every
 * constructor ends in the private LoadImageInfo(Image), which copies the values into read-only
 * properties. The file overload opens the file for reading, loads it through Image.FromStream,
 * also reports the file's format GUID, and disposes both image and stream before returning.
 */
using System;

using System.Drawing;
using TELDANEX.AlnoRix.Capture.API.Common;
using System.IO;
using System.Drawing.Imaging;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    public class ImageInfo
    {
        private double _height;
        private double _width;
        private int _bitDepth;
        private int _resolutionX;
        private int _resolutionY;
        private bool _isGrayScale;

        public double Height {
            get { return this._height; }
        }

        public double Width {
            get { return this._width; }
        }
        public int BitDepth {
            get { return this._bitDepth; }
        }
        public int ResolutionX {
            get { return this._resolutionX; }
        }
        public int ResolutionY {
            get { return this._resolutionY; }
        }

        public bool IsGrayScale {
            get { return this._isGrayScale; }
        }

        /// <summary>
        /// Only four pixel formats are recognized; any other, such as a 32-bit ARGB format, gives
        /// 0.
        /// </summary>
        public static int GetBitDepth(PixelFormat pixelFormat) {
            Int32 bitDepth = 0;
            switch (pixelFormat) {
                case PixelFormat.Format1bppIndexed:
                    bitDepth = 1;
                    break;
                case PixelFormat.Format4bppIndexed:
                    bitDepth = 4;
                    break;
                case PixelFormat.Format8bppIndexed:
                    bitDepth = 8;
                    break;
                case PixelFormat.Format24bppRgb:
                    bitDepth = 24;
                    break;
            }
            return bitDepth;
        }

        public ImageInfo(string path) {
            // The format GUID is filled in and then discarded.
            Guid formatGuid = Guid.Empty;
            this.LoadImageInfo(path, out formatGuid);
        }

        public ImageInfo(string path, out Guid formatGuid) {
            this.LoadImageInfo(path, out formatGuid);
        }

        public ImageInfo(System.Drawing.Image img) {
            this.LoadImageInfo(img);
        }

        public void LoadImageInfo(string path, out Guid formatGuid) {
            formatGuid = Guid.Empty;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                // Passing false for validateImageData skips full validation of the image data,
                // which is enough for reading size, resolution and format; RawFormat is read
                // before the image is disposed.
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(fs, false, false)) {
                    this.LoadImageInfo(img);
                    formatGuid = img.RawFormat.Guid;
                }
            }
        }

        private void LoadImageInfo(System.Drawing.Image img) {
            this._height = img.Height;
            this._width = img.Width;
            // The DPI is rounded to the nearest whole number, so 199.5 becomes 200.
            this._resolutionX = (int)Math.Round(img.HorizontalResolution, MidpointRounding.AwayFromZero);
            this._resolutionY = (int)Math.Round(img.VerticalResolution, MidpointRounding.AwayFromZero);
            this._bitDepth = GetBitDepth(img.PixelFormat);
            // Gray scale is inferred from the bit depth alone, so every 8-bit indexed image counts
            // without its palette being inspected, while 1, 4 and 24 bits give false.
            this._isGrayScale = _bitDepth == 8;
        }
    }
}
