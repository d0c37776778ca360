using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Helpers of the TWAIN wrapper.
    /// </summary>
    internal static class Utilities
    {
        /// <summary>
        /// Text of an exception for the log, with the codes of a TwainException.
        /// </summary>
        public static String GetExceptionMessage(Exception ex)
        {
            TwainException twainEx = ex as TwainException;
            if (twainEx != null)
            {
                return String.Format("ErrorCode:{0},DetailErrorCode:{1},TwainErrorCode:{2},Message:{3}",
                    twainEx.ErrorCode, twainEx.DetailErrorCode, twainEx.TwainErrorCode, twainEx.Message);
            }

            return (ex == null) ? String.Empty : ex.Message;
        }

        /// <summary>
        /// Converts a TW_FIX32 to a number.
        /// </summary>
        public static Double FIX32ToDouble(TwainFix32 fix32)
        {
            return fix32.Whole + (fix32.Frac / 65536.0);
        }

        /// <summary>
        /// Converts a number to a TW_FIX32.
        /// </summary>
        public static TwainFix32 ToFix32(Double value)
        {
            Int32 raw = (Int32)(value * 65536.0 + 0.5);
            return new TwainFix32() { Whole = (Int16)(raw >> 16), Frac = (UInt16)(raw & 0x0000FFFF) };
        }

        /// <summary>
        /// True when two numbers are equal to the given number of decimals.
        /// </summary>
        public static Boolean IsDoubleValueEquals(Double value1, Double value2, Int32 digits)
        {
            return Math.Round(value1, digits) == Math.Round(value2, digits);
        }

        /// <summary>
        /// The dpi of a resolution kind; 0 for Resolution_Other.
        /// </summary>
        public static UInt16 ConvertToDriverResolution(TwainConstants.PaperResolutionKind paperResolutionKind)
        {
            switch (paperResolutionKind)
            {
                case TwainConstants.PaperResolutionKind.Resolution_150:
                    return 150;
                case TwainConstants.PaperResolutionKind.Resolution_200:
                    return 200;
                case TwainConstants.PaperResolutionKind.Resolution_240:
                    return 240;
                case TwainConstants.PaperResolutionKind.Resolution_300:
                    return 300;
                case TwainConstants.PaperResolutionKind.Resolution_400:
                    return 400;
                case TwainConstants.PaperResolutionKind.Resolution_600:
                    return 600;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The paper size kind of a driver paper size code. A code with a rotated orientation, or
        /// one that is not listed, is Other.
        /// </summary>
        public static TwainConstants.PaperSizeKind GetPaperSize(Boolean isCarrierSheet, Int32 paperSizeValue, Int32 orientation)
        {
            if (!isCarrierSheet && orientation != 0)
            {
                return TwainConstants.PaperSizeKind.Other;
            }

            switch ((TwainConstants.TwainPaperSizeKind)paperSizeValue)
            {
                case TwainConstants.TwainPaperSizeKind.USLetter:
                    return TwainConstants.PaperSizeKind.Letter;
                case TwainConstants.TwainPaperSizeKind.USLegal:
                    return TwainConstants.PaperSizeKind.Legal;
                case TwainConstants.TwainPaperSizeKind.USExecutive:
                    return TwainConstants.PaperSizeKind.Executive;
                case TwainConstants.TwainPaperSizeKind.A3:
                    return TwainConstants.PaperSizeKind.A3;
                case TwainConstants.TwainPaperSizeKind.A4:
                    return TwainConstants.PaperSizeKind.A4;
                case TwainConstants.TwainPaperSizeKind.A5:
                    return TwainConstants.PaperSizeKind.A5;
                case TwainConstants.TwainPaperSizeKind.AutoResize:
                    return TwainConstants.PaperSizeKind.Max;
                default:
                    return TwainConstants.PaperSizeKind.Other;
            }
        }

        /// <summary>
        /// The driver paper size code of a paper size kind; None for Max and Other.
        /// </summary>
        public static TwainConstants.TwainPaperSizeKind ConvertToDriverPaperSize(TwainConstants.PaperSizeKind paperSizeKind)
        {
            switch (paperSizeKind)
            {
                case TwainConstants.PaperSizeKind.Letter:
                    return TwainConstants.TwainPaperSizeKind.USLetter;
                case TwainConstants.PaperSizeKind.Legal:
                    return TwainConstants.TwainPaperSizeKind.USLegal;
                case TwainConstants.PaperSizeKind.Executive:
                    return TwainConstants.TwainPaperSizeKind.USExecutive;
                case TwainConstants.PaperSizeKind.A3:
                    return TwainConstants.TwainPaperSizeKind.A3;
                case TwainConstants.PaperSizeKind.A4:
                    return TwainConstants.TwainPaperSizeKind.A4;
                case TwainConstants.PaperSizeKind.A5:
                    return TwainConstants.TwainPaperSizeKind.A5;
                default:
                    return TwainConstants.TwainPaperSizeKind.None;
            }
        }

        /// <summary>
        /// The TWAIN camera name for a driver pixel type: "/Camera_" for both sides,
        /// "/Camera_Top_" or "/Camera_Bottom_" for one side, then BW, Gray or Color, with "_1"
        /// or "_2" for the second and third image of a side.
        /// </summary>
        public static String GetCameraString(UInt16 twainPixelType, Boolean isSameDuplex, Boolean isFront)
        {
            String side = isSameDuplex ? "/Camera_" : (isFront ? "/Camera_Top_" : "/Camera_Bottom_");
            String color;
            switch (twainPixelType & 0x00FF)
            {
                case 0:
                    color = "BW";
                    break;
                case 1:
                    color = "Gray";
                    break;
                case 2:
                    color = "Color";
                    break;
                default:
                    return String.Empty;
            }

            switch (twainPixelType & 0xFF00)
            {
                case 0x8000:
                    return side + color + "_1";
                case 0x8100:
                    return side + color + "_2";
                default:
                    return side + color;
            }
        }

        /// <summary>
        /// True when scan settings allow assisted scan: the paper goes through the feeder
        /// (not flatbed or carrier sheet) and the driver does not divide the images.
        /// </summary>
        public static Boolean IsAssistedScanEnableFromScanSettings(ScanSettingsInfo scanSettingsInfo)
        {
            switch (scanSettingsInfo.PaperSupplyType)
            {
                case TwainConstants.PaperSupplyKind.FlatBed:
                case TwainConstants.PaperSupplyKind.CarrierSheet_Spread:
                case TwainConstants.PaperSupplyKind.CarrierSheet_SingleClipping:
                case TwainConstants.PaperSupplyKind.CarrierSheet_DuplexClipping:
                    return false;
            }

            return !scanSettingsInfo.IsDriverDivideMode;
        }

        /// <summary>
        /// True when the version in a source's version text is at least the given version.
        /// </summary>
        public static Boolean IsOverTwainVersion(String versionInfo, String version)
        {
            Match match = Regex.Match(versionInfo ?? String.Empty, @"\d+(\.\d+)+");
            Version sourceVersion;
            if (!match.Success || !Version.TryParse(match.Value, out sourceVersion))
            {
                return false;
            }

            return sourceVersion >= Version.Parse(version);
        }

        /// <summary>
        /// Images per side (front, back) for divide mode: the number of colour types of a
        /// multi-image side, or 1, doubled because each image is divided in two.
        /// </summary>
        public static List<Int32> GetStreamCountInfoFromSettingsInfo(ScanSettingsInfo scanSettingsInfo)
        {
            List<Int32> streamCountInfos = new List<Int32>();
            foreach (PixelTypeInfo pixelTypeInfo in scanSettingsInfo.PixelTypeInfoList)
            {
                Int32 count = (pixelTypeInfo.PixelTypeKind == TwainConstants.PixelTypeKind.MultiImage) ? pixelTypeInfo.PixelTypeValueList.Count : 1;
                streamCountInfos.Add(Math.Max(count, 1) * (scanSettingsInfo.IsDriverDivideMode ? 2 : 1));
            }

            return streamCountInfos;
        }

        /// <summary>
        /// Number (from 1) of an image within its side, from the driver's frame number.
        /// </summary>
        public static Int32 GetStreamCounter(List<Int32> streamCountInfos, Int32 frameNumber, Boolean isFront)
        {
            if (streamCountInfos == null || streamCountInfos.Count == 0 || frameNumber < 1)
            {
                return 1;
            }

            Int32 count = streamCountInfos[isFront ? 0 : streamCountInfos.Count - 1];
            return (count <= 1) ? 1 : ((frameNumber - 1) % count) + 1;
        }

        /// <summary>
        /// The source stream files of a scanned file: "name_SrcImg.dat" and "name_SrcInfo.dat"
        /// beside it.
        /// </summary>
        public static ASCSourceStreamFilePath GetASCSourceStreamFilePathFromTempFilePath(String tempFilePath)
        {
            String basePath = Path.Combine(Path.GetDirectoryName(tempFilePath) ?? String.Empty, Path.GetFileNameWithoutExtension(tempFilePath));
            return new ASCSourceStreamFilePath(basePath + "_SrcImg.dat", basePath + "_SrcInfo.dat");
        }

        /// <summary>
        /// Size of a file.
        /// </summary>
        public static Int32 GetFileSize(String filePath)
        {
            return (Int32)new FileInfo(filePath).Length;
        }

        /// <summary>
        /// Writes length bytes from memory to a file at the given file offset, in blocks.
        /// </summary>
        public static Boolean WriteMemoryToFile(IntPtr source, String filePath, Int32 length, Int32 blockSize, Int32 fileOffset)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    fs.Seek(fileOffset, SeekOrigin.Begin);
                    Byte[] buffer = new Byte[Math.Max(1, Math.Min(blockSize, length))];
                    for (Int32 done = 0; done < length; )
                    {
                        Int32 size = Math.Min(buffer.Length, length - done);
                        Marshal.Copy(IntPtr.Add(source, done), buffer, 0, size);
                        fs.Write(buffer, 0, size);
                        done += size;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(String.Format("Failed to WriteMemoryToFile:{0}.{1}", filePath, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Writes length bytes of an array to a file at the given file offset.
        /// </summary>
        public static Boolean WriteMemoryToFile(Byte[] source, String filePath, Int32 length, Int32 blockSize, Int32 fileOffset)
        {
            GCHandle pin = GCHandle.Alloc(source, GCHandleType.Pinned);
            try
            {
                return WriteMemoryToFile(pin.AddrOfPinnedObject(), filePath, length, blockSize, fileOffset);
            }
            finally
            {
                pin.Free();
            }
        }

        /// <summary>
        /// Reads length bytes from a file offset into new global memory (handle and locked
        /// pointer returned).
        /// </summary>
        public static Boolean ReadFileToMemory(String filePath, ref IntPtr memory, ref IntPtr memoryHandle, Int32 length, Int32 blockSize, Int32 fileOffset)
        {
            Byte[] bytes;
            if (!ReadFileToMemory(filePath, out bytes, length, blockSize, fileOffset))
            {
                return false;
            }

            memoryHandle = Kernel32Native.GlobalAlloc(GlobalAllocFlags.Handle, length);
            memory = Kernel32Native.GlobalLock(memoryHandle);
            Marshal.Copy(bytes, 0, memory, length);
            return true;
        }

        /// <summary>
        /// Reads length bytes from a file offset into a new array, in blocks.
        /// </summary>
        public static Boolean ReadFileToMemory(String filePath, out Byte[] bytes, Int32 length, Int32 blockSize, Int32 fileOffset)
        {
            bytes = new Byte[length];
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    fs.Seek(fileOffset, SeekOrigin.Begin);
                    for (Int32 done = 0; done < length; )
                    {
                        Int32 read = fs.Read(bytes, done, Math.Min(Math.Max(1, blockSize), length - done));
                        if (read <= 0)
                        {
                            return false;
                        }

                        done += read;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(String.Format("Failed to ReadFileToMemory:{0}.{1}", filePath, ex.Message));
                return false;
            }
        }
    }
}
