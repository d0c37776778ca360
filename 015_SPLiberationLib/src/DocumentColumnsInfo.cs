/*
 * Reads and changes a list's field definitions through the Lists web service.
 * GetDocumentColumnList turns the Fields element of GetList into ColumnInfoPacket objects.
 * UpdateColumnList sends the add, update and delete packets as column XML together with the list's
 * current version, then writes each returned Method result back onto the matching packets.
 */
using System;
using System.Collections.Generic;
using SPLiberationLib.ListsWR;
using System.Xml;
using System.Data;

namespace SPLiberationLib
{
    /// <summary>
    /// 文書のフィールド情報取得クラス
    /// </summary>
    public class DocumentColumnsInfo : XmlAnalyzerBase
    {

        /// <summary>
        /// 基本となるURLを指定してインスタンス化
        /// </summary>
        /// <param name="baseUrl">基準となるURL</param>
        public DocumentColumnsInfo(string baseUrl) : base(baseUrl) { }

        /// <summary>
        /// 基本となるURLを指定してインスタンス化
        /// </summary>
        /// <param name="baseUrl">基準となるURL</param>
        public DocumentColumnsInfo(Uri baseUrl) : base(baseUrl) { }

        /// <summary>
        /// WebServiceInfoを指定してインスタンス化
        /// </summary>
        /// <param name="wsInfo">WebServiceInfo</param>
        public DocumentColumnsInfo(WebServiceInfo wsInfo) : base(wsInfo) { }

        /// <summary>
        /// DataPacketBaseを派生したインスタンスを取得するメソッド
        /// </summary>
        /// <param name="sub">レポートする項目ノード</param>
        /// <returns>DataPacketBaseを派生したインスタンス</returns>
        protected override DataPacketBase GetDataPacket(XmlNode sub)
        {
            // Uses the same packet factory as DisplayColumnsInfo.
            return ColumnsInfo.ColumnGetDataPacket(sub);
        }

        /// <summary>
        /// テーブルの列定義設定メソッド
        /// </summary>
        /// <param name="dt">テーブル</param>
        protected override void SetTableColumnDefinitions(DataTable dt)
        {
            // The column layout is defined in ColumnsInfo.
            ColumnsInfo.ColumnSetTableColumnDefinitions(dt);
        }

        /// <summary>
        /// デフォルトのフィルタ。呼び出し時点でのフィルタを実現する場合に使用
        /// </summary>
        /// <param name="dp">フィルタの対象のデータパケット</param>
        /// <returns>フィルタを通過できた結果</returns>
        protected override bool DefaultFilter(SPLiberationLib.DataPacketBase dp)
        {
            // Packets whose Hidden attribute is true are rejected. The cast assumes every packet
            // here is a ColumnInfoPacket; any other type would cause a NullReferenceException.
            return !(dp as ColumnInfoPacket).IsHidden;
        }

        /// <summary>
        /// WebReferenceの種類を指定する。
        /// </summary>
        /// <returns>WRTypeに定義された値</returns>
        protected override WRType GetWRType()
        {
            return WRType.Lists;
        }
        /// <summary>
        /// なんのリストか（文書なのか、アカウント等なのか）はGetListのdocIdで持っているので、引数で渡す必要はなし
        /// </summary>
        /// <param name="docId"></param>
        /// <returns></returns>
        public List<ColumnInfoPacket> GetDocumentColumnList(string docId)
        {
            Lists ls = _wsInfo.GetWebService(GetWRType()) as Lists;
            XmlNode listRes = ls.GetList(docId);
            // Only the Fields child of the GetList response is converted into packets.
            List<DataPacketBase> dps = GetDataPackets(listRes.SelectSingleNode("./x:Fields", Global.xnm));
            return dps.ConvertAll(new Converter<DataPacketBase,ColumnInfoPacket>(ColumnsInfo.ConvFunc));
        }

        /// <summary>
        /// 列の追加、更新、削除
        /// 結果のXmlNodeから各列の結果情報を設定する。
        /// </summary>
        public void UpdateColumnList(string docId, List<ColumnInfoPacket> addList, List<ColumnInfoPacket> updateList, List<ColumnInfoPacket> deleteList)
        {
            // The list is read first through DocumentsInfo so that its current Version can be
            // passed to UpdateList.
            Lists ls = _wsInfo.GetWebService(GetWRType()) as Lists;
            DocumentsInfo di = new DocumentsInfo(_wsInfo);
            DocumentInfoPacket dip = di.GetDocument(docId);
            // An empty list is sent as null, so only the non-empty operations produce column XML.
            // Each of the three lists must be non-null, since Count is read on all of them.
            XmlNode lsRes = ls.UpdateList(docId, null,
                addList.Count > 0 ? CommonFuncs.CreateColumnXmlInfo(CommonFuncs.XmlType.Column, addList, ColumnInfoPacket.Oper.Add) : null,
                updateList.Count > 0 ? CommonFuncs.CreateColumnXmlInfo(CommonFuncs.XmlType.Column, updateList, ColumnInfoPacket.Oper.Update) : null,
                deleteList.Count > 0 ? CommonFuncs.CreateColumnXmlInfo(CommonFuncs.XmlType.Column, deleteList, ColumnInfoPacket.Oper.Delete) : null, dip.Version);
            // Each result block is matched to the list sent for the same operation: NewFields to
            // adds, UpdateFields to updates and DeleteFields to deletes.
            CommonFuncs.SetResultInfo(addList, lsRes.SelectNodes("./x:NewFields/x:Method", Global.xnm));
            CommonFuncs.SetResultInfo(updateList, lsRes.SelectNodes("./x:UpdateFields/x:Method", Global.xnm));
            CommonFuncs.SetResultInfo(deleteList, lsRes.SelectNodes("./x:DeleteFields/x:Method", Global.xnm));
        }
    }
}
