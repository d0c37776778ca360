using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Diagnostics;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.ProfileService;
using log4net;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.ProfileService
{
    /// <summary>
    /// RequestMessage
    /// </summary>
    [Serializable]
    [DataContract(Name = "RequestMessage", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    public class RequestMessage : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private RequestType ActionTypeField;
        [OptionalField]
        private string BatchFolderField;
        [OptionalField]
        private System.DateTime DateTimeField;
        [OptionalField]
        private bool DoNotGetConifgJobPathField;
        [OptionalField]
        private string[] DocCountField;
        [OptionalField]
        private string DocumentProfileXMLNameField;
        [OptionalField]
        private string[] EditableStringField;
        [OptionalField]
        private DocumentTypeBean.EVENT_LOG_TYPE EventLogTypeField;
        [OptionalField]
        private string EventMessageField;
        [OptionalField]
        private bool HasIndexAccessField;
        [OptionalField]
        private bool HasQCAccessField;
        [OptionalField]
        private bool HasScanAccessField;
        [OptionalField]
        private string IDField;
        [OptionalField]
        private string IPAddressField;
        [OptionalField]
        private bool IsAdminRoleField;
        [OptionalField]
        private bool IsTestJobField;
        [OptionalField]
        private string[] PageCountField;
        [OptionalField]
        private string[] RelaseFolderField;
        [OptionalField]
        private bool ReleaseSuccessField;
        [OptionalField]
        private string Sample1ProfileNameField;
        [OptionalField]
        private string Sample2ProfileNameField;
        [OptionalField]
        private string Sample3ProileNameField;
        [OptionalField]
        private string TargetNameField;
        [OptionalField]
        private ProfileSTATUS TargetStatusField;
        [OptionalField]
        private ProfileSTATUS ToStatusField;
        [OptionalField]
        private string UserField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public RequestType ActionType
        {
            get { return ActionTypeField; }
            set
            {
                if (!ActionTypeField.Equals(value))
                {
                    ActionTypeField = value;
                    RaisePropertyChanged("ActionType");
                }
            }
        }

        [DataMember]
        public string BatchFolder
        {
            get { return BatchFolderField; }
            set
            {
                if (!object.ReferenceEquals(BatchFolderField, value))
                {
                    BatchFolderField = value;
                    RaisePropertyChanged("BatchFolder");
                }
            }
        }

        [DataMember]
        public System.DateTime DateTime
        {
            get { return DateTimeField; }
            set
            {
                if (!DateTimeField.Equals(value))
                {
                    DateTimeField = value;
                    RaisePropertyChanged("DateTime");
                }
            }
        }

        [DataMember]
        public bool DoNotGetConifgJobPath
        {
            get { return DoNotGetConifgJobPathField; }
            set
            {
                if (!DoNotGetConifgJobPathField.Equals(value))
                {
                    DoNotGetConifgJobPathField = value;
                    RaisePropertyChanged("DoNotGetConifgJobPath");
                }
            }
        }

        [DataMember]
        public string[] DocCount
        {
            get { return DocCountField; }
            set
            {
                if (!object.ReferenceEquals(DocCountField, value))
                {
                    DocCountField = value;
                    RaisePropertyChanged("DocCount");
                }
            }
        }

        [DataMember]
        public string DocumentProfileXMLName
        {
            get { return DocumentProfileXMLNameField; }
            set
            {
                if (!object.ReferenceEquals(DocumentProfileXMLNameField, value))
                {
                    DocumentProfileXMLNameField = value;
                    RaisePropertyChanged("DocumentProfileXMLName");
                }
            }
        }

        [DataMember]
        public string[] EditableString
        {
            get { return EditableStringField; }
            set
            {
                if (!object.ReferenceEquals(EditableStringField, value))
                {
                    EditableStringField = value;
                    RaisePropertyChanged("EditableString");
                }
            }
        }

        [DataMember]
        public DocumentTypeBean.EVENT_LOG_TYPE EventLogType
        {
            get { return EventLogTypeField; }
            set
            {
                if (!EventLogTypeField.Equals(value))
                {
                    EventLogTypeField = value;
                    RaisePropertyChanged("EventLogType");
                }
            }
        }

        [DataMember]
        public string EventMessage
        {
            get { return EventMessageField; }
            set
            {
                if (!object.ReferenceEquals(EventMessageField, value))
                {
                    EventMessageField = value;
                    RaisePropertyChanged("EventMessage");
                }
            }
        }

        [DataMember]
        public bool HasIndexAccess
        {
            get { return HasIndexAccessField; }
            set
            {
                if (!HasIndexAccessField.Equals(value))
                {
                    HasIndexAccessField = value;
                    RaisePropertyChanged("HasIndexAccess");
                }
            }
        }

        [DataMember]
        public bool HasQCAccess
        {
            get { return HasQCAccessField; }
            set
            {
                if (!HasQCAccessField.Equals(value))
                {
                    HasQCAccessField = value;
                    RaisePropertyChanged("HasQCAccess");
                }
            }
        }

        [DataMember]
        public bool HasScanAccess
        {
            get { return HasScanAccessField; }
            set
            {
                if (!HasScanAccessField.Equals(value))
                {
                    HasScanAccessField = value;
                    RaisePropertyChanged("HasScanAccess");
                }
            }
        }

        [DataMember]
        public string ID
        {
            get { return IDField; }
            set
            {
                if (!object.ReferenceEquals(IDField, value))
                {
                    IDField = value;
                    RaisePropertyChanged("ID");
                }
            }
        }

        [DataMember]
        public string IPAddress
        {
            get { return IPAddressField; }
            set
            {
                if (!object.ReferenceEquals(IPAddressField, value))
                {
                    IPAddressField = value;
                    RaisePropertyChanged("IPAddress");
                }
            }
        }

        [DataMember]
        public bool IsAdminRole
        {
            get { return IsAdminRoleField; }
            set
            {
                if (!IsAdminRoleField.Equals(value))
                {
                    IsAdminRoleField = value;
                    RaisePropertyChanged("IsAdminRole");
                }
            }
        }

        [DataMember]
        public bool IsTestJob
        {
            get { return IsTestJobField; }
            set
            {
                if (!IsTestJobField.Equals(value))
                {
                    IsTestJobField = value;
                    RaisePropertyChanged("IsTestJob");
                }
            }
        }

        [DataMember]
        public string[] PageCount
        {
            get { return PageCountField; }
            set
            {
                if (!object.ReferenceEquals(PageCountField, value))
                {
                    PageCountField = value;
                    RaisePropertyChanged("PageCount");
                }
            }
        }

        [DataMember]
        public string[] RelaseFolder
        {
            get { return RelaseFolderField; }
            set
            {
                if (!object.ReferenceEquals(RelaseFolderField, value))
                {
                    RelaseFolderField = value;
                    RaisePropertyChanged("RelaseFolder");
                }
            }
        }

        [DataMember]
        public bool ReleaseSuccess
        {
            get { return ReleaseSuccessField; }
            set
            {
                if (!ReleaseSuccessField.Equals(value))
                {
                    ReleaseSuccessField = value;
                    RaisePropertyChanged("ReleaseSuccess");
                }
            }
        }

        [DataMember]
        public string Sample1ProfileName
        {
            get { return Sample1ProfileNameField; }
            set
            {
                if (!object.ReferenceEquals(Sample1ProfileNameField, value))
                {
                    Sample1ProfileNameField = value;
                    RaisePropertyChanged("Sample1ProfileName");
                }
            }
        }

        [DataMember]
        public string Sample2ProfileName
        {
            get { return Sample2ProfileNameField; }
            set
            {
                if (!object.ReferenceEquals(Sample2ProfileNameField, value))
                {
                    Sample2ProfileNameField = value;
                    RaisePropertyChanged("Sample2ProfileName");
                }
            }
        }

        [DataMember]
        public string Sample3ProileName
        {
            get { return Sample3ProileNameField; }
            set
            {
                if (!object.ReferenceEquals(Sample3ProileNameField, value))
                {
                    Sample3ProileNameField = value;
                    RaisePropertyChanged("Sample3ProileName");
                }
            }
        }

        [DataMember]
        public string TargetName
        {
            get { return TargetNameField; }
            set
            {
                if (!object.ReferenceEquals(TargetNameField, value))
                {
                    TargetNameField = value;
                    RaisePropertyChanged("TargetName");
                }
            }
        }

        [DataMember]
        public ProfileSTATUS TargetStatus
        {
            get { return TargetStatusField; }
            set
            {
                if (!TargetStatusField.Equals(value))
                {
                    TargetStatusField = value;
                    RaisePropertyChanged("TargetStatus");
                }
            }
        }

        [DataMember]
        public ProfileSTATUS ToStatus
        {
            get { return ToStatusField; }
            set
            {
                if (!ToStatusField.Equals(value))
                {
                    ToStatusField = value;
                    RaisePropertyChanged("ToStatus");
                }
            }
        }

        [DataMember]
        public string User
        {
            get { return UserField; }
            set
            {
                if (!object.ReferenceEquals(UserField, value))
                {
                    UserField = value;
                    RaisePropertyChanged("User");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public RequestMessage()
        {
        }

        /// <summary>
        /// RequestType
        /// </summary>
        [DataContract(Name = "RequestMessage.RequestType", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
        [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
        public enum RequestType : int
        {
            [EnumMember]
            CONNECT = 0,
            [EnumMember]
            PROFILE_LIST = 1,
            [EnumMember]
            PROFILE_EDIT = 2,
            [EnumMember]
            PROFILE_SAVE = 3,
            [EnumMember]
            PROFILE_CLOSE = 4,
            [EnumMember]
            PROFILE_DELETE = 5,
            [EnumMember]
            BATCHSCAN = 6,
            [EnumMember]
            JOB_SUSPEND = 8,
            [EnumMember]
            JOB_REVIEW = 9,
            [EnumMember]
            JOB_CANCEL = 10,
            [EnumMember]
            JOB_DELETE = 11,
            [EnumMember]
            JOB_LIST = 12,
            [EnumMember]
            JOB_COMPLETE = 13,
            [EnumMember]
            JOB_SUSPEND_EXCEPTION = 14,
            [EnumMember]
            JOB_RELEASE_EXCEPTION = 15,
            [EnumMember]
            BATCHSCAN_CANCEL_JOB = 16,
            [EnumMember]
            PROFILE_READ = 17,
            [EnumMember]
            PROFILE_WRITE = 18,
            [EnumMember]
            UPDATE_COUNT = 19,
            [EnumMember]
            UPDATE_BATCHFOLDER = 20,
            [EnumMember]
            RESET_SAMPLE = 21,
            [EnumMember]
            KEEP_ALIVE = 22,
            [EnumMember]
            UPDATE_EDITSTRING = 23,
            [EnumMember]
            REPORT_EVENT = 24,
            [EnumMember]
            GET_PROFILE_PATH_LIST = 25,
            [EnumMember]
            GET_BATCH_COUNTER = 26,
            [EnumMember]
            GET_MAX_PROFILE_NUM = 27,
        }
    }

    /// <summary>
    /// StorageEx
    /// </summary>
    [Serializable]
    [DebuggerStepThrough]
    [DataContract(Name = "StorageEx", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public class StorageEx : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private int ErrorCodeField;
        [OptionalField]
        private string ExMessageField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public int ErrorCode
        {
            get { return ErrorCodeField; }
            set
            {
                if (!ErrorCodeField.Equals(value))
                {
                    ErrorCodeField = value;
                    RaisePropertyChanged("ErrorCode");
                }
            }
        }

        [DataMember]
        public string ExMessage
        {
            get { return ExMessageField; }
            set
            {
                if (!object.ReferenceEquals(ExMessageField, value))
                {
                    ExMessageField = value;
                    RaisePropertyChanged("ExMessage");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public StorageEx()
        {
        }
    }

    /// <summary>
    /// SvcResult
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SvcResult", Namespace = "http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.Bean")]
    [DebuggerStepThrough]
    public class SvcResult : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        [OptionalField]
        private SvcException ExField;
        [OptionalField]
        private string LockedByField;
        [OptionalField]
        private string MessageField;
        [OptionalField]
        private FileState StateField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember]
        public SvcException Ex
        {
            get { return ExField; }
            set
            {
                if (!ExField.Equals(value))
                {
                    ExField = value;
                    RaisePropertyChanged("Ex");
                }
            }
        }

        [DataMember]
        public string LockedBy
        {
            get { return LockedByField; }
            set
            {
                if (!object.ReferenceEquals(LockedByField, value))
                {
                    LockedByField = value;
                    RaisePropertyChanged("LockedBy");
                }
            }
        }

        [DataMember]
        public string Message
        {
            get { return MessageField; }
            set
            {
                if (!object.ReferenceEquals(MessageField, value))
                {
                    MessageField = value;
                    RaisePropertyChanged("Message");
                }
            }
        }

        [DataMember]
        public FileState State
        {
            get { return StateField; }
            set
            {
                if (!StateField.Equals(value))
                {
                    StateField = value;
                    RaisePropertyChanged("State");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public SvcResult()
        {
        }
    }

    /// <summary>
    /// ProfileClient
    /// </summary>
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ProfileClient : ClientBase<IProfile>, IProfile
    {
        public ProfileClient()
        {
        }

        public ProfileClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public ProfileClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ProfileClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ProfileClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public DocumentProfileInfo[] GetDocumentProfileList(RequestMessage request)
        {
            return Channel.GetDocumentProfileList(request);
        }

        public SvcResult EditDocumentProfile(RequestMessage request)
        {
            return Channel.EditDocumentProfile(request);
        }

        public SvcResult EndDocumentProfileEdit(RequestMessage request, DocumentProfileInfo docProfileInfo)
        {
            return Channel.EndDocumentProfileEdit(request, docProfileInfo);
        }

        public bool CloseDocumentProfileEdit(RequestMessage request)
        {
            return Channel.CloseDocumentProfileEdit(request);
        }

        public bool DeleteDocumentProfile(RequestMessage request)
        {
            return Channel.DeleteDocumentProfile(request);
        }

        public SvcResult CheckProfileBeforeBatchScan(RequestMessage request)
        {
            return Channel.CheckProfileBeforeBatchScan(request);
        }

        public SvcResult ChangeDocumentProfileStatus(RequestMessage request)
        {
            return Channel.ChangeDocumentProfileStatus(request);
        }

        public bool AfterJobSuspend(RequestMessage request)
        {
            return Channel.AfterJobSuspend(request);
        }

        public SuspendJobBean[] GetJobList(RequestMessage request)
        {
            return Channel.GetJobList(request);
        }

        public SvcResult EditSuspendedJob(RequestMessage request)
        {
            return Channel.EditSuspendedJob(request);
        }

        public bool EndJobRelease(RequestMessage request)
        {
            return Channel.EndJobRelease(request);
        }

        public void CancelJob(RequestMessage request)
        {
            Channel.CancelJob(request);
        }

        public bool DeleteSuspendJob(RequestMessage request)
        {
            return Channel.DeleteSuspendJob(request);
        }

        public void ClearUserDocumentProfileStatus(RequestMessage request)
        {
            Channel.ClearUserDocumentProfileStatus(request);
        }

        public bool EditJobInfo(string strJobID, string strComNodeName, string strVal)
        {
            return Channel.EditJobInfo(strJobID, strComNodeName, strVal);
        }

        public string[] GetServerJobFilePathList(SuspendJobBean suspendJobBean)
        {
            return Channel.GetServerJobFilePathList(suspendJobBean);
        }

        public string[] GetProfileFilePathList(RequestMessage request)
        {
            return Channel.GetProfileFilePathList(request);
        }

        public string[] GetProfileIconPathsList(string[] documenTypeFileNameList)
        {
            return Channel.GetProfileIconPathsList(documenTypeFileNameList);
        }

        public bool IsProfileHasJob(string profileName, bool includeReleasedJob)
        {
            return Channel.IsProfileHasJob(profileName, includeReleasedJob);
        }

        public bool Connect()
        {
            return Channel.Connect();
        }

        public void KeepAlive(RequestMessage request)
        {
            Channel.KeepAlive(request);
        }

        public bool CheckAddNewDoc()
        {
            return Channel.CheckAddNewDoc();
        }

        public string GetReleaseControlPort()
        {
            return Channel.GetReleaseControlPort();
        }

        public void SetReleaseControlPort(string port)
        {
            Channel.SetReleaseControlPort(port);
        }

        public long GetDiskFreeSpace()
        {
            return Channel.GetDiskFreeSpace();
        }

        public string GetStorageVersion()
        {
            return Channel.GetStorageVersion();
        }

        public string[] GetSupportClientVersionList()
        {
            return Channel.GetSupportClientVersionList();
        }

        public string GetScannerProfilePath()
        {
            return Channel.GetScannerProfilePath();
        }

        public SvcResult EditScannerProfile(RequestMessage request)
        {
            return Channel.EditScannerProfile(request);
        }

        public void EndEditScannerProfile(RequestMessage request)
        {
            Channel.EndEditScannerProfile(request);
        }

        public bool UpdateDocumentProfile(RequestMessage request)
        {
            return Channel.UpdateDocumentProfile(request);
        }

        public SvcResult ResetSampleProfile(RequestMessage request)
        {
            return Channel.ResetSampleProfile(request);
        }

        public bool IsClientAlive(RequestMessage request)
        {
            return Channel.IsClientAlive(request);
        }

        public void ReportEvent(RequestMessage request)
        {
            Channel.ReportEvent(request);
        }

        public int GetBatchCounter(RequestMessage request)
        {
            return Channel.GetBatchCounter(request);
        }

        public int GetMaxDocumentProfileNumber(RequestMessage request)
        {
            return Channel.GetMaxDocumentProfileNumber(request);
        }
    }
}
