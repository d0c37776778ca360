/*
 * Shared helpers for the capture API, reached through one lazily created instance. They cover XML
 * round-tripping of objects in memory or on disk, file and folder moves and deletes, generated IDs
 * and temporary page file names, and checks and rewrites of user-entered text meant for file and
 * folder names. The string checks work on bytes in the system default ANSI code page or in UTF-16,
 * so their results depend on the machine's code page. The instance holds no state besides the
 * fixed word list read by IsNGWordsUsed and two path fields. The rest act only on their arguments,
 * the file system or a child process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TELDANEX.AlnoRix.Capture.API.Batch;
using TELDANEX.AlnoRix.Capture.API.Settings;
using TELDANEX.AlnoRix.Capture.TWAIN;
using FieldInfo = System.Reflection.FieldInfo;

namespace TELDANEX.AlnoRix.Capture.API.Util
{
    public class CommonFunc
    {
        #region Singleton
        static CommonFunc instance;
        /// <summary>
        /// Created on first read of the property. The constructor fills the word list, so
        /// IsNGWordsUsed can be called right away.
        /// </summary>
        public static CommonFunc Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CommonFunc();
                }
                return instance;
            }
        }
        /// <summary>
        /// Each entry is one character followed by a backslash. IsNGWordsUsed matches only when a
        /// whole entry occurs in the checked text, so the character alone or the backslash alone
        /// does not match.
        /// </summary>
        private CommonFunc()
        {
            this.arrayNGWord = new List<string>();
            this.arrayNGWord.Add(@"―\");
            this.arrayNGWord.Add(@"ソ\");
            this.arrayNGWord.Add(@"Ы\");
            this.arrayNGWord.Add(@"Ⅸ\");
            this.arrayNGWord.Add(@"噂\");
            this.arrayNGWord.Add(@"浬\");
            this.arrayNGWord.Add(@"欺\");
            this.arrayNGWord.Add(@"圭\");
            this.arrayNGWord.Add(@"構\");
            this.arrayNGWord.Add(@"蚕\");
            this.arrayNGWord.Add(@"十\");
            this.arrayNGWord.Add(@"申\");
            this.arrayNGWord.Add(@"曾\");
            this.arrayNGWord.Add(@"箪\");
            this.arrayNGWord.Add(@"貼\");
            this.arrayNGWord.Add(@"能\");
            this.arrayNGWord.Add(@"表\");
            this.arrayNGWord.Add(@"暴\");
            this.arrayNGWord.Add(@"予\");
            this.arrayNGWord.Add(@"禄\");
            this.arrayNGWord.Add(@"兔\");
            this.arrayNGWord.Add(@"喀\");
            this.arrayNGWord.Add(@"媾\");
            this.arrayNGWord.Add(@"彌\");
            this.arrayNGWord.Add(@"拿\");
            this.arrayNGWord.Add(@"杤\");
            this.arrayNGWord.Add(@"歃\");
            this.arrayNGWord.Add(@"濬\");
            this.arrayNGWord.Add(@"畚\");
            this.arrayNGWord.Add(@"秉\");
            this.arrayNGWord.Add(@"綵\");
            this.arrayNGWord.Add(@"臀\");
            this.arrayNGWord.Add(@"藹\");
            this.arrayNGWord.Add(@"觸\");
            this.arrayNGWord.Add(@"軆\");
            this.arrayNGWord.Add(@"鐔\");
            this.arrayNGWord.Add(@"饅\");
            this.arrayNGWord.Add(@"鷭\");
            this.arrayNGWord.Add(@"偆\");
            this.arrayNGWord.Add(@"砡\");
            this.arrayNGWord.Add(@"纊\");
            this.arrayNGWord.Add(@"犾\");
        }
        #endregion

        #region Variables
        /// <summary>
        /// Base directory of the current application domain, read once when the instance is
        /// created.
        /// </summary>
        public readonly string CurrentDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        public readonly string NoImageIconPath = @"assets\NoImage.JPG";
        /// <summary>
        /// Filled only by the constructor and read only by IsNGWordsUsed.
        /// </summary>
        private List<string> arrayNGWord;
        #endregion

        #region Methods (not branches)

        /// <summary>
        /// Clones by serializing to XML in memory and reading it back. Only what XmlSerializer
        /// handles survives: public read/write properties and fields of a type with a public
        /// parameterless constructor. Any other state is missing from the copy.
        /// </summary>
        public T DeepCopy<T>(T obj)
        {
            object retval;

            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializer xml = new XmlSerializer(typeof(T));
                //書き込む(シリアル化する）
                xml.Serialize(ms, obj);
                // Rewinds the stream so Deserialize reads from the start of what was just written
                // rather than from its end.
                ms.Seek(0, SeekOrigin.Begin);
                //読み込む(デシリアル化する）
                retval = xml.Deserialize(ms);
                ms.Close();
            }
            return (T)retval;
        }


        /// <summary>
        /// Grants the built-in Users group full control of an existing file; a null, empty or
        /// missing path does nothing, and neither does a system without Windows file ACLs.
        /// </summary>
        public void SetFileAccount(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                if (File.Exists(filePath) && Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // FileInfo ctor returns a FileInfo instance even if the file doesn't exist.
                    FileInfo info = new FileInfo(filePath);
                    FileSecurity fs = info.GetAccessControl();
                    // The rule is added to the ACL read from the file and the whole set is written
                    // back, so the file's other entries are kept.
                    fs.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                    info.SetAccessControl(fs);
                }
            }
        }

        /// <summary>
        /// Sets or clears the file's read-only attribute; a missing file is left alone without
        /// error.
        /// </summary>
        public void SetFileReadOnly(string filePath, bool isReadOnly)
        {
            if (File.Exists(filePath))
            {
                // FileInfo ctor returns a FileInfo instance even if the file doesn't exist.
                FileInfo info = new FileInfo(filePath);
                info.IsReadOnly = isReadOnly;
            }
        }

        /// <summary>
        /// Writes obj as XML to filePath by way of a sibling file with .tmp appended, so the target
        /// is replaced only after the full XML has been written.
        /// </summary>
        public void Serialize<T>(T obj, string filePath)
        {
            // Example: settings.xml is first written as settings.xml.tmp. A leftover temp file is
            // deleted first because OpenOrCreate does not truncate, and older bytes could
            // otherwise remain past the end of the new XML.
            string tempFilePath = filePath + ".tmp";

            if (File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }

            using (FileStream fs = new FileStream(tempFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                StringBuilder sb = new StringBuilder();
                // The whole XML is built in memory before anything is written to the temp file.
                XmlWriter xmlWriter = XmlWriter.Create(sb);
                serializer.Serialize(xmlWriter, obj);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(sb.ToString());
                sw.Close();
                fs.Close();

                // File.Move throws when the destination exists, so the old file is deleted first.
                // Between these two steps the target path does not exist.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                File.Move(tempFilePath, filePath);
            }
        }

        /// <summary>
        /// Reads one object of type T from an XML file. A missing path is created as an empty file
        /// by OpenOrCreate, and the serializer then throws on the empty content.
        /// </summary>
        public T Deserialize<T>(string filePath)
        {
            object obj = null;
            using (FileStream fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
                StreamReader sr = new StreamReader(fs);
                obj = (T)serializer.Deserialize(sr);
                sr.Close();
                fs.Close();
            }
            return (T)obj;
        }


        public bool Is64BitProcess()
        {
            return Environment.Is64BitProcess;
        }

        public string GetSerializedFileName(string backupFolder)
        {
            return Path.Combine(backupFolder, Const.SERIALIZED_FILE_NAME);
        }

        /// <summary>
        /// イベントに登録されているメソッドをすべて解除する
        /// </summary>
        /// <param name="c">対象のオブジェクト</param>
        /// <param name="name">イベント名</param>
        public void RemoveEvent<T>(T c, string name)
        {
            // Handlers are found through the field that holds the event's delegate. When there is
            // no such field, or it holds no handlers, nothing is removed.
            Delegate[] list = GetObjectEventList(c, name);
            if (list == null)
            {
                return;
            }

            foreach (Delegate d in list)
            {
                // The event is looked up on T, and each handler from the list is detached one at a
                // time.
                typeof(T).GetEvent(name).RemoveEventHandler(c, d);
            }
        }


        /// <summary>
        /// Lower-cases the extension before handing it on, so "Scan.TIF" yields a new name ending
        /// in .tif.
        /// </summary>
        public string GetNewPageNameByFileName(string fileName, string tempFolder)
        {
            string ext = Path.GetExtension(fileName).ToLower();
            return this.GetNewPageNameByExt(ext, tempFolder);
        }

        /// <summary>
        /// Returns a full path in tempFolder made of 15 random hex characters plus ext. It draws
        /// again while a file with that name already exists. Nothing is created at the returned
        /// path here.
        /// </summary>
        public string GetNewPageNameByExt(string ext, string tempFolder)
        {
            string tempFileName = string.Empty;
            do
            {
                tempFileName = this.GetNewId(15) + ext;
                tempFileName = Path.Combine(tempFolder, tempFileName);
            } while (File.Exists(tempFileName));

            return tempFileName;
        }

        /// <summary>
        /// Returns lowercase hex characters from GUIDs with the dashes removed; one GUID gives 32
        /// characters. A shorter length truncates them, and a longer one appends characters from
        /// further GUIDs by recursion. Example: the default 34 takes 32 from one GUID and 2 from a
        /// second; 15 keeps the first 15; 0 gives an empty string.
        /// </summary>
        public string GetNewId(int length = 34)
        {
            string buf = Guid.NewGuid().ToString();
            buf = buf.Replace("-", "");
            if (buf.Length == length)
            {
                return buf;
            }

            if (buf.Length < length)
            {
                buf = buf + this.GetNewId(length - buf.Length);

            }
            else
            {
                // Remove(length) drops everything from index length onward; a negative length
                // makes it throw ArgumentOutOfRangeException.
                buf = buf.Remove(length);
            }
            return buf;
        }


        /// <summary>
        /// Returns a composite format string, not a file name: 10 hex characters, the placeholder
        /// {0:D5} and the extension. Passing it to string.Format with page 7 for JPEG gives the 10
        /// characters, then 00007, then .jpg. The hex prefix contains no braces, so it cannot
        /// disturb the formatting.
        /// </summary>
        public string GetNewPageNameFormatForScan(TwainConstants.FileFormatType fileFormat)
        {
            string ext = this.GetTempFileExt(fileFormat);

            return GetNewId(10) + "{0:D5}" + ext;
        }

        /// <summary>
        /// Maps a TWAIN file format to its extension with a leading dot; any other format gives an
        /// empty string.
        /// </summary>
        public string GetTempFileExt(TwainConstants.FileFormatType fileFormat)
        {
            string ext = string.Empty;
            switch (fileFormat)
            {
                case TwainConstants.FileFormatType.BMP:
                    ext = Const.EXT_BMP;
                    break;
                case TwainConstants.FileFormatType.JPEG:
                    ext = Const.EXT_JPEG;
                    break;
                case TwainConstants.FileFormatType.TIFF:
                    ext = Const.EXT_TIF;
                    break;
            }
            return ext;
        }
        /// <summary>
        /// Same mapping for profile formats. Single-page and multipage TIFF both give .tif, and an
        /// unlisted format gives an empty string.
        /// </summary>
        public string GetTempFileExt(ProfileSettings.FILE_FORMAT fileFormat)
        {
            string ext = string.Empty;
            switch (fileFormat)
            {
                case ProfileSettings.FILE_FORMAT.BITMAP:
                    ext = Const.EXT_BMP;
                    break;
                case ProfileSettings.FILE_FORMAT.JPEG:
                    ext = Const.EXT_JPEG;
                    break;
                case ProfileSettings.FILE_FORMAT.TIFF:
                case ProfileSettings.FILE_FORMAT.MULTIPAGE_TIFF:
                    ext = Const.EXT_TIF;
                    break;
            }
            return ext;
        }

        /// <summary>
        /// Reads the delegate stored in a field named like the event, whether public or not and
        /// static or instance, and returns its handlers in invocation order. Returns null when
        /// there is no such field, when the field is empty, or when it holds something other than a
        /// delegate. A null p_Object throws.
        /// </summary>
        public Delegate[] GetObjectEventList(object p_Object, string p_EventName)
        {
            FieldInfo fi = p_Object.GetType().GetField(p_EventName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (fi == null)
            {
                return null;
            }

            object val = fi.GetValue(p_Object);
            if ((val != null) && (val is Delegate))
            {
                Delegate d = (Delegate)val;
                return d.GetInvocationList();
            }
            return null;
        }

        /// <summary>
        /// A null vals throws ArgumentNullException. The loop stops at the first element whose
        /// Equals returns true for compareObj and then returns false; if none matches, it returns
        /// true. A null element throws on the Equals call.
        /// </summary>
        public bool IsAllSameToCompareValue(object compareObj, params object[] vals)
        {
            if (vals == null)
            {
                throw new ArgumentNullException("vals is null.");
            }

            bool retval = true;
            foreach (var obj in vals)
            {
                if (obj.Equals(compareObj))
                {
                    retval = false;
                    break;
                }
            }
            return retval;
        }


        /// <summary>
        /// Rewrites text for use in a file or folder name, with each flag turning one rewrite off.
        /// With isMarkReserved false, CR, LF and tab are removed, leading and trailing spaces are
        /// trimmed, and the marks : / " ? * &lt; &gt; | become underscores. With
        /// isFolderSepaReserved false, backslashes become underscores too. Example with all flags
        /// false: " a:b\c " becomes "a_b_c". Null or empty input is returned unchanged.
        /// </summary>
        public string GetStringSuffix(String orgString, bool isMarkReserved, bool isFolderSepaReserved, bool isEnvironmentWordReserved, bool isCtrlWordReserved, bool isDoubleQuotationConvert)
        {
            if (string.IsNullOrEmpty(orgString))
            {
                return orgString;
            }

            if (!isMarkReserved)
            {
                orgString = orgString.Replace("\r\n", string.Empty);
                orgString = orgString.Replace("\t", string.Empty);
                orgString = orgString.Replace("\r", string.Empty);
                orgString = orgString.Replace("\n", string.Empty);
                orgString = orgString.TrimStart(new char[] { ' ' });
                orgString = orgString.TrimEnd(new char[] { ' ' });
                orgString = orgString.Replace(":", "_");
                orgString = orgString.Replace("/", "_");
                orgString = orgString.Replace("\"", "_");
                orgString = orgString.Replace("?", "_");
                orgString = orgString.Replace("*", "_");
                orgString = orgString.Replace("<", "_");
                orgString = orgString.Replace(">", "_");
                orgString = orgString.Replace("|", "_");
            }

            if (!isFolderSepaReserved)
            {
                orgString = orgString.Replace(@"\", "_");
            }

            // The byte pass runs when either the unencodable-character rewrite or the
            // control-character rewrite is wanted.
            if ((!isMarkReserved && !isEnvironmentWordReserved) || !isCtrlWordReserved)
            {
                // Characters with no mapping in the default ANSI code page come out of GetBytes as
                // 0x3F ('?'). On this branch, literal '?' marks were already replaced above, so
                // any 0x3F left stands for such a character and becomes 0x5F ('_').
                Byte[] tmp = Encoding.Default.GetBytes(orgString);
                Char ngChar = (char)0x003F;
                Char convChar = (char)0x005F;
                for (int i = 0; i < tmp.Length; i++)
                {
                    if (!isMarkReserved && !isEnvironmentWordReserved && (tmp[i] == (byte)ngChar))
                    {
                        tmp[i] = (byte)convChar;
                    }
                    else if (!isCtrlWordReserved)
                    {
                        // Bytes 0x00–0x1F and 0x7F become '_'. This also catches a tab or newline
                        // that survived because isMarkReserved is true.
                        if ((tmp[i] >= (byte)0x00) && (tmp[i] <= (byte)0x1F) || (tmp[i] == (byte)0x7F))
                        {
                            tmp[i] = (byte)convChar;
                        }
                    }
                }

                orgString = Encoding.Default.GetString(tmp);
            }

            // Runs last and doubles each double quote, e.g. a"b becomes a""b. It only has an
            // effect when isMarkReserved is true, since otherwise the quotes were already turned
            // into underscores.
            if (isDoubleQuotationConvert)
            {
                orgString = orgString.Replace("\"", "\"\"");
            }

            return orgString;
        }


        /// <summary>
        /// Runs cmd through cmd.exe with no window and returns what it wrote to standard output.
        /// Standard error is read but not kept.
        /// </summary>
        public string RunCmd(string cmd)
        {
            //Create process
            System.Diagnostics.Process pProcess = new System.Diagnostics.Process();

            //strCommand is path and file name of command to run
            pProcess.StartInfo.FileName = "cmd.exe";

            //strCommandParameters are parameters to pass to program
            pProcess.StartInfo.Arguments = "/c" + cmd;


            pProcess.StartInfo.UseShellExecute = false;

            //Set output of program to be written to process output stream
            pProcess.StartInfo.RedirectStandardError = true;
            pProcess.StartInfo.RedirectStandardInput = true;
            pProcess.StartInfo.RedirectStandardOutput = true;
            pProcess.StartInfo.CreateNoWindow = true;

            //Start the process
            pProcess.Start();
            // Standard error is drained in the background, so a child writing a lot to it does not
            // stall while this thread waits on standard output.
            pProcess.BeginErrorReadLine();

            // ReadToEnd returns only once the child closes its output, which happens when it
            // exits.
            pProcess.StandardInput.WriteLine("exit");

            //Get program output
            return pProcess.StandardOutput.ReadToEnd();

        }


        /// <summary>
        /// Counts a string in single- and double-width units. Each UTF-16 code unit counts 1, plus
        /// 1 more when its high byte is non-zero, so U+0000–U+00FF count 1 and anything above
        /// counts 2. Example: "aあ" is 61 00 42 30 in little-endian bytes, giving 1 + 2 = 3. A
        /// surrogate pair counts 4.
        /// </summary>
        public int GetUnicodeStringByteCount(string stringValue)
        {
            byte[] unicodeArray = Encoding.Unicode.GetBytes(stringValue);
            int byteCount = 0;
            for (int j = 0; j < unicodeArray.Length; j++)
            {
                if (j % 2 == 0)
                {
                    byteCount++;
                }
                else if (unicodeArray[j] > 0)
                {
                    byteCount++;
                }
            }
            return byteCount;
        }

        /// <summary>
        /// Cuts stringValue to the shortest prefix whose count, measured as in
        /// GetUnicodeStringByteCount, reaches byteCount. Returns the whole string when the total
        /// stays below byteCount.
        /// </summary>
        public String GetUnicodeStringByByteCount(String stringValue, int byteCount)
        {
            Byte[] tmp;

            tmp = Encoding.Unicode.GetBytes(stringValue);
            int count = 0;
            for (int i = 0; i < tmp.Length; i++)
            {
                if ((i % 2) == 0)
                {
                    count++;
                }
                else if (tmp[i] > 0)
                {
                    count++;
                }
                if (count >= byteCount)
                {
                    // i/2 is the index of the character whose byte reached the limit, and that
                    // character is kept whole. Example: "あいう" with byteCount 3 reaches 3 at the
                    // low byte of い (i = 2), so "あい" is returned, which counts 4. A byteCount of 0
                    // or less returns the first character of a non-empty string.
                    return stringValue.Substring(0, (i / 2) + 1);
                }
            }

            return stringValue;
        }


        /// <summary>
        /// A null checkString throws once the predicate runs.
        /// </summary>
        public bool IsNGWordsUsed(String checkString)
        {
            if (this.arrayNGWord.FindIndex(ngStr => checkString.Contains(ngStr)) > -1)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns true when checkString changes on a round trip through the default ANSI code
        /// page, that is, when it holds a character that code page cannot represent.
        /// </summary>
        public bool IsEnvironmentWordUsed(String checkString)
        {
            Byte[] tmp = Encoding.Default.GetBytes(checkString);
            String env = Encoding.Default.GetString(tmp);
            if (checkString.Equals(env))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Reports whether the name is one of the device names listed below, ignoring case. Only
        /// the part before the first dot counts, with surrounding spaces trimmed. Example: " com3
        /// .txt" gives "com3" and true. A dot at position 0 leaves the string as it is, so ".con"
        /// gives false.
        /// </summary>
        public bool IsWindowsDeviceUsed(String checkString)
        {
            bool retval = false;

            checkString = checkString.Trim();

            int pos = checkString.IndexOf(".");
            if (pos > 0)
            {
                checkString = checkString.Substring(0, pos);
                checkString = checkString.TrimEnd(new char[] { ' ' });
            }

            string fileName = string.Empty;
            if (checkString.Equals("CON", StringComparison.InvariantCultureIgnoreCase)
                || checkString.Equals("PRN", StringComparison.InvariantCultureIgnoreCase)
                || checkString.Equals("AUX", StringComparison.InvariantCultureIgnoreCase)
                || checkString.Equals("CLOCK$", StringComparison.InvariantCultureIgnoreCase)
                || checkString.Equals("NUL$", StringComparison.InvariantCultureIgnoreCase)
                )
            {
                retval = true;
            }
            else
            {
                // Covers COM0 to COM9 and LPT0 to LPT9.
                for (int i = 0; i < 10; i++)
                {
                    fileName = string.Format("COM{0}", i);
                    if (checkString.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        retval = true;
                        break;
                    }
                    fileName = string.Format("LPT{0}", i);
                    if (checkString.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        retval = true;
                        break;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Turns one barcode type code into its display label, and several codes share a label.
        /// Codes not listed, such as BARCODE_TYPE_QRCODE or BARCODE_TYPE_PDF417, give an empty
        /// string.
        /// </summary>
        public string GetBarcodeTypeString(int barcodeType)
        {
            switch (barcodeType)
            {
                case Const.BARCODE_TYPE_I25:
                    return Const.BARCODE_TYPE_STRING_ITF;
                case Const.BARCODE_TYPE_CODE39:
                    return Const.BARCODE_TYPE_STRING_CODE39;
                case Const.BARCODE_TYPE_CODE128:
                case Const.BARCODE_TYPE_UCC_EAN128:
                    return Const.BARCODE_TYPE_STRING_CODE128_EAN128;
                case Const.BARCODE_TYPE_CODEBAR_NW7:
                    return Const.BARCODE_TYPE_STRING_CODABAR;
                case Const.BARCODE_TYPE_UPC_A:
                case Const.BARCODE_TYPE_EAN8:
                case Const.BARCODE_TYPE_UPC_E:
                case Const.BARCODE_TYPE_EAN13:
                    return Const.BARCODE_TYPE_STRING_UPC_EAN_JAN;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null list counts as not containing the item.
        /// </summary>
        public bool HasNameRuleItemInList(List<NameRuleItem> nameRuleItemList, ProfileSettings.NAME_RULE_ITEM ruleItem)
        {
            if (nameRuleItemList == null)
            {
                return false;
            }

            return nameRuleItemList.Exists(x => x.RuleItem == ruleItem);
        }


        /// <summary>
        /// Moves a folder tree. When Directory.Move fails for any reason, it rebuilds the tree
        /// under dstFolder file by file, then recurses into each subfolder. Each file is moved, or
        /// copied over the target when the move fails. This fallback never deletes srcFolder, and
        /// files that had to be copied stay in it. An error inside the fallback itself propagates.
        /// </summary>
        public void TryMoveFolder(string srcFolder, string dstFolder)
        {
            try
            {
                Directory.Move(srcFolder, dstFolder);
            }
            catch
            {
                if (!Directory.Exists(dstFolder))
                {
                    Directory.CreateDirectory(dstFolder);
                }

                string[] files = Directory.GetFiles(srcFolder);
                string dstFileName = string.Empty;
                foreach (var srcFileName in files)
                {
                    dstFileName = Path.Combine(dstFolder, Path.GetFileName(srcFileName));
                    try
                    {
                        File.Move(srcFileName, dstFileName);
                    }
                    catch
                    {
                        File.Copy(srcFileName, dstFileName, true);
                    }

                }
                string dstSubFolder;
                {
                    string[] directories = Directory.GetDirectories(srcFolder);
                    foreach (var srcSubFolder in directories)
                    {
                        dstSubFolder = Path.Combine(dstFolder, Path.GetFileName(srcSubFolder));
                        this.TryMoveFolder(srcSubFolder, dstSubFolder);
                    }
                }

            }
        }

        /// <summary>
        /// Moves all files of one page between folders. The image always moves; the thumbnail only
        /// for valid data with a thumbnail name. Both source-stream files move only when the page
        /// has a source stream with DoASCScan set. Each file goes through the name overload, so a
        /// missing one is skipped.
        /// </summary>
        public void Move(string srcFolder, string dstFolder, PageInfo pi)
        {
            // 表画像
            this.Move(srcFolder, dstFolder, pi.TempFileName);

            // 表サムネイル
            if ((!pi.IsInvalidData) && (!string.IsNullOrEmpty(pi.TempThumbnailFileName)))
            {
                this.Move(srcFolder, dstFolder, pi.TempThumbnailFileName);
            }

            // ASC機能有効ならば
            if ((pi.SourceStream != null) && (pi.SourceStream.DoASCScan))
            {
                // AS画像情報
                this.Move(srcFolder, dstFolder, pi.SourceStream.SourceStreamImg);

                // AS画像ファイル
                this.Move(srcFolder, dstFolder, pi.SourceStream.SourceStreamInfo);
            }
        }

        /// <summary>
        /// Keeps the same file name in the new folder. A missing source is skipped, and File.Move
        /// throws when the destination already exists.
        /// </summary>
        public void Move(string srcFolder, string dstFolder, string fileName)
        {
            string srcFilePath = Path.Combine(srcFolder, fileName);
            string dstFilePath = Path.Combine(dstFolder, fileName);

            if (File.Exists(srcFilePath))
            {
                File.Move(srcFilePath, dstFilePath);
            }
        }

        /// <summary>
        /// Deletes the file if present. Failures are swallowed unless doThrowEx is true, in which
        /// case the original exception is rethrown.
        /// </summary>
        public void DelFile(string dstFile, bool doThrowEx = false)
        {
            try
            {
                if (File.Exists(dstFile))
                {
                    File.Delete(dstFile);
                }
            }
            catch
            {
                if (doThrowEx)
                {
                    throw;
                }
                // 削除できなくてもエラーにはしない
            }
        }



        /// <summary>
        /// Builds a Rectangle from edges. Example: top 10, bottom 50, left 20, right 100 gives X
        /// 20, Y 10, width 80, height 40. No ordering is checked, so a bottom above the top gives a
        /// negative height.
        /// </summary>
        public Rectangle GetRectAngle(int top, int bottom, int left, int right)
        {
            Rectangle detectRange = new Rectangle(left, top, right - left, bottom - top);

            return detectRange;
        }

        /// <summary>
        /// Strips any trailing run of the characters A, E, e, i, d and j, in any order. For
        /// example, "XYZdiE" gives "XYZ" and "ABA" gives "AB". A null name throws.
        /// </summary>
        public string GetScannerShortName(string scannerName)
        {
            return scannerName.TrimEnd(new char[] { 'A', 'E', 'e', 'i', 'd', 'j' });
        }
        #endregion
    }
}
