#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

#endregion

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// DC - Image Configuration
    /// </summary>
    [DataContract]
    public class ConfigImage
    {
        #region public property

        /// <summary>
        /// Get/Set Page Dpi
        /// </summary>
        [DataMember]
        public int m_iPageDpi { get; set; }

        /// <summary>
        /// Get/Set Page Width
        /// </summary>
        [DataMember]
        public int m_iPageWidth { get; set; }

        /// <summary>
        /// Get/Set Page Height
        /// </summary>
        [DataMember]
        public int m_iPageHeight { get; set; }

        /// <summary>
        /// Get/Set Page BitCount
        /// </summary>
        [DataMember]
        public DocumentTypeBean.BIT_COUNT m_PageBitCount { get; set; }

        /// <summary>
        /// Get/Set Content File Url(X:/...)
        /// </summary>
        [DataMember]
        public string m_strPageFileName { get; set; }

        /// <summary>
        /// Get/Set Page Rotate
        /// </summary>
        [DataMember]
        public PageInfo.ORIENTATION m_PageRotate { get; set; }

        /// <summary>
        /// Get/Set Show String
        /// </summary>
        [DataMember]
        public string m_strTestShowString { get; set; }

        #endregion

        #region construct

        /// <summary>
        /// default construct
        /// </summary>
        public ConfigImage()
        {
            //Init Class member
            this.m_iPageDpi = 0;
            // A width, height and DPI of zero mean "not yet known", so consumers must not divide
            // by these values before they are filled in.
            this.m_iPageWidth = 0;
            this.m_iPageHeight = 0;
            this.m_PageBitCount = DocumentTypeBean.BIT_COUNT.NONE;
            this.m_strPageFileName = string.Empty;
            this.m_PageRotate = PageInfo.ORIENTATION.ORIENTATION_0;
            this.m_strTestShowString = string.Empty;
        }

        /// <summary>
        /// Copy construct
        /// </summary>
        public ConfigImage(ConfigImage configImage)
        {
            // This is a member-by-member copy; a member added to the class must be added here too,
            // or copies will fall back to its default value.
            this.m_iPageDpi = configImage.m_iPageDpi;
            this.m_iPageWidth = configImage.m_iPageWidth;
            this.m_iPageHeight = configImage.m_iPageHeight;
            this.m_PageBitCount = configImage.m_PageBitCount;
            this.m_strPageFileName = configImage.m_strPageFileName;
            this.m_PageRotate = configImage.m_PageRotate;
            this.m_strTestShowString = configImage.m_strTestShowString;
        }
        #endregion
    }

    /// <summary>
    /// DC - destination page
    /// </summary>
    [DataContract]
    public class Destination
    {
        /// <summary>
        /// Get/Set Release Destination Type
        /// </summary>
        [DataMember]
        public DocumentTypeBean.LINKING_TYPE m_ReleaseTo { get; set; }

        /// <summary>
        /// Get/Set SharePoint Info
        /// </summary>
        [DataMember]
        public SharePoint m_SharePoint { get; set; }

        /// <summary>
        /// Get/Set Network Folder Info
        /// </summary>
        [DataMember]
        public NetworkFolder m_NetworkFolder { get; set; }
        /// <summary>
        /// Get/Set Ftp Info
        /// </summary>
        [DataMember]
        public Ftp m_FtpSettings { get; set; }

        /// <summary>
        /// Get/Set ReleasePluginName Info
        /// </summary>
        [DataMember]
        public ReleaseAPIInfo m_ReleaseAPIInfo { get; set; }

        /// <summary>
        /// Get/Set Network Folder Setting
        /// </summary>
        [DataMember]
        public List<FolderAndNameSchema> m_FolderAndSchemaSettingList { get; set; }
        
        /// <summary>
        /// Get/Set Program Path
        /// </summary>
        [DataMember]
        public string m_strProgramPath { get; set; }
        
        /// <summary>
        /// Get/Set Program Argument
        /// </summary>
        [DataMember]
        public string m_strArgument { get; set; }

        /// <summary>
        /// Get/Set Application Work Folder
        /// </summary>
        [DataMember]
        public string m_strApplicationWorkFolder { get; set; }

        /// <summary>
        /// Batch Folder and Imprinter Setting
        /// </summary>
        [DataMember]
        public BatchFolderAndImprinter m_BatchFolderAndImprinter { get; set; }

        /// <summary>
        /// Get/Set Is UseNetworkFolderName? (only batch release)
        /// </summary>
        [DataMember]
        public bool m_bUseFixedNameChecked { get; set; }


        /// <summary>
        ///  Construct
        /// </summary>
        public Destination()
        {
            //init property
            this.m_ReleaseTo = DocumentTypeBean.LINKING_TYPE.NONE;
            // Each sub-setting is created up front, so readers can reach into any destination type
            // without null checks, whichever type m_ReleaseTo selects.
            this.m_SharePoint = new SharePoint();
            this.m_NetworkFolder = new NetworkFolder();
            this.m_FtpSettings = new Ftp();
            this.m_ReleaseAPIInfo = new ReleaseAPIInfo();
            this.m_FolderAndSchemaSettingList = new List<FolderAndNameSchema>();
            // Exactly three schema slots are created, matching the three output file type entries
            // in DocumentProfileInfo. Code that indexes 0 to 2 depends on this count, so changing
            // it affects both lists.
            for (int i = 0; i < 3; i++)
            {
                FolderAndNameSchema m_schema= new FolderAndNameSchema();
                this.m_FolderAndSchemaSettingList.Add(m_schema);
            }
         
            this.m_strProgramPath = string.Empty;
            // The default argument is "%f" instead of an empty string, so a program destination
            // gets a non-empty argument unless it is changed.
            this.m_strArgument = "%f";
            this.m_strApplicationWorkFolder = string.Empty;
            this.m_bUseFixedNameChecked = false;
            this.m_BatchFolderAndImprinter = new BatchFolderAndImprinter();
        }
    }

    /// <summary>
    /// DC - Detect Area Range
    /// </summary>
    [DataContract]
    public class DetectRange
    {
        /// <summary>
        /// Range Top
        /// </summary>
        [DataMember]
        public int m_iDetectRangeTop { get; set; }
        /// <summary>
        /// Range Bottom
        /// </summary>
        [DataMember]
        public int m_iDetectRangeBottom { get; set; }
        /// <summary>
        /// Range Left
        /// </summary>
        [DataMember]
        public int m_iDetectRangeLeft { get; set; }
        /// <summary>
        /// Range Right
        /// </summary>
        [DataMember]
        public int m_iDetectRangeRight { get; set; }

        /// <summary>
        /// Default construct
        /// </summary>
        public DetectRange()
        {
            //init member
            this.m_iDetectRangeTop = 0;
            this.m_iDetectRangeBottom = 0;
            this.m_iDetectRangeLeft = 0;
            this.m_iDetectRangeRight = 0;
        }

        /// <summary>
        /// construct 2
        /// </summary>
        public DetectRange(int left, int top, int right, int bottom)
        {
            // The arguments come in left, top, right, bottom order, which differs from the top,
            // bottom, left, right order used in the other constructors.
            m_iDetectRangeLeft = left;
            m_iDetectRangeTop = top;
            m_iDetectRangeRight = right;
            m_iDetectRangeBottom = bottom;
        }

        /// <summary>
        /// Copy construct
        /// </summary>
        public DetectRange(DetectRange range)
        {
            // The copy carries all four edges, so changing one copy never affects the source.
            this.m_iDetectRangeTop = range.m_iDetectRangeTop;
            this.m_iDetectRangeBottom = range.m_iDetectRangeBottom;
            this.m_iDetectRangeLeft = range.m_iDetectRangeLeft;
            this.m_iDetectRangeRight = range.m_iDetectRangeRight;
        }

        /// <summary>
        /// convert to rectangle
        /// </summary>
        public Rectangle ToRectAngle()
        {
            // The edges are treated as exclusive right and bottom bounds. For example, left 10 and
            // right 110 give a width of 100.
            int width = m_iDetectRangeRight - m_iDetectRangeLeft;
            int height = m_iDetectRangeBottom - m_iDetectRangeTop;
            // An inverted or zero-size range, such as right equal to left or bottom above top,
            // collapses to an empty rectangle at the origin instead of one with negative size.
            if (width > 0 && height > 0)
            {
                return new Rectangle(m_iDetectRangeLeft, m_iDetectRangeTop, width, height);
            }
            else
            {
                return new Rectangle(0, 0, 0, 0);
            }
        }
    }

    /// <summary>
    /// DC - DocumentProfile
    /// </summary>
    [DataContract]
    public class DocumentProfileInfo
    {
        #region public property

        /// <summary>
        /// Get/Set Document XML File
        /// </summary>
        [DataMember]
        public string m_strDocumentXmlFileName { get; set; }

        /// <summary>
        /// Get/Set Document Name
        /// </summary>
        [DataMember]
        public string m_strDocumentName { get; set; }

        /// <summary>
        /// Get/Set Document Icon File
        /// </summary>
        [DataMember]
        public string m_strIconFileName { get; set; }

        /// <summary>
        /// Get/Set Document Description
        /// </summary>
        [DataMember]
        public string m_strDocumentDescription { get; set; }

        /// <summary>
        /// Get/Set Document Hot Key
        /// </summary>
        [DataMember]
        public string m_strHotKey { get; set; }

        /// <summary>
        /// Get/Set Document Profile Type
        /// </summary>
        [DataMember]
        public DocumentTypeBean.PROFILE_TYPE m_ProfileType { get; set; }



        //Document Separator
        /// <summary>
        /// Get/Set Document must Blank page Separator
        /// </summary>
        [DataMember]
        public bool m_bUseDocumentBlankPageSeparator { get; set; }

        /// <summary>
        /// Get/Set Document must PageCount Separator
        /// </summary>
        [DataMember]
        public bool m_bUseDocumentPageCountSeparator { get; set; }

        /// <summary>
        /// Get/Set Document must PatchCode Separator
        /// </summary>
        [DataMember]
        public bool m_bUseDocumentPatchCodeSeparator { get; set; }

        /// <summary>
        /// Get/Set Document must Barcode Separator
        /// </summary>
        [DataMember]
        public bool m_bUseDocumentBarcodeSeparator { get; set; }

        /// <summary>
        /// Get/Set Document must Ocr Separator
        /// </summary>
        [DataMember]
        public bool m_bUseDocumentOcrSeparator { get; set; }


        //Batch Separator
        /// <summary>
        /// Get/Set Batch must Blank page Separator
        /// </summary>
        [DataMember]
        public bool m_bUseBatchBlankPageSeparator { get; set; }

        /// <summary>
        /// Get/Set Batch must PageCount Separator
        /// </summary>
        [DataMember]
        public bool m_bUseBatchPageCountSeparator { get; set; }

        /// <summary>
        /// Get/Set Batch must PatchCode Separator
        /// </summary>
        [DataMember]
        public bool m_bUseBatchPatchCodeSeparator { get; set; }

        /// <summary>
        /// Get/Set Batch must Barcode Separator
        /// </summary>
        [DataMember]
        public bool m_bUseBatchBarcodeSeparator { get; set; }

        /// <summary>
        /// Get/Set Batch Ocr Separator
        /// </summary>
        [DataMember]
        public bool m_bUseBatchOcrSeparator { get; set; }


        /// <summary>
        /// Get/Set Release to Destination
        /// </summary>
        [DataMember]
        public DocumentTypeBean.LINKING_TYPE m_ReleaseTo { get; set; }

        /// <summary>
        /// Get/Set ensure Capture Profile
        /// </summary>
        [DataMember]
        public string m_strScannerProfile { get; set; }

        /// <summary>
        /// Get/Set Select Scanner Device
        /// </summary>
        [DataMember]
        public string m_strScannerName { get; set; }

        /// <summary>
        /// Get/Set Profile Modify Time
        /// </summary>
        [DataMember]
        public DateTime m_dtModifyTime { get; set; }

        /// <summary>
        /// Get/Set Profile Create Time
        /// </summary>
        [DataMember]
        public DateTime m_dtCreateTime { get; set; }

        /// <summary>
        /// Get/Set Field Count
        /// </summary>
        [DataMember]
        public int m_iFieldCount { get; set; }

        /// <summary>
        /// Get/Set Profile Priority
        /// </summary>
        [DataMember]
        public DocumentTypeBean.PROFILE_PRIORITY m_ProfilePriority { get; set; }
        
        /// <summary>
        /// Get/Set output FileTypes
        /// </summary>
        [DataMember]
        public List<FileFormat> OutputFileTypeList { get; set; }

        /// <summary>
        /// Get/Set released to use PluginName list
        /// </summary>
        [DataMember]
        public String m_strReleaseAPIName { get; set; }

        #endregion

        #region construct functions

        /// <summary>
        /// default construct
        /// </summary>
        public DocumentProfileInfo()
        {
            //init property
            this.m_strDocumentXmlFileName = string.Empty;
            this.m_strDocumentName = string.Empty;
            this.m_strDocumentDescription = string.Empty;
            this.m_strIconFileName = string.Empty;
            //init the Separator checkBox
            this.m_bUseDocumentBlankPageSeparator = false;
            this.m_bUseDocumentPageCountSeparator = false;
            this.m_bUseDocumentPatchCodeSeparator = false;
            this.m_bUseDocumentBarcodeSeparator = false;
            this.m_bUseDocumentOcrSeparator = false;

            this.m_bUseBatchBlankPageSeparator = false;
            this.m_bUseBatchPageCountSeparator = false;
            this.m_bUseBatchPatchCodeSeparator = false;
            this.m_bUseBatchBarcodeSeparator = false;
            this.m_bUseBatchOcrSeparator = false;

            this.m_ReleaseTo = DocumentTypeBean.LINKING_TYPE.NONE;
            this.m_strScannerProfile = string.Empty;
            this.m_strScannerName = string.Empty;
            this.m_strHotKey = string.Empty;
            this.m_iFieldCount = 0;
            this.m_ProfilePriority = DocumentTypeBean.PROFILE_PRIORITY.NORMAL;
            //init time
            this.m_dtCreateTime = DateTime.UtcNow;
            this.m_dtModifyTime = DateTime.UtcNow;
            this.m_ProfileType = DocumentTypeBean.PROFILE_TYPE.PUBLIC;
            
            //init OutFileTypeList
            this.OutputFileTypeList = new List<FileFormat>();
            // Three output formats are preset, each defaulting to TIFF without sharp output, in
            // line with the three folder schema slots in Destination.
            for (int i = 0; i < 3; i++)
            {
                this.OutputFileTypeList.Add(new FileFormat());
            }

            this.m_strReleaseAPIName = string.Empty;

        }
        #endregion
    }

    /// <summary>
    /// DC - File Format
    /// </summary>
    [DataContract]
    public class FileFormat
    {
        /// <summary>
        /// Get/Set Sharp Image
        /// </summary>
        [DataMember]
        public bool m_bSharpOutput { get; set; }

        /// <summary>
        /// Get/Set Output file format
        /// </summary>
        [DataMember]
        public DocumentTypeBean.FILE_FORMAT m_OutputFileType { get; set; }

        /// <summary>
        /// The default format is TIFF with sharp output off, so each preset slot in
        /// DocumentProfileInfo is usable as soon as it is created.
        /// </summary>
        public FileFormat()
        {
            this.m_bSharpOutput = false;
            this.m_OutputFileType = DocumentTypeBean.FILE_FORMAT.TIFF;
        }
    }

    /// <summary>
    /// DC - DocummentProfileInfoList
    /// </summary>
    [DataContract]
    public class DocumentProfileInfoList
    {
        /// <summary>
        /// Get/Set Profile List
        /// </summary>
        [DataMember]
        public List<DocumentProfileInfo> DocumentProfileList { get; set; }
        /// <summary>
        /// default construct
        /// </summary>
        public DocumentProfileInfoList()
        {
            // The list starts empty rather than null, so an empty profile list serializes as an
            // empty collection.
            this.DocumentProfileList = new List<DocumentProfileInfo>();
        }
    }

    /// <summary>
    /// DC - Ftp Destination
    /// </summary>
    [DataContract]
    public class Ftp
    {
        #region public property

        /// <summary>
        /// Get/Set Ftp Host Name
        /// </summary>
        [DataMember]
        public string m_strFtpHostName { get; set; }

        /// <summary>
        /// Get/Set Ftp Port Number
        /// </summary>
        [DataMember]
        public int m_iFtpPortNumber { get; set; }

        /// <summary>
        /// Get/Set Ftp Folder
        /// </summary>
        [DataMember]
        public string m_strFtpFolder { get; set; }

        /// <summary>
        /// Get/Set Ftp Login User Name
        /// </summary>
        [DataMember]
        public string m_strFtpUserName { get; set; }

        /// <summary>
        /// Get/Set Login Password
        /// </summary>
        [DataMember]
        public string m_strFtpPassword { get; set; }

        /// <summary>
        /// Get/Set Enable Ftp anonymous login
        /// </summary>
        [DataMember]
        public bool m_bDoFtpAnonymous { get; set; }

        /// <summary>
        /// Get/Set EmailAddress for releasing
        /// </summary>
        [DataMember]
        public string m_strEmailAddresses { get; set; }

        /// <summary>
        /// Get/Set Set up timeout
        /// </summary>
        [DataMember]
        public bool m_bDoFtpSetUpTimeOut { get; set; }

        /// <summary>
        /// Get/Set Ftp SessionTimeout
        /// </summary>
        [DataMember]
        public short m_sFtpSessionTimeOut { get; set; }

        /// <summary>
        /// Get/Set Ftp DataTransfer TimeOut
        /// </summary>
        [DataMember]
        public short m_sFtpDataTransferTimeOut { get; set; }

        #endregion

        #region construct functions

        /// <summary>
        /// default construct
        /// </summary>
        public Ftp()
        {
            this.m_strFtpHostName = string.Empty;
            // Port 21 is the standard FTP control port.
            this.m_iFtpPortNumber = 21;
            this.m_strFtpFolder = string.Empty;
            this.m_strFtpUserName = string.Empty;
            this.m_strFtpPassword = string.Empty;
            this.m_bDoFtpAnonymous = false;
            this.m_strEmailAddresses = string.Empty;
            this.m_bDoFtpSetUpTimeOut = false;
            // Both timeouts default to 60, but they are kept in a short, so values above 32767
            // cannot be stored.
            this.m_sFtpSessionTimeOut = 60;
            this.m_sFtpDataTransferTimeOut = 60;
        }
        #endregion
    }


    /// <summary>
    /// DC - Generic Data
    /// </summary>
    [DataContract]
    [KnownType("GetKnownType")]
    public class GenericData
    {
        [DataMember]
        public object Object;

        /// <summary>
        /// There is no parameterless constructor; the data contract serializer builds instances
        /// without running any constructor, so Object may be null after deserialization.
        /// </summary>
        public GenericData(object genericData)
        {
            this.Object = genericData;
        }

        /// <summary>
        /// The serializer calls this by name through the KnownType attribute, so renaming it breaks
        /// the attribute lookup. Every type whose full name contains the Bean namespace is
        /// registered, so new bean types are accepted automatically inside Object.
        /// </summary>
        static Type[] GetKnownType()
        {
            // get all known types in class.
            List<Type> lKnown = new List<Type>();
            // The assembly is loaded by its simple name each time the known types are resolved, so
            // renaming the assembly breaks serialization of GenericData.
            foreach (Type t in System.Reflection.Assembly.Load("TELDANEX.AlnoRix.Capture.Proc.Interface").GetTypes())
            {
                // This is a substring match, not an exact namespace match, so nested namespaces
                // under Bean are included as well.
                if (t.FullName.Contains("TELDANEX.AlnoRix.Capture.Proc.Interface.Bean"))
                {
                    lKnown.Add(t);
                }
            }

            return lKnown.ToArray();
        }
    }

    /// <summary>
    /// DC - Index Information
    /// </summary>
    [DataContract]
    public class IndexInfo
    {
        #region public property

        /// <summary>
        /// Get/Set Index output option
        /// </summary>
        [DataMember]
        public bool m_bOutputIndexInfo { get; set; }

        /// <summary>
        /// Get/Set Index File Type
        /// </summary>
        [DataMember]
        public DocumentTypeBean.INDEXINGINFO_FILETYPE m_IndexInfoFileType { get; set; }

        /// <summary>
        /// Get/Set Index Overwrite Option
        /// </summary>
        [DataMember]
        public bool m_bIndexInfoOverwrite { get; set; }

        /// <summary>
        /// Get/Set Index File Name
        /// </summary>
        [DataMember]
        public string m_strIndexFileName { get; set; }

        /// <summary>
        /// Get/Set Output Index Flag... 
        /// </summary>
        [DataMember]
        public bool m_bOutputIndexInfoEachDocument { get; set; }

        /// <summary>
        /// Get/Set Index File Name use automatically
        /// </summary>
        [DataMember]
        public bool m_bAutomatically { get; set; }

        /// <summary>
        /// Get/Set Index File Name Automatically
        /// </summary>
        [DataMember]
        public string m_strIndexAutomaticallyFileName { get; set; }

        /// <summary>
        /// Get/Set Index Info Type
        /// </summary>
        [DataMember]
        public string m_strIndexInfoTypeString { get; set; }

        /// <summary>
        /// Get/Set Index CSV separator string
        /// </summary>
        [DataMember]
        public string m_strIndexInfoCSVSeparator { get; set; }

        #endregion

        #region construct functions

        /// <summary>
        /// Default construct
        /// </summary>
        public IndexInfo()
        {
            //init property value
            this.m_bOutputIndexInfo = false;
            this.m_IndexInfoFileType = DocumentTypeBean.INDEXINGINFO_FILETYPE.UNICODE_TEXT;
            this.m_bIndexInfoOverwrite = false;
            // "INDEX" is only the manual file name; because automatic naming is on by default,
            // m_strIndexAutomaticallyFileName takes effect unless m_bAutomatically is cleared.
            this.m_strIndexFileName = "INDEX";
            this.m_bOutputIndexInfoEachDocument = true;
            this.m_bAutomatically = true;
            this.m_strIndexAutomaticallyFileName = string.Empty;
            // The default is the full list of index fields joined by '/', taken from
            // IndexInfoOutputType.INDEXTYPE_DEFAULT.
            this.m_strIndexInfoTypeString = IndexInfoOutputType.INDEXTYPE_DEFAULT;
            this.m_strIndexInfoCSVSeparator = ",";
        }
        #endregion
    }

    /// <summary>
    /// DC - output folder and file name settings
    /// </summary>
    [DataContract]
    public class FolderAndNameSchema
    {
        /// <summary>
        /// Get/Set Output Folder String
        /// </summary>
        [DataMember]
        public string m_strOutputFolder { get; set; }

        /// <summary>
        /// Get/Set Output Folder Show String
        /// </summary>
        [DataMember]
        public string m_strOutputShowFolder { get; set; }

        /// <summary>
        /// Get/Set Output Folder Show String (FTP)
        /// </summary>
        [DataMember]
        public string m_strOutputShowFolderForFTP { get; set; }

        /// <summary>
        /// Get/Set Add Folder File Name 
        /// </summary>
        [DataMember]
        public bool m_bUseOutputFolder { get; set; }

        /// <summary>
        /// Get/Set Output File Name and Rules
        /// </summary>
        [DataMember]
        public string m_strImageFileName { get; set; }

       /// <summary>
        /// Get/Set Document Counter Add to File Name
       /// </summary>
        [DataMember]
        public bool m_bUpdateDocument { get; set; }

        /// <summary>
        /// Get/Set Page Counter Add to File Name
        /// </summary>
        [DataMember]
        public bool m_bUpdatePage { get; set; } 

        /// <summary>
        /// Get/Set Edit Counter
        /// </summary>
        [DataMember]
        public bool m_bEditDocumentCounter { get; set; }

        /// <summary>
        /// Get/Set Edit Counter
        /// </summary>
        [DataMember]
        public bool m_bEditPageCounter { get; set; }

        /// <summary>
        /// Get/Set Edit Counter
        /// </summary>
        [DataMember]
        public string m_strEditableString { get; set; }
        
        /// <summary>
        /// Get/Set Start Value For Document
        /// </summary>
        [DataMember]
        public int m_iDocStartValue { get; set; }

        /// <summary>
        /// Get/Set Start Value For Page
        /// </summary>
        [DataMember]
        public int m_iPageStartValue { get; set; }

        /// <summary>
        /// Get/Set Is Document/Page fixed number of digits?
        /// </summary>
        [DataMember]
        public bool m_bDigitsFix { get; set; }

        /// <summary>
        /// Get/Set Digits for Document
        /// </summary>
        [DataMember]
        public int m_iDcMinDigit { get; set; }

        /// <summary>
        /// Get/Set Digits for Page
        /// </summary>
        [DataMember]
        public int m_iPcMinDigit { get; set; }

        /// <summary>
        /// Get/Set Output File Type
        /// </summary>
        [DataMember]
        public DocumentTypeBean.FILE_FORMAT m_OutputFileType { get; set; }


        /// <summary>
        ///  Get/Set Output Compress Field
        /// </summary>
        [DataMember]
        public DocumentTypeBean.COMPRESSION_TYPE m_CompressionType { get; set; }


        /// <summary>
        /// con struct
        /// </summary>
        public FolderAndNameSchema()
        {
            //init property value
            //OutputFolder property default is "Public Folder", is all user using the station scan image folder.
            this.m_strOutputFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            // Both the stored folder and the shown folder start at the shared public documents
            // folder of the machine, so every user on the station writes images to the same place.
            this.m_strOutputShowFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            this.m_strOutputShowFolderForFTP = string.Empty;
            this.m_bUseOutputFolder = false;
            // The default name is "img" followed by one rule tag from
            // CommonFunc.FILENAME_RULES_LIST. The index 16 depends on the order of that list, so
            // reordering it changes this default.
            this.m_strImageFileName = "img<" + CommonFunc.FILENAME_RULES_LIST[16] + ">";
            this.m_bUpdateDocument = false;
            // By default only the page counter is added to file names, and the document counter is
            // left off.
            this.m_bUpdatePage = true;
            //We have no support file name edit counter
            this.m_bEditDocumentCounter = false;
            // Editing the counters is not supported, so these stay false and the editable string
            // stays empty.
            this.m_bEditPageCounter = false;
            this.m_strEditableString = string.Empty;
            this.m_iDocStartValue = 1;
            this.m_iPageStartValue = 1;
            this.m_bDigitsFix = false;

            // The document and page counters are padded to at least 4 digits; for example, page 7
            // becomes 0007 when fixed digits are on.
            this.m_iDcMinDigit = 4;
            this.m_iPcMinDigit = 4;

            // NONE leaves the format unset here, so the profile's own output format list decides
            // instead.
            this.m_OutputFileType = DocumentTypeBean.FILE_FORMAT.NONE;
            this.m_CompressionType = DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED;

        }

        /// <summary>
        /// con struct
        /// </summary>
        public FolderAndNameSchema(FolderAndNameSchema Schema)
        {
            //init property value
            this.m_bDigitsFix = Schema.m_bDigitsFix;
            // This copies every serialized member except m_bUpdateDocument's neighbours only as
            // listed; any member added to the class must also be added here, or copies will reset
            // it to its type default.
            this.m_bEditDocumentCounter = Schema.m_bEditDocumentCounter;
            this.m_bEditPageCounter = Schema.m_bEditPageCounter;
            this.m_bUpdateDocument = Schema.m_bUpdateDocument;
            this.m_bUpdatePage = Schema.m_bUpdatePage;
            this.m_bUseOutputFolder = Schema.m_bUseOutputFolder;
            this.m_CompressionType = Schema.m_CompressionType;
            this.m_iDcMinDigit = Schema.m_iDcMinDigit;
            this.m_iDocStartValue = Schema.m_iDocStartValue;
            this.m_iPageStartValue = Schema.m_iPageStartValue;
            this.m_iPcMinDigit = Schema.m_iPcMinDigit;
            this.m_OutputFileType = Schema.m_OutputFileType;
            this.m_strEditableString = Schema.m_strEditableString;
            this.m_strImageFileName = Schema.m_strImageFileName;
            this.m_strOutputFolder = Schema.m_strOutputFolder;
            this.m_strOutputShowFolder = Schema.m_strOutputShowFolder;
            this.m_strOutputShowFolderForFTP = Schema.m_strOutputShowFolderForFTP;
        }
    }

    /// <summary>
    /// DC - Index Info Output type Setting
    /// </summary>
    [DataContract]
    public class IndexInfoOutputType
    {
        /// <summary>
        /// Get/Set No.of Separator
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_SEPARATORNO = "SeparatorNo";

        /// <summary>
        /// Get/Set Total Pages in Current Document
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_TOTALPAGESINCURRENTDOCUMENT = "TotalPagesInCurrentDocument";

        /// <summary>
        /// Get/Set Page Number in Document
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_PAGENUMBERINDOCUMENT = "PageNumberInDocument";

        /// <summary>
        /// Get/Set Page Number 
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_PAGENUM = "PageNumber";

        /// <summary>
        /// Get/Set Actual Number
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_ACTUALPAGENUMBER = "ActualPageNumber";

        /// <summary>
        /// Get/Set Date and Time
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_DATETIME = "DateTime";

        /// <summary>
        /// Get/Set Computer Name
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_COMPUTERNAME = "ComputerName";

        /// <summary>
        /// Get/Set User Name
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_USERNAME = "UserName";

        /// <summary>
        /// Get/Set Full Path
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_FULLPATH = "FullPath";

        /// <summary>
        /// Get/Set File Name
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_FILENAME = "FileName";

        /// <summary>
        /// Get/Set Folder Name
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_FOLDERNAME = "FolderName";

        /// <summary>
        /// Get/Set Scanner Name
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_SCANNERNAME = "ScannerName";

        /// <summary>
        /// Get/Set DPI/PPI
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_RESOLUTION = "Resolution";

        /// <summary>
        /// Get/Set Width
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_WITH = "Width";

        /// <summary>
        /// Get/Set Height
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_HEIGHT = "Height";

        /// <summary>
        /// Get/Set Bit Depth
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_BITDEPTH = "BitDepth";

        /// <summary>
        /// Get/Set Barcode
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_BARCODE = "Barcode";

        /// <summary>
        /// Get/Set Barcode Type
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_BARCODETYPE = "BarcodeType";

        /// <summary>
        /// Get/Set Zone OCR
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_ZONEOCR = "ZoneOCR";

        /// <summary>
        /// Get/Set Mark User
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_MARKUSER = "MarkUser";

        /// <summary>
        /// Get/Set Mark Multi Feed
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_MARKMULTIFEED = "MarkMultifeed";

        /// <summary>
        /// Get/Set Mark AIQC
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_MARKAIQC = "MarkAIQC";

        /// <summary>
        /// Get/Set Distinguish
        /// </summary>
        [DataMember]
        public const char INDEXTYPE_DISTINGUISH = '/';

        ///<summary>
        ///Get/Set BlankPage
        ///</summary>
        [DataMember]
        public const string INDEXTYPE_MARKBLANKPAGE = "MarkBlankPage";

        /// <summary>
        /// Get/Set Barcode Separator
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_BARCODE_SEP = "BarcodeSep";

        /// <summary>
        /// Get/Set Barcode Separator Type
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_BARCODE_SEP_TYPE = "BarcodeSepType";

        /// <summary>
        /// Get/Set Zone OCR Separator
        /// </summary>
        [DataMember]
        public const string INDEXTYPE_ZONEOCR_SEP = "ZoneOCRSep";

        /// <summary>
        /// These identifiers are const and static, so they belong to the type and not to an
        /// instance; serializing an instance carries no data, and the strings are shared through
        /// code.
        /// </summary>
        public IndexInfoOutputType() 
        { }

        /// <summary>
        /// Get/Set Default Value
        /// </summary>
        [DataMember]
        public static string INDEXTYPE_DEFAULT = INDEXTYPE_SEPARATORNO + INDEXTYPE_DISTINGUISH + INDEXTYPE_TOTALPAGESINCURRENTDOCUMENT
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_PAGENUMBERINDOCUMENT
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_PAGENUM
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_ACTUALPAGENUMBER
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_DATETIME
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_COMPUTERNAME
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_USERNAME
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_FULLPATH
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_FILENAME
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_FOLDERNAME
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_SCANNERNAME
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_RESOLUTION
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_WITH
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_HEIGHT
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_BITDEPTH
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_BARCODE
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_BARCODETYPE
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_ZONEOCR  
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKUSER 
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKMULTIFEED
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKAIQC
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKBLANKPAGE
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_BARCODE_SEP
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_BARCODE_SEP_TYPE
                                                + INDEXTYPE_DISTINGUISH + INDEXTYPE_ZONEOCR_SEP;


        /// <summary>
        /// Get/Set Default Value
        /// </summary>
        [DataMember]
        public static string INDEXTYPE_DEFAULT_ORG = INDEXTYPE_SEPARATORNO + INDEXTYPE_DISTINGUISH
                                                 + INDEXTYPE_TOTALPAGESINCURRENTDOCUMENT
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_PAGENUMBERINDOCUMENT
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_PAGENUM
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_ACTUALPAGENUMBER
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_FULLPATH
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_FILENAME
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_FOLDERNAME
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_SCANNERNAME
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_RESOLUTION
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_WITH
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_HEIGHT
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_BITDEPTH
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKUSER
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKMULTIFEED
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKAIQC
                                                 + INDEXTYPE_DISTINGUISH + INDEXTYPE_MARKBLANKPAGE;
    }
}
