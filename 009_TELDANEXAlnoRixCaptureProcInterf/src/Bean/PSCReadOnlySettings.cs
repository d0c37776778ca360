/*
 * Carries a flat set of read-only program settings over a WCF data contract: flags, numeric
 * limits, version strings, licence state, and help or purchase URLs. It has no constructor or
 * logic, so a new instance holds false, zero and null until a caller fills it, and the data
 * contract serializer fills members straight from the message.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Members marked without a Name are serialized under the property name itself, so renaming any
    /// property here changes the wire contract that both sides must share.
    /// </summary>
    [DataContract]
    public class PSCReadOnlySettings
    {
        [DataMember]
        public bool m_bUseTiffinJPEG7 { get; set; }
        [DataMember]
        public string m_strPSCVersion { get; set; }

        [DataMember]
        public bool m_bPremiumInstalled { get; set; }

        [DataMember]
        public bool m_bNoError { get; set; }

        [DataMember]
        public bool m_bValidateISISScanButton { get; set; }

        [DataMember]
        public bool m_bNotShowTwainErrorMessage { get; set; }

        /// <summary>
        /// Numeric members stay 0 when they are absent from the data, so a receiver cannot tell an
        /// omitted value from an explicit zero.
        /// </summary>
        [DataMember]
        public int m_iMaxPageViewMemory { get; set; }

        [DataMember]
        public bool m_bNoWarning { get; set; }

        [DataMember]
        public int m_iBrowseThumbnailSize { get; set; }

        [DataMember]
        public bool m_bReviewingDisplayPage { get; set; }

        [DataMember]
        public string m_str2DBarCodeVersion { get; set; }

        [DataMember]
        public int m_iDeleteReleasedJobTime { get; set; }

        [DataMember]
        public int m_iMaxFieldNumber { get; set; }

        [DataMember]
        public bool m_bExtendIndexFileSetting { get; set; }

        [DataMember]
        public bool m_bRunWithServer { get; set; }

        [DataMember]
        public int m_iClientKeepAliveTimeOut { get; set; }

        [DataMember]
        public int m_iStorageCheckTimeOutReq { get; set; }

        [DataMember]
        public int m_iTransmissionReq { get; set; }

        [DataMember]
        public int m_iTransmissionUnit { get; set; }

        [DataMember]
        public bool m_bDoMd5Check { get; set; }

        [DataMember]
        public bool m_bDoMd5CheckBeforeTrans { get; set; }

        /// <summary>
        /// LicType and PSCType travel as the EnumMember names of the PSCLicense enums, so a value
        /// unknown to the receiving side fails deserialization rather than arriving as a number.
        /// </summary>
        [DataMember]
        public PSCLicense.LicenseTypes LicType { get; set; }

        /// <summary>
        /// Setting Name equal to the property name pins the wire name, so these members keep it
        /// even if the property is renamed.
        /// </summary>
        [DataMember(Name = "PSCType")]
        public PSCLicense.PSCProductType PSCType { get; set; }

        [DataMember(Name = "MachineId")]
        public string MachineId { get; set; }

        [DataMember(Name = "IsDiskImportActivated")]
        public bool IsDiskImportActivated { get; set; }

        /// <summary>
        /// The help and contact entries from here to m_strEmail are plain strings, and nothing in
        /// this class checks their format or whether they are set.
        /// </summary>
        [DataMember]
        public string m_strOverviewGo { get; set; }

        [DataMember]
        public string m_strHowToCreateGo { get; set; }

        [DataMember]
        public string m_strTipsGo { get; set; }

        [DataMember]
        public string m_strOnlineResource { get; set; }

        [DataMember]
        public string m_strKnowledgeBase { get; set; }

        [DataMember]
        public string m_strUserForum { get; set; }

        [DataMember]
        public string m_strTutorials { get; set; }

        [DataMember]
        public string m_strAddress { get; set; }

        [DataMember]
        public string m_strSales { get; set; }

        [DataMember]
        public string m_strTechnicalAssistance { get; set; }

        [DataMember]
        public string m_strFax { get; set; }

        [DataMember]
        public string m_Website { get; set; }

        [DataMember]
        public string m_strEmail { get; set; }

        [DataMember]
        public string m_strUpdateWebsite { get; set; }

        [DataMember]
        public string m_strActivationUrl { get; set; }

        [DataMember]
        public string m_strRenewUrl { get; set; }

        [DataMember]
        public int m_iDownloadTimeoutRetryTimes { get; set; }

        [DataMember]
        public string m_strTellMeMoreUrl { get; set; }

        [DataMember]
        public string m_strBuyUrl { get; set; }

        [DataMember]
        public int m_iOcrMode { get; set; }

        [DataMember]
        public int m_iRetryStartCount { get; set; }

        [DataMember]
        public bool m_bFieldSettingMode { get; set; }

        [DataMember]
        public bool m_bDelayRefreshBatchManager { get; set; }

        /// <summary>
        /// m_bUpdateUrlJP and m_bUpdateUrlEN hold strings, so read them as text values.
        /// </summary>
        [DataMember]
        public string m_bUpdateUrlJP { get; set; }

        [DataMember]
        public string m_bUpdateUrlEN { get; set; }
    }
}
