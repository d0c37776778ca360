/*
 * Validates the option settings of one document type, one wizard area per public Check method, and
 * maintains the image file names that the separation and field settings point to. Each Check
 * method starts from true, shows at most one configuration error message through
 * ShowConfigErrorMessage, and returns false once a message has been shown. Each method logs any
 * exception and returns the result reached so far. The two private Get methods build parallel
 * index and extension lists in a fixed slot order that SetConfigDocumentProfileImg reads back.
 * SuspendConfigImage and its completion handler share the syncDlg field to wait for the scan
 * process.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.View.UIParts;
using TELDANEX.AlnoRix.Capture.View;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// Class for utilities. It is a class for returning values that use the value of the option setting of AlnoRix Capture.
    /// </summary>
    public partial class Utilities
    {
        /// <summary>
        /// Check Name Settings
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <param name="m_ConfigMode">m_ConfigMode</param>
        /// <returns>true：Success false：Failed</returns>
        public bool CheckNameSettings(DocumentTypeBean documentTypeBean,CommonFunc.CONFIG_MODE m_ConfigMode)
        {
            // Starts as success; each failing branch shows one message and sets this to false, so
            // the caller sees false only after the user has been told why.
            bool blChkResult = true;
            // If any step throws, the catch below only logs, and the method returns whatever this
            // flag holds at that point, which is still true if no message was shown yet.
            try
            {
                // Document type name isn't empty.
                if (string.IsNullOrEmpty(documentTypeBean.m_strDocumentTypeName) && blChkResult != false)
                {
                    // The document type name checks form one else-if chain, so at most one of
                    // these messages appears and the later checks are skipped once one fails. The
                    // order is empty, NG characters, name length, comment length, then Unicode.
                    this.ShowConfigErrorMessage("SX04022E", string.Empty);
                    blChkResult = false;
                }
                // Check whether it contains NG characters
                else if (!this.CheckNGCharRecter(documentTypeBean.m_strDocumentTypeName))
                {
                    // The second argument is a path built from localized captions ("document type
                    // wizard / name"), which tells the user which input the message refers to.
                    this.ShowConfigErrorMessage("SX04018E", TELDANEX.AlnoRix.Capture.Properties.Strings.ButtonWizardDocType + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.LabelDocTypeName);
                    blChkResult = false;
                }
                // check length of document name which typed by user
                else if (documentTypeBean.m_strDocumentTypeName.Length > 128)
                {
                    // The limit is 128 characters, and a name of exactly 128 passes. A
                    // 129-character name fails here even when it has no NG characters, because the
                    // character test runs first and passes.
                    this.ShowConfigErrorMessage("SX02004E", string.Empty);
                    blChkResult = false;
                }
                // check length of document comment which typed by user
                else if (documentTypeBean.m_strDescComment.Length > 128)
                {
                    // The comment is checked only after the name has passed the empty,
                    // NG-character and length tests.
                    this.ShowConfigErrorMessage("SX02011E", string.Empty);
                    blChkResult = false;
                }
                // check wether contain invalid Unicode
                else if (!this.CheckUnicodeChar(documentTypeBean.m_strDocumentTypeName))
                {
                    // This is the last name test. Only a name that passes all five tests reaches
                    // the batch name and hotkey checks in the else branch.
                    this.ShowConfigErrorMessage("SX04030E", TELDANEX.AlnoRix.Capture.Properties.Strings.ButtonWizardDocType + "/" +TELDANEX.AlnoRix.Capture.Properties.Strings.LabelDocTypeName);
                    blChkResult = false;
                }
                else
                {
                    // Batch Name isn't empty.
                    if (string.IsNullOrEmpty(documentTypeBean.BatchNameSettings.BatchName))
                    {
                        // An empty batch name ends the method at once, so the hotkey checks below
                        // never run with an empty batch name.
                        this.ShowConfigErrorMessage("SX04029E", TELDANEX.AlnoRix.Capture.Properties.Strings.ButtonWizardDocType + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.LabelBatchName);
                        blChkResult = false;
                        return blChkResult;
                    }

                    // The same hotkey exists other than oneself or the hotkey which has already been used for the batch cancel?
                    if (!string.IsNullOrEmpty(documentTypeBean.m_strHotKey))
                    {
                        // Every stored profile is scanned, including the one being edited. The
                        // EDIT-mode test below keeps a profile from clashing with its own stored
                        // hotkey.
                        foreach (DocumentProfileInfo dpInfo in GlobalVariablesModel.settings.DocumentProfileList)
                        {
                            // A hotkey matches only when the stored profile's key is equal and is
                            // not the "nothing entered" value, so profiles without a hotkey never
                            // clash with each other.
                            if (dpInfo.m_strHotKey.Equals(documentTypeBean.m_strHotKey) && dpInfo.m_strHotKey != CommonFunc.INPUT_NOTHING)
                            {
                                // In a mode other than EDIT, any match is a duplicate. In EDIT
                                // mode a match is a duplicate only if it belongs to a profile with
                                // a different XML file name, so re-saving a profile with its own
                                // key passes.
                                if (m_ConfigMode != CommonFunc.CONFIG_MODE.EDIT || (!dpInfo.m_strDocumentXmlFileName.Equals(documentTypeBean.m_strDocumentTypeXmlName)))
                                {
                                    // The method returns on the first clash, so only one duplicate
                                    // message is shown even if several profiles share the key.
                                    this.ShowConfigErrorMessage("SX02005E", string.Empty);
                                    blChkResult = false;
                                    return blChkResult;
                                }
                            }

                            // The stop-scan hotkey comparison sits inside the loop. It is
                            // evaluated once per stored profile, and it is reached only when the
                            // profile list has at least one entry.
                            if (GlobalVariablesModel.settings.m_strHotKeyStopScan.Equals(documentTypeBean.m_strHotKey) && GlobalVariablesModel.settings.m_strHotKeyStopScan != CommonFunc.INPUT_NOTHING) 
                            { 
                                // The same message code as a profile clash is used, so the user
                                // sees one duplicate-hotkey message whichever key collided.
                                this.ShowConfigErrorMessage("SX02005E", string.Empty);
                                blChkResult = false;
                                return blChkResult;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The caller still receives the current
                // flag, with no dialog shown for the exception.
                LoggerPSC.Default.Error(string.Format("Failed to CheckNameSettings.ErrorCode:{0}", ex.Message));
            }
            // When the name passes but no hotkey is set, the hotkey loop is skipped entirely and
            // the result is true.
            return blChkResult;

        }

        /// <summary>
        /// Check Separation Settings
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <returns>true：Success false：Failed</returns>
        public bool CheckSeparationSettings(DocumentTypeBean documentTypeBean)
        {
            // Four independent sections follow: document barcode, document OCR, batch barcode and
            // batch OCR. Each is guarded by this flag, so after the first failure the later
            // sections are skipped and only one message is shown.
            bool blChkResult = true;
            try
            {
                #region Document Separation
                // Separation BarCode
                if (documentTypeBean.DocSeparator.m_bUseBarcodeSep && !documentTypeBean.DocSeparator.m_bUseBarcodeField)
                {
                    // check dpi of separration images. It is between 200 and 1200.
                    if (blChkResult)
                    {
                        // The DPI test applies only when a separation image has been captured. An
                        // empty file name means no image, and the DPI value is ignored.
                        if (!string.IsNullOrEmpty(documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName))
                        {
                            // The allowed range is 200 to 1200 inclusive. For example, 200 and
                            // 1200 pass, while 199 or 1201 fail with SX04027E.
                            if (documentTypeBean.DocSeparator.SeparationImage.m_iPageDpi < 200 || (documentTypeBean.DocSeparator.SeparationImage.m_iPageDpi > 1200))
                            {
                                // This block is entered only when barcode separation is on and its
                                // field-based variant is off.
                                this.ShowConfigErrorMessage("SX04027E", string.Empty);
                                blChkResult = false;
                            }
                        }
                    }
                }

                // Separation OCR
                if (documentTypeBean.DocSeparator.m_bUseOcrSep && !documentTypeBean.DocSeparator.m_bUseOcrField)
                {
                    // OCR Separator is available and use Image
                    if (blChkResult)
                    {
                        // The DPI test needs both a stored OCR separation image and a DPI outside
                        // 200 to 1200. Because of the else-if, a DPI failure hides the
                        // detect-range check for the same separator.
                        if (!string.IsNullOrEmpty(documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName)
                            && (documentTypeBean.DocSeparator.SeparationOcrImage.m_iPageDpi < 200 || (documentTypeBean.DocSeparator.SeparationOcrImage.m_iPageDpi > 1200)))
                        {
                            ShowConfigErrorMessage("SX04027E", string.Empty);
                            blChkResult = false;
                        }
                        // check whether DetectRange is setted
                        else if (!DetectRangeHelper.IsDetectRangeSetArea(documentTypeBean.DocSeparator.m_OcrSep.OcrSepRange))
                        {
                            // OCR separation without a field also needs a recognition area.
                            // DetectRangeHelper decides whether the stored range counts as set.
                            ShowConfigErrorMessage("SX04102E", string.Empty);
                            blChkResult = false;
                        }
                    }
                }
                #endregion

                #region Batch Separation
                // Separation BarCode
                if (documentTypeBean.BatchSeparator.m_bUseBarcodeSep && !documentTypeBean.BatchSeparator.m_bUseBarcodeField)
                {
                    // This flag guard makes a document-level failure suppress every batch-level
                    // check, so only the first problem across all four sections is reported.
                    if (blChkResult)
                    {
                        // This mirrors the document barcode check, applied to the batch
                        // separator's own separation image.
                        if (!string.IsNullOrEmpty(documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName))
                        {
                            // This uses the same inclusive range of 200 to 1200 as the document
                            // separator, with the same message code, so the user cannot tell from
                            // the message which separator failed.
                            if (documentTypeBean.BatchSeparator.SeparationImage.m_iPageDpi < 200 || (documentTypeBean.BatchSeparator.SeparationImage.m_iPageDpi > 1200))
                            {
                                this.ShowConfigErrorMessage("SX04027E", string.Empty);
                                blChkResult = false;
                            }
                        }
                    }
                }

                // Separation OCR
                if (documentTypeBean.BatchSeparator.m_bUseOcrSep && !documentTypeBean.BatchSeparator.m_bUseOcrField)
                {
                    // OCR Separator is available and use Image
                    if (blChkResult)
                    {
                        // As with document OCR separation, a DPI failure here takes precedence
                        // over a missing detect range.
                        if (!string.IsNullOrEmpty(documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName)
                            && (documentTypeBean.BatchSeparator.SeparationOcrImage.m_iPageDpi < 200 || (documentTypeBean.BatchSeparator.SeparationOcrImage.m_iPageDpi > 1200)))
                        {
                            this.ShowConfigErrorMessage("SX04027E", string.Empty);
                            blChkResult = false;
                        }
                        // check whether DetectRange is setted
                        else if (!DetectRangeHelper.IsDetectRangeSetArea(documentTypeBean.BatchSeparator.m_OcrSep.OcrSepRange))
                        {
                            // The batch separator reuses the document-level message code for a
                            // missing OCR range.
                            ShowConfigErrorMessage("SX04102E", string.Empty);
                            blChkResult = false;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // An exception part way through leaves the result as it was before the throwing
                // section.
                LoggerPSC.Default.Error(string.Format("Failed to CheckSeparationSettings.ErrorCode:{0}", ex.Message));
            }

            // This returns true when no separation kind is enabled, because every section is
            // skipped.
            return blChkResult;
        }

        /// <summary>
        /// Check MetaData Settings
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <returns>true：Success false：Failed</returns>
        public bool CheckMetaDataSettings(DocumentTypeBean documentTypeBean)
        {
            // Checks happen in two phases. Per-field errors stop the loop at the first failing
            // field. Three conditions that can hit several fields are collected as name lists and
            // reported after the loop, together with the index-file checks.
            bool blChkResult = true;
            try
            {
                // This is set when some field that can use a database lookup has neither a choice
                // field nor a table selected.
                bool fieldLookup = false;       // database lookup
                // This is set when some field has an enabled minimum above its maximum, either for
                // length or for numeric value.
                bool fieldRange = false;
                // This is set when a choice-list field does not import from a database and has no
                // inline list entered.
                bool fieldChoiceFromDB = false;

                // These strings collect the names of the fields that failed, for the messages
                // shown after the loop.
                string databaseLookupName = string.Empty;
                string fieldRangeName = string.Empty;
                string fieldChoiceFromDBName = string.Empty;

                #region Output Field Type
                // Every immediate per-field error uses break, so fields after the first failing
                // one are neither checked nor added to the collected name lists.
                foreach (Field field in documentTypeBean.FieldSettingsList)
                {
                    // BarCode field
                    if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE || field.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE)
                    {
                        // check dpi of field images. It is between 200 and 1200.
                        if (!string.IsNullOrEmpty(field.FieldImage.m_strPageFileName))
                        {
                            // Field images use the same inclusive range of 200 to 1200 as
                            // separation images, and only when an image file is stored.
                            if (field.FieldImage.m_iPageDpi < 200 || (field.FieldImage.m_iPageDpi > 1200))
                            {
                                this.ShowConfigErrorMessage("SX04027E", string.Empty);
                                blChkResult = false;
                                break;
                            }
                        }
                        // Split by removing characters needs the character
                        if (ConfigCheckFunc.IsFieldUseSplit(field) && field.SplitSetting.Type == Proc.Interface.Bean.SPLITTYPE.REMOVE && field.SplitSetting.m_strCharacter.Equals(string.Empty))
                        {
                            // A split that removes characters needs the character to remove, so an
                            // empty character fails. The message path names the field, for example
                            // "metadata / Amount / split / character" with the field name taken
                            // from the settings.
                            this.ShowConfigErrorMessage("SX04029E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + field.m_strFieldName + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.SplitText + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.SplitCharText);
                            blChkResult = false;
                            break;
                        }
                        
                    }
                    else if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                    {
                        // check dpi of field images. It is between 200 and 1200.
                        if (!string.IsNullOrEmpty(field.FieldImage.m_strPageFileName))
                        {
                            // This applies the same DPI rule as barcode fields, so an OCR field
                            // with a captured image outside 200 to 1200 stops the loop.
                            if (field.FieldImage.m_iPageDpi < 200 || (field.FieldImage.m_iPageDpi > 1200))
                            {
                                this.ShowConfigErrorMessage("SX04027E", string.Empty);
                                blChkResult = false;
                                break;
                            }
                        }
                        // Every OCR field, with or without an image, must have a recognition range
                        // set. Otherwise the loop stops with SX04024E.
                        if (!DetectRangeHelper.IsDetectRangeSetArea(field.OcrSetting.OcrSepRange))
                        {
                            ShowConfigErrorMessage("SX04024E", string.Empty);
                            blChkResult = false;
                            break;
                        }
                    }
                    
                    // This is a separate test from the type branch above. It runs for OCR fields
                    // that passed the image and range checks.
                    if(field.m_FieldType == DocumentTypeBean.FIELD_TYPE.OCR)
                    {
                        //OCR(Custom)
                        Field refSplitField = ConfigDocTypeFunc.FindFieldById(documentTypeBean, field.m_strRefSplitFieldID);
                        // The custom start and end positions matter only when the referenced split
                        // field exists, has split settings, and splits by character. If the lookup
                        // by ID finds nothing, this test is skipped.
                        if(refSplitField != null && refSplitField.SplitSetting != null && refSplitField.SplitSetting.Type == Proc.Interface.Bean.SPLITTYPE.CHAR)
                        {
                            // Equal start and end pass. For example, start 3 and end 3 is
                            // accepted, but start 5 and end 2 stops the loop with SX04104E.
                            if((field.m_iRefCustomSplitStart > field.m_iRefCustomSplitEnd))
                            {
                                this.ShowConfigErrorMessage("SX04104E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + field.m_strFieldName);
                                blChkResult = false;
                                break;
                            }
                        }
                    }

                    // Turning on the character mask without entering a mask pattern is an
                    // immediate error for that field.
                    if (string.IsNullOrEmpty(field.m_strUseCharacterRulesMask) && field.m_bUseCharacterMask)
                    {
                        // This is reached for every field type, after the type-specific checks
                        // have passed.
                        this.ShowConfigErrorMessage("SX04029E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/"  + field.m_strFieldName + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigMetaDataRulesCharacter);
                        blChkResult = false;
                        break;
                    }

                    // The field is only recorded here, not rejected. The message waits until after
                    // the loop so that all such fields can be listed together.
                    if (ConfigCheckFunc.CanFieldSetupDatabaseLookup(field) && field.DatabaseLookup.m_strChoiceField == string.Empty && field.DatabaseLookup.m_strTable == string.Empty)
                    {
                        fieldLookup = true;
                        if (databaseLookupName == string.Empty)
                        {
                            // The first name is stored as is. Each later one is appended after the
                            // localized comma symbol, for example "A" then "A" + comma + "B".
                            databaseLookupName = field.m_strFieldName;
                        }
                        else
                        {
                            databaseLookupName = databaseLookupName + TELDANEX.AlnoRix.Capture.Properties.Strings.strCommaSymbol + field.m_strFieldName;
                        }
                    }

                    // A bound pair counts only when its option is on. A minimum length of 10 with
                    // a maximum of 5 fails only if length checking is used. The same holds for
                    // numeric values, for example 100.0 over 50.0.
                    if ((field.m_iMinLength > field.m_iMaxLength && field.m_bUseLength) ||
                        (field.m_dMinNumericValue > field.m_dMaxNumericValue && field.m_bUseNumericValue))
                    {
                        // One flag covers both length and numeric ranges, so the message cannot
                        // tell which of the two was wrong for a listed field.
                        fieldRange = true;
                        if (fieldRangeName == string.Empty)
                        {
                            fieldRangeName = field.m_strFieldName;
                        }
                        else
                        {
                            fieldRangeName = fieldRangeName + TELDANEX.AlnoRix.Capture.Properties.Strings.strCommaSymbol + field.m_strFieldName;
                        }
                    }

                    // Only choice-list fields are considered. A list that imports from a database
                    // passes even when its inline list is empty.
                    if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.CHOICE_LIST)
                    {
                        if (!field.ChoiceList.m_bImportFromDatabase && field.ChoiceList.m_strChoiceList == string.Empty)
                        {
                            fieldChoiceFromDB = true;
                            if (fieldChoiceFromDBName == string.Empty)
                            {
                                fieldChoiceFromDBName = field.m_strFieldName;
                            }
                            else
                            {
                                fieldChoiceFromDBName = fieldChoiceFromDBName + TELDANEX.AlnoRix.Capture.Properties.Strings.strCommaSymbol + field.m_strFieldName;
                            }
                        }
                    }
                }
                #endregion

                #region Finalize
                // If indexing settings to create a CSV file, you must set the CSV detail
                if (documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfo && (documentTypeBean.OutPutIndexInfo.m_IndexInfoFileType == DocumentTypeBean.INDEXINGINFO_FILETYPE.CSV)
                    && string.IsNullOrEmpty(documentTypeBean.OutPutIndexInfo.m_strIndexInfoCSVSeparator))
                {
                    // Each check in this finalize section is guarded by the flag. If a per-field
                    // break already failed, nothing more is shown, and the first failing check in
                    // this order wins: CSV separator, lookup, range, choice list, index file name.
                    if (blChkResult)
                    {
                        this.ShowConfigErrorMessage("SX04029E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigMetaDataIndexFile + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.TextIndexFileType);
                        blChkResult = false;
                    }
                }

                // This lists every field collected before the loop ended. If a per-field error
                // stopped the loop, this block is skipped anyway.
                if (fieldLookup)
                {
                    if (blChkResult)
                    {
                        this.ShowConfigErrorMessage("SX04089E", databaseLookupName);
                        blChkResult = false;
                    }

                }

                // The message carries the combined names, so one dialog reports every field with
                // an inverted range.
                if (fieldRange)
                {
                    if (blChkResult)
                    {
                        this.ShowConfigErrorMessage("SX04091E", fieldRangeName);
                        blChkResult = false;
                    }

                }

                // This follows the same pattern for choice lists without entries, reported once
                // with all collected field names.
                if (fieldChoiceFromDB)
                {
                    if (blChkResult)
                    {
                        this.ShowConfigErrorMessage("SX04094E", fieldChoiceFromDBName);
                        blChkResult = false;
                    }

                }

                // A fixed index file name is validated only when index output is on and the
                // automatic naming option is off.
                if (documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfo && !documentTypeBean.OutPutIndexInfo.m_bAutomatically)
                {
                    if (blChkResult)
                    {
                        // The value of the field for index file name is empty,or has invalid characters,or is not a supported character encoding,show error message
                        if (documentTypeBean.OutPutIndexInfo.m_strIndexFileName.Equals(string.Empty))
                        {
                            // The file name checks form one chain: empty, NG characters, Unicode,
                            // then reserved Windows device names. Only the first failing one is
                            // reported.
                            this.ShowConfigErrorMessage("SX04029E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigMetaDataRadiobtnSpecified);
                            blChkResult = false;
                        }
                        else if (!this.CheckNGCharRecter(documentTypeBean.OutPutIndexInfo.m_strIndexFileName))
                        {
                            this.ShowConfigErrorMessage("SX04018E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigMetaDataRadiobtnSpecified);
                            blChkResult = false;
                        }
                        else if (!this.CheckUnicodeChar(documentTypeBean.OutPutIndexInfo.m_strIndexFileName))
                        {
                            this.ShowConfigErrorMessage("SX04030E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigMetaDataRadiobtnSpecified);
                            blChkResult = false;
                        }
                        else if (!this.CheckFileNameWindowsDevice(documentTypeBean.OutPutIndexInfo.m_strIndexFileName))
                        {
                            // This runs last, so a device-name problem is reported only for a name
                            // that passed the character checks.
                            this.ShowConfigErrorMessage("SX04028E", TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigWizardMetaData + "/" + TELDANEX.AlnoRix.Capture.Properties.Strings.ConfigMetaDataRadiobtnSpecified);
                            blChkResult = false;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // If an exception occurs before any message, the method still returns true.
                LoggerPSC.Default.Error(string.Format("Failed to CheckMetaDataSettings.ErrorCode:{0}", ex.Message));
            }

            // If all fields pass and index output is off, the result is true.
            return blChkResult;
        }

        /// <summary>
        /// Check Source Settings
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <param name="m_ConfigMode">m_ConfigMode</param>
        /// <returns>true：Success false：Failed</returns>
        public bool CheckSourceSettings(DocumentTypeBean documentTypeBean,CommonFunc.CONFIG_MODE m_ConfigMode)
        {
            // Only the first failing check is reported: missing scanner, then missing scanner
            // profile, then (outside EDIT mode) whether the scanner can be set.
            bool blChkResult = true;
            try
            {
                // scanner name is empty
                if (string.IsNullOrEmpty(documentTypeBean.m_strScannerName))
                {
                    // An empty scanner name stops the checks here. The profile and availability
                    // tests are not run.
                    this.ShowConfigErrorMessage("SX04023E", string.Empty);
                    blChkResult = false;
                }
                else if (string.IsNullOrEmpty(documentTypeBean.m_strProfileSelected))
                {
                    // A scanner name without a selected scanner profile fails with its own
                    // message.
                    this.ShowConfigErrorMessage("SX04053E", string.Empty);
                    blChkResult = false;
                }
                else if (m_ConfigMode != CommonFunc.CONFIG_MODE.EDIT)
                {
                    // Whether a scanner can be selected in the value of a current document type.
                    String strScannerName = documentTypeBean.m_strScannerName;
                    // The scanner name is captured before the call because the bean is passed by
                    // ref, so the message can name the scanner as it was entered.
                    try
                    {
                        // The bean is passed by ref, so this call can replace or change it. Only
                        // the local parameter sees that, not the caller's variable.
                        this.DocumentBeanChannel.SetScannerName(ref documentTypeBean, true, "DEFAULT", true);
                    }
                    catch
                    {
                        // Any exception from setting the scanner is treated as "scanner not
                        // found". The message is built for the scan license type from the name
                        // captured before the call.
                        String strMsg = this.GetScannerNotFoundMsg(
                            strScannerName,
                            Proc.Interface.Bean.PSCLicense.LicenseTypes.Scan,
                            false
                            );
                        // The box offers Yes and No, but the answer is not read. The check fails
                        // in either case.
                        this.PSCMessageBox(strMsg, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo, null);
                        blChkResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the scanner lookup are only logged, and the flag keeps its
                // current value.
                LoggerPSC.Default.Error(string.Format("Failed to CheckSourceSettings.ErrorCode:{0}", ex.Message));
            }

            return blChkResult;
        }

        /// <summary>
        /// Check PDFA separate by marge , use password
        /// </summary>
        /// <param name="DestinationSettings">DestinationSettings</param>
        /// <param name="bUsePDFPassword">bUsePDFPassword</param>
        /// <returns>true：Success false：Failed</returns>
        public bool CheckPDFAUsePassword(Destination DestinationSettings, bool bUsePDFPassword)
        {
            // If no password is requested, this method skips all checks and returns true.
            bool blChkResult = true;

            try
            {
                // Combining a PDF password with PDF/A output is rejected, but only for output
                // folders that are enabled.
                if (bUsePDFPassword)
                {
                    bool IsPDFA = false;
                    // Any single enabled output folder with a PDF/A format, single-page or
                    // multi-page, is enough to fail, and the loop stops at the first one.
                    foreach (FolderAndNameSchema folderNameShema in DestinationSettings.m_FolderAndSchemaSettingList)
                    {
                        if (folderNameShema.m_bUseOutputFolder)
                        {
                            if (folderNameShema.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.SINGLEPAGE_PDF_A ||
                                 folderNameShema.m_OutputFileType == DocumentTypeBean.FILE_FORMAT.PDF_A)
                            {
                                IsPDFA = true;
                                break;
                            }
                        }
                    }
                    // One message is shown however many folders use PDF/A.
                    if (IsPDFA)
                    {
                        this.ShowConfigErrorMessage("SX04044E", string.Empty);
                        blChkResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception during the folder scan is logged, and the result stays true.
                LoggerPSC.Default.Error(string.Format("Failed to CheckPDFAUsePassword.ErrorCode:{0}", ex.Message));
            }

            // With a password but no enabled PDF/A folder, the result is true.
            return blChkResult;
        }

        /// <summary>
        /// Pause config page image capture
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        public void SuspendConfigImage(DocumentTypeBean documentTypeBean)
        {
            // Nothing happens unless the config scan view exists and its scan channel holds at
            // least one page. An empty capture has nothing to suspend.
            try
            {
                // The variable holds the view model, and its ScanChannel property is the channel
                // actually used below.
                ConfigScanRectSettingViewModel scanChannel = WorkSpaceInstance.Instance.getConfigScanRectSettingView();
                if (scanChannel != null && scanChannel.ScanChannel.GetPageCount() > 0)
                {
                    // The channel is given the current document type before suspending, so the
                    // suspend works with the latest settings.
                    scanChannel.ScanChannel.UpdateDocumentTypeBean(documentTypeBean);

                    // The suspend request names the job "ConfigJob", in the scan state, with
                    // exception status.
                    SuspendJobBean jobBean = new SuspendJobBean();
                    jobBean.m_JobID = "ConfigJob";
                    jobBean.m_JobState = SuspendJobBean.JOB_STATE.SCAN;
                    jobBean.m_JobStatus = SuspendJobBean.JOB_STATUS.EXCEPTION;
                    // A new callback argument is set on the scan process before Suspend. The
                    // worker started below and its completion handler both run after this.
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).SetCallBackArg(new CallBackArgument());
                    // Call the Suspend method of Scan Proc.
                    scanChannel.ScanChannel.Suspend(jobBean, true, false, false, false);
                    // Show synchronous confirmation dialog
                    syncDlg = new SyncDialog();
                    //Start a Worker processing
                    CommunicationTool.Instance.GetProc(CommonFunc.PROC_KEY.SCAN).WorkerStart(new System.ComponentModel.DoWorkEventHandler(WorkSpaceInstance.Instance.Worker_ChannelCallBackWork),
                                                                                                                                new System.ComponentModel.RunWorkerCompletedEventHandler(this.SuspendConfigImageWorkerCompleted));
                    // ShowDialog blocks this thread until the dialog closes. The worker's
                    // completion sets Complete on this same instance.
                    if (syncDlg != null)
                    {
                        syncDlg.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in any step is only logged. The dialog may then never be shown.
                LoggerPSC.Default.Error(string.Format("Failed to SuspendConfigImage.Error:{0}", ex.Message));
            }
        }


        /// <summary>
        /// This is the completion handler for the worker started in SuspendConfigImage. It
        /// communicates only through the shared syncDlg field and does nothing if that field is
        /// null.
        /// </summary>
        private void SuspendConfigImageWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (syncDlg != null)
            {
                // This marks the dialog that SuspendConfigImage is blocked on.
                syncDlg.Complete = true;
            }
        }

        /// <summary>
        /// Set image path of config document profile image
        /// </summary>
        /// <param name="documentTypeBean">documentTypeBean</param>
        /// <param name="IdList">ID list</param>
        /// <param name="ExtensionList">ExtensionList</param>

        public void SetConfigDocumentProfileImg(ref DocumentTypeBean documentTypeBean, List<int> IdList, List<string> ExtensionList)
        {
            // IdList and ExtensionList must be parallel lists in the order built by
            // GetConfigDocumentProfileImgIndex and GetConfigDocumentProfileImgExtension. Slots 0
            // to 3 are document separation, document OCR separation, batch separation and batch
            // OCR separation. Slots 4 and up are the fields in order.
            try
            {
                // Document separate scope image
                if (IdList[0] != -1 && !ExtensionList[0].Equals(string.Empty))
                {
                    // A slot is renamed only when its index is not -1 and its extension is not
                    // empty. The number is the index plus one, padded to five digits, for example
                    // index 4 with ".tif" gives "$$$SPImage00005.tif".
                    documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName = "$$$SPImage" + string.Format("{0:D5}", IdList[0] + 1) + ExtensionList[0];
                }
                // Document OCR Separate
                if (IdList[1] != -1 && !ExtensionList[1].Equals(string.Empty))
                {
                    // This uses the same naming rule for the document OCR separation image, from
                    // slot 1.
                    documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName = "$$$SPImage" + string.Format("{0:D5}", IdList[1] + 1) + ExtensionList[1];
                }
                // batch separate scope image
                if (IdList[2] != -1 && !ExtensionList[2].Equals(string.Empty))
                {
                    // Slot 2 belongs to the batch separator's barcode separation image.
                    documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName = "$$$SPImage" + string.Format("{0:D5}", IdList[2] + 1) + ExtensionList[2];
                }
                // batch OCR Separate
                if (IdList[3] != -1 && !ExtensionList[3].Equals(string.Empty))
                {
                    // Slot 3 belongs to the batch separator's OCR separation image.
                    documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName = "$$$SPImage" + string.Format("{0:D5}", IdList[3] + 1) + ExtensionList[3];
                }
                // OCR and BarCode file
                for (int index = 4; index < IdList.Count; index++)
                {
                    // List position index maps to field index minus 4. For example, slot 6 renames
                    // the third field's image. If a list has fewer than four entries, the fixed
                    // slots throw, and the catch logs it before any field is renamed.
                    if (IdList[index] != -1 && !ExtensionList[index].Equals(string.Empty))
                    {
                        // Only the stored file name changes. The DPI and other image data on the
                        // field are left as they were.
                        documentTypeBean.FieldSettingsList[index - 4].FieldImage.m_strPageFileName = "$$$SPImage" + string.Format("{0:D5}", IdList[index] + 1) + ExtensionList[index];
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the slots already processed renamed and the rest unchanged.
                LoggerPSC.Default.Error(string.Format("Failed to SetConfigDocumentProfileImg.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Get config document profile image extentsion
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        /// <returns>List<string></returns>
        private List<string> GetConfigDocumentProfileImgExtension(DocumentTypeBean documentTypeBean)
        {
            // Each slot gets one entry, which is the text from the last dot onward, or empty when
            // no image is stored. The list lines up with the indexes from
            // GetConfigDocumentProfileImgIndex.
            List<string> ExtensionList = new List<string>();

            try
            {
                // Document separate scope image
                if (!documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName.Equals(string.Empty))
                {
                    // For example, "scan.page.tif" gives ".tif". A name without a dot makes
                    // LastIndexOf return -1, Substring throws, and the catch returns the entries
                    // added so far.
                    ExtensionList.Add(documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName.Substring(documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName.LastIndexOf(".")));
                }
                else
                {
                    // An empty entry keeps the slot positions aligned, so field entries always
                    // start at position 4.
                    ExtensionList.Add(string.Empty);
                }
                // Document OCR Separate
                if (!documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName.Equals(string.Empty))
                {
                    // This is slot 1, the document OCR separation image.
                    ExtensionList.Add(documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName.Substring(documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName.LastIndexOf(".")));
                }
                else
                {
                    ExtensionList.Add(string.Empty);
                }
                // batch separate scope image
                if (!documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName.Equals(string.Empty))
                {
                    // This is slot 2, the batch separation image.
                    ExtensionList.Add(documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName.Substring(documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName.LastIndexOf(".")));
                }
                else
                {
                    ExtensionList.Add(string.Empty);
                }
                // batch OCR Separate
                if (!documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName.Equals(string.Empty))
                {
                    // This is slot 3, the batch OCR separation image.
                    ExtensionList.Add(documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName.Substring(documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName.LastIndexOf(".")));
                }
                else
                {
                    ExtensionList.Add(string.Empty);
                }
                // OCR and BarCode file
                for (int index = 0; index < documentTypeBean.FieldSettingsList.Count; index++)
                {
                    // Fields are added in list order, so the entry for field i lands at position i
                    // + 4.
                    if (!documentTypeBean.FieldSettingsList[index].FieldImage.m_strPageFileName.Equals(string.Empty))
                    {
                        ExtensionList.Add(documentTypeBean.FieldSettingsList[index].FieldImage.m_strPageFileName.Substring(documentTypeBean.FieldSettingsList[index].FieldImage.m_strPageFileName.LastIndexOf(".")));
                    }
                    else
                    {
                        ExtensionList.Add(string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception the list can be shorter than four plus the field count.
                // Consumers index it by position.
                LoggerPSC.Default.Error(string.Format("Failed to GetConfigDocumentProfileImgExtension.ErrorCode:{0}", ex.Message));
            }

            return ExtensionList;
        }

        /// <summary>
        /// Get config document profile image index
        /// </summary>
        /// <param name="documentTypeBean">DocumentTypeBean</param>
        /// <returns>List<int></returns>
        private List<int> GetConfigDocumentProfileImgIndex(DocumentTypeBean documentTypeBean)
        {
            // This follows the same slot layout as the extension list. A stored image contributes
            // the index returned by GetDocumentProfileImageIndex, and an empty file name
            // contributes -1, which SetConfigDocumentProfileImg skips.
            List<int> IdList = new List<int>();

            try
            {
                // Document separate scope image
                if (!documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName.Equals(string.Empty))
                {
                    IdList.Add(Instance.GetDocumentProfileImageIndex(documentTypeBean.DocSeparator.SeparationImage));
                }
                else
                {
                    // -1 marks a slot with no image and keeps later entries at their positions.
                    IdList.Add(-1);
                }
                // Document OCR Separate
                if (!documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName.Equals(string.Empty))
                {
                    // This is slot 1, the document OCR separation image.
                    IdList.Add(Instance.GetDocumentProfileImageIndex(documentTypeBean.DocSeparator.SeparationOcrImage));
                }
                else
                {
                    IdList.Add(-1);
                }
                // batch separate scope image
                if (!documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName.Equals(string.Empty))
                {
                    // This is slot 2, the batch separation image.
                    IdList.Add(Instance.GetDocumentProfileImageIndex(documentTypeBean.BatchSeparator.SeparationImage));
                }
                else
                {
                    IdList.Add(-1);
                }
                // batch OCR Separate
                if (!documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName.Equals(string.Empty))
                {
                    // This is slot 3, the batch OCR separation image.
                    IdList.Add(Instance.GetDocumentProfileImageIndex(documentTypeBean.BatchSeparator.SeparationOcrImage));
                }
                else
                {
                    IdList.Add(-1);
                }
                // OCR and BarCode file
                for (int index = 0; index < documentTypeBean.FieldSettingsList.Count; index++)
                {
                    // Each field adds exactly one entry, so the list length is four plus the
                    // number of fields when no exception occurs.
                    if (!documentTypeBean.FieldSettingsList[index].FieldImage.m_strPageFileName.Equals(string.Empty))
                    {
                        IdList.Add(Instance.GetDocumentProfileImageIndex(documentTypeBean.FieldSettingsList[index].FieldImage));
                    }
                    else
                    {
                        IdList.Add(-1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries added before a failure are kept. The shorter list is returned as is.
                LoggerPSC.Default.Error(string.Format("Failed to GetConfigDocumentProfileImgIndex.ErrorCode:{0}", ex.Message));
            }

            // For a document type with two fields and only a document separation image, the result
            // has six entries. The first is the found index, and the other five are -1.
            return IdList;
        }
    }
}
