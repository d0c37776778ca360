using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// The constants and nested types of CommonFunc.
    /// </summary>
    public partial class CommonFunc
    {
        #region folders and files

        /// <summary>
        /// Name of the folder, under the common application data folder, that holds the settings.
        /// </summary>
        public const string SETTINGS_FOLDER_NAME = "TELDANEX\\AlnoRix Capture";

        /// <summary>
        /// The settings folder, with a trailing separator.
        /// </summary>
        public static readonly string SettingFilesDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), SETTINGS_FOLDER_NAME) + Path.DirectorySeparatorChar;

        /// <summary>
        /// The install folder (the folder of the running program), with a trailing separator.
        /// </summary>
        public static readonly string CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

        /// <summary>
        /// The temporary folder used for sharing when no folder is set.
        /// </summary>
        public static readonly string TempDirectory = Path.GetTempPath();

        /// <summary>
        /// Read-only settings file beside the programs (log level, log period, ...).
        /// </summary>
        public const string HiddenSettingFileName = "PSCReadOnlySettings.xml";

        /// <summary>
        /// Settings file in the settings folder.
        /// </summary>
        public const string SETTINGSXMLFILENAME = "Settings.xml";

        /// <summary>
        /// Profile list file in the settings folder.
        /// </summary>
        public const string PROFILELISTFILENAME = "ProfileList.xml";

        /// <summary>
        /// Configuration file of the main program, which holds the storage server's address.
        /// </summary>
        public const string CONFIGFILENAME = "TELDANEX.AlnoRix.Capture.exe.config";

        /// <summary>
        /// Scanner profile file in a profile folder.
        /// </summary>
        public const string SCANNER_PROFILE_NAME = "ScannerProfile.xml";

        /// <summary>
        /// Folder name used under the temporary folders.
        /// </summary>
        public const string DEFAULT_DIRECTORYNAME = "$$$ScandAllPRO$$$";

        /// <summary>
        /// How often an XML file is read before giving up; also the bit shift of a sublanguage id.
        /// </summary>
        public const int MAX_TRYTOREAD_XMLFILE_TIMES = 10;

        /// <summary>
        /// Free disk space, in bytes, below which a folder is full.
        /// </summary>
        public const long MIN_LIMIT_DISK_SPACE = 1024000;

        public const string CONFIGFILENODE = "configuration/system.serviceModel/client";
        public const string CONFIGFILE_WSHTTP_IPROFILE = "WSHttpBinding_IProfile";
        public const string CONFIGFILE_ADDRESS = "address";
        public const string CONFIGFILE_NAME = "name";
        public const string CONFIGFILE_HTTP = "http://";
        public const string CONFIGFILE_PROFILESERVICE = "/ProfileService.svc";

        /// <summary>
        /// Part of a SharePoint address that marks a CMIS server (the CMIS REST address 002's destination page takes).
        /// </summary>
        public const string REQUEST_REPOSITORIES = "_vti_bin/cmis/rest?getRepositories";

        #endregion

        #region log and event log

        public const string LOG_HEADER_CAPTURE = "Capture";
        public const string LOG_HEADER_ADMINTOOL = "AdminTool";
        public const string LOG_HEADER_SCANPROC = "ScanProc";
        public const string LOG_HEADER_RELEASEPROC = "ReleaseProc";
        public const string LOG_HEADER_SUSPENDPROC = "SuspendProc";
        public const string LOG_HEADER_DETECTPROC = "DetectProc";
        public const string LOG_HEADER_RECOVERTTOOL = "RecoveryTool";

        public const string EVENT_LOG_SOURCE = "AlnoRix Capture";
        public const string EVENT_LOG_NAME = "Application";

        #endregion

        #region error codes

        public const int errorCode10039 = 10039;
        public const int errorCode10040 = 10040;
        public const int errorCode10044 = 10044;

        #endregion

        #region limits

        /// <summary>
        /// Largest number of pages a batch may reach; gives the width of a page counter.
        /// </summary>
        public const int MAX_PAGE_COUNT = 9999;

        /// <summary>
        /// Largest driver profile index written as a number; above it the index wraps to "A" + two digits.
        /// </summary>
        public const int MAX_DRIVER_PROFILE_COUNT = 99;

        /// <summary>
        /// First major version of the barcode engine that reads Aztec codes.
        /// </summary>
        public const int AZTECCODE_SUPPORTED_VERSION = 11;

        /// <summary>
        /// Length given to a date in the system format.
        /// </summary>
        public const int DATETIME_SYSFORMAT_BYTE = 10;

        /// <summary>
        /// Culture of a currency column when none is set (English, United States).
        /// </summary>
        public const int CURRENCY_DEFAULT_LCID = 1033;

        public const int SUBLANG_CHINESE_SIMPLIFIED = 0x02;

        /// <summary>
        /// File formats that cannot hold an 8-bit gray image.
        /// </summary>
        public static readonly FILE_FORMAT[] FILE_FORMAT_UNSUPPORT_FOR_8BIT = new FILE_FORMAT[] { };

        /// <summary>
        /// File formats that cannot hold a 1-bit image.
        /// </summary>
        public static readonly FILE_FORMAT[] FILE_FORMAT_UNSUPPORT_FOR_1BIT = new FILE_FORMAT[] { FILE_FORMAT.JPEG2000, FILE_FORMAT.JPEG };

        #endregion

        #region date and time formats

        public const string YYYY_MM_DD = "yyyyMMdd";
        public const string MM_DD_YYYY = "MMddyyyy";
        public const string DD_MM_YYYY = "ddMMyyyy";
        public const string DD = "dd";
        public const string MM = "MM";
        public const string YY = "yy";
        public const string YYYY = "yyyy";
        public const string YYDDD = "YYDDD (Julian Date)";
        public const string HHMMSS = "HHmmss";
        public const string HH1MM1SS = "HH-mm-ss";
        public const string HH2MM2SS = "HH_mm_ss";
        public const string ScanTIME = "HHmmss";
        public const string DATE_STRING_YYYY_MM_DD = "yyyy{0}MM{0}dd";
        public const string DATE_STRING_MM_DD_YYYY = "MM{0}dd{0}yyyy";
        public const string DATE_STRING_DD_MM_YYYY = "dd{0}MM{0}yyyy";
        public const string DATE_STRING_HH_MM_SS = "HH{0}mm{0}ss";
        public const string DATE_STRING_DD = "dd";
        public const string DATE_STRING_YYYY = "yyyy";

        #endregion

        #region rule tokens

        /// <summary>
        /// Between the label and the attribute of a rule item, as in "Creation Date - yyyyMMdd".
        /// </summary>
        public const string RULE_ITEM_FLAG_PARA = " - ";

        public const string PROFILE_NAME = "Profile Name";
        public const string BATCH_NAME = "Batch Name";
        public const string USER_NAME = "User Name";
        public const string STATION_NAME = "Station Name";
        public const string BATCH_COUNTER = "Batch Counter";
        public const string PAGE_COUNTER = "Page Counter";
        public const string DOCUMENT_COUNTER = "Document Counter";
        public const string OUTPUT_SIDE = "Output Side";
        public const string MULTI_OUTPUT_NUMBER = "Multi-image Output Number";
        public const string OPTIONAL_CHARACTER_STRING = "EDITSTR";
        public const string SEPARATOR = "Document Separator Value";
        public const string BATCH_SEPARATOR_VALUE = "Batch Separator Value";
        public const string BATCH_CREATE = "Creation Date";
        public const string CREATE_DATE_SYSTEM_FORMAT = "System format";
        public const string BATCH_CREATE_TIME_STRING = "Creation Time - {0}";
        public const string RELEASE_DATE = "Release Date";
        public const string RELEASE_TIME = "Release Time (HHmmss-24hours)";
        public const string ENVIRONMENT_USER = "User variables";
        public const string ENVIRONMENT_SYSTEM = "System variables";
        public const string META_DATA = "Field";
        public const string SKIP_STEP = "Step";

        /// <summary>
        /// Separators of the date and time items; a Julian date stores the index of its separator.
        /// </summary>
        public static readonly string[] RULE_ITEM_DATE_SPLIT = new string[] { "", "-", "_" };

        /// <summary>
        /// Date items as the rules show them ({0} is the separator).
        /// </summary>
        public static readonly string[] RULE_ITEM_DATE_PATTERN = new string[] { "yyyy{0}MM{0}dd", "MM{0}dd{0}yyyy", "dd{0}MM{0}yyyy", "YY{0}DDD (Julian Date)" };

        /// <summary>
        /// Format strings of RULE_ITEM_DATE_PATTERN, at the same index.
        /// </summary>
        public static readonly string[] RULE_ITEM_DATE_PATTERN_VALUE = new string[] { "yyyy{0}MM{0}dd", "MM{0}dd{0}yyyy", "dd{0}MM{0}yyyy", "yy{0}ddd" };

        /// <summary>
        /// Time items as the rules show them ({0} is the separator).
        /// </summary>
        public static readonly string[] RULE_ITEM_TIME_PATTERN = new string[] { "HH{0}mm{0}ss" };

        /// <summary>
        /// The items a file name rule offers, in the order the settings show them.
        /// </summary>
        public static readonly string[] FILENAME_RULES_LIST = new string[]
        {
            DOCUMENT_COUNTER,
            PROFILE_NAME,
            BATCH_NAME,
            USER_NAME,
            STATION_NAME,
            "Creation Date - System format",
            "Creation Date - yyyyMMdd",
            "Creation Date - MMddyyyy",
            "Creation Date - ddMMyyyy",
            "Creation Date - DD",
            "Creation Date - MM",
            "Creation Date - YY",
            "Creation Date - YYYY",
            "Creation Date - YYDDD (Julian Date)",
            "Creation Time - HHmmss",
            OUTPUT_SIDE,
            PAGE_COUNTER,
            MULTI_OUTPUT_NUMBER,
            OPTIONAL_CHARACTER_STRING,
            SEPARATOR,
            BATCH_SEPARATOR_VALUE
        };

        #endregion

        #region shortcut keys

        public const string INPUT_NOTHING = "None";
        public const string E_SHORTCUT_NONE = "None";
        public const string SHORTCUT_CTRL = "Ctrl + ";
        public const string SHORTCUT_SHIFT = "Shift + ";
        public const string SHORTCUT_ALT = "Alt + ";
        public const string SHORTCUT_ENTER = "Enter";
        public const string SHORTCUT_PAGEUP = "PageUp";
        public const string SHORTCUT_PAGEDOWN = "PageDown";
        public const string SHORTCUT_LARGER = "OemPlus";
        public const string SHORTCUT_SMALLER = "OemMinus";

        #endregion

        #region nested types

        /// <summary>
        /// How a profile is being configured.
        /// </summary>
        [DataContract]
        public enum CONFIG_MODE : int
        {
            [EnumMember] ADD = 0,
            [EnumMember] EDIT,
            [EnumMember] CLONE
        }

        /// <summary>
        /// Result of checking an index field value against its column type.
        /// </summary>
        public enum FIELD_PROPERTY_ERROR
        {
            NONE = 0,
            TYPE,
            NUMBER
        }

        /// <summary>
        /// Keys of the scan process (TELDANEX.AlnoRix.Capture.Proc.exe); the key's name is its first argument.
        /// </summary>
        public enum PROC_KEY
        {
            SCAN = 0,
            RELEASE,
            SUSPEND,
            RELEASECTRL,
            SUSPENDCTRL
        }

        /// <summary>
        /// The keys the scan process accepts on its command line.
        /// </summary>
        public static readonly string[] PROC_KEY_LIST = new string[] { PROC_KEY.SCAN.ToString(), PROC_KEY.SUSPEND.ToString(), PROC_KEY.RELEASE.ToString() };

        #endregion

        #region native methods

        [DllImport("kernel32.dll")]
        private static extern int GetUserDefaultLangID();

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, bool fCreate);

        [DllImport("user32.dll")]
        private static extern uint MapVirtualKeyW(uint uCode, uint uMapType);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetKeyNameTextW(uint lParam, StringBuilder lpString, int nSize);

        #endregion
    }
}
