using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Interface
{
    /// <summary>
    /// 画像ファイル名を引数にバーコード認識する処理
    /// </summary>
    [ServiceContract()]
    public interface IBarcode
    {
        /// <summary>
        /// サービスへの接続を行う
        /// </summary>
        /// <returns>処理成否</returns>
        [OperationContract()]
        bool Connect();

        /// <summary>
        /// バーコード認識処理を実行する
        /// </summary>
        /// <param name="fileName">処理対象画像ファイル名</param>
        /// <param name="lBarcodeType">バーコード種別</param>
        /// <param name="fXresolution">X方向解像度</param>
        /// <param name="fYresolution">Y方向解像度</param>
        /// <param name="dTop">上方向のオフセット量</param>
        /// <param name="dBottom">下方向のオフセット量</param>
        /// <param name="dLeft">左方向のオフセット量</param>
        /// <param name="dRight">右方向のオフセット量</param>
        /// <returns>処理結果文字列</returns>
        [OperationContract()]
        string RecognizeBarcode(
            string fileName,
            ref int lBarcodeType,
            float fXresolution,
            float fYresolution,
            double dTop,
            double dBottom,
            double dLeft,
            double dRight);
    }
}
