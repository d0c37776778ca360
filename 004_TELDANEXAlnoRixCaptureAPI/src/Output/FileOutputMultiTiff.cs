/*
 * Groups consecutive pages into one multi-page TIFF output, and writes or records that file only
 * when the next file starts or output ends. OutputBegin clears the pending queue. OutputPage adds
 * each page to the queue, but when CalculateDocCounterAndPageCounter reports a new file it first
 * flushes the queued pages through SavePrevDocPages and then works out the next target path.
 * OutputEnd flushes whatever is still queued. SavePrevDocPages keeps the caller's path lists and
 * saveFilePageIndexesList aligned by index, so entry i of each describes the same file.
 */
namespace TELDANEX.AlnoRix.Capture.API.Output {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    using TELDANEX.AlnoRix.Capture.API.Batch;
    using TELDANEX.AlnoRix.Capture.API.Settings;
    using TELDANEX.AlnoRix.Capture.API.Util;
    using TELDANEX.AlnoRix.Capture.TWAIN;

    public class FileOutputMultiTiff : FileOutput {

        #region 退避ページ情報

        /// <summary>
        /// Target folder of the file being built. Unlike the other pending fields, OutputBegin does
        /// not reset it, so it keeps the last folder until OutputPage starts a new file.
        /// </summary>
        private string toSaveFolderPath;
        private string toSaveFullPath;
        private string toSaveTempFullPath;
        /// <summary>
        /// Indexes into pageInfoList, and the matching PageInfo objects, queued for the file at
        /// toSaveFullPath. Both lists grow together in OutputPage and are emptied together after
        /// each flush.
        /// </summary>
        private List<int> toSavePageIndexList;
        private List<PageInfo> toSavePageInfoList;

        #endregion

        #region コンストラクタ

        public FileOutputMultiTiff(
            ProfileSettings profileSettings,
            BatchInfo.OverWriteHandler overWriteFunc,
            BatchInfo.FixFileNameHandler fixFileNameFunc,
            ArrayList pageInfoList,
            ArrayList docSeparatorInfoList,
            bool isScanSave)
            : base(
                profileSettings,
                overWriteFunc,
                fixFileNameFunc,
                pageInfoList,
                docSeparatorInfoList,
                isScanSave) {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            // Sets the inherited flag to false, because pages here are grouped into multi-page
            // files.
            this.isSinglePageFile = false;
            this.toSaveFolderPath = string.Empty;
            this.toSaveFullPath = string.Empty;
            this.toSaveTempFullPath = string.Empty;
            this.toSavePageIndexList = new List<int>();
            this.toSavePageInfoList = new List<PageInfo>();
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 出力開始時処理
        /// </summary>
        /// <param name="streamCounter">バッチ取得時の出力回数</param>
        /// <param name="writeMode">上書きモード</param>
        /// <param name="fixNameResult">修繕処理結果</param>
        /// <param name="outputPagesStartDateTime">ページ出力開始日付情報</param>
        /// <param name="isFirstMakeTempFolder">1回目の出力時に作成した一時フォルダ使用フラグ</param>
        /// <param name="tempFolderPath">一時フォルダパス</param>
        /// <remarks>継承元に定義されているメソッド</remarks>
        public override void OutputBegin(int streamCounter,
                                         ProfileSettings.OVER_WRITE_MODE writeMode,
                                         ref bool fixNameResult,
                                         DateTime outputPagesStartDateTime,
                                         bool isFirstMakeTempFolder,
                                         string tempFolderPath) {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            // 指定フォルダに出力したページ情報を一旦クリアする
            toSavePageIndexList.Clear();
            toSavePageInfoList.Clear();
            // The paths are emptied too, so a SavePrevDocPages call before the first new file
            // finds no target and writes nothing.
            this.toSaveFullPath = string.Empty;
            this.toSaveTempFullPath = string.Empty;

            base.OutputBegin(streamCounter,
                             writeMode,
                             ref fixNameResult,
                             outputPagesStartDateTime,
                             isFirstMakeTempFolder,
                             tempFolderPath);
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// ページ単位の出力
        /// </summary>
        /// <param name="pageIndex">ページ位置</param>
        /// <param name="prevPageIndex">1つ前のページ位置</param>
        /// <remarks>継承元に定義されているメソッド</remarks>
        public override bool OutputPage(int pageIndex, int prevPageIndex) {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            // When pageIndex has no page this raises the batch page-over-number error instead of
            // returning false.
            if (!this.IsPageExist(pageIndex)) {
                throw PSCException.GetPSCEx((int)ID_ERRNO_CAPTURE_API.ID_ERRNO_BATCH_PAGE_OVER_NUMBER);
            }

            int nextPageIndex = 0;
            // True when this page starts a new output file; nextPageIndex is filled by reference
            // and later passed to CalculateSepPageCount.
            bool bIsNewFile = CalculateDocCounterAndPageCounter(pageIndex, prevPageIndex, ref nextPageIndex);

            PageInfo pageInfo = (PageInfo)this.pageInfoList[pageIndex];
            if (bIsNewFile) {
                // Flushes the pages queued for the previous file before any path is replaced. On
                // the first page the queue and path are empty, so nothing is written and true
                // comes back. Example: pages 0 and 1 share a file and page 2 starts another, so at
                // page 2 this call saves indexes [0,1] under the old path. A false result stops
                // output here with the current page left unqueued.
                bool saveResult = SavePrevDocPages(this.OutputPageList, this.tempOutputPageList, this.SaveFilePageIndexesList, this.isFirstMakeTempFolder);
                if (!saveResult) {
                    return false;
                }

                //出力のフォルダ名作成を共通メソッド化
                string toSavefilePath = MakeSaveFolderOrFileName(pageInfo, this.profileSettings.FolderNameItemList);
                this.toSaveTempFullPath = string.Empty;
                // toSaveTempFullPath is filled by reference with the first-output path, and
                // toSavefilePath may also be changed by reference before it is kept as the folder.
                this.toSaveFullPath = base.GetSaveFullPath(pageInfo, ref toSavefilePath, isFirstMakeTempFolder, ref this.toSaveTempFullPath);
                this.toSaveFolderPath = toSavefilePath; //インデックスファイルで参照するフォルダパスは、１回目の出力に絞って、退避先フォルダで固定する。

            }

            //インデックスファイルのフォルダーパスは、スキャン実行時に固定するために、ファイル名長対応で出力ファイルパスが変化する場合は、
            //動的生成できるフォルダパスを保持する。
            pageInfo.FolderPathForIndexOuput = toSaveFolderPath;

            // 件数チェック処理
            this.pageCount++;

            CalculateSepPageCount(SaveSepPageCountInfoMap, bIsNewFile, nextPageIndex);

            // The page is queued after any flush, so the current page opens the new file's list
            // instead of closing the previous one.
            this.toSavePageIndexList.Add(pageIndex);
            this.toSavePageInfoList.Add(pageInfo);
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodInfo.GetCurrentMethod()));
            return true;
        }

