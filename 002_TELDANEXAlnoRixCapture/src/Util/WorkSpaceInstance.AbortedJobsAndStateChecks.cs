/*
 * Resumes jobs left unfinished and decides where a suspended scan or QC pass sends a job next.
 * UploadExJob, UploadAbortedJob, SuspendAbortedJob and ReleaseAbortedJob each register the job
 * through GlobalVariablesModel.WorkingJobAdd and rewrite nodes of the job's XML in the shared job
 * folder. They then either start an upload through TransmissionFunc or hand the job to a control
 * process over a channel from CommunicationTool. Uploads report back through
 * Worker_RetryUploadWorkComplete, which records the outcome and decrements the working-job count
 * the start added. The Check methods read scanSuspendType, GlobalVariablesModel.suspendJobBean and
 * documentTypeBean to choose the next state, and ChangeCompeteJobState writes the matching display
 * nodes.
 */
namespace TELDANEX.AlnoRix.Capture.Util
{
    using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
    using TELDANEX.AlnoRix.Capture.Model;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Properties;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows;

    public partial class WorkSpaceInstance
    {
        /// <summary>
        /// 调用控制进程挂起
        /// </summary>
        /// <param name="strJobID">JobID</param>
        /// <param name="oldState">job状态</param>
        /// <param name="isNewJob">新Job</param>
        /// <param name="isGetOcrBarCodeField">是否为 OCR&Barcode 状态变成 QC</param>
        public void CallControlToDoSuspend(
            string strJobID, SuspendJobBean.JOB_STATE oldState, bool isNewJob, bool isGetOcrBarCodeField)
        {
            // Any exception is logged and swallowed, so callers such as SuspendAbortedJob see no
            // failure from this call. The redo information and the SUSPEND_CTRL state are written
            // to the job's XML before the control process is asked to check the job, so both are
            // on disk before that request goes out.
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // RedoInfo takes the flags in a different order from this method's parameters,
                // with the OCR/barcode flag before the new-job flag. SuspendAbortedJob reads them
                // back as m_RedoInfo.OldState, IsNewJob and IsGetField to replay this same call
                // after an abort.
                RedoInfo redoInfo = new RedoInfo(oldState, isGetOcrBarCodeField, isNewJob);
                SuspendJobBeanManager.Instance.UpdateJobRedoNodeValue(GlobalVariablesModel.GetJobShareFolder(), strJobID, redoInfo);
                Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), strJobID, SuspendJobBean.JOB_CTRL_STATE.SUSPEND_CTRL);
                // The SUSPENDCTRL channel receives the job ID together with the same three values
                // just stored in the redo node.
                CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.SUSPENDCTRL).CheckSuspendJobExecState(
                    strJobID, isGetOcrBarCodeField, oldState, isNewJob);
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CallControlToDoSuspend.ErrorCode:{0}", error.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 上传ExcepJob
        /// </summary>
        /// <param name="jobId">jobId</param>
        /// <param name="batchName">batchName</param>
        /// <param name="profileName">profileName</param>
        public void UploadExJob(string jobId, string batchName, string profileName)
        {
            // Nothing happens after the status message unless WorkingJobAdd accepts the job. On
            // acceptance, the count it adds is decremented later in
            // Worker_RetryUploadWorkComplete, not in this method.
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // 更新Culture
            Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();

            // 实例化状态栏消息
            Utilities.Instance.SetMainWindowStatusMessage(Strings.StatusJobRunning);

            // 更改WorkingJob信息
            if (GlobalVariablesModel.WorkingJobAdd(jobId, batchName, profileName, CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC, true))
            {
                // 更改WorkingJob信息
                GlobalVariablesModel.WorkingJobStatusUpdate(jobId, CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC, CommonFunc.WORKING_JOB_TYPE.UPLOAD, true);

                // The UploadExOccured node is reset to False in the job XML before the upload
                // starts.
                SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), jobId, "UploadExOccured", "False");

                TransmissionObject transObject = new TransmissionObject();
                // The flag is set before UploadJob receives the object. The completion handler
                // casts e.Result back to TransmissionObject and reads JobId, TransEx and the abort
                // flags from it.
                transObject.DoDelayToCallCompletedEvent = true;
                TransmissionFunc.Instance.UploadJob(jobId, CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC, Worker_RetryUploadWorkComplete, transObject);
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// UploadAbortedJob
        /// </summary>
        /// <param name="jobId">jobId</param>
        /// <param name="redoType">redoType</param>
        public void UploadAbortedJob(string jobId, string batchName, string profileName, SuspendJobBean.JOB_REDOTYPE redoType)
        {
            // Picks the upload process from the redo type recorded when the job was aborted, then
            // starts that upload. If a step fails after WorkingJobAdd succeeds, the error is
            // logged and the working-job count is taken back at once.
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // 更新Culture
            Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();

            // 实例化状态栏消息
            Utilities.Instance.SetMainWindowStatusMessage(Strings.StatusJobRunning);

            // 当Job为正常结束时，提交的进程类型为：提交批次处理进程，为异常结束时，提交的进程类型为：Job提交处理进程
            CommonFunc.PROCESS_TYPE processType = CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC;
            // Only RELEASE maps to BATCH_UPLOAD_PROC; RELEASE_UPLOAD and every other value keep
            // UPLOAD_EX_PROC. Worker_RetryUploadWorkComplete applies the reverse mapping when an
            // upload aborts again, so RELEASE → BATCH_UPLOAD_PROC → RELEASE round-trips.
            if (redoType == SuspendJobBean.JOB_REDOTYPE.RELEASE_UPLOAD)
            {
                processType = CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC;
            }
            else if (redoType == SuspendJobBean.JOB_REDOTYPE.RELEASE)
            {
                processType = CommonFunc.PROCESS_TYPE.BATCH_UPLOAD_PROC;
            }

            // 更改WorkingJob信息
            if (GlobalVariablesModel.WorkingJobAdd(jobId, batchName, profileName, processType, true))
            {
                try
                {
                    // RedoType is cleared to NONE before the upload starts. If the upload aborts
                    // again, the completion handler passes a new redo type to AfterAbortJob.
                    SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), jobId, "RedoType", ((int)SuspendJobBean.JOB_REDOTYPE.NONE).ToString());

                    // 更改WorkingJob信息
                    GlobalVariablesModel.WorkingJobStatusUpdate(jobId, processType, CommonFunc.WORKING_JOB_TYPE.UPLOAD, true);

                    TransmissionObject transObject = new TransmissionObject();
                    transObject.DoDelayToCallCompletedEvent = true;
                    // The count added by WorkingJobAdd is released by the completion handler when
                    // the worker finishes. The catch below covers only exceptions thrown while
                    // starting the upload.
                    TransmissionFunc.Instance.UploadJob(jobId, processType, Worker_RetryUploadWorkComplete, transObject);
                }
                catch (Exception error)
                {
                    // Reached when the RedoType write, the status update or the start of the
                    // upload throws; the count added above is then undone.
                    LoggerPSC.Default.Error(string.Format("Failed to UploadAbortedJob.Error:{0}", error.Message));

                    // 减少WorkingJob数目
                    GlobalVariablesModel.WorkingJobMinus(false, jobId, "");
                }
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SuspendAbortedJob
        /// </summary>
        /// <param name="jobId">jobId</param>
        public void SuspendAbortedJob(string jobId, string batchName, string profileName)
        {
            // Resumes an aborted suspend. After the startup delay it clears RedoType, reloads the
            // job XML and replays CallControlToDoSuspend with the RedoInfo saved by the earlier
            // call.
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // 更新Culture
            Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();

            // 实例化状态栏消息
            Utilities.Instance.SetMainWindowStatusMessage(Strings.StatusJobRunning);

            // 更改WorkingJob信息
            if (GlobalVariablesModel.WorkingJobAdd(jobId, batchName, profileName, CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC, false))
            {
                // 启动开始后，线程sleep等待启动过程结束
                App.DelayStartProc();

                try
                {
                    SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), jobId, "RedoType", ((int)SuspendJobBean.JOB_REDOTYPE.NONE).ToString());

                    // 读取Job状态
                    string jobXmlPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobId);
                    // If LoadJobBean returns null, reading jobBean.m_RedoInfo below throws. The
                    // catch then logs the error and decrements the working-job count.
                    SuspendJobBean jobBean = SuspendJobBeanManager.Instance.LoadJobBean(jobXmlPath);

                    // 更改WorkingJob信息
                    GlobalVariablesModel.WorkingJobStatusUpdate(jobId, CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC, CommonFunc.WORKING_JOB_TYPE.RELOAD, true);

                    // CallControlToDoSuspend catches its own exceptions, so a failed channel call
                    // does not reach the catch below.
                    CallControlToDoSuspend(jobId, jobBean.m_RedoInfo.OldState, jobBean.m_RedoInfo.IsNewJob, jobBean.m_RedoInfo.IsGetField);
                }
                catch (Exception error)
                {
                    // Failures here come from the RedoType write, the path lookup, loading the
                    // XML, the status update or reading m_RedoInfo; the count added above is taken
                    // back.
                    LoggerPSC.Default.Error(string.Format("Failed to SuspendAbortedJob.Error:{0}", error.Message));

                    // 减少WorkingJob数目
                    GlobalVariablesModel.WorkingJobMinus(false, jobId, "");
                }
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ReleaseAbortedJob
        /// </summary>
        /// <param name="jobId">jobId</param>
        public void ReleaseAbortedJob(string jobId, string batchName, string profileName)
        {
            // Resumes an aborted release by handing the job to the release control process. The
            // job XML is loaded first, and every write depends on the bean being non-null; a null
            // bean only undoes the working-job count.
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // 更新Culture
            Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();

            // 实例化状态栏消息
            Utilities.Instance.SetMainWindowStatusMessage(Strings.StatusJobRunning);

            // 更改WorkingJob信息
            if (GlobalVariablesModel.WorkingJobAdd(jobId, batchName, profileName, CommonFunc.PROCESS_TYPE.BATCH_UPLOAD_PROC, false))
            {
                // 启动开始后，线程sleep等待启动过程结束
                App.DelayStartProc();

                // Declared outside the try so the catch can tell whether the bean had loaded
                // before it reports to the server.
                SuspendJobBean jobBean = null;
                string strMessage;

                try
                {
                    // 读取Job状态
                    string jobXmlPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobId);
                    jobBean = SuspendJobBeanManager.Instance.LoadJobBean(jobXmlPath);
                    if (jobBean != null)
                    {
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), jobId, "RedoType", ((int)SuspendJobBean.JOB_REDOTYPE.NONE).ToString());

                        // JobStatus is set to RELEASED only when running without a server
                        // (m_bRunWithServer false). With a server, the status node is left as
                        // loaded.
                        if (!GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), jobId, "JobStatus", ((int)SuspendJobBean.JOB_STATE.RELEASED).ToString());
                        }

                        // 正在运行
                        Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), jobId, SuspendJobBean.JOB_CTRL_STATE.RELEASE_CTRL);

                        // 更改WorkingJob信息
                        GlobalVariablesModel.WorkingJobStatusUpdate(jobId, CommonFunc.PROCESS_TYPE.BATCH_UPLOAD_PROC, CommonFunc.WORKING_JOB_TYPE.RELOAD, true);

                        // The control process is asked to check the release first, with NORMAL
                        // priority and this client's ID. Only after that is
                        // CheckJobReleaseCallBack given the job ID, profile and loaded bean.
                        CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).CheckReleaseJobExecState(jobId, profileName, CommonTool.JOB_PRIORITY.NORMAL, GlobalVariablesModel.ClientId);
                        CheckJobReleaseCallBack.Instance.AddCheckJob(jobId, profileName, jobBean);
                    }
                    else
                    {
                        // 减少WorkingJob数目
                        GlobalVariablesModel.WorkingJobMinus(false, jobId, "");
                    }
                }
                catch (Exception error)
                {
                    // ConnectServerFailed is called only when running with a server and the bean
                    // had loaded, which means a later step failed; it receives MsgNotStartRelease.
                    // The working-job count is decremented in every failure case.
                    LoggerPSC.Default.Error(string.Format("Failed to ReleaseAbortedJob.Error:{0}", error.Message));

                    // 要求Server重置Job未解决
                    if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer && jobBean != null)
                    {
                        strMessage = Strings.MsgNotStartRelease;
                        ConnectServerFailed(jobBean, strMessage, false, true);
                    }

                    // 减少WorkingJob数目
                    GlobalVariablesModel.WorkingJobMinus(false, jobId, "");
                }
            }
            LoggerPSC.Default.Debug(string.Format("WorkingJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 重试上传完成动作
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Worker_RetryUploadWorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Handles the end of every upload started in this file. transObj is declared outside
            // the try so the finally can decrement the count for its JobId even if handling fails.
            // When e.Result is not a TransmissionObject, nothing is recorded and no count is
            // decremented.
            TransmissionObject transObj = null;
            try
            {
                transObj = e.Result as TransmissionObject;
                if (transObj != null)
                {
                    // Exactly one outcome is recorded per upload. A transfer exception takes
                    // priority over an abort, and the job is marked Uploaded only when neither
                    // occurred.
                    if (transObj.TransEx != null)
                    {
                        // 修改Job异常结束（上传未成功）状态
                        string jobXmlPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), transObj.JobId);
                        // The job XML is reloaded so ConnectServerFailed gets the current bean.
                        // The message embeds TransEx.Message using the MsgFailedUploadStorageData
                        // format.
                        SuspendJobBean jobBean = SuspendJobBeanManager.Instance.LoadJobBean(jobXmlPath);

                        string strMessage = string.Format(Strings.MsgFailedUploadStorageData, transObj.TransEx.Message);
                        ConnectServerFailed(jobBean, strMessage, false, false);
                    }
                    else if (transObj.DoCheckAbort && transObj.Aborted)
                    {
                        // An abort counts only when the upload was asked to check for one
                        // (DoCheckAbort). The chosen redo type is what UploadAbortedJob later maps
                        // back: BATCH_UPLOAD_PROC gives RELEASE, and UPLOAD_EX_PROC or any other
                        // type gives RELEASE_UPLOAD.
                        SuspendJobBean.JOB_REDOTYPE redoType = SuspendJobBean.JOB_REDOTYPE.RELEASE_UPLOAD;

                        if (transObj.UploadJobProcType == CommonFunc.PROCESS_TYPE.BATCH_UPLOAD_PROC)
                        {
                            redoType = SuspendJobBean.JOB_REDOTYPE.RELEASE;
                        }
                        else if (transObj.UploadJobProcType == CommonFunc.PROCESS_TYPE.UPLOAD_EX_PROC)
                        {
                            redoType = SuspendJobBean.JOB_REDOTYPE.RELEASE_UPLOAD;
                        }
                        AfterAbortJob(transObj.JobId, redoType, false);
                    }
                    else
                    {
                        // On success, only the Uploaded node is changed, to True.
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), transObj.JobId, "Uploaded", "True");
                    }
                }

            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_SuspendUploadWorkComplete.Error:{0}", error.Message));
            }
            finally
            {
                // 减少WorkingJob数目
                if (transObj != null)
                {
                    // Pairs with the WorkingJobAdd in UploadExJob or UploadAbortedJob, and runs
                    // after success, failure and abort alike.
                    GlobalVariablesModel.WorkingJobMinus(false, transObj.JobId, "");
                }
            }
        }

        /// <summary>
        /// 是否为Get OcrBarcode Field
        /// </summary>
        /// <returns>是否为Get OcrBarcode Field</returns>
        private bool CheckGetOcrBarCodeField()
        {
            // Returns true only for a SCAN_PROC suspend in the pro version when the document type
            // has field settings and the job is either a scan job with QC not skipped or already a
            // QC job. Every other case, including an exception, returns false. Example: pro
            // version, scan job, m_bIsSkipQC true → the first test fails, the job is not a QC job
            // → false.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = false;
            try
            {
                if (scanSuspendType == CommonFunc.PROCESS_TYPE.SCAN_PROC
                && GlobalVariablesModel.IsPSCProVersion())
                {
                    if (GlobalVariablesModel.documentTypeBean.m_bIsSkipQC == false
                    && GlobalVariablesModel.suspendJobBean.IsScanJobBean()
                    && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                    {
                        result = true;
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsQCJobBean()
                    && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                    {
                        result = true;
                    }
                }
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSaveSelectedPages.ErrorCode:{0}", error.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// 是否为 Index 状态变成 Ready
        /// </summary>
        /// <returns>是否为 Index 状态变成 Ready</returns>
        public bool AutoReleaseCheckChangeJobState()
        {
            // Returns true when QC is skipped, or when fields exist and indexing is not skipped.
            // Example: m_bIsSkipQC false, fields present, SkipIndex true → false || (true &&
            // false) → false.
            bool isSkipQC = GlobalVariablesModel.documentTypeBean.m_bIsSkipQC;
            bool hasAnyFieldSettings = GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings();
            bool isSkipIndex = false;
            // With no suspended job loaded, the skip-index value comes from configuration for the
            // document type. Otherwise the job's own SkipIndex value is used.
            if (GlobalVariablesModel.suspendJobBean == null)
            {
                isSkipIndex = ConfigCheckFunc.IsAutoReleaseSkipIndex(GlobalVariablesModel.documentTypeBean);
            }
            else
            {
                isSkipIndex = GlobalVariablesModel.suspendJobBean.SkipIndex;
            }

            return isSkipQC || (hasAnyFieldSettings && !isSkipIndex);
        }

        /// <summary>
        /// 是否为挂起时状态改变
        /// </summary>
        /// <returns>是否为挂起时状态改变</returns>
        private bool CheckSuspendChangeJobState()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Defaults to true, so an exception, or any process type other than SCAN_PROC and
            // SAVE_SEL_PROC (the value a suspend sets), reports a state change.
            bool result = true;
            try
            {
                // For SCAN_PROC the result becomes false in three cases: a non-pro version, a scan
                // job whose AutoReleaseCheckChangeJobState is false, or a QC job without field
                // settings. Any other scan case stays true. Example: pro version, scan job, QC not
                // skipped, fields present, SkipIndex false → the check returns true → result true.
                if (scanSuspendType == CommonFunc.PROCESS_TYPE.SCAN_PROC)
                {
                    if (GlobalVariablesModel.IsPSCProVersion() == false)
                    {
                        result = false;
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsScanJobBean() && !AutoReleaseCheckChangeJobState())
                    {
                        result = false;
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() && !GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                    {
                        result = false;
                    }
                }
                else if (scanSuspendType == CommonFunc.PROCESS_TYPE.SAVE_SEL_PROC)
                {
                    result = false;
                }
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSuspendChangeJobState.ErrorCode:{0}", error.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// 是否为SaveSelectedPages
        /// </summary>
        /// <returns>是否为SaveSelectedPages</returns>
        private bool CheckSaveSelectedPages()
        {
            // Defaults to true. It becomes false only for a SCAN_PROC suspend in the pro version
            // when the job is a scan job, or a QC job with field settings; an exception leaves it
            // true. Example: pro version, QC job, no field settings → true.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = true;
            try
            {
                if (scanSuspendType == CommonFunc.PROCESS_TYPE.SCAN_PROC
                && GlobalVariablesModel.IsPSCProVersion())
                {
                    if (GlobalVariablesModel.suspendJobBean.IsScanJobBean())
                    {
                        result = false;
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsQCJobBean()
                    && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                    {
                        result = false;
                    }
                }
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSaveSelectedPages.ErrorCode:{0}", error.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// 是否为ReleaseBatch
        /// </summary>
        /// <returns>是否为ReleaseBatch</returns>
        private bool CheckDoReleaseBatch()
        {
            // Defaults to false, and only SCAN_PROC can make it true; a non-pro version then
            // always does. In the pro version it is true for a scan job with QC not skipped when
            // there are no fields, release-after-scan applies or SkipIndex is set. It is also true
            // for a QC job without fields and for any index job. Example: pro version, scan job,
            // m_bIsSkipQC true → first test fails, not QC or index → false.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = false;
            try
            {
                if (scanSuspendType == CommonFunc.PROCESS_TYPE.SCAN_PROC)
                {
                    if (GlobalVariablesModel.IsPSCProVersion() == false)
                    {
                        result = true;
                    }
                    else
                    {
                        if (GlobalVariablesModel.documentTypeBean.m_bIsSkipQC == false
                        && GlobalVariablesModel.suspendJobBean.IsScanJobBean()
                        && (GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings() == false
                            || CheckReleaseAfterScan(GlobalVariablesModel.documentTypeBean)
                            || GlobalVariablesModel.suspendJobBean.SkipIndex))
                        {
                            result = true;
                        }
                        else if (GlobalVariablesModel.suspendJobBean.IsQCJobBean()
                        && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings() == false)
                        {
                            result = true;
                        }
                        else if (GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                        {
                            result = true;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDoReleaseBatch.ErrorCode:{0}", error.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// 更改扫描挂起变化状态
        /// </summary>
        /// <param name="strTempJobID">JobID</param>
        private void ChangeCompeteJobState(string strTempJobID)
        {
            // Writes DisplayMode, FilterMode and DisplaySharp into the job XML, one node per call,
            // only for a SCAN_PROC suspend in the pro version. The first branch is the scan job
            // that CheckDoReleaseBatch does not release: QC not skipped, fields present, no
            // release-after-scan, SkipIndex false. The second branch is a QC job with fields, and
            // any other scan job takes the third. Non-pro versions and other process types write
            // nothing.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                if (GlobalVariablesModel.IsPSCProVersion()
                && scanSuspendType == CommonFunc.PROCESS_TYPE.SCAN_PROC)
                {
                    if (GlobalVariablesModel.documentTypeBean.m_bIsSkipQC == false
                    && GlobalVariablesModel.suspendJobBean.IsScanJobBean()
                    && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings()
                    && CheckReleaseAfterScan(GlobalVariablesModel.documentTypeBean) == false
                    && GlobalVariablesModel.suspendJobBean.SkipIndex == false)
                    {
                        // 等待QC,变更状态
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "DisplayMode", "2");
                        // FilterMode and DisplaySharp are set to 0 in all three branches. Only
                        // DisplayMode differs: 2 here and in the QC branch, 0 for the remaining
                        // scan case.
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "FilterMode", "0");
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "DisplaySharp", "0");
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsQCJobBean()
                    && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                    {
                        // 等待Index,变更状态
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "DisplayMode", "2");
                        // Same node values as the first branch, reached for a QC job whose
                        // document type has field settings.
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "FilterMode", "0");
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "DisplaySharp", "0");
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsScanJobBean())
                    {
                        // Reached for a scan job the first branch rejected, for example one with
                        // QC skipped, no fields, release-after-scan or SkipIndex set.
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "DisplayMode", "0");
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "FilterMode", "0");
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strTempJobID, "DisplaySharp", "0");
                    }
                }
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckSuspendChangeJobState.ErrorCode:{0}", error.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 扫描后On However Scanning An Saving Batch Skipping The Indexing
        /// </summary>
        /// <param name="docTypeBean">文档类型定义</param>
        /// <returns>扫描后On However Scanning An Saving Batch Skipping The Indexing</returns>
        private bool CheckReleaseAfterScan(DocumentTypeBean docTypeBean)
        {
            // A null document type is treated as no release after scan.
            if (docTypeBean == null)
            {
                return false;
            }
            // True only when m_bReleaseAfterScan is set and either there are no field settings, or
            // HasOnlySystemReadOnlyFieldSettings is true and no document-type field uses rules.
            // Example: flag set, only system read-only fields, one field using rules → false.
            return docTypeBean.m_bReleaseAfterScan
            && (docTypeBean.HasAnyFieldSettings() == false
                || (docTypeBean.HasOnlySystemReadOnlyFieldSettings()
                    && ConfigCheckFunc.IsAnyDoctypeFieldsUsingRules(docTypeBean) == false));
        }
    }
}
