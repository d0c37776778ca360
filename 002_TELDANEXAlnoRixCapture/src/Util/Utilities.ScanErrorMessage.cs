/*
 * Converts a failed scan or edit operation, carried as a PSCProcException, into user feedback and
 * returns the user's answer. The main window's flag is reset first. A first switch ends the call
 * quietly, returning OK, for two detail codes under four scan-end error codes. For the multifeed
 * detail code it also writes an event-log entry. Every other error brings the window into focus,
 * and a second switch picks a message from ErrorCode, DetailErrorCode and processType. That
 * message is either shown through PSCMessageBox with Yes/No buttons or handed to
 * GetScanDetailMessage with an event-log category. Any exception raised on the way is logged and
 * swallowed.
 */
using System.Windows;
using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.View;
using System;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using System.Windows.Threading;
using System.Windows.Controls;
using log4net;
using static TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.Util
{
    public partial class Utilities
    {
        /// <summary>
        /// Show error message when scan error.
        /// </summary>
        public MessageBoxResult ShowScanErrorMessage(PSCProcException exception,
                                                     CommonFunc.PROCESS_TYPE processType = CommonFunc.PROCESS_TYPE.NONE,
                                                     bool bIsFromConfig = false)
        {
            // Stays None on any path that never assigns it, such as ERR_CANCEL_BY_USER or a
            // failure caught below, so the caller can tell that no answer was given.
            MessageBoxResult mbResult = MessageBoxResult.None;
            // Holds only the text passed to PSCMessageBox or to the event log; branches that
            // delegate to GetScanDetailMessage never fill it.
            string messageContent = string.Empty;

            // The cast of the main window, the flag reset and every dialog call sit inside this
            // try, so a failure while reporting an error is logged here instead of reaching the
            // caller.
            try
            {
                // The `as` cast yields null when the current main window is not a MainWindow;
                // resetFlag would then throw, the catch logs it, and the method returns None
                // without showing anything.
                MainWindow parent = Application.Current.MainWindow as MainWindow;
                
                // <Reset Flag>
                parent.resetFlag();

                // ErrorCode selects the family of failure; many cases below also check
                // DetailErrorCode to narrow it, and some check processType to choose the wording.
                int errorCode = exception.ErrorCode;
                // First pass: only screens a few scan-end codes for detail codes that need no
                // dialog. Whatever is not returned here falls through to the second switch, so the
                // same error code is examined twice.
                switch (errorCode)
                {
                    // These four codes share one check. With any other detail code they break out
                    // and reach the second switch, where none of them is named, so they end in its
                    // default branch and are worded by processType.
                    case (int)ErrorCodeDefine.ERR_NO_SPACE_LEFT_ON_DEVICE:
                    case (int)ErrorCodeDefine.ERR_SCAN_TIME_OUT: // Scan abort because scan time out.
                    case (int)ErrorCodeDefine.ERR_PAPER_JAM_ON_CARRIER_SHEET: // Paper jam on carrier sheet error occurred.
                    case (int)ErrorCodeDefine.ERR_PAPER_EXIST_ON_FEEDER: // Paper hold on ADF.
                        // A multifeed detail code is reported through the event log instead of a
                        // dialog, and the method returns OK at once. It skips SetPSCWindowOnFocus
                        // and the second switch.
                        if (exception.DetailErrorCode == (ERROR_DETAIL_CODE)ErrorDetailCodeDefine.ERR_MULTIFEED)
                        {
                            // ParaList[0] fills the placeholder of the MsgFeederEmpty template; an
                            // empty ParaList would throw here, which the catch turns into a logged
                            // error and a None result.
                            messageContent = string.Format(Strings.MsgFeederEmpty, exception.ParaList[0]);
                            EventLogInfo eventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, Const.EVENT_LOG_MSG.BATCH_SCAN, messageContent);
                            // The entry is always filed under BATCH_SCAN whatever processType is,
                            // and bIsFromConfig is forwarded unchanged to PSCReportEvent.
                            PSCReportEvent(eventLogInfo, bIsFromConfig);
                            mbResult = MessageBoxResult.OK;
                            return mbResult;
                        }
                        else if (exception.DetailErrorCode == (ERROR_DETAIL_CODE)ErrorDetailCodeDefine.ERR_VDDID_COMMUNICATE_CODE)
                        {
                            // This detail code ends the call with OK and produces no message, no
                            // event-log entry and no focus change.
                            mbResult = MessageBoxResult.OK;
                            return mbResult;
                        }
                        // Any other detail code under these four error codes continues to the
                        // focus step and the second switch.
                        break;
                    default:
                        break;
                }

                // Brings the application window forward before any message box appears; the early
                // returns above skip this step.
                SetPSCWindowOnFocus();

                // Second pass: each case sets mbResult either from a PSCMessageBox dialog or from
                // GetScanDetailMessage, which receives the exception and an event-log category. In
                // most cases a nonzero DetailErrorCode goes to GetScanDetailMessage and a zero one
                // gets a generic text.
                switch (errorCode)
                {
                    case (int)ErrorCodeDefine.ERR_FOLDER_NO_ACCESS:
                        messageContent = Strings.MsgFolderNoAccess;
                        // Every PSCMessageBox call in this method asks for Yes/No buttons and
                        // MESSAGE_TYPE.ERROR or INFOMATION; the caller receives whatever
                        // PSCMessageBox returns.
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case ((int)ErrorCodeDefine.ERR_SCAN_PARAM): // scanning command is invalid.
                    case ((int)ErrorCodeDefine.ERR_NETWORK_BUSY): // Remote scanner or scanner is busy or scanner was removed.
                    case ((int)ErrorCodeDefine.ERR_NOT_EXIST_SCANNER): // SCSI thread not found.
                        // A zero detail code is treated as having no finer cause, so a generic
                        // text is shown; any other value is resolved by GetScanDetailMessage under
                        // BATCH_SCAN.
                        if (exception.DetailErrorCode == (ERROR_DETAIL_CODE)0)
                        {
                            // MsgUnexpectedError is a format template whose placeholder receives
                            // the name of the failed operation. The same pattern recurs below with
                            // add-scan, substitute-scan, edit-job and after-scan correction texts.
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        else
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.BATCH_SCAN);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_SYSTEM:
                    case (int)ErrorCodeDefine.ERR_APPEND_SCAN:
                    case (int)ErrorCodeDefine.ERR_RESCAN:
                    case (int)ErrorCodeDefine.ERR_ADD_SCAN_PAPER_JAM:
                    case (int)ErrorCodeDefine.ERR_ADD_SCAN_TIME_OUT:
                    case (int)ErrorCodeDefine.ERR_ADD_SCAN_FEEDER:
                        // Example: ADD_SCAN with a nonzero detail code goes to
                        // GetScanDetailMessage under ADD_SCAN. ADD_SCAN with detail zero, or
                        // BATCH_SCAN with any detail code, falls to the generic add-scan failure
                        // text.
                        if (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN
                            && exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.ADD_SCAN);
                        }
                        else if (((processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_RESCAN_FROM_EDIT)
                                 || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_APPENDAFTER)
                                 || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_APPENDBEFORE))
                                 && exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.ADD_SCAN);
                        }
                        else
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToAddScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_OUT_OF_MEMORY:
                    case (int)ErrorCodeDefine.ERR_NOT_ENOUGH_MEMORY:
                    case (int)ErrorCodeDefine.ERR_WORK_AREA:
                        // Memory and work-area errors take both the log category and the fallback
                        // text from processType. ADD_SCAN and the rescan/append types use add-scan
                        // wording, the replace/substitute types use substitute wording, and every
                        // other type gets the generic scan failure text.
                        if (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN)
                        {
                            if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                            {
                                mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.ADD_SCAN);
                            }
                            else
                            {
                                messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToAddScan);
                                mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }
                        }
                        else if ((processType == CommonFunc.PROCESS_TYPE.REPLACESCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.CHANGE_SCANNINTINFO_REPLACE_SCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.SUBSTITUTE_SCAN))
                        {
                            if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                            {
                                mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.REPLACE_SCAN);
                            }
                            else
                            {
                                messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToSubstituteScan);
                                mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }
                        }
                        else if ((processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_RESCAN_FROM_EDIT)
                                 || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_APPENDAFTER)
                                 || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_APPENDBEFORE))
                        {
                            if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                            {
                                mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.ADD_SCAN);
                            }
                            else
                            {
                                messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToAddScan);
                                mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }
                        }
                        else
                        {
                            // Reached for any process type not listed above, including BATCH_SCAN
                            // and the default NONE; the detail code is not consulted on this path.
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_REPLACE_SCAN:
                    case (int)ErrorCodeDefine.ERR_SUBSTITUTE_SCAN:
                    case (int)ErrorCodeDefine.ERR_REPLACE_IMAGE:
                        // Replace and substitute error codes always use the REPLACE_SCAN category
                        // and substitute wording, whatever processType is.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.REPLACE_SCAN);
                        }
                        else
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToSubstituteScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_INVALID_HANDLE:
                    case (int)ErrorCodeDefine.ERR_NOT_FOUND_SCANNER:
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            // A nonzero detail code is resolved under BATCH_SCAN; only a zero one
                            // builds the scanner-not-found text below.
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.BATCH_SCAN);
                        }
                        else
                        {
                            // The scanner name comes from the current document type, and an empty
                            // name is used when documentTypeBean is null, so a missing document
                            // type does not throw here.
                            string scannerName = GlobalVariablesModel.documentTypeBean != null ? GlobalVariablesModel.documentTypeBean.m_strScannerName : string.Empty;
                            messageContent = GetScannerNotFoundMsg(scannerName, PSCLicense.LicenseTypes.Unknown, false);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                    // This case and the scanning, modify and separation cases below share one
                    // pattern. A nonzero detail code goes to GetScanDetailMessage with a category
                    // fixed per case, and zero shows MsgCancelScan as information rather than as
                    // an error.
                    case (int)ErrorCodeDefine.ERR_CANCEL: // Cancel scanning.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.ADD_SCAN);
                        }
                        else
                        {
                            messageContent = Strings.MsgCancelScan;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_SCANNING: // Scanning.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.BATCH_SCAN);
                        }
                        else
                        {
                            messageContent = Strings.MsgCancelScan;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                        break;
                    // ERR_MODIFY_JOB logs under INSERT_SCAN, ERR_MODIFY_SCAN under REPLACE_SCAN,
                    // and ERR_AFTER_SEP_JOB below under ADD_DOCUMENT_SCAN; ERR_CANCEL above uses
                    // ADD_SCAN and ERR_SCANNING uses BATCH_SCAN.
                    case (int)ErrorCodeDefine.ERR_MODIFY_JOB: // Modify job.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.INSERT_SCAN);
                        }
                        else
                        {
                            messageContent = Strings.MsgCancelScan;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_MODIFY_SCAN: // Modify scan.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.REPLACE_SCAN);
                        }
                        else
                        {
                            messageContent = Strings.MsgCancelScan;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                        break;
                    case(int)ErrorCodeDefine.ERR_AFTER_SEP_JOB://After Scan Separation.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.ADD_DOCUMENT_SCAN);
                        }
                        else
                        {
                            messageContent = Strings.MsgCancelScan;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                        }
                        break;
                    // An image update failure is worded by processType. DELETE_IMAGE gets a delete
                    // failure text without looking at the detail code. Replace/substitute types
                    // resolve the detail code or fall back to substitute wording, and every other
                    // type reports an edit-job failure.
                    case (int)ErrorCodeDefine.ERR_UPDATE_IMAGE:
                        if (processType == CommonFunc.PROCESS_TYPE.DELETE_IMAGE)
                        {
                            messageContent = Strings.MsgFailedToDeleteImage;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        else if ((processType == CommonFunc.PROCESS_TYPE.REPLACESCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.CHANGE_SCANNINTINFO_REPLACE_SCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.SUBSTITUTE_SCAN))
                        {
                            if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                            {
                                mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.REPLACE_SCAN);
                            }
                            else
                            {
                                messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToSubstituteScan);
                                mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                            }
                        }
                        else
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                    // From here, most cases map one error code or a small group to a single
                    // resource string and ignore both DetailErrorCode and processType.
                    case (int)ErrorCodeDefine.ERR_INSERT_IMAGE:
                    case (int)ErrorCodeDefine.ERR_INSERT_FILE:
                    case (int)ErrorCodeDefine.ERR_INSERT_PAGE:
                        messageContent = Strings.MsgFailedToInsertFile;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_CUT_IMAGE:
                        messageContent = Strings.MsgFailedToCutImage;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_COPY_IMAGE:
                        messageContent = Strings.MsgFailedToCopyImage;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_PASTE_IMAGE:
                        // Among the image-edit errors, paste is the one that sends a nonzero
                        // detail code to GetScanDetailMessage, under the OTHER category.
                        if (exception.DetailErrorCode != (ERROR_DETAIL_CODE)0)
                        {
                            mbResult = GetScanDetailMessage(exception, Const.EVENT_LOG_MSG.OTHER);
                        }
                        else
                        {
                            messageContent = Strings.MsgFailedToPasteImage;
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                    case (int)ErrorCodeDefine.ERR_ROTATE_IMAGE:
                    case (int)ErrorCodeDefine.ERR_ROTATE_PAGE:
                        messageContent = Strings.MsgFailedToRotateImage;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_MARK_IMAGE:
                        messageContent = Strings.MsgFailedToMark;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_UNMARK_IMAGE:
                        messageContent = Strings.MsgFailedToUnMark;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_NOT_FOUND_LINK_APPLICATION:
                        messageContent = Strings.MsgNotExistLinkApplication;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_NOT_REGISTERED_2D_BARCODE_DICTIONARY:
                        messageContent = Strings.Msg2DBarcodeUnreg;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_USB_DRIVER_SETTING:
                        messageContent = Strings.MsgUSBDriverSetting;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // The profile/paramfile machine mismatch is shown with the job separation
                    // text.
                    case (int)ErrorCodeDefine.ERR_MACHINE_MISMATCH:
                        //Machine mismatch between machines specified in the profile and paramfile.
                        messageContent = Strings.MsgUseJobSeparation;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
		            case (int)ErrorCodeDefine.ERR_ADFAIQC_SET:
                        messageContent = (GetDriverType() == DocumentTypeBean.DRIVER_TYPE.TWAIN) ? Strings.MsgAIQCDriverSET : Strings.MsgAIQCDriverSET;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
		                break;
                    case (int)ErrorCodeDefine.ERR_MULTIFEED_SET:
                        messageContent = (GetDriverType() == DocumentTypeBean.DRIVER_TYPE.TWAIN) ? Strings.MsgMultiFeedDriverSET : Strings.MsgMultiFeedDriverSET;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_VIRTUALDUPLEX_ONE_SIDE:
                        //when visual duplex mode and sample page and double-sided mode
                        //when the sample page exists only one side
                        messageContent = Strings.MsgVirtualDuplexOnePage;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // Both sample-page DPI codes share MsgErrorSamplePageDpiBarcodeOnly with
                    // ERR_NO_BARCODE_DPI_BARCODE_ONLY further down.
                    case (int)ErrorCodeDefine.ERR_SAMPLE_PAGE_DPI:
                    case (int)ErrorCodeDefine.ERR_SAMPLE_PAGE_DPI_BARCODE:
                        messageContent = Strings.MsgErrorSamplePageDpiBarcodeOnly;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // Unsupported cut and copy/paste errors share MsgUnSupportedFile; the TIFF
                    // rotation, BMP, JPEG 2000 and mark cases that follow each map to their own
                    // string.
                    case (int)ErrorCodeDefine.ERR_UNSUPPORTED_CUT_IMAGE:
                        messageContent = Strings.MsgUnSupportedFile;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_UNSUPPORTED_COPY_PASTE_IMAGE:
                        messageContent = Strings.MsgUnSupportedFile;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_UNSUPPORTED_ROTATION_TIFF_IMAGE:
                        messageContent = Strings.MsgUnSupportedFileTiff;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_UNSUPPORTED_BMP_IMAGE:
                        messageContent = Strings.MsgUnSupportedFileBMP;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_UNSUPPORTED_JPEG2000:
                        messageContent = Strings.MsgUnSupportedFileFormat;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_UNSUPPORTED_MARK_IMAGE:
                        messageContent = Strings.MsgUnSupportedFileJ2K;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_MOVE_IMAGE:
                        messageContent = Strings.MsgMoveImageError;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // Failure to copy a setting file is shown with the setting-file access text,
                    // not a scan failure text.
                    case (int)ErrorCodeDefine.ERR_COPY_SETINGFILE:
                        messageContent = Strings.MsgSettingFileNoAccess;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case (int)ErrorCodeDefine.ERR_NO_BARCODE_DPI_BARCODE_ONLY:
                        messageContent = Strings.MsgErrorSamplePageDpiBarcodeOnly;
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
					case (int)ErrorCodeDefine.ERR_NOT_FOUND_MACHINE_CODE1:
                        messageContent = string.Format(Strings.MsgUnexpectedError, messageContent);
                        mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // A user cancellation shows nothing and leaves mbResult as None, and that is
                    // what the caller receives.
                    case (int)ErrorCodeDefine.ERR_CANCEL_BY_USER:
                        break;
                    // Unlisted error codes are worded by processType alone and DetailErrorCode is
                    // not consulted. This includes the four codes screened in the first switch
                    // when their detail code did not return early.
                    default:
                        // Plain batch, scan-only, PTI and rescan/append types all get the generic
                        // scan failure text.
                        if ((processType == CommonFunc.PROCESS_TYPE.BATCH_SCAN)
                            || (processType == CommonFunc.PROCESS_TYPE.SCAN_ONLY)
                            || (processType == CommonFunc.PROCESS_TYPE.PTI_SCAN)
                            || (processType == CommonFunc.PROCESS_TYPE.PTI_SCAN_ONLY)
                            || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_RESCAN_FROM_EDIT)
                            || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_APPENDBEFORE)
                            || (processType == CommonFunc.PROCESS_TYPE.ADD_SCAN_APPENDAFTER))
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        else if ((processType == CommonFunc.PROCESS_TYPE.ADD_SCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.ADD_REVERSE_SCAN))
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToAddScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        else if ((processType == CommonFunc.PROCESS_TYPE.REPLACESCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.CHANGE_SCANNINTINFO_REPLACE_SCAN)
                                 || (processType == CommonFunc.PROCESS_TYPE.SUBSTITUTE_SCAN))
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToSubstituteScan);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
						else if ((processType == CommonFunc.PROCESS_TYPE.REPLACE_SCAN_CORRECT))
                        {
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToAfterScanCorrection);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        else
                        {
                            // The default processType NONE, and any type not named above, ends
                            // here with an edit-job failure text.
                            messageContent = string.Format(Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                            mbResult = PSCMessageBox(messageContent, MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Any exception from the steps above, such as a null main window or an empty
                // ParaList, is logged with its message and swallowed; mbResult keeps the value it
                // held when the failure occurred.
                LoggerPSC.Default.Error(String.Format("Failed to ShowScanErrorMessage.ErrorCode:{0}", e.Message));
            }

            // Callers get OK for the two quiet early cases, the dialog's answer or
            // GetScanDetailMessage's result for shown errors, and None for ERR_CANCEL_BY_USER or a
            // caught failure before any result was set.
            return mbResult;
        }
    }
}
