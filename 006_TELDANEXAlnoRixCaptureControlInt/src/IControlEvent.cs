using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
namespace TELDANEX.AlnoRix.Capture.Control.Interface
{
    /// <summary>
    /// Definition of methods in IControlEvent
    /// </summary>
    public interface IControlEvent
    {
        /// <summary>
        /// Call OnJobRelease method in Control Client
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnJobRelease(string jobID, string profileName);

        /// <summary>
        /// Call OnJobSuspend method in Control Client
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnJobSuspend(string jobID, bool isGetOcrBarCodeField, SuspendJobBean.JOB_STATE state, bool isNewJob);

        /// <summary>
        /// Call GetReleaseCurrentState method in Control Client
        /// </summary>
        [OperationContract]
        bool GetReleaseCurrentState();

        /// <summary>
        /// Call CheckReleaseCallSuccess method in Control Client
        /// </summary>
        [OperationContract]
        bool CheckReleaseCallSuccess(string jobId);

        /// <summary>
        /// Call GetSuspendCurrentState method in Control Client
        /// </summary>
        [OperationContract]
        bool GetSuspendCurrentState();

        /// <summary>
        /// Call CheckSuspendCallSuccess method in Control Client
        /// </summary>
        [OperationContract]
        bool CheckSuspendCallSuccess(string jobId);
    }
}
