using System;
using System.Windows;
using System.Windows.Interop;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Hands the messages of a WPF window to the TWAIN data source manager while UseFilter is set.
    /// </summary>
    public class WpfWindowMessageHook
    {
        /// <summary>
        /// The window's handle.
        /// </summary>
        private readonly IntPtr windowHandle;

        /// <summary>
        /// Hooks the given window.
        /// </summary>
        public WpfWindowMessageHook(Window window)
        {
            this.windowHandle = new WindowInteropHelper(window).EnsureHandle();
            HwndSource source = HwndSource.FromHwnd(this.windowHandle);
            if (source != null)
            {
                source.AddHook(this.FilterMessage);
            }
        }

        /// <summary>
        /// The window's handle.
        /// </summary>
        public IntPtr WindowHandle
        {
            get { return this.windowHandle; }
        }

        /// <summary>
        /// True while messages go to FilterMessageCallback.
        /// </summary>
        public Boolean UseFilter { get; set; }

        /// <summary>
        /// Receives the messages while UseFilter is set.
        /// </summary>
        public HwndSourceHook FilterMessageCallback { get; set; }

        private IntPtr FilterMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (this.UseFilter && this.FilterMessageCallback != null)
            {
                return this.FilterMessageCallback(hwnd, msg, wParam, lParam, ref handled);
            }

            return IntPtr.Zero;
        }
    }
}
