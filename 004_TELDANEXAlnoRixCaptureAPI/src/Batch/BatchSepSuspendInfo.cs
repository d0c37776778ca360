/*
 * Holds a batch separator index with the start and end page index it covers; the parameterless
 * constructor leaves all three at zero and nothing checks their order.
 */
namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    public class BatchSepSuspendInfo
    {
        public int BatchSepIndex { get; set; }
        public int StartPageIndex { get; set; }
        public int EndPageIndex { get; set; }

        public BatchSepSuspendInfo(int batchSepIndex, int startPageIndex, int endPageIndex) {
            this.BatchSepIndex = batchSepIndex;
            this.StartPageIndex = startPageIndex;
            this.EndPageIndex = endPageIndex;
        }

        public BatchSepSuspendInfo(){}
    }
}
