/*
 * Carries the column settings of one field (type, uniqueness, percent display, currency format,
 * decimal places and date formats) as a data contract for serialization. The default constructor
 * sets every property to a neutral value, and the copy constructor takes every property from
 * another instance.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Runtime.Serialization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Bean
{
    [DataContract]
    public class SPSFieldInfo
    {
        /// <summary>
        /// 字段类型
        /// </summary>
        [DataMember]
        public SPSColType ColumnType { get; set; }

        /// <summary>
        /// 是否指定为唯一
        /// </summary>
        [DataMember]
        public Nullable<bool> EnforceUniqueValue { get; set; }

        /// <summary>
        ///  数值字段_以%形式显示
        /// </summary>
        [DataMember]
        public Boolean NumShowAsPercent { get; set; }

        /// <summary>
        /// 货币字段_显示格式
        /// </summary>
        [DataMember]
        public int CurrencyFormat { get; set; }

        /// <summary>
        /// 数值字段_小数位数
        /// </summary>
        [DataMember]
        public string Decimals { get; set; }

        /// <summary>
        /// 日期字段_日期和时间格式
        /// </summary>
        [DataMember]
        public string DateTimeFormat { get; set; }

        /// <summary>
        /// 日期字段_显示格式
        /// </summary>
        [DataMember]
        public string DateTimeDisplayFormat { get; set; }

        public SPSFieldInfo()
        {
            ColumnType = SPSColType.NONE;
            // Null means uniqueness was never chosen, which is kept apart from an explicit false.
            EnforceUniqueValue = null;
            NumShowAsPercent = false;
            // Currency format starts at the shared default held in CommonFunc rather than at zero.
            CurrencyFormat = CommonFunc.CURRENCY_DEFAULT_LCID;
            DateTimeFormat = string.Empty;
            DateTimeDisplayFormat = string.Empty;
            Decimals = string.Empty;
        }

        /// <summary>
        /// Copies each property; strings are immutable, so the copy can be changed without
        /// affecting the source. A null argument throws NullReferenceException.
        /// </summary>
        public SPSFieldInfo(SPSFieldInfo spsFieldInfo)
        {
            ColumnType = spsFieldInfo.ColumnType;
            EnforceUniqueValue = spsFieldInfo.EnforceUniqueValue;
            NumShowAsPercent = spsFieldInfo.NumShowAsPercent;
            CurrencyFormat = spsFieldInfo.CurrencyFormat;
            DateTimeFormat = spsFieldInfo.DateTimeFormat;
            DateTimeDisplayFormat = spsFieldInfo.DateTimeDisplayFormat;
            Decimals = spsFieldInfo.Decimals;
        }
    }
}
