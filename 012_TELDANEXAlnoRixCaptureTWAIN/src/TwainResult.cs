namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The result.
    /// </summary>
    internal enum TwainResult : short
    {
        /// <summary>
        /// TWRC_SUCCESS.
        /// </summary>
        Success = 0,

        /// <summary>
        /// TWRC_FAILURE.
        /// </summary>
        Failure = 1,

        /// <summary>
        /// TWRC_CHECKSTATUS.
        /// </summary>
        CheckStatus = 2,

        /// <summary>
        /// TWRC_CANCEL.
        /// </summary>
        Cancel = 3,

        /// <summary>
        /// TWRC_DSEVENT.
        /// </summary>
        DSEvent = 4,

        /// <summary>
        /// TWRC_NODSEVENT.
        /// </summary>
        NotDSEvent = 5,

        /// <summary>
        /// TWRC_XFERDONE.
        /// </summary>
        XferDone = 6,

        /// <summary>
        /// TWRC_ENDOFLIST.
        /// </summary>
        EndOfList = 7,

        /// <summary>
        /// TWRC_INFONOTSUPPORTED.
        /// </summary>
        InfoNotSupported = 8,

        /// <summary>
        /// TWRC_DATANOTAVAILABLE.
        /// </summary>
        DataNotAvailable = 9
    }
}
