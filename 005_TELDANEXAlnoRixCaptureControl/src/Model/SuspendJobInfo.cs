using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Control.Model
{
    /// <summary>
    /// A suspend job in the suspend queue
    /// </summary>
    public class SuspendJobInfo : JobInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobKey">key the job is queued under</param>
        /// <param name="jobID">job ID</param>
        /// <param name="isGetOcrBarCodeField">whether the OCR and barcode fields are read</param>
        /// <param name="isNewJob">whether the job is new</param>
        /// <param name="state">state of the job before the suspend</param>
        /// <param name="callBack">the client's callback channel</param>
        public SuspendJobInfo(string jobKey, string jobID, bool isGetOcrBarCodeField, bool isNewJob, SuspendJobBean.JOB_STATE state, IControlEvent callBack)
            : base(jobKey, jobID, callBack)
        {
            this.IsGetOcrBarCodeField = isGetOcrBarCodeField;
            this.IsNewJob = isNewJob;
            this.State = state;
        }

        /// <summary>
        /// Whether the OCR and barcode fields are read
        /// </summary>
        public bool IsGetOcrBarCodeField { get; private set; }

        /// <summary>
        /// Whether the job is new
        /// </summary>
        public bool IsNewJob { get; private set; }

        /// <summary>
        /// State of the job before the suspend
        /// </summary>
        public SuspendJobBean.JOB_STATE State { get; private set; }

        /// <summary>
        /// Tells the client to suspend the job.
        /// </summary>
        public override void Start()
        {
            this.CallBack.OnJobSuspend(this.JobID, this.IsGetOcrBarCodeField, this.State, this.IsNewJob);
        }

        /// <summary>
        /// Asks the client whether the suspend of the job was called and is no longer executing,
        /// the call first.
        /// </summary>
        /// <returns>true if done</returns>
        public override bool IsDone()
        {
            return this.CallBack.CheckSuspendCallSuccess(this.JobID) && !this.CallBack.GetSuspendCurrentState();
        }
    }
}
