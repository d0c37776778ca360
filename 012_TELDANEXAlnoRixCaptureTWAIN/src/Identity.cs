using System;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// TW_IDENTITY: identifies an application or a data source.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal class Identity
    {
        /// <summary>
        /// Unique number the source manager gives.
        /// </summary>
        public UInt32 Id;

        /// <summary>
        /// Version of the application or source.
        /// </summary>
        public TwainVersion Version;

        /// <summary>
        /// Major number of the TWAIN protocol.
        /// </summary>
        public Int16 ProtocolMajor;

        /// <summary>
        /// Minor number of the TWAIN protocol.
        /// </summary>
        public Int16 ProtocolMinor;

        /// <summary>
        /// The data groups supported.
        /// </summary>
        public UInt32 SupportedGroups;

        /// <summary>
        /// Manufacturer name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public String Manufacturer;

        /// <summary>
        /// Product family name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public String ProductFamily;

        /// <summary>
        /// Product name.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public String ProductName;

        /// <summary>
        /// Returns a copy of this identity.
        /// </summary>
        public Identity Clone()
        {
            return (Identity)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// TW_VERSION.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal struct TwainVersion
    {
        /// <summary>
        /// Major version number.
        /// </summary>
        public Int16 MajorNum;

        /// <summary>
        /// Minor version number.
        /// </summary>
        public Int16 MinorNum;

        /// <summary>
        /// Language.
        /// </summary>
        public Language Language;

        /// <summary>
        /// Country.
        /// </summary>
        public Country Country;

        /// <summary>
        /// Version text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public String Info;
    }
}