        /// <summary>
        /// 出力終了時処理
        /// </summary>
        /// <param name="writeMode">上書きモード</param>
        /// <remarks>継承元に定義されているメソッド</remarks>
        public override void OutputEnd(ref ProfileSettings.OVER_WRITE_MODE writeMode) {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodInfo.GetCurrentMethod()));
            // 直前までのTiffの出力を行う
            SavePrevDocPages(this.OutputPageList, this.tempOutputPageList, this.SaveFilePageIndexesList, this.isFirstMakeTempFolder);

            // Runs after the flush above. OutputPage writes a file only when the next one starts,
            // so without that flush the final file's pages would stay queued.
            base.OutputEnd(ref writeMode);
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodInfo.GetCurrentMethod()));
        }

        /// <summary>
        /// 直前までのページを保存する
        /// </summary>
        /// <param name="outputPageList">出力済みページリスト</param>
        /// <param name="tempOutputPageList">出力したページリスト 一時フォルダパス格納用</param>
        /// <param name="saveFilePageIndexesList">出力したページの位置リスト(ToSavePageIndexListの退避用)</param>
        /// <param name="isFirstMakeTempFolder">１回目の出力一時フォルダを作成したかどうかフラグ</param>
        /// <returns>処理結果（continue: true, stop: false）</returns>
        private bool SavePrevDocPages(List<string> outputPageList, List<string> tempOutputPageList, List<List<Int32>> saveFilePageIndexesList, bool isFirstMakeTempFolder) {
            Logger.Default.Debug(string.Format("FileOutput.cs Start:{0}", MethodInfo.GetCurrentMethod()));

            //１回目の出力→cache用ファイル作成用として使用するか、最終退避先に出力して使用するか利用箇所によって変化する。
            //１回目の出力時は、toSaveTempFullPathは持たないので、そのまま１回目の出力処理を通る。
            string currentProcessSavePath = isFirstMakeTempFolder ? this.toSaveTempFullPath : this.toSaveFullPath;

            // 出力ファイル名が設定されている場合のみ出力する
            bool bRet = true;
            // The path comes from the temp path when isFirstMakeTempFolder is set, and from the
            // final path otherwise. With no path or no queued pages the method returns true and
            // changes nothing, as happens right after OutputBegin or a previous flush.
            if (!string.IsNullOrEmpty(currentProcessSavePath) && this.toSavePageIndexList.Count > 0 && this.toSavePageInfoList.Count > 0) {

                // TiFF-M、TiFF-MM、TiFF-Cの保存
                // 常に新規出力

                bool isSameFileName = profileSettings.NameSchema.IsSaveSameFileName();

                //スキャン時、かつ、常に新規出力の場合、１ページの差分確認ののための１回目の出力以外は出力を行わない。
                if (isScanSave || isFirstMakeTempFolder) {
                    // In same-file-name mode no image is written here and only page indexes are
                    // recorded below; otherwise a file is written only when isScanSave or
                    // isFirstMakeTempFolder is set.
                    if (!isSameFileName) {
                        SaveFile(currentProcessSavePath,
                                 this.profileSettings.FileFormat,
                                 this.profileSettings.CompressionType,
                                 this.profileSettings.FileBitDepth,
                                 this.profileSettings.JPEGQuality,
                                 this.toSavePageInfoList);
                    }
                }

                // The lookup uses the list that matches the chosen path, which is the temp list
                // for first-output runs. The resulting index is then applied to outputPageList,
                // tempOutputPageList and saveFilePageIndexesList alike, which depends on the three
                // staying in the same order.
                List<string> targetSaveRootPageList = isFirstMakeTempFolder ? tempOutputPageList : outputPageList;

                int toSaveDestinationIndex = targetSaveRootPageList.IndexOf(currentProcessSavePath);

                // 同名ファイルへの追記出力の場合で
                // 既に出力していた場合は
                // その出力済みのファイルへのIndexとフォルダパスのみ格納
                if (isSameFileName && toSaveDestinationIndex >= 0) {

                    // 同名ファイルとして出力数が存在するとき
                    // ページの情報のみ
                    saveFilePageIndexesList[toSaveDestinationIndex].AddRange(this.toSavePageIndexList);
                }
                else {
                    // 退避済みの場合はファイルの退避先項目自体を作り直して入れ直す
                    if (toSaveDestinationIndex >= 0) {
                        // Removing and re-adding moves an existing entry to the end while keeping
                        // the lists aligned. Example: outputPageList [A, B] with indexes [[0], [1,
                        // 2]]; flushing A again gives [B, A] and [[1, 2], new list].
                        outputPageList.RemoveAt(toSaveDestinationIndex);
                    }
                    outputPageList.Add(this.toSaveFullPath);

                    if (isFirstMakeTempFolder) {
                        //キャッシュ出力時は、退避先フォルダパスと1回目出力先フォルダパスは違うので、退避用の退避先フォルダパスを格納しておく
                        if (toSaveDestinationIndex >= 0) {
                            tempOutputPageList.RemoveAt(toSaveDestinationIndex);
                        }
                        tempOutputPageList.Add(this.toSaveTempFullPath);
                    }

                    //1回目出力後の2回目以降の出力時で同名ファイル出力設定必要とする場合、
                    //出力した１回目時のファイルと出力したページが設定されているサイズと同じになるので、
                    //その出力済みのものを突っ込んでいく必要がある。（出力が行われないため、このメソッド以外での設定は出来ない。）
                    List<int> toSavePageIndexList = new List<int>();
                    // A separate list is stored because this.toSavePageIndexList is cleared below,
                    // and storing it directly would leave the recorded entry empty.
                    toSavePageIndexList.AddRange(this.toSavePageIndexList);

                    if (toSaveDestinationIndex >= 0) {
                        saveFilePageIndexesList.RemoveAt(toSaveDestinationIndex);
                    }
                    saveFilePageIndexesList.Add(toSavePageIndexList);
                }

                // Each queued page gets the final path, even when the file was written to the temp
                // path.
                for (int i = 0; i < this.toSavePageIndexList.Count; i++) {
                    ((PageInfo)this.pageInfoList[this.toSavePageIndexList[i]]).FilePath = this.toSaveFullPath;
                }
                this.toSavePageIndexList.Clear();
                this.toSavePageInfoList.Clear();
                this.toSaveFullPath = string.Empty;
                this.toSaveTempFullPath = string.Empty;
                // With isOnlyOneFileOutput set, a flush returns false, which makes OutputPage stop
                // at the start of the next file.
                if (this.isOnlyOneFileOutput) {
                    bRet = false;
                }
            }
            Logger.Default.Debug(string.Format("FileOutput.cs End:{0}", MethodInfo.GetCurrentMethod()));
            return bRet;
        }
        #endregion
    }
}
