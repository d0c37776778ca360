/*
 * Holds five strings (name, value, type name, hot key and tool tip) as a plain property bag with
 * no behavior; SaveValue keeps lists and nested lists of these objects.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// ฌณp@[NXKeyWordฅiฎๅยDtยMjA
    /// </summary>
    public class ObjectMode
    {
        /// <summary>
        /// ฌณฅiHp@[NXnฅPatNameDtjA
        /// </summary>
        public string strName
        {
            // Every property is auto-implemented with no checks, so each starts as null and
            // accepts any string, including an empty one.
            get;
            set;
        }

        /// <summary>
        /// ฌณฅiHp@[NXxฅvalueDtjA
        /// </summary>
        public string strValue
        {
            get;
            set;
        }
        /// <summary>
        /// ฌณฅiHp@[NXsฅtypeDtjA
        /// </summary>
        public string typeName
        {
            get;
            set;
        }
        /// <summary>
        /// ฌณฅiHp@[NXXสvSฅkeyDtjA
        /// </summary>
        public string strHotKey
        {
            get;
            set;
        }
        /// <summary>
        /// ฌณฅiHp@[NXสuฅtoolTipDtjA
        /// </summary>
        public string strToolTip
        {
            get;
            set;
        }
    }
}
