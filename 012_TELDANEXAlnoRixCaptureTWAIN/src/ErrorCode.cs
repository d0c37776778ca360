using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The error code.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Failed.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Failed to get the scanner name.
        /// </summary>
        FailedGetSannerNameList = 2,

        /// <summary>
        /// Failed to show the scanner settings dialog.
        /// </summary>
        FailedShowScannerSettingsDialog = 3,

        /// <summary>
        /// Failed to scan.
        /// </summary>
        FailedScan = 4,

        /// <summary>
        /// Failed to cancel scan.
        /// </summary>
        FailedCancelScan = 5,

        /// <summary>
        /// The thread was aborted.
        /// </summary>
        ThreadError = 6,

        /// <summary>
        /// Failed to get scanner root key names from scanfsd.exe.
        /// </summary>
        FailedGetDriverProfileList = 7,

        /// <summary>
        /// Failed to get selected scanner information from scanfsd.exe.
        /// </summary>
        FailedGetSelectedDriverProfile = 8,

        /// <summary>
        /// Failed to set selected scanner information to scanfsd.exe.
        /// </summary>
        FailedSetSelectedDriverProfile = 9,

        /// <summary>
        /// Failed to get scanner information that driver is holding.
        /// </summary>
        FailedGetScanSettingsInfo = 10,

        /// <summary>
        /// Failed to set scanner information to driver.
        /// </summary>
        FailedSetScanSettingsInfo = 11,

        /// <summary>
        /// Failed to close Data Source.
        /// </summary>
        FailedClose = 12,

        /// <summary>
        /// Failed to get driver ds name.
        /// </summary>
        FailedGetDataSource = 13,

        /// <summary>
        /// Failed to confirm connection with driver.
        /// </summary>
        FailedGetIsOpenScanner = 14,

        /// <summary>
        /// Failed to get assisted scan enable from driver.
        /// </summary>
        FailedGetAssistedScanEnableFromDriver = 15
    }
}
