/*
 * Holds the saved state of one capture job so it can be serialized and restored. This covers its
 * identity and stage, its status, operator and scanner details, release settings, schema info per
 * SHARP_TYPE, the selected pages and view modes, and flags for suspend, release, upload and redo
 * handling. Nested enums supply the values for stage, status, display, filter, control state and
 * redo type; each member is marked EnumMember, so the serializer writes member names. The three
 * Is...JobBean methods read only m_JobState and treat each live stage and its TEST_ form as one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class SuspendJobBean
    {
        /// <summary>
        /// Stage of a job, numbered 0 to 11; the stages SCAN to RELEASED (1 to 4) each have a TEST_
        /// form four higher, for example QC 2 and TEST_QC 6. Members are written by name, as in
        /// every nested enum here, so renaming one breaks reading stored data even when the number
        /// stays.
        /// </summary>
        [DataContract]
        public enum JOB_STATE
        {
            [EnumMember]
            NONE = 0,
            [EnumMember]
            SCAN = 1,
            [EnumMember]
            QC = 2,
            [EnumMember]
            INDEX = 3,
            [EnumMember]
            RELEASED = 4,
            [EnumMember]
            TEST_SCAN = 5,
            [EnumMember]
            TEST_QC = 6,
            [EnumMember]
            TEST_INDEX = 7,
            [EnumMember]
            TEST_RELEASED = 8,
            /// <summary>
            /// The scan stopped on an error, was cancelled, or finished (main program's batch scan).
            /// </summary>
            [EnumMember]
            SCAN_ERROR = 9,
            /// <summary>
            /// SCAN_ERROR, SCAN_CANCELED and FINISHED (9 to 11) have no TEST_ form, and none of the
            /// Is...JobBean checks returns true for them.
            /// </summary>
            [EnumMember]
            SCAN_CANCELED = 10,
            [EnumMember]
            FINISHED = 11
        }

        /// <summary>
        /// NONE here is 5, not 0, so default(JOB_STATUS) is ASSIGNED: a bean built without the
        /// constructor, or read from data lacking the status, shows ASSIGNED rather than NONE.
        /// </summary>
        [DataContract]
        public enum JOB_STATUS
        {
            [EnumMember]
            ASSIGNED = 0,
            [EnumMember]
            WAITING = 1,
            [EnumMember]
            SUSPEND = 2,
            [EnumMember]
            EXCEPTION = 3,
            [EnumMember]
            LOCKED = 4,
            [EnumMember]
            NONE = 5,
            [EnumMember]
            SUSPENDING =6,
            [EnumMember]
            RELEASING = 7,
            /// <summary>
            /// Waiting to be done again (after a failed release or upload).
            /// </summary>
            [EnumMember]
            STATUS_REDO = 8
        }

        /// <summary>
        /// Thumbnail display mode; BROWSE is 0, which is both the type's default value and what the
        /// constructor sets.
        /// </summary>
        [DataContract]
        public enum DISPLAY_MODE
        {
            [EnumMember]
            BROWSE = 0,
            [EnumMember]
            THUMBNAIL = 1,
            [EnumMember]
            FULLPAGE = 2,
            [EnumMember]
            TWOPAGE = 3,
        }

        /// <summary>
        /// FILTEROFF is 0, so a missing or unset filter mode turns filtering off.
        /// </summary>
        [DataContract]
        public enum FILTER_MODE
        {
            /// <summary>
            /// 筛选设定无效。
            /// </summary>
            [EnumMember]
            FILTEROFF = 0,
            /// <summary>
            /// 检查重叠进纸迹象的页。
            /// </summary>
            [EnumMember]
            FILTERMULTIFEED = 1,
            /// <summary>
            /// AIQC警告页。
            /// </summary>
            [EnumMember]
            FILTERAIQC = 2,
            /// <summary>
            /// 检查空白页。
            /// </summary>
            [EnumMember]
            FILTERBLANCKPAGE = 3,
            /// <summary>
            /// 页已添加XML标记。
            /// </summary>
            [EnumMember]
            FILTERMARK = 4,
            /// <summary>
            /// 只显示未操作页。
            /// </summary>
            [EnumMember]
            FILTERUNINDEXED = 5
        }

        /// <summary>
        /// NONE is 0 and is the constructor's value; CTRL_ERROR is a separate state, not a flag
        /// combined with the others.
        /// </summary>
        [DataContract]
        public enum JOB_CTRL_STATE
        {
            [EnumMember]
            NONE = 0,
            [EnumMember]
            SUSPEND_CTRL = 1,
            [EnumMember]
            RELEASE_CTRL = 2,
            [EnumMember]
            CTRL_ERROR = 3
        }

        /// <summary>
        /// NONE is 0, so the redo type reads as NONE both on a bean built here and on one read from
        /// data without this member.
        /// </summary>
        [DataContract]
        public enum JOB_REDOTYPE
        {
            [EnumMember]
            NONE = 0,
            [EnumMember]
            SUSPEND = 1,
            [EnumMember]
            RELEASE = 2,
            [EnumMember]
            SUSPEND_UPLOAD = 3,
            [EnumMember]
            RELEASE_UPLOAD = 4
        }

        /// <summary>
        /// 任务ID
        /// </summary>
        [DataMember]
        public string m_JobID { get; set; }

        /// <summary>
        /// 任务名
        /// </summary>
        [DataMember]
        public string m_JobName { get; set; }

        /// <summary>
        /// 任务状态
        /// </summary>
        [DataMember]
        public JOB_STATE m_JobState { get; set; }

        /// <summary>
        /// 任务状态
        /// </summary>
        [DataMember]
        public JOB_STATUS m_JobStatus { get; set; }

        /// <summary>
        /// 文档类型
        /// </summary>
        [DataMember]
        public string m_DocType { get; set; }

        /// <summary>
        /// Profile名称
        /// </summary>
        [DataMember]
        public string m_ProfileName { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [DataMember]
        public string m_Operator { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string m_Remarks { get; set; }

        /// <summary>
        /// 扫描开始日时
        /// </summary>
        [DataMember]
        public string m_ScanStartTime { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        [DataMember]
        public string m_CreationDate { get; set; }

        /// <summary>
        /// 是否处理过Job内容
        /// </summary>
        [DataMember]
        public Boolean m_JobExtractState { get; set; }

        /// <summary>
        /// 批次连番
        /// </summary>
        [DataMember]
        public string m_BackupNo { get; set; }

        /// <summary>
        /// 显示分辨率
        /// </summary>
        [DataMember]
        public PSCSettings.IMAGE_QUALITY m_ThumbnailQuality { get; set; }

        /// <summary>
        /// 标记是否使用文件路径读取图像。
        /// </summary>
        [DataMember]
        public bool m_ImageFromFile { get; set; }

        /// <summary>
        /// 用户选择的扫描文件夹的输入路径，用于文件导入类型。
        /// </summary>
        [DataMember]
        public string m_ManualInputBatchFolder { get; set; }

        /// <summary>
        /// 优先度
        /// </summary>
        [DataMember]
        public DocumentTypeBean.PROFILE_PRIORITY m_Priority { get; set; }

        /// <summary>
        /// 扫描仪名
        /// </summary>
        [DataMember]
        public string m_ScannerName { get; set; }

        /// <summary>
        /// 实际扫描仪设备名，
        /// 当该值为空，则原批次数据中Job.XML中的对应Lot元素的机器ID是空，为空原因是手动导入批次
        /// </summary>
        [DataMember]
        public string m_RealScannerName { get; set; }

        /// <summary>
        /// 驱动名
        /// </summary>
        [DataMember]
        public string m_DriverName { get; set; }

        /// <summary>
        /// 获取选择的扫描仪名(实际是用户点击选择Job对应的扫描仪按钮保存的扫描仪名)
        /// </summary>
        [DataMember]
        public string m_SelectScannerName { get; set; }

        /// <summary>
        /// 是否使用扫描件矫正功能
        /// </summary>
        [DataMember]
        public bool m_bAfterScanCorrection { get; set; }

        /// <summary>
        /// 发布目标信息
        /// </summary>
        [DataMember]
        public ReleaseSettingsInfo m_ReleaseSettingsInfo { get; set; }

        /// <summary>
        /// Holds one SchemaInfo per SHARP_TYPE key; the Dictionary indexer replaces an existing
        /// entry, while Add throws on a duplicate key. SchemaInfo is a struct, so a value read from
        /// here is a copy, and changing it does not update the stored entry.
        /// </summary>
        [DataMember]
        public Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> m_DicSchemaInfo { get; set; }

        /// <summary>
        /// 选中的页码列表
        /// </summary>
        [DataMember]
        public List<int> m_ListSelectedPagesIndex { get; set; }

        /// <summary>
        /// 缩略图显示模式
        /// </summary>
        [DataMember]
        public DISPLAY_MODE m_DisplayMode { get; set; }

        /// <summary>
        /// 筛选模式
        /// </summary>
        [DataMember]
        public FILTER_MODE m_FilterMode { get; set; }

        /// <summary>
        /// 批次临时文件夹与打印机映射标志
        /// </summary>
        [DataMember]
        public Boolean m_BatchFolderWithPrinter { get; set; }

        /// <summary>
        /// 界面显示的分割符
        /// </summary>
        [DataMember]
        public DocumentTypeBean.SHARP_TYPE m_DisplaySharp { get; set; }

        /// <summary>
        /// LockedBy
        /// </summary>
        [DataMember]
        public String m_LockedBy { get; set; }

        /// <summary>
        /// 挂起和发布控制处理状态
        /// </summary>
        [DataMember]
        public JOB_CTRL_STATE m_JobCtrlState { get; set; }

        /// <summary>
        /// 挂起和发布控制中临时保存的作业状态
        /// </summary>
        [DataMember]
        public JOB_STATUS m_JobTempStatus { get; set; }

        /// <summary>
        /// Flag of upload exception.if exception,not update job status
        /// </summary>
        [DataMember]
        public Boolean m_bUploadExceptionOccured { get; set; }

        /// <summary>
        /// true:忽略异常信息,继续更新作业状态 false:还原作业状态
        /// </summary>
        [DataMember]
        public Boolean m_bOverWriteException { get; set; }

        /// <summary>
        /// true:表示手动inblank page ,false:表示 inblank page
        /// </summary>
        [DataMember]
        public Boolean m_bSeparatorQC { get; set; }

        /// <summary>
        /// Job level indexing flag
        /// </summary>
        [DataMember]
        public Boolean SkipIndex { get; set; }

        /// <summary>
        /// true:该作业的已处理内容完成了的上传，需要执行上传完成后设置作业状态操作
        /// false:该作业的已处理内容没有完成上传，需要还原处理完成前作业状态。
        /// </summary>
        [DataMember]
        public Boolean m_bDoUploadSucceed { get; set; } 

        /// <summary>
        /// 重做类型
        /// </summary>
        [DataMember]
        public JOB_REDOTYPE m_RedoType { get; set; }
        
        /// <summary>
        /// 保存还原所需的信息
        /// </summary>
        [DataMember]
        public RedoInfo m_RedoInfo { get; set; }

        /// <summary>
        /// The User's createJob license number.
        /// </summary>
        [DataMember]
        public Int32 m_iCreateJobLicenseNum { get; set; }

        /// <summary>
        /// The switch mode of act sheet codes.
        /// </summary>
        [DataMember]
        public DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE m_SwitchByCodeSheetMode { get; set; }

        /// <summary>
        /// Gives a fresh bean neutral values: empty strings, NONE for state, status, control state
        /// and redo type, HIGH thumbnail quality, NORMAL priority, SHARP1, BROWSE and FILTEROFF.
        /// m_BackupNo and m_LockedBy are not assigned and stay null, and m_bDoUploadSucceed stays
        /// false. DataContractSerializer does not run constructors when it deserializes, so a
        /// member absent from stored data comes back null or zero, not the value set here.
        /// </summary>
        public SuspendJobBean()
        {
            m_JobID = string.Empty;
            m_JobName = string.Empty;
            m_JobState = JOB_STATE.NONE;
            // JOB_STATUS.NONE is not the enum's zero value, so it must be set here explicitly;
            // m_JobTempStatus below follows the same rule.
            m_JobStatus = JOB_STATUS.NONE;
            m_DocType = string.Empty;
            m_ProfileName = string.Empty;
            m_Remarks = string.Empty;
            m_Operator = string.Empty;
            m_ScanStartTime = string.Empty;
            m_CreationDate = string.Empty;
            m_JobExtractState = false;
            m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.HIGH;
            m_ImageFromFile = false;
            m_ManualInputBatchFolder = string.Empty;
            m_Priority = DocumentTypeBean.PROFILE_PRIORITY.NORMAL;
            m_ScannerName = string.Empty;
            m_RealScannerName = string.Empty;
            m_DriverName = string.Empty;
            m_SelectScannerName = string.Empty;
            m_bAfterScanCorrection = false;
            // Release settings start null, unlike m_RedoInfo, so code reading them on a fresh bean
            // must check for null.
            m_ReleaseSettingsInfo = null;
            m_DisplaySharp = DocumentTypeBean.SHARP_TYPE.SHARP1;
            m_JobCtrlState = JOB_CTRL_STATE.NONE;
            m_JobTempStatus = JOB_STATUS.NONE;
            m_RedoType = JOB_REDOTYPE.NONE;
            // The redo info, schema dictionary and page list are new objects for each bean, so
            // beans made here share none of them.
            m_RedoInfo = new RedoInfo();
            m_DicSchemaInfo = new Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo>();
            m_ListSelectedPagesIndex = new List<int>();
            m_DisplayMode = DISPLAY_MODE.BROWSE;
            m_FilterMode = FILTER_MODE.FILTEROFF;
            m_BatchFolderWithPrinter = false;
            m_bUploadExceptionOccured = false;
            m_bOverWriteException = false;
            m_bSeparatorQC = false;
            // SkipIndex is the one property here without the m_ prefix, and its serialized name is
            // SkipIndex.
            SkipIndex = false;
            m_iCreateJobLicenseNum = 0;
            m_SwitchByCodeSheetMode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE;
        }

        /// <summary>
        /// Determine Job State is Scan
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsScanJobBean()
        {
            // True only for SCAN (1) and TEST_SCAN (5); any other state, including SCAN_ERROR and
            // SCAN_CANCELED, gives false.
            return ((this.m_JobState == JOB_STATE.SCAN) || (this.m_JobState == JOB_STATE.TEST_SCAN));
        }

        /// <summary>
        /// Determine Job State is QC
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsQCJobBean()
        {
            // True only for QC (2) and TEST_QC (6); the value in m_JobStatus is not consulted.
            return ((this.m_JobState == JOB_STATE.QC) || (this.m_JobState == JOB_STATE.TEST_QC));
        }

        /// <summary>
        /// Determine Job State is Index
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsIndexJobBean()
        {
            // True only for INDEX (3) and TEST_INDEX (7); SkipIndex does not affect the result.
            return ((this.m_JobState == JOB_STATE.INDEX) || (this.m_JobState == JOB_STATE.TEST_INDEX));
        }        
    }
}
