using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;

namespace TELDANEX.AlnoRix.Capture.Control.Model
{
    /// <summary>
    /// A job that a client asked the control process to run, waiting in or running from a queue.
    /// </summary>
    public abstract class JobInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobKey">key the job is queued under</param>
        /// <param name="jobID">job ID</param>
        /// <param name="callBack">the client's callback channel</param>
        protected JobInfo(string jobKey, string jobID, IControlEvent callBack)
        {
            this.JobKey = jobKey;
            this.JobID = jobID;
            this.CallBack = callBack;
            this.JobPriority = CommonTool.JOB_PRIORITY.NORMAL;
        }

        /// <summary>
        /// Key the job is queued under
        /// </summary>
        public string JobKey { get; private set; }

        /// <summary>
        /// Job ID
        /// </summary>
        public string JobID { get; private set; }

        /// <summary>
        /// The client's callback channel
        /// </summary>
        public IControlEvent CallBack { get; private set; }

        /// <summary>
        /// HIGH jobs go before NORMAL ones
        /// </summary>
        public CommonTool.JOB_PRIORITY JobPriority { get; set; }

        /// <summary>
        /// Tells the client that its job may go.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Asks the client whether the job is done: its call came and it no longer executes.
        /// </summary>
        /// <returns>true if done</returns>
        public abstract bool IsDone();
    }
}
