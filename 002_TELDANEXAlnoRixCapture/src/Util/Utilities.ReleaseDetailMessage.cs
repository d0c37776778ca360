/*
 * Turns a failed release or scan into the text shown to the user, and clears the static
 * command-line scan state. GetReleaseDetailMessage switches on the exception's detail code.
 * Interrupt codes place a specific reason inside one shared "interrupted" format. File and folder
 * codes put the first ParaList entry into their message, and fall back to the generic save-failure
 * text when there is no entry. PDF and link-application codes look up a message id taken from
 * ParaList[0]. The no-device code hands off to GetScannerNotFoundMsg, which asks
 * IsDiskImportAllowed whether an import-named scanner may be used. ResetCommandLineFlags writes
 * fixed values into fields of GlobalVariablesModel, which other code reads.
 */
#region

using System;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
#endregion

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class Utilities
    {
        /// <summary>
        /// Get message reason from exception thrown after Release
        /// </summary>
        /// <param name="exception">Exception thrown after Release</param>
        /// <returns>Message reason after Release</returns>
        public string GetReleaseDetailMessage(PSCProcException exception)
        {
            // Starts empty so the method still returns a string if the switch throws. For example,
            // a null exception makes the DetailErrorCode read below throw, the catch logs it, and
            // the empty text is returned.
            var reason = string.Empty;
            try
            {
                // Each case assigns exactly one resource string. Codes not listed reach the
                // default and get the generic save-failure text.
                switch (exception.DetailErrorCode)
                {
                    case ERROR_DETAIL_CODE.SCAN_FEEDEREMPTY:
                        // Feeder-empty is reported with its own text, not wrapped in the shared
                        // interrupt format.
                        reason = Strings.MsgFeederEmpty;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_COVEROPEN:
                        // The shared interrupt format takes the specific cause as its single
                        // argument. Cover-open therefore reads as the common "interrupted"
                        // sentence with the cover-open text filled in. The other interrupt cases
                        // below follow the same pattern.
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptCoverOpen);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_NOT_ENOUGH_PAPER:
                        reason = Strings.MsgNotEnoughPaper;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_RUNDOWN_SYSTEM:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptRundownSystem);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_SCANNER_NOTREADY:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptNotready);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DRIVER_OUTOF_MEMORY:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptOutMemory);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_CANNOT_USE_SELECTED_SCANNER:
                        reason = Strings.MsgCannotUseSelectedScanner;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DISKFULL:
                        // Disk-full during release uses a release-specific text, not the shared
                        // interrupt format.
                        reason = Strings.MsgReleaseDiskFull;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_MULTIFEED:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptMultifeed);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_ENDORSER_PRINTHEAD_CHECK:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptEndorserCheck);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_OVER_MAX_DISPLAYABLE_PAGES:
                        reason = Strings.MsgOverMaxDisplayPages;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_NODEVICE:
                        // Uses the scanner name from the current document type when one is set,
                        // and an empty name otherwise. An empty name makes GetScannerNotFoundMsg
                        // skip its import check and return only the list-failure text.
                        var selectedDeviceName = GlobalVariablesModel.documentTypeBean != null ? GlobalVariablesModel.documentTypeBean.m_strScannerName : string.Empty;
                        // Passes the MobileScan license type with activation false, so
                        // IsDiskImportAllowed falls through to that false flag. A selected scanner
                        // whose name contains "Import" therefore produces the no-import message
                        // here.
                        reason = this.GetScannerNotFoundMsg(selectedDeviceName, PSCLicense.LicenseTypes.MobileScan, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_CANNOT_USE_USB:
                        reason = Strings.MsgUSBDriverSetting;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_TWAIN_CANCELLED: // interupted by operator
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptTWAINCancelled);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_VIRTUALDUPEX_AND_DONOTSCAN:
                        // Virtual duplex combined with do-not-scan is reported as a
                        // simplex-to-duplex conversion that cannot be done.
                        reason = Strings.MsgCannotSimplexToDuplex;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_ABNORMALHARDWARE:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptAbnormalHardware);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_ALLBLANKSKIP:
                        reason = Strings.MsgAllPageBlankSkip;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_UNSUPPORTED_DROPOUTCOLORCUSTOM:
                        reason = Strings.MsgUnSupportedDropoutColorCustom;
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DRIVER_DETECTERRORSKEW:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptDetectErrorSkew);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DRIVER_DETECTREADINGAREAERROR:
                        reason = string.Format(Strings.MsgInterruptScanForReason, Strings.MsgInteruptDetectAreaError);
                        break;
                    case ERROR_DETAIL_CODE.MAKE_FOLDER:
                        // ParaList[0] supplies the detail, such as the folder that could not be
                        // made, for the message placeholder. The null check comes first so a
                        // missing list and an empty list both take the generic save-failure text
                        // instead of throwing.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseCannotCreateDirectory, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.NOT_EXISTSDRIVE:
                        // Same guard as above; the first parameter fills the missing-drive
                        // message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgNoDriver, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.NGCHARACTER:
                        // Same guard; the first parameter fills the NG-character message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgNgCharacter, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.FOLDER_CANNOT_ACCESS: 
                        // Same guard; the first parameter fills the inaccessible-folder message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseFolderCannotAccess, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.NO_SAVE_FOLDER:
                        // Same guard; the first parameter fills the no-save-folder message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseNoSaveFolder, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.CREATE_FILE:
                        // Same guard; the first parameter fills the create-file message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseCreateFile, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.TEMPPATH_TOOLONG:
                        // Same guard; the first parameter fills the too-long-name message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgTooLongFileName, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.SAVE_FILE_FAILED:
                        // Same guard; the first parameter fills the save-failed message.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseImageFailed, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    // PDF and link-application errors share one lookup. Here ParaList[0] is a
                    // message id that selects a fixed text, not a value inserted into a format.
                    case ERROR_DETAIL_CODE.PDF_ERROR:
                    case ERROR_DETAIL_CODE.LINKAPPLICATION:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            // The id is compared as an exact, case-sensitive string. Each id maps
                            // to one fixed resource text.
                            switch (exception.ParaList[0])
                            {
                                case "SX06020E" :
                                    reason = Strings.MsgPDFNoMemory;
                                    break;
                                case "SX06021E" :
                                    reason = Strings.MsgPDFNoDiskspace;
                                    break;
                                case "SX06022E":
                                    reason = Strings.MsgPDFAlreadyOpen;
                                    break;
                                case "SX04045E":
                                    reason = Strings.MsgPdfPasswdEmpty;
                                    break;
                                case "SX04046E":
                                    reason = Strings.MsgPasswordNotSame;
                                    break;
                                case "SA04101E":
                                    reason = Strings.MsgReleaseFTPFailedToUpload;
                                    break;
                                case "SA04102E":
                                    reason = Strings.MsgFTPUpload2;
                                    break;
                                case "SA04206E":
                                    reason = Strings.MsgReleaseFTPNoPasswordErr;
                                    break;
                                case "SA04401E":
                                    reason = Strings.MsgReleaseFTPConnectErr;
                                    break;
                                case "SA04402E":
                                    reason = Strings.MsgReleaseFTPConnectServerErr;
                                    break;
                                case "SA04403E":
                                    reason = Strings.MsgReleaseFTPCreateDirErr;
                                    break;
                                case "SA04404E":
                                    reason = Strings.MsgReleaseFTPSetCurrentDirErr;
                                    break;
                                case "SA06501E":
                                    reason = Strings.MsgReleaseFTPNoFilenameErr;
                                    break;
                                case "SX06999E":
                                    reason = Strings.MsgPDFProgramErr;
                                    break;
                                // Any id not in the table gets the generic save-failure text.
                                default:
                                    reason = Strings.MsgFailedToSaveJob;
                                    break;
                            }
                        }
                        break;
                    // Access violation uses the same guarded first-parameter pattern, here for the
                    // folder-no-access message.
                    case ERROR_DETAIL_CODE.ACCESS_VIOLATION:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgFolderNoAccess, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    // The first parameter fills the application-start failure message; no entry
                    // gives the generic text.
                    case ERROR_DETAIL_CODE.STARTAPPLICATION:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseApplication, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    // The first parameter fills the Windows-device NG message; no entry gives the
                    // generic text.
                    case ERROR_DETAIL_CODE.NGWINDOWSDEVICE:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgReleaseWindowsDeviceNG, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    case ERROR_DETAIL_CODE.FILENAME_EMPTY:
                        // Empty-file-name errors point the user to a possibly empty naming schema.
                        // No parameter is read.
                        reason = Strings.MsgMayBeEmptyNameSchema;
                        break;
                    // These five codes fall through to a single assignment and all show the
                    // out-of-memory text.
                    case ERROR_DETAIL_CODE.SCAN_NOTINIT:
                    case ERROR_DETAIL_CODE.SCAN_PARAM:
                    case ERROR_DETAIL_CODE.PROGRAM:
                    case ERROR_DETAIL_CODE.SERUENCE:
                    case ERROR_DETAIL_CODE.OUTOFMEMORY:
                        reason = Strings.MsgOutOfMemory;
                        break;
                    // Overwrite-cancel puts the first parameter into the overwrite message, with
                    // the usual generic fallback.
                    case ERROR_DETAIL_CODE.RELEASE_OVERWRITE_CANCEL:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgErrorToOverwrite, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    // The first parameter fills the PIX interrupt message; no entry gives the
                    // generic text.
                    case ERROR_DETAIL_CODE.PIX_INTERRUPT:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            reason = string.Format(Strings.MsgInterruptScanForPIX, exception.ParaList[0]);
                        }
                        else
                        {
                            reason = Strings.MsgFailedToSaveJob;
                        }
                        break;
                    default:
                        reason = Strings.MsgFailedToSaveJob;
                        break;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged. The caller still gets whatever reason held
                // before the failure, usually the initial empty string.
                LoggerPSC.Default.Error(string.Format("Failed to GetReleaseDetailMessage.ErrorCode:{0}", e.Message));
            }

            return reason;
        }
        /// <summary>
        /// Get Scanner Not Found Mssage
        /// </summary>
        /// <param name="scannerName">ScannerName</param>
        /// <param name="licType">license type</param>
        /// <param name="isImportActivated">Is Import Activated</param>
        /// <returns></returns>
        public string GetScannerNotFoundMsg(string scannerName, PSCLicense.LicenseTypes licType, bool isImportActivated)
        {
            // Start and end debug lines bracket the method so each call is visible in the log.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // The default is the first list-failure text. The product-type check below replaces it
            // for every product except AlnoRixIP.
            var result = Strings.MsgFailedToGetScannerList;
            // Only AlnoRixIP keeps the first list-failure text; every other product type uses
            // the alternative wording.
            if (GlobalVariablesModel.GetPSCProductType() != PSCLicense.PSCProductType.AlnoRixIP)
            {
                result = Strings.MsgFailedToRealGetScannerList;
            }
            // The product type is read a second time and passed on. The disk-import decision
            // depends on it together with the given license type and activation flag.
            var isDiskImportAllowed = IsDiskImportAllowed(GlobalVariablesModel.GetPSCProductType(), licType, isImportActivated);
            // The import override applies only to a non-empty name that contains "Import" as a
            // case-sensitive substring, and only when disk import is not allowed. In every other
            // case the list-failure text chosen above is kept.
            if (!string.IsNullOrEmpty(scannerName) && scannerName.Contains("Import") && !isDiskImportAllowed)
            {
                // This replaces either list-failure text, so the no-import message takes priority
                // whenever its conditions hold.
                result = Strings.MsgNoImport;
            }

            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }
        /// <summary>
        /// The checks run in a fixed order, and the product type wins over the license. Trial or
        /// MobileScan products return false even with a DiskImport license. Any other product with
        /// a DiskImport license returns true whatever the activation flag. Otherwise the activation
        /// flag is the answer. For example, AlnoRixIP with a non-DiskImport license and the flag
        /// true returns true.
        /// </summary>
        public static bool IsDiskImportAllowed(PSCLicense.PSCProductType productType, PSCLicense.LicenseTypes licType, bool IsDiskImportActivated)
        {
            // Product-type veto; it is checked first so that a license cannot grant import to
            // these product types.
            if (productType == PSCLicense.PSCProductType.Trial ||
                productType == PSCLicense.PSCProductType.MobileScan)
            {
                return false;
            }
            // A DiskImport license grants import without regard to activation.
            if (licType == PSCLicense.LicenseTypes.DiskImport)
            {
                return true;
            }
            // For the remaining license types, activation alone decides.
            return IsDiskImportActivated;
        }
        /// <summary>
        /// Reset CommandLine Flags
        /// </summary>        
        public void ResetCommandLineFlags()
        {
            // Start and end debug lines bracket the reset in the log.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:Start", MethodBase.GetCurrentMethod()));
            
            try
            {
                // The assignments below change static shared state, so every reader of
                // GlobalVariablesModel sees the reset command-line values afterwards.
                GlobalVariablesModel.m_bCommandLineScanning = false;
                // The scan list index goes back to -1, the value this reset uses for the XML list
                // item control.
                GlobalVariablesModel.m_iScanListIndex = -1;             // XML list item control

                // Names and folders are cleared to empty strings rather than null, so readers can
                // test them with an emptiness check.
                GlobalVariablesModel.m_strScanDocXmlFileName = string.Empty; // XML file for document type
                GlobalVariablesModel.m_strHotkeyName = string.Empty;         // Hotkey name
                // The scan-up and exit command flags are both cleared, so no command-line scan or
                // exit request remains pending.
                GlobalVariablesModel.m_bCommandLineScan = false;             // Scan-up command
                GlobalVariablesModel.m_bCommandLineExit = false;             // Exit command
                GlobalVariablesModel.m_strCommandLineBatchFolder = string.Empty;// Input Batch Folder name
            }
            catch (Exception e)
            {
                // Only the exception message is logged. Fields assigned before a failure stay
                // reset, and the later ones keep their previous values.
                LoggerPSC.Default.Error(string.Format("Failed to ResetCommandLineFlags.ErrorCode:{0}", e.Message));
            }

            // The end line is written whether or not the reset failed, because the catch above
            // does not rethrow.
            LoggerPSC.Default.Debug(string.Format("Utilities.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
