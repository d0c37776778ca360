using System;
using TELDANEX.AlnoRix.Capture.Control.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Control.Interface.Bean.MainWindow;
using TELDANEX.AlnoRix.Capture.Control.Interface.Scan;
using TELDANEX.AlnoRix.Capture.Control.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using Scanner;
using TELDANEX.AlnoRix.Capture.Control.Interface.Explorer;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Property;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.WIA;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.WIA;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Scan;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Service;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Util;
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

            // Never reassigned, so every path, including the catch, returns MessageBoxResult.None.
            // Callers get no user choice back from this method.
            MessageBoxResult dialogResult = MessageBoxResult.None;
            string msg = string.Empty;
            EventLogInfo expEventLogInfo = null;
            try
            {
                // Each case sets msg, wraps it with msgKind in an EventLogInfo and reports it.
                // msgKind is passed through unchanged, so the caller decides the log message
                // category.
                switch (exception.DetailErrorCode)
                {
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_PAPER:
                        msg = Properties.Strings.MsgFeederEmpty;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        // The second argument is false in every case of this method. Each case
                        // reports exactly one event before breaking.
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_COVER_OPEN:
                        // The cases built with MsgInterruptScanForReason insert a short reason
                        // string into one shared "scan interrupted" template. Changing that
                        // template changes every such message at once.
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptCoverOpen);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_LACK_FOR_PAPER:
                        msg = Properties.Strings.MsgNotEnoughPaper;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_RUNDOWN:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptRundownSystem);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NOT_READY:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptNotready);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_OUT_OF_MEMORY:   //Insufficient capacity of memory
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptOutMemory);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NOT_SUCH_DEVICE: //The specified device is not found
                        msg = Properties.Strings.MsgCannotUseSelectedScanner;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_DISK_FULL:   //Insufficient capacity of the hard disk  
                        msg = Properties.Strings.MsgReleaseFolderDiskFull;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    // Multi-feed is logged under the MULTIFEED event kind rather than OTHERS. That
                    // lets event-log consumers filter it apart from the general interruptions.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_INVAL_AT_END:    //Multi-feed detected 
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptMultifeed);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.MULTIFEED, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    // Per the existing comment, this code stands for an endorser device error, so
                    // the endorser-check reason is used.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_INVAL_DIRECTION: //Authentication stamp device error 
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptEndorserCheck);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    // Per the existing comment, this code is raised when the preview page limit is
                    // exceeded, so the max-display-pages text is shown.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_INVAL_UNIT:  //Preview window exceeded
                        msg = Properties.Strings.MsgOverMaxDisplayPages;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_SUPPORT:
                        // documentTypeBean may be null at this point. An empty scanner name is
                        // passed on then, so the lookup below never dereferences null.
                        string scannerName = (GlobalVariablesModel.documentTypeBean != null ? GlobalVariablesModel.documentTypeBean.m_strScannerName : string.Empty);

                        // The license type is fixed to DASH and the last flag to false for this
                        // code, whatever license the running install has.
                        msg = GetScannerNotFoundMsg(scannerName, PSCLicense.LicenseTypes.DASH, false);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_CANNOT_USE_USB:
                        msg = Properties.Strings.MsgUSBDriverSetting;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_TWAIN_CANCEL:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptTWAINCancelled);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_CANNOT_SIMPLEX_TO_DUPLEX:
                        msg = Properties.Strings.MsgCannotSimplexToDuplex;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_ABNORMAL_OF_HARDWARE:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptAbnormalHardware);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_BLANKPAGE_SKIP:
                        msg = Properties.Strings.MsgAllPageBlankSkip;
                        // All-pages-blank is the other case with its own event kind,
                        // ALLPAGEBLANKSKIP. Every remaining case uses OTHERS.
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.ALLPAGEBLANKSKIP, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_SUPPORT_DROPOUT_COLOR_CUSTOM:
                        msg = Properties.Strings.MsgUnSupportedDropoutColorCustom;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_ERR_SKEW:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptDetectErrorSkew);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_ERR_READ_AREA:
                        msg = string.Format(Properties.Strings.MsgInterruptScanForReason, Properties.Strings.MsgInteruptDetectAreaError);
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_ACCESS_CTG_FOLDER:
                        // Cases that read ParaList[0] report only when the list is non-null and
                        // has at least one entry. With a null or empty list, nothing is logged and
                        // the method still returns None.
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            // ParaList[0] fills placeholder {0} of the resource string. If the
                            // resource has more placeholders than one, string.Format throws and
                            // the catch below handles it.
                            msg = string.Format(Properties.Strings.MsgCannotCreateDirectory, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_EXIST_CTG:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgNoDriver, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_EXIST_SAVED_CTG:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            // The saved-category case uses the invalid-character text with the
                            // name from ParaList[0].
                            msg = string.Format(Properties.Strings.MsgNgCharacter, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_ACCESS_FILE_FOLDER:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgFolderNoAccess, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_DIR:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgReleaseNoSaveFolder, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NOCREATE_FILE:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgCreateFile, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_INVAL_PATH_LONG:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgTooLongPath, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_ERRWRITEPDF:
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_ERRWRITEMULTI:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {

                            // ParaList[0] holds a message ID string here, not a path as in the
                            // other ParaList cases. The ID picks the text, and both the PDF-write
                            // and the multi-page-write detail codes share this table.
                            switch (exception.ParaList[0])
                            {
                                // For example, ParaList[0] = "SX06021E" selects the PDF disk-space
                                // text.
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
                                // The SA codes select FTP upload and connection texts, while the
                                // SX codes select PDF texts.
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
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // INVAL_PATH reuses the folder-no-access text used by NO_ACCESS_FILE_FOLDER.
                    // The ParaList entry is shown in place of the first format slot.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_INVAL_PATH:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgFolderNoAccess, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NEWARRIVE:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgReleaseApplication, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NO_SCANNER:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgNGWindowsDevice, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    // These five processing-module errors are all reported as out of memory with
                    // one shared text, and no ParaList value is used.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SXIMGCPL_ERR:
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SXCLRCPL_ERR:
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SXMPLCTR_ERR:
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SXSKWDTC_ERR:
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SXSKWCCTR_ERR:
                        msg = Properties.Strings.MsgOutOfMemory;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_IPCERR:
                        if (exception.ParaList != null && exception.ParaList.Count > 0)
                        {
                            msg = string.Format(Properties.Strings.MsgInterruptScanForPIX, exception.ParaList[0]);
                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                        }
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_BLANKING_SETERR:
                        msg = Properties.Strings.MsgBlankPageMarkDriverSET;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    // Both separation setting errors map to the same blank-page-separation driver
                    // message.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SEPARATION_SETERR:
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_SEPARATIONWORD_SETERR:
                        msg = Properties.Strings.MsgBlankPageSepDriverSET;
                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NOTWORDERR:
                        {
                            msg = Properties.Strings.MsgNotSupportASCPSIP;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_OUTIMGDTAPS_ERR:
                        {
                            msg = Properties.Strings.MsgFailedCreateRawData;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_INIMGDTAPS_ERR:
                        {
                            msg = Properties.Strings.MsgFailedGetRawData;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_NOTWORD_SETERR:
                        {
                            msg = Properties.Strings.MsgNotSupportASCPSIPSetting;

                            expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                            PSCReportEvent(expEventLogInfo, false);
                            break;
                        }
                    // UNDEFINED and any code not listed above share the generic unexpected-error
                    // text. A new detail code added to ERROR_DETAIL_CODE lands here until it gets
                    // its own case.
                    case ERROR_DETAIL_CODE.C_DETAIL_RESULT_UNDEFINED:
                    default:
                        // The generic text is formatted with the "failed to edit job" reason,
                        // whichever operation actually raised the exception.
                        msg = string.Format(Properties.Strings.MsgUnexpectedError, Properties.Strings.MsgFailedToEditJob);

                        expEventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.OTHERS, msgKind, msg);
                        PSCReportEvent(expEventLogInfo, false);
                        break;
                }
            }
            catch (Exception exp)
            {
                // Any exception raised while building or reporting a message is logged and
                // swallowed, so the caller still receives None and never sees a second exception.
                LoggerPSC.Default.Error(string.Format("Failed to GetScanDetailMessage.ErrorCode:{0}", exp.Message));
            }
            // dialogResult is still its initial None here on every path.
            return dialogResult;
        }
    }
}
