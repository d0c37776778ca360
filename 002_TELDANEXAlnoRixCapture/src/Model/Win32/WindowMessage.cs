/*
 * Win32 window message IDs, where WM_DPICHANGED (0x2E0) reports that a window's DPI changed.
 */
namespace TELDANEX.AlnoRix.Capture.Model.Win32
{
    internal enum WindowMessage
    {
        WM_DPICHANGED = 0x2e0
    }
}
