/*
 * Exposes one static Logger through level-named methods, so any code can log without holding a
 * logger. One of the StartLogger overloads must run first. Until then _logger is null and every
 * output method throws NullReferenceException. EndLogger closes the current logger.
 */
namespace SPLiberationLib
{
    public class LogManager
    {
        private static Logger _logger;

        public static void StartLogger(string path)
        {
            _logger = new Logger(path);
            _logger.DeclaredFromType = typeof(LogManager);
        }

        /// <summary>
        /// Reads the log configuration from Global.userSettings.LogConfig, so the user settings
        /// must be loaded before this call.
        /// </summary>
        public static void StartLogger()
        {
            _logger = new Logger(Global.userSettings.LogConfig);
            _logger.DeclaredFromType = typeof(LogManager);
        }

        public static void EndLogger()
        {
            _logger.Close();
        }

        public static void debug(object obj)
        {
            _logger.Output(XmlLogConfig.LOGLEVEL.DEBUG, obj);
        }

        public static void info(object obj)
        {
            _logger.Output(XmlLogConfig.LOGLEVEL.INFO, obj);
        }

        public static void warn(object obj)
        {
            _logger.Output(XmlLogConfig.LOGLEVEL.WARN, obj);
        }

        public static void error(object obj)
        {
            _logger.Output(XmlLogConfig.LOGLEVEL.ERROR, obj);
        }

        public static void fatal(object obj)
        {
            _logger.Output(XmlLogConfig.LOGLEVEL.FATAL, obj);
        }

        public static void trace(object obj)
        {
            _logger.Output(XmlLogConfig.LOGLEVEL.TRACE, obj);
        }

        /// <summary>
        /// Unlike the single-object level methods, this one takes a format string and its arguments
        /// and passes both to Output at the given level.
        /// </summary>
        public static void write(XmlLogConfig.LOGLEVEL lvl, string fmt, params object[] objs)
        {
            _logger.Output(lvl, fmt, objs);
        }
    }
}
