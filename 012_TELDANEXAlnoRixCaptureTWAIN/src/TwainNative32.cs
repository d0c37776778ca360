/*
 * Wraps the 32-bit TWAIN source manager, twain_32.dll, and the calls must come in order:
 * LoadTwainLibrary loads the module, GetDSMEntryProcAddress stores its DSM_Entry address in
 * dsmEntryFunc, and FreeTwainLibrary unloads it and clears both handles. Each Exp method calls
 * DSM_Entry through that one address. It checks the library state first, then casts the pointer to
 * a private delegate whose parameters match the data exchanged, then converts the raw TwainResult
 * and logs the data group, argument type and message. GetInstance hands out one shared object, so
 * the loaded-library state is common to all callers.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.TWAIN
{
    /// <summary>
    /// Twain.dll 32Bit版 共通クラス
    /// </summary>
    internal class TwainNative32 : TwainNative
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////////////
        private static TwainNative instance;
        ///////////////////////////////////////////////////////////////////////////////////////////////////////

        /// **************************************************************************
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <br>Note       : </br>
        /// **************************************************************************
        protected TwainNative32()
        {
        }

        /// **************************************************************************
        /// <summary>
        /// インスタンス獲得
        /// </summary>
        /// <returns>インスタンス</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public static TwainNative GetInstance()
        {
            // Lazily creates the one TwainNative32 on the first call; every later call skips this
            // block and returns the same object, so all callers share its loaded-library and
            // entry-point state.
            if (instance == null)
            {
                // The Start and End debug lines are written only on the call that creates the
                // instance, not on later calls.
                string funcName = MethodBase.GetCurrentMethod().ToString();
                Logger.Default.Debug("TwainNative32.cs Start:" + funcName);
                // The constructor is protected, so code outside this class and its subclasses gets
                // the object only through GetInstance.
                instance = new TwainNative32();
                Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            }

            return instance;
        }

        /// **************************************************************************
        /// <summary>
        /// DM制御IF(ソース管理システムに親ウィンドウが処理可能なイベントを送信)
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="zeroPtr">常にNULL</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="windowHandle">ウィンドウハンドル(入出力引数)0:開く, 1:状態要求, 2:状態設定, 3:i/f情報要求</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsmParentExp
        (
            [In, Out] Identity origin,
            IntPtr zeroPtr,
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            ref IntPtr windowHandle
        )
        {
            // Guard shared by every Exp method: CheckTwainLibAndDsmEntryFunc reports on the
            // library and DSM_Entry state, and any code other than Success is returned unchanged
            // without calling the DSM.
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                // Returning here leaves windowHandle untouched.
                return twainEc;
            }
            // DSM_Entry is one exported function whose sixth argument changes type with the
            // triplet, so the same dsmEntryFunc address is wrapped in the delegate whose signature
            // fits this call; here the sixth argument is a window handle passed by reference. A
            // new delegate is built on every call.
            DsmParent _DsmParent = (DsmParent)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsmParent));
            // If no delegate comes back the call is abandoned with Error and logged, before
            // anything is sent to the DSM.
            if (_DsmParent == null)
            {
                // The error names the delegate type, so the log shows which signature could not be
                // built.
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsmParent" + ".");
                return TwainErrorCode.Error;
            }
            // zeroPtr goes in the destination slot as an IntPtr, and windowHandle is passed by
            // address, so the DSM reads it and any value it writes back is visible to the caller.
            TwainResult twainResult = _DsmParent(origin, zeroPtr, dg, dat, msg, ref windowHandle);
            // ProcessTwainResult receives twainEc by reference while it still holds the Success
            // left by the guard, and its final value is what this method returns.
            ProcessTwainResult(twainResult, ref twainEc);

            // isNeedErrorLogOutput picks the log level from the converted code; both branches
            // record the same data group, argument type, message and raw TwainResult, and
            // GetCurrentMethod includes the parameter list, which tells the two DsmIdentityExp
            // overloads apart in the log.
            if(isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }

            // The returned code is the one ProcessTwainResult produced, not the raw TwainResult,
            // which only appears in the log.
            return twainEc;
        }
        
        /// **************************************************************************
        /// <summary>
        /// DM制御IF(ソース管理システムでaplication情報の処理)
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="zeroPtr">常にNULL</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="idds">application情報(入出力引数)</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsmIdentityExp
        (
            [In, Out] Identity origin,
            IntPtr zeroPtr,
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            [In, Out] Identity idds
        )
        {
            // Same guard as DsmParentExp; a failed check skips the DSM call and returns that code.
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // The sixth argument here is an Identity object rather than a pointer, and the
            // destination is the zero pointer.
            DsmIdentity dsmIdentity = (DsmIdentity)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsmIdentity));
            if (dsmIdentity == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsmIdentity" + ".");
                return TwainErrorCode.Error;
            }
            // idds is marshaled [In, Out], so whatever the DSM writes into it is copied back to
            // the caller's object after the call.
            TwainResult twainResult = dsmIdentity(origin, zeroPtr, dg, dat, msg, idds);
            // twainEc is reset to Error before ProcessTwainResult takes it by reference, unlike
            // DsmParentExp, which passes in Success; any value ProcessTwainResult leaves untouched
            // therefore comes back as Error here.
            twainEc = TwainErrorCode.Error;
            ProcessTwainResult(twainResult, ref twainEc);

            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }

            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// DM制御IF(ソース管理システムでaplication情報の処理)
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="sourceId">identity情報</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="inf"></param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsmIdentityExp
        (
            [In, Out] Identity origin, 
            [In, Out] Identity sourceId, 
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            [In, Out] IntPtr inf
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // This overload takes a source identity as the destination and an untyped pointer as
            // the sixth argument, so the memory inf points to is laid out and owned by the caller.
            DsmIdentityIntPtr _DsmIdentityIntPtr = (DsmIdentityIntPtr)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsmIdentityIntPtr));
            if (_DsmIdentityIntPtr == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsmIdentityIntPtr" + ".");
                return TwainErrorCode.Error;
            }
            // inf is passed as a raw address; the DSM reads or writes the memory it points to, so
            // that memory must stay valid for the whole call.
            TwainResult twainResult = _DsmIdentityIntPtr(origin, sourceId, dg, dat, msg, inf);
            // The status flag given to GetTwainErrorCode is false only when dat is SetupFileXfer;
            // every other argument type, and every other method here that uses GetTwainErrorCode,
            // passes true.
            bool isCheckStatus = (dat == DataArgumentType.SetupFileXfer) ? false : true;
            // Unlike the DsmParentExp and first DsmIdentityExp paths, the result is converted with
            // GetTwainErrorCode, which also receives both identities; the code it returns
            // overwrites the Success left by the guard.
            twainEc = GetTwainErrorCode(twainResult, origin, sourceId, isCheckStatus);
            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// DSユーザインタフェースのイベント通知およびデータ転送を行うメソッド（送信用）
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="ui">データ情報</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsUserInterfaceExp
        (
            [In, Out] Identity origin, 
            [In, Out] Identity dest, 
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            UserInterface ui
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // The user-interface delegate passes ui without an [In, Out] marking, unlike the
            // identities, so ui is not marked to be copied back after the call.
            DsUserInterface _DsUserInterface = (DsUserInterface)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsUserInterface));
            if (_DsUserInterface == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsUserInterface" + ".");
                return TwainErrorCode.Error;
            }
            TwainResult twainResult = _DsUserInterface(origin, dest, dg, dat, msg, ui);
            // The raw result, origin, dest and a status flag of true go to GetTwainErrorCode, and
            // the code it returns replaces the Success from the guard.
            twainEc = GetTwainErrorCode(twainResult, origin, dest, true);
            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// DSユーザインタフェースのイベント通知およびデータ転送を行うメソッド（受信用）
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="evt">イベント情報</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsEventExp
        (
            [In, Out] Identity origin,
            [In, Out] Identity dest,
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            ref Event evt
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // Delegate with evt passed by reference, so the event record the caller supplies can
            // be read and updated by the source in place.
            DsEvent _DsEvent = (DsEvent)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsEvent));
            if (_DsEvent == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsEvent" + ".");
                return TwainErrorCode.Error;
            }
            TwainResult twainResult = _DsEvent(origin, dest, dg, dat, msg, ref evt);
            // Same conversion as DsUserInterfaceExp, with the status flag true.
            twainEc = GetTwainErrorCode(twainResult, origin, dest, true);
            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// DSがハンドシェイク中に使用する画像情報を取得するメソッド
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="imginf">画像情報</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsImageInfoExp
        (
            [In, Out] Identity origin, 
            [In]Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out] ImageInfo imginf
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // imginf is [In, Out]: the source fills the image description and the marshaler copies
            // it back into the caller's object once DSM_Entry returns.
            DsImageInfo _DsImageInfo = (DsImageInfo)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsImageInfo));
            if (_DsImageInfo == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsImageInfo" + ".");
                return TwainErrorCode.Error;
            }
            TwainResult twainResult = _DsImageInfo(origin, dest, dg, dat, msg, imginf);
            twainEc = GetTwainErrorCode(twainResult, origin, dest, true);
            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// 画像データを転送するメソッド
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="hbitmap">画像ハンドル</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsImageTransferExp
        (
            [In, Out] Identity origin, 
            [In] Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            ref IntPtr hbitmap
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // hbitmap is passed by reference so the source can write back the handle of the
            // transferred image; the caller receives it in the same variable.
            DsImageTransfer _xferimg = (DsImageTransfer)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsImageTransfer));
            if (_xferimg == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsImageTransfer" + ".");
                return TwainErrorCode.Error;
            }
            TwainResult twainResult = _xferimg(origin, dest, dg, dat, msg, ref hbitmap);
            // Whatever ends up in hbitmap is returned through the ref argument regardless of the
            // code, so callers check the code before using the handle.
            twainEc = GetTwainErrorCode(twainResult, origin, dest, true);
            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// 保留転送の状態を管理するメソッド(動作途中)
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="pxfr">保留転送管理情報</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsPendingTransferExp
        (
            [In, Out] Identity origin, 
            [In] Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out] PendingXfers pxfr
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // pxfr is [In, Out], so values the source writes into the pending-transfer record
            // reach the caller's object after the call.
            DsPendingTransfer _DsPendingTransfer = (DsPendingTransfer)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsPendingTransfer));
            if (_DsPendingTransfer == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsPendingTransfer" + ".");
                return TwainErrorCode.Error;
            }
            TwainResult twainResult = _DsPendingTransfer(origin, dest, dg, dat, msg, pxfr);
            twainEc = GetTwainErrorCode(twainResult, origin, dest, true);
            if (isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }
        
        /// **************************************************************************
        /// <summary>
        /// Capability(容量)取得および設定メソッド
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="capa">容量</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override TwainErrorCode DsCapabilityExp
        (
            [In, Out] Identity origin, 
            [In] Identity dest, 
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            [In, Out] TwainCapability capa
        )
        {
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                return twainEc;
            }
            // The capability object goes out and comes back [In, Out], so values the source
            // returns are in capa after the call.
            DsCapability _DsCapability = (DsCapability)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsCapability));
            if (_DsCapability == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsCapability" + ".");
                return TwainErrorCode.Error;
            }
            TwainResult twainResult = _DsCapability(origin, dest, dg, dat, msg, capa);
            twainEc = GetTwainErrorCode(twainResult, origin, dest, true);
            // Both log lines read capa._capabilities and capa._containerType after DSM_Entry
            // returns, so they show the capability and container type as the source left them.
            if(isNeedErrorLogOutput(twainEc))
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + ";" + "Capabilities:" + capa._capabilities.ToString() + ";" + "ContainerType:" + capa._containerType.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + ";" + "Capabilities:" + capa._capabilities.ToString() + ";" + "ContainerType:" + capa._containerType.ToString() + "." + "TwainResult:" + twainResult.ToString());
            }
            return twainEc;
        }

        /// **************************************************************************
        /// <summary>
        /// Kernel(カーネル)情報の読込
        /// </summary>
        /// <param name="libPath">lib名</param>
        /// <returns>読込結果</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override IntPtr LoadLibrary(string libPath)
        {
            // Start and End debug lines bracket each of the Kernel32 wrappers; on failure an error
            // line is logged between them and the raw result is still returned.
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + funcName);
            // Pass-through to Kernel32Native.LoadLibrary; a zero handle means failure and is
            // returned as is, and a non-zero handle is not stored here, so releasing it is left to
            // the caller.
            IntPtr dllIntPtr = Kernel32Native.LoadLibrary(libPath);
            if (dllIntPtr == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To LoadLibrary:" + libPath + ".");
            }

            Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            return dllIntPtr;
        }

        /// **************************************************************************
        /// <summary>
        /// プロック情報の取得
        /// </summary>
        /// <param name="lib">lib名</param>
        /// <param name="funcName">funcName名</param>
        /// <returns>プロック情報</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override IntPtr GetProcAddress(IntPtr lib, string funcName)
        {
            string thisFuncName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + thisFuncName);
            // Looks up funcName in the module lib; a zero result is logged and returned unchanged,
            // so callers must test for IntPtr.Zero before wrapping the address in a delegate.
            IntPtr funcIntPtr = Kernel32Native.GetProcAddress(lib, funcName);
            if(funcIntPtr == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To GetProcAddress:" + funcName + ".");
            }
            Logger.Default.Debug("TwainNative32.cs End:" + thisFuncName);
            return funcIntPtr;
        }

        /// **************************************************************************
        /// <summary>
        /// Kernel(カーネル)情報の解放
        /// </summary>
        /// <param name="lib">lib名</param>
        /// <returns>解放結果</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override bool FreeLibrary(IntPtr lib)
        {
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + funcName);
            // Releases the module handle lib; false means the release failed and is logged, but
            // none of this class's fields change, unlike FreeTwainLibrary.
            bool retVal = Kernel32Native.FreeLibrary(lib);
            if (!retVal)
            {
                Logger.Default.Error("Failed To FreeLibrary.");
            }
            Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            return retVal;
        }

        ///////////////////////////////////////////////////////////////////////////
        public override IntPtr GetDiskImportModeModuleHandle()
        {
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + funcName);
            // If SystemRoot is not set, GetEnvironmentVariable returns null and string
            // concatenation treats it as empty, so the path starts with the backslash and names a
            // folder under the current drive's root.
            string envCommon = Environment.GetEnvironmentVariable("SystemRoot");
            // The module path is fixed relative to the Windows folder; only SystemRoot varies.
            String imPath = envCommon + "\\twain_32\\Fjicube\\ExtraMode\\PSIPModeConfig.dll";
            // The handle is returned without being kept in any field, so this class will not free
            // it; a zero handle is logged as failure and also returned.
            IntPtr diskImportModeModuleHandle = Kernel32Native.LoadLibrary(imPath);
            if (diskImportModeModuleHandle == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To Get DiskImportMode Module.");
            }
            Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            return diskImportModeModuleHandle;
        }
        ///////////////////////////////////////////////////////////////////////////

        /// **************************************************************************
        /// <summary>
        /// Twain.dllのロード
        /// </summary>
        /// <returns>true:ロード成功, false:ロード失敗</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override bool LoadTwainLibrary()
        {
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + funcName);

            // Already loaded: return true without calling LoadLibrary again, so repeated calls
            // keep one load of twain_32.dll rather than raising its reference count.
            if (twainLib != IntPtr.Zero)
            {
                Logger.Default.Debug("TwainNative32.cs End:" + funcName);
                return true;
            }

            // Loaded by file name only, so Windows resolves twain_32.dll through its normal DLL
            // search order; the result goes into a local first so twainLib stays zero if the load
            // fails.
            IntPtr tempTwainLib = Kernel32Native.LoadLibrary("twain_32.dll");
            if (tempTwainLib == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To LoadLibrary:" + "twain_32.dll" + ".");
                return false;
            }

            // 5.Twain.dllのロードに成功した場合
            twainLib = tempTwainLib;

            Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            return true;
        }

        /// **************************************************************************
        /// <summary>
        /// DSM_Entryプロシージャアドレスを取得する
        /// </summary>
        /// <returns>true:取得成功, false:取得失敗</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override bool GetDSMEntryProcAddress()
        {
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + funcName);

            // GetDSMEntryProcAddress needs LoadTwainLibrary to have succeeded; with no module
            // handle it logs a load failure and returns false without touching dsmEntryFunc.
            if (twainLib == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To LoadLibrary:" + "twain_32.dll" + ".");
                return false;
            }

            // 6.DSM_Entryプロシージャアドレスの取得
            IntPtr dsmEntryProcAddress = Kernel32Native.GetProcAddress(twainLib, "DSM_Entry");
            // dsmEntryFunc is assigned only after a non-zero address is found, so a failed lookup
            // leaves its previous value in place.
            if (dsmEntryProcAddress == IntPtr.Zero)
            {
                Logger.Default.Error("Failed To GetProcAddress:" + "DSM_Entry" + ".");
                return false;
            }

            // 7.DSM_Entryプロシージャアドレスの取得に成功した場合
            dsmEntryFunc = dsmEntryProcAddress;

            Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            return true;
        }

        /// **************************************************************************
        /// <summary>
        /// Twain.dllの解放
        /// </summary>
        /// <returns>
        /// true 解放可/false 解放不可
        /// </returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        public override bool FreeTwainLibrary()
        {
            string funcName = MethodBase.GetCurrentMethod().ToString();
            Logger.Default.Debug("TwainNative32.cs Start:" + funcName);

            // Nothing loaded counts as success, so calling this twice, or before any load, returns
            // true.
            if (twainLib == IntPtr.Zero)
            {
                Logger.Default.Debug("TwainNative32.cs End:" + funcName);
                return true;
            }

            // If the module cannot be released, false is returned and twainLib and dsmEntryFunc
            // keep their values, so the library still counts as loaded and the call can be
            // repeated.
            bool ret = Kernel32Native.FreeLibrary(twainLib);
            if (!ret)
            {
                Logger.Default.Error("Failed To FreeLibrary:" + "twain_32.dll" + ".");
                Logger.Default.Debug("TwainNative32.cs End:" + funcName);
                return false;
            }

            // After a successful release both fields are cleared, dropping the DSM_Entry address
            // that pointed into the unloaded module and letting a later LoadTwainLibrary load the
            // file afresh instead of returning early.
            dsmEntryFunc = IntPtr.Zero;
            twainLib = IntPtr.Zero;
            
            Logger.Default.Debug("TwainNative32.cs End:" + funcName);
            return true;
        }

        /// **************************************************************************
        /// <summary>
        /// DM制御IF(ステータス情報取得)
        /// </summary>
        /// <param name="origin">原点</param>
        /// <param name="dest">送り先</param>
        /// <param name="dg">データグループ</param>
        /// <param name="dat">データ引数タイプ</param>
        /// <param name="msg">メッセージ</param>
        /// <param name="dsmstat">ステータス情報(入出力引数)</param>
        /// <returns>リターンコード</returns>
        /// <br>Note       : </br>
        /// **************************************************************************
        protected override TwainResult DsmStatusExp
        (
            [In, Out] Identity origin, 
            [In] Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out] Status dsmstat
        )
        {
            // Unlike the public Exp methods this one returns the raw TwainResult, so a failed
            // library check or delegate lookup is reported as TwainResult.Failure rather than as a
            // TwainErrorCode.
            TwainErrorCode twainEc = CheckTwainLibAndDsmEntryFunc();
            if (twainEc != TwainErrorCode.Success)
            {
                // The specific code from the check is not passed on; the caller only sees Failure.
                return TwainResult.Failure;
            }
            DsmStatus _DsmStatus = (DsmStatus)Marshal.GetDelegateForFunctionPointer(dsmEntryFunc, typeof(DsmStatus));
            if (_DsmStatus == null)
            {
                Logger.Default.Error("Failed To GetDelegateForFunctionPointer:" + "DsmStatus" + ".");
                return TwainResult.Failure;
            }

            // dsmstat is [In, Out], so the status record filled by the source is copied back into
            // the caller's object.
            TwainResult retVal = _DsmStatus(origin, dest, dg, dat, msg, dsmstat);

            // Only TwainResult.Failure is logged as an error; every other result, including ones
            // other than Success, goes to the debug log.
            if (retVal == TwainResult.Failure)
            {
                Logger.Default.Error("Failed To DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + retVal.ToString());
            }
            else
            {
                Logger.Default.Debug("DsmEntry:" + MethodBase.GetCurrentMethod() + "." + "DataGroup:" + dg.ToString() + ";" + "DataArgumentType:" + dat.ToString() + ";" + "Message:" + msg.ToString() + "." + "TwainResult:" + retVal.ToString());
            }

            // Callers receive the raw value, so any mapping to TwainErrorCode is left to them.
            return retVal;
        }

        /// <summary>
        /// Each private delegate below gives DSM_Entry one typed shape: the origin identity, a
        /// destination, the data group, argument type and message, then one sixth argument. With no
        /// UnmanagedFunctionPointer attribute they use the platform default calling convention,
        /// which on 32-bit Windows is stdcall. This one carries a capability object marshaled [In,
        /// Out].
        /// </summary>
        private delegate TwainResult DsCapability
        (
            [In, Out]Identity origin, 
            [In]Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out]TwainCapability capa
        );

        /// <summary>
        /// Shape for event calls: the Event value goes by reference so the source can update the
        /// caller's copy.
        /// </summary>
        private delegate TwainResult DsEvent
        (
            [In, Out] Identity origin,
            [In, Out] Identity dest,
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            ref Event evt
        );

        /// <summary>
        /// Shape for image-information calls, with the ImageInfo object copied back after the call.
        /// </summary>
        private delegate TwainResult DsImageInfo
        (
            [In, Out] Identity origin, 
            [In]Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out] ImageInfo imginf
        );

        /// <summary>
        /// Shape for image transfer: the image handle is an IntPtr passed by reference and written
        /// by the source.
        /// </summary>
        private delegate TwainResult DsImageTransfer
        (
            [In, Out] Identity origin,
            [In] Identity dest,
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            ref IntPtr hbitmap
        );

        /// <summary>
        /// Shape for pending-transfer calls, with the PendingXfers object copied back after the
        /// call.
        /// </summary>
        private delegate TwainResult DsPendingTransfer
        (
            [In, Out] Identity origin, 
            [In] Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out] PendingXfers pxfr
        );
        
        /// <summary>
        /// Shape for user-interface calls; the UserInterface argument has no [In, Out] marking.
        /// </summary>
        private delegate TwainResult DsUserInterface
        (
            [In, Out] Identity origin, 
            [In, Out] Identity dest, 
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            UserInterface ui
        );

        /// <summary>
        /// Manager-level identity shape: the destination slot is an IntPtr, used with a zero
        /// pointer by DsmIdentityExp, and the sixth argument is an Identity.
        /// </summary>
        private delegate TwainResult DsmIdentity
        (
            [In,Out]Identity origin, 
            IntPtr zeroPtr, 
            DataGroup dg, 
            DataArgumentType dat,
            Message msg,
            [In,Out]Identity idds
        );

        /// <summary>
        /// Shape for identity calls that address a source and pass a raw pointer as the sixth
        /// argument, as the second DsmIdentityExp overload does.
        /// </summary>
        private delegate TwainResult DsmIdentityIntPtr
        (
            [In,Out]Identity origin, 
            [In,Out]Identity sourceId, 
            DataGroup dg,
            DataArgumentType dat,
            Message msg,
            [In,Out]IntPtr inf
        );
        
        /// <summary>
        /// Manager-level shape with an IntPtr destination and a window handle passed by reference,
        /// used by DsmParentExp.
        /// </summary>
        private delegate TwainResult DsmParent
        (
            [In,Out]Identity origin,
            IntPtr zeroPtr, 
            DataGroup dg, 
            DataArgumentType dat,
            Message msg,
            ref IntPtr windowHandle
        );

        /// <summary>
        /// Shape for status requests, with the Status object copied back after the call; used only
        /// by DsmStatusExp.
        /// </summary>
        private delegate TwainResult DsmStatus
        (
            [In,Out]Identity origin, 
            [In]Identity dest, 
            DataGroup dg, 
            DataArgumentType dat, 
            Message msg,
            [In, Out]Status dsmstat
        );

    }
}
