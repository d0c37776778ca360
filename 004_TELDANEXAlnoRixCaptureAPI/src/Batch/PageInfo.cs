/*
 * Describes one captured page image: its temp and thumbnail file paths, pixel size, resolution,
 * bit depth, orientation, side, patch code, mark flags and the per-field results inherited from
 * ItemInfo. Construction chains from the default constructor, which sets every default, through
 * the file-name constructor, which records the path, to the settings constructor, which may read
 * the image and then builds the field list; the TWAIN constructor adds scanner-reported values
 * last. Image reading and thumbnail creation catch exceptions, set IsInvalidData and pass the
 * exception to PSCException.GetPSCEx.
 */
using System;
using System.Collections.Generic;

using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Common;
using System.IO;
using System.Xml.Serialization;
using TELDANEX.AlnoRix.Capture.API.Util;
using System.Drawing.Imaging;
using TELDANEX.AlnoRix.Capture.API.Image;
using TELDANEX.AlnoRix.Capture.API.Settings.Field;
using TELDANEX.AlnoRix.Capture.TWAIN;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    public class PageInfo : ItemInfo
    {
        public string FilePath { get; set; }
        public string TempFileFullPath { get; set; }
        public string TempFileName { get; set; }
        public string TempThumbnailFileName { get; set; }
        public string TempThumbnailFileFullPath { get; set; }
        /// <summary>
        /// Holds MARK_STATE bits as an int so several can combine, e.g. MULTIFEED with BLANKPAGE
        /// gives 0x09.
        /// </summary>
        public int MarkState { get; set; }
        public int StreamCounter { get; set; }
        public PAGE_SIDE PageSide { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int ResolutionX { get; set; }
        public int ResolutionY { get; set; }
        public int BitCount { get; set; }
        public PAGE_ORIENTATION Orientation { get; set; }
        public int DocSepIndex { get; set; }
        public int BatchSepIndex { get; set; }
        public bool Filtered { get; set; }
        public FILTER_KIND Filter { get; set; }
        public PATCH_CODE PatchCodeType { get; set; }
        public ASCSourceStream SourceStream { get; set; }
        public string ActualPageNum { get; set; }
        public string FolderPathForIndexOuput { get; set; }
        /// <summary>
        /// Set once in the default constructor to the UTC tick count at creation.
        /// </summary>
        public long CreateTime { get; set; }
        public bool IsInvalidData { get; set; }
        public enum FILTER_KIND { 
            OFF,
            MULTIFEED,
            AIQC,
            BLANK,
            MARK,
            UNINDEXED
        }
        /// <summary>
        /// Each value is a separate bit so they can be OR-ed together into MarkState.
        /// </summary>
        public enum MARK_STATE {NONE = 0x00, MULTIFEED = 0x01, AUTOIMAGE = 0x02, USER = 0x04, BLANKPAGE= 0x08}
        public enum PAGE_SIDE { FRONT, BACK }
        /// <summary>
        /// After NONE at -1 the values run from 0, so TYPE_1 is 0 and TYPE_T is 5; the TWAIN
        /// constructor casts the scanner's raw patch code straight into this enum, so that
        /// numbering must match.
        /// </summary>
        public enum PATCH_CODE { NONE = -1, TYPE_1, TYPE_2, TYPE_3, TYPE_4, TYPE_6, TYPE_T}
        /// <summary>
        /// Values 0 to 3 stand for 0, 90, 180 and 270 degrees; the after-scan correction rotation
        /// from TWAIN is cast directly into this enum.
        /// </summary>
        public enum PAGE_ORIENTATION { ORIENTATION_0, ORIENTATION_90, ORIENTATION_180, ORIENTATION_270 }
        public string BarcodeSepValForIndex { get; set; }
        public string BarcodeTypeForIndex { get; set; }
        public bool IsGrayScale { get; set; }
        public int JpegQuality { get; set; }

        public PageInfo() {
            this.Width = 0;
            this.Height = 0;
            this.BitCount = 0;
            this.JpegQuality = 0;
            this.ResolutionX = 0;
            this.ResolutionY = 0;
            this.DocSepIndex = 0;
            this.BatchSepIndex = 0;
            this.StreamCounter = 1;
            this.Filtered = true;
            this.Filter = FILTER_KIND.OFF;
            this.PageSide = PAGE_SIDE.FRONT;
            this.PatchCodeType = PATCH_CODE.NONE;
            this.MarkState = (int)MARK_STATE.NONE;
            this.Orientation = PageInfo.PAGE_ORIENTATION.ORIENTATION_0;
            this.FilePath = String.Empty;
            this.TempFileFullPath = String.Empty;
            this.TempFileName = String.Empty;
            this.ActualPageNum = String.Empty;
            this.SourceStream = new ASCSourceStream();
            this.FolderPathForIndexOuput = string.Empty;
            this.CreateTime = (DateTime.Now).ToUniversalTime().Ticks;
            this.IsInvalidData = false;
            this.BarcodeSepValForIndex = String.Empty;
            this.BarcodeTypeForIndex = String.Empty;
            this.IsGrayScale = false;
        }

        /// <summary>
        /// Keeps the path as given and stores only its file-name part in TempFileName, e.g.
        /// dir\p1.tif gives p1.tif.
        /// </summary>
        public PageInfo(string tempFileName) : this() {
            this.TempFileFullPath = tempFileName;
            this.TempFileName = Path.GetFileName( tempFileName );
        }

        /// <summary>
        /// doDetectField decides both whether image size data is read and whether fields are filled
        /// by FieldSettings.DoField or added as blank FieldInfo entries; doCreateThumbnail and
        /// factor only matter when doDetectField is true.
        /// </summary>
        public PageInfo(string tempFileName, ProfileSettings sett, bool doDetectField = false, bool doCreateThumbnail = false, int factor = Constants.THUMBNAIL_FACTOR_400) :
            this ( tempFileName ) {
            if (doDetectField) {
                this.GetImageInfo(doCreateThumbnail, factor);
            }
            this.InitialFieldInfoList(sett, doDetectField);
            
        }

        public PageInfo(TwainPageInfo twainPageInfo, ProfileSettings sett) 
            : this(twainPageInfo.ScannedFileName, sett, false, false, Constants.THUMBNAIL_FACTOR_400) {
            this.PageSide = twainPageInfo.IsFront ? PAGE_SIDE.FRONT : PAGE_SIDE.BACK;
            this.StreamCounter = twainPageInfo.StreamCounter;
            this.PatchCodeType = (PATCH_CODE)twainPageInfo.PatchCode;
            this.ActualPageNum = twainPageInfo.PageNumber.ToString();
            this.JpegQuality = (int)sett.JPEGQuality;
            // Runs after the constructor chain, replacing the default NONE with flags derived from
            // the scanner's mark list.
            SetMarkState(twainPageInfo.MarkList, sett.DoMarkBlankPage);
            // Without after-scan correction the empty ASCSourceStream from the default constructor
            // is kept.
            if( sett.DoAfterScanCorrection ){
                this.SourceStream = new ASCSourceStream( true, Path.GetFileName( twainPageInfo.SourceStreamFilePath.SourceStreamImgFilePath ), Path.GetFileName( twainPageInfo.SourceStreamFilePath.SourceStreamInfoFilePath), (PAGE_ORIENTATION)twainPageInfo.ASCRawDataRotation );
            }
        }

        /// <summary>
        /// With doCreateThumbnail the size data comes out of thumbnail creation, otherwise
        /// ImageInfo reads the temp file directly; SetImageInfo then copies it, and a null result
        /// leaves the size fields unchanged.
        /// </summary>
        public void GetImageInfo(bool doCreateThumbnail, int factor) {
            try {
                ImageInfo srcii = null;
                if (doCreateThumbnail) {
                    this.CreateThumbnail(factor, out srcii);
                }
                else {
                    srcii = new ImageInfo(this.TempFileFullPath);
                }
                this.SetImageInfo(srcii);
            }
            catch (Exception ex) {
                this.IsInvalidData = true;
                PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001, 0, new string[0]);
            }
        }
        /// <summary>
        /// Discards the ImageInfo produced while making the thumbnail, so Width, Height and the
        /// other size fields are not updated by this call.
        /// </summary>
        public void CreateThumbnail(int factor) {
            try {
                ImageInfo srcii = null;
                this.CreateThumbnail(factor, out srcii);
            }
            catch (Exception ex) {
                this.IsInvalidData = true;
                PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001, 0, new string[0]);
            }
        }

        /// <summary>
        /// Reports the width as displayed after Orientation is applied: at 90 or 270 degrees width
        /// and height swap, e.g. a 2480 by 3508 page at ORIENTATION_90 returns 3508.
        /// </summary>
        public int GetRotatedImageWidht() {
            switch (this.Orientation) {
                case PAGE_ORIENTATION.ORIENTATION_270:
                case PAGE_ORIENTATION.ORIENTATION_90:
                    return this.Height;
                default:
                    return this.Width;
            }
        }
        public int GetRotatedImageHeight() {
            switch (this.Orientation) {
                case PAGE_ORIENTATION.ORIENTATION_270:
                case PAGE_ORIENTATION.ORIENTATION_90:
                    return this.Width; ;
                default:
                    return this.Height;
            }
        }
        /// <summary>
        /// Writes a .jpg named by GetNewPageNameByExt into the temp image's folder, passing factor
        /// and 74 to CreateThumbnailImage. The thumbnail paths are set only when the file exists
        /// with nonzero length and ii reports nonzero width and height; otherwise IsInvalidData is
        /// set and the paths keep their earlier values.
        /// </summary>
        private void CreateThumbnail(int factor, out ImageInfo ii) {
            bool IsValidThumb = false;
            ii = null;
            string thumbnailFileName = CommonFunc.Instance.GetNewPageNameByExt(".jpg", Path.GetDirectoryName(this.TempFileFullPath));
            MediaImageFunc.Instance.CreateThumbnailImage(thumbnailFileName, this.TempFileFullPath, factor, out ii, 74);
            // A zero-length thumbnail is deleted so no empty file is left behind, and it counts as
            // invalid.
            if (File.Exists(thumbnailFileName)) {
                var fi = new FileInfo(thumbnailFileName);
                IsValidThumb = (fi.Length > 0);
                if (!IsValidThumb) {
                    File.Delete(thumbnailFileName);
                }
            }
            if (ii != null && (int)ii.Height != 0 && (int)ii.Width != 0 && IsValidThumb) {
                this.TempThumbnailFileName = Path.GetFileName(thumbnailFileName);
                this.TempThumbnailFileFullPath = thumbnailFileName;
            }
            else {
                this.IsInvalidData = true;
            }
        }
        /// <summary>
        /// Width and Height arrive as double and are truncated by the int cast.
        /// </summary>
        private void SetImageInfo(ImageInfo ii) {
            if (ii != null) {
                this.Width = (int)ii.Width;
                this.Height = (int)ii.Height;
                this.BitCount = ii.BitDepth;
                this.ResolutionX = ii.ResolutionX;
                this.ResolutionY = ii.ResolutionY;
                this.IsGrayScale = ii.IsGrayScale;
            }
        }

        /// <summary>
        /// Rebuilds MarkState from scratch by OR-ing one bit per recognized mark; BlankPage counts
        /// only when doMarkBlankPage is true and a null list leaves NONE. Example: AIQC plus
        /// MultiFeed gives 0x02 | 0x01 = 0x03, which equals v, so the result becomes MULTIFEED
        /// (0x01); adding a counted BlankPage gives 0x0B, which is kept as is.
        /// </summary>
        private void SetMarkState(List<TwainConstants.MarkType> markLst, bool doMarkBlankPage) {
            const int v = (int)MARK_STATE.MULTIFEED | (int)MARK_STATE.AUTOIMAGE;

            this.MarkState = (int)MARK_STATE.NONE;
            if (markLst != null) {
                foreach (TwainConstants.MarkType markType in markLst) {
                    switch (markType) {
                        case TwainConstants.MarkType.AIQC:
                            this.MarkState |= (int)PageInfo.MARK_STATE.AUTOIMAGE;
                            break;
                        case TwainConstants.MarkType.MultiFeed:
                            this.MarkState |= (int)PageInfo.MARK_STATE.MULTIFEED;
                            break;
                        case TwainConstants.MarkType.BlankPage:
                            if (doMarkBlankPage) {
                                this.MarkState |= (int)PageInfo.MARK_STATE.BLANKPAGE;
                            }
                            break;
                    }
                }
                // Only the exact AIQC-plus-multifeed combination is reduced to MULTIFEED; any
                // other mix keeps all its bits.
                if (this.MarkState == v) {
                    this.MarkState = (int)MARK_STATE.MULTIFEED;
                }
            }
        }

        /// <summary>
        /// Adds nothing when ArrayField is null or empty; otherwise each FieldSettings is either
        /// given this page through DoField or turned into a FieldInfo carrying its ID, name and
        /// type and appended.
        /// </summary>
        private void InitialFieldInfoList(ProfileSettings sett, bool doDetectField) {
            if ((sett.ArrayField != null) && (sett.ArrayField.Count > 0)) {
                foreach (FieldSettings fs in sett.ArrayField) {
                    if (doDetectField) {
                        fs.DoField(this);
                    }
                    else {
                        FieldInfo fi = new FieldInfo(fs);
                        this.FieldList.Add(fi);
                    }
                }
            }
        }
    }
}
