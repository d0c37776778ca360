/*
 * Runs the paste, split-document, mark/unmark and undo commands of the two-page scan view as
 * background jobs against the scan service exposed by ScanChannel. Each command checks its enable
 * flags, records an edit mode in GlobalVariablesModel, locks the buttons with SetButtonStatus and
 * then builds a new BackgroundWorker. The worker's DoWork handler calls the service, and a
 * completion delegate detaches the handlers, refreshes page indices and the image display, and
 * calls ResetButtonStatus. The Worker, doHandler, compHandler and chgHandler fields are reused by
 * every command, so only one such job should be in flight at a time. Service faults of type
 * FaultException<PSCProcException> are logged and shown through Utilities.ShowScanErrorMessage,
 * and the worker-side handlers pass UI work to the main window's Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// スキャン制御クラス
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// Pastes at the page after the selected one. If the selected page (left when
        /// isCheckedLeft, right when isCheckedRight) is the last page of its separator group, or
        /// the last displayed page, the paste goes to PasteToSeparator for that group instead.
        /// Otherwise the current scan-job index moves to the successor page, and Worker_PasteWork
        /// pastes there on a background thread.
        /// </summary>
        public void Paste()
        {
            // These three locals are captured by the completion delegate and the catch blocks. The
            // old page count tells whether the paste changed anything, the successor index tells
            // whether the display must be recomputed, and the old index is what gets restored when
            // nothing changed.
            int iOldPageCount = 0;
            int iTempNextIndexInScanJob = -1;
            int iOldIndexInScanJob = m_iCurrentPageIndexInScanJob;

            try
            {
                LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");

                // A disabled button or disabled paste command makes the call a no-op. The finally
                // block still logs End.
                if (ButtonEnabled == false || !IsPasteEnabled)
                {
                    return;
                }

                ScanChannel.GetGroupCount();

                if (isCheckedRight == true)
                {
                    // Scan-job index of the page following the right-hand page. A negative value
                    // means there is no successor.
                    iTempNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iNextPageIndexInScanJob);
                    // Example: with 5 displayed pages and the right page at display index 3, 3 < 4
                    // holds. If the next page carries a different SeparatorIndex, the right page
                    // closes its document, so the paste targets that separator rather than a page.
                    if (m_iNextPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1 && iTempNextIndexInScanJob >= 0 &&
                        ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iTempNextIndexInScanJob).SeparatorIndex)
                    {
                        PasteToSeparator(ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex);
                        return;
                    }
                    else if (m_iNextPageIndex == GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        PasteToSeparator(ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob).SeparatorIndex);
                        return;
                    }
                }
                else if (isCheckedLeft == true)
                {
                    iTempNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                    // The left-hand branch checks the current page against its successor, and its
                    // fallback tests m_iCurrentPageIndex for the end-of-document case.
                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1 && iTempNextIndexInScanJob >= 0 &&
                        ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iTempNextIndexInScanJob).SeparatorIndex)
                    {
                        PasteToSeparator(ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex);
                        return;
                    }
                    else if (m_iCurrentPageIndex == GlobalVariablesModel.m_iDisplaySharpTotalCount - 1)
                    {
                        PasteToSeparator(ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex);
                        return;
                    }
                }

                // Reached only when no separator paste happened. With a successor the current
                // index advances to it, because Worker_PasteWork reads
                // m_iCurrentPageIndexInScanJob. If neither checkbox is set,
                // iTempNextIndexInScanJob stays -1 and the index is unchanged.
                if (iTempNextIndexInScanJob >= 0)
                {
                    m_iCurrentPageIndexInScanJob = iTempNextIndexInScanJob;
                }

                // ペーストによる後処理の前のページ数
                iOldPageCount = ScanChannel.GetPageCount();

                // The PASTE mode is stored globally before SetEditVisibility runs, so the
                // visibility update can read it.
                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.PASTE;
                SetEditVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.EDIT);

                // A fresh worker is made per command. The handlers are kept in fields so the
                // completion delegate can detach exactly the delegates that were attached.
                Worker = new BackgroundWorker();
                doHandler = new System.ComponentModel.DoWorkEventHandler(Worker_PasteWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // BackgroundWorker raises RunWorkerCompleted through the SynchronizationContext
                // captured at RunWorkerAsync. When Paste is called from the UI thread, this
                // delegate therefore runs there and may touch view state directly.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        // chgHandler is detached too, although it was not attached here. Removing
                        // a handler that is not subscribed has no effect.
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }
                    
                    int iNewPageCount = ScanChannel.GetPageCount();
                    if (iNewPageCount != iOldPageCount)
                    {
                        // DoneEdit is reported to the service only when the page count actually
                        // changed.
                        ScanChannel.DoneEdit();

                        // The displayed total and display position are recomputed only when the
                        // current index was moved to a successor page.
                        if (iTempNextIndexInScanJob >= 0)
                        {
                            // 全ページ数を再設定
                            GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                            // 表示位置を取得
                            m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                        }

                        // After a successful paste the left page becomes the selected side.
                        isCheckedLeft = true;
                        isCheckedRight = false;

                        // 画像を再描画
                        SetMultiImageSource(null, false);
                    }
                    else
                    {
                        m_iCurrentPageIndexInScanJob = iOldIndexInScanJob;
                    }

                    ResetButtonStatus();
                };
                Worker.RunWorkerCompleted += compHandler;
                // A worker created just above is never busy, so this check passes on every call.
                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        // A failure to start the worker is only logged here. The completion
                        // delegate will not run for it.
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                // Handles faults raised by the synchronous part: GetPageInfo, PasteToSeparator and
                // GetPageCount. It repeats the completion delegate's page-count check but leaves
                // the checkbox selection as it was.
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", faultEx.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.EDIT);

                // If the fault is thrown before iOldPageCount is assigned, it is still 0. Any
                // non-empty job then counts as changed, so DoneEdit and a redraw run.
                int iNewPageCount = ScanChannel.GetPageCount();
                if (iNewPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    if (iTempNextIndexInScanJob >= 0)
                    {
                        // 全ページ数を再設定
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                        // 表示位置を取得
                        m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob);
                    }
                    // 画像を再描画
                    SetMultiImageSource(null, false);
                }
                else
                {
                    m_iCurrentPageIndexInScanJob = iOldIndexInScanJob;
                }
                ResetButtonStatus();
            }
            catch (Exception ex)
            {
                // For any other exception the index is rolled back and the buttons are unlocked,
                // without a redraw.
                m_iCurrentPageIndexInScanJob = iOldIndexInScanJob;
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
            }
        }

        /// <summary>
        /// スキャンハンドラ処理(ページ入替と別ページコピー)
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">BackgroundWorkerに渡すイベントデータ</param>
        private void Worker_PasteWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread and pastes at m_iCurrentPageIndexInScanJob as it reads
            // at that moment, so Paste must set the field before starting the worker. All
            // exceptions end here, so the worker always completes without an error.
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                ScanChannel.PastePage(m_iCurrentPageIndexInScanJob);
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", faultEx.Detail.ErrorCode));
                // Invoke blocks the worker until the dialog call has run on the main window's
                // dispatcher at Background priority. The empty string only fills the
                // Action<string> parameter.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>( delegate
                {
                    Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.EDIT);

                }), "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_PasteWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// Splt Docページ分割
        /// </summary>
        private void SplitDoc()
        {
            try
            {
                // Inserts a document separator at the selected page on a background thread. The
                // completion delegate re-applies the current page indices and refreshes the
                // navigation buttons whether or not the insert succeeded.
                LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");

                if (ButtonEnabled == false || IsSplitDocEnabled == false)
                {
                    // End is logged here because returning from inside the try skips the final log
                    // line.
                    LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                ScanChannel.GetGroupCount();

                GlobalVariablesModel.m_EditMode = EDITDELETE_MODE.SPLITDOC;
                SetEditVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.SPLIT_DOC);

                Worker = new BackgroundWorker();
                doHandler = new System.ComponentModel.DoWorkEventHandler(Worker_SplitDocWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // Re-applies the current scan-job and display indices so the view reflects the
                    // new document boundary.
                    SetPageIndex(m_iCurrentPageIndexInScanJob, m_iCurrentPageIndex, null, false);

                    ResetButtonStatus();

                    // The navigation buttons are re-evaluated after the buttons are unlocked.
                    UpdateNavigationButtonEnable();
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
            catch (FaultException<PSCProcException> faultEx)
            {
                // Faults raised before the worker starts show the split-document error and unlock
                // the buttons.
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.SPLIT_DOC);
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", faultEx.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                ResetButtonStatus();
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// スキャンハンドラ処理(区切り挿入
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">BackgroundWorkerに渡すイベントデータ</param>
        private void Worker_SplitDocWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                // The left selection splits at the current page and the right selection at the
                // next page. With neither checked, no separator is inserted, but the completion
                // delegate still runs. The separator is inserted with an empty string as its text
                // argument.
                if (isCheckedLeft == true)
                {
                    ScanChannel.InsertSeparator(m_iCurrentPageIndexInScanJob, string.Empty, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE);
                }
                else if (isCheckedRight == true)
                {
                    ScanChannel.InsertSeparator(m_iNextPageIndexInScanJob, string.Empty, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE);
                }
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.SPLIT_DOC);
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", faultEx.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// Doc結合
        /// </summary>
        private void MergeDoc()
        {

        }

        /// <summary>
        /// Mark生成
        /// </summary>
        /// <param name="bMark">Mark/UnMark</param>
        private void Mark(bool? bMark)
        {
            // Marks or unmarks the selected pages on a background thread. The flag is passed as
            // the worker argument, and the completion delegate reports DoneEdit and unlocks the
            // buttons.
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                SetButtonStatus(CommonFunc.PROCESS_TYPE.MARK);

                // Only true selects MARK. Both false and null select UNMARK, and Worker_MarkWork
                // reads the argument the same way.
                if (bMark == true && bMark != null)
                {
                    GlobalVariablesModel.m_MarkMode = MARK_MODE.MARK;
                }
                else
                {
                    GlobalVariablesModel.m_MarkMode = MARK_MODE.UNMARK;
                }

                SetMarkVisibility();

                Worker = new BackgroundWorker();
                doHandler = new System.ComponentModel.DoWorkEventHandler(Worker_MarkWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // DoneEdit is sent after every mark job, including one in which no page's
                    // state changed.
                    ScanChannel.DoneEdit();
                    ResetButtonStatus();
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        // bMark is boxed into DoWorkEventArgs.Argument, which is the only way
                        // Worker_MarkWork learns the direction.
                        Worker.RunWorkerAsync(bMark);
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> faultEx)
            {
                // Error codes 1131 and 1132 get their own log lines. Any other code is not logged
                // here but is still shown to the user.
                ScanChannel.DoneEdit();

                switch (faultEx.Detail.ErrorCode)
                {
                    case 1131:
                        LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", 1131));
                        break;
                    case 1132:
                        LoggerPSC.Default.Error(string.Format("Failed to Unmark.ErrorCode:{0}", 1132));
                        break;
                }
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.MARK);
                ResetButtonStatus();
            }
            catch (Exception ex)
            {
                // Non-service exceptions are only logged.
                LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }

        /// <summary>
        /// スキャンハンドラ処理(Mark/UnMark)
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">BackgroundWorkerに渡すイベントデータ</param>
        private void Worker_MarkWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Applies the requested mark direction to every page returned by
            // GetSelectedItemPageIndexLst. It then refreshes the mark display on the UI thread.
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                List<int> arrSelectedIdx = new List<int>();

                PageInfo info = ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);
                var nMarkLeft = info.MarkState;

                int nMarkRight = 0;
                // A negative next index means there is no right-hand page, so its mark state is
                // not read.
                if (m_iNextPageIndexInScanJob >= 0)
                {
                    info = ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob);
                    nMarkRight = info.MarkState;
                }

                // The list created above is replaced by the out parameter.
                GetSelectedItemPageIndexLst(out arrSelectedIdx);

                foreach (int idx in arrSelectedIdx)
                {
                    info = ScanChannel.GetPageInfo(idx);
                    int nMarkVal = info.MarkState;

                    // as bool? yields null for a null argument, so both null and false take the
                    // unmark branch.
                    if ((e.Argument as bool? == true))
                    {
                        // Only unmarked pages (state 0) are marked, and only marked pages
                        // (non-zero state) are unmarked. Example: selected pages 2 and 5 with
                        // states 0 and 1 and a true argument lead to a single call, Mark(2, USER).
                        if (nMarkVal == 0)
                        {
                            ScanChannel.Mark(idx, PageInfo.MARK_STATE.USER);
                        }
                    }
                    else
                    {
                        if (nMarkVal != 0)
                        {
                            ScanChannel.Unmark(idx);
                        }
                    }
                }
                // SetMarkState updates bound view properties, so it is run synchronously on the
                // main window's dispatcher.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(delegate
                {
                    SetMarkState();
                }), "");

            }
            catch (FaultException<PSCProcException> faultEx)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", faultEx.Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<string>(delegate
                {
                    Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.MARK);
                }), "");
                // This call runs on the worker thread, and the completion delegate calls
                // ResetButtonStatus again afterwards.
                ResetButtonStatus();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Worker_MarkWork.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }
        /// <summary>
        /// Mark情報更新
        /// </summary>
        private void SetMarkState()
        {
            // Redraws the mark borders of the left page (true) and the right page (false), then
            // re-checks the mark state of the selection.
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            try
            {
                SetPageMarkBorder(m_iCurrentPageIndexInScanJob, true);
                SetPageMarkBorder(m_iNextPageIndexInScanJob, false);
                CheckSelectedPageMarkState();

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MarkCheck.Error:{0}", ex.Message));
            }
            finally
            {
                // The command availability properties are raised in finally, so bindings
                // re-evaluate even when the border update throws.
                OnPropertyChanged("IsMarkEnabled");
                OnPropertyChanged("IsUnmarkEnabled");
            }

            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }

        #region -Undo/Redo ボタンの処理

        /// <summary>
        /// Undo
        /// </summary>
        public void Undo()
        {
            // Undoes the last edit on a background thread, then repositions the display.
            // iMaxMultiNum starts at 1, so in single-stream display (stream number 1) the check 1
            // > 1 fails and the normal repositioning branch runs.
            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":Start");
            int iMaxMultiNum = 1;
            try
            {
                // End is logged here because this return skips the log line at the end of the
                // method.
                if (ButtonEnabled == false || IsUndoEnabled == false)
                {
                    LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
                    return;
                }

                // The UNDO mode is stored before SetUndoRedoVisibility reads it.
                GlobalVariablesModel.m_UndoRedoMode = UNDOREDO_MODE.UNDO;
                SetUndoRedoVisibility();

                SetButtonStatus(CommonFunc.PROCESS_TYPE.UNDO);

                Worker = new BackgroundWorker();
                doHandler = new System.ComponentModel.DoWorkEventHandler(Worker_UndoWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    #region "マルチストリーム表示の場合、画像再表示"
                    // In multi-stream display, the stream limit comes from the current page's
                    // highest stream count after the undo.
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                    }
                    #endregion

                    #region "マルチストリーム番号上限値確認"
                    // Example: viewing stream 3 when the page now has at most 2 streams gives 3 >
                    // 2, so DisplaySharp(1) is called instead of the repositioning below.
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum) // 減らしたページ数が最もストリームが多いページよりも上の場合
                    {
                        // 減らしたページ数が最もストリーム数が多いページよりそのストリーム数が多かったら、その分を減らす
                        DisplaySharp(1);
                    }
                    else
                    {
                        // ここでm_iDisplaySharpTotalCountを再設定
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        // Example: the total drops from 5 to 3 while the display index is 4. The
                        // index is now out of range, so the else branch resets it to 0. An index
                        // still in range is kept and mapped back to its scan-job index.
                        if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                        {
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(null, false);
                        }
                        else
                        {
                            // 全てのページをUNDOした場合は処理する
                            m_iCurrentPageIndex = 0;
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(null, false);
                        }
                    }
                    #endregion

                    // The status message is rewritten for whichever side m_bLeftStatusMessage
                    // selects.
                    if (m_bLeftStatusMessage)
                    {
                        SetStatusMessage(STATUSMSGFLG.MAINVIEW, true);
                    }
                    else
                    {
                        SetStatusMessage(STATUSMSGFLG.MAINVIEW, false);
                    }
                    // The filter mode is refreshed after the display has been repositioned.
                    RefreshFilterMode();

                    ResetButtonStatus();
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
            catch (FaultException<PSCProcException> faultEx)
            {
                // Faults from the synchronous part get the same redisplay as the completion
                // delegate, plus the undo error dialog between the status update and the filter
                // refresh.
                LoggerPSC.Default.Error(string.Format("Failed to Undo Edit.ErrorCode:{0}", faultEx.Detail.ErrorCode));

                #region "マルチストリーム表示の場合、画像再表示"
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                {
                    iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                }
                #endregion

                #region "マルチストリーム番号上限値確認"
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum) // 減らしたページ数が最もストリームが多いページよりも上の場合
                {
                    // 減らしたページ数が最もストリーム数が多いページよりそのストリーム数が多かったら、その分を減らす
                    DisplaySharp(1);
                }
                else
                {
                    // ここでm_iDisplaySharpTotalCountを再設定
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                    {
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(null, false);
                    }
                    else
                    {
                        // 全てのページをUNDOした場合は処理する
                        m_iCurrentPageIndex = 0;
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(null, false);
                    }
                }
                #endregion

                if (m_bLeftStatusMessage)
                {
                    SetStatusMessage(STATUSMSGFLG.MAINVIEW, true);
                }
                else
                {
                    SetStatusMessage(STATUSMSGFLG.MAINVIEW, false);
                }
                Utilities.Instance.ShowScanErrorMessage(faultEx.Detail, CommonFunc.PROCESS_TYPE.UNDO);
                RefreshFilterMode();

                ResetButtonStatus();
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged.
                LoggerPSC.Default.Error(string.Format("Failed to Undo.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug("ScanTwoPageViewModel.cs " + System.Reflection.MethodBase.GetCurrentMethod() + ":End");
        }
        #endregion
    }
}
