/*
 * Win32 flags that choose what a monitor lookup returns when no monitor matches.
 */
namespace TELDANEX.AlnoRix.Capture.Model.Win32
{
    internal enum MonitorDefaultTo
    {
        MONITOR_DEFAULTTONULL = 0,
        MONITOR_DEFAULTTOPRIMARY = 1,
        MONITOR_DEFAULTTONEAREST = 2
    }
}
