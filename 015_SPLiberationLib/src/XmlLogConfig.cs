namespace SPLiberationLib
{
    /// <summary>
    /// Log settings stored in the user settings: the file, the lowest level written and whether
    /// trace dumps are written.
    /// </summary>
    public class XmlLogConfig
    {
        public enum LOGLEVEL
        {
            TRACE,
            DEBUG,
            INFO,
            WARN,
            ERROR,
            FATAL,
        }

        public XmlLogConfig()
        {
            LogFile = Global.APP_FOLDER + Global.DEFAULT_APP_LOGNAME;
            Level = LOGLEVEL.INFO;
            TraceLog = false;
        }

        /// <summary>
        /// Full path of the log file.
        /// </summary>
        public string LogFile { get; set; }

        /// <summary>
        /// Messages below this level are not written.
        /// </summary>
        public LOGLEVEL Level { get; set; }

        /// <summary>
        /// Whether Logger.Dump writes anything.
        /// </summary>
        public bool TraceLog { get; set; }
    }
}
