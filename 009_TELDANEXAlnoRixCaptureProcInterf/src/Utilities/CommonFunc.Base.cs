using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// Rule parsing and settings helpers of CommonFunc.
    /// </summary>
    public partial class CommonFunc
    {
        /// <summary>
        /// Splits a file-name or folder-name rule such as "img&lt;Page Counter&gt;" into its items.
        /// Text outside the brackets is a STRING item. Value layouts: PROFILE_NAME [profile],
        /// BATCH_NAME [batch name], DATE [false, format, kind] (kind 0-2 the patterns of RULE_ITEM_DATE_PATTERN,
        /// 3-6 day, month, two- and four-digit year) or [true, separator index] for a Julian date,
        /// TIME [format], ENVIRONMENT_VALUE [is system variable, name], META_DATA [field id],
        /// SKIP [step]. An unclosed or unknown tag is kept as text.
        /// </summary>
        /// <param name="rules">The rule string.</param>
        /// <param name="bIsFileName">True for a file name rule, false for a folder rule.</param>
        /// <param name="documentTypeBean">The profile that the rule belongs to.</param>
        /// <param name="batchName">The batch name that a Batch Name item takes.</param>
        /// <param name="bEditStringWasUsed">Set to true when the rule holds the editable string.</param>
        /// <returns>The items in rule order.</returns>
        public static List<RuleOject> GetRulesValues(string rules, bool bIsFileName, DocumentTypeBean documentTypeBean, string batchName, ref bool bEditStringWasUsed)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            List<RuleOject> ruleList = new List<RuleOject>();
            if (string.IsNullOrEmpty(rules))
            {
                return ruleList;
            }
            int pos = 0;
            while (pos < rules.Length)
            {
                int open = rules.IndexOf('<', pos);
                int close = open < 0 ? -1 : rules.IndexOf('>', open + 1);
                if (open < 0 || close < 0)
                {
                    AddRule(ruleList, RULES_TYPE.STRING, rules.Substring(pos));
                    break;
                }
                if (open > pos)
                {
                    AddRule(ruleList, RULES_TYPE.STRING, rules.Substring(pos, open - pos));
                }
                string tag = rules.Substring(open + 1, close - open - 1);
                RuleOject rule = GetRuleOfTag(tag, documentTypeBean, batchName);
                if (rule == null)
                {
                    AddRule(ruleList, RULES_TYPE.STRING, rules.Substring(open, close - open + 1));
                }
                else
                {
                    if (rule.rulesType == RULES_TYPE.EDIT_STRING)
                    {
                        bEditStringWasUsed = true;
                    }
                    ruleList.Add(rule);
                }
                pos = close + 1;
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return ruleList;
        }

        /// <summary>
        /// The item that one tag (the text between the brackets) stands for, or null.
        /// </summary>
        private static RuleOject GetRuleOfTag(string tag, DocumentTypeBean documentTypeBean, string batchName)
        {
            switch (tag)
            {
                case PROFILE_NAME:
                    return NewRule(RULES_TYPE.PROFILE_NAME, documentTypeBean);
                case BATCH_NAME:
                    return NewRule(RULES_TYPE.BATCH_NAME, batchName);
                case USER_NAME:
                    return NewRule(RULES_TYPE.USER_NAME);
                case STATION_NAME:
                    return NewRule(RULES_TYPE.STATION_NAME);
                case PAGE_COUNTER:
                    return NewRule(RULES_TYPE.PAGE_COUNTER);
                case DOCUMENT_COUNTER:
                    return NewRule(RULES_TYPE.DOCUMENT_COUNTER);
                case MULTI_OUTPUT_NUMBER:
                    return NewRule(RULES_TYPE.MULTI_OUTPUT_NUMBER);
                case OUTPUT_SIDE:
                    return NewRule(RULES_TYPE.OUT_PUT_SIDE);
                case SEPARATOR:
                    return NewRule(RULES_TYPE.SEPARATOR);
                case BATCH_SEPARATOR_VALUE:
                    return NewRule(RULES_TYPE.BATCHSEPARATOR);
                case OPTIONAL_CHARACTER_STRING:
                    return NewRule(RULES_TYPE.EDIT_STRING);
                case RELEASE_TIME:
                    return NewRule(RULES_TYPE.TIME, "HHmmss");
            }
            int index = tag.IndexOf(RULE_ITEM_FLAG_PARA);
            if (index < 0)
            {
                return null;
            }
            string label = tag.Substring(0, index);
            string attribute = tag.Substring(index + RULE_ITEM_FLAG_PARA.Length);
            switch (label)
            {
                case BATCH_CREATE:
                case RELEASE_DATE:
                    return GetDateRule(attribute);
                case ENVIRONMENT_USER:
                    return NewRule(RULES_TYPE.ENVIRONMENT_VALUE, false, attribute);
                case ENVIRONMENT_SYSTEM:
                    return NewRule(RULES_TYPE.ENVIRONMENT_VALUE, true, attribute);
                case META_DATA:
                    return NewRule(RULES_TYPE.META_DATA, attribute);
                case SKIP_STEP:
                    return NewRule(RULES_TYPE.SKIP, attribute);
            }
            for (int j = 0; j < RULE_ITEM_DATE_SPLIT.Length; ++j)
            {
                foreach (string pattern in RULE_ITEM_TIME_PATTERN)
                {
                    string format = string.Format(pattern, RULE_ITEM_DATE_SPLIT[j]);
                    if (tag.Equals(string.Format(BATCH_CREATE_TIME_STRING, format)))
                    {
                        return NewRule(RULES_TYPE.TIME, format);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The date item of a "Creation Date - ..." or "Release Date - ..." tag, or null when the
        /// format is unknown.
        /// </summary>
        private static RuleOject GetDateRule(string attribute)
        {
            if (attribute == CREATE_DATE_SYSTEM_FORMAT)
            {
                return NewRule(RULES_TYPE.DATE, false, CREATE_DATE_SYSTEM_FORMAT);
            }
            switch (attribute)
            {
                case "DD":
                    return NewRule(RULES_TYPE.DATE, false, DD, 3);
                case "MM":
                    return NewRule(RULES_TYPE.DATE, false, MM, 4);
                case "YY":
                    return NewRule(RULES_TYPE.DATE, false, YY, 5);
                case "YYYY":
                    return NewRule(RULES_TYPE.DATE, false, YYYY, 6);
            }
            for (int j = 0; j < RULE_ITEM_DATE_SPLIT.Length; ++j)
            {
                for (int nIndex = 0; nIndex < RULE_ITEM_DATE_PATTERN.Length; ++nIndex)
                {
                    if (attribute.Equals(string.Format(RULE_ITEM_DATE_PATTERN[nIndex], RULE_ITEM_DATE_SPLIT[j])))
                    {
                        if (RULE_ITEM_DATE_PATTERN[nIndex].Equals("YY{0}DDD (Julian Date)"))
                        {
                            return NewRule(RULES_TYPE.DATE, true, j);
                        }
                        return NewRule(RULES_TYPE.DATE, false, string.Format(RULE_ITEM_DATE_PATTERN_VALUE[nIndex], RULE_ITEM_DATE_SPLIT[j]), nIndex);
                    }
                }
            }
            return null;
        }

        private static RuleOject NewRule(RULES_TYPE type, params object[] values)
        {
            RuleOject rule = new RuleOject();
            rule.rulesType = type;
            rule.rulesValueList.AddRange(values);
            return rule;
        }

        private static void AddRule(List<RuleOject> ruleList, RULES_TYPE type, string text)
        {
            ruleList.Add(NewRule(type, text));
        }

        /// <summary>
        /// The code-sheet switching that applies: the profile's mode where one of the release
        /// settings switches by code sheet, else OFF.
        /// </summary>
        public static SWITCH_BY_CODE_SHEET_MODE GetSwitchByCodeSheetMode(ReleaseSettingsInfo releaseSettingsInfo, SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            if (releaseSettingsInfo == null || releaseSettingsInfo.ReleaseSettingsInfoList == null)
            {
                return SWITCH_BY_CODE_SHEET_MODE.OFF;
            }
            foreach (PixelTypeInfo pixelInfo in releaseSettingsInfo.ReleaseSettingsInfoList)
            {
                if (pixelInfo.PixcelTypeKind == PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET)
                {
                    return switchByCodeSheetMode;
                }
            }
            return SWITCH_BY_CODE_SHEET_MODE.OFF;
        }

        /// <summary>
        /// The culture of the user interface, or of formatting.
        /// </summary>
        /// <param name="bUICulture">True for the user interface culture.</param>
        public static CultureInfo GetCurrentCulture(bool bUICulture)
        {
            return bUICulture ? CultureInfo.CurrentUICulture : CultureInfo.CurrentCulture;
        }
    }
}
