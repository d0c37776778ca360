namespace TELDANEX.AlnoRix.Capture.Model
{
    using System;

    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Threading;

    public static class PerMonitorDpiService
    {
        #region ----- プロパティ -----

        /// <summary>
        /// True when the OS version is 6.3 or newer; older versions return
        /// false.
        /// </summary>
        public static bool IsSupported
        {
            get
            {
                Version osVer = Environment.OSVersion.Version;

                return (osVer.Major > 6) || ((osVer.Major == 6) && (osVer.Minor >= 3));
            }
        }
        #endregion
    }
}
