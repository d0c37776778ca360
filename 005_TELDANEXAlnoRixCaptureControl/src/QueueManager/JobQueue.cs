using System;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Control.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Control.QueueManager
{
    /// <summary>
    /// Runs the queued jobs one at a time: the first waiting job is told to go when none is
    /// running, and the running job stays in the queue until its client reports it done or,
    /// asked by CheckRunningJob, answers that it is done.
    /// </summary>
    /// <typeparam name="T">job type</typeparam>
    public abstract class JobQueue<T> where T : JobInfo
    {
        private readonly object syncRoot = new object();

        /// <summary>
        /// Waiting jobs in the order they go: by priority, then in order of arrival
        /// </summary>
        private readonly List<T> waitingJobs = new List<T>();

        /// <summary>
        /// The job whose client was told to go
        /// </summary>
        private T runningJob = null;

        /// <summary>
        /// Adds a job behind the waiting jobs of the same or higher priority, and starts it if
        /// nothing is running.
        /// </summary>
        /// <param name="job">job</param>
        public void Enqueue(T job)
        {
            lock (syncRoot)
            {
                int index = waitingJobs.FindLastIndex(waiting => waiting.JobPriority <= job.JobPriority) + 1;
                waitingJobs.Insert(index, job);
                StartNextJob();
            }
        }

        /// <summary>
        /// Removes the matching jobs; when the running job is one of them, the next one starts.
        /// </summary>
        /// <param name="match">condition</param>
        protected void Remove(Predicate<T> match)
        {
            lock (syncRoot)
            {
                waitingJobs.RemoveAll(match);
                if (runningJob != null && match(runningJob))
                {
                    runningJob = null;
                    StartNextJob();
                }
            }
        }

        /// <summary>
        /// Whether a matching job waits or runs.
        /// </summary>
        /// <param name="match">condition</param>
        /// <returns>true if found</returns>
        protected bool Exists(Predicate<T> match)
        {
            lock (syncRoot)
            {
                return (runningJob != null && match(runningJob)) || waitingJobs.Exists(match);
            }
        }

        /// <summary>
        /// Asks the client of the running job whether it is done; a done job, or one whose client
        /// cannot be reached, leaves the queue and the next one starts. Called on the main
        /// window's timer.
        /// </summary>
        public void CheckRunningJob()
        {
            lock (syncRoot)
            {
                try
                {
                    if (runningJob == null || !runningJob.IsDone())
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to CheckRunningJob.Error:{0},JobID = {1}", ex.Message, runningJob.JobID));
                }
                LoggerPSC.Default.Info(string.Format("{0} end job. JobID = {1}", GetType().Name, runningJob.JobID));
                runningJob = null;
                StartNextJob();
            }
        }

        /// <summary>
        /// Tells the client of the first waiting job to go; a client that cannot be reached loses
        /// its job and the next one is tried.
        /// </summary>
        private void StartNextJob()
        {
            while (runningJob == null && waitingJobs.Count > 0)
            {
                runningJob = waitingJobs[0];
                waitingJobs.RemoveAt(0);
                try
                {
                    LoggerPSC.Default.Info(string.Format("{0} start job. JobID = {1}", GetType().Name, runningJob.JobID));
                    runningJob.Start();
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to StartNextJob.Error:{0},JobID = {1}", ex.Message, runningJob.JobID));
                    runningJob = null;
                }
            }
        }
    }
}
