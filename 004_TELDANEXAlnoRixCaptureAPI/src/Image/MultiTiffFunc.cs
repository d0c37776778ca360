/*
 * Writes TIFF files from page images. A single page is written by the six-argument SaveTiff
 * overload, while several pages are joined by copying each source file's first image directory,
 * with its out-of-line values and strip data, into one multi-page file. Combine drives the join:
 * it first re-saves any page that needs conversion into a temporary TIFF, then calls SaveAddTiff
 * to append the page and chain its directory to the previous one. Afterwards the temporary files
 * are deleted, and an output that reached 2 GiB is deleted and reported as an exception. Directory
 * fields are read with BitConverter in host byte order, matching the little-endian "II" header
 * this code writes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using BitMiracle.LibTiff.Classic;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    public class MultiTiffFunc : ImageFunc
    {
        /// シングルトン
        private static MultiTiffFunc instance;
        public static MultiTiffFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MultiTiffFunc();
                }
                return instance;
            }
        }

        private MultiTiffFunc() { }

        /// <summary>
        /// Tiffファイルを保存する
        /// </summary>
        /// <param name="dstFileName">出力ファイル名</param>
        /// <param name="piList">PageInfoリスト</param>
        /// <param name="compression">CompressionType</param>
        /// <param name="bitDepth">ビット数</param>
        /// <param name="quality">圧縮率</param>
        public void SaveTiff(string dstFileName, List<PageInfo> piList, ProfileSettings.COMPRESSION_TYPE compression, int bitDepth, int quality)
        {
            // piList null チェック
            if (piList == null || piList.Count == 0)
            {
                // A null list and an empty list both end here.
                throw new ArgumentNullException("piList is null.");
            }

            // 1ページの場合
            if (piList.Count == 1)
            {
                // The page is written directly, and CeilingResolution then adjusts its resolution
                // entries in place.
                SaveTiff(dstFileName, piList[0], compression, bitDepth, quality, false);
                // Tiff xyResolution指定情報拡張（Tiff解像度情報の格納）
                CeilingResolution(dstFileName);
            }
            else
            {
                // Combine opens the destination with FileMode.CreateNew, which throws if the file
                // already exists, so the path is cleared here first.
                CommonFunc.Instance.DelFile(dstFileName, true);
                // 2GB超過判定
                bool isOver2GB = false;
                // 処理済みファイルリスト
                Dictionary<string, string> convertedPathDic = null;
                try
                {
                    Combine(dstFileName, piList, compression, bitDepth, quality, out isOver2GB, out convertedPathDic);
                }
                finally
                {
                    // 変換済みページのファイルを削除する
                    if (convertedPathDic != null && convertedPathDic.Count > 0)
                    {
                        // This runs even when Combine throws. Out parameters are written through a
                        // reference, so every temporary file recorded before the failure is still
                        // visible here.
                        foreach (string str in convertedPathDic.Values)
                        {
                            CommonFunc.Instance.DelFile(str, false);
                        }
                    }
                }

                // The oversized output is deleted and the error raised only after the temporary
                // files have been removed.
                if (isOver2GB)
                {
                    CommonFunc.Instance.DelFile(dstFileName, false);
                    throw PSCException.GetPSCEx(1121, 123);
                }
            }
        }

        /// <summary>
        /// Rounds the resolution entries of the TIFF file to whole numbers.
        /// </summary>
        /// <param name="filePath">対象ファイルのフルパス</param>
        public void CeilingResolution(string filePath)
        {
            // Each entry of the first directory receives the open read-write stream so it can
            // adjust its own value in the file. Only the first directory is visited, which fits
            // the single-page files this is called on here.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
            {
                List<DirectoryEntry> ifd;
                // ImageFileDirectle読込
                LoadTiffIFD(fs, out ifd);
                foreach (DirectoryEntry de in ifd)
                {
                    // XResolution,YResolution初期化
                    de.CeilingResolution(fs);
                }
            }
        }

        /// <summary>
        /// 複数Tiff情報（IFD）の読み込み
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="tags"></param>
        /// <param name="ifd"></param>
        /// <param name="offset"></param>
        public void LoadMultiTiffIFD(FileStream fs, List<UInt16> tags, ref List<DirectoryEntry> ifd, uint offset = 0)
        {
            // Walks every directory by following next-directory offsets, recursing once per page,
            // and appends only entries whose tag is in tags; with null or empty tags the walk
            // still runs but nothing is added. An offset of 0 means start from the header, whose
            // bytes 4–7 hold the first directory offset. It relies on each DirectoryEntry
            // construction leaving the stream at the next entry, so after count entries the stream
            // sits on the 4-byte next-directory offset, and a zero there ends the recursion.
            if (ifd == null)
            {
                ifd = new System.Collections.Generic.List<DirectoryEntry>();
            }

            byte[] tmp = null;
            if (offset == 0)
            {
                // 初回アクセス時 先頭ページ情報アドレスを取得
                fs.Seek(4, SeekOrigin.Begin);
                tmp = new byte[4];
                fs.Read(tmp, 0, 4);
                offset = BitConverter.ToUInt32(tmp, 0);
            }

            fs.Seek(offset, SeekOrigin.Begin);
            // データ数取得
            tmp = new byte[2];
            fs.Read(tmp, 0, 2);
            Int16 count = BitConverter.ToInt16(tmp, 0);

            // DE読込
            for (int j = 0; j < count; ++j)
            {
                DirectoryEntry de = new DirectoryEntry(fs);
                if (tags != null && tags.Count > 0 && tags.Contains(de.Tag))
                {
                    ifd.Add(de);
                }
            }

            // 次ページの情報 存在判定
            tmp = new byte[4];
            fs.Read(tmp, 0, 4);
            offset = BitConverter.ToUInt32(tmp, 0);
            //次ページが存在する場合は再起呼出
            if (offset != 0)
            {
                LoadMultiTiffIFD(fs, tags, ref ifd, offset);
            }
        }

        /// <summary>
        /// Tiff情報（IFD)をリストに格納
        /// </summary>
        /// <param name="fs">fileStream</param>
        /// <param name="ifd">ImageFileDirectliny</param>
        public void LoadTiffIFD(FileStream fs, out List<DirectoryEntry> ifd)
        {
            // Unlike LoadMultiTiffIFD, this reads only the first directory and ignores its
            // next-directory offset.
            ifd = new List<DirectoryEntry>();
            // ImageFileDirectをリストに格納(ヘッダー情報→IFD→(ImageFileDirectory Entry)Count個分のDEを読込む)

            // IFD
            byte[] tmp = new byte[4];
            fs.Seek(4, SeekOrigin.Begin);
            // ヘッダ情報から読込
            fs.Read(tmp, 0, 4);
            uint nextIFDOffset = BitConverter.ToUInt32(tmp, 0);

            fs.Seek(nextIFDOffset, SeekOrigin.Begin);
            //フィールドの数を読込
            tmp = new byte[2];
            fs.Read(tmp, 0, 2);
            Int16 count = BitConverter.ToInt16(tmp, 0);

            #region

            DirectoryEntry de;
            for (int j = 0; j < count; j++)
            {
                de = new DirectoryEntry(fs);

                // タグ番号512～521（516以外）は破棄
                if (de.Tag >= 512
                    && de.Tag <= 521
                    && de.Tag != 516)
                {
                    // Entries with tags 512 to 521, except 516, are left out of the list, so
                    // SaveAddTiff neither copies nor writes them.
                    continue; //破棄
                }

                // タグ番号279（StripByteCounts）は先頭に格納
                if (de.Tag == (UInt16)TiffTag.STRIPBYTECOUNTS && ifd.Count > 0)
                {
                    // Keeping StripByteCounts at index 0 makes SaveAddTiff read the strip array
                    // from it before reaching StripOffsets, which TIFF's ascending tag order would
                    // place earlier (273 before 279). If it is the first entry read, Add already
                    // puts it first.
                    ifd.Insert(0, de);
                }
                else
                {
                    ifd.Add(de);
                }
            }
            #endregion
        }

        /// <summary>
        /// 複数ページ結合保存Tiff結合保存(メイン処理)
        /// </summary>
        /// <param name="dstFileName">保存先ファイルパス</param>
        /// <param name="piList">PageInfo SimpleImageInfo</param>
        /// <param name="compression">CompressionType</param>
        /// <param name="bitDepth">ビット深度</param>
        /// <param name="quality">圧縮率</param>
        /// <param name="isOver2GB">2GB超</param>
        /// <param name="convertedPathDic">処理済みファイルリスト</param>
        private void Combine(string dstFileName, List<PageInfo> piList, ProfileSettings.COMPRESSION_TYPE compression, int bitDepth, int quality
            , out bool isOver2GB, out Dictionary<string, string> convertedPathDic)
        {
            // Both outputs are set before any file work, so the caller's cleanup sees every
            // temporary file recorded up to a failure.
            isOver2GB = false;
            convertedPathDic = new Dictionary<string, string>();

            using (FileStream dstFs = new FileStream(dstFileName, FileMode.CreateNew))
            {
                for (int i = 0; i < piList.Count; i++)
                {
                    // 保存するファイルのパスはPageInfoクラスのTempFileFullPath
                    string srcFilePath = piList[i].TempFileFullPath;

                    // 保存するページを一時ファイルに保存し直して利用することがある
                    string rpPath = string.Empty;

                    // The key joins the source file name and the orientation, e.g.
                    // "p1.tif_ORIENTATION_90". A page that appears again with the same file name
                    // and orientation reuses its first conversion instead of being converted
                    // twice. Only the file name is used, not its folder.
                    string resavedKey = string.Format("{0}_{1}", Path.GetFileName(srcFilePath), piList[i].Orientation);

                    // 変換済み判定
                    if (convertedPathDic.ContainsKey(resavedKey))
                    {
                        // 変換済みであれば一時ファイルを利用する
                        srcFilePath = convertedPathDic[resavedKey];
                    }
                    else if (TryToConvertPage(srcFilePath, piList[i], bitDepth, compression, quality, out rpPath))
                    {
                        // The temporary path is recorded before it is read, so it is still removed
                        // later if copying it fails.
                        convertedPathDic.Add(resavedKey, rpPath);
                        srcFilePath = rpPath;
                    }

                    using (FileStream srcFs = new FileStream(srcFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // Tiff情報（IFD)をリストに格納
                        List<DirectoryEntry> ifd = null;
                        LoadTiffIFD(srcFs, out ifd);
                        // isFirstPage writes the TIFF header and isLastPage writes the terminating
                        // zero offset. The list has at least two pages on this path, so these fall
                        // on different calls.
                        SaveAddTiff(srcFs, dstFs, ifd, i == 0, i == piList.Count - 1);
                    }

                    // 2GB超過ページまで処理完了
                    if (dstFs.Length >= 2147483648L)
                    {
                        // The check runs after each page is appended. Once the output reaches
                        // 2147483648 bytes, the remaining pages are not written.
                        isOver2GB = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 結合(保存)するページの変換を試みる
        /// </summary>
        /// <param name="fileName">対象ファイルのフルパス</param>
        /// <param name="pi">PageInfo</param>
        /// <param name="dstBitDepth">保存するBitDepth</param>
        /// <param name="dstCompression">圧縮形式</param>
        /// <param name="quality">保存するTiffの品質</param>
        /// <param name="tempFileName">一時ファイル名</param>
        private bool TryToConvertPage(string fileName, PageInfo pi, int dstBitDepth, ProfileSettings.COMPRESSION_TYPE dstCompression, int quality
            , out string tempFileName)
        {
            bool ret = false;
            // A temporary .tif name is generated in the source's folder on every call, but a file
            // is written there only when IsNeedToDoReSave requires it. Otherwise false is returned
            // and the caller keeps reading the original file.
            tempFileName = CommonFunc.Instance.GetNewPageNameByExt(".tif", Path.GetDirectoryName(fileName));

            // 結合の前に参照する前に変換が必要かを確認する。
            if (IsNeedToDoReSave(pi, tempFileName, dstBitDepth, quality, dstCompression))
            {
                // 再保存を行う
                SaveTiff(tempFileName, pi, dstCompression, dstBitDepth, quality, true);
                // Tiff縮小情報拡張（xyResolution）指定
                CeilingResolution(tempFileName);
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// ストリーム結合(1)
        /// </summary>
        /// <param name="src">src Stream</param>
        /// <param name="dst">dst Stream</param>
        /// <param name="ifd">IFD</param>
        /// <param name="isFirstPage">先頭ページフラグ</param>
        /// <param name="isLastPage">最終ページフラグ</param>
        private void SaveAddTiff(FileStream src, FileStream dst, List<DirectoryEntry> ifd, bool isFirstPage, bool isLastPage)
        {
            // Appends one page at the end of dst in this order: a reserved 4-byte slot, the copied
            // values and strip data, then an even-aligned directory, after which the slot is
            // back-filled with that directory's offset. For the first page the slot is header
            // bytes 4–7, the first directory offset. For later pages it lands right after the
            // previous directory's last entry, exactly where that directory's next-directory
            // offset belongs, and this is how the pages get chained.
            byte[] tmp = null;
            #region 初回アクセス時 Tiffヘッダ情報作成
            if (isFirstPage)
            {
                // バイトオーダー情報[II]固定[LittleEndian]
                tmp = new byte[2];
                tmp[0] = (byte)'I';
                tmp[1] = (byte)'I';
                dst.Write(tmp, 0, 2);

                // Tiffバージョン[42(0x2A)固定]
                tmp = BitConverter.GetBytes((Int16)42);
                dst.Write(tmp, 0, 2);
            }
            #endregion

            // 次ページ情報へのポイントを設定
            long offsetTmpP = dst.Position;
            // Seeking past the end only reserves the slot; the gap is filled by the next write and
            // overwritten below.
            dst.Seek(4, SeekOrigin.Current);

            // stripDataを変更するので取得しておく
            long[] stripOffsets = null;

            // TIFF Write
            for (int i = 0; i < ifd.Count; i++)
            {
                // The array read here is what WriteStripData receives, which is why LoadTiffIFD
                // moves this entry to the front.
                if (ifd[i].Tag == (UInt16)TiffTag.STRIPBYTECOUNTS)
                {
                    // 処理の為取得する
                    stripOffsets = ifd[i].GetStripDataCountOrOffsetArray(src);
                }

                if (ifd[i].Tag != (UInt16)TiffTag.STRIPOFFSETS)
                {
                    // StripDataFileOffset以外は丸々コピー
                    ifd[i].WriteOver4ByteValue(src, dst);
                }
                else
                {
                    // StripDataFileOffset
                    ifd[i].WriteStripData(src, dst, stripOffsets);
                }
            }

            //nextIFD作成
            if (dst.Position % 2 == 1)
            {
                // A TIFF directory must start on an even offset, so for example position 1001
                // moves to 1002, leaving one pad byte.
                dst.Seek(1, SeekOrigin.Current);
            }
            // 偶数アドレスに揃える
            long nextIFDOffset = dst.Position;

            // DE数書込
            dst.Write(BitConverter.GetBytes((Int16)ifd.Count), 0, 2);

            // DEを書込
            for (int i = 0; i < ifd.Count; i++)
            {
                ifd[i].WriteDE(dst);
            }
            // 0x4ポインタ分岐点に戻り
            dst.Seek(offsetTmpP, SeekOrigin.Begin);
            // 次ページ情報への設定
            dst.Write(BitConverter.GetBytes((UInt32)nextIFDOffset), 0, 4);

            //末尾へ
            dst.Seek(0, SeekOrigin.End);

            #region 最終ページ
            // 最終ページ時
            if (isLastPage)
            {
                // Only the last page writes a zero next-directory offset, which ends the chain.
                // Earlier pages leave the file ending at their last entry, so the next call's
                // 4-byte slot takes that place.
                tmp = new byte[4];
                dst.Write(tmp, 0, 4);// [0x00,0x00,0x00,0x00]
            }
            #endregion
        }
    }
}
