/*
 * Reads and writes the per-job XML state files kept under a shared folder, where each job's file
 * sits at <share>\<jobID>\<jobID>.XML and holds a "common" element with the scalar fields and a
 * "redoinfo" element with redo data. LoadJobBean turns a file into a SuspendJobBean. It parses
 * every node on its own and substitutes a default whenever a node is missing or cannot be parsed.
 * SaveSuspendJobBean writes a whole bean into a new temporary file in the job folder and then
 * copies that file over the job file. The remaining writers load the existing file, change one or
 * a few nodes in place and save it back. LockJobStatus and RewriteJobStatus work as a pair: the
 * first sets JobStatus to LOCKED and parks the earlier status in TempStatus, and the second
 * restores that status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// 中断ジョブ保存管理
    /// </summary>
    public class SuspendJobBeanManager
    {
        #region
        // comman节点名
        private const string COMMON_NODE_STRING = "common";

        /// <summary>
        /// 任务状态节点
        /// </summary>
        public const string COMMON_NODE_JOBSTATE_STRING = "JobState";

        /// <summary>
        /// JobStatus节点
        /// </summary>
        public const string COMMON_NODE_JOBSTATUS_STRING = "JobStatus";

        /// <summary>
        /// 任务控制状态节点
        /// </summary>
        public const string COMMON_NODE_JOBCTRLSTATE_STRING = "JobCtrlState";

        /// <summary>
        /// 任务临时状态节点
        /// </summary>
        public const string COMMON_NODE_TEMPSTATUS_STRING = "TempStatus";

        /// <summary>
        /// 重操作类型节点
        /// </summary>
        public const string COMMON_NODE_REDOTYPE_STRING = "RedoType";

        /// <summary>
        /// 上传失败节点
        /// </summary>
        public const string COMMON_NODE_UPLOAD_EX = "UploadExOccured";

        /// <summary>
        /// 分割页QC节点
        /// </summary>
        public const string COMMON_NODE_SEP_QC = "SeparatorQC";

        /// <summary>
        /// 切离制御节点
        /// </summary>
        public const string COMMON_NODE_SKIP_INDEX = "SkipIndexing";

        /// <summary>
        /// 覆盖失败节点
        /// </summary>
        public const string COMMON_NODE_OVERWRITE = "OverwriteFailure";

        /// <summary>
        /// 已上传节点
        /// </summary>
        public const string COMMON_NODE_UPLOADED = "Uploaded";

        /// <summary>
        /// 备考
        /// </summary>
        public const string COMMON_NODE_REMARKS_STRING = "Remarks";

        /// <summary>
        /// 代码分批方式节点
        /// </summary>
        public const string COMMON_NODE_SWITCH_BY_CODE_SHEET_MODE_STRING = "SwitchByCodeSheetMode";

        /// <summary>
        /// redoInfo节点
        /// </summary>
        public const string REDOINFO_NODE_STRING = "redoinfo";

        /// <summary>
        /// 旧状态节点
        /// </summary>
        public const string REDOINFO_NODE_OLDSTATE_STRING = "OldState";

        /// <summary>
        /// 作成新任务节点
        /// </summary>
        public const string REDOINFO_NODE_ISNEWJOB_STRING = "IsNewJob";

        /// <summary>
        /// 字段取得节点
        /// </summary>
        public const string REDOINFO_NODE_ISGETFILED           = "IsGetField";
        #endregion

        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance creates the
        /// one shared manager.
        /// </summary>
        private static SuspendJobBeanManager instance;
        /// <summary>
        /// Lazily created shared instance; the class holds no per-instance state, so every caller
        /// works on the same files through the same stateless methods.
        /// </summary>
        public static SuspendJobBeanManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SuspendJobBeanManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// DocXml的Key
        /// </summary>
        public static readonly string[,] REDOINFO_NODE_COUNT = new string[3, 2] {{ "DocCount1", "PageCount1" },
																				 { "DocCount2", "PageCount2" },
																				 { "DocCount3", "PageCount3" }};

        /// <summary>
        /// Builds a bean from one job XML file. Each field is read on its own and has its own
        /// fallback, so one bad node does not block the others. A failure outside those guarded
        /// reads (the file load, the unguarded string reads, schema info, selected pages or release
        /// settings) is logged and rethrown as a new Exception whose message is only errorCode10044
        /// as text.
        /// </summary>
        public  SuspendJobBean LoadJobBean( string strJobXmlPath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlTool xmltTool = XmlTool.Instance;
            SuspendJobBean jobBean = new SuspendJobBean();
            try
            {
                // The document must load before any node is read; if this fails, the outer catch
                // turns it into the coded exception.
                xmltTool.RetryLoadXmlDoc(xmlDoc, strJobXmlPath);
                // Read without its own guard, so an exception here skips every later field and
                // ends in the outer catch.
                jobBean.m_JobName = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "JobName");
                try
                {
                    // The job ID comes from the file name, not from the XML content; for example
                    // "C:\share\J001\J001.XML" gives "J001".
                    jobBean.m_JobID = Path.GetFileNameWithoutExtension(strJobXmlPath);
                }
                catch (Exception)
                {
                    jobBean.m_JobID = string.Empty;
                }

                try
                {
                    // The stored integer text is cast to the enum. int.Parse throws on null, empty
                    // or non-numeric text, which gives NONE. The cast does not check range, so a
                    // number with no matching member is kept as that number.
                    jobBean.m_JobState = (SuspendJobBean.JOB_STATE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, COMMON_NODE_JOBSTATE_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_JobState = SuspendJobBean.JOB_STATE.NONE;
                }
                try
                {
                    // JobStatus uses the same parse-or-NONE pattern; IsValidVersionJob treats the
                    // presence of a numeric value here as the mark of the new file format.
                    jobBean.m_JobStatus = (SuspendJobBean.JOB_STATUS)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_JobStatus = SuspendJobBean.JOB_STATUS.NONE;
                }
                try
                {
                    // TempStatus shares the JOB_STATUS enum with JobStatus because LockJobStatus
                    // copies the pre-lock JobStatus into it and RewriteJobStatus copies it back.
                    jobBean.m_JobTempStatus = (SuspendJobBean.JOB_STATUS)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, COMMON_NODE_TEMPSTATUS_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_JobTempStatus = SuspendJobBean.JOB_STATUS.NONE;
                }

                try
                {
                    // A missing or bad value falls back to AUTOCOLOR_DETECT_STYLE.
                    // SaveSuspendJobBean writes only "1" for MULTI_IMAGE_STYLE or "0" for any
                    // other mode, so the member that "0" maps to depends on the enum's numbering.
                    jobBean.m_SwitchByCodeSheetMode = (DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, COMMON_NODE_SWITCH_BY_CODE_SHEET_MODE_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_SwitchByCodeSheetMode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE;
                }

                try
                {
                    // Bare catch here has the same effect as catch (Exception): any parse failure
                    // leaves RedoType at NONE.
                    jobBean.m_RedoType = (SuspendJobBean.JOB_REDOTYPE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, COMMON_NODE_REDOTYPE_STRING));
                }
                catch
                {
                    jobBean.m_RedoType = SuspendJobBean.JOB_REDOTYPE.NONE;
                }

                try
                {
                    // Redo fields come from the "redoinfo" element rather than "common"; this
                    // assigns into the existing m_RedoInfo object, so that object must already
                    // exist on a new bean.
                    jobBean.m_RedoInfo.OldState = (SuspendJobBean.JOB_STATE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, REDOINFO_NODE_STRING, REDOINFO_NODE_OLDSTATE_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_RedoInfo.OldState = SuspendJobBean.JOB_STATE.NONE;
                }
                try
                {
                    // bool.Parse accepts "True" or "False" in any letter case, which covers the
                    // bool.ToString text that the save paths write; anything else gives false.
                    jobBean.m_RedoInfo.IsNewJob = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, REDOINFO_NODE_STRING, REDOINFO_NODE_ISNEWJOB_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_RedoInfo.IsNewJob = false;
                }
                try
                {
                    jobBean.m_RedoInfo.IsGetField = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, REDOINFO_NODE_STRING, REDOINFO_NODE_ISGETFILED));
                }
                catch (Exception)
                {
                    jobBean.m_RedoInfo.IsGetField = false;
                }
                // Walks the 3x2 REDOINFO_NODE_COUNT key table. Row i picks a pair, column 0 is the
                // doc count and column 1 the page count; for example i=1, j=1 reads "PageCount2"
                // into SharpTypeCount[1][1]. SharpTypeCount must hold three rows of at least two
                // entries.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        try
                        {
                            // DocCountとPageCountを交互に記録している
                            jobBean.m_RedoInfo.SharpTypeCount[i][j] = int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, REDOINFO_NODE_STRING, REDOINFO_NODE_COUNT[i, j]));
                        }
                        catch (Exception)
                        {
                            // A missing or unparsable count is stored as -1, which stays distinct
                            // from a real count of 0.
                            jobBean.m_RedoInfo.SharpTypeCount[i][j] = -1;
                        }
                    }
                }


                try
                {
                    // The upload-exception, uploaded, overwrite-failure, separator-QC and
                    // skip-index flags below all default to false when absent, so an older file
                    // without them loads as "nothing happened".
                    jobBean.m_bUploadExceptionOccured = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, SuspendJobBeanManager.COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_UPLOAD_EX));
                }
                catch
                {
                    jobBean.m_bUploadExceptionOccured = false;
                }

                try
                {
                    jobBean.m_bDoUploadSucceed = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, SuspendJobBeanManager.COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_UPLOADED));
                }
                catch (Exception)
                {
                    jobBean.m_bDoUploadSucceed = false;
                }

                try
                {
                    // OverwriteFailure is also set to True in place by UpdateJobException when
                    // doSetOverErr is true.
                    jobBean.m_bOverWriteException = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, SuspendJobBeanManager.COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_OVERWRITE));
                }
                catch
                {
                    jobBean.m_bOverWriteException = false;
                }

                try
                {
                    jobBean.m_bSeparatorQC = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, SuspendJobBeanManager.COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_SEP_QC));
                }
                catch
                {
                    jobBean.m_bSeparatorQC = false;
                }

                try
                {
                    // Assigned through the SkipIndex property rather than a field;
                    // SaveSuspendJobBean reads the same property back.
                    jobBean.SkipIndex = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, SuspendJobBeanManager.COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_SKIP_INDEX));
                }
                catch
                {
                    jobBean.SkipIndex = false;
                }

                try
                {
                    // JobCtrlState falls back to NONE like the other state enums.
                    jobBean.m_JobCtrlState = (SuspendJobBean.JOB_CTRL_STATE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_JOBCTRLSTATE_STRING));
                }
                catch (Exception)
                {
                    jobBean.m_JobCtrlState = SuspendJobBean.JOB_CTRL_STATE.NONE;
                }
                // Plain string fields are read with no guard or default, so the bean keeps
                // whatever GetXmlSingleNodeValue returns for them, and an exception here goes to
                // the outer catch.
                jobBean.m_Remarks = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, COMMON_NODE_REMARKS_STRING);
                jobBean.m_Operator = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "Operator");
                jobBean.m_ScanStartTime = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "ScanStartTime");
                jobBean.m_CreationDate = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "CreationDate");
                try
                {
                    // SaveSuspendJobBean always writes "False" for this node, so a bean reloaded
                    // after a save reads false whatever it held before.
                    jobBean.m_JobExtractState = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "JobExtractState"));
                }
                catch (Exception)
                {
                    jobBean.m_JobExtractState = false;
                }
                jobBean.m_DocType = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "DocType");
                jobBean.m_ProfileName = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "ProfileName");
                jobBean.m_BackupNo = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "BackupNo");
                try
                {
                    // ImageFromFile round-trips through bool.ToString on save and bool.Parse here.
                    jobBean.m_ImageFromFile = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "ImageFromFile"));
                }
                catch (Exception)
                {
                    jobBean.m_ImageFromFile = false;
                }
                try
                {
                    // Thumbnail quality falls back to HIGH when the node is missing or not an
                    // integer.
                    jobBean.m_ThumbnailQuality = (PSCSettings.IMAGE_QUALITY)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "ThumbnailQuality"));
                }
                catch (Exception)
                {
                    jobBean.m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.HIGH;
                }
                // The node name "ScanEditInputBatchFolder" differs from the field name;
                // SaveSuspendJobBean writes m_ManualInputBatchFolder under the same node name, so
                // both sides must change together.
                jobBean.m_ManualInputBatchFolder = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "ScanEditInputBatchFolder");
                jobBean.m_ScannerName = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "ScannerName");
                jobBean.m_RealScannerName = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "RealScannerName");
                jobBean.m_DriverName = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "DriverName");
                jobBean.m_SelectScannerName = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "SelectScannerName");
                try
                {
                    // Stored under "JobCreateBy"; the fallback is 0 when the node is absent or not
                    // a 32-bit integer.
                    jobBean.m_iCreateJobLicenseNum = Int32.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "JobCreateBy"));
                }
                catch (Exception)
                {
                    jobBean.m_iCreateJobLicenseNum = 0;
                }
                try
                {
                    // Priority falls back to NORMAL.
                    jobBean.m_Priority = (DocumentTypeBean.PROFILE_PRIORITY)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "Priority"));
                }
                catch (Exception)
                {
                    jobBean.m_Priority = DocumentTypeBean.PROFILE_PRIORITY.NORMAL;
                }
                try
                {
                    jobBean.m_bAfterScanCorrection = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "AfterScanCorrection"));
                }
                catch (Exception)
                {
                    jobBean.m_bAfterScanCorrection = false;
                }
                try
                {
                    // View settings fall back to BROWSE display, filter off and SHARP1 when
                    // missing.
                    jobBean.m_DisplayMode = (SuspendJobBean.DISPLAY_MODE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "DisplayMode"));
                }
                catch (Exception)
                {
                    jobBean.m_DisplayMode = SuspendJobBean.DISPLAY_MODE.BROWSE;
                }
                try
                {
                    jobBean.m_FilterMode = (SuspendJobBean.FILTER_MODE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "FilterMode"));
                }
                catch (Exception)
                {
                    jobBean.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTEROFF;
                }
                try
                {
                    jobBean.m_BatchFolderWithPrinter = bool.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "BatchFolderWithPrinter"));
                }
                catch (Exception)
                {
                    jobBean.m_BatchFolderWithPrinter = false;
                }
                try
                {
                    jobBean.m_DisplaySharp = (DocumentTypeBean.SHARP_TYPE)int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "DisplaySharp"));
                }
                catch (Exception)
                {
                    jobBean.m_DisplaySharp = DocumentTypeBean.SHARP_TYPE.SHARP1;
                }
                try
                {
                    // SaveSuspendJobBean writes no LockedBy node, so a file produced by a full
                    // save has none to read here.
                    jobBean.m_LockedBy = xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, "LockedBy");
                }
                catch (Exception)
                {
                    jobBean.m_LockedBy = string.Empty;
                }

                // Schema info and the selected page list live outside "common"; they are read by
                // XmlTool helpers from the same loaded document.
                jobBean.m_DicSchemaInfo = xmltTool.GetXmlSuspendSchemaInfoDic(xmlDoc);
                try
                {
                    jobBean.m_ListSelectedPagesIndex = xmltTool.GetXmlNodeListValue(xmlDoc, "ListSelectedPagesIndex");
                }
                catch (Exception)
                {
                    // An unreadable page-index list becomes an empty list, so callers can iterate
                    // it without a null check.
                    jobBean.m_ListSelectedPagesIndex = new List<int>(0);
                }

                // Release settings are read from the same document by DocumentTypeBeanManager, so
                // a failure there fails the whole load.
                jobBean.m_ReleaseSettingsInfo = DocumentTypeBeanManager.Instance.GetReleaseSettingInfo(xmlDoc);
            }
            catch (Exception ex)
            {
                // The original exception is not logged; the log line and the rethrown message
                // carry only the error code.
                LoggerPSC.Default.Error(string.Format("Failed to LoadJobBean.ERROR_CODE:{0}", CommonFunc.errorCode10044));
                throw new Exception(CommonFunc.errorCode10044.ToString());
            }
            return jobBean;
        }

        /// <summary>
        /// 判断任务是否属于新格式。
        /// 由于“更新前/更新后”的中断任务会被同时传到ScandAllpro，所以要在此判断处理。
        /// </summary>
        /// <param name="strJobXmlPath"></param>
        /// <returns>true:新格式；false：旧格式</returns>
        public bool IsValidVersionJob(string strJobXmlPath)
        {
            // Only the presence of a numeric JobStatus under "common" is checked; the value itself
            // is parsed and then discarded.
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities referenced
            // by the file.
            xmlDoc.XmlResolver = null;
            XmlTool xmltTool = XmlTool.Instance;
            try
            {
                // Plain Load rather than RetryLoadXmlDoc, so a missing, locked or malformed file
                // goes straight to the catch and yields false.
                xmlDoc.Load(strJobXmlPath);
                // int.Parse throws when the node is absent or not numeric, which is the case that
                // marks the older format.
                int    jobStatus = int.Parse(xmltTool.GetXmlSingleNodeValue(xmlDoc, COMMON_NODE_STRING, SuspendJobBeanManager.COMMON_NODE_JOBSTATUS_STRING));
            }
            catch
            {
                // 如果jobstatus没保存，肯定是旧任务，在此返回错误。
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a complete job file for the bean in this order: take an exclusive handle on any
        /// existing file, build and save a temporary file in the job folder, release the handle,
        /// copy the temporary file over the final one, then delete the temporary file. Any failure
        /// is logged and rethrown as an Exception carrying errorCode10040.
        /// </summary>
        public void SaveSuspendJobBean(SuspendJobBean suspendJobBean, string strSharingFolderPath)
        {
            FileStream fs = null;
            try
            {
                // Both paths come from the same share folder and job ID, so the temporary file and
                // the final file end up in the same folder.
                string jobSaveFolder = GetJobFolderPath(strSharingFolderPath, suspendJobBean.m_JobID);
                string finalName = GetJobXMLPath(strSharingFolderPath, suspendJobBean.m_JobID);

                try
                {
                    if (File.Exists(finalName))
                    {
                        // FileShare.None holds the existing file against every other open while
                        // the new content is built. If another process already has it open, this
                        // throws and the save aborts before anything is written. On a first save
                        // the file does not exist, no handle is taken, and File.Copy later creates
                        // it.
                        fs = File.Open(finalName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);              
                    }
                }
                catch (Exception)
                {
                    // This inner throw is caught again by the outer catch below, which logs a
                    // second time and throws a fresh exception with the same code.
                    LoggerPSC.Default.Error(string.Format("Failed to SaveSuspendJobBean.ERROR_CODE:{0}", CommonFunc.errorCode10040));
                    int ex = CommonFunc.errorCode10040;
                    throw new Exception(ex.ToString());
                }

                // 保存工程
                if (!Directory.Exists(jobSaveFolder))
                {
                    // The job folder must exist before the temporary file can be created in it; on
                    // a first save it may not exist yet.
                    Directory.CreateDirectory(jobSaveFolder);
                }
                XmlTool xmlTool = XmlTool.Instance;
                XmlDocument suspendXmlDoc = new XmlDocument();
                // The temporary file is named from CommonFunc.getNowTime14Str() and sits next to
                // the final file, so the final file is only replaced after the temporary one is
                // fully written.
                string tempName = CommonFunc.getNowTime14Str();
                string tempJobFile = jobSaveFolder + "\\" + tempName + ".XML";
                xmlTool.CreatXmlSuspendFile(tempJobFile);
                xmlTool.RetryLoadXmlDoc(suspendXmlDoc, tempJobFile);
                // The "root" element is expected to come from CreatXmlSuspendFile; if it were
                // absent, AppendChild would throw and the save would fail with the coded
                // exception.
                XmlNode rootNode = suspendXmlDoc.SelectSingleNode("root");
                // The "common" element is created empty before any SetXmlSuspendCommon call; its
                // node names below must match the names LoadJobBean reads.
                XmlElement comNode = suspendXmlDoc.CreateElement(COMMON_NODE_STRING);
                rootNode.AppendChild(comNode);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "JobName", suspendJobBean.m_JobName);
                // Enums are written as integer text, which matches the int.Parse and cast in
                // LoadJobBean; a state whose numeric value is 3 is stored as "3".
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_JOBSTATE_STRING, ((int)suspendJobBean.m_JobState).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_JOBSTATUS_STRING, ((int)suspendJobBean.m_JobStatus).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_TEMPSTATUS_STRING, ((int)suspendJobBean.m_JobTempStatus).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_REDOTYPE_STRING, ((int)suspendJobBean.m_RedoType).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_JOBCTRLSTATE_STRING, ((int)suspendJobBean.m_JobCtrlState).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "DocType", suspendJobBean.m_DocType);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "ProfileName", suspendJobBean.m_ProfileName);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_REMARKS_STRING, suspendJobBean.m_Remarks);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "Operator", suspendJobBean.m_Operator);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "ScanStartTime", suspendJobBean.m_ScanStartTime);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "CreationDate", suspendJobBean.m_CreationDate);
                // JobExtractState is always saved as False, whatever the bean holds.
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "JobExtractState", bool.FalseString);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "BackupNo", suspendJobBean.m_BackupNo);
                // bool.ToString writes "True" or "False", which bool.Parse in LoadJobBean reads
                // back.
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "ImageFromFile", suspendJobBean.m_ImageFromFile.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "ThumbnailQuality", ((int)suspendJobBean.m_ThumbnailQuality).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "ScanEditInputBatchFolder", suspendJobBean.m_ManualInputBatchFolder);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "Priority", ((int)suspendJobBean.m_Priority).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "ScannerName", suspendJobBean.m_ScannerName);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "RealScannerName", suspendJobBean.m_RealScannerName);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "DriverName", suspendJobBean.m_DriverName);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "SelectScannerName", suspendJobBean.m_SelectScannerName);
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "AfterScanCorrection", suspendJobBean.m_bAfterScanCorrection.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "DisplayMode", ((int)suspendJobBean.m_DisplayMode).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "FilterMode", ((int)suspendJobBean.m_FilterMode).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "BatchFolderWithPrinter", suspendJobBean.m_BatchFolderWithPrinter.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "DisplaySharp", ((int)suspendJobBean.m_DisplaySharp).ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_UPLOAD_EX, suspendJobBean.m_bUploadExceptionOccured.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_OVERWRITE, suspendJobBean.m_bOverWriteException.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_SEP_QC, suspendJobBean.m_bSeparatorQC.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, COMMON_NODE_SKIP_INDEX, suspendJobBean.SkipIndex.ToString());
                xmlTool.SetXmlSuspendCommon(suspendXmlDoc, "JobCreateBy", suspendJobBean.m_iCreateJobLicenseNum.ToString());
                // The code-sheet mode is reduced to two values on save: "1" for MULTI_IMAGE_STYLE
                // and "0" for every other mode.
                if (suspendJobBean.m_SwitchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE)
                {
                    xmlTool.SetXmlSuspendCommon(suspendXmlDoc, SuspendJobBeanManager.COMMON_NODE_SWITCH_BY_CODE_SHEET_MODE_STRING, 1.ToString());
                }
                else
                {
                    xmlTool.SetXmlSuspendCommon(suspendXmlDoc, SuspendJobBeanManager.COMMON_NODE_SWITCH_BY_CODE_SHEET_MODE_STRING, 0.ToString());
                }
                // Schema info, release settings, the selected page list and redo info are written
                // outside "common" by their own XmlTool helpers, mirroring the separate reads in
                // LoadJobBean.
                xmlTool.SetXmlSuspendSchemaInfoDic(suspendXmlDoc, suspendJobBean.m_DicSchemaInfo);
                xmlTool.SetXMLSuspendReleaseSettingsInfo(suspendXmlDoc, suspendJobBean.m_ReleaseSettingsInfo);
                xmlTool.SetXmlSuspendList(suspendXmlDoc, "ListSelectedPagesIndex", suspendJobBean.m_ListSelectedPagesIndex);
                xmlTool.SetXmlRedoInfo(suspendXmlDoc, suspendJobBean.m_RedoInfo);
				// The temporary file is fully saved before the final file is touched. If this
				// throws, the final file keeps its old content and the temporary file is left in
				// the job folder.
				xmlTool.RetrySaveXmlDoc(suspendXmlDoc, tempJobFile);


                // The exclusive handle must be released before File.Copy, because the copy has to
                // open the same file for writing.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                // 把临时保存的文件覆盖掉xml文件
                File.Copy(tempJobFile, finalName, true);
                // The temporary file is removed only after the copy succeeds; a failed copy leaves
                // it in place and ends in the coded exception.
                File.Delete(tempJobFile);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SaveSuspendJobBean.ERROR_CODE:{0}", CommonFunc.errorCode10040));

                throw new Exception(CommonFunc.errorCode10040.ToString());
            }
            finally
            {
                // This second close covers the paths that throw before the handle is released
                // above.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }
        
        /// <summary>
        /// 更新对应JOBXML的节点：Status
        /// </summary>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="jobState"></param>
        /// <param name="jobStatus"></param>
        public void WriteJobInfo(string strSharingFolderPath, string jobID, SuspendJobBean.JOB_STATE jobState, SuspendJobBean.JOB_STATUS jobStatus)
        {
            // Sets JobState and JobStatus in place and keeps every other node. Unlike
            // UpdateJobCommonNodeValue, a missing file is not skipped: Load throws and the caller
            // receives an exception carrying errorCode10039.
            LoggerPSC.Default.Debug(string.Format("SuspendJobBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                string finalName = GetJobXMLPath(strSharingFolderPath, jobID);
                XmlDocument suspendXmlDoc = new XmlDocument();
                suspendXmlDoc.XmlResolver = null;
                suspendXmlDoc.Load(finalName);
                // Both values are written as integer text so that LoadJobBean and the TryParse
                // readers below can read them back.
                XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, COMMON_NODE_JOBSTATE_STRING, ((int)jobState).ToString());
                XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING, ((int)jobStatus).ToString());
                ClearLockedBy(suspendXmlDoc, jobStatus);

                XmlTool.Instance.RetrySaveXmlDoc(suspendXmlDoc, finalName);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WriteJobInfo.ERROR_CODE:{0}", CommonFunc.errorCode10039));
                throw new Exception(CommonFunc.errorCode10039.ToString());
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("SuspendJobBeanManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 获取指定任务的XML文件路径
        /// </summary>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="jobID"></param>
        /// <returns></returns>
        public string GetJobXMLPath(string strSharingFolderPath, string jobID)
        {
            // Trailing backslashes are trimmed first, so "C:\share\" and "C:\share" both give
            // "C:\share\J001\J001.XML" for job "J001". The job ID is used twice, once as the
            // folder name and once as the file name.
            return string.Format(@"{0}\{1}\{1}.XML", strSharingFolderPath.TrimEnd('\\'), jobID);
        }

        /// <summary>
        /// 获取指定任务的任务文件夹路径
        /// </summary>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="jobID"></param>
        /// <returns></returns>
        public string GetJobFolderPath(string strSharingFolderPath, string jobID)
        {
            // Same trimming as GetJobXMLPath; the result is the folder that holds the job XML file
            // and that SaveSuspendJobBean creates when it is missing.
            return string.Format(@"{0}\{1}", strSharingFolderPath.TrimEnd('\\'), jobID);
        }

        /// <summary>
        /// 获取指定任务的覆盖时任务暂存文件夹路径
        /// </summary>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="backupTempFolderNo"></param>
        /// <returns></returns>
        public string GetJobBackupTempFolderPath(string strSharingFolderPath, string backupTempFolderNo)
        {
            // Appends a fixed Temp subpath and the given number to the trimmed share folder; no
            // folder is created here.
            return strSharingFolderPath.TrimEnd('\\') + "\\Temp\\$$$ScandAllPRO$$$\\" + backupTempFolderNo;
        }


        /// <summary>
        /// 更新对应JOBXML的节点值
        /// </summary>
        /// <param name="strSharingFolderPath">工程XML文件路径</param>
        /// <param name="jobID">任务ID</param>
        /// <param name="strComNodeName">节点名</param>
        /// <param name="strVal">节点值</param>
        public void UpdateJobCommonNodeValue(string strSharingFolderPath, string jobID, string strComNodeName, string strVal)
        {
            // Writes one named node under "common" in place. The caller must pass a node name that
            // LoadJobBean reads, or the value is stored but never loaded.
            LoggerPSC.Default.Debug(string.Format("SuspendJobBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                string finalName = GetJobXMLPath(strSharingFolderPath, jobID);
                // A missing job file is skipped silently and is not treated as an error.
                if (File.Exists(finalName))
                {
                    XmlDocument suspendXmlDoc = new XmlDocument();
                    suspendXmlDoc.XmlResolver = null;
                    suspendXmlDoc.Load(finalName);

                    // 节点
                    XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, strComNodeName, strVal);
                    // Saved back to the same path; other nodes are kept because the whole document
                    // was loaded first.
                    XmlTool.Instance.RetrySaveXmlDoc(suspendXmlDoc, finalName);
                }
            }
            catch (Exception ex)
            {
                // Unlike LoadJobBean, this log line includes the original exception message next
                // to the code.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateJobCommonNodeValue.ERROR_CODE:{0},{1}", CommonFunc.errorCode10039, ex.Message));
                throw new Exception(CommonFunc.errorCode10039.ToString());
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("SuspendJobBeanManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 更新对应JOBXML的Redo结点
        /// </summary>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="jobID"></param>
        /// <param name="redoInfo"></param>
        public void UpdateJobRedoNodeValue(string strSharingFolderPath, string jobID, RedoInfo redoInfo)
        {
            // Replaces the redo data of an existing job file with the given RedoInfo; like
            // UpdateJobCommonNodeValue, it does nothing when the file is missing.
            LoggerPSC.Default.Debug(string.Format("SuspendJobBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                string finalName = GetJobXMLPath(strSharingFolderPath, jobID);
                if (File.Exists(finalName))
                {
                    XmlDocument suspendXmlDoc = new XmlDocument();
                    suspendXmlDoc.XmlResolver = null;
                    suspendXmlDoc.Load(finalName);

                    // All redo nodes come from the passed object, so the counts must already be
                    // set, with -1 for unknown entries as LoadJobBean uses.
                    XmlTool.Instance.SetXmlRedoInfo(suspendXmlDoc, redoInfo);
                    XmlTool.Instance.RetrySaveXmlDoc(suspendXmlDoc, finalName);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UpdateJobRedoNodeValue.ERROR_CODE:{0},{1}", CommonFunc.errorCode10039, ex.Message));
                throw new Exception(CommonFunc.errorCode10039.ToString());
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("SuspendJobBeanManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 设置对应任务文件的异常
        /// </summary>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="jobID"></param>
        /// <param name="remarks"></param>
        /// <param name="doSetEx"></param>
        /// <param name="doSetOverErr"></param>
        public bool UpdateJobException(string strSharingFolderPath, string jobID, string remarks, bool doSetEx = true, bool doSetOverErr = true)
        {
            // Marks a job as failed and reports the outcome as a bool instead of throwing. An
            // empty share folder returns false before any file access.
            bool res = false;
            if (string.IsNullOrEmpty(strSharingFolderPath))
            {
                return false;
            }
            try
            {
                string jobxmlpath = GetJobXMLPath(strSharingFolderPath, jobID);
                XmlDocument suspendXmlDoc = new XmlDocument();
                suspendXmlDoc.XmlResolver = null;
                suspendXmlDoc.Load(jobxmlpath);
                // JobStatus and TempStatus are both set to EXCEPTION. RewriteJobStatus acts only
                // when JobStatus is LOCKED, so afterwards it leaves the job unchanged, and a later
                // lock would park EXCEPTION as the status to restore.
                if (doSetEx)
                {
                    XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING, ((int)SuspendJobBean.JOB_STATUS.EXCEPTION).ToString());
                    XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, COMMON_NODE_TEMPSTATUS_STRING, ((int)SuspendJobBean.JOB_STATUS.EXCEPTION).ToString());
                }
                if (doSetOverErr)
                {
                    XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, COMMON_NODE_OVERWRITE, bool.TrueString);
                }
                // An empty or null remark keeps the existing Remarks text instead of blanking it.
                if (!string.IsNullOrEmpty(remarks))
                {
                    XmlTool.Instance.SetXmlSingleNodeValue(suspendXmlDoc, COMMON_NODE_STRING, COMMON_NODE_REMARKS_STRING, remarks);
                }
                ClearLockedBy(suspendXmlDoc, SuspendJobBean.JOB_STATUS.EXCEPTION);
                // Saving is the last step, so any earlier failure leaves the file as it was and
                // returns false.
                XmlTool.Instance.RetrySaveXmlDoc(suspendXmlDoc, jobxmlpath);
                res = true;
            }
            catch (Exception ex)
            {
                res = false;
                // 不改EX, 就保持原状
                LoggerPSC.Default.Error(string.Format("Failed to UpdateJobStatus.Error:{0}", ex.Message));
            }
            return res;
        }

        /// <summary>
        /// 设置对应任务文件的状态
        /// </summary>
        /// <param name="strSharingFolderPath">共享文件夹路径</param>
        /// <param name="jobID">任务ID</param>
        /// <returns></returns>
        public bool RewriteJobStatus(string strSharingFolderPath, string jobID, SuspendJobBean.JOB_STATUS revertStatus = SuspendJobBean.JOB_STATUS.NONE)
        {
            // Undoes LockJobStatus. The target status is revertStatus when given, otherwise the
            // TempStatus node. The file is written only when the current status is LOCKED and the
            // target is set and different. For example, locking a job whose status was X stores X
            // in TempStatus, and a later call with the default argument writes X back. The method
            // returns true when nothing needed changing and false only on an exception.
            bool res = true;
            if (string.IsNullOrEmpty(strSharingFolderPath))
            {
                return false;
            }
            try
            {
                string jobxmlpath = GetJobXMLPath(strSharingFolderPath, jobID);
                XmlTool xt = XmlTool.Instance;
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(jobxmlpath);         // 既存NG的话，throw

                SuspendJobBean.JOB_STATUS status;
                // Enum.TryParse accepts member names and numeric text, including numbers with no
                // matching member; unreadable text is treated as NONE, so no revert happens.
                if (!Enum.TryParse<SuspendJobBean.JOB_STATUS>(xt.GetXmlSingleNodeValue(xd, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING), out status))
                {
                    status = SuspendJobBean.JOB_STATUS.NONE;      // GetDicJobsInfo异常统一处理
                }

                // The parameter is reused as the out target; a failed parse leaves it at the enum
                // default, so NONE is assigned explicitly.
                if (revertStatus == SuspendJobBean.JOB_STATUS.NONE
                    && !Enum.TryParse<SuspendJobBean.JOB_STATUS>(xt.GetXmlSingleNodeValue(xd, COMMON_NODE_STRING, COMMON_NODE_TEMPSTATUS_STRING), out revertStatus))
                {
                    revertStatus = SuspendJobBean.JOB_STATUS.NONE;
                }

                // TempStatus itself is not cleared, so it still holds the restored value after the
                // revert.
                if (status == SuspendJobBean.JOB_STATUS.LOCKED && revertStatus != SuspendJobBean.JOB_STATUS.NONE && status != revertStatus)
                {
                    xt.SetXmlSingleNodeValue(xd, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING, ((int)revertStatus).ToString());
                    ClearLockedBy(xd, revertStatus);
                    xt.RetrySaveXmlDoc(xd, jobxmlpath);
                }
            }
            catch (Exception ex)
            {
                res = false;
                // 不改EX, 就保持原状
                LoggerPSC.Default.Error(string.Format("Failed to RewriteJobStatus.Error:{0}", ex.Message));
            }
            return res;
        }

        private void ClearLockedBy(XmlDocument xmlDoc, SuspendJobBean.JOB_STATUS status)
        {
            switch (status)
            {
                case SuspendJobBean.JOB_STATUS.LOCKED:
                case SuspendJobBean.JOB_STATUS.RELEASING:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 将xml中的jobStatus修改为Locked
        /// </summary>
        /// <param name="strSharingFolderPath">共享文件夹路径</param>
        /// <param name="jobID">任务ID</param>
        /// <returns></returns>
        public bool LockJobStatus(string strSharingFolderPath, string jobID, string lockedBy)
        {
            // Sets JobStatus to LOCKED and copies the earlier status into TempStatus so
            // RewriteJobStatus can restore it. It returns false only for an empty share folder or
            // an exception, and true when the job was already locked.
            bool res = true;
            if (string.IsNullOrEmpty(strSharingFolderPath))
            {
                return false;
            }
            try
            {
                string jobxmlpath = GetJobXMLPath(strSharingFolderPath, jobID);
                XmlTool xt = XmlTool.Instance;
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(jobxmlpath);         // 既存NG的话，throw

                SuspendJobBean.JOB_STATUS status;
                // An unreadable JobStatus becomes NONE. That NONE is then stored in TempStatus, so
                // a later RewriteJobStatus with the default argument finds nothing to restore.
                if (!Enum.TryParse<SuspendJobBean.JOB_STATUS>(xt.GetXmlSingleNodeValue(xd, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING), out status))
                {
                    status = SuspendJobBean.JOB_STATUS.NONE;      // GetDicJobsInfo异常统一处理
                }

                // An already locked job is left untouched. Without this check, a second lock would
                // overwrite TempStatus with LOCKED and lose the status to restore.
                if (status != SuspendJobBean.JOB_STATUS.LOCKED)
                {
                    xt.SetXmlSingleNodeValue(xd, COMMON_NODE_STRING, COMMON_NODE_JOBSTATUS_STRING, ((int)SuspendJobBean.JOB_STATUS.LOCKED).ToString());
                    // TempStatus is written before the save, so both nodes land in the file in one
                    // write.
                    xt.SetXmlSingleNodeValue(xd, COMMON_NODE_STRING, COMMON_NODE_TEMPSTATUS_STRING, ((int)status).ToString());
                    xt.RetrySaveXmlDoc(xd, jobxmlpath);
                }
            }
            catch (Exception ex)
            {
                res = false;
                // 不改EX, 就保持原状
                LoggerPSC.Default.Error(string.Format("Failed to RewriteJobStatus.Error:{0}", ex.Message));
            }
            return res;
        }
    }
}
