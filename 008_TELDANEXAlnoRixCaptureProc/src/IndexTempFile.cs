/*
 * Keeps a backup copy of an index file and can move it back to its original path. The constructor
 * copies the index to a temporary file. That file comes from the system temp folder or, if that
 * call throws, from a PSCIndex folder next to the upload directory. RecoverIndexFile later moves
 * that copy back to SrcIndexFile, and Clear removes the PSCIndex folder.
 */
using System;
using System.IO;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// インデックス一時ファイル情報
    /// </summary>
    public class IndexTempFile
    {
        /// <summary>
        /// 一時インデックスフォルダ名
        /// </summary>
        private const string TEMP_INDEX_FOLDER = "PSCIndex";

        /// <summary>
        /// インデックス保存パス
        /// </summary>
        public string SrcIndexFile = String.Empty;

        /// <summary>
        /// 一時ファイルパス
        /// </summary>
        public string TempIndexFile = String.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">インデックス保存パス</param>
        public IndexTempFile(string path, string tempUploadDir)
        {
            this.SrcIndexFile = path;
            this.TempIndexFile = GetTempFileName(tempUploadDir);
            // Overwrite must be true because Path.GetTempFileName already creates an empty file at
            // the returned path, and the copy would fail on it otherwise.
            File.Copy(this.SrcIndexFile, this.TempIndexFile, true);
        }

        /// <summary>
        /// 一時ファイルからインデックスファイルパスへ復元します
        /// </summary>
        public void RecoverIndexFile()
        {
            string dirPath = Path.GetDirectoryName(this.SrcIndexFile);
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            // Precondition: nothing may exist at SrcIndexFile, since the two-argument File.Move
            // throws when the destination exists. The temp copy is used up by the move.
            File.Move(this.TempIndexFile, this.SrcIndexFile);
        }

        /// <summary>
        /// 一時インデックスフォルダを削除する
        /// </summary>
        /// <param name="tempUploadDir"></param>
        public static void Clear(string tempUploadDir)
        {
            // Uses the parent of tempUploadDir, the same folder GetTempFileName falls back to, so
            // for C:\Work\Upload it removes C:\Work\PSCIndex. A non-recursive Delete throws
            // IOException if files remain in it.
            string dirPath = Path.GetDirectoryName(tempUploadDir);
            dirPath = Path.Combine(dirPath, TEMP_INDEX_FOLDER);
            if (Directory.Exists(dirPath))
            {
                Directory.Delete(dirPath);
            }
        }

        /// <summary>
        /// インデックスの一時ファイル名を作成します
        /// </summary>
        /// <returns>ファイル名</returns>
        private string GetTempFileName(string tempUploadDir)
        {
            try
            {
                return Path.GetTempFileName();
            }
            catch
            {
                //アクセスが拒否された場合はサブフォルダを使用しそこに作る
                string dir = Path.GetDirectoryName(tempUploadDir);
                dir = Path.Combine(dir, TEMP_INDEX_FOLDER);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                string filePath;
                // Draws random names until one names no existing file at the time of the check.
                do
                {
                    filePath = Path.Combine(dir, Path.GetRandomFileName());
                }
                while (File.Exists(filePath));

                return filePath;
            }
        }
    }
}
