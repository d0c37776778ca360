/*
 * Watches a FileStream on a background thread and flags when its length reaches 2 GB. StartCheck
 * starts the thread on the stream, DocCheck polls every 100 ms, and StopCheck aborts and joins the
 * thread. The thread is created once in the constructor, so StartCheck can start it only once per
 * instance.
 */
using System;
using System.Threading;
using System.IO;

namespace TELDANEX.AlnoRix.Capture.API.Image
{
    /// <summary>
    /// マルチTIFFが2GBを越えていないかチェックするクラス
    /// </summary>
    public class Check2GBMultiTiff
    {
        #region メンバ変数
        private Thread th;
        public bool IsOver2GB;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Check2GBMultiTiff()
        {
            //スレッドを作る。
            th = new Thread(DocCheck);
        }

        /// <summary>
        /// チェックのスレッドを開始する
        /// </summary>
        public void StartCheck(object obj)
        {
            if (th != null)
            {
                th.Start(obj);
            }
        }

        /// <summary>
        /// FileStreamのLengthを監視して2GBを越えたかを判定する。
        /// </summary>
        private void DocCheck(object obj)
        {
            try
            {
                FileStream fs = obj as FileStream;
                if (fs != null)
                {
                    while (true)
                    {
                        // The limit is int.MaxValue + 1, 2,147,483,648 bytes. On reaching it the
                        // stream is closed, so further writes through it fail, and IsOver2GB tells
                        // the writer why.
                        if (fs != null && fs.CanRead && fs.Length >= (long)(int.MaxValue)+1)
                        {
                            IsOver2GB = true;
                            fs.Close();
                            break;
                        }
                        Thread.Sleep(TimeSpan.FromMilliseconds(100));
                    }
                }
            }
            catch
            {
                //ここでは握りつぶす
                //もしObjectDisposeExceptionなどで終了した場合も看過する
            }
        }

        /// <summary>
        /// チェックを終了
        /// </summary>
        public void StopCheck()
        {
            try
            {
                if (th != null)
                {
                    th.Abort();
                    th.Join();
                }
            }
            catch
            {
                //ここでは握りつぶす
            }
        }
    }
}
