using System;
using System.IO;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.AdminTool
{
    /// <summary>
    /// The admin tool saves its pages' settings with PSCSettingsManager.SaveSettings (what
    /// Utilities.SaveAdminTool calls); the main program reads them with LoadPSCSettings.
    /// </summary>
    public class AdminToolSettingsTests : IDisposable
    {
        private readonly TestFolder folder = new TestFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        [Fact]
        public void PagesSettingsAreSavedAndReadByTheMainProgram()
        {
            // The tool edits the settings it loaded and saves them as SaveAdminTool does.
            folder.SaveSettings();
            PSCSettings s = PSCSettingsManager.Instance.LoadPSCSettings("");
            // General page
            s.m_strDescription = "Scan room 2";
            s.m_bUsePassword = true;
            s.m_strAdminPassword = "Adm!n-7";
            s.m_strAdminPasswordConfirm = "Adm!n-7";
            s.m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.LOW;
            s.m_iMaxDocumentProfileNumber = 42;
            s.m_bDisplaySampleProfile = false;
            // Usability page
            s.m_bIsSingleClick = true;
            s.m_strHotKeyStopScan = "Ctrl + Shift + S";
            s.m_strEventScanFileList[3] = "Invoices.xml";
            // Support page
            s.m_bOutPutEventLog = true;
            s.m_bOutPutJamEventLog = true;
            // Update page
            s.m_iUpdateWeeks = 3;
            Assert.True(PSCSettingsManager.Instance.SaveSettings(s, string.Empty));

            string text = File.ReadAllText(Path.Combine(CommonFunc.SettingFilesDirectory, CommonFunc.SETTINGSXMLFILENAME));
            Assert.DoesNotContain("Adm!n-7", text);

            PSCSettings loaded = PSCSettingsManager.Instance.LoadPSCSettings("");
            Assert.Equal("Scan room 2", loaded.m_strDescription);
            Assert.True(loaded.m_bUsePassword);
            Assert.Equal("Adm!n-7", loaded.m_strAdminPassword);
            Assert.Equal("Adm!n-7", loaded.m_strAdminPasswordConfirm);
            Assert.Equal(PSCSettings.IMAGE_QUALITY.LOW, loaded.m_ThumbnailQuality);
            Assert.Equal(folder.Path, loaded.m_strStorageSeverWorkFolder);
            Assert.Equal(42, loaded.m_iMaxDocumentProfileNumber);
            Assert.False(loaded.m_bDisplaySampleProfile);
            Assert.True(loaded.m_bIsSingleClick);
            Assert.Equal("Ctrl + Shift + S", loaded.m_strHotKeyStopScan);
            Assert.Equal("Invoices.xml", loaded.m_strEventScanFileList[3]);
            Assert.True(loaded.m_bOutPutEventLog);
            Assert.True(loaded.m_bOutPutJamEventLog);
            Assert.Equal(3, loaded.m_iUpdateWeeks);
        }

        [Fact]
        public void SaveButtonSeesAnEditOnlyAfterOne()
        {
            // The tool keeps two loads of the saved settings and enables Save when they differ.
            folder.SaveSettings(s => s.m_strAdminPassword = "x");
            PSCSettings edited = PSCSettingsManager.Instance.LoadPSCSettings("");
            PSCSettings saved = PSCSettingsManager.Instance.LoadPSCSettings("");

            Assert.True(CommonFunc.DeepValueCompare(edited, saved));
            edited.m_bShowSummary = !edited.m_bShowSummary;
            Assert.False(CommonFunc.DeepValueCompare(edited, saved));
        }
    }
}
