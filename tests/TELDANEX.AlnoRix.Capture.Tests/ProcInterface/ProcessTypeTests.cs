using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.ProcInterface
{
    /// <summary>
    /// The names under which 002 passes a completed batch on to its release. GlobalVariablesModel and
    /// WorkingJobItemViewModel can't be loaded under Mono (their types reach WPF), so these are the
    /// values they compare.
    /// </summary>
    public class ProcessTypeTests
    {
        [Fact]
        public void CompletedBatchIsAskedForInTheListItWasAddedTo()
        {
            // A viewer's Complete reaches WorkSpaceInstance.ScanSuspendBatch, which releases on SCAN_PROC.
            CommonFunc.PROCESS_TYPE complete = CommonFunc.PROCESS_TYPE.SCAN_PROC;
            Assert.Equal(CommonFunc.PROCESS_TYPE.COMPLETE_BATCH, complete);
            Assert.Equal(CommonFunc.PROCESS_TYPE.SCAN_COMPLETE, complete);
            Assert.NotEqual(CommonFunc.PROCESS_TYPE.SCAN_SUSPEND, complete);

            // A viewer's Suspend sets SUSPEND_BATCH; CheckSuspendChangeJobState keeps the job's state
            // for SAVE_SEL_PROC.
            Assert.Equal(CommonFunc.PROCESS_TYPE.SUSPEND_BATCH, CommonFunc.PROCESS_TYPE.SAVE_SEL_PROC);

            // It is added as WAIT_RELEASE; WorkSpaceInstance asks after the release request as SUSPENDREDO,
            // ControlCallBack as TYPE_RELEASE_STORAGE; GlobalVariablesModel keeps and finds it under
            // ADD_RELEASE_MANAGER, and the running-job popup lists it under RELEASE.
            CommonFunc.PROCESS_TYPE releasing = CommonFunc.PROCESS_TYPE.ADD_RELEASE_MANAGER;
            Assert.Equal(CommonFunc.PROCESS_TYPE.WAIT_RELEASE, releasing);
            Assert.Equal(CommonFunc.PROCESS_TYPE.SUSPENDREDO, releasing);
            Assert.Equal(CommonFunc.PROCESS_TYPE.TYPE_RELEASE_STORAGE, releasing);
            Assert.Equal(CommonFunc.PROCESS_TYPE.RELEASE, releasing);

            // A suspended batch goes to the other list, and 005's suspend check asks there.
            CommonFunc.PROCESS_TYPE suspending = CommonFunc.PROCESS_TYPE.ADD_JOB_MANAGER;
            Assert.Equal(CommonFunc.PROCESS_TYPE.WAIT_SUSPEND, suspending);
            Assert.Equal(CommonFunc.PROCESS_TYPE.TYPE_RELEASE_TRANSMISSION, suspending);
            Assert.NotEqual(releasing, suspending);
        }

        [Fact]
        public void ReviewShowingItsPagesWaitsUnderTheNameItIsSet()
        {
            // WorkSpaceInstance.Review sets PROC_TYPE_SCAN_REVIEW; Worker_ReviewEndWork waits for the shown
            // pages only under PROC_REVIEW, and the main window cancels a review under SCAN_REVIEW.
            CommonFunc.PROCESS_TYPE review = CommonFunc.PROCESS_TYPE.PROC_TYPE_SCAN_REVIEW;
            Assert.Equal(CommonFunc.PROCESS_TYPE.PROC_REVIEW, review);
            Assert.Equal(CommonFunc.PROCESS_TYPE.SCAN_REVIEW, review);

            // 008 sends the reviewed pages as 51, the number ProcCallBack hands to the browse view.
            Assert.Equal(51, (int)CommonFunc.PROCESS_TYPE.AccendScan);

            // The browse view's BatchScan sets BATCH_SCAN; SetButtonStatus and Worker_ScanDisplayEndWork
            // start and wait for a display-pages batch scan under TWAIN_SCAN.
            Assert.Equal(CommonFunc.PROCESS_TYPE.BATCH_SCAN, CommonFunc.PROCESS_TYPE.TWAIN_SCAN);
        }
    }
}
