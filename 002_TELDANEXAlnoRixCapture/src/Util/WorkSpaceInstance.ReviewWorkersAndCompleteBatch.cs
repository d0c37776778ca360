/*
 * Drives the review of a suspended batch job and the dialogs shown when a batch is completed or
 * suspended. When the download background worker ends, Worker_DownloadWorkComplete either returns
 * to the batch manager view or loads the job's profile through CheckJob2DBarCode. It then calls
 * ScanChannel.Review and starts a second worker on the scan proc, whose completion lands in
 * ReviewWorker_Completed. That handler stores the returned document type and suspend job beans in
 * GlobalVariablesModel, then either refreshes the scan view already open or picks the menu button
 * and viewer that fit the job. CompleteBatch reads the checkbox of the dialog that
 * CompleteBatchResult keeps in ScanComPleteBatchDlg, so CompleteBatchResult must run first.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Bean = TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// WorkSpaceInstance
    /// </summary>
    public partial class WorkSpaceInstance
    {
        #region DownloadWork
        /// <summary>
        /// DownloadWork完了時(ユーザーキャンセル時)
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント引数</param>
        private void Worker_DownloadWorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any exception here is only logged and hides the busy animation, so no navigation
            // happens on that path.
            try
            {
                // A cancelled worker has no usable Result, so this case must be handled before
                // e.Result is read below.
                if (e.Cancelled == true)
                {
                    //ユーザーがキャンセルした
                    this.NavigateBatchManagerViewer(true);
                    return;
                }

                // Result is read only when e.Error is null, because reading Result of a worker
                // that failed throws the stored error again.
                TransmissionObject retObject = e.Error == null ? e.Result as TransmissionObject : null;
                // A TransmissionObject with TransEx set means the call to the scan proc failed;
                // its message is formatted into the error box. A null result or a result of
                // another type skips this branch and goes on to the e.Error check.
                if (retObject != null && retObject.TransEx != null)
                {
                    //Failed to communicate with the ScanProc.
                    Utilities.Instance.PSCMessageBox(
                        string.Format(Properties.Strings.MsgFailedGetStorageData, retObject.TransEx.Message),
                        Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    this.NavigateBatchManagerViewer(true);
                    return;
                }
                else if (e.Error == null)
                {
                    // CheckJob2DBarCode returns true on every path, including after it catches an
                    // exception, so this call mainly loads the job's document profile before
                    // review.
                    if (this.CheckJob2DBarCode(m_strJobID) == true)
                    {
                        //Get the setting and save in the Globalvariables
                        App.UpdateSettings(CommonFunc.PROC_KEY.SCAN);

                        // With ReviewingDisplayPage on, the scan view model already on screen is
                        // put into the callback argument. ReviewWorker_Completed later takes its
                        // RefreshView path for the same setting instead of navigating.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage == true)
                        {
                            CallBackArgument callbackArg = new CallBackArgument();

                            ObservableCollection<ViewModel.WorkspaceViewModel> vmlist = getInstance();
                            // vmlist[0] must exist. Its full runtime type name is matched with
                            // Contains, so a type such as ViewModel.ScanBrowseViewModel matches
                            // "ScanBrowseView". If no name matches, the callback argument is sent
                            // with no view model set.
                            if (vmlist[0].GetType().ToString().Contains("ScanBrowseView") == true)
                            {
                                // set callbackArg
                                ViewModel.ScanBrowseViewModel vm = getBrowseView();
                                if (vm != null)
                                {
                                    callbackArg.scanBrowseViewModel = vm;
                                }
                            }
                            else if (vmlist[0].GetType().ToString().Contains("ScanThumbnailView") == true)
                            {
                                // set callbackArg
                                ViewModel.ScanThumbnailViewModel vm = getThumbnailView();
                                if (vm != null)
                                {
                                    callbackArg.scanThumbnailViewModel = vm;
                                }
                            }
                            else if (vmlist[0].GetType().ToString().Contains("ScanFullPageView") == true)
                            {
                                // set callbackArg
                                ViewModel.ScanFullPageViewModel vm = getFullPageView();
                                if (vm != null)
                                {
                                    callbackArg.scanFullPageViewModel = vm;
                                }
                            }
                            else if (vmlist[0].GetType().ToString().Contains("ScanTwoPageView") == true)
                            {
                                // set callbackArg
                                ViewModel.ScanTwoPageViewModel vm = getTwoPageView();
                                if (vm != null)
                                {
                                    callbackArg.scanTwoPageViewModel = vm;
                                }
                            }

                            // The callback argument is set on the scan proc before Review and
                            // WorkerStart. Worker_ReviewEndWork reads a CallBackArgument from
                            // e.Argument and waits on its OperationCompleted flag.
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").SetCallBackArg(callbackArg);

                            //BatchManagerViewからだとProcへ伝わらない。
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S0D007 {0}", m_strJobID));
                            ScanChannel.Review(m_strJobID);
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E0D007 {0}", m_strJobID));
                            // Worker_ReviewEndWork waits in the background for the review to end;
                            // its e.Result becomes the input of ReviewWorker_Completed.
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Worker_ReviewEndWork, ReviewWorker_Completed, false, null);
                        }
                        else
                        {
                            //ジョブのスキャン中画面へ遷移し、Reviewを実行。
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").SetCallBackArg(new CallBackArgument());

                            //BatchManagerViewからだとProcへ伝わらない。
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S0D007 {0}", m_strJobID));
                            ScanChannel.Review(m_strJobID);
                            LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E0D007 {0}", m_strJobID));
                            // Without display-page review, a new empty callback argument is used
                            // and Worker_ChannelCallBackWork does the work. Its completion is
                            // still handled by ReviewWorker_Completed.
                            CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN, true, true, "", "").WorkerStart(Worker_ChannelCallBackWork, ReviewWorker_Completed, false, null);
                        }

                        // Set on both branches once the review has been launched, after the worker
                        // has been started.
                        GlobalVariablesModel.reviewProgress = Const.JOB_REIVEW_PROGRESS.REVIEW_JOB;
                    }
                    else
                    {
                        this.NavigateBatchManagerViewer(true);
                    }
                }
                else
                {
                    // Reached when the download worker ended with e.Error set; the error is not
                    // shown to the user.
                    this.NavigateBatchManagerViewer(true);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BatchManagerViewModel.ErrorCode:{0}", ex.Message));

                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
            }
        }
        #endregion

        #region ReviewWork
        /// <summary>
        /// Handles the end of either review worker. It reports a proc error, or stores the job
        /// beans and then refreshes or navigates, and it hides the busy animation on the paths that
        /// finish normally.
        /// </summary>
        private void ReviewWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                ViewModel.MainWindowViewModel mainWindow = getMainWindowInstance();

                // stopReivew means the user stopped the review. m_bDoCancelReview is reset to
                // false here so it is consumed once, and it selects
                // NavigateBatchManagerViewer(false) instead of true.
                if (GlobalVariablesModel.stopReivew == true)
                {
                    if (GlobalVariablesModel.m_bDoCancelReview == true)
                    {
                        GlobalVariablesModel.m_bDoCancelReview = false;

                        this.NavigateBatchManagerViewer(false);
                    }
                    else
                    {
                        this.NavigateBatchManagerViewer(true);
                    }
                    return;
                }

                bool bRetDialog = false;
                // e.Result is expected to be the CallBackArgument that the worker stored;
                // PSCProcEx on it carries any error reported by the proc.
                var callBackArg = e.Result as CallBackArgument;
                var procEx = callBackArg.PSCProcEx;
                if (procEx != null)
                {
                    string strErrMsg = null;
                    // Each known error code maps to its own message string; 10044 and 10047 share
                    // one. Any other code leaves strErrMsg null, and the exception is passed to
                    // ShowScanErrorMessage as a review process error.
                    if (procEx.ErrorCode == 10048)
                        strErrMsg = Properties.Strings.MsgReleaseFolderDiskFull;

                    if (procEx.ErrorCode == 10043)
                        strErrMsg = Properties.Strings.MsgNoShareFolderPath;

                    if (procEx.ErrorCode == 10044)
                        strErrMsg = Properties.Strings.MsgFailedToRestoreJobInfoFile;

                    if (procEx.ErrorCode == 10045)
                        strErrMsg = Properties.Strings.MsgFailedToLoadProfile;

                    if (procEx.ErrorCode == 10046)
                        strErrMsg = Properties.Strings.MsgFailedToRestoreProfile;

                    if (procEx.ErrorCode == 10047)
                        strErrMsg = Properties.Strings.MsgFailedToRestoreJobInfoFile;

                    if (string.IsNullOrEmpty(strErrMsg) == false)
                    {
                        //メッセージをメッセージボックスで表示する
                        Utilities.Instance.PSCMessageBox(strErrMsg,
                            Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(procEx, CommonFunc.PROCESS_TYPE.PROC_REVIEW, false);
                    }

                    // The user goes back to the batch manager whichever message was shown.
                    this.NavigateBatchManagerViewer(true);

                    LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // Keys are the enum names as strings. These two globals feed the navigation below
                // and later checks such as m_bReleaseAfterScan in CompleteBatchResult.
                GlobalVariablesModel.documentTypeBean = callBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.DOCUMENT_TYPE_BEAN.ToString()].Object as Bean.DocumentTypeBean;
                GlobalVariablesModel.suspendJobBean = callBackArg.DataDictionary[CommonFunc.GENERIC_DATA_KEY.SUSPEND_JOB_INFO.ToString()].Object as Bean.SuspendJobBean;
                string strLog = string.Format("Review: JobId:{0}, JobName:{1}", GlobalVariablesModel.suspendJobBean.m_JobID, GlobalVariablesModel.suspendJobBean.m_JobName);
                LoggerPSC.Default.Debug(strLog);

                // In display-page review the current view stays in place. RefreshView only
                // finishes the browse view's sub-scan or hides the animation, and no menu button
                // or navigation change happens.
                if (GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage == true)
                {
                    this.RefreshView();

                    if (App.mainWin != null && App.mainWin.VM != null)
                    {
                        App.mainWin.VM.AnimationVisibility = false;
                    }
                    return;
                }

                GlobalVariablesModel.m_strJobID = m_strJobID;

                // bRetDialog is set to true just before the check, so the block below always runs.
                bRetDialog = true;
                if (bRetDialog == true)
                {
                    // m_bBeforeIsQC is cleared first and set true only for a QC job. A job that is
                    // none of scan, QC or index leaves the menu buttons unchanged.
                    GlobalVariablesModel.m_bBeforeIsQC = false;
                    if (GlobalVariablesModel.suspendJobBean.IsScanJobBean() == true)
                    {
                        //ユーザメニュー・スキャンボタン押下
                        mainWindow.SetMainWindowButtonChecked(true, false, false, false);
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() == true)
                    {
                        GlobalVariablesModel.m_bBeforeIsQC = true;
                        //ユーザメニュー・QCボタン押下
                        mainWindow.SetMainWindowButtonChecked(false, true, false, false);
                    }
                    else if (GlobalVariablesModel.suspendJobBean.IsIndexJobBean() == true)
                    {
                        //ユーザメニュー・インデックスボタン押下
                        mainWindow.SetMainWindowButtonChecked(false, false, true, false);
                    }

                    // Index jobs open only browse or full page, so an index job with any mode
                    // other than BROWSE opens full page. Other jobs open browse when the mode is
                    // not thumbnail, full page or two page.
                    if (GlobalVariablesModel.suspendJobBean.IsIndexJobBean() == true)
                    {
                        if (GlobalVariablesModel.suspendJobBean.m_DisplayMode == Bean.SuspendJobBean.DISPLAY_MODE.BROWSE)
                        {
                            this.NavigateBrowseViewer();
                        }
                        else
                        {
                            this.NavigateFullPageViewer();
                        }
                    }
                    else
                    {
                        if (GlobalVariablesModel.suspendJobBean.m_DisplayMode == Bean.SuspendJobBean.DISPLAY_MODE.THUMBNAIL)
                        {
                            this.NavigateThumbnailViewer();
                        }
                        else if (GlobalVariablesModel.suspendJobBean.m_DisplayMode == Bean.SuspendJobBean.DISPLAY_MODE.FULLPAGE)
                        {
                            this.NavigateFullPageViewer();
                        }
                        else if (GlobalVariablesModel.suspendJobBean.m_DisplayMode == Bean.SuspendJobBean.DISPLAY_MODE.TWOPAGE)
                        {
                            this.NavigateTwoPageViewer();
                        }
                        else
                        {
                            this.NavigateBrowseViewer();
                        }
                    }
                }

                // The animation is hidden only after the navigation has been requested.
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
            }
            catch (Exception ex)
            {
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                LoggerPSC.Default.Error(string.Format("Failed to ReviewWorker_Completed.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// スキャンワーカー End
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント引数</param>
        private void Worker_ReviewEndWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. It polls once a second until the proc reports the
            // operation completed, then stores callBackArg in e.Result for ReviewWorker_Completed.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                var callBackArg = e.Argument as CallBackArgument;
                // iOldPageCount is the page count before this review. For example, 12 pages
                // reported by GetPageCount with 10 before gives m_iCurrentScanCount = 2.
                int iOldPageCount = callBackArg.iOldPageCount;

                while (true)
                {
                    if (callBackArg == null || callBackArg.OperationCompleted)
                    {
                        // 現在スキャン枚数取得
                        m_iCurrentScanCount = ScanChannel.GetPageCount() - iOldPageCount;

                        // In display-page review the cancel button is shown, then the loop breaks
                        // into the second wait instead of returning here.
                        if (GlobalVariablesModel.ReadOnlySettings.m_bReviewingDisplayPage && GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.PROC_REVIEW)
                        {
                            // 中止ボタンを表示
                            if (GlobalVariablesModel.m_pScanType == CommonFunc.PROCESS_TYPE.PROC_REVIEW)
                            {
                                if (App.mainWin != null)
                                {
                                    // btnCancel belongs to the UI thread, so the change goes
                                    // through the window's Dispatcher. Invoke blocks this worker
                                    // until the change has run.
                                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                                    {
                                        App.mainWin.btnCancel.Visibility = System.Windows.Visibility.Visible;
                                    }), "");
                                }
                            }

                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1.00f));
                            break;
                        }

                        // This is the value ReviewWorker_Completed reads as its CallBackArgument.
                        e.Result = callBackArg;
                        // 中止ボタンを表示
                        if (App.mainWin != null)
                        {
                            App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(s =>
                            {
                                App.mainWin.btnCancel.Visibility = System.Windows.Visibility.Visible;
                            }), "");
                        }
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1.00f));
                        LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }

                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1.00f));
                }

                // This loop reads m_iCurrentScanCount and m_iSanDisplayCount without changing
                // them. It ends only when the two are equal, for example 3 counted against 3 to
                // display, which needs other code to update one of them.
                while (true)
                {
                    if (m_iCurrentScanCount == GlobalVariablesModel.m_iSanDisplayCount)
                    {
                        e.Result = callBackArg;
                        LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return;
                    }

                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1.00f));
                }
            }
            catch (FaultException<Bean.PSCProcException> ex)
            {
                // A WCF fault from the proc carries a PSCProcException in Detail, and it is shown
                // as an error of unknown process type.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.PROC_UNKNOWN, false);
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex.Message));

            }
            catch (Exception ex)
            {
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                }
                LoggerPSC.Default.Error(string.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// Used after a display-page review. Only the browse view model gets
        /// DoSubScanWorkerCompleted(false), while the thumbnail, full page and two page views just
        /// hide the main window animation. A view type that matches none of these changes nothing.
        /// </summary>
        private void RefreshView()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {

                ViewModel.MainWindowViewModel mainWindow = getMainWindowInstance();
                ObservableCollection<ViewModel.WorkspaceViewModel> vmlist = getInstance();
                if (vmlist[0].GetType().ToString().Contains("ScanBrowseView") == true)
                {
                    ViewModel.ScanBrowseViewModel vm = getBrowseView();
                    if (vm != null)
                    {
                        vm.DoSubScanWorkerCompleted(false);
                    }
                }
                else if (vmlist[0].GetType().ToString().Contains("ScanThumbnailView") == true)
                {
                    if (mainWindow != null)
                    {
                        mainWindow.AnimationVisibility = false;
                    }
                }
                else if (vmlist[0].GetType().ToString().Contains("ScanFullPageView") == true)
                {
                    if (mainWindow != null)
                    {
                        mainWindow.AnimationVisibility = false;
                    }
                }
                else if (vmlist[0].GetType().ToString().Contains("ScanTwoPageView") == true)
                {
                    if (mainWindow != null)
                    {
                        mainWindow.AnimationVisibility = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Cancel.ErrorCode:{0}", ex.Message));
            }


            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region check2dbarcode
        /// <summary>
        /// ジョブを当たるかどうか判定
        /// </summary>
        /// <param name="strScanJobID">ジョブのID</param>
        /// <returns>true/false</returns>
        public bool CheckJob2DBarCode(string strScanJobID)
        {
            try
            {

                bool bRet = true;
                // Finds the suspended batch whose JobID equals the argument. When several match,
                // only the first is used; when none match, no profile is loaded and the result is
                // still true.
                IEnumerable<Model.BatchManagerModel> suspendlist = SuspendItemsList.Where(p => p.JobID == strScanJobID);
                if (suspendlist.Count() > 0)
                {
                    Model.BatchManagerModel model = suspendlist.ToList()[0];
                    LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S0A004 {0}", model.DocumentProfileName));
                    // Loads the document type settings for the batch's profile name, using the
                    // shared settings and the profile folder.
                    DocumentTypeBeanManager.Instance.Load_DocumentTypeSettings(
                                    model.DocumentProfileName,
                                    GlobalVariablesModel.settings,
                                    GlobalVariablesModel.GetProfileFolder());
                    LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E0A004 {0}", model.DocumentProfileName));
                }

                suspendlist = null;
                return bRet;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BatchManagerViewModel.ErrorCode:{0}", ex.Message));
                // A failed load is logged and still reported as true, so the review goes on.
                return true;
            }
        }
        #endregion
        #region CompleteBatch
        /// <summary>
        /// バッチスキャン完了　Result
        /// </summary>
        /// <returns></returns>
        public bool CompleteBatchResult()
        {
            // Defaults to true, so the caller goes on when no dialog is needed or when showing the
            // dialog throws.
            bool bRetDialog = true;
            try
            {
                // The confirmation dialog appears only when the profile does not release after
                // scan and the confirm-message setting is on.
                if (!GlobalVariablesModel.documentTypeBean.m_bReleaseAfterScan && GlobalVariablesModel.settings.m_bIsShowConfirmingMessage)
                {
                    //バッチスキャン完了画面　Dialog生成
                    ScanComPleteBatchDlg = new View.ScanCompleteBatchView();
                    ScanComPleteBatchDlg.Owner = App.mainWin;
                    ScanComPleteBatchDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    //showDialog
                    bRetDialog = ScanComPleteBatchDlg.ShowDialog().Value;

                    // A confirmed dialog is kept in ScanComPleteBatchDlg so CompleteBatch can read
                    // its checkbox; a declined one is dropped.
                    if (bRetDialog == false)
                    {
                        ScanComPleteBatchDlg = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CompleteBatchResult.ErrorCode:{0}", ex.Message));
            }
            return bRetDialog;
        }
        /// <summary>
        /// バッチスキャン完了
        /// </summary>
        /// <returns></returns>
        public bool? CompleteBatch()
        {
            bool? bRetDialog = null;

            try
            {
                if (ScanComPleteBatchDlg != null)
                {
                    // The checkbox value is inverted into the setting, so checked means the
                    // confirmation is not shown again. The reference is then cleared so the dialog
                    // is read only once.
                    GlobalVariablesModel.settings.m_bIsShowConfirmingMessage = !(bool)ScanComPleteBatchDlg.chkAgain.IsChecked;
                    ScanComPleteBatchDlg = null;
                }

                //FIELDタブでEDITABLEのFIELDが存在している場合はNameSchemaダイアログを表示。
                bRetDialog = this.CheckFieldForCompleteBatch();
                // Only a true result opens the editable name schema dialog. Dispatcher.Invoke runs
                // it on the UI thread and waits, so the dialog's result replaces bRetDialog before
                // the return.
                if (bRetDialog == true && bRetDialog != null)
                {
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(s =>
                    {
                        // If ShowEditableNameschemaDialog returns false for the current document
                        // type bean, bRetDialog stays true.
                        if (ShowEditableNameschemaDialog(GlobalVariablesModel.documentTypeBean))
                        {
                            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                            mainWindow.resetFlag();
                            View.ScanEditableNameschema scanEditableNameschema = new View.ScanEditableNameschema();
                            scanEditableNameschema.Owner = App.mainWin;
                            scanEditableNameschema.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                            //showDialog
                            bRetDialog = scanEditableNameschema.ShowDialog();
                        }
                    }), "");

                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CompleteBatch.ErrorCode:{0}", ex.Message));
            }

            // Null when CheckFieldForCompleteBatch returned null or when an exception was thrown
            // before it returned.
            return bRetDialog;
        }
        #endregion

        #region 中断バッチ
        /// <summary>
        /// 中断バッチ　Result
        /// </summary>
        /// <returns></returns>
        public bool SuspendBatchResult()
        {
            // Defaults to true, so a failure to build or show the dialog is logged and still lets
            // the suspend go on.
            bool bRetDialog = true;
            try
            {
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                mainWindow.resetFlag();
                //中断バッチ画面　Dialog生成
                ScanSuspendBatchDlg = new View.ScanSuspendBatchView();
                ScanSuspendBatchDlg.Owner = App.mainWin;
                ScanSuspendBatchDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The comment and the reason are reset so each suspend starts blank; the dialog
                // instance stays in ScanSuspendBatchDlg after it closes.
                ScanSuspendBatchDlg.SuspendComment = string.Empty;
                ScanSuspendBatchDlg.SuspendReason = 0;

                //showDialog
                bRetDialog = ScanSuspendBatchDlg.ShowDialog().Value;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SuspendBatchResult.ErrorCode:{0}", ex.Message));
            }
            return bRetDialog;
        }
        #endregion
    }
}
