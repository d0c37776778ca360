using System.Runtime.Serialization;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Credentials for the network folder a job writes to or reads from.
    /// </summary>
    [DataContract]
    public class NetworkFolder
    {
        #region Constructor
        /// <summary>
        /// Initial information
        /// </summary>
        public NetworkFolder()
        {
            // Empty strings rather than null, so callers can read the fields without null checks
            // when nothing was entered.
            m_strNetworkFolderID = string.Empty;
            m_strNetworkFolderPassword = string.Empty;
            // False means the ID and password above are the credentials in effect.
            m_bUseDefaultCred = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// ID of network folder
        /// </summary>
        [DataMember]
        public string m_strNetworkFolderID { get; set; }

        /// <summary>
        /// Password of network folder
        /// </summary>
        [DataMember]
        public string m_strNetworkFolderPassword { get; set; }

        /// <summary>
        /// Use Default Credential or not
        /// </summary>
        [DataMember]
        public bool m_bUseDefaultCred { get; set; }
        #endregion
    }
}
