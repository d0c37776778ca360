using System;
using System.Security;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// To access gdi32.dll.
    /// </summary>
    internal static class Gdi32Native
    {
        /// <summary>
        /// SetDIBitsToDevice
        /// </summary>
        /// <param name="hdc"></param>
        /// <param name="xdst"></param>
        /// <param name="ydst"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="xsrc"></param>
        /// <param name="ysrc"></param>
        /// <param name="start"></param>
        /// <param name="lines"></param>
        /// <param name="bitsptr"></param>
        /// <param name="bmiptr"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", ExactSpelling = true)]
        public static extern Int32 SetDIBitsToDevice(IntPtr hdc, Int32 xdst, Int32 ydst, Int32 width, Int32 height, Int32 xsrc, Int32 ysrc, Int32 start, Int32 lines, IntPtr bitsptr, IntPtr bmiptr, Int32 color);
    }
}
