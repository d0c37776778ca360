namespace TELDANEX.AlnoRix.Capture.API.Util
{
    /// <summary>
    /// Error code groups used with GetPSCEx.
    /// </summary>
    public partial class PSCException
    {
        /// <summary>
        /// Error codes of operations.
        /// </summary>
        public static class ERR_CODE
        {
            /// <summary>
            /// An operation failed for a reason that is not known.
            /// </summary>
            public const int UNKNOWN_PSC_OPERATE_ERR = ECODE_RUNNING;
        }
    }

    /// <summary>
    /// Flags passed with an error.
    /// </summary>
    public static class PSCError
    {
        /// <summary>
        /// The detail code passed with an image check error.
        /// </summary>
        public static class FLAG
        {
            /// <summary>
            /// No detail.
            /// </summary>
            public const int NONE = (int)PSCException.ERROR_DETAIL_CODE.NON;
        }
    }

    /// <summary>
    /// Error codes of the image and index output.
    /// </summary>
    public enum ExceptionCode
    {
        /// <summary>
        /// The index file could not be written.
        /// </summary>
        PSIMGERR_INDEX_ERR = PSCException.ECODE_PAGESAVE_ERROR
    }

    /// <summary>
    /// Detail codes of the image and index output.
    /// </summary>
    public enum ExceptionSubCode
    {
        /// <summary>
        /// Reason not known.
        /// </summary>
        PSIMGERR_SUB_UNKNOWN = PSCException.ERROR_DETAIL_CODE.SCAN_OTHER,

        /// <summary>
        /// The output path is too long.
        /// </summary>
        PSIMGERR_SUB_OUTPATH_OVER = PSCException.ERROR_DETAIL_CODE.TEMPPATH_TOOLONG,

        /// <summary>
        /// The index file cannot be written.
        /// </summary>
        PSIMGERR_SUB_INDEX_CANNOT_WRITE = PSCException.ERROR_DETAIL_CODE.SAVE_FILE_FAILED
    }

    /// <summary>
    /// Error codes of the batch operations.
    /// </summary>
    public enum ID_ERRNO_CAPTURE_API
    {
        /// <summary>
        /// The settings name an unknown kind.
        /// </summary>
        ID_ERRNO_BATCH_INVALID_INFO_SET_SPECIFIED = PSCException.ECODE_RUNNING,

        /// <summary>
        /// The page index is past the last page.
        /// </summary>
        ID_ERRNO_BATCH_PAGE_OVER_NUMBER = PSCException.ECODE_PAGESAVE_ERROR
    }
}
