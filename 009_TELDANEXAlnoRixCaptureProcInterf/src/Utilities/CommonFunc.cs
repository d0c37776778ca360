/*
 * Parses a batch-name rule string into ordered literal and placeholder segments, measures how many
 * characters the counter and creation-date parts render to, picks a language enumeration value
 * from the user's default language id, and works out pixel-type flags per sharp. The
 * BatchNameObject entries from GetBatchNameRulesValues keep their rule text, which is the same
 * kind of text GetBatchNameDateLength compares against, while GetBatchNameLength sizes the counter
 * from a BatchNameSchema. The pixel helpers form a chain: GetEachSharpPixel fills a three-sharp
 * table of BIN/GREY/COLOR24 flags through CheckEachSharpPixelTypeKind, and one sharp's flag list
 * can then go to IsMultiColorInSameSharp, GetPixelTypeKind and, with a file format,
 * IsSupportedPixelTypeKind. The methods are static and share no mutable state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class CommonFunc
    {     
        /// <summary>
        /// Splits a rule such as "Scan_&lt;Creation Date - yyyyMMdd&gt;_X" into segments in order
        /// of appearance. Trace: '&lt;' at index 5 flushes "Scan_" as a STRING segment, '&gt;' at
        /// index 30 closes the token "Creation Date - yyyyMMdd" (DATE_YYYYMMDD), and the remaining
        /// "_X" becomes a final STRING segment, giving three entries. ret is set to true when the
        /// list is returned.
        /// </summary>
        public static List<BatchNameObject> GetBatchNameRulesValues(string rules,ref bool ret)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            List<BatchNameObject> listBatchRule = new List<BatchNameObject>();
            // lastIndex marks where the pending segment starts: the first literal character, or
            // the '<' of an open token.
            int lastIndex = 0;
            string strString = string.Empty;
            // bValue is true while inside an open '<' ... '>' token.
            bool bValue = false;
            for (int i = 0; i < rules.Length; i++)
            {
                string tempChars = rules.Substring(i, 1);
                if (tempChars.Equals("<"))
                {
                    // A second '<' inside an open token does not start a new token; it stays part
                    // of the token text.
                    if(!bValue)
                    {
                        bValue = true;
                        // Literal text before the token is emitted only when non-empty, so
                        // adjacent tokens such as "<A><B>" produce no empty STRING segments.
                        if (i > lastIndex)
                        {
                            strString = rules.Substring(lastIndex, i - lastIndex);
                            BatchNameObject Obj = new BatchNameObject();
                            Obj.rulesType = BATCHNAME_TYPE.STRING;
                            Obj.rulesValueList.Add(strString);
                            listBatchRule.Add(Obj);
                        }
                        // lastIndex now points at the '<' itself, so if the token is never closed
                        // the flush after the loop keeps the '<' as literal text.
                        lastIndex = i;
                    }
                }
                else if (tempChars.Equals(">"))
                {
                    // A '>' outside a token is skipped here and stays part of the surrounding
                    // literal text.
                    if (bValue)
                    {
                        bValue = false;
                        // Token text excludes both brackets: for '<' at 5 and '>' at 30 this is
                        // Substring(6, 24).
                        string strRule = rules.Substring(lastIndex + 1, i - lastIndex - 1);
                        BatchNameObject Obj = new BatchNameObject();
                        // Each recognised name keeps its own text in rulesValueList; the dash and
                        // underscore date variants share one rulesType, so only that stored text
                        // tells "yyyyMMdd" apart from "yyyy-MM-dd" or "yyyy_MM_dd".
                        switch (strRule)
                        {
                            case PROFILE_NAME:
                                Obj.rulesType = BATCHNAME_TYPE.PROFILE_NAME;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case USER_NAME:
                                Obj.rulesType = BATCHNAME_TYPE.USER_NAME;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case STATION_NAME:
                                Obj.rulesType = BATCHNAME_TYPE.STATION_NAME;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case BATCH_COUNTER:
                                Obj.rulesType = BATCHNAME_TYPE.BATCH_COUNTER;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - System format":
                                Obj.rulesType = BATCHNAME_TYPE.SYSTEM_FORMAT;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - yyyyMMdd":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYYYMMDD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - yyyy-MM-dd":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYYYMMDD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - yyyy_MM_dd":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYYYMMDD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - MMddyyyy":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_MMDDYYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - MM-dd-yyyy":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_MMDDYYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - MM_dd_yyyy":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_MMDDYYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - ddMMyyyy":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_DDMMYYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - dd-MM-yyyy":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_DDMMYYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - dd_MM_yyyy":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_DDMMYYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - DD":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_DD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - MM":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_MM;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - YY":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - YYYY":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYYY;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - YYDDD (Julian Date)":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYDDD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - YY-DDD (Julian Date)":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYDDD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Creation Date - YY_DDD (Julian Date)":
                                Obj.rulesType = BATCHNAME_TYPE.DATE_YYDDD;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            case "Batch Separator Value":
                                Obj.rulesType = BATCHNAME_TYPE.BATCH_SEPARATOR_VALUE;
                                Obj.rulesValueList.Add(strRule);
                                break;
                            // Tokens that match no fixed name are tried as parameterised
                            // creation-time items; anything still unmatched becomes a STRING
                            // segment holding the token text without its brackets, so "<Foo>"
                            // renders as the literal "Foo".
                            default:
                                int nIndex1 = strRule.IndexOf(RULE_ITEM_FLAG_PARA);
                                if (nIndex1 >= 0)
                                {
                                    // Text before the RULE_ITEM_FLAG_PARA marker is the label;
                                    // text after it is the attribute value.
                                    string assetslabel = strRule.Substring(0, nIndex1);
                                    string attributeValue = strRule.Substring(nIndex1 + RULE_ITEM_FLAG_PARA.Length, strRule.Length - nIndex1 - RULE_ITEM_FLAG_PARA.Length);
                                    bool bOut = false;
                                    switch (assetslabel)
                                    {
                                        case BATCH_CREATE:
                                            // Every separator in RULE_ITEM_DATE_SPLIT is tried
                                            // against every date pattern; the first pair whose
                                            // formatted text equals the attribute value wins, with
                                            // separators tried in array order.
                                            for (int j = 0; j < RULE_ITEM_DATE_SPLIT.Length; ++j)
                                            {
                                                string splitChar = RULE_ITEM_DATE_SPLIT[j];
                                                for (int nIndex = 0; nIndex < RULE_ITEM_DATE_PATTERN.Length; ++nIndex)
                                                {
                                                    // Patterns take the separator as {0}; the same index
                                                    // into RULE_ITEM_DATE_PATTERN_VALUE gives the
                                                    // matching value pattern, so the two arrays must
                                                    // stay aligned.
                                                    string date = string.Format(RULE_ITEM_DATE_PATTERN[nIndex], splitChar);
                                                    if (attributeValue.Equals(date))
                                                    {
                                                        Obj.rulesType = BATCHNAME_TYPE.BATCH_CREATE_TIME;
                                                        // Julian patterns store [true, separator index];
                                                        // other date patterns store [false, formatted value
                                                        // pattern, pattern index, separator index], so a
                                                        // consumer must read the first element before the
                                                        // rest.
                                                        if (RULE_ITEM_DATE_PATTERN[nIndex].Equals("YY{0}DDD (Julian Date)"))
                                                        {
                                                            Obj.rulesValueList.Add(true);
                                                        }
                                                        else
                                                        {
                                                            Obj.rulesValueList.Add(false);
                                                            string value = string.Format(RULE_ITEM_DATE_PATTERN_VALUE[nIndex], splitChar);
                                                            Obj.rulesValueList.Add(value);//Add value
                                                            Obj.rulesValueList.Add(nIndex);//Add index
                                                        }
                                                        Obj.rulesValueList.Add(j);//Add SplitChar Index
                                                        bOut = true;
                                                        // This break leaves only the pattern loop; bOut
                                                        // carries the match out of the separator loop below.
                                                        break;
                                                    }
                                                }
                                                if (bOut)
                                                {
                                                    break;
                                                }
                                            }
                                            // A BATCH_CREATE label with no matching date pattern
                                            // falls back to literal text of the whole token, label
                                            // included.
                                            if (!bOut)
                                            {
                                                Obj.rulesType = BATCHNAME_TYPE.STRING;
                                                Obj.rulesValueList.Add(strRule);
                                            }
                                            break;
                                        // Any other label is kept as literal token text.
                                        default:
                                            Obj.rulesType = BATCHNAME_TYPE.STRING;
                                            Obj.rulesValueList.Add(strRule);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Without the marker, the token is compared with
                                    // BATCH_CREATE_TIME_STRING filled with each time pattern and
                                    // separator; a match stores [formatted time pattern, separator
                                    // index], so its first element is a string where date matches
                                    // start with a bool.
                                    bool bOut = false;
                                    for (int j = 0; j < RULE_ITEM_DATE_SPLIT.Length; ++j)
                                    {
                                        string splitChar = RULE_ITEM_DATE_SPLIT[j];
                                        foreach(string pattern in RULE_ITEM_TIME_PATTERN)
                                        {
                                            string temp = string.Format(pattern, splitChar);
                                            string time = string.Format(BATCH_CREATE_TIME_STRING, temp);
                                            if (strRule.Equals(time))
                                            {
                                                Obj.rulesType = BATCHNAME_TYPE.BATCH_CREATE_TIME;
                                                Obj.rulesValueList.Add(temp);
                                                Obj.rulesValueList.Add(j);
                                                bOut = true;
                                                break;
                                            }
                                        }
                                        if (bOut)
                                        {
                                            break;
                                        }
                                    }
                                    if(!bOut)
                                    {
                                        Obj.rulesType = BATCHNAME_TYPE.STRING;
                                        Obj.rulesValueList.Add(strRule);
                                    }
                                }
                                break;
                        }
                        // Every closed token yields exactly one segment, recognised or not.
                        listBatchRule.Add(Obj);
                        // The next literal starts right after the '>'.
                        lastIndex = i + 1;
                    }
                }
            }
            // Flushes the text after the last closed token, including an unclosed '<...' tail, as
            // one STRING segment.
            int lastStringLength = rules.Length - lastIndex;
            if (lastStringLength > 0)
            {
                BatchNameObject Obj = new BatchNameObject();
                Obj.rulesType = BATCHNAME_TYPE.STRING;
                string strString1 = rules.Substring(lastIndex, lastStringLength);
                Obj.rulesValueList.Add(strString1);
                listBatchRule.Add(Obj);
            }
            if (bValue && listBatchRule.Count <= 0)
            {
                ret = false;
                return null;
            }
            ret = true;
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return listBatchRule;
        }

        /// <summary>
        /// Counter width is the larger of the start value's digit count and BatchMinDigit. Example:
        /// start 7 with 4 minimum digits gives 4; start 123456 with 4 minimum digits gives 6. A
        /// negative start value counts its minus sign, because the length comes from ToString.
        /// </summary>
        public static int GetBatchNameLength(BatchNameSchema batchNameSchema)
        {
            int nLength = 0;

            int nBatchLength = batchNameSchema.BatchStartValue;
            if (nBatchLength.ToString().Length > batchNameSchema.BatchMinDigit)
            {
                nLength += batchNameSchema.BatchStartValue.ToString().Length;
            }
            else
            {
                nLength += batchNameSchema.BatchMinDigit;
            }

            return nLength;
        }
        /// <summary>
        /// Returns how many characters the given rule renders to for time. With bDate false,
        /// strDate is the rule text of a date or time segment; with bDate true, it selects a Julian
        /// form either by rule text or by "0", "1" or "2". Unrecognised text adds nothing, so the
        /// result is 0.
        /// </summary>
        public static int GetBatchNameDateLength(bool bDate, string strDate, DateTime time)
        {
            int nLength = 0;
            try
            {
                if (!bDate)
                {
                    // The system-format case returns the fixed width DATETIME_SYSFORMAT_BYTE
                    // instead of formatting time.
                    if (strDate == "Creation Date - System format")
                    {
                        return DATETIME_SYSFORMAT_BYTE;
                    }
                    else if (strDate == "Creation Date - yyyyMMdd")
                    {
                        nLength += time.ToString(CommonFunc.YYYY_MM_DD).Length;
                    }
                    else if (strDate == "Creation Date - " + string.Format(DATE_STRING_YYYY_MM_DD, "-"))
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_YYYY_MM_DD, "-")).Length;
                    }
                    else if (strDate == "Creation Date - " + string.Format(DATE_STRING_YYYY_MM_DD, "_"))
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_YYYY_MM_DD, "_")).Length;
                    }
                    else if (strDate == "Creation Date - MMddyyyy")
                    {
                        nLength += time.ToString(CommonFunc.MM_DD_YYYY).Length;
                    }
                    else if (strDate == "Creation Date - " + string.Format(DATE_STRING_MM_DD_YYYY, "-"))
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_MM_DD_YYYY, "-")).Length;
                    }
                    else if (strDate == "Creation Date - " + string.Format(DATE_STRING_MM_DD_YYYY, "_"))
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_MM_DD_YYYY, "_")).Length;
                    }
                    else if (strDate == "Creation Date - ddMMyyyy")
                    {
                        nLength += time.ToString(CommonFunc.DD_MM_YYYY).Length;
                    }
                    else if (strDate == "Creation Date - " + string.Format(DATE_STRING_DD_MM_YYYY, "-"))
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_DD_MM_YYYY, "-")).Length;
                    }
                    else if (strDate == "Creation Date - " + string.Format(DATE_STRING_DD_MM_YYYY, "_"))
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_DD_MM_YYYY, "_")).Length;
                    }
                    else if (strDate == "Creation Date - DD")
                    {
                        nLength += time.ToString(DATE_STRING_DD).Length;
                    }
                    else if (strDate == "Creation Date - MM")
                    {
                        // Fixed-width specifiers such as "MM" and "yy" always give 2 characters,
                        // whatever time is.
                        nLength += time.ToString("MM").Length;
                    }
                    else if (strDate == "Creation Date - YY")
                    {
                        nLength += time.ToString("yy").Length;
                    }
                    else if (strDate == "Creation Date - YYYY")
                    {
                        nLength += time.ToString(DATE_STRING_YYYY).Length;
                    }
                    else if (strDate == CommonFunc.HHMMSS)
                    {
                        nLength += time.ToString(CommonFunc.HHMMSS).Length;
                    }
                    else if (strDate == CommonFunc.HH1MM1SS)
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_HH_MM_SS, "-")).Length;
                    }
                    else if (strDate == CommonFunc.HH2MM2SS)
                    {
                        nLength += time.ToString(string.Format(DATE_STRING_HH_MM_SS, "_")).Length;
                    }
                }
                else
                {
                    // The day of year is zero-padded to three digits and spliced into the custom
                    // format as literal digits, which DateTime formatting copies unchanged.
                    // Example: 14 February 2024 is day 45, so "yy045" gives "24045" (5
                    // characters), and the dash form gives "24-045" (6).
                    if (strDate == "0" || strDate == "Creation Date - YYDDD (Julian Date)")
                    {
                        nLength += time.ToString("yy" + string.Format("{0:D3}", time.DayOfYear)).Length;
                    }
                    // These checks are separate ifs, but their strings are mutually exclusive, so
                    // at most one adds to nLength.
                    if (strDate == "1" || strDate == "Creation Date - YY-DDD (Julian Date)")
                    {
                        nLength += time.ToString("yy-" + string.Format("{0:D3}", time.DayOfYear)).Length;
                    }
                    if (strDate == "2" || strDate == "Creation Date - YY_DDD (Julian Date)")
                    {
                        nLength += time.ToString("yy_" + string.Format("{0:D3}", time.DayOfYear)).Length;
                    }
                }
            }
            catch (Exception ex)
            {
                // When a formatting call throws, the += never completes and nLength is still 0, so
                // 0 is returned after the log.
                LoggerPSC.Default.Error("Failed to GetBatchNameDateLength.ErrorCode:" + ex.Message);
            }
            return nLength;
        }
        // Primary language id: the low 10 bits of the language id
        public static int PRIMARYLANGID(int lcid)
        {
            // Casting to ushort first drops any bits above 16. Example: 2052 (0x0804) gives 0x04.
            return (ushort)lcid & 0x3ff;
        }

        // Sublanguage id: the bits above the low 10 bits of the language id
        public static int SUBLANGID(int lcid)
        {
            // Example: 2052 (0x0804) gives 0x804 >> 10 = 2; 1033 (0x0409) gives 1.
            return (ushort)lcid >> 10;
        }

        //使用GetUserDefaultLangID返回的语言id设置语言
        public static LANG_ID_TYPE GetLanguageId()
        {
            // Reduces the user's default language id to one canonical id per primary language, so
            // every sublanguage collapses onto it: a primary id of 0x09 with any sublanguage
            // becomes 1033. Chinese alone keeps two results: 2052 for the simplified sublanguage
            // and 1028 for any other.
            int dwLang = 0;
            int priLangId = 0;
            int subLangId = 0;
            // English is the fallback both when the mapped id is not an enumeration member and
            // when any step throws, because langId is reassigned only at the end of the try block.
            LANG_ID_TYPE langId = LANG_ID_TYPE.ENGLISH;

            try
            {
                dwLang = GetUserDefaultLangID();
                priLangId = PRIMARYLANGID(dwLang);
                subLangId = SUBLANGID(dwLang);

                switch (priLangId)
                {
                    case 0x04: // Chinese
                        if (subLangId == SUBLANG_CHINESE_SIMPLIFIED)
                        {
                            dwLang = 2052;
                        }
                        else
                        {
                            dwLang = 1028;
                        }
                        break;

                    case 0x09: // English
                        dwLang = 1033;
                        break;

                    case 0x11: // Japanese
                        dwLang = 1041;
                        break;

                    case 0x0c: // French
                        dwLang = 1036;
                        break;

                    case 0x07: // German
                        dwLang = 1031;
                        break;

                    case 0x12: // Korean
                        dwLang = 1042;
                        break;

                    case 0x19: // Russian
                        dwLang = 1049;
                        break;

                    case 0x10: // Italian
                        dwLang = 1040;
                        break;

                    case 0x0a: // Spanish
                        dwLang = 3082;
                        break;

                    case 0x16: // Portuguese
                        dwLang = 1046;
                        break;

                    case 0x08: // Greek
                        dwLang = 1032;
                        break;

                    case 0x1f: // Turkish
                        dwLang = 1055;
                        break;

                    case 0x01: // Arabic
                        dwLang = 1025;
                        break;

                    // Unlisted primary languages fall back to the raw id, which is kept only if
                    // LANG_ID_TYPE defines it.
                    default:
                        dwLang = GetUserDefaultLangID();
                        break;
                }

                if (!Enum.IsDefined(typeof(LANG_ID_TYPE), (int)dwLang))
                {
                    //If other languages are used, set them to be English.
                    langId = LANG_ID_TYPE.ENGLISH;
                }
                else
                {
                    langId = (LANG_ID_TYPE)dwLang;
                }
            }
            catch (Exception)
            {
            }

            return langId;
        }
        /// <summary>
        /// From pixel type info list get each sharp's pixel types.
        /// </summary>
        /// <param name="pixelTypeInfoLst">pixel type info list</param>
        /// <param name="switchByCodeSheetMode">is switch by code sheet mode</param>
        /// <returns>have BIN,GRAY, COLOR color Dictionary </returns>
        public static Dictionary<SHARP_TYPE, List<bool>> GetEachSharpPixel(List<PixelTypeInfo> pixelTypeInfoLst
            , SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode)
        {
            // Each sharp starts with three false flags at positions 0 (BIN), 1 (GREY) and 2
            // (COLOR24), the same order GetPixelTypeKind and CheckEachSharpPixelTypeKind index by.
            Dictionary<SHARP_TYPE, List<bool>> dicColor
                = new Dictionary<SHARP_TYPE, List<bool>>();

            // SHARP_TYPE values 0 to 2 become the three keys, so they exist even for an empty
            // input list.
            for (int nSharpIndex = 0; nSharpIndex < 3; nSharpIndex++)
            {
                SHARP_TYPE sharpType = (SHARP_TYPE)nSharpIndex;
                dicColor.Add(sharpType, new List<bool>());

                dicColor[sharpType].Add(false);
                dicColor[sharpType].Add(false);
                dicColor[sharpType].Add(false);
            }

            for (int nExtIndex = 0; nExtIndex < pixelTypeInfoLst.Count; nExtIndex++)
            {

                // Reset for each entry: auto colour detection, paper length judging and a
                // code-sheet mode of OFF all put every output type of the entry on SHARP1.
                SHARP_TYPE sharpType = SHARP_TYPE.SHARP1;

                if (pixelTypeInfoLst[nExtIndex].PixcelTypeKind == PIXEL_TYPE_KIND.AUTOCOLOR_DETECT
                    || pixelTypeInfoLst[nExtIndex].PixcelTypeKind == PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE
                    || switchByCodeSheetMode == SWITCH_BY_CODE_SHEET_MODE.OFF)
                {
                    foreach (PIXEL_TYPE_KIND pixelType 
                        in pixelTypeInfoLst[nExtIndex].OutPutFileInfoList)
                    {
                        CheckEachSharpPixelTypeKind(pixelType, sharpType, ref dicColor);
                    }
                }
                else
                {
                    // Otherwise output position i goes to the sharp with ordinal i; for example
                    // [BIN, COLOR24] flags BIN on SHARP_TYPE 0 and COLOR24 on SHARP_TYPE 1. Flags
                    // are only ever set, never cleared, so the results of all entries accumulate.
                    for (int index = 0; index < pixelTypeInfoLst[nExtIndex].OutPutFileInfoList.Count; index++)
                    {
                        sharpType = (SHARP_TYPE)index;

                        CheckEachSharpPixelTypeKind(pixelTypeInfoLst[nExtIndex].OutPutFileInfoList[index], sharpType, ref dicColor);
                    }
                }



            }

            return dicColor;
        }

        /// <summary>
        /// Judge pixeltype support by file format and multi color in same sharp
        /// </summary>
        /// <param name="pixelTypeKind">pixeltype</param>
        /// <param name="fileFormat">file format</param>
        /// <param name="isMultiColorInSameSharp">multi color in same sharp</param>
        /// <returns>true:support false:not support </returns>
        public static bool IsSupportedPixelTypeKind(PIXEL_TYPE_KIND pixelTypeKind
            , FILE_FORMAT fileFormat
            , bool isMultiColorInSameSharp)
        {
            // A format of NONE supports nothing; past that check COLOR24 is accepted for every
            // format, and any kind other than COLOR24, GRAY8 or BIN is rejected.
            bool bSupported = false;

            if (fileFormat == FILE_FORMAT.NONE) 
            {
                return bSupported;
            }

            switch (pixelTypeKind)
            {
                case PIXEL_TYPE_KIND.COLOR24:
                    bSupported = true;
                    break;

                // Grey is rejected for formats in FILE_FORMAT_UNSUPPORT_FOR_8BIT, and for
                // MULTIPAGE_TIFF when one sharp holds more than one colour kind; otherwise it is
                // accepted.
                case PIXEL_TYPE_KIND.GRAY8:
                    if (FILE_FORMAT_UNSUPPORT_FOR_8BIT.Contains(fileFormat))
                    {
                        break;
                    }

                    if (isMultiColorInSameSharp)
                    {
                        if (fileFormat == FILE_FORMAT.MULTIPAGE_TIFF)
                        {
                            break;
                        }
                        else
                        {
                            bSupported = true;
                        }
                    }
                    else
                    {
                        bSupported = true;
                    }
                    break;

                // BIN follows the same rule with the 1-bit exclusion list. Example: BIN with
                // MULTIPAGE_TIFF returns false when isMultiColorInSameSharp is true, and true when
                // it is false, unless the format is in the 1-bit list.
                case PIXEL_TYPE_KIND.BIN:
                    if (FILE_FORMAT_UNSUPPORT_FOR_1BIT.Contains(fileFormat))
                    {
                        break;
                    }

                    if (isMultiColorInSameSharp)
                    {
                        if (fileFormat != FILE_FORMAT.MULTIPAGE_TIFF)
                        {
                            bSupported = true;
                        }
                    }
                    else
                    {
                        bSupported = true;
                    }
                    break;
            }

            return bSupported;
        }

        /// <summary>
        /// Counts the true flags; more than one means the sharp mixes colour kinds. Example: [true,
        /// false, true] counts 2 and returns true; an empty list or a single true returns false.
        /// </summary>
        public static bool IsMultiColorInSameSharp(List<bool> colorLst)
        {
            bool isMultiColorInSameSharp = false;
            int nColor = 0;

            foreach (bool color in colorLst)
            {
                if (color)
                {
                    nColor += 1;
                }
            }

            if (nColor > 1)
            {
                isMultiColorInSameSharp = true;
            }
            else
            {
                isMultiColorInSameSharp = false;
            }

            return isMultiColorInSameSharp;
        }

        /// <summary>
        /// From Color value get pixel type kind
        /// </summary>
        /// <param name="colorLst">help method GetEachSharpPixel return value</param>
        /// <returns></returns>
        public static PIXEL_TYPE_KIND GetPixelTypeKind(List<bool> colorLst)
        {
            // The list needs at least three entries. Priority is BIN, then GREY, then COLOR24:
            // [false, true, true] yields GRAY8, and all-false falls back to COLOR24.
            const int index_BIN = 0;
            const int index_GREY = 1;
            const int index_COLOR24 = 2;
            PIXEL_TYPE_KIND pixelTypeKind = PIXEL_TYPE_KIND.COLOR24;

            if (colorLst[index_BIN])
            {
                pixelTypeKind = PIXEL_TYPE_KIND.BIN;
            }
            else if(colorLst[index_GREY])
            {
                pixelTypeKind = PIXEL_TYPE_KIND.GRAY8;
            }
            else if(colorLst[index_COLOR24])
            {
                pixelTypeKind = PIXEL_TYPE_KIND.COLOR24;
            }

            return pixelTypeKind;
        }

        #region Help Functions

        /// <summary>
        /// Sets the flag for pixelTypeKind on the given sharp; other kinds leave the table
        /// unchanged. sharpType must already be a key of dicColor.
        /// </summary>
        private static void CheckEachSharpPixelTypeKind(PIXEL_TYPE_KIND pixelTypeKind, SHARP_TYPE sharpType
            , ref Dictionary<SHARP_TYPE, List<bool>> dicColor)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            // These indexes must match the layout GetEachSharpPixel builds and GetPixelTypeKind
            // reads.
            const int index_BIN = 0;
            const int index_GREY = 1;
            const int index_COLOR24 = 2;

            //judge each sharp pixel type kind

            switch (pixelTypeKind)
            {
                case PIXEL_TYPE_KIND.BIN:
                    dicColor[sharpType][index_BIN] = true;
                    break;

                case PIXEL_TYPE_KIND.GRAY8:
                    dicColor[sharpType][index_GREY] = true;
                    break;

                case PIXEL_TYPE_KIND.COLOR24:
                    dicColor[sharpType][index_COLOR24] = true;
                    break;
            }

            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        #endregion
    }
}
