/*
 * Declares the batch-profile contract: named profiles are listed, loaded and removed by a short
 * type code, and several calls take a native window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace TELDANEX.ScandAllPRO {
    /// <summary>
    /// The fixed GUID gives the interface a stable identity when it is exposed through COM interop.
    /// </summary>
    [Guid("F2AE6D99-794D-4750-B1B2-CB7B52F0A96E")]
    public interface IBatchProfile {
        string[] GetList(short type);
        void Load(string name, short type);
        void Remove(string name, short type);
        void Save(IntPtr hWnd);
        void ShowScannerSettingsDialog(IntPtr hWnd);
        void ShowPrintSettingsDialog(IntPtr hWnd);
        ScannerListInfo GetScannerList(IntPtr hWnd);
        bool IsDriverDuplex();
        string[] GetSettingFileList(IntPtr hWnd);
        string GetSelectedSettingFile(IntPtr hWnd);
        void SetSelectedSettingFile(string selectedSettingFile);
    };
}
