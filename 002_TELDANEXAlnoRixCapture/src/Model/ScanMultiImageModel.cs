/*
 * Loads page images of the current scan job for display, one page at a time, using the scan
 * channel from CommunicationTool's process 0 for page counts, page information and each page's
 * temporary file path. The navigation methods walk the job's pages but count only pages that are
 * Filtered and whose StreamCount equals GlobalVariablesModel.m_iCurrentMultiStreamNumber. The
 * chosen page index becomes SelectedIndexInScanJob, its workspace index becomes SelectedIndex, and
 * its image replaces the contents of SourcePaths. GetImageDataFromScan builds each BitmapImage,
 * with InitBitmapImage applying rotation, reduced decoding and a memory check, and also hands the
 * image to ViewImageInstance. The navigation and loading methods log failures instead of
 * rethrowing them.
 */
namespace TELDANEX.AlnoRix.Capture.Model
{
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using TELDANEX.AlnoRix.Capture.Util;
    using static TELDANEX.AlnoRix.Capture.Util.Const;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Media.Imaging;

    public class ScanMultiImageModel
    {
         #region ----- プロパティ・フィールド -----
        private int _selectedIndex;

        private int _selectedIndexInScanJob;

        /// <summary>
        /// スキャンチャネルプロパティ
        /// </summary>
        private TELDANEX.AlnoRix.Capture.Proc.Interface.IScan ScanChannel
        {
            get
            {
                // The channel is fetched again on every access, so each page query goes through
                // GetProc(0).GetScanChannel(true), and no channel reference is kept in this class.
                return CommunicationTool.Instance.GetProc(0).GetScanChannel(true);
            }
        }

        /// <summary>
        /// ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 画像の高さ
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// 画像の幅
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 画像の倍率
        /// </summary>
        public double documentRatio { get; set; }

        /// <summary>
        /// 画像のSRC。画像をロードするときに参照
        /// </summary>
        public List<BitmapImage> SourcePaths { get; set; }

        /// <summary>
        /// ローカル画像保存Folderのパス
        /// </summary>
        public string m_strLocalImageFolderPath { get; set; }

