/*
 * Carries the settings for a SharePoint target (site address, account, password, library name and
 * content type) plus a flag for using default credentials, all serialized as data members.
 */
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class SharePoint
    {
        [DataMember]
        public string m_strSharePointURL { get; set; }

        [DataMember]
        public string m_strSharePointID { get; set; }

        [DataMember]
        public string m_strSharePointPassword { get; set; }

        [DataMember]
        public string m_strSharePointLibraryName { get; set; }

        [DataMember]
        public string m_strContentType { get; set; }

        [DataMember]
        public bool m_bUseDefaultCred { get; set; }

        /// <summary>
        /// Strings start empty instead of null and default credentials start off, so a fresh
        /// instance names no target.
        /// </summary>
        public SharePoint()
        {
            this.m_strSharePointURL = string.Empty;
            this.m_strSharePointID = string.Empty;
            this.m_strSharePointPassword = string.Empty;
            this.m_strSharePointLibraryName = string.Empty;
            this.m_strContentType = string.Empty;
            this.m_bUseDefaultCred = false;
        }
    }
}
