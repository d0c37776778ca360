/*
 * Holds one scanning batch in memory as three ordered lists (pages, document separators and batch
 * separators), where each page entry refers to its separators by index and the entries for one
 * page's streams sit next to each other, the first-stream entry followed by its later streams.
 * Separator edits, moves and filtering end by calling DoneEdit so BatchCacheManager can snapshot
 * the batch, and Undo and Redo copy a snapshot's lists back in through Clone. A scan starts in
 * DoScan, which registers callbacks on the TWAIN singleton; each saved image is counted, processed
 * by AsyncPageScan and passed on a new thread to AsyncAfterScanSave, which places it according to
 * the ScanArgs of the current mode. Backup, BatchSepBackup and Restore write and read the batch as
 * a serialized file in its temporary folder, and SaveAllPages writes the pages out through
 * FileOutput and the profile's index output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing; // Bitmap Class
using System.Drawing.Imaging; // ImageFormat Class
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Image;
using TELDANEX.AlnoRix.Capture.API.Common;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.API.Settings.Field;
using TELDANEX.AlnoRix.Capture.API.Settings.Separator;
using TELDANEX.AlnoRix.Capture.API.Interfaces;
using TELDANEX.AlnoRix.Capture.API.Scan;
using TELDANEX.AlnoRix.Capture.API.Output;
using System.Windows;
using TELDANEX.AlnoRix.Capture.TWAIN;
using ASCSettings = TELDANEX.AlnoRix.Capture.API.Settings.ASCSettings;
using ScanSettingsInfo = TELDANEX.AlnoRix.Capture.API.Settings.ScanSettingsInfo;
using System.Reflection;
using System.Threading;
using System.Linq.Expressions;
using System.Windows.Media;
using System.Net.NetworkInformation;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// Keeps the page and separator lists of one batch together with the scan state in scanArgs and
    /// the profile in bpSett. Both are private, and in this class only DoScan and Restore set
    /// bpSett, so GetScanStreamCount, bIsMultiFileFormat, UpdateField and the file add and insert
    /// methods need one of those calls first. The lists are untyped ArrayLists whose XmlArrayItem
    /// attributes tell XmlSerializer to read their elements as PageInfo or SeparatorInfo.
    /// </summary>
    public class BatchInfo
    {
        #region enum宣言
        /// <summary>
        /// FixFileNameFuncハンドラー
        /// </summary>
        /// <returns></returns>
        public delegate bool FixFileNameHandler();

        /// <summary>
        /// OverWriteFuncハンドラー
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public delegate ProfileSettings.OVER_WRITE_MODE OverWriteHandler(string fileName);

        /// <summary>
        /// スキャナがジャム時の通知ハンドラー
        /// </summary>
        /// <returns></returns>
        public delegate bool StopWithJamHandler();

        /// <summary>
        /// 読取りモード種別
        /// </summary>
        public enum SCAN_MODE : int
        {
            /// <summary>
            /// なし
            /// </summary>
            NONE = 0,
            /// <summary>
            /// バッチスキャン
            /// </summary>
            BATCH_SCAN,
            /// <summary>
            /// 続けて読取り
            /// </summary>
            ADD_SCAN,
            /// <summary>
            /// 連続読取り
            /// </summary>
            INSERT_SCAN,
            /// <summary>
            /// ページの追加読取り
            /// </summary>
            DOCUMENT_ADD_SCAN,
            /// <summary>
            /// スキャナ設定ダイアログを表示
            /// </summary>
            SHOW_SCANNER_DIALOG,
            /// <summary>
            /// プレビュースキャン (keeps no pages)
            /// </summary>
            PREVIEW_SCAN
        }

        /// <summary>
        /// ファイル状態
        /// </summary>
        public enum FILE_PROCESS_TYPE : int
        {
            /// <summary>
            /// 新規結合
            /// </summary>
            ADD = 0,
            /// <summary>
            /// 挿入
            /// </summary>
            INSERT,
            /// <summary>
            /// 文書の先頭へ挿入
            /// </summary>
            DOCUMENT_ADD
        }

        /// <summary>
        /// ページ移動モードを設定
        /// </summary>
        public enum MOVE_IMAGE_MODE : int
        {
            /// <summary>
            /// 指定位置の文書区切りへ移動
            /// </summary>
            TO_DOC_SEP = 0,
            /// <summary>
            /// 指定位置へ移動
            /// </summary>
            TO_PAGE,
        }

        /// <summary>
        /// ページ挿入モードを設定
        /// </summary>
        public enum INSERT_SEP_MODE : int
        {
            /// <summary>
            /// 指定位置の文書区切りへ挿入
            /// </summary>
            TO_DOC_SEP = 0,
            /// <summary>
            /// 指定位置へ挿入
            /// </summary>
            TO_PAGE,
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// ページ単位のサイズを取得
        /// </summary>        
        public int PageCount { get { return PageInfoList.Count; } }

        /// <summary>
        /// 文書区切りリストのサイズを取得
        /// </summary>
        public int DocSepCount { get { return DocSeparatorInfoList.Count; } }

        /// <summary>
        /// バッチ区切りリストのサイズを取得
        /// </summary>
        public int BatchSepCount { get { return BatchSeparatorInfoList.Count; } }

        /// <summary>
        /// ページ情報リストを取得
        /// </summary>
        [XmlArrayItem(typeof(PageInfo))]
        public ArrayList PageInfoList { get; set; }

        /// <summary>
        /// 削除ページ情報リストを取得
        /// </summary>
        [XmlArrayItem(typeof(PageInfo))]
        public ArrayList DeletedPageInfoList { get; set; }

        /// <summary>
        /// 文書区切りリストを取得
        /// </summary>
        [XmlArrayItem(typeof(SeparatorInfo))]
        public ArrayList DocSeparatorInfoList { get; set; }

        /// <summary>
        /// バッチ区切りリストを取得
        /// </summary>
        [XmlArrayItem(typeof(SeparatorInfo))]
        public ArrayList BatchSeparatorInfoList { get; set; }

        /// <summary>
        /// ScanStreamのフォルダパスを取得
        /// </summary>
        public string TempFileSaveFolder { get; set; }

        /// <summary>
        /// スキャン開始時刻を取得
        /// </summary>
        public long ScanStartTime { get; set; }

        /// <summary>
        /// ASCドライバーのサポート状態を取得
        /// </summary>
        public bool IsASCDriverSupport { get; set; }

        /// <summary>
        /// 復帰/重複起動したか
        /// </summary>
        public bool IsResotred { get; set; }

        /// <summary>
        /// マシン名を取得
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// ユーザ名を取得
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 挿入位置を取得
        /// </summary>
        public int InsertFirstIndex
        {
            // Reads scanArgs, so it reflects the latest scan started through DoScan.
            // AfterDocumentAddScanSave writes it only while it still holds -1, which makes it the
            // position of the first page that a document-add scan inserted.
            get { return this.scanArgs.InsertFirstIndex; }
        }
        #endregion

        #region プロパティ Private
        /// <summary>
        /// Scanのインターフェースを取得
        /// </summary>
        IScan Scan
        {
            // Each access returns the TWAINManager singleton, so starting, cancelling and the ASC
            // driver check all go to the same scanner object that every BatchInfo instance shares.
            get { return TWAINManager.Instance; }
        }

        /// <summary>
        /// 読み取り用Argsを取得・設定
        /// </summary>
        ScanArgs scanArgs { get; set; }

        /// <summary>
        /// プロファイル設定を取得
        /// </summary>
        ProfileSettings bpSett { get; set; }
        #endregion

        #region 変数 Public
        /// <summary>
        /// Not serialized. SaveAllPages hands this delegate to FileOutput, and the constructor and
        /// ReleasePage reset it to null.
        /// </summary>
        [XmlIgnore]
        public FixFileNameHandler FixFileNameFunc;
        /// <summary>
        /// Not serialized. SaveAllPages passes it to FileOutput together with the overWriteMode
        /// field that carries the overwrite answer from one stream to the next.
        /// </summary>
        [XmlIgnore]
        public OverWriteHandler OverWriteFunc;
        #endregion

        #region 変数 Private
        /// <summary>
        /// 上書きモード
        /// </summary>
        private ProfileSettings.OVER_WRITE_MODE overWriteMode;

        /// <summary>
        /// Carried between calls of SaveAllPages: it is reset to false when streamCounter is 1 and
        /// is otherwise passed by ref to OutputPages with the value the previous stream left.
        /// </summary>
        private bool fixFileNameResult;

        #region イベント
        /// <summary>
        /// スキャン後1ページ毎の保存終了イベントハンドラー型
        /// </summary>
        [XmlIgnore]
        private AfterScanSaveFileHandler PageScan;

        /// <summary>
        /// 写真混在対象フォーマットかチェックを実施するメソッドのハンドラー
        /// </summary>
        [XmlIgnore]
        static CheckAiqcMarkHandler AiqcCheck;

        /// <summary>
        /// スキャナがジャム時の通知メソッドのハンドラー
        /// </summary>
        [XmlIgnore]
        static StopWithJamHandler StopWithJam;

        /// <summary>
        /// Per-page notification type. AfterAddScanSave calls PageScan with the new PageInfo and a
        /// PageInfoList built from the entry count, the document count and the page count of the
        /// current document.
        /// </summary>
        public delegate void AfterScanSaveFileHandler(PageInfo pageInfo, PageInfoList pageInfoList);
        /// <summary>
        /// Type of the static AiqcCheck handler. The handler reports through the two ref flags, and
        /// DoCheckAiqcMark ignores its bool result.
        /// </summary>
        public delegate bool CheckAiqcMarkHandler(string scannerName, ref bool isAiqcMark, ref bool isMultiFeedMark);
        #endregion

        #endregion

        #region コンストラクター

        #region 静的
        /// <summary>
        /// スキャナーイベントハンドラーを登録
        /// </summary>
        /// <param name="aiqcCheck">Aiqcチェック</param>
        /// <param name="stopWithJam">スキャナジャム時イベントハンドラー</param>
        public static void SetCommonScanEvents(CheckAiqcMarkHandler aiqcCheck, StopWithJamHandler stopWithJam)
        {
            // Both handlers are static, so every BatchInfo instance shares them, and each call
            // replaces the handlers for all instances.
            AiqcCheck = null;
            StopWithJam = null;
            AiqcCheck = aiqcCheck;
            StopWithJam = stopWithJam;
        }
        #endregion

        /// <summary>
        /// コンストラクター時,スキャンの開始日時を設定
        /// </summary>
        /// <param name="scanStartTime">スキャン開始日時</param>
        public BatchInfo(DateTime scanStartTime)
            : this()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Clears the shared clipboard and undo/redo cache so pages copied from an earlier
            // batch, or its edit history, cannot be pasted or restored into this one. The
            // parameterless constructor, which BatchSepBackup uses, does not clear them.
            Clipboard.Instance.Clear();
            BatchCacheManager.Instance.Clear();
            // Stored as UTC ticks, so the saved value does not depend on the local time zone. For
            // example, 09:00 local time at UTC+9 is stored as the ticks of 00:00 UTC.
            this.ScanStartTime = scanStartTime.ToUniversalTime().Ticks;
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public BatchInfo()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // ArrayList.Synchronized locks single calls such as Add, Insert or RemoveAt, which
            // matters because AsyncAfterScanSave adds pages on its own thread. Compound steps such
            // as reading Count and then inserting are not made atomic by the wrapper. Lists
            // assigned later through the setters, Clone or BatchSepBackup are used as they are
            // given.
            this.PageInfoList = ArrayList.Synchronized(new ArrayList());
            this.DeletedPageInfoList = ArrayList.Synchronized(new ArrayList());
            this.DocSeparatorInfoList = ArrayList.Synchronized(new ArrayList());
            this.BatchSeparatorInfoList = ArrayList.Synchronized(new ArrayList());

            // The callbacks start unset. SetScanEvents fills PageScan, the caller fills the two
            // file-output delegates, and ReleasePage clears all three again.
            this.PageScan = null;
            this.OverWriteFunc = null;
            this.FixFileNameFunc = null;

            // QUESTION is only the starting value; SaveAllPages replaces it with the profile's
            // OverWriteMode at stream 1.
            overWriteMode =ProfileSettings.OVER_WRITE_MODE.QUESTION;
            fixFileNameResult = false;

            //ユーザ名・マシン名の取得 
            this.UserName = System.Environment.UserName;
            // IPGlobalProperties.HostName gives the local host name without its domain part. It is
            // stored with UserName in the batch, and Clone takes both over from a cache or a
            // restored file.
            IPGlobalProperties ipProp = IPGlobalProperties.GetIPGlobalProperties();
            this.MachineName = ipProp.HostName;
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

        }
        #endregion

        #region メソッド パブリック
        #region ページ情報
        /// <summary>
        /// 指定位置のPageIndexを取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PageInfo GetPageInfo(int index)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // GetItemInfo returns null for an index outside 0..PageCount-1, so the dereference
                // on the next line throws and the catch reports it with code 2069. CutPage and
                // Unmark keep that code when they wrap it again.
                PageInfo pi = GetItemInfo(index, this.PageInfoList) as PageInfo;
                // Full paths are rebuilt from TempFileSaveFolder on every lookup. After Backup
                // moves the folder or Restore loads a batch, the next GetPageInfo therefore points
                // at the current location.
                pi.TempFileFullPath = Path.Combine(this.TempFileSaveFolder, pi.TempFileName);

                //TempThumbnailFileName属性が取得できたときは、そのパスを使用する
                if (!pi.IsInvalidData && !string.IsNullOrEmpty(pi.TempThumbnailFileName))
                {
                    pi.TempThumbnailFileFullPath = Path.Combine(this.TempFileSaveFolder, pi.TempThumbnailFileName);
                }
                else
                {
                    //それ以外の理由でTempThumbnailFileName属性が取得できてない場合はNoImage.jpgのパスを設定
                    pi.TempThumbnailFileFullPath = Path.Combine(CommonFunc.Instance.CurrentDirectory, CommonFunc.Instance.NoImageIconPath);
                }

                // Returns the list entry itself, not a copy. Callers that set DocSepIndex,
                // MarkState, Orientation or FieldList on it change the batch directly.
                return pi;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 2069);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のDocSepIndexを取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SeparatorInfo GetDocSeparatorInfo(int index)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Returns null instead of throwing for an index out of range. EditDocSep checks
                // the range first and also tests for null, while BatchSepBackup adds whatever
                // comes back.
                return GetItemInfo(index, this.DocSeparatorInfoList) as SeparatorInfo;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1171);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のBatchSepIndexを取得    
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SeparatorInfo GetBatchSeparatorInfo(int index)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The same lookup over the batch separator list. BatchSepBackup uses it to copy
                // one batch separator into each split batch.
                return GetItemInfo(index, this.BatchSeparatorInfoList) as SeparatorInfo;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1171);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページを削除
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        public void DeleteStreamOnePage(int[] pageIndexs)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Indexes are processed from last to first so that removing a later page does not
                // shift pages still to be removed. This works when pageIndexs is ascending: [2,5]
                // removes page 5 first, then page 2.
                int cnt = pageIndexs.Length;
                for (int i = cnt - 1; i > -1; i--)
                {
                    // The private overload removes every stream entry of the page and throws
                    // NotImplementedException when the index names a later stream entry instead of
                    // a first one.
                    DeleteStreamOnePage(pageIndexs[i]);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1120);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページを削除
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        public void DeletePage(int pageIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Unlike DeleteStreamOnePage, this removes only the single entry at pageIndex and
                // does not gather the other stream entries of that page. The removed PageInfo is
                // kept in DeletedPageInfoList. No DoneEdit call follows, here or in
                // DeleteStreamOnePage.
                List<int> lst = new List<int>();
                lst.Add(pageIndex);
                DeletePage(lst, true);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1120);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページをコピー
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        public void CopyPage(int[] pageIndexs)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The clipboard is emptied before copying, so a copy that yields no pages leaves
                // it empty instead of holding the previous contents.
                Clipboard.Instance.Clear();

                List<PageInfo> pageInfoList = null;
                // Each selected page contributes copies, made by CommonFunc.DeepCopy, of all its
                // stream entries in selection order. Later edits to the batch therefore do not
                // change what is pasted.
                CopyPage(pageIndexs, out pageInfoList);
                if (pageInfoList != null && pageInfoList.Count > 0)
                {
                    Clipboard.Instance.Add(pageInfoList);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1141);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページを切り取り
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        public void CutPage(int[] pageIndexs)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Copy runs before delete, so the clipboard holds the pages before their entries
                // leave the list. If the copy throws, nothing is removed.
                this.CopyPage(pageIndexs);
                this.DeleteStreamOnePage(pageIndexs);
            }
            catch (Exception ex)
            {
                // An error code of 2069 from a page lookup is kept; any other code is replaced by
                // 1143.
                PSCException pEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1143);
                if (pEx.ErrCode != 2069)
                {
                    pEx.ErrCode = 1143;
                }
                throw pEx;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置の直後にページを貼り付け
        /// </summary>
        public void PastePage(int pageIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                List<PageInfo> pageInfoList = Clipboard.Instance.GetPageInfoList();
                if (pageInfoList != null && pageInfoList.Count > 0)
                {
                    // The limit is counted in entries. With PageCount 9990 and 12 clipboard
                    // entries, the sum of 10002 exceeds 9999 and nothing is pasted. An empty
                    // clipboard skips the paste without an error.
                    if (this.PageCount + pageInfoList.Count > 9999)
                    {
                        throw new Exception("Over max pages.(PastePage)");
                    }
                    // The private overload inserts the entries at pageIndex, before the page that
                    // is there now, and gives all of them that page's DocSepIndex so they join its
                    // document.
                    this.PastePage(pageIndex, pageInfoList);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1142);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページにマークを設定
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        /// <param name="markState">マークの状態</param>
        public void Mark(int[] pageIndexs, PageInfo.MARK_STATE markState)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The private Mark expands each index to all stream entries of its page, so
                // marking a first-stream entry also marks the page's later streams.
                foreach (int pageIndex in pageIndexs)
                {
                    this.Mark(pageIndex, markState);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1131);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページマークを解除
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        public void Unmark(int[] pageIndexs)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Unmarking is Mark with MARK_STATE.NONE. Because Mark assigns the value, this
                // replaces every mark bit rather than removing one flag.
                Mark(pageIndexs, PageInfo.MARK_STATE.NONE);
            }
            catch (Exception ex)
            {
                // As in CutPage, a page lookup code of 2069 is kept and other codes become 1132.
                PSCException pEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1132);
                if (pEx.ErrCode != 2069)
                {
                    pEx.ErrCode = 1132;
                }
                throw pEx;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 全ページのページマークを解除
        /// </summary>
        public void UnmarkAll()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Runs over every entry index. A later-stream entry resolves back to its first
                // stream, so a page is cleared once per entry it has, which gives the same result
                // as clearing it once.
                for (int i = 0; i < this.PageCount; i++)
                {
                    this.Mark(i, PageInfo.MARK_STATE.NONE);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1132);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページを回転
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        /// <param name="orientation">回転の方向</param>
        public void Rotate(int[] pageIndexs, PageInfo.PAGE_ORIENTATION orientation)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Rotation is relative: each call adds orientation to the current value of every
                // stream entry of the page.
                foreach (int pageIndex in pageIndexs)
                {
                    this.Rotate(pageIndex, orientation);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1133);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ページの表示状態を設定
        /// </summary>
        /// <param name="filterKind">表示位置の種類</param>
        public void SetFilter(PageInfo.FILTER_KIND filterKind)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // GetPageInfo is used instead of the raw list, so each entry gets its index and
                // paths set before its Filter and Filtered values change.
                for (int i = 0; i < this.PageCount; i++)
                {
                    PageInfo pageInfo = this.GetPageInfo(i);
                    pageInfo.Filter = filterKind;

                    // Filtered set to true means the page is shown. OFF shows all pages, UNINDEXED
                    // shows pages with an empty field result, and the mark filters show pages
                    // whose mark bits include the chosen flag.
                    switch (filterKind)
                    {
                        case PageInfo.FILTER_KIND.OFF:
                            pageInfo.Filtered = true;
                            break;
                        case PageInfo.FILTER_KIND.UNINDEXED:
                            //項目の入力値がない場合、表示
                            pageInfo.Filtered = this.DoUnindexedFilter(pageInfo);
                            break;
                        default:
                            pageInfo.Filtered = this.DoMarkFilter(pageInfo.MarkState, filterKind);
                            break;
                    }
                }

                // The whole filter pass is recorded as one undo step instead of one step per page.
                this.DoneEdit();
            }
            catch (Exception ex)
            {
                PSCException pEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 2093);
                // A failure inside DoneEdit arrives with code 1191 and is reported as 2093, the
                // code passed for this operation.
                if (pEx.ErrCode == 1191)
                {
                    pEx.ErrCode = 2093;
                }
                throw pEx;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 編集した情報をキャッシュに保存
        /// </summary>
        public void DoneEdit()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // BatchCacheManager receives this instance after each recorded edit. Undo and Redo
                // later return snapshots whose lists Clone copies back into this instance.
                BatchCacheManager.Instance.DoneEdit(this);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1191);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 前回の編集操作を取り消し
        /// </summary>
        public void Undo()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Checked first, so an empty history raises InvalidOperationException, reported
                // with code 1190, instead of doing nothing silently.
                if (BatchCacheManager.Instance.IsEnableUndo() == false)
                {
                    throw new InvalidOperationException("Can not do undo.");
                }

                BatchInfo cache = null;
                BatchCacheManager.Instance.Undo(out cache);
                if (cache != null)
                {
                    // Clone takes over the snapshot's list objects by reference. scanArgs, bpSett
                    // and the handlers are not part of the snapshot and keep their current values.
                    this.Clone(cache);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1190);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 取り消した編集を元に戻す
        /// </summary>
        public void Redo()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Mirrors Undo: when no redo step exists this throws, and the catch reports it
                // with code 1189.
                if (BatchCacheManager.Instance.IsEnableRedo() == false)
                {
                    throw new InvalidOperationException("Can not do redo.");
                }

                BatchInfo cache = null;
                BatchCacheManager.Instance.Redo(out cache);

                if (cache != null)
                {
                    this.Clone(cache);
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1189);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// XMLファイルへ保存
        /// </summary>
        /// <param name="isNewBatch">新規読取り開始</param>
        public string Backup(bool isNewBatch)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                string newFolderName = string.Empty;

                // A new batch gets a fresh folder beside the current one. With TempFileSaveFolder
                // at <parent>\<old>, the folder moves to <parent>\<new id> and TempFileSaveFolder
                // follows it, so later GetPageInfo calls build paths under the new name.
                if (isNewBatch)
                {
                    string newPath = string.Empty;
                    newFolderName = CommonFunc.Instance.GetNewId(34);
                    newPath = Path.Combine(Path.GetDirectoryName(this.TempFileSaveFolder), newFolderName);
                    Logger.Default.Info(string.Format("BatchInfo.cs S0F003 {0}", newPath));
                    CommonFunc.Instance.TryMoveFolder(this.TempFileSaveFolder, newPath);
                    Logger.Default.Info(string.Format("BatchInfo.cs E0F003 {0}", newPath));
                    this.TempFileSaveFolder = newPath;

                    // The driver's ASC support is saved with the batch, so CheckIsASCDriverSupport
                    // can answer for a restored batch without asking the scanner.
                    this.IsASCDriverSupport = Scan.IsASCDriverSupport();
                }
                else
                {
                    // When the batch is not new, the folder keeps its name and only the serialized
                    // file is rewritten.
                    newFolderName = Path.GetFileName(this.TempFileSaveFolder);
                }

                Logger.Default.Info(string.Format("BatchInfo.cs S0F004 {0}", this.TempFileSaveFolder));
                // The serialized file name is derived from the folder path, so Restore finds the
                // file again through the same GetSerializedFileName call on the job folder.
                string fileName = CommonFunc.Instance.GetSerializedFileName(this.TempFileSaveFolder);
                CommonFunc.Instance.Serialize(this, fileName);
                Logger.Default.Info(string.Format("BatchInfo.cs E0F004 {0}", this.TempFileSaveFolder));

                // Returns only the folder name, the last path segment, not the full path.
                return newFolderName;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1144);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 連続分離されたバッチ情報をすべてXMLに保存して、ジョブIDを返します
        /// </summary>
        /// <param name="batchSuspendInfoArray"></param>
        /// <returns></returns>
        public string[] BatchSepBackup(BatchSepSuspendInfo[] batchSuspendInfoArray)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {

                // Each BatchSepSuspendInfo becomes a separate saved batch in a new folder beside
                // the temporary folder. The returned array lists those folder names in input
                // order.
                List<string> backupFolderNames = new List<string>();
                string tempFolder = string.Empty;
                string backupFolderName = string.Empty;
                // docSepIndex tracks the source separator of the previous page, and docSepCount
                // counts the separators copied so far. Both restart for every split batch.
                int docSepIndex = -1;
                int docSepCount = 0;

                //スキャンジョブ分ループ
                for (int i = 0; i < batchSuspendInfoArray.Length; i++)
                {
                    //DocSep初期化
                    docSepIndex = -1;
                    //DocSep数初期化
                    docSepCount = 0;

                    //スキャンジョブ分けされるバッチ情報取得
                    BatchSepSuspendInfo bssi = batchSuspendInfoArray[i];

                    //バックアップ先フォルダ作成
                    //一時フォルダの直下にバックアップ用フォルダを作るのは問題があるので、
                    //上の階層にバックアップフォルダを作成するように修正
                    backupFolderName = CommonFunc.Instance.GetNewId(34);
                    tempFolder = Path.Combine(Path.GetDirectoryName(this.TempFileSaveFolder), backupFolderName);
                    Directory.CreateDirectory(tempFolder);

                    //保存するBatchInfo
                    BatchInfo saveBatchInfo = new BatchInfo();
                    //作成したBatchInfoにこのBatchInfoのScanStartTimeを指定しておきます
                    saveBatchInfo.TempFileSaveFolder = tempFolder;
                    // A plain BatchInfo is created, so the shared clipboard and cache are not
                    // cleared. The split batch copies ScanStartTime so it keeps the scan start of
                    // the source.
                    saveBatchInfo.ScanStartTime = this.ScanStartTime;

                    ArrayList pageLst = new ArrayList();
                    ArrayList docSepLst = new ArrayList();

                    ArrayList batchSepLst = new ArrayList();
                    //バッチ区切りから
                    SeparatorInfo batchSep = this.GetBatchSeparatorInfo(bssi.BatchSepIndex);
                    batchSepLst.Add(batchSep);

                    // The page range is inclusive at both ends. Each page's image files are moved
                    // out of this batch's folder into the new one.
                    for (int k = bssi.StartPageIndex; k <= bssi.EndPageIndex; k++)
                    {
                        PageInfo pi = GetPageInfo(k);
                        CommonFunc.Instance.Move(this.TempFileSaveFolder, tempFolder, pi);

                        //分離先が変わったら新しい文書区切り情報を作成する
                        if (docSepIndex != pi.DocSepIndex)
                        {
                            // A new separator entry is added whenever the source DocSepIndex
                            // differs from the previous page's. Pages with separators 3,3,4,4 end
                            // up with entries [sep 3, sep 4] and local indexes 0,0,1,1. A
                            // separator that reappears after a different one starts a further
                            // entry.
                            docSepIndex = pi.DocSepIndex;
                            docSepCount++;

                            SeparatorInfo docSep = this.GetDocSeparatorInfo(docSepIndex);
                            docSepLst.Add(docSep);
                        }

                        // These PageInfo objects are the same ones held in this batch's
                        // PageInfoList, so the renumbering is visible through this batch as well.
                        pi.BatchSepIndex = 0;
                        pi.DocSepIndex = docSepCount - 1;

                        pageLst.Add(pi);
                    }

                    //保存するBatchInfo
                    saveBatchInfo.PageInfoList = pageLst;
                    saveBatchInfo.DocSeparatorInfoList = docSepLst;
                    saveBatchInfo.BatchSeparatorInfoList = batchSepLst;

                    // Backup(false) keeps the new folder's name and serializes the split batch
                    // into that folder.
                    saveBatchInfo.Backup(false);
                    backupFolderNames.Add(backupFolderName);
                }
                return backupFolderNames.ToArray();
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1144);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }




        /// <summary>
        /// XMLファイルから復元
        /// </summary>
        /// <param name="jobFolder">ジョブ保存フォルダ名</param>
        public void Restore(string jobFolder, ProfileSettings bpSettings)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                BatchInfo cache = null;
                // The file is found inside jobFolder by the same naming rule Backup uses. The
                // loaded batch is marked as restored, so CheckIsASCDriverSupport and InsertScan
                // use the saved ASC state instead of asking the scanner.
                string oriFile = CommonFunc.Instance.GetSerializedFileName(jobFolder);
                cache = CommonFunc.Instance.Deserialize<BatchInfo>(oriFile);
                cache.IsResotred = true;
                for (int i = 0; i < this.PageCount; i++)
                {
                    cache.GetPageInfo(i);
                }

                // Clone copies the loaded lists, folder and flags into this instance, and the
                // profile comes from the caller. The clipboard and cache are then reset, and the
                // restored state is recorded as the first cache entry.
                this.Clone(cache);
                this.bpSett = bpSettings;

                Clipboard.Instance.Clear();
                BatchCacheManager.Instance.Clear();
                BatchCacheManager.Instance.DoneEdit(this);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1145);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置のページを指定した位置へ移動
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pageIndexs"></param>
        /// <param name="mode"></param>
        public void MoveImage(int index, int[] pageIndexs, MOVE_IMAGE_MODE mode)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // An empty selection is rejected before any list changes, because MoveImageToPage
                // reads the first and last selected entries.
                if (pageIndexs == null || pageIndexs.Length == 0)
                {
                    throw new ArgumentException("pageIndexs is invalid.");
                }

                int movePageFirstIndex = -1;

                switch (mode)
                {
                    case MOVE_IMAGE_MODE.TO_PAGE:
                        // For TO_PAGE the target must be an existing entry, and the moved pages
                        // take that entry's document.
                        if (index < 0 || index >= this.PageCount)
                        {
                            throw new IndexOutOfRangeException("Index is out of PageList's range.");
                        }

                        int docSepIndex = -1;
                        PageInfo pi = this.GetPageInfo(index);
                        if (pi != null)
                        {
                            docSepIndex = pi.DocSepIndex;
                        }

                        this.MoveImageToPage(index, pageIndexs, docSepIndex, ref movePageFirstIndex);
                        break;

                    case MOVE_IMAGE_MODE.TO_DOC_SEP:
                        // For TO_DOC_SEP, index is a separator position, and values at or above
                        // DocSepCount are rejected.
                        if (index >= this.DocSepCount)
                        {
                            throw new ArgumentOutOfRangeException("Index is out of DocSepList's range.");
                        }

                        this.MoveImageToDocSep(index, pageIndexs, ref movePageFirstIndex);
                        break;

                    default:
                        throw new NotImplementedException(string.Format("Mode:[{0}] is not implemented.", mode));
                }

                // A successful move is recorded as one undo step. A failure in DoneEdit, code
                // 1191, is reported as 1186.
                this.DoneEdit();
            }
            catch (Exception ex)
            {
                PSCException pEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1186);
                if (pEx.ErrCode == 1191)
                {
                    pEx.ErrCode = 1186;
                }
                throw pEx;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 文書区切りの追加登録
        /// </summary>
        /// <param name="sepString"></param>
        public void AddDocSeparator(string sepString)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                SeparatorInfo sepInfo = new SeparatorInfo(sepString);
                // The separator is appended without changing any page, so it stands for an empty
                // document at the end until pages are assigned to it.
                this.DocSeparatorInfoList.Add(sepInfo);
                this.DoneEdit();
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 2052);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置の前へ文書区切りを挿入
        /// </summary>
        /// <param name="index"></param>
        /// <param name="sepString"></param>
        /// <param name="mode"></param>
        public void InsertDocSeparator(int index, string sepString, INSERT_SEP_MODE mode)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Both modes build the separator from sepString. An INSERT_SEP_MODE value outside
                // the two cases inserts nothing but still records an undo step.
                SeparatorInfo newSep = new SeparatorInfo(sepString);
                switch (mode)
                {
                    case INSERT_SEP_MODE.TO_PAGE:
                        this.InsertDocSepToPage(index, newSep);
                        break;

                    case INSERT_SEP_MODE.TO_DOC_SEP:
                        this.InsertDocSepToSep(index, newSep);
                        break;
                }

                this.DoneEdit();
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 文書区切りの削除
        /// </summary>
        /// <param name="sepIndex"></param>
        public void DeleteDocSep(int sepIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                if (sepIndex < 0 || sepIndex >= this.DocSepCount)
                {
                    throw new IndexOutOfRangeException("sepIndex out of range.");
                }

                // After the separator is removed, pages that pointed at it or at a later one must
                // shift down by one so that their indexes still name the right separators.
                this.DocSeparatorInfoList.RemoveAt(sepIndex);
                int lastSepIndex = this.GetPageInfo(this.PageCount - 1).DocSepIndex;
                // If the last page's separator is below sepIndex, no page refers to the removed
                // separator or any later one, so renumbering is skipped. This relies on pages
                // being ordered by DocSepIndex.
                if (lastSepIndex >= sepIndex)
                {
                    for (int i = 0; i < this.PageCount; i++)
                    {
                        // For index 1 or higher, the pages of the removed separator drop into the
                        // previous document: separators 0,0,1,2 become 0,0,0,1 after deleting 1.
                        // When separator 0 is deleted, sepIndex is raised to 1, so pages of 0 stay
                        // at 0 and join the former separator 1, which is now at position 0.
                        if(sepIndex == 0){ sepIndex = 1; }
                        PageInfo pi = this.GetPageInfo(i);
                        if (pi != null)
                        {
                            if (pi.DocSepIndex >= sepIndex)
                            {
                                pi.DocSepIndex -= 1;
                            }
                        }
                    }
                }

                this.DoneEdit();
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 文書区切りの編集
        /// </summary>
        /// <param name="sepIndex"></param>
        /// <param name="sepString"></param>
        public void EditDocSep(int sepIndex, string sepString)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                if (sepIndex < 0 || sepIndex >= this.DocSepCount)
                {
                    throw new IndexOutOfRangeException("sepIndex out of range.");
                }

                SeparatorInfo sepInfo = this.GetDocSeparatorInfo(sepIndex);
                if (sepInfo != null)
                {
                    // Only the separator text changes; no page assignment moves.
                    sepInfo.SeparatorString = sepString;
                }

                this.DoneEdit();
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ファイルを挿入
        /// </summary>
        /// <param name="pageIndex">挿入位置</param>
        /// <param name="fileNameArray">ファイルパス</param>
        /// <param name="thumbnailFactor">サムネイル率</param>
        public void InsertFile(int pageIndex, string[] fileNameArray, int thumbnailFactor)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                List<string> fileNames = new List<string>(fileNameArray);
                List<bool> isReSaveds = new List<bool>();

                // CopyFileList copies the chosen files into the temporary folder and receives both
                // lists by ref. The loop then reads one name and one re-saved flag per file from
                // them.
                ImageFunc.Instance.CopyFileList(this.TempFileSaveFolder, bpSett, ref fileNames, ref isReSaveds);

                for (int i = 0; i < fileNames.Count; i++)
                {
                    // The limit is checked before each file. An overflow throws after the earlier
                    // files are already in the list, and nothing is rolled back.
                    if (this.PageCount < 9999)
                    {
                        // Inserting file i at pageIndex + i keeps the selection order. Two files
                        // inserted at 3 land at 3 and 4, and the page that was at 3 moves to 5.
                        this.InsertFile(pageIndex + i, fileNames[i], thumbnailFactor, isReSaveds[i]);
                    }
                    else
                    {
                        throw new Exception("Over max pages(InsertFile).");
                    }
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1147);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ファイルを結合
        /// </summary>
        /// <param name="fileNameArray">ファイルパス</param>
        /// <param name="thumbnailFactor">サムネイル率</param>
        /// <param name="doThrowOverMaxPagesEx">maxページを超えた場合に例外を発生させるかどうか</param>
        /// <param name="isOverMaxPages">maxページを超えたかどうか</param>
        public void AddFile(string[] fileNameArray, int thumbnailFactor, bool doThrowOverMaxPagesEx, out bool isOverMaxPages)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Set first, so the out value is defined whether the loop finishes or breaks.
                isOverMaxPages = false;

                List<string> fileNames = new List<string>(fileNameArray);
                List<bool> isReSaveds = new List<bool>();

                ImageFunc.Instance.CopyFileList(this.TempFileSaveFolder, bpSett, ref fileNames, ref isReSaveds);

                for (int i = 0; i < fileNames.Count; i++)
                {
                    // With doThrowOverMaxPagesEx false, the loop stops at the first file that does
                    // not fit and reports it through isOverMaxPages. With true, it throws, and the
                    // files added so far stay.
                    if (this.PageCount < 9999)
                    {
                        // The private AddFile appends after the current last page and copies that
                        // page's batch and document indexes.
                        this.AddFile(fileNames[i], thumbnailFactor, isReSaveds[i]);
                    }
                    else
                    {
                        isOverMaxPages = true;
                        if (doThrowOverMaxPagesEx == false)
                        {
                            break;
                        }
                        else
                        {
                            throw new Exception("Over max pages(AddFile).");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1146);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定位置の属する文書の間にファイルを挿入
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="fileNameArray"></param>
        /// <param name="insertPageIdnex"></param>
        /// <param name="thumbnailFactor"></param>
        public void DocumentAddFile(int pageIndex, string[] fileNameArray, ref int insertPageIdnex, int thumbnailFactor)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The target document is remembered before adding, because the new pages are first
                // appended at the end and only then moved into it.
                PageInfo pageInfo = this.GetPageInfo(pageIndex);
                int insertDocSepIndex = pageInfo.DocSepIndex;

                int insetBeforeCount = this.PageCount;

                bool isOverMaxPages = false;
                // An overflow does not throw here, so the files that fit are still moved into the
                // document before the overflow is reported below.
                this.AddFile(fileNameArray, thumbnailFactor, false, out isOverMaxPages);

                // The appended entries are exactly the indexes from the old count upward. With 10
                // pages before and 3 added, they are 10, 11 and 12.
                int addCount = this.PageCount - insetBeforeCount;
                List<int> addIndexes = new List<int>();
                for (int i = 0; i < addCount; i++)
                {
                    addIndexes.Add(insetBeforeCount + i);
                }

                // MoveImageToDocSep moves them to the end of the target document and writes the
                // first moved position into insertPageIdnex for the caller.
                this.MoveImageToDocSep(insertDocSepIndex, addIndexes.ToArray(), ref insertPageIdnex);

                if (isOverMaxPages)
                {
                    throw new Exception("Over max pages(DocumentAddFile).");
                }
            }
            catch (Exception ex)
            {
                PSCException pscEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1149);
                // A failure that AddFile reported with 1146 is reported again as 1149, the code
                // passed for this operation.
                if (pscEx.ErrCode == 1146)
                {
                    pscEx.ErrCode = 1149;
                }
                throw pscEx;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 取り消した編集操作を元に戻せるか
        /// </summary>
        /// <returns></returns>
        public bool IsEnableRedo()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                return BatchCacheManager.Instance.IsEnableRedo();
            }
            catch (Exception ex)
            {
                // The exception is wrapped but not thrown; a failing check simply reports that
                // redo is not available.
                PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
                return false;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 前回の編集操作を取り消し可能か
        /// </summary>
        /// <returns></returns>
        public bool IsEnableUndo()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                return BatchCacheManager.Instance.IsEnableUndo();
            }
            catch (Exception ex)
            {
                // As with IsEnableRedo, a failing check is wrapped, not thrown, and reported as
                // false.
                PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
                return false;
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 指定した画像面の読取りストリーム数を返す
        /// </summary>
        /// <param name="pageSide">表/裏</param>
        /// <returns></returns>
        public int GetScanStreamCount(PageInfo.PAGE_SIDE pageSide)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                int streamCnt = 0;
                // The count comes from the profile per side. A PAGE_SIDE value other than FRONT
                // and BACK yields 0. CheckIsOverMaxPages uses this count to reserve room for all
                // streams of a new page.
                switch (pageSide)
                {
                    case PageInfo.PAGE_SIDE.FRONT:
                        streamCnt = this.bpSett.GetStreamCount(true);
                        break;
                    case PageInfo.PAGE_SIDE.BACK:
                        streamCnt = this.bpSett.GetStreamCount(false);
                        break;
                }

                return streamCnt;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1140);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// スキャン後画像保存のイベントを登録
        /// </summary>
        /// <param name="pageScan">スキャン後画像保存のイベント</param>
        public void SetScanEvents(AfterScanSaveFileHandler pageScan)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Only one handler is kept; a later call replaces the earlier one.
            this.PageScan = null;
            this.PageScan = pageScan;
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// バッチスキャン
        /// </summary>
        /// <param name="tempFolder">一時的に保存するフォルダ</param>
        /// <param name="bpSettings">プロファイル設定のインスタンス</param>
        /// <param name="thumbnailFactor">サムネイル率</param>
        /// <param name="doCreateThumbnail">サムネイルを作成する</param>
        /// <param name="completedEventHandler">スキャン終了時に実行するイベント</param>
        public void BatchScan(string tempFolder, ProfileSettings bpSettings, int thumbnailFactor, bool doCreateThumbnail, RunWorkerCompletedEventHandler completedEventHandler)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The last ScanArgs argument is 0 here; AddScan passes a page count in the same
                // place.
                this.scanArgs = new ScanArgs(SCAN_MODE.BATCH_SCAN, thumbnailFactor, doCreateThumbnail,0);

                // The profile may replace tempFolder through the ref parameter. The resulting
                // folder becomes TempFileSaveFolder before the scan writes into it.
                bpSettings.CheckCreateTmporaryFolder(ref tempFolder);

                this.TempFileSaveFolder = tempFolder;

                this.DoScan(bpSettings, null, completedEventHandler);
            }
            catch (Exception ex)
            {
                // Scan errors are wrapped with the mode and profile instead of a fixed error code.
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, SCAN_MODE.BATCH_SCAN, bpSettings, 0, 0);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 続けて読取り
        /// </summary>
        /// <param name="bpSettings">プロファイル設定のインスタンス</param>
        /// <param name="thumbnailFactor">サムネイル率</param>
        /// <param name="doCreateThumbnail">サムネイルを作成する</param>
        /// <param name="completedEventHandler">スキャン終了時に実行するイベント</param>
        public void AddScan(ProfileSettings bpSettings, int thumbnailFactor, bool doCreateThumbnail, RunWorkerCompletedEventHandler completedEventHandler)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Counts the first-stream pages of the document that the last page belongs to. It
                // gives 4 when the final document has four pages, however many stream entries each
                // has. This count goes to ScanArgs in the slot where BatchScan passes 0.
                int insertIndex = this.GetDocSepFirstStremPageCount(this.GetPageInfo(this.PageCount - 1).DocSepIndex);

                this.scanArgs = new ScanArgs(SCAN_MODE.ADD_SCAN, thumbnailFactor, doCreateThumbnail, insertIndex);

                this.DoScan(bpSettings, null, completedEventHandler);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, SCAN_MODE.ADD_SCAN, bpSettings, 0, 0);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ページの追加読取り
        /// </summary>
        /// <param name="pageIndex">ページ位置</param>
        /// <param name="bpSettings">プロファイル設定のインスタンス</param>
        /// <param name="thumbnailFactor">サムネイル率</param>
        /// <param name="doCreateThumbnail">サムネイルを作成する</param>
        /// <param name="completedEventHandler">スキャン終了時に実行するイベント</param>
        public void DocumentAddScan(int pageIndex, ProfileSettings bpSettings, int thumbnailFactor, bool doCreateThumbnail, RunWorkerCompletedEventHandler completedEventHandler)
        {            
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The new pages go right after the last stream entry of the document's last page.
                // If that document's last first-stream entry is 5 and its second stream is 6,
                // insertion starts at 7.
                int docSepIndex = GetPageInfo(pageIndex).DocSepIndex;
                List<int> pageIndexList = GetPageAllStreamRealIndexs(GetDocSepLastPageOnFirstStream(docSepIndex));
                int insertIndex = pageIndexList[pageIndexList.Count - 1] + 1;

                // The document index travels in ScanArgs, so AfterDocumentAddScanSave can assign
                // it to the scanned pages and raise it when the scan yields a new separator.
                this.scanArgs = new ScanArgs(SCAN_MODE.DOCUMENT_ADD_SCAN, thumbnailFactor, doCreateThumbnail, insertIndex, docSepIndex, 0);

                this.DoScan(bpSettings, null, completedEventHandler);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, SCAN_MODE.DOCUMENT_ADD_SCAN, bpSettings, 0, 0);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 連続読取り
        /// </summary>
        /// <param name="pageIndex">ページ位置</param>
        /// <param name="bpSettings">プロファイル設定のインスタンス</param>
        /// <param name="thumbnailFactor">サムネイル率</param>
        /// <param name="doCreateThumbnail">サムネイルを作成する</param>
        /// <param name="doASCScan">ASC機能で読取りを実行する</param>
        /// <param name="completedEventHandler">スキャン終了時に実行するイベント</param>
        public void InsertScan(int pageIndex, ProfileSettings bpSettings, int thumbnailFactor, bool doCreateThumbnail, bool doASCScan, int replacePageCnt, RunWorkerCompletedEventHandler completedEventHandler)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Insertion starts at pageIndex, before the page there, inside that page's
                // document. replacePageCnt is also used by CheckIsOverMaxPages to subtract the
                // entries being replaced from the page count.
                this.scanArgs = new ScanArgs(SCAN_MODE.INSERT_SCAN, thumbnailFactor, doCreateThumbnail, pageIndex, this.GetPageInfo(pageIndex).DocSepIndex, replacePageCnt);
                // When the replacement starts at a document's first page, the first new separator
                // found during the scan updates the existing separator in place instead of adding
                // one.
                this.scanArgs.DoReplaceDocSepFirstPage = ((replacePageCnt > 0) && this.IsFirstPageInDocSep(pageIndex));

                // ASC settings are built only on request, from the restored flag, the stored
                // driver support and the target page.
                ASCSettings ascSettings = doASCScan ? new ASCSettings(this.IsResotred, this.IsASCDriverSupport, this.GetPageInfo(pageIndex)) : null;

                this.DoScan(bpSettings, ascSettings, completedEventHandler);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, SCAN_MODE.INSERT_SCAN, bpSettings, 0, 0);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// スキャンをキャンセルする。        
        /// </summary>
        public void CancelScan()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Cancelling goes to the scanner singleton. AsyncAfterScanSave also calls this
                // when the page limit is reached or processing fails.
                this.Scan.CancelScan();
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1113);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ASCドライバーのサポート状態を判定します
        /// </summary>
        /// <returns></returns>
        public bool CheckIsASCDriverSupport()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                bool result = false;

                // A restored batch answers from the value that Backup saved, without querying the
                // scanner; otherwise the driver is asked now.
                if (this.IsResotred)
                {
                    result = this.IsASCDriverSupport;
                }
                else
                {
                    result = this.Scan.IsASCDriverSupport();
                }

                return result;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1184);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ページ単位の情報をメモリから削除、ダミー画像をメモリから削除
        /// </summary>
        public void ReleasePage()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                Clipboard.Instance.Clear();
                BatchCacheManager.Instance.Clear();

                // The lists are cleared in place, not replaced, so anything else holding the same
                // list objects sees them empty as well.
                this.PageInfoList.Clear();
                this.DeletedPageInfoList.Clear();
                this.DocSeparatorInfoList.Clear();
                this.BatchSeparatorInfoList.Clear();

                this.PageScan = null;
                this.OverWriteFunc = null;
                this.FixFileNameFunc = null;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1169);
            }
            finally
            {
                // GC.Collect runs even when clearing fails. The End log below is written only when
                // no exception occurred.
                GC.Collect();
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ファイルのチェック
        /// </summary>
        /// <param name="imgFileArray"></param>
        /// <param name="processType"></param>
        public void CheckFile(string[] imgFileArray, int processType)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // The first file that fails stops the check, so later files are not examined.
                foreach (string imgFile in imgFileArray)
                {
                    this.CheckFile(imgFile);
                }
            }
            catch (Exception ex)
            {
                int cd = 0;
                // processType only chooses the reported code; a value outside FILE_PROCESS_TYPE
                // leaves cd at 0.
                switch (processType)
                {
                    case (int)FILE_PROCESS_TYPE.ADD:
                        cd = 1146;
                        break;
                    case (int)FILE_PROCESS_TYPE.INSERT:
                        cd = 1147;
                        break;
                    case (int)FILE_PROCESS_TYPE.DOCUMENT_ADD:
                        cd = 1149;
                        break;
                }
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, cd);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// すべてのページをファイルに保存
        /// </summary>
        /// <param name="bpSettings">プロファイル設定</param>
        /// <param name="pageIndexes">ページ単位の位置</param>
        /// <param name="streamCounter">先頭(1),２番目(2),３番目(3)</param>
        /// <param name="isLastStream">全ストリームの最後分割終了  </param>
        /// <param name="displayPagesNumbers">表示用のページ番号</param>
        /// <param name="saveFilePageIndexes">ファイル単位のページ位置</param>
        /// <param name="indexFilePaths">ファイルのパス</param>
        /// <param name="outputPagesStartDateTime">アプリ/ドライバの時刻の差を吸収した少し前の時刻</param>
        /// <param name="isFirstMakeTempFolder">起動・重複後初めてのスキャンか</param>
        /// <returns>保存したファイル名リスト</returns>
        public string[] SaveAllPages(ProfileSettings bpSettings, int[] pageIndexes, int streamCounter, bool isLastStream, int[] displayPagesNumbers, ref int[][] saveFilePageIndexes, ref string[] indexFilePaths, DateTime outputPagesStartDateTime, bool isFirstMakeTempFolder, string tempFolderPath)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            string[] outputImageFiles = new string[0];
            try
            {
                Logger.Default.Info(string.Format("Stream:{0} Save Pages To Files Start.", streamCounter));

                // The overwrite answer and the fix-file-name result start fresh with stream 1.
                // Streams 2 and 3 reuse the values the previous call left, so a choice made while
                // writing stream 1 also applies to the later streams.
                if (streamCounter == 1)
                {
                    overWriteMode = bpSettings.OverWriteMode;
                    fixFileNameResult = false;
                }

                // FileOutput receives the live page and separator lists and both callbacks.
                // OutputPages updates overWriteMode and fixFileNameResult through ref.
                FileOutput output = FileOutput.GetFileOutput(bpSettings, OverWriteFunc, FixFileNameFunc, this.PageInfoList, this.DocSeparatorInfoList, bpSettings.FileFormat, false);
                output.OutputPages(pageIndexes, streamCounter, ref overWriteMode, ref fixFileNameResult, outputPagesStartDateTime, isFirstMakeTempFolder, tempFolderPath);

                outputImageFiles = output.OutputPageList.ToArray();

                // The per-file page index lists become a jagged array, one row per written file,
                // which goes back to the caller and into the index output.
                saveFilePageIndexes = new int[output.SaveFilePageIndexesList.Count][];

                for (int i = 0; i < output.SaveFilePageIndexesList.Count; i++)
                {
                    saveFilePageIndexes[i] = output.SaveFilePageIndexesList[i].ToArray();
                }

                Logger.Default.Info(string.Format("Stream:{0} Output Index Infos Start.", streamCounter));

                //indexファイルを生成,indexFilePathsには生成されたインデックスname部分が返される
                bpSettings.OutPutIndexInfoList(streamCounter, this, saveFilePageIndexes, output.SaveSepPageCountInfoMap, ref indexFilePaths);
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1121);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }

            // Returns the written image files. saveFilePageIndexes and indexFilePaths come back
            // through ref, and the array stays empty if the output throws.
            return outputImageFiles;
        }

        /// <summary>
        /// 出力ファイルがMultiPageTIFFのとき
        /// </summary>
        /// <returns>true:MultiPageTIFF false:その他</returns>
        public bool bIsMultiFileFormat()
        {
            // Reads the profile stored by DoScan or Restore.
            ProfileSettings.FILE_FORMAT mode = bpSett.FileFormat;
            if(mode == ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF)
            {
               return true;
            }

            return false;
            
        }

        /// <summary>
        /// 指定ページの全ストリームのページ位置を取得
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        /// <returns>全ストリームのページ位置</returns>
        public List<int> GetPageAllStreamRealIndexs(int pageIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // Only negative indexes are rejected here; an index past the end fails in
                // GetPageInfo with code 2069.
                if (pageIndex < 0)
                {
                    throw new IndexOutOfRangeException(string.Format("Not exist page:{0}", pageIndex));
                }

                //pageIndexが表以降の場合、表のindexが返る。
                List<int> pageIndexs = new List<int>();
                PageInfo pi = this.GetPageInfo(pageIndex);

                //裏面以下の場合、表面に移動しておく
                if (pi.StreamCounter != 1)
                {
                    // A later stream entry is moved back to its first stream by StreamCounter - 1
                    // places, which relies on stream entries being adjacent. StreamCounter 3 at
                    // index 4 gives 4 - 2 = 2.
                    pageIndex = pageIndex - (pi.StreamCounter - 1);
                }

                // The first pass always adds the first-stream index. Later passes stop at the end
                // of the list or at the next entry with StreamCounter 1, and at most three entries
                // are taken. With StreamCounter values 1,2,1,2,3, index 1 gives [0,1] and index 4
                // gives [2,3,4].
                bool isFront = true;
                // 次の表面ページに達した場合処理を中断
                for (int i = 0; i < 3; i++)
                {
                    if (!isFront)
                    {
                        if (pageIndex < 0 || pageIndex >= this.PageCount)
                        {
                            break;
                        }
                        PageInfo nextPi = this.GetPageInfo(pageIndex);
                        if (nextPi.StreamCounter == 1)
                        {
                            break;
                        }
                    }

                    isFront = false;
                    pageIndexs.Add(pageIndex);
                    pageIndex++;
                }
                return pageIndexs;
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 2069);
            }
            finally
            {
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 項目情報の更新
        /// </summary>
        /// <param name="pageIndex">ページ位置</param>
        /// <param name="fieldList">GUI項目設定情報</param>
        /// <param name="bIsUpdateMode">GUI側のチェック状況（True:実施、False:未実施）</param>
        /// <returns>補完実施結果（True: 正常補完／False:異常補完）</returns>
        public bool UpdateField(int pageIndex, FieldInfo[] fieldList, bool bIsUpdateMode)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            bool bIsResult = true;

            PageInfo pi = this.GetPageInfo(pageIndex);
            // Fields live on the first stream entry. For a later stream entry nothing changes and
            // true is returned.
            if (pi.StreamCounter == 1)
            {

                FieldSettings newfs;
                foreach (FieldInfo newFieldInfo in fieldList)
                {
                    // Each incoming field is matched to the profile's field settings by FieldID.
                    newfs = bpSett.ArrayField.Find(of => of.FieldID == newFieldInfo.FieldID);
                    // A field without settings in the profile gets its value in the main program
                    // and is stored on the page as it is given, typed as such, not as a barcode.
                    if (newfs == null)
                    {
                        newFieldInfo.FieldType = ProfileSettings.FIELD_TYPE.GUI;
                        pi.AddOrUpdateFieldInfo(newFieldInfo);
                        continue;
                    }
                    // A false result from any field makes the overall result false, but the
                    // remaining fields are still processed.
                    bIsResult = newfs.UpdateField(pi, newFieldInfo, bIsUpdateMode) ? bIsResult : false;
                }

                List<int> streamIndexs = this.GetPageAllStreamRealIndexs(pageIndex);
                for (int i = 1; i < streamIndexs.Count; i++)
                {
                    PageInfo piNext = this.GetPageInfo(streamIndexs[i]);
                    // Later stream entries get the same FieldList object as the first entry, so a
                    // later change to that list shows on all streams.
                    piNext.FieldList = pi.FieldList;
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            return bIsResult;
        }
        #endregion
        #endregion

        #region メソッド Private
        /// <summary>
        /// ページ情報リスト・区切りリストの指定位置のInfoを取得
        /// </summary>
        /// <param name="index">位置</param>
        /// <param name="arrayLst">使用するリスト</param>
        /// <returns></returns>
        ItemInfo GetItemInfo(int index, ArrayList arrayLst)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            ItemInfo itemInfo = null;
            // Out-of-range indexes, including -1, return null instead of throwing; each caller
            // decides whether that is an error.
            if (index > -1 && index < arrayLst.Count)
            {
                itemInfo = arrayLst[index] as ItemInfo;
                if (itemInfo != null)
                {
                    // The stored index is refreshed on every lookup, because insertions and
                    // removals shift positions without touching the items.
                    itemInfo.SetIndex(index);
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            return itemInfo;
        }

        /// <summary>
        /// 指定位置のページを削除
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        void DeleteStreamOnePage(int pageIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            int streamIndex = pageIndex;
            if (streamIndex < 0)
            {
                throw new IndexOutOfRangeException(string.Format("Not exist page:{0}", pageIndex));
            }
            PageInfo pi = this.GetPageInfo(streamIndex);

            // Only first-stream indexes are accepted here; an index of a later stream entry
            // throws.
            if (pi.StreamCounter != 1)
            {
                throw new NotImplementedException(string.Format("First page can not be streamCounter:{0}.", pi.StreamCounter));
            }

            List<int> pageIndexs = this.GetPageAllStreamRealIndexs(pageIndex);

            // All stream entries of the page are removed and kept in DeletedPageInfoList.
            this.DeletePage(pageIndexs, true);

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページを削除
        /// </summary>
        /// <param name="delPageIndexList">ページの位置リスト</param>
        /// <param name="doAddToDeletedList">削除したページ情報を「DeletedPageInfoList」に保持する</param>
        void DeletePage(List<int> delPageIndexList, bool doAddToDeletedList)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            int totalCount = delPageIndexList.Count;
            // Removal runs from the end of the index list, so earlier indexes stay valid. With
            // [3,4], entry 4 goes first, then 3. This holds when the list is ascending.
            for (int i = (totalCount - 1); i > -1; i--)
            {
                int pageIndex = delPageIndexList[i];
                // MoveImageToPage passes false because it reinserts the same objects elsewhere.
                // User deletions pass true so the removed pages are kept.
                if (doAddToDeletedList)
                {
                    PageInfo pi = this.GetPageInfo(pageIndex);
                    DeletedPageInfoList.Add(pi);
                }
                this.PageInfoList.RemoveAt(pageIndex);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページをコピー
        /// </summary>
        /// <param name="pageIndexs">ページの位置</param>
        /// <param name="pageInfoList">ページ情報リスト</param>
        void CopyPage(int[] pageIndexs, out List<PageInfo> pageInfoList)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            pageInfoList = new List<PageInfo>();
            foreach (int pageIndex in pageIndexs)
            {
                this.CopyPage(pageIndex, ref pageInfoList);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページをコピー
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        /// <param name="pageInfoList">ページ情報リスト</param>
        void CopyPage(int pageIndex, ref List<PageInfo> pageInfoList)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            List<int> pageIndexs = this.GetPageAllStreamRealIndexs(pageIndex);

            if (pageInfoList == null)
            {
                pageInfoList = new List<PageInfo>();
            }
            foreach (int index in pageIndexs)
            {
                PageInfo pageInfo = this.GetPageInfo(index);
                // Each stream entry is duplicated with CommonFunc.DeepCopy, so the clipboard holds
                // objects separate from those in the batch.
                PageInfo copyPageInfo = CommonFunc.Instance.DeepCopy(pageInfo);
                pageInfoList.Add(copyPageInfo);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページにマークを設定
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        /// <param name="markState">マークの状態</param>
        void Mark(int pageIndex, PageInfo.MARK_STATE markState)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            List<int> pageIndexs = this.GetPageAllStreamRealIndexs(pageIndex);

            foreach (int index in pageIndexs)
            {
                PageInfo pageInfo = this.GetPageInfo(index);
                if (pageInfo != null)
                {
                    // MarkState is an int whose bits DoMarkFilter tests separately, but this
                    // assignment replaces all bits with the single value given.
                    pageInfo.MarkState = (int)markState;
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページを回転
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        /// <param name="orientation">回転の方向</param>
        void Rotate(int pageIndex, PageInfo.PAGE_ORIENTATION orientation)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            List<int> pageIndexs = this.GetPageAllStreamRealIndexs(pageIndex);

            foreach (int index in pageIndexs)
            {
                PageInfo pageInfo = this.GetPageInfo(index);
                if (pageInfo != null)
                {
                    int nextOrientation = (int)pageInfo.Orientation;
                    // Adding modulo 4 keeps the value on a four-step cycle: a current value of 3
                    // plus 2 gives 5 % 4 = 1.
                    nextOrientation = (nextOrientation + (int)orientation) % 4;
                    pageInfo.Orientation = (PageInfo.PAGE_ORIENTATION)nextOrientation;
                }

                //表ページの項目がnullではない場合、
                //裏ページも項目内容を上書きする  
                if (pageInfo.StreamCounter == 1
                    && pageInfo.FieldList != null
                    && pageInfo.FieldList.Count > 0)
                {
                    //更新を行う
                    this.UpdateField(pageIndex, pageInfo.FieldList.Cast<FieldInfo>().ToArray(), true);
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// キャッシュの内容を自身へコピー
        /// </summary>
        /// <param name="cache">キャッシュ</param>
        void Clone(BatchInfo cache)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The lists are taken over by reference, not copied, so this instance and cache share
            // the same list objects afterwards.
            this.BatchSeparatorInfoList = cache.BatchSeparatorInfoList;
            this.DeletedPageInfoList = cache.DeletedPageInfoList;
            this.DocSeparatorInfoList = cache.DocSeparatorInfoList;
            this.PageInfoList = cache.PageInfoList;
            this.TempFileSaveFolder = cache.TempFileSaveFolder;
            this.ScanStartTime = cache.ScanStartTime;
            this.IsASCDriverSupport = cache.IsASCDriverSupport;
            this.IsResotred = cache.IsResotred;
            this.UserName = cache.UserName;
            this.MachineName = cache.MachineName;
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定のセパレータに所属している1ストリーム目のページの終わりを取得する
        /// </summary>
        /// <param name="sepIndex"></param>
        /// <returns></returns>
        int GetDocSepLastPageOnFirstStream(int sepIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Stays -1 when the document has no first-stream entry.
            int lastIndex = -1;
            for (int i = 0; i < this.PageCount; i++)
            {
                PageInfo pageInfo = GetPageInfo(i);
                if (pageInfo.StreamCounter == 1 && pageInfo.DocSepIndex == sepIndex)
                {
                    lastIndex = i;
                }
                else if (pageInfo.DocSepIndex > sepIndex)
                {
                    // Pages are expected in ascending DocSepIndex order, so the scan stops at the
                    // first page of a later document.
                    break;
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            return lastIndex;
        }

        /// <summary>
        /// 指定位置へページを貼り付け
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        /// <param name="pasteList">貼り付けるページ情報のリスト型</param>
        void PastePage(int pageIndex, List<PageInfo> pasteList)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            PageInfo pageInfo = this.GetPageInfo(pageIndex);

            // The target page's document is read before insertion, and every pasted entry gets it,
            // whichever document it was copied from.
            int docSepIndex = pageInfo.DocSepIndex;
            int count = pasteList.Count;
            // Reached only after the target page has been read; the public PastePage already skips
            // an empty clipboard.
            if (count == 0)
            {
                throw new ArgumentNullException(string.Format("Clipboard is empty."));
            }

            foreach (PageInfo pi in pasteList)
            {
                pi.DocSepIndex = docSepIndex;
            }

            // InsertRange at pageIndex puts the pasted entries before the target page. With 3
            // entries pasted at 4, the old entry 4 becomes 7.
            this.PageInfoList.InsertRange(pageIndex, pasteList);
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページを指定したページへ移動
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageIndexs"></param>
        /// <param name="docSepIndex"></param>
        /// <param name="movePageFirstIndex"></param>
        void MoveImageToPage(int pageIndex, int[] pageIndexs, int docSepIndex, ref int movePageFirstIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // isUpdateDocSep records that the selection leaves its document, and doUpdateOnList
            // records that the entries must actually be moved. When neither holds, the pages
            // already sit at the target and the list stays unchanged.
            bool isUpdateDocSep = false;

            bool doUpdateOnList = false;

            //先頭・最後が異なる文書区切りインデックスを持っているとき
            int firstIndex = this.GetPageInfo(pageIndexs[0]).DocSepIndex;
            int lastIndex = this.GetPageInfo(pageIndexs[pageIndexs.Length - 1]).DocSepIndex;
            // Only the first and last selected pages are compared with the target document.
            if (firstIndex != docSepIndex || lastIndex != docSepIndex)
            {
                isUpdateDocSep = true;
            }

            ArrayList lst = new ArrayList();
            List<int> allMoveIndexList = new List<int>();

            List<int> upIndexList = new List<int>();
            List<int> downIndexList = new List<int>();

            int preIndex = -1;
            foreach (int index in pageIndexs)
            {
                List<int> pageIndexList = this.GetPageAllStreamRealIndexs(index);

                // Selected entries at or after the target go to downIndexList and are removed
                // before insertion. Those before it go to upIndexList and are removed after
                // insertion, so every index is still valid when it is used.
                if (index >= pageIndex)
                {
                    downIndexList.AddRange(pageIndexList);
                }
                else
                {
                    upIndexList.AddRange(pageIndexList);
                }
                foreach (int idx in pageIndexList)
                {
                    if (preIndex == -1)
                    {
                        preIndex = idx;
                    }
                    else if (doUpdateOnList == false)
                    {
                        // A gap between consecutive stream entries, such as 3 followed by 5, means
                        // the selection is not one block and has to be moved.
                        doUpdateOnList = (preIndex + 1 != idx);
                        preIndex = idx;
                    }

                    PageInfo pi = GetPageInfo(idx);
                    if (pi != null)
                    {
                        // The moved entries take the target document before any list change, and
                        // lst holds the same objects in selection order.
                        pi.DocSepIndex = docSepIndex;
                        lst.Add(pi);
                    }
                }
                allMoveIndexList.AddRange(pageIndexList);
            }

            int first = allMoveIndexList[0];
            int last = allMoveIndexList[allMoveIndexList.Count - 1];

            //先頭・最後が移動先の位置をまたぐ場合
            if (first > pageIndex || last + 1 < pageIndex || isUpdateDocSep)
            {
                // The selection also moves when it lies wholly after the target, ends more than
                // one entry before it, or changes document. A block that ends right before the
                // target or contains it stays where it is: pages 2 and 3 moved to 4 in the same
                // document stay, since 3 + 1 = 4.
                doUpdateOnList = true;
            }

            if (doUpdateOnList) // 現在 → 画像  => 現在 → 移動位置 → 画像
            {
                //移動先より後のページを一時的に取り除く。
                if (downIndexList.Count > 0)
                {
                    // Removing the later selected entries first does not shift pageIndex, because
                    // they are all at or after it.
                    this.DeletePage(downIndexList, false);
                }

                //移動先へ挿入する。
                if (allMoveIndexList[0] > pageIndex || pageIndex < this.PageCount)
                {
                    // Insertion at pageIndex is used unless the target is the end of the list,
                    // where AddRange appends.
                    this.PageInfoList.InsertRange(pageIndex, lst);
                }
                else
                {
                    this.PageInfoList.AddRange(lst);
                }

                if (upIndexList.Count > 0)
                {
                    // Earlier selected entries are removed last; their indexes lie below
                    // pageIndex, so the insertion did not move them. With six single-stream pages,
                    // moving 1 and 2 to 5 inserts them at 5, removes the old 2 and 1, and leaves
                    // the block at 5 - 2 = 3.
                    this.DeletePage(upIndexList, false);
                }

                //前方から削除した数をページのインデックスから減算して画像の挿入位置とする
                movePageFirstIndex = pageIndex - upIndexList.Count;
            }
            else // 現在に収まっているとき
            {
                // When nothing moves, the block's current first entry is reported as the result
                // position.
                movePageFirstIndex = allMoveIndexList[0];
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置のページを指定した文書区切りの後へ移動
        /// </summary>
        /// <param name="docSepIndex">文書区切り位置</param>
        /// <param name="pageIndexs">ページ単位の位置</param>
        /// <param name="movePageFirstIndex">移動後のページ先頭位置</param>
        void MoveImageToDocSep(int docSepIndex, int[] pageIndexs, ref int movePageFirstIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            int index = -1;
            PageInfo lastPi = this.GetPageInfo(this.PageCount - 1);
            // If the last page belongs to the target document or an earlier one, the pages go to
            // the end of the list.
            if (lastPi != null && lastPi.DocSepIndex <= docSepIndex)
            {
                index = this.PageCount;
            }
            else
            {
                // Otherwise the target is the first first-stream entry of a later document, which
                // is just after the target document's last page. With documents 0,0,1,1,2 and
                // target 1, this is index 4.
                for (int i = 0; i < this.PageCount; i++)
                {
                    PageInfo pi = this.GetPageInfo(i);
                    if (pi != null && pi.StreamCounter == 1 && pi.DocSepIndex > docSepIndex)
                    {
                        index = i;
                        break;
                    }
                }
            }

            // MoveImageToPage does the actual move, including renumbering the pages to
            // docSepIndex.
            this.MoveImageToPage(index, pageIndexs, docSepIndex, ref movePageFirstIndex);
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置の前へ文書区切りを挿入
        /// </summary>
        /// <param name="pageIndex">ページの位置</param>
        /// <param name="newSep">文書区切り情報</param>
        void InsertDocSepToPage(int pageIndex, SeparatorInfo newSep)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            int index = -1;

            if (pageIndex < 0 || pageIndex >= this.PageCount)
            {
                throw new IndexOutOfRangeException("pageIndex out of range.");
            }

            PageInfo pi = this.GetPageInfo(pageIndex);
            // A later stream entry cannot start a document, so the separator is placed at the
            // first entry after this page's streams instead.
            if (pi.StreamCounter != 1)
            {
                List<int> pageIndexs = this.GetPageAllStreamRealIndexs(pageIndex);
                pageIndex = pageIndexs.Last() + 1;
                pi = GetPageInfo(pageIndex);
            }

            if (pi != null)
            {
                index = pi.DocSepIndex;
            }

            // The new separator goes right after the page's current separator, so index + 1 may
            // equal DocSepCount, which appends, but may not exceed it.
            if (index + 1 > this.DocSepCount)
            {
                throw new IndexOutOfRangeException("sepIndex out of range.");
            }

            this.DocSeparatorInfoList.Insert(index + 1, newSep);
            // From pageIndex on, pages of that document and of later ones shift up by one. With
            // documents 0,0,0,1 and pageIndex 1 the result is 0,1,1,2, so the new document starts
            // at page 1.
            for (int i = pageIndex; i < this.PageCount; i++)
            {
                PageInfo nextPi = GetPageInfo(i);
                if (nextPi != null)
                {
                    if (nextPi.DocSepIndex >= index)
                    {
                        nextPi.DocSepIndex += 1;
                    }
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定位置の前へ文書区切りを挿入
        /// </summary>
        /// <param name="sepIndex">文書区切りの位置</param>
        /// <param name="newSep">文書区切り情報</param>
        void InsertDocSepToSep(int sepIndex, SeparatorInfo newSep)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // sepIndex may equal DocSepCount, in which case the separator is appended.
            if (sepIndex < 0 || sepIndex > this.DocSepCount)
            {
                throw new IndexOutOfRangeException("sepIndex out of range.");
            }

            if (sepIndex < this.DocSepCount)
            {
                // The new separator takes position sepIndex, and pages that pointed at sepIndex or
                // later shift up, so every page keeps its separator object and the new one has no
                // pages. Separators [A,B,C] with pages on 0,1,2 become [A,X,B,C] with pages on
                // 0,2,3.
                this.DocSeparatorInfoList.Insert(sepIndex, newSep);
                bool isUpdate = false;
                int lastSepIndex = this.GetPageInfo(this.PageCount - 1).DocSepIndex;
                // If no page refers to sepIndex or a later separator, renumbering is skipped.
                if (lastSepIndex >= sepIndex)
                {
                    isUpdate = true;
                }
                if (isUpdate)
                {
                    for (int i = 0; i < this.PageCount; i++)
                    {
                        PageInfo pi = this.GetPageInfo(i);
                        if (pi != null)
                        {
                            if (pi.DocSepIndex >= sepIndex)
                            {
                                pi.DocSepIndex += 1;
                            }
                        }
                    }
                }
            }
            else if (sepIndex == this.DocSepCount)
            {
                this.DocSeparatorInfoList.Add(newSep);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        void AsyncAfterScanSaveFromTWAIN(int scannedPageCount, TwainPageInfo twainPageInfo)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // Called by the scanner for each saved image. Once the page limit has been hit,
            // further images are neither counted nor processed.
            if (this.scanArgs.IsOverMaxPages == false)
            {
                // The pending count is raised before the asynchronous work starts and lowered in
                // the finally block of AsyncAfterScanSave, so IsAfterScanSaveCompleted sees 0 only
                // after as many decrements as increments.
                Interlocked.Increment(ref this.scanArgs.AfterScanSavePageCnt);

                AsyncPageScanInputArgs asyncArgs = new AsyncPageScanInputArgs(scanArgs.ScanMode, twainPageInfo, scanArgs.ThumbnailFactor, scanArgs.DoCreateThumbnail);
                AsyncPageScan.Instance.AsyncDetectSepStart(asyncArgs);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 画像保存が完了したか
        /// </summary>
        /// <returns>True:完了したか False:完了しきれていない</returns>
        private bool IsAfterScanSaveCompleted()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            bool ret = true;

            // With no ScanArgs yet, nothing is pending and true is returned.
            if (this.scanArgs != null)
            {
                ret = this.scanArgs.AfterScanSavePageCnt == 0;
            }

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            return ret;
        }

        /// <summary>
        /// 表示可能な最大ページを超えているか
        /// </summary>
        /// <returns>True:超えている False:超えていない</returns>
        private bool IsOverMaxDisplayablePages()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // Returns true when no ScanArgs exists, the same default as IsAfterScanSaveCompleted.
            bool ret = true;

            if (this.scanArgs != null)
            {
                ret = this.scanArgs.IsOverMaxPages;
            }

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            return ret;
        }

        /// <summary>
        /// 画像保存中に画像処理のエラーが発生したか
        /// </summary>
        /// <returns>True:エラー発生 False:エラー無し</returns>
        private bool IsExistErrInPageScan(out PSCException pscEx)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // Also returns true, with pscEx left null, when no ScanArgs exists. Otherwise the
            // first error stored by AsyncAfterScanSave is handed to the scan thread.
            bool ret = true;
            pscEx = null;

            if (this.scanArgs != null)
            {
                pscEx = this.scanArgs.PSCEx;
                ret = (this.scanArgs.PSCEx != null);
            }

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            return ret;
        }

        /// <summary>
        /// 非同期による分割処理終了後のイベント
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        void AsyncAfterScanSave_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The result is handled on a new thread instead of inside the completion handler, and
            // the result object is passed as the thread parameter.
            ParameterizedThreadStart pts = new ParameterizedThreadStart(AsyncAfterScanSave);
            Thread thread = new Thread(pts);
            thread.Start(e.Result);
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 分割後の画像保存処理
        /// </summary>
        /// <param name="obj">Asyncで取得したオブジェクト</param>        
        void AsyncAfterScanSave(object obj)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            try
            {
                // A result that is not an AsyncPageScanOutputArgs throws, and through the catch
                // this stops the scan.
                AsyncPageScanOutputArgs para = obj as AsyncPageScanOutputArgs;
                if (para == null)
                {
                    throw new ArgumentNullException("obj is invalid");
                }

                // Pages are placed only while the limit has not been reached and no error has been
                // seen. After the first error, later images still pass through the finally block
                // but are not added.
                if (this.scanArgs.IsOverMaxPages == false && para.IsExistErr == false && this.scanArgs.PSCEx == null)
                {
                    //新たに追加するページ数が(残り可能ページ数-入れ替えるページ数)を超えているか
                    if (this.CheckIsOverMaxPages(para.Pi, this.scanArgs.ReplacePageCnt, (para.DelDocSepPage || para.DelBatchSepPage)))
                    {
                        this.scanArgs.IsOverMaxPages = true;
                        this.CancelScan();
                        return;
                    }

                    //区切りページを削除する場合、他ストリームは無視する。
                    if (CheckDoIgnorePages(para.Pi, this.scanArgs.DelDocSepPage || this.scanArgs.DelBatchSepPage))
                    {
                        // When the previous first-stream entry was a separator sheet being
                        // dropped, its later stream entries are dropped too.
                        return;
                    }

                    // ScanArgs carries the first stream's state to the stream entries that follow
                    // it, so those entries must arrive after their first stream.
                    if (para.Pi.StreamCounter == 1)
                    {
                        //直前の文書区切りページが削除された場合、その値を引き継ぐ
                        if (this.scanArgs.DelDocSepPage && !para.DelDocSepPage)
                        {
                            // A dropped document separator sheet leaves its barcode values in
                            // ScanArgs, and the next real page inherits them.
                            para.Pi.BarcodeSepValForIndex = this.scanArgs.BarcodeSepValForIndex;
                            para.Pi.BarcodeTypeForIndex = this.scanArgs.BarcodeTypeForIndex;
                        }

                        //区切りページの削除指定を更新
                        this.scanArgs.DelDocSepPage = para.DelDocSepPage;
                        this.scanArgs.DelBatchSepPage = para.DelBatchSepPage;

                        // The fields and barcode values of this first stream are kept for its
                        // later streams.
                        this.scanArgs.FieldList = para.Pi.FieldList;
                        this.scanArgs.BarcodeSepValForIndex = para.Pi.BarcodeSepValForIndex;
                        this.scanArgs.BarcodeTypeForIndex = para.Pi.BarcodeTypeForIndex;

                        if (para.DelBatchSepPage)
                        {
                            // A separator sheet does not become a page. The separator it starts is
                            // held in ScanArgs until the next real page.
                            this.scanArgs.IsNewBatchSep = para.IsNewBatchSep;
                            this.scanArgs.NewBatchSep = para.NewBatchSep;
                        }
                        if (para.DelDocSepPage)
                        {
                            this.scanArgs.IsNewDocSep = para.IsNewDocSep;
                            this.scanArgs.NewDocSep = para.NewDocSep;
                        }
                        if (para.DelBatchSepPage || para.DelDocSepPage)
                        {
                            // Dropped separator sheets return here without being added.
                            return;
                        }
                        else
                        {
                            // A real page that did not itself start a separator takes the pending
                            // one. For a document separator sheet with a back side, the next front
                            // page therefore opens the new document.
                            if (!para.IsNewBatchSep)
                            {
                                para.IsNewBatchSep = this.scanArgs.IsNewBatchSep;
                                para.NewBatchSep = this.scanArgs.NewBatchSep;
                            }
                            if (!para.IsNewDocSep)
                            {
                                para.IsNewDocSep = this.scanArgs.IsNewDocSep;
                                para.NewDocSep = this.scanArgs.NewDocSep;
                            }

                            // Pending separators are cleared once passed on, so each is applied to
                            // exactly one page.
                            this.scanArgs.IsNewBatchSep = false;
                            this.scanArgs.NewBatchSep = null;
                            this.scanArgs.IsNewDocSep = false;
                            this.scanArgs.NewDocSep = null;
                        }
                    }
                    else
                    {
                        //表面の情報を引き継ぐ
                        para.Pi.FieldList = this.scanArgs.FieldList;
                        // Later streams copy the field list and barcode values saved from their
                        // first stream.
                        para.Pi.BarcodeSepValForIndex = this.scanArgs.BarcodeSepValForIndex;
                        para.Pi.BarcodeTypeForIndex = this.scanArgs.BarcodeTypeForIndex;
                    }

                    // ADD_SCAN passes no batch separator, and DOCUMENT_ADD_SCAN and INSERT_SCAN
                    // take no batch separator at all. Any other mode adds nothing.
                    switch (this.scanArgs.ScanMode)
                    {
                        case SCAN_MODE.BATCH_SCAN:
                            this.AfterAddScanSave(para.IsNewDocSep, para.IsNewBatchSep, para.Pi, para.NewDocSep, para.NewBatchSep);
                            break;
                        case SCAN_MODE.ADD_SCAN:
                            this.AfterAddScanSave(para.IsNewDocSep, false, para.Pi, para.NewDocSep, null);
                            break;
                        case SCAN_MODE.DOCUMENT_ADD_SCAN:
                            this.AfterDocumentAddScanSave(para.IsNewDocSep, para.Pi, para.NewDocSep);
                            break;
                        case SCAN_MODE.INSERT_SCAN:
                            this.AfterInsertScanSave(para.IsNewDocSep, para.Pi, para.NewDocSep);
                            break;
                    }
                }
                else if (para.IsExistErr && this.scanArgs.PSCEx == null)
                {
                    // scanのスレッドで通知させる
                    this.scanArgs.PSCEx = para.PSCEx;
                    // Only the first error is stored, and the scan is cancelled so that
                    // IsExistErrInPageScan can hand the error over.
                    this.CancelScan();
                }
            }
            catch (Exception ex)
            {
                PSCException pscEx = PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1001);
                if (this.scanArgs.PSCEx == null)
                {
                    // scanのスレッドで通知させる
                    this.scanArgs.PSCEx = pscEx;
                    this.CancelScan();
                }
            }
            finally
            {
                // These run on every path, including the early returns, so the pending count is
                // lowered and AsyncPageScan.Release is called once for each processed image.
                Interlocked.Decrement(ref this.scanArgs.AfterScanSavePageCnt);
                AsyncPageScan.Instance.Release();
                Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// 新たに追加するページ数が(残り可能ページ数-入れ替えるページ数)を超えているか
        /// </summary>
        /// <param name="pi">スキャン画像の情報</param>
        /// <param name="replacePageCnt">入れ替えるページ数</param>
        /// <param name="delPage">スキャン画像の提供を停止する指定</param>
        /// <returns>True:超えている False:超えていない</returns>
        private bool CheckIsOverMaxPages(PageInfo pi, int replacePageCnt, bool delPage)
        {
            bool ret = false;

            // Only first-stream entries are checked, because later streams were counted when their
            // first stream arrived. A sheet that will be dropped as a separator adds 0.
            if (pi.StreamCounter == 1)
            {
                int scanStreamCnt = (delPage ? 0 : this.GetScanStreamCount(pi.PageSide));
                ret = ((this.PageCount - replacePageCnt + scanStreamCnt) > 9999);
            }

            return ret;
        }

        private bool CheckDoIgnorePages(PageInfo pi, bool doIgnorePages)
        {
            bool ret = false;
            // First-stream entries are never ignored; later streams follow the drop flag of their
            // first stream.
            if (pi.StreamCounter != 1)
            {
                ret = doIgnorePages;
            }
            return ret;
        }

        /// <summary>
        /// 読み取り後に画像保存に成功した場合の処理
        /// </summary>
        /// <param name="addDocSep">文書区切りページを挿入するか True:挿入する False:挿入しない</param>
        /// <param name="addBatchSep">バッチ区切りページを挿入するか True:挿入する False:挿入しない</param>
        /// <param name="pi">ページ情報</param>
        /// <param name="newDocSep">挿入する文書区切りページの区切条件</param>
        /// <param name="newBatchSep">挿入するバッチ区切りページの区切条件</param>
        private void AfterAddScanSave(bool addDocSep, bool addBatchSep, PageInfo pi, SeparatorInfo newDocSep, SeparatorInfo newBatchSep)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            #region バッチ区切りを処理
            // The first page of a batch that has no batch separator creates a default one.
            if (this.BatchSepCount == 0 && addBatchSep == false)
            {
                addBatchSep = true;
                newBatchSep = new SeparatorInfo();
            }

            if (addBatchSep)
            {
                this.scanArgs.BatchSepPageCount = 0;

                this.BatchSeparatorInfoList.Add(newBatchSep);

                // A new batch separator always opens a new document, which is why the page
                // counters of both restart.
                if (addDocSep == false)
                {
                    addDocSep = true;
                    newDocSep = new SeparatorInfo();
                }
            }
            #endregion

            #region 文書区切りを処理
            // Likewise, a batch without documents gets a default document separator.
            if (this.DocSepCount == 0 && addDocSep == false)
            {
                addDocSep = true;
                newDocSep = new SeparatorInfo();
            }

            if (addDocSep)
            {
                // Both document page counters restart with each new document.
                this.scanArgs.OrignalDocSepPageCount = 0;
                this.scanArgs.DocSepPageCount = 0;
                this.DocSeparatorInfoList.Add(newDocSep);
            }
            #endregion

            // The page points at the newest separators. For the first page of a fresh batch, both
            // counts become 1 and both indexes 0.
            pi.BatchSepIndex = this.BatchSepCount - 1;
            pi.DocSepIndex = this.DocSepCount - 1;
            // SetIndex receives the position the page will have after the Add below.
            pi.SetIndex(this.PageCount);

            this.PageInfoList.Add(pi);
            // The counters count first-stream entries only, so a page scanned with two streams
            // counts once.
            if (pi.StreamCounter == 1)
            {
                this.scanArgs.DocSepPageCount++;
                this.scanArgs.BatchSepPageCount++;
            }

            if (PageScan != null)
            {
                // The listener gets the new entry count, the document count and the pages of the
                // current document, including OrignalDocSepPageCount.
                PageInfoList pageInfoList = new PageInfoList(this.PageCount, this.DocSepCount, this.scanArgs.DocSepPageCount + this.scanArgs.OrignalDocSepPageCount);
                this.PageScan(pi, pageInfoList);
            }

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 文書の中にページ挿入し、読み取り後に画像保存に成功した場合の処理
        /// </summary>
        /// <param name="addDocSep">文書区切りページを挿入するか True:挿入する False:挿入しない</param>
        /// <param name="pi">ページ情報</param>
        /// <param name="newDocSep">挿入する文書区切りページの区切条件</param>
        private void AfterDocumentAddScanSave(bool addDocSep, PageInfo pi, SeparatorInfo newDocSep)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            if (addDocSep)
            {
                // A new separator goes right after the current document. InsertDocSepToSep shifts
                // later pages' indexes, so the scanned pages that follow belong to the new
                // document.
                this.scanArgs.DocSepPageCount = 0;
                this.scanArgs.DocSepIndex++;
                this.InsertDocSepToSep(this.scanArgs.DocSepIndex, newDocSep);
            }

            pi.BatchSepIndex = 0;
            pi.DocSepIndex = this.scanArgs.DocSepIndex;
            // Each page goes in at InsertIndex, which then advances, so the pages keep their scan
            // order.
            this.PageInfoList.Insert(scanArgs.InsertIndex, pi);

            if (pi.StreamCounter == 1)
            {
                this.scanArgs.DocSepPageCount++;
            }

            // Set only once, from -1, to the first insert position of this scan.
            if (scanArgs.InsertFirstIndex == -1)
            {
                scanArgs.InsertFirstIndex = scanArgs.InsertIndex;
            }
            scanArgs.InsertIndex++;
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ページを連続読取りで挿入し、読み取り後に画像保存に成功した場合の処理
        /// </summary>
        /// <param name="addDocSep">文書区切りページを挿入するか True:挿入する False:挿入しない</param>
        /// <param name="pi">ページ情報</param>
        /// <param name="newDocSep">挿入する文書区切りページの区切条件</param>
        private void AfterInsertScanSave(bool addDocSep, PageInfo pi, SeparatorInfo newDocSep)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            if (addDocSep)
            {
                // When replacing from a document's first page, the first new separator updates the
                // current separator in place, and only once.
                if (scanArgs.DoReplaceDocSepFirstPage)
                {
                    SeparatorInfo docSep = this.GetDocSeparatorInfo(this.scanArgs.DocSepIndex);
                    docSep.Upldate(newDocSep);
                    scanArgs.DoReplaceDocSepFirstPage = false;
                }
                else
                {
                    this.scanArgs.DocSepPageCount = 0;
                    this.scanArgs.DocSepIndex++;
                    // Otherwise a new separator starts at InsertIndex. With documents 0,0,1 and
                    // InsertIndex 1, the existing pages become 0,1,2, and the scanned page
                    // inserted next at 1 with index 1 gives 0,1,1,2.
                    this.InsertDocSepToPage(scanArgs.InsertIndex, newDocSep);
                }
            }

            pi.BatchSepIndex = 0;
            pi.DocSepIndex = this.scanArgs.DocSepIndex;

            if (pi.StreamCounter == 1)
            {
                this.scanArgs.DocSepPageCount++;
            }
            // Each page is inserted before the existing entry at InsertIndex, which then advances,
            // so scanned pages keep their order ahead of the pages that were already there.
            this.PageInfoList.Insert(this.scanArgs.InsertIndex, pi);
            this.scanArgs.InsertIndex++;
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 指定文書区切りに存在する1ストリーム目のページ数を取得
        /// </summary>
        /// <param name="docSepIndex">文書区切りインデックス</param>
        /// <returns>docSepIndexに属する1ストリーム目のページ数</returns>
        private int GetDocSepFirstStremPageCount(int docSepIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            int count = 0;

            for (int pageIdex = 0; pageIdex < this.PageCount; pageIdex++)
            {
                PageInfo pageInfo = this.GetPageInfo(pageIdex);

                // Counts only first-stream entries of the document. The loop stops at the first
                // page of a later document, which relies on pages being ordered by DocSepIndex.
                if (pageInfo.DocSepIndex == docSepIndex && pageInfo.StreamCounter == 1)
                {
                    count++;
                    continue;
                }
                else if (pageInfo.DocSepIndex > docSepIndex)
                {
                    break;
                }
            }

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            return count;
        }

        /// <summary>
        /// ファイルのチェック
        /// </summary>
        /// <param name="imgFilePath"></param>
        void CheckFile(string imgFilePath)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // The extension is lower-cased, so .TIF and .tif are treated alike.
            string ext = Path.GetExtension(imgFilePath).ToLower();

            //Extのチェック
            if (ext != ".bmp" &&
                ext != ".tif" &&
                ext != ".jpg" &&
                ext != ".pdf" &&
                ext != ".j2k"
                )
            {
                throw new NotSupportedException(string.Format("Do not support *{0} file.", ext));
            }

            //ファイルパスの最大文字数チェック
            if (Encoding.Default.GetByteCount(imgFilePath) > 260)
            {
                // Length is measured in bytes of Encoding.Default, not in characters, so a path
                // with multi-byte characters reaches the 260 limit sooner.
                throw new InvalidDataException(string.Format("File path {0} is more than 260.", imgFilePath));
            }

            // Existence is checked after the format and length checks, so an unsupported extension
            // is reported even for a file that does not exist.
            if (!File.Exists(imgFilePath))
            {
                throw new FileNotFoundException(string.Format("File not exist", imgFilePath));
            }

            if (ext == ".tif")
            {
                // TIFF files are also checked for their file type and compression.
                ImageFunc.Instance.CheckTiffFileType(imgFilePath);
                ImageFunc.Instance.CheckTiffFileCompression(ImageFunc.Instance.GetTifCompressionType(imgFilePath));
            }
            else if (ext == ".pdf")
            {
                // PDF and J2K files pass the extension list but are then rejected with their own
                // codes, 1179 and 1196.
                Exception ex = new NotSupportedException("Do not support pdf file.");
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1179);
            }
            else if (ext == ".j2k")
            {
                Exception ex = new NotSupportedException("Do not support j2k file.");
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod(), ex, 1196);
            }
            if (ext == ".bmp" || ext == ".tif" || ext == ".jpg")
            {
                // The bit depth check applies to the three formats that get this far.
                ImageFunc.Instance.CheckInsertFileBitDepth(imgFilePath, ext);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ファイルを結合
        /// </summary>
        /// <param name="fileName">ファイルパス</param>
        /// <param name="factor">サムネイル率</param>
        /// <param name="isReSaved">再保存したか</param>
        void AddFile(string fileName, int factor, bool isReSaved)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // Needs an existing last page, whose batch and document the new file joins.
            PageInfo lastPi = this.GetPageInfo(this.PageCount - 1);
            if (lastPi != null)
            {
                PageInfo pi = new PageInfo(fileName, bpSett, true, true, factor);
                // JPEGQuality is recorded only for files that CopyFileList re-saved; other files
                // keep 0.
                pi.JpegQuality = isReSaved ? (int)this.bpSett.JPEGQuality : 0;
                pi.BatchSepIndex = lastPi.BatchSepIndex;
                pi.DocSepIndex = lastPi.DocSepIndex;
                this.PageInfoList.Add(pi);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// ファイルを挿入
        /// </summary>
        /// <param name="pageIndex">挿入位置</param>
        /// <param name="fileName">ファイルパス</param>
        /// <param name="factor">サムネイル率</param>
        /// <param name="isReSaved">再保存したか</param>
        private void InsertFile(int pageIndex, string fileName, int factor, bool isReSaved)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // pageIndex must name an existing page, whose batch and document the file joins, so
            // inserting past the last page is rejected.
            if (pageIndex < 0 || pageIndex >= this.PageCount)
            {
                throw new IndexOutOfRangeException("pageIndex out of range.");
            }
            PageInfo pi = this.GetPageInfo(pageIndex);
            if (pi != null)
            {
                PageInfo newPi = new PageInfo(fileName, bpSett, true, true, factor);
                newPi.JpegQuality = isReSaved ? (int)bpSett.JPEGQuality : 0;
                newPi.BatchSepIndex = pi.BatchSepIndex;
                newPi.DocSepIndex = pi.DocSepIndex;
                // Inserted before that page, which moves back by one.
                this.PageInfoList.Insert(pageIndex, newPi);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// マークフィルタの処理
        /// </summary>
        /// <param name="markState"></param>
        /// <param name="filterKind"></param>
        /// <returns></returns>
        bool DoMarkFilter(int markState, PageInfo.FILTER_KIND filterKind)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            PageInfo.MARK_STATE findMarkState = PageInfo.MARK_STATE.NONE;
            // Each filter kind maps to one mark flag. OFF and UNINDEXED are handled in SetFilter,
            // and any other kind throws.
            switch (filterKind)
            {
                case PageInfo.FILTER_KIND.AIQC:
                    findMarkState = PageInfo.MARK_STATE.AUTOIMAGE;
                    break;
                case PageInfo.FILTER_KIND.BLANK:
                    findMarkState = PageInfo.MARK_STATE.BLANKPAGE;
                    break;
                case PageInfo.FILTER_KIND.MARK:
                    findMarkState = PageInfo.MARK_STATE.USER;
                    break;
                case PageInfo.FILTER_KIND.MULTIFEED:
                    findMarkState = PageInfo.MARK_STATE.MULTIFEED;
                    break;
                default:
                    throw new NotImplementedException();
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            // A page matches when its mark bits include the flag. A page marked both USER and
            // BLANKPAGE matches the MARK and BLANK filters but not AIQC.
            return ((markState & (int)findMarkState) == 0) ? false : true;
        }


        /// <summary>
        /// 未補完フィルタの処理
        /// </summary>
        /// <param name="pi"></param>
        /// <returns></returns>
        bool DoUnindexedFilter(PageInfo pi)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // A page with no fields never matches; one field with a null or empty FieldResult is
            // enough for a match.
            if (pi.FieldList != null && pi.FieldList.Count > 0)
            {
                foreach (object newFi in pi.FieldList)
                {
                    FieldInfo fi = newFi as FieldInfo;
                    if (fi != null && string.IsNullOrEmpty(fi.FieldResult))
                    {
                        return true;
                    }
                }
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            return false;
        }

        /// <summary>
        /// 読取りの実行
        /// </summary>
        /// <param name="bpSettings">プロファイル設定</param>
        /// <param name="ascSett">ASC設定</param>
        /// <param name="completedEventHandler">非同期キャンセルの検知に使用するハンドル</param>
        private void DoScan(ProfileSettings bpSettings, ASCSettings ascSett, RunWorkerCompletedEventHandler completedEventHandler)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            // The profile is stored first, because callbacks such as CheckIsOverMaxPages read it
            // through GetScanStreamCount during the scan.
            this.bpSett = bpSettings;
            // AsyncPageScan is set up with the mode, the profile, the completion handler that
            // hands results to AsyncAfterScanSave, and GetCurrSepPageCnt for the current page
            // counts.
            AsyncPageScan.Instance.Init(this.scanArgs.ScanMode, this.bpSett, AsyncAfterScanSave_RunWorkerCompleted, new AsyncPageScan.GetCurrSepPageCntEventHandler(GetCurrSepPageCnt));

            // Callbacks are registered on the shared scanner before DoScan starts, so images that
            // arrive at once already reach this instance.
            this.Scan.SetEvnets(
                AsyncAfterScanSaveFromTWAIN
                , this.IsAfterScanSaveCompleted
                , this.IsOverMaxDisplayablePages
                , this.IsExistErrInPageScan
                , DoCheckAiqcMark
                , DoStopWithJam
                );

            this.Scan.DoScan(scanArgs.ScanMode, bpSettings, this.TempFileSaveFolder, completedEventHandler, ascSett);

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 現在の文書区切り、またはバッチ区切りで読み取ったページ数を取得する
        /// </summary>
        /// <returns>int</returns>
        private int GetCurrSepPageCnt(bool doGetDocSep)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // true asks for the first-stream pages in the current document, false for those under
            // the current batch separator. AfterAddScanSave maintains both counters.
            int count = (doGetDocSep ? this.scanArgs.DocSepPageCount : this.scanArgs.BatchSepPageCount);
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            return count;
        }

        /// <summary>
        /// 写真混在モードの判定を行う
        /// </summary>
        /// <param name="scannerName">スキャナ名</param>
        /// <returns>常にfalse</returns>
        bool DoCheckAiqcMark(string scannerName, ref bool isAiqcMark, ref bool isMultiFeedMark)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            bool ret = false;
            if (AiqcCheck != null)
            {
                // The handler reports through isAiqcMark and isMultiFeedMark. Its return value is
                // not used, and false is returned either way.
                AiqcCheck(scannerName, ref isAiqcMark, ref isMultiFeedMark);
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            return ret;
        }

        /// <summary>
        /// スキャナーがジャム時に停止したか
        /// </summary>
        /// <returns>true:ユーザーが選択した false:その他</returns>
        bool DoStopWithJam()
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));
            bool ret = false;
            // Without a registered handler the answer is false.
            if (StopWithJam != null)
            {
                ret = StopWithJam();
            }
            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));
            return ret;
        }

        /// <summary>
        /// pageIndexが文書区切り位置の最初のページかを取得
        /// </summary>
        /// <param name="pageIndex">指定ページ</param>
        /// <returns>判定結果</returns>
        private bool IsFirstPageInDocSep(int pageIndex)
        {
            Logger.Default.Debug(string.Format("BatchInfo.cs Start:{0}", MethodBase.GetCurrentMethod()));

            bool ret = false;
            // The page is first resolved to its first-stream entry and then compared with the
            // entry just before it. Index 0 always starts a document; otherwise a different
            // DocSepIndex means a new document begins here.
            int realIndex = this.GetPageAllStreamRealIndexs(pageIndex)[0];

            if (realIndex == 0)
            {
                ret = true;
            }
            else
            {
                PageInfo targetPage = this.GetPageInfo(realIndex);
                PageInfo beforePage = this.GetPageInfo(realIndex - 1);

                ret = (targetPage.DocSepIndex != beforePage.DocSepIndex);
            }

            Logger.Default.Debug(string.Format("BatchInfo.cs End:{0}", MethodBase.GetCurrentMethod()));

            return ret;
        }
        #endregion
    }
}
