using System;
using System.Security;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The flag for GlobalAlloc.
    /// </summary>
    [Flags]
    internal enum GlobalAllocFlags : uint
    {
        /// <summary>
        /// GMEM_FILXED.
        /// </summary>
        MemFixed = 0x0000,

        /// <summary>
        /// GMEM_MOVEABLE.
        /// </summary>
        MemMoveable = 0x0002,

        /// <summary>
        /// GMEM_ZEROINIT.
        /// </summary>
        ZeroInit = 0x0040,

        /// <summary>
        /// GMEM_MOVEABLE | GMEM_ZEROINIT
        /// </summary>
        Handle = MemMoveable | ZeroInit
    }
}
