/*
 * Estimates whether a configured output folder and file-name schema could produce a path that is
 * too long, by turning each naming rule into a worst-case byte count, and answers yes/no questions
 * about document type, field and separator settings. CheckDestinationFolderPath picks which schema
 * strings to measure from the release type. CheckStringByte walks the parsed rules and adds a
 * per-rule byte estimate. The date, time, counter and metadata helpers supply those estimates, and
 * metadata can recurse through combination fields. Literal text is measured in bytes through the
 * Win32 WideCharToMultiByte call with the code page held in CP_ACP, while the other methods are
 * independent checks over field values and settings, all static.
 */
using System;
using System.Runtime.InteropServices;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Helper
{
    public class ConfigCheckFunc
    {
        /// <summary>
        /// Never assigned here, so it keeps the default 0, which WideCharToMultiByte takes as the
        /// system's active ANSI code page.
        /// </summary>
        private static int CP_ACP;

        /// <summary>
        /// With chars set to -1 the input is read up to its terminating null and the count includes
        /// that null; a null buffer with bufferBytes 0 makes the call return the needed byte size
        /// instead of converting.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "WideCharToMultiByte", ExactSpelling = true, CharSet = CharSet.Unicode)]
        public static extern int WideCharToMultiByte(int codePage, int flags, [MarshalAs(UnmanagedType.LPWStr)] string wideStr, int chars, [In][Out] byte[] pOutBytes, int bufferBytes, IntPtr defaultChar, IntPtr pDefaultUsed);

        /// <summary>
        /// The private constructor stops callers from creating instances; every member is used
        /// through the class name.
        /// </summary>
        private ConfigCheckFunc()
        {
        }

        /// <summary>
        /// Returns the byte count of the string in the CP_ACP code page, not its character count,
        /// so multibyte characters count more than once; null or empty returns 0 without calling
        /// Windows.
        /// </summary>
        public static int GetBytesLengthOfString(string strString)
        {
            if (string.IsNullOrEmpty(strString))
            {
                return 0;
            }
            int iByteCount = 0;
            iByteCount = ConfigCheckFunc.WideCharToMultiByte(ConfigCheckFunc.CP_ACP, 0, strString, -1, null, 0, IntPtr.Zero, IntPtr.Zero);
            // The reported size includes the terminating null, so one is subtracted: for "abc" the
            // call returns 4 and this returns 3.
            return iByteCount - 1;
        }

        /// <summary>
        /// Returns true when the schema at index iSharp is estimated to exceed 200 bytes, meaning
        /// the path is too long; returns false when the index or needed settings are missing, or
        /// when that schema does not use an output folder.
        /// </summary>
        public static bool CheckDestinationFolderPath(DocumentTypeBean docTypeBean, int iSharp)
        {
            // These checks run before any indexing, so an out-of-range iSharp gives false rather
            // than an exception.
            if (docTypeBean == null || docTypeBean.DestinationSettings == null || docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList == null
                || docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList.Count <= iSharp || iSharp < 0)
            {
                return false;
            }
            bool bIsTrue = false;
            Destination dest = docTypeBean.DestinationSettings;
            FolderAndNameSchema tmpSchma = dest.m_FolderAndSchemaSettingList[iSharp];
            if (tmpSchma.m_bUseOutputFolder)
            {
                int iNameSchmaByte = 0;
                DocumentTypeBean.LINKING_TYPE eLinkType = dest.m_ReleaseTo;
                // For SPS and RELEASEAPI releases only the image file name schema is measured; the
                // folder string is left out.
                if (eLinkType == DocumentTypeBean.LINKING_TYPE.SPS || eLinkType == DocumentTypeBean.LINKING_TYPE.RELEASEAPI)
                {
                    iNameSchmaByte = CheckStringByte(tmpSchma.m_strImageFileName, true, iSharp, docTypeBean);
                }
                else if (eLinkType == DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION)
                {
                    // When another application gets a fixed name, nothing from the schema is
                    // counted and only the margin added below remains.
                    if (dest.m_bUseFixedNameChecked)
                    {
                        iNameSchmaByte = 0;
                    }
                    else
                    {
                        iNameSchmaByte = CheckStringByte(tmpSchma.m_strImageFileName, true, iSharp, docTypeBean);
                    }
                }
                else
                {
                    // For every other release type the folder schema and the file name schema are
                    // both measured and summed; the bool tells GetRulesValues which of the two it
                    // is parsing.
                    iNameSchmaByte = CheckStringByte(tmpSchma.m_strOutputFolder, false, iSharp, docTypeBean)
                        + CheckStringByte(tmpSchma.m_strImageFileName, true, iSharp, docTypeBean);
                }
                // The batch-folder flag is read only when the release type is none of the four
                // listed, because && stops at the first false test; in that case 35 bytes are
                // reserved for the batch folder, otherwise 5.
                if (eLinkType != DocumentTypeBean.LINKING_TYPE.SPS && eLinkType != DocumentTypeBean.LINKING_TYPE.FTP && eLinkType != DocumentTypeBean.LINKING_TYPE.RELEASEAPI
                    && eLinkType != DocumentTypeBean.LINKING_TYPE.ANOTHER_APPLICATION && dest.m_BatchFolderAndImprinter.m_bUseBatchFolder)
                {
                    iNameSchmaByte += 35;
                }
                else
                {
                    iNameSchmaByte += 5;
                }
                // Example: for a release type outside those four with a batch folder, a folder
                // schema of the literal "abc" and a file name of a yyyyMMdd date give 3 + 8 + 35 =
                // 46, not over 200, so the result stays false.
                if (iNameSchmaByte > 200)
                {
                    bIsTrue = true;
                }
            }
            return bIsTrue;
        }

        /// <summary>
        /// Parses one schema string into rules via CommonFunc.GetRulesValues and adds a byte
        /// estimate per rule. Literal text, dates, times, counters and the profile name are
        /// measured, and values known only at scan time get fixed allowances, such as 512 for the
        /// batch name or 1024 for an environment value. Any exception is logged and the sum reached
        /// so far is returned.
        /// </summary>
        private static int CheckStringByte(string strFileNameAndFolderPath, bool bIsFileName, int iIndex, DocumentTypeBean docTypeBean)
        {
            int iStrValue = 0;
            bool bchange = false;
            try
            {
                System.Collections.Generic.List<RuleOject> ruleList = CommonFunc.GetRulesValues(strFileNameAndFolderPath, bIsFileName, docTypeBean, "", ref bchange);
                if (ruleList != null)
                {
                    foreach (RuleOject rule in ruleList)
                    {
                        // The caller compares the sum against 200, so once the running total
                        // passes 200 the remaining rules are skipped. The total is tested before
                        // each addition, so the returned value can end well above 200, for example
                        // after a 512 batch name.
                        if (iStrValue > 200)
                        {
                            break;
                        }
                        switch (rule.rulesType)
                        {
                            case RULES_TYPE.STRING:
                                // For a STRING rule the first entry of rulesValueList is the
                                // literal text, and its byte length is added.
                                iStrValue += GetBytesLengthOfString(rule.rulesValueList[0].ToString());
                                break;
                            case RULES_TYPE.BATCH_NAME:
                                iStrValue += 512;
                                break;
                            case RULES_TYPE.DATE:
                                // A DATE rule carries a boolean flag as text in its first entry
                                // and the format in its second; Boolean.Parse throws on anything
                                // but true or false, which lands in the catch below.
                                iStrValue += CheckDateByte(Boolean.Parse(rule.rulesValueList[0].ToString()), rule.rulesValueList[1].ToString());
                                break;
                            case RULES_TYPE.DOCUMENT_COUNTER:
                                // iIndex selects the same schema entry the caller is checking, so
                                // counters use that schema's start value and digit settings.
                                iStrValue += CheckDocumentCountByte(docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iIndex]);
                                break;
                            case RULES_TYPE.EDIT_STRING:
                                iStrValue += 64;
                                break;
                            case RULES_TYPE.ENVIRONMENT_VALUE:
                                iStrValue += 1024;
                                break;
                            case RULES_TYPE.META_DATA:
                                // For META_DATA the first entry is a field ID, which
                                // GetMateDataByte resolves and sizes.
                                iStrValue += GetMateDataByte(rule.rulesValueList[0].ToString(), iIndex, docTypeBean);
                                break;
                            case RULES_TYPE.MULTI_OUTPUT_NUMBER:
                                iStrValue += 1;
                                break;
                            case RULES_TYPE.OUT_PUT_SIDE:
                                iStrValue += 1;
                                break;
                            case RULES_TYPE.PAGE_COUNTER:
                                iStrValue += CheckPageCountByte(docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iIndex]);
                                break;
                            case RULES_TYPE.PROFILE_NAME:
                                iStrValue += GetBytesLengthOfString(docTypeBean.m_strDocumentTypeName);
                                break;
                            case RULES_TYPE.SEPARATOR:
                                iStrValue += 128;
                                break;
                            case RULES_TYPE.BATCHSEPARATOR:
                                iStrValue += 128;
                                break;
                            case RULES_TYPE.STATION_NAME:
                                iStrValue += 63;
                                break;
                            case RULES_TYPE.TIME:
                                iStrValue += CheckTimeByte(rule.rulesValueList[0].ToString());
                                break;
                            case RULES_TYPE.USER_NAME:
                                iStrValue += 40;
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The partial total still reaches the caller after logging.
                LoggerPSC.Default.Error(string.Format("Failed to CheckStringByte.ErrorCode:{0}", e.Message));
            }
            return iStrValue;
        }

        /// <summary>
        /// Formats the current time with the chosen pattern and returns its byte length, which is
        /// the width of that pattern. bDate true selects the year plus day-of-year patterns.
        /// "System format" gets a fixed 80, and any unmatched pattern gives 0.
        /// </summary>
        private static int CheckDateByte(bool bDate, string strDate)
        {
            int iStrValue = 0;
            DateTime d_Time = DateTime.Now;
            if (!bDate)
            {
                // Examples: "yyyyMMdd" gives 8, "yyyy-MM-dd" gives 10, and "dd" gives 2.
                if (strDate == "System format" || strDate == "SYSFORMAT")
                {
                    return 80;
                }
                else if (strDate == "yyyyMMdd" || strDate == "YYYYMMDD")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("yyyyMMdd"));
                }
                else if (strDate == "yyyy-MM-dd")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("yyyy{0}MM{0}dd", "-")));
                }
                else if (strDate == "yyyy_MM_dd")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("yyyy{0}MM{0}dd", "_")));
                }
                else if (strDate == "MMddyyyy" || strDate == "MMDDYYYY")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("MMddyyyy"));
                }
                else if (strDate == "MM-dd-yyyy")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("MM{0}dd{0}yyyy", "-")));
                }
                else if (strDate == "MM_dd_yyyy")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("MM{0}dd{0}yyyy", "_")));
                }
                else if (strDate == "ddMMyyyy" || strDate == "DDMMYYYY")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("ddMMyyyy"));
                }
                else if (strDate == "dd-MM-yyyy")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("dd{0}MM{0}yyyy", "-")));
                }
                else if (strDate == "dd_MM_yyyy")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("dd{0}MM{0}yyyy", "_")));
                }
                else if (strDate == "DD" || strDate == "dd")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("dd"));
                }

                // These checks sit outside the else-if chain, but each compares against a pattern
                // no earlier branch tests, so at most one branch adds to the total.
                if (strDate == "MM")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("MM"));
                }

                if (strDate == "YY" || strDate == "yy")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("yy"));
                }

                if (strDate == "YYYY" || strDate == "yyyy")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("yyyy"));
                }
            }
            else
            {
                // Example: on day 45 of the year the pattern becomes "yy045"; 0, 4 and 5 are not
                // date specifiers, so they are copied literally, and the result is a two-digit
                // year followed by 045, 5 bytes. "1" and "2" add a hyphen or underscore for 6.
                if (strDate == "0" || strDate == "YYDDD")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("yy" + String.Format("{0:D3}", d_Time.DayOfYear)));
                }

                if (strDate == "1")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("yy-" + String.Format("{0:D3}", d_Time.DayOfYear)));
                }

                if (strDate == "2")
                {
                    iStrValue += GetBytesLengthOfString(d_Time.ToString("yy_" + String.Format("{0:D3}", d_Time.DayOfYear)));
                }
            }
            return iStrValue;
        }

        /// <summary>
        /// Uses the same approach for times: "HHmmss" gives 6, the hyphen and underscore forms give
        /// 8, and any other pattern gives 0.
        /// </summary>
        private static int CheckTimeByte(string strTime)
        {
            int iStrValue = 0;
            DateTime d_Time = DateTime.Now;
            if (strTime == "HHmmss")
            {
                iStrValue += GetBytesLengthOfString(d_Time.ToString("HHmmss"));
            }
            else if (strTime == "HH-mm-ss")
            {
                iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("HH{0}mm{0}ss", "-")));
            }
            else if (strTime == "HH_mm_ss")
            {
                iStrValue += GetBytesLengthOfString(d_Time.ToString(String.Format("HH{0}mm{0}ss", "_")));
            }
            return iStrValue;
        }

        /// <summary>
        /// Estimates the bytes of the metadata field with ID strID. Manual entry, choice list and
        /// database lookup values count 1024, and OCR, barcode, JSON and split results count 64 or
        /// 128. System values are sized like the matching naming rules, and a combination field
        /// sums its members. An empty field list, an unknown ID or an unhandled type gives 0.
        /// </summary>
        private static int GetMateDataByte(string strID, int iIndex, DocumentTypeBean docTypeBean)
        {
            int iStrValue = 0;
            //get Field for fieldList
            System.Collections.Generic.List<Field> fieldList = docTypeBean.FieldSettingsList;
            if (fieldList == null || fieldList.Count <= 0)
            {
                return 0;
            }
            Field tmpField = ConfigDocTypeFunc.FindFieldById(docTypeBean, strID);
            if (tmpField == null)
            {
                return 0;
            }
            DocumentTypeBean.FIELD_TYPE fieldType = tmpField.m_FieldType;
            if (fieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY || fieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST
                || fieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP)
            {
                // The early returns here and below drop nothing, since iStrValue is still 0 when
                // any of them is reached.
                return 1024;
            }
            else if (fieldType == DocumentTypeBean.FIELD_TYPE.OCR)
            {
                iStrValue += 64;
            }
            else if (fieldType == DocumentTypeBean.FIELD_TYPE.BARCODE || fieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING)
            {
                iStrValue += 128;
            }
            else if (fieldType == DocumentTypeBean.FIELD_TYPE.SPLIT || fieldType == DocumentTypeBean.FIELD_TYPE.JSONVALUE)
            {
                iStrValue += 128;
            }
            else if (fieldType == DocumentTypeBean.FIELD_TYPE.SYSTEM)
            {
                DocumentTypeBean.SYSTEM_VALUE_TYPE sysType = tmpField.m_SystemValueType;
                if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.BATCH_NAME)
                {
                    return 512;
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE)
                {
                    // The enum name of the date format is passed as the pattern string, so it is
                    // sized only when that name matches one of CheckDateByte's patterns; YYDDD
                    // takes the day-of-year branch.
                    if (tmpField.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYDDD)
                    {
                        iStrValue += CheckDateByte(true, tmpField.m_SystemDateFormat.ToString());
                    }
                    else
                    {
                        iStrValue += CheckDateByte(false, tmpField.m_SystemDateFormat.ToString());
                    }
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER)
                {
                    FolderAndNameSchema folderNameSchema = docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iIndex];
                    iStrValue += CheckDocumentCountByte(folderNameSchema);
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.ENVIRONMENT_VALUE)
                {
                    return 1024;
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.ORIGINAL_FILE_NAME)
                {
                    return 1024;
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.OUTPUT_SIDE)
                {
                    iStrValue += 1;
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER)
                {
                    FolderAndNameSchema folderNameSchema = docTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[iIndex];
                    iStrValue += CheckPageCountByte(folderNameSchema);
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME)
                {
                    iStrValue += GetBytesLengthOfString(docTypeBean.m_strDocumentTypeName);
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.STATION_NAME)
                {
                    iStrValue += 63;
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME)
                {
                    // System time fields are always sized as HHmmss, which is 6 bytes.
                    iStrValue += CheckTimeByte("HHmmss");
                }
                else if (sysType == DocumentTypeBean.SYSTEM_VALUE_TYPE.USER_NAME)
                {
                    iStrValue += 40;
                }
            }
            else if (fieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
            {
                // Each member ID is sized by a recursive call, so nested combinations add up their
                // own members in turn.
                for (int i = 0; i < tmpField.m_strCombinationMetaDataIDList.Count; i++)
                {
                    iStrValue += GetMateDataByte(tmpField.m_strCombinationMetaDataIDList[i], iIndex, docTypeBean);
                }
            }
            return iStrValue;
        }
        /// <summary>
        /// Gives the worst-case digit count of the page counter. With m_bDigitsFix the width is
        /// m_iPcMinDigit; otherwise it is the larger of m_iPcMinDigit and the digit count of the
        /// start value plus CommonFunc.MAX_PAGE_COUNT. Example: if that sum were 10500 and the
        /// minimum 3, the result is 5.
        /// </summary>
        private static int CheckPageCountByte(FolderAndNameSchema folderNameSchema)
        {
            int iStrValue = 0;
            if (folderNameSchema.m_bDigitsFix)
            {
                iStrValue += folderNameSchema.m_iPcMinDigit;
            }
            else
            {
                if ((folderNameSchema.m_iPageStartValue + CommonFunc.MAX_PAGE_COUNT).ToString().Length > folderNameSchema.m_iPcMinDigit)
                {
                    iStrValue += (folderNameSchema.m_iPageStartValue + CommonFunc.MAX_PAGE_COUNT).ToString().Length;
                }
                else
                {
                    iStrValue += folderNameSchema.m_iPcMinDigit;
                }
            }
            return iStrValue;
        }
        /// <summary>
        /// Applies the same rule to the document counter, with no fixed-digit option, adding
        /// MAX_PAGE_COUNT to m_iDocStartValue as the upper bound.
        /// </summary>
        private static int CheckDocumentCountByte(FolderAndNameSchema folderNameSchema)
        {
            int iStrValue = 0;
            if ((folderNameSchema.m_iDocStartValue + CommonFunc.MAX_PAGE_COUNT).ToString().Length > folderNameSchema.m_iDcMinDigit)
            {
                iStrValue += (folderNameSchema.m_iDocStartValue + CommonFunc.MAX_PAGE_COUNT).ToString().Length;
            }
            else
            {
                iStrValue += folderNameSchema.m_iDcMinDigit;
            }
            return iStrValue;
        }

        /// <summary>
        /// True when the field has character mask, length or numeric value validation turned on;
        /// null counts as having no rules.
        /// </summary>
        public static bool IsFieldUsingRules(Field field)
        {
            if (field == null)
            {
                return false;
            }

            return field.m_bUseCharacterMask || field.m_bUseLength || field.m_bUseNumericValue;
        }

        /// <summary>
        /// True when at least one field in the document type's field list uses a validation rule.
        /// </summary>
        public static bool IsAnyDoctypeFieldsUsingRules(DocumentTypeBean docTypeBean)
        {
            if (docTypeBean == null)
            {
                return false;
            }

            return docTypeBean.FieldSettingsList.Exists(p => IsFieldUsingRules(p));
        }

        /// <summary>
        /// Decides whether documents are released right after scanning. A null type or one without
        /// release after scan gives false, and outside the pro version the answer is true. In the
        /// pro version release is allowed when there are no fields, when indexing is skipped, or
        /// when the fields are only system read-only ones without validation rules; any other case
        /// gives false.
        /// </summary>
        public static bool CheckReleaseAfterScan(DocumentTypeBean docTypeBean, bool isProVersion)
        {
            if (docTypeBean == null || !docTypeBean.m_bReleaseAfterScan)
            {
                return false;
            }
            else
            {
                if (isProVersion)
                {
                    // The skip-QC test runs first, so a type that skips QC is never released here,
                    // even if it has no fields or skips indexing.
                    if (docTypeBean.m_bIsSkipQC)
                    {
                        return false;
                    }

                    if (!docTypeBean.HasAnyFieldSettings())
                    {
                        return true;
                    }

                    if (docTypeBean.SkipIndex)
                    {
                        return true;
                    }

                    if (docTypeBean.HasOnlySystemReadOnlyFieldSettings() && !IsAnyDoctypeFieldsUsingRules(docTypeBean))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tells whether the skip-index option can be offered: it needs release after scan, no QC
        /// skip and at least one field. If every field is a system read-only one, it is allowed
        /// only when some field uses a validation rule; any other mix of fields allows it.
        /// </summary>
        public static bool CanSetSkipIndex(DocumentTypeBean docTypeBean)
        {
            if (docTypeBean == null || !docTypeBean.m_bReleaseAfterScan || docTypeBean.m_bIsSkipQC || !docTypeBean.HasAnyFieldSettings())
            {
                return false;
            }
            else
            {
                if (docTypeBean.HasOnlySystemReadOnlyFieldSettings())
                {
                    return IsAnyDoctypeFieldsUsingRules(docTypeBean);
                }
            }

            return true;
        }

        public static bool IsAutoReleaseSkipIndex(DocumentTypeBean docTypeBean)
        {
            // The && short circuit reads SkipIndex only after CanSetSkipIndex has returned true,
            // which also rules out a null docTypeBean.
            return CanSetSkipIndex(docTypeBean) && docTypeBean.SkipIndex;
        }

        /// <summary>
        /// Checks a value against a field's numeric range. A null field or column info, or a field
        /// without the numeric rule, passes; a null or empty value fails.
        /// </summary>
        public static bool CheckFieldNumericValueRule(Field field, SPSFieldInfo fieldInfo, string strCheck)
        {
            if(field == null || fieldInfo == null || !field.m_bUseNumericValue)
            {
                return true;
            }

            if(string.IsNullOrEmpty(strCheck))
            {
                return false;
            }

            bool bIsNumberType = false;
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.None;
            // This starting culture is replaced in both number cases below, and other column types
            // do not use it.
            System.Globalization.CultureInfo culturalInfo = new System.Globalization.CultureInfo(CommonFunc.CURRENCY_DEFAULT_LCID);
            switch(fieldInfo.ColumnType)
            {
                // NUMBER columns accept signs, a decimal point, thousands separators and exponents
                // in the culture from CommonFunc.GetCurrentCulture; CURRENCY columns accept any
                // style in the culture named by CurrencyFormat.
                case SPSColType.NUMBER:
                    bIsNumberType = true;
                    styles = System.Globalization.NumberStyles.AllowLeadingWhite |
                            System.Globalization.NumberStyles.AllowTrailingWhite |
                            System.Globalization.NumberStyles.AllowLeadingSign |
                            System.Globalization.NumberStyles.AllowTrailingSign |
                            System.Globalization.NumberStyles.AllowDecimalPoint |
                            System.Globalization.NumberStyles.AllowThousands |
                            System.Globalization.NumberStyles.AllowExponent;
                    culturalInfo = CommonFunc.GetCurrentCulture(false);
                    break;
                case SPSColType.CURRENCY:
                    bIsNumberType = true;
                    styles = System.Globalization.NumberStyles.Any;
                    culturalInfo = new System.Globalization.CultureInfo(fieldInfo.CurrencyFormat);
                    break;
            }

            double dOutput = 0;
            // Other column types fall back to double.TryParse with the current culture. The parse
            // must succeed and the value must lie in the inclusive range: with min 0 and max 100,
            // "100" passes and "100.5" or "abc" fail.
            return (bIsNumberType && double.TryParse(strCheck, styles, culturalInfo, out dOutput)
            || !bIsNumberType && double.TryParse(strCheck, out dOutput))
            && (dOutput >= field.m_dMinNumericValue && dOutput <= field.m_dMaxNumericValue);
        }

        /// <summary>
        /// Passes when the field is null or the length rule is off. Otherwise the UTF-16 character
        /// count of the value, not its byte count, must lie between m_iMinLength and m_iMaxLength
        /// inclusive: min 2 and max 5 accept "abc" and reject "abcdef". A null value fails.
        /// </summary>
        public static bool CheckFieldLengthRule(Field field, string strCheck)
        {
            if(field == null || !field.m_bUseLength)
            {
                return true;
            }

            if(strCheck == null)
            {
                return false;
            }

            return !(strCheck.Length < field.m_iMinLength || strCheck.Length > field.m_iMaxLength);
        }

        /// <summary>
        /// Passes when the field is null or the mask rule is off; otherwise the value must match
        /// the mask as a regular expression, and IsMatch succeeds on a match anywhere in the string
        /// unless the pattern itself is anchored.
        /// </summary>
        public static bool CheckFieldCharacterMaskRule(Field field, string strCheck)
        {
            if(field == null || !field.m_bUseCharacterMask)
            {
                return true;
            }

            try
            {
                return System.Text.RegularExpressions.Regex.IsMatch(strCheck, field.m_strUseCharacterRulesMask);
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Refuses hiding for null fields and for barcode, JSON parsing, OCR, manual entry and NONE
        /// types; every other type can be hidden.
        /// </summary>
        public static bool CanFieldSetHide(Field field)
        {
            if (field == null || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING
                    || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY ||
                    field.m_FieldType == DocumentTypeBean.FIELD_TYPE.NONE)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Database lookup can be set up only when the field's lookup flag is on and its type is
        /// manual entry, barcode or OCR.
        /// </summary>
        public static bool CanFieldSetupDatabaseLookup(Field field)
        {
            if (field != null && field.m_bDatabaseLookup)
            {
                if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE
                    || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any of the six separator kinds is enabled; null gives false.
        /// </summary>
        public static bool IsUseSeparator(Separator separator)
        {
            if (separator!= null)
            {
                if (separator.m_bUseBlankPageSep || separator.m_bUsePageCountSep || separator.m_bUseOcrSep || separator.m_bUsePatchCodeSep
                    || separator.m_bUseBarcodeSep || separator.m_bUseHardWareSep)
                    {
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Splitting applies only to barcode fields whose split setting is present and enabled.
        /// </summary>
        public static bool IsFieldUseSplit(Field field)
        {
            if (field == null || field.SplitSetting == null)
            {
                return false;
            }

            return field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE && field.SplitSetting.m_bIsUseSplit;
        }
    }
}
