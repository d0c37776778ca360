using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// How an index field value is split; the number is stored in the profile.
    /// </summary>
    [DataContract]
    public enum SPLITTYPE : int
    {
        [EnumMember] CHAR = 0,
        [EnumMember] WORD,
        [EnumMember] CUSTOMIZE,
        [EnumMember] REMOVE
    }
}
