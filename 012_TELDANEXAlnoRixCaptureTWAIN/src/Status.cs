using System;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// TW_STATUS.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class Status
    {
        /// <summary>
        /// The condition code.
        /// </summary>
        public ConditionCode ConditionCode;

        /// <summary>
        /// Reserved; the driver's sense data for the extended status.
        /// </summary>
        public Int16 Reserved;
    }

    /// <summary>
    /// The driver's second status, which adds the hardware code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class Status2 : Status
    {
        /// <summary>
        /// Hardware error code.
        /// </summary>
        public UInt16 HWCode;
    }

    /// <summary>
    /// The source's internal status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class InternalStatus : Status
    {
    }

    /// <summary>
    /// The condition codes (TWCC_*).
    /// </summary>
    internal enum ConditionCode : ushort
    {
        Success = 0,
        Bummer = 1,
        LowMemory = 2,
        NoDataSource = 3,
        MaxConntions = 4,
        OperationError = 5,
        BadCapability = 6,
        BadProtocol = 9,
        BadValue = 10,
        SequenceError = 11,
        BadDestination = 12,
        CapabilityUnsupported = 13,
        CapabilityBadOperation = 14,
        CapabilitySequenceError = 15,
        Denied = 16,
        FileExists = 17,
        FileNotFound = 18,
        DirectoryNotEmpty = 19,
        PaperJam = 20,
        PaperDoubleFeed = 21,
        FileWriteError = 22,
        CheckDeviceOnline = 23
    }
}
