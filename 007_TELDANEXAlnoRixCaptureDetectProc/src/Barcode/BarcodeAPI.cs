/*
 * Reads barcodes from an image file by handing its pixels to a native recognizer. The constructor
 * registers LogOut as a callback that the native side logs through, then creates the recognizer
 * object kept in barcodeCLI. RecognizeBarcode loads the file, re-encodes it as BMP in memory,
 * copies those bytes to unmanaged memory in fixed-size chunks and passes the pointer with a search
 * region, and the native call fills in the barcode type and text. Failures are logged with the
 * call's parameters instead of thrown, and the unmanaged buffer is freed before returning.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.DetectProc.Barcode.BarcodeCLI;
using log4net;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Barcode
{    
    /// <summary>
    /// Contract implemented by BarcodeAPI; the Guid attributes give the interface and the class
    /// fixed COM identities.
    /// </summary>
    [Guid("311AF9B0-4199-43F1-8A23-D13A94C471CB")]
    public interface IBarcodeAPI
    {
        /// <summary>
        /// 出力画像の複数バーコード認識用パラメータを設定
        /// </summary>
        /// <param name="fileName">バーコードを認識する画像名</param>
        /// <param name="lBarcodeType">バーコードを比較する配列のアドレス</param>
        /// <param name="fXresolution">解像度X</param>
        /// <param name="fYresolution">解像度Y</param>
        /// <param name="dTop">認識するバーコードのある位置を設定（上）</param>
        /// <param name="dBottom">認識するバーコードのある位置を設定（下）</param>
        /// <param name="dLeft">認識するバーコードのある位置を設定（左）</param>
        /// <param name="dRight">認識するバーコードのある位置を設定（右）</param>        
        string RecognizeBarcode(string fileName, ref int lBarcodeType, float fXresolution, float fYresolution, double dTop, double dBottom,
           double dLeft, double dRight); 
    }

    [Guid("89040451-5E48-444A-BAE0-F17980E01D78")]
    public class BarcodeAPI : IBarcodeAPI
    {
        #region private
        private CPFUAlnoRixCaptureBarcodeCLIApp barcodeCLI;
        /// <summary>
        /// Matches the native log callback: a message and an integer level that LogOut maps onto
        /// ConstInfo.LogLevel.
        /// </summary>
        public delegate void LogFuncHandler(string msg, int logLevel);
        /// <summary>
        /// Holds the delegate for this object's lifetime, because the native side keeps only a raw
        /// function pointer; without this reference the garbage collector could reclaim the
        /// delegate while that pointer is still in use.
        /// </summary>
        private LogFuncHandler logFunc;
        #endregion

        #region public

        /// <summary>
        /// バーコードクラスコンストラクタ
        /// </summary>
        /// <returns></returns>
        public BarcodeAPI()
        {
            Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeAPI.cs Start", System.Reflection.MethodBase.GetCurrentMethod()));
            logFunc = new LogFuncHandler(LogOut);
            IntPtr ptr = Marshal.GetFunctionPointerForDelegate(logFunc);
            // SetLogFunc is called on the type rather than on an instance, and before barcodeCLI
            // exists, so the callback is in place ahead of the recognizer's construction.
            CPFUAlnoRixCaptureBarcodeCLIApp.SetLogFunc(ptr);
            barcodeCLI = new CPFUAlnoRixCaptureBarcodeCLIApp();
            Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeAPI.cs End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        
        /// <summary>
        /// バーコード認識メソッド
        /// </summary>
        /// <param name="fileName">バーコードを認識する画像名</param>        
        /// <param name="lBarcodeType">バーコード番号</param>
        /// <param name="fXresolution">解像度X</param>   
        /// <param name="fYresolution">解像度Y</param>   
        /// <param name="dTop">認識するバーコードのある位置を設定（上）</param>
        /// <param name="dBottom">認識するバーコードのある位置を設定（下）</param>
        /// <param name="dLeft">認識するバーコードのある位置を設定（左）</param>
        /// <param name="dRight">認識するバーコードのある位置を設定（右）</param>
        public string RecognizeBarcode(string strFileName, ref int lBarcodeType, float fXresolution, float fYresolution, double dTop, double dBottom,
            double dLeft, double dRight)
        {
            Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeAPI.cs Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Stays empty unless the native call fills it, and it is returned as it stands even
            // after an error was logged, so a failure before the native call yields an empty
            // string.
            string bnrBarcode = string.Empty;
            IntPtr bitMapBuff = IntPtr.Zero;
            Bitmap bmp = null;
            try
            {
                bmp = new Bitmap(strFileName);
                if (bmp == null)
                {
                    throw new System.Exception("Error:bmp is null.");
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    //bmpに書き込み
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);                    
                    // Disposing as soon as the BMP copy is in the stream releases the image file,
                    // which a Bitmap built from a path keeps open until disposal; the null
                    // assignment stops finally from disposing it again.
                    bmp.Dispose();
                    bmp = null;
                    System.GC.Collect();                
                    // BMPをMemory→メモリブロック(UnManaged)に転送                    
                    bitMapBuff = Marshal.AllocHGlobal((int)ms.Length);
                    byte[] bt = new byte[ConstInfo.BufferSize];
                    // The chunk count rounds up: a 5,242,880-byte stream with 2,097,152-byte
                    // chunks gives quotient 2 and remainder 1,048,576, so three chunks of
                    // 2,097,152, 2,097,152 and 1,048,576 bytes.
                    long quotient = ms.Length / ConstInfo.BufferSize;
                    long remainder = ms.Length % ConstInfo.BufferSize;
                    if (remainder > 0)
                    {
                        quotient = quotient + 1;
                    }
                    long writeByte = 0;
                    IntPtr writeIntPtr = bitMapBuff;
                    for (long i = 0; i < quotient; i++)
                    {
                        int readLength = 0;
                        // Takes a full chunk while more bytes lie beyond it, otherwise the rest of
                        // the stream. This also covers an exact multiple: at 4,194,304 bytes the
                        // second pass takes the last 2,097,152.
                        if (writeByte + ConstInfo.BufferSize < ms.Length)
                        {
                            readLength = ConstInfo.BufferSize;
                        }
                        else
                        {
                            readLength = (int)ms.Length - (int)writeByte;
                        }
                        ms.Seek(writeByte, SeekOrigin.Begin);
                        ms.Read(bt, 0, readLength);
                        Marshal.Copy(bt, 0, writeIntPtr, readLength);
                        if (i < quotient - 1)
                        {
                            writeByte += readLength;
                            writeIntPtr = IntPtr.Add(writeIntPtr, readLength);
                        }
                    }
                }
                System.GC.Collect();
                // バーコードの読込み
                if (!barcodeCLI.RecognizeBarcode(bitMapBuff, dTop, dBottom, dLeft, dRight, ref lBarcodeType, ref bnrBarcode))
                {
                    throw new System.Exception("Error:RecognizeBarcode failed.");
                }
            }
            catch (System.Exception e)
            {
                Logger.Default.Error(e.Message);
                // The parameters are logged after the error message so a failed file or region can
                // be reproduced, and the format is built inside its own try so a formatting
                // failure does not escape this catch.
                string parameterLog =string.Empty;
                try
                {
                    parameterLog = string.Format(
                    "Parameters.{0}:{1};{2}:{3};{4}:{5};{6}:{7};{8}:{9};{10}:{11};{12}:{13};{14}:{15}",
                    "fileName",
                    strFileName,
                    "lBarcodeType",
                    lBarcodeType,
                    "fXresolution",
                    fXresolution,
                    "fYresolution",
                    fYresolution,
                    "dTop",
                    dTop,
                    "dBottom",
                    dBottom,
                    "dLeft",
                    dLeft,
                    "dRight",
                    dRight);
                }
                catch (System.Exception)
                {
                    Logger.Default.Error(parameterLog);
                }
                
                Logger.Default.Error(parameterLog);
            }
            finally
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
                // アンマネージドメモリを開放する
                Marshal.FreeHGlobal(bitMapBuff);
                System.GC.Collect();
            }
            Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeAPI.cs End", System.Reflection.MethodBase.GetCurrentMethod()));
            return bnrBarcode;
        }
        #endregion

        #region private

        /// <summary>
        /// get bit depth  by imagepixelformat
        /// </summary>
        /// <returns></returns>
        private int GetBitDepth(PixelFormat pixelFormat)
        {
            Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeAPI.cs Start", System.Reflection.MethodBase.GetCurrentMethod()));
            int iBitDepth = 0;
            PixelFormat pif = pixelFormat;
            switch (pif)
            {
                case PixelFormat.Format1bppIndexed:
                    iBitDepth = 1;
                    break;
                case PixelFormat.Format8bppIndexed:
                    iBitDepth = 8;
                    break;
                case PixelFormat.Format24bppRgb:
                    iBitDepth = 24;
                    break;
                default:
                    break;
            }
            Logger.Default.Debug(string.Format("{0}:{1}", "BarcodeAPI.cs End",System.Reflection.MethodBase.GetCurrentMethod()));
            return iBitDepth;
        }

        /// <summary>
        /// Callback target for the native recognizer. Levels 0, 1 and 2 map to Error, Info and
        /// Debug, and any other integer is written as an error rather than discarded here.
        /// </summary>
        private void LogOut(string msg, int logLevel)
        {
            if (Enum.IsDefined(typeof(ConstInfo.LogLevel), logLevel))
            {
                switch ((ConstInfo.LogLevel)logLevel)
                {
                    case ConstInfo.LogLevel.Error:
                        Logger.Default.Error(msg);
                        break;
                    case ConstInfo.LogLevel.Info:
                        Logger.Default.Info(msg);
                        break;
                    case ConstInfo.LogLevel.Debug:
                        Logger.Default.Debug(msg);
                        break;
                    default:
                        Logger.Default.Error(msg);
                        break;
                }
            }
            else
            {
                Logger.Default.Error(msg);
            }
        }        
        #endregion
    }
}
