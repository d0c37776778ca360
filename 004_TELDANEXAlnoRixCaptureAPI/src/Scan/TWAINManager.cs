/*
 * Adapts the API's scan interface onto the TWAIN library's DataSourceManager, held by one lazily
 * created instance. Init must run once first, to build the manager around a WPF window message
 * hook. Settings, profile and scanner calls convert between the API's settings types and the TWAIN
 * library's settings types. Most of those calls then call Close, which closes the manager only
 * when isBackToPrevStatus is true. DoScan and ShowScanSettingsDialog fill in settings, start the
 * TWAIN operation on the caller's thread and hand the waiting to a fresh BackgroundWorker. That
 * worker polls the manager and the callbacks registered through SetEvnets, and raises a
 * PSCException for most failures.
 */
namespace TELDANEX.AlnoRix.Capture.API.Scan
{
    using TELDANEX.AlnoRix.Capture.API.Batch;
    using TELDANEX.AlnoRix.Capture.API.Settings;
    using TELDANEX.AlnoRix.Capture.API.Util;
    using TELDANEX.AlnoRix.Capture.TWAIN;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Every public member except Instance and Init reads dsm, which stays null until Init has run,
    /// so Init has to be called before anything else.
    /// </summary>
    public class TWAINManager : TELDANEX.AlnoRix.Capture.API.Interfaces.IScan
    {
        /// <summary>
        /// Created on first read of Instance and then reused, so dsm, the handlers and the worker
        /// are shared by every caller.
        /// </summary>
        private static TWAINManager instance;
        /// <summary>
        /// These three callbacks are set only through SetEvnets and are polled by
        /// twainWorker_DoWork on the worker thread; a null callback makes the worker skip that
        /// check.
        /// </summary>
        public TELDANEX.AlnoRix.Capture.API.Interfaces.IScan.IsAfterScanSaveCompletedHandler isAfterScanSaveCompleted;
        public TELDANEX.AlnoRix.Capture.API.Interfaces.IScan.IsExistErrInPageScanHandler isExistErrInPageScan;
        public TELDANEX.AlnoRix.Capture.API.Interfaces.IScan.IsOverMaxDisplayablePagesHandler isOverMaxDisplayablePages;
        /// <summary>
        /// Built once in Init; its CurrentSettings object is replaced by InitScanSettings at Init
        /// and again at every DoScan.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager dsm;
        /// <summary>
        /// The profile passed to the last DoScan, kept so twainWorker_DoWork can attach it to the
        /// PSCException it builds.
        /// </summary>
        private TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings sett;
        /// <summary>
        /// Set after the first Init so later Init calls change nothing, including the window.
        /// </summary>
        private bool isInited;
        /// <summary>
        /// Replaced by a new BackgroundWorker on each DoScan or ShowScanSettingsDialog, so
        /// completed handlers from earlier runs are not carried over.
        /// </summary>
        private BackgroundWorker twainWorker;
        private Window window;

