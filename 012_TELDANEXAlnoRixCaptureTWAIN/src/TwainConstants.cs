namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Constants and value kinds of the TWAIN wrapper.
    /// </summary>
    /// <remarks>
    /// The kinds that the scan API converts to and from its own enums (PixelTypeKind,
    /// PaperResolutionKind, PaperSizeKind, PaperSupplyKind, ContinueScanMode) keep the same numbers
    /// as the API's ProfileSettings enums. The Twain* kinds carry the driver's capability values.
    /// </remarks>
    public class TwainConstants
    {
        /// <summary>
        /// The operation the data source manager is running.
        /// </summary>
        public enum ProssType
        {
            None = 0,
            GetScannerNameList,
            IsScannerOpen,
            ShowScannerSettingsDialog,
            Scan,
            GetDriverProfileList,
            GetSelectedDriverProfile,
            SetSelectedDriverProfile,
            GetScanSettingsInfo,
            SetScanSettingsInfo,
            IsAssistedScanEnableFromDriver,
            Close
        }

        /// <summary>
        /// The TWAIN session states 1 to 7.
        /// </summary>
        public enum TwainStateValue : uint
        {
            PreSession = 1,
            SourceManagerLoaded = 2,
            SourceManagerOpen = 3,
            SourceOpen = 4,
            SourceEnabled = 5,
            TransferReady = 6,
            Transferring = 7
        }

        /// <summary>
        /// Colour type of a scan setting (numbered as the API's PIXEL_TYPE_KIND; Bin, Gray8 and
        /// Color24 are also the TWAIN pixel types).
        /// </summary>
        public enum PixelTypeKind
        {
            Bin = 0,
            Gray8 = 1,
            Color24 = 2,
            AutoColorDetect = 3,
            MultiImage = 4,
            PaperLengthJudge = 5,
            CodeSheet = 6
        }

        /// <summary>
        /// The driver's pixel type codes, with the codes of the second and third image of one
        /// side.
        /// </summary>
        public enum TwainPixelType : ushort
        {
            Bin = 0x0000,
            Gray8 = 0x0001,
            Color24 = 0x0002,
            Bin_Ext1 = 0x8000,
            Gray8_Ext1 = 0x8001,
            Color24_Ext1 = 0x8002,
            Bin_Ext2 = 0x8100,
            Gray8_Ext2 = 0x8101,
            Color24_Ext2 = 0x8102
        }

        /// <summary>
        /// Resolution kinds (numbered as the API's PAPER_RESOLUTION_KIND).
        /// </summary>
        public enum PaperResolutionKind
        {
            Resolution_150 = 0,
            Resolution_200,
            Resolution_240,
            Resolution_300,
            Resolution_400,
            Resolution_600,
            Resolution_Other
        }

        /// <summary>
        /// Paper size kinds (numbered as the API's PAPER_SIZE_KIND).
        /// </summary>
        public enum PaperSizeKind
        {
            Letter = 0,
            Legal,
            Executive,
            A3,
            A4,
            A5,
            Max,
            Other
        }

        /// <summary>
        /// The TWAIN paper size codes (ICAP_SUPPORTEDSIZES).
        /// </summary>
        public enum TwainPaperSizeKind : short
        {
            None = 0,
            A4 = 1,
            USLetter = 3,
            USLegal = 4,
            A5 = 5,
            A3 = 11,
            USExecutive = 14,
            /// <summary>
            /// The largest size the scanner reads (TWSS_MAXSIZE).
            /// </summary>
            AutoResize = 54
        }

        /// <summary>
        /// Paper supply kinds (numbered as the API's PAPER_SUPPLY_KIND).
        /// </summary>
        public enum PaperSupplyKind
        {
            None = -1,
            ADF = 0,
            ADF_BackSide,
            Duplex,
            FlatBed,
            VirtualDuplex,
            Auto,
            CarrierSheet_Spread,
            CarrierSheet_SingleClipping,
            CarrierSheet_DuplexClipping
        }

        /// <summary>
        /// Continuous scan mode of the driver (numbered as the API's ContinueScanMode).
        /// </summary>
        public enum ContinueScanMode
        {
            Off = 0,
            On_Man = 1,
            On_Auto = 2
        }

        /// <summary>
        /// The sides the driver reads.
        /// </summary>
        public enum CameraSide
        {
            Front = 0,
            Back,
            DoubleSide
        }

        /// <summary>
        /// What GetScanSettingsInfo reads from the driver.
        /// </summary>
        public enum GetScanSettingsInfoMode
        {
            Normal = 0,
            OnlyGetResolution,
            OnlyGetStreamInfo
        }

        /// <summary>
        /// Marks the driver sets on a scanned page.
        /// </summary>
        public enum MarkType
        {
            BlankPage = 0,
            AIQC,
            MultiFeed
        }

        /// <summary>
        /// Patch codes as the driver reports them (TWPCH_*); None when no patch code was found.
        /// </summary>
        public enum PatchCodeType
        {
            None = -1,
            PATCH_CODE1 = 0,
            PATCH_CODE2 = 1,
            PATCH_CODE3 = 2,
            PATCH_CODE4 = 3,
            PATCH_CODE6 = 4,
            PATCH_T = 5
        }

        /// <summary>
        /// File format of the transferred file (ICAP_IMAGEFILEFORMAT).
        /// </summary>
        public enum FileFormatType : short
        {
            TIFF = 0,
            BMP = 2,
            JPEG = 4
        }

        /// <summary>
        /// Compression of the transferred file (ICAP_COMPRESSION).
        /// </summary>
        public enum CompressionType : short
        {
            NONE = 0,
            PACKBITS = 1,
            GROUP31D = 2,
            GROUP32D = 4,
            GROUP4 = 5,
            JPEG = 6
        }

        /// <summary>
        /// Transfer mechanism (ICAP_XFERMECH).
        /// </summary>
        public enum TransferType : short
        {
            Native = 0,
            File = 1,
            Memory = 2
        }

        /// <summary>
        /// Image rotation in quarter turns.
        /// </summary>
        public enum TwainRotation
        {
            Rotation_0 = 0,
            Rotation_90 = 1,
            Rotation_180 = 2,
            Rotation_270 = 3
        }

        /// <summary>
        /// Assisted scan mode of the driver.
        /// </summary>
        public enum AssistedScanMode : short
        {
            OFF = 0,
            ON = 1
        }

        /// <summary>
        /// Job control mode of the driver.
        /// </summary>
        public enum ExtJobControlMode : ushort
        {
            None = 0,
            PatchCode = 1
        }
    }
}
