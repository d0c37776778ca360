using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// DC - Batch Naming Rules object
    /// </summary>
    [DataContract]
    public class BatchNameObject
    {
        /// <summary>
        /// Batch Name Type(String/Value)
        /// </summary>
        [DataMember]
        public BATCHNAME_TYPE rulesType { get; set; }
        /// <summary>
        /// Rules Value.
        /// --if use Value type, please use DataContract
        /// </summary>
        [DataMember]
        public List<object> rulesValueList { get; set; }

        /// <summary>
        /// Default Construct
        /// </summary>
        public BatchNameObject()
        {
            // STRING is the default type, so a freshly built object carries no value entries until
            // the caller fills the list.
            this.rulesType = BATCHNAME_TYPE.STRING;
            // The list is created empty, never null, so callers can add to it at once; values of
            // other types only cross the wire if the serializer knows their data contract.
            this.rulesValueList = new List<object>();
        }
    }
}
