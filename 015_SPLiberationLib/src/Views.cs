/*
 * Reads and updates list views through the Views web service. ViewsInfo plugs into
 * XmlAnalyzerBase: GetDataPacket turns each view XML node into a ViewInfoPacket,
 * SetTableColumnDefinitions declares the matching DataTable columns, and DefaultFilter accepts
 * every packet. GetViewList fetches the view collection for a document id and casts the packets
 * back. GetDefaultViewList registers GetDefaultViewFilter, which returns true only for views
 * marked as default, around one such call. UpdateView sends a new field list for a named view.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Web.Services.Protocols;

namespace SPLiberationLib
{
    public class ViewsInfo : XmlAnalyzerBase
    {
        public ViewsInfo(string baseUrl) : base(baseUrl)
        {
        }

        public ViewsInfo(Uri baseUrl) : base(baseUrl)
        {
        }

        public ViewsInfo(WebServiceInfo wsInfo) : base(wsInfo)
        {
        }

        /// <summary>
        /// Each XML node handed to this override becomes a ViewInfoPacket.
        /// </summary>
        protected override DataPacketBase GetDataPacket(XmlNode sub)
        {
            return new ViewInfoPacket(sub);
        }

        /// <summary>
        /// The column names are ViewInfoPacket's constants, the same keys that ToDataRow writes, so
        /// the two must stay in step.
        /// </summary>
        protected override void SetTableColumnDefinitions(DataTable dt)
        {
            dt.Columns.Add(new DataColumn(ViewInfoPacket.COL_NAME, typeof(string)));
            dt.Columns.Add(new DataColumn(ViewInfoPacket.COL_DEFAULTVIEW, typeof(bool)));
            dt.Columns.Add(new DataColumn(ViewInfoPacket.COL_DISPLAYNAME, typeof(string)));
        }

        /// <summary>
        /// Returns true for every packet, so this filter rejects none.
        /// </summary>
        protected override bool DefaultFilter(DataPacketBase dp)
        {
            return true;
        }

        /// <summary>
        /// Casts with as, so a packet of another type makes vip null and throws on the next line.
        /// </summary>
        protected bool GetDefaultViewFilter(DataPacketBase dp)
        {
            ViewInfoPacket vip = dp as ViewInfoPacket;
            return vip.DefaultView;
        }

        protected override WRType GetWRType()
        {
            return WRType.Views;

        }

        public List<ViewInfoPacket> GetViewList(string docId)
        {
            // The service object for WRType.Views is cast with as. A different service type gives
            // null, and the next call then throws.
            ViewsWR.Views views = _wsInfo.GetWebService(GetWRType()) as ViewsWR.Views;

            List<DataPacketBase> dpList = GetDataPackets(views.GetViewCollection(docId));

            // ConvFunc casts each packet with as, so any packet that is not a ViewInfoPacket
            // becomes null in the result.
            return dpList.ConvertAll(ConvFunc);
        }

        public List<ViewInfoPacket> GetDefaultViewList(string docId)
        {
            List<ViewInfoPacket> views = null;
            // The filter is added for the duration of a single call and removed even if
            // GetViewList throws.
            AddFilter(GetDefaultViewFilter);
            try
            {
                views = GetViewList(docId);
            }
            finally
            {
                DelFilter(GetDefaultViewFilter);
            }

            return views;
        }

        public void UpdateView(string docId, string viewName, List<string> columnNames)
        {
            ViewsWR.Views views = _wsInfo.GetWebService(GetWRType()) as ViewsWR.Views;
            XmlNode columnXmlNode = CommonFuncs.CreateViewFields(columnNames);
            // Only the view fields node is passed, and every other argument is null.
            views.UpdateView(docId, viewName, null, null, columnXmlNode, null, null, null);
        }

        /// <summary>
        /// Maps each column packet to its Name and reuses the string overload.
        /// </summary>
        public void UpdateView(string docId, string viewName, List<ColumnInfoPacket> columnInfos)
        {
            List<string> columnNames = columnInfos.ConvertAll(ColumnInfoPacketToString);
            UpdateView(docId, viewName, columnNames);
        }

        protected string ColumnInfoPacketToString(ColumnInfoPacket cip)
        {
            return cip.Name;
        }

        protected ViewInfoPacket ConvFunc(DataPacketBase value)
        {
            return value as ViewInfoPacket;
        }
    }

    public class ViewInfoPacket : DataPacketBase
    {
        /// <summary>
        /// Each of these names serves both as an XML attribute name in Init and as a DataTable
        /// column name.
        /// </summary>
        public static readonly string COL_NAME = "Name";
        public static readonly string COL_DEFAULTVIEW = "DefaultView";
        public static readonly string COL_DISPLAYNAME = "DisplayName";

        public ViewInfoPacket(XmlNode node) : base(node)
        {
        }

        public override void Init(XmlNode node)
        {
            _name = GetAttributeValue(node.Attributes[COL_NAME]);
            // TryParse accepts True or False in any letter case. A missing or unparsable attribute
            // leaves _bDefaultView false, because TryParse sets it to false on failure.
            bool.TryParse(GetAttributeValue(node.Attributes[COL_DEFAULTVIEW]), out _bDefaultView);
            _displayName = GetAttributeValue(node.Attributes[COL_DISPLAYNAME]);
        }

        public override DataRow ToDataRow(DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr[COL_NAME] = _name;
            dr[COL_DEFAULTVIEW] = _bDefaultView;
            dr[COL_DISPLAYNAME] = _displayName;

            return dr;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public bool DefaultView
        {
            get
            {
                return _bDefaultView;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }

        protected string _name;
        protected bool _bDefaultView;
        protected string _displayName;
    }
}
