namespace TELDANEX.AlnoRix.Capture.DetectProc.Interface.Helper
{
    /// <summary>
    /// 定数情報クラス
    /// </summary>
    public class ConstInfo
    {
        /// <summary>
        /// サービスアドレス
        /// </summary>
        public const string DETECT_SERVICE_ADDRESS = "DetectService";
        /// <summary>
        /// バーコードサービス
        /// </summary>
        public const string DETECT_BARCODE = "Barcode";
        /// <summary>
        /// OCRサービス
        /// </summary>
        public const string DETECT_OCR = "OCR";
    }
}
