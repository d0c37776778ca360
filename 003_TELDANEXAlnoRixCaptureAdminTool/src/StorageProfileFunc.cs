/*
 * Talks to the storage server's profile service over WCF through a lazily created singleton. Init
 * builds one ChannelFactory from the configured server address. Each later call opens a fresh
 * channel, sends a RequestMessage stamped with time, user and local IP, and closes the channel
 * through CloseChannel. Failures are logged and turned into fallback values (-1, null, false,
 * REQUEST_ERROR or the list fetched so far) instead of being rethrown. GetDocumentProfileList also
 * checks whether profile icons are missing locally; if any are, it downloads them through
 * TransmissionFunc while a modal SyncDialog waits for the completion callback.
 */
using TELDANEX.AlnoRix.Capture.Storage.Interface.Interface;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq;
using TELDANEX.AlnoRix.Capture.AdminTool.Model;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using System.Reflection;
using System.Net;
using System.Windows;
using TELDANEX.AlnoRix.Capture.AdminTool.View.UIParts;
using System.ComponentModel;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.AdminTool
{
    public class StorageProfileFunc
    {
        #region Variables
        /// <summary>
        /// 唯一句柄
        /// </summary>
        private static StorageProfileFunc instance = null;

        /// <summary>
        ///  WCF信道
        /// </summary>
        private ChannelFactory<IProfile> profileProxy;

        /// <summary>
        /// Syncronization dialog box
        /// </summary>
        private SyncDialog syncDlg;

        /// <summary>
        /// Flag does connect failed message exist
        /// </summary>
        private bool connectFailedMsgExist;
        #endregion

        #region Instance
        /// <summary>
        /// 单例
        /// </summary>
        public static StorageProfileFunc Instance
        {
            get
            {
                // The first access creates the object through the private constructor, and later
                // accesses return it. This means syncDlg and connectFailedMsgExist are shared by
                // all callers.
                if (instance == null)
                {
                    instance = new StorageProfileFunc();
                }

                return instance;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        private StorageProfileFunc()
        {
        }
        #endregion

        #region Method of Control
        /// <summary>
        /// Initializing for WCF
        /// </summary>
        public void Init()
        {
            try
            {
                // All four timeouts are 24 hours and replies up to int.MaxValue bytes are
                // accepted, so slow or large calls are not cut off by the binding defaults.
                WSHttpBinding wsHttpBinding = new WSHttpBinding();
                wsHttpBinding.OpenTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.CloseTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.SendTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.ReceiveTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.MaxReceivedMessageSize = int.MaxValue;

                wsHttpBinding.Security.Mode = SecurityMode.None;

                string uri = string.Format(Const.CONFIGFILE_HTTP + "{0}" + Const.CONFIGFILE_PROFILESERVICE, Utilities.m_PSCSettings.m_strStorageSeverAddress );
                Uri wsAddress = new Uri(uri);
                // The factory lives as long as the singleton and every channel comes from it. Init
                // must therefore run before the channel-using methods, or profileProxy is still
                // null.
                profileProxy = new ChannelFactory<IProfile>(wsHttpBinding, new EndpointAddress(wsAddress));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Init.Error:{0}", ex.Message));
                // Rethrown after logging, so the caller sees the setup failure and profileProxy
                // keeps whatever value it had before.
                throw ex;
            }
        }

        /// <summary>
        /// Reset sample profiles
        /// </summary>
        /// <returns>成果物</returns>
        public SvcResult ResetSampleProfile( out bool connectFailed )
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            SvcResult svcResult = new SvcResult();
            connectFailed = false;

            try
            {
                IProfile client = profileProxy.CreateChannel();
                //Create reset request message
                RequestMessage rsqMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.RESET_SAMPLE);
                // GetSampleName is called with indexes 0, 1 and 2, one for each sample field of
                // the request.
                rsqMsg.Sample1ProfileName = Utilities.GetSampleName(0);
                rsqMsg.Sample2ProfileName = Utilities.GetSampleName(1);
                rsqMsg.Sample3ProileName = Utilities.GetSampleName(2);

                svcResult = client.ResetSampleProfile(rsqMsg);
                CloseChannel(client);
            }
            catch (Exception ex)
            {
                // A failure while creating the channel or during the call sets connectFailed and
                // marks the result REQUEST_ERROR. If the call never returned, this is the new
                // SvcResult made at the start.
                connectFailed = true;
                LoggerPSC.Default.Error(string.Format("Failed to ResetSampleProfile.Error:{0}", ex.Message));
                svcResult.State = FileState.REQUEST_ERROR;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return svcResult;
        }

        public string[] GetProfileIconPathsList(string[] fileNameLst)
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                IProfile client = profileProxy.CreateChannel();
                List<string> result = client.GetProfileIconPathsList(fileNameLst);
                CloseChannel(client);

                // A null list from the service throws here and is caught like a connection error,
                // so the method returns null.
                return result.ToArray();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ConnectServer.Error:{0}", ex.Message));
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
            return null;
        }
        /// <summary>
        /// 获取最大文书简介数
        /// </summary>
        /// <returns>最大文书简介数</returns>
        public int GetMaxDocumentProfileNumber()
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Stays -1 when any step fails, which keeps a failure apart from a real count.
            int result = -1;

            try
            {

            IProfile client = profileProxy.CreateChannel();
            // 创建请求消息
                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.GET_MAX_PROFILE_NUM);

            result = client.GetMaxDocumentProfileNumber(requestMsg);

            CloseChannel(client);

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetMaxDocumentProfileNumber.Error:{0}", ex.Message));

            }
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }

        /// <summary>
        /// 连接状态
        /// </summary>
        /// <returns></returns>
        public bool ConnectServer()
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            bool result = false;

            try
            {

                IProfile client = profileProxy.CreateChannel();
                // 接続確認
                client.Connect();

                // Set only after Connect returns without throwing; errors inside CloseChannel are
                // swallowed there and do not change it.
                result = true;
                CloseChannel(client);

            }
            catch (Exception ex)
            {
                result = false;
                LoggerPSC.Default.Error(string.Format("Failed to ConnectServer.Error:{0}", ex.Message));

            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            }

            return result;
        }

        public List<DocumentProfileInfo> GetDocumentProfileList()
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            // Declared outside the try so the channel can be closed after the catch. If
            // CreateChannel throws, client stays null and CloseChannel returns early.
            IProfile client = null;
            List<DocumentProfileInfo> result = new List<DocumentProfileInfo>();
            try
            {
                client = profileProxy.CreateChannel();
                //create request message
                RequestMessage requestMsg = GetRequestMessage(string.Empty, RequestMessage.RequestType.PROFILE_LIST);

                result = client.GetDocumentProfileList(requestMsg).ToList();
                // NeedToDownloadIcon makes its own service call, so a failure there also ends in
                // the catch below, with result already holding the fetched list.
                if (NeedToDownloadIcon(result))
                {
                    //show loading dialog
                    syncDlg = new SyncDialog();

                    //Start to download Icon
                    TransmissionFunc.Instance.Init();
                    // DownloadIconsComplete reaches the dialog through the syncDlg field, which is
                    // why the dialog is assigned before the download starts.
                    TransmissionFunc.Instance.DownLoadProfileIcons(result.ToArray(), CommonFunc.SettingFilesDirectory, DownloadIconsComplete, null);

                    //到此程序流暂停執行, 等待非同步處理的內容逐一接收到, 才會判斷下一段程序是否繼續執行...
                    if (syncDlg != null)
                    {
                        syncDlg.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // Shows at most one error box at a time and logs; the method still returns the
                // list gathered before the failure.
                FailedToConnectServer();
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentProfileList.Error:{0}", ex.Message));
            }
            CloseChannel(client);

            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));

            return result;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Asks the service for the icon paths of each profile's XML file and maps them to local
        /// names under the settings directory through TransmissionObject. It returns true at the
        /// first pair whose local file is missing, and false for an empty profile list.
        /// </summary>
        private bool NeedToDownloadIcon(List<DocumentProfileInfo> infoLst)
        {
            bool needToDownLoad = false;
            List<string> xmlFileNameLst = new List<string>();
            foreach (var info in infoLst)
            {
                xmlFileNameLst.Add(info.m_strDocumentXmlFileName);
            }
            IProfile client = profileProxy.CreateChannel();
            string[] serverFileList = client.GetProfileIconPathsList(xmlFileNameLst.ToArray()).ToArray();
            CloseChannel(client);
            TransmissionObject transmissionObjectList = new TransmissionObject(serverFileList, string.Empty, CommonFunc.SettingFilesDirectory, null);
            // Stops at the shorter list, so an unpaired name is never checked; with 3 server names
            // and 2 local names, only indexes 0 and 1 are compared.
            for (int i = 0; i < transmissionObjectList.ServerFileNameList.Count && i < transmissionObjectList.LocalFileNameList.Count; ++i)
            {
                if (!TransmissionFunc.Instance.IsExistFileOnLocal(transmissionObjectList.ServerFileNameList[i], transmissionObjectList.LocalFileNameList[i]))
                {
                    needToDownLoad = true;
                    break;
                }
            }
            return needToDownLoad;
        }

        private void FailedToConnectServer()
        {         
            if (this.connectFailedMsgExist)
            {
                return;
            }          
            // The flag is set before queueing and cleared only after the box closes on the UI
            // thread, so failures in between add no second box.
            this.connectFailedMsgExist = true;    
            // BeginInvoke queues the box on the main window's dispatcher and returns at once, so
            // the failing call is not held up by the modal box.
            App.mainWin.Dispatcher.BeginInvoke(new Action(() =>
            {
                Utilities.PSCMessageBox(Properties.Strings.MsgFailedConnectStorageServerError, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                this.connectFailedMsgExist = false;
            }), DispatcherPriority.Normal);
        }

        private void DownloadIconsComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (syncDlg != null)
            {
                // Runs when the TransmissionFunc download finishes and only sets Complete. The
                // event arguments are not examined, so every finish is handled alike.
                syncDlg.Complete = true ;
            }
        }

        /// <summary>
        /// 创建请求消息
        /// </summary>
        /// <param name="strDocumentXmlFileName">文书简介XML文件</param>
        /// <param name="requestType">请求类型</param>
        /// <returns>成果物</returns>
        private RequestMessage GetRequestMessage(string strDocumentXmlFileName, RequestMessage.RequestType requestType)
        {
            RequestMessage reqMsg = new RequestMessage();

            // Fills in time, user ID, user name and defaults first. The three assignments after it
            // then replace the defaults for ActionType, IPAddress and TargetName.
            InitRequestMessage(reqMsg);

            reqMsg.ActionType = requestType;
            reqMsg.IPAddress = GetIPAddress();
            reqMsg.TargetName = strDocumentXmlFileName;

            return reqMsg;
        }

        /// <summary>
        /// 消息初始化
        /// </summary>
        /// <param name="msg">消息</param>
        private void InitRequestMessage(RequestMessage msg)
        {
            msg.DateTime = DateTime.Now;
            msg.ID = GetUserID();
            msg.IsAdminRole = false;	// パスワード機能を撤廃しました。
            msg.User = Environment.UserName;
            msg.IPAddress = string.Empty;
            msg.ActionType = RequestMessage.RequestType.CONNECT;
            msg.TargetName = string.Empty;
        }

        /// <summary>
        /// 消息初始化
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="requestType">请求类型</param>
        /// <param name="ip">client IP</param>
        /// <param name="targetName">提交名称</param>
        private void InitRequestMessage(RequestMessage msg, RequestMessage.RequestType requestType, string ip, string targetName)
        {
            msg.DateTime = DateTime.Now;
            msg.ID = GetUserID();
            msg.IsAdminRole = false;
            msg.User = Environment.UserName;
            msg.IPAddress = ip;
            msg.ActionType = requestType;
            msg.TargetName = targetName;
        }

        /// <summary>
        /// 获取用户ID
        /// </summary>
        /// <returns>用户ID</returns>
        public static string GetUserID()
        {
            // Domain and user name are joined with no separator; for example, domain CORP and user
            // user1 give CORPuser1.
            return Environment.UserDomainName + Environment.UserName;
        }

        /// <summary>
        /// 获取Ip地址
        /// </summary>
        /// <returns>Ip地址</returns>
        private static string GetIPAddress()
        {
            string ipAddress = string.Empty;
            try
            {
                string hostName = Dns.GetHostName();
                IPAddress[] ipAddressLst = Dns.GetHostAddresses(hostName);
                // Takes the third address DNS returns for the local host. If there are fewer than
                // three, or the lookup throws, the catch leaves the IP empty.
                ipAddress = ipAddressLst[2].ToString();
            }
            catch (Exception)
            {
                ipAddress = string.Empty;
            }

            return ipAddress;
        }

        private void CloseChannel(IProfile client)
        {
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // A null client makes co null, so the method only logs and returns.
            ICommunicationObject co = client as ICommunicationObject;
            try
            {
                if (co != null)
                {
                    // An exception from Close is swallowed by the empty catch. The finally then
                    // aborts every non-null channel whether or not Close succeeded, so no channel
                    // stays open after this method.
                    co.Close();
                }
                else
                {
                    LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return;
                }
            }
            catch
            {
            }
            finally
            {
                if (co != null)
                {
                    co.Abort();
                }
            }
            LoggerPSC.Default.Debug(string.Format("StorageProfileFunc.cs {0}:End", MethodBase.GetCurrentMethod()));


        }
        #endregion
    }
}
