/*
 * Abstract base for data packets built from an XmlNode. The constructor hands the node to the
 * derived Init and then writes every public property of the finished object to a trace log by
 * reflection. Subclasses also turn themselves into a DataRow of a given DataTable.
 */
using System;
using System.Data;
using System.Xml;

namespace SPLiberationLib
{
    abstract public class DataPacketBase
    {
        public DataPacketBase(XmlNode node)
        {
            // Init is a virtual call made from the base constructor, so it runs before the derived
            // constructor body; values set in that body are neither visible to Init nor included
            // in the logged output.
            Init(node);

            InfoOutput();
        }

        abstract public void Init(XmlNode node);

        public static string GetAttributeValue(XmlAttribute attr)
        {
            // A missing attribute yields an empty string instead of throwing, so optional
            // attributes can be read without null checks.
            if (attr == null) return string.Empty;
            return attr.Value;
        }

        public static string GetTextNodeValue(XmlNode node)
        {
            if (node == null) return string.Empty;
            return node.InnerText;
        }

        protected void InfoOutput()
        {
            XmlLogConfig xlc = new XmlLogConfig {LogFile = Global.APP_FOLDER + "IDInfoCollection.trace.log",
                TraceLog = Global.userSettings.LogConfig.TraceLog };
            Logger lg = new Logger(xlc);
            Type t = this.GetType();
            System.Reflection.PropertyInfo[] pis = t.GetProperties();
            string msg = string.Empty;
            foreach (System.Reflection.PropertyInfo i in pis)
            {
                try
                {
                    // Each property is appended as "Name=value, "; a getter that throws is
                    // skipped, so one failing property does not stop the rest being logged.
                    msg += string.Format("{0}={1}, ", i.Name, i.GetValue(this, null));
                }
                catch (Exception)
                {
                    //ignore exception
                }
            }
            lg.Dump(msg);
            lg.Close();
        }

        public abstract DataRow ToDataRow(DataTable dt);
        protected string IDInfoMsgFmt(string msg)
        {
            // Prefixes the message with the current local time in the default DateTime format.
            return string.Format("{0} {1}", DateTime.Now.ToString(), msg);
        }
    }
}
