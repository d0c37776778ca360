/*
 * Holds one list field as a data packet. Init fills it either from a field XML node or with local
 * defaults. The properties expose those values, and ToDataRow copies them into a DataTable row
 * whose columns are named by the COL_ constants. When Init gets a node, the packet is flagged as
 * coming from the server with operation None; when it gets no node, the packet stays marked Add,
 * with the custom group and the system source ID. Choice fields keep their options in a nested
 * Choice object stored as the content. A failed operation is recorded by attaching an ErrorInfo,
 * which makes IsError true.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using SPLiberationLib.Properties;

namespace SPLiberationLib
{
    /// <summary>
    /// フィールドデータを処理するDataPacket
    /// </summary>
    public class ColumnInfoPacket: DataPacketBase
    {
        /// <summary>
        /// フィールドの型
        /// </summary>
        public enum ColType {
            /// <summary>テキスト</summary>
            Text=0,
            /// <summary>数値</summary>
            Number=1,
            /// <summary>選択肢</summary>
            Choice=2,
            /// <summary>その他</summary>
            Others=3
        }

        /// <summary>
        /// そのフィールドに対してどのような操作をしたか、をもつ。
        /// 列登録画面・一括列登録画面・一括列更新画面で操作をする場合に使用する。
        /// </summary>
        public enum Oper {
            /// <summary>操作なし：サーバから取得した時点の状態</summary>
            None,
            /// <summary>新規登録</summary>
            Add,
            /// <summary>更新</summary>
            Update,
            /// <summary>削除</summary>
            Delete
        }

        /// <summary>
        /// Choice型を使う場合の、CHOICE内容
        /// </summary>
        public class Choice
        {
            /// <summary>
            /// Options in the order they were read or parsed; the Choices property hands out this
            /// same list, so callers can add to it directly, as CreateFromXmlNode does.
            /// </summary>
            protected List<string> _choices;
            /// <summary>
            /// Starts as an empty string and is only replaced when a default is supplied to the
            /// constructor or the setter.
            /// </summary>
            protected string _defaultChoice;
            /// <summary>
            /// コンストラクタ
            /// </summary>
            public Choice()
            {
                // Both fields are set here so that the chained constructors and FromString can
                // rely on a non-null list.
                _choices = new List<string>();
                _defaultChoice = string.Empty;
            }

            /// <summary>
            /// 文字列から初期化するコンストラクタ
            /// </summary>
            /// <param name="choicesStr">改行区切りの文字列</param>
            public Choice(string choicesStr) : this()
            {
                // Runs after this() has created the empty list, so the parsed options are added to
                // a fresh list.
                FromString(choicesStr);
            }

            /// <summary>
            /// 文字列とデフォルト値から初期化するコンストラクタ
            /// </summary>
            /// <param name="choicesStr">改行区切りの文字列</param>
            /// <param name="defaultChoice">デフォルト値</param>
            public Choice(string choicesStr,string defaultChoice) : this(choicesStr)
            {
                // Assigned after the options are parsed; the default is not checked against the
                // option list, so it may name a value that is not among the choices.
                _defaultChoice = defaultChoice;
            }

            /// <summary>
            /// 選択肢のリスト
            /// </summary>
            public List<string> Choices
            {
                get { return _choices; }
            }

            /// <summary>
            /// デフォルト値
            /// </summary>
            public string DefaultChoice
            {
                get { return _defaultChoice; }
                set { _defaultChoice = value; }
            }

            /// <summary>
            /// 改行区切りの文字列にして出力
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Each option is followed by a newline, including the last one. For example,
                // options A and B give "A", newline, "B", newline.
                string ans = string.Empty;
                foreach (string c in _choices)
                {
                    // Repeated string concatenation rebuilds the string once per option.
                    ans += string.Format("{0}{1}", c, Environment.NewLine);
                }
                return ans;
            }

            /// <summary>
            /// 改行区切りの文字列から選択肢リストを（再）構築する
            /// </summary>
            /// <param name="choicesStr"></param>
            public void FromString(string choicesStr)
            {
                // Clearing first makes this a full replacement rather than an append, so calling
                // it twice with the same text does not duplicate options.
                _choices.Clear();
                // Splits only on the platform newline and drops empty entries. The trailing
                // newline written by ToString therefore adds no blank option, and ToString output
                // parses back to the same list. A null argument makes Split throw a
                // NullReferenceException.
                var lst = choicesStr.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
                _choices.AddRange(lst);
            }

            #region コンバータ
            /// <summary>
            /// XmlNodeからChoiceデータを作成する
            /// </summary>
            /// <param name="node">作成の元になるノード</param>
            /// <returns>作成したChoiceデータ</returns>
            public static Choice CreateFromXmlNode(XmlNode node)
            {
                Choice cr = new Choice();
                // The ".//" path collects CHOICE elements at any depth below the node, using the x
                // prefix mapped in Global.xnm, and keeps them in document order.
                var svs = node.SelectNodes(".//x:CHOICE", Global.xnm);
                foreach (XmlNode sv in svs)
                {
                    cr.Choices.Add(sv.InnerText);
                }
                // Unlike the CHOICE search, this looks only at a direct Default child; when it is
                // missing, the default stays an empty string.
                var refNode = node.SelectSingleNode("./x:Default", Global.xnm);
                if (refNode != null)
                {
                    cr.DefaultChoice = refNode.InnerText;
                }
                return cr;
            }
            #endregion コンバータ
        }

        /// <summary>
        /// エラーを保持するクラス
        /// </summary>
        public class ErrorInfo
        {
            /// <summary>
            /// Set only by the constructor; the public property has no setter, so outside code
            /// cannot change it.
            /// </summary>
            protected string _errorCode;
            /// <summary>
            /// エラーコード
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
            }

            protected string _errorText;
            /// <summary>
            /// エラー文
            /// </summary>
            public string ErrorText
            {
                get { return _errorText; }
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="errorCode">エラーコード</param>
            /// <param name="errorText">エラー文</param>
            public ErrorInfo(string errorCode, string errorText)
            {
                // Both values are stored exactly as given; null is accepted, and IsError on the
                // owning objects depends only on whether this ErrorInfo instance exists.
                _errorCode = errorCode;
                _errorText = errorText;
            }
        }

        #region 定数
        #region カラム名
        /// <summary>
        /// ID
        /// </summary>
        public static readonly string COL_ID = "ID";
        /// <summary>
        /// Type
        /// </summary>
        public static readonly string COL_TYPE = "Type";
        /// <summary>
        /// Name
        /// </summary>
        public static readonly string COL_NAME = "Name";
        /// <summary>
        /// DisplayName
        /// </summary>
        public static readonly string COL_DISPLAYNAME = "DisplayName";
        /// <summary>
        /// AuthoringInfo
        /// </summary>
        public static readonly string COL_AUTHORINGINFO = "AuthoringInfo";
        /// <summary>
        /// SourceID
        /// </summary>
        public static readonly string COL_SOURCEID = "SourceID";
        /// <summary>
        /// ReadOnly
        /// </summary>
        public static readonly string COL_READONLY = "ReadOnly";
        /// <summary>
        /// Group
        /// </summary>
        public static readonly string COL_GROUP = "Group";
        /// <summary>
        /// FromBaseType
        /// </summary>
        public static readonly string COL_FROMBASETYPE = "FromBaseType";
        /// <summary>
        /// AllowDeletion
        /// </summary>
        public static readonly string COL_ALLOWDELETION = "AllowDeletion";
        /// <summary>
        /// Hidden
        /// </summary>
        public static readonly string COL_HIDDEN = "Hidden";
        #endregion カラム名

        /// <summary>
        /// 型の表示内容
        /// </summary>
        protected static Dictionary<ColType, string> _typeMap = new Dictionary<ColType, string>()
        {
            {ColType.Text,"テキスト"},
            {ColType.Number,"数値"},
            {ColType.Choice,"選択肢"},
            {ColType.Others,"その他"}
        };
        #endregion 定数

        #region メンバ
        #region メンバ変数
        /// <summary>ID</summary>
        protected string _id;
        /// <summary>種類</summary>
        protected ColType _type;
        /// <summary>名前</summary>
        protected string _name;
        /// <summary>表示名</summary>
        protected string _displayName;
        /// <summary>AuthoringInfo</summary>
        protected string _authoringInfo;
        /// <summary>ソースID</summary>
        protected string _sourceID;
        /// <summary>読み取り専用か</summary>
        protected bool _readOnly;
        /// <summary>どの列グループに属しているか</summary>
        protected string _group;
        /// <summary>サーバから取得した列オブジェクトか</summary>
        protected bool _fromServer;
        /// <summary>列に対する操作</summary>
        protected Oper _oper;
        /// <summary>セットされている値</summary>
        protected object _content;

        /// <summary>列の背景色（ローカルでのみ使用）</summary>
        protected string _columnColor;
        /// <summary>フィールドの種類の定義群から作成しているか、を取得する プロパティ</summary>
        protected bool _fromBaseType;
        /// <summary>フィールドを削除できるかどうかを取得する プロパティ</summary>
        protected bool _allowDeletion;
        /// <summary>ビュでフィールドが表示されるかどうかを取得する プロパティ</summary>
        protected bool _viewShowColumn;
        /// <summary>隠しフィールドかどうか</summary>
        protected bool _hidden;
        /// <summary>
        /// エラー情報
        /// </summary>
        protected ErrorInfo _errorInfo;
        /// <summary>
        /// メソッドを特定するID。
        /// </summary>
        protected string _methodId;
        /// <summary>型ごとの列情報</summary>
        protected FieldInfoPacketBase _fieldInfoPacket;
        #endregion メンバ変数

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="node">初期化データが記載されているノード</param>
        public ColumnInfoPacket(XmlNode node) : base(node) { }
        /// <summary>
        /// コンストラクタ（ローカル用）
        /// </summary>
        /// <param name="content">値。型に合わせて値を入れる。文字と数値はstring（数値はそのままだとおかしくなる）、日付はdatetime、選択では選択値をstring、複数の場合はList&lt;string&gt;</param>
        public ColumnInfoPacket(string displayName,ColType colType,object content) : base(null)
        {
            // These assignments run after the base constructor has completed, so they overwrite
            // whatever the base constructor left in these fields.
            _displayName = displayName;
            _type = colType;
            // Content is kept only when the type is Choice and the value is a Choice object; any
            // other value is ignored, and _content keeps whatever it held before.
            if (Type == ColType.Choice && content is Choice) _content = content;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="node">初期化データが記載されているノード</param>
        public override void Init(XmlNode node)
        {
            // Every field is reset first, so a packet initialised without a node ends up with
            // these defaults: type Others, empty strings, and Oper.Add.
            _id = string.Empty; _type = ColType.Others; _name = string.Empty;
            // The source ID defaults to the system value, the same value SetCustomSourceID
            // assigns.
            _displayName = string.Empty; _authoringInfo = string.Empty; _sourceID = Global.SOURCE_ID;
            // The group default goes through ConvertToCustomGroup, so a packet initialised without
            // a node reports IsCustomColumn as true.
            _readOnly = false; ConvertToCustomGroup(); 
            _fromServer = false;
            _oper = Oper.Add; _content = null;
            _fromBaseType = false; _allowDeletion = false; _viewShowColumn = false; _hidden = false;
            _errorInfo = null; 
            _methodId = string.Empty;

            // Only a real field node replaces the defaults; with null, the packet stays a locally
            // created column waiting to be added.
            if (node != null)
            {
                _id = GetAttributeValue(node.Attributes[COL_ID]);
                try
                {
                    // Enum.Parse accepts a member name such as "Choice" and also a numeric string
                    // such as "2". An unknown name throws ArgumentException, and so does a null
                    // value, since ArgumentNullException derives from it; the catch leaves the
                    // type at Others.
                    _type = (ColType)Enum.Parse(typeof(ColType), GetAttributeValue(node.Attributes[COL_TYPE]));
                }
                catch (System.ArgumentException) { }
                _name = GetAttributeValue(node.Attributes[COL_NAME]);
                _displayName = GetAttributeValue(node.Attributes[COL_DISPLAYNAME]);
                _authoringInfo = GetAttributeValue(node.Attributes[COL_AUTHORINGINFO]);
                _sourceID = GetAttributeValue(node.Attributes[COL_SOURCEID]);
                // TryParse accepts "true" or "false" in any letter case; any other text, such as
                // "1", sets the out field to false. The flags therefore default to false rather
                // than failing.
                Boolean.TryParse(GetAttributeValue(node.Attributes[COL_READONLY]), out _readOnly);
                _group = GetAttributeValue(node.Attributes[COL_GROUP]);
                Boolean.TryParse(GetAttributeValue(node.Attributes[COL_FROMBASETYPE]), out _fromBaseType);
                Boolean.TryParse(GetAttributeValue(node.Attributes[COL_ALLOWDELETION]), out _allowDeletion);
                Boolean.TryParse(GetAttributeValue(node.Attributes[COL_HIDDEN]), out _hidden);
                // Must come after the type is parsed, because only Choice fields build their
                // option list from the node.
                if (Type == ColType.Choice) _content = Choice.CreateFromXmlNode(node);
                _fieldInfoPacket = FieldsColumnInfo.GetDataInfoPacket(node);
                // These two flags are set last, and only in the node branch, so a packet read from
                // the server starts with no pending operation.
                _fromServer = true;
                _oper = Oper.None;
            }
        }
        #endregion 初期化

        #region データハンドリング
        /// <summary>
        /// DataRowに変換
        /// </summary>
        /// <param name="dt">DataRowを作成するDataTable</param>
        /// <returns>変換されたDataRow</returns>
        public override DataRow ToDataRow(DataTable dt)
        {
            DataRow r = dt.NewRow();
            // The table must already define every column named by the COL_ constants, or the
            // DataRow indexer throws ArgumentException. The type is stored as the enum value, not
            // as its display name.
            r[COL_ID] = _id; r[COL_TYPE] = _type; r[COL_NAME] = _name; r[COL_DISPLAYNAME] = _displayName;
            r[COL_AUTHORINGINFO] = _authoringInfo; r[COL_SOURCEID] = _sourceID; r[COL_READONLY] = _readOnly;
            r[COL_GROUP] = _group; r[COL_FROMBASETYPE] = _fromBaseType; r[COL_ALLOWDELETION] = _allowDeletion; r[COL_HIDDEN] = _hidden;
            // The row is created by NewRow but not added to dt; the caller must add it to the
            // table's Rows.
            return r;
        }

        /// <summary>
        /// フィールドのsys上のID
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 型定義情報
        /// </summary>
        public ColType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// 種類名をStringで取得する
        /// </summary>
        public string _Type
        {
            // Returns the enum member name, for example "Number" for ColType.Number.
            get { return Enum.GetName(typeof(ColType), _type); }
        }

        public string TypeName
        {
            // Maps the type to its Japanese display label; every defined ColType has an entry, so
            // defined values always find one.
            get { return _typeMap[Type]; }
        }

        public static Dictionary<ColType, string> TypeMap
        {
            get { return _typeMap; }
        }

        /// <summary>
        /// Reverse lookup from display label to type; for example, "数値" returns ColType.Number.
        /// </summary>
        public static ColType GetTypeFromTypeName(string typeName)
        {
            if (_typeMap.ContainsValue(typeName))
            {
                foreach (KeyValuePair<ColType, string> kvp in _typeMap)
                {
                    if (kvp.Value == typeName) return kvp.Key;
                }
            }
            // Reached whenever the label is not one of the map's values; it throws SPException
            // with the message from the resource MSGID03.
            throw new SPException(Properties.Resources.MSGID03);
        }

        /// <summary>
        /// フィールドの内部名。URLに用いられる名前。
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// フィールドの表示名
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        /// <summary>
        /// AuthoringInfo
        /// </summary>
        public string AuthoringInfo
        {
            get { return _authoringInfo; }
        }

        /// <summary>
        /// ソースID
        /// </summary>
        public string SourceID
        {
            get { return _sourceID; }
        }

        /// <summary>
        /// そのフィールドが読み取り専用かどうか
        /// </summary>
        public bool IsReadOnly
        {
            get { return _readOnly; }
        }

        /// <summary>
        /// フィールドが属するグループ
        /// </summary>
        public string Group
        {
            get { return _group; }
        }
        /// <summary>
        /// フィールドが隠しの属性を持つか
        /// </summary>
        public bool IsHiddenGroup
        {
            // True only when the group string equals Global.HIDDEN_GROUP exactly; this is separate
            // from the Hidden attribute reported by IsHidden.
            get { return _group == Global.HIDDEN_GROUP; }
        }
        /// <summary>
        /// グループ名をカスタムに変更する
        /// </summary>
        public void ConvertToCustomGroup()
        {
            // Also called by Init as the group default, before any Group attribute from a node
            // overwrites it.
            _group = Global.DEFAULT_CUSTOM_GROUP;
        }
        /// <summary>
        /// ソースIDをシステムのものにする
        /// </summary>
        public void SetCustomSourceID()
        {
            // Restores the same source ID that Init uses as its default for packets created
            // without a node.
            _sourceID = Global.SOURCE_ID;
        }

        /// <summary>
        /// サーバから取得した列オブジェクトか
        /// </summary>
        public bool IsFromServer
        {
            get { return _fromServer; }
        }

        /// <summary>
        /// 列に対する操作
        /// </summary>
        public Oper Operation
        {
            get { return _oper; }
            set { _oper = value; }
        }

        /// <summary>
        /// フィールドの値（コンテンツ）
        /// </summary>
        public object Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// GUI編集が可能なグループかどうか取得するプロパティ
        /// グループがカスタムグループと一致するかどうか
        /// </summary>
        public bool IsCustomColumn
        {
            // An exact string comparison with the default custom group, the group that
            // ConvertToCustomGroup assigns.
            get { return _group == Global.DEFAULT_CUSTOM_GROUP; }
        }

        #region Local
        /// <summary>
        /// ローカル管理上の列の色
        /// </summary>
        public string ColumnColor
        {
            get { return _columnColor; }
            set { _columnColor = value; }
        }

        /// <summary>
        /// フィールドの種類の定義群から作成しているか、を取得する プロパティ
        /// </summary>
        public bool IsFromBaseType
        {
            get { return _fromBaseType; }
        }
        /// <summary>
        /// フィールドを削除できるかどうか
        /// </summary>
        public bool IsAllowDeletion
        {
            get { return _allowDeletion; }
        }
        /// <summary>
        /// ビュに列が表示されるかどうかを取得するプロパティ
        /// </summary>
        public bool IsViewShowColumn
        {
            get { return _viewShowColumn; }
            set { _viewShowColumn = value; }
        }
        /// <summary>
        /// フィールドが隠しかどうか
        /// </summary>
        public bool IsHidden
        {
            get { return _hidden; }
        }

        /// <summary>
        /// 表示情報を返す
        /// 必須フィールド認識のため
        /// </summary>
        public string WebDisplayName
        {
            get
            {
                // The two strings are joined with no separator.
                return DisplayName+AuthoringInfo;
            }
        }
        /// <summary>
        /// エラー情報
        /// </summary>
        public ErrorInfo ErrInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }
        /// <summary>
        /// エラーが起こったかどうかの確認
        /// false：エラー無しで、操作が成功していることを示す
        /// </summary>
        public bool IsError
        {
            // Depends only on whether an ErrorInfo is attached, not on its code or text; setting
            // ErrInfo to null clears the error.
            get { return !(_errorInfo == null); }
        }
        /// <summary>
        /// 型ごとの列情報（サーバから取得した列のみ）
        /// </summary>
        public FieldInfoPacketBase FieldInfoPacket
        {
            // In this class, this is assigned only in Init's node branch, from
            // FieldsColumnInfo.GetDataInfoPacket.
            get { return _fieldInfoPacket; }
        }
        /// <summary>
        /// メソッドを特定するID
        /// </summary>
        public string MethodId
        {
            get { return _methodId; }
            set { _methodId = value; }
        }
        #endregion Local
        #endregion データハンドリング

        #endregion メンバ
    }
}
