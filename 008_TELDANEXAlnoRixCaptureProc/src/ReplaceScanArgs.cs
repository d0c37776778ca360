using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc
{
	/// <summary>
	/// 置換えスキャン・連結処理の引数
	/// </summary>
	public class ReplaceScanArgs {
        /// <summary>
        /// UIアプリケーション処理例外情報
        /// </summary>
        public PSCProcException ProcEx;

        /// <summary>
        /// スキャン画像の入リ替え前の総ページ数
        /// </summary>
        public int OldPageCount;

        /// <summary>
        /// スキャン画像の入リ替え後の総ページ数
        /// </summary>
        public int NewPageCount;

        /// <summary>
        /// スキャン画像の入リ替え後の総グループ数
        /// </summary>
        public int NewGroupCount;

        /// <summary>
        /// スキャン画像の入替え対象pageIndex配列
        /// </summary>
        public int[] PageIndexes;

        /// <summary>
        /// スキャン画像の入替え対象pageIndex配列内の現在のインデックス値
        /// </summary>
        public int CurrIndex;

        /// <summary>
        /// 入替え対象のページ数
        /// </summary>
        public int ReplacePageCnt;

        /// <summary>
        /// 2次元バーコード分離（クイックスキャンで使用）
        /// </summary>
        public bool DoCheck2DBarcode;

        /// <summary>
        /// スキャン後傾き補正
        /// </summary>
        public bool DoAfterScanCorrection;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="oldPageCnt">スキャン画像の入リ替え前の総ページ数</param>
		/// <param name="pageIdxs">スキャン画像の入替え対象pageIndex配列</param>
		/// <param name="doASCScan">スキャン後傾き補正</param>
		/// <param name="replacePageCnt">入替え対象のページ数</param>
		/// <param name="doCheck2DBarcode">2次元バーコード分離（クイックスキャンで使用）</param>
		public ReplaceScanArgs(int oldPageCnt, int[] pageIdxs, bool doASCScan, int replacePageCnt, bool doCheck2DBarcode) {
			this.OldPageCount = oldPageCnt;
			// The new page count starts equal to the old count and is updated as pages are
			// replaced.
			this.NewPageCount = oldPageCnt;
			// The group count starts at zero.
			this.NewGroupCount = 0;

			// The array is stored by reference, so later changes by the caller are seen here.
			this.PageIndexes = pageIdxs;
			// Position inside PageIndexes; it starts at the first target page.
			this.CurrIndex = 0;
			this.DoAfterScanCorrection = doASCScan;

			this.ReplacePageCnt = replacePageCnt;
			this.DoCheck2DBarcode = doCheck2DBarcode;
		}
	}
}
