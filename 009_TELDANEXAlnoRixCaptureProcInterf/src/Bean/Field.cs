/*
 * Holds the serializable settings beans for one index field and the objects around it: Field,
 * UpdateFieldInfo, the window-placement classes WindowPlacement, POINT and RECT, Database and
 * ChoiceList. Field, Database and ChoiceList each have two constructors. The parameterless one
 * fills every reference member with a fresh empty object or string. The copy constructor builds
 * new nested objects through their own copy constructors, and a null nested member stays null.
 * Copying a Field creates new ChoiceList, Database, BarCode and similar objects, so editing the
 * copy's nested settings does not reach back into the source field. DocumentTypeBean keeps these
 * fields in FieldSettingsList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceProcess;
using System.Drawing;
using System.Drawing.Imaging;
using log4net;
using log4net.Config;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Field class contain all information of a field include the pattern, setting
    /// </summary>
    /// 
    [DataContract]
    public class Field
    {
        /// <summary>
        /// The reference or the picture of the field.
        /// </summary>
        /// 
        [DataMember]
        public ConfigImage FieldImage
        {
            get;
            set;
        }

        /// <summary>
        /// The name and the ID both start as empty strings, and the copy constructor copies them as
        /// they are. Two copies of one field therefore share the same ID until a caller changes it.
        /// </summary>
        [DataMember]
        public String m_strFieldName
        { get; set; }
        [DataMember]
        public String m_strFieldID 
        { get; set; }
        [DataMember]
        public DetectRange ManualEntryDetectRange
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to NONE. DocumentTypeBean.HasOnlySystemReadOnlyFieldSettings treats a field as
        /// system-only when this is SYSTEM and m_bReadOnly is true. Changing either member
        /// therefore changes that check's answer.
        /// </summary>
        [DataMember]
        public DocumentTypeBean.FIELD_TYPE m_FieldType
        { get; set; }

        [DataMember]
        public DocumentTypeBean.ICR_MODETYPE  ManualEntryIcrModeType     // Fast/Fussy
        {
            get;set;
        }
        /// <summary>
        /// The parameterless constructor sets this to 1, not 0. A new field therefore starts with a
        /// length of one rather than the unlimited value noted beside the property.
        /// </summary>
        [DataMember]
        public Int32  ManualEntryIcrTextLength    // 0, no limit (auto), others, set length limit for scanner
        {
            get;set;
        }

        /// <summary>
        /// Starts as PROFILE_NAME, with m_SystemDateFormat starting as DDMMYYYY. Both are set even
        /// when m_FieldType is not SYSTEM.
        /// </summary>
        [DataMember]
        public DocumentTypeBean.SYSTEM_VALUE_TYPE m_SystemValueType
        { get; set; }
        [DataMember]
        public DocumentTypeBean.FIELD_DATE_FORMAT   m_SystemDateFormat
        { get; set; }
        [DataMember]
        public String  m_strSystemEnvironmentValue
        { get; set; }
        /// <summary>
        /// Starts as an empty list. The copy constructor copies its entries into a new list, so
        /// adding to a copied field's list leaves the source's list unchanged.
        /// </summary>
        [DataMember]
        public List<String> m_strCombinationMetaDataIDList
        { get; set; }

        [DataMember]
        public bool m_bRequire
        { get; set; }
        [DataMember]
        public bool m_bReadOnly
        { get; set; }
        [DataMember]
        public bool m_bSticky
        { get; set; }
        [DataMember]
        public bool m_bDatabaseLookup
        { get; set; }

        [DataMember]
        public bool m_bUseCharacterMask
        { get; set; }
        [DataMember]
        public string m_strUseCharacterRulesMask
        { get; set; }
        /// <summary>
        /// m_iMinLength and m_iMaxLength default to 1 and 10 even while this flag is false, so the
        /// bounds already hold values when the flag is switched on.
        /// </summary>
        [DataMember]
        public bool m_bUseLength
        { get; set; }
        [DataMember]
        public int m_iMinLength
        { get; set; }
        [DataMember]
        public int m_iMaxLength
        { get; set; }


        /// <summary>
        /// Same pattern as the length rule, using doubles: the defaults are 1 and 10 and stay in
        /// place while the flag is false.
        /// </summary>
        [DataMember]
        public bool m_bUseNumericValue
        { get; set; }
        [DataMember]
        public double m_dMinNumericValue
        { get; set; }
        [DataMember]
        public double m_dMaxNumericValue
        { get; set; }


        /// <summary>
        /// The parameterless constructor never assigns this, so a new Field holds
        /// default(DateTime), which is DateTime.MinValue. The copy constructor still copies it
        /// across.
        /// </summary>
        [DataMember]
        public DateTime m_dScanStartTime
        { get; set; }
        [DataMember]
        public bool m_bAllPagesApplied
        { get; set; }
        /// <summary>
        /// Defaults to page 1, paired with m_bAllPagesApplied starting as false.
        /// </summary>
        [DataMember]
        public int  m_iAppliedPageNo
        { get; set; }

        /// <summary>
        /// BarcodeSetting and JSONParsingSetting are both BarCode instances. Each is created
        /// separately in the constructors, so the two never share one object.
        /// </summary>
        [DataMember]
        public BarCode  BarcodeSetting                  // Barcode cell size and resolution setting
        { get; set; }
        [DataMember]
        public OCR  OcrSetting                          // ICR cell size and fast/fussy mode seting
        { get; set; }

        [DataMember]
        public string m_strFieldResult                  // OCR or field setting result
        { get; set; }
        [DataMember]
        public ChoiceList ChoiceList
        { get; set; }

        [DataMember]
        public bool m_bUseDatabaseLookup
        { get; set; }
        [DataMember]
        public Database DatabaseLookup
        { get; set; }
        /// <summary>
        /// These three members are strings despite their prefix. All three default to empty.
        /// </summary>
        [DataMember]
        public string  m_bIsUsingDatabaseLookupFromOtherFieldID
        { get; set; }
        [DataMember]
        public  string m_bIsUsingDatabaseLookupFromOtherFieldTableName
        { get; set; }
         [DataMember]
        public  string m_bIsUsingDatabaseLookupFromOtherFieldFieldName
        { get; set; }
         [DataMember]
         public bool m_bIsHideField
        { get; set; }

        /// <summary>
        /// Defaults to -1 rather than 0.
        /// </summary>
        [DataMember]
        public Int32 m_iMetadataIndex
        { get; set; }
        // Manual Batch - SPDL Format and Capture Format meta data sql method
        [DataMember]
        public bool m_bUpdated
        { get; set; }

        // Reference Split value
        [DataMember]
        public string m_strRefSplitFieldID
        { get; set; }
        [DataMember]
        public int m_iRefSplitFieldUseNo
        { get; set; }
        [DataMember]
        public int m_iRefCustomSplitStart
        { get; set; }
        [DataMember]
        public int m_iRefCustomSplitEnd
        { get; set; }
        /// <summary>
        /// The parameterless constructor leaves this at false and does not set it. The copy
        /// constructor does copy it.
        /// </summary>
        [DataMember]
        public bool m_bSplitNumberExceed
        { get; set; }
        [DataMember]
        public Split SplitSetting
        { get; set; }

        // Reference JSON PARSING value
        [DataMember]
        public string m_strRefJSONPARSINGFieldID
        { get; set; }
        /// <summary>
        /// Left at false by the parameterless constructor and carried over by the copy constructor,
        /// like m_bSplitNumberExceed.
        /// </summary>
        [DataMember]
        public bool m_bJSONObjectNameNotExist
        { get; set; }
        [DataMember]
        public BarCode JSONParsingSetting
        { get; set; }

        // Allow user to enter value manually
        [DataMember]
        public string FieldFromSharpointID
        { get; set; }

        // Meta Data Get Field Value From SharePoint
        [DataMember]
        public SPSFieldInfo SPSColumnInfo
        { get; set; }

        /// <summary>
        /// Gives every reference-typed member a non-null value. DataContractSerializer does not run
        /// constructors when it deserializes, so a Field read from serialized data gets these
        /// defaults only for members that appear in that data; members missing from the data stay
        /// null or zero.
        /// </summary>
        public Field()
        {
            FieldImage = new ConfigImage();
            m_strFieldName = string.Empty;
            m_strFieldID = string.Empty;
            ManualEntryDetectRange = new DetectRange();
            m_FieldType = DocumentTypeBean.FIELD_TYPE.NONE;
            m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME;
            m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.DDMMYYYY;
            m_strSystemEnvironmentValue = string.Empty;
            m_strCombinationMetaDataIDList = new List<string>();
            m_bRequire = false;
            m_bReadOnly = false;
            m_bSticky = false;
            m_bUseCharacterMask = false;
            m_strUseCharacterRulesMask = string.Empty;
            m_bUseLength = false;
            m_iMinLength = 1;
            m_iMaxLength = 10;
            m_bUseNumericValue = false;
            m_dMinNumericValue = 1;
            m_dMaxNumericValue = 10;
            m_bAllPagesApplied = false;
            m_iAppliedPageNo = 1;
            BarcodeSetting = new BarCode();
            OcrSetting = new OCR();
            m_strFieldResult = string.Empty;
            ChoiceList = new ChoiceList();
            DatabaseLookup = new Database();
            m_bUseDatabaseLookup = false;
            m_bDatabaseLookup = false;
            m_bIsUsingDatabaseLookupFromOtherFieldID = string.Empty;
            m_bIsUsingDatabaseLookupFromOtherFieldTableName = string.Empty;
            m_bIsUsingDatabaseLookupFromOtherFieldFieldName = string.Empty;
            m_bIsHideField = false;
            m_iMetadataIndex = -1;

            ManualEntryIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
            ManualEntryIcrTextLength = 1;

            // Reference Split value
            m_strRefSplitFieldID = string.Empty;
            m_iRefSplitFieldUseNo = 1;
            m_iRefCustomSplitStart = 1;
            m_iRefCustomSplitEnd = 1;
            SplitSetting = new Split();

            // Reference JSON PARSING value
            m_strRefJSONPARSINGFieldID = string.Empty;
            JSONParsingSetting = new BarCode();

            // Allow user to enter value manually
            FieldFromSharpointID = string.Empty;

            // Meta Data Get Field Value From SharePoint
            SPSColumnInfo = new SPSFieldInfo();
        }
        /// <summary>
        /// Reads members of field straight away, so a null argument throws NullReferenceException.
        /// Nested objects are rebuilt through their copy constructors. A nested member that is null
        /// in the source stays null in the copy rather than getting a default. Strings are assigned
        /// directly.
        /// </summary>
        public Field(Field field)
        {
            FieldImage = field.FieldImage != null ? new ConfigImage(field.FieldImage) : null;
            m_strFieldName = field.m_strFieldName;
            m_strFieldID = field.m_strFieldID;
            ManualEntryDetectRange = field.ManualEntryDetectRange != null ? new DetectRange(field.ManualEntryDetectRange) : null;
            m_FieldType = field.m_FieldType;
            m_SystemValueType = field.m_SystemValueType;
            m_SystemDateFormat = field.m_SystemDateFormat;
            m_strSystemEnvironmentValue = field.m_strSystemEnvironmentValue;
            // Creates a new List over the same string elements. Because strings are immutable, the
            // copy and the source cannot affect each other through this list.
            m_strCombinationMetaDataIDList = field.m_strCombinationMetaDataIDList != null ? new List<string>(field.m_strCombinationMetaDataIDList) : null;
            m_bRequire = field.m_bRequire;
            m_bReadOnly = field.m_bReadOnly;
            m_bSticky = field.m_bSticky;
            m_bUseCharacterMask = field.m_bUseCharacterMask;
            m_strUseCharacterRulesMask = field.m_strUseCharacterRulesMask;
            m_bUseLength = field.m_bUseLength;
            m_iMinLength = field.m_iMinLength;
            m_iMaxLength = field.m_iMaxLength;
            m_bUseNumericValue = field.m_bUseNumericValue;
            m_dMinNumericValue = field.m_dMinNumericValue;
            m_dMaxNumericValue = field.m_dMaxNumericValue;
            m_dScanStartTime = field.m_dScanStartTime;
            m_bAllPagesApplied = field.m_bAllPagesApplied;
            m_iAppliedPageNo = field.m_iAppliedPageNo;
            BarcodeSetting = field.BarcodeSetting != null ? new BarCode(field.BarcodeSetting) : null;
            OcrSetting = field.OcrSetting != null ? new OCR(field.OcrSetting) : null;
            m_strFieldResult = field.m_strFieldResult;
            ChoiceList = field.ChoiceList != null ? new ChoiceList(field.ChoiceList) : null;
            DatabaseLookup = field.DatabaseLookup != null ? new Database(field.DatabaseLookup) : null;
            m_bUseDatabaseLookup = field.m_bUseDatabaseLookup;
            m_bDatabaseLookup = field.m_bDatabaseLookup;
            m_bIsUsingDatabaseLookupFromOtherFieldID = field.m_bIsUsingDatabaseLookupFromOtherFieldID;
            m_bIsUsingDatabaseLookupFromOtherFieldTableName = field.m_bIsUsingDatabaseLookupFromOtherFieldTableName;
            m_bIsUsingDatabaseLookupFromOtherFieldFieldName = field.m_bIsUsingDatabaseLookupFromOtherFieldFieldName;
            m_bIsHideField = field.m_bIsHideField;
            m_iMetadataIndex = field.m_iMetadataIndex;
            ManualEntryIcrModeType = field.ManualEntryIcrModeType;
            ManualEntryIcrTextLength = field.ManualEntryIcrTextLength;

            // Reference Split value
            m_strRefSplitFieldID = field.m_strRefSplitFieldID;
            m_iRefSplitFieldUseNo = field.m_iRefSplitFieldUseNo;
            m_iRefCustomSplitStart = field.m_iRefCustomSplitStart;
            m_iRefCustomSplitEnd = field.m_iRefCustomSplitEnd;
            m_bSplitNumberExceed = field.m_bSplitNumberExceed;
            // SplitSetting follows the same rule as the other nested settings: a new Split when
            // the source has one, null otherwise.
            SplitSetting = field.SplitSetting != null ? new Split(field.SplitSetting) : null;

            // Reference JSON PARSING value
            m_strRefJSONPARSINGFieldID = field.m_strRefJSONPARSINGFieldID;
            m_bJSONObjectNameNotExist = field.m_bJSONObjectNameNotExist;
            JSONParsingSetting = field.JSONParsingSetting != null ? new BarCode(field.JSONParsingSetting) : null;

            // Allow user to enter value manually
            FieldFromSharpointID = field.FieldFromSharpointID;

            // Meta Data Get Field Value From SharePoint
            SPSColumnInfo = field.SPSColumnInfo != null ? new SPSFieldInfo(field.SPSColumnInfo) : null;
        }
    }

    [ServiceContract]
    public class UpdateFieldInfo
    {
        [DataMember]
        public String FieldID
        { get; set; }
        [DataMember]
        public String StrValue
        { get; set; }
        [DataMember]
        public DetectRange Region
        {
            get;
            set;
        }
        [DataMember]
        public Int32 FieldDpi
        {
            get;
            set;
        }
        [DataMember]
        public DocumentTypeBean.ICR_MODETYPE FieldMarkingType
        {
            get;set;
        }
        [DataMember]
        public Int32 lCells
        {
            get;
            set;
        }

        /// <summary>
        /// Starts with empty strings and a fresh DetectRange. FieldDpi is 0, the marking type is
        /// SIMPLETEXT and lCells is 1.
        /// </summary>
        public UpdateFieldInfo()
        {
            FieldID = string.Empty;
            StrValue = string.Empty;
            Region = new DetectRange();
            FieldDpi = 0;
            FieldMarkingType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
            lCells = 1;
        }
    }

    // Profile file Bean
    [DataContract]
    public class WindowPlacement
    {
        /// <summary>
        /// length and flags both start at 0 in the constructor.
        /// </summary>
        [DataMember]
        public Int32 length                              // No need to set before calling GetWindowPlacement, SetWindowPlacement
        { get; set; }
        [DataMember]
        public Int32 flags                               // The following members are only valid if length >= sizeof(WindowPlacement)
        { get; set; }
        [DataMember]
        public Int32 showCmd
        { get; set; }
        [DataMember]
        public POINT ptMinPosition
        { get; set; }
        [DataMember]
        public POINT ptMaxPosition
        { get; set; }
        [DataMember]
        public RECT rcNormalPosition
        { get; set; }

        /// <summary>
        /// POINT and RECT are classes, not structs. They must be created here before their x, y,
        /// left, right, top and bottom are assigned; without the new calls, those assignments would
        /// throw NullReferenceException.
        /// </summary>
        public WindowPlacement() 
        {
            length = 0;
            flags = 0;
            ptMaxPosition = new POINT();
            ptMinPosition = new POINT();
            rcNormalPosition = new RECT();
            // These zero assignments only repeat what a freshly created POINT or RECT already
            // holds, since Int32 properties default to 0.
            ptMaxPosition.x = 0;
            ptMaxPosition.y = 0;
            ptMinPosition.x = 0;
            ptMinPosition.y = 0;
            rcNormalPosition.left = 0;
            rcNormalPosition.right = 0;
            rcNormalPosition.top = 0;
            rcNormalPosition.bottom = 0;
            showCmd = 1;
        }
    }

    /// <summary>
    /// Plain holder for an x and y pair. It has no constructor, so both start at 0.
    /// </summary>
    [DataContract]
    public class POINT
    {
        [DataMember]
        public Int32 x
        { get; set; }
        [DataMember]
        public Int32 y
        { get; set; }
    }

    /// <summary>
    /// Holds four Int32 edges and has no constructor, so each edge starts at 0.
    /// </summary>
    [DataContract]
    public class RECT
    {
        [DataMember]
        public Int32 left
        { get; set; }
        [DataMember]
        public Int32 top
        { get; set; }
        [DataMember]
        public Int32 right
        { get; set; }
        [DataMember]
        public Int32 bottom
        { get; set; }
    }

    // Meta Data Database Lookup
    [DataContract]
    public class Database
    {
        [DataMember]
        public string m_strDataSource
        { get; set; }
        [DataMember]
        public string m_strUserName
        { get; set; }
        [DataMember]
        public string m_strPassword
        { get; set; }
        [DataMember]
        public string m_strTable           // DCM_Test/fields
        { get; set; }
        [DataMember]
        public string m_strChoiceField
        { get; set; }
        [DataMember]
        public List<String> m_strChoiceFieldList
        { get; set; }

        /// <summary>
        /// All strings start empty and m_strChoiceFieldList starts as an empty list, so a new
        /// Database can be enumerated without a null check.
        /// </summary>
        public Database()
        {
            m_strChoiceField = string.Empty;
            m_strDataSource = string.Empty;
            m_strUserName = string.Empty;
            m_strPassword = string.Empty;
            m_strTable = string.Empty;

            m_strChoiceFieldList = new List<string>();
        }
        /// <summary>
        /// A null db throws NullReferenceException on the first line. The choice-field list is
        /// rebuilt as a new list, or kept null if the source list is null.
        /// </summary>
        public Database(Database db)
        {
            m_strChoiceField = db.m_strChoiceField;
            m_strDataSource = db.m_strDataSource;
            m_strUserName = db.m_strUserName;
            m_strPassword = db.m_strPassword;
            m_strTable = db.m_strTable;

            m_strChoiceFieldList = db.m_strChoiceFieldList != null ? new List<string>(db.m_strChoiceFieldList) : null;
        }
    }

    // Meta Data ChoiceList
    [DataContract]
    public class ChoiceList
    {
        [DataMember]
        public string m_strChoiceList
        { get; set; }
        [DataMember]
        public bool m_bImportFromDatabase
        { get; set; }
        [DataMember]
        public Database m_ChoiceListDataBase
        { get; set; }
        /// <summary>
        /// A new ChoiceList starts with an empty text value, m_bImportFromDatabase set to false and
        /// its own empty Database. That Database is not shared with Field.DatabaseLookup.
        /// </summary>
        public ChoiceList()
        {
            m_strChoiceList = string.Empty;
            m_bImportFromDatabase = false;
            m_ChoiceListDataBase = new Database();
        }

        /// <summary>
        /// Copies the text and the flag, then rebuilds the nested Database through Database's copy
        /// constructor, or leaves it null if the source's is null. A null choices argument throws
        /// NullReferenceException.
        /// </summary>
        public ChoiceList(ChoiceList choices)
        {
            m_strChoiceList = choices.m_strChoiceList;
            m_bImportFromDatabase = choices.m_bImportFromDatabase;
            m_ChoiceListDataBase = choices.m_ChoiceListDataBase != null ? new Database(choices.m_ChoiceListDataBase) : null;
        }
    }
}
