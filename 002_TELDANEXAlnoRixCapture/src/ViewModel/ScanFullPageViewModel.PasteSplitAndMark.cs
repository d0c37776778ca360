/*
 * Runs the paste, document-split, mark/unmark and undo edits of the full-page scan view, and
 * switches zone drawing on and off. Each edit checks that editing is allowed and stores its mode
 * in GlobalVariablesModel. It then disables the navigation buttons and starts a new
 * BackgroundWorker whose DoWork handler calls ScanChannel for m_iCurrentPageIndexInScanJob. The
 * worker's completion delegate refreshes the images and re-enables the buttons. All edits share
 * the fields Worker, doHandler, compHandler and chgHandler, and each completion delegate detaches
 * them again. A page has two indices: m_iCurrentPageIndex is its place on screen and
 * m_iCurrentPageIndexInScanJob its place in the scan job, and WorkSpaceInstance maps between them.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.ServiceModel;

using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;

using System.Windows.Forms;

using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.View.UIParts;

using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ScanFullPageView.xaml 的逻辑
    /// </summary>
    public partial class ScanFullPageViewModel : WorkspaceViewModel
    {
        #region Paste

        /// <summary>
        /// 粘贴
        /// </summary>
        public void Paste()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Page count before the paste; comparing it with the count afterwards shows whether
            // the paste changed anything. It stays 0 if the method leaves before the count is
            // read.
            int iOldPageCount = 0;
            // -1 means there is no next page in the scan job, and it stays -1 if an exception
            // comes before the lookup.
            int iTempNextIndexInScanJob = -1;
            // Kept so the scan-job index can be put back when the paste fails or leaves the page
            // count unchanged.
            int iOldIndexInScanJob = m_iCurrentPageIndexInScanJob;
            try
            {  
                // Both the general button flag and the paste flag must be true; otherwise nothing
                // is done, though the finally block still logs the end.
                if (this.ButtonEnabled == false || !IsPasteEnabled)
                {
                    return;
                }

                // 画面の「＜」「＞」「ページ削除」ボタンが押下コントロール
                ScanChannel.GetGroupCount();

                // The paste mode is stored in the global state before SetEditVisibility is called.
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.PASTE;
                this.SetEditVisibility();

                //当前框架不是最后一框 && 下一页数据存在 && 分隔页フラグ不一样
                iTempNextIndexInScanJob = WorkSpaceInstance.Instance.GetNextIndexInScanJob(m_iCurrentPageIndexInScanJob);
                // A different SeparatorIndex on the next scan-job page means the current page ends
                // its document, so PasteToSeparator handles it and no worker starts. Example: 5
                // pages shown, current index 2, next job index 7 in another document, so
                // PasteToSeparator is called.
                if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount - 1 && iTempNextIndexInScanJob >= 0 &&
                    ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex != ScanChannel.GetPageInfo(iTempNextIndexInScanJob).SeparatorIndex)
                {
                    PasteToSeparator(ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex);
                    return;
                }

                // The last displayed page also goes to PasteToSeparator, whether or not a next
                // scan-job index exists.
                if (m_iCurrentPageIndex == (GlobalVariablesModel.m_iDisplaySharpTotalCount - 1))
                {
                    PasteToSeparator(ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob).SeparatorIndex);
                    return;
                }

                // The paste target becomes the next scan-job page. Worker_PasteWork reads
                // m_iCurrentPageIndexInScanJob, so this must happen before the worker starts. When
                // there is no next page (-1), the current index is kept.
                if (iTempNextIndexInScanJob >= 0 )
                {
                    m_iCurrentPageIndexInScanJob = iTempNextIndexInScanJob;
                }
                
                //粘贴前把页数保存下来
                iOldPageCount = ScanChannel.GetPageCount();

                // 「＜」「＞」「ページ削除」ボタンが非活性に設定
                SetButtonStatus(CommonFunc.PROCESS_TYPE.PASTE, true);

                // A new worker is made for every paste and stored in the field the other edits
                // also use.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_PasteWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // BackgroundWorker raises RunWorkerCompleted on the context that started it, so
                // this delegate can update the view directly.
                compHandler = delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    if (Worker != null)
                    {
                        // All three handlers are detached so the shared fields no longer reach
                        // this worker. Removing a delegate that was never added, as chgHandler is
                        // here, has no effect in C#.
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // An unchanged count shows that nothing was pasted, for example after
                    // Worker_PasteWork caught a fault. The screen is then left as it was and the
                    // old scan-job index is restored.
                    int iPagesDiff = ScanChannel.GetPageCount();

                    //页面数一样不需要刷新画面
                    if (iPagesDiff != iOldPageCount)
                    {
                        //完成编辑
                        ScanChannel.DoneEdit();

                        //第一次 且 粘贴到了下一册
                        if (iTempNextIndexInScanJob >= 0)
                        {
                            // The page moved across documents, so the displayed total is
                            // recomputed and the scan-job index is mapped back to a display index
                            // before the images are reloaded.
                            GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                            m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob); ;
                        }
                        SetMultiImageSource(true);
                    }
                    else
                    {
                        // Nothing changed, so the selection goes back to the page that was current
                        // before the paste.
                        m_iCurrentPageIndexInScanJob = iOldIndexInScanJob;
                    }
                    // Buttons are re-enabled on both branches.
                    ResetButtonStatus(false, true); ;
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
            catch (FaultException<PSCProcException> eFault)
            {
                // A fault here comes from a ScanChannel call made on the UI thread before the
                // worker ran. The page-count check below matches the completion delegate's, so the
                // screen ends up in the same state.
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", eFault.Detail.ErrorCode));
                Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.PASTE);
                //粘贴前后页面数变化
                int iPagesDiff = ScanChannel.GetPageCount();
                if (iPagesDiff == iOldPageCount)
                {
                    // The page count is unchanged, so the scan-job index is restored.
                    m_iCurrentPageIndexInScanJob = iOldIndexInScanJob;
                }

                //页面数一样不需要刷新画面
                if (iPagesDiff != iOldPageCount)
                {
                    //完成编辑
                    ScanChannel.DoneEdit();

                    // Same remapping as in the completion delegate when a next scan-job page was
                    // found.
                    if (iTempNextIndexInScanJob >= 0)
                    {
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                        m_iCurrentPageIndex = WorkSpaceInstance.Instance.GetCurrentIndex(m_iCurrentPageIndexInScanJob); ;
                    }

                    SetMultiImageSource(true);
                    
                }
                // Buttons are re-enabled whether or not the page count changed.
                ResetButtonStatus(false, true);

            }
            catch (Exception Ex)
            {
                // Any other exception restores the scan-job index at once and re-enables the
                // buttons without reloading the images.
                m_iCurrentPageIndexInScanJob = iOldIndexInScanJob;
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", Ex.Message));
            }
            finally
            {
                // Runs on every path, including the early return, so every Start entry has a
                // matching End.
                LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// (在后台线程执行)粘贴页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_PasteWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and pastes at m_iCurrentPageIndexInScanJob, which Paste
            // set before starting the worker.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //WCF CALL
                ScanChannel.PastePage( m_iCurrentPageIndexInScanJob);   // 粘贴对象索引（作业索引）
            }
            catch (FaultException<PSCProcException> eFault)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Paste.ErrorCode:{0}", eFault.Detail.ErrorCode));
                // The error message must be shown on the UI thread. Dispatcher.Invoke waits until
                // the delegate has run there, and the empty string only fills the Action<String>
                // parameter.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<String>(delegate(String s)
                {
                    //エラーメッセージ表示
                    Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.PASTE);
                }), "");
               
            }
            catch (Exception exc)
            {
                // Other exceptions are only logged. The completion delegate then finds the page
                // count unchanged and restores the old index.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_PasteWork.ErrorCode:{0}", exc.Message));
                
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region SplitDoc
        /// <summary>
        /// 文書分割
        /// </summary>
        private void SplitDoc()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //编辑权限判断
                if ((this.ButtonEnabled == false ) || (this.IsSplitDocEnabled == false))
                {
                    // No finally block here, so the early return logs the end itself.
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // 画面の「＜」「＞」「ページ削除」ボタンが押下コントロール
                ScanChannel.GetGroupCount();

                // The split mode is stored before SetEditVisibility is called, as in Paste.
                GlobalVariablesModel.m_EditMode = Const.EDITDELETE_MODE.SPLITDOC;
                this.SetEditVisibility();

                // 「＜」「＞」「ページ削除」ボタンが非活性に設定
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.SPLIT_DOC, true);

                // A new worker replaces the shared Worker field. Its handlers are attached below
                // and detached in the completion delegate.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_SplitDocWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // Unlike Paste, this completion delegate does not compare page counts; it always
                // reloads the images and re-enables the buttons.
                compHandler = delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    SetMultiImageSource(true);
                    ResetButtonStatus(false, true);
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
            catch (FaultException<PSCProcException> eFault)
            {
                // Faults raised before the worker starts show the message and re-enable the
                // buttons, since no completion delegate will run.
                Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.SPLIT_DOC);
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", eFault.Detail.ErrorCode));
            }
            catch (Exception Ex)
            {
                // Other exceptions also re-enable the buttons so the view does not stay locked.
                ResetButtonStatus(false, true);
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.Error:{0}", Ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// (在后台线程执行)文書分割
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_SplitDocWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // InsertSeparator is called for the current scan-job page with an empty string and
            // page-insert mode, so the document is split at that page.
            try
            {
                // 分割页
                ScanChannel.InsertSeparator(m_iCurrentPageIndexInScanJob, string.Empty, DocumentTypeBean.SEP_INSERT_MODE.INSERTSEPA_PAGE);
            }
            catch (FaultException<PSCProcException> eFault)
            {
                Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.SPLIT_DOC);
                // Logs the fault's Message text rather than the detail error code used elsewhere.
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", eFault.Message));
            }
            catch (Exception exc)
            {
                // Other exceptions are only logged; the completion delegate still reloads the
                // images.
                LoggerPSC.Default.Error(string.Format("Failed to SplitDoc.ErrorCode:{0}", exc.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region MergeDoc
        /// <summary>
        /// 文書結合
        /// </summary>
        private void MergeDoc()
        {
        }
        #endregion

        #region DrawZone
        /// <summary>
        /// ぜんたい矩形検索
        /// </summary>
        public void DrawZone()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {


                // If the array were null, Count() would throw ArgumentNullException, which the
                // general catch below logs.
                Field[] selectedField = GlobalVariablesModel.MFIELD.m_selectedField;
                // Only the first selected field is checked, and only when it is an OCR field.
                if ((selectedField.Count() > 0) && (selectedField[0].m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR))
                {
                    // When the four detect-range values add up to 0, for example all sides 0, no
                    // detection range is set.
                    if ((selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeLeft
                        + selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeRight
                        + selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeTop
                        + selectedField[0].OcrSetting.OcrSepRange.m_iDetectRangeBottom) == 0)
                    {
                        // IsDrawZoneChecked is set to true and the error is shown. The method then
                        // returns without entering or leaving draw mode.
                        IsDrawZoneChecked = true;
                        Utilities.Instance.PSCMessageBox(Strings.MsgOcrDetectRangeError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        return;
                    }
                }

                // Storyboard check states are cleared with the NULL process type before draw mode
                // is switched.
                this.SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NULL);
                if (view!=null)
                {
                    // Dragging the image scrolls only while the draw-zone checkbox is unchecked.
                    // Value throws if IsChecked is null, and the general catch logs that.
                    DragScrollViewer.bIsCanScroll = !view.checkBoxDrawZone.IsChecked.Value;
                }
                
                // Entering draw mode turns off the magnifier and zoom, hides the clip grid, moves
                // focus to the main grid and disables the buttons.
                if (IsDrawZoneChecked == true)
                {
                    GlobalVariablesModel.MFIELD.m_bDeleteRect = false;
                    // Cleared on entry so that leaving draw mode calls DoneEdit only if a field
                    // was updated during this session.
                    GlobalVariablesModel.MFIELD.m_bHaveDoneUpdateField = false;
                    this.IsMagnifierEnabled = false;
                    this.IsZoomOnRectangleEnabled = false;

                    if (view != null)
                    {
                        view.bIsICRSettingVisible = true;
                        view.ClearMagnifer();
                        view.ClipGrid.Visibility = Visibility.Hidden;
                        view.MainGrid.Focus();
                    }
                    this.SetButtonStatus(false);
                }
                else
                {
                    // DoneEdit is called only when a field was changed while draw mode was on.
                    if (GlobalVariablesModel.MFIELD.m_bHaveDoneUpdateField)
                    {
                        ScanChannel.DoneEdit();
                    }

                    //非编辑模式OCR设定フレーム非表示
                    if (view != null)
                    {
                        view.bIsICRSettingVisible = false;
                        view.CloseICRSetting();
                    }

                    // The magnifier and zoom that draw mode turned off are turned back on.
                    this.IsMagnifierEnabled = true;
                    this.IsZoomOnRectangleEnabled = true;
                    this.ResetButtonStatus();
                }
                if (view!=null)
                {
                    // Zone rectangles are shown only while draw mode is on.
                    view.ImageViewer.DisplayRect(IsDrawZoneChecked == true);
                }
                
            }
            catch (FaultException<PSCProcException> eFault)
            {
                   // Faults, such as one from DoneEdit, show the message with the NULL process
                   // type.
                   Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.NULL);
                   LoggerPSC.Default.Error(string.Format("Failed to DrawZone.ErrorCode:{0}", eFault.Detail.ErrorCode));
            }
            catch (Exception Ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to DrawZone.ErrorCode:{0}", Ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Mark
        /// <summary>
        /// 标记/取消标记
        /// </summary>
        /// <param name="bMark"></param>
        private void Mark(Boolean? bMark)
        {
            // Any value of bMark other than true, including null, means unmark.
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The buttons are disabled before the mode is chosen or the worker is built.
                this.SetButtonStatus(CommonFunc.PROCESS_TYPE.MARK, true);

                // Only true is compared, so false and null both select UNMARK.
                if (bMark == true) {
                    GlobalVariablesModel.m_MarkMode = Const.MARK_MODE.MARK;
                }
                else {
                    GlobalVariablesModel.m_MarkMode = Const.MARK_MODE.UNMARK;
                }

                // SetMarkVisibility is called after m_MarkMode has been set.
                this.SetMarkVisibility();

                // A new worker replaces the shared Worker field, as in the other edits.
                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_MarkWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // The completion delegate always calls DoneEdit, whether or not the worker made
                // any change, and then re-enables the buttons.
                compHandler = delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    ScanChannel.DoneEdit();
                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        // bMark goes to the worker as e.Argument, so Worker_MarkWork gets the
                        // requested direction without reading the global mode.
                        Worker.RunWorkerAsync(bMark);

                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to RunWorkerAsync.Error:{0}", ex.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> eFault)
            {
                //完成编辑
                ScanChannel.DoneEdit();

                // Codes 1131 and 1132 only choose the log text. The message box and the button
                // reset below run for every fault.
                if (eFault.Detail.ErrorCode == 1131)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", 1131));
                }
                else if (eFault.Detail.ErrorCode == 1132)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to Unmark.ErrorCode:{0}", 1132));
                }

                Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.MARK);
                ResetButtonStatus(false, true);
            }
            catch (Exception Ex)
            {
                // Other exceptions are only logged here.
                LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", Ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// (在后台线程执行)标记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_MarkWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            PageInfo pInfo = null;
            // The list holds just the current scan-job page, so the loop runs once.
            List<int> pageList = new List<int>();
            pageList.Add(m_iCurrentPageIndexInScanJob);
            try
            {
                foreach (int i in pageList)
                {
                    pInfo = ScanChannel.GetPageInfo(i);
                    // The current state is read so that Mark is sent only for an unmarked page and
                    // Unmark only for a marked one. Example: a page already USER-marked with bMark
                    // true triggers no call.
                    int nState = pInfo.MarkState;

                    // If the argument is not a bool?, the as-cast gives null, which is not true,
                    // so the unmark branch runs.
                    if (e.Argument as System.Nullable<Boolean> == true)
                    {
                        if (nState == (int)PageInfo.MARK_STATE.NONE)
                        {
                            // WCF CALL
                            ScanChannel.Mark(i, PageInfo.MARK_STATE.USER);
                        }
                    }
                    else
                    {
                        if (nState != (int)PageInfo.MARK_STATE.NONE)
                        {
                            // WCF CALL
                            ScanChannel.Unmark(i);
                        }
                    }
                }

                // SetMarkState runs on the UI thread after all pages are handled, and is skipped
                // when any call throws.
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<String>(delegate(String s)
                {
                    SetMarkState();
                }), "");

            }
            catch (FaultException<PSCProcException> eFault)
            {
                // The fault is logged on the worker thread, and its message is shown through the
                // dispatcher.
                LoggerPSC.Default.Error(string.Format("Failed to Mark.ErrorCode:{0}", eFault.Detail.ErrorCode));
                App.mainWin.Dispatcher.Invoke(DispatcherPriority.Background, new Action<String>(delegate(String s)
                {
                    Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.MARK);
                }), "");
            }
            catch (Exception exc)
            {
                // Other exceptions are only logged; the completion delegate still calls DoneEdit.
                LoggerPSC.Default.Error(string.Format("Failed to Worker_MarkWork.ErrorCode:{0}", exc.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region Undo
        /// <summary>
        /// アンドゥ
        /// </summary>
        public void Undo()
        {
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Stays 1 when the current stream number is 1, so that case never falls back to stream
            // 1 below.
            int iMaxMultiNum = 1;

            try
            {
                //编辑权限判断
                if ((this.ButtonEnabled == false ) || (this.IsUndoEnabled == false))
                {
                    // No finally block here, so the early return logs the end itself.
                    LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The undo mode is stored before SetUndoRedoVisibility is called.
                GlobalVariablesModel.m_UndoRedoMode = Const.UNDOREDO_MODE.UNDO;
                SetUndoRedoVisibility();

                // 「＜」「＞」「ページ削除」ボタンが非活性に設定
                SetButtonStatus(CommonFunc.PROCESS_TYPE.UNDO, true);

                Worker = new BackgroundWorker();

                doHandler = new DoWorkEventHandler(Worker_UndoWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;

                // After the undo the page structure may differ, so the displayed stream and page
                // index are checked against the new counts.
                compHandler = delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    // Example: viewing stream 3 while the page now has only 2 streams makes 3 > 2,
                    // so the display returns to stream 1.
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                    {
                        iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                    }
                    
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum)
                    {
                        DisplaySharp(1);
                    }
                    else
                    {
                        // Otherwise the display total is recomputed and the page index clamped.
                        // Example: total now 4 and index 5 resets to 0.
                        GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                        if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                        {
                            // The undo may shift scan-job positions, so the job index is looked up
                            // again from the display index.
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(false);
                        }
                        else
                        {
                            m_iCurrentPageIndex = 0;
                            m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                            SetMultiImageSource(false);
                        }
                    }

                    // Filter mode, buttons and status message are refreshed on both branches.
                    RefreshFilterMode();
                    ResetButtonStatus(false, true);
                    SetStatusMessage(Const.STATUSMSGFLG.MAINVIEW);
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
            catch (FaultException<PSCProcException> eFault)
            {
                // A fault thrown before the worker starts gets the same stream and index checks as
                // the completion delegate, so the view is consistent before the error is shown.
                LoggerPSC.Default.Error(string.Format("Failed to Undo Edit.ErrorCode:{0}", eFault.Detail.ErrorCode));

                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber != 1)
                {
                    iMaxMultiNum = WorkSpaceInstance.Instance.GetCurrentPageMaxStreamCount(m_iCurrentPageIndexInScanJob);
                }

                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber > iMaxMultiNum)
                {
                    DisplaySharp(1);
                }
                else
                {
                    GlobalVariablesModel.m_iDisplaySharpTotalCount = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();

                    if (m_iCurrentPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount && m_iCurrentPageIndex >= 0)
                    {
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(false);
                    }
                    else
                    {
                        m_iCurrentPageIndex = 0;
                        m_iCurrentPageIndexInScanJob = WorkSpaceInstance.Instance.GetCurrentIndexInScanJob(m_iCurrentPageIndex);
                        SetMultiImageSource(false);
                    }
                }

                // The message is shown after the view has been refreshed, followed by the same
                // final refresh steps.
                Utilities.Instance.ShowScanErrorMessage(eFault.Detail, CommonFunc.PROCESS_TYPE.UNDO);
                RefreshFilterMode();
                ResetButtonStatus(false, true);
                SetStatusMessage(Const.STATUSMSGFLG.MAINVIEW);
            }
            catch (Exception Ex)
            {
                // Other exceptions are only logged here.
                LoggerPSC.Default.Error(string.Format("Failed to Undo.ErrorCode:{0}", Ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanFullPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
