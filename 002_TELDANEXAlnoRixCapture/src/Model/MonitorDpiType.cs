/*
 * Lists the Win32 monitor DPI kinds, numbered 0 to 2, where Default equals EffectiveDpi.
 */
using System.Windows;
using TELDANEX.AlnoRix.Capture.Model.Win32;

namespace TELDANEX.AlnoRix.Capture.Model
{
    public enum MonitorDpiType
    {
        EffectiveDpi = 0,

        AngularDpi,

        RawDpi,

        Default = EffectiveDpi
    }
}
