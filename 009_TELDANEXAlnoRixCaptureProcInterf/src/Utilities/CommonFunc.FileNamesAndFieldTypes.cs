/*
 * Converts capture settings into yes/no answers, display labels and environment values for the
 * rest of the processor. The public three-schema output-name check tries each pair of schemas in
 * turn; a pair counts as the same only after its joined folder and file name, its file-type group
 * and any counter or editable-string tags are all compared. Two label builders share one switch
 * over field types: one uses localized ProcStrings text and the other fixed English text for the
 * XML index. The remaining helpers split choice text, gate 2D barcode support, read the install
 * path and storage server address, and check free disk space.
 */
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

    /// <summary>
    /// 共通関数
    /// </summary>
    public partial class CommonFunc
    {
        #region メソッド

        /// <summary>
        /// 出力ファイル名が同じかどうか
        /// </summary>
        /// <param name="schema1">スキーマ情報</param>
        /// <param name="schema2">スキーマ情報</param>
        /// <param name="schema3">スキーマ情報</param>
        public static bool IsSameOutputFileName(FolderAndNameSchema schema1, FolderAndNameSchema schema2, FolderAndNameSchema schema3)
        {
            // Stays false unless at least one of the three pairs matches, so a call where every
            // schema is null, or where only one schema is non-null, returns false.
            bool rtnValue = false;
            
            // どれか二つが一致していたら、そのファイル名は、同じとする
            if ((IsSameOutputFileName(schema1, schema2)) || (IsSameOutputFileName(schema1, schema3)) || (IsSameOutputFileName(schema2, schema3)))
            {
                // One matching pair is enough: for example, schema1 null with schema2 and schema3
                // naming the same file still gives true, because the pair checks skip null schemas
                // instead of failing.
                rtnValue = true;
            }
            
            // Nothing here catches exceptions, so anything thrown by the pair check (such as a
            // null folder or file name in a schema that uses an output folder) reaches the caller.
            return rtnValue;
        }

        /// <summary>
        /// Lite UX向上：アシストスキャンの無効化
        /// 設定情報よりアシストスキャンの有効化の可否を判定する
        /// </summary>
        /// <param name="releaseSettingsInfo">釈放設定情報</param>
        /// <returns>有効化可の場合True</returns>
        public static bool IsAssistedScanEnableFromReleaseSettings(ReleaseSettingsInfo releaseSettingsInfo)
        {
            // 対象外のため無効化のFalseを返す
            if (releaseSettingsInfo == null) return false;
            
            // 全機種対応：「分割読み込みを行う」を追加
            if (releaseSettingsInfo.IsDivideMode) return false;

            // The three carrier sheet supply kinds disable assisted scan on their own, before the
            // per-pixel-type settings are looked at; the other supply kinds move on to the loop
            // below.
            if (releaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SPREAD ||
                releaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_DUPLEXCLIPPING ||
                releaseSettingsInfo.PaperSupplyType == DocumentTypeBean.PAPER_SUPPLY_KIND.CARRIERSHEET_SINGLECLIPPING)
            {
                return false;
            }

            // 「何らかの客先処理」を設定し、所定の条件が当てはまる場合、Falseを返す
            foreach (PixelTypeInfo pixelInfo in releaseSettingsInfo.ReleaseSettingsInfoList)
            {
                // A single entry of any of these three kinds is enough to disable assisted scan,
                // whatever the other entries hold; the loop returns on the first match.
                if ((pixelInfo.PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.MULTI_IMAGE) ||
                    (pixelInfo.PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE) ||
                    (pixelInfo.PixcelTypeKind == DocumentTypeBean.PIXEL_TYPE_KIND.SWITCH_BY_CODE_SHEET))
                {
                    return false;
                }
            }
            
            // Reached only when settings exist, divide mode is off, the supply kind is not a
            // carrier sheet and no listed pixel kind is present; an empty ReleaseSettingsInfoList
            // therefore enables assisted scan.
            return true;
        }

        /// <summary>
        /// 出力ファイル名が同じかどうか
        ///  除外条件付き
        /// </summary>
        /// <param name="srcSchema">スキーマ情報</param>
        /// <param name="dstSchema">スキーマ情報</param>
        /// <returns>true/false</returns>
        private static bool IsSameOutputFileName(FolderAndNameSchema srcSchema, FolderAndNameSchema dstSchema)
        {
            // Result of the pair comparison; it becomes true only on the innermost path where
            // every applicable tag check has passed.
            bool rtnValue = false;
            // Set once the first tag whose settings differ is found; the later tag checks test it
            // first, so only the first difference is recorded and the remaining checks are
            // skipped.
            bool isDifferentString = false;
            
            // 元情報がnullならば次の比較いく
            if (srcSchema != null && dstSchema != null)
            {
                // 出力条件なしの場合は、ファイル名が出ないので、対象外とする
                if ((srcSchema.m_bUseOutputFolder) && (dstSchema.m_bUseOutputFolder))
                {
                    // The folder and file name are joined as plain text with no separator added,
                    // so two schemas match on this step only when the joined strings are equal,
                    // compared ordinally and case-sensitively by Equals.
                    string srcFileName = GetFileName(srcSchema);
                    string dstFileName = GetFileName(dstSchema);

                    // ファイル名が一致していて,ファイルの拡張子が同じものであり、<MOIT>を含まないという条件のものを対象にする
                    if ((srcFileName.Equals(dstFileName)) &&
                        IsSameFileExtension(srcSchema.m_OutputFileType, dstSchema.m_OutputFileType))
                    {
                        // A name holding the multi-output number tag never counts as a duplicate,
                        // even when the joined text and file type match. The tags are checked in
                        // the source name only, which is enough because the two names are already
                        // known to be equal.
                        if (!Contains(srcFileName, CommonFunc.MULTI_OUTPUT_NUMBER))
                        {
                            // <PC>を含む場合は、開始値と桁数の値が一緒でなければならない
                            if (Contains(srcFileName, CommonFunc.PAGE_COUNTER))
                            {
                                // Equal name templates with a page counter tag still give
                                // different files when the counter starts or minimum digit counts
                                // differ; for example, start values 1 and 2 with the same digit
                                // count are treated as different names.
                                if ((srcSchema.m_iPageStartValue != dstSchema.m_iPageStartValue) ||
                                    (srcSchema.m_iPcMinDigit != dstSchema.m_iPcMinDigit))
                                {
                                    isDifferentString = true;
                                }
                            }

                            // <DC>を含み、異なる文字列と判定されていない場合は、開始値と桁数の値が一緒でなければならない
                            if (!isDifferentString && Contains(srcFileName, CommonFunc.DOCUMENT_COUNTER))
                            {
                                // Same rule as for the page counter, applied to the document
                                // counter start value and minimum digits.
                                if ((srcSchema.m_iDocStartValue != dstSchema.m_iDocStartValue) ||
                                    (srcSchema.m_iDcMinDigit != dstSchema.m_iDcMinDigit))
                                {
                                    isDifferentString = true;
                                }
                            }

                            // <EDITSTR>を含み、異なる文字列と判定されていない場合は、入力文字が一緒でなければならない
                            if (!isDifferentString && Contains(srcFileName, CommonFunc.OPTIONAL_CHARACTER_STRING))
                            {
                                // C# string != compares text, not references, so two different
                                // string objects holding the same editable text still match; a
                                // null on one side and text on the other counts as different.
                                if (srcSchema.m_strEditableString != dstSchema.m_strEditableString)
                                {
                                    isDifferentString = true;
                                }
                            }

                            // 一致する文字列であると判定する
                            if (!isDifferentString)
                            {
                                // All three tag checks passed, including the case where the name
                                // has none of these tags, so plain equal names with compatible
                                // types are duplicates.
                                rtnValue = true;
                            }
                        }
                    }
                }
            }
            // False covers every early exit: a null schema, either schema not using an output
            // folder, different joined names, incompatible file types or the multi-output tag.
            return rtnValue;
        }

        /// <summary>
        /// ファイル名を取得
        /// </summary>
        /// <param name="schema">スキーマ情報</param>
        private static string GetFileName(FolderAndNameSchema schema)
        {
            // 出力フォルダとファイル名を結合して、比較する
            return(schema.m_strOutputFolder + schema.m_strImageFileName);
        }

        /// <summary>
        /// 画像ファイル拡張子の取得
        /// </summary>
        /// <param name="srcFormat">source</param>
        /// <param name="dstFormat">destination</param>
        private static bool IsSameFileExtension(DocumentTypeBean.FILE_FORMAT srcFormat, DocumentTypeBean.FILE_FORMAT dstFormat)
        {
            // Defaults to false, so any format not listed in the switch is never treated as the
            // same extension.
            bool rtnValue = false;
            
            // BITMAP と JEPGだった場合は、画像タイプが一致している場合のみ、一致していると比較する
            // TIFFとMULTIPAGE_TIFFだった場合は、TIFF系ならば、一致していると比較する
            switch (srcFormat)
            {
                // BITMAP and JPEG match only themselves: BITMAP against JPEG is false, and BITMAP
                // against BITMAP is true.
                case DocumentTypeBean.FILE_FORMAT.BITMAP:
                case DocumentTypeBean.FILE_FORMAT.JPEG:
                    {
                        if (srcFormat == dstFormat)
                        {
                            rtnValue = true;
                        }
                        break;
                    }
                // TIFF and MULTIPAGE_TIFF form one group, so any pairing inside the group (TIFF
                // with MULTIPAGE_TIFF, either order) is true, while a TIFF source with a BITMAP
                // destination is false.
                case DocumentTypeBean.FILE_FORMAT.TIFF:
                case DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF:
                    {
                        if ((dstFormat == DocumentTypeBean.FILE_FORMAT.MULTIPAGE_TIFF) ||
                            (dstFormat == DocumentTypeBean.FILE_FORMAT.TIFF))
                        {
                            rtnValue = true;
                        }
                        break;
                    }
                // Any other source format gives false even when dstFormat is identical, so two
                // schemas using such a format are never reported as sharing an output file name.
                default:
                    break;
            }

            return rtnValue;
        }

        /// <summary>
        /// 文字列を含んでいるか確認
        /// </summary>
        /// <param name="srcString">元文字列</param>
        /// <param name="containString">確認文字列</param>
        /// <returns>含んでいれば真、それ以外はfalse</returns> 
        public static bool Contains(string srcString, string containString)
        {
            // "<"と">"に挟まれた文字列を確認する
            string strConstCheck = string.Format("<{0}>", containString);

            // Matches the whole bracketed tag by ordinal, case-sensitive search: with
            // containString "PC" it looks for "<PC>", so "PC" alone or "<pc>" does not match. A
            // null srcString throws, because there is no catch here.
            return srcString.Contains(strConstCheck);
        }

        /// <summary>
        /// F655ビューア：プロファイルで使用するフィールド
        /// フィールドタイプの取得
        /// </summary>
        /// <param name="objSelectValue">フィールド情報</param>
        /// <param name="FieldSettingsList">フィールド情報リスト</param>
        /// <param name="strings">文字列日本語情報</param>
        /// <returns>フィールドタイプ</returns>
        public static string GetFieldTypeName(Field objSelectValue, List<Field> FieldSettingsList, ProcStrings strings)
        {
            // Collects the localized label piece by piece; whatever has been appended before an
            // exception is still returned, because the outer catch only logs.
            StringBuilder sbFieldName = new StringBuilder();

            // The outer try turns any failure, such as a null objSelectValue or null strings, into
            // a logged error plus whatever text was built so far, often an empty string.
            try
            {
                // Each case appends a base label from ProcStrings, and several then add detail
                // such as a referenced field name; unknown field types fall through to the manual
                // entry label.
                switch (objSelectValue.m_FieldType)
                {
                    case DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY:
                        {
                            sbFieldName.Append(strings.StrManualEntryString);
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.BARCODE:
                        {
                            sbFieldName.Append(strings.CheckConfigBarcodeString);
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.OCR:
                        {
                            sbFieldName.Append(strings.LabelZonalOCRString);
                            break;
                        }
                    // System fields get their own try, so a failure while building the detailed
                    // text replaces the whole label with the manual entry label instead of an
                    // empty or partial string.
                    case DocumentTypeBean.FIELD_TYPE.SYSTEM:
                        try
                        {
                            // The system prefix and separator are written first; a system value
                            // type with no case below leaves just this prefix, with nothing after
                            // the separator.
                            sbFieldName.Append(strings.strSystemString + RULE_ITEM_FLAG_PARA);
                            switch (objSelectValue.m_SystemValueType)
                            {
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME:
                                    {
                                        sbFieldName.Append(strings.MetaDataProfileNameString);
                                        break;
                                    }

                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.BATCH_NAME:
                                    {
                                        sbFieldName.Append(strings.LabelBatchNameString);
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.ORIGINAL_FILE_NAME:
                                    {
                                        sbFieldName.Append(strings.MetaDataOriginalFileNameString);
                                        break;
                                    }                                
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.USER_NAME:
                                    {
                                        sbFieldName.Append(strings.MetaDataUserNameString);
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.STATION_NAME:
                                    {
                                        sbFieldName.Append(strings.MetaDataStationNameString);
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER:
                                    {
                                        sbFieldName.Append(strings.LabelDocumentCounterString);
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER:
                                    {
                                        sbFieldName.Append(strings.LabelPageCounterString);
                                        break;
                                    }
                                // Environment-value fields name the variable itself after a second
                                // separator, so the label shows which environment value is read.
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.ENVIRONMENT_VALUE:
                                    {
                                        sbFieldName.Append(strings.StrEnviromentString + RULE_ITEM_FLAG_PARA);
                                        sbFieldName.Append(objSelectValue.m_strSystemEnvironmentValue);
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE:
                                    {
                                        sbFieldName.Append(strings.MetaDataDateString + RULE_ITEM_FLAG_PARA);
                                        // Only the date formats listed in this chain add a format
                                        // text; any other value leaves the label ending at the
                                        // date prefix and separator.
                                        if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.SYSFORMAT)
                                        {
                                            // The system-format case is a fixed English literal,
                                            // unlike the other formats, which come from CommonFunc
                                            // constants.
                                            sbFieldName.Append("System format");
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYYYMMDD)
                                        {
                                            sbFieldName.Append(CommonFunc.YYYY_MM_DD);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.MMDDYYYY)
                                        {
                                            sbFieldName.Append(CommonFunc.MM_DD_YYYY);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.DDMMYYYY)
                                        {
                                            sbFieldName.Append(CommonFunc.DD_MM_YYYY);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.DD)
                                        {
                                            sbFieldName.Append(CommonFunc.DD);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.MM)
                                        {
                                            sbFieldName.Append(CommonFunc.MM);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YY)
                                        {
                                            sbFieldName.Append(CommonFunc.YY);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYYY)
                                        {
                                            sbFieldName.Append(CommonFunc.YYYY);
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYDDD)
                                        {
                                            sbFieldName.Append(CommonFunc.YYDDD);
                                        }
                                        break;
                                    }
                                // Time uses a CommonFunc constant directly rather than localized
                                // text, so it is the same in every language.
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME:
                                    {
                                        sbFieldName.Append(CommonFunc.ScanTIME);
                                        break;
                                    }
                                // Output side is labelled through ProcStrings here, while the XML
                                // variant below uses the CommonFunc OUTPUT_SIDE constant.
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.OUTPUT_SIDE:
                                    {
                                        sbFieldName.Append(strings.strNameRule13String);
                                        break;
                                    }
                            }

                        }
                        catch (Exception)
                        {
                            // Clearing first drops the partial system prefix so that only the
                            // fallback label remains.
                            sbFieldName.Clear();
                            sbFieldName.Append(strings.StrManualEntryString);
                        }
                        break;
                    // A choice list shows only its type label; the choice text itself is handled
                    // by GetChoiceStringList.
                    case DocumentTypeBean.FIELD_TYPE.CHOICE_LIST:
                        {
                            sbFieldName.Append(strings.MetaDataChoiceListString);
                            break;
                        }
                    // The lookup label is followed by the source field's name, then the table and
                    // column names, all joined by the separator constant.
                    case DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP:
                        {
                            sbFieldName.Append(strings.MetaDataDatabaseLookupString);
                            // Every field whose ID equals the lookup source ID appends its name,
                            // so duplicate IDs in the list give repeated names and no match gives
                            // no name part.
                            for (int i = 0; i < FieldSettingsList.Count; i++)
                            {
                                if (FieldSettingsList[i].m_strFieldID == objSelectValue.m_bIsUsingDatabaseLookupFromOtherFieldID)
                                {
                                    sbFieldName.Append(RULE_ITEM_FLAG_PARA + FieldSettingsList[i].m_strFieldName);
                                }
                            }
                            // Table and field names are appended even when empty, so the label
                            // always ends with two separator-led parts for this type.
                            sbFieldName.Append(RULE_ITEM_FLAG_PARA
                                               + objSelectValue.m_bIsUsingDatabaseLookupFromOtherFieldTableName
                                               + RULE_ITEM_FLAG_PARA
                                               + objSelectValue.m_bIsUsingDatabaseLookupFromOtherFieldFieldName);
                            break;
                        }

                    // Builds "label - <A><B>…" from the IDs in the combination list, in list
                    // order.
                    case DocumentTypeBean.FIELD_TYPE.COMBINATION:
                        {
                            // Kept apart from sbFieldName so that an empty result can be detected
                            // and replaced by the plain combination label below.
                            StringBuilder CombineFieldName = new StringBuilder();
                            
                            try
                            {
                                Field objField = objSelectValue;
                                
                                // For each listed ID the inner loop finds the field name; a
                                // missing ID still adds "<>" with an empty name, and when several
                                // fields share the ID the last one wins.
                                for (int j = 0; j < objField.m_strCombinationMetaDataIDList.Count; j++)
                                {
                                    string strFieldName = string.Empty;
                                    
                                    for (int i = 0; i < FieldSettingsList.Count; i++)
                                    {
                                        if (FieldSettingsList[i].m_strFieldID == objField.m_strCombinationMetaDataIDList[j])
                                        {
                                            strFieldName = FieldSettingsList[i].m_strFieldName;
                                        }
                                    }

                                    // Only the first entry carries the label and " - " prefix;
                                    // later entries add just "<name>". Example: IDs for fields A
                                    // and B give "label - <A><B>".
                                    if (string.IsNullOrEmpty(CombineFieldName.ToString()))
                                    {
                                        CombineFieldName.Append(strings.MetaDataCombinationMetaDataString + " - <" + strFieldName + ">");
                                    }
                                    else
                                    {
                                        CombineFieldName.Append("<" + strFieldName + ">");
                                    }
                                } 
                                // The builder reference is reassigned, not copied, so sbFieldName
                                // and CombineFieldName now point at the same object.
                                sbFieldName = CombineFieldName;
                            }
                            catch (Exception ex)
                            {
                                LoggerPSC.Default.Error(string.Format("SetFieldCombination.Error:{0}", ex.Message));
                            } 
                            
                            // Assigning again here also covers an exception thrown part way
                            // through the loop: whatever was built before the failure is kept as
                            // the result.
                            if (!string.IsNullOrEmpty(CombineFieldName.ToString()))
                            {
                                sbFieldName = CombineFieldName;
                            }
                            else
                            {
                                // An empty ID list (or a failure on the first entry) leaves
                                // CombineFieldName empty, so the plain combination label is used.
                                sbFieldName.Append(strings.MetaDataCombinationMetaDataString);
                            } 
                            break;
                        }
                    // The split label is always written first; the field named by
                    // m_strRefSplitFieldID is then looked up by ID in the settings list.
                    case DocumentTypeBean.FIELD_TYPE.SPLIT:
                        {
                            sbFieldName.Append(strings.MetaDataSplitString);
                            try
                            {
                                Field objField = objSelectValue;
                                // FindIndex returns -1 when no field has this ID, which the check
                                // below uses to keep just the plain split label.
                                int nIndex = FieldSettingsList.FindIndex(p => p.m_strFieldID == objField.m_strRefSplitFieldID);
                                if (nIndex >= 0)
                                {
                                    sbFieldName.Append(strings.MetaDataSplitString + " - <" + FieldSettingsList[nIndex].m_strFieldName + ">");
                                }
                            }
                            catch
                            {
                            }

                            break;
                        }

                    // JSON parsing fields show only their type label, with no reference lookup.
                    case DocumentTypeBean.FIELD_TYPE.JSONPARSING:
                        {
                            sbFieldName.Append(strings.MetaDataJSONPARSINGString);
                            break;
                        }

                    // JSON value fields work like split fields, but refer to their JSON parsing
                    // field through m_strRefJSONPARSINGFieldID.
                    case DocumentTypeBean.FIELD_TYPE.JSONVALUE:
                        {
                            sbFieldName.Append(strings.MetaDataJSONVALUEString);
                            try
                            {
                                Field objField = objSelectValue;
                                // The empty catch below means a failed lookup, such as a null
                                // FieldSettingsList, leaves the label already written instead of
                                // stopping the call.
                                int nIndex = FieldSettingsList.FindIndex(p => p.m_strFieldID == objField.m_strRefJSONPARSINGFieldID);
                                if (nIndex >= 0)
                                {
                                    sbFieldName.Append(strings.MetaDataJSONVALUEString + " - <" + FieldSettingsList[nIndex].m_strFieldName + ">");
                                }
                            }
                            catch
                            {
                            }
                            break;
                        }
                    // Unlisted field types are shown as manual entry fields rather than left
                    // blank.
                    default:
                        sbFieldName.Append(strings.StrManualEntryString);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The log text names GetFieldTypeName and reports only the exception message.
                LoggerPSC.Default.Error(string.Format("Failed to GetFieldTypeName.ErrorCode:{0}", ex.Message));
            }

            // Returns the text built so far, which is empty only when the failure happened before
            // any append.
            return sbFieldName.ToString();
        }

        /// <summary>
        /// F655ビューア：プロファイルで使用するフィールド
        /// フィールドタイプ名称の取得（XML作成用）
        /// </summary>
        /// <param name="objSelectValue">フィールド情報</param>
        /// <param name="FieldSettingsList">フィールド情報リスト</param>
        /// <param name="strings">文字列日本語情報</param>
        /// <returns>フィールドタイプ</returns>
        public static string GetFieldTypeNameForXMLIndex(Field objSelectValue, List<Field> FieldSettingsList, ProcStrings strings)
        {
            // Starts empty, so a failure before any assignment (such as a null objSelectValue)
            // returns an empty string after logging.
            string strFieldName = string.Empty;

            try
            {
                // Same case structure as GetFieldTypeName, but each label is fixed English text or
                // a CommonFunc constant, so the XML index gives the same text whatever the display
                // language.
                switch (objSelectValue.m_FieldType)
                {
                    case DocumentTypeBean.FIELD_TYPE.MANUAL_ENTRY:
                        {
                            // Fixed text per type keeps XML index values independent of
                            // ProcStrings.
                            strFieldName = "Manual Entry";
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.BARCODE:
                        {
                            strFieldName = "Barcode";
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.OCR:
                        {
                            strFieldName = "Zonal OCR";
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.SYSTEM:
                        try
                        {
                            // Fixed prefix with " - " in place of the separator constant; a system
                            // value type with no case below leaves "System - " as the whole label.
                            strFieldName = "System - ";
                            switch (objSelectValue.m_SystemValueType)
                            {
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME:
                                    {
                                        strFieldName += PROFILE_NAME;
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.BATCH_NAME:
                                    {
                                        strFieldName += CommonFunc.BATCH_NAME;
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.ORIGINAL_FILE_NAME:
                                    {
                                        strFieldName += "Original File Name";
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.USER_NAME:
                                    {
                                        strFieldName += USER_NAME;
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.STATION_NAME:
                                    {
                                        strFieldName += STATION_NAME;
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.DOCUMENT_NUMBER:
                                    {
                                        strFieldName += CommonFunc.DOCUMENT_COUNTER;
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.PAGE_NUMBER:
                                    {
                                        strFieldName += CommonFunc.PAGE_COUNTER;
                                        break;
                                    }
                                // The environment variable name is appended after " - ", as in the
                                // localized label but with fixed text.
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.ENVIRONMENT_VALUE:
                                    {
                                        strFieldName += "Environment Value - ";
                                        strFieldName += objSelectValue.m_strSystemEnvironmentValue;
                                        break;
                                    }
                                // Uses "Scan Date - " as the prefix; an unlisted date format
                                // leaves the label ending with " - ".
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.DATE:
                                    {
                                        strFieldName += "Scan Date - ";
                                        if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.SYSFORMAT)
                                        {
                                            strFieldName += "System format";
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYYYMMDD)
                                        {
                                            strFieldName += CommonFunc.YYYY_MM_DD;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.MMDDYYYY)
                                        {
                                            strFieldName += CommonFunc.MM_DD_YYYY;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.DDMMYYYY)
                                        {
                                            strFieldName += CommonFunc.DD_MM_YYYY;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.DD)
                                        {
                                            strFieldName += CommonFunc.DD;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.MM)
                                        {
                                            strFieldName += CommonFunc.MM;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YY)
                                        {
                                            strFieldName += CommonFunc.YY;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYYY)
                                        {
                                            strFieldName += CommonFunc.YYYY;
                                        }
                                        else if (objSelectValue.m_SystemDateFormat == DocumentTypeBean.FIELD_DATE_FORMAT.YYDDD)
                                        {
                                            strFieldName += CommonFunc.YYDDD;
                                        }
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.TIME:
                                    {
                                        strFieldName += CommonFunc.ScanTIME;
                                        break;
                                    }
                                case DocumentTypeBean.SYSTEM_VALUE_TYPE.OUTPUT_SIDE:
                                    {
                                        // The output side label comes from the CommonFunc constant
                                        // here rather than from ProcStrings.
                                        strFieldName += CommonFunc.OUTPUT_SIDE;
                                        break;
                                    }
                            }

                        }
                        catch (Exception)
                        {
                            // Overwrites any partial system text, so the XML index receives a
                            // whole fallback label.
                            strFieldName = "Manual Entry";
                        }
                        break;
                    case DocumentTypeBean.FIELD_TYPE.CHOICE_LIST:
                        {
                            strFieldName = "Choice List";
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP:
                        {
                            // Database lookups are labelled "Database Autofill", followed by the
                            // source field name, table and column joined with the separator
                            // constant.
                            strFieldName = "Database Autofill";
                            for (int i = 0; i < FieldSettingsList.Count; i++)
                            {
                                if (FieldSettingsList[i].m_strFieldID == objSelectValue.m_bIsUsingDatabaseLookupFromOtherFieldID)
                                {
                                    strFieldName += (RULE_ITEM_FLAG_PARA + FieldSettingsList[i].m_strFieldName);
                                }
                            }
                            strFieldName += (RULE_ITEM_FLAG_PARA
                                               + objSelectValue.m_bIsUsingDatabaseLookupFromOtherFieldTableName
                                               + RULE_ITEM_FLAG_PARA
                                               + objSelectValue.m_bIsUsingDatabaseLookupFromOtherFieldFieldName);
                            break;
                        }

                    case DocumentTypeBean.FIELD_TYPE.COMBINATION:
                        {
                            // Reset so that the first combination entry can be detected by the
                            // empty-string test below.
                            strFieldName = string.Empty;

                            try
                            {
                                Field objField = objSelectValue;

                                for (int j = 0; j < objField.m_strCombinationMetaDataIDList.Count; j++)
                                {
                                    string strSplitFieldName = string.Empty;
                                    
                                    for (int i = 0; i < FieldSettingsList.Count; i++)
                                    {
                                        if (FieldSettingsList[i].m_strFieldID == objField.m_strCombinationMetaDataIDList[j])
                                        {
                                            strSplitFieldName = FieldSettingsList[i].m_strFieldName;
                                        }
                                    }

                                    // The first entry gets the "Combination - " prefix and later
                                    // ones only "<name>"; for example, fields A and B give
                                    // "Combination - <A><B>".
                                    if (strFieldName == string.Empty)
                                    {
                                        strFieldName = "Combination - <" + strSplitFieldName + ">";
                                    }
                                    else
                                    {
                                        strFieldName += "<" + strSplitFieldName + ">";
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LoggerPSC.Default.Error(string.Format("SetFieldCombination.Error:{0}", ex.Message));
                            }

                            // An empty ID list, or a failure before the first entry, falls back to
                            // the bare "Combination" label.
                            if (strFieldName == string.Empty)
                            {
                                strFieldName = "Combination";
                            }
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.SPLIT:
                        {
                            // Here the found reference replaces the plain label instead of
                            // appending to it, giving "Split - <name>", and "Split" alone when the
                            // ID is not found.
                            strFieldName = "Split";
                            try
                            {
                                Field objField = objSelectValue;
                                int nIndex = FieldSettingsList.FindIndex(p => p.m_strFieldID == objField.m_strRefSplitFieldID);
                                if (nIndex >= 0)
                                {
                                    // The name comes from the first field whose ID matches, as
                                    // FindIndex stops at the first hit.
                                    strFieldName = "Split - <" + FieldSettingsList[nIndex].m_strFieldName + ">";
                                }
                            }
                            catch
                            {
                            }
                            break;
                        }
                    case DocumentTypeBean.FIELD_TYPE.JSONPARSING:
                        {
                            strFieldName = "JSON Parsing";
                            break;
                        }

                    case DocumentTypeBean.FIELD_TYPE.JSONVALUE:
                        {
                            strFieldName = "JSON Value";
                            try
                            {
                                Field objField = objSelectValue;
                                int nIndex = FieldSettingsList.FindIndex(p => p.m_strFieldID == objField.m_strRefJSONPARSINGFieldID);
                                if (nIndex >= 0)
                                {
                                    // Replaces the plain label, giving "JSON Value - <name>" when
                                    // the referenced JSON parsing field exists.
                                    strFieldName = "JSON Value - <" + FieldSettingsList[nIndex].m_strFieldName + ">";
                                }
                            }
                            catch
                            {
                            }
                            break;
                        }
                    default:
                        // Unknown field types are indexed as "Manual Entry", matching the fallback
                        // of the localized variant.
                        strFieldName = "Manual Entry";
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs with the same message text as GetFieldTypeName, so log lines from the two
                // methods look the same.
                LoggerPSC.Default.Error(string.Format("Failed to GetFieldTypeName.ErrorCode:{0}", ex.Message));
            }

            // The label text as built; an empty string only when an exception came before any
            // assignment.
            return strFieldName;
        }

        /// <summary>
        /// Choice List用のStringの取得
        /// </summary>
        /// <param name="strChoice">Choice Listの文字列</param>
        /// <returns>Choice Listの文字列リスト</returns>
        public static List<string> GetChoiceStringList(string strChoice)
        {
            // Always returns a list: empty on failure, otherwise one entry per line of the choice
            // text.
            List<string> rtnString = new List<string>();

            try
            {
                // CRLF breaks are turned into '@' and then split on '@', so a literal '@' also
                // starts a new entry and a lone "\n" does not. Example: "A\r\nB@C\r\n" gives "A",
                // "B", "C" and a last empty entry.
                string[] strSplitText = strChoice.Replace("\r\n", "@").Split('@');
                foreach (string text in strSplitText)
                {
                    rtnString.Add(text);
                }

            }
            catch (Exception ex)
            {
                // A null strChoice throws in Replace and lands here, so the caller gets an empty
                // list rather than an exception.
                LoggerPSC.Default.Error(ex.Message);
            }
            // Empty entries, from blank lines or a trailing break, are kept as they are.
            return rtnString;
        }

        /// <summary>
        /// QRコード,AzetecCode バージョンのチェック
        /// </summary>
        /// <param name="str2DBarCodeIssue">発行バージョン</param>
        /// <param name="iStationType">ステーションタイプ</param>
        /// <returns>true/false</returns>
        public static bool Check2DBarCodeIssue(string str2DBarCodeIssue, int iStationType)
        {
            // Any parse failure, including a null version string or a non-numeric major part, is
            // caught below and treated as unsupported.
            try
            {
                // Statioタイプがsendermodeならば条件判断しない
                if ((int)Constants.STATION_TYPE.SENDER == iStationType)
                {
                    // Sender stations are accepted whatever the version string holds, including
                    // null, because this return comes before the string is used.
                    return true;
                }

                // バーコードのバージョンが、11.xx以上なら有効、それ以外はfalse
                string[] arrayValues = str2DBarCodeIssue.Split('.');
                StringBuilder sbString = new StringBuilder();

                // The loop stops after index 1, so it runs at most twice and performs the same
                // major-version test both times.
                for (int i = 0; i < arrayValues.Count(); i++)
                {
                    // 上位2桁まで解析
                    if (i > 1) break;

                    // sbString collects up to the first two parts, but only arrayValues[0] takes
                    // part in the decision.
                    sbString.Append(arrayValues[i]);
                    
                    // Only the major part is compared with AZTECCODE_SUPPORTED_VERSION, so the
                    // minor part never changes the result. For "11.05" the check is 11, and for
                    // "9.5" it is 9.
                    if (Int32.Parse(arrayValues[0]) >= AZTECCODE_SUPPORTED_VERSION)
                    {
                        return true;
                    }
                }
                // Reached when the major version is parsed but is below
                // AZTECCODE_SUPPORTED_VERSION on every pass.
                return false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WaitForScanCancel.ErrorCode:{0}", ex.Message));
                // The log text names WaitForScanCancel, so entries from this check show up under
                // that name.
                return false;
            }
        }

        /// <summary>
        /// インストールディレクトリを取得する
        /// </summary>
        /// <returns>インストールパス</returns>
        public static string GetInstallationDirectory()
        {
            // The key name below is formed by appending ".exe" to this value under the App Paths
            // registry key.
            string strSubKey = "TELDANEX.AlnoRix.Capture.Lite";
            string strPath = "Path"; 
            string strPathSubKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\";            
            string strFilePath = string.Empty;

            try
            {
                Microsoft.Win32.RegistryKey localkey = Microsoft.Win32.Registry.LocalMachine;
                // Opened read-only; when the key is missing, OpenSubKey returns null and the next
                // line throws, which ends in the catch below.
                Microsoft.Win32.RegistryKey regKey = localkey.OpenSubKey(strPathSubKey + strSubKey + ".exe", false);
                // Reads the "Path" value under that key; a missing value makes GetValue return
                // null and the ToString call throw.
                object pathkey = regKey.GetValue(strPath);
                strFilePath = pathkey.ToString();

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetInstallationDirectory.ErrorCode:{0}", ex.Message));
            }

            // Empty string means the key or value could not be read; callers see no exception.
            return strFilePath;
        }
        
        /// <summary>
        /// Capture Serviceの設定ファイルから、StorageSeverAddressを読み込む
        /// </summary>
        /// <returns>StorageSeverAddress</returns>
        public static string LoadStorageSeverAddress()
        {
            //結果用文字列
            string strRetStorageSeverAddress = string.Empty;
            // The path is SettingFilesDirectory joined with the config file name as plain text, so
            // SettingFilesDirectory has to end with a separator for the result to point inside it.
            string strPath = SettingFilesDirectory + CommonFunc.CONFIGFILENAME;
            // A missing config file skips all reading and returns an empty string.
            if (File.Exists(strPath))
            {
                // Read attempts are limited to MAX_TRYTOREAD_XMLFILE_TIMES; a failed attempt moves
                // on to the next, and the first successful one ends the loop.
                for (int i = 0; i < MAX_TRYTOREAD_XMLFILE_TIMES; i++)
                {
                    try
                    {
                        // The 100 ms pause comes before every retry but not before the first
                        // attempt, so N attempts wait at most (N - 1) × 100 ms.
                        if (i > 0) System.Threading.Thread.Sleep(100);

                        XmlDocument docInputFile = new XmlDocument();
                        // With no resolver, the loader does not fetch external resources such as
                        // DTDs referenced by the config file.
                        docInputFile.XmlResolver = null;
                        docInputFile.Load(strPath);

                        //ノード名を取得
                        XmlNode itemName = docInputFile.SelectSingleNode(CONFIGFILENODE);
                        if (itemName != null)
                        {
                            foreach (XmlElement item in itemName.ChildNodes)
                            {
                                // Every child whose name attribute equals
                                // CONFIGFILE_WSHTTP_IPROFILE overwrites the result, so the last
                                // matching entry wins.
                                if (item.GetAttribute(CONFIGFILE_NAME).CompareTo(CONFIGFILE_WSHTTP_IPROFILE) == 0)
                                {
                                    strRetStorageSeverAddress = item.GetAttribute(CONFIGFILE_ADDRESS);
                                }
                            }
                        }

                        // A successful read, even one that found no matching node, reaches the
                        // break below and is not retried.
                        docInputFile = null;
                    }
                    catch (Exception ex)
                    {
                        LoggerPSC.Default.Error(string.Format("LoadStorageSeverAddress TELDANEX.AlnoRix.Capture.exe.config.Error:{0}", ex.Message));
                        // The error is logged and the next attempt begins; after the last failed
                        // attempt the loop ends and the address stays empty.
                        continue;
                    }
                    // Only reached after a successful load, so later attempts are skipped.
                    break;
                }
                
                //Local情報を除く
                if (!string.IsNullOrEmpty(strRetStorageSeverAddress))
                {
                    // Replace removes every occurrence of the two constants anywhere in the
                    // address, not just at its ends, leaving the part between them.
                    strRetStorageSeverAddress = strRetStorageSeverAddress.Replace(CONFIGFILE_HTTP, "");
                    strRetStorageSeverAddress = strRetStorageSeverAddress.Replace(CONFIGFILE_PROFILESERVICE, "");
                }
            }
            // Empty when the file is absent, every attempt failed or no matching entry exists.
            return strRetStorageSeverAddress;
        }
        /// <summary>
        /// ディスクの空き容量取得
        /// </summary>
        /// <param name="strDirName">ディスクドットウィンドウズ</param>
        /// <returns>ディスクの空き容量</returns>
        /// 
        public static long GetDiskFreeSpace(string strDirName)
        {
            // MethodBase.GetCurrentMethod puts the method signature into the start and end debug
            // lines.
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                //フォルダからドライブ情報を取得
                String pathRoot = System.IO.Path.GetPathRoot(strDirName);
                // GetPathRoot reduces the directory to its root (for example "C:\data\scan"
                // becomes "C:\"), and DriveInfo reports on that drive.
                DriveInfo drive = new System.IO.DriveInfo(pathRoot);

                // プロパティ利用
                return drive.AvailableFreeSpace;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetDiskFreeSpace.Error:{0}", ex.Message));
                // On failure the method returns 1 byte rather than 0 or a negative value, so a
                // caller cannot tell this from a drive with 1 byte free.
                return 1;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:END", MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// ディスクの空き容量チェック
        /// </summary>
        /// <param name="strDirName">チェックするディレクトリ</param>
        /// <returns>ディスクの空き容量のチェック結果</returns>
        public static bool CheckDiskFreeSpace(string strDirName)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            try
            {
                // Read before the root is checked, so a failed read has already been turned into 1
                // by the time the comparison below runs.
                long nFreeBytesAvailable = CommonFunc.GetDiskFreeSpace(strDirName);

                //フォルダからドライブ情報を取得
                String pathRoot = System.IO.Path.GetPathRoot(strDirName);

                //GetPathRootで取得した情報にUNCが混ざるので省く
                if (!(pathRoot.StartsWith(@"\\")))
                {
                    //勝手ながら、ドライブ判定を行う
                    new System.IO.DriveInfo(pathRoot);

                    // Free space equal to MIN_LIMIT_DISK_SPACE already fails, as the test is >=;
                    // the 1 returned by a failed read fails whenever the limit is at least 1.
                    if (MIN_LIMIT_DISK_SPACE >= nFreeBytesAvailable)
                    {
                        LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckDiskFreeSpace.Error:{0}", ex.Message));
                // Any exception, such as a null path leaving pathRoot null or a root DriveInfo
                // rejects, reports insufficient space.
                return false;
            }

            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            // Reached when there is enough space or the root is a UNC path; UNC roots skip the
            // comparison, so network paths pass whatever free space was reported.
            return true;
        }
        #endregion
    }
    
}
