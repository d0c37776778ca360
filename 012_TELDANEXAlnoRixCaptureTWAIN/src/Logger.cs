using log4net;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// ロガー
    /// </summary>
    /// <remarks>
    /// The TWAIN library runs inside the scan process, so it writes through the logger that the
    /// process configures ("default_logger"); it sets up no appender of its own.
    /// </remarks>
    internal static class Logger
    {
        /// <summary>
        /// Name of the logger the host process configures.
        /// </summary>
        private const string LoggerName = "default_logger";

        /// <summary>
        /// ログオブジェクトの取得
        /// </summary>
        public static ILog Default
        {
            get { return LogManager.GetLogger(LoggerName); }
        }
    }
}
