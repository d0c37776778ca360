/*
 * Job control for a capture workspace after a scan is suspended. A background worker polls its
 * CallBackArgument every 100 ms and returns when the operation completes or an abort is flagged;
 * on abort it closes and restarts the release or scan process. Its result is passed to
 * ScanSuspendWorkerCompleted, which chooses release or suspend, updates the job files in the share
 * folder, tells the server when one is used, and navigates away. The helpers write failure and
 * abort reasons into the job, hand jobs to the release or suspend control channel, and rebuild
 * views. They share the static job state in GlobalVariablesModel and the scanSuspendType field.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows.Threading;
using System.Timers;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.IO;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Proc;
using SPLiberationLib;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Properties;
using log4net;
using System.Threading;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class WorkSpaceInstance
    {
        #region "Event Handler for ChannelCallBackWork"

        /// <summary>
        /// Channel call back work
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event DoWork.</param>
        public void Worker_ChannelCallBackWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // A worker argument of any other type becomes null, which takes the first exit
                // branch at once.
                CallBackArgument callbackArg = e.Argument as CallBackArgument;

                // Loops until one of three exit conditions holds. Each pass sleeps 100 ms, so the
                // checks run about ten times a second.
                while (true)
                {
                    // Normal exit. The argument becomes the worker's result, and the completed
                    // handler reads it back from e.Result.
                    if (callbackArg == null || callbackArg.OperationCompleted)
                    {
                        e.Result = callbackArg;
                        // hide cancel button
                        if (App.mainWin != null && GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.JOBSCAN && (bool)App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, new Func<bool>(() => App.mainWin.btnCancel.Visibility == Visibility.Visible)))
                        {
                            // This method runs on a worker thread, so both the visibility check
                            // and the hide go through the main window's Dispatcher. Both use
                            // Invoke, so both block until the UI thread has run them.
                            App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                            {
                                App.mainWin.btnCancel.Visibility = Visibility.Hidden;
                            }), string.Empty);

                            // Pauses one second after hiding the cancel button, in the job-scan
                            // case only, before handing back the result.
                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                        }
                        return;
                    }

                    // Release-abort case. It needs abort checking turned on, a suspended job bean,
                    // and that job flagged as aborted under SUSPENDREDO.
                    if (callbackArg.DoCheckJobAbort && callbackArg.suspendJobBean != null && GlobalVariablesModel.IsJobAborted(callbackArg.suspendJobBean.m_JobID, CommonFunc.PROCESS_TYPE.SUSPENDREDO))
                    {
                        // Closes the release process before its temp folder is deleted below.
                        App.CloseProc(CommonFunc.PROC_KEY.RELEASE);

                        //release was aborted before ScanSuspend, To Clear background edit folder
                        string folder = Utilities.Instance.GetReleaseTempFolder();
                        if (Directory.Exists(folder))
                        {
                            try
                            {
                                // Deletes recursively. Any failure is swallowed so the abort path
                                // still reaches the restart call.
                                Directory.Delete(folder, true);
                            }
                            catch
                            {
                            }
                        }

                        // Called after closing a process, the same as in the scan-abort branch
                        // below.
                        App.DelayStartProc();

                        e.Result = callbackArg;
                        return;
                    }

                    // Scan-abort case, keyed by TempSuspendJobID and the SUSPEND type. It closes
                    // the scan process instead of the release process.
                    if (callbackArg.DoCheckJobAbort && !string.IsNullOrEmpty(callbackArg.TempSuspendJobID) && GlobalVariablesModel.IsJobAborted(callbackArg.TempSuspendJobID, CommonFunc.PROCESS_TYPE.SUSPEND))
                    {
                        App.CloseProc(CommonFunc.PROC_KEY.SCAN);

                        App.DelayStartProc();

                        e.Result = callbackArg;
                        return;
                    }

                    System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));
                }
            }
            catch (Exception ex)
            {
                // On any exception the loading animation is switched off and the error is logged.
                // e.Result is left unset.
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanCallBackWork.ErrorCode:{0}", ex.Message));
            }

        }
        #endregion

        #region "Event Handler for ScanSuspends Completed"

        /// <summary>
        /// Event complete scan suspend worker.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Completed.</param>
        public void ScanSuspendWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts as true so that the catch block, if reached before CheckDoReleaseBatch runs,
            // treats the job as a release request.
            bool doReleaseRequest = true;
            try
            {
                CallBackArgument callBackResultArg = e.Result as CallBackArgument;
                // A PSCProcException carried on the result means the suspend failed, and the
                // handler returns early after showing it.
                PSCProcException pscEx = callBackResultArg.PSCProcEx;
                if (pscEx != null)
                {
                    string title = string.Empty;
                    // Code 10040 selects the backup message, and 10041 and 10042 both select the
                    // folder-access message. Any other code gets the generic scan-error dialog.
                    if (10040 == pscEx.ErrorCode)
                    {
                        title = Properties.Strings.MsgBackupError;
                    }
                    if (10042 == pscEx.ErrorCode || 10041 == pscEx.ErrorCode)
                    {
                        title = Properties.Strings.MsgFolderNoAccess;
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        Utilities.Instance.PSCMessageBox(title, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(callBackResultArg.PSCProcEx, CommonFunc.PROCESS_TYPE.JOB_SUSPEND, false);
                    }

                    //合計ジョブ数減算       
                    GlobalVariablesModel.WorkingJobMinus(false, GlobalVariablesModel.m_strJobID, string.Empty, false, false);

                    // After a failure, the scan screen is left only when the scan did not start
                    // from the scan document list and release-after-scan is on. Otherwise the
                    // current scan view is refreshed.
                    if (GlobalVariablesModel.m_ScanFromViewMode != Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST && GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan)
                    {
                        NavigateOut();
                    }
                    else
                    {
                        NavigationScanDisplayView();
                    }
                    return;
                }

                // Copies the global job state into locals before DelayStartProc and the server
                // calls that follow.
                string jobId = GlobalVariablesModel.m_strJobID;
                SuspendJobBean suspendJobBean = GlobalVariablesModel.suspendJobBean;
                DocumentTypeBean documentTypeBean = GlobalVariablesModel.documentTypeBean;
                App.DelayStartProc();

                // This decides the whole path below: true sends the batch on to release, false
                // keeps it suspended.
                doReleaseRequest = CheckDoReleaseBatch();

                // abortFlg stays false without a server, so the abort branch below can only fire
                // in server mode.
                var abortFlg = false;
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    var isBackground = false;
                    // isBackground is true only when the scan was started from the batch manager.
                    isBackground = (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER);
                    SvcResult serviceResult = StorageProfileFunc.Instance.ChangeJobEditStatus(jobId, doReleaseRequest, isBackground, out abortFlg);
                    // No abort but a JOB_EXIST state is handled as a server failure. A release
                    // drops the job from the working count with its document type. A suspend marks
                    // the job EXCEPTION, drops it and calls CallAfterJobSuspend.
                    if (abortFlg == false && serviceResult.State == FileState.JOB_EXIST)
                    {
                        var strErrReason = Properties.Strings.MsgFailedConnectStorageServerError;
                        ConnectServerFailed(suspendJobBean, strErrReason, false, doReleaseRequest);
                        if (doReleaseRequest)
                        {
                            GlobalVariablesModel.WorkingJobMinus(true, jobId, documentTypeBean.m_strDocumentTypeXmlName, false, false);
                        }
                        else
                        {
                            SuspendJobBeanManager.Instance.RewriteJobStatus(GlobalVariablesModel.GetJobShareFolder(), jobId, SuspendJobBean.JOB_STATUS.EXCEPTION);
                            GlobalVariablesModel.WorkingJobMinus(false, jobId, "", false, false);
                            StorageProfileFunc.Instance.CallAfterJobSuspend(jobId, true, documentTypeBean.m_strDocumentTypeXmlName);
                        }
                        NavigateOut();
                        return;
                    }
                }

                // Server-reported abort. Passing true for doNormalJobMinus lets
                // ConnectServerFailed itself remove the job from the working count. The suspend
                // path first marks the job EXCEPTION.
                if (abortFlg)
                {
                    if (!doReleaseRequest)
                    {
                        SuspendJobBeanManager.Instance.RewriteJobStatus(GlobalVariablesModel.GetJobShareFolder(), jobId, SuspendJobBean.JOB_STATUS.EXCEPTION);
                    }
                    var strErrReason = Properties.Strings.MsgFailedConnectStorageServerError;
                    ConnectServerFailed(suspendJobBean, strErrReason, true, doReleaseRequest);
                    NavigateOut();
                    return;
                }

                // Uses the same process type the worker checked: SUSPENDREDO for release and
                // SUSPEND for suspend.
                var redoAborted = GlobalVariablesModel.IsJobAborted(jobId, doReleaseRequest ? CommonFunc.PROCESS_TYPE.SUSPENDREDO : CommonFunc.PROCESS_TYPE.SUSPEND);
                if (doReleaseRequest)
                {
                    // An aborted redo skips the hand-off to release control but still gets the
                    // status update after this block.
                    if (!redoAborted)
                    {
                        // Without a server, the job file gets the integer value of RELEASING. With
                        // a server, the edit status was already changed through
                        // ChangeJobEditStatus above.
                        if (!GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), jobId, "JobStatus", ((int)SuspendJobBean.JOB_STATUS.RELEASING).ToString());
                        }

                        Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), jobId, SuspendJobBean.JOB_CTRL_STATE.RELEASE_CTRL);
                        CommonTool.JOB_PRIORITY pro = CommonTool.JOB_PRIORITY.NORMAL;
                        // Asks the release control process to check the job's execution state at
                        // NORMAL priority. The job is then registered with CheckJobReleaseCallBack
                        // under its document type XML name.
                        CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).CheckReleaseJobExecState(jobId, documentTypeBean.m_strDocumentTypeXmlName, pro, GlobalVariablesModel.ClientId);

                        CheckJobReleaseCallBack.Instance.AddCheckJob(jobId, documentTypeBean.m_strDocumentTypeXmlName, suspendJobBean);
                    }
                    // Inside this branch doReleaseRequest is true, so the type passed here is
                    // always SUSPENDREDO.
                    GlobalVariablesModel.WorkingJobStatusUpdate(jobId, doReleaseRequest ? CommonFunc.PROCESS_TYPE.SUSPENDREDO : CommonFunc.PROCESS_TYPE.SUSPEND, CommonFunc.WORKING_JOB_TYPE.None, true);
                }
                else
                {
                    // Suspend path. The status is rewritten to SUSPEND before the job leaves the
                    // working count.
                    SuspendJobBeanManager.Instance.RewriteJobStatus(GlobalVariablesModel.GetJobShareFolder(), jobId, SuspendJobBean.JOB_STATUS.SUSPEND);

                    // Done after the status is rewritten, so the job leaves the working count
                    // already marked as suspended.
                    GlobalVariablesModel.WorkingJobMinus(false, jobId, "", false, false);

                    // The event log entry uses IsNewJob and oldState carried on the worker's
                    // result.
                    EventLogInfo eventLog = new EventLogInfo(jobId, false, callBackResultArg.IsNewJob, false, callBackResultArg.oldState);
                    Utilities.Instance.PSCReportEvent(eventLog);
                }
                NavigateOut();
            }
            catch (Exception ex)
            {
                // The failure is reported only in server mode when release was requested or not
                // yet decided. It records MsgNotStartRelease and removes the job with its document
                // type. Navigation and logging run in every case.
                if (doReleaseRequest && GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    EventLogInfo eventLog = new EventLogInfo(GlobalVariablesModel.suspendJobBean.m_JobID, false, false, true, GlobalVariablesModel.suspendJobBean.m_JobState);
                    Utilities.Instance.PSCReportEvent(eventLog);
                    var strErrReason = Properties.Strings.MsgNotStartRelease;
                    ConnectServerFailed(GlobalVariablesModel.suspendJobBean, strErrReason, false, true);
                    GlobalVariablesModel.WorkingJobMinus(true, GlobalVariablesModel.suspendJobBean.m_JobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, false, false);
                }
                NavigateOut();
                LoggerPSC.Default.Error(string.Format("Failed to ScanSuspendWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method display navigate out
        /// </summary>
        private void NavigateOut()
        {
            try
            {
                // First branch needs all of the following: the Pro version, a new job, auto-show
                // of the next QC/index job, QC state, no exit after scan, and a job ID whose
                // fifth-from-last character is '_'. For example, "JOB_0012" has length 8, and
                // Substring(3, 1) gives "_".
                if (GlobalVariablesModel.IsPSCProVersion() && scanSuspendType == CommonFunc.PROCESS_TYPE.JOBNEW && GlobalVariablesModel.settings.m_bAutoShowNextQCAndIndexJob
                    && GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.QC && !GlobalVariablesModel.m_bAfterScanExitApp
                    && GlobalVariablesModel.m_strJobID != null && GlobalVariablesModel.m_strJobID.Substring(GlobalVariablesModel.m_strJobID.Length - 5, 1).Equals("_")
                    )
                {
                    // Restarts the release process around the page release and memory cleanup,
                    // then opens the next batch-separated job.
                    ReleasePage(true, false);
                    App.CloseProc(CommonFunc.PROC_KEY.RELEASE);
                    App.StartProc(CommonFunc.PROC_KEY.RELEASE);
                    ReleaseMemory();
                    AutoShowNextBatchSepJob(false);
                }
                else if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST
                                && GlobalVariablesModel.IsPSCProVersion() && scanSuspendType == CommonFunc.PROCESS_TYPE.JOBNEW
                                && GlobalVariablesModel.settings.m_bAutoShowNextQCAndIndexJob)
                {
                    // When started from the scan document list with the same settings, INDEX or QC
                    // state opens the next batch. Any other state goes back to the view the scan
                    // came from.
                    if (GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.INDEX
                                || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.QC)
                    {
                        ReleasePage(true, false);
                        App.CloseProc(CommonFunc.PROC_KEY.RELEASE);
                        App.StartProc(CommonFunc.PROC_KEY.RELEASE);
                        ReleaseMemory();
                        AutoShowNextBatch(false);
                    }
                    else
                    {
                        NavigateScanFromtView(false, false, false);
                    }
                }
                else
                {
                    NavigateScanFromtView(false, false, false);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConnectServerFailed.ErrorCode:{0}", ex.Message));
            }

        }

        public void AfterAbortJob(string jobId, SuspendJobBean.JOB_REDOTYPE redoType, bool doNormalJobMinus)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Loads the job bean from the job's XML in the share folder, then delegates to the
            // overload that takes a bean.
            string path = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobId);
            var suspendJobBean = SuspendJobBeanManager.Instance.LoadJobBean(path);
            AfterAbortJob(suspendJobBean, redoType, doNormalJobMinus);
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        public void AfterAbortJob(SuspendJobBean suspendJobBean, SuspendJobBean.JOB_REDOTYPE redoType, bool doNormalJobMinus)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            LoggerPSC.Default.Info(String.Format("WorkSpaceInstance.cs {1} {0}", suspendJobBean.m_JobID, "S0F013"));
            // Sets the thread's UI culture from the utility first, so the resource strings read
            // below use that culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();
            if (!String.IsNullOrEmpty(suspendJobBean.m_Remarks))
            {
                // Adds a line break only when remarks already exist, so the new reason starts on
                // its own line. This also changes m_Remarks on the bean in memory.
                suspendJobBean.m_Remarks += "\r\n";
            }
            // The new remark is the old remarks, then the timestamp passed through BracketString,
            // then the error-reason label and colon, then a line break and the aborted-batch
            // message.
            var strErr = suspendJobBean.m_Remarks + Utilities.BracketString(System.DateTime.Now.ToString()) + Properties.Strings.StrErrorReason + Properties.Strings.LabelColon + "\r\n" + Properties.Strings.MsgAbortedBatch;

            // Clears the control exec state to NONE, stores the remark as the job exception, and
            // writes the redo type as its integer value.
            Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, SuspendJobBean.JOB_CTRL_STATE.NONE);
            SuspendJobBeanManager.Instance.UpdateJobException(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, strErr, false, false);
            SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, "RedoType", ((int)redoType).ToString());
            // Only callers that pass true remove the job from the working count here.
            if (doNormalJobMinus)
            {
                GlobalVariablesModel.WorkingJobMinus(false, suspendJobBean.m_JobID, "", false, false);
            }
            LoggerPSC.Default.Info(String.Format("WorkSpaceInstance.cs {1} {0}", suspendJobBean.m_JobID, "E0F013"));
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Method display show connect server error.
        /// </summary>
        /// <param name="suspendJobBean">suspend job bean</param>
        /// <param name="reason">reason connect server failed</param>
        /// <param name="doNormalJobMinus">From batch manager</param>
        /// <param name="doSetEx">do Set Ex</param>
        public void ConnectServerFailed(SuspendJobBean suspendJobBean, string reason, bool doNormalJobMinus, bool doSetEx)
        {
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();
                // Does nothing unless running with a server.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    // An empty reason skips the remark, but UploadExOccured is still set to
                    // "True". doSetEx is passed through to UpdateJobException.
                    if (!String.IsNullOrEmpty(reason))
                    {
                        if (!String.IsNullOrEmpty(suspendJobBean.m_Remarks))
                        {
                            suspendJobBean.m_Remarks += "\r\n";
                        }
                        // Same remark layout as AfterAbortJob, with the given reason in place of
                        // the aborted-batch message.
                        string strErr = suspendJobBean.m_Remarks + Utilities.BracketString(System.DateTime.Now.ToString()) + Properties.Strings.StrErrorReason + Properties.Strings.LabelColon + "\r\n" + reason;
                        SuspendJobBeanManager.Instance.UpdateJobException(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, strErr, doSetEx, false);
                    }
                    SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, "UploadExOccured", "True");
                    //Scan module:Change edit status was not minusing after cancel scan
                    if (doNormalJobMinus)
                    {
                        GlobalVariablesModel.WorkingJobMinus(false, suspendJobBean.m_JobID, "", false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConnectServerFailed.ErrorCode:{0}", ex.Message));
            }
        }

        public void NavigateConfigDocListView(bool isDocumentSaved = false)
        {
            // The info bar colour is reset through the Dispatcher because this may be called off
            // the UI thread.
            if (App.mainWin != null)
            {
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<string>((s) =>
                {
                    App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarNormal;
                }), string.Empty);
            }
            Utilities.Instance.SetDoScanHotKey();
            ConfigDocListViewModel ConfigDocListViewModel = new ConfigDocListViewModel(isDocumentSaved);
            // Empties the workspace collection and the main window's input bindings, then adds
            // only the new document-list view model.
            getInstance().Clear();
            Application.Current.MainWindow.InputBindings.Clear();
            getInstance().Add(ConfigDocListViewModel);
            WorkspaceViewModel wvm = new WorkspaceViewModel();
            wvm.SetActiveWorkspace(ConfigDocListViewModel);
        }

        public void NavigationScanDisplayView()
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Picks the view model for the current display mode, resets its buttons and
                // recounts checked documents. Browse and thumbnail pass (1, false); full-page and
                // two-page take no arguments. A null view model or any other mode does nothing.
                if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.BROWSE)
                {
                    ScanBrowseViewModel scanBrowseViewModel = getBrowseView();
                    if (scanBrowseViewModel != null)
                    {
                        scanBrowseViewModel.ResetButtonStatus(false, true);

                        scanBrowseViewModel.CountCheckedDocuments(1, false);
                    }
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.THUMBNAIL)
                {
                    ScanThumbnailViewModel scanThumbnailViewModel = getThumbnailView();
                    if (scanThumbnailViewModel != null)
                    {
                        scanThumbnailViewModel.ResetButtonStatus(false, true);

                        scanThumbnailViewModel.CountCheckedDocuments(1, false);
                    }
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.FULLPAGE)
                {
                    ScanFullPageViewModel scanFullPageViewModel = getFullPageView();
                    if (scanFullPageViewModel != null)
                    {
                        scanFullPageViewModel.ResetButtonStatus(false, true);
                        scanFullPageViewModel.CountCheckedDocuments();
                    }
                }
                else if (GlobalVariablesModel.m_DisplayMode == SuspendJobBean.DISPLAY_MODE.TWOPAGE)
                {
                    ScanTwoPageViewModel scanTwoPageViewModel = getTwoPageView();
                    if (scanTwoPageViewModel != null)
                    {
                        scanTwoPageViewModel.ResetButtonStatus(false, true);
                        scanTwoPageViewModel.CountCheckedDocuments();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the end debug line always runs.
                LoggerPSC.Default.Error(string.Format("Failed to Cancel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Call control To Do Release
        /// </summary>
        /// <param name="doAbort">doAbort</param>
        /// <param name="strJobID">param</param>
        /// <param name="tempJobBean">param</param>
        public void CallControlToDoRelease(bool doAbort, string strJobID, SuspendJobBean tempJobBean, bool isNewJob)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // With doAbort true, nothing is sent and only the debug lines are logged.
                if (!doAbort)
                {
                    if (!GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        // save job
                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), strJobID, "JobStatus", ((int)SuspendJobBean.JOB_STATUS.RELEASING).ToString());
                    }
                    // Without a server, the job file is marked RELEASING first. The exec state is
                    // set to RELEASE_CTRL before release control is asked to check the job.
                    Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), strJobID, SuspendJobBean.JOB_CTRL_STATE.RELEASE_CTRL);

                    CommonTool.JOB_PRIORITY pro = CommonTool.JOB_PRIORITY.NORMAL;
                    CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL).CheckReleaseJobExecState(strJobID, tempJobBean.m_DocType, pro, GlobalVariablesModel.ClientId);

                    // Registers the job under the bean's m_DocType, where
                    // ScanSuspendWorkerCompleted uses the document type XML name.
                    CheckJobReleaseCallBack.Instance.AddCheckJob(strJobID, tempJobBean.m_DocType, tempJobBean);
                }
            }
            catch (Exception ex)
            {
                // In server mode a failed hand-off is reported as an event and recorded as
                // MsgNotStartRelease. The job is then removed from the working count with its
                // document type.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    EventLogInfo eventLog = new EventLogInfo(strJobID, false, false, true, tempJobBean.m_JobState);
                    Utilities.Instance.PSCReportEvent(eventLog);
                    var strErrReason = Properties.Strings.MsgNotStartRelease;
                    ConnectServerFailed(tempJobBean, strErrReason, false, true);
                    GlobalVariablesModel.WorkingJobMinus(true, strJobID, tempJobBean.m_DocType, false, false);
                }
                LoggerPSC.Default.Error(string.Format("Failed to CallControlToDoRelease.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Call control do Suspend
        /// </summary>
        /// <param name="doAbort">bool do abort</param>
        /// <param name="strJobID">strJobId param</param>
        /// <param name="oldState">JOB_STATE param</param>
        /// <param name="isNewJob">IsNewJob param</param>
        public void CallControlToDoSuspend(bool doAbort, string strJobID, SuspendJobBean.JOB_STATE oldState, bool isNewJob)
        {
            LoggerPSC.Default.Debug(String.Format("WorkingJobInfo.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The OCR/barcode check feeds both the redo info and the suspend control request.
                bool doOcr = CheckGetOcrBarCodeField();
                RedoInfo redoInfo = new RedoInfo(oldState, doOcr, isNewJob);
                // The redo info is written to the job even when doAbort is true. Only the control
                // hand-off below is skipped.
                SuspendJobBeanManager.Instance.UpdateJobRedoNodeValue(GlobalVariablesModel.GetJobShareFolder(), strJobID, redoInfo);
                if (!doAbort)
                {
                    // Sets the exec state to RELEASE_CTRL, then asks the suspend control process
                    // to check the job with the OCR flag, old state and new-job flag.
                    Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), strJobID, SuspendJobBean.JOB_CTRL_STATE.RELEASE_CTRL);
                    CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.SUSPENDCTRL).CheckSuspendJobExecState(strJobID, doOcr, oldState, isNewJob);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CallControlToDoSuspend.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("WorkingJobInfo.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
