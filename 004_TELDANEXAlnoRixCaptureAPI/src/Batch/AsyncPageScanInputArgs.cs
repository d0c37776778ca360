/*
 * Carries one scanned page through AsyncPageScan. The constructor takes the scan mode, TWAIN page
 * data, thumbnail factor and thumbnail flag; the background threads later fill in Pi, or
 * IsExistErr and PSCEx when building the page fails.
 */
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// Instances are shared between threads that poll Pi and IsExistErr in 10 ms loops, so these
    /// two fields signal progress: Pi non-null means the page was built, and IsExistErr true means
    /// it failed.
    /// </summary>
    public class AsyncPageScanInputArgs
    {
        /// <summary>
        /// スキャンモード
        /// </summary>
        public BatchInfo.SCAN_MODE ScanMode;

        /// <summary>
        /// 画像のサムネイルをを生成するかどうか
        /// </summary>
        public bool DoCreateThumbnail = true;

        /// <summary>
        /// Twainスキャン情報
        /// </summary>
        public TwainPageInfo TwainPi;

        /// <summary>
        /// ページスキャン情報
        /// </summary>
        public PageInfo Pi;

        /// <summary>
        /// サムネイル縮小倍率
        /// </summary>
        public int ThumbnailFactor;

        /// <summary>
        /// エラーが発生したかどうか
        /// </summary>
        public bool IsExistErr = false;

        /// <summary>
        /// 非同期スキャン時のPSCException
        /// </summary>
        public PSCException PSCEx;

        #region 入力パラメータ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AsyncPageScanInputArgs(BatchInfo.SCAN_MODE _scanMode, TwainPageInfo twainPi, int thumbnailFactor, bool doCreateThumbnail)
        {
            Logger.Default.Debug(string.Format("AsyncDetectArgs.cs Start:{0}", MethodBase.GetCurrentMethod()));
            this.ScanMode = _scanMode;
            this.TwainPi = twainPi;
            this.ThumbnailFactor = thumbnailFactor;
            this.DoCreateThumbnail = doCreateThumbnail;
            Logger.Default.Debug(string.Format("AsyncDetectArgs.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        #endregion
    }
}
