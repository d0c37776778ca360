using System.Runtime.Serialization;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Holder for the product, purpose, license and usage enums shared over the service; the class
    /// itself carries no data members.
    /// </summary>
    [DataContract]
    public class PSCLicense
    {
        /// <summary>
        /// Product type
        /// </summary>
        [DataContract]
        public enum PSCProductType
        {
            /// <summary>
            /// Data contract enums serialize by member name, so renaming a member breaks clients
            /// built against the old name.
            /// </summary>
            [EnumMember]
            Basic,
            [EnumMember]
            FcpaBasic,
            [EnumMember]
            FcpaPro,
            /// <summary>
            /// Editions the admin tool (003) tells apart when it chooses its pages
            /// </summary>
            [EnumMember]
            ALNORIX_CAPTURE,
            [EnumMember]
            PSC_CAPTURE,
            [EnumMember]
            IPPIX,
            [EnumMember]
            MUITILITE,
            [EnumMember]
            AP_STANDARD,
            [EnumMember]
            AP_LITE,
            [EnumMember]
            Standard,
            [EnumMember]
            NETWORK,
            [EnumMember]
            ENTERPRISE,
            [EnumMember]
            DESKTOP,
            /// <summary>
            /// The Lite edition: the one that 002 GlobalVariablesModel.GetPSCProductType answers
            /// </summary>
            [EnumMember]
            PSCLITE,
            /// <summary>
            /// Editions the main program checks for; no licence of this build reports them.
            /// </summary>
            [EnumMember]
            AlnoRixCaptureAccel,
            [EnumMember]
            AlnoRixCaptureBasicAccel,
            [EnumMember]
            AlnoRixCaptureFCPAAccel,
            [EnumMember]
            AlnoRixIP,
            [EnumMember]
            AlnoRixNX,
            [EnumMember]
            Invalid,
            [EnumMember]
            MobileScan,
            [EnumMember]
            Pro,
            [EnumMember]
            ScanOnly,
            [EnumMember]
            Trial,
            [EnumMember]
            VerifyOnly,
            [EnumMember]
            scnVrfdExpt,
            [EnumMember]
            BUILD_PRODUCT
        }

        /// <summary>
        /// Members without an explicit Value are sent by their name, so reordering them does not
        /// change the wire form.
        /// </summary>
        [DataContract]
        public enum ProductPurpose
        {
            [EnumMember]
            ForBasic,
            [EnumMember]
            ForFcpa
        }

        /// <summary>
        /// License types
        /// </summary>
        [DataContract]
        public enum LicenseTypes
        {            
            /// <summary>
            /// Department type.
            /// </summary>
            [EnumMember]
            DEPARTMENTAL,
            /// <summary>
            /// Low volume type.
            /// </summary>
            [EnumMember]
            LOWVOLUME,
            /// <summary>
            /// Mid volume type.
            /// </summary>
            [EnumMember]
            MIDVOLUME,
            /// <summary>
            /// Not Activated
            /// </summary>
            [EnumMember]
            NOTACTIVATED,
            /// <summary>
            /// Station type. Machine license type
            /// </summary>
            [EnumMember]
            STATION,
            /// <summary>
            /// Work group type.
            /// </summary>
            [EnumMember]
            WORKGROUP,
            /// <summary>
            /// Basic. Machine license for basic.
            /// </summary>
            [EnumMember]
            BASIC,
            /// <summary>
            /// Eval.
            /// </summary>
            [EnumMember]
            EVAL,
            /// <summary>
            /// Licence kinds the main program's messages name; no licence of this build reports them.
            /// </summary>
            [EnumMember]
            DASH,
            [EnumMember]
            DiskImport,
            [EnumMember]
            MobileScan,
            [EnumMember]
            NONE,
            [EnumMember]
            Scan,
            [EnumMember]
            Unknown,
            [EnumMember]
            PSCPRO
        }

        /// <summary>
        /// The license mode
        /// </summary>
        [DataContract]
        public enum UsageModes
        {
            /// <summary>
            /// Unknown is the default value of this enum, so a field of this type that is never set
            /// reads as Unknown.
            /// </summary>
            [EnumMember]
            Unknown,
            [EnumMember]
            Demo,
            [EnumMember]
            Eval,
            [EnumMember]
            Basic,
            [EnumMember]
            Pro
        }

    }
}
