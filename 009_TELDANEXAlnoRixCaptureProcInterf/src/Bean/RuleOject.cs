/*
 * Pairs a rule type with a list of untyped values, defaulting to PROFILE_NAME and an empty list so
 * that callers can add values at once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    /// <summary>
    /// define rule obj struct
    /// </summary>
    [DataContract]
    public class RuleOject
    {
        public RuleOject()
        {
            rulesType = RULES_TYPE.PROFILE_NAME;
            rulesValueList = new List<object>();
        }

        [DataMember]
        public RULES_TYPE rulesType { set; get; }
        [DataMember]
        public List<object> rulesValueList { set; get; }
    }
}
