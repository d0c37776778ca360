using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Common;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using Xunit;
using Xunit.Abstractions;

namespace TELDANEX.AlnoRix.Capture.Tests.API
{
    /// <summary>
    /// A batch of scanned pages made from bitmaps in a temporary folder, as the scan hands them to
    /// the batch.
    /// </summary>
    public sealed class ApiBatchFolder : IDisposable
    {
        public string Root { get; }
        public string Temp { get; }

        public ApiBatchFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "alnorix-api-" + Guid.NewGuid().ToString("N"));
            Temp = Path.Combine(Root, "temp");
            Directory.CreateDirectory(Temp);
        }

        /// <summary>
        /// The output folder as the file output expects it (a root of three characters), written
        /// with backslashes as the program writes its paths.
        /// </summary>
        public string OutputFolder(string name)
        {
            return @"/.\" + Path.Combine(Root, name).TrimStart('/').Replace('/', '\\');
        }

        public static ProfileSettings Settings(ProfileSettings.FILE_FORMAT format)
        {
            ProfileSettings sett = new ProfileSettings();
            sett.FileFormat = format;
            sett.CompressionType = ProfileSettings.COMPRESSION_TYPE.NONE;
            sett.NameSchema = new NameRule();
            sett.NameSchema.PageMinDigit = 4;
            sett.NameSchema.NameRuleItemList.Add(new NameRuleItem() { RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING, ParaList = new List<object> { "page" } });
            sett.NameSchema.NameRuleItemList.Add(new NameRuleItem() { RuleItem = ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER });
            return sett;
        }

        /// <summary>
        /// A batch with one document holding a page of each colour, backed up and restored with
        /// the profile, as the scan process resumes a job.
        /// </summary>
        public BatchInfo NewBatch(ProfileSettings sett, params Color[] colors)
        {
            BatchInfo batch = new BatchInfo(DateTime.UtcNow);
            batch.TempFileSaveFolder = Temp;
            batch.AddDocSeparator("doc1");
            foreach (Color color in colors)
            {
                batch.PageInfoList.Add(NewPage(sett, color));
            }
            batch.DoneEdit();
            batch.Backup(false);
            BatchInfo restored = new BatchInfo();
            restored.Restore(Temp, sett);
            return restored;
        }

        public PageInfo NewPage(ProfileSettings sett, Color color)
        {
            string file = Path.Combine(Temp, Guid.NewGuid().ToString("N") + ".bmp");
            using (Bitmap bmp = new Bitmap(120, 80, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(color);
                }
                bmp.SetResolution(200, 200);
                bmp.Save(file, ImageFormat.Bmp);
            }
            PageInfo pi = new PageInfo(new TwainPageInfo() { ScannedFileName = file }, sett);
            pi.GetImageInfo(false, Constants.THUMBNAIL_FACTOR_400);
            return pi;
        }

        public static Color ColorOf(BatchInfo batch, int index)
        {
            using (Bitmap bmp = new Bitmap(batch.GetPageInfo(index).TempFileFullPath))
            {
                return bmp.GetPixel(5, 5);
            }
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    public class BatchInfoTests : IDisposable
    {
        private readonly ApiBatchFolder folder = new ApiBatchFolder();
        private readonly ITestOutputHelper output;

        public BatchInfoTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        public void Dispose()
        {
            folder.Dispose();
        }

        [Fact]
        public void PageEditsAreKeptUndoneAndRedone()
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Lime, Color.Blue);

            batch.Rotate(new[] { 0 }, PageInfo.PAGE_ORIENTATION.ORIENTATION_90);
            batch.Mark(new[] { 2 }, PageInfo.MARK_STATE.USER);
            batch.DoneEdit();
            batch.DeletePage(1);
            batch.DoneEdit();
            Assert.Equal(2, batch.PageCount);
            Assert.Equal(Color.Blue.ToArgb(), ApiBatchFolder.ColorOf(batch, 1).ToArgb());

            batch.Undo();
            Assert.Equal(3, batch.PageCount);
            Assert.Equal(Color.Lime.ToArgb(), ApiBatchFolder.ColorOf(batch, 1).ToArgb());
            Assert.Equal(PageInfo.PAGE_ORIENTATION.ORIENTATION_90, batch.GetPageInfo(0).Orientation);
            Assert.Equal((int)PageInfo.MARK_STATE.USER, batch.GetPageInfo(2).MarkState);
            batch.Redo();
            Assert.Equal(2, batch.PageCount);
        }

        [Fact]
        public void PagesAreCopiedCutPastedAndMoved()
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Lime, Color.Blue);

            batch.CopyPage(new[] { 0 });
            batch.PastePage(2);
            Assert.Equal(Colors(Color.Red, Color.Lime, Color.Red, Color.Blue), Colors(batch));

            batch.CutPage(new[] { 1 });
            batch.PastePage(0);
            Assert.Equal(Colors(Color.Lime, Color.Red, Color.Red, Color.Blue), Colors(batch));

            batch.MoveImage(3, new[] { 0 }, BatchInfo.MOVE_IMAGE_MODE.TO_PAGE);
            Assert.Equal(Colors(Color.Red, Color.Red, Color.Lime, Color.Blue), Colors(batch));
        }

        private static int[] Colors(params Color[] colors)
        {
            return colors.Select(c => c.ToArgb()).ToArray();
        }

        private static int[] Colors(BatchInfo batch)
        {
            return Enumerable.Range(0, batch.PageCount).Select(i => ApiBatchFolder.ColorOf(batch, i).ToArgb()).ToArray();
        }

        [Fact]
        public void DocumentSeparatorsSplitAndJoinThePages()
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Lime, Color.Blue);

            batch.InsertDocSeparator(1, "doc2", BatchInfo.INSERT_SEP_MODE.TO_PAGE);
            Assert.Equal(2, batch.DocSepCount);
            Assert.Equal(new[] { 0, 1, 1 }, Enumerable.Range(0, 3).Select(i => batch.GetPageInfo(i).DocSepIndex));
            Assert.Equal("doc2", batch.GetDocSeparatorInfo(1).SeparatorString);

            batch.DeleteDocSep(1);
            Assert.Equal(1, batch.DocSepCount);
            Assert.Equal(new[] { 0, 0, 0 }, Enumerable.Range(0, 3).Select(i => batch.GetPageInfo(i).DocSepIndex));
        }

        [Fact]
        public void DeletingASeparatorThatIsNotThereIsReported()
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Blue);

            Assert.ThrowsAny<Exception>(() => batch.DeleteDocSep(1));
            Assert.Equal(1, batch.DocSepCount);
        }

        [Fact]
        public void FieldWithoutSettingsInTheProfileKeepsTheValueGivenToIt()
        {
            // The profile has settings only for its barcode zones; a field typed in the main
            // program has none and is stored on the page as it is given.
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            BatchInfo batch = folder.NewBatch(sett, Color.Red);

            FieldInfo typed = new FieldInfo() { FieldID = "F1", FieldName = "Invoice", FieldResult = "INV42" };
            Assert.True(batch.UpdateField(0, new[] { typed }, true));
            batch.DoneEdit();
            batch.Backup(false);
            BatchInfo restored = new BatchInfo();
            restored.Restore(folder.Temp, sett);

            Assert.Equal("INV42", restored.GetPageInfo(0).GetField("F1").FieldResult);

            // It is no barcode: the index file's Barcode column stays empty.
            sett.IndexSett.DoOutputIndexInfo = true;
            sett.IndexSett.IndexingInfoFileType = (short)Const.INDEXINGINFO_FILETYPE.CSV;
            sett.IndexSett.BIndexSpecified = true;
            sett.IndexSett.IndexingInfoFileName = "index";
            sett.IndexSett.ColumnDelimiter = ",";
            sett.IndexSett.IndexInfoItemList = new List<Const.INDEXINFOITEM> { Const.INDEXINFOITEM.INDEX_FILE_NAME, Const.INDEXINFOITEM.INDEX_STR_BARCODE };
            Save(restored, sett, "out");
            string index = File.ReadAllText(Path.Combine(folder.Root, "out", "index.csv"));
            Assert.Contains("page0000.bmp", index);
            Assert.DoesNotContain("INV42", index);
        }

        [Theory]
        [InlineData(ProfileSettings.FILE_FORMAT.BITMAP, ".bmp")]
        [InlineData(ProfileSettings.FILE_FORMAT.TIFF, ".tif")]
        [InlineData(ProfileSettings.FILE_FORMAT.JPEG, ".jpg")]
        public void SaveAllPagesWritesOneImageFilePerPage(ProfileSettings.FILE_FORMAT format, string ext)
        {
            ProfileSettings sett = ApiBatchFolder.Settings(format);
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Blue);

            string[] files = Save(batch, sett, "out");

            Assert.Equal(2, files.Length);
            Color[] expected = { Color.Red, Color.Blue };
            for (int i = 0; i < files.Length; i++)
            {
                string file = ToLocal(files[i]);
                Assert.Equal(ext, Path.GetExtension(file));
                using (Bitmap bmp = new Bitmap(file))
                {
                    Assert.Equal(120, bmp.Width);
                    Color c = bmp.GetPixel(60, 40);
                    Assert.True(Math.Abs(c.R - expected[i].R) < 16 && Math.Abs(c.B - expected[i].B) < 16, file + " " + c);
                }
            }
        }

        [Fact]
        public void SaveAllPagesWritesAMultiPageTiffPerDocument()
        {
            // The profile's format as the scan process hands it to the file output.
            ProfileSettings sett = ApiBatchFolder.Settings(TELDANEX.AlnoRix.Capture.Proc.ProcFunc.ConvertFileFormat(
                TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF));
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Lime, Color.Blue);

            string[] files = Save(batch, sett, "out");

            string file = Assert.Single(files);
            using (System.Drawing.Image tiff = System.Drawing.Image.FromFile(ToLocal(file)))
            {
                Assert.Equal(3, tiff.GetFrameCount(FrameDimension.Page));
                tiff.SelectActiveFrame(FrameDimension.Page, 1);
                Assert.Equal(Color.Lime.ToArgb(), ((Bitmap)tiff).GetPixel(60, 40).ToArgb());
            }
        }

        [Theory]
        [InlineData(Const.INDEXINGINFO_FILETYPE.UNICODE_TEXT, ".txt")]
        [InlineData(Const.INDEXINGINFO_FILETYPE.CSV, ".csv")]
        [InlineData(Const.INDEXINGINFO_FILETYPE.XML, ".xml")]
        public void SaveAllPagesWritesTheIndexFile(Const.INDEXINGINFO_FILETYPE type, string ext)
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            sett.IndexSett.DoOutputIndexInfo = true;
            sett.IndexSett.IndexingInfoFileType = (short)type;
            sett.IndexSett.BIndexSpecified = true;
            sett.IndexSett.IndexingInfoFileName = "index";
            sett.IndexSett.ColumnDelimiter = ",";
            sett.IndexSett.IndexInfoItemList = new List<Const.INDEXINFOITEM> { Const.INDEXINFOITEM.INDEX_PAGE_COUNTER, Const.INDEXINFOITEM.INDEX_FILE_NAME };
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Blue);

            string[] indexPaths = null;
            Save(batch, sett, "out", ref indexPaths);

            string index = Path.Combine(folder.Root, "out", "index" + ext);
            Assert.True(File.Exists(index), string.Join(";", Directory.GetFiles(Path.Combine(folder.Root, "out"))));
            string text = File.ReadAllText(index);
            Assert.Contains("page0000.bmp", text);
            Assert.Contains("page0001.bmp", text);
        }

        [Fact]
        public void LibTiffShippedWithTheProjectPassesTheVersionCheck()
        {
            TELDANEX.AlnoRix.Capture.API.Image.LibTiffFunc.Instance.CheckLibTiffVersion();
        }

        [Fact]
        public void IndexCountsPagesInEachDocumentFromOne()
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF);
            sett.IndexSett.DoOutputIndexInfo = true;
            sett.IndexSett.IndexingInfoFileType = (short)Const.INDEXINGINFO_FILETYPE.CSV;
            sett.IndexSett.BIndexSpecified = true;
            sett.IndexSett.IndexingInfoFileName = "index";
            sett.IndexSett.ColumnDelimiter = ",";
            sett.IndexSett.IndexInfoItemList = new List<Const.INDEXINFOITEM> { Const.INDEXINFOITEM.INDEX_PAGE_IN_DOCUMENT, Const.INDEXINFOITEM.INDEX_STR_TOTAL_PAGE_IN_DOCUMENT };
            BatchInfo batch = folder.NewBatch(sett, Color.Red, Color.Lime, Color.Blue);
            batch.InsertDocSeparator(2, "doc2", BatchInfo.INSERT_SEP_MODE.TO_PAGE);

            Save(batch, sett, "out");

            string[] rows = File.ReadAllLines(Path.Combine(folder.Root, "out", "index.csv"));
            Assert.Equal(new[] { "\"1\",\"2\"", "\"2\",\"2\"", "\"1\",\"1\"" }, rows);
        }

        [Fact]
        public void DetectRangeAtTheTopLeftCornerIsScaledToTheImageResolution()
        {
            ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
            PageInfo page = folder.NewPage(sett, Color.White);
            page.ResolutionX = 200;
            TELDANEX.AlnoRix.Capture.API.Settings.Detect.DetectBaseSettings detect = new TELDANEX.AlnoRix.Capture.API.Settings.Detect.DetectBaseSettings();
            detect.Resolution = 100;
            detect.DetectRange = new Rectangle(0, 0, 40, 20);

            Assert.Equal(new Rectangle(0, 0, 80, 40), detect.GetDetectImageRange(page));
        }

        private string[] Save(BatchInfo batch, ProfileSettings sett, string outName)
        {
            string[] indexPaths = null;
            return Save(batch, sett, outName, ref indexPaths);
        }

        private string[] Save(BatchInfo batch, ProfileSettings sett, string outName, ref string[] indexPaths)
        {
            sett.FolderNameItemList.Add(new NameRuleItem() { RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING, ParaList = new List<object> { folder.OutputFolder(outName) } });
            int[] pages = Enumerable.Range(0, batch.PageCount).ToArray();
            int[][] savedPages = null;
            return batch.SaveAllPages(sett, pages, 1, true, pages.Select(p => p + 1).ToArray(), ref savedPages, ref indexPaths, DateTime.Now, false, null);
        }

        private static string ToLocal(string programPath)
        {
            return programPath.Replace('\\', '/');
        }
    }
}
