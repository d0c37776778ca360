using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Detail code of a scan or release error passed from the scan process to its clients; the
    /// numbers are those of the scan library's ERROR_DETAIL_CODE, which the scan process hands on.
    /// </summary>
    [DataContract]
    public enum ERROR_DETAIL_CODE : int
    {
        [EnumMember] NON = 0,
        [EnumMember] SCAN_JAM = 1,
        [EnumMember] SCAN_FEEDEREMPTY = 2,
        [EnumMember] SCAN_COVEROPEN = 3,
        [EnumMember] SCAN_NOT_ENOUGH_PAPER = 4,
        [EnumMember] SCAN_RUNDOWN_SYSTEM = 5,
        [EnumMember] SCAN_SCANNER_NOTREADY = 6,
        [EnumMember] SCAN_DRIVER_OUTOF_MEMORY = 7,
        [EnumMember] SCAN_CANNOT_USE_SELECTED_SCANNER = 8,
        [EnumMember] SCAN_DISKFULL = 9,
        [EnumMember] SCAN_MULTIFEED = 10,
        [EnumMember] SCAN_ENDORSER_PRINTHEAD_CHECK = 11,
        [EnumMember] SCAN_OVER_MAX_DISPLAYABLE_PAGES = 12,
        [EnumMember] SCAN_NODEVICE = 13,
        [EnumMember] SCAN_VIRTUALDUPEX_AND_DONOTSCAN = 14,
        [EnumMember] SCAN_TWAIN_CANCELLED = 15,
        [EnumMember] SCAN_DIFFERENTPAGE = 16,
        [EnumMember] SCAN_ABNORMALHARDWARE = 17,
        [EnumMember] SCAN_ALLBLANKSKIP = 18,
        [EnumMember] SCAN_UNSUPPORTED_DROPOUTCOLORCUSTOM = 19,
        [EnumMember] SCAN_DRIVER_DETECTERRORSKEW = 20,
        [EnumMember] SCAN_DRIVER_DETECTREADINGAREAERROR = 21,
        /// <summary>The scanner cannot be used over USB with its driver settings (002 shows the USB driver setting message).</summary>
        [EnumMember] SCAN_CANNOT_USE_USB = 22,
        [EnumMember] MAKE_FOLDER = 50,
        [EnumMember] NOT_EXISTSDRIVE = 51,
        [EnumMember] NGCHARACTER = 52,
        [EnumMember] ACCESS_VIOLATION = 53,
        [EnumMember] NO_SAVE_FOLDER = 54,
        [EnumMember] CREATE_FILE = 55,
        [EnumMember] TEMPPATH_TOOLONG = 56,
        [EnumMember] SAVE_FILE_FAILED = 57,
        [EnumMember] LINKAPPLICATION = 60,
        [EnumMember] FOLDER_CANNOT_ACCESS = 61,
        [EnumMember] STARTAPPLICATION = 62,
        [EnumMember] NGWINDOWSDEVICE = 63,
        [EnumMember] FILENAME_EMPTY = 64,
        [EnumMember] SCANDALL_ERR_NETWORKFOLDER_CHECK_ERROR = 65,
        [EnumMember] SCANDALL_ERR_TEMP_FILE_EXIST_ERROR = 66,
        [EnumMember] SCAN_NOTINIT = 100,
        [EnumMember] SCAN_PARAM = 101,
        [EnumMember] PROGRAM = 102,
        [EnumMember] SERUENCE = 103,
        [EnumMember] OUTOFMEMORY = 104,
        [EnumMember] AIQC_NOT_SUPPORT = 111,
        [EnumMember] SCAN_DUPLEX_NO_PAGE = 112,
        [EnumMember] PDF_ERROR = 113,
        [EnumMember] BLANKPAGE_DEL_MARK = 114,
        [EnumMember] BLANKPAGE_DEL_BATCHSEPA = 115,
        [EnumMember] BLANKPAGE_DEL_JOBSEPA = 116,
        [EnumMember] ERRCODE_ASC_DRIVER_UNSUPPORT = 117,
        [EnumMember] ERRCODE_ASC_RAWDATA_GET = 118,
        [EnumMember] ERRCODE_ASC_RAWDATA_SET = 119,
        [EnumMember] ERRCODE_ASC_UNABLE = 120,
        [EnumMember] RELEASE_OVERWRITE_CANCEL = 121,
        [EnumMember] RELEASE_FIXNAME_CANCEL = 122,
        [EnumMember] RELEASE_2GB_FILE = 123,
        [EnumMember] DRIVER_PROFILE_SAVE_FAILED = 124,
        [EnumMember] DRIVER_PROFILE_SAVE_UNSUPPORT = 125,
        /// <summary>The image processing interrupted the scan (002 shows the reason it is given).</summary>
        [EnumMember] PIX_INTERRUPT = 126,
        [EnumMember] SCAN_OTHER = 32767
    }
}
