/*
 * Applies the current document type and suspended job settings to the shared batch profile, starts
 * batch scans, and derives per-stream page groups, counters and pixel types from the scanned
 * batch. ResetBatchProfileInfo calls SetScanSettingsInfo first and then layers separation, field,
 * file-format, naming, continue-scan and ASC settings onto the same PermanetBatchProfile.
 * ConfigScan queues a scan onto the main window dispatcher, and that queued work calls BatchScan,
 * which can retry once on another scanner port for TWAIN. The three-stream helpers walk streams in
 * index order 0 to 2 (SHARP1 to SHARP3). Their lists therefore line up by position.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Threading;
    using TELDANEX.AlnoRix.Capture.API.Batch;
    using TELDANEX.AlnoRix.Capture.API.Settings;
    using TELDANEX.AlnoRix.Capture.API.Util;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using PixelTypeInfo = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PixelTypeInfo;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
    using System.Diagnostics;

    /// <summary>
    /// ScanServiceImplementation
    /// </summary>
    public partial class ScanImplementation : IScan
    {
        #region private methods

        /// <summary>
        /// Set scan settings info and load profile
        /// </summary>
        private void SetScanSettingsInfo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The whole step is skipped for images coming from the scan view. It is also
                // skipped once bIsSetSelectedSettingFile is true, so repeated calls apply the
                // profile only once. No method here clears that flag.
                if (!m_isImageFromScanView && !bIsSetSelectedSettingFile)
                {
                    // For a TWAIN driver with the current-setting choice, the fixed profile name
                    // "000 : Current Setting" is selected instead of the bean's stored selection.
                    // Every other driver or selection passes m_strProfileSelected through
                    // unchanged.
                    if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN
                       && CurrentDocumentTypeBean.m_strProfileSelected.Equals(PermanetStrings.CurrentSetting))
                    {
                        PermanetBatchProfile.SetSelectedProfile("000 : Current Setting");
                    }
                    else
                    {
                        PermanetBatchProfile.SetSelectedProfile(CurrentDocumentTypeBean.m_strProfileSelected);
                    }

                    // The suspended job's release settings are converted into an API settings
                    // object, and the continue-scan mode is written into it. Only after that is it
                    // pushed into the profile, so the profile receives the adjusted object.
                    ScanSettingsInfo newSettingInfo = ProcFunc.ConvertScanSettingInfoToAPI(CurrentSuspendJobBean.m_ReleaseSettingsInfo);
                    SetScanContinueScan(newSettingInfo, CurrentDocumentTypeBean.m_DriverContinueScan);

                    // The settings object is passed by ref, so the profile call may replace it.
                    // The two flags are passed as false and true.
                    PermanetBatchProfile.SetScanSettingsInfo(ref newSettingInfo, false, true);
                    // The flag is set only after every earlier step succeeded. If one of them
                    // throws, the flag stays false and the next call tries the whole selection
                    // again.
                    bIsSetSelectedSettingFile = true;
                }
            }
            catch (PSCException error)
            {
                // Only PSCException is logged here and rethrown with its original stack. Other
                // exception types pass through unlogged, while the finally block still writes the
                // End trace.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to SetScanSettingsInfo", error));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Reset batch profile info
        /// </summary>
        private void ResetBatchProfileInfo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Scan-view images leave the batch profile untouched; every setting below applies
                // only to scanner input.
                if (!m_isImageFromScanView)
                {
                    // Profile selection and scan settings are applied first. The separation,
                    // field, format and naming settings below then write onto the profile that
                    // this call selected.
                    SetScanSettingsInfo();

                    // バッチプロファイルの区切り設定
                    ProcFunc.SetBatchProfileSeparation(this.CurrentDocumentTypeBean, this.PermanetBatchProfile, false, true);

                    // バッチプロファイルのフィールド設定
                    ProcFunc.SetBatchProfileFieldsSettings(this.CurrentDocumentTypeBean, this.PermanetBatchProfile);

                    ProcFunc.SetBatchProfileFileFormat(PermanetBatchProfile, this.CurrentSuspendJobBean);

                    // The name schema is rebuilt from GetInitalNameRule with the arguments ONE,
                    // false and 4 on every reset.
                    this.PermanetBatchProfile.NameSchema = this.GetInitalNameRule(UtilityProc.ONE, false, 4);
                    // Continuous scanning is enabled only for flatbed paper supply combined with
                    // driver-side continue mode. Every other combination explicitly sets false, so
                    // a true value left by an earlier job does not carry over.
                    if (CurrentSuspendJobBean.m_ReleaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.FLATBED
                        && CurrentDocumentTypeBean.m_DriverContinueScan == DocumentTypeBean.CONTINUE_SCAN_MODE.DRIVER)
                    {
                        this.PermanetBatchProfile.DoScanContinue = true;
                    }
                    else
                    {
                        this.PermanetBatchProfile.DoScanContinue = false;
                    }

                    // バッチプロファイルのASC設定
                    ProcFunc.SetBatchProfileASC(CurrentSuspendJobBean.m_ReleaseSettingsInfo, CurrentSuspendJobBean.m_bAfterScanCorrection, PermanetBatchProfile);
                }
            }
            catch (PSCException error)
            {
                // PSCException failures from any of the setters are logged under this method's
                // name and rethrown unchanged.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ResetBatchProfileInfo", error));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Check jpg ,tif file also must different value
        /// </summary>
        /// <param name="imageFullPath">string[] imageFullPath</param>
        /// <param name="processType">int processType</param>
        private void CheckFile(string[] imageFullPath, DocumentTypeBean.FILE_PROCESS_TYPE processType)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The process-type enum is passed to the batch API as its underlying int value.
                this.PermanetBatch.CheckFile(imageFullPath, (int)processType);
            }
            catch (Exception error)
            {
                // Every exception type is logged before it is rethrown to the caller.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to CheckFile", error));
                throw error;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// config scan
        /// </summary>
        /// <param name = "documentTypeBean">DocumentTypeBean documentTypeBean</param>
        private void ConfigScan(DocumentTypeBean documentTypeBean)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The callback channel is set on the calling thread before the work is queued.
            // BeginInvoke returns at once, so ConfigScan finishes before the scan starts on the
            // dispatcher thread.
            SetCallBackChannel();
            App.mainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The page-scan exception flag is cleared at the start of each configuration scan.
                this.isPageScanHasEx = false;
                PSCProcException pscEx = null;
                // The profile is reset for the new document type before that type becomes
                // CurrentDocumentTypeBean. This call runs outside the try below, so a failure here
                // is not converted into a PSCProcException.
                this.ResetBatchProfileForConfigScan(documentTypeBean);

                this.CurrentDocumentTypeBean = documentTypeBean;
                this.m_IsConfigJobScan = true;
                // The job work folder for the document type's XML name is created here. The "Temp"
                // subfolder is only combined into a path and handed to BatchScan; it is not
                // created at this point.
                string imagePath = GetJobWorkFolder(true, documentTypeBean.m_strDocumentTypeXmlName);
                ProcFunc.CreateDir(imagePath);

                string tempFolder = Path.Combine(imagePath, "Temp");

                try
                {
                    // The main window stays topmost while scanning. This method turns it back off
                    // only on the failure path.
                    this.MainWin.Topmost = true;
                    ProcFunc.SetBatchProfileFileFormat(this.PermanetBatchProfile, this.CurrentDocumentTypeBean);
                    // Thumbnails are not created for configuration scans. Successful completion
                    // arrives through the completion callback that BatchScan registers.
                    this.BatchScan(tempFolder, this.PermanetBatch, this.PermanetBatchProfile, false);
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ConfigScan", ex));
                    // Any exception is logged and wrapped as a PSCProcException with code 10033
                    // via GetPSCProcEx, so the dispatcher work never throws.
                    pscEx = ProcFunc.GetPSCProcEx(ex, 10033);
                }

                // A non-null pscEx marks a failed start. The window's topmost state is cleared and
                // DoAfterOperation receives the error. On success nothing more happens here.
                if (pscEx != null)
                {
                    this.MainWin.Topmost = false;
                    this.DoAfterOperation(pscEx, null);
                }

                // This End trace runs when the dispatcher executes the queued work, not when
                // ConfigScan returns.
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }),
            DispatcherPriority.Normal,
            null);
        }

        /// <summary>
        /// BatchScan
        /// </summary>
        /// <param name = "tempFolder">Temp folder scanning batch.</param>
        /// <param name="batchInfo">the Batch Info</param>
        /// <param name="batchProfile">the Batch Profile</param>
        /// <param name="doCreateThumbnail">Do create thumbnail.</param>
        private void BatchScan(string tempFolder, BatchInfo batchInfo, ProfileSettings batchProfile, bool doCreateThumbnail = true)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // ライセンスによるチェック
                ProcFunc.CheckScannerByLicense(this.PermanetBatchProfile.ScannerName, this.PermanetBatchProfile, this.PermanetReadOnlySettings);

                // twainBatchScan_RunWorkerCompleted is registered as the completion callback.
                // GetThumbnailFactor is evaluated on each attempt.
                batchInfo.BatchScan(tempFolder, batchProfile, GetThumbnailFactor(), doCreateThumbnail, this.twainBatchScan_RunWorkerCompleted);
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Faults carrying a PSCProcException get error code 1115 written into their detail
                // and are rethrown. This clause comes before the PSCException clause, so these
                // faults are never retried.
                ex.Detail.ErrorCode = 1115;
                throw ex;
            }
            catch (PSCException ex)
            {
                // A retry happens only when all three conditions hold: the driver is TWAIN, the
                // error code is 1115 or 2024, and ChangeScannerPort reports success. For example,
                // a TWAIN scan failing with 2024 after a successful port change runs BatchScan
                // once more with identical arguments. Every other case logs the error and rethrows
                // the original exception.
                if (batchProfile.DriverType == ProfileSettings.DRIVER_TYPE.TWAIN)
                {
                    if (ex.ErrCode == 1115 || ex.ErrCode == 2024)
                    {
                        if (ProcFunc.ChangeScannerPort(batchProfile, this.PermanetReadOnlySettings, true, true))
                        {
                            try
                            {
                                // The retry runs inside the catch block. If it fails, the outer
                                // PSCException clause does not catch it again, so at most two
                                // attempts are made.
                                batchInfo.BatchScan(tempFolder, batchProfile, GetThumbnailFactor(), doCreateThumbnail, this.twainBatchScan_RunWorkerCompleted);
                            }
                            catch (Exception error)
                            {
                                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to BatchScan", error));
                                // A failed retry is logged and its own exception is rethrown, not
                                // the first one.
                                throw;
                            }
                        }
                        else
                        {
                            LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to BatchScan", ex));
                            // The port change reported no success, so the original 1115 or 2024
                            // error is logged and rethrown without another attempt.
                            throw;
                        }
                    }
                    else
                    {
                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to BatchScan", ex));
                        throw;
                    }
                }
                else
                {
                    LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to BatchScan", ex));
                    throw;
                }
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Check Is ScanBatch Folder Using Printer
        /// </summary>
        /// <param name="batchFolderAndImprinter">the Batch Folder And Imprinter</param>
        /// <param name="switchByCodeSheetMode">switch By Code Sheet Mode</param>
        /// <returns>The result.</returns>
        private bool IsScanBatchFolderUsingPrinter(BatchFolderAndImprinter batchFolderAndImprinter, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Returns true only when the code-sheet mode is not AUTOCOLOR_DETECT_STYLE, the
                // imprinter is linked, the batch folder is used, and page-counter printing is off.
                // For example, all three link and folder flags on with m_bPrintPageCounter true
                // gives false.
                return switchByCodeSheetMode != DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE
                        && batchFolderAndImprinter.m_bLinkUpWithPrinter && batchFolderAndImprinter.m_bUseBatchFolder && !batchFolderAndImprinter.m_bPrintPageCounter;
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsScanBatchFolderUsingPrinter", error));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Returns only the batch-folder flag, ignoring the printer link, the page-counter printing
        /// flag and the code-sheet mode. Any exception is logged and rethrown.
        /// </summary>
        private bool IsScanBatchFolder(BatchFolderAndImprinter batchFolderAndImprinter)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                return batchFolderAndImprinter.m_bUseBatchFolder;
            }
            catch (Exception error)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to IsScanBatchFolderUsingPrinter", error));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Get Pixel List From PageInfo
        /// </summary>
        /// <param name="documentTypeBean">document Type Bean</param>
        /// <param name="suspendJobBean">suspend Job Bean</param>
        /// <param name="isImageFromScanView">is Image From Scan View</param>
        /// <param name="listDocAndPageCounter">list Doc And Page Counter</param>
        /// <returns>The result</returns>
        private Dictionary<DocumentTypeBean.SHARP_TYPE, List<int>> GetPixelListFromPageInfo(
            DocumentTypeBean documentTypeBean,
            SuspendJobBean suspendJobBean,
            bool isImageFromScanView,
            ref List<int[]> listDocAndPageCounter)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // All three stream keys are seeded up front, so the indexer at the end of the page
                // loop finds a list for every stream value from 1 to 3.
                Dictionary<DocumentTypeBean.SHARP_TYPE, List<int>> dicSharpTypeIndex = new Dictionary<DocumentTypeBean.SHARP_TYPE, List<int>>();
                dicSharpTypeIndex.Add(DocumentTypeBean.SHARP_TYPE.SHARP1, new List<int>());
                dicSharpTypeIndex.Add(DocumentTypeBean.SHARP_TYPE.SHARP2, new List<int>());
                dicSharpTypeIndex.Add(DocumentTypeBean.SHARP_TYPE.SHARP3, new List<int>());

                // Scan-view images read release settings and code-sheet mode from the document
                // type. Other scans read them from the suspended job. GetSwitchByCodeSheetMode
                // then combines both values into the mode in effect.
                ReleaseSettingsInfo releaseSettingsInfo = isImageFromScanView ? documentTypeBean.ReleaseSettingsInfo : suspendJobBean.m_ReleaseSettingsInfo;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = isImageFromScanView ? documentTypeBean.m_SwitchByCodeSheetMode : suspendJobBean.m_SwitchByCodeSheetMode;
                DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE currentSwitchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(releaseSettingsInfo, switchByCodeSheetMode);

                // counterList holds one page count per stream, by zero-based stream index. These
                // counts feed the page counters below.
                int[] counterList = new int[3];
                int pageCount = this.GetPageCount();
                TELDANEX.AlnoRix.Capture.API.Batch.PageInfo pageInfo = null;
                for (int i = 0; i < pageCount; i++)
                {
                    pageInfo = this.PermanetBatch.GetPageInfo(i);
                    // The walk stops at the first page without info, so later pages are neither
                    // grouped nor counted.
                    if (pageInfo == null)
                    {
                        break;
                    }

                    int pixelType = 1;
                    // In auto-color mode the stream comes from the page's bit depth: up to 1 bit
                    // gives stream 1, up to 8 bits gives stream 2, and anything deeper gives
                    // stream 3. For example, BitCount 24 gives 3. In every other mode the page's
                    // own StreamCounter is used directly.
                    if (currentSwitchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                    {
                        if (pageInfo.BitCount <= 1)
                        {
                            pixelType = 1;
                        }
                        else if (pageInfo.BitCount <= 8)
                        {
                            pixelType = 2;
                        }
                        else
                        {
                            pixelType = 3;
                        }
                    }
                    else
                    {
                        pixelType = pageInfo.StreamCounter;
                    }

                    // The stream number must be between 1 and 3. Any other value makes this index
                    // throw, and the catch turns that into the 1121 exception.
                    counterList[pixelType - 1]++;
                    DocumentTypeBean.SHARP_TYPE sharpType;
                    // The zero-based stream number is parsed as the enum's underlying value. The
                    // dictionary lookup then needs it to match one of the three seeded keys.
                    Enum.TryParse(string.Format("{0}", pixelType - 1), out sharpType);
                    dicSharpTypeIndex[sharpType].Add(i);
                }

                // The caller's list is replaced by a new one. It gets one entry only for each
                // stream whose output folder is used, so a skipped stream shifts later entries to
                // lower positions.
                listDocAndPageCounter = new List<int[]>();
                // The batch's document separation count is read only when a document counter first
                // needs it. It is read again while it is still zero or below.
                int tempDocumentCounter = 0;

                for (int i = 0; i < 3; i++)
                {
                    // The destination's folder and schema list must hold at least three entries,
                    // one per stream.
                    Destination destination = documentTypeBean.DestinationSettings;
                    FolderAndNameSchema folderAndSchemaSettings = destination.m_FolderAndSchemaSettingList[i];

                    if (folderAndSchemaSettings.m_bUseOutputFolder)
                    {
                        int[] docAndPageCounter = new int[2];

                        // When releasing to print with a fixed name, both counters stay 0 for this
                        // stream.
                        if (!(documentTypeBean.DestinationSettings.m_ReleaseTo == DocumentTypeBean.LINKING_TYPE.PRINT
                            && documentTypeBean.DestinationSettings.m_bUseFixedNameChecked))
                        {
                            // A document counter is computed only when the image file name
                            // contains "Document Counter", document update is on, and the redo
                            // info for this stream still holds -1 in its first slot.
                            if (CommonFunc.Contains(folderAndSchemaSettings.m_strImageFileName, "Document Counter")
                                && folderAndSchemaSettings.m_bUpdateDocument
                                && suspendJobBean.m_RedoInfo.SharpTypeCount[i][UtilityProc.ZERO] == UtilityProc.MINUS_ONE)
                            {
                                if (tempDocumentCounter <= UtilityProc.ZERO)
                                {
                                    tempDocumentCounter = this.PermanetBatch.DocSepCount;
                                }

                                // The start value plus the separation count gives the next
                                // document number. For example, start 100 with 5 separations gives
                                // 105. Any result above 2,000,000,000 wraps to 1.
                                docAndPageCounter[UtilityProc.ZERO] = folderAndSchemaSettings.m_iDocStartValue + tempDocumentCounter;
                                if (docAndPageCounter[UtilityProc.ZERO] > 2000000000)
                                {
                                    docAndPageCounter[UtilityProc.ZERO] = UtilityProc.ONE;
                                }
                            }

                            // The page counter follows the same rule with "Page Counter" and the
                            // same redo check. It starts from the folder's own update, digits-fix
                            // and minimum-digit settings.
                            if (CommonFunc.Contains(folderAndSchemaSettings.m_strImageFileName, "Page Counter") && suspendJobBean.m_RedoInfo.SharpTypeCount[i][UtilityProc.ZERO] == UtilityProc.MINUS_ONE)
                            {
                                bool canUpdatePC = folderAndSchemaSettings.m_bUpdatePage;
                                bool canUpdatePCDigitsFix = folderAndSchemaSettings.m_bDigitsFix;
                                int pageMinDigit = folderAndSchemaSettings.m_iPcMinDigit;

                                // using printer without using fixed settings, update the settings from the printer setting
                                if (i == UtilityProc.ZERO)
                                {
                                    BatchFolderAndImprinter batchFolderAndImprinter = destination.m_BatchFolderAndImprinter;

                                    bool isUsingPrinter = this.IsScanBatchFolderUsingPrinter(batchFolderAndImprinter, currentSwitchByCodeSheetMode);
                                    // Scan-view images work out printer use from the imprinter
                                    // settings and code-sheet mode. Other scans use the flag
                                    // stored on the suspended job.
                                    bool getPCSettingFromPrinter = isImageFromScanView ? isUsingPrinter : suspendJobBean.m_BatchFolderWithPrinter;
                                    if (getPCSettingFromPrinter)
                                    {
                                        bool param1 = false;
                                        bool param2 = false;
                                        CommonFunc.PAGECOUNTER_FIX_PROCESS procFix = CommonFunc.PAGECOUNTER_FIX_PROCESS.NONE;
                                        NameRule nameRule = new NameRule();
                                        nameRule.IsPcStartingValueAutoUpdate = canUpdatePC;
                                        nameRule.IsPcStartingValueDigitsFix = canUpdatePCDigitsFix;
                                        nameRule.PageMinDigit = pageMinDigit;
                                        // Only the adjusted auto-update, digits-fix and
                                        // minimum-digit values are used afterwards. The other ref
                                        // results are discarded.
                                        this.CurrentDocTypeBeanImplementation.ChangeFileNameOrNameSchema(
                                            ref nameRule,
                                            folderAndSchemaSettings.m_iPageStartValue,
                                            folderAndSchemaSettings.m_iPcMinDigit,
                                            false,
                                            false,
                                            false,
                                            ref param1,
                                            ref param2,
                                            ref procFix);
                                        // The possibly adjusted values are copied back, and they
                                        // replace the folder's own settings for the calculation
                                        // below.
                                        canUpdatePC = nameRule.IsPcStartingValueAutoUpdate;
                                        canUpdatePCDigitsFix = nameRule.IsPcStartingValueDigitsFix;
                                        pageMinDigit = nameRule.PageMinDigit;
                                    }
                                }

                                if (canUpdatePC)
                                {
                                    // The next page number is the start value plus the pages
                                    // counted for this stream. For example, start 1 with 7 pages
                                    // gives 8. Any result above 2,000,000,000 wraps to 1.
                                    docAndPageCounter[UtilityProc.ONE] = folderAndSchemaSettings.m_iPageStartValue + counterList[i];
                                    if (docAndPageCounter[UtilityProc.ONE] > 2000000000)
                                    {
                                        docAndPageCounter[UtilityProc.ONE] = UtilityProc.ONE;
                                    }

                                    if (canUpdatePCDigitsFix)
                                    {
                                        // With digits fix on, the number goes through
                                        // GetDigitsFixPageIndex using the minimum digit count. A
                                        // result of 0 is replaced by 1.
                                        docAndPageCounter[UtilityProc.ONE] = ProcFunc.GetDigitsFixPageIndex(docAndPageCounter[UtilityProc.ONE], pageMinDigit);

                                        if (docAndPageCounter[UtilityProc.ONE] == UtilityProc.ZERO)
                                        {
                                            docAndPageCounter[UtilityProc.ONE] = UtilityProc.ONE;
                                        }
                                    }
                                }
                            }
                        }

                        LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Updated Counter::DocumentCounter: {0}; PageCounter: {1}", docAndPageCounter[UtilityProc.ZERO], docAndPageCounter[UtilityProc.ONE]));
                        // Streams that skipped the counter blocks still add an entry, holding 0
                        // for both values.
                        listDocAndPageCounter.Add(docAndPageCounter);
                    }
                }

                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
                return dicSharpTypeIndex;
            }
            catch (Exception)
            {
                // Any failure, including a bad stream index, is replaced by a plain Exception
                // whose message is "1121". The original exception is neither logged nor kept, and
                // the End trace is written only on success.
                LoggerPSC.Default.Error(string.Format("Failed to GetPixelListFromPageInfo.ErrorCode:{0}", 1121));
                throw new Exception(1121.ToString());
            }
        }

        /// <summary>
        /// Get Pixel Types
        /// </summary>
        /// <param name="suspendJobBean">suspend Job Bean</param>
        /// <param name="lstFileFormat">lst File Format</param>
        /// <param name="lstCompressionType">lst Compression Type</param>
        /// <param name="lstPixelTypeKind">lst Pixel Type Kind</param>
        private void GetPixelTypes(SuspendJobBean suspendJobBean, out List<DocumentTypeBean.FILE_FORMAT?> lstFileFormat, out List<DocumentTypeBean.COMPRESSION_TYPE?> lstCompressionType, out List<DocumentTypeBean.PIXEL_TYPE_KIND?> lstPixelTypeKind)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ReleaseSettingsInfo releaseSettingInfo = suspendJobBean.m_ReleaseSettingsInfo;
                List<PixelTypeInfo> releaseSettingsInfoList = releaseSettingInfo.ReleaseSettingsInfoList;
                lstPixelTypeKind = new List<DocumentTypeBean.PIXEL_TYPE_KIND?>();
                lstFileFormat = new List<DocumentTypeBean.FILE_FORMAT?>();
                lstCompressionType = new List<DocumentTypeBean.COMPRESSION_TYPE?>();

                // Stream presence here comes from the job's schema info dictionary, not from the
                // output-folder flags used by the document-type overload.
                Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> dicSchemaInfo = suspendJobBean.m_DicSchemaInfo;
                for (int i = 0; i < 3; i++)
                {
                    DocumentTypeBean.SHARP_TYPE sharpType;
                    // The loop index is parsed as the SHARP_TYPE underlying value, so index 0
                    // looks up the key with value 0.
                    Enum.TryParse(i.ToString(), out sharpType);
                    SchemaInfo schemaInfo;
                    // A stream missing from the dictionary adds null to all three lists. Each list
                    // therefore always ends with exactly three entries, indexed by stream.
                    if (dicSchemaInfo.TryGetValue(sharpType, out schemaInfo))
                    {
                        lstFileFormat.Add(schemaInfo.m_OutputFileType);
                        lstCompressionType.Add(schemaInfo.m_CompressionType);
                        // For i from 0 to 2, this expression gives stream numbers 1 to 3, the same
                        // as i + 1.
                        int streamCounter = i % 3 + 1;
                        lstPixelTypeKind.Add(this.GetPixelTypeKind(releaseSettingsInfoList, streamCounter, suspendJobBean.m_SwitchByCodeSheetMode));
                    }
                    else
                    {
                        lstFileFormat.Add(null);
                        lstCompressionType.Add(null);
                        lstPixelTypeKind.Add(null);
                    }
                }
            }
            catch
            {
                // Any failure, such as a null job or settings list, is replaced by a plain "1121"
                // exception. The out lists are then not returned to the caller.
                LoggerPSC.Default.Error(string.Format("Failed to Get releaseSettingInfo.ErrorCode:{0}", 1121));
                throw new Exception(1121.ToString());
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Get PixelTypes
        /// </summary>
        /// <param name="documentTypeBean">document Type Bean</param>
        /// <param name="lstFileFormat">lst File Format</param>
        /// <param name="lstCompressionType">lst Compression Type</param>
        /// <param name="lstPixelTypeKind">lst Pixel Type Kind</param>
        private void GetPixelTypes(DocumentTypeBean documentTypeBean, out List<DocumentTypeBean.FILE_FORMAT?> lstFileFormat, out List<DocumentTypeBean.COMPRESSION_TYPE?> lstCompressionType, out List<DocumentTypeBean.PIXEL_TYPE_KIND?> lstPixelTypeKind)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                ReleaseSettingsInfo releaseSettingInfo = documentTypeBean.ReleaseSettingsInfo;
                List<PixelTypeInfo> releaseSettingsInfoList = releaseSettingInfo.ReleaseSettingsInfoList;
                lstPixelTypeKind = new List<DocumentTypeBean.PIXEL_TYPE_KIND?>();
                lstFileFormat = new List<DocumentTypeBean.FILE_FORMAT?>();
                lstCompressionType = new List<DocumentTypeBean.COMPRESSION_TYPE?>();

                // For the document type, a stream counts as present when its output folder is
                // used. Unused streams add null to all three lists, keeping them aligned by stream
                // index.
                for (int i = 0; i < 3; i++)
                {
                    FolderAndNameSchema folderAndSchemaSettings = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i];

                    if (folderAndSchemaSettings.m_bUseOutputFolder)
                    {
                        lstFileFormat.Add(folderAndSchemaSettings.m_OutputFileType);
                        lstCompressionType.Add(folderAndSchemaSettings.m_CompressionType);
                        // The 1-based stream number matches the numbering GetPixelListFromPageInfo
                        // uses for pages.
                        int streamCounter = i + 1;
                        lstPixelTypeKind.Add(this.GetPixelTypeKind(releaseSettingsInfoList, streamCounter, documentTypeBean.m_SwitchByCodeSheetMode));
                    }
                    else
                    {
                        lstFileFormat.Add(null);
                        lstCompressionType.Add(null);
                        lstPixelTypeKind.Add(null);
                    }
                }
            }
            catch
            {
                // Failures are reported the same way as in the suspended-job overload, with a
                // plain "1121" exception.
                LoggerPSC.Default.Error(string.Format("Failed to Get releaseSettingInfo.ErrorCode:{0}", 1121));
                throw new Exception(1121.ToString());
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Get PixelTypeKind
        /// </summary>
        /// <param name = "releaseSettingsInfoList">pixel type info list of the release settings</param>
        /// <param name = "streamCounter">stream Counter</param>
        /// <param name = "switchByCodeSheetMode">switch By Code Sheet Mode</param>
        /// <returns>PixelTypeKind.</returns>
        private DocumentTypeBean.PIXEL_TYPE_KIND? GetPixelTypeKind(List<PixelTypeInfo> releaseSettingsInfoList, int streamCounter, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            DocumentTypeBean.PIXEL_TYPE_KIND? pixelType = null;
            // With more than one pixel type entry, front and back sides are resolved separately
            // and then combined. If one side has no value, the other side's value is used. If both
            // sides match, that kind is used. If both have values but differ, the result is GRAY8.
            if (releaseSettingsInfoList.Count > 1)
            {
                DocumentTypeBean.PIXEL_TYPE_KIND? cpp = this.GetPixelTypeKind(releaseSettingsInfoList, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.PAGE_SIDE.FRONT_SIDE, streamCounter, switchByCodeSheetMode);
                DocumentTypeBean.PIXEL_TYPE_KIND? rpp = this.GetPixelTypeKind(releaseSettingsInfoList, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.PAGE_SIDE.BACK_SIDE, streamCounter, switchByCodeSheetMode);
                if (!cpp.HasValue)
                {
                    pixelType = rpp;
                }
                else if (!rpp.HasValue)
                {
                    pixelType = cpp;
                }
                else if (rpp == cpp)
                {
                    pixelType = cpp;
                }
                else
                {
                    pixelType = DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8;
                }
            }
            else
            {
                // With one entry or none, only the front side decides the pixel type kind.
                pixelType = this.GetPixelTypeKind(releaseSettingsInfoList, TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PageInfo.PAGE_SIDE.FRONT_SIDE, streamCounter, switchByCodeSheetMode);
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return pixelType;
        }
        #endregion
    }
}
