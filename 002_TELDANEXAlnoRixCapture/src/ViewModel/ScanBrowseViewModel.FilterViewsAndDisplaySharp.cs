/*
 * Switches the scan browse list to filtered views (blank pages, marked pages, unclassified pages),
 * rebuilds it for a chosen display-sharp mode, and inserts pages from a local file. The three
 * filter commands follow the same pattern. Each checks its enabled flags, records the filter mode
 * in GlobalVariablesModel, then starts a fresh BackgroundWorker whose DoWork asks ScanChannel to
 * apply the filter. The completion delegate rebuilds the item list and selects a page. Worker,
 * doHandler, compHandler and chgHandler are shared fields reused by every such operation, and each
 * completion delegate detaches them before touching the view. DisplaySharp works synchronously,
 * while InsertFile compares page counts taken before and after the worker to decide which new
 * pages to select.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.View;
using SPLiberationLib;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    ///   スキャンタブのBrowseViewModelのクラスです。
    /// </summary>
    public partial class ScanBrowseViewModel : WorkspaceViewModel
    {
        #region "Narrow操作"
        /// <summary>
        /// 白紙ページだけのビューに切り替えます。
        /// </summary>
        private void BlankPageView()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both flags must be true; otherwise the command only writes its End log line and
                // returns, so the Start/End pair stays balanced and nothing in the global filter
                // state changes.
                if (ButtonEnabled == false || IsBlankPageViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The filter mode is stored globally before any visibility or button update and
                // before the service call, so those updates see the new mode even though the
                // filter itself is applied later on the worker thread.
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERBLANCKPAGE;
                
                SetFilterVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.NARROW_BLANKPAGE);

                // A new worker replaces whatever the shared Worker field held; the handlers go
                // into fields so the completion delegate can remove exactly these instances by
                // reference.
                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(Worker_BlankPageWork);
                Worker.DoWork += doHandler;
                Worker.WorkerSupportsCancellation = false;
                // The completion delegate first unhooks DoWork, RunWorkerCompleted and
                // ProgressChanged from Worker; removing chgHandler when it was never attached is a
                // no-op in C#.
                compHandler = delegate
                {
                    if (Worker != null)
                    {
                        Worker.RunWorkerCompleted -= compHandler;
                        Worker.DoWork -= doHandler;
                        Worker.ProgressChanged -= chgHandler;
                    }

                    //画像情報更新
                    this.SetScanViewModel();
                    // After SetScanViewModel rebuilds itemViewModel, a non-empty result checks the
                    // first item and passes it as a one-item selection with mode 1; an empty or
                    // null list shows the no-result text and calls mode 2 without a list.
                    if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                    {
                        List<ScanBrowseItemViewModel> selectedItems = new List<ScanBrowseItemViewModel>();

                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        selectedItems.Add(this.itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, selectedItems);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }

                    // Buttons are reset on both the result and the empty-result paths, so the view
                    // leaves the narrowed button state set by SetButtonStatus once the filter
                    // finishes.
                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {
                        LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to RunWorkerAsync.Error:{0}", e.Message));
                    }
                }
            }
            catch (FaultException<PSCProcException> fault)
            {
                // This catch only sees faults thrown on the calling thread before the worker
                // starts; faults from the filter call itself are handled inside
                // Worker_BlankPageWork.
                Utilities.Instance.ShowScanErrorMessage(fault.Detail, CommonFunc.PROCESS_TYPE.NARROW_BLANKPAGE, false);
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to BlankPageView.ErrorCode:{0}", fault.Message));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to BlankPageView.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 白紙ページだけのビューに切り替える際のワーカースレッド処理です。
        /// </summary>
        /// <param name="sender">システムパラメータ</param>
        /// <param name="e">システムパラメータ</param>
        private void Worker_BlankPageWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Every exception from the filter call is caught here and not rethrown, so the
                // worker completes without an error and the completion delegate still rebuilds the
                // list from whatever filter state the service then holds.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.BLANK);
            }
            catch (FaultException<PSCProcException> fault)
            {
                Utilities.Instance.ShowScanErrorMessage(fault.Detail, CommonFunc.PROCESS_TYPE.NARROW_BLANKPAGE, false);

                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to Worker_BlankPageWork.ErrorCode:{0}", fault.Message));
            }
            catch (Exception e1)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to BlankPageView.ErrorCode:{0}", e1.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// マークページだけのビューに切り替えます。
        /// </summary>
        private void MarkView()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Same guard as the blank-page view, but it checks IsMarkViewEnabled; the outer
                // handler here has a single general catch, so a fault before the worker starts is
                // only logged and no error message is shown.
                if (ButtonEnabled == false || IsMarkViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The mark filter mode is written before SetFilterVisibility reads the global
                // state, matching the order used for the blank-page view.
                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERMARK;
                
                SetFilterVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.NARROW_MARKPAGE);

                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(this.Worker_MarkViewWork);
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

                    //画像情報更新
                    this.SetScanViewModel();
                    // The result handling matches the blank-page view: the first filtered item is
                    // checked and selected, or the no-result text is shown when nothing matched.
                    if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                    {
                        List<ScanBrowseItemViewModel> selectedItems = new List<ScanBrowseItemViewModel>();

                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        selectedItems.Add(this.itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, selectedItems);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }

                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {
                        LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to RunWorkerAsync.Error:{0}", e.Message));
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to MarkView.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// マークページだけのビューに切り替える際のワーカースレッド処理です。
        /// </summary>
        /// <param name="sender">システムパラメータ</param>
        /// <param name="e">システムパラメータ</param>
        private void Worker_MarkViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Runs on the worker thread; failures are reported and logged here, and the
                // completion delegate still runs afterwards.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.MARK);
            }
            catch (FaultException<PSCProcException> fault)
            {
                Utilities.Instance.ShowScanErrorMessage(fault.Detail, CommonFunc.PROCESS_TYPE.NARROW_MARKPAGE, false);

                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to Worker_MarkViewWork.ErrorCode:{0}", fault.Message));
            }
            catch (Exception e1)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to MarkView.ErrorCode:{0}", e1.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 分類できなかったページだけのビューに切り替えます。
        /// </summary>
        private void UnIndexedView()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // The guard uses IsUnIndexedViewEnabled; a disabled command returns after logging
                // End without changing the filter mode.
                if (ButtonEnabled == false || IsUnIndexedViewEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                GlobalVariablesModel.m_FilterMode = SuspendJobBean.FILTER_MODE.FILTERUNINDEXED;
                
                SetFilterVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.NARROW_UNINDEXEDPAGE);


                Worker = new BackgroundWorker();
                doHandler = new DoWorkEventHandler(this.Worker_UnIndexedViewWork);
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

                    //画像情報更新
                    this.SetScanViewModel();
                    // As in the other filters, an empty result leaves nothing checked and calls
                    // CountCheckedDocuments with mode 2 and no list.
                    if (this.itemViewModel != null && this.itemViewModel.Count > 0)
                    {
                        List<ScanBrowseItemViewModel> selectedItems = new List<ScanBrowseItemViewModel>();

                        this.ScanViewMainTextVisibility = false;
                        this.itemViewModel[0].isChecked = true;
                        selectedItems.Add(this.itemViewModel[0]);
                        CountCheckedDocuments(1, false, false, selectedItems);
                    }
                    else
                    {
                        this.ScanViewMainTextVisibility = true;
                        this.ScanViewMainText = Strings.StrNoFilterResult;
                        CountCheckedDocuments(2, false);
                    }

                    ResetButtonStatus(false, true);
                };
                Worker.RunWorkerCompleted += compHandler;

                if (!Worker.IsBusy)
                {
                    try
                    {
                        Worker.RunWorkerAsync();
                    }
                    catch (Exception e)
                    {
                        LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to RunWorkerAsync.Error:{0}", e.Message));
                    }
                }
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to UnIndexedView.Error:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 分類できなかったページだけのビューに切り替える際のワーカースレッド処理です。
        /// </summary>
        /// <param name="sender">システムパラメータ</param>
        /// <param name="e">システムパラメータ</param>
        private void Worker_UnIndexedViewWork(object sender, DoWorkEventArgs e)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Applies the unclassified-page filter on the service side; every exception is
                // swallowed so the rebuild in the completion delegate always follows.
                ScanChannel.SetFilter(PageInfo.FILTER_KIND.UNINDEXED);
            }
            catch (FaultException<PSCProcException> fault)
            {
                Utilities.Instance.ShowScanErrorMessage(fault.Detail, CommonFunc.PROCESS_TYPE.NARROW_UNINDEXEDPAGE, false);

                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to Worker_UnIndexedViewWork.ErrorCode:{0}", fault.Message));
            }
            catch (Exception e1)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to UnIndexedView.ErrorCode:{0}", e1.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 元画像の縮小ビューに切り替えます。選ばれたページのみ
        /// </summary>
        /// <param name="bSingleSelectedState">選択画像が単ページかどうか</param>
        /// <remarks>bSingleSelectedStateがfalseの場合、画像全ページの縮小ビューに切り替える</remarks>
        private void DisplaySharp(int iSharp, bool bSingleSelectedState)
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //変数に、対象のビューのストリーム数・シャープ状態を入れて設定する
                GlobalVariablesModel.SetCurrentMultiStreamAndDisplaySharpMode(iSharp);

                // These steps run after the global stream and sharp mode is set, and
                // SetScanViewModel repopulates itemViewModel, which the selection below indexes
                // into.
                SetDisplaySharpVisibility();

                SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE.NONE);

                SetScanViewModel();

                // A single selection is restored only when the caller asks for it and a scan-job
                // index is recorded; with bSingleSelectedState false or the index below zero,
                // nothing is checked and mode 2 is used.
                if ((bSingleSelectedState == true) && (m_iSingleSelectedIndexInScanJob >= 0))
                {
                    //ScanJob上のインデックスから、表示中のシャープリスト上のインデックスを求める
                    int iDisplayIndex = WorkSpaceInstance.Instance.GetDisplaySharpIndexInScanJob(m_iSingleSelectedIndexInScanJob);

                    //表示中のシャープにおいて、選択された位置を求める
                    int iSelectedIndex = GetCurrentSelectedIndex(iDisplayIndex);

                    // The scan-job index is mapped first to a position in the displayed sharp
                    // list, then to a list index. If iSelectedIndex falls outside itemViewModel,
                    // the outer catch logs the error and skips the input-binding, focus and index
                    // resets that follow.
                    itemViewModel[iSelectedIndex].isChecked = true;

                    List<ScanBrowseItemViewModel> selectedItems = new List<ScanBrowseItemViewModel>();
                    selectedItems.Add(itemViewModel[iSelectedIndex]);

                    // One Page of CheckBox
                    CountCheckedDocuments(1, false, false, selectedItems);
                }
                else
                {
                    CountCheckedDocuments(2, false);
                }

                // All input bindings on the main window are removed whenever the display mode
                // changes, whichever branch ran above.
                Application.Current.MainWindow.InputBindings.Clear();

                // Focus is returned to the main window only when the current multi-stream number
                // is 1; queuing it at SystemIdle makes it run after all higher-priority dispatcher
                // work already pending.
                if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                {
                    App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action<String>(x =>
                    {
                        Application.Current.MainWindow.Focus();
                    }), "");
                }

                // The shift-select anchor goes back to 0 and the focused index to -1, because
                // positions in the old item list do not carry over to the rebuilt one.
                this.shiftSelectFirstIndex = 0;
                this.m_iScanItemFocusedIndex = -1;
                LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            catch (Exception e)
            {
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to DisplaySharp.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion

        #region "Narrow操作"
        /// <summary>
        /// ファイルを挿入する際の処理です。
        /// </summary>
        private void InsertFile()
        {
            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // These start values are also read by the fault handler; iTempIndex of -1 sends both
            // paths to the branch that selects from iOldPageCount.
            int iOldPageCount = 0;
            int iInsertFileIndex = -1;
            int iTempIndex = -1;
            try
            {
                if (ButtonEnabled == false || IsInsertFileEnabled == false)
                {
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // The count is taken before the dialog opens; the difference with the later count
                // is how many pages were inserted, for example 10 before and 13 after selects 3
                // new pages.
                iOldPageCount = ScanChannel.GetPageCount();

                GlobalVariablesModel.m_FileMode = Const.FILE_MODE.INSERTFILE;
                SetFileVisibility();
                SetButtonStatus(CommonFunc.PROCESS_TYPE.NARROW_INSERTFILE);
                // The indicator position is an index into itemViewModel captured before the
                // insert, used after the rebuild to decide where the new pages start.
                iTempIndex = GetVerticalIndicatorPageIndex();

                MainWindow MainWin = System.Windows.Application.Current.MainWindow as MainWindow;
                MainWin.resetFlag();
                // A null path is treated as a cancelled dialog: no worker runs, and the else
                // branch refreshes the counts and restores the buttons.
                InsertFilePath = WorkSpaceInstance.Instance.OpenLocalFileDialog();
                if (InsertFilePath != null)
                {
                    Worker = new BackgroundWorker();
                    doHandler = new DoWorkEventHandler(Worker_InsertFileWork);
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

                        // The page count is read again after the worker finishes; an unchanged
                        // count means nothing was inserted and only the checked-document count is
                        // refreshed.
                        int iNewPageNo = ScanChannel.GetPageCount();

                        if (iNewPageNo != iOldPageCount)
                        {
                            // DoneEdit is called before SetScanViewModel, so the list is rebuilt
                            // after the service has been told the edit is done.
                            ScanChannel.DoneEdit();
                            //画像情報更新
                            this.SetScanViewModel();

                            //PJ2-6 取込数スキャンを使用するか
                            bImageFromFile = GlobalVariablesModel.IsPSCProVersion() ? false : true;


                            // iTempIndex must have a following item in the list. When the
                            // indicator is unset or on the last item, selection starts at
                            // iOldPageCount, the first index past the old pages: with 10 old pages
                            // it starts at index 10.
                            if (iTempIndex >= 0 && iTempIndex < itemViewModel.Count - 1)
                            {
                                // By default the new pages are taken to start at the item after
                                // the indicator.
                                iInsertFileIndex = this.itemViewModel[iTempIndex + 1].IndexItem;

                                // The selection starts at m_iDocAddFileIndex in either of two
                                // cases. In the first, the previous item is in another separator
                                // group than the indicator item and shows its after-adorner. In
                                // the second, pages are selected and the indicator item and the
                                // next item lie in different separator groups.
                                if ((iTempIndex > 0 && ScanChannel.GetPageInfo(this.itemViewModel[iTempIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(this.itemViewModel[iTempIndex].IndexItem).SeparatorIndex && this.itemViewModel[iTempIndex - 1].AdornerVisibleAfter)
                                    || (SelectedPageCount > 0 && ScanChannel.GetPageInfo(this.itemViewModel[iTempIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(iInsertFileIndex).SeparatorIndex))
                                {
                                    // 制御文字画像の場合且つ選択ページがドキュメント後端である場合
                                    //  または
                                    // 選択ページがドキュメント最下頁且つ選択ページにチェックが入っている場合
                                    SelectNewImage(m_iDocAddFileIndex, iNewPageNo - iOldPageCount);
                                }
                                else
                                {
                                    // With no pages selected, selection starts at the indicator
                                    // item itself instead of the next one. For example, with
                                    // iTempIndex 4 it uses itemViewModel[4].IndexItem, and with a
                                    // selection itemViewModel[5].IndexItem.
                                    if (SelectedPageCount <= 0)
                                        iInsertFileIndex = this.itemViewModel[iTempIndex].IndexItem;
                                    SelectNewImage(iInsertFileIndex, iNewPageNo - iOldPageCount);
                                }
                            }
                            else
                            {
                                SelectNewImage(iOldPageCount, iNewPageNo - iOldPageCount);
                            }

                            // The scroll is queued at Input priority rather than run at once, so
                            // it happens after dispatcher work already queued at higher priority.
                            if (view != null)
                            {
                                //ロック操作の反映場所がBrowse後になるため、Invokeで呼び出すように改修
                                App.mainWin.Dispatcher.BeginInvoke((Action)delegate()
                                {
                                    view.ScrollView();
                                }, DispatcherPriority.Input);
                            }
                        }
                        else
                        {
                            this.CountCheckedDocuments(1, false);
                        }

                        // The button state is restored whether or not pages were added.
                        ResetButtonStatus(false, true);


                    };
                    Worker.RunWorkerCompleted += compHandler;

                    if (!Worker.IsBusy)
                    {
                        try
                        {
                            //Narrow画面のプログレスバー表示に使用するもので、元画像の縮小ビュー表示と表示条件を合わせるためにインデックスを指定する
                            Worker.RunWorkerAsync(iTempIndex);
                        }
                        catch (Exception e)
                        {
                            LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture, "Failed to RunWorkerAsync.Error:{0}", e.Message));
                        }
                    }
                }
                else
                {
                    // Cancelled dialog: only the counts and buttons are restored, and the method
                    // returns before the operation log line below.
                    this.CountCheckedDocuments(1, false);
                    ResetButtonStatus(false, true);
                    LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }

                // This log line is written right after the worker starts, so it does not show
                // whether the insert succeeded.
                LoggerPSC.Default.Info(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs P0E003 {0}/{1}", GlobalVariablesModel.m_strJobID, GlobalVariablesModel.documentTypeBean.m_strDocumentTypeXmlName));
            }
            catch (FaultException<PSCProcException> fault)
            {
                // A fault on the calling thread may come after pages were already added, so the
                // page count is re-read and the same selection logic as the completion delegate
                // runs before the error is shown.
                int iAfterPageCount = ScanChannel.GetPageCount();

                if (iAfterPageCount != iOldPageCount)
                {
                    ScanChannel.DoneEdit();
                    //画像情報更新
                    this.SetScanViewModel();

                    // Same indicator rule as the completion path: without a following item,
                    // selection starts at iOldPageCount.
                    if (iTempIndex >= 0 && iTempIndex < itemViewModel.Count - 1)
                    {
                        iInsertFileIndex = this.itemViewModel[iTempIndex + 1].IndexItem;

                        if ((iTempIndex > 0 && ScanChannel.GetPageInfo(this.itemViewModel[iTempIndex - 1].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(this.itemViewModel[iTempIndex].IndexItem).SeparatorIndex && this.itemViewModel[iTempIndex - 1].AdornerVisibleAfter)
                            || (SelectedPageCount > 0 && ScanChannel.GetPageInfo(this.itemViewModel[iTempIndex].IndexItem).SeparatorIndex != ScanChannel.GetPageInfo(iInsertFileIndex).SeparatorIndex))
                        {
                            // 制御文字画像の場合且つ選択ページがドキュメント後端である場合
                            //  または
                            // 選択ページがドキュメント最下頁且つ選択ページにチェックが入っている場合
                            SelectNewImage(m_iDocAddFileIndex, iAfterPageCount - iOldPageCount);
                        }
                        else
                        {
                            // Without a selection, the new pages are taken to start at the
                            // indicator item rather than the one after it.
                            if (SelectedPageCount <= 0)
                                iInsertFileIndex = this.itemViewModel[iTempIndex].IndexItem;
                            SelectNewImage(iInsertFileIndex, iAfterPageCount - iOldPageCount);
                        }
                    }
                    else
                    {
                        SelectNewImage(iOldPageCount, iAfterPageCount - iOldPageCount);
                    }

                    // The scroll is deferred in the same way as in the completion delegate.
                    if (view != null)
                    {
                        //ロック操作の反映場所がBrowse後になるため、Invokeで呼び出すように改修
                        App.mainWin.Dispatcher.BeginInvoke((Action)delegate()
                        {
                            view.ScrollView();
                        }, DispatcherPriority.Input);
                    }
                }
                else
                {
                    this.CountCheckedDocuments(1, false);
                }

                // The error message is shown only after the list and selection are refreshed, and
                // the buttons are reset afterwards so the view is usable again.
                Utilities.Instance.ShowScanErrorMessage(fault.Detail, CommonFunc.PROCESS_TYPE.NARROW_INSERTFILE, false);
                ResetButtonStatus(false, true);

                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to execPageInsert.ErrorCode:{0}", fault.Detail.ErrorCode));
            }
            catch (Exception e)
            {
                // Other exceptions are only logged; unlike the fault path, this path does not
                // refresh the view or reset the buttons.
                LoggerPSC.Default.Error(string.Format(CultureInfo.CurrentCulture,
                    "Failed to InsertFile.ErrorCode:{0}", e.Message));
            }

            LoggerPSC.Default.Debug(string.Format(CultureInfo.CurrentCulture, "ScanBrowseViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
