using System;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The capabilities of TWAIN.
    /// </summary>
    internal enum TwainType : short
    {
        /// <summary>
        /// The TWTY_INT8.
        /// </summary>
        Int8 = 0,

        /// <summary>
        /// The TWTY_INT16.
        /// </summary>
        Int16 = 1,

        /// <summary>
        /// The TWTY_INT32.
        /// </summary>
        Int32 = 2,

        /// <summary>
        /// The TWTY_UINT8.
        /// </summary>
        UInt8 = 3,

        /// <summary>
        /// The TWTY_UINT16.
        /// </summary>
        UInt16 = 4,

        /// <summary>
        /// The TWTY_UINT32.
        /// </summary>
        UInt32 = 5,

        /// <summary>
        /// The TWTY_BOOL.
        /// </summary>
        Bool = 6,

        /// <summary>
        /// The TWTY_FIX32.
        /// </summary>
        Fix32 = 7,

        /// <summary>
        /// The TWTY_FRAME.
        /// </summary>
        Frame = 8,

        /// <summary>
        /// The TWTY_STR32.
        /// </summary>
        Str32 = 9,

        /// <summary>
        /// The TWTY_STR64.
        /// </summary>
        Str64 = 10,

        /// <summary>
        /// The TWTY_STR128.
        /// </summary>
        Str128 = 11,

        /// <summary>
        /// The TWTY_STR255.
        /// </summary>
        Str255 = 12,

        /// <summary>
        /// The TWTY_STR1024.
        /// </summary>
        Str1024 = 13,

        /// <summary>
        /// The TWTY_STR512.
        /// </summary>
        Str512 = 14,

        /// <summary>
        /// Container.  Array
        /// </summary>
        Array = 3,

        /// <summary>
        /// Container.  Enumeration
        /// </summary>
        Enumeration = 4
    }
}
