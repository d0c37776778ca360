namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Checks return CHECK_SUCCESS (10000) on success; ERROR is 0. Most codes here are 10001-10064,
    /// and 10028 is unused. The codes after ERROR_RELEASEAPI_ERROR reuse numbers from
    /// SCANDALLPRO_ERROR_CODE, for example 1115, 2024, 2025, 2028, 2047 and 2073. A value from
    /// either class can therefore reach the same handler. 1188 is defined twice here, as
    /// ERROR_SAVE_DOCTYPEFILE_FILEACCESS and ECODE_INI_WRITE_ERROR. A switch over both would not
    /// compile because of the duplicate case value.
    /// </summary>
    public class ERROR_CODE
    {
        /// <summary>
        /// G[
        /// </summary>
        public const int ERROR = 0;

        /// <summary>
        /// `FbNฎน
        /// </summary>
        public const int CHECK_SUCCESS = 10000;

        /// <summary>
        /// [hผอ
        /// </summary>
        public const int ERROR_EMPTY_DOCTYPE_NAME = 10001;

        /// <summary>
        /// XLi[[
        /// </summary>
        public const int ERROR_EMPTY_SCANNER_NAME = 10002;

        /// <summary>
        /// ๛าXผrCแฌ
        /// </summary>
        public const int ERROR_SHAREPOINT_SETTINGS = 10003;

        /// <summary>
        /// otH_[
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_FOLDER = 10004;

        /// <summary>
        /// L[[hผอ
        /// </summary>
        public const int ERROR_EMPTY_KEYWORD_NAME = 10005;

        /// <summary>
        /// LํIฝXผ
        /// </summary>
        public const int ERROR_SAME_KEYWORDNAME_EXIST = 10006;

        /// <summary>
        /// OCRวฬออAhX
        /// </summary>
        public const int ERROR_OCR_DETECTRANGE = 10007;

        /// <summary>
        /// ๘ฐwาร้้Lผ
        /// </summary>
        public const int ERROR_NOT_EXIST_KEYWORDNAME = 10008;

        /// <summary>
        /// XLf[^lท้น
        /// </summary>
        public const int ERROR_FAILED_SCAN = 10009;

        /// <summary>
        /// [htCXs
        /// </summary>
        public const int ERROR_FAILED_SAVE_DOCTYPEFILE = 10010;

        /// <summary>
        /// y[WXs
        /// </summary>
        public const int ERROR_FAILED_SAVEPAGES = 10011;

        /// <summary>
        /// [htCฬJ
        /// </summary>
        public const int ERROR_FAILED_LOAD_DOCTYPEFILE = 10012;

        /// <summary>
        /// [htCsก
        /// </summary>
        public const int ERROR_DOCTYPEFILE_NOT_EXIST = 10013;

        /// <summary>
        /// [hmFไใ
        /// </summary>
        public const int ASK_DELETE_DOCTYPE = 10014;

        /// <summary>
        /// TvปAy[WเผฯอOAฎนแฌ
        /// </summary>
        public const int ERROR_SAMPLE_PAGE_COUNT = 10015;

        /// <summary>
        /// o[R[hAOCR๐ๅศืืugฎนแฌถศขื
        /// </summary>
        public const int ERROR_BARCODE_OCR_RESOLUTION = 10016;

        /// <summary>
        /// Lเนบฆ
        /// </summary>
        public const int ERROR_NO_KEYWORD_EXIST = 10017;

        /// <summary>
        /// [hผว GITOAีพ
        /// </summary>
        public const int ERROR_EMPTY_DOCTYPE_NGWINDOWSDEVICE = 10018;

        /// <summary>
        /// [hผซณesIื๑พ
        /// </summary>
        public const int ERROR_EMPTY_DOCTYPE_NGCHARACTER = 10019;

        /// <summary>
        /// t@Cผอ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_FILENAME = 10020;

        /// <summary>
        /// t@Cผว GITOAีพ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_FILENAME_NGWINDOWSDEVICE = 10021;

        /// <summary>
        /// t@Cผซณesข้๑พ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_FILENAME_NGCHARACTER = 10022;

        /// <summary>
        /// zsผอ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_OUTPUTFOLDER_SHARPTWO = 10023;

        /// <summary>
        /// zsผซณesข้๑พ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_OUTPUTFOLDER_SHARPTHREE = 10024;

        /// <summary>
        /// vP[Vผอ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_APPNAME = 10025;

        /// <summary>
        /// zXghผอ
        /// </summary>
        public const int ERROR_EMPTY_RELEASE_FTPHOSTNAME = 10026;

        /// <summary>
        /// [hผ31Ljด
        /// </summary>
        public const int ERROR_DOCTYPE_NAME_SIZE = 10027;

        /// <summary>
        /// [htCฺฬKvศงชsฆหทB
        /// </summary>
        public const int ERROR_DOCTYPE_NODISK = 10029;

        /// <summary>
        /// ๛งณ๎ f@CฬpXๆชพ
        /// </summary>
        public const int ERROR_NO_SHARE_FOLDER_PATH = 10030;

        /// <summary>
        /// Ll2๘ฐ[hmFIน
        /// </summary>
        public const int ERROR_2DBARCODE_UNREG = 10031;

        /// <summary>
        /// ๗ๆXL[ๆพ
        /// </summary>
        public const int ERROR_GET_SCANNER_LIST = 10032;

        /// <summary>
        /// ฤฌTvOจแ`ลง
        /// </summary>
        public const int ERROR_UNANTICIPATED = 10033;

        /// <summary>
        /// oอKvศูฆEงหทB
        /// </summary>
        public const int ERROR_RELEASE_DISK_FULL = 10034;

        /// <summary>
        /// t@Cผwธอต
        /// </summary>
        public const int ERROR_RELEASE_FIXFILENAME_CANCEL = 10035;

        /// <summary>
        /// ๕๔ ฅื`ๆชฬชัณฮ ฅmF
        /// </summary>
        public const int ERROR_RELEASE_OVERWRITE_CANCEL = 10036;

        /// <summary>
        /// pXgptH_F26kณฮ]ด
        /// </summary>
        public const int ERROR_RELEASE_SPS_ERROR = 10037;

        /// <summary>
        /// XVผ๎f[^AtlJแฌB
        /// </summary>
        public const int ERROR_UPDATE_RELEASE_SETTING_INFO = 10038;

        /// <summary>
        /// W๐ๅฬธ๎f[^AtlJแฌB
        /// </summary>
        public const int ERROR_WRITE_JOB_INFO = 10039;

        /// <summary>
        ///  W=๕๕ฺ_uฬ_อต
        /// </summary>
        public const int ERROR_SETTING_JOB_DEFAULT = 10040;

        /// <summary>
        /// ฦฆ _
        /// </summary>
        public const int ERROR_SETTING_JOB_SLT = 10041;

        /// <summary>
        /// Ub`มJst[A ฮ=BtFฮ	>"M
        /// </summary>
        public const int ERROR_SUSPEND_DISK_FULL = 10042;

        /// <summary>
        /// ๛y[WgMซpXๆชพa
        /// </summary>
        public const int ERROR_MSG_NO_SHARE_FOLDER_PATH = 10043;

        /// <summary>
        /// Ull@Cปา@\_ B
        /// </summary>
        public const int ERROR_MSG_FAILED_TO_RESTORE_JOBINFO_FILE = 10044;

        /// <summary>
        /// vt@C[hณeพ
        /// </summary>
        public const int ERROR_MSG_FAILED_TO_LOAD_PROFILE = 10045;

        /// <summary>
        /// vt@C[hbN
        /// </summary>
        public const int ERROR_MSG_FAILED_TO_RESTORE_PROFILE = 10046;

        /// <summary>
        /// fๅตณงหทB
        /// </summary>
        public const int ERROR_MSG_FAILED_TO_RESTORE_BACKDATA = 10047;

        /// <summary>
        /// DeNgEใไ
        /// </summary>
        public const int ERROR_MSG_RELEASE_FOLDER_DISK_FULL = 10048;

        /// <summary>
        /// _ชผอpv
        /// </summary>
        public const int ERROR_MSG_FOLDER_NO_ACCESS = 10049;

        /// <summary>
        /// t๑พt@CIน๎ต
        /// </summary>
        public const int ERROR_BACKUP_TEMPFILE_SORT = 10050;

        /// <summary>
        /// gJรฦ_
        /// </summary>
        public const int ERROR_CANCEL_SPOVERWRITE = 10051;

        /// <summary>
        /// ผอฬๆc@C๎ ฺา
        /// </summary>
        public const int ERROR_OTHER_CHECKOUT = 10052;

        /// <summary>
        /// bNALพๆคถอค
        /// </summary>
        public const int ERROR_CAN_NOT_CHECKIN = 10053;

        /// <summary>
        /// Ll1ืลืF2๘ฐmF
        /// </summary>
        public const int ERROR_2DBARCODE_OLD = 10054;

        /// <summary>
        /// wXWOj:ฯw~
        /// </summary>
        public const int ERROR_SPECIFIC_JOBID_EMPTY = 10055;

        /// <summary>
        /// wXWOj=E_=
        /// </summary>
        public const int ERROR_SPECIFIC_STATUS_INVALID = 10056;

        /// <summary>
        /// wIXRWF֑wt@[XB=H"M
        /// </summary>
        public const int ERROR_ARG_CONFLICT = 10057;

        /// <summary>
        /// wIXRWF ฯw~="๋_/XRuฺ"_w~=มJst
        /// </summary>
        public const int ERROR_ARG_INVALID = 10058;

        /// <summary>
        /// wXWNOj ๛=E_="_=าแ
        /// </summary>
        public const int ERROR_ARG_DST_STATUS_INVALID = 10059;

        /// <summary>
        /// XvCLXtH_ aฉ"M
        /// </summary>
        public const int ERROR_NETWORKFOLDER_ACCESS = 10060;

        /// <summary>
        /// T[oXV^C~O[งซBt@Cชj
        /// </summary>
        public const int ERROR_UPDATESERVER_COUNTER = 10061;

        /// <summary>
        /// ๛SPSXbvกprCoaff
        /// </summary>
        public const int ERROR_UPLOAD_DOC_BY_SPS = 10062;

        /// <summary>
        /// ๛UploadMetadataaff
        /// </summary>
        public const int ERROR_UPLOAD_METADATA_BY_SPS = 10063;

        /// <summary>
        /// This is the last code in the 10000 range. Every constant below borrows a value from
        /// SCANDALLPRO_ERROR_CODE, so changing one side without the other splits their meaning.
        /// </summary>
        public const int ERROR_RELEASEAPI_ERROR = 10064;

        /// <summary>
        /// ๛แ ึ=ไ
        /// </summary>
        public const int ERROR_SELECTED_SCANNER = 1115;

        /// <summary>
        /// XLi[hlKa
        /// </summary>
        public const int ERROR_SCANNER_NAME = 2024;

        /// <summary>
        /// ปษาXช๑พXLig~รฟ=@pXMฯรพ
        /// </summary>
        public const int ERROR_UNSUPPORT_PAPERSUPPLY = 2025;

        /// <summary>
        /// ปษาWช๑พ๕๔W๐ๅฮๆมJðย
        /// </summary>
        public const int ERROR_UNSUPPORT_JOBSEPARATIONTYPE = 2063;

        /// <summary>
        /// ปษาRvbVฬํข๑พwIๆไ
        /// </summary>
        public const int ERROR_UNSUPPORTE_COMPRESSION_TYPE = 2028;

        /// <summary>
        /// ปษาsNZ^ฬํข๑พsNZฬๆhTvf[h
        /// </summary>
        public const int ERROR_UNSUPPORTE_PIXEL_TYPE = 2022;

        /// <summary>
        /// ฝEยFfk"M
        /// </summary>
        public const int ERROR_SAVE_DOCTYPEFILE_FILEACCESS = 1188;

        /// <summary>
        /// Lศilu
        /// </summary>
        public const int ERROR_NO_CHECK_USE_DRIVER_STTIMG = 1175;

        /// <summary>
        /// 2STGR[hG[
        /// </summary>
        public const int ERROR_BARCODETYPE_TWO_DIMENSION_NO_PREMIUN = 2073;

        /// <summary>
        /// Ehb@[W[
        /// </summary>
        public const int ERROR_VIRTUAL_DUPLEX_SEPA = 1173;

        /// <summary>
        /// AIQC
        /// </summary>
        public const int ERROR_AIQC_DRIVER_SET = 1176;

        /// <summary>
        /// č”hx`FbN
        /// </summary>
        public const int ERROR_MULTIFEED_DRIVER_SET = 1177;

        /// <summary>
        /// ปษาแฤฎgpฦยฦชถลงไB
        /// </summary>
        public const int ERROR_APPLICATIONPATH_INVALID = 2047;

        /// <summary>
        /// ๛oผgOพ
        /// </summary>
        public const int ERROR_RELEASE_FAILED = 1121;

        /// <summary>
        /// _æพæl
        /// </summary>
        public const int ECODE_FOLDERNAME_INVALID = 2032;

        /// <summary>
        /// gsฉ_๚Cฬน๎G[Md
        /// </summary>
        public const int ECODE_INI_WRITE_ERROR = 1188;
    }
}
