namespace TELDANEX.AlnoRix.Capture.ProfileService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProfileSTATUS", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
        "ace.Bean")]
    public enum ProfileSTATUS : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IDLE = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE_EDIT = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RESTORING = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SUSPENDING = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RELEASING = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPLOADING = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOWNLOADING = 7,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SvcException", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
        "ace.Bean")]
    public enum SvcException : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LOCKED = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILE_NOT_EXIST = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE_INFO_NOT_EXIST = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB_INFO_NOT_EXIST = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ILLEGAL_REQUEST = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNDEFINED_ERROR = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FAILURE_TO_SAVE_FILE = 7,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileState", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
        "ace.Bean")]
    public enum FileState : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NONE = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IDLE = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOT_EXIST = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB_COMPLETE = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BEING_USED = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        REQUEST_ERROR = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MAX_RANGE = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAVE_PROFILE_SUCCESS = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SAVE_PROFILE_ERROR = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB_EXIST = 9,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ProfileService.IProfile")]
    public interface IProfile {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetDocumentProfileList", ReplyAction="http://tempuri.org/IProfile/GetDocumentProfileListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetDocumentProfileListStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentProfileInfo[] GetDocumentProfileList(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EditDocumentProfile", ReplyAction="http://tempuri.org/IProfile/EditDocumentProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EditDocumentProfileStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult EditDocumentProfile(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EndDocumentProfileEdit", ReplyAction="http://tempuri.org/IProfile/EndDocumentProfileEditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EndDocumentProfileEditStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult EndDocumentProfileEdit(RequestMessage request, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentProfileInfo docProfileInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/CloseDocumentProfileEdit", ReplyAction="http://tempuri.org/IProfile/CloseDocumentProfileEditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/CloseDocumentProfileEditStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool CloseDocumentProfileEdit(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/DeleteDocumentProfile", ReplyAction="http://tempuri.org/IProfile/DeleteDocumentProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/DeleteDocumentProfileStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool DeleteDocumentProfile(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/CheckProfileBeforeBatchScan", ReplyAction="http://tempuri.org/IProfile/CheckProfileBeforeBatchScanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/CheckProfileBeforeBatchScanStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult CheckProfileBeforeBatchScan(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/ChangeDocumentProfileStatus", ReplyAction="http://tempuri.org/IProfile/ChangeDocumentProfileStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/ChangeDocumentProfileStatusStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult ChangeDocumentProfileStatus(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/AfterJobSuspend", ReplyAction="http://tempuri.org/IProfile/AfterJobSuspendResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/AfterJobSuspendStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool AfterJobSuspend(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetJobList", ReplyAction="http://tempuri.org/IProfile/GetJobListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetJobListStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean[] GetJobList(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EditSuspendedJob", ReplyAction="http://tempuri.org/IProfile/EditSuspendedJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EditSuspendedJobStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult EditSuspendedJob(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EndJobRelease", ReplyAction="http://tempuri.org/IProfile/EndJobReleaseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EndJobReleaseStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool EndJobRelease(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/CancelJob", ReplyAction="http://tempuri.org/IProfile/CancelJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/CancelJobStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        void CancelJob(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/DeleteSuspendJob", ReplyAction="http://tempuri.org/IProfile/DeleteSuspendJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/DeleteSuspendJobStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool DeleteSuspendJob(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/ClearUserDocumentProfileStatus", ReplyAction="http://tempuri.org/IProfile/ClearUserDocumentProfileStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/ClearUserDocumentProfileStatusStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        void ClearUserDocumentProfileStatus(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EditJobInfo", ReplyAction="http://tempuri.org/IProfile/EditJobInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EditJobInfoStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool EditJobInfo(string strJobID, string strComNodeName, string strVal);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetServerJobFilePathList", ReplyAction="http://tempuri.org/IProfile/GetServerJobFilePathListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetServerJobFilePathListStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string[] GetServerJobFilePathList(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean suspendJobBean);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetProfileFilePathList", ReplyAction="http://tempuri.org/IProfile/GetProfileFilePathListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetProfileFilePathListStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string[] GetProfileFilePathList(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetProfileIconPathsList", ReplyAction="http://tempuri.org/IProfile/GetProfileIconPathsListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetProfileIconPathsListStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string[] GetProfileIconPathsList(string[] documenTypeFileNameList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/IsProfileHasJob", ReplyAction="http://tempuri.org/IProfile/IsProfileHasJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/IsProfileHasJobStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool IsProfileHasJob(string profileName, bool includeReleasedJob);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/Connect", ReplyAction="http://tempuri.org/IProfile/ConnectResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/ConnectStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool Connect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/KeepAlive", ReplyAction="http://tempuri.org/IProfile/KeepAliveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/KeepAliveStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        void KeepAlive(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/CheckAddNewDoc", ReplyAction="http://tempuri.org/IProfile/CheckAddNewDocResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/CheckAddNewDocStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool CheckAddNewDoc();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetReleaseControlPort", ReplyAction="http://tempuri.org/IProfile/GetReleaseControlPortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetReleaseControlPortStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string GetReleaseControlPort();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/SetReleaseControlPort", ReplyAction="http://tempuri.org/IProfile/SetReleaseControlPortResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/SetReleaseControlPortStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        void SetReleaseControlPort(string port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetDiskFreeSpace", ReplyAction="http://tempuri.org/IProfile/GetDiskFreeSpaceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetDiskFreeSpaceStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        long GetDiskFreeSpace();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetStorageVersion", ReplyAction="http://tempuri.org/IProfile/GetStorageVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetStorageVersionStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string GetStorageVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetSupportClientVersionList", ReplyAction="http://tempuri.org/IProfile/GetSupportClientVersionListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetSupportClientVersionListStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string[] GetSupportClientVersionList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetScannerProfilePath", ReplyAction="http://tempuri.org/IProfile/GetScannerProfilePathResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetScannerProfilePathStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        string GetScannerProfilePath();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EditScannerProfile", ReplyAction="http://tempuri.org/IProfile/EditScannerProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EditScannerProfileStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult EditScannerProfile(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/EndEditScannerProfile", ReplyAction="http://tempuri.org/IProfile/EndEditScannerProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/EndEditScannerProfileStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        void EndEditScannerProfile(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/UpdateDocumentProfile", ReplyAction="http://tempuri.org/IProfile/UpdateDocumentProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/UpdateDocumentProfileStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool UpdateDocumentProfile(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/ResetSampleProfile", ReplyAction="http://tempuri.org/IProfile/ResetSampleProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/ResetSampleProfileStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        SvcResult ResetSampleProfile(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/IsClientAlive", ReplyAction="http://tempuri.org/IProfile/IsClientAliveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/IsClientAliveStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        bool IsClientAlive(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/ReportEvent", ReplyAction="http://tempuri.org/IProfile/ReportEventResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/ReportEventStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        void ReportEvent(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetBatchCounter", ReplyAction="http://tempuri.org/IProfile/GetBatchCounterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetBatchCounterStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        int GetBatchCounter(RequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfile/GetMaxDocumentProfileNumber", ReplyAction="http://tempuri.org/IProfile/GetMaxDocumentProfileNumberResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(StorageEx), Action="http://tempuri.org/IProfile/GetMaxDocumentProfileNumberStorageExFault", Name="StorageEx", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interf" +
            "ace.Bean")]
        int GetMaxDocumentProfileNumber(RequestMessage request);
    }
}
