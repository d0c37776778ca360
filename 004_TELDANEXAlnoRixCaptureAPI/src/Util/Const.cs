/*
 * Constants shared across the capture API: the backup file name and extensions, and barcode type
 * codes with the labels CommonFunc.GetBarcodeTypeString maps them to. It also holds labels and
 * enums for index information, XML node names, numeric limits and I/O error codes. The class holds
 * only values and has no behaviour.
 */
namespace TELDANEX.AlnoRix.Capture.API.Util
{
    /// <summary>
    /// 定数一覧
    /// </summary>
    public class Const
    {
        /// <summary>
        /// File name joined to a backup folder by CommonFunc.GetSerializedFileName.
        /// </summary>
        public const string SERIALIZED_FILE_NAME = @"BackupData.xml";
        public const string TEMP_PARENT_PATH = @"$$$ScandAllPRO$$$";
        /// <summary>
        /// 260 is the classic Windows MAX_PATH limit on a full path, counting the terminating null.
        /// </summary>
        public const int MAX_PATH = 260;
        public const int MAX_BARCODE_BYTE_LENGTH = 128;

        /// <summary>
        /// Three separator strings, the first one empty. Being static readonly, the array reference
        /// is fixed, but its elements can still be assigned.
        /// </summary>
        public static readonly string[] DATE_STRING_SPLIT = new string[]{"", "-", "_"};

        public const string EXT_TEMP_FILE = @".tmp";
        public const string EXT_BMP = @".bmp";
        public const string EXT_JPEG = @".jpg";
        public const string EXT_TIF = @".tif";
        public const string EXT_PDF = @".pdf";
        public const string EXT_J2K = @".j2k";

        public const string PAGE_SIDE_FRONT = "F";
        public const string PAGE_SIDE_BACK = "B";

        /// <summary>
        /// Each code is a single bit, e.g. CODE128 is 0x04 and UCC_EAN128 is 0x20000000.
        /// GetBarcodeTypeString matches a value exactly, so a value with several bits set gets an
        /// empty label.
        /// </summary>
        public const int BARCODE_TYPE_I25 = 0x01;
        public const int BARCODE_TYPE_CODE39 = 0x02;
        public const int BARCODE_TYPE_CODE128 = 0x04;
        public const int BARCODE_TYPE_CODEBAR_NW7 = 0x08;
        public const int BARCODE_TYPE_UPC_A = 0x10;
        public const int BARCODE_TYPE_EAN8 = 0x20;
        public const int BARCODE_TYPE_UPC_E = 0x80;
        public const int BARCODE_TYPE_EAN13 = 0x100;
        public const int BARCODE_TYPE_UCC_EAN128 = 0x20000000;
        public const int BARCODE_TYPE_PDF417 = 0x0800;
        public const int BARCODE_TYPE_QRCODE = 0x40000000;
        public const int BARCODE_TYPE_DATAMATRIX = 0x200000;
        public const int BARCODE_TYPE_AZTECCODE = 0x20000;

        /// <summary>
        /// Display labels. In GetBarcodeTypeString, CODE128 and UCC_EAN128 share one label, and
        /// UPC-A, EAN8, UPC-E and EAN13 share another.
        /// </summary>
        public const string BARCODE_TYPE_STRING_CODE39 = "Code 3 of 9";
        public const string BARCODE_TYPE_STRING_CODE128_EAN128 = "Code 128 / EAN128";
        public const string BARCODE_TYPE_STRING_CODABAR = "Codabar";
        public const string BARCODE_TYPE_STRING_UPC_EAN_JAN = "UPC-A / EAN / JAN";
        public const string BARCODE_TYPE_STRING_ITF = "ITF";

        //フォルダ名規則でのキーワード
        public const string FOLDER_NAME_META_DATA_STRING = "<FIELD>"; // MetaDataから取得した値
        public const string RULE_ITEM_JULIAN_DATE_YY = "yy";


        public const int MAX_TRYTOREAD_XMLFILE_TIMES = 5; // XMLファイル読込試行最大回数
        public const string XML_STRING_ROOT = "root"; // rootノード文字列
        public const string XML_STRING_PAGE = "page"; // pageノード文字列
        public const string XML_STRING_ITEM = "item"; // itemノード文字列
        public const string XML_STRING_NAME = "name"; // nameノード文字列
        public const string XML_STRING_VALUE = "value"; // valueノード文字列


