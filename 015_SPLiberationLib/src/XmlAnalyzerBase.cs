using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SPLiberationLib
{
    /// <summary>
    /// Base of the classes that read one kind of list from a site's web service: each child element
    /// of a response becomes a data packet, kept when DefaultFilter and every added filter pass.
    /// </summary>
    abstract public class XmlAnalyzerBase
    {
        protected WebServiceInfo _wsInfo;
        protected List<Predicate<DataPacketBase>> _filters = new List<Predicate<DataPacketBase>>();

        public XmlAnalyzerBase(string baseUrl)
            : this(new Uri(baseUrl))
        {
        }

        /// <summary>
        /// Takes the site info registered in Global.pc for this address.
        /// </summary>
        public XmlAnalyzerBase(Uri baseUrl)
            : this(Global.pc.GetWebServiceInfo(baseUrl))
        {
        }

        public XmlAnalyzerBase(WebServiceInfo wsInfo)
        {
            _wsInfo = wsInfo;
        }

        abstract protected DataPacketBase GetDataPacket(XmlNode sub);

        abstract protected void SetTableColumnDefinitions(DataTable dt);

        abstract protected bool DefaultFilter(DataPacketBase dp);

        abstract protected WRType GetWRType();

        /// <summary>
        /// Adds a filter that every packet must pass besides DefaultFilter.
        /// </summary>
        protected void AddFilter(Predicate<DataPacketBase> filter)
        {
            _filters.Add(filter);
        }

        protected void DelFilter(Predicate<DataPacketBase> filter)
        {
            _filters.Remove(filter);
        }

        /// <summary>
        /// One packet per child element of node, in document order; a null node gives an empty list.
        /// </summary>
        protected List<DataPacketBase> GetDataPackets(XmlNode node)
        {
            List<DataPacketBase> list = new List<DataPacketBase>();
            if (node == null)
            {
                return list;
            }

            foreach (XmlNode sub in node.ChildNodes)
            {
                if (sub.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                DataPacketBase dp = GetDataPacket(sub);
                if (DefaultFilter(dp) && _filters.TrueForAll(f => f(dp)))
                {
                    list.Add(dp);
                }
            }
            return list;
        }
    }
}
