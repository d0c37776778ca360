/*
 * Builds batch names from configured rules, makes job IDs from GUID text, and fits each output
 * stream's file format and compression to the pixel types that stream carries.
 * UpdateDefaultFileFormatAndCompressionType walks the release settings. It takes per-stream
 * defaults from GetEachSharpFileFormatAndCompressionType, then SetFileFormatAndCommpressionType
 * checks the stored format against GetCompressionList and against PDF/PDF-A use in lower-numbered
 * streams, rewriting the DocumentTypeBean in place. Streams are handled in index order, so each
 * one sees the already adjusted formats of the streams before it. CreateBatchName concatenates
 * rule tokens and logs any failure, returning partial or empty text instead of throwing.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class CommonFunc
    {
        /// <summary>
        /// Returns the compressions allowed for a format and pixel-type pair, in a fixed order
        /// whose first entry callers use as the last-resort fallback. Pixel types other than
        /// COLOR24, GRAY8 and BIN match no case, so they give an empty list. For example, GRAY8
        /// with TIFF gives NONE, LZW, PACKBITS, JPEG.
        /// </summary>
        public static List<DocumentTypeBean.COMPRESSION_TYPE> GetCompressionList(FILE_FORMAT fileFormat, PIXEL_TYPE_KIND pixelType, bool MultiColor)
        {
            List<DocumentTypeBean.COMPRESSION_TYPE> list = new List<DocumentTypeBean.COMPRESSION_TYPE>();
            // When one stream mixes colour depths, only the software-chosen compression is
            // offered, whatever the format or pixel type.
            if (MultiColor)
            {
                list.Add(DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED);
            }
            else
            {
                PIXEL_TYPE_KIND pixelTypeKind = pixelType;
                switch (pixelTypeKind)
                {
                    // For 24-bit colour, any format not tested by name, including PDF_A and the
                    // single-page PDF kinds, ends in the final else and is offered JPEG only.
                    case PIXEL_TYPE_KIND.COLOR24:
                        if (fileFormat == FILE_FORMAT.PDF)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                        }
                        else if (fileFormat == FILE_FORMAT.TIFF || fileFormat == FILE_FORMAT.MULTIPAGE_TIFF)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.PACKBITS);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG);
                        }
                        else if (fileFormat == FILE_FORMAT.JPEG)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG);
                        }
                        else if (fileFormat == FILE_FORMAT.JPEG2000)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG2000);
                        }
                        else
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG);
                        }
                        break;
                    // Gray has no JPEG2000 branch, so JPEG2000 and every other untested format
                    // fall to the JPEG-only else.
                    case PIXEL_TYPE_KIND.GRAY8:
                        if (fileFormat == FILE_FORMAT.PDF)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                        }
                        else if (fileFormat == FILE_FORMAT.TIFF || fileFormat == FILE_FORMAT.MULTIPAGE_TIFF)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.LZW);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.PACKBITS);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG);
                        }
                        else
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.JPEG);
                        }
                        break;
                    // For binary images, TIFF offers the widest set. Any format other than PDF and
                    // TIFF is limited to G4.
                    case PIXEL_TYPE_KIND.BIN:
                        if (fileFormat == FILE_FORMAT.PDF)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                        }
                        else if (fileFormat == FILE_FORMAT.TIFF || fileFormat == FILE_FORMAT.MULTIPAGE_TIFF)
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.NONE);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.G4);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.G3_2D);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.LZW);
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.PACKBITS);
                        }
                        else
                        {
                            list.Add(DocumentTypeBean.COMPRESSION_TYPE.G4);
                        }
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// An empty path is returned as is. Otherwise IsFindUserOutputFolderPath searches it for
        /// the "%ALL_USER_DOCUMENT" token. On a match, the helper's resolved text in strTemp is
        /// returned; otherwise the input comes back unchanged.
        /// </summary>
        public static string GetUserOutputFolderPath(string strFolderPath)
        {
            string strTemp = string.Empty;
            string strOutputFolderPath = strFolderPath;

            if ((strOutputFolderPath != string.Empty) && IsFindUserOutputFolderPath(strOutputFolderPath, "%ALL_USER_DOCUMENT", 46, ref strTemp))
            {
                return strTemp;
            }

            return strOutputFolderPath;
        }

        /// <summary>
        /// Same pattern as GetUserOutputFolderPath, but the lookup goes through
        /// IsFindUserOutputFolderName, so the result is that helper's name text on a match.
        /// </summary>
        public static string GetUserOutputFolderName(string strFolderPath)
        {
            string strTemp = string.Empty;
            string strOutputFolderPath = strFolderPath;

            if ((strOutputFolderPath != string.Empty) && IsFindUserOutputFolderName(strOutputFolderPath, "%ALL_USER_DOCUMENT", 46, ref strTemp))
            {
                return strTemp;
            }

            return strOutputFolderPath;
        }
        /// <summary>
        /// The settings argument is not read; every job ID is a fresh 33-character value from
        /// GetNewId.
        /// </summary>
        public static string CreateJobID(PSCReadOnlySettings readonlySettings)
        {
            return GetNewId(33);
        }

        /// <summary>
        /// Builds an ID of the requested length from hyphen-free GUID text, which is 32 hex
        /// characters. If more is needed, it recurses and appends another GUID cut to the missing
        /// count. For 33, it appends one character from a second GUID. If less is needed, it keeps
        /// only the first characters: 16 keeps the first 16. A length of 0 gives an empty string,
        /// and a negative length makes Remove throw.
        /// </summary>
        public static string GetNewId(int length)
        {
            var guid = System.Guid.NewGuid().ToString();

            //ハイフンを削除
            guid = guid.Replace("-", "");

            //指定文字数が同じなら
            if (guid.Length == length)
            {
                return guid;
            }
            else if (guid.Length < length)
            {
                //足りない分を補う
                guid += GetNewId(length - guid.Length);
            }
            else
            {
                //指定文字数の分で切って返却
                guid = guid.Remove(length);
            }

            return guid;
        }

        /// <summary>
        /// Draws IDs until one differs from oldJobId. A null or differently sized old ID never
        /// matches, so the first draw is returned. With 33 random hex characters, a repeat is
        /// practically never drawn, so the loop body rarely runs.
        /// </summary>
        public static string CreateJobID(string oldJobId, PSCReadOnlySettings readonlySettings)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strNewJobID = CreateJobID(readonlySettings);
            while (strNewJobID == oldJobId)
            {
                strNewJobID = CreateJobID(readonlySettings);
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return strNewJobID;
        }

        /// <summary>
        /// Returns the batch start value zero-padded to BatchMinDigit digits. For example, a
        /// minimum of 5 with value 42 gives "00042". A longer value is not truncated. A start value
        /// of -1 means no counter and gives an empty string.
        /// </summary>
        private static string GetBatchCounter(BatchNameSchema schema)
        {
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));
            string strBarcodeDisplay = string.Empty;

            try
            {
                if (schema.BatchStartValue != -1)
                {
                    // The braces are passed as arguments so the result is the format
                    // "{0:D<digits>}" without needing escaped braces in a literal. If formatting
                    // later throws, the catch logs it and the empty string is returned.
                    string strFormat = string.Format("{0}0:D{1}{2}", "{", schema.BatchMinDigit, "}"); ;

                    strBarcodeDisplay = String.Format(strFormat, schema.BatchStartValue);
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CheckPageOrDocumentCount.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("ScanEditableNameschemaViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return strBarcodeDisplay;
        }

        /// <summary>
        /// Concatenates one piece per parsed rule in rule order. If the rules cannot be parsed, the
        /// name is empty. An exception from any token, such as a rule whose value list is empty
        /// when index 0 is read, stops the loop, and whatever was built before it is returned.
        /// </summary>
        public static string CreateBatchName(TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.DocumentTypeBean documentTypeBean, bool bIsFromScan = false)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:Start", MethodBase.GetCurrentMethod()));

            var ret = new StringBuilder();
            try
            {
                bool result = false;
                // The clock is read once so that every date token in one name describes the same
                // instant. The time token is the exception: GetTimeString reads the clock again.
                System.DateTime currentTime = DateTime.Now;
                List<BatchNameObject> rulesValueList = GetBatchNameRulesValues(documentTypeBean.BatchNameSettings.BatchName, ref result);
                if (result)
                {
                    foreach (BatchNameObject bean in rulesValueList)
                    {
                        switch (bean.rulesType)
                        {
                            case BATCHNAME_TYPE.PROFILE_NAME:
                                ret.Append(documentTypeBean.m_strDocumentTypeName);
                                break;
                            case BATCHNAME_TYPE.USER_NAME:
                                ret.Append(Environment.UserName);
                                break;
                            case BATCHNAME_TYPE.STATION_NAME:
                                ret.Append(Environment.MachineName);
                                break;
                            case BATCHNAME_TYPE.BATCH_COUNTER:
                                ret.Append(GetBatchCounter(documentTypeBean.BatchNameSettings));
                                break;
                            case BATCHNAME_TYPE.SYSTEM_FORMAT:
                                // The short date form follows the current culture, so the same
                                // moment can produce different text on machines with different
                                // regional settings.
                                ret.Append(currentTime.ToShortDateString());
                                break;
                            // The rule's first value must equal "Creation Date - " plus one of
                            // three pattern strings exactly. A value that matches none of them
                            // appends nothing for this token.
                            case BATCHNAME_TYPE.DATE_YYYYMMDD:
                                if (((string)bean.rulesValueList[0]) == "Creation Date - " + YYYY_MM_DD)
                                {
                                    ret.Append(currentTime.ToString(YYYY_MM_DD));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + string.Format(DATE_STRING_YYYY_MM_DD, "-"))
                                {
                                    ret.Append(currentTime.ToString(string.Format(DATE_STRING_YYYY_MM_DD, "-")));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + string.Format(DATE_STRING_YYYY_MM_DD, "_"))
                                {
                                    ret.Append(currentTime.ToString(string.Format(DATE_STRING_YYYY_MM_DD, "_")));
                                }
                                break;
                            // Same three-way exact match as the year-first case, here for
                            // month-first patterns. Unmatched values add nothing.
                            case BATCHNAME_TYPE.DATE_MMDDYYYY:
                                if (((string)bean.rulesValueList[0]) == "Creation Date - " + MM_DD_YYYY)
                                {
                                    ret.Append(currentTime.ToString(MM_DD_YYYY));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + string.Format(DATE_STRING_MM_DD_YYYY, "-"))
                                {
                                    ret.Append(currentTime.ToString(string.Format(DATE_STRING_MM_DD_YYYY, "-")));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + string.Format(DATE_STRING_MM_DD_YYYY, "_"))
                                {
                                    ret.Append(currentTime.ToString(string.Format(DATE_STRING_MM_DD_YYYY, "_")));
                                }
                                break;
                            // Same three-way exact match for day-first patterns. Unmatched values
                            // add nothing.
                            case BATCHNAME_TYPE.DATE_DDMMYYYY:
                                if (((string)bean.rulesValueList[0]) == "Creation Date - " + DD_MM_YYYY)
                                {
                                    ret.Append(currentTime.ToString(DD_MM_YYYY));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + string.Format(DATE_STRING_DD_MM_YYYY, "-"))
                                {
                                    ret.Append(currentTime.ToString(string.Format(DATE_STRING_DD_MM_YYYY, "-")));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + string.Format(DATE_STRING_DD_MM_YYYY, "_"))
                                {
                                    ret.Append(currentTime.ToString(string.Format(DATE_STRING_DD_MM_YYYY, "_")));
                                }
                                break;
                            // The single-component tokens use a fixed format and do not read the
                            // rule's value list.
                            case BATCHNAME_TYPE.DATE_DD:
                                ret.Append(currentTime.ToString(DATE_STRING_DD));
                                break;
                            case BATCHNAME_TYPE.DATE_MM:
                                ret.Append(currentTime.ToString(MM));
                                break;
                            case BATCHNAME_TYPE.DATE_YY:
                                // The constant is lowercased before use as a .NET format string,
                                // where the year specifier is the lowercase y.
                                ret.Append(currentTime.ToString(YY.ToLower()));
                                break;
                            case BATCHNAME_TYPE.DATE_YYYY:
                                ret.Append(currentTime.ToString(DATE_STRING_YYYY));
                                break;
                            // The Julian form is the two-digit year followed by the day of the
                            // year padded to three digits. Day 36 becomes "036". The three
                            // variants differ only in having no separator, "-" or "_" before the
                            // day.
                            case BATCHNAME_TYPE.DATE_YYDDD:
                                if (((string)bean.rulesValueList[0]) == "Creation Date - " + YYDDD)
                                {
                                    ret.Append(currentTime.ToString(YY.ToLower()) + string.Format("{0:D3}", currentTime.DayOfYear));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + "YY-DDD (Julian Date)")
                                {
                                    ret.Append(currentTime.ToString(YY.ToLower()) + "-" + string.Format("{0:D3}", currentTime.DayOfYear));
                                }
                                else if (((string)bean.rulesValueList[0]) == "Creation Date - " + "YY_DDD (Julian Date)")
                                {
                                    ret.Append(currentTime.ToString(YY.ToLower()) + "_" + string.Format("{0:D3}", currentTime.DayOfYear));
                                }
                                break;
                            // The rule's first value chooses the time pattern. An unrecognised
                            // pattern gives an empty string, so nothing is added.
                            case BATCHNAME_TYPE.BATCH_CREATE_TIME:
                                ret.Append(GetTimeString((string)bean.rulesValueList[0]));
                                break;
                            // Outside a scan, the separator value is not known yet, so a literal
                            // placeholder is written. During a scan this token adds nothing here.
                            case BATCHNAME_TYPE.BATCH_SEPARATOR_VALUE:
                                if (!bIsFromScan)
                                {
                                    ret.Append("<Batch Separator Value>");
                                }
                                break;
                            // Literal text from the rule is appended as is.
                            case BATCHNAME_TYPE.STRING:
                                ret.Append((string)bean.rulesValueList[0]);
                                break;
                            // Rule types not listed above contribute nothing to the name.
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CreateBatchName.ErrorCode:{0}", ex.Message));
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs {0}:End", MethodBase.GetCurrentMethod()));
            return ret.ToString();
        }

        /// <summary>
        /// Rewrites the stored output format and compression of each stream in documentTypeBean so
        /// they fit the pixel types that stream receives. The indexes 0, 1 and 2 pick the mono,
        /// gray and colour flags from each stream's bool list in eachSharpPixel.
        /// </summary>
        public static void UpdateDefaultFileFormatAndCompressionType(ref DocumentTypeBean documentTypeBean)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            int MONO_INDEX = 0;
            int GRAY_INDEX = 1;
            int COLOR_INDEX = 2;
            ReleaseSettingsInfo releaseSettingsInfo = documentTypeBean.ReleaseSettingsInfo;
            List<PixelTypeInfo> releaseSettingsInfoList = releaseSettingsInfo.ReleaseSettingsInfoList;
            SWITCH_BY_CODE_SHEET_MODE switchByCodeSheetMode = GetSwitchByCodeSheetMode(releaseSettingsInfo, documentTypeBean.m_SwitchByCodeSheetMode);
            Dictionary<SHARP_TYPE, List<bool>> eachSharpPixel = GetEachSharpPixel(releaseSettingsInfoList, switchByCodeSheetMode);
            for (int count = 0; count < releaseSettingsInfoList.Count; count++)
            {
                FILE_FORMAT defaultFileFormat = FILE_FORMAT.MULTIPAGE_TIFF;
                COMPRESSION_TYPE defaultCompressionType = COMPRESSION_TYPE.G4;
                // Auto colour detection, paper-length judging or switching turned off reduce the
                // work to SHARP1 alone, with TIFF and software-chosen compression as defaults and
                // no PDF conflict check. The loop then moves to the next entry. With switching
                // off, every entry repeats this same SHARP1 step.
                if (releaseSettingsInfoList[count].PixcelTypeKind == PIXEL_TYPE_KIND.AUTOCOLOR_DETECT ||
                    releaseSettingsInfoList[count].PixcelTypeKind == PIXEL_TYPE_KIND.PAPER_LENGTH_JUDGE ||
                    switchByCodeSheetMode == SWITCH_BY_CODE_SHEET_MODE.OFF)
                {
                    defaultFileFormat = FILE_FORMAT.TIFF;
                    defaultCompressionType = COMPRESSION_TYPE.SOFTWARE_DETERMINED;
                    SetFileFormatAndCommpressionType(SHARP_TYPE.SHARP1, ref documentTypeBean, defaultFileFormat, defaultCompressionType, eachSharpPixel[SHARP_TYPE.SHARP1], false, false);
                    continue;
                }

                bool existPDF = false;
                bool existPDFA = false;
                // The loop index is cast to SHARP_TYPE, so stream i must map to enum value i.
                // eachSharpPixel must also hold a key for every index; a missing key throws
                // KeyNotFoundException, which is not caught here.
                for (int sharpCount = 0; sharpCount < releaseSettingsInfoList[count].OutPutFileInfoList.Count; sharpCount++)
                {
                    SHARP_TYPE sharpType = (SHARP_TYPE)sharpCount;
                    // Per-stream defaults are derived from that stream's own mono, gray and colour
                    // flags, overwriting both default variables on every pass.
                    GetEachSharpFileFormatAndCompressionType(eachSharpPixel[sharpType][MONO_INDEX], eachSharpPixel[sharpType][GRAY_INDEX],
                        eachSharpPixel[sharpType][COLOR_INDEX], ref defaultFileFormat, ref defaultCompressionType);

                    // Stream 0 has no earlier stream, so its PDF flags stay false. Later streams
                    // get fresh flags from the out parameters on each pass.
                    if (sharpCount > 0)
                    {
                        // Streams below sharpCount have already been rewritten in this pass, so a
                        // choice made early carries forward. If stream 0 is PDF and stream 1 is
                        // set to PDF_A, stream 1 is flipped to PDF.
                        IsExistPDFOrPDFA(documentTypeBean, sharpCount, out existPDF, out existPDFA);
                    }

                    SetFileFormatAndCommpressionType(sharpType, ref documentTypeBean, defaultFileFormat, defaultCompressionType, eachSharpPixel[sharpType], existPDF, existPDFA);
                }
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Keeps the stored format if it supports the stream's pixel type. It flips between PDF and
        /// PDF/A only to match earlier streams. Compression is kept if allowed, else the default if
        /// allowed, else the first allowed entry. Example: GRAY8 stored as TIFF with G4. The
        /// allowed list is NONE, LZW, PACKBITS, JPEG, so G4 is rejected and the gray-only default
        /// JPEG is set.
        /// </summary>
        private static void SetFileFormatAndCommpressionType(SHARP_TYPE sharpType, ref DocumentTypeBean documentTypeBean,
            FILE_FORMAT defaultFileFormat, COMPRESSION_TYPE defaultCompressionType, List<bool> colorLst, bool existPDF, bool existPDFA)
        {
            bool isMultiColorInSameSharp = IsMultiColorInSameSharp(colorLst);
            FILE_FORMAT outputFileType = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_OutputFileType;
            COMPRESSION_TYPE compressionType = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_CompressionType;
            PIXEL_TYPE_KIND pixelTypeKind = GetPixelTypeKind(colorLst);
            if (IsSupportedPixelTypeKind(pixelTypeKind, outputFileType, isMultiColorInSameSharp))
            {
                bool isConflict = IsConflictWithOtherStream(existPDF, existPDFA, outputFileType);
                if (isConflict)
                {
                    FixConflictFileFormat(ref outputFileType);
                    documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_OutputFileType = outputFileType;
                }
                // The list is built after any flip, and a flip can change it. A COLOR24 stream
                // stored as PDF with NONE, following a PDF_A stream, becomes PDF_A. PDF_A offers
                // only JPEG, so NONE is replaced by the colour default JPEG.
                List<COMPRESSION_TYPE> compressionList = GetCompressionList(outputFileType, pixelTypeKind, isMultiColorInSameSharp);
                if (!compressionList.Contains(compressionType))
                {
                    if (compressionList.Contains(defaultCompressionType))
                    {
                        documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_CompressionType = defaultCompressionType;
                    }
                    else
                    {
                        documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_CompressionType = compressionList[0];
                    }
                }
            }
            else
            {
                // When the stored format cannot carry the pixel type, both format and compression
                // are replaced by the defaults. The default format still goes through the
                // PDF/PDF-A conflict flip first.
                bool isConflict = IsConflictWithOtherStream(existPDF, existPDFA, defaultFileFormat);
                if (isConflict)
                {
                    FixConflictFileFormat(ref defaultFileFormat);
                }
                documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_OutputFileType = defaultFileFormat;
                documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[(int)sharpType].m_CompressionType = defaultCompressionType;
            }
        }

        /// <summary>
        /// Decision table. Binary only gives TIFF with G4. Binary with gray or colour, or gray with
        /// colour, gives TIFF with software-chosen compression. Gray only, colour only, or no flag
        /// set gives JPEG with JPEG. Every branch assigns both outputs.
        /// </summary>
        private static void GetEachSharpFileFormatAndCompressionType(bool isBin, bool isGray, bool isColor,
            ref FILE_FORMAT fileFormat, ref COMPRESSION_TYPE compressionType)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            if (isBin)
            {
                if (isGray || isColor)
                {
                    fileFormat = FILE_FORMAT.TIFF;
                    compressionType = COMPRESSION_TYPE.SOFTWARE_DETERMINED;
                }
                else
                {
                    fileFormat = FILE_FORMAT.TIFF;
                    compressionType = COMPRESSION_TYPE.G4;
                }
            }
            else
            {
                if (isGray && isColor)
                {
                    fileFormat = FILE_FORMAT.TIFF;
                    compressionType = COMPRESSION_TYPE.SOFTWARE_DETERMINED;
                }
                else
                {

                    fileFormat = FILE_FORMAT.JPEG;
                    compressionType = COMPRESSION_TYPE.JPEG;
                }
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Scans streams 0 to count-1 and reports whether any uses a PDF-family format and whether
        /// any uses a PDF/A-family format. Both flags can be true. A count of 0 leaves both false.
        /// </summary>
        private static void IsExistPDFOrPDFA(DocumentTypeBean documentTypeBean, int count, out bool existPDF, out bool existPDFA)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            existPDF = false;
            existPDFA = false;
            for (int i = 0; i < count; i++)
            {
                FILE_FORMAT outputFileType = documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[i].m_OutputFileType;
                if (outputFileType == FILE_FORMAT.PDF || outputFileType == FILE_FORMAT.SINGLEPAGE_PDF)
                {
                    existPDF = true;
                }
                else if (outputFileType == FILE_FORMAT.PDF_A || outputFileType == FILE_FORMAT.SINGLEPAGE_PDF_A)
                {
                    existPDFA = true;
                }
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Reports a conflict when the PDF and PDF/A families would coexist. That happens when
        /// earlier streams already mix them, or when earlier streams use one family and fileFormat
        /// belongs to the other. A non-PDF fileFormat is a conflict only when earlier streams are
        /// already mixed.
        /// </summary>
        private static bool IsConflictWithOtherStream(bool existPDF, bool existPDFA, FILE_FORMAT fileFormat)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));

            bool isExistPDF = false;
            bool isExistPDFA = false;
            bool isConflict = false;

            IsExistPDFOrPDFA(fileFormat, out isExistPDF, out isExistPDFA);

            if (existPDF && existPDFA || isExistPDF && isExistPDFA || existPDF && isExistPDFA || existPDFA && isExistPDF)
            {
                isConflict = true;
            }

            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
            return isConflict;
        }

        /// <summary>
        /// Swaps a format to the other PDF family while keeping it multi-page or single-page. A
        /// non-PDF format is left unchanged, so it passes through a flagged conflict as is.
        /// </summary>
        private static void FixConflictFileFormat(ref FILE_FORMAT fileFormat)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            switch (fileFormat)
            {
                case FILE_FORMAT.PDF:
                    fileFormat = FILE_FORMAT.PDF_A;
                    break;
                case FILE_FORMAT.PDF_A:
                    fileFormat = FILE_FORMAT.PDF;
                    break;
                case FILE_FORMAT.SINGLEPAGE_PDF:
                    fileFormat = FILE_FORMAT.SINGLEPAGE_PDF_A;
                    break;
                case FILE_FORMAT.SINGLEPAGE_PDF_A:
                    fileFormat = FILE_FORMAT.SINGLEPAGE_PDF;
                    break;
                default:
                    break;
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Classifies one format. Since the checks are chained with else, at most one flag is set.
        /// </summary>
        private static void IsExistPDFOrPDFA(FILE_FORMAT fileFormat, out bool existPDF, out bool existPDFA)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            existPDF = false;
            existPDFA = false;

            if (fileFormat == FILE_FORMAT.PDF || fileFormat == FILE_FORMAT.SINGLEPAGE_PDF)
            {
                existPDF = true;
            }
            else if (fileFormat == FILE_FORMAT.PDF_A || fileFormat == FILE_FORMAT.SINGLEPAGE_PDF_A)
            {
                existPDFA = true;
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        ///タイム文字列を取得します。
        /// </summary>
        ///<param name="strTime">生成対象のタイプ文字列（ HHmmss / HH-mm-ss / HH_mm_ss ）</param>
        ///<returns>タイム文字列</returns>
        private static string GetTimeString(string strTime)
        {
            // The clock is read here, separately from the caller's timestamp. A pattern matching
            // none of the three constants leaves the result empty.
            string strDateTime = string.Empty;
            DateTime nowDateTime = System.DateTime.Now;
            try
            {
                // The recognised constant itself is used as the format string. The dash and
                // underscore forms are built by inserting the separator into a shared pattern.
                if (strTime == HHMMSS)
                {
                    strDateTime = nowDateTime.ToString(HHMMSS);
                }
                else if (strTime == HH1MM1SS)
                {
                    strDateTime = nowDateTime.ToString(string.Format(DATE_STRING_HH_MM_SS, "-"));
                }
                else if (strTime == HH2MM2SS)
                {
                    strDateTime = nowDateTime.ToString(string.Format(DATE_STRING_HH_MM_SS, "_"));
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetTimeString.ErrorCode:{0}", ex.Message));
            }
            return strDateTime;
        }

        /// <summary>
        /// Strips every leading and trailing '&lt;' and '&gt;' and splits only at the first
        /// splitPattern, so the value keeps any later separators. For example, "&lt;Type:a:b&gt;"
        /// split on ':' gives type "Type" and value "a:b", both trimmed of whitespace. Text without
        /// the separator throws ArgumentException after the Start log is written and before the End
        /// log. A null srcString fails at Trim.
        /// </summary>
        public static void SplitValue(string srcString, char splitPattern, out string type, out string value)
        {
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs Start:{0}", MethodBase.GetCurrentMethod()));
            char[] trimChars = new char[] { '<', '>' };
            char[] separators = new char[] { splitPattern };
            string[] parts = srcString.Trim(trimChars).Split(separators, 2);
            if (parts.Length == 2)
            {
                type = parts[0].Trim();
                value = parts[1].Trim();
            }
            else
            {
                throw new ArgumentException();
            }
            LoggerPSC.Default.Debug(string.Format("CommonFunc.cs End:{0}", MethodBase.GetCurrentMethod()));
        }
    }
}
