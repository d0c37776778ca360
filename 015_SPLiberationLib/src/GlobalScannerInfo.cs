namespace SPLiberationLib
{
    /// <summary>
    /// The scanner settings shared by every add-on, stored in the user settings.
    /// </summary>
    public class GlobalScannerInfo : ScannerInfo
    {
        /// <summary>
        /// A new instance holding the default settings.
        /// </summary>
        public static GlobalScannerInfo Default
        {
            get { return new GlobalScannerInfo(); }
        }
    }
}
