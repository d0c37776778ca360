/*
 * Defines the data contracts exchanged with the storage service: request and result beans, file
 * transfer messages and the enums they carry. A caller builds a RequestMessage, whose constructors
 * stamp the local time and the caller's domain-plus-user ID, and passes it to the IProfile
 * operations. Those operations answer with SvcResult, a FileState plus an SvcException code, or
 * raise faults carrying StorageEx. File transfers pass FileTransmissionMessage,
 * FileInfoCheckMessage and TransmissionAuthorization through ITransmission. Enum members are
 * marked EnumMember, so their names are part of the wire contract.
 */
using System;
using System.Runtime.Serialization;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Storage.Interface.Bean
{
    #region storage请求对应的bean类

    /// <summary>
    /// Fault detail type declared through FaultContract on every IProfile operation and on none of
    /// the ITransmission ones. Both constructors set ErrorCode, and ExMessage stays null unless the
    /// two-argument form is used.
    /// </summary>
    [DataContract]
    public class StorageEx
    {
        [DataMember]
        public int ErrorCode { get; set; }
        [DataMember]
        public string ExMessage { get; set; }
        public StorageEx(int exCode)
        {
            ErrorCode = exCode;
        }
        /// <summary>
        /// The chained this(exCode) runs first, so ErrorCode is set before ExMessage.
        /// </summary>
        public StorageEx(int exCode, string msg)
            : this(exCode)
        {
            ExMessage = msg;
        }
    }

    /// <summary>
    /// Result of the state-reporting profile and job operations, such as EditDocumentProfile and
    /// EditScannerProfile. State gives where the file or job stands and Ex gives the error class,
    /// while Message and LockedBy start as null.
    /// </summary>
    [DataContract]
    public class SvcResult
    {
        [DataMember]
        public FileState State { get; set; }
        [DataMember]
        public SvcException Ex { get; set; }
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string LockedBy { get; set; }

        /// <summary>
        /// Sets both codes to NONE explicitly, so a handler that returns without calling SetResult
        /// still sends defined values.
        /// </summary>
        public SvcResult()
        {
            this.State = FileState.NONE;
            this.Ex = SvcException.NONE;

        }
        /// <summary>
        /// Overwrites State and Ex together and leaves Message and LockedBy untouched, so a reused
        /// instance keeps its earlier text. SetResult(FileState.JOB_COMPLETE) also resets Ex to
        /// NONE through the default argument.
        /// </summary>
        public void SetResult(FileState state, SvcException ex = SvcException.NONE)
        {
            this.State = state;
            this.Ex = ex;

        }
    }

    /// <summary>
    /// Sent with UploadFile and DownloadFile, stored through SetAuthorization under a key from
    /// SetTransChecker, and passed to RefreshDownloadTime. Position selects the settings, share or
    /// scanner-profile area.
    /// </summary>
    [DataContract]
    public class TransmissionAuthorization
    {
        [DataMember]
        public string CheckID { get; set; }
        [DataMember]
        public string RequestID { get; set; }
        [DataMember]
        public string DocumentTypeProfileXmlName { get; set; }
        [DataMember]
        public string JobID { get; set; }
        [DataMember]
        public TransmissionPosition Position { get; set; }
    }

    /// <summary>
    /// Both the argument and the result of GetFileInfoOnStorage, so the same fields describe the
    /// query and the reply.
    /// </summary>
    [DataContract]
    public class FileInfoCheckMessage
    {
        [DataMember]       
        public string FileName { get;  set; }
        [DataMember]
        public String Md5Code { get;  set; }
        [DataMember]
        public TransmissionPosition Position { get; set; }
        [DataMember]
        public TransmissionFileInfo FileInfo { get;  set; }
    }
    /// <summary>
    /// Both the argument and the result of UploadFile, and the result of DownloadFile. One shape
    /// therefore carries the data bytes, the progress state and the outcome text in ExMessage.
    /// </summary>
    [DataContract]
    public class FileTransmissionMessage
    {
        [DataMember]
        public string FileName { get;  set; }

        [DataMember]
        public byte[] Buffer { get;  set; }

        [DataMember]
        public TransmissionPosition Position { get;  set; }

        [DataMember]
        public TransmissionFileInfo FileInfo { get;  set; }
        [DataMember]
        public string Md5Code { get;  set; }
       [DataMember]
        public int TransmissionLength { get;  set; }

       /// <summary>
       /// Holds either a phase (START, RUNNING, END) or an outcome (CANCEL, TIME_OUT,
       /// FILE_NOT_EXIST), so one reply reports only one of them.
       /// </summary>
       [DataMember]
       public TransmissionState TransmissionState{get;set;}

       [DataMember]
       public TransmissionType TransmissionType { get;  set; }

       /// <summary>
       /// FileSize and Offset are long, so positions past int.MaxValue (about 2 GB) fit, while
       /// TransmissionLength is an int like an array length.
       /// </summary>
       [DataMember]
       public long FileSize { get;  set; }

       [DataMember]
       public long Offset { get;  set; }

       [DataMember]
       public String ExMessage { get;  set; }

       /// <summary>
       /// DownloadFile also takes a separate doMd5Check argument; this flag travels inside the
       /// message itself.
       /// </summary>
       [DataMember]
       public bool DoMd5Check { get;  set; }
    }

    /// <summary>
    /// 画像送信時に使用する情報
    /// </summary>
    [DataContract]
    public class TransmissionFileInfo
    {
        /// <summary>
        /// ファイル種別
        /// </summary>
        [DataMember]
        public TransmissionFileType Type { get; set; }
        /// <summary>
        /// ジョブID
        /// </summary>
        [DataMember]
        public String JobId { get; set; }
        /// <summary>
        /// プロフィールキー（プロフィール名）
        /// </summary>
        [DataMember]
        public String ProfileKey { get; set; }
        /// <summary>
        /// バックアップ世代番号
        /// </summary>
        [DataMember]
        public String BackupNo { get; set; }
    }

    /// <summary>
    /// Error class carried in SvcResult.Ex. NONE is the first member, value 0, and it is the
    /// default for both a new SvcResult and SetResult's second argument. DataContractSerializer
    /// sends enum values by member name, so renaming a member breaks peers built against the old
    /// name.
    /// </summary>
    [DataContract]
    public enum SvcException
    {
        [EnumMember]
        NONE,

        [EnumMember]
        LOCKED,

        [EnumMember]
        FILE_NOT_EXIST,

        [EnumMember]
        PROFILE_INFO_NOT_EXIST,

        [EnumMember]
        JOB_INFO_NOT_EXIST,

        [EnumMember]
        ILLEGAL_REQUEST,

        [EnumMember]
        UNDEFINED_ERROR,

        [EnumMember]
        FAILURE_TO_SAVE_FILE,
    }

    /// <summary>
    /// Members have no explicit numbers, so their integer values follow declaration order. NONE is
    /// 0 and JOB_EXIST is 9, and inserting a member in the middle shifts every later value cast to
    /// int.
    /// </summary>
    [DataContract]
    public enum FileState
    {
        [EnumMember]
        NONE,
        /// <summary>
        /// 文書定義ファイルがロック解除
        /// </summary>
        [EnumMember]
        IDLE,

        /// <summary>
        /// 文書定義ファイルは存在しない
        /// </summary>
        [EnumMember]
        NOT_EXIST,

        /// <summary>
        /// ジョブ完成
        /// </summary>
        [EnumMember]
        JOB_COMPLETE,

        /// <summary>
        /// 文書定義ファイルは使用中状態 (指定以外のロックユーザー名)
        /// </summary>
		[EnumMember]
        BEING_USED,

        /// <summary>
        /// リリースエラー
        /// </summary>
		[EnumMember]
        REQUEST_ERROR,

        /// <summary>
        /// MAX_RANGE
        /// </summary>
		[EnumMember]
        MAX_RANGE,

        [EnumMember]
        SAVE_PROFILE_SUCCESS,

        [EnumMember]
        SAVE_PROFILE_ERROR,
        [EnumMember]
        JOB_EXIST,
        
        
    }

    /// <summary>
    /// Values are numbered explicitly and none is 2, so casting RESTORING to int gives 3. Code that
    /// stores these numbers relies on them staying fixed.
    /// </summary>
    [DataContract]
    public enum ProfileSTATUS
    {
        /// <summary>
        /// アイドル
        /// </summary>
        [EnumMember]
        IDLE = 0,
        /// <summary>
        /// プロフィール編集中
        /// </summary>
        [EnumMember]
        PROFILE_EDIT = 1,

        [EnumMember]
        RESTORING = 3,
        /// <summary>
        /// 中断中
        /// </summary>
        [EnumMember]
        SUSPENDING = 4,
        /// <summary>
        /// リリース中
        /// </summary>
        [EnumMember]
        RELEASING = 5,
        /// <summary>
        /// アップロード中
        /// </summary>
        [EnumMember]
        UPLOADING = 6,
        /// <summary>
        /// ダウンロード中
        /// </summary>
        [EnumMember]
        DOWNLOADING = 7
    }

    [DataContract]
    public enum TransmissionFileType
    {
        /// <summary>
        /// プロフィール共通データファイル
        /// </summary>
        [EnumMember]
        PROFILE_COMMON,
        /// <summary>
        /// プロフィール設定ファイル
        /// </summary>
        [EnumMember]
        PROFILE_CONFIG,
        /// <summary>
        /// ジョブXML
        /// </summary>
        [EnumMember]
        JOB_XML,
        /// <summary>
        /// ジョブ画像
        /// </summary>
        [EnumMember]
        JOB_IMAGE
    }

    [DataContract]
    public enum TransmissionPosition
    {
        [EnumMember]
        SETTINGS,
        [EnumMember]
        SHARE,
        [EnumMember]
        SCANNER_PROFILE
    }

    [DataContract]
    public enum TransmissionState
    {
        [EnumMember]
        START,
        [EnumMember]
        END,
        [EnumMember]
        CANCEL,
        [EnumMember]
        RUNNING,
        [EnumMember]
        AGAIN,
        [EnumMember]
        FILE_NOT_EXIST,
        [EnumMember]
        TIME_OUT,
        [EnumMember]
        UNEXCEPTED,
        [EnumMember]
        ACCECPTED
    }

    /// <summary>
    /// Direction stored in FileTransmissionMessage.TransmissionType. DOWNLOAD is 0, which is also
    /// the value of a field that was never set.
    /// </summary>
    [DataContract]
    public enum TransmissionType
    {
        [EnumMember]
        DOWNLOAD,
        [EnumMember]
        UPLOAD
    }

    /// <summary>
    /// プロフィールステータス情報クラス
    /// </summary>
    [Serializable]
    public class ProfileStatusInfo
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// プロフィールステータス
        /// </summary>
        public ProfileSTATUS Status { get; set; }

        /// <summary>
        /// ジョブID
        /// </summary>
        public string JobID { get; set; }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public ProfileStatusInfo()
        {
            // JobID is not set here and stays null, while ID starts empty and Status starts as
            // IDLE.
            ID = string.Empty;
            Status = ProfileSTATUS.IDLE;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="status">ステータス</param>
        /// <param name="jobId">ジョブID</param>
        public ProfileStatusInfo(string id, ProfileSTATUS status, string jobId)
        {
            // All three values are stored exactly as given, including null.
            ID = id;
            Status = status;
            JobID = jobId;
        }
    }

    /// <summary>
    /// StorageにRequestメッセージを送信するためのクラス
    /// </summary>
    [DataContract]
    public class RequestMessage
    {
        /// <summary>
        /// 리퀘스트 타입
        /// </summary>
        [DataContract]
        public enum RequestType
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

            /// <summary>
            /// No member has value 7, so the job group starts at 8.
            /// </summary>
            [EnumMember]
            JOB_SUSPEND = 8,
            [EnumMember]
            JOB_REVIEW = 9,
            [EnumMember]
            JOB_CANCEL = 10,
            [EnumMember]
            JOB_DELETE = 11,
            /// <summary>
            /// 中断されたジョブリストの取得
            /// </summary>
            [EnumMember]
            JOB_LIST = 12,
            /// <summary>
            /// テストジョブ　完了（次のページに行くとき)
            /// </summary>
            [EnumMember]
            JOB_COMPLETE = 13,
            [EnumMember]
            JOB_SUSPEND_EXCEPTION = 14,
            [EnumMember]
            JOB_RELEASE_EXCEPTION = 15,

            /// <summary>
            /// テストジョブ(old versionが残っているジョブをStorageから削除する用途)
            /// </summary>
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
            GET_MAX_PROFILE_NUM = 27
        }

        /// <summary>
        /// 送信日時
        /// </summary>
        [DataMember]
        public DateTime DateTime { get; set; }
        /// <summary>
        /// ユーザーID 
        /// </summary>
        [DataMember]
        public string User { get; set; }
        /// <summary>
        /// ユーザーID 
        /// </summary>
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// プロフィール管理権限を持っているか
        /// </summary>
        [DataMember]
        public bool IsAdminRole { get; set; }

        /// <summary>
        /// ユーザーIPアドレス
        /// </summary>
        [DataMember]
        public string IPAddress { get; set; }
        /// <summary>
        /// 要求の種類
        /// </summary>
        [DataMember]
        public RequestType ActionType { get; set; }


        /// <summary>
        /// 除外対象ファイル
        /// </summary>
        [DataMember]
        public string TargetName { get; set; }

        /// <summary>
        /// プロフィールのステータス
        /// </summary>
        [DataMember]
        public ProfileSTATUS TargetStatus { get; set; }

        /// <summary>
        /// 遷移するステータス
        /// </summary>
        [DataMember]
        public ProfileSTATUS ToStatus { get; set; }

        /// <summary>
        /// プロフィールのXML名
        /// </summary>
        [DataMember]
        public String DocumentProfileXMLName { get; set; }

        /// <summary>
        /// Neither constructor sets these arrays, so they stay null unless a caller fills them.
        /// </summary>
        [DataMember]
        public String[] PageCount { get; set; }
        [DataMember]
        public String[] DocCount { get; set; }
        [DataMember]
        public String[] RelaseFolder { get; set; }
        [DataMember]
        public String[] EditableString { get; set; }
        [DataMember]
        public String BatchFolder { get; set; }
        [DataMember]
        public bool ReleaseSuccess { get; set; }

        [DataMember]
        public bool IsTestJob { get; set; }
        [DataMember]
        public String Sample1ProfileName { get; set; }
        [DataMember]
        public String Sample2ProfileName { get; set; }
        [DataMember]
        public String Sample3ProileName { get; set; }
        [DataMember]
        public bool HasScanAccess { get; set; }
        [DataMember]
        public bool HasQCAccess { get; set; }
        [DataMember]
        public bool HasIndexAccess { get; set; }

        [DataMember]
        public string EventMessage { get; set; }

        /// <summary>
        /// 鍵、イベント ログ発生元
        /// </summary>
        [DataMember]
        public DocumentTypeBean.EVENT_LOG_TYPE EventLogType { get; set; }

        [DataMember]
        public bool DoNotGetConifgJobPath { get; set; }
        /// <summary>
        /// Stamps DateTime with local time, not UTC, and ID from the sending account. ActionType
        /// defaults to CONNECT, and IPAddress and TargetName default to empty strings. Neither
        /// constructor sets User. DataContractSerializer does not run constructors when it
        /// deserializes, so the receiver sees the sender's time and ID rather than its own.
        /// </summary>
        public RequestMessage()
        {
            this.DateTime = DateTime.Now;
            this.ID = GetUserID();
            this.IPAddress = String.Empty;
            this.ActionType = RequestType.CONNECT;

            this.TargetName = string.Empty;
        }

        /// <summary>
        /// Does the same stamping as the default constructor, but stores ip and targetName as
        /// passed, so a null reaches the service as null rather than as an empty string.
        /// </summary>
        public RequestMessage(RequestType requestType, String ip, String targetName)
        {
            this.DateTime = DateTime.Now;
            this.ID = GetUserID();
            this.IPAddress = ip;
            this.ActionType = requestType;
            this.TargetName = targetName;
        }

        /// <summary>
        /// Joins the domain and user names with no separator: domain DOM and user u1 give DOMu1.
        /// </summary>
        private static string GetUserID()
        {
            return Environment.UserDomainName + Environment.UserName;
        }


    }

    #endregion
}
