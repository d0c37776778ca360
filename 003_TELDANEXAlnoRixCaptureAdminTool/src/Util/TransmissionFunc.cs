/*
 * Downloads files from a remote transmission service over WCF, each batch on its own background
 * worker, fetching each file chunk by chunk with MD5 checks. One shared instance holds a channel
 * factory that Init builds; every download, existence check and checker close creates its channels
 * from it, so Init must run first. DownLoadProfileIcons looks up icon paths for the given
 * profiles, registers a worker under a timestamp key through InitDownload and starts it.
 * Download_DoWork walks the server and local path pairs, skips files that need no download,
 * retries failures, reports progress and finally removes its worker from the shared dictionary.
 * DownloadFile writes verified chunks to a ".tmp" file, buffering up to 8 MiB between writes, and
 * then swaps it in for the destination.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;
using TELDANEX.AlnoRix.Capture.Storage.Interface;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.AdminTool.Model;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// Exposed only through Instance, since the constructor is private; all workers and channels
    /// share this one object's state.
    /// </summary>
    public class TransmissionFunc
    {
        /// <summary>
        /// Created on first read of Instance and reused after that.
        /// </summary>
        private static TransmissionFunc instance;
        /// <summary>
        /// Stays null until Init succeeds, and any CreateChannel call depends on it.
        /// </summary>
        private ChannelFactory<ITransmission> transmissionProxy;
        /// <summary>
        /// Maps each key from InitDownload to its worker. Download_DoWork looks its worker up here
        /// to report progress and removes the entry when it finishes, so a key is only valid while
        /// its batch runs.
        /// </summary>
        private Dictionary<string, BackgroundWorker> downloadWorker = new Dictionary<string, BackgroundWorker>();

        /// <summary>
        /// Constructor
        /// </summary>
        private TransmissionFunc()
        {
        }

        /// <summary>
        /// Instance
        /// </summary>
        public static TransmissionFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TransmissionFunc();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the worker key, or an empty string when infoList is null or empty; in that case
        /// no worker is created and neither callback ever fires.
        /// </summary>
        public string DownLoadProfileIcons(DocumentProfileInfo[] infoList, string settingsFolder, RunWorkerCompletedEventHandler runWorkerComplete = null, ProgressChangedEventHandler progressChanged = null)
        {
            string key = string.Empty;
            if (infoList != null && infoList.Length > 0)
            {
                key = InitDownload(runWorkerComplete, progressChanged);

                List<string> proFileNameList = new List<string>();
                foreach (DocumentProfileInfo info in infoList)
                {
                    proFileNameList.Add(info.m_strDocumentXmlFileName);
                }
                string[] iconFilePathList = StorageProfileFunc.Instance.GetProfileIconPathsList(proFileNameList.ToArray());
                TransmissionObject objOfTrans = new TransmissionObject(iconFilePathList, string.Empty, settingsFolder, null);
                // Carried on the object so Download_DoWork, which only gets the argument, can find
                // its own worker for progress and removal.
                objOfTrans.Key = key;
                this.downloadWorker[key].RunWorkerAsync(objOfTrans);
            }
            return key;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Init()
        {
            try
            {
                // All four timeouts are set to 24 hours and the message size limit to
                // Int32.MaxValue, so long transfers and large chunk messages are not cut off by
                // the binding defaults.
                WSHttpBinding wsBinding = new WSHttpBinding();
                wsBinding.OpenTimeout = new TimeSpan(24, 0, 0);
                wsBinding.CloseTimeout = new TimeSpan(24, 0, 0);
                wsBinding.SendTimeout = new TimeSpan(24, 0, 0);
                wsBinding.ReceiveTimeout = new TimeSpan(24, 0, 0);
                wsBinding.MaxReceivedMessageSize = Int32.MaxValue;
                wsBinding.Security.Mode = SecurityMode.None;

                string address = string.Format("http://{0}/TransmissionService.svc",Utilities.m_PSCSettings.m_strStorageSeverAddress);
                Uri uri = new Uri(address);
                this.transmissionProxy = new ChannelFactory<ITransmission>(wsBinding, new EndpointAddress(uri, new AddressHeader[0]));
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the factory keeps whatever value it had before, which
                // is null on a first call.
                LoggerPSC.Default.Error(string.Format("Failed to Init.Error:{0}", ex.Message));
            }
        }
        #region Downlaod
        /// <summary>
        /// Download work
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Download_DoWork(object sender, DoWorkEventArgs e)
        {
            // A missing or wrong-typed argument ends the work without setting e.Result.
            TransmissionObject transObj = e.Argument as TransmissionObject;
            BackgroundWorker work = sender as BackgroundWorker;
            if (transObj == null)
            {
                return;
            }

            Exception transEx = null;
            // Runs only as far as the shorter list. With 3 server names and 2 local names, only 2
            // files are handled.
            for (int i = 0; i < transObj.ServerFileNameList.Count && i < transObj.LocalFileNameList.Count; i++)
            {
                bool downloadEnable = true;
                int retryCount = 0;
                // Each file gets up to 11 attempts. An exception waits 5 seconds and retries up to
                // 10 times; after that the exception is kept and the whole batch stops.
                while (true)
                {
                    try
                    {
                        if (work != null && work.CancellationPending)
                        {
                            e.Cancel = true;
                            downloadEnable = false;
                        }
                        else if (!this.IsExistFileOnLocal(transObj.ServerFileNameList[i], transObj.LocalFileNameList[i]))
                        {
                            TransmissionState ret = DownloadFile(work, transObj.ServerFileNameList[i], transObj.LocalFileNameList[i], transObj.Authorization);
                            // CANCEL or UNEXCEPTED stops the whole batch. FILE_NOT_EXIST does not,
                            // so the loop moves on to the next file.
                            if (ret == TransmissionState.CANCEL || ret == TransmissionState.UNEXCEPTED)
                            {
                                e.Cancel = true;
                                downloadEnable = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (retryCount < 10)
                        {
                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
                            retryCount++;
                            continue;
                        }
                        else
                        {
                            downloadEnable = false;
                            transEx = ex;
                            break;
                        }
                    }
                    // Reached after a successful check or download, or after a cancel, so no retry
                    // happens in those cases.
                    break;
                }

                if (!downloadEnable)
                {
                    break;
                }

                // Progress counts handled files, including skipped ones. For example, after the
                // first of 4 files it is (1/4)*100 = 25. It is reported only when a progress
                // handler was registered, because only then is WorkerReportsProgress turned on.
                if (this.downloadWorker.ContainsKey(transObj.Key) && this.downloadWorker[transObj.Key].WorkerReportsProgress)
                {
                    double parcent = (double)(i + 1)/transObj.ServerFileNameList.Count * 100.0;
                    this.downloadWorker[transObj.Key].ReportProgress((int)parcent);
                }
            }

            // Runs whatever the outcome, so the service is asked to close the checker for this
            // authorization after every batch.
            if (transObj.Authorization != null)
            {
                this.TryCloseTransChecker(transObj.Authorization.CheckID);
            }

            if (!string.IsNullOrEmpty(transObj.Key) && this.downloadWorker.ContainsKey(transObj.Key))
            {
                this.downloadWorker.Remove(transObj.Key);
            }

            // TransEx is the exception kept after the retries ran out, and null otherwise. When
            // e.Cancel is set, reading Result in the completed handler throws, so handlers must
            // check Cancelled first.
            transObj.TransEx = transEx;
            e.Result = transObj;
        }

        /// <summary>
        /// Download.
        /// 1. Download file from server.
        /// 2. Check if downloaded file is correct.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="srcFileFullName"></param>
        /// <param name="dstFileFullName"></param>
        /// <returns></returns>
        private TransmissionState DownloadFile(object sender, string srcFileFullName, string dstFileFullName, TransmissionAuthorization authorization)
        {
            TransmissionState ret = TransmissionState.START;
            ITransmission client = this.transmissionProxy.CreateChannel();
            BackgroundWorker work = sender as BackgroundWorker;

            // Data goes into "name.tmp" first, so the destination is only replaced once the file
            // has arrived in full.
            string tmpDstFileFullName = dstFileFullName + ".tmp";
            string tmpDstBasePath = System.IO.Path.GetDirectoryName(tmpDstFileFullName);
            if (!System.IO.Directory.Exists(tmpDstBasePath))
            {
                System.IO.Directory.CreateDirectory(tmpDstBasePath);
            }

            // FileMode.Create truncates any ".tmp" file left from an earlier attempt.
            FileStream tmpDstStream = new FileStream(tmpDstFileFullName, FileMode.Create, FileAccess.Write);

            // This is the state sent with each request. It is START on the first call, RUNNING
            // after an accepted chunk, and AGAIN after a checksum mismatch.
            TransmissionState downloadState = TransmissionState.START;
            List<byte> temp = new List<byte>();
            int tempLength = 0;
            try
            {
                while (true)
                {
                    FileTransmissionMessage fileTransMsg = new FileTransmissionMessage();

                    // Repeats the request until a chunk passes its check, END arrives, an error
                    // state arrives or a cancel is pending. A mismatch has no retry limit.
                    while (true)
                    {
                        if (work != null && work.CancellationPending)
                        {
                            fileTransMsg.TransmissionState = TransmissionState.CANCEL;
                            break;
                        }

                        fileTransMsg = client.DownloadFile(srcFileFullName, downloadState, authorization,true);

                        // An END message is accepted without checking its MD5. Other chunks must
                        // match the upper-case hex MD5 of their Buffer in an exact, case-sensitive
                        // string compare.
                        if (fileTransMsg.TransmissionState == TransmissionState.END || fileTransMsg.Md5Code == this.GetMd5Code(fileTransMsg.Buffer))
                        {
                            downloadState = TransmissionState.RUNNING;
                            break;
                        }
                        else if(fileTransMsg.TransmissionState == TransmissionState.FILE_NOT_EXIST || fileTransMsg.TransmissionState == TransmissionState.UNEXCEPTED)
                        {
                            //サーバー側で何かエラーが出ている可能性があるのでやめます
                            break;
                        }
                        else
                        {
                            downloadState = TransmissionState.AGAIN;
                            continue;
                        }
                    }

                    // Writes out the bytes still buffered. Only data from earlier chunks is in
                    // temp, because this message's Buffer is not added. The stream is closed
                    // before the move so the file is no longer held open.
                    if (fileTransMsg.TransmissionState == TransmissionState.END)
                    {
                        tmpDstStream.Write(temp.ToArray(), 0, tempLength);
                        temp.Clear();
                        tempLength = 0;

                        tmpDstStream.Close();
                        // File.Move fails when the target exists, so the old file is deleted
                        // first.
                        if (System.IO.File.Exists(dstFileFullName))
                        {
                            System.IO.File.Delete(dstFileFullName);
                        }
                        System.IO.File.Move(tmpDstFileFullName, dstFileFullName);
                        ret = TransmissionState.END;
                        break;
                    }
                    else if (fileTransMsg.TransmissionState == TransmissionState.FILE_NOT_EXIST || fileTransMsg.TransmissionState == TransmissionState.UNEXCEPTED || fileTransMsg.TransmissionState == TransmissionState.CANCEL)
                    {
                        LoggerPSC.Default.Error(string.Format("Download file error :{0}, {1}", Path.GetFileName(dstFileFullName), fileTransMsg.TransmissionState.ToString()));
                        tmpDstStream.Close();
                        System.IO.File.Delete(tmpDstFileFullName);
                        ret = fileTransMsg.TransmissionState;
                        break;
                    }

                    // The server-reported TransmissionLength, not the buffer size, sets how many
                    // bytes are written. It must therefore not exceed the bytes actually held in
                    // temp.
                    temp.AddRange(fileTransMsg.Buffer);
                    tempLength += fileTransMsg.TransmissionLength;
                    // Flushes once 8192*1024 = 8,388,608 bytes are buffered. With 1 MiB chunks,
                    // that happens after every eighth chunk.
                    if (tempLength >= 8192 * 1024)
                    {
                        tmpDstStream.Write(temp.ToArray(), 0, tempLength);
                        temp.Clear();
                        tempLength = 0;
                    }
                    System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(10));
                }// while(true)
            }
            finally
            {
                // Releases the file handle even when a service call throws. The Dispose after an
                // earlier Close does no harm.
                tmpDstStream.Dispose();
            }

            return ret;
        }
        #endregion// Downlaod

        #region Common

        /// <summary>
        /// Check if file exist.
        /// </summary>
        /// <param name="srcFileFullName">Server file path</param>
        /// <param name="dstFileFullName">Local file path</param>
        /// <returns></returns>
        public bool IsExistFileOnLocal(string srcFileFullName, string dstFileFullName)
        {
            bool ret = false;
            try
            {
                ITransmission client = this.transmissionProxy.CreateChannel();
                if (File.Exists(dstFileFullName))
                {
                    // The hash covers the whole file, because the stream is freshly opened at
                    // position 0.
                    FileStream dstFileStream = new FileStream(dstFileFullName, FileMode.Open, FileAccess.Read);
                    string md5 = GetMd5Code(dstFileStream);
                    dstFileStream.Close();
                    if (client.CheckFile(srcFileFullName, md5))
                    {
                        ret = true;
                    }
                }
                else if (!client.IsFileExistOnServer(srcFileFullName))
                {
                    ret = true;
                }
                this.CloseChannel(client);
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Close channel
        /// </summary>
        /// <param name="client"></param>
        private void CloseChannel(ITransmission client)
        {
            LoggerPSC.Default.Debug(string.Format("{0} {1}:Start", "TransmissionFunc.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
            ICommunicationObject transmissionClient = client as ICommunicationObject;
            try
            {
                if (transmissionClient == null)
                {
                    LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "TransmissionFunc.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
                    return;
                }
                transmissionClient.Close();
            }
            catch
            {
            }
            finally
            {
                if (transmissionClient != null)
                {
                    transmissionClient.Abort();
                }
            }
            LoggerPSC.Default.Debug(string.Format("{0} {1}:End", "TransmissionFunc.cs", System.Reflection.MethodInfo.GetCurrentMethod()));
        }

        #region Md5
        /// <summary>
        /// To Md5
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private string GetMd5Code(byte[] bytes)
        {
            string newFileName = string.Empty;
            try
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] md5Bytes = md5.ComputeHash(bytes);
                newFileName = BitConverter.ToString(md5Bytes);
                newFileName = newFileName.Replace("-", "");
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMd5Code : {0}", ex.Message));
            }
            return newFileName;
        }

        /// <summary>
        /// To Md5
        /// </summary>
        /// <param name="fs"></param>
        private string GetMd5Code(FileStream fs)
        {
            string newFileName = string.Empty;
            try
            {
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] md5Bytes = md5.ComputeHash(fs);
                newFileName = BitConverter.ToString(md5Bytes);
                newFileName = newFileName.Replace("-", "");
                return newFileName;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMd5Code : {0}", ex.Message));
            }
            return newFileName;
        }
        #endregion// Md5

        /// <summary>
        /// Asks the service to close the checker with this id. Failures are only logged, so the end
        /// of a batch is never affected.
        /// </summary>
        private void TryCloseTransChecker(string id)
        {
            try
            {
                ITransmission client = this.transmissionProxy.CreateChannel();
                client.CloseTransChecker(id);
                this.CloseChannel(client);
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to TryCloseTransChecker.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// The key is local time down to ten-thousandths of a second, 18 digits long. Two calls in
        /// the same tick get the same key, and the second worker replaces the first entry.
        /// </summary>
        private string InitDownload(RunWorkerCompletedEventHandler runWorkerComplete, ProgressChangedEventHandler progressChanged)
        {
            string key = DateTime.Now.ToString("yyyyMMddHHmmssffff");
            this.downloadWorker[key] = new BackgroundWorker();
            this.downloadWorker[key].WorkerSupportsCancellation = true;
            this.downloadWorker[key].DoWork += new DoWorkEventHandler(this.Download_DoWork);

            // Makes sure every worker has a completed handler, falling back to the empty default.
            if (runWorkerComplete == null)
            {
                runWorkerComplete = new RunWorkerCompletedEventHandler(this.DownloadCommonWorkerCompleted);
            }
            this.downloadWorker[key].RunWorkerCompleted += runWorkerComplete;
            // Progress is enabled only together with a handler. Download_DoWork checks this flag
            // before calling ReportProgress, which throws when the flag is off.
            if (progressChanged != null)
            {
                this.downloadWorker[key].WorkerReportsProgress = true;
                this.downloadWorker[key].ProgressChanged += progressChanged;
            }

            return key;
        }

        /// <summary>
        /// No-op used when the caller passes no completion handler.
        /// </summary>
        private void DownloadCommonWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        #endregion// Common
    }

}
