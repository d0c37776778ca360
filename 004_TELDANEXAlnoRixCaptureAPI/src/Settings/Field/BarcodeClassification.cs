namespace TELDANEX.AlnoRix.Capture.API.Settings.Field
{
    /// <summary>
    /// Classification of a detected barcode.
    /// </summary>
    public static class BarcodeClassification
    {
        /// <summary>
        /// Barcode classifications.
        /// </summary>
        public enum BARCODE_CLASSIFICATION
        {
            /// <summary>
            /// No barcode type is known yet.
            /// </summary>
            UNKNOWN = 0
        }
    }
}
