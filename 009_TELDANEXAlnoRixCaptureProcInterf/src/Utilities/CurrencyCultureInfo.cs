using System.Globalization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// A culture offered as the currency format of a SharePoint currency column (its LCID and how a sum shows in it).
    /// </summary>
    public class CurrencyCultureInfo
    {
        private readonly CultureInfo culture;

        /// <summary>
        /// Wraps the given culture.
        /// </summary>
        public CurrencyCultureInfo(CultureInfo culture)
        {
            this.culture = culture;
        }

        /// <summary>
        /// The culture's LCID, as a currency column stores it.
        /// </summary>
        public int LCID
        {
            get { return culture.LCID; }
        }

        /// <summary>
        /// A sample sum in the culture's currency format, followed by the culture's name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", 123456.00m.ToString("C", culture), culture.DisplayName);
        }
    }
}
