/*
 * Selects suspended batches for review and starts the review of one of them. The two job-ID
 * pickers filter SuspendItemsList by state, status, operator and the lstAutoReviewJobID exclusion
 * list. Review stores the list and job ID in the shared fields that every later step reads, then
 * either opens the browse viewer directly or calls DoReview. With a server, DoReview checks the
 * job and starts a chain of asynchronous downloads: profile, then
 * Worker_DownloadProfileListComplete starts the scanner profile download, then
 * Worker_DownloadScannerProfileComplete starts the job download, and each step advances
 * GlobalVariablesModel.reviewProgress. Without a server, DoReview calls ScanChannel.Review and
 * starts a scan worker. GlobalVariablesModel.stopReivew is checked between downloads so that a
 * stop request returns to the batch manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.IO;

using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.ViewModel;
using Const = TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// 业务流程实例类
    /// </summary>
    public partial class WorkSpaceInstance
    {
        #region 增加的函数－自动复检功能

        /// <summary>
        /// Returns the JobID of the first suspended job in the given state that is not in
        /// lstAutoReviewJobID, has status WAITING or ASSIGNED, and is unowned or owned by the
        /// current Windows user. Returns an empty string when the list is empty or nothing matches,
        /// and null when an exception is caught, so callers must treat both as "no job".
        /// </summary>
        private string GetNextBatchJobID(string strJobState)
        {
            try
            {
                string strJobID = string.Empty;
                if (SuspendItemsList != null && SuspendItemsList.Count > 0)
                {
                    // The lstAutoReviewJobID test reduces to "list is null or empty, or does not
                    // contain this JobID", so a job ID added to that list is never picked again.
                    // Status is compared with the enum's integer value as text, and the orderby
                    // keys are compared as strings in this order: status, priority, creation date,
                    // JobID.
                    var query = from s in SuspendItemsList
                                where (s.JobState == strJobState
                                    && ((lstAutoReviewJobID == null || lstAutoReviewJobID.Count == 0) || (lstAutoReviewJobID != null && lstAutoReviewJobID.Count > 0 && !lstAutoReviewJobID.Contains(s.JobID)))
                                    && ((s.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING).ToString()) || (s.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED).ToString()))
                                    && ((s.JobOperator == string.Empty) || (s.JobOperator == Environment.UserName.ToString())))
                                orderby s.JobStatus,
                                        s.JobPriority,
                                        s.JobLongCreationDate,
                                        s.JobID
                                select s;

                    List<BatchManagerModel> ls = query.ToList<BatchManagerModel>();
                    // The query is already ordered, so element 0 is the best match; if there is no
                    // match, strJobID stays empty.
                    if (ls != null && ls.Count() > 0)
                    {
                        BatchManagerModel s_BatchManagerModel = ls[0];
                        if (s_BatchManagerModel != null)
                        {
                            strJobID = s_BatchManagerModel.JobID;
                        }
                    }
                }
                return strJobID;
            }
            catch (Exception ex)
            {
                // Null here differs from the empty string returned for "no match", and it lets a
                // caller tell a failure from an empty result.
                LoggerPSC.Default.Error(string.Format("Failed to BatchManagerModel.ErrorCode:{0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Finds the next sibling of the current job. Siblings share every character of
        /// GlobalVariablesModel.m_strJobID except the last four, which hold a numeric suffix. The
        /// method takes the smallest sibling suffix above the current one and wraps to the smallest
        /// suffix when the current one is the largest. Example: current "BATCH0002" with sibling
        /// suffixes 1, 2 and 5 gives "BATCH0005"; current "BATCH0005" gives "BATCH0001" and sets
        /// m_bRecycleShowBatchSepJob.
        /// </summary>
        private string GetNextBatchSepJobID()
        {
            try
            {
                string strJobID = string.Empty;
                // Prefix of the current job, with the four-character suffix removed, e.g.
                // "BATCH0003" becomes "BATCH". An ID shorter than four characters makes Substring
                // throw, and the catch then returns null.
                string strCurrentJobID = Model.GlobalVariablesModel.m_strJobID.Substring(0, Model.GlobalVariablesModel.m_strJobID.Length - 4);
                if (SuspendItemsList != null && SuspendItemsList.Count > 0)
                {
                    // This query has no orderby, so the suffixes are sorted below before "first" and
                    // "last" are used. The current batch itself matches too when it is still in
                    // one of these states.
                    var query = from s in SuspendItemsList
                                where (s.JobState == Convert.ToInt32(SuspendJobBean.JOB_STATE.SCAN).ToString()
                                    && ((lstAutoReviewJobID == null || lstAutoReviewJobID.Count == 0) || (lstAutoReviewJobID != null && lstAutoReviewJobID.Count > 0 && !lstAutoReviewJobID.Contains(s.JobID)))
                                    && (s.JobID.Substring(0, s.JobID.Length - 4).Equals(strCurrentJobID))
                                    && ((s.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING).ToString()) ||
                                            (s.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED).ToString()) ||
                                            (s.JobStatus == Convert.ToInt32(SuspendJobBean.JOB_STATUS.SUSPEND).ToString()))
                                    && ((s.JobOperator == string.Empty) || (s.JobOperator == Environment.UserName.ToString())))
                                select s;

                    // Unlike GetNextBatchJobID, SUSPEND status also qualifies here, and every
                    // candidate must be in SCAN state.
                    List<BatchManagerModel> ls = query.ToList<BatchManagerModel>();
                    if (ls != null && ls.Count() > 0)
                    {
                        List<int> lstJobID = new List<int>();
                        for (int i = 0; i < ls.Count; i++)
                        {
                            BatchManagerModel s_BatchManagerModel = ls[i];
                            if (s_BatchManagerModel != null)
                            {
                                // Parses the four-character suffix as an integer, so "0005"
                                // becomes 5. A non-numeric suffix throws FormatException, which
                                // leads to a null return.
                                int i_jobIDSup = int.Parse(s_BatchManagerModel.JobID.Substring(s_BatchManagerModel.JobID.Length - 4, 4));
                                lstJobID.Add(i_jobIDSup);
                            }
                        }
                        // The search below relies on ascending order: index 0 is the wrap-around
                        // target and the last element is the largest suffix.
                        lstJobID.Sort();
                        if (lstJobID != null && lstJobID.Count > 0)
                        {
                            // The current suffix is parsed the same way as the candidates, so the
                            // two compare as numbers rather than as text.
                            int i_jobIDCurrent = int.Parse(Model.GlobalVariablesModel.m_strJobID.Substring(Model.GlobalVariablesModel.m_strJobID.Length - 4, 4));
                            string strJobIDNext = string.Empty;
                            for (int i = 0; i < lstJobID.Count; i++)
                            {
                                // This condition does not depend on i. When a larger suffix
                                // exists, the loop skips values up to the current one and takes
                                // the first larger value, which must exist because the largest
                                // exceeds the current. Otherwise the first pass takes the
                                // wrap-around branch.
                                if (i_jobIDCurrent < lstJobID[lstJobID.Count - 1])
                                {
                                    if (lstJobID[i] <= i_jobIDCurrent)
                                    {
                                        continue;
                                    }
                                    // PadLeft restores the four-digit width that parsing removed,
                                    // e.g. 5 becomes "0005". Values cannot exceed 9999 because
                                    // they were parsed from four characters.
                                    strJobIDNext = lstJobID[i].ToString().PadLeft(4, '0');
                                    break;
                                }
                                else
                                {
                                    // The flag is set only on wrap-around and is never cleared in
                                    // this method.
                                    GlobalVariablesModel.m_bRecycleShowBatchSepJob = true;
                                    strJobIDNext = lstJobID[0].ToString().PadLeft(4, '0');
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(strJobIDNext))
                            {
                                // Inserting at the end is plain concatenation: "BATCH" + "0005"
                                // gives "BATCH0005".
                                strJobID = strCurrentJobID.Insert(strCurrentJobID.Length, strJobIDNext);
                            }
                        }
                    }
                }
                // Empty when no sibling qualifies; that includes the case where the suffix list
                // comes out empty.
                return strJobID;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetNextBatchSepJobID.ErrorCode:{0}", ex.Message));
                return null;
            }
        }

        #endregion

        /// <summary>
        /// 开始复检作业.
        /// </summary>
        /// <param name="ItemsList">挂起作业列表.</param>
        /// <param name="strJobID">复检的批次ID.</param>
        public bool Review(List<BatchManagerModel> ItemsList, string strJobID, bool doAutoReview = false)
        {
            // bRet starts true, so Review returns false only when DoReview does. An exception
            // caught below also leaves the result true.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            bool bRet = true;

            try
            {
                // These fields must be set first, because the FindIndex lookups here, DoReview and
                // the download callbacks all read SuspendItemsList and m_strJobID.
                SuspendItemsList = ItemsList;
                m_strJobID = strJobID;

                GlobalVariablesModel.m_strSelectedJobID = strJobID;

                // Clearing the stop flag before starting keeps a stop request from an earlier
                // review from aborting this one at the callback checks.
                GlobalVariablesModel.stopReivew = false;

                // Marks the current process as a scan review before any view or worker starts.
                GlobalVariablesModel.m_pScanType = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROCESS_TYPE.PROC_TYPE_SCAN_REVIEW;

                MainWindowViewModel main = getMainWindowInstance();

                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    // Shows the busy animation and its cancel control while the review starts. The
                    // catch below hides the animation again on failure.
                    App.mainWin.VM.AnimationVisibility = true;
                    App.mainWin.VM.AnimationCancelVisibility = true;
                }
                //Review.
                Utilities.Instance.SetMainWindowButtonEnabled(false);
                // The window buttons and all six menu flags are disabled during the review.
                Utilities.Instance.SetMainWindowMenuStatus(false, false, false, false, false, false);

                // In display-page mode no download or ScanChannel call happens here. The selected
                // job's settings are copied into globals and the browse viewer opens directly.
                if (GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage)
                {
                    // The display counter is reset so counting starts from zero for the newly
                    // opened job.
                    GlobalVariablesModel.m_iSanDisplayCount = 0;
                    //写入。
                    GlobalVariablesModel.m_strJobID = m_strJobID;

                    // Reset before the QC check below, so a value left by a previously reviewed QC
                    // job does not carry over.
                    GlobalVariablesModel.m_bBeforeIsQC = false;

                    // If the job ID is not in the list, iIndex is -1 and nothing is checked or
                    // navigated, but Review still returns true.
                    int iIndex = SuspendItemsList.FindIndex(p => p.JobID == m_strJobID);

                    if (iIndex >= 0)
                    {
                        // The reviewing state selects which of the first three main-window buttons
                        // is checked: SCAN/TEST_SCAN the first, QC/TEST_QC the second,
                        // INDEX/TEST_INDEX the third. Any other state checks none but still
                        // navigates.
                        if (SuspendItemsList[iIndex].JobStateRiviewing == SuspendJobBean.JOB_STATE.SCAN || SuspendItemsList[iIndex].JobStateRiviewing == SuspendJobBean.JOB_STATE.TEST_SCAN)
                        {
                            main.SetMainWindowButtonChecked(true, false, false, false);
                        }
                        else
                        {
                            if (SuspendItemsList[iIndex].JobStateRiviewing == SuspendJobBean.JOB_STATE.QC || SuspendItemsList[iIndex].JobStateRiviewing == SuspendJobBean.JOB_STATE.TEST_QC)
                            {
                                GlobalVariablesModel.m_bBeforeIsQC = true;

                                main.SetMainWindowButtonChecked(false, true, false, false);
                            }
                            else
                            {
                                if (SuspendItemsList[iIndex].JobStateRiviewing == SuspendJobBean.JOB_STATE.INDEX || SuspendItemsList[iIndex].JobStateRiviewing == SuspendJobBean.JOB_STATE.TEST_INDEX)
                                {
                                    main.SetMainWindowButtonChecked(false, false, true, false);
                                }
                            }
                        }

                        // State, display mode and filter mode are copied from the list entry into
                        // the globals before NavigateBrowseViewer is called.
                        GlobalVariablesModel.m_strJobState = SuspendItemsList[iIndex].JobStateRiviewing;
                        GlobalVariablesModel.m_iJobDisplaySharp = SuspendItemsList[iIndex].JobDisplaySharp;
                        GlobalVariablesModel.m_JobFilterMode = SuspendItemsList[iIndex].JobFilterMode;
                        NavigateBrowseViewer();
                    }
                }
                else
                {
                    bRet = DoReview(doAutoReview);
                }
            }
            catch (Exception ex)
            {
                // Only the animation is hidden here; the error is logged and not shown to the
                // user.
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }

                LoggerPSC.Default.Error(string.Format("Failed to Review.ErrorCode:{0}", ex.Message));
            }
            return bRet;
        }

        /// <summary>
        /// 开始复检作业.
        /// </summary>
        public bool DoReview(bool doAutoReview = false)
        {
            // Returns true when a server download was started, or whenever the non-server path
            // finishes without an exception, even if the 2D barcode check failed. Returns false
            // for every other server state and for any caught exception. doAutoReview suppresses
            // messages and navigation.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            bool bRet = false;
            try
            {
                // Progress, cancel flag and download key are reset so values from a previous
                // review cannot affect this one.
                GlobalVariablesModel.reviewProgress = Const.JOB_REIVEW_PROGRESS.NONE;
                GlobalVariablesModel.m_bDoCancelReview = false;

                GlobalVariablesModel.downloadWorkerKey = string.Empty;

                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    // The server reports the job's file state; the switch below decides whether to
                    // continue based on it.
                    SvcResult service = StorageProfileFunc.Instance.CheckBeforeJobReview(m_strJobID);
                    switch (service.State)
                    {
                        case FileState.IDLE:
                            try
                            {
                                // If the job ID is missing from the list, no download starts and
                                // bRet stays false.
                                int iIndex = SuspendItemsList.FindIndex(p => p.JobID == m_strJobID);
                                if (iIndex >= 0)
                                {
                                    TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_STATE s_JOB_STATE = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_STATE.NONE;
                                    // JobState is stored as text. Enum.TryParse accepts the
                                    // numeric strings used in the filters above. The event is
                                    // reported only when parsing succeeds, but the download
                                    // continues either way.
                                    if (Enum.TryParse<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_STATE>(SuspendItemsList[iIndex].JobState, out s_JOB_STATE))
                                    {
                                        EventLogInfo eventLogInfo = new EventLogInfo(m_strJobID, true, false, false, s_JOB_STATE);
                                        Utilities.Instance.PSCReportEvent(eventLogInfo, false);
                                    }

                                    TransmissionObject param = new TransmissionObject();
                                    param.DoNotDownloadAllFile = true;
                                    // Starts the asynchronous profile download. The review
                                    // continues in Worker_DownloadProfileListComplete, so this
                                    // method returns before the job is ready.
                                    TransmissionFunc.Instance.DownloadProfile(SuspendItemsList[iIndex].DocumentProfileName, CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), StorageProfileFunc.GetUserID(),
                                                                                new RunWorkerCompletedEventHandler(Worker_DownloadProfileListComplete), null, null);
                                    // Progress is set only after DownloadProfile returns without
                                    // throwing.
                                    GlobalVariablesModel.reviewProgress = Const.JOB_REIVEW_PROGRESS.DOWNLOAD_PROFILE;
                                    bRet = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // In auto-review no message is shown. Instead CancelEditAction is
                                // called for the job, and the user is not navigated away.
                                if (!doAutoReview)
                                {
                                    Utilities.Instance.PSCMessageBox(string.Format(Properties.Strings.MsgFailedGetStorageData, ex.Message));
                                    NavigateBatchManagerViewer(true);
                                }
                                else
                                {
                                    StorageProfileFunc.Instance.CancelEditAction(m_strJobID, false);
                                }
                            }
                            break;
                        // A missing job and a completed job share the same message and both
                        // navigate with false. The failure paths use true.
                        case FileState.NOT_EXIST:
                        case FileState.JOB_COMPLETE:
                            if (!doAutoReview)
                            {
                                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgOpenCompleteJob);
                                NavigateBatchManagerViewer(false);
                            }
                            break;
                        case FileState.BEING_USED:
                            if (!doAutoReview)
                            {
                                Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCannotEditJob);
                                NavigateBatchManagerViewer(false);
                            }
                            break;
                        // Any other state returns to the batch manager without a message, unless
                        // this is an auto-review.
                        default:
                            if (!doAutoReview)
                            {
                                NavigateBatchManagerViewer(false);
                            }
                            break;
                    }
                }
                else
                {
                    // Non-server path: the review proceeds only if CheckJob2DBarCode accepts the
                    // job ID.
                    if (CheckJob2DBarCode(m_strJobID))
                    {
                        string s_AdcolorEvent = string.Empty;

                        int iIndex = SuspendItemsList.FindIndex(p => p.JobID == m_strJobID);
                        if (iIndex >= 0)
                        {
                            TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_STATE s_JOB_STATE = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_STATE.NONE;
                            if (Enum.TryParse<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SuspendJobBean.JOB_STATE>(SuspendItemsList[iIndex].JobState, out s_JOB_STATE))
                            {
                                EventLogInfo eventLogInfo = new EventLogInfo(m_strJobID, true, false, false, s_JOB_STATE);
                                Utilities.Instance.PSCReportEvent(eventLogInfo, false);

                                // The state picks the event code that appears in the log lines of
                                // the non-display branch. Example: QC gives "0D002", so the logs
                                // read "S0D002 <job>" and "E0D002 <job>". Unlisted states leave
                                // the code empty.
                                switch (s_JOB_STATE)
                                {
                                    case SuspendJobBean.JOB_STATE.SCAN:
                                    case SuspendJobBean.JOB_STATE.TEST_SCAN:
                                        s_AdcolorEvent = "0D001";
                                        break;
                                    case SuspendJobBean.JOB_STATE.QC:
                                    case SuspendJobBean.JOB_STATE.TEST_QC:
                                        s_AdcolorEvent = "0D002";
                                        break;
                                    case SuspendJobBean.JOB_STATE.INDEX:
                                    case SuspendJobBean.JOB_STATE.TEST_INDEX:
                                        s_AdcolorEvent = "0D003";
                                        break;
                                }
                            }
                        }

                        //Load ICC path.
                        App.UpdateSettings(TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc.PROC_KEY.SCAN);

                        // The first workspace's view model is found by a substring of its type
                        // name and attached to the callback argument. If that collection is empty,
                        // obs[0] throws and the method returns false.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage)
                        {
                            CallBackArgument arg = new CallBackArgument();
                            ObservableCollection<WorkspaceViewModel> obs = getInstance();
                            if (obs[0].GetType().ToString().Contains("ScanBrowseView"))
                            {
                                ScanBrowseViewModel browseViewModel = getBrowseView();
                                if (browseViewModel != null)
                                {
                                    arg.scanBrowseViewModel = browseViewModel;
                                }
                            }
                            else if (obs[0].GetType().ToString().Contains("ScanThumbnailView"))
                            {
                                ScanThumbnailViewModel thumbnailViewModel = getThumbnailView();
                                if (thumbnailViewModel != null)
                                {
                                    arg.scanThumbnailViewModel = thumbnailViewModel;
                                }
                            }
                            else if (obs[0].GetType().ToString().Contains("ScanFullPageView"))
                            {
                                ScanFullPageViewModel fullPageViewModel = getFullPageView();
                                if (fullPageViewModel != null)
                                {
                                    arg.scanFullPageViewModel = fullPageViewModel;
                                }
                            }
                            else if (obs[0].GetType().ToString().Contains("ScanTwoPageView"))
                            {
                                ScanTwoPageViewModel twoPageViewModel = getTwoPageView();
                                if (twoPageViewModel != null)
                                {
                                    arg.scanTwoPageViewModel = twoPageViewModel;
                                }
                            }
                            // The callback argument is set on the scan process before
                            // ScanChannel.Review and the worker start, so it is already in place
                            // when the worker runs.
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").SetCallBackArg(arg);
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S0D007 {0}", m_strJobID));
                            ScanChannel.Review(m_strJobID);
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E0D007 {0}", m_strJobID));
                            // Display mode finishes with Worker_ReviewEndWork. The other branch
                            // uses Worker_ChannelCallBackWork, and both share
                            // ReviewWorker_Completed.
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Worker_ReviewEndWork, ReviewWorker_Completed, false, null);
                        }
                        else
                        {
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S{0} {1}", s_AdcolorEvent, m_strJobID));
                            // In this branch a fresh, empty CallBackArgument replaces any earlier
                            // one, so no view model is attached.
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").SetCallBackArg(new CallBackArgument());
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S0D007 {0}", m_strJobID));
                            ScanChannel.Review(m_strJobID);
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E0D007 {0}", m_strJobID));
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Worker_ChannelCallBackWork, ReviewWorker_Completed);
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E{0} {1}", s_AdcolorEvent, m_strJobID));
                        }
                    }
                    else
                    {
                        // When the barcode check fails, only the navigation is skipped for
                        // auto-review. bRet below is still set to true.
                        if (!doAutoReview)
                        {
                            NavigateBatchManagerViewer(false);
                        }
                    }
                    bRet = true;
                }
            }
            catch (FaultException<TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCProcException> s_Ex)
            {
                //报错。
                if (!doAutoReview)
                {
                    // A service fault carries a PSCProcException in Detail, which is shown only
                    // for manual reviews. This catch must stay before the general Exception catch
                    // to be reached.
                    Utilities.Instance.ShowScanErrorMessage(s_Ex.Detail, CommonFunc.PROCESS_TYPE.ERROR);
                }

                LoggerPSC.Default.Error(string.Format("Failed to Review.ErrorCode:{0}", s_Ex.Message));
            }
            catch (Exception ex)
            {
                // Other failures are only logged. bRet stays false because the assignment of true
                // was skipped.
                LoggerPSC.Default.Error(string.Format("Failed to Review.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));

            return bRet;
        }

        /// <summary>
        /// Worker: Download Scanner Profile complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_DownloadScannerProfileComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Ends the scanner profile edit opened by EditScannerProfile in
                // Worker_DownloadProfileListComplete. It runs before any result check, so it is
                // called whether the download succeeded or failed.
                StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_READ);
                // Result is read only when Error is null, because
                // RunWorkerCompletedEventArgs.Result throws when the worker ended with an
                // exception.
                TransmissionObject retOb = e.Error == null ? e.Result as TransmissionObject : null;
                if (retOb != null && retOb.TransEx != null)
                {
                    // A transfer error is shown as a message whether or not this is an
                    // auto-review, because no auto-review flag reaches this handler.
                    Utilities.Instance.PSCMessageBox(string.Format(Properties.Strings.MsgFailedGetStorageData, (retOb.TransEx).Message));
                    NavigateBatchManagerViewer(true);
                    return;
                }

                if (e.Error == null)
                {
                    if (retOb != null && retOb.DoImportProfile)
                    {
                        // The downloaded scanner profile is imported from the profile folder only
                        // when the transfer result requests it.
                        CommonFunc.ImportProfile(Path.Combine(GlobalVariablesModel.GetProfileFolder(), "ScannerProfile.pav"));
                    }
                    try
                    {
                        // A stop request is checked after the import and before the job download,
                        // which is the last download in the chain.
                        if (GlobalVariablesModel.stopReivew)
                        {
                            NavigateBatchManagerViewer(true);
                            return;
                        }
                        int iIndex = SuspendItemsList.FindIndex(p => p.JobID == m_strJobID);
                        if (iIndex >= 0)
                        {
                            // The job bean carries the job ID and the list entry's BackupNo. If
                            // the job is no longer in the list, no job download starts and
                            // reviewProgress stays at DOWNLOAD_PROFILE.
                            SuspendJobBean job = new SuspendJobBean();
                            job.m_JobID = m_strJobID;
                            //回退：Back Up（2011/11/14）．Start
                            job.m_BackupNo = SuspendItemsList[iIndex].BackupNo;
                            //回退：Back Up（2011/11/14）．End
                            GlobalVariablesModel.downloadWorkerKey = TransmissionFunc.Instance.DownloadJob(job, GlobalVariablesModel.GetJobShareFolder(),
                                                                                                            new RunWorkerCompletedEventHandler(Worker_DownloadWorkComplete), null, null);
                            // The worker key kept in downloadWorkerKey is cleared again by the
                            // next DoReview. Worker_DownloadWorkComplete continues the review when
                            // the job download completes.
                            GlobalVariablesModel.reviewProgress = Const.JOB_REIVEW_PROGRESS.DOWNLOAD_JOB;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utilities.Instance.PSCMessageBox(string.Format(Properties.Strings.MsgFailedGetStorageData, ex.Message));
                        NavigateBatchManagerViewer(true);
                    }
                }
                else
                {
                    // A worker exception returns to the batch manager without a message.
                    NavigateBatchManagerViewer(true);
                }
            }
            catch (Exception ex)
            {
                // This outer catch only logs, so an exception here leaves the user on the current
                // view.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_DownloadScannerProfileComplete.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Worker: Download Profile list complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_DownloadProfileListComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs when DownloadProfile finishes. Result is read only when there is no Error, for
            // the same reason as in the scanner profile handler.
            TransmissionObject retOb = e.Error == null ? e.Result as TransmissionObject : null;
            if (retOb != null && retOb.TransEx != null)
            {
                // A transfer exception reported in the result takes priority over everything else:
                // the message is shown and the handler returns.
                Utilities.Instance.PSCMessageBox(string.Format(Properties.Strings.MsgFailedGetStorageData, (retOb.TransEx).Message));
                NavigateBatchManagerViewer(true);
                return;
            }
            if (e.Error == null)
            {
                try
                {
                    // A stop request here abandons the chain before the scanner profile download
                    // starts.
                    if (GlobalVariablesModel.stopReivew)
                    {
                        NavigateBatchManagerViewer(true);
                        return;
                    }
                    // Opens a read edit on "ScannerProfile.pav" before its download.
                    // Worker_DownloadScannerProfileComplete ends that edit when the download
                    // completes.
                    StorageProfileFunc.Instance.EditScannerProfile(RequestMessage.RequestType.PROFILE_READ, "ScannerProfile.pav");
                    TransmissionFunc.Instance.DownloadScannerProfile(GlobalVariablesModel.GetProfileFolder(), StorageProfileFunc.GetUserID(),
                                                                        new RunWorkerCompletedEventHandler(Worker_DownloadScannerProfileComplete), null, null);
                }
                catch (Exception ex)
                {
                    // A failure to start the scanner profile download shows its message and
                    // returns to the batch manager.
                    Utilities.Instance.PSCMessageBox(string.Format(Properties.Strings.MsgFailedGetStorageData, ex.Message));
                    NavigateBatchManagerViewer(true);
                }
            }
            else
            {
                // A worker exception in the profile download returns to the batch manager without
                // a message.
                NavigateBatchManagerViewer(true);
            }
        }
    }
}