        public static TWAINManager Instance
        {
            get
            {
                // The instance is built on first access only; later reads return that same object.
                if (instance == null)
                {
                    instance = new TWAINManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Private so Instance is the only way to get an object.
        /// </summary>
        private TWAINManager()
        {
        }

        public override void CancelScan()
        {
            this.dsm.CancelScan();
        }

        public override void CheckOpenScanner(bool isBackToPrevStatus)
        {
            // The result of the open check is discarded; this call only runs the check and then
            // applies the Close rule.
            this.dsm.IsScannerOpen(false);
            this.Close(isBackToPrevStatus);
        }

        /// <summary>
        /// With isBackToPrevStatus false this does nothing, which leaves the manager in whatever
        /// state the preceding dsm call left it.
        /// </summary>
        public override void Close(bool isBackToPrevStatus = true)
        {
            if (isBackToPrevStatus)
            {
                this.dsm.Close();
            }
        }

        /// <summary>
        /// Copies a TWAIN settings object into a new API settings object. Every enum field is
        /// converted by a plain cast, so the two enum sets must keep the same numeric values for
        /// each member. The driver profile's uint index is cast to int.
        /// </summary>
        private static TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo ConvertSSIToProc(TELDANEX.AlnoRix.Capture.TWAIN.ScanSettingsInfo scanSettingsInfo)
        {
            TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo info = new TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo {
                CarrierSheetValue = scanSettingsInfo.CarrierSheetValue,
                IsDriverDivideMode = scanSettingsInfo.IsDriverDivideMode,
                DriverContinueScanMode = (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.ContinueScanMode) scanSettingsInfo.DriverContinueScanMode,
                IsAddMode = scanSettingsInfo.IsAddMode,
                DriverProfileIndex = (int) scanSettingsInfo.DriverProfile.DriverProfileIndex,
                DriverProfileDesc = scanSettingsInfo.DriverProfile.DriverProfileDescription,
                PaperSize = (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PAPER_SIZE_KIND) scanSettingsInfo.PaperSize,
                PaperSupplyType = (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PAPER_SUPPLY_KIND) scanSettingsInfo.PaperSupplyType,
                PaperSupplyValue = (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PAPER_SUPPLY_KIND) scanSettingsInfo.PaperSupplyValue
            };
            List<TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo> list = new List<TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo>();
            // Each pixel type entry is rebuilt with its resolution kinds and its pixel type
            // values, so the result shares no list with the source.
            foreach (TELDANEX.AlnoRix.Capture.TWAIN.PixelTypeInfo srcInfo in scanSettingsInfo.PixelTypeInfoList)
            {
                TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo item = new TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo {
                    PixelTypeKind = (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PIXEL_TYPE_KIND) srcInfo.PixelTypeKind
                };
                foreach (TELDANEX.AlnoRix.Capture.TWAIN.PaperResolution resolution in srcInfo.PaperResolutionList)
                {
                    item.PaperResolutionList.Add((TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PAPER_RESOLUTION_KIND) resolution.ResolutionKind);
                }
                foreach (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PixelTypeKind kind in srcInfo.PixelTypeValueList)
                {
                    item.PixelTypeValueList.Add((TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PIXEL_TYPE_KIND) kind);
                }
                list.Add(item);
            }
            info.PixelTypeInfoList = list;
            return info;
        }

        /// <summary>
        /// The reverse of ConvertSSIToProc: casts each API enum back to its TWAIN counterpart and
        /// rebuilds the driver profile and pixel type lists as new TWAIN objects.
        /// </summary>
        private void ConvertSSIToTWAIN(TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo scanSettingsInfo, out TELDANEX.AlnoRix.Capture.TWAIN.ScanSettingsInfo outSSI)
        {
            outSSI = new TELDANEX.AlnoRix.Capture.TWAIN.ScanSettingsInfo {
                CarrierSheetValue = scanSettingsInfo.CarrierSheetValue,
                IsDriverDivideMode = scanSettingsInfo.IsDriverDivideMode,
                DriverContinueScanMode = (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.ContinueScanMode) scanSettingsInfo.DriverContinueScanMode,
                IsAddMode = scanSettingsInfo.IsAddMode
            };
            // The int index is cast to uint, so a negative index wraps to a large unsigned value
            // instead of failing.
            TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem item = new TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem((uint) scanSettingsInfo.DriverProfileIndex, scanSettingsInfo.DriverProfileDesc);
            outSSI.DriverProfile = item;
            outSSI.PaperSize = (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PaperSizeKind) scanSettingsInfo.PaperSize;
            outSSI.PaperSupplyType = (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PaperSupplyKind) scanSettingsInfo.PaperSupplyType;
            outSSI.PaperSupplyValue = (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PaperSupplyKind) scanSettingsInfo.PaperSupplyValue;
            List<TELDANEX.AlnoRix.Capture.TWAIN.PixelTypeInfo> list = new List<TELDANEX.AlnoRix.Capture.TWAIN.PixelTypeInfo>();
            foreach (TELDANEX.AlnoRix.Capture.API.Settings.PixelTypeInfo srcInfo in scanSettingsInfo.PixelTypeInfoList)
            {
                TELDANEX.AlnoRix.Capture.TWAIN.PixelTypeInfo pixelTypeInfo = new TELDANEX.AlnoRix.Capture.TWAIN.PixelTypeInfo {
                    PixelTypeKind = (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PixelTypeKind) srcInfo.PixelTypeKind
                };
                foreach (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PAPER_RESOLUTION_KIND resolutionKind in srcInfo.PaperResolutionList)
                {
                    TELDANEX.AlnoRix.Capture.TWAIN.PaperResolution resolution = new TELDANEX.AlnoRix.Capture.TWAIN.PaperResolution((TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PaperResolutionKind) resolutionKind);
                    pixelTypeInfo.PaperResolutionList.Add(resolution);
                }
                foreach (TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings.PIXEL_TYPE_KIND pixelTypeKind in srcInfo.PixelTypeValueList)
                {
                    pixelTypeInfo.PixelTypeValueList.Add((TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PixelTypeKind) pixelTypeKind);
                }
                list.Add(pixelTypeInfo);
            }
            outSSI.PixelTypeInfoList = list;
        }

        private TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem GetDriverProfileItem(string profileName)
        {
            string[] separator = new string[] { " : " };
            // Splits into at most two parts on the first " : ". For example, "3 : Default" gives
            // index 3 and description "Default", and "3 : A : B" keeps "A : B" whole. A name with
            // no separator throws ArgumentException, and a non-numeric or negative index makes
            // uint.Parse throw.
            string[] parts = profileName.Split(separator, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2)
            {
                throw new ArgumentException("profileName is invalid.");
            }
            return new TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem(uint.Parse(parts[0]), parts[1]);
        }

        public override void GetScanSettingsInfo(out TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo outSSI, bool isBackToPrevStatus)
        {
            // The settings are read before Close and converted after it, so the conversion works
            // on the returned object alone.
            TELDANEX.AlnoRix.Capture.TWAIN.ScanSettingsInfo scanSettingsInfo = this.dsm.GetScanSettingsInfo(false);
            this.Close(isBackToPrevStatus);
            outSSI = ConvertSSIToProc(scanSettingsInfo);
        }

        public override void GetScannerList(out string[] scannerList)
        {
            // The manager's name list is copied into a new array for the out parameter.
            scannerList = this.dsm.GetScannerNameList().ToArray();
        }

        public override void GetSelectedSettingFile(out string profileName, bool isBackToPrevStatus)
        {
            TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem selectedDriverProfile = this.dsm.GetSelectedDriverProfile(false);
            this.Close(isBackToPrevStatus);
            // DriverProfileFullName is read after Close, from the item already returned.
            profileName = selectedDriverProfile.DriverProfileFullName;
        }

        public override void GetSettingFileList(out string[] settingsProfileList, bool isBackToPrevStatus)
        {
            List<string> list = new List<string>();
            // Profiles are fetched first and closed second; the full names are then copied in the
            // manager's order.
            List<TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem> profileItems = this.dsm.GetDriverProfileList(false);
            this.Close(isBackToPrevStatus);
            foreach (TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem item in profileItems)
            {
                list.Add(item.DriverProfileFullName);
            }
            settingsProfileList = list.ToArray();
        }

        /// <summary>
        /// Only the first call takes effect: it stores the window, builds the manager with a
        /// message hook on that window and the process bitness, and gives it fresh settings.
        /// </summary>
        public override void Init(Window _window)
        {
            if (!this.isInited)
            {
                this.window = _window;
                this.dsm = new TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager(new TELDANEX.AlnoRix.Capture.TWAIN.WpfWindowMessageHook(this.window), CommonFunc.Instance.Is64BitProcess());
                this.InitScanSettings(ref this.dsm);
                this.isInited = true;
            }
        }

        /// <summary>
        /// Replaces the manager's whole Settings object and turns DriverProfileCurrentDo off, so
        /// nothing set on the previous Settings object survives.
        /// </summary>
        private void InitScanSettings(ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            _dsm.CurrentSettings = new TELDANEX.AlnoRix.Capture.TWAIN.Settings();
            _dsm.CurrentSettings.DriverProfileCurrentDo = false;
        }

        /// <summary>
        /// Throws if the previous worker is still running, which leaves that run's worker in place.
        /// A null handler also throws, so ShowScanSettingsDialog called without a handler fails
        /// before the dialog opens.
        /// </summary>
        private void InitTwainWorker(RunWorkerCompletedEventHandler completedEventHandler)
        {
            if ((this.twainWorker != null) && this.twainWorker.IsBusy)
            {
                throw new InvalidOperationException("twainWorker.IsBusy");
            }
            if (completedEventHandler == null)
            {
                throw new ArgumentNullException("completedEventHandler is null");
            }
            // Every run gets a fresh worker with the shared DoWork routine and only the handler
            // for this run.
            this.twainWorker = new BackgroundWorker();
            this.twainWorker.DoWork += new DoWorkEventHandler(this.twainWorker_DoWork);
            this.twainWorker.RunWorkerCompleted += completedEventHandler;
        }

        public override bool IsASCDriverSupport()
        {
            // Reads the flag from the current Settings object, which DoScan replaces and
            // SetASCReplaceSettings may overwrite.
            return this.dsm.CurrentSettings.ASCSetting.IsASCDriverSupport;
        }

        public override bool IsAssistedScanEnabled(bool isBackToPrevStatus)
        {
            // isBackToPrevStatus is passed both to the manager call and to Close.
            bool isAssistedScanEnableFromDriver = this.dsm.IsAssistedScanEnableFromDriver(isBackToPrevStatus);
            this.Close(isBackToPrevStatus);
            return isAssistedScanEnableFromDriver;
        }

        /// <summary>
        /// Each of the six handlers is cleared and then assigned, not added, so handlers from an
        /// earlier call are dropped even when the new value is null. The first three belong to the
        /// manager; the last three are polled by the worker.
        /// </summary>
        public override void SetEvnets(TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager.AfterScanSaveFileHandler afterScanSave, TELDANEX.AlnoRix.Capture.API.Interfaces.IScan.IsAfterScanSaveCompletedHandler _isAfterScanSaveCompleted, TELDANEX.AlnoRix.Capture.API.Interfaces.IScan.IsOverMaxDisplayablePagesHandler _isOverMaxDisplayablePages, TELDANEX.AlnoRix.Capture.API.Interfaces.IScan.IsExistErrInPageScanHandler _isExistErrInPageScan, TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager.CheckAiqcMarkHandler checkAiqcMark, TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager.ScanJamHandler stopWithJam)
        {
            this.dsm.ScanJamEvent = null;
            this.dsm.CheckAiqcMarkEvent = null;
            this.dsm.AfterScanSaveFileEvent = null;
            this.isAfterScanSaveCompleted = null;
            this.isOverMaxDisplayablePages = null;
            this.isExistErrInPageScan = null;
            this.dsm.ScanJamEvent = stopWithJam;
            this.dsm.CheckAiqcMarkEvent = checkAiqcMark;
            this.dsm.AfterScanSaveFileEvent = afterScanSave;
            this.isAfterScanSaveCompleted = _isAfterScanSaveCompleted;
            this.isOverMaxDisplayablePages = _isOverMaxDisplayablePages;
            this.isExistErrInPageScan = _isExistErrInPageScan;
        }

        public override void SetScannerName(string scannerName)
        {
            this.dsm.CurrentScannerName = scannerName;
        }

        public override void SetScanSettingsInfo(ref TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo scanSettingsInfo, bool isSaveMode, bool isBackToPrevStatus)
        {
            TELDANEX.AlnoRix.Capture.TWAIN.ScanSettingsInfo outSSI = null;
            this.ConvertSSIToTWAIN(scanSettingsInfo, out outSSI);
            // The caller's object is first converted, and the converted copy is what the manager
            // receives.
            this.dsm.SetScanSettingsInfo(outSSI, isSaveMode, false);
            this.Close(isBackToPrevStatus);
            // The ref argument is replaced with a new object converted back from outSSI, so the
            // caller gets what outSSI holds after the manager call, not its own instance.
            scanSettingsInfo = ConvertSSIToProc(outSSI);
        }

        /// <summary>
        /// Looks for patch code settings in the document separator first and the batch separator
        /// second; the first match wins.
        /// </summary>
        private bool GetPatchCodeSettings(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, out TELDANEX.AlnoRix.Capture.API.Settings.Separator.PatchCodeSepSettings sepSettings)
        {
            sepSettings = null;
            TELDANEX.AlnoRix.Capture.API.Settings.Separator.SeparatorSettings settings = null;
            if ((bpSettings.DocSepSett != null) && bpSettings.DocSepSett.TryGetSepSettings(ProfileSettings.SEPARATOR_TYPE.PATCHCODE, out settings))
            {
                // The as cast can yield null while the method still returns true, which is why
                // SetPachCodeSettings also checks for null.
                sepSettings = settings as TELDANEX.AlnoRix.Capture.API.Settings.Separator.PatchCodeSepSettings;
                return true;
            }
            if ((bpSettings.BatchSepSett != null) && bpSettings.BatchSepSett.TryGetSepSettings(ProfileSettings.SEPARATOR_TYPE.PATCHCODE, out settings))
            {
                sepSettings = settings as TELDANEX.AlnoRix.Capture.API.Settings.Separator.PatchCodeSepSettings;
                return true;
            }
            return false;
        }

        public override void ShowScanSettingsDialog(IntPtr handle, RunWorkerCompletedEventHandler completedEventHandler = null)
        {
            this.InitTwainWorker(completedEventHandler);
            // The dialog call runs on the caller's thread; the worker started next only waits and
            // checks for errors in SHOW_SCANNER_DIALOG mode.
            this.dsm.ShowScannerSettingsDialog(handle, false);
            this.twainWorker.RunWorkerAsync(BatchInfo.SCAN_MODE.SHOW_SCANNER_DIALOG);
        }

        private void SetASCReplaceSettings(TELDANEX.AlnoRix.Capture.API.Settings.ASCSettings ascSettings, ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            // ASC scanning starts off and is turned on only when ascSettings is supplied.
            _dsm.CurrentSettings.ASCSetting.IsASCScan = false;
            if (ascSettings != null)
            {
                _dsm.CurrentSettings.ASCSetting.IsASCScan = true;
                _dsm.CurrentSettings.ASCSetting.AscFilePath = ascSettings.PageInfo.TempFileFullPath;
                // The two orientation values are summed and wrapped into the range 0 to 3; for
                // example, 3 plus 2 gives 5, and 5 % 4 gives rotation 1.
                int rotation = (((int) ascSettings.PageInfo.Orientation) + ((int) ascSettings.PageInfo.SourceStream.Orientation)) % 4;
                _dsm.CurrentSettings.ASCSetting.ASCImageRotation = (TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.TwainRotation) rotation;
                // When IsASCDriverSupport is null the driver flag is not written, so it keeps the
                // value of the fresh Settings object.
                if (ascSettings.IsASCDriverSupport.HasValue)
                {
                    TELDANEX.AlnoRix.Capture.TWAIN.ASCSettings ascSetting = _dsm.CurrentSettings.ASCSetting;
                    bool? isASCDriverSupport = ascSettings.IsASCDriverSupport;
                    ascSetting.IsASCDriverSupport = isASCDriverSupport.GetValueOrDefault() && isASCDriverSupport.HasValue;
                }
            }
        }

        private void SetAssistedScanSettings(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            bool isAssistedScan = false;
            // The && short-circuits, so the driver is queried only when ScanMode is 1. That query
            // calls Close with true, which closes the manager during DoScan's setup.
            isAssistedScan = (bpSettings.ScanMode == 1) && this.IsAssistedScanEnabled(true);
            _dsm.CurrentSettings.AssistedScanMode = isAssistedScan ? TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.AssistedScanMode.ON : TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.AssistedScanMode.OFF;
        }

        private void SetMarkSettings(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            // The set is cleared first so marks from an earlier profile do not remain.
            _dsm.CurrentSettings.MarkSet.Clear();
            // BlankPage is added when either separator is a blank-page separator, and again below
            // when DoMarkBlankPage is set, so both conditions can add it.
            if (((bpSettings.DocSepSett != null) && (bpSettings.DocSepSett.SeparatorType == ProfileSettings.SEPARATOR_TYPE.BLANKPAGE)) || ((bpSettings.BatchSepSett != null) && (bpSettings.BatchSepSett.SeparatorType == ProfileSettings.SEPARATOR_TYPE.BLANKPAGE)))
            {
                _dsm.CurrentSettings.MarkSet.Add(TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.MarkType.BlankPage);
            }
            if (bpSettings.DoMarkAIQC)
            {
                _dsm.CurrentSettings.MarkSet.Add(TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.MarkType.AIQC);
            }
            if (bpSettings.DoMarkBlankPage)
            {
                _dsm.CurrentSettings.MarkSet.Add(TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.MarkType.BlankPage);
            }
            if (bpSettings.DoMarkMultifeed)
            {
                _dsm.CurrentSettings.MarkSet.Add(TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.MarkType.MultiFeed);
            }
        }

        private void SetPachCodeSettings(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            TELDANEX.AlnoRix.Capture.API.Settings.Separator.PatchCodeSepSettings settings;
            _dsm.CurrentSettings.PatchCodeSet.Clear();
            // Patch codes are enabled only when a patch code separator exists and its settings
            // cast succeeds; otherwise the set stays empty and detection is off.
            if (this.GetPatchCodeSettings(bpSettings, out settings) && (settings != null))
            {
                _dsm.CurrentSettings.PatchCodeEnabled = true;
                foreach (ProfileSettings.PATCH_CODE_TYPE patchCodeType in settings.DetectPatchCodeType)
                {
                    // Patch code types without a mapping are added as None.
                    _dsm.CurrentSettings.PatchCodeSet.Add(this.ConvertToTwainPatchCode(patchCodeType));
                }
            }
            else
            {
                _dsm.CurrentSettings.PatchCodeEnabled = false;
            }
        }

        private void SetScanSettings(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, TELDANEX.AlnoRix.Capture.API.Settings.ASCSettings ascSettings, string tempFolder, ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            // Fresh settings come first, because each later step writes into the new Settings
            // object; running them before this call would have their values discarded.
            this.InitScanSettings(ref _dsm);
            this.SetMarkSettings(bpSettings, ref _dsm);
            this.SetTempFileFormat(bpSettings, ref _dsm);
            this.SetPachCodeSettings(bpSettings, ref _dsm);
            this.SetASCReplaceSettings(ascSettings, ref _dsm);
            this.SetAssistedScanSettings(bpSettings, ref _dsm);
            // Page numbering for the scan starts at 1, and pages go to the given temporary folder.
            _dsm.CurrentSettings.StartIndex = 1;
            _dsm.CurrentSettings.FolderName = tempFolder;
            _dsm.CurrentSettings.IsCheckResolution = bpSettings.DoCheckResolution;
            _dsm.CurrentSettings.ASCSetting.IsAfterScanCorrectionEnable = bpSettings.DoAfterScanCorrection;
            // The profile stores the negative flag, so it is inverted here.
            _dsm.CurrentSettings.IsOutErroMsg = !bpSettings.DoNotShowTwainErrorMessage;
        }

        public override void SetSelectedProfile(string profileName, bool isBackToPrevStatus)
        {
            // A malformed profile name throws here, before the manager is touched.
            TELDANEX.AlnoRix.Capture.TWAIN.DriverProfileItem driverProfileItem = this.GetDriverProfileItem(profileName);
            this.dsm.SetSelectedDriverProfile(driverProfileItem, false);
            this.Close(isBackToPrevStatus);
        }

        private void SetTempFileFormat(TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, ref TELDANEX.AlnoRix.Capture.TWAIN.DataSourceManager _dsm)
        {
            // Maps the profile's format to a TWAIN file format and compression. BITMAP, and any
            // format without a case, becomes uncompressed BMP. JPEG becomes JPEG with JPEG
            // compression.
            switch (bpSettings.FileFormat)
            {
                case ProfileSettings.FILE_FORMAT.BITMAP:
                    _dsm.CurrentSettings.FileFormatType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.FileFormatType.BMP;
                    _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.NONE;
                    break;

                case ProfileSettings.FILE_FORMAT.JPEG:
                    _dsm.CurrentSettings.FileFormatType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.FileFormatType.JPEG;
                    _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.JPEG;
                    break;

                case ProfileSettings.FILE_FORMAT.TIFF:
                case ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF:
                    // TIFF or multipage TIFF with JPEG compression is saved as a JPEG file. Any
                    // other compression keeps TIFF and is set by the switch below.
                    if (bpSettings.CompressionType != ProfileSettings.COMPRESSION_TYPE.JPEG)
                    {
                        _dsm.CurrentSettings.FileFormatType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.FileFormatType.TIFF;
                        break;
                    }
                    _dsm.CurrentSettings.FileFormatType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.FileFormatType.JPEG;
                    _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.JPEG;
                    break;

                default:
                    _dsm.CurrentSettings.FileFormatType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.FileFormatType.BMP;
                    _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.NONE;
                    break;
            }
            // Only TIFF reaches this switch; for example, MULTIPAGE_TIFF with G4 gives TIFF with
            // GROUP4, and an unmapped compression falls back to NONE.
            if (_dsm.CurrentSettings.FileFormatType == TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.FileFormatType.TIFF)
            {
                switch (bpSettings.CompressionType)
                {
                    case ProfileSettings.COMPRESSION_TYPE.NONE:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.NONE;
                        break;

                    case ProfileSettings.COMPRESSION_TYPE.G3_1D:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.GROUP31D;
                        break;

                    case ProfileSettings.COMPRESSION_TYPE.G3_2D:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.GROUP32D;
                        break;

                    case ProfileSettings.COMPRESSION_TYPE.G4:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.GROUP4;
                        break;

                    case ProfileSettings.COMPRESSION_TYPE.JPEG:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.JPEG;
                        break;

                    case ProfileSettings.COMPRESSION_TYPE.PACKBITS:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.PACKBITS;
                        break;

                    default:
                        _dsm.CurrentSettings.CompressionType = TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.NONE;
                        break;
                }
            }
            // Quality is copied only for JPEG compression; in other cases JpegQuality keeps the
            // value of the fresh Settings object.
            if (_dsm.CurrentSettings.CompressionType == TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.CompressionType.JPEG)
            {
                _dsm.CurrentSettings.JpegQuality = (int) bpSettings.JPEGQuality;
            }
            // The page name format depends on the final file format, so it has to be set last.
            _dsm.CurrentSettings.FileName = CommonFunc.Instance.GetNewPageNameFormatForScan(_dsm.CurrentSettings.FileFormatType);
        }

        public override void DoScan(TELDANEX.AlnoRix.Capture.API.Batch.BatchInfo.SCAN_MODE scanMode, TELDANEX.AlnoRix.Capture.API.Settings.ProfileSettings bpSettings, string tempFolder, RunWorkerCompletedEventHandler completedEventHandler, TELDANEX.AlnoRix.Capture.API.Settings.ASCSettings ascSettings = null)
        {
            // The busy check comes first, so a running scan keeps its settings and session.
            this.InitTwainWorker(completedEventHandler);
            // Stored before the settings are applied so the worker's error handling sees the
            // profile of this scan.
            this.sett = bpSettings;
            this.SetScanSettings(bpSettings, ascSettings, tempFolder, ref this.dsm);
            // The scan is started on the caller's thread; the worker only waits for it to settle
            // and then checks for errors.
            this.dsm.Scan();
            this.twainWorker.RunWorkerAsync(scanMode);
        }

        private TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType ConvertToTwainPatchCode(ProfileSettings.PATCH_CODE_TYPE type)
        {
            // Each profile patch code type maps to its TWAIN counterpart; any value without a case
            // maps to None.
            switch (type)
            {
                case ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_1:
                    return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.PATCH_CODE1;

                case ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_2:
                    return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.PATCH_CODE2;

                case ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_3:
                    return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.PATCH_CODE3;

                case ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_4:
                    return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.PATCH_CODE4;

                case ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_6:
                    return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.PATCH_CODE6;

                case ProfileSettings.PATCH_CODE_TYPE.PATCHCODE_TYPE_T:
                    return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.PATCH_T;
            }
            return TELDANEX.AlnoRix.Capture.TWAIN.TwainConstants.PatchCodeType.None;
        }

        /// <summary>
        /// Runs on the worker thread. Any exception thrown here reaches the completed handler
        /// through RunWorkerCompletedEventArgs.Error, so a return without throwing means success to
        /// the caller.
        /// </summary>
        private void twainWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BatchInfo.SCAN_MODE scanMode = BatchInfo.SCAN_MODE.NONE;
            bool isOverMaxPages = false;
            bool isPageScanErr = false;
            try
            {
                // The boxed SCAN_MODE is turned back into the enum through its name; a null or
                // unparsable argument becomes NONE.
                if ((e.Argument == null) || !Enum.TryParse<BatchInfo.SCAN_MODE>(e.Argument.ToString(), out scanMode))
                {
                    scanMode = BatchInfo.SCAN_MODE.NONE;
                }
                // Polls every 100 ms until the manager stops waiting; there is no timeout.
                while (this.dsm.IsWaiting())
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(100.0));
                }
                // Only when scanMode is not the enum's zero value and a completion callback is
                // registered does the worker also poll, every 100 ms, until saving is reported
                // complete.
                if ((scanMode != default(BatchInfo.SCAN_MODE)) && (this.isAfterScanSaveCompleted != null))
                {
                    while (!this.isAfterScanSaveCompleted())
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(100.0));
                    }
                }
                // An exception captured by the manager during its events is rethrown here so it
                // reaches the catch block.
                if (this.dsm.EventException != null)
                {
                    throw this.dsm.EventException;
                }
                if ((this.isOverMaxDisplayablePages != null) && this.isOverMaxDisplayablePages())
                {
                    isOverMaxPages = true;
                    // Raised with detail code 12, the same code the catch block assigns when the
                    // page limit is exceeded.
                    throw PSCException.GetPSCEx(PSCException.GetScanCancelErr(scanMode), 12, new string[0]);
                }
                PSCException cause = null;
                // The callback supplies the page scan error itself, which is rethrown as is.
                if ((this.isExistErrInPageScan != null) && this.isExistErrInPageScan(out cause))
                {
                    isPageScanErr = true;
                    throw cause;
                }
            }
            catch (Exception exception)
            {
                // Every exception, including the PSCExceptions thrown above, is rewrapped with
                // this method, the scan mode and the stored profile.
                PSCException pscEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), exception, scanMode, this.sett, 0, 0, new string[0]);
                // A wrapped exception whose DetailErrCode is 1 is swallowed, so the worker ends as
                // a success.
                if (pscEx.DetailErrCode != 1)
                {
                    // The page limit is checked again here because the failure may have come from
                    // an earlier step, before the limit check ran.
                    if (isOverMaxPages || ((this.isOverMaxDisplayablePages != null) && this.isOverMaxDisplayablePages()))
                    {
                        pscEx.DetailErrCode = 12;
                    }
                    PSCException pageScanEx = null;
                    // An error reported by the page scan callback replaces the wrapped exception,
                    // unless that error was already the one thrown.
                    if (!isPageScanErr && ((this.isExistErrInPageScan != null) && this.isExistErrInPageScan(out pageScanEx)))
                    {
                        pscEx = pageScanEx;
                    }
                    throw pscEx;
                }
            }
        }
    }
}
