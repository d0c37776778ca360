using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SPLiberationLib
{
    /// <summary>
    /// Reads the columns of a site content type through the Webs service.
    /// </summary>
    public class SiteColumnsInfo : XmlAnalyzerBase
    {
        public SiteColumnsInfo(string baseUrl) : base(baseUrl) { }

        public SiteColumnsInfo(Uri baseUrl) : base(baseUrl) { }

        public SiteColumnsInfo(WebServiceInfo wsInfo) : base(wsInfo) { }

        protected override DataPacketBase GetDataPacket(XmlNode sub)
        {
            return ColumnsInfo.ColumnGetDataPacket(sub);
        }

        protected override void SetTableColumnDefinitions(DataTable dt)
        {
            ColumnsInfo.ColumnSetTableColumnDefinitions(dt);
        }

        /// <summary>
        /// Hidden fields are left out, as in the library field list.
        /// </summary>
        protected override bool DefaultFilter(DataPacketBase dp)
        {
            return !(dp as ColumnInfoPacket).IsHidden;
        }

        protected override WRType GetWRType()
        {
            return WRType.Webs;
        }

        /// <summary>
        /// コンテンツタイプの列一覧を取得する
        /// </summary>
        public List<ColumnInfoPacket> GetContentTypeColumnList(string contentTypeId)
        {
            WebsWR.Webs webs = _wsInfo.GetWebService(GetWRType()) as WebsWR.Webs;
            XmlNode ctNode = webs.GetContentType(contentTypeId);
            return GetDataPackets(ctNode.SelectSingleNode("./x:Fields", Global.xnm)).ConvertAll(ColumnsInfo.ConvFunc);
        }
    }
}
