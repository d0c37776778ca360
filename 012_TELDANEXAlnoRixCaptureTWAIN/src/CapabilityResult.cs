namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Holds information about the result of requesting a capability setting from the TWAIN driver.
    /// </summary>
    internal abstract class CapabilityResult
    {
        /// <summary>
        /// Gets or sets the error code for the TWAIN operation.
        /// </summary>
        public TwainErrorCode TwainErrorCode { get; set; }
    }

    /// <summary>
    /// Holds information about the result of requesting a capability setting from the TWAIN driver for an object.
    /// </summary>
    internal class BasicObjectCapabilityResult : CapabilityResult
    {
        /// <summary>
        /// Gets or sets the value returned for the capability.
        /// </summary>
        public object ObjectValue { get; set; }
    }

    /// <summary>
    /// Holds information about the result of requesting a capability setting from the TWAIN driver for a handle.
    /// </summary>
    internal class BasicHandleCapabilityResult : CapabilityResult
    {
        /// <summary>
        /// Gets or sets the TWAIN capability corresponding to the handle whose handle result is in the query.
        /// </summary>
        public TwainCapability HandleTwainCapability { get; set; }
    }
}
