/*
 * Loads, edits and saves XML settings and suspend files through System.Xml, where values are
 * stored as item elements carrying name and value attributes beneath named sections under the
 * document element. LoadXmlSettings and RetryLoadXmlDoc wrap loading with timed retries,
 * LoadXmlDocument resolves the file against a work folder, and RetrySaveXmlDoc retries writes that
 * hit I/O errors. CreatXmlSuspendFile writes a file holding only an empty root element. The
 * SetXml... writers append sections under an element named root, and the matching GetXml...
 * readers find those sections again by the same element and attribute names. The static converters
 * store bool as 0/1 and a nullable bool with -1 for null.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using System.Collections.Generic;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Threading;
using System.Globalization;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// Apart from the shared instance the class keeps no state: every instance method works only on
    /// the XmlDocument, path or values passed to it, so the single instance can serve every caller.
    /// </summary>
    public class XmlTool
    {
        /// <summary>
        /// Shared instance; stays null until Instance is first read.
        /// </summary>
        private static XmlTool instance = null;

        /// <summary>
        /// Private so that Instance is the only way to obtain an object.
        /// </summary>
        private XmlTool() 
        {}

        public static XmlTool Instance
        {
            get
            {
                // Created on first access and reused for every later access.
                if (instance == null)
                {
                    instance = new XmlTool();
                }

                return instance;
            }
        }

        /// <summary>
        /// Loads a settings file by calling LoadXmlDocument up to 10 times, sleeping 100 ms between
        /// tries, and returns the first non-null result. LoadXmlDocument returns null only when the
        /// file exists but Load throws, so a retry happens only then; a missing file yields an
        /// empty document at once. After the tenth failed try the result is null. strWorkFolder
        /// follows LoadXmlDocument's rule: empty means the settings folder.
        /// </summary>
        public XmlDocument LoadXmlSettings( string strXmlFileName,String strWorkFolder = "")
        {
            XmlDocument xmlDoc = new XmlDocument();

            try 
            {
                for (int i = 0; i < 10; i++)
                {
                    xmlDoc = LoadXmlDocument(strXmlFileName, strWorkFolder);

                    // The i >= 9 test ends the loop on the tenth try without a final sleep, so at
                    // most nine 100 ms pauses occur, about 900 ms in total.
                    if ( xmlDoc != null || i >= 9 )
                    {
                        break;
                    }

                    Thread.Sleep(100);
                }
            }
            catch
            {
                // An exception escaping LoadXmlDocument, for example from a null strWorkFolder
                // reaching Equals or a null file name reaching Path.Combine, turns into a null
                // result instead of propagating.
                xmlDoc = null;
            }

            return xmlDoc;
        }

        /// <summary>
        /// Builds the full path from strWorkFolder and strXmlFilePath and loads it. The result has
        /// three cases: a parsed document when the file loads, an empty XmlDocument with no
        /// DocumentElement when the file does not exist, and null when Load throws. Callers that
        /// test only for null must also handle the empty case, since DocumentElement is then null.
        /// </summary>
        public XmlDocument LoadXmlDocument(string strXmlFilePath,String strWorkFolder = "")
        {
            XmlDocument doc = new XmlDocument();

            // An empty folder argument selects CommonFunc.SettingFilesDirectory; any other value,
            // including a relative one, is used as given.
            if (strWorkFolder.Equals(string.Empty))
            {
                strWorkFolder = CommonFunc.SettingFilesDirectory;
            }

            // Path.Combine joins the two parts, so a folder settings and a file main.xml give
            // settings\main.xml on Windows; if strXmlFilePath is already an absolute path,
            // Path.Combine returns it unchanged and the folder is ignored.
            string filePath = Path.Combine(strWorkFolder, strXmlFilePath);

            // When the file is absent, the new, empty document is returned as it is rather than an
            // exception being thrown.
            if (File.Exists(filePath))
            {
                try
                {
                    doc.Load(filePath);
                }
                catch
                {
                    // Load may have filled the document partly before failing, so it is emptied
                    // and the reference set to null, which is the failure signal LoadXmlSettings
                    // retries on.
                    if (doc != null)
                    {
                        doc.RemoveAll();
                        doc = null;
                    }
                }
            }

            return doc;
        }

        /// <summary>
        /// Saves xmlDoc to strXmlFile, retrying only on IOException, such as when another process
        /// holds the file. Each failed try sleeps 100 ms, while other exceptions rethrow at once.
        /// Success ends the loop through the break after the try block.
        /// </summary>
        public void RetrySaveXmlDoc(XmlDocument xmlDoc, string strXmlFile)
        {
            int retry = 10;
            for (int i = 0; i < retry; i++)
            {
                try
                {
                    xmlDoc.Save(strXmlFile);
                }
                catch (IOException)
                {
                    // With retry at 10 this test fires when i is 5, so the sixth consecutive
                    // IOException rethrows and iterations 6 to 9 are never reached; the limit is
                    // set by this test, not by retry alone.
                    if (i == retry - 5)
                    {
                        xmlDoc = null;
                        throw;
                    }
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                catch (System.Exception)
                {
                    // Exceptions other than IOException, for example an invalid path, are not
                    // retried and reach the caller immediately.
                    xmlDoc = null;
                    throw;
                }
                // Reached only after Save returns normally.
                break;
            }
        }

        /// <summary>
        /// Loads strXmlFile into the caller's existing XmlDocument, retrying on any exception with
        /// 100 ms pauses. As in RetrySaveXmlDoc the rethrow happens when i equals retry - 5, so
        /// after six failed loads the last exception reaches the caller.
        /// </summary>
        public void RetryLoadXmlDoc(XmlDocument xmlDoc, string strXmlFile)
        {
            int retry = 10;
            for (int i = 0; i < retry; i++)
            {
                try
                {
                    xmlDoc.Load(strXmlFile);
                }
                catch
                {
                    // Unlike RetrySaveXmlDoc, parse errors and missing files are retried too, so a
                    // malformed file costs six tries and five pauses before the exception
                    // surfaces.
                    if (i == retry - 5)
                    {
                        throw;
                    }

                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Sets the value attribute of every item under the section strPath whose name attribute
        /// equals strName, or appends a new item when none matches. The change stays in memory;
        /// saving is left to the caller, for example through RetrySaveXmlDoc.
        /// </summary>
        public void SetXmlSingleNodeValue(XmlDocument xmlDoc, string strPath, string strName, string strValue)
        {
            // The "root/" prefix is added unless strPath is already "root" or starts with "root/".
            // For example, "common" becomes "root/common", and "root/common"
            // is left as is.
            if (strPath != "root" && !strPath.StartsWith("root/", StringComparison.Ordinal))
            {
                strPath = "root/" + strPath;
            }
            // Precondition: the section must already exist in xmlDoc, and every child of it must
            // be an element, because the foreach below casts each child to XmlElement.
            XmlNode oNode = xmlDoc.SelectSingleNode(strPath);
            bool foundVal = false;
            // The loop does not stop at the first match, so duplicate items with the same name all
            // receive strValue; string.CompareTo compares in a culture-sensitive way.
            foreach (XmlElement xe in oNode.ChildNodes)
            {
                if (xe.GetAttribute("name").CompareTo(strName) == 0)
                {
                    xe.SetAttribute("value", strValue);
                    foundVal = true;
                }
            }
            // New items go at the end of the section, with the name attribute set before the value
            // attribute.
            if (!foundVal)
            {
                XmlElement item = xmlDoc.CreateElement("item");
                item.SetAttribute("name", strName);
                item.SetAttribute("value", strValue);
                oNode.AppendChild(item);
            }
        }

        /// <summary>
        /// Returns the value attribute of the first item named strName under root/strNodeName, or
        /// an empty string when the section or item is missing. An existing item with no value
        /// attribute also yields an empty string, since GetAttribute returns empty for absent
        /// attributes, so the result cannot tell missing from empty.
        /// </summary>
        public string GetXmlSingleNodeValue(XmlDocument xmlDoc, string strNodeName, string strName)
        {
            string strRet = "";
            // Unlike SetXmlSingleNodeValue, the prefix is added without checking, so strNodeName
            // must be given without a leading root/; root/common would become root/root/common and
            // return empty.
            string strPath = "root/" + strNodeName;
            XmlNode oNode = xmlDoc.SelectSingleNode(strPath);
            if (oNode == null)
                return strRet;
            foreach (XmlElement xe in oNode.ChildNodes)
            {
                // The break makes the first match win when duplicates exist, which pairs with
                // SetXmlSuspendCommon appending rather than replacing.
                if (xe.GetAttribute("name").CompareTo(strName) == 0)
                {
                    strRet = xe.GetAttribute("value");
                    break;
                }
            }
            return strRet;
        }

        /// <summary>
        /// Reads the shortcut group named xmlNode from the ShortcutSetting section and returns one
        /// ShortcutInfo per element in it, each tagged with iCategoryName and with its value
        /// converted by CommonFunc.StringToHotKey. A missing document element, section or group
        /// gives an empty list; any exception is logged and gives null, so callers see three
        /// outcomes.
        /// </summary>
        public List<ShortcutInfo> GetShortcutListSettings(XmlDocument xmlDoc, string xmlNode, int iCategoryName)
        {

            try
            {
                List<ShortcutInfo> settingList = new List<ShortcutInfo>();

                XmlNode root = xmlDoc.DocumentElement;
                if (root != null)
                {
                    // The path starts from the actual document element's name, so this reader
                    // works whatever the root is called, unlike the writers that look for root.
                    XmlNode parentNode = xmlDoc.SelectSingleNode(root.Name + "/ShortcutSetting");

                    if (parentNode != null)
                    {
                        XmlNodeList parentNodes = parentNode.ChildNodes;

                        if (parentNodes != null)
                        {
                            foreach (XmlNode node in parentNodes)
                            {
                                // Only the first child whose element name equals xmlNode is read;
                                // the break below skips any later group with the same name.
                                if (node.Name == xmlNode)
                                {
                                    foreach (XmlElement ele in node)
                                    {
                                        ShortcutInfo info = new ShortcutInfo();
                                        info.iCategory = iCategoryName;
                                        info.strEnglishFunctionItem = ele.GetAttribute("name");
                                        info.strShortcutKey = CommonFunc.StringToHotKey(ele.GetAttribute("value"));
                                        // Entries named Next Field and Previous Field are read but
                                        // left out of the result, so they never appear in the list
                                        // even when present in the file.
                                        if (!(info.strEnglishFunctionItem.Equals("Next Field")
                                            || info.strEnglishFunctionItem.Equals("Previous Field")))
                                        {

                                            settingList.Add(info);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                return settingList;
            }
            catch (Exception exp)
            {
                // The log carries only the exception message; the null return is how callers learn
                // of the failure, for instance when a non-element child makes the casting foreach
                // throw.
                LoggerPSC.Default.Error(string.Format(CultureInfo.InvariantCulture, "Failed to GetShortcutListSettings.ErrorCode:{0}", exp.Message));
                return null;
            }
        }

        /// <summary>
        /// Builds one DocumentProfileInfo per child of the documentlist section. Each profile's
        /// item elements are matched by their name attribute and converted field by field, with a
        /// fallback value when a number does not parse, and the grandchildren of the profile become
        /// its OutputFileTypeList. Returns an empty list when the document element or section is
        /// missing; exceptions outside the per-field catch blocks, such as a non-element child
        /// hitting a casting foreach, propagate to the caller.
        /// </summary>
        public List<DocumentProfileInfo> GetDocumentProfileListSettings(XmlDocument xmlDoc)
        {
            List<DocumentProfileInfo> profileList = new List<DocumentProfileInfo>();

            XmlNode root = xmlDoc.DocumentElement;
            if (root != null)
            {
                XmlNode parentNode = xmlDoc.SelectSingleNode(root.Name + "/documentlist");

                if (parentNode != null)
                {

                    XmlNodeList parentNodes = parentNode.ChildNodes;

                    if (parentNodes != null)
                    {
                        // Every child node is treated as a profile; its element name is not
                        // checked.
                        foreach (XmlNode node in parentNodes)
                        {
                            DocumentProfileInfo info = new DocumentProfileInfo();
                            foreach (XmlElement ele in node)
                            {
                                // Items with names not listed here are ignored, and when a name
                                // appears twice the later item overwrites the earlier value.
                                switch (ele.GetAttribute("name"))
                                {
                                    case "DocumentProfileXmlFileName":
                                        info.m_strDocumentXmlFileName = ele.GetAttribute("value");
                                        break;
                                    case "DocumentProfileName":
                                        info.m_strDocumentName = ele.GetAttribute("value");
                                        break;
                                    case "IconFileName":
                                        info.m_strIconFileName = ele.GetAttribute("value");
                                        break;
                                    case "DocumentDescription":
                                        info.m_strDocumentDescription = ele.GetAttribute("value");
                                        break;
                                    case "HotKey":
                                        info.m_strHotKey = CommonFunc.StringToHotKey(ele.GetAttribute("value"));
                                        break;
                                    case "FieldCount":
                                        try
                                        {
                                            // A missing value attribute reaches int.Parse as an
                                            // empty string and throws, so the field falls back to
                                            // 0; the same applies to the other numeric cases.
                                            info.m_iFieldCount = int.Parse(ele.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            info.m_iFieldCount = 0;
                                        }
                                        break;
                                    case "ProfileType":
                                        try
                                        {
                                            // int.Parse followed by a cast accepts any integer,
                                            // including ones that are not defined members of
                                            // PROFILE_TYPE; the fallback PUBLIC applies only when
                                            // the text is not an integer.
                                            info.m_ProfileType = (DocumentTypeBean.PROFILE_TYPE)int.Parse(ele.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            info.m_ProfileType = DocumentTypeBean.PROFILE_TYPE.PUBLIC;
                                        }
                                        break;
                                    case "ProfilePriority":
                                        try
                                        {
                                            info.m_ProfilePriority = (DocumentTypeBean.PROFILE_PRIORITY)int.Parse(ele.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            info.m_ProfilePriority = DocumentTypeBean.PROFILE_PRIORITY.HIGH;
                                        }
                                        break;
                                    case "DocumentBlankPageSeparator":
                                        try
                                        {
                                            // Flags use an integer encoding: 0 gives false, any
                                            // other integer such as 1 or -1 gives true, and text
                                            // that is not an integer gives false. The separator
                                            // cases below follow the same rule.
                                            info.m_bUseDocumentBlankPageSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseDocumentBlankPageSeparator = false;
                                        }
                                        break;
                                    case "DocumentPageCountSeparator":
                                        try
                                        {
                                            info.m_bUseDocumentPageCountSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseDocumentPageCountSeparator = false;
                                        }
                                        break;
                                    case "DocumentPatchCodeSeparator":
                                        try
                                        {
                                            info.m_bUseDocumentPatchCodeSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseDocumentPatchCodeSeparator = false;
                                        }
                                        break;
                                    case "DocumentBarcodeSeparator":
                                        try
                                        {
                                            info.m_bUseDocumentBarcodeSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseDocumentBarcodeSeparator = false;
                                        }
                                        break;
                                    case "DocumentOcrSeparator":
                                        try
                                        {
                                            info.m_bUseDocumentOcrSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseDocumentOcrSeparator = false;
                                        }
                                        break;

                                    case "BatchBlankPageSeparator":
                                        try
                                        {
                                            info.m_bUseBatchBlankPageSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseBatchBlankPageSeparator = false;
                                        }
                                        break;
                                    case "BatchPageCountSeparator":
                                        try
                                        {
                                            info.m_bUseBatchPageCountSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseBatchPageCountSeparator = false;
                                        }
                                        break;
                                    case "BatchPatchCodeSeparator":
                                        try
                                        {
                                            info.m_bUseBatchPatchCodeSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseBatchPatchCodeSeparator = false;
                                        }
                                        break;
                                    case "BatchBarcodeSeparator":
                                        try
                                        {
                                            info.m_bUseBatchBarcodeSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseBatchBarcodeSeparator = false;
                                        }
                                        break;
                                    case "BatchOcrSeparator":
                                        try
                                        {
                                            info.m_bUseBatchOcrSeparator = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                        }
                                        catch
                                        {
                                            info.m_bUseBatchOcrSeparator = false;
                                        }
                                        break;
                                    case "ReleaseTo":
                                        try
                                        {
                                            // A non-numeric ReleaseTo falls back to
                                            // LINKING_TYPE.NONE, while any integer is cast as is.
                                            info.m_ReleaseTo = (DocumentTypeBean.LINKING_TYPE)int.Parse(ele.GetAttribute("value"));
                                        }
                                        catch
                                        {
                                            info.m_ReleaseTo = DocumentTypeBean.LINKING_TYPE.NONE;
                                        }
                                        break;
                                    case "ScannerProfile":
                                        info.m_strScannerProfile = ele.GetAttribute("value");
                                        break;
                                    case "ScannerName":
                                        info.m_strScannerName = ele.GetAttribute("value");
                                        break;
                                    case "CreateTime":
                                        try
                                        {
                                            // The value is read as a tick count and marked UTC. A
                                            // non-numeric value, or a tick count outside the
                                            // DateTime range which makes the constructor throw,
                                            // falls back to the current UTC time, so a bad entry
                                            // looks like a freshly created profile.
                                            info.m_dtCreateTime = new DateTime(long.Parse(ele.GetAttribute("value")), DateTimeKind.Utc);
                                        }
                                        catch
                                        {
                                            info.m_dtCreateTime = System.DateTime.UtcNow;
                                        }
                                        break;
                                    case "ModifyTime":
                                        try
                                        {
                                            info.m_dtModifyTime = new DateTime(long.Parse(ele.GetAttribute("value")), DateTimeKind.Utc);
                                        }
                                        catch
                                        {
                                            info.m_dtModifyTime = System.DateTime.UtcNow;
                                        }
                                        break;
                                    case "ReleaseAPIName":
                                        info.m_strReleaseAPIName = ele.GetAttribute("value");
                                        break;
                                }
                            }
                            // Output formats are read in a second pass over the same children: for
                            // each child of the profile, each of its own children becomes one
                            // FileFormat built from that node's item elements. Plain item elements
                            // without children add nothing, so only nested nodes contribute.
                            XmlNodeList comSettingChild = node.ChildNodes;
                            if (info.OutputFileTypeList == null)
                            {
                                info.OutputFileTypeList = new List<FileFormat>();
                            }
                            // Clearing makes the list reflect only this document, even if the
                            // DocumentProfileInfo constructor prefilled it.
                            info.OutputFileTypeList.Clear();
                            foreach (XmlNode outputSetting in comSettingChild)
                            {
                                XmlNodeList outputSettingChild = outputSetting.ChildNodes;
                                foreach (XmlNode outputFormat in outputSettingChild)
                                {
                                    FileFormat fileFormat = new FileFormat();
                                    foreach (XmlElement ele in outputFormat)
                                    {
                                        switch (ele.GetAttribute("name"))
                                        {
                                            case "SharpOutput":
                                                try
                                                {
                                                    fileFormat.m_bSharpOutput = int.Parse(ele.GetAttribute("value")) == 0 ? false : true;
                                                }
                                                catch
                                                {
                                                    fileFormat.m_bSharpOutput = false;
                                                }
                                                break;
                                            case "FileFormat":
                                                try
                                                {
                                                    // A non-numeric FileFormat falls back to TIFF, while
                                                    // any integer is cast to FILE_FORMAT as is.
                                                    fileFormat.m_OutputFileType = (DocumentTypeBean.FILE_FORMAT)int.Parse(ele.GetAttribute("value"));
                                                }
                                                catch
                                                {
                                                    fileFormat.m_OutputFileType = DocumentTypeBean.FILE_FORMAT.TIFF;
                                                }
                                                break;
                                        }
                                    }

                                    // A FileFormat is added for every grandchild even when none of
                                    // its items match, leaving it with FileFormat's default field
                                    // values.
                                    info.OutputFileTypeList.Add(fileFormat);
                                }
                            }
                            if (profileList == null)
                            {
                                profileList = new List<DocumentProfileInfo>();
                            }
                            profileList.Add(info);
                        }
                    }
                }
            }
            return profileList;
        }

        /// <summary>
        /// Collects the value of every item named DocumentTypeIconName found in the children of the
        /// documentIconList section, in document order; duplicates are kept.
        /// </summary>
        public List<string> GetDocumentTypeIconList(XmlDocument xmlDoc)
        {
            List<string> stringList = new List<string>();

            XmlNode root = xmlDoc.DocumentElement;
            if (root != null)
            {
                XmlNode parentNode = xmlDoc.SelectSingleNode(root.Name + "/documentIconList");

                if (parentNode != null)
                {

                    XmlNodeList parentNodes = parentNode.ChildNodes;

                    if (parentNodes != null)
                    {
                        foreach (XmlNode node in parentNodes)
                        {
                            foreach (XmlElement ele in node)
                            {
                                switch (ele.GetAttribute("name"))
                                {
                                    case "DocumentTypeIconName":
                                        stringList.Add(ele.GetAttribute("value"));
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            // An empty result is returned as null rather than as an empty list, so callers must
            // test for null both when the section is missing and when it has no icon items.
            if (stringList.Count == 0)
            {
                return null;
            }
            return stringList;
        }

        #region 保存処理
        /// <summary>
        /// Replaces the file at strXmlSavePath with a new UTF-8 document that holds only an empty
        /// root element, indented by two spaces. Deletion is tried up to five times and its failure
        /// is swallowed; writing is tried up to five times and the fifth failure rethrows. The
        /// result is the starting point for the suspend writers below, which append under root;
        /// root/common is not created here.
        /// </summary>
        public void CreatXmlSuspendFile(string strXmlSavePath)
        {
            if (System.IO.File.Exists(strXmlSavePath))
            {
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        System.IO.File.Delete(strXmlSavePath);
                    }
                    catch (System.Exception)
                    {
                        // After the fifth failed delete the loop ends quietly; the write loop
                        // below still runs and reports its own failure if the file stays locked.
                        if (i == 4)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }
                    break;
                }
            }
            XmlTextWriter xWriter = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    // The writer is recreated on each try because a failed try closes and discards
                    // it.
                    xWriter = new XmlTextWriter(strXmlSavePath, Encoding.UTF8);
                    xWriter.Formatting = Formatting.Indented;
                    xWriter.Indentation = 2;
                    xWriter.WriteStartDocument();
                    xWriter.WriteStartElement("root");
                    xWriter.WriteEndElement();
                    xWriter.WriteEndDocument();
                    xWriter.Close();
                }
                catch (System.Exception)
                {
                    // Closing here releases the file handle so the next try can open the same
                    // path.
                    if (xWriter != null)
                    {
                        xWriter.Close();
                        xWriter = null;
                    }
                    // With five tries, i == 4 is the last; the exception then reaches the caller
                    // after four 100 ms pauses.
                    if (i == 4)
                    {
                        throw;
                    }

                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Writes the fields of redoInfo into the root/redoinfo section. Existing items named
        /// IsGetField, IsNewJob, OldState or one of the count names are updated in place; if none
        /// of them is found, a new redoinfo element with all nine items is appended under root. A
        /// null redoInfo leaves the document untouched.
        /// </summary>
        public void SetXmlRedoInfo(XmlDocument doc, RedoInfo redoInfo)
        {
            if (redoInfo == null)
            {
                return;
            }
            string strXmlNodeName = "root/redoinfo";

            // foundVal stays false both when the section is missing and when it exists but holds
            // none of the known names; in both cases a new section is appended below.
            XmlNode node = doc.SelectSingleNode(strXmlNodeName);
            bool foundVal = false;
            if (node != null)
            {
                foreach (XmlElement xe in node.ChildNodes)
                {
                    if (xe.GetAttribute("name").CompareTo("IsGetField") == 0)
                    {
                        // bool.ToString writes True or False here, not the 0/1 form produced by
                        // GetSaveXMLBool.
                        xe.SetAttribute("value", redoInfo.IsGetField.ToString());
                        foundVal = true;
                    }
                    else if (xe.GetAttribute("name").CompareTo("IsNewJob") == 0)
                    {
                        xe.SetAttribute("value", redoInfo.IsNewJob.ToString());
                        foundVal = true;
                    }
                    else if (xe.GetAttribute("name").CompareTo("OldState") == 0)
                    {
                        // OldState is stored as its integer value, not its name.
                        xe.SetAttribute("value", ((int)redoInfo.OldState).ToString());
                        foundVal = true;
                    }

                    // REDOINFO_NODE_COUNT is indexed as a 3 by 2 grid of item names, and
                    // SharpTypeCount[i][k] supplies the value for the name at [i, k]; both must
                    // have at least those dimensions or the indexing throws.
                    for (int i = 0; i < 3; i++)
                    {
                        for (int k = 0; k < 2; k++)
                        {
                            if (xe.GetAttribute("name").CompareTo(SuspendJobBeanManager.REDOINFO_NODE_COUNT[i, k]) == 0)
                            {
                                xe.SetAttribute("value", redoInfo.SharpTypeCount[i][k].ToString());
                                foundVal = true;
                            }
                        }
                    }
                }
            }

            if (foundVal == false)
            {
                // index tracks the element just added: 0 IsNewJob, 1 IsGetField, 2 OldState, and
                // then the nested loops increment it before each add, giving 3 to 8 for the six
                // count items in the order [0,0], [0,1], [1,0], [1,1], [2,0], [2,1].
                int index = 0;
                List<XmlElement> itemElementList = new List<XmlElement>();

                // Precondition: the document element must be named root, or root is null and the
                // AppendChild at the end throws.
                XmlNode root = doc.SelectSingleNode("root");
                XmlElement redoinfo = doc.CreateElement("redoinfo");


                //新規を追加

                // IsNewJob
                itemElementList.Add(doc.CreateElement("item"));
                itemElementList[index].SetAttribute("name", "IsNewJob");
                itemElementList[index].SetAttribute("value", redoInfo.IsNewJob.ToString());

                index++;

                // IsGetField
                itemElementList.Add(doc.CreateElement("item"));
                itemElementList[index].SetAttribute("name", "IsGetField");
                itemElementList[index].SetAttribute("value", redoInfo.IsGetField.ToString());

                index++;

                // OldState
                itemElementList.Add(doc.CreateElement("item"));
                itemElementList[index].SetAttribute("name", "OldState");
                itemElementList[index].SetAttribute("value", ((int)redoInfo.OldState).ToString());

                // SharpType
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        index++;
                        itemElementList.Add(doc.CreateElement("item"));
                        itemElementList[index].SetAttribute("name", SuspendJobBeanManager.REDOINFO_NODE_COUNT[i, j]);
                        itemElementList[index].SetAttribute("value", redoInfo.SharpTypeCount[i][j].ToString());
                    }
                }

                foreach (XmlElement itemElement in itemElementList)
                {
                    redoinfo.AppendChild(itemElement);
                }
                itemElementList.Clear();

                // Attaching last means an exception while building the items leaves the document
                // unchanged.
                root.AppendChild(redoinfo);
            }
        }

        /// <summary>
        /// Appends a section named strElementName under root holding one item per list entry, each
        /// with an index attribute set to the entry's value, in list order; for example [4, 2]
        /// gives two items with index 4 and 2. An empty list still appends an empty section, and a
        /// null list or empty name appends nothing. Each call adds a new section and does not
        /// replace an existing one with the same name.
        /// </summary>
        public void SetXmlSuspendList(XmlDocument xmlDoc, string strElementName, List<int> list)
        {
            if (list == null || string.IsNullOrEmpty(strElementName))
            {
                return;
            }

            string strAttName = "index";
            XmlNode root = xmlDoc.SelectSingleNode("root");
            XmlElement listNode = xmlDoc.CreateElement(strElementName);

            for (int i = 0; i < list.Count; i++)
            {
                XmlElement item = xmlDoc.CreateElement("item");
                // GetXmlNodeListValue reads this index attribute back, so the attribute name must
                // match in both methods.
                item.SetAttribute(strAttName, list[i].ToString());
                listNode.AppendChild(item);
            }
            root.AppendChild(listNode);
        }

        /// <summary>
        /// Reads back a section written by SetXmlSuspendList: the index attribute of each child
        /// under the document element's strNodeName section, parsed as int, in document order.
        /// Returns null for a null document, empty name, missing document element or section, or
        /// any other exception; an existing empty section gives an empty list.
        /// </summary>
        public List<int> GetXmlNodeListValue(XmlDocument xmlDoc, string strNodeName)
        {
            if (xmlDoc == null || string.IsNullOrEmpty(strNodeName))
            {
                return null;
            }

            string strAttName = "index";
            try
            {
                XmlNode node = xmlDoc.DocumentElement;
                if (node == null)
                {
                    return null;
                }
                // The path uses the actual document element name, so the section is found under
                // any root name.
                strNodeName = node.Name + "/" + strNodeName;

                XmlNode oNode = xmlDoc.SelectSingleNode(strNodeName);
                if (oNode == null)
                {
                    return null;
                }
                XmlNodeList oNodeList = oNode.ChildNodes;
                List<int> list = new List<int>();
                foreach (XmlElement xe in oNodeList)
                {
                    int index = 0;
                    try
                    {
                        index = Int32.Parse(xe.GetAttribute(strAttName));
                    }
                    catch (System.Exception)
                    {
                        // Items whose index does not parse are skipped rather than failing the
                        // whole read; for items with index 3, x and 7 the result is [3, 7].
                        continue;
                    }
                    list.Add(index);
                }
                return list;
            }
            catch
            {
                // Reached when a child is not an element and the foreach cast throws; the whole
                // read then returns null.
                return null;
            }
        }

        /// <summary>
        /// Appends one SchemaInfo element under root per dictionary entry, with the key's integer
        /// value in the index attribute and two items, OutputFileType and CompressionType, holding
        /// enum integer values. Entries are written in the dictionary's enumeration order, and
        /// existing SchemaInfo elements are not removed, so calling twice doubles them. A null
        /// dictionary writes nothing.
        /// </summary>
        public void SetXmlSuspendSchemaInfoDic(XmlDocument xmlDoc, Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> dic)
        {
            if (dic == null)
            {
                return;
            }
            XmlNode root = xmlDoc.SelectSingleNode("root");

            foreach (KeyValuePair<DocumentTypeBean.SHARP_TYPE, SchemaInfo> itr in dic)
            {
                XmlElement schemaInfo = xmlDoc.CreateElement("SchemaInfo");
                schemaInfo.SetAttribute("index", ((int)(itr.Key)).ToString());

                XmlElement item1 = xmlDoc.CreateElement("item");
                item1.SetAttribute("name", "OutputFileType");
                item1.SetAttribute("value", ((int)(itr.Value.m_OutputFileType)).ToString());
                schemaInfo.AppendChild(item1);

                XmlElement item2 = xmlDoc.CreateElement("item");
                item2.SetAttribute("name", "CompressionType");
                item2.SetAttribute("value", ((int)(itr.Value.m_CompressionType)).ToString());
                schemaInfo.AppendChild(item2);

                root.AppendChild(schemaInfo);
            }
        }

        /// <summary>
        /// XMLファイルからSchemaInfoのディクショナリを返す。
        /// </summary>
        /// <param name="xmlDoc">XMLデータ</param>
        /// <returns>
        /// Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> : 読込み成功
        /// null : 読込み失敗
        /// </returns>
        public Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> GetXmlSuspendSchemaInfoDic(XmlDocument xmlDoc)
        {
            // Reads the SchemaInfo elements directly under the document element, as written by
            // SetXmlSuspendSchemaInfoDic; a document without any of them gives an empty
            // dictionary.
            if (xmlDoc == null)
            {
                return null;
            }

            Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo> dic = new Dictionary<DocumentTypeBean.SHARP_TYPE, SchemaInfo>();

            try
            {
                DocumentTypeBean.SHARP_TYPE key;
                SchemaInfo value;

                XmlNode node = xmlDoc.DocumentElement;
                if (node == null)
                {
                    return null;
                }

                string strNodeName = node.Name + "/SchemaInfo";
                XmlNodeList oNodeList = xmlDoc.SelectNodes(strNodeName);
                if (oNodeList == null)
                {
                    return null;
                }

                foreach (XmlElement xe in oNodeList)
                {
                    try
                    {
                        // An entry whose index or either value fails to parse, or that has a
                        // non-element child, is skipped as a whole by the catch below. Items with
                        // other names are ignored, and a missing item leaves SchemaInfo's default
                        // for that field.
                        key = (DocumentTypeBean.SHARP_TYPE)int.Parse(xe.GetAttribute("index"));

                        value = new SchemaInfo();

                        foreach (XmlElement el in xe.ChildNodes)
                        {
                            if (el.GetAttribute("name").Equals("OutputFileType"))
                            {
                                value.m_OutputFileType = (DocumentTypeBean.FILE_FORMAT)int.Parse(el.GetAttribute("value"));
                            }
                            else if (el.GetAttribute("name").Equals("CompressionType"))
                            {
                                value.m_CompressionType = (DocumentTypeBean.COMPRESSION_TYPE)int.Parse(el.GetAttribute("value"));
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        continue;
                    }

                    // Add throws on a repeated index; that exception is outside the inner try, so
                    // the outer catch turns one duplicate into a null result for the whole
                    // document.
                    dic.Add(key, value);
                }

                return dic;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// XML形式の配置情報をセットする
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="releaseSettingsInfo"></param>
        public void SetXMLSuspendReleaseSettingsInfo(XmlDocument doc, ReleaseSettingsInfo releaseSettingsInfo)
        {
            // Builds a ReleaseSettingInfo element from releaseSettingsInfo and appends it under
            // root; both must exist, as they are dereferenced directly. The element holds four
            // items, PaperSupplyType, PaperSupplyValue, CarrierSheetValue and DivideMode, then one
            // PixelTypeInfoList element per pixel type, each holding a PixelTypeKind item and an
            // OutputFileInfoList element with one OutputFileTypeKind item per entry.
            int index = 0;
            List<XmlElement> ReleaseSettingsInfoList = new List<XmlElement>();
            List<XmlElement> PixelTypeInfoList = new List<XmlElement>();

            XmlNode root = doc.SelectSingleNode("root");
            XmlElement reSetInfo = doc.CreateElement("ReleaseSettingInfo");

            // PaperSupplyType
            ReleaseSettingsInfoList.Add(doc.CreateElement("item"));
            ReleaseSettingsInfoList[index].SetAttribute("name", "PaperSupplyType");
            ReleaseSettingsInfoList[index].SetAttribute("value", ((int)releaseSettingsInfo.PaperSupplyType).ToString());

            index++;
            // PaperSupplyValue
            ReleaseSettingsInfoList.Add(doc.CreateElement("item"));
            ReleaseSettingsInfoList[index].SetAttribute("name", "PaperSupplyValue");
            ReleaseSettingsInfoList[index].SetAttribute("value", ((int)releaseSettingsInfo.PaperSupplyValue).ToString());

            index++;
            //CarrierSheetValue
            ReleaseSettingsInfoList.Add(doc.CreateElement("item"));
            ReleaseSettingsInfoList[index].SetAttribute("name", "CarrierSheetValue");
            ReleaseSettingsInfoList[index].SetAttribute("value", releaseSettingsInfo.CarrierSheetValue);

            index++;
            //DivideMode
            ReleaseSettingsInfoList.Add(doc.CreateElement("item"));
            ReleaseSettingsInfoList[index].SetAttribute("name", "DivideMode");
            // DivideMode is stored as 1 or 0, the encoding GetXMLBoolVal reads.
            ReleaseSettingsInfoList[index].SetAttribute("value", (releaseSettingsInfo.IsDivideMode == true) ? 1.ToString() : 0.ToString());

            index++;

            {
                // ReleaseSettingsInfoList
                int pixcelIndex;
                int outPutFileInfoIndex;

                // Attribute Node
                foreach (PixelTypeInfo pixelTypeInfo in releaseSettingsInfo.ReleaseSettingsInfoList)
                {
                    // After the four fixed items index is 4, so ReleaseSettingsInfoList[index]
                    // below is the PixelTypeInfoList element just added; with two pixel types they
                    // sit at 4 and 5, and the index++ at the end keeps this pairing for the next
                    // one.
                    ReleaseSettingsInfoList.Add(doc.CreateElement("PixelTypeInfoList"));

                    // PixelTypeInfoList is reused for every pixel type; clearing it only empties
                    // the list, and the elements from the previous pass stay attached to their
                    // parent.
                    PixelTypeInfoList.Clear();

                    pixcelIndex = 0;
                    PixelTypeInfoList.Add(doc.CreateElement("item"));
                    PixelTypeInfoList[pixcelIndex].SetAttribute("name", "PixelTypeKind");
                    PixelTypeInfoList[pixcelIndex].SetAttribute("value", ((int)pixelTypeInfo.PixcelTypeKind).ToString());

                    pixcelIndex++;
                    // pixcelIndex is 1 at this point, so PixelTypeInfoList[pixcelIndex] below is
                    // this OutputFileInfoList element.
                    PixelTypeInfoList.Add(doc.CreateElement("OutputFileInfoList"));

                    List<XmlElement> OutputFileInfoList = new List<XmlElement>();

                    outPutFileInfoIndex = 0;
                    foreach (DocumentTypeBean.PIXEL_TYPE_KIND pixeltype in pixelTypeInfo.OutPutFileInfoList)
                    {
                        OutputFileInfoList.Add(doc.CreateElement("item"));
                        OutputFileInfoList[outPutFileInfoIndex].SetAttribute("name", "OutputFileTypeKind");
                        // Entries of OutPutFileInfoList are PIXEL_TYPE_KIND values and are stored
                        // by their integer value under the name OutputFileTypeKind.
                        OutputFileInfoList[outPutFileInfoIndex].SetAttribute("value", ((int)pixeltype).ToString());

                        outPutFileInfoIndex++;
                    }
                    // 再度 outpFile回して Parentに突っ込む
                    foreach (XmlElement outputFileInfoChiled in OutputFileInfoList)
                    {
                        PixelTypeInfoList[pixcelIndex].AppendChild(outputFileInfoChiled);
                    }
                    OutputFileInfoList.Clear();

                    foreach (XmlElement itemElement in PixelTypeInfoList)
                    {
                        ReleaseSettingsInfoList[index].AppendChild(itemElement);
                    }

                    index++;
                }
            }

            foreach (XmlElement itemElement in ReleaseSettingsInfoList)
            {
                reSetInfo.AppendChild(itemElement);
            }
            ReleaseSettingsInfoList.Clear();

            // The finished element is attached last, after all children are in place.
            root.AppendChild(reSetInfo);
        }

        /// <summary>
        /// Appends an item with Name and Value under root/common without looking for an existing
        /// item of the same name, so repeated calls create duplicates and GetXmlSingleNodeValue
        /// then returns the first. A null document, name or value makes the call a no-op.
        /// </summary>
        public void SetXmlSuspendCommon(XmlDocument xmlDoc, string Name, string Value)
        {
            if (xmlDoc == null || Value == null || Name == null)
            {
                return;
            }

            // Precondition: root/common must exist, since CreatXmlSuspendFile creates only root.
            XmlNode root = xmlDoc.SelectSingleNode("root/common");
            XmlElement item = xmlDoc.CreateElement("item");
            item.SetAttribute("name", Name);
            item.SetAttribute("value", Value);
            root.AppendChild(item);
        }

        /// <summary>
        /// Opens strXmlName, sets the value of the first item named name inside each common element
        /// directly under root, and saves the file through RetrySaveXmlDoc right after each change.
        /// Returns true only when an item was changed and every save succeeded; false when the file
        /// is missing, no such item exists, or anything throws, including a save that still fails
        /// after its retries.
        /// </summary>
        public bool UpdateXMLCommonVal(string name, string value, string strXmlName)
        {
            bool displayError = false;
            XmlDocument doc = new XmlDocument();
            try
            {
                if (!System.IO.File.Exists(strXmlName))
                {
                    return false;
                }
                doc.Load(strXmlName);
                // The document element must be named root; otherwise node is null, the foreach
                // throws, and the catch returns false.
                XmlNode node = doc.SelectSingleNode("root");
                // Every child of root is cast to XmlElement, so a comment or text node under root
                // ends the update through the catch with false.
                foreach (XmlElement item in node)
                {
                    if (item.Name.CompareTo("common") == 0)
                    {
                        foreach (XmlElement xe in item.ChildNodes)
                        {
                            if (xe.GetAttribute("name").CompareTo(name) == 0)
                            {
                                xe.SetAttribute("value", value);
                                // Saving here writes the file once per changed item; the break
                                // then stops the scan of this common section only.
                                RetrySaveXmlDoc(doc, strXmlName);
                                displayError = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                displayError = false;
            }

            return displayError;
        }
        #endregion
        #region xml解析
        /// <summary>
        /// Reads the section strNodeName under the document element into ObjectMode records, one
        /// per child with a non-empty name attribute, taking the value, typename, hotkey and
        /// tooltip attributes as strings. Returns null for a null document, missing document
        /// element or section, or any exception, and an empty list when the section has no named
        /// items.
        /// </summary>
        public List<ObjectMode> GetXmlNodeValue(XmlDocument xmlDoc, string strNodeName)
        {
            try
            {
                if (xmlDoc == null)
                    return null;
                XmlNode node = xmlDoc.DocumentElement;
                if (node == null)
                {
                    return null;
                }
                strNodeName = node.Name + "/" + strNodeName;
                XmlNode oNode = xmlDoc.SelectSingleNode(strNodeName);
                if (oNode == null)
                    return null;
                XmlNodeList oNodeList = oNode.ChildNodes;
                List<ObjectMode> listRet = new List<ObjectMode>();
                foreach (XmlElement xe in oNodeList)
                {
                    // Children without a name attribute are skipped, since GetAttribute returns an
                    // empty string for an absent attribute.
                    if (!xe.GetAttribute(Art.name.ToString()).Equals(""))
                    {
                        ObjectMode fd = new ObjectMode();
                        fd.strName = xe.GetAttribute(Art.name.ToString());
                        fd.strValue = xe.GetAttribute(Art.value.ToString());
                        fd.typeName = xe.GetAttribute(Art.typename.ToString());
                        fd.strHotKey = xe.GetAttribute(Art.hotkey.ToString());
                        // An absent or empty hotkey is stored as the text None, so strHotKey is
                        // never empty in the result.
                        if (fd.strHotKey == string.Empty)
                            fd.strHotKey = "None";
                        fd.strToolTip = xe.GetAttribute(Art.tooltip.ToString());
                        listRet.Add(fd);
                    }
                }
                return listRet;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Enum.ToString yields the member name, so these member names are the exact attribute
        /// names read by GetXmlNodeValue; renaming a member changes which attribute is read.
        /// </summary>
        public enum Art
        {
            name,
            value,
            typename,
            hotkey,
            tooltip,
        }
        #endregion
        #region 3.0.0 基本設定オプション追加
        /// <summary>
        /// 文字列からbool変換を行う(プライオリティつき)
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defaultVal"></param>
        /// <returns>変換したbool型、変換失敗したら、defaultValが帰ってくる</returns>
        public static bool GetXMLBoolVal(string str, bool defaultVal = false)
        {
            // Int32.Parse accepts surrounding white space and a leading sign, so " 0 " gives false
            // and "-3" gives true; null, empty, non-numeric or overflowing text gives defaultVal.
            bool retval = defaultVal;

            try
            {
                retval = (Int32.Parse(str) == 0 ? false : true);
            }
            catch
            {
                retval = defaultVal;
            }
            return retval;
        }

        /// <summary>
        /// boolからString変換を行う
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string GetSaveXMLBool(bool b)
        {
            // Produces the 0/1 text that GetXMLBoolVal reads back, so the two round-trip.
            return (b == false) ? 0.ToString() : 1.ToString();
        }

        /// <summary>
        /// 文字列から拡張bool変換を行う
        /// </summary>
        /// <param name="str"></param>
        /// <returns>変換したbool型、-1または変換失敗したら、nullが帰ってくる</returns>
        public static bool? GetXMLBoolExVal(string str)
        {
            bool? retval = null;

            try
            {
                int iTmp = int.Parse(str);

                // Three-state encoding: -1 gives null, 0 gives false and any other integer gives
                // true, so 2 reads as true. Non-numeric text also gives null, so a damaged value
                // cannot be told apart from an explicit -1.
                if (iTmp == -1)
                {
                    retval = null;
                }
                else
                {
                    retval = (iTmp == 0 ? false : true);
                }
            }
            catch
            {
                retval = null;
            }
            return retval;
        }

        /// <summary>
        /// 拡張boolからString変換を行う
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string GetSaveXMLBoolEx(bool? b)
        {
            // Inverse of GetXMLBoolExVal: null gives -1, false gives 0 and true gives 1; past the
            // null return the result depends only on b.Value.
            int retval = -1;

            if (b == null)
            {
                return retval.ToString();
            }
            return ((b.Value == false) && (b.HasValue == true)) ? 0.ToString() : 1.ToString();
        }

        /// <summary>
        /// 文字列からint変換を行う
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defaultVal"></param>
        /// <returns>変換したint型、変換失敗したら、defaultValが帰ってくる</returns>
        public static int GetXMLIntVal(string str, int defaultVal)
        {
            int retval = defaultVal;

            try
            {
                // Follows the same Int32.Parse rules as GetXMLBoolVal; for example 12 gives 12,
                // while 12.5, an empty string or a value beyond the int range gives defaultVal.
                retval = Int32.Parse(str);
            }
            catch
            {
                retval = defaultVal;
            }
            return retval;
        }
        #endregion

    }
}
