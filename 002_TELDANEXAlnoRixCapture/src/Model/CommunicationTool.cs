using System.Collections.Generic;
using System.Linq;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Control.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.PRO.Model;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// CommunicationTool
    /// </summary>
    public class CommunicationTool
    {
        // Proc channel factory
        private Dictionary<CommonFunc.PROC_KEY, ProcChannel> procChannelFactory;
        // Control channel factory
        private Dictionary<CommonTool.CTRL_PROC_KEY, ControlProcChannnel> ctrlChannelFactory;
        // Instance
        private static CommunicationTool instance;
        /// <summary>
        /// Instance of CommunicationTool
        /// </summary>
        public static CommunicationTool Instance
        {
            // The lazy creation is not locked. Two threads reaching this getter at once can each
            // build an instance, and each would hold its own channel cache.
            get
            {
                if (instance == null)
                {
                    instance = new CommunicationTool();
                    // Only the proc cache is created here. The control cache stays null until the
                    // first call to GetControlChannel.
                    instance.procChannelFactory = new Dictionary<CommonFunc.PROC_KEY, ProcChannel>();
                }

                return instance;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private CommunicationTool()
        {

        }

        /// <summary>
        /// Gets the proc.
        /// </summary>
        /// <param name="procKey">The proc key.</param>
        /// <param name="doCheckAlive">if set to <c>true</c> [do check alive].</param>
        /// <param name="doRestartScanProc">if set to <c>true</c> [do restart scan proc].</param>
        /// <param name="ip">IP address of HTTP endpoint for the process</param>
        /// <param name="httpPort">HTTP port number for the process</param>
        /// <returns></returns>
        public ProcChannel GetProc(CommonFunc.PROC_KEY procKey = CommonFunc.PROC_KEY.SCAN, bool doCheckAlive = true, bool doRestartScanProc = true, string ip = "", string httpPort = "")
        {
            if (procChannelFactory == null)
            {
                procChannelFactory = new Dictionary<CommonFunc.PROC_KEY, ProcChannel>();
            }            

            // Channels are cached per key. The ip and httpPort given on later calls are ignored
            // while a channel for that key exists.
            if (!procChannelFactory.Keys.Contains(procKey))
            {
                procChannelFactory.Add(procKey, new ProcChannel(procKey , ip, httpPort));
            }

            // CloseProc sets the entry to null rather than removing it, so a closed key is rebuilt
            // here with the current ip and port.
            if (procChannelFactory[procKey] == null)
            {
                procChannelFactory[procKey] = new ProcChannel(procKey, ip, httpPort);
            }

            // Only the scan process is health-checked. With doRestartScanProc false it is checked but not
            // restarted.
            if (doCheckAlive && procKey == CommonFunc.PROC_KEY.SCAN)
            {
                App.IsProcessAlive(procKey, doRestartScanProc);
            }
            return procChannelFactory[procKey];
        }

        /// <summary>
        /// Closes the proc.
        /// </summary>
        /// <param name="procKey">The proc key.</param>
        public void CloseProc(CommonFunc.PROC_KEY procKey)
        {
            LoggerPSC.Default.Debug(string.Format("CommunicationTool.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // An unknown key is a no-op. The old ProcChannel is only dropped from the cache, not
            // disposed here, so nothing is closed on it explicitly.
            if (procChannelFactory.Keys.Contains(procKey))
            {
                procChannelFactory[procKey] = null;
            }

            LoggerPSC.Default.Debug(string.Format("CommunicationTool.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Get the control channel
        /// </summary>
        /// <param name="ctrlProcKey">Control process key</param>
        /// <returns>Control interface</returns>
        public IControl GetControlChannel(CommonTool.CTRL_PROC_KEY ctrlProcKey)
        {
            LoggerPSC.Default.Debug(string.Format("CommunicationTool.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));

            // Stays empty unless in server mode with the RELEASE key, and the channel is then
            // built with an empty address.
            string releaseViceAddress = "";
            // Check if run with server mode
            if (GlobalVariablesModel.ReadOnlySettings.m_bRunWithServer &&
                ctrlProcKey == CommonTool.CTRL_PROC_KEY.RELEASECTRL)
            {
                // Get release vice address
                releaseViceAddress = StorageProfileFunc.Instance.GetControlServerAddress();
                // Returning null leaves the cache untouched. Callers must handle a null IControl.
                if (string.IsNullOrEmpty(releaseViceAddress))
                {
                    LoggerPSC.Default.Error(string.Format("Failed to get releasvice address"));
                    LoggerPSC.Default.Debug(string.Format("CommunicationTool.cs {0}:End",
                                                                System.Reflection.MethodBase.GetCurrentMethod()));
                    return null;
                }
            }

            if (ctrlChannelFactory == null)
            {
                ctrlChannelFactory = new Dictionary<CommonTool.CTRL_PROC_KEY, ControlProcChannnel>();
            }

            if (!ctrlChannelFactory.Keys.Contains(ctrlProcKey))
            {
                // The address is fixed when the channel is built and is not refreshed if the
                // server address later changes. It is still passed again on every
                // GetControlChannel call below.
                ctrlChannelFactory.Add(ctrlProcKey, new ControlProcChannnel(releaseViceAddress));
            }

            if (ctrlChannelFactory[ctrlProcKey] == null)
            {
                ctrlChannelFactory[ctrlProcKey] = new ControlProcChannnel(releaseViceAddress);
            }

            LoggerPSC.Default.Debug(string.Format("CommunicationTool.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));

            return ctrlChannelFactory[ctrlProcKey].GetControlChannel(releaseViceAddress, true);
        }
    }
}
