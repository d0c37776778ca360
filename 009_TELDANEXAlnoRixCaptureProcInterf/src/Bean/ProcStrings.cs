/*
 * Carries a set of named text values as a serializable data contract: one string per property plus
 * a list for scan parameters. No constructor is defined, so every property starts as null. A
 * property also stays null after deserialization unless the input supplies it. Callers must assign
 * ScanParaStringList before adding to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class ProcStrings
    {
        [DataMember]
        public string CurrentSetting { get; set; }
        /// <summary>
        /// This is the only collection member, and unlike the list members of the other bean
        /// classes it is not pre-created. Check it for null before iterating.
        /// </summary>
        [DataMember]
        public List<string> ScanParaStringList { get; set; }
        [DataMember]
        public string StrManualEntryString { get; set; }
        [DataMember]
        public string CheckConfigBarcodeString { get; set; }
        [DataMember]
        public string LabelZonalOCRString { get; set; }
        [DataMember]
        public string strSystemString { get; set; }
        [DataMember]
        public string MetaDataProfileNameString { get; set; }
        [DataMember]
        public string LabelBatchNameString { get; set; }
        [DataMember]
        public string MetaDataOriginalFileNameString { get; set; }
        [DataMember]
        public string MetaDataUserNameString { get; set; }
        [DataMember]
        public string MetaDataStationNameString { get; set; }
        [DataMember]
        public string LabelDocumentCounterString { get; set; }
        [DataMember]
        public string LabelPageCounterString { get; set; }
        [DataMember]
        public string StrEnviromentString { get; set; }
        [DataMember]
        public string MetaDataDateString { get; set; }
        [DataMember]
        public string strNameRule13String { get; set; }
        [DataMember]
        public string MetaDataChoiceListString { get; set; }
        [DataMember]
        public string MetaDataDatabaseLookupString { get; set; }
        [DataMember]
        public string MetaDataCombinationMetaDataString { get; set; }
        [DataMember]
        public string MetaDataSplitString { get; set; }
        [DataMember]
        public string MetaDataJSONPARSINGString { get; set; }
        [DataMember]
        public string MetaDataJSONVALUEString { get; set; }
    }
}
