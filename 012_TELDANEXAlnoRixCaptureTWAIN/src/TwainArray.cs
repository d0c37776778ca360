/*
 * Declares a sequential, 2-byte-packed layout holding an item type, an item count and a ushort
 * item list.
 */
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// TWAIN規定の配列構造体
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    class TwainArray
    {
        public ushort ItemType;
        public uint NumItems; //配列の個数
        public ushort[] ItemList; //データ本体
    }
}
