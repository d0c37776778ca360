using System;

namespace TELDANEX.AlnoRix.Capture.Model.Win32
{
    /// <summary>
    /// IntPtrの拡張メソッドクラス。
    /// </summary>
    internal static class NativeExtensions
    {
        /// <summary>
        /// 下位ワードを取得する。
        /// </summary>
        /// <param name="dword">The dword.</param>
        /// <returns>ushort</returns>
        public static ushort ToLoWord(this IntPtr dword)
        {
            // On 64-bit, the (int) cast throws OverflowException for values beyond the int range.
            return (ushort)((int)dword & 0xFFFF);
        }

        /// <summary>
        /// 上位ワードを取得する。
        /// </summary>
        /// <param name="dword">The dword.</param>
        /// <returns>ushort</returns>
        public static ushort ToHiWord(this IntPtr dword)
        {
            // The uint cast makes the shift logical: 0x80000000 gives 0x8000, not a sign-filled
            // value.
            return (ushort)((uint)(int)dword >> 16);
        }
    }
}
