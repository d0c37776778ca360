/*
 * Reads and writes two XML files: the settings document and a separate document-profile-list
 * document. The current settings object is held on one shared instance reached through Instance.
 * LoadPSCSettings builds a fresh PSCSettings, passes each named section of the loaded document
 * through LoadSettings, which maps item names to fields, then fills gaps and pulls the profile and
 * shortcut lists through XmlTool. SaveSettings and SaveProfileList both write an empty root
 * skeleton to a prefixed temporary file, load it, append sections through SaveXmlDocumentSettings
 * or SaveXmlDocumentProfileList, and save it. Only then do they copy it over the real file,
 * retrying a few times on four exception types. The item names the save methods write are the same
 * strings LoadSettings switches on, so the writer and the reader must be changed together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Threading;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// Keeps one PSCSettings object as the working copy and converts it to and from XML item lists.
    /// On load, absent or malformed values fall back to per-field values. On save, every field the
    /// serializer knows is written again.
    /// </summary>
    public class PSCSettingsManager
    {
        /// <summary>
        /// Working settings object shared by every method of this manager. LoadPSCSettings replaces
        /// it with a new object before parsing, and SaveSettings replaces it with the caller's
        /// object before writing. LoadSettings and SaveXmlDocumentSettings take no settings
        /// argument and read or write this field, so they depend on it having been set by one of
        /// those two public methods first.
        /// </summary>
        private PSCSettings pscSettings = null;
        private static PSCSettingsManager instance = null;
        /// <summary>
        /// Single shared manager. Because pscSettings lives on this one object, every caller that
        /// goes through Instance works with the settings most recently loaded or saved through any
        /// other caller.
        /// </summary>
        public static PSCSettingsManager Instance
        {
            get
            {
                // Created on the first read of Instance and kept for the rest of the process; no
                // lock is taken around the null check and the assignment.
                if (instance == null)
                {
                    instance = new PSCSettingsManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// The function for Load PSC Settings from settings.xml.If the working folder is empty,the system will use the default setting folder defined in CommonFunc
        /// </summary>
        /// <param name="strWorkFolder">worker folder</param>
        /// <returns>AlnoRix Capture Setting Bean Class</returns>
        public PSCSettings LoadPSCSettings(string strWorkFolder = "")
        {
            // Starting from a new object means values from an earlier load or save never carry
            // over into this one. Any item that the file does not contain keeps whatever value the
            // PSCSettings constructor gave it.
            pscSettings = new PSCSettings();
            // An empty strWorkFolder lets XmlTool choose the default settings folder. When the
            // load gives back null, none of the parsing or the fallbacks below run, and the caller
            // receives the freshly constructed settings untouched.
            XmlDocument doc = XmlTool.Instance.LoadXmlSettings(CommonFunc.SETTINGSXMLFILENAME, strWorkFolder);
            if (doc != null)
            {
                // Each call pulls one section's name/value items and routes them through the same
                // name switch in LoadSettings. Common holds both SharingFolder and SharingFolder2.
                // Items are applied in the order they are returned, and the save side writes
                // SharingFolder first, so a usable SharingFolder2 replaces the SharingFolder value
                // read just before it.
                LoadSettings(doc, "Common");
                // WindowPlacement items land on m_WindowPlacement through the Length to RectBottom
                // cases.
                LoadSettings(doc, "WindowPlacement");
                // EventScan items are appended one by one to m_strEventScanFileList, in the order
                // received.
                LoadSettings(doc, "EventScan");
                // IconList items, all named Icon, are appended to m_strIconList.
                LoadSettings(doc, "IconList");
                // StopScanHotKey carries at most the single StopScan item.
                LoadSettings(doc, "StopScanHotKey");
                // LogEvent items are the sixteen 0/1 logging flags.
                LoadSettings(doc, "LogEvent");
                // AdminToolWindowPlacement items use AdminTool-prefixed names, so they never
                // collide with the main window's placement items even though all sections share
                // one switch.
                LoadSettings(doc, "AdminToolWindowPlacement");
                // The documentlist and ShortcutSetting sections are not passed through
                // LoadSettings; dedicated XmlTool calls read them further down.
                LoadSettings(doc, "UserAuthority");
                
                // レジストリに設定がなかった時は、正しいパスにしてあげる
                if (string.IsNullOrEmpty(pscSettings.m_strSharingFolder))
                {
                    // Reached when neither SharingFolder nor a usable SharingFolder2 produced a
                    // non-empty folder, including when both items are absent.
                    // CommonFunc.TempDirectory then becomes the sharing folder.
                    pscSettings.m_strSharingFolder = CommonFunc.TempDirectory;
                }

                // Settings.xml loading error.
                if (pscSettings.m_strIconList.Count == 0)
                {
                    // An empty icon list after parsing means no Icon items were read, so the list
                    // held in m_strTempIconList is used instead.
                    pscSettings.m_strIconList = pscSettings.m_strTempIconList;
                }

                // Settings.xml loading error.
                if (pscSettings.m_strEventScanFileList.Count == 0)
                {
                    // Indexes 0 through 50 inclusive give 51 entries of "0", one for each name
                    // from EventFunction00 to EventFunction50 that LoadSettings recognises. The
                    // list thus gets the same length a complete EventScan section would produce.
                    for (int index = 0; index <= 50; index++)
                    {
                        pscSettings.m_strEventScanFileList.Add("0");
                    }
                }

                // The profile list embedded in the settings document is read by the same XmlTool
                // reader that LoadProfileList uses on the separate profile-list file.
                pscSettings.DocumentProfileList = XmlTool.Instance.GetDocumentProfileListSettings(doc);
                List<ShortcutInfo> infoList = new List<ShortcutInfo>();
                // Each shortcut group is fetched by its element name together with a group number,
                // from 0 for ProfileListConfig up to 6 for IndexBatchOperation. The numbering
                // follows the order in which SaveXmlDocumentSettings writes the groups.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "ProfileListConfig", 0);
                if (infoList != null && infoList.Count > 0)
                {
                    // Only a non-empty result replaces the group. An absent or empty group leaves
                    // whatever shortcuts the new PSCSettings already held.
                    pscSettings.shortcutConfigList.Clear();
                    pscSettings.shortcutConfigList.AddRange(infoList);
                }
                // AddRange copied the elements into the settings list, so clearing infoList here
                // does not empty the group just stored.
                infoList.Clear();

                // Group 1, Batchmanager, under the same rule: replaced only when the document
                // yields at least one shortcut.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "Batchmanager", 1);
                if (infoList != null && infoList.Count > 0)
                {
                    pscSettings.shortcutBatchManagerList.Clear();
                    pscSettings.shortcutBatchManagerList.AddRange(infoList);
                }
                infoList.Clear();

                // Group 2, Toolbar, same replace-only-if-non-empty rule.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "Toolbar", 2);
                if (infoList != null && infoList.Count > 0)
                {
                    pscSettings.shortcutToolbarList.Clear();
                    pscSettings.shortcutToolbarList.AddRange(infoList);
                }
                infoList.Clear();

                // Group 3, ImageOperation, same rule.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "ImageOperation", 3);
                if (infoList != null && infoList.Count > 0)
                {
                    pscSettings.shortcutImageOperationList.Clear();
                    pscSettings.shortcutImageOperationList.AddRange(infoList);
                }
                infoList.Clear();

                // Group 4, IndexFieldPanel, same rule.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "IndexFieldPanel", 4);
                if (infoList != null && infoList.Count > 0)
                {
                    pscSettings.shortcutFieldPanelList.Clear();
                    pscSettings.shortcutFieldPanelList.AddRange(infoList);
                }
                infoList.Clear();

                // Group 5, IndexDrawZone, same rule.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "IndexDrawZone", 5);
                if (infoList != null && infoList.Count > 0)
                {
                    pscSettings.shortcutDrawZoneList.Clear();
                    pscSettings.shortcutDrawZoneList.AddRange(infoList);
                }
                infoList.Clear();

                // Group 6, IndexBatchOperation, is the last. infoList is not reused after it, so
                // no clear follows.
                infoList = XmlTool.Instance.GetShortcutListSettings(doc, "IndexBatchOperation", 6);
                if (infoList != null && infoList.Count > 0)
                {
                    pscSettings.shortcutIndexBatchOperationList.Clear();
                    pscSettings.shortcutIndexBatchOperationList.AddRange(infoList);
                }
            }

            // Returns the object also held in pscSettings, so the caller and this manager share
            // one instance until the next load or save replaces the field.
            return pscSettings;
        }

        /// <summary>
        /// Reads only the separate profile-list file into a new DocumentProfileInfoList; the shared
        /// pscSettings is neither read nor changed here.
        /// </summary>
        public DocumentProfileInfoList LoadProfileList(string strWorkFolder = "")
        {
            DocumentProfileInfoList ret = new DocumentProfileInfoList();
            // Same folder rule as LoadPSCSettings: an empty strWorkFolder lets XmlTool pick the
            // default folder.
            XmlDocument doc = XmlTool.Instance.LoadXmlSettings(CommonFunc.PROFILELISTFILENAME, strWorkFolder);
            if (doc != null)
            {
                // Only the profile list is taken from this document; any other sections it may
                // hold are ignored.
                ret.DocumentProfileList = XmlTool.Instance.GetDocumentProfileListSettings(doc);
            }
            // When the file could not be loaded, the result is a new, unfilled
            // DocumentProfileInfoList rather than null.
            return ret;
        }

        /// <summary>
        /// Save profile list.
        /// </summary>
        /// <param name="strWorkFolder">worker folder</param>
        /// <returns>bool True: save success</returns>
        public bool SaveProfileList(DocumentProfileInfoList profileList, string strWorkFolder = "")
        {
            // Set to false only on the give-up path inside the retry loop; every other exit goes
            // through the assignment to true at the end.
            bool ret = false;
            //Check worker folder.
            if (profileList != null)
            {
                // Only an exact empty string selects CommonFunc.SettingFilesDirectory. A null
                // strWorkFolder would throw here, because Equals is called on it.
                if (strWorkFolder.Equals(string.Empty))
                {
                    strWorkFolder = CommonFunc.SettingFilesDirectory;
                }

                bool isSucceeded = false;
                // Destination file. Only the copy from the temporary file writes to it, never the
                // serializer directly.
                string strPath = Path.Combine(strWorkFolder, CommonFunc.PROFILELISTFILENAME);

                //Create new doc.
                XmlDocument doc = new XmlDocument();
                // Declared outside the loop so the catch block can close whichever of them a
                // failed attempt left open.
                FileStream fs = null;
                StreamWriter writer = null;
                FileInfo info = null;
                // The temporary file sits in the same folder as the target, named by prefixing the
                // profile-list file name with CommonFunc.getNowTime14Str(). The name is computed
                // once, so every retry reuses the same temporary path.
                string strTempPath = Path.Combine(strWorkFolder, CommonFunc.getNowTime14Str() + CommonFunc.PROFILELISTFILENAME);

                // Retry 10 times to save.
                for (int i = 0; i < 10; i++)
                {
                    // Retry rule traced: an UnauthorizedAccessException, SecurityException,
                    // XmlException or IOException while i is 0 to 3 leads to another attempt, so
                    // at most five attempts run. A failure at i = 4, or any other exception type
                    // at any i, ends the method with false. The loop therefore never gets past i =
                    // 4.
                    try
                    {
                        // Attempts after the first pause for 100 ms. With at most five attempts,
                        // that adds no more than 400 ms of waiting.
                        if (i > 0)
                        {
                            // 少し待ってから再コピー
                            Thread.Sleep(100);
                        }

                        //Save profile list data.
                        fs = new FileStream(strTempPath, FileMode.Create, FileAccess.Write);
                        // The writer wraps fs. Both are closed by explicit calls rather than using
                        // blocks, which is why their references are tracked for the catch path.
                        writer = new StreamWriter(fs);
                        // Writes a minimal document whose only element is an empty root. doc.Load
                        // below then has a DocumentElement to append the profile section to.
                        writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");  // XML Header.
                        writer.WriteLine("<root>");             // Root start
                        writer.WriteLine("</root>");            // Root end.
                        // Closing the writer before the stream flushes the buffered text to disk,
                        // so doc.Load reads the complete skeleton.
                        writer.Close();
                        fs.Close();

                        //反映
                        fs = null;
                        // Cleared so the catch path does not try to close streams already closed
                        // on this attempt.
                        writer = null;
                        // Load discards anything doc already held. On a retry, sections appended
                        // by an earlier failed attempt are dropped instead of being written twice.
                        doc.Load(strTempPath);
                        // Appends the documentlist section built from
                        // profileList.DocumentProfileList under the loaded root.
                        SaveXmlDocumentProfileList(doc, profileList.DocumentProfileList);
                        // Writes the filled document back over the temporary file through
                        // XmlTool.RetrySaveXmlDoc.
                        XmlTool.Instance.RetrySaveXmlDoc(doc, strTempPath);//[PSCReleaseTestAPI対応]2015/07/14 保存ファイルにその文字列がなく、エラーが発生するため処理追加

                        //存在不正チェック、設定ファイルを所定の位置にコピー
                        info = new FileInfo(strTempPath);
                        // The target is replaced only after the complete document exists on disk
                        // in the temporary file. A failure before this point leaves the previous
                        // target file as it was.
                        info.CopyTo(strPath, true);//同名ファイルは強制的にOverwrite
                        // Set right after the copy, so an exception from the delete that follows
                        // is still treated as a finished save.
                        isSucceeded = true; //成功フラグ
                        // Removes the temporary file. If this throws, the catch block breaks out
                        // of the loop and the temporary file stays in the folder.
                        info.Delete();
                    }
                    catch (Exception ex)
                    {
                        // A copy that already reached the target counts as done: the loop is left
                        // and the method returns true.
                        if (isSucceeded)
                        {
                            //ファイルコピーに成功したにもかかわらずExceptionとなっていたので復帰させる。
                            break;
                        }

                        // The exception is classified by the text of its full type name, not by
                        // type checks. A subclass whose name lacks all four strings below, such as
                        // FileNotFoundException, takes the give-up path.
                        string exName = ex.GetType().ToString();
                        // Example: an IOException on the third attempt (i = 2) passes both tests
                        // and retries. The same exception at i = 4 fails the i <= 3 test and falls
                        // to the else branch.
                        if (i <= 3 && (exName.Contains("UnauthorizedAccessException") || exName.Contains("SecurityException") || exName.Contains("XmlException") || exName.Contains("IOException")))
                        {
                            //ファイルロックと思われるExceptionエラーはTryを繰り返してみる。
                            try
                            {
                                // Releases any stream left open by the failed attempt before the
                                // next one opens the same temporary path with FileMode.Create.
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs = null;
                                }
                                if (writer != null)
                                {
                                    writer.Close();
                                    writer = null;
                                }
                            }
                            catch (Exception) { }
                            // Moves to the next attempt, skipping the break at the end of the loop
                            // body.
                            continue;
                        }
                        else
                        {
                            //保存に失敗したら当然返値はfalse.そして処理終了。
                            try
                            {
                                // Give-up path: drop the partly built document, close open
                                // streams, remove the temporary file and log the message.
                                doc = null;
                                if (fs != null)
                                {
                                    fs.Close();
                                }
                                if (writer != null)
                                {
                                    writer.Close();
                                }
                                // The temporary file may not exist if the failure came before
                                // FileStream created it, hence the check.
                                if (File.Exists(strTempPath))
                                {
                                    File.Delete(strTempPath);
                                }
                                // Only the exception message is logged. Errors raised during this
                                // cleanup are swallowed by the surrounding catch.
                                LoggerPSC.Default.Error(ex.Message);
                            }
                            catch (Exception) { }
                            ret = false;
                            // The only route by which this method returns false.
                            return ret;
                        }
                    }
                    // Reached only after an attempt whose try block ran to its end, that is, after
                    // both the copy and the delete succeeded.
                    break; //正常終了でループを抜ける。
                }
            }
            // Also reached when profileList is null: nothing is written and the method still
            // reports true.
            ret = true;
            return ret;
        }

        /// <summary>
        /// Save Settings file.
        /// </summary>
        /// <param name="strWorkFolder">worker folder</param>
        /// <returns>bool True: save success</returns>
        public bool SaveSettings(PSCSettings pscTempSettings, string strWorkFolder = "")
        {
            // As in SaveProfileList, false is returned only from the give-up path inside the retry
            // loop.
            bool ret = false;
            //Check worker folder.
            if (pscTempSettings != null)
            {
                // As in SaveProfileList, an empty string picks CommonFunc.SettingFilesDirectory,
                // and a null argument would throw on Equals.
                if (strWorkFolder.Equals(string.Empty))
                {
                    strWorkFolder = CommonFunc.SettingFilesDirectory;
                }

                // The caller's object becomes the shared working copy before serialization,
                // because SaveXmlDocumentSettings reads pscSettings instead of taking a parameter.
                // The field keeps this object even if the save later fails.
                pscSettings = pscTempSettings;
                bool isSucceeded = false;
                // Target settings file; only the copy step below writes it.
                string strPath = Path.Combine(strWorkFolder, CommonFunc.SETTINGSXMLFILENAME);

                //Create new doc.
                XmlDocument doc = new XmlDocument();
                FileStream fs = null;
                StreamWriter writer = null;
                FileInfo info = null;
                // Temporary file in the target folder, named by prefixing the settings file name
                // with CommonFunc.getNowTime14Str(). It is computed once, so all attempts share
                // it.
                string strTempPath = Path.Combine(strWorkFolder, CommonFunc.getNowTime14Str() + CommonFunc.SETTINGSXMLFILENAME);

                // Retry 10 times to save.
                for (int i = 0; i < 10; i++)
                {
                    // Same retry scheme as SaveProfileList: up to five attempts for the four
                    // listed exception types, with 100 ms pauses, then false.
                    try
                    {
                        if (i > 0)
                        {
                            // 少し待ってから再コピー
                            Thread.Sleep(100);
                        }

                        //Save settings data.
                        fs = new FileStream(strTempPath, FileMode.Create, FileAccess.Write);
                        writer = new StreamWriter(fs);
                        // Skeleton with an empty root element; doc.Load needs it to supply
                        // DocumentElement.
                        writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");  // XML Header.
                        writer.WriteLine("<root>");             // Root start
                        writer.WriteLine("</root>");            // Root end.
                        // Writer closed before the stream so its buffer reaches the file before
                        // doc.Load reads it.
                        writer.Close();
                        fs.Close();

                        //反映
                        fs = null;
                        // Nulled so that a failure later in this attempt does not close them a
                        // second time.
                        writer = null;
                        // Reloading resets doc to the bare skeleton, so a retry does not append a
                        // second copy of every section.
                        doc.Load(strTempPath);
                        // Serializes the shared pscSettings, just set from pscTempSettings, into
                        // all ten sections under root.
                        SaveXmlDocumentSettings(doc);
                        XmlTool.Instance.RetrySaveXmlDoc(doc, strTempPath);//[PSCReleaseTestAPI対応]2015/07/14 保存ファイルにその文字列がなく、エラーが発生するため処理追加

                        //存在不正チェック、設定ファイルを所定の位置にコピー
                        info = new FileInfo(strTempPath);
                        // The real settings file changes only here, after the full document was
                        // saved to the temporary file.
                        info.CopyTo(strPath, true);//同名ファイルは強制的にOverwrite
                        // Marks the save as done before the temporary file is deleted.
                        isSucceeded = true; //成功フラグ
                        info.Delete();
                    }
                    catch (Exception ex)
                    {
                        // An exception after the copy, such as one from deleting the temporary
                        // file, still ends in true and leaves the temporary file behind.
                        if (isSucceeded)
                        {
                            //ファイルコピーに成功したにもかかわらずExceptionとなっていたので復帰させる。
                            break;
                        }

                        string exName = ex.GetType().ToString();
                        // Classified by type-name text. Only these four names, while i is 0 to 3,
                        // lead to another attempt.
                        if (i <= 3 && (exName.Contains("UnauthorizedAccessException") || exName.Contains("SecurityException") || exName.Contains("XmlException") || exName.Contains("IOException")))
                        {
                            //ファイルロックと思われるExceptionエラーはTryを繰り返してみる。
                            try
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs = null;
                                }
                                if (writer != null)
                                {
                                    writer.Close();
                                    writer = null;
                                }
                            }
                            catch (Exception) { }
                            // Next attempt, after the 100 ms pause at the top of the loop.
                            continue;
                        }
                        else
                        {
                            //保存に失敗したら当然返値はfalse.そして処理終了。
                            try
                            {
                                // Give-up path: discard the document, close streams, delete the
                                // temporary file and log the message.
                                doc = null;
                                if (fs != null)
                                {
                                    fs.Close();
                                }
                                if (writer != null)
                                {
                                    writer.Close();
                                }
                                if (File.Exists(strTempPath))
                                {
                                    File.Delete(strTempPath);
                                }
                                // Logging failures, like the other cleanup errors here, are
                                // swallowed.
                                LoggerPSC.Default.Error(ex.Message);
                            }
                            catch (Exception) { }
                            ret = false;
                            // The only false result. pscSettings still holds pscTempSettings even
                            // though nothing reached the target.
                            return ret;
                        }
                    }
                    // Leaves the loop after a fully successful attempt.
                    break; //正常終了でループを抜ける。
                }
            }
            // Also the result when pscTempSettings is null. In that case pscSettings is left
            // unchanged and nothing is written.
            ret = true;
            return ret;
        }

        /// <summary>
        /// Builds one documentlist element under the root of doc, with one doctype child per
        /// profile in list order. Each doctype holds item elements, whose name attribute is a fixed
        /// key and whose value attribute is the field as text, followed by an OutputFileTypeList
        /// element. The layout matches the documentlist block in SaveXmlDocumentSettings, because
        /// XmlTool.GetDocumentProfileListSettings reads both.
        /// </summary>
        private void SaveXmlDocumentProfileList(XmlDocument doc, List<DocumentProfileInfo> lst)
        {
            // Root element of the skeleton loaded by SaveProfileList; the new section is inserted
            // under it at the end.
            XmlElement definitionFiles = doc.DocumentElement;
            List<XmlElement> xmlNode = new List<XmlElement>();
            // Stays 0 here, because this method builds a single top-level element.
            int iNodeCount = 0;
            // Index into xmlItem of the element being filled. It must equal xmlItem.Count - 1
            // after each Add, which holds only because xmlItem is cleared at the end of each
            // profile.
            int iItemCount = 0;
            // Index into xmlConfig of the FileFormat element being filled, reset for each profile.
            int iConfigCount = 0;
            List<XmlElement> xmlprofile = new List<XmlElement>();
            List<XmlElement> xmlConfig = new List<XmlElement>();
            // Created even for an empty list, so the output always contains a documentlist
            // element, left empty when there are no profiles.
            xmlNode.Add(doc.CreateElement("documentlist"));
            List<XmlElement> xmlItem = new List<XmlElement>();
            // A null or empty list skips the loop and leaves documentlist without doctype
            // children.
            if (lst != null && lst.Count > 0)
            {
                //Loop doc type.
                for (int i = 0; i < lst.Count; i++)
                {
                    // xmlprofile[i] is this profile's doctype element. xmlprofile is not cleared
                    // inside the loop, so its index follows the profile index.
                    xmlprofile.Add(doc.CreateElement("doctype"));

                    //Save all doc type attributes.
                    iItemCount = 0;
                    // iItemCount was reset to 0 just above, lining up with the emptied xmlItem
                    // list for this profile.
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentProfileXmlFileName");
                    // String fields go into the value attribute as they are.
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strDocumentXmlFileName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentProfileName");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strDocumentName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "IconFileName");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strIconFileName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentDescription");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strDocumentDescription);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "HotKey");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strHotKey);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "FieldCount");
                    // Integer field written with ToString, e.g. a field count of 12 becomes "12".
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_iFieldCount.ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ProfileType");
                    // Enum fields are stored as their underlying integer, so renumbering enum
                    // members would change the meaning of files written earlier.
                    xmlItem[iItemCount].SetAttribute("value", ((int)lst[i].m_ProfileType).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ProfilePriority");
                    xmlItem[iItemCount].SetAttribute("value", ((int)lst[i].m_ProfilePriority).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentBlankPageSeparator");
                    // Boolean flags become "1" for true and "0" for false. Both save methods use
                    // this encoding for every flag they write.
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseDocumentBlankPageSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentPageCountSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseDocumentPageCountSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentPatchCodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseDocumentPatchCodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentBarcodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseDocumentBarcodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentOcrSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseDocumentOcrSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchBlankPageSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseBatchBlankPageSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchPageCountSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseBatchPageCountSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchPatchCodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseBatchPatchCodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchBarcodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseBatchBarcodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchOcrSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (lst[i].m_bUseBatchOcrSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ReleaseTo");
                    // ReleaseTo, like the other enums, goes out as its integer value.
                    xmlItem[iItemCount].SetAttribute("value", ((int)lst[i].m_ReleaseTo).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ScannerProfile");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strScannerProfile);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ScannerName");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strScannerName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "CreateTime");
                    // DateTime values are stored as Ticks, the count of 100-nanosecond intervals
                    // from DateTime.MinValue, so no date format or culture is involved. The
                    // DateTimeKind is not part of that number.
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_dtCreateTime.Ticks.ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ModifyTime");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_dtModifyTime.Ticks.ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ReleaseAPIName");
                    xmlItem[iItemCount].SetAttribute("value", lst[i].m_strReleaseAPIName);
                    // ReleaseAPIName is the last plain item. After it, iItemCount is 24, the
                    // position the OutputFileTypeList element takes next.
                    iItemCount++;

                    // Worked count: the 24 items above occupy xmlItem[0] to xmlItem[23], so this
                    // element lands at index 24. That is why iItemCount can address it without
                    // another increment first.
                    xmlItem.Add(doc.CreateElement("OutputFileTypeList"));
                    // Emptied for each profile, so the previous profile's FileFormat elements are
                    // not attached again.
                    xmlConfig.Clear();
                    iConfigCount = 0;
                    // One FileFormat element per entry of OutputFileTypeList, in list order.
                    foreach (FileFormat outputFileType in lst[i].OutputFileTypeList)
                    {
                        xmlConfig.Add(doc.CreateElement("FileFormat"));
                        // A fresh list for each file format keeps its two items apart from those
                        // of other formats.
                        List<XmlElement> xmlItem2 = new List<XmlElement>();
                        int iItemCount2 = 0;
                        xmlItem2.Add(doc.CreateElement("item"));
                        xmlItem2[iItemCount2].SetAttribute("name", "SharpOutput");
                        // SharpOutput flag as 1/0.
                        xmlItem2[iItemCount2].SetAttribute("value", (outputFileType.m_bSharpOutput ? 1 : 0).ToString());
                        iItemCount2++;
                        xmlItem2.Add(doc.CreateElement("item"));
                        xmlItem2[iItemCount2].SetAttribute("name", "FileFormat");
                        // Output file type written as its enum integer.
                        xmlItem2[iItemCount2].SetAttribute("value", ((int)outputFileType.m_OutputFileType).ToString());
                        iItemCount2++;
                        // Attaches the two items to the FileFormat element just added at
                        // iConfigCount.
                        foreach (XmlElement v in xmlItem2) { xmlConfig[iConfigCount].AppendChild(v); }
                        iConfigCount++;
                    }
                    // All FileFormat elements of this profile go under OutputFileTypeList, which
                    // sits at index 24.
                    foreach (System.Xml.XmlElement v in xmlConfig) { xmlItem[iItemCount].AppendChild(v); }
                    // Brings iItemCount to 25, past the list element; the next profile resets it
                    // to 0.
                    iItemCount++;
                    // Moves every item element, in creation order, under this profile's doctype.
                    foreach (System.Xml.XmlElement v in xmlItem) { xmlprofile[i].AppendChild(v); }
                    // Clearing keeps the rule that the next profile's first item sits at index 0.
                    xmlItem.Clear();
                }
            }

            // Every doctype goes under the single documentlist element.
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlNode[iNodeCount].AppendChild(v); }
            // After this clear, the following loop inserts documentlist after root's current
            // LastChild. With a childless root that reference is null, and InsertAfter then puts
            // the node first.
            xmlprofile.Clear();

            //Append all root node.
            foreach (System.Xml.XmlElement v in xmlNode) { definitionFiles.InsertAfter(v, definitionFiles.LastChild); }
        }

        /// <summary>
        /// Writes every section of the settings document from the shared pscSettings, in this
        /// order: Common, documentlist, WindowPlacement, AdminToolWindowPlacement, EventScan,
        /// IconList, StopScanHotKey, ShortcutSetting, LogEvent, UserAuthority. Each section holds
        /// item children with name and value attributes, except ShortcutSetting, which nests one
        /// element per shortcut group. Item names must match the case labels in LoadSettings
        /// exactly, or the value is ignored on the next load.
        /// </summary>
        private void SaveXmlDocumentSettings(XmlDocument doc)
        {
            // Root of the skeleton; the sections are appended under it at the end.
            XmlElement definitionFiles = doc.DocumentElement;
            List<XmlElement> xmlNode = new List<XmlElement>();
            // Index in xmlNode of the section being filled. It is incremented after each section,
            // so it always points at the element added last.
            int iNodeCount = 0;
            int iItemCount = 0;
            int iConfigCount = 0;
            // Common is section 0 in xmlNode.
            xmlNode.Add(doc.CreateElement("Common"));
            List<XmlElement> xmlItem = new List<XmlElement>();
            List<XmlElement> xmlprofile = new List<XmlElement>();
            List<XmlElement> xmlConfig = new List<XmlElement>();

            //Serialize common setting.
            xmlItem.Add(doc.CreateElement("item"));
            // SharingFolder keeps the folder as held in memory.
            xmlItem[iItemCount].SetAttribute("name", "SharingFolder");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strSharingFolder);
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "SharingFolder2");
            // SharingFolder2 stores the folder converted through
            // CommonFunc.GetUserOutputFolderPath. On load, CommonFunc.GetUserOutputFolderName
            // converts it back and, when non-empty, overrides the SharingFolder value.
            xmlItem[iItemCount].SetAttribute("value", CommonFunc.GetUserOutputFolderPath(pscSettings.m_strSharingFolder));
            iItemCount++;

            // The admin password is written through EncodePassword.EncryptCookie and read back
            // with DecryptCookie in LoadSettings, so both sides must keep using that matching
            // pair.
            EncodePassword pwdEncode1 = new EncodePassword();
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "AdminPassword");
            xmlItem[iItemCount].SetAttribute("value", pwdEncode1.EncryptCookie(pscSettings.m_strAdminPassword));
            iItemCount++;

            // The confirmation value is encoded the same way, with its own EncodePassword
            // instance.
            EncodePassword pwdEncode2 = new EncodePassword();
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "AdminPasswordConfirm");
            xmlItem[iItemCount].SetAttribute("value", pwdEncode2.EncryptCookie(pscSettings.m_strAdminPasswordConfirm));
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "LogoImageFile");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strLogoImageFilePath);
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "DriverType");
            // DriverType is cast to short, matching the short.Parse used when loading.
            xmlItem[iItemCount].SetAttribute("value", ((short)pscSettings.m_DriverType).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "SampleProfileShow");
            // Flags in this section follow the 1/0 encoding.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bDisplaySampleProfile ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "DoUsePassword");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bUsePassword ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "DoUseSingleClick");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsSingleClick ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "GrayScale");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsGrayScale ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ThumbnailQuality");
            // ThumbnailQuality written as its integer; text that fails to parse loads as HIGH.
            xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.m_ThumbnailQuality).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "Description");
            // Free description text written unchanged.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strDescription);
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ConfigDocumentProfileOrderWay");
            // Sort settings: the way is an enum integer and the direction a 1/0 flag. There is one
            // pair for the config screen here and one for the scan screen below.
            xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.m_ConfigDocumentProfileOrderWay).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ConfigDocumentOrderUp");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bConfigDocumentOrderUp ? 1 : 0).ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ScanDocumentProfileOrderWay");
            xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.m_ScanDocumentProfileOrderWay).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ScanDocumentOrderUp");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bScanDocumentOrderUp ? 1 : 0).ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobOrderWay");
            // Job list sort way as its integer; text that fails to parse loads as JOBBATCHNAME.
            xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.m_JobOrderWay).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobOrderUp");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bJobOrderUp ? 1 : 0).ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobBatchNameWidth");
            // Column widths are doubles formatted with the current culture. double.Parse on load
            // also uses the current culture, so the text is read back correctly only under the
            // same number format.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dJobBatchNameWidth.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobStateWidth");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dJobStateWidth.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobStatusWidth");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dJobStatusWidth.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobCreationDateWidth");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dJobCreationDateWidth.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobOperatorWidth");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dJobOperatorWidth.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "JobRemarksWidth");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dJobRemarksWidth.ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "DocListWidth");
            // DocListWidth loads as 512 when its text cannot be parsed, unlike the job column
            // widths, which fall back to 0.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dDocListWidth.ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ShowSummary");
            // ShowSummary saves m_bShowSummary only. On load the same value also seeds
            // m_bShowSummaryForView.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bShowSummary ? 1 : 0).ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "BrowseListWidth");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_dBrowseListWidth.ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OverView");
            // The item is named OverView but carries m_bOverViewNotShow; the loader maps it back
            // to the same field.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOverViewNotShow ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ShowConfirmingMessage");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsShowConfirmingMessage ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "SettingsVersion");
            // SettingsVersion text is saved and reloaded unchanged.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strSettingsVersion);
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "StorageSeverWorkFolder");
            // StorageSeverWorkFolder and the items after it use names that LoadSettings matches
            // character for character, so their spelling is part of the file format.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strStorageSeverWorkFolder);
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "MyStorageSever");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsMyStorageSever ? 1 : 0).ToString());
            iItemCount++;

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "CheckAutomaticall");
            // CheckAutomaticall loads as true when its text is unparsable.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsCheckAutomaticall ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "UpdateWeeks");
            // UpdateWeeks integer; it falls back to 2 on load when unparsable.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_iUpdateWeeks.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "CheckUpdateAvailable");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsCheckUpdateAvailable ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "LastUpdateCheck");
            // LastUpdateCheck and LastUpdateNotification are strings saved through ToString and
            // read back as plain text.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strLastUpdateCheck.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "LastUpdateNotification");
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strLastUpdateNotification.ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "IsCheckedHigh");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIsCheckedHigh ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "IscheckedNormal");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIscheckedNormal ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "MaxDocumentProfileNumber");
            // Last Common item; an unparsable value loads as 100.
            xmlItem[iItemCount].SetAttribute("value", pscSettings.m_iMaxDocumentProfileNumber.ToString());
            iItemCount++;

            //Append all child element.
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            // Emptied after attaching, so the next section's items start at index 0.
            xmlItem.Clear();
            // iNodeCount moves to 1, the index of documentlist, which is added next.
            iNodeCount++;

            //profile list setting
            xmlNode.Add(doc.CreateElement("documentlist"));

            // This block repeats the doctype layout of SaveXmlDocumentProfileList item for item,
            // because XmlTool.GetDocumentProfileListSettings reads both outputs. A new profile
            // field has to be added in both places.
            if (pscSettings.DocumentProfileList != null && pscSettings.DocumentProfileList.Count > 0)
            {
                //Loop doc type.
                for (int i = 0; i < pscSettings.DocumentProfileList.Count; i++)
                {
                    // xmlprofile[i] is the doctype for profile i. xmlprofile starts empty here,
                    // since nothing used it earlier in this method.
                    xmlprofile.Add(doc.CreateElement("doctype"));

                    //Save all doc type attributes.
                    iItemCount = 0;
                    // iItemCount was reset for this profile, matching the emptied xmlItem.
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentProfileXmlFileName");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strDocumentXmlFileName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentProfileName");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strDocumentName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "IconFileName");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strIconFileName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentDescription");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strDocumentDescription);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "HotKey");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strHotKey);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "FieldCount");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_iFieldCount.ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ProfileType");
                    // Enum values as integers, as in the profile-list file.
                    xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.DocumentProfileList[i].m_ProfileType).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ProfilePriority");
                    xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.DocumentProfileList[i].m_ProfilePriority).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentBlankPageSeparator");
                    // Per-profile separator flags, each as 1/0, in the same order as in the
                    // profile-list file.
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseDocumentBlankPageSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentPageCountSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseDocumentPageCountSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentPatchCodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseDocumentPatchCodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentBarcodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseDocumentBarcodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "DocumentOcrSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseDocumentOcrSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchBlankPageSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseBatchBlankPageSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchPageCountSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseBatchPageCountSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchPatchCodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseBatchPatchCodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchBarcodeSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseBatchBarcodeSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "BatchOcrSeparator");
                    xmlItem[iItemCount].SetAttribute("value", (pscSettings.DocumentProfileList[i].m_bUseBatchOcrSeparator ? 1 : 0).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ReleaseTo");
                    xmlItem[iItemCount].SetAttribute("value", ((int)pscSettings.DocumentProfileList[i].m_ReleaseTo).ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ScannerProfile");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strScannerProfile);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ScannerName");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strScannerName);
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "CreateTime");
                    // Create and modify times as Ticks, as in the profile-list file.
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_dtCreateTime.Ticks.ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ModifyTime");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_dtModifyTime.Ticks.ToString());
                    iItemCount++;
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[iItemCount].SetAttribute("name", "ReleaseAPIName");
                    xmlItem[iItemCount].SetAttribute("value", pscSettings.DocumentProfileList[i].m_strReleaseAPIName);
                    iItemCount++;

                    // Index 24 again: 24 plain items precede this element.
                    xmlItem.Add(doc.CreateElement("OutputFileTypeList"));
                    xmlConfig.Clear();
                    iConfigCount = 0;
                    // One FileFormat element, with SharpOutput and FileFormat items, per output
                    // type.
                    foreach (FileFormat outputFileType in pscSettings.DocumentProfileList[i].OutputFileTypeList)
                    {
                        xmlConfig.Add(doc.CreateElement("FileFormat"));
                        List<XmlElement> xmlItem2 = new List<XmlElement>();
                        int iItemCount2 = 0;
                        xmlItem2.Add(doc.CreateElement("item"));
                        xmlItem2[iItemCount2].SetAttribute("name", "SharpOutput");
                        xmlItem2[iItemCount2].SetAttribute("value", (outputFileType.m_bSharpOutput ? 1 : 0).ToString());
                        iItemCount2++;
                        xmlItem2.Add(doc.CreateElement("item"));
                        xmlItem2[iItemCount2].SetAttribute("name", "FileFormat");
                        xmlItem2[iItemCount2].SetAttribute("value", ((int)outputFileType.m_OutputFileType).ToString());
                        iItemCount2++;
                        foreach (XmlElement v in xmlItem2) { xmlConfig[iConfigCount].AppendChild(v); }
                        iConfigCount++;
                    }
                    // FileFormat elements go under OutputFileTypeList.
                    foreach (System.Xml.XmlElement v in xmlConfig) { xmlItem[iItemCount].AppendChild(v); }
                    iItemCount++;

                    // Append item node.
                    foreach (System.Xml.XmlElement v in xmlItem) { xmlprofile[i].AppendChild(v); }
                    // Cleared so the next profile starts its items at index 0.
                    xmlItem.Clear();
                }
            }

            // All doctype elements go under documentlist, which is xmlNode[1].
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlNode[iNodeCount].AppendChild(v); }
            xmlprofile.Clear();
            // iNodeCount becomes 2, for WindowPlacement.
            iNodeCount++;

            //Write window placement.
            iItemCount = 0;
            // The section element is always added; it stays empty when m_WindowPlacement is null.
            xmlNode.Add(doc.CreateElement("WindowPlacement"));
            if (pscSettings.m_WindowPlacement != null)
            {
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "Length");
                // The placement is flattened into eleven integer items: length, flags, showCmd,
                // the min and max points, and the normal rectangle. Each has a matching case in
                // LoadSettings.
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.length.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "Flags");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.flags.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "ShowCmd");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.showCmd.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "MinPositionX");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.ptMinPosition.x.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "MinPositionY");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.ptMinPosition.y.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "MaxPositionX");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.ptMaxPosition.x.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "MaxPositionY");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.ptMaxPosition.y.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "RectLeft");
                // Normal-position rectangle, written as four separate items.
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.rcNormalPosition.left.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "RectTop");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.rcNormalPosition.top.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "RectRight");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.rcNormalPosition.right.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "RectBottom");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowPlacement.rcNormalPosition.bottom.ToString());
                iItemCount++;
            }
            // Attaches whatever items were built, none when the placement was null.
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            iNodeCount++;

            //Write Window placement for admin tool
            iItemCount = 0;
            // The same eleven fields for the admin tool window, with names prefixed by AdminTool
            // so LoadSettings can tell them from the main window's items.
            xmlNode.Add(doc.CreateElement("AdminToolWindowPlacement"));
            // Left without items when m_WindowForAdminToolPlacement is null.
            if (pscSettings.m_WindowForAdminToolPlacement != null)
            {
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolLength");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.length.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolFlags");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.flags.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolShowCmd");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.showCmd.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolMinPositionX");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.ptMinPosition.x.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolMinPositionY");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.ptMinPosition.y.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolMaxPositionX");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.ptMaxPosition.x.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolMaxPositionY");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.ptMaxPosition.y.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolRectLeft");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.left.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolRectTop");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.top.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolRectRight");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.right.ToString());
                iItemCount++;
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "AdminToolRectBottom");
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.bottom.ToString());
                iItemCount++;
            }
            // Attaches to xmlNode[3]. The increment after it moves to EventScan at index 4.
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            iNodeCount++;

            //Write event scan file list.
            xmlNode.Add(doc.CreateElement("EventScan"));
            // The list is written in its own order. An empty or null list produces an empty
            // EventScan element, which LoadPSCSettings later answers with 51 "0" entries.
            if (pscSettings.m_strEventScanFileList != null && pscSettings.m_strEventScanFileList.Count > 0)
            {
                for (int i = 0; i < pscSettings.m_strEventScanFileList.Count; i++)
                {
                    xmlItem.Add(doc.CreateElement("item"));
                    // Names come from the position with two-digit padding, e.g. index 5 gives
                    // EventFunction05 and index 50 gives EventFunction50. An index of 100 or more
                    // would give a three-digit name that LoadSettings has no case for, so such an
                    // entry would be ignored on load.
                    xmlItem[i].SetAttribute("name", string.Format("EventFunction{0:D2}", i));
                    // xmlItem was emptied before this loop, so xmlItem[i] is the element just
                    // added.
                    xmlItem[i].SetAttribute("value", pscSettings.m_strEventScanFileList[i]);
                }
            }
            //Append all child element.
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            iNodeCount++;

            //Write icon list.
            xmlNode.Add(doc.CreateElement("IconList"));
            // Every icon becomes an item named Icon; the loader appends them in the order it
            // receives them.
            if (pscSettings.m_strIconList != null && pscSettings.m_strIconList.Count > 0)
            {
                for (int i = 0; i < pscSettings.m_strIconList.Count; i++)
                {
                    xmlItem.Add(doc.CreateElement("item"));
                    xmlItem[i].SetAttribute("name", "Icon");
                    xmlItem[i].SetAttribute("value", pscSettings.m_strIconList[i]);
                }
            }
            //Append all child element.
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            iNodeCount++;

            //hotkey to stop scan
            iItemCount = 0;
            // The StopScanHotKey section holds at most one item, which is omitted when
            // m_strHotKeyStopScan is null.
            xmlNode.Add(doc.CreateElement("StopScanHotKey"));
            if (pscSettings.m_strHotKeyStopScan != null)
            {
                xmlItem.Add(doc.CreateElement("item"));
                xmlItem[iItemCount].SetAttribute("name", "StopScan");
                // The key's ToString text is read back through CommonFunc.StringToHotKey in
                // LoadSettings.
                xmlItem[iItemCount].SetAttribute("value", pscSettings.m_strHotKeyStopScan.ToString());
            }
            //Append all child element.
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            // Moves iNodeCount to 7, the index ShortcutSetting gets next.
            iNodeCount++;

            //shortcut Settting
            xmlNode.Add(doc.CreateElement("ShortcutSetting"));

            // In this section, xmlItem holds the seven group elements and xmlprofile holds one
            // group's items at a time.
            xmlprofile.Clear();
            iConfigCount = 0;
            // Group element 0. iConfigCount tracks which group in xmlItem receives the items built
            // next.
            xmlItem.Add(doc.CreateElement("ProfileListConfig"));
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutConfigList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                // Each shortcut becomes an item whose name is strEnglishFunctionItem and whose
                // value is strShortcutKey.
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutConfigList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutConfigList[i].strShortcutKey);
                iItemCount++;
            }
            // Attaches the group's items, then clears xmlprofile so the next group's items start
            // at index 0.
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            xmlItem.Add(doc.CreateElement("Batchmanager"));
            // Group 1. The same add, fill, attach and clear steps repeat for every group, in the
            // order LoadPSCSettings numbers them.
            iConfigCount++;
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutBatchManagerList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutBatchManagerList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutBatchManagerList[i].strShortcutKey);
                iItemCount++;
            }
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            // Group 2, read back by LoadPSCSettings as the Toolbar list.
            xmlItem.Add(doc.CreateElement("Toolbar"));
            iConfigCount++;
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutToolbarList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutToolbarList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutToolbarList[i].strShortcutKey);
                iItemCount++;
            }
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            // Group 3, the ImageOperation list.
            xmlItem.Add(doc.CreateElement("ImageOperation"));
            iConfigCount++;
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutImageOperationList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutImageOperationList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutImageOperationList[i].strShortcutKey);
                iItemCount++;
            }
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            // Group 4, the IndexFieldPanel list.
            xmlItem.Add(doc.CreateElement("IndexFieldPanel"));
            iConfigCount++;
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutFieldPanelList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutFieldPanelList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutFieldPanelList[i].strShortcutKey);
                iItemCount++;
            }
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            // Group 5, the IndexDrawZone list.
            xmlItem.Add(doc.CreateElement("IndexDrawZone"));
            iConfigCount++;
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutDrawZoneList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutDrawZoneList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutDrawZoneList[i].strShortcutKey);
                iItemCount++;
            }
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            // Group 6, the IndexBatchOperation list and the last group.
            xmlItem.Add(doc.CreateElement("IndexBatchOperation"));
            iConfigCount++;
            iItemCount = 0;
            for (int i = 0; i < pscSettings.shortcutIndexBatchOperationList.Count; i++)
            {
                xmlprofile.Add(doc.CreateElement("item"));
                xmlprofile[iItemCount].SetAttribute("name", pscSettings.shortcutIndexBatchOperationList[i].strEnglishFunctionItem);
                xmlprofile[iItemCount].SetAttribute("value", pscSettings.shortcutIndexBatchOperationList[i].strShortcutKey);
                iItemCount++;
            }
            foreach (System.Xml.XmlElement v in xmlprofile) { xmlItem[iConfigCount].AppendChild(v); }
            xmlprofile.Clear();

            // All seven group elements go under ShortcutSetting, which is xmlNode[7].
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            iNodeCount++;

            //event  logging
            iItemCount = 0;
            // LogEvent holds sixteen 1/0 flags. Each loads as false when its text cannot be
            // parsed.
            xmlNode.Add(doc.CreateElement("LogEvent"));

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutMessageLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutMessageLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutEventLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutEventLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutScanEventLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutScanEventLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutPageDeletedEventLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutPageDeletedEventLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutJamEventLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutJamEventLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutMultifeedEventLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutMultifeedEventLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutOtherErrorLogEvent");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutOtherErrorLogEvent ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutCreatedBatchLogEvent");
            // Item name and field name differ here; LoadSettings maps OutPutCreatedBatchLogEvent
            // back to m_bOutPutCreatedBatchLog.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutCreatedBatchLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutStartQCLogEvent");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutStartQCLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutEndQCLogEvent");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutEndQCLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutStartScanLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutStartScanLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutEndScanLog");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutEndScanLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutStartIndexingLogEvent");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutStartIndexingLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutEndIndexingLogEvent");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutEndIndexingLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutStartReleaseLogEvent");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutStartReleaseLog ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "OutPutOtherEndReleaseEvent");
            // Saved under OutPutOtherEndReleaseEvent and loaded back into m_bOutPutEndReleaseLog.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bOutPutEndReleaseLog ? 1 : 0).ToString());
            iItemCount++;

            // Attaches to xmlNode[8].
            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            iNodeCount++;

            //user authority
            iItemCount = 0;
            // UserAuthority holds four flags. Each loads as true when its text cannot be parsed.
            xmlNode.Add(doc.CreateElement("UserAuthority"));

            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "ScanTerminal");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bScanTerminal ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "QCTerminal");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bQCTerminal ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "IndexTerminal");
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bIndexTerminal ? 1 : 0).ToString());
            iItemCount++;
            xmlItem.Add(doc.CreateElement("item"));
            xmlItem[iItemCount].SetAttribute("name", "IndexNextQCIndex");
            // IndexNextQCIndex carries m_bAutoShowNextQCAndIndexJob.
            xmlItem[iItemCount].SetAttribute("value", (pscSettings.m_bAutoShowNextQCAndIndexJob ? 1 : 0).ToString());
            iItemCount++;

            foreach (System.Xml.XmlElement v in xmlItem) { xmlNode[iNodeCount].AppendChild(v); }
            xmlItem.Clear();
            // iNodeCount ends at 10, one past the last section. The loop that follows inserts each
            // section after root's current last child, so the ten sections appear in the order
            // built.
            iNodeCount++;

            //Append all root node.
            foreach (System.Xml.XmlElement v in xmlNode) { definitionFiles.InsertAfter(v, definitionFiles.LastChild); }
        }

        /// <summary>
        /// Read setting file into ApplicationSettings object(memory)
        /// </summary>
        /// <param name="xmlDoc">settings.xml document</param>
        /// <param name="xmlNode">xml node type</param>
        private void LoadSettings(XmlDocument xmlDoc, string xmlNode)
        {
            // Applies one section's name/value pairs to pscSettings. Only the item name selects
            // the target field; the section name just decides which pairs XmlTool.GetXmlNodeValue
            // supplies.
            List<ObjectMode> ret = new List<ObjectMode>();
            // The list created above is replaced by this result. A null result leaves pscSettings
            // untouched.
            ret = XmlTool.Instance.GetXmlNodeValue(xmlDoc, xmlNode);
            if (ret != null)
            {
                for (int i = 0; i < ret.Count; i++)
                {
                    // Dispatch on item name. Numeric and flag items take a fixed value when
                    // parsing throws. An item absent from the file never reaches this switch and
                    // keeps its constructor value, so the catch values only apply to malformed
                    // text.
                    switch (ret[i].strName)
                    {
                        case "SharingFolder":
                            // Plain strings are copied as they are, including empty text.
                            pscSettings.m_strSharingFolder = ret[i].strValue;
                            break;
                        case "SharingFolder2":
                            {
                                string folder = ret[i].strValue;
                                // Converted through CommonFunc.GetUserOutputFolderName; an empty
                                // result leaves the SharingFolder value in place.
                                folder = CommonFunc.GetUserOutputFolderName(folder);
                                if (folder != string.Empty)
                                {
                                    pscSettings.m_strSharingFolder = folder;
                                }
                            }
                            break;
                        case "AdminPassword":
                            {
                                EncodePassword pwdEncode = new EncodePassword();
                                // Decoded with DecryptCookie, the counterpart of the EncryptCookie
                                // call used when saving.
                                pscSettings.m_strAdminPassword = pwdEncode.DecryptCookie(ret[i].strValue);
                            }
                            break;
                        case "AdminPasswordConfirm":
                            {
                                EncodePassword pwdEncode = new EncodePassword();
                                pscSettings.m_strAdminPasswordConfirm = pwdEncode.DecryptCookie(ret[i].strValue);
                            }
                            break;
                        case "LogoImageFile":
                            pscSettings.m_strLogoImageFilePath = ret[i].strValue;
                            break;
                        case "SettingsVersion":
                            pscSettings.m_strSettingsVersion = ret[i].strValue;
                            break;
                        case "DriverType":
                            {
                                try
                                {
                                    // Any number that fits in a short is accepted and cast, even
                                    // one that names no DRIVER_TYPE member, because enum casts are
                                    // not range-checked.
                                    pscSettings.m_DriverType = (DocumentTypeBean.DRIVER_TYPE)short.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    // Non-numeric or out-of-range text selects TWAIN.
                                    pscSettings.m_DriverType = DocumentTypeBean.DRIVER_TYPE.TWAIN;
                                }
                            }
                            break;
                        case "SampleProfileShow":
                            {
                                try
                                {
                                    // Flag rule used throughout this switch: any integer other
                                    // than 0 is true. "1" and "2" both give true, "0" gives false,
                                    // and text such as "yes" throws and takes the catch value.
                                    pscSettings.m_bDisplaySampleProfile = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    // SampleProfileShow falls back to false on bad text.
                                    pscSettings.m_bDisplaySampleProfile = false;
                                }
                            }
                            break;
                        case "DoUsePassword":
                            {
                                try
                                {
                                    pscSettings.m_bUsePassword = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bUsePassword = false;
                                }
                            }
                            break;
                        case "DoUseSingleClick":
                            {
                                try
                                {
                                    pscSettings.m_bIsSingleClick = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    // Unlike most flags, DoUseSingleClick falls back to true.
                                    pscSettings.m_bIsSingleClick = true;
                                }
                            }
                            break;
                        case "GrayScale":
                            {
                                try
                                {
                                    pscSettings.m_bIsGrayScale = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    // GrayScale also falls back to true.
                                    pscSettings.m_bIsGrayScale = true;
                                }
                            }
                            break;
                        case "ThumbnailQuality":
                            {
                                try
                                {
                                    // Unchecked enum cast, as with DriverType; bad text gives
                                    // HIGH.
                                    pscSettings.m_ThumbnailQuality = (PSCSettings.IMAGE_QUALITY)int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_ThumbnailQuality = PSCSettings.IMAGE_QUALITY.HIGH;
                                }
                            }
                            break;
                        case "Description":
                            {
                                pscSettings.m_strDescription = ret[i].strValue;
                            }
                            break;
                        case "ConfigDocumentProfileOrderWay"://Order By (config screen).
                            {
                                try
                                {
                                    // Sort way enum. Bad text gives MODIFYTIME, for both the
                                    // config and scan screens.
                                    pscSettings.m_ConfigDocumentProfileOrderWay = (PSCSettings.ORDER_WAY)int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_ConfigDocumentProfileOrderWay = PSCSettings.ORDER_WAY.MODIFYTIME;
                                }
                            }
                            break;
                        case "ConfigDocumentOrderUp"://Order Up or Down (config screen).
                            {
                                try
                                {
                                    // Sort direction flags for both screens fall back to false.
                                    pscSettings.m_bConfigDocumentOrderUp = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bConfigDocumentOrderUp = false;
                                }
                            }
                            break;
                        case "ScanDocumentProfileOrderWay"://Order By (Profile selection screen).
                            {
                                try
                                {
                                    pscSettings.m_ScanDocumentProfileOrderWay = (PSCSettings.ORDER_WAY)int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_ScanDocumentProfileOrderWay = PSCSettings.ORDER_WAY.MODIFYTIME;
                                }
                            }
                            break;
                        case "ScanDocumentOrderUp"://Order Up or Down (Profile selection screen).
                            {
                                try
                                {
                                    pscSettings.m_bScanDocumentOrderUp = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bScanDocumentOrderUp = false;
                                }
                            }
                            break;
                        case "IsCheckedHigh":
                            {
                                try
                                {
                                    // IsCheckedHigh and IscheckedNormal both fall back to true.
                                    pscSettings.m_bIsCheckedHigh = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIsCheckedHigh = true;
                                }
                            }
                            break;
                        case "IscheckedNormal":
                            {
                                try
                                {
                                    pscSettings.m_bIscheckedNormal = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIscheckedNormal = true;
                                }
                            }
                            break;
                        //[MWIS1.3対応]2014/09/16 ここから
                        case "MaxDocumentProfileNumber":
                            {
                                try
                                {
                                    // Stored as parsed with no range check, so 0 or a negative
                                    // value passes through.
                                    pscSettings.m_iMaxDocumentProfileNumber = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_iMaxDocumentProfileNumber = 100;
                                }
                            }
                            break;
                        //[MWIS1.3対応]2014/09/16 ここまで
                        case "JobOrderWay":
                            {
                                try
                                {
                                    // Bad text gives JOBBATCHNAME.
                                    pscSettings.m_JobOrderWay = (PSCSettings.JOB_ORDER_WAY)int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_JobOrderWay = PSCSettings.JOB_ORDER_WAY.JOBBATCHNAME;
                                }
                            }
                            break;
                        case "JobOrderUp":
                            {
                                try
                                {
                                    pscSettings.m_bJobOrderUp = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bJobOrderUp = false;
                                }
                            }
                            break;
                        case "JobBatchNameWidth":
                            {
                                try
                                {
                                    // Parsed with the current culture. Bad text gives 0 for this
                                    // and the other job column widths.
                                    pscSettings.m_dJobBatchNameWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_dJobBatchNameWidth = 0;
                                }
                            }
                            break;
                        case "JobStateWidth":
                            {
                                try
                                {
                                    pscSettings.m_dJobStateWidth = double.Parse(ret[i].strValue);

                                }
                                catch
                                {
                                    pscSettings.m_dJobStateWidth = 0;
                                }
                            }
                            break;
                        case "JobStatusWidth":
                            {
                                try
                                {
                                    pscSettings.m_dJobStatusWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_dJobStatusWidth = 0;
                                }
                            }
                            break;
                        case "JobCreationDateWidth":
                            {
                                try
                                {
                                    pscSettings.m_dJobCreationDateWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_dJobCreationDateWidth = 0;
                                }
                            }
                            break;
                        case "JobOperatorWidth":
                            {
                                try
                                {
                                    pscSettings.m_dJobOperatorWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_dJobOperatorWidth = 0;
                                }
                            }
                            break;
                        case "JobRemarksWidth":
                            {
                                try
                                {
                                    pscSettings.m_dJobRemarksWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_dJobRemarksWidth = 0;
                                }
                            }
                            break;
                        case "DocListWidth":
                            {
                                try
                                {
                                    pscSettings.m_dDocListWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    // DocListWidth and BrowseListWidth fall back to 512 instead of
                                    // 0.
                                    pscSettings.m_dDocListWidth = 512d;
                                }
                            }
                            break;
                        case "ShowSummary":
                            {
                                try
                                {
                                    pscSettings.m_bShowSummary = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                    // The view copy m_bShowSummaryForView is set from the same
                                    // value, so both start equal after a load.
                                    pscSettings.m_bShowSummaryForView = pscSettings.m_bShowSummary;
                                }
                                catch
                                {
                                    pscSettings.m_bShowSummary = false;
                                    pscSettings.m_bShowSummaryForView = false;
                                }
                            }
                            break;
                        case "BrowseListWidth":
                            {
                                try
                                {
                                    pscSettings.m_dBrowseListWidth = double.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_dBrowseListWidth = 512d;
                                }
                            }
                            break;
                        case "OverView":
                            {
                                try
                                {
                                    // A nonzero OverView value sets m_bOverViewNotShow to true.
                                    pscSettings.m_bOverViewNotShow = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOverViewNotShow = false;
                                }
                            }
                            break;
                        case "OutPutMessageLog":
                            {
                                try
                                {
                                    // All log-event flags fall back to false on bad text.
                                    pscSettings.m_bOutPutMessageLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutMessageLog = false;
                                }
                            }
                            break;
                        case "OutPutEventLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutEventLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutEventLog = false;
                                }
                            }
                            break;
                        case "OutPutScanEventLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutScanEventLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutScanEventLog = false;
                                }
                            }
                            break;
                        case "OutPutPageDeletedEventLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutPageDeletedEventLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutPageDeletedEventLog = false;
                                }
                            }
                            break;
                        case "OutPutJamEventLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutJamEventLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutJamEventLog = false;
                                }
                            }
                            break;
                        case "OutPutMultifeedEventLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutMultifeedEventLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutMultifeedEventLog = false;
                                }
                            }
                            break;
                        case "OutPutOtherErrorLogEvent":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutOtherErrorLogEvent = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutOtherErrorLogEvent = false;
                                }
                            }
                            break;
                        case "OutPutCreatedBatchLogEvent"://OutPutCreatedBatchLogEvent
                            {
                                try
                                {
                                    // The item name OutPutCreatedBatchLogEvent fills
                                    // m_bOutPutCreatedBatchLog.
                                    pscSettings.m_bOutPutCreatedBatchLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutCreatedBatchLog = false;
                                }
                            }
                            break;
                        case "OutPutStartQCLogEvent"://OutPutStartQCLogEvent
                            {
                                try
                                {
                                    pscSettings.m_bOutPutStartQCLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutStartQCLog = false;
                                }
                            }
                            break;
                        case "OutPutEndQCLogEvent"://OutPutEndQCLogEvent
                            {
                                try
                                {
                                    pscSettings.m_bOutPutEndQCLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutEndQCLog = false;
                                }
                            }
                            break;
                        case "OutPutStartScanLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutStartScanLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutStartScanLog = false;
                                }
                            }
                            break;
                        case "OutPutEndScanLog":
                            {
                                try
                                {
                                    pscSettings.m_bOutPutEndScanLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutEndScanLog = false;
                                }
                            }
                            break;
                        case "OutPutStartIndexingLogEvent"://OutPutStartIndexingLogEvent
                            {
                                try
                                {
                                    pscSettings.m_bOutPutStartIndexingLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutStartIndexingLog = false;
                                }
                            }
                            break;
                        case "OutPutEndIndexingLogEvent"://OutPutEndIndexingLogEvent
                            {
                                try
                                {
                                    pscSettings.m_bOutPutEndIndexingLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutEndIndexingLog = false;
                                }
                            }
                            break;
                        case "OutPutStartReleaseLogEvent"://OutPutStartReleaseLogEvent
                            {
                                try
                                {
                                    pscSettings.m_bOutPutStartReleaseLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutStartReleaseLog = false;
                                }
                            }
                            break;
                        case "OutPutOtherEndReleaseEvent"://OutPutOtherEndReleaseEvent
                            {
                                try
                                {
                                    // The item name OutPutOtherEndReleaseEvent fills
                                    // m_bOutPutEndReleaseLog.
                                    pscSettings.m_bOutPutEndReleaseLog = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bOutPutEndReleaseLog = false;
                                }
                            }
                            break;
                        case "StopScan"://stop scan action
                            {
                                // Converted by CommonFunc.StringToHotKey, with no local error
                                // handling around the call.
                                pscSettings.m_strHotKeyStopScan = CommonFunc.StringToHotKey(ret[i].strValue);
                            }
                            break;
                        case "EventFunction00":
                        case "EventFunction01":
                        case "EventFunction02":
                        case "EventFunction03":
                        case "EventFunction04":
                        case "EventFunction05":
                        case "EventFunction06":
                        case "EventFunction07":
                        case "EventFunction08":
                        case "EventFunction09":
                        case "EventFunction10":
                        case "EventFunction11":
                        case "EventFunction12":
                        case "EventFunction13":
                        case "EventFunction14":
                        case "EventFunction15":
                        case "EventFunction16":
                        case "EventFunction17":
                        case "EventFunction18":
                        case "EventFunction19":
                        case "EventFunction20":
                        case "EventFunction21":
                        case "EventFunction22":
                        case "EventFunction23":
                        case "EventFunction24":
                        case "EventFunction25":
                        case "EventFunction26":
                        case "EventFunction27":
                        case "EventFunction28":
                        case "EventFunction29":
                        case "EventFunction30":
                        case "EventFunction31":
                        case "EventFunction32":
                        case "EventFunction33":
                        case "EventFunction34":
                        case "EventFunction35":
                        case "EventFunction36":
                        case "EventFunction37":
                        case "EventFunction38":
                        case "EventFunction39":
                        case "EventFunction40":
                        case "EventFunction41":
                        case "EventFunction42":
                        case "EventFunction43":
                        case "EventFunction44":
                        case "EventFunction45":
                        case "EventFunction46":
                        case "EventFunction47":
                        case "EventFunction48":
                        case "EventFunction49":
                        case "EventFunction50":
                            // The fifty-one EventFunction names share one branch. The number in
                            // the name is not used as an index; values are appended in the order
                            // received. If EventFunction03 arrived before EventFunction01, the
                            // list would hold the 03 value first.
                            if (pscSettings.m_strEventScanFileList == null)
                            {
                                pscSettings.m_strEventScanFileList = new List<string>();
                            }
                            // Appended rather than set. This is why LoadPSCSettings fills 51 zeros
                            // only when no EventFunction item was read at all.
                            pscSettings.m_strEventScanFileList.Add(ret[i].strValue);
                            break;
                        case "Length":
                            {
                                try
                                {
                                    // Main window placement values; bad text gives 0 for each
                                    // field.
                                    pscSettings.m_WindowPlacement.length = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.length = 0;
                                }
                            }
                            break;
                        case "Flags":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.flags = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.flags = 0;
                                }
                            }
                            break;
                        case "ShowCmd":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.showCmd = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.showCmd = 0;
                                }
                            }
                            break;
                        case "MinPositionX":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.ptMinPosition.x = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.ptMinPosition.x = 0;
                                }
                            }
                            break;
                        case "MinPositionY":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.ptMinPosition.y = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.ptMinPosition.y = 0;
                                }
                            }
                            break;
                        case "MaxPositionX":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.ptMaxPosition.x = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.ptMaxPosition.x = 0;
                                }
                            }
                            break;
                        case "MaxPositionY":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.ptMaxPosition.y = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.ptMaxPosition.y = 0;
                                }
                            }
                            break;
                        case "RectLeft":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.left = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.left = 0;
                                }
                            }
                            break;
                        case "RectTop":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.top = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.top = 0;
                                }
                            }
                            break;
                        case "RectRight":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.right = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.right = 0;
                                }
                            }
                            break;
                        case "RectBottom":
                            {
                                try
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.bottom = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowPlacement.rcNormalPosition.bottom = 0;
                                }
                            }
                            break;

                        case "AdminToolLength":
                            {
                                try
                                {
                                    // Admin tool window placement, filled the same way, with 0 for
                                    // bad text.
                                    pscSettings.m_WindowForAdminToolPlacement.length = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.length = 0;
                                }
                            }
                            break;
                        case "AdminToolFlags":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.flags = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.flags = 0;
                                }
                            }
                            break;
                        case "AdminToolShowCmd":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.showCmd = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.showCmd = 0;
                                }
                            }
                            break;
                        case "AdminToolMinPositionX":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMinPosition.x = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMinPosition.x = 0;
                                }
                            }
                            break;
                        case "AdminToolMinPositionY":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMinPosition.y = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMinPosition.y = 0;
                                }
                            }
                            break;
                        case "AdminToolMaxPositionX":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMaxPosition.x = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMaxPosition.x = 0;
                                }
                            }
                            break;
                        case "AdminToolMaxPositionY":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMaxPosition.y = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.ptMaxPosition.y = 0;
                                }
                            }
                            break;
                        case "AdminToolRectLeft":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.left = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.left = 0;
                                }
                            }
                            break;
                        case "AdminToolRectTop":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.top = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.top = 0;
                                }
                            }
                            break;
                        case "AdminToolRectRight":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.right = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.right = 0;
                                }
                            }
                            break;
                        case "AdminToolRectBottom":
                            {
                                try
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.bottom = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_WindowForAdminToolPlacement.rcNormalPosition.bottom = 0;
                                }
                            }
                            break;
                        //[Settings.xmlの不正対応]2015/07/10 ここから
                        //重要な設定ファイルがなくPSC起動が失敗する。
                        //</ボタン押下後メッセージを表示させる　表示設定>
                        case "ShowConfirmingMessage":
                            {
                                try
                                {
                                    // Nonzero text turns the confirming message on; bad text takes
                                    // the catch value below.
                                    pscSettings.m_bIsShowConfirmingMessage = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIsShowConfirmingMessage = true;//表示設定の初期値に合わせておく 2015/07/29 ここまで
                                }
                            }
                            break;
                        //</ボタン押下後メッセージを表示させる　表示設定>
                        case "Icon":
                            {
                                // Icon items are appended in order; the list is created first if
                                // it is null.
                                if (pscSettings.m_strIconList == null)
                                {
                                    pscSettings.m_strIconList = new List<string>();
                                }
                                pscSettings.m_strIconList.Add(ret[i].strValue);
                            }
                            break;

                        // スキャン端末/QC/Index端末情報
                        case "ScanTerminal":
                            {
                                try
                                {
                                    // The terminal flags all fall back to true on bad text.
                                    pscSettings.m_bScanTerminal = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bScanTerminal = true;//表示設定の初期値に合わせておく 2015/07/29 ここまで
                                }
                            }
                            break;
                        case "QCTerminal":
                            {
                                try
                                {
                                    pscSettings.m_bQCTerminal = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bQCTerminal = true;//表示設定の初期値に合わせておく 2015/07/29 ここまで
                                }
                            }
                            break;
                        case "IndexTerminal":
                            {
                                try
                                {
                                    pscSettings.m_bIndexTerminal = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIndexTerminal = true;//表示設定の初期値に合わせておく 2015/07/29 ここまで
                                }
                            }
                            break;
                        case "IndexNextQCIndex":
                            {
                                try
                                {
                                    pscSettings.m_bAutoShowNextQCAndIndexJob = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bAutoShowNextQCAndIndexJob = true;//表示設定の初期値に合わせておく 2015/07/29 ここまで
                                }
                            }
                            break;

                        case "StorageSeverWorkFolder":
                            // StorageSeverWorkFolder is kept as plain text.
                            pscSettings.m_strStorageSeverWorkFolder = ret[i].strValue;
                            break;
                        case "MyStorageSever":
                            {
                                try
                                {
                                    // MyStorageSever falls back to true.
                                    pscSettings.m_bIsMyStorageSever = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIsMyStorageSever = true;
                                }
                            }
                            break;

                        case "CheckAutomaticall":
                            {
                                try
                                {
                                    pscSettings.m_bIsCheckAutomaticall = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIsCheckAutomaticall = true;
                                }
                            }
                            break;
                        case "UpdateWeeks":
                            {
                                try
                                {
                                    // Week count taken as parsed; 2 on bad text.
                                    pscSettings.m_iUpdateWeeks = int.Parse(ret[i].strValue);
                                }
                                catch
                                {
                                    pscSettings.m_iUpdateWeeks = 2;
                                }
                            }
                            break;
                        case "CheckUpdateAvailable":
                            {
                                try
                                {
                                    // CheckUpdateAvailable falls back to false.
                                    pscSettings.m_bIsCheckUpdateAvailable = (int.Parse(ret[i].strValue) == 0 ? false : true);
                                }
                                catch
                                {
                                    pscSettings.m_bIsCheckUpdateAvailable = false;
                                }
                            }
                            break;
                        case "LastUpdateCheck":
                            // Update timestamps are kept as plain strings, with no parsing.
                            pscSettings.m_strLastUpdateCheck = ret[i].strValue;
                                break;
                        case "LastUpdateNotification":
                            pscSettings.m_strLastUpdateNotification = ret[i].strValue;
                            break;
                        // Unknown names, including the items of sections that are read elsewhere,
                        // are ignored.
                        default:
                            {
                            }
                            break;
                    }
                }
            }
        }
    }
}
