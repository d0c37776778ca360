/*
 * Reads per-field configuration out of an XmlDocument and returns it as a list of Field objects.
 * The node at RootName/strNodeName is located, and each of its children becomes one Field. That
 * child's elements are read as name/value attribute pairs. First-level names set the field's own
 * members through a switch. Elements nested under each of them set sub-settings (barcode, OCR,
 * choice list, database lookup, split, JSON parsing, column info) through an if/else chain.
 * Unparsable numbers and enums fall back per key, and passwords pass through one shared
 * EncodePassword instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;


namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// 文書情報Beanマネージャークラス
    /// </summary>
    public partial class DocumentTypeBeanManager
    {
        /*************************************************************************
            メソッド名　　　：C.Field情報を取得する
            プログラム名　　：DocumentTypeBeanManager.cs
            入力引数　　　　：XmlDocument，ノード名
            戻り値　　　　　：Field情報リスト
            処理概要　　　　：

                            ドキュメントから、指定のBean情報を取得する
        *************************************************************************/
        private List<Field> GetFieldListSettings(System.Xml.XmlDocument xmlDoc, string strNodeName)
        {

            // Created before any check, so every path that finds nothing still returns an empty
            // list rather than null. Fields are appended in the order their nodes appear under the
            // named node.
            List<Field> fieldsList = new List<Field>();
            // One instance serves the whole call. It decrypts both password columns,
            // ChoiceDataBasePassword and FieldDataBaseLookUpPassword, for every field read below,
            // so it is never recreated per field.
            EncodePassword encode = new EncodePassword();
            // DocumentElement is null for a document without a root element; in that case nothing
            // is read and the empty list from the top is returned.
            System.Xml.XmlNode xNodeRoot = xmlDoc.DocumentElement;
            if (xNodeRoot != null)
            {
                // The path joins the root's qualified name and the requested node name and is
                // evaluated as XPath from the document. For a root named Settings and strNodeName
                // Fields, the query is Settings/Fields. SelectSingleNode keeps only the first
                // match, so a second node of the same name is never read. strNodeName is XPath
                // text, so characters such as '/' or '[' change the query instead of being matched
                // literally.
                System.Xml.XmlNode xNodeFields = xmlDoc.SelectSingleNode(xNodeRoot.Name + "/" + strNodeName);
                // No matching node means no fields, and the empty list is returned unchanged.
                if (xNodeFields != null)
                {
                    // Each child of the named node is treated as one field. Their tag names are
                    // never checked; only their position under this node matters.
                    System.Xml.XmlNodeList xNodeListFields = xNodeFields.ChildNodes;
                    if (xNodeListFields != null)
                    {
                        // Every child node yields exactly one Field, so the result count equals
                        // the child count. A child with no element children of its own, such as a
                        // comment node, still produces a Field that holds only what its
                        // constructor set.
                        foreach (System.Xml.XmlNode nodeField in xNodeListFields)
                        {
                            // A fresh Field per node. A key absent from the XML is never assigned,
                            // so that member keeps whatever the Field constructor gave it. The
                            // catch-block fallbacks below apply only when a key is present but its
                            // text fails to parse. The code writes straight into sub-objects such
                            // as FieldImage, ManualEntryDetectRange, BarcodeSetting, OcrSetting
                            // and ChoiceList, so they must already exist once the Field is
                            // constructed.
                            Field objField = new Field();
                            // The typed foreach casts each child node to XmlElement, so every
                            // child of a field node must be an element. Any other node type raises
                            // InvalidCastException, and no catch surrounds the loop, so the
                            // exception leaves the method and no list is returned.
                            foreach (System.Xml.XmlElement xElement in nodeField)
                            {
                                // Dispatch is on the name attribute, compared ordinally and
                                // case-sensitively, so 'fieldname' matches nothing. Unknown names
                                // are ignored without error, and their nested elements are still
                                // processed below. If the same name appears twice under one field,
                                // the later element overwrites the earlier value.
                                switch (xElement.GetAttribute("name"))
                                {
                                    // int.Parse uses the current culture and throws on missing,
                                    // non-numeric or out-of-range text, and the catch then stores
                                    // 0. For example, '300' stores 300, while '300dpi' or
                                    // '99999999999' (beyond int range) stores 0.
                                    case "FieldPageDpi":
                                        try
                                        {
                                            objField.FieldImage.m_iPageDpi = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.FieldImage.m_iPageDpi = 0;
                                        }

                                        break;

                                    // Width follows the same parse-or-zero rule as DPI and is
                                    // parsed on its own, so a bad width leaves the stored DPI and
                                    // height untouched.
                                    case "FieldPageWidth":
                                        try
                                        {
                                            objField.FieldImage.m_iPageWidth = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.FieldImage.m_iPageWidth = 0;
                                        }
                                        break;

                                    // Height uses the same parse-or-zero rule, independent of
                                    // width.
                                    case "FieldPageHeight":
                                        try
                                        {
                                            objField.FieldImage.m_iPageHeight = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.FieldImage.m_iPageHeight = 0;
                                        }
                                        break;

                                    // The integer is cast straight to the enum without checking
                                    // that it names a defined member, so '8' stores (BIT_COUNT)8
                                    // whether or not such a member exists. Only text that
                                    // int.Parse rejects reaches the NONE fallback.
                                    case "FieldPageBitCount":
                                        try
                                        {
                                            objField.FieldImage.m_PageBitCount = (DocumentTypeBean.BIT_COUNT)int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.FieldImage.m_PageBitCount = DocumentTypeBean.BIT_COUNT.NONE;
                                        }
                                        break;

                                    // Same unchecked enum cast for the rotation. Unparsable text
                                    // falls back to ORIENTATION_0, while any integer, defined or
                                    // not, is kept as given.
                                    case "FieldPageRotate":
                                        try
                                        {
                                            objField.FieldImage.m_PageRotate = (PageInfo.ORIENTATION)int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.FieldImage.m_PageRotate = PageInfo.ORIENTATION.ORIENTATION_0;
                                        }
                                        break;

                                    // String keys are copied verbatim with no parsing, so they
                                    // have no fallback, and leading or trailing spaces in the
                                    // attribute are kept.
                                    case "FieldPageFileName":
                                        objField.FieldImage.m_strPageFileName = xElement.GetAttribute("value");
                                        break;

                                    case "FieldTestShowString":
                                        objField.FieldImage.m_strTestShowString = xElement.GetAttribute("value");
                                        break;

                                    // ICR mode uses the unchecked enum cast with SIMPLETEXT as
                                    // fallback. The nested OcrIcrModeType key later applies the
                                    // same enum and fallback, but into OcrSetting, so the two
                                    // modes are stored separately and can differ.
                                    case "ManualEntryIcrModeType":
                                        try
                                        {
                                            objField.ManualEntryIcrModeType = (DocumentTypeBean.ICR_MODETYPE)int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.ManualEntryIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
                                        }
                                        break;

                                    // Unparsable text length becomes 1 rather than 0, matching the
                                    // OcrIcrTextLength fallback further down.
                                    case "ManualEntryIcrTextLength":
                                        try
                                        {
                                            objField.ManualEntryIcrTextLength = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.ManualEntryIcrTextLength = 1;
                                        }
                                        break;
                                    // The four manual-entry range edges are parsed independently,
                                    // each falling back to 0, so one bad edge leaves the others
                                    // intact. No check is made that top lies above bottom or left
                                    // lies left of right.
                                    case "ManualEntryDetectRangeTop":
                                        try
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeTop = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeTop = 0;
                                        }
                                        break;

                                    case "ManualEntryDetectRangeBottom":
                                        try
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeBottom = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeBottom = 0;
                                        }
                                        break;

                                    case "ManualEntryDetectRangeLeft":
                                        try
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeLeft = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeLeft = 0;
                                        }
                                        break;

                                    case "ManualEntryDetectRangeRight":
                                        try
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeRight = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.ManualEntryDetectRange.m_iDetectRangeRight = 0;
                                        }
                                        break;

                                    // Name and ID are stored verbatim. IDs are not checked for
                                    // uniqueness across the returned list, so two nodes with the
                                    // same FieldID give two Field entries.
                                    case "FieldName":
                                        objField.m_strFieldName = xElement.GetAttribute("value");
                                        break;

                                    case "FieldID":
                                        objField.m_strFieldID = xElement.GetAttribute("value");
                                        break;

                                    // The key text must match exactly as written in this case
                                    // label; the value goes into FieldFromSharpointID without
                                    // parsing.
                                    case "SharpointID":
                                        objField.FieldFromSharpointID = xElement.GetAttribute("value");
                                        break;

                                    // Field type falls back to NONE; as with the other enum keys,
                                    // any parsable integer is cast through unchecked.
                                    case "FieldType":
                                        try
                                        {
                                            objField.m_FieldType = (DocumentTypeBean.FIELD_TYPE)int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_FieldType = DocumentTypeBean.FIELD_TYPE.NONE;
                                        }
                                        break;

                                    // An unparsable system value type falls back to PROFILE_NAME,
                                    // a concrete member rather than a none value.
                                    case "SystemValueType":
                                        try
                                        {
                                            objField.m_SystemValueType = (DocumentTypeBean.SYSTEM_VALUE_TYPE)int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_SystemValueType = DocumentTypeBean.SYSTEM_VALUE_TYPE.PROFILE_NAME;
                                        }
                                        break;

                                    // An unparsable date format falls back to DDMMYYYY.
                                    case "SystemDateFormat":
                                        try
                                        {
                                            objField.m_SystemDateFormat = (DocumentTypeBean.FIELD_DATE_FORMAT)int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_SystemDateFormat = DocumentTypeBean.FIELD_DATE_FORMAT.DDMMYYYY;
                                        }
                                        break;

                                    // Stored verbatim into m_strSystemEnvironmentValue.
                                    case "EnvironmentValue":
                                        objField.m_strSystemEnvironmentValue = xElement.GetAttribute("value");
                                        break;

                                    // Boolean keys are converted by XmlTool.GetXMLBoolVal, and
                                    // this method adds no fallback of its own, so how unexpected
                                    // text is handled rests on that helper.
                                    case "FieldRequire":
                                        objField.m_bRequire = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    case "FieldReadOnly":
                                        objField.m_bReadOnly = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    case "FieldSticky":
                                        objField.m_bSticky = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    case "FieldDatabaseLookup":
                                        objField.m_bDatabaseLookup = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    case "FieldHideField":
                                        objField.m_bIsHideField = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    // Unlike the other integers here, an unparsable metadata index
                                    // falls back to -1, keeping it apart from a real index 0: '0'
                                    // stores 0, while 'x' stores -1.
                                    case "FieldMetadataIndex":
                                        try
                                        {
                                            objField.m_iMetadataIndex = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_iMetadataIndex = -1;
                                        }
                                        break;

                                    case "UseCharacterMask":
                                        objField.m_bUseCharacterMask = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    // The mask rule text is stored whether or not UseCharacterMask
                                    // is set; the two keys are read independently.
                                    case "CharacterMaskRule":
                                        objField.m_strUseCharacterRulesMask = xElement.GetAttribute("value");
                                        break;

                                    case "UseLength":
                                        objField.m_bUseLength = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    // Length limits go through XmlTool.GetXMLIntVal instead of the
                                    // try/catch pattern, with 1 passed for MinLength and 10 for
                                    // MaxLength as its second argument. No ordering between the
                                    // two limits is enforced here.
                                    case "MinLength":
                                        objField.m_iMinLength = XmlTool.GetXMLIntVal(xElement.GetAttribute("value"), 1);
                                        break;

                                    case "MaxLength":
                                        objField.m_iMaxLength = XmlTool.GetXMLIntVal(xElement.GetAttribute("value"), 10);
                                        break;

                                    case "UseNumericValue":
                                        objField.m_bUseNumericValue = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    // double.Parse follows the current culture with thousands
                                    // separators allowed. Under a culture whose decimal separator
                                    // is ',', the text '12.5' can read as 125 instead of 12.5.
                                    // Text that fails to parse sets the maximum to 10.
                                    case "MaxNumericValue":
                                        try
                                        {
                                            objField.m_dMaxNumericValue = double.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_dMaxNumericValue = 10;
                                        }
                                        break;

                                    // The minimum falls back to 1, so when both bounds fail to
                                    // parse the pair becomes 1 to 10. No check is made that the
                                    // minimum stays below the maximum.
                                    case "MinNumericValue":
                                        try
                                        {
                                            objField.m_dMinNumericValue = double.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_dMinNumericValue = 1;
                                        }
                                        break;

                                    // AllPagesApplied and AppliedPageNo are read independently, so
                                    // a page number is stored even when the all-pages flag is
                                    // true.
                                    case "AllPagesApplied":
                                        objField.m_bAllPagesApplied = XmlTool.GetXMLBoolVal(xElement.GetAttribute("value"));
                                        break;

                                    // An unparsable page number falls back to 1.
                                    case "AppliedPageNo":
                                        try
                                        {
                                            objField.m_iAppliedPageNo = int.Parse(xElement.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.m_iAppliedPageNo = 1;
                                        }
                                        break;

                                    // The field result text is stored verbatim.
                                    case "FieldResult":
                                        objField.m_strFieldResult = xElement.GetAttribute("value");
                                        break;

                                }

                                // Nested elements are read under every first-level element,
                                // whatever its name. The parent's name does not select which group
                                // a nested key writes into; only the nested key's own name does.
                                System.Xml.XmlNodeList xBeanColumn = xElement.ChildNodes;
                                // Same typed-foreach cast as above, so children of a first-level
                                // element must all be elements. Keys handled by the switch are
                                // ignored at this level, and the keys below are ignored at the
                                // first level.
                                foreach (System.Xml.XmlElement xColumn in xBeanColumn)
                                {
                                    // Each branch compares the name attribute ordinally and
                                    // case-sensitively, top to bottom. The first equal name wins,
                                    // unmatched names are skipped silently, and a column without a
                                    // name attribute matches no branch.
                                    if (xColumn.GetAttribute("name").Equals("CombinationMetaDataID"))
                                    {
                                        // The list is created on the first entry and reused
                                        // afterwards. Repeated CombinationMetaDataID columns
                                        // therefore accumulate in document order, duplicates
                                        // included: two columns with value 'A' give a list of two
                                        // entries.
                                        if (objField.m_strCombinationMetaDataIDList == null)
                                        {
                                            objField.m_strCombinationMetaDataIDList = new List<string>();
                                        }
                                        objField.m_strCombinationMetaDataIDList.Add(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("BarcodeSepAreaSelected"))
                                    {
                                        // Each barcode flag is set independently, so any
                                        // combination of symbologies can be stored, including none
                                        // at all.
                                        objField.BarcodeSetting.m_bAreaSelected = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeCodabar"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeCodabar = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeCode128"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeCode128 = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeCode39"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeCode39 = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeITF"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeITF = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeUpcEanJan"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeUpcEanJan = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypePDF417"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypePDF417 = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeQRCode"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeQRCode = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeDataMatrix"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeDataMatrix = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsBarcodeTypeAztecCode"))
                                    {
                                        objField.BarcodeSetting.IsBarcodeTypeAztecCode = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("BarcodeDetectRangeTop"))
                                    {
                                        // Barcode range edges use the parse-or-zero rule and go
                                        // into BarcodeSetting.BarcodeSepRange. This object is
                                        // separate from ManualEntryDetectRange and OcrSepRange
                                        // even though the edge members share names.
                                        try
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeTop = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeTop = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("BarcodeDetectRangeBottom"))
                                    {
                                        try
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeBottom = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeBottom = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("BarcodeDetectRangeLeft"))
                                    {
                                        try
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeLeft = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeLeft = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("BarcodeDetectRangeRight"))
                                    {
                                        try
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeRight = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.BarcodeSetting.BarcodeSepRange.m_iDetectRangeRight = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OCRLanguage"))
                                    {
                                        // The OCR language falls back to ENGLISH on unparsable
                                        // text; as with other enum casts, an undefined integer is
                                        // kept.
                                        try
                                        {
                                            objField.OcrSetting.iOCRLanguage = (DocumentTypeBean.LANG_ID_TYPE)int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.iOCRLanguage = DocumentTypeBean.LANG_ID_TYPE.ENGLISH;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrIcrModeType"))
                                    {
                                        try
                                        {
                                            objField.OcrSetting.iIcrModeType = (DocumentTypeBean.ICR_MODETYPE)int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.iIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
                                        }

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrIcrTextLength"))
                                    {
                                        // Falls back to 1, like ManualEntryIcrTextLength at the
                                        // first level.
                                        try
                                        {
                                            objField.OcrSetting.iIcrTextLength = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.iIcrTextLength = 1;
                                        }

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrSepAreaSelected"))
                                    {
                                        // The OCR area flag is stored separately from the barcode
                                        // and JSON parsing area flags, so the three can differ.
                                        objField.OcrSetting.m_bAreaSelected = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrDetectRangeTop"))
                                    {
                                        // OCR range edges use parse-or-zero and go into
                                        // OcrSetting.OcrSepRange, separate from the barcode and
                                        // manual-entry ranges.
                                        try
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeTop = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeTop = 0;
                                        }

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrDetectRangeBottom"))
                                    {
                                        try
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeBottom = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeBottom = 0;
                                        }

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrDetectRangeLeft"))
                                    {
                                        try
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeLeft = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeLeft = 0;
                                        }

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OcrDetectRangeRight"))
                                    {
                                        try
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeRight = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.OcrSetting.OcrSepRange.m_iDetectRangeRight = 0;
                                        }

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceDataBaseUserName"))
                                    {
                                        // Two separate database groups exist. The ChoiceDataBase
                                        // keys write into ChoiceList.m_ChoiceListDataBase, and the
                                        // FieldDataBaseLookUp keys write into DatabaseLookup, so
                                        // values from one never fill the other.
                                        objField.ChoiceList.m_ChoiceListDataBase.m_strUserName = xColumn.GetAttribute("value");

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceDataBaseTable"))
                                    {
                                        objField.ChoiceList.m_ChoiceListDataBase.m_strTable = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceDataBaseChoiceField"))
                                    {
                                        objField.ChoiceList.m_ChoiceListDataBase.m_strChoiceField = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceDataBasePassword"))
                                    {
                                        // The stored value is the result of DecryptCookie on the
                                        // attribute text, not the raw text. This call sits outside
                                        // any try block, so an exception from it leaves the method
                                        // and no list is returned.
                                        objField.ChoiceList.m_ChoiceListDataBase.m_strPassword = encode.DecryptCookie(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceDataBaseDataSource"))
                                    {
                                        objField.ChoiceList.m_ChoiceListDataBase.m_strDataSource = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("FieldDataBaseLookUpUserName"))
                                    {
                                        objField.DatabaseLookup.m_strUserName = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("FieldDataBaseLookUpTable"))
                                    {
                                        objField.DatabaseLookup.m_strTable = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("FieldDataBaseLookUpChoiceField"))
                                    {
                                        objField.DatabaseLookup.m_strChoiceField = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("FieldDataBaseLookUpPassword"))
                                    {
                                        // The lookup password takes the same decryption path
                                        // through the shared instance and is stored only in
                                        // decrypted form.
                                        objField.DatabaseLookup.m_strPassword = encode.DecryptCookie(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("FieldDataBaseLookUpDataSource"))
                                    {
                                        objField.DatabaseLookup.m_strDataSource = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceImportFromDatabase"))
                                    {
                                        // The import flag is read independently of the choice
                                        // database keys, which are stored even when this flag is
                                        // false.
                                        objField.ChoiceList.m_bImportFromDatabase = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));

                                    }
                                    else if (xColumn.GetAttribute("name").Equals("DataBaseLookUpChoiceFieldList"))
                                    {
                                        // Built the same lazy way as CombinationMetaDataID, in
                                        // document order with duplicates kept. This list belongs
                                        // to DatabaseLookup, not to the choice-list database
                                        // further down.
                                        if (objField.DatabaseLookup.m_strChoiceFieldList == null)
                                        {
                                            objField.DatabaseLookup.m_strChoiceFieldList = new List<string>();
                                        }
                                        objField.DatabaseLookup.m_strChoiceFieldList.Add(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceListString"))
                                    {
                                        // The choice list text is stored as one string and is not
                                        // split here.
                                        objField.ChoiceList.m_strChoiceList = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("ChoiceListDataBaseFieldList"))
                                    {
                                        // A third independent list, for the choice-list database,
                                        // built the same lazy way and kept apart from the
                                        // DatabaseLookup list above.
                                        if (objField.ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList == null)
                                        {
                                            objField.ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList = new List<string>();
                                        }
                                        objField.ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList.Add(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OtherFieldFieldID"))
                                    {
                                        // These three keys are stored as the raw attribute text,
                                        // even though the member names begin with m_bIs.
                                        objField.m_bIsUsingDatabaseLookupFromOtherFieldID = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OtherFieldTableName"))
                                    {
                                        objField.m_bIsUsingDatabaseLookupFromOtherFieldTableName = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("OtherFieldFieldName"))
                                    {
                                        objField.m_bIsUsingDatabaseLookupFromOtherFieldFieldName = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("RefSplitFieldID"))
                                    {
                                        // The split reference ID is stored verbatim.
                                        objField.m_strRefSplitFieldID = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("RefSplitFieldUseNo"))
                                    {
                                        // RefSplitFieldUseNo, RefCustomSplitStart and
                                        // RefCustomSplitEnd each fall back to 1 on unparsable
                                        // text. With all three bad, start and end both become 1,
                                        // and no start-before-end check is made.
                                        try
                                        {
                                            objField.m_iRefSplitFieldUseNo = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch (Exception)
                                        {
                                            objField.m_iRefSplitFieldUseNo = 1;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("RefCustomSplitStart"))
                                    {
                                        try
                                        {
                                            objField.m_iRefCustomSplitStart = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch (Exception)
                                        {
                                            objField.m_iRefCustomSplitStart = 1;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("RefCustomSplitEnd"))
                                    {
                                        try
                                        {
                                            objField.m_iRefCustomSplitEnd = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch (Exception)
                                        {
                                            objField.m_iRefCustomSplitEnd = 1;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("IsUseSplit"))
                                    {
                                        // The split flag is read independently of SplitType,
                                        // SplitCharacter and SplitWordLength, which are stored
                                        // whether or not it is set.
                                        objField.SplitSetting.m_bIsUseSplit = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SplitType"))
                                    {
                                        // SplitType uses the unchecked enum cast with CHAR as
                                        // fallback.
                                        try
                                        {
                                            objField.SplitSetting.Type = (SPLITTYPE)int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch (Exception)
                                        {
                                            objField.SplitSetting.Type = SPLITTYPE.CHAR;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SplitCharacter"))
                                    {
                                        // The split character is stored verbatim and its length is
                                        // not checked, so a multi-character value is kept whole.
                                        objField.SplitSetting.m_strCharacter = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SplitWordLength"))
                                    {
                                        // An unparsable word length falls back to 1.
                                        try
                                        {
                                            objField.SplitSetting.m_iWordLength = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch (Exception)
                                        {
                                            objField.SplitSetting.m_iWordLength = 1;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("RefJSONPARSINGFieldID"))
                                    {
                                        // The JSON parsing group mirrors the barcode group: the
                                        // same flag set under a JSONPARSE prefix, written into
                                        // JSONParsingSetting rather than BarcodeSetting.
                                        objField.m_strRefJSONPARSINGFieldID = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEAreaSelected"))
                                    {
                                        objField.JSONParsingSetting.m_bAreaSelected = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeCodabar"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeCodabar = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeCode128"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeCode128 = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeCode39"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeCode39 = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeITF"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeITF = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeUpcEanJan"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeUpcEanJan = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypePDF417"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypePDF417 = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeQRCode"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeQRCode = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeDataMatrix"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeDataMatrix = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSEBarcodeTypeAztecCode"))
                                    {
                                        objField.JSONParsingSetting.IsBarcodeTypeAztecCode = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSERangeTop"))
                                    {
                                        // Range edges use parse-or-zero and go into
                                        // JSONParsingSetting.BarcodeSepRange, a different object
                                        // from BarcodeSetting.BarcodeSepRange.
                                        try
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeTop = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeTop = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSERangeBottom"))
                                    {
                                        try
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeBottom = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeBottom = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSERangeLeft"))
                                    {
                                        try
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeLeft = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeLeft = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("JSONPARSERangeRight"))
                                    {
                                        try
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeRight = int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.JSONParsingSetting.BarcodeSepRange.m_iDetectRangeRight = 0;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColColumnType"))
                                    {
                                        // The column type uses the unchecked enum cast with NONE
                                        // as fallback.
                                        try
                                        {
                                            objField.SPSColumnInfo.ColumnType = (SPSColType)int.Parse(xColumn.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            objField.SPSColumnInfo.ColumnType = SPSColType.NONE;
                                        }
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColNumShowAsPer"))
                                    {
                                        objField.SPSColumnInfo.NumShowAsPercent = XmlTool.GetXMLBoolVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColUniqueVal"))
                                    {
                                        // Only this key uses GetXMLBoolExVal; every other flag in
                                        // the method goes through GetXMLBoolVal. The result goes
                                        // to EnforceUniqueValue.
                                        objField.SPSColumnInfo.EnforceUniqueValue = XmlTool.GetXMLBoolExVal(xColumn.GetAttribute("value"));
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColCurrFmt"))
                                    {
                                        // The currency format is converted by GetXMLIntVal with
                                        // CommonFunc.CURRENCY_DEFAULT_LCID passed as its second
                                        // argument.
                                        objField.SPSColumnInfo.CurrencyFormat = XmlTool.GetXMLIntVal(xColumn.GetAttribute("value"), CommonFunc.CURRENCY_DEFAULT_LCID);
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColDecimals"))
                                    {
                                        // Decimals is kept as text, not parsed into a number.
                                        objField.SPSColumnInfo.Decimals = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColDateFmt"))
                                    {
                                        // The date format and the display format are stored
                                        // verbatim and independently of each other.
                                        objField.SPSColumnInfo.DateTimeFormat = xColumn.GetAttribute("value");
                                    }
                                    else if (xColumn.GetAttribute("name").Equals("SPSColDateDisplayFmt"))
                                    {
                                        objField.SPSColumnInfo.DateTimeDisplayFormat = xColumn.GetAttribute("value");
                                    }
                                }
                            }
                            if (fieldsList == null)
                            {
                                fieldsList = new List<Field>();
                            }
                            // Added only after all of the node's elements have been read, so each
                            // Field in the list is complete. Its position matches its node's
                            // position among the children.
                            fieldsList.Add(objField);

                        }
                    }
                }
            }

            // Never null. The result is either the initial empty list, when the root or named node
            // is missing or has no children, or one Field per child in document order.
            return fieldsList;
        }
    }
}
