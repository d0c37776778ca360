namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// The data argument types (DAT_*), with the driver's own in the custom range.
    /// </summary>
    internal enum DataArgumentType : ushort
    {
        Null = 0x0000,
        Capability = 0x0001,
        Event = 0x0002,
        Identity = 0x0003,
        Parent = 0x0004,
        PendingXfers = 0x0005,
        SetupMemXfer = 0x0006,
        SetupFileXfer = 0x0007,
        Status = 0x0008,
        UserInterface = 0x0009,
        XferGroup = 0x000a,
        CustomDSData = 0x000c,
        DeviceEvent = 0x000d,
        FileSystem = 0x000e,
        PassThru = 0x000f,
        ImageInfo = 0x0101,
        ImageLayout = 0x0102,
        ImageMemXfer = 0x0103,
        ImageNativeXfer = 0x0104,
        ImageFileXfer = 0x0105,
        ExtImageInfo = 0x010b,

        /// <summary>
        /// The driver's extended status (the sense data in Status.Reserved).
        /// </summary>
        ExtStatus = 0x8001,

        /// <summary>
        /// The source's internal status.
        /// </summary>
        InternalStatus = 0x8002,

        /// <summary>
        /// The driver's second status, carrying the hardware code.
        /// </summary>
        Status2 = 0x8003,

        /// <summary>
        /// Saves the driver's settings as a setting file (driver profile).
        /// </summary>
        DatExtSettingFile = 0x8004,

        /// <summary>
        /// The raw image data and scan information of the last page (after scan correction).
        /// </summary>
        DatExtSourceStream = 0x8005
    }
}
