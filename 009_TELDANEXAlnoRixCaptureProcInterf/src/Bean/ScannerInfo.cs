using System;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// \๕pXLihD๐ๅDUO[ODwkipk๐qVปฯBL[Dฬ
    /// ๆพฯฆ฿
    /// </summary>
    [DataContract]
    public class ScannerInfo
    {
        /// <summary>
        /// hCoผ
        /// </summary>
        [DataMember]
        public String DriverName { get; set; }
        /// <summary>
        /// XLi60eถ
        /// </summary>
        [DataMember]
        public int Index { get; set; }
        /// <summary>
        /// f[^๓pXLiDXLiผพ
        /// </summary>
        [DataMember]
        public String ScannerName { get; set; }

    }
}
