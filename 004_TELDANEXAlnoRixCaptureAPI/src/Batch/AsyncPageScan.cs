/*
 * Runs per-page processing for a scan in the background. Each page passed to AsyncDetectSepStart
 * is queued and gets a thread that re-saves its temporary image to match the profile's TIFF
 * compression and builds its PageInfo, then starts an optional, throttled thumbnail thread and a
 * detection thread. Detection handles one page at a time, in queue order: three BackgroundWorkers
 * check for a batch separator, apply field settings and check for a document separator, all
 * writing into one shared output object. The document separator worker waits for the other two and
 * for the thumbnail, so the caller's completion handler gets the finished result. Init must come
 * before queuing pages, and Release after each completion so the next page can proceed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using TELDANEX.AlnoRix.Capture.API.Image;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Settings.Field;
using TELDANEX.AlnoRix.Capture.API.Settings.Separator;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// 非同期でスキャンを行うクラス
    /// </summary>
    public class AsyncPageScan
    {
        #region メンバ変数
        /// <summary>現在の分離ページ数を取得するデリゲート</summary>
        public delegate int GetCurrSepPageCntEventHandler(bool doGetDocSep);

        /// <summary>現在の分離ページ数を取得するデリゲート</summary>
        private GetCurrSepPageCntEventHandler GetCurrSepPageCnt;

        /// <summary>シングルトンクラスのインスタンス</summary>
        private static AsyncPageScan instance;
        /// <summary>入力パラメータのリスト</summary>
        private ArrayList objLst;
        /// <summary>スキャンモード</summary>
        private BatchInfo.SCAN_MODE scanMode;
        /// <summary>プロファイル設定</summary>
        private ProfileSettings sett;
        /// <summary>バッチ分離紙検知が終わったかどうか</summary>
        private bool detectBatchSepCompleted;
        /// <summary>フィールド検知が終わったかどうか</summary>
        private bool detectAllFieldCompleted;
        /// <summary>バッチ分離紙検知用のbackgroundworker</summary>
        private BackgroundWorker detectBatchSepWorker;
        /// <summary>念紙検知用のbackgroundworker</summary>
        private BackgroundWorker detectDocSepWorker;
        /// <summary>フィールド検知用のbackgroundworker</summary>
        private BackgroundWorker detectFieldWorker;
        /// <summary>検知がすべて終了したときのイベントハンドラー</summary>
        private RunWorkerCompletedEventHandler completedEventHandler;
        /// <summary>念紙検知の引数</summary>
        private AsyncPageScanOutputArgs outArgs;
        /// <summary>マルチスレッドを抑制するための値</summary>
        private long threadCnt;
        #endregion
        #region プロパティ

        /// <summary>
        /// インスタンスを取得する。
        /// </summary>
        public static AsyncPageScan Instance
        {
            get
            {
                // Created on first use; the private constructor makes this property the only way
                // to get an instance, so every caller shares the queue, flags and settings below.
                if (instance == null)
                {
                    instance = new AsyncPageScan();
                }
                return instance;
            }
        }
        #endregion
        #region メソッド

        /// <summary>
        /// Serializes the check-and-claim of canDoDetect in RunAsyncDetect, so only one detection
        /// thread at a time can set it to false.
        /// </summary>
        Mutex mutDetect = new Mutex();
        /// <summary>
        /// Serializes ReSaveTempFile and PageInfo construction across the per-page threads started
        /// by AsyncDetectSepStart.
        /// </summary>
        Mutex mutReSave = new Mutex();
        /// <summary>
        /// False while a page's detection is in progress. RunAsyncDetect clears it and only Release
        /// sets it back, so later pages wait until the caller releases the current one.
        /// </summary>
        bool canDoDetect = true;
        /// <summary>
        /// Upper bound on concurrent CreateThumbnail calls, compared against threadCnt; on a 4-core
        /// machine a fifth thumbnail thread sleeps in 10 ms steps until one of the four finishes.
        /// </summary>
        int cores = Environment.ProcessorCount; // コアの数だけスレッドを実行。

        #region コンストラクタ
        private AsyncPageScan()
        {
        }
        #endregion

        /// <summary>
        /// クラスの初期化
        /// </summary>
        public void Init(BatchInfo.SCAN_MODE _scanMode, ProfileSettings _sett, RunWorkerCompletedEventHandler _completedEventHandler, GetCurrSepPageCntEventHandler getCurrSepPageCnt)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Resets the thumbnail counter so a count left from a previous run cannot throttle the
            // new one.
            threadCnt = 0;
            this.scanMode = _scanMode;
            this.sett = _sett;
            this.completedEventHandler = null;
            this.completedEventHandler = _completedEventHandler;
            this.GetCurrSepPageCnt = null;
            this.GetCurrSepPageCnt = getCurrSepPageCnt;

            // The synchronized list is created once and reused; clearing it drops pages left from
            // an earlier run, so Init must run before the first AsyncDetectSepStart.
            if (this.objLst == null)
            {
                this.objLst = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
            }
            objLst.Clear();
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定したページ情報を検知する。
        /// </summary>
        public void AsyncDetectSepStart(AsyncPageScanInputArgs args)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Pages are queued in call order, and detection always takes the head of this list, so
            // pages are detected in the order they arrive here, not in the order their threads
            // finish re-saving.
            this.objLst.Add(args);
            Thread th = new Thread(new ParameterizedThreadStart(PageScan));
            th.Start(args);
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        // ページ情報を作る
        private void PageScan(object obj)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            AsyncPageScanInputArgs args = obj as AsyncPageScanInputArgs;
            // Only one page at a time re-saves its file and builds its PageInfo.
            mutReSave.WaitOne();
            try
            {
                // The scanned file name is replaced by the path ReSaveTempFile returns, which
                // differs when the file was converted; PageInfo is then built from the updated
                // TWAIN info.
                args.TwainPi.ScannedFileName = this.ReSaveTempFile(args.TwainPi.ScannedFileName, this.sett);
                args.Pi = new PageInfo(args.TwainPi, this.sett);
            }
            catch (Exception e)
            {
                // On failure Pi stays null and IsExistErr is set. RunAsyncDetect's wait loop exits
                // on either condition, and detectDocSep_DoWork later copies the error into the
                // output.
                args.PSCEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), e, args.ScanMode, null, 0, 0, 
                    new string[1]{args.TwainPi.ScannedFileName});
                args.IsExistErr = true;
            }
            mutReSave.ReleaseMutex();

            Thread th = new Thread(new ThreadStart(this.RunAsyncDetect));

            // サムネイルを作る
            if (args.DoCreateThumbnail && !args.IsExistErr)
            {
                // No thumbnail thread is started for a failed page; detectDocSep_DoWork waits for
                // the thumbnail only when IsExistErr is false, so it never waits on a thumbnail
                // that will not be made.
                Thread thCrT = new Thread(new ParameterizedThreadStart(CreateThumbnail));
                thCrT.Start(args);
            }
            th.Start();
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 仮ファイル名でtempディレクトリに保存されている一時ファイルを、可変設定依存で形式を上書きする。
        /// </summary>
        /// <returns>ファイルパス</returns>
        private string ReSaveTempFile(string filePath, ProfileSettings _sett)
        {
            string retFilePath = filePath;
            // Only TIFF outputs whose compression is software-determined or JPEG are rewritten;
            // for any other format or compression the scanned path is returned unchanged.
            if ((_sett.FileFormat == ProfileSettings.FILE_FORMAT.TIFF || _sett.FileFormat == ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF)
                && (_sett.CompressionType == ProfileSettings.COMPRESSION_TYPE.SOFTWARE_DETERMINED
                || _sett.CompressionType == ProfileSettings.COMPRESSION_TYPE.JPEG))
            {
                bool doReSave = false;

                ImageInfo imgInfo = new ImageInfo(filePath);

                ProfileSettings.COMPRESSION_TYPE newCompType = ProfileSettings.COMPRESSION_TYPE.NONE;

                // A JPEG temp file is always converted into a JPEG-compressed TIFF.
                if (Path.GetExtension(filePath) == ".jpg")
                {
                    doReSave = true;
                    newCompType = ProfileSettings.COMPRESSION_TYPE.JPEG;
                }
                else
                {
                    //TIFFタグの最初だけ見る
                    ImageFunc.TIFF_COMPRESSION tmpTiffComp = ImageFunc.TIFF_COMPRESSION.NONE;

                    // Only the first entry of the returned list, the first page's compression, is
                    // compared below.
                    System.Collections.Generic.List<ImageFunc.TIFF_COMPRESSION> tiffComps = ImageFunc.Instance.GetTifCompressionType(filePath);

                    // Expected compression follows bit depth: 1-bit images should be CCITT G4, 8-
                    // or 24-bit images JPEG. Any other depth leaves both values at NONE, so such a
                    // file is re-saved only if its first compression is not NONE. Example: a
                    // 24-bit TIFF whose first page is not JPEG-compressed is rewritten as JPEG.
                    switch (imgInfo.BitDepth)
                    {
                        case 1:
                            tmpTiffComp = ImageFunc.TIFF_COMPRESSION.CCITTFAX4;
                            newCompType = ProfileSettings.COMPRESSION_TYPE.G4;
                            break;

                        case 8:
                        case 24:
                            tmpTiffComp = ImageFunc.TIFF_COMPRESSION.JPEG;
                            newCompType = ProfileSettings.COMPRESSION_TYPE.JPEG;
                            break;
                    }

                    if (tiffComps[0] != tmpTiffComp)
                        doReSave = true;
                }

                //上書きする
                if (doReSave)
                {
                    string directory = Path.GetDirectoryName(filePath);
                    // The converted image gets a new .tif name in the same directory and is
                    // written unrotated, keeping its bit depth and grayscale flag and using the
                    // profile's JPEG quality; the original is deleted afterward, so the returned
                    // path is the one to use.
                    retFilePath = CommonFunc.Instance.GetNewPageNameByExt(".tif", directory);

                    ImageFunc.Instance.ReSaveTiff(retFilePath, //新ファイル名
                        filePath, //元ファイル
                        PageInfo.PAGE_ORIENTATION.ORIENTATION_0, //回転なし 
                        newCompType,   //設定の形式
                        imgInfo.BitDepth,
                        imgInfo.BitDepth,
                        imgInfo.IsGrayScale,
                        (int)_sett.JPEGQuality);
                    File.Delete(filePath);
                }
            }
            return retFilePath;
        }

        // サムネイルを作る
        private void CreateThumbnail(object obj)
        {
            // Waits in 10 ms steps until threadCnt is below cores, then counts itself in for the
            // duration of PageInfo.CreateThumbnail and counts itself out afterward.
            while (true)
            {
                if (Interlocked.Read(ref this.threadCnt) < cores)
                {
                    Interlocked.Increment(ref this.threadCnt);
                    AsyncPageScanInputArgs args = obj as AsyncPageScanInputArgs;
                    args.Pi.CreateThumbnail(args.ThumbnailFactor);
                    Interlocked.Decrement(ref this.threadCnt);
                    break;
                }
                Thread.Sleep(TimeSpan.FromMilliseconds(10));
            }
        }

        private void RunAsyncDetect()
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // While this thread waits it holds mutDetect, so other detection threads queue on the
            // mutex. The holder claims the slot by setting canDoDetect to false as soon as Release
            // frees it.
            this.mutDetect.WaitOne();
            while (!canDoDetect)
            {
                Thread.Sleep(TimeSpan.FromMilliseconds(10));
            }
            this.canDoDetect = false;
            this.mutDetect.ReleaseMutex();

            // Takes the head of the queue rather than a page passed in, so each detection handles
            // the oldest page not yet released; that page's own PageScan thread may still be
            // building its PageInfo.
            AsyncPageScanInputArgs args = this.objLst[0] as AsyncPageScanInputArgs;

            //ページ情報の作成が終わるまで待つ。
            while (true)
            {
                // Ends once PageScan has either built Pi or marked the page as failed.
                if (args.Pi != null || args.IsExistErr)
                {
                    break;
                }
                Thread.Sleep(TimeSpan.FromMilliseconds(10));
            }

            // Widthとか色々の情報取る
            if (!args.IsExistErr)
            {
                // The Width and Height that the detectors check come from this call; a failed page
                // has no Pi and skips it.
                args.Pi.GetImageInfo(false, args.ThumbnailFactor);
            }

            this.RunDetect(args);

            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// サムネ作成が終わるまで待機
        /// </summary>
        private bool CheckThumbnailCreated(AsyncPageScanInputArgs args)
        {
            // Waits only when a thumbnail was requested, ending when the thumbnail file name is
            // set or the page is marked invalid. The return value is always true.
            if (args.DoCreateThumbnail)
            {
                while (true)
                {
                    if (!string.IsNullOrEmpty(args.Pi.TempThumbnailFileName) || args.Pi.IsInvalidData)
                    {
                        break;
                    }
                    Thread.Sleep(TimeSpan.FromMilliseconds(10));
                }
            }
            return true;
        }

        private void RunDetect(AsyncPageScanInputArgs args)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The flags and outArgs are per-page state shared by the three workers. They are reset
            // here for each page, and canDoDetect keeps the next page from reaching this point
            // until Release is called.
            detectBatchSepCompleted = false;
            detectAllFieldCompleted = false;
            this.outArgs = new AsyncPageScanOutputArgs();
            // Batch separators are checked only in batch scan mode for a page without error.
            // Otherwise the output records no batch separator, and the flag is preset so the
            // document separator worker does not wait for it.
            if (scanMode == BatchInfo.SCAN_MODE.BATCH_SCAN && !args.IsExistErr)
            {
                this.detectBatchSepWorker = new BackgroundWorker();
                this.detectBatchSepWorker.DoWork += new DoWorkEventHandler(detectBatchSep_DoWork);
                this.detectBatchSepWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(detectBatchCompleted);
            }
            else
            {
                outArgs.SetBatchSepInfo(false, null, false);
                detectBatchSepCompleted = true;
            }

            this.detectFieldWorker = new BackgroundWorker();
            this.detectFieldWorker.DoWork += new DoWorkEventHandler(detectField_DoWork);
            this.detectFieldWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(detectFieldCompleted);
            // The caller's completion handler is attached only to the document separator worker.
            // Its DoWork waits for the other two workers, so the handler's Result is the fully
            // filled outArgs.
            this.detectDocSepWorker = new BackgroundWorker();
            this.detectDocSepWorker.DoWork += new DoWorkEventHandler(detectDocSep_DoWork);

            //念紙検知の終了と同時にコールバックイベントを発火させる。
            this.detectDocSepWorker.RunWorkerCompleted += this.completedEventHandler;

            // The batch worker starts only when it was created above; the field and document
            // workers always run, even for a failed page.
            if (!detectBatchSepCompleted)
            {
                this.detectBatchSepWorker.RunWorkerAsync(args);
            }
            this.detectFieldWorker.RunWorkerAsync(args);
            this.detectDocSepWorker.RunWorkerAsync(args);
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// クラスを解放する
        /// </summary>
        public void Release()
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Removes the finished page from the queue head and reopens the slot for the next
            // waiting RunAsyncDetect; without this call every later page waits indefinitely.
            this.objLst.RemoveAt(0);
            this.canDoDetect = true;
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 念紙検知を行う
        /// </summary>
        private void detectDocSep_DoWork(object sender, DoWorkEventArgs e)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            AsyncPageScanInputArgs args = e.Argument as AsyncPageScanInputArgs;
            SeparatorInfo newDocSep = null;
            bool deletePage = false;
            if (!args.IsExistErr)
            {
                // Runs the document separator check first, with the page count from the delegate
                // called with true. It then waits in 10 ms steps for batch separator and field
                // detection before writing anything to outArgs.
                bool isNewSep = this.CheckNewSep(args.TwainPi, sett.DocSepSett, GetCurrSepPageCnt.Invoke(true), args.Pi, out newDocSep, out deletePage);

                while (!detectBatchSepCompleted)
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(10));
                }

                while (!this.detectAllFieldCompleted)
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(10));
                }

                // Also waits for the thumbnail, so the completion handler sees the page with its
                // thumbnail ready or marked invalid.
                CheckThumbnailCreated(args);

                // Pi is stored only here, so a failed page reaches the handler with Pi null and
                // the error set instead.
                outArgs.SetDocSepInfo(args.Pi, isNewSep, newDocSep, deletePage);
            }
            else
            {
                outArgs.PSCEx = args.PSCEx;
                outArgs.IsExistErr = true;
            }
            // This becomes e.Result in the caller's RunWorkerCompleted handler.
            e.Result = outArgs;
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// バッチ分離紙検知を行う
        /// </summary>
        private void detectBatchSep_DoWork(object sender, DoWorkEventArgs e)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            AsyncPageScanInputArgs args = e.Argument as AsyncPageScanInputArgs;

            SeparatorInfo newBatchSep = null;
            bool deletePage = false;
            bool isNewBatchSep = false;
            // A page whose width or height is zero is recorded as having no batch separator. The
            // page count is requested from the delegate with false, for batch separators.
            if (args.Pi.Width != 0 && args.Pi.Height != 0)
            {
                isNewBatchSep = this.CheckNewSep(args.TwainPi, sett.BatchSepSett, GetCurrSepPageCnt.Invoke(false), args.Pi, out newBatchSep, out deletePage);
            }
            // Writes into the shared outArgs. detectBatchSepCompleted is set afterward by
            // detectBatchCompleted, and the document separator worker waits on that flag.
            outArgs.SetBatchSepInfo(isNewBatchSep, newBatchSep, deletePage);
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールド検知を行う 
        /// </summary>
        private void detectField_DoWork(object sender, DoWorkEventArgs e)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            AsyncPageScanInputArgs args = e.Argument as AsyncPageScanInputArgs;
            // Fields are applied only when the profile has fields and the page has no error, a
            // nonzero size and stream counter 1; each FieldSettings then runs against the page in
            // list order.
            if (sett.ArrayField != null && sett.ArrayField.Count > 0
                && !args.IsExistErr
                && args.Pi.Width != 0
                && args.Pi.Height != 0
                && args.Pi.StreamCounter == 1)
            {
                foreach (FieldSettings fs in sett.ArrayField)
                {
                    //フィールド分離紙検知を行う
                    fs.DoField(args.Pi);
                }
            }

            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// バッチ分離紙検知完了時のイベントハンドラ
        /// </summary>
        private void detectBatchCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Releases the first wait in detectDocSep_DoWork.
            detectBatchSepCompleted = true;
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// フィールド分離紙検知完了時のイベントハンドラ
        /// </summary>
        private void detectFieldCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Releases the second wait in detectDocSep_DoWork. RunWorkerCompleted is raised even
            // when DoWork throws, so the flag is still set in that case.
            detectAllFieldCompleted = true;
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 検知を行う。
        /// </summary>
        private bool CheckNewSep(TwainPageInfo twainPi, SeparatorSettings sepSett, int sepPageCnt, PageInfo pi, out SeparatorInfo newSep, out bool deletePage)
        {
            Logger.Default.Debug(string.Format("AsyncDetect.cs Start:{0}", MethodBase.GetCurrentMethod()));
            newSep = null;
            deletePage = false;
            bool ret = false;
            // Checks only when both settings objects exist, the page has a nonzero size, it is
            // stream 1 and a separator type is configured; otherwise it returns false with no
            // separator and no page deletion.
            if (sepSett != null
                && twainPi != null
                && pi.Width != 0
                && pi.Height != 0
                && twainPi.StreamCounter == 1
                && sepSett.SeparatorType != ProfileSettings.SEPARATOR_TYPE.NONE)
            {
                try
                {
                    ret = sepSett.CheckNewSep(twainPi, pi, sepPageCnt, out newSep, out deletePage);
                }
                catch (Exception e)
                {
                    // A failing check is passed to PSCException.GetPSCEx and not rethrown; the
                    // method then returns false.
                    PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), e, PSCException.ERR_CODE.UNKNOWN_PSC_OPERATE_ERR, 0, new string[0]);
                }
            }
            Logger.Default.Debug(string.Format("AsyncDetect.cs End:{0}", MethodBase.GetCurrentMethod()));
            return ret;
        }
        #endregion
    }
}
