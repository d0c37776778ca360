using TELDANEX.AlnoRix.Capture.Control.Model;

namespace TELDANEX.AlnoRix.Capture.Control.QueueManager
{
    /// <summary>
    /// Queue of the jobs waiting to be suspended
    /// </summary>
    public class SuspendQueue : JobQueue<SuspendJobInfo>
    {
        private static readonly SuspendQueue instance = new SuspendQueue();

        /// <summary>
        /// Singleton
        /// </summary>
        public static SuspendQueue Instance
        {
            get { return instance; }
        }

        private SuspendQueue()
        {
        }

        /// <summary>
        /// Removes the job once its client reports it suspended.
        /// </summary>
        /// <param name="jobID">job ID</param>
        public void RemoveJob(string jobID)
        {
            Remove(job => job.JobID == jobID);
        }
    }
}
