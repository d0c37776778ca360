using System;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The type of container.
    /// </summary>
    internal enum ContainerType : short
    {
        /// <summary>
        /// The Array container.
        /// </summary>
        Array = 3,

        /// <summary>
        /// The Enum container.
        /// </summary>
        Enum = 4,

        /// <summary>
        /// The One value container.
        /// </summary>
        One = 5,

        /// <summary>
        /// The Range container.
        /// </summary>
        Range = 6
    }
}
