using System;
using System.Collections.Generic;
using System.Linq;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Helper
{
    public class ConfigDocTypeFunc
    {
        public static Field FindFieldById(DocumentTypeBean docTypeBean, string fieldID)
        {
            // Returns null for a missing ID, a null document type or one without fields. Callers
            // such as SetFieldSticky depend on that null being harmless.
            if (string.IsNullOrEmpty(fieldID) || docTypeBean == null || !docTypeBean.HasAnyFieldSettings())
            {
                return null;
            }

            // Returns the first match only when IDs repeat.
            return docTypeBean.FieldSettingsList.Find(p => p.m_strFieldID == fieldID);
        }


        /// <summary>
        /// Find field settings which is using the field type
        /// </summary>
        /// <param name="docTypeBean"></param>
        /// <param name="fieldID"></param>
        /// <param name="refFieldType"></param>
        /// <returns></returns>
        public static List<Field> FindUsingFieldRefs(DocumentTypeBean docTypeBean, string fieldID, DocumentTypeBean.FIELD_TYPE refFieldType)
        {
            // Never returns null. On bad input, or a field type that is not a reference type, the
            // list is empty.
            List<Field> foundFieldsList = new List<Field>();

            if (string.IsNullOrEmpty(fieldID) || docTypeBean == null)
            {
                return foundFieldsList;
            }

            if (refFieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP)
            {
                foundFieldsList = docTypeBean.FieldSettingsList.FindAll(p => p.m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP && !string.IsNullOrEmpty(p.m_bIsUsingDatabaseLookupFromOtherFieldID) && fieldID == p.m_bIsUsingDatabaseLookupFromOtherFieldID);
            }
            else if (refFieldType == DocumentTypeBean.FIELD_TYPE.SPLIT)
            {
                foundFieldsList = docTypeBean.FieldSettingsList.FindAll(p => p.m_FieldType == DocumentTypeBean.FIELD_TYPE.SPLIT && !string.IsNullOrEmpty(p.m_strRefSplitFieldID) && fieldID == p.m_strRefSplitFieldID);
            }
            else if (refFieldType == DocumentTypeBean.FIELD_TYPE.JSONVALUE)
            {
                foundFieldsList = docTypeBean.FieldSettingsList.FindAll(p => p.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONVALUE && !string.IsNullOrEmpty(p.m_strRefJSONPARSINGFieldID) && fieldID == p.m_strRefJSONPARSINGFieldID);
            }
            else if (refFieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
            {
                foreach (Field field in docTypeBean.FieldSettingsList)
                {
                    // Only COMBINATION fields whose ID list is non-empty are checked. A field
                    // listing the same ID twice is still added once.
                    if (field.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION && field.m_strCombinationMetaDataIDList.Count > 0)
                    {
                        if (field.m_strCombinationMetaDataIDList.Exists(p => p == fieldID))
                        {
                            foundFieldsList.Add(field);
                        }
                    }
                }
            }

            return foundFieldsList;
        }


        public static List<Field> FindAllFields(DocumentTypeBean docTypeBean, Predicate<Field> match)
        {
            // Returns null, not an empty list, when nothing can be searched. Callers must check
            // for null, unlike with FindUsingFieldRefs.
            if (docTypeBean == null || !docTypeBean.HasAnyFieldSettings() || match == null)
            {
                return null;
            }

            return docTypeBean.FieldSettingsList.FindAll(match);
        }


        public static void SetFieldSettingsSicky(DocumentTypeBean docTypeBean, string fieldID, bool bWillSet)
        {
            if (docTypeBean == null || string.IsNullOrEmpty(fieldID))
            {
                return;
            }

            Field fieldObj = FindFieldById(docTypeBean, fieldID);

            if (fieldObj == null)
            {
                return;
            }

            // The field itself is set before its related fields, and in both directions, so it
            // always ends in the requested state even if it has no links.
            SetFieldSticky(fieldObj, bWillSet);

            // Pinning cascades upward: every field this one is built from is pinned too, since a
            // derived value can only stay fixed if its inputs do.
            if (bWillSet)
            {
                // Set to sticky for related fields.

                if (fieldObj.m_FieldType == DocumentTypeBean.FIELD_TYPE.COMBINATION)
                {
                    //If a combination, set all strings used for it.
                    foreach (string ids in fieldObj.m_strCombinationMetaDataIDList)
                    {
                        // An ID that matches no field gives null, which SetFieldSticky ignores, so
                        // stale IDs in the combination list are skipped.
                        Field tmpField = FindFieldById(docTypeBean, ids);
                        SetFieldSticky(tmpField, true);
                    }
                }

                if (fieldObj.m_FieldType == DocumentTypeBean.FIELD_TYPE.SPLIT)
                {
                    // If a split, set the split's reference field to sticky as well
                    Field tmpField = FindFieldById(docTypeBean, fieldObj.m_strRefSplitFieldID);
                    SetFieldSticky(tmpField, true);
                }

                if (fieldObj.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONVALUE)
                {
                    // If a JSONValue, set the JSONValue's reference field to sticky as well
                    Field tmpField = FindFieldById(docTypeBean, fieldObj.m_strRefJSONPARSINGFieldID);
                    SetFieldSticky(tmpField, true);
                }
                
                if (fieldObj.m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP)
                {
                    //If this one is a database lookup, then sticky the referenced field as well

                    Field tmpField = FindFieldById(docTypeBean, fieldObj.m_bIsUsingDatabaseLookupFromOtherFieldID);
                    SetFieldSticky(tmpField, true);
                }

                // Walks every field, so a pinned lookup pulls in each other lookup that shares its
                // source field, plus any lookup that reads from this field itself.
                foreach (Field tmpField in docTypeBean.FieldSettingsList)
                {
                    //A Database lookup must use the same setting as the field it refs to
                    if (!string.IsNullOrEmpty(fieldObj.m_bIsUsingDatabaseLookupFromOtherFieldID) && fieldObj.m_bIsUsingDatabaseLookupFromOtherFieldID == tmpField.m_bIsUsingDatabaseLookupFromOtherFieldID)
                    {
                        SetFieldSticky(tmpField, true);
                    }
                    //Set the referenced one as well
                    else if (fieldObj.m_strFieldID == tmpField.m_bIsUsingDatabaseLookupFromOtherFieldID)
                    {
                        SetFieldSticky(tmpField, true);
                    }
                }
            }
            else
            {
                // Unlike pinning, unpinning a lookup also frees its source field, so other lookups
                // sharing that source are freed in the loop below as well.
                if (fieldObj.m_FieldType == DocumentTypeBean.FIELD_TYPE.DATABASE_LOOKUP)
                {
                    // If this one is a database lookup, unsticky the reference field
                    Field refField = FindFieldById(docTypeBean, fieldObj.m_bIsUsingDatabaseLookupFromOtherFieldID);
                    SetFieldSticky(refField, false);
                }

                // Unpinning cascades only downward, to fields that consume this one: combinations
                // that list it, and splits, JSON values and lookups that reference it. Sources of
                // a split, JSON value or combination stay pinned.
                foreach (Field tmpField in docTypeBean.FieldSettingsList)
                {
                    foreach (string ids in tmpField.m_strCombinationMetaDataIDList)
                    {
                        //If something's combined(=\"id1_id2_ide3\"), unfix others as well
                        if (fieldObj.m_strFieldID == ids) 
                        { 
                            SetFieldSticky(tmpField, false); 
                        }
                    }

                    // If something's split, unfix others as well
                    if (fieldObj.m_strFieldID == tmpField.m_strRefSplitFieldID)
                    {
                        SetFieldSticky(tmpField, false);
                    }

                    // If something's a JSON value of me, unfix others as well
                    if (fieldObj.m_strFieldID == tmpField.m_strRefJSONPARSINGFieldID)
                    {
                        SetFieldSticky(tmpField, false);
                    }
                    
                    //If something's db_lookup with me as a referenced, unfix others as well
                    if (!string.IsNullOrEmpty(fieldObj.m_bIsUsingDatabaseLookupFromOtherFieldID) && fieldObj.m_bIsUsingDatabaseLookupFromOtherFieldID == tmpField.m_bIsUsingDatabaseLookupFromOtherFieldID)
                    {
                        SetFieldSticky(tmpField, false);
                    }
                    else if (fieldObj.m_strFieldID == tmpField.m_bIsUsingDatabaseLookupFromOtherFieldID)
                    {
                        SetFieldSticky(tmpField, false);
                    }
                }
            }
        }

        public static void SetFieldSticky(Field field, bool bSet)
        {
            if (field == null)
            {
                return;
            }

            field.m_bSticky = bSet;

            if (bSet)
            {
                // A pinned field is tied to page 1. Unpinning leaves the page number as it was.
                field.m_iAppliedPageNo = 1;
            }
        }

        #region "2D Barcode Functions"

        /// <summary>
        /// Check if any of 2D barcode format is used(QRCode, DataMatrix, AztecCode, PDF417)
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public static bool IsAny2DBarcodeTypeUsed(BarCode barcode)
        {
            if (barcode == null)
            {
                return false;
            }

            // True if at least one of the four 2D flags is set. Linear barcode types are not
            // considered.
            return (barcode.IsBarcodeTypePDF417 || barcode.IsBarcodeTypeQRCode || barcode.IsBarcodeTypeDataMatrix || barcode.IsBarcodeTypeAztecCode);

        }

        /// <summary>
        /// Make all 2D barcode type to be unset
        /// </summary>
        /// <param name="barcode"></param>
        public static void UnsetAll2DBarcodeType(BarCode barcode)
        {
            if (barcode == null)
            {
                return;
            }

            barcode.IsBarcodeTypePDF417 = false;
            barcode.IsBarcodeTypeQRCode = false;
            barcode.IsBarcodeTypeDataMatrix = false;
            barcode.IsBarcodeTypeAztecCode = false;
        }


        /// <summary>
        /// Unset all 2D barcode type for document type
        /// </summary>
        /// <param name="docTypeBean"></param>
        public static void UnsetDocTypeAll2DBarcodeType(DocumentTypeBean docTypeBean)
        {
            // Covers both separators and every field's barcode and JSON parsing settings, whatever
            // the field type.
            SetDocTypeAllBarcode(docTypeBean, UnsetAll2DBarcodeType);
        }


        /// <summary>
        /// Unset all AztecCode barcode type for document type
        /// </summary>
        /// <param name="docTypeBean"></param>
        public static void UnsetDocTypeAllAztecCode(DocumentTypeBean docTypeBean)
        {
            SetDocTypeAllBarcode(docTypeBean, barcode =>
            {
                if (barcode != null)
                {
                    barcode.IsBarcodeTypeAztecCode = false;
                }
            });
        }

        /// <summary>
        /// Set/modify all barcode for a docType by Action from arguments
        /// </summary>
        /// <param name="docTypeBean"></param>
        /// <param name="action"></param>
        private static void SetDocTypeAllBarcode(DocumentTypeBean docTypeBean, Action<BarCode> action)
        {
            if (docTypeBean == null || action == null)
            {
                return;
            }

            //Docment Separator
            if (docTypeBean.DocSeparator != null)
            {
                // The action gets the separator's barcode even when barcode separation is off, so
                // unsetting clears hidden settings too.
                action(docTypeBean.DocSeparator.m_BarcodeSep);
            }

            //Batch Separator
            if (docTypeBean.BatchSeparator != null)
            {
                action(docTypeBean.BatchSeparator.m_BarcodeSep);
            }

            if (!docTypeBean.HasAnyFieldSettings())
            {
                return;
            }

            foreach (Field item in docTypeBean.FieldSettingsList)
            {
                // Both settings are passed whatever the field type, so the action must cope with a
                // null BarCode. Both actions used here check for null.
                if (item != null)
                {
                    //set barcode
                    action(item.BarcodeSetting);

                    //set JSONParsing barcode
                    action(item.JSONParsingSetting);
                }
            }
        }

        /// <summary>
        /// Check if any of 2D barcode format is used from barcode setting of a document type.
        /// </summary>
        /// <param name="docTypeBean"></param>
        /// <returns></returns>
        public static bool IsDocTypeAny2DBarcodeTypeUsed(DocumentTypeBean docTypeBean)
        {
            //QRCode, DataMatrix, AztecCode, PDF417
            return IsDocTypeAny2DBarcodeTypeUsed(docTypeBean, barcode =>
                 {
                     return IsAny2DBarcodeTypeUsed(barcode);
                 });

        }

        /// <summary>
        /// Check if AztecCode is used from barcode setting of a document type.
        /// </summary>
        /// <param name="docTypeBean"></param>
        /// <returns></returns>
        public static bool IsDocTypeAztecCodeUsed(DocumentTypeBean docTypeBean)
        {
            //AztecCode
            return IsDocTypeAny2DBarcodeTypeUsed(docTypeBean, barcode =>
            {
                // No null check here. The caller only passes barcodes from separators in use or
                // from BARCODE and JSONPARSING fields, so a null setting on those would throw.
                return barcode.IsBarcodeTypeAztecCode;
            });
        }

        /// <summary>
        /// Check if any of 2D barcode format is used from barcode setting of a document type or used by a pred.
        /// </summary>
        /// <param name="docTypeBean"></param>
        /// <param name="pred"></param>
        /// <returns></returns>
        private static bool IsDocTypeAny2DBarcodeTypeUsed(DocumentTypeBean docTypeBean, Predicate<BarCode> pred)
        {
            if (docTypeBean == null || pred == null)
            {
                return false;
            }

            //Docment Separator
            if (docTypeBean.DocSeparator != null && docTypeBean.DocSeparator.m_bUseBarcodeSep 
                && pred(docTypeBean.DocSeparator.m_BarcodeSep))
            {
                return true;
            }

            //Batch Separator
            if (docTypeBean.BatchSeparator != null && docTypeBean.BatchSeparator.m_bUseBarcodeSep
                && pred(docTypeBean.BatchSeparator.m_BarcodeSep))
            {
                return true;
            }

            if (!docTypeBean.HasAnyFieldSettings())
            {
                return false;
            }

            foreach (Field item in docTypeBean.FieldSettingsList)
            {
                if (item != null)
                {
                    // Only the setting that matches the field's type is checked, so leftover
                    // barcode settings on other field types never count as used.
                    if (item.m_FieldType == DocumentTypeBean.FIELD_TYPE.BARCODE && pred(item.BarcodeSetting))
                    {
                        return true;
                    }

                    //JSONParsing
                    if (item.m_FieldType == DocumentTypeBean.FIELD_TYPE.JSONPARSING && pred(item.JSONParsingSetting))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        #endregion

        public static void SetFieldRequired(Field field, bool bSet)
        {
            if (field == null)
            {
                return;
            }

            // A required field must be editable and visible, so read-only and hidden are cleared.
            // Clearing required changes nothing else.
            if (bSet)
            {
                field.m_bRequire = true;
                field.m_bReadOnly = false;
                field.m_bIsHideField = false;
            }
            else
            {
                field.m_bRequire = false;
            }
        }

        public static void SetFieldReadOnly(Field field, bool bSet)
        {
            if (field == null)
            {
                return;
            }

            // Read-only and required cannot both be on. Setting read-only clears required, but
            // visibility is left unchanged.
            if (bSet)
            {
                field.m_bReadOnly = true;
                field.m_bRequire = false;
            }
            else
            {
                field.m_bReadOnly = false;
            }
        }

        /// <summary>
        /// Correct hide field settings for the field
        /// If the field is using any of rules, then make it to be not hide. 
        /// 
        /// If the field cannot be set to hide, then set not hide
        /// 
        /// </summary>
        /// <param name="field"></param>
        public static void CorrectFieldHide(Field field)
        {
            if (field == null)
            {
                return;
            }

            // This only ever clears the hide flag, never sets it.
            if (ConfigCheckFunc.IsFieldUsingRules(field) || !ConfigCheckFunc.CanFieldSetHide(field))
            {
                field.m_bIsHideField = false;
            }
        }


        /// <summary>
        /// Convert field to basic, which cannot use any of previous settings
        /// </summary>
        /// <param name="field"></param>
        public static void ConverFieldToBasic(Field field)
        {
            if (field == null)
            {
                return;
            }

            field.m_bUseCharacterMask = false;
            field.m_bUseLength = false;
            field.m_bUseNumericValue = false;
            field.m_bRequire = false;
            field.m_bReadOnly = false;
            field.m_bSticky = false;
            field.m_bIsHideField = false;
            field.m_bUseDatabaseLookup = false;
            field.m_bDatabaseLookup = false;
            // Fresh objects replace the split and column settings rather than clearing them, so
            // other holders of the old instances keep their values.
            field.SplitSetting = new Split();
            field.SPSColumnInfo = new SPSFieldInfo();

            // Resets to the all-pages state, using the same -1 page convention as CreateField.
            field.m_bAllPagesApplied = true;
            field.m_iAppliedPageNo = -1;

        }

        public static Field CreateField(string name, DocumentTypeBean.FIELD_TYPE type, bool allPagesApplied = false)
        {
            Field field;
            field = new Field
            {
                m_strFieldName = name,
                m_FieldType = type,
                m_strFieldID = "ID" + DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                m_bAllPagesApplied = allPagesApplied,
                m_iAppliedPageNo = allPagesApplied ? -1 : 1,
            };

            return field;
        }

    }
}
