namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Justification texts for the code analysis suppressions of this library.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The class releases its resources through its Dispose method.
        /// </summary>
        public const string SuppressMessageJustificationUseDisposeMethod = "Resources are released by the Dispose method.";

        /// <summary>
        /// The check is not needed here.
        /// </summary>
        public const string SuppressMessageJustificationUnnecessaryCodeCheck = "The check is not needed here.";

        /// <summary>
        /// Every failure is reported to the caller as an error code or a TwainException.
        /// </summary>
        public const string SuppressMessageJustificationReturnErrorCode = "Failures are reported as an error code.";

        /// <summary>
        /// The source manager call has no Dispose method to call.
        /// </summary>
        public const string SuppressMessageJustificationNoDisposeMethodOfDSMCall = "The source manager call has no Dispose method.";
    }
}
