/*
 * Uploads a list of local files to an FTP server, recreating their subfolders below a target
 * folder and creating missing directories. One shared instance holds the settings and callbacks
 * from Init, which must run before Upload because every request is built from those settings.
 * Upload walks the files in order. A same-named file on the server is overwritten, skipped or
 * stops the run, by a mode set at Init or chosen through the overwrite callback; transfer failures
 * are settled through the error callback. Choices, stop state and the uploaded count live in
 * fields across files, and failures leave as PSCException with an SA code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using CommonFunc = TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.CommonFunc;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    public class FTPFunc
    {
        #region Local Declare
        /// <summary>
        /// Modes for a same-named file: DIALOG asks the overwrite callback, and the others are its
        /// answers. OVERWRITE_WARNING_OVERWRITE and OVERWRITE_WARNING_STOP also serve as markers in
        /// Upload's ignore variable.
        /// </summary>
        private const int OVERWRITE_WARNING_DIALOG = -1;
        private const int OVERWRITE_WARNING_SKIP = 0;
        private const int OVERWRITE_WARNING_STOP = 1;
        private const int OVERWRITE_WARNING_OVERWRITE = 2;
        /// <summary>
        /// Answers for a failed transfer; doStop holds SKIP or STOP once an answer is applied to
        /// all, and 0 means nothing has been applied yet.
        /// </summary>
        private const int PARA_FILEWARNING_DIALOG = 0;
        private const int PARA_FILEWARNING_SKIP = 1;
        private const int PARA_FILEWARNING_STOP = 2;

        /// <summary>
        /// The callbacks receive a default choice by reference and write back the chosen value plus
        /// an apply flag. Upload treats an _apply of 1 as remember this answer; UploadFile treats
        /// any nonzero doApply that way.
        /// </summary>
        public delegate void FtpOverwriteEventHandler(ref int overwrite, ref int _apply, string fileName);
        public delegate void FtpUploadErr(ref int _stop, ref int _apply, string fileName);

        #endregion

        #region Variable
        private static FTPFunc instance;

        private FtpOverwriteEventHandler ftpOverwrite;
        private FtpUploadErr ftpUploadErr;

        private Ftp ftpSett;
        private string ftpFolder;
        private string localFolder;
        /// <summary>
        /// Current same-name mode; it starts from Init and is replaced when the user applies a
        /// choice to all files or a conflict is answered Stop.
        /// </summary>
        private int overwriteMode;
        /// <summary>
        /// Nonzero means the overwrite callback is no longer asked and overwriteMode is used as it
        /// stands.
        /// </summary>
        private int doApply;
        private int doStop;

        /// <summary>
        /// Counts files whose transfer completed; Upload uses a count of zero to choose its error
        /// code.
        /// </summary>
        private int uploadedPages;

        #endregion

        #region Property

        /// <summary>
        /// Created on first access, with the same object returned afterwards, so the settings from
        /// one Init are seen by every caller.
        /// </summary>
        public static FTPFunc Instance
        {
            get
            {                
                if (instance == null)
                {
                    instance = new FTPFunc();
                }
                return instance;
            }
        }

        #endregion

        #region Constructor
        private FTPFunc()
        {
        }
        #endregion

        #region Public Method

        public void Init(Ftp _ftpSett, bool doOverwrite, FtpOverwriteEventHandler overwrite, FtpUploadErr uploadErr)
        {
            ftpSett = _ftpSett;
            // With doOverwrite every same-named file is replaced without asking, because a doApply
            // of 1 bypasses the callback; otherwise each conflict goes to the overwrite callback.
            overwriteMode = doOverwrite ? OVERWRITE_WARNING_OVERWRITE : OVERWRITE_WARNING_DIALOG;
            doApply = doOverwrite ? 1 : 0;
            ftpOverwrite = overwrite;
            ftpUploadErr = uploadErr;

            // Reset here and not in Upload, so the count carries across several Upload calls
            // between Inits.
            uploadedPages = 0;
        }

        /// <summary>
        /// 바꾼 파일들을 서버로 업로드시킴.
        /// </summary>
        /// <param name="_ftpFolder">파일이 올라갈 위치</param>
        /// <param name="_localFolder">파일이 있는 위치</param>
        /// <param name="arrSaveAllFiles">저장해야하는 파일리스트</param>
        public void Upload(string _ftpFolder, string _localFolder, string[] arrSaveAllFiles)
        {
            bool doContinue = false;
            int ignore = 0;
            string newDir;
            try
            {
                // Its SA errors reach the outer catch and leave with their own code, before any
                // folder field changes.
                CheckSettings(_ftpFolder, arrSaveAllFiles);
                ftpFolder = _ftpFolder;
                localFolder = _localFolder;
                // doStop is reset for each Upload call, but overwriteMode and doApply keep any
                // applied choice until the next Init.
                doStop = 0;

                foreach (string fileName in arrSaveAllFiles)
                {
                    doContinue = false;
                    // Directory creation runs outside the inner try, so a MakeDir failure
                    // (SA04403E) ends the whole upload.
                    newDir = TryCreateDir(ftpFolder, _localFolder, fileName);

                    try
                    {
                        UploadFile(newDir, fileName, out doContinue, ref ignore);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions carrying an SA code are passed on as they are.
                        if (ex.Message.StartsWith("SA") == true)
                        {
                            throw;
                        }
                        // doContinue is true only when the exception is a Stop chosen for a
                        // same-named file. A transfer failure with no remembered answer goes to
                        // the error callback, which defaults to Skip. Answering Stop ends the
                        // upload, and applying the answer to all stores it in doStop so later
                        // failures are not asked about.
                        if (!doContinue && doStop == 0)
                        {
                            int overwrite = PARA_FILEWARNING_SKIP;
                            int _apply = 0;
                            if (ftpUploadErr != null)
                            {
                                ftpUploadErr(ref overwrite, ref _apply, fileName);
                            }
                            if (_apply == 1)
                            {
                                doStop = overwrite == PARA_FILEWARNING_STOP ? PARA_FILEWARNING_STOP : PARA_FILEWARNING_SKIP;
                            }
                            if (overwrite == PARA_FILEWARNING_STOP)
                            {
                                doStop = PARA_FILEWARNING_STOP;
                                throw;
                            }
                        }
                        else
                        {
                            // With a remembered answer, or after a Stop on a conflict, the upload
                            // ends only when overwriteMode is Stop; otherwise the failed file is
                            // passed over.
                            if (overwriteMode == OVERWRITE_WARNING_STOP)
                            {
                                doStop = PARA_FILEWARNING_STOP;
                                throw;
                            }
                        }
                    }
                }

                // A run in which every file was skipped or failed ends here; the outer catch
                // decides whether that counts as an error.
                if (uploadedPages == 0)
                    throw new Exception("No image be uoloaded.");

            }
            catch (Exception ex)
            {
                string errCode = ex.Message;
                if (errCode.StartsWith("SA") == false)
                {
                    // A skip on an existing file leaves ignore set to OVERWRITE_WARNING_OVERWRITE.
                    // A skip there, or a skip mode, ends the upload without raising an error, even
                    // when nothing was uploaded, unless Stop was chosen.
                    if ((ignore == OVERWRITE_WARNING_OVERWRITE || overwriteMode == OVERWRITE_WARNING_SKIP)
                        && doStop != PARA_FILEWARNING_STOP)
                    {
                        return;
                    }
                    // Nothing uploaded and no Stop on a conflict gives SA04101E; anything else,
                    // such as one file sent before a Stop, gives SA04102E.
                    errCode = uploadedPages == 0 && ignore != OVERWRITE_WARNING_STOP ? "SA04101E" : "SA04102E";
                }
                throw PSCException.GetPSCEx(ex, 1121, 60, new string[] { errCode });
            }
        }

        private void CheckSettings(string _ftpFolder, string[] arrSaveAllFiles)
        {
            // Each check throws an SA code that Upload passes on unchanged: no files, a missing
            // e-mail address for anonymous login, or a missing password otherwise. The last check
            // needs a listable root directory, which also catches an unreachable host or a
            // rejected login, because IsExistsDir turns any error into false.
            if (arrSaveAllFiles == null || arrSaveAllFiles.Length == 0)
            {
                throw new Exception("SA06501E");
            }
            if (ftpSett.m_bDoFtpAnonymous && string.IsNullOrEmpty(ftpSett.m_strEmailAddresses)
                || !ftpSett.m_bDoFtpAnonymous && string.IsNullOrEmpty(ftpSett.m_strFtpPassword))
            {
                throw new Exception("SA04206E");
            }
            if (IsExistsDir("/") == false)
            {
                throw new Exception("SA04402E");
            }
        }

        private string[] GetDirArray(string ftpDir)
        {
            List<string> ls = new List<string>();
            string[] strs = ftpDir.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Builds every prefix from the root down, each ending in a slash: /a/b/ gives /, /a/
            // and /a/b/, where ls[i] is the prefix added in the previous round.
            ls.Add("/");
            for (int i = 0; i < strs.Length; i++)
            {
                string temp = strs[i] + "/";
                ls.Add(ls[i] + temp);
            }
            return ls.ToArray();
        }

        private string TryCreateDir(string ftpDir, string localDir, string fileName)
        {
            ConvertFormattedFolder(ref ftpDir, '/');
            ConvertFormattedFolder(ref localDir, '\\');

            // The guard is needed because ConvertFormattedFolder calls Last, which throws on an
            // empty string; for the same reason ftpDir and localDir must not be empty.
            string subDir = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(subDir))
            {
                ConvertFormattedFolder(ref subDir, '\\');
            }

            // Removes the local base so only the relative part stays. Example: ftpDir /up,
            // localDir C:\scan and file C:\scan\A\x.tif give /up/, C:\scan\ and A\, then A/ and
            // finally /up/A/. A file directly in localDir lands in /up/.
            subDir = subDir.Replace(localDir, "");
            subDir = subDir.Replace("\\", "/");
            ftpDir += subDir;
            // Only when the full path is missing are its prefixes checked one by one, and the
            // missing ones are created from the top down.
            if (!IsExistsDir(ftpDir))
            {
                string[] dirs = GetDirArray(ftpDir);

                foreach (string a in dirs)
                {
                    if (IsExistsDir(a) == false)
                    {
                        MakeDir(a);
                    }
                }
            }
            return ftpDir;
        }

        private void ConvertFormattedFolder(ref string dir, char compare)
        {
            // Check String Value on the Folder
            if (dir.Last<char>() != compare)
            {
                dir = dir + compare;
            }
        }

        private void UploadFile(string dir, string fileName, out bool doContinue, ref int ignore)
        {
            doContinue = false;
            FileInfo fi = new FileInfo(fileName);

            ConvertFormattedFolder(ref dir, '/');
            // dir must start with '/' because GetRequest appends it straight after host and port.
            string uri = dir + fi.Name;

            bool isAlreadyExists = IsExistsFile(uri);

            if (isAlreadyExists)
            {
                #region 만약 FTP 파일컬렉션에 같은 파일이름이 이미 존재하는 경우..
                // Local copy, so a choice not applied to all files affects only this file.
                int iOverwriteMode = overwriteMode;
                doContinue = true;
                if (doApply == 0)
                {
                    // Default offered to the user: Stop if an earlier failed transfer was answered
                    // Stop for all files, otherwise Skip.
                    iOverwriteMode = doStop == PARA_FILEWARNING_STOP ? OVERWRITE_WARNING_STOP : OVERWRITE_WARNING_SKIP;
                    if (ftpOverwrite != null)
                    {
                        ftpOverwrite(ref iOverwriteMode, ref doApply, fileName);
                    }
                    if (doApply != 0)
                    {
                        overwriteMode = iOverwriteMode;
                    }
                }

                // Overwrite, and any value that matches no case such as the dialog mode, fall
                // through to the upload. Skip returns without counting and marks ignore so Upload
                // can end quietly. Stop makes the mode permanent and throws with doContinue still
                // true, which Upload reads as a conflict stop.
                switch (iOverwriteMode)
                {
                    case OVERWRITE_WARNING_OVERWRITE:
                        break;
                    case OVERWRITE_WARNING_SKIP:
                        ignore = OVERWRITE_WARNING_OVERWRITE;
                        return;
                    case OVERWRITE_WARNING_STOP:
                        overwriteMode = OVERWRITE_WARNING_STOP;
                        ignore = OVERWRITE_WARNING_STOP;
                        throw new Exception("Stop ftp upload.");
                }
                #endregion
            }
            // Cleared so that any failure from here on counts as a transfer failure in Upload.
            doContinue = false;

            //Ftp WebRequest 객체 생성            
            FtpWebRequest request = GetRequest(uri);
            request.Method = WebRequestMethods.Ftp.UploadFile;  //파일 업로드            
            request.UseBinary = true;
            request.UsePassive = true;

            //파일 업로드시 파일 크기 설정
            request.ContentLength = fi.Length;

            // Copies in pieces of 2048 × 1024 = 2,097,152 bytes; the loop continues while a read
            // fills the whole buffer.
            int BUFFER_SIZE = 2048 * 1024;
            byte[] buffer = new byte[BUFFER_SIZE];
            FileStream fs = fi.OpenRead();
            try
            {
                try
                {
                    using (Stream s = request.GetRequestStream())
                    {
                        int bytesRead;
                        do
                        {
                            bytesRead = fs.Read(buffer, 0, BUFFER_SIZE);
                            s.Write(buffer, 0, bytesRead);
                        } while (bytesRead >= BUFFER_SIZE);
                        s.Close();
                    }
                }
                catch (Exception ex)
                {
                    LoggerPSC.Default.Error(string.Format("Failed to upload file to ftp server.Err:{0}", ex.Message));
                    throw;
                }
            }
            finally
            { // close streams
                // The local file is closed whether or not the transfer succeeded.
                fs.Close();
            }


            // Getting the response completes the upload and throws if the server rejected it, so
            // the file is counted only after a confirmed transfer.
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            response.Close();
            uploadedPages++;
        }

        /// <summary>
        /// <br> Rename the specific file </br>
        /// <br> if not success, delete the file and rethrow </br>
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="dstFileName"></param>
        private void RenameFile(string uri, string dstFileName)
        {
            FtpWebRequest request = GetRequest(uri);
            request.Method = WebRequestMethods.Ftp.Rename;
            request.RenameTo = dstFileName;
            try
            {
                request.GetResponse();
            }
            catch (Exception ex)
            {
                request = GetRequest(uri);
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                request.GetResponse();
                throw ex;
            }
            finally
            {
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
        }

        /// <summary>
        /// <br> Delete the specific file </br>
        /// </summary>
        /// <param name="fielName"></param>
        public void DelFile(string fielName)
        {
            // fielName is a server path appended to host and port, so it must start with '/';
            // failures from GetResponse propagate to the caller.
            FtpWebRequest request = GetRequest(fielName);
            request.Method = WebRequestMethods.Ftp.DeleteFile;
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            response.Close();
        }

        /// <summary>
        /// <br>Check exists file</br>
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool IsExistsFile(string fileName)
        {
            bool isExists = true;
            try
            {
                FtpWebRequest request = GetRequest(fileName);
                request.Method = WebRequestMethods.Ftp.GetFileSize;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch (Exception)
            {
                isExists = false;
            }
            return isExists;
        }

        /// <summary>
        /// <br> Check exist specific dir </br>
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool IsExistsDir(string fileName)
        {
            bool isExists = true;
            try
            {
                FtpWebRequest request = GetRequest(fileName);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch (Exception)
            {
                isExists = false;
            }
            return isExists;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// <br> Get the ftp web request instance </br>
        /// </summary>
        /// <param name="dirName"></param>
        /// <returns></returns>
        private FtpWebRequest GetRequest(string dirName)
        {
            // Anonymous logins send the configured e-mail address as the password.
            string userName = ftpSett.m_bDoFtpAnonymous ? "Anonymous" : ftpSett.m_strFtpUserName;
            string password = ftpSett.m_bDoFtpAnonymous ? ftpSett.m_strEmailAddresses : ftpSett.m_strFtpPassword;
            // The path is appended right after the port with no separator, so every caller passes
            // a path starting with '/'.
            string uri = string.Format("ftp://{0}:{1}{2}", ftpSett.m_strFtpHostName, ftpSett.m_iFtpPortNumber, dirName);
            FtpWebRequest retRequest = (FtpWebRequest)WebRequest.Create(uri);
            retRequest.Credentials = new NetworkCredential(userName, password);

            if (ftpSett.m_bDoFtpSetUpTimeOut)
            {
                // Both timeouts are set only when enabled; FtpWebRequest reads them as
                // milliseconds.
                retRequest.Timeout = (int)ftpSett.m_sFtpSessionTimeOut;
                retRequest.ReadWriteTimeout = (int)ftpSett.m_sFtpDataTransferTimeOut;
            }
            // Each request uses its own control connection, which is closed after the response.
            retRequest.KeepAlive = false;
            return retRequest;
        }

        /// <summary>
        /// <br> Make the specific dir on FTP </br>
        /// </summary>
        /// <param name="dirName"></param>
        private void MakeDir(string dirName)
        {
            try
            {
                FtpWebRequest request = GetRequest(dirName);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
            }
            catch
            {
                // Any failure becomes SA04403E, which Upload passes on unchanged.
                throw new Exception("SA04403E");
            }
        }

        #endregion
    }
}
