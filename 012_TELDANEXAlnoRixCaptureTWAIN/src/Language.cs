using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The language
    /// </summary>
    internal enum Language : short
    {
        /// <summary>
        /// USA.
        /// </summary>
        USA = 13
    }
}
