/*
 * Carries an error code, a list of strings and an ERROR_DETAIL_CODE as a serializable data
 * contract; it does not derive from Exception, so it cannot be thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// \๕pObVOXMฅCxgฅฃอก
    /// ฅgpหIฅชZปNZp@C 
    /// </summary>
    [DataContract]
    public class PSCProcException
    {
        /// <summary>
        /// A[R[h
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }
        [DataMember]
        public List<String> ParaList { get; set; }
        /// <summary>
        /// ืลถ1ฅชฅnKythErrorCodeC฿ฅi๕pÕฆฅ
        /// </summary>
        [DataMember]
        public ERROR_DETAIL_CODE DetailErrorCode { get; set; }

    }
}
