/*
 * Holds three counts (pages, separators and separator pages) set together by an internal
 * constructor, so only code in the same assembly can create one, while any caller can change the
 * counts afterwards through the public setters.
 */
namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    public class PageInfoList
    {
        private int pageCount;
        public int PageCount {
            get { return pageCount; }
            set { pageCount = value; }
        }

        private int separatorCount;
        public int SeparatorCount {
            get { return separatorCount; }
            set { separatorCount = value; }
        }

        private int separatorPageCount;
        public int SeparatorPageCount {
            get { return separatorPageCount; }
            set { separatorPageCount = value; }
        }

        internal PageInfoList(int pageCnt, int sepCnt, int sepPageCnt) {
            this.pageCount = pageCnt;
            this.separatorCount = sepCnt;
            this.separatorPageCount = sepPageCnt;
        }
    }
}
