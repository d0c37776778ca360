/*
 * Accepts job release and suspend requests from service clients and keeps ReleaseQueue and
 * SuspendQueue in step with them. The Check methods capture the caller's callback channel and then
 * enqueue a job. The Notify methods remove a job. Both kinds of change are posted to the main
 * window's dispatcher, so queue updates from these methods run on that one thread.
 * IsJobIdInReleaseQueue is the exception: it reads the release queue directly on the calling
 * thread.
 */
using System;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Control.Model;
using TELDANEX.AlnoRix.Capture.Control.QueueManager;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Control.Services
{
    public class ControlImplementation : IControl
    {
        private MainWindow MainWin
        {
            get { return App.MainWin; }
        }
        #region IControl's Member

        /// <summary>
        /// Returns true without doing any other work.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        public void CheckReleaseJobExecState(string jobID, string profileName,CommonTool.JOB_PRIORITY jobPriority, string clientId)
        {
            // The channel must be taken here, before BeginInvoke. OperationContext.Current belongs
            // to the thread handling the incoming call and would not be available inside the
            // dispatcher action.
            IControlEvent contrlCB = GetCallBackChannel();

            // With no callback channel the request is dropped: nothing is queued and the caller
            // gets no error.
            if (null == contrlCB)
            {
                return;
            }

            // BeginInvoke returns at once, so the caller never sees the outcome. Any enqueue
            // failure is only logged.
            App.MainWin.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        ReleaseJobInfo newJob = new ReleaseJobInfo(jobID, jobID, profileName, clientId, contrlCB);
                        newJob.JobPriority = jobPriority;

                        ReleaseQueue.Instance.Enqueue(newJob);

                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to CheckReleaseJobExecState.Error:{0},JobID = {1}", ex.Message, jobID));
                    }
                    // This line runs after the try/catch, so it is logged whether the enqueue
                    // succeeded or failed.
                    LoggerPSC.Default.Info(string.Format("ControlImplementation.cs P0F008 {0}", jobID));
                }));
        }

        public void NotifyJobReleased(string jobID, string profileName)
        {
            App.MainWin.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // A release job is matched by both its job ID and its profile name.
                        ReleaseQueue.Instance.RemoveJob(jobID, profileName);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to NotifyJobReleased.Error:{0},JobID = {1}", ex.Message, jobID));
                    }
                }));
        }

        public void CheckSuspendJobExecState(string jobID, bool isGetOcrBarCodeField, SuspendJobBean.JOB_STATE state, bool isNewJob)
        {
            IControlEvent contrlCB = GetCallBackChannel();
            if (null == contrlCB)
            {
                return;
            }

            // This posts to the same dispatcher as the release path, so suspend-queue changes from
            // these methods are serialised with release-queue changes.
            App.MainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    SuspendJobInfo newJob = new SuspendJobInfo(jobID, jobID, isGetOcrBarCodeField, isNewJob, state, contrlCB);

                    SuspendQueue.Instance.Enqueue(newJob);

                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CheckSuspendJobExecState.Error:{0},JobID = {1}", ex.Message, jobID));
                }
            }));
        }

        public void NotifyJobSuspended(string jobID)
        {
            App.MainWin.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // A suspended job is matched by its job ID alone.
                        SuspendQueue.Instance.RemoveJob(jobID);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to NotifyJobSuspended.Error:{0},JobID = {1}", ex.Message, jobID));
                    }
                }));
        }

        public bool IsJobIdInReleaseQueue(string jobId,string profileName)
        {
            // This answer can miss Check requests whose enqueue is still waiting on the
            // dispatcher.
            return ReleaseQueue.Instance.IsExistInQueue(jobId, profileName);
        }

        #endregion
        #region Private function
        /// <summary>
        /// Returns null instead of throwing when no channel can be obtained, for example when
        /// OperationContext.Current is null. Callers treat null as a reason to skip the request.
        /// </summary>
        private IControlEvent GetCallBackChannel()
        {
            LoggerPSC.Default.Debug(string.Format("ControlImplementation.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                return OperationContext.Current.GetCallbackChannel<IControlEvent>();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetCallBackChannel.Error:{0}",ex.Message));
                return null;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ControlImplementation.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }
        #endregion
    }
}
