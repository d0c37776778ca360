using System.Windows;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The country code.
    /// </summary>
    internal enum Country : short
    {
        /// <summary>
        /// USA.
        /// </summary>
        USA = 1,

        /// <summary>
        /// Japan.
        /// </summary>
        JAPAN = 81,
    }
}
