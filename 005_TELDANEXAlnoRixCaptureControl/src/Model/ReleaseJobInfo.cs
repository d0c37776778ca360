using TELDANEX.AlnoRix.Capture.Control.Interface;

namespace TELDANEX.AlnoRix.Capture.Control.Model
{
    /// <summary>
    /// A release job in the release queue
    /// </summary>
    public class ReleaseJobInfo : JobInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobKey">key the job is queued under</param>
        /// <param name="jobID">job ID</param>
        /// <param name="profileName">profile the job is released with</param>
        /// <param name="clientId">ID of the client that asked</param>
        /// <param name="callBack">the client's callback channel</param>
        public ReleaseJobInfo(string jobKey, string jobID, string profileName, string clientId, IControlEvent callBack)
            : base(jobKey, jobID, callBack)
        {
            this.ProfileName = profileName;
            this.ClientId = clientId;
        }

        /// <summary>
        /// Profile the job is released with
        /// </summary>
        public string ProfileName { get; private set; }

        /// <summary>
        /// ID of the client that asked
        /// </summary>
        public string ClientId { get; private set; }

        /// <summary>
        /// Tells the client to release the job.
        /// </summary>
        public override void Start()
        {
            this.CallBack.OnJobRelease(this.JobID, this.ProfileName);
        }

        /// <summary>
        /// Asks the client whether the release of the job was called and is no longer executing.
        /// The call is asked first, so a release that starts between the two answers is not
        /// taken for done.
        /// </summary>
        /// <returns>true if done</returns>
        public override bool IsDone()
        {
            return this.CallBack.CheckReleaseCallSuccess(this.JobID) && !this.CallBack.GetReleaseCurrentState();
        }
    }
}
