/*
 * Holds a profile's file name building rule. It stores digit counts and starting values for the
 * document and page numbers, several flags, and a list of rule items. Each item pairs a
 * NAME_RULE_ITEM kind with a list of untyped parameters. HasItem hands the item lookup to
 * CommonFunc. IsSaveSameFileName scans the list and reports whether it has a SEPARATOR item but
 * neither counter item.
 */
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Settings;

namespace TELDANEX.AlnoRix.Capture.API.Settings
{
    public class NameRule
    {
        /// <summary>
        /// 暫格番号桁数
        /// </summary>
        public int DocumentMinDigit { get; set; }
        /// <summary>
        /// 暫格番号初期値
        /// </summary>
        public int DocumentStartingValue { get; set; }

        /// <summary>
        /// ファイル名作成文字列
        /// </summary>
        public string EditString { get; set; }

        /// <summary>
        /// 暫格初期値連動
        /// </summary>
        public bool IsDcStartingValueAutoUpdate { get; set; }

        /// <summary>
        /// ファイル名作成文字列使用
        /// </summary>
        public bool IsEditDocumentCounter { get; set; }

        /// <summary>
        /// ページ番号編集使用
        /// </summary>
        public bool IsEditPageCounter { get; set; }

        /// <summary>
        /// ID を印字する
        /// </summary>
        public bool IsPcLinkingImprinter { get; set; }
        /// <summary>
        /// ページ番号初期値連動
        /// </summary>
        public bool IsPcStartingValueAutoUpdate { get; set; }
        /// <summary>
        /// ページ焼付時にデジット初期値固定使用
        /// </summary>
        public bool IsPcStartingValueDigitsFix { get; set; }

        /// <summary>
        /// ファイル名編集ルールリスト
        /// </summary>
        public List<NameRuleItem> NameRuleItemList { get; set; }

        /// <summary>
        /// ページ番号桁数
        /// </summary>
        public int PageMinDigit{ get; set; }
        /// <summary>
        /// ページ番号初期値
        /// </summary>
        public int PageStartingValue { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NameRule()
        {
            // The list starts empty, so HasItem and IsSaveSameFileName can iterate it on a freshly
            // built rule without a null check.
            NameRuleItemList = new List<NameRuleItem>();
        }

        /// <summary>
        /// 設定アイテムにルールアイテムが含まれていないか取得します。
        /// </summary>
        /// <param name="ruleItem">ルールアイテム</param>
        /// <returns>true:ルールに存在する / false:ルールに存在しない</returns>
        public bool HasItem(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.NAME_RULE_ITEM ruleItem)
        {
            // CommonFunc does the lookup against this rule's current item list, so the answer
            // follows whatever items have been added or removed since.
            return CommonFunc.Instance.HasNameRuleItemInList(this.NameRuleItemList, ruleItem);
        }

        /// <summary>
        /// ファイル名が同名となるルールかチェック
        /// </summary>
        /// <returns>true:同名ルール / false:同名でない</returns>
        public bool IsSaveSameFileName()
        {
            // Each flag only records whether at least one item of that kind appears. Repeated
            // items of a kind set the same flag again, and any other kind is ignored.
            bool isExistDc = false, isExistPc = false, isExistPf = false;

            foreach (NameRuleItem nameRuleItem in this.NameRuleItemList)
            {
                switch (nameRuleItem.RuleItem)
                {
                    case ProfileSettings.NAME_RULE_ITEM.DOCUMENT_COUNTER:
                        isExistDc = true;
                        break;
                    case ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER:
                        isExistPc = true;
                        break;
                    case ProfileSettings.NAME_RULE_ITEM.SEPARATOR:
                        isExistPf = true;
                        break;

                    default:
                        break;
                }
            }

            // The result is true only when the list has a SEPARATOR item and no counter item. For
            // example, [SEPARATOR] gives true, [SEPARATOR, PAGE_COUNTER] gives false, and an empty
            // list gives false.
            if ((!isExistDc) && (!isExistPc))
            {
                return isExistPf;
            }
            else
            {
                return false;
            }
        }
    }

    public class NameRuleItem
    {
        /// <summary>
        /// 選択内容
        /// </summary>
        public List<object> ParaList { get; set; }
        /// <summary>
        /// 操作タイプ
        /// </summary>
        public TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.NAME_RULE_ITEM RuleItem { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NameRuleItem()
        {
            // ParaList starts empty rather than null for a new item.
            this.ParaList = new List<object>();
        }

    }
}
