using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The error code.
    /// </summary>
    public enum TwainErrorCode
    {
        /// <summary>
        /// TWRC_SUCCESS.
        /// </summary>
        Success = 0,

        /// <summary>
        /// TWRC_FAILURE.
        /// </summary>
        Error = 0x0001,

        /// <summary>
        /// TWRC_CANCEL.
        /// </summary>
        Cancel = 0x0002,

        /// <summary>
        /// TWRC_XFERDONE.
        /// </summary>
        XferDone = 0x0003,

        /// <summary>
        /// TWRC_DSEVENT.
        /// </summary>
        DSEvent = 0x0004,

        /// <summary>
        /// TWRC_NODSEVENT.
        /// </summary>
        NotDSEvent = 0x0005,

        /// <summary>
        /// TWRC_SEQERROR.
        /// </summary>
        StateError = 0x0006,

        /// <summary>
        /// TWRC_CHECKSTATUS.
        /// </summary>
        CheckStatus = 0x0007,

        /// <summary>
        /// TWRC_ENDOFLIST.
        /// </summary>
        EndOfList = 0x0008,

        /// <summary>
        /// TWRC_INFONOTSUPPORTED.
        /// </summary>
        InfoNotSupported = 0x0009,

        /// <summary>
        /// TWRC_DATANOTAVAILABLE.
        /// </summary>
        DataNotAvailable = 0x000a,

        /// <summary>
        /// TWCC_BADDESTINATION.
        /// </summary>
        JAM = 0x000b,

        /// <summary>
        /// TWCC_CAPUNSUPPORTED.
        /// </summary>
        CapabilityUnsupported = 0x000c,

        /// <summary>
        /// TWCC_COVEROPEN.
        /// </summary>
        OpenedADFCover = 0x000d,

        /// <summary>
        /// TWCC_FEEDERR.
        /// </summary>
        FeedEmpty = 0x000e,

        /// <summary>
        /// TWBCS_RUMDOWNSYSTEM.
        /// </summary>
        RunDownSystem = 0x000f,

        /// <summary>
        /// Scanner not ready.
        /// </summary>
        ScannerNotReady = 0x0010,

        /// <summary>
        /// AlnoRix IP limit was exceeded.
        /// </summary>
        LowMemory = 0x0011,

        /// <summary>
        /// TWERROR_DISKFULL.
        /// </summary>
        DiskFull = 0x0012,

        /// <summary>
        /// TWERROR_MULTIFEED.
        /// </summary>
        MultiFeed = 0x0013,

        /// <summary>
        /// TWERROR_PH_NEED_CHECK.
        /// </summary>
        EndorserPrintHeadCheck = 0x0014,

        /// <summary>
        /// TWERROR_SPD_DETECT_SKEW.
        /// </summary>
        ScanDetectErrorSkew = 0x0015,

        /// <summary>
        /// TWERROR_SCANNER_STATUS_ERROR.
        /// </summary>
        AbnormalHardware = 0x0016,

        /// <summary>
        /// TWERROR_ALLBLANK_PAGESKIP.
        /// </summary>
        AllBlankPageSkip = 0x0017,

        /// <summary>
        /// TWERROR_SCANAREA_ERROR.
        /// </summary>
        ScanAreaError = 0x0018,

        /// <summary>
        /// The feeder ran out of paper after feeding had started.
        /// </summary>
        ADF_PaperEnd = 0x0019
    }
}
