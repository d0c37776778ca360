/*
 * Decides which toolbar buttons, mode tabs and button captions the scan thumbnail screen shows,
 * and builds the text for its status bar. The view-model setters here read shared state held in
 * GlobalVariablesModel: the job state, the screen the scan was opened from, and the scan, rotate,
 * edit, mark and undo/redo modes. The main window's controls are changed through App.mainWin's
 * dispatcher. SetToolBarButtonVisibility runs the per-group setters in a fixed order. In the
 * groups shown, each setter hides every button in its group and then shows at most the one
 * matching the current mode. SetStoryboardUnchecked clears the checked highlight on every toolbar
 * panel except the one for the process being started. Every public method here catches its
 * exceptions and logs them, so a failure leaves the UI partly updated instead of reaching the
 * caller.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.ViewModel {
    /// <summary>
    /// USB断線専用画面用ViewModel
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel {
        /// <summary>
        /// TestScanMode:Configuration load or CompleteBtn Clickの場合
        /// </summary>
        public void SetConfigTestModeView()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]  

            try {
                // Test layout is used when the screen was opened from test configuration, or when
                // the suspended job is in any of the three test states; every other job state
                // takes the normal branch below.
                if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ||
                    GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN ||
                    GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_QC ||
                    GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_INDEX) {  // テスト環境設定で表示した場合はテスト側のボタン名称を表示する
                    // Invoke with Send priority runs the delegate on the UI thread and waits for
                    // it to finish before this method continues. The string argument passed to the
                    // lambda is not read inside it.
                    App.mainWin.Dispatcher.Invoke(DispatcherPriority.Send, new Action<string>(s => {
                        App.mainWin.MainWinMenu.Visibility = System.Windows.Visibility.Hidden;         // メインウィンドウメニュー非表示
                        App.mainWin.ExitDocListView.Visibility = System.Windows.Visibility.Hidden;    // 処理メニューリスト非表示
                        App.mainWin.SplitLine1.Visibility = System.Windows.Visibility.Visible;         // スプリットライン１表示
                        App.mainWin.ScanMode.Visibility = System.Windows.Visibility.Hidden;           // 本番モード非表示
                        App.mainWin.SplitLine2.Visibility = System.Windows.Visibility.Hidden;          // スプリットライン２非表示
                        App.mainWin.QCMode.Visibility = System.Windows.Visibility.Hidden;             // QCモード非表示
                        App.mainWin.SplitLine3.Visibility = System.Windows.Visibility.Hidden;          // スプリットライン３非表示
                        App.mainWin.IndexMode.Visibility = System.Windows.Visibility.Hidden;           // インデックスモード非表示
                        App.mainWin.SplitLine4.Visibility = System.Windows.Visibility.Hidden;          // スプリットライン４非表示
                        App.mainWin.BatchManagerMode.Visibility = System.Windows.Visibility.Hidden;    // バッチマネージャーモード非表示
                        App.mainWin.SplitLine5.Visibility = System.Windows.Visibility.Hidden;          // スプリットライン５非表示

                        // In test mode the cancel button gets the test-exit caption and the
                        // suspend button is hidden.
                        CancelBatchName = Strings.ButtonTestExit;                                     // CancelBtn設定
                        SuspendBatchVisibility = false;     // SuspendBtn設定
                        // The checks are made in order, so opening from test configuration selects
                        // the scan captions even when the job state is TEST_QC or TEST_INDEX.
                        // Example: m_ScanFromViewMode FROMCONFIGTEST with job state TEST_QC takes
                        // this first branch and shows the test scan tab, not the QC tab.
                        if (GlobalVariablesModel.m_ScanFromViewMode == Const.SCANFROMVIEW_MODE.FROMCONFIGTEST ||
                        GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_SCAN) {
                            CompleteBatchName = Strings.ButtonTestCompleteScan;                       // CompleteBtn設定    
                            if (App.mainWin != null) {
                                // The information bar is reset to the normal brush, the same as on
                                // the first scan display, so a colour left over from a previous
                                // screen does not stay.
                                App.mainWin.MainWindowInformationBar.Background = GlobalVariablesModel.m_brushInfoBarNormal;   // メイン画面　情報バーの背景色変更（スキャン1回目表示にする処理と同じことをする） 

                                // Test用画面表示情報
                                App.mainWin.TestScanMode.Visibility = System.Windows.Visibility.Visible;    // Test用本番モード表示
                                // Exactly one of the three test tabs is left visible and checked.
                                // Its split line is shown with it, and the other two tabs and
                                // their split lines are hidden.
                                App.mainWin.TestScanMode.IsChecked = true;
                                App.mainWin.SplitLine6.Visibility = System.Windows.Visibility.Visible;           // スプリットライン６表示

                                App.mainWin.TestQCMode.Visibility = System.Windows.Visibility.Hidden;             // Test用QCモード非表示
                                App.mainWin.SplitLine7.Visibility = System.Windows.Visibility.Hidden;             // スプリットライン７非表示

                                App.mainWin.TestIndexMode.Visibility = System.Windows.Visibility.Hidden;          // Test用インデックスモード非表示
                                App.mainWin.SplitLine8.Visibility = System.Windows.Visibility.Hidden;             // スプリットライン８非表示
                            }
                        } else if (GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_QC) {
                            // Test QC state: the complete button gets the QC caption and only the
                            // test QC tab is shown and checked.
                            CompleteBatchName = Strings.ButtonTestCompleteQC;                         // CompleteBtn設定              
                            if (App.mainWin != null) {
                                // Test用画面表示情報
                                App.mainWin.TestScanMode.Visibility = System.Windows.Visibility.Hidden;               // Test用本番モード非表示
                                App.mainWin.SplitLine6.Visibility = System.Windows.Visibility.Hidden;                 // スプリットライン６非表示

                                App.mainWin.TestQCMode.Visibility = System.Windows.Visibility.Visible;                // Test用QCモード表示
                                App.mainWin.TestQCMode.IsChecked = true;            // Test用QCモードチェック済み
                                App.mainWin.SplitLine7.Visibility = System.Windows.Visibility.Visible;                // スプリットライン７表示

                                App.mainWin.TestIndexMode.Visibility = System.Windows.Visibility.Hidden;              // Test用インデックスモード非表示
                                App.mainWin.SplitLine8.Visibility = System.Windows.Visibility.Hidden;                 // スプリットライン８非表示
                            }
                        } else if (GlobalVariablesModel.suspendJobBean.m_JobState == SuspendJobBean.JOB_STATE.TEST_INDEX) {
                            // Test index state: the complete button gets the index caption and
                            // only the test index tab is shown and checked.
                            CompleteBatchName = Strings.ButtonTestCompleteIndex;                      // CompleteBtn設定  
                            if (App.mainWin != null) {
                                // Test用画面表示情報
                                App.mainWin.TestScanMode.Visibility = System.Windows.Visibility.Hidden;               // Test用本番モード非表示
                                App.mainWin.SplitLine6.Visibility = System.Windows.Visibility.Hidden;                 // スプリットライン６非表示

                                App.mainWin.TestQCMode.Visibility = System.Windows.Visibility.Hidden;                 // Test用QCモード非表示
                                App.mainWin.SplitLine7.Visibility = System.Windows.Visibility.Hidden;                 // スプリットライン７非表示

                                App.mainWin.TestIndexMode.Visibility = System.Windows.Visibility.Visible;             // Test用インデックスモード表示
                                App.mainWin.TestIndexMode.IsChecked = true;                           // Test用インデックスモードチェック済み
                                App.mainWin.SplitLine8.Visibility = System.Windows.Visibility.Visible;                // スプリットライン８表示
                            }
                        }
                    }), "");
                } else {   // 通常モードの場合は通常のボタン名称を表示する
                    // The normal branch only restores the three button settings. It does not touch
                    // the main window's menus or tabs.
                    CompleteBatchName = Strings.btnCompleteBatch;                                 // CompleteBtn設定
                    CancelBatchName = Strings.btnCancelBatch;                                 // CancelBtn設定    
                    SuspendBatchVisibility = true;      // SuspendBtn設定
                }

            } catch (Exception ex) {
                // Only the exception message is logged. Any controls already changed before the
                // failure keep their new state.
                LoggerPSC.Default.Error(String.Format("Failed to SetConfigTestModeView.ErrorCode:{0}", ex.Message));    // [LOG] 
            };

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]  
        }
        /// <summary>
        /// 共通：Storyboard checked状態を解除:新たにStoryboardをStartした時に、前回ボタン上に出る黄色矩形を消える
        /// </summary>
        public void SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE processType)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]

            // The same pattern repeats for every toolbar panel: its checked flag is cleared unless
            // processType names that panel. No flag is ever set to true here, so the matching
            // panel simply keeps whatever state it had. A processType that matches no block clears
            // every panel.
            try {
                // Scanツールバーボタン
                // 本番/QC/IndexモードのAreaView表示の場合
                if (processType != CommonFunc.PROCESS_TYPE.AreaView) {
                    // The scan panel is tied to AreaView, not to a scan process type. Any
                    // scan-related process type therefore still clears this flag.
                    IsScanPanelChecked = false;
                }

                // 追加スキャンボタン
                if (processType != CommonFunc.PROCESS_TYPE.ASSISTEDADDSCAN) {
                    // A new toolbar button needs its own block here as well; otherwise its
                    // highlight stays on when another storyboard starts.
                    IsAssistedAddScanPanelChecked = false;
                }

                // 置き換えスキャンボタン
                if (processType != CommonFunc.PROCESS_TYPE.REPLACESCAN) {
                    IsReplaceScanPanelChecked = false;
                }

                // 限定的な置き換えスキャンボタン
                if (processType != CommonFunc.PROCESS_TYPE.ASSISTEDREPLACESCAN) {
                    IsAssistedReplaceScanPanelChecked = false;
                }

                // スキャン後補正
                if (processType != CommonFunc.PROCESS_TYPE.AFTERSCANCORRECTION) {
                    IsAfterScanCorrectionPanelChecked = false;
                }

                // スキャンツールバーボタン

                // 90度回転ボタン
                if (processType != CommonFunc.PROCESS_TYPE.ROTATE90) {
                    // Example: processType ROTATE90 leaves IsRotatePanelChecked as it is and
                    // clears the other rotate flags and every flag in the other groups.
                    IsRotatePanelChecked = false;
                }

                // 90度回転（マイナス）ボタン
                if (processType != CommonFunc.PROCESS_TYPE.ROTATENEGATIVE90) {
                    IsRotateNegative90PanelChecked = false;
                }

                // 180度回転ボタン
                if (processType != CommonFunc.PROCESS_TYPE.ROTATE180) {
                    IsRotate180PanelChecked = false;
                }

                // 削除ボタン
                if (processType != CommonFunc.PROCESS_TYPE.DELETE) {
                    // The DELETE process type maps to the edit panel flag, not to a flag named
                    // after delete.
                    IsEditPanelChecked = false;
                }

                // 切取ボタン
                if (processType != CommonFunc.PROCESS_TYPE.CUT) {
                    IsCutPanelChecked = false;
                }

                // 複写ボタン
                if (processType != CommonFunc.PROCESS_TYPE.COPY) {
                    IsCopyPanelChecked = false;
                }

                // 貼付ボタン
                if (processType != CommonFunc.PROCESS_TYPE.PASTE) {
                    IsPastePanelChecked = false;
                }

                // 分割ボタン
                if (processType != CommonFunc.PROCESS_TYPE.SPLIT) {
                    IsSplitDocPanelChecked = false;
                }

                // 結合ボタン
                if (processType != CommonFunc.PROCESS_TYPE.MERGE) {
                    IsMergeDocPanelChecked = false;
                }

                // マークボタン
                if (processType != CommonFunc.PROCESS_TYPE.MARK) {
                    IsMarkPanelChecked = false;
                }

                // マーク解除ボタン
                if (processType != CommonFunc.PROCESS_TYPE.UNMARK) {
                    IsUnmarkPanelChecked = false;
                }

                // 元へ戻す
                if (processType != CommonFunc.PROCESS_TYPE.UNDO) {
                    // The UNDO type maps to IsUndoRedoPanelChecked, while REDO has its own
                    // separate flag below.
                    IsUndoRedoPanelChecked = false;
                }

                // やり直し
                if (processType != CommonFunc.PROCESS_TYPE.REDO) {
                    IsRedoPanelChecked = false;
                }

                // 表示モードツールバーボタン

                // ブラウズボタン
                if (processType != CommonFunc.PROCESS_TYPE.BROWSE) {
                    IsBrowsePanelChecked = false;
                }

                // ページ一覧
                if (processType != CommonFunc.PROCESS_TYPE.THUMBNAIL_VIEW) {
                    IsThumbnailPanelChecked = false;
                }

                // フルページ表示ボタン
                if (processType != CommonFunc.PROCESS_TYPE.OnePageView) {
                    // OnePageView is the process type that keeps the full-page panel checked.
                    IsFullPagePanelChecked = false;
                }

                // 見開き表示ボタン
                if (processType != CommonFunc.PROCESS_TYPE.TWO_PAGE_VIEW) {
                    IsTwoPagePanelChecked = false;
                }

                // スケール表示ボタン
                if (processType != CommonFunc.PROCESS_TYPE.FITTOSCALE) {
                    IsFitToScalePanelChecked = false;
                }

                // 横幅一致ボタン
                if (processType != CommonFunc.PROCESS_TYPE.FITTOWIDTH) {
                    IsFitToWidthPanelChecked = false;
                }

                // 全体表示ボタン
                if (processType != CommonFunc.PROCESS_TYPE.FITTOWHOLE) {
                    IsFitToWholePanelChecked = false;
                }

                // Filterツールバーボタン
                // Filter設定OFFツールバーボタン 
                if (processType != CommonFunc.PROCESS_TYPE.FilterOff) {
                    // Filter, multifeed, AI-QC, blank page, mark view and unindexed are separate
                    // panels, and each is kept only for its own ON process type.
                    IsFilterOffPanelChecked = false;
                }

                // マルチフィード検出データ補正設定値ON
                if (processType != CommonFunc.PROCESS_TYPE.MultifeedON) {
                    IsMultifeedPanelChecked = false;
                }

                // AI-QC検出データ補正設定値ON
                if (processType != CommonFunc.PROCESS_TYPE.AIQCON) {
                    IsAIQCPanelChecked = false;
                }

                // 空白面補正設定値ON
                if (processType != CommonFunc.PROCESS_TYPE.BlankPageON) {
                    IsBlankPagePanelChecked = false;
                }

                // マーク補正設定値ON
                if (processType != CommonFunc.PROCESS_TYPE.MARK_ON) {
                    IsMarkViewPanelChecked = false;
                }

                // 未索引/索引補正設定値
                if (processType != CommonFunc.PROCESS_TYPE.Unindexed) {
                    IsUnindexedPanelChecked = false;
                }

                // 画像補正ツールバーボタン
                // 画像補正表示1ボタン
                if (processType != CommonFunc.PROCESS_TYPE.Correction1) {
                    // The Correction1 to Correction3 process types map to the three DisplaySharp
                    // panels in the same order.
                    IsDisplaySharp1PanelChecked = false;
                }

                // 画像補正表示2ボタン
                if (processType != CommonFunc.PROCESS_TYPE.Correction2) {
                    IsDisplaySharp2PanelChecked = false;
                }

                // 画像補正表示3ボタン
                if (processType != CommonFunc.PROCESS_TYPE.Correction3) {
                    IsDisplaySharp3PanelChecked = false;
                }

                // File
                if (processType != CommonFunc.PROCESS_TYPE.SaveAsPSF) {
                    // The File panel is kept only for SaveAsPSF.
                    IsFilePanelChecked = false;
                }

                // 印刷
                if (processType != CommonFunc.PROCESS_TYPE.PRINT) {
                    IsPrintPanelChecked = false;
                }
            } catch (Exception ex) {
                // Flags cleared before a failure stay cleared, and the flags after it are left
                // unchanged.
                LoggerPSC.Default.Error(String.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]
        }
        /// <summary>
        /// ステータスバーを表示。
        /// </summary>
        /// <param name="selectedindex">ListBoxで選択されたindex</param>
        public void SetStatusMessage(int selectedindex, Const.STATUSMSGFLG statusMsgFlg, string strDocName, int iDocPages)
        {
            try
            {
                // The status text is built into strStatusMsg in pieces, and only the finished
                // string is handed to the bound property at the end.
                string strStatusMsg = "";
                string strJobName = "";
                string strGroupCount = "";
                string strItemCount = "";
                string strSelectedItemCount = "";

                // With no thumbnail items, the method returns at once and the status message keeps
                // its previous value, whatever statusMsgFlg is.
                if (itemViewModel == null || itemViewModel.Count <= 0) {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG] 
                    return;
                }

                strStatusMsg = string.Empty;

                //ジョブ情報を取得
                strJobName = GlobalVariablesModel.suspendJobBean.m_JobName;
                // The group count is fetched through ScanChannel for every flag, EMPTYVIEW
                // included. A service fault raised here is handled by the FaultException catch
                // below.
                strGroupCount = ScanChannel.GetGroupCount().ToString();
                strItemCount = itemViewModel.Count.ToString();
                // The job name is put in brackets first. Each branch then appends its own parts,
                // each preceded by the StatusMsg_SplitBrackets separator.
                strSelectedItemCount = SelectedPageCount.ToString();

                //--ジョブ名
                strStatusMsg = Utilities.BracketString(strJobName);

                //--ファイル名-総スキャン実行数 page番号-総スキャン実行数 ||  ページ情報(ドキュメントの解像度 横 bpp,Duplex)
                if (statusMsgFlg == Const.STATUSMSGFLG.ITEMVIEW)
                {
                    // selectedindex is used directly as an index into itemViewModel. The item's
                    // image name, page number, bit depth, resolutions and size supply the three
                    // message parts.
                    ScanThumbnailItemViewModel itemView = itemViewModel[selectedindex];

                    strStatusMsg = strStatusMsg + Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarNumOfDocMsg(itemView.documentImageName, strGroupCount) +
                                                Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarNumOfPageMsg(itemView.PageVal, itemViewModel.Count.ToString()) +
                                                Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarPageMsg(itemView.DepthVal, itemView.ResolutionY, itemView.ResolutionX, itemView.HeightVal, itemView.WidthVal);
                }
                //--ファイル名-総スキャン実行数 総ページ数
                else if (statusMsgFlg == Const.STATUSMSGFLG.LINEVIEW)
                {
                    // The line view does not use an item. It uses the document name and page count
                    // passed in by the caller. Example: strDocName with iDocPages 12 gives the
                    // bracketed job name, then the document-of-groups part, then the 12-page part.
                    strStatusMsg = strStatusMsg + Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarNumOfDocMsg(strDocName, strGroupCount) +
                                                Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarDocPagesMsg(iDocPages);
                }
                //--ファイル名-総スキャン実行数 総ページ数：選択数/スキャン数
                else if (statusMsgFlg == Const.STATUSMSGFLG.OTHERVIEW)
                {
                    // The other-view layout reports the totals: group count, item count and
                    // currently selected page count.
                    strStatusMsg = strStatusMsg + Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarTotalDocPageInfo(strGroupCount, strItemCount, strSelectedItemCount);

                }
                else if (statusMsgFlg == Const.STATUSMSGFLG.EMPTYVIEW)
                {
                    // EMPTYVIEW blanks the whole message, job name included. A flag matching none
                    // of the four branches leaves just the bracketed job name.
                    strStatusMsg = string.Empty;
                }

                // BeginInvoke queues the assignment on the UI thread and returns without waiting.
                // The closure holds the finished string, so later calls cannot alter it.
                App.mainWin.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(() =>
                {
                    // スキャン情報
                    // ステータスメッセージ
                    StrStatusMsg = strStatusMsg;
                }));

            }
            catch (FaultException<PSCProcException> fex) {
                // スキャン失敗時のエラーメッセージを表示する
                Utilities.Instance.ShowScanErrorMessage(fex.Detail, CommonFunc.PROCESS_TYPE.InitDagawner, false);
                // A service fault from the scan side is shown to the user as a scan error and
                // logged by its error code. Any other exception is only logged.
                LoggerPSC.Default.Error(String.Format("Failed to SetStatusMessage.ErrorCode:{0}", fex.Detail.ErrorCode));     // [LOG]
            }
            catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Message));     // [LOG]
            };
        }
        /// <summary>
        /// ツールバーボタン表示状態を設定
        /// </summary>
        public void SetToolBarButtonVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]  

            // The groups are set one after another. Each setter shown here catches its own
            // exceptions, so a failure in one group does not stop the groups after it.
            try {
                // Scan 
                SetScanVisibility();

                // Rotate
                SetRotateVisibility();

                // Edit
                SetEditVisibility();

                // Mark
                SetMarkVisibility();

                // UndoRedo
                SetUndoRedoVisibility();

                // DisplayMode
                SetDisplayModeVisibility();

                // FittoMode
                SetFittoModeVisibility();

                // Filter
                SetFilterVisibility();

                // DisplaySharp
                SetDisplaySharpVisibility();

                // File
                SetFileVisibility();
            } catch (Exception ex) {
                // This catch only sees exceptions that a group setter lets through.
                LoggerPSC.Default.Error(String.Format("Failed to ScanThumbnailViewModelVisibility.ErrorCode:{0}", ex.Message));    // [LOG]
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]  
        }
        /// <summary>
        /// ツールバーボタン表示状態を設定
        /// </summary>
        private void SetScanVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]        

            // QC and index jobs use the plain Visibility properties, and production jobs use the
            // ModeVisibility properties. Each branch leaves the other branch's set of properties
            // untouched.
            try {
                // QC/IndexモードのAreaView表示の場合
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() || GlobalVariablesModel.suspendJobBean.IsIndexJobBean()) {
                    // All five scan buttons are hidden first, so at most one is visible
                    // afterwards. A scan mode not listed below leaves all five hidden.
                    AddScanVisibility = false;    // 追加ボタン非表示
                    AssistedAddScanVisibility = false;      // 限定的な追加ボタン非表示
                    ReplaceScanVisibility = false;          // 置き換えボタン非表示
                    AssistedReplaceScanVisibility = false;  // 限定的な置き換えボタン非表示
                    AfterScanCorrectionVisibility = false;  // スキャン後補正非表示

                    // Example: in a QC job with m_ScanMode REPLACESCAN, only ReplaceScanVisibility
                    // ends up true.
                    if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ADDSCAN) {
                        AddScanVisibility = true;                // 追加ボタン表示
                    } else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDADDSCAN) {
                        AssistedAddScanVisibility = true;        // 限定的追加ボタン表示
                    } else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.REPLACESCAN) {
                        ReplaceScanVisibility = true;            // 置き換えスキャンボタン表示
                    } else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDREPLACESCAN) {
                        AssistedReplaceScanVisibility = true;    // 限定的な置き換えスキャンボタン表示
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                    {
                        AfterScanCorrectionVisibility = true;    // スキャン後補正表示
                    }
                }
                // 本番モードのAreaView表示の場合
                else {
                    // Production job: the same reset-then-show-one rule is applied to the
                    // ModeVisibility set.
                    AddScanModeVisibility = false;    // 追加スキャンボタン非表示
                    AssistedAddScanModeVisibility = false;    // 限定的な追加スキャンボタン非表示
                    ReplaceScanModeVisibility = false;    // 置き換えスキャンボタン非表示
                    AssistedReplaceScanModeVisibility = false;  // 限定的な置き換えスキャンボタン非表示
                    AfterScanCorrectionModeVisibility = false;  // スキャン後補正非表示

                    // The scan mode is matched in the same order as in the QC/index branch, so
                    // both branches pick the matching button for the same mode value.
                    if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ADDSCAN) {
                        AddScanModeVisibility = true;        // 追加実行ボタン表示
                    } else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDADDSCAN) {
                        AssistedAddScanModeVisibility = true;        // 限定的な追加ボタン表示
                    } else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.REPLACESCAN) {
                        ReplaceScanModeVisibility = true;        // 置き換え実行ボタン表示
                    } else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDREPLACESCAN) {
                        AssistedReplaceScanModeVisibility = true;        // 限定的な置き換え実行ボタン表示
                    }
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                    {
                        AfterScanCorrectionModeVisibility = true;    // スキャン後補正表示
                    }
                }
            } catch (Exception ex) {
                // A failure after the reset leaves the buttons of this group hidden.
                LoggerPSC.Default.Error(String.Format("Failed to SetScanVisibility.ErrorCode:{0}", ex.Message));     // [LOG]
            };
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]      
        }
        /// <summary>
        /// ツールバーボタン表示状態を設定
        /// </summary>
        private void SetRotateVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]   

            // The three rotate buttons are hidden, then only the one for the current rotate mode
            // is shown. Any other rotate mode leaves all three hidden.
            try {
                // 90度回転ボタン非表示
                Rotate90ModeVisibility = false;
                // 90度回転（マイナス）ボタン非表示
                RotateNegative90ModeVisibility = false;
                // 180度回転ボタン非表示
                Rotate180ModeVisibility = false;

                // 90度回転ボタン表示
                if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATE90) {
                    // Example: m_RotateMode ROTATENEGATIVE90 skips this branch and shows only the
                    // negative-90 button.
                    Rotate90ModeVisibility = true;
                } 
                // 90度回転（マイナス）ボタン表示
                else if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATENEGATIVE90) {
                    RotateNegative90ModeVisibility = true;
                } 
                // 180度回転ボタン表示
                else if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATE180) {
                    Rotate180ModeVisibility = true;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SetRotateVisibility.ErrorCode:{0}", ex.Message));     // [LOG]
            };
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]      
        }
        /// <summary>
        /// ツールバーボタン表示状態を設定
        /// </summary>
        private void SetEditVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]          

            try {
                // All six edit buttons are hidden before one is chosen.
                DeleteModeVisibility = false;
                CutModeVisibility = false;
                CopyModeVisibility = false;
                PasteModeVisibility = false;
                SplitDocModeVisibility = false;
                MergeDocModeVisibility = false;

                // 削除ボタン表示
                if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.DELETE) {
                    DeleteModeVisibility = true;
                }
                // 切取ボタン表示
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.CUT) {
                    CutModeVisibility = true;
                }
                // 複写ボタン表示
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.COPY) {
                    CopyModeVisibility = true;
                }
                // 貼付ボタン表示
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.PASTE) {
                    PasteModeVisibility = true;
                }
                // 分割ボタン表示
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.SPLITDOC) {
                    SplitDocModeVisibility = true;
                }
                // 結合ボタン表示
                else {
                    // The last branch has no condition, so any edit mode other than the five
                    // checked above shows the merge button. This group therefore always ends with
                    // exactly one visible button.
                    MergeDocModeVisibility = true;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SetEditVisibility.ErrorCode:{0}", ex.Message));     // [LOG]
            };
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]      
        }
        /// <summary>
        /// ツールバーボタン表示状態を設定
        /// </summary>
        private void SetMarkVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]  

            try {
                // Both buttons are hidden first. A mark mode other than MARK or UNMARK leaves both
                // hidden.
                MarkModeVisibility = false;
                UnmarkModeVisibility = false;

                // マークボタン表示
                if (GlobalVariablesModel.m_MarkMode == Const.MARK_MODE.MARK) {
                    // Only one of mark and unmark is shown at a time.
                    MarkModeVisibility = true;
                }
                // マーク解除ボタン表示
                else if (GlobalVariablesModel.m_MarkMode == Const.MARK_MODE.UNMARK) {
                    UnmarkModeVisibility = true;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SetMarkVisibility.ErrorCode:{0}", ex.Message));     // [LOG]
            };
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG] 
        }
        /// <summary>
        /// ツールバーボタン表示状態を設定
        /// </summary>
        private void SetUndoRedoVisibility()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod())); // [LOG]  

            try {
                // Same rule as the mark group: undo and redo are both hidden first, and one is
                // shown only for a matching mode.
                UndoModeVisibility = false;
                RedoModeVisibility = false;

                // 元へ戻すボタン表示
                if (GlobalVariablesModel.m_UndoRedoMode == Const.UNDOREDO_MODE.UNDO) {
                    // Example: m_UndoRedoMode REDO skips this branch and shows only the redo
                    // button.
                    UndoModeVisibility = true;
                }
                // やり直しボタン表示
                else if (GlobalVariablesModel.m_UndoRedoMode == Const.UNDOREDO_MODE.REDO) {
                    RedoModeVisibility = true;
                }
            } catch (Exception ex) {
                LoggerPSC.Default.Error(String.Format("Failed to SetUndoRedoVisibility.ErrorCode:{0}", ex.Message));     // [LOG]
            };
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod())); // [LOG]  
        }
    }
}
