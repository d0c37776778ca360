/*
 * Parses a search response XML node into a status string, a result range and a list of hits. Each
 * hit carries a link, a file extension and name/type/value properties, and ToDataTable turns the
 * hits into a DataTable. Init fills all of this state from the node. SetColumns relies on the list
 * that Init creates, and it can choose and order the table's columns before ToDataTable is called.
 * When no columns are chosen, the schema comes from the first hit's properties, and each column
 * type is resolved from a property's type name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Linq;
using SPLiberationLib.Properties;

namespace SPLiberationLib {
    public class SearchInfoPacket : DataPacketBase {
        #region enum
        public enum Status {
            SUCCESS,
            ERROR_NO_RESULTS_FOUND,
            ERROR_OTHERS
        };
        #endregion

        #region Members
        protected string _status;
        protected int _startAt;
        protected int _count;
        protected int _totalAvailable;

        protected List<HitDocument> _results;
        protected List<string> _columns;
        #endregion

        #region constructors
        public SearchInfoPacket(XmlNode node)
            : base(node) {
        }

        #endregion

        #region override methods
        /// <summary>
        /// Every field is reset here, so calling Init again replaces earlier results instead of
        /// adding to them.
        /// </summary>
        public override void Init(XmlNode node) {
            _results = new List<HitDocument>();
            _columns = new List<string>();

            _status = GetTextNodeValue(node.SelectSingleNode("./a:Status", Global.xnm));

            _startAt = 0;
            _count = 0;
            _totalAvailable = 0;

            // int.TryParse writes 0 when the text is missing or is not a number, so a malformed
            // range yields zeros instead of throwing.
            int.TryParse(GetTextNodeValue(node.SelectSingleNode("./a:Range/a:StartAt", Global.xnm)), out _startAt);
            int.TryParse(GetTextNodeValue(node.SelectSingleNode("./a:Range/a:Count", Global.xnm)), out _count);
            int.TryParse(GetTextNodeValue(node.SelectSingleNode("./a:Range/a:TotalAvailable", Global.xnm)), out _totalAvailable);

            XmlNode resultsNode = node.SelectSingleNode("./a:Range/a:Results", Global.xnm);
            // Without a Results element the hit list stays empty.
            if (resultsNode == null) return;

            /// results
            foreach (XmlNode resultNode in resultsNode.ChildNodes) {
                HitDocument hitDoc = new HitDocument();

                hitDoc.LinkUrl = GetTextNodeValue(resultNode.SelectSingleNode("./b:Action/b:LinkUrl", Global.xnm));
                hitDoc.FileExt = GetAttributeValue(resultNode.SelectSingleNode("./b:Action/b:LinkUrl/@fileExt", Global.xnm) as XmlAttribute);

                /// properties
                XmlNode properiesNode = resultNode.SelectSingleNode("./c:Properties", Global.xnm);
                // A hit without a Properties element is still added, with no properties.
                if (properiesNode != null) {
                    foreach (XmlNode properiesNodeChild in properiesNode.ChildNodes) {
                        SearchProperty sp = new SearchProperty(
                            GetTextNodeValue(properiesNodeChild.SelectSingleNode("./c:Name", Global.xnm)),
                            GetTextNodeValue(properiesNodeChild.SelectSingleNode("./c:Type", Global.xnm)),
                            GetTextNodeValue(properiesNodeChild.SelectSingleNode("./c:Value", Global.xnm)));
                        hitDoc.Properties.Add(sp);
                    }
                }

                _results.Add(hitDoc);
            }
        }

        public override DataRow ToDataRow(DataTable dt) {
            throw new SPException(Resources.MSGID05);
        }

        #endregion

        #region public methods
        public DataTable ToDataTable() {
            // ERROR_NO_RESULTS_FOUND passes this check. Only ERROR_OTHERS throws, and that
            // includes a status text that could not be parsed.
            if (ResultStatus == Status.ERROR_OTHERS) {
                throw new SPException(Resources.MSGID06);
            }

            DataTable dt = new DataTable();

            Type type;

            if (_results.Count == 0) {
                // With no hits, any chosen columns are added as string columns, because
                // Columns.Add(name) uses string as its default type.
                if (_columns.Count > 0) {
                    foreach (string name in _columns) {
                        dt.Columns.Add(name);
                    }
                }
                return dt;
            }

            /// create columns
            if (_columns.Count == 0) {
                foreach (SearchProperty sp in _results[0].Properties) {
                    try {
                        // The type name is prefixed with System and looked up without regard to
                        // case, so Int32 becomes System.Int32 and datetime becomes
                        // System.DateTime. A name that resolves to no type falls back to string.
                        type = Type.GetType(string.Format("{0}.{1}", "System", sp.Type), true, true);
                    } catch (Exception) {
                        type = typeof(string);
                    }

                    dt.Columns.Add(sp.Name, type);
                }
            } else {
                foreach (string colName in _columns) {
                    type = GetColType(_results[0].Properties, colName);

                    dt.Columns.Add(colName, type);
                }
            }

            // A Count of zero returns the schema alone, even when hits were parsed.
            if (_count == 0) return dt;

            /// insert table data
            DataRow dr;
            foreach (HitDocument hit in _results) {
                dr = dt.NewRow();

                foreach (SearchProperty sp in hit.Properties) {
                    // Values are stored by column name, and DataRow converts the text to the
                    // column's type. For example, a Value of 42 is stored as the integer 42 in an
                    // Int32 column.
                    dr[sp.Name] = sp.Value;
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Finds the type of a chosen column by matching its name, ignoring case, against the first
        /// hit's properties. The first match decides; no match, or a type name that does not
        /// resolve, leaves string.
        /// </summary>
        protected Type GetColType(List<SearchProperty> list, string colName) {
            Type type = typeof(string);
            foreach (SearchProperty sp in list) {
                if (StringComparer.CurrentCultureIgnoreCase.Equals(sp.Name, colName)) {
                    try {
                        type = Type.GetType(string.Format("{0}.{1}", "System", sp.Type), true, true);
                        break;
                    } catch (Exception) {
                        break;
                    }
                }
            }
            return type;
        }

        /// <param name="colArray">list of internal name</param>
        public void SetColumns(string[] colArray) {
            // Duplicate names are dropped, because adding the same column name twice to a
            // DataTable throws.
            List<string> distinctList = new List<string>(colArray);

            _columns.Clear();

            _columns.AddRange(distinctList.Distinct());
        }
        #endregion

        #region static methods
        public static string GetColumnDisplayName(string columnName) {
            // Falls back to the internal name itself when the user settings hold no entry for it.
            NameAndDisplayName nadj = Global.userSettings.GetSearchPropertie(columnName);
            if (nadj != null) {
                return nadj.DisplayName;
            }

            return columnName;
        }
        #endregion

        #region Properties
        public Status ResultStatus {
            get {
                Status stat = Status.ERROR_OTHERS;
                try {
                    // Enum.Parse is case-sensitive here. A null status throws
                    // ArgumentNullException, which is an ArgumentException, so text such as
                    // Success or a missing status ends as ERROR_OTHERS.
                    stat = (Status)Enum.Parse(typeof(Status), _status);
                } catch (ArgumentException) { }
                return stat;
            }
        }

        public int Count {
            get { return _count; }
        }

        public int TotalAvailable {
            get { return _totalAvailable; }
        }

        public bool IsEOF {
            // StartAt counts from 1. With StartAt 11, Count 10 and TotalAvailable 20, 11 - 1 + 10
            // = 20, so this page is the last.
            get { return (_startAt - 1 + _count == _totalAvailable); }
        }

        public List<HitDocument> Results {
            get { return _results; }
        }
        #endregion
    }

    public class HitDocument {
        #region member
        protected string _linkUrl;
        protected string _fileExt;
        protected List<SearchProperty> _properties;
        #endregion

        #region constructor
        /// <summary>
        /// The Properties getter returns this same list, and the parser fills it through that
        /// getter.
        /// </summary>
        public HitDocument() {
            _linkUrl = String.Empty;
            _fileExt = String.Empty;
            _properties = new List<SearchProperty>();
        }
        #endregion

        #region Properties
        public string LinkUrl {
            get { return _linkUrl; }
            set { _linkUrl = value; }
        }

        public string FileExt {
            get { return _fileExt; }
            set { _fileExt = value; }
        }

        public List<SearchProperty> Properties {
            get { return _properties; }
        }
        #endregion
    }

    public class SearchProperty {
        #region member
        protected string _name;
        protected string _type;
        protected string _value;
        #endregion

        #region constructor
        public SearchProperty(string name, string type, string value) {
            _name = name;
            _type = type;
            _value = value;
        }
        #endregion

        #region Properties
        public string Name {
            get { return _name; }
        }

        public string Type {
            get { return _type; }
        }

        public string Value {
            get { return _value; }
        }
        #endregion
    }
}
