/*
 * Handles the end of a batch scan and decides what the scan browse view shows next.
 * BatchScanWorkerCompleted runs when the scan background worker finishes. It clears the scanning
 * flags, detaches its own handlers, reports errors, checks the page count, asks about a cancelled
 * scan and advances the batch name counter. It then either starts batch separation or names the
 * job and shows the scanned pages. When separation starts, BatchSuspendScanWorkerCompleted is its
 * completion callback: it stores the resulting job IDs, requests a review of the first job and
 * starts another worker that completes in ReviewWorker_Completed. Both handlers share state
 * through GlobalVariablesModel and the isScanSuccess and doScanDisplayBatchScan fields, and most
 * failure paths send the UI back to the scan source view with the buttons reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Interop;
using System.ServiceModel;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.View;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// The ScanBrowse model of the TwainScanEntry module.
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region Scan Handler

        /// <summary>
        /// Batch scan worker completed.
        /// </summary>
        private void BatchScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The batch flag is cleared before the cancel check, so it is reset even for a
                // cancelled worker, while m_bIsScanning below is cleared only when the worker was
                // not cancelled.
                GlobalVariablesModel.m_bIsDoingBatchScan = false;

                // Returning here also avoids reading e.Result, which a BackgroundWorker completion
                // argument throws on when the operation was cancelled.
                if (e.Cancelled == true)
                {
                    // The operation was canceled.
                    return;
                }
                GlobalVariablesModel.m_bIsScanning = false; // Set the flag of condition of scanning.

                // Detaching both handlers keeps a later scan, which attaches them again, from
                // running this completion logic twice. Removing with a new delegate works because
                // delegates compare equal by target and method.
                if (Worker != null)
                {
                    Worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.BatchScanWorkerCompleted);
                    Worker.DoWork -= new DoWorkEventHandler(this.Worker_ScanDisplayEndWork);
                }
                // The status bar clear is queued on the main window's dispatcher at Normal
                // priority instead of running inline, so it takes effect when the dispatcher
                // processes the queue.
                App.mainWin.Dispatcher.BeginInvoke(
                    DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        //clear status bar message
                        App.mainWin.StatusMessage.Text = string.Empty;
                    }));

                #region --- IMC_LATG BEGIN ---
                System.IntPtr mainWinHandle = IntPtr.Zero;
                // The Win32 handle of the application main window is needed for the minimized
                // check that follows.
                mainWinHandle = (new WindowInteropHelper(System.Windows.Application.Current.MainWindow)).Handle;
                // don't close Main when image window is minimized
                try
                {
                    if (Utilities.IsIconic(mainWinHandle) == false)
                    {
                        // Setting Topmost to true and then straight back to false brings the
                        // window to the front without keeping it above other windows. This runs
                        // only when the window is not minimized.
                        App.mainWin.Topmost = true;
                        App.mainWin.Topmost = false;
                    }
                }
                catch (Exception err1)
                {
                    // A failure of the minimized check is logged and does not stop the rest of the
                    // completion handling.
                    LoggerPSC.Default.Error(string.Format("Failed to check window Minimize.Error:{0}",
                        err1.Message));
                }
                #endregion --- IMC_LATG END ---

                //IMC SPD
                #region Check if Exit Scan
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                {
                    // The exit flag is set only for scans started from the scan document list, and
                    // only when the document type both releases and closes after scanning, or the
                    // scan came from the command line with the exit option.
                    if ((GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan
                        && GlobalVariablesModel.documentTypeBean.m_bAfterScanClose)
                        || (GlobalVariablesModel.m_bCommandLineScan
                            && GlobalVariablesModel.m_bCommandLineExit))
                    {
                        GlobalVariablesModel.m_bAfterScanExitApp = true;//Check this exist application
                    }
                }
                #endregion Check if Exit Scan

                // The worker's result carries any processing error and the refresh flag used
                // further down.
                CallBackArgument scanCallBackArg = e != null ? e.Result as CallBackArgument : new CallBackArgument();

                //Show local scan error message
                if (scanCallBackArg.PSCProcEx != null)
                {
                    // Some error codes are mapped to a dedicated local message. Any other code
                    // leaves the message empty and falls through to the general scan error display
                    // below. For example, ERROR_2DBARCODE_OLD shares the unregistered 2D barcode
                    // message.
                    string strLocalErrMsg = string.Empty;
                    switch (scanCallBackArg.PSCProcEx.ErrorCode)
                    {
                        case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ERROR_CODE.ERROR_NO_SHARE_FOLDER_PATH:
                            strLocalErrMsg = Properties.Strings.MsgNoShareFolderPath;
                            break;
                        case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ERROR_CODE.ERROR_2DBARCODE_UNREG:
                        case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ERROR_CODE.ERROR_2DBARCODE_OLD:
                            strLocalErrMsg = Properties.Strings.Msg2DBarcodeUnreg;
                            break;
                        case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ERROR_CODE.ERROR_GET_SCANNER_LIST:
                            // An empty scanner name is passed when no document type is loaded.
                            string scannerName = GlobalVariablesModel.documentTypeBean != null ?
                                GlobalVariablesModel.documentTypeBean.m_strScannerName
                                : string.Empty;
                            strLocalErrMsg = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetScannerNotFoundMsg(scannerName, (PSCLicense.LicenseTypes)SPLiberationLib.ProfileController.AppType.IMC, false);
                            break;
                        case TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ERROR_CODE.ERROR_MSG_FOLDER_NO_ACCESS:
                            strLocalErrMsg = Properties.Strings.MsgFolderNoAccess;
                            break;
                        default:
                            break;
                    }
                    // With a mapped error the scan is treated as failed and the handler stops
                    // here, so the general error display, the page count check and the batch
                    // counter update are all skipped.
                    if (strLocalErrMsg != string.Empty)
                    {
                        Utilities.Instance.PSCMessageBox(strLocalErrMsg,
                            Const.MESSAGE_TYPE.ERROR,
                            MessageBoxButton.YesNo);

                        isScanSuccess = false;
                        doScanDisplayBatchScan = false;
                        ResetButtonStatus(true, false);
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                        return;
                    }

                }


                #region Show scan error message
                // The general error is not shown when the user cancelled, because cancellation
                // gets its own message or question below.
                if (scanCallBackArg.PSCProcEx != null
                    && !GlobalVariablesModel.m_bIsScanCancelled)
                {
                    TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowScanErrorMessage(
                        scanCallBackArg.PSCProcEx, CommonFunc.PROCESS_TYPE.PROC_NONE);
                }
                #endregion

                // The page count decides the path. Zero pages always ends the scan, while one or
                // more pages continue, possibly after asking the user.
                int iPageCounter = ScanChannel.GetPageCount();
                if (iPageCounter == 0)
                {
                    // Zero pages plus an error after a user cancel is reported as a plain
                    // cancellation notice.
                    if (scanCallBackArg.PSCProcEx != null
                        && GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgCancelScan,
                            Const.MESSAGE_TYPE.INFOMATION,
                            MessageBoxButton.YesNo);
                    }
                    isScanSuccess = false;
                    doScanDisplayBatchScan = false;
                    // A command-line scan with the exit option quits the application instead of
                    // returning to the scan source view. The buttons are reset on both branches.
                    if (GlobalVariablesModel.m_bCommandLineScan
                        && GlobalVariablesModel.m_bCommandLineExit)
                    {
                        WorkSpaceInstance.Instance.ExitAppAfterScan();
                    }
                    else
                    {
                        ReleaseMemory(false);
                        doScanDisplayBatchScan = false;
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);
                    }
                    ResetButtonStatus(true, false);
                    return;
                }
                else //If Cancel Button Clicked
                {
                    #region -- IMC OPKEN BEGIN ---
                    // Pages exist but the user cancelled, so they are asked whether to discard the
                    // scanned images. Yes marks the scan as failed, and No keeps the pages as a
                    // successful scan.
                    if (GlobalVariablesModel.m_bIsScanCancelled)
                    {
                        MessageBoxResult messageBoxResult = Utilities.Instance.PSCMessageBox(
                        Properties.Strings.MsgAskToCancelScanImage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                        if (MessageBoxResult.Yes == messageBoxResult)
                        {
                            isScanSuccess = false;
                        }
                        else
                        {
                            isScanSuccess = true;
                        }
                    }
                    else
                    {
                        isScanSuccess = true;
                    }
                    #endregion -- IMC OPKEN END ---
                }

                // The batch profile is updated only when the release destination supports batch
                // folders and batch folders are enabled.
                if (isScanSuccess)
                {
                    // Update batch info
                    if (CommonFunc.IsSupportBatchFolder(
                        GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo,
                        GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder))
                    {
                        WorkSpaceInstance.Instance.UpdateBatchProfile(ScanBatchEditDlg);
                    }
                }

                // --- UPDATE BeginNo AFTER SCANNING
                if (isScanSuccess)
                {
                    // GetBatchNameRulesValues sets isCheckSeparateRules through its ref argument.
                    // The counter is advanced only when that flag is set and at least one rule is
                    // a batch counter.
                    bool isCheckSeparateRules = false;
                    bool isFind = false;
                    List<BatchNameObject> rulesList = CommonFunc.GetBatchNameRulesValues(
                        GlobalVariablesModel.documentTypeBean.BatchNameSettings.BatchName, ref isCheckSeparateRules);
                    if (isCheckSeparateRules)
                    {
                        foreach (BatchNameObject o in rulesList)
                        {
                            BATCHNAME_TYPE type = o.rulesType;

                            if (type == BATCHNAME_TYPE.BATCH_COUNTER)
                            {
                                isFind = true;//Has Found BatchSeperator Counter
                            }
                        }
                    }
                    if (isFind)
                    {
                        // Start marker for the counter update, paired with the end marker logged
                        // after both branches.
                        LoggerPSC.Default.Info("ScanBrowseViewModel.cs S0B009 " + GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName);
                        // With a server, the new counter comes from storage. Otherwise it is
                        // updated in the local profile folder without a backup. In both branches
                        // -1 means failure, which is logged at Info level and leaves
                        // BatchStartValue unchanged.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                        {
                            int iNewBatchNameCounter = StorageProfileFunc.Instance.GetBatchCounter(
                                GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, true);

                            if (iNewBatchNameCounter == -1)
                            {
                                LoggerPSC.Default.Info(
                                    string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}",
                                        "Update Batch Counter Error(Storage)"));
                            }
                            else
                            {
                                GlobalVariablesModel.documentTypeBean.BatchNameSettings.BatchStartValue = iNewBatchNameCounter;
                            }
                        }
                        else
                        {
                            bool isCreateBackup = false;
                            int iNewBatchNameCounter = DocumentTypeBeanManager.Instance.UpdateBatchNameCounter(
                                GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName,
                                CommonFunc.GetProfileFolder(
                                    GlobalVariablesModel.settings,
                                    GlobalVariablesModel.ReadOnlySettings),
                                isCreateBackup);
                            if (iNewBatchNameCounter == -1)
                            {
                                LoggerPSC.Default.Info(
                                    string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}",
                                        "Update Batch Counter Error"));
                            }
                            else
                            {
                                GlobalVariablesModel.documentTypeBean.BatchNameSettings.BatchStartValue = iNewBatchNameCounter;
                            }
                        }

                        LoggerPSC.Default.Info("ScanBrowseViewModel.cs E0B009 " + GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName);
                    }
                }

                //Check if need Image Separate
                if (isScanSuccess
                    && ScanChannel.DoBatchSuspend())
                {
                    // Separation runs when the scan succeeded and the scan channel reports that
                    // batch suspension is due. The process type is recorded so later code knows
                    // the running thread belongs to separation.
                    GlobalVariablesModel.m_pScanType = CommonFunc.PROCESS_TYPE.PROC_SEPARATOR; //CreateThread Type
                    string strImportInfolderPath = string.Empty;
                    if (isScanSuccess)
                    {
                        if (CommonFunc.IsSupportBatchFolder(
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_ReleaseTo,
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder))
                        {
                            // The import folder is the manually entered batch folder when batch
                            // folders are supported, and stays empty otherwise.
                            strImportInfolderPath = GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder;
                        }
                    }

                    // A scan started from the configuration test view is flagged so that the
                    // suspend call can tell it apart.
                    bool isFromConfigTest = GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST;
                    //[Run Proc]
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).SetCallBackArg(new CallBackArgument());
                    ScanChannel.BatchSuspend(strImportInfolderPath, isFromConfigTest, false, false);
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty)
                        .WorkerStart(
                            WorkSpaceInstance.Instance.Worker_BatchSeparatorSuspendWork,
                            BatchSuspendScanWorkerCompleted);
                }
                else
                {
                    // Without separation the batch gets a created name, capped at 256 characters.
                    // For example, a 300-character name keeps only its first 256 characters.
                    string batchName = CommonFunc.CreateBatchName(GlobalVariablesModel.documentTypeBean, true);
                    //Modify batch name less than 256 working chars
                    if (batchName.Length > 256)
                    {
                        batchName = batchName.Substring(0, 256);
                    }
                    GlobalVariablesModel.suspendJobBean.m_JobName = batchName;


                    bool noScanImage = false;
                    // Create New Job ID Replace to Exist Job ID
                    if (GlobalVariablesModel.m_bCommandLineScan
                        && GlobalVariablesModel.m_bCommandLineExit)
                    {
                        if (isScanSuccess)
                        {
                            if (string.IsNullOrEmpty(GlobalVariablesModel.m_strJobID))
                            {
                                GlobalVariablesModel.m_strJobID = CommonFunc.CreateJobID(GlobalVariablesModel.ReadOnlySettings);
                            }
                            // Start and end markers around the batch suspension, logged with the
                            // job ID.
                            LoggerPSC.Default.Info("ScanBrowseViewModel.cs S0F001 " + GlobalVariablesModel.m_strJobID);
                            bool suspended = WorkSpaceInstance.Instance.ScanSuspendBatch(
                                CommonFunc.PROCESS_TYPE.PROC_SCAN,
                                null, false,
                                SuspendJobBean.DISPLAY_MODE.BROWSE,
                                SuspendJobBean.FILTER_MODE.FILTEROFF, true);
                            LoggerPSC.Default.Info("ScanBrowseViewModel.cs E0F001 " + GlobalVariablesModel.m_strJobID);
                            noScanImage = true;
                            if (suspended == false)
                            {
                                Utilities.Instance.ResetCommandLineFlags();
                            }
                        }
                        else
                        {
                            WorkSpaceInstance.Instance.ExitAppAfterScan();
                            return;
                        }
                    }
                    else if (!noScanImage && isScanSuccess == false)
                    {
                        ReleaseMemory(false);//Release Thumbnail data
                        doScanDisplayBatchScan = false;
                        ResetButtonStatus(true, false);
                        WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);//Back to Scan From List after scanned
                        return;
                    }
                    if (!noScanImage)
                    {
                        // When the result asks for a refresh, the current job details are reloaded
                        // first. If that fails, the same cleanup and navigation as a failed scan
                        // follow.
                        if (scanCallBackArg.bDoRefresh)
                        {
                            //Get the current loaded Job Details
                            if (!SetScanViewModel())
                            {
                                ReleaseMemory(false);//Release Thumbnail data
                                doScanDisplayBatchScan = false;
                                ResetButtonStatus(true, false);
                                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);//Back to Scan From List after scanned
                                return;
                            }
                        }

                        // Display of the scanned pages is handed on with the same refresh flag.
                        DoSubScanWorkerCompleted(scanCallBackArg.bDoRefresh);

                        // Outside the Pro version, a document type with field settings opens the
                        // first scanned item in full page view. Both the list index and the item's
                        // index within the scan job are set to that first item before the view
                        // opens.
                        if (!GlobalVariablesModel.IsPSCProVersion() && GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings())
                        {
                            if (itemViewModel != null && itemViewModel.Count > 0)
                            {
                                m_iSingleSelectedIndex = 0;
                                m_iSingleSelectedIndexInScanJob = itemViewModel[0].IndexItem;
                            }
                            FullPageView();
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> pscFaultException)
            {
                ReleaseMemory(false);//Release Thumbnail data
                doScanDisplayBatchScan = false;
                ResetButtonStatus(true, false);
                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);//Back to Scan From List after scanned
                LoggerPSC.Default.Error(
                            string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}",
                                pscFaultException.Message));
            }
            catch (Exception e1)
            {
                ReleaseMemory(false);//Release Thumbnail data
                doScanDisplayBatchScan = false;
                ResetButtonStatus(true, false);
                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);//Back to Scan From List after scanned
                LoggerPSC.Default.Error(
                            string.Format("Failed to BatchScanWorkerCompleted.ErrorCode:{0}",
                                e1.Message));
            }
            finally
            {
                // Because it sits in the finally block, the end log entry is written on every
                // exit, including the early returns.
                LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        ///  BatchSuspend Scan Completed
        /// </summary>
        private void BatchSuspendScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // The worker result is the callback argument filled by the separation request.
                CallBackArgument scanCallBackArg = e != null ? e.Result as CallBackArgument : new CallBackArgument();

                if (scanCallBackArg.PSCProcEx != null)
                {
                    //Error occurred during scanning
                    string strError = string.Empty;
                    // The backup error and the folder-access error have their own messages. Any
                    // other error code uses the general scan error display.
                    if (TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.SCANDALLPRO_ERROR_CODE.ECODE_BACKUP_ERROR == scanCallBackArg.PSCProcEx.ErrorCode)
                    {
                        strError = Properties.Strings.MsgBackupError;
                    }
                    if (TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.ERROR_CODE.ERROR_MSG_FOLDER_NO_ACCESS == scanCallBackArg.PSCProcEx.ErrorCode)
                    {
                        strError = Properties.Strings.MsgFolderNoAccess;
                    }
                    if (!string.IsNullOrEmpty(strError))
                    {
                        Utilities.Instance.PSCMessageBox(strError,
                            Const.MESSAGE_TYPE.ERROR,
                            MessageBoxButton.YesNo);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(scanCallBackArg.PSCProcEx, CommonFunc.PROCESS_TYPE.PROC_SCAN);
                    }

                    // After an error message, the scan is marked failed and the view returns to
                    // the scan source list.
                    isScanSuccess = false;
                    doScanDisplayBatchScan = false;
                    ResetButtonStatus(true, false);
                    WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false); //Back to Scan From List after scanned
                }
                else
                {
                    // Separation can split the scan into several jobs. Their IDs are stored, and
                    // the first one becomes the current job. If the FirstJobID key is missing from
                    // the dictionary, the lookup throws and the general catch below cleans up.
                    GlobalVariablesModel.m_batchSepJobIDList = scanCallBackArg.batchSuspendJobIDList;
                    //Update m_strJobID
                    GlobalVariablesModel.m_strJobID = scanCallBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.FirstJobID.ToString()].Object.ToString();
                    // The scan proc settings are refreshed before the review request is sent.
                    App.UpdateSettings(CommonFunc.PROC_KEY.SCAN);
                    //Make a review call
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty).SetCallBackArg(new CallBackArgument());//clear the Arguments before Proc call
                    // Start and end markers around the review request for the first job. The
                    // callback argument was cleared just before, and the worker started next
                    // collects the result and completes in ReviewWorker_Completed.
                    LoggerPSC.Default.Info("ScanBrowseViewModel.cs S0D007 " + GlobalVariablesModel.m_strJobID);
                    //Proc call
                    ScanChannel.Review(GlobalVariablesModel.m_strJobID);
                    LoggerPSC.Default.Info("ScanBrowseViewModel.cs E0D007 " + GlobalVariablesModel.m_strJobID);
                    //Review and Create Thumbnail
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, string.Empty, string.Empty)
                        .WorkerStart(
                            WorkSpaceInstance.Instance.Worker_ChannelCallBackWork,
                            ReviewWorker_Completed);
                }
            }
            catch (FaultException<PSCProcException> pscFaultException)
            {
                // Unlike the fault handler in BatchScanWorkerCompleted, this one shows the fault
                // detail to the user before cleaning up.
                Utilities.Instance.ShowScanErrorMessage(pscFaultException.Detail, CommonFunc.PROCESS_TYPE.PROC_NONE);
                ReleaseMemory(false);//Release Thumbnail data
                doScanDisplayBatchScan = false;
                ResetButtonStatus(true, false);
                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);//Back to Scan From List after scanned
                LoggerPSC.Default.Error(
                            string.Format("Failed to BatchSuspendScanWorkerCompleted.ErrorCode:{0}",
                                pscFaultException.Message));
            }
            catch (Exception e1)
            {
                ReleaseMemory(false);//Release Thumbnail data
                doScanDisplayBatchScan = false;
                ResetButtonStatus(true, false);
                WorkSpaceInstance.Instance.NavigateScanFromtView(true, true, false);//Back to Scan From List after scanned
                LoggerPSC.Default.Error(
                    string.Format("Failed to BatchSuspendScanWorkerCompleted.ErrorCode:{0}",
                        e1.Message));
            }
            // The end log entry sits after the try block, not in a finally, but it is still
            // reached after either catch because neither rethrows.
            LoggerPSC.Default.Debug(string.Format("ScanBrowseViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }
        #endregion //Scan Handler
    }
}
