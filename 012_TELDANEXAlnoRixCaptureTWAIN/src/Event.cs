using System;
using System.Linq;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The result of next event.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct Event
    {
        /// <summary>
        /// Pointer to Win32 message structure.
        /// </summary>
        public IntPtr EventPtr;

        /// <summary>
        /// Value returned from/acknowledged to TW_EVENT if the event was processed.
        /// </summary>
        public Message Message;
    }
}
