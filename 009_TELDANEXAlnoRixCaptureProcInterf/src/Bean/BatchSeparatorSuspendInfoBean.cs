using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// DC - Suspend BatchSeparator Information
    /// </summary>
    [DataContract]
    public class BatchSeparatorSuspendInfoBean
    {
        /// <summary>
        /// Job Identify
        /// </summary>
        [DataMember]
        public string m_JobID { get; set; }

        /// <summary>
        /// Batch Separator StartPage Index Value
        /// </summary>
        [DataMember]
        public int m_BatchSepaStartPageIndex { get; set; }

        /// <summary>
        /// Batch Separator EndPage Index Value
        /// </summary>
        [DataMember]
        public int m_BatchSepaEndPageIndex { get; set; }

        /// <summary>
        /// Batch Separator Index Value
        /// </summary>
        [DataMember]
        public int m_BatchSepaIndex { get; set; }

        /// <summary>
        /// Batch Separator String Value
        /// </summary>
        [DataMember]
        public string m_BatchSepaValue { get; set; }

        /// <summary>
        /// Select Page List
        /// </summary>
        [DataMember]
        public List<int> m_ListSelectedPagesIndex { get; set; }

        /// <summary>
        /// default construct
        /// </summary>
        public BatchSeparatorSuspendInfoBean()
        {
            // Every member starts empty or zero, never null, so a default instance can be
            // serialized and read back without null checks.
            this.m_JobID = string.Empty;
            this.m_BatchSepaStartPageIndex = 0;
            this.m_BatchSepaEndPageIndex = 0;
            this.m_BatchSepaIndex = 0;
            this.m_ListSelectedPagesIndex = new List<int>();
            this.m_BatchSepaValue = string.Empty;
        }

        /// <summary>
        /// copy construct
        /// </summary>
        public BatchSeparatorSuspendInfoBean(string strJobID, int ibatchSepaStartPageIndex, int ibatchSepaEndPageIndex, 
                                             int BatchSepaIndex, List<int> lstSelectedPagesIndex, int iBatchSepaValue)
        {
            // The list passed in is stored by reference, not copied, so later changes the caller
            // makes to it show up in this object.
            this.m_JobID = strJobID;
            this.m_BatchSepaStartPageIndex = ibatchSepaStartPageIndex;
            this.m_BatchSepaEndPageIndex = ibatchSepaEndPageIndex;
            this.m_BatchSepaIndex = BatchSepaIndex;
            this.m_ListSelectedPagesIndex = lstSelectedPagesIndex;
            // The iBatchSepaValue argument is not stored; the separator string always starts empty
            // and has to be set afterwards.
            this.m_BatchSepaValue = string.Empty;
        }
    }
}
