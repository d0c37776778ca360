/*
 * Receives callbacks from the processing service over a WCF duplex channel and turns them into
 * screen updates or replies. The class is marked with UseSynchronizationContext off and Multiple
 * concurrency, so each callback runs on a service thread, possibly at the same time as another.
 * Handlers that show dialogs or touch scan view models queue that work onto the main window's
 * Dispatcher with BeginInvoke and return at once. Others set error properties on the main window
 * object directly on the service thread. Replies go back through SetCallBackResult, which sends a
 * dictionary keyed by GENERIC_DATA_KEY names over the scan channel of the proc chosen by procKey.
 * OnAfterOperation stores its result in the shared CallBackArg object instead of replying.
 */
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// PSCProc->PSC:Callback event
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ProcCallBack : IEvent
    {
        /// <summary>
        /// the instance of IScan.
        /// </summary>
        private IScan ScanChannel
        {
            get
            {
                // Resolved anew on every access from the CommunicationTool singleton using
                // procKey; nothing is cached in this class, so each reply looks the channel up
                // again.
                return CommunicationTool.Instance.GetProc(procKey).GetScanChannel();
            }
        }
        /// <summary>
        /// the instance of IDocumentTypeBean.
        /// </summary>
        private IDocumentTypeBean DocumentBeanChannel
        {
            get
            {
                // Looked up the same way as ScanChannel, through the proc selected by procKey.
                return CommunicationTool.Instance.GetProc(procKey).GetDocumentTypeBeanChannel();
            }
        }
        /// <summary>
        /// the instance of IControl.
        /// </summary>
        private IControl ReleaseCtrl
        {
            get
            {
                // Unlike the two properties above, this channel does not depend on procKey: it is
                // the control channel registered under RELEASECTRL, which OnUpdateCounter uses to
                // announce a released job.
                return CommunicationTool.Instance.GetControlChannel(CommonTool.CTRL_PROC_KEY.RELEASECTRL);
            }
        }

        /// <summary>
        /// Fixed at construction; it decides which proc's channels ScanChannel and
        /// DocumentBeanChannel return, so replies from SetCallBackResult go back to that proc.
        /// </summary>
        private CommonFunc.PROC_KEY procKey;
        /// <summary>
        /// Shared state assigned from outside this class. OnAfterOperation writes into it and
        /// OnAfterPageScan reads the view models from it. When it is null, OnAfterOperation drops
        /// the notification, and OnAfterPageScan's queued work throws for scan types 0, 1, 51 and
        /// 56, which its inner catch logs.
        /// </summary>
        public CallBackArgument CallBackArg;

        public ProcCallBack(CommonFunc.PROC_KEY procKey)
        {
            // Only the key is stored; CallBackArg stays null until a caller assigns it.
            this.procKey = procKey;
        }

        /// <summary>
        /// Send an notification when an operation(New/Open/Close/Delete/Save) is finished
        /// </summary>
        public void OnAfterOperation(PSCProcException procEx, Dictionary<string, GenericData> dic = null)
        {
            // Without a CallBackArg there is nowhere to keep the outcome, so the call does nothing
            // and the exception and data are lost.
            if (this.CallBackArg != null)
            {
                this.CallBackArg.PSCProcEx = procEx;
                this.CallBackArg.DataDictionary = dic;
                // Written last, after the exception and dictionary, marking the argument as
                // holding a finished operation's result.
                this.CallBackArg.OperationCompleted = true;
            }
        }
        /// <summary>
        /// Send an notification when an PageScan is finished
        /// </summary>
        public void OnAfterPageScan(PageInfo pageInfo, int iScanType, PagesInfo pagesInfo)
        {
            // Start and End are logged around the scheduling only; because the display work is
            // queued with BeginInvoke, End is usually logged before the page is shown.
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The view-model calls are queued to the main window's Dispatcher because this
                // callback runs on a service thread. The method returns without waiting, and the
                // outer catch covers only failures in queuing, such as App.mainWin not being
                // usable.
                App.mainWin.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        // Scan types 0 and 56 (written as 51 + 5) are shown as batch scans, and
                        // only in the browse view. Any value other than 0, 1, 51 and 56 falls
                        // through every branch and shows nothing.
                        if (iScanType == 0 || iScanType == 51 + 5)
                        {
                            ScanBrowseViewModel scanBrowseViewModel = this.CallBackArg.scanBrowseViewModel;
                            if (scanBrowseViewModel != null)
                            {
                                // The raw number is cast to PROCESS_TYPE unchanged; for example,
                                // 56 arrives as the PROCESS_TYPE value 56.
                                scanBrowseViewModel.ShowBatchScanImage(pageInfo, (CommonFunc.PROCESS_TYPE)iScanType, pagesInfo);
                            }
                        }
                        else if (iScanType == 1)
                        {
                            // For type 1 the four view models are tried in a fixed order, and only
                            // the first non-null one gets the page. For example, with browse null
                            // and thumbnail set, the thumbnail view shows it and the full-page and
                            // two-page views are skipped even if set.
                            ScanBrowseViewModel scanBrowseViewModel = this.CallBackArg.scanBrowseViewModel;
                            ScanThumbnailViewModel scanThumbnailViewModel = this.CallBackArg.scanThumbnailViewModel;
                            ScanFullPageViewModel scanFullpageViewModel = this.CallBackArg.scanFullPageViewModel;
                            ScanTwoPageViewModel scanTwopageViewModel = this.CallBackArg.scanTwoPageViewModel;
                            if (scanBrowseViewModel != null)
                            {
                                scanBrowseViewModel.ShowOtherScanImage(pageInfo, (CommonFunc.PROCESS_TYPE)iScanType, pagesInfo);
                            }
                            else if (scanThumbnailViewModel != null)
                            {
                                scanThumbnailViewModel.ShowOtherScanImage(pageInfo, (CommonFunc.PROCESS_TYPE)iScanType, pagesInfo);
                            }
                            else if (scanFullpageViewModel != null)
                            {
                                scanFullpageViewModel.ShowOtherScanImage(pageInfo, (CommonFunc.PROCESS_TYPE)iScanType, pagesInfo);
                            }
                            else if (scanTwopageViewModel != null)
                            {
                                scanTwopageViewModel.ShowOtherScanImage(pageInfo, (CommonFunc.PROCESS_TYPE)iScanType, pagesInfo);
                            }
                        }
                        else if (iScanType == 51)
                        {
                            // Type 51 goes only to the browse view, through ShowOtherScanImage
                            // rather than the batch path used for 0 and 56.
                            ScanBrowseViewModel scanBrowseViewModel = this.CallBackArg.scanBrowseViewModel;
                            if (scanBrowseViewModel != null)
                            {
                                scanBrowseViewModel.ShowOtherScanImage(pageInfo, (CommonFunc.PROCESS_TYPE)iScanType, pagesInfo);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors in the queued work happen after this method has returned, so they
                        // are only logged here and nothing reports them to the caller.
                        LoggerPSC.Default.Error(string.Format("Failed to OnAfterPageScan.Error:{0}", ex.Message));
                    }
                }));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to OnAfterPageScan.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification when update release job counter.
        /// </summary>
        public void OnUpdateCounter(string jobId, string profileName, SuspendJobBean suspendJobBean, List<int> pageCounter, List<int> docCounter)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Created outside the lambda so the queued work can fill it; the reply is sent from
            // the UI thread when that work runs, not before this method returns.
            Dictionary<string, GenericData> dic = new Dictionary<string, GenericData>();
            try
            {
                // Queued at Background priority, below input and rendering. The empty string only
                // fills the Action<string> parameter, which the lambda ignores.
                App.mainWin.Dispatcher.BeginInvoke(new Action<string>((s) =>
                {
                    // Built before the try so the finally block can hand it to ReleaseCtrlLost
                    // even when a later step throws.
                    ReleaseJobInfo relJob = new ReleaseJobInfo(jobId, profileName, suspendJobBean);
                    // Starts false, so any path that never assigns it reports failure.
                    bool realeaseCtrlFlg = false;
                    try
                    {
                        // The profile counters are updated and the release is announced only in
                        // server mode; otherwise the flag is set true without any of that work,
                        // and ReleaseCtrlLost is skipped.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            LoggerPSC.Default.Info(String.Format("ProcCallBack.cs S0F009 {0},{1}", jobId, profileName));
                            // The boolean returned here becomes the reply to the service. The
                            // steps after it still run when it is false, and an exception in any
                            // step clears the flag.
                            realeaseCtrlFlg = StorageProfileFunc.Instance.UpdateDocumentProfile(profileName, pageCounter, docCounter);
                            LoggerPSC.Default.Info(String.Format("ProcCallBack.cs E0F009 {0},{1}", jobId, profileName));
                            // Runs after the profile update and resets the job's control state to
                            // NONE in the shared job folder before the release is announced.
                            Utilities.Instance.UpdateJobCtrlExecStatus(GlobalVariablesModel.GetJobShareFolder(), jobId, SuspendJobBean.JOB_CTRL_STATE.NONE);
                            // The announcement goes over the RELEASECTRL control channel. If it
                            // throws, the catch below turns the reply false, even though the
                            // profile and job state were already updated.
                            this.ReleaseCtrl.NotifyJobReleased(jobId, profileName);
                            // Last step: records locally that this job's release was notified.
                            GlobalVariablesModel.ReleasingJobNotified(jobId);
                        }
                        else
                        {
                            realeaseCtrlFlg = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        realeaseCtrlFlg = false;
                        LoggerPSC.Default.Error(string.Format("Failed to OnUpdateCounter.Error:{0}", ex.Message));
                    }
                    finally
                    {
                        // Any failure, whether false from the profile update or an exception,
                        // reports the job through ReleaseCtrlLost before replying. For example, an
                        // exception at NotifyJobReleased leads to ReleaseCtrlLost and a "False"
                        // reply.
                        if (!realeaseCtrlFlg)
                        {
                            WorkSpaceInstance.Instance.ReleaseCtrlLost(relJob);
                        }
                        // The flag travels as text, true becoming "True" under
                        // OTHER_REALESE_PROC_CALLBACK_RESULT. Because this is a finally block, the
                        // reply is sent on every path once the queued work runs.
                        dic.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(realeaseCtrlFlg.ToString()));
                        SetCallBackResult(dic);
                    }
                }), System.Windows.Threading.DispatcherPriority.Background, "");
            }
            catch (Exception ex)
            {
                // Only failures in queuing land here. The queued work then never runs, so no reply
                // is sent and ReleaseCtrlLost is not called.
                LoggerPSC.Default.Error(string.Format("Failed to OnUpdateCounter.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Sharepoint upload overwrite message
        /// </summary>
        public void OnSPUploadFileOverWrite(string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Captured by the lambda and assigned there; its initial false is never sent, because
            // the reply is built only after the dialog call returns.
            bool? result = false;
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // The overwrite question is asked through CallBackDialog on the UI thread. Its
                // answer goes back through SetCallBackResult only when the dialog call returns,
                // after this method has already returned.
                App.mainWin.Dispatcher.BeginInvoke(new Action<string>(s =>
                {
                    try
                    {
                        result = CallBackDialog.SPFileOverWrite(fileName);
                        // The nullable answer is sent as its text; for example, true becomes
                        // "True".
                        args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(result.ToString()));
                        this.SetCallBackResult(args);
                    }
                    catch (Exception ex)
                    {
                        // If the dialog call throws, the error is only logged and no result is
                        // sent to the service.
                        LoggerPSC.Default.Error(String.Format("Failed to OnSPUploadFileOverWrite.Error:{0}", ex.Message));
                    }
                }), System.Windows.Threading.DispatcherPriority.Background, "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnSPUploadFileOverWrite.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Next file is exist or Not fix undefined file name tag.
        /// </summary>
        public void OnFixFileName()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Filled only on failure; on success this method sends no reply itself.
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // Runs on the service thread without the Dispatcher. It sets properties on the
                // main window object so the release-error area is shown with
                // CompleteBatchErrorType "FixFileName", and sends nothing back when this succeeds.
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                // Every handler that shows the release error uses the same margin (0, 6, 60, 0),
                // so the status message is placed identically for each error type.
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "FixFileName";

            }
            catch (Exception ex)
            {
                // If setting the window properties throws, the reply is sent here instead, as
                // "False" under OTHER_REALESE_PROC_CALLBACK_RESULT.
                bool flgResult = false;
                LoggerPSC.Default.Error(String.Format("Failed to OnFixFileName.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(flgResult.ToString()));
                SetCallBackResult(args);
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know the sharp type.
        /// </summary>
        public void OnMultiTiffOver2GB(DocumentTypeBean.SHARP_TYPE sharpType, int pageIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // Same pattern as OnFixFileName, but the sharp type and page index are stored on
                // the window together with the error type.
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "MultiTiffOver2GB";
                mainwindow.SharpType = sharpType;
                mainwindow.MultiTiffOver2GBPageIndex = pageIndex;
            }
            catch (Exception ex)
            {
                // The failure reply is "False", as in the other handlers that set window
                // properties.
                bool flgResult = false;
                LoggerPSC.Default.Error(String.Format("Failed to OnMultiTiffOver2GB.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(flgResult.ToString()));
                SetCallBackResult(args);
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know Over write message.
        /// </summary>
        public void OnOverWriteToAsk()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // Same as OnFixFileName with error type "OverWriteToAsk". No file name is passed,
                // so this method leaves CompleteBatchFileName as it was.
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "OverWriteToAsk";

            }
            catch (Exception ex)
            {
                bool flgResult = false;
                LoggerPSC.Default.Error(String.Format("Failed to OnOverWriteToAsk.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(flgResult.ToString()));
                SetCallBackResult(args);
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know Over write a existing file.
        /// </summary>
        public void OnOverWrite(string fileName, bool hasExistOverwriteErr)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // Unlike OnOverWriteToAsk, this method also stores the file name and the
                // hasExistOverwriteErr flag alongside the error type.
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                mainwindow.hasExistOverwriteErr = hasExistOverwriteErr;
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "OverWrite";
                mainwindow.CompleteBatchFileName = fileName;
            }
            catch (Exception ex)
            {
                // The failure reply is "False" under the result key.
                bool flgResult = false;
                LoggerPSC.Default.Error(String.Format("Failed to OnOverWrite.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(flgResult.ToString()));
                SetCallBackResult(args);
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know scan duplex
        /// </summary>
        public void OnScanVirtualDuplex()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool? result = false;
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // Same dialog pattern as OnSPUploadFileOverWrite: CallBackDialog.ScanDuplex runs
                // on the UI thread at Background priority, and its answer is sent as text. Errors
                // are logged under the name OnScanDuplex.
                App.mainWin.Dispatcher.BeginInvoke(new Action<string>(s =>
                {
                    try
                    {
                        result = CallBackDialog.ScanDuplex();
                        args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(result.ToString()));
                        this.SetCallBackResult(args);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to OnScanDuplex.Error:{0}", ex.Message));
                    }
                }), System.Windows.Threading.DispatcherPriority.Background, "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnScanDuplex.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know times of stop with jam reach
        /// </summary>
        public void OnJam()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool? result = false;
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                // Same dialog pattern, using CallBackDialog.StopWithJam; errors are logged under
                // the name OnStopWithJam.
                App.mainWin.Dispatcher.BeginInvoke(new Action<string>(s =>
                {
                    try
                    {
                        result = CallBackDialog.StopWithJam();
                        args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(result.ToString()));
                        this.SetCallBackResult(args);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to OnStopWithJam.Error:{0}", ex.Message));
                    }
                }), System.Windows.Threading.DispatcherPriority.Background, "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnStopWithJam.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know not support multifeed
        /// </summary>
        /// <param name="isSetAIQC">AIQC is set or not</param>
        public void OnNotSupportAIQCOrMultifeed(bool isSetAIQC, bool isSetMultiFeed)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            bool? result = false;
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                App.mainWin.Dispatcher.BeginInvoke(new Action<string>(s =>
                {
                    try
                    {
                        // Both flags are passed to the dialog as received, and the dialog's answer
                        // becomes the reply.
                        result = CallBackDialog.DoNotSupportAIQCOrMultifeed(isSetAIQC,isSetMultiFeed);
                        args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(result.ToString()));
                        this.SetCallBackResult(args);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(String.Format("Failed to OnNotSupportAIQCOrMultiFeed.Error:{0}", ex.Message));
                    }
                }), System.Windows.Threading.DispatcherPriority.Background, "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to OnNotSupportAIQCOrMultiFeed.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know this file need the pdf password
        /// </summary>
        public void OnSetPDFPassword()
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Filled only on failure.
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "SetPDFPassword";
            }
            catch (Exception ex)
            {
                // This failure reply differs from the others: it goes under the PDFPassword key
                // rather than the result key, with String.Empty as the value.
                string result = String.Empty;
                LoggerPSC.Default.Error(String.Format("Failed to OnSetPDFPassword.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.PDFPassword.ToString(), new GenericData(result.ToString()));
                this.SetCallBackResult(args);

            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know FTP upload file and have sql file has the same name and is not SPLIT mode
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="result">user select overwrite or skip upload</param>
        public void OnFTPUploadFileOverWrite(string fileName, int result)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();

            try
            {
                // The incoming result is stored on the window as FTPUploadFileOverWriteResult,
                // together with the file name and error type.
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "FTPUploadFileOverWrite";
                mainwindow.CompleteBatchFileName = fileName;
                mainwindow.FTPUploadFileOverWriteResult = result;
            }
            catch (Exception ex)
            {
                // On failure the incoming result is replaced with 1 and sent under FTP_RESULT,
                // with FTP_APPLYALL "False"; the value the caller passed is discarded.
                result = 1;
                bool flg = false;
                LoggerPSC.Default.Error(String.Format("Failed to OnFTPUploadFileOverWrite.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.FTP_RESULT.ToString(), new GenericData(result.ToString()));
                args.Add(CommonFunc.GENERIC_DATA_KEY.FTP_APPLYALL.ToString(), new GenericData(flg.ToString()));
                SetCallBackResult(args);
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Send an notification to know FTP upload file is err
        /// </summary>
        /// <param name="fileName">file name</param>
        public void OnFTPUploadFileErr(string fileName)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
            try
            {
                var mainwindow = WorkSpaceInstance.Instance.getMainWindowInstance();
                mainwindow.ReleaseErrorVisibility = true;
                mainwindow.StatusMessageMargin = new Thickness(0, 6, 60, 0);
                mainwindow.CompleteBatchErrorType = "FTPUploadFileErr";
                mainwindow.CompleteBatchFileName = fileName;
            }
            catch (Exception ex)
            {
                // The failure reply uses FTP_RESULT 2 with FTP_APPLYALL "False", where
                // OnFTPUploadFileOverWrite uses 1.
                int result = 2;
                bool flg = false;
                LoggerPSC.Default.Error(String.Format("Failed to OnFTPUploadFileErr.Error:{0}", ex.Message));
                args.Add(CommonFunc.GENERIC_DATA_KEY.FTP_RESULT.ToString(), new GenericData(result.ToString()));
                args.Add(CommonFunc.GENERIC_DATA_KEY.FTP_APPLYALL.ToString(), new GenericData(flg.ToString()));
                SetCallBackResult(args);
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// DoAbort
        /// </summary>
        public void OnDoAbort(string jobId)
        {
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Runs wholly on the service thread with no Dispatcher call, so the reply is sent
                // before the method returns.
                Dictionary<string, GenericData> args = new Dictionary<string, GenericData>();
                // flg is what IsJobAborted reports for this job and DO_ABORT;
                // WorkingJobStatusUpdate is called with DO_ABORT and false only when flg is false.
                bool flg = GlobalVariablesModel.IsJobAborted(jobId, CommonFunc.PROCESS_TYPE.DO_ABORT);
                if (!flg)
                {
                    GlobalVariablesModel.WorkingJobStatusUpdate(jobId, CommonFunc.PROCESS_TYPE.DO_ABORT, false);
                }
                // The reply carries flg itself; for example, it is "False" for a job whose status
                // was just updated here.
                args.Add(CommonFunc.GENERIC_DATA_KEY.OTHER_REALESE_PROC_CALLBACK_RESULT.ToString(), new GenericData(flg.ToString()));
                SetCallBackResult(args);
            }
            catch (Exception ex)
            {
                // An exception before the reply is built means no reply is sent.
                LoggerPSC.Default.Error(String.Format("Failed to OnDoAbort.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ProcCallBack.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// SetCallBackResult
        /// </summary>
        private void SetCallBackResult(Dictionary<string, GenericData> args)
        {
            try
            {
                // Each send resolves the scan channel again through procKey.
                ScanChannel.SetCallBackResult(args);
            }
            catch (Exception ex)
            {
                // Send failures are only logged, so callers are not told that a reply was lost.
                LoggerPSC.Default.Error(string.Format("Failed to SetCallBackResult.Error:{0}", ex.Message));
            }
        }
    }
}
