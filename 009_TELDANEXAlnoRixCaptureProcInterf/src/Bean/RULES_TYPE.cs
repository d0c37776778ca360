using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Kind of an item of a file-name or folder-name rule; the numbers are stored and passed on (OUT_PUT_SIDE is 12, BATCHSEPARATOR 16).
    /// </summary>
    [DataContract]
    public enum RULES_TYPE : int
    {
        [EnumMember] PROFILE_NAME = 0,
        [EnumMember] BATCH_NAME,
        [EnumMember] USER_NAME,
        [EnumMember] STATION_NAME,
        [EnumMember] DATE,
        [EnumMember] TIME,
        [EnumMember] ENVIRONMENT_VALUE,
        [EnumMember] STRING,
        [EnumMember] META_DATA,
        [EnumMember] PAGE_COUNTER,
        [EnumMember] DOCUMENT_COUNTER,
        [EnumMember] MULTI_OUTPUT_NUMBER,
        [EnumMember] OUT_PUT_SIDE,
        [EnumMember] SEPARATOR,
        [EnumMember] EDIT_STRING,
        [EnumMember] SKIP,
        [EnumMember] BATCHSEPARATOR,
        /// <summary>A choice list rule (002 accepts a release folder made of one).</summary>
        [EnumMember] CHOICELIST
    }
}
