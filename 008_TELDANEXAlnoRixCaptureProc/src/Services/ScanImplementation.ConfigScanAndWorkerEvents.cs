/*
 * Prepares scanner and batch-profile settings for configuration scans and ordinary batch scans,
 * and handles the completion of each background scan worker. GotoBatch and ReviewBeginInvoke queue
 * their work on the main window's dispatcher. Each path ends in DoAfterOperation, which receives
 * any wrapped exception and a dictionary of result values. For a profile-driven scan, the profile
 * must be selected with SetSelectedProfile before SetScanSettingsInfo applies the settings. The
 * replace-scan handler keeps its progress in replaceScanArgs and starts the next ReplaceScan
 * itself until the last page index is reached or an error occurs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TELDANEX.AlnoRix.Capture.API;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.DetectProc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Windows.Forms;
using TELDANEX.AlnoRix.Capture.API.Util;
using AppKeys = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using Bean = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using Cmn = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Xaml;
using System.Windows;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    public partial class ScanImplementation : IScan
    {
        /// <summary>
        /// Builds the scanner settings for a configuration scan. Each entry's pixel type is
        /// resolved to a concrete kind, and the result is converted to the API settings type. The
        /// caller's ReleaseSettingsInfo is not touched; the work is done on a new instance built
        /// from it.
        /// </summary>
        private ScanSettingsInfo GetConfigScanSettingsInfo(ReleaseSettingsInfo srcReleaseSettingsInfo, DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            ReleaseSettingsInfo currReleaseSettingsInfo = new ReleaseSettingsInfo(srcReleaseSettingsInfo);

            // Only AUTOCOLOR_DETECT and SWITCH_BY_CODE_SHEET are rewritten. COLOR24, GRAY8, BIN
            // and PAPER_LENGTH_JUDGE pass through unchanged, and any other value also falls
            // through the switch untouched.
            foreach (var info in currReleaseSettingsInfo.ReleaseSettingsInfoList)
            {
                switch (info.PixcelTypeKind)
                {
                    case DocumentTypeBean.PIXEL_TYPE_KIND.AUTOCOLOR_DETECT:
                        // Auto colour detection is replaced by the entry's first
                        // OutPutFileInfoList element, so that list needs at least one entry here.
                        info.PixcelTypeKind = info.OutPutFileInfoList[0];
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET:
                        {
                            // With AUTOCOLOR_DETECT_STYLE the code-sheet switch behaves like auto
                            // detection and takes the first output entry. Any other mode forces
                            // 24-bit colour.
                            if (switchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE)
                            {
                                // binary
                                info.PixcelTypeKind = info.OutPutFileInfoList[0];
                            }
                            else
                            {
                                // color
                                info.PixcelTypeKind = DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24;
                            }
                        }
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                        // do nothing
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                        // do nothing
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                        // do nothing
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE:
                        // do nothing
                        break;
                }
            }

            // The conversion receives the rewritten copy, so the scan never sees the unresolved
            // AUTOCOLOR_DETECT or SWITCH_BY_CODE_SHEET kinds.
            return ProcFunc.ConvertScanSettingInfoToAPI(currReleaseSettingsInfo);
        }


        //[BIP調整]
        //「設定ファイルで読み込んだプロファイル名」変更に伴うコンフィグスキャン用の設定変更の修正
        private void ResetBatchProfileForConfigScan(DocumentTypeBean documentTypeBean)
        {
            // [Reset BatchProfile]
            // Configフォルダをリリース先のフォルダに。
            NameRuleItem nameRuleItemWork = new NameRuleItem();
            // The folder rule becomes a single fixed STRING item: the profile folder joined with a
            // constant subfolder name. Any folder rules already on the profile are dropped by the
            // Clear that follows.
            nameRuleItemWork.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
            ((List<object>)nameRuleItemWork.ParaList).Add(
                    System.IO.Path.Combine(CommonFunc.GetProfileFolder(PermanetSettings, PermanetReadOnlySettings),
                    "AlnoRixCaptureConfig")
                );
            PermanetBatchProfile.FolderNameItemList.Clear();
            PermanetBatchProfile.FolderNameItemList.Add(nameRuleItemWork);

            // 名称はConfigImg[日時]。
            string strar = "ConfigImg" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            // File names become the fixed prefix plus an 18-digit timestamp (yyyyMMddHHmmssffff)
            // followed by a page counter. The counter has PageMinDigit 4 and starts at 1, so the
            // first page carries counter value 1.
            NameRule nameRule = new NameRule();
            nameRule.PageMinDigit = 4;
            nameRule.PageStartingValue = 1;
            // Keeping the starting value fixed means each configuration scan restarts its page
            // counter at 1 rather than continuing from a stored value.
            nameRule.IsPcStartingValueAutoUpdate = false; // do not update page starting value
            NameRuleItem nameruleitem1 = new NameRuleItem();
            nameruleitem1.RuleItem = ProfileSettings.NAME_RULE_ITEM.STRING;
            ((List<object>)nameruleitem1.ParaList).Add(strar);
            NameRuleItem nameruleitem2 = new NameRuleItem();
            nameruleitem2.RuleItem = ProfileSettings.NAME_RULE_ITEM.PAGE_COUNTER;
            nameRule.NameRuleItemList.Add(nameruleitem1);
            nameRule.NameRuleItemList.Add(nameruleitem2);
            PermanetBatchProfile.NameSchema = nameRule;

            // Runs after the folder and name rules are set, so any config-scan adjustments it
            // makes act on this naming.
            PermanetBatchProfile.SetSettingsForConfigScan();

            // This is used for Scanning CodeSheet for testing release
            // Force need to do Validate IsisScanButton
            PermanetBatchProfile.DoValidateISISScanButton = PermanetReadOnlySettings.m_bValidateISISScanButton;

            // Only PSCException is caught and logged, and the method then returns normally with
            // the profile partly updated. Other exception types propagate to the caller.
            try
            {
                // IMPORTANT: select profile first then get settings
                if ((PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.ISIS)
                    && (documentTypeBean.m_strProfileSelected.Equals(PermanetStrings.CurrentSetting)))
                {
                    //[BIP調整] VERSION情報なしの場合，資料形式未指定時の対応
                    PermanetBatchProfile.SetSelectedProfile("000 : Current Setting");
                }
                else
                {
                    // The profile is selected before scan settings are applied, because
                    // SetScanSettingsInfo acts on the selected profile.
                    PermanetBatchProfile.SetSelectedProfile(documentTypeBean.m_strProfileSelected);
                }
                // Continue-scan mode is set on the settings object before it is handed to
                // SetScanSettingsInfo by ref.
                var scanSettings = this.GetConfigScanSettingsInfo(documentTypeBean.ReleaseSettingsInfo, documentTypeBean.m_SwitchByCodeSheetMode);
                this.SetScanContinueScan(scanSettings, documentTypeBean.m_DriverContinueScan);
                PermanetBatchProfile.SetScanSettingsInfo(ref scanSettings, false, true);
                // Supress TWain error only for release_condition_scan
                if (PermanetReadOnlySettings.m_bNoError)
                {
                    // With m_bNoError set, TWAIN error messages are always hidden here, whatever
                    // m_bNotShowTwainErrorMessage says.
                    PermanetBatchProfile.DoNotShowTwainErrorMessage = true;
                }
                else
                {
                    PermanetBatchProfile.DoNotShowTwainErrorMessage = PermanetReadOnlySettings.m_bNotShowTwainErrorMessage;
                }
            }
            catch (PSCException e)
            {
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to ResetBatchProfileForConfigScan", e));
            }
        }

        /// <summary>
        /// Resolves the job work folder. Only a configuration job with a non-empty file name passes
        /// a subfolder name, e.g. "Sample.xml" gives "Sample". Every other call passes an empty
        /// string to GetJobFolder.
        /// </summary>
        private string GetJobWorkFolder(bool bIsConfigJobScan = false, string strDocumentTypeFileName = "")
        {
            //[BIP調整] Configスキャンジョブ時の作業フォルダは、
            //設定ファイル名のフォルダに格納
            string strSamplefileNameWithoutExtention = string.Empty;
            if (bIsConfigJobScan && !String.IsNullOrEmpty(strDocumentTypeFileName))
            {
                strSamplefileNameWithoutExtention = Path.GetFileNameWithoutExtension(strDocumentTypeFileName);
            }

            //[BIP調整]ジョブ作業フォルダー作成
            return CommonFunc.GetJobFolder(PermanetSettings, PermanetReadOnlySettings, strSamplefileNameWithoutExtention);
        }

        /// <summary>
        /// Runs a review of a stored batch on the UI dispatcher and reports the outcome through
        /// DoAfterOperation. SetCallBackChannel runs first on the calling thread, before the queued
        /// work, so ScanCallBack is in place when the loop below uses it. The method returns before
        /// the review itself runs.
        /// </summary>
        private void ReviewBeginInvoke(string batchJobID, bool isConfigJob = false, string profileFileName = "")
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            SetCallBackChannel();

            MainWin.Dispatcher.BeginInvoke(
                new System.Action(() =>
                {
                    // Clears the page-error flag so a value left from an earlier scan does not
                    // reach the completion handlers of the next operation.
                    this.isPageScanHasEx = false;
                    PSCProcException procEx = null;

                    try
                    {
                        // The release state is set to EXECUTING before the review starts. On
                        // failure it is set back to FIN only when not running with a server.
                        SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE.EXECUTING, batchJobID);
                        // Review only used for normal flow
                        // [BIP調整]
                        if (!isConfigJob)
                        {
                            this.DoReview(batchJobID);

                            // Display while reviewing: every restored page goes to 002 as 51
                            // (AccendScan), the way a scan sends its pages; the browse view shows
                            // and counts them until the count reaches the page count.
                            if (PermanetReadOnlySettings.m_bReviewingDisplayPage && ScanCallBack != null)
                            {
                                // Tracks the current separator group. Example: pages with
                                // SeparatorIndex 0, 0, 1, all with StreamCount 1, give
                                // SeparatorPageCount 1, 2, 1. Pages with another StreamCount are
                                // sent with an unchanged count.
                                int docSepIndex = -1;
                                int docSepPageCount = 0;
                                for (int i = 0; i < PermanetBatch.PageCount; i++)
                                {
                                    Bean.PageInfo pageInfo = this.GetPageInfo(i);
                                    if (pageInfo.SeparatorIndex != docSepIndex)
                                    {
                                        docSepIndex = pageInfo.SeparatorIndex;
                                        docSepPageCount = 0;
                                    }
                                    if (pageInfo.StreamCount == 1)
                                    {
                                        docSepPageCount++;
                                    }
                                    // PageCount is i + 1, so the callback sees a running total
                                    // that ends at PermanetBatch.PageCount. SeparatorCount is the
                                    // batch total on every call.
                                    ScanCallBack.OnAfterPageScan(pageInfo, (int)CommonFunc.PROCESS_TYPE.AccendScan,
                                        new PagesInfo { PageCount = i + 1, SeparatorCount = PermanetBatch.DocSepCount, SeparatorPageCount = docSepPageCount });
                                }
                            }
                        }
                        else
                        {
                            //[BIP調整]「設定ファイルで読み込んだプロファイル名」変更に伴う修正
                            this.DoReview("ConfigJob", true, profileFileName);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception from the review is wrapped with a fixed error code. It is
                        // passed on through DoAfterOperation in the finally block rather than
                        // rethrown.
                        LoggerPSC.Default.Error(String.Format("Failed to Review12.ErrorCode:{0}", 10045.ToString()));
                        procEx = ProcFunc.GetPSCProcEx(e, 10045);
                        // ないと，スキャン後固まる
                        if (!PermanetReadOnlySettings.m_bRunWithServer)
                            SetReleaseExecState(CommonFunc.RELEASE_EXEC_STATE.FIN, batchJobID);
                    }

                    finally
                    {
                        //[BIP調整]
                        //ReviewNotifyMovedFiles後のCurrentDocumentTypeBeanが、オペレーションから設定されている情報だけしか含んでいないため、元情報は保持しておく
                        Dictionary<string, GenericData> arg = new Dictionary<string, GenericData>();
                        // The current document-type and suspend-job beans are sent on every
                        // completion, success or failure. procEx stays null when the review
                        // succeeded.
                        arg.Add(CommonFunc.GENERIC_DATA_KEY.DOCUMENT_TYPE_BEAN.ToString(), new GenericData(CurrentDocumentTypeBean));
                        arg.Add(CommonFunc.GENERIC_DATA_KEY.SUSPEND_JOB_INFO.ToString(), new GenericData(CurrentSuspendJobBean));

                        DoAfterOperation(procEx, arg);
                    }

                    LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
                }
                ),
                DispatcherPriority.Normal, null
            );
        }

        /// <summary>
        /// Returns the thumbnail factor for the quality in use. Scan-view images (the flag
        /// GotoBatch sets) use the permanent settings; otherwise the current suspend job's quality
        /// is used.
        /// </summary>
        public int GetThumbnailFactor()
        {
            Bean.PSCSettings.IMAGE_QUALITY type = m_isImageFromScanView ? PermanetSettings.m_ThumbnailQuality : CurrentSuspendJobBean.m_ThumbnailQuality;

            return ProcFunc.GetThumbnailFactor(type);
        }

        /// <summary>
        /// Recognises a barcode in an image file within the given margins and resolution. The
        /// channel and proxy are created on the first call, kept in fields, and reused on later
        /// calls.
        /// </summary>
        private void DetectBarcode(string fileName, ref int lBarcodeType, float fXresolution, float fYresolution, double dTop, double dBottom, double dLeft, double dRight, out string detectResult)
        {
            string errorMessage = "";
            if (detectBarcodeChannel == null)
            {
                detectBarcodeChannel = new BarcodeChannnel(errorMessage);
            }
            if (barcodeProxy == null)
            {
                barcodeProxy = detectBarcodeChannel.GetBarcodeChannnel(errorMessage, true);
            }

            // lBarcodeType is passed through by reference, so any value RecognizeBarcode writes
            // back reaches the caller.
            detectResult = barcodeProxy.RecognizeBarcode(fileName, ref lBarcodeType, fXresolution, fYresolution, dTop, dBottom, dLeft, dRight);
        }

        private void DetectOCR()
        {
            //temporarily, do nothing
        }

        /// <summary>
        /// Completion handler for a plain TWAIN worker. The window's Topmost flag, raised for
        /// scanning, is cleared, and any exception from the worker is wrapped with a fixed code
        /// before DoAfterOperation.
        /// </summary>
        private void twainWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            MainWin.Topmost = false;

            PSCProcException procEx = null;

            if (e.Error != null)
            {
                procEx = ProcFunc.GetPSCProcEx(e.Error, 10033);
            }

            DoAfterOperation(procEx, null);
        }

        /// <summary>
        /// Completion handler for a batch scan. DoneEdit runs first, before the result is reported.
        /// The arg dictionary stays null unless a page error was flagged during the scan.
        /// </summary>
        private void twainBatchScan_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            DoneEdit();

            Dictionary<string, GenericData> arg = null;
            PSCProcException procEx = null;

            MainWin.Topmost = false;

            if (e.Error != null)
            {
                procEx = ProcFunc.GetPSCProcEx(e.Error, 10033);
            }

            #region page error stop
            // When a page failed during the scan, the stop flag is passed so DoAfterOperation can
            // tell a page-level stop from a normal end.
            if (isPageScanHasEx)
            {
                arg = new Dictionary<string, GenericData>();
                arg.Add(CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString(), new GenericData(true));
            }
            #endregion

            // Clears the separator settings so they do not remain on the shared profile after this
            // batch. GotoBatch sets them again from the document type.
            if (PermanetBatchProfile != null)
                this.PermanetBatchProfile.BatchSepSett = null;

            DoAfterOperation(procEx, arg);
        }

        /// <summary>
        /// Completion handler for an add scan. It reports errors and the page-stop flag like the
        /// batch handler, but without DoneEdit or clearing separator settings.
        /// </summary>
        private void twainAddScan_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Dictionary<string, GenericData> arg = null;
            PSCProcException procEx = null;

            MainWin.Topmost = false;

            if (e.Error != null)
            {
                procEx = ProcFunc.GetPSCProcEx(e.Error, 10033);
            }

            #region page error stop
            if (isPageScanHasEx)
            {
                arg = new Dictionary<string, GenericData>();
                arg.Add(CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString(), new GenericData(true));
            }
            #endregion

            DoAfterOperation(procEx, arg);
        }

        /// <summary>
        /// Completion handler for an insert scan. It only reports the worker's exception, with no
        /// extra arguments.
        /// </summary>
        private void twainInsertScan_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            MainWin.Topmost = false;

            PSCProcException procEx = null;

            if (e.Error != null)
            {
                procEx = ProcFunc.GetPSCProcEx(e.Error, 10033);
            }

            DoAfterOperation(procEx, null);
        }

        /// <summary>
        /// Completion handler for one step of a multi-range replace scan. Each step reads the batch
        /// counts, trims surplus pages, and then either finishes or starts the replace at the next
        /// index in PageIndexes.
        /// </summary>
        private void twainReplaceScan_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The start index is read outside the try, from the index that has just been scanned.
            int replaceStartIndex = this.replaceScanArgs.PageIndexes[this.replaceScanArgs.CurrIndex];
            try
            {
                this.replaceScanArgs.NewGroupCount = PermanetBatch.DocSepCount;
                this.replaceScanArgs.NewPageCount = PermanetBatch.PageCount;
                //Insert if scanned pages smaller than replace pages, delete if greater
                int deleteCount = this.replaceScanArgs.NewPageCount - this.replaceScanArgs.OldPageCount;
                if (deleteCount > 0)
                {
                    int delPageStartIndex = replaceStartIndex + deleteCount;
                    // Deletes at the same index each time because later pages shift down after
                    // each removal, so ReplacePageCnt pages are removed from that position.
                    for (int i = 0; i < this.replaceScanArgs.ReplacePageCnt; i++)
                        PermanetBatch.DeletePage(delPageStartIndex);
                }
            }
            catch (Exception e1)
            {
                // A failed deletion is logged only, and the handler goes on to report or continue
                // the replace.
                LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to DeletePage", e1));
            }

            //cancel the scan part when error.
            if (((e.Error != null) || this.replaceScanArgs.CurrIndex == (this.replaceScanArgs.PageIndexes.Length - 1)))
            {
                // Stores the wrapped error on replaceScanArgs, so DoAfterOperation receives it
                // with the final counts. Without an error, whatever ProcEx already holds is
                // passed.
                if (e.Error != null)
                {
                    this.replaceScanArgs.ProcEx = ProcFunc.GetPSCProcEx(e.Error, 10033);
                }

                Dictionary<string, GenericData> arg = new Dictionary<string, GenericData>();
                MainWin.Topmost = false;

                arg.Add(CommonFunc.GENERIC_DATA_KEY.GroupCount.ToString(), new GenericData(this.replaceScanArgs.NewGroupCount));
                arg.Add(CommonFunc.GENERIC_DATA_KEY.PageCount.ToString(), new GenericData(this.replaceScanArgs.NewPageCount));

                // The group and page counts read at the top of this handler are passed, so the
                // caller receives the batch totals after the replace.
                DoAfterOperation(this.replaceScanArgs.ProcEx, arg);
            }
            else
            {
                //do replace once again
                this.replaceScanArgs.CurrIndex++;
                // Starts the next replace range. Its worker completion comes back to this handler,
                // which repeats until CurrIndex reaches the last entry or an error occurs.
                ReplaceScan(this.replaceScanArgs.PageIndexes[this.replaceScanArgs.CurrIndex], this.replaceScanArgs.ReplacePageCnt, this.replaceScanArgs.DoAfterScanCorrection, this.replaceScanArgs.DoCheck2DBarcode);
            }
        }

        /// <summary>
        /// [Add Twain Driver Scan Event]
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param> 
        private void twainDocumentAddScan_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Completion handler for adding pages to a document. Besides any wrapped error, it
            // always passes the batch's InsertFirstIndex so the caller knows where the added pages
            // begin.
            Dictionary<string, GenericData> arg = null;

            MainWin.Topmost = false;

            PSCProcException procEx = null;

            if (e.Error != null)
            {
                procEx = ProcFunc.GetPSCProcEx(e.Error, 10033);
            }

            arg = new Dictionary<string, GenericData>();
            arg.Add(CommonFunc.GENERIC_DATA_KEY.DOCUMENT_APP_ADD_PAGE_FIRST_INSERT_INDEX.ToString(), new GenericData(PermanetBatch.InsertFirstIndex));

            DoAfterOperation(procEx, arg);
        }

        //button
        #region Button and Click Event
        //batch
        //[BIP調整]資料形式設定単位のバッチスキャン
        public void GotoBatch(string jobId, DocumentTypeBean dbTypeBean)
        {
            // Sets up the batch, profile and scanner for a document type and starts BatchScan, all
            // on the UI dispatcher, so the method returns before scanning starts. DoAfterOperation
            // is called here only when setup or the scan call throws.
            MainWin.Dispatcher.BeginInvoke(
                new System.Action(() =>
                {
                    PSCProcException procEx = null;

                    try
                    {
                        this.JobId = jobId;
                        this.m_isImageFromScanView = true;
                        this.m_IsConfigJobScan = false;
                        // The temp folder is taken from the plain job folder, without a
                        // configuration-file subfolder, before any validation below.
                        var tempFolder = Path.Combine(this.GetJobWorkFolder(false), "Temp");

                        //初期化の指定
                        //[BIP調整]
                        /** XMLでは、開始日時/終了日時の保存形式が異なると推定されるため、ここでは統一させた値を格納 **/
                        ScanStartTime = CommonFunc.getNowTime14Str();
                        // clear batch
                        this.PermanetBatch = new BatchInfo(DateTime.UtcNow);

                        this.CurrentDocumentTypeBean = dbTypeBean;
                        this.ProcessType = CommonFunc.PROCESS_TYPE.BATCH_SCAN;

                        // 分離・付箋Listの初期化
                        this.InitBatchSepaSuspInfoBeanlst();

                        // [Set BatchProfile]
                        // 名称
                        this.PermanetBatchProfile.NameSchema = this.GetInitalNameRule();

                        // Separation settings are applied before the check below, which reads
                        // BatchSepSett to choose the process type.
                        ProcFunc.SetBatchProfileSeparation(dbTypeBean, this.PermanetBatchProfile);
                        ProcFunc.SetBatchProfileFieldsSettings(dbTypeBean, this.PermanetBatchProfile);

                        if (this.PermanetBatchProfile.BatchSepSett != null
                            && this.PermanetBatchProfile.BatchSepSett.SeparatorType != ProfileSettings.SEPARATOR_TYPE.NONE)
                        {
                            // With any separator other than NONE, the process type becomes
                            // BATCH_SCAN_AFTER_EDIT instead of BATCH_SCAN.
                            this.ProcessType = CommonFunc.PROCESS_TYPE.BATCH_SCAN_AFTER_EDIT;
                        }

                        ProcFunc.SetBatchProfileASC(dbTypeBean.ReleaseSettingsInfo, dbTypeBean.m_bAfterScanCorrection, this.PermanetBatchProfile);

                        #region 【BIP調整】サンプル資料作成処理

                        bool isConfigAddJob = false;

                        //サンプル作成対象のバインダーの場合はXMLを更新する
                        if (Array.IndexOf(CommonFunc.DOCTYPE_SAMPLE_XML_LIST, dbTypeBean.m_strDocumentTypeXmlName) != -1)
                        {
                            isConfigAddJob = true;

                            //[BIP調整]サンプルジョブ時エラー発生時に陥る対応
                            try
                            {
                                //サンプル作成対象はリリース先を取得し更新しておく。
                                DocumentTypeBeanManager.Instance.UpdateSampleProfileReleaseFolder(ref dbTypeBean,
                                    CommonFunc.GetProfileFolder(PermanetSettings, PermanetReadOnlySettings));
                            }
                            catch (Exception sampleEx)
                            {
                                LoggerPSC.Default.Error(String.Format("Failed to BatchScan:{0}", (10049).ToString()));
                                throw new Exception((10049).ToString());
                            }
                        }

                        //[BIP調整]空文字パスの場合は、ひとつ上の階層のパスをfullpath指定し、異常終了
                        if (this.GetJobWorkFolder(false).Replace(" ", string.Empty).Equals(string.Empty))
                        {
                            LoggerPSC.Default.Error(String.Format("Failed to BatchScan:{0}", (10030).ToString()));
                            throw new Exception((10030).ToString());
                        }

                        #endregion

                        // Scan events and the file-creation state are set on the new batch before
                        // BatchScan starts.
                        this.PermanetBatch.SetScanEvents(CreateImageFile);
                        //ファイル作成・格納用イベント初期化
                        this.InitCreateImageFile();

                        // IDAS
                        if (PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.ISIS)
                        {
                            //[BIP調整]
                            if (isConfigAddJob && PermanetBatchProfile.ScannerName.Equals(string.Empty))
                            {
                                List<string> driverList = null;
                                try
                                {
                                    driverList = this.PermanetBatchProfile.GetScannerList();
                                }
                                catch
                                {
                                    LoggerPSC.Default.Error(String.Format("Failed to BatchScan:{0}", (10032).ToString()));
                                    throw new Exception((10032).ToString());
                                }

                                List<string> currentDriverList = new List<string>();
                                if (driverList != null && driverList != null && driverList.Count() > 0)
                                {
                                    for (int i = 0; i < driverList.Count(); i++)
                                    {
                                        // Only names starting with ALNORIX_IP or ALNORIX
                                        // IP, in any letter case, are considered.
                                        if (driverList[i].ToUpper().StartsWith("ALNORIX_IP")
                                            || driverList[i].ToUpper().StartsWith("ALNORIX IP"))
                                        {
                                            // Names containing "Import" are skipped in this
                                            // branch. The others are kept when
                                            // CheckScannerIsAvaliable returns true.
                                            bool isImport = driverList[i].IndexOf("Import") != -1;
                                            if (!isImport)
                                            {
                                                if (ProcFunc.IsDiskImportAllowed(MainWin.PermanetReadOnlySettings) || !isImport)
                                                {
                                                    if (isImport || PSCLicenseFuncForProc.CheckScannerIsAvaliable(driverList[i]))
                                                    {
                                                        //Show!
                                                        currentDriverList.Add(driverList[i]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (currentDriverList.Count == 0)
                                {
                                    LoggerPSC.Default.Error(String.Format("Failed to BatchScan:{0}", (10032).ToString()));
                                    throw new Exception((10032).ToString());
                                }
                                // GetDefaultDriver picks from the filtered list only, so the
                                // chosen name has passed the checks above.
                                this.PermanetBatchProfile.ScannerName = ProcFunc.GetDefaultDriver(currentDriverList);
                            }
                        }

                        // ISIS(TWAIN)
                        if (this.PermanetBatchProfile.DriverType == ProfileSettings.DRIVER_TYPE.ISIS
                            && dbTypeBean.m_strProfileSelected.Equals(PermanetStrings.CurrentSetting))
                        {
                            // As in the configuration scan, the profile is selected before
                            // SetScanSettingsInfo. For ISIS with the current-setting entry, a
                            // fixed profile name is used.
                            PermanetBatchProfile.SetSelectedProfile("000 : Current Setting");
                        }
                        else
                        {
                            PermanetBatchProfile.SetSelectedProfile(dbTypeBean.m_strProfileSelected);
                        }
                        // Unlike the configuration scan, the release settings are converted
                        // directly, so their pixel types reach the driver without the
                        // AUTOCOLOR_DETECT or SWITCH_BY_CODE_SHEET mapping.
                        ScanSettingsInfo scanSettingsInfoWork = ProcFunc.ConvertScanSettingInfoToAPI(dbTypeBean.ReleaseSettingsInfo);
                        this.SetScanContinueScan(scanSettingsInfoWork, dbTypeBean.m_DriverContinueScan);
                        PermanetBatchProfile.SetScanSettingsInfo(ref scanSettingsInfoWork, false, true);
                        if (PermanetReadOnlySettings.m_bNoError)
                        {
                            // With m_bNoError set, this path shows TWAIN error messages, the
                            // opposite of the configuration scan path.
                            PermanetBatchProfile.DoNotShowTwainErrorMessage = false;
                        }
                        else
                        {
                            PermanetBatchProfile.DoNotShowTwainErrorMessage = PermanetReadOnlySettings.m_bNotShowTwainErrorMessage;
                        }

                        PermanetBatchProfile.DoValidateISISScanButton = PermanetReadOnlySettings.m_bValidateISISScanButton;

                        // [ScanContinue]
                        // ドキュメントフィーダーのときのみ
                        if (scanSettingsInfoWork.PaperSupplyType == ProfileSettings.PAPER_SUPPLY_KIND.ADF
                            && dbTypeBean.m_DriverContinueScan == DocumentTypeBean.CONTINUE_SCAN_MODE.DRIVER)
                        {
                            // Driver continue scan is enabled only for ADF paper supply in DRIVER
                            // mode. For non-ADF supply, SetScanContinueScan passes the mode
                            // through the settings instead.
                            PermanetBatchProfile.DoScanContinue = true;
                        }
                        else
                        {
                            PermanetBatchProfile.DoScanContinue = false;
                        }
                        // [ScanDisplayPages]
                        PermanetBatchProfile.DoScanDisplayPages = dbTypeBean.m_bScanDisplayPages;

                        this.bIsSetSelectedSettingFile = true;

                        ProcFunc.SetBatchProfileFileFormat(PermanetBatchProfile, CurrentDocumentTypeBean);

                        // The window is raised to topmost during scanning. The completion handlers
                        // and the catch below set it back to false.
                        MainWin.Topmost = true;

                        BatchScan(tempFolder, PermanetBatch, PermanetBatchProfile);
                    }

                    catch (Exception e)
                    {
                        MainWin.Topmost = false;

                        LoggerPSC.Default.Error(ProcFunc.GetErrorLog("Failed to BatchScan", e));
                        procEx = ProcFunc.GetPSCProcEx(e, 10033);

                        DoAfterOperation(procEx);
                    }
                    finally
                    {
                        // [Scan batch]
                        LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
                    }
                }
                ),
                DispatcherPriority.Normal, null
            );
        }

        /// <summary>
        /// Reports whether a path is on a network location. Paths of two characters or fewer give
        /// false. Paths starting with two backslashes count as UNC shares.
        /// </summary>
        private bool IsNetworkFolder(string folderPath)
        {
            if (folderPath.Length <= 2)
            {
                return false;
            }

            if (folderPath.Substring(0, 2).Equals("\\\\"))
            {
                return true;
            }

            bool isNetworkFolder = false;

            try
            {
                // Otherwise the first three characters are treated as a drive root, e.g. "Z:\"
                // from "Z:\data". Any exception, such as from an invalid drive name, leaves the
                // result false.
                string devName = folderPath.Substring(0, 3);
                DriveInfo dr = new DriveInfo(devName);
                isNetworkFolder = dr.DriveType == DriveType.Network;
            }
            catch
            {

            }

            return isNetworkFolder;
        }

        /// <summary>
        /// Copies the document type's continue-scan mode into the settings when the paper supply is
        /// not ADF. The enum is converted by its numeric value. ADF settings and a null ssi are
        /// left unchanged.
        /// </summary>
        private void SetScanContinueScan(ScanSettingsInfo ssi, DocumentTypeBean.CONTINUE_SCAN_MODE continueScanMode)
        {
            if (ssi == null)
            {
                return;
            }

            if (ssi.PaperSupplyType != ProfileSettings.PAPER_SUPPLY_KIND.ADF)
            {
                ssi.DriverContinueScanMode = (ProfileSettings.ContinueScanMode)continueScanMode;
            }
        }

        /// <summary>
        /// Both outputs are set to false whatever scanner name is given.
        /// </summary>
        private void IsScannerSupportAiqcOrMultifeed(string scannerName,out bool supportAiqc,out bool supportMultifeed)
        {
            supportAiqc = false;
            supportMultifeed = false;
        }

        #endregion
    }
}
