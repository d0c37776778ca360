/*
 * Wraps calls to a profile storage service for the capture client: listing, locking and saving
 * document and scanner profiles, managing suspended jobs, counters, version checks, keep-alives
 * and event reports. Each public method builds a RequestMessage through GetRequestMessage, which
 * stamps it with the time, user ID, admin flag, user name, an IP address, the action type and the
 * target name. It then opens a fresh ProfileClient, calls one service operation and closes the
 * client. Failures are caught and logged. Many methods also raise one deduplicated error box on
 * the main window's dispatcher through FailedToConnectServer, and some ask through DoRetry whether
 * to retry, calling themselves again on Yes. Scanner edit sessions pair up: EditScannerProfile
 * with PROFILE_EDIT starts the keep-alive sender, and EndEditScannerProfile with the same type
 * stops it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Threading;
using TELDANEX.AlnoRix.Capture.ProfileService;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.TransmissionService;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using log4net;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// A single shared instance serves the whole client. The only per-instance state is the sync
    /// dialog used during icon downloads and the flag that suppresses duplicate error boxes.
    /// </summary>
    public class StorageProfileFunc
    {
        #region Class Methods

        /// <summary>
        /// Compared against the ErrorCode of a FaultException&lt;StorageEx&gt;. When it matches,
        /// the retry prompt is skipped and the error box is shown instead.
        /// </summary>
        private const int ProfileWriteLocalError = 20001;
        /// <summary>
        /// Default scanner profile file name, used by the short EditScannerProfile overload and
        /// always by EndEditScannerProfile.
        /// </summary>
        private const string ScannerProfileName = "ScannerProfile.pav";

        private static StorageProfileFunc instance = null;
        /// <summary>
        /// Created on first access and then reused, so syncDlg and connectFailedMsgExist are shared
        /// by every caller.
        /// </summary>
        public static StorageProfileFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StorageProfileFunc();
                }

                return instance;
            }
        }

        /// <summary>
        /// Shared between GetDocumentProfileList, which creates and shows it, and the
        /// DownloadIconsComplete callback, which marks it complete.
        /// </summary>
        private SyncDialog syncDlg = null;

        private StorageProfileFunc()
        { }

        /// <summary>
        /// Fetches the profile list and, unless doNotDownloadIcons is set, downloads icons when any
        /// listed icon is missing locally. With doNotDownloadIcons a failure is silent and produces
        /// only a log entry. The returned list is empty if the list request itself fails, but keeps
        /// the fetched entries if the failure happens later, during the icon check or the download.
        /// </summary>
        public List<DocumentProfileInfo> GetDocumentProfileList(bool doNotDownloadIcons = false)
        {
            LoggerPSC.Default.Info(string.Format("StorageProfileFunc.cs S0A001"));
            ProfileClient client = new ProfileClient();
            List<DocumentProfileInfo> lstDocProfile = new List<DocumentProfileInfo>();

            try
            {
                LoggerPSC.Default.Info(string.Format("StorageProfileFunc.cs S0A009"));
                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.PROFILE_LIST);
                lstDocProfile = client.GetDocumentProfileList(requestMsg).ToList();

                if (!doNotDownloadIcons)
                {
                    // NeedToDownloadIcon makes its own service call. An exception from it lands in
                    // the catch below with the list already filled.
                    if (this.NeedToDownloadIcon(lstDocProfile))
                    {
                        if (!doNotDownloadIcons)
                        {
                            // The main window's busy animation is shown without its cancel button
                            // while the icons download.
                            App.mainWin.VM.AnimationVisibility = true;
                            App.mainWin.VM.AnimationCancelVisibility = false;
                            this.syncDlg = new SyncDialog();
                        }

                        // The download gets DownloadIconsComplete as its completion callback, and
                        // that callback sets Complete on the syncDlg created above. The dialog
                        // must therefore exist before this call.
                        TransmissionFunc.Instance.DownLoadProfileIcons(lstDocProfile.ToArray(), CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), this.DownloadIconsComplete);

                        if (this.syncDlg != null)
                        {
                            // ShowDialog is modal and blocks this thread until the dialog closes.
                            // The animation is hidden only after that.
                            syncDlg.ShowDialog();
                            App.mainWin.VM.AnimationVisibility = false;
                        }
                    }
                }

                LoggerPSC.Default.Info(string.Format("StorageProfileFunc.cs E0A009"));
            }
            catch (Exception exp)
            {
                if (!doNotDownloadIcons)
                {
                    this.FailedToConnectServer();
                }

                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentProfileList.Error:{0}", exp.Message));
            }

            // Close runs after the catch, so the client is closed both on success and after a
            // handled failure.
            client.Close();
            LoggerPSC.Default.Info(string.Format("StorageProfileFunc.cs E0A001"));
            return lstDocProfile;
        }

        /// <summary>
        /// Returns the suspended job list, or an empty list on failure. connectFailed is passed by
        /// ref and is only ever set to true here, so the caller must initialise it; an earlier true
        /// value stays true on success.
        /// </summary>
        public List<SuspendJobBean> GetJobList(ref bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            List<SuspendJobBean> lstJobList = new List<SuspendJobBean>();

            try
            {
                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.JOB_LIST);
                lstJobList = client.GetJobList(requestMsg).ToList();
            }
            catch (Exception exp)
            {
                connectFailed = true;
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to GetJobList.Error:{0}", exp.Message));
            }

            client.Close();
            return lstJobList;
        }

        /// <summary>
        /// Asks the server to open the named document profile for editing with PROFILE_EDIT and
        /// returns its SvcResult. On any exception the state becomes REQUEST_ERROR and the error
        /// box is raised.
        /// </summary>
        public SvcResult EditDocumentProfile(string strDocumentXmlFileName)
        {
            ProfileClient client = new ProfileClient();
            SvcResult editResult = new SvcResult();

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strDocumentXmlFileName, RequestMessage.RequestType.PROFILE_EDIT);
                editResult = client.EditDocumentProfile(requestMsg);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                editResult.State = FileState.REQUEST_ERROR;
                LoggerPSC.Default.Error(string.Format("Failed to EditDocumentProfile.Error:{0}", exp.Message));
            }

            client.Close();
            return editResult;
        }

        /// <summary>
        /// First checks that profileName equals an entry's m_strDocumentXmlFileName exactly, using
        /// case-sensitive Equals. If the name was found and onlyCheckList is false, it also asks
        /// the transmission service whether the profile's .xml and .ini files exist on the server.
        /// On failure it returns false with connectFailed set.
        /// </summary>
        public bool IsProfileExist(string profileName, bool onlyCheckList, out bool connectFailed)
        {
            ProfileClient clientProf = new ProfileClient();
            TransmissionClient clientTrans = new TransmissionClient();
            connectFailed = false;

            bool ret = false;
            try
            {
                List<DocumentProfileInfo> lstDoc = new List<DocumentProfileInfo>();

                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.PROFILE_LIST);
                lstDoc = clientProf.GetDocumentProfileList(requestMsg).ToList();
                // Find returns null when no entry matches, which makes ret false and skips the
                // file checks.
                DocumentProfileInfo info = lstDoc.Find(p => p.m_strDocumentXmlFileName.Equals(profileName));
                ret = (info != null);

                if (ret && !onlyCheckList)
                {
                    requestMsg = this.GetRequestMessage(profileName, RequestMessage.RequestType.GET_PROFILE_PATH_LIST);
                    requestMsg.DoNotGetConifgJobPath = true;
                    string[] loadFiles = clientProf.GetProfileFilePathList(requestMsg);

                    // Each matching path overwrites ret, so the result reflects the last .xml or
                    // .ini path in the array. With no such paths, ret stays true from the list
                    // check.
                    foreach (string path in loadFiles)
                    {
                        // The extension is lower-cased before comparing, so .XML and .Ini also
                        // count.
                        if (System.IO.Path.GetExtension(path).ToLower().Equals(".xml") || System.IO.Path.GetExtension(path).ToLower().Equals(".ini"))
                        {
                            ret = clientTrans.IsFileExistOnServer(path);
                        }
                    }
                }

                return ret;
            }
            catch (Exception exp)
            {
                connectFailed = true;
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to IsProfileExist.Error:{0}", exp.Message));
                return false;
            }
            finally
            {
                // The finally block closes both clients on every path, including the returns
                // inside try and catch.
                clientProf.Close();
                clientTrans.Close();
            }
        }

        /// <summary>
        /// Sends a BATCHSCAN request for the profile and returns the server's verdict. A connection
        /// failure yields REQUEST_ERROR plus the error box.
        /// </summary>
        public SvcResult CheckProfileBeforeBatchScan(string strDocumentXmlFileName)
        {
            ProfileClient client = new ProfileClient();
            SvcResult result = new SvcResult();

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strDocumentXmlFileName, RequestMessage.RequestType.BATCHSCAN);
                result = client.CheckProfileBeforeBatchScan(requestMsg);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                result.State = FileState.REQUEST_ERROR;
                LoggerPSC.Default.Error(string.Format("Failed to CheckProfileBeforeBatchScan.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Turns the service's bool into a SvcResult: true gives IDLE and false gives
        /// REQUEST_ERROR. On an exception the state stays as the newly constructed SvcResult holds
        /// it, and only the error box and the log signal the failure.
        /// </summary>
        public SvcResult DeleteStorageDocumentProfile(string strDocumentXmlFileName)
        {
            ProfileClient client = new ProfileClient();
            SvcResult deleteResult = new SvcResult();

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strDocumentXmlFileName, RequestMessage.RequestType.PROFILE_DELETE);
                bool result = client.DeleteDocumentProfile(requestMsg);
                deleteResult.State = (result) ? FileState.IDLE : FileState.REQUEST_ERROR;
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to DeleteStorageDocumentProfile.Error:{0}", exp.Message));
            }

            client.Close();
            return deleteResult;
        }

        /// <summary>
        /// Deletes a suspended job by ID and returns the service's answer, or false with
        /// connectFailed set when the call throws.
        /// </summary>
        public bool DeleteStorageSuspendJob(string strJobID, out bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;
            connectFailed = false;

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strJobID, RequestMessage.RequestType.JOB_DELETE);
                result = client.DeleteSuspendJob(requestMsg);
            }
            catch (Exception exp)
            {
                connectFailed = true;
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to DeleteStorageSuspendJob.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Releases the edit on a document profile with PROFILE_CLOSE. Returns the service's bool,
        /// or false when the call throws.
        /// </summary>
        public bool CloseDocumentProfileEdit(string strDocumentXmlFileName)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strDocumentXmlFileName, RequestMessage.RequestType.PROFILE_CLOSE);
                result = client.CloseDocumentProfileEdit(requestMsg);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to CloseDocumentProfileEdit.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// With bBatchCancel false, cancels the caller's current edit with PROFILE_CLOSE; with it
        /// true, cancels the batch scan job for targetName with BATCHSCAN_CANCEL_JOB. The result is
        /// true as soon as CancelJob returns without throwing.
        /// </summary>
        public bool CancelEditAction(string targetName, bool bBatchCancel)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;
            try
            {
                RequestMessage.RequestType reqType = RequestMessage.RequestType.PROFILE_CLOSE;
                if (bBatchCancel)
                {
                    reqType = RequestMessage.RequestType.BATCHSCAN_CANCEL_JOB;
                }

                RequestMessage requestMsg = this.GetRequestMessage(targetName, reqType);
                client.CancelJob(requestMsg);
                result = true;
            }
            catch (Exception exp)
            {
                // A FaultException<StorageEx> whose ErrorCode equals ProfileWriteLocalError is
                // treated as final, and no retry prompt is offered for it.
                bool isWritable = false;
                FaultException<StorageEx> ex = exp as FaultException<StorageEx>;
                if (ex != null && ex.Detail.ErrorCode == ProfileWriteLocalError)
                {
                    isWritable = true;
                }

                // Only non-batch cancels may be retried, and only after the user answers Yes in
                // DoRetry; the recursive call builds a new client and request. Batch cancels and
                // the matched error code raise the error box instead. A declined non-batch retry
                // is only logged.
                if (!isWritable && !bBatchCancel && DoRetry())
                {
                    result = this.CancelEditAction(targetName, bBatchCancel);
                }
                else if (bBatchCancel || isWritable)
                {
                    this.FailedToConnectServer();
                }

                // Logging runs after any recursive retry returns, so when attempts fail repeatedly
                // the innermost attempt's error is logged first.
                LoggerPSC.Default.Error(string.Format("Failed to CancelEditAction.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Notifies the server that a job was suspended, choosing JOB_SUSPEND_EXCEPTION over
        /// JOB_SUSPEND when existException is true. profileName is copied into
        /// DocumentProfileXMLName as given. Nothing is returned; failures only raise the error box
        /// and log.
        /// </summary>
        public void CallAfterJobSuspend(string strJobID, bool existException, string profileName="")
        {
            ProfileClient client = new ProfileClient();
            try
            {
                RequestMessage requestMsg = null;
                if (!existException)
                {
                    requestMsg = GetRequestMessage(strJobID, RequestMessage.RequestType.JOB_SUSPEND);
                }
                else
                {
                    requestMsg = GetRequestMessage(strJobID, RequestMessage.RequestType.JOB_SUSPEND_EXCEPTION);
                }

                requestMsg.DocumentProfileXMLName = profileName;
                client.AfterJobSuspend(requestMsg);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to CallAfterJobSuspend.Error:{0}", exp.Message));
            }

            client.Close();
        }

        /// <summary>
        /// Asks the server whether the suspended job can be opened for review. The request carries
        /// this terminal's scan, QC and index flags, read from the global settings.
        /// </summary>
        public SvcResult CheckBeforeJobReview(string strJobID)
        {
            ProfileClient client = new ProfileClient();
            SvcResult result = new SvcResult();

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strJobID, RequestMessage.RequestType.JOB_REVIEW);
                requestMsg.HasScanAccess = GlobalVariablesModel.settings.m_bScanTerminal;
                requestMsg.HasQCAccess = GlobalVariablesModel.settings.m_bQCTerminal;
                requestMsg.HasIndexAccess = GlobalVariablesModel.settings.m_bIndexTerminal;
                result = client.EditSuspendedJob(requestMsg);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                result.State = FileState.REQUEST_ERROR;
                LoggerPSC.Default.Error(string.Format("Failed to CheckBeforeJobReview.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Reports the end of a job release with JOB_COMPLETE, the success flag, the test-job flag
        /// and the profile name. Returns the server's bool, or false on failure.
        /// </summary>
        public bool EndJobRelease(string strJobID, string profileName, bool bReleaseSucc, bool isTestJob)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;

            try
            {
                RequestMessage requestMsg = GetRequestMessage(strJobID, RequestMessage.RequestType.JOB_COMPLETE);
                requestMsg.ReleaseSuccess = bReleaseSucc;
                requestMsg.IsTestJob = isTestJob;
                requestMsg.DocumentProfileXMLName = profileName;
                result = client.EndJobRelease(requestMsg);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to EndJobRelease.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Sends the edited DocumentProfileInfo with a PROFILE_SAVE request for its own
        /// m_strDocumentXmlFileName. On failure the returned SvcResult keeps its constructed state;
        /// unlike EditDocumentProfile, REQUEST_ERROR is not set here.
        /// </summary>
        public SvcResult SaveDocumentProfileEdit(DocumentProfileInfo docProfileInfo)
        {
            ProfileClient client = new ProfileClient();
            SvcResult result = new SvcResult();

            try
            {
                RequestMessage requestMsg = GetRequestMessage(docProfileInfo.m_strDocumentXmlFileName, RequestMessage.RequestType.PROFILE_SAVE);
                result = client.EndDocumentProfileEdit(requestMsg, docProfileInfo);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to SaveDocumentProfileEdit.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Asks the server to move the job's profile from RESTORING to RELEASING when bRelease is
        /// true, or to PROFILE_EDIT when it is false, using JOB_COMPLETE or BATCHSCAN as the action
        /// type. The profile name is read from the job's bean file in the job share folder, so that
        /// file must exist and load. No error box is raised here; failure is reported only through
        /// connectFailed.
        /// </summary>
        public SvcResult ChangeJobEditStatus(string jobID, bool bRelease, bool canDoRetry, out bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            connectFailed = false;
            SvcResult result = new SvcResult();

            try
            {
                RequestMessage.RequestType type = (bRelease) ? RequestMessage.RequestType.JOB_COMPLETE : RequestMessage.RequestType.BATCHSCAN;
                RequestMessage msg = GetRequestMessage(jobID, type);
                // Errors while loading the bean land in the same catch as service errors, so they
                // too can offer a retry when canDoRetry is true.
                string path = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobID);
                SuspendJobBean bean = SuspendJobBeanManager.Instance.LoadJobBean(path);

                msg.TargetStatus = ProfileSTATUS.RESTORING;
                msg.ToStatus = (bRelease) ? ProfileSTATUS.RELEASING : ProfileSTATUS.PROFILE_EDIT;
                msg.DocumentProfileXMLName = bean.m_DocType;

                result = client.ChangeDocumentProfileStatus(msg);
            }
            catch (Exception exp)
            {
                bool isWritable = false;
                FaultException<StorageEx> ex = exp as FaultException<StorageEx>;
                if (ex != null && ex.Detail.ErrorCode == ProfileWriteLocalError)
                {
                    isWritable = true;
                }

                // Retries only when the error code did not match, the caller allows it and the
                // user agrees. The recursive call writes its own connectFailed into the caller's
                // out parameter.
                if (isWritable == false && canDoRetry == true && DoRetry())
                {
                    result = this.ChangeJobEditStatus(jobID, bRelease, canDoRetry, out connectFailed);
                }
                else
                { 
                    connectFailed = true; 
                }

                LoggerPSC.Default.Error(string.Format("Failed to ChangeJobEditStatus.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }
        /// <summary>
        /// Sends a request built only by InitRequestMessage, so its action type is CONNECT and its
        /// target and IP address are empty, to clear this user's profile status on the server.
        /// Failure sets connectFailed without showing the error box.
        /// </summary>
        public void ClearUserRequest(out bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            connectFailed = false;

            try
            {
                RequestMessage requestMsg = new RequestMessage();
                InitRequestMessage(requestMsg);
                client.ClearUserDocumentProfileStatus(requestMsg);
            }
            catch (Exception exp)
            {
                connectFailed = true;
                LoggerPSC.Default.Error(string.Format("Failed to ClearUserRequest.Error:{0}", exp.Message));
            }

            client.Close();
        }

        /// <summary>
        /// Edits one node value of a job's info on the server. This call passes plain strings
        /// rather than a RequestMessage, so no user or time stamp goes with it.
        /// </summary>
        public bool EditServerJobInfo(string strJobID, string strComNodeName, string strVal)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;

            try
            {
                result = client.EditJobInfo(strJobID, strComNodeName, strVal);
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to EditServerJobInfo.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Asks the server whether a new document profile may be added. When the retry prompt is
        /// declined, connectFailed becomes true but no error box is shown. The box appears only
        /// when retrying is not allowed or the matched error code came back.
        /// </summary>
        public bool CanAddNewDoc(bool canDoRetry, out bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;
            connectFailed = false;

            try
            {
                result = client.CheckAddNewDoc();
            }
            catch (Exception exp)
            {
                bool isWritable = false;
                FaultException<StorageEx> ex = exp as FaultException<StorageEx>;
                if (ex != null && ex.Detail.ErrorCode == ProfileWriteLocalError)
                {
                    isWritable = true;
                }

                if (isWritable == false && canDoRetry != false && DoRetry())
                {
                    result = this.CanAddNewDoc(canDoRetry, out connectFailed);
                }
                else
                {
                    if (canDoRetry == false || isWritable)
                    {
                        this.FailedToConnectServer();
                    }

                    connectFailed = true;
                }

                LoggerPSC.Default.Error(string.Format("Failed to CanAddNewDoc.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Joins the host of the ProfileClient's configured endpoint URI with the port the server
        /// reports; host srv1 and port 9000 give "srv1:9000". Returns an empty string on any
        /// failure, without an error box.
        /// </summary>
        public string GetControlServerAddress()
        {
            ProfileClient client = new ProfileClient();
            string address = string.Empty;

            try
            {
                string hostName = client.Endpoint.Address.Uri.Host;
                string port = client.GetReleaseControlPort();
                address = string.Format("{0}:{1}", hostName, port);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetControlServerAddress.Error:{0}", exp.Message));
            }

            client.Close();
            return address;
        }

        /// <summary>
        /// Compatibility passes if either side accepts the other. Either the server's storage
        /// version appears in the client's accepted list, or the client's version appears in the
        /// server's supported-client list. connectFailed is passed by ref and reset to false first;
        /// a failure sets it, without an error box.
        /// </summary>
        public bool IsSupportedByServer(ref bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;
            connectFailed = false;

            try
            {
                string verClient = GlobalVariablesModel.GetCurrentVersion();
                List<string> storageVersions = GlobalVariablesModel.GetAvailableStorageVersion();
                string verServer = client.GetStorageVersion();
                string[] clientVersions = client.GetSupportClientVersionList();
                if (storageVersions.Contains(verServer) || clientVersions.Contains(verClient))
                {
                    result = true;
                }
            }
            catch (Exception exp)
            {
                connectFailed = true;
                LoggerPSC.Default.Error(string.Format("Failed to IsSupportedByServer.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Sends one KEEP_ALIVE request with an empty target. Failures are only logged, so a missed
        /// beat is silent to the user.
        /// </summary>
        public void KeepClientAlive()
        {
            ProfileClient client = new ProfileClient();
            try
            {
                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.KEEP_ALIVE);
                client.KeepAlive(requestMsg);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to KeepClientAlive.Error:{0}", exp.Message));
            }

            client.Close();
        }
        /// <summary>
        /// Returns true if Connect succeeds. On failure it may offer a retry under the same rules
        /// as CanAddNewDoc but never shows the error box, leaving reporting to the caller.
        /// </summary>
        public bool CheckConnection(bool canDoRetry)
        {
            bool result = false;

            ProfileClient client = new ProfileClient();
            try
            {
                client.Connect();
                result = true;
            }
            catch (Exception exp)
            {
                bool isWritable = false;
                FaultException<StorageEx> ex = exp as FaultException<StorageEx>;
                if (ex != null && ex.Detail.ErrorCode == ProfileWriteLocalError)
                {
                    isWritable = true;
                }

                if (isWritable == false && canDoRetry != false && DoRetry())
                {
                    result = this.CheckConnection(canDoRetry);
                }
                else
                {
                    result = false;
                }

                LoggerPSC.Default.Error(string.Format("Failed to CheckConnection.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }
        /// <summary>
        /// Defaults the profile name to ScannerProfileName and discards connectFailed. The catch
        /// covers only exceptions that escape the other overload, which already catches its own
        /// service errors.
        /// </summary>
        public SvcResult EditScannerProfile(RequestMessage.RequestType type, string profileName = ScannerProfileName)
        {
            bool connectFailed = false;
            SvcResult result = new SvcResult();

            try
            {
                result = this.EditScannerProfile(profileName, type, out connectFailed);
            }
            catch (Exception exp)
            {
                result.State = FileState.REQUEST_ERROR;
                LoggerPSC.Default.Error(string.Format("Failed to EditDocumentProfile.Error:{0}", exp.Message));
            }

            return result;
        }

        /// <summary>
        /// For PROFILE_READ and PROFILE_WRITE the request is sent again once a second until the
        /// server answers IDLE, with no limit on attempts; any other type is sent once. A
        /// successful PROFILE_EDIT starts the keep-alive sender, which EndEditScannerProfile stops
        /// when called with PROFILE_EDIT.
        /// </summary>
        public SvcResult EditScannerProfile(string profileName, RequestMessage.RequestType type, out bool connectFailed)
        {
            ProfileClient client = new ProfileClient();
            SvcResult result = new SvcResult();
            connectFailed = false;

            try
            {
                // The same request object, with its original timestamp, is reused on every poll.
                RequestMessage requestMsg = GetRequestMessage(profileName, type);

                while (true)
                {
                    result = client.EditScannerProfile(requestMsg);
                    if (type != RequestMessage.RequestType.PROFILE_READ &&
                        type != RequestMessage.RequestType.PROFILE_WRITE)
                    {
                        break;
                    }
                    if (result.State == FileState.IDLE)
                    {
                        break;
                    }
                    // Thread.Sleep blocks the calling thread for the whole polling wait.
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
                }

                if (result.State == FileState.IDLE && type == RequestMessage.RequestType.PROFILE_EDIT)
                {
                    ClientKeepAliveSender.Instance.Start();
                }
            }
            catch (Exception exp)
            {
                connectFailed = true;
                this.FailedToConnectServer();
                result.State = FileState.REQUEST_ERROR;
                LoggerPSC.Default.Error(string.Format("Failed to EditDocumentProfile.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        public void UploadScannerProfile()
        {
        }

        /// <summary>
        /// Ends a scanner profile session and always uses the fixed ScannerProfileName, whatever
        /// name EditScannerProfile was given. For PROFILE_EDIT the keep-alive sender is stopped in
        /// finally, even if the end call throws.
        /// </summary>
        public bool EndEditScannerProfile(RequestMessage.RequestType type)
        {
            bool bResult = false;
            ProfileClient client = new ProfileClient();
            try
            {
                RequestMessage requestMsg = GetRequestMessage(ScannerProfileName, type);
                client.EndEditScannerProfile(requestMsg);
                bResult = true;
            }
            catch (Exception exp)
            {
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to EndEditScannerProfile.Error:{0}", exp.Message));
                bResult = false;
            }
            finally
            {
                if (type == RequestMessage.RequestType.PROFILE_EDIT)
                {
                    ClientKeepAliveSender.Instance.Stop();
                }
            }

            client.Close();

            return bResult;
        }

        /// <summary>
        /// Sends a profile's page and document counters as string arrays, converting each int in
        /// list order. For example, pageCounter [1, 5] becomes ["1", "5"]. Returns false on failure
        /// without the error box.
        /// </summary>
        public bool UpdateDocumentProfile(string profileName, List<int> pageCounter, List<int> docCounter)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;
            try
            {
                RequestMessage requestMsg = GetRequestMessage(profileName, RequestMessage.RequestType.UPDATE_COUNT);
                List<string> pageCntLst = new List<string>();
                List<string> docCntLst = new List<string>();
                foreach (int i in pageCounter)
                {
                    pageCntLst.Add(i.ToString());
                }
                foreach (int i in docCounter)
                {
                    docCntLst.Add(i.ToString());
                }
                requestMsg.PageCount = pageCntLst.ToArray();
                requestMsg.DocCount = docCntLst.ToArray();
                result = client.UpdateDocumentProfile(requestMsg);
            }
            catch (Exception exp)
            {
                result = false;
                LoggerPSC.Default.Error(string.Format("Failed to EndEditScannerProfile.Error:{0}", exp.Message));
            }
            client.Close();
            return result;
        }
        /// <summary>
        /// Builds parallel arrays with one entry per FolderAndNameSchema, in list order: page start
        /// value, doc start value, output folder and editable string. Two schemas give two-element
        /// arrays in which index 1 always describes the second schema. The manual-input batch
        /// folder is sent alongside them.
        /// </summary>
        public bool UpdateDocumentProfile(RequestMessage.RequestType type, DocumentTypeBean documentTypeBean)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;
            try {
                RequestMessage requestMsg = GetRequestMessage(documentTypeBean.m_strDocumentTypeXmlName, type);
                List<string> iPageCntList = new List<string>();
                List<string> iDocCntList = new List<string>();
                List<string> strOutFolderList = new List<string>();
                List<string> strEditableStrList = new List<string>();
                foreach (FolderAndNameSchema schema in documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList)
                {
                    iPageCntList.Add(schema.m_iPageStartValue.ToString());
                    iDocCntList.Add(schema.m_iDocStartValue.ToString());
                    strOutFolderList.Add(schema.m_strOutputFolder);
                    strEditableStrList.Add(schema.m_strEditableString);
                }
                string batchFolderPath = documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder;
                requestMsg.PageCount = iPageCntList.ToArray();
                requestMsg.DocCount = iDocCntList.ToArray();
                requestMsg.BatchFolder = batchFolderPath;
                requestMsg.RelaseFolder = strOutFolderList.ToArray();
                requestMsg.EditableString = strEditableStrList.ToArray();
                result = client.UpdateDocumentProfile(requestMsg);
                // A false answer raises the error box only for UPDATE_BATCHFOLDER; for other types
                // false is simply returned.
                if (result == false &&
                    type == RequestMessage.RequestType.UPDATE_BATCHFOLDER)
                {
                    this.FailedToConnectServer();
                }
            }
            catch (Exception exp)
            {
                result = false;
                this.FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to EndEditScannerProfile.Error:{0}", exp.Message));
            }
            client.Close();
            return result;
        }
        /// <summary>
        /// Asks the server whether the client holding profileName is still alive. On a
        /// communication failure this returns true, so an unreachable server is treated as the
        /// client being alive.
        /// </summary>
        public bool IsClientAlive(string profileName)
        {
            ProfileClient client = new ProfileClient();
            bool result = false;

            try
            {
                RequestMessage requestMsg = GetRequestMessage(profileName, RequestMessage.RequestType.KEEP_ALIVE);
                result = client.IsClientAlive(requestMsg);
            }
            catch (Exception exp)
            {
                result = true;
                LoggerPSC.Default.Error(string.Format("Failed to IsClientAlive.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Forwards a message to the server's event reporting with the given log type, INFORMATION
        /// by default. Failures are only logged.
        /// </summary>
        public void ReportEvent(string message, DocumentTypeBean.EVENT_LOG_TYPE logType = DocumentTypeBean.EVENT_LOG_TYPE.INFORMATION)
        {
            ProfileClient client = new ProfileClient();

            try
            {
                RequestMessage requestMsg = this.GetRequestMessage(string.Empty, RequestMessage.RequestType.REPORT_EVENT);
                requestMsg.EventMessage = message;
                requestMsg.EventLogType = logType;
                client.ReportEvent(requestMsg);
            }
            catch (Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ReportEvent.Error:{0}", exp.Message));
            }

            client.Close();
        }
        /// <summary>
        /// Returns the server's batch counter for the profile, or -1 on failure. Any exception can
        /// offer a retry when canDoRetry is true; the error code is not checked here.
        /// </summary>
        public int GetBatchCounter(string profileName, bool canDoRetry)
        {
            ProfileClient client = new ProfileClient();
            int result = -1;

            try
            {
                RequestMessage requestMsg = GetRequestMessage(profileName, RequestMessage.RequestType.GET_BATCH_COUNTER);
                result = client.GetBatchCounter(requestMsg);
            }
            catch (Exception exp)
            {
                if (canDoRetry && DoRetry())
                {
                    result = this.GetBatchCounter(profileName, canDoRetry);
                }

                LoggerPSC.Default.Error(string.Format("Failed to GetBatchCounter.Error:{0}", exp.Message));
            }

            client.Close();
            return result;
        }

        /// <summary>
        /// Returns the number the server reports for GET_MAX_PROFILE_NUM, or -1 if the call fails.
        /// </summary>
        public int GetMaxDocumentProfileNumber()
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", System.Reflection.MethodInfo.GetCurrentMethod()));
            ProfileClient client = new ProfileClient();
            int ret = -1;

            try
            {
                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.GET_MAX_PROFILE_NUM);
                ret = client.GetMaxDocumentProfileNumber(requestMsg);
            }
            catch(Exception exp)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMaxDocumentProfileNumber.Error:{0}", exp.Message));
            }

            client.Close();
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", System.Reflection.MethodInfo.GetCurrentMethod()));
            return ret;
        }

        #region Private Methods

        /// <summary>
        /// Shows the Yes/No question box on the main window's dispatcher and returns true only for
        /// Yes. Dispatcher.Invoke is synchronous, so the calling thread waits for the answer.
        /// Because callers recurse once per Yes, retries go on until the user answers No or the
        /// call succeeds.
        /// </summary>
        private bool DoRetry()
        {
            bool ret = false;

            App.mainWin.Dispatcher.Invoke(new Action(() =>
            {
                MessageBoxResult result = MessageBoxResult.No;

                result = Utilities.Instance.PSCMessageBox(Strings.MsgFailedConnectStorageServer, Const.MESSAGE_TYPE.QUESTION, MessageBoxButton.YesNo);

                ret = (result == MessageBoxResult.Yes);
            }), DispatcherPriority.Normal, null);

            return ret;
        }

        /// <summary>
        /// Set while an error box is queued or open, so several failures in a row produce one box
        /// instead of a stack of them.
        /// </summary>
        private bool connectFailedMsgExist = false;
        /// <summary>
        /// Queues the connection error box with BeginInvoke and returns at once, without waiting
        /// for the user. The flag is cleared inside the queued action after the box closes, so a
        /// new failure can show a box only after the previous one is dismissed.
        /// </summary>
        private void FailedToConnectServer()
        {
            if (connectFailedMsgExist)
            {
                return;
            }
            this.connectFailedMsgExist = true;

            App.mainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                Utilities.Instance.PSCMessageBox(Strings.MsgFailedConnectStorageServerError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                connectFailedMsgExist = false;
            }), DispatcherPriority.Normal, null);
        }

        /// <summary>
        /// Asks the server for the icon paths of all listed profiles and maps them to local paths
        /// under the profile folder through TransmissionObject. Returns true at the first pair
        /// whose file is missing locally. Pairs are compared up to the length of the shorter list.
        /// Exceptions from the service call propagate to the caller.
        /// </summary>
        private bool NeedToDownloadIcon(List<DocumentProfileInfo> infoLst)
        {
            bool ret = false;
            List<string> docList = new List<string>();
            foreach (DocumentProfileInfo info in infoLst)
            {
                docList.Add(info.m_strDocumentXmlFileName);
            }
            ProfileClient client = new ProfileClient();
            {
                string[] srvFileList = client.GetProfileIconPathsList(docList.ToArray());
                client.Close();
                {
                    TransmissionObject tranlateObj = new TransmissionObject(srvFileList, string.Empty, CommonFunc.GetProfileFolder(GlobalVariablesModel.settings, GlobalVariablesModel.ReadOnlySettings), null);
                    {
                        for (int i = 0; i < tranlateObj.ServerFileNameList.Count && i < tranlateObj.LocalFileNameList.Count; i++)
                        {
                            if (TransmissionFunc.Instance.IsExistFileOnLocal(tranlateObj.ServerFileNameList[i], tranlateObj.LocalFileNameList[i]) == false)
                            {
                                ret = true;
                                break;
                            }
                        }
                        return ret;
                    }
                }
            }
        }
        /// <summary>
        /// Completion callback for the icon download. It only marks the shared syncDlg complete and
        /// does nothing if no dialog was created.
        /// </summary>
        private void DownloadIconsComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.syncDlg != null)
            {
                this.syncDlg.Complete = true;
            }
        }

        #region common method

        /// <summary>
        /// Stamps a request with the current time and the user's identity, then sets the action
        /// type, the IP address from GetIPAddress and the target name. Most methods that send a
        /// RequestMessage get it from here; ClearUserRequest builds its own.
        /// </summary>
        public RequestMessage GetRequestMessage(string strDocumentXmlFileName, RequestMessage.RequestType requestType)
        {
            RequestMessage requestMsg = new RequestMessage();
            InitRequestMessage(requestMsg);
            requestMsg.ActionType = requestType;
            requestMsg.IPAddress = GetIPAddress();
            requestMsg.TargetName = strDocumentXmlFileName;
            return requestMsg;
        }

        /// <summary>
        /// Fills the time and identity fields and resets action, IP and target to CONNECT and empty
        /// strings. Callers that need other values set them afterwards.
        /// </summary>
        private void InitRequestMessage(RequestMessage msg)
        {
            msg.DateTime = DateTime.Now;
            msg.ID = StorageProfileFunc.GetUserID();
            msg.IsAdminRole = Utilities.Instance.IsAdministrator();
            msg.User = Environment.UserName;
            msg.IPAddress = string.Empty;
            msg.ActionType = RequestMessage.RequestType.CONNECT;
            msg.TargetName = string.Empty;
        }

        /// <summary>
        /// Sets every field from its arguments in one step, with no defaults to override.
        /// </summary>
        private void InitRequestMessage(RequestMessage msg, RequestMessage.RequestType requestType, string ip, string targetName)
        {
            msg.DateTime = DateTime.Now;
            msg.ID = StorageProfileFunc.GetUserID();
            msg.IsAdminRole = Utilities.Instance.IsAdministrator();
            msg.User = Environment.UserName;
            msg.IPAddress = ip;
            msg.ActionType = requestType;
            msg.TargetName = targetName;
        }

        /// <summary>
        /// Joins domain and user name with no separator; domain D1 and user u2 give D1u2.
        /// </summary>
        public static string GetUserID()
        {
            return Environment.UserDomainName + Environment.UserName;
        }

        /// <summary>
        /// Returns, as text, the third address that DNS lists for this host. If the lookup throws,
        /// or fewer than three addresses come back so the index throws, the result is an empty
        /// string.
        /// </summary>
        private static string GetIPAddress()
        {
            string ipAddress = string.Empty;
            try
            {
                string strHostName = System.Net.Dns.GetHostName();
                System.Net.IPAddress[] addlist = System.Net.Dns.GetHostAddresses(strHostName);
                ipAddress = addlist[2].ToString();
            }
            catch (Exception)
            {
                ipAddress = string.Empty;
            }
            return ipAddress;
        }
        #endregion

        #endregion

        #endregion
    }
}
