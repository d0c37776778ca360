using System.Windows;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.IO;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Properties;
using TELDANEX.AlnoRix.Capture.Model;
using static TELDANEX.AlnoRix.Capture.Proc.Interface.Bean.PSCLicense;



using System.Windows.Forms;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Helper;


namespace TELDANEX.AlnoRix.Capture.Util
{
    /// <summary>
    /// PSCで使用するユーティリティクラス
    /// </summary>
    public partial class Utilities
    {
        /// <summary>
        /// DocumentProfiile情報の保存
        /// </summary>
        /// <param name="documentTypeBean"></param>
        /// <returns></returns>
        public bool SaveDocumentType(ref DocumentTypeBean documentTypeBean, CommonFunc.CONFIG_MODE m_ConfigMode, UsingforDocmentprofileSave usingforDocmentprofileSave, ref bool bIsEditDriverProfile)
        {
            // Returns true only when every step up to the settings save gets past its check. The
            // settings bean is changed in place (times, license number, languages, icon name), so
            // the caller's copy changes even when a later step fails.
            bool resultBol = true;

            // For a TWAIN driver, the driver profile is checked and saved before anything else. If
            // that fails, the method returns before validation and before any time or icon
            // changes, so the bean is left unchanged.
            if (Utilities.Instance.GetDriverType() == DocumentTypeBean.DRIVER_TYPE.TWAIN)
            {
                // if index and driver profile save not finish normally, return false
                if (!CheckSaveDriverProfile(ref documentTypeBean, usingforDocmentprofileSave, ref bIsEditDriverProfile))
                {
                    return false;
                }
            }
            else
            {
                // when device is ISIS, guid cannot be 000
                if (((string)CommonFunc.GetDriverProfileIndexFromName(documentTypeBean.m_strProfileSelected)).Equals("000"))
                {
                    // For an ISIS driver, the profile index taken from the selected name is
                    // compared with "000" as a string. It is never parsed as a number, so "0" or
                    // "00" would not match.
                    ShowConfigErrorMessage("SX04106E");
                    return false;
                }
            }

            // 設定情報の各項目を確認する
            if (CheckDocumentType(documentTypeBean, m_ConfigMode))
            {
                // Every mode other than EDIT, including CLONE, counts as a new profile and gets a
                // fresh creation time.
                if (m_ConfigMode != CommonFunc.CONFIG_MODE.EDIT)    // 新規作成モードの場合
                {
                    // Times are stored in UTC. Anything that shows them must convert them to local
                    // time.
                    documentTypeBean.m_dtCreateTime = DateTime.UtcNow;
                    // The modify time copies the creation time rather than calling UtcNow again,
                    // so a new profile always has equal creation and modify times.
                    documentTypeBean.m_dtModifyTime = documentTypeBean.m_dtCreateTime;
                }
                else                                                 // 編集モードの場合
                {
                    documentTypeBean.m_dtModifyTime = DateTime.UtcNow;
                }

                // m_iCreateProfileLicenseNum records the edition that saved the profile: 0 for
                // AlnoRixNX, 1 for any other valid edition, 2 when the edition is Invalid.
                if(GlobalVariablesModel.GetPSCProductType() != PSCProductType.Invalid)
                {
                    if(GlobalVariablesModel.GetPSCProductType() == PSCProductType.AlnoRixNX)
                    {
                        // Only AlnoRixNX converts the language codes below. The conversion
                        // runs on every save, so an already converted value is passed through the
                        // conversion again if the profile is saved a second time.
                        documentTypeBean.m_iCreateProfileLicenseNum = 0;
                        // The field list is read only when HasAnyFieldSettings reports settings.
                        // Fields without an OcrSetting are skipped.
                        if(documentTypeBean.HasAnyFieldSettings())
                        {
                            foreach(var field in documentTypeBean.FieldSettingsList)
                            {
                                if(field.OcrSetting != null)
                                {
                                    field.OcrSetting.iOCRLanguage = CommonFunc.OCRLanguageConvertToFCPA(field.OcrSetting.iOCRLanguage);
                                }
                            }
                        }

                        // Each separator, and its OCR part, may be null. They are checked one
                        // level at a time so a profile without separators still saves.
                        if(documentTypeBean.DocSeparator != null)
                        {
                            if(documentTypeBean.DocSeparator.m_OcrSep != null)
                            {
                                documentTypeBean.DocSeparator.m_OcrSep.iOCRLanguage = CommonFunc.OCRLanguageConvertToFCPA(documentTypeBean.DocSeparator.m_OcrSep.iOCRLanguage);
                            }
                        }

                        if(documentTypeBean.BatchSeparator != null)
                        {
                            if(documentTypeBean.BatchSeparator.m_OcrSep != null)
                            {
                                documentTypeBean.BatchSeparator.m_OcrSep.iOCRLanguage = CommonFunc.OCRLanguageConvertToFCPA(documentTypeBean.BatchSeparator.m_OcrSep.iOCRLanguage);
                            }
                        }

                        // The searchable PDF language uses its own conversion, separate from the
                        // OCR field and separator languages.
                        if(documentTypeBean.PdfJpegOptionSettings != null)
                        {
                            documentTypeBean.PdfJpegOptionSettings.m_SearchablePDFLanguage = CommonFunc.SearchableLanguageConvertToFCPA(documentTypeBean.PdfJpegOptionSettings.m_SearchablePDFLanguage);
                        }
                    }
                    else
                    {
                        documentTypeBean.m_iCreateProfileLicenseNum = 1;
                    }
                }
                else
                {
                    documentTypeBean.m_iCreateProfileLicenseNum = 2;
                }
				
                // Any exception thrown from here on makes the method return false. The time and
                // language changes made above stay on the bean.
                try
                {
                    // Builds the base of the icon file name. It removes the machine id and every
                    // "-" from the XML name, then removes ".XML". The last replace is
                    // case-sensitive, so a lower-case ".xml" would be left in the name.
                    string strFileName = documentTypeBean.m_strDocumentTypeXmlName.Replace(GlobalVariablesModel.ReadOnlySettings.MachineId, "");
                    strFileName = strFileName.Replace("-", "");
                    strFileName = strFileName.Replace(".XML", "");
                    // The old icon path stays empty unless a branch below sets it. File.Exists on
                    // an empty path returns false, so no copy takes place in that case.
                    string strOldIconPath = string.Empty;
                    bool bNeedSaveIcon = false;
                    // profile icon change check
                    if (m_ConfigMode == CommonFunc.CONFIG_MODE.ADD)
                    {
                        bNeedSaveIcon = true;
                        // In NEW mode the current icon name is taken from the settings icon
                        // folder. The new name is then set to machine id + "-" + base name +
                        // ".png".
                        strOldIconPath = CommonFunc.SettingFilesIconPath + documentTypeBean.m_strDisplayIconName;
                        documentTypeBean.m_strDisplayIconName = GlobalVariablesModel.ReadOnlySettings.MachineId + "-" + strFileName + ".png";
                        
                    }
                    else if (m_ConfigMode == CommonFunc.CONFIG_MODE.CLONE)
                    {
                        // when user clone a profile, should deal with icon as 'New' mode equally.
                        bNeedSaveIcon = true;
                        // CLONE tries the settings icon folder first. If the icon is not there, it
                        // falls back to the profile folder, because the source profile's icon may
                        // have been copied there by an earlier save.
                        strOldIconPath = CommonFunc.SettingFilesIconPath + documentTypeBean.m_strDisplayIconName;
                        if (!File.Exists(strOldIconPath))
                        {
                            // Path.Combine is used here, whereas the other branches join strings
                            // with +. SettingFilesIconPath must therefore end with a separator.
                            strOldIconPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), documentTypeBean.m_strDisplayIconName);
                        }
                        documentTypeBean.m_strDisplayIconName = GlobalVariablesModel.ReadOnlySettings.MachineId + "-" + strFileName + ".png";
                    }
                    else if (m_ConfigMode == CommonFunc.CONFIG_MODE.EDIT && !string.IsNullOrEmpty(documentTypeBean.m_strDisplayIconName))
                    {
                        // edit a profile, if profile name changed, need to change the icon file name Identically
                        if (documentTypeBean.m_strDisplayIconName.Substring(0, documentTypeBean.m_strDisplayIconName.Length - 4) == documentTypeBean.m_strDocumentTypeXmlName.Substring(0, documentTypeBean.m_strDocumentTypeXmlName.Length - 4))
                        {
                            // profile name not change, use original icon name
                            bNeedSaveIcon = false;
                        }
                        else
                        {
                            // profile name changed, need save profile with the changed name to icon folder
                            bNeedSaveIcon = true;
                            // Rename is detected by comparing both names with their last 4
                            // characters removed, so both names must be at least 4 characters
                            // long. For example, "ab.png" and "ab.XML" both reduce to "ab" and
                            // count as unchanged. A name shorter than 4 characters throws, and the
                            // catch below turns that into a false result.
                            strOldIconPath = CommonFunc.SettingFilesIconPath + documentTypeBean.m_strDisplayIconName;
                            // After a rename in EDIT mode, the new icon name is the XML name
                            // without its extension plus ".png". It has no machine-id prefix,
                            // unlike NEW and CLONE.
                            documentTypeBean.m_strDisplayIconName = documentTypeBean.m_strDocumentTypeXmlName.Substring(0, documentTypeBean.m_strDocumentTypeXmlName.Length - 4) + ".png";
                        }
                    }
                    // suspend owner input control
                    SuspendConfigImage(documentTypeBean);
                    // update xml cache for scan
                    App.UpdateSettings(CommonFunc.PROC_KEY.SCAN);
                    // regist or update
                    DocumentBeanChannel.SaveDocumentTypeBean(documentTypeBean, m_ConfigMode, ref GlobalVariablesModel.settings);
                    // When SaveSettings returns false, the failure is logged and the method
                    // returns false.
                    if (PSCSettingsManager.Instance.SaveSettings(GlobalVariablesModel.settings, string.Empty))
                    {
                        // The scan event is raised and the profile list file rewritten only after
                        // the settings file has saved.
                        Utilities.Instance.SetEventScanDAT();
                        DocumentProfileInfoList documentProfileInfoList = new DocumentProfileInfoList();
                        documentProfileInfoList.DocumentProfileList = GlobalVariablesModel.settings.DocumentProfileList;
                        PSCSettingsManager.Instance.SaveProfileList(documentProfileInfoList, GlobalVariablesModel.GetProfileFolder());
                    }
                    else
                    {
                        resultBol = false;
                        LoggerPSC.Default.Error("Failed to SaveSettings.");
                    }
                    // The icon is copied after the settings have been saved. A failed copy is only
                    // logged inside SaveToDocumentTypeIcon, so the profile is stored even when its
                    // icon is missing.
                    if (bNeedSaveIcon && File.Exists(strOldIconPath))
                    {
                        // save profile icon to folder
                        SaveToDocumentTypeIcon(documentTypeBean.m_strDocumentTypeXmlName.Substring(0, documentTypeBean.m_strDocumentTypeXmlName.Length - 4), strOldIconPath);
                    }

                    // A null usingforDocmentprofileSave counts as no change to the skip-index
                    // setting.
                    string msgSettingInfoModifiedAndSkipIndexWarning = GetUpdateReleaseInfoAndSkipIndexWarning(
                        documentTypeBean.m_bReleaseSettingInfoChange,
                        usingforDocmentprofileSave == null ? false : usingforDocmentprofileSave.IsAboutSkipIndexModify);
                    if (!string.IsNullOrEmpty(msgSettingInfoModifiedAndSkipIndexWarning) )
                    {
                        // The YesNo result is not read. Either answer clears the release-change
                        // flag, so the warning is shown once for each change.
                        PSCMessageBox(msgSettingInfoModifiedAndSkipIndexWarning, Const.MESSAGE_TYPE.WARNING, MessageBoxButton.YesNo);
                        documentTypeBean.m_bReleaseSettingInfoChange = false;
                    }
                }
                catch (FaultException<PSCProcException> exFault)
                {
                    // A WCF fault carries a PSCProcException in its Detail, and that is shown to
                    // the user. Other exceptions are only logged.
                    ShowScanErrorMessage(exFault.Detail, CommonFunc.PROCESS_TYPE.NONE, true);
                    resultBol = false;
                }
                catch (Exception ex)
                {
                    resultBol = false;
                    // The log text names SetMultiSourcePath, not this method. Search for that text
                    // when tracing save failures.
                    LoggerPSC.Default.Error(string.Format("Failed to SetMultiSourcePath.ErrorCode:{0}", ex.Message));
                }
            }
            else
            {
                resultBol = false;
            }
            return resultBol;
        }

        /// <summary>
        /// Builds the combined warning text. It is empty when neither flag is set, the release
        /// message alone or the skip-index message alone when one flag is set, and release + blank
        /// line + skip-index when both are set.
        /// </summary>
        private static string GetUpdateReleaseInfoAndSkipIndexWarning(bool bReleaseSettingInfoChange, bool bSkipIndexWarn)
        {
            string s = string.Empty;

            if (!bReleaseSettingInfoChange && !bSkipIndexWarn)
            {
                return string.Empty;
            }
            if (bReleaseSettingInfoChange)
            {
                s = Properties.Strings.MsgUpdateReleaseSettingInfo;
            }
            if (bSkipIndexWarn)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    // The separator is added only when a message is already in front of it, so a
                    // lone skip-index warning has no leading blank line.
                    s += "\r\n\r\n";
                }
                s += Properties.Strings.MsgWarnSkipIndex;
            }

            return s;
        }

        /// <summary>
        /// True only when skip index is newly turned on, that is, set on the destination bean but
        /// not on the source. Turning it off, leaving it unchanged, or passing a null bean all give
        /// false.
        /// </summary>
        public static bool CheckAboutSkipIndexModified(DocumentTypeBean srcDoctype, DocumentTypeBean destDoctype)
        {
            if(srcDoctype != null &&
                destDoctype != null &&
                ConfigCheckFunc.IsAutoReleaseSkipIndex(destDoctype) &&
                !ConfigCheckFunc.IsAutoReleaseSkipIndex(srcDoctype))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// プロファイル一覧での位置を取得する
        /// </summary>
        /// <param name="xmlName">ドキュメントタイプのXMLファイル名</param>
        public int GetProfileIndex(string xmlName, PSCSettings settings)
        {
            // Returns -1 when no profile has this XML file name. The match is ordinal and
            // case-sensitive, and the first match wins when names repeat.
            int iRetIndex = -1;
            for (int i = 0; i < settings.DocumentProfileList.Count; i++)
            {
                if (xmlName == settings.DocumentProfileList[i].m_strDocumentXmlFileName)
                {
                    iRetIndex = i;
                    break;
                }
            }
            return iRetIndex;
        }

        /// <summary>
        /// ドキュメントのイメージを画像ファイルで出力する
        /// </summary>
        /// <param name="InputIconName">表示アイコン名</param>
        /// <param name="strFromPath">元アイコン URL</param>
        private void SaveToDocumentTypeIcon(string InputIconName, string strFromPath)
        {
            // The destination is always the profile folder with ".png" added. An existing file of
            // the same name is overwritten.
            string strToPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), InputIconName + ".png");
            try
            {
                File.Copy(strFromPath, strToPath, true);
            }
            catch (Exception ex)
            {
                // A copy failure is logged and not rethrown, so the caller cannot tell whether the
                // icon was saved.
                LoggerPSC.Default.Error(ex.Message);
            }
        }

        /// <summary>
        /// 設定ファイル情報をチェックする
        /// </summary>
        /// <param name="documentTypeBean"></param>
        /// <returns></returns>
        public bool CheckDocumentType(DocumentTypeBean documentTypeBean, CommonFunc.CONFIG_MODE m_ConfigMode)
        {
            // The checks run in a fixed order and stop at the first failure, so the user sees only
            // one error at a time. Reordering them changes which message appears first.
            bool resultBol = true;

            try
            {
                // 「名前をつけて保存」設定情報をチェックする
                if (CheckNameSettings(documentTypeBean, m_ConfigMode) == false)
                {
                    resultBol = false;
                }
                // 「スキャン設定」設定情報をチェックする
                else if (CheckSourceSettings(documentTypeBean, m_ConfigMode) == false)
                {
                    resultBol = false;
                }
                // 「出力先」設定情報をチェックする
                else if (CheckDestinatoinSetting(documentTypeBean) == false)
                {
                    resultBol = false;
                }
                // 「インデックス」設定情報をチェックする
                else if (CheckMetaDataSettings(documentTypeBean) == false)
                {
                    resultBol = false;
                }
                // 「画像処理」設定情報をチェックする
                else if (CheckSeparationSettings(documentTypeBean) == false)
                {
                    resultBol = false;
                }
            }
            catch (Exception ex)
            {
                // An exception from any check is logged, but resultBol keeps its earlier value,
                // true if no check had already failed. A throwing check therefore lets validation
                // pass.
                LoggerPSC.Default.Error(string.Format("Failed to CheckDocumentType.ErrorCode:{0}", ex.Message));
            }

            return resultBol;
        }

        /// <summary>
        /// OutputMessage表示
        /// </summary>
        /// <param name="errorCode">メッセージID</param>
        /// <returns></returns>
        public MessageBoxResult ShowConfigErrorMessage(String errorCode, string loction = "")
        {
            // Returns None for a code not listed in the switch, and no message box is shown. A
            // code that does have a case returns the user's YesNo answer.
            MessageBoxResult result = MessageBoxResult.None;
            String strMessage = string.Empty;
            try
            {
                // エラーメッセージ定義
                switch (errorCode)
                {
                    case "SX02004E":             // Save As... Input the description of the profile to clone is too long.
                        strMessage = Properties.Strings.MsgErrCloneDocTypeNameTooLong;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX02005E":             // Select Profile - Duplicate hotkey was detected
                        strMessage = Properties.Strings.MsgHotkeySame;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX02011E":             // Input the description of the profile is too long.
                        strMessage = Properties.Strings.MsgErrDescCommentTooLong;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04001E":             // There is no host name of SMTP. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgNoHostName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04002E":             // The port number is invalid. Check Edit Profile - Release SettingInfo - Conection info of SMTP port number.
                        strMessage = Properties.Strings.MsgInvalidPortNum;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04004E":             // There is no settings of user name of SMTP. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgNoUserName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04005E":             // There is no settings of e-mail address of user. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgNoMailAdress;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04101E":             // The host name is incorrect. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgHostNotCorrect;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04007E":             // The connection time out is invalid. Check Edit Profile - Release SettingInfo- Conection info of release map-.-
                        strMessage = Properties.Strings.MsgInvalidConnectTimeOut;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04008E":             // The sending time out is invalid. Check Edit Profile - Release SettingInfo- Conection info of release map-.
                        strMessage = Properties.Strings.MsgInvalidSendTimeOut;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04009E":             // There is no empty folder. Check Edit Profile - Release SettingInfo- Output destination FTP server->Setting folder
                        strMessage = Properties.Strings.MsgEmptyFtpName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04011E":             // URL for Sharepoint is empty. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgEmptySharePointUrl;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04012E":             // Login ID for Sharepoint is empty. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgEmptySharePointID;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04013E":             //Password for Sharepoint is empty. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgEmptySharePointPass;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04014E":             //Cannot find any Library on Sharepoint. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgSharePointNoLib;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04015E":             //Cannot find any Content Type on Sharepoint. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgNoContentsType;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04016E":             // Cannot connect to Sharepoint with input information. Check Edit Profile - Release SettingInfo- Conection info of release map-
                        strMessage = Properties.Strings.MsgFailedToConnectSharePoint;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // SX04017W is the only case here shown as a warning. All the other cases are
                    // shown as errors.
                    case "SX04017W":
                        strMessage = Properties.Strings.MsgWarnPremiumDocType;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.WARNING, MessageBoxButton.YesNo);
                        break;
                    case "SX04018E":             // Following character is not allowed
                        // In the cases that use it, loction is filled into the resource text with
                        // string.Format. If the resource text has no {0}, the value is dropped.
                        // Stray braces in the text make Format throw, and the catch below returns
                        // None.
                        strMessage = string.Format(Properties.Strings.MsgNgCharacter, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04018E_0":             // Following character is not allowed for Folder column
                        strMessage = string.Format(Properties.Strings.MsgFTPFolderNgCharacter, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04018E_1":             // Following character is not allowed for Released File Name column
                        strMessage = string.Format(Properties.Strings.MsgNotFTPFileNgCharacter, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04020E":             // Cannot select a Single Page JPEG for Release Folder schema 1st and 2nd hierarchy
                        strMessage = Properties.Strings.MsgInvalidNameSchema;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04022E":             // The profile name is empty
                        strMessage = Properties.Strings.MsgEmptyDocTypeName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04023E":             // There is no devices
                        strMessage = Properties.Strings.MsgEmptyScannerName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04024E":             // Start and end point of scan command is incorrect
                        strMessage = Properties.Strings.MsgOcrDetectRangeError;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04027E":
                        strMessage = Properties.Strings.MsgErrorSamplePageDpiBarcodeOnly;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04028E":             // The Windows device name cannot use following characters.
                        strMessage = string.Format(Properties.Strings.MsgNGWindowsDevice, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04029E":             // Empty file name
                        strMessage = string.Format(Properties.Strings.MsgEmptyFileName, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04030E":
                        strMessage = string.Format(Properties.Strings.MsgUnSupportChar, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04034E":             //The application cannot be empty. Check Edit Profile - Other setting - Destination application.
                        strMessage = Properties.Strings.MsgEmptyAppName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04039E":             // The number of digits of the consecutive numbers is too large. Check Edit Profile - Output destination Folder.
                        strMessage = Properties.Strings.MsgStartCounterDigitsTooLong;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04042E":             // You should set the folder or file naming schema.
                        strMessage = Properties.Strings.MsgMayBeEmptyNameSchema;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04044E":             // Attaching password failed.
                        strMessage = Properties.Strings.MsgFailedtoAttachPwd;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04049E":             // Release setting values are empty.
                        strMessage = Properties.Strings.MsgEmptyReleaseSettingInfo;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04051E":             // The same full path and name cannot be used.
                        strMessage = Properties.Strings.MsgSameFullPathName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04053E":             // Profile name cannot be empty.
                        strMessage = Properties.Strings.MsgEmptySettingProfileName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04062E":             // Auto Edit Release requires index settings. Profile which can display its edit screen cannot be set to Auto Edit Release.
                        strMessage = Properties.Strings.MsgAutoReleaseNotDisplayEditPage;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04089E":
                        strMessage = string.Format(Properties.Strings.MsgDBLookupAttrNotSet, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04091E":
                        strMessage = string.Format(Properties.Strings.MsgMinExceededMax, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04094E":             // ChoiceListの候補が存在しません。\r\r%s
                        strMessage = string.Format(Properties.Strings.MsgChoiceListInfoNotSet, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04098E":             // You cannnot use "%" for Destination on SCHEME\rReleased folder name
                        strMessage = Properties.Strings.MsgIncorrectFTPFolderName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04099E":             // You cannnot use number, ".", "%" and bracket for Destination on SCHEME\rReleased file name constant
                        strMessage = Properties.Strings.MsgIncorrectFolderFolderName;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04102E":             // Start and end point of separation command is incorrect
                        strMessage = Properties.Strings.MsgOcrDetectRangeSeparationError;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04103E":             // You cannnot use "%" and “.“ for Destination on FILE
                        strMessage = string.Format(Properties.Strings.MsgIncorrectNumeric, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    case "SX04104E":
                        strMessage = string.Format(Properties.Strings.MsgStartExceedEnd, loction);
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                    // SX04106E is the code SaveDocumentType raises for a non-PSC driver whose
                    // profile index is "000".
                    case "SX04106E":
                        strMessage = Properties.Strings.MsgNoDriverProfileISIS;
                        result = PSCMessageBox(strMessage, Const.MESSAGE_TYPE.ERROR, MessageBoxButton.YesNo);
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ShowConfigErrorMessage.ErrorCode:{0}", ex.Message));
            }

            return result;
        }

        /// <summary>
        /// カラーまたはグレースケールを取得する
        /// </summary>
        /// <param name="isColor"></param>
        /// <param name="isGray"></param>
        /// <param name="isBM"></param>
        /// <param name="pixelType"></param>
        private void GetPixelColor(ref bool isColor, ref bool isGray, ref bool isBM, DocumentTypeBean.PIXEL_TYPE_KIND pixelType)
        {
            // Sets only the flag that matches pixelType and never clears the others. Calling it
            // once per pixel type builds up the set of color modes in use.
            try
            {
                switch (pixelType)
                {
                    case DocumentTypeBean.PIXEL_TYPE_KIND.BIN:
                        isBM = true;
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.GRAY8:
                        isGray = true;
                        break;
                    case DocumentTypeBean.PIXEL_TYPE_KIND.COLOR24:
                        isColor = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to GetPixelColor.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
