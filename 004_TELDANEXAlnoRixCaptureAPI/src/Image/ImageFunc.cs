/*
 * Converts, checks and re-saves scanned or inserted page images (TIFF, BMP and JPEG) through one
 * shared instance. The save entry points first decide whether a page can be file-copied; this
 * happens only when there is no bit-depth change and no rotation, and the extension, detected
 * format, compression and JPEG quality all match. Otherwise they load the temporary page, convert
 * its depth, rotate it in place and encode it. TIFF output goes either to the GDI+ encoder with a
 * chosen compression or, for JPEG-compressed TIFF, to LibTiffFunc. Inserted files are checked for
 * real format, bit depth, byte order and compression, and multi-frame TIFFs are split into one
 * file per frame before copying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    using Image = System.Drawing.Image;

    #region ImageFunc
    public class ImageFunc
    {
        #region Variable

        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance.
        /// </summary>
        private static ImageFunc instance;

        #endregion

        #region Property

        /// <summary>
        /// Creates the instance on the first read and hands back the same object on every later
        /// read.
        /// </summary>
        public static ImageFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ImageFunc();
                }
                return instance;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Protected, so outside code goes through Instance while derived classes can still
        /// construct.
        /// </summary>
        protected ImageFunc()
        {
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Opens the file read-only and reads the compression code of frame 0 only, so the returned
        /// list always holds exactly one entry. The image is built from the open stream, so the
        /// stream must outlive it; that is why the usings are nested.
        /// </summary>
        public List<TIFF_COMPRESSION> GetTifCompressionType(string fileName)
        {
            List<TIFF_COMPRESSION> comLst = new List<TIFF_COMPRESSION>();
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (Image src = Image.FromStream(fs, false, false))
                {
                    // Frame 0 is selected explicitly so that the property list read next belongs
                    // to the first page.
                    Guid objGuid = src.FrameDimensionsList[0];
                    FrameDimension objDimension = new FrameDimension(objGuid);
                    src.SelectActiveFrame(objDimension, 0);
                    //Compression tag
                    int index = Array.IndexOf(src.PropertyIdList, 259);
                    // If the compression tag is absent, IndexOf yields -1 and this array access
                    // throws.
                    PropertyItem item = src.PropertyItems[index];
                    // The first two bytes of the tag value are read in machine byte order and cast
                    // straight to TIFF_COMPRESSION; for example, a value of 4 becomes CCITTFAX4.
                    comLst.Add((TIFF_COMPRESSION)BitConverter.ToUInt16(item.Value, 0));
                }
            }
            return comLst;
        }

        /// <summary>
        /// Does the same lookup on an image that is already loaded and reads whichever frame is
        /// active; SplitTiff relies on this after each SelectActiveFrame call.
        /// </summary>
        public List<TIFF_COMPRESSION> GetTifCompressionType(Image img)
        {
            List<TIFF_COMPRESSION> comLst = new List<TIFF_COMPRESSION>();
            //Compression tag
            int index = Array.IndexOf(img.PropertyIdList, 259);
            PropertyItem item = img.PropertyItems[index];
            comLst.Add((TIFF_COMPRESSION)BitConverter.ToUInt16(item.Value, 0));
            return comLst;
        }

        /// <summary>
        /// Builds a JPEG thumbnail sized by CalcThumbnailSize and returns the source's ImageInfo
        /// through ii. ii is set even when the image has zero width or height, but in that case no
        /// thumbnail file is written.
        /// </summary>
        public void CreateThumbnailImage(string thumbnailFileName, string srcFileName, int factor, out ImageInfo ii, long quality = 75)
        {
            int thumbWidth = 0;
            int thumbHeight = 0;

            using (Image img = Image.FromFile(srcFileName))
            {
                ii = new ImageInfo(img);

                if ((ii.Height != 0) && (ii.Width != 0))
                {
                    CalcThumbnailSize(img.Width, img.Height, factor, out thumbWidth, out thumbHeight);
                    // GetThumbnailImage requires this delegate; ThumbnailCallback returns false,
                    // so the operation is never aborted.
                    Image.GetThumbnailImageAbort callback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
                    using (Image thumb = img.GetThumbnailImage(thumbWidth, thumbHeight, callback, IntPtr.Zero))
                    {
                        // Saved at the given quality (75 by default) through the private SaveJPEG,
                        // which also strips two property tags from the thumbnail.
                        SaveJPEG(thumbnailFileName, thumb, quality);
                    }
                }
            }
        }

        /// <summary>
        /// Copies each source file into dstFolder and replaces imgFileLst with the new paths. A
        /// multi-frame TIFF expands into one file per frame and adds a true flag per frame; every
        /// other file is copied as is with a false flag. Flags are appended and never reset, so
        /// lstResaved lines up with the new list only if it is passed in empty.
        /// </summary>
        public void CopyFileList(string dstFolder, ProfileSettings settings, ref List<string> imgFileLst, ref List<bool> lstResaved)
        {
            List<string> dstFileList = new List<string>();
            List<string> splitedArray;
            string dstFileName;
            foreach (string srcFileName in imgFileLst)
            {
                splitedArray = null;
                // SplitMultiFile throws for any extension other than .tif, .bmp and .jpg, which
                // stops the whole list after the earlier copies have already been made.
                if (!SplitMultiFile(srcFileName, dstFolder, settings, out splitedArray))
                {
                    CopyFile(dstFolder, srcFileName, out dstFileName);
                    dstFileList.Add(dstFileName);
                    lstResaved.Add(false);
                }
                else
                {
                    dstFileList.AddRange(splitedArray);
                    for (int i = 0; i < splitedArray.Count; i++)
                    {
                        lstResaved.Add(true);
                    }
                }
            }
            // Assigned only after the loop, so if an exception occurs the caller's list keeps the
            // original paths.
            imgFileLst = dstFileList;
        }

        /// <summary>
        /// Wraps the file path in a PageInfo with the given orientation, source depth and grayscale
        /// flag, then passes true to SaveTiff so that it always re-encodes and never takes the copy
        /// branch.
        /// </summary>
        public void ReSaveTiff(string dstFileName, string filePath, PageInfo.PAGE_ORIENTATION orientation, ProfileSettings.COMPRESSION_TYPE compression, int srcBitDepth, int dstBitDepth, bool isGrayScale, int quality)
        {
            PageInfo pi = new PageInfo(filePath);
            pi.Orientation = orientation;
            pi.BitCount = srcBitDepth;
            pi.IsGrayScale = isGrayScale;
            SaveTiff(dstFileName, pi, compression, dstBitDepth, quality, true);
        }

        /// <summary>
        /// Writes one page as TIFF, either by re-encoding through SaveSingleTiff or by copying the
        /// temp file byte for byte.
        /// </summary>
        public void SaveTiff(string dstFileName, PageInfo pi, ProfileSettings.COMPRESSION_TYPE compression, int dstBitDepth, int quality, bool isNeedToReSave = false)
        {
            // A destination depth of 0 means keep the source depth; -1, whether passed in or taken
            // from pi.BitCount, is rejected.
            dstBitDepth = (dstBitDepth == 0) ? pi.BitCount : dstBitDepth;
            if (dstBitDepth == -1) { throw new ArgumentException("bitDepth is invalid."); }
            // When isNeedToReSave is false, the requested compression takes part in the
            // comparison, so a temp TIFF that is already compressed as requested is simply copied.
            if (isNeedToReSave || IsNeedToDoReSave(pi, dstFileName, dstBitDepth, quality, compression))
            {
                ImageCodecInfo ici = GetEncoderInfo(ImageFormat.Tiff);
                if (ici == null)
                {
                    throw new NotSupportedException("This machine is not support tiff file.");
                }

                // Any existing destination is deleted before encoding; the copy branch below
                // overwrites in place instead.
                CommonFunc.Instance.DelFile(dstFileName, true);
                SaveSingleTiff(dstFileName, pi.TempFileFullPath, pi.Orientation, compression, ici, pi.BitCount, dstBitDepth, pi.IsGrayScale, quality);
            }
            else
            {
                File.Copy(pi.TempFileFullPath, dstFileName, true);
            }
        }
        
        /// <summary>
        /// Makes the same copy-or-encode decision as SaveTiff, but for BMP output. IsNeedToDoReSave
        /// runs with its default quality and compression, so for .bmp only the depth, rotation and
        /// detected format matter.
        /// </summary>
        public void SaveBMP(string dstFileName, PageInfo pi, int dstBitDepth)
        {
            dstBitDepth = (dstBitDepth == 0) ? pi.BitCount : dstBitDepth;
            if (dstBitDepth == -1) { throw new ArgumentException("dstBitDepth is invalid."); }
            if (IsNeedToDoReSave(pi, dstFileName, dstBitDepth))
            {
                CommonFunc.Instance.DelFile(dstFileName, true);
                // A depth change goes through a full Bitmap; otherwise the temp file is opened as
                // a stream and the decoded image is rotated and saved directly.
                if (IsNeedToConvertBitDepth(pi.BitCount, dstBitDepth, pi.IsGrayScale))
                {
                    using (Bitmap bmp = new Bitmap(pi.TempFileFullPath))
                    {
                        using (Bitmap dstBmp = ConvertBitDepth(pi.BitCount, dstBitDepth, pi.IsGrayScale, bmp))
                        {
                            SaveBMP(dstFileName, pi.Orientation, dstBmp);
                        }
                    }
                }
                else
                {
                    using (FileStream fs = new FileStream(pi.TempFileFullPath, FileMode.Open, FileAccess.Read))
                    {
                        using (Image src = Image.FromStream(fs, false, false))
                        {
                            SaveBMP(dstFileName, pi.Orientation, src);
                        }
                    }
                }
            }
            else
            {
                File.Copy(pi.TempFileFullPath, dstFileName, true);
            }
        }
        
        /// <summary>
        /// Writes one page as JPEG. With dstBitDepth 0, a 24-bit or grayscale 8-bit source keeps
        /// its depth and anything else becomes 8. Example: pi.BitCount 1 gives dstBitDepth 8, so
        /// the page goes to MediaImageFunc.SaveGrayJPEG.
        /// </summary>
        public void SaveJPEG(string dstFileName, PageInfo pi, int quality, int dstBitDepth)
        {
            if (dstBitDepth == 0)
            {
                if (pi.BitCount == 24 || (pi.BitCount == 8 && pi.IsGrayScale))
                {
                    dstBitDepth = pi.BitCount;
                }
                else
                {
                    dstBitDepth = 8;
                }
            }
            if (dstBitDepth == -1) { throw new ArgumentException("dstBitDepth is invalid."); }
            // The temp file is copied only when it is a non-progressive JPEG saved at the same
            // quality and needs no conversion or rotation.
            if (IsNeedToDoReSave(pi, dstFileName, dstBitDepth, quality))
            {
                CommonFunc.Instance.DelFile(dstFileName, true);
                // Every 8-bit target is handed to MediaImageFunc.SaveGrayJPEG; only other depths
                // use the GDI+ encoder in this method.
                if (dstBitDepth == 8)
                {
                    MediaImageFunc.Instance.SaveGrayJPEG(dstFileName, pi, quality);
                }
                else
                {
                    if (IsNeedToConvertBitDepth(pi.BitCount, dstBitDepth, pi.IsGrayScale))
                    {
                        using (Bitmap bmp = new Bitmap(pi.TempFileFullPath))
                        {
                            using (Bitmap dstBmp = ConvertBitDepth(pi.BitCount, dstBitDepth, pi.IsGrayScale, bmp))
                            {
                                SaveJPEG(dstFileName, pi.Orientation, quality, dstBmp);
                            }
                        }
                    }
                    else
                    {
                        using (FileStream fs = new FileStream(pi.TempFileFullPath, FileMode.Open, FileAccess.Read))
                        {
                            using (Image src = Image.FromStream(fs, false, false))
                            {
                                SaveJPEG(dstFileName, pi.Orientation, quality, src);
                            }
                        }
                    }
                }
            }
            else
            {
                File.Copy(pi.TempFileFullPath, dstFileName, true);
            }
        }

        /// <summary>
        /// Accepts 1-bit images, 24-bit images and 8-bit images whose palette flags equal 2, which
        /// the code records as grayscale. Anything else throws code 1181 for .tif or code 1197 for
        /// .bmp. For any other extension, such as .jpg, the method returns without error even when
        /// the depth is unsupported.
        /// </summary>
        public void CheckInsertFileBitDepth(Image img, string ext)
        {
            int bits = ImageInfo.GetBitDepth(img.PixelFormat);
            bool isGrayScale = false;
            if (!(bits == 1 || bits == 24))
            {
                if (bits == 8)
                {
                    // The assignment inside the condition keeps isGrayScale for the error message,
                    // so an 8-bit color palette is reported as IsGrayScale False.
                    if (isGrayScale = (img.Palette.Flags == 2))
                    {
                        return;
                    }
                }
            }
            else
            {
                return;
            }

            Exception error = new NotSupportedException(string.Format("Do not support {0}bit(IsGrayScale:{1}) file.", bits, isGrayScale));
            switch (ext)
            {
                case ".tif":
                    throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), error, 1181, PSCError.FLAG.NONE);
                case ".bmp":
                    throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), error, 1197, PSCError.FLAG.NONE);
                default:
                    break;
            }
        }

        /// <summary>
        /// Does work only for .tif. It reads the BitsPerSample entries returned by LoadMultiTiffIFD
        /// and sums the per-sample values of each entry.
        /// </summary>
        public void CheckInsertTiffBitDepth(string filePath, string ext)
        {
            if (ext == ".tif")
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    List<DirectoryEntry> dirLst = new List<DirectoryEntry>();
                    List<ushort> tagIdLst = new List<ushort> { (ushort)BitMiracle.LibTiff.Classic.TiffTag.BITSPERSAMPLE };
                    MultiTiffFunc.Instance.LoadMultiTiffIFD(fs, tagIdLst, ref dirLst, 0);
                    Exception error;
                    byte[] tmpValueBytes;
                    int tmpValueTotal, t;
                    foreach (DirectoryEntry de in dirLst)
                    {
                        error = null;
                        tmpValueBytes = de.LoadValueBytes(fs);
                        tmpValueTotal = 0;
                        // Each sample value is read as two bytes, and the sum must be 1, 8 or 24.
                        // Example: an RGB entry of 8,8,8 sums to 24 and passes, while 8,8,8,8 sums
                        // to 32 and throws.
                        for (t = 0; t < de.Cnt; t++)
                        {
                            tmpValueTotal += BitConverter.ToUInt16(tmpValueBytes, t * 2);
                        }
                        if (tmpValueTotal != 24 && tmpValueTotal != 8 && tmpValueTotal != 1)
                        {
                            error = new NotSupportedException(string.Format("Do not support {0}bit file.", tmpValueTotal));
                        }
                        if (error != null)
                        {
                            // Thrown at the first entry that fails, so the entries after it are
                            // not checked.
                            throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), error, 1181, PSCError.FLAG.NONE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks an inserted file: its extension must be .bmp, .jpg or .tif and must match the
        /// format GDI+ detects, and BMP and TIFF depths are then checked. Every exception raised
        /// inside, including PSCExceptions from the depth checks, is wrapped again with code 1198.
        /// </summary>
        public void CheckInsertFileBitDepth(string fileName, string ext)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    using (Image src = Image.FromStream(fs, false, false))
                    {
                        string checkExtFormat = "ext({0}) is not same as real iamge({1}).";
                        switch (ext)
                        {
                            case ".bmp":
                                // RawFormat comes from the decoded content, so a file renamed to
                                // the wrong extension is rejected here.
                                if (src.RawFormat.Guid != ImageFormat.Bmp.Guid)
                                {
                                    throw new NotSupportedException(string.Format(checkExtFormat, ext, "BMP"));
                                }
                                CheckInsertFileBitDepth(src, ext);
                                break;
                            // For .jpg only the format is checked; no depth check follows.
                            case ".jpg":
                                if (src.RawFormat.Guid != ImageFormat.Jpeg.Guid)
                                {
                                    throw new NotSupportedException(string.Format(checkExtFormat, ext, "JPEG"));
                                }
                                break;
                            case ".tif":
                                if (src.RawFormat.Guid != ImageFormat.Tiff.Guid)
                                {
                                    throw new NotSupportedException(string.Format(checkExtFormat, ext, "TIF"));
                                }
                                CheckInsertFileBitDepth(src, ext);
                                // Opens the same file a second time while fs is still open; both
                                // opens are read-only, and the default FileStream sharing allows
                                // concurrent reads.
                                CheckInsertTiffBitDepth(fileName, ext);
                                break;
                            default:
                                // The extension is compared as given, so spellings such as .TIF or
                                // .jpeg land in this branch.
                                throw new NotSupportedException(string.Format("Do not support {0} image.", ext));
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), ex, 1198, PSCError.FLAG.NONE);
                }
            }
        }

        /// <summary>
        /// Reads the first two bytes and accepts only the little-endian TIFF byte-order mark.
        /// Big-endian files, and files shorter than two bytes, leave other values in the buffer and
        /// are rejected with code 1181.
        /// </summary>
        public void CheckTiffFileType(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                byte[] tmpBytes = new byte[2];
                fs.Read(tmpBytes, 0, 2);
                if (tmpBytes[0] != 0x49 || tmpBytes[1] != 0x49)//"II"
                {
                    Exception error = new NotSupportedException(string.Format("Do not support [{0}] type file.", Encoding.ASCII.GetString(tmpBytes)));
                    throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), error, 1181, PSCError.FLAG.NONE);
                }
            }
        }

        /// <summary>
        /// Throws with code 1181 at the first code outside the listed set; an empty list passes.
        /// </summary>
        public void CheckTiffFileCompression(List<TIFF_COMPRESSION> comLst)
        {
            Exception error;
            foreach (TIFF_COMPRESSION tiffCom in comLst)
            {
                if (!(tiffCom == TIFF_COMPRESSION.NONE
                    || tiffCom == TIFF_COMPRESSION.CCITTRLE
                    || tiffCom == TIFF_COMPRESSION.CCITTFAX3
                    || tiffCom == TIFF_COMPRESSION.CCITTFAX4
                    || tiffCom == TIFF_COMPRESSION.LZW
                    || tiffCom == TIFF_COMPRESSION.OJPEG
                    || tiffCom == TIFF_COMPRESSION.JPEG
                    || tiffCom == TIFF_COMPRESSION.PACKBITS))
                {
                    error = new NotSupportedException(string.Format("Do not support [{0}] compression file.", tiffCom));
                    throw PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), error, 1181, PSCError.FLAG.NONE);
                }
            }
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// A page needs re-encoding when its depth changes, when it is rotated, or when
        /// IsSameExtAndCompressionFile finds that the temp file differs from what the destination
        /// asks for. The defaults of quality 100 and COMPRESSION_TYPE.NONE apply to the BMP and
        /// JPEG callers that leave them out.
        /// </summary>
        protected bool IsNeedToDoReSave(PageInfo pi, string dstFileName, int dstBitDepth, int quality = 100, ProfileSettings.COMPRESSION_TYPE compression = ProfileSettings.COMPRESSION_TYPE.NONE)
        {
            return IsNeedToConvertBitDepth(pi.BitCount, dstBitDepth, pi.IsGrayScale)
                || pi.Orientation != PageInfo.PAGE_ORIENTATION.ORIENTATION_0
                || !IsSameExtAndCompressionFile(pi.TempFileFullPath, dstFileName, pi.JpegQuality, quality, pi.BitCount, compression);
        }

        /// <summary>
        /// Rotates the image it is given in place, so the caller's image object is changed.
        /// </summary>
        private void SaveBMP(string dstFileName, PageInfo.PAGE_ORIENTATION orientation, Image img)
        {
            Rotate(orientation, img);
            // Written through a FileStream, so the path is resolved as every other file access
            // resolves it (also where GDI+ is not the Windows one).
            using (FileStream fs = new FileStream(dstFileName, FileMode.Create, FileAccess.Write))
            {
                img.Save(fs, ImageFormat.Bmp);
            }
        }

        private void SaveJPEG(string dstFileName, PageInfo.PAGE_ORIENTATION orientation, int quality, Image img)
        {
            Rotate(orientation, img);
            SaveJPEG(dstFileName, img, quality);
        }

        /// <summary>
        /// Encodes with a single Quality parameter. Removing tags 259 and 296 also changes the
        /// caller's image object, not only the output file.
        /// </summary>
        private void SaveJPEG(string dstFileName, Image img, long quality)
        {
            ImageCodecInfo ici = GetEncoderInfo(ImageFormat.Jpeg);
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters myEncoderParameters = new EncoderParameters(1);

            myEncoderParameters.Param[0] = new EncoderParameter(myEncoder, quality);
            ClearJPEGPropertyItem(img, 259, 296);
            using (FileStream fs = new FileStream(dstFileName, FileMode.Create, FileAccess.Write))
            {
                img.Save(fs, ici, myEncoderParameters);
            }

            myEncoderParameters.Dispose();
        }

        /// <summary>
        /// Returns the first installed encoder whose FormatID matches; it never returns null and
        /// throws NotSupportedException when nothing matches.
        /// </summary>
        private ImageCodecInfo GetEncoderInfo(ImageFormat format)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo encoder in encoders)
            {
                if (encoder.FormatID == format.Guid)
                {
                    return encoder;
                }
            }
            throw new NotSupportedException(string.Format("This machine not support format:{0}", format.ToString()));
        }

        /// <summary>
        /// Returns true only when the file was split into per-frame files; false tells CopyFileList
        /// to copy the file whole. The extension is lower-cased, so .TIF works, while .pdf, .tiff,
        /// .jpeg and any other extension throw.
        /// </summary>
        private bool SplitMultiFile(string fileName, string dstFolder, ProfileSettings settings, out List<string> splitedArray)
        {
            bool result = false;
            splitedArray = new List<string>();

            string ext = Path.GetExtension(fileName).ToLower();
            switch (ext)
            {
                case ".tif":
                    result = SplitTiff(fileName, dstFolder, settings, out splitedArray);
                    break;
                case ".bmp":
                case ".jpg":
                    result = false;
                    break;
                case ".pdf":
                default:
                    throw new NotSupportedException();
            }
            return result;
        }

        /// <summary>
        /// Splits a TIFF that has more than one frame into separate files in dstFolder; a
        /// single-frame TIFF writes nothing and returns false.
        /// </summary>
        private bool SplitTiff(string fileName, string dstFolder, ProfileSettings settings, out List<string> splitedArray)
        {
            bool result = false;
            splitedArray = new List<string>();

            // The generated name is used below as a format string, with the 1-based frame number
            // as its only argument.
            string dstFileName = string.Format(@"{0}\{1}", dstFolder, CommonFunc.Instance.GetNewPageNameFormatForScan(TwainConstants.FileFormatType.TIFF));

            //In order to split the multi page tiff, should not use File.Copy directly to read and write the image.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                using (Image src = Image.FromStream(fs, false, false))
                {
                    Guid objGuid = src.FrameDimensionsList[0];
                    FrameDimension objDimension = new FrameDimension(objGuid);
                    int objCount = src.GetFrameCount(objDimension);
                    if (objCount > 1)
                    {
                        for (int i = 0; i < objCount; i++)
                        {
                            string tmpFile = string.Format(dstFileName, i + 1);
                            //Active Frame
                            src.SelectActiveFrame(objDimension, i);
                            // Each frame is checked just before it is saved, so a bad frame throws
                            // after the earlier frames have already been written.
                            CheckInsertFileBitDepth(src, ".tif");
                            CheckTiffFileCompression(GetTifCompressionType(src));
                            // Saved at the frame's own depth with SOFTWARE_DETERMINED compression,
                            // which sends 8-bit and 24-bit frames to LibTiff JPEG and all other
                            // frames to the GDI+ encoder.
                            SaveInsertFile(src, tmpFile, settings);
                            splitedArray.Add(tmpFile);
                        }
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Passes an empty source path, which makes SaveSingleTiff re-encode the active in-memory
        /// frame instead of reloading a file; it also keeps orientation 0 and the frame's own
        /// depth.
        /// </summary>
        private void SaveInsertFile(Image img, string dstFileName, ProfileSettings settings)
        {
            int srcBitDepth = ImageInfo.GetBitDepth(img.PixelFormat);
            ImageCodecInfo ici = GetEncoderInfo(ImageFormat.Tiff);
            SaveSingleTiff(dstFileName, string.Empty, img, PageInfo.PAGE_ORIENTATION.ORIENTATION_0, ProfileSettings.COMPRESSION_TYPE.SOFTWARE_DETERMINED, ici, srcBitDepth, srcBitDepth, (int)settings.JPEGQuality);
        }

        /// <summary>
        /// File.Copy is called without overwrite, so an existing file at the generated name throws
        /// IOException; the two calls after it act on the new copy.
        /// </summary>
        protected void CopyFile(string dstFolder, string srcFileName, out string dstFileName)
        {
            dstFileName = CommonFunc.Instance.GetNewPageNameByFileName(srcFileName, dstFolder);
            System.IO.File.Copy(srcFileName, dstFileName);
            CommonFunc.Instance.SetFileAccount(dstFileName);
            CommonFunc.Instance.SetFileReadOnly(dstFileName, false);
        }

        /// <summary>
        /// Rotates the image in place, clockwise by the page orientation; ORIENTATION_0 and
        /// unlisted values leave it as it is.
        /// </summary>
        private void Rotate(PageInfo.PAGE_ORIENTATION orientation, Image img)
        {
            switch (orientation)
            {
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_90:
                    img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_180:
                    img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_270:
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                case PageInfo.PAGE_ORIENTATION.ORIENTATION_0:
                default:
                    break;
            }
        }

        /// <summary>
        /// Conversion is needed when a non-zero target depth differs from the source, or when the
        /// target is 8 bits and the source is not grayscale. Examples: 24 to 24 gives false;
        /// grayscale 8 to 8 gives false; color 8 to 8 gives true; any source to 0 gives false. The
        /// | operator evaluates both sides.
        /// </summary>
        private bool IsNeedToConvertBitDepth(int srcBitDepth, int dstBitDepth, bool isGrayScale)
        {
            return ((srcBitDepth != dstBitDepth && dstBitDepth != 0)
                | (dstBitDepth == 8 && !isGrayScale));
        }

        /// <summary>
        /// Returns a new bitmap at 1, 8 or 24 bits with the source resolution copied onto it.
        /// Depths 1 and 24 use Bitmap.Clone with the target pixel format, and depth 8 builds a gray
        /// palette image. Any other depth leaves tmpBitmap null, so the SetResolution call throws.
        /// </summary>
        private Bitmap ConvertBitDepth(int srcBitDepth, int dstBitDepth, bool isGrayScale, Bitmap bmp)
        {
            Bitmap tmpBitmap = null;
            switch (dstBitDepth)
            {
                case 1:
                    tmpBitmap = bmp.Clone(new Rectangle(0, 0, bmp.Width, bmp.Height), PixelFormat.Format1bppIndexed);
                    break;
                case 8:
                    GetGrayModeImage(bmp, ref tmpBitmap);
                    break;
                case 24:
                    tmpBitmap = bmp.Clone(new Rectangle(0, 0, bmp.Width, bmp.Height), PixelFormat.Format24bppRgb);
                    break;
                default:
                    break;
            }
            tmpBitmap.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            return tmpBitmap;
        }

        /// <summary>
        /// Fills DestImg with a new 8-bit indexed bitmap whose palette entry n is gray level n, so
        /// each pixel's index equals its luminance.
        /// </summary>
        private unsafe void GetGrayModeImage(Bitmap SrcImg, ref Bitmap DestImg)
        {

            int y=0, i = 0, Height = 0, Width = 0, ScanLineSrc = 0, ScanLineTrg = 0;

            byte* sRow, tRow;
            //256色のグレイスケールのビットマップを作成
            //Bitmapをロック
            BitmapData BmpSrc = SrcImg.LockBits(new Rectangle(0, 0, SrcImg.Width, SrcImg.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

            //ターゲットとなるビットマップを作成
            DestImg = new Bitmap(SrcImg.Width, SrcImg.Height, PixelFormat.Format8bppIndexed);

            //カラーパレットを作成
            ColorPalette palette = DestImg.Palette;
            for (y = 0; y < palette.Entries.Length; y++)
            {
                palette.Entries[y] = Color.FromArgb(255, y, y, y);
            }
            //カラーパレットを適用
            DestImg.Palette = palette;
            //Bitmapをロック
            BitmapData BmpTrg = DestImg.LockBits(
                new Rectangle(0, 0, DestImg.Width, DestImg.Height), ImageLockMode.ReadWrite,
                PixelFormat.Format8bppIndexed);

            Width = BmpSrc.Width;
            Height = BmpSrc.Height;

            // Stride is the padded row length in bytes and can exceed the width times the bytes
            // per pixel, so rows are addressed by stride, not by width.
            ScanLineSrc = BmpSrc.Stride;
            ScanLineTrg = BmpTrg.Stride;

            for (y = 0; y < Height; y++)
            {
                // The source was locked as Format24bppRgb, so GDI+ supplies 3 bytes per pixel in
                // blue, green, red order; offset 2 is therefore red and offset 0 is blue.
                sRow = (byte*)BmpSrc.Scan0 + (y * ScanLineSrc);
                tRow = (byte*)BmpTrg.Scan0 + (y * ScanLineTrg);

                // Example: R 200, G 100, B 50 gives 59.8 + 58.7 + 5.7 = 124.2, which the byte cast
                // truncates to palette index 124.
                for (i = 0; i < Width; i++)
                {
                    //輝度値の算出及び代入
                    *tRow++ = (byte)((*(sRow + 2) * .299) + (*(sRow + 1) * .587) + (*(sRow + 0) * .114));
                    sRow += 3;
                }
            }
            //ロック解除
            SrcImg.UnlockBits(BmpSrc);
            DestImg.UnlockBits(BmpTrg);
        }

        /// <summary>
        /// Loads the page from srcFileName and routes it. With a depth change, the converted bitmap
        /// goes to LibTiff JPEG or to the GDI+ encoder; without one, the file is reopened as a
        /// stream and passed to the image overload.
        /// </summary>
        private void SaveSingleTiff(string dstfileName, string srcFileName, PageInfo.PAGE_ORIENTATION orientation, ProfileSettings.COMPRESSION_TYPE compression, ImageCodecInfo ici, int srcBitDepth, int dstBitDepth, bool isGrayScale, int quality)
        {
            if (IsNeedToConvertBitDepth(srcBitDepth, dstBitDepth, isGrayScale))
            {
                using (Bitmap bmp = new Bitmap(srcFileName))
                {
                    using (Bitmap dstBmp = ConvertBitDepth(srcBitDepth, dstBitDepth, isGrayScale, bmp))
                    {
                        if (IsSaveToTiffJpeg(compression, dstBmp))
                        {
                            Rotate(orientation, dstBmp);
                            LibTiffFunc.Instance.SaveTiffJpeg(dstBmp, dstfileName, dstBitDepth, quality);
                        }
                        else
                        {
                            // The last argument is true only when the bitmap's Flags equal
                            // HasAlpha exactly, not merely when they include it.
                            EncoderValue compressionScheme = GetCompression(compression, dstBitDepth, (dstBmp.Flags == (int)ImageFlags.HasAlpha));
                            SaveSingleTiff(dstfileName, orientation, compressionScheme, ici, dstBmp);
                        }
                    }
                }
            }
            else
            {
                using (FileStream fs = new FileStream(srcFileName, FileMode.Open, FileAccess.Read))
                {
                    using (Image src = Image.FromStream(fs, false, false))
                    {
                        SaveSingleTiff(dstfileName, srcFileName, src, orientation, compression, ici, srcBitDepth, dstBitDepth, quality);
                    }
                }
            }
        }

        /// <summary>
        /// JPEG-compressed TIFF goes through LibTiffFunc on a fresh Bitmap; every other compression
        /// uses the GDI+ encoder on img itself.
        /// </summary>
        private void SaveSingleTiff(string dstfileName, string srcFileName, Image img, PageInfo.PAGE_ORIENTATION orientation, ProfileSettings.COMPRESSION_TYPE compression, ImageCodecInfo ici, int srcBitDepth, int dstBitDepth, int quality)
        {
            if ( IsSaveToTiffJpeg(compression, img) )
            {
                Bitmap bmp = null;
                // An empty path comes from SaveInsertFile, so the active frame is re-encoded to
                // BMP in memory and the new Bitmap holds that frame. With a path, the Bitmap is
                // reloaded from the file instead.
                if (string.IsNullOrEmpty(srcFileName))
                {
                    // The stream is left open because the bitmap reads from it for its lifetime.
                    MemoryStream ms = new MemoryStream();
                    img.Save(ms, ImageFormat.Bmp);
                    bmp = new Bitmap(ms);
                }
                else
                {
                    bmp = new Bitmap(srcFileName);
                }
                // The resolution is copied from img onto the new Bitmap before it is rotated.
                bmp.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                Rotate(orientation, bmp);
                LibTiffFunc.Instance.SaveTiffJpeg(bmp, dstfileName, dstBitDepth, quality);
                // Only the new Bitmap is disposed here; img belongs to the caller.
                DisposeImage(bmp);
                return;
            }
            EncoderValue compressionScheme = GetCompression(compression, srcBitDepth, (img.Flags == (int)ImageFlags.HasAlpha));
            SaveSingleTiff(dstfileName, orientation, compressionScheme, ici, img);
        }

        /// <summary>
        /// True for explicit JPEG compression at any depth, and for SOFTWARE_DETERMINED when the
        /// image's pixel format is 8 or 24 bits; 1-bit and 4-bit images then take the GDI+ encoder.
        /// </summary>
        private bool IsSaveToTiffJpeg(ProfileSettings.COMPRESSION_TYPE compression, Image img)
        {
            int bitCount = ImageInfo.GetBitDepth(img.PixelFormat);
            return ( compression == ProfileSettings.COMPRESSION_TYPE.JPEG
                    || (compression == ProfileSettings.COMPRESSION_TYPE.SOFTWARE_DETERMINED
                        && (bitCount == 24 || bitCount == 8)));
        }

        /// <summary>
        /// Rotates the image in place, then encodes it with one Compression parameter through a
        /// FileStream that creates or truncates the destination.
        /// </summary>
        private void SaveSingleTiff(string dstfileName, PageInfo.PAGE_ORIENTATION orientation, EncoderValue compressionScheme, ImageCodecInfo ici, Image tiffImage)
        {
            Rotate(orientation, tiffImage);
            EncoderParameters ep = new EncoderParameters(1);
            ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)compressionScheme);
            using (FileStream fs = new FileStream(dstfileName, FileMode.Create, FileAccess.Write))
            {
                tiffImage.Save(fs, ici, ep);
            }
            ep.Dispose();
        }

        /// <summary>
        /// Exceptions from Dispose are handed to PSCException.GetPSCEx with code 1001 and are not
        /// rethrown here.
        /// </summary>
        private void DisposeImage(Image img)
        {
            try
            {
                if (img != null)
                {
                    img.Dispose();
                    img = null;
                }
            }
            catch (Exception ex)
            {
                PSCException.GetPSCEx(MethodInfo.GetCurrentMethod(), ex, 1001, PSCError.FLAG.NONE);
            }
        }

        /// <summary>
        /// Maps a profile compression to the GDI+ TIFF encoder value. SOFTWARE_DETERMINED picks
        /// CCITT4 for 1 bit, and none for 4 bits or for 8 bits when the flag is false. It throws
        /// for 24 bits, and for 8 bits when the flag is true; IsSaveToTiffJpeg sends images whose
        /// pixel format is 8 or 24 bits to LibTiff first. Unlisted depths give none, and G3_1D,
        /// JPEG and other unlisted types throw NotSupportedException.
        /// </summary>
        private EncoderValue GetCompression(ProfileSettings.COMPRESSION_TYPE compression, int bitDepth, bool isGrayScale)
        {
            EncoderValue tiffEncoder = EncoderValue.CompressionNone;
            switch (compression)
            {
                case ProfileSettings.COMPRESSION_TYPE.NONE:
                    tiffEncoder = EncoderValue.CompressionNone;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.G3_2D:
                    tiffEncoder = EncoderValue.CompressionCCITT3;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.G4:
                    tiffEncoder = EncoderValue.CompressionCCITT4;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.LZW:
                    tiffEncoder = EncoderValue.CompressionLZW;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.PACKBITS:
                    tiffEncoder = EncoderValue.CompressionRle;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.SOFTWARE_DETERMINED:
                    switch (bitDepth)
                    {
                        case 1:
                            tiffEncoder = EncoderValue.CompressionCCITT4;
                            break;
                        case 4:
                            tiffEncoder = EncoderValue.CompressionNone;
                            break;
                        case 8:
                            if (isGrayScale)//8bit Gray
                            {
                                throw new Exception("Do not support JPEG(8bit Gray) compression by System.Drawing.Imaging.");
                            }
                            else//8bit Color
                            {
                                tiffEncoder = EncoderValue.CompressionNone;
                            }
                            break;
                        case 24:
                            throw new Exception("Do not support JPEG(24bit Color) compression by System.Drawing.Imaging");
                        default:
                            break;
                    }
                    break;
                default:
                    throw new NotSupportedException();
            }
            return tiffEncoder;
        }

        /// <summary>
        /// Reports whether the temp file can be copied unchanged: the lower-cased extensions must
        /// match and the detected format must agree. JPEG also needs a non-progressive file and
        /// equal qualities. TIFF needs frame 0's compression to equal the code that
        /// GetTiffCompression derives from dstCom, plus equal qualities when that code is JPEG. A
        /// matching extension outside the three listed ones throws.
        /// </summary>
        protected bool IsSameExtAndCompressionFile(string srcFileName, string dstFileName, int srcQuality, int dstQuality, int srcBitDepth = 0, ProfileSettings.COMPRESSION_TYPE dstCom = ProfileSettings.COMPRESSION_TYPE.NONE)
        {
            bool result = false;
            Guid srcFormat = Guid.Empty;
            ImageInfo srcImgInfo = new ImageInfo(srcFileName, out srcFormat);
            string srcExt = Path.GetExtension(srcFileName).ToLower();
            string dstExt = Path.GetExtension(dstFileName).ToLower();
            if (srcExt == dstExt)
            {
                switch (srcExt)
                {
                    case ".bmp":
                        result = (srcFormat == ImageFormat.Bmp.Guid);
                        break;
                    case ".jpg":
                        //Judge Progressive Mode file
                        result = ((srcFormat == ImageFormat.Jpeg.Guid && !IsProgressiveJpeg(srcFileName)) && (srcQuality == dstQuality));
                        break;
                    case ".tif":
                        // Example: dstCom SOFTWARE_DETERMINED with srcBitDepth 1 expects
                        // CCITTFAX4, so an uncompressed 1-bit temp TIFF gives false and is
                        // re-encoded.
                        TIFF_COMPRESSION srcComType = GetTiffCompression(dstCom, srcBitDepth, srcImgInfo.IsGrayScale);
                        result = srcFormat == ImageFormat.Tiff.Guid
                            && (GetTifCompressionType(srcFileName)[0] == srcComType)
                            && ((srcComType == TIFF_COMPRESSION.JPEG && (srcQuality == dstQuality)) || (srcComType != TIFF_COMPRESSION.JPEG));
                        break;
                    default:
                        throw new NotSupportedException(string.Format("Can not support file format({0}).", srcExt));
                }
            }
            return result;
        }

        /// <summary>
        /// Any exception while opening or scanning the file is swallowed and reported as false.
        /// </summary>
        public bool IsProgressiveJpeg(string fileName)
        {
            bool result = false;
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    //SOF2 marker
                    long[] offsetTmp = GetJpegTagOffset(fs, 0xC2);
                    result = offsetTmp != null && offsetTmp.Length > 0;
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Walks the JPEG marker segments from offset 2, just past the start marker, and returns
        /// the stream position right after each occurrence of the requested marker. Matches must be
        /// consecutive: a different marker after a match ends the walk, as does a byte other than
        /// 0xFF or marker 218. An empty array means the marker was not found before the walk
        /// stopped.
        /// </summary>
        public long[] GetJpegTagOffset(System.IO.FileStream fs, int tag)
        {
            List<long> resultTmp = new List<long>();
            //Start point must be 2
            fs.Seek(2, SeekOrigin.Begin);

            #region TagOffsetInJpeg
            byte[] tmpBytes = new byte[2];
            while (true)
            {
                fs.Read(tmpBytes, 0, 2);
                if (tmpBytes[0] != 0xFF)
                {
                    break;
                }
                else if (tmpBytes[1] == tag)
                {
                    // The position at this point is just past the marker, which is where its
                    // length field starts.
                    resultTmp.Add(fs.Position);
                }
                else if (resultTmp.Count > 0)
                {
                    //ProgressiveProfileData is violated.
                    break;
                }

                if (tmpBytes[1] == 218)
                {
                    //End of Finde Tag
                    break;
                }

                fs.Read(tmpBytes, 0, 2);
                // The segment length is big-endian and counts its own two bytes. Reversing the
                // bytes gives the value that BitConverter reads on a little-endian machine, and
                // seeking len - 2 lands on the next marker. Example: bytes 00 11 give 17, so 15
                // more bytes are skipped.
                Int16 len = BitConverter.ToInt16(tmpBytes.Reverse().ToArray(), 0);
                fs.Seek(len - 2, SeekOrigin.Current);
            }
            #endregion

            return resultTmp.ToArray();
        }

        /// <summary>
        /// Gives the TIFF compression code expected for a profile setting, for comparison with a
        /// file's actual tag. SOFTWARE_DETERMINED maps 1 bit to CCITTFAX4, 4 bits to none, 8 bits
        /// to JPEG when grayscale and to none otherwise, and 24 bits to JPEG. Any other depth, such
        /// as the default 0, gives none.
        /// </summary>
        protected TIFF_COMPRESSION GetTiffCompression(ProfileSettings.COMPRESSION_TYPE compressionType, int srcBitDepth, bool isGrayScale)
        {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            TIFF_COMPRESSION tiffCom = TIFF_COMPRESSION.NONE;
            switch (compressionType)
            {
                case ProfileSettings.COMPRESSION_TYPE.NONE:
                    tiffCom = TIFF_COMPRESSION.NONE;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.G3_1D:
                    tiffCom = TIFF_COMPRESSION.CCITTRLE;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.G3_2D:
                    tiffCom = TIFF_COMPRESSION.CCITTFAX3;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.G4:
                    tiffCom = TIFF_COMPRESSION.CCITTFAX4;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.JPEG:
                    tiffCom = TIFF_COMPRESSION.JPEG;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.PACKBITS:
                    tiffCom = TIFF_COMPRESSION.PACKBITS;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.LZW:
                    tiffCom = TIFF_COMPRESSION.LZW;
                    break;
                case ProfileSettings.COMPRESSION_TYPE.SOFTWARE_DETERMINED:
                    switch (srcBitDepth)
                    {
                        case 1:
                            tiffCom = TIFF_COMPRESSION.CCITTFAX4;
                            break;
                        case 4:
                            tiffCom = TIFF_COMPRESSION.NONE;
                            break;
                        case 8:
                            tiffCom = (isGrayScale ? TIFF_COMPRESSION.JPEG : TIFF_COMPRESSION.NONE);
                            break;
                        case 24:
                            tiffCom = TIFF_COMPRESSION.JPEG;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    throw new NotSupportedException(string.Format("Can not support Tiff Compression({0}).", compressionType.ToString()));
            }

            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodInfo.GetCurrentMethod()));

            return tiffCom;
        }

        /// <summary>
        /// Scales the image so that its width becomes factor or, for tall shapes, its height
        /// becomes 0.85 times factor, truncating to integers. Example: 2000x3000 with factor 200
        /// gives a width coefficient of 10, but 3000/90 = 33.3 exceeds it, so the coefficient
        /// becomes 3000/170 = 17.65 and the result is 113x170. With 4000x1000, 11.1 does not exceed
        /// 20, giving 200x50.
        /// </summary>
        protected void CalcThumbnailSize(int width, int height, int factor, out int thumbWidth, out int thumbHeight)
        {
            double dblThumbW = width;
            double dblThumbH = height;

            double dblCoef = (double)width / (double)factor;
            if (height / (factor * 0.45) > dblCoef)
            {
                dblCoef = height / (factor * 0.85);
            }

            double dblPercent = 100;
            // dblPercent works out to 100 / dblCoef, so both sides shrink by the same factor; a
            // coefficient of 1 or less keeps the original size.
            if (dblCoef > 1)
            {
                double value = width / dblCoef;
                dblPercent = value / width * 100;
            }

            dblThumbW = (dblPercent / 100) * width;
            dblThumbH = (dblPercent / 100) * height;

            thumbWidth = (int)dblThumbW;
            thumbHeight = (int)dblThumbH;
        }

        private bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Each read of PropertyItems returns a fresh array. After a removal, the loop re-reads the
        /// shorter list and i-- revisits the same index, which now holds the next item.
        /// </summary>
        private void ClearJPEGPropertyItem(Image img, params int[] removeIdLst)
        {
            if (img.PropertyItems != null && img.PropertyItems.Length > 0)
            {
                for (int i = 0; i < img.PropertyItems.Length; i++)
                {
                    PropertyItem tmpPI = img.PropertyItems[i];
                    if (removeIdLst != null && removeIdLst.Contains(tmpPI.Id))
                    {
                        img.RemovePropertyItem(tmpPI.Id);
                        i--;
                    }
                }
            }
        }

        #endregion

        #region TIFFInfo

        /// <summary>
        /// The numeric values match the codes stored in the TIFF compression tag, which
        /// GetTifCompressionType casts directly. A code with no member still casts, and then fails
        /// every comparison in CheckTiffFileCompression.
        /// </summary>
        public enum TIFF_COMPRESSION
        {
            /// <summary>
            /// 圧縮を行わない。
            /// </summary>
            NONE = 1,

            /// <summary>
            /// CCITT の変更ハフマン符号化。一次元のみの圧縮方式で、CCITTG への移行を容易にしている。
            /// </summary>
            CCITTRLE = 2,

            /// <summary>
            /// CITT の G3 ファックスの圧縮。これは一次元または二次元（一次元は効率が悪く、そのため非推奨）のハフマン符号化である。
            /// </summary>
            CCITTFAX3 = 3,

            /// <summary>
            /// CCITT の G4 ファックスの圧縮。
            /// </summary>
            CCITTFAX4 = 4,

            /// <summary>
            /// LZW。
            /// </summary>
            LZW = 5,

            /// <summary>
            /// OJPEG。
            /// </summary>
            OJPEG = 6,

            /// <summary>
            /// JPEG。
            /// </summary>
            JPEG = 7,

            /// <summary>
            /// ADOBE_DEFLATE。
            /// </summary>
            ADOBE_DEFLATE = 8,

            /// <summary>
            /// NeXT。
            /// </summary>
            NEXT = 32766,

            /// <summary>
            /// CCITTRLEW。
            /// </summary>
            CCITTRLEW = 32771,

            /// <summary>
            /// PACKBITS。
            /// </summary>
            PACKBITS = 32773,

            /// <summary>
            /// THUNDERSCAN。
            /// </summary>
            THUNDERSCAN = 32809,

            /// <summary>
            /// IT8CTPAD。
            /// </summary>
            IT8CTPAD = 32895,

            /// <summary>
            /// IT8LW。
            /// </summary>
            IT8LW = 32896,

            /// <summary>
            /// IT8MP。
            /// </summary>
            IT8MP = 32897,

            /// <summary>
            /// IT8BL。
            /// </summary>
            IT8BL = 32898,

            /// <summary>
            /// PIXARFILM。
            /// </summary>
            PIXARFILM = 32908,

            /// <summary>
            /// PIXARLOG。
            /// </summary>
            PIXARLOG = 32909,

            /// <summary>
            /// DEFLATE。
            /// </summary>
            DEFLATE = 32946,

            /// <summary>
            /// DCS。
            /// </summary>
            DCS = 32947,

            /// <summary>
            /// JBIG。
            /// </summary>
            JBIG = 34661,

            /// <summary>
            /// SGILOG。
            /// </summary>
            SGILOG = 34676,

            /// <summary>
            /// SGILOG24。
            /// </summary>
            SGILOG24 = 34677,

            /// <summary>
            /// JP2000。
            /// </summary>
            JP2000 = 34712,
        }

        #endregion
    }
    #endregion
}
