/*
 * Turns the scanned pages reported by ScanChannel into the thumbnail view, running as one ordered
 * pipeline driven by SetScanViewModel. SetScanningViewerList fills itemViewModel with the pages
 * that pass the current stream and filter check. ShowErrorMsg reports the disk-full or
 * folder-access flags. SetLineViewList splits the items into display lines grouped by separator,
 * and SetFrameData publishes the page counts. The steps share itemViewModel, linedItemsSource,
 * errorScanPageCount and the error flags, so their order matters. SetLineViewList also saves its
 * line-building cursors into fields, so later additions can keep appending lines.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Media;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.View.Controller;
using SPLiberationLib;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// スキャン画像ビュークラス
    /// </summary>
    public partial class ScanThumbnailViewModel : WorkspaceViewModel
    {
        #region Public
        /// <summary>
        /// Shows at most one message per call, and disk-full wins over folder access. Each flag is
        /// cleared after its message is shown, so the same condition is reported only once. Any
        /// exception is logged and swallowed.
        /// </summary>
        private void ShowErrorMsg()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            try
            {
                if (this.isOutOfDiskMemory)
                {
                    Utilities.Instance.SetPSCWindowOnFocus();
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    this.isOutOfDiskMemory = false;
                }
                else if (this.isFileHasAccess)
                {
                    Utilities.Instance.SetPSCWindowOnFocus();
                    Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFolderNoAccess, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    this.isFileHasAccess = false;
                }
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to ShowErrorMsg.ErrorCode:{0}", exp.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 画面描画をする
        /// </summary>
        /// <returns>trueの場合、画面描画する、falseの場合、画面描画しない</returns>
        private bool SetFrameData()
        {
            // Returns false only when itemViewModel is null. Exceptions, including WCF faults, are
            // logged or shown, and the method still returns true.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            try
            {
                // errorScanPageCount is reset here, after SetScanningViewerList and
                // SetLineViewList have read it. Calling this step earlier would hide error pages
                // from both of them.
                if (errorScanPageCount != 0)
                {
                    errorScanPageCount = 0;
                }
                if (this.itemViewModel == null)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
                    return false;
                }

                // マークの状態を設定する
                SetMarkState();
                // 枚数の設定
                this.PageNum = this.itemViewModel.Count;
                // セパレータ枚数の設定
                this.SeparateNum = ScanChannel.GetPageCount();
                // PageNum counts only the kept items, while SeparateNum is the raw page count from
                // ScanChannel. The two differ whenever pages were filtered out. The current item
                // list is then handed to dadController.
                if (this.dadController != null)
                {
                    this.dadController.itemsListThumbnail = this.itemViewModel;
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                Utilities.Instance.ShowScanErrorMessage(e.Detail);
                LoggerPSC.Default.Error(String.Format("Failed to SetFrameData.ErrorCode:{0}", e.Detail.ErrorCode));
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetFrameData.ErrorCode:{0}",exp.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// 画像一覧のデータを取得、設定する
        /// </summary>
        private bool SetScanningViewerList()
        {
            // Returns false in these cases: a kept page's temp file is missing, RefreshFilterMode
            // rejects the result, every page counts as an error, or a non-fault exception occurs.
            // A WCF fault shows a scan error and still returns true.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            try
            {
                // データ格納のリストを作る
                List<ScanThumbnailItemModel> list = new List<ScanThumbnailItemModel>();

                // 判断条件はグループ枚数
                SuspendJobBean.FILTER_MODE modelookfor = GlobalVariablesModel.m_FilterMode;

                // ページ数を一時変数に格納する
                int itemlength = ScanChannel.GetPageCount();

                // With zero pages the loop is skipped. If errorScanPageCount is 0, the check
                // further down sees 0 - 0 <= 0 and returns false.
                if (itemlength > 0)
                {
                    // iAllTotlaSec is one display total taken from WorkSpaceInstance and shared by
                    // every item. iTotlaSec is a 1-based running number that counts kept pages
                    // only.
                    int iAllTotlaSec = 0;
                    int iTotlaSec = 1;
                    int iPageIndex = 0;
                    ScanThumbnailItemModel scanThumbnailItemModel = new ScanThumbnailItemModel();
                    // The list is cleared before refilling, so rebuilding the view does not leave
                    // duplicate thumbnails.
                    if (this.itemViewModel != null)
                    {
                        this.itemViewModel.Clear();
                    }
                    iAllTotlaSec = WorkSpaceInstance.Instance.GetDisplaySharpPageCount();
                    // m_iMaxMultiStreamNum restarts at 1 and rises to the largest StreamCount over
                    // every page, including pages that are not kept. For example, stream counts 1,
                    // 2, 1 give 2.
                    m_iMaxMultiStreamNum = 1;

                    for (iPageIndex = 0; iPageIndex < itemlength; iPageIndex++)
                    {
                        // 抽出する
                        // MTKファイルのサムネイル設定
                        PageInfo scanPage = ScanChannel.GetPageInfo(iPageIndex);
                        // エラー時、画像は表示しない
                        m_iMaxMultiStreamNum = scanPage.StreamCount > m_iMaxMultiStreamNum ? scanPage.StreamCount : m_iMaxMultiStreamNum;
                        // A page is kept when its StreamCount equals m_iCurrentMultiStreamNumber
                        // and its Filtered flag is set. Other pages only feed
                        // m_iMaxMultiStreamNum.
                        if (scanPage == null ||
                            (scanPage != null &&
                            scanPage.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber &&
                            scanPage.Filtered))
                        {
                            // check is exist temp jpg file
                            if (!File.Exists(scanPage.TempFilePath))
                            {
                                LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                                return false;
                            }
                            scanThumbnailItemModel = new ScanThumbnailItemModel(scanPage.TempThumbnailFilePath);
                            scanThumbnailItemModel.iPageIndex = iPageIndex;
                            scanThumbnailItemModel.bmiImage = null; // 実行環境とフレーム工程で
                            scanThumbnailItemModel.index = iPageIndex;
                            scanThumbnailItemModel.documentImageName = String.Empty;
                            // documentImageName becomes the separator index padded to four digits,
                            // so 7 gives "0007" and 1234 gives "1234". SetLineViewList uses this
                            // string as the group key and parses it back with int.Parse.
                            if (scanPage.SeparatorIndex >= 1000)
                            {
                                scanThumbnailItemModel.documentImageName += scanPage.SeparatorIndex;
                            }
                            else
                            {
                                scanThumbnailItemModel.documentImageName += scanPage.SeparatorIndex.ToString().PadLeft(4, '0');
                            }
                            scanThumbnailItemModel.multiStreamNum = scanPage.StreamCount;
                            scanThumbnailItemModel.ResolutionX = scanPage.ResolutionX.ToString();
                            scanThumbnailItemModel.ResolutionY = scanPage.ResolutionY.ToString();
                            scanThumbnailItemModel.TwoSidesFlag = true;
                            scanThumbnailItemModel.DepthVal = scanPage.BitCount.ToString();
                            // Only 1-bit pages get special rendering: high-quality scaling when
                            // the grayscale setting is on, aliased edges otherwise. Other bit
                            // depths keep the item model's defaults.
                            if (scanPage.BitCount == 1)
                            {
                                // グレーのため、高品質で表示
                                if (GlobalVariablesModel.settings.m_bIsGrayScale)
                                {
                                    scanThumbnailItemModel.ScaleMode = BitmapScalingMode.HighQuality;
                                }
                                else
                                {
                                    scanThumbnailItemModel.EdgeMode = EdgeMode.Aliased;
                                }
                            }
                            // The post-increment numbers kept pages 1, 2, 3 and so on. Skipped
                            // pages use no number, so pageNo can differ from iPageIndex + 1.
                            scanThumbnailItemModel.pageNo = (iTotlaSec++).ToString();
                            scanThumbnailItemModel.TotalpageNo = iAllTotlaSec.ToString();
                            scanThumbnailItemModel.PageSide = scanPage.PageSide + "";
                            ScanThumbnailItemViewModel scanThumbnailItemViewModel = new ScanThumbnailItemViewModel();
                            // setOrientation rotates the item view model before SetVM attaches the
                            // model to it.
                            setOrientation(scanThumbnailItemViewModel, scanPage);
                            // Width and height are swapped for 90 and 270 degrees so the size
                            // matches the rotated image. A 2480x3508 page at 90 degrees is shown
                            // as width 3508 and height 2480.
                            if (scanPage.Orientation == PageInfo.ORIENTATION.ORIENTATION_270 ||
                                scanPage.Orientation == PageInfo.ORIENTATION.ORIENTATION_90)
                            {
                                scanThumbnailItemModel.WidthVal = scanPage.Height.ToString();
                                scanThumbnailItemModel.HeightVal = scanPage.Width.ToString();
                            }
                            else
                            {
                                scanThumbnailItemModel.WidthVal = scanPage.Width.ToString();
                                scanThumbnailItemModel.HeightVal = scanPage.Height.ToString();
                            }
                            // SetVM runs only after every field of the model is filled in.
                            scanThumbnailItemViewModel.SetVM(scanThumbnailItemModel);
                            // セパレート紙なし設定
                            if (GlobalVariablesModel.documentTypeBean.m_bScanDisplayPages == false)
                            {
                                scanThumbnailItemViewModel.isChecked = false;
                            }
                            itemViewModel.Add(scanThumbnailItemViewModel);
                        }
                    }
                    //m_FilterModeを更新する
                    if (false == RefreshFilterMode())
                    {
                        //ファイルにアクセスしない、ウィンドウスを閉める
                        LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                        return false;
                    }
                }

                if (itemlength - errorScanPageCount <= 0)
                {
                    LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return false;
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.SCAN);
                LoggerPSC.Default.Error(String.Format("Failed to SetThumbnailScanningViewerList.ErrorCode:{0}", e.Detail.ErrorCode));
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SetThumbnailScanningViewerList.ErrorCode:{0}",exp.Message));
                return false;
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// 画像一覧のデータを取得、設定する
        /// </summary>
        public bool SetLineViewList()
        {
            // Packs itemViewModel into lines of up to UnitCount items, starting a new line
            // whenever documentImageName changes. For example, with UnitCount 3 and items a, b, c,
            // d named "0001" and e named "0002", the lines are [a,b,c], [d] with GroupEnd, and
            // [e]. The first line of each group gets GroupStart and DocumentPages, here 4 and 1.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));

            int iLoopCount =0;
            int iShowUnitCount =0;
            int iTatalCount= 0;
            string strLastGroup = null;
            int iLineIndex = -1;
            ScanThumbnailLineViewModel SingleLine = null;
            // データを格納する

            try
            {
                iTatalCount = ScanChannel.GetPageCount();

                if (this.itemViewModel != null)
                {
                    if (this.linedItemsSource == null)
                    {
                        this.linedItemsSource = new ObservableCollection<ScanThumbnailLineViewModel>();
                    }
                    this.linedItemsSource.Clear();

                    foreach (var item in itemViewModel)
                    {
                        // While error pages are counted, each item's TotalPage is overwritten with
                        // the raw ScanChannel page count.
                        if (errorScanPageCount != 0)
                        {
                            item.TotalPage = iTatalCount.ToString();
                        }
                        // The line still being filled is marked as its group's end. The unit
                        // counter is reset to 0 so the next test starts a new line for the new
                        // group.
                        if (SingleLine != null && strLastGroup != null && strLastGroup != item.documentImageName)
                        {
                            SingleLine.GroupEnd = true;
                            iShowUnitCount = 0;
                        }

                        // A new line starts when the counter reaches a multiple of UnitCount or
                        // was just reset. The previous line is added to the collection only at
                        // that point.
                        if (iShowUnitCount % UnitCount == 0)
                        {
                            if (SingleLine != null)
                            {
                                this.linedItemsSource.Add(SingleLine);
                            }
                            SingleLine = new ScanThumbnailLineViewModel(iLoopCount, item);
                            iLineIndex++;
                            item.LineIndex = iLineIndex;
                            // This is an assignment inside the if. GroupStart gets the result of
                            // the comparison, and the branch runs only when the item opens a new
                            // group.
                            if (SingleLine.GroupStart = strLastGroup == null || strLastGroup != item.documentImageName)
                            {
                                if (strLastGroup != null)
                                {
                                    // Separator numbers are parsed from the padded names, with 0
                                    // standing in for the previous separator before the first
                                    // group. createEmptySeparator gets the line index, last group
                                    // and unit counter by ref, so it can advance them.
                                    createEmptySeparator(int.Parse(strLastGroup), int.Parse(item.documentImageName), ref iLineIndex, ref strLastGroup, ref iShowUnitCount);
                                }
                                else
                                {
                                    createEmptySeparator(0, int.Parse(item.documentImageName), ref iLineIndex, ref strLastGroup, ref iShowUnitCount);
                                }
                                // ドキュメントページ数
                                string strDocName = item.documentImageName;
                                int iDocPages = 1;
                                // Counts the run of directly following items with the same name.
                                // Only the contiguous run counts: names 0001, 0001, 0002, 0001
                                // give 2 for the first group.
                                for (int j = iLoopCount + 1; j < itemViewModel.Count; j++)
                                {
                                    if (strDocName != itemViewModel[j].documentImageName)
                                        break;
                                    iDocPages++;
                                }
                                SingleLine.DocumentPages = iDocPages;
                            }
                        }
                        // 最初の行
                        item.LineIndex = iLineIndex;
                        // LineIndex was already set when the line was created; it is set again
                        // here so items added to an existing line also get the current index.
                        SingleLine.ItemsSource.Add(item);
                        strLastGroup = item.documentImageName;
                        iShowUnitCount++;
                        iLoopCount++;
                    }
                    
                }
                // The last line is added after the loop, and a trailing separator is requested
                // with -1 as the next separator. If that call returns a line, it becomes the saved
                // SingleLine.
                if (SingleLine != null)
                {
                    this.linedItemsSource.Add(SingleLine);
                    ScanThumbnailLineViewModel lineVM = createEmptySeparator(int.Parse(strLastGroup), -1, ref iLineIndex, ref strLastGroup, ref iShowUnitCount);
                    if (lineVM != null)
                    {
                        SingleLine = lineVM;
                    }
                    // ScroolバーをAdd新しいアイテム時スクロールバー更新必要
                    // keep index to be used in other OPE777
                    this.iLineIndex = iLineIndex;
                    this.iloopCnt = iLoopCount;
                    this.iUnitCnt = iShowUnitCount;
                    this.strLastGroup = strLastGroup;
                    this.SingleLine = SingleLine;
                    this.LastSingleLine = null;
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                Utilities.Instance.ShowScanErrorMessage(e.Detail, CommonFunc.PROCESS_TYPE.SCAN);
                LoggerPSC.Default.Error(String.Format("Failed to setThumbnailLineViewList.ErrorCode:{0}", e.Detail.ErrorCode));
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to setThumbnailLineViewList.ErrorCode:{0}",exp.Message));
                return false;
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// 段別サムネイルViewを設定する
        /// </summary>
        public bool SetScanViewModel()
        {
            // Runs InitViewModel, SetScanningViewerList, ShowErrorMsg, SetLineViewList and
            // SetFrameData in that order and stops at the first false. Only a failed first step or
            // an exception releases thumbnail memory and restores the job. Failures in the later
            // steps return false without restoring.
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            try
            {
                // 初期化
                InitViewModel();

                // ViewModelを設定する
                bool bRet = SetScanningViewerList();
                if (!bRet)
                {
                    Utilities.Instance.SetPSCWindowOnFocus();
                    // Here the folder-access check comes before disk-full, the reverse of
                    // ShowErrorMsg, and only the disk-full flag is cleared.
                    if (this.isFileHasAccess)
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgFolderNoAccess, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                    }
                    else if (this.isOutOfDiskMemory)
                    {
                        Utilities.Instance.PSCMessageBox(Properties.Strings.MsgThumnailDiskFull, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        this.isOutOfDiskMemory = false;
                    }

                    // サムネイルに関するメモリを開放
                    ReleaseMemory();

                    // リストア
                    WorkSpaceInstance.Instance.RestoreJob(false);
                    LoggerPSC.Default.Error("Failed to SetThumbnailViewModel.");
                    return false;
                }

                // On success, flags raised during the build are still reported without stopping
                // the pipeline.
                ShowErrorMsg();

                bRet = SetLineViewList();
                if (!bRet)
                {
                    return false;
                }

                // 画面再描画
                bRet = SetFrameData();
                if (!bRet)
                {
                    return false;
                }

                return true;
            }
            catch (Exception exp)
            {
                // Any unexpected exception shows the generic edit-job error, then releases memory
                // and restores the job the same way the failure branch does.
                Utilities.Instance.SetPSCWindowOnFocus();

                // 共通メッセージを取得
                string strMessage = string.Format(Properties.Strings.MsgUnexpectedError, Properties.Strings.MsgFailedToEditJob);
                Utilities.Instance.PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);

                // サムネイルに関するメモリを開放
                ReleaseMemory();

                // リストア
                WorkSpaceInstance.Instance.RestoreJob(false);

                LoggerPSC.Default.Error(String.Format("Failed to SetThumbnailViewModel.{0}",exp.Message));
                return false;
            }
            finally
            {
                // The end trace is logged on every exit path, including the early returns.
                LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Syncs the global filter mode with page 0's Filter value, then updates the filter
        /// visibility. Returns false only when the filter is off and no item was kept. When a
        /// filter is on and nothing matched, it shows the no-result text instead. Exceptions are
        /// logged, and the method returns true.
        /// </summary>
        private bool RefreshFilterMode()
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            try
            {
                ScanViewMainTextVisibility = false;
                PageInfo scanPage = ScanChannel.GetPageInfo(0);
                //前のフィルターからページを再度スキャンすると、
                //m_FilterModeは前のフィルターのままになり、フィルターのページが表示されなくなりました
                //GetPageInfoから得られたのscanPage.Filterに同期させると、何も表示しなくても問題出ていない
                GlobalVariablesModel.m_FilterMode = Utilities.ConvertFilterKind2Mode(scanPage.Filter);
                SetFilterVisibility();
                //フォルダThumbnailModeの時、Thumbnailのページ数は0以下なら、ファイルにアクセスできないと見なす
                if (GlobalVariablesModel.m_FilterMode == SuspendJobBean.FILTER_MODE.FILTEROFF)
                {
                    // With the filter off, an empty list is treated as no access to the files, and
                    // the caller aborts the view.
                    if (itemViewModel == null || itemViewModel.Count <= 0)
                    {
                        return false;
                    }
                }
                //フォルダで選択した以外のページ、「サムネイルError」のページ枚数が0枚なら、画面上枚数表示領域にその情報を出す
                if (GlobalVariablesModel.m_FilterMode != SuspendJobBean.FILTER_MODE.FILTEROFF && itemViewModel != null && itemViewModel.Count <= 0)
                {
                    ScanViewMainTextVisibility = true;
                    ScanViewMainText = Properties.Strings.StrNoFilterResult;
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                Utilities.Instance.ShowScanErrorMessage(e.Detail);
                LoggerPSC.Default.Error(String.Format("Failed to CheckPathExist.ErrorCode:{0}", e.Message));
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SelectNewImage.ErrorCode:{0}",exp.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
            }
            return true;
        }
        #endregion
        #region Private

        /// <summary>
        /// Selects items whose IndexItem falls in [iIndexInsert, iIndexInsert + iChangedCount). For
        /// insert 5 and count 2 that is 5 and 6. The loop stops at the first IndexItem of 7 or
        /// more, so it relies on ascending IndexItem order.
        /// </summary>
        private void SelectNewImage(int iIndexInsert, int iChangedCount)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            // 人工に入っているページを選択する
            try
            {
                List<ScanThumbnailItemViewModel> selectedVmList = new List<ScanThumbnailItemViewModel>();
                foreach (var item in itemViewModel)
                {
                    if (item.IndexItem >= iIndexInsert && item.IndexItem < iIndexInsert + iChangedCount)
                    {
                        // The selected entry is the one at PageVal - 1, reached through the
                        // 1-based page number. After the loop, the shift-select anchor and the
                        // focus index hold the last match.
                        itemViewModel[int.Parse(item.PageVal) - 1].isChecked = true;
                        selectedVmList.Add(itemViewModel[int.Parse(item.PageVal) - 1]);
                        shiftSelectFirstIndex = (int.Parse(item.PageVal) - 1);
                        m_iScanItemFocusedIndex = (int.Parse(item.PageVal) - 1);
                    }
                    if (item.IndexItem >= iIndexInsert + iChangedCount)
                        break;
                }
                // The collected items are passed as checked (flag 1), with false for both boolean
                // arguments.
                CountCheckedDocuments(1, false, false, selectedVmList);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to SelectNewImage.ErrorCode:{0}",exp.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
        }

        private void setOrientation(ScanThumbnailItemViewModel vm, PageInfo pageInfo)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            double rotateAngle = 0;
            try
            {
                // Maps 270 degrees to +90, 90 degrees to -90 and 180 to 180. ORIENTATION_0, and
                // any value not listed, leaves the angle at 0, so no rotation is applied.
                switch (pageInfo.Orientation)
                {
                    case PageInfo.ORIENTATION.ORIENTATION_0:
                        rotateAngle = 0;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_270:
                        rotateAngle = 90;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_90:
                        rotateAngle = -90;
                        break;
                    case PageInfo.ORIENTATION.ORIENTATION_180:
                        rotateAngle = 180;
                        break;
                }
                if (rotateAngle != 0)
                {
                    vm.operationRotate(rotateAngle);
                }
            }
            catch (FaultException<PSCProcException> e)
            {
                Utilities.Instance.ShowScanErrorMessage(e.Detail);
                LoggerPSC.Default.Error(String.Format("Failed to CheckPathExist.ErrorCode:{0}", e.Message));
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to setOrientation.ErrorCode:{0}",exp.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 選択する
        /// </summary>
        /// <param name="iCheckedFlag">1:選択する -1:選択しない</param>
        /// <param name="bGroupCheckedFlag">true:グループを選択する false:グループを選択しない</param>
        public void CountCheckedDocuments(int iCheckedFlag, bool bGroupCheckedFlag)
        {
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:Start",MethodBase.GetCurrentMethod()));
            try
            {
                // Forwards to the four-argument overload with true as its second argument and a
                // null item list. That overload does the counting.
                CountCheckedDocuments(iCheckedFlag, true, bGroupCheckedFlag, null);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CountCheckedDocuments.ErrorCode:{0}",exp.Message));
            }
            LoggerPSC.Default.Debug(String.Format("ScanThumbnailViewModel.cs {0}:End",MethodBase.GetCurrentMethod()));
        }

        #endregion
    }
}
