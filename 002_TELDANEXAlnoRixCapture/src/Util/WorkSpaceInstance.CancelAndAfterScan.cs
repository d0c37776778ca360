/*
 * Handles the end of a batch session for the workspace: it checks whether captured index fields
 * let a batch complete, cancels a batch, and returns the main window to the view the scan was
 * started from. CancelBatch runs RestoreJob on a BackgroundWorker. Its completion handler uses the
 * document type's batch separator and the suspend job's state to choose the deleteSuspendJob flag
 * for NavigateScanFromtView. NavigateScanFromtView releases scan and job files, clears the
 * workspace collection, builds the view model for the scan-list, config-test or batch-manager
 * mode, optionally deletes the suspend job, and then activates the new workspace. All of these
 * methods read and write shared state in GlobalVariablesModel, and most of them log exceptions
 * instead of rethrowing them. After a scan, DoAfterScanAutoRelease either exits the application or
 * brings the main window to the front.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// WorkSpace對應的方法
    /// Add this file to group the related functions.
    /// </summary>
    public partial class WorkSpaceInstance
    {
        #region Public Functions

        #region Common Functions

        /// <summary>
        ///检查指定的Field属性及值是否满足文档属性对应的差错文档
        /// </summary>
        /// <returns>满足：true  不满足：false</returns>
        private Nullable<bool> CheckFieldForCompleteBatch()
        {
            // Start and End debug lines bracket the method and use the reflected method name, so
            // each call can be matched in the log.
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // The result has three values. True means the batch may complete. False means a field
            // failed on page m_iFieldCheckFailedIndex. Null means no branch below decided, which
            // is also what a caught exception leaves behind.
            Nullable<bool> bResult = null;
            // Reset before any check so callers never see a page index from an earlier call; it is
            // set again only when a page fails below.
            GlobalVariablesModel.m_iFieldCheckFailedIndex = -1;
            try
            {
                //SPSProに該当しなければチェック対象以外として終了
                if (!GlobalVariablesModel.IsPSCProVersion())
                {
                    // Editions other than Pro skip field checking entirely and always pass.
                    bResult = true;
                }
                else
                {
                    // A shortcut applies when QC or indexing is skipped and the scan came from the
                    // scan list or config test, or the job is a scan job. In that case a document
                    // type with no field settings passes at once. Otherwise bResult stays null and
                    // the job-type checks below decide.
                    if (GlobalVariablesModel.documentTypeBean.m_bIsSkipQC
                        || GlobalVariablesModel.documentTypeBean.SkipIndex)
                    {
                        if ((GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST
                                || GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                            || GlobalVariablesModel.suspendJobBean.IsScanJobBean())
                        {
                            if ((GlobalVariablesModel.documentTypeBean == null || !GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings()))
                            {
                                bResult = true;
                            }
                        }
                    }

                    // Reached only when the shortcut above did not decide. A QC job passes only if
                    // no fields are configured; a QC job with fields leaves the result null.
                    if (!bResult.HasValue)
                    {
                        if (GlobalVariablesModel.suspendJobBean.IsQCJobBean())
                        {
                            if ((GlobalVariablesModel.documentTypeBean == null || !GlobalVariablesModel.documentTypeBean.HasAnyFieldSettings()))
                            {
                                //フィールドが一つも設定されていない場合、SkipQCでなければチェック対象外
                                bResult = true;
                            }
                        }
                        else if (GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                        {
                            //バッチセパレータなら各ページを確認
                            List<Field> ListField = GlobalVariablesModel.documentTypeBean.FieldSettingsList.Where(p => p.m_bRequire || p.m_bUseLength || p.m_bUseNumericValue || p.m_bUseCharacterMask || p.SPSColumnInfo.ColumnType == SPSColType.CURRENCY || p.SPSColumnInfo.ColumnType == SPSColType.DATETIME || p.SPSColumnInfo.ColumnType == SPSColType.NUMBER || p.SPSColumnInfo.ColumnType == SPSColType.TEXT).ToList();
                            // ListField keeps fields that are required, have a length, numeric or
                            // mask rule, or are currency, date-time, number or text columns. It
                            // only decides whether a page check is needed at all; the page loop
                            // then checks every field returned for each page.
                            if (ListField == null || ListField.Count == 0)
                            {
                                bResult = true;
                            }
                            else
                            {
                                // With zero pages the result stays null, because neither the pass
                                // branch nor the fail branch is reached.
                                int pageCount = ScanChannel.GetPageCount();
                                if (pageCount > 0)
                                {
                                    //Check whether there is error field.
                                    SPSColType colType = SPSColType.OTHER;
                                    // bRequireFail turns true when a required field is empty.
                                    // colType receives the column type from the property check.
                                    bool bRequireFail = false;
                                    // bFormatFail starts true and is set false when a field fails
                                    // a rule or property check, so true here means no format error
                                    // has been found so far.
                                    bool bFormatFail = true;

                                    for (int i = 0; i < pageCount; i++)
                                    {
                                        // A page whose field array is null is skipped and does not
                                        // cause a failure.
                                        Field[] fields = ScanChannel.GetField(i, string.Empty);
                                        if (fields == null)
                                        {
                                            continue;
                                        }
                                        for (int j = 0; j < fields.Length; j++)
                                        {
                                            SPSFieldInfo spsfieldinfo = null;
                                            // spsfieldinfo is looked up from the document type's
                                            // field settings and passed to the rule check below.
                                            CommonFunc.GetFieldProperty(fields[j], GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray(), out spsfieldinfo);

                                            #region Required
                                            // An empty required field ends the field loop for this
                                            // page; the check after the loop then records the page
                                            // and stops the page loop.
                                            if (fields[j].m_bRequire && fields[j].m_strFieldResult == string.Empty)
                                            {
                                                bRequireFail = true;//Batch separator page, break to outer loop.
                                                break;
                                            }
                                            #endregion Required

                                            // When CheckFieldRules returns false for the field's
                                            // value, the property check below is not reached for
                                            // this field and the page counts as a format failure.
                                            if (!Utilities.Instance.CheckFieldRules(fields[j], fields[j].m_bRequire, spsfieldinfo, fields[j].m_strFieldResult))
                                            {
                                                bFormatFail = false;
                                                break;
                                            }

                                            // Property checks run only when
                                            // DoNotCheckRuleOrPrperty returns false for this
                                            // required flag and value; any error other than NONE
                                            // counts as a format failure.
                                            if (!Utilities.Instance.DoNotCheckRuleOrPrperty(fields[j].m_bRequire, fields[j].m_strFieldResult))
                                            {
                                                CommonFunc.FIELD_PROPERTY_ERROR err = CommonFunc.FIELD_PROPERTY_ERROR.NONE;
                                                err = CommonFunc.CheckFieldProperties(fields[j],
                                                                                      GlobalVariablesModel.documentTypeBean.FieldSettingsList.ToArray(),
                                                                                      out colType);
                                                if (err != CommonFunc.FIELD_PROPERTY_ERROR.NONE)
                                                {
                                                    bFormatFail = false;
                                                    break;
                                                }
                                            }
                                        }

                                        // Only the first failing page is recorded. For example, if
                                        // pages 0 and 1 pass and page 2 has an empty required
                                        // field, m_iFieldCheckFailedIndex becomes 2 and pages
                                        // after it are not examined.
                                        if (bRequireFail) //Current page is batch separator page, break to outer loop.
                                        {
                                            //RequireError
                                            GlobalVariablesModel.m_iFieldCheckFailedIndex = i;
                                            bResult = false;
                                            break;
                                        }
                                        else if (!bFormatFail) //Current page is batch separator page, break to outer loop.  今回の項目のチェックで形式エラー発見したら、後ろの項目のチェックを行わない状態で差錯文書画面に遷移する
                                        {
                                            //FormatError
                                            GlobalVariablesModel.m_iFieldCheckFailedIndex = i;
                                            bResult = false;
                                            break;
                                        }
                                    }

                                    // True is set only when every page was walked without a
                                    // required or format failure; a failure has already set false
                                    // above.
                                    if (!bRequireFail)
                                    {
                                        //Check whether there is error number.不存在读取项目必须未设定，存在形式错误的场合，以及无任何文本的项目
                                        if (bFormatFail)
                                        {
                                            bResult = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and bResult keeps whatever value it had, which is null
                // unless a branch had already decided.
                LoggerPSC.Default.Error(string.Format("Failed to CheckFieldForCompleteBatch.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return bResult;
        }

        /// <summary>
        /// MainWindow的取消Batch時，呼叫本FUNCTION(取消這個直送文件)。
        /// </summary>
        public void CancelBatch()
        {
            // CancelBatchによるジョブ削除処理のシングルスレッド化の為、処理を変更
            try
            {
                // A new worker is built on each call. The handlers are stored in fields so the
                // completion handler can detach them from that same worker.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_CancelBatchWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // Runs after the DoWork handler finishes. It first detaches the handlers from
                // Worker, then decides whether navigation also deletes the suspend job.
                compHandler = (param0, param1) =>
                {
                    // イベントの登録解除
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    bool bIfDoBatchSeparator = ConfigCheckFunc.IsUseSeparator(GlobalVariablesModel.documentTypeBean.BatchSeparator);
                    bool bIfScanMultiPart = false;
                    // Example: the scan started from the scan list and the job state is FINISHED,
                    // so bIfScanMultiPart is true and the suspend job is deleted. From the batch
                    // manager neither condition can hold, so the job is kept.
                    bIfScanMultiPart = GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.SCAN_ERROR
                                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.SCAN_CANCELED
                                    || GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.FINISHED;
                    //バッチスキャン又はマルチパートスキャン
                    if ((bIfScanMultiPart && GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                        || ((bIfDoBatchSeparator)
                          && (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST
                              || GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST)))
                    {
                        // Deletes the suspend job in two cases: a scan-list job in an error,
                        // cancelled or finished state, or a document type that uses a batch
                        // separator, started from the scan list or config test.
                        NavigateScanFromtView(true, true, true);
                    }
                    else
                    {
                        // Every other case navigates with doCancel set but keeps the suspend job.
                        NavigateScanFromtView(true, true, false);
                    }
                };

                Worker.RunWorkerCompleted += compHandler;
                // If starting the worker throws, the error is logged and RunWorkerCompleted is
                // never raised, so the navigation in the completion handler does not happen.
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
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CancelBatch.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// confirm to cancel input changes before cancel batch
        /// </summary>
        /// <returns></returns>
        public MessageBoxResult CancelBatchResult()
        {
            // None is returned when no prompt is shown. That happens in config test mode, for
            // finished, scan-error or scan-cancelled jobs, and outside the scan list when the
            // batch was not edited.
            MessageBoxResult result = MessageBoxResult.None;
            try
            {
                if (GlobalVariablesModel.m_ScanFromViewMode != Const.SCANFROMVIEW_MODE.FROMCONFIGTEST
                    && GlobalVariablesModel.suspendJobBean.m_JobState != SuspendJobBean.JOB_STATE.FINISHED
                    && GlobalVariablesModel.suspendJobBean.m_JobState != SuspendJobBean.JOB_STATE.SCAN_ERROR
                    && GlobalVariablesModel.suspendJobBean.m_JobState != SuspendJobBean.JOB_STATE.SCAN_CANCELED)
                {
                    MainWindow tempMainWindow = Application.Current.MainWindow as MainWindow;
                    // resetFlag is called on the main window before either question is shown.
                    tempMainWindow.resetFlag();
                    if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                    {
                        // Scan-list jobs always get the prompt; other modes get it only when
                        // m_bEditedBatchJob is set.
                        result = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgAskToNotSaveScanImage, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    }
                    else if (GlobalVariablesModel.m_bEditedBatchJob)
                    {
                        result = Utilities.Instance.PSCMessageBox(Properties.Strings.MsgAskToNotSaveScanImageReview, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CancelBatchMessageBoxResult.ErrorCode:{0}", ex.Message));
            }
            return result;
        }

        /// <summary>
        /// DoWork function for cancel batch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_CancelBatchWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Runs on the worker's thread. Any exception from RestoreJob(true) is logged here
                // instead of reaching RunWorkerCompleted as an error, and the completion handler
                // still navigates afterwards.
                RestoreJob(true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Cancel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Do the settings from ini file after scan.
        /// </summary>
        public void DoAfterScanAutoRelease()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                //Close exe
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST && GlobalVariablesModel.m_bAfterScanExitApp)
                {
                    // Exits only when the scan came from the scan list and the after-scan exit
                    // setting is on; in every other case the app stays open and is brought
                    // forward.
                    ExitAppAfterScan();
                }
                else//Show exe
                {
                    Utilities.Instance.ResetCommandLineFlags();
                    // The window work is queued with BeginInvoke on the main window's dispatcher,
                    // so it runs later on the UI thread rather than inside this call.
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new Action(
                            delegate
                            {
                                IntPtr MainWindowHwnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                                // IsIconic tests whether the main window is minimized; only then
                                // is it flashed through the helper.
                                if (Utilities.IsIconic(MainWindowHwnd))
                                {
                                    //Microsoft提供的Function，把最小化的视窗抓回来。
                                    Utilities.FlashWindow(MainWindowHwnd, true);
                                }

                                //Show the app in the first sequence.
                                App.mainWin.Topmost = true;
                                // Setting Topmost to true and then back to false raises the window
                                // above the others without leaving it pinned on top.
                                App.mainWin.Topmost = false;
                            }));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Failed to Colse App.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Close the app after scan
        /// </summary>
        public void ExitAppAfterScan()
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            // Scan and job files are released before shutdown is requested.
            ReleaseScanAndJobFiles();
            //Close application
            try
            {
                // Invoke runs Shutdown on the main window's dispatcher thread and waits for it
                // there; the empty string is the argument given to the action.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Normal, new Action<string>(s =>
                {
                    Application.Current.Shutdown();
                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Debug(string.Format("Failed to Colse App.Error:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 返回刚进来应用程序的页面。
        /// </summary>
        /// <param name="doCancel">doCancel: (QCEdit, IndexEdit) true to UploadData</param>
        /// <param name="deleteSuspendJob">need to delete suspendjob</param>
        public void NavigateScanFromtView(bool doCancel, bool hasBatchScanComplete, bool deleteSuspendJob)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // Files are released and the workspace list and key bindings are cleared first, so
                // afterwards the collection holds only the workspace added below.
                ReleaseScanAndJobFiles();
                Utilities.Instance.ResetCommandLineFlags();
                ObservableCollection<WorkspaceViewModel> CurrentWorkspaces = getInstance();
                CurrentWorkspaces.Clear();
                Application.Current.MainWindow.InputBindings.Clear();

                WorkspaceViewModel workspace = null;
                // Scan-list mode first cancels the edit on the server, keyed by the document type
                // XML name, when both doCancel and server mode are set.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMSCANDOCLIST)
                {
                    //Add EditCancel action for Cancel batch function in Edit batch dialog
                    if (doCancel && GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        //Execute Batch Cancel process and call EditCancel of IFaxAgent Document service
                        StorageProfileFunc.Instance.CancelEditAction(GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, true);   //ManualUpload or AutoUpload->CancelEdit
                    }
                    GlobalVariablesModel.m_bIsDoingBatchScan = false;
                    workspace = new ScanDocListViewModel();

                    ReleasePage(true, true); //Memory release
                    // The scan process is closed and started again after pages are released, so
                    // the next scan begins with a new process.
                    App.CloseProc(CommonFunc.PROC_KEY.SCAN);
                    App.StartProc(CommonFunc.PROC_KEY.SCAN);

                }
                else if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST)
                {
                    /****** Set button visibility ******/
                    if (App.mainWin != null)
                    {
                        // Config test mode hides the test-mode buttons and their separators and
                        // sets the information bar back to white.
                        App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarWhite;
                        App.mainWin.SplitLine1.Visibility = Visibility.Collapsed;
                        App.mainWin.TestScanMode.Visibility = Visibility.Collapsed;
                        App.mainWin.SplitLine6.Visibility = Visibility.Collapsed;
                        App.mainWin.TestQCMode.Visibility = Visibility.Collapsed;
                        App.mainWin.SplitLine7.Visibility = Visibility.Collapsed;
                        App.mainWin.TestIndexMode.Visibility = Visibility.Collapsed;
                        App.mainWin.SplitLine8.Visibility = Visibility.Collapsed;
                    }

                    // The printer link-up flag is written into the current bean before
                    // GetDefaultDocumentTypeBean replaces GlobalVariablesModel.documentTypeBean
                    // with one reloaded for the same XML name.
                    GlobalVariablesModel.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter =
                        GlobalVariablesModel.m_configTestLinkUpWithPrinter;

                    GlobalVariablesModel.documentTypeBean = DocumentTypeBeanChannel.GetDefaultDocumentTypeBean(
                        CommonFunc.CONFIG_MODE.EDIT, GlobalVariablesModel.settings.m_DriverType, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName, GlobalVariablesModel.settings);

                    // When the read-only config test bean has a batch separator and
                    // release-after-scan applies, the document and page start values are copied by
                    // index from the read-only bean's folder/schema list. This requires the
                    // reloaded list to have at least as many entries.
                    if (GlobalVariablesModel.configTestDocumentTypeBeanReadOnly.BatchSeparator != null
                        && ConfigCheckFunc.CheckReleaseAfterScan(GlobalVariablesModel.documentTypeBean,
                                                                 GlobalVariablesModel.IsPSCProVersion()))
                    {
                        //Set latest DocumentType bean's FilenameUpdateByBatchScan true when close DocumentType window after design batch scan.

                        for (int i = 0;
                             i <
                             GlobalVariablesModel.configTestDocumentTypeBeanReadOnly.DestinationSettings.
                                 m_FolderAndSchemaSettingList.Count; i++)
                        {
                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i]
                                .m_iDocStartValue =
                                GlobalVariablesModel.configTestDocumentTypeBeanReadOnly.DestinationSettings.
                                    m_FolderAndSchemaSettingList[i].m_iDocStartValue;

                            GlobalVariablesModel.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].
                                m_iPageStartValue =
                                GlobalVariablesModel.configTestDocumentTypeBeanReadOnly.DestinationSettings.
                                    m_FolderAndSchemaSettingList[i].m_iPageStartValue;
                        }
                    }

                    // The config test view is rebuilt from the read-only bean, the reloaded bean,
                    // the stored config mode and the saved-state flags.
                    workspace = new ConfigTestSettingViewModel(
                        GlobalVariablesModel.configTestDocumentTypeBeanReadOnly,
                        GlobalVariablesModel.documentTypeBean,
                        GlobalVariablesModel.configTestConfigMode,
                        false,
                        GlobalVariablesModel.m_bIsDocumentProfileSave,
                        GlobalVariablesModel.m_bIsDocnuemtTypeScanJobSaved, false);

                    ReleasePage(true, true); //Memory release
                }
                else if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER)
                {
                    // Batch-manager mode shows the menu again but keeps the test buttons hidden,
                    // then resets main window button visibility through a new MainWindowViewModel.
                    if (App.mainWin != null)
                    {
                        /****** Set button visibility ******/
                        App.mainWin.MainWinMenu.Visibility = Visibility.Visible;
                        // Menuを表示した時、Test Batch、Test QC Batch、Test Indexボタンも一緒に出ないようにしたい。
                        App.mainWin.SplitLine1.Visibility = Visibility.Collapsed;
                        App.mainWin.TestScanMode.Visibility = Visibility.Collapsed;
                        App.mainWin.SplitLine6.Visibility = Visibility.Collapsed;
                        App.mainWin.TestQCMode.Visibility = Visibility.Collapsed;
                        App.mainWin.SplitLine7.Visibility = Visibility.Collapsed;
                        App.mainWin.TestIndexMode.Visibility = Visibility.Collapsed;
                        App.mainWin.SplitLine8.Visibility = Visibility.Collapsed;

                        // ButtonVisibilityのリセットを行う
                        // 新UI対応
                        MainWindowViewModel MainWinVM = new MainWindowViewModel();
                        if (MainWinVM != null)
                        {
                            MainWinVM.SetMainWindowButtonVisibility(true);
                        }
                    }
                    // Storageのロックを解除するのには、サーバに接続するタイミングが、ReleaseJob以外は一箇所で、
                    // ReleaseJobは、2箇所ある。↓の部分を流すのは、このNavigate部分のみであるため、以下の部分も、サーバ接続の失敗反映を一緒に行うように変更する。
                    /* Edit Cancel for DocSvr */
                    if (doCancel && GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer)
                    {
                        // Here CancelEditAction is keyed by job ID, while the scan-list branch
                        // passes the document type XML name. A false return is reported through
                        // ConnectServerFailed; a true one sets the job node Uploaded to True in
                        // the job share folder.
                        if (!StorageProfileFunc.Instance.CancelEditAction(GlobalVariablesModel.suspendJobBean.m_JobID, false))
                        {
                            // Failed to connect Document Server Service.のエラーへの対応
                            string reason = Properties.Strings.MsgFailedConnectStorageServerError;
                            ConnectServerFailed(GlobalVariablesModel.suspendJobBean, reason, true, true);
                        }
                        else
                        {
                            SuspendJobBeanManager.Instance.UpdateJobCommonNodeValue(
                                GlobalVariablesModel.GetJobShareFolder(), GlobalVariablesModel.suspendJobBean.m_JobID,
                                "Uploaded", "True");
                        }
                    }

                    workspace = new BatchManagerViewModel();
                    // Field flags are reset only in this branch, before pages are released and the
                    // scan process is restarted.
                    ResetFieldFlags();
                    ReleasePage(true, true); //Memory release
                    App.CloseProc(CommonFunc.PROC_KEY.SCAN);
                    App.StartProc(CommonFunc.PROC_KEY.SCAN);
                }

                if (deleteSuspendJob)
                {
                    // Deletion uses m_strJobID for both the XML path and the job ID, together with
                    // the suspend job's backup number; the S0B004 and E0B004 info lines bracket it
                    // in the log.
                    string strXMLPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), GlobalVariablesModel.m_strJobID);
                    bool bExistContinueFile = false;
                    LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs S0B004 {0}", GlobalVariablesModel.m_strJobID));
                    DeleteSuspendJob(GlobalVariablesModel.m_strJobID, strXMLPath, GlobalVariablesModel.suspendJobBean.m_BackupNo, out bExistContinueFile);
                    LoggerPSC.Default.Info(string.Format("WorkSpaceInstance.cs E0B004 {0}", GlobalVariablesModel.m_strJobID));
                }

                // The new workspace is added and made active; the local reference is then cleared
                // before memory is released.
                CurrentWorkspaces.Add(workspace);
                SetActiveWorkspace(workspace);
                workspace = null;

                ReleaseMemory();
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    // The busy animation and input block are turned off on success here and also
                    // in the catch block, so a failure partway through still leaves the window
                    // usable.
                    App.mainWin.VM.AnimationVisibility = false;
                    App.mainWin.VM.EventBlockVisibility = false;
                }
            }
            catch (Exception ex)
            {
                if (App.mainWin != null && App.mainWin.VM != null)
                {
                    App.mainWin.VM.AnimationVisibility = false;
                    App.mainWin.VM.EventBlockVisibility = false;
                }
                LoggerPSC.Default.Error(string.Format("Failed to NavigateScanFromtView.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フォーカスロスト時の処理
        /// </summary>
        public void ReleaseCtrlLost(ReleaseJobInfo jobInfo)
        {
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Records a failed event for the job, reports the storage connection failure, and then
            // takes the job out of the working state.
            try
            {
                // Failedを記録する
                EventLogInfo eventlog = new EventLogInfo(jobInfo.JobId, false, false, true, jobInfo.SuspendJobBean.m_JobState);
                Utilities.Instance.PSCReportEvent(eventlog, false);

                string reason = Properties.Strings.MsgFailedConnectStorageServerError;
                // Unlike the batch-manager cancel path, this passes false as the third argument to
                // ConnectServerFailed.
                ConnectServerFailed(jobInfo.SuspendJobBean, reason, false, true);
                // Working状態の初期化処理
                GlobalVariablesModel.WorkingJobMinus(true, jobInfo.JobId, jobInfo.ProfileName, false, false);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReleaseCtrlLost.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("WorkSpaceInstance.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Returns true when the document type uses a batch separator or the scan came from the
        /// batch manager. Example: from the scan list with no separator configured, the result is
        /// false. A null bean or a null separator counts as not using one, and any exception yields
        /// false.
        /// </summary>
        public bool IsNeedToDeleteJob(DocumentTypeBean documentTypeBean, Const.SCANFROMVIEW_MODE from)
        {
            try
            {
                bool bBatchSeparatorEnable = false;
                if (documentTypeBean != null && documentTypeBean.BatchSeparator != null)
                {
                    bBatchSeparatorEnable = ConfigCheckFunc.IsUseSeparator(documentTypeBean.BatchSeparator);
                }
                bool bToDeleteSuspendJob = bBatchSeparatorEnable ||
                                     (from == Const.SCANFROMVIEW_MODE.FROMBATCHMANAGER);

                return bToDeleteSuspendJob;
            }
            catch { return false; }
        }
        #endregion Common Functions

        #region ConfigTestSetting Functions

        #endregion ConfigTestSetting Functions

        #region Edit Batch Fucntions

        #endregion Edit Batch Fucntions

        #region Add Batch Functions 
        #endregion Add Batch Functions

        #region QC Batch Fucntions

        #endregion QC Batch Fucntions

        #region Index Batch Fucntions

        #endregion Index Batch Fucntions

        #endregion Public Functions
    }
}
