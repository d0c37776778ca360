using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SPLiberationLib
{
    /// <summary>
    /// Reads the document libraries of a site through the Lists service.
    /// </summary>
    public class DocumentsInfo : XmlAnalyzerBase
    {
        /// <summary>
        /// BaseType of document libraries.
        /// </summary>
        public static readonly string DOCUMENT_LIBRARY_BASETYPE = "1";

        public DocumentsInfo(string baseUrl) : base(baseUrl) { }

        public DocumentsInfo(Uri baseUrl) : base(baseUrl) { }

        public DocumentsInfo(WebServiceInfo wsInfo) : base(wsInfo) { }

        protected override DataPacketBase GetDataPacket(XmlNode sub)
        {
            return new DocumentInfoPacket(sub);
        }

        protected override void SetTableColumnDefinitions(DataTable dt)
        {
            dt.Columns.Add(new DataColumn(DocumentInfoPacket.COL_ID, typeof(string)));
            dt.Columns.Add(new DataColumn(DocumentInfoPacket.COL_TITLE, typeof(string)));
            dt.Columns.Add(new DataColumn(DocumentInfoPacket.COL_DOCURL, typeof(string)));
        }

        /// <summary>
        /// Keeps the document libraries that are not hidden.
        /// </summary>
        protected override bool DefaultFilter(DataPacketBase dp)
        {
            DocumentInfoPacket dip = dp as DocumentInfoPacket;
            return dip.BaseType == DOCUMENT_LIBRARY_BASETYPE && !dip.IsHidden;
        }

        protected override WRType GetWRType()
        {
            return WRType.Lists;
        }

        /// <summary>
        /// ドキュメントライブラリ一覧を取得する
        /// </summary>
        public List<DocumentInfoPacket> GetDocumentList()
        {
            ListsWR.Lists ls = _wsInfo.GetWebService(GetWRType()) as ListsWR.Lists;
            return GetDataPackets(ls.GetListCollection()).ConvertAll(dp => dp as DocumentInfoPacket);
        }

        /// <summary>
        /// One library with its current schema version.
        /// </summary>
        public DocumentInfoPacket GetDocument(string docId)
        {
            ListsWR.Lists ls = _wsInfo.GetWebService(GetWRType()) as ListsWR.Lists;
            return new DocumentInfoPacket(ls.GetList(docId));
        }
    }

    /// <summary>
    /// One list of a site, read from the attributes of its List element.
    /// </summary>
    public class DocumentInfoPacket : DataPacketBase
    {
        public static readonly string COL_ID = "ID";
        public static readonly string COL_TITLE = "Title";
        public static readonly string COL_DEFAULTVIEWURL = "DefaultViewUrl";
        public static readonly string COL_VERSION = "Version";
        public static readonly string COL_BASETYPE = "BaseType";
        public static readonly string COL_HIDDEN = "Hidden";
        public static readonly string COL_DOCURL = "DocUrl";

        protected string _id;
        protected string _title;
        protected string _defaultViewUrl;
        protected string _version;
        protected string _baseType;
        protected bool _hidden;

        public DocumentInfoPacket(XmlNode node) : base(node) { }

        public override void Init(XmlNode node)
        {
            _id = GetAttributeValue(node.Attributes[COL_ID]);
            _title = GetAttributeValue(node.Attributes[COL_TITLE]);
            _defaultViewUrl = GetAttributeValue(node.Attributes[COL_DEFAULTVIEWURL]);
            _version = GetAttributeValue(node.Attributes[COL_VERSION]);
            _baseType = GetAttributeValue(node.Attributes[COL_BASETYPE]);
            bool.TryParse(GetAttributeValue(node.Attributes[COL_HIDDEN]), out _hidden);
        }

        public override DataRow ToDataRow(DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr[COL_ID] = _id;
            dr[COL_TITLE] = _title;
            dr[COL_DOCURL] = DocUrl;
            return dr;
        }

        public string ID
        {
            get { return _id; }
        }

        public string Title
        {
            get { return _title; }
        }

        public string Version
        {
            get { return _version; }
        }

        public string BaseType
        {
            get { return _baseType; }
        }

        public bool IsHidden
        {
            get { return _hidden; }
        }

        /// <summary>
        /// The server-relative folder of the library, taken from its default view's address:
        /// "/sites/a/Shared Documents/Forms/AllItems.aspx" gives "/sites/a/Shared Documents".
        /// </summary>
        public string DocUrl
        {
            get
            {
                int index = _defaultViewUrl.IndexOf("/Forms/", StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                {
                    index = Math.Max(0, _defaultViewUrl.LastIndexOf('/'));
                }
                return _defaultViewUrl.Substring(0, index);
            }
        }
    }
}
