using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// Numbers the counter code of the scan process names.
    /// </summary>
    public static class UtilityProc
    {
        /// <summary>Zero: the document counter index, and "no count".</summary>
        public const int ZERO = 0;

        /// <summary>One: the page counter index, and the first counter value.</summary>
        public const int ONE = 1;

        /// <summary>Minus one: a counter that was not recorded.</summary>
        public const int MINUS_ONE = -1;
    }

    /// <summary>
    /// Error codes the scan process reports for scanner operations.
    /// </summary>
    public enum PSCProcStatusCode
    {
        /// <summary>The scanner could not be found or opened.</summary>
        DETECT_SCANNER_ERROR = ERROR_CODE.ERROR_SELECTED_SCANNER,

        /// <summary>The insert scan was interrupted.</summary>
        SCANNING_IS_INTERRUPTED = SCANDALLPRO_ERROR_CODE.ECODE_INSERTSCAN_INTERRUPT,

        /// <summary>An operation on the batch or the scanner failed unexpectedly.</summary>
        INVALID_SCANNER_STATUS = ERROR_CODE.ERROR_UNANTICIPATED
    }

    /// <summary>
    /// Message numbers of the scan process.
    /// </summary>
    public static class PSCMessageID
    {
        /// <summary>Import from disk is not allowed, or the scanner has no licence: shown as "scanner not found".</summary>
        public const int PSC_1105_EC_PROHIBITED_DISK_IMPORT = SCANDALLPRO_ERROR_CODE.ECODE_SHOWSCANNERSETTINGDIALOG_FAILD;
    }

    /// <summary>
    /// The FTP connection dialog of the main program, whose answers come back through SetCallBackResult.
    /// </summary>
    public static class ConnDlg
    {
        /// <summary>
        /// Answers of the dialog (the Windows dialog IDs: FTPFunc takes 1 as "apply to all").
        /// </summary>
        public enum DIALOG_RESULT
        {
            OK = 1,
            ID_CANCEL = 2
        }
    }

    /// <summary>
    /// MIME types of the files a release uploads.
    /// </summary>
    public class MIMETypes
    {
        private static MIMETypes instance;

        /// <summary>
        /// The one instance.
        /// </summary>
        public static MIMETypes Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MIMETypes();
                }
                return instance;
            }
        }

        /// <summary>
        /// The MIME type of a file extension (".pdf"); application/octet-stream when unknown.
        /// </summary>
        public string GetMIMEType(string extension)
        {
            return System.Web.MimeMapping.GetMimeMapping("file" + extension);
        }
    }
}
