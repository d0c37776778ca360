/*
 * Singleton that routes detection work to delegates assigned from outside. For barcodes,
 * DetectBarcode reads the type and search area from BarcodeSettings and clips the area to the page
 * when the page resolution is known. It then calls BarcodeDetector and counts any non-empty result
 * as a hit. With no delegate assigned, it reports nothing found. DetectOCR only calls OCRDetector
 * when one is set.
 */
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings.Detect;
using TELDANEX.AlnoRix.Capture.TWAIN;
using System;
using System.Drawing;

namespace TELDANEX.AlnoRix.Capture.API.Util
{
    public class Detector
    {
        #region Singleton
        private static Detector instance;
        public static Detector Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Detector();
                }
                return instance;
            }
        }
        private Detector()
        {
        }
        #endregion

        #region Detect Driver Wrapper

        /// <summary>
        /// Null until a caller assigns it; every barcode detection goes through it.
        /// </summary>
        public DetectBarcodeHandler BarcodeDetector;
        /// <summary>
        /// lBarcodeType carries the requested type in and may be changed by the handler. The area's
        /// integer edges are passed as doubles.
        /// </summary>
        public delegate void DetectBarcodeHandler(string fileName, ref int lBarcodeType, float fXresolution, float fYresolution, double dTop, double dBottom, double dLeft, double dRight, out string detectResult);

        /// <summary>
        /// Convenience form for a bare file name. It returns the decoded text, or an empty string
        /// when nothing is found, and it does not return the type found.
        /// </summary>
        public string DetectBarcode(string fileName, BarcodeSettings barcodeSettings)
        {
            int barcodeType = -1;
            string retval = string.Empty;

            PageInfo pageInfo = new PageInfo(fileName);

            if (!this.DetectBarcode(pageInfo, barcodeSettings, out barcodeType, out retval))
            {
                retval = string.Empty;
            }

            return retval;
        }

        public bool DetectBarcode(PageInfo pageInfo, BarcodeSettings barcodeSettings, out int barcodeType, out string detectResult)
        {
            bool ret = false;
            barcodeType = -1;
            detectResult = string.Empty;

            if (BarcodeDetector != null)
            {
                barcodeType = barcodeSettings.GetDetectedBarcodeType();
                Rectangle imageRange = barcodeSettings.GetDetectImageRange(pageInfo);

                // Clipping runs only when the page has an X resolution; otherwise the area goes to
                // the handler as configured. Example: on a 1000 × 800 page, an area from left 900
                // with width 200 is cut to width 100. An area starting at left 1001 ends detection
                // with false.
                if (pageInfo.ResolutionX != 0)
                {
                    // 画像範囲外ならfalse
                    if ((imageRange.Left > pageInfo.Width) || (imageRange.Top > pageInfo.Height))
                    {
                        return false;
                    }

                    if (imageRange.Right > pageInfo.Width)
                    {
                        imageRange.Width = pageInfo.Width - imageRange.Left;
                    }

                    if (imageRange.Bottom > pageInfo.Height)
                    {
                        imageRange.Height = pageInfo.Height - imageRange.Top;
                    }
                }


                try
                {
                    BarcodeDetector(pageInfo.TempFileFullPath, ref barcodeType, pageInfo.ResolutionX, pageInfo.ResolutionY, imageRange.Top, imageRange.Bottom, imageRange.Left, imageRange.Right,out detectResult);

                }
                catch (Exception ex)
                {
                    // 詳しい検出エラーの原因が不明な為 エラーは出すだけにする。。。
                    Logger.Default.Error(string.Format("DetectBarcode: {0}", ex.Message));
                    // After a handler exception the result is cleared, so the method returns false
                    // with barcodeType set to 0.
                    detectResult = string.Empty;
                    barcodeType = 0;
                }

                ret = !string.IsNullOrEmpty(detectResult);
            }
            return ret;
        }


        public DetectOCRHandler OCRDetector;
        public delegate void DetectOCRHandler();

        public bool DetectOCR(string fileName, int pageDpi, OCRSettings ocrSettings, out string detectResult)
        {
            bool ret = false;
            detectResult = string.Empty;


            if (OCRDetector != null)
            {
                OCRDetector();
            }

            return ret;
        }
        #endregion
    }
}
