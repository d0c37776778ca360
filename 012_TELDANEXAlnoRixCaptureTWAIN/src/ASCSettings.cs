/*
 * Holds the ASC options as plain fields exposed through get/set properties that do no checking.
 * The constructor runs Init, so each new instance starts with ASC scanning, the correction flag
 * and driver support all off, an empty file path and Rotation_0. Callers then set any values they
 * need, in any order.
 */
namespace TELDANEX.AlnoRix.Capture.TWAIN {
    /// <summary>
    /// 変倍等の設定を行うクラス。
    /// </summary>
    public class ASCSettings {

        /// <summary>
        /// ASC処理を行うかどうか判定します。
        /// </summary>
        private bool isAfterScanCorrectionEnable;

        /// <summary>
        /// ASCの設定値で変倍、傾き補正、回転を行うかどうか
        /// </summary>
        private bool isASCScan;

        /// <summary>
        /// ASCの設定ファイルパス
        /// </summary>
        private string ascFilePath;


        /// <summary>
        /// ASCのイメージの回転設定
        /// </summary>
        private TwainConstants.TwainRotation aSCImageRotation;

        /// <summary>
        /// ドライバーがASCをサポートしているかどうか
        /// </summary>
        private bool isASCDriverSupport;


        /// <summary>
        /// ASCを利用できるかどうかを取得または設定します。
        /// </summary>
        public bool IsAfterScanCorrectionEnable {
            get { return isAfterScanCorrectionEnable; }
            set { isAfterScanCorrectionEnable = value; }
        }

        /// <summary>
        /// ASCで変倍を行うかどうかを取得または設定します。
        /// </summary>
        public bool IsASCScan {
            get { return isASCScan; }
            set { isASCScan = value; }
        }

        /// <summary>
        /// ASCの設定ファイルのパスを取得または設定します。
        /// </summary>
        public string AscFilePath {
            get { return ascFilePath; }
            // The value is stored as given, so assigning null here replaces the empty-string
            // default that Init sets.
            set { ascFilePath = value; }
        }
        /// <summary>
        /// ASCで回転を行うかどうかを取得または設定します。
        /// </summary>
        public TwainConstants.TwainRotation ASCImageRotation {
            get { return aSCImageRotation; }
            set { aSCImageRotation = value; }
        }

        /// <summary>
        /// ドライバーがASCをサポート状態かどうかを取得または設定します。
        /// </summary>
        public bool IsASCDriverSupport {
            get { return isASCDriverSupport; }
            set { isASCDriverSupport = value; }
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public ASCSettings() {
            // Without this call the path field would keep the language default of null instead of
            // an empty string.
            Init();
        }

        /// <summary>
        /// 設定を初期状態にします。
        /// </summary>
        private void Init() {
            isAfterScanCorrectionEnable = false;
            isASCScan = false;
            // Empty rather than null, so a fresh instance can be length-tested without a null
            // check.
            ascFilePath = string.Empty;
            // Rotation_0 is set by name, so the starting rotation does not depend on which enum
            // member has the value zero.
            aSCImageRotation = TwainConstants.TwainRotation.Rotation_0;
            isASCDriverSupport = false;
        }
    }
}
