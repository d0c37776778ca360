/*
 * Receives control-service callbacks for release jobs and runs each job through review, then
 * release, then, when running with a server, an upload. OnJobRelease either notifies the release
 * control channel at once for aborted or unqueued jobs, or starts a review on the release proc.
 * With a server it first downloads the profile and starts the review from the download-completed
 * handler. Each stage starts the next from a worker completion handler that reads a
 * CallBackArgument or TransmissionObject from e.Result. The state query methods forward to the
 * release or suspend execute channels and return false when they throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.ServiceModel;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;

using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;

namespace TELDANEX.AlnoRix.Capture.PRO.Model
{
    /// <summary>
    /// ConcurrencyMode.Multiple lets the service deliver several callbacks at once on separate
    /// threads, and UseSynchronizationContext = false keeps them off the UI thread. Every handler
    /// here can therefore run concurrently with the others. Shared job state lives in
    /// GlobalVariablesModel and the singleton helpers, not in fields of this class.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ControlCallBack : IControlEvent
    {
        /// <summary>
        /// Each of these four properties looks up the proc again through
        /// CommunicationTool.Instance.GetProc on every access, so nothing is cached on this
        /// instance. A channel is always fetched from whichever proc is registered under the key at
        /// that moment.
        /// </summary>
        private IScan SuspendChannel { get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SUSPEND, true, true, string.Empty, string.Empty).GetScanChannel(true); } }
        /// <summary>
        /// Despite its name, this is the scan channel of the RELEASE proc. The Review, Release and
        /// SetExeToIdle calls below all go through it.
        /// </summary>
        private IScan CompleteChannel { get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).GetScanChannel(true); } }
        private IExecuteInfo ReleaseExecuteChannel { get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).GetExecuteChannel(true); } }
        private IExecuteInfo SuspendExecuteChannel { get { return CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SUSPEND, true, true, string.Empty, string.Empty).GetExecuteChannel(true); } }

        /// <summary>
        /// Entry point when the control service asks for a job to be released. In server mode the
        /// review starts later, from Worker_DownloadProfileComplete, after the profile download
        /// finishes. Without a server the review starts here. On an early notify the method returns
        /// without touching the working job count. Any exception reduces the working job count and
        /// writes an event log entry.
        /// </summary>
        public void OnJobRelease(string jobID, string profileName)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The two branches differ in the queue check and the profile download. A local run
                // only checks for abort and then goes straight to the review.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    // Collects two reasons to notify at once: the job is aborted, or it is not
                    // found in the retry queue. Example: a job that is aborted but still queued is
                    // first removed from the queue and then notified.
                    bool bJobReleaseAbort = false;
                    // If job is aborted --> call notify immediately
                    if (GlobalVariablesModel.IsJobAborted(jobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE))
                    {
                        bJobReleaseAbort = true;
                    }
                    // If retry job is current in queue --> remove and do release --> do notify.
                    if (CheckJobReleaseCallBack.Instance.IsJobInQueue(jobID))
                    {
                        // Removing the queued entry hands the job to this callback. Without the
                        // removal, the retry queue would still hold the job that this call is
                        // about to process.
                        CheckJobReleaseCallBack.Instance.Remove(jobID);
                    }
                    else
                    {
                        // If job to check is not in queue(processed/aborted)
                        // --> call notify immediately
                        bJobReleaseAbort = true;
                    }
                    // Call notify immediately
                    if (bJobReleaseAbort)
                    {
                        // An early notify ends the request without any review or release. No
                        // working job status is written on this path.
                        CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).NotifyJobReleased(jobID, profileName);
                        LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }
                    // Job is not in queue. Update status
                    GlobalVariablesModel.WorkingJobStatusUpdate(jobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE, CommonFunc.WORKING_JOB_TYPE.EXCEPTION_STORING_JOB_CLIENT, false);
                    // Download profile
                    TransmissionObject transObject = new TransmissionObject();
                    // The download worker returns this object as e.Result.
                    // Worker_DownloadProfileComplete reads JobId and ProfileName from it to start
                    // the review, so both fields must be set before the download starts.
                    transObject.JobId = jobID;
                    transObject.ProfileName = profileName;
                    transObject.DoNotDownloadAllFile = true;

                    // The download runs asynchronously, so OnJobRelease returns before the review
                    // begins. Failures raised later inside the completion handler are handled
                    // there, not by this method's catch.
                    TransmissionFunc.Instance.DownloadProfile(profileName, CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), StorageProfileFunc.GetUserID(),
                        new RunWorkerCompletedEventHandler(Worker_DownloadProfileComplete), transObject);
                }
                else
                {
                    // If job is aborted --> call notify immediately
                    if (GlobalVariablesModel.IsJobAborted(jobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE))
                    {
                        // In local mode only an abort leads to the early notify. There is no queue
                        // check on this branch.
                        CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).NotifyJobReleased(jobID, profileName);
                        LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }
                    //Begin to Review 
                    GlobalVariablesModel.WorkingJobStatusUpdate(jobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE, CommonFunc.WORKING_JOB_TYPE.EXCEPTION_STORING_JOB_CLIENT, false);

                    #region Call batch step2
                    // The job and profile are stored on the release proc through SetCallBackArg
                    // before the worker starts. CompleteBatchReviewWorkerCompleted later reads
                    // TempReleaseJobID and TempReleaseProfileName from the CallBackArgument it
                    // receives as e.Result.
                    CallBackArgument arg = new CallBackArgument();
                    arg.TempReleaseJobID = jobID;
                    arg.TempReleaseProfileName = profileName;
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).SetCallBackArg(arg);
                    LoggerPSC.Default.Info(string.Format("ControlCallBack.cs S0F012 {0}", jobID));
                    // The worker and its completion handler are set up first, and the review is
                    // requested afterwards. That way the handler is already in place when the
                    // review result arrives. Passing false and null means no release argument is
                    // supplied to this worker.
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(CompleteBatchReviewWorkerCompleted), false, null);
                    LoggerPSC.Default.Info(string.Format("ControlCallBack.cs S0D007 {0}", jobID));
                    // Review only starts the work. The outcome reaches
                    // CompleteBatchReviewWorkerCompleted, which either ends the job or starts the
                    // release.
                    CompleteChannel.Review(jobID);
                    LoggerPSC.Default.Info(string.Format("ControlCallBack.cs E0D007 {0}", jobID));
                    #endregion
                }
            }
            catch (Exception ex)
            {
                //delete Temp job
                GlobalVariablesModel.WorkingJobMinus(true, jobID, profileName, false, false);
                // The event log entry is written after the working job count has been reduced.
                // That keeps the reported state in line with the cleanup on this failure path.
                EventLogInfo eventLog = new EventLogInfo(jobID, false, false, true, SuspendJobBean.JOB_STATE.NONE);
                AlnoRix.Capture.Util.Utilities.Instance.PSCReportEvent(eventLog);
                LoggerPSC.Default.Error(string.Format("Failed to OnJobRelease.Error:{0},jobID = {1}", ex.Message, jobID));
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Suspend callbacks are accepted to satisfy the interface, but nothing is done with them
        /// in this process.
        /// </summary>
        public void OnJobSuspend(string jobID, bool isGetOcrBarCodeField, SuspendJobBean.JOB_STATE state, bool isNewJob)
        {
            // does not Implement this method(Only for Suspend app)

        }

        /// <summary>
        /// Returns false when the release proc has not started. In that case the release execute
        /// channel is never fetched.
        /// </summary>
        public bool GetReleaseCurrentState()
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (!App.IsReleaseProcStarted)
                {
                    return false;
                }
                // Any exception from the channel is logged in the catch and turned into false.
                // Callers cannot tell a failed call from a false state.
                return ReleaseExecuteChannel.GetReleaseCurrentState();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetReleaseCurrentState.Error:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// An aborted release job counts as a success without asking the channel. Otherwise the
        /// release execute channel decides, and an exception yields false.
        /// </summary>
        public bool CheckReleaseCallSuccess(string jobID)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (GlobalVariablesModel.IsJobAborted(jobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE))
                {
                    return true;
                }
                return ReleaseExecuteChannel.CheckReleaseCallSuccess(jobID);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckReleaseCallSuccess.Error:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        public bool GetSuspendCurrentState()
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // There is no started-proc check here, unlike GetReleaseCurrentState. The suspend
                // execute channel is queried directly, and any exception becomes false.
                return SuspendExecuteChannel.GetSuspendCurrentState();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetReleaseCurrentState.Error:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        public bool CheckSuspendCallSuccess(string jobID)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The abort check here uses TYPE_RELEASE_TRANSMISSION, while the release checks in
                // this class use TYPE_RELEASE_STORAGE. An aborted job returns true without asking
                // the suspend channel.
                if (GlobalVariablesModel.IsJobAborted(jobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_TRANSMISSION))
                {
                    return true;
                }
                return SuspendExecuteChannel.CheckSuspendCallSuccess(jobID);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckReleaseCallSuccess.Error:{0}", ex.Message));
                return false;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        #region Private method

        /// <summary>
        /// OnJobRelease worker download profile complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_DownloadProfileComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // e.Result carries the TransmissionObject built in OnJobRelease. It is read before the
            // try, so the catch can still use its JobId and ProfileName for cleanup.
            TransmissionObject transObject = e.Result as TransmissionObject;

            try
            {
                #region Update settings
                // Release proc settings are refreshed after the profile download finishes and
                // before the review starts. The review then runs with the profile that was just
                // downloaded.
                App.UpdateSettings(CommonFunc.PROC_KEY.RELEASE);
                #endregion

                #region Begin to Review
                // This block is the same review start as in the local branch of OnJobRelease. The
                // only difference is that the job and profile come from the TransmissionObject
                // instead of the callback arguments.
                CallBackArgument arg = new CallBackArgument();
                arg.TempReleaseJobID = transObject.JobId;
                arg.TempReleaseProfileName = transObject.ProfileName;
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).SetCallBackArg(arg);
                LoggerPSC.Default.Info(string.Format("ControlCallBack.cs S0F012 {0}", transObject.JobId));
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(CompleteBatchReviewWorkerCompleted), false, null);
                LoggerPSC.Default.Info(string.Format("ControlCallBack.cs S0D007 {0}", transObject.JobId));
                // If any step up to here throws, the catch reduces the working job count. No
                // notify is sent on that path.
                CompleteChannel.Review(transObject.JobId);
                LoggerPSC.Default.Info(string.Format("ControlCallBack.cs E0D007 {0}", transObject.JobId));
                #endregion
            }
            catch (Exception ex)
            {
                //delete Temp job
                GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, false, false);
                LoggerPSC.Default.Error(string.Format("Failed to OnJobRelease.Error:{0},jobID = {1}", ex.Message, transObject.JobId));
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// [Batch] Review complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteBatchReviewWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // PSCProcEx carries the review failure. A null value means the review finished without
            // error.
            CallBackArgument arg = e.Result as CallBackArgument;
            PSCProcException exception = arg.PSCProcEx;

            try
            {
                // Review complete with error
                if (null != exception)
                {
                    // The proc is set back to idle first, with an empty job id. SetExeToIdle only
                    // logs its own failures, so the notify and cleanup below still run.
                    this.SetExeToIdle(this.CompleteChannel, string.Empty);

                    // The control service is notified before the working job count is reduced and
                    // before the event log entry is written.
                    CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).NotifyJobReleased(arg.TempReleaseJobID, arg.TempReleaseProfileName);
                    LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

                    //delete Temp job
                    GlobalVariablesModel.WorkingJobMinus(true, arg.TempReleaseJobID, arg.TempReleaseProfileName, false, false);

                    LoggerPSC.Default.Error(string.Format("Failed to Review in CompleteBatchReviewWorkerCompleted.JobID:{0}", arg.TempReleaseJobID));

                    EventLogInfo eventLog = new EventLogInfo(arg.TempReleaseJobID, false, false, true, SuspendJobBean.JOB_STATE.NONE);
                    AlnoRix.Capture.Util.Utilities.Instance.PSCReportEvent(eventLog);
                }

                else
                {
                    // Job aborted
                    if (GlobalVariablesModel.IsJobAborted(arg.TempReleaseJobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE))
                    {
                        // For an aborted job the proc goes idle, AfterAbortJob moves the job to
                        // the abort folder and updates its XML, and then the control service is
                        // notified.
                        this.SetExeToIdle(this.CompleteChannel, string.Empty);

                        // move job to Abort folder and update xml
                        // Notify app that the job is aborted
                        WorkSpaceInstance.Instance.AfterAbortJob(arg.TempReleaseJobID, SuspendJobBean.JOB_REDOTYPE.NONE, false);
                        CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).NotifyJobReleased(arg.TempReleaseJobID, arg.TempReleaseProfileName);

                        //delete Temp job
                        bool isSuspend = GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer;
                        // Here the first argument follows the server setting. The review error
                        // path above passes true unconditionally.
                        GlobalVariablesModel.WorkingJobMinus(isSuspend, arg.TempReleaseJobID, arg.TempReleaseProfileName, false, false);
                        LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

                        LoggerPSC.Default.Info(string.Format("ControlCallBack.cs E0F012 {0}", arg.TempReleaseJobID));

                        return;
                    }

                    // Both beans come from the review result's data dictionary. A missing key
                    // throws and the catch below puts the proc back to idle, notifies the control
                    // service and reduces the working job count.
                    DocumentTypeBean documentTypeBean =  arg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_TYPE_BEAN.ToString()].Object as DocumentTypeBean;
                    SuspendJobBean suspendJobBean = arg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.SUSPEND_JOB_INFO.ToString()].Object as SuspendJobBean;

                    #region Call Batch step2
                    // The release worker gets a CallBackArgument holding both beans and
                    // DoCheckJobAbort = true. CompleteBatchReleaseWorkerCompleted reads
                    // suspendJobBean and documentTypeBean from the argument it receives back as
                    // e.Result.
                    CallBackArgument release_arg = new CallBackArgument();
                    release_arg.suspendJobBean = suspendJobBean;
                    release_arg.documentTypeBean = documentTypeBean;
                    release_arg.DoCheckJobAbort = true;
                    // Unlike the review start, this WorkerStart passes true and the release
                    // argument, so that argument is available to the worker.
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.RELEASE, true, true, string.Empty, string.Empty).WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(CompleteBatchReleaseWorkerCompleted), true, release_arg);
                    string releaseTempFolder = Utilities.Instance.GetReleaseTempFolder();
                    // The release uses the document type bean from the review, the job id from the
                    // suspend bean, the batch flag looked up for that id, and the release temp
                    // folder. Its outcome arrives in CompleteBatchReleaseWorkerCompleted.
                    CompleteChannel.Release(documentTypeBean, suspendJobBean.m_JobID, GlobalVariablesModel.IsReleaseBatchJob(suspendJobBean.m_JobID), releaseTempFolder);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Review in CompleteBatchReviewWorkerCompleted.{0}", ex.Message));
                // Any exception in the review completion, including a missing dictionary key, ends
                // the job here. The proc goes idle, the service is notified and the working job
                // count is reduced.
                this.SetExeToIdle(this.CompleteChannel, string.Empty);
                // The notify has its own try. A failed notify is only logged, so it cannot skip
                // the WorkingJobMinus call that follows.
                try
                {
                    CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).NotifyJobReleased(arg.TempReleaseJobID, arg.TempReleaseProfileName);
                }
                catch (Exception notifyEx)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to NotifyJobReleased.Error:{0}", notifyEx.Message));
                }
                //delete Temp job
                GlobalVariablesModel.WorkingJobMinus(GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer, arg.TempReleaseJobID, arg.TempReleaseProfileName, false, false);
            }

            // This end marker is logged after both the release start and the error cleanup. The
            // abort path logs the same marker itself before returning.
            LoggerPSC.Default.Info(string.Format("ControlCallBack.cs E0F012 {0}", arg.TempReleaseJobID));
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// [Batch]Release complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompleteBatchReleaseWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Properties.Strings resources are looked up with the thread's CurrentUICulture.
            // Setting it here makes the error messages built below use the culture that
            // Utilities.GetThreadCultureInfo returns.
            System.Threading.Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();

                // arg is read outside the try so the catch can test it for null and use it for
                // cleanup.
                CallBackArgument arg = e.Result as CallBackArgument;
            try
            {
                PSCProcException exception = arg.PSCProcEx;
                // Only WARN_FILES_ALREADY_EXISTS sets this flag. It is passed to
                // UpdateJobException together with the error remark.
                bool doOverwriteErrorInfo = false;
                //Batch Release Error
                if (null != exception)
                {
                    string content = null;

                    // Each known result code maps to a localized message. Some messages are filled
                    // in from ParaList or from the program path of the destination settings. Any
                    // other code falls back to GetReleaseDetailMessage.
                    switch (exception.ErrorCode)
                    {
                        case (int)CommonFunc.PROC_RESULT_CODE.INFRO_RELEASE_SPACE_IS_FULL:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgReleaseFolderDiskFull;
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_FILE_NAME_IS_NOT_DEFINED:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFixFileNameErrorInfo;
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_FILES_ALREADY_EXISTS:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgOverWriteErrorInfo;
                            doOverwriteErrorInfo = true;
                            break;
                        // Release to Share point erro
                        case (int)CommonFunc.PROC_RESULT_CODE.INFRO_RELEASE_UPLOAD_FILED:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedToReleaseSharePoint;
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.INFRO_RELEASE_CONNECTOR:
                            // This case reads two ParaList entries. If fewer are supplied, the
                            // index exception is handled by the outer catch, which reduces the
                            // working job count.
                            content = string.Format(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedToReleaseConnector, exception.ParaList[0], exception.ParaList[1]);
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_RELEASE_UPLOAD_FAIELD:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedUploadDocument;
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_RELEASE_METADATA_FAILURE:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedUploadMetaData;
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_CAN_NOT_ACCESS_RELEASE_FOLDER:
                            content = string.Format(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgReleaseFolderCannotAccess, exception.ParaList[0]);
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_RELEASE_TARGET_APPLICATION_STARTUP_FAILED:
                            content = string.Format(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgReleaseApplication, arg.documentTypeBean.DestinationSettings.m_strProgramPath);
                            break;
                        case (int)CommonFunc.PROC_RESULT_CODE.WARN_UNABLE_CONNECT_SERVER_WHEN_RELEASE_K2:
                            content = TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedConnectStorageServerError;
                            break;
                        default:
                            content = Utilities.Instance.GetReleaseDetailMessage(exception);
                            break;
                    }
                    // A line break is added only when a remark already exists, so a new remark has
                    // no leading blank line. Example: the remark "Checked" becomes "Checked", a
                    // line break, the bracketed current time, the error-reason label, a colon
                    // label, a line break, and then the message.
                    if (!string.IsNullOrEmpty(arg.suspendJobBean.m_Remarks))
                        arg.suspendJobBean.m_Remarks += "\r\n";
                    string fullRemark = arg.suspendJobBean.m_Remarks + Utilities.BracketString(System.DateTime.Now.ToString())
                        + TELDANEX.AlnoRix.Capture.Properties.Strings.StrErrorReason
                        + TELDANEX.AlnoRix.Capture.Properties.Strings.LabelColon + "\r\n" + content;
                    // The full remark is stored on the bean and also written to the job share
                    // through UpdateJobException. The later exception upload then carries the same
                    // text.
                    arg.suspendJobBean.m_Remarks = fullRemark;

                    SuspendJobBeanManager.Instance.UpdateJobException(GlobalVariablesModel.GetJobShareFolder(), arg.suspendJobBean.m_JobID, fullRemark, true, doOverwriteErrorInfo);
                }
                else
                {
                    // Job aborted
                    if (GlobalVariablesModel.IsJobAborted(arg.suspendJobBean.m_JobID, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE))
                    {
                        // The notified flag is read before AfterAbortJob runs. A job the control
                        // service has already heard about is not notified twice.
                        bool doNotify = !GlobalVariablesModel.IsReleasingJobNotified(arg.suspendJobBean.m_JobID);
                        bool isSuspend = GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer;

                        // move job to Abort folder and update xml
                        WorkSpaceInstance.Instance.AfterAbortJob(arg.suspendJobBean.m_JobID, SuspendJobBean.JOB_REDOTYPE.NONE, false);
                        if (doNotify)
                        {
                            CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).NotifyJobReleased(arg.suspendJobBean.m_JobID, arg.suspendJobBean.m_DocType);
                        }

                        //delete Temp job
                        GlobalVariablesModel.WorkingJobMinus(isSuspend, arg.suspendJobBean.m_JobID, arg.suspendJobBean.m_DocType, false, false);
                        LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        return;
                    }

                    // The id and backup number are read before the released state is written. The
                    // local-mode cleanup below deletes the backup temp folder named by that
                    // number.
                    string ReleaseJobID = arg.suspendJobBean.m_JobID;
                    string ReleaseBackupNo = arg.suspendJobBean.m_BackupNo;
                    // Test stages are written as TEST_RELEASED and every other state as
                    // RELEASED, so a released job always takes one of those two states.
                    SuspendJobBean.JOB_STATE releasedSate = GetReleasedState(arg.suspendJobBean);
                    // The released state and JOB_STATUS.NONE are written to the job's info in the
                    // share folder before any upload or local cleanup starts.
                    SuspendJobBeanManager.Instance.WriteJobInfo(GlobalVariablesModel.GetJobShareFolder(), ReleaseJobID, releasedSate, SuspendJobBean.JOB_STATUS.NONE);

                    #region Resource Limit
                    // Local mode only. Because leaveXmlFile is true, the job folder is kept and
                    // only the backup temp folder is removed. A failure is logged and does not
                    // stop the release from completing.
                    if (!GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        //delete corresponding unused suspend job
                        try
                        {
                            DeleteSuspendJob(ReleaseJobID, GlobalVariablesModel.GetJobShareFolder(), ReleaseBackupNo, true);
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to DeleteSuspendJob.Error:{0}", ex.Message));
                        }
                    }
                    #endregion
                }

                #region To Suspend
                //To send error content to Suspend
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    TransmissionObject transObject = new TransmissionObject();
                    transObject.JobId = arg.suspendJobBean.m_JobID;
                    transObject.ProfileName = arg.suspendJobBean.m_DocType;
                    // The suspend bean travels with the upload. Both upload handlers pass it to
                    // ConnectServerFailed, and the exception handler also takes the event log job
                    // id from it.
                    transObject.SuspendJobBean = arg.suspendJobBean;

                    // The working job is marked as a server storing job before the upload starts.
                    GlobalVariablesModel.WorkingJobStatusUpdate(transObject.JobId, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE, CommonFunc.WORKING_JOB_TYPE.EXCEPTION_STORING_JOB_SERVER, false);

                    if (null != exception)
                    {
                        TransmissionFunc.Instance.UploadJob(arg.suspendJobBean.m_JobID,
                                                                CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE,
                                                                new RunWorkerCompletedEventHandler(Worker_ReleaseExceptionUploadWorkComplete),
                                                                transObject);
                    }
                    else
                    {
                        // Only a test stage marks the upload as a test job.
                        bool currentReleasedTestSate = GetReleasedState(arg.suspendJobBean) == SuspendJobBean.JOB_STATE.TEST_RELEASED ? true : false;
                        // IsTestJob is passed on to WorkingJobMinus in
                        // Worker_ReleaseUploadWorkComplete. A test release is counted differently
                        // from a normal one there.
                        transObject.IsTestJob = currentReleasedTestSate;

                        //docType maybe sharepoint.The first folder of release path must be replaced altho it's not sharepoint.
                        LoggerPSC.Default.Info(string.Format("ControlCallBack.cs S0A004 {0}", transObject.ProfileName));
                        // The document type settings for the job's profile are reloaded before the
                        // upload begins.
                        DocumentTypeBeanManager.Instance.Load_DocumentTypeSettings(transObject.ProfileName,
                            GlobalVariablesModel.settings, GlobalVariablesModel.GetProfileFolder());
                        LoggerPSC.Default.Info(string.Format("ControlCallBack.cs E0A004 {0}", transObject.ProfileName));

                        #region For operatorless, delete suspend job which is load in runner
                        try
                        {
                            // The operatorless cleanup keeps the job folder (leaveXmlFile is true)
                            // and removes only the backup temp folder. Any error is logged and the
                            // upload still starts.
                            DeleteSuspendJob(arg.suspendJobBean.m_JobID, GlobalVariablesModel.GetJobShareFolder(), arg.suspendJobBean.m_BackupNo, true);
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to DeleteSuspendJob.Error:{0}", ex.Message));
                        }
                        #endregion
                        TransmissionFunc.Instance.UploadJob(arg.suspendJobBean.m_JobID,
                                                                CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE,
                                                                new RunWorkerCompletedEventHandler(Worker_ReleaseUploadWorkComplete),
                                                                transObject);
                    }
                }
                else
                {
                    // Local mode has no upload step. The event log entry and the working job
                    // reduction end the job here, with false as the first argument.
                    EventLogInfo eventLog = new EventLogInfo(arg.suspendJobBean.m_JobID, false, false, true, SuspendJobBean.JOB_STATE.NONE);
                    AlnoRix.Capture.Util.Utilities.Instance.PSCReportEvent(eventLog);

                    GlobalVariablesModel.WorkingJobMinus(false, arg.suspendJobBean.m_JobID, arg.suspendJobBean.m_DocType, false, false);
                }

                #endregion

            }
            catch (Exception ex)
            {
                // arg can be null when e.Result is not a CallBackArgument. In that case only the
                // error is logged and the working job count is left unchanged.
                if (arg != null)
                {
                    //delete Temp job
                    EventLogInfo eventLog = new EventLogInfo(arg.suspendJobBean.m_JobID, false, false, true, SuspendJobBean.JOB_STATE.NONE);
                    AlnoRix.Capture.Util.Utilities.Instance.PSCReportEvent(eventLog);

                    // On this failure path the first argument is true, whether or not the process
                    // runs with a server.
                    GlobalVariablesModel.WorkingJobMinus(true, arg.suspendJobBean.m_JobID, arg.suspendJobBean.m_DocType, false, false);
                }

                LoggerPSC.Default.Error(string.Format("Failed to NotifyJobReleased.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get the state of a released job
        /// </summary>
        /// <param name="jobBean"></param>
        private SuspendJobBean.JOB_STATE GetReleasedState(SuspendJobBean jobBean)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // A null bean, the plain stages and any unlisted state all map to RELEASED.
            SuspendJobBean.JOB_STATE normalReleased = SuspendJobBean.JOB_STATE.RELEASED;
            // Example: TEST_QC maps to TEST_RELEASED, while QC or INDEX maps to RELEASED.
            if (null != jobBean)
            {
                switch (jobBean.m_JobState)
                {
                    case SuspendJobBean.JOB_STATE.SCAN:
                    case SuspendJobBean.JOB_STATE.QC:
                    case SuspendJobBean.JOB_STATE.INDEX:
                        normalReleased = SuspendJobBean.JOB_STATE.RELEASED;
                        break;
                    case SuspendJobBean.JOB_STATE.TEST_SCAN:
                    case SuspendJobBean.JOB_STATE.TEST_QC:
                    case SuspendJobBean.JOB_STATE.TEST_INDEX:
                        normalReleased = SuspendJobBean.JOB_STATE.TEST_RELEASED;
                        break;
                    default:
                        normalReleased = SuspendJobBean.JOB_STATE.RELEASED;
                        break;
                }
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return normalReleased;
        }

        /// <summary>
        /// Upload release complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_ReleaseUploadWorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // If the result is not a TransmissionObject, nothing is done apart from logging.
                TransmissionObject transObject = e.Result as TransmissionObject;
                if (null != transObject)
                {
                    // A null TransEx means the upload itself succeeded. An abort can still have
                    // been detected during the transfer.
                    if (null == transObject.TransEx)
                    {
                        // An abort noticed during the upload sends the job to the abort folder
                        // with RELEASE_UPLOAD, because the release itself already finished.
                        if (transObject.DoCheckAbort && transObject.Aborted)
                        {
                            // move job to Abort folder and update xml
                            WorkSpaceInstance.Instance.AfterAbortJob(transObject.JobId, SuspendJobBean.JOB_REDOTYPE.RELEASE_UPLOAD, false);
                            GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, false, false);
                        }
                        else
                        {
                            // The job info in the share folder is marked as uploaded. Only this
                            // success branch passes true and the test flag to WorkingJobMinus.
                            SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), transObject.JobId, "Uploaded", "True");
                            GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, true, transObject.IsTestJob);
                        }
                    }
                    else
                    {
                        // The upload error message goes to ConnectServerFailed along with the
                        // suspend bean. The job count is still reduced, so the job does not stay
                        // counted as working.
                        string msg = string.Format(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedUploadStorageData, transObject.TransEx.Message);
                        WorkSpaceInstance.Instance.ConnectServerFailed(transObject.SuspendJobBean, msg, false, true);
                        GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, false, transObject.IsTestJob);
                    }
                    // The event log entry is written after every branch, using the transmission
                    // object's JobId.
                    EventLogInfo eventLog = new EventLogInfo(transObject.JobId, false, false, true, SuspendJobBean.JOB_STATE.NONE);
                    AlnoRix.Capture.Util.Utilities.Instance.PSCReportEvent(eventLog);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ReleaseExceptionUploadWorkComplete.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Upload release exception complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_ReleaseExceptionUploadWorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // This handler follows a failed release. None of its branches pass true or the
                // test flag to WorkingJobMinus, unlike the normal upload handler.
                TransmissionObject transObject = e.Result as TransmissionObject;
                if (null != transObject)
                {
                    // An upload failure goes through ConnectServerFailed. Otherwise an abort moves
                    // the job to the abort folder, and a successful upload marks the job as
                    // uploaded.
                    if (null != transObject.TransEx)
                    {
                        string msg = string.Format(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgFailedUploadStorageData, transObject.TransEx.Message);
                        WorkSpaceInstance.Instance.ConnectServerFailed(transObject.SuspendJobBean, msg, false, true);
                        GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, false, false);
                    }
                    else
                    {
                        if (transObject.DoCheckAbort && transObject.Aborted)
                        {
                            // move job to Abort folder and update xml
                            WorkSpaceInstance.Instance.AfterAbortJob(transObject.JobId, SuspendJobBean.JOB_REDOTYPE.RELEASE_UPLOAD, false);
                            GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, false, false);
                        }
                        else
                        {
                            SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), transObject.JobId, "Uploaded", "True");
                            GlobalVariablesModel.WorkingJobMinus(true, transObject.JobId, transObject.ProfileName, false, false);
                        }
                    }
                    // Here the event log takes its job id from the suspend bean attached at upload
                    // time, not from JobId.
                    EventLogInfo eventLog = new EventLogInfo(transObject.SuspendJobBean.m_JobID, false, false, true, SuspendJobBean.JOB_STATE.NONE);
                    AlnoRix.Capture.Util.Utilities.Instance.PSCReportEvent(eventLog);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ReleaseExceptionUploadWorkComplete.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Delete suspend job
        /// </summary>
        /// <param name="strJobID"></param>
        /// <param name="strSharingFolderPath"></param>
        /// <param name="strJobTempFolder"></param>
        private void DeleteSuspendJob(string strJobID, string strSharingFolderPath, string strJobTempFolder, bool leaveXmlFile = false)
        {
            // Removes the backup temp folder named by strJobTempFolder and, unless leaveXmlFile is
            // set, the job folder as well. An empty id, an empty share path or a missing share
            // folder makes this a no-op.
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                if (string.IsNullOrEmpty(strJobID) || string.IsNullOrEmpty(strSharingFolderPath))
                {
                    LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                if (!Directory.Exists(strSharingFolderPath))
                {
                    LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }

                // Both deletions are recursive. The backup folder is skipped when strJobTempFolder
                // is empty, because the path built from an empty name is not used.
                string backup_temp_folder_path = SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(strSharingFolderPath, strJobTempFolder);
                if (!string.IsNullOrEmpty(strJobTempFolder) && Directory.Exists(backup_temp_folder_path))
                {
                    Directory.Delete(backup_temp_folder_path, true);
                }

                string jobFolderPath = SuspendJobBeanManager.Instance.GetJobFolderPath(strSharingFolderPath, strJobID);
                // Both callers in this class pass true, so from here only the backup temp folder
                // is removed and the job folder stays.
                if (Directory.Exists(jobFolderPath) && !leaveXmlFile)
                {
                    Directory.Delete(jobFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DeleteSuspendJob.Error:{0}", ex.Message));
                // The error is logged and rethrown. Each caller wraps the call in its own try, so
                // a failed delete does not abort the release handling.
                throw;
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Set execute to Idle
        /// </summary>
        /// <param name="proc"></param>
        private void SetExeToIdle(IScan proc, string jobId)
        {
            // Failures are logged and swallowed. The notify and cleanup steps that follow each
            // call still run even when the proc cannot be set to idle.
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                proc.SetExeToIdle(jobId);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetExeToIdle.Error:{0}, JobId:{1}", ex.Message, jobId));
            }
            LoggerPSC.Default.Debug(string.Format("ControlCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
