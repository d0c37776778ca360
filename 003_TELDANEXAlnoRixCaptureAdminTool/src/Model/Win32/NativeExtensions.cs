/*
 * Splits a pointer-sized message parameter into its low and high 16-bit halves.
 */
using System;
using System.Linq;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Model.Win32
{
    static class NativeExtensions
    {
        // from winuser.h
        public static ushort ToLoWord(this IntPtr dword)
        {
            return (ushort)(((int)dword) & 0xFFFF);
        }

        // from winuser.h
        public static ushort ToHiWord(this IntPtr dword)
        {
            return (ushort)(((int)dword) >> 16);
        }
    }
}
