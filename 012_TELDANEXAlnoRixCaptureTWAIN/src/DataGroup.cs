using System;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The group of data.
    /// </summary>
    [Flags]
    internal enum DataGroup
    {
        /// <summary>
        /// DAT_CONTROL.
        /// </summary>
        Control = 0x0001,

        /// <summary>
        /// DAT_IMAGE
        /// </summary>
        Image = 0x0002,

        /// <summary>
        /// DAT_AUDIO.
        /// </summary>
        Audio = 0x0004,

        /// <summary>
        /// The DG_DSM2
        /// </summary>
        DsmMask = 0xFFFF
    }
}
