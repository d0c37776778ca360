/*
 * Static file helpers: existence and in-use checks, delete, copy, appending one text file or XML
 * document onto another, summing a folder's size recursively, and testing whether a string
 * survives a round trip through the thread's ANSI code page. The two append methods share one
 * retry policy set by the constants. They make up to RETRY_FILE_COUNT attempts, sleep
 * RETRY_FILE_WAIT milliseconds after each IOException, and rethrow on the last attempt. DelFile
 * and CopyFile log failures through LoggerPSC and swallow them, while the append methods rethrow.
 * IsUnicode is the only caller of the two Kernel32 imports.
 */
using System;
#region

using System.IO;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Runtime.InteropServices;
using System.Xml;
using System.Threading;
using System.Text;

#endregion

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
   /// <summary>
   ///  ファイル存在チェッククラス
   /// </summary>
	public static class FileExist
    {
        #region Private Method
        /// <summary>
        /// WideCharToMultiByte
        ///  変換関数
        /// </summary>
        /// <param name="CodePage">該当コードページ</param>
        /// <param name="dwFlags">アクセス種類</param>
        /// <param name="lpWideCharStr">対象文字列</param>
        /// <param name="cchWideChar">対象文字列文字数</param>
        /// <param name="lpMultiByteStr">変換文字列</param>
        /// <param name="cbMultiByte">変換文字列文字数</param>
        /// <param name="lpDefaultChar">デフォルト文字指定</param>
        /// <param name="lpUsedDefaultChar">デフォルト文字判定フラグ</param>
        /// <returns>
        /// 成功:転送されるバイト数
        /// 失敗:0
        /// </returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern Int32 WideCharToMultiByte(
        UInt32 CodePage,
        UInt32 dwFlags,
        [MarshalAs(UnmanagedType.LPWStr)] String lpWideCharStr,
        Int32 cchWideChar,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] lpMultiByteStr,
        Int32 cbMultiByte,
        IntPtr lpDefaultChar,
        IntPtr lpUsedDefaultChar
        );

        /// <summary>
        /// MultiByteToWideChar
        ///  変換関数
        /// </summary>
        /// <param name="CodePage">該当コードページ</param>
        /// <param name="dwFlags">アクセス種類</param>
        /// <param name="lpMultiByteStr">対象文字列</param>
        /// <param name="cbMultiByte">対象文字列文字数</param>
        /// <param name="lpWideCharStr">変換文字列</param>
        /// <param name="cchWideChar">変換文字列文字数</param>
        /// <returns>
        /// 成功:文字数
        /// 失敗:0
        /// </returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern Int32 MultiByteToWideChar(
        UInt32 CodePage,
        UInt32 dwFlags,
        [MarshalAs(UnmanagedType.LPArray)] Byte[] lpMultiByteStr,
        Int32 cbMultiByte,
        [MarshalAs(UnmanagedType.LPWStr), Out] StringBuilder lpWideCharStr,
        Int32 cchWideChar
        );
	    /// <summary>
	    /// Value 3 is the Win32 identifier for the current thread's ANSI code page; IsUnicode uses
	    /// it for both directions of its round trip.
	    /// </summary>
	    private const uint CP_THREAD_ACP = 3;
	    /// <summary>
	    /// Counts total attempts, not extra retries: the loops run i = 0 to 4 and rethrow when i
	    /// reaches 4.
	    /// </summary>
	    private const int RETRY_FILE_COUNT = 5;
	    /// <summary>
	    /// Chunk size in bytes for the copy loop in AddTXTFile.
	    /// </summary>
	    private const int FILE_BUFFER_SIZE = 1024;
	    /// <summary>
	    /// Milliseconds to sleep between attempts after an IOException.
	    /// </summary>
	    private const int RETRY_FILE_WAIT = 100;
        #endregion
        #region
        /// <summary>
		///  指定無し、ファイルが存在する場合にtrueを返す。 存在しない場合はfalseを返す。
		/// </summary>
		/// <param name="fullPath">ファイルのフルパス</param>
		/// <returns>存在判定結果</returns>
		public static bool IsFileExist(string fullPath)
        {

            //フラグを初期化する。
            bool existFlg = false;

            //ファイルが存在するか判定する。
            if (File.Exists(fullPath))
            {
                //存在判定Flgをtrue
                existFlg = true;
            }

            //存在判定Flgを返す。
            return existFlg;
        }

        /// <summary>
        /// ファイル削除
        /// </summary>
        /// <param name="FilePath"  type="string">指定文件全名</param>
        public static void DelFile(string FilePath)
        {
            // Any exception from the delete, such as one for a read-only file, is logged by
            // message only and swallowed, so callers cannot tell whether the file is gone.
            try
            {
                // A missing file is not an error; the method simply does nothing.
                if (System.IO.File.Exists(FilePath))//如果文件存在
                {
                    FileInfo file = new FileInfo(FilePath);
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(ex.Message);
            }
        }

        /// <summary>
        ///  ファイルコピー
        /// </summary>
        /// <param name="srcFileName">引数1</param>
        /// <param name="destFileName">引数2</param>
        /// <returns>bool 結果</returns>
        public static bool CopyFile(string srcFileName, string destFileName)
        {
            // Returns true only when the source existed and the copy finished; a missing source
            // returns false without logging.
            bool ret = false;
            try
            {
                if (System.IO.File.Exists(srcFileName))
                {
                    // The third argument overwrites an existing destination instead of throwing.
                    System.IO.File.Copy(srcFileName, destFileName, true);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                ret = false;
                // Failures such as a missing destination folder are logged and reported as false
                // rather than thrown.
                LoggerPSC.Default.Error(ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// テキストファイルに内容を追加する。
        /// </summary>
        /// <param name="strSourceFilePath">追加するテキストファイルのパス</param>
        /// <param name="strDestFilePath">内容を追加するテキストファイルのパス</param>
        /// <returns>なし</returns>
        public static void AddTXTFile(string strSourceFilePath, string strDestFilePath)
        {
            System.IO.FileStream fsDest = null;
            System.IO.FileStream fsSource = null;

            // Each pass opens both files afresh; on success the break at the end of the try leaves
            // the loop, so the body runs once unless an IOException occurs.
            for (int i = 0; i < RETRY_FILE_COUNT; i++)
            {
                try
                {
                    // FileMode.Append creates the destination if it is missing and writes at its
                    // end. The destination is opened before the source, so a missing source raises
                    // FileNotFoundException, an IOException subclass that is retried, after the
                    // destination has already been created.
                    fsDest = new System.IO.FileStream(strDestFilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                    fsSource = new System.IO.FileStream(strSourceFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    //byte配列を作る
                    byte[] bytes = new byte[FILE_BUFFER_SIZE];
                    // Copies in FILE_BUFFER_SIZE chunks, writing only readSize bytes of each; Read
                    // returns 0 only at the end of the source. For example a 2500-byte source is
                    // written as 1024, 1024 and 452 bytes.
                    int readSize = 0;
                    // ファイルから読み込んで、最後まで繰り返す
                    while ((readSize = fsSource.Read(bytes, 0, FILE_BUFFER_SIZE)) > 0)
                    {
                        fsDest.Write(bytes, 0, readSize);
                    }

                    // ファイルを閉じる
                    if (fsSource != null)
                    {
                        fsSource.Close();
                        fsSource = null;
                    }

                    if (fsDest != null)
                    {
                        fsDest.Close();
                        fsDest = null;
                    }
                    // Reached only after both streams are closed, ending the retry loop.
                    break;
                }
                catch (System.IO.IOException)
                {
                    // Streams are closed and cleared so the next attempt reopens them; a retry
                    // starts again from the first byte of the source.
                    if (fsSource != null)
                    {
                        fsSource.Close();
                        fsSource = null;
                    }

                    if (fsDest != null)
                    {
                        fsDest.Close();
                        fsDest = null;
                    }

                    // On the fifth attempt the IOException is rethrown to the caller, unlogged,
                    // instead of sleeping.
                    if (i == RETRY_FILE_COUNT - 1)
                    {
                        throw;
                    }
                    Thread.Sleep(RETRY_FILE_WAIT);
                    continue;

                }
                catch (Exception ex)
                {
                    // Any other exception closes the streams, is logged, and is rethrown at once
                    // without retrying.
                    if (fsSource != null)
                    {
                        fsSource.Close();
                    }

                    if (fsDest != null)
                    {
                        fsDest.Close();
                    }
                    LoggerPSC.Default.Error(string.Format("Failed to AddTXTFile.Error:{0}", ex.Message));
                    throw;
                }
            }
        }

        /// <summary>
        /// 対象のxmlファイルに別のxmlファイルを追加する。
        /// </summary>
        /// <param name="strSourceXmlFilePath">追加xmlのパス</param>
        /// <param name="strDestXmlFilePath">対象のxmlのパス</param>
        /// <returns>なし</returns>
        public static void AddXMLFile(string strSourceXmlFilePath, string strDestXmlFilePath)
        {
            XmlDocument destXmlDocument = null;
            XmlDocument sourceXmlDocument = null;
            // flag records progress across attempts: 0 means the documents are not yet loaded and
            // merged, 1 means the merged destination is in memory and only the save remains. A
            // failed save can then be retried without loading and merging again, which would
            // otherwise append the source elements a second time.
            int flag = 0;
            for (int i = 0; i < RETRY_FILE_COUNT; i++)
            {
                try
                {
                    if (0 == flag)
                    {
                        destXmlDocument = new XmlDocument();
                        sourceXmlDocument = new XmlDocument();
                        // With XmlResolver set to null, Load does not fetch external DTDs or
                        // entities referenced by either file.
                        destXmlDocument.XmlResolver = null;
                        sourceXmlDocument.XmlResolver = null;
                        destXmlDocument.Load(strDestXmlFilePath);
                        sourceXmlDocument.Load(strSourceXmlFilePath);

                        //create
                        var destRoot = destXmlDocument.DocumentElement;
                        var sourceRoot = sourceXmlDocument.DocumentElement;
                        // Only element children of the source root are merged; comment, text,
                        // whitespace and processing-instruction children are skipped.
                        foreach (XmlNode node in sourceRoot.ChildNodes)
                        {
                            if (node.NodeType != XmlNodeType.Element)
                            {
                                continue;
                            }
                            // ImportNode with deep set to true copies the element and its whole
                            // subtree into the destination document, which AppendChild needs
                            // because nodes cannot be appended across documents. The copies go
                            // after the destination root's existing children, in source order.
                            XmlNode newNode = destXmlDocument.ImportNode(node, true);
                            destRoot.AppendChild(newNode);
                        }
                        // Moves to the save phase, so a later IOException retry skips the load and
                        // merge.
                        flag++;
                    }

                    if (1 == flag)
                    {
                        //保存
                        destXmlDocument.Save(strDestXmlFilePath);
                    }
                    break;
                }
                catch (System.IO.IOException err)
                {
                    // An IOException during loading discards the documents so the next attempt
                    // reloads from disk; after the merge the in-memory result is kept for the
                    // retried save.
                    if (0 == flag)
                    {
                        if (destXmlDocument != null)
                        {
                            destXmlDocument.RemoveAll();
                            destXmlDocument = null;
                        }

                        if (sourceXmlDocument != null)
                        {
                            sourceXmlDocument.RemoveAll();
                            destXmlDocument = null;
                        }

                    }
                    // Only the final failure is logged before being rethrown; earlier ones just
                    // wait and retry. Exceptions other than IOException, such as XmlException from
                    // malformed XML, are not caught and end the method on the first attempt.
                    if (i == RETRY_FILE_COUNT - 1)   // 最終回目
                    {
                        LoggerPSC.Default.Error(string.Format("Failed to AddXMLFile.Error:{0}", err.Message));
                        throw;
                    }
                    Thread.Sleep(RETRY_FILE_WAIT);
                    continue;
                }
            }
        }
#endregion
        /// <summary>
        /// checkStringは「UTF16」(「UTF16 LE」も含まれ)が判定可能。なか、UTF8が判定不可。
        /// </summary>
        /// <param name="checkString"></param>
        /// <returns></returns>
        public static bool IsUnicode(string checkString)
        {
            // Encodes the string to the thread's ANSI code page and decodes it back. A character
            // with no mapping there is replaced during encoding, so the decoded text differs from
            // the input and the method returns true. Text that maps fully, such as plain ASCII,
            // returns false.
            int iLength = checkString.Length;
            // Two bytes per character covers double-byte code pages, and the spare bytes stay zero
            // so the buffer is terminated for the -1 length used in the decode.
            Byte[] eBuffer = new Byte[iLength * 2 + 2]; //適当に長めに取って
            StringBuilder dBuffer = new StringBuilder(iLength * 2 + 1); //適当に長めに取っておく
            WideCharToMultiByte(CP_THREAD_ACP, 0, checkString, checkString.Length, eBuffer, eBuffer.Length, IntPtr.Zero, IntPtr.Zero);

            // A length of -1 makes the decode stop at the first zero byte, so the decoded length
            // follows the encoded bytes rather than the buffer size. An empty input decodes to an
            // empty string and returns false.
            MultiByteToWideChar(CP_THREAD_ACP, 0, eBuffer, -1, dBuffer, dBuffer.Capacity);

            //変換され文字列と変換する文字列が等しいかどうかで判定する。
            return (!(checkString == dBuffer.ToString()));
        }

        #region "指定フォルダのサイズを取得する/削除する"

        /// <summary>
        /// 指定フォルダのサイズを取得する
        /// </summary>
        /// <param name="dirPath">指定フォルダのフルパス</param>
        /// <returns>指定フォルダのサイズ（単位：Byte)</returns>
        public static long GetDirectoryLength(string dirPath)
        {
            // ディレクトリがない場合
            if (!Directory.Exists(dirPath))
            {
                // 0バイトに指定する
                return 0;
            }

            // Running total for this folder: its own file lengths plus the recursive total of each
            // subfolder. For example two files of 100 and 200 bytes plus a subfolder holding 50
            // bytes give 350.
            long dl = 0;
            var dir = new DirectoryInfo(dirPath);

            try
            {
                //ファイルサイズを取得する
                foreach (FileInfo fi in dir.GetFiles())
                {
                    dl += fi.Length;
                }
                DirectoryInfo[] lDirInfo = dir.GetDirectories();
                //フォルダを取得する
                if (lDirInfo.Length > 0)
                {
                    for (var i = 0; i < lDirInfo.Length; i++)
                    {
                        // Each subfolder call checks existence itself and catches its own
                        // exceptions, returning 0 for a subtree it cannot read.
                        dl += GetDirectoryLength(lDirInfo[i].FullName);
                    }
                }
            }
            catch (Exception)
            {
                //エラーが発生した場合は0に指定する。
                dl = 0;
            }
            // An exception at this level, such as access denied while listing, discards everything
            // counted so far for this folder, including subfolder totals already added.
            return dl;
        }


        #endregion

        /// <summary>
        /// ファイル使用チェッククラス
        /// </summary>
        /// <param name="fileFullPath">ファイル存在チェック</param>
        /// <returns>結果</returns>
        public static bool FileIsUsed(string fileFullPath)
        {
            // Returns true when the file exists but cannot be opened for read-write with no
            // sharing; a missing file returns false.
            bool flag = false;//初始值，//它用来判断文件是否正在使用,为真则在使用,为假则为未使用(状态)
            FileStream stream = null;
            if (!System.IO.File.Exists(fileFullPath))
                flag = false;// (文件不存在)
            else
            {
                try
                {
                    // FileShare.None fails while any other handle is open on the file, so success
                    // shows nobody else has it open at this moment; finally closes the stream
                    // again.
                    stream = System.IO.File.Open(fileFullPath,
                                                 FileMode.Open,
                                                 FileAccess.ReadWrite,
                                                 FileShare.None
                                                 );
                    flag = false;
                }
                catch (IOException)
                {
                    flag = true;
                }
                catch (Exception)
                {
                    // Every other failure, including access denied on a read-only file, also
                    // counts as in use.
                    flag = true;
                }
                finally
                {
                    if (stream != null)
                    {
                        try
                        {
                            // Errors while closing are ignored so they cannot change the result.
                            stream.Close();
                        }
                        catch (Exception)
                        {
                        }
                        stream = null;
                    }
                }
            }
            return flag;
        }
	}
}
