namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// Error codes (PSCProcException.ErrorCode) the scan process reports to the main program. Codes that the scan
    /// library raises keep its numbers (ECODE_...); the others have numbers of their own.
    /// </summary>
    public enum ErrorCodeDefine
    {
        ERR_ADD_SCAN_FEEDER = 20001,
        ERR_ADD_SCAN_PAPER_JAM = 20002,
        ERR_ADD_SCAN_TIME_OUT = 20003,
        ERR_ADFAIQC_SET = 1176,
        ERR_AFTER_SEP_JOB = 20004,
        ERR_APPEND_SCAN = 1117,
        ERR_CANCEL = 20005,
        ERR_CANCEL_BY_USER = 20006,
        ERR_COPY_IMAGE = 1141,
        ERR_COPY_SETINGFILE = 20007,
        ERR_CUT_IMAGE = 1143,
        ERR_FOLDER_NO_ACCESS = 20008,
        ERR_INSERT_FILE = 1147,
        ERR_INSERT_IMAGE = 20009,
        ERR_INSERT_PAGE = 20010,
        ERR_INVALID_HANDLE = 20011,
        ERR_MACHINE_MISMATCH = 20012,
        ERR_MARK_IMAGE = 1131,
        ERR_MODIFY_JOB = 20013,
        ERR_MODIFY_SCAN = 20014,
        ERR_MOVE_IMAGE = 1186,
        ERR_MULTIFEED_SET = 1177,
        ERR_NETWORK_BUSY = 20015,
        ERR_NOT_ENOUGH_MEMORY = 20016,
        ERR_NOT_EXIST_SCANNER = 20017,
        ERR_NOT_FOUND_LINK_APPLICATION = 20018,
        ERR_NOT_FOUND_MACHINE_CODE1 = 20019,
        ERR_NOT_FOUND_SCANNER = 20020,
        ERR_NOT_REGISTERED_2D_BARCODE_DICTIONARY = 20021,
        ERR_NO_BARCODE_DPI_BARCODE_ONLY = 20022,
        ERR_NO_SPACE_LEFT_ON_DEVICE = 20023,
        ERR_OUT_OF_MEMORY = 20024,
        ERR_PAPER_EXIST_ON_FEEDER = 20025,
        ERR_PAPER_JAM_ON_CARRIER_SHEET = 20026,
        ERR_PASTE_IMAGE = 1142,
        ERR_REPLACE_IMAGE = 20027,
        ERR_REPLACE_SCAN = 20028,
        ERR_RESCAN = 20029,
        ERR_ROTATE_IMAGE = 1133,
        ERR_ROTATE_PAGE = 20030,
        ERR_SAMPLE_PAGE_DPI = 20031,
        ERR_SAMPLE_PAGE_DPI_BARCODE = 20032,
        ERR_SCANNING = 1001,
        ERR_SCAN_PARAM = 20033,
        ERR_SCAN_TIME_OUT = 20034,
        ERR_SUBSTITUTE_SCAN = 20035,
        ERR_SYSTEM = 20036,
        ERR_UNMARK_IMAGE = 1132,
        ERR_UNSUPPORTED_BMP_IMAGE = 1197,
        ERR_UNSUPPORTED_COPY_PASTE_IMAGE = 20037,
        ERR_UNSUPPORTED_CUT_IMAGE = 20038,
        ERR_UNSUPPORTED_JPEG2000 = 1196,
        ERR_UNSUPPORTED_MARK_IMAGE = 20039,
        ERR_UNSUPPORTED_ROTATION_TIFF_IMAGE = 20040,
        ERR_UPDATE_IMAGE = 20041,
        ERR_USB_DRIVER_SETTING = 20042,
        ERR_VIRTUALDUPLEX_ONE_SIDE = 1178,
        ERR_WORK_AREA = 20043
    }

    /// <summary>
    /// Detail codes (PSCProcException.DetailErrorCode) that the scan error message treats apart.
    /// </summary>
    public enum ErrorDetailCodeDefine
    {
        /// <summary>
        /// Multi-feed detected (ERROR_DETAIL_CODE.SCAN_MULTIFEED).
        /// </summary>
        ERR_MULTIFEED = 10,

        /// <summary>
        /// Communication with the virtual duplex device failed; no ERROR_DETAIL_CODE carries it.
        /// </summary>
        ERR_VDDID_COMMUNICATE_CODE = 20001
    }
}
