/*
 * Two-page scan view-model logic that drives toolbar state from the two displayed pages and the
 * global job modes. It reads the left and right page selections (isCheckedLeft, isCheckedRight),
 * the page index fields and the GlobalVariablesModel statics. From these it decides which toolbar
 * buttons are enabled, checked or visible, whether the selection allows a replace scan, and what
 * text the status bar shows. Page data comes from ScanChannel. Status-bar text is posted to the
 * main window through its Dispatcher. Every method here wraps its work in try/catch and logs
 * failures instead of rethrowing, so callers never see an exception and only get default or
 * partially applied flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Media.Animation;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Media;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// 재리면뷰（두면 씬）
    /// </summary>
    public partial class ScanTwoPageViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// 멀티 이미지 개수 세리팅（미리 보기, 썸네일, 화상 선택）
        /// </summary>
        /// <param name="iMaxMultiNum">멀티 이미지 개수</param>
        public void SetMultiStream(int iMaxMultiNum)
        {
            // Start and End debug lines use the reflected method name; the End line runs after the
            // catch block, so it is written even when an exception was logged.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // 보안 표시ボタン 배경색 세리팅
                SetDisplaySharpButtonColor();

                // The security-display buttons are usable only when iMaxMultiNum is not 1 and the
                // two pages are not both selected. Any value other than 1 passes, including 0 or a
                // negative count. Example: iMaxMultiNum 3, only the left page checked, current
                // stream number 2: all three buttons are enabled, then button 2 is turned off
                // below.
                if (iMaxMultiNum != 1
                    && !(isCheckedLeft == true && isCheckedRight == true))
                {
                    // 보안 표시 만과 페이지 수 1 이상이면、보안 표시 버튼 유효

                    IsDisplaySharp1Enabled = true;
                    // All three are enabled first so that the following branch only has to switch
                    // off the one that matches the current stream number.
                    IsDisplaySharp2Enabled = true;
                    IsDisplaySharp3Enabled = true;

                    // Only stream numbers 1, 2 and 3 disable a button; any other current stream
                    // number leaves all three buttons enabled.
                    if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 1)
                    {
                        IsDisplaySharp1Enabled = false;
                    }
                    else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 2)
                    {
                        IsDisplaySharp2Enabled = false;
                    }
                    else if (GlobalVariablesModel.m_iCurrentMultiStreamNumber == 3)
                    {
                        IsDisplaySharp3Enabled = false;
                    }
                }
                else
                {
                    // In the disabled case all three buttons go off regardless of the current
                    // stream number.
                    IsDisplaySharp1Enabled = false;
                    IsDisplaySharp2Enabled = false;
                    IsDisplaySharp3Enabled = false;

                    // Checked panels are cleared as well, so no security-display panel stays
                    // checked while its button cannot be pressed.
                    if (IsDisplaySharp1PanelChecked == true)
                    {
                        IsDisplaySharp1PanelChecked = false;
                    }
                    if (IsDisplaySharp2PanelChecked == true)
                    {
                        IsDisplaySharp2PanelChecked = false;
                    }
                    if (IsDisplaySharp3PanelChecked == true)
                    {
                        IsDisplaySharp3PanelChecked = false;
                    }
                }

                //ViewImageControl、ThumbnailImageControl、ImageSelectControl果間の멀티 이미지 같음
                if (null != view)
                {
                    // When view is null the image controls are not told about the new count, but
                    // the button flags above have already been changed.
                    view.UpdateMultiStream(iMaxMultiNum);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with ex.Message; buttons set before the failure keep their
                // new values.
                LoggerPSC.Default.Error(string.Format("Failed to SetMultiStream.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 다시 읽기스캔 모드 여부
        /// </summary>
        /// <returns>true:현재 스캔은 다시 읽기スキャン모드</returns>
        private bool CheckReplaceScanStatus()
        {
            // Returns true when the selection allows a replace scan. A single page or no page
            // selected always qualifies. Two selected pages qualify only when they sit next to
            // each other in the full page list. An exception yields false.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Starts as false so that any path that does not assign it reports "not allowed".
            bool bRet = false;

            try
            {
                if (isCheckedLeft == true && isCheckedRight == true)
                {
                    // iSpace is the number of pages from the left position to the right position,
                    // counting both ends.
                    int iSpace = 0;

                    int iLeftCurrentIndex = 0;
                    int iRightCurrentIndex = 0;

                    // With a quick filter active, the on-screen index counts only filtered pages.
                    // The scan-job index is therefore converted to a position in the full page
                    // list, so adjacency is judged on real pages. With the filter off, the display
                    // index is used directly.
                    if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF)
                    {
                        // The left side uses the current page's scan-job index.
                        iLeftCurrentIndex = Util.WorkSpaceInstance.Instance.GetCurrentIndexInTotalPage(m_iCurrentPageIndexInScanJob);
                    }
                    else
                    {
                        iLeftCurrentIndex = m_iCurrentPageIndex;
                    }

                    if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF)
                    {
                        // The right side uses the next page's scan-job index, converted in the
                        // same way as the left.
                        iRightCurrentIndex = Util.WorkSpaceInstance.Instance.GetCurrentIndexInTotalPage(m_iNextPageIndexInScanJob);
                    }
                    else
                    {
                        iRightCurrentIndex = m_iNextPageIndex;
                    }

                    // Example: left 4, right 5 gives 5 - 4 + 1 = 2, so true. Left 4, right 7 gives
                    // 4, so false. If the right index is not greater than the left, iSpace is 1 or
                    // less, so false.
                    iSpace = iRightCurrentIndex - iLeftCurrentIndex + 1;
                    if (iSpace == 2)
                    {
                        bRet = true;
                    }
                    else
                    {
                        bRet = false;
                    }
                }
                else
                {
                    // One page or no page checked is treated as allowed without looking at
                    // indices.
                    bRet = true;
                }

                // Unlike the other methods, the End debug line is inside the try, so it is skipped
                // when an exception is caught.
                LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckReplaceScanStatus.ErrorCode:{0}", ex.Message));
                // A failure while resolving indices is reported as "not a replace scan" rather
                // than propagated.
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// 외면 상태
        /// </summary>
        public void CheckSelectedPageMarkState()
        {
            // Computes IsMarkEnabled and IsUnmarkEnabled from the mark state of the two displayed
            // pages and which of them are selected; both flags are left unchanged if ScanChannel
            // throws before they are assigned.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                 //왼쪽画像描画、右の外面状態、初期化
                bool leftMarkState = false;
                // Both sides default to unmarked so a side without page info never blocks marking
                // or enables unmarking.
                bool rightMarkState = false;

                //左にキュレントの画像
                PageInfo pageleftbean = ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);

                if (pageleftbean != null)
                {
                    // Any mark state other than NONE counts as marked; a missing page info
                    // counts as unmarked.
                    leftMarkState = ((pageleftbean.MarkState == (int)PageInfo.MARK_STATE.NONE) ? false : true);
                }

                //右にキュレントの画像
                PageInfo pagerightbean = ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob);

                // Same rule as the left side: any state other than NONE counts as marked, and a
                // null page counts as unmarked.
                if (pagerightbean != null)
                {
                    rightMarkState = ((pagerightbean.MarkState == (int)PageInfo.MARK_STATE.NONE) ? false : true);
                }

                // The nested branches reduce to: mark is enabled when at least one selected page
                // is still unmarked. Example: both checked, left marked, right unmarked gives
                // true; both checked and both marked gives false. With only the left checked and
                // marked, the result is false even if the unchecked right page is unmarked.
                bool isMarkEnabled = false;
                //左と右に画像が外面の場合
                if (isCheckedLeft == true)
                {
                    if (leftMarkState)
                    {

                        if (isCheckedRight == true)
                        {
                            //左右の両方外面が既に設定されて場合は、外面ボタン無効
                            if (rightMarkState)
                                isMarkEnabled = false;
                            else
                                isMarkEnabled = true;
                        }
                        else
                            isMarkEnabled = false;
                    }
                    else
                        isMarkEnabled = true;
                }
                else
                {
                    if (leftMarkState)
                    {
                        if (isCheckedRight == true)
                        {
                            //左右の両方外面が既に設定されて場合は、外面ボタン無効
                            if (rightMarkState)
                                isMarkEnabled = false;
                            else
                                isMarkEnabled = true;
                        }
                        else
                            isMarkEnabled = false;
                    }
                    else
                    {
                        if (isCheckedRight == true)
                        {
                            //左右の両方外面が既に設定されて場合は、外面ボタン無効
                            if (rightMarkState)
                                isMarkEnabled = false;
                            else
                                isMarkEnabled = true;
                        }
                        else
                            isMarkEnabled = false;
                    }
                }

                // Assigned once after all branches so the property changes a single time per call.
                IsMarkEnabled = isMarkEnabled;

                //左、右のマージと外面の場合は、外面取消ボタン有効
                if (leftMarkState && isCheckedLeft == true)
                {
                    // Unmark is enabled when any selected page is already marked. Example: left
                    // unchecked but marked, right checked and unmarked gives false.
                    IsUnmarkEnabled = true;
                }
                else if (rightMarkState && isCheckedRight == true)
                {
                    IsUnmarkEnabled = true;
                }
                else
                {
                    IsUnmarkEnabled = false;
                }
            }
            catch (FaultException<PSCProcException> psce)
            {
                // A WCF fault carrying PSCProcException is shown to the user with the mark process
                // type; the dialog is non-modal-flagged by the false argument as passed.
                Utilities.Instance.ShowScanErrorMessage(psce.Detail, CommonFunc.PROCESS_TYPE.PROC_SCAN_MARK, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetMarkState.ErrorCode:{0}", psce.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged; the mark and unmark flags keep whatever values
                // were assigned before the failure.
                LoggerPSC.Default.Error(string.Format("Failed to SetMarkState.Error:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 상태 바에 메시지 세리팅
        /// </summary>
        /// <param name="statusMsgFlg">메시지 통지 구분</param>
        /// <param name="bLeft">左フラグ(true:左,false:右のページは존재)</param>
        public void SetStatusMessage(Const.STATUSMSGFLG statusMsgFlg, bool bLeft)
        {
            // Builds the status-bar text for one of the two displayed pages. The text is applied
            // asynchronously on the main window's UI thread. This method has no Start and End
            // debug logging.
            try
            {
                // Records which side the message was requested for, even if the right side later
                // falls back to the left page below.
                m_bLeftStatusMessage = bLeft;

                //カレントページ情報取得
                PageInfo currentPageInfo = null;
                int iCurrentPageNum = 0;
                // The right page is used only when bLeft is false and the next index is below the
                // displayable total; otherwise the current (left) page is shown. Example: total
                // 10, m_iNextPageIndex 10 falls back to the left page. The page number is made
                // one-based, so index 0 shows as page 1.
                if (bLeft == false && m_iNextPageIndex < GlobalVariablesModel.m_iDisplaySharpTotalCount)
                {
                    currentPageInfo = ScanChannel.GetPageInfo(m_iNextPageIndexInScanJob);
                    iCurrentPageNum = m_iNextPageIndex + 1;
                }
                else
                {
                    // The current page is the fallback for both a left request and an out-of-range
                    // right request.
                    currentPageInfo = ScanChannel.GetPageInfo(m_iCurrentPageIndexInScanJob);
                    iCurrentPageNum = m_iCurrentPageIndex + 1;
                }

                // Outcomes: no page info clears the status text. ITEMVIEW writes the full page
                // description. EMPTYVIEW clears the text. Any other flag with page info leaves the
                // current status text as it is.
                if (currentPageInfo != null)
                {
                    //通知メッセージが画像情報の場合
                    if (Const.STATUSMSGFLG.ITEMVIEW == statusMsgFlg)
                    {
                        //状態バー支持メッセージ
                        string strStatusMsg = string.Empty;
                        //ジョブ名取得
                        string strJobName = GlobalVariablesModel.suspendJobBean.m_JobName;
                        //文章数取得
                        string strGroupCount = ScanChannel.GetGroupCount().ToString();
                        //ページ数取得
                        string strPageCount = ScanChannel.GetPageCount().ToString();
                        //弊社横幅
                        int iWidth = 0;
                        //弊社縦幅
                        int iHeight = 0;
                        //外面縦横判断
                        if (currentPageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_90
                            || currentPageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_270)
                        {
                            // For 90 and 270 degree orientations the stored Width and Height are
                            // used as they are.
                            iWidth = currentPageInfo.Width;
                            iHeight = currentPageInfo.Height;
                        }
                        else
                        {
                            // For every other orientation, including 0 and 180, the stored values
                            // are swapped before display.
                            iWidth = currentPageInfo.Height;
                            iHeight = currentPageInfo.Width;
                        }
                        // Message order: bracketed job name, then the document number out of the
                        // group count, then the page number out of the displayable total, then bit
                        // depth, Y resolution, X resolution, width and height. Parts are joined by
                        // StatusMsg_SplitBrackets. The document number is zero-padded to four
                        // digits, so SeparatorIndex 7 becomes "0007".
                        strStatusMsg =
                            Utilities.BracketString(strJobName)
                            + Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarNumOfDocMsg(currentPageInfo.SeparatorIndex.ToString().PadLeft(4, '0'), strGroupCount)
                            + Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarNumOfPageMsg(iCurrentPageNum.ToString(), GlobalVariablesModel.m_iDisplaySharpTotalCount.ToString())
                            + Strings.StatusMsg_SplitBrackets + Utilities.GetStatusBarPageMsg(currentPageInfo.BitCount.ToString(), currentPageInfo.ResolutionY.ToString(), currentPageInfo.ResolutionX.ToString(), iWidth.ToString(), iHeight.ToString());

                        //View 면의 스레드는 BeginInvoke 에서 UI도 바꿀 수없는 스레드이므로 Send로 UI을 갱신
                        App.mainWin.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.Normal,
                            new Action(
                        delegate
                        {
                            //状態バー対象メッセージ
                            App.mainWin.StatusMessage.Text = strStatusMsg;
                        }
                    ));
                    }
                    //通知メッセージが画像情報なし
                    else if (Const.STATUSMSGFLG.EMPTYVIEW == statusMsgFlg)
                    {
                        //View 면의 스레드는 BeginInvoke 에서 UI도 바꿀 수없는 스레드이므로 Send로 UI을 갱신
                        App.mainWin.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.Normal,
                            new Action(
                        delegate
                        {
                            //状態バー対象メッセージ
                            App.mainWin.StatusMessage.Text = string.Empty;
                        }
                    ));
                    }
                }
                //カレントページ情報無効メッセージ对象
                else
                {
                    //View 면의 스레드는 BeginInvoke 에서 UI도 바꿀 수없는 스레드이므로 Send로 UI을 갱신
                    App.mainWin.Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new Action(
                    delegate
                    {
                        //状態バー対象メッセージ
                        App.mainWin.StatusMessage.Text = string.Empty;
                    }
                ));
                }
            }
            catch (FaultException<PSCProcException> psce)
            {
                // A service fault is reported with the single-mode process type, and its error
                // code is logged.
                Utilities.Instance.ShowScanErrorMessage(psce.Detail, CommonFunc.PROCESS_TYPE.PROC_SINGLEMODE, false);
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", psce.Detail.ErrorCode));
            }
            catch (Exception ex)
            {
                // Any other failure only logs; the status bar keeps its previous text because no
                // dispatcher call was queued.
                LoggerPSC.Default.Error(string.Format("Failed to SetStatusMessage.ErrorCode:{0}", ex.Message));
            }
        }
        /// <summary>
        /// 그룹상자 선택 해제
        /// </summary>
        /// <param name="processType">처리분류</param>
        public void SetStoryboardUnchecked(CommonFunc.PROCESS_TYPE processType)
        {
            // Clears every toolbar panel's checked flag except the one that belongs to
            // processType. The matching flag is left as it is, not set to true. Example:
            // PROC_ROTATE clears everything but IsRotatePanelChecked. A process type with no
            // matching panel here clears all of them.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                //스캔(カレントモードが통상 스캔のとき）
                if (processType != CommonFunc.PROCESS_TYPE.PROC_SCAN)
                {
                    // Each block below follows the same rule; the order of the blocks does not
                    // matter because every one writes a different property.
                    IsScanPanelChecked = false;
                }

                //추가입력(カレントモードが보조입력 스캔のとき）
                if (processType != CommonFunc.PROCESS_TYPE.PROC_ASSISTEDADDSCAN)
                {
                    IsAssistedAddScanPanelChecked = false;
                }

                //다시 읽기(カレントモードが다시 읽기스캔のとき）
                if (processType != CommonFunc.PROCESS_TYPE.PROC_REPLACESCAN)
                {
                    IsReplaceScanPanelChecked = false;
                }

                //보조입력 간단하게만(カレントモードが보조입력 간단하게만スキャン모드のとき）
                if (processType != CommonFunc.PROCESS_TYPE.PROC_ASSISTEDREPLACESCAN)
                {
                    IsAssistedReplaceScanPanelChecked = false;
                }

                //보정 스캔(カレントモードが보정 스캔スキャン모드のとき）
                if (processType != CommonFunc.PROCESS_TYPE.PROC_SCANCORRECT)
                {
                    IsAfterScanCorrectionPanelChecked = false;
                }

                //회전
                if (processType != CommonFunc.PROCESS_TYPE.PROC_ROTATE)
                {
                    IsRotatePanelChecked = false;
                }

                //반시계 방향으로 90도 회전
                if (processType != CommonFunc.PROCESS_TYPE.PROC_ROTATE_MINUS90)
                {
                    // Counter-clockwise rotation has its own process type, so PROC_ROTATE alone
                    // does not keep this panel checked.
                    IsRotateNegative90PanelChecked = false;
                }

                //180°회전
                if (processType != CommonFunc.PROCESS_TYPE.PROC_ROTATE_180)
                {
                    IsRotate180PanelChecked = false;
                }

                //교정
                if (processType != CommonFunc.PROCESS_TYPE.PROC_EDIT)
                {
                    IsEditPanelChecked = false;
                }

                //삭제
                if (processType != CommonFunc.PROCESS_TYPE.PROC_CUT)
                {
                    IsCutPanelChecked = false;
                }

                //복사
                if (processType != CommonFunc.PROCESS_TYPE.PROC_COPY)
                {
                    IsCopyPanelChecked = false;
                }

                //복원
                if (processType != CommonFunc.PROCESS_TYPE.PROC_PASTE)
                {
                    IsPastePanelChecked = false;
                }

                //문서분할
                if (processType != CommonFunc.PROCESS_TYPE.PROC_DIVISION)
                {
                    IsSplitDocPanelChecked = false;
                }

                //문서일괄
                if (processType != CommonFunc.PROCESS_TYPE.PROC_DISASSEMBLY)
                {
                    IsMergeDocPanelChecked = false;
                }

                //外面
                if (processType != CommonFunc.PROCESS_TYPE.PROC_SCAN_MARK)
                {
                    // Mark and unmark panels are separate, so selecting one clears the other.
                    IsMarkPanelChecked = false;
                }

                //外面取消
                if (processType != CommonFunc.PROCESS_TYPE.PROC_SCAN_UNMARK)
                {
                    IsUnmarkPanelChecked = false;
                }

                //되돌리기
                if (processType != CommonFunc.PROCESS_TYPE.PROC_UNDO)
                {
                    // The undo panel is kept only for PROC_UNDO; PROC_REDO clears it and keeps
                    // IsRedoPanelChecked instead.
                    IsUndoRedoPanelChecked = false;
                }

                //다시 실행
                if (processType != CommonFunc.PROCESS_TYPE.PROC_REDO)
                {
                    IsRedoPanelChecked = false;
                }

                //화면 전환
                if (processType != CommonFunc.PROCESS_TYPE.PROC_DISPLAYCHANGE)
                {
                    IsBrowsePanelChecked = false;
                }

                //미리 보기
                if (processType != CommonFunc.PROCESS_TYPE.PROC_THUMNAIL)
                {
                    IsThumbnailPanelChecked = false;
                }

                //전체 표시
                if (processType != CommonFunc.PROCESS_TYPE.PROC_FULLPAGE)
                {
                    IsFullPagePanelChecked = false;
                }

                //2보기
                if (processType != CommonFunc.PROCESS_TYPE.PROC_TWOVIEW)
                {
                    IsTwoPagePanelChecked = false;
                }

                //배율에 맞춤
                if (processType != CommonFunc.PROCESS_TYPE.PROC_FITSCALE)
                {
                    IsFitToScalePanelChecked = false;
                }

                //폭에 맞춤
                if (processType != CommonFunc.PROCESS_TYPE.PROC_FITWIDTH)
                {
                    IsFitToWidthPanelChecked = false;
                }

                //전체에 맞춤
                if (processType != CommonFunc.PROCESS_TYPE.PROC_FITALL)
                {
                    IsFitToWholePanelChecked = false;
                }

                //빠른 필터 없음
                if (processType != CommonFunc.PROCESS_TYPE.PROC_FILTEROFF)
                {
                    IsFilterOffPanelChecked = false;
                }

                //multifeed 필터
                if (processType != CommonFunc.PROCESS_TYPE.PROC_MULTIFEED)
                {
                    IsMultifeedPanelChecked = false;
                }

                //AI 점검 필터
                if (processType != CommonFunc.PROCESS_TYPE.PROC_AIQC)
                {
                    IsAIQCPanelChecked = false;
                }

                //빈 페이지 필터
                if (processType != CommonFunc.PROCESS_TYPE.PROC_BLANKPAGE)
                {
                    IsBlankPagePanelChecked = false;
                }

                //標章검색 필터
                if (processType != CommonFunc.PROCESS_TYPE.PROC_MARKSEARCH)
                {
                    IsMarkViewPanelChecked = false;
                }

                //미처리 문서 필터
                if (processType != CommonFunc.PROCESS_TYPE.PROC_UNINDEX)
                {
                    IsUnindexedPanelChecked = false;
                }

                //보안 표시 (밝기 1로)
                if (processType != CommonFunc.PROCESS_TYPE.PROC_DISPLAYSHARP_1)
                {
                    // These three security-display panels are the same ones SetMultiStream
                    // unchecks when the buttons become unavailable.
                    IsDisplaySharp1PanelChecked = false;
                }

                //보안 표시 (투과경)
                if (processType != CommonFunc.PROCESS_TYPE.PROC_DISPLAYSHARP_2)
                {
                    IsDisplaySharp2PanelChecked = false;
                }

                //보안 표시 (산란경)
                if (processType != CommonFunc.PROCESS_TYPE.PROC_DISPLAYSHARP_3)
                {
                    IsDisplaySharp3PanelChecked = false;
                }

                //화일 출력
                if (processType != CommonFunc.PROCESS_TYPE.PROC_FILE)
                {
                    IsFilePanelChecked = false;
                }

                //인쇄
                if (processType != CommonFunc.PROCESS_TYPE.PROC_PRINT)
                {
                    // A failure in any setter stops the remaining blocks, leaving later panels
                    // unchanged; the exception is only logged.
                    IsPrintPanelChecked = false;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetStoryboardUnchecked.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 툴바 버튼 표시 여부 세리팅
        /// </summary>
        public void SetToolBarButtonVisibility()
        {
            // Refreshes the visibility of every toolbar group by calling one helper per group in a
            // fixed order.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // SetScanVisibility, SetRotateVisibility and SetEditVisibility catch their own
            // exceptions, so a failure inside them does not stop the later calls.
            try
            {
                // 스캔
                SetScanVisibility();

                // 회전
                SetRotateVisibility();

                // 교정
                SetEditVisibility();

                // 外面
                SetMarkVisibility();

                // 되돌리기/다시 실행
                SetUndoRedoVisibility();

                // 화면 전환
                SetDisplayModeVisibility();

                // 화면 조정
                SetFittoModeVisibility();

                // 빠른 필터
                SetFilterVisibility();

                // 보안 표시
                SetDisplaySharpVisibility();

                // 파일
                SetFileVisibility();
            }
            catch (Exception ex)
            {
                // Only exceptions that escape a helper reach this handler; any group after the
                // failing one keeps its previous visibility.
                LoggerPSC.Default.Error(string.Format("Failed to ScanTwoPageModelVisibility.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 스캔계열 툴바 버튼 표시 여부 세리팅
        /// </summary>
        private void SetScanVisibility()
        {
            // QC and index jobs use one set of scan visibility flags, and all other jobs use the
            // *ModeVisibility set. Within the chosen set, all five flags are cleared and then only
            // the one matching m_ScanMode is shown. The other set is not touched.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // QC 모드나 인덱스모드일 때
                if (GlobalVariablesModel.suspendJobBean.IsQCJobBean() == true
                    || GlobalVariablesModel.suspendJobBean.IsIndexJobBean())
                {
                    // 표시된 툴바 버튼 비표시로 변경
                    AddScanVisibility = false;
                    // In this branch the *ModeVisibility flags are not reset, so they keep
                    // whatever values an earlier call gave them.
                    AssistedAddScanVisibility = false;
                    ReplaceScanVisibility = false;
                    AssistedReplaceScanVisibility = false;
                    AfterScanCorrectionVisibility = false;

                    // 추가スキャン보조입력
                    if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ADDSCAN)
                    {
                        // An m_ScanMode outside the five listed values leaves all five buttons in
                        // this set hidden.
                        AddScanVisibility = true;
                    }
                    // 추가입력 스캔보조입력
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDADDSCAN)
                    {
                        AssistedAddScanVisibility = true;
                    }
                    // 다시 읽기スキャン모드
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.REPLACESCAN)
                    {
                        ReplaceScanVisibility = true;
                    }
                    // 추가입력 간단하게만스캔보조입력
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDREPLACESCAN)
                    {
                        AssistedReplaceScanVisibility = true;
                    }
                    // 보정 스캔스캔모드
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                    {
                        AfterScanCorrectionVisibility = true;
                    }
                }
                // QC 모드나 인덱스모드가 아닐 때
                else
                {
                    // 표시된 툴바 버튼 비표시로 변경
                    AddScanModeVisibility = false;
                    // In this branch the plain *Visibility flags are not reset, so they keep
                    // whatever values an earlier call gave them.
                    AssistedAddScanModeVisibility = false;
                    ReplaceScanModeVisibility = false;
                    AssistedReplaceScanModeVisibility = false;
                    AfterScanCorrectionModeVisibility = false;

                    // 추가スキャン보조입력
                    if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ADDSCAN)
                    {
                        // The same mode-to-button mapping as the QC/index branch, applied to the
                        // other set of flags.
                        AddScanModeVisibility = true;
                    }
                    // 추가입력 스캔보조입력
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDADDSCAN)
                    {
                        AssistedAddScanModeVisibility = true;
                    }
                    // 다시 읽기スキャン모드
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.REPLACESCAN)
                    {
                        ReplaceScanModeVisibility = true;
                    }
                    // 추가입력 간단하게만스캔보조입력
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.ASSISTEDREPLACESCAN)
                    {
                        AssistedReplaceScanModeVisibility = true;
                    }
                    // 보정 스캔스캔모드
                    else if (GlobalVariablesModel.m_ScanMode == Const.SCAN_MODE.AFTERSCANCORRECTION)
                    {
                        AfterScanCorrectionModeVisibility = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // If a setter throws midway, the flags already cleared stay hidden and no mode
                // button is shown.
                LoggerPSC.Default.Error(string.Format("Failed to SetScanVisibility.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 회전 계열 툴바 버튼 표시 여부 세리팅
        /// </summary>
        private void SetRotateVisibility()
        {
            // Shows exactly one rotate button matching m_RotateMode, after hiding all three first.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // 표시된 툴바 버튼 비표시로 변경
                Rotate90ModeVisibility = false;
                // Resetting first guarantees at most one rotate button is visible after the call.
                RotateNegative90ModeVisibility = false;
                Rotate180ModeVisibility = false;

                // 시계 방향으로 90도 회전
                if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATE90)
                {
                    Rotate90ModeVisibility = true;
                }
                // 반시계 방향으로 90도 회전
                else if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATENEGATIVE90)
                {
                    RotateNegative90ModeVisibility = true;
                }
                // 180°회전
                else if (GlobalVariablesModel.m_RotateMode == Const.EDITROTATE_MODE.ROTATE180)
                {
                    // A rotate mode other than these three leaves all rotate buttons hidden.
                    Rotate180ModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetRotateVisibility.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        /// <summary>
        /// 재리면계열 툴바 버튼 표시 여부 세리팅
        /// </summary>
        private void SetEditVisibility()
        {
            // Shows exactly one edit button for m_EditMode, after hiding all six first.
            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // 표시된 툴바 버튼 비표시로 변경
                DeleteModeVisibility = false;
                // Resetting first guarantees that only one edit button is visible after the call.
                CutModeVisibility = false;
                CopyModeVisibility = false;
                PasteModeVisibility = false;
                SplitDocModeVisibility = false;
                MergeDocModeVisibility = false;

                // 삭제
                if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.DELETE)
                {
                    DeleteModeVisibility = true;
                }
                // 자르기
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.CUT)
                {
                    CutModeVisibility = true;
                }
                // 붙여넣기
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.COPY)
                {
                    CopyModeVisibility = true;
                }
                // 붙이기
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.PASTE)
                {
                    PasteModeVisibility = true;
                }
                // 문서분할
                else if (GlobalVariablesModel.m_EditMode == Const.EDITDELETE_MODE.SPLITDOC)
                {
                    SplitDocModeVisibility = true;
                }
                // 문서일괄
                else
                {
                    // The final else has no condition. Any edit mode not matched above, including
                    // SPLITDOC's neighbours or unexpected values, shows the merge-document button,
                    // so one edit button is always visible.
                    MergeDocModeVisibility = true;
                }
            }
            catch (Exception ex)
            {
                // On failure only the log entry is written; buttons hidden before the exception
                // stay hidden.
                LoggerPSC.Default.Error(string.Format("Failed to SetEditVisibility.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanTwoPageViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
    }
}
