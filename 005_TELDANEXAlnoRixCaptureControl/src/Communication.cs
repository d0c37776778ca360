using System;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Interface;

namespace TELDANEX.AlnoRix.Capture.Control
{
    /// <summary>
    /// Client of the storage server's profile service
    /// </summary>
    public class Communication
    {
        private static Communication instance = null;

        /// <summary>
        /// WCF channel factory of the profile service
        /// </summary>
        private ChannelFactory<IProfile> profileFactory;

        /// <summary>
        /// Singleton
        /// </summary>
        public static Communication Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Communication();
                }
                return instance;
            }
        }

        private Communication()
        {
        }

        /// <summary>
        /// A channel to the profile service of the storage server named in the configuration file.
        /// </summary>
        /// <returns>IProfile channel</returns>
        public IProfile GetStorageProfileChannel()
        {
            LoggerPSC.Default.Debug(string.Format("Communication.cs {0}:Start", System.Reflection.MethodBase.GetCurrentMethod()));
            if (profileFactory == null)
            {
                WSHttpBinding wsHttpBinding = new WSHttpBinding();
                wsHttpBinding.OpenTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.CloseTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.SendTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.ReceiveTimeout = new TimeSpan(24, 0, 0);
                wsHttpBinding.MaxReceivedMessageSize = int.MaxValue;
                wsHttpBinding.Security.Mode = SecurityMode.None;

                string uri = string.Format(CommonFunc.CONFIGFILE_HTTP + "{0}" + CommonFunc.CONFIGFILE_PROFILESERVICE, CommonFunc.LoadStorageSeverAddress());
                profileFactory = new ChannelFactory<IProfile>(wsHttpBinding, new EndpointAddress(new Uri(uri)));
            }
            LoggerPSC.Default.Debug(string.Format("Communication.cs {0}:End", System.Reflection.MethodBase.GetCurrentMethod()));
            return profileFactory.CreateChannel();
        }
    }
}
