using TELDANEX.AlnoRix.Capture.Control.Model;

namespace TELDANEX.AlnoRix.Capture.Control.QueueManager
{
    /// <summary>
    /// Queue of the jobs waiting to be released
    /// </summary>
    public class ReleaseQueue : JobQueue<ReleaseJobInfo>
    {
        private static readonly ReleaseQueue instance = new ReleaseQueue();

        /// <summary>
        /// Singleton
        /// </summary>
        public static ReleaseQueue Instance
        {
            get { return instance; }
        }

        private ReleaseQueue()
        {
        }

        /// <summary>
        /// Removes the job once its client reports it released (or gives it up).
        /// </summary>
        /// <param name="jobID">job ID</param>
        /// <param name="profileName">profile name</param>
        public void RemoveJob(string jobID, string profileName)
        {
            Remove(job => job.JobID == jobID && job.ProfileName == profileName);
        }

        /// <summary>
        /// Whether the job waits or is being released.
        /// </summary>
        /// <param name="jobID">job ID</param>
        /// <param name="profileName">profile name</param>
        /// <returns>true if in the queue</returns>
        public bool IsExistInQueue(string jobID, string profileName)
        {
            return Exists(job => job.JobID == jobID && job.ProfileName == profileName);
        }
    }
}
