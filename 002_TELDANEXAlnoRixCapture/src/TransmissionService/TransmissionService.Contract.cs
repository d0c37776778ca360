#pragma warning disable 1591

namespace TELDANEX.AlnoRix.Capture.TransmissionService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TransmissionService.ITransmission")]
    public interface ITransmission {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/UploadFile", ReplyAction="http://tempuri.org/ITransmission/UploadFileResponse")]
        TELDANEX.AlnoRix.Capture.TransmissionService.FileTransmissionMessage UploadFile(TELDANEX.AlnoRix.Capture.TransmissionService.FileTransmissionMessage msg, TELDANEX.AlnoRix.Capture.TransmissionService.TransmissionAuthorization authorization);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/DownloadFile", ReplyAction="http://tempuri.org/ITransmission/DownloadFileResponse")]
        TELDANEX.AlnoRix.Capture.TransmissionService.FileTransmissionMessage DownloadFile(string downloadFileName, TELDANEX.AlnoRix.Capture.TransmissionService.TransmissionState transmissionState, TELDANEX.AlnoRix.Capture.TransmissionService.TransmissionAuthorization authorization, bool doMd5Check);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/GetFileInfoOnStorage", ReplyAction="http://tempuri.org/ITransmission/GetFileInfoOnStorageResponse")]
        TELDANEX.AlnoRix.Capture.TransmissionService.FileInfoCheckMessage GetFileInfoOnStorage(TELDANEX.AlnoRix.Capture.TransmissionService.FileInfoCheckMessage fi);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/CheckFile", ReplyAction="http://tempuri.org/ITransmission/CheckFileResponse")]
        bool CheckFile(string fileFullName, string md5);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/SetTransChecker", ReplyAction="http://tempuri.org/ITransmission/SetTransCheckerResponse")]
        string SetTransChecker(string[] fielList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/SetAuthorization", ReplyAction="http://tempuri.org/ITransmission/SetAuthorizationResponse")]
        void SetAuthorization(string key, TELDANEX.AlnoRix.Capture.TransmissionService.TransmissionAuthorization authorization);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/CloseTransChecker", ReplyAction="http://tempuri.org/ITransmission/CloseTransCheckerResponse")]
        bool CloseTransChecker(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/IsFileExistOnServer", ReplyAction="http://tempuri.org/ITransmission/IsFileExistOnServerResponse")]
        bool IsFileExistOnServer(string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/DoProfileUploadEnd", ReplyAction="http://tempuri.org/ITransmission/DoProfileUploadEndResponse")]
        string DoProfileUploadEnd(string profielName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITransmission/RefreshDownloadTime", ReplyAction="http://tempuri.org/ITransmission/RefreshDownloadTimeResponse")]
        bool RefreshDownloadTime(TELDANEX.AlnoRix.Capture.TransmissionService.TransmissionAuthorization authorization);
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TransmissionFileType", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.B" +
        "ean")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum TransmissionFileType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE_COMMON = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PROFILE_CONFIG = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB_XML = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JOB_IMAGE = 3,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TransmissionPosition", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.B" +
        "ean")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum TransmissionPosition : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SETTINGS = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SHARE = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SCANNER_PROFILE = 2,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TransmissionState", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.B" +
        "ean")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum TransmissionState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        START = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        END = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CANCEL = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RUNNING = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AGAIN = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FILE_NOT_EXIST = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TIME_OUT = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UNEXCEPTED = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ACCECPTED = 8,
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TransmissionType", Namespace="http://schemas.datacontract.org/2004/07/TELDANEX.AlnoRix.Capture.Storage.Interface.B" +
        "ean")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum TransmissionType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DOWNLOAD = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UPLOAD = 1,
    }
}
#pragma warning restore 1591
