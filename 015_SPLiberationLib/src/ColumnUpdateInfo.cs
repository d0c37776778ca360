/*
 * Collects, for each kind of column operation, the rows that failed, and formats them into a
 * single message. Packets carrying errors are copied into Info rows under their operation type
 * through ImportErrorInfo, which then clears the errors on the source packets. HasErrorInfo and
 * Message read those lists back. OperName supplies each section heading by the enum's integer
 * value, so its order must match OperType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SPLiberationLib
{
    /// <summary>
    /// 列情報更新管理クラス
    /// </summary>
    public class ColumnUpdateInfo
    {
        /// <summary>
        /// 列情報操作の種類の列挙子
        /// </summary>
        public enum OperType
        {
            /// <summary>サイトの新規</summary>
            SiteAdd,
            /// <summary>サイトの更新</summary>
            SiteUpdate,
            /// <summary>サイトの削除</summary>
            SiteDelete,
            /// <summary>コンテンツタイプの新規</summary>
            ContentTypeAdd,
            /// <summary>コンテンツタイプの更新</summary>
            ContentTypeUpdate,
            /// <summary>コンテンツタイプの削除</summary>
            ContentTypeDelete,
            /// <summary>文書の新規</summary>
            DocumentAdd,
            /// <summary>文書の更新</summary>
            DocumentUpdate,
            /// <summary>文書の削除</summary>
            DocumentDelete
        }
        /// <summary>
        /// 列情報操作の種類の表示
        /// 列挙子で定義された順と合わせる
        /// </summary>
        public static string[] OperName = new string[]{"新規（サイトの列）","更新（サイトの列）","削除（サイトの列）",
                                                       "新規（コンテンツタイプの列）", "更新（コンテンツタイプの列）", "削除（コンテンツタイプの列）",
                                                       "新規（ライブラリの列）", "更新（ライブラリの列）", "削除（ライブラリの列）"};
        /// <summary>
        /// 列情報更新管理でつかう一行単位の情報
        /// </summary>
        public class Info
        {
            /// <summary>
            /// The field display name, as copied from the packet by ImportErrorInfo.
            /// </summary>
            protected string _displayName;
            protected ColumnInfoPacket.ErrorInfo _errorInfo;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="displayName">フィールド名</param>
            /// <param name="errorInfo">エラー情報</param>
            public Info(string displayName, ColumnInfoPacket.ErrorInfo errorInfo)
            {
                _displayName = displayName;
                _errorInfo = errorInfo;
            }

            /// <summary>
            /// エラーが起こったかどうかの確認
            /// false：エラー無しで、操作が成功していることを示す
            /// </summary>
            public bool IsError
            {
                get { return !(_errorInfo == null); }
            }

            /// <summary>
            /// フィールド名
            /// </summary>
            public string DisplayName
            {
                get { return _displayName; }
                set { _displayName = value; }
            }

            /// <summary>
            /// エラー情報
            /// </summary>
            public ColumnInfoPacket.ErrorInfo ErrInfo
            {
                get { return _errorInfo; }
                set { _errorInfo = value; }
            }
        }

        /// <summary>
        /// One list per OperType, so lookups by any defined OperType never miss.
        /// </summary>
        protected Dictionary<OperType, List<Info>> _info;
                
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ColumnUpdateInfo()
        {
            // Creating every list up front lets ImportErrorInfo, Message and GetInfo index the
            // dictionary without first checking for a key.
            _info = new Dictionary<OperType, List<Info>>();
            foreach (OperType ot in Enum.GetValues(typeof(OperType)))
                _info.Add(ot, new List<Info>());
        }

        /// <summary>
        /// カラム情報のリストからエラー情報をインポートする。
        /// </summary>
        /// <param name="ot">操作の種類</param>
        /// <param name="originalColumnsInfo">カラム情報のリスト</param>
        public void ImportErrorInfo(OperType ot, List<ColumnInfoPacket> originalColumnsInfo)
        {
            // Only packets whose IsError is true are included, each reduced to its display name
            // and ErrorInfo.
            IEnumerable<Info> lst = from l in originalColumnsInfo where l.IsError select new Info(l.DisplayName, l.ErrInfo);
            // ToList forces the deferred query to run now; it must run before the errors are
            // cleared, or the filter would find no errors. Calling this again with the same
            // packets adds nothing, because they no longer carry errors.
            _info[ot].AddRange(lst.ToList());
            //一応エラーをクリア
            originalColumnsInfo.ForEach(ClearError);
        }

        /// <summary>
        /// エラーが含まれているかどうか
        /// </summary>
        public bool HasErrorInfo
        {
            get
            {
                foreach (KeyValuePair<OperType,List<Info>> el in _info)
                {
                    // The first list that contains an erroneous row ends the search with true.
                    if (el.Value.Any(CheckHasError)) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// エラーメッセージを整形して返す。
        /// </summary>
        public string Message
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Enum.GetValues returns the members in order of their integer values, which here
                // is the declared order, so sections appear site, then content type, then
                // document.
                IEnumerator<OperType> e = Enum.GetValues(typeof(OperType)).OfType<OperType>().GetEnumerator();
                List<Info> li;
                while (e.MoveNext())
                {
                    li = _info[e.Current];
                    if (li.Count > 0)
                    {
                        // The heading is looked up in OperName by the enum's integer value, for
                        // example index 3 for ContentTypeAdd.
                        sb.AppendLine(string.Format("{0}:", OperName[(int) e.Current]));
                        IEnumerator<Info> ei = li.GetEnumerator(); 
                        while(ei.MoveNext()){
                            Info inf = ei.Current;
                            // Each row becomes a tab, then the name, a colon, the error text and
                            // the code in parentheses. A row with no ErrInfo would throw a
                            // NullReferenceException here.
                            sb.AppendLine(string.Format("\t{0}:{1}({2})", inf.DisplayName, inf.ErrInfo.ErrorText, inf.ErrInfo.ErrorCode));
                        }
                    }
                }
                return sb.ToString();
            }
        }

        public List<Info> GetInfo(OperType opType)
        {
            // Returns the stored list itself, so rows a caller adds or removes are also reflected
            // in HasErrorInfo and Message.
            return _info[opType];
        }

        /// <summary>
        /// Any関数でつかう
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        protected bool CheckHasError(Info i)
        {
            return i.IsError;
        }

        /// <summary>
        /// ForEach関数でつかう
        /// </summary>
        /// <param name="cip"></param>
        protected void ClearError(ColumnInfoPacket cip)
        {
            cip.ErrInfo = null;
        }
    }
}
