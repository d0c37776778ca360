/*
 * Turns the detail error code carried by a PSCProcException into a localized message and records
 * it as an event through PSCReportEvent. A single switch on DetailErrorCode chooses the text. The
 * text is a plain resource string, or a resource template filled with a reason string or with the
 * first element of the exception's ParaList. It is then wrapped in an EventLogInfo with an event
 * kind and the caller-supplied msgKind. Cases that need a parameter report nothing when ParaList
 * is null or empty. Any exception raised along the way is logged and swallowed, and the method
 * returns MessageBoxResult.None on every path.
 */
using System;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Drawing.Imaging;
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Interop;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// Utilities Class
    /// </summary>
    public partial class Utilities
    {
		/// <summary>
        /// Get the information from sane exception（Detail）
        /// </summary>
        /// <param name="exception">PSCProcException</param>
        /// <param name="msgKind">Const.EVENT_LOG_MSG</param>
        /// <returns>MessageBoxResult</returns>
        private MessageBoxResult GetScanDetailMessage(PSCProcException exception, Const.EVENT_LOG_MSG msgKind)
        {

            // Nothing below assigns this variable, so the method returns MessageBoxResult.None for
            // every error code, including after an exception is caught. Callers cannot use the
            // result to learn what the user chose.
            MessageBoxResult dialogResult = MessageBoxResult.None;
            // Starts empty so that a case which assigns no text still passes a non-null string to
            // EventLogInfo. An unrecognised code string in the PDF/link branch is one such case.
            string msg = string.Empty;
            // Built fresh inside each case. For the parameterised cases it stays null when
            // ParaList is null or empty, and in those cases PSCReportEvent is never called.
            EventLogInfo expEventLogInfo = null;
            // The try covers the whole switch, so the catch below handles a null exception
            // argument, a format error or a failure inside PSCReportEvent. A null argument throws
            // on the DetailErrorCode read. None of these reach the caller.
            try
            {
                // Each case follows the same steps: set msg, build EventLogInfo(kind, msgKind,
                // msg), then call PSCReportEvent with false. When adding a code, assign msg before
                // building the EventLogInfo, because the string is passed by value at construction
                // and a later reassignment of msg does not reach the event.
                switch (exception.DetailErrorCode)
                {
                    // Simple cases like this one report a resource string unchanged. All of them
                    // use the OTHERS kind except the multifeed and all-blank-skip cases further
                    // down.
                    case ERROR_DETAIL_CODE.SCAN_FEEDEREMPTY:
                        msg = Properties.Strings.MsgFeederEmpty;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    // Interruption reasons share one template. string.Format inserts the reason
                    // text into the placeholder of MsgInterruptScanForReason, so for a cover-open
                    // stop the reported text is that template with MsgInteruptCoverOpen
                    // substituted in.
                    case ERROR_DETAIL_CODE.SCAN_COVEROPEN:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptCoverOpen);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_NOT_ENOUGH_PAPER:
                        msg = Properties.Strings.MsgNotEnoughPaper;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_RUNDOWN_SYSTEM:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptRundownSystem);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_SCANNER_NOTREADY:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptNotready);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DRIVER_OUTOF_MEMORY:   //Insufficient capacity of memory
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptOutMemory);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_CANNOT_USE_SELECTED_SCANNER: //The specified device is not found
                        msg = Properties.Strings.MsgCannotUseSelectedScanner;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DISKFULL:   //Insufficient capacity of the hard disk  
                        msg = Properties.Strings.MsgReleaseFolderDiskFull;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_MULTIFEED:    //Multi-feed detected 
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptMultifeed);
                        // One of only two cases that log with a kind other than OTHERS. Event
                        // consumers that filter on MULTIFEED depend on this case keeping that
                        // kind.
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.MULTIFEED, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_ENDORSER_PRINTHEAD_CHECK: //Authentication stamp device error 
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptEndorserCheck);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_OVER_MAX_DISPLAYABLE_PAGES:  //Preview window exceeded
                        msg = Properties.Strings.MsgOverMaxDisplayPages;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_NODEVICE:
                        // The scanner name comes from the globally held document type. When no
                        // document type is set, an empty name is passed on, which avoids a null
                        // reference.
                        string scannerName = (GlobalVariablesModel.documentTypeBean != null ? GlobalVariablesModel.documentTypeBean.m_strScannerName : string.Empty);

                        // The message text is delegated to GetScannerNotFoundMsg with the DASH
                        // license type and false. The returned string is then reported like any
                        // other case.
                        msg = GetScannerNotFoundMsg(scannerName, PSCLicense.LicenseTypes.DASH, false);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_CANNOT_USE_USB:
                        msg = Properties.Strings.MsgUSBDriverSetting;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_TWAIN_CANCELLED:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptTWAINCancelled);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_VIRTUALDUPEX_AND_DONOTSCAN:
                        msg = Properties.Strings.MsgCannotSimplexToDuplex;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_ABNORMALHARDWARE:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptAbnormalHardware);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_ALLBLANKSKIP:
                        msg = Properties.Strings.MsgAllPageBlankSkip;
                        // Uses ALLPAGEBLANKSKIP as its event kind instead of OTHERS, the second
                        // such exception in this switch.
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.ALLPAGEBLANKSKIP, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_UNSUPPORTED_DROPOUTCOLORCUSTOM:
                        msg = Properties.Strings.MsgUnSupportedDropoutColorCustom;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DRIVER_DETECTERRORSKEW:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptDetectErrorSkew);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.SCAN_DRIVER_DETECTREADINGAREAERROR:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptDetectAreaError);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.MAKE_FOLDER:
                        // Parameterised cases need at least one ParaList entry. With a null or
                        // empty list the case just breaks, so no message is built and no event is
                        // reported. Only element 0 is used: a ParaList of {"Scan01"} yields
                        // MsgCannotCreateDirectory with "Scan01" in its placeholder, and any
                        // further elements are ignored.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgCannotCreateDirectory, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.NOT_EXISTSDRIVE:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgNoDriver, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.NGCHARACTER:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgNgCharacter, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // Shares MsgFolderNoAccess with FOLDER_CANNOT_ACCESS below, so both codes
                    // produce identical text for the same parameter.
                    case ERROR_DETAIL_CODE.ACCESS_VIOLATION:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgFolderNoAccess, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.NO_SAVE_FOLDER:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgReleaseNoSaveFolder, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.CREATE_FILE:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgCreateFile, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // Same null-or-empty guard as the other parameterised cases. The first
                    // ParaList entry is formatted into MsgTooLongPath.
                    case ERROR_DETAIL_CODE.TEMPPATH_TOOLONG:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgTooLongPath, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // Both codes fall through to the same handling. Here ParaList[0] is not
                    // formatted into a template; it is compared against a fixed set of code
                    // strings to choose the message.
                    case ERROR_DETAIL_CODE.PDF_ERROR:
                    case ERROR_DETAIL_CODE.LINKAPPLICATION:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {

                            // Matching is exact and case-sensitive on the whole string. A value
                            // not listed leaves msg as string.Empty, and the event below is still
                            // reported with empty text.
                            switch (exception.ParaList[0])
                            {
                                case "SX06020E":  // PDF作成エラー（メモリ不足）
                                    msg = Properties.Strings.MsgPDFNoMemory;
                                    break;
                                case "SX06021E":  // PDF作成エラー（ディスクスペース不足）
                                    msg = Properties.Strings.MsgPDFNoDiskspace;
                                    break;
                                case "SX06022E":  //PDF作成エラー（開いたままの状態）
                                    msg = Properties.Strings.MsgPDFAlreadyOpen;
                                    break;
                                case "SX04045E": // PDFエラー
                                    msg = Properties.Strings.MsgPdfPasswdEmpty;
                                    break;
                                case "SX04046E":
                                    msg = Properties.Strings.MsgPasswordNotSame;
                                    break;
                                case "SA04101E":
                                    msg = Properties.Strings.MsgReleaseFTPFailedToUpload;
                                    break;
                                case "SA04102E":
                                    msg = Properties.Strings.MsgFTPUpload2;
                                    break;
                                case "SA04206E":
                                    msg = Properties.Strings.MsgReleaseFTPNoPasswordErr;
                                    break;
                                case "SA04401E":
                                    msg = Properties.Strings.MsgReleaseFTPConnectErr;
                                    break;
                                case "SA04402E":
                                    msg = Properties.Strings.MsgReleaseFTPConnectServerErr;
                                    break;
                                case "SA04403E":
                                    msg = Properties.Strings.MsgReleaseFTPCreateDirErr;
                                    break;
                                case "SA04404E":
                                    msg = Properties.Strings.MsgReleaseFTPSetCurrentDirErr;
                                    break;
                                case "SA06501E":
                                    msg = Properties.Strings.MsgReleaseFTPNoFilenameErr;
                                    break;
                                case "SX06999E":  //プログラムエラー
                                    msg = Properties.Strings.MsgPDFProgramErr;
                                    break;
                            }
                            // Reached for every ParaList[0] value, matched or not, as long as
                            // ParaList has at least one entry.
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.FOLDER_CANNOT_ACCESS:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgFolderNoAccess, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // The first ParaList entry is inserted into MsgReleaseApplication. As with the
                    // other parameterised codes, a missing parameter means nothing is logged.
                    case ERROR_DETAIL_CODE.STARTAPPLICATION:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgReleaseApplication, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.NGWINDOWSDEVICE:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgNGWindowsDevice, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // Five codes fall through to one case and all report MsgOutOfMemory, so the
                    // logged text does not tell them apart. Give a code its own case if it needs
                    // different text.
                    case ERROR_DETAIL_CODE.SCAN_NOTINIT:
                    case ERROR_DETAIL_CODE.SCAN_PARAM:
                    case ERROR_DETAIL_CODE.PROGRAM:
                    case ERROR_DETAIL_CODE.SERUENCE:
                    case ERROR_DETAIL_CODE.OUTOFMEMORY:
                        msg = Properties.Strings.MsgOutOfMemory;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.PIX_INTERRUPT:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            // Uses its own template, MsgInterruptScanForPIX, rather than the
                            // shared interruption template, and fills it with ParaList[0].
                            msg = string.Format(Properties.Strings.MsgInterruptScanForPIX, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // The mark variant of blank-page deletion has its own message. The job and
                    // batch separator variants below share a different one.
                    case ERROR_DETAIL_CODE.BLANKPAGE_DEL_MARK:
                        msg = Properties.Strings.MsgBlankPageMarkDriverSET;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.BLANKPAGE_DEL_JOBSEPA:
                    case ERROR_DETAIL_CODE.BLANKPAGE_DEL_BATCHSEPA:
                        msg = Properties.Strings.MsgBlankPageSepDriverSET;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    // The braces around the ASC case bodies only add a scope. The break inside
                    // each block still ends its switch case.
                    case ERROR_DETAIL_CODE.ERRCODE_ASC_DRIVER_UNSUPPORT:
                        {
                            msg = Properties.Strings.MsgNotSupportASCPSIP;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    case ERROR_DETAIL_CODE.ERRCODE_ASC_RAWDATA_SET:
                        {
                            msg = Properties.Strings.MsgFailedCreateRawData;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    case ERROR_DETAIL_CODE.ERRCODE_ASC_RAWDATA_GET:
                        {
                            msg = Properties.Strings.MsgFailedGetRawData;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    case ERROR_DETAIL_CODE.ERRCODE_ASC_UNABLE:
                        {
                            msg = Properties.Strings.MsgNotSupportASCPSIPSetting;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    // SCAN_OTHER and any ERROR_DETAIL_CODE value without its own case end here.
                    // They report the generic unexpected-error template filled with
                    // MsgFailedToEditJob.
                    case ERROR_DETAIL_CODE.SCAN_OTHER:
                    default:
                        msg = string.Format(Properties.Strings.MsgUnexpectedError, Properties.Strings.MsgFailedToEditJob);

                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                }
            }
            catch (Exception exp)
            {
                // The logged text places exp.Message after the ErrorCode label. The
                // DetailErrorCode being handled is not part of it, and the exception is not
                // rethrown.
                LoggerPSC.Default.Error(string.Format("Failed to GetScanDetailMessage.ErrorCode:{0}", exp.Message));
            }
            // Returned whether or not an event was reported. Callers cannot tell from the result
            // whether the switch completed or the catch ran.
            return dialogResult;
        }
    }
}
