/*
 * Builds and hands out WCF client proxies for three services of one process, chosen by procKey: a
 * duplex scan service whose callbacks go to a ProcCallBack object, a document-type service and an
 * execute-info service. The constructor only creates channel factories; each Get...Channel method
 * makes its proxy lazily, reuses it while it stays Opened, checks it with a Connect call and tries
 * once more on failure. WorkerStart runs background work with the argument stored on the shared
 * callback object, and each new worker cancels and drops the ones started before it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using BackgroundWorker = System.ComponentModel.BackgroundWorker;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Model
{
    public class ProcChannel
    {

        #region Fields

        /// <summary>
        /// Factories are built once in the constructor; proxies are recreated from them whenever
        /// the old one is null or no longer Opened.
        /// </summary>
        private DuplexChannelFactory<IScan> scanChannelFactory;
        private ChannelFactory<IDocumentTypeBean> documentTypeBeanFactory;
        private ChannelFactory<IExecuteInfo> executeInfoFactory;

        private IScan scanProxy;
        private IDocumentTypeBean documentTypeBeanProxy;
        private IExecuteInfo executeInfoProxy;

        /// <summary>
        /// The single callback object for the duplex scan channel; SetCallBackArg and WorkerStart
        /// change the argument it holds, and WorkerStart starts each worker with that stored
        /// argument.
        /// </summary>
        private ProcCallBack procCallBack;

        /// <summary>
        /// After AddNewWorker runs it holds exactly one worker, the one started last.
        /// </summary>
        private List<BackgroundWorker> workerLst;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Named pipes on the local machine are used when ip or httpPort is empty; HTTP is used
        /// only when both are given. procCallBack is created in both branches, so SetCallBackArg
        /// works whichever transport was picked.
        /// </summary>
        public ProcChannel(CommonFunc.PROC_KEY procKey, string ip = "", string httpPort = "")
        {
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (string.IsNullOrEmpty(httpPort) || string.IsNullOrEmpty(ip))
            {
                NetNamedPipeBinding binding = new NetNamedPipeBinding();
                // Every timeout is 24 hours and the message size limit is Int32.MaxValue, so calls
                // and replies are bounded by these values instead of the much smaller binding
                // defaults.
                binding.OpenTimeout = new TimeSpan(24, 0, 0);
                binding.CloseTimeout = new TimeSpan(24, 0, 0);
                binding.SendTimeout = new TimeSpan(24, 0, 0);
                binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
                binding.MaxReceivedMessageSize = Int32.MaxValue;

                // Each address is the PROCFUNC member name followed directly by procKey's name
                // with no separator, giving each procKey its own set of endpoints.
                string url = string.Format("net.pipe://localhost/{0}", CommonFunc.PROCFUNC.LiteScanService.ToString() + procKey);
                procCallBack = new ProcCallBack(procKey);
                // The InstanceContext wraps procCallBack so that calls the scan service makes back
                // to this client land on it; the other two factories are plain request/reply
                // channels and take no callback object.
                InstanceContext context = new InstanceContext(procCallBack);

                scanChannelFactory = new DuplexChannelFactory<IScan>(context, binding, new EndpointAddress(url));

                url = string.Format("net.pipe://localhost/{0}", CommonFunc.PROCFUNC.LiteDocumentTypeBeanService.ToString() + procKey);
                documentTypeBeanFactory = new ChannelFactory<IDocumentTypeBean>(binding, new EndpointAddress(url));

                url = string.Format("net.pipe://localhost/{0}", CommonFunc.PROCFUNC.LiteExecuteInfoService.ToString() + procKey);
                executeInfoFactory = new ChannelFactory<IExecuteInfo>(binding, new EndpointAddress(url));
            }
            else
            {
                // WSDualHttpBinding supplies the duplex callback over HTTP that the scan contract
                // needs; the same binding object also serves the two plain factories.
                WSDualHttpBinding binding = new WSDualHttpBinding();
                binding.OpenTimeout = new TimeSpan(24, 0, 0);
                binding.CloseTimeout = new TimeSpan(24, 0, 0);
                binding.SendTimeout = new TimeSpan(24, 0, 0);
                binding.ReceiveTimeout = new TimeSpan(24, 0, 0);
                binding.MaxReceivedMessageSize = Int32.MaxValue;
                // The HTTP binding signs and encrypts its messages under the callers' Windows accounts.
                binding.Security.Mode = WSDualHttpSecurityMode.Message;

                string url = string.Format("http://{0}:{1}/{2}", ip, httpPort, CommonFunc.PROCFUNC.LiteDocumentTypeBeanService.ToString() + procKey);
                Uri uri = new Uri(url);
                documentTypeBeanFactory = new ChannelFactory<IDocumentTypeBean>(binding, new EndpointAddress(uri));

                url = string.Format("http://{0}:{1}/{2}", ip, httpPort, CommonFunc.PROCFUNC.LiteExecuteInfoService.ToString() + procKey);
                Uri uri2 = new Uri(url);
                executeInfoFactory = new ChannelFactory<IExecuteInfo>(binding, new EndpointAddress(uri2));

                url = string.Format("http://{0}:{1}/{2}", ip, httpPort, CommonFunc.PROCFUNC.LiteScanService.ToString() + procKey);
                Uri uri3 = new Uri(url);
                procCallBack = new ProcCallBack(procKey);
                InstanceContext context = new InstanceContext(procCallBack);
                scanChannelFactory = new DuplexChannelFactory<IScan>(context, binding, new EndpointAddress(uri3));
            }
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion Constructors

        #region public methods

        public IExecuteInfo GetExecuteChannel(bool retry = true)
        {
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                // A proxy is reused only while it is Opened; any other state, such as Faulted or
                // Closed, leads to a fresh one.
                if (executeInfoProxy == null || ((ICommunicationObject)executeInfoProxy).State != CommunicationState.Opened)
                {
                    // The old proxy is closed and aborted before being replaced, so a faulted
                    // channel is not left behind.
                    CloseExecuteInfoChannel();
                    executeInfoProxy = executeInfoFactory.CreateChannel();
                }

                if ( !TestConnect(scanProxy) )
                {
                    if ( retry )
                    {
                        executeInfoProxy = GetExecuteChannel(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure leaves the field null, so the caller gets null now and the next call
                // starts from a fresh proxy.
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentTypeBeanChannel.Error:{0}", ex.Message));
                executeInfoProxy = null;
            }

            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

            return executeInfoProxy;
        }

        /// <summary>
        /// Same lazy reuse and single retry as GetDocumentTypeBeanChannel, without the Start/End
        /// logging.
        /// </summary>
        public IScan GetScanChannel(bool retry = true)
        {
            try
            {
                if (scanProxy == null || ((ICommunicationObject)scanProxy).State != CommunicationState.Opened)
                {
                    CloseScanChannel();
                    scanProxy = scanChannelFactory.CreateChannel();
                }

                // A proxy from CreateChannel is still in the Created state; Connect is its first
                // call and opens it implicitly.
                if ( !TestConnect(scanProxy) )
                {
                    if ( retry )
                    {
                        // Passing false allows at most one extra attempt. It rebuilds the proxy
                        // only if the first is no longer Opened, for example Faulted after Connect
                        // threw; if Connect just returned false, the same proxy is tested again.
                        // The second result is not checked, so the proxy is returned even if that
                        // test fails too.
                        scanProxy = GetScanChannel(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentTypeBeanChannel.Error:{0}", ex.Message));
                scanProxy = null;
            }

            return scanProxy;
        }

        public IDocumentTypeBean GetDocumentTypeBeanChannel(bool retry = true)
        {
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            try
            {
                if (documentTypeBeanProxy == null || ((ICommunicationObject)documentTypeBeanProxy).State != CommunicationState.Opened)
                {
                    CloseDocumnetTypeBeanChannel();
                    documentTypeBeanProxy = documentTypeBeanFactory.CreateChannel();
                }

                if ( !TestConnect(documentTypeBeanProxy) )
                {
                    if ( retry )
                    {
                        documentTypeBeanProxy = GetDocumentTypeBeanChannel(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetDocumentTypeBeanChannel.Error:{0}", ex.Message));
                documentTypeBeanProxy = null;
            }

            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

            return documentTypeBeanProxy;
        }

        /// <summary>
        /// Turns any exception from Connect, such as an unreachable endpoint or a timeout, into
        /// false so the getters can retry; the overload below does the same for the scan contract.
        /// </summary>
        private bool TestConnect(IDocumentTypeBean proxy)
        {
            bool result = false;

            try
            {
                result = proxy.Connect();
            }
            catch
            {
                result = false;
            }

            return result;
        }

        private bool TestConnect(IScan proxy)
        {
            bool result = false;

            try
            {
                result = proxy.Connect();
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Can be called when the proxy is null or faulted, since CloseChannel ignores null and
        /// errors are swallowed; the field keeps the closed proxy, which the getter then replaces
        /// because it is no longer Opened.
        /// </summary>
        public void CloseExecuteInfoChannel()
        {
            try
            {
                CloseChannel((ICommunicationObject)executeInfoProxy);
            }
            catch
            {

            }
        }

        public void CloseScanChannel()
        {
            try
            {
                CloseChannel((ICommunicationObject)scanProxy);
            }
            catch
            {

            }
        }

        public void CloseDocumnetTypeBeanChannel()
        {
            try
            {
                CloseChannel((ICommunicationObject)documentTypeBeanProxy);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Replaces the argument held by the shared callback object; a worker already running keeps
        /// the object it was started with.
        /// </summary>
        public void SetCallBackArg(CallBackArgument callBackArg)
        {
            procCallBack.CallBackArg = callBackArg;
        }

        /// <summary>
        /// With doSetCallBack true, a null argument is replaced by a new CallBackArgument and
        /// stored on the callback object; with false, the argument parameter is ignored and the
        /// worker gets whatever is already stored there.
        /// </summary>
        public void WorkerStart(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler runWorkerComplete, bool doSetCallBack = true, CallBackArgument argument = null)
        {
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            BackgroundWorker worker = SetEvnetHandler(doWork, runWorkerComplete);

            if (doSetCallBack && argument == null)
            {
                argument = new CallBackArgument();
            }

            if ( doSetCallBack )
            {
                SetCallBackArg(argument);
            }

            // A worker just made by SetEvnetHandler is never busy, so this branch always runs; an
            // exception from RunWorkerAsync is swallowed and the worker is still registered.
            if (worker.IsBusy == false)
            {
                try
                {
                    worker.RunWorkerAsync(procCallBack.CallBackArg);
                }
                catch
                {

                }

                AddNewWorker(worker);
            }

            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Cancellation is enabled so a later AddNewWorker can call CancelAsync on it; CancelAsync
        /// only sets CancellationPending, so doWork has to check that flag to stop early.
        /// </summary>
        private BackgroundWorker SetEvnetHandler(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler runWorkerComplete)
        {
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += doWork;
            worker.RunWorkerCompleted += runWorkerComplete;

            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

            return worker;
        }

        /// <summary>
        /// Cancels every busy worker still in the list and removes all entries, then keeps only the
        /// new one. The loop never advances index because RemoveAt(0) shifts the next entry into
        /// slot 0 until the list is empty.
        /// </summary>
        private void AddNewWorker(BackgroundWorker worker)
        {
            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            if (workerLst == null)
            {
                workerLst = new List<BackgroundWorker>();
            }

            for( int index = 0 ; index < workerLst.Count ; )
            {
                if ( workerLst[index] != null && workerLst[index].IsBusy )
                {
                    workerLst[index].CancelAsync();
                }
                workerLst.RemoveAt(index);
            }
            workerLst.Add(worker);

            LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Tries a graceful Close and then always calls Abort in finally, whether Close succeeded
        /// or threw; Abort on an already closed object does nothing, while after a failed Close it
        /// tears the channel down. A null channel returns early, and the null check in finally
        /// keeps Abort from running on it.
        /// </summary>
        private void CloseChannel(ICommunicationObject channel)
        {
            try
            {
                if (channel == null)
                {
                    LoggerPSC.Default.Debug(string.Format("ProcChannel.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
                    return;
                }
                channel.Close();
            }
            catch
            {

            }
            finally
            {
                if (channel != null)
                {
                    channel.Abort();
                }
            }
        }

        #endregion private methods
    }
}
