/*
 * Lists the elements a batch name can be built from: profile, user and station names, a counter, a
 * system format, date layouts, a creation time, a separator value, a literal string and a barcode.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// Batch name element type
    /// </summary>
    [DataContract]
    public enum BATCHNAME_TYPE : int
    {
        /// <summary>
        /// PROFILE_NAME is fixed at 0 and each later member counts up from it, so DATE_YYDDD is 12
        /// and BARCODE is 16; inserting a member in the middle shifts every later value.
        /// </summary>
        [EnumMemberAttribute()] PROFILE_NAME = 0,
        [EnumMemberAttribute()] USER_NAME,
        [EnumMemberAttribute()]STATION_NAME,
        [EnumMemberAttribute()]BATCH_COUNTER,
        [EnumMemberAttribute()]SYSTEM_FORMAT,
        [EnumMemberAttribute()]DATE_YYYYMMDD,
        [EnumMemberAttribute()]DATE_MMDDYYYY,
        [EnumMemberAttribute()]DATE_DDMMYYYY,
        [EnumMemberAttribute()]DATE_DD,
        [EnumMemberAttribute()]DATE_MM,
        [EnumMemberAttribute()]DATE_YY,
        [EnumMemberAttribute()]DATE_YYYY,
        [EnumMemberAttribute()]DATE_YYDDD ,
        [EnumMemberAttribute()]BATCH_CREATE_TIME, 
        [EnumMemberAttribute()]BATCH_SEPARATOR_VALUE, 
        [EnumMemberAttribute()]STRING,
        /// <summary>
        /// A barcode read while scanning.
        /// </summary>
        [EnumMemberAttribute()]BARCODE
    }
}
