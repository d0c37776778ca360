/*
 * Holds which patch code types are enabled, with constructor defaults chosen by scanner driver
 * type; all six flags are serialized as data members.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class PatchCode
    {
        /// <summary>
        /// Initialize information of PatchCode
        /// </summary>
        /// <param name="driverType">Driver type</param>
        public PatchCode(DocumentTypeBean.DRIVER_TYPE driverType)
        {
            // For ISIS, all six types start enabled; for any other driver type, Patch4 and Patch6
            // start disabled and the other four start enabled.
            if (driverType == DocumentTypeBean.DRIVER_TYPE.ISIS)
            {
                IsPatchcodeTypePatch1 = true;
                IsPatchcodeTypePatch2 = true;
                IsPatchcodeTypePatch3 = true;
                IsPatchcodeTypePatchT = true;
                IsPatchcodeTypePatch4 = true;
                IsPatchcodeTypePatch6 = true;
            }
            else
            {
                IsPatchcodeTypePatch1 = true;
                IsPatchcodeTypePatch2 = true;
                IsPatchcodeTypePatch3 = true;
                IsPatchcodeTypePatchT = true;
                IsPatchcodeTypePatch4 = false;
                IsPatchcodeTypePatch6 = false;
            }
        }

        /// <summary>
        /// On deserialization the constructor does not run, so these flags take their values from
        /// the message and stay false when missing.
        /// </summary>
        [DataMember]
        public bool IsPatchcodeTypePatch6 { get; set; }

        [DataMember]
        public bool IsPatchcodeTypePatch4 { get; set; }

        [DataMember]
        public bool IsPatchcodeTypePatchT { get; set; }

        [DataMember]
        public bool IsPatchcodeTypePatch3 { get; set; }

        [DataMember]
        public bool IsPatchcodeTypePatch2 { get; set; }

        [DataMember]
        public bool IsPatchcodeTypePatch1 { get; set; }
    }
}
