using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using SPLiberationLib;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.SPLiberationLib
{
    public class SPLiberationLibTests : IDisposable
    {
        private const string NS = "xmlns=\"http://schemas.microsoft.com/sharepoint/soap/\"";
        private readonly SiteServer server = new SiteServer();

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void LibrariesAndTheColumnsOfAContentTypeAreRead()
        {
            server.Answer("GetListCollection", "<Lists " + NS + ">"
                + "<List ID=\"{L1}\" Title=\"Documents\" BaseType=\"1\" DefaultViewUrl=\"/sites/a/Shared Documents/Forms/AllItems.aspx\" />"
                + "<List ID=\"{L2}\" Title=\"Tasks\" BaseType=\"0\" DefaultViewUrl=\"/sites/a/Lists/Tasks/AllItems.aspx\" />"
                + "<List ID=\"{L3}\" Title=\"Style\" BaseType=\"1\" Hidden=\"True\" DefaultViewUrl=\"/sites/a/Style/Forms/AllItems.aspx\" /></Lists>");
            server.Answer("GetListContentTypes", "<ContentTypes " + NS + "><ContentType ID=\"0x0101\" Name=\"Document\" />"
                + "<ContentType ID=\"0x0101009\" Name=\"Invoice\" /></ContentTypes>");
            server.Answer("GetListContentType", "<ContentType " + NS + " ID=\"0x0101009\" Name=\"Invoice\"><Fields>"
                + "<Field ID=\"{F1}\" Type=\"Text\" Name=\"No\" DisplayName=\"Number\" MaxLength=\"20\" Required=\"TRUE\" />"
                + "<Field ID=\"{F2}\" Type=\"Currency\" Name=\"Amount\" DisplayName=\"Amount\" LCID=\"1041\" />"
                + "<Field ID=\"{F3}\" Type=\"Lookup\" Name=\"Customer\" DisplayName=\"Customer\" />"
                + "<Field ID=\"{F4}\" Type=\"Text\" Name=\"Secret\" DisplayName=\"Secret\" Hidden=\"TRUE\" />"
                + "<Field ID=\"{F5}\" Type=\"Computed\" Name=\"Edit\" DisplayName=\"Edit\" ReadOnly=\"TRUE\" /></Fields></ContentType>");
            WebServiceInfo ws = new WebServiceInfo(server.Url, "alice", "secret", "");

            List<DocumentInfoPacket> libraries = new DocumentsInfo(ws).GetDocumentList();
            List<ColumnInfoPacket> columns = new ColumnsInfo(ws).GetColumnList(libraries[0], "Invoice");

            DocumentInfoPacket library = Assert.Single(libraries);
            Assert.Equal("/sites/a/Shared Documents", library.DocUrl);
            Assert.Contains("<listName>{L1}</listName>", server.Requests["GetListContentType"]);
            Assert.Contains("<contentTypeId>0x0101009</contentTypeId>", server.Requests["GetListContentType"]);
            Assert.Equal(new[] { "Number", "Amount", "Customer" }, columns.ConvertAll(c => c.DisplayName));
            TextColumnInfo text = Assert.IsType<TextColumnInfo>(columns[0].FieldInfoPacket);
            Assert.Equal(20, text.MaxLength);
            Assert.True(text.Required);
            Assert.Equal(ColumnType.CURRENCY, columns[1].FieldInfoPacket.Type);
            Assert.Equal("1041", ((CurrencyColumnInfo)columns[1].FieldInfoPacket).LCID);
            Assert.Equal(ColumnType.LOOKUP, columns[2].FieldInfoPacket.Type);
            // A content type that the library lacks gives no list.
            Assert.Null(new ColumnsInfo(ws).GetColumnList(libraries[0], "Order"));
        }

        [Fact]
        public void NumberLimitsOfAColumnReadTheSameInACommaCulture()
        {
            server.Answer("GetContentType", "<ContentType " + NS + " ID=\"0x0101009\" Name=\"Invoice\"><Fields>"
                + "<Field ID=\"{F1}\" Type=\"Number\" Name=\"Rate\" DisplayName=\"Rate\" Min=\"0.5\" Max=\"99.5\"><Default>1.5</Default></Field>"
                + "</Fields></ContentType>");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                List<ColumnInfoPacket> columns = new SiteColumnsInfo(new WebServiceInfo(server.Url)).GetContentTypeColumnList("0x0101009");

                NumberColumnInfo number = Assert.IsType<NumberColumnInfo>(Assert.Single(columns).FieldInfoPacket);
                Assert.Equal(new[] { 0.5, 99.5, 1.5 }, new[] { number.MinValue, number.MaxValue, number.DefaultValue });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ColumnChangesAreSentAndEachColumnGetsItsResult()
        {
            server.Answer("GetList", "<List " + NS + " ID=\"{L1}\" Title=\"Documents\" Version=\"7\"><Fields /></List>");
            server.Answer("UpdateList", "<Results " + NS + "><NewFields>"
                + "<Method ID=\"1\"><ErrorCode>0x00000000</ErrorCode></Method>"
                + "<Method ID=\"2\"><ErrorCode>0x81020014</ErrorCode><ErrorText>Duplicate name</ErrorText></Method>"
                + "</NewFields><UpdateFields /><DeleteFields /></Results>");
            ColumnInfoPacket.Choice choice = new ColumnInfoPacket.Choice("Red" + Environment.NewLine + "Blue", "Blue");
            List<ColumnInfoPacket> add = new List<ColumnInfoPacket>
            {
                new ColumnInfoPacket("Colour", ColumnInfoPacket.ColType.Choice, choice),
                new ColumnInfoPacket("Title", ColumnInfoPacket.ColType.Text, null),
            };
            ColumnInfoPacket old = new ColumnInfoPacket("Old", ColumnInfoPacket.ColType.Text, null) { Name = "OldCol" };

            new DocumentColumnsInfo(new WebServiceInfo(server.Url)).UpdateColumnList("{L1}", add, new List<ColumnInfoPacket>(), new List<ColumnInfoPacket> { old });

            string request = server.Requests["UpdateList"];
            Assert.Contains("<Method ID=\"1\"><Field Type=\"Choice\" DisplayName=\"Colour\"", request);
            Assert.Contains("<CHOICES><CHOICE>Red</CHOICE><CHOICE>Blue</CHOICE></CHOICES><Default>Blue</Default>", request);
            Assert.Contains("<Method ID=\"2\"><Field Type=\"Text\" DisplayName=\"Title\"", request);
            Assert.Contains("<deleteFields><Fields xmlns=\"\"><Method ID=\"1\"><Field Name=\"OldCol\" /></Method></Fields></deleteFields>", request);
            Assert.Contains("<listVersion>7</listVersion>", request);
            Assert.False(add[0].IsError);
            Assert.Equal("0x81020014", add[1].ErrInfo.ErrorCode);
            Assert.Equal("Duplicate name", add[1].ErrInfo.ErrorText);
        }

        [Fact]
        public void StoredSitesKeepTheirCredentialsEncrypted()
        {
            server.Answer("GetWeb", "<Web " + NS + " Title=\"Team site\" Url=\"" + server.Url + "\" />");
            WebServiceInfo ws = new WebServiceInfo(server.Url, "alice", "s3cr3t", "CORP");
            ws.SetSiteInfo("Docs", true);
            string otherUrl = server.Url.Replace("/sites/a/", "/sites/b/");
            WebServiceInfo other = new WebServiceInfo(otherUrl);
            other.SetSiteInfo("Other", true);
            Global.pc.UpdateWebServiceInfo(ws);
            Global.pc.UpdateWebServiceInfo(other);

            Global.pc.Save();
            Global.pc.Load();

            string config = File.ReadAllText(Path.Combine(SiteServer.AppData, "TELDANEX", "SPLiberation", "PSC.config"));
            Assert.DoesNotContain("s3cr3t", config);
            WebServiceInfo read = Global.pc.GetWebServiceInfo(new Uri(server.Url));
            Assert.Equal(new[] { "alice", "s3cr3t", "CORP" }, new[] { read.User, read.Pwd, read.Domain });
            Assert.Equal("Team site", read.Title);
            Assert.True(read.IsExist);
            // A site stored without credentials is read back with the Windows user's.
            Assert.Null(Global.pc.GetWebServiceInfo(new Uri(otherUrl)).User);
            Global.pc.Clear();
            Global.pc.Save();
        }

        [Fact]
        public void FilesAreUploadedIntoTheLibraryFolder()
        {
            string file = Path.Combine(SiteServer.AppData, "scan 1.pdf");
            Directory.CreateDirectory(SiteServer.AppData);
            File.WriteAllText(file, "page");
            UploadInfo info = new UploadInfo(file, new Uri(server.Url + "Shared Documents"));
            UploadSingleThread upload = new UploadSingleThread(new WebServiceInfo(server.Url, "alice", "secret", ""));
            object result = null;
            ManualResetEvent done = new ManualResetEvent(false);

            upload.ReadyToUpload(null, (s, e) => { result = e.Error ?? e.Result; done.Set(); });
            upload.PushUploadFile(info);
            upload.AllUploadFilesPushed();

            Assert.True(done.WaitOne(10000));
            Assert.Equal(UploadInfo.Results.OK, info.Result);
            Assert.Equal(info.Url, result);
            Assert.Equal("page", System.Text.Encoding.UTF8.GetString(server.Files["/sites/a/Shared Documents/scan 1.pdf"]));
        }

        [Fact]
        public void AFailedUploadKeepsTheErrorsOfBothWays()
        {
            server.PutStatus = 403;
            server.Answer("CopyIntoItems", "0", "<Results><CopyResult ErrorCode=\"DestinationInvalid\" ErrorMessage=\"No folder\" DestinationUrl=\"x\" /></Results>");
            string file = Path.Combine(SiteServer.AppData, "scan 2.pdf");
            Directory.CreateDirectory(SiteServer.AppData);
            File.WriteAllText(file, "page");

            Exception error = Record.Exception(() => CommonFuncs.UploadFile(file, new Uri(server.Url + "Shared Documents/"), null));

            Assert.IsType<System.Net.WebException>(error.Data[0]);
            Assert.Equal("No folder", ((Exception)error.Data[1]).Message);
        }
    }
}
