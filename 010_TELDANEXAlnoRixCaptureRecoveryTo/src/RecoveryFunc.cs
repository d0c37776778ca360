using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.RecoveryTool
{
    /// <summary>
    /// Command-line recovery for jobs in the shared work folder. Init must run first, because the
    /// other methods build job paths from the folder it sets.
    /// </summary>
    public class RecoveryFunc
    {
        public const string ARG_SPECIFIC_JOB = "/p";//Executive mode identifier
        public const string ARG_ALL_JOB = "/a";//Executive mode identifier
        public const string ARG_LIST_JOB_STATUS = "/l";//Executive mode identifier

        public const int NO_ERR = 0;//normal
        #region Private Member
        private static PSCSettings settings = null; //Setting information
        private static string jobWorkFolder = string.Empty;//Work folder
        #endregion

        #region Public Method

        /// <summary>
        /// Analyze start-up arguments
        /// </summary>
        /// <param name="args">the array of arguments</param>
        /// <param name="isAllJob">Whether option is all job</param>
        /// <param name="jobId">JobId lsit</param>
        /// <param name="srcStatus">Job state list after change.</param>
        /// <returns>Status code of command line. A normal end is zero. An abnormal end is other than zero.10055,10056,10057,10058,10059 is reserved value.</returns>
        public static int AnalyzeCMD(string[] args, out bool isAllJob, out bool doListAllJob, out string[] jobId, out SuspendJobBean.JOB_STATUS[] srcStatus)
        {
            // Entry and exit of every method are logged at debug level, so a run can be traced
            // through the log.
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            List<string> lstJobId = new List<string>();
            List<SuspendJobBean.JOB_STATUS> listrcStatus = new List<SuspendJobBean.JOB_STATUS>();
            //Locked jobs are cleared by default.
            listrcStatus.Add(SuspendJobBean.JOB_STATUS.LOCKED);
            isAllJob = false;
            doListAllJob = false;
            // The first argument has the form "/x:value". The switch before the colon picks the
            // mode, and the part after it is the first job ID.
            var splitCharacters = new[] { ':' };
            int returnCode = NO_ERR;
            // With no arguments at all there is no mode to run, so this is reported as 10058.
            if (args.Length < 1)
            {
                returnCode = 10058;
            }
            else
            {
                // RemoveEmptyEntries drops empty pieces, so "/p::J1" splits the same way as
                // "/p:J1".
                var spCmdLineInput = args[0].Split(splitCharacters, StringSplitOptions.RemoveEmptyEntries);
                // Matching is case-insensitive, so "/P" and "/p" select the same mode.
                switch (spCmdLineInput[0].ToLower())
                {
                    case ARG_SPECIFIC_JOB:
                        //Validate input param
                        if (!isAllJob && !doListAllJob)
                        {
                            // Choosing specific jobs widens the statuses that Clear resets from
                            // Locked alone to Locked, Running and Suspended.
                            listrcStatus.Add(SuspendJobBean.JOB_STATUS.ASSIGNED);
                            listrcStatus.Add(SuspendJobBean.JOB_STATUS.SUSPEND);
                            // For example, "/p:J1 J2 J3" yields the job IDs J1, J2 and J3.
                            returnCode = spCmdLineInput.Length > 1 ? AnalyzeSpecificJobArg(spCmdLineInput[1], args, ref lstJobId) : 10055;
                        }
                        else
                        {
                            returnCode = 10057;
                        }
                        break;
                    case ARG_ALL_JOB:
                        //Validate input param
                        if (lstJobId.Count != 0 || doListAllJob)
                        {
                            returnCode = 10057;
                        }
                        else
                        {
                            // In all-jobs mode the status list stays Locked only. Clear then
                            // resets just the locked jobs it finds in the work folder.
                            isAllJob = true;
                        }
                        break;
                    case ARG_LIST_JOB_STATUS:
                        //Validate input param
                        if (lstJobId.Count == 0 && !isAllJob)
                        {
                            // In list mode the status list is not used, because Main prints
                            // instead of clearing.
                            doListAllJob = true;
                        }
                        break;
                    default:
                        returnCode = 10058;
                        break;
                }
            }
            // The out arrays are always assigned, even on error. Main reads them only when the
            // return code is NO_ERR.
            jobId = lstJobId.ToArray();
            srcStatus = listrcStatus.ToArray();
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return returnCode;
        }

        /// <summary>
        /// Print job status list
        /// </summary>
        public static void PrintJobStatus()
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Only job folders that contain a job XML file are listed.
            List<SuspendJobBean> lstJobInfo = GetJobBeanLst();

            foreach (SuspendJobBean bean in lstJobInfo)
            {
                // Jobs in any other status are already finished or waiting, so they are not shown.
                if (bean.m_JobStatus == SuspendJobBean.JOB_STATUS.LOCKED
                    || bean.m_JobStatus == SuspendJobBean.JOB_STATUS.ASSIGNED
                    || bean.m_JobStatus == SuspendJobBean.JOB_STATUS.SUSPEND)
                {
                    Print(bean);
                }
            }

            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Print and display job status
        /// </summary>
        /// <param name="bean">job</param>
        private static void Print(SuspendJobBean bean)
        {
            // Each line shows the ID, name and raw enum name, separated by tabs, followed by a
            // blank line.
            Console.WriteLine(string.Format("{0}\t {1}\t {2}.\r\n", bean.m_JobID, bean.m_JobName, bean.m_JobStatus.ToString()));
         }

        /// <summary>
        /// Get state name
        /// </summary>
        /// <param name="status">state</param>
        /// <returns>state name</returns>
        private static string GetStatusString(SuspendJobBean.JOB_STATUS status)
        {
            string name = string.Empty;
            switch (status)
            {
                case SuspendJobBean.JOB_STATUS.LOCKED:
                    name = Properties.Strings.LabelStateLocked;
                    break;
                default:
                    name = status.ToString();
                    break;
            }
            return name;
        }

        /// <summary>
        /// Clear method
        /// </summary>
        /// <param name="isAllJob">Whether to clear all</param>
        /// <param name="jobIdLst">job ID</param>
        /// <param name="srcStatus">job status</param>
        public static void Clear(bool isAllJob, string[] jobIdLst, SuspendJobBean.JOB_STATUS[] srcStatus)
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // The ID list from the command line is replaced, so in all-jobs mode every subfolder
            // of the work folder is checked.
            if (isAllJob)
            {
                jobIdLst = GetJobIdLst().ToArray();
            }

            foreach (string jobId in jobIdLst)
            {
                string jobXMLPath = SuspendJobBeanManager.Instance.GetJobXMLPath(jobWorkFolder, jobId);

                // An ID with no job file, whether mistyped or already removed, is skipped silently
                // and is not treated as an error.
                if (!File.Exists(jobXMLPath))
                {
                    continue;
                }

                SuspendJobBean bean = SuspendJobBeanManager.Instance.LoadJobBean(jobXMLPath);

                // A job is rewritten only if its current status is in srcStatus, so jobs in other
                // states are left untouched.
                if (srcStatus.Contains(bean.m_JobStatus))
                {
                    // The new status is stored as the enum's integer value in the JobStatus node.
                    SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(jobWorkFolder, jobId, "JobStatus", ((int)GetChangedStatus(bean)).ToString());
                }
            }

            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Initialization method
        /// </summary>
        public static void Init()
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            //Read setting.xml
            settings = PSCSettingsManager.Instance.LoadPSCSettings("");

            //Settings information If no Work folder, use the following default folder.
            if (string.IsNullOrEmpty(settings.m_strStorageSeverWorkFolder))
            {
                // When no storage work folder is configured, the settings directory is used as the
                // base instead.
                settings.m_strStorageSeverWorkFolder = CommonFunc.SettingFilesDirectory;//Get setting folder
            }
            // Jobs live one per subfolder under "Work", and each subfolder name is the job ID.
            jobWorkFolder = Path.Combine(settings.m_strStorageSeverWorkFolder, "Work");
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Private Method

        /// <summary>
        /// To get the state after the destination change
        /// </summary>
        /// <param name="bean">job information</param>
        /// <returns>State after change</returns>
        private static SuspendJobBean.JOB_STATUS GetChangedStatus(SuspendJobBean bean)
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Jobs with no operator recorded go back to Wait so they are picked up again.
            SuspendJobBean.JOB_STATUS changedStatus = SuspendJobBean.JOB_STATUS.WAITING;

            //If there is an operator ID, the job is aborted.
            if (!string.IsNullOrEmpty(bean.m_Operator))
            {
                changedStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
            }

            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return changedStatus;
        }

        /// <summary>
        /// Get the job list
        /// </summary>
        /// <returns>job list</returns>
        private static List<SuspendJobBean> GetJobBeanLst()
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            List<SuspendJobBean> lstSuspendJobInfo = new List<SuspendJobBean>();
            List<string> lstAllJobID = GetJobIdLst();

            foreach (string strJobID in lstAllJobID)
            {
                string jobXMLPath = SuspendJobBeanManager.Instance.GetJobXMLPath(jobWorkFolder, strJobID);

                if (!File.Exists(jobXMLPath))
                {
                    continue;
                }

                SuspendJobBean bean = SuspendJobBeanManager.Instance.LoadJobBean(jobXMLPath);

                lstSuspendJobInfo.Add(bean);

            }
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return lstSuspendJobInfo;
        }

        /// <summary>
        /// Gets the Job_ID list in the work folder.
        /// </summary>
        /// <returns>job ID list</returns>
        private static List<string> GetJobIdLst()
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            List<string> retLst = new List<string>();
            List<string> jobDirectoryPath = new List<string>();
            // If the folder is missing or Init has not run, the list comes back empty, so Clear
            // and PrintJobStatus do nothing.
            if (!string.IsNullOrEmpty(jobWorkFolder) && Directory.Exists(jobWorkFolder))
            {
                jobDirectoryPath.AddRange(Directory.GetDirectories(jobWorkFolder));
            }
            foreach (string path in jobDirectoryPath)
            {
                // GetFileName on a directory path returns its last segment, which is the job ID.
                retLst.Add(Path.GetFileName(path));
            }
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return retLst;
        }


        /// <summary>
        /// Analyze the input arguments ( job target )
        /// </summary>
        /// <param name="firstArg">Second input argument</param>
        /// <param name="args">job input arguments</param>
        /// <param name="jobId">added job</param>
        /// <returns>Status code of returns command line.A normal end is zero. An abnormal end is other than zero.10055,10056,10057,10058,10059 is reserved value.</returns>
        private static int AnalyzeSpecificJobArg(string firstArg, string[] args, ref List<string> jobId)
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            int returnCode = 0;
            // The ID taken from after the colon is added first. Every following argument is added
            // as a further job ID, with no checks and duplicates kept.
            jobId.Add(firstArg);
            // When this is called from AnalyzeCMD, args holds at least one element, so this branch
            // is taken there.
            if (args.Length > 0)
            {
                for (int i = 1; i < args.Length; i++)
                {
                    jobId.Add(args[i]);
                }
            }
            else
            {
                returnCode = 10055;
            }
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return returnCode;
        }

        /// <summary>
        /// Analyze status arguments
        /// </summary>
        /// <param name="args">the array of arguments</param>
        /// <param name="statusLst">Status job list</param>
        /// <returns>Status code of returns command line.A normal end is zero. An abnormal end is other than zero.10055,10056,10057,10058,10059 is reserved value.</returns>
        private static int AnalyzeSpecificStatusArg(string[] args, ref List<SuspendJobBean.JOB_STATUS> statusLst)
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int returnCode = 0;
            // Exactly two arguments are expected. The second is a string of letters drawn from R,
            // L and S.
            if (args.Length == 2)
            {
                if (args[1].ToUpper().Contains('R')) statusLst.Add(SuspendJobBean.JOB_STATUS.ASSIGNED);
                if (args[1].ToUpper().Contains('L')) statusLst.Add(SuspendJobBean.JOB_STATUS.LOCKED);
                if (args[1].ToUpper().Contains('S')) statusLst.Add(SuspendJobBean.JOB_STATUS.SUSPEND);

                // Each matching letter adds one status. A letter count that differs from the added
                // count, such as "RX" or "RR", is rejected with 10056.
                if (args[1].Length != statusLst.Count)
                {
                    returnCode = 10056;
                }
            }
            else
            {
                returnCode = 10056;
            }
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return returnCode;
        }

        /// <summary>
        /// Analyze arguments after state change
        /// </summary>
        /// <param name="args">the array of arguments</param>
        /// <param name="status">Status after job state change</param>
        /// <returns>Status code of returns commnad line.A normal end is zero. An abnormal end is other than zero.10055,10056,10057,10058,10059 is reserved value.</returns>
        private static int AnalyzeDstStatusArg(string[] args, ref SuspendJobBean.JOB_STATUS status)
        {
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int returnCode = 0;
            if (args.Length == 2)
            {
                // Only a single letter is accepted: A for Aborted or W for Wait, in either case.
                // Anything else returns 10059 and leaves status unchanged.
                if (args[1].Length == 1)
                {
                    switch (args[1].ToUpper())
                    {
                        case "A":
                            status = SuspendJobBean.JOB_STATUS.EXCEPTION;
                            break;
                        case "W":
                            status = SuspendJobBean.JOB_STATUS.WAITING;
                            break;
                        default:
                            returnCode = 10059;
                            break;
                    }
                }
                else
                {
                    returnCode = 10059;
                }
            }
            else
            {
                returnCode = 10059;
            }
            LoggerPSC.Default.Debug(string.Format("RecoveryFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return returnCode;
        }


        #endregion
    }
}
