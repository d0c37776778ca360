using System;
using System.Diagnostics;
using System.IO;

namespace SPLiberationLib
{
    /// <summary>
    /// Appends lines to one log file; the file is opened on the first line written and kept open
    /// until Close.
    /// </summary>
    public class Logger
    {
        protected XmlLogConfig _config;
        protected StreamWriter _writer;

        public Logger(string path)
            : this(new XmlLogConfig { LogFile = path })
        {
        }

        public Logger(XmlLogConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// The class that logs through this logger; its frames are skipped when the caller is named.
        /// </summary>
        public Type DeclaredFromType { get; set; }

        public void Output(XmlLogConfig.LOGLEVEL lvl, object obj)
        {
            if (lvl < _config.Level)
            {
                return;
            }
            Write(string.Format("{0} [{1}] {2}: {3}", DateTime.Now, lvl, GetCaller(), obj));
        }

        public void Output(XmlLogConfig.LOGLEVEL lvl, string fmt, params object[] objs)
        {
            Output(lvl, (object)string.Format(fmt, objs));
        }

        /// <summary>
        /// Writes the message only when the trace log is on.
        /// </summary>
        public void Dump(string msg)
        {
            if (_config.TraceLog)
            {
                Write(string.Format("{0} {1}", DateTime.Now, msg));
            }
        }

        public void Close()
        {
            lock (this)
            {
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }
            }
        }

        protected void Write(string line)
        {
            lock (this)
            {
                if (_writer == null)
                {
                    new FileInfo(_config.LogFile).Directory.Create();
                    _writer = new StreamWriter(_config.LogFile, true);
                    _writer.AutoFlush = true;
                }
                _writer.WriteLine(line);
            }
        }

        protected string GetCaller()
        {
            foreach (StackFrame frame in new StackTrace().GetFrames())
            {
                Type t = frame.GetMethod().DeclaringType;
                if (t != typeof(Logger) && t != DeclaredFromType)
                {
                    return t == null ? frame.GetMethod().Name : t.Name + "." + frame.GetMethod().Name;
                }
            }
            return string.Empty;
        }
    }
}
