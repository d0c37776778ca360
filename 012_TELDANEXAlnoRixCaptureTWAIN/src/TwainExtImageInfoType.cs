using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Additional image information type.
    /// </summary>
    internal enum TwainExtImageInfoType : ushort
    {
        /// <summary>
        /// Page Side(Front or Back)
        /// </summary>
        PageSide = 0x1245,

        /// <summary>
        /// Frame Number
        /// </summary>
        FrameNumber = 0x123D,

        /// <summary>
        /// Page Number
        /// </summary>
        PageNumber = 0x123B,

        /// <summary>
        /// Blank Page Mark
        /// </summary>
        BlankPageMark = 0x8801,

        /// <summary>
        /// Patch Code
        /// </summary>
        PatchCode = 0x1212,

        /// <summary>
        /// Asc Raw Data Rotation
        /// </summary>
        AscRawDataRotation = 0x8802
    }
}
