using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using TELDANEX.AlnoRix.Capture.DetectProc.Services;
using Xunit;
using ZXing;
using ZXing.Common;

namespace TELDANEX.AlnoRix.Capture.Tests.DetectProc
{
    /// <summary>
    /// Barcode recognition as 008 asks it of the detect process: through BarcodeImplementation.
    /// </summary>
    public class BarcodeTests : IDisposable
    {
        // Code 128 as 004 BarcodeSettings.GetDetectedBarcodeType asks for it; 0x04 comes back.
        private const int CODE128 = 0x20000004;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "alnorix-" + Guid.NewGuid().ToString("N"));

        public BarcodeTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A white 200 dpi page, with a Code 128 barcode of the text at (100, 100) when text is given.
        /// </summary>
        private string DrawPage(string text)
        {
            string path = Path.Combine(folder, "page.png");
            using (Bitmap page = new Bitmap(1000, 1400, PixelFormat.Format24bppRgb))
            {
                page.SetResolution(200, 200);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    if (text != null)
                    {
                        BarcodeWriter writer = new BarcodeWriter();
                        writer.Format = BarcodeFormat.CODE_128;
                        writer.Options = new EncodingOptions { Width = 400, Height = 120, Margin = 10 };
                        using (Bitmap barcode = writer.Write(text))
                        {
                            g.DrawImageUnscaled(barcode, 100, 100);
                        }
                    }
                }
                page.Save(path, ImageFormat.Png);
            }
            return path;
        }

        private static string Recognize(string file, ref int type, double top, double bottom, double left, double right)
        {
            return new BarcodeImplementation().RecognizeBarcode(file, ref type, 200, 200, top, bottom, left, right);
        }

        [Fact]
        public void ReadsTextAndTypeOfTheBarcodeOnThePage()
        {
            string page = DrawPage("JOB-0001");
            int type = CODE128;

            Assert.Equal("JOB-0001", Recognize(page, ref type, 0, 0, 0, 0));
            Assert.Equal(0x04, type);
        }

        [Fact]
        public void PageWithoutBarcodeGivesEmptyText()
        {
            string page = DrawPage(null);
            int type = CODE128;

            Assert.Equal(string.Empty, Recognize(page, ref type, 0, 0, 0, 0));
        }
    }
}
