/*
 * Turns failures from the scanning layer, from the runtime and from plain error codes into one
 * PSCException type. Each exception carries a numeric ErrCode, a DetailErrCode and a list of
 * message parameters. The public GetPSCEx overloads all funnel into one private factory. That
 * factory returns an existing PSCException unchanged, translates a TwainException through
 * SetErrcode, SetScanErrorcode and SetDetailScanError using the scan mode and profile settings,
 * maps any other exception by the low 16 bits of its HRESULT, or builds a fresh exception from the
 * given codes. When the factory gets a non-empty message it also writes an error log entry.
 * GetScanErrorByScanMode supplies the per-mode failed/error/cancel code triple that both the
 * default-code lookups and the scan-error mapping rely on.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.API.Util
{
    public partial class PSCException : Exception
    {
        /// <summary>
        /// ECODE_RUNNING is the general fallback code. GetScanErrorByScanMode uses it for every
        /// scan mode it does not list, and the MethodBase-and-Exception overload uses it as its
        /// default error code.
        /// </summary>
        public const int ECODE_RUNNING = 1001;
        /// <summary>
        /// The scanner settings dialog mode uses this one code for its failed, error and cancel
        /// cases. SetErrcode also sets it directly when the TWAIN layer reports
        /// FailedShowScannerSettingsDialog.
        /// </summary>
        public const int ECODE_SHOWSCANNERSETTINGDIALOG_FAILD = 1105;
        /// <summary>
        /// Batch, add, insert and document-add scans each own a FAILD/ERROR/CANCEL triple.
        /// GetScanErrorByScanMode picks the triple from the scan mode, so a new scan mode needs its
        /// own triple there as well.
        /// </summary>
        public const int ECODE_BATCHSCAN_FAILD = 1106;
        public const int ECODE_BATCHSCAN_CANCEL = 1107;
        public const int ECODE_BATCHSCAN_ERROR = 1108;
        public const int ECODE_GETSCANNERLIST_FAILD = 1112;
        public const int ECODE_CANCELSCAN_FAILD = 1113; 
        public const int ECODE_OPENSCANNER_FAILD = 1115;
        public const int ECODE_ADDSCAN_ERROR = 1117;
        public const int ECODE_INSERTSCAN_ERROR = 1118;
        public const int ECODE_PAGEDELETE_ERROR = 1120;
        public const int ECODE_PAGESAVE_ERROR = 1121;
        public const int ECODE_ADDSCAN_FAILD = 1122;
        public const int ECODE_ADDSCAN_CANCEL = 1123;
        public const int ECODE_INSERTSCAN_FAILD = 1125;
        public const int ECODE_INSERTSCAN_CANCEL = 1126;
        public const int ECODE_MARK_IMAGE_ERR = 1131;
        public const int ECODE_UNMARK_IMAGE_ERR = 1132;
        public const int ECODE_ROTATE_IMAGE_ERR = 1133;
        public const int ECODE_GET_STREAM_COUNTER_FAILD = 1140;
        public const int ECODE_COPY_IMAGE_ERR = 1141;
        public const int ECODE_PASTE_IMAGE_ERR = 1142;
        public const int ECODE_CUT_IMAGE_ERR = 1143;
        public const int ECODE_BACKUP_ERROR = 1144;
        public const int ECODE_RESTORE_ERROR = 1145;
        public const int ECODE_ADD_FILE_ERR = 1146;
        public const int ECODE_INSERT_FILE_ERR = 1147;
        public const int ECODE_DOCUMENT_ADD_FILE_ERR = 1149;
        public const int ECODE_GET_SETTINGFILELIST_FAILD = 1150;
        public const int ECODE_GET_SELECTEDSETTINGFILE_FAILD = 1151;
        public const int ECODE_SET_SELECTEDSETTINGFILE_FAILD = 1152;
        public const int ECODE_DOCUMENTADDSCAN_ERROR = 1163;
        public const int ECODE_DOCUMENTADDSCAN_FAILD = 1164;
        public const int ECODE_DOCUMENTADDSCAN_CANCEL = 1165;
        public const int ECODE_RELEASE_PAGE_ERROR = 1169;
        public const int ECODE_GET_SEP_ERROR = 1171;
        public const int ECODE_VIRTUAL_DUPLEX_DRIVER_SET_ERR = 1175;
        public const int ECODE_AIQC_DRIVER_SET = 1176;
        public const int ECODE_MULTIFEED_DRIVER_SET = 1177;
        public const int ECODE_VIRTUAL_DUPLEX_ONE_PAGE = 1178;
        public const int ECODE_PDF_CHECK_ERR = 1179;
        public const int ECODE_MULTI_PDF_CHECK_ERROR = 1180;
        public const int ECODE_MULTI_TIF_CHECK_ERROR = 1181;
        public const int ECODE_GET_SCANSETTINGS_INFO_ERROR = 1182;
        public const int ECODE_SET_SCANSETTINGS_INFO_ERROR = 1183;
        public const int ECODE_GET_ASSISTEDSCAN_STATUS_ERROR = 1184;
        public const int ECODE_MOVEIMAGE_ERROR = 1186;
        public const int ECODE_REDO_ERROR = 1189;
        public const int ECODE_UNDO_ERROR = 1190;
        public const int ECODE_DONEEDIT_ERROR = 1191;
        public const int ECODE_ONE_PAGE_RESOLUTION_ERROR = 1192;
        public const int ECODE_J2K_CHECK_ERROR = 1196;
        public const int ECODE_BMP_CHECK_ERROR = 1197;
        public const int ECODE_INSERT_FILE_TYPE_CHECK_ERROR = 1198;
        /// <summary>
        /// Of the 2xxx codes, the mapping methods in this class only ever choose
        /// ECODE_AIQC_INVALID. The rest end up in an exception only when a caller passes them in as
        /// the error code.
        /// </summary>
        public const int ECODE_PROFILENAME_INVALID = 2001;
        public const int ECODE_PROFILETYPE_UNDEFINED = 2002;
        public const int ECODE_BATCHPROFILE_NULL = 2003;
        public const int ECODE_TEMPDIR_INVALID = 2004;
        public const int ECODE_PIXELTYPE_UNDEFINED = 2005;
        public const int ECODE_PAPERSIZE_UNDEFINED = 2006;
        public const int ECODE_PAPERSUPPLY_UNDEFINED = 2007;
        public const int ECODE_RESOLUTION_INVALID = 2008;
        public const int ECODE_FILEFORMAT_UNDEFINED = 2009;
        public const int ECODE_DECREASECLOLOR_UNDEFINED = 2010;
        public const int ECODE_COMPRESSIONTYPE_UNDEFINED = 2011;
        public const int ECODE_JPEGQUALITY_UNDEFINED = 2012;
        public const int ECODE_SUBFILEFORMAT_UNDEFINED = 2013;
        public const int ECODE_SUBDECREASECLOLOR_UNDEFINED = 2014;
        public const int ECODE_SUBCOMPRESSIONTYPE_UNDEFINED = 2015;
        public const int ECODE_JOBSEPARATIONTYPE_UNDEFINED = 2016;
        public const int ECODE_LINKAPPLICATION_UNDEFINED = 2017;
        public const int ECODE_PROFILENAME_LENGTHOVER = 2018;
        public const int ECODE_FTPCONNECTIONTIMEOUT_INVALID = 2019;
        public const int ECODE_FTPSENDTIMEOUT_INVALID = 2020;
        public const int ECODE_PROFILETYPE_SIMPLE = 2021;
        public const int ECODE_PIXEL_TYPE_INVALID = 2022;
        public const int ECODE_PAPERSIZE_INVALID = 2023;
        public const int ECODE_SCANNERNAME_INVALID = 2024;
        public const int ECODE_PAPERSUPPLY_INVALID = 2025;
        public const int ECODE_FILEFORMAT_INVALID = 2026;
        public const int ECODE_DECREASECOLOR_INVALID = 2027;
        public const int ECODE_COMPRESSION_TYPE_INVALID = 2028;
        public const int ECODE_PROFILENAME_NOTEXIST = 2029;
        public const int ECODE_FILENAME_INVALID = 2030;
        public const int ECODE_FILTER_UNDEFINED = 2031;
        public const int ECODE_FOLDERNAME_INVALID = 2032;
        public const int ECODE_SUBFOLDERNAME_INVALID = 2033;
        public const int ECODE_SUBFILENAME_INVALID = 2034;
        public const int ECODE_MAILSIZE_INVALID = 2035;
        public const int ECODE_PRINTPAGEFORMATTYPE_INVALID = 2046;
        public const int ECODE_APPLICATIONPATH_INVALID = 2047;
        public const int ECODE_PDFPASSWORD_INVALID = 2048;
        public const int ECODE_INDEXINGINFOFILENAME_INVALID = 2049;
        public const int ECODE_INDEXINGINFOFILETYPE_INVALID = 2050;
        public const int ECODE_BARCODEDETECTRANGE_INVALID = 2051;
        public const int ECODE_ZONEOCRRANGE_INVALID = 2052;
        public const int ECODE_FILEPATH_MAXOVER = 2053;
        public const int ECODE_SUBFILEPATH_MAXOVER = 2054;
        public const int ECODE_AUTOMATICDETECTION_INVALID = 2055;
        public const int ECODE_OUTPUTSIMULTANEOUSLY_INVALID = 2056;
        public const int ECODE_BATCHFOLDERNAME_INVALID = 2057;
        public const int ECODE_BATCHFOLDERNAME_EXISTS = 2058;
        public const int ECODE_FILTER_INVALID = 2059;
        public const int ECODE_SUBFILEFORMAT_INVALID = 2060;
        public const int ECODE_SUBDECREASECOLOR_INVALID = 2061;
        public const int ECODE_SUBCOMPRESSIONTYPE_INVALID = 2062;
        public const int ECODE_JOBSEPARATIONTYPE_INVALID = 2063;
        public const int ECODE_WINDOWHANDLE_INVALID = 2064;
        public const int ECODE_LANGID_UNSUPPORT = 2065;
        public const int ECODE_BARCODETYPE_INVALID = 2068;
        public const int ECODE_GET_PAGE_INFO_ERROR = 2069;
        public const int ECODE_CSV_WORD_INVALID = 2070;
        public const int ECODE_INDEX_ITEM_INVALID = 2071;
        public const int ECODE_BARCODETYPE_ONE_TWO_DIMENSION_BOTH = 2072;
        public const int ECODE_BARCODETYPE_TWO_DIMENSION_NO_PREMIUN = 2073;
        public const int ECODE_SEPERATE_AND_RECOGNIZE_BARCODE = 2077;
        public const int ECODE_BARCODETYPE_PDF417_QRCODE = 2078;
        public const int ECODE_RECOGNIZE_UNIT_ERR = 2079;
        public const int ECODE_ROTATE_DEGREES_ERR = 2080;
        public const int ECODE_CREATE_TEMP_SAVE_FILE_ERR = 2081;
        public const int ECODE_AIQC_INVALID = 2082;
        public const int ECODE_MULTIFEED_INVALID = 2083;
        public const int ECODE_SCANSETTING_PARAM_STRING_INVALID = 2084;
        public const int ECODE_SCANSETTING_PARAM_LONG_DOUBLE_INVALID = 2085;
        public const int ECODE_SCANSETTING_PARAM_KEY_INVALID = 2086;
        public const int ECODE_SCANMODE_INVALID = 2087;
        public const int ECODE_SETTING_FILENAME_ERR = 2088;
        public const int ECODE_BATCHSEPA_JOBSEPA_SAME = 2089;
        public const int ECODE_SET_FIELD = 2090;
        public const int ECODE_GET_FIELD = 2091;
        public const int ECODE_UPDATE_FIELD = 2092;
        public const int ECODE_FILTER_SET_FAILED = 2093;
        /// <summary>
        /// No mapping method in this class chooses the 3xxx codes; they arrive only as
        /// caller-supplied error codes.
        /// </summary>
        public const int ECODE_GETREGKEY_FAILD = 3001;
        public const int ECODE_GETREGVALUE_FAILD = 3002;

        /// <summary>
        /// Detail codes that go with ErrCode. DetailErrCode stores them as a plain int, and
        /// SetErrcode and SetDetailScanError write the matching numeric literals directly. Any new
        /// member must therefore keep its value in step with those literals. The groups run 1–21
        /// for scanner device conditions, 50–66 for file input/output and 100–125 for the TWAIN
        /// library layer.
        /// </summary>
        public enum ERROR_DETAIL_CODE
        {
            /// <summary>
            /// NON is what GetPSCExFromException starts from. Its fallback branch never returns
            /// NON: a detail code of zero is turned into CREATE_FILE instead.
            /// </summary>
            NON = 0,
		    //	teldanexScan.dll	デバイス・スキャナ系エラー
		    SCAN_JAM						= 1,	// スキャナジャムエラー
		    SCAN_FEEDEREMPTY				= 2,	// フィーダー空エラー
		    SCAN_COVEROPEN					= 3,	// カバーオープン
		    SCAN_NOT_ENOUGH_PAPER			= 4,	// 委託補充切れ
		    SCAN_RUNDOWN_SYSTEM				= 5,	// 機構異常系詳細エラー
		    SCAN_SCANNER_NOTREADY			= 6,	// スキャナレディ外エラー
		    SCAN_DRIVER_OUTOF_MEMORY		= 7,	// ドライバメモリ不足エラー
		    SCAN_CANNOT_USE_SELECTED_SCANNER= 8,	// 選択中スキャナ使用不可エラー
		    SCAN_DISKFULL					= 9,    // ドライブフルエラー
		    SCAN_MULTIFEED					= 10,	// マルチフィードエラー
		    SCAN_ENDORSER_PRINTHEAD_CHECK	= 11,	// エンドーサ印字ヘッド状態通知
		    SCAN_OVER_MAX_DISPLAYABLE_PAGES	= 12,	// フィーダ最大取り込み可能枚数超過
		    SCAN_NODEVICE					= 13,	// 接続デバイスなし
            SCAN_VIRTUALDUPEX_AND_DONOTSCAN = 14,    // 仮想両面モード、「裏面を読み取らない」を同時に設定があります。
            SCAN_TWAIN_CANCELLED            = 15,    // TWAIN 標準UIで操作するドライバーの場合、キャンセルボタンを押されたとき
            SCAN_DIFFERENTPAGE              = 16,    // 用紙の異なるページ
            SCAN_ABNORMALHARDWARE           = 17,    // スキャナハード異常
            SCAN_ALLBLANKSKIP               = 18,    // 全ブランク画像削除
            SCAN_UNSUPPORTED_DROPOUTCOLORCUSTOM = 19,   // 色抜き反射原稿のカスタム設定では、、反射原稿＋読み取り面が「AB面」かつ、用紙幅の詰めの設定が【有り】の場合
            SCAN_DRIVER_DETECTERRORSKEW         = 20,   // スキュー検出不可
            SCAN_DRIVER_DETECTREADINGAREAERROR  = 21,   // 原稿範囲が検出不可

		    //	teldanexFile.dll	ファイル入出力系エラー
		    MAKE_FOLDER					= 50,	// フォルダ作成不可（○○が存在せず作成不可）
		    NOT_EXISTSDRIVE 			= 51,	// ドライブが存在しない
		    NGCHARACTER					= 52,	// 使用できない文字
		    ACCESS_VIOLATION			= 53,
		    NO_SAVE_FOLDER				= 54,	// 保存先が存在しない
		    CREATE_FILE					= 55,	// ファイルを生成できない
		    TEMPPATH_TOOLONG			= 56,	// 一時フォルダパスが長すぎる
		    SAVE_FILE_FAILED			= 57,	// ファイル保存に失敗した
            LINKAPPLICATION             = 60,   // リンクアプリケーションの機能が失敗
            FOLDER_CANNOT_ACCESS        = 61,   // フォルダアクセス不可　雛型と設定情報取得で使用。
            STARTAPPLICATION            = 62,   // 本アプリケーション実行不可（二重起動）
            NGWINDOWSDEVICE             = 63,   // Windowsのデバイス名として利用できない名前が指定されている。
            FILENAME_EMPTY              = 64,   // ファイル取得（IDCollection）でファイル名称が空だった
            SCANDALL_ERR_NETWORKFOLDER_CHECK_ERROR  = 65,   // スキャン＆ゴーで、ネットワーク回線の確認ができない
            SCANDALL_ERR_TEMP_FILE_EXIST_ERROR      = 66,   // スキャン＆ゴーで、一時フォルダ内のファイル、または作成したファイルを確認できない

		    //	TWAIN系 NVTWAIN.DLL
		    SCAN_NOTINIT				= 100,	// スキャナライブラリが初期化されていない
		    SCAN_PARAM					= 101,	// パラメタエラー
		    PROGRAM						= 102,	// プログラムエラー
		    SERUENCE					= 103,	// シーケンスエラー
		    OUTOFMEMORY					= 104,	// メモリ不足エラー
            AIQC_NOT_SUPPORT            = 111,  // AIQCサポート外エラー
            SCAN_DUPLEX_NO_PAGE         = 112,  // 先読み不可エラー(SPDM未サポートのスキャナに裏面色基準原稿を設定し、色決めベスト1を指定した)

            PDF_ERROR                   = 113,  // PDF （ TWAIN 全画像取込みファイルがTIFFで、保存する区切りが【<b>ファイル</b>】の場合）

            BLANKPAGE_DEL_MARK                      = 114,  // 区切りエラー（ブランクページ）（ドキュメントが考慮され､ブランクページを区切りに）
            BLANKPAGE_DEL_BATCHSEPA                 = 115,  // 区切りエラー（ブランクページ）（バッチ区切りのブランクページ）
            BLANKPAGE_DEL_JOBSEPA                   = 116,  // 区切りエラー（ブランクページ）（ジョブ区切りのブランクページ）
            ERRCODE_ASC_DRIVER_UNSUPPORT            = 117,  // ドライバ未対応
            ERRCODE_ASC_RAWDATA_GET                 = 118,  // 生データ取得不可
            ERRCODE_ASC_RAWDATA_SET                 = 119,  // 生データセット不可
            ERRCODE_ASC_UNABLE                      = 120,  // 対応不可（それ以外）
            RELEASE_OVERWRITE_CANCEL                = 121,  // 上書きキャンセル*
            RELEASE_FIXNAME_CANCEL                  = 122,  // 固定時にキャンセル
            RELEASE_2GB_FILE                        = 123,  // 強制リリースギガファイル*
            DRIVER_PROFILE_SAVE_FAILED              = 124,  // ドライバプロファイル書き出しに失敗*
            DRIVER_PROFILE_SAVE_UNSUPPORT           = 125,  // ドライバプロファイル書き出し未対応*

            /// <summary>
            /// SetDetailScanError falls back to this value when a blank-page check fails but the
            /// profile has no blank-page marking or separator configured.
            /// </summary>
            SCAN_OTHER                  = 32767, // その他エラー

        }

        /// <summary>
        /// Main error number, usually one of the ECODE_ constants. For a TwainException, SetErrcode
        /// may replace the caller's default value.
        /// </summary>
        public int ErrCode
        {
            get;
            set;
        }
        /// <summary>
        /// Holds an ERROR_DETAIL_CODE value as an int. If no mapping applies, it keeps whatever
        /// detail code the caller passed in.
        /// </summary>
        public int DetailErrCode
        {
            get;
            set;
        }
        /// <summary>
        /// Message parameters in caller order. A TwainException adds its DetailMessage at the end.
        /// A params call with no arguments yields an empty array, while an explicit null leaves
        /// this null.
        /// </summary>
        public string[] ParaList
        {
            get;
            set;
        }
        /// <summary>
        /// The message is empty, so nothing is logged. With no exception, the result is a fresh
        /// PSCException holding exactly these codes and parameters.
        /// </summary>
        public static PSCException GetPSCEx(int errCode, int detailCode = 0, params string[] paralst)
        {
            return GetPSCEx(string.Empty, null, BatchInfo.SCAN_MODE.NONE, null, errCode, detailCode, paralst);
        }

        /// <summary>
        /// Wraps ex without logging. If ex is already a PSCException it comes back as is, and
        /// errCode, detailCode and paralst are ignored.
        /// </summary>
        public static PSCException GetPSCEx(Exception ex, int errCode, int detailCode = 0, params string[] paralst)
        {
            return GetPSCEx(string.Empty, ex, BatchInfo.SCAN_MODE.NONE, null, errCode, detailCode, paralst);
        }

        /// <summary>
        /// The message comes from MethodBase.ToString, which gives the return type and signature,
        /// for example "Failed to Void Scan().". Because that message is never empty, each call
        /// also writes a log entry.
        /// </summary>
        public static PSCException GetPSCEx(MethodBase method, int errCode, int detailCode = 0, params string[] paralst)
        {
            return GetPSCEx(string.Format("Failed to {0}.", method), null, BatchInfo.SCAN_MODE.NONE, null, errCode, detailCode, paralst);
        }

        /// <summary>
        /// Uses scan mode NONE, so a TwainException with FailedScan maps with the ECODE_RUNNING
        /// triple. For example, a JAM becomes ErrCode 1001 with DetailErrCode 1.
        /// </summary>
        public static PSCException GetPSCEx(MethodBase method, Exception ex, int defaultErrcode = ECODE_RUNNING, int defaultDetailErrcode = 0, params string[] paralst)
        {
            return GetPSCEx(string.Format("Failed to {0}.", method), ex, BatchInfo.SCAN_MODE.NONE, null, defaultErrcode, defaultDetailErrcode, paralst);
        }

        /// <summary>
        /// Only this overload turns a zero error code into the scan mode's failed code. For
        /// example, INSERT_SCAN with defaultErrcode 0 becomes 1125, while any non-zero value is
        /// kept as given.
        /// </summary>
        public static PSCException GetPSCEx(MethodBase method, Exception ex, BatchInfo.SCAN_MODE scanMode, ProfileSettings sett, int defaultErrcode = 0, int defaultDetailErrcode = 0, params string[] paralst)
        {
            defaultErrcode = (defaultErrcode == 0) ? GetDefaultErrorcode(scanMode) : defaultErrcode;

            return GetPSCEx(string.Format("Failed to {0}.", method), ex, scanMode, sett, defaultErrcode, defaultDetailErrcode, paralst);
        }

        /// <summary>
        /// Logs only when msg is non-empty, so passing string.Empty creates the exception silently.
        /// </summary>
        public static PSCException GetPSCEx(string msg, int errCode, int detailCode = 0, params string[] paralst)
        {
            return GetPSCEx(msg, null, BatchInfo.SCAN_MODE.NONE, null, errCode, detailCode, paralst);
        }

        /// <summary>
        /// Returns the mode's failed code. For example, ADD_SCAN gives 1122 and NONE gives 1001.
        /// </summary>
        public static int GetDefaultErrorcode(TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE scanMode)
        {
            int scanFailed;
            int scanError;
            int scanCancelErr;

            GetScanErrorByScanMode(scanMode, out scanFailed, out scanError, out scanCancelErr);

            return scanFailed;
        }

        /// <summary>
        /// Returns the mode's cancel code. For example, ADD_SCAN gives 1123, while
        /// SHOW_SCANNER_DIALOG gives 1105 because that mode shares one code for all three cases.
        /// </summary>
        public static int GetScanCancelErr(BatchInfo.SCAN_MODE scanMode)
        {
            int scanFailed;
            int scanError;
            int scanCancelErr;

            GetScanErrorByScanMode(scanMode, out scanFailed, out scanError, out scanCancelErr);

            return scanCancelErr;
        }
        /// <summary>
        /// Builds from a TwainException in two steps. The chained constructor first stores the
        /// caller's defaults, then SetErrcode may overwrite ErrCode and DetailErrCode from the
        /// TWAIN codes.
        /// </summary>
        private PSCException(TwainException twainEx, BatchInfo.SCAN_MODE scanMode, ProfileSettings sett, int defaultErrcode = 0, int defaultDetailErrcode = 0, params string[] paralst)
            : this(twainEx, defaultErrcode, defaultDetailErrcode, paralst)
        {
            // The driver's DetailMessage is appended after the caller's parameters. For example,
            // ParaList {"a"} plus the message "m" becomes {"a","m"}, so message templates find it
            // in the last slot.
            if (!string.IsNullOrEmpty(twainEx.DetailMessage))
            {
                List<string> listParam = new List<string>();

                if (this.ParaList != null && this.ParaList.Length > 0)
                {
                    listParam.AddRange(this.ParaList);
                }
                listParam.Add(twainEx.DetailMessage);
                this.ParaList = listParam.ToArray();
            }

            // Runs after ParaList is settled. When none of its cases match, the defaults passed in
            // remain in place.
            this.SetErrcode(twainEx, scanMode, sett);
        }

        /// <summary>
        /// The base message is ex.Message, but the inner exception is ex.InnerException, not ex
        /// itself. The wrapped exception's own stack trace therefore survives only in the log text.
        /// </summary>
        private PSCException(Exception ex, int errCode, int detailCode = 0, params string[] paralst)
            : base(ex.Message, ex.InnerException)
        {
            this.ErrCode = errCode;
            this.DetailErrCode = detailCode;
            this.ParaList = paralst;
        }

        /// <summary>
        /// Used when there is no source exception, so Message is the runtime's default text for an
        /// Exception.
        /// </summary>
        private PSCException(int errCode, int detailCode = 0, params string[] paralst)
            : base()
        {
            this.ErrCode = errCode;
            this.DetailErrCode = detailCode;
            this.ParaList = paralst;
        }

        /// <summary>
        /// Single path for all public overloads. It first decides the resulting exception from the
        /// type of ex, then logs if msg is non-empty.
        /// </summary>
        private static PSCException GetPSCEx(string msg, Exception ex, BatchInfo.SCAN_MODE scanMode, ProfileSettings sett, int defaultErrcode, int defaultDetailErrcode, params string[] paralst)
        {
            PSCException retEx = null;
            TwainException twainEx = null;

            if (ex != null)
            {
                // A PSCException passes through untouched: its codes win over the new defaults and
                // paralst is dropped. twainEx stays null, so the log has no TWAIN section.
                retEx = ex as PSCException;

                if (retEx == null)
                {
                    twainEx = ex as TwainException;
                    if (twainEx != null)
                    {
                        retEx = new PSCException(twainEx, scanMode, sett, defaultErrcode, defaultDetailErrcode, paralst);
                    }
                    else
                    {
                        // Anything that is neither PSCException nor TwainException is classified
                        // by its HRESULT.
                        retEx = PSCException.GetPSCExFromException(ex, defaultErrcode, defaultDetailErrcode, paralst);
                    }
                }
            }
            else
            {
                retEx = new PSCException(defaultErrcode, defaultDetailErrcode, paralst);
            }

            // The log entry combines the resulting codes, the source exception's stack trace and
            // the current call stack.
            if (!string.IsNullOrEmpty(msg))
            {
                // An exception that was created but never thrown has no stack trace, so an empty
                // string is logged in its place.
                string stackTrace = (ex != null && !string.IsNullOrEmpty(ex.StackTrace)) ? ex.StackTrace : string.Empty;
                // The current stack starts at this factory. The first printed frames are therefore
                // this method and the public GetPSCEx overload that was called, followed by the
                // callers.
                StackTrace stackTrace2 = new StackTrace();
                StackFrame[] stacks = stackTrace2.GetFrames();
                Logger.Default.Error(retEx.ToString(msg, stackTrace, stacks, twainEx));
            }

            return retEx;
        }

        /// <summary>
        /// Picks a detail code from the exception's HRESULT while keeping errorCode as given. For
        /// some codes it rewrites the single message parameter from a file path to its folder.
        /// </summary>
        private static PSCException GetPSCExFromException(Exception ex, int errorCode, int detailErrCode, params string[] paraList)
        {
            PSCException.ERROR_DETAIL_CODE detailCode = ERROR_DETAIL_CODE.NON;
            // Keeps the low 16 bits of the HRESULT. For example, 0x80070070 masks to 0x0070, which
            // is 112, and maps to SCAN_DISKFULL.
            int baseErrorCode = Marshal.GetHRForException(ex) & 0xFFFF;
            switch (baseErrorCode)
            {
                // For the listed codes the caller's detailErrCode is ignored, and only the default
                // branch honours it.
                case 14:
                    detailCode = PSCException.ERROR_DETAIL_CODE.OUTOFMEMORY;
                    break;
                case 112:
                    detailCode = PSCException.ERROR_DETAIL_CODE.SCAN_DISKFULL;
                    break;
                // NO_SAVE_FOLDER is reported against the folder, not the file. A single parameter
                // "C:\scan\out.tif" becomes "C:\scan". The params array is changed in place, so a
                // caller that passed its own array sees the new value.
                case 3:
                    detailCode = PSCException.ERROR_DETAIL_CODE.NO_SAVE_FOLDER;
                    if (paraList != null
                        && paraList.Length == 1)
                    {
                        string filepath = paraList[0];
                        string path = Path.GetDirectoryName(filepath);
                        paraList[0] = path;
                    }
                    break;
                // These codes share case 3's handling: NO_SAVE_FOLDER, plus the path-to-folder
                // rewrite when there is exactly one parameter.
                case 1231:  //パス名として利用できない名前が指定されている
                case 64:  //ネットワーク上に選択されたコンピュータが使用できなくなった
                case 53:
                    detailCode = PSCException.ERROR_DETAIL_CODE.NO_SAVE_FOLDER;
                    if (paraList != null
                        && paraList.Length == 1)
                    {
                        string filepath = paraList[0];
                        string path = Path.GetDirectoryName(filepath);
                        paraList[0] = path;
                    }
                    break;
                // The parameter count picks the detail. Two or more parameters give MAKE_FOLDER,
                // while zero, one or a null list give CREATE_FILE.
                case 5:
                    if (paraList != null && paraList.Length > 1)
                    {
                        detailCode = PSCException.ERROR_DETAIL_CODE.MAKE_FOLDER;
                    }
                    else
                    {
                        detailCode = PSCException.ERROR_DETAIL_CODE.CREATE_FILE;
                    }
                    break;
                // An unlisted HRESULT uses the caller's detail code, cast to the enum even if it
                // matches no member. When that code is zero, it falls back to CREATE_FILE.
                default:
                    if (detailErrCode != 0)
                    {
                        detailCode = (ERROR_DETAIL_CODE)detailErrCode;
                    }
                    else
                    {
                        detailCode = PSCException.ERROR_DETAIL_CODE.CREATE_FILE;
                    }
                    break;
            }

            PSCException psEx = new PSCException(ex, errorCode, (int)detailCode, paraList);

            return psEx;
        }

        /// <summary>
        /// Fills the failed/error/cancel triple for a scan mode. All three out values are set on
        /// every path.
        /// </summary>
        private static void GetScanErrorByScanMode(TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE scanMode, out int scanFailed, out int scanError, out int scanCancelErr)
        {
            scanFailed = ECODE_RUNNING;
            scanError = ECODE_RUNNING;
            scanCancelErr = ECODE_RUNNING;

            switch (scanMode)
            {
                case TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE.BATCH_SCAN:
                    scanFailed = ECODE_BATCHSCAN_FAILD;
                    scanError = ECODE_BATCHSCAN_ERROR;
                    scanCancelErr = ECODE_BATCHSCAN_CANCEL;
                    break;
                case TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE.ADD_SCAN:
                    scanFailed = ECODE_ADDSCAN_FAILD;
                    scanError = ECODE_ADDSCAN_ERROR;
                    scanCancelErr = ECODE_ADDSCAN_CANCEL;
                    break;
                case TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE.INSERT_SCAN:
                    scanFailed = ECODE_INSERTSCAN_FAILD ;
                    scanError = ECODE_INSERTSCAN_ERROR;
                    scanCancelErr = ECODE_INSERTSCAN_CANCEL;
                    break;
                case TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE.DOCUMENT_ADD_SCAN:
                    scanFailed = ECODE_DOCUMENTADDSCAN_FAILD;
                    scanError = ECODE_DOCUMENTADDSCAN_ERROR;
                    scanCancelErr = ECODE_DOCUMENTADDSCAN_CANCEL;
                    break;
                case TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE.SHOW_SCANNER_DIALOG:
                    // The dialog mode has no separate error or cancel code, so all three outputs
                    // get the same value.
                    scanCancelErr = scanError = scanFailed = ECODE_SHOWSCANNERSETTINGDIALOG_FAILD;
                    break;
                default:
                    // NONE and every other unlisted mode fall back to ECODE_RUNNING for all three
                    // outputs.
                    scanFailed = scanError = scanCancelErr = ECODE_RUNNING;
                    break;
            }
        }

        /// <summary>
        /// Maps the TWAIN operation code to ErrCode. Only the FailedScan branch goes on to consult
        /// the scan mode and profile settings.
        /// </summary>
        private void SetErrcode(TwainException twainEx, BatchInfo.SCAN_MODE scanMode, ProfileSettings sett)
        {
            // The UserCancelled check comes before the switch, so it wins over every ErrorCode,
            // FailedScan included, and leaves DetailErrCode untouched.
            if (twainEx.DetailErrorCode == DetailErrorCode.UserCancelled)
            {
                this.ErrCode = ECODE_OPENSCANNER_FAILD;
                return;
            }

            switch (twainEx.ErrorCode)
            {
                case ErrorCode.FailedCancelScan:
                    this.ErrCode = ECODE_CANCELSCAN_FAILD;
                    break;
                case ErrorCode.FailedGetAssistedScanEnableFromDriver:
                    this.ErrCode = ECODE_GET_ASSISTEDSCAN_STATUS_ERROR;
                    break;
                case ErrorCode.FailedGetIsOpenScanner:
                case ErrorCode.FailedGetDataSource:
                    // Both scanner-open queries are reported with the same open-failure code.
                    this.ErrCode = ECODE_OPENSCANNER_FAILD;   // ドライババージョンによってエラーが出るので、共通エラーにする
                    break;
                case ErrorCode.FailedGetDriverProfileList:
                    this.ErrCode = ECODE_GET_SETTINGFILELIST_FAILD;
                    break;
                case ErrorCode.FailedGetSannerNameList:
                    this.ErrCode = ECODE_GETSCANNERLIST_FAILD;
                    break;
                case ErrorCode.FailedGetScanSettingsInfo:
                    this.ErrCode = ECODE_GET_SCANSETTINGS_INFO_ERROR;
                    break;
                case ErrorCode.FailedGetSelectedDriverProfile:
                    this.ErrCode = ECODE_GET_SELECTEDSETTINGFILE_FAILD;
                    break;
                case ErrorCode.FailedSetScanSettingsInfo:
                    this.ErrCode = ECODE_SET_SCANSETTINGS_INFO_ERROR;
                    // Here the detail code comes from this branch and not from SetDetailScanError.
                    // It uses 125 (DRIVER_PROFILE_SAVE_UNSUPPORT) and 124
                    // (DRIVER_PROFILE_SAVE_FAILED).
                    if(twainEx.DetailErrorCode ==  DetailErrorCode.SaveDriverProfileUnsupport)
                    {
                        this.DetailErrCode = 125;   // 原稿サイズ情報が未セットのときに、【解像度】を【スキャナー本体センサー】に設定した場合は【ドライバプロファイル書き出し未対応】
                    }
                    else
                    {
                        this.DetailErrCode = 124;   // それ以外は【ドライバプロファイル書き出しに失敗】
                    }
                    break;
                case ErrorCode.FailedSetSelectedDriverProfile:
                    this.ErrCode = ECODE_SET_SELECTEDSETTINGFILE_FAILD;
                    break;
                case ErrorCode.FailedShowScannerSettingsDialog:
                    this.ErrCode = ECODE_SHOWSCANNERSETTINGDIALOG_FAILD;
                    break;
                case ErrorCode.FailedScan:
                    this.SetScanErrorcode(twainEx, scanMode, sett);
                    break;
                // Unlisted operation codes keep the default ErrCode that the constructor stored.
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses ErrCode for a failed scan from the mode's triple and the TWAIN detail. Depending
        /// on the branch, it may also set DetailErrCode through SetDetailScanError.
        /// </summary>
        private void SetScanErrorcode(TwainException twainEx, BatchInfo.SCAN_MODE scanMode, ProfileSettings sett)
        {
            int scanFailed;
            int scanError;
            int scanCancelErr;

            GetScanErrorByScanMode(scanMode, out scanFailed, out scanError, out scanCancelErr);

            // A ScanCancel detail takes the mode's failed code, so BATCH_SCAN yields 1106, and it
            // leaves DetailErrCode as it was.
            if (twainEx.DetailErrorCode == DetailErrorCode.ScanCancel)
            {
                this.ErrCode = scanFailed;
                return;
            }

            // These four checks use fixed codes that do not depend on the scan mode, and they do
            // not call SetDetailScanError.
            switch (twainEx.DetailErrorCode)
            {
                case DetailErrorCode.AIQCMultiFeedMarkForAutoSelectedScannerCheckError:
                    this.ErrCode = ECODE_AIQC_INVALID;
                    break;
                case DetailErrorCode.CheckAIQCSettingsError:
                    this.ErrCode = ECODE_AIQC_DRIVER_SET;
                    break;
                case DetailErrorCode.CheckMultiFeedSettingsError:
                    this.ErrCode = ECODE_MULTIFEED_DRIVER_SET;
                    break;
                case DetailErrorCode.CheckResolutionError:
                    this.ErrCode = ECODE_ONE_PAGE_RESOLUTION_ERROR;
                    break;
                default:
                    // This runs before the Cancel test so that DetailErrCode is set, to
                    // 15, even on that branch.
                    bool isSetted = this.SetDetailScanError(twainEx, scanError, sett);
                    if (twainEx.TwainErrorCode == TwainErrorCode.Cancel)
                    {
                        // A cancelled transfer reports the mode's cancel code. When nothing could be
                        // matched, the result falls back to ECODE_OPENSCANNER_FAILD.
                        this.ErrCode = scanCancelErr;
                    }
                    else if (isSetted)
                    {
                        // Example: in ADD_SCAN mode a TWAIN JAM gives ErrCode 1117 and
                        // DetailErrCode 1.
                        this.ErrCode = scanError;
                    }
                    else
                    {
                        this.ErrCode = ECODE_OPENSCANNER_FAILD;
                    }
                    break;
            }
        }
        /// <summary>
        /// Sets DetailErrCode in two stages, first from TwainErrorCode and then from
        /// DetailErrorCode. It returns true when either stage matched, and SetScanErrorcode uses
        /// that result to choose between the mode's error code and the open-failure code.
        /// </summary>
        private bool SetDetailScanError(TwainException twainEx, int scanErr, ProfileSettings sett)
        {
            bool isSet = true;
            // The numeric values written here equal the SCAN_ members of ERROR_DETAIL_CODE, for
            // example FeedEmpty becomes SCAN_FEEDEREMPTY (2).
            switch (twainEx.TwainErrorCode)
            {
                case TwainErrorCode.FeedEmpty:
                    this.DetailErrCode = 2;
                    break;
                case TwainErrorCode.OpenedADFCover:
                    this.DetailErrCode = 3;
                    break;
                case TwainErrorCode.RunDownSystem:
                    this.DetailErrCode = 5;
                    break;
                case TwainErrorCode.ScannerNotReady:
                    this.DetailErrCode = 6;
                    break;
                case TwainErrorCode.LowMemory:
                    this.DetailErrCode = 7;
                    break;
                case TwainErrorCode.DiskFull:
                    this.DetailErrCode = 9;
                    break;
                case TwainErrorCode.MultiFeed:
                    this.DetailErrCode = 10;
                    break;
                case TwainErrorCode.EndorserPrintHeadCheck:
                    this.DetailErrCode = 11;
                    break;
                // Cancel counts as matched. That is why the caller's Cancel test still finds
                // DetailErrCode set to 15 (SCAN_TWAIN_CANCELLED).
                case TwainErrorCode.Cancel:
                    this.DetailErrCode = 15;
                    break;
                case TwainErrorCode.AbnormalHardware:
                    this.DetailErrCode = 17;
                    break;
                case TwainErrorCode.AllBlankPageSkip:
                    this.DetailErrCode = 18;
                    break;
                case TwainErrorCode.ScanDetectErrorSkew:
                    this.DetailErrCode = 20;
                    break;
                case TwainErrorCode.ScanAreaError:
                    this.DetailErrCode = 21;
                    break;
                case TwainErrorCode.JAM:
                    this.DetailErrCode = 1;
                    break;
                default:
                    isSet = false;
                    break;
            }

            // The DetailErrorCode stage runs only when TwainErrorCode matched nothing. isSet is
            // reset to true so that each matching case below reports success.
            if (!isSet)
            {
                isSet = true;

                switch (twainEx.DetailErrorCode)
                {
                    case DetailErrorCode.CheckBlankPageSettingsError:
                        // The checks run in a fixed order: blank-page marking, then the document
                        // separator, then the batch separator. For example, a profile with marking
                        // off and a document separator set to BLANKPAGE gets 116, even if its
                        // batch separator is also BLANKPAGE.
                        if (sett.DoMarkBlankPage)
                        {
                            this.DetailErrCode = 114;
                        }
                        else if (sett.DocSepSett != null
                            && sett.DocSepSett.SeparatorType == ProfileSettings.SEPARATOR_TYPE.BLANKPAGE)
                        {
                            this.DetailErrCode = 116;
                        }
                        else if (sett.BatchSepSett != null
                            && sett.BatchSepSett.SeparatorType == ProfileSettings.SEPARATOR_TYPE.BLANKPAGE)
                        {
                            this.DetailErrCode = 115;
                        }
                        else
                        {
                            this.DetailErrCode = 32767;
                        }
                        break;

                    case DetailErrorCode.ASCCheckAssistantScanFromScanSettingsError:
                        // Values 117 to 120 are the ERRCODE_ASC_ members, grouped by which driver
                        // step failed.
                        this.DetailErrCode = 117;
                        break;
                    case DetailErrorCode.GetSourceStreamFromDriverError:
                    case DetailErrorCode.WriteSourceStreamToDriverError:
                        this.DetailErrCode = 118;
                        break;
                    case DetailErrorCode.SetScannerInfoToDriverError:
                    case DetailErrorCode.SetReprocessModeError:
                    case DetailErrorCode.SaveDriverProfileUnsupport:
                        this.DetailErrCode = 119;
                        break;
                    case DetailErrorCode.GetSourceStreamFromFileError:
                    case DetailErrorCode.ASCCheckSRGBError:
                        this.DetailErrCode = 120;
                        break;

                    case DetailErrorCode.CheckTempFolderError:
                        // A temporary folder check failure is reported as MAKE_FOLDER (50).
                        this.DetailErrCode = 50;
                        break;

                    default:
                        // Returning false leaves DetailErrCode as it was, usually the caller's
                        // default.
                        isSet = false;
                        break;
                }
            }
            return isSet;
        }

        /// <summary>
        /// Exceptionオブジェクトが保持する情報を文字列として出力する。
        /// </summary>
        private string ToString(string msg, string stackTrace, StackFrame[] stacks, TwainException twainEx)
        {
            // Adds the TWAIN section after the common text only when the source was a
            // TwainException.
            StringBuilder retStr = new StringBuilder();

            retStr.Append(this.ToString(msg, stackTrace, stacks));

            if (twainEx != null)
            {
                // Field names are written with their enum values, so the log shows names and not
                // numbers.
                retStr.Append("\r\nTwainException Info:\r\n");
                retStr.Append(string.Format("\tErrorCode:{0},", twainEx.ErrorCode));
                retStr.Append(string.Format("\tDetailErrorCode:{0},", twainEx.DetailErrorCode));
                retStr.Append(string.Format("\tTwainErrorCode:{0},", twainEx.TwainErrorCode));
                retStr.Append(string.Format("\tDetailMessage:{0}", twainEx.DetailMessage));
            }

            return retStr.ToString();
        }

        /// <summary>
        /// Exceptionオブジェクトが保持する情報を文字列として出力する。
        /// </summary>
        private string ToString(string msg, string stackTrace, StackFrame[] stacks)
		{
			StringBuilder retStr = new StringBuilder();

            // msg is followed directly by "ErrorCode:" with no separator. For example, "Failed to
            // Void Scan().ErrorCode:1106 DetailErrcode:1 ".
            retStr.Append(msg);
			retStr.Append(string.Format("ErrorCode:{0} ", this.ErrCode));
			retStr.Append(string.Format("DetailErrcode:{0} ", this.DetailErrCode));
			// Each parameter is followed by " ;", and a null or empty list leaves out the
			// "ParaList:" label altogether.
			if (this.ParaList != null
				&& this.ParaList.Length > 0)
			{
				retStr.Append("ParaList: ");
				foreach (string item in this.ParaList)
				{
					retStr.Append(string.Format("{0} ;", item));
				}
			}
			if (!string.IsNullOrEmpty(this.Message))
			{
				retStr.Append(string.Format("\r\nMessage:{0}", this.Message));
			}
			// StackTrace1 is the source exception's trace, empty when there was none. StackTrace2
			// is the factory's current call stack.
			retStr.Append(string.Format("\r\nStackTrace1: {0}", stackTrace));
            retStr.Append(string.Format("\r\nStackTrace2: "));

			// Prints at most five frames, and the first of them belong to the GetPSCEx chain
			// itself.
			for (int i = 0; i < stacks.Length && i < 5; i++)
			{
				retStr.Append(string.Format("\t{0}\r\n", stacks[i].GetMethod().ToString()));
            }

            string ret = retStr.ToString();
            retStr.Clear();

            return ret;
        }
    }
}
