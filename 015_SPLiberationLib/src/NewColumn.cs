/*
 * Turns the field definitions of a list content type, read as XML from the Lists web service, into
 * typed column description objects. FieldsColumnInfo fetches the content type node, and
 * GetDataInfoPacket reads each field's Type attribute to pick a subclass of FieldInfoPacketBase.
 * Each subclass constructor runs the base constructor, which first fills the common attributes and
 * then calls the subclass's InitMembersFromXml for its own attributes. Type-specific code can
 * therefore rely on common fields such as Type already being set. Fields that are read-only,
 * hidden or in the hidden group are left out of the returned list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace SPLiberationLib
{
    /// <summary>
    /// Column kinds matched against a field's Type attribute by Enum.Parse, which is case-sensitive
    /// here. The upper-case aliases share the numeric values of their mixed-case members, so
    /// "NUMBER" and "Number" both parse to Number and reach the same switch case in
    /// GetDataInfoPacket.
    /// </summary>
    public enum ColumnType : int
    {
        Text = 0,
        Note,
        DateTime,
        Choice,
        Boolean,
        Number,
        Currency,
        URL,
        User,
        Others,
        Computed,
        Lookup,
        MultiChoice,
        // The names the callers use.
        TEXT = Text,
        NOTE = Note,
        DATETIME = DateTime,
        BOOLEAN = Boolean,
        NUMBER = Number,
        CURRENCY = Currency,
        COMPUTED = Computed,
        LOOKUP = Lookup,
        MULTICHOICE = MultiChoice,
    }

    /// <summary>
    /// Common part of every column description: the attributes shared by all field types, plus
    /// static helpers that read attributes and child text from an XML field node.
    /// </summary>
    public abstract class FieldInfoPacketBase
    {
        // XML Attribute names

        public static readonly string COL_ID = "ID";
        public static readonly string COL_TYPE = "Type";
        public static readonly string COL_NAME = "Name";
        public static readonly string COL_DISPLAYNAME = "DisplayName";
        public static readonly string COL_DESCRIPTION = "Description";
        public static readonly string COL_REQUIRED = "Required";
        public static readonly string COL_ENFORCEUNIQUEVALUES = "EnforceUniqueValues";
        public static readonly string COL_READONLY = "ReadOnly";
        public static readonly string COL_GROUP = "Group";
        public static readonly string COL_HIDDEN = "Hidden";

        public static readonly string COL_DEFAULTVALUE = "Default";

        #region Member Variables

        // Common attributes
        protected string _id;
        protected ColumnType _type;
        protected string _name;
        protected string _displayName;
        protected string _description;
        /// <summary>
        /// Tri-state flags: null when the attribute is absent, otherwise the parsed value.
        /// </summary>
        protected bool? _required;
        protected bool? _enforceUniqueValues;
        protected bool _readOnly;
        protected bool _hidden;
        protected string _group;
        /// <summary>
        /// Set true only when the packet was built from a non-null node.
        /// </summary>
        protected bool _fromServer;

        #endregion

        /// <summary>
        /// Called from the base constructor after the common fields are filled. Each override sets
        /// its own defaults first and reads attributes only when the node is non-null, since a null
        /// node is passed through unchanged.
        /// </summary>
        public abstract void InitMembersFromXml(XmlNode node);

        public FieldInfoPacketBase(XmlNode node)
        {
            // Order matters: the common fields, Type among them, must be filled before
            // InitMembersFromXml runs, because ChoiceColumnInfo checks Type there.
            InitFieldInfoPacket(node);
            InitMembersFromXml(node);
        }

        private void InitFieldInfoPacket(XmlNode node)
        {
            _id = string.Empty;
            _type = ColumnType.Others;
            _name = string.Empty;
            _displayName = string.Empty;
            // With a null node the group keeps this default, so IsCustomColumn is true for such a
            // packet.
            _group = Global.DEFAULT_CUSTOM_GROUP;
            _readOnly = false;
            _hidden = false;
            _fromServer = false;
            _required = null;
            _enforceUniqueValues = null;
            _description = null;

            if (node != null)
            {
                _id = GetAttributeValue(node.Attributes[COL_ID]);
                _type = GetFieldTypeFromXMLNode(node);
                _name = GetAttributeValue(node.Attributes[COL_NAME]);
                _displayName = GetAttributeValue(node.Attributes[COL_DISPLAYNAME]);
                // bool.TryParse accepts true or false in any letter case and writes false when
                // parsing fails, so a missing or unreadable ReadOnly attribute means not
                // read-only.
                bool.TryParse(GetAttributeValue(node.Attributes[COL_READONLY]), out _readOnly);
                // With a node that lacks a Group attribute, the group becomes empty rather than
                // the default custom group, so IsCustomColumn is false.
                _group = GetAttributeValue(node.Attributes[COL_GROUP]);
                bool.TryParse(GetAttributeValue(node.Attributes[COL_HIDDEN]), out _hidden);
                _required = GetAttributeBoolValue(node.Attributes[COL_REQUIRED]);
                _enforceUniqueValues = GetAttributeBoolValue(node.Attributes[COL_ENFORCEUNIQUEVALUES]);
                _description = GetAttributeValue(node.Attributes[COL_DESCRIPTION]);
                _fromServer = true;
            }
        }

        public static ColumnType GetFieldTypeFromXMLNode(XmlNode node)
        {
            ColumnType type = ColumnType.Others;

            try
            {
                // Enum.Parse accepts a member name or a number. A missing attribute yields an
                // empty string, which throws ArgumentException just like an unknown name such as
                // "Integer", and the type stays Others. A number outside the members, such as
                // "42", parses without error to a value that no case in GetDataInfoPacket matches.
                type = (ColumnType)Enum.Parse(typeof(ColumnType), GetAttributeValue(node.Attributes[COL_TYPE]));
            }
            catch (ArgumentException)
            { }
            return type;
        }

        /// <summary>
        /// Returns empty rather than null for a missing attribute, so callers can pass the result
        /// straight to TryParse or compare it.
        /// </summary>
        public static string GetAttributeValue(XmlAttribute attr)
        {
            if (attr == null)
            {
                return string.Empty;
            }
            return attr.Value;
        }

        /// <summary>
        /// Yields null when the attribute is absent. A present but unparsable value, such as "1",
        /// yields false rather than null.
        /// </summary>
        public static bool? GetAttributeBoolValue(XmlAttribute attr)
        {
            bool? ret = null;
            if (attr != null)
            {
                bool value = false;
                bool.TryParse(attr.Value, out value);
                ret = value;
            }
            return ret;
        }

        /// <summary>
        /// Reads the inner text of the first Default child element, looked up with the x prefix
        /// mapped in Global.xnm. Returns empty when there is no such element.
        /// </summary>
        protected static string GetDefaultValueString(XmlNode node)
        {
            XmlNode defaultNode = node.SelectSingleNode("./x:Default", Global.xnm);
            if (defaultNode != null)
            {
                return defaultNode.InnerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns empty instead of failing when the node is null.
        /// </summary>
        public static string GetTextNodeValue(XmlNode node)
        {
            if (node == null)
            {
                return string.Empty;
            }
            return node.InnerText;
        }

        public string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public ColumnType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        public bool? Required
        {
            get
            {
                return this._required;
            }
            set
            {
                this._required = value;
            }
        }

        public bool? EnforceUniqueValues
        {
            get
            {
                return this._enforceUniqueValues;
            }
            set
            {
                this._enforceUniqueValues = value;
            }
        }

        public bool IsReadOnly
        {
            get { return this._readOnly; }
        }

        public bool IsHidden
        {
            get { return this._hidden; }
        }

        /// <summary>
        /// Exact string equality with Global.HIDDEN_GROUP; GetFieldColumnInfoPackets drops columns
        /// for which this is true.
        /// </summary>
        public bool IsHiddenGroup
        {
            get { return this._group == Global.HIDDEN_GROUP; }
        }

        /// <summary>
        /// True for a packet built without a node. For server fields it holds only when the Group
        /// attribute matches the constant exactly.
        /// </summary>
        public bool IsCustomColumn
        {
            get { return this._group == Global.DEFAULT_CUSTOM_GROUP; }
        }

        public bool IsFromServer
        {
            get { return this._fromServer; }
        }
    }

    /// <summary>
    /// Single-line text column: adds the maximum length and the text of the Default element.
    /// </summary>
    public class TextColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_MAXLENGTH = "MaxLength";

        #region Member Variables

        protected int _maxLength;
        protected string _defaultValue;

        #endregion

        public int MaxLength
        { get { return _maxLength; } set { _maxLength = value; } }

        public string DefaultValue
        { get { return this._defaultValue; } set { _defaultValue = value; } }

        public TextColumnInfo(XmlNode node) : base(node)
        {}

        public override void InitMembersFromXml(XmlNode node)
        {
            _maxLength = 255;
            _defaultValue = string.Empty;

            if (node != null)
            {
                // int.TryParse writes 0 on failure, so the reset is what restores 255. For
                // example, an absent MaxLength gives 255, while "100" gives 100.
                if (!int.TryParse(GetAttributeValue(node.Attributes[COL_MAXLENGTH]), out _maxLength))
                {   // default value
                    _maxLength = 255;
                }
                // Empty when the field has no Default element.
                _defaultValue = GetDefaultValueString(node);
            }
        }
    }

    /// <summary>
    /// Multi-line text column. Its COL_MAXLENGTH constant names the NumLines attribute, which fills
    /// NumLines.
    /// </summary>
    public class NoteColumnInfo: FieldInfoPacketBase
    {
        public static readonly string COL_MAXLENGTH = "NumLines";
        public static readonly string COL_UNLIMITEDLENTH = "UnlimitedLengthInDocumentLibrary";

        #region Member Variables

        protected int _numLines;
        protected bool _unlimitedLengthInDocumentLibrary;

        #endregion

        public int NumLines
        { get { return _numLines; } set { _numLines = value; } }

        public bool UnlimitedLengthInDocumentLibrary
        { get { return _unlimitedLengthInDocumentLibrary; } set { _unlimitedLengthInDocumentLibrary = value; } }

        public NoteColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _numLines = 6;
            _unlimitedLengthInDocumentLibrary = false;

            if (node != null)
            {
                // Same reset pattern as TextColumnInfo: an absent or non-integer NumLines gives 6.
                if (!int.TryParse(GetAttributeValue(node.Attributes[COL_MAXLENGTH]), out _numLines))
                {   // default value
                    _numLines = 6;
                }
                // An absent or unparsable value leaves false.
                bool.TryParse(GetAttributeValue(node.Attributes[COL_UNLIMITEDLENTH]), out _unlimitedLengthInDocumentLibrary);
            }
        }

    }


    /// <summary>
    /// Yes/no column whose default comes from the text of the Default element.
    /// </summary>
    public class BoolColumnInfo : FieldInfoPacketBase
    {
        #region Member Variables

        protected bool _defaultValue;

        #endregion

        public bool DefaultValue
        { get { return _defaultValue; } set { _defaultValue = value; } }

        public BoolColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _defaultValue = true;

            if (node != null)
            {
                // A missing Default element yields empty text, which fails to parse, so the
                // default is true. Text such as "FALSE" parses to false, while "0" fails to parse
                // and also gives true.
                if (!bool.TryParse(GetDefaultValueString(node), out _defaultValue))
                {   // default value
                    _defaultValue = true;
                }
            }
        }
    }

    /// <summary>
    /// Currency column: bounds and default held as doubles, with LCID and Decimals kept as raw
    /// strings.
    /// </summary>
    public class CurrencyColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_MIN = "Min";
        public static readonly string COL_MAX = "Max";
        public static readonly string COL_LCID = "LCID";
        public static readonly string COL_DECIMALS = "Decimals";

        /// <summary>
        /// Fallback bounds used when a node is present but lacks a parseable Min or Max. They lie
        /// slightly inside the double range, so a packet built without a node (double.MinValue and
        /// MaxValue) and one built from a node without bounds carry different extremes.
        /// </summary>
        public static readonly double MIN_DOUBLE_VAULE = -1.79E308;
        public static readonly double MAX_DOUBLE_VAULE = 1.79E308;

        #region Member Variables

        protected double _minValue;
        protected double _maxValue;
        protected double _defaultValue;
        protected string _LCID;
        protected string _decimals;

        #endregion

        public double MinValue
        { get { return _minValue; } set { _minValue = value; } }

        public double MaxValue
        { get { return _maxValue; } set { _maxValue = value; } }

        public string Decimals
        { get { return _decimals; } set { _decimals = value; } }

        public string LCID
        { get { return _LCID; } set { _LCID = value; } }

        public double DefaultValue
        { get { return _defaultValue; } set { _defaultValue = value; } }

        public CurrencyColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _minValue = double.MinValue;
            _maxValue = double.MaxValue;
            _defaultValue = 0;
            _LCID = string.Empty;
            _decimals = string.Empty;

            if (node != null)
            {
                // Parsing uses the invariant culture, so a server value like "1.5" parses the same
                // on every machine.
                if (!double.TryParse(GetAttributeValue(node.Attributes[COL_MIN]), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _minValue))
                {
                    _minValue = MIN_DOUBLE_VAULE;
                }
                // With Float and AllowThousands, Max="1,000.5" parses to 1000.5 and "1E3" to 1000.
                // An empty or absent value falls back to MAX_DOUBLE_VAULE.
                if (!double.TryParse(GetAttributeValue(node.Attributes[COL_MAX]), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _maxValue))
                {
                    _maxValue = MAX_DOUBLE_VAULE;
                }
                _LCID = GetAttributeValue(node.Attributes[COL_LCID]);
                // No fallback here: when the Default text fails to parse, TryParse leaves 0, which
                // matches the no-node default.
                double.TryParse(GetDefaultValueString(node), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _defaultValue);
                _decimals = GetAttributeValue(node.Attributes[COL_DECIMALS]);
            }
        }
    }

    /// <summary>
    /// Number column: the same bound and default parsing as CurrencyColumnInfo, with a Percentage
    /// flag in place of LCID.
    /// </summary>
    public class NumberColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_MIN = "Min";
        public static readonly string COL_MAX = "Max";
        public static readonly string COL_DECIMALS = "Decimals";
        public static readonly string COL_SHOWPERCENTAGE = "Percentage";

        public static readonly double MIN_DOUBLE_VAULE = -1.79E308;
        public static readonly double MAX_DOUBLE_VAULE = 1.79E308;

        #region Member Variables

        protected double _minValue;
        protected double _maxValue;
        protected double _defaultValue;
        protected string _decimals;
        protected bool _percentage;

        #endregion

        public double MinValue
        { get { return _minValue; } set { _minValue = value; } }

        public double MaxValue
        { get { return _maxValue; } set { _maxValue = value; } }

        public string Decimals
        { get { return _decimals; } set { _decimals = value; } }

        public bool Percentage
        { get { return _percentage; } set { _percentage = value; } }

        public double DefaultValue
        { get { return _defaultValue; } set { _defaultValue = value; } }

        public NumberColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _minValue = double.MinValue;
            _maxValue = double.MaxValue;
            _defaultValue = 0;
            _decimals = string.Empty;
            _percentage = false;

            if (node != null)
            {
                // Same fallback as in CurrencyColumnInfo: an absent or unparsable Min gives
                // MIN_DOUBLE_VAULE, not double.MinValue.
                if (!double.TryParse(GetAttributeValue(node.Attributes[COL_MIN]), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _minValue))
                {
                    _minValue = MIN_DOUBLE_VAULE;
                }
                if (!double.TryParse(GetAttributeValue(node.Attributes[COL_MAX]), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _maxValue))
                {
                    _maxValue = MAX_DOUBLE_VAULE;
                }
                double.TryParse(GetDefaultValueString(node), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _defaultValue);
                _decimals = GetAttributeValue(node.Attributes[COL_DECIMALS]);
                // False when the Percentage attribute is absent or unparsable.
                bool.TryParse(GetAttributeValue(node.Attributes[COL_SHOWPERCENTAGE]), out _percentage);
            }
        }
    }

    /// <summary>
    /// Choice column: the display format, whether fill-in values are allowed, the default choice
    /// text and the set of choices.
    /// </summary>
    public class ChoiceColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_CHOICEFOMAT = "Format";
        public static readonly string COL_FILLINCHOICE = "FillInChoice";
        public static readonly string COL_CHOICES = "CHOICES";

        #region Member Variables

        protected string _format;
        protected bool _fillInChoice;
        protected string _defaultValue;
        protected ColumnInfoPacket.Choice _choices;

        #endregion

        public ColumnInfoPacket.Choice Choices
        { get { return _choices; } set { _choices = value; } }

        public string Format
        { get { return _format; } set { _format = value; } }

        public bool FillInChoice
        { get { return _fillInChoice; } set { _fillInChoice = value; } }

        public string DefaultValue
        { get { return _defaultValue; } set { _defaultValue = value; } }

        public ChoiceColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _format = string.Empty;
            _fillInChoice = false;
            _defaultValue = string.Empty;
            // Starts from an empty Choice, so Choices is not null after initialisation, even for a
            // null node or a type other than Choice.
            _choices = new ColumnInfoPacket.Choice();

            if (node != null)
            {
                _format = GetAttributeValue(node.Attributes[COL_CHOICEFOMAT]);
                bool.TryParse(GetAttributeValue(node.Attributes[COL_FILLINCHOICE]), out _fillInChoice);
                _defaultValue = GetDefaultValueString(node);

                // Choices are read from the node only when Type, already set by the base
                // constructor, is Choice. GetDataInfoPacket builds this class only for that type,
                // but a direct construction for another type keeps the empty set.
                if (this.Type == ColumnType.Choice)
                {
                    _choices = ColumnInfoPacket.Choice.CreateFromXmlNode(node);
                }
            }
        }
    }

    /// <summary>
    /// Date and time column: the date format, display format and Default element text, all held as
    /// strings.
    /// </summary>
    public class DateTimeColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_DATETIMEFORMAT = "Format";
        public static readonly string COL_DISPLAYFORMAT = "FriendlyDisplayFormat";
        /// <summary>
        /// Known values for the Format and FriendlyDisplayFormat attributes; only DateOnly and
        /// Disable are used in this class, as no-node defaults.
        /// </summary>
        public const string COL_DATEFORMAT_DATETIME = "DateTime";
        public const string COL_DATEFORMAT_DATEONLY = "DateOnly";
        public const string COL_DATE_DISPLAYFORMAT_STANDARD = "Disable";
        public const string COL_DATE_DISPLAYFORMAT_Friendly = "Relative";

        #region Member Variables

        protected string _datetimeFormat;
        protected string _displayFormat;
        protected string _defaultValue;

        #endregion

        public string DatetimeFormat
        { get { return _datetimeFormat; } set { _datetimeFormat = value; } }

        public string DisplayFormat
        { get { return _displayFormat; } set { _displayFormat = value; } }

        public string DefaultValue
        { get { return _defaultValue; } set { _defaultValue = value; } }

        public DateTimeColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _datetimeFormat = COL_DATEFORMAT_DATEONLY;
            _displayFormat = COL_DATE_DISPLAYFORMAT_STANDARD;
            _defaultValue = string.Empty;

            if (node != null)
            {
                // With a node, an absent attribute gives an empty string rather than the DateOnly
                // or Disable default, which apply only when the node is null.
                _datetimeFormat = GetAttributeValue(node.Attributes[COL_DATETIMEFORMAT]);
                _displayFormat = GetAttributeValue(node.Attributes[COL_DISPLAYFORMAT]);
                _defaultValue = GetDefaultValueString(node);
            }
        }
    }

    /// <summary>
    /// Person column whose only extra setting is the selection mode string.
    /// </summary>
    public class UserColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_USERSELECTIONMODE = "UserSelectionMode";
        
        #region Member Variables

        protected string _userSelectionMode;

        #endregion

        public string UserSelectionMode
        { get { return _userSelectionMode; } set { _userSelectionMode = value; } }

        public UserColumnInfo(XmlNode node)
            : base(node)
        {}

        public override void InitMembersFromXml(XmlNode node)
        {
            _userSelectionMode = string.Empty;

            if (node != null)
            {
                // Reads the COL_USERSELECTIONMODE attribute declared above, so UserSelectionMode
                // holds whatever that attribute carries, or empty when it is absent.
                _userSelectionMode = GetAttributeValue(node.Attributes[COL_USERSELECTIONMODE]);
            }
        }
    }

    /// <summary>
    /// Hyperlink column; only its Format attribute is kept.
    /// </summary>
    public class URLColumnInfo : FieldInfoPacketBase
    {
        public static readonly string COL_URLFORMAT = "Format";

        #region Member Variables

        protected string _urlFormat;

        #endregion

        public string UrlFormat
        { get { return _urlFormat; } set { _urlFormat = value; } }

        public URLColumnInfo(XmlNode node)
            : base(node)
        { }

        public override void InitMembersFromXml(XmlNode node)
        {
            _urlFormat = string.Empty;

            if (node != null)
            {
                // Reads the COL_URLFORMAT attribute, so UrlFormat is empty unless the node has a
                // Format attribute.
                _urlFormat = GetAttributeValue(node.Attributes[COL_URLFORMAT]);
            }
        }
    }

    /// <summary>
    /// Catch-all for computed, lookup, multi-choice and unrecognised types. It carries only the
    /// common attributes, so its override has nothing to read.
    /// </summary>
    public class OthersColumnInfo : FieldInfoPacketBase
    {
        public OthersColumnInfo(XmlNode node)
            : base(node)
        { }
        public override void InitMembersFromXml(XmlNode node)
        { }
    }

    /// <summary>
    /// Fetches a content type's fields from the Lists web service and turns them into packets,
    /// using the WebServiceInfo given at construction.
    /// </summary>
    public class FieldsColumnInfo
    {
        #region Member Variables
        protected WebServiceInfo _wsInfo;
        #endregion

        public FieldsColumnInfo(WebServiceInfo wsInfo)
        {
            _wsInfo = wsInfo;
        }

        /// <summary>
        /// Service kind handed to WebServiceInfo.GetWebService; Lists in this class.
        /// </summary>
        protected WRType GetWRType()
        {
            return WRType.Lists;
        }

        public List<FieldInfoPacketBase> GetColumnList(string docId, string contentTypeId)
        {
            // The returned service is cast with as, so a service object of another class comes
            // back as null.
            SPLiberationLib.ListsWR.Lists listsWebService = _wsInfo.GetWebService(GetWRType()) as SPLiberationLib.ListsWR.Lists;

            // The content type XML returned here has a Fields child, found with the x prefix from
            // Global.xnm, that holds one node per field.
            XmlNode contentTypeNode = listsWebService.GetListContentType(docId, contentTypeId);

            List<FieldInfoPacketBase> sections = GetFieldColumnInfoPackets(contentTypeNode.SelectSingleNode("./x:Fields", Global.xnm));

            return sections;
        }

        /// <summary>
        /// Looks up the document's content type by name and returns its filtered column list, or an
        /// empty list when no content type is found.
        /// </summary>
        public List<FieldInfoPacketBase> GetColumnList(DocumentInfoPacket dip, string compareName = "")
        {
            ContentsInfoForDoc contentsInfoFD = new ContentsInfoForDoc(_wsInfo);
            // Only the empty string triggers the fallback to the document title; a null name is
            // passed on as it is.
            if (compareName == "")
            {
                compareName = dip.Title;
            }
            // Takes the document ID and the name to compare; a null result is handled below as "no
            // match".
            ContentInfoPacket contentInfoPacket = contentsInfoFD.GetContentType(dip.ID, compareName);

            if (contentInfoPacket != null)
            {
                return GetColumnList(dip.ID, contentInfoPacket.ID);
            }
            else
            {
                return new List<FieldInfoPacketBase>();
            }
        }

        /// <summary>
        /// Builds a packet for each child node of Fields and keeps only the ones a user can edit
        /// and see.
        /// </summary>
        private List<FieldInfoPacketBase> GetFieldColumnInfoPackets(XmlNode node)
        {
            List<FieldInfoPacketBase> packets = new List<FieldInfoPacketBase>();

            foreach (XmlNode sub in node.ChildNodes)
            {
                FieldInfoPacketBase infoPacket = GetDataInfoPacket(sub);
                // Null comes back for a type value that no switch case matches; such fields are
                // skipped.
                if (infoPacket != null)
                {
                    // A field is dropped if it is read-only, hidden or in the hidden group. For
                    // example, a field with ReadOnly="TRUE" never reaches the list, whatever its
                    // type.
                    if (!infoPacket.IsReadOnly && !infoPacket.IsHidden && !infoPacket.IsHiddenGroup)
                    {
                        packets.Add(infoPacket);
                    }
                }
            }

            return packets;
        }

        /// <summary>
        /// Factory that maps a field node's Type to its packet class; each constructor then reads
        /// both common and type-specific attributes from the same node.
        /// </summary>
        public static FieldInfoPacketBase GetDataInfoPacket(XmlNode sub)
        {
            FieldInfoPacketBase ret = null;

            // Upper-case aliases parse to the same values as the mixed-case names, so the cases
            // below cover both spellings.
            ColumnType curColumnType = FieldInfoPacketBase.GetFieldTypeFromXMLNode(sub);
            switch (curColumnType)
            {
                case ColumnType.Text:
                    ret = new TextColumnInfo(sub);
                    break;
                case ColumnType.Note:
                    ret = new NoteColumnInfo(sub);
                    break;
                case ColumnType.Number:
                    ret = new NumberColumnInfo(sub);
                    break;
                case ColumnType.Currency:
                    ret = new CurrencyColumnInfo(sub);
                    break;
                case ColumnType.DateTime:
                    ret = new DateTimeColumnInfo(sub);
                    break;
                case ColumnType.Choice:
                    ret = new ChoiceColumnInfo(sub);
                    break;
                case ColumnType.Boolean:
                    ret = new BoolColumnInfo(sub);
                    break;
                case ColumnType.URL:
                    ret = new URLColumnInfo(sub);
                    break;
                case ColumnType.User:
                    ret = new UserColumnInfo(sub);
                    break;
                // These types share OthersColumnInfo and keep only the common attributes. Others
                // is also the value a missing or unknown Type name turns into.
                case ColumnType.Computed:
                case ColumnType.Lookup:
                case ColumnType.MultiChoice:
                case ColumnType.Others:
                    ret = new OthersColumnInfo(sub);
                    break;
            }
            // Null only when the parsed value matches no case, such as a numeric Type outside the
            // enum members.
            return ret;
        }
        
                
    }
}
