using System;
using System.Collections;
using TELDANEX.AlnoRix.Capture.API.Util;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// スキャン時のパラメータを示すクラス
    /// </summary>
    public class ScanArgs
    {
        #region 入力パラメータ

        /// <summary>
        /// 挿入ページ番号
        /// </summary>
        public int InsertIndex = -1;

        /// <summary>
        /// バッチ内面付け用_最初のページの挿入位置
        /// </summary>
        public int InsertFirstIndex = -1;

        /// <summary>
        /// 念紙分離のページ数
        /// </summary>
        public int OrignalDocSepPageCount;

        /// <summary>
        /// スキャン前の分離紙の最大ページ
        /// </summary>
        public int DocSepPageCount;

        /// <summary>
        /// スキャン前のバッチ分離紙の最大ページ
        /// </summary>
        public int BatchSepPageCount;

        /// <summary>
        /// 念紙分離のページ数。
        /// </summary>
        public int DocSepIndex;

        /// <summary>
        /// スキャンモード
        /// </summary>
        public BatchInfo.SCAN_MODE ScanMode;

        /// <summary>
        /// スキャン終了判定用_全スキャン可能ページ数
        /// </summary>
        public int AfterScanSavePageCnt;

        /// <summary>
        /// 画像のサムネイルをを生成するかどうか
        /// </summary>
        public bool DoCreateThumbnail = true;

        /// <summary>
        /// サムネイル縮小倍率
        /// </summary>
        public int ThumbnailFactor;

        /// <summary>
        /// 最大ページを超えたページが存在するかどうか
        /// </summary>
        public bool IsOverMaxPages;

        /// <summary>
        /// 置き換えページ数
        /// </summary>
        public int ReplacePageCnt;

        /// <summary>
        /// 念紙検知のバーコード情報
        /// </summary>
        public string BarcodeSepValForIndex = string.Empty;

        /// <summary>
        /// 念紙検知のバーコードタイプ
        /// </summary>
        public string BarcodeTypeForIndex = string.Empty;

        #endregion

        #region 出力パラメータ

        /// <summary>
        /// 直前のページを削除するかどうか。
        /// </summary>
        public bool DelDocSepPage;

        /// <summary>
        /// バッチ分離紙の直前のページを削除するかどうか。
        /// </summary>
        public bool DelBatchSepPage;

        /// <summary>
        /// フィールド情報
        /// </summary>
        public ArrayList FieldList;
        
        /// <summary>
        /// 念紙分離紙を検知したかどうか。
        /// </summary>
        public bool IsNewDocSep;

        /// <summary>
        /// バッチ分離紙を検知したかどうか。
        /// </summary>
        public bool IsNewBatchSep;

        /// <summary>
        /// 念紙検知で検知した内容。
        /// </summary>
        public SeparatorInfo NewDocSep;
        
        /// <summary>
        /// バッチ分離紙検知で検知した内容。
        /// </summary>
        public SeparatorInfo NewBatchSep;

        /// <summary>
        /// 置換時の念紙分離のの頭の位置補正が必要かどうか
        /// </summary>
        public bool DoReplaceDocSepFirstPage;

        /// <summary>
        /// 非同期スキャン時のPSCException
        /// </summary>
        public PSCException PSCEx;
        #endregion

        /// <summary>
        /// For insert or replace scans that add pages at a position and may replace a number of
        /// existing ones.
        /// </summary>
        public ScanArgs(BatchInfo.SCAN_MODE scanMode, int thumbnailFactor, bool doCreateThumbnail, int insertIndex, int docSepIndex, int replacePageCnt)
            : this(scanMode, thumbnailFactor, doCreateThumbnail)
        {
            this.InsertIndex = insertIndex;
            this.DocSepIndex = docSepIndex;
            this.ReplacePageCnt = replacePageCnt;
        }

        /// <summary>
        /// For scans that only need the starting document separator page count.
        /// </summary>
        public ScanArgs(BatchInfo.SCAN_MODE scanMode, int thumbnailFactor, bool doCreateThumbnail, int orgDocSepPageCnt)
            : this(scanMode, thumbnailFactor, doCreateThumbnail)
        {
            this.OrignalDocSepPageCount = orgDocSepPageCnt;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ScanArgs(BatchInfo.SCAN_MODE scanMode, int thumbnailFactor, bool doCreateThumbnail)
        {
            // Preview scans are refused because these arguments only apply to scans that keep
            // pages.
            if (scanMode == BatchInfo.SCAN_MODE.PREVIEW_SCAN)
            {
                // The message keeps "{0}" literally because it is never passed through
                // string.Format.
                throw new ArgumentException("scanMode : {0} is no pointless.");
            }

            this.ScanMode = scanMode;
            this.ThumbnailFactor = thumbnailFactor;
            this.DoCreateThumbnail = doCreateThumbnail;
        }
    }
}
