/*
 * Serializes the documentTypeBean field into children of doc's root element. It builds nine
 * top-level sections in a fixed order: Name, Source, Destination, FolderAndSchemaList, IndexInfo,
 * PdfJpegQuality, Separation, ReleaseSettingInfo and Field. Each setting becomes an item element
 * with name and value attributes. Related settings sit under nested group elements, built in three
 * working lists (one per depth) whose current positions are tracked by separate counters.
 * CreateFolderAndNameSchema and CreateSeparation supply the items for some groups, and password
 * values pass through EncryptCookie. All elements stay detached until the final loop attaches the
 * sections, so a failure part way leaves the root unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Xml.Schema;
using System.IO;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// DocumentTypeBean管理クラス
    /// </summary>
    public partial class DocumentTypeBeanManager
    {
        #region メソッド

    /// <summary>
    /// XMLファイルにDocument Type(ScenarionBean)のMetadata情報を設定する
    /// </summary>
    /// <param name="doc">XmlDocument型オブジェクト</param>
    private void SetDocumentSettings(XmlDocument doc)
        {
            // The root is read here but used only in the final loop. If doc has no document
            // element, root is null; the whole build still runs, and the first InsertAfter call
            // then throws a NullReferenceException.
            XmlElement root = doc.DocumentElement;
            // Holds one element per top-level section, in the order they will be written. The
            // counter i names the section currently being filled, so each section must be added
            // here just before its children are appended to xmllistname[i].
            List<XmlElement> xmllistname = new List<XmlElement>();
            // One EncodePassword instance serves every secret value in this method. That covers
            // SharePoint, ReleaseAPI, network folder, FTP, the PDF open password, and the two
            // database passwords written for each field.
            EncodePassword epd = new EncodePassword();

            #region Name値を作製する
            //Nameタグ作製
            xmllistname.Add(doc.CreateElement("Name"));
            // Children of the section being built. The list is cleared after each section is
            // attached, and countName is reset with it, so countName keeps matching the position
            // of the element just added.
            List<XmlElement> xmllistNameItem = new List<XmlElement>();
            // Grandchildren for the nested group currently being built, such as SharePoint, Ftp,
            // PixelTypeInfoList or the parts of each FieldItem. From FolderAndSchemaList on, the
            // variable is also reassigned to lists returned by the helper methods.
            List<XmlElement> xmllist = new List<XmlElement>();
            // i indexes xmllistname, countName indexes xmllistNameItem, and the other counters
            // each index xmllist for one Destination group. batchFolder is reused later as the
            // xmllist index in ReleaseSettingInfo and Field. Each counter must equal the position
            // of the element last added, or SetAttribute lands on another element.
            int i = 0, countName = 0, countShare = 0, countNetFolder = 0, countOStore = 0, countFTP = 0, batchFolder = 0;

            //DocumentTypeName
            xmllistNameItem.Add(doc.CreateElement("item")); 
            // Each entry follows three steps: add a new item, set its name and value through the
            // current index, then increment. The index and the list length move together, so with
            // countName at 0 the first item is at position 0. Skipping an increment would make the
            // next SetAttribute overwrite this item's attributes instead of filling the new one.
            xmllistNameItem[countName].SetAttribute("name", "DocumentTypeName");
            // String settings are stored as they are; special characters are escaped only when
            // XmlDocument writes the attribute text out.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_strDocumentTypeName);
            countName++;

            //DocumentVersion
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "DocumentVersion");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_strDocumentVersion);
            countName++;

            //DisplayIconName
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "DisplayIconName");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_strDisplayIconName);
            countName++;
            
            //DescComment
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "DescComment");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_strDescComment);
            countName++;


            //ProfilePriority
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ProfilePriority");
            // Enumerations are written as their integer value, not their member name. If the
            // enum's numbers change, values already saved keep the old numbers. The same holds for
            // every (int) cast below.
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.m_ProfilePriority).ToString());
            countName++;

            //CreateBy
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "CreateBy");
            // The license number is written through ToString with no format argument, giving its
            // plain decimal text.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_iCreateProfileLicenseNum.ToString());
            countName++;

            //再度別のタグ配下に追加するので、ここで設定を完了する 
            foreach (XmlElement xml in xmllistNameItem)
            {
                // With i at 0, this attaches the six Name items to the Name element in the order
                // they were added.
                xmllistname[i].AppendChild(xml);
            }
            // Clearing empties only the working collection. The items stay attached as children of
            // the Name element, so the list can be reused for the next section.
            xmllistNameItem.Clear();

            //次のタグ作成のためのおまじない
            i++;
            // i now points at the Source element about to be added at position 1. countName
            // restarts at 0 because the list it indexes was just emptied.
            countName = 0;
            #endregion

            #region Source値を作製する
            // Here the first Source item is created before its comment label, so the first
            // SetAttribute below uses countName 0 against this element.
            xmllistname.Add(doc.CreateElement("Source"));
            xmllistNameItem.Add(doc.CreateElement("item"));

            //ScannerName
            xmllistNameItem[countName].SetAttribute("name", "ScannerName");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_strScannerName);
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "Resolution");
            // Resolution, ColorMode, PaperSupply and PaperSize are enumerations written as
            // integers, like ProfilePriority.
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.m_Resolution).ToString());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ColorMode");
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.m_ColorMode).ToString());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "PaperSupply");
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.m_PaperSupply).ToString());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "PaperSize");
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.m_PaperSize).ToString());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "AfterScanCorrection");
            // Boolean settings in this section go through GetSaveXMLBool rather than the explicit
            // 1/0 form used in later sections. Each such key's text is whatever that helper
            // returns, and it must be parsed back the same way.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bAfterScanCorrection.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ProfileSelected");
            // ProfileSelected is a plain string, unlike the flags around it.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_strProfileSelected);
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "AiqcMark");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bMarkAutomaticImageQualityChecker.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "MultifeedMark");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bMarkMultifeed.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "BlankPagesMark");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bMarkBlankPages.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ScanWindowMinimize");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bScanWindowMinimize.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "AfterScanClose");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bAfterScanClose.GetSaveXMLBool());
            countName++;
 
            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "SkipQC");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bIsSkipQC.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ScanDisplayPages");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bScanDisplayPages.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ReleaseAfterScan");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bReleaseAfterScan.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "SkipIndexing");
            // This value comes from the SkipIndex member rather than an m_b field, but it goes
            // through the same GetSaveXMLBool conversion as its neighbours.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.SkipIndex.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "OverWrite");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bOverWrite.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "SwitchByCodeSheetMode");
            // strTemp is assigned in both branches below, so it never reaches SetAttribute still
            // empty.
            string strTemp = string.Empty;
            // SwitchByCodeSheetMode is reduced to two states. MULTI_IMAGE_STYLE is stored as "1"
            // and every other member of the enum as "0", so other modes cannot be told apart in
            // the saved value.
            if (documentTypeBean.m_SwitchByCodeSheetMode == DocumentTypeBean.SWITCH_BY_CODE_SHEET_MODE.MULTI_IMAGE_STYLE)
            {
                // Int16 1 formats as "1". The stored digit is this literal, not the enum member's
                // own number.
                Int16 tempSwitchByCodeSheetMode = 1;
                strTemp = tempSwitchByCodeSheetMode.ToString();
            }
            else
            {
                Int16 tempSwitchByCodeSheetMode = 0;
                strTemp = tempSwitchByCodeSheetMode.ToString();
            }
            xmllistNameItem[countName].SetAttribute("value", strTemp);
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ScanContinue");
            // ScanContinue stores the integer of m_DriverContinueScan directly, rather than
            // mapping it to 1/0 as SwitchByCodeSheetMode does above.
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.m_DriverContinueScan).ToString());
            countName++;
            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ReleaseSettingInfoChange");
            // Like the earlier flags, this one uses GetSaveXMLBool.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.m_bReleaseSettingInfoChange.GetSaveXMLBool());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "BatchName");
            // The three batch naming values come from the nested BatchNameSettings object.
            // BatchName is a string; the minimum digit count and start value are written through
            // ToString.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.BatchNameSettings.BatchName);
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "BatchMinDigit");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.BatchNameSettings.BatchMinDigit.ToString());
            countName++;

            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "BatchStartValue");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.BatchNameSettings.BatchStartValue.ToString());
            countName++;

            //再度別のタグ配下に追加するので、ここで設定を完了する 
            foreach (XmlElement xml in xmllistNameItem)
            {
                // With i at 1, this attaches all Source items to the Source element.
                xmllistname[i].AppendChild(xml);
            }
            xmllistNameItem.Clear();

            //次のタグ作成のためのおまじない
            i++;
            // i moves to 2 for Destination, and the child index starts over.
            countName = 0;
            #endregion

            #region Destination値を作製する

            //Destinationタグ作製
            xmllistname.Add(doc.CreateElement("Destination"));
            // Destination mixes five plain items (indexes 0 to 4) with five group elements:
            // SharePoint, ReleaseAPI, NetworkFolder, Ftp and BatchFolderAndImprinter. Each group's
            // items are built in xmllist and then appended to the group element at index
            // countName.
            xmllistNameItem.Add(doc.CreateElement("item"));

            //Release To
            xmllistNameItem[countName].SetAttribute("name", "ReleaseTo");
            // ReleaseTo is an integer. The groups below are all written whichever destination it
            // selects.
            xmllistNameItem[countName].SetAttribute("value", ((int)documentTypeBean.DestinationSettings.m_ReleaseTo).ToString());
            countName++;

            //Program Path
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ProgramPath");
            // Paths and the argument string are stored without conversion.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.DestinationSettings.m_strProgramPath);
            countName++;

            //ApplicationWorkFolder
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ApplicationWorkFolder");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.DestinationSettings.m_strApplicationWorkFolder);
            countName++;
            //次の要素
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ApplicationUseFixedName");
            // This flag uses ToString rather than a 1/0 conversion, so its text follows the member
            // type's default formatting. SharePointUseDefaultCred and NetworkFolderUseDefaultCred
            // are written the same way.
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.DestinationSettings.m_bUseFixedNameChecked.ToString());
            countName++;

            //Argument
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "Argument");
            xmllistNameItem[countName].SetAttribute("value", documentTypeBean.DestinationSettings.m_strArgument);
            countName++;

            //XML化するための作業ボックス(SharePoint)
            countShare = 0;
            // The SharePoint group element goes to index 5 of the section's child list because
            // five items precede it. countName stays 5 until the group is finished.
            xmllistNameItem.Add(doc.CreateElement("SharePoint"));
            // xmllist is empty here, so the SharePoint items occupy indexes 0 to 5, tracked by
            // countShare.
            xmllist.Add(doc.CreateElement("item"));
            //URLアドレス
            xmllist[countShare].SetAttribute("name", "SharePointURL");
            xmllist[countShare].SetAttribute("value", documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointURL);
            countShare++;

            //ID
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countShare].SetAttribute("name", "SharePointID");
            xmllist[countShare].SetAttribute("value", documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointID);
            countShare++;

            //パスワード
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countShare].SetAttribute("name", "SharePointPassword");
            // The stored password is the EncryptCookie result, not the plain field. The same call
            // wraps every password written in this method.
            xmllist[countShare].SetAttribute("value", epd.EncryptCookie(documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointPassword));
            countShare++;

            //ドキュメントライブラリ名
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countShare].SetAttribute("name", "SharePointLibraryName");
            xmllist[countShare].SetAttribute("value", documentTypeBean.DestinationSettings.m_SharePoint.m_strSharePointLibraryName);
            countShare++;

            // コンテンツタイプ
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countShare].SetAttribute("name", "SharePointContentsType");
            xmllist[countShare].SetAttribute("value", documentTypeBean.DestinationSettings.m_SharePoint.m_strContentType);
            countShare++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[countShare].SetAttribute("name", "SharePointUseDefaultCred");
            xmllist[countShare].SetAttribute("value", documentTypeBean.DestinationSettings.m_SharePoint.m_bUseDefaultCred.ToString());
            countShare++;

            //SharePointのXMLを生成する
            foreach (XmlElement xml in xmllist)
            {
                // All six SharePoint items move under the SharePoint element at
                // xmllistNameItem[5]. countName is incremented only afterwards, so the index used
                // here is the group's own.
                xmllistNameItem[countName].AppendChild(xml);
            }
            // countName becomes 6, the index the ReleaseAPI group element will take.
            countName++;

            //次の作業のために実行する
            xmllist.Clear();
            // xmllist was emptied just above, so the next group's counter can start at 0 and match
            // the list again.
            countShare = 0;

            //XML化するための作業ボックス(ReleaseAPI)
            countOStore = 0;
            // ReleaseAPI takes index 6 and receives seven items.
            xmllistNameItem.Add(doc.CreateElement("ReleaseAPI"));
            xmllist.Add(doc.CreateElement("item"));

            //URLアドレス
            xmllist[countOStore].SetAttribute("name", "ReleaseAPIURL");
            xmllist[countOStore].SetAttribute("value", documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strURL);
            countOStore++;

            //ID
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countOStore].SetAttribute("name", "ReleaseAPIID");
            xmllist[countOStore].SetAttribute("value", documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strID);
            countOStore++;

            //パスワード
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countOStore].SetAttribute("name", "ReleaseAPIPassword");
            xmllist[countOStore].SetAttribute("value", epd.EncryptCookie(documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strPassword));
            countOStore++;

            //ドキュメントライブラリ名
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countOStore].SetAttribute("name", "ReleaseAPILibraryName");
            xmllist[countOStore].SetAttribute("value", documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strLibraryName);
            countOStore++;

            // コンテンツタイプ
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countOStore].SetAttribute("name", "ReleaseAPIContentsType");
            xmllist[countOStore].SetAttribute("value", documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strContentType);
            countOStore++;

            // Windows認証
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countOStore].SetAttribute("name", "ReleaseAPIWindowsAuth");
            // The Windows authentication flag is stored as "1" or "0", not through ToString like
            // SharePointUseDefaultCred.
            xmllist[countOStore].SetAttribute("value", (documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_bIsWindowsAuth ? 1 : 0).ToString());
            countOStore++;

            // 表示設定
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countOStore].SetAttribute("name", "ReleaseAPIDisplayAccess");
            // ReleaseAPIDisplayAccess is a string and is stored as given.
            xmllist[countOStore].SetAttribute("value", documentTypeBean.DestinationSettings.m_ReleaseAPIInfo.m_strDisplayAccess);
            countOStore++;

            //ReleaseAPIのXMLを生成する
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            countName++;

            //次の作業のために実行する
            xmllist.Clear();
            countOStore = 0;

            #region NetworkFolder

            //XML化するための作業ボックス(NetWorkFolder)
            countNetFolder = 0;
            // NetworkFolder takes index 7. Its user name item is read from m_strNetworkFolderID.
            xmllistNameItem.Add(doc.CreateElement("NetworkFolder"));
            xmllist.Add(doc.CreateElement("item"));

            //ユーザ名
            xmllist[countNetFolder].SetAttribute("name", "NetworkFolderUserName");
            xmllist[countNetFolder].SetAttribute("value", documentTypeBean.DestinationSettings.m_NetworkFolder.m_strNetworkFolderID);
            countNetFolder++;

            //パスワード
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countNetFolder].SetAttribute("name", "NetworkFolderPassword");
            xmllist[countNetFolder].SetAttribute("value", epd.EncryptCookie(documentTypeBean.DestinationSettings.m_NetworkFolder.m_strNetworkFolderPassword));
            countNetFolder++;

            //既定の資格情報の利用可否
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countNetFolder].SetAttribute("name", "NetworkFolderUseDefaultCred");
            xmllist[countNetFolder].SetAttribute("value", documentTypeBean.DestinationSettings.m_NetworkFolder.m_bUseDefaultCred.ToString());
            countNetFolder++;

            //NetworkFolderのXMLを生成する
            foreach (XmlElement xml in xmllist)
            {
                // The three NetworkFolder items go under xmllistNameItem[7].
                xmllistNameItem[countName].AppendChild(xml);
            }
            countName++;

            //次の作業のために実行する
            xmllist.Clear();
            countNetFolder = 0;

            #endregion
            #region FTP

            //XML化するための作業ボックス(FTPServer)
            countFTP = 0;
            // Ftp takes index 8 and holds ten items.
            xmllistNameItem.Add(doc.CreateElement("Ftp"));
            xmllist.Add(doc.CreateElement("item"));

            //(FTP)ホスト名
            xmllist[countFTP].SetAttribute("name", "FtpHostName");
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpHostName);
            countFTP++;

            //(FTP)ポート番号
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpPortNumber");
            // The port's ToString text is stored; no range is applied at this point.
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_iFtpPortNumber.ToString());
            countFTP++;

            //(FTP)フォルダ
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpFolder");
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpFolder);
            countFTP++;

            //(FTP)ユーザ名
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpUserName");
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpUserName);
            countFTP++;

            //(FTP)パスワード
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpPassword");
            xmllist[countFTP].SetAttribute("value", epd.EncryptCookie(documentTypeBean.DestinationSettings.m_FtpSettings.m_strFtpPassword));
            countFTP++;

            //(FTP)ANONYMOUSでログインする
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpAnonymous");
            // Anonymous login and the set-up timeout switch are stored as "1"/"0". The session and
            // data transfer timeouts that follow are written as their numeric text.
            xmllist[countFTP].SetAttribute("value", (documentTypeBean.DestinationSettings.m_FtpSettings.m_bDoFtpAnonymous ? 1 : 0).ToString());
            countFTP++;

            //(FTP)転送結果メール通知
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "MailAddressesDoNotUseProxy");
            // The stored key is MailAddressesDoNotUseProxy while the value comes from
            // m_strEmailAddresses. Renaming either side changes the saved format.
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_strEmailAddresses);
            countFTP++;

            //(FTP)接続タイムアウト
            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpSetUpTimeOut");
            xmllist[countFTP].SetAttribute("value", (documentTypeBean.DestinationSettings.m_FtpSettings.m_bDoFtpSetUpTimeOut ? 1 : 0).ToString());
            countFTP++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpSessionTimeOut");
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_sFtpSessionTimeOut.ToString());
            countFTP++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[countFTP].SetAttribute("name", "FtpDataTransferTimeOut");
            xmllist[countFTP].SetAttribute("value", documentTypeBean.DestinationSettings.m_FtpSettings.m_sFtpDataTransferTimeOut.ToString());
            countFTP++;

            //次の作業のために実行する
            foreach (XmlElement xml in xmllist)
            {
                // The Ftp items go under xmllistNameItem[8]. After the increment, countName is 9.
                xmllistNameItem[countName].AppendChild(xml);
            }
            countName++;

            xmllist.Clear();
            // xmllist is now empty, so the BatchFolderAndImprinter items again start at index 0.
            countFTP = 0;

            //次の作業のために実行する
            foreach (XmlElement xml in xmllistNameItem)
            {
                // This first pass attaches the nine Destination children built so far (indexes 0
                // to 8). xmllistNameItem is not cleared afterwards, so the next group element is
                // added at index 9, matching countName.
                xmllistname[i].AppendChild(xml);
            }
            #endregion

            #region Batch Folder and Imprinter
            //XML化するための作業ボックス(BatchFolderAndImprinter) 
            batchFolder = 0;
            // BatchFolderAndImprinter is the tenth Destination child, at index 9. Its six items
            // are indexed by batchFolder.
            xmllistNameItem.Add(doc.CreateElement("BatchFolderAndImprinter"));
            xmllist.Add(doc.CreateElement("item"));
            xmllist[batchFolder].SetAttribute("name", "UseBatchFolder");
            // All four batch folder and imprinter flags are stored as "1"/"0".
            // BatchFolderPcMinDigit is the number's text, and ManualInputBatchFolder is a raw
            // string.
            xmllist[batchFolder].SetAttribute("value", (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bUseBatchFolder ? 1 : 0).ToString());
            batchFolder++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[batchFolder].SetAttribute("name", "LinkUpWithPrinter");
            xmllist[batchFolder].SetAttribute("value", (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bLinkUpWithPrinter ? 1 : 0).ToString());
            batchFolder++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[batchFolder].SetAttribute("name", "PrintPageCounter");
            xmllist[batchFolder].SetAttribute("value", (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintPageCounter ? 1 : 0).ToString());
            batchFolder++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[batchFolder].SetAttribute("name", "PrintBatchFolderPageCounter");
            xmllist[batchFolder].SetAttribute("value", (documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_bPrintBatchFolderPageCounter ? 1 : 0).ToString());
            batchFolder++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[batchFolder].SetAttribute("name", "BatchFolderPcMinDigit");
            xmllist[batchFolder].SetAttribute("value", documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_iPcMinDigit.ToString());
            batchFolder++;

            xmllist.Add(doc.CreateElement("item"));
            xmllist[batchFolder].SetAttribute("name", "ManualInputBatchFolder");
            xmllist[batchFolder].SetAttribute("value", documentTypeBean.DestinationSettings.m_BatchFolderAndImprinter.m_strManualInputBatchFolder);
            batchFolder++;

            // The six items go under xmllistNameItem[9].
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            countName++;

            xmllist.Clear();
            batchFolder = 0;


            // This second pass appends every child again, including the nine attached by the first
            // pass. AppendChild on a node that already has a parent removes it first and re-adds
            // it at the end. After the loop, Destination therefore holds each of its ten children
            // once, in index order 0 to 9.
            foreach (XmlElement xml in xmllistNameItem)
            {
                xmllistname[i].AppendChild(xml);
            }

            //要素リストを消去する
            xmllistNameItem.Clear();
            #endregion

            #endregion

            // i becomes 3 for FolderAndSchemaList. xmllistNameItem was emptied just before, so
            // countName restarts at 0.
            i++;
            countName = 0;
            #region Folder and Schema List

            //FolderAndSchemaList
            xmllistname.Add(doc.CreateElement("FolderAndSchemaList"));
            // FolderAndSchemaList has three children, SharpOne, SharpTwo and SharpThree, one for
            // each of entries 0, 1 and 2 of m_FolderAndSchemaSettingList. All three entries are
            // required; reading a missing one fails before anything is attached to the root.
            xmllistNameItem.Add(doc.CreateElement("SharpOne"));
            // doc is passed so the helper can create elements owned by this document; AppendChild
            // throws for a node created by a different XmlDocument. From here xmllist refers to
            // the list the helper returned.
            xmllist = CreateFolderAndNameSchema(this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[0], doc);
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            // Clearing drops only the list's references; the appended elements remain under
            // SharpOne.
            xmllist.Clear();
            countName++;

            xmllistNameItem.Add(doc.CreateElement("SharpTwo"));
            xmllist = CreateFolderAndNameSchema(this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[1], doc);
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            xmllist.Clear();
            countName++;

            xmllistNameItem.Add(doc.CreateElement("SharpThree"));
            xmllist = CreateFolderAndNameSchema(this.documentTypeBean.DestinationSettings.m_FolderAndSchemaSettingList[2], doc);
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            xmllist.Clear();
            countName++;

            // With i at 3, the three Sharp elements are attached to FolderAndSchemaList.
            foreach (XmlElement xml in xmllistNameItem)
            {
                xmllistname[i].AppendChild(xml);
            }
            // i becomes 4, the index IndexInfo will take.
            i++;

            #endregion
            //要素リストを消去する
            xmllistNameItem.Clear();

            #region Indexinfo
            //IndexInfo
            countName = 0;
            // IndexInfo is a flat section of nine items with no nested groups.
            xmllistname.Add(doc.CreateElement("IndexInfo"));
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "OutputIndexInfo");
            // The IndexInfo flags (OutputIndexInfo, IndexInfoOverwrite,
            // OutputIndexInfoEachDocument and Automatically) are stored as "1" for true and "0"
            // for false.
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfo ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "IndexInfoFileType");
            // The file type is the enum's integer value.
            xmllistNameItem[countName].SetAttribute("value", ((int)this.documentTypeBean.OutPutIndexInfo.m_IndexInfoFileType).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "IndexInfoOverwrite");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.OutPutIndexInfo.m_bIndexInfoOverwrite ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "IndexInfoFileName");
            // File names, the type string and the CSV separator are copied as strings. A separator
            // such as a comma or tab is kept as the attribute's text.
            xmllistNameItem[countName].SetAttribute("value", this.documentTypeBean.OutPutIndexInfo.m_strIndexFileName);
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
			xmllistNameItem[countName].SetAttribute("name", "OutputIndexInfoEachDocument");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.OutPutIndexInfo.m_bOutputIndexInfoEachDocument ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
			xmllistNameItem[countName].SetAttribute("name", "Automatically");
			xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.OutPutIndexInfo.m_bAutomatically ? 1 : 0).ToString());
			countName++;
			xmllistNameItem.Add(doc.CreateElement("item"));
			xmllistNameItem[countName].SetAttribute("name", "AutomaticallyFileName");
			xmllistNameItem[countName].SetAttribute("value", this.documentTypeBean.OutPutIndexInfo.m_strIndexAutomaticallyFileName);
			countName++;
			xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "IndexTypeString");
            xmllistNameItem[countName].SetAttribute("value", this.documentTypeBean.OutPutIndexInfo.m_strIndexInfoTypeString);
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "IndexCSVSeparator");
            xmllistNameItem[countName].SetAttribute("value", this.documentTypeBean.OutPutIndexInfo.m_strIndexInfoCSVSeparator);
            countName++;

            // With i at 4, the items go under IndexInfo. i then moves to 5 for PdfJpegQuality.
            foreach (XmlElement xml in xmllistNameItem)
            {
                xmllistname[i].AppendChild(xml);
            }
            i++;
            #endregion
            //要素リストを消去する
            xmllistNameItem.Clear();

            #region  PDFJpegQuality
            //PdfJpegQuality
            countName = 0;
            // PdfJpegQuality holds nine items mixing enum integers, 1/0 flags and the open
            // password.
            xmllistname.Add(doc.CreateElement("PdfJpegQuality"));
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "PdfImageQuality");
            // PdfImageQuality, JpegQuality and SearchablePDFLanguage are written as enum integers.
            xmllistNameItem[countName].SetAttribute("value", ((int)this.documentTypeBean.PdfJpegOptionSettings.m_PdfImageQuality).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "ColorHighCompression");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.PdfJpegOptionSettings.m_bColorHighCompression ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "OcrOnlyTopPage");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.PdfJpegOptionSettings.m_bOcrOnlyTopPage ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "AddPasswdToOpen");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.PdfJpegOptionSettings.m_bAddPasswdToOpen ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "SavePasswdToOpen");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.PdfJpegOptionSettings.m_bSavePasswdToOpen ? 1 : 0).ToString());
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "PasswdToOpen");
            // The open password goes through EncryptCookie whether or not AddPasswdToOpen or
            // SavePasswdToOpen is set. Both flags are stored beside it as "1"/"0".
            xmllistNameItem[countName].SetAttribute("value", epd.EncryptCookie(this.documentTypeBean.PdfJpegOptionSettings.m_strPasswdToOpen));
            countName++;
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "JpegQuality");
            xmllistNameItem[countName].SetAttribute("value", ((int)this.documentTypeBean.PdfJpegOptionSettings.m_JpegQuality).ToString());
            countName++;

            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "SearchablePDF");
            xmllistNameItem[countName].SetAttribute("value", (this.documentTypeBean.PdfJpegOptionSettings.m_bSearchablePDF ? 1 : 0).ToString());
            countName++;

            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "SearchablePDFLanguage");
            xmllistNameItem[countName].SetAttribute("value", ((int)this.documentTypeBean.PdfJpegOptionSettings.m_SearchablePDFLanguage).ToString());
            countName++;

            // With i at 5, the items go under PdfJpegQuality. i then becomes 6.
            foreach (XmlElement xml in xmllistNameItem)
            {
                xmllistname[i].AppendChild(xml);
            }
            i++;
            #endregion
            //要素リストを消去する
            xmllistNameItem.Clear();

            #region Separation
            //Separation(Name)
            countName = 0;
            // Separation has two group children: DocSeparator at index 0 and BatchSeparator at
            // index 1. Each is filled with the elements CreateSeparation builds from the matching
            // bean member.
            xmllistname.Add(doc.CreateElement("Separation"));
            xmllistNameItem.Add(doc.CreateElement("DocSeparator"));
            //DocSeparator
            xmllist = CreateSeparation(this.documentTypeBean.DocSeparator, doc);
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            // The DocSeparator elements are already attached, so the list can be emptied before
            // the next helper call replaces the variable.
            xmllist.Clear();
            countName++;

            // BatchSeparator is added at index 1, the value countName holds after the increment
            // above.
            xmllistNameItem.Add(doc.CreateElement("BatchSeparator"));
            //BatchSeparator
            xmllist = CreateSeparation(this.documentTypeBean.BatchSeparator, doc);
            foreach (XmlElement xml in xmllist)
            {
                xmllistNameItem[countName].AppendChild(xml);
            }
            // After this point xmllist still refers to the BatchSeparator elements. They are
            // already attached, and the list is emptied at the start of each ReleaseSettingInfo
            // entry, or after that loop, before its indexes are used again.
            countName++;

            foreach (XmlElement xml in xmllistNameItem)
            {
                // With i at 6, both separator groups go under Separation. i then becomes 7.
                xmllistname[i].AppendChild(xml);
            }
            i++;
            #endregion

            //要素リストを消去する
            xmllistNameItem.Clear();

            #region ReleaseSettingsInfo
            //ReleaseSettingInfo
            countName = 0;
            // ReleaseSettingInfo starts with four fixed items (indexes 0 to 3), followed by one
            // PixelTypeInfoList group per entry of ReleaseSettingsInfoList.
            xmllistname.Add(doc.CreateElement("ReleaseSettingInfo"));
            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "PaperSupplyType");
            // Both paper supply values are enum integers.
            xmllistNameItem[countName].SetAttribute("value", ((int)this.documentTypeBean.ReleaseSettingsInfo.PaperSupplyType).ToString());
            countName++;

            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "PaperSupplyValue");
            xmllistNameItem[countName].SetAttribute("value", ((int)this.documentTypeBean.ReleaseSettingsInfo.PaperSupplyValue).ToString());
            countName++;

            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "CarrierSheetValue");
            // CarrierSheetValue is stored as a string without conversion.
            xmllistNameItem[countName].SetAttribute("value", this.documentTypeBean.ReleaseSettingsInfo.CarrierSheetValue);
            countName++;

            xmllistNameItem.Add(doc.CreateElement("item"));
            xmllistNameItem[countName].SetAttribute("name", "DivideMode");
            // IsDivideMode becomes "1" or "0". 1.ToString() yields the same text as the (x ? 1 :
            // 0).ToString() form used elsewhere.
            xmllistNameItem[countName].SetAttribute("value", this.documentTypeBean.ReleaseSettingsInfo.IsDivideMode ? 1.ToString() : 0.ToString());
            countName++;

            // Each entry produces one PixelTypeInfoList at index countName, starting at 4. For
            // example, two entries land at indexes 4 and 5, and countName ends at 6. An empty list
            // leaves the section with only the four fixed items.
            foreach (var item in documentTypeBean.ReleaseSettingsInfo.ReleaseSettingsInfoList)
            {
                xmllistNameItem.Add(doc.CreateElement("PixelTypeInfoList"));

                // Clearing at the start of every entry makes index 0 refer to this entry's
                // PixelTypeKind item. Without it, the indexes would point at elements from the
                // previous entry or from BatchSeparator.
                xmllist.Clear();
                batchFolder = 0;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "PixelTypeKind");
                // The pixel type enum, read from PixcelTypeKind, is written as its integer.
                xmllist[batchFolder].SetAttribute("value", ((int)item.PixcelTypeKind).ToString());
                batchFolder++;

                // OutputFileInfoList sits at index 1 of xmllist, after PixelTypeKind.
                xmllist.Add(doc.CreateElement("OutputFileInfoList"));
                // A fresh list for each entry collects one item per output file type.
                List<XmlElement> outputFileList = new List<XmlElement>();
                int outputFileListCount = 0;
                foreach (var list in item.OutPutFileInfoList)
                {
                    outputFileList.Add(doc.CreateElement("item"));
                    outputFileList[outputFileListCount].SetAttribute("name", "OutputFileTypeKind");
                    // Each output file type is cast to int and stored as a number. An empty
                    // OutPutFileInfoList yields an empty OutputFileInfoList element.
                    outputFileList[outputFileListCount].SetAttribute("value", ((int)list).ToString());
                    outputFileListCount++;
                }

                foreach (XmlElement xml in outputFileList)
                {
                    // batchFolder is 1 here, so the items go under OutputFileInfoList.
                    xmllist[batchFolder].AppendChild(xml);
                }
                outputFileList.Clear();

                // PixelTypeKind and OutputFileInfoList become the two children of this entry's
                // PixelTypeInfoList.
                foreach (XmlElement xml in xmllist)
                {
                    xmllistNameItem[countName].AppendChild(xml);
                }
                countName++;
            }
            // Emptied after the loop. When ReleaseSettingsInfoList is empty, this is the call that
            // drops the BatchSeparator references still held.
            xmllist.Clear();

            // With i at 7, the fixed items and the PixelTypeInfoList groups go under
            // ReleaseSettingInfo in index order.
            foreach (XmlElement xml in xmllistNameItem)
            {
                xmllistname[i].AppendChild(xml);
            }
            xmllistNameItem.Clear();
            // i becomes 8 for Field.
            i++;
            #endregion

            #region Field
            //Field
            countName = 0;
            // xmllist is emptied before the loop so the first field's items start at index 0.
            xmllist.Clear();
            xmllistname.Add(doc.CreateElement("Field"));//"Field"ノードを作成する。
            // Each entry of FieldSettingsList produces one FieldItem. Because xmllistNameItem was
            // cleared before this section, the FieldItem for entry listSet sits at index listSet,
            // which matches countName. An empty list writes an empty Field element.
            for (int listSet = 0; listSet < documentTypeBean.FieldSettingsList.Count; listSet++)
            {
                xmllistNameItem.Add(doc.CreateElement("FieldItem"));//"Field"ノードの下に"FieldItem"ノードを作成する。
                // batchFolder indexes this field's children in xmllist and restarts at 0 for each
                // field. Through every block below, it must stay equal to the position of the
                // element just added.
                batchFolder = 0;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldPageDpi");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].FieldImage.m_iPageDpi.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldPageHeight");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].FieldImage.m_iPageHeight.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldPageWidth");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].FieldImage.m_iPageWidth.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldPageBitCount");
                // PageBitCount and PageRotate from FieldImage are enum integers.
                xmllist[batchFolder].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].FieldImage.m_PageBitCount).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldPageRotate");
                xmllist[batchFolder].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].FieldImage.m_PageRotate).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldPageFileName");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].FieldImage.m_strPageFileName);
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldTestShowString");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].FieldImage.m_strTestShowString);
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "ManualEntryIcrModeType");
                // ManualEntryIcrModeType is an enum integer. The text length and the four detect
                // range edges that follow are numeric text.
                xmllist[batchFolder].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].ManualEntryIcrModeType).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "ManualEntryIcrTextLength");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ManualEntryIcrTextLength.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "ManualEntryDetectRangeTop");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ManualEntryDetectRange.m_iDetectRangeTop.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "ManualEntryDetectRangeBottom");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ManualEntryDetectRange.m_iDetectRangeBottom.ToString());
             batchFolder++;
             xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "ManualEntryDetectRangeLeft");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ManualEntryDetectRange.m_iDetectRangeLeft.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "ManualEntryDetectRangeRight");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ManualEntryDetectRange.m_iDetectRangeRight.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldName");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strFieldName);
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldID");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strFieldID);
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "SharpointID");
                // The key is SharpointID and the value is FieldFromSharpointID; both spellings are
                // part of the stored format.
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].FieldFromSharpointID);
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldType");
                xmllist[batchFolder].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].m_FieldType).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "SystemValueType");
                xmllist[batchFolder].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].m_SystemValueType).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "SystemDateFormat");
                xmllist[batchFolder].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].m_SystemDateFormat).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "EnvironmentValue");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strSystemEnvironmentValue.ToString());
                batchFolder++;
                // metaIDList collects the items of one nested group inside the field, with metaID
                // as its index. It is emptied, and metaID reset, before each group.
                List<XmlElement> metaIDList = new List<XmlElement>();
                int metaID = 0;
                // CombinationMetaDataIDList is the field's 21st child, at index 20, after the
                // twenty items above.
                xmllist.Add(doc.CreateElement("CombinationMetaDataIDList"));
                // One item per entry of m_strCombinationMetaDataIDList, all named
                // CombinationMetaDataID, so the entries are told apart only by their order. An
                // empty list leaves an empty group element.
                for (int metaIDListCount = 0; metaIDListCount < documentTypeBean.FieldSettingsList[listSet].m_strCombinationMetaDataIDList.Count; metaIDListCount++)
                {
                    metaIDList.Add(doc.CreateElement("item"));
                    metaIDList[metaID].SetAttribute("name", "CombinationMetaDataID");
                    metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strCombinationMetaDataIDList[metaIDListCount]);
                    metaID++;
                }
                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                // batchFolder moves past the group element so the next item added is indexed
                // correctly.
                batchFolder++;
                metaIDList.Clear();
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldRequire");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bRequire ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldReadOnly");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bReadOnly ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldSticky");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bSticky ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldDatabaseLookup");
                // The Require, ReadOnly, Sticky, DatabaseLookup and HideField flags are stored as
                // "1"/"0".
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bDatabaseLookup ? 1 : 0).ToString());//1803追加
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldHideField");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bIsHideField ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldMetadataIndex");
                // FieldMetadataIndex is stored as the integer's text.
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iMetadataIndex.ToString());//1809追加
                batchFolder++;

                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "UseCharacterMask");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bUseCharacterMask ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "CharacterMaskRule");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strUseCharacterRulesMask);
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "UseLength");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bUseLength ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "MinLength");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iMinLength.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "MaxLength");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iMaxLength.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "UseNumericValue");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bUseNumericValue ? 1 : 0).ToString());
                batchFolder++;

                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "MaxNumericValue");
                // The max and min numeric values use ToString with no culture argument. For a
                // floating-point member, the decimal separator therefore follows the current
                // culture of the process.
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_dMaxNumericValue.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "MinNumericValue");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_dMinNumericValue.ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "AllPagesApplied");
                xmllist[batchFolder].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].m_bAllPagesApplied ? 1 : 0).ToString());
                batchFolder++;
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "AppliedPageNo");
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iAppliedPageNo.ToString());
                batchFolder++;
                metaID = 0;
                // FieldBarcode gathers the area flag, nine barcode type flags and the four edges
                // of BarcodeSepRange: fourteen items in all.
                xmllist.Add(doc.CreateElement("FieldBarcode"));
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "BarcodeSepAreaSelected");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.m_bAreaSelected ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeCodabar");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeCodabar ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeCode128");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeCode128 ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeCode39");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeCode39 ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeITF");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeITF ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeUpcEanJan");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeUpcEanJan ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypePDF417");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypePDF417 ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeQRCode");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeQRCode ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeDataMatrix");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeDataMatrix ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsBarcodeTypeAztecCode");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.IsBarcodeTypeAztecCode ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "BarcodeDetectRangeTop");
                // The detect range edges are written as numeric text in top, bottom, left, right
                // order.
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.BarcodeSepRange.m_iDetectRangeTop.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "BarcodeDetectRangeBottom");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.BarcodeSepRange.m_iDetectRangeBottom.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "BarcodeDetectRangeLeft");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.BarcodeSepRange.m_iDetectRangeLeft.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "BarcodeDetectRangeRight");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].BarcodeSetting.BarcodeSepRange.m_iDetectRangeRight.ToString());
                metaID++;
                foreach (XmlElement xml in metaIDList)
                {
                    // The fourteen barcode items go under FieldBarcode at the current batchFolder.
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();

                //XMLに登録
                metaID = 0;
                // OCR holds the language, ICR mode and text length, the area flag, and the four
                // OcrSepRange edges.
                xmllist.Add(doc.CreateElement("OCR"));
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OCRLanguage");
                // iOCRLanguage and iIcrModeType are cast to int before formatting.
                metaIDList[metaID].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].OcrSetting.iOCRLanguage).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrIcrModeType");
                metaIDList[metaID].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].OcrSetting.iIcrModeType).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrIcrTextLength");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].OcrSetting.iIcrTextLength.ToString());
                metaID++;

                //XMLに登録
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrSepAreaSelected");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].OcrSetting.m_bAreaSelected ? 1 : 0).ToString());
                metaID++;

                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrDetectRangeTop");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].OcrSetting.OcrSepRange.m_iDetectRangeTop.ToString());
                metaID++;

                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrDetectRangeBottom");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].OcrSetting.OcrSepRange.m_iDetectRangeBottom.ToString());
                metaID++;

                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrDetectRangeLeft");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].OcrSetting.OcrSepRange.m_iDetectRangeLeft.ToString());
                metaID++;

                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OcrDetectRangeRight");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].OcrSetting.OcrSepRange.m_iDetectRangeRight.ToString());
                metaID++;

                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                xmllist.Add(doc.CreateElement("item"));
                xmllist[batchFolder].SetAttribute("name", "FieldResult");
                // FieldResult is an item directly under the field, between the OCR and
                // DatabaseLookup groups.
                xmllist[batchFolder].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strFieldResult.ToString());
                batchFolder++;
                metaID = 0;
                // DatabaseLookup holds eight fixed items, followed by one item per entry of
                // DatabaseLookup.m_strChoiceFieldList.
                xmllist.Add(doc.CreateElement("DatabaseLookup"));//1803追加
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OtherFieldFieldID");
                // The three OtherField values are stored as they are, with no 1/0 conversion.
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_bIsUsingDatabaseLookupFromOtherFieldID);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OtherFieldTableName");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_bIsUsingDatabaseLookupFromOtherFieldTableName);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "OtherFieldFieldName");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_bIsUsingDatabaseLookupFromOtherFieldFieldName);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "FieldDataBaseLookUpUserName");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strUserName);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "FieldDataBaseLookUpTable");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strTable);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "FieldDataBaseLookUpChoiceField");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strChoiceField);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "FieldDataBaseLookUpPassword");
                // The lookup password is stored as the EncryptCookie result.
                metaIDList[metaID].SetAttribute("value", epd.EncryptCookie(documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strPassword));
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "FieldDataBaseLookUpDataSource");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strDataSource);
                metaID++;
                // Choice field entries continue the index from 8, after the eight fixed items; two
                // entries occupy 8 and 9. All of them share the name
                // DataBaseLookUpChoiceFieldList.
                for (int choiceIndex = 0; choiceIndex < documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strChoiceFieldList.Count; choiceIndex++)
                {
                    metaIDList.Add(doc.CreateElement("item"));
                    metaIDList[metaID].SetAttribute("name", "DataBaseLookUpChoiceFieldList");
                    metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].DatabaseLookup.m_strChoiceFieldList[choiceIndex]);
                    metaID++;
                }
                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                metaID = 0;
                // ChoiceList holds the import flag, the database connection values and the choice
                // string, then one item per database field entry.
                xmllist.Add(doc.CreateElement("ChoiceList"));
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceImportFromDatabase");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_bImportFromDatabase ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceDataBaseUserName");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strUserName);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceDataBaseTable");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strTable);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceDataBaseChoiceField");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strChoiceField);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceDataBasePassword");
                // The password gets the same EncryptCookie treatment as the other passwords.
                metaIDList[metaID].SetAttribute("value", epd.EncryptCookie(documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strPassword));
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceDataBaseDataSource");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strDataSource);
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "ChoiceListString");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_strChoiceList);
                metaID++;
                // These entries start at index 7, after the seven fixed ChoiceList items, and all
                // carry the name ChoiceListDataBaseFieldList.
                for (int choiceIndex = 0; choiceIndex < documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList.Count; choiceIndex++)
                {
                    metaIDList.Add(doc.CreateElement("item"));
                    metaIDList[metaID].SetAttribute("name", "ChoiceListDataBaseFieldList");
                    metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].ChoiceList.m_ChoiceListDataBase.m_strChoiceFieldList[choiceIndex]);
                    metaID++;
                }
                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                //ここまで

                metaID = 0;
                // Split combines the reference settings held on the field itself with the members
                // of SplitSetting.
                xmllist.Add(doc.CreateElement("Split"));
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "RefSplitFieldID");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strRefSplitFieldID.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "RefSplitFieldUseNo");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iRefSplitFieldUseNo.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "RefCustomSplitStart");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iRefCustomSplitStart.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "RefCustomSplitEnd");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_iRefCustomSplitEnd.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "IsUseSplit");
                metaIDList[metaID].SetAttribute("value", (documentTypeBean.FieldSettingsList[listSet].SplitSetting.m_bIsUseSplit ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SplitType");
                // SplitType is the integer of SplitSetting.Type. The character and word length are
                // written as text.
                metaIDList[metaID].SetAttribute("value", ((int)documentTypeBean.FieldSettingsList[listSet].SplitSetting.Type).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SplitCharacter");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].SplitSetting.m_strCharacter.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SplitWordLength");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].SplitSetting.m_iWordLength.ToString());
                metaID++;
                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                metaID = 0;
                // FieldJSONPARSE repeats the FieldBarcode layout for JSONParsingSetting under
                // JSONPARSE-prefixed names: fourteen items.
                xmllist.Add(doc.CreateElement("FieldJSONPARSE"));//JSON解析設定用
                // JSONParsingSetting is read once into a BarCode local, which the fourteen reads
                // below share.
                BarCode tempJSONSetting = documentTypeBean.FieldSettingsList[listSet].JSONParsingSetting;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEAreaSelected");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.m_bAreaSelected ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeCodabar");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeCodabar ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeCode128");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeCode128 ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeCode39");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeCode39 ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeITF");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeITF ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeUpcEanJan");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeUpcEanJan ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypePDF417");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypePDF417 ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeQRCode");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeQRCode ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeDataMatrix");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeDataMatrix ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSEBarcodeTypeAztecCode");
                metaIDList[metaID].SetAttribute("value", (tempJSONSetting.IsBarcodeTypeAztecCode ? 1 : 0).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSERangeTop");
                metaIDList[metaID].SetAttribute("value", tempJSONSetting.BarcodeSepRange.m_iDetectRangeTop.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSERangeBottom");
                metaIDList[metaID].SetAttribute("value", tempJSONSetting.BarcodeSepRange.m_iDetectRangeBottom.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSERangeLeft");
                metaIDList[metaID].SetAttribute("value", tempJSONSetting.BarcodeSepRange.m_iDetectRangeLeft.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "JSONPARSERangeRight");
                metaIDList[metaID].SetAttribute("value", tempJSONSetting.BarcodeSepRange.m_iDetectRangeRight.ToString());
                metaID++;
                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                metaID = 0;
                // JSON has a single item, the referenced field ID.
                xmllist.Add(doc.CreateElement("JSON"));//フィールドにデータを入れるための指示用設定
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "RefJSONPARSINGFieldID");
                metaIDList[metaID].SetAttribute("value", documentTypeBean.FieldSettingsList[listSet].m_strRefJSONPARSINGFieldID.ToString());
                metaID++;
                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                metaID = 0;
                // SPSColumnInfo is the last group of each field, with seven items.
                xmllist.Add(doc.CreateElement("SPSColumnInfo"));//SPS用設定
                SPSFieldInfo tempsSpsInfo = documentTypeBean.FieldSettingsList[listSet].SPSColumnInfo;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColColumnType");
                metaIDList[metaID].SetAttribute("value", ((int)tempsSpsInfo.ColumnType).ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColNumShowAsPer");
                // NumShowAsPercent uses GetSaveXMLBool while EnforceUniqueValue below uses
                // GetSaveXMLBoolEx. Each key's format comes from its own helper.
                metaIDList[metaID].SetAttribute("value", tempsSpsInfo.NumShowAsPercent.GetSaveXMLBool());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColUniqueVal");
            metaIDList[metaID].SetAttribute("value", tempsSpsInfo.EnforceUniqueValue.GetSaveXMLBoolEx());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColCurrFmt");
                // Currency format, decimals and both date formats are written with ToString. If
                // any of these is an enum, ToString writes the member name rather than the integer
                // used by the (int) casts elsewhere.
                metaIDList[metaID].SetAttribute("value", tempsSpsInfo.CurrencyFormat.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColDecimals");
                metaIDList[metaID].SetAttribute("value", tempsSpsInfo.Decimals.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColDateFmt");
                metaIDList[metaID].SetAttribute("value", tempsSpsInfo.DateTimeFormat.ToString());
                metaID++;
                metaIDList.Add(doc.CreateElement("item"));
                metaIDList[metaID].SetAttribute("name", "SPSColDateDisplayFmt");
                metaIDList[metaID].SetAttribute("value", tempsSpsInfo.DateTimeDisplayFormat.ToString());
                metaID++;

                foreach (XmlElement xml in metaIDList)
                {
                    xmllist[batchFolder].AppendChild(xml);
                }
                batchFolder++;
                metaIDList.Clear();
                // All children built for this field move under its FieldItem at index countName,
                // which equals listSet.
                foreach (XmlElement xml in xmllist)
                {
                    xmllistNameItem[countName].AppendChild(xml);
                }
                // Clearing here, together with resetting batchFolder at the top of the loop, keeps
                // the next field's indexes aligned with a fresh list.
                xmllist.Clear();
                countName++;

            }
            // With i at 8, every FieldItem is attached to the Field section.
            foreach (XmlElement xml in xmllistNameItem)
            {
                xmllistname[i].AppendChild(xml);
            }
            xmllistNameItem.Clear();

            #endregion
            i++;

            //Document化で実施
            foreach (XmlElement xml in xmllistname)
            {
                // Each section is inserted after the root's current last child, which places the
                // nine sections at the end of the root in the order built. When the root has no
                // children, LastChild is null and InsertAfter puts the first section at the
                // beginning, the same position for an empty root. Existing children are kept, so
                // running this on a document that already holds these sections adds a second set.
                root.InsertAfter(xml, root.LastChild);
            }
        }
        #endregion
    }
}
