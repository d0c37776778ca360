/*
 * Supplies one shared log4net logger that writes to daily files and removes old daily files. On
 * the first access to Default, the level and the number of days to keep are read from the LOG
 * section of the hidden settings XML file. A rolling appender is then built from them and
 * registered, and files older than the retention window are deleted. Init sets an optional
 * file-name prefix and only has effect when called before that first access, because the logger is
 * built once and kept in a static field. Settings that are missing or unreadable leave the
 * defaults: Info level and seven days.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Config;
using log4net.Repository.Hierarchy;
using log4net.Layout;
using System.Security.Permissions;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public class LoggerPSC
    {
        /// <summary>
        /// ログ
        /// </summary>
        private static ILog logger = null;
        /// <summary>
        /// Log level code: 0 means Error, 1 Info, 2 Debug; GetLogSettings accepts only these three.
        /// </summary>
        private static short m_sLogLevel = 1;
        /// <summary>
        /// Days of log files to keep; DeleteLogFile keeps the files dated today and the days before
        /// it, up to this count.
        /// </summary>
        private static short m_sPeriod = 7;
        private static string m_fileHeader = string.Empty;

        public static void Init(string fileHeader)
        {
            m_fileHeader = fileHeader;
        }

        /// <summary>
        /// ログオブジェクトの取得
        /// </summary>
        public static ILog Default
        {
            get
            {
                // All the setup below runs once; later calls return the stored logger without
                // reading the settings again.
                if (logger == null)
                {
                    //ログ設定情報取得
                    GetLogSettings();

                    RollingFileAppender rfal = new RollingFileAppender();
                    //名前定義
                    rfal.Name = "default_logger";
                    // output 
                    switch (m_sLogLevel)
                    {
                        case 0:
                            rfal.Threshold = Level.Error;
                            break;
                        case 1:
                            rfal.Threshold = Level.Info;
                            break;
                        case 2:
                            rfal.Threshold = Level.Debug;
                            break;
                        default:
                            break;
                    }
                    //output format
                    rfal.Layout = new PatternLayout("%date [%thread] %-5level %class.%method() - %message%newline");
                    rfal.ImmediateFlush = true;
                    if (!string.IsNullOrWhiteSpace(CommonFunc.SettingFilesDirectory))
                    {
                        // Files go to a log folder under the settings directory, or to the working
                        // directory when no settings directory is set; DeleteLogFile uses the same
                        // rule, so it sweeps the folder written here.
                        rfal.File = Path.Combine(CommonFunc.SettingFilesDirectory, "log" + @"\");
                    }
                    else
                    {
                        rfal.File = "./";
                    }

                    rfal.AppendToFile = true;
                    rfal.Encoding = System.Text.Encoding.UTF8;
                    //hActorによる動作タイムアウトエラーが発生することがあるため対応 2016/03/09
                    rfal.SecurityContext = log4net.Core.SecurityContextProvider.DefaultProvider.CreateSecurityContext(null);
                    // MinimalLock opens the file only for each write, so other processes can use
                    // the same file between entries.
                    rfal.LockingModel = new FileAppender.MinimalLock();

                    if(!string.IsNullOrEmpty(m_fileHeader))
                    {
                        // The prefix is wrapped in quotes so the date formatter copies it
                        // literally; a prefix of Proc gives file names like Proc_yyyyMMdd.log,
                        // with the date filled in.
                        string tempHeader = String.Format("\"{0}_\"", m_fileHeader);
                        rfal.DatePattern = tempHeader + "yyyyMMdd\".log\"";
                    }
                    else
                    {
                        rfal.DatePattern = "yyyyMMdd\".log\"";
                    }

                    rfal.RollingStyle = RollingFileAppender.RollingMode.Date;
                    // With a non-static name the date pattern is appended to the File path, so
                    // each day writes its own file in the log folder.
                    rfal.StaticLogFileName = false;
                    rfal.MaximumFileSize = "0";
                    rfal.MaxSizeRollBackups = m_sPeriod;
                    // 動作の適用 
                    rfal.ActivateOptions();
                    // The appender is attached to the root of the log4net repository, so the named
                    // logger fetched below inherits it.
                    BasicConfigurator.Configure(rfal);

                    // Old dated files are pruned right after this, and only once per process, when
                    // the logger is first built.
                    logger = LogManager.GetLogger(rfal.Name);
                    //指定時間を超えて保持していたログファイルが削除
                    DeleteLogFile();
                }
                return logger;
            }
        }

        private LoggerPSC()
        {
        }
        /// <summary>
        /// ログ設定情報取得
        /// </summary>
        static private void GetLogSettings()
        {
            XmlDocument obj = new XmlDocument();

            // hidefileのフルパスを取得
            string strSetupPath = CommonFunc.CurrentDirectory + CommonFunc.HiddenSettingFileName;

            //ファイルが無い場合
            if (!File.Exists(strSetupPath))
            {
                // With no settings file the current defaults stay in force.
                obj = null;
                return;
            }
            //ファイルの読み込みを行う
            try
            {
                obj.Load(strSetupPath);
            }
            catch
            {
                obj = null;
                return;
            }
            //指定したタグの取得
            List<ObjectMode> objArray = new List<ObjectMode>();
            // The LOG tag yields name/value pairs; only LogLevel and Period are used, and other
            // names are ignored.
            objArray = XmlTool.Instance.GetXmlNodeValue(obj, "LOG");
            if (objArray != null)
            {
                for (Int32 i = 0; i < objArray.Count; i++)
                {
                    switch (objArray[i].strName)
                    {
                        case "LogLevel":
                            {
                                try
                                {
                                    Int16 iLoglevel = Int16.Parse(objArray[i].strValue);

                                    // An out-of-range number such as 3 is ignored and the previous
                                    // level stays.
                                    if (iLoglevel <= 2 && iLoglevel >= 0)
                                    {
                                        m_sLogLevel = iLoglevel;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The logger is not built yet here: logging through Default would come back to this method.
                                    System.Diagnostics.Trace.TraceError(ex.Message);
                                }
                                break;
                            }
                        case "Period":
                            {
                                try
                                {
                                    m_sPeriod = Int16.Parse(objArray[i].strValue);
                                    // Zero is replaced by the seven-day default; a value that
                                    // fails to parse leaves the previous value.
                                    if(m_sPeriod == 0)
                                    {
                                        m_sPeriod = 7;     //ゼロの場合は既定の保存期間（7日）
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The logger is not built yet here: logging through Default would come back to this method.
                                    System.Diagnostics.Trace.TraceError(ex.Message);
                                }
                                break;
                            }

                    }
                }
            }
        }

        /// <summary>
        /// ログファイルの削除
        /// </summary>
        public static void DeleteLogFile()
        {
            string strLogPath = String.Empty; //ログパス

            //ログ出力先パス
            if (!string.IsNullOrWhiteSpace(CommonFunc.SettingFilesDirectory))
            {
                strLogPath = Path.Combine(CommonFunc.SettingFilesDirectory, "log" + @"\");
            }
            else
            {
                strLogPath = "./";
            }

            try
            {

                //ログファイルが存在するかどうかチェックする
                if (Directory.Exists(strLogPath))
                {
                    // For a period of 7 the loop below lists today and the six days before it as
                    // yyyyMMdd strings; only files with those dates survive.
                    int days = m_sPeriod;
                    List<string> fileNameList = new List<string>();
                    //指定時間より前の日付を名称として格納する
                    for (int i = days - 1; i >= 0; i--)
                    {
                        DateTime dt = DateTime.Now - new TimeSpan(i, 0, 0, 0);
                        fileNameList.Add(dt.Date.ToString("yyyyMMdd"));
                    }
                    DirectoryInfo dir = new DirectoryInfo(strLogPath);
                    foreach (FileInfo file in dir.GetFiles())
                    {
                        // The date is taken as the last eight characters of the name before its
                        // final dot, so both Proc_yyyyMMdd.log and a bare yyyyMMdd.log work. A
                        // name with no dot makes Substring throw, and the empty catch below then
                        // ends the sweep for the remaining files, as does a failed delete.
                        string shortStr = file.Name.Substring(0, file.Name.LastIndexOf("."));

                        if(shortStr.Length >= 8)
                        {
                            shortStr = shortStr.Substring(shortStr.Length - 8, 8);
                            // Any file in the folder whose stem ends in such a number is a
                            // candidate, not only files this appender wrote.
                            if(CheckLogName(shortStr))
                            {
                                if(fileNameList.IndexOf(shortStr) == -1)
                                {
                                    file.Delete();
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
            }
        }
        //ログの正しいかのチェック
        private static bool CheckLogName(string strLogName)
        {
            //長さ不正
            if (strLogName.Length != 8)
            {
                return false;
            }

            //日付として有効でない
            for (int i = 0; i < strLogName.Length; i++)
            {
                if (!Regex.IsMatch(strLogName, @"^[0-9]*$"))
                {
                    return false;
                }
            }
            // The eight characters are compared as a number, so this check rejects only zero and
            // values above today's yyyyMMdd; month and day are not checked, so 12345678 passes.
            int intLogName = 0;
            string strNow;

            try
            {
                intLogName = int.Parse(strLogName);

                if (intLogName <= 0)
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }

            DateTime theday = DateTime.Now;
            strNow = theday.Date.ToString("yyyyMMdd");
            int intNow = 0;
            try
            {
                intNow = int.Parse(strNow);

                //未来の日付
                if (intLogName > intNow)
                {
                    // A stem dated after today is not treated as a log name, so such files are
                    // never deleted.
                    return false;
                }


            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
