/*
 * Copies the settings stored under one XML node into the manager's documentTypeBean. LoadSettings
 * asks XmlTool for the node's name/value pairs, walks them in list order and switches on each
 * name, converting the text and writing it to the matching field or nested settings object; names
 * it does not recognise are skipped. Numeric, enum and boolean values mostly fall back to a fixed
 * value in a catch block, though a few parse without one. Separator names go through a two-stage
 * switch that first converts the text, then picks the batch or document separator by comparing
 * xmlNode with the node constants. Every call writes into the same bean, so if several nodes hold
 * the same name, the call made last decides the value.
 */
using System;
using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    public partial class DocumentTypeBeanManager
    {
        /// <summary>
        /// xmlNode names the node whose children are read; for the separator names it also picks
        /// the target object. shareType only picks which slot of
        /// DestinationSettings.m_FolderAndSchemaSettingList receives the per-folder entries, and
        /// defaults to SHARP1 when the caller omits it.
        /// </summary>
        private void LoadSettings(System.Xml.XmlDocument xmlDoc, string xmlNode, Bean.DocumentTypeBean.SHARP_TYPE shareType = Bean.DocumentTypeBean.SHARP_TYPE.SHARP1)
        {
            List<ObjectMode> xmlList = new List<ObjectMode>();
            // The pairs come back as ObjectMode entries with strName and strValue; how the node is
            // found and flattened is decided inside XmlTool.GetXmlNodeValue.
            xmlList = XmlTool.Instance.GetXmlNodeValue(xmlDoc, xmlNode);

            // A null result leaves documentTypeBean exactly as it was, and an empty list does the
            // same because the loop never runs; either way the caller gets no signal that nothing
            // was loaded.
            if (xmlList != null)
            {
                // The enum value is used directly as a position in m_FolderAndSchemaSettingList,
                // so every folder-and-schema entry in this call lands in the same slot, and a call
                // with another shareType fills a different slot from the same element names.
                int index = (int)shareType;
                // One EncodePassword instance serves every password-type entry in this call; each
                // of those values goes through DecryptCookie before it is stored.
                EncodePassword encode = new EncodePassword();

                // Entries are applied in list order and each one overwrites the target field, so
                // if a name appears twice the later value wins; for example, two DocumentTypeName
                // entries "A" then "B" leave "B".
                for (int i = 0; i < xmlList.Count; i++)
                {
                    // C# string switches compare ordinally and case-sensitively, so
                    // "documenttypename" matches no case and is silently ignored, as is any entry
                    // whose strName is null.
                    switch (xmlList[i].strName)
                    {
                        // Plain string settings are copied as given, with no trimming or null
                        // check, so an empty or whitespace value replaces whatever the bean held
                        // before.
                        case "DocumentTypeName":
                            this.documentTypeBean.m_strDocumentTypeName = xmlList[i].strValue;
                            break;

                        case "DisplayIconName":
                            this.documentTypeBean.m_strDisplayIconName = xmlList[i].strValue;
                            break;

                        case "DescComment":
                            this.documentTypeBean.m_strDescComment = xmlList[i].strValue;
                            break;

                        case "DocumentVersion":
                            this.documentTypeBean.m_strDocumentVersion = xmlList[i].strValue;
                            break;

                        // Casting an int to an enum is not range-checked in C#, so "9" is stored
                        // as (PROFILE_PRIORITY)9 even if no member has that value; only text that
                        // int.Parse rejects (empty, "abc", null, beyond int range) falls back to
                        // HIGH.
                        case "ProfilePriority":
                            try
                            {
                                this.documentTypeBean.m_ProfilePriority = (DocumentTypeBean.PROFILE_PRIORITY)int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.m_ProfilePriority = DocumentTypeBean.PROFILE_PRIORITY.HIGH;
                            }
                            break;

                        // The CreateBy element fills m_iCreateProfileLicenseNum; any text
                        // int.Parse rejects gives 0, and int.Parse accepts surrounding whitespace
                        // and a sign, so " -3 " is stored as -3.
                        case "CreateBy":
                            try
                            {
                                this.documentTypeBean.m_iCreateProfileLicenseNum = int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.m_iCreateProfileLicenseNum = 0;
                            }
                            break;

                        case "ScannerName":
                            this.documentTypeBean.m_strScannerName = xmlList[i].strValue;
                            break;

                        // Unlike most numeric cases there is no try here, so text int.Parse
                        // rejects throws out of LoadSettings; entries earlier in the list are
                        // already applied and the rest are not read. The same holds for ColorMode,
                        // PaperSupply and PaperSize below.
                        case "Resolution":
                            this.documentTypeBean.m_Resolution = (DocumentTypeBean.RESOLUTION_TYPE)Int32.Parse(xmlList[i].strValue);
                            break;

                        case "ColorMode":
                            this.documentTypeBean.m_ColorMode = (DocumentTypeBean.COLOR_MODE)Int32.Parse(xmlList[i].strValue);
                            break;

                        case "PaperSupply":
                            this.documentTypeBean.m_PaperSupply = (DocumentTypeBean.PAPER_SUPPLY)Int32.Parse(xmlList[i].strValue);
                            break;

                        // As with Resolution, any int is accepted by the cast, so only unparseable
                        // text causes the exception described above.
                        case "PaperSize":
                            this.documentTypeBean.m_PaperSize = (DocumentTypeBean.PAPER_SIZE)Int32.Parse(xmlList[i].strValue);
                            break;

                        // The conversion of the text is left to XmlTool.GetXMLBoolVal, with false
                        // passed as its second argument; every case using that helper shares the
                        // same rules.
                        case "AfterScanCorrection":
                            this.documentTypeBean.m_bAfterScanCorrection = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "ProfileSelected":
                            this.documentTypeBean.m_strProfileSelected = xmlList[i].strValue;
                            break;

                        // The element name AiqcMark and the field name differ, so searching the
                        // file by field name will not find this mapping.
                        case "AiqcMark":
                            this.documentTypeBean.m_bMarkAutomaticImageQualityChecker = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "MultifeedMark":
                            this.documentTypeBean.m_bMarkMultifeed = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "BlankPagesMark":
                            this.documentTypeBean.m_bMarkBlankPages = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "ScanWindowMinimize":
                            this.documentTypeBean.m_bScanWindowMinimize = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "SkipQC":
                            this.documentTypeBean.m_bIsSkipQC = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "AfterScanClose":
                            this.documentTypeBean.m_bAfterScanClose = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "ScanDisplayPages":
                            this.documentTypeBean.m_bScanDisplayPages = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "ReleaseAfterScan":
                            this.documentTypeBean.m_bReleaseAfterScan = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // SkipIndexing goes through the SkipIndex member rather than an m_b field,
                        // so any logic in that member runs for each matching entry.
                        case "SkipIndexing":
                            this.documentTypeBean.SkipIndex = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "OverWrite":
                            this.documentTypeBean.m_bOverWrite = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // short.Parse limits the range to -32768..32767, so "40000" overflows and
                        // is caught, storing AUTOCOLOR_DETECT_STYLE; an in-range number such as
                        // "5" is cast without checking that the enum defines it.
                        case "SwitchByCodeSheetMode":
                            try
                            {
                                this.documentTypeBean.m_SwitchByCodeSheetMode = (DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE)short.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.m_SwitchByCodeSheetMode = DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.AUTOCOLOR_DETECT_STYLE;
                            }
                            break;

                        case "ReleaseSettingInfoChange":
                            this.documentTypeBean.m_bReleaseSettingInfoChange = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // This parse has no catch, so a non-numeric ScanContinue value stops the
                        // whole load with an exception, as Resolution does.
                        case "ScanContinue":
                            this.documentTypeBean.m_DriverContinueScan = (DocumentTypeBean.CONTINUE_SCAN_MODE)int.Parse(xmlList[i].strValue);
                            break;

                        // The batch naming values live in the nested BatchNameSettings object,
                        // which must already exist on the bean when this runs.
                        case "BatchName":
                            this.documentTypeBean.BatchNameSettings.BatchName = xmlList[i].strValue;
                            break;

                        // Only unparseable text falls back to 4; a parsed value is stored
                        // unchecked, so "0" or "-2" is kept as it is.
                        case "BatchMinDigit":
                            try
                            {
                                this.documentTypeBean.BatchNameSettings.BatchMinDigit = int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.BatchNameSettings.BatchMinDigit = 4;
                            }
                            break;

                        // A missing or non-numeric start value becomes 1, while "0" parses and is
                        // stored as 0.
                        case "BatchStartValue":
                            try
                            {
                                this.documentTypeBean.BatchNameSettings.BatchStartValue = int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.BatchNameSettings.BatchStartValue = 1;
                            }
                            break;

                        // ReleaseTo picks the LINKING_TYPE of DestinationSettings; unparseable
                        // text selects NONE, and an undefined number such as "99" is still cast
                        // and stored.
                        case "ReleaseTo":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_ReleaseTo = (DocumentTypeBean.LINKING_TYPE)int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_ReleaseTo = DocumentTypeBean.LINKING_TYPE.NONE;
                            }
                            break;
                        
                        // Program path, arguments and work folder are kept verbatim for the
                        // destination settings; no path validation happens here.
                        case "ProgramPath":
                            this.documentTypeBean.DestinationSettings.m_strProgramPath = xmlList[i].strValue;
                            break;

                        case "Argument":
                            this.documentTypeBean.DestinationSettings.m_strArgument = xmlList[i].strValue;
                            break;

                        case "ApplicationWorkFolder":
                            this.documentTypeBean.DestinationSettings.m_strApplicationWorkFolder = xmlList[i].strValue;
                            break;

                        // bool.Parse accepts only "True" or "False" in any letter case, with
                        // surrounding whitespace allowed, so "1" or "yes" throws and is stored as
                        // false. This differs from the integer-style flags further down, which
                        // read "1" as true.
                        case "ApplicationUseFixedName":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_bUseFixedNameChecked = bool.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_bUseFixedNameChecked = false;
                            }
                            break;

                        // The SharePoint values are written into the nested
                        // DestinationSettings.m_SharePoint object, which this method does not
                        // create.
                        case "SharePointURL":
                            this.documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointURL = xmlList[i].strValue;
                            break;

                        case "SharePointID":
                            this.documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointID = xmlList[i].strValue;
                            break;

                        // The stored text goes through encode.DecryptCookie before assignment;
                        // nothing here catches an exception from that call, so one would end the
                        // load.
                        case "SharePointPassword":
                            this.documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointPassword = encode.DecryptCookie(xmlList[i].strValue);
                            break;

                        case "SharePointLibraryName":
                            this.documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointLibraryName = xmlList[i].strValue;
                            break;

                        case "SharePointContentsType":
                            this.documentTypeBean.DestinationSettings.m_SharePoint.m_strContentType = xmlList[i].strValue;
                            break;

                        // Same bool.Parse rule as ApplicationUseFixedName: "true" gives true, "1"
                        // gives false through the catch.
                        case "SharePointUseDefaultCred":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_SharePoint.m_bUseDefaultCred = bool.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_SharePoint.m_bUseDefaultCred = false;
                            }
                            break;

                        // The release API settings fill DestinationSettings.m_ReleaseAPIInfo field
                        // by field, in whatever order the entries appear.
                        case "ReleaseAPIURL":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strURL = xmlList[i].strValue;
                            break;

                        case "ReleaseAPIID":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strID = xmlList[i].strValue;
                            break;

                        // Like the other password entries, this value passes through DecryptCookie
                        // and its exceptions are not caught here.
                        case "ReleaseAPIPassword":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strPassword = encode.DecryptCookie(xmlList[i].strValue);
                            break;

                        case "ReleaseAPILibraryName":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strLibraryName = xmlList[i].strValue;
                            break;

                        case "ReleaseAPIContentsType":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strContentType = xmlList[i].strValue;
                            break;

                        // This flag uses GetXMLBoolVal, not bool.Parse, so it follows XmlTool's
                        // text rules rather than the "True"/"False"-only rule of the
                        // UseDefaultCred flags.
                        case "ReleaseAPIWindowsAuth":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_bIsWindowsAuth = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "ReleaseAPIDisplayAccess":
                            this.documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strDisplayAccess = xmlList[i].strValue;
                            break;

                        // The user name read from NetworkFolderUserName is kept in the field named
                        // m_strNetworkFolderID.
                        case "NetworkFolderUserName":
                            this.documentTypeBean.DestinationSettings.m_NetworkFolder.m_strNetworkFolderID = xmlList[i].strValue;
                            break;

                        // The network folder password is passed through DecryptCookie in the same
                        // way as the SharePoint and FTP passwords.
                        case "NetworkFolderPassword":
                            this.documentTypeBean.DestinationSettings.m_NetworkFolder.m_strNetworkFolderPassword = encode.DecryptCookie(xmlList[i].strValue);
                            break;

                        // Follows the bool.Parse rule, so only "True"/"False" text sets the flag,
                        // and any other value clears it.
                        case "NetworkFolderUseDefaultCred":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred = bool.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred = false;
                            }
                            break;

                        // Host name and folder are stored as given into
                        // DestinationSettings.m_FtpSettings; nothing here checks their format.
                        case "FtpHostName":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpHostName = xmlList[i].strValue;
                            break;

                        // Unparseable text falls back to 21; a parsed number is not range-checked,
                        // so "70000" is stored as 70000.
                        case "FtpPortNumber":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FtpSettings.m_iFtpPortNumber = int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FtpSettings.m_iFtpPortNumber = 21;
                            }
                            break;

                        case "FtpFolder":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpFolder = xmlList[i].strValue;
                            break;

                        case "FtpUserName":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpUserName = xmlList[i].strValue;
                            break;

                        // The FTP password goes through DecryptCookie before it is stored, like
                        // the other password entries.
                        case "FtpPassword":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpPassword = encode.DecryptCookie(xmlList[i].strValue);
                            break;

                        case "FtpAnonymous":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_bDoFtpAnonymous = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "MailAddressesDoNotUseProxy":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_strEmailAddresses = xmlList[i].strValue;
                            break;

                        case "FtpSetUpTimeOut":
                            this.documentTypeBean.DestinationSettings.m_FtpSettings.m_bDoFtpSetUpTimeOut = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // short.Parse limits the timeout to -32768..32767: "90" gives 90, "40000"
                        // overflows and is caught, giving 60, and "-5" parses and is kept.
                        case "FtpSessionTimeOut":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FtpSettings.m_sFtpSessionTimeOut = short.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FtpSettings.m_sFtpSessionTimeOut = 60;
                            }
                            break;

                        // Same short range and fallback of 60 as the session timeout above.
                        case "FtpDataTransferTimeOut":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FtpSettings.m_sFtpDataTransferTimeOut = short.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FtpSettings.m_sFtpDataTransferTimeOut = 60;
                            }
                            break;

                        // The batch folder and imprinter flags all use GetXMLBoolVal with false
                        // and write into DestinationSettings.m_BatchFolderAndImprinter.
                        case "UseBatchFolder":
                            this.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "LinkUpWithPrinter":
                            this.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "PrintPageCounter":
                            this.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "PrintBatchFolderPageCounter":
                            this.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // This digit count uses XmlTool.GetXMLIntVal with 4, unlike the per-slot
                        // PcMinDigit further down, which parses with int.Parse and catches
                        // failures.
                        case "BatchFolderPcMinDigit":
                            this.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_iPcMinDigit = XmlTool.GetXMLIntVal(xmlList[i].strValue, 4);
                            break;

                        case "ManualInputBatchFolder":
                            this.documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder = xmlList[i].strValue;
                            break;

                        // From here through CompressionType every entry writes the slot chosen by
                        // index, so one call fills exactly one entry of
                        // m_FolderAndSchemaSettingList.
                        case "OutputFolderPath":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_strOutputFolder = xmlList[i].strValue;
                            break;

                        case "OutputShowFolderPath":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_strOutputShowFolder = xmlList[i].strValue;
                            break;

                        case "OutputShowFolderPathForFTP":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_strOutputShowFolderForFTP = xmlList[i].strValue;
                            break;

                        // The flag is stored as an integer: "0" gives false, and any other number,
                        // such as "1" or "-1", gives true.
                        case "UseOutputFolder":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bUseOutputFolder = (int.Parse(xmlList[i].strValue) != 0) ? true : false;
                            }
                            catch
                            {
                                // When the text cannot be parsed, the fallback depends on the
                                // slot: index 0 gets true, and every other slot gets false.
                                if (index == 0)
                                {
                                    this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bUseOutputFolder = true;
                                }
                                else
                                {
                                    this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bUseOutputFolder = false;
                                }
                            }
                            break;

                        // The image file name pattern is stored unchanged for the current slot; it
                        // is not expanded here.
                        case "ImageFileName":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_strImageFileName = xmlList[i].strValue;
                            break;

                        case "UpdateDocument":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bUpdateDocument = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "UpdatePage":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bUpdatePage = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "EditDocumentCounter":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bEditDocumentCounter = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "EditPageCounter":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bEditPageCounter = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "EditableString":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_strEditableString = xmlList[i].strValue;
                            break;

                        // A missing or non-numeric document start value gives 1 for the current
                        // slot only; other slots keep their own values.
                        case "DocStartValue":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iDocStartValue = Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iDocStartValue = 1;
                            }
                            break;

                        // Same fallback of 1 as DocStartValue, applied to the page counter of the
                        // current slot.
                        case "PageStartValue":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iPageStartValue = Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iPageStartValue = 1;
                            }
                            break;

                        case "DigitsFix":
                            this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_bDigitsFix = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // Unparseable text gives a minimum of 4 digits; a parsed value, including
                        // 0 or a negative, is kept unchecked.
                        case "DcMinDigit":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iDcMinDigit = Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iDcMinDigit = 4;
                            }
                            break;

                        // Per-slot page counter digits fall back to 4, like DcMinDigit, and write
                        // the current slot, not the batch folder setting.
                        case "PcMinDigit":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iPcMinDigit = Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_iPcMinDigit = 4;
                            }
                            break;

                        // Text that does not parse selects TIFF; a parsed number is cast without
                        // checking that FILE_FORMAT defines it.
                        case "FileFormat":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_OutputFileType = (DocumentTypeBean.FILE_FORMAT)Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_OutputFileType = DocumentTypeBean.FILE_FORMAT.TIFF;
                            }
                            break;

                        // Unparseable text selects SOFTWARE_DETERMINED; no check links the
                        // compression value to the chosen FileFormat here.
                        case "CompressionType":
                            try
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_CompressionType = (DocumentTypeBean.COMPRESSION_TYPE)Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[index].m_CompressionType = DocumentTypeBean.COMPRESSION_TYPE.SOFTWARE_DETERMINED;
                            }
                            break;

                        // The index-info settings are held once on OutPutIndexInfo, not per slot,
                        // so shareType does not affect them.
                        case "OutputIndexInfo":
                            this.documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfo = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // Unparseable text selects UNICODE_TEXT as the index file type; other
                        // numbers are cast unchecked.
                        case "IndexInfoFileType":
                            try
                            {
                                this.documentTypeBean.OutPutIndexInfo.m_IndexInfoFileType = (DocumentTypeBean.INDEXINGINFO_FILETYPE)Int32.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.OutPutIndexInfo.m_IndexInfoFileType = DocumentTypeBean.INDEXINGINFO_FILETYPE.UNICODE_TEXT;
                            }
                            break;

                        case "IndexInfoOverwrite":
                            this.documentTypeBean.OutPutIndexInfo.m_bIndexInfoOverwrite = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "IndexInfoFileName":
                            this.documentTypeBean.OutPutIndexInfo.m_strIndexFileName = xmlList[i].strValue;
                            break;

                        case "OutputIndexInfoEachDocument":
                            this.documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfoEachDocument = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "Automatically":
                            this.documentTypeBean.OutPutIndexInfo.m_bAutomatically = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "AutomaticallyFileName":
                            this.documentTypeBean.OutPutIndexInfo.m_strIndexAutomaticallyFileName = xmlList[i].strValue;
                            break;

                        // The type string and CSV separator are copied verbatim, so a separator
                        // such as " ;" keeps its leading space.
                        case "IndexTypeString":
                            this.documentTypeBean.OutPutIndexInfo.m_strIndexInfoTypeString = xmlList[i].strValue;
                            break;

                        case "IndexCSVSeparator":
                            this.documentTypeBean.OutPutIndexInfo.m_strIndexInfoCSVSeparator = xmlList[i].strValue;
                            break;

                        // Unparseable text selects RATE3; any parsed int is cast to
                        // PDF_IMAGE_QUALITY without a range check.
                        case "PdfImageQuality":
                            try
                            {
                                this.documentTypeBean.PdfJpegOptionSettings.m_PdfImageQuality = (DocumentTypeBean.PDF_IMAGE_QUALITY)int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.PdfJpegOptionSettings.m_PdfImageQuality = DocumentTypeBean.PDF_IMAGE_QUALITY.RATE3;
                            }
                            break;

                        case "ColorHighCompression":
                            this.documentTypeBean.PdfJpegOptionSettings.m_bColorHighCompression = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "OcrOnlyTopPage":
                            this.documentTypeBean.PdfJpegOptionSettings.m_bOcrOnlyTopPage = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "AddPasswdToOpen":
                            this.documentTypeBean.PdfJpegOptionSettings.m_bAddPasswdToOpen = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        case "SavePasswdToOpen":
                            this.documentTypeBean.PdfJpegOptionSettings.m_bSavePasswdToOpen = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // The PDF open password is passed through DecryptCookie like the other
                        // stored passwords, and its exceptions are not caught here.
                        case "PasswdToOpen":
                            this.documentTypeBean.PdfJpegOptionSettings.m_strPasswdToOpen = encode.DecryptCookie(xmlList[i].strValue);
                            break;

                        // Unparseable text selects RATE4, one step apart from the PDF default of
                        // RATE3.
                        case "JpegQuality":
                            try
                            {
                                this.documentTypeBean.PdfJpegOptionSettings.m_JpegQuality = (DocumentTypeBean.JPEG_QUALITY)int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.PdfJpegOptionSettings.m_JpegQuality = DocumentTypeBean.JPEG_QUALITY.RATE4;
                            }
                            break;

                        case "SearchablePDF":
                            this.documentTypeBean.PdfJpegOptionSettings.m_bSearchablePDF = XmlTool.GetXMLBoolVal(xmlList[i].strValue, false);
                            break;

                        // The fallback is not a constant: CommonFunc.GetLanguageId is called only
                        // when the text fails to parse, so its result depends on that method at
                        // load time.
                        case "SearchablePDFLanguage":
                            try
                            {
                                this.documentTypeBean.PdfJpegOptionSettings.m_SearchablePDFLanguage = (DocumentTypeBean.LANG_ID_TYPE)int.Parse(xmlList[i].strValue);
                            }
                            catch
                            {
                                this.documentTypeBean.PdfJpegOptionSettings.m_SearchablePDFLanguage = CommonFunc.GetLanguageId();
                            }
                            break;

                        // The twelve separation-image names share one section: a first inner
                        // switch turns the text into iSepValue or iBitCount, or stores it
                        // directly, and a second switch routes numeric results to the batch or
                        // document separator.
                        case "SeparatePageDpi":
                        case "SeparateOcrPageDpi":

                        case "SeparatePageWidth":
                        case "SeparateOcrPageWidth":

                        case "SeparatePageHeight":
                        case "SeparateOcrPageHeight":

                        case "SeparatePageBitCount":
                        case "SeparateOcrPageBitCount":

                        case "SeparatePageFileName":
                        case "SeparateOcrPageFileName":

                        case "SeparateTestShowString":
                        case "SeparateOcrTestShowString":
                            // Both locals are re-initialized each time this section runs, so a
                            // value from an earlier entry never leaks into the current one.
                            int iSepValue = 0;
                            DocumentTypeBean.BIT_COUNT iBitCount = DocumentTypeBean.BIT_COUNT.NONE;
                            switch (xmlList[i].strName)
                            {
                                // Dpi, width and height, plain and OCR alike, all parse with
                                // int.Parse and fall back to 0 when the text is empty or
                                // non-numeric.
                                case "SeparatePageDpi":
                                    try
                                    {
                                       iSepValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iSepValue = 0;
                                    }
                                    break;

                                case "SeparateOcrPageDpi":
                                    try
                                    {
                                       iSepValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iSepValue = 0;
                                    }
                                    break;

                                case "SeparatePageWidth":
                                    try
                                    {
                                       iSepValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iSepValue = 0;
                                    }
                                    break;

                                case "SeparateOcrPageWidth":
                                    try
                                    {
                                       iSepValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iSepValue = 0;
                                    }
                                    break;

                                case "SeparatePageHeight":
                                    try
                                    {
                                       iSepValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iSepValue = 0;
                                    }
                                    break;

                                case "SeparateOcrPageHeight":
                                    try
                                    {
                                       iSepValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iSepValue = 0;
                                    }
                                    break;

                                // Unparseable text leaves NONE; a parsed number is cast to
                                // BIT_COUNT without checking that the value is defined.
                                case "SeparatePageBitCount":
                                    iBitCount = DocumentTypeBean.BIT_COUNT.NONE;
                                    try
                                    {
                                       iBitCount = (DocumentTypeBean.BIT_COUNT)int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iBitCount = DocumentTypeBean.BIT_COUNT.NONE;
                                    }
                                    break;

                                case "SeparateOcrPageBitCount":
                                    iBitCount = DocumentTypeBean.BIT_COUNT.NONE;
                                    try
                                    {
                                       iBitCount = (DocumentTypeBean.BIT_COUNT)int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                       iBitCount = DocumentTypeBean.BIT_COUNT.NONE;
                                    }
                                    break;

                                // File names and test strings need no conversion, so they are
                                // assigned here in the first switch and have no case in the second
                                // one.
                                case "SeparatePageFileName":
                                    // Only an exact match with NODE_BATCHSEPARATOR targets the
                                    // batch separator; any other node name, whatever it is, writes
                                    // to DocSeparator.
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                       this.documentTypeBean.BatchSeparator.SeparationImage.m_strPageFileName = xmlList[i].strValue;
                                    else
                                       this.documentTypeBean.DocSeparator.SeparationImage.m_strPageFileName = xmlList[i].strValue;
                                    break;

                                case "SeparateOcrPageFileName":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                       this.documentTypeBean.BatchSeparator.SeparationOcrImage.m_strPageFileName = xmlList[i].strValue;
                                    else
                                       this.documentTypeBean.DocSeparator.SeparationOcrImage.m_strPageFileName = xmlList[i].strValue;
                                    break;

                                case "SeparateTestShowString":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                       this.documentTypeBean.BatchSeparator.SeparationImage.m_strTestShowString = xmlList[i].strValue;
                                    else
                                       this.documentTypeBean.DocSeparator.SeparationImage.m_strTestShowString = xmlList[i].strValue;
                                    break;

                                case "SeparateOcrTestShowString":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                       this.documentTypeBean.BatchSeparator.SeparationOcrImage.m_strTestShowString = xmlList[i].strValue;
                                    else
                                       this.documentTypeBean.DocSeparator.SeparationOcrImage.m_strTestShowString = xmlList[i].strValue;
                                    break;
                            }

                            // This switch runs after the conversion above and only handles the
                            // numeric and bit-count names; the string names fall through it
                            // untouched.
                            switch (xmlList[i].strName)
                            {
                                // For example, SeparatePageDpi "300" read under
                                // NODE_BATCHSEPARATOR sets
                                // BatchSeparator.SeparationImage.m_iPageDpi to 300, while "abc"
                                // under any other node sets DocSeparator's value to 0.
                                case "SeparatePageDpi":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationImage.m_iPageDpi = iSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationImage.m_iPageDpi = iSepValue;
                                    break;

                                case "SeparateOcrPageDpi":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationOcrImage.m_iPageDpi = iSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationOcrImage.m_iPageDpi = iSepValue;
                                    break;

                                case "SeparatePageWidth":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationImage.m_iPageWidth = iSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationImage.m_iPageWidth = iSepValue;
                                    break;

                                case "SeparateOcrPageWidth":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationOcrImage.m_iPageWidth = iSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationOcrImage.m_iPageWidth = iSepValue;
                                    break;

                                case "SeparatePageHeight":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationImage.m_iPageHeight = iSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationImage.m_iPageHeight = iSepValue;
                                    break;

                                case "SeparateOcrPageHeight":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationOcrImage.m_iPageHeight = iSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationOcrImage.m_iPageHeight = iSepValue;
                                    break;

                                // The bit count chosen above is copied to the batch or document
                                // separation image with the same NODE_BATCHSEPARATOR test used for
                                // the other values.
                                case "SeparatePageBitCount":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationImage.m_PageBitCount = iBitCount;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationImage.m_PageBitCount = iBitCount;
                                    break;

                                case "SeparateOcrPageBitCount":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.SeparationOcrImage.m_PageBitCount = iBitCount;
                                    else
                                        this.documentTypeBean.DocSeparator.SeparationOcrImage.m_PageBitCount = iBitCount;
                                    break;
                            }
                            // Ends the separation-image section of the outer switch, so control
                            // returns to the loop for the next entry.
                            break;

                        // The separator rule names share one section: a first inner switch
                        // converts text into bSepValue, iIntValue, iIcrModeType or iOCRLanguage,
                        // and a second routes the result using xmlNode, sometimes to barcode or
                        // OCR sub-objects.
                        case "UseBlankPageSep":
                        case "RemoveBlankPageSep":

                        case "UsePageCountSep":
                        case "PageCountSepNumber":

                        case "UsePatchCodeSep":
                        case "IsPatchcodeTypePatch1":
                        case "IsPatchcodeTypePatch2":
                        case "IsPatchcodeTypePatch3":
                        case "IsPatchcodeTypePatchT":
                        case "IsPatchcodeTypePatch4":
                        case "IsPatchcodeTypePatch6":
                        case "RemovePatchCodeSep":

                        case "UseBarcodeSep":
                        case "RemoveBarcodeSep":

                        case "UseOcrField":
                        case "OcrValue":
                        case "OcrFieldId":

                        case "UseBarcodeField":
                        case "BarcodeFieldId":

                        case "UseHardWareSep":
                        case "JobSepaHardwareStopScanning":
                        case "RemoveHardWareSep":

                        case "UseOcrSep":
                        case "RemoveOcrSep":
                        case "SepIcrModeType":
                        case "SepIcrTextLength":
                        case "SepAreaSelected":
                        case "IsBarcodeTypeCodabar":
                        case "IsBarcodeTypeCode128":
                        case "IsBarcodeTypeCode39":
                        case "IsBarcodeTypeITF":
                        case "IsBarcodeTypeUpcEanJan":
                        case "IsBarcodeTypePDF417":
                        case "IsBarcodeTypeQRCode":
                        case "IsBarcodeTypeDataMatrix":
                        case "IsBarcodeTypeAztecCode":
                        case "DetectRangeTop":
                        case "DetectRangeBottom":
                        case "DetectRangeLeft":
                        case "DetectRangeRight":
                        case "OCRLanguage":
                            // All four locals are reset to their defaults on every entry, and the
                            // second switch reads only the one matching the entry's name.
                            bool bSepValue = false;
                            int iIntValue = 0;
                            DocumentTypeBean.ICR_MODETYPE iIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
                            DocumentTypeBean.LANG_ID_TYPE iOCRLanguage = DocumentTypeBean.LANG_ID_TYPE.ENGLISH;
                            switch (xmlList[i].strName)
                            {
                                // These flags are stored as integers: "0" gives false, and "1" or
                                // "-3" gives true. Text such as "true" fails int.Parse and gives
                                // false.
                                case "UseBlankPageSep":
                                case "RemoveBlankPageSep":
                                case "UsePageCountSep":
                                case "UsePatchCodeSep":
                                case "UseBarcodeSep":
                                case "UseOcrField":
                                case "UseBarcodeField":
                                case "UseHardWareSep":
                                case "UseOcrSep":
                                case "RemoveOcrSep":
                                case "SepAreaSelected":
                                    try
                                    {
                                        bSepValue = (int.Parse(xmlList[i].strValue) != 0) ? true : false;
                                    }
                                    catch
                                    {
                                        bSepValue = false;
                                    }
                                    break;

                                // Page count and detection range values parse as int, and anything
                                // unparseable gives 0.
                                case "PageCountSepNumber":

                                case "DetectRangeTop":
                                case "DetectRangeBottom":
                                case "DetectRangeLeft":
                                case "DetectRangeRight":
                                    try
                                    {
                                        iIntValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                        iIntValue = 0;
                                    }
                                    break;

                                // The ICR text length falls back to 1 rather than 0 when the text
                                // cannot be parsed.
                                case "SepIcrTextLength":
                                    try
                                    {
                                        iIntValue = int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                        iIntValue = 1;
                                    }
                                    break;

                                // These values stay as strings; the routing switch reads
                                // xmlList[i].strValue directly, so this case only exits.
                                case "OcrValue":

                                case "OcrFieldId":

                                case "BarcodeFieldId":
                                    break;

                                // The patch code types and the older barcode types fall back to
                                // true, so an empty or non-numeric value enables the type. Only an
                                // explicit "0" disables it.
                                case "IsPatchcodeTypePatch1":

                                case "IsPatchcodeTypePatch2":

                                case "IsPatchcodeTypePatch3":

                                case "IsPatchcodeTypePatchT":

                                case "IsPatchcodeTypePatch4":

                                case "IsPatchcodeTypePatch6":

                                case "IsBarcodeTypeCodabar":
                                case "IsBarcodeTypeCode128":
                                case "IsBarcodeTypeCode39":
                                case "IsBarcodeTypeITF":
                                case "IsBarcodeTypeUpcEanJan":
                                    try
                                    {
                                        bSepValue = (int.Parse(xmlList[i].strValue) != 0) ? true : false;
                                    }
                                    catch
                                    {
                                        bSepValue = true;
                                    }
                                    break;

                                // The newer barcode types and the three remove flags fall back to
                                // false, so an unparseable value leaves them disabled.
                                case "IsBarcodeTypePDF417":
                                case "IsBarcodeTypeQRCode":
                                case "IsBarcodeTypeDataMatrix":
                                case "IsBarcodeTypeAztecCode":
                                case "RemovePatchCodeSep":
                                case "RemoveBarcodeSep":
                                case "RemoveHardWareSep":
                                    try
                                    {
                                        bSepValue = (int.Parse(xmlList[i].strValue) != 0) ? true : false;
                                    }
                                    catch
                                    {
                                        bSepValue = false;
                                    }
                                    break;

                                // Parses with the same integer rule as the other flags, falling
                                // back to false.
                                case "JobSepaHardwareStopScanning":
                                    try
                                    {
                                        bSepValue = (int.Parse(xmlList[i].strValue) != 0) ? true : false;
                                    }
                                    catch
                                    {
                                        bSepValue = false;
                                    }
                                    break;

                                // Unparseable text selects SIMPLETEXT; any parsed int is cast to
                                // ICR_MODETYPE without a range check.
                                case "SepIcrModeType":
                                    try
                                    {
                                        iIcrModeType = (DocumentTypeBean.ICR_MODETYPE)int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                        iIcrModeType = DocumentTypeBean.ICR_MODETYPE.SIMPLETEXT;
                                    }
                                    break;

                                // Unparseable text selects ENGLISH, unlike SearchablePDFLanguage,
                                // whose fallback comes from CommonFunc.GetLanguageId.
                                case "OCRLanguage":
                                    try
                                    {
                                        iOCRLanguage = (DocumentTypeBean.LANG_ID_TYPE)int.Parse(xmlList[i].strValue);
                                    }
                                    catch
                                    {
                                        iOCRLanguage = DocumentTypeBean.LANG_ID_TYPE.ENGLISH;
                                    }
                                    break;
                            }

                            // The routing switch writes the converted value; most names pick batch
                            // or document by an exact match with NODE_BATCHSEPARATOR, while the
                            // patch, barcode and OCR names compare against their own node
                            // constants.
                            switch (xmlList[i].strName)
                            {
                                // An exact NODE_BATCHSEPARATOR match targets BatchSeparator, and
                                // every other node name writes DocSeparator.
                                case "UseBlankPageSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUseBlankPageSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUseBlankPageSep = bSepValue;
                                    break;

                                case "RemoveBlankPageSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bRemoveBlankPageSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bRemoveBlankPageSep = bSepValue;
                                    break;

                                case "UsePageCountSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUsePageCountSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUsePageCountSep = bSepValue;
                                    break;

                                // The cast to short keeps only the low 16 bits in the default
                                // unchecked context, so "70000" is stored as 4464, and "40000"
                                // becomes -25536.
                                case "PageCountSepNumber":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_sPageCountSepNumber = (short)iIntValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_sPageCountSepNumber = (short)iIntValue;
                                    break;

                                case "UsePatchCodeSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUsePatchCodeSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUsePatchCodeSep = bSepValue;
                                    break;
                                // Patch code types compare xmlNode with
                                // NODE_BATCHSEPARATORPATCHCODE, so the batch target needs that
                                // exact node; any other node, NODE_BATCHSEPARATOR included, writes
                                // DocSeparator.m_PatchCodeSep.
                                case "IsPatchcodeTypePatch1":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORPATCHCODE))
                                        this.documentTypeBean.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch1 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch1 = bSepValue;
                                    break;

                                case "IsPatchcodeTypePatch2":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORPATCHCODE))
                                        this.documentTypeBean.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch2 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch2 = bSepValue;
                                    break;

                                case "IsPatchcodeTypePatch3":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORPATCHCODE))
                                        this.documentTypeBean.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch3 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch3 = bSepValue;
                                    break;

                                case "IsPatchcodeTypePatchT":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORPATCHCODE))
                                        this.documentTypeBean.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatchT = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatchT = bSepValue;
                                    break;

                                case "IsPatchcodeTypePatch4":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORPATCHCODE))
                                        this.documentTypeBean.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch4 = bSepValue;
                                    break;

                                case "IsPatchcodeTypePatch6":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORPATCHCODE))
                                        this.documentTypeBean.BatchSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_PatchCodeSep.IsPatchcodeTypePatch6 = bSepValue;
                                    break;

                                // RemovePatchCodeSep is routed by NODE_BATCHSEPARATOR, not the
                                // patch code node, so it must be read from the separator node
                                // itself to reach BatchSeparator.
                                case "RemovePatchCodeSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bRemovePatchCodeSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bRemovePatchCodeSep = bSepValue;
                                    break;

                                case "UseBarcodeSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUseBarcodeSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUseBarcodeSep = bSepValue;
                                    break;

                                case "RemoveBarcodeSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bRemoveBarcodeSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bRemoveBarcodeSep = bSepValue;
                                    break;

                                case "UseOcrField":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUseOcrField = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUseOcrField = bSepValue;
                                    break;

                                // The OCR value and field ids are copied as raw strings; the first
                                // switch did nothing for them.
                                case "OcrValue":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_strOcrValue = xmlList[i].strValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_strOcrValue = xmlList[i].strValue;
                                    break;

                                case "OcrFieldId":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_strOcrFieldId = xmlList[i].strValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_strOcrFieldId = xmlList[i].strValue;
                                    break;

                                case "UseBarcodeField":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUseBarcodeField = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUseBarcodeField = bSepValue;
                                    break;

                                case "BarcodeFieldId":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_strBarcodeFieldId = xmlList[i].strValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_strBarcodeFieldId = xmlList[i].strValue;
                                    break;

                                case "UseHardWareSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUseHardWareSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUseHardWareSep = bSepValue;
                                    break;

                                case "JobSepaHardwareStopScanning":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bJobSepaHardwareStopScanning = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bJobSepaHardwareStopScanning = bSepValue;
                                    break;

                                case "RemoveHardWareSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bRemoveHardWareSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bRemoveHardWareSep = bSepValue;
                                    break;

                                case "UseOcrSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bUseOcrSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bUseOcrSep = bSepValue;
                                    break;

                                case "RemoveOcrSep":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOR))
                                        this.documentTypeBean.BatchSeparator.m_bRemoveOcrSep = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_bRemoveOcrSep = bSepValue;
                                    break;

                                // Only the two OCR node constants are tested, so under any other
                                // node this value is parsed and then dropped without being stored.
                                case "SepIcrModeType":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.iIcrModeType = iIcrModeType;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.iIcrModeType = iIcrModeType;
                                    break;

                                case "SepIcrTextLength":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.iIcrTextLength = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.iIcrTextLength = iIntValue;
                                    break;

                                // SepAreaSelected serves both barcode and OCR nodes, and the four
                                // constants decide which sub-object is written. For example, "1"
                                // under NODE_DOCSEPARATOROCR sets
                                // DocSeparator.m_OcrSep.m_bAreaSelected; under a node matching
                                // none of them, nothing is written.
                                case "SepAreaSelected":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.m_bAreaSelected = bSepValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATORBARCODE))
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.m_bAreaSelected = bSepValue;
                                    else if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.m_bAreaSelected = bSepValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.m_bAreaSelected = bSepValue;
                                    break;

                                // Barcode types compare with NODE_BATCHSEPARATORBARCODE, and every
                                // other node, not only the document barcode node, writes
                                // DocSeparator.m_BarcodeSep.
                                case "IsBarcodeTypeCodabar":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCodabar = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeCodabar = bSepValue;
                                    break;

                                case "IsBarcodeTypeCode128":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCode128 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeCode128 = bSepValue;
                                    break;

                                case "IsBarcodeTypeCode39":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeCode39 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeCode39 = bSepValue;
                                    break;

                                case "IsBarcodeTypeITF":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeITF = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeITF = bSepValue;
                                    break;

                                case "IsBarcodeTypeUpcEanJan":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeUpcEanJan = bSepValue;
                                    break;

                                case "IsBarcodeTypePDF417":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypePDF417 = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypePDF417 = bSepValue;
                                    break;

                                case "IsBarcodeTypeQRCode":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeQRCode = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeQRCode = bSepValue;
                                    break;

                                case "IsBarcodeTypeDataMatrix":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeDataMatrix = bSepValue;
                                    break;

                                case "IsBarcodeTypeAztecCode":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode = bSepValue;
                                    else
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.IsBarcodeTypeAztecCode = bSepValue;
                                    break;

                                // The detection range names are shared by barcode and OCR nodes;
                                // the node picks BarcodeSepRange or OcrSepRange on the batch or
                                // document side. A node matching none of the four constants drops
                                // the value.
                                case "DetectRangeTop":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeTop = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATORBARCODE))
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeTop = iIntValue;
                                    else if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeTop = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeTop = iIntValue;
                                    break;

                                case "DetectRangeBottom":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeBottom = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATORBARCODE))
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeBottom = iIntValue;
                                    else if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeBottom = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeBottom = iIntValue;
                                    break;

                                case "DetectRangeLeft":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeLeft = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATORBARCODE))
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeLeft = iIntValue;
                                    else if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeLeft = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeLeft = iIntValue;
                                    break;

                                case "DetectRangeRight":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATORBARCODE))
                                        this.documentTypeBean.BatchSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeRight = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATORBARCODE))
                                        this.documentTypeBean.DocSeparator.m_BarcodeSep.BarcodeSepRange.m_iDetectRangeRight = iIntValue;
                                    else if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeRight = iIntValue;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.OcrSepRange.m_iDetectRangeRight = iIntValue;
                                    break;

                                // Like SepIcrModeType, the OCR language is stored only under one
                                // of the two OCR node constants and dropped under any other node.
                                case "OCRLanguage":
                                    if (xmlNode.Equals(NODE_BATCHSEPARATOROCR))
                                        this.documentTypeBean.BatchSeparator.m_OcrSep.iOCRLanguage = iOCRLanguage;
                                    else if (xmlNode.Equals(NODE_DOCSEPARATOROCR))
                                        this.documentTypeBean.DocSeparator.m_OcrSep.iOCRLanguage = iOCRLanguage;
                                    break;
                            }
                            // Closes the separator rule section, so control returns to the loop
                            // for the next entry.
                            break;
                    }
                }
            }
        }

    }
}
