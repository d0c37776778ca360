/*
 * Exposes barcode recognition over the IBarcode service contract by forwarding each call to its
 * own BarcodeAPI, logging the parameters at debug level before the call.
 */
using Barcode = TELDANEX.AlnoRix.Capture.DetectProc.Barcode;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Services
{
    public class BarcodeImplementation : IBarcode
    {
        #region Field
        private Barcode.BarcodeAPI barcodeApi;
        #endregion

        #region Contructor destructor

        /// <summary>
        /// commonApi instance
        /// </summary>
        public BarcodeImplementation()
        {
            Barcode.Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeImplementation.cs Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Each service instance builds its own BarcodeAPI, which registers the native log
            // callback again.
            barcodeApi = new Barcode.BarcodeAPI();
            Barcode.Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeImplementation.cs End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion

        /// <summary>
        /// Returns true without doing any work, so a reply only shows that the service answered.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        public string RecognizeBarcode(string fileName, ref int lBarcodeType, float fXresolution, float fYresolution,
            double dTop, double dBottom, double dLeft, double dRight) 
        {
            Barcode.Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeImplementation.cs Start", System.Reflection.MethodBase.GetCurrentMethod()));
            Barcode.Logger.Default.Debug(string.Format(
                "Parameters.fileName:{0};lBarcodeType:{1};fXresolution:{2};fYresolution:{3};dTop:{4};dBottom:{5};dLeft:{6};dRight:{7}",
                fileName,
                lBarcodeType,
                fXresolution,
                fYresolution,
                dTop,
                dBottom,
                dLeft,
                dRight));
            // BarcodeAPI logs failures instead of throwing, so a failed recognition arrives here
            // as a normal return, usually an empty string, with lBarcodeType as the native side
            // left it.
            string barcode = barcodeApi.RecognizeBarcode(fileName, ref lBarcodeType, fXresolution, fYresolution, dTop, dBottom, dLeft, dRight);
            Barcode.Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeImplementation.cs End", System.Reflection.MethodBase.GetCurrentMethod()));
            return barcode;
        }
    }
}