        /// <summary>
        /// There are 26 labels. The enum below has one member named for each, in a different order,
        /// plus INDEX_NOTHING and RESERVED_WORD. Nothing in this class ties a label to a member.
        /// </summary>
        public const string INDEX_STR_JOB_SEP_NO = "Separator No.";
        public const string INDEX_STR_TOTAL_PAGE_IN_DOCUMENT = "Total pages in current document";
        public const string INDEX_STR_PAGE_IN_DOCUMENT = "Page Number in Document";
        public const string INDEX_STR_PAGE_COUNTER = "Page number";
        public const string INDEX_STR_ACTUAL_PAGE_NUMBER = "Actual page number";
        public const string INDEX_STR_DATE_TIME = "Date&Time";
        public const string INDEX_STR_COMPUTER_NAME = "Computer name";
        public const string INDEX_STR_USER_NAME = "User name";
        public const string INDEX_STR_FULL_PATH = "Full Path";
        public const string INDEX_STR_FILE_NAME = "File name";
        public const string INDEX_STR_FOLDER_NAME = "Folder name";
        public const string INDEX_STR_SCANNER_NAME = "Scanner name";
        public const string INDEX_STR_RESOLUTION = "Resolution";
        public const string INDEX_STR_WIDTH = "Width";
        public const string INDEX_STR_HEIGHT = "Height";
        public const string INDEX_STR_BITDEPTH = "Bit depth";
        public const string INDEX_STR_MARK_USER = "Mark-user";
        public const string INDEX_STR_MARK_MUTI_FEED = "Mark-multifeed";
        public const string INDEX_STR_MARK_AIQC = "Mark-AIQC";
        public const string INDEX_STR_MARK_BLANKPAGE = "Mark-blank page";
        public const string INDEX_STR_BARCODE = "Barcode";
        public const string INDEX_STR_BARCODE_TYPE = "Barcode type";
        public const string INDEX_STR_ZONE_OCR = "Zone OCR";
        public const string INDEX_STR_BARCODE_SEP = "Barcode(Separator)";
        public const string INDEX_STR_BARCODE_TYPE_SEP = "Barcode type(Separator)";
        public const string INDEX_STR_ZONE_OCR_SEP = "Zone OCR(Separator)";
        /// <summary>
        /// Members take implicit values from 0 (INDEX_NOTHING) in declaration order, so inserting a
        /// member renumbers every later one.
        /// </summary>
        public enum INDEXINFOITEM
        {
            INDEX_NOTHING,
            INDEX_JOB_SEP_NO,
            INDEX_STR_TOTAL_PAGE_IN_DOCUMENT,
            INDEX_PAGE_IN_DOCUMENT,
            INDEX_PAGE_COUNTER,
            INDEX_ACTUAL_PAGE_NUMBER,
            INDEX_FULL_PATH,
            INDEX_FILE_NAME,
            INDEX_FOLDER_NAME,
            INDEX_SCANNER_NAME,
            INDEX_RESOLUTION,
            INDEX_IMAGE_WIDTH,
            INDEX_IMAGE_HEIGHT,
            INDEX_BITDEPTH,
            INDEX_MARK_USER, 
            INDEX_MARK_MULTIFEED,
            INDEX_MARK_AIQC,
            INDEX_MARK_BLANKPAGE,
            INDEX_STR_DATE_AND_TIME, 
            INDEX_STR_COMPUTER_NAME, 
            INDEX_STR_USER_NAME, 
            INDEX_STR_BARCODE,
            INDEX_STR_BARCODE_TYPE,
            INDEX_STR_ZONE_OCR,
            INDEX_STR_BARCODE_SEP,
            INDEX_STR_BARCODE_SEP_TYPE,
            INDEX_STR_ZONE_OCR_SEP,
            RESERVED_WORD,
        }

        /// <summary>
        /// Implicit values: UNICODE_TEXT is 0, CSV is 1, XML is 2.
        /// </summary>
        public enum INDEXINGINFO_FILETYPE
        {
            UNICODE_TEXT,
            CSV,
            XML,
        }

        public const int MAX_PAGE_COUNT = 9999;

        public const int JOBSEP_PAGE_MAX = 9999;
        public const int JOBSEP_PAGE_MIN = 1;
        public const int REGION_RESOLUTION_MIN = 200;
        public const int RESOLUTION_MAX = 1200;


        public const int THREAD_SLEEP_TIME = 100;

        /// <summary>
        /// The values equal the Win32 system error codes of the same names.
        /// </summary>
        public enum IO_ERROR_CODE
        {
            ERROR_PATH_NOT_FOUND = 3,
            ERROR_ACCESS_DENIED = 5,
            ERROR_OUTOFMEMORY = 14,
            ERROR_BAD_NETPATH = 53,
            ERROR_NETNAME_DELETED = 64,
            ERROR_DISK_FULL = 112,
            ERROR_NETWORK_UNREACHABLE = 1231,
        }

        /// <summary>
        /// 2^31 bytes, which is 2 GiB. That is one more than int.MaxValue, so it needs a long.
        /// </summary>
        public const long DO_CHECK_2GB_SIZE = 2147483648;

        /// <summary>
        /// 16 MiB, that is 16 × 1024 × 1024 bytes.
        /// </summary>
        public const int READ_STREAM_BUFFER_SIZE = 16777216;

        public const string DEFAULT_SEPARATOR_STRING = "SEPARATOR";
    }
}
