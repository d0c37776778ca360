using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.Capture
{
    /// <summary>
    /// What the main program saves on exit (App.OnExit) and reads on its next start (GlobalVariablesModel).
    /// </summary>
    public class ExitSettingsTests : System.IDisposable
    {
        private readonly TestFolder folder = new TestFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        [Fact]
        public void ScannerButtonStillStartsItsProfileAfterARestart()
        {
            DocumentProfileInfo profile = new DocumentProfileInfo();
            profile.m_strDocumentXmlFileName = "SYS01.xml";
            profile.m_strDocumentName = "Invoices";
            // As OnExit does: the settings in the settings folder (SaveSettings(settings, "")), the profile
            // list in the profile folder, which is the storage work folder in local mode.
            PSCSettings settings = folder.SaveSettings(s =>
            {
                for (int i = 0; i <= 50; i++)
                {
                    s.m_strEventScanFileList.Add(i == 3 ? "SYS01.xml" : "0");
                }
                s.DocumentProfileList = new List<DocumentProfileInfo> { profile };
            });

            DocumentProfileInfoList profileList = new DocumentProfileInfoList();
            profileList.DocumentProfileList = settings.DocumentProfileList;
            Assert.True(PSCSettingsManager.Instance.SaveProfileList(profileList, folder.Path));

            // As the next start does: LoadPscSettings, then LoadSettings (local mode) and the button's slot.
            PSCSettings loaded = PSCSettingsManager.Instance.LoadPSCSettings("");
            List<DocumentProfileInfo> profiles = PSCSettingsManager.Instance.LoadProfileList(loaded.m_strStorageSeverWorkFolder).DocumentProfileList;
            Assert.Equal(51, loaded.m_strEventScanFileList.Count);
            DocumentProfileInfo started = profiles.Find(p => p.m_strDocumentXmlFileName.Equals(loaded.m_strEventScanFileList[3]));
            Assert.Equal("Invoices", started.m_strDocumentName);
        }
    }
}
