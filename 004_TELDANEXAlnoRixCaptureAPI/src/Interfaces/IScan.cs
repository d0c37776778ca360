/*
 * Declares the scanning contract as an abstract class: initialization with a window, scanner and
 * profile selection, reading and writing scan settings, starting and cancelling scans, and
 * closing. Scan progress and checks reach the caller through the callbacks registered with
 * SetEvnets, and completion through the RunWorkerCompletedEventHandler passed to DoScan and
 * ShowScanSettingsDialog. Most members also take an isBackToPrevStatus flag.
 */
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;
using ASCSettings = TELDANEX.AlnoRix.Capture.API.Settings.ASCSettings;
using ScanSettingsInfo = TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo;
using System;
using System.ComponentModel;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.API.Interfaces
{
    public abstract class IScan
    {
        /// <summary>
        /// Callbacks the implementation can query during a scan; IsExistErrInPageScanHandler
        /// returns the error it found through its out parameter.
        /// </summary>
        public delegate bool IsOverMaxDisplayablePagesHandler();
        public delegate bool IsAfterScanSaveCompletedHandler();
        public delegate bool IsExistErrInPageScanHandler(out PSCException pscEx);

        public abstract void Init(Window window);
        /// <summary>
        /// ascSettings is optional and defaults to null.
        /// </summary>
        public abstract void DoScan(BatchInfo.SCAN_MODE scanMode, ProfileSettings bpSettings, string tempFolder, RunWorkerCompletedEventHandler completedEventHandler, ASCSettings ascSettings = null);
        public abstract void GetScannerList(out string[] scannerList);
        public abstract void GetSelectedSettingFile(out string profileName, bool isBackToPrevStatus);
        public abstract void GetSettingFileList(out string[] settingsProfileList, bool isBackToPrevStatus);
        public abstract void SetSelectedProfile(string profileName, bool isBackToPrevStatus);
        public abstract void SetScannerName(string scannerName);
        public abstract void CheckOpenScanner(bool isBackToPrevStatus);
        public abstract void ShowScanSettingsDialog(IntPtr handle, RunWorkerCompletedEventHandler completedEventHandler = null);
        /// <summary>
        /// isBackToPrevStatus defaults to true when Close is called without arguments.
        /// </summary>
        public abstract void Close(bool isBackToPrevStatus = true); 
        /// <summary>
        /// The settings are passed by ref, so an implementation can replace the caller's
        /// ScanSettingsInfo value.
        /// </summary>
        public abstract void SetScanSettingsInfo(ref ScanSettingsInfo scanSettingsInfo, bool isSaveMode, bool isBackToPrevStatus);
        public abstract void GetScanSettingsInfo(out ScanSettingsInfo scanSettingsInfo, bool isBackToPrevStatus);
        public abstract void SetEvnets(DataSourceManager.AfterScanSaveFileHandler afterScanSave, IsAfterScanSaveCompletedHandler _isAfterScanSaveCompleted, IsOverMaxDisplayablePagesHandler _isOverMaxDisplayablePages, IsExistErrInPageScanHandler _isExistErrInPageScan, DataSourceManager.CheckAiqcMarkHandler checkAiqcMark, DataSourceManager.ScanJamHandler stopWithJam);

        public abstract bool IsAssistedScanEnabled(bool isBackToPrevStatus);
        public abstract void CancelScan();
        public abstract bool IsASCDriverSupport();
    }
}
