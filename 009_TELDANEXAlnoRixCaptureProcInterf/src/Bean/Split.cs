/*
 * Holds the split setting for a region: whether splitting is on, its SPLITTYPE, the delimiter
 * string and a word length, serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class Split
    {
        /// <summary>
        /// 使用文字列切分区域域
        /// </summary>
        [DataMember]
        public Boolean m_bIsUseSplit { get; set; }

        /// <summary>
        /// 切分区域域类型
        /// </summary>
        [DataMember]
        public SPLITTYPE Type { get; set; }

        /// <summary>
        /// 文字列
        /// </summary>
        [DataMember]
        public String m_strCharacter { get; set; }

        /// <summary>
        /// 文字列长度
        /// </summary>
        [DataMember]
        public Int32 m_iWordLength { get; set; }

        /// <summary>
        /// Starts with splitting off but already set to CHAR with a comma delimiter and a length of
        /// 1, so turning m_bIsUseSplit on later finds the other members filled.
        /// </summary>
        public Split()
        {
            this.Type = SPLITTYPE.CHAR;
            this.m_bIsUseSplit = false;
            this.m_strCharacter = ",";
            this.m_iWordLength = 1;
        }

        /// <summary>
        /// Copies each member from split; a null argument throws NullReferenceException.
        /// </summary>
        public Split(Split split)
        {
            this.Type = split.Type;
            this.m_bIsUseSplit = split.m_bIsUseSplit;
            this.m_strCharacter = split.m_strCharacter;
            this.m_iWordLength = split.m_iWordLength;
        }
    }
}
