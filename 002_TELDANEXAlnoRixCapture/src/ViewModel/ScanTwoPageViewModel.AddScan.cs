/*
 * Runs the add-scan command of the two-page scan screen. It picks where new pages go from the page
 * shown in the checked pane (left or right), starts an insert, document-add or append scan through
 * ScanChannel, and then waits on a background worker. When the worker ends, the completion handler
 * moves the panes to the right pages and re-enables the controls. The call order is AddScan, then
 * DoAddScan, then Worker_ScanDisplayEndWork on the worker, then AddScanWorkerCompleted.
 * ShowOtherScanImage raises the display counters in GlobalVariablesModel and flips the
 * isCheckedLeft/isCheckedRight flags, and the worker and the pane logic both read these. Every
 * exit path, whether success, early return or exception, ends in ResetButtonStatus.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using System.ServiceModel;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// スキャン画面(2値化表示機能の表裏確認)のビューモデルクラス
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        #region メソッド

        /// <summary>
        /// ステータスバー - 挿入メニューボタン押下時の処理
        /// </summary>
        private void AddScan()
        {
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion

            try
            {
                // The guard runs before any state changes. A click while the buttons are locked,
                // or while add-scan is disabled, leaves the scan mode, the toolbar and the scanner
                // untouched.
                if ((ButtonEnabled == false) || (IsAddScanEnabled == false))
                {
                    return;
                }
                // The scan mode goes into the global model first, so that SetScanVisibility and
                // anything else that reads m_ScanMode during this scan sees ADDSCAN.
                GlobalVariablesModel.m_ScanMode = Const.SCAN_MODE.ADDSCAN;
                SetScanVisibility();
                // メインウィンドウの状態を設定
                SetButtonStatus(true);
                //ステータスバーの表示を更新する
                SetButtonStatus(CommonFunc.PROCESS_TYPE.ADD);
                // With assisted scanning on, the scan mode on the document channel is switched off
                // before the scan starts. DoAddScan then reads GetScanMode to decide whether the
                // main window's cancel button must be disabled.
                if (assistedScanEnabled == true)
                {
                    DocumentBeanChannel.SetScanMode(false);
                }
                // An exception before the scan starts is logged here and the toolbar is
                // restored.
                DoAddScan();
            }
            catch (Exception e)
            {
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to AddScan.ErrorCode:{0}", e.Message));
                #endregion
                // Both overloads are called on every failure path in this code, so the status bar
                // and the main window controls come back together.
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            finally
            {
                #region ログ出力

                LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                #endregion
            }
        }

        /// <summary>
        /// スキャンを開始する
        /// </summary>
        private void DoAddScan()
        {
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion

            try
            {
                LoggerPSC.Default.Info(String.Format("ScanTwoPageViewModel.cs S0C002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean == null ? null : GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));

                // This flag is set only on the document-add branches. The completion handler uses
                // it to recompute the page that follows the current one once the new pages exist.
                Boolean bDocumentAddScan = false;
                // The page and group counts are taken before the scan starts.
                // AddScanWorkerCompleted compares them with the counts afterwards to learn whether
                // anything was added. For example, 10 pages in 3 groups becoming 12 pages in 3
                // groups counts as a change.
                int iOldPageCount = ScanChannel.GetPageCount();

                int iOldGroupCount = ScanChannel.GetGroupCount();
                
                // Without a document type there is nothing to scan into. The controls are restored
                // and the method returns before the event log entry is written and before the
                // worker is started.
                if (GlobalVariablesModel.documentTypeBean == null)
                {
                    ResetButtonStatus();
                    ResetButtonStatus(true, true);
                    return;
                }

                #region イベントログ出力
                EventLogInfo eventLog = new EventLogInfo(Const.EVENT_LOG_KIND.STARTSCAN, Const.EVENT_LOG_MSG.ADD_SCAN);
                Utilities.Instance.PSCReportEvent(eventLog);
                #endregion
                // If the channel is still in scan mode (assisted scanning is off or already
                // active), the cancel button on the main window is disabled for the length of the
                // scan.
                if (DocumentBeanChannel.GetScanMode() == true)
                {
                    if (App.mainWin != null)
                    {
                        App.mainWin.btnCancel.IsEnabled = false;
                    }
                }

                // 挿入スキャン
                int iNextIndexInScanJob = -1;
                // The cached left-pane page is dropped so that the panes are rebuilt from the job
                // after the scan.
                pageInfoDisplayPageLeft = null;

                // With the right pane checked, the reference page is the right pane's job index
                // (m_iNextPageIndexInScanJob) and its display index m_iNextPageIndex. The left
                // branch below does the same with the current-page fields. If neither flag is set,
                // no scan call is made, but the worker is still started.
                if (isCheckedRight == true)
                {
                    // 最後のページを挿入スキャン
                    iNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                    // The reference position decides the kind of scan. With 5 display pages,
                    // indexes 0 to 3 take this insert/document-add branch and index 4 takes the
                    // last-page branch. Any other index starts no scan.
                    if (m_iNextPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        // If the reference page and the page after it carry different
                        // SeparatorIndex values, they lie in different document groups. The new
                        // pages are then added as a document at the current page instead of being
                        // inserted inside the next group.
                        if (m_iNextPageIndex >= 0 &&
                            this.ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex != this.ScanChannel.GetPageInfo(iNextIndexInScanJob).SeparatorIndex)
                        {
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.DOCUMENTADD);
                            ScanChannel.DocumentAddScan(m_iCurrentPageIndexInScanJob, true);
                            bDocumentAddScan = true;
                        }
                        else
                        {
                            // A negative successor index means no next page was found. The current
                            // job index then stays as it is and the insert is made at that index.
                            if (iNextIndexInScanJob >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iNextIndexInScanJob;
                            }
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.INSERT);
                            ScanChannel.InsertScan(m_iCurrentPageIndexInScanJob, true);
                        }
                    }
                    else if (m_iNextPageIndex == GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        // On the last display page, a separator index below the group count taken
                        // before the scan makes this a document-add. For example, separator 2 with
                        // 3 groups gives 2 < 3. Otherwise the pages are appended with AddScan.
                        if (ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex < iOldGroupCount)
                        {
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.DOCUMENTADD);
                            ScanChannel.DocumentAddScan(m_iCurrentPageIndexInScanJob, true);
                            bDocumentAddScan = true;
                        }
                        else
                        {
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.ADD);
                            // UIの同期を無効    
                            isCheckedLeft = false;
                            // Clearing the left flag before the append leaves the right-pane
                            // branch of ShowOtherScanImage to handle the first page shown during
                            // this scan.
                            ScanChannel.AddScan(true);
                        }
                    }
                }
                else if (isCheckedLeft == true)
                {
                    // 最後のページを挿入スキャン
                    iNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    // This mirrors the right-pane logic, with the current (left) page as the
                    // reference.
                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        if (m_iCurrentPageIndex >= 0 &&
                            this.ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex != this.ScanChannel.GetPageInfo(iNextIndexInScanJob).SeparatorIndex)
                        {
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.DOCUMENTADD);
                            ScanChannel.DocumentAddScan(m_iCurrentPageIndexInScanJob, true);
                            bDocumentAddScan = true;
                        }
                        else
                        {
                            if (iNextIndexInScanJob >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iNextIndexInScanJob;
                            }
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.INSERT);
                            ScanChannel.InsertScan(m_iCurrentPageIndexInScanJob, true);
                        }
                    }
                    else if (m_iCurrentPageIndex == GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        if (this.ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex < iOldGroupCount)
                        {
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.DOCUMENTADD);
                            ScanChannel.DocumentAddScan(m_iCurrentPageIndexInScanJob, true);
                            bDocumentAddScan = true;
                        }
                        else
                        {
                            WorkSpaceInstance.Instance.SetScanDisplayInfo(CommonFunc.PROCESS_TYPE.ADD);
                            ScanChannel.AddScan(true);
                        }
                    }
                }

                // The end marker is logged once the scan request has been issued, not when
                // scanning has finished. The finish is detected by the worker.
                LoggerPSC.Default.Info(String.Format("ScanTwoPageViewModel.cs E0C002 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));

                // スキャン処理の完了を待つ
                CallBackArgument argument = new CallBackArgument();
                // The argument carries the pre-scan counts and the chosen next index from
                // DoAddScan to the worker and then, through e.Result, to AddScanWorkerCompleted.
                argument.scanTwoPageViewModel = this;
                argument.iOldPageCount = iOldPageCount;
                argument.iOldGroupCount = iOldGroupCount;
                // This is -1 when no successor was looked up or none exists. The completion
                // handler then falls back to the page after the current one.
                argument.iOldNextIndexInScanJob = iNextIndexInScanJob;
                argument.bDocumentAddScan = bDocumentAddScan;

                // Waiting and completion run through the scan process's worker instead of inline.
                // Worker_ScanDisplayEndWork polls on a background thread, and
                // AddScanWorkerCompleted finishes the UI work afterwards.
                CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(new DoWorkEventHandler(Worker_ScanDisplayEndWork), new RunWorkerCompletedEventHandler(AddScanWorkerCompleted), true, argument);
            }
            catch (System.ServiceModel.FaultException<PSCProcException> e)
            {
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to execAdd.ErrorCode:{0}", e.Detail.ErrorCode));
                #endregion
                // After a service fault from the scan process the left-pane cache is cleared as
                // well, so a failed start leaves no stale page reference.
                pageInfoDisplayPageLeft = null;

                Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.ADD);
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            catch (Exception e)
            {
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to DoAddScan.ErrorCode:{0}", e.Message));
                #endregion
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            finally
            {
                #region ログ出力

                LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                #endregion
            }
        }

        private void Worker_ScanDisplayEndWork(object sender, DoWorkEventArgs e)
        {
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion

            try
            {
                // OperationCompleted and DataDictionary on this object are read repeatedly while
                // the worker loops.
                CallBackArgument argument = e.Argument as CallBackArgument;
                int iOldCount = argument.iOldPageCount;
                bool timer = true;
                // The first loop polls once a second until the scan operation reports completion.
                while (true)
                {
                    if ((null == argument) || (true == argument.OperationCompleted))
                    {
                        // The number of pages scanned is the page count now minus the count taken
                        // before the scan. For example, 10 before and 14 now gives 4.
                        m_iCurrentScanCount = ScanChannel.GetPageCount() - iOldCount;
                        // Only an ADD-type scan in scan-display-pages mode goes on to the second
                        // loop, which waits for the pages to be shown. Every other case returns
                        // the argument at once as the result.
                        if ((true == GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages) && CommonFunc.PROCESS_TYPE.ADD == GlobalVariablesModel.m_pScanType)
                        {
                            break;
                        }
                        else
                        {
                            e.Result = argument;
                            return;
                        }
                    }
                    else
                    {
                        // While an ADD scan in display-pages mode is running, the status text
                        // switches between two strings on each one-second poll. The timer flag
                        // records which string comes next.
                        if ((true == GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages) && CommonFunc.PROCESS_TYPE.ADD == GlobalVariablesModel.m_pScanType)
                        {
                            // The status bar belongs to the UI thread, so the text change is
                            // queued through the main window's dispatcher instead of being set
                            // from the worker thread.
                            App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate ()
                            {
                                if(timer)
                                {
                                    App.mainWin.StatusMessage.Text = Strings.SettingDialogLogfileLabelScan;
                                    timer = false;
                                }
                                else
                                {
                                    App.mainWin.StatusMessage.Text = Strings.MsgScanningTitle;
                                    timer = true;
                                }
                            }));
                        }
                        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                }
                // This loop ends when the scanner process asks for a refresh through IS_BATCH_SCAN_PAGE_STOP_SCAN,
                // or when every scanned page has been shown through ShowOtherScanImage. bDoRefresh
                // is stored on the argument so the completion handler can tell a refresh from a
                // normal finish.
                while (true)
                {
                    // This second loop also polls once a second.
                    Boolean doRefresh = false;
                    if (null != argument && null != argument.DataDictionary && argument.DataDictionary.ContainsKey(CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()))
                    {
                        // The stop-scan entry is stored as an object. Its string form is parsed as
                        // a boolean, so a value that is not "True" or "False" throws and takes the
                        // generic catch below.
                        doRefresh = bool.Parse(argument.DataDictionary[CommonFunc.GENERIC_DATA_KEY.IS_BATCH_SCAN_PAGE_STOP_SCAN.ToString()].Object.ToString());
                        argument.bDoRefresh = doRefresh;
                    }
                    // The wait also ends when the display counter reaches the number of pages
                    // scanned. For example, with 4 new pages it ends once m_iSanDisplayCount is 4.
                    if (doRefresh || m_iCurrentScanCount == GlobalVariablesModel.m_iSanDisplayCount)
                    {
                        e.Result = argument;
                        return;
                    }
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // On failure the original argument still becomes the result, so the completion
                // handler always receives the pre-scan counts.
                e.Result = e.Argument;
                // The error message is queued to the UI dispatcher, because this catch runs on the
                // worker thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => Utilities.Instance.ShowScanErrorMessage(ex.Detail)));
                LoggerPSC.Default.Error(String.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex.Message));
            }
            catch (Exception ex)
            {
                e.Result = e.Argument;
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to Worker_ScanDisplayEndWork.ErrorCode:{0}", ex.Message));
                #endregion
            }
            finally
            {
                #region ログ出力

                LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                #endregion
            }
        }

        /// <summary>
        /// 他メソッドから何回か呼ばれるので別にメソッド化
        /// </summary>
        /// <param name="pageInfo">対象ページ</param>
        /// <param name="iScanType">種別</param>
        /// <param name="pageInfoList">ページ情報リスト</param>
        /// <returns></returns>
        public bool ShowOtherScanImage(PageInfo pageInfo, CommonFunc.PROCESS_TYPE iScanType, PagesInfo pageInfoList)
        {
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion

            try
            {
                // A null page or null list returns false before either counter is raised.
                if (pageInfo == null || pageInfoList == null)
                {
                    return false;
                }

                // Every page that gets past the null check raises the display counter that
                // Worker_ScanDisplayEndWork compares with its scanned-page count, whether or not
                // the page is drawn.
                GlobalVariablesModel.m_iSanDisplayCount += 1;
                if (pageInfo != null)
                {
                    // Only filtered pages with a single stream are added to the total display
                    // count and placed in a pane. Other pages are counted for the wait only.
                    if (pageInfo.Filtered == true && pageInfo.StreamCount == 1)
                    {
                        // 2値化表示イメージをスタンプし、ジョブ更新
                        GlobalVariablesModel.m_iDisplaySharpTotalCount += 1;
                        // Successive pages alternate between the panes. A page that arrives while
                        // the right flag is set becomes the current (left) page, and the flags
                        // flip. The next page fills the other pane and flips them back.
                        if (isCheckedRight == true)
                        {
                            // The new page is the last display page. For example, if the total
                            // count has just become 6, the current display index is 5.
                            m_iCurrentPageIndex = GlobalVariablesModel.m_iDisplaySharpTotalCount - 1;
                            m_iCurrentPageIndexInScanJob = pageInfo.PageIndex;
                            SetMultiImageSource(pageInfo);
                            isCheckedLeft = true;
                            isCheckedRight = false;
                        }
                        else if (isCheckedLeft == true)
                        {
                            SetMultiImageSource(pageInfo);
                            isCheckedRight = true;
                            isCheckedLeft = false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to ShowOtherScanImage.{0}", ex.Message));
                #endregion

                Utilities.Instance.SetPSCWindowOnFocus();

                // Any unexpected failure shows a generic job-edit error to the user and returns
                // false to the caller.
                string KmsgBoxMessage = String.Format(TELDANEX.AlnoRix.Capture.Properties.Strings.MsgUnexpectedError, Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(KmsgBoxMessage, Const.MESSAGE_TYPE.ERROR);

                return false;
            }
            finally
            {
                #region ログ出力

                LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                #endregion
            }
        }

        /// <summary>
        /// スキャン開始メソッドコール後のスレッド処理を行う
        /// </summary>
        /// <param name="sender">発生元オブジェクト</param>
        /// <param name="e">原因オブジェクト</param>
        private void AddScanWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion

            try
            {
                pageInfoDisplayPageLeft = null;
                // The result is the CallBackArgument returned by the worker, including the
                // fallback it sets on failure.
                CallBackArgument argument = e.Result as CallBackArgument;
                if (null != argument.PSCProcEx)
                {
                    // Error codes 10031 and 10054 get their own message instead of the general
                    // scan error text. A cancelled scan shows an information message instead of an
                    // error.
                    if (10031 == argument.PSCProcEx.ErrorCode || 10054 == argument.PSCProcEx.ErrorCode)
                    {
                        Utilities.Instance.PSCMessageBox(Strings.Msg2DBarcodeUnreg, Const.MESSAGE_TYPE.ERROR);
                    }
                    else if (GlobalVariablesModel.m_bIsScanCancelled == true)
                    {
                        Utilities.Instance.SetPSCWindowOnFocus();
                        Utilities.Instance.PSCMessageBox(Strings.MsgCancelScan, Const.MESSAGE_TYPE.INFOMATION);
                    }
                    else
                    {
                        Utilities.Instance.ShowScanErrorMessage(argument.PSCProcEx, CommonFunc.PROCESS_TYPE.ADD);
                    }
                }

                // The new counts are compared with the snapshot taken in DoAddScan. If neither the
                // page count nor the group count changed, the job is not committed and the panes
                // keep their pages.
                int iCurrentPageCount = ScanChannel.GetPageCount();
                int iCurrentGroupCount = ScanChannel.GetGroupCount();
                if (iCurrentPageCount != argument.iOldPageCount || iCurrentGroupCount != argument.iOldGroupCount)
                {
                    // DoneEdit is called only after pages or groups really changed, before any
                    // display index is recomputed.
                    ScanChannel.DoneEdit();
                    // Inserts, document-adds, virtual-duplex feeding and any scan outside
                    // display-pages mode are repositioned here. Only an ADD scan in display-pages
                    // mode takes the else branch, where ShowOtherScanImage has already placed the
                    // panes.
                    if ((false == GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages) || CommonFunc.PROCESS_TYPE.INSERT == GlobalVariablesModel.m_pScanType || CommonFunc.PROCESS_TYPE.DOCUMENTADD == GlobalVariablesModel.m_pScanType ||
                        GlobalVariablesModel.documentTypeBean.ReleaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.VIRTUAL_DUPLEX)
                    {
                        // After a document-add, the successor saved before the scan is out of
                        // date. It is looked up again from the current page in the updated job.
                        if (argument.bDocumentAddScan == true)
                        {
                            argument.iOldNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                        }
                        // The total display count is recomputed from the job, replacing the
                        // running count that ShowOtherScanImage kept.
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        // If a successor index was kept, it becomes the current job page and its
                        // display index is looked up. Otherwise the page after the current one is
                        // used if it exists, and the current page stays if it does not.
                        if (argument.iOldNextIndexInScanJob >= 0)
                        {
                            m_iCurrentPageIndexInScanJob = argument.iOldNextIndexInScanJob;
                            m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                        }
                        else
                        {
                            int iNextIndex = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);

                            if (iNextIndex >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iNextIndex;
                                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                            }
                        }
                        // Both panes are redrawn from the updated indexes, with no single page
                        // passed in.
                        SetMultiImageSource(null, false);
                    }
                    else
                    {
                        // A refresh requested through the stop-scan entry moves the view to the
                        // last page of the current page's display group. Without that request, the
                        // panes set during scanning are left as they are.
                        if (argument.bDoRefresh == true)
                        {
                            int iLastIndex = WorkSpaceInstance.Instance.GetCurrentSharpLastIndexInScanJob(m_iCurrentPageIndexInScanJob);
                            if (iLastIndex >= 0)
                            {
                                m_iCurrentPageIndexInScanJob = iLastIndex;
                                m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                            }
                            SetMultiImageSource(null, false);
                        }
                        // The checked-document counts are refreshed for the display-pages path.
                        // ResetButtonStatus below refreshes them again.
                        CountCheckedDocuments();
                    }
                }

                // ボタンの状態を設定
                ResetButtonStatus();
                ResetButtonStatus(true, true);
                // The worker's DoWork and completion handlers stored in doHandler and compHandler
                // are detached, so a later worker run does not also call them. This step is
                // reached only when the code above did not throw.
                if (this.Worker != null)
                {
                    Worker.RunWorkerCompleted -= compHandler;
                    Worker.DoWork -= doHandler;
                }
            }
            catch (System.ServiceModel.FaultException<PSCProcException> ex)
            {
                // A service fault raised while the result is processed shows the scan error and
                // restores the controls, but the worker handlers stay attached.
                Utilities.Instance.ShowScanErrorMessage(ex.Detail, CommonFunc.PROCESS_TYPE.ADD);
                LoggerPSC.Default.Error(String.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", ex.Detail.ErrorCode));
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            catch (Exception ex)
            {
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to AddScanWorkerCompleted.ErrorCode:{0}", ex.Message));
                #endregion
                ResetButtonStatus();
                ResetButtonStatus(true, true);
            }
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion
        }

        /// <summary>
        /// ステータスバー　ボタンリセット
        /// </summary>
        private void ResetButtonStatus()
        {
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion

            try
            {
                // The main window menu flags are restored first. Undo and redo then follow
                // whatever the scan channel now allows, instead of being forced on.
                Utilities.Instance.SetMainWindowMenuStatus(true, true, false, false, true, true);
                this.IsCompleteBatchEnabled = true;
                this.IsSuspendBatchOpenEnabled = true;
                this.IsCancelBatchEnabled = true;
                this.IsUndoEnabled = ScanChannel.IsEnableUndo();
                this.IsRedoEnabled = ScanChannel.IsEnableRedo();
                // Without an attached view only the view-model flags are restored. Every panel
                // checkbox, both pane checkboxes and the image viewer's page-number box and
                // navigation buttons are re-enabled only when the view exists.
                if (this.view != null)
                {
                    this.view.checkBoxTwoPagePanel.IsEnabled = true;
                    this.view.checkBoxScanPanel.IsEnabled = true;
                    this.view.checkBoxAssistedAddScanPanel.IsEnabled = true;
                    this.view.checkBoxReplaceScanPanel.IsEnabled = true;
                    this.view.checkBoxAssistedReplaceScanPanel.IsEnabled = true;
                    this.view.checkBoxAfterScanCorrectionPanel.IsEnabled = true;
                    this.view.checkBoxReplacePanel.IsEnabled = true;
                    this.view.checkBoxAssistedReplacePanel.IsEnabled = true;
                    this.view.checkBoxASCorrectionPanel.IsEnabled = true;
                    this.view.checkBoxAddScanPanel.IsEnabled = true;
                    this.view.checkBoxAssistedAddPanel.IsEnabled = true;
                    this.view.checkBoxRotatePanel.IsEnabled = true;
                    this.view.checkBoxRotateNegative90Panel.IsEnabled = true;
                    this.view.checkBoxRotate180Panel.IsEnabled = true;
                    this.view.checkBoxEditPanel.IsEnabled = true;
                    this.view.checkBoxCutPanel.IsEnabled = true;
                    this.view.checkBoxCopyPanel.IsEnabled = true;
                    this.view.checkBoxPastePanel.IsEnabled = true;
                    this.view.checkBoxSplitDocPanel.IsEnabled = true;
                    this.view.checkBoxMergeDocPanel.IsEnabled = true;
                    this.view.checkBoxMarkPanel.IsEnabled = true;
                    this.view.checkBoxUnmarkPanel.IsEnabled = true;
                    this.view.checkBoxUndoRedoPanel.IsEnabled = true;
                    this.view.checkBoxRedoPanel.IsEnabled = true;
                    this.view.checkBoxFitToScalePanel.IsEnabled = true;
                    this.view.checkBoxFitToViewPanel.IsEnabled = true;
                    this.view.checkBoxFitToWholePanel.IsEnabled = true;
                    this.view.checkBoxFilterOffPanel.IsEnabled = true;
                    this.view.checkBoxMultifeedPanel.IsEnabled = true;
                    this.view.checkBoxAIQCPanel.IsEnabled = true;
                    this.view.checkBoxBlankPagePanel.IsEnabled = true;
                    this.view.checkBoxMarkViewPanel.IsEnabled = true;
                    this.view.checkBoxUnindexedPanel.IsEnabled = true;
                    this.view.checkBoxDisplaySharp1Panel.IsEnabled = true;
                    this.view.checkBoxDisplaySharp2Panel.IsEnabled = true;
                    this.view.checkBoxDisplaySharp3Panel.IsEnabled = true;
                    this.view.checkBoxFilePanel.IsEnabled = true;
                    this.view.checkBoxPrintPanel.IsEnabled = true;
                    this.view.checkBoxLeft.IsEnabled = true;
                    this.view.checkBoxRight.IsEnabled = true;

                    // Page-number entry and navigation are re-enabled only when the image viewer's
                    // data context is a ScanMultiImageViewModel.
                    ScanMultiImageViewModel viewModel = this.view.ImageViewer.DataContext as ScanMultiImageViewModel;
                    if (viewModel != null)
                    {
                        viewModel.EnterNumberTextBoxEnabled = true;
                        viewModel.SetNavigationButtonEnabled();
                    }
                }
                // The checked-document counts are recalculated from the job each time the controls
                // are reset.
                CountCheckedDocuments();
            }
            catch (FaultException<PSCProcException> e)
            {
                // A service fault while the controls are restored shows the scan error. The
                // controls set before the fault stay enabled and the rest keep their state.
                Utilities.Instance.ShowScanErrorMessage(e.Detail);
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to ResetButtonStatus.ErrorCode:{0}", e.Detail.ErrorCode));
                #endregion
            }
            catch (Exception e)
            {
                #region ログ出力
                LoggerPSC.Default.Error(String.Format("Failed to ResetButtonStatus.ErrorCode:{0}", e.Message));
                #endregion
            }
            #region ログ出力

            LoggerPSC.Default.Debug(String.Format("ScanTwoPageViewModel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            #endregion
        }
        #endregion
    }
}
