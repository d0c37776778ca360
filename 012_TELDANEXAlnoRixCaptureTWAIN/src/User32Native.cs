using System;
using System.Security;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// To access user32.dll.
    /// </summary>
    internal static class User32Native
    {
        /// <summary>
        /// GetMessagePos
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll", ExactSpelling = true)]
        public static extern Int32 GetMessagePos();

        /// <summary>
        /// GetMessageTime
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll", ExactSpelling = true)]
        public static extern Int32 GetMessageTime();
    }
}
