using System;
using System.Linq;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// 常数
    /// </summary>
    public class Const
    {
        #region Enum
        /// <summary>
        /// 对话种类
        /// </summary>
        public enum MESSAGE_TYPE
        {
            /// <summary>
            /// Numbering starts at 1, so default(MESSAGE_TYPE), which is 0, matches no member.
            /// </summary>
            QUESTION = 1,	// 问题
            WARNING = 2,	// 警告
            ERROR = 3,	// 错误
            INFOMATION = 4    // 通知
        }
        #endregion


        #region Common Variable

        /// <summary>
        /// A static field, not const, so readers see the current value after it is overwritten at
        /// run time.
        /// </summary>
        public static int MAX_DOCTYPE_NUM = 100;        // 最大文书数,	将来被设定文件中记载的数据覆盖. 预设位100,
        public static bool IsStyleChg = false;       // Trueʱ, 样式有变回, 
        public static bool IsRussian = false;       // 现在的语种是俄语
        public static bool IsArabic = false;       // 现在的语种是阿拉伯语
        public static bool IsChinese = false;       // 现在的语种是中文
        public static bool IsKorean = false;       // 现在的语种是韩语
        /// <summary>
        /// Read once, when Const is first touched, using the UI culture in effect then. A later
        /// culture change does not update it.
        /// </summary>
        public static string MSG_TITLE = Properties.Strings.MainWindowAdminTitleLite;


        /// <summary>
        /// AlnoRixCapture process name
        /// </summary>
        public static string ALNORIXCAPTURE_LOCAL = "TELDANEX.AlnoRix.Capture";
        /// <summary>
        /// AlnoRixCaptureAdmin process name
        /// </summary>
        public static string ALNORIXCAPTUREADMINTOOL_LOCAL = "TELDANEX.AlnoRix.Capture.AdminTool";

        /// <summary>
        /// AlnoRixCapture process name
        /// </summary>
        public static string ALNORIXCAPTURE = @"Global\GPFU.AlnoRix.Capture";
        /// <summary>
        /// AlnoRixCaptureAdmin process name
        /// </summary>
        public static string ALNORIXCAPTUREADMINTOOL = @"Global\GPFU.AlnoRix.Capture.AdminTool";

        /// <summary>
        /// AlnoRixCaptureSetting export process name
        /// </summary>
        public static string ALNORIXCAPTUREEXPORT = @"Global\AlnoRixCaptureSettingExport";
        /// <summary>
        /// AlnoRixCaptureSetting import process name
        /// </summary>
        public static string ALNORIXCAPTUREIMPORT = @"Global\AlnoRixCaptureSettingImport";
        /// <summary>
        /// AlnoRixCaptureSetting import process name
        /// </summary>
        public static string ALNORIXCAPTUREIMPPROC = @"Global\AlnoRixCaptureSettingImpProc";

        /// <summary>
        /// AlnoRixCaptureLite process name
        /// </summary>
        public static string ALNORIXCAPTURELITE = @"Global\GPFU.AlnoRix.Capture.Lite";
        /// <summary>
        /// AlnoRixCaptureLiteAdmin process name
        /// </summary>
        public static string ALNORIXCAPTURELITEADMINTOOL = @"Global\GPFU.AlnoRix.Capture.Lite.AdminTool";

        /// <summary>
        /// AlnoRixCaptureLiteSetting export process name
        /// </summary>
        public static string ALNORIXCAPTURELITEEXPORT = @"Global\AlnoRixCaptureLiteSettingExport";
        /// <summary>
        /// AlnoRixCaptureLiteSetting import process name
        /// </summary>
        public static string ALNORIXCAPTURELITEIMPORT = @"Global\AlnoRixCaptureLiteSettingImport";
        /// <summary>
        /// AlnoRixCaptureLiteSetting import process name
        /// </summary>
        public static string ALNORIXCAPTURELITEIMPPROC = @"Global\AlnoRixCaptureLiteSettingImpProc";

        /// <summary>
        /// Executable file name for Proc
        /// </summary>
        public const string ExeName = "TELDANEX.AlnoRix.Capture.Proc.exe";
        /// <summary>
        /// Interface dll file name for Proc
        /// </summary>
        public const string DllName = "TELDANEX.AlnoRix.Capture.Proc.Interface.dll";
        /// <summary>
        /// Configuration file name for Proc
        /// </summary>
        public const string ConfigName = "TELDANEX.AlnoRix.Capture.Proc.exe.config";

        /// <summary>
        /// License tool name
        /// </summary>
        public const string LICEXEFILENAME = "LicenseUtility.exe";

        /// <summary>
        /// Storage tool name (starts or stops the storage service, opens or closes its firewall)
        /// </summary>
        public const string STORAGETOOL_NAME = "PSCTools.exe";

        /// <summary>
        /// Help file name
        /// </summary>
        public const string HELPFILENAME = "PSC.chm";

        /// <summary>
        /// カレントディレクトリ
        /// </summary>
        public static string CurrentDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        /// <summary>
        /// Setting Files Directory
        /// </summary>
        public static string SettingFilesDirectory = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.SettingFilesDirectory;
		
        /// <summary>
        /// AlnoRix IP Label of ISIS
        /// </summary>
        public const string ALNORIX_IP_ISIS = "ALNORIX_IP";

        /// <summary>
        /// AlnoRix IP Label of TWAIN
        /// </summary>
        public const string ALNORIX_IP_TWAIN = "ALNORIX IP";

        /// <summary>
        /// iCube Pelvitia label
        /// </summary>
        public const string ICUBE_PELVITIA = "PELVITIA ";

        /// <summary>
        /// iCube Twain label
        /// </summary>
        public const string ICUBE_TWAIN_NAME = " + ICUBE";

        /// <summary>
        /// iCube ISIS label
        /// </summary>
        public const string ICUBE_ISIS_NAME = " PLUS";

        /// <summary>
        /// DeviceInfo file name
        /// </summary>
        public const string DEVICEINFO = "DeviceInfo.ini";

        /// <summary>
        /// JobControl
        /// </summary>
        public const string JOB_CONTROL = "JobControl";

        /// <summary>
        /// Auto image feature name
        /// </summary>
        public const string AUTO_IMAGE_CHECK = "AutoImageCheck";

        /// <summary>
        /// Multi feed feature name
        /// </summary>
        public const string MULTI_FEED_CHECK = "MultiFeedCheck";

        /// <summary>
        /// Configuration file name
        /// </summary>
        public const string CONFIGFILENAME = "TELDANEX.AlnoRix.Capture.exe.config";

        /// <summary>
        /// IP Addr of Storage Server
        /// </summary>
        public const string ISMYSTORAGESEVERIP = "127.0.0.1";

        /// <summary>
        /// localhost
        /// </summary>
        public const string ISMYSTORAGESEVERLOCALHOST = "localhost";

        /// <summary>
        /// Configuration file node
        /// </summary>
        public const string CONFIGFILENODE = "configuration/system.serviceModel/client";

        /// <summary>
        /// Configuration file node name for ProfileService
        /// </summary>
        public const string CONFIGFILE_WSHTTP_IPROFILE = "WSHttpBinding_IProfile";

        /// <summary>
        /// Configuration file node name for address
        /// </summary>
        public const string CONFIGFILE_ADDRESS = "address";

        /// <summary>
        /// Configuration file name
        /// </summary>
        public const string CONFIGFILE_NAME = "name";

        /// <summary>
        /// Configuration file Http
        /// </summary>
        public const string CONFIGFILE_HTTP = "http://";

        /// <summary>
        /// Configuration file ProfileService
        /// </summary>
        public const string CONFIGFILE_PROFILESERVICE = "/ProfileService.svc";

        /// <summary>
        /// Configuration file TransmissssService
        /// </summary>
        public const string CONFIGFILE_TRANSMISSSERVICE = "/TransmissionService.svc";

        /// <summary>
        /// Configuration file node name for TransmissionService
        /// </summary>
        public const string CONFIGFILE_WSHTTP_ITRANSMISSION = "WSHttpBinding_ITransmission";

        /// <summary>
        /// ISM service proxy file
        /// </summary>
        public const string STORAGEFILENAME = "Storage";

        /// <summary>
        /// Business File
        /// </summary>
        public const string CONFIGFILE_DOCTYPENAME = "DocumentTypeName";

        /// <summary>
        /// Configuration file name of root
        /// </summary>
        public const string XMLROOT_NAME = "root/Name";

        /// <summary>
        /// Configuration file value
        /// </summary>
        public const string CONFIGFILE_VALUE = "value";

        /// <summary>
        /// XML file extension
        /// </summary>
        public const string XML_EXTENSION = ".xml";

        /// <summary>
        /// png file extension
        /// </summary>
        public const string PNG_EXTENSION = ".png";

        /// <summary>
        /// ini file extension
        /// </summary>
        public const string INI_EXTENSION = ".ini";

        /// <summary>
        /// tmp file extension
        /// </summary>
        public const string TMP_FILE_EXTENSION = ".tmp";

        /// <summary>
        /// pav file extension
        /// </summary>
        public const string PAV_EXTENSION = ".pav";

        /// <summary>
        /// Buffer Size of Export
        /// </summary>
        public const int CACHE_SIZE = 8388608;

        /// <summary>
        /// 其検査回数
        /// </summary>
        public const int RETRY_FREQ = 5;

        #region Windows API

        /// <summary>
        /// WM_USER  
        /// </summary>
        public const int WM_User = 1024;

        /// <summary>
        ///  AlnoRixCaptureAdmin Message ID of scan event 
        /// </summary>
        public const int WM_EVENTSCANFORADMINTOOL = (WM_User + 8);

        /// <summary>
        /// MessageID of from AlnoRixCapture to AlnoRixCaptureAdmin ( HotKey Scan )
        /// </summary>
        public const int WM_HOTKEYSCANFORADMINTOOL = (WM_User + 9);

        /// <summary>
        /// WM_STORAGETOOL
        /// </summary>
        public const int WM_STORAGETOOL = (WM_User + 10);

        /// <summary>
        /// SW_SHOWNOACTIVATE
        /// </summary>
        public const int SW_SHOWNOACTIVATE = 4;

        /// <summary>
        /// SW_SHOW
        /// </summary>
        public const int SW_SHOW = 5;
        #endregion

        /// <summary>
        /// TOOLTIP_SHOW_TIME
        /// </summary>
        public const int TOOLTIPSHOWTIME = 10000;

		#region Install&Uninstall
		/// <summary>
		/// UpgradeCode
		/// </summary>
		public const string UPGRADECODE = "{21FA73FE-31D3-49a3-9AB5-14BD9BCB129F}";
		#endregion

        /// <summary>
        /// Japan LanguageID
        /// </summary>
        public const int JAPANLANGUAGEID = 1041;

        /// <summary>
        /// Language setting information file
        /// </summary>
        public const string SERIALIZE_FILENAME = "Serialize.dat";

        /// <summary>
        /// ScandAllDLCmd.exe 名字
        /// </summary>
        public const string SCANDALLDLCMD_NAME = "ScandAllDLCmd.exe";

        /// <summary>
        /// サンプル文書 XML一覧
        /// </summary>
        public static readonly string[] DOCTYPE_SAMPLE_XML_LIST = new string[]
        {
            DOCTYPE_SAMPLE_XML_1,
            DOCTYPE_SAMPLE_XML_2,
            DOCTYPE_SAMPLE_XML_3,
        };

        /// <summary>
        /// サンプル文書 XML・1番目
        /// </summary>
        internal const string DOCTYPE_SAMPLE_XML_1 = "DocTypeSample1.XML";

        /// <summary>
        /// サンプル文書 XML・2番目
        /// </summary>
        internal const string DOCTYPE_SAMPLE_XML_2 = "DocTypeSample2.XML";

        /// <summary>
        /// サンプル文書 XML・3番目
        /// </summary>
        internal const string DOCTYPE_SAMPLE_XML_3 = "DocTypeSample3.XML";

        /// <summary>
        /// プロセス名リスト
        /// </summary>
        public static readonly string[] PROCESS_NAME_LIST = new string[]
    {
        PROCESS_NAME,
        PROCESS_NAME_ADMIN,
        PROCESS_NAME_EXPORT,
        PROCESS_NAME_IMPORT
    };

        /// <summary>
        /// プロセス：ScandAllPro・アプリ
        /// </summary>
        public const string PROCESS_NAME = "TELDANEX.AlnoRix.Capture";

        /// <summary>
        /// プロセス：ScandAllPro・管理ツール
        /// </summary>
        public const string PROCESS_NAME_ADMIN = "TELDANEX.AlnoRix.Capture.AdminTool";

        /// <summary>
        /// プロセス：ScandAllPro・EXPORT
        /// </summary>
        public const string PROCESS_NAME_EXPORT = "PSCExport";

        /// <summary>
        /// プロセス：ScandAllPro・IMPORT
        /// </summary>
        public const string PROCESS_NAME_IMPORT = "PSCImport";

        /// <summary>
        /// ワークフォルダ名
        /// </summary>
        public const string DEFAULT_DIRECTORYNAME = "$$$ScandAllPRO$$$";

        /// <summary>
        /// 開内容
        /// </summary>
        public const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// 復元
        /// </summary>
        public const int SW_RESTORE = 9;

        #endregion

        /// <summary>
        /// 可用性ダイアログ表示までの時間
        /// </summary>
        public const double USABILITY_DIALOG_INTERVAL = 250.0;   // ms
    }
}
