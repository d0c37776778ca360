/*
 * Lets a client poll release and suspend work: the current state of each, whether the call for a
 * given job ID succeeded, and a Connect round trip.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface
{
    /// <summary>
    /// Interface
    /// </summary>
     [ServiceContract]
    public interface IExecuteInfo
    {
        /// <summary>
        /// No operation in this contract declares a PSCProcException fault contract.
        /// </summary>
        [OperationContract]
        bool GetReleaseCurrentState();

        [OperationContract]
        bool CheckReleaseCallSuccess(string jobID);

        [OperationContract]
        bool Connect();

        [OperationContract]
        bool GetSuspendCurrentState();

        [OperationContract]
        bool CheckSuspendCallSuccess(string jobID);
    }
}
