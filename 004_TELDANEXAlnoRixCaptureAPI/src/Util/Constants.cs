namespace TELDANEX.AlnoRix.Capture.API.Common
{
    /// <summary>
    /// Constants shared by the API's batch and image classes.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Size factor of a high quality thumbnail (400 pixels).
        /// </summary>
        public const int THUMBNAIL_FACTOR_400 = 400;
    }
}
