/*
 * Lists, looks up, creates, changes and deletes site-level content types through the Webs web
 * service, mapping its XML answers onto ContentInfoPacket objects and a four-column table. The
 * static packet and schema hooks are shared with ContentsInfoForDoc. GetContentType fills
 * _contentTypeForDocId and _docName and registers FindContentTypeFilter around one
 * GetContentTypeList call, then clears them, so that filter has valid state only during that call.
 * Each other method fetches the Webs proxy from _wsInfo and makes a single service call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SPLiberationLib {
    public class ContentsInfo:XmlAnalyzerBase {
        /// <summary>
        /// Used as the parent ID when a content type is created, and as the base ID when a
        /// library's types are listed.
        /// </summary>
        public static readonly string DefaultBaseContentType = "0x0101";

        protected string _docName;

        public ContentsInfo(string baseUrl)
            : base(baseUrl) {
        }

        public ContentsInfo(System.Uri baseUrl)
            : base(baseUrl) {
        }

        public ContentsInfo(WebServiceInfo wsInfo)
            : base(wsInfo) {
        }

        /// <summary>
        /// Full content type ID that packets are matched against; it is set only while
        /// GetContentType runs.
        /// </summary>
        protected string _contentTypeForDocId;

        protected override DataPacketBase GetDataPacket(XmlNode sub) {
            return ContentGetDataPacket(sub);
        }

        protected override void SetTableColumnDefinitions(DataTable dt) {
            ContentSetTableColumnDefinitions(dt);
        }

        public static DataPacketBase ContentGetDataPacket(XmlNode sub) {
            return new ContentInfoPacket( sub);
        }

        public static void ContentSetTableColumnDefinitions(DataTable dt) {
            dt.Columns.Add(new DataColumn(ContentInfoPacket.COL_ID, typeof(string)));
            dt.Columns.Add(new DataColumn(ContentInfoPacket.COL_NAME, typeof(string)));
            dt.Columns.Add(new DataColumn(ContentInfoPacket.COL_DESCRIPTION, typeof(string)));
            dt.Columns.Add(new DataColumn(ContentInfoPacket.COL_BESTMATCH, typeof(bool)));
        }

        protected override bool DefaultFilter(DataPacketBase dp) {
            return true;
        }

        protected bool FindContentTypeFilter(DataPacketBase dp) {
            // A packet matches when the requested ID begins with the packet's ID and the names are
            // equal. With _contentTypeForDocId "0x0101ABCD", a packet with ID "0x0101" and Name
            // equal to _docName passes, but one with ID "0x0120" does not.
            var data = dp as ContentInfoPacket;
            return _contentTypeForDocId.StartsWith(data.ID) && data.Name==_docName;
        }

        /// <summary>
        /// WebServiceRequest のタイプを取得する
        /// </summary>
        protected override WRType GetWRType() {
            return WRType.Webs;
        }

        /// <summary>
        /// コンテンツタイプ情報一覧を取得する
        /// </summary>
        /// <returns>コンテンツタイプ情報一覧</returns>
        public List<ContentInfoPacket> GetContentTypeList() {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            var datPackets = GetDataPackets(webs.GetContentTypes());
            // ConvertAll with ConvFunc changes only the element type; an element that is not a
            // ContentInfoPacket becomes null instead of being dropped.
            return datPackets.ConvertAll(ConvFunc);
        }

        public ContentInfoPacket GetContentType(string contentTypeForDocId, string docName) { 
            List<ContentInfoPacket> resultList = null;
            // The filter inputs are kept in fields because the filter delegate receives only the
            // packet.
            _contentTypeForDocId = contentTypeForDocId;
            _docName = docName;
            // The filter is added before listing and removed after, even if GetContentTypeList
            // throws.
            AddFilter(FindContentTypeFilter);
            try {
                resultList = GetContentTypeList();
            } finally {
                DelFilter(FindContentTypeFilter);
                _contentTypeForDocId = null;
                _docName = null;
            }
            // Only the first remaining entry is returned, even if several match; an empty list
            // gives null, not an exception.
            if (resultList.Count > 0) {
                return resultList[0];
            }
            return null;
        }


        protected ContentInfoPacket ConvFunc(DataPacketBase value) {
            return value as ContentInfoPacket;
        }

        /// <summary>
        /// 新しいコンテンツタイプを作成
        /// create contenttype wrapper
        /// </summary>
        /// <param name="contentTypeName">任意の文字列</param>
        /// <param name="description">説明文</param>
        /// <returns>新規に作成したCTのID</returns>
        public string CreateContentType(string contentTypeName, string description) {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            var document = new XmlDocument();
            // FieldRefs is sent empty, so columns have to be attached afterwards through
            // AddContentTypeColumns.
            var fieldRefsNode = document.CreateNode(XmlNodeType.Element, "FieldRefs", "");
            var ctNode = document.CreateNode(XmlNodeType.Element, "ContentType", "");
            var descAttr = document.CreateAttribute("Description");
            descAttr.Value = description;
            ctNode.Attributes.Append(descAttr);
            // The new type is derived from DefaultBaseContentType, and the string the service
            // returns is passed straight back as the new ID.
            return webs.CreateContentType(contentTypeName, DefaultBaseContentType, fieldRefsNode, ctNode);
        }

        /// <summary>
        /// コンテンツタイプの削除
        /// delete contenttype wrapper
        /// </summary>
        /// <param name="contentTypeId">消したいCTのID</param>
        public void DeleteContentType(string contentTypeId) {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            webs.DeleteContentType(contentTypeId);
        }

        /// <summary>
        /// 名と説明文を変更する
        /// </summary>
        /// <param name="contentTypeId">変更したいCTのID</param>
        /// <param name="newContentTypeName">新しい名前。ただし無指定にしたい場合はnull</param>
        /// <param name="newDescription">新しい説明文。ただし無指定にしたい場合はnull</param>
        public void UpdateContentType(string contentTypeId, string newContentTypeName, string newDescription) {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            // Per the parameter docs, a null name or description leaves that value unspecified;
            // the three trailing nulls send no field changes.
            var node = CommonFuncs.CreateUpdateInfoXml(CommonFuncs.XmlType.Content, newContentTypeName, newDescription);
            webs.UpdateContentType(contentTypeId, node, null,null,null);
        }

        /// <summary>
        /// 指定されたカラムをコンテンツタイプに適用する。
        /// </summary>
        /// <param name="contentTypeId">CTのID</param>
        /// <param name="addList">カラムのリスト</param>
        public void AddContentTypeColumns(string contentTypeId, List<ColumnInfoPacket> addList) {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            // Field additions go in the third argument, and the update info is built with a null
            // name and description so that only the columns change.
            var resultNode = webs.UpdateContentType(contentTypeId
                , CommonFuncs.CreateUpdateInfoXml(CommonFuncs.XmlType.Content, null, null)
                , CommonFuncs.CreateColumnXmlInfo(CommonFuncs.XmlType.Content, addList, ColumnInfoPacket.Oper.Add)
                , null, null);
            // The reply's NewFields/Method elements are handed to SetResultInfo together with
            // addList; the x prefix resolves through Global.xnm.
            CommonFuncs.SetResultInfo(addList, resultNode.SelectNodes("./x:NewFields/x:Method", Global.xnm));
        }

        /// <summary>
        /// 指定されたカラムをコンテンツタイプから削除する。
        /// </summary>
        /// <param name="contentTypeId">CTのID</param>
        /// <param name="deleteList">カラムのリスト</param>
        public void DeleteContentTypeColumns(string contentTypeId, List<ColumnInfoPacket> deleteList) {
            var webs = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.WebsWR.Webs;
            // Deletions go in the fifth argument, whereas AddContentTypeColumns uses the third,
            // and the result is read from DeleteFields instead of NewFields.
            var resultNode = webs.UpdateContentType(contentTypeId
                , CommonFuncs.CreateUpdateInfoXml(CommonFuncs.XmlType.Content, null, null)
                , null, null
                , CommonFuncs.CreateColumnXmlInfo(CommonFuncs.XmlType.Content, deleteList, ColumnInfoPacket.Oper.Delete));
            CommonFuncs.SetResultInfo(deleteList, resultNode.SelectNodes("./x:DeleteFields/x:Method", Global.xnm));
        }
    }
}
