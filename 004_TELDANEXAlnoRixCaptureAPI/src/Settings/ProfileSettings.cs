/*
 * Holds one scanning profile's settings and forwards scanner operations to the singleton returned
 * by the static Scan property. Each scanner call is wrapped so that failures surface as
 * PSCException.GetPSCEx results with a numeric code, and start and end are logged around it. Init
 * must run first: it initializes the scanner with the window and attaches barcode and OCR handlers
 * to the Detector singleton. Setting ScannerName pushes the name to the scanner at once.
 * SetScanSettingsInfo stores the scanner-adjusted settings in ScanSettingsInfo, which
 * GetStreamCount then reads.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings.Field;
using TELDANEX.AlnoRix.Capture.API.Settings.Separator;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using TELDANEX.AlnoRix.Capture.API.Scan;
using TELDANEX.AlnoRix.Capture.API.Interfaces;
using TELDANEX.AlnoRix.Capture.API.Image;

namespace TELDANEX.AlnoRix.Capture.API.Settings
{
    /// <summary>
    /// Properties for Profile settings
    /// </summary>
    public class ProfileSettings
    {
        /// <summary>
        /// Detection mode of AIQC
        /// </summary>
        public enum AIQC_MARK_CHECK_TYPE
        {
            MARK_CHECK_QA_AIQC = 1,
            MARK_CHECK_QA_MULTIFEED = 2,
            /// <summary>
            /// Its value 3 equals the other two values combined bitwise.
            /// </summary>
            MARK_CHECK_QA_AIQC_MULTIFEED = 3,
        }

        /// <summary>
        /// Barcode type detect by recognition engine
        /// </summary>
        public enum BARCODE_TYPE : uint
        {
            BARCODE_TYPE_UPC_EAN_JAN = 0x000001B0,
            BARCODE_TYPE_CODE39 = 0x00000002,
            BARCODE_TYPE_CODE128 = 0x20000004,
            BARCODE_TYPE_CODABAR = 0x00000008,
            BARCODE_TYPE_ITF = 0x00000001,
            BARCODE_TYPE_PDF417 = 0x00000800,
            BARCODE_TYPE_QRCODE = 0x40000000,
            BARCODE_TYPE_DATAMATRIX = 0x00200000,
            /// <summary>
            /// The underlying type is uint, so the high-bit values above fit in the enum without
            /// going negative.
            /// </summary>
            BARCODE_TYPE_AZTECCODE = 0x00020000
        }

        /// <summary>
        /// color format
        /// </summary>
        public enum COLOR_FORMAT : short
        {
            /// <summary>No color</summary>
            NONE = 0,
            /// <summary>color binary</summary>
            BIN = 1,
            /// <summary>4 gray level</summary>
            GRAY2 = 2,
            /// <summary>8 gray level</summary>
            GRAY3 = 3,
            /// <summary>16 gray level</summary>
            GRAY4 = 4,
            /// <summary>256 gray level</summary>
            GRAY8 = 5,
            /// <summary>palette.16 color</summary>
            PALETTE4 = 6,
            /// <summary>palette.200 color</summary>
            PALETTE8 = 7,
            /// <summary>24bit full color</summary>
            COLOR24 = 8,
        }

        /// <summary>
        /// The type of compression
        /// </summary>
        public enum COMPRESSION_TYPE
        {
            /// <summary>Dump mode, No compression</summary>
            NONE = 0,
            /// <summary>CCITT Group 4 compression</summary>
            G4 = 1,
            /// <summary>CCITT Group 3 compression, one-dimensional coding</summary>
            G3_1D = 2,
            /// <summary>CCITT Group 3 compression, two-dimensional coding</summary>
            G3_2D = 3,
            /// <summary>JBIG</summary>
            JBIG = 4,
            /// <summary>LZW</summary>
            LZW = 5,
            /// <summary>PackBits</summary>
            PACKBITS = 6,
            /// <summary>JPEG</summary>
            JPEG = 7,
            /// <summary>Progressive JPEG</summary>
            PROGRESSIVEJPEG = 8,
            /// <summary>JPEG2000</summary>
            JPEG2000 = 9,
            /// <summary>Software determined</summary>
            SOFTWARE_DETERMINED = 10,
        }

        /// <summary>
        /// Scanning continue mode
        /// </summary>
        public enum ContinueScanMode
        {
            Off = 0,
            On_Man = 1,
            /// <summary>
            /// Off is 0, so a zero-initialized value means continuous scanning is off.
            /// </summary>
            On_Auto = 2
        }

        /// <summary>
        /// Type of Driver
        /// </summary>
        public enum DRIVER_TYPE
        {
            TWAIN = 0,
            /// <summary>
            /// Takes the implicit value 1 after TWAIN = 0.
            /// </summary>
            ISIS
        }

        /// <summary>
        /// Field type
        /// </summary>
        public enum FIELD_TYPE
        {
            BARCODEZONE,
            /// <summary>
            /// Implicit values 0 and 1 in declaration order, so reordering these members changes
            /// any stored numbers.
            /// </summary>
            GUI,
        }

        /// <summary>
        /// The type of file form
        /// </summary>
        public enum FILE_FORMAT
        {
            
            /// <summary>None</summary>
            NONE = -1,
            /// <summary>BITMAP</summary>
            BITMAP = 0,
            /// <summary>TIFF</summary>
            TIFF,
            /// <summary>MULTIPAGE TIFF</summary>
            MULTIPAGE_TIFF,
            /// <summary>JPEG2000</summary>
            JPEG2000,
            /// <summary>JPEG</summary>
            JPEG,
            /// <summary>PDF</summary>
            PDF,
            /// <summary>SINGLEPAGE_PDF</summary>
            SINGLEPAGE_PDF,
            /// <summary>PDF_A</summary>
            PDF_A,
            /// <summary>SINGLEPAGE_PDFA</summary>
            SINGLEPAGE_PDF_A
        }

        /// <summary>
        /// The type of file process 
        /// </summary>
        public enum FILE_PROCESS_TYPE
        {
            /// <summary>split file by max page</summary>
            ADD = 0,
            /// <summary>split file by separator page</summary>
            INSERT,
            /// <summary>split file by document</summary>
            DOCUMENT_ADD
        }

        /// <summary>
        /// How to connect with FTP server
        /// </summary>
        public enum FTP_HOWTO_CONNECT : short
        {
            /// <summary>
            /// Backed by short, with values 0, 1 and 2 in declaration order.
            /// </summary>
            DIRECT = 0, // 直接接続
            EXISTING_SETTING, // Microsoft ネットワーク クライアント
            PROXY_SERVER // 間接（プロキシ サーバー経由）
        }

        /// <summary>
        /// JPEG quality
        /// </summary>
        public enum JPEG_QUALITY
        {
            /// <summary>
            /// Each member's value is the quality level itself, running from 40 to 100 in steps of
            /// 10. The constructor picks QUALITY_4, which is 70.
            /// </summary>
            QUALITY_1 = 40,
            QUALITY_2 = 50,
            QUALITY_3 = 60,
            QUALITY_4 = 70,
            QUALITY_5 = 80,
            QUALITY_6 = 90,
            QUALITY_7 = 100
        }

        /// <summary>
        /// The type of linking process
        /// </summary>
        public enum LINKING_TYPE
        {
            /// <summary>none</summary>
            NONE = 0,
            /// <summary>FTP linking</summary>
            FTP = 1,
            /// <summary>SPS linking</summary>
            SPS = 2,
            /// <summary>Mail linking</summary>
            MAIL = 3,
            /// <summary>Print</summary>
            PRINT = 4,
            /// <summary>Start another application</summary>
            ANOTHER_APPLICATION = 5,
            /// <summary>Network File Folder Output Function</summary>
            NETWORK = 6,
            /// <summary>Release API</summary>
            RELEASEAPI = 7,
        }

        /// <summary>
        /// The item of name rule
        /// </summary>
        public enum NAME_RULE_ITEM
        {
            /// <summary>
            /// STRING is the only item GetFolderNameWithoutMetaData keeps. Every later member takes
            /// the next implicit value, so inserting a member shifts all the numbers that follow
            /// it.
            /// </summary>
            STRING = 0,
            PROFILE_NAME,
            BATCH_NAME,
            USER_NAME,
            STATION_NAME,
            DOCUMENT_COUNTER,
            PAGE_COUNTER,
            USER_ENVIRONMENT_VALUE,
            SYS_ENVIRONMENT_VALUE,
            DATE_YYYYMMDD,
            DATE_MMDDYYYY,
            DATE_DDMMYYYY,
            DATE_DD,
            DATE_MM,
            DATE_YY,
            DATE_YYYY,
            DATE_YYDDD,
            TIME_HHMMSS_24,
            SEPARATOR,
            OUTPUT_SIDE,
            META_DATA,
            STREAM_COUNTER,
            EDIT_STRING,
            FOLDER_SEPARATOR,
            DATE_SYS,
            BATCHSEPARATOR

        }

        /// <summary>
        /// OverWrite Mode when output file overwrite.
        /// </summary>
        public enum OVER_WRITE_MODE
        {
            /// <summary>
            /// QUESTION is 0 and is also the default the constructor assigns.
            /// </summary>
            QUESTION = 0,
            YES,
            NO
        }

        /// <summary>
        /// Kind of paper resolution
        /// </summary>
        public enum PAPER_RESOLUTION_KIND
        {
            RESOLUTION_150,
            RESOLUTION_200,
            RESOLUTION_240,
            RESOLUTION_300,
            RESOLUTION_400,
            RESOLUTION_600,
            /// <summary>
            /// The members carry implicit values 0 to 6, not the resolutions their names contain,
            /// so the number must not be used as dots per inch.
            /// </summary>
            RESOLUTION_OTHER
        }

        /// <summary>
        /// The size of paper, which author used to scan
        /// </summary>
        public enum PAPER_SIZE : short
        {
            DRIVER = 0,
            A3,
            A4,
            A4L,
            A5,
            A5L,
            A6,
            A6L,
            B4_ISO,
            B4,
            B5_ISO,
            B5,
            B5L_ISO,
            B5L,
            B6_ISO,
            B6,
            B6L_ISO,
            B6L,
            LEGAL,
            LETTER,
            LETTERL,
            EXECTIVE,
            EXECTIVEL,
            DOUBLELETTER,
            /// <summary>
            /// DRIVER is 0 and the sizes follow with implicit values, so a default PAPER_SIZE is
            /// DRIVER.
            /// </summary>
            CARD
        }

        /// <summary>
        /// The type of paper size
        /// </summary>
        public enum PAPER_SIZE_KIND
        {
            LETTER = 0,
            LEGAL,
            EXECUTIVE,
            A3,
            A4,
            A5,
            MAX,
            /// <summary>
            /// Declaration order fixes the values from LETTER = 0 through OTHER = 7.
            /// </summary>
            OTHER
        }

        /// <summary>
        /// Type of paper supply
        /// </summary>
        public enum PAPER_SUPPLY : short
        {
            DRIVER = 0,
            ADF,
            ADF_BACKSIDE,
            ADF_DUPLEX,
            /// <summary>
            /// Backed by short, with DRIVER = 0 and the rest in declaration order.
            /// </summary>
            FLATBED
        }

        /// <summary>
        /// Type of paper supply
        /// </summary>
        public enum PAPER_SUPPLY_KIND
        {
            /// <summary>
            /// NONE is -1, so the default value 0 of this enum is ADF rather than NONE.
            /// IsBackSideScan and IsDoubleSideScan test these members to pick a stream's pixel
            /// settings.
            /// </summary>
            NONE = -1,
            ADF = 0,
            ADF_BACKSIDE,
            DUPLEX,
            FLATBED,
            VIRTUAL_DUPLEX,
            AUTO,
            CARRIERSHEET_SPREAD,
            CARRIERSHEET_SINGLECLIPPING,
            CARRIERSHEET_DUPLEXCLIPPING,
        }

        /// <summary>
        /// Type of patch code
        /// </summary>
        public enum PATCH_CODE_TYPE
        {
            NONE = 0,
            PATCHCODE_TYPE_1 = 1,
            PATCHCODE_TYPE_2 = 2,
            PATCHCODE_TYPE_3 = 4,
            PATCHCODE_TYPE_4 = 16,
            PATCHCODE_TYPE_6 = 32,
            /// <summary>
            /// Each nonzero value is a distinct single bit, and they are not in ascending order:
            /// TYPE_T is 8, placed between TYPE_3 and TYPE_4.
            /// </summary>
            PATCHCODE_TYPE_T = 8
        }

        /// <summary>
        /// Type of pixel
        /// </summary>
        public enum PIXEL_TYPE : short
        {
            DRIVER = 0,
            BIN,
            GRAY4,
            GRAY8,
            /// <summary>
            /// Backed by short, with DRIVER = 0 followed by the listed pixel types.
            /// </summary>
            COLOR24
        }

        /// <summary>
        /// Type of pixel
        /// </summary>
        public enum PIXEL_TYPE_KIND
        {
            BIN = 0,
            GRAY8,
            COLOR24,
            AUTOCOLOR_DETECT,
            /// <summary>
            /// GetStreamCount counts one stream per entry of PixelTypeValueList only for
            /// MULTI_IMAGE. Every other kind counts as a single stream.
            /// </summary>
            MULTI_IMAGE,
            PAPER_LENGTH_JUDGE,
            SWITCH_BY_CODE_SHEET
        }

        /// <summary>
        /// Type of profile
        /// </summary>
        public enum PROFILE_TYPE : short
        {
            /// <summary>
            /// The only member, with the explicit value 99.
            /// </summary>
            ALNORIX_CAPTURE = 99
        }

        /// <summary>
        /// The unit of region
        /// </summary>
        public enum REGION_UNIT
        {
            INCH = 0,
            MM,
            /// <summary>
            /// Declaration order gives INCH 0, MM 1 and PIXEL 2.
            /// </summary>
            PIXEL
        }

        /// <summary>
        /// Type of resolution
        /// </summary>
        public enum RESOLUTION_TYPE
        {
            DRIVER = 0
        }

        /// <summary>
        /// Type of separator.
        /// </summary>
        public enum SEPARATOR_TYPE
        {
            /// <summary>none</summary>
            NONE = 0,
            /// <summary>
            /// The members after NONE take implicit values 1 to 7 in the order listed.
            /// </summary>
            PAGES_PER_SEPARATOR,
            BARCODE,
            PATCHCODE,
            HARDWARE,
            BARCODE_AND_PATCHCODE,
            BLANKPAGE,
            ZONEOCR
        }

        /// <summary>
        /// Switch by code sheet mode
        /// </summary>
        public enum SWITCH_BY_CODE_SHEET_MODE
        {
            /// <summary>   Off</summary>
            OFF = 0,
            /// <summary> AutoColorDetect</summary>                
            AUTO_COLOR_DETECT,
            /// <summary> MultiImage</summary>
            MULTI_IMAGE
        }

        /// <summary>
        /// Backing field for ScannerName, so that the getter returns the stored name without
        /// calling the scanner.
        /// </summary>
        private string scannerName;

        /// <summary>
        /// Profile name
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Type of Driver
        /// </summary>
        public DRIVER_TYPE DriverType { get; set; }

        /// <summary>
        /// Scanner name
        /// </summary>
        public string ScannerName
        {
            // Returns only the cached name and does not query the scanner.
            get
            {
                return this.scannerName;
            }
            set
            {
                // The field is assigned before the scanner call, so if SetScannerName throws, the
                // property still holds the new name.
                this.scannerName = value;
                this.SetScannerName(this.scannerName);
            }
        }

        /// <summary>
        /// Selected profile
        /// </summary>
        public string SelectedProfileName { get; set; }
        /// <summary>
        /// Scan Document Separator Settings
        /// </summary>
        public SeparatorSettings DocSepSett { get; set; }
        /// <summary>
        /// Scan Batch Separator Settings
        /// </summary>
        public SeparatorSettings BatchSepSett { get; set; }
        /// <summary>
        /// Imprinter Settings
        /// </summary>
        public ImprinterSettings ImprinterSettings { get; set; }
        /// <summary>
        /// Cached by SetScanSettingsInfo and read by GetStreamCount. The constructor leaves it
        /// null.
        /// </summary>
        public ScanSettingsInfo ScanSettingsInfo { get; set; }
        /// <summary>
        /// Indicates whether network release.
        /// </summary>
        public bool DoReleaseToNetwork { get; set; }
        /// <summary>
        /// Name rule items for the output folder. GetFolderNameWithoutMetaData joins only the text
        /// of its STRING items.
        /// </summary>
        public List<NameRuleItem> FolderNameItemList { get; set; }

        /// <summary>
        /// Naming rule
        /// </summary>
        public NameRule NameSchema { get; set; }

        /// <summary>
        /// Output file format
        /// </summary>
        public FILE_FORMAT FileFormat { get; set; }

        /// <summary>
        /// Color format
        /// </summary>
        public COLOR_FORMAT ColorFormat { get; set; }

        /// <summary>
        /// File compression type
        /// </summary>
        public COMPRESSION_TYPE CompressionType { get; set; }

        /// <summary>
        /// File JPEG quality
        /// </summary>
        public JPEG_QUALITY JPEGQuality { get; set; }

        /// <summary>
        /// PDF setting
        /// </summary>
        public PDFSettings PDFSett { get; set; }
        /// <summary>
        /// Set by the constructor. OutPutIndexInfoList skips index output when it is null, and
        /// SetSettingsForConfigScan writes to it directly.
        /// </summary>
        public IndexSettings IndexSett { get; set; }

        /// <summary>
        /// Scanning mode
        /// </summary>
        public short ScanMode { get; set; }

        /// <summary>
        /// Resolution check setting
        /// </summary>
        public bool DoCheckResolution { get; set; }

        /// <summary>
        /// Blank page detection
        /// </summary>
        public bool DoMarkBlankPage { get; set; }

        /// <summary>
        /// Multi-FEED detection
        /// </summary>
        public bool DoMarkMultifeed { get; set; }

        /// <summary>
        /// Quality assurance
        /// </summary>
        public bool DoMarkAIQC { get; set; }

        /// <summary>
        /// Display page after scanning
        /// </summary>
        public bool DoScanDisplayPages { get; set; }

        /// <summary>
        /// Imge correct after scanning
        /// </summary>
        public bool DoAfterScanCorrection { get; set; }

        /// <summary>
        /// Show twain error message
        /// </summary>
        public bool DoNotShowTwainErrorMessage { get; set; }

        /// <summary>
        /// Validate scan button pushing by ISIS
        /// </summary>
        public bool DoValidateISISScanButton { get; set; }

        /// <summary>
        /// Continue scanning
        /// </summary>
        public bool DoScanContinue { get; set; }

        /// <summary>
        /// Overwrite check
        /// </summary>
        public OVER_WRITE_MODE OverWriteMode { get; set; }

        /// <summary>
        /// User ID of published network folder
        /// </summary>
        public string NetworkFolderID { get; set; }

        /// <summary>
        /// Password of published network folder
        /// </summary>
        public string NetworkFolderPassword { get; set; }

        /// <summary>
        /// Use current user credential
        /// </summary>
        public bool NetworkFolderUseDefaultCred { get; set; }

        /// <summary>
        /// Switch by code sheet mode
        /// </summary>
        public int SwitchByCodeSheetMode { get; set; }

        /// <summary>
        /// Fields which registered by user.
        /// </summary>
        public List<FieldSettings> ArrayField { get; set; }

        /// <summary>
        /// Save file bit depth
        /// </summary>
        public int FileBitDepth { get; set; }

        /// <summary>
        /// Returns TWAINManager.Instance through the IScan interface and reads no instance state,
        /// so every profile object sends its calls to the same scanner object.
        /// </summary>
        private static IScan Scan
        {
            get { return TWAINManager.Instance; }
        }

        /// <summary>
        /// Gives access to the Detector singleton, whose barcode and OCR handler lists Init
        /// extends.
        /// </summary>
        private static Detector Detecter
        {
            get { return Detector.Instance; }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public ProfileSettings()
        {
            // Start and end of each method are logged with the current method's name. Where there
            // is no finally block, the end line is skipped if an exception escapes.
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs Start",
                                                      MethodBase.GetCurrentMethod()));
            // Sets defaults only. DocSepSett, BatchSepSett, NameSchema, PDFSett and
            // ScanSettingsInfo stay null, and ScannerName is not assigned, so no scanner call
            // happens during construction.
            this.DriverType = DRIVER_TYPE.TWAIN;
            this.ImprinterSettings = new ImprinterSettings();
            this.IndexSett = new IndexSettings();
            this.OverWriteMode = ProfileSettings.OVER_WRITE_MODE.QUESTION;
            this.NetworkFolderID = string.Empty;
            this.NetworkFolderPassword = string.Empty;
            this.NetworkFolderUseDefaultCred = false;
            this.FolderNameItemList = new List<NameRuleItem>();
            this.ArrayField = new List<FieldSettings>();
            this.JPEGQuality = JPEG_QUALITY.QUALITY_4;
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
        }
      
        /// <summary>
        /// Initialize library
        /// </summary>
        public static void Init(Window window, Detector.DetectBarcodeHandler detectBarcode, Detector.DetectOCRHandler detectOCR)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs Start",
                                                      MethodBase.GetCurrentMethod()));
            // The scanner is initialized with the window before any handlers are attached or the
            // TIFF library is checked.
            Scan.Init(window);

            // Using += means each Init call attaches the handlers again, so calling Init twice
            // makes each handler run twice per detection.
            Detecter.BarcodeDetector += detectBarcode;
            Detecter.OCRDetector += detectOCR;

            LibTiffFunc.Instance.CheckLibTiffVersion();

            Logger.Default.Debug(string.Format("{0}:{1}",
                                                     "ProfileSettings.cs End",
                                                     MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Set Scan Settings For Config Scan
        /// </summary>
        public void SetSettingsForConfigScan()
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs Start",
                                                      MethodBase.GetCurrentMethod()));
            // Switches the profile to a plain configuration scan: resolution check on, and
            // blank-page, AIQC and multifeed marking, index output, network release and continuous
            // scanning off. It relies on IndexSett being non-null, as the constructor leaves it.
            this.DoCheckResolution = true;
            this.IndexSett.DoOutputIndexInfo = false;
            this.DoMarkBlankPage = false;
            this.DoMarkAIQC = false;
            this.DoMarkMultifeed = false;
            this.DoReleaseToNetwork = false;
            this.DoScanContinue = false;
            this.ScanMode = 0;
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// get scan settings information
        /// </summary>
        /// <returns>current scan settings information for twain</returns>
        public ScanSettingsInfo GetScanSettingsInfo(bool isBackToPrevStatus)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                ScanSettingsInfo info = null;
                // Returns the settings the scanner writes to the out parameter and does not update
                // the cached ScanSettingsInfo, unlike SetScanSettingsInfo.
                ProfileSettings.Scan.GetScanSettingsInfo(out info, isBackToPrevStatus);
                return info;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as the exception built with code 1182, so callers never
                // receive a null result from an error path.
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1182);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs End",
                                                       MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Get ScanStream count
        /// </summary>
        /// <param name="isFront">CallScanStreamType is Front=true, Back=false</param>
        /// <returns>Count</returns>
        public int GetStreamCount(bool isFront)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs Start",
                                                      MethodBase.GetCurrentMethod()));
            // Stays 0 when the requested side is not scanned. For example, asking for the front of
            // an ADF_BACKSIDE scan returns 0.
            int streamCount = 0;

            //Get PixelType
            PixelTypeInfo pixelInfo = null;

            //Scan mode judge
            if (isFront)
            {
                // The front side takes the first pixel-type entry unless the scan is back-side
                // only. Requires ScanSettingsInfo to be set, for example by SetScanSettingsInfo.
                if (!this.IsBackSideScan(this.ScanSettingsInfo.PaperSupplyType, this.ScanSettingsInfo.PaperSupplyValue))
                {
                    pixelInfo = this.ScanSettingsInfo.PixelTypeInfoList[0];
                }
            }
            else if (!isFront)
            {
                // A back-only scan stores its settings in the first entry. A double-side scan uses
                // the last entry for the back, so a two-entry duplex list gives front entry 0 and
                // back entry 1.
                if (this.IsBackSideScan(this.ScanSettingsInfo.PaperSupplyType, this.ScanSettingsInfo.PaperSupplyValue))
                {
                    pixelInfo = this.ScanSettingsInfo.PixelTypeInfoList[0];
                }
                else if (this.IsDoubleSideScan(this.ScanSettingsInfo.PaperSupplyType, this.ScanSettingsInfo.PaperSupplyValue))
                {
                    pixelInfo = this.ScanSettingsInfo.PixelTypeInfoList[this.ScanSettingsInfo.PixelTypeInfoList.Count - 1];
                }
            }

            //Plurality perhaps
            if (pixelInfo != null)
            {
                // A MULTI_IMAGE side yields one stream per pixel value: two values in the list
                // give a count of 2.
                if (pixelInfo.PixelTypeKind == PIXEL_TYPE_KIND.MULTI_IMAGE)
                {
                    streamCount = pixelInfo.PixelTypeValueList.Count;
                }
                else
                {
                    streamCount = 1;
                }
            }
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
            return streamCount;
        }

        /// <summary>
        /// write indexfile data to file
        /// </summary>
        public void OutPutIndexInfoList(int streamCounter, BatchInfo batchInfo, int[][] saveFilePageIndexes, Dictionary<int, int> saveSepPageCountInfoMap, ref string[] indexFilePaths)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs Start",
                                                      MethodBase.GetCurrentMethod()));
            //Write indexfile
            if (IndexSett != null)
            {
                //Write indexfile
                IndexSett.OutPutIndexInfoList(this.ScannerName, streamCounter,
                                              batchInfo,
                                              saveFilePageIndexes,
                                              saveSepPageCountInfoMap,
                                              ref indexFilePaths);
            }
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Create TempDirectory
        /// </summary>
        public void CheckCreateTmporaryFolder(ref string temporaryFolder)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs Start",
                                                      MethodBase.GetCurrentMethod()));
            try
            {
                // The ref parameter is rewritten to the combined path before any check runs, so
                // the caller sees the extended path even when an exception follows.
                temporaryFolder = Path.Combine(temporaryFolder, "$$$ScandAllPRO$$$", "temp");

                // The three CommonFunc checks run in this order, and the first one that returns
                // true aborts with its message before any folder is touched.
                if (CommonFunc.Instance.IsEnvironmentWordUsed(temporaryFolder))
                    throw new Exception("Can not use environment word.");

                if (CommonFunc.Instance.IsWindowsDeviceUsed(temporaryFolder))
                    throw new Exception("Can not use windows device name.");

                if (CommonFunc.Instance.IsNGWordsUsed(temporaryFolder))
                    throw new Exception("Can not use NG word.");

                // An existing folder is deleted recursively together with its contents, so each
                // call starts from an empty temporary folder.
                if (Directory.Exists(temporaryFolder))
                {
                    Directory.Delete(temporaryFolder, /*recursive:*/ true);
                }
                
                Directory.CreateDirectory(temporaryFolder);
                
            }
            catch(Exception ex)
            {
                // Every failure, including a null base path or a delete or create error, is
                // rethrown with code 1106 and the already-combined path.
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1106, 0, new string[] { temporaryFolder, "folder" });
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// delete folder name without server name
        /// </summary>
        /// <returns>delete folder name without server name</returns>
        public string GetFolderNameWithoutMetaData()
        {
            // Starts empty, so an empty list or one with no STRING items returns an empty string.
            string folderName = string.Empty;
            foreach (var item in this.FolderNameItemList)
            {
                if (item.RuleItem == NAME_RULE_ITEM.STRING)
                {
                    // Only the first parameter of each STRING item is used, and each such item
                    // must have at least one. Items STRING "scan", DATE_YYYYMMDD and STRING "out"
                    // give "scanout".
                    folderName += item.ParaList[0].ToString();
                }
            }
            return folderName;
        }

        /// <returns>scanner list</returns>
        public List<string> GetScannerList()
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                List<string> resultArray = new List<string>();
                string[] arrayValue = null;

                // The scanner fills the array through the out parameter and the result is copied
                // into a new list. If the array comes back null, AddRange throws and the error is
                // reported with code 1112.
                ProfileSettings.Scan.GetScannerList(out arrayValue);
                resultArray.AddRange(arrayValue);

                return resultArray;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1112);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
            }
        }

        public void CheckOpenScanner(bool isBackToPrevStatus)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                //init Twain
                ProfileSettings.Scan.CheckOpenScanner(isBackToPrevStatus);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1115);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
            }
        }

        public void SetSelectedProfile(string profileName)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                // Passes false as the second argument. Errors are rethrown with code 1152.
                ProfileSettings.Scan.SetSelectedProfile(profileName, false);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1152);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Close twain dsm.
        /// </summary>
        /// <returns>true:terminate success. faulse:teminat fail</returns>
        public bool StopTwainMonitor()
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                // Passes true to Close. Success is reported only when Close returns without
                // throwing.
                ProfileSettings.Scan.Close(true);
                return true;
            }
            catch (Exception ex)
            {
                // The wrapped exception is built but not thrown, so callers learn of a failure
                // only through the false result.
                PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
                return false;
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                      "ProfileSettings.cs End",
                                                      MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// return file list of setting file
        /// </summary>
        /// <returns>file list of setting file</returns>
        public string[] GetSettingFileList(bool isBackToPrevStatus)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                   "ProfileSettings.cs Start",
                                                   MethodBase.GetCurrentMethod()));
            try
            {
                string[] arrayValue = null;

                // Returns whatever the scanner assigns to the out parameter. Failures are rethrown
                // with code 1150.
                ProfileSettings.Scan.GetSettingFileList(out arrayValue, isBackToPrevStatus);
                return arrayValue;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1150);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                    "ProfileSettings.cs End",
                                                    MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// return selected file
        /// </summary>
        /// <returns>file selected file</returns>
        public string GetSelectedSettingFile(bool isBackToPrevStatus)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                    "ProfileSettings.cs Start",
                                                    MethodBase.GetCurrentMethod()));
            try
            {
                string returnValue = null;

                // Returns the scanner's out value directly. Failures are rethrown with code 1151.
                ProfileSettings.Scan.GetSelectedSettingFile(out returnValue, isBackToPrevStatus);
                return returnValue;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1151);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs End",
                                                       MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// set scansettingsinfo to twain
        /// </summary>
        public void SetScanSettingsInfo(ref ScanSettingsInfo scanSettingsInfo, bool isSaveMode, bool isBackToPrevStatus)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                   "ProfileSettings.cs Start",
                                                   MethodBase.GetCurrentMethod()));
            try
            {
                // The scanner may adjust the settings through the ref parameter. The adjusted
                // object goes back to the caller and is cached in ScanSettingsInfo, which
                // GetStreamCount reads.
                ProfileSettings.Scan.SetScanSettingsInfo(ref scanSettingsInfo, isSaveMode, isBackToPrevStatus);
                // Runs only after the scanner call succeeds, so on failure the previously cached
                // settings remain.
                this.ScanSettingsInfo = scanSettingsInfo;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1183);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs End",
                                                       MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Scanner UI dialog
        /// </summary>
        /// <param name="handle">hWnd or processHandle</param>
        /// <param name="completedEventHandler">RunWorkerCompletedEventHandler</param>
        public void ShowScanSettingsDialog(IntPtr handle, RunWorkerCompletedEventHandler completedEventHandler)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                // Completion is reported through the RunWorkerCompletedEventHandler passed in, the
                // delegate type of the BackgroundWorker completed event.
                ProfileSettings.Scan.ShowScanSettingsDialog(handle, completedEventHandler);
            }
            catch (Exception ex)
            {
                // Uses the GetPSCEx overload that takes a scan mode, passing SHOW_SCANNER_DIALOG,
                // a null profile and two zeros instead of a single error code.
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, Batch.BatchInfo.SCAN_MODE.SHOW_SCANNER_DIALOG, (ProfileSettings)null, 0, 0);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs End",
                                                       MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// isAssistedScan
        /// </summary>
        public bool IsAssistedScanEnabled()
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                // Passes true to the scanner query. Errors are rethrown with code 1184.
                return ProfileSettings.Scan.IsAssistedScanEnabled(true);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1184);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs End",
                                                       MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Scanner name
        /// </summary>
        private void SetScannerName(string _scannerName)
        {
            Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs Start",
                                                       MethodBase.GetCurrentMethod()));
            try
            {
                // Called from the ScannerName setter, so a failure here makes the property
                // assignment throw, with code 1115.
                ProfileSettings.Scan.SetScannerName(_scannerName);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1115);
            }
            finally
            {
                Logger.Default.Debug(string.Format("{0}:{1}",
                                                       "ProfileSettings.cs End",
                                                       MethodBase.GetCurrentMethod()));
            }
        }

        private bool IsBackSideScan(PAPER_SUPPLY_KIND paperSupplyType, PAPER_SUPPLY_KIND paperSupplyValue)
        {
            // True for ADF_BACKSIDE, or for AUTO when the resolved value is ADF_BACKSIDE. Every
            // other combination counts as not back-side only.
            return paperSupplyType == PAPER_SUPPLY_KIND.ADF_BACKSIDE ||
                  (paperSupplyType == PAPER_SUPPLY_KIND.AUTO && paperSupplyValue == PAPER_SUPPLY_KIND.ADF_BACKSIDE);
        }

        private bool IsDoubleSideScan(PAPER_SUPPLY_KIND paperSupplyType, PAPER_SUPPLY_KIND paperSupplyValue)
        {
            // DUPLEX and the spread and duplex-clipping carrier sheets count as double-sided.
            // VIRTUAL_DUPLEX and CARRIERSHEET_SINGLECLIPPING do not.
            switch (paperSupplyType)
            {
                case PAPER_SUPPLY_KIND.DUPLEX:
                case PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD:
                case PAPER_SUPPLY_KIND.CARRIERSHEET_DUPLEXCLIPPING:
                    return true;
            }
            // For AUTO, the resolved value decides: only DUPLEX counts as double-sided.
            return paperSupplyType == PAPER_SUPPLY_KIND.AUTO && paperSupplyValue == PAPER_SUPPLY_KIND.DUPLEX;
        }
    }
}
