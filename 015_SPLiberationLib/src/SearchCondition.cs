/*
 * Models search conditions and renders them as query text. SearchConditionInfo keeps an ordered
 * list of conditions and a list of result column names. Its ToConditionString keeps only the
 * conditions flagged available and joins their clauses with each condition's own operator name.
 * Each condition type writes its own clause: text conditions choose numeric equality, a ±0.1
 * range, FREETEXT or quoted equality from the column type. The all-fields variant uses FREETEXT,
 * choice conditions use quoted equality, and date conditions use a day range that excludes its
 * upper bound.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace SPLiberationLib
{
    public class SearchConditionInfo
    {
        public SearchConditionInfo()
        {
            _searchConditionItems = new List<SearchConditionBase>();
            _colItems = new List<string>();
            _name = string.Empty;
        }

        public List<SearchConditionBase> SearchConditionItems
        {
            get
            {
                return _searchConditionItems;
            }
        }

        /// <summary>
        /// FindAll keeps the list order and returns a new list, so changing the result does not
        /// change SearchConditionItems.
        /// </summary>
        public List<SearchConditionBase> GetAvailableSearchConditionItems()
        {
            return _searchConditionItems.FindAll(MatchAvailable);
        }

        /// <summary>
        /// The operator of item i joins it to item i+1, so the last available item's operator is
        /// never written. For example, items A (And), B (Or) and C give "a And b Or c " with a
        /// trailing space. An empty list, or one with no available items, gives an empty string.
        /// </summary>
        public string ToConditionString()
        {
            string condition = string.Empty;
            List<SearchConditionBase> scList = GetAvailableSearchConditionItems();

            for (int i = 0; i < scList.Count; i++)
            {
                condition += scList[i].ToConditionString();
                condition += " ";

                if (i < scList.Count - 1)
                {
                    condition += Enum.GetName(typeof(SearchConditionBase.Oper), scList[i].Operator);
                    condition += " ";
                }
            }

            return condition;
        }

        /// <summary>
        /// This is the predicate passed to FindAll. A null item in the list would throw here.
        /// </summary>
        public bool MatchAvailable(SearchConditionBase sc)
        {
            return sc.IsAvailable;
        }

        public List<string> ColItems
        {
            get
            {
                return _colItems;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        protected List<SearchConditionBase> _searchConditionItems;
        protected List<string> _colItems;
        protected string _name;
    }

    [XmlInclude(typeof(SearchConditionText))]
    [XmlInclude(typeof(SearchConditionDate))]
    public abstract class SearchConditionBase
    {
        public enum Oper
        {
            And,
            Or,
            None
        }

        protected SearchConditionBase()
        {
        }

        /// <summary>
        /// A null metaInfo builds an all-fields condition: the column name comes from
        /// Global.ALL_FIELDS, full-text search is on, the column is not retrievable and the type is
        /// string. Otherwise the flags, name and type are copied from the metadata.
        /// </summary>
        public SearchConditionBase(SearchMetadataInfoPacket metaInfo, bool isAvailable, Oper oper)
        {
            _metaInfo = metaInfo;

            if (_metaInfo == null)
            {
                _colName = Global.ALL_FIELDS.Name;
                _fullTextQueriable = true;
                _retrievable = false;
                _type = typeof(string).ToString();
            }
            else
            {
                _fullTextQueriable = _metaInfo.FullTextQueriable;
                _retrievable = _metaInfo.Retrievable;
                _colName = _metaInfo.Name;
                _type = _metaInfo._Type;
            }

            _isAvailable = isAvailable;
            _operator = oper;
        }

        /// <summary>
        /// MetaInfo is not serialized. After XmlSerializer loads a condition, MetaInfo is null,
        /// because the protected constructor never sets it. ColName, Type and the two flags are
        /// restored as their own read/write properties.
        /// </summary>
        [XmlIgnore()]
        public SearchMetadataInfoPacket MetaInfo
        {
            get
            {
                return _metaInfo;
            }
        }

        public bool IsFullTextQueriable
        {
            get
            {
                return _fullTextQueriable;
            }

            set
            {
                _fullTextQueriable = value;
            }
        }

        /// <summary>
        /// Holds a full CLR type name from typeof(...).ToString(), for example System.Int32.
        /// SearchConditionText compares against these full names.
        /// </summary>
        public string Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        public bool IsRetrievable
        {
            get
            {
                return _retrievable;
            }

            set
            {
                _retrievable = value;
            }
        }

        public string ColName
        {
            get
            {
                return _colName;
            }

            set
            {
                _colName = value;
            }
        }

        public bool IsAvailable
        {
            get
            {
                return _isAvailable;
            }

            set
            {
                _isAvailable = value;
            }
        }

        public Oper Operator
        {
            get
            {
                return _operator;
            }

            set
            {
                _operator = value;
            }
        }

        public abstract string ToConditionString();

        protected string _colName;
        protected bool _isAvailable;
        protected Oper _operator;
        protected SearchMetadataInfoPacket _metaInfo;
        protected bool _fullTextQueriable;
        protected string _type;
        protected bool _retrievable;

    }

    [XmlInclude(typeof(SearchConditionChoice))]
    [XmlInclude(typeof(SearchConditionTextForAll))]
    public class SearchConditionText : SearchConditionBase
    {
        protected SearchConditionText()
        {
        }

        public SearchConditionText(SearchMetadataInfoPacket metaInfo, string value, bool isAvailable, Oper oper)
            : base(metaInfo, isAvailable, oper)
        {
            _value = value;
        }

        /// <summary>
        /// Checks that Value parses as the column's type, using the current culture. String columns
        /// accept any value, and a type not listed here is rejected. For example, Type System.Int32
        /// with the value "12a" gives false.
        /// </summary>
        public bool IsValidValue()
        {
            if (!(Type == typeof(string).ToString()))
            {
                int number;
                if (Type == typeof(int).ToString())
                {
                    return int.TryParse(_value, out number);
                }

                long number64;
                if (Type == typeof(long).ToString())
                {
                    return long.TryParse(_value, out number64);
                }

                double val;
                if (Type == typeof(double).ToString())
                {
                    return double.TryParse(_value, out val);
                }

                DateTime date;
                if (Type == typeof(DateTime).ToString())
                {
                    return DateTime.TryParse(_value, out date);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// On the double path, a value that double.Parse rejects throws FormatException.
        /// IsValidValue reports that case beforehand.
        /// </summary>
        public override string ToConditionString()
        {
            string fmt = "";
            string value = RewirteValue(_value);

            // Integer types are written unquoted, for example Count = 12.
            if (Type == typeof(long).ToString() || Type == typeof(int).ToString())
            {
                fmt = "{0} = {1}";
            }
            else if (Type == typeof(double).ToString())
            {
                // A double is matched within a window of ±0.1 instead of by equality. The value 2
                // gives bounds close to 1.9 and 2.1, and they are printed with the invariant
                // culture, so the decimal separator is a dot.
                double uval = double.Parse(value) + 0.1;
                double bval = double.Parse(value) - 0.1;

                fmt = "{0} >= {1} AND {0} <= {2} ";
                return string.Format(CultureInfo.InvariantCulture, fmt, _colName, bval, uval);
            }
            else if (IsFullTextQueriable)
            {
                // Text on a full-text column goes through FREETEXT. Other text columns get an
                // exact quoted match.
                fmt = "FREETEXT({0}, '{1}')";
            }
            else
            {
                fmt = "{0} = '{1}'";
            }

            return string.Format(fmt, _colName, value);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal; for example,
        /// it's becomes it''s. A null value throws.
        /// </summary>
        public static string RewirteValue(string value)
        {
            return value.Replace("'", "''");
        }

        public string Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        protected string _value;
    }

    public class SearchConditionTextForAll : SearchConditionText
    {
        protected SearchConditionTextForAll()
        {
        }

        public SearchConditionTextForAll(string value, bool isAvailable, Oper oper)
            : base(null, value, isAvailable, oper)
        {
        }

        /// <summary>
        /// Ignores Type and the full-text flag and always emits FREETEXT against _colName, which
        /// the null-metadata base constructor sets to Global.ALL_FIELDS.Name.
        /// </summary>
        public override string ToConditionString()
        {
             string fmt = "FREETEXT({0}, '{1}')";
             string col = _colName;
             string value = RewirteValue(_value);
             return string.Format(fmt, col, value);
        }
    }

    public class SearchConditionDate : SearchConditionBase
    {
        protected SearchConditionDate()
        {
        }

        public SearchConditionDate(SearchMetadataInfoPacket metaInfo, DateTime beginDate, DateTime endDate, bool isAvailable, Oper oper)
            : base(metaInfo, isAvailable, oper)
        {
            _beginDate = beginDate;
            _endDate = endDate;
        }

        /// <summary>
        /// Dates go through ToShortDateString, so the time of day is dropped and the text follows
        /// the current culture. The end bound is the day after EndDate, compared with &lt;, which
        /// keeps all of EndDate's own day. Equal begin and end dates therefore select exactly that
        /// one day.
        /// </summary>
        public override string ToConditionString()
        {
            string fmt = "({0} >= '{1}' AND {0} < '{2}')";
            string col = _colName;
            string bd = _beginDate.ToShortDateString();
            string ed = _endDate.AddDays(1.0).ToShortDateString();

            return string.Format(fmt, col, bd, ed);
        }

        public DateTime BeginDate
        {
            get
            {
                return _beginDate;
            }

            set
            {
                _beginDate = value;
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                _endDate = value;
            }
        }

        protected DateTime _beginDate;
        protected DateTime _endDate;
    }

    public class SearchConditionChoice : SearchConditionText
    {
        protected SearchConditionChoice()
        {
        }

        public SearchConditionChoice(SearchMetadataInfoPacket metaInfo, string value, bool isAvailable, Oper oper)
            : base(metaInfo, value, isAvailable, oper)
        {
        }

        /// <summary>
        /// Unlike its base class, this always uses quoted equality, whatever the column type or
        /// full-text flag.
        /// </summary>
        public override string ToConditionString()
        {
            string fmt = "{0} = '{1}'";
            string cn = _colName;
            string value = RewirteValue(_value);

            return string.Format(fmt, cn, value);
        }
    }
}
