using System;
using System.IO;
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.Util
{
    #region Class Const

    // ---*---*---*---*---*---*---*---*---*--- 定数定義 ---*---*---*---*---*---*---*---*---*---*
    /// <summary>
    /// 定数定義
    /// </summary>
    public class Const
    {
        /// <summary>
        /// Windows reserved device names
        /// </summary>
        public static List<string> arrayWindowsDeviceWord;

        /// <summary>
        /// To Set Const Lists Of Array
        /// </summary>
        public void SetConstLists()
        {
            // SetConstLists is an instance method but fills a static list, so the list stays null
            // until some instance calls it once. Every call replaces the list with a fresh one, so
            // a reference taken before a second call keeps the old list.
            arrayWindowsDeviceWord = new List<string>();
            // Windows refuses these names as a file or folder name, even when an extension
            // follows, as in "CON.txt". A name built from user input has to be checked against
            // this list as well as against FILE_INVALID_CHARS.
            arrayWindowsDeviceWord.Add("CON");
            // Entries are stored in uppercase, while Windows treats these names without regard to
            // case. "prn" and "Prn" name the same device as "PRN".
            arrayWindowsDeviceWord.Add("PRN");
            arrayWindowsDeviceWord.Add("AUX");
            // The trailing dollar sign is part of the reserved name, so the entry must keep it.
            arrayWindowsDeviceWord.Add("CLOCK$");
            arrayWindowsDeviceWord.Add("NUL");
            // The COM entries run from 0 through 9, giving ten names in all. Port names with two
            // digits, such as COM10, are not in the list.
            arrayWindowsDeviceWord.Add("COM0");
            arrayWindowsDeviceWord.Add("COM1");
            arrayWindowsDeviceWord.Add("COM2");
            arrayWindowsDeviceWord.Add("COM3");
            arrayWindowsDeviceWord.Add("COM4");
            arrayWindowsDeviceWord.Add("COM5");
            arrayWindowsDeviceWord.Add("COM6");
            arrayWindowsDeviceWord.Add("COM7");
            arrayWindowsDeviceWord.Add("COM8");
            arrayWindowsDeviceWord.Add("COM9");
            // The LPT entries also run from 0 through 9, matching the COM range above.
            arrayWindowsDeviceWord.Add("LPT0");
            arrayWindowsDeviceWord.Add("LPT1");
            arrayWindowsDeviceWord.Add("LPT2");
            arrayWindowsDeviceWord.Add("LPT3");
            arrayWindowsDeviceWord.Add("LPT4");
            arrayWindowsDeviceWord.Add("LPT5");
            arrayWindowsDeviceWord.Add("LPT6");
            arrayWindowsDeviceWord.Add("LPT7");
            arrayWindowsDeviceWord.Add("LPT8");
            // The list ends up with 25 entries: five single names, ten COM names and ten LPT
            // names. Nothing here removes duplicates, so calling Add again for an existing name
            // would leave it in twice.
            arrayWindowsDeviceWord.Add("LPT9");
        }

        #region Set Path
        /// <summary>
        /// AlnoRixCapture.exe being placed path
        /// </summary>
        public static string CURRENTDIRECTORY = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        /// <summary>
        /// To Check Invalid Chars Of File Name
        /// </summary>
        public static readonly char[] FILE_INVALID_CHARS = {
			                                                '/',
			                                                '?',
			                                                '\\',
			                                                '*',
			                                                '\"',
			                                                ':',
			                                                '<',
			                                                '>',
			                                                '|',
		                                                };
        #endregion Set Path

        #region Set Name

        #region Set Process Name
        /// <summary>
        /// AlnoRix Capture Process Name 
        /// </summary>
        public const string PROCESS_NAME = Const.ALNORIXCAPTURE_LOCAL;
        /// <summary>
        /// AlnoRix Capture AdministratorTool 
        /// </summary>
        public const string PROCESS_NAME_ADMIN = Const.ALNORIXCAPTUREADMINTOOL_LOCAL;
        /// <summary>
        /// ファイル・ディレクトリーのExport Process
        /// </summary>
        public const string PROCESS_NAME_EXPORT = "PSCExport";
        /// <summary>
        /// ファイル・ディレクトリーのImport Process
        /// </summary>
        public const string PROCESS_NAME_IMPORT = "PSCImport";

        /// <summary>
        /// Concat Used PROCESS_NAME
        /// </summary>
        public static readonly string[] PROCESS_NAME_LIST = {
		                                                    ALNORIXCAPTURE_LOCAL,
		                                                    ALNORIXCAPTUREADMINTOOL_LOCAL,
		                                                    PROCESS_NAME_EXPORT,
		                                                    PROCESS_NAME_IMPORT
		                                                    };

        #endregion Set Process Name

        /// <summary>
        /// 実行ファイル
        /// </summary>
        public const string PROCEXENAME = "TELDANEX.AlnoRix.Capture.Proc.exe";

        /// <summary>
        /// DLL
        /// </summary>
        public const string PROCDLLNAME = "TELDANEX.AlnoRix.Capture.Proc.Interface.dll";

        /// <summary>
        /// Config
        /// </summary>
        public const string RPOCCONFIGNAME = "TELDANEX.AlnoRix.Capture.Proc.exe.config";

        /// <summary>
        /// ScandAllDLCmd.exe
        /// </summary>
        public const string SCANDALLDLCMD_NAME = "ScandAllDLCmd.exe";

        /// <summary>
        /// ライセンスExeファイル
        /// </summary>
        public const string LICEXEFILENAME = "LicenseUtility.exe";
        //Single

        /// <summary>
        /// AlnoRix Capture Process 
        /// </summary>
        public const string ALNORIXCAPTURE_LOCAL = "TELDANEX.AlnoRix.Capture";

        /// <summary>
        /// AlnoRix Capture AdministratorTool Process 
        /// </summary>
        public const string ALNORIXCAPTUREADMINTOOL_LOCAL = "TELDANEX.AlnoRix.Capture.AdminTool";

        //Win7Client Single(On Off)
        /// <summary>
        /// AlnoRix Capture Process Name(Single)
        /// </summary>
        public const string ALNORIXCAPTURE = @"Global\G" + ALNORIXCAPTURE_LOCAL;

        /// <summary>
        /// AlnoRix Capture AdministratorTool Process Name(Single)
        /// </summary>
        public const string ALNORIXCAPTUREADMINTOOL = @"Global\G" + ALNORIXCAPTUREADMINTOOL_LOCAL;

        // Win7Client Business
        /// <summary>
        /// AlnoRix Capture Export Process Name(Business)
        /// </summary>
        public const string ALNORIXCAPTUREEXPORT = @"Global\AlnoRixCaptureSettingExport";

        /// <summary>
        /// AlnoRix Capture Import Process Name(Business)
        /// </summary>
        public const string ALNORIXCAPTUREIMPORT = @"Global\AlnoRixCaptureSettingImport";

        //Win7Client Business
        /// <summary>
        /// AlnoRix Capture Import Process Name(Business)
        /// </summary>
        public const string ALNORIXCAPTUREIMPPROC = @"Global\AlnoRixCaptureSettingImpProc";

        #region STA Set

        /// <summary>
        /// AlnoRix Capture Lite Process Name
        /// </summary>
        public const string ALNORIXCAPTURELITE = @"Global\GPFU.AlnoRix.Capture.Lite";

        /// <summary>
        /// AlnoRix Capture AdministratorTool Process Name
        /// </summary>
        public const string ALNORIXCAPTURELITEADMINTOOL = @"Global\GPFU.AlnoRix.Capture.Lite.AdminTool";

        /// <summary>
        /// AlnoRix Capture Export Process Name
        /// </summary>
        public const string ALNORIXCAPTURELITEEXPORT = @"Global\AlnoRixCaptureLiteSettingExport";

        /// <summary>
        /// AlnoRix Capture Import Process Name
        /// </summary>
        public const string ALNORIXCAPTURELITEIMPORT = @"Global\AlnoRixCaptureLiteSettingImport";

        /// <summary>
        /// AlnoRix Capture Import Process Name
        /// </summary>
        public const string ALNORIXCAPTURELITEIMPPROC = @"Global\AlnoRixCaptureLiteSettingImpProc";

        #endregion STA Set

        #region これからDeviceInfo.iniから取得

        #region Window Name

        /// <summary>
        /// Window Name( ScandAll PRO) 
        /// </summary>
        public const string STRBUFF = "ScandAll PRO (ScanSnap mode)";

        /// <summary>
        /// Window Name (ScanSnap iX100(TWAIN)…等)
        /// </summary>
        public const string STRBUFFER = "ScanSnap Manager for fi Series";

        #endregion Window Name

        #region Class Name

        /// <summary>
        /// Class Name( ScandAll PRO) 
        /// </summary>
        public const string SCANSNAPMODE_CLASSNAME = "ScandAll PRO (ScanSnap mode) MainWndClass";

        #endregion Class Name

        #endregion これからDeviceInfo.iniから取得

        /// <summary>
        /// 表用のデバイス名の取得先ウィンドウ名（＋ ScanSnapマネージャ for fiシリーズ）
        /// </summary>
        public const string SCANSNAP4FF_WINDOWNAME = "ScanSnap Manager for fi Series";

        #region Sharp 互換用Const

        /// <summary>
        /// Other Release list node (タグ 互換用ScandAll NX )
        /// </summary>
        public const string RELEASE_NODE_SHARP1 = "root/FolderAndSchemaList/SharpOne";
        /// <summary>
        /// Other Release list node (タグ 互換用ScandAll NX )
        /// </summary>
        public const string RELEASE_NODE_SHARP2 = "root/FolderAndSchemaList/SharpTwo";
        /// <summary>
        /// Other Release list node (タグ 互換用ScandAll NX )
        /// </summary>
        public const string RELEASE_NODE_SHARP3 = "root/FolderAndSchemaList/SharpThree";

        /// <summary>
        /// Release node (タグ 互換用ScandAll NX)
        /// </summary>
        public const string RELEASE_NODE_FOLDER = "OutputFolderPath";

        /// <summary>
        /// Schema file name (タグ 互換用ScandAll NX)
        /// </summary>
        public const string SCHEMA_NODE_FILE_NAME = "ImageFileName";
        /// <summary>
        /// Schema editable string (タグ 互換用ScandAll NX)
        /// </summary>
        public const string SCHEMA_NODE_EDITABLE_STRING = "EditableString";
        /// <summary>
        /// Schema document number setup (タグ 互換用ScandAll NX)
        /// </summary>
        public const string SCHEMA_NODE_DOCUMENT_COUNTER = "DocStartValue";
        /// <summary>
        /// Schema page number setup (タグ 互換用ScandAll NX)
        /// </summary>
        public const string SCHEMA_NODE_PAGE_COUNTER = "PageStartValue";

        #region Field Define
        /// <summary>
        ///  Field Type ScandAll NXの処理を再利用するため使用
        /// </summary>
        public const string TYPE_FIELD_NONE = "NONE";
        /// <summary>
        ///  Field Type ScandAll NXの処理を再利用するため使用
        /// </summary>
        public const string TYPE_FIELD_OCR = "OCR";
        /// <summary>
        ///  Field Type ScandAll NXの処理を再利用するため使用
        /// </summary>
        public const string TYPE_FIELD_BARCODE = "BARCODE";

        /// <summary>
        ///  指定ページ JSON Parsing Setting
        /// </summary>
        public const string TYPE_FIELD_JSONPARSING = "JSON Parsing";

        /// <summary>
        ///  separation Type DIVIDE_USE_BARCODE
        /// </summary>
        public const string TYPE_SEPARATE_BARCODE = "SEP_BARCODE";

        /// <summary>
        /// Disable Del Adn Use Barcode Sep.
        /// </summary>
        public const string TYPE_DISABLED_BARCODE = "DISABLED_BARCODE";
        #endregion Field Define

        #endregion Sharp 互換用Const

        /// <summary>
        ///  スキャナ種別
        /// </summary>
        public const string ALNORIX_IP_ISIS = "ALNORIX_IP";

        /// <summary>
        ///  スキャナ種別
        /// </summary>
        public const string ALNORIX_IP_TWAIN = "ALNORIX IP";

        /// <summary>
        ///  スキャナ種別
        /// </summary>
        public const string ICUBE_FUJITSU = "FUJITSU ";

        /// <summary>
        ///  スキャナ種別
        /// </summary>
        public const string ICUBE_TWAIN_NAME = " + ICUBE";

        /// <summary>
        ///  スキャナ種別
        /// </summary>
        public const string ICUBE_ISIS_NAME = " PLUS";

        #endregion Set Name

        #region Set File

        #region Ini File Name

        /// <summary>
        /// Device Ini File
        /// </summary>
        public const string DEVICEINFO = "DeviceInfo.ini";

        /// <summary>
        /// Device Common Section
        /// </summary>
        public const string JOB_CONTROL = "JobControl";

        /// <summary>
        /// ScanSnapにAutoの設定
        /// </summary>
        public const string AUTO_IMAGE_CHECK = "AutoImageCheck";

        /// <summary>
        /// ScanSnapにMulti Feedチェックの設定
        /// </summary>
        public const string MULTI_FEED_CHECK = "MultiFeedCheck";

        /// <summary>
        /// スキャナデバイスに対する用紙サイズ
        /// </summary>
        public const string MAX_PAPER_SIZE = "MaxPaperSize";

        /// <summary>
        /// 既定フォルダ名
        /// </summary>
        public const string DEFAULT_DIRECTORYNAME = "$$$ScandAllPRO$$$";

        ///<summary>
        ///文字列のSpace
        ///</summary>
        public const char CHAR_SPACE = ' ';

        /// <summary>
        /// あて先番号（最大値）
        /// </summary>
        public const string CURRENT_SETTING_NUM = "000";

        /// <summary>
        /// ツールチップ表示時間
        /// </summary>
        public const int TOOLTIPSHOWTIME = 10000;

        /// <summary>
        /// ヘルプ名称(通常)
        /// </summary>
        public const int HELP_NORMAL = 0;

        /// <summary>
        /// ヘルプ名称(ProductOverview_AlnoRixCapture.htm)
        /// </summary>
        public const int HELP_OVERVIEW_ALNORIX = 1;

        /// <summary>
        /// ヘルプ名称(ProductOverview_Profile.htm)
        /// </summary>
        public const int HELP_OVERVIEW_PROFILE = 2;

        /// <summary>
        /// ヘルプ名称(ProductOverview_Learning.htm)
        /// </summary>
        public const int HELP_OVERVIEW_LEARNING = 3;

        /// <summary>
        /// 空文字
        /// </summary>
        public const string SPACE = " ";
        /// <summary>
        /// 現在の設定を示す文字列
        /// </summary>
        public const string CURRENT_SETTING = "000 : Current Setting";


        #endregion Ini File Name

        #endregion Set File

        #region WIA SDK Define

        /// <summary>
        /// STI(WIA) Version number
        /// </summary>
        public const int STI_VERSION = 0x1000002;

        /// <summary>
        /// CodePage:共通OEM
        /// </summary>
        public const uint CP_OEMCP = 3;

        /// <summary>
        /// セパレータページ追加用_セパレータページ枚数の最大桁数
        /// </summary>
        public const int MAX_SEP_COUNT = 9999;

        /// <summary>
        /// 解像度（Long）
        /// </summary>
        public const int MAXIM_RESOLUTION_LONG = 150;

        #endregion WIA SDK Define

        #region Color

        /// <summary>
        ///  Dragしてきた時、色の変化用 (薄い青)
        /// </summary>
        public const string COLOR_DRAG_OVER = "#1F7DBA";

        /// <summary>
        ///  Dragを外してくる時、色の変化用 NORMAL(灰白色)
        /// </summary>
        public const string COLOR_DRAG_LEAVE = "#CCCCCC";

        /// <summary>
        ///  INFORMATION-BAR
        /// </summary>
        public const string COLOR_INFORMATION_BAR = "#E6E6E6";

        /// <summary>
        ///  ENTER
        /// </summary>
        public const string COLOR_SCANITEM_BACKGROUND_ENTER = "#C2E5FA";

        /// <summary>
        ///  NORMAL
        /// </summary>
        public const string COLOR_SCANITEM_BACKGROUND_NORMAL = "#FFF4F4F5";

        /// <summary>
        ///  INDICATOR ON
        /// </summary>
        public const string COLOR_INDICATOR_VISIBLE = "Black";

        /// <summary>
        ///  INDICATOR NOT ON
        /// </summary>
        public const string COLOR_INDICATOR_HIDDEN = "Transparent";

        #endregion Color

        /// <summary>
        /// 直近に表示した時の表示状態に戻した後、現在アクティブになっているウィンドウはアクティブなまま表示する
        /// </summary>
        public const int SW_SHOWNOACTIVATE = 4;

        /// <summary>
        /// 現在のウィンドウ状態に関係なくアクティブ化および表示する
        /// </summary>
        public const int SW_SHOW = 5;

        #region FTP Define

        /// <summary>
        /// FTPパッシブポート範囲指定_最小ポート番号
        /// </summary>
        public const int FTP_CONF_BASE_PORT_MIN = 1;

        /// <summary>
        /// FTPパッシブポート範囲指定_最大ポート番号
        /// </summary>
        public const int FTP_CONF_BASE_PORT_MAX = 65535;

        #endregion FTP Define

        #region JobControl Setting Define

        /// <summary>
        /// タイムアウト時間_最小
        /// </summary>
        public const short MIN_TIME_OUT = 1;

        /// <summary>
        /// タイムアウト時間_最大
        /// </summary>
        public const short MAX_TIME_OUT = 300;

        #endregion JobControl Setting Define

        /// <summary>
        /// 文書種別名最大文字数
        /// </summary>
        public const short MAX_DOCTYPE_NAME_LENGTH = 128;

        #region Region Set Define

        /// <summary>
        /// 指定解像度_最大
        /// </summary>
        public const int REGION_RESOLUTION_MAX = 1200;

        /// <summary>
        /// 指定解像度_最小
        /// </summary>
        public const int REGION_RESOLUTION_MIN = 200;

        #endregion Region Set Define

        /// <summary>
        /// Spaceのドライバ最低限
        /// </summary>
        public const UInt64 MIN_LIMIT_DISK_SPACE = 1024000;

        /// <summary>
        /// 最大数
        /// </summary>
        public const int DRIVER_PROFILE_MAXNUM = 1000;

        #region 画面から操作するWMによって、何が行われるかの定義

        #region (MainWindow)画面から操作するWMによって、何が行われるかの定義

        /// <summary>
        /// WM USER
        /// </summary>
        public const int WM_User = 1024;

        /// <summary>
        /// HOT-KEYをチェック用
        /// </summary>
        public const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// キーを押下された場合
        /// </summary>
        public const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// マウスのホイールをとる場合
        /// </summary>
        public const int WM_MOUSEWHEEL = 0x20A;

        /// <summary>
        /// EventScanをチェック用
        /// </summary>
        public const int WM_EVENTSCAN = WM_User + 2;

        /// <summary>
        /// Command Lineスキャンをチェック用
        /// </summary>
        public const int WM_COMMANDLINE = WM_User + 3;

        /// <summary>
        /// AutoStartをチェック用
        /// </summary>
        public const int WM_BATCHFOLDER = WM_User + 7;

        /// <summary>
        /// AdministratorToolに出すEvent Scanをチェック用
        /// </summary>
        public const int WM_EVENTSCANFORADMINTOOL = WM_User + 8;

        /// <summary>
        /// AdministratorToolに出すHot key Scanをチェック用
        /// </summary>
        public const int WM_HOTKEYSCANFORADMINTOOL = WM_User + 9;

        /// <summary>
        ///  AdministratorToolから来たWMをチェックため
        /// </summary>
        public const int WM_ADMINTOOL = WM_User + 11;

        #endregion (MainWindow)画面から操作するWMによって、何が行われるかの定義

        #region Other Define

        /// <summary>
        /// ThirdPartyDLLのCtrlKeyを定義
        /// </summary>
        public const int VK_Ctrl = 0x11;

        /// <summary>
        /// ThirdPartyDLLのEscapeKeyを定義
        /// </summary>
        public const int VK_ESCAPE = 0x1B;

        /// <summary>
        /// PreData CopyUI
        /// </summary>
        public const int SELECT_SOME_IMAGE = 1;
        /// <summary>
        /// PreData CopyUI
        /// </summary>
        public const int SELECT_NO_IMAGE = 2;
        /// <summary>
        /// PreData CopyUI
        /// </summary>
        public const int SELECT_ALL_IMAGE = 3;

        #endregion Other Define

        #endregion 画面から操作するWMによって、何が行われるかの定義

        /// <summary>
        /// 格納フォルダ(短い文字列)定義
        /// </summary>
        public const int FILE_PATH_MAX_LENGTH = 200;

        /// <summary>
        /// 文書データ最大サイズ
        /// </summary>
        public const int MAXFILESIZE = 150;

        /// <summary>
        /// 文書データ解像度サイズ
        /// </summary>
        public const int MAXIM_RESOLUTION = 400;

        #region Display Define

        /// <summary>
        /// 画面倍率最大400%
        /// </summary>
        public const double MAX_VIEW_SIZE_RATE = 4.0;
        /// <summary>
        /// 画面倍率最小25%
        /// </summary>
        public const double MIN_VIEW_SIZE_RATE = 0.25;

        /// <summary>
        /// 変更率_最大
        /// </summary>
        public const int MAXSLIDERVALUE = 150;
        /// <summary>
        /// 変更率_最小
        /// </summary>
        public const int MINSLIDERVALUE = 0;
        #endregion Display Define

        #region DispatcherTimer Define

        /// <summary>
        /// DispatcherTimer in timer 値変更
        /// </summary>
        public const int CHANGEDISPATCHERTIMER = 8000000;

        #endregion DispatcherTimer Define

        /// <summary>
        /// 表示用
        /// </summary>
        public const double IMAGE_QUALITY_SIZE = 0.25;

        #region Magnify Define

        /// <summary>
        /// 拡大表示領域最大
        /// </summary>
        public const int MAGNIFYAREASIZE = 150;
        /// <summary>
        /// 拡大表示領域の横倍率
        /// </summary>
        public const double MAGNIFICATION_X = 1.8;
        /// <summary>
        /// 拡大表示領域縦倍率
        /// </summary>
        public const double MAGNIFICATION_Y = 1.8;

        /// <summary>
        /// 表示領域
        /// </summary>
        public const int MAGNIFIERFRAME = 120;

        #endregion Magnify Define

        #region Validation Define

        /// <summary>
        /// スキャン数最大数
        /// </summary>
        public const int MIXPAGECOUNTERDIGHT = 3;
        /// <summary>
        /// スキャン数最大数
        /// </summary>
        public const int MAXPAGECOUNTERDIGHT = 8;

        /// <summary>
        /// セパレータページ追加用_範囲指定_枚数（Min）
        /// </summary>
        public const int MINSEPPAGECOUNT = 1;

        /// <summary>

        /// セパレータページ追加用_範囲指定_枚数（Max）
        /// </summary>
        public const int MAXSEPPAGECOUNT = 999;
        /// <summary>
        /// セパレータページ追加用ページ指定_指定ページ（Min）
        /// </summary>
        public const int MINSPECIFIEDPAGE = 1;

        /// <summary>
        /// セパレータページ追加用ページ指定_指定ページ（Max）
        /// </summary>
        public const int MAXSPECIFIEDPAGE = 9999;

        #endregion Validation Define


        #region Window API Define

        /// <summary>
        /// コンテキストメニューを閉じるのためのシステムカマンド
        /// </summary>
        public const int SC_CLOSE = 0xF060;

        /// <summary>
        /// メニュー項目状態は使用可である
        /// </summary>
        public const int MF_ENABLED = 0x00;

        /// <summary>
        /// メニュー項目状態は灰色で表示する
        /// </summary>
        public const int MF_GRAYED = 0x01;

        /// <summary>
        /// メニュー項目状態は使用不可である
        /// </summary>
        public const int MF_DISABLED = 0x02;

        #endregion Window API Define

        /// <summary>
        /// Save時の拡張子変更によるサイズ差異4:5
        /// </summary>
        public const int CHANGESIZEFORWIDTH = 355;

        #region Magnify Define

        #region 拡張子

        /// <summary>
        /// BMPフォーマット
        /// </summary>
        public const string FILETYPEBMPEXT = ".bmp";
        /// <summary>
        /// TIFFフォーマット
        /// </summary>
        public const string FILETYPETIFEXT = ".tif";
        /// <summary>
        /// JPEG2000フォーマット
        /// </summary>
        public const string FILETYPEIPEG2000EXT = ".j2k";
        /// <summary>
        /// JPEGフォーマット
        /// </summary>
        public const string FILETYPEJPEGEXT = ".jpg";
        /// <summary>
        /// PDFフォーマット
        /// </summary>
        public const string FILETYPEPDFEXT = ".pdf";

        #endregion 拡張子

        #endregion Magnify Define

        #region ジョブバッチ名編集 書式変数定義

        /// <summary>
        /// ジョブの優先度
        /// </summary>
        public const string COMMON_NODE_JOBPRIORITY_STRING = "Priority";

        /// <summary>
        /// オペレーター名称
        /// </summary>
        public const string COMMON_NODE_JOBOPERATOR_STRING = "Operator";

        /// <summary>
        /// ジョブ名
        /// </summary>
        public const string COMMON_NODE_JOBNAME_STRING = "JobName";

        /// <summary>
        /// バッチ名
        /// </summary>
        public const string BATCHNAME = "<Batch Name>";

        /// <summary>
        /// 出力側
        /// </summary>
        public const string OUTPUTSIDE = "<Output Side>";

        /// <summary>
        /// 分離
        /// </summary>
        public const string SEPARATOR = "<Separator>";

        /// <summary>
        /// 左括弧
        /// </summary>
        public const string lEFTBRACKET = @"<";

        /// <summary>
        /// 右括弧
        /// </summary>
        public const string RIGHTBRACKET = @">";

        /// <summary>
        /// フィールド（パス部分のみ）
        /// </summary>
        public const string FIELD = "<Field -";

        /// <summary>
        /// システム日付
        /// </summary>
        public const string SYSTEMFORMAT = "System format";

        /// <summary>
        /// システムフォーマット[YYYYMMDD]
        /// </summary>
        public const string YYYYMMDD = "yyyyMMdd";

        /// <summary>
        /// システムフォーマット[YYYY-MM-DD]
        /// </summary>
        public const string YYYY1MM1DD = "yyyy-MM-dd";

        /// <summary>
        /// システムフォーマット[YYYY_MM_DD]
        /// </summary>
        public const string YYYY2MM2DD = "yyyy_MM_dd";

        /// <summary>
        /// システムフォーマット[MMDDYYYY]
        /// </summary>
        public const string MMDDYYYY = "MMddyyyy";

        /// <summary>
        /// システムフォーマット[MM-DD-YYYY]
        /// </summary>
        public const string MM1DD1YYYY = "MM-dd-yyyy";

        /// <summary>
        /// システムフォーマット[MM_DD_YYYY]
        /// </summary>
        public const string MM2DD2YYYY = "MM_dd_yyyy";

        /// <summary>
        /// システムフォーマット[DDMMYYYY]
        /// </summary>
        public const string DDMMYYYY = "ddMMyyyy";

        /// <summary>
        /// システムフォーマット[DD-MM-YYYY]
        /// </summary>
        public const string DD1MM1YYYY = "dd-MM-yyyy";

        /// <summary>
        /// システムフォーマット[DD_MM_YYYY]
        /// </summary>
        public const string DD2MM2YYYY = "dd_MM_yyyy";

        /// <summary>
        /// システムフォーマット[DD]
        /// </summary>
        public const string DD = "dd";

        /// <summary>
        /// システムフォーマット[MM]
        /// </summary>
        public const string MM = "MM";

        /// <summary>
        /// システムフォーマット[YY]
        /// </summary>
        public const string YY = "yy";

        /// <summary>
        /// システムフォーマット[YYYY]
        /// </summary>
        public const string YYYY = "yyyy";

        /// <summary>
        /// システムフォーマット[HHMMSS]
        /// </summary>
        public const string HHMMSS = "HHmmss";

        /// <summary>
        /// システムフォーマット[HH-MM-SS]
        /// </summary>
        public const string HH1MM1SS = "HH-mm-ss";

        /// <summary>
        /// システムフォーマット[HH_MM_SS]
        /// </summary>
        public const string HH2MM2SS = "HH_mm_ss";

        /// <summary>
        /// システム変数
        /// </summary>
        public const string SYSTEMVARIABLES = @"<System variables - ";

        /// <summary>
        /// ログオンユーザ
        /// </summary>
        public const string USERNAME = "<User Name>";

        /// <summary>
        /// スキャナID
        /// </summary>
        public const string STATIONNAME = "<Station Name>";

        /// <summary>
        /// バッチ変数
        /// </summary>
        public const string USERVARIABLES = @"<User variables - ";
        #endregion ジョブバッチ名編集 書式変数定義

        #region 設定中心心画面_バッチ

        //利用する設定項目の削減に伴い、Setting項目と設定中心の設定項目に差異があるためその差異を解消するために作成

        #region 設定中心心画面_バッチ_出力フォルダ

        /// <summary>
        /// Control nameChangeLabelの幅伸長の閾値
        /// </summary>
        public const int CONFIGNAMECHANGESIZEFORWIDTH = 615;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// イメージの高さ
        /// </summary>
        public const int CONFIGNAMERENDERHEIGHT = 140;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// イメージの幅
        /// </summary>
        public const int CONFIGNAMERENDERWIDTH = 670;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// アイコンボタンの幅
        /// </summary>
        public const int CONFIGNAMEADDICONBUTTONWIDTH = 730;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// アイコンボタンの幅
        /// </summary>
        public const int CONFIGNAMEDELICONBUTTONWIDTH = 680;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// アイコンボタンの高さ
        /// </summary>
        public const int CONFIGNAMEDELICONBUTTONHEIGHT = 44;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// 左右アイコンボタンを
        /// トラフで描画するために計算する図形の大きさ
        /// </summary>
        public const int CONFIGNAMEMINUSSIZE = 40;

        #endregion 設定中心画面_バッチ_出力フォルダ

        #region 設定中心画面_バッチ_スキャン

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// イメージの高さ
        /// </summary>
        public const int CONFIGSCANRECTRENDERHEIGHT = 100;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// イメージの幅
        /// </summary>
        public const int CONFIGSCANRECTRENDERWIDTH = 670;

        /// <summary>
        /// 設定中心画面_バッチ_出力フォルダ画面
        /// 設定レイアウトの高さ
        /// </summary>
        public const int CONFIGSCANRECTALAYOUTHEIGHT = 308;

        #endregion 設定中心画面_バッチ_出力フォルダ

        #region 設定中心画面_バッチ_ドキュメント

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// イメージの高さ
        /// </summary>
        public const int CONFIGMETADATARENDERHEIGHT = 140;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// イメージの幅
        /// </summary>
        public const int CONFIGMETADATARENDERWIDTH = 670;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// 文書にわたる矩形の大きさを調整
        /// </summary>
        public const int CONFIGMETADATAMINUSSIZE = 42;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// フィールド名の幅
        /// </summary>
        public const int CONFIGMETADATAFIELDNAMEWIDTH = 693;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// フィールド文字数の幅
        /// </summary>
        public const int CONFIGMETADATACHARCTERWIDTH = 838;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// METADATAの右側。
        /// </summary>
        public const int CONFIGMETADATAMETADATARIGHT = 500;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// Fiekd Typeコンボボックスの左側の余白
        /// </summary>
        public const int CONFIGMETADATAFIELDTYPEMARGIN = 8;

        /// <summary>
        /// 設定中心画面_バッチ_ドキュメント画面
        /// 選択したMetaDataの描画
        /// </summary>
        public const int CONFIGMETADATALINESTROKE = 550;

        #endregion 設定中心画面_バッチ_ドキュメント

        #endregion 設定中心心画面_バッチ

        /// <summary>
        /// 左線が存在する場合
        /// </summary>
        public const int RECTDIRECTIONUPPERLEFT = 1;

        /// <summary>
        /// 左下線が存在する場合
        /// </summary>
        public const int RECTDIRECTIONLOWERLEFT = 2;

        /// <summary>
        /// 右
        /// </summary>
        public const int RECTDIRECTIONUPPERRIGHT = 3;

        /// <summary>
        /// 右下
        /// </summary>
        public const int RECTDIRECTIONLOWERRIGHT = 4;

        /// <summary>
        /// Interval of polling to check whether dragging is still in progress.
        /// </summary>
        public const Double DRAG_POLLING_INTERVAL = 10.0;

        #region UI for Drag&Drop (Beta)

        /// <summary>
        /// Default value of Friction
        /// </summary>
        public const Double DEFAULT_FRICTION = 0.8;

        /// <summary>
        /// Minimum value of Friction
        /// </summary>
        public const Double MINIMUM_FRICTION = 0.0;

        /// <summary>
        /// Maximum value of Friction
        /// </summary>
        public const Double MAXIMUM_FRICTION = 1.0;

        #endregion UI for Drag&Drop (Beta)


        #region 設定中心心寸法
        /// <summary>
        /// Maximam of Thumbnail Viewing
        /// </summary>
        public const int MAXICONNUMBER = 100;

        /// <summary>
        /// Minimum of Thumbnail Viewing
        /// </summary>
        public const int MINICONNUMBER = 0;

        /// <summary>
        ///  画面の高さ
        /// </summary>
        public const int CONFIGTETSTRENDERHEIGHT = 140;

        /// <summary>
        /// 文書にわたる矩形の大きさを調整
        /// </summary>
        public const int CONFIGTESTRENDERWIDTH = 670;

        /// <summary>
        /// 取得情報領域の高さ
        /// </summary>
        public const int CONFIGTESTINFORMATIONHEIGHT = 160; // この値-3のListBox

        /// <summary>
        /// 取得情報状態リストの高さ
        /// </summary>
        public const int CONFIGTESTINFORMATIOLISTNHEIGHT = 63;

        /// <summary>
        /// This is a size in the same group as the 140 height and 670 width of the configuration
        /// test render. It has the same value, 40, as CONFIGNAMEMINUSSIZE.
        /// </summary>
        public const int CONFIGTESTRENDERSIZE = 40;

        #endregion 設定中心心寸法

        #region Setting

        /// <summary>
        /// Maximam of Field count
        /// </summary>
        public const int MAXFIELDCOUNTNUMBER = 20;

        /// <summary>
        /// Minimum of Field count
        /// </summary>
        public const int MINFIELDCOUNTNUMBER = 0;

        /// <summary>
        /// AlnoRix Basic Field Count
        /// </summary>
        public const Int32 BASIC_FIELD_NUMBER_MAX = 2;
        /// <summary>
        /// AlnoRix Lite Field Count
        /// </summary>
        public const Int32 LITE_FIELD_NUMBER_MAX = 1;

        #endregion Setting

        /// <summary>
        /// ファイルマッピングのアクセス権
        /// </summary>
        public const int FILE_MAP_ALL_ACCESS = 6;

        /// <summary>
        /// WM_COPYDATA
        /// </summary>
        public const int WM_COPYDATA = 0x4A;

        #region Event Viewer Define

        /// <summary>
        /// Event View Event kind
        /// </summary>
        public enum EVENT_LOG_KIND
        {

            /// <summary>
            /// Start Scan
            /// </summary>
            STARTSCAN,

            /// <summary>
            /// Delete
            /// </summary>
            DELETE,

            /// <summary>
            /// Jam emarge
            /// </summary>
            JAM,

            /// <summary>
            /// MultiFeed
            /// </summary>
            MULTIFEED,

            /// <summary>
            /// Other control
            /// </summary>
            OTHERS,

            /// <summary>
            /// Blank Page Has
            /// </summary>
            ALLPAGEBLANKSKIP,

            /// <summary>
            /// Branch Create Batch
            /// </summary>
            CREATE_BATCH,

            /// <summary>
            /// QC Start
            /// </summary>
            START_QC,

            /// <summary>
            /// QC End
            /// </summary>
            END_QC,

            /// <summary>
            /// Compose Start
            /// </summary>
            START_INDEXING,

            /// <summary>
            /// Compose End
            /// </summary>
            END_INDEXING,

            /// <summary>
            /// Release Start
            /// </summary>
            START_RELEASE,

            /// <summary>
            /// Release End
            /// </summary>
            END_RELEASE,

            /// <summary>
            /// Branch Scan Start
            /// </summary>
            START_SCAN,

            /// <summary>
            /// Branch Scan End
            /// </summary>
            END_SCAN

        }

        /// <summary>
        /// Event Message(Inform)
        /// </summary>
        public enum EVENT_LOG_MSG
        {

            /// <summary>
            /// Create new batch by scan.
            /// </summary>
            BATCH_SCAN,                                      //create a batch

            /// <summary>
            /// Insert a file to the tail of scanned document list.
            /// </summary>
            ADD_SCAN,                                        //Add Scan.

            /// <summary>
            /// Insert a file on the selected place of scanned document list.
            /// </summary>
            INSERT_SCAN,                                     //Insert Scan.

            /// <summary>
            /// Insert a file after the selected document block of scanned document list.
            /// </summary>
            ADD_DOCUMENT_SCAN,                               //Insert after the document scan.

            /// <summary>
            /// Replace a selected page block in the scanned document list with a new file.
            /// </summary>
            REPLACE_SCAN,                                    //reoplace scan.

            /// <summary>
            /// Does sample scan.
            /// The file add temporarily, and will be deleted after re-scanning.
            /// </summary>
            SAMPLE_SCAN,                                     //Sample scan...

            /// <summary>
            /// The page deletion.The file add temporarily, and will be deleted after re-scanning.
            /// </summary>
            PAGE_CUT,                                        // cut...

            /// <summary>
            /// The members of this enum have no explicit values, so each takes its position, and
            /// this one is 7. Putting a new member above it would shift the values of PAGE_DELETE,
            /// SCAN_STOPJAM and OTHER, so any stored or compared integer would change meaning.
            /// </summary>
            PAGE_DELETE,                                     //delete...

            /// <summary>
            /// cancels the scanning job to scanner.
            /// X is displayed in the middle of the method name in "Scan End" icon.
            /// </summary>
            SCAN_STOPJAM,

            /// <summary>
            /// Other
            /// </summary>
            OTHER
        } //detail display massage

        #endregion Event Viewer Define

        #region Window Mode

        /// <summary>
        /// Field(Where changes the configuring content)
        /// </summary>
        public enum FIELD_MODE
        {
            /// <summary>
            /// Change OCR/BARCODE of Batch Manager
            /// </summary>
            DEFAULT = 0x0000,

            /// <summary>
            /// Change OCR/BARCODE of Browse Window
            /// </summary>
            BROWSETOFULLPAGE = 0x0001,

            /// <summary>
            /// In Full Page View , select the item from the menu of batch manager.
            /// </summary>
            BATCHMANAGERTOFULLPAGE = 0x0002,

            /// <summary>
            /// Change OCR/BARCODE of Browse Window
            /// </summary>
            /// <remarks>20120912 Add</remarks>
            PREVIOUSNEXTDOC = 0x0003

        } // change ocr or barcode

        /// <summary>
        /// EDIT SEPARATOR
        /// </summary>
        public enum SEPARATOR_EDIT_MODE
        {
            /// <summary>
            /// Add means
            /// </summary>
            ADD = 0,

            /// <summary>
            /// Insert group means
            /// </summary>
            INSERT_GROUP = 1,

            /// <summary>
            /// Insert page means
            /// </summary>
            INSERT_PAGE = 2,

            /// <summary>
            /// EDIT means
            /// </summary>
            EDIT = 3,
        }
        /// <summary>
        /// If select image, will change status and transmit message.
        /// </summary>
        public enum IMAGE_CHANGE_MODE
        {
            /// <summary>
            /// Change Selected Page
            /// </summary>
            PAGE_CHANGE = 0,

            /// <summary>
            /// Change Selected Metadata
            /// </summary>
            FIELD_CHANGE = 1,
        }

        /// <summary>
        /// Concern pages in the printed file.
        /// </summary>
        public enum FILE_MODE
        {
            /// <summary>
            /// File Insert
            /// </summary>
            INSERTFILE = 0,

            /// <summary>
            /// File Print
            /// </summary>
            PRINT = 1,
        }

        /// <summary>
        /// DISPLAY SHARP MODE
        /// </summary>
        public enum DISPLAYSHARP_MODE
        {
            /// <summary>
            /// Shape 1
            /// </summary>
            DISPLAYSHARP1 = 0,

            /// <summary>
            /// Shape2
            /// </summary>
            DISPLAYSHARP2 = 1,

            /// <summary>
            /// Shape3
            /// </summary>
            DISPLAYSHARP3 = 2,

        }

        /// <summary>
        /// SELECT MARK(No Mark) or UN MARK(With Mark)
        /// </summary>
        public enum MARK_MODE
        {
            /// <summary>
            /// Mark page
            /// </summary>
            MARK = 0,

            /// <summary>
            /// UN Mark page
            /// </summary>
            UNMARK = 1,
        }

        /// <summary>
        /// SELECT DELETE or CUT or COPY or PASTE Split Mark Edit。
        /// </summary>
        public enum EDITDELETE_MODE
        {
            /// <summary>
            /// Delete means
            /// </summary>
            DELETE = 0,

            /// <summary>
            /// Cut Means
            /// </summary>
            CUT = 1,

            /// <summary>
            /// Copy Means
            /// </summary>
            COPY = 2,

            /// <summary>
            /// Paste Means
            /// </summary>
            PASTE = 3,

            /// <summary>
            /// Split Doc
            /// </summary>
            SPLITDOC,

            /// <summary>
            /// Merge Doc
            /// </summary>
            MERGEDOC
        }

        /// <summary>
        /// SELECT 90 degree Rotate or Roate Negative 90 degree
        /// ,Roate 180 degree Rotate imges。
        /// </summary>
        public enum EDITROTATE_MODE
        {
            /// <summary>
            /// Go right turn 90 degree
            /// </summary>
            ROTATE90 = 0,

            /// <summary>
            /// Go left turn 90 degree
            /// </summary>
            ROTATENEGATIVE90 = 1,

            /// <summary>
            /// Go right 180 degree
            /// </summary>
            ROTATE180 = 2
        }

        /// <summary>
        /// SELECT UNDO  or REDO
        /// </summary>
        public enum UNDOREDO_MODE
        {
            /// <summary>
            /// Undo
            /// </summary>
            UNDO = 0,

            /// <summary>
            /// Redo
            /// </summary>
            REDO = 1,
        }

        /// <summary>
        /// DISPLAY MODE
        /// </summary>
        public enum FITTO_MODE
        {
            /// <summary>
            /// Page shape fit display mode
            /// </summary>
            FITTOSCALE = 0,

            /// <summary>
            /// Page width fit display mode 
            /// </summary>
            FITTOWIDTH = 1,

            /// <summary>
            /// Page height gif display mode
            /// </summary>
            FITTOWHOLE = 2,

            /// <summary>
            /// Display scaling zoom
            /// </summary>
            ZOOMONRECTANGLE = 3,

            /// <summary>
            /// Mode to display arbitrary value by Movein slider
            /// </summary>
            SLIDER = 4
        }

        /// <summary>
        /// SELECT CLOSE KIND
        /// Close by Yes / No button.
        /// </summary>
        public enum COLSE_MODE
        {
            /// <summary>
            /// close means"Save"
            /// </summary>
            SAVE = 0,

            /// <summary>
            /// close means "Yes"
            /// </summary>
            YES = 1,

            /// <summary>
            /// close means"No"
            /// </summary>
            NO = 2,
        }

        /// <summary>
        /// ScanFromView mode
        /// </summary>
        public enum SCANFROMVIEW_MODE
        {
            /// <summary>
            /// From Batch Manager
            /// </summary>
            FROMBATCHMANAGER = 0,

            /// <summary>
            /// From scanned document
            /// </summary>
            FROMSCANDOCLIST = 1,

            /// <summary>
            /// From Scanning screen in the Config Test
            /// </summary>
            FROMCONFIGTEST = 2
        }

        /// <summary>
        /// Scan Mode
        /// </summary>
        public enum SCAN_MODE
        {
            /// <summary>
            /// Add scan next to selected item
            /// </summary>
            ADDSCAN =0,

            /// <summary>
            /// Assisted add scan next to selected item
            /// </summary>
            ASSISTEDADDSCAN = 1,

            /// <summary>
            /// Replace scan of selected item
            /// </summary>
            REPLACESCAN = 2,

            /// <summary>
            /// Assisted replace scan of selected item
            /// </summary>
            ASSISTEDREPLACESCAN = 3,

            /// <summary>
            /// After scan correction
            /// </summary>
            AFTERSCANCORRECTION = 4
        }

        /// <summary>
        /// view kind enum
        /// </summary>
        public enum STATUSMSGFLG
        {

            /// <summary>
            /// main-view
            /// </summary>
            MAINVIEW = 0,

            /// <summary>
            /// setting-itemview
            /// </summary>
            ITEMVIEW = 1,

            /// <summary>
            /// setting-lineview
            /// </summary>
            LINEVIEW = 2,

            /// <summary>
            /// other-view
            /// </summary>
            OTHERVIEW = 3,

            /// <summary>
            /// Nothing (empty page view)
            /// </summary>
            EMPTYVIEW = 4
        }

        /// <summary>
        /// Kind Message
        /// </summary>
        public enum MESSAGE_TYPE
        {
            /// <summary>
            /// Question
            /// </summary>
            QUESTION = 1,

            /// <summary>
            /// Warning
            /// </summary>
            WARNING = 2,

            /// <summary>
            /// ERROR
            /// </summary>
            ERROR,

            /// <summary>
            /// Information
            /// </summary>
            INFOMATION
        }

        #endregion Window Mode

        #region Status Define

        /// <summary>
        /// Page Status
        /// </summary>
        public enum PAGE_STATE
        {
            /// <summary>
            /// Normal Page
            /// </summary>
            NORMAL = 0,

            /// <summary>
            /// The first page of the batch split
            /// </summary>
            BATCH_SEP_FIRST_PAGE = 1,

            /// <summary>
            /// The first page of the document separation
            /// </summary>
            DOC_SEP_FIRST_PAGE = 2,

        } //Select Page Kind

        /// <summary>
        /// The name is spelled as it stands and is referenced that way. The values are explicit,
        /// from 0 to 3, so reordering the members does not change their numbers.
        /// </summary>
        public enum JOB_REIVEW_PROGRESS
        {
            /// <summary>
            /// Zero is what default(JOB_REIVEW_PROGRESS) gives, so a field that was never set reads
            /// as NONE.
            /// </summary>
            NONE = 0,

            /// <summary>
            /// Value 1 comes right after NONE and before DOWNLOAD_JOB.
            /// </summary>
            DOWNLOAD_PROFILE = 1,

            /// <summary>
            /// Value 2 sits between DOWNLOAD_PROFILE and REVIEW_JOB.
            /// </summary>
            DOWNLOAD_JOB = 2,

            /// <summary>
            /// Value 3 is the highest value defined.
            /// </summary>
            REVIEW_JOB = 3
        }
        #endregion Status Define

        #region Buffer Define

        /// <summary>
        ///等ファイルの拡張子
        /// </summary>
        public const string XML_EXTENSION = ".xml";
        /// <summary>
        /// Like XML_EXTENSION, each extension here includes the leading dot. That matches what
        /// Path.GetExtension returns, so the two compare directly.
        /// </summary>
        public const string PNG_EXTENSION = ".png";
        /// <summary>
        /// Kept with the dot to match DEVICEINFO, "DeviceInfo.ini", whose suffix is this same text.
        /// </summary>
        public const string INI_EXTENSION = ".ini";
        /// <summary>
        /// The dot is included, so appending this to a full file name gives a name such as
        /// "a.xml.tmp".
        /// </summary>
        public const string TMP_FILE_EXTENSION = ".tmp";
        /// <summary>
        /// The dot is included, as for the other extensions in this group.
        /// </summary>
        public const string PAV_EXTENSION = ".pav";


        /// <summary>
        /// StreamReader、StreamWriter、FileStreamのDefaultサイズ
        /// </summary>
        public const int DEFAULT_BUFFER_SIZE = 2097152;

        /// <summary>
        /// Cashサイズ
        /// </summary>
        public const int CACHE_SIZE = 16777216;

        /// <summary>
        /// Retry回数(転送中のファイルが使用不可能の時)
        /// </summary>
        public const int RETRY_FREQ = 5;
        #endregion


        #region Arire Define

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string MULTITIFFOVER2GB = "MultiTiffOver2GB";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string OVERWRITE = "OverWrite";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string SETPDFPASSWORD = "SetPDFPassword";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string FTPUPLOADFILEOVERWRITE = "FTPUploadFileOverWrite";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string FTPUPLOADFILEERR = "FTPUploadFileErr";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string FIXFILENAME = "FixFileName";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string OVERWRITETOASK = "OverWriteToAsk";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string STORAGEFILENAME = "Storage";

        /// <summary>
        /// For Error Message
        /// </summary>
        public const string SYSTEMUSERNAME = "UserName";
		/// <summary>
		/// This is a separate count from RETRY_FREQ, which is 5. Changing one does not change the
		/// other.
		/// </summary>
		public const int  MAX_TRANS_RETRY_COUNT = 10;
        #endregion Arire Define

		/// <summary>
        /// Mdify ScanSnap pro resolve problem
        /// </summary>
        public const int RELEASEAPI_START_NUM = 5;

        #region API
		/// <summary>
        /// API機能に幅はマイナスドブル方字りに
        /// 最大値と最小値を定義
        /// </summary>
        public const double SPS_DOUBLE_MINVALUE = -1.79E+308;

        /// <summary>
        /// API機能に幅はマイナスドブル方字りに
        /// 最大値と最小値を定義
        /// </summary>
        public const double SPS_DOUBLE_MAXVALUE = 1.79E+308;

        /// <summary>
        ///ウィンドウを最も直近の状態で表示し、アクティブにする。
        ///ウィンドウが最小化または最大化されている場合は、
        ///元のサイズと位置に戻る。シゼ始めるアプリケーションは最初にウィンドウを表示します。
        /// </summary>
        public const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// 最小化された最大化されたウィンドウの表示を元の大きさと位置に戻すがアクティブ化しない
        /// SW_RESTOREパラメータには、ShowWindow他を使用する場合は、ShowWindow前に
        /// SetWindowPlacementを使用することをお勧めします。ウィンドウがまだ正しく再表示されない場合があります。
        /// </summary>
        public const int SW_RESTORE = 9;

        #endregion
		/// <summary>
		/// The starting value of 150.0 equals MAXSLIDERVALUE, so the slider starts at the top of
		/// its range from MINSLIDERVALUE (0) to 150. If either limit is lowered, this value has to
		/// stay within the range.
		/// </summary>
		public const double THUMBNAIL_SLIDER_INITVALUE= 150.0;

        #region Common Define

        /// <summary>
        /// 100 * 557 文書リストの最小サイズ
        /// </summary>
        public const double MINDOCLISTSIZE = 166.0;

        /// <summary>
        /// インテクジンボダン移動時入力した領域高さが36に表示される。
        /// </summary>
        public const double NAME_DIALOG_INTERVAL = 36.0;

        /// <summary>
        /// 保存先を指定ポタン移動時入力した領域高さ216に表示される。
        /// </summary>
        public const double DESTINATION_DIALOG_INTERVAL = 216.0;

        /// <summary>
        /// CUT/DOCMERG button move
        /// </summary>
        public const double METADATA_DIALOG_INTERVAL = 396.0;

        /// <summary>
        /// The empty string.
        /// </summary>
        public const string EMPTY_STRING = "";

        /// <summary>
        /// The numbers 1 to 6.
        /// </summary>
        public const int NUM_INT_1 = 1;
        public const int NUM_INT_2 = 2;
        public const int NUM_INT_3 = 3;
        public const int NUM_INT_4 = 4;
        public const int NUM_INT_5 = 5;
        public const int NUM_INT_6 = 6;

        /// <summary>
        /// The mark of the editable string in a file name schema.
        /// </summary>
        public const string EDITABLE_MARK = "<EDITSTR>";

        /// <summary>
        /// SetWindowPos flags.
        /// </summary>
        [Flags]
        public enum SWP
        {
            NOSIZE = 0x0001,
            NOMOVE = 0x0002
        }

        /// <summary>
        /// The suspend reasons, in the order of the suspend dialog's list.
        /// </summary>
        public enum SCANSUSPEND_REASON
        {
            WillResume = 0,
            ImageQuality,
            Others
        }

        /// <summary>
        /// The thumbnail sizes of the browse view.
        /// </summary>
        public enum BROWSE_THUMBNAIL_SIZE
        {
            SMALL = 0,
            MIDDLE,
            LARGE
        }

        /// <summary>
        /// The show state of a window (showCmd of its placement, as ShowWindow takes it).
        /// </summary>
        public enum SHOWWINDOW_SWITCH
        {
            SW_HIDE = 0,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_MAXIMIZE = 3
        }

        #endregion Common Define
    }

    #endregion Class Const
}
