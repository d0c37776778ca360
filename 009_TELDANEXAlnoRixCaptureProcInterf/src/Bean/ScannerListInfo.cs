using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// \๕pXLitฏๆผพ๐ๅDUO[ODwkipk
    /// </summary>
    [DataContract]
    public class ScannerListInfo
    {
        /// <summary>
        /// hCoผฬฬสฆฬ
        /// </summary>
        [DataMember]
        public string[] DriverNameList { get; set; }


        /// <summary>
        /// XLi[ฬฬสฆฬ
        /// </summary>
        [DataMember]
        public string[] ScannerNameList { get; set; }

    }
}
