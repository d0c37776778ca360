/*
 * Holds the data for one ASC scan: whether the scan runs, the scanned image's path, the scan
 * information text and the page orientation. The four-argument constructor sets all of them at
 * once; after the empty constructor they are set one by one through the properties.
 */
namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// [機能概要]ASCで生成するSourceStream情報格納用クラス
    /// </summary>
    public class ASCSourceStream
    {
        // ASC機能を作動させるかのフラグ
        public bool DoASCScan {get; set;}

        // ASCでスキャンした画像パス
        public string SourceStreamImg {get; set;} 

        // スキャン情報
        public string SourceStreamInfo {get; set;}

        // スキャン画像の向き
        public PageInfo.PAGE_ORIENTATION Orientation {get; set;}

        /// <summary>
        /// ASCで生成するSourceStream情報格納用クラスのコンストラクタ
        /// </summary>
        public ASCSourceStream(bool doASCScan, string sourceStreamImg, string sourceStreamInfo, PageInfo.PAGE_ORIENTATION orientation)
        {
            this.DoASCScan = doASCScan;
            this.SourceStreamImg = sourceStreamImg;
            this.SourceStreamInfo = sourceStreamInfo;
            this.Orientation = orientation;
        }

        /// <summary>
        /// ASCで生成するSourceStream情報格納用クラスのデフォルトコンストラクタ
        /// </summary>
        public ASCSourceStream()
        {

        }
    }
}
