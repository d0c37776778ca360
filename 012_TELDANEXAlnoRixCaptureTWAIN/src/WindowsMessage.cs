using System;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WindowsMessage
    {
        /// <summary>
        /// hwnd
        /// </summary>
        public IntPtr hwnd;

        /// <summary>
        /// message
        /// </summary>
        public Int32 message;

        /// <summary>
        /// wParam
        /// </summary>
        public IntPtr wParam;

        /// <summary>
        /// lParam
        /// </summary>
        public IntPtr lParam;

        /// <summary>
        /// time
        /// </summary>
        public Int32 time;

        /// <summary>
        /// X
        /// </summary>
        public Int32 x;

        /// <summary>
        /// Y
        /// </summary>
        public Int32 y;
    }
}
