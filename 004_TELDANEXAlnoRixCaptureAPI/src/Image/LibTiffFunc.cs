/*
 * Saves a GDI+ bitmap as a single-strip, JPEG-compressed TIFF through LibTiff.Net. SaveTiffJpeg
 * gets the pixels from getImageRasterBytes and removes row padding when present. For color it
 * swaps BGR to RGB with convertSamples, then sets the TIFF tags and encodes the whole buffer as
 * strip 0. The class is a lazily created singleton, and CheckLibTiffVersion rejects any
 * LibTiff.Net build other than the expected one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using BitMiracle.LibTiff.Classic;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    /// <summary>
    /// LibTiff.net関連処理クラス
    /// </summary>
    public class LibTiffFunc
    {
        /// <summary>
        /// シングルトンに使うインスタンス
        /// </summary>
        private static LibTiffFunc instance = null;

        /// <summary>
        /// INstance取得
        /// </summary>
        public static LibTiffFunc Instance
        {
            get
            {
                // Created on first access and reused afterwards.
                if(instance == null)
                {
                    instance = new LibTiffFunc();
                }
                return instance;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// newでのインスタンス化を防ぐ
        /// </summary>
        protected LibTiffFunc()
        {
        }

        /// <summary>
        /// LibTiff.Netのバージョンをチェック
        /// </summary>
        public void CheckLibTiffVersion()
        {
            // LibTiff.Netバージョン確認 (the digits of the assembly version the project ships, 2.4.660.0)
            if (Tiff.AssemblyVersion.Replace(".", "") != "246600")
            {
                // バージョン違ったら制御できない
                throw new Exception("LibTiff.Net version is not match.");
            }
        }

        /// <summary>
        /// 指定パスのビットマップをTIFF-JPEGとして保存する
        /// </summary>
        ///
        /// <param name="srcBmp">元々読み込んだビットマップ↑</param>
        /// <param name="dstFileNmae">保存先のファイル名</param>
        /// <param name="dstBitDepth">保存先のビット深度(基本24bitカラー)</param>
        /// <param name="quality">保存先のJpeg圧縮品質</param>
        public void SaveTiffJpeg(System.Drawing.Bitmap srcBmp, string dstFileNmae, int dstBitDepth, int quality)
        {
            PixelFormat format = PixelFormat.Format24bppRgb;

            // Any depth other than 24 is saved as 8-bit grayscale.
            if (dstBitDepth == 24)
            {
                format = System.Drawing.Imaging.PixelFormat.Format24bppRgb;
            }
            else
            {
                format = System.Drawing.Imaging.PixelFormat.Format8bppIndexed;
            }

            // Size and resolution are read before srcBmp is disposed below, so the caller's bitmap
            // can't be used after this call.
            int height = srcBmp.Height;
            int width = srcBmp.Width;
            float resolX = srcBmp.HorizontalResolution;
            float resolY = srcBmp.VerticalResolution;
            
            using (Tiff dst = Tiff.Open(dstFileNmae, "w"))
            {
                Photometric p = Photometric.YCBCR;
                // Three samples per pixel for color, one for gray.
                int samplePix = (format == PixelFormat.Format24bppRgb) ? 3 : 1;
                bool isValidWidth = false;                
                byte[] data = getImageRasterBytes(srcBmp, format, samplePix, out isValidWidth);
                srcBmp.Dispose();
                // 横８BitGrayの場合、無効なデータが混じるので、この処理を入れる
                if (!isValidWidth)
                {
                    // Keeps only width*samplePix bytes of each row and skips the stride padding;
                    // e.g. a color image 101 pixels wide uses 303 bytes of a 304-byte stride, so 1
                    // byte per row is dropped.
                    List<byte> getData = new List<byte>();
                    // The stride can be recovered from the length because the unpadded path
                    // returns Stride*Height bytes.
                    int stride = data.Length / height;
                    int cutLength = width * samplePix;
                    for (int i = 0, jumpCnt = 0; i < height; i++)
                    {
                        for (int k = jumpCnt; k < jumpCnt + cutLength; k++)
                        {
                            getData.Add(data[k]);
                        }
                        jumpCnt += stride;
                    }
                    data = getData.ToArray();
                    getData.Clear();
                }

                if (format == PixelFormat.Format24bppRgb)
                {
                    p = Photometric.YCBCR;
                    // GDI+ stores pixels as BGR, and convertSamples reorders them to RGB in place.
                    convertSamples(data, width, height);
                }
                else if (format == PixelFormat.Format8bppIndexed)
                {
                    p = Photometric.MINISBLACK;
                }

                // Subsampling of 1,1 keeps chroma at full resolution.
                dst.SetField(TiffTag.YCBCRSUBSAMPLING, new object[] { 1, 1 });
                dst.SetField(TiffTag.PHOTOMETRIC, new object[] { p });
                dst.SetField(TiffTag.SAMPLESPERPIXEL, new object[] { samplePix });
                dst.SetField(TiffTag.IMAGEWIDTH, new object[] { width });
                dst.SetField(TiffTag.IMAGELENGTH, new object[] { height });
                dst.SetField(TiffTag.COMPRESSION, new object[] { Compression.JPEG });
                // One strip holds every row, which matches the single WriteEncodedStrip call for
                // strip 0.
                dst.SetField(TiffTag.ROWSPERSTRIP, new object[] { height });
                dst.SetField(TiffTag.JPEGQUALITY, new object[] { quality });
                dst.SetField(TiffTag.XRESOLUTION, new object[] { resolX });
                dst.SetField(TiffTag.YRESOLUTION, new object[] { resolY });
                dst.SetField(TiffTag.BITSPERSAMPLE, new object[] { 8 });
                dst.SetField(TiffTag.ORIENTATION, new object[] { Orientation.TOPLEFT });
                dst.SetField(TiffTag.PLANARCONFIG, new object[] { PlanarConfig.CONTIG });
                dst.WriteEncodedStrip(0, data, data.Length);
                data = null;
            }
            // Forces a collection after the large pixel buffers are released.
            GC.Collect();
        }

        /// <summary>
        /// 画像のバイト情報を取得する
        /// </summary>
        /// 
        /// <param name="bmp">ビットマップ</param>
        /// <returns>画像のデータ情報</returns>
        static byte[] getImageRasterBytes(Bitmap bmp, PixelFormat format, int samplePixel, out bool isValidWidth)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);

            byte[] bits = null;
            isValidWidth = false;
            // Gray is computed from 24-bit RGB pixels; otherwise locking with the requested format
            // makes GDI+ convert the pixels.
            if (format == PixelFormat.Format8bppIndexed)
            {
                BitmapData rgbData = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                byte[] rgb = new byte[rgbData.Stride * rgbData.Height];
                Marshal.Copy(rgbData.Scan0, rgb, 0, rgb.Length);
                int rgbStride = rgbData.Stride;
                bmp.UnlockBits(rgbData);
                // The gray output is packed with no row padding, so this path always reports a
                // valid width.
                bits = new byte[bmp.Width * bmp.Height];
                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        int s = y * rgbStride + x * 3;
                        // Integer form of the BT.601 luma weights 0.114 B, 0.587 G and 0.299 R;
                        // e.g. pure red (B 0, G 0, R 255) gives 255*299/1000 = 76.
                        bits[y * bmp.Width + x] = (byte)((rgb[s] * 114 + rgb[s + 1] * 587 + rgb[s + 2] * 299) / 1000);
                    }
                }
                isValidWidth = true;
                return bits;
            }
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, format);
            bits = new byte[bmpData.Stride * bmpData.Height];
            // Padding is present when GDI+ rounds the stride up to a multiple of four bytes, past
            // width times samples.
            isValidWidth = bmpData.Stride == bmp.Width * samplePixel;

            Marshal.Copy(bmpData.Scan0, bits, 0, bits.Length);

            bmp.UnlockBits(bmpData);
            return bits;
        }

        /// <summary>
        /// RGBの保存順序変更(BGR → RGB)
        /// </summary>
        /// 
        /// <param name="data">画像データ</param>
        /// <param name="width">画像の幅</param>
        /// <param name="height">画像の高さ</param>
        private void convertSamples(byte[] data, int width, int height)
        {
            // Stride is derived from the length; after the trimming in SaveTiffJpeg it equals
            // width*3.
            int stride = data.Length / height;


            for (int i = 0; i < height; i++)
            {
                int tmp = stride * i;
                int endIdx = tmp + width * 3;
                for (int start = tmp; start < endIdx; start += 3)
                {
                    // Swaps the first and third bytes of each 3-byte pixel and leaves green in the
                    // middle.
                    byte temp = data[start + 2];
                    data[start + 2] = data[start];
                    data[start] = temp;
                }

            }

        }
    }
}
