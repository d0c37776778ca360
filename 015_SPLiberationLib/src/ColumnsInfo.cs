using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SPLiberationLib
{
    /// <summary>
    /// Reads the columns of a document library's content type through the Lists service; the
    /// packet and table helpers are shared with the other column readers.
    /// </summary>
    public class ColumnsInfo : XmlAnalyzerBase
    {
        public ColumnsInfo(string baseUrl) : base(baseUrl) { }

        public ColumnsInfo(Uri baseUrl) : base(baseUrl) { }

        public ColumnsInfo(WebServiceInfo wsInfo) : base(wsInfo) { }

        protected override DataPacketBase GetDataPacket(XmlNode sub)
        {
            return ColumnGetDataPacket(sub);
        }

        protected override void SetTableColumnDefinitions(DataTable dt)
        {
            ColumnSetTableColumnDefinitions(dt);
        }

        /// <summary>
        /// Keeps the columns a user can see and fill in.
        /// </summary>
        protected override bool DefaultFilter(DataPacketBase dp)
        {
            ColumnInfoPacket cip = dp as ColumnInfoPacket;
            return !cip.IsReadOnly && !cip.IsHidden && !cip.IsHiddenGroup;
        }

        protected override WRType GetWRType()
        {
            return WRType.Lists;
        }

        public static DataPacketBase ColumnGetDataPacket(XmlNode sub)
        {
            return new ColumnInfoPacket(sub);
        }

        /// <summary>
        /// The eleven columns that ColumnInfoPacket.ToDataRow fills.
        /// </summary>
        public static void ColumnSetTableColumnDefinitions(DataTable dt)
        {
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_ID, typeof(string)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_TYPE, typeof(ColumnInfoPacket.ColType)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_NAME, typeof(string)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_DISPLAYNAME, typeof(string)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_AUTHORINGINFO, typeof(string)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_SOURCEID, typeof(string)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_READONLY, typeof(bool)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_GROUP, typeof(string)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_FROMBASETYPE, typeof(bool)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_ALLOWDELETION, typeof(bool)));
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_HIDDEN, typeof(bool)));
        }

        public static ColumnInfoPacket ConvFunc(DataPacketBase value)
        {
            return value as ColumnInfoPacket;
        }

        /// <summary>
        /// The columns of the library's content type named contentTypeName (the library's title when
        /// empty), or null when the library has no such content type.
        /// </summary>
        public List<ColumnInfoPacket> GetColumnList(DocumentInfoPacket dip, string contentTypeName)
        {
            ContentsInfoForDoc contentsInfoFD = new ContentsInfoForDoc(_wsInfo);
            ContentInfoPacket cip = contentsInfoFD.GetContentType(dip.ID, contentTypeName == "" ? dip.Title : contentTypeName);
            if (cip == null)
            {
                return null;
            }

            ListsWR.Lists ls = _wsInfo.GetWebService(GetWRType()) as ListsWR.Lists;
            XmlNode ctNode = ls.GetListContentType(dip.ID, cip.ID);
            return GetDataPackets(ctNode.SelectSingleNode("./x:Fields", Global.xnm)).ConvertAll(ConvFunc);
        }
    }
}
