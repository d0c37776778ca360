using System;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Defines all the twain capability identifiers.
    /// </summary>
    internal enum Capabilities : ushort
    {
        /// <summary>
        /// For successive acquisitions, specified how many images we would like to acquire.
        /// </summary>
        XferCount = 0x0001,

        /// <summary>
        /// Image Information
        /// </summary>
        ICompression = 0x0100,
        /// <summary>
        /// Image Information
        /// </summary>
        IPixelType = 0x0101,
        /// <summary>
        /// Image Information
        /// </summary>
        IUnits = 0x0102,
        /// <summary>
        /// The Image's Native Transfer Mechanism
        /// </summary>
        IXferMech = 0x0103,

        // Capability - Optional
        /// <summary>
        /// Who holds the copyright for the image being acquired?
        /// </summary>
        Author = 0x1000,
        /// <summary>
        /// A short caption describing the image.
        /// </summary>
        Caption = 0x1001,
        /// <summary>
        /// Is the ADF enabled at the moment?
        /// </summary>
        FeederEnabled = 0x1002,
        /// <summary>
        ///  Is there anything in the ADF right now?
        /// </summary>
        FeederLoaded = 0x1003,
        /// <summary>
        /// A time/date stamp for the image.
        /// </summary>
        Timedate = 0x1004,
        /// <summary>
        /// The Capabilities supported by a source.
        /// </summary>
        SupportedCapabilities = 0x1005,
        /// <summary>
        /// Get the extended image's information from the scanner 's driver.
        /// </summary>
        Extendedcaps = 0x1006,
        /// <summary>
        /// Does the ADF have the auto feed function enabled?
        /// </summary>
        AutoFeed = 0x1007,
        /// <summary>
        /// Does the ADF have the clear function enabled?
        /// </summary>
        ClearPage = 0x1008,
        /// <summary>
        ///  Force the next feed operation to do a feed operation.
        /// </summary>
        FeedPage = 0x1009,
        /// <summary>
        /// Does the ADF have the Rewind function enabled?
        /// </summary>
        RewindPage = 0x100a,
        /// <summary>
        /// Is the UI showing progress indicators?
        /// </summary>
        Indicators = 0x100b,
        /// <summary>
        /// A list of capabilities that this source supports.
        /// </summary>
        SupportedCapsExt = 0x100c,
        /// <summary>
        /// Indicates if source can automatically determine whether feeder contains documents.
        /// </summary>
        PaperDetectable = 0x100d,
        /// <summary>
        /// Indicates if user interface of source controllable.
        /// </summary>
        UIControllable = 0x100e,
        /// <summary>
        /// Is the source powered and available for communication.
        /// </summary>
        DeviceOnline = 0x100f,
        /// <summary>
        /// Indicates if source supports automatic scanning.
        /// </summary>
        AutoScan = 0x1010,
        /// <summary>
        /// Indicates thumbnail capture is supported.
        /// </summary>
        ThumbnailsEnabled = 0x1011,
        /// <summary>
        /// Indicates source supports duplex.
        /// </summary>
        Duplex = 0x1012,
        /// <summary>
        /// Indicates whether duplex is enabled.
        /// </summary>
        DuplexEnabled = 0x1013,
        /// <summary>
        /// Indicates whether to show DS UI.
        /// </summary>
        Enabledsuionly = 0x1014,
        /// <summary>
        /// Indicates data source specific information.
        /// </summary>
        CustomdsData = 0x1015,
        /// <summary>
        /// Indicates source supports endorser.
        /// </summary>
        Endorser = 0x1016,
        /// <summary>
        /// Indicates source should alert when processing job.
        /// </summary>
        JobControl = 0x1017,
        /// <summary>
        /// List of alarms source can generate.
        /// </summary>
        Alarms = 0x1018,
        /// <summary>
        /// Desired volume of beep.  0% - 100%
        /// </summary>
        AlarmVolume = 0x1019,
        /// <summary>
        /// SourceManager should acquire multiple times without prompting user for another document.
        /// </summary>
        AutomaticCapture = 0x101A,
        /// <summary>
        /// Minimum amount of time in seconds to wait before initiating a capture.
        /// </summary>
        TimeBeforeFirstCapture = 0x101B,
        /// <summary>
        /// Minimum amount of time in seconds to wait between captures.
        /// </summary>
        TimeBetweenCaptures = 0x101C,
        /// <summary>
        /// Controls whether or not DS should clear buffers(memory, disk) when capturing multiple pages
        /// </summary>
        ClearBuffers = 0x101D,
        /// <summary>
        /// Tells SM the maximum number of pages or file sets it can handle in batch transfer mode
        /// </summary>
        MaxBatchBuffers = 0x101E,
        /// <summary>
        /// Records device time and date
        /// </summary>
        DeviceTimeDate = 0x101F,
        /// <summary>
        /// Indicates what power sources the device is using.
        /// </summary>
        PowerSupply = 0x1020,
        /// <summary>
        /// Controls whether DS UI should be displayed
        /// </summary>
        CameraPreviewUI = 0x1021,
        /// <summary>
        /// Indicates what types of UI events DS should notify SM about.
        /// </summary>
        DeviceEvent = 0x1022,
        /// <summary>
        /// Manufacturer assigned unique identifier for device.
        /// </summary>
        SerialNumber = 0x1024,
        /// <summary>
        /// getset valid
        /// </summary>
        Printer = 0x1026,
        /// <summary>
        /// getset valid
        /// </summary>
        PrinterEnabled = 0x1027,
        /// <summary>
        /// getset valid
        /// </summary>
        PrinterIndex = 0x1028,
        /// <summary>
        /// getset valid
        /// </summary>
        PrinterMode = 0x1029,
        /// <summary>
        /// getset valid
        /// </summary>
        PrinterString = 0x102a,
        /// <summary>
        /// getset valid
        /// </summary>
        PrinterSuffix = 0x102b,
        /// <summary>
        /// The current language of the device.
        /// </summary>
        Language = 0x102c,
        /// <summary>
        /// Indicates where feeder rollers should align paper prior to acquisition.
        /// </summary>
        FeederAlignment = 0x102d,
        /// <summary>
        /// Indicates how feeder processes pages in batch transfer mode.
        /// </summary>
        FeederOrder = 0x102e,
        /// <summary>
        /// Indicates if double feed detection was enabled in the DS.
        /// </summary>
        ReAcquireAllowed = 0x1030,
        /// <summary>
        /// Indicates how many minutes remain on battery.
        /// </summary>
        BatteryMinutes = 0x1032,
        /// <summary>
        /// Indicates the percentage of battery that is remaining.
        /// </summary>
        BatteryPercentage = 0x1033,
        /// <summary>
        /// Current page side to be captured.
        /// </summary>
        CameraSide = 0x1034,
        /// <summary>
        /// This capability all back images to be acquired as multiple segments to reduce memory overhead
        /// </summary>
        Segmented = 0x1035,
        /// <summary>
        /// Indicates if the camera is currently enabled or disabled for acquiring images.
        /// </summary>
        CameraEnabled = 0x1036,
        /// <summary>
        /// Indicate the order of delivery: all front then all rear, or pairs.
        /// </summary>
        CameraOrder = 0x1037,
        /// <summary>
        /// Indicates if the MICR is currently enabled or disabled for acquiring data.
        /// </summary>
        MicrEnabled = 0x1038,
        /// <summary>
        /// Preferred method of preparing the feeder for scanning a set of documents
        /// </summary>
        FeederPrep = 0x1039,
        /// <summary>
        /// Decides which input bin should be loaded up next
        /// </summary>
        Feederpocket = 0x103A,
        /// <summary>
        /// Indicates where feeder should adapt based on the specified paper type, size, or thickness.
        /// </summary>
        AutoMaticSenseMedium = 0x103B,

        // Capability - Image Information
        /// <summary>
        /// Can the scanner auto bright?
        /// </summary>
        Autobright = 0x1100,
        /// <summary>
        /// The value of the brightness control.
        /// </summary>
        Brightness = 0x1101,
        /// <summary>
        /// We support three different kinds of contrast transfers
        /// </summary>
        Contrast = 0x1103,
        /// <summary>
        ///  If the driver is doing halftoning, use this pattern.
        /// </summary>
        CustHalftone = 0x1104,
        /// <summary>
        /// The length of the exposure in microseconds
        /// </summary>
        ExposureTime = 0x1105,
        /// <summary>
        /// We can emphasize or block colors if scanner needs that
        /// </summary>
        Filter = 0x1106,
        /// <summary>
        /// Determine if we need the flash for the next exposure
        /// </summary>
        Flashused = 0x1107,
        /// <summary>
        /// Gamma correction value being used during image transfer
        /// </summary>
        Gamma = 0x1108,
        /// <summary>
        /// A list of the halftone patterns supported by the scanner
        /// </summary>
        Halftones = 0x1109,
        /// <summary>
        /// We use this to adjust the highlight image characteristics
        /// </summary>
        Highlight = 0x110a,
        /// <summary>
        /// The format of the image file the scanner will (optionally) deliver
        /// </summary>
        ImageFileFormat = 0x110c, // *
        /// <summary>
        /// Is the illumination lamp turned on?
        /// </summary>
        LampState = 0x110d,
        /// <summary>
        /// We don't have any idea what light source we are using
        /// </summary>
        LightSource = 0x110e,
        /// <summary>
        /// Which way is up on the current image
        /// </summary>
        Orientation = 0x1110,
        /// <summary>
        /// The physical width of the image (i.e. CX of paper size)
        /// </summary>
        PhysicalWidth = 0x1111,
        /// <summary>
        /// The physical height of the image (i.e. CY of paper size)
        /// </summary>
        PhysicalHeight = 0x1112,
        /// <summary>
        /// Shadow emphasis in the picture
        /// </summary>
        Shadow = 0x1113,
        /// <summary>
        /// List of rectangles defining 'interesting' image areas. (Eg. pre-scanned patch codes)
        /// </summary>
        Frames = 0x1114,
        /// <summary>
        /// Native X resolution of the scanner
        /// </summary>
        XNativeResolution = 0x1116,
        /// <summary>
        /// Native Y resolution of the scanner
        /// </summary>
        YNativeResolution = 0x1117,
        /// <summary>
        /// Horizontal dots per inch the scanner is acquiring at
        /// </summary>
        XResolution = 0x1118,
        /// <summary>
        /// Vertical dots per inch the scanner is acquiring at
        /// </summary>
        YResolution = 0x1119,
        /// <summary>
        /// The maximum number of frames we are willing to handle
        /// </summary>
        MaxFrames = 0x111a,
        /// <summary>
        /// When strips are too tall to be delivered as a whole, divide to me more manageable? How many sections?
        /// </summary>
        Tiles = 0x111b,
        /// <summary>
        /// AUTO = Sourceprovides data in BGR order (native for Windows and OS/2) to this .
        /// </summary>
        Bitorder = 0x111c, // *
        /// <summary>
        /// If we're asking for CCITT compression, what "Quality" factor to use ?
        /// </summary>
        Ccittkfactor = 0x111d,
        /// <summary>
        /// Does the scanner use lenses and mirrors, or is it a contact device?
        /// </summary>
        Lightpath = 0x111e,
        /// <summary>
        /// We can determine whether or not the scanner considers (0, 0, 0) to be white or black
        /// </summary>
        Pixelflavor = 0x111f, // *
        /// <summary>
        /// Chunking is a special way of balancing speed and memory usage for push model devices. Scanners should always be able to deliver pixels pixel by pixel
        /// We've found that it is much more efficient to give the UI a scan line by scan line . Chunky means it delivers all three values at once; planar delivered red
        /// then green then blue
        /// </summary>
        Planarchunky = 0x1120,
        /// <summary>
        /// Portrait, square, counter-clockwise?
        /// </summary>
        Rotation = 0x1121,
        /// <summary>
        /// Either a list of discrete sizes or 0-> N, where zero means the largest one the source supports
        /// </summary>
        Supportedsizes = 0x1122,
        /// <summary>
        /// If black and white, how to determine "on" or "off"
        /// </summary>
        Threshold = 0x1123,
        /// <summary>
        /// Is the device asking us to scale the image by some amount ? How much ?
        /// </summary>
        Xscaling = 0x1124,
        /// <summary>
        /// Is the device asking us to scale the image by some amount ? How much ?
        /// </summary>
        Yscaling = 0x1125,
        /// <summary>
        /// We can ask for data to be delivered LSB or MSB to us .
        /// </summary>
        Bitordercodes = 0x1126,
        /// <summary>
        /// Can the source tell us whether (0,0,0) = WHITE or BLACK?
        /// </summary>
        Pixelflavorcodes = 0x1127,
        /// <summary>
        /// If we are doing JPEG compression what component arrangement should be used?
        /// </summary>
        Jpegpixeltype = 0x1128,
        /// <summary>
        /// Controls the discarding of blank pages.
        /// </summary>
        AutoDiscardBlankPages = 0x1134,
        /// <summary>
        /// Is the device allowed to fill in data while a scanline is being acquired?
        /// </summary>
        Timefill = 0x112a,
        /// <summary>
        /// Bits/pixel being provided to SM.
        /// </summary>
        BitDepth = 0x112b,
        /// <summary>
        /// Allows application to control if bit depth reduction (e.g.from 12 to 8bits/pixel) will be carried out in DS or application.
        /// </summary>
        Bitdepthreduction = 0x112c,
        /// <summary>
        /// How does the sensor determine the exact size of the image: TWSS_NONE, TWSS_A4LETTER, etc
        /// </summary>
        Undefinedimagesize = 0x112d,
        /// <summary>
        /// Indicates whether the DS sent filters or images in the Image File Transfer. It defaults to TWIREADIMAGE_IMAGE.
        /// </summary>
        Imagedataset = 0x112e,
        /// <summary>
        /// Return Extended Image Attribute values which correspond to the supplied information types
        /// </summary>
        Extimageinfo = 0x112f,
        /// <summary>
        /// Minimum height in pixels image scanner hardware can acquire
        /// </summary>
        Minimumheight = 0x1130,
        /// <summary>
        /// Minimum width in pixels image scanner hardware can acquire
        /// </summary>
        Minimumwidth = 0x1131,
        /// <summary>
        /// How to flip and rotate the images.
        /// </summary>
        Fliprotation = 0x1136,
        /// <summary>
        /// 0=off 1=on
        /// </summary>
        Barcodedetectionenabled = 0x1137,
        /// <summary>
        /// What barcode types are supported.
        /// </summary>
        Supportedbarcodetypes = 0x1138,
        /// <summary>
        /// Maximum number of barcode search priorities allowed.
        /// </summary>
        Barcodemaxsearchpriorities = 0x1139,
        /// <summary>
        /// The priority list of the barcode types being searched.
        /// </summary>
        Barcodesearchpriorities = 0x113a,
        /// <summary>
        /// Single barcode with falling back to horizontal search or to all search.
        /// </summary>
        Barcodesearchmode = 0x113b,
        /// <summary>
        /// How many times we should try to find barcodes, exhausting all search modes, before declaring failure
        /// </summary>
        Barcodemaxretries = 0x113c,
        /// <summary>
        /// Time limit to finish a barcode search
        /// </summary>
        Barcodetimeout = 0x113d,
        /// <summary>
        /// Zoom factor for lens or digital zoom
        /// </summary>
        Zoomfactor = 0x113e,
        /// <summary>
        /// 0=off 1=on
        /// </summary>
        Patchcodedetectionenabled = 0x113f,
        /// <summary>
        /// What patchcode types are supported?
        /// </summary>
        Supportedpatchcodetypes = 0x1140,
        /// <summary>
        /// Maximum number of patch search priorities allowed.
        /// </summary>
        Patchcodemaxsearchpriorities = 0x1141,
        /// <summary>
        /// The priority list of the patch code types being searched.
        /// </summary>
        Patchcodesearchpriorities = 0x1142,
        /// <summary>
        /// Single patch code with falling back to horizontal search or to all search.
        /// </summary>
        Patchcodesearchmode = 0x1143,
        /// <summary>
        /// How many times we should try to find patch codes, exhausting all search modes, before declaring failure
        /// </summary>
        Patchcodemaxretries = 0x1144,
        /// <summary>
        /// Time limit to finish a patch code search
        /// </summary>
        Patchcodetimeout = 0x1145,
        /// <summary>
        /// Activates or senses active light sources for illuminating the subject material, e.g. flash or transformer.
        /// </summary>
        Flashused2 = 0x1146,
        /// <summary>
        /// Select or senses a control-defined image filter such as Canny Edge or custom convolution filter, etc.
        /// </summary>
        Imagefilter = 0x1147,
        /// <summary>
        /// Selects the number of noise filter passes or senses the number of noise filter passes that have occurred.
        /// </summary>
        Noisefilter = 0x1148,
        /// <summary>
        /// Selects the amount of overscan to send with the acquired image or senses the amount of overscan that has occurred.
        /// </summary>
        Overscan = 0x1149,
        /// <summary>
        /// Selects the length in mm of the area that will be covered during automatic border detection. If departure regions are controlled by the application,
        /// these areas are determined before the image is transferred from the DS to the application.
        /// </summary>
        Automaticborderdetection = 0x1150,
        /// <summary>
        /// Controls the flagging of the image for automatic removal of skew distortion, and senses skew distortion removal that has already been performed.
        /// </summary>
        Automaticdeskew = 0x1151,
        /// <summary>
        /// Controls the flagging of the image for automatic rotation to an upright image and senses automatic rotation that has already been performed.
        /// </summary>
        Automaticrotate = 0x1152,
        /// <summary>
        /// Sets and senses the relative quality setting of JPEG data sent to the application. Note that the actual quality level may be vendor defined.
        /// </summary>
        Jpegquality = 0x1153,
        /// <summary>
        /// Sets and senses the nature of the document feeder (e.g. pre-printed forms, letterhead, cotton, linen) to enhance image processing parameters.
        /// </summary>
        Feedertype = 0x1154,
        /// <summary>
        /// Retrieves information needed to support color profiles that can be supplied by a source and used by the application to support color management.
        /// </summary>
        Iccprofile = 0x1155,
        /// <summary>
        /// Controls application of the IMAGELAYOUT capabilities to the scanned image. When set to True and IMAGELAYOUT has valid values (that is, other than -1)
        /// the image is cropped to the area specified by the current IMAGELAYOUT values.
        /// </summary>
        Autosize = 0x1156,
        /// <summary>
        /// Controls the function of automatic color pixel type.
        /// </summary>
        AutomaticColorEnabled = 0x1159,
        /// <summary>
        /// Selects the color type that is returned when AutomaticColorEnabled is set.
        /// </summary>
        AutomaticColorPixelType = 0x115A,
        /// <summary>
        /// Controls the function of Code Sheet.
        /// </summary>
        CodeSheetEnabled = 0xA08E,

        // Capability - Audio
        /// <summary>
        /// Choose to transfer audio as device-specific WAV, MIDI, etcetera
        /// </summary>
        Audiofileformat = 0x1201,
        /// <summary>
        /// How will audio data be transferred from the data source to the application?
        /// </summary>
        Xfermech = 0x1202,

        // Capability - ExtendedCapabilities
        /// <summary>
        /// Set and get width of paper size. (0-127000) %100
        /// </summary>
        ExtPaperWidth = 0x8002,
        /// <summary>
        /// Set and get length of paper size. (0-127000) %100
        /// </summary>
        ExtPaperLength = 0x8003,
        /// <summary>
        /// Get error message that explain why DS can't scan.
        /// </summary>
        ExtOutErrorMsg = 0x8005,
        /// <summary>
        /// Set and get color of document background.
        /// </summary>
        ExtBackGroundColor = 0x800A,
        /// <summary>
        /// Used to control multifeed handling timing.
        /// </summary>
        ExtDoubleFeedControl = 0x8031,
        /// <summary>
        /// Set and get virtual duplex.
        /// </summary>
        ExtVirtualDuplex = 0x8033,
        /// <summary>
        /// Set virtual duplex settings.
        /// </summary>
        ExtVirtualDuplexSelected = 0x8034,
        /// <summary>
        /// Get list of file stored in scanner.
        /// </summary>
        ExtSettingFiles = 0xA01D,
        /// <summary>
        /// Set and Get description of file stored in scanner.
        /// </summary>
        ExtSettingFileDescriptions = 0xA01E,
        /// <summary>
        /// Set continue Read mode enabled or disabled.
        /// </summary>
        ExtContinueReadEnabled = 0xA054,
        /// <summary>
        /// Set and Get continue Read mode.
        /// </summary>
        ExtContinueReadMode = 0xA07F,
        /// <summary>
        /// Get automatic color by length pixel types supported by this scanner. only used in x86.
        /// </summary>
        ExtAutomaticColorByLengthPixelTypes = 0xA060,
        /// <summary>
        /// Set and Get dual side scanning setting. (Back Duplex or Hardware Duplex)
        /// </summary>
        ExtDualSide = 0x8001,
        /// <summary>
        /// Set and Get hardware duplex order.
        /// </summary>
        ExtFeedSideOrder = 0x8032,
        /// <summary>
        /// Set and Get Multi-Feed Recognition Function(Carrier Sheet setting).
        /// </summary>
        ExtCarrierSheet = 0x80FA,
        /// <summary>
        /// Set and Get Multi-Feed Recognition Function(Carrier Sheet setting)
        /// </summary>
        ExtCarrierSheetType = 0xA049,
        /// <summary>
        /// Set and Get Split Image setting.
        /// </summary>
        ExtSplitImage = 0x80FB,
        /// <summary>
        /// Set and Get Automatic Color Bitonal Pixel Type settings.
        /// </summary>
        ExtAutomaticColorBitonalPixelType = 0xA021,
        /// <summary>
        /// Set and Get Automatic Color By Length settings.
        /// </summary>
        ExtAutomaticColorByLengthEnabled = 0xA05F,
        /// <summary>
        /// Set and Get Long image setting.
        /// </summary>
        ExtLongPage = 0x80D0,
        /// <summary>
        /// Set and Get Multi Image Setting.
        /// </summary>
        ExtMultiImageSetting = 0x80F2,
        /// <summary>
        /// Set and Get blank page discard mode (DS1700)
        /// </summary>
        ExtAutoDiscardBlankPageMode = 0xA06C,
        /// <summary>
        /// Set and Get AIQC Check
        /// </summary>
        ExtAIQCCheck = 0x80D9,
        /// <summary>
        /// Get AIQC State
        /// </summary>
        ExtAIQCState = 0x80DA,
        /// <summary>
        /// Set and Get Smt scan mode
        /// </summary>
        ExtScanMode = 0xA032,
        /// <summary>
        /// Set and Get Check assistant scan mode.
        /// </summary>
        ExtCheckAssistScan = 0xA067,
        /// <summary>
        /// Get source stream
        /// </summary>
        ExtSourceStream = 0xA0A0,
        /// <summary>
        /// Set and Get SRGB correction mode
        /// </summary>
        ExtSRGB = 0x80D3,
        /// <summary>
        /// Set and Get Combine front back scan image setting(iX500,iX1600,iX1400).
        /// </summary>
        ExtFrontBackCombineEnabled = 0xA086,
        /// <summary>
        /// Set and Get Job control modes setting.
        /// </summary>
        ExtJobControlMode = 0xA038,
        /// <summary>
        /// Set and get the side the camera settings apply to (0: both, 2: back).
        /// </summary>
        ExtSetCameraSide = 0xA0B1,
        /// <summary>
        /// Set and get the assisted scan mode.
        /// </summary>
        ExtAssistedScanMode = 0xA0B2,
        /// <summary>
        /// Set to 1 to let the driver keep the source stream for after scan correction.
        /// </summary>
        ExtEnableAssist = 0xA0B3,
        /// <summary>
        /// Set and get whether the driver detects patch codes.
        /// </summary>
        ExtDetectPatchCode = 0xA0B4,
        /// <summary>
        /// Set to 1 to let the driver mark blank pages.
        /// </summary>
        ExtBlankPageControlEnable = 0xA0B5
        
    }
}
