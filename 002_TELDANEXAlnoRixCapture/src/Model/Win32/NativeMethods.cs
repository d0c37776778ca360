using System;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.Model.Win32
{
    /// <summary>
    /// Windows API
    /// </summary>
    internal class NativeMethods
    {
        /// <summary>
        /// Gets the monitor from window.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="dwFlags">The dw flags.</param>
        /// <returns>ウィンドウに最も近いモニターハンドル</returns>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "MonitorFromWindow", SetLastError = true)]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, MonitorDefaultTo dwFlags);

        /// <summary>
        /// Gets the DPI for monitor.
        /// </summary>
        /// <param name="hmonitor">The hmonitor.</param>
        /// <param name="dpiType">The type of the DPI.</param>
        /// <param name="dpiX">The DPI x.</param>
        /// <param name="dpiY">The DPI y.</param>
        /// <seealso cref="https://msdn.microsoft.com/en-us/library/windows/desktop/dn280510(v=vs.85).aspx"/>
        [DllImport("SHCore.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        public static extern void GetDpiForMonitor(IntPtr hmonitor, MonitorDpiType dpiType, ref uint dpiX, ref uint dpiY);
    }
}
