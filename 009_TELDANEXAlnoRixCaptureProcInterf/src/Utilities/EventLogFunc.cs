/*
 * Writes messages to the Windows event log under a fixed source name taken from CommonFunc. The
 * single instance is created on first access of Instance. Its constructor registers the source
 * under the configured log name if the source is not yet known, so the source exists before any
 * ReportEvent call.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Data.OleDb;
using System.Data.Odbc;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// イベントログ出力用のクラスです。
    /// </summary>
    public class EventLogFunc
    {
        private static EventLogFunc instance;

        public static EventLogFunc Instance
        {
            get
            {
                // Creation is lazy, so the source check and registration run on the first call to
                // Instance rather than at startup.
                if (instance == null)
                {
                    instance = new EventLogFunc();
                }

                return instance;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private EventLogFunc()
        {
            // ログソースを作成する
            CreateLogSource();
        }

        /// <summary>
        /// ログソースを作成する。
        /// </summary>
        private void CreateLogSource()
        {
            // ログ記録先が存在しない場合
            if (!EventLog.SourceExists(CommonFunc.EVENT_LOG_SOURCE))
            {
                // ログ記録先を作成する
                EventLog.CreateEventSource(CommonFunc.EVENT_LOG_SOURCE, CommonFunc.EVENT_LOG_NAME);
            }
        }

        /// <summary>
        /// イベントログへ出力を行う
        /// </summary>
        /// <param name="message">    メッセージ</param>
        /// <param name="logType">ログの種類</param>
        public void ReportEvent(string message, DocumentTypeBean.EVENT_LOG_TYPE logType)
        {
            EventLogEntryType type = EventLogEntryType.Information;
            // Maps the application's log type to the event entry type; a value outside the three
            // cases keeps the Information default.
            switch (logType)
            {
                case Bean.DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION:
                    type = EventLogEntryType.Information;
                    break;
                case Bean.DocumentTypeBean.EVENT_LOG_TYPE.WARNING:
                    type = EventLogEntryType.Warning;
                    break;
                case Bean.DocumentTypeBean.EVENT_LOG_TYPE.ERROR:
                    type = EventLogEntryType.Error;
                    break;
            }

            // A new EventLog object is used for each message and is bound only to the source;
            // Windows routes the entry to the log that source was registered with.
            using (EventLog log = new EventLog())
            {
                // ログ記録先を設定する
                log.Source = CommonFunc.EVENT_LOG_SOURCE;

                // イベントログを出力する
                log.WriteEntry(message, type);

                // 確保したリソースを解放する
                log.Close();
                log.Dispose();
            }
        }
    }
}
