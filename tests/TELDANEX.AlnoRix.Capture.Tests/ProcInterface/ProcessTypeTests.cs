using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.ProcInterface
{
    /// <summary>
    /// The names under which 002 passes a completed batch on to its release. GlobalVariablesModel itself
    /// can't be loaded under Mono (its static brushes need WPF), so these are the values it compares.
    /// </summary>
    public class ProcessTypeTests
    {
        [Fact]
        public void CompletedBatchIsAskedForInTheListItWasAddedTo()
        {
            // A viewer's Complete reaches WorkSpaceInstance.ScanSuspendBatch, which releases on SCAN_PROC.
            Assert.Equal(CommonFunc.PROCESS_TYPE.SCAN_PROC, CommonFunc.PROCESS_TYPE.COMPLETE_BATCH);
            Assert.Equal(CommonFunc.PROCESS_TYPE.SCAN_PROC, CommonFunc.PROCESS_TYPE.SCAN_COMPLETE);
            Assert.NotEqual(CommonFunc.PROCESS_TYPE.SCAN_PROC, CommonFunc.PROCESS_TYPE.SCAN_SUSPEND);

            // It is added as WAIT_RELEASE; WorkSpaceInstance asks after the release request as SUSPENDREDO,
            // ControlCallBack as TYPE_RELEASE_STORAGE; GlobalVariablesModel keeps and finds it under
            // ADD_RELEASE_MANAGER, and the running-job popup lists it under RELEASE.
            CommonFunc.PROCESS_TYPE releasing = CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER;
            Assert.Equal(releasing, CommonFunc.PROCESS_TYPE.WAIT_RELEASE);
            Assert.Equal(releasing, CommonFunc.PROCESS_TYPE.SUSPENDREDO);
            Assert.Equal(releasing, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE);
            Assert.Equal(releasing, CommonFunc.PROCESS_TYPE.RELEASE);

            // A suspended batch goes to the other list, and 005's suspend check asks there.
            Assert.Equal(CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER, CommonFunc.PROCESS_TYPE.WAIT_SUSPEND);
            Assert.Equal(CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER, CommonFunc.PROCESS_TYPE.TYPE_RELEASE_TRANSMISSION);
            Assert.NotEqual(releasing, CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER);
        }
    }
}
