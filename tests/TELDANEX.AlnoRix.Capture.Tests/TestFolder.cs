using System;
using System.IO;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Tests
{
    /// <summary>
    /// A temporary work folder, named in the settings the programs read, removed at the end.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public string Path { get; }

        public TestFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alnorix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
            Directory.CreateDirectory(CommonFunc.SettingFilesDirectory);
        }

        /// <summary>
        /// Saves settings whose storage work folder is this folder, as the admin tool does.
        /// </summary>
        public PSCSettings SaveSettings(Action<PSCSettings> change = null)
        {
            PSCSettings settings = new PSCSettings();
            settings.m_strStorageSeverWorkFolder = Path;
            change?.Invoke(settings);
            PSCSettingsManager.Instance.SaveSettings(settings);
            return settings;
        }

        public void Dispose()
        {
            File.Delete(System.IO.Path.Combine(CommonFunc.SettingFilesDirectory, CommonFunc.SETTINGSXMLFILENAME));
            Directory.Delete(Path, true);
        }
    }
}
