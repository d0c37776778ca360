using System;
using System.Runtime.InteropServices;

namespace SPLiberationLib.Util
{
    /// <summary>
    /// Windows API functions used by this library.
    /// </summary>
    public static class NativeFunctions
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();
    }
}
