/*
 * Names the Win32 WM_DPICHANGED message number that the main window's hook matches.
 */
namespace TELDANEX.AlnoRix.Capture.AdminTool.Model.Win32
{
    internal enum WindowMessage
    {
        WM_DPICHANGED = 0x02e0,
    }
}
