/*
 * Runs one recovery pass over capture jobs: it sets up logging, loads settings and the job work
 * folder, parses the first command-line argument, then either lists jobs or resets their statuses.
 * Init must come before parsing and clearing, because later calls read the work folder it sets. A
 * nonzero parse code or an exception is only logged, not returned as an exit code.
 */
using System;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.RecoveryTool
{
    class Program
    {
        /// <summary>
        /// Main method
        /// </summary>
        /// <param name="args">Command line arguments.</param>
        static void Main(string[] args)
        {
            LoggerPSC.Init(CommonFunc.LOG_HEADER_RECOVERTTOOL);
            LoggerPSC.Default.Debug(string.Format("Main.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool isAllJob = false;
            bool doListAllJob = false;
            try
            {
                RecoveryFunc.Init();
                string[] jobId;
                SuspendJobBean.JOB_STATUS[] srcStatus;
                // srcStatus lists the statuses eligible for reset: LOCKED always, plus ASSIGNED
                // and SUSPEND with "/p".
                int statuCode = RecoveryFunc.AnalyzeCMD(args, out isAllJob, out doListAllJob, out jobId, out srcStatus);
                if (statuCode == RecoveryFunc.NO_ERR)
                {
                    if (doListAllJob)
                    {
                        RecoveryFunc.PrintJobStatus();
                    }
                    else
                    {
                        // With "/a", jobId is empty and Clear takes its job IDs from the work
                        // folder's subdirectories instead.
                        RecoveryFunc.Clear(isAllJob, jobId, srcStatus);
                    }
                }
                else
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Perform recovery operations.ERROR_CODE:{0}", statuCode));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Perform recovery operations.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("Main.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
