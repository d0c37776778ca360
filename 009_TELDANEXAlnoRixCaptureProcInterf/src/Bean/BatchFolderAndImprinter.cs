/*
 * Holds the batch-folder and imprinter options as one serializable data contract, and the
 * constructor sets the defaults that a new instance starts from.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class BatchFolderAndImprinter
    {
        public BatchFolderAndImprinter()
        {
            m_bUseBatchFolder = false;
            m_bLinkUpWithPrinter = false;
            m_bPrintPageCounter = false;
            m_bPrintBatchFolderPageCounter = false;
            // The minimum digit count defaults to 4. Deserialization does not run this
            // constructor, so the value is 0 when the member is missing from the input.
            m_iPcMinDigit = 4;
            m_strManualInputBatchFolder = string.Empty;
        }

        [DataMember]
        public bool m_bUseBatchFolder { get; set; }
        [DataMember]
        public bool m_bLinkUpWithPrinter { get; set; }
        [DataMember]
        public bool m_bPrintPageCounter { get; set; }
        [DataMember]
        public bool m_bPrintBatchFolderPageCounter { get; set; }
        [DataMember]
        public int m_iPcMinDigit { get; set; }
        [DataMember]
        public string m_strManualInputBatchFolder { get; set; }
    }
}
