using System;
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Settings of the next scan.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Initializes the settings with their defaults.
        /// </summary>
        public Settings()
        {
            this.DriverProfileCurrentDo = true;
            this.ASCSetting = new ASCSettings();
            this.AssistedScanMode = TwainConstants.AssistedScanMode.OFF;
            this.MarkSet = new HashSet<TwainConstants.MarkType>();
            this.PatchCodeSet = new HashSet<TwainConstants.PatchCodeType>();
            this.PatchCodeEnabled = false;
            this.StartIndex = 1;
            this.FolderName = String.Empty;
            this.FileName = "{0}.bmp";
            this.FileFormatType = TwainConstants.FileFormatType.BMP;
            this.CompressionType = TwainConstants.CompressionType.NONE;
            this.TransferType = TwainConstants.TransferType.File;
            this.JpegQuality = 80;
            this.IsCheckResolution = false;
            this.IsOutErroMsg = true;
            this.ShowTwainUI = false;
        }

        /// <summary>
        /// True to scan with the profile currently selected in the driver; false to select the
        /// profile set through SetSelectedDriverProfile first.
        /// </summary>
        public Boolean DriverProfileCurrentDo { get; set; }

        /// <summary>
        /// After scan correction settings.
        /// </summary>
        public ASCSettings ASCSetting { get; set; }

        /// <summary>
        /// Assisted scan mode.
        /// </summary>
        public TwainConstants.AssistedScanMode AssistedScanMode { get; set; }

        /// <summary>
        /// Marks the driver is asked to set.
        /// </summary>
        public HashSet<TwainConstants.MarkType> MarkSet { get; set; }

        /// <summary>
        /// Patch codes the driver looks for.
        /// </summary>
        public HashSet<TwainConstants.PatchCodeType> PatchCodeSet { get; set; }

        /// <summary>
        /// True when the driver looks for patch codes.
        /// </summary>
        public Boolean PatchCodeEnabled { get; set; }

        /// <summary>
        /// Number of the first scanned file.
        /// </summary>
        public Int32 StartIndex { get; set; }

        /// <summary>
        /// Folder of the scanned files.
        /// </summary>
        public String FolderName { get; set; }

        /// <summary>
        /// Name format of the scanned files ({0} is the file number).
        /// </summary>
        public String FileName { get; set; }

        /// <summary>
        /// File format of the scanned files.
        /// </summary>
        public TwainConstants.FileFormatType FileFormatType { get; set; }

        /// <summary>
        /// Compression of the scanned files.
        /// </summary>
        public TwainConstants.CompressionType CompressionType { get; set; }

        /// <summary>
        /// Transfer mechanism.
        /// </summary>
        public TwainConstants.TransferType TransferType { get; set; }

        /// <summary>
        /// JPEG quality.
        /// </summary>
        public Int32 JpegQuality { get; set; }

        /// <summary>
        /// True to refuse resolutions below 200 dpi.
        /// </summary>
        public Boolean IsCheckResolution { get; set; }

        /// <summary>
        /// True to let the driver show its error messages.
        /// </summary>
        public Boolean IsOutErroMsg { get; set; }

        /// <summary>
        /// True to show the driver's UI when scanning.
        /// </summary>
        public Boolean ShowTwainUI { get; set; }
    }

    /// <summary>
    /// Progress of the running scan.
    /// </summary>
    internal class ScanParam
    {
        /// <summary>
        /// Number of the next file.
        /// </summary>
        public Int32 CurrentIndex { get; set; }

        /// <summary>
        /// Pages transferred so far.
        /// </summary>
        public Int32 ScannedPageCount { get; set; }

        /// <summary>
        /// File of the page being transferred.
        /// </summary>
        public String CurrentFileName { get; set; }

        /// <summary>
        /// True when the scan settings allow assisted scan.
        /// </summary>
        public Boolean IsAssistedScanEnableFromScanSettings { get; set; }

        /// <summary>
        /// Images per side in divide mode (front, back); null otherwise.
        /// </summary>
        public List<Int32> StreamCountInfos { get; set; }

        /// <summary>
        /// Scanner used before switching to the import driver for a correction scan.
        /// </summary>
        public String BeforeASCScannerName { get; set; }
    }

    /// <summary>
    /// The TWAIN session state.
    /// </summary>
    internal class TwainState
    {
        /// <summary>
        /// The state.
        /// </summary>
        public TwainConstants.TwainStateValue twainSateValue;

        /// <summary>
        /// Builds a state.
        /// </summary>
        public TwainState(TwainConstants.TwainStateValue value)
        {
            this.twainSateValue = value;
        }
    }

    /// <summary>
    /// What the driver reports about one scanned page.
    /// </summary>
    public class TwainPageInfo
    {
        /// <summary>
        /// Initializes a page with no marks and no patch code.
        /// </summary>
        public TwainPageInfo()
        {
            this.ScannedFileName = String.Empty;
            this.IsFront = true;
            this.StreamCounter = 1;
            this.MarkList = new List<TwainConstants.MarkType>();
            this.PatchCode = TwainConstants.PatchCodeType.None;
            this.ASCRawDataRotation = TwainConstants.TwainRotation.Rotation_0;
        }

        /// <summary>
        /// The scanned file.
        /// </summary>
        public String ScannedFileName { get; set; }

        /// <summary>
        /// True for the front side.
        /// </summary>
        public Boolean IsFront { get; set; }

        /// <summary>
        /// Number of the image within its side (1 for the first).
        /// </summary>
        public Int32 StreamCounter { get; set; }

        /// <summary>
        /// Page number the driver gives.
        /// </summary>
        public Int32 PageNumber { get; set; }

        /// <summary>
        /// Marks found on the page.
        /// </summary>
        public List<TwainConstants.MarkType> MarkList { get; set; }

        /// <summary>
        /// Patch code found on the page.
        /// </summary>
        public TwainConstants.PatchCodeType PatchCode { get; set; }

        /// <summary>
        /// Rotation of the raw data of a corrected scan.
        /// </summary>
        public TwainConstants.TwainRotation ASCRawDataRotation { get; set; }

        /// <summary>
        /// The source stream files kept beside the scanned file.
        /// </summary>
        public ASCSourceStreamFilePath SourceStreamFilePath
        {
            get { return Utilities.GetASCSourceStreamFilePathFromTempFilePath(this.ScannedFileName); }
        }
    }

    /// <summary>
    /// A driver setting file (driver profile).
    /// </summary>
    public class DriverProfileItem
    {
        /// <summary>
        /// Builds an empty item.
        /// </summary>
        public DriverProfileItem()
        {
            this.DriverProfileDescription = String.Empty;
        }

        /// <summary>
        /// Builds an item.
        /// </summary>
        public DriverProfileItem(UInt32 driverProfileIndex, String driverProfileDescription)
        {
            this.DriverProfileIndex = driverProfileIndex;
            this.DriverProfileDescription = driverProfileDescription;
        }

        /// <summary>
        /// Number of the setting file.
        /// </summary>
        public UInt32 DriverProfileIndex { get; set; }

        /// <summary>
        /// Description of the setting file.
        /// </summary>
        public String DriverProfileDescription { get; set; }

        /// <summary>
        /// "index : description".
        /// </summary>
        public String DriverProfileFullName
        {
            get { return String.Format("{0} : {1}", this.DriverProfileIndex, this.DriverProfileDescription); }
        }
    }

    /// <summary>
    /// Scan settings read from or written to the driver.
    /// </summary>
    public class ScanSettingsInfo
    {
        /// <summary>
        /// Initializes the settings with an empty colour list.
        /// </summary>
        public ScanSettingsInfo()
        {
            this.DriverProfile = new DriverProfileItem();
            this.PixelTypeInfoList = new List<PixelTypeInfo>();
            this.PaperSupplyValue = TwainConstants.PaperSupplyKind.None;
        }

        /// <summary>
        /// Carrier sheet setting of the driver.
        /// </summary>
        public String CarrierSheetValue { get; set; }
        /// <summary>
        /// True when the driver divides the images.
        /// </summary>
        public Boolean IsDriverDivideMode { get; set; }
        /// <summary>
        /// Continuous scan mode of the driver.
        /// </summary>
        public TwainConstants.ContinueScanMode DriverContinueScanMode { get; set; }
        /// <summary>
        /// True to save the settings as a new driver profile.
        /// </summary>
        public Boolean IsAddMode { get; set; }
        /// <summary>
        /// The driver profile.
        /// </summary>
        public DriverProfileItem DriverProfile { get; set; }
        /// <summary>
        /// Paper size.
        /// </summary>
        public TwainConstants.PaperSizeKind PaperSize { get; set; }
        /// <summary>
        /// Paper supply.
        /// </summary>
        public TwainConstants.PaperSupplyKind PaperSupplyType { get; set; }
        /// <summary>
        /// Paper supply chosen when the supply is Auto.
        /// </summary>
        public TwainConstants.PaperSupplyKind PaperSupplyValue { get; set; }
        /// <summary>
        /// Colour settings of each side.
        /// </summary>
        public List<PixelTypeInfo> PixelTypeInfoList { get; set; }
    }

    /// <summary>
    /// Colour settings of one side.
    /// </summary>
    public class PixelTypeInfo
    {
        /// <summary>
        /// Initializes empty lists.
        /// </summary>
        public PixelTypeInfo()
        {
            this.PixelTypeKind = TwainConstants.PixelTypeKind.Bin;
            this.PixelTypeValueList = new List<TwainConstants.PixelTypeKind>();
            this.PaperResolutionList = new List<PaperResolution>();
        }

        /// <summary>
        /// Colour type.
        /// </summary>
        public TwainConstants.PixelTypeKind PixelTypeKind { get; set; }
        /// <summary>
        /// Colour types of the images of the side.
        /// </summary>
        public List<TwainConstants.PixelTypeKind> PixelTypeValueList { get; set; }
        /// <summary>
        /// Resolution of each colour type.
        /// </summary>
        public List<PaperResolution> PaperResolutionList { get; set; }
    }

    /// <summary>
    /// A resolution.
    /// </summary>
    public class PaperResolution
    {
        /// <summary>
        /// Builds a resolution of a kind, with its dpi.
        /// </summary>
        public PaperResolution(TwainConstants.PaperResolutionKind resolutionKind)
            : this(resolutionKind, Utilities.ConvertToDriverResolution(resolutionKind))
        {
        }

        /// <summary>
        /// Builds a resolution.
        /// </summary>
        public PaperResolution(TwainConstants.PaperResolutionKind resolutionKind, Int32 resolutionValue)
        {
            this.ResolutionKind = resolutionKind;
            this.ResolutionValue = resolutionValue;
        }

        /// <summary>
        /// Resolution kind.
        /// </summary>
        public TwainConstants.PaperResolutionKind ResolutionKind { get; set; }
        /// <summary>
        /// Resolution in dpi.
        /// </summary>
        public Int32 ResolutionValue { get; set; }
    }

    /// <summary>
    /// Error of the TWAIN wrapper.
    /// </summary>
    [Serializable]
    public class TwainException : Exception
    {
        /// <summary>
        /// Builds the exception.
        /// </summary>
        public TwainException(ErrorCode errorCode, DetailErrorCode detailErrorCode, TwainErrorCode twainErrorCode)
            : this(errorCode, detailErrorCode, twainErrorCode, String.Empty)
        {
        }

        /// <summary>
        /// Builds the exception with a message.
        /// </summary>
        public TwainException(ErrorCode errorCode, DetailErrorCode detailErrorCode, TwainErrorCode twainErrorCode, String message)
            : base(message)
        {
            this.ErrorCode = errorCode;
            this.DetailErrorCode = detailErrorCode;
            this.TwainErrorCode = twainErrorCode;
            this.DetailMessage = message;
        }

        /// <summary>
        /// The operation that failed.
        /// </summary>
        public ErrorCode ErrorCode { get; private set; }

        /// <summary>
        /// The step that failed.
        /// </summary>
        public DetailErrorCode DetailErrorCode { get; private set; }

        /// <summary>
        /// The driver's result.
        /// </summary>
        public TwainErrorCode TwainErrorCode { get; private set; }

        /// <summary>
        /// Detail of the error, such as the file concerned.
        /// </summary>
        public String DetailMessage { get; private set; }
    }
}
