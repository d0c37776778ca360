using System.Linq;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The detail error code.
    /// </summary>
    public enum DetailErrorCode
    {
        /// <summary>
        /// The success.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The error.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Error when loading library.
        /// </summary>
        LoadLibraryError = 2,

        /// <summary>
        /// Error when freeing library.
        /// </summary>
        FreeLibraryError = 3,

        /// <summary>
        /// Error when open the DSM.
        /// </summary>
        OpenDSMError = 4,

        /// <summary>
        /// Error when close the DSM.
        /// </summary>
        CloseDSMError = 5,

        /// <summary>
        /// Error when open the DS.
        /// </summary>
        OpenDSError = 6,

        /// <summary>
        /// Error when close the DS.
        /// </summary>
        CloseDSError = 7,

        /// <summary>
        /// Error when call DS user interface.
        /// </summary>
        DsUserInterfaceError = 8,

        /// <summary>
        /// Error when enable the DS.
        /// </summary>
        EnableDSError = 9,

        /// <summary>
        /// Error when disable the DS.
        /// </summary>
        DisableDSError = 10,

        /// <summary>
        /// Error when transfer the picture.
        /// </summary>
        TransferPicturesError = 11,

        /// <summary>
        /// Error when reset the pending transfers.
        /// </summary>
        ResetPendingTransfersError = 12,

        /// <summary>
        /// Error when set the capabilitys.
        /// </summary>
        SetCapError = 13,

        /// <summary>
        /// Error when  get the capabilitys.
        /// </summary>
        GetCapError = 14,

        /// <summary>
        /// Error when save driver profile.
        /// </summary>
        SaveDriverProfileError = 15,

        /// <summary>
        /// Error when get data from driver.
        /// </summary>
        GetSourceStreamFromDriverError = 16,

        /// <summary>
        /// Error when save the data to file.
        /// </summary>
        WriteSourceStreamToFileError = 17,

        /// <summary>
        /// Error when get the data from file.
        /// </summary>
        GetSourceStreamFromFileError = 18,

        /// <summary>
        /// Error when set data to driver.
        /// </summary>
        WriteSourceStreamToDriverError = 19,

        /// <summary>
        /// Error when set the seettings to driver.
        /// </summary>
        SetScannerInfoToDriverError = 20,

        /// <summary>
        /// Error when start the reprocess mode.
        /// </summary>
        SetReprocessModeError = 21,

        /// <summary>
        /// The unknow error when do triplet.
        /// </summary>
        DoTripletError = 22,

        /// <summary>
        /// Error when set the twain patch code settings.
        /// </summary>
        SetTwainPatchCodeSettingsError = 23,

        /// <summary>
        /// The unknow error when do array.
        /// </summary>
        DoTwainArrayError = 24,

        /// <summary>
        /// Error when save driver profile. (not support)
        /// </summary>
        SaveDriverProfileUnsupport = 25,

        /// <summary>
        /// The Other.
        /// </summary>
        Other = 99,


        /// <summary>
        /// Error when set the blank page settings to driver.
        /// </summary>
        CheckBlankPageSettingsError = 100,

        /// <summary>
        /// Error when set the AIQC settings to driver.
        /// </summary>
        CheckAIQCSettingsError = 101,

        /// <summary>
        /// Error when set the multi feed settings to driver.
        /// </summary>
        CheckMultiFeedSettingsError = 102,

        /// <summary>
        /// Error when set the resolution to driver.
        /// </summary>
        CheckResolutionError = 103,

        /// <summary>
        /// Error when check driver support SRGB.
        /// </summary>
        ASCCheckSRGBError = 104,

        /// <summary>
        /// Error when check driver support AssistantScan.
        /// </summary>
        ASCCheckAssistantScanFromScanSettingsError = 105,

        /// <summary>
        /// Error when set the multi feed options to driver.
        /// </summary>
        AIQCMultiFeedMarkForAutoSelectedScannerCheckError = 106,

        /// <summary>
        /// Error when check temp folder.
        /// </summary>
        CheckTempFolderError = 107,

        /// <summary>
        /// The user cancelled the choice of the scanner.
        /// </summary>
        UserCancelled = 108,

        /// <summary>
        /// The scan was cancelled in the driver.
        /// </summary>
        ScanCancel = 109
    }
}
