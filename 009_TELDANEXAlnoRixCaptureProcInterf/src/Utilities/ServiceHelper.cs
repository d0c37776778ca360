using System.ServiceProcess;
using Microsoft.Win32;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// Service settings that ServiceController does not offer.
    /// </summary>
    public static class ServiceHelper
    {
        /// <summary>
        /// Sets how a Windows service starts (the service's Start value: 2 automatic, 3 manual, 4 disabled).
        /// </summary>
        public static void ChangeStartMode(ServiceController serviceController, ServiceStartMode mode)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceController.ServiceName, true))
            {
                key.SetValue("Start", (int)mode, RegistryValueKind.DWord);
            }
        }
    }

    /// <summary>
    /// Constants of the station.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Role of the station.
        /// </summary>
        public enum STATION_TYPE
        {
            CLIENT = 0,
            SENDER = 1
        }
    }
}
