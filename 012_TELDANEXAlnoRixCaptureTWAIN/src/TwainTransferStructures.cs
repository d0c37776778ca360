using System;
using System.Runtime.InteropServices;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// TW_USERINTERFACE.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class UserInterface
    {
        /// <summary>
        /// 1 to show the driver's UI.
        /// </summary>
        public Int16 ShowUI;

        /// <summary>
        /// 1 for a modal UI.
        /// </summary>
        public Int16 ModalUI;

        /// <summary>
        /// Parent window.
        /// </summary>
        public IntPtr ParentHand;
    }

    /// <summary>
    /// TW_PENDINGXFERS.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class PendingXfers
    {
        /// <summary>
        /// Number of transfers still pending.
        /// </summary>
        public Int16 Count;

        /// <summary>
        /// End-of-job indicator.
        /// </summary>
        public Int32 EOJ;
    }

    /// <summary>
    /// TW_IMAGEINFO.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class ImageInfo
    {
        public Int32 XResolution;
        public Int32 YResolution;
        public Int32 ImageWidth;
        public Int32 ImageLength;
        public Int16 SamplesPerPixel;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Int16[] BitsPerSample = new Int16[8];

        public Int16 BitsPerPixel;
        public Int16 Planar;
        public Int16 PixelType;
        public Int16 Compression;
    }

    /// <summary>
    /// TW_SETUPFILEXFER.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal class SetupFileXfer
    {
        /// <summary>
        /// File to write.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String FileName;

        /// <summary>
        /// File format (TWFF_*).
        /// </summary>
        public Int16 Format;

        /// <summary>
        /// Volume reference number (Macintosh only).
        /// </summary>
        public Int16 VRefNum;
    }

    /// <summary>
    /// TW_FILESYSTEM.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainFileSystem
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] InputName = new Byte[256];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] OutputName = new Byte[256];

        public IntPtr Context;
        public Int32 Recursive;
        public UInt16 FileType;
        public UInt32 Size;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)]
        public Byte[] CreateTimeDate = new Byte[34];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)]
        public Byte[] ModifiedTimeDate = new Byte[34];

        public UInt32 FreeSpace;
        public Int32 NewImageSize;
        public UInt32 NumberOfFiles;
        public UInt32 NumberOfSnippets;
        public UInt32 DeviceGroupMask;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 508)]
        public Byte[] Reserved = new Byte[508];
    }

    /// <summary>
    /// TW_INFO: one entry of the extended image information.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainInfo
    {
        public UInt16 InfoID;
        public UInt16 ItemType;
        public UInt16 NumItems;
        public UInt16 ReturnCode;
        public UInt32 Item;
    }

    /// <summary>
    /// TW_EXTIMAGEINFO with the six entries the scan asks for.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainExtImageInfo
    {
        /// <summary>
        /// The information ids asked for.
        /// </summary>
        internal enum ExtInfoID : ushort
        {
            ExtImageSide = TwainExtImageInfoType.PageSide,
            ExtFrameNumber = TwainExtImageInfoType.FrameNumber,
            ExtPageNumber = TwainExtImageInfoType.PageNumber,
            ExtBlankPageMark = TwainExtImageInfoType.BlankPageMark,
            ExtPatchCode = TwainExtImageInfoType.PatchCode,
            ExtAscRawDataRotation = TwainExtImageInfoType.AscRawDataRotation
        }

        public UInt32 NumInfos;
        public TwainInfo TwainPageSide;
        public TwainInfo TwainFrameNumber;
        public TwainInfo TwainPageNumber;
        public TwainInfo TwainBlankPageMark;
        public TwainInfo TwainPatchCode;
        public TwainInfo TwainAscRawDataRotation;
    }

    /// <summary>
    /// The driver's setting file (driver profile) to save.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainSettingFile
    {
        public UInt16 Size;
        public UInt32 SettingNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Description = new Byte[256];
    }

    /// <summary>
    /// The driver's source stream: raw image and scan information of a page.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainSourceStream
    {
        public UInt16 Size;
        public IntPtr SourceImage;
        public UInt32 SourceImageSize;
        public IntPtr SourceInfo;
        public UInt32 SourceInfoSize;
        public TwainScannerInfo ScannerInfo;
    }

    /// <summary>
    /// The 16 bytes of scanner information stored ahead of the source info.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainScannerInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public Byte[] ScannerInfos = new Byte[16];
    }
}
