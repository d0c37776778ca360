/*
 * Represents a tree node with a header string and an observable list of child nodes, and can
 * deep-copy itself. The child list is created on first access. Clone walks the tree recursively,
 * so every node in the copy is a new instance.
 */
using System.Collections.ObjectModel;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// DataItem
    /// </summary>
    internal class DataItem : ConfigViewFieldUIPartsViewModel
    {
        #region 非公開変数

        /// <summary>
        /// 表示アイテム格納コレクション
        /// </summary>
        private ObservableCollection<DataItem> mItems;

        /// <summary>
        /// 見出しテキスト(デフォルトは空文字)
        /// </summary>
        private string mHeader = string.Empty;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 見出しテキストを指定して生成する。
        /// </summary>
        /// <param name="header">見出しテキスト</param>
        public DataItem(string header)
        {
            // A null argument replaces the empty-string default, so Header can then return null.
            mHeader = header;
        }

        #endregion

        #region 公開関数

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            DataItem inst = new DataItem(mHeader);
            // Reading Items here creates an empty list on the source if it had none. Children are
            // cloned depth first, so a node with two children that each have one child yields five
            // new nodes.
            foreach (DataItem item in this.Items)
            {
                inst.Items.Add((DataItem)item.Clone());
            }
            return inst;
        }

        #endregion

        #region 公開プロパティ

        /// <summary>
        /// アイテム見出しテキスト
        /// </summary>
        public string Header
        {
            get
            {
                return mHeader;
            }
        }

        /// <summary>
        /// アイテム
        /// </summary>
        public ObservableCollection<DataItem> Items
        {
            get
            {
                // Nodes that are never asked for children never allocate a list. With no setter,
                // each node keeps the same collection instance once it exists.
                if (mItems == null)
                {
                    mItems = new ObservableCollection<DataItem>();
                }
                return mItems;
            }
        }

        #endregion
    }
}
