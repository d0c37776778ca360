/*
 * Wraps the user32 GetCursorPos call and its point struct for managed callers.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;

namespace TELDANEX.AlnoRix.Capture.View
{
    public static class Win32
    {
        /// <summary>
        /// Sequential layout keeps X then Y in native field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        public static extern bool GetCursorPos(ref POINT point);
    }
}
