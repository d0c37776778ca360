/*
 * Picks a 32-bit or 64-bit TWAIN bridge and turns TWAIN return codes and device status queries
 * into the application's TwainErrorCode values. GetTwainNative reads the static Is64Bit flag and
 * hands back the matching derived instance. The virtual DSM and DS entry methods here only log and
 * return Error, Zero or false, so real results come from the derived instances. GetTwainErrorCode
 * is the shared classifier: it maps the immediate TwainResult, then asks DsmStatusExp for the
 * status, internal status and extended status in that order, and stops at the first one that maps.
 * If none maps, it falls back to ScannerNotReady.
 */
using System;
using System.Runtime.InteropServices;


namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// TwainNative
    /// </summary>
    internal class TwainNative
    {
        /// <summary>
        /// Is64Bit
        /// </summary>
        public static bool Is64Bit = false;

        /// <summary>
        /// IsFeedLoaded
        /// </summary>
        public bool IsFeedLoaded;

        /// <summary>
        /// 64/32 bit判定処理
        /// </summary>
        /// <returns>TwainNativeインスタンス</returns>
        public static TwainNative GetTwainNative()
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            // The flag is read on every call, so changing it between calls makes later calls
            // return the other variant. Each variant comes from its own GetInstance, and both are
            // returned as TwainNative, so they must derive from this class.
            if (!Is64Bit)
            {
                Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                           System.Reflection.MethodBase.GetCurrentMethod()));
                return TwainNative32.GetInstance();
            }
            else
            {
                Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                           System.Reflection.MethodBase.GetCurrentMethod()));
                return TwainNative64.GetInstance();
            }
        }

        /// <summary>
        /// The base versions of the DSM and DS entry methods make no native call: each logs entry
        /// and exit and returns TwainErrorCode.Error. A caller gets a real answer only through an
        /// instance whose type overrides them.
        /// </summary>
        public virtual TwainErrorCode DsmParentExp(
            [In, Out] Identity origin, IntPtr zeroPtr, DataGroup dg, DataArgumentType dat, Message msg,
            ref IntPtr windowHandle)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// This overload takes an IntPtr in the second position and an Identity last. The next
        /// overload takes an Identity second and an IntPtr last. Both return Error here.
        /// </summary>
        public virtual TwainErrorCode DsmIdentityExp(
            [In, Out] Identity origin, IntPtr zeroPtr, DataGroup dg, DataArgumentType dat, Message msg,
            [In, Out] Identity idds)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual TwainErrorCode DsmIdentityExp(
            [In, Out] Identity origin, [In, Out] Identity sourceId, DataGroup dg, DataArgumentType dat,
            Message msg, [In, Out] IntPtr inf)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// The user-interface, event, image-info, transfer, pending-transfer and capability entry
        /// points all follow the same pattern in this class: log entry and exit, then return Error.
        /// </summary>
        public virtual TwainErrorCode DsUserInterfaceExp(
            [In, Out] Identity origin, [In, Out] Identity dest, DataGroup dg, DataArgumentType dat,
            Message msg, UserInterface ui)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual TwainErrorCode DsEventExp(
            [In, Out] Identity origin, [In, Out] Identity dest, DataGroup dg, DataArgumentType dat,
            Message msg, ref Event evt)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual TwainErrorCode DsImageInfoExp(
            [In, Out] Identity origin, [In] Identity dest, DataGroup dg, DataArgumentType dat, Message msg,
            [In, Out] ImageInfo imginf)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// hbitmap is passed by ref, but this base version leaves it untouched, so the caller's
        /// pointer comes back unchanged along with Error.
        /// </summary>
        public virtual TwainErrorCode DsImageTransferExp(
            [In, Out] Identity origin, [In] Identity dest, DataGroup dg, DataArgumentType dat, Message msg,
            ref System.IntPtr hbitmap)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual TwainErrorCode DsPendingTransferExp(
            [In, Out] Identity origin, [In] Identity dest, DataGroup dg, DataArgumentType dat, Message msg,
            [In, Out] PendingXfers pxfr)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual TwainErrorCode DsCapabilityExp(
            [In, Out] Identity origin, [In] Identity dest, DataGroup dg, DataArgumentType dat, Message msg,
            [In, Out] TwainCapability capa)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = TwainErrorCode.Error;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// The base version returns IntPtr.Zero. That is the same value
        /// CheckTwainLibAndDsmEntryFunc treats as a library that failed to load.
        /// </summary>
        public virtual IntPtr LoadLibrary(string libPath)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = IntPtr.Zero;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// The base version returns IntPtr.Zero for any function name. Zero is also what
        /// CheckTwainLibAndDsmEntryFunc treats as a missing DSM_Entry address.
        /// </summary>
        public virtual IntPtr GetProcAddress(IntPtr lib, string funcName)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = IntPtr.Zero;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// The base version reports false and does nothing with the handle.
        /// </summary>
        public virtual bool FreeLibrary(IntPtr lib)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = false;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual IntPtr GetDiskImportModeModuleHandle()
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = IntPtr.Zero;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// Loading, looking up the entry point and freeing the library all report false in this
        /// class, whatever its state.
        /// </summary>
        public virtual bool LoadTwainLibrary()
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = false;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual bool GetDSMEntryProcAddress()
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = false;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        public virtual bool FreeTwainLibrary()
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var result = false;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// This is the one status query that all three tag readers below depend on. The base
        /// version returns Failure without logging, so with an unoverridden instance every tag
        /// reader returns false. For example, a Failure result passed to GetTwainErrorCode then
        /// ends as ScannerNotReady.
        /// </summary>
        protected virtual TwainResult DsmStatusExp(
            [In, Out] Identity origin, [In] Identity dest, DataGroup dg, DataArgumentType dat, Message msg,
            [In, Out] Status dsmstat)
        {
            return TwainResult.Failure;
        }

        /// <summary>
        /// isNoSenseErrorProcess matters only to the extended-status step, where it decides whether
        /// condition code 0x00 becomes Cancel or is left unmapped.
        /// </summary>
        protected TwainErrorCode GetTwainErrorCode(
            TwainResult twainResult, [In, Out] Identity origin, [In] Identity dest, bool isNoSenseErrorProcess = true)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            var resultErrorCode = TwainErrorCode.Error;

            // 00[TWRC_SUCCESS]では、処理完了としする。
            // 01[TWRC_FAILURE]では、Condition Code確認。
            // 02[TWRC_CHECKSTATUS]と[TWRC_DSEVENT]はありえないが、既存コード準用。
            if (
                    ProcessTwainResult(twainResult, ref resultErrorCode)
                )
            {
                // A result that ProcessTwainResult recognizes ends classification here without any
                // status query. For example, XferDone comes back as XferDone, and CheckStatus
                // comes back as CheckStatus rather than triggering a lookup.
                return resultErrorCode;
            }

            // 固定枠へのCondition Code(Status Tag)
            if (GetTwainErrorCodeFromStatusTag(origin, dest, ref resultErrorCode))
            {
                // The order of the lookups sets priority. A condition code mapped from the plain
                // status tag wins even if the internal or extended status would map to something
                // else. For example, PaperJam returns JAM before the internal status is queried.
                return resultErrorCode;
            }

            // DS(Source)のCondition Code(Internal Status Tag)
            if (GetTwainErrorCodeFromInternalStatusTag(origin, dest, ref resultErrorCode))
            {
                // This step is reached only when the plain status query failed, returned Success
                // or OperationError, or returned an unmapped code.
                return resultErrorCode;
            }

            // DSPのCondition Code(Ext Status Tag)
            if (GetTwainErrorCodeFromExStatusTag(origin, dest, ref resultErrorCode, isNoSenseErrorProcess))
            {
                // This step runs last because it may issue a second query for Status2 and because
                // its 0x00 case depends on the caller's flag.
                return resultErrorCode;
            }

            // This is reached only when all three lookups return false. Every path assigns a code
            // before it returns.
            resultErrorCode = TwainErrorCode.ScannerNotReady;
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return resultErrorCode;
        }

        /// <summary>
        /// Only Error, StateError, LowMemory and DiskFull yield true. Every other code, including
        /// JAM and MultiFeed, yields false.
        /// </summary>
        protected bool isNeedErrorLogOutput(TwainErrorCode twainErrorCode)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            bool result = false;
            switch (twainErrorCode)
            {
                // エラー出力するエラーコード
                case TwainErrorCode.Error:
                case TwainErrorCode.StateError:
                case TwainErrorCode.LowMemory:
                case TwainErrorCode.DiskFull:
                    result = true;
                    break;
            }
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// Eight TwainResult values map to the TwainErrorCode of the same name, and the method
        /// returns true for them. Any other value, for example Failure, returns false and leaves
        /// twainErrorCode as the caller passed it.
        /// </summary>
        protected bool ProcessTwainResult(TwainResult twainResult, ref TwainErrorCode twainErrorCode)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            bool functionIsSucceeded = true;
            switch (twainResult)
            {
                case TwainResult.Success:
                    twainErrorCode = TwainErrorCode.Success;
                    break;

                case TwainResult.XferDone:
                    twainErrorCode = TwainErrorCode.XferDone;
                    break;

                case TwainResult.DSEvent:
                    twainErrorCode = TwainErrorCode.DSEvent;
                    break;

                case TwainResult.NotDSEvent:
                    twainErrorCode = TwainErrorCode.NotDSEvent;
                    break;

                case TwainResult.CheckStatus:
                    twainErrorCode = TwainErrorCode.CheckStatus;
                    break;

                case TwainResult.EndOfList:
                    twainErrorCode = TwainErrorCode.EndOfList;
                    break;

                case TwainResult.InfoNotSupported:
                    twainErrorCode = TwainErrorCode.InfoNotSupported;
                    break;

                case TwainResult.DataNotAvailable:
                    twainErrorCode = TwainErrorCode.DataNotAvailable;
                    break;

                default:
                    functionIsSucceeded = false;
                    break;
            }
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return functionIsSucceeded;
        }

        /// <summary>
        /// The library handle is checked before the entry-point handle. When both are Zero, only
        /// the library failure is logged. Success is returned only when both handles are nonzero.
        /// </summary>
        protected TwainErrorCode CheckTwainLibAndDsmEntryFunc()
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            if (twainLib == IntPtr.Zero)
            {
                Logger.Default.Error(string.Format("Failed To LoadLibrary:{0}.",
                                       "twain_32.dll"));
                Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
                return TwainErrorCode.Error;
            }

            if (dsmEntryFunc == IntPtr.Zero)
            {
                Logger.Default.Error(string.Format("Failed To GetProcAddress:{0}.",
                                       "DSM_Entry"));
                Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
                return TwainErrorCode.Error;
            }
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return TwainErrorCode.Success;
        }
        /// <summary>
        /// A query result is used only when it succeeded and its condition code is neither
        /// OperationError nor Success. Those two codes, like unlisted ones, return false and leave
        /// the code unchanged, so the caller moves on to the internal status.
        /// </summary>
        bool GetTwainErrorCodeFromStatusTag([In, Out] Identity origin, [In] Identity dest, ref TwainErrorCode twainErrorCode)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            bool functionIsSucceeded = true;
            Status tmpStat = new Status();
            var twainResult = DsmStatusExp(origin, dest, DataGroup.Control, DataArgumentType.Status, Message.Get, tmpStat);
            if (twainResult == TwainResult.Success
                && tmpStat.ConditionCode != ConditionCode.OperationError
                && tmpStat.ConditionCode != ConditionCode.Success)
            {
                // エラーが取得できた場合のエラーコード変換
                switch (tmpStat.ConditionCode)
                {
                    // A mapped code returns true from this method, so GetTwainErrorCode returns
                    // that code immediately.
                    case ConditionCode.PaperJam:          // 用紙詰まり < 096(=60H) >
                        twainErrorCode = TwainErrorCode.JAM;
                        break;

                    case ConditionCode.CapabilityUnsupported:
                        twainErrorCode = TwainErrorCode.CapabilityUnsupported;
                        break;

                    // MaxConntions, NoDataSource, Denied, FileExists and CheckDeviceOnline all map
                    // to ScannerNotReady. They still return true, which stops the later lookups.
                    case ConditionCode.MaxConntions:       // スキャン中 < 005(=05H) >
                        twainErrorCode = TwainErrorCode.ScannerNotReady;
                        break;

                    case ConditionCode.NoDataSource:       // スキャナ未接続 < 008(=08H) >
                        twainErrorCode = TwainErrorCode.ScannerNotReady;
                        break;

                    // Both of these condition codes map to DiskFull. In the extended status, a
                    // different code, 0x8008, maps to RunDownSystem instead.
                    case ConditionCode.DirectoryNotEmpty:  // ディスクフル < 031(=1FH) >
                    case ConditionCode.FileWriteError:     // ディスクフル < 037(=25H) >
                        twainErrorCode = TwainErrorCode.DiskFull;
                        break;

                    case ConditionCode.BadProtocol:        // TWAIN実行処理異常 < 004(=04H) >
                    case ConditionCode.BadDestination:     // TWAIN実行処理異常 < 010(=0AH) >
                        twainErrorCode = TwainErrorCode.RunDownSystem;
                        break;

                    case ConditionCode.LowMemory:          // Low Memory < 002(=02H) >
                        twainErrorCode = TwainErrorCode.LowMemory;
                        break;

                    //TWCC_OPERATIONERROR	TW_STATUS-ConditionCode	スキャナオペエラ(操作許可なし)
                    case ConditionCode.Denied:            // TWAIN実行処理異常 < 026(=1AH) >
                    case ConditionCode.FileExists:        // ディスクフル < 036(=24H) >
                         twainErrorCode = TwainErrorCode.ScannerNotReady;
                         break;

                    // 多重給紙
                    case ConditionCode.PaperDoubleFeed:
                        // A double feed triggers two more queries, the extended status and
                        // Status2. The result is ScanDetectErrorSkew only when both queries
                        // succeed and both values match. If either query fails or either value
                        // differs, the result is MultiFeed.
                        Status tmpStatus = new Status();
                        TwainResult tmpResultStatus = DsmStatusExp(origin, dest, DataGroup.Control,
                                                                                            DataArgumentType.ExtStatus,
                                                                                            Message.Get, tmpStatus);
                        Status2 tmpStatus2 = new Status2();
                        TwainResult tmpResultStatus2 = DsmStatusExp(origin, dest, DataGroup.Control,
                                                                                            DataArgumentType.Status2,
                                                                                            Message.Get, tmpStatus2);
                        // Reserved is compared here exactly as read, without the byte swap that
                        // the extended-status method applies before its own comparisons.
                        if (tmpResultStatus == TwainResult.Success
                            && tmpResultStatus2 == TwainResult.Success
                            && tmpStatus.Reserved == 0x0780
                            && tmpStatus2.HWCode == 0x53)
                        {
                            twainErrorCode = TwainErrorCode.ScanDetectErrorSkew;
                        }
                        else
                        {
                            twainErrorCode = TwainErrorCode.MultiFeed;
                        }
                        break;

                    case ConditionCode.CheckDeviceOnline:  // < 013(=0DH) >
                        twainErrorCode = TwainErrorCode.ScannerNotReady;
                        break;

                    // An unlisted condition code returns false without changing twainErrorCode.
                    default:
                        functionIsSucceeded = false;
                        break;
                }
            }
            else
            {
                functionIsSucceeded = false;
            }
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return functionIsSucceeded;
        }

        /// <summary>
        /// The internal condition code is compared as a raw 16-bit value against four codes. A
        /// successful query with any other value returns false, just like a failed query.
        /// </summary>
        bool GetTwainErrorCodeFromInternalStatusTag([In, Out] Identity origin, [In] Identity dest, ref TwainErrorCode twainErrorCode)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            bool functionIsSucceeded = true;
            InternalStatus tmpDSStat = new InternalStatus();
            var twainResult = DsmStatusExp(origin, dest, DataGroup.Control, DataArgumentType.InternalStatus, Message.Get, tmpDSStat);
            if (twainResult == TwainResult.Success)
            {
                // エラーが取得できた場合のエラーコード変換
                switch ((UInt16)tmpDSStat.ConditionCode)
                {
                    // The internal code 0x0005 is the only path here that yields Cancel. The
                    // extended status has its own Cancel cases.
                    case 0x0005:    // ユーザーによるキャンセル
                        twainErrorCode = TwainErrorCode.Cancel;
                        break;

                    case 0x0011:  // 自動給紙中のオープンカバ状態
                        twainErrorCode = TwainErrorCode.ScannerNotReady;
                        break;

                    case 0x0121:    // DSのディスクフル
                        twainErrorCode = TwainErrorCode.DiskFull;
                        break;

                    case 0x0129:    // DSのスキャン領域不備
                        twainErrorCode = TwainErrorCode.ScanAreaError;
                        break;

                    default:
                        functionIsSucceeded = false;
                        break;
                }
            }
            else
            {
                functionIsSucceeded = false;
            }
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return functionIsSucceeded;
        }

        /// <summary>
        /// The extended status is the last source GetTwainErrorCode consults. Its condition code
        /// chooses a group, and within the 0x03 and 0x04 groups the byte-swapped Reserved field
        /// chooses the code.
        /// </summary>
        bool GetTwainErrorCodeFromExStatusTag([In, Out] Identity origin, [In] Identity dest, ref TwainErrorCode twainErrorCode, bool isNoSenseErrorProcess)
        {
            Logger.Default.Debug(string.Format("TwainNative.cs Start:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            Status curStat = new Status();
            bool functionIsSucceeded = true;
            // A failed query leaves the extended status unmapped, so curStat is read only after
            // the query succeeds.
            if (this.DsmStatusExp(origin, dest, DataGroup.Control, DataArgumentType.ExtStatus, Message.Get, curStat) != TwainResult.Success)
            {
                Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                           System.Reflection.MethodBase.GetCurrentMethod()));
                return false;
            }
            // The swap exchanges the two bytes of Reserved. For example, 0x0280 shifts to 0x28000,
            // is ORed with 0x02 to give 0x28002, and truncates to 16 bits as 0x8002. It then
            // matches the cover-open case.
            curStat.Reserved = (short)(((ushort)curStat.Reserved << 8) | ((ushort)curStat.Reserved >> 8));
            // The condition code is cast to short so it can be compared against the small numeric
            // group values below.
            switch ((short)curStat.ConditionCode)
            {

                // With isNoSenseErrorProcess false, this case returns false. GetTwainErrorCode
                // then falls back to ScannerNotReady instead of Cancel.
                case 0x00:  // Source固有のエラーであるが、該当エラー無し
                    if (isNoSenseErrorProcess)
                    {
                        twainErrorCode = TwainErrorCode.Cancel;
                    }
                    else
                    {
                        functionIsSucceeded = false;
                    }
                    break;

                case 0x02:  // オペレーションエラー
                    // An operation error becomes Cancel only when the swapped Reserved value is
                    // zero. Any other value leaves the code unmapped.
                    if (curStat.Reserved == 0x0000)
                    {
                        twainErrorCode = TwainErrorCode.Cancel;
                    }
                    else
                    {
                        functionIsSucceeded = false;
                    }
                    break;

                case 0x03:  // Source/Capability固有のエラー
                    // The swapped Reserved value is compared as unsigned, so codes such as 0x8002
                    // match even though the short value is negative.
                    switch ((UInt16)curStat.Reserved)
                    {
                        case 0x8002:    // カバーオープン
                            twainErrorCode = TwainErrorCode.OpenedADFCover;
                            break;

                        case 0x8003:    // 給紙無し
                            // The same device code gives two different results depending on
                            // IsFeedLoaded, so that field must be current before classification.
                            if (IsFeedLoaded)
                            {
                                twainErrorCode = TwainErrorCode.ADF_PaperEnd;
                            }
                            else
                            {
                                    twainErrorCode = TwainErrorCode.FeedEmpty;
                            }
                            break;

                        case 0x8004:    // 正常(搬送停止要求中)
                            // This case returns true with Success, so GetTwainErrorCode reports
                            // Success even though it was called for a result that
                            // ProcessTwainResult did not accept.
                            twainErrorCode = TwainErrorCode.Success;
                            break;

                        case 0x8007:    // 多重給紙エラー
                            // Only Status2 is queried here, because the extended status is already
                            // in curStat. A failed query or an HWCode other than 0x53 gives
                            // MultiFeed.
                            Status2 tmpStatus2 = new Status2();
                            TwainResult tmpResultStatus2 = DsmStatusExp(origin, dest, DataGroup.Control,
                                                                                                DataArgumentType.Status2,
                                                                                                Message.Get, tmpStatus2);
                            if (tmpResultStatus2 == TwainResult.Success && tmpStatus2.HWCode == 0x53)
                            {
                                twainErrorCode = TwainErrorCode.ScanDetectErrorSkew;
                            }
                            else
                            {
                                twainErrorCode = TwainErrorCode.MultiFeed;
                            }
                            break;

                        case 0x8008:    // ディスクフル
                            twainErrorCode = TwainErrorCode.RunDownSystem;
                            break;

                        case 0x8010:    // EP Print Head Check
                            twainErrorCode = TwainErrorCode.EndorserPrintHeadCheck;
                            break;

                        case 0x8013:    // System Error
                            twainErrorCode = TwainErrorCode.LowMemory;
                            break;

                        // Three distinct device codes all end as Cancel.
                        case 0x8020:    //Out of Focus
                        case 0x8031:    //Stop Scanning
                        case 0x8032:    //Close Document Cover
                            twainErrorCode = TwainErrorCode.Cancel;
                            break;

                        default:
                            functionIsSucceeded = false;
                            break;
                    }
                    break;

                case 0x04:  // ハードウェアエラー
                    // In the hardware group, 0x8005 alone maps to RunDownSystem. The twelve codes
                    // listed next map to AbnormalHardware, and any other value returns false.
                    switch ((UInt16)curStat.Reserved)
                    {
                        case 0x8005:
                            twainErrorCode = TwainErrorCode.RunDownSystem;
                            break;

                        case 0x4483:
                        case 0x4700:
                        case 0x6000:
                        case 0x8001:
                        case 0x8002:
                        case 0x8003:
                        case 0x8004:
                        case 0x8006:
                        case 0x8007:
                        case 0x8008:
                        case 0x8010:
                        case 0x8011:
                            twainErrorCode = TwainErrorCode.AbnormalHardware;
                            break;

                        default:
                            functionIsSucceeded = false;
                            break;
                    }
                    break;

                // This second hardware group accepts only 0x4700, after the swap. Any other
                // Reserved value leaves the code unmapped.
                case 0x0B:  // ハードウェアエラー
                    if ((UInt16)curStat.Reserved == 0x4700)
                    {
                        twainErrorCode = TwainErrorCode.AbnormalHardware;
                    }
                    else
                    {
                        functionIsSucceeded = false;
                    }
                    break;

                // An unlisted condition code returns false, so GetTwainErrorCode falls through to
                // ScannerNotReady.
                default:
                    functionIsSucceeded = false;
                    break;
            }
            Logger.Default.Debug(string.Format("TwainNative.cs End:{0}",
                                       System.Reflection.MethodBase.GetCurrentMethod()));
            return functionIsSucceeded;
        }

        /// <summary>
        /// Both handles start as IntPtr.Zero, and nothing in this class assigns them.
        /// CheckTwainLibAndDsmEntryFunc therefore reports Error until nonzero handles are stored in
        /// these protected fields.
        /// </summary>
        protected IntPtr twainLib = IntPtr.Zero;
        protected IntPtr dsmEntryFunc = IntPtr.Zero;
    }
}
