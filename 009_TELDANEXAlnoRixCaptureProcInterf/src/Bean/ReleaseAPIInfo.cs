/*
 * Holds the connection and display settings of a release API as a serializable data contract. The
 * constructor sets every string to empty and every flag to false, except m_bIsRequiresAccess,
 * which starts true.
 */
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class ReleaseAPIInfo
    {
        /// <summary>
        /// These defaults apply only to instances created with new, because DataContract
        /// deserialization does not run this constructor.
        /// </summary>
        public ReleaseAPIInfo()
        {
            m_strURL = string.Empty;
            m_strID = string.Empty;
            m_strPassword = string.Empty;
            m_strLibraryName = string.Empty;
            m_strContentType = string.Empty;
            m_bIsWindowsAuth = false;
            m_strDisplayAccess = string.Empty;
            m_strReleaseAPIName = string.Empty;
            m_bIsDisplayAccess = false;
            // This is the only flag that starts true.
            m_bIsRequiresAccess = true;
        }

        [DataMember]
        public string m_strURL { get; set; }
        [DataMember]
        public string m_strID { get; set; }
        [DataMember]
        public string m_strPassword { get; set; }
        [DataMember]
        public string m_strLibraryName { get; set; }
        [DataMember]
        public string m_strContentType { get; set; }
        [DataMember]
        public bool m_bIsWindowsAuth { get; set; }
        [DataMember]
        public string m_strDisplayAccess { get; set; }
        [DataMember]
        public string m_strReleaseAPIName { get; set; }
        [DataMember]
        public bool m_bIsDisplayAccess { get; set; }
        [DataMember]
        public bool m_bIsRequiresAccess { get; set; }
    }
}
