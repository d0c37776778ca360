/*
 * Provides one lazily built log4net logger that writes daily files under the shared
 * application-data folder and prunes old ones. Init stores a file-name header, and it must run
 * before the first Default access because the appender is configured only then. On that first
 * access GetLogSettings reads LogLevel and Period from the LOG section of the settings XML through
 * XmlTool, then the rolling appender is built and registered, and DeleteLogFile removes dated
 * files outside the last Period days. Later accesses return the cached logger.
 */
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Barcode
{
    /// <summary>
    /// ロガー
    /// </summary>
    public class Logger
    {
        static log4net.ILog logger = null;
        /// <summary>
        /// Defaults to Info. The settings file may replace it with 0 (Error), 1 (Info) or 2
        /// (Debug), and other values are ignored.
        /// </summary>
        private static short m_sLogLevel = (short)ConstInfo.LogLevel.Info;
        /// <summary>
        /// Number of days of logs to keep, read from Period; a value of 0 becomes 7.
        /// </summary>
        private static short m_sPeriod = 7;
        /// <summary>
        /// ログヘッダー
        /// </summary>
        private static string m_fileHeader = String.Empty;

        /// <summary>
        /// ログ応急処置
        /// </summary>
        /// <param name="fileHeader"></param>
        public static void Init(string fileHeader)
        {
            m_fileHeader = fileHeader;
        }

        /// <summary>
        /// defaultプロパティ定義
        /// </summary>
        public static log4net.ILog Default
        {
            get
            {
                // Only the first access builds the appender. logger is assigned before
                // DeleteLogFile runs, so that method's own Default.Error call returns this logger
                // instead of building another.
                if (logger == null)
                {
                    // Settings are loaded first because the threshold and the retention below
                    // depend on them.
                    GetLogSettings();
                    
                    ///<summary>ログ出力ファイル定義</summary>
                    RollingFileAppender appender = new RollingFileAppender();
                    appender.Name = "default_logger";

                    ///<summary>ログ出力LEVEL</summary>
                    switch ((ConstInfo.LogLevel)m_sLogLevel)
                    {
                        case ConstInfo.LogLevel.Error:
                            appender.Threshold = Level.Error;
                            break;
                        case ConstInfo.LogLevel.Info:
                            appender.Threshold = Level.Info;
                            break;
                        case ConstInfo.LogLevel.Debug:
                            appender.Threshold = Level.Debug;
                            break;
                    }

                    ///<summary>ログ出力フォマット</summary>
                    appender.Layout = new PatternLayout("%date [%thread] %-5level %class.%method() - %message%newline");
                    appender.ImmediateFlush = true;

                    ///<summary>ログ格納フォルダ</summary>
                    if (!string.IsNullOrWhiteSpace(ConstInfo.SettingFilesDirectory))
                    {
                        // Logs go to a log subfolder of the settings directory; the trailing
                        // separator together with StaticLogFileName false lets the date pattern
                        // supply the file name.
                        appender.File = Path.Combine(ConstInfo.SettingFilesDirectory, @"log\");
                    }
                    else
                    {
                        appender.File = @"./";
                    }

                    ///<summary>ログ出力フォルダ環境</summary>
                    appender.AppendToFile = true;
                    appender.Encoding = Encoding.UTF8;
                    appender.SecurityContext = log4net.Core.SecurityContextProvider.DefaultProvider.CreateSecurityContext(null);
                    appender.LockingModel = new FileAppender.MinimalLock();

                    ///<summary>ログファイル環境</summary>
                    if (!String.IsNullOrEmpty(m_fileHeader))
                    {
                        string headerString = string.Format(@"""{0}_""", m_fileHeader);
                        // Quoted parts are literal text in a log4net date pattern, so with header
                        // H the file is named H_yyyyMMdd.log with the current date filled in.
                        appender.DatePattern = headerString + @"yyyyMMdd"".log""";
                    }
                    else
                    {
                        appender.DatePattern = @"yyyyMMdd"".log""";
                    }

                    ///<summary>HistoryログバックアップCOUNT</summary>
                    appender.RollingStyle = RollingFileAppender.RollingMode.Date;
                    appender.StaticLogFileName = false;
                    // Rolling is by date only. MaxSizeRollBackups also receives Period, while
                    // DeleteLogFile applies the day-based cleanup itself.
                    appender.MaximumFileSize = "0";
                    appender.MaxSizeRollBackups = m_sPeriod;
                    appender.ActivateOptions();

                    // ルート構成は、このアペンダを返します。
                    log4net.Config.BasicConfigurator.Configure(appender);
                    logger = log4net.LogManager.GetLogger(appender.Name);

                    ///<summary>noticeログ削除</summary>
                    DeleteLogFile();
                }
                return logger;
            }
        }

        /// <summary>
        /// noticeログ削除
        /// </summary>
        public static void DeleteLogFile()
        {
            // Uses the same folder rule as the appender, so it prunes exactly where the logs are
            // written.
            string logFolderPath = string.Empty;
            if (!string.IsNullOrWhiteSpace(ConstInfo.SettingFilesDirectory))
            {
                logFolderPath = Path.Combine(ConstInfo.SettingFilesDirectory, @"log\");
            }
            else
            {
                logFolderPath = @"./";
            }
            
            try
            {
                if (Directory.Exists(logFolderPath))
                {
                    int logCount = m_sPeriod;

                    List<string> logNameLastSevenDay = new List<string>();
                    
                    ///<summary>最近の7日間*.logを抽出</summary>
                    for (int i = logCount - 1; i >= 0; i--)
                    {
                        DateTime dt = DateTime.Now - new TimeSpan(i, 0, 0, 0);
                        logNameLastSevenDay.Add(dt.Date.ToString("yyyyMMdd"));
                    }

                    DirectoryInfo di = new DirectoryInfo(logFolderPath);
                    FileInfo[] files = di.GetFiles();
                    string dayString = string.Empty;
                    foreach (FileInfo fi in files)
                    {
                        // The stamp is the last eight characters before the final dot, so
                        // H_yyyyMMdd.log yields its date. A name with no dot makes Substring
                        // throw, which ends the scan in the catch.
                        dayString = fi.Name.Substring(0, fi.Name.LastIndexOf("."));
                        if (dayString.Length >= 8)
                        {
                            dayString = dayString.Substring(dayString.Length - 8, 8);
                            // A file is deleted only when its stamp passes CheckLogName and is
                            // absent from the keep list; files with other name patterns are left
                            // alone.
                            if (CheckLogName(dayString) && logNameLastSevenDay.IndexOf(dayString) == -1)
                            {
                                fi.Delete();
                            }
                        }
                    }
                }
            }
            catch
            {
                Default.Error("Delete Log File Error.");
            }
        }

        #region private methods
        /// <summary>
        /// ConstructorはDefaultのプロパティを介してのみ使用可能です。
        /// </summary>
        private Logger()
        {
        }

        /// <summary>
        /// ログ設定ファイル読み込み
        /// </summary>
        private static void GetLogSettings()
        {
            var _xmlDoc = new System.Xml.XmlDocument();
            // External resources are not resolved while loading the settings file.
            _xmlDoc.XmlResolver = null;
            // The settings file sits beside the executable; if it is missing or cannot be loaded,
            // the defaults stay in place.
            string dirFile = ConstInfo.CurrentDirectory + ConstInfo.HiddenSettingFileName;
            if (File.Exists(dirFile))
            {
                try
                {
                    _xmlDoc.Load(dirFile);
                }
                catch
                {
                    _xmlDoc = null;
                    return;
                }
            }
            else
            {
                _xmlDoc = null;
                return;
            }
            List<ObjectMode> iniSettingInfoList = new List<ObjectMode>();
            iniSettingInfoList = XmlTool.Instance.GetXmlNodeValue(_xmlDoc, "LOG");
            if (iniSettingInfoList != null)
            {
                for (int k = 0; k < iniSettingInfoList.Count; k++)
                {
                    switch (iniSettingInfoList[k].strName)
                    {
                        case "LogLevel":
                            {
                                try
                                {
                                    short _sLogLevel = short.Parse(iniSettingInfoList[k].strValue);
                                    if ((_sLogLevel <= 2) && (_sLogLevel >= 0))
                                    {
                                        m_sLogLevel = _sLogLevel;
                                    }
                                }
                                catch (Exception err)
                                {
                                    // This runs while Default is still being built, so the
                                    // message goes to the debug output instead of through
                                    // Default.
                                    System.Diagnostics.Debug.WriteLine(err.Message);
                                }
                                break;
                            }

                        case "Period":
                            {
                                try
                                {
                                    // A non-numeric Period is caught and keeps the previous value.
                                    // A negative one is kept as it is and leaves the keep list
                                    // empty.
                                    m_sPeriod = short.Parse(iniSettingInfoList[k].strValue);
                                    if (m_sPeriod == 0)
                                    {
                                        m_sPeriod = 7;
                                    }
                                }
                                catch (Exception err)
                                {
                                    System.Diagnostics.Debug.WriteLine(err.Message);
                                }
                                break;
                            }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Accepts a stamp only if it is eight digits, parses to a positive number and is not
        /// greater than today's yyyyMMdd as an integer, so future-dated names are never deleted.
        /// </summary>
        private static bool CheckLogName(string strLogName)
        {
            if (strLogName.Length != 8)
            {
                return false;
            }

            int i;

            for (i = 0; i < strLogName.Length; i++)
            {
                if (!System.Text.RegularExpressions.Regex.IsMatch(strLogName, "^[0-9]*$"))
                {
                    return false;
                }
            }

            int iTemp = 0;
            try
            {
                iTemp = int.Parse(strLogName);
                if (iTemp <= 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            string strTimeValue = DateTime.Now.Date.ToString("yyyyMMdd");

            int iTimeValue = 0;
            try
            {
                iTimeValue = int.Parse(strTimeValue);
                if (iTemp > iTimeValue)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
