/*
 * Builds the rows of a batch list: each instance is both one displayed job row and the loader that
 * produces such rows from saved job beans. Jobs come from job XML files in subfolders of the job
 * share folder and, in server mode, from the storage server's job list. Local jobs that the server
 * does not list are merged in only when they carry an upload exception (or, in the storage-server
 * view, a redo type) and their profile is still configured. Display filters decide by terminal
 * role, job state and status, and ConvertJobBeanToBatchManagerModel turns each kept bean into a
 * row. A row's combo-box sources are rebuilt on every read, the state, status and operator ones
 * from the row's own fields, so JobState, JobStatus, DocumentProfileName and JobOperator must be
 * set first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Windows;

using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface;


namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// Instances made by ConvertJobBeanToBatchManagerModel are the rows. The instance the loaders
    /// are called on needs no job fields, because the loaders read only global settings, the server
    /// list and files.
    /// </summary>
    public class BatchManagerModel : WorkspaceViewModel
    {
        /// <summary>
        /// remarks width
        /// </summary>
        private double _remarksWidth;

        /// <summary>
        /// batch name width
        /// </summary>
        private double _batchNameWidth;
        /// <summary>
        /// tool tip batch name
        /// </summary>
        public string ToolTipBatchName { get; set; }

        /// <summary>
        /// Prodile Name
        /// </summary>
        public string ToolTipProfileName { get; set; }

        /// <summary>
        /// job creation date
        /// </summary>
        public string ToolTipCreationDate { get; set; }

        /// <summary>
        /// tool tip batch name key
        /// </summary>
        public string ToolTipBatchNameKey { get; set; }

        /// <summary>
        /// profile Name
        /// </summary>
        public string ToolTipProfileNameKey { get; set; }

        /// <summary>
        /// job creation date key
        /// </summary>
        public string ToolTipCreationDateKey { get; set; }

        /// <summary>
        /// jobid
        /// </summary>
        public string JobID { get; set; }
        /// <summary>
        /// BackupNo
        /// </summary>
        public string BackupNo { get; set; }

        /// <summary>
        /// DocumentProfileName
        /// </summary>
        public string DocumentProfileName { get; set; }

        /// <summary>
        /// NeedToUploadAgain
        /// </summary>
        public bool NeedToUploadAgain { get; set; }

        /// <summary>
        /// RedoType
        /// </summary>
        public SuspendJobBean.JOB_REDOTYPE RedoType { get; set; }

        /// <summary>
        /// RedoInfo
        /// </summary>
        public RedoInfo RedoInfo { get; set; }

        /// <summary>
        /// job batch name
        /// </summary>
        public string JobBatchName { get; set; }
        /// <summary>
        /// job state
        /// </summary>
        public string JobState { get; set; }
        /// <summary>
        /// job status
        /// </summary>
        public string JobStatus { get; set; }

        /// <summary>
        /// job creation date
        /// </summary>
        public string JobCreationDate { get; set; }

        /// <summary>
        /// job creation date Value
        /// </summary>
        public string JobLongCreationDate { get; set; }

        /// <summary>
        /// profile priority
        /// </summary>
        public DocumentTypeBean.PROFILE_PRIORITY ProfilePriority { get; set; }

        /// <summary>
        /// job operator
        /// </summary>
        public string JobOperator { get; set; }

        /// <summary>
        /// job remarks
        /// </summary>
        public string JobRemarks { get; set; }

        /// <summary>
        /// job DocType
        /// </summary>
        public string JobDocumentProfileName { get; set; }

        /// <summary>
        /// job info path
        /// </summary>
        public string JobInfoPath { get; set; }

        /// <summary>
        /// prof priority
        /// </summary>
        public string JobPriority { get; set; }

        /// <summary>
        /// prof priority Image Show
        /// </summary>
        public Visibility JobPriorityImageShow { get; set; }

        /// <summary>
        /// prof Separator QC
        /// </summary>
        public bool JobSeparatorQC { get; set; }

        /// <summary>
        /// prof Skip Index
        /// </summary>
        public bool JobSkipIndex { get; set; }

        /// <summary>
        /// job state Riviewing
        /// </summary>
        public SuspendJobBean.JOB_STATE JobStateRiviewing { get; set; }

        /// <summary>
        /// job DisplayMode
        /// </summary>
        public SuspendJobBean.DISPLAY_MODE JobDisplayMode { get; set; }

        /// <summary>
        /// job DisplaySharp
        /// </summary>
        public int JobDisplaySharp { get; set; }

        /// <summary>
        /// job FilterMode
        /// </summary>
        public SuspendJobBean.FILTER_MODE JobFilterMode { get; set; }

        /// <summary>
        /// JobLicenseNum
        /// </summary>
        public int JobLicenseNum { get; set; }

        #region EditBatchName

        /// <summary>
        /// BatchNameEdit visibility
        /// </summary>
        private Visibility _txtBatchName = Visibility.Collapsed;

        /// <summary>
        /// BatchNameEdit visibility
        /// </summary>
        public Visibility txtBatchName
        {
            // The backing field starts Collapsed, so the batch-name edit box stays hidden until
            // something sets this property.
            get
            {
                return _txtBatchName;
            }
            set
            {
                _txtBatchName = value;
                // The string passed to OnPropertyChanged must match the property name exactly, or
                // WPF bindings to it will not refresh; the same holds for every notifying property
                // below.
                OnPropertyChanged("txtBatchName");
            }
        }

        /// <summary>
        /// BatchNameText visibility
        /// </summary>
        private Visibility _txbBatchName = Visibility.Collapsed;

        /// <summary>
        /// BatchNameText visibility
        /// </summary>
        public Visibility txbBatchName
        {
            get
            {
                return _txbBatchName;
            }
            set
            {
                _txbBatchName = value;
                OnPropertyChanged("txbBatchName");
            }
        }
        #endregion EditBatchName

        /// <summary>
        /// _batchNameEditVisibility
        /// </summary>
        private Visibility _batchNameEditVisibility = Visibility.Collapsed;

        /// <summary>
        /// BatchName Edit Visibility
        /// </summary>
        public Visibility BatchNameEditVisibility
        {
            get
            {
                return _batchNameEditVisibility;
            }
            set
            {
                _batchNameEditVisibility = value;
                OnPropertyChanged("BatchNameEditVisibility");
            }
        }

        /// <summary>
        /// _remarksEditVisibility
        /// </summary>
        private Visibility _remarksEditVisibility = Visibility.Collapsed;

        /// <summary>
        /// Remarks Edit Visibility
        /// </summary>
        public Visibility RemarksEditVisibility
        {
            get
            {
                return _remarksEditVisibility;
            }
            set
            {
                _remarksEditVisibility = value;
                OnPropertyChanged("RemarksEditVisibility");
            }
        }

        /// <summary>
        /// RemarksWidth
        /// </summary>
        public double RemarksWidth
        {
            get
            {
                return _remarksWidth;
            }
            set
            {
                _remarksWidth = value;
                OnPropertyChanged("RemarksWidth");
            }
        }

        /// <summary>
        /// BatchNameWidth
        /// </summary>
        public double BatchNameWidth
        {
            get
            {
                return _batchNameWidth;
            }
            set
            {
                _batchNameWidth = value;
                OnPropertyChanged("BatchNameWidth");
            }
        }

        /// <summary>
        /// jbo state Dict
        /// </summary>
        private Dictionary<int, string> _dicJobState;
        /// <summary>
        /// job state Dict
        /// </summary>
        public Dictionary<int, string> dicJobState
        {
            get
            {
                // Enum.Parse accepts the numeric text that ConvertJobBeanToBatchManagerModel
                // stores in JobState, e.g. "2" becomes the JOB_STATE member with value 2. A null
                // or unmatched JobState makes Parse throw here, outside the try block of
                // GetJobStateDic.
                _dicJobState = GetJobStateDic((SuspendJobBean.JOB_STATE)Enum.Parse(typeof(SuspendJobBean.JOB_STATE), JobState));
                return _dicJobState;
            }
            set
            {
                _dicJobState = value;
                // The getter rebuilds the dictionary on every read, so raising the notification
                // makes bound lists call the getter again.
                OnPropertyChanged("dicJobState");
            }
        }

        /// <summary>
        /// jbo state Dict
        /// </summary>
        private Dictionary<int, string> _dicJobStatus;
        /// <summary>
        /// job state Dict
        /// </summary>
        public Dictionary<int, string> dicJobStatus
        {
            get
            {
                // JobStatus holds the numeric text of a JOB_STATUS value, parsed back the same way
                // as JobState above.
                _dicJobStatus = GetJobStatusDic((SuspendJobBean.JOB_STATUS)Enum.Parse(typeof(SuspendJobBean.JOB_STATUS), JobStatus));
                return _dicJobStatus;
            }
            set
            {
                _dicJobStatus = value;
                OnPropertyChanged("dicJobStatus");
            }
        }

        /// <summary>
        /// job Operator Dict
        /// </summary>
        private DataTable _dicJobOperator;

        /// <summary>
        /// job Operator Dict
        /// </summary>
        public DataTable dicJobOperator
        {
            get
            {
                // Each read enumerates the machine's user accounts again through NetUserEnum, so
                // binding this on several rows repeats the call once per row.
                _dicJobOperator = GetOperatorDic();
                return _dicJobOperator;
            }
            set
            {
                _dicJobOperator = value;
                OnPropertyChanged("dicJobOperator");
            }
        }

        /// <summary>
        /// profile priority Dict
        /// </summary>
        private DataTable _dicPriority;
        /// <summary>
        /// profile priority Dict
        /// </summary>
        public DataTable dicPriority
        {
            get
            {
                // The priority list depends only on the enum, so every row gets identical rows.
                _dicPriority = GetPriorityDic(typeof(DocumentTypeBean.PROFILE_PRIORITY));
                return _dicPriority;
            }
            set
            {
                _dicPriority = value;
                OnPropertyChanged("dicPriority");
            }
        }

        /// <summary>
        /// GetRefJobBeanList
        /// </summary>
        /// <returns></returns>
        public List<SuspendJobBean> GetRefJobBeanList(string profileName)
        {
            // Returns the jobs for one document profile, or all jobs when profileName is null or
            // empty. Any exception is logged and whatever refJobs holds at that point, usually an
            // empty list, is returned.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            var jobs = new List<SuspendJobBean>();
            var refJobs = new List<SuspendJobBean>();
            try
            {
                // m_bRunWithServer selects the source: the server list plus flagged local jobs, or
                // local jobs alone.
                if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                {
                    bool bGetJobListFailed = false;
                    jobs = StorageProfileFunc.Instance.GetJobList(ref bGetJobListFailed);
                    // IDs of the server jobs, used so a local job with the same ID is not added a
                    // second time.
                    List<string> szJobListColl = new List<string>();
                    foreach (SuspendJobBean job in jobs)
                    {
                        szJobListColl.Add(job.m_JobID);
                    }
                    // Local jobs are loaded without the released-job cleanup, so nothing is
                    // deleted on this path.
                    var exceptionJobs = GetLocalJobBeanList(false);
                    foreach (var job in exceptionJobs)
                    {
                        // FindIndex gives -1 when no configured profile uses this job's XML file
                        // name, which keeps jobs of removed profiles out of the merge.
                        var index = GlobalVariablesModel.settings.DocumentProfileList.FindIndex(p => p.m_strDocumentXmlFileName == job.m_DocType);
                        if (!szJobListColl.Contains(job.m_JobID) && job.m_bUploadExceptionOccured && index >= 0)
                        {
                            jobs.Add(job);
                        }
                    }
                }
                else
                {
                    jobs = GetLocalJobBeanList(false);
                }

                if (jobs!=null)
                {
                    // With no filter the same list object is returned, not a copy.
                    if (string.IsNullOrEmpty(profileName))
                    {
                        refJobs = jobs;
                    }
                    else
                    {
                        foreach (var job in jobs)
                        {
                            // Matching is an exact, case-sensitive comparison of the m_DocType
                            // string.
                            if (job.m_DocType == profileName)
                            {
                                refJobs.Add(job);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetRefJobBeanList.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return refJobs;
        }

        /// <summary>
        /// GetLocalJobBeanList
        /// </summary>
        /// <returns></returns>
        private List<SuspendJobBean> GetLocalJobBeanList(bool checkReleasedJob)
        {
            // Scans each subfolder of the job share folder and loads the job XML found there. With
            // checkReleasedJob true, released and test-released jobs whose file is old enough are
            // deleted during the scan and left out. An error in one folder or file skips only that
            // folder; an error while listing the folders ends the scan with the jobs gathered so
            // far.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            var suspendJobModelList = new List<SuspendJobBean>();
            try
            {
                string jobShareFolderPath = GlobalVariablesModel.GetJobShareFolder();
                // Only spaces are stripped before the emptiness test, so a path made of spaces
                // counts as unset; a missing directory also yields the empty list.
                if (jobShareFolderPath.Replace(" ", "").Equals(string.Empty) || !System.IO.Directory.Exists(jobShareFolderPath))
                {
                    LoggerPSC.Default.Debug(string.Format("SuspendJobListModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return suspendJobModelList;
                }

                // Only immediate subfolders are scanned; each one is treated as a single job.
                string[] jobFolderPaths = System.IO.Directory.GetDirectories(jobShareFolderPath);
                foreach (string jobFolderPath in jobFolderPaths)
                {
                    string jobInfoFolder = string.Empty;
                    string jobInfoPath = string.Empty;
                    try
                    {
                        jobInfoFolder = Path.GetFileName(jobFolderPath);
                        // The Temp folder and any folder whose name is shorter than 14 characters
                        // are not treated as job folders.
                        if (jobInfoFolder.CompareTo("Temp") == 0 || jobInfoFolder.Length < 14)
                        {
                            continue;
                        }
                        // GetJobXMLPath maps the share folder and the folder name to the job's XML
                        // file path.
                        jobInfoPath = SuspendJobBeanManager.Instance.GetJobXMLPath(jobShareFolderPath, jobInfoFolder);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to GetJobModelList.Error:{0}", ex.Message));
                        continue;
                    }
                    // Folders without a job XML file are skipped without logging.
                    if (File.Exists(jobInfoPath))
                    {
                        SuspendJobBean sjbSuspendJob = new SuspendJobBean();
                        try
                        {
                            sjbSuspendJob = SuspendJobBeanManager.Instance.LoadJobBean(jobInfoPath);
                            if (checkReleasedJob)
                            {
                                if (sjbSuspendJob.m_JobState == SuspendJobBean.JOB_STATE.RELEASED
                                    || sjbSuspendJob.m_JobState == SuspendJobBean.JOB_STATE.TEST_RELEASED)
                                {
                                    // If the job is not yet old enough, DeleteReleasedJob returns
                                    // false and the released job stays in the list.
                                    if (DeleteReleasedJob(sjbSuspendJob.m_JobID, sjbSuspendJob.m_BackupNo, jobInfoPath))
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A file that fails to load, or a delete that throws, drops only this
                            // job and the scan continues.
                            LoggerPSC.Default.Debug("failed to load job Info:" + ex.Message);
                            continue;
                        }
                        // Keeps a job unless its status is STATUS_REDO or EXCEPTION while its redo
                        // type is NONE. E.g. EXCEPTION with NONE is dropped, EXCEPTION with any
                        // other redo type is kept, and SUSPEND is kept whatever the redo type.
                        if ((sjbSuspendJob.m_JobStatus != SuspendJobBean.JOB_STATUS.STATUS_REDO && sjbSuspendJob.m_JobStatus != SuspendJobBean.JOB_STATUS.EXCEPTION) || sjbSuspendJob.m_RedoType != SuspendJobBean.JOB_REDOTYPE.NONE)
                        {
                            suspendJobModelList.Add(sjbSuspendJob);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetLocalJobBeanList.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return suspendJobModelList;
        }
        /// <summary>
        /// Deletes a released job once its XML file has gone unmodified for the configured number
        /// of hours, and reports whether the delete was issued.
        /// </summary>
        private bool DeleteReleasedJob(string jobId,string backupNo, string jobInfoPath)
        {
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            bool result = false;

            // Age is measured from the file's last write time in local time. E.g. written at 08:00
            // with a setting of 24 hours, the job becomes eligible from 08:00 the next day; a
            // setting of 0 makes it eligible at once.
            DateTime datetime = System.IO.File.GetLastWriteTime(jobInfoPath);
            DateTime dt = datetime.AddHours(GlobalVariablesModel.ReadOnlySettings.m_iDeleteReleasedJobTime);// add n hours at jobInfoPath
            if (DateTime.Compare(dt, DateTime.Now) <= 0)
            {
                bool bfailed = false;
                LoggerPSC.Default.Info(string.Format("BatchManagerModel.cs S0B004 {0}", jobId));
                // Once the delete is issued the method returns true, and the caller leaves this
                // job out of its list.
                WorkSpaceInstance.Instance.DeleteSuspendJob(jobId, jobInfoPath,backupNo, out bfailed,true);
                LoggerPSC.Default.Info(string.Format("BatchManagerModel.cs E0B004 {0}", jobId));
                result = true;
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// GetJobModelList
        /// </summary>
        /// <returns></returns>
        public List<BatchManagerModel> GetJobModelList(bool IsSelectFromConfig = false)
        {
            // Builds rows from local jobs only. Each job must pass the seven-argument DoJobDisplay
            // unless IsSelectFromConfig is true, which keeps every loaded job. Errors are logged
            // and the rows built so far are returned.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            var batchManagerModelList = new List<BatchManagerModel>();
            try
            {
                // Passing true lets the scan delete released jobs older than the configured hours
                // before any filtering.
                var suspendJobModelList = GetLocalJobBeanList(true);
                foreach (var suspendJobModel in suspendJobModelList)
                {
                    // Utilities.IsScanTerminal and the QC and index flags in settings decide which
                    // workflow states this terminal sees.
                    bool bLocalJobDisplay = DoJobDisplay(suspendJobModel.m_JobID, Utilities.IsScanTerminal(),
                                                         GlobalVariablesModel.settings.m_bQCTerminal, GlobalVariablesModel.settings.m_bIndexTerminal,
                                                         suspendJobModel.m_JobState, suspendJobModel.m_JobStatus, suspendJobModel.m_RedoType);
                    if (bLocalJobDisplay || IsSelectFromConfig)
                    {
                        // A job with any redo type is shown as EXCEPTION; this changes the loaded
                        // bean itself before conversion, so the row's JobStatus holds the
                        // EXCEPTION number.
                        if(suspendJobModel.m_RedoType!=SuspendJobBean.JOB_REDOTYPE.NONE)
                            suspendJobModel.m_JobStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
                        batchManagerModelList.Add(ConvertJobBeanToBatchManagerModel(suspendJobModel));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetSuspendJobList.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return batchManagerModelList;
        }

        /// <summary>
        /// Acquire the storage for employment&location server from job-list and normal folder in the local
        /// </summary>
        /// <returns></returns>
        public List<BatchManagerModel> GetJobModelListFromStorageServer(bool IsSelectFromConfig = false,bool uploadReleasedExJob=false,bool bDeleteSuspendJob= true)
        {
            // Builds rows from the storage server's job list merged with local jobs. Server jobs
            // come first and take precedence, and a local job is considered only when its ID is
            // not on the server. Besides reading, it may start re-uploads of released jobs with
            // upload exceptions when uploadReleasedExJob is true, and may delete local jobs that
            // uploaded successfully when bDeleteSuspendJob is true.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            var batchManagerModelList = new List<BatchManagerModel>();
            try
            {
                // The profile list is refreshed first because the FindIndex checks below test
                // local jobs against DocumentProfileList.
                Utilities.Instance.UpdateDocumentProfileList(true);

                // Add false state which is failed to connect to server.
                #region Add false state which is failed to connect to server.
                List<string> szJobListColl = new List<string>();
                bool bGetJobListFailed = false;
                List<SuspendJobBean> jobs = StorageProfileFunc.Instance.GetJobList(ref bGetJobListFailed);//Get information which is from storage server.

                // When the fetch fails the method returns before reading local jobs, so no local
                // job is shown, uploaded or deleted.
                if (bGetJobListFailed)
                {
                    LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return batchManagerModelList;
                }
                
                var jobLocals = GetLocalJobBeanList(false);// get information from local

                // [job-list] is better than [normal folder in the local]
                for (int i = 0; i < jobs.Count; i++)
                {
                    SuspendJobBean job = jobs[i];
                    // Every server ID is recorded whether or not that job is displayed, so a
                    // hidden server job still blocks its local copy below.
                    szJobListColl.Add(job.m_JobID);
                    // The ref call may rewrite the bean's state, status, redo type and remarks
                    // from its local XML, and the converted row shows those changes.
                    if (DoJobDisplay(Utilities.IsScanTerminal(), GlobalVariablesModel.settings.m_bQCTerminal,
                                     GlobalVariablesModel.settings.m_bIndexTerminal,
                                     job.m_JobState, job.m_JobStatus, uploadReleasedExJob,ref job) || IsSelectFromConfig)
                    {
                        batchManagerModelList.Add(ConvertJobBeanToBatchManagerModel(job));
                    }
                }
                
                // [normal folder in the local] are finded and convert from [exception list]'s information.
                for (int i = 0; i < jobLocals.Count; i++)
                {
                    SuspendJobBean jobInfo = jobLocals[i];
                    // -1 means the job's profile is no longer configured, which fails the first
                    // two branches below.
                    int index = GlobalVariablesModel.settings.DocumentProfileList.FindIndex(p => p.m_strDocumentXmlFileName == jobInfo.m_DocType);
                    // First branch: a local-only job with an upload exception. Released ones are
                    // re-uploaded and left out of the list when uploadReleasedExJob is true; all
                    // others are shown as EXCEPTION.
                    if (!szJobListColl.Contains(jobInfo.m_JobID) && jobInfo.m_bUploadExceptionOccured && index >= 0)
                        {
                            if (uploadReleasedExJob)
                            {
                                if (jobInfo.m_JobState == SuspendJobBean.JOB_STATE.RELEASED
                                    || jobInfo.m_JobState == SuspendJobBean.JOB_STATE.TEST_RELEASED)
                                {
                                    // UploadExJob starts the re-upload, and the job is not listed
                                    // this time.
                                    WorkSpaceInstance.Instance.UploadExJob(jobInfo.m_JobID, jobInfo.m_JobName, jobInfo.m_DocType);
                                    continue;
                                }
                            }
                            jobInfo.m_JobStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
                            batchManagerModelList.Add(ConvertJobBeanToBatchManagerModel(jobInfo));
                        }
                    else if (!szJobListColl.Contains(jobInfo.m_JobID) && jobInfo.m_RedoType != SuspendJobBean.JOB_REDOTYPE.NONE && index >= 0)
                    {
                        // Second branch: a local-only job without an upload exception but with a
                        // redo type is shown as EXCEPTION.
                        jobInfo.m_JobStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
                        batchManagerModelList.Add(ConvertJobBeanToBatchManagerModel(jobInfo));
                    }
                    else if (!szJobListColl.Contains(jobInfo.m_JobID) && !jobInfo.m_bUploadExceptionOccured && string.IsNullOrEmpty(App.mainWin.StatusJobRunningMessage.Text) && GlobalVariablesModel.GetJobWorkingCount() == 0)//Delete suspend job which has not UploadExceptionOccured.
                    {
                        // Third branch: a local-only job with no upload exception is deleted only
                        // when the status bar shows no running-job message, no job is working,
                        // bDeleteSuspendJob is true and the job records a successful upload; in
                        // every case it is left out of the list.
                        if (bDeleteSuspendJob && jobInfo.m_bDoUploadSucceed)
                        {
                            bGetJobListFailed = false;
                            LoggerPSC.Default.Info(string.Format("BatchManagerModel.cs S0B004 {0}", jobInfo.m_JobID));
                            WorkSpaceInstance.Instance.DeleteSuspendJob(jobInfo.m_JobID, SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobInfo.m_JobID), jobInfo.m_BackupNo, out bGetJobListFailed, true);
                            LoggerPSC.Default.Info(string.Format("BatchManagerModel.cs E0B004 {0}", jobInfo.m_JobID));
                        }
                    }
                }
                #endregion Add false state which is failed to connect to server.

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetJobModelListFromStorageSer.Error:{0}",
                    ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return batchManagerModelList;
        }

        /// <summary>
        /// DoJobDisplay
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="scanTerminal"></param>
        /// <param name="qcTerminal"></param>
        /// <param name="indexTerminal"></param>
        /// <param name="state"></param>
        /// <param name="status"></param>
        /// <param name="redoType"></param>
        /// <returns></returns>
        private bool DoJobDisplay(string jobId, bool scanTerminal, bool qcTerminal, bool indexTerminal, SuspendJobBean.JOB_STATE state, SuspendJobBean.JOB_STATUS status,SuspendJobBean.JOB_REDOTYPE redoType)
        {
            // Decides from the job's own data whether a local job appears. The role term is true
            // when the terminal's role matches the state or the job is released; the job is then
            // hidden by tempStatusOK or by being in a working list. E.g. a QC terminal, state
            // TEST_QC, status SUSPEND, not working: shown. The same job with status EXCEPTION and
            // redo type NONE: hidden.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool resJobDisplay = false;
            bool scanTerminalRes = scanTerminal && (state == SuspendJobBean.JOB_STATE.SCAN
                                    || state == SuspendJobBean.JOB_STATE.TEST_SCAN);
            bool qcTerminalRes = qcTerminal && (state == SuspendJobBean.JOB_STATE.QC
                                    || state == SuspendJobBean.JOB_STATE.TEST_QC);
            bool indexTerminalRes = indexTerminal && (state == SuspendJobBean.JOB_STATE.INDEX
                                    || state == SuspendJobBean.JOB_STATE.TEST_INDEX);
            bool jobRelease = (state == SuspendJobBean.JOB_STATE.RELEASED || state == SuspendJobBean.JOB_STATE.TEST_RELEASED);

            // Because || binds tighter than ?:, this equals scanTerminalRes || qcTerminalRes ||
            // indexTerminalRes || jobRelease.
            bool tempDiaplyScan = scanTerminalRes || qcTerminalRes
                                  || indexTerminalRes ? true : jobRelease;
            // True for STATUS_REDO or EXCEPTION with redo type NONE, and a true value hides the
            // job.
            bool tempStatusOK = (status == SuspendJobBean.JOB_STATUS.STATUS_REDO || status == SuspendJobBean.JOB_STATUS.EXCEPTION) && (redoType == SuspendJobBean.JOB_REDOTYPE.NONE);

            // A job currently being scanned or uploaded is never listed, whatever its state.
            bool isJobWorking = GlobalVariablesModel.IsWrokingJobExistInList(jobId, CommonFunc.PROCESS_TYPE.SCAN) || GlobalVariablesModel.IsWrokingJobExistInList(jobId, CommonFunc.PROCESS_TYPE.UPLOAD);


            resJobDisplay = tempDiaplyScan && !tempStatusOK && !isJobWorking;
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return resJobDisplay;
        }

        /// <summary>
        /// DoJobDisplay
        /// </summary>
        /// <param name="scanTerminal"></param>
        /// <param name="qcTerminal"></param>
        /// <param name="indexTerminal"></param>
        /// <param name="state"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private bool DoJobDisplay(bool scanTerminal, bool qcTerminal, bool indexTerminal, SuspendJobBean.JOB_STATE state, SuspendJobBean.JOB_STATUS status,bool uploadReleasedExJob,ref SuspendJobBean jobBean)
        {
            // Decides whether a server job appears and, through jobBean, merges in facts that only
            // the local XML records. The first gate is the role switch, and states not listed in
            // it leave the result false. For statuses other than STATUS_REDO, EXCEPTION and LOCKED
            // the role result is final; those three are checked against the local file below.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            
            bool resJobDisplay = false;
            switch (state)
            {
                case SuspendJobBean.JOB_STATE.SCAN:
                case SuspendJobBean.JOB_STATE.TEST_SCAN:
                    resJobDisplay = scanTerminal;
                    break;
                case SuspendJobBean.JOB_STATE.QC:
                case SuspendJobBean.JOB_STATE.TEST_QC:
                    resJobDisplay = qcTerminal;
                    break;
                case SuspendJobBean.JOB_STATE.INDEX:
                case SuspendJobBean.JOB_STATE.TEST_INDEX:
                    resJobDisplay = indexTerminal;
                    break;
                case SuspendJobBean.JOB_STATE.RELEASED:
                case SuspendJobBean.JOB_STATE.TEST_RELEASED:
                    resJobDisplay = true;
                    break;
            }

            if (resJobDisplay)
            {
                if(status == SuspendJobBean.JOB_STATUS.STATUS_REDO || status == SuspendJobBean.JOB_STATUS.EXCEPTION || status == SuspendJobBean.JOB_STATUS.LOCKED)
                {
                    // The local XML is found by job ID inside the share folder.
                    string jobInfoPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobBean.m_JobID);
                    SuspendJobBean tempJob = null;
                    // With no local file, or one that fails to load, tempJob stays null. The job is
                    // then shown only if it is locked.
                    if(File.Exists(jobInfoPath))
                    {
                        try
                        {
                            // A load failure is treated the same as a missing file.
                            tempJob = SuspendJobBeanManager.Instance.LoadJobBean(jobInfoPath);
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Debug("failed to load job Info:" + ex.Message);
                            tempJob = null;
                        }
                    }

                    bool uploadExOcc = tempJob != null ? tempJob.m_bUploadExceptionOccured : false;
                    if (uploadExOcc)
                    {
                        // A released job with an upload exception is re-uploaded when
                        // uploadReleasedExJob is true and then counts as having no exception, so
                        // it is hidden unless it is LOCKED or has a redo type.
                        if (uploadReleasedExJob
                            && (tempJob.m_JobState == SuspendJobBean.JOB_STATE.RELEASED
                                || tempJob.m_JobState == SuspendJobBean.JOB_STATE.TEST_RELEASED))
                        {
                            WorkSpaceInstance.Instance.UploadExJob(tempJob.m_JobID, tempJob.m_JobName,
                                                tempJob.m_DocType);
                            uploadExOcc = false;
                        }
                        else
                        {
                            // Otherwise the server bean takes the local released state, if any,
                            // along with EXCEPTION status, the exception flag and the local
                            // remarks.
                            if (tempJob.m_JobState == SuspendJobBean.JOB_STATE.RELEASED || tempJob.m_JobState == SuspendJobBean.JOB_STATE.TEST_RELEASED)
                            {
                                jobBean.m_JobState = tempJob.m_JobState;
                            }

                            jobBean.m_JobStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
                            jobBean.m_bUploadExceptionOccured = true;
                            jobBean.m_Remarks = tempJob.m_Remarks;
                        }
                    }

                    // Any redo type recorded locally also forces EXCEPTION and copies the redo
                    // type and remarks; this runs after the upload-exception step, and both copy
                    // from the same local file.
                    bool jobRedoenState = tempJob != null ? (tempJob.m_RedoType != SuspendJobBean.JOB_REDOTYPE.NONE) : false;
                    if (jobRedoenState)
                    {
                        if (tempJob.m_JobState == SuspendJobBean.JOB_STATE.RELEASED || tempJob.m_JobState == SuspendJobBean.JOB_STATE.TEST_RELEASED)
                        {
                            jobBean.m_JobState = tempJob.m_JobState;
                        }
                        jobBean.m_JobStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
                        jobBean.m_RedoType = tempJob.m_RedoType;
                        jobBean.m_Remarks = tempJob.m_Remarks;
                    }

                    // E.g. server status EXCEPTION with no local file: all three terms are false
                    // and the job is hidden; server status LOCKED with no local file: shown.
                    resJobDisplay = uploadExOcc || status == SuspendJobBean.JOB_STATUS.LOCKED || jobRedoenState;
                }
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return resJobDisplay;
        }

        /// <summary>
        /// ConvertJobBeanToBatchManagerModel
        /// </summary>
        /// <param name="jobInfo"></param>
        /// <returns></returns>
        private BatchManagerModel ConvertJobBeanToBatchManagerModel(SuspendJobBean jobInfo)
        {
            // Maps one job bean onto a new row. A null bean gives a row with every field at its
            // default. A failure part-way is logged and the row is still returned with the fields
            // set so far; a bad creation date is caught on its own, so later fields are still
            // filled.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            var batchManagerModel = new BatchManagerModel();

            try
            {
                if (jobInfo == null)
                {
                    LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return batchManagerModel;
                }


                // The ID is copied first, so even a row that fails later can still be matched to
                // its job.
                batchManagerModel.JobID = jobInfo.m_JobID;
                batchManagerModel.BackupNo = jobInfo.m_BackupNo;
                batchManagerModel.JobBatchName = jobInfo.m_JobName;
                // State and status are stored as their numeric values in text, e.g. a member with
                // value 3 becomes "3"; dicJobState and dicJobStatus parse this back with
                // Enum.Parse.
                batchManagerModel.JobState = Convert.ToInt32(jobInfo.m_JobState).ToString();
                batchManagerModel.JobStatus = Convert.ToInt32(jobInfo.m_JobStatus).ToString();
                batchManagerModel.JobLicenseNum = jobInfo.m_iCreateJobLicenseNum;

                string jobCreationDateTime = string.Empty;
                string jobCreationDate = string.Empty;
                try
                {
                    // m_CreationDate holds a tick count taken as UTC; a non-numeric value makes
                    // long.Parse throw and both date strings stay null.
                    DateTime dt = new DateTime(long.Parse(jobInfo.m_CreationDate), DateTimeKind.Utc);
                    WorldClock.TimeZoneInformation timeZoneInfo = WorldClock.TimeZoneInformation.CurrentTimeZone;
                    DateTime newDT;
                    // The WorldClock time zone is used when available; otherwise the system's
                    // local zone, looked up by its ID, converts the time.
                    if( timeZoneInfo != null )
                    {
                        newDT = timeZoneInfo.FromUniversalTime( dt );
                    }
                    else
                    {
                        newDT = TimeZoneInfo.ConvertTimeFromUtc( dt, TimeZoneInfo.FindSystemTimeZoneById( TimeZoneInfo.Local.Id ) );
                    }
                    jobCreationDate = newDT.ToShortDateString();
                    // A short time under five characters gets a leading space, e.g. "9:05" becomes
                    // " 9:05", so it lines up with "10:05" in the list.
                    if (newDT.ToShortTimeString().Length < 5)
                    {
                        jobCreationDateTime = " " + newDT.ToShortTimeString();
                    }
                    else
                    {
                        jobCreationDateTime = newDT.ToShortTimeString();
                    }
                    batchManagerModel.JobCreationDate = jobCreationDate + " " + jobCreationDateTime;
                    // This fixed year-first pattern sorts in time order when compared as text,
                    // unlike the display string.
                    batchManagerModel.JobLongCreationDate = newDT.ToString( "yyyy-MM-dd HH:mm:ss" );
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to ConvertCreationDate.ErrorCode:{0}", ex.Message));
                }
                batchManagerModel.JobOperator = jobInfo.m_Operator;
                batchManagerModel.JobRemarks = jobInfo.m_Remarks;
                // The path is rebuilt from the job ID and the current share folder rather than
                // read from the bean.
                batchManagerModel.JobInfoPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobInfo.m_JobID);
                batchManagerModel.JobStateRiviewing = jobInfo.m_JobState;

                batchManagerModel.JobDisplayMode = jobInfo.m_DisplayMode;
                // The row holds a value one higher than the bean's, e.g. 0 becomes 1.
                batchManagerModel.JobDisplaySharp = (int)jobInfo.m_DisplaySharp + 1;
                batchManagerModel.JobFilterMode = jobInfo.m_FilterMode;

                batchManagerModel.DocumentProfileName = jobInfo.m_DocType;
                // NeedToUploadAgain mirrors the upload-exception flag, which DoJobDisplay may
                // already have set on a server bean.
                batchManagerModel.NeedToUploadAgain = jobInfo.m_bUploadExceptionOccured;

                batchManagerModel.RedoType = jobInfo.m_RedoType;
                batchManagerModel.RedoInfo = jobInfo.m_RedoInfo;
                    
                batchManagerModel.ToolTipBatchNameKey = Strings.LabelBatchName + Strings.LabelColon;
                batchManagerModel.ToolTipBatchName = jobInfo.m_JobName;
                batchManagerModel.ToolTipProfileNameKey = Strings.ButtonWizardDocType + Strings.LabelColon;
                // The tooltip uses m_ProfileName, while DocumentProfileName holds the m_DocType
                // file name.
                batchManagerModel.ToolTipProfileName = jobInfo.m_ProfileName;
                batchManagerModel.ToolTipCreationDateKey = Strings.LabelCreationDate + Strings.LabelColon;
                // Copied after the date block, so it is null when the date could not be converted.
                batchManagerModel.ToolTipCreationDate = batchManagerModel.JobCreationDate;

               // HIGH shows the priority icon and NORMAL hides it; any other value shows the enum
               // name and leaves JobPriorityImageShow at default(Visibility), which is Visible.
               if (jobInfo.m_Priority == DocumentTypeBean.PROFILE_PRIORITY.HIGH)
                {
                    batchManagerModel.JobPriority = Strings.ConfigNameSetingDateRulesHigh;
                    batchManagerModel.JobPriorityImageShow = Visibility.Visible;
                }
                else if (jobInfo.m_Priority == DocumentTypeBean.PROFILE_PRIORITY.NORMAL)
                {
                    batchManagerModel.JobPriority = Strings.ConfigNameSetingDateRulesNormal;
                    batchManagerModel.JobPriorityImageShow = Visibility.Hidden;
                }
                else
                {
                    batchManagerModel.JobPriority = jobInfo.m_Priority.ToString();
                }
                batchManagerModel.JobSeparatorQC = jobInfo.m_bSeparatorQC;
                batchManagerModel.JobSkipIndex = jobInfo.SkipIndex;

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConvertJobBeanToBatchManagerModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return batchManagerModel;
        }

        /// <summary>
        /// set dataGridItem value
        /// </summary>
        /// <param name="model"></param>
        public void SetVM(BatchManagerModel model)
        {
            // Copies a row's display fields into this instance. BackupNo, NeedToUploadAgain,
            // RedoType, RedoInfo, JobLicenseNum, ProfilePriority and the tooltip key labels are
            // not copied. A null model throws on its first read, which is logged and leaves this
            // instance unchanged.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // These are auto-properties that raise no change notification, so bound views are
                // not told of the new values by this method.
                JobID = model.JobID;
                JobBatchName = model.JobBatchName;
                JobState = model.JobState;
                JobStatus = model.JobStatus;
                JobLongCreationDate = model.JobLongCreationDate;
                JobCreationDate = model.JobCreationDate;
                JobPriority = model.JobPriority;
                JobPriorityImageShow = model.JobPriorityImageShow;

                JobOperator = model.JobOperator;
                JobRemarks = model.JobRemarks;
                JobInfoPath = model.JobInfoPath;
                DocumentProfileName = model.DocumentProfileName;
                    
                // The tooltips take the batch name, profile file name and creation date, not the
                // source row's own tooltip fields.
                ToolTipBatchName = model.JobBatchName;
                ToolTipProfileName = model.DocumentProfileName;
                ToolTipCreationDate = model.JobCreationDate;
                JobStateRiviewing = model.JobStateRiviewing;

                JobDisplayMode = model.JobDisplayMode;
                JobDisplaySharp = model.JobDisplaySharp;
                JobFilterMode = model.JobFilterMode;
                JobSeparatorQC = model.JobSeparatorQC;
                JobSkipIndex = model.JobSkipIndex;

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetVM.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Acquire job state dictionary.
        /// </summary>
        public Dictionary<int, string> GetJobStateDic(SuspendJobBean.JOB_STATE strState)
        {
            // Builds the states a job in strState may be moved to, keyed by enum value, with test
            // states kept in their own set. It returns an empty dictionary when no configured
            // profile has DocumentProfileName as its XML file name, and null after any exception.
            // JobSeparatorQC and JobSkipIndex must already be set on this row.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var dicState = new Dictionary<int, string>();

                var documentProfileModelList = GlobalVariablesModel.settings.DocumentProfileList;
                var selectobj = documentProfileModelList.Where(s => s.m_strDocumentXmlFileName == DocumentProfileName).ToList();
                if (selectobj.Count <= 0)
                {
                    LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return dicState;
                }

                
                // SCAN and QC offer SCAN, plus QC when separator QC is on, plus INDEX when the
                // profile has fields and indexing is not skipped. E.g. SCAN with separator QC off,
                // 3 fields and skip off gives {SCAN, INDEX}; with 0 fields only {SCAN}.
                if (strState == SuspendJobBean.JOB_STATE.SCAN || strState == SuspendJobBean.JOB_STATE.QC)
                {
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.SCAN), Strings.LabelScan);
                    if (JobSeparatorQC)
                    {
                        dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.QC), Strings.LabelQC);
                    }
                    if (selectobj[0].m_iFieldCount > 0 && !JobSkipIndex)
                    {
                        dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.INDEX), Strings.LabelIndex);
                    }
                }
                else if (strState == SuspendJobBean.JOB_STATE.INDEX)
                {
                    // A job already at INDEX always keeps INDEX, whatever the field count or skip
                    // setting.
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.SCAN), Strings.LabelScan);
                    if (JobSeparatorQC)
                    {
                        dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.QC), Strings.LabelQC);
                    }
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.INDEX), Strings.LabelIndex);
                }
                else if (strState == SuspendJobBean.JOB_STATE.RELEASED)
                {
                    // A released job can only stay released.
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.RELEASED), Strings.LabelReleased);
                }
                else if (strState == SuspendJobBean.JOB_STATE.TEST_SCAN || strState == SuspendJobBean.JOB_STATE.TEST_QC)
                {
                    // The test states follow the same rules within the test set.
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_SCAN), Strings.LabelTestScan);
                    if (JobSeparatorQC)
                    {
                        dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_QC), Strings.LabelTestQC);
                    }
                    if (selectobj[0].m_iFieldCount > 0 && !JobSkipIndex)
                    {
                        dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_INDEX), Strings.LabelTestIndex);
                    }
                }
                else if (strState == SuspendJobBean.JOB_STATE.TEST_INDEX)
                {
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_SCAN), Strings.LabelTestScan);
                    if (JobSeparatorQC)
                    {
                        dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_QC), Strings.LabelTestQC);
                    }
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_INDEX), Strings.LabelTestIndex);
                }
                else if (strState == SuspendJobBean.JOB_STATE.TEST_RELEASED)
                {
                    dicState.Add(Convert.ToInt32(SuspendJobBean.JOB_STATE.TEST_RELEASED), Strings.LabelTestReleased);
                }
                // Any state not handled above gives an empty dictionary.
                LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return dicState;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetJobStateDic.ErrorCode:{0}", ex.Message));
                LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                // The dicJobState getter passes this null on to its binding.
                return null;
            }
        }

        /// <summary>
        /// Acquire job state dictionary.
        /// </summary>
        public Dictionary<int, string> GetJobStatusDic(SuspendJobBean.JOB_STATUS strStatus)
        {
            // Builds the statuses a job may be given from strStatus. EXCEPTION and SUSPEND offer
            // themselves plus WAITING when JobOperator is null or empty, else ASSIGNED; WAITING,
            // ASSIGNED and LOCKED offer only themselves. Any other status, STATUS_REDO included,
            // gives an empty dictionary.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var dicStatus = new Dictionary<int, string>();
                if (strStatus == SuspendJobBean.JOB_STATUS.EXCEPTION)
                {
                    dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.EXCEPTION), Strings.ReviewHeaderException);
                    // E.g. SUSPEND with no operator offers {SUSPEND, WAITING}; once an operator is
                    // set it offers {SUSPEND, ASSIGNED}.
                    if (string.IsNullOrEmpty(JobOperator))
                    {
                        dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING), Strings.LabelStateWaiting);
                    }
                    else
                    {
                        dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED), Strings.LabelStateAssigned);
                    }
                }
                else if (strStatus == SuspendJobBean.JOB_STATUS.SUSPEND)
                {
                    dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.SUSPEND), Strings.ReviewHeaderSuspend);
                    if (string.IsNullOrEmpty(JobOperator))
                    {
                        dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING), Strings.LabelStateWaiting);
                    }
                    else
                    {
                        dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED), Strings.LabelStateAssigned);
                    }
                }
                else if (strStatus == SuspendJobBean.JOB_STATUS.WAITING)
                {
                    dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.WAITING), Strings.LabelStateWaiting);
                }
                else if (strStatus == SuspendJobBean.JOB_STATUS.ASSIGNED)
                {
                    dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.ASSIGNED), Strings.LabelStateAssigned);
                }
                else if (strStatus == SuspendJobBean.JOB_STATUS.LOCKED)
                {
                    dicStatus.Add(Convert.ToInt32(SuspendJobBean.JOB_STATUS.LOCKED), Strings.LabelStateLocked);
                }
                LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return dicStatus;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetJobStatusDic.ErrorCode:{0}", ex.Message));
                LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                return null;
            }
        }

        /// <summary>
        /// Get priority
        /// </summary>
        private DataTable GetPriorityDic(Type enumType)
        {
            // Builds a table with Key, Value and IsShow columns from the members of enumType.
            // GetFields on an enum also returns the instance field that holds the value, which is
            // marked special-name, so the IsSpecialName test leaves only the declared members;
            // NONE is skipped as well.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            System.Reflection.FieldInfo[] value = enumType.GetFields();
            var dicPriority = new DataTable();
            try
            {
                dicPriority.Columns.Add("Key");
                dicPriority.Columns.Add("Value");
                dicPriority.Columns.Add("IsShow");
                foreach (System.Reflection.FieldInfo val in value)
                {
                    if (!val.IsSpecialName && val.Name != "NONE")
                    {
                        DataRow dataRow = dicPriority.NewRow();
                        // Key is the member's numeric value, read from its raw constant.
                        dataRow["Key"] = Convert.ToInt32(val.GetRawConstantValue());
                        // Only HIGH gets the high label and a visible icon; every other member,
                        // not just NORMAL, gets the normal label and a hidden icon.
                        if (val.Name == DocumentTypeBean.PROFILE_PRIORITY.HIGH.ToString())
                        {
                            dataRow["Value"] = Strings.ConfigNameSetingDateRulesHigh;
                            dataRow["IsShow"] = Visibility.Visible;
                        }
                        else
                        {
                            dataRow["Value"] = Strings.ConfigNameSetingDateRulesNormal;
                            dataRow["IsShow"] = Visibility.Hidden;
                        }
                        dicPriority.Rows.Add(dataRow);
                        // AcceptChanges marks the added rows unchanged, so the table carries no
                        // pending edits.
                        dicPriority.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetPriorityDic.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return dicPriority;
        }

        /// <summary>
        /// Get operator
        /// </summary>
        [DllImport("Netapi32.dll")]
        private extern static int NetApiBufferFree(IntPtr Buffer);
        /// <summary>
        /// Matches the Win32 USER_INFO_0 layout, a single pointer to a wide-character name that
        /// marshaling turns into a string; its marshaled size is one pointer, which is the step
        /// used to walk the buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct USER_INFO_0
        {
            public string Username;
        }
        /// <summary>
        /// NetUserEnum allocates the result buffer itself, and it is released with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll")]
        private extern static int NetUserEnum([MarshalAs(UnmanagedType.LPWStr)] string servername,
            int level, int filter, out IntPtr bufptr, int prefmaxlen, out int entriesread, out int totalentries,
            out int resume_handle);
        /// <summary>
        /// -1 asks NetUserEnum to return every entry in one buffer, and the filter limits the list
        /// to normal user accounts.
        /// </summary>
        const int MAX_PREFERRED_LENGTH = -1;
        const int FILTER_NORMAL_ACCOUNT = 0x0002;

        private DataTable GetOperatorDic()
        {
            // Lists this machine's normal user accounts as operator choices: a blank row with key
            // 0 first, then one row per account with keys 1 to n. If JobOperator is set and not
            // among them, it is appended as an extra row. With zero entries read or an exception,
            // the table has its columns but no rows.
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int dwEntriesRead, dwTotalEntries, dwResumeHandle;
            IntPtr pszBuf;
            var dicOperator = new DataTable();
            try
            {
                dicOperator.Columns.Add("Key");
                dicOperator.Columns.Add("Value");
                dicOperator.Columns.Add("IsShow");
                // A null server name enumerates the local computer, and level 0 returns only
                // account names; the method goes on dwEntriesRead alone.
                NetUserEnum(null, 0, FILTER_NORMAL_ACCOUNT, out pszBuf,
                    MAX_PREFERRED_LENGTH, out dwEntriesRead, out dwTotalEntries, out dwResumeHandle);
                if (dwEntriesRead > 0)
                {
                    var users = new USER_INFO_0[dwEntriesRead];
                    IntPtr iter = pszBuf;
                    DataRow dataRow = dicOperator.NewRow();
                    dataRow["Key"] = 0;
                    dataRow["Value"] = "";
                    dataRow["IsShow"] = true;
                    dicOperator.Rows.Add(dataRow);
                    for (int i = 0; i < dwEntriesRead; i++)
                    {
                        dataRow = dicOperator.NewRow();
                        dataRow["Key"] = i + 1;
                        users[i] = (USER_INFO_0)Marshal.PtrToStructure(iter, typeof(USER_INFO_0));
                        // Each entry takes one USER_INFO_0, so the pointer advances by its
                        // marshaled size, the pointer width, per entry.
                        iter = new IntPtr(iter.ToInt64() + Marshal.SizeOf(typeof(USER_INFO_0)));
                        dataRow["Value"] = users[i].Username;
                        dataRow["IsShow"] = true;
                        dicOperator.Rows.Add(dataRow);
                        dicOperator.AcceptChanges();
                    }
                    bool operatorIsAdd = false;
                    if (!string.IsNullOrEmpty(JobOperator))
                    {
                        for (int i = 0; i < dicOperator.Rows.Count; i++)
                        {
                            // Column 1 is Value; columns added without a type hold strings, so the
                            // operator name is compared as text, case-sensitively.
                            if (JobOperator.Equals(dicOperator.Rows[i][1]))
                            {
                                operatorIsAdd = true;
                                break;
                            }
                        }
                        if (!operatorIsAdd)
                        {
                            dataRow = dicOperator.NewRow();
                            // The key is the row count plus one, e.g. with 3 accounts the table
                            // has 4 rows, keys 0 to 3, and the added row gets key 5.
                            dataRow["Key"] = dicOperator.Rows.Count + 1;
                            dataRow["Value"] = JobOperator;
                            dataRow["IsShow"] = true;
                            dicOperator.Rows.Add(dataRow);
                        }
                    }

                    // The buffer is freed after every name has been copied into managed strings.
                    NetApiBufferFree(pszBuf);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetOperatorDic.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("BatchManagerModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return dicOperator;
        }
    }

}