        /// <summary>
        /// In the navigation methods this is derived from the scan-job index through
        /// WorkSpaceInstance.GetCurrentIndex, while SelectedIndexInScanJob holds the raw page index
        /// within the job. Neither setter has side effects.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                this._selectedIndex = value;
            }
        }

        public int SelectedIndexInScanJob
        {
            get
            {
                return _selectedIndexInScanJob;
            }
            set
            {
                this._selectedIndexInScanJob = value;
            }
        }
        #endregion

        #region ----- 公開メソッド -----
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScanMultiImageModel()
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                this.SourcePaths = new List<BitmapImage>();
                // A ratio of 1 means images decode at full pixel size until InitBitmapImage raises
                // it.
                documentRatio = 1;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanMultiImageModel.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 先頭又は最後のページ画像位置移動
        /// </summary>
        /// <param name="iCurrentIndexInScanJob">現状態</param>
        /// <param name="bPrevious">先頭か最後か</param>
        public void MIMoveToHeadOrTailImageSourcePath(int iCurrentIndexInScanJob, bool bPrevious)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            int preFirstIndex = -1;
            int firstIndex = -1;
            int secondIndex = -1;
            try
            {
                // The page count is read once, so the walk covers only the pages that exist at
                // this moment.
                int PageCount = ScanChannel.GetPageCount();
                // When bPrevious is true, the walk goes forward from page 0 to find the first
                // matching page (the head). When it is false, the walk goes backward from the last
                // page to find the last matching page (the tail). iCurrentIndexInScanJob is not
                // read.
                if (bPrevious)
                {
                    int forBegin = 0;             // 正方向for開始
                    int iCountBitamp = 0;         // 読み込み対象をカウント
                    for (int forIndex = forBegin; forIndex <= PageCount - 1; forIndex++)
                    {
                        if (forIndex <= PageCount - 1)
                        {
                            PageInfo pageInfo = null;
                            pageInfo = this.ScanChannel.GetPageInfo(forIndex);
                            // A page counts only when it is Filtered and belongs to the current
                            // stream. For example, with pages 0 to 3 where only 1 and 3 match, the
                            // forward walk selects 1 and records 3 as secondIndex.
                            if (pageInfo != null && pageInfo.Filtered)
                            {
                                if (pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                                {
                                    iCountBitamp++;
                                    // The first match sets both selection indices at once; the
                                    // walk then continues only to look for a second match.
                                    if (iCountBitamp == 1)
                                    {
                                        SelectedIndexInScanJob = forIndex;
                                        SelectedIndex = WorkSpaceInstance.Instance.GetCurrentIndex(forIndex);
                                        firstIndex = forIndex;
                                    }
                                    if (iCountBitamp == 2 )
                                    {
                                        secondIndex = forIndex;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    int forBegin = PageCount - 1;       // 逆方向for開始
                    int iCountBitamp = 0;         // 読み込み対象をカウント
                    for (int forIndex = forBegin; forIndex >= 0; forIndex--)
                    {
                        if (forIndex >= 0)
                        {
                            PageInfo pageInfo = null;
                            pageInfo = this.ScanChannel.GetPageInfo(forIndex);
                            if (pageInfo != null && pageInfo.Filtered)
                            {
                                if (pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                                {
                                    iCountBitamp++;
                                    if (iCountBitamp == 1)
                                    {
                                        SelectedIndexInScanJob = forIndex;
                                        SelectedIndex = WorkSpaceInstance.Instance.GetCurrentIndex(forIndex);
                                        firstIndex = forIndex;
                                    }
                                    if (iCountBitamp == 2)
                                    {
                                        // In the backward walk the second match is the page before
                                        // the tail, stored in preFirstIndex instead of
                                        // secondIndex.
                                        preFirstIndex = forIndex;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // SourcePaths is cleared before the check below, so when fewer than two matches
                // exist the list is left empty.
                this.SourcePaths.Clear();
                // An image is loaded only when at least two matching pages exist. With a single
                // matching page the selection indices are still updated but SourcePaths stays
                // empty. For example, if only page 2 matches, firstIndex is 2 and the other index
                // stays -1, so the condition is false.
                if (preFirstIndex >= 0 && firstIndex >= 0 || firstIndex >= 0 && secondIndex >= 0)
                {
                    // Both directions load the selected page, firstIndex.
                    if (bPrevious)
                    {
                        this.SourcePaths.Add(this.GetImageDataFromScan(firstIndex));
                    }
                    else
                    {
                        this.SourcePaths.Add(this.GetImageDataFromScan(firstIndex));
                    }
                }
            }
            catch (FaultException<PSCProcException> pscEx)
            {
                Utilities.Instance.ShowScanErrorMessage(pscEx.Detail);
                LoggerPSC.Default.Error(string.Format("Failed to MIMoveToHeadOrTailImageSourcePath.ErrorCode:{0}", pscEx.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("MIMoveToHeadOrTailImageSourcePath:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定ページ画像位置移動
        /// </summary>
        /// <param name="iCurrentIndexInScanJob">現状態</param>
        /// <param name="iPageNumber">指定ページ</param>
        /// <param name="bPrevious">先頭か最後か</param>
        public void MIMoveToInputPageSourcePath(int iCurrentIndexInScanJob, int iPageNumber, bool bPrevious)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                int PageCount = ScanChannel.GetPageCount();
                // Clearing first means that an iPageNumber matching no page leaves SourcePaths
                // empty while the previous selection indices stay unchanged.
                this.SourcePaths.Clear();

                // In the forward search, iPageNumber is a 1-based position among matching pages.
                // For example, with matching pages at job indices 0, 2 and 5, iPageNumber 2
                // selects index 2.
                if (bPrevious)
                {
                    int forBegin = 0;             // 正方向for開始
                    int iCount = 0;               // 読み込み対象をカウント
                    for (int index = forBegin; index <= PageCount - 1; index++)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = this.ScanChannel.GetPageInfo(index);
                        if (pageInfo != null && pageInfo.Filtered)
                        {
                            if (pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                            {
                                iCount++;
                                if (iCount == iPageNumber)
                                {
                                    // getPreviousIndex and getNextIndex each rescan the job from
                                    // this page, but the loaded image does not depend on their
                                    // results, since both branches add currIndex.
                                    int preIndex = getPreviousIndex(index);
                                    int currIndex = index;
                                    int nextIndex = getNextIndex(index);
                                    if (preIndex >= 0)
                                    {
                                        this.SourcePaths.Add(this.GetImageDataFromScan(currIndex));
                                    }
                                    else
                                    {
                                        this.SourcePaths.Add(this.GetImageDataFromScan(currIndex));
                                    }
                                    SelectedIndexInScanJob = index;
                                    SelectedIndex = WorkSpaceInstance.Instance.GetCurrentIndex(index);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    int forBegin = PageCount - 1;        // 逆方向for開始
                    int iCount = 0;               // 読み込み対象をカウント
                    int forSecondCnt = 0;            // もう一つイメージチェック用
                    for (int forIndex = forBegin; forIndex >= 0; forIndex--)
                    {
                        PageInfo pageInfo = null;
                        pageInfo = this.ScanChannel.GetPageInfo(forIndex);
                        if (pageInfo != null && pageInfo.Filtered)
                        {
                            if (pageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                            {
                                // The backward search numbers matching pages from the end: the
                                // k-th match seen (k from 0) gets position
                                // m_iDisplaySharpTotalCount minus k. For example, with a total of
                                // 3 and matches at 0, 2 and 5, index 5 is position 3, index 2 is 2
                                // and index 0 is 1.
                                forSecondCnt = GlobalVariablesModel.m_iDisplaySharpTotalCount - iCount;
                                if (forSecondCnt == iPageNumber)
                                {
                                    int preIndex = getPreviousIndex(forIndex);
                                    int currIndex = forIndex;
                                    int nextIndex = getNextIndex(forIndex);
                                    if (nextIndex >= 0)
                                    {
                                        this.SourcePaths.Add(this.GetImageDataFromScan(currIndex));
                                    }
                                    else
                                    {
                                        this.SourcePaths.Add(this.GetImageDataFromScan(currIndex));
                                    }
                                    SelectedIndexInScanJob = forIndex;
                                    SelectedIndex = WorkSpaceInstance.Instance.GetCurrentIndex(forIndex);
                                    break;
                                }
                                // iCount grows only after the comparison, so the last matching
                                // page is compared against the full total.
                                iCount++;
                            }
                        }
                    }
                }

            }
            catch (FaultException<PSCProcException> pscEx)
            {
                Utilities.Instance.ShowScanErrorMessage(pscEx.Detail);
                LoggerPSC.Default.Error(string.Format("Failed to MIMoveToInputPageSourcePath.ErrorCode:{0}", pscEx.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("MIMoveToInputPageSourcePath:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 1つ前の S/Didx を取得する(掲載面は除く)
        /// </summary>
        /// <param name="iCurrIndex"></param>
        /// <returns></returns>
        public int getPreviousIndex(int iCurrIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The value -1 means no earlier matching page was found, which also happens when
            // iCurrIndex is 0 or less or when a scan call fails.
            int iPreviousIndex = -1;

            try
            {
                // The loop walks backward from the page just before iCurrIndex and stops at the
                // nearest Filtered page in the current stream. For example, iCurrIndex 5 with
                // matches at 1 and 3 returns 3.
                for (int iPreIndex = iCurrIndex - 1; iPreIndex >= 0; iPreIndex--)
                {
                    PageInfo currPageInfo = null;
                    currPageInfo = this.ScanChannel.GetPageInfo(iPreIndex);
                    if (currPageInfo != null && currPageInfo.Filtered)
                    {
                        if (currPageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iPreviousIndex = iPreIndex;
                            break;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> pscEx)
            {
                Utilities.Instance.ShowScanErrorMessage(pscEx.Detail);
                LoggerPSC.Default.Error(string.Format("Failed to getPreviousIndex.ErrorCode:{0}", pscEx.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("getPreviousIndex:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iPreviousIndex;
        }

        /// <summary>
        /// １つ先の S/Didxを取得する(掲載面は除く)
        /// </summary>
        /// <param name="iCurrIndex"></param>
        /// <returns></returns>
        public int getNextIndex(int iCurrIndex)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // The value -1 means no later matching page was found, which also happens when
            // iCurrIndex is the last page or when a scan call fails.
            int iNextIndex = -1;

            try
            {
                // The page count is read on each call, and the search runs from iCurrIndex + 1 up
                // to the last page. For example, iCurrIndex 1 with matches at 3 and 4 returns 3.
                int iAllPage = ScanChannel.GetPageCount();
                for (int iNextPage = iCurrIndex + 1; iNextPage <= iAllPage - 1; iNextPage++)
                {
                    PageInfo currPageInfo = null;
                    currPageInfo = this.ScanChannel.GetPageInfo(iNextPage);
                    if (currPageInfo != null && currPageInfo.Filtered)
                    {
                        if (currPageInfo.StreamCount == GlobalVariablesModel.m_iCurrentMultiStreamNumber)
                        {
                            iNextIndex = iNextPage;
                            break;
                        }
                    }
                }
            }
            catch (FaultException<PSCProcException> pscEx)
            {
                Utilities.Instance.ShowScanErrorMessage(pscEx.Detail);
                LoggerPSC.Default.Error(string.Format("Failed to getNextIndex.ErrorCode:{0}", pscEx.Message));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("getNextIndex:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return iNextIndex;
        }
        #endregion

        #region ----- 共通公開メソッド -----
        /// <summary>
        /// 状態変化で、源画像の位置設定を行う。
        /// </summary>
        /// <param name="tmpImageSource"></param>
        public void SetSourcePath(ConfigImage tmpImageSource)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                this.SourcePaths.Clear();
                // The page index comes from GetDocumentProfileImageIndex. Unlike
                // SetMultiSourcePath, this leaves both selection indices unchanged.
                this.SourcePaths.Add(this.GetImageDataFromScan(Util.Utilities.Instance.GetDocumentProfileImageIndex(tmpImageSource)));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to SetSourcePath.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
        #region ----- 共通プライベートメソッド -----
        /// <summary>
        /// 画像のイメージを取得する。
        /// </summary>
        /// <param name="iPageIndex"></param>
        /// <returns></returns>
        public BitmapImage GetImageDataFromScan(int iPageIndex, PageInfo pageInfo = null, bool bScanDispalyPage = false, bool bRightImage = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            BitmapImage bmImage = null;
            try
            {
                // For a negative iPageIndex nothing is loaded and null is returned, and
                // documentRatio and ViewImageInstance are left untouched.
                if (iPageIndex >= 0)
                {
                    // A caller that already holds the PageInfo can pass it in to avoid another
                    // query to the scan channel.
                    if (pageInfo == null)
                    {
                        pageInfo = this.ScanChannel.GetPageInfo(iPageIndex);
                    }

                    // The ratio is reset before each load so InitBitmapImage starts from full
                    // size. Without the reset, a previous page's ratio would shrink this page too.
                    documentRatio = 1;
                    bmImage = new BitmapImage();
                    bmImage.BeginInit();
                    // OnLoad decodes the whole file during EndInit, and IgnoreImageCache forces a
                    // fresh read even when the same path was loaded before.
                    bmImage.CacheOption = BitmapCacheOption.OnLoad;
                    bmImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    bmImage.UriSource = new Uri(pageInfo.TempFilePath);
                    // InitBitmapImage must run between BeginInit and EndInit, because Rotation and
                    // the decode sizes take effect only during initialization. Its memory check
                    // also runs before the decode in EndInit. Its return value is not used here.
                    InitBitmapImage(bmImage, pageInfo, bScanDispalyPage);
                    bmImage.EndInit();

                    // bRightImage chooses which ViewImageInstance setter receives the image.
                    if (bRightImage)
                    {
                        ViewImageInstance.setImageRight(bmImage);
                    }
                    else
                    {
                        ViewImageInstance.setImage(bmImage);
                    }
                    // Freezing happens after the image is handed to ViewImageInstance, so that
                    // same object becomes read-only and usable across threads.
                    if (bmImage.CanFreeze)
                    {
                        bmImage.Freeze();
                    }
                }
            }
            catch (System.InsufficientMemoryException emf)
            {
                LoggerPSC.Default.Error(string.Format("Request memory failed {0}", emf.Message));
                if (!bScanDispalyPage)
                {
                    System.Windows.Application.Current.MainWindow.Dispatcher.BeginInvoke(
                     System.Windows.Threading.DispatcherPriority.Background,
                         new Action(() =>
                         {
                             Utilities.Instance.PSCMessageBox(Properties.Strings.MsgLoadImageOutOfMemory,
                                 MESSAGE_TYPE.ERROR,
                                     MessageBoxButton.YesNo);
                         })
                     );
                }
                bmImage = new BitmapImage();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Get Image data failed {0}", ex.Message));
                // Any other failure also yields an empty BitmapImage instead of a partly
                // configured one.
                bmImage = new BitmapImage();
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bmImage;
        }

        public BitmapImage InitBitmapImage(BitmapImage bmiImage, PageInfo pageInfo = null, bool bScanDispalyPage = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // 画像の回転方向
                System.Windows.Media.Imaging.Rotation selectRotation = System.Windows.Media.Imaging.Rotation.Rotate0;
                // The page orientation maps to the matching WPF rotation, and any other value
                // keeps Rotate0.
                if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_90)
                {
                    selectRotation = System.Windows.Media.Imaging.Rotation.Rotate90;
                }
                else if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_180)
                {
                    selectRotation = System.Windows.Media.Imaging.Rotation.Rotate180;
                }
                else if (pageInfo.Orientation == PageInfo.ORIENTATION.ORIENTATION_270)
                {
                    selectRotation = System.Windows.Media.Imaging.Rotation.Rotate270;
                }
                bmiImage.Rotation = selectRotation;

                // 画像の解像度
                int documentSize = 0;
                // The longer side in pixels decides whether the page counts as large.
                documentSize = pageInfo.Width > pageInfo.Height ? pageInfo.Width : pageInfo.Height;
                // There are three cases. If the long side exceeds 16.5 × ResolutionX pixels and
                // ResolutionX is above 150, decoding uses 150. Otherwise, if both resolutions are
                // above 400, decoding uses 400. Otherwise ResolutionX is kept. For example, at 300
                // with a long side of 6000 pixels, 6000 > 4950, so documentRatio becomes 2.
                if (documentSize > 16.5 * pageInfo.ResolutionX && pageInfo.ResolutionX > 150)
                {
                    documentRatio = (double)pageInfo.ResolutionX / 150;
                    // m_dCurrentImageDpi is shared global state holding the effective resolution
                    // after any scaling.
                    GlobalVariablesModel.MFIELD.m_dCurrentImageDpi = 150;
                }
                else if (pageInfo.ResolutionX > 400 && pageInfo.ResolutionY > 400)
                {
                    documentRatio = (double)pageInfo.ResolutionX / 400;
                    GlobalVariablesModel.MFIELD.m_dCurrentImageDpi = 400;
                }
                else
                {
                    GlobalVariablesModel.MFIELD.m_dCurrentImageDpi = pageInfo.ResolutionX;
                }
                // Both sizes are divided by the ratio and truncated. For example, a 2480×3508 page
                // at 600 in both axes fails the first test (3508 < 9900) but passes the second, so
                // the ratio is 1.5 and it decodes to 1653×2338.
                if (documentRatio != 1)
                {
                    int decodeWidth = (int)((pageInfo.Width / documentRatio));
                    int decodeHeight = (int)(pageInfo.Height / documentRatio);
                    bmiImage.DecodePixelWidth = decodeWidth;
                    bmiImage.DecodePixelHeight = decodeHeight;
                }

                // For 24-bit pages the file size in MB is truncated, then clamped to the range 1
                // to 150 and passed to MemoryFailPoint, which throws InsufficientMemoryException
                // if that much memory cannot be assured. For example, a 0.4 MB file checks 1 MB
                // and a 200 MB file checks 150 MB. The using block is empty, so this acts only as
                // a check before decoding.
                if (pageInfo.BitCount == 24)
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(pageInfo.TempFilePath);
                    long sizeBytes = fileInfo.Length;
                    int size = (int)(sizeBytes / 1024d / 1024d);
                    size = size <= 1 ? 1 : size;
                    size = size <= 150 ? size : 150;
                    using (var mfp = new System.Runtime.MemoryFailPoint(size))
                    {
                    }
                }

                // The handler logs the file path with the error when WPF reports a decode failure
                // for this image. When bScanDispalyPage is false, it also queues the same message
                // box as GetImageDataFromScan.
                bmiImage.DecodeFailed += new EventHandler<System.Windows.Media.ExceptionEventArgs>((s, e) =>
                {
                    LoggerPSC.Default.Error(string.Format("Get Image data failed. {0}:{1}", pageInfo.TempFilePath, e.ErrorException.ToString()));
                    if (!bScanDispalyPage)
                    {
                        System.Windows.Application.Current.MainWindow.Dispatcher.BeginInvoke(
                          System.Windows.Threading.DispatcherPriority.Background,
                          new Action(() =>
                            {
                              Utilities.Instance.PSCMessageBox(Properties.Strings.MsgLoadImageOutOfMemory,
                                  MESSAGE_TYPE.ERROR,
                                      MessageBoxButton.YesNo);
                            })
                       );
                    }
                });
            }
            catch (System.InsufficientMemoryException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Get Image data failed {0}", ex.Message));
                bmiImage = new BitmapImage();
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return bmiImage;
        }

        /// <summary>
        /// 状態変化で、源画像　位置設定を行う。
        /// </summary>
        /// <param name="iSelectIndexInScanJob"></param>
        /// <param name="iSelectIndex"></param>
        public void SetMultiSourcePath(int iSelectIndexInScanJob, int iSelectIndex, PageInfo pageInfo = null, bool bScanDispalyPage = false, bool bRightImage = false)
        {
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Both indices are taken from the caller as given, with no check that they belong
                // together, that the page is Filtered or that it is in the current stream. The
                // image is loaded from iSelectIndexInScanJob.
                this.SelectedIndexInScanJob = iSelectIndexInScanJob;
                this.SelectedIndex = iSelectIndex;
                this.SourcePaths.Clear();
                this.SourcePaths.Add(this.GetImageDataFromScan(iSelectIndexInScanJob, pageInfo, bScanDispalyPage, bRightImage));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("SetMultiSourcePath:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanMultiImageModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
