using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Column type of a SharePoint field; the number is stored in the profile.
    /// </summary>
    [DataContract]
    public enum SPSColType : int
    {
        [EnumMember] NONE = 0,
        [EnumMember] TEXT,
        [EnumMember] NUMBER,
        [EnumMember] DATETIME,
        [EnumMember] CURRENCY,
        [EnumMember] BOOL,
        [EnumMember] OTHER
    }
}
