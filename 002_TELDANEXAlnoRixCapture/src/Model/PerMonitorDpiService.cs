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
        /// True only when the OS version is exactly 6.3; any other version, older or newer, returns
        /// false.
        /// </summary>
        public static bool IsSupported
        {
            get
            {
                Version osVer = Environment.OSVersion.Version;

                return (osVer.Major == 6) && (osVer.Minor == 3);
            }
        }
        #endregion
    }
}
