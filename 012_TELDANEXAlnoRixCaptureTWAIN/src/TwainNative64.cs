using System;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Twain 64Bit版 共通クラス: the 32-bit wrapper's calls over the 64-bit source manager
    /// (TWAINDSM.dll).
    /// </summary>
    internal class TwainNative64 : TwainNative32
    {
        private static TwainNative instance;

        private TwainNative64()
        {
        }

        /// <summary>
        /// インスタンス獲得
        /// </summary>
        public static new TwainNative GetInstance()
        {
            if (instance == null)
            {
                instance = new TwainNative64();
            }

            return instance;
        }

        /// <summary>
        /// TWAINDSM.dllのロード
        /// </summary>
        public override bool LoadTwainLibrary()
        {
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative64.cs Start:" + funcName);
            if (twainLib != IntPtr.Zero)
            {
                Logger.Default.Debug("TwainNative64.cs End:" + funcName);
                return true;
            }

            IntPtr tempTwainLib = Kernel32Native.LoadLibrary("TWAINDSM.dll");
            if (tempTwainLib == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To LoadLibrary:" + "TWAINDSM.dll" + ".");
                return false;
            }

            twainLib = tempTwainLib;
            Logger.Default.Debug("TwainNative64.cs End:" + funcName);
            return true;
        }
    }
}
