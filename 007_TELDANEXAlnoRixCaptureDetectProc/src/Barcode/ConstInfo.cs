/*
 * Holds the paths, buffer size and log levels shared by the logger and the barcode wrapper; the
 * static values are computed once, when the class is first used.
 */
using System;

namespace TELDANEX.AlnoRix.Capture.DetectProc.Barcode
{
    internal class ConstInfo
    {
        #region const value
        /// <summary>
        /// Constructor
        /// </summary>
        public ConstInfo()
        {
        }
        #endregion

        /// <summary>
        /// Common
        /// </summary>
        internal static string AlnoRixCapture = "AlnoRixCaptureLite";

        /// <summary>
        /// 設定ファイル内部フォルダ(ProgramData)
        /// </summary>
        internal static string SettingFilesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + AlnoRixCapture + "\\";

        /// <summary>
        /// カレント起動フォルダ（\\Program Files x64\\※）
        /// </summary>
        internal static string CurrentDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

        /// <summary>
        /// ログ設定ファイル(非表示ファイル)
        /// </summary>
        internal static string HiddenSettingFileName = AlnoRixCapture + ".xml";

        /// <summary>
        /// Chunk size in bytes (2 MiB) for copying the encoded BMP into unmanaged memory.
        /// </summary>
        internal static int BufferSize = 2097152;

        /// <summary>
        /// The integers 0, 1 and 2 are the level numbers accepted from the settings file and from
        /// the native log callback.
        /// </summary>
        internal enum LogLevel
        {
            Error,
            Info,
            Debug
        }
    }
}
