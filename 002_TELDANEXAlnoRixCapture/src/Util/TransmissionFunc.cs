/*
 * Uploads and downloads jobs, profiles and the scanner profile file through the remote
 * transmission and profile services, each transfer on its own BackgroundWorker. Each public entry
 * method calls InitUpload or InitDownload to create a worker under a fresh GUID key. Where needed
 * it then registers the files and an authorization with the service, fills a TransmissionObject
 * and starts the worker with it. Upload_DoWork and Download_DoWork loop over the files with
 * retries, move data in chunks, remove their key and return the object with any error in TransEx.
 * One syncRoot lock guards both worker dictionaries and the per-profile download flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;

using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.TransmissionService;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// Transモジュール提供機能クラス
    /// </summary>
    public class TransmissionFunc
    {
        #region フィールド

        /// <summary>
        /// インスタンス
        /// </summary>
        private static TransmissionFunc instance;

        /// <summary>
        /// Upload処理を行うためのワーカーを格納します
        /// Keyはこのキーを格納した<see cref="TransmissionObject"/>クラスのKeyプロパティです
        /// </summary>
        private Dictionary<string, BackgroundWorker> uploadWorker = new Dictionary<string, BackgroundWorker>();

        /// <summary>
        /// Download処理を行うためのワーカーを格納します
        /// Keyはこのキーを格納した<see cref="TransmissionObject"/>クラスのKeyプロパティです
        /// </summary>
        private Dictionary<string, BackgroundWorker> downloadWorker = new Dictionary<string, BackgroundWorker>();

        /// <summary>
        /// download処理時にロックするプロファイルキー値を格納します
        /// Keyはプロファイル名です
        /// </summary>
        private Dictionary<string, bool> downloadProfileLock = new Dictionary<string, bool>();

        /// <summary>
        /// Synclock用オブジェクトです
        /// </summary>
        private object syncRoot = new object();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private TransmissionFunc()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// インスタンスを取得します
        /// </summary>
        public static TransmissionFunc Instance
        {
            get
            {
                // Creates the instance on first access and returns that same object afterwards, so
                // every caller shares the worker dictionaries, the profile lock table and syncRoot
                // held by it.
                if (TransmissionFunc.instance == null)
                {
                    TransmissionFunc.instance = new TransmissionFunc();
                }

                return TransmissionFunc.instance;
            }
        }

        #endregion

        #region Publicメソッド

        /// <summary>
        /// ジョブをアップロードします
        /// </summary>
        /// <param name="jobId">アップロード対象ジョブID</param>
        /// <param name="uploadJobProcType">ジョブ送信処理タイプ</param>
        /// <param name="runWorkerComplete">ジョブ送信完了イベント</param>
        /// <param name="transObj">送信処理情報クラス</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// アップロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string UploadJob(string jobId, CommonFunc.PROCESS_TYPE uploadJobProcType, RunWorkerCompletedEventHandler runWorkerComplete = null, TransmissionObject transObj = null, ProgressChangedEventHandler progressChanged = null)
        {
            // The worker must exist under its key before RunWorkerAsync below. InitUpload
            // registers it in uploadWorker, and Upload_DoWork removes that entry again when it
            // finishes, using the key copied onto transObj.
            string key = this.InitUpload(runWorkerComplete, progressChanged);

            // A caller-supplied transObj keeps flags set beforehand, such as DoCheckAbort or
            // DoDelayToCallCompletedEvent, which Upload_DoWork reads. It is reinitialised for this
            // job with false as the second argument, where UploadProfile passes true.
            if (transObj == null)
            {
                transObj = new TransmissionObject(jobId, false);
            }
            else
            {
                transObj.InitUpload(jobId, false);
            }

            // Upload_DoWork passes this type together with JobId to
            // GlobalVariablesModel.IsJobAborted before each file when DoCheckAbort is set.
            transObj.UploadJobProcType = uploadJobProcType;
            transObj.Key = key;
            // RunWorkerAsync returns at once and the upload runs on a pool thread. The outcome
            // reaches the RunWorkerCompleted handler as e.Result, so the returned key is the only
            // handle the caller gets.
            this.uploadWorker[key].RunWorkerAsync(transObj);
            return key;
        }

        /// <summary>
        /// プロファイルをアップロードします
        /// </summary>
        /// <param name="profileName">アップロード対象プロファイル名</param>
        /// <param name="runWorkerComplete">ジョブ送信完了イベント</param>
        /// <param name="transObj">送信処理情報クラス</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// アップロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string UploadProfile(string profileName, RunWorkerCompletedEventHandler runWorkerComplete = null, TransmissionObject transObj = null, ProgressChangedEventHandler progressChanged = null)
        {
            // Same sequence as UploadJob, except that UploadJobProcType is left as it already is
            // on transObj.
            string key = this.InitUpload(runWorkerComplete, progressChanged);

            if (transObj == null)
            {
                transObj = new TransmissionObject(profileName, true);
            }
            else
            {
                transObj.InitUpload(profileName, true);
            }

            transObj.Key = key;
            this.uploadWorker[key].RunWorkerAsync(transObj);
            return key;
        }

        /// <summary>
        /// 共通情報ファイルをアップロードします
        /// </summary>
        /// <param name="runWorkerComplete">ジョブ送信完了イベント</param>
        /// <param name="transObj">送信処理情報クラス</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// アップロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string UploadScannerProfile(RunWorkerCompletedEventHandler runWorkerComplete = null, TransmissionObject transObj = null, ProgressChangedEventHandler progressChanged = null)
        {
            // Unlike the other upload methods, a supplied transObj is not reinitialised here. Only
            // Position, the file list and Key are overwritten, and any other values it carries are
            // kept.
            string key = this.InitUpload(runWorkerComplete, progressChanged);
            if (transObj == null)
            {
                transObj = new TransmissionObject();
            }

            // SCANNER_PROFILE makes the default completion handler UploadCommonWorkerCompleted end
            // the scanner profile edit sessions. GetTransFileInfo has no case for this position,
            // so each file goes up with a TransmissionFileInfo whose properties are not assigned
            // there.
            transObj.Position = TransmissionPosition.SCANNER_PROFILE;
            transObj.LocalFileNameList = new List<string>();
            // The list holds exactly one path, ScannerProfile.pav in the settings directory, and
            // whatever list transObj held before is replaced.
            transObj.LocalFileNameList.Add(System.IO.Path.Combine(CommonFunc.SettingFilesDirectory, "ScannerProfile.pav"));
            transObj.Key = key;
            this.uploadWorker[key].RunWorkerAsync(transObj);
            return key;
        }

        /// <summary>
        /// ジョブをダウンロードします
        /// </summary>
        /// <param name="suspendJobBean">ダウンロード対象ジョブdto</param>
        /// <param name="shareFolder">共有フォルダディレクトリパス</param>
        /// <param name="runWorkerComplete">ジョブ受信完了イベント</param>
        /// <param name="transObj">送信処理情報クラス</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// ダウンロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string DownloadJob(SuspendJobBean suspendJobBean, string shareFolder, RunWorkerCompletedEventHandler runWorkerComplete = null, TransmissionObject transObj = null, ProgressChangedEventHandler progressChanged = null)
        {
            // The key is created before any service call so that the catch block below can remove
            // the unused worker if a call fails. The exception is then rethrown and the caller
            // receives no key.
            string key = this.InitDownload(runWorkerComplete, progressChanged);
            try
            {
                ProfileClient profClient = new ProfileClient();
                // The profile service supplies the server-side paths of the files that belong to
                // the suspended job.
                string[] fileList = profClient.GetServerJobFilePathList(suspendJobBean);
                profClient.Close();

                TransmissionClient transmission = new TransmissionClient();
                // SetTransChecker registers the file list with the transmission service and
                // returns a check ID. The authorization stored under that ID accompanies every
                // DownloadFile request, and Download_DoWork closes it at the end through
                // TryCloseTransChecker.
                string checkerId = transmission.SetTransChecker(fileList);
                TransmissionAuthorization auth = new TransmissionAuthorization();
                auth.CheckID = checkerId;
                auth.Position = TransmissionPosition.SHARE;
                auth.JobID = suspendJobBean.m_JobID;
                // Job downloads identify the requester by the current user ID, whereas
                // DownloadProfile and DownloadScannerProfile take the request ID as a parameter.
                auth.RequestID = StorageProfileFunc.GetUserID();
                transmission.SetAuthorization(checkerId, auth);
                transmission.Close();

                if (transObj == null)
                {
                    transObj = new TransmissionObject(fileList, suspendJobBean, shareFolder, auth);
                }
                else
                {
                    transObj.InitDownloadJob(fileList, suspendJobBean, shareFolder, auth);
                }

                // Download_DoWork takes no entry in downloadProfileLock for SHARE, so several job
                // downloads can run their transfer loops at the same time.
                transObj.Position = TransmissionPosition.SHARE;
                transObj.Key = key;
                this.downloadWorker[key].RunWorkerAsync(transObj);
            }
            catch (Exception ex)
            {
                // The worker threads also change this dictionary, so the removal happens under
                // syncRoot, as every add and remove in this class does.
                lock (this.syncRoot)
                {
                    this.downloadWorker.Remove(key);
                }

                LoggerPSC.Default.Error(string.Format("Failed to DownloadJob.Error:{0}", ex.Message));
                throw;
            }

            return key;
        }

        /// <summary>
        /// 共通情報ファイルをダウンロードします
        /// </summary>
        /// <param name="settingsFolder">配置先設定フォルダパス</param>
        /// <param name="requestId">要求ID</param>
        /// <param name="runWorkerComplete">ファイル受信完了イベント</param>
        /// <param name="transObj">送信処理情報クラス</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// ダウンロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string DownloadScannerProfile(string settingsFolder, string requestId, RunWorkerCompletedEventHandler runWorkerComplete = null, TransmissionObject transObj = null, ProgressChangedEventHandler progressChanged = null)
        {
            string key = this.InitDownload(runWorkerComplete, progressChanged);
            try
            {
                TransmissionAuthorization auth = new TransmissionAuthorization();
                List<string> fileList = new List<string>();
                ProfileClient profClient = new ProfileClient();
                // The scanner profile is a single file. Its server path comes from the profile
                // service, and the list is turned into an array for each call that needs one.
                fileList.Add(profClient.GetScannerProfilePath());
                profClient.Close();

                TransmissionClient transmission = new TransmissionClient();
                string checkerId = transmission.SetTransChecker(fileList.ToArray());
                auth.CheckID = checkerId;
                auth.Position = TransmissionPosition.SCANNER_PROFILE;
                auth.RequestID = requestId;
                transmission.SetAuthorization(checkerId, auth);
                transmission.Close();

                if (transObj == null)
                {
                    // The profile name passed on is ScannerProfile, the file name without its
                    // extension, and settingsFolder is passed on as the destination folder.
                    transObj = new TransmissionObject(fileList.ToArray(), Path.GetFileNameWithoutExtension("ScannerProfile.pav"), settingsFolder, auth);
                }
                else
                {
                    transObj.InitDownloadProfile(fileList.ToArray(), Path.GetFileNameWithoutExtension("ScannerProfile.pav"), settingsFolder, auth);
                }

                // With DoLockProfile set and Position SCANNER_PROFILE, Download_DoWork holds the
                // ScannerProfile.pav flag in downloadProfileLock while it runs. A second scanner
                // profile download waits until this one clears the flag.
                transObj.DoLockProfile = true;
                transObj.Position = TransmissionPosition.SCANNER_PROFILE;
                transObj.Key = key;
                this.downloadWorker[key].RunWorkerAsync(transObj);
            }
            catch (Exception ex)
            {
                lock (this.syncRoot)
                {
                    this.downloadWorker.Remove(key);
                }

                LoggerPSC.Default.Error(string.Format("Failed to DownloadScannerProfile.Error:{0}", ex.Message));
                throw;
            }

            return key;
        }

        /// <summary>
        /// プロファイルをダウンロードします
        /// </summary>
        /// <param name="documentTypeFileName">ドキュメントタイプファイル名</param>
        /// <param name="settingsFolder">配置先設定フォルダパス</param>
        /// <param name="requestId">要求ID</param>
        /// <param name="runWorkerComplete">ジョブ送信完了イベント</param>
        /// <param name="transObj">送信処理情報クラス</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// ダウンロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string DownloadProfile(string documentTypeFileName, string settingsFolder, string requestId, RunWorkerCompletedEventHandler runWorkerComplete = null, TransmissionObject transObj = null, ProgressChangedEventHandler progressChanged = null)
        {
            LoggerPSC.Default.Debug(string.Format("TransmissionFunc.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            string key = string.Empty;

            // 初期化
            key = this.InitDownload(runWorkerComplete, progressChanged);
            try
            {
                TransmissionAuthorization auth = new TransmissionAuthorization();
                string[] fileList = null;
                ProfileClient profClient = new ProfileClient();

                RequestMessage reqMsg = StorageProfileFunc.Instance.GetRequestMessage(documentTypeFileName, RequestMessage.RequestType.GET_PROFILE_PATH_LIST);
                // DoNotGetConifgJobPath is chosen in this order. A supplied transObj decides
                // through DoNotDownloadAllFile. Without one, a call with no completion handler
                // sets it to true and a call with a handler sets it to false. For example,
                // DownloadProfile(name, folder, id) with nothing else sends true.
                if (transObj != null)
                {
                    reqMsg.DoNotGetConifgJobPath = transObj.DoNotDownloadAllFile;
                }
                else if (runWorkerComplete == null)
                {
                    reqMsg.DoNotGetConifgJobPath = true;
                }
                else
                {
                    reqMsg.DoNotGetConifgJobPath = false;
                }

                fileList = profClient.GetProfileFilePathList(reqMsg);
                profClient.Close();

                // 認証クラスを作成し、認証処理に渡します
                TransmissionClient transmission = new TransmissionClient();
                string checkerId = transmission.SetTransChecker(fileList);
                auth.CheckID = checkerId;
                auth.Position = TransmissionPosition.SETTINGS;
                // DocumentTypeProfileXmlName is the key Download_DoWork uses in
                // downloadProfileLock. When two downloads of the same document type file overlap,
                // the second waits for the first to release that flag.
                auth.DocumentTypeProfileXmlName = documentTypeFileName;
                auth.RequestID = requestId;
                transmission.SetAuthorization(checkerId, auth);
                transmission.Close();

                if (transObj == null)
                {
                    transObj = new TransmissionObject(fileList, Path.GetFileNameWithoutExtension(documentTypeFileName), settingsFolder, auth);
                }
                else
                {
                    transObj.InitDownloadProfile(fileList, Path.GetFileNameWithoutExtension(documentTypeFileName), settingsFolder, auth);
                }

                // ProfileName receives the full file name including its extension, while the name
                // passed to the constructor or InitDownloadProfile has the extension stripped.
                transObj.ProfileName = documentTypeFileName;
                transObj.DoLockProfile = true;
                transObj.Position = TransmissionPosition.SETTINGS;
                transObj.Key = key;
                this.downloadWorker[key].RunWorkerAsync(transObj);
            }
            catch (Exception ex)
            {
                lock (this.syncRoot)
                {
                    this.downloadWorker.Remove(key);
                }

                LoggerPSC.Default.Error(string.Format("Failed to DownloadProfile.Error:{0}", ex.Message));
                throw;
            }

            LoggerPSC.Default.Debug(string.Format("TransmissionFunc.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return key;
        }

        /// <summary>
        /// プロファイルアイコンをダウンロードします
        /// </summary>
        /// <param name="infoList">プロファイル情報</param>
        /// <param name="settingsFolder">配置先設定フォルダパス</param>
        /// <param name="runWorkerComplete">ファイル受信完了イベント</param>
        /// <param name="progressChanged">進捗表示処理</param>
        /// <returns>
        /// ダウンロード関連処理を一意に識別するキー
        /// この値は、このクラスのインスタンスを取得し、各種api引数に渡す必要があります
        /// </returns>
        public string DownLoadProfileIcons(DocumentProfileInfo[] infoList, string settingsFolder, RunWorkerCompletedEventHandler runWorkerComplete = null, ProgressChangedEventHandler progressChanged = null)
        {
            string key = string.Empty;
            // With a null or empty list no worker is created and string.Empty is returned, so an
            // empty key means nothing was started.
            if (infoList != null && infoList.Length != 0)
            {
                TransmissionAuthorization auth = new TransmissionAuthorization();
                //初期化
                key = this.InitDownload(runWorkerComplete, progressChanged);
                List<string> fileList = new List<string>();
                foreach (DocumentProfileInfo info in infoList)
                {
                    // The document XML names serve twice: as the file list registered with the
                    // checker, and as the query for the icon paths that are actually downloaded.
                    fileList.Add(info.m_strDocumentXmlFileName);
                }

                TransmissionClient transmission = new TransmissionClient();
                string checkerId = transmission.SetTransChecker(fileList.ToArray());
                auth.CheckID = checkerId;
                auth.Position = TransmissionPosition.SETTINGS;
                auth.RequestID = StorageProfileFunc.GetUserID();
                transmission.SetAuthorization(checkerId, auth);
                transmission.Close();

                ProfileClient profClient = new ProfileClient();
                string[] iconPathList = profClient.GetProfileIconPathsList(fileList.ToArray());
                profClient.Close();

                // The authorization is assigned after construction instead of through the
                // constructor. Unlike DownloadProfile, no DocumentTypeProfileXmlName is set on it
                // and DoLockProfile is not set on the object.
                var transObj = new TransmissionObject(iconPathList, string.Empty, settingsFolder, null);
                transObj.Authorization = auth;
                transObj.Position = TransmissionPosition.SETTINGS;
                transObj.Key = key;
                this.downloadWorker[key].RunWorkerAsync(transObj);
            }

            return key;
        }

        #endregion

        #region Privateメソッド

        /// <summary>
        /// ファイルをアップロードします。
        /// </summary>
        /// <param name="srcFileFullName">転送元ファイルフルパス</param>
        /// <param name="position">ジョブorプロファイル</param>
        /// <param name="fi">転送管理用情報</param>
        private void UploadFile(string srcFileFullName, TransmissionPosition position, TransmissionFileInfo fi)
        {
            //転送元ファイルが存在しない場合はExceptionをスロー
            if (!System.IO.File.Exists(srcFileFullName))
            {
                // This check runs before any client is created. Upload_DoWork checks existence
                // first as well, and catches this exception like any other failed attempt.
                throw new System.IO.FileNotFoundException(string.Format("File[{0}] not found.", srcFileFullName));
            }

            TransmissionClient transmission = new TransmissionClient();
            ProfileClient profClient = new ProfileClient();
            try
            {
                // Chunk size in bytes, taken from the settings. For example, a setting of 512
                // gives chunks of 524288 bytes.
                int transUnit = this.GetTransUnit();

                FileTransmissionMessage sendMsg = new FileTransmissionMessage();
                //ファイル名
                sendMsg.FileName = Path.GetFileName(srcFileFullName);
                //処理位置
                sendMsg.Position = position;
                sendMsg.FileInfo = fi;
                FileTransmissionMessage recvMsg = new FileTransmissionMessage();
                //送信バイト数
                byte[] transData = new byte[transUnit];
                int transLength = 0;

                // The file goes up as a sequence of messages. The first chunk carries START and
                // later chunks RUNNING. A final message with END and no buffer closes the file on
                // the server.
                using (FileStream fs = new FileStream(srcFileFullName, FileMode.Open, FileAccess.Read))
                {
                    sendMsg.TransmissionState = TransmissionState.START;

                    // transData is reused for every read, so the last chunk may be shorter than
                    // the array. TransmissionLength tells the service how many leading bytes are
                    // valid, while the MD5 below is computed over the whole array.
                    while ((transLength = fs.Read(transData, 0, transUnit)) != 0)
                    {
                        sendMsg.TransmissionLength = transLength;
                        sendMsg.Buffer = transData;
                        // GetMd5Code returns an empty string when MD5 checking is off, so Md5Code
                        // is then empty.
                        sendMsg.Md5Code = this.GetMd5Code(transData, srcFileFullName);
                        sendMsg.DoMd5Check = GlobalVariablesModel.ReadOnlySettings.m_bDoMd5Check;
                        // The same chunk is resent every 100 ms until the service replies
                        // ACCECPTED or returns an error message. This loop has no attempt limit of
                        // its own.
                        while (true)
                        {
                            recvMsg = transmission.UploadFile(sendMsg, null);
                            if (recvMsg.TransmissionState == TransmissionState.ACCECPTED || !string.IsNullOrEmpty(recvMsg.ExMessage))
                            {
                                break;
                            }
                            else
                            {
                                Thread.Sleep(TimeSpan.FromMilliseconds(100));
                            }
                        }

                        if (!string.IsNullOrEmpty(recvMsg.ExMessage))
                        {
                            throw new Exception(recvMsg.ExMessage);
                        }

                        // m_iTransmissionReq is a pause in milliseconds after each accepted chunk.
                        // A value of 0 or below sends the chunks back to back.
                        if (GlobalVariablesModel.ReadOnlySettings.m_iTransmissionReq > 0)
                        {
                            int transRequirement = GlobalVariablesModel.ReadOnlySettings.m_iTransmissionReq;
                            Thread.Sleep(TimeSpan.FromMilliseconds(transRequirement));
                        }

                        // Only the first chunk is marked START; every later chunk is RUNNING.
                        sendMsg.TransmissionState = TransmissionState.RUNNING;
                    }

                    // A service error on any chunk is raised at once, before END is sent, so the
                    // server file is never finalised on failure.
                    if (!string.IsNullOrEmpty(recvMsg.ExMessage))
                    {
                        throw new Exception(recvMsg.ExMessage);
                    }

                    // The END message carries no data. An error reported in reply is thrown, so
                    // the retry loop in Upload_DoWork sees it.
                    sendMsg.TransmissionState = TransmissionState.END;
                    sendMsg.Buffer = null;

                    try
                    {
                        recvMsg = transmission.UploadFile(sendMsg, null);
                        if (!string.IsNullOrEmpty(recvMsg.ExMessage))
                        {
                            throw new Exception(recvMsg.ExMessage);
                        }
                    }
                    catch
                    {
                        throw;
                    }

                    fs.Flush();
                    fs.Close();
                }

                // The transmission client is closed on both the success path and the failure path,
                // and on failure the exception is passed on afterwards.
                transmission.Close();
            }
            catch
            {
                transmission.Close();
                throw;
            }
        }

        /// <summary>
        /// 送信ブロックサイズを取得します
        /// </summary>
        /// <returns>送信バッファー</returns>
        private int GetTransUnit()
        {
            // The setting is in kilobytes. Zero, a negative value, a product that wraps to zero or
            // below, or an exception while reading it all give the fallback of 2 MiB, which is
            // 2097152 bytes. The initial 2 is overwritten in every path.
            int transUnit = 2;
            try
            {
                //設定値の単位をKByteとする
                transUnit = GlobalVariablesModel.ReadOnlySettings.m_iTransmissionUnit * 1024;
                if (transUnit <= 0)
                {
                    transUnit = 2 * 1024 * 1024;
                }
            }
            catch
            {
                transUnit = 2 * 1024 * 1024;
            }

            return transUnit;
        }

        /// <summary>
        /// ジョブ、プロファイルをダウンロードします。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="srcFileFullName">転送元ファイルフルパス</param>
        /// <param name="dstFileFullName">転送先ファイルフルパス</param>
        /// <param name="authorization">認証情報</param>
        /// <param name="exMsg">exMsg</param>
        /// <returns>DownloadFile</returns>
        private TransmissionState DownloadFile(object sender, string srcFileFullName, string dstFileFullName, TransmissionAuthorization authorization, out string exMsg)
        {
            // The loop below exits only on END or on an error state. The method therefore returns
            // END, FILE_NOT_EXIST, TIME_OUT, CANCEL or UNEXCEPTED, or it throws.
            TransmissionState resState = TransmissionState.START;

            //ダウンロードを行う際のクラスのインスタンスを取得
            TransmissionClient client = new TransmissionClient();
            // Cancellation is checked only when the caller passed a BackgroundWorker. With any
            // other sender, the download cannot be cancelled from inside this method.
            BackgroundWorker worker = sender as BackgroundWorker;

            //ダウンロード時は、一時ファイルでダウンロード処理を行う。
            //転送途中で、強制的に切断処理が行われた場合、中途半端にダウンロードされたファイルが残ってしまう可能性があるため、
            //一時ファイルで転送処理を行い、ダウンロード完了後にファイル名を戻す。

            //一時ファイルのファイル名（パス＆拡張子）生成　「AAA.jpg→AAA.jpg.tmp」
            string dstTempFile = dstFileFullName + ".tmp";

            //ディレクトリが存在しない場合は、作成する。
            string dirName = Path.GetDirectoryName(dstTempFile);
            exMsg = string.Empty;
            // The destination directory is created before the temporary file is opened, because
            // FileStream does not create missing directories.
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            try
            {
                LoggerPSC.Default.Info(string.Format("TransmissionFunc.cs S0A004"));
                // Create truncates any .tmp file left from an earlier run, so no stale bytes
                // remain after the new data.
                using (FileStream fs = new FileStream(dstTempFile, FileMode.Create, FileAccess.Write))
                {
                    // tState is the request sent to the service. It is START for the first chunk,
                    // RUNNING after an accepted chunk, and AGAIN to ask for the same chunk once
                    // more after an MD5 mismatch.
                    TransmissionState tState = TransmissionState.START;
                    List<byte> buffBytes = new List<byte>();
                    int tranLen = 0;

                    while (true)
                    {
                        FileTransmissionMessage recvMsg = new FileTransmissionMessage();

                        // This inner loop handles one chunk. The chunk is accepted on END, when
                        // MD5 checking is off, or when the received hash matches the local one.
                        // The listed error states leave it to the checks after the loop. Any other
                        // mismatch repeats the request with AGAIN, with no limit on attempts.
                        while (true)
                        {
                            //キャンセルされていたら、キャンセル情報を渡して終了
                            if (worker != null && worker.CancellationPending)
                            {
                                recvMsg.TransmissionState = TransmissionState.CANCEL;
                                break;
                            }

                            //MD5チェックを行うかどうかを設定値から取得します
                            bool isMd5Check = GlobalVariablesModel.ReadOnlySettings.m_bDoMd5Check;
                            // The MD5 setting is read again for every request. END is tested
                            // first, so a buffer that comes with END is never hashed.
                            recvMsg = client.DownloadFile(srcFileFullName, tState, authorization, isMd5Check);
                            exMsg = recvMsg.ExMessage;
                            if (recvMsg.TransmissionState == TransmissionState.END ||
                                !isMd5Check || (isMd5Check && recvMsg.Md5Code == this.GetMd5Code(recvMsg.Buffer, srcFileFullName)))
                            {
                                tState = TransmissionState.RUNNING;
                                break;
                            }
                            else if (recvMsg.TransmissionState == TransmissionState.FILE_NOT_EXIST ||
                                     recvMsg.TransmissionState == TransmissionState.TIME_OUT ||
                                     recvMsg.TransmissionState == TransmissionState.UNEXCEPTED)
                            {
                                break;
                            }
                            else
                            {
                                tState = TransmissionState.AGAIN;
                            }
                        }

                        // On END, bytes still held in buffBytes are written and the stream is
                        // closed so the file can be moved. The temporary file then takes the final
                        // name.
                        if (recvMsg.TransmissionState == TransmissionState.END)
                        {
                            if (tranLen > 0)
                            {
                                // writing from tmp buffer.
                                fs.Write(buffBytes.ToArray(), 0, tranLen);
                                buffBytes.Clear();
                            }

                            tranLen = 0;
                            fs.Close();

                            // in server file is ok.
                            if (File.Exists(dstFileFullName))
                            {
                                // File.Move does not overwrite, so an existing file with the final
                                // name is deleted first.
                                File.Delete(dstFileFullName);
                            }

                            File.Move(dstTempFile, dstFileFullName);
                            resState = TransmissionState.END;
                            break;
                        }
                        else if (recvMsg.TransmissionState == TransmissionState.FILE_NOT_EXIST ||
                                 recvMsg.TransmissionState == TransmissionState.TIME_OUT ||
                                 recvMsg.TransmissionState == TransmissionState.CANCEL ||
                                 recvMsg.TransmissionState == TransmissionState.UNEXCEPTED)
                        {
                            // On an error state the partial temporary file is removed. If the
                            // service also sent a message, that message is thrown, and
                            // Download_DoWork counts it as a failed attempt and retries. Otherwise
                            // the state itself is returned.
                            LoggerPSC.Default.Error(string.Format("Download file error :{0}, {1}", Path.GetFileName(dstFileFullName), recvMsg.TransmissionState));
                            fs.Close();
                            File.Delete(dstTempFile);
                            resState = recvMsg.TransmissionState;
                            if (!string.IsNullOrEmpty(exMsg))
                            {
                                throw new Exception(exMsg);
                            }

                            break;
                        }

                        // Chunks are collected in memory and written once 16777216 bytes (16 MiB)
                        // have built up. With 2 MiB chunks, that means one write every eight
                        // chunks.
                        buffBytes.AddRange(recvMsg.Buffer);
                        tranLen += recvMsg.TransmissionLength;

                        // 16Mbyte.
                        if (tranLen >= 16777216)
                        {
                            fs.Write(buffBytes.ToArray(), 0, tranLen);
                            buffBytes.Clear();
                            tranLen = 0;
                        }

                        // This is the same optional pause between chunks as in UploadFile.
                        if (GlobalVariablesModel.ReadOnlySettings.m_iTransmissionReq > 0)
                        {
                            int transRequirement = GlobalVariablesModel.ReadOnlySettings.m_iTransmissionReq;
                            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds((double)transRequirement));
                        }
                    }

                    // Both breaks from the loop reach this line, so the client is closed once on a
                    // normal return. The catch closes it when an exception escapes instead.
                    client.Close();//終了
                }

                LoggerPSC.Default.Info(string.Format("TransmissionFunc.cs E0A004"));
            }
            catch
            {
                client.Close();//終了
                throw;
            }

            return resState;
        }

        /// <summary>
        /// 転送管理用情報を取得します。
        /// </summary>
        /// <param name="obj">送信処理情報クラス</param>
        /// <param name="transFileName">転送ファイル名</param>
        private TransmissionFileInfo GetTransFileInfo(TransmissionObject obj, string transFileName)
        {
            TransmissionFileInfo tmpTransInfo = new TransmissionFileInfo();

            // For SETTINGS, a file whose name without extension equals ProfileName and whose
            // extension contains .png, .xml or .ini is PROFILE_COMMON, keyed by ProfileName. Any
            // other file is PROFILE_CONFIG, keyed by the path from the last occurrence of
            // ProfileName onwards. For example, with ProfileName Invoice, C:\s\Invoice.xml is
            // common, while C:\s\Invoice\cfg\a.job gets the key Invoice\cfg\a.job.
            string fileExt = Path.GetExtension(transFileName);
            string fileName = Path.GetFileNameWithoutExtension(transFileName);

            switch (obj.Position)
            {
                case TransmissionPosition.SETTINGS:
                    tmpTransInfo.ProfileKey = obj.ProfileName;
                    if (fileName.Equals(obj.ProfileName) &&
                        (fileExt.ToLower().Contains(".png") ||
                         fileExt.ToLower().Contains(".xml") ||
                         fileExt.ToLower().Contains(".ini")))
                    {
                        tmpTransInfo.Type = TransmissionFileType.PROFILE_COMMON;
                    }
                    else
                    {
                        tmpTransInfo.Type = TransmissionFileType.PROFILE_CONFIG;
                        // If ProfileName does not occur in the path, LastIndexOf returns -1 and
                        // Substring throws ArgumentOutOfRangeException. Upload_DoWork treats this
                        // as a failed attempt.
                        tmpTransInfo.ProfileKey = transFileName.Substring(transFileName.LastIndexOf(obj.ProfileName));
                    }

                    break;
                // For SHARE, every file carries the job ID and backup number; .xml files are
                // JOB_XML and all others are JOB_IMAGE. Positions without a case, such as
                // SCANNER_PROFILE, get an info with no property assigned here.
                case TransmissionPosition.SHARE:
                    tmpTransInfo.JobId = obj.JobId;
                    tmpTransInfo.BackupNo = obj.JobSubFolder;

                    if (fileExt.ToLower().Contains(".xml"))
                    {
                        tmpTransInfo.Type = TransmissionFileType.JOB_XML;
                    }
                    else
                    {
                        tmpTransInfo.Type = TransmissionFileType.JOB_IMAGE;
                    }

                    break;
            }

            return tmpTransInfo;
        }

        /// <summary>
        /// アップロード処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Upload_DoWork(object sender, DoWorkEventArgs e)
        {
            TransmissionObject transObj = e.Argument as TransmissionObject;
            // A missing or wrongly typed argument ends the work without setting e.Result, so the
            // completion handler then receives a null Result.
            if (transObj == null)
            {
                return;
            }

            TransmissionPosition position = transObj.Position;

            Exception ex = null;
            // Files matching CommonFunc.SPECIFIC_FILENAME are dropped from the list before the
            // loop and are never uploaded.
            transObj.LocalFileNameList = CommonFunc.GetFileNameListWithoutSpecificFile(transObj.LocalFileNameList, CommonFunc.SPECIFIC_FILENAME);
            for (int i = 0; i < transObj.LocalFileNameList.Count; i++)
            {
                // Abort is checked before each file. When it fires, Aborted is set and the
                // remaining files are skipped, and the abort itself sets no TransEx.
                if (transObj.DoCheckAbort && GlobalVariablesModel.IsJobAborted(transObj.JobId, transObj.UploadJobProcType))
                {
                    transObj.Aborted = true;
                    break;
                }

                bool flg = true;
                int tryLimit = 0;
                var srcFilePath = transObj.LocalFileNameList[i];

                // A file missing locally is logged and skipped. It does not count as an error and
                // does not stop the other files.
                if (!File.Exists(srcFilePath))
                {
                    LoggerPSC.Default.Error(string.Format("Upload file:{0} not exist.", srcFilePath));
                    continue;
                }

                // Each failure waits 5 seconds and tries again. tryLimit runs from 0 to 10, so a
                // file gets at most 11 attempts and 50 seconds of waiting. After that the last
                // exception is kept and the loop over files stops.
                while (true)
                {
                    try
                    {
                        var fileInfo = GetTransFileInfo(transObj, srcFilePath);

                        // With MD5-before-transfer on, a file whose server copy has the same hash
                        // is skipped. With the setting off, IsExistFileOnServer returns false and
                        // the file is always sent.
                        if (!IsExistFileOnServer(srcFilePath, position, fileInfo))
                        {
                            UploadFile(srcFilePath, position, fileInfo);
                        }
                    }
                    catch (Exception getEx)
                    {
                        if (tryLimit >= 10)
                        {
                            flg = false;
                            ex = getEx;
                            break;
                        }
                        else
                        {
                            //5秒待って再試行
                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
                            tryLimit++;
                            continue;
                        }
                    }

                    break;
                }

                if (!flg)
                {
                    break;
                }
            }

            // ポジションがSETTINGSならストレージ側のファイルを移動
            if (transObj.Position == TransmissionPosition.SETTINGS)
            {
                // The storage-side move runs whatever the outcome above, including after an abort
                // or a failed upload. A non-empty result replaces any earlier exception as
                // TransEx.
                string tryMoveErrorMessage = TryMoveProfile(transObj.ProfileName);
                if (!string.IsNullOrEmpty(tryMoveErrorMessage))
                {
                    ex = new Exception(tryMoveErrorMessage);
                }
            }

            // The key is removed before DoWork returns, so by the time RunWorkerCompleted runs,
            // the key no longer refers to a worker.
            lock (this.syncRoot)
            {
                if (!string.IsNullOrEmpty(transObj.Key) && this.uploadWorker.ContainsKey(transObj.Key))
                {
                    this.uploadWorker.Remove(transObj.Key);
                }
            }

            if (transObj.DoDelayToCallCompletedEvent)
            {
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            // TransEx stays null on success. The completion handler reads this TransmissionObject
            // back from e.Result.
            transObj.TransEx = ex;
            e.Result = transObj;
        }

        /// <summary>
        /// ダウンロード処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void Download_DoWork(object sender, DoWorkEventArgs e)
        {
            TransmissionObject transObj = e.Argument as TransmissionObject;
            BackgroundWorker worker = sender as BackgroundWorker;

            if (transObj == null)
            {
                return;
            }

            string exMsg = string.Empty;
            Exception ex = null;

            // Both lists are filtered separately and then paired by index in the loop below. After
            // filtering, each server path must sit at the same position as its local path.
            transObj.ServerFileNameList = CommonFunc.GetFileNameListWithoutSpecificFile(transObj.ServerFileNameList, CommonFunc.SPECIFIC_FILENAME);
            transObj.LocalFileNameList = CommonFunc.GetFileNameListWithoutSpecificFile(transObj.LocalFileNameList, CommonFunc.SPECIFIC_FILENAME);
            // Under syncRoot, if another download already holds the flag for this profile,
            // Monitor.Wait releases syncRoot for up to one second and the check repeats. Otherwise
            // the flag is set and held until the unlock block after the transfer loop. No Pulse is
            // issued when a flag is cleared, so a waiting download notices the release at its next
            // one-second timeout. For example, a second download of A.xml waits in one-second
            // steps until the first clears A.xml.
            lock (this.syncRoot)
            {
                while (true)
                {
                    // プロファイルの場合はロック処理
                    if (transObj.Position == TransmissionPosition.SETTINGS && transObj.DoLockProfile)
                    {
                        if (transObj.Authorization != null && transObj.Authorization.DocumentTypeProfileXmlName != null &&
                            this.downloadProfileLock.ContainsKey(transObj.Authorization.DocumentTypeProfileXmlName))
                        {
                            if (this.downloadProfileLock[transObj.Authorization.DocumentTypeProfileXmlName])
                            {
                                Monitor.Wait(this.syncRoot, TimeSpan.FromSeconds(1));
                                continue;
                            }
                        }

                        this.downloadProfileLock[transObj.Authorization.DocumentTypeProfileXmlName] = true;
                    }
                    // ScannerProfileの場合のロック処理
                    else if (transObj.Position == TransmissionPosition.SCANNER_PROFILE && transObj.DoLockProfile)
                    {
                        // Scanner profile downloads share one fixed flag, ScannerProfile.pav, in
                        // the same table.
                        if (this.downloadProfileLock.ContainsKey("ScannerProfile.pav"))
                        {
                            if (this.downloadProfileLock["ScannerProfile.pav"])
                            {
                                Monitor.Wait(this.syncRoot, TimeSpan.FromSeconds(1));
                                continue;
                            }
                        }

                        this.downloadProfileLock["ScannerProfile.pav"] = true;
                    }

                    break;
                }
            }

            // The loop stops at the shorter list, so extra entries in either list are ignored.
            for (int i = 0; i < transObj.ServerFileNameList.Count && i < transObj.LocalFileNameList.Count; i++)
            {
                bool flg = true;
                int tryLimit = 0;
                while (true)
                {
                    try
                    {
                        // Setting e.Cancel marks the run as cancelled. BackgroundWorker then
                        // reports Cancelled and throws when the completion handler reads Result.
                        if (worker != null && worker.CancellationPending)
                        {
                            e.Cancel = true;
                            flg = false;
                            break;
                        }

                        // IsExistFileOnLocal returning true means no transfer is needed. The
                        // service's download time for this authorization is still refreshed, and a
                        // false reply ends the loop with a timeout exception.
                        if (this.IsExistFileOnLocal(transObj.ServerFileNameList[i], transObj.LocalFileNameList[i]))
                        {
                            bool isHealthCheck = true;
                            TransmissionClient transmission = new TransmissionClient();
                            isHealthCheck = transmission.RefreshDownloadTime(transObj.Authorization);
                            transmission.Close();
                            if (transObj.Position == TransmissionPosition.SCANNER_PROFILE)
                            {
                                // For the scanner profile, DoImportProfile is cleared when a file
                                // is skipped this way.
                                transObj.DoImportProfile = false;
                            }

                            if (!isHealthCheck)
                            {
                                flg = false;
                                ex = new Exception(string.Format("Download file:{0} timed out", transObj.ServerFileNameList[i]));
                                break;
                            }
                        }
                        else
                        {
                            TransmissionState res = this.DownloadFile(worker, transObj.ServerFileNameList[i], transObj.LocalFileNameList[i], transObj.Authorization, out exMsg);
                            // END clears an ex left by an earlier failed attempt. CANCEL and
                            // TIME_OUT stop the whole file loop. FILE_NOT_EXIST and UNEXCEPTED
                            // without a message fall to default, and the loop goes on to the next
                            // file with ex unchanged.
                            switch (res)
                            {
                                case TransmissionState.END:
                                    ex = null;
                                    // OK
                                    break;
                                case TransmissionState.CANCEL:
                                case TransmissionState.TIME_OUT:
                                    //こちらで処理を抜けるように設定しています
                                    flg = false;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    catch (Exception getEx)
                    {
                        // The limit matches the upload: at most 11 attempts per file, with
                        // 5-second waits. ex is overwritten on each failure and cleared only by an
                        // END result.
                        ex = getEx;
                        if (tryLimit >= 10)
                        {
                            flg = false;
                            break;
                        }
                        else
                        {
                            //5秒待って再試行
                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));
                            tryLimit++;
                            continue;
                        }
                    }

                    break;
                }

                if (!flg)
                {
                    break;
                }
            }

            // ジョブ、プロファイルの場合はロック解除処理
            if (transObj.Authorization != null)
            {
                // The unlock runs whatever the loop's outcome, as long as Authorization is set.
                // The document-type flag is cleared by name regardless of Position, while the
                // scanner flag is cleared only for SCANNER_PROFILE with DoLockProfile.
                lock (this.syncRoot)
                {
                    if (transObj.Authorization.DocumentTypeProfileXmlName != null &&
                        this.downloadProfileLock.ContainsKey(transObj.Authorization.DocumentTypeProfileXmlName) &&
                        this.downloadProfileLock[transObj.Authorization.DocumentTypeProfileXmlName])
                    {
                        this.downloadProfileLock[transObj.Authorization.DocumentTypeProfileXmlName] = false;
                    }

                    // ScannerProfileの場合のロック処理解除
                    if (transObj.Position == TransmissionPosition.SCANNER_PROFILE && transObj.DoLockProfile &&
                        this.downloadProfileLock.ContainsKey("ScannerProfile.pav") &&
                        this.downloadProfileLock["ScannerProfile.pav"])
                    {
                        this.downloadProfileLock["ScannerProfile.pav"] = false;
                    }
                }

                // The checker registered by the starting method is closed after the flags are
                // released.
                this.TryCloseTransChecker(transObj.Authorization.CheckID);
            }

            lock (this.syncRoot)
            {
                if (!string.IsNullOrEmpty(transObj.Key) && this.downloadWorker.ContainsKey(transObj.Key))
                {
                    this.downloadWorker.Remove(transObj.Key);
                }
            }

            transObj.TransEx = ex;
            e.Result = transObj;
        }

        /// <summary>
        /// 認証をクローズする
        /// </summary>
        /// <param name="id">認証ID</param>
        private void TryCloseTransChecker(string id)
        {
            // Failures are logged and swallowed, so closing the checker does not change the
            // download's TransEx.
            try
            {
                TransmissionClient transmission = new TransmissionClient();
                transmission.CloseTransChecker(id);
                transmission.Close();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to TryCloseTransChecker.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// プロファイルアップロード完了後、ストレージに保存されたプロファイルに対して各処理を行う
        /// 主に、ファイル完了版移動処理処理を行います
        /// </summary>
        /// <param name="profileName">プロファイル名称</param>
        private string TryMoveProfile(string profileName)
        {
            // An empty string means success. Otherwise the result is the service's reply or the
            // exception message, which Upload_DoWork turns into TransEx.
            string tryResult = string.Empty;
            try
            {
                TransmissionClient transmission = new TransmissionClient();
                tryResult = transmission.DoProfileUploadEnd(profileName);
                transmission.Close();
            }
            catch (Exception ex)
            {
                tryResult = ex.Message;
                LoggerPSC.Default.Error(string.Format("Failed to TryMoveProfile.ErrorCode:{0}", ex.Message));
            }

            return tryResult;
        }

        /// <summary>
        /// Upload処理完了時の処理
        /// 共通情報ファイルの場合はここで、編集終了処理を行います
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void UploadCommonWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // This is the default completion handler for uploads. If Upload_DoWork threw,
                // reading Result throws and the catch below only logs. For a scanner profile
                // upload it ends the write session and then the edit session, in that order.
                TransmissionObject obj = e.Result as TransmissionObject;
                if (obj != null && obj.Position == TransmissionPosition.SCANNER_PROFILE)
                {
                    StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_WRITE);
                    StorageProfileFunc.Instance.EndEditScannerProfile(RequestMessage.RequestType.PROFILE_EDIT);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to UploadCommonWorkerCompleted.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Download処理完了時の処理
        /// 何も特別な処理はありません。
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DownloadCommonWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// ジョブのダウンロードを中止します
        /// </summary>
        /// <param name="key">キー値</param>
        public void CancelDownloadJob(string key)
        {
            LoggerPSC.Default.Debug(string.Format("CancelDownloadJob.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            try
            {
                // This only requests cancellation. Download_DoWork polls CancellationPending
                // before each attempt and DownloadFile before each request. An unknown or finished
                // key does nothing, since finished workers remove their own keys.
                if (this.downloadWorker != null && this.downloadWorker.ContainsKey(key))
                {
                    if (this.downloadWorker[key].IsBusy)
                    {
                        this.downloadWorker[key].CancelAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CancelDownloadJob.Error:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("CancelDownloadJob.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ファイルのMd5コードを取得します（FileStreamオブジェクト版） 
        /// </summary>
        /// <param name="fs">FileStreamオブジェクト</param>
        /// <param name="fileName">ファイル名（エラー時のログ表示のみに利用する）</param>
        /// <returns>Md5Code</returns>
        private string GetMd5Code(FileStream fs, string fileName)
        {
            string md5Code = string.Empty;
            try
            {
                // The hash covers the stream from its current position to its end. It is returned
                // as 32 uppercase hex characters without dashes, and any error gives an empty
                // string.
                MD5CryptoServiceProvider msp = new MD5CryptoServiceProvider();
                byte[] hs = msp.ComputeHash(fs);
                md5Code = BitConverter.ToString(hs);
                md5Code = md5Code.Replace("-", "");
                return md5Code;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMd5Code(FileStream).File:{0},Error:{1}", fileName, ex.Message));
            }

            return md5Code;
        }

        /// <summary>
        /// ファイルのMd5コードを取得します（バイナリ版）
        /// </summary>
        /// <param name="bytes">バイナリデータ</param>
        /// <param name="fileName">ファイル名（エラー時のログ表示のみに利用する）</param>
        /// <returns>Md5コード</returns>
        private string GetMd5Code(byte[] bytes, string fileName)
        {
            string md5Code = string.Empty;
            try
            {
                // Returns an empty string when MD5 checking is off or when hashing fails, for
                // example on a null buffer. In that case UploadFile sends an empty Md5Code.
                if (GlobalVariablesModel.ReadOnlySettings.m_bDoMd5Check)
                {
                    MD5CryptoServiceProvider msp = new MD5CryptoServiceProvider();
                    byte[] hs = msp.ComputeHash(bytes);
                    md5Code = BitConverter.ToString(hs);
                    md5Code = md5Code.Replace("-", "");
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMd5Code(bytes).File:{0},Error:{1}", fileName, ex.Message));
            }

            return md5Code;
        }

        /// <summary>
        /// ローカルにファイルが存在するかを確認します
        /// </summary>
        /// <param name="srcFileFullName">転送元ファイルフルパス</param>
        /// <param name="dstFileFullName">転送先ファイルフルパス</param>
        /// <returns>結果</returns>
        public bool IsExistFileOnLocal(string srcFileFullName, string dstFileFullName)
        {
            bool ret = false;

            TransmissionClient transmission = new TransmissionClient();

            // True means the download can be skipped. With MD5-before-transfer on and a local copy
            // present, that is when the service's CheckFile accepts the local hash. Otherwise it
            // is when the service reports that the file is not on the server. Any exception gives
            // false, so the file is downloaded.
            try
            {
                //転送前のファイル存在チェックが行われる設定の場合は、その動作を行う
                if (GlobalVariablesModel.ReadOnlySettings.m_bDoMd5CheckBeforeTrans &&
                    File.Exists(dstFileFullName))
                {
                    FileStream fs = new FileStream(dstFileFullName, FileMode.Open, FileAccess.Read);
                    string ms = this.GetMd5Code(fs, dstFileFullName);
                    fs.Close();
                    if (transmission.CheckFile(srcFileFullName, ms))
                    {
                        ret = true;
                    }
                }
                else if (!transmission.IsFileExistOnServer(srcFileFullName))
                {
                    ret = true;
                }
            }
            catch
            {
            }

            transmission.Close();
            return ret;
        }

        /// <summary>
        /// 指定したファイルがあるか確認
        /// </summary>
        /// <param name="srcFileFullName">転送元ファイル</param>
        /// <param name="position">ストレージカテゴリ</param>
        /// <param name="fi">追加情報</param>
        /// <returns>存在するかどうか</returns>
        private bool IsExistFileOnServer(string srcFileFullName, TransmissionPosition position, TransmissionFileInfo fi)
        {
            // With MD5-before-transfer off, this returns false and the file is uploaded. With it
            // on, the storage's MD5 for the same name, position and file info is compared with the
            // local file's, and equal hashes return true. Exceptions are not caught here and reach
            // the retry loop in Upload_DoWork.
            bool ret = false;

            //ファイル存在チェックが行われる設定の場合は、その動作を行う
            if (GlobalVariablesModel.ReadOnlySettings.m_bDoMd5CheckBeforeTrans)
            {
                TransmissionClient transmission = new TransmissionClient();

                FileInfoCheckMessage fic = new FileInfoCheckMessage();
                fic.FileName = Path.GetFileName(srcFileFullName);
                fic.Position = position;
                fic.Position = position;
                fic.FileInfo = fi;

                fic = transmission.GetFileInfoOnStorage(fic);
                transmission.Close();

                FileStream fs = new FileStream(srcFileFullName, FileMode.Open, FileAccess.Read);
                if (fic.Md5Code == this.GetMd5Code(fs, srcFileFullName))
                {
                    ret = true;
                }
                fs.Close();
            }

            return ret;
        }

        /// <summary>
        /// Uploadを行うための初期化処理
        /// </summary>
        /// <param name="runWorkerComplete">完了イベントハンドラ</param>
        /// <param name="progressChanged">進捗イベントハンドラー</param>
        /// <returns>Uploadを識別するKey値</returns>
        private string InitUpload(RunWorkerCompletedEventHandler runWorkerComplete, ProgressChangedEventHandler progressChanged)
        {
            string key = string.Empty;

            // The lock serialises this with worker threads that remove finished keys. A new GUID
            // is drawn until it is unused. The worker is then created with cancellation enabled,
            // wired to Upload_DoWork, and given UploadCommonWorkerCompleted when the caller passes
            // no completion handler.
            lock (this.syncRoot)
            {
                do
                {
                    key = Guid.NewGuid().ToString();
                } while (this.uploadWorker.ContainsKey(key));

                this.uploadWorker[key] = new BackgroundWorker();
                this.uploadWorker[key].WorkerSupportsCancellation = true;
                this.uploadWorker[key].DoWork += this.Upload_DoWork;

                if (runWorkerComplete == null)
                {
                    runWorkerComplete = this.UploadCommonWorkerCompleted;
                }

                this.uploadWorker[key].RunWorkerCompleted += runWorkerComplete;

                // Progress reporting is enabled only when a handler is supplied, and no code in
                // this class calls ReportProgress.
                if (progressChanged != null)
                {
                    this.uploadWorker[key].WorkerReportsProgress = true;
                    this.uploadWorker[key].ProgressChanged += progressChanged;
                }
            }

            return key;
        }

        /// <summary>
        /// Downloadを行うための初期化処理
        /// </summary>
        /// <param name="runWorkerComplete">完了イベントハンドラ</param>
        /// <param name="progressChanged">進捗イベントハンドラー</param>
        /// <returns>Downloadを識別するKey値</returns>
        private string InitDownload(RunWorkerCompletedEventHandler runWorkerComplete, ProgressChangedEventHandler progressChanged)
        {
            string key = string.Empty;

            // Works like InitUpload, but for the download dictionary and Download_DoWork. The
            // default completion handler here has an empty body, so a caller without a handler
            // gets no notification.
            lock (this.syncRoot)
            {
                do
                {
                    key = Guid.NewGuid().ToString();
                } while (this.downloadWorker.ContainsKey(key));

                this.downloadWorker[key] = new BackgroundWorker();
                this.downloadWorker[key].WorkerSupportsCancellation = true;
                this.downloadWorker[key].DoWork += this.Download_DoWork;

                if (runWorkerComplete == null)
                {
                    runWorkerComplete = this.DownloadCommonWorkerCompleted;
                }

                this.downloadWorker[key].RunWorkerCompleted += runWorkerComplete;

                if (progressChanged != null)
                {
                    this.downloadWorker[key].WorkerReportsProgress = true;
                    this.downloadWorker[key].ProgressChanged += progressChanged;
                }
            }

            return key;
        }

        #endregion
    }
}
