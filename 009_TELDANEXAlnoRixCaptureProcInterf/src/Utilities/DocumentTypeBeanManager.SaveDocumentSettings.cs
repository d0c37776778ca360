/*
 * Turns a document type's settings into XML and keeps a PSC profile list in step with them.
 * CreateFolderAndNameSchema and CreateSeparation build lists of name/value "item" elements, and
 * CreateSeparation also builds nested Barcode, Patchcode and OCR groups; the caller must attach
 * them to a document. SaveDocumentSettings stores the given settings in the shared
 * documentTypeBean field. It then writes a skeleton file under a timestamped temporary name,
 * passes the loaded document to SetDocumentSettings, saves it and copies it over the target,
 * retrying on some failures. UpdatePscSettingsDocumentInfo summarizes documentTypeBean into a
 * DocumentProfileInfo and replaces or appends it in the PSC list. LoadPscSettingsPart copies a few
 * of those fields back the other way, and UpdateEditableString and UpdateReleaseFolder patch
 * single values in an existing profile file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class DocumentTypeBeanManager
    {
        #region 创建XML字符集合函数
        /// <summary>
        /// 创建Folder And Schema列表
        /// </summary>
        /// <param name="folderAndNameSchema">Folder And Schema单项</param>
        /// <param name="doc">xml文档</param>
        /// <returns>xml字符串列表</returns>
        private List<XmlElement> CreateFolderAndNameSchema(FolderAndNameSchema folderAndNameSchema, XmlDocument doc)
        {
            // The elements are created by doc but not attached to it. The caller must append them,
            // and because doc owns them they can only be appended into that same document.
            var tempXmlElements = new List<XmlElement>();
            // xmlElementCount always equals the index of the element just added: each block adds
            // one element, sets both attributes on it by that index, then increments. Dropping or
            // moving an increment makes later SetAttribute calls hit the wrong element or throw
            // ArgumentOutOfRangeException.
            var xmlElementCount = 0;
            //1
            tempXmlElements.Add(doc.CreateElement("item"));
            // Every entry has the shape <item name="..." value="..."/>, and the name is the key a
            // reader looks up, so renaming one changes the file format. Booleans are stored as the
            // text 1 or 0; for example, m_bUseOutputFolder true gives value="1".
            tempXmlElements[ xmlElementCount].SetAttribute("name", "UseOutputFolder");
            tempXmlElements[xmlElementCount].SetAttribute("value", (folderAndNameSchema.m_bUseOutputFolder ? 1 : 0).ToString());
            xmlElementCount++;
            //2
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "OutputFolderPath");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_strOutputFolder);
            xmlElementCount++;
            //3
            tempXmlElements.Add(doc.CreateElement("item"));
            // The display path and the FTP display path are separate entries even though both step
            // comments read 3, so the list ends up with 17 items, not 16.
            tempXmlElements[xmlElementCount].SetAttribute("name", "OutputShowFolderPath");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_strOutputShowFolder);
            xmlElementCount++;
            //3
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount]
                .SetAttribute("name", "OutputShowFolderPathForFTP");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_strOutputShowFolderForFTP);
            xmlElementCount++;
            //4
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "ImageFileName");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_strImageFileName);
            xmlElementCount++;
            //5
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "UpdateDocument");
            tempXmlElements[xmlElementCount].SetAttribute("value", (folderAndNameSchema.m_bUpdateDocument ? 1 : 0).ToString());
            xmlElementCount++;
            //6
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "UpdatePage");
            tempXmlElements[xmlElementCount].SetAttribute("value", (folderAndNameSchema.m_bUpdatePage ? 1 : 0).ToString());
            xmlElementCount++;
            //7
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "EditDocumentCounter");
            tempXmlElements[xmlElementCount].SetAttribute("value", (folderAndNameSchema.m_bEditDocumentCounter ? 1 : 0).ToString());
            xmlElementCount++;
            //8
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "EditPageCounter");
            tempXmlElements[xmlElementCount].SetAttribute("value", (folderAndNameSchema.m_bEditPageCounter ? 1 : 0).ToString());
            xmlElementCount++;
            //9
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "EditableString");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_strEditableString);
            xmlElementCount++;
            //10
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "DocStartValue");
            // Integers are written with ToString, so a DocStartValue of 1 is stored as value="1"
            // and read back as text.
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_iDocStartValue.ToString());
            xmlElementCount++;
            //11
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "PageStartValue");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_iPageStartValue.ToString());
            xmlElementCount++;
            //12
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "DigitsFix");
            tempXmlElements[xmlElementCount].SetAttribute("value", (folderAndNameSchema.m_bDigitsFix ? 1 : 0).ToString());
            xmlElementCount++;
            //13
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "DcMinDigit");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_iDcMinDigit.ToString());
            xmlElementCount++;
            //14
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "PcMinDigit");
            tempXmlElements[xmlElementCount].SetAttribute("value", folderAndNameSchema.m_iPcMinDigit.ToString());
            xmlElementCount++;
            //15
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "FileFormat");
            // Enums are stored as their underlying int, not their name, so renumbering the output
            // file type or compression enum changes what existing files mean.
            tempXmlElements[xmlElementCount].SetAttribute("value", ((int)folderAndNameSchema.m_OutputFileType).ToString());
            xmlElementCount++;
            //16
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[xmlElementCount].SetAttribute("name", "CompressionType");
            tempXmlElements[xmlElementCount].SetAttribute("value", ((int)folderAndNameSchema.m_CompressionType).ToString());
            // The last block needs no increment because nothing follows. The returned list has 17
            // elements in the order written above.
            return tempXmlElements;
        }

        /// <summary>
        /// 创建自动分割选项列表
        /// </summary>
        /// <param name="separator">自动分割选项</param>
        /// <param name="doc">xml文档</param>
        /// <returns>xml字符串列表</returns>
        private List<XmlElement> CreateSeparation(Separator separator, XmlDocument doc)
        {
            // Returns 33 elements. Indexes 0 to 29 are flat item entries, followed by the group
            // elements Barcode at 30, Patchcode at 31 and OCR at 32, each holding its own item
            // children.
            var tempXmlElements = new List<XmlElement>();
            // icnt is the index of the current top-level element, kept in step with each Add as in
            // CreateFolderAndNameSchema. After the last flat item it points at the slot the
            // Barcode group takes.
            int icnt = 0;
            //SeparationImage.PageDpi
            tempXmlElements.Add(doc.CreateElement("item"));
            // Separation-image entries use the prefix Separate and OCR-image entries the prefix
            // SeparateOcr, which keeps the two sets of dpi, size, bit count, file name and test
            // string distinct in one flat list.
            tempXmlElements[icnt].SetAttribute("name", "SeparatePageDpi");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationImage.m_iPageDpi.ToString());
            icnt++;
            //SeparationImage.PageWidth
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "SeparatePageWidth");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationImage.m_iPageWidth.ToString());
            icnt++;
            //SeparationImage.PageHeight
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparatePageHeight");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationImage.m_iPageHeight.ToString());
            icnt++;
            //SeparationImage.PageBitCount
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparatePageBitCount");
            // The bit count is an enum saved as its int value, like the output file type in
            // CreateFolderAndNameSchema.
            tempXmlElements[icnt].SetAttribute("value", ((int)separator.SeparationImage.m_PageBitCount).ToString());
            icnt++;
            //SeparationImage.PageFileName
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "SeparatePageFileName");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationImage.m_strPageFileName);
            icnt++;
            //SeparationImage.TestShowString
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateTestShowString");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationImage.m_strTestShowString);
            icnt++;
            //SeparationOcrImage.PageDpi
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateOcrPageDpi");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationOcrImage.m_iPageDpi.ToString());
            icnt++;
            //SeparationOcrImage.PageWidth
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateOcrPageWidth");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationOcrImage.m_iPageWidth.ToString());
            icnt++;
            //SeparationOcrImage.PageHeight
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateOcrPageHeight");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationOcrImage.m_iPageHeight.ToString());
            icnt++;
            //SeparationOcrImage.PageBitCount
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateOcrPageBitCount");
            tempXmlElements[icnt].SetAttribute("value", ((int)separator.SeparationOcrImage.m_PageBitCount).ToString());
            icnt++;
            //SeparationOcrImage.PageFileName
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateOcrPageFileName");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationOcrImage.m_strPageFileName);
            icnt++;
            //SeparationOcrImage.TestShowString
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt]
                .SetAttribute("name", "SeparateOcrTestShowString");
            tempXmlElements[icnt].SetAttribute("value", separator.SeparationOcrImage.m_strTestShowString);
            icnt++;
            //UseBlankPageSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UseBlankPageSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUseBlankPageSep ? 1 : 0).ToString());
            icnt++;
            //RemoveBlankPageSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "RemoveBlankPageSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bRemoveBlankPageSep ? 1 : 0).ToString());
            icnt++;
            //UsePageCountSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UsePageCountSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUsePageCountSep ? 1 : 0).ToString());
            icnt++;
            //PageCountSepNumber
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "PageCountSepNumber");
            // m_sPageCountSepNumber is written with ToString, so 5 is stored as value="5".
            tempXmlElements[icnt].SetAttribute("value", separator.m_sPageCountSepNumber.ToString());
            icnt++;
            //UsePatchCodeSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UsePatchCodeSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUsePatchCodeSep ? 1 : 0).ToString());
            icnt++;
            //RemovePatchCodeSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "RemovePatchCodeSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bRemovePatchCodeSep ? 1 : 0).ToString());
            icnt++;
            //UseBarcodeSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UseBarcodeSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUseBarcodeSep ? 1 : 0).ToString());
            icnt++;
            //RemoveBarcodeSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "RemoveBarcodeSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bRemoveBarcodeSep ? 1 : 0).ToString());
            icnt++;
            //UseOcrField
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UseOcrField");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUseOcrField ? 1 : 0).ToString());
            icnt++;
            //UseBarcodeField
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UseBarcodeField");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUseBarcodeField ? 1 : 0).ToString());
            icnt++;
            //OcrValue
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "OcrValue");
            tempXmlElements[icnt].SetAttribute("value", separator.m_strOcrValue);
            icnt++;
            //OcrFieldId
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "OcrFieldId");
            tempXmlElements[icnt].SetAttribute("value", separator.m_strOcrFieldId);
            icnt++;
            //BarcodeFieldId
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "BarcodeFieldId");
            tempXmlElements[icnt].SetAttribute("value", separator.m_strBarcodeFieldId);
            icnt++;
            //UseHardWareSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UseHardWareSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUseHardWareSep ? 1 : 0).ToString());
            icnt++;
            //JobSepaDevStopScan
            tempXmlElements.Add(doc.CreateElement("item"));
            // The entry name JobSepaHardwareStopScanning follows the field name, not the
            // JobSepaDevStopScan step comment above it.
            tempXmlElements[icnt].SetAttribute("name", "JobSepaHardwareStopScanning");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bJobSepaHardwareStopScanning ? 1 : 0).ToString());
            icnt++;
            //RemoveHardWareSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "RemoveHardWareSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bRemoveHardWareSep ? 1 : 0).ToString());

            icnt++;
            //UseOcrSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "UseOcrSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bUseOcrSep ? 1 : 0).ToString());
            icnt++;
            //RemoveOcrSep
            tempXmlElements.Add(doc.CreateElement("item"));
            tempXmlElements[icnt].SetAttribute("name", "RemoveOcrSep");
            tempXmlElements[icnt].SetAttribute("value", (separator.m_bRemoveOcrSep ? 1 : 0).ToString());
            // After this increment icnt is 30, the index the Barcode element takes when it is
            // added below.
            icnt++;

            //BarcodeSep
            var tempBarcodeSep = new List<XmlElement>();
            // tempBarcodeSep collects the children of one group at a time. The list is reused for
            // Patchcode and OCR after Clear, and icntBarcode indexes into it the same way icnt
            // indexes the outer list.
            int icntBarcode = 0;
            // The group element is added before its children are built. Its index is still icnt
            // because nothing else is added to tempXmlElements in the meantime.
            tempXmlElements.Add(doc.CreateElement("Barcode"));
            //AreaSelected
            tempBarcodeSep.Add(doc.CreateElement("item"));
            // SepAreaSelected and the four DetectRange names also appear under OCR, so a reader
            // can tell them apart only by their parent group element.
            tempBarcodeSep[icntBarcode].SetAttribute("name", "SepAreaSelected");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.m_bAreaSelected ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeCodabar
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeCodabar");
            // Each barcode type is its own 1/0 flag, so any combination of types can be recorded
            // at once.
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeCodabar ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeCode128
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeCode128");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeCode128 ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeCode39
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeCode39");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeCode39 ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeITF
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeITF");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeITF ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeUpcEanJan
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeUpcEanJan");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeUpcEanJan ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypePDF417
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypePDF417");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypePDF417 ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeQRCode
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeQRCode");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeQRCode ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeDataMatrix
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeDataMatrix");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeDataMatrix ? 1 : 0).ToString());
            icntBarcode++;
            //BarcodeTypeAztecCode
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "IsBarcodeTypeAztecCode");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_BarcodeSep.IsBarcodeTypeAztecCode ? 1 : 0).ToString());
            icntBarcode++;
            //DetectRangeTop
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeTop");
            // The detection range is four integer edges, each written as a plain number.
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeTop.ToString());
            icntBarcode++;
            //DetectRangeBottom
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeBottom");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeBottom.ToString());
            icntBarcode++;
            //DetectRangeLeft
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeLeft");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeLeft.ToString());
            icntBarcode++;
            //DetectRangeRight
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeRight");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeRight.ToString());
            icntBarcode++;
            // Appending moves each child under the Barcode element at index icnt, which receives
            // 14 items in all.
            foreach (XmlElement barcodeele in tempBarcodeSep)
            {
                tempXmlElements[icnt].AppendChild(barcodeele);
            }

            // icnt becomes 31, the index of the Patchcode element added next.
            icnt++;

            // Clear only empties the helper list. Elements already appended stay in the Barcode
            // subtree.
            tempBarcodeSep.Clear();
            //PatchCodeSep
            tempXmlElements.Add(doc.CreateElement("Patchcode"));
            // The child index restarts at 0 because the helper list was just cleared. Without the
            // reset, tempBarcodeSep[icntBarcode] would be out of range.
            icntBarcode = 0;
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "IsPatchcodeTypePatch1");
            // Six patch-code flags follow, each stored as 1 or 0 like the barcode types.
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_PatchCodeSep.IsPatchcodeTypePatch1 ? 1 : 0).ToString());
            icntBarcode++;
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "IsPatchcodeTypePatch2");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_PatchCodeSep.IsPatchcodeTypePatch2 ? 1 : 0).ToString());
            icntBarcode++;
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "IsPatchcodeTypePatch3");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_PatchCodeSep.IsPatchcodeTypePatch3 ? 1 : 0).ToString());
            icntBarcode++;
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "IsPatchcodeTypePatchT");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_PatchCodeSep.IsPatchcodeTypePatchT ? 1 : 0).ToString());
            icntBarcode++;
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "IsPatchcodeTypePatch4");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_PatchCodeSep.IsPatchcodeTypePatch4 ? 1 : 0).ToString());
            icntBarcode++;
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "IsPatchcodeTypePatch6");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_PatchCodeSep.IsPatchcodeTypePatch6 ? 1 : 0).ToString());
            icntBarcode++;
            // The Patchcode element receives these 6 items.
            foreach (XmlElement barcodeele in tempBarcodeSep)
            {
                tempXmlElements[icnt].AppendChild(barcodeele);
            }
            // icnt becomes 32, the index of the OCR element added next.
            icnt++;
            tempBarcodeSep.Clear();


            //OCR分离
            tempXmlElements.Add(doc.CreateElement("OCR"));

            // The reset is needed again because tempBarcodeSep was cleared above.
            icntBarcode = 0;

            //OcrSep.iOCRLanguage
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "OCRLanguage");
            // Language and recognition mode are enums saved as ints. The text length that follows
            // is saved as a plain number.
            tempBarcodeSep[icntBarcode].SetAttribute("value", ((int)separator.m_OcrSep.iOCRLanguage).ToString());
            icntBarcode++;
            //OcrSep.iIcrModeType
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "SepIcrModeType");
            tempBarcodeSep[icntBarcode].SetAttribute("value", ((int)separator.m_OcrSep.iIcrModeType).ToString());
            icntBarcode++;
            //OcrSep.iIcrTextLength
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode]
                .SetAttribute("name", "SepIcrTextLength");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_OcrSep.iIcrTextLength.ToString());
            icntBarcode++;
            //OcrSep.m_bAreaSelected
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "SepAreaSelected");
            tempBarcodeSep[icntBarcode].SetAttribute("value", (separator.m_OcrSep.m_bAreaSelected ? 1 : 0).ToString());
            icntBarcode++;
            //OcrSepRange.m_iDetectRangeTop
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeTop");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_OcrSep.OcrSepRange.m_iDetectRangeTop.ToString());
            icntBarcode++;
            //OcrSepRange.m_iDetectRangeBottom
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeBottom");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_OcrSep.OcrSepRange.m_iDetectRangeBottom.ToString());
            icntBarcode++;
            //OcrSepRange.m_iDetectRangeLeft
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeLeft");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_OcrSep.OcrSepRange.m_iDetectRangeLeft.ToString());
            icntBarcode++;
            //OcrSepRange.m_iDetectRangeRight
            tempBarcodeSep.Add(doc.CreateElement("item"));
            tempBarcodeSep[icntBarcode].SetAttribute("name", "DetectRangeRight");
            tempBarcodeSep[icntBarcode].SetAttribute("value", separator.m_OcrSep.OcrSepRange.m_iDetectRangeRight.ToString());
            icntBarcode++;
            // The OCR group receives 8 children. No increment or Clear follows because the list is
            // returned right away.
            foreach (XmlElement barcodeele in tempBarcodeSep)
            {
                tempXmlElements[icnt].AppendChild(barcodeele);
            }
            return tempXmlElements;
        }
        #endregion

        /// <summary>
        /// 通过XML记载设定
        /// </summary>
        /// <param name="documentTypeInfo">基本属性</param>
        private void LoadPscSettingsPart(DocumentProfileInfo documentTypeInfo)
        {
            //文档XML文件名称
            documentTypeBean.m_strDocumentTypeXmlName = documentTypeInfo.m_strDocumentXmlFileName;
            //文档快捷键
            documentTypeBean.m_strHotKey = documentTypeInfo.m_strHotKey;
            //更新时间
            documentTypeBean.m_dtModifyTime = documentTypeInfo.m_dtModifyTime;
            //创建时间
            documentTypeBean.m_dtCreateTime = documentTypeInfo.m_dtCreateTime;
            //冲印种别
            documentTypeBean.m_ProfileType = documentTypeInfo.m_ProfileType;
            //发行处理模块名称
            documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strReleaseAPIName = documentTypeInfo.m_strReleaseAPIName;
        }

        /// <summary>
        /// 更新PSC设定中的文档设定情报
        /// </summary>
        /// <param name="pscSettings">PSC设定</param>
        /// <param name="configMode">设定模式</param>
        /// <returns> 文档基本属性 </returns>
        public DocumentProfileInfo UpdatePscSettingsDocumentInfo( ref PSCSettings pscSettings, CommonFunc.CONFIG_MODE configMode)
        {
            // A new summary is built on each call from the shared documentTypeBean, so the
            // settings must already be in that field; SaveDocumentSettings assigns it, for
            // example. The object placed in the list is the same one returned.
            DocumentProfileInfo documentTypeInfo = new DocumentProfileInfo();
            //文档XML文件名称
            documentTypeInfo.m_strDocumentXmlFileName = documentTypeBean.m_strDocumentTypeXmlName;
            //文档显示名称
            documentTypeInfo.m_strDocumentName = documentTypeBean.m_strDocumentTypeName;
            //图标文件名称
            documentTypeInfo.m_strIconFileName = documentTypeBean.m_strDisplayIconName;
            //文档说明
            documentTypeInfo.m_strDocumentDescription = documentTypeBean.m_strDescComment;
            //文档快捷键
            documentTypeInfo.m_strHotKey = documentTypeBean.m_strHotKey;
            //字段数量
            documentTypeInfo.m_iFieldCount = documentTypeBean.FieldSettingsList.Count;
            //使用文件分离方式_补值页
            documentTypeInfo.m_bUseDocumentBlankPageSeparator = documentTypeBean.DocSeparator.m_bUseBlankPageSep;
            //使用文件分离方式_文档页数
            documentTypeInfo.m_bUseDocumentPageCountSeparator = documentTypeBean.DocSeparator.m_bUsePageCountSep;
            //使用文件分离方式_PatchT代码
            documentTypeInfo.m_bUseDocumentPatchCodeSeparator = documentTypeBean.DocSeparator.m_bUsePatchCodeSep;
            //使用文件分离方式_条形码
            documentTypeInfo.m_bUseDocumentBarcodeSeparator = documentTypeBean.DocSeparator.m_bUseBarcodeSep;
            //使用文件分离方式_OCR
            documentTypeInfo.m_bUseDocumentOcrSeparator = documentTypeBean.DocSeparator.m_bUseOcrSep;
            //使用批分离方式_补值页
            documentTypeInfo.m_bUseBatchBlankPageSeparator = documentTypeBean.BatchSeparator.m_bUseBlankPageSep;
            //使用批分离方式_文档页数
            documentTypeInfo.m_bUseBatchPageCountSeparator = documentTypeBean.BatchSeparator.m_bUsePageCountSep;
            //使用批分离方式_PatchT代码
            documentTypeInfo.m_bUseBatchPatchCodeSeparator = documentTypeBean.BatchSeparator.m_bUsePatchCodeSep;
            //使用批分离方式_条形码
            documentTypeInfo.m_bUseBatchBarcodeSeparator = documentTypeBean.BatchSeparator.m_bUseBarcodeSep;
            //使用批分离方式_OCR
            documentTypeInfo.m_bUseBatchOcrSeparator = documentTypeBean.BatchSeparator.m_bUseOcrSep;
            //发行方式
            documentTypeInfo.m_ReleaseTo = documentTypeBean.DestinationSettings.m_ReleaseTo;
            //扫描仪Profile
            documentTypeInfo.m_strScannerProfile = documentTypeBean.m_strProfileSelected;
            //扫描仪Name
            documentTypeInfo.m_strScannerName = documentTypeBean.m_strScannerName;
            //更新时间
            documentTypeInfo.m_dtModifyTime = documentTypeBean.m_dtModifyTime;
            //创建时间
            documentTypeInfo.m_dtCreateTime = documentTypeBean.m_dtCreateTime;
            //冲印种别
            documentTypeInfo.m_ProfileType = documentTypeBean.m_ProfileType;
            //文档冲印优先度
            documentTypeInfo.m_ProfilePriority = documentTypeBean.m_ProfilePriority;
            // 发行处理名称
            documentTypeInfo.m_strReleaseAPIName = documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strReleaseAPIName;

            // The null check covers a constructor that leaves the list unset. Clear then
            // guarantees that only the entries built below are present.
            if (documentTypeInfo.OutputFileTypeList == null)
            {
                documentTypeInfo.OutputFileTypeList = new List<FileFormat>();
            }
            documentTypeInfo.OutputFileTypeList.Clear();
            // One FileFormat is added per folder-and-name entry, in the same order, carrying that
            // entry's file type and its UseOutputFolder flag. Three entries yield three FileFormat
            // items, and an empty list yields none.
            foreach (var folderAndNameSchema in documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList)
            {
                FileFormat fileFormat = new FileFormat();
                fileFormat.m_OutputFileType = folderAndNameSchema.m_OutputFileType;  // 文件类型
                fileFormat.m_bSharpOutput = folderAndNameSchema.m_bUseOutputFolder;  // 是否输出文件
                documentTypeInfo.OutputFileTypeList.Add(fileFormat);
            }

            // Creating the list here lets both branches below assume it exists.
            if (pscSettings.DocumentProfileList == null)
            {
                pscSettings.DocumentProfileList = new List<DocumentProfileInfo>();
            }
            // In EDIT mode the entry whose XML file name matches exactly (ordinal, case-sensitive)
            // is replaced at the same position. If none matches, the list is left unchanged, but
            // the new summary is still returned.
            if (configMode == CommonFunc.CONFIG_MODE.EDIT)
            {
                foreach (DocumentProfileInfo docTypeInfo in pscSettings.DocumentProfileList)
                {
                    if (docTypeInfo.m_strDocumentXmlFileName.Equals(documentTypeInfo.m_strDocumentXmlFileName))
                    {
                        // RemoveAt and Insert change the list being enumerated. The break right
                        // after them keeps the foreach from taking another step, which would throw
                        // InvalidOperationException. Only the first match is replaced.
                        int iPos = pscSettings.DocumentProfileList.IndexOf(docTypeInfo);
                        pscSettings.DocumentProfileList.RemoveAt(iPos);
                        pscSettings.DocumentProfileList.Insert(iPos, documentTypeInfo);
                        break;
                    }
                }
            }
            else
            {
                // Any mode other than EDIT appends without checking for an existing entry with the
                // same file name, so two such calls add two entries.
                pscSettings.DocumentProfileList.Add(documentTypeInfo);
            }
            
            // When the summary was added or substituted, later changes to the returned object also
            // show in pscSettings, because the list holds the same reference.
            return documentTypeInfo;
        }

        /// <summary>
        /// 保存文档属性设定
        /// </summary>
        /// <param name="doucumentTempSettings">临时文档对象</param>
        /// <param name="configMode">Config Mode</param>
        /// <param name="pscSettings">PSC设定</param>
        /// <param name="strWorkFolder">工作文件夹</param>
        /// <returns>保存结果</returns>
        public bool SaveDocumentSettings(DocumentTypeBean doucumentTempSettings, CommonFunc.CONFIG_MODE configMode,ref PSCSettings pscSettings, string strWorkFolder="")
        {
            bool bReturnResult = false;

            if (doucumentTempSettings != null)
            {
                // The given settings become the shared documentTypeBean before anything is
                // written. Other members of this class that read the field see them from here on,
                // even if saving then fails.
                documentTypeBean = doucumentTempSettings;
                if ( string.IsNullOrEmpty(strWorkFolder))
                {
                    // A null or empty work folder falls back to the settings directory. This is
                    // also what happens when the argument is omitted.
                    strWorkFolder=CommonFunc.SettingFilesDirectory; // 设定文件的保存路径
                }
                bool copied = false;
                //本地存放PSC XML文件路径 
                string strLocalPath = strWorkFolder;
                // The timestamp is taken once, so every retry writes the same temporary file, and
                // FileMode.Create truncates whatever an earlier failed attempt left there.
                string strLocalPathTemp = CommonFunc.getNowTime14Str();
                strLocalPath = Path.Combine(strLocalPath,documentTypeBean.m_strDocumentTypeXmlName);
                XmlDocument xmlDocNew = new XmlDocument();
                FileStream xmlFsCreate = null;
                StreamWriter xmlSwCreate = null;
                FileInfo t = null;
                // The temporary file sits in the same folder as the target and is named by the
                // timestamp followed by the XML file name; for example, a profile Invoice.xml gets
                // <timestamp>Invoice.xml.
                string strLocalPathXmlTemp = Path.Combine(strWorkFolder, strLocalPathTemp + documentTypeBean.m_strDocumentTypeXmlName);
                //保存10次
                for (int iRetryTime = 0; iRetryTime < 10; iRetryTime++)
                {
                    // Up to 10 iterations are allowed, but the catch below retries only on
                    // iterations 0 to 3. A fifth failure in a row returns false, so at most five
                    // attempts are made.
                    try
                    {
                        if (iRetryTime > 0)
                        {
                            // Each retry waits 100 ms first, while the first attempt starts at
                            // once.
                            Thread.Sleep(100);
                        }
                        // A minimal file with an XML declaration and an empty root is written
                        // first so that Load has a valid document to parse.
                        xmlFsCreate = new FileStream(strLocalPathXmlTemp, FileMode.Create, FileAccess.Write);
                        xmlSwCreate = new StreamWriter(xmlFsCreate);
                        xmlSwCreate
                            .WriteLine(
                                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" );
                        xmlSwCreate.WriteLine( "<root>");
                        xmlSwCreate.WriteLine( "</root>");
                        // Both writers are closed and set to null here so the file is not held
                        // open when Load reads it, and so the catch block does not close them a
                        // second time.
                        xmlSwCreate.Close();
                        xmlFsCreate.Close();
                        xmlFsCreate = null;
                        xmlSwCreate = null;
                        //打开XML文件进行初始化
                        xmlDocNew.Load(strLocalPathXmlTemp);
                        //保存PSC文件
                        SetDocumentSettings(xmlDocNew);
                        // The document is saved to the temporary path, not the target. The target
                        // is touched only by the copy below, so a failure up to this point leaves
                        // the previous target file as it was.
                        XmlTool.Instance.RetrySaveXmlDoc(xmlDocNew, strLocalPathXmlTemp);   // 保存XML文件
                        //文件拷贝
                        t = new FileInfo(strLocalPathXmlTemp);
                        // CopyTo with overwrite set to true replaces an existing target file of
                        // the same name.
                        t.CopyTo(strLocalPath, true);
                        // copied marks that the target now holds the new content. A later failure,
                        // for example in Delete, then ends the loop and the method still reports
                        // success.
                        copied = true;
                        //文件删除
                        t.Delete();
                        // the function ends successfully
                        break;
                    }
                    catch (Exception e)
                    {
                        // Once the target holds the new content, any later exception ends the loop
                        // without retrying or deleting, so the temporary file can remain on disk.
                        if (copied)
                        {
                            break;
                        }
                        // The check uses the text of the type's full name, not its hierarchy.
                        // System.IO.IOException matches, but System.IO.FileNotFoundException does
                        // not contain that text and is treated as a final failure.
                        string errorType = e.GetType().ToString();
                        // Only iterations 0 to 3 may retry. From iteration 4 on, every failure
                        // goes to cleanup and returns false.
                        if (iRetryTime <= 3)
                        {
                            if (errorType.Contains("UnauthorizedAccessException")
                                || errorType.Contains("SecurityException")
                                || errorType.Contains("XmlException")
                                || errorType.Contains("IOException"))
                            {
                                try
                                {
                                    // The streams are closed in case the failure happened while
                                    // the skeleton was being written. The empty catch keeps a
                                    // close error from escaping, and continue starts the next
                                    // attempt.
                                    if (xmlFsCreate != null)
                                    {
                                        xmlFsCreate.Close();
                                        xmlFsCreate = null;
                                    }
                                    if (xmlSwCreate != null)
                                    {
                                        xmlSwCreate.Close();
                                        xmlSwCreate = null;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // On a retry the temporary file is kept, and the next attempt
                                // overwrites it at the same path.
                                continue;
                            }
                        }
                        try
                        {
                            // This block runs for non-retryable exceptions and for any failure
                            // from iteration 4 on. Any error it raises is swallowed by the empty
                            // catch, so the method still returns false.
                            xmlDocNew = null;
                            if (xmlFsCreate != null)
                            {
                                xmlFsCreate.Close();
                            }
                            if (xmlSwCreate != null)
                            {
                                xmlSwCreate.Close();
                            }
                            //如果文件存在，删除文件
                            if (File.Exists(strLocalPathXmlTemp))
                            {
                                // The temporary file is removed only on this final-failure path.
                                // After a retried failure it stays and is reused by the next
                                // attempt.
                                File.Delete(strLocalPathXmlTemp);
                            }
                            // The error is logged once, here. Failures that lead to a retry are
                            // not logged.
                            LoggerPSC.Default.Error(e.Message);
                        }
                        catch (Exception)
                        {
                        }
                        // Callers get false rather than an exception, so they must check the
                        // result to know whether the target file was replaced.
                        bReturnResult = false;
                        return bReturnResult;
                    }
                }
            }
            // This is reached after a successful break, after a break taken once copied was set, or
            // when the input was null.
            bReturnResult = true;
            return bReturnResult;
        }



        #region 更新 Profile 属性

        /// <summary>
        /// 更新Profile的可编辑文本
        /// </summary>
        /// <param name="editableStrLst">可编辑文本列表</param>
        /// <param name="profileName">Profile名称</param>
        /// <param name="profileFolder">Profile所在文件夹</param>
        public void UpdateEditableString(List<string> editableStrLst,string profileName,string profileFolder)
        {
            // Start and end are logged at debug level. The end message sits in finally, so it is
            // written even when the update throws.
            LoggerPSC.Default.Debug(string.Format("DocumentTypeBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                XmlDocument xmlDocNew = new XmlDocument();
                // A null or empty folder falls back to the settings directory, as in
                // SaveDocumentSettings.
                profileFolder = string.IsNullOrEmpty(profileFolder) ? CommonFunc.SettingFilesDirectory : profileFolder;
                var localPath = Path.Combine(profileFolder, profileName);
                // The existing profile file is loaded and edited in place, without the
                // temporary-file copy that SaveDocumentSettings uses. A missing or malformed file
                // makes Load throw.
                xmlDocNew.Load(localPath);
                // EditableString is the item name CreateFolderAndNameSchema writes, set here under
                // each of the three nodes. The list must hold at least three values in order:
                // index 0 goes to NODE_SHARPONE, 1 to NODE_SHARPTWO and 2 to NODE_SHARPTHREE.
                // Extra values are ignored, and fewer than three throw ArgumentOutOfRangeException
                // before anything is saved.
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDocNew, NODE_SHARPONE, "EditableString", editableStrLst[0]);
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDocNew, NODE_SHARPTWO, "EditableString", editableStrLst[1]);
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDocNew, NODE_SHARPTHREE, "EditableString", editableStrLst[2]);
                // Saving goes straight to the profile path, so the file on disk changes only if
                // all three values were set without error.
                XmlTool.Instance.RetrySaveXmlDoc(xmlDocNew, localPath);
            }
            catch (Exception e)
            {
                // The failure is logged and then rethrown with throw; so the caller receives the
                // original exception and stack.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateEditableString.ErrorMessage:{0}", e.Message));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("DocumentTypeBeanManager.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }


        /// <summary>
        /// 更新Profile的输出文件夹
        /// </summary>
        /// <param name="folerlst">输出文件夹列表</param>
        /// <param name="profileName">Profile名称</param>
        /// <param name="profileFolder">Profile所在文件夹</param>
        public void UpdateReleaseFolder(List<string> folerlst, string profileName, string profileFolder)
        {
            // Logging mirrors UpdateEditableString: start here, and end in finally, even on
            // failure.
            LoggerPSC.Default.Debug(string.Format("DocumentTypeBeanManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            try
            {
                XmlDocument xmlDocNew = new XmlDocument();
                // A null or empty folder falls back to the settings directory.
                profileFolder = string.IsNullOrEmpty(profileFolder) ? CommonFunc.SettingFilesDirectory : profileFolder;
                var localPath = Path.Combine(profileFolder, profileName);
                // This uses the same in-place load, edit and save pattern as UpdateEditableString,
                // applied to the OutputFolderPath items.
                xmlDocNew.Load(localPath);
                // OutputFolderPath is the item name CreateFolderAndNameSchema writes. The list
                // must hold at least three paths: index 0 goes to NODE_SHARPONE, 1 to
                // NODE_SHARPTWO and 2 to NODE_SHARPTHREE, and fewer than three throw before the
                // save.
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDocNew, NODE_SHARPONE, "OutputFolderPath", folerlst[0]);
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDocNew, NODE_SHARPTWO, "OutputFolderPath", folerlst[1]);
                XmlTool.Instance.SetXmlSingleNodeValue(xmlDocNew, NODE_SHARPTHREE, "OutputFolderPath", folerlst[2]);
                // The profile file is overwritten directly once all three values are set.
                XmlTool.Instance.RetrySaveXmlDoc(xmlDocNew, localPath);
            }
            catch (Exception e)
            {
                // The failure is logged and rethrown unchanged, so the caller must handle it.
                LoggerPSC.Default.Error(string.Format("Failed to UpdateReleaseFolder.ErrorMessage:{0}", e.Message));
                throw;
            }
            finally
            {
                LoggerPSC.Default.Debug(string.Format("DocumentTypeBeanManager.cs {0}:End", MethodBase.GetCurrentMethod()));
            }
        }
        #endregion
    }
}
