/*
 * Drives a TWAIN session for one application window as a step-by-step state machine: loading the
 * library, opening the source manager and a data source, enabling it, transferring images, and
 * walking back down. Each public operation sets prossType, calls GetDataSource to pick the driver
 * named by currentScannerName, moves twainState with JumpToState, and can drop back to
 * SourceManagerLoaded afterwards. Scan and ShowScannerSettingsDialog return early. A
 * BackgroundWorker spins on isWaiting while FilterMessage handles TWAIN messages from the window
 * hook, and the worker's completion handler finishes the work. Failures that occur off the calling
 * path are stored in eventException instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace TELDANEX.AlnoRix.Capture.TWAIN {

    #region class
    //================================================================================
    // TWAIN Control Application Interface
    //================================================================================
    /// <summary>
    /// Twain Data Source Manager. <br/>
    /// Manages the TWAIN session state (loading and opening the source manager, opening,
    /// enabling and closing the data source, transferring images) and exposes scanner
    /// list, driver profile, scan settings, settings dialog and scan operations.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable",
        Justification = Constants.SuppressMessageJustificationUseDisposeMethod)]
    [SuppressMessage(
        "Microsoft.Performance",
        "CA1806:DoNotIgnoreMethodResults",
        Justification = Constants.SuppressMessageJustificationUnnecessaryCodeCheck)]
    [SuppressMessage(
        "Microsoft.Reliability",
        "CA2000:DisposeObjectsBeforeLosingScope",
        Justification = Constants.SuppressMessageJustificationUseDisposeMethod)]
    [SuppressMessage(
        "Microsoft.Performance",
        "CA1811:AvoidUncalledPrivateCode",
        Justification = Constants.SuppressMessageJustificationUnnecessaryCodeCheck)]
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1502:AvoidExcessiveComplexity",
        Justification = Constants.SuppressMessageJustificationUnnecessaryCodeCheck)]
    public class DataSourceManager
    {
        /// <summary>
        /// ReprocessModeSetEnable
        /// </summary>
        /// <param name="isEnable">bool flag.</param>
        internal delegate void ReprocessModeSetEnable(bool isEnable);

        /// <summary>
        /// ReprocessModeSetScannerInfo
        /// </summary>
        /// <param name="scannerInfoHandler">Scanner Information</param>
        internal delegate void ReprocessModeSetScannerInfo(IntPtr scannerInfoHandler);

        /// <summary>
        /// AfterScanSaveFileHandler.
        /// </summary>
        public delegate void AfterScanSaveFileHandler(int scannedPageCount, TwainPageInfo twainPageInfo);

        /// <summary>
        /// CheckAiqcMarkHandler.
        /// </summary>
        public delegate Boolean CheckAiqcMarkHandler(String scannerName, ref Boolean isAiqcMark, ref Boolean isMultiFeedMark);

        /// <summary>
        /// DiskImportModeCancelType.
        /// </summary>
        /// <returns>A value of return code.</returns>
        private delegate Int32 DiskImportModeCancelType(UInt32 cancelMode);

        /// <summary>
        /// DiskImportModeSetEnableType.
        /// </summary>
        /// <param name="isEnable">Enable flag.</param>
        private delegate void DiskImportModeSetEnableType(Boolean isEnable);

        /// <summary>
        /// ScanJamHandler.
        /// </summary>
        public delegate Boolean ScanJamHandler();

        /// <summary>
        /// Current Scanner Name.
        /// </summary>
        private String currentScannerName;

        /// <summary>
        /// Gets or sets current Scanner Name.
        /// </summary>
        public String CurrentScannerName
        {
            // An empty name makes GetDataSource take the first enumerated driver whose product
            // name contains the marker substring, and it then writes that driver's name back here.
            // A non-empty name must equal a product name exactly, or GetDataSource throws.
            // Changing the name while another driver's source is open makes the next operation
            // close that source before selecting the new one.
            get { return this.currentScannerName; }
            set { this.currentScannerName = value; }
        }

        /// <summary>
        /// Settings.
        /// </summary>
        private Settings currentSettings;

        /// <summary>
        /// Gets or sets current Settings.
        /// </summary>
        public Settings CurrentSettings
        {
            // GetDataSource assigns this object to the data source's Settings on every call, so a
            // replacement is picked up by the next operation. Its DriverProfileCurrentDo flag
            // decides whether profile calls go to the driver or to the cached fields. Its
            // ASCSetting and FolderName steer Scan.
            get { return this.currentSettings; }
            set { this.currentSettings = value; }
        }

        /// <summary>
        /// TwainException.
        /// </summary>
        private TwainException eventException;

        /// <summary>
        /// Gets or sets eventException.
        /// </summary>
        public TwainException EventException
        {
            // Holds failures from the asynchronous parts of Scan and ShowScannerSettingsDialog.
            // These arise in FilterMessage or in the worker completion handler, where nothing can
            // throw to the caller. Both methods set it to null when they start. After IsWaiting()
            // turns false, a null value therefore means the operation ended without a recorded
            // error.
            get { return this.eventException; }
            set { this.eventException = value; }
        }

        /// <summary>
        /// AfterScanSaveFileHandler.
        /// </summary>
        private AfterScanSaveFileHandler afterScanSaveFileEvent;

        /// <summary>
        /// Gets or sets AfterScanSaveFileEvent.
        /// </summary>
        public AfterScanSaveFileHandler AfterScanSaveFileEvent
        {
            // GetDataSource and Scan copy this delegate into the current data source. A handler
            // assigned later reaches the data source only at the next of those calls.
            get { return this.afterScanSaveFileEvent; }
            set { this.afterScanSaveFileEvent = value; }
        }

        /// <summary>
        /// CheckAiqcMarkHandler.
        /// </summary>
        private CheckAiqcMarkHandler checkAiqcMarkEvent;

        /// <summary>
        /// Gets or sets CheckAiqcMarkEvent.
        /// </summary>
        public CheckAiqcMarkHandler CheckAiqcMarkEvent
        {
            // Like AfterScanSaveFileEvent, this delegate is copied into the data source by
            // GetDataSource and Scan. This class never invokes it itself.
            get { return this.checkAiqcMarkEvent; }
            set { this.checkAiqcMarkEvent = value; }
        }

        /// <summary>
        /// ScanJamHandler.
        /// </summary>
        private ScanJamHandler scanJamEvent;

        /// <summary>
        /// Gets or sets ScanJamEvent.
        /// </summary>
        public ScanJamHandler ScanJamEvent
        {
            // Invoked by the worker completion handler only when a scan ended with an exception
            // carrying the JAM code. Returning true starts Scan again at once. Returning false, or
            // having no handler, ends the operation and leaves the JAM exception in
            // eventException.
            get { return this.scanJamEvent; }
            set { this.scanJamEvent = value; }
        }

        /// <summary>
        /// diskImportModeHandle.
        /// </summary>
        internal static IntPtr diskImportModeHandle = IntPtr.Zero;

        /// <summary>
        /// default Twain ApplicationId.
        /// </summary>
        private static readonly Identity DefaultApplicationId =
            new Identity()
            {
                Id = 0,
                Version =
                    new TwainVersion()
                    {
                        MajorNum = 2,
                        MinorNum = 2,
                        Language = Language.USA,
                        Country = Country.JAPAN,
                        Info = Assembly.GetExecutingAssembly().FullName
                    },
                ProtocolMajor = 2,
                ProtocolMinor = 1,
                SupportedGroups = (UInt32)(DataGroup.Control | DataGroup.Image),
                Manufacturer = "TELDANEX",
                ProductFamily = "AlnoRix Capture Lite",
                ProductName = "TWAIN Control SDK"
            };

        /// <summary>
        /// Twain Application.
        /// </summary>
        private Identity applicationId;

        /// <summary>
        /// Message Hook of this window.
        /// </summary>
        private WpfWindowMessageHook messageHook;

        /// <summary>
        /// Twain Event.
        /// </summary>
        private Event eventMessage;

        /// <summary>
        /// Twain State.
        /// </summary>
        private TwainState twainState;

        /// <summary>
        /// 取込み処理
        /// </summary>
        private BackgroundWorker waitWorker;

        /// <summary>
        /// Set true just before the wait worker starts. FilterMessage clears it when a transfer
        /// finishes, when the source closes, or when a close is requested; Scan's failure paths
        /// also clear it. Waiting_DoWork polls this flag, so a TWAIN message that never arrives
        /// keeps the worker running and prossType set.
        /// </summary>
        private Boolean isWaiting;

        /// <summary>
        /// Data Source.
        /// </summary>
        private DataSource dataSource;

        /// <summary>
        /// Driver ProfileFile.
        /// </summary>
        private DriverProfileItem settedDriverProfileItem;

        /// <summary>
        /// Get ScanSettings.
        /// </summary>
        private ScanSettingsInfo settedScanSettingsInfo;

        /// <summary>
        /// ProssType.
        /// </summary>
        private TwainConstants.ProssType prossType;

        /// <summary>
        /// Scan Cancel Flag.
        /// </summary>
        private Boolean isScanCancelled;

        /// <summary>
        /// Pending Transfer.
        /// </summary>
        private PendingXfers pendingTransfer;

        /// <summary>
        /// ScannerSettingBackToDSMloaded Flag.
        /// </summary>
        private Boolean isScannerSettingBackToDSMLoaded;

        #region public method
        /// <summary>
        /// Constructor of DataSourceManager.
        /// </summary>
        /// <param name="messageHook">Message Hook of caller window.</param>
        /// <param name="is64Bit">is64Bit</param>
        public DataSourceManager(WpfWindowMessageHook messageHook, Boolean is64Bit)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            //Initialize the TWAIN Application ID.

            this.applicationId = DataSourceManager.DefaultApplicationId.Clone();
            //プロパティ初期化

            this.dataSource = null;
            // An empty name means no driver has been chosen yet. Both cached fields start null, so
            // GetSelectedDriverProfile queries the driver even when DriverProfileCurrentDo is
            // false, until a profile has been cached.
            this.currentScannerName = String.Empty;
            this.settedDriverProfileItem = null;
            this.settedScanSettingsInfo = null;

            //Initialize the message hook of the caller window.

            this.messageHook = messageHook;
            // Routes the caller window's messages to FilterMessage. FilterMessage passes them to
            // the data source as TWAIN events and reports a message as handled only when the
            // source claims it.
            this.messageHook.FilterMessageCallback = this.FilterMessage;

            //Allocate a pointer to a TWAIN event structure for message call back

            this.eventMessage.EventPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WindowsMessage)));
            // The buffer allocated above holds one WindowsMessage and is reused by FilterMessage
            // for every message. A zero pointer is only logged. Dispose frees a non-zero pointer.
            if (this.eventMessage.EventPtr == IntPtr.Zero)
            {
                Logger.Default.Error("Failed to AllocHGlobal EventPtr.");
            }

            //初期化
            this.twainState = new TwainState(TwainConstants.TwainStateValue.PreSession);
            // This single TwainState object is the session's state record. JumpToState and the
            // step helpers change its value, and GetDataSource passes the same object to every new
            // DataSource. prossType None makes IsWaiting() report idle.
            this.prossType = TwainConstants.ProssType.None;

            // スレッドの初期化
            this.waitWorker = new BackgroundWorker();
            // The worker only waits. DoWork polls isWaiting, and RunWorkerCompleted finishes the
            // dialog or scan according to prossType. That is why the handlers are attached once
            // here rather than on every call.
            this.waitWorker.DoWork += new DoWorkEventHandler(this.Waiting_DoWork);
            this.waitWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Waiting_RunWorkerCompleted);
            this.isWaiting = false;

            this.eventException = null;
            // The flag is set on the TwainNative type, not on this instance, so it applies to
            // every native call made afterwards.
            TwainNative.Is64Bit = is64Bit;
            Logger.Default.Debug(String.Format("Is64Bit:{0}", TwainNative.Is64Bit.ToString()));
            this.currentSettings = new Settings();
            // A scan starts with no cancel request pending. The three callbacks start unset:
            // without a ScanJamEvent handler a jammed scan simply ends, and the other two are
            // copied into the data source as null until they are assigned.
            this.isScanCancelled = false;
            this.afterScanSaveFileEvent = null;
            this.checkAiqcMarkEvent = null;
            this.scanJamEvent = null;
            this.pendingTransfer = null;

            // diskImportModeHandle is static, so constructing any manager clears it for all
            // instances. CancelScan and Dispose act on it only when it is non-zero.
            this.isScannerSettingBackToDSMLoaded = false;
            DataSourceManager.diskImportModeHandle = IntPtr.Zero;
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~DataSourceManager()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Dispose(false) skips data source disposal and CloseDSM. It still frees the
            // disk-import library, the event buffer and the TWAIN library.
            Dispose(false);
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get ScannerName List.
        /// </summary>
        /// <returns>Scanner Name List.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA2204:Literalsshouldbespelledcorrectl",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public List<String> GetScannerNameList()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            List<String> scannerNameList = new List<String>();
            // Lists drivers whose product name contains "AlnoRix IP". It always starts from a
            // fully unloaded session and ends with the source manager loaded but closed.
            this.prossType = TwainConstants.ProssType.GetScannerNameList;
            try
            {
                //TWAINの状態がプレセッション状態にジャンプする。
                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                // Walking down to PreSession passes the old data source, so an enabled or open
                // source is disabled and closed before the library is freed. A failing step stops
                // the walk where it stands and the method throws.
                TwainErrorCode twainErrorCode = JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.PreSession), this.dataSource, ref detailErrorCode);
                if (twainErrorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedGetSannerNameList, detailErrorCode, twainErrorCode);
                }

                //TWAINの状態がソースマネージャオープン状態にジャンプする。
                this.dataSource = null;
                // The data source was cleared just above, so the walk up stops at
                // SourceManagerOpen without opening a source. The next GetDataSource must
                // enumerate again and create a fresh DataSource.
                detailErrorCode = DetailErrorCode.Success;
                twainErrorCode = JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceManagerOpen), this.dataSource, ref detailErrorCode);
                if (twainErrorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedGetSannerNameList, detailErrorCode, twainErrorCode);
                }

                //リストを得る
                Message message = Message.GetFirst;
                // One Identity is reused for every enumeration call and is overwritten by the
                // source manager each time. Enumeration ends at the first non-Success return, so
                // an empty driver list simply yields an empty result.
                Identity dataSourceId = new Identity();
                while (TwainNative.GetTwainNative().DsmIdentityExp(
                    this.applicationId,
                    IntPtr.Zero,
                    DataGroup.Control,
                    DataArgumentType.Identity,
                    message,
                    dataSourceId) == TwainErrorCode.Success)
                {
                    // Switching to GetNext before the filter is needed because the continue below
                    // skips the rest of the loop body. Names are added in enumeration order, and
                    // duplicates are kept.
                    message = Message.GetNext;
                    // The match is a case-sensitive substring search, so a product name that
                    // differs only in letter case is skipped.
                    if (dataSourceId.ProductName.IndexOf("AlnoRix IP") == -1)
                    {
                        Logger.Default.Debug(String.Format("Unused Scanner:{0}", dataSourceId.ProductName));
                        continue;
                    }

                    scannerNameList.Add(dataSourceId.ProductName);
                }

                // Twainとデータソースを閉じる
                twainErrorCode = JumpToState(this.twainState,
                    new TwainState(TwainConstants.TwainStateValue.SourceManagerLoaded),
                    null,
                    ref detailErrorCode);
                if (twainErrorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedGetSannerNameList, detailErrorCode, twainErrorCode);
                }
            }
            catch (TwainException tsEx)
            {
                Logger.Default.Error(String.Format("Failed to GetScannerNameList.{0}", Utilities.GetExceptionMessage(tsEx)));
                // A TwainException is passed on unchanged. Anything else is wrapped as
                // FailedGetSannerNameList carrying the original message. The finally block resets
                // prossType in both cases.
                throw tsEx;
            }
            catch (Exception ex)
            {
                TwainException twEx = new TwainException(ErrorCode.FailedGetSannerNameList, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to GetScannerNameList.{0}", Utilities.GetExceptionMessage(twEx)));
                throw twEx;
            }
            finally
            {
                this.prossType = TwainConstants.ProssType.None;
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }

            return scannerNameList;
        }

        /// <summary>
        /// Is Scanner Open.
        /// </summary>
        /// <param name="isBackToDSMLoaded">isBackToDSMLoaded</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void IsScannerOpen(Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            TwainErrorCode errorCode = TwainErrorCode.Success;
            // The method reports only through exceptions: returning normally means the selected
            // driver could be opened.
            this.prossType = TwainConstants.ProssType.IsScannerOpen;
            // Records whether the explicit return to SourceManagerLoaded inside the try block
            // completed. The finally block then performs a silent return only when an earlier step
            // failed.
            Boolean isBackToDSMLoadedErrorCall = false;
            try
            {
                //TWAINの状態をソースオープン状態にジャンプする

                this.GetDataSource(false);

                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                errorCode = JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceOpen), this.dataSource, ref detailErrorCode);
                if (errorCode != TwainErrorCode.Success)
                {
                    // The detail code from JumpToState is replaced by OpenDSError. Callers
                    // therefore see the same code whichever step of the walk failed.
                    throw new TwainException(ErrorCode.FailedGetIsOpenScanner, DetailErrorCode.OpenDSError, TwainErrorCode.Error);
                }

                // With isBackToDSMLoaded false, the source is left in SourceOpen, and later
                // operations reuse it without reopening. With true, the source and the source
                // manager are closed, but the library stays loaded.
                if (isBackToDSMLoaded)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetIsOpenScanner, true);
                    // Set only after BackToDSMLoaded returns. If it throws, the flag stays false,
                    // and the finally block tries the same walk again with errors suppressed.
                    isBackToDSMLoadedErrorCall = true;
                }
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to Get IsScannerOpen.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            catch (Exception ex)
            {
                TwainException twainEx = new TwainException(ErrorCode.FailedGetIsOpenScanner, DetailErrorCode.OpenDSError, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to Get IsScannerOpen.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                //TWAINの状態をソースマネージャロード状態にジャンプする
                if (isBackToDSMLoaded && !isBackToDSMLoadedErrorCall)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetIsOpenScanner, false);
                }

                this.prossType = TwainConstants.ProssType.None;
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Show ScannerSettingsDialog.
        /// </summary>
        /// <param name="windowHandle">Parent Window handle.</param>
        /// <param name="isBackToDSMLoaded">IsBackToDSMLoaded.</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void ShowScannerSettingsDialog(IntPtr windowHandle, Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            this.prossType = TwainConstants.ProssType.ShowScannerSettingsDialog;
            try
            {
                //プロパティ初期化

                this.eventException = null;

                // Stored for FilterMessage. When the source later sends a close request or close
                // OK, this flag picks SourceManagerLoaded or SourceManagerOpen as the target, and
                // the completion handler passes it to GetSelectedDriverProfile. It is never reset,
                // so it also decides the target when a later Scan ends through a close request.
                this.isScannerSettingBackToDSMLoaded = isBackToDSMLoaded;

                //リソース取得

                this.GetDataSource(false);
                // The hook is attached to the data source and its filter flag is set before the
                // dialog opens. FilterMessage clears the flag again when the source closes.
                this.dataSource.MessageHook = this.messageHook;
                this.dataSource.MessageHook.UseFilter = true;

                //TWAINの状態をソースオープン状態にジャンプする

                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                // An already open source is reused. When the state is already SourceOpen the walk
                // takes no steps; from SourceEnabled it steps down by disabling the source.
                TwainErrorCode errorCode = JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceOpen), this.dataSource, ref detailErrorCode);
                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedShowScannerSettingsDialog, detailErrorCode, errorCode);
                }

                // Set Cap

                Logger.Default.Debug("NegotiateCapabilities Start");
                // The cached profile and scan settings are passed along with
                // DriverProfileCurrentDo. The third argument is false here, while Scan passes
                // true.
                this.dataSource.NegotiateCapabilities(
                    this.currentSettings.DriverProfileCurrentDo, this.settedDriverProfileItem, false, this.settedScanSettingsInfo);
                Logger.Default.Debug("NegotiateCapabilities End");

                // TWAINドライバの設定ダイアログを表示

                Logger.Default.Debug("ShowScannerDialogUI Start");
                // The state is copied before the dialog call so that the log line below can show
                // the step from SourceOpen to SourceEnabled that ShowScannerDialogUI performs on
                // success.
                TwainState oldState = new TwainState(this.twainState.twainSateValue);
                errorCode = ShowScannerDialogUI(this.dataSource, windowHandle);
                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedShowScannerSettingsDialog, DetailErrorCode.DsUserInterfaceError, errorCode);
                }

                Logger.Default.Debug(String.Format("JumpToState.NowState:{0}=>ToState:{1}", oldState.twainSateValue.ToString(), this.twainState.twainSateValue.ToString()));
                Logger.Default.Debug("ShowScannerDialogUI End");

                //待機ここから

                if (this.waitWorker.IsBusy)
                {
                    // A worker still busy from an earlier dialog or scan makes this call fail with
                    // ThreadError instead of starting a second wait.
                    throw new TwainException(ErrorCode.ThreadError, DetailErrorCode.Error, TwainErrorCode.Error);
                }
                // isWaiting must be true before RunWorkerAsync, or DoWork would exit at once. The
                // method then returns with prossType still set, so IsWaiting() stays true until
                // the completion handler runs. From then on, errors are recorded in eventException
                // rather than thrown.
                this.isWaiting = true;
                this.waitWorker.RunWorkerAsync();

                // ここを抜ける

                // ここで待たず

                //待機ここまで
            }
            catch (TwainException twainEx)
            {
                // On a failure before the wait begins, prossType is reset here because no
                // completion handler will run. Unlike Scan, the session is not walked back, so it
                // stays at whatever state the failing step reached.
                this.prossType = TwainConstants.ProssType.None;
                Logger.Default.Error(String.Format("Failed to ShowScannerSettingsDialog.{0}", Utilities.GetExceptionMessage(twainEx)));
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                throw twainEx;
            }
            catch (Exception ex)
            {
                this.prossType = TwainConstants.ProssType.None;
                TwainException twainEx = new TwainException(ErrorCode.FailedShowScannerSettingsDialog, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to ShowScannerSettingsDialog.{0}", Utilities.GetExceptionMessage(twainEx)));
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                throw twainEx;
            }
        }

        /// <summary>
        /// Scan.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void Scan()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            this.prossType = TwainConstants.ProssType.Scan;

            TwainErrorCode errorCode = TwainErrorCode.Success;
            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
            try
            {
                Logger.Default.Debug("Scan Start");
                // Clearing eventException and the cancel flag at the start means a cancel issued
                // before Scan begins has no effect. It also keeps the previous operation's error
                // from showing through.
                this.eventException = null;

                this.isScanCancelled = false;

                // 作業フォルダのチェック
                this.CheckScanTempFolder(this.currentSettings.FolderName);

                //リソース取得
                this.GetDataSource(false);
                // GetDataSource has already copied both callbacks. They are assigned again here
                // together with the hook through which the transfer's messages arrive.
                this.dataSource.MessageHook = this.messageHook;
                this.dataSource.AfterScanSaveFileEvent = this.afterScanSaveFileEvent;
                this.dataSource.CheckAiqcMarkEvent = this.checkAiqcMarkEvent;
                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // スキャニング処理を中止する。

                    throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, TwainErrorCode.Cancel);
                }

                // TWAINの状態をソースオープン状態にジャンプする

                errorCode = JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceOpen), this.dataSource, ref detailErrorCode);
                // After a jam the source was left at SourceOpen, so on a retry with the same
                // driver this walk takes no steps. Otherwise it steps up from wherever the
                // previous operation left the session.
                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedScan, detailErrorCode, errorCode);
                }

                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // スキャニング処理を中止する。

                    throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, TwainErrorCode.Cancel);
                }

                //IP5向け ASC実行前の準備処理
                this.ASCProcess(this.currentSettings);

                // Set Cap
                Logger.Default.Debug("NegotiateCapabilities Start");
                // For an after-scan-correction scan, ASCProcess has already switched to the
                // reprocess driver and opened it, so capabilities are negotiated on that driver.
                // Passing true as the third argument distinguishes this call from the dialog's
                // negotiation.
                this.dataSource.NegotiateCapabilities(
                    this.currentSettings.DriverProfileCurrentDo, this.settedDriverProfileItem, true, this.settedScanSettingsInfo);
                Logger.Default.Debug("NegotiateCapabilities End");

                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // スキャニング処理を中止する。

                    throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, TwainErrorCode.Cancel);
                }

                // Filtering is switched on only after negotiation and just before enabling.
                // FilterMessage switches it off after the transfer or when the source closes.
                this.dataSource.MessageHook.UseFilter = true;

                //TWAINの状態をソースイネーブル状態にジャンプする

                Logger.Default.Debug("SourceEnabled Start");
                // Enabling moves the source to SourceEnabled. From here the driver runs the scan
                // and announces images with a transfer-ready message, which FilterMessage handles.
                errorCode = JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceEnabled), this.dataSource, ref detailErrorCode);
                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedScan, detailErrorCode, errorCode);
                }

                Logger.Default.Debug("SourceEnabled End");

                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // スキャニング処理を中止する。

                    throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, TwainErrorCode.Cancel);
                }

                //待機ここから

                if (this.waitWorker.IsBusy)
                {
                    throw new TwainException(ErrorCode.ThreadError, DetailErrorCode.Error, TwainErrorCode.Error);
                }
                // This is the same hand-off as in ShowScannerSettingsDialog. The caller gets
                // control back while the worker waits, and the completion handler then either
                // clears prossType or, after a jam, calls Scan again.
                this.isWaiting = true;
                this.waitWorker.RunWorkerAsync();

                // ここを抜ける

                // ここで待たず

                //待機ここまで
            }
            catch (TwainException twainEx)
            {
                // A cancel thrown by the checks above is logged as information rather than as an
                // error. It still ends the call with an exception that the caller must handle.
                if (twainEx.TwainErrorCode == TwainErrorCode.Cancel)
                {
                    Logger.Default.Info("Scan is be cancelled");
                }
                else
                {
                    Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(twainEx)));
                }

                // A failure before the wait begins clears the wait flag and prossType, then walks
                // back to SourceManagerLoaded with errors suppressed. A failed or cancelled Scan
                // therefore leaves the source manager closed and the library loaded.
                this.isWaiting = false;
                this.prossType = TwainConstants.ProssType.None;
                this.BackToDSMLoaded(this.twainState, ErrorCode.FailedScan, false);
                throw twainEx;
            }
            catch (Exception ex)
            {
                this.isWaiting = false;
                this.prossType = TwainConstants.ProssType.None;
                this.BackToDSMLoaded(this.twainState, ErrorCode.FailedScan, false);
                TwainException twainEx = new TwainException(ErrorCode.FailedScan, DetailErrorCode.Other, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Cancel Scan.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void CancelScan()
        {
            try
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

                // The disk-import cancel is attempted only when the current driver's product name
                // contains the import marker substring and the import library handle is set. In
                // every other case, only the flag below is raised.
                if (this.dataSource != null
                    && this.dataSource.SourceId.ProductName.IndexOf("AlnoRix IP Import") >= 0
                    && DataSourceManager.diskImportModeHandle != IntPtr.Zero)
                {
                        // The export is looked up by name on every cancel and called through a
                        // delegate built from its address. A missing export is skipped without
                        // logging.
                        IntPtr procDiskImportCancel = Kernel32Native.GetProcAddress(DataSourceManager.diskImportModeHandle, "DiskImportMode_Cancel");
                        if (procDiskImportCancel != IntPtr.Zero)
                        {
                            DiskImportModeCancelType imagingMode = (DiskImportModeCancelType)Marshal.GetDelegateForFunctionPointer(procDiskImportCancel, typeof(DiskImportModeCancelType));
                            if (imagingMode != null)
                            {
                                // ディスクインポート を止める
                                Int32 errorCode = imagingMode((UInt32)0);
                                if (errorCode == 0)
                                {
                                    Logger.Default.Error("Failed to CancelScan.DiskImport.");
                                }
                            }
                        }
                }

                // 動作中止要求のチェックフラグを立てる。
                this.isScanCancelled = true;

                // For ordinary drivers, setting the flag is all a cancel does. Scan checks it
                // between its setup steps, and TransferPictures checks it between the steps of
                // each page, so the scan stops at the next check rather than immediately.
                Logger.Default.Info("Scan is cancelling");
            }
            catch (Exception ex)
            {
                // Any failure, including one from the native cancel call, is wrapped as
                // FailedCancelScan. A failure raised before the flag is set leaves the flag unset.
                TwainException twainEx = new TwainException(ErrorCode.FailedCancelScan, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to Cancel Scan.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Get DriverProfileList.
        /// </summary>
        /// <param name="isBackToDSMLoaded">IsBackToDSMLoaded.</param>
        /// <returns>DriverProfileList.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public List<DriverProfileItem> GetDriverProfileList(Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // On success the data source's list replaces this empty list. On failure the method
            // throws, so callers never receive the placeholder.
            List<DriverProfileItem> driverProfileList = new List<DriverProfileItem>();
            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
            // The profile and settings operations below share one pattern. Each selects the
            // driver, walks to SourceOpen, queries the data source, and optionally returns to
            // SourceManagerLoaded; its finally block repeats that return silently when the
            // explicit return was not reached.
            TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceOpen);
            TwainErrorCode errorCode = TwainErrorCode.Success;
            this.prossType = TwainConstants.ProssType.GetDriverProfileList;
            Boolean isBackToDSMLoadedErrorCall = false;
            try
            {
                this.GetDataSource(false);

                //TWAINの状態をソースオープン状態にジャンプする

                errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedGetDriverProfileList, detailErrorCode, errorCode);
                }

                // Get DriverProfile List

                driverProfileList = this.dataSource.GetDriverProfileList();

                if (isBackToDSMLoaded)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetDriverProfileList, true);
                    isBackToDSMLoadedErrorCall = true;
                }
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to GetDriverProfileList.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            catch (Exception ex)
            {
                TwainException twainEx = new TwainException(ErrorCode.FailedGetDriverProfileList, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to GetDriverProfileList.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                //TWAINの状態をソースマネージャロード状態にジャンプする
                if (isBackToDSMLoaded && !isBackToDSMLoadedErrorCall)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetDriverProfileList, false);
                }

                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));

                this.prossType = TwainConstants.ProssType.None;
            }

            return driverProfileList;
        }

        /// <summary>
        /// Get SelectedDriverProfile.
        /// </summary>
        /// <param name="isBackToDSMLoaded">IsBackToDSMLoaded</param>
        /// <returns>DriverProfileItem</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public DriverProfileItem GetSelectedDriverProfile(Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            DriverProfileItem driverProfileItem = null;
            this.prossType = TwainConstants.ProssType.GetSelectedDriverProfile;
            try
            {
                // DriverProfileCurrentDo decides the source. True queries the driver every time.
                // False returns the cached profile when one is set and queries the driver only
                // while the cache is empty.
                driverProfileItem = this.GetSelectedDriverProfile(this.currentSettings.DriverProfileCurrentDo, isBackToDSMLoaded);
            }
            catch (TwainException twainEx)
            {
                // Only TwainException is caught because the private overload wraps every other
                // exception into one. A failure still passes through the finally block that resets
                // prossType.
                Logger.Default.Error(String.Format("Failed to GetSelectedDriverProfile.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                this.prossType = TwainConstants.ProssType.None;
            }

            return driverProfileItem;
        }

        /// <summary>
        /// Set SelectedDriverProfile.
        /// </summary>
        /// <param name="driverProfileItem">DriverProfileItem</param>
        /// <param name="isBackToDSMLoaded">IsBackToDSMLoaded</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void SetSelectedDriverProfile(DriverProfileItem driverProfileItem, Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            this.prossType = TwainConstants.ProssType.SetSelectedDriverProfile;
            // With DriverProfileCurrentDo true, the profile is written to the driver through an
            // open source. With false, it is only cached for later negotiation, settings lookup
            // and assisted-scan checks, and no TWAIN call is made.
            if (this.currentSettings.DriverProfileCurrentDo)
            {
                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceOpen);
                TwainErrorCode errorCode = TwainErrorCode.Success;
                Boolean isBackToDSMLoadedErrorCall = false;
                try
                {
                    this.GetDataSource(false);

                    //TWAINの状態をソースオープン状態にジャンプする

                    errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                    if (errorCode != TwainErrorCode.Success)
                    {
                        throw new TwainException(ErrorCode.FailedSetSelectedDriverProfile, detailErrorCode, errorCode);
                    }

                    // Set Selected DriverProfile

                    this.dataSource.SetSelectedDriverProfile(driverProfileItem);

                    if (isBackToDSMLoaded)
                    {
                        //TWAINの状態をソースマネージャロード状態にジャンプする

                        this.BackToDSMLoaded(this.twainState, ErrorCode.FailedSetSelectedDriverProfile, true);
                        isBackToDSMLoadedErrorCall = true;
                    }
                }
                catch (TwainException twainEx)
                {
                    Logger.Default.Error(String.Format("Failed to SetSelectedDriverProfile.{0}", Utilities.GetExceptionMessage(twainEx)));
                    throw twainEx;
                }
                catch (Exception ex)
                {
                    TwainException twainEx = new TwainException(
                        ErrorCode.FailedSetSelectedDriverProfile, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                    Logger.Default.Error(String.Format("Failed to SetSelectedDriverProfile.{0}", Utilities.GetExceptionMessage(twainEx)));
                    throw twainEx;
                }
                finally
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする
                    if (isBackToDSMLoaded && !isBackToDSMLoadedErrorCall)
                    {
                        //TWAINの状態をソースマネージャロード状態にジャンプする

                        this.BackToDSMLoaded(this.twainState, ErrorCode.FailedSetSelectedDriverProfile, false);
                    }

                    this.prossType = TwainConstants.ProssType.None;
                }
            }
            else
            {
                // The cache is overwritten even with null, and a null cache makes the next
                // GetSelectedDriverProfile query the driver again.
                this.settedDriverProfileItem = driverProfileItem;
                this.prossType = TwainConstants.ProssType.None;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get ScanSettingsInfo.
        /// </summary>
        /// <param name="isBackToDSMLoaded">isBackToDSMLoaded</param>
        /// <returns>ScanSettingsInfo</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public ScanSettingsInfo GetScanSettingsInfo(Boolean isBackToDSMLoaded)
        {
            // Uses the cached driver profile, which is still null when none has been cached. The
            // overload below passes it to the data source unchanged.
            return this.GetScanSettingsInfo(this.settedDriverProfileItem, isBackToDSMLoaded);
        }

        /// <summary>
        /// Get ScanSettingsInfo.
        /// </summary>
        /// <param name="driverProfileItem">driverProfileItem.</param>
        /// <param name="isBackToDSMLoaded">isBackToDSMLoaded</param>
        /// <returns>ScanSettingsInfoList</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public ScanSettingsInfo GetScanSettingsInfo(DriverProfileItem driverProfileItem, Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
            TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceOpen);
            TwainErrorCode errorCode = TwainErrorCode.Success;
            // The requested profile goes straight to the data source. Settings for a profile other
            // than the cached one can therefore be read without changing the cache.
            ScanSettingsInfo scanSettings = null;
            this.prossType = TwainConstants.ProssType.GetScanSettingsInfo;
            Boolean isBackToDSMLoadedErrorCall = false;
            try
            {
                this.GetDataSource(false);

                //TWAINの状態をソースオープン状態にジャンプする

                errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedGetScanSettingsInfo, detailErrorCode, errorCode);
                }

                // Get ScanSettings

                scanSettings = this.dataSource.GetScanSettingsInfo(driverProfileItem);

                if (isBackToDSMLoaded)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetScanSettingsInfo, true);
                    isBackToDSMLoadedErrorCall = true;
                }
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to GetScanSettingsInfo.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            catch (Exception ex)
            {
                TwainException twainEx = new TwainException(
                    ErrorCode.FailedGetScanSettingsInfo, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to GetScanSettingsInfo.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                //TWAINの状態をソースマネージャロード状態にジャンプする
                if (isBackToDSMLoaded && !isBackToDSMLoadedErrorCall)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetScanSettingsInfo, false);
                }

                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));

                this.prossType = TwainConstants.ProssType.None;
            }

            return scanSettings;
        }

        /// <summary>
        /// Set ScanSettingsInfo.
        /// </summary>
        /// <param name="scanSettingsInfo">scanSettings</param>
        /// <param name="isSaveMode">false:Save value in memory. true:Save value in Driver.</param>
        /// <param name="isBackToDSMLoaded">isBackToDSMLoaded</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void SetScanSettingsInfo(ScanSettingsInfo scanSettingsInfo, Boolean isSaveMode, Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
            TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceOpen);
            TwainErrorCode errorCode = TwainErrorCode.Success;
            this.prossType = TwainConstants.ProssType.SetScanSettingsInfo;
            try
            {
                // With isSaveMode true, the settings are written to the driver through an open
                // source. With false, they are only cached for the next dialog, scan or
                // assisted-scan check, the TWAIN session is not touched, and isBackToDSMLoaded has
                // no effect.
                if (isSaveMode)
                {
                    this.GetDataSource(false);

                    //TWAINの状態をソースオープン状態にジャンプする

                    errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                    if (errorCode != TwainErrorCode.Success)
                    {
                        TwainException twainEx = new TwainException(ErrorCode.FailedSetScanSettingsInfo, detailErrorCode, errorCode);
                        Logger.Default.Error(String.Format("Failed to SetScanSettingsInfo.{0}", Utilities.GetExceptionMessage(twainEx)));
                        throw twainEx;
                    }

                    // Set ScanSettingsInfo

                    this.dataSource.SetScanSettingsInfo(scanSettingsInfo);
                }
                else
                {
                    // Assigning null clears the cache, so later negotiation and correction set-up
                    // receive null settings.
                    this.settedScanSettingsInfo = scanSettingsInfo;
                }
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to SetScanSettingsInfo.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            catch (Exception ex)
            {
                TwainException twainEx = new TwainException(
                    ErrorCode.FailedSetScanSettingsInfo, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to SetScanSettingsInfo.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                // Unlike the other operations, the return to SourceManagerLoaded happens only
                // here, in the finally block, and it throws on failure. With isBackToDSMLoaded
                // true, a failed write is therefore still followed by an attempt to close the
                // source and the source manager.
                if (isSaveMode)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする
                    if (isBackToDSMLoaded)
                    {
                        //TWAINの状態をソースマネージャロード状態にジャンプする

                        toState.twainSateValue = TwainConstants.TwainStateValue.SourceManagerLoaded;

                        // The same toState object is reused with its value changed.
                        // this.dataSource is passed so that the walk can disable and close the
                        // source on the way down.
                        errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                        if (errorCode != TwainErrorCode.Success)
                        {
                            this.prossType = TwainConstants.ProssType.None;
                            TwainException twainEx = new TwainException(ErrorCode.FailedSetScanSettingsInfo, detailErrorCode, errorCode);
                            Logger.Default.Error(String.Format("Failed to SetScanSettingsInfo.{0}", Utilities.GetExceptionMessage(twainEx)));
                            throw twainEx;
                        }
                    }
                }

                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                this.prossType = TwainConstants.ProssType.None;
            }
        }

        /// <summary>
        /// Is Driver AssistedScanEnable.
        /// </summary>
        /// <param name="isBackToDSMLoaded">isBackToDSMLoaded</param>
        /// <returns>is AssistedScanEnable</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public Boolean IsAssistedScanEnableFromDriver(Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
            TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceOpen);
            TwainErrorCode errorCode = TwainErrorCode.Success;
            this.prossType = TwainConstants.ProssType.IsAssistedScanEnableFromDriver;
            Boolean isBackToDSMLoadedErrorCall = false;
            try
            {
                this.GetDataSource(false);

                // IP5対応 IMPORTだったらアシストースキャンを無視する
                if (currentScannerName.IndexOf("AlnoRix IP Import") >= 0)
                {
                    // GetDataSource has already run, so this early return may have changed the
                    // session. Because the flag stays false, the finally block still returns to
                    // SourceManagerLoaded when the caller asked for it.
                    return false;
                }

                //TWAINの状態をソースオープン状態にジャンプする

                errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                if (errorCode != TwainErrorCode.Success)
                {
                    throw new TwainException(ErrorCode.FailedGetAssistedScanEnableFromDriver, detailErrorCode, errorCode);
                }

                // 取得

                Boolean isAssistedScanEnable =
                    this.dataSource.IsAssistedScanEnableFromDriver(
                        this.currentSettings.DriverProfileCurrentDo, this.settedDriverProfileItem, this.settedScanSettingsInfo);

                if (isBackToDSMLoaded)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetAssistedScanEnableFromDriver, true);
                    isBackToDSMLoadedErrorCall = true;
                }

                // The value is returned only after the optional return to SourceManagerLoaded has
                // succeeded. A failure there throws, and the result is lost.
                return isAssistedScanEnable;
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to Get IsAssistedScanEnableFromDriver.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            catch (Exception ex)
            {
                TwainException twainEx = new TwainException(
                    ErrorCode.FailedGetAssistedScanEnableFromDriver, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to Get IsAssistedScanEnableFromDriver.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                //TWAINの状態をソースマネージャロード状態にジャンプする
                if (isBackToDSMLoaded && !isBackToDSMLoadedErrorCall)
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする

                    this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetAssistedScanEnableFromDriver, false);
                }

                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                this.prossType = TwainConstants.ProssType.None;
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Usage",
            "CA1816:CallGCSuppressFinalizeCorrectly",
            Justification = Constants.SuppressMessageJustificationNoDisposeMethodOfDSMCall)]
        public void Dispose()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Suppressing finalization after the full dispose keeps the finalizer from freeing the
            // same native resources a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Close
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        public void Close()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            this.prossType = TwainConstants.ProssType.Close;
            // With no data source there is nothing to close. The call returns without touching the
            // session state, even if the source manager is open.
            if (this.dataSource == null)
            {
                this.prossType = TwainConstants.ProssType.None;
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return;
            }

            try
            {
                TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceManagerLoaded);
                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                // Walking to SourceManagerLoaded disables and closes the source if needed and then
                // closes the source manager. The library stays loaded, and the data source object
                // is kept for reuse.
                TwainErrorCode errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);
                if (errorCode != TwainErrorCode.Success)
                {
                    TwainException twainEx = new TwainException(ErrorCode.FailedClose, detailErrorCode, errorCode);
                    throw twainEx;
                }
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to Close DSM.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            catch (Exception ex)
            {
                TwainException twainEx = new TwainException(
                    ErrorCode.FailedClose, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to Close DSM.{0}", Utilities.GetExceptionMessage(twainEx)));
                throw twainEx;
            }
            finally
            {
                this.prossType = TwainConstants.ProssType.None;
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// IsWaiting.
        /// </summary>
        /// <returns>Is Waiting Flag.</returns>
        public Boolean IsWaiting()
        {
            // Reports prossType rather than the isWaiting field. It is therefore true during any
            // public operation. For Scan and ShowScannerSettingsDialog it stays true until the
            // worker's completion handler resets prossType, including across a jam retry.
            return (this.prossType != TwainConstants.ProssType.None);
        }
        #endregion public method

        #region private method
        /// <summary>
        /// Load Twain Library And DSM Entry Proc.
        /// </summary>
        /// <returns>A value of TwainErrorCode.</returns>
        private TwainErrorCode LoadTwainLibraryAndDSMEntryProc()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Each single-step helper requires the state field to be exactly its starting state
            // and returns StateError otherwise. The state field moves only when the step succeeds.
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.PreSession)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            // Load the Data Source Manager

            if (!TwainNative.GetTwainNative().LoadTwainLibrary())
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.Error;
            }

            // Get the DSM entry points

            TwainNative.GetTwainNative().GetDSMEntryProcAddress();

            // The result of the entry-point lookup is not checked. The state advances once the
            // library has loaded.
            this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceManagerLoaded;
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return TwainErrorCode.Success;
        }

        /// <summary>
        /// Free Twain Library to DSM Close.
        /// </summary>
        /// <returns>A value of TwainErrorCode.</returns>
        private TwainErrorCode FreeTwainLibrary()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceManagerLoaded)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            // Unload the Data Source Manager

            if (!TwainNative.GetTwainNative().FreeTwainLibrary())
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.Error;
            }

            // PreSession is set only after the library has been freed, so a failed free leaves the
            // state at SourceManagerLoaded and the walk down stops there.
            this.twainState.twainSateValue = TwainConstants.TwainStateValue.PreSession;
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return TwainErrorCode.Success;
        }

        /// <summary>
        /// OpenDSM.
        /// </summary>
        /// <returns>A value of TwainErrorCode.</returns>
        private TwainErrorCode OpenDSM()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceManagerLoaded)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            // The caller window's handle is passed by reference as the parent in the
            // control/parent open call. The same applicationId identifies this application in
            // every later source manager and source call.
            IntPtr hWnd = this.messageHook.WindowHandle;
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsmParentExp(
                this.applicationId,
                IntPtr.Zero,
                DataGroup.Control,
                DataArgumentType.Parent,
                Message.OpenDSM,
                ref hWnd);

            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceManagerOpen;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Close DSM.
        /// </summary>
        /// <returns>A value of TwainErrorCode.</returns>
        private TwainErrorCode CloseDSM()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Dispose calls this whatever the state. Outside SourceManagerOpen it does nothing and
            // returns StateError, which Dispose ignores.
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceManagerOpen)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            IntPtr hWnd = this.messageHook.WindowHandle;
            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsmParentExp(
                this.applicationId,
                IntPtr.Zero,
                DataGroup.Control,
                DataArgumentType.Parent,
                Message.CloseDSM,
                ref hWnd);

            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceManagerLoaded;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Open DS.
        /// </summary>
        /// <param name="ds">Data source.</param>
        /// <returns>Error code of TWAIN.</returns>
        private TwainErrorCode OpenDS(DataSource ds)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceManagerOpen)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            // The DataSource object issues the open call itself. Only a successful open moves the
            // field to SourceOpen.
            TwainErrorCode errorCode = ds.Open();
            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceOpen;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Close DS.
        /// </summary>
        /// <param name="ds">Data source.</param>
        /// <returns>Error code of TWAIN.</returns>
        private TwainErrorCode CloseDS(DataSource ds)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceOpen)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            TwainErrorCode errorCode = ds.Close();
            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceManagerOpen;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Enable DS.
        /// </summary>
        /// <param name="ds">Data source.</param>
        /// <returns>Error code of TWAIN.</returns>
        private TwainErrorCode EnableDS(DataSource ds)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceOpen)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            TwainErrorCode errorCode = ds.Enable();
            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceEnabled;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// ShowScannerDialogUI.
        /// </summary>
        /// <param name="ds">Data source.</param>
        /// <param name="windowHandle">Parent Window handle.</param>
        /// <returns>Error code of TWAIN.</returns>
        private TwainErrorCode ShowScannerDialogUI(DataSource ds, IntPtr windowHandle)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceOpen)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            TwainErrorCode errorCode = ds.ShowScannerSettingsDialog(windowHandle);

            if (errorCode == TwainErrorCode.Success)
            {
                // Showing the settings dialog counts as enabling the source, so the field moves to
                // SourceEnabled. A later walk down therefore disables the source before closing
                // it.
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceEnabled;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Disable DS.
        /// </summary>
        /// <param name="ds">Data source.</param>
        /// <returns>Error code of TWAIN.</returns>
        private TwainErrorCode DisableDS(DataSource ds)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.SourceEnabled)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.StateError;
            }

            TwainErrorCode errorCode = ds.Disable();
            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceOpen;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Reset Pending Transfers.
        /// </summary>
        /// <param name="ds">Data source.</param>
        /// <param name="transfer">Pending  transfer.</param>
        /// <returns>Error code of TWAIN.</returns>
        private TwainErrorCode ResetPendingTransfers(DataSource ds, PendingXfers transfer)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Outside Transferring this returns Error, not StateError as the other helpers do. On
            // success the field moves to TransferReady, and the next backward step sets
            // SourceEnabled without a TWAIN call.
            if (this.twainState.twainSateValue != TwainConstants.TwainStateValue.Transferring)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return TwainErrorCode.Error;
            }

            // The pendingTransfer object from the last TransferPictures run is passed, and the
            // data source issues the reset itself.
            TwainErrorCode errorCode = ds.ResetPendingTransfers(transfer);

            if (errorCode == TwainErrorCode.Success)
            {
                this.twainState.twainSateValue = TwainConstants.TwainStateValue.TransferReady;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return errorCode;
        }

        /// <summary>
        /// Filter twain message.
        /// </summary>
        /// <param name="hwnd">A window handle.</param>
        /// <param name="msg">Windows message id.</param>
        /// <param name="wParam">Message data.</param>
        /// <param name="lParam">Message data.</param>
        /// <param name="handled">Flag of already processed.</param>
        /// <returns>Message process result.</returns>
        protected IntPtr FilterMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            // Filter out program events by ignoring Windows events if no TWAIN data source is connected

            if (this.dataSource == null || this.dataSource.SourceId == null || this.dataSource.SourceId.Id == 0)
            {
                // Without a data source that has a non-zero source id, the message is left to the
                // window's normal processing.
                handled = false;
                return IntPtr.Zero;
            }

            // GetMessagePos packs the cursor position with x in the low 16 bits and y in the high
            // 16 bits. The Int16 casts keep negative coordinates on multi-monitor layouts: for
            // example, 0x0040FFF6 gives x = -10 and y = 64.
            Int32 messagePos = User32Native.GetMessagePos();
            WindowsMessage windowsMessage = new WindowsMessage
            {
                hwnd = hwnd,
                message = msg,
                wParam = wParam,
                lParam = lParam,
                time = User32Native.GetMessageTime(),
                x = (Int16)(messagePos),
                y = (Int16)(messagePos >> 16)
            };

            // Convert .net structure to a pointer to an unmanaged structure

            Marshal.StructureToPtr(windowsMessage, this.eventMessage.EventPtr, false);
            // The message field is reset before each call. Otherwise a value left from the
            // previous event would be read as a new TWAIN message when the source does not set
            // one.
            this.eventMessage.Message = Message.Null;

            // Process incomming Window message

            TwainErrorCode errorCode = TwainNative.GetTwainNative().DsEventExp(
                this.applicationId,
                this.dataSource.SourceId,
                DataGroup.Control,
                DataArgumentType.Event,
                Message.ProcessEvent,
                ref this.eventMessage);

            // Only a DSEvent return marks the message as belonging to the source. Every other
            // message goes back to the window's normal processing with handled false.
            if (errorCode != TwainErrorCode.DSEvent)
            {
                // Message is not a TWAIN message
                handled = false;
                return IntPtr.Zero;
            }

            // Check for message from TWAIN data source			

            switch (this.eventMessage.Message)
            {
                case Message.XFerReady:
                    // The Data source is ready to start sending data

                    try
                    {
                        try
                        {
                            //TWAINの状態を転送レディ状態にジャンプする

                            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                            // From SourceEnabled this walk takes one step, which only sets the
                            // state field. On failure the error is recorded, and break leaves the
                            // switch after the finally block below has run.
                            errorCode = JumpToState(
                                this.twainState, new TwainState(TwainConstants.TwainStateValue.TransferReady), this.dataSource, ref detailErrorCode);
                            if (errorCode != TwainErrorCode.Success)
                            {
                                this.eventException = new TwainException(ErrorCode.FailedScan, detailErrorCode, errorCode);
                                Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                                break;
                            }

                            Logger.Default.Debug("TransferReady");
                            // The whole transfer runs here, on the window's message path. The
                            // hook's filter flag is cleared right after it, whatever the result.
                            errorCode = this.TransferPictures();
                            this.messageHook.UseFilter = false;
                            if (errorCode != TwainErrorCode.Success)
                            {
                                // A transfer error is reported with the file name of the page
                                // being processed, taken from the data source's scan parameters.
                                this.eventException = new TwainException(
                                    ErrorCode.FailedScan, DetailErrorCode.TransferPicturesError, errorCode, this.dataSource.ScanParams.CurrentFileName);
                                Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                            }
                        }
                        catch (TwainException twainEx)
                        {
                            this.eventException = twainEx;
                            if (this.eventException.TwainErrorCode == TwainErrorCode.Cancel)
                            {
                                Logger.Default.Info("Scan is be cancelled");
                            }
                            else
                            {
                                Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                            }
                        }
                        catch (Exception ex)
                        {
                            this.eventException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                            Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                        }
                    }
                    finally
                    {
                        try
                        {
                            try
                            {
                                //TWAINの状態をソースマネージャロード状態にジャンプする

                                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                                TwainConstants.TwainStateValue twainStateValue = TwainConstants.TwainStateValue.SourceManagerLoaded;
                                // After a jam, the walk aims for SourceOpen instead of
                                // SourceManagerLoaded, so the retry started by the completion
                                // handler can enable the same open source again. Every other
                                // outcome, including a cancel, walks down to close the source and
                                // the source manager.
                                if (this.eventException != null && this.eventException.TwainErrorCode == TwainErrorCode.JAM)
                                {
                                    twainStateValue = TwainConstants.TwainStateValue.SourceOpen;
                                }

                                errorCode = JumpToState(
                                    this.twainState, new TwainState(twainStateValue), this.dataSource, ref detailErrorCode);

                                // For an after-scan-correction scan, the reprocess driver used for
                                // the transfer is replaced by the driver selected before
                                // correction. The name is restored, and GetDataSource selects that
                                // driver again, reopening the source manager if the walk above
                                // closed it. The reprocess source is then handed to GetData on the
                                // restored data source.
                                if (this.currentSettings.ASCSetting.IsAfterScanCorrectionEnable
                                    && this.currentSettings.ASCSetting.IsASCScan)
                                {
                                    // リプロセス済みになるので
                                    DataSource originalDataSource = this.dataSource;
                                    this.currentScannerName = this.dataSource.ScanParams.BeforeASCScannerName;
                                    this.GetDataSource(false);
                                    if (originalDataSource != null)
                                    {
                                        this.dataSource.GetData(originalDataSource);
                                    }
                                }

                                // The walk's result is checked only after the driver switch, so a
                                // failed walk is still followed by the switch. Its error then
                                // replaces any transfer error held in eventException.
                                if (errorCode != TwainErrorCode.Success)
                                {
                                    this.eventException = new TwainException(ErrorCode.FailedScan, detailErrorCode, errorCode);
                                    Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                                }
                            }
                            catch (TwainException twainEx)
                            {
                                this.eventException = twainEx;
                                Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                            }
                            catch (Exception ex)
                            {
                                this.eventException = new TwainException(ErrorCode.FailedScan, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                                Logger.Default.Error(String.Format("Failed to Scan.{0}", Utilities.GetExceptionMessage(this.eventException)));
                            }
                        }
                        finally
                        {
                            // Clearing the flag in the outermost finally lets the wait worker end
                            // whatever happened above, so the completion handler follows every
                            // transfer-ready message.
                            this.isWaiting = false;
                        }
                    }

                    break;

                // An unexpected close from the source only takes the session back to
                // SourceManagerOpen. It also clears isWaiting, so the wait loop ends.
                case Message.CloseDS:
                    // The data source has been closed due to an error

                    // Scan中止要求時にはここを通る模様.
                    try
                    {
                        // The filter flag is cleared before the walk, so it is off even when the
                        // walk throws.
                        this.messageHook.UseFilter = false;

                        //TWAINの状態をソースマネージャオープン状態にジャンプする

                        DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                        // The walk goes down from wherever the source stands, disabling it first
                        // if it was enabled. Its errors are stored as FailedClose whether a dialog
                        // or a scan was running.
                        errorCode = this.JumpToState(
                            this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceManagerOpen), this.dataSource, ref detailErrorCode);

                        if (errorCode != TwainErrorCode.Success)
                        {
                            this.eventException = new TwainException(ErrorCode.FailedClose, detailErrorCode, errorCode);
                            Logger.Default.Error(String.Format("Failed to CloseDS.{0}", Utilities.GetExceptionMessage(this.eventException)));
                        }
                    }
                    catch (TwainException twainEx)
                    {
                        this.eventException = twainEx;
                        Logger.Default.Error(String.Format("Failed to CloseDS.{0}", Utilities.GetExceptionMessage(this.eventException)));
                    }
                    catch (Exception ex)
                    {
                        this.eventException = new TwainException(ErrorCode.FailedClose, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                        Logger.Default.Error(String.Format("Failed to CloseDS.{0}", Utilities.GetExceptionMessage(this.eventException)));
                    }

                    this.isWaiting = false;
                    break;

                case Message.CloseDSReq:
                    // The data source is requesting to be closed
                case Message.CloseDSOK:
                    // The data source is closing
                    // Note: The source may send this message directly or may configure CloseDSReq to send before
                    try
                    {
                        try
                        {
                            //TWAINの状態をソースマネージャロード状態（設定ダイアログ）またはソースマネージャオープン状態（取込み）にジャンプする
                            this.messageHook.UseFilter = false;

                            DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                            // A dialog opened with isBackToDSMLoaded true closes down to
                            // SourceManagerLoaded; otherwise the source manager stays open.
                            // Because the flag keeps its value from the last dialog, a scan that
                            // ends through a close request follows the same choice.
                            TwainConstants.TwainStateValue twainStateValue = (this.isScannerSettingBackToDSMLoaded) ? TwainConstants.TwainStateValue.SourceManagerLoaded : TwainConstants.TwainStateValue.SourceManagerOpen;

                            errorCode = JumpToState(
                                this.twainState, new TwainState(twainStateValue), this.dataSource, ref detailErrorCode);

                            if (errorCode != TwainErrorCode.Success)
                            {
                                // prossType tells which public operation is running. The stored
                                // error names Scan when a scan is running and the settings dialog
                                // in every other case.
                                ErrorCode pathErrorCode = (this.prossType == TwainConstants.ProssType.Scan) ? ErrorCode.FailedScan : ErrorCode.FailedShowScannerSettingsDialog;
                                this.eventException = new TwainException(pathErrorCode, detailErrorCode, errorCode);
                                Logger.Default.Error(String.Format("Failed to CloseDS&CloseDSM.{0}", Utilities.GetExceptionMessage(this.eventException)));
                            }
                        }
                        catch (TwainException twainEx)
                        {
                            this.eventException = twainEx;
                            Logger.Default.Error(String.Format("Failed to CloseDS&CloseDSM.{0}", Utilities.GetExceptionMessage(this.eventException)));
                        }
                        catch (Exception ex)
                        {
                            ErrorCode pathErrorCode = (this.prossType == TwainConstants.ProssType.Scan) ? ErrorCode.FailedScan : ErrorCode.FailedShowScannerSettingsDialog;
                            this.eventException = new TwainException(pathErrorCode, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                            Logger.Default.Error(String.Format("Failed to CloseDS&CloseDSM.{0}", Utilities.GetExceptionMessage(this.eventException)));
                        }
                    }
                    finally
                    {
                        this.isWaiting = false;
                    }

                    break;

                // Device events, and any message not listed, are consumed without action. handled
                // is still set true below, so they do not reach the window's own processing.
                case Message.DeviceEvent:
                    // A device event has occured
                    // Note: Source manager will not report these events unless SetStatusNotifySupported is enabled

                    // Ignore all other events
                default:
                    break;
            }

            handled = true;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Waiting Message.
        /// </summary>
        /// <param name="sender">Object that invoked this method (probably BackgroundWorker).</param>
        /// <param name="e">Argument of the Event.</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        private void Waiting_DoWork(Object sender, DoWorkEventArgs e)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // Runs on a thread-pool thread and only polls the flag every 100 milliseconds. The
            // worker's end, and with it the completion handler, therefore follows the TWAIN close
            // or transfer by up to one polling interval.
            while (this.isWaiting)
            {
                Thread.Sleep(100);
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return;
        }

        /// <summary>
        /// Waiting Message End.
        /// </summary>
        /// <param name="sender">Object that invoked this method (probably BackgroundWorker).</param>
        /// <param name="e">Argument of the Event.</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        private void Waiting_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // BackgroundWorker raises this event on the thread that started the worker when that
            // thread has a synchronization context. With a WPF caller it runs on the UI thread and
            // may start a new Scan there.
            switch (this.prossType)
            {
                case TwainConstants.ProssType.ShowScannerSettingsDialog:

                    // When profiles are not applied directly, the profile chosen in the dialog is
                    // read back from the driver and stored as the new cache. isCurrentDo is forced
                    // true so the cache is bypassed. The stored dialog flag decides whether the
                    // session then returns to SourceManagerLoaded.
                    if (this.currentSettings.DriverProfileCurrentDo == false)
                    {
                        // DriverProfile取得
                        try
                        {
                            this.settedDriverProfileItem = this.GetSelectedDriverProfile(true, this.isScannerSettingBackToDSMLoaded);
                        }
                        catch (TwainException twainEx)
                        {
                            this.eventException = twainEx;
                            Logger.Default.Error(String.Format("Failed to ShowScannerSettingsDialog.{0}", Utilities.GetExceptionMessage(this.eventException)));
                        }
                        catch (Exception ex)
                        {
                            this.eventException = new TwainException(ErrorCode.FailedShowScannerSettingsDialog, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                            Logger.Default.Error(String.Format("Failed to ShowScannerSettingsDialog.{0}", Utilities.GetExceptionMessage(this.eventException)));
                        }
                    }

                    // prossType returns to None even when reading the profile failed. IsWaiting()
                    // then turns false, and the caller must look at eventException.
                    this.prossType = TwainConstants.ProssType.None;
                    break;

                case TwainConstants.ProssType.Scan:
                    //jamが起きたときはスキャンしなおすべき
                    if (this.eventException != null && this.eventException.TwainErrorCode == TwainErrorCode.JAM)
                    {
                        //コールバック終了したらアプリでリトライ処理
                        if (this.scanJamEvent != null && this.scanJamEvent.Invoke())
                        {
                            //jamが起きたときはレディを返すはず
                            try
                            {
                                // The retry reuses Scan completely. Scan clears eventException,
                                // sets prossType to Scan again and starts a new wait, so
                                // IsWaiting() stays true across the retry. When the same driver is
                                // still selected, the source left at SourceOpen after the jam
                                // makes Scan's open step a no-op.
                                this.Scan();
                            }
                            catch (TwainException twainEx)
                            {
                                // Scan has already cleared the wait flag and prossType and walked
                                // the session back before throwing. Only the error and the cancel
                                // flag need handling here.
                                this.eventException = twainEx;
                                this.isScanCancelled = false;
                            }
                        }
                        else
                        {
                            // Without a handler, or when the handler declines the retry, the jam
                            // ends the scan. The JAM exception stays in eventException, and the
                            // source is still open at SourceOpen.
                            this.isScanCancelled = false;
                            this.prossType = TwainConstants.ProssType.None;
                        }
                    }
                    else
                    {
                        this.isScanCancelled = false;
                        this.prossType = TwainConstants.ProssType.None;
                    }

                    break;

                default:
                    break;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return;
        }

        /// <summary>
        /// Transfer Pictures.
        /// </summary>
        /// <returns>A value of TwainErrorCode.</returns>
        protected TwainErrorCode TransferPictures()
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // 後片付け用のトランスファー情報を更新する.
            this.pendingTransfer = new PendingXfers();

            // 状態遷移用.
            TwainErrorCode errorCode = TwainErrorCode.Error;
            DetailErrorCode detailErrorCode = DetailErrorCode.Success;

            // ページインデックス初期化.
            this.dataSource.ResetPageIndex();

            //TWAINの状態を転送中にジャンプする

            errorCode = this.JumpToState(
                this.twainState, new TwainState(TwainConstants.TwainStateValue.Transferring), this.dataSource, ref detailErrorCode);
            // From TransferReady, the walk to Transferring only sets the state field. A failure
            // returns before any image is requested and before the pending-transfer reset below.
            if (errorCode != TwainErrorCode.Success)
            {
                Logger.Default.Error("TransferPictures Error!(0)");
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return errorCode;
            }

            Logger.Default.Debug("Transferring State");

            do
            {
                // Each page starts by asking the data source to set up a file transfer for the
                // image request that follows. A failure leaves the loop with that error code.
                errorCode = this.dataSource.SetFileXfer();
                if (errorCode != TwainErrorCode.Success)
                {
                    break;
                }

                // The count is cleared before every page, so any break before the end-transfer
                // call ends the loop. The end-transfer call then fills in the number of images
                // still pending. Any non-zero count, including TWAIN's -1 for an unknown number,
                // requests another page.
                this.pendingTransfer.Count = 0;

                // 画像取得.
                IntPtr imageInfoHandle = IntPtr.Zero;

                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // ループを中止する。
                    this.pendingTransfer.Count = 0;

                    break;
                }

                // Requests the image in file mode. The driver writes the file and returns XferDone
                // when the page is complete.
                errorCode = TwainNative.GetTwainNative().DsImageTransferExp(
                    this.applicationId,
                    this.dataSource.SourceId,
                    DataGroup.Image,
                    DataArgumentType.ImageFileXfer,
                    Message.Get,
                    ref imageInfoHandle);
                if (errorCode != TwainErrorCode.XferDone)
                {
                    // During an after-scan-correction scan, a Cancel result from the reprocess
                    // driver counts as a normal end and becomes Success. Any other result that is
                    // not XferDone ends the loop with that code.
                    if (errorCode == TwainErrorCode.Cancel && this.currentSettings.ASCSetting.IsASCScan)
                    {
                        errorCode = TwainErrorCode.Success;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }

                // The page count rises as soon as the image has arrived, before the save step
                // runs, so a cancel after this point still counts the page.
                this.dataSource.ScanParams.ScannedPageCount++;

                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // ループを中止する。
                    this.pendingTransfer.Count = 0;

                    break;
                }

                // 取込み後ファイル処理
                Logger.Default.Info("AfterScanSaveFile Start");
                // Post-processing of the saved page runs synchronously on this path, between
                // receiving the image and ending its transfer.
                this.dataSource.AfterScanSaveFile();
                Logger.Default.Info("AfterScanSaveFile End");

                // 動作中止要求をチェックする。
                if (this.isScanCancelled)
                {
                    // ループを中止する。
                    this.pendingTransfer.Count = 0;

                    break;
                }

                // Transfer資源を解放する
                errorCode = TwainNative.GetTwainNative().DsPendingTransferExp(
                    this.applicationId,
                    this.dataSource.SourceId,
                    DataGroup.Control,
                    DataArgumentType.PendingXfers,
                    Message.EndXfer,
                    this.pendingTransfer);
                // The end-transfer call releases the finished image and updates
                // pendingTransfer.Count with the images still waiting, which is the value the loop
                // condition tests.
                if (errorCode != TwainErrorCode.Success)
                {
                    break;
                }

                // 表裏が完了(表裏を使用しない場合は表のみ)
                this.dataSource.ScanParams.CurrentIndex = this.dataSource.ScanParams.CurrentIndex + 1;

                // 動作中止要求をチェックする。
                // または、アフタースキャン補正でインスタンス７件目までしかReprocessが貰えないので、一度抜ける。
                if (this.isScanCancelled || this.currentSettings.ASCSetting.IsASCScan)
                {
                    // 全部取得していなくても抜ける
                    this.pendingTransfer.Count = 0;

                    // In after-scan-correction mode, each call handles one image. The count is
                    // forced to zero so the loop ends after the first page, and any images still
                    // pending are discarded by the reset below.
                    break;
                }
            }
            while (this.pendingTransfer.Count != 0);

            // The reset is sent unconditionally, even after a normal end with nothing pending. Its
            // result is kept apart from the transfer result so that a transfer error takes
            // precedence in the return value.
            TwainErrorCode errorCodeOnReset = TwainNative.GetTwainNative().DsPendingTransferExp(
                this.applicationId,
                this.dataSource.SourceId,
                DataGroup.Control,
                DataArgumentType.PendingXfers,
                Message.Reset,
                this.pendingTransfer);

            if (errorCodeOnReset == TwainErrorCode.Success)
            {
                // ASCの場合は、この時点でReprocessを終了する
                if (this.currentSettings.ASCSetting.IsAfterScanCorrectionEnable && this.currentSettings.ASCSetting.IsASCScan)
                {
                    // Reprocess mode is switched off on the data source only when the reset
                    // succeeded; a failed reset leaves it on.
                    this.dataSource.SetReprocessModeEnable(false);
                }

                // リセットしたのでステートを戻す.
                errorCodeOnReset = this.JumpToState(
                    this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceEnabled), this.dataSource, ref detailErrorCode);
                // Walking from Transferring back to SourceEnabled calls ResetPendingTransfers on
                // the data source again and then sets SourceEnabled, and its result replaces the
                // direct reset's result. If the direct reset failed, no walk happens and the state
                // stays at Transferring.
                Logger.Default.Debug("SourceEnabled State");
            }

            // 動作中止要求をチェックする。
            if (this.isScanCancelled)
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                // The checks run in priority order: a cancel wins over any error, then the
                // transfer error, then the reset or walk error. For example, a failed end-transfer
                // call followed by a successful reset returns the end-transfer code.
                return TwainErrorCode.Cancel;
            }

            // 戻り値のチェック
            if (errorCode != TwainErrorCode.Success)
            {
                Logger.Default.Error("TransferPictures Error!(1)");
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return errorCode;
            }

            // 後始末のエラーチェック
            if (errorCodeOnReset != TwainErrorCode.Success)
            {
                Logger.Default.Error("TransferPictures Error!(2)");
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return errorCodeOnReset;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return TwainErrorCode.Success;
        }

        /// <summary>
        /// Get SelectedDriverProfile.
        /// </summary>
        /// <param name="isCurrentDo">IsCurrentDo</param>
        /// <param name="isBackToDSMLoaded">IsBackToDSMLoaded</param>
        /// <returns>DriverProfileItem.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        private DriverProfileItem GetSelectedDriverProfile(Boolean isCurrentDo, Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // The driver is queried when the caller asks for it or when nothing is cached. The
            // queried profile is returned but not cached here; a caller that wants it cached
            // stores it, as the worker completion handler does.
            if (isCurrentDo || this.settedDriverProfileItem == null)
            {
                DriverProfileItem item = null;
                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceOpen);
                TwainErrorCode errorCode = TwainErrorCode.Success;
                Boolean isBackToDSMLoadedErrorCall = false;
                try
                {
                    this.GetDataSource(false);

                    //TWAINの状態をソースオープン状態にジャンプする

                    errorCode = JumpToState(this.twainState, toState, this.dataSource, ref detailErrorCode);

                    if (errorCode != TwainErrorCode.Success)
                    {
                        throw new TwainException(ErrorCode.FailedGetSelectedDriverProfile, detailErrorCode, errorCode);
                    }

                    // Get Selected DriverProfile

                    item = this.dataSource.GetSelectedDriverProfile();

                    if (isBackToDSMLoaded)
                    {
                        //TWAINの状態をソースマネージャロード状態にジャンプする

                        this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetSelectedDriverProfile, true);
                        isBackToDSMLoadedErrorCall = true;
                    }
                }
                catch (TwainException twainEx)
                {
                    Logger.Default.Error(String.Format("GetSelectedDriverProfile Error.{0}", Utilities.GetExceptionMessage(twainEx)));
                    Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                    throw twainEx;
                }
                catch (Exception ex)
                {
                    TwainException twainEx = new TwainException(ErrorCode.FailedGetSelectedDriverProfile, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
                    Logger.Default.Error(String.Format("GetSelectedDriverProfile Error.{0}", Utilities.GetExceptionMessage(twainEx)));
                    Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                    throw twainEx;
                }
                finally
                {
                    //TWAINの状態をソースマネージャロード状態にジャンプする
                    if (isBackToDSMLoaded && !isBackToDSMLoadedErrorCall)
                    {
                        //TWAINの状態をソースマネージャロード状態にジャンプする

                        this.BackToDSMLoaded(this.twainState, ErrorCode.FailedGetSelectedDriverProfile, false);
                    }
                }

                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return item;
            }
            else
            {
                // The cached path makes no TWAIN call, so isBackToDSMLoaded has no effect on it.
                DriverProfileItem item = this.settedDriverProfileItem;
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                return item;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the DataSourceManager and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">is Disposing Flag.</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        [SuppressMessage(
            "Microsoft.Design",
            "CA1816:CallGCSuppressFinalizeCorrectly",
            Justification = Constants.SuppressMessageJustificationNoDisposeMethodOfDSMCall)]
        [SuppressMessage(
            "Microsoft.Performance",
            "CA1806:DoNotIgnoreMethodResults",
            Justification = Constants.SuppressMessageJustificationUnnecessaryCodeCheck)]
        protected virtual void Dispose(Boolean disposing)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // ディスクインポートアンロード
            if (DataSourceManager.diskImportModeHandle != IntPtr.Zero)
            {
                TwainNative.GetTwainNative().FreeLibrary(DataSourceManager.diskImportModeHandle);
            }

            // Free unmanaged pointer to an event structure
            if (this.eventMessage.EventPtr != IntPtr.Zero)
            {
                // The event buffer is freed whether or not disposing is true, because it is
                // unmanaged memory allocated in the constructor.
                Marshal.FreeHGlobal(this.eventMessage.EventPtr);
            }

            // Only an explicit Dispose touches managed objects: it disposes the data source and
            // tries CloseDSM, which acts only while the state is exactly SourceManagerOpen. The
            // TWAIN library is then freed directly through TwainNative, without this class's state
            // check, and twainState is not updated.
            if (disposing)
            {
                // Release managed resouces

                // Close source and source manager
                if (this.dataSource != null)
                {
                    this.dataSource.Dispose();
                }

                this.CloseDSM();
            }

            // freeTwainLibrary
            TwainNative.GetTwainNative().FreeTwainLibrary();
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Twainステートを指定の状態までジャンプする.
        /// </summary>
        /// <param name="nowState">現在の状態.</param>
        /// <param name="toState">目的の状態.</param>
        /// <param name="ds">Data Source.</param>
        /// <param name="detailErrorCode">Detail error code.</param>
        /// <returns>TwainErrorCode</returns>
        private TwainErrorCode JumpToState(TwainState nowState, TwainState toState, DataSource ds, ref DetailErrorCode detailErrorCode)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            TwainErrorCode twainErrorCode = TwainErrorCode.Success;
            // Both states must lie between PreSession and Transferring by numeric value. Anything
            // outside that range returns StateError without touching the session and without
            // setting the detail code.
            if (((UInt32)nowState.twainSateValue > (UInt32)TwainConstants.TwainStateValue.Transferring)
                || ((UInt32)toState.twainSateValue > (UInt32)TwainConstants.TwainStateValue.Transferring)
                || ((UInt32)nowState.twainSateValue < (UInt32)TwainConstants.TwainStateValue.PreSession)
                || ((UInt32)toState.twainSateValue < (UInt32)TwainConstants.TwainStateValue.PreSession))
            {
                Logger.Default.Error("JumpToState Param Error!");
                return TwainErrorCode.StateError;
            }

            // nextValue is the signed distance between the two enum values. The loop takes that
            // many single steps, up when it is positive and down when it is negative, so the walk
            // relies on the states being numbered one apart in ladder order. For example, going
            // from SourceEnabled to SourceManagerLoaded gives -3: disable, close the source, close
            // the source manager. Equal states give 0 and return Success at once.
            Int32 nextValue = (Int32)toState.twainSateValue - (Int32)nowState.twainSateValue;

            for (Int32 i = 0; i < Math.Abs(nextValue); i++)
            {
                // The state before each step is kept so that a failure can be mapped to a detail
                // code for the step that was attempted.
                TwainState tempState = new TwainState(nowState.twainSateValue);

                // The step helpers advance the twainState field, and every caller passes that
                // field as nowState, so the next pass switches on the advanced value. Passing a
                // different TwainState object would make the next pass retry the same step against
                // the moved field.
                if (nextValue > 0)
                {
                    //Nextにステート移行
                    twainErrorCode = this.JumpToState(nowState, true, ds);
                }
                else
                {
                    //Backにステート移行
                    twainErrorCode = this.JumpToState(nowState, false, ds);
                }

                if (twainErrorCode == TwainErrorCode.Success)
                {
                    // A step that reports Success but leaves the state field on a value outside
                    // the enum is treated as a failure of that step.
                    if (Enum.IsDefined(typeof(TwainConstants.TwainStateValue), nowState.twainSateValue))
                    {
                        Logger.Default.Info(String.Format("JumpToState.NowState:{0}=>ToState:{1}", tempState.twainSateValue.ToString(), nowState.twainSateValue.ToString()));
                    }
                    else
                    {
                        Logger.Default.Error("State Error!");
                        detailErrorCode = GetDetailErrorCodeFromTwainState(tempState.twainSateValue, nextValue > 0);
                        twainErrorCode = TwainErrorCode.Error;
                        break;
                    }
                }
                else
                {
                    // The walk stops at the first failing step and leaves the state where that
                    // step stopped. The helper's own return code, such as StateError, is replaced
                    // by Error.
                    detailErrorCode = GetDetailErrorCodeFromTwainState(tempState.twainSateValue, nextValue > 0);
                    twainErrorCode = TwainErrorCode.Error;
                    Logger.Default.Error(String.Format("JumpToState Error.NowState:{0}=>ToState:{1}", tempState.twainSateValue.ToString(), nowState.twainSateValue.ToString()));
                    break;
                }
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return twainErrorCode;
        }

        /// <summary>
        /// TwainステートをisNextの方向に一つ進める.
        /// </summary>
        /// <param name="nowState">状態タイプ.</param>
        /// <param name="isNext">次の状態.</param>
        /// <param name="ds">Data Source.</param>
        /// <returns>TwainErrorCode</returns>
        private TwainErrorCode JumpToState(TwainState nowState, Boolean isNext, DataSource ds)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            TwainErrorCode twainErrorCode = TwainErrorCode.Success;

            // Each state maps to one action per direction. Stepping down from PreSession and
            // stepping up from Transferring are errors, and steps that need a data source fail
            // with Error when none is given.
            switch (nowState.twainSateValue)
            {
                case TwainConstants.TwainStateValue.PreSession:
                    if (isNext)
                    {
                        twainErrorCode = this.LoadTwainLibraryAndDSMEntryProc();
                    }
                    else
                    {
                        twainErrorCode = TwainErrorCode.Error;
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceManagerLoaded:
                    if (isNext)
                    {
                        twainErrorCode = this.OpenDSM();
                    }
                    else
                    {
                        twainErrorCode = this.FreeTwainLibrary();
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceManagerOpen:
                    if (isNext)
                    {
                        // Without a data source object, the walk cannot go above
                        // SourceManagerOpen.
                        if (ds != null)
                        {
                            twainErrorCode = this.OpenDS(ds);
                        }
                        else
                        {
                            twainErrorCode = TwainErrorCode.Error;
                        }
                    }
                    else
                    {
                        twainErrorCode = this.CloseDSM();
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceOpen:
                    if (ds != null)
                    {
                        if (isNext)
                        {
                            twainErrorCode = this.EnableDS(ds);
                        }
                        else
                        {
                            twainErrorCode = this.CloseDS(ds);
                        }
                    }
                    else
                    {
                        twainErrorCode = TwainErrorCode.Error;
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceEnabled:
                    if (isNext)
                    {
                        // Entering TransferReady, and moving from TransferReady in either
                        // direction, only set the state field, because the source itself drives
                        // those transitions by sending the transfer-ready message.
                        this.twainState.twainSateValue = TwainConstants.TwainStateValue.TransferReady;
                    }
                    else
                    {
                        if (ds != null)
                        {
                            twainErrorCode = this.DisableDS(ds);
                        }
                        else
                        {
                            twainErrorCode = TwainErrorCode.Error;
                        }
                    }

                    break;

                case TwainConstants.TwainStateValue.TransferReady:
                    if (isNext)
                    {
                        this.twainState.twainSateValue = TwainConstants.TwainStateValue.Transferring;
                    }
                    else
                    {
                        this.twainState.twainSateValue = TwainConstants.TwainStateValue.SourceEnabled;
                    }

                    break;

                case TwainConstants.TwainStateValue.Transferring:
                    if (isNext)
                    {
                        twainErrorCode = TwainErrorCode.Error;
                    }
                    else
                    {
                        if (ds != null)
                        {
                            // Leaving Transferring resets the pending transfers recorded by the
                            // last TransferPictures run.
                            twainErrorCode = this.ResetPendingTransfers(ds, this.pendingTransfer);
                        }
                        else
                        {
                            twainErrorCode = TwainErrorCode.Error;
                        }
                    }

                    break;

                default:
                    twainErrorCode = TwainErrorCode.Error;
                    break;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return twainErrorCode;
        }

        /// <summary>
        /// Get DetailErrorCode From TwainState.
        /// </summary>
        /// <param name="nowState">TwainState</param>
        /// <param name="isNext">Is Next</param>
        /// <returns>DetailErrorCode</returns>
        private DetailErrorCode GetDetailErrorCodeFromTwainState(TwainConstants.TwainStateValue nowState, Boolean isNext)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            DetailErrorCode detailErrorCode = DetailErrorCode.Error;
            // The detail code names the call that failed, chosen by the state the step started
            // from and its direction. For example, a failure stepping up from SourceManagerOpen
            // gives OpenDSError, and stepping down from it gives CloseDSMError. Steps that only
            // set the state field map to the generic Error.
            switch (nowState)
            {
                case TwainConstants.TwainStateValue.PreSession:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.LoadLibraryError;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.Error;
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceManagerLoaded:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.OpenDSMError;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.FreeLibraryError;
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceManagerOpen:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.OpenDSError;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.CloseDSMError;
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceOpen:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.EnableDSError;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.CloseDSError;
                    }

                    break;

                case TwainConstants.TwainStateValue.SourceEnabled:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.Error;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.DisableDSError;
                    }

                    break;

                case TwainConstants.TwainStateValue.TransferReady:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.Error;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.Error;
                    }

                    break;

                case TwainConstants.TwainStateValue.Transferring:
                    if (isNext)
                    {
                        detailErrorCode = DetailErrorCode.Error;
                    }
                    else
                    {
                        detailErrorCode = DetailErrorCode.ResetPendingTransfersError;
                    }

                    break;

                default:
                    detailErrorCode = DetailErrorCode.Error;
                    break;
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            return detailErrorCode;
        }

        /// <summary>
        /// Get Resource.
        /// </summary>
        /// <param name="isBackToDSMLoaded">isBackToDSMLoaded</param>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = Constants.SuppressMessageJustificationReturnErrorCode)]
        private void GetDataSource(Boolean isBackToDSMLoaded)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                //リソース取得  

                //TWAINの状態をソースマネージャオープン状態にジャンプする

                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                TwainErrorCode errorCode = TwainErrorCode.Success;

                // The driver list is walked only when there is no data source or the data source
                // belongs to another driver. A matching source is kept as it is, with no state
                // change.
                if (this.dataSource == null || !this.dataSource.SourceId.ProductName.Equals(this.currentScannerName))
                {
                    // Reaching SourceManagerOpen may mean walking down, which disables and closes
                    // the previous source. It may also mean walking up from PreSession, which
                    // loads the library and opens the source manager.
                    errorCode = JumpToState(
                        this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceManagerOpen), this.dataSource, ref detailErrorCode);

                    if (errorCode != TwainErrorCode.Success)
                    {
                        TwainException twainEx = new TwainException(ErrorCode.FailedGetDataSource, detailErrorCode, errorCode);
                        Logger.Default.Error(String.Format("Failed to Get DataSource.{0}", Utilities.GetExceptionMessage(twainEx)));
                        throw twainEx;
                    }

                    //リストを得る

                    Message message = Message.GetFirst;
                    // A fresh Identity is used after each skipped entry, so the next enumeration
                    // call fills a clean object.
                    Identity dataSourceId = new Identity();
                    while (TwainNative.GetTwainNative().DsmIdentityExp(
                        this.applicationId,
                        IntPtr.Zero,
                        DataGroup.Control,
                        DataArgumentType.Identity,
                        message,
                        dataSourceId) == TwainErrorCode.Success)
                    {
                        message = Message.GetNext;

                        // Only drivers whose product name contains "AlnoRix IP" are
                        // considered. Every other entry is skipped.
                        if (dataSourceId.ProductName.IndexOf("AlnoRix IP") == -1)
                        {
                            if (!this.currentSettings.ASCSetting.IsASCScan )
                            {
                                dataSourceId = new Identity();
                                continue;
                            }
                            if (dataSourceId.ProductName.IndexOf("AlnoRix IP Reprocess") == -1)
                            {
                                dataSourceId = new Identity();
                                continue;
                            }
                        }

                        // An empty name accepts the first matching driver and adopts its product
                        // name, so the choice depends on the source manager's enumeration order. A
                        // name that is already set must match exactly.
                        if (String.IsNullOrEmpty(this.currentScannerName) || this.currentScannerName.Equals(dataSourceId.ProductName))
                        {
                            this.dataSource = new DataSource(
                            this.applicationId,
                            dataSourceId,
                            this.messageHook,
                            this.twainState,
                            this.currentSettings);

                            if (!String.IsNullOrEmpty(this.currentScannerName))
                            {
                                break;
                            }

                            this.currentScannerName = dataSourceId.ProductName;
                            break;
                        }
                        else
                        {
                            dataSourceId = new Identity();
                            continue;
                        }
                    }
                }

                // The source counts as decided only if its product name now equals
                // currentScannerName. When no entry matched, a source for another driver may still
                // be held here, and that makes this false.
                Boolean isDSDecided = (this.dataSource != null && this.dataSource.SourceId.ProductName.Equals(this.currentScannerName));
                // The walk down to SourceManagerLoaded happens when no driver was found, just
                // before throwing, or when the caller asks for it. Every caller in this class
                // passes false, so a found driver leaves the source manager open.
                if (!isDSDecided || isBackToDSMLoaded)
                {
                    // Twainとデータソースを閉じる
                    errorCode = JumpToState(
                        this.twainState, new TwainState(TwainConstants.TwainStateValue.SourceManagerLoaded), this.dataSource, ref detailErrorCode);

                    if (errorCode != TwainErrorCode.Success)
                    {
                        TwainException twainEx = new TwainException(ErrorCode.FailedGetDataSource, detailErrorCode, errorCode);
                        Logger.Default.Error(String.Format("Failed to JumpToState.{0}", Utilities.GetExceptionMessage(twainEx)));
                        throw twainEx;
                    }
                }

                if (!isDSDecided)
                {
                    TwainException twainEx = new TwainException(ErrorCode.FailedGetDataSource, DetailErrorCode.Error, TwainErrorCode.Error);
                    Logger.Default.Error(String.Format("DataSource is Null.{0}", Utilities.GetExceptionMessage(twainEx)));
                    throw twainEx;
                }

                // The current settings and both callbacks are pushed into the data source on every
                // call, including when the source was reused, so changes made since the last
                // operation take effect.
                this.dataSource.Settings = this.currentSettings;
                this.dataSource.AfterScanSaveFileEvent = this.afterScanSaveFileEvent;
                this.dataSource.CheckAiqcMarkEvent = this.checkAiqcMarkEvent;

                return;
            }
            catch (TwainException twainEx)
            {
                throw twainEx;
            }
            catch (Exception ex)
            {
                throw new TwainException(ErrorCode.FailedGetDataSource, DetailErrorCode.Error, TwainErrorCode.Error, ex.Message);
            }
            finally
            {
                Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Enable Disk Import
        /// </summary>
        private void EnableDiskImport(IntPtr diskImportHandle)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            if (diskImportHandle != IntPtr.Zero)
            {
                // Looks up the export by name in the already loaded library and calls it with
                // true. Every failure is only logged, so the caller cannot tell whether import
                // mode was enabled.
                IntPtr procDiskImport = Kernel32Native.GetProcAddress(diskImportHandle, "DiskImportMode_SetEnable");
                if (procDiskImport != IntPtr.Zero)
                {
                    DiskImportModeSetEnableType imagingMode = (DiskImportModeSetEnableType)Marshal.GetDelegateForFunctionPointer(procDiskImport, typeof(DiskImportModeSetEnableType));
                    if (imagingMode != null)
                    {
                        imagingMode(true);
                    }
                    else
                    {
                        Logger.Default.Error("EnableDiskImport:Failed to Get DiskImportMode_SetEnable Fuction.");
                    }
                }
                else
                {
                    Logger.Default.Error("EnableDiskImport:DiskImportMode_SetEnable Fuction is null.");
                }
            }
            else
            {
                Logger.Default.Error("EnableDiskImport:diskImportHandle is null.");
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Execute ASC
        /// </summary>
        private void ASCProcess(Settings settings)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // アフタースキャン補正（ASC）を使用の場合
            if (settings.ASCSetting.IsAfterScanCorrectionEnable)
            {
                // イメージデータ用クリア用
                IntPtr scanDataPtr = IntPtr.Zero;
                IntPtr scanBinDataPtr = IntPtr.Zero;
                // The scanner name before correction is kept so the finally block below can record
                // it on the data source whether or not the switch to the reprocess driver
                // succeeds. FilterMessage restores that name after the transfer.
                String beforeASCScannerName = this.currentScannerName;
                try
                {
                    // Out用にメモリ確保と取込みドライバ用に情報設定
                    TwainSourceStream scanDataStream = this.dataSource.SetAfterScanCorrectionSettings(settings.ASCSetting, this.settedScanSettingsInfo, ref scanDataPtr, ref scanBinDataPtr);

                    // ASC=ONの場合は、PF clightの個別スキャナのドライバにからなず取込みデータを渡す必要があり
                    if (settings.ASCSetting.IsASCScan)
                    {
                        try
                        {
                            // A correction scan needs the stream built from the earlier scan data.
                            // Without it, the scan fails before the driver is switched.
                            if (scanDataStream == null)
                            {
                                throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.GetSourceStreamFromFileError, TwainErrorCode.Error);
                            }

                            // リプロセス済みになるので
                            DataSource originalDataSource = this.dataSource;
                            // Setting the name and calling GetDataSource switches drivers. The
                            // walk to SourceManagerOpen closes the source that Scan opened, the
                            // reprocess driver is found by name and becomes the data source, and
                            // the original source is handed to its GetData.
                            this.currentScannerName = "AlnoRix IP Reprocess";
                            this.GetDataSource(false);
                            if (originalDataSource != null)
                            {
                                this.dataSource.GetData(originalDataSource);
                            }
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            // The name is recorded on whichever data source is current when this
                            // runs: the reprocess source after a successful switch, or still the
                            // original source if the switch failed.
                            this.dataSource.ScanParams.BeforeASCScannerName = beforeASCScannerName;
                        }

                        // OpenDSしておく
                        if (this.OpenDS(this.dataSource) != TwainErrorCode.Success)
                        {
                            // GetDataSource left the session at SourceManagerOpen, so the single
                            // OpenDS call above is enough to reach SourceOpen, where Scan
                            // continues. If that call fails, the scan fails with OpenDSError.
                            throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.OpenDSError, TwainErrorCode.Error);
                        }

                        // 一時イメージファイルをリプロセスモードのドライバに持たせる
                        this.dataSource.SetSourceStreamToDriver(scanDataStream, settings.ASCSetting.ASCImageRotation);
                    }
                }
                catch (TwainException twainEx)
                {
                    Logger.Default.Error(String.Format("Failed to ASCProcess.{0}", Utilities.GetExceptionMessage(twainEx)));
                    Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
                    throw twainEx;
                }
                catch (Exception ex)
                {
                    // Any non-TWAIN exception in the correction set-up is reported as a failure to
                    // write the stream to the driver, whichever step raised it.
                    TwainException twainEx = new TwainException(ErrorCode.FailedScan, DetailErrorCode.WriteSourceStreamToDriverError, TwainErrorCode.Error, ex.Message);
                    Logger.Default.Error(String.Format("Failed to ASCProcess.{0}", Utilities.GetExceptionMessage(twainEx)));
                    throw twainEx;
                }
                finally
                {
                    // Both unmanaged buffers filled by SetAfterScanCorrectionSettings are freed
                    // here on every path, so nothing after this method may use them.
                    if (scanDataPtr != IntPtr.Zero)
                    {
                        Kernel32Native.GlobalFree(scanDataPtr);
                        scanDataPtr = System.IntPtr.Zero;
                    }

                    if (scanBinDataPtr != IntPtr.Zero)
                    {
                        Kernel32Native.GlobalFree(scanBinDataPtr);
                        scanBinDataPtr = System.IntPtr.Zero;
                    }
                }
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Back To DSMLoaded.
        /// </summary>
        /// <param name="twainState">Twain State.</param>
        /// <param name="errorCode">ErrorCode.</param>
        /// <param name="isThrowException">Is Throw Exception</param>
        private void BackToDSMLoaded(TwainState twainState, ErrorCode errorCode, Boolean isThrowException)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // DSをCloseする
                TwainState toState = new TwainState(TwainConstants.TwainStateValue.SourceManagerLoaded);
                DetailErrorCode detailErrorCode = DetailErrorCode.Success;
                // The walk goes from the given state down to SourceManagerLoaded. It passes the
                // current data source so that an enabled or open source is disabled and closed on
                // the way.
                TwainErrorCode twainErrorCode = JumpToState(twainState, toState, this.dataSource, ref detailErrorCode);
                if (twainErrorCode != TwainErrorCode.Success)
                {
                    TwainException twainEx = new TwainException(errorCode, detailErrorCode, twainErrorCode);
                    // With isThrowException false, every failure is only logged. The finally
                    // blocks and Scan's error paths use this to unwind without hiding the original
                    // exception.
                    if (isThrowException)
                    {
                        throw twainEx;
                    }
                }
            }
            catch (TwainException twainEx)
            {
                Logger.Default.Error(String.Format("Failed to Get BackToDSMLoaded.{0}", Utilities.GetExceptionMessage(twainEx)));
                if (isThrowException)
                {
                    throw twainEx;
                }
            }
            catch (Exception ex)
            {
                // Unexpected exceptions are reported as CloseDSMError, whichever step raised them.
                TwainException twainEx = new TwainException(errorCode, DetailErrorCode.CloseDSMError, TwainErrorCode.Error, ex.Message);
                Logger.Default.Error(String.Format("Failed to Get BackToDSMLoaded.{0}", Utilities.GetExceptionMessage(twainEx)));
                if (isThrowException)
                {
                    throw twainEx;
                }
            }
            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Check Scan Temp Folder.
        /// </summary>
        /// <param name="tempFolderPath">Temp Folder Path.</param>
        private void CheckScanTempFolder(String tempFolderPath)
        {
            Logger.Default.Debug(String.Format("DataSourceManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // A missing folder is created together with any missing parent folders. Any
                // failure, such as a null or invalid path or missing access rights, becomes a
                // CheckTempFolderError carrying the path as its message.
                if (!Directory.Exists(tempFolderPath))
                {
                    Directory.CreateDirectory(tempFolderPath);
                }
            }
            catch (Exception)
            {
                //create result temp folder error
                throw new TwainException(ErrorCode.FailedScan, DetailErrorCode.CheckTempFolderError, TwainErrorCode.Error, tempFolderPath);
            }

            Logger.Default.Debug(String.Format("DataSourceManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }
        #endregion private method
    }
    #endregion class
}
