/*
 * Holds three page and separation counters, all starting at zero; despite its name, it stores no
 * list of pages.
 */
namespace TELDANEX.ScandAllPRO
{
    public class CPageInfoList
    {
        public int iPageCount;          // ページ数
        public int iSeparatorCount;     // 分離数
        public int iSeparatorPageCount; // 分離された文書の代表ページ数

        public CPageInfoList()
        {
            iPageCount = 0;
            iSeparatorCount = 0;
            iSeparatorPageCount = 0;
        }
    };
}
