/*
 * Moves a scanned batch out of the scan stage, then processes the job IDs that a separator-split
 * batch returns. ScanSuspendBatch runs first. It checks the job folder and the disk, fills the
 * shared GlobalVariablesModel.suspendJobBean and adds the job to the working list. It then hands a
 * CallBackArgument to the scan proc, calls ScanChannel.Suspend and starts a worker. The two
 * separator workers poll their CallBackArgument once a second until OperationCompleted is set,
 * then split the returned semicolon-joined job IDs; for each job they handle, they rewrite its
 * status, adjust the working list and report server events, and the release variant can also pass
 * jobs on to release. BatchReleaseScanWorkerCompleted reads the release worker's result, shows any
 * process error, navigates out and clears m_bIsScanning on every path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.Model; 

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class WorkSpaceInstance
    {
        /// <summary>
        /// Suspends, or queues for release, the batch currently being scanned. It fills the shared
        /// suspendJobBean, registers the job in the working list, reports server events and starts
        /// the channel worker. It returns false when the up-front folder, disk and creation
        /// checks fail or a later step throws; the job is then taken off the working list.
        /// </summary>
        public bool ScanSuspendBatch(CommonFunc.PROCESS_TYPE processType,List<int> pageIndexList , bool bImageFromFile,
                            SuspendJobBean.DISPLAY_MODE displayMode, SuspendJobBean.FILTER_MODE filterMode, bool bCommandLineExit = false)
        {
            // The early returns at the folder, disk and creation checks all come before
            // WorkingJobAdd and show their own message box; only an exception after that point
            // reaches the catch blocks that remove the working-list entry again.
            try
            {
                // Sets this thread's UI culture so the Properties.Strings messages shown from here
                // resolve in the configured language, since resource lookups use CurrentUICulture.
                Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();
                // Kept in a field as well as the parameter, because the SCANRELEASE test before
                // ScanChannel.Suspend reads scanSuspendType.
                scanSuspendType = processType;
                #region check singlejob folder is existed or free disk space is ok
                // The job folder is the share folder joined with the current job ID, and the XML
                // inside it is named after the same ID, so ID JOB1 gives JOB1\JOB1.XML under the
                // share folder.
                string strJobFolder = Path.Combine(GlobalVariablesModel.GetJobShareFolder(), GlobalVariablesModel.m_strJobID);
                string strJobXML = Path.Combine(strJobFolder, GlobalVariablesModel.m_strJobID + ".XML");
                // Only a job started from the scan document list is refused when its XML is held
                // open elsewhere; other view modes skip this check.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST && FileExist.FileIsUsed(strJobXML))
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFolderNoAccess, Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo);
                    return false;
                }

                // Refuses to suspend when the job folder's drive lacks free space, before any bean
                // field or working-list entry is touched.
                if (!CheckDiskFreeSpace(strJobFolder))
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgReleaseFolderDiskFull, Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo);
                    return false;
                }

                try
                {
                    // The folder is created only for jobs started from the scan document list or a
                    // configuration test; batch-manager mode creates nothing here. Any failure is
                    // shown as a folder-access error and logged.
                    if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST || GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                    {
                        DirectoryCreat(strJobFolder);
                    }
                }
                catch (Exception Ex)
                {
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFolderNoAccess, Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo);
                    LoggerPSC.Default.Error(String.Format("Failed to ScanSuspendBatch.Error:{0}", Ex.Message));
                    return false;
                }
                #endregion
                // From here on there is no early return; a failure can only surface as an
                // exception caught below.
                Utilities.Instance.SetMainWindowStatusMessage(Properties.Strings.StatusJobRunning);

                SuspendJobBean.JOB_STATE workingOldState = 0;
                // Identity, state and priority are filled only for scan-list and config-test jobs;
                // in batch-manager mode the shared bean keeps the values it already holds. In both
                // filled modes the status becomes SUSPEND and the operator is cleared.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST || GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    GlobalVariablesModel.suspendJobBean.m_JobID = GlobalVariablesModel.m_strJobID;
                    GlobalVariablesModel.suspendJobBean.m_ProfileName = GlobalVariablesModel.documentTypeBean.m_strDocumentTypeName;
                    if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                    {
                        GlobalVariablesModel.suspendJobBean.m_JobState = SuspendJobBean.JOB_STATE.TEST_SCAN;
                    }
                    else
                    {
                        GlobalVariablesModel.suspendJobBean.m_JobState = SuspendJobBean.JOB_STATE.SCAN;
                    }
                    GlobalVariablesModel.suspendJobBean.m_JobStatus = SuspendJobBean.JOB_STATUS.SUSPEND;
                    GlobalVariablesModel.suspendJobBean.m_Priority = GlobalVariablesModel.documentTypeBean.m_ProfilePriority;
                    GlobalVariablesModel.suspendJobBean.m_Operator = string.Empty;
                    // SkipIndex is decided from the document type, and the release separator
                    // worker later reads it from this shared bean when choosing a job's display
                    // mode.
                    GlobalVariablesModel.suspendJobBean.SkipIndex = ConfigCheckFunc.IsAutoReleaseSkipIndex(GlobalVariablesModel.documentTypeBean);
                    // Maps the product type to a license count: Basic gives 0, Standard 1 and Pro
                    // 2. Any other type leaves m_iCreateJobLicenseNum at whatever the bean already
                    // held.
                    var type = GlobalVariablesModel.GetPSCProductType();
                    if (PSCLicense.PSCProductType.Basic == type)
                    {
                        GlobalVariablesModel.suspendJobBean.m_iCreateJobLicenseNum = 0;
                    }
                    else if (PSCLicense.PSCProductType.Standard == type)
                    {
                        GlobalVariablesModel.suspendJobBean.m_iCreateJobLicenseNum = 1;
                    }
                    else if(PSCLicense.PSCProductType.Pro == type)
                    {
                        GlobalVariablesModel.suspendJobBean.m_iCreateJobLicenseNum = 2;
                    }
                }

                // The reason text and operator comment are collected separately and appended to
                // the bean's remarks only for SCAN_SUSPEND; other process types leave m_Remarks
                // unchanged.
                string SusReason = string.Empty;
                string Remarks = string.Empty;
                if (processType == CommonFunc.PROCESS_TYPE.SCAN_SUSPEND)
                {
                    // A command-line exit uses the fixed Others reason plus the command-line text,
                    // appended straight onto any existing remarks without the line break that the
                    // dialog path inserts first.
                    if (bCommandLineExit)
                    {
                        GlobalVariablesModel.suspendJobBean.m_Remarks = GlobalVariablesModel.suspendJobBean.m_Remarks + Utilities.BracketString(DateTime.Now.ToString()) + Properties.Strings.StrSuspendReason + Properties.Strings.LabelColon + "\r\n" 
                                            + Properties.Strings.ScanSuspendComboOthers + "\r\n" + Properties.Strings.strScanSuspendCommandLine;
                    }
                    else
                    {
                        // The dialog's reason code picks the reason line; an unlisted code leaves
                        // SusReason empty, so the block ends right after the colon line.
                        switch (ScanSuspendBatchDlg.SuspendReason)
                        {
                            case (int)Const.SCANSUSPEND_REASON.WillResume:
                                SusReason = Properties.Strings.ScanSuspendComboWillResume;
                                break;
                            case (int)Const.SCANSUSPEND_REASON.ImageQuality:
                                SusReason = Properties.Strings.ScanSuspendComboImageQuality;
                                break;
                            case (int)Const.SCANSUSPEND_REASON.Others:    //Operator Comment
                                SusReason = Properties.Strings.ScanSuspendComboOthers;
                                break;
                            default:
                                break;
                        }
                        // A non-null comment wins even when it is empty, in which case nothing
                        // follows the reason. With no comment, WillResume and ImageQuality repeat
                        // their reason text as the remark, while Others adds none; for example,
                        // ImageQuality with a null comment yields the timestamped line, the
                        // ImageQuality text, then that text again.
                        Remarks = string.Empty;
                        if (ScanSuspendBatchDlg.SuspendComment != null)
                        {
                            Remarks = ScanSuspendBatchDlg.SuspendComment;
                        }
                        else if (ScanSuspendBatchDlg.SuspendReason == (int)Const.SCANSUSPEND_REASON.WillResume)
                        {
                            Remarks = Properties.Strings.ScanSuspendComboWillResume;
                        }
                        else if (ScanSuspendBatchDlg.SuspendReason == (int)Const.SCANSUSPEND_REASON.ImageQuality)
                        {
                            Remarks = Properties.Strings.ScanSuspendComboImageQuality;
                        }

                        // Remarks from earlier suspends are kept and separated by a line break, so
                        // each suspend adds one timestamped block.
                        if (!string.IsNullOrEmpty(GlobalVariablesModel.suspendJobBean.m_Remarks))
                        {
                            GlobalVariablesModel.suspendJobBean.m_Remarks = GlobalVariablesModel.suspendJobBean.m_Remarks + "\r\n";
                        }
                        GlobalVariablesModel.suspendJobBean.m_Remarks = GlobalVariablesModel.suspendJobBean.m_Remarks + Utilities.BracketString(DateTime.Now.ToString()) + Properties.Strings.StrSuspendReason + Properties.Strings.LabelColon + "\r\n" + SusReason;
                        if (!string.IsNullOrEmpty(Remarks))
                        {
                            GlobalVariablesModel.suspendJobBean.m_Remarks = GlobalVariablesModel.suspendJobBean.m_Remarks + "\r\n" + Remarks;
                        }
                    }
                }
                #region DesktopCapture
                // Stores the image source, display mode, filter mode and a stream value derived by
                // subtracting one from the current multi-stream number, so stream number 1 is
                // stored as value 0.
                GlobalVariablesModel.suspendJobBean.m_ImageFromFile = bImageFromFile;
                GlobalVariablesModel.suspendJobBean.m_DisplayMode = displayMode;
                GlobalVariablesModel.suspendJobBean.m_FilterMode = filterMode;
                GlobalVariablesModel.suspendJobBean.m_DisplaySharp = (DocumentTypeBean.SHARP_TYPE)(GlobalVariablesModel.m_iCurrentMultiStreamNumber - 1);
                #endregion

                #region Update job state
                /*job status*/
                bool status = CheckSuspendChangeJobState();
                /*job selected Page Index*/
                List<int> selPageIndexs = new List<int>();
                // When selected pages are not to be saved, the list becomes the single index 0;
                // otherwise the caller's pageIndexList is stored by reference as given.
                if (!CheckSaveSelectedPages())
                {
                    selPageIndexs.Add(0);
                    GlobalVariablesModel.suspendJobBean.m_ListSelectedPagesIndex = selPageIndexs;
                }
                else
                {
                    GlobalVariablesModel.suspendJobBean.m_ListSelectedPagesIndex = pageIndexList;
                }
                GlobalVariablesModel.suspendJobBean.m_bSeparatorQC = GlobalVariablesModel.documentTypeBean.m_bIsSkipQC;

                /*add & start do release*/
                bool releaseBatch = CheckDoReleaseBatch();
                // The job enters the working list as waiting for release or waiting for suspend;
                // this is the entry the catch blocks remove if a later step throws.
                CommonFunc.PROCESS_TYPE operateType = releaseBatch ? CommonFunc.PROCESS_TYPE.WAIT_RELEASE : CommonFunc.PROCESS_TYPE.WAIT_SUSPEND;
                GlobalVariablesModel.WorkingJobAdd(GlobalVariablesModel.suspendJobBean.m_JobID, GlobalVariablesModel.suspendJobBean.m_JobName, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, operateType, false, false);

                workingOldState = SuspendJobBean.JOB_STATE.SCAN;
                bool isNewJob = false;
                // Scan-list and config-test jobs count as new, with old state SCAN or TEST_SCAN.
                // Batch-manager jobs are not new and keep the bean's current state. Any other mode
                // falls through with isNewJob false and old state SCAN.
                switch (GlobalVariablesModel.m_ScanFromViewMode)
                {
                    case Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST:
                        LoggerPSC.Default.Info(String.Format("WorkSpaceInstance.cs S0B001 {0}", GlobalVariablesModel.suspendJobBean.m_JobID));
                        isNewJob = true;
                        workingOldState = SuspendJobBean.JOB_STATE.SCAN;
                        break;
                    case Const.SCANFROMVIEW_MODE.FROMCONFIGTEST:
                        LoggerPSC.Default.Info(String.Format("WorkSpaceInstance.cs S0B001 {0}", GlobalVariablesModel.suspendJobBean.m_JobID));
                        isNewJob = true;
                        workingOldState = SuspendJobBean.JOB_STATE.TEST_SCAN;
                        break;
                    case Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER:
                        isNewJob = false;
                        workingOldState = GlobalVariablesModel.suspendJobBean.m_JobState;
                        break;
                }
                // The new-job flag and old state reach the scan proc through this argument, which
                // is set before the worker starts so that its callback can see them.
                var obj = new CallBackArgument();
                obj.IsNewJob = isNewJob;
                obj.oldState = workingOldState;
                // A release reports two server events in order, scan end then wait release, both
                // with the old state; a suspend instead clears m_bOverWriteException.
                if (releaseBatch)
                {
                    #region Event log for Server
                    EventLogInfo eventInfoS = new EventLogInfo(GlobalVariablesModel.suspendJobBean.m_JobID, false, isNewJob, false, workingOldState);
                    Utilities.Instance.PSCReportEvent(eventInfoS, false);  //<---scan end
                    eventInfoS = new EventLogInfo(GlobalVariablesModel.suspendJobBean.m_JobID, true, false, true, workingOldState);
                    Utilities.Instance.PSCReportEvent(eventInfoS, false);  //<---wait release
                    #endregion
                }
                else
                {
                    GlobalVariablesModel.suspendJobBean.m_bOverWriteException = false;
                }
                if (isNewJob) LoggerPSC.Default.Info(String.Format("WorkSpaceInstance.cs E0B001 {0}", GlobalVariablesModel.suspendJobBean.m_JobID));
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true).SetCallBackArg(obj);
                #endregion

                // The fourth Suspend argument is true only for a Pro-version SCANRELEASE of a scan
                // job whose document type does not skip QC and has field settings. In either call,
                // the status from CheckSuspendChangeJobState fills both the third and fifth
                // arguments.
                if (GlobalVariablesModel.IsPSCProVersion() && scanSuspendType == CommonFunc.PROCESS_TYPE.SCANRELEASE &&
                    !GlobalVariablesModel.documentTypeBean.m_bIsSkipQC && GlobalVariablesModel.suspendJobBean.IsScanJobBean() && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                {
                    ScanChannel.Suspend(GlobalVariablesModel.suspendJobBean, false, status, true, status);
                }
                else
                {
                    ScanChannel.Suspend(GlobalVariablesModel.suspendJobBean, false, status, false, status);
                }
                // Starts the channel worker with ScanSuspendWorkerCompleted as its completion
                // handler; the true returned below means the work was handed off, not that the
                // suspend has finished.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true).WorkerStart(Worker_ChannelCallBackWork, ScanSuspendWorkerCompleted, false, null);
            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ScanSuspendBatch.ErrorCode:{0}", ex.Detail.ErrorCode));
                // Invoke waits until the main window's dispatcher has run the error display at
                // Background priority, so the working-list removal below happens after that call
                // returns.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                {
                    Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ERR_CONTINUE, false);
                }), "");
                // Removes the entry by m_strJobID, the same ID that scan-list and config-test
                // modes copied into the bean before WorkingJobAdd.
                GlobalVariablesModel.WorkingJobMinus(false, GlobalVariablesModel.m_strJobID, string.Empty, false, false);
                return false;
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SuspendBatchResult.ErrorCode:{0}", Ex.Message));
                GlobalVariablesModel.WorkingJobMinus(false, GlobalVariablesModel.m_strJobID, string.Empty, false, false);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Background work for a separator batch that may go to release. It polls the
        /// CallBackArgument every second until OperationCompleted, then handles each returned job
        /// ID in turn. bRelease is computed once from the document type and product version and
        /// decides for all of them whether they are released or suspended. An argument that is not
        /// a CallBackArgument becomes null and throws at the first read, landing in the catch.
        /// </summary>
        public void Worker_BatchSeparatorReleaseWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();
                var result = e.Argument as CallBackArgument;
                // The wait has no timeout: the loop ends only when OperationCompleted becomes true
                // or an exception is thrown.
                while (true)
                {
                    if (result.OperationCompleted)
                    {
                        // Set before the job loop so that, if a later step throws into the catch,
                        // the completion handler still receives this argument and any PSCProcEx in
                        // it.
                        e.Result = result;
                        string[] fileNameList = null;
                        // Only a successful operation is processed; when PSCProcEx is set, the ID
                        // list stays null and no job is touched.
                        if (result.PSCProcEx == null)
                        {
                            // The ID list comes back as one semicolon-joined string; empty entries
                            // are dropped, so "A;;B;" yields two IDs. A missing dictionary key
                            // throws and is caught by the outer handler, which also clears
                            // AddingJob when a later step throws.
                            fileNameList = result.DataDictionary[CommonFunc.GENERIC_DATA_KEY.JobIDs.ToString()].Object.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            Instance.AddingJob = true;
                            // The old state follows the view mode, TEST_SCAN for a configuration
                            // test and SCAN otherwise; only the release branch's events use it.
                            SuspendJobBean.JOB_STATE workingOldState = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ? SuspendJobBean.JOB_STATE.TEST_SCAN : SuspendJobBean.JOB_STATE.SCAN;

                            bool bRelease = ConfigCheckFunc.CheckReleaseAfterScan(GlobalVariablesModel.documentTypeBean, GlobalVariablesModel.IsPSCProVersion());
                            
                            for (int i = 0; i < fileNameList.Length; ++i)
                            {
                                // Each job waits one second before its XML is read, so N IDs take
                                // at least N seconds.
                                Thread.Sleep(TimeSpan.FromSeconds(1));
                                //read job xml
                                string sJobFile = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), fileNameList[i]);
                                Utilities.Instance.SetMainWindowStatusMessage(Properties.Strings.StatusJobRunning);
                                // The job is reloaded from its own XML in the share folder; the
                                // branches below take its name, type and ID from this bean rather
                                // than from the shared one.
                                var suspendJobBean = SuspendJobBeanManager.Instance.LoadJobBean(sJobFile);

                                // In server mode the job's edit status is changed first, and a
                                // true bEditStatus is treated as a storage-server connection
                                // failure. A non-release job is still marked SUSPEND on disk,
                                // ConnectServerFailed reports it, and the loop moves to the next
                                // ID without adding it to the working list or reporting events.
                                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                                {
                                    bool bEditStatus = false;
                                    StorageProfileFunc.Instance.ChangeJobEditStatus(fileNameList[i], bRelease, false, out bEditStatus);
                                    if (bEditStatus)
                                    {
                                        if (!bRelease)
                                        {
                                            SuspendJobBeanManager.Instance.RewriteJobStatus(GlobalVariablesModel.GetJobShareFolder(), fileNameList[i], SuspendJobBean.JOB_STATUS.SUSPEND);

                                        }
                                        string strMsgDetail = Properties.Strings.MsgFailedConnectStorageServerError;
                                        ConnectServerFailed(suspendJobBean, strMsgDetail, true, bRelease);
                                        continue;
                                    }
                                }

                                // Release path: the job is added and updated as WAIT_RELEASE, scan
                                // end and wait release are reported with the old state, and
                                // CallControlToDoRelease then takes the job over.
                                if (bRelease)
                                {
                                    GlobalVariablesModel.WorkingJobAdd(fileNameList[i], suspendJobBean.m_JobName, suspendJobBean.m_DocType, CommonFunc.PROCESS_TYPE.WAIT_RELEASE, false, true);
                                    GlobalVariablesModel.WorkingJobStatusUpdate(fileNameList[i], CommonFunc.PROCESS_TYPE.WAIT_RELEASE, CommonFunc.WORKING_JOB_TYPE.LISTVIEW, true);


                                    #region Event log for Server
                                    EventLogInfo eventInfoS = new EventLogInfo(suspendJobBean.m_JobID, false, true, false, workingOldState);
                                    Utilities.Instance.PSCReportEvent(eventInfoS, false);  //<---scan end
                                    eventInfoS = new EventLogInfo(suspendJobBean.m_JobID, true, false, true, workingOldState);
                                    Utilities.Instance.PSCReportEvent(eventInfoS, false);  //<---wait release
                                    #endregion
                                    CallControlToDoRelease(false, fileNameList[i], suspendJobBean, true);//To BatchManager
                                }
                                else
                                {
                                    // Display mode 2 is written only when QC is not skipped, the
                                    // document type has field settings, release-after-scan is off
                                    // and the shared suspendJobBean's SkipIndex is false; any
                                    // other combination writes 0.
                                    if (!GlobalVariablesModel.documentTypeBean.m_bIsSkipQC && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings() && !CheckReleaseAfterScan(GlobalVariablesModel.documentTypeBean)
                                        && !GlobalVariablesModel.suspendJobBean.SkipIndex)
                                    {
                                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, "DisplayMode", "2");
                                    }
                                    else
                                    {
                                        SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(GlobalVariablesModel.GetJobShareFolder(), suspendJobBean.m_JobID, "DisplayMode", "0");
                                    }
                                    // The job is added as WAIT_SUSPEND, its status updated,
                                    // SUSPEND written to its XML, and it is then removed from the
                                    // working list again, so the entry exists only while these
                                    // steps run. Its scan-end event carries JOB_STATE.SCAN.
                                    GlobalVariablesModel.WorkingJobAdd(fileNameList[i], suspendJobBean.m_JobName, suspendJobBean.m_DocType, CommonFunc.PROCESS_TYPE.WAIT_SUSPEND);
                                    GlobalVariablesModel.WorkingJobStatusUpdate(fileNameList[i], CommonFunc.PROCESS_TYPE.WAIT_SUSPEND, CommonFunc.WORKING_JOB_TYPE.LISTVIEW, true);
                                    SuspendJobBeanManager.Instance.RewriteJobStatus(GlobalVariablesModel.GetJobShareFolder(), fileNameList[i], SuspendJobBean.JOB_STATUS.SUSPEND);

                                    GlobalVariablesModel.WorkingJobMinus(false, fileNameList[i]);

                                    #region Event log for Server
                                    EventLogInfo eventInfoS = new EventLogInfo(fileNameList[i], false, true, false, SuspendJobBean.JOB_STATE.SCAN);
                                    Utilities.Instance.PSCReportEvent(eventInfoS, false);  //<---scan end
                                    #endregion
                                }
                                
                            }

                            // Reset here on the success path, and in the outer handler on an
                            // exception; the PSCProcEx branch never sets AddingJob.
                            Instance.AddingJob = false;
                        }
                        // Stored for the completion handler: null when the proc reported an error,
                        // and an empty array when the string held only separators.
                        result.batchSuspendJobIDList = fileNameList;
                        LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        break;
                    }
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
            catch (Exception Ex)
            {
                // Any failure, such as a missing JobIDs key or an unreadable job XML, ends the
                // whole loop, and IDs after the failing one are not processed.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_BatchSeparatorSuspendWork.ErrorCode:{0}", Ex.Message));
                Instance.AddingJob = false;
            }
        }

        /// <summary>
        /// Runs after the release separator worker. Error code 10040 selects the backup message and
        /// 10041 or 10042 the folder-access message, each shown in a message box; any other code
        /// goes to ShowScanErrorMessage as WAIT_RELEASE. NavigateOut follows whether or not an
        /// error was shown.
        /// </summary>
        public void BatchReleaseScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("ScanDocItemViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // A null result, as when the worker threw before setting e.Result, makes the next
                // line throw; the generic catch then logs it and NavigateOut is skipped.
                var suspendResult = e.Result as CallBackArgument;
                if (suspendResult.PSCProcEx != null)
                {
                    string strMessageString = string.Empty;
                    if (10040 == suspendResult.PSCProcEx.ErrorCode)
                    {
                        strMessageString = Properties.Strings.MsgBackupError;
                    }
                    if (10042 == suspendResult.PSCProcEx.ErrorCode || 10041 == suspendResult.PSCProcEx.ErrorCode)
                    {
                        strMessageString = Properties.Strings.MsgFolderNoAccess;
                    }
                    if (!string.IsNullOrEmpty(strMessageString))
                    {
                        Utilities.Instance.PSCMessageBox(strMessageString, Const.MESSAGE_TYPE.ERROR, System.Windows.MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(suspendResult.PSCProcEx, CommonFunc.PROCESS_TYPE.WAIT_RELEASE, false);
                    }
                }
                NavigateOut();

            }
            catch (System.ServiceModel.FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.SCAN_SUSPEND, false);
                LoggerPSC.Default.Error(String.Format("Failed to BatchSuspendScanWorkerCompleted.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to BatchSuspendScanWorkerCompleted.ErrorCode:{0}", Ex.Message));
            }
            finally
            {
                // Cleared on every path: success, a fault exception or any other exception.
                GlobalVariablesModel.m_bIsScanning = false;
            }
            LoggerPSC.Default.Debug(String.Format("ScanDocItemViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Background work for a separator batch that is only suspended. After the same one-second
        /// polling, it leaves the first returned ID alone. For each later ID, it writes SUSPEND
        /// into the job's XML, removes the job from the working list and reports scan end, then
        /// pauses one second. For example, A;B;C handles B and C, and a single ID changes nothing.
        /// </summary>
        public void Worker_BatchSeparatorSuspendWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();
                var result = e.Argument as CallBackArgument;
                while (true)
                {
                    if (result.OperationCompleted)
                    {
                        e.Result = result;
                        string[] fileNameList = null;
                        if (result.PSCProcEx == null)
                        {
                            fileNameList = result.DataDictionary[CommonFunc.GENERIC_DATA_KEY.JobIDs.ToString()].Object.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                            // The running-status message is set only when the split produced more
                            // than one ID, which is the only case where the loop does work.
                            if (fileNameList.Length > 1)
                            {
                                Utilities.Instance.SetMainWindowStatusMessage(Properties.Strings.StatusJobRunning);
                            }
                            for (int i = 0; i < fileNameList.Length; ++i)
                            {
                                if (i != 0)
                                {
                                    //set suspend state
                                    SuspendJobBeanManager.Instance.RewriteJobStatus(GlobalVariablesModel.GetJobShareFolder(), fileNameList[i], SuspendJobBean.JOB_STATUS.SUSPEND);

                                    GlobalVariablesModel.WorkingJobMinus(false, fileNameList[i]);

                                    #region Event log for Server
                                    EventLogInfo eventInfoS = new EventLogInfo(fileNameList[i], false, true, false, SuspendJobBean.JOB_STATE.SCAN);
                                    Utilities.Instance.PSCReportEvent(eventInfoS, false);  //<---scan end
                                    #endregion
                                    Thread.Sleep(TimeSpan.FromSeconds(1));
                                }
                            }
                        }
                        // Null on a proc error; otherwise the full list, first ID included.
                        result.batchSuspendJobIDList = fileNameList;
                        LoggerPSC.Default.Debug(String.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                        break;
                    }
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
            catch (Exception Ex)
            {
                // An exception stops the remaining IDs; jobs already processed keep their
                // rewritten status.
                LoggerPSC.Default.Error(String.Format("Failed to Worker_BatchSeparatorSuspendWork.ErrorCode:{0}", Ex.Message));
            }
        }

    }
}
