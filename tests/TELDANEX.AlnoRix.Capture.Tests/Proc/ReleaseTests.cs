using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.Proc;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Services;
using TELDANEX.AlnoRix.Capture.Tests.API;
using Xunit;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

namespace TELDANEX.AlnoRix.Capture.Tests.Proc
{
    /// <summary>
    /// The release destinations of the scan process, through the classes DoRelease hands the
    /// saved pages to: FTPFunc, CMISFunc, LaunchApp, and ProcFunc's name rules.
    /// </summary>
    public class ReleaseTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "alnorix-" + Guid.NewGuid().ToString("N"));

        public ReleaseTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string SavedPage(string name, string text)
        {
            string dir = Path.Combine(folder, "saved");
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// An FTP server (python3-pyftpdlib) on 127.0.0.1 serving root, with user "scan"/"pw".
        /// </summary>
        private Process StartFtpServer(string root, out int port)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -w -d \"{1}\" -u scan -P pw", port, root))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return server;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            server.Kill();
            throw new InvalidOperationException("FTP server did not start");
        }

        private static Ftp FtpSettings(int port, string password)
        {
            return new Ftp { m_strFtpHostName = "127.0.0.1", m_iFtpPortNumber = port, m_strFtpUserName = "scan", m_strFtpPassword = password };
        }

        [Fact]
        public void Ftp_Upload_PutsTheSavedPagesIntoTheServerFolder()
        {
            string root = Path.Combine(folder, "ftp");
            Directory.CreateDirectory(root);
            int port;
            using (Process server = StartFtpServer(root, out port))
            {
                try
                {
                    string page = SavedPage("page0001.tif", "page one");
                    FTPFunc.Instance.Init(FtpSettings(port, "pw"), true, null, null);
                    FTPFunc.Instance.Upload("/release/batch1", Path.GetDirectoryName(page), new[] { page });
                    Assert.Equal("page one", File.ReadAllText(Path.Combine(root, "release", "batch1", "page0001.tif")));
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void Ftp_Upload_WrongPassword_FailsAsAReleaseError()
        {
            string root = Path.Combine(folder, "ftp");
            Directory.CreateDirectory(root);
            int port;
            using (Process server = StartFtpServer(root, out port))
            {
                try
                {
                    string page = SavedPage("page0001.tif", "page one");
                    FTPFunc.Instance.Init(FtpSettings(port, "wrong"), true, null, null);
                    PSCException ex = Assert.Throws<PSCException>(() => FTPFunc.Instance.Upload("/release", Path.GetDirectoryName(page), new[] { page }));
                    Assert.Equal(1121, ex.ErrCode);
                    Assert.False(File.Exists(Path.Combine(root, "release", "page0001.tif")));
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void SharePointDestination_CmisRestAddressIsReleasedThroughCmis_SiteAddressIsNot()
        {
            // The addresses as 002's destination page stores them (ConfigDestinatoinSettingViewModel
            // takes a CMIS address by "_vti_bin/cmis/rest?getRepositories"); UploadSharePoint routes by this test.
            Assert.True(CommonFunc.IsLinkSharePointWithCMIS("http://portal/sites/scan/_vti_bin/cmis/rest?getRepositories"));
            Assert.False(CommonFunc.IsLinkSharePointWithCMIS("http://portal/sites/scan"));
        }

        [Fact]
        public void Cmis_UploadFile_StoresTheDocumentsInTheLibraryFolders()
        {
            string library = Path.Combine(folder, "cmis", "Documents");
            Directory.CreateDirectory(library);
            string page = SavedPage("page0001.pdf", "page one");
            CMISFunc cmis = new CMISFunc();
            ProcFunc.SPS_UPLOAD_STEP step;

            Assert.True(cmis.Init(new Uri(Path.Combine(folder, "cmis")).AbsoluteUri, "scan", "pw", "Documents"));
            Assert.True(cmis.UploadFile(new[] { page }, new int[0], null, folder, new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN), out step, true));

            Assert.Equal("page one", File.ReadAllText(Path.Combine(library, "saved", "page0001.pdf")));
        }

        [Fact]
        public void Cmis_UploadFile_DeclinedOverwrite_StopsAtTheDocumentStep()
        {
            Directory.CreateDirectory(Path.Combine(folder, "cmis", "Documents"));
            string page = SavedPage("page0001.pdf", "page one");
            string url = new Uri(Path.Combine(folder, "cmis")).AbsoluteUri;
            ProcFunc.SPS_UPLOAD_STEP step;
            CMISFunc first = new CMISFunc();
            first.Init(url, "scan", "pw", "Documents");
            first.UploadFile(new[] { page }, new int[0], null, folder, new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN), out step, true);

            File.WriteAllText(page, "page two");
            CMISFunc.SPSOverWriteEventHandler decline = name => false;
            CMISFunc.SPSOverWrite += decline;
            try
            {
                CMISFunc second = new CMISFunc();
                second.Init(url, "scan", "pw", "Documents");
                Assert.False(second.UploadFile(new[] { page }, new int[0], null, folder, new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN), out step, true));
            }
            finally
            {
                CMISFunc.SPSOverWrite -= decline;
            }
            Assert.Equal(ProcFunc.SPS_UPLOAD_STEP.UPLOAD_DOC, step);
            Assert.Equal("page one", File.ReadAllText(Path.Combine(folder, "cmis", "Documents", "saved", "page0001.pdf")));
        }

        [Fact]
        public void LaunchApp_Start_HandsTheFileListsToTheProgram()
        {
            string script = Path.Combine(folder, "app.sh");
            string output = Path.Combine(folder, "args.txt");
            File.WriteAllText(script, "#!/bin/sh\nfor a in \"$@\"; do echo \"$a\"; done > \"" + output + ".tmp\"\nmv \"" + output + ".tmp\" \"" + output + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string page1 = SavedPage("a.tif", "1");
            string page2 = SavedPage("b.tif", "2");
            string index = SavedPage("index.csv", "i");

            LaunchApp.Instance.Init();
            LaunchApp.Instance.Add(new[] { page1 }, new[] { index });
            LaunchApp.Instance.Add(new[] { page2 }, new[] { index });
            LaunchApp.Instance.Start(script, "-f %f -i %i");

            for (int i = 0; i < 100 && !File.Exists(output); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(new[] { "-f", page1, page2, "-i", index }, File.ReadAllLines(output));
        }

        [Fact]
        public void ProcFunc_NameRules_BecomeTheItemsThatNameTheReleasedFiles()
        {
            DocumentTypeBean profile = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN) { m_strDocumentTypeName = "Invoices" };
            RuleOject profileRule = new RuleOject { rulesType = RULES_TYPE.PROFILE_NAME, rulesValueList = new List<object> { profile } };
            RuleOject sideRule = new RuleOject { rulesType = RULES_TYPE.OUT_PUT_SIDE, rulesValueList = new List<object>() };
            RuleOject julianRule = new RuleOject { rulesType = RULES_TYPE.DATE, rulesValueList = new List<object> { true, 1 } };

            NameRuleItem profileItem = ProcFunc.ConvertNameRuleItemToAPI(profileRule);
            Assert.Equal(ProfileSettings.NAME_RULE_ITEM.PROFILE_NAME, profileItem.RuleItem);
            Assert.Equal(new object[] { "Invoices" }, profileItem.ParaList);
            Assert.Equal(ProfileSettings.NAME_RULE_ITEM.OUTPUT_SIDE, ProcFunc.ConvertNameRuleItemToAPI(sideRule).RuleItem);
            Assert.Equal(ProfileSettings.NAME_RULE_ITEM.DATE_YYDDD, ProcFunc.ConvertNameRuleItemToAPI(julianRule).RuleItem);
            Assert.Equal(ProfileSettings.NAME_RULE_ITEM.EDIT_STRING, ProcFunc.ConvertNameRuleItemToAPI(new RuleOject { rulesType = RULES_TYPE.EDIT_STRING, rulesValueList = new List<object>() }).RuleItem);

            // The fixed text of a name stays text, which the file output writes as it is.
            NameRule split = new NameRule();
            ProcFunc.SplitNameRule_String(@"Scan_\A", ref split);
            Assert.Equal(new[] { ProfileSettings.NAME_RULE_ITEM.STRING, ProfileSettings.NAME_RULE_ITEM.FOLDER_SEPARATOR, ProfileSettings.NAME_RULE_ITEM.STRING },
                split.NameRuleItemList.ConvertAll(i => i.RuleItem).ToArray());
            Assert.Equal("Scan_", split.NameRuleItemList[0].ParaList[0]);

            Assert.Equal("24-034", ProcFunc.GetRulesValue(RULES_TYPE.DATE, julianRule.rulesValueList, new DateTime(2024, 2, 3)));
            Assert.Equal("Invoices", ProcFunc.GetRulesValue(RULES_TYPE.PROFILE_NAME, profileRule.rulesValueList, DateTime.Now));

            // A wizard's file name as the scan process makes the batch's name rule, with the
            // index skipped, and a page released under it.
            FolderAndNameSchema schema = new FolderAndNameSchema
            {
                m_strImageFileName = "<Batch Name>_<Multi-image Output Number>_<EDITSTR>_<Page Counter>",
                m_strEditableString = "ABC",
                m_iPcMinDigit = 4
            };
            NameRule rule = (NameRule)typeof(ScanImplementation).GetMethod("MakeFileNameRule", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ScanImplementation(),
                new object[] { schema, new BatchFolderAndImprinter(), profile, "B1", true, new ReleaseSettingsInfo(), DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.OFF });
            using (ApiBatchFolder api = new ApiBatchFolder())
            {
                ProfileSettings sett = ApiBatchFolder.Settings(ProfileSettings.FILE_FORMAT.BITMAP);
                sett.NameSchema = rule;
                sett.FolderNameItemList.Add(new NameRuleItem() { RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING, ParaList = new List<object> { api.OutputFolder("out") } });
                BatchInfo batch = api.NewBatch(sett, Color.Red);
                int[][] savedPages = null;
                string[] indexPaths = null;
                string[] files = batch.SaveAllPages(sett, new[] { 0 }, 1, true, new[] { 1 }, ref savedPages, ref indexPaths, DateTime.Now, false, null);
                Assert.Equal("B1_1_ABC_0001.bmp", Path.GetFileName(files[0].Replace('\\', '/')));
            }
        }

        [Fact]
        public void ProcFunc_GetPSCProcEx_TakesTheCodeFromANumericMessage()
        {
            Assert.Equal(10048, ProcFunc.GetPSCProcEx(new Exception("10048")).ErrorCode);
            PSCProcException other = ProcFunc.GetPSCProcEx(new Exception("disk gone"), 1121);
            Assert.Equal(1121, other.ErrorCode);
            Assert.Equal(new[] { "disk gone" }, other.ParaList);
        }
    }
}
