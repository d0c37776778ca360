/*
 * Drives the assisted add, replace, assisted replace, after-scan correction and rotate actions of
 * the full-page scan view. Each is entered from a handler that first checks ButtonEnabled and its
 * own enable flag, records the mode in GlobalVariablesModel.m_ScanMode, and locks the buttons
 * through SetButtonStatus. The assisted paths run Worker_AssistedScanWork on a BackgroundWorker to
 * ask ScanChannel whether assisted scanning is available, and the worker's completion delegate
 * then calls DoAddScan or DoReplaceScan. Replace and correction requests go to ScanChannel, after
 * which a scan proc worker waits on the channel callback. A completed handler then shows any
 * error, calls DoneEdit, reloads the images and restores the buttons. The shared Worker, doHandler
 * and compHandler fields are replaced on each assisted or rotate start and detached again by the
 * completion code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Properties;
using System.Xml.Serialization;
using System.Xml.Schema;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using System.ServiceModel;
using System.Windows.Interop;
using System.Diagnostics;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Starts an assisted add scan: once the capability check on the worker finishes, the
        /// completion delegate runs DoAddScan only if both assistedScanEnabled and IsAddScanEnabled
        /// are true, otherwise it releases the buttons with ResetButtonStatus(false, false).
        /// </summary>
        private void AssistedAddScan()
        {

            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                // Returns without changing any mode or button state while another action holds the
                // buttons or this action is disabled.
                if (ButtonEnabled == false || IsAssistedAddScanEnabled == false)
                {
                    return;
                }
                // Worker_AssistedScanWork reads m_ScanMode when the check fails; with
                // ASSISTEDADDSCAN stored here it shows MsgAssistScanUnsupport rather than the
                // after-scan-correction message.
                GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.ASSISTEDADDSCAN;
                SetScanVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN, true);

                // When m_bHasCheckedAssistedScan is already true no check and no scan run; the
                // else branch only releases the buttons locked just above.
                if (!m_bHasCheckedAssistedScan)
                {
                    // A fresh BackgroundWorker replaces the shared Worker field, so the IsBusy
                    // test below is always false for it and RunWorkerAsync is always called.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;

                    // BackgroundWorker raises RunWorkerCompleted on the synchronization context
                    // captured by RunWorkerAsync; the delegate first detaches itself and the
                    // handlers from the shared Worker before deciding whether to scan.
                    compHandler = delegate { 
                        if (Worker != null) 
                        { 
                            Worker.RunWorkerCompleted -= compHandler; 
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        // assistedScanEnabled already holds the check result here, because the
                        // worker's Dispatcher.Invoke call blocks until the check has run on the
                        // dispatcher thread.
                        if (assistedScanEnabled == true && IsAddScanEnabled == true)
                        {
                            DoAddScan();    
                        }
                        else
                        {
                            ResetButtonStatus(false, false);
                        }
                        return;
                    };

                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            // A start failure is only logged, so the buttons stay in the state
                            // SetButtonStatus gave them.
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Runs on the worker thread but does all its work inside a synchronous Dispatcher.Invoke
        /// on the main window at Background priority. The channel calls and message boxes therefore
        /// happen on the dispatcher thread, and the worker ends only after assistedScanEnabled is
        /// set. The empty string is only the argument the Action&lt;string&gt; signature requires.
        /// </summary>
        private void Worker_AssistedScanWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));

            try
            {
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>((s) =>
                {
                    try
                    {
                        // On success both the flag and the channel's scan mode are set to true;
                        // DoReplaceScan later reads GetScanMode to decide whether to disable the
                        // cancel button.
                        if (ScanChannel.IsAssistedScanEnable() == true)
                        {
                            assistedScanEnabled = true;
                            DocumentBeanChannel.SetScanMode(true);
                        }
                        else
                        {

                            assistedScanEnabled = false;
                            // Only the message depends on the mode: after-scan correction gets
                            // MsgNotSupportASCPSIPSetting, every other mode gets
                            // MsgAssistScanUnsupport; the flag is false either way, so the
                            // completion delegate skips the scan.
                            if (GlobalVariablesModel.m_ScanMode == TELDANEX.AlnoRix.Capture.Util.Const.SCAN_MODE.AFTERSCANCORRECTION)
                            {
                                Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgNotSupportASCPSIPSetting, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            }
                            else
                            {
                                Utilities.Instance.PSCMessageBox(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgAssistScanUnsupport, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                            }
                        }
                    }
                    catch (FaultException<PSCProcException> ex)
                    {
                        // A service fault also counts as unsupported. Other exceptions escape
                        // Invoke to the outer catch, which only logs and leaves
                        // assistedScanEnabled at its earlier value.
                        assistedScanEnabled = false;
                        Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN);
                        LoggerPSC.Default.Error(String.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", ex.Message));
                    }


                    return;

                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Starts a plain replace scan of the current page without a capability check. If an
        /// earlier assisted check set the channel's scan mode, it is set back with
        /// SetScanMode(false) before DoReplaceScan reads GetScanMode.
        /// </summary>
        private void ReplaceScan()
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsReplaceScanEnabled == false)
                {
                    return;
                }
                GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.REPLACESCAN;
                SetScanVisibility();
                SetButtonStatus(true);
                SetButtonStatus(CommonFunc.PROCESS_TYPE.REPLACESCAN, true);
                if (assistedScanEnabled == true)
                {
                    DocumentBeanChannel.SetScanMode(false);
                }
                DoReplaceScan();

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Sends the replace request for the page at m_iCurrentPageIndexInScanJob and hands the
        /// wait for the result to the scan proc's worker; every failure before that hand-off
        /// restores the buttons with both ResetButtonStatus overloads.
        /// </summary>
        private void DoReplaceScan()
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            int oldPageIndex = 0;
            int oldStreamCounter = 0;
            try
            {
                // Counts are read before the replace so they can travel in the callback argument
                // as the pre-scan values.
                int iOldPageCount = ScanChannel.GetPageCount();
                int iOldGroupCount = ScanChannel.GetGroupCount();

                // Without a selected document type no scan is attempted and no event is reported;
                // the buttons are restored the same way as on the exception paths.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    ResetButtonStatus();
                    ResetButtonStatus(true, true);
                    return;
                }

                EventLogInfo eventLogInfo = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN, TELDANEX.AlnoRix.Capture.Util.Const.EVENT_LOG_MSG.REPLACE_SCAN);
                Utilities.Instance.PSCReportEvent(eventLogInfo);
                // In assisted mode the main window's cancel button is disabled; the App.mainWin
                // null check covers a call made while no main window is set.
                if (DocumentBeanChannel.GetScanMode())
                {
                    if (App.mainWin != null)
                    {
                        App.mainWin.btnCancel.IsEnabled = false;
                    }
                }

                // The index is captured once so the same value feeds both the stream counter
                // lookup and the replace request.
                oldPageIndex = m_iCurrentPageIndexInScanJob;
                oldStreamCounter = Utilities.Instance.GetPageStreamCounter(oldPageIndex, iOldPageCount);
                // S0C003 and E0C003 bracket the ReplaceScan call in the info log, each with the
                // job ID and document type XML name, so an S0C003 without a matching E0C003 means
                // the call threw.
                LoggerPSC.Default.Info(String.Format("ScanFullPageViewModel.cs S0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.REPLACESCAN);
                ScanChannel.ReplaceScan(oldPageIndex, oldStreamCounter, true);
                LoggerPSC.Default.Info(String.Format("ScanFullPageViewModel.cs E0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                
                //callback 
                CallBackArgument cbArg = new CallBackArgument();
                cbArg.scanFullPageViewModel = this;
                cbArg.iOldPageCount = iOldPageCount;
                cbArg.iOldGroupCount = iOldGroupCount;
                // WorkerStart runs WorkSpaceInstance's Worker_ChannelCallBackWork with cbArg, and
                // ReplaceScanWorkerCompleted casts that worker's Result to CallBackArgument to
                // read PSCProcEx and DataDictionary.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(ReplaceScanWorkerCompleted), true, cbArg);


            }
            catch (FaultException<PSCProcException> ex)
            {
                // A fault from ScanChannel carries PSCProcException details: the error code is
                // logged, the message is shown, then the buttons are restored.
                LoggerPSC.Default.Error(String.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                ResetButtonStatus(true, true);
                LoggerPSC.Default.Error(String.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            }
        }
        /// <summary>
        /// Finishes a replace scan after the callback worker ends: it shows at most one message for
        /// a reported error, then calls DoneEdit, reloads the images, restores the buttons and
        /// detaches the shared worker handlers.
        /// </summary>
        private void ReplaceScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                // If Result is not a CallBackArgument, cbArg is null and the next line throws into
                // the general catch, which only logs, so DoneEdit and the button reset are
                // skipped.
                CallBackArgument cbArg = e.Result as CallBackArgument;
                // Error codes 10031 and 10054 take priority over the cancel flag and both show
                // Msg2DBarcodeUnreg. A cancelled scan gets an information box after
                // SetPSCWindowOnFocus, and any other error goes to ShowScanErrorMessage.
                if (cbArg.PSCProcEx != null)
                {
                    if (cbArg.PSCProcEx.ErrorCode == 10031 || cbArg.PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled == true)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Strings.MsgCancelScan, Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo, null);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(cbArg.PSCProcEx, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                    }
                }

                // The completed callback reads the new counts back from DataDictionary, not from
                // the fields set on cbArg before the worker started; neither local is used below.
                int iOldPageCount = (int)cbArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.PageCount.ToString()].Object;
                int iOldGroupCount = (int)cbArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.GroupCount.ToString()].Object;

                // These steps run whether or not an error was reported, so a failed replace still
                // ends the edit and restores both button sets.
                ScanChannel.DoneEdit();
                SetMultiImageSource(true, false, null);
                ResetButtonStatus();
                ResetButtonStatus(true, true);
                // Removing a handler that is not attached has no effect, so after a plain
                // ReplaceScan this changes nothing, and after an assisted replace it repeats the
                // removal the completion delegate already did.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                LoggerPSC.Default.Error(String.Format("Failed to ReplaceScanWorkerCompleted.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ReplaceScanWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
        }


        /// <summary>
        /// Follows the same flow as AssistedAddScan, except that the completion delegate first
        /// releases the buttons with ResetButtonStatus(false, false) and then runs DoReplaceScan
        /// when assistedScanEnabled and IsReplaceScanEnabled are both true.
        /// </summary>
        private void AssistedReplaceScan()
        {

            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));

            try
            {
                if (ButtonEnabled == false || IsAssistedReplaceScanEnabled == false)
                {
                    return;
                }
                GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.ASSISTEDREPLACESCAN;
                SetScanVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDREPLACSCAN, true);

                if (!m_bHasCheckedAssistedScan)
                {
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;

                    compHandler = delegate { 
                        if (Worker != null) 
                        { 
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler; 
                            Worker.ProgressChanged -= chgHandler;
                        }
                        // The buttons are released before the scan decision, so in the else branch
                        // the same reset runs twice, and DoReplaceScan starts without the locked
                        // state SetButtonStatus set above.
                        ResetButtonStatus(false, false);

                        if (assistedScanEnabled == true && IsReplaceScanEnabled == true)
                        {
                            // DoReplaceScan runs here after the successful check called
                            // SetScanMode(true), unlike ReplaceScan, which sets the mode to false
                            // first.
                            DoReplaceScan();
                            
                        }
                        else
                        {
                            ResetButtonStatus(false, false);
                        }
                        return;
                    };

                    Worker.RunWorkerCompleted += compHandler;
                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            Worker.RunWorkerAsync();
                        }
                        catch (Exception ex)
                        {
                            LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                        }
                    }
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to AssistedReplaceScan.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Starts after-scan correction without the assisted capability check: it sets the
        /// channel's scan mode to true directly and calls DoAfterScanCorrection, unless
        /// m_bHasCheckedAssistedScan is true, in which case it only releases the buttons.
        /// </summary>
        private void AfterScanCorrection()
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsAfterScanCorrectionEnabled == false)
                {
                    return;
                }

                // Any Worker_AssistedScanWork run while this mode is stored shows
                // MsgNotSupportASCPSIPSetting when the check fails.
                GlobalVariablesModel.m_ScanMode = Util.Const.SCAN_MODE.AFTERSCANCORRECTION;
                SetScanVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION, true);
                if (!m_bHasCheckedAssistedScan)
                {
                    DocumentBeanChannel.SetScanMode(true);
                    DoAfterScanCorrection();
                
                }
                else
                {
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Asks ScanChannel to re-scan only the current page, passed as a one-element array; for
        /// example, with m_iCurrentPageIndexInScanJob equal to 3 the request is ASCReplaceScan([3],
        /// true).
        /// </summary>
        private void DoAfterScanCorrection()
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                List<int> pageIndex = new List<int>();
                pageIndex.Add(m_iCurrentPageIndexInScanJob);
                // The list was just created with one element, so this condition is always true.
                if (pageIndex != null && pageIndex.Count > 0)
                {
                    // After the request returns, the scan proc's worker waits on the channel
                    // callback and hands its result to AfterScanCorrectionWorkerComplete; null is
                    // passed as the argument, unlike DoReplaceScan, which supplies a
                    // CallBackArgument with the old counts.
                    ScanChannel.ASCReplaceScan(pageIndex.ToArray(), true);
                    //callback 
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(AfterScanCorrectionWorkerComplete), true, null);

                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // Only a service fault releases the buttons here, with ResetButtonStatus(false,
                // true); other exceptions are only logged, and the buttons keep the state
                // SetButtonStatus gave them.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(String.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// Ends after-scan correction: shows any error the callback reported, then calls DoneEdit,
        /// reloads the images and restores the buttons with ResetButtonStatus(true, true) alone,
        /// without the parameterless overload the replace completion also calls.
        /// </summary>
        private void AfterScanCorrectionWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                // A null Result makes cbArg null, and the next line then throws into the general
                // catch, which only logs and skips DoneEdit and the reset.
                CallBackArgument cbArg = e.Result as CallBackArgument;
                if (cbArg.PSCProcEx != null)
                {
                    Utilities.Instance.ShowScanErrorMessage(cbArg.PSCProcEx, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                }
                ScanChannel.DoneEdit();
                SetMultiImageSource(true, false, null);
                ResetButtonStatus(true, true);
                // The shared worker handlers are detached here as well, although this path starts
                // no BackgroundWorker of its own.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                LoggerPSC.Default.Error(String.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
        }
        

        /// <summary>
        /// Rotates the current image by running Worker_RotateWork on a new shared BackgroundWorker.
        /// The requested degree is stored in m_rotateDegree before the worker starts, and the
        /// completion delegate reloads the images and releases the buttons with
        /// ResetButtonStatus(false, true).
        /// </summary>
        private void Rotate(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES rotateDegree)
        {
            LoggerPSC.Default.Debug(String.Format("{0}{1}:Start", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
            try
            {
                m_rotateDegree = rotateDegree;
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ROTATE, true);
                // CW90, CCW90 and CW180 map to ROTATE90, ROTATENEGATIVE90 and ROTATE180, and each
                // calls SetRotateVisibility; any other value leaves m_RotateMode unchanged and
                // skips the visibility update, but the worker still starts.
                if (m_rotateDegree == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CW90)
                {
                    GlobalVariablesModel.m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATE90;
                    SetRotateVisibility();
                }
                if (m_rotateDegree == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CCW90)
                {
                    GlobalVariablesModel.m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATENEGATIVE90;
                    SetRotateVisibility();
                }
                if (m_rotateDegree == TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean.ROTATE_DEGREES.CW180)
                {
                    GlobalVariablesModel.m_RotateMode = Util.Const.EDITROTATE_MODE.ROTATE180;
                    SetRotateVisibility();
                }
             
                // Replacing Worker drops the field's reference to any earlier worker; the fresh
                // instance is never busy, so RunWorkerAsync below always runs.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_RotateWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // An exception thrown by the work handler arrives in RunWorkerCompleted's event
                // arguments, which this delegate ignores, so the images are reloaded and the
                // buttons released either way.
                compHandler = delegate { 
                    if (Worker != null) 
                    { 
                        Worker.RunWorkerCompleted -= compHandler; 
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    SetMultiImageSource(true, false, null);
                    ResetButtonStatus(false, true);
                    return;
                };

                Worker.RunWorkerCompleted += compHandler;
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }

            }
            catch (FaultException<PSCProcException> ex)
            {
                // These catches see only failures in the synchronous setup above, never in the
                // rotation worker itself.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail,CommonFunc.PROCESS_TYPE.ROTATE);
                LoggerPSC.Default.Error(String.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
                ResetButtonStatus(false, true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to Rotate.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(String.Format("{0}{1}:End", "ScanFullPageViewModel.cs ", MethodBase.GetCurrentMethod()));
        }
    }
}
