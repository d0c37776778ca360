using System;
using System.Security;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// To access kernel32.dll.
    /// </summary>
    internal static class Kernel32Native
    {
        /// <summary>
        /// GlobalAlloc
        /// </summary>
        /// <param name="flags"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalAlloc(GlobalAllocFlags flags, Int32 size);

        /// <summary>
        /// GlobalLock
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        /// <summary>
        /// GlobalUnlock
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern Boolean GlobalUnlock(IntPtr handle);

        /// <summary>
        /// GlobalFree
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        /// <summary>
        /// LoadLibrary
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        internal static extern IntPtr LoadLibrary(string path);

        /// <summary>
        /// GetProcAddress
        /// </summary>
        /// <param name="lib"></param>
        /// <param name="funcName"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        internal static extern IntPtr GetProcAddress(IntPtr lib, string funcName);

        /// <summary>
        /// FreeLibrary
        /// </summary>
        /// <param name="lib"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        internal static extern bool FreeLibrary(IntPtr lib);
    }
}
