// Stand-in for the native barcode engine (a C++/CLI library, outside code) that 007 BarcodeAPI calls.
// Only the class and the two members BarcodeAPI uses; the recognition itself is handed to ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using ZXing;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Barcode.BarcodeCLI
{
    /// <summary>
    /// Barcode engine: reads the BMP handed over in unmanaged memory and recognizes one barcode
    /// of the requested types inside the given zone.
    /// </summary>
    public class CPFUAlnoRixCaptureBarcodeCLIApp
    {
        /// <summary>
        /// Signature of the log callback: message and level (0 error, 1 info, 2 debug).
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void LogFunc(string msg, int logLevel);

        private const int LOG_ERROR = 0;
        private const int LOG_DEBUG = 2;

        /// <summary>
        /// Barcode type bits of the type mask and the ZXing formats they stand for.
        /// </summary>
        private static readonly KeyValuePair<int, BarcodeFormat>[] TypeFormats =
        {
            new KeyValuePair<int, BarcodeFormat>(0x01, BarcodeFormat.ITF),
            new KeyValuePair<int, BarcodeFormat>(0x02, BarcodeFormat.CODE_39),
            new KeyValuePair<int, BarcodeFormat>(0x04, BarcodeFormat.CODE_128),
            new KeyValuePair<int, BarcodeFormat>(0x08, BarcodeFormat.CODABAR),
            new KeyValuePair<int, BarcodeFormat>(0x10, BarcodeFormat.UPC_A),
            new KeyValuePair<int, BarcodeFormat>(0x20, BarcodeFormat.EAN_8),
            new KeyValuePair<int, BarcodeFormat>(0x80, BarcodeFormat.UPC_E),
            new KeyValuePair<int, BarcodeFormat>(0x100, BarcodeFormat.EAN_13),
            new KeyValuePair<int, BarcodeFormat>(0x800, BarcodeFormat.PDF_417),
            new KeyValuePair<int, BarcodeFormat>(0x20000, BarcodeFormat.AZTEC),
            new KeyValuePair<int, BarcodeFormat>(0x200000, BarcodeFormat.DATA_MATRIX),
            new KeyValuePair<int, BarcodeFormat>(0x20000000, BarcodeFormat.CODE_128),
            new KeyValuePair<int, BarcodeFormat>(0x40000000, BarcodeFormat.QR_CODE),
        };

        /// <summary>
        /// Type bit of a Code 128 barcode that carries GS1 data (UCC/EAN-128).
        /// </summary>
        private const int TYPE_UCC_EAN128 = 0x20000000;

        /// <summary>
        /// The log function; a pointer taken from a managed delegate may come back as that
        /// delegate, so it is held as Delegate.
        /// </summary>
        private static Delegate logFunc;

        /// <summary>
        /// Sets the function the engine logs through.
        /// </summary>
        /// <param name="func">function pointer taking (string msg, int logLevel)</param>
        public static void SetLogFunc(IntPtr func)
        {
            logFunc = func == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(func, typeof(LogFunc));
        }

        /// <summary>
        /// Recognizes a barcode in the BMP image at bmp.
        /// </summary>
        /// <param name="bmp">BMP file image (with its file header) in unmanaged memory</param>
        /// <param name="top">zone top in pixels</param>
        /// <param name="bottom">zone bottom in pixels</param>
        /// <param name="left">zone left in pixels</param>
        /// <param name="right">zone right in pixels</param>
        /// <param name="type">in: bit mask of the types to look for; out: type bit of the barcode found, 0 when none</param>
        /// <param name="text">out: barcode text, empty when none</param>
        /// <returns>false when the image cannot be read</returns>
        public bool RecognizeBarcode(IntPtr bmp, double top, double bottom, double left, double right, ref int type, ref string text)
        {
            int requested = type;
            type = 0;
            text = string.Empty;
            try
            {
                if (bmp == IntPtr.Zero || Marshal.ReadByte(bmp, 0) != 'B' || Marshal.ReadByte(bmp, 1) != 'M')
                {
                    Log(LOG_ERROR, "RecognizeBarcode: not a BMP image.");
                    return false;
                }
                // bfSize of the BITMAPFILEHEADER: the whole file length.
                byte[] data = new byte[Marshal.ReadInt32(bmp, 2)];
                Marshal.Copy(bmp, data, 0, data.Length);

                List<BarcodeFormat> formats = new List<BarcodeFormat>();
                foreach (KeyValuePair<int, BarcodeFormat> pair in TypeFormats)
                {
                    if ((requested & pair.Key) != 0 && !formats.Contains(pair.Value))
                    {
                        formats.Add(pair.Value);
                    }
                }
                if (formats.Count == 0)
                {
                    Log(LOG_DEBUG, "RecognizeBarcode: no barcode type requested.");
                    return true;
                }

                using (MemoryStream ms = new MemoryStream(data))
                using (Bitmap page = new Bitmap(ms))
                {
                    // An empty zone means the whole page; otherwise the zone is clipped to the page.
                    Rectangle zone = new Rectangle(0, 0, page.Width, page.Height);
                    if (right > left && bottom > top)
                    {
                        zone.Intersect(Rectangle.FromLTRB((int)left, (int)top, (int)right, (int)bottom));
                    }
                    if (zone.Width <= 0 || zone.Height <= 0)
                    {
                        Log(LOG_DEBUG, "RecognizeBarcode: zone outside the image.");
                        return true;
                    }

                    using (Bitmap area = new Bitmap(zone.Width, zone.Height, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(area))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(page, new Rectangle(0, 0, zone.Width, zone.Height), zone, GraphicsUnit.Pixel);
                        }

                        BarcodeReader reader = new BarcodeReader();
                        reader.Options.TryHarder = true;
                        reader.Options.PossibleFormats = formats;
                        Result result = reader.Decode(area);
                        if (result != null)
                        {
                            text = result.Text;
                            type = GetTypeBit(result, requested);
                        }
                    }
                }
                Log(LOG_DEBUG, string.Format("RecognizeBarcode: type:{0} text:{1}", type, text));
                return true;
            }
            catch (Exception e)
            {
                Log(LOG_ERROR, string.Format("RecognizeBarcode: {0}", e.Message));
                return false;
            }
        }

        /// <summary>
        /// The type bit, out of those requested, that stands for the format found.
        /// </summary>
        private static int GetTypeBit(Result result, int requested)
        {
            if (result.BarcodeFormat == BarcodeFormat.CODE_128 && (requested & TYPE_UCC_EAN128) != 0)
            {
                object symbology;
                if (result.ResultMetadata != null
                    && result.ResultMetadata.TryGetValue(ResultMetadataType.SYMBOLOGY_IDENTIFIER, out symbology)
                    && "]C1".Equals(symbology))
                {
                    return TYPE_UCC_EAN128;
                }
            }
            foreach (KeyValuePair<int, BarcodeFormat> pair in TypeFormats)
            {
                if (pair.Value == result.BarcodeFormat && (requested & pair.Key) != 0)
                {
                    return pair.Key;
                }
            }
            return 0;
        }

        private static void Log(int level, string msg)
        {
            Delegate func = logFunc;
            if (func != null)
            {
                func.DynamicInvoke(msg, level);
            }
        }
    }
}
