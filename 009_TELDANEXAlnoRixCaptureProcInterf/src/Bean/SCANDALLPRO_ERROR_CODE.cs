/*
 * Gathers integer status codes as public constants on a single class, with no methods or state.
 * Each value is a compile-time constant, so code that compares against it has the number built in.
 * The values fall into a 1000s block (1001 to 1198), a 2000s block (2001 to 2093) and two 3000s
 * values (3001, 3002). Many codes come in families named for one operation or setting, such as
 * scan groups ending in CANCEL, ERROR, FAILD and INTERRUPT, or setting pairs ending in UNDEFINED
 * and INVALID. Several values equal constants in ERROR_CODE, so a raw number matches a constant in
 * both tables.
 */
using System;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Has only const members, and const values are inlined where they are read, so changing a
    /// number here means rebuilding every assembly that uses it; otherwise those assemblies keep
    /// comparing against the old value.
    /// </summary>
    public class SCANDALLPRO_ERROR_CODE
    {
        /// <summary>
        /// Part of a file-operation group that takes consecutive values: ADD_FILE_ERR 1146,
        /// INSERT_FILE_ERR 1147, REPLACE_FILE_ERR 1148 and DOCUMENT_ADD_FILE_ERR 1149.
        /// </summary>
        public const int ECODE_ADD_FILE_ERR = 1146;

        /// <summary>
        /// The add-scan group is 1117 ERROR, 1122 FAILD, 1123 CANCEL and 1124 INTERRUPT, which is
        /// not in suffix order, so match on the named constants rather than on a numeric range.
        /// </summary>
        public const int ECODE_ADDSCAN_CANCEL = 1123;

        public const int ECODE_ADDSCAN_ERROR = 1117;

        public const int ECODE_ADDSCAN_FAILD = 1122;

        public const int ECODE_ADDSCAN_INTERRUPT = 1124;

        /// <summary>
        /// Same number as ERROR_CODE.ERROR_AIQC_DRIVER_SET, so a raw 1176 compares equal to either
        /// constant.
        /// </summary>
        public const int ECODE_AIQC_DRIVER_SET = 1176;

        /// <summary>
        /// Pairs with MULTIFEED_INVALID 2083, just as the driver-set codes pair at 1176 and 1177.
        /// </summary>
        public const int ECODE_AIQC_INVALID = 2082;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_APPLICATIONPATH_INVALID (2047).
        /// </summary>
        public const int ECODE_APPLICATIONPATH_INVALID = 2047;

        public const int ECODE_AUTOMATICDETECTION_INVALID = 2055;

        public const int ECODE_BACKUP_ERROR = 1144;

        public const int ECODE_BARCODEDETECTRANGE_INVALID = 2051;

        public const int ECODE_BARCODETYPE_INVALID = 2068;

        public const int ECODE_BARCODETYPE_ONE_TWO_DIMENSION_BOTH = 2072;

        public const int ECODE_BARCODETYPE_PDF417_QRCODE = 2078;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_BARCODETYPE_TWO_DIMENSION_NO_PREMIUN, and its name
        /// matches that constant exactly apart from the prefix.
        /// </summary>
        public const int ECODE_BARCODETYPE_TWO_DIMENSION_NO_PREMIUN = 2073;

        public const int ECODE_BATCHFOLDERNAME_EXISTS = 2058;

        public const int ECODE_BATCHFOLDERNAME_INVALID = 2057;

        public const int ECODE_BATCHPROFILE_NULL = 2003;

        /// <summary>
        /// The batch-scan group is 1106 FAILD, 1107 CANCEL, 1108 ERROR and 1109 INTERRUPT.
        /// </summary>
        public const int ECODE_BATCHSCAN_CANCEL = 1107;

        public const int ECODE_BATCHSCAN_ERROR = 1108;

        public const int ECODE_BATCHSCAN_FAILD = 1106;

        public const int ECODE_BATCHSCAN_INTERRUPT = 1109;

        public const int ECODE_CANCELSCAN_FAILD = 1113;

        public const int ECODE_CLEAR_SCANSETTINGS_FAILD = 1138;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_UNSUPPORTE_COMPRESSION_TYPE; its UNDEFINED counterpart
        /// here is 2011.
        /// </summary>
        public const int ECODE_COMPRESSION_TYPE_INVALID = 2028;

        public const int ECODE_COMPRESSIONTYPE_UNDEFINED = 2011;

        public const int ECODE_COPY_IMAGE_ERR = 1141;

        public const int ECODE_CREATE_SCAN_WINDOW_ERROR = 1187;

        public const int ECODE_CREATE_TEMP_SAVE_FILE_ERR = 2081;

        public const int ECODE_CSV_WORD_INVALID = 2070;

        public const int ECODE_CUT_IMAGE_ERR = 1143;

        public const int ECODE_DECREASECLOLOR_UNDEFINED = 2010;

        public const int ECODE_DECREASECOLOR_INVALID = 2027;

        public const int ECODE_DOCUMENT_ADD_FILE_ERR = 1149;

        /// <summary>
        /// The document add-scan group is 1163 ERROR, 1164 FAILD, 1165 CANCEL and 1166 INTERRUPT.
        /// </summary>
        public const int ECODE_DOCUMENTADDSCAN_CANCEL = 1165;

        public const int ECODE_DOCUMENTADDSCAN_ERROR = 1163;

        public const int ECODE_DOCUMENTADDSCAN_FAILD = 1164;

        public const int ECODE_DOCUMENTADDSCAN_INTERRUPT = 1166;

        public const int ECODE_DONEEDIT_ERROR = 1191;

        public const int ECODE_EDIT_FILE_NAME_CANCEL = 1193;

        public const int ECODE_FILEFORMAT_INVALID = 2026;

        public const int ECODE_FILEFORMAT_UNDEFINED = 2009;

        public const int ECODE_FILENAME_INVALID = 2030;

        public const int ECODE_FILEPATH_MAXOVER = 2053;

        public const int ECODE_FILTER_INVALID = 2059;

        public const int ECODE_FILTER_UNDEFINED = 2031;

        /// <summary>
        /// ERROR_CODE declares a constant with this same name and value, so both qualified names
        /// resolve to 2032.
        /// </summary>
        public const int ECODE_FOLDERNAME_INVALID = 2032;

        /// <summary>
        /// The FTP codes are spread out: timeouts 2019 and 2020, host name 2036, folder 2037, user
        /// name 2038, password 2039, proxy 2040 and connection method 2066.
        /// </summary>
        public const int ECODE_FTPCONNECTIONTIMEOUT_INVALID = 2019;

        public const int ECODE_FTPFOLDER_INVALID = 2037;

        public const int ECODE_FTPHOSTNAME_INVALID = 2036;

        public const int ECODE_FTPHOWTOCONNECT_UNDEFINED = 2066;

        public const int ECODE_FTPPASSWORD_INVALID = 2039;

        public const int ECODE_FTPPROXY_INVALID = 2040;

        public const int ECODE_FTPSENDTIMEOUT_INVALID = 2020;

        public const int ECODE_FTPUSERNAME_INVALID = 2038;

        public const int ECODE_GET_ASSISTEDSCAN_STATUS_ERROR = 1184;

        public const int ECODE_GET_BARCODE_STRING_ERROR = 1135;

        public const int ECODE_GET_DRIVER_DUPLEX_FAILD = 1139;

        public const int ECODE_GET_PAGE_INFO_ERROR = 2069;

        public const int ECODE_GET_PUSHED_BUTTON_NUMBER_ERROR = 1170;

        public const int ECODE_GET_SCANSETTINGS_INFO_ERROR = 1182;

        public const int ECODE_GET_SELECTEDSETTINGFILE_FAILD = 1151;

        public const int ECODE_GET_SEP_GRP_STR_ERR = 1171;

        public const int ECODE_GET_SETTINGFILELIST_FAILD = 1150;

        public const int ECODE_GET_STREAM_COUNTER_FAILD = 1140;

        public const int ECODE_GET_ZONEOCR_STRING_ERROR = 1136;

        public const int ECODE_GETLIST_FAILD = 1101;

        /// <summary>
        /// 3001 and 3002 (GETREGVALUE_FAILD) are the only 3000s values in this class.
        /// </summary>
        public const int ECODE_GETREGKEY_FAILD = 3001;

        public const int ECODE_GETREGVALUE_FAILD = 3002;

        public const int ECODE_GETSCANNERLIST_FAILD = 1112;

        public const int ECODE_INDEX_ITEM_INVALID = 2071;

        public const int ECODE_INDEXINGINFOFILENAME_INVALID = 2049;

        public const int ECODE_INDEXINGINFOFILETYPE_INVALID = 2050;

        /// <summary>
        /// ERROR_CODE has two constants equal to 1188 (ECODE_INI_WRITE_ERROR and
        /// ERROR_SAVE_DOCTYPEFILE_FILEACCESS), so a raw 1188 cannot show which was meant, and the
        /// two cannot be separate case labels in one switch.
        /// </summary>
        public const int ECODE_INI_WRITE_ERROR = 1188;

        public const int ECODE_INIT_FAILD = 1004;

        public const int ECODE_INSERT_FILE_ERR = 1147;

        /// <summary>
        /// The insert-scan group is 1118 ERROR, 1125 FAILD, 1126 CANCEL and 1127 INTERRUPT.
        /// </summary>
        public const int ECODE_INSERTSCAN_CANCEL = 1126;

        public const int ECODE_INSERTSCAN_ERROR = 1118;

        public const int ECODE_INSERTSCAN_FAILD = 1125;

        public const int ECODE_INSERTSCAN_INTERRUPT = 1127;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_UNSUPPORT_JOBSEPARATIONTYPE; its UNDEFINED counterpart is
        /// 2016.
        /// </summary>
        public const int ECODE_JOBSEPARATIONTYPE_INVALID = 2063;

        public const int ECODE_JOBSEPARATIONTYPE_UNDEFINED = 2016;

        public const int ECODE_JPEGQUALITY_UNDEFINED = 2012;

        public const int ECODE_LANGID_UNSUPPORT = 2065;

        public const int ECODE_LINKAPPLICATION_UNDEFINED = 2017;

        public const int ECODE_LOAD_FAILD = 1102;

        public const int ECODE_MAILSIZE_INVALID = 2035;

        public const int ECODE_MARK_IMAGE_ERR = 1131;

        public const int ECODE_MOVEIMAGE_ERROR = 1186;

        /// <summary>
        /// Sits with PDF_CHECK_ERR 1179 and MULTI_TIF_CHECK_ERROR 1181 as three consecutive
        /// file-check codes.
        /// </summary>
        public const int ECODE_MULTI_PDF_CHECK_ERROR = 1180;

        public const int ECODE_MULTI_TIF_CHECK_ERROR = 1181;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_MULTIFEED_DRIVER_SET (1177).
        /// </summary>
        public const int ECODE_MULTIFEED_DRIVER_SET = 1177;

        public const int ECODE_MULTIFEED_INVALID = 2083;

        /// <summary>
        /// Along with RUNNING 1001 and INIT_FAILD 1004, this is one of the lowest values in the
        /// class; 1003 is not assigned here.
        /// </summary>
        public const int ECODE_NOTINIT = 1002;

        public const int ECODE_ONE_PAGE_RESOLUTION_ERROR = 1192;

        /// <summary>
        /// Equals ERROR_CODE.ERROR_SELECTED_SCANNER although the names differ, so a 1115 matches
        /// both.
        /// </summary>
        public const int ECODE_OPENSCANNER_FAILD = 1115;

        public const int ECODE_OUTPUTSIMULTANEOUSLY_INVALID = 2056;

        public const int ECODE_PAGEDELETE_ERROR = 1120;

        /// <summary>
        /// Equals ERROR_CODE.ERROR_RELEASE_FAILED (1121) despite the different name.
        /// </summary>
        public const int ECODE_PAGESAVE_ERROR = 1121;

        /// <summary>
        /// In every UNDEFINED/INVALID pair here, the UNDEFINED value is the lower one: paper size
        /// 2006/2023, paper supply 2007/2025, pixel type 2005/2022, filter 2031/2059.
        /// </summary>
        public const int ECODE_PAPERSIZE_INVALID = 2023;

        public const int ECODE_PAPERSIZE_UNDEFINED = 2006;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_UNSUPPORT_PAPERSUPPLY (2025).
        /// </summary>
        public const int ECODE_PAPERSUPPLY_INVALID = 2025;

        public const int ECODE_PAPERSUPPLY_UNDEFINED = 2007;

        public const int ECODE_PASTE_IMAGE_ERR = 1142;

        public const int ECODE_PDF_CHECK_ERR = 1179;

        public const int ECODE_PDFPASSWORD_INVALID = 2048;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_UNSUPPORTE_PIXEL_TYPE (2022).
        /// </summary>
        public const int ECODE_PIXEL_TYPE_INVALID = 2022;

        public const int ECODE_PIXELTYPE_UNDEFINED = 2005;

        public const int ECODE_PRINTPAGEFORMATTYPE_INVALID = 2046;

        public const int ECODE_PROFILEFORMAT_NONSUPPORT = 1110;

        /// <summary>
        /// The profile-name codes are not adjacent: INVALID 2001, LENGTHOVER 2018 and NOTEXIST
        /// 2029.
        /// </summary>
        public const int ECODE_PROFILENAME_INVALID = 2001;

        public const int ECODE_PROFILENAME_LENGTHOVER = 2018;

        public const int ECODE_PROFILENAME_NOTEXIST = 2029;

        public const int ECODE_PROFILENUM_MAXOVER = 1114;

        public const int ECODE_PROFILETYPE_SIMPLE = 2021;

        public const int ECODE_PROFILETYPE_UNDEFINED = 2002;

        public const int ECODE_RECOGNIZE_UNIT_ERR = 2079;

        public const int ECODE_REDO_ERROR = 1189;

        public const int ECODE_RELEASE_PAGE_ERROR = 1169;

        public const int ECODE_REMOVE_FAILD = 1103;

        public const int ECODE_REPLACE_FILE_ERR = 1148;

        /// <summary>
        /// The replace-scan group is 1119 ERROR, 1128 FAILD, 1129 CANCEL and 1130 INTERRUPT.
        /// </summary>
        public const int ECODE_REPLACESCAN_CANCEL = 1129;

        public const int ECODE_REPLACESCAN_ERROR = 1119;

        public const int ECODE_REPLACESCAN_FAILD = 1128;

        public const int ECODE_REPLACESCAN_INTERRUPT = 1130;

        public const int ECODE_RESOLUTION_INVALID = 2008;

        public const int ECODE_RESTORE_ERROR = 1145;

        /// <summary>
        /// Kept separate from RESTORE_ERROR 1145, so a cancelled restore and a failed restore come
        /// back as different numbers.
        /// </summary>
        public const int ECODE_RESTORE_CANCEL = 1195;

        public const int ECODE_ROTATE_DEGREES_ERR = 2080;

        public const int ECODE_ROTATE_IMAGE_ERR = 1133;

        public const int ECODE_RUNNING = 1001;

        public const int ECODE_SAVE_FAILD = 1104;

        public const int ECODE_SCANMODE_INVALID = 2087;

        /// <summary>
        /// Same value as ERROR_CODE.ERROR_SCANNER_NAME (2024).
        /// </summary>
        public const int ECODE_SCANNERNAME_INVALID = 2024;

        /// <summary>
        /// The scan-setting parameter codes run consecutively: STRING 2084, LONG_DOUBLE 2085 and
        /// KEY 2086.
        /// </summary>
        public const int ECODE_SCANSETTING_PARAM_KEY_INVALID = 2086;

        public const int ECODE_SCANSETTING_PARAM_LONG_DOUBLE_INVALID = 2085;

        public const int ECODE_SCANSETTING_PARAM_STRING_INVALID = 2084;

        public const int ECODE_SEPERATE_AND_RECOGNIZE_BARCODE = 2077;

        public const int ECODE_SEQUENCE_INVALID = 1116;

        public const int ECODE_SET_IMPRNT_PAGE_START_ERR = 1172;

        public const int ECODE_SET_SCANSETTING_FAILD = 1137;

        public const int ECODE_SET_SCANSETTINGS_INFO_ERROR = 1183;

        public const int ECODE_SET_SELECTEDSETTINGFILE_FAILD = 1152;

        public const int ECODE_SETTING_FILENAME_ERR = 2088;

        public const int ECODE_SHOWPRINTSETTINGDIALOG_FAILD = 1111;

        public const int ECODE_SHOWSCANNERSETTINGDIALOG_FAILD = 1105;

        /// <summary>
        /// The SPS codes form a block: host name 2041, user name 2042, password 2043, site name
        /// 2044 and folder name 2045.
        /// </summary>
        public const int ECODE_SPSFOLDERNAME_INVALID = 2045;

        public const int ECODE_SPSHOSTNAME_INVALID = 2041;

        public const int ECODE_SPSPASSWORD_INVALID = 2043;

        public const int ECODE_SPSSITENAME_INVALID = 2044;

        public const int ECODE_SPSUSERNAME_INVALID = 2042;

        public const int ECODE_SUBCOMPRESSIONTYPE_INVALID = 2062;

        public const int ECODE_SUBCOMPRESSIONTYPE_UNDEFINED = 2015;

        public const int ECODE_SUBDECREASECLOLOR_UNDEFINED = 2014;

        public const int ECODE_SUBDECREASECOLOR_INVALID = 2061;

        public const int ECODE_SUBFILEFORMAT_INVALID = 2060;

        public const int ECODE_SUBFILEFORMAT_UNDEFINED = 2013;

        public const int ECODE_SUBFILENAME_INVALID = 2034;

        public const int ECODE_SUBFILEPATH_MAXOVER = 2054;

        public const int ECODE_SUBFOLDERNAME_INVALID = 2033;

        public const int ECODE_TEMPDIR_INVALID = 2004;

        /// <summary>
        /// Next to REDO_ERROR 1189 and DONEEDIT_ERROR 1191.
        /// </summary>
        public const int ECODE_UNDO_ERROR = 1190;

        public const int ECODE_UNMARK_IMAGE_ERR = 1132;

        /// <summary>
        /// The UPDATE string codes 1167 and 1168 have GET counterparts at 1135 and 1136.
        /// </summary>
        public const int ECODE_UPDATE_BARCODE_STRING_ERR = 1167;

        public const int ECODE_UPDATE_ZONEOCR_STRING_ERR = 1168;

        /// <summary>
        /// Equals ERROR_CODE.ERROR_NO_CHECK_USE_DRIVER_STTIMG (1175).
        /// </summary>
        public const int ECODE_VIRTUAL_DUPLEX_DRIVER_SET_ERR = 1175;

        public const int ECODE_VIRTUAL_DUPLEX_MULTI_AUTO_ERR = 1174;

        public const int ECODE_VIRTUAL_DUPLEX_ONE_PAGE = 1178;

        /// <summary>
        /// Equals ERROR_CODE.ERROR_VIRTUAL_DUPLEX_SEPA; the virtual duplex codes here are 1173,
        /// 1174, 1175 and 1178.
        /// </summary>
        public const int ECODE_VIRTUAL_DUPLEX_SEPA_ERR = 1173;

        public const int ECODE_WINDOWHANDLE_INVALID = 2064;

        /// <summary>
        /// Pairs with BARCODEDETECTRANGE_INVALID 2051, one below it.
        /// </summary>
        public const int ECODE_ZONEOCRRANGE_INVALID = 2052;

        //wEMREL-18105iBatch SeparationฃJob SeparationNmั~น
        public const int ECODE_BATCHSEPA_JOBSEPA_SAME = 2089;

        //BMๅ\\
        public const int ECODE_SET_FIELD = 2090;
        /// <summary>
        /// 2090 through 2093 form one consecutive block of field codes: set, get, update and filter
        /// set.
        /// </summary>
        public const int ECODE_GET_FIELD = 2091;
        public const int ECODE_UPDATE_FIELD = 2092;
        /// <summary>
        /// This is the highest value in the 2000s block; the file-check codes declared after it
        /// (1196 to 1198) go back into the 1000s, so declaration order is not numeric order.
        /// </summary>
        public const int ECODE_FILTER_SET_FIELD = 2093;

        //jpeg2000
        public const int ECODE_J2K_CHECK_ERROR = 1196;

        //bmp
        public const int ECODE_BMP_CHECK_ERROR = 1197;

        //InsertFile Type
        public const int ECODE_INSERT_FILE_TYPE_CHECK_ERROR = 1198;
    }
}
