using System.Runtime.Serialization;
using System.ServiceModel;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Marked ServiceContract, not DataContract, so the DataMember attributes below only count if a
    /// serializer that honours them is used.
    /// </summary>
    [ServiceContract]
    public class PagesInfo
    {
        /// <summary>
        /// Gets or sets the page count.
        /// </summary>
        /// <value>The page count.</value>
        [DataMember]
        public int PageCount { get; set; }

        /// <summary>
        /// Gets or sets the separator count.
        /// </summary>
        /// <value>The separator count.</value>
        [DataMember]
        public int SeparatorCount { get; set; }

        /// <summary>
        /// Gets or sets the separator page count.
        /// </summary>
        /// <value>The separator page count.</value>
        [DataMember]
        public int SeparatorPageCount { get; set; }
    }
}
