namespace TELDANEX.AlnoRix.Capture.Model
{
    using System;

    using System.Windows;
    using System.Windows.Interop;
    using TELDANEX.AlnoRix.Capture.Native;
    using TELDANEX.AlnoRix.Capture.Native.Const;
    using System.Windows.Threading;
    using Extent;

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
