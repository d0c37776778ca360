/*
 * Collects the result of detecting one page in AsyncPageScan. The batch separator worker writes
 * its part through SetBatchSepInfo, the document separator worker writes the page and its own part
 * through SetDocSepInfo, and on failure IsExistErr and PSCEx are set instead. One instance goes to
 * the caller as the BackgroundWorker result once the document separator worker ends.
 */
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// 非同期スキャン出力の引数クラス
    /// </summary>
    public class AsyncPageScanOutputArgs
    {
        #region 出力パラメータ
        
        /// <summary>
        /// スキャン完了後のページ情報
        /// </summary>
        public PageInfo Pi;

        /// <summary>
        /// 新念紙を検知したかどうか。
        /// </summary>
        public bool IsNewDocSep;

        /// <summary>
        /// 新バッチ分離紙を検知したかどうか。
        /// </summary>
        public bool IsNewBatchSep;

        /// <summary>
        /// 直前のページを削除するかどうか。
        /// </summary>
        public bool DelDocSepPage;

        /// <summary>
        /// 直前のページを削除するかどうか。
        /// </summary>
        public bool DelBatchSepPage;

        /// <summary>
        /// バッチ分離紙検知で検知した内容。
        /// </summary>
        public SeparatorInfo NewBatchSep;

        /// <summary>
        /// 念紙検知で検知した内容。
        /// </summary>
        public SeparatorInfo NewDocSep;

        /// <summary>
        /// エラーが発生したかどうか
        /// </summary>
        public bool IsExistErr = false;

        /// <summary>
        /// 非同期スキャン時のPSCException
        /// </summary>
        public PSCException PSCEx;
        #endregion

        /// <summary>
        /// 検知内容を設定する（バッチ分離紙）
        /// </summary>
        public void SetBatchSepInfo(bool isNewSep, SeparatorInfo newSep, bool delSepPage)
        {
            Logger.Default.Debug(string.Format("AsyncDetectArgs.cs Start:{0}", MethodBase.GetCurrentMethod()));
            
            // Called either by the batch separator worker or, when that check is skipped, up front
            // with false and null; no page info is stored here.
            this.IsNewBatchSep = isNewSep;
            this.NewBatchSep = newSep;
            this.DelBatchSepPage = delSepPage;
            Logger.Default.Debug(string.Format("AsyncDetectArgs.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 検知内容を設定する（念紙）
        /// </summary>
        /// <param name="pi">ページ情報</param>
        public void SetDocSepInfo(PageInfo pi, bool isNewSep, SeparatorInfo newSep, bool delSepPage)
        {
            Logger.Default.Debug(string.Format("AsyncDetectArgs.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Pi is set only by this method, so a result for a failed page keeps Pi null and
            // carries the error fields instead.
            this.Pi = pi;
            this.IsNewDocSep = isNewSep;
            this.NewDocSep = newSep;
            this.DelDocSepPage = delSepPage;
            Logger.Default.Debug(string.Format("AsyncDetectArgs.cs End:{0}", MethodBase.GetCurrentMethod()));
        }
    }
}
