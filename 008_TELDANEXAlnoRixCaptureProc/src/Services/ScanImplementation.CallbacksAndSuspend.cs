/*
 * Connects the scanning process to a remote client through the WCF callback channel ScanCallBack,
 * and suspends jobs to disk. Each prompt method checks that the channel is Opened, clears
 * getCallBackResult, fires one callback, then blocks on a modal CallBackDialog. When that dialog
 * closes with true, the answer is read from shared fields (messageResult, ftpDlgResult,
 * ftpDlgApply, pdfPassword), not from the callback call itself. Suspend copies profile and scanner
 * settings into a SuspendJobBean, backs up the batch and saves one job file, or one per
 * batch-separator segment held in BatchSepaSuspInfoBeanlst. CurrentSuspendJobBean, set by Suspend,
 * is later read by OverWrite and DoAbort.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using System.Timers;
    using System.Windows;
    using System.Windows.Forms;
    using TELDANEX.AlnoRix.Capture.API.Batch;
    using TELDANEX.AlnoRix.Capture.API.Settings;
    using TELDANEX.AlnoRix.Capture.API.Util;
    using TELDANEX.AlnoRix.Capture.API;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using PageInfo = TELDANEX.AlnoRix.Capture.API.Batch.PageInfo;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;
	using TELDANEX.AlnoRix.Capture.DetectProc.Interface;

    /// <summary>
    /// Handle scanning image (MainProc).
    /// </summary>
    public partial class ScanImplementation : IScan
    {
        #region Private Methods

        /// <summary>
        /// Create image.
        /// </summary>
        private void CreateImageFile(PageInfo pageInfo, PageInfoList pageInfoList)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // A null page is only logged; nothing else happens for it.
            if (pageInfo != null)
            {
                try
                {
                    // The flag is set by the catch below and never cleared in this method, so once
                    // one page has thrown, every later page is skipped.
                    if (!isPageScanHasEx)
                    {
                        if (CurrentDocumentTypeBean != null && CurrentDocumentTypeBean.m_bScanDisplayPages)
                        {
                            if (ProcessType == CommonFunc.PROCESS_TYPE.BATCH_SCAN || ProcessType == CommonFunc.PROCESS_TYPE.ADD || ProcessType == CommonFunc.PROCESS_TYPE.BATCH_SCAN_AFTER_EDIT)
                            {
                                // Only batch scans and add scans that display
                                // pages pass true here and start background image creation. All
                                // other paths only check the batch separator.
                                CheckBatchSeparator(pageInfo, BatchSepaSuspInfoBeanlst, true);
                                // CheckBatchSeparator has already run on this thread before the
                                // page and the callback channel are handed to the image-creation
                                // thread.
                                ThreadCreateImage.ThreadStart(pageInfo, pageInfoList, ProcessType, ScanCallBack);
                            }
                            else
                            {
                                CheckBatchSeparator(pageInfo, BatchSepaSuspInfoBeanlst);
                            }
                        }
                        else
                        {
                            CheckBatchSeparator(pageInfo, BatchSepaSuspInfoBeanlst);
                        }
                    }
                }
                catch
                {
                    // Any failure in the separator check or thread start is swallowed, so the
                    // caller sees no exception and the flag is the only trace.
                    isPageScanHasEx = true;
                }
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Callback virtual duplex.
        /// </summary>
        private DialogResult VirtualDuplexScan()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            #region Callback virtual duplex.
            // Stays No when the channel is not Opened, so a disconnected client counts as
            // declining virtual duplex.
            DialogResult result = DialogResult.No;
            if (((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                // Cleared before each remote call, so every prompt starts with the flag false.
                getCallBackResult = false;

                ScanCallBack.OnScanVirtualDuplex();

                CallBackDialog callBackDialog = new CallBackDialog();
                // Blocks this thread until the dialog closes; the callback only asks for the
                // prompt, and the user's answer is read from messageResult afterwards.
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    // Yes only when the dialog closed with true and messageResult holds true; a
                    // null messageResult counts as No.
                    result = this.messageResult != null && this.messageResult.Value ? DialogResult.Yes : DialogResult.No;
                }
                else
                {
                    result = DialogResult.No;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
            #endregion
        }

        /// <summary>
        /// Callback scan paper jam.
        /// </summary>
        /// <returns>result</returns>
        private bool ScanJam()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs Start:{0}", MethodBase.GetCurrentMethod()));
            #region Callback scan paper jam.
            // A closed channel or an unconfirmed dialog returns false, the same value as an
            // explicit refusal.
            bool result = false;
            if (((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                ScanCallBack.OnJam();

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    result = this.messageResult != null && this.messageResult.Value;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
            #endregion
        }

        /// <summary>
        /// Callback scan filename is conflict.
        /// </summary>
        /// <returns>result</returns>
        private bool FixFileName()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = false;
            // A null or closed channel returns false without prompting.
            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                ScanCallBack.OnFixFileName();

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    result = this.messageResult != null && this.messageResult.Value;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// Callback the concern of overwrite when uploading a file.
        /// </summary>
        /// <param name="overwrite">The flag for the problem of overwriting.</param>
        /// <param name="apply">The flag for the applying a operation.</param>
        /// <param name="fileName">The file name.</param>
        private void FTPFileOverWrite(ref int overwrite, ref int apply, string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                // The caller's current overwrite value is sent to the client along with the file
                // name.
                ScanCallBack.OnFTPUploadFileOverWrite(fileName, overwrite);

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    // Both ref values change only when the dialog closes with true; otherwise, or
                    // with a closed channel, the caller keeps its own overwrite and apply values.
                    overwrite = ftpDlgResult;
                    apply = ftpDlgApply;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Callback the concern of overwrite when uploading a file.
        /// </summary>
        /// <param name="stop">The stopping of job.</param>
        /// <param name="apply">The flag for the applying a operation.</param>
        /// <param name="fileName">File name.</param>
        private void FTPFileUploadErr(ref int stop, ref int apply, string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                ScanCallBack.OnFTPUploadFileErr(fileName);

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    // stop and apply come from the same shared ftpDlgResult and ftpDlgApply fields
                    // as in FTPFileOverWrite, and stay as passed when the dialog is not confirmed
                    // or the channel is closed.
                    stop = ftpDlgResult;
                    apply = ftpDlgApply;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Callback the concern of setting the PDF password.
        /// </summary>
        /// <param name="result">The flag for operation.</param>
        /// <param name="pwd">A PDF password.</param>
        private void PDFPasswordRequire(ref int result, ref string pwd)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // With a null or closed channel, neither ref argument is touched, so the caller's
            // values pass through unchanged.
            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                ScanCallBack.OnSetPDFPassword();

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    // result is 1 only with a non-empty password; a confirmed dialog with an empty
                    // or null pdfPassword gives 0 and an empty pwd, the same as a cancel.
                    if (string.IsNullOrEmpty(pdfPassword))
                    {
                        result = 0;
                        pwd = string.Empty;
                    }
                    else
                    {
                        result = 1;
                        pwd = pdfPassword;
                    }
                }
                else
                {
                    result = 0;
                    pwd = string.Empty;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Callback overwrite of file .
        /// </summary>
        /// <param name="fileName">OverWrite File Name.</param>
        /// <returns>result</returns>
        private ProfileSettings.OVER_WRITE_MODE OverWrite(string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // QUESTION is returned only when no prompt could be sent; once the client has been
            // asked, the result is YES or NO.
            ProfileSettings.OVER_WRITE_MODE result = ProfileSettings.OVER_WRITE_MODE.QUESTION;

            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;

                // Call remote method OverWrite().
                ScanCallBack.OnOverWrite(fileName, CurrentSuspendJobBean.m_bOverWriteException);

                // CurrentSuspendJobBean must be non-null by this point, because its
                // m_bOverWriteException flag is read for the remote call above.
                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    result = this.messageResult != null && this.messageResult.Value ? ProfileSettings.OVER_WRITE_MODE.YES : ProfileSettings.OVER_WRITE_MODE.NO;
                }
                else
                {
                    result = ProfileSettings.OVER_WRITE_MODE.NO;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }

        /// <summary>
        ///  Checking if the scanner supports the AIQC or MultiFeed,
        ///  if scanner not supports, show the mosaic and do not excute the onetouch.
        /// </summary>
        /// <param name="scannerName">The scanner name.</param>
        /// <param name="isAiqcMark">The flag for the AIQC setting.</param>
        /// <param name="isMultiFeedMark">The flag for the MultiFeed setting.</param>
        /// <returns>The flag if show the mosaic.If the flag is ture, show the mosaic.</returns>
        private bool DoCheckSupportAIQCOrMultiFeed(string scannerName, ref bool isAiqcMark, ref bool isMultiFeedMark)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool needShowError = false;
            bool isSupportedAIQC = false;
            bool isSupportedMultiFeed = false;

            // Support is looked up by scanner name; below, only the features actually requested
            // are compared against it.
            IsScannerSupportAiqcOrMultifeed(scannerName, out isSupportedAIQC, out isSupportedMultiFeed);

            // A prompt is needed only for a feature that is both requested and unsupported;
            // otherwise the else branch returns true with both flags unchanged.
            if ((isAiqcMark && !isSupportedAIQC) || (isMultiFeedMark && !isSupportedMultiFeed))
            {
                if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
                {
                    getCallBackResult = false;

                    // Example: AIQC requested but unsupported and MultiFeed requested and
                    // supported gives showErrorAiqc true and showErrorMultiFeed false; on a yes
                    // answer, isAiqcMark becomes false, isMultiFeedMark stays true and the method
                    // returns true.
                    bool showErrorAiqc = isAiqcMark && !isSupportedAIQC;
                    bool showErrorMultiFeed = isMultiFeedMark && !isSupportedMultiFeed;
                    ScanCallBack.OnNotSupportAIQCOrMultifeed(showErrorAiqc, showErrorMultiFeed);

                    CallBackDialog callBackDialog = new CallBackDialog();
                    bool? showDialog = callBackDialog.ShowDialog();
                    if (showDialog.HasValue && showDialog.Value)
                    {
                        // A no answer, an unconfirmed dialog or a closed channel returns false and
                        // leaves both ref flags as passed.
                        bool? tmpResult = this.messageResult;
                        if (tmpResult.HasValue && tmpResult.Value)
                        {
                            needShowError = true;
                            isAiqcMark = showErrorAiqc ? false : isAiqcMark;
                            isMultiFeedMark = showErrorMultiFeed ? false : isMultiFeedMark;
                        }
                    }
                }
            }
            else
            {
                needShowError = true;
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return needShowError;
        }

        /// <summary>
        /// Callback the concern of Multi-tiff over 2G.
        /// </summary>
        /// <param name="sharpType">Sharp type.</param>
        /// <param name="pageIndex">The current page index.</param>
        /// <returns>dialog result</returns>
        private DialogResult MultiTiffOver2GB(DocumentTypeBean.SHARP_TYPE sharpType, int pageIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Cancel unless the client confirms; OK is the only other value this method returns.
            DialogResult result = DialogResult.Cancel;

            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                ScanCallBack.OnMultiTiffOver2GB(sharpType, pageIndex);

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();
                if (showDialog.HasValue && showDialog.Value)
                {
                    bool? tmpResult = this.messageResult;
                    if (tmpResult.HasValue && tmpResult.Value)
                    {
                        result = DialogResult.OK;
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }

        /// <summary>
        /// Callback the concern of overwrite ask.
        /// </summary>
        /// <returns>dialog result</returns>
        private bool OverWriteToAsk()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // True only when the dialog closes with true and messageResult is true; a closed
            // channel gives false.
            bool result = false;

            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;
                ScanCallBack.OnOverWriteToAsk();

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();

                if (showDialog.HasValue && showDialog.Value)
                {
                    bool? tmpResult = this.messageResult;
                    if (tmpResult.HasValue && tmpResult.Value)
                    {
                        result = true;
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }

        /// <summary>
        /// Do abort ask.
        /// </summary>
        /// <returns>result</returns>
        private bool DoAbort()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = false;

            // No prompt is sent unless the channel is open and a suspended job with a non-empty id
            // exists, and false is returned in those cases; the job id is what the client is asked
            // about.
            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened && CurrentSuspendJobBean != null && !string.IsNullOrEmpty(CurrentSuspendJobBean.m_JobID))
            {
                getCallBackResult = false;
                ScanCallBack.OnDoAbort(CurrentSuspendJobBean.m_JobID);

                CallBackDialog callBackDialog = new CallBackDialog();
                bool? showDialog = callBackDialog.ShowDialog();

                if (showDialog.HasValue && showDialog.Value)
                {
                    bool? tmpResult = this.messageResult;
                    if (tmpResult.HasValue && tmpResult.Value)
                    {
                        result = true;
                    }
                }
            }


            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// feed back the result of updating counter.
        /// </summary>
        /// <param name="jobId">The current job id.</param>
        /// <param name="profileName">The profileName.</param>
        /// <param name="suspendJobBean">Suspend job infomation.</param>
        /// <param name="lstCounter">Counters</param>
        /// <returns>result</returns>
        private bool UpdateCounter(string jobId, string profileName, SuspendJobBean suspendJobBean, List<int[]> lstCounter)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = false;

            if (ScanCallBack != null && ((ICommunicationObject)ScanCallBack).State == CommunicationState.Opened)
            {
                getCallBackResult = false;

                List<int> lstValue1 = new List<int>();
                List<int> lstValue2 = new List<int>();

                // Each counter array must hold at least two items. item[0] goes to lstValue2 and
                // item[1] to lstValue1, so the lists reach OnUpdateCounter in reversed pair order.
                // Example: {[3,7],[5,9]} gives lstValue1 {7,9} and lstValue2 {3,5}.
                foreach (var item in lstCounter)
                {
                    lstValue2.Add(item[0]);
                    lstValue1.Add(item[1]);
                }

                ScanCallBack.OnUpdateCounter(jobId, profileName, suspendJobBean, lstValue1, lstValue2);

                // The extra braces below only scope the dialog code; the result is true only for a
                // confirmed dialog with messageResult true.
                CallBackDialog callBackDialog = new CallBackDialog();
                {
                    bool? showDialog = callBackDialog.ShowDialog();
                    if (showDialog.HasValue && showDialog.Value)
                    {
                        bool? tmpResult = this.messageResult;
                        if (tmpResult.HasValue && tmpResult.Value)
                        {
                            result = true;
                        }
                    }
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
            return result;
        }

        /// <summary>
        /// Is or not have database lookup setting.
        /// </summary>
        /// <param name="fieldId">Field id.</param>
        /// <returns>result</returns>
        private bool IsDatabaseLookupSetup(string fieldId)
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            bool result = false;

            // CurrentDocumentTypeBean must be set. Only the first field whose id is exactly equal
            // decides the result, and no match returns false.
            foreach (Field f in CurrentDocumentTypeBean.FieldSettingsList)
            {
                if (f.m_strFieldID == fieldId)
                {
                    result = f.m_bDatabaseLookup;
                    break;
                }
            }

            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }

        /// <summary>
        /// Convert rectangle to detect range.
        /// </summary>
        /// <param name="rectangle">The instance Rectangle.</param>
        /// <returns>The instance DetectRange.</returns>
        private DetectRange RectangleToDetectRange(Rectangle rectangle)
        {
            // Rectangle's Bottom and Right are Y+Height and X+Width, so Rectangle(10, 20, 30, 40)
            // gives top 20, bottom 60, left 10 and right 40.
            DetectRange detectRange = new DetectRange()
            {
                m_iDetectRangeTop = rectangle.Top,
                m_iDetectRangeBottom = rectangle.Bottom,
                m_iDetectRangeLeft = rectangle.Left,
                m_iDetectRangeRight = rectangle.Right,
            };
            return detectRange;
        }

        /// <summary>
        /// Init BatchSepaSuspInfoBeanlst
        /// </summary>
        private void InitBatchSepaSuspInfoBeanlst()
        {
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Clearing rather than replacing keeps the same list instance for anything holding a
            // reference to it; Suspend treats an empty list as a single job.
            if (BatchSepaSuspInfoBeanlst == null)
            {
                BatchSepaSuspInfoBeanlst = new List<BatchSeparatorSuspendInfoBean>();
            }
            else
            {
                BatchSepaSuspInfoBeanlst.Clear();
            }
            LoggerPSC.Default.Debug(string.Format("ScanImplementation.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// suspend
        /// </summary>
        /// <param name="suspendJobBean">suspendJobBean</param>
        /// <param name="batchSepaSuspInfoBeanlst">batchSepaSuspInfoBeanlst</param>
        /// <returns>null if suspende successfully</returns>
        private PSCProcException Suspend(SuspendJobBean suspendJobBean, List<BatchSeparatorSuspendInfoBean> batchSepaSuspInfoBeanlst, bool bTempFileSort,
            bool isGetOcrBarCodeField = false,
            bool isClearFilter = false)
        {
            // Errors are returned, not thrown: null means every job file was saved, otherwise the
            // wrapped exception comes back.
            PSCProcException resultEx = null;

            try
            {
                // Set before anything can fail, so CurrentSuspendJobBean points at this job even
                // when a later step throws; OverWrite and DoAbort read it.
                CurrentSuspendJobBean = suspendJobBean;
                suspendJobBean.m_DocType = CurrentDocumentTypeBean.m_strDocumentTypeXmlName;
                // Thumbnail quality comes from PermanetSettings only for scan-view images.
                // Likewise, m_ReleaseSettingsInfo and m_DicSchemaInfo keep the bean's own value
                // only when the image is not from the scan view and that value is non-null;
                // otherwise they come from the current document type.
                suspendJobBean.m_ThumbnailQuality = m_isImageFromScanView ? PermanetSettings.m_ThumbnailQuality : suspendJobBean.m_ThumbnailQuality;

                // Default:null for New
                suspendJobBean.m_ReleaseSettingsInfo = !m_isImageFromScanView && suspendJobBean.m_ReleaseSettingsInfo != null
                        ? suspendJobBean.m_ReleaseSettingsInfo
                        : CurrentDocumentTypeBean.ReleaseSettingsInfo;
                // All four scanner name fields receive the same profile scanner name.
                suspendJobBean.m_ScannerName = PermanetBatchProfile.ScannerName;
                suspendJobBean.m_RealScannerName = PermanetBatchProfile.ScannerName;
                suspendJobBean.m_DriverName = PermanetBatchProfile.ScannerName;
                suspendJobBean.m_SelectScannerName = PermanetBatchProfile.ScannerName;
                suspendJobBean.m_DicSchemaInfo = !m_isImageFromScanView && suspendJobBean.m_DicSchemaInfo != null
                        ? suspendJobBean.m_DicSchemaInfo
                        : GetUsedSchemaInfoList(CurrentDocumentTypeBean);
                // IsImageFromScanView() is a method call, separate from the m_isImageFromScanView
                // field used above. Only when it returns true are the code sheet, correction,
                // priority and batch folder settings copied from the document type.
                if (IsImageFromScanView())
                {
                    suspendJobBean.m_SwitchByCodeSheetMode
                        = CurrentDocumentTypeBean.m_SwitchByCodeSheetMode;

                    suspendJobBean.m_bAfterScanCorrection = CurrentDocumentTypeBean.m_bAfterScanCorrection;
                    suspendJobBean.m_Priority = CurrentDocumentTypeBean.m_ProfilePriority;
                    // BatchFolder&Printer Setting
                    if(CommonFunc.IsSupportBatchFolder(CurrentDocumentTypeBean.DestinationSettings.m_ReleaseTo, IsScanBatchFolder(CurrentDocumentTypeBean.DestinationSettings.m_BatchFolderAndImprinter)))
                    {
                        // The manual batch folder is copied only when the release target supports
                        // batch folders for this profile.
                        suspendJobBean.m_ManualInputBatchFolder = CurrentDocumentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder;
                    }
                    DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = CommonFunc.GetSwitchByCodeSheetMode(CurrentDocumentTypeBean.ReleaseSettingsInfo, CurrentDocumentTypeBean.m_SwitchByCodeSheetMode); // [20850] Add ReleaseSettings to each profile 
                    suspendJobBean.m_BatchFolderWithPrinter = IsScanBatchFolderUsingPrinter(CurrentDocumentTypeBean
                        .DestinationSettings.m_BatchFolderAndImprinter, switchByCodeSheetMode);
                }

                if (isGetOcrBarCodeField)
                {
                    if (MainWin.ProcKey.Equals(CommonFunc.PROC_KEY.SCAN.ToString()))
                    {
                        // do nothing because not yet using.
                    }
                }

                // delete all empty image and ocr location information
                if (isClearFilter)
                {
                    // Runs before either backup below, so the batch is backed up with the filter
                    // off.
                    PermanetBatch.SetFilter(PageInfo.FILTER_KIND.OFF);
                }

                // A null or empty separator list saves a single job; otherwise one job is saved
                // per separator segment.
                if (batchSepaSuspInfoBeanlst == null || batchSepaSuspInfoBeanlst.Count < 1)
                {
                    // Only this single-job path honours m_IsConfigJobScan; the separator path
                    // below always calls GetJobWorkFolder() without arguments.
                    string jobWorkFolderPath = (m_IsConfigJobScan) ? GetJobWorkFolder(true, CurrentDocumentTypeBean.m_strDocumentTypeXmlName) : GetJobWorkFolder();
                    // Lock and disk checks run before the backup, so a failing check ends the
                    // suspend before any backup or save.
                    CheckJobFile(suspendJobBean.m_JobID, jobWorkFolderPath);
                    // The value returned by Backup becomes the job's backup number and is saved
                    // with the bean.
                    suspendJobBean.m_BackupNo = PermanetBatch.Backup(m_isImageFromScanView);

                    if (m_isImageFromScanView)
                    {
                        // The creation date, as UTC ticks in text, is refreshed only for scan-view
                        // images; other jobs keep the date already in the bean.
                        suspendJobBean.m_CreationDate = DateTime.UtcNow.Ticks.ToString();
                    }
                    LoggerPSC.Default.Info(string.Format("ScanImplementation.cs S0F006 {0}", suspendJobBean.m_JobID));
                    SuspendJobBeanManager.Instance.SaveSuspendJobBean(suspendJobBean, jobWorkFolderPath);
                    LoggerPSC.Default.Info(string.Format("ScanImplementation.cs E0F006 {0}", suspendJobBean.m_JobID));
                }
                else
                {
                    string jobWorkFolderPath = GetJobWorkFolder();
                    // Each segment's index and start and end page indexes are copied into the
                    // array passed to BatchSepBackup, whose returned backup numbers drive the loop
                    // below.
                    BatchSepSuspendInfo[] batchSepaInfoList = new BatchSepSuspendInfo[batchSepaSuspInfoBeanlst.Count];
                    for (int i = 0; i < batchSepaSuspInfoBeanlst.Count; i++)
                    {
                        batchSepaInfoList[i] =
                            new BatchSepSuspendInfo(
                                batchSepaSuspInfoBeanlst[i].m_BatchSepaIndex,
                                batchSepaSuspInfoBeanlst[i].m_BatchSepaStartPageIndex,
                                batchSepaSuspInfoBeanlst[i].m_BatchSepaEndPageIndex
                        );
                    }

                    string[] backNoLst = PermanetBatch.BatchSepBackup(batchSepaInfoList);

                    #region Batch Separotor Job Name
                    // job name
                    string jobName = suspendJobBean.m_JobName;
                    // The loop runs over the backup numbers and indexes the separator list with
                    // the same i, so backNoLst must not be longer than batchSepaSuspInfoBeanlst.
                    // jobName is read once before the loop, so each segment starts from the
                    // original name and suffixes do not pile up.
                    for (int i = 0; i < backNoLst.Length; i++)
                    {
                        string newJobName = jobName;
                        CheckJobFile(batchSepaSuspInfoBeanlst[i].m_JobID, jobWorkFolderPath);
                        // The same suspendJobBean instance is changed and saved for each segment;
                        // after the loop, it holds the last segment's id, name, backup number and
                        // pages.
                        suspendJobBean.m_JobID = batchSepaSuspInfoBeanlst[i].m_JobID;
                        int sepaIndex = -1;
                        string strInSepa = "<Batch Separator Value>";
                        // The placeholder's first position is kept, Replace removes every
                        // occurrence, and then the segment's separator value is inserted at that
                        // position. Example: "Scan_<Batch Separator Value>" with value A01 gives
                        // "Scan_A01".
                        sepaIndex = newJobName.IndexOf(strInSepa);
                        if (sepaIndex >= 0)
                        {
                            newJobName = newJobName.Replace(strInSepa, "");
                            newJobName = newJobName.Insert(sepaIndex, batchSepaSuspInfoBeanlst[i].m_BatchSepaValue);
                        }
                        // With more than one segment, the name is cut to 251 characters so the
                        // 5-character suffix keeps it at most 256. D4 pads the 1-based index, so
                        // segments get _0001, _0002 and so on; a 251-character name plus _0003 is
                        // exactly 256.
                        if (backNoLst.Length > 1)
                        {
                            if (newJobName.Length > 251)
                            {
                                // not writting for very special case.
                                newJobName = newJobName.Substring(0, 251);
                            }
                            newJobName = string.Format("{0}_{1:D4}", newJobName, (i + 1));
                        }
                        else
                        {
                            // A single segment gets no suffix and is only capped at 256
                            // characters.
                            if (newJobName.Length > 256)
                            {
                                // not writting for very special case.
                                newJobName = newJobName.Substring(0, 256);
                            }
                        }
                        suspendJobBean.m_JobName = newJobName;

                        suspendJobBean.m_BackupNo = backNoLst[i];
                        // Every segment gets its own creation date as UTC ticks text, whereas the
                        // single-job path sets it only for scan-view images.
                        suspendJobBean.m_CreationDate = DateTime.UtcNow.Ticks.ToString();
                        // Each segment's page selection replaces the bean's, so every saved file
                        // carries that segment's page list.
                        suspendJobBean.m_ListSelectedPagesIndex = batchSepaSuspInfoBeanlst[i].m_ListSelectedPagesIndex;
                        LoggerPSC.Default.Info(string.Format("ScanImplementation.cs S0F006 {0}", suspendJobBean.m_JobID));
                        SuspendJobBeanManager.Instance.SaveSuspendJobBean(suspendJobBean, jobWorkFolderPath);
                        LoggerPSC.Default.Info(string.Format("ScanImplementation.cs E0F006 {0}", suspendJobBean.m_JobID));
                    }
                    #endregion
                }
            }
            catch (PSCException ex)
            {
                // This catch must stay before the general one; plain exceptions, including the
                // coded ones thrown by CheckJobFile, fall through to the 10040 branch below.
                LoggerPSC.Default.Error(string.Format("Failed to Suspend.ErrorCode:{0}", 10041));
                resultEx = ProcFunc.GetPSCProcEx(ex, 10041);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Suspend.ErrorCode:{0}", 10040));
                // CheckJobFile's disk-space exception carries 10042 only in its message; it is
                // still wrapped here with code 10040.
                resultEx = ProcFunc.GetPSCProcEx(ex, 10040);
            }

            return resultEx;
        }

        /// <summary>
        /// check job.
        /// </summary>
        /// <param name="jobID">job ID</param>
        /// <param name="strJobWorkFolderPath">WorkFolder Path</param>
        private void CheckJobFile(string jobID, string strJobWorkFolderPath)
        {
            string strJobPath = SuspendJobBeanManager.Instance.GetJobFolderPath(strJobWorkFolderPath, jobID);
            string strXMLPath = SuspendJobBeanManager.Instance.GetJobXMLPath(strJobWorkFolderPath, jobID);

            // The in-use check on the job XML is skipped for scan-view images; for other jobs, an
            // XML reported as in use stops the suspend with message 10040.
            if (!m_isImageFromScanView && ProcFunc.FileIsUsed(strXMLPath))
            {
                LoggerPSC.Default.Error(string.Format("Failed to Suspend1.ERROR_CODE:{0}", 10040));
                throw new Exception(10040.ToString());
            }

            // Free space is checked for the job folder path even when the XML check above is
            // skipped, and failure throws with message 10042. Both throws are plain Exceptions,
            // which Suspend catches.
            if(!CommonFunc.CheckDiskFreeSpace(strJobPath))
            {
                LoggerPSC.Default.Error(string.Format("Failed to Suspend2.ERROR_CODE:{0}", 10042));
                throw new Exception(10042.ToString());
            }
        }

        /// <summary>
        /// Get used schema info list
        /// </summary>
        /// <param name="docTypeBean">The document type bean.</param>
        /// <returns>The infomation for schema setting.</returns>
        private Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> GetUsedSchemaInfoList(DocumentTypeBean docTypeBean)
        {
            Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> dicSchemaInfo = new Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo>();
            // The list position is the key: entry i maps to the SHARP_TYPE whose numeric value is
            // i, so the list order must match the enum. Example: entries 0 and 2 enabled give keys
            // (SHARP_TYPE)0 and (SHARP_TYPE)2, and an empty list gives an empty dictionary.
            for (int i = 0; i < docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList.Count; i++)
            {
                // Only entries with m_bUseOutputFolder contribute their output file type and
                // compression.
                if (docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_bUseOutputFolder)
                {
                    try
                    {
                        DocumentTypeBean.SHARP_TYPE key = (DocumentTypeBean.SHARP_TYPE)i;
                        SchemaInfo schemaInfo = new SchemaInfo();
                        schemaInfo.m_OutputFileType = docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_OutputFileType;
                        schemaInfo.m_CompressionType = docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_CompressionType;
                        // Each i is used once, so Add cannot meet a duplicate key; any exception
                        // while building an entry is swallowed and that entry is left out.
                        dicSchemaInfo.Add(key, schemaInfo);
                    }
                    catch (System.Exception)
                    {
                        // do nothing
                    }

                }
            }
            return dicSchemaInfo;
        }

        #endregion
    }
}
