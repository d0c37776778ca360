/*
 * Reads a view's field list and sort fields through the Views web service and turns each entry
 * into a ColumnInfoPacket, using the shared helpers in ColumnsInfo. GetDisplayColumnListEx
 * combines this with DocumentColumnsInfo: it keeps the view's order but returns the list's own
 * column packets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPLiberationLib.ViewsWR;
using System.Xml;
using System.Data;

namespace SPLiberationLib
{
    /// <summary>
    /// 表示列情報取得クラス
    /// </summary>
    public class DisplayColumnsInfo : XmlAnalyzerBase
    {
        /// <summary>
        /// 基本となるURLを指定してインスタンス化
        /// </summary>
        /// <param name="baseUrl">基準となるURL</param>
        public DisplayColumnsInfo(string baseUrl) : base(baseUrl) { }

        /// <summary>
        /// 基本となるURLを指定してインスタンス化
        /// </summary>
        /// <param name="baseUrl">基準となるURL</param>
        public DisplayColumnsInfo(Uri baseUrl) : base(baseUrl) { }

        /// <summary>
        /// WebServiceInfoを指定してインスタンス化
        /// </summary>
        /// <param name="wsInfo">WebServiceInfo</param>
        public DisplayColumnsInfo(WebServiceInfo wsInfo) : base(wsInfo) { }

        /// <summary>
        /// DataPacketBaseを派生したインスタンスを取得するメソッド
        /// </summary>
        /// <param name="sub">レポートする項目ノード</param>
        /// <returns>DataPacketBaseを派生したインスタンス</returns>
        protected override DataPacketBase GetDataPacket(XmlNode sub)
        {
            return ColumnsInfo.ColumnGetDataPacket(sub);
        }

        /// <summary>
        /// テーブルの列定義設定メソッド
        /// </summary>
        /// <param name="dt">テーブル</param>
        protected override void SetTableColumnDefinitions(DataTable dt)
        {
            // The table defines only the Name column.
            dt.Columns.Add(new DataColumn(ColumnInfoPacket.COL_NAME, typeof(string)));
        }

        /// <summary>
        /// デフォルトのフィルタ。呼び出し時点でのフィルタを実現する場合に使用
        /// </summary>
        /// <param name="dp">フィルタの対象のデータパケット</param>
        /// <returns>フィルタを通過できた結果</returns>
        protected override bool DefaultFilter(SPLiberationLib.DataPacketBase dp)
        {
            // Every packet is accepted.
            return true;
        }

        /// <summary>
        /// WebReferenceの種類を指定する。
        /// </summary>
        /// <returns>WRTypeに定義された値</returns>
        protected override WRType GetWRType()
        {
            return WRType.Views;
        }
        /// <summary>
        /// ビューの表示列情報をリストで返す。
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public List<ColumnInfoPacket> GetDisplayColumnList(string docId, string viewName)
        {
            Views vs = _wsInfo.GetWebService(GetWRType()) as Views;
            XmlNode viewRes = vs.GetView(docId, viewName);
            // Only the ViewFields child of the GetView response is converted into packets.
            List<DataPacketBase> dps = GetDataPackets(viewRes.SelectSingleNode("./x:ViewFields", Global.xnm));
            return dps.ConvertAll(new Converter<DataPacketBase,ColumnInfoPacket>(ColumnsInfo.ConvFunc));
        }

        /// <summary>
        /// 表示列の情報も拡張の対象にして、現在の表示列情報をリストで返す。
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public List<ColumnInfoPacket> GetDisplayColumnListEx(string docId, string viewName)
        {
            List<ColumnInfoPacket> dcp = GetDisplayColumnList(docId, viewName);
            DocumentColumnsInfo dci = new DocumentColumnsInfo(_wsInfo);
            List<ColumnInfoPacket> dciList = dci.GetDocumentColumnList(docId);

            // Pairs every view column with every list column and keeps the list column wherever
            // the names match, in view order. For example, a view [Title, Modified] and a list
            // [Modified, Title, Author] give the list packets for Title and Modified. A view
            // column with no list match is dropped, and duplicate names produce duplicates.
            var result = dcp.SelectMany(v => dciList, (v, d) => new {v, d}).Where(d => d.v.Name == d.d.Name).Select(d => d.d);

            return new List<ColumnInfoPacket>(result);
        }
        
        /// <summary>
        /// Same steps as GetDisplayColumnList, but reads the OrderBy child of the view instead of
        /// ViewFields.
        /// </summary>
        public List<ColumnInfoPacket> GetOrderByColumnList(string docId, string viewName)
        {
            Views vs = _wsInfo.GetWebService(GetWRType()) as Views;
            XmlNode viewRes = vs.GetView(docId, viewName);
            List<DataPacketBase> dps = GetDataPackets(viewRes.SelectSingleNode("./x:OrderBy", Global.xnm));
            return dps.ConvertAll(new Converter<DataPacketBase, ColumnInfoPacket>(ColumnsInfo.ConvFunc));
        }
    }
}
