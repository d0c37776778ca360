/*
 * Reads the mouse position with Win32 GetCursorPos and converts it to client coordinates of the
 * window that hosts the given visual.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace TELDANEX.AlnoRix.Capture.View
{
        /// <summary>headerView.xamlの最上部にマウスを持ってくると動いたりするバグの解消のための対策</summary>
        public static class CursorInfo
    {
        /// <summary>headerView.xamlの最上部にマウスを持ってくると動いたりするバグの解消のための対策</summary>
        private struct POINT
        {
            /// <summary>
            /// Field order matches the Win32 POINT layout of two 32-bit integers.
            /// </summary>
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private extern static void GetCursorPos(out POINT pt);

        [DllImport("user32.dll")]
        private extern static int ScreenToClient(IntPtr hwnd, ref POINT pt);

        /// <summary> headerView.xamlの最上部にマウスを持ってくると動いたりするバグの解消のための対策</summary>
        /// <param name="v"> .</param>
        /// <returns> .</returns>
        public static Point GetNowPosition(Visual v)
        {
            POINT p;

            GetCursorPos(out p);

            var hwndSource = PresentationSource.FromVisual(v) as HwndSource;

            // A visual not yet shown in a window has no HwndSource, so the origin is returned.
            if (hwndSource == null)
                return new Point(0.0, 0.0);

            var hwnd = hwndSource.Handle;

            // The result is in physical client pixels, which differ from WPF device-independent
            // units when scaling is not 100%.
            ScreenToClient(hwnd, ref p);

            return new Point(p.X, p.Y);
        }
    }
}
