using System.IO;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.Capture
{
    /// <summary>
    /// Where TransmissionObject puts the files it downloads from the storage server.
    /// </summary>
    public class TransmissionObjectTests : System.IDisposable
    {
        private const string Server = @"\\server\Storage\";
        private readonly TestFolder folder = new TestFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        /// <summary>
        /// The paths mix both separators (the code joins Windows paths); compare them with one.
        /// </summary>
        private static string Norm(string path)
        {
            return path.Replace('\\', '/');
        }

        [Fact]
        public void DownloadedJobLandsWhereTheJobIsLookedFor()
        {
            SuspendJobBean job = new SuspendJobBean();
            job.m_JobID = "J0001";
            job.m_BackupNo = "B07";

            TransmissionObject transObj = new TransmissionObject(new[] { Server + @"work\J0001\J0001.XML", Server + @"Temp\$$$ScandAllPRO$$$\B07\page1.tif" }, job, folder.Path, null);

            Assert.Equal(Norm(SuspendJobBeanManager.Instance.GetJobXMLPath(folder.Path, "J0001")), Norm(transObj.LocalFileNameList[0]));
            string backupFolder = SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(folder.Path, "B07");
            Assert.Equal(Norm(Path.Combine(backupFolder, "page1.tif")), Norm(transObj.LocalFileNameList[1]));
            Assert.True(Directory.Exists(Path.Combine(folder.Path, "Temp", "$$$ScandAllPRO$$$")));
        }

        [Fact]
        public void DownloadedProfileKeepsItsTreeUnderTheSettingsFolder()
        {
            string[] serverFiles =
            {
                Server + "SYS01.xml",
                Server + "SYS01.png",
                Server + @"SYS01\Area\zone.xml",
                Server + @"SYS01\Area\SYS01_zone.xml",
                Server + "Area1.xml",
                @"\\server\work\Temp\$$$ScandAllPRO$$$\B07\page1.tif",
            };

            TransmissionObject transObj = new TransmissionObject(serverFiles, "SYS01", folder.Path, null);

            string root = Norm(folder.Path) + "/";
            Assert.Equal(new[]
            {
                root + "SYS01.xml",
                root + "SYS01.png",
                root + "SYS01/Area/zone.xml",
                root + "SYS01/Area/SYS01_zone.xml",
                root + "SYS01/Area1/Area1.xml",
                root + "SYS01/Temp/$$$ScandAllPRO$$$/B07/page1.tif",
            }, transObj.LocalFileNameList.ConvertAll(Norm).ToArray());
        }
    }
}
