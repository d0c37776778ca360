/*
 * Plain data holder for imprinter options: start numbers and digit positions for black-and-white,
 * gray and color pages, a batch name, and two link switches. There is no logic or validation, so
 * any int, including a negative one, is stored as given.
 */
namespace TELDANEX.AlnoRix.Capture.API.Settings
{
    /// <summary>
    /// インプリンターの設定情報
    /// </summary>
    public class ImprinterSettings
    {
        // 白黒ページ開始番号
        public int pageStartBlack
        {
            get;
            set;
        }

        // グレーページ開始番号
        public int pageStartGray
        {
            get;
            set;
        }

        // カラーページ開始番号
        public int pageStartColor
        {
            get;
            set;
        }

        // 白黒のページ桁位置
        public int pageStartBlackDigit
        {
            get;
            set;
        }

        // グレーのページ桁位置
        public int pageStartGrayDigit
        {
            get;
            set;
        }

        // カラーのページ桁位置
        public int pageStartColorDigit
        {
            get;
            set;
        }

        // バッチ名を個別に設定
        public string batchFolder
        {
            get;
            set;
        }

        // バッチ数の連動チェック
        public bool batchFolderLnkEndorser
        {
            get;
            set;
        }

        // ページ数の連動チェック
        public bool pageCounterLnkEndorser
        {
            get;
            set;
        }

        /// <summary>
        /// The empty constructor leaves every number at 0, batchFolder null and both link switches
        /// false.
        /// </summary>
        public ImprinterSettings()
        {
        }
    }
}
