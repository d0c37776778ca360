/*
 * Drives the assisted add, replace, assisted replace, after-scan correction and rotate actions of
 * a two-page scan view. Each entry point checks the button flags, writes the scan mode to
 * GlobalVariablesModel, updates visibility and button state, then calls the scan channel directly
 * or starts a BackgroundWorker. The assisted flows first probe assisted-scan availability on the
 * UI dispatcher, and their completion lambda then continues into DoAddScan or DoReplaceScan.
 * Replace scan and after-scan correction hand the rest to the SCAN proc worker, whose completion
 * handler calls DoneEdit, clears the images and restores the buttons. The fields Worker,
 * doHandler, compHandler and chgHandler are shared by all these flows and are replaced whenever a
 * flow builds a new worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using System.ComponentModel;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Properties;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// This class allows us to work with scanned images.
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region Methods

        #region private

        #region AssistedAddScan

        /// <summary>
        /// Switch to assisted add scan page.
        /// </summary>
        private void AssistedAddScan()
        {
            
            // Start and End debug lines bracket each method in this class; where the End line sits
            // in finally, it is written on early returns too.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Nothing happens while the buttons are locked or this action is disabled; the
                // early return still runs finally, so the End line is logged.
                if (ButtonEnabled == false || IsAssistedAddScanEnabled == false)
                {
                    return;
                }

                /*Switch Visibility.*/
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ASSISTEDADDSCAN;
                // The mode is written to the global model first, so every call after this point
                // sees ASSISTEDADDSCAN, including the probe in Worker_AssistedScanWork that
                // compares m_ScanMode.
                SetScanVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN);
                //If assisted scan was proccessed actively, no need to determine assisted scan availability.
                if (!m_bHasCheckedAssistedScan)
                {
                    // A new BackgroundWorker replaces the shared field. The completion lambda
                    // reads Worker and compHandler when it runs, so it detaches whatever those
                    // fields hold at that moment.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    compHandler = (s, f) =>
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        // assistedScanEnabled was set by Worker_AssistedScanWork. The flow
                        // continues into the actual scan only when the probe succeeded and add
                        // scan is still enabled; otherwise the buttons are restored.
                        if (assistedScanEnabled == true && IsAddScanEnabled == true)
                        {
                            DoAddScan();
                        }
                        else
                        {
                            ResetButtonStatus(false, false);
                        }
                    };
                    /*ScanWorkerCompleted event handler*/
                    Worker.RunWorkerCompleted += compHandler;
                    // The worker was just created, so it is idle here. If RunWorkerAsync throws,
                    // the error is only logged, the completion lambda never runs, and the buttons
                    // disabled above are not restored.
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
                    // When assisted scan has already been checked, no probe or scan runs; the
                    // buttons are restored and the method returns.
                    ResetButtonStatus(false, false); 
                    return;
                }
            }
            catch (Exception er)
            {
                
                // Any exception in the setup above is only logged, so the scan mode and button
                // state already set stay as they are.
                LoggerPSC.Default.Error(string.Format("Failed to AssistedAddScan.ErrorCode:{0}", er.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// assisted worker DoWork event.use SP Module
        /// </summary>
        private void Worker_AssistedScanWork(object sender, DoWorkEventArgs e)
        {
            
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Invoke runs the probe on the main window's dispatcher. The channel calls and any
                // message box therefore happen on the UI thread, and this worker thread waits
                // until they finish. The lambda ignores the empty string passed in.
                Dispatcher disp = App.mainWin.Dispatcher;
                disp.Invoke(DispatcherPriority.Background, new Action<string>(
                    s =>
                    {
                        try
                        {
                            // A true result turns on assisted scan mode for the document channel.
                            // DoReplaceScan later reads this mode back to decide whether to
                            // disable the Cancel button.
                            if (ScanChannel.IsAssistedScanEnable())
                            {
                                assistedScanEnabled = true;
                                //Set Scan Mode:
                                DocumentBeanChannel.SetScanMode(true);
                            }
                            else
                            {
                                assistedScanEnabled = false;
                                // The message depends on the current mode: after-scan correction
                                // gets MsgNotSupportASCPSIPSetting, and any other mode gets
                                // MsgAssistScanUnsupport.
                                if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                                {
                                    Utilities.Instance.PSCMessageBox(Strings.MsgNotSupportASCPSIPSetting, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                                }
                                else
                                {
                                    Utilities.Instance.PSCMessageBox(Strings.MsgAssistScanUnsupport, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                                }
                            }
                        }
                        catch (FaultException<PSCProcException> ex)
                        {
                            // A proc fault counts as unavailable, so the completion lambda takes
                            // its reset branch.
                            assistedScanEnabled = false;
                            Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN);
                            
                            LoggerPSC.Default.Error(string.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", ex.Message));
                        }
                    }), "");
            }
            catch (Exception er)
            {
                
                // Exceptions other than the proc fault are raised out of Dispatcher.Invoke and
                // land here. They are only logged, and assistedScanEnabled keeps the value it had
                // before this probe.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_AssistedScanWork.ErrorCode:{0}", er.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        #endregion

        #region Replace Scan

        /// <summary>
        /// Replace Scan.
        /// </summary>
        private void ReplaceScan()
        {
            
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsReplaceScanEnabled == false)
                {
                    return;
                }

                /*Switch Visibility.*/
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.REPLACESCAN;
                SetScanVisibility();
                SetButtonStatus(true);
                /*Set control button disable.*/
                SetButtonStatus(CommonFunc.PROCESS_TYPE.REPLACESCAN);
                // If an earlier assisted probe succeeded, scan mode is switched back off. This
                // plain replace then does not run in assisted mode, and DoReplaceScan does not
                // disable the Cancel button.
                if (assistedScanEnabled == true)
                {
                    //Set Scan Mode:
                    DocumentBeanChannel.SetScanMode(false);
                }
                // DoReplaceScan runs synchronously on this thread and starts its own proc worker
                // for the part after the channel call.
                DoReplaceScan();
            }
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScan.ErrorCode:{0}", er.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Replace scan execute.
        /// </summary>
        private void DoReplaceScan()
        {
            
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            int index = 0;
            int counter = 0;
            try
            {
                // Page and group counts are taken before anything changes. oldPageCount bounds the
                // index calculation below, and both counts reach the completion handler through
                // CallBackArgument.
                int oldPageCount = ScanChannel.GetPageCount();
                int oldGroupCount = ScanChannel.GetGroupCount();
                /*When no image is scanned:*/
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    // With no document type loaded there is nothing to replace, so both reset
                    // overloads run and no event is written.
                    ResetButtonStatus();
                    ResetButtonStatus(true, true);
                    return;

                }
                /*Write to EventLog*/
                EventLogInfo eventLog = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN, Const.EVENT_LOG_MSG.REPLACE_SCAN);
                Utilities.Instance.PSCReportEvent(eventLog);
                //Disable Cancel Button in WorkSpaceWindow.
                if (DocumentBeanChannel.GetScanMode())
                {
                    //Disable Cancel Button.
                    if (App.mainWin != null)
                    {
                        // Cancel is disabled only when the channel reports assisted scan mode, as
                        // after a successful probe in AssistedReplaceScan.
                        App.mainWin.btnCancel.IsEnabled = false;
                    }
                }
                /*Double
               *  index{left  4 index ,rifht 4 index},then get more info in left 4 index*/
                if (isCheckedLeft.Value && isCheckedRight.Value)
                {
                    // Reaching here needs both nullable flags to hold a value; a null one makes
                    // .Value throw, and the general catch resets the buttons. With both pages
                    // checked, the span starts at the left page and ends where the right page's
                    // counted range ends. For example, current 4, next 6 and a right-page counter
                    // of 2 give counter = 6 + 2 - 4 = 4.
                    index = m_iCurrentPageIndexInScanJob;
                    int rightIndex;
                    rightIndex = Utilities.Instance.GetPageStreamCounter(m_iNextPageIndexInScanJob, oldPageCount);
                    counter = m_iNextPageIndexInScanJob + rightIndex - m_iCurrentPageIndexInScanJob;
                }
                else
                {
                    /*single
                   left  or  right index,then get more info*/
                    if (isCheckedLeft == true)
                    {
                        index = m_iCurrentPageIndexInScanJob;
                    }
                    else if (isCheckedRight == true)
                    {
                        index = m_iNextPageIndexInScanJob;
                    }
                    // The counter comes from the single chosen page, so index 6 with a counter of
                    // 2 passes (6, 2) to ReplaceScan. If neither side is checked, index stays 0.
                    counter = Utilities.Instance.GetPageStreamCounter(index, oldPageCount);
                }
                // S0C003 and E0C003 bracket the ReplaceScan call in the info log with the job ID
                // and document type name.
                LoggerPSC.Default.Info(string.Format("ScanTwoPageViewModel.cs S0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.REPLACESCAN);
                // The channel call is synchronous. The rest follows in the SCAN proc worker
                // started below, whose result ReplaceScanWorkerCompleted reads as a
                // CallBackArgument.
                ScanChannel.ReplaceScan(index, counter, true);
                LoggerPSC.Default.Info(string.Format("ScanTwoPageViewModel.cs E0C003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
                /*Scan Channel CallBack.*/
                CallBackArgument pscCBArg = new CallBackArgument();
                // The view model and the counts from before the replace travel with the worker, so
                // the completion side still has them.
                pscCBArg.scanTwoPageViewModel = this;
                //Save old information
                pscCBArg.iOldPageCount = oldPageCount;
                pscCBArg.iOldGroupCount = oldGroupCount;

                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork), new RunWorkerCompletedEventHandler(ReplaceScanWorkerCompleted), true, pscCBArg);
            }
            catch (FaultException<PSCProcException> ex)
            {
                
                // On the normal path the buttons are reset only in the completion handler, so both
                // error paths reset them here.
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", ex.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            catch (Exception er)
            {
                ResetButtonStatus();
                ResetButtonStatus(true, true);
                LoggerPSC.Default.Error(string.Format("Failed to DoReplaceScan.ErrorCode:{0}", er.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }

        }

        /// <summary>
        /// After DoReplaceScan DoWork Complete.
        /// </summary>
        /// ReplaceScanWorkerCompleted
        private void ReplaceScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // If Result is not a CallBackArgument, the cast yields null and the next line
                // throws. The general catch then only logs, and DoneEdit and the button reset are
                // skipped.
                CallBackArgument callBackArg = e.Result as CallBackArgument;
                if (callBackArg.PSCProcEx != null)
                {
                    // Error codes 10031 and 10054 both show Msg2DBarcodeUnreg. A cancelled scan
                    // gets the window focused and an informational cancel message instead of an
                    // error.
                    if (callBackArg.PSCProcEx.ErrorCode == 10031 || callBackArg.PSCProcEx.ErrorCode == 10054)
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCancelScan, Const.MESSAGE_TYPE.INFOMATION, MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(callBackArg.PSCProcEx, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                    }
                }
                // These reads run even after an error is reported, so the callback is expected to
                // fill PageCount and GroupCount every time. A missing key or a non-int value throws before
                // DoneEdit and the button reset run.
                int newPageCount = (int)callBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.PageCount.ToString()].Object;
                int newGroupCount = (int)callBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.GroupCount.ToString()].Object;
                // DoneEdit is called on the channel after any error message, then the view clears
                // its images and restores the buttons.
                ScanChannel.DoneEdit();
                SetMultiImageSource(null, false);
                ResetButtonStatus();
                ResetButtonStatus(true, true);
                /*Clear Storage.*/
                if (Worker != null)
                {
                    // This detaches the handlers held in the shared fields from the current
                    // Worker. After a plain ReplaceScan, these belong to whichever earlier flow
                    // last built a worker.
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                // A proc fault during completion shows the error but skips the image clearing and
                // the button reset.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.REPLACESCAN);
                
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanWorkerCompleted.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to ReplaceScanWorkerCompleted.ErrorCode:{0}", er.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));

        }

        /// <summary>
        /// Switch to assisted replace scan page.
        /// </summary>
        private void AssistedReplaceScan()
        {
            
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsAssistedReplaceScanEnabled == false)
                {
                    return;
                }

                /*Switch Visibility.*/
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ASSISTEDREPLACESCAN;
                SetScanVisibility();

                /*Set control button disable.*/
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ASSISTEDREPLACESCAN);
                //If assisted scan was proccessed actively, no need to determine assisted scan availability.
                if (!m_bHasCheckedAssistedScan)
                {
                    // This is the same availability probe as in AssistedAddScan, but the
                    // completion continues into DoReplaceScan.
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_AssistedScanWork);
                    Worker.DoWork += doHandler;
                    Worker.WorkerSupportsCancellation = false;
                    compHandler = (s, f) =>
                    {
                        if (Worker != null)
                        {
                            Worker.RunWorkerCompleted -= compHandler;
                            Worker.DoWork -= doHandler;
                            Worker.ProgressChanged -= chgHandler;
                        }
                        // Buttons are restored before the branch, so on the continue path
                        // DoReplaceScan starts from reset buttons, and on the other path the same
                        // reset runs twice.
                        ResetButtonStatus(false, false);
                        // The check uses IsReplaceScanEnabled, not the assisted flag. Because the
                        // probe left scan mode on, DoReplaceScan disables the Cancel button on
                        // this path.
                        if (assistedScanEnabled == true && IsReplaceScanEnabled == true)
                        {
                            DoReplaceScan();
                        }
                        else
                        {
                            ResetButtonStatus(false, false);
                        }
                    };
                    /*ScanWorkerCompleted event handler*/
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
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to AssistedReplaceScan.ErrorCode:{0}", er.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
        }

        #endregion

        #region AfterScanCorrection

        /// <summary>
        /// Change to afterscancorrection page.
        /// </summary>
        private void AfterScanCorrection()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                if (ButtonEnabled == false || IsAfterScanCorrectionEnabled == false)
                {
                    return;
                }

                /*Switch Visibility.*/
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.AFTERSCANCORRECTION;
                SetScanVisibility();

                //ASC
                SetButtonStatus(CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                //If assisted scan was proccessed actively, no need to determine assisted scan availability.
                if (!m_bHasCheckedAssistedScan)
                {
                    // After-scan correction skips the availability probe and turns assisted scan
                    // mode on directly. DoAfterScanCorrection turns it off again if no page is
                    // selected.
                    DocumentBeanChannel.SetScanMode(true);
                    DoAfterScanCorrection();
                }
                else
                {
                    // As in the assisted flows, a prior check means no correction starts and the
                    // buttons are restored.
                    ResetButtonStatus(false, false);
                    return;
                }
            }
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", er.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Execute replacescan.
        /// </summary>
        private void DoAfterScanCorrection()
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                List<int> LstPageToReplace;
                /*Get ImageListGrid's PageCheckBox checked row's useJobPageNo.*/
                GetSelectedItemPageIndexLst(out LstPageToReplace);
                // With nothing selected, no correction starts, so scan mode is switched off again
                // and the buttons are restored.
                if (LstPageToReplace != null && LstPageToReplace.Count > 0)
                {
                    // Selected pages go to ASCReplaceScan as an array; for example, pages 2 and 5
                    // checked give [2, 5]. The SCAN proc worker then runs with
                    // AfterScanCorrectionWorkerComplete and no CallBackArgument passed in.
                    ScanChannel.ASCReplaceScan(LstPageToReplace.ToArray(), true);

                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(
                        new DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork),
                        new RunWorkerCompletedEventHandler(AfterScanCorrectionWorkerComplete), true);
                }
                else
                {
                    DocumentBeanChannel.SetScanMode(false);
                    ResetButtonStatus(true, true);
                }

            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                // A proc fault restores the buttons with (false, true). Any other exception is
                // only logged and leaves the buttons as AfterScanCorrection set them.
                ResetButtonStatus(false, true);
                
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrection.ErrorCode:{0}", er.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// After DoAfterScanCorrection DoWork Complete.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void AfterScanCorrectionWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // Unlike the replace completion, this reads no page or group counts, and any proc
                // error goes straight to the generic scan error message. A null result throws, and
                // the catch only logs.
                CallBackArgument callBackArg = e.Result as CallBackArgument;
                if (callBackArg.PSCProcEx != null)
                {
                    Utilities.Instance.ShowScanErrorMessage(callBackArg.PSCProcEx, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                }
                ScanChannel.DoneEdit();
                SetMultiImageSource(null, false);
                ResetButtonStatus(true, true);
                /*Clear Storage.*/
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (FaultException<PSCProcException> ex)
            {
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION);
                
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", ex.Message));
            }
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to AfterScanCorrectionWorkerComplete.ErrorCode:{0}", er.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }

        #endregion

        #region Rotate

        /// <summary>
        /// Rotate BackgroundWorker.
        /// DoRotate.
        /// </summary>
        /// <param name="rotateDegree">Degree for rotate.</param>
        private void Rotate(DocumentTypeBean.ROTATE_DEGREES rotateDegree)
        {
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodInfo.GetCurrentMethod()));
            try
            {
                // The chosen degree is kept in a field; the worker is not given it as an argument.
                m_rotateDegree = rotateDegree;
                /*Set control button disable.*/
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ROTATE);
                // Only CW90, CCW90 and CW180 map to a rotate mode. Any other value leaves
                // m_RotateMode as it was and skips SetRotateVisibility, but the worker still
                // starts.
                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW90)
                {
                    GlobalVariablesModel.m_RotateMode = Const.EDITROTATE_MODE.ROTATE90;
                    SetRotateVisibility();
                }

                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CCW90)
                {
                    GlobalVariablesModel.m_RotateMode = Const.EDITROTATE_MODE.ROTATENEGATIVE90;
                    SetRotateVisibility();
                }
                if (m_rotateDegree == DocumentTypeBean.ROTATE_DEGREES.CW180)
                {
                    GlobalVariablesModel.m_RotateMode = Const.EDITROTATE_MODE.ROTATE180;
                    SetRotateVisibility();
                }

                // Rotate always builds a new worker, replacing the shared Worker and handler
                // fields even if another flow set them earlier.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_RotateWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = (s, f) =>
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    if (isCheckedLeft == true)
                    {
                        // Only the checked sides are redrawn.
                        SetMultiImageSourceLeft(null, false);
                    }
                    if (isCheckedRight == true)
                    {
                        // After the right page is rotated, the next indexes are rebuilt from the
                        // current one: the view index becomes current + 1, so current 3 gives 4,
                        // and the scan job index comes from GetNextIndexInScanJob.
                        m_iNextPageIndex = m_iCurrentPageIndex + 1;
                        m_iNextPageIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                        SetMultiImageSourceRight(null, false);
                    }
                    // Buttons are restored whether or not the rotate work failed, because
                    // RunWorkerCompletedEventArgs.Error is not examined.
                    ResetButtonStatus(false, true);
                };
                /*ScanWorkerCompleted event handler*/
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
                // Only the setup above can raise a proc fault here. Exceptions inside DoWork
                // surface through the worker's completion arguments, not through this catch.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ROTATE);
                ResetButtonStatus(false, true);
                
                LoggerPSC.Default.Error(string.Format("Failed to execRotate.ErrorCode:{0}", ex.Detail.ErrorCode));
            }
            catch (Exception er)
            {
                
                LoggerPSC.Default.Error(string.Format("Failed to Rotate.ErrorCode:{0}", er.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodInfo.GetCurrentMethod()));
        }
        #endregion
        #endregion
        #endregion

    }
}
