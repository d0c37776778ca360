/*
 * Holds one content type record read from XML attributes and writes it back out as a DataTable
 * row. Init copies the ID, Name, Description and BestMatch attributes into fields. ToDataRow
 * writes them under the same column names, so the table must already define those four columns, as
 * ContentsInfo.ContentSetTableColumnDefinitions does.
 */
using System.Xml;
using System.Data;

namespace SPLiberationLib {
    /// <summary>
    /// コンテンツタイプデータを示すパケットクラス。
    /// </summary>
    public class ContentInfoPacket:DataPacketBase {
        protected string _id;
        protected string _name;
        protected string _description;
        protected bool _bestMatch;

        public ContentInfoPacket(XmlNode node)
            : base(node) {
        }

        public override void Init(XmlNode node) {
            _id = GetAttributeValue(node.Attributes[COL_ID]);
            _name = GetAttributeValue(node.Attributes[COL_NAME]);
            _description = GetAttributeValue(node.Attributes[COL_DESCRIPTION]);
            // TryParse leaves _bestMatch false when the attribute is missing or is not "true" or
            // "false" text, so "1" or "yes" give false; case is ignored, so "TRUE" gives true.
            bool.TryParse(GetAttributeValue(node.Attributes[COL_BESTMATCH]), out _bestMatch);
        }

        public override DataRow ToDataRow(DataTable dt) {
            // NewRow only creates a row with the table's schema; the caller still has to add it to
            // dt.Rows.
            DataRow dr = dt.NewRow();
            dr[COL_ID] = _id;
            dr[COL_NAME] = _name;
            dr[COL_DESCRIPTION] = _description;
            dr[COL_BESTMATCH] = _bestMatch;
            return dr;
        }

        public string ID {
            get {
                return _id;
            }
        }

        public string Name {
            get {
                return _name;
            }
        }

        public string Description {
            get {
                return _description;
            }
        }

        public bool IsBestMatch {
            get {
                return _bestMatch;
            }
        }

        /// <summary>
        /// ID列の文字。
        /// </summary>
        public static readonly string COL_ID = "ID";
        /// <summary>
        /// Name列の文字。
        /// </summary>
        public static readonly string COL_NAME = "Name";
        /// <summary>
        /// Description列の文字。
        /// </summary>
        public static readonly string COL_DESCRIPTION = "Description";
        /// <summary>
        /// BestMatch列の文字。
        /// </summary>
        public static readonly string COL_BESTMATCH = "BestMatch";
    }
}
