using System;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// DC - Batch Name Schema Structure
    /// </summary>
    [DataContract]
    public class BatchNameSchema
    {
        /// <summary>
        /// Batch Name String
        /// </summary>
        [DataMember]
        public string BatchName { get; set; }

        /// <summary>
        /// Batch Name Start Value
        /// </summary>
        [DataMember]
        public int BatchStartValue { get; set; }

        /// <summary>
        /// Batch Name Min Digit
        /// </summary>
        [DataMember]
        public int BatchMinDigit { get; set; }

        /// <summary>
        /// default construct(string)
        /// </summary>
        public BatchNameSchema()
        {
            //set value
            this.BatchName = "<Profile Name><Station Name><Creation Date - yyyyMMdd><Creation Time (HHmmss-24hours)>";
            // Counting starts at 1 rather than 0, and the counter is padded to at least 4 digits,
            // so the first batch number reads as 0001.
            this.BatchStartValue = 1;
            this.BatchMinDigit = 4;
        }

        /// <summary>
        /// Copy construct
        /// </summary>
        public BatchNameSchema(BatchNameSchema batchNameSch)
        {
            // The copy is shallow and field by field, so a member added to this class must also be
            // added here or copies will silently reset it to its type default.
            this.BatchName = batchNameSch.BatchName;
            this.BatchStartValue = batchNameSch.BatchStartValue;
            this.BatchMinDigit = batchNameSch.BatchMinDigit;
        }
    }
}
