/*
 * Reads and changes the content types attached to one document library, identified by docId,
 * through the Lists web service. It reuses the packet factory and column schema from ContentsInfo.
 * GetContentType stores _docName and registers BestMatchFilter around one GetContentTypeList call,
 * then clears both, so the filter sees a name only during that call. Each remaining method fetches
 * the Lists proxy and makes a single service call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace SPLiberationLib {
    public class ContentsInfoForDoc:XmlAnalyzerBase {
        protected string _docName;

        public ContentsInfoForDoc(string baseUrl)
            : base(baseUrl) {
        }

        public ContentsInfoForDoc(System.Uri baseUrl)
            : base(baseUrl) {
        }

        public ContentsInfoForDoc(WebServiceInfo wsInfo)
            : base(wsInfo) {
        }

        protected override DataPacketBase GetDataPacket(XmlNode sub) {
            return ContentsInfo.ContentGetDataPacket(sub);
        }

        protected override void SetTableColumnDefinitions(DataTable dt) {
            ContentsInfo.ContentSetTableColumnDefinitions(dt);
        }

        protected override bool DefaultFilter(DataPacketBase dp) {
            return true;
        }

        protected bool BestMatchFilter(DataPacketBase dp) {
            // Compares only Name with _docName, by exact case-sensitive equality; IsBestMatch is
            // not read.
            return (dp as ContentInfoPacket).Name==_docName;
        }

        /// <summary>
        /// WebServiceRequest のタイプを取得する
        /// </summary>
        protected override WRType GetWRType() {
            return WRType.Lists;
        }

        /// <summary>
        /// ドキュメントライブラリのすべてのコンテンツタイプの情報一覧を取得する
        /// Get all content types of the document library.
        /// </summary>
        /// <returns>コンテンツタイプ情報のList。</returns>
        /// <returns>List of all content type list.</returns>
        public List<ContentInfoPacket> GetContentTypeList(string docId) {
            // Uses ContentsInfo.DefaultBaseContentType as the base content type ID.
            return GetContentTypeList(docId, ContentsInfo.DefaultBaseContentType);
        }

        /// <summary>
        /// ドキュメントライブラリのコンテンツタイプからベースタイプを絞り込んで取得する。
        /// </summary>
        /// <param name="contentTypeId">ベースとなるコンテンツタイプID</param>
        public List<ContentInfoPacket> GetContentTypeList(string docId, string contentTypeId) {
            var lists = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.ListsWR.Lists;
            var datPackets = GetDataPackets(lists.GetListContentTypes(docId, contentTypeId));
            return datPackets.ConvertAll(ConvFunc);
        }

        public ContentInfoPacket GetContentType(string docId, string docName) {
            List<ContentInfoPacket> resultList = null;
            _docName = docName;
            // The filter and _docName are cleared even if GetContentTypeList throws.
            AddFilter(BestMatchFilter);
            try {
                resultList = GetContentTypeList(docId);
            } finally {
                DelFilter(BestMatchFilter);
                _docName = null;
            }
            // An empty list gives null. Otherwise the first entry is returned, even if several
            // types share the name.
            if (resultList.Count > 0) {
                return resultList[0];
            }
            return null;
        }

        protected ContentInfoPacket ConvFunc(DataPacketBase value) {
            return value as ContentInfoPacket;
        }

        /// <summary>
        /// ドキュメントにコンテンツタイプを適用する
        /// </summary>
        public void ApplyContentTypeToList(string contentTypeId, string docId) {
            var lists = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.ListsWR.Lists;
            // The service receives the base URI string of _wsInfo as its first argument, ahead of
            // the content type ID and the list ID.
            lists.ApplyContentTypeToList(_wsInfo.BaseUri.ToString(), contentTypeId, docId);
        }

        /// <summary>
        /// コンテンツタイプをドキュメントから脱着する。
        /// </summary>
        public void CutContentTypeFromList(string contentTypeId, string docId) {
            var lists = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.ListsWR.Lists;
            // The service takes the list first and the content type second, the reverse of this
            // method's parameter order.
            lists.DeleteContentType(docId, contentTypeId);
        }

        public void UpdateContentType(string docId, string contentTypeId, string newContentTypeName, string newDescription) {
            var lists = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.ListsWR.Lists;
            var node = CommonFuncs.CreateUpdateInfoXml(CommonFuncs.XmlType.Content, newContentTypeName, newDescription);
            // false.ToString() sends the text "False" as the last argument; the three nulls send
            // no field changes.
            lists.UpdateContentType(docId, contentTypeId, node, null, null, null, false.ToString());
        }
    }
}
