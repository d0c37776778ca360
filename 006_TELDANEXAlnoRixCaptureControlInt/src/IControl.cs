using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
namespace TELDANEX.AlnoRix.Capture.Control.Interface
{
    /// <summary>
    /// Definition of methods in IControl
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IControlEvent))]
    public interface IControl
    {
        /// <summary>
        /// Call CheckReleaseJobExecState method in Control
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CheckReleaseJobExecState(string jobID, string profileName, CommonTool.JOB_PRIORITY jobPriority, string clientId);

        /// <summary>
        /// Call CheckSuspendJobExecState method in Control
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CheckSuspendJobExecState(string jobID, bool isGetOcrBarCodeField, SuspendJobBean.JOB_STATE state, bool isNewJob);

        /// <summary>
        /// Call NotifyJobReleased method in Control
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void NotifyJobReleased(string jobID, string profileName);

        /// <summary>
        /// Call NotifyJobSuspended method in Control
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void NotifyJobSuspended(string jobID);
        
        /// <summary>
        /// Call Connect method in Control
        /// </summary>
        [OperationContract]
        bool Connect();

        /// <summary>
        /// Call IsJobIdInReleaseQueue method in Control
        /// </summary>
        [OperationContract]
        bool IsJobIdInReleaseQueue(string jobId, string profileName);
    }
}
