/*
 * Static helpers shared across the program, in five groups. The first group rewrites output paths
 * between a placeholder or special-folder prefix and a real folder. The second makes a timestamp
 * string. The third grants the built-in Users group full control over files and whole folder
 * trees, for document profiles and job folders. The fourth deep-compares two object graphs by
 * reflection. The last group handles shortcut keys: it turns key-down events and typed key text
 * into WPF Key names, turns those names back into display text through Windows key-name lookup,
 * and classifies a key text against reserved keys and the lists held in PSCSettings. No instance
 * state is kept: every method is static and works only through its parameters and the class
 * constants.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Security.AccessControl;
using System.Security.Principal;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using System.Reflection;
using System.Collections;

namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities
{
    /// <summary>
    /// 共通ユーティリティーから抜き出したよく使う共通関数群。
    /// いろいろな場所で使われています。
    /// </summary>
    public partial class CommonFunc
    {
        /// <summary>
        /// ユーザーファイル(マイドキュメント/デスクトップ) の スキャン出力/出力用指定フォルダ対応：フォルダの取得
        /// </summary>
        /// <param name="strFolderPath">対象フォルダ名</param>
        /// <param name="strPath">保存先指定フォルダ名</param>
        /// <param name="InputID">指定フォルダID</param>
        /// <param name="m_OutputFolder">出力保存先フォルダ[ref]</param>
        /// <returns>「マイドキュメント」の検索：成功 or 失敗[private]</returns>
        private static bool IsFindUserOutputFolderName(string strFolderPath, string strPath, int InputID, ref string m_OutputFolder)
        {
            // Recognises a path that starts with the literal placeholder and replaces the
            // placeholder with the special folder for InputID; strPath is not read here. The
            // placeholder is 18 characters long, so "%ALL_USER_DOCUMENT\Scan" becomes the folder
            // plus "\Scan". "%ALL_USER_DOCUMENTS" fails, because the character after the
            // placeholder is neither a backslash nor NUL.
            String strFolderDefault = "%ALL_USER_DOCUMENT";
            int intLength = strFolderDefault.Length;

            try
            {
                // The length test runs first so that Substring never reads past the end.
                // String.Compare here is case-sensitive, so a lower-case placeholder does not
                // match.
                if (strFolderPath.Length >= intLength && (String.Compare(strFolderDefault, strFolderPath.Substring(0, intLength)) == 0))
                {
                    StringBuilder strbPath = new StringBuilder(200);
                    // The shell call writes the folder path for the CSIDL value in InputID into
                    // strbPath.
                    SHGetSpecialFolderPath(IntPtr.Zero, strbPath, InputID, false);

                    // The placeholder on its own maps to the folder itself, with no tail.
                    if (strFolderPath.Length == intLength)
                    {
                        m_OutputFolder = strbPath.ToString();
                        return true;
                    }
                    else if (strFolderPath.Substring(intLength, 1) == @"\" || strFolderPath.Substring(intLength, 1) == "\0")
                    {
                        // The remainder, starting with its separator, is appended unchanged, so
                        // "\Scan\Sub" keeps its whole subfolder tail.
                        m_OutputFolder = strbPath.ToString() + strFolderPath.Substring(intLength, strFolderPath.Length - intLength);
                        return true;
                    }
                }

                // Any other input is left to the caller: m_OutputFolder keeps its incoming value,
                // so callers must look at the return value.
                return false;
            }
            catch
            {
                // Any exception, for example from a null strFolderPath, is reported as a plain
                // false.
                return false;
            }
        }

        private static bool IsFindUserOutputFolderPath(string strFolderPath, string strPath, int InputID, ref string m_OutputFolder)
        {
            // Works in the opposite direction to the method above: if strFolderPath begins with
            // the resolved special folder F, that prefix is swapped for strPath. So "F\A\B" gives
            // strPath + "\A\B", and "F" alone gives strPath.
            String strUserFolder = string.Empty;
            int intLength = 0;
            try
            {
                StringBuilder strbPath = new StringBuilder(200);
                SHGetSpecialFolderPath(IntPtr.Zero, strbPath, InputID, false);

                strUserFolder = strbPath.ToString();
                intLength = strUserFolder.Length;

                // Requiring a backslash or NUL right after the prefix stops a sibling such as
                // "F2\x" from being taken as a child of F.
                if (strFolderPath.Length >= intLength && (String.Compare(strUserFolder, strFolderPath.Substring(0, intLength)) == 0))
                {
                    if (strFolderPath.Length == intLength)
                    {
                        m_OutputFolder = strPath;
                        return true;
                    }
                    else if (strFolderPath.Substring(intLength, 1) == @"\" || strFolderPath.Substring(intLength, 1) == "\0")
                    {
                        m_OutputFolder = strPath + strFolderPath.Substring(intLength, strFolderPath.Length - intLength);
                        return true;
                    }
                }

                // On false, m_OutputFolder is not touched.
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 年月日時分秒が得られる文字列を取得する。
        /// 年は西暦の四桁が入る
        /// </summary>
        /// <returns>yyyyMMddHHmmss形式の文字列</returns>
        public static string getNowTime14Str()
        {
            string returnStr = string.Empty;
            // A fixed en-US culture keeps the Gregorian calendar and plain digits, so a thread
            // culture with another calendar cannot change the year or the layout.
            string defaultCultureInfo = "en-US";

            try
            {
                DateTime nowDateTime = DateTime.Now;
                // The result is local time in 14 characters: a four-digit year, then two digits
                // each for month, day, 24-hour hour, minute and second.
                returnStr = nowDateTime.ToString("yyyyMMddHHmmss", new System.Globalization.CultureInfo(defaultCultureInfo));
            }
            catch (Exception)
            {
                // 上記が失敗したらむりくりつくる
                DateTime dateTimeNow = DateTime.Now;
                // The fallback builds the same layout from the numeric year plus the rest
                // formatted in the current culture.
                returnStr = dateTimeNow.Year.ToString() + DateTime.Now.ToString("MMddHHmmss");
            }
            return returnStr;
        }

        /// <summary>
        /// ファイル（フォルダ）にアクセス権限を設定する。
        /// </summary>
        /// <param name="filePath">ファイル、フォルダのパス。</param>
        /// <remarks>DLL</remarks>
        public static void SetFileAccount(string filePath)
        {
            try
            {
                // Null, empty and nonexistent paths do nothing and are not logged.
                if (!String.IsNullOrEmpty(filePath))
                {
                    if (File.Exists(filePath))
                    {
                        FileInfo fileInfo = new FileInfo(filePath);
                        FileSecurity fileSecurity = fileInfo.GetAccessControl();

                        // Adds an Allow rule for FullControl to the built-in Users group,
                        // identified by SID so that it also works where the group has a localised
                        // name. No inheritance flags are given, because a file has no children.
                        fileSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
                        // Changing fileSecurity alone has no effect on disk; the new access list
                        // only takes effect when SetAccessControl writes it back.
                        fileInfo.SetAccessControl(fileSecurity);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures, for example when the process may not change permissions, are logged
                // and not rethrown, so the caller carries on.
                LoggerPSC.Default.Error(String.Format("Failed to SetFileAccount.Error:{0}", ex.Message));
            }
        }

        /// <summary>
        /// フォルダにアクセス権限を設定する。
        /// </summary>
        /// <param name="dir">フォルダのパス。</param>
        /// <remarks>DLL</remarks>
        public static void SetDirAccount(string dir)
        {
            try
            {
                if (!String.IsNullOrEmpty(dir))
                {
                    // Missing folders are skipped without any log entry.
                    if (Directory.Exists(dir))
                    {
                        DirectoryInfo fileInfo = new DirectoryInfo(dir);
                        DirectorySecurity fileSecurity = fileInfo.GetAccessControl();

                        // ContainerInherit plus ObjectInherit with PropagationFlags.None applies
                        // the rule to the folder itself and lets subfolders and files created
                        // inside it later inherit it.
                        fileSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                                                                    FileSystemRights.FullControl,
                                                                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, 
                                                                    PropagationFlags.None,
                                                                    AccessControlType.Allow));

                        // As for files, the rule only takes effect once it is written back to the
                        // folder.
                        fileInfo.SetAccessControl(fileSecurity);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed in the same way as in SetFileAccount.
                LoggerPSC.Default.Error(String.Format("Failed to SetDirAccount.Error:{0}", ex.Message));
            }
        }
        
        /// <summary>
        /// 文書のアクセス権を設置
        /// </summary>
        /// <param name="folder">文書保存フォルダ</param>
        /// <param name="documentProfileName">文書名</param>
        public static void SetDocumentProfileAccount(string folder, string documentProfileName)
        {
            // Only the base name of documentProfileName is used. For example, "Invoice.dpf" gives
            // folder\Invoice.xml, folder\Invoice.png and folder\Invoice.ini, plus the folder
            // folder\Invoice, whose whole tree is processed.
            string docNoExtStr = Path.GetFileNameWithoutExtension(documentProfileName);
            List<string> lstfilesStr = new List<string>();
            List<string> lstfoldersStr = new List<string>();

            //文书Xml
            string docXMLStr = Path.Combine(folder, docNoExtStr + ".xml");
            //文书图片
            string docImgStr = Path.Combine(folder, docNoExtStr + ".png");
            //文书INI
            string docIniStr = Path.Combine(folder, docNoExtStr + ".ini");
            // SetFileAccount skips missing files, so listing all three files does no harm when
            // some of them are absent.
            lstfilesStr.Add(docXMLStr);
            lstfilesStr.Add(docImgStr);
            lstfilesStr.Add(docIniStr);

            //文书图片フォルイダ
            string docImgPPathStr = Path.Combine(folder, docNoExtStr);
            // The folder with the same base name is walked recursively by SetAccount.
            lstfoldersStr.Add(docImgPPathStr);

            //ファイル権限を与え
            SetAccount(lstfilesStr.ToArray(), lstfoldersStr.ToArray());
        }

        /// <summary>
        /// 業務のアクセス権を設置
        /// </summary>
        /// <param name="workFolder">出力先設定</param>
        /// <param name="jobId">業務ID</param>
        /// <param name="backupNo">当前的备份编号</param>
        /// <remarks>jobIdはフォルダー名</remarks>
        public static void SetJobAccount(string workFolder, string jobId, string backupNo)
        {
            //jobIdフォルダ
            string jobIdFolderStr = Path.Combine(workFolder, jobId);
            //$$$ScandAllPRO$$$フォルダの下に、当前的备份编号文件夹：用于保存图像和INFO
            string backupFolderStr = Path.Combine(workFolder, "Temp", DEFAULT_DIRECTORYNAME, backupNo);
            //ファイル権限を与え
            SetAccount(null, new string[] {jobIdFolderStr, backupFolderStr});
        }

        /// <summary>
        /// AccountをSetする
        /// </summary>
        /// <param name="fileNameLst">ファイル配列</param>
        /// <param name="dirLst">フォルダ配列</param>
        /// <remarks>フォルダ、ファイル権限を与える</remarks>
        private static void SetAccount(string[] fileNameLst, string[] dirLst)
        {
            //ファイルのことを処理する
            if (fileNameLst != null)
            {
                // Each file goes through SetFileAccount, which logs and swallows its own errors.
                foreach (string fileName in fileNameLst)
                {
                    SetFileAccount(fileName);
                }
            }
            //フォルダのことを処理する
            if (dirLst != null)
            {
                // The walk is depth-first. Each folder gets its own rule first, then its files,
                // then each subfolder through this same method.
                foreach (string dirPath in dirLst)
                {
                    // Folders that don't exist are skipped without a log entry.
                    if (Directory.Exists(dirPath))
                    {
                        SetDirAccount(dirPath);
                        // Exceptions thrown while listing a folder's contents are not caught here
                        // and reach the caller.
                        string[] subFilePathLst = Directory.GetFiles(dirPath);
                        string[] subFolderPathLst = Directory.GetDirectories(dirPath);
                        // Existing children get an explicit rule of their own on top of the one
                        // they inherit from the folder's new rule.
                        SetAccount(subFilePathLst, subFolderPathLst);
                    }
                }
            }
        }

        /// <summary>
        /// ディレクトリのAccessが設定される
        /// </summary>
        /// <param name="dirSec">ディレクトリ</param>
        /// <param name="targetAccount">ターゲットAccount</param>
        /// <param name="targetRights">ターゲットFileSystemRights</param>
        /// <returns>設定結果</returns>
        /// <remarks>変数が含まれているかを</remarks>
        private static bool HasAccess(DirectorySecurity dirSec, string targetAccount, FileSystemRights targetRights)
        {
            // Returns true only when the first rule whose identity contains targetAccount carries
            // every bit in targetRights.
            bool hasAccess = false;
            if (dirSec != null)
            {
                // The two trues bring in both explicit and inherited rules. Translating identities
                // to NTAccount gives names such as "BUILTIN\Users", which a targetAccount of
                // "Users" matches.
                AuthorizationRuleCollection rules = dirSec.GetAccessRules(true, true, typeof(NTAccount));
                foreach (FileSystemAccessRule rule in rules)
                {
                    string identity = rule.IdentityReference.Value;
                    // Contains is ordinal and case-sensitive, and a part of a name also matches,
                    // so "User" matches "BUILTIN\Users".
                    if (identity.Contains(targetAccount))
                    {
                        FileSystemRights rights = rule.FileSystemRights;
                        // HasFlag needs every bit of targetRights, so a rule granting only
                        // ReadData fails a request for ReadData | WriteData.
                        if (!rights.HasFlag(targetRights))
                        {
                            // The loop ends at the first matching identity either way, so later
                            // rules for the same account are never looked at.
                            break;
                        }
                        else
                        {
                            hasAccess = true;
                            break;
                        }
                    }
                }
            }
            // A null dirSec, or no rule for the account, gives false.
            return hasAccess;
        }

        /// <summary>
        /// 数字以外の文字を小数点「.」に変換
        /// </summary>
        /// <param name="strDoubleString"></param>
        /// <returns></returns>
        public static string ConvertToStandardDoubleForm(string strDoubleString)
        {
            // Every character that is neither a char.IsDigit digit nor '.' becomes '.', so "3,14"
            // gives "3.14".
            string newDoubleString = strDoubleString;

            foreach (char cChar in strDoubleString)
            {
                if (!char.IsDigit(cChar) && !cChar.Equals('.'))
                {
                    // Replace changes every occurrence of the character at once; when the loop
                    // reaches the same character again there is nothing left to change.
                    newDoubleString = newDoubleString.Replace(cChar, '.');
                }
            }
            return newDoubleString;
        }


        /// <summary>
        /// 二つオブジェクトの比較、ディープ比較
        /// </summary>
        public static bool DeepValueCompare(object srcobj, object compareToObj)
        {
            //二つがnullの場合
            if (srcobj == null && compareToObj == null)
            {
                // Two nulls are equal; exactly one null is unequal.
                return true;
            }
            else if (srcobj == null || compareToObj == null)
            {
                return false;
            }


            // The runtime types must match exactly, so an instance of a derived class is never
            // equal to a base-class instance holding the same data.
            Type type = srcobj.GetType();
            Type otherType = compareToObj.GetType();

            //型が違うの場合
            if (type != otherType)
            {
                return false;
            }
            else if (type.IsValueType)
            {
                //値型の場合
                if (srcobj.Equals(compareToObj))
                {
                    // Boxed value types are compared with Equals, so a struct uses its own Equals
                    // or the default field-by-field one.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (type.IsArray)
            {
                //配列の場合
                return DeepValueCompareArray((Array)srcobj, (Array)compareToObj);
            }
            else if (type.IsGenericType || type.FullName == "System.Collections.Hashtable")
            {
                //ジェネリック型の場合
                return DeepValueCompareGenericType(srcobj, compareToObj);

            }
            else if (srcobj is IComparable)
            {
                //デフォルトの比較はtrue or false
                if ((srcobj as IComparable).CompareTo(compareToObj) != 0)
                {
                    // Reference types that implement IComparable, such as string, are equal when
                    // CompareTo returns 0; their fields are not inspected.
                    return false;
                }
                return true;
            }

            // DeclaredOnly limits the walk to members declared on the runtime type itself, so
            // fields and properties inherited from a base class are not compared.
            BindingFlags bindingFlags = BindingFlags.DeclaredOnly
                | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            // GetMembers also returns methods, constructors, events and nested types; only fields
            // and properties are compared below. Because NonPublic is included, private fields are
            // compared alongside public properties.
            MemberInfo[] memberInfos = type.GetMembers(bindingFlags);

            foreach (MemberInfo memberInfo in memberInfos)
            {
                //比較対象外のメンバーはチェックしない
                if (memberInfo.Name.IndexOf("m_strIndexAutomaticallyFileName") >= 0
                    || memberInfo.Name.IndexOf("m_dtModifyTime") >= 0)
                {
                    // Any member whose name contains either text is ignored, so two objects that
                    // differ only there compare equal.
                    continue;
                }
                //フィールドの場合
                if (memberInfo.MemberType == MemberTypes.Field)
                {
                    FieldInfo fieldInfo = (FieldInfo)memberInfo;
                    // Field values are compared recursively under the same rules, so nested
                    // objects, arrays, lists and dictionaries are compared all the way down.
                    if (!DeepValueCompare(fieldInfo.GetValue(srcobj), fieldInfo.GetValue(compareToObj)))
                    {
                        return false;
                    }
                }
                else if (memberInfo.MemberType == MemberTypes.Property)
                {
                    //プロパティの場合
                    PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                    // Property getters run on both objects and their results are compared
                    // recursively.
                    if (!DeepValueCompare(propertyInfo.GetValue(srcobj, null), propertyInfo.GetValue(compareToObj, null)))
                    {
                        return false;
                    }
                }

            }
            // Reaching here means no compared member differed. A type with no comparable members
            // treats any two of its instances as equal.
            return true;

        }

        /// <summary>
        /// 二つ配列の比較、ディープ比較
        /// </summary>
        private static bool DeepValueCompareArray(Array srcArray, Array comparedArray)
        {
            //数が違うの場合、FALSE
            if (srcArray.Length != comparedArray.Length)
            {
                // Arrays of different lengths are unequal; otherwise elements are compared by
                // position.
                return false;
            }

            for (int index = 0; index < srcArray.Length; index++)
            {
                // Each pair of elements is compared recursively, using the one-index GetValue.
                if (!DeepValueCompare(srcArray.GetValue(index), comparedArray.GetValue(index)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 二つジェネリック型の比較、ディープ比較
        /// </summary>
        private static bool DeepValueCompareGenericType(object src, object compared)
        {
            //try動的キャスティング失敗したら、nullが戻る
            try
            {
                // "as" gives null for anything that is not a list, so reading Count throws and the
                // catch moves on to the dictionary attempt.
                IList srcObj = src as IList;
                IList comparedObj = compared as IList;
                // Lists are compared by count and then by position, so the same items in another
                // order are unequal.
                if (srcObj.Count != comparedObj.Count)
                {
                    return false;
                }
                for (int i = 0; i < srcObj.Count; i++)
                {
                    if (!DeepValueCompare(srcObj[i], comparedObj[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {

            }

            try
            {
                // Hashtable and generic dictionaries arrive here, because neither implements
                // IList.
                IDictionary srcObj = src as IDictionary;
                IDictionary comparedObj = compared as IDictionary;
                if (srcObj.Count != comparedObj.Count)
                {
                    return false;
                }
                // Each key of src is looked up in compared through the non-generic indexer. A key
                // missing from compared reads as null there, so it only matches a null value.
                foreach (object key in srcObj.Keys)
                {
                    if (!DeepValueCompare(comparedObj[key], srcObj[key]))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {

            }
            // Generic types that are neither lists nor dictionaries, such as HashSet<T>, fail both
            // attempts and are reported as unequal.
            return false;
        }

        /// <summary>
        /// キーコードからキー名称(文字列)に変換する
        /// </summary>
        /// <param name="SetString">キー名称に変換するキーコード</param>
        /// <returns>キー名称</returns>
        public static string StringToHotKey(string SetString)
        {
            // Converts space-separated key text made of typed characters into WPF Key enum names,
            // one token at a time. For example, "Ctrl + 1" becomes "Ctrl + D1" and "Num5" becomes
            // "NumPad5".
            StringBuilder setStr = new StringBuilder();
            string changestr = "";

            // 短縮キーを取得する
            string[] hotkeys = SetString.Split(' ');

            // Only single spaces separate tokens. "+" and modifier names fall through to the
            // default and pass through unchanged.
            foreach (string key in hotkeys)
            {
                // Reset for each token so that a mapping cannot carry over to the next one.
                changestr = "";

                // 記号 [
                if (key == "[")
                {
                    changestr = "OemOpenBrackets";

                }
                // 記号 '
                else if (key == "'")
                {
                    changestr = "OemQuotes";
                }

                // 記号変換チェック
                switch (key)
                {
                    // 「0」
                    case "0":
                        // The digits map to D0 to D9, the top-row keys, not the number pad.
                        changestr = "D0";
                        break;

                    // 「1」
                    case "1":
                        changestr = "D1";
                        break;

                    // 「2」
                    case "2":
                        changestr = "D2";
                        break;

                    // 「3」
                    case "3":
                        changestr = "D3";
                        break;

                    // 「4」
                    case "4":
                        changestr = "D4";
                        break;

                    // 「5」
                    case "5":
                        changestr = "D5";
                        break;

                    // 「6」
                    case "6":
                        changestr = "D6";
                        break;

                    // 「7」
                    case "7":
                        changestr = "D7";
                        break;

                    // 「8」
                    case "8":
                        changestr = "D8";
                        break;

                    // 「9」
                    case "9":
                        changestr = "D9";
                        break;

                    // 「;」
                    case ";":
                        // Punctuation maps to the Key enum's Oem names, whose physical position
                        // depends on the keyboard layout.
                        changestr = "Oem1";
                        break;

                    // 「`」
                    case "`":
                        changestr = "Oem3";
                        break;

                    // 「[」
                    case "[":
                        changestr = "Oem4";
                        break;

                    // 「\」
                    case "\\":
                        changestr = "Oem5";
                        break;

                    // 「]」
                    case "]":
                        changestr = "Oem6";
                        break;

                    // 「'」
                    case "'":
                        changestr = "Oem7";
                        break;

                    // 「-」
                    case "-":
                        // "-", "=" and PageDown map to class constants rather than to literal
                        // names.
                        changestr = SHORTCUT_SMALLER;
                        break;

                    // 「=」
                    case "=":
                        changestr = SHORTCUT_LARGER;
                        break;

                    // 「,」
                    case ",":
                        changestr = "OemComma";
                        break;

                    // 「.」
                    case ".":
                        changestr = "OemPeriod";
                        break;

                    // 「/」
                    case "/":
                        changestr = "OemQuestion";
                        break;

                    // 「Page Down」
                    case "PageDown":
                        changestr = SHORTCUT_PAGEDOWN;
                        break;

                    // 「Num /」
                    case "Num/":
                        // Tokens with a "Num" prefix map to the number-pad Key names; NumDel maps
                        // to Decimal.
                        changestr = "Divide";
                        break;

                    // 「Num *」
                    case "Num*":
                        changestr = "Multiply";
                        break;

                    // 「Num -」
                    case "Num-":
                        changestr = "Subtract";
                        break;

                    // 「Num +」
                    case "Num+":
                        changestr = "Add";
                        break;
                        
                    // 「Num 0」
                    case "Num0":
                        changestr = "NumPad0";
                        break;
                    
                    // 「Num 1」
                    case "Num1":
                        changestr = "NumPad1";
                        break;

                    // 「Num 2」
                    case "Num2":
                        changestr = "NumPad2";
                        break;

                    // 「Num 3」
                    case "Num3":
                        changestr = "NumPad3";
                        break;

                    // 「Num 4」
                    case "Num4":
                        changestr = "NumPad4";
                        break;

                    // 「Num 5」
                    case "Num5":
                        changestr = "NumPad5";
                        break;

                    // 「Num 6」
                    case "Num6":
                        changestr = "NumPad6";
                        break;

                    // 「Num 7」
                    case "Num7":
                        changestr = "NumPad7";
                        break;

                    // 「Num 8」
                    case "Num8":
                        changestr = "NumPad8";
                        break;

                    // 「Num 9」
                    case "Num9":
                        changestr = "NumPad9";
                        break;

                    // 「Num Del」
                    case "NumDel":
                        changestr = "Decimal";
                        break;

                    // 「Caps Lock」
                    case "CapsLock":
                        // Capital and Scroll are the Key names for Caps Lock and Scroll Lock.
                        changestr = "Capital";
                        break;

                    // 「Scroll Lock」
                    case "ScrollLock":
                        changestr = "Scroll";
                        break;

                    // 上記以外
                    default :
                        // Anything not listed, such as letters, function keys or names already in
                        // Key form like "D1", is kept as it is.
                        changestr = key;
                        break;

                }

                // A space goes before every token except while the builder is still empty. An
                // empty first token leaves it empty, so the next token is added without a leading
                // space.
                if (String.IsNullOrEmpty(setStr.ToString()))
                {
                    setStr.Append(changestr);
                }
                else
                {
                    setStr.Append(" " + changestr);
                }
            }

            // The result can be fed to HotKeyToShowString, which parses each token back with
            // Enum.Parse.
            return setStr.ToString();
        }


        /// <summary>
        /// キー名称をコンボボックス表示用に変換する
        /// </summary>
        /// <param name="SetString">表示用に変換するキー名称</param>
        /// <param name="noneString">未設定を表す文字列</param>
        /// <returns>コンボボックス表示用のキー名称</returns>
        public static string HotKeyToShowString(string SetString, string noneString)
        {
            // 16, 17 and 18 are the Windows virtual-key codes for Shift, Control and Alt. They are
            // used directly because "Ctrl", "Alt" and "Shift" are not Key enum names and would
            // fail Enum.Parse.
            int VK_SHIFT = 16;
            int VK_CONTROL = 17;
            int VK_MENU = 18;

            string strKey = "";
            string strSetStr = "";
            string[] hotkeys = SetString.Split(' ');
            Key key = Key.None;

            // buff receives each key's display name; 260 matches the size passed to
            // GetKeyNameTextW below.
            StringBuilder buff = new StringBuilder(260);

            // Blank input, the E_SHORTCUT_NONE marker or noneString itself all return noneString
            // straight away.
            if (String.IsNullOrEmpty(SetString.Trim()) || SetString.Equals(E_SHORTCUT_NONE) || SetString.Equals(noneString))
            {
                return noneString;
            }

            foreach (string szKey in hotkeys)
            {
                // Blank tokens and noneString skip the lookup and are echoed raw below.
                if (!String.IsNullOrEmpty(szKey.Trim()) && !szKey.Equals(noneString))
                {
                    try
                    {
                        // "+" is not a key name; leaving buff empty makes it pass through
                        // unchanged.
                        if (szKey != "+")
                        {
                            int virtualKey = 0;

                            //　「Alt」を判断する場合
                            if (szKey == "Alt")
                            {
                                //　Altの定義
                                virtualKey = VK_MENU;
                            }
                            else
                                //　「Ctrl」を判断する場合
                                if (szKey == "Ctrl")
                                {
                                    //　Controlの定義
                                    virtualKey = VK_CONTROL;
                                }
                                else
                                    //　「Shift」を判断する場合
                                    if (szKey == "Shift")
                                    {
                                        //　Shiftの定義
                                        virtualKey = VK_SHIFT;
                                    }
                                    else
                                    {
                                        //　キー文字列から、キー情報(Key)に変更する
                                        key = (Key)Enum.Parse(typeof(Key), szKey);

                                        //　キー情報(Key)から、キー情報(int)の情報に変更する
                                        virtualKey = KeyInterop.VirtualKeyFromKey(key);
                                    }

                            //キー文字列の初期化
                            uint lParam = 0;

                            // lParam copies the layout of a key-message lParam: MapVirtualKeyW
                            // with map type 0 turns the virtual key into a scan code, and the
                            // shift by 16 places it in bits 16 to 23.
                            switch (szKey)
                            {
                                case "Insert":
                                case "Home":
                                case SHORTCUT_PAGEUP:
                                case "Delete":
                                case "End":
                                case SHORTCUT_PAGEDOWN:
                                case "Up":
                                case "Down":
                                case "Left":
                                case "Right":
                                case "NumLock":
                                    // 0x100 shifted left by 16 sets bit 24, the extended-key flag.
                                    // This makes Insert, Home, the arrow keys and similar keys
                                    // resolve to the dedicated keys' names instead of the
                                    // number-pad keys that share their scan codes.
                                    lParam = (MapVirtualKeyW((uint)virtualKey, 0) | 0x00000100) << 16;
                                    break;
                                default:
                                    lParam = MapVirtualKeyW((uint)virtualKey, 0) << 16;
                                    break;
                            }
                            // GetKeyNameTextW writes the name the current keyboard layout gives
                            // the key, so "D1" shows as that layout's label for the top-row 1 key.
                            GetKeyNameTextW(lParam, buff, 260);
                        }
                    }
                    catch (Exception)
                    {
                        //　想定外の例外が発生した場合
                    }
                }

                // An unknown token makes Enum.Parse throw. The empty catch leaves buff empty, so
                // the raw token is shown instead of a name.
                if (buff.ToString() != "")
                {
                    strKey = buff.ToString();
                }
                else
                {
                    strKey = szKey;
                }
                // Clearing buff every round stops the previous key's name from being reused for a
                // token that produced no name.
                buff.Remove(0, buff.Length);

                //　キー文字列の連結
                if (strSetStr == "")
                {
                    //キー文字列を初期化
                    strSetStr = strKey;
                }
                else
                {
                    //キー値の連結
                    strSetStr = strSetStr + " " + strKey;
                }
            }

            //キーコードを戻す
            return strSetStr;
        }

        /// <summary>
        /// 押し下げのキーボードショートカットがき伝わるの時、処理
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        /// <param name="strShortcutKey">短縮キー [ref]</param>
        /// <param name="bIsSetShortcutKey">ショートカットキーを追加できる判断 [ref]</param>
        /// <param name="bCtrlPressed">Ctrl 証拠 [ref]</param>
        /// <param name="isModifierKeyPressed">修飾キーが押下されたかどうか [ref]</param>
        public static void CheckShortcut_KeyDown(KeyEventArgs e, ref string strShortcutKey, ref bool bIsSetShortcutKey, ref bool bCtrlPressed, ref bool isModifierKeyPressed)
        {
            // Cキー
            if (e.Key == Key.C)
            {
                // Key C, even with modifiers held, only clears strShortcutKey; the ref flags keep
                // their earlier values.
                strShortcutKey = String.Empty;
            }
            else
            {

              // The text is built in a fixed order: Ctrl, Shift and Alt text from the SHORTCUT_*
              // constants, then the main key.
              string strKey = String.Empty;

              bool altPressed = false;
              bool shiftPressed = false;
              bool ctrlPressed = false;

              //CTRLキーが押下に検知した場合 
              if ((e.KeyboardDevice.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
              {
                  // ショートカットキーを作成しない
                  bIsSetShortcutKey = false;
                  // bCtrlPressed is only ever set to true here and never cleared, so the caller
                  // must reset it between captures.
                  bCtrlPressed = true;
                  ctrlPressed = true;

                  // Ctrlキー処理
                  strKey += SHORTCUT_CTRL;
              }

              //SHIFTキーが押下に判断した場合
              if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
              {
                  // ショートカットキーを作成しない
                  bIsSetShortcutKey = false;
                  shiftPressed = true;

                  // Shiftキー処理
                  strKey += SHORTCUT_SHIFT;
              }

              //altキーが押下に判断した場合
              if ((e.KeyboardDevice.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
              {
                  // ショートカットキーを作成しない
                  bIsSetShortcutKey = false;
                  altPressed = true;

                  // Altキー処理
                  strKey += SHORTCUT_ALT;
              }

              // Any of the three modifiers leads into the combination branch. For example,
              // pressing Ctrl alone gives only the Ctrl text with bIsSetShortcutKey false, and
              // Ctrl+A then adds "A" and sets it to true.
              isModifierKeyPressed = (bool)(altPressed || ctrlPressed || shiftPressed);

              //ショートカットキーを作成する場合
              if (isModifierKeyPressed)
              {
                  //以下のキーはキー表記に含めない
                  if (e.Key != Key.ImeProcessed
                        && e.Key != Key.System
                        && e.Key != Key.LeftAlt
                        && e.Key != Key.LeftCtrl
                        && e.Key != Key.LeftShift
                        && e.Key != Key.RightAlt
                        && e.Key != Key.RightCtrl
                        && e.Key != Key.RightShift
                        && e.Key != Key.LWin
                        && e.Key != Key.RWin
                        && e.Key != Key.Apps
                        && e.Key != Key.Scroll
                        && e.Key != Key.Pause
                        && e.Key != Key.Cancel
                        && e.Key != Key.Capital
                        && e.Key != Key.Capital
                        && e.Key != Key.Space
                        && e.Key != Key.Back
                        && e.Key != Key.Escape
                        && e.Key != Key.Left
                        && e.Key != Key.Up
                        && e.Key != Key.Right
                        && e.Key != Key.Down
                        && e.Key != Key.NumLock
                        && e.Key != Key.NumPad0
                        && e.Key != Key.NumPad1
                        && e.Key != Key.NumPad2
                        && e.Key != Key.NumPad3
                        && e.Key != Key.NumPad4
                        && e.Key != Key.NumPad5
                        && e.Key != Key.NumPad6
                        && e.Key != Key.NumPad7
                        && e.Key != Key.NumPad8
                        && e.Key != Key.NumPad9
                        && e.Key != Key.Divide
                        && e.Key != Key.Multiply
                        && e.Key != Key.Subtract
                        && e.Key != Key.Add
                        && e.Key != Key.Clear
                        && e.Key != Key.Home
                        && e.Key != Key.End
                        && e.Key != Key.Insert
                        && e.Key != Key.OemAttn    // 半角/全角キー
                        && e.Key != Key.KanaMode   //無変換キー
                        && e.Key != Key.OemFinish  //英数キー
                        && e.Key != Key.Zoom       //変換キー
                        && e.Key != Key.Play       //ひらがなキー
                        && e.Key != Key.Decimal
                        && e.Key != Key.OemCopy)  //インテージダブルバイトCapital(英数)
                  {
                      //Ctrl + Enter, Alt + Enter, Shift + Enterは無効で、Tabを無効する
                      if (e.Key == Key.Return)
                      {
                          //Altキーが押下検知ない場合
                          if ((!altPressed && ctrlPressed != false && !shiftPressed ) || (!altPressed && !ctrlPressed && shiftPressed != false))
                          {
                              // Enter is accepted only with Ctrl alone or Shift alone.
                              // Ctrl+Shift+Enter or any Alt form leaves bIsSetShortcutKey false,
                              // with only the modifier text in strKey.
                              bIsSetShortcutKey = true;       // ショートカットキーを作成しない
                              strKey += SHORTCUT_ENTER; // Enterキー処理
                          }
                      }
                      else if (e.Key == Key.Delete || e.Key == Key.Prior || e.Key == Key.Next)
                      {
                          // Altキーが押下に判断する場合
                          if (altPressed == false)
                          {
                              // Ctrlキーが押下に判断した場合
                              if (ctrlPressed != false)
                              {
                                  // Shiftキーが押下に判断しない場合
                                  if (shiftPressed == false)
                                  {
                                      // Delete, Prior (Page Up) and Next (Page Down) are accepted
                                      // only with Ctrl alone.
                                      bIsSetShortcutKey = true;       // ショートカットキーを作成しない
                                      strKey += e.Key.ToString();     // キー処理
                                  }
                              }
                          }
                      }
                      else if (e.Key == Key.Tab)
                      {
                          //Altキーが押下検知ない場合
                          if ((!altPressed && ctrlPressed != false && !shiftPressed ) || (!altPressed && !ctrlPressed && shiftPressed != false))
                          {
                              // Tab follows the same rule as Enter: Ctrl alone or Shift alone.
                              bIsSetShortcutKey = true;       // ショートカットキーを作成しない
                              strKey += e.Key.ToString();     // キー処理
                          }
                      }
                      else
                      {
                          // ショートカットキーを作成する
                          bIsSetShortcutKey = true;

                          // キー処理
                          strKey += e.Key.ToString();
                      }
                  }

                  // System
                  if (e.Key == Key.System)
                  {
                      // When Alt is held, WPF reports Key.System and puts the real key in
                      // SystemKey, so the main key is read from there. This list drops modifier,
                      // navigation, number-pad and IME keys.
                      if (e.SystemKey != Key.LeftAlt
                            && e.SystemKey != Key.RightAlt
                            && e.SystemKey != Key.LeftCtrl
                            && e.SystemKey != Key.RightCtrl
                            && e.SystemKey != Key.LeftShift
                            && e.SystemKey != Key.RightShift
                            && e.SystemKey != Key.LWin
                            && e.SystemKey != Key.RWin
                            && e.SystemKey != Key.Space
                            && e.SystemKey != Key.Apps
                            && e.SystemKey != Key.Scroll
                            && e.SystemKey != Key.NumLock
                            && e.SystemKey != Key.Insert
                            && e.SystemKey != Key.Delete
                            && e.SystemKey != Key.Home
                            && e.SystemKey != Key.End
                            && e.SystemKey != Key.Prior
                            && e.SystemKey != Key.Next
                            && e.SystemKey != Key.Return
                            && e.SystemKey != Key.Capital
                            && e.SystemKey != Key.Pause
                            && e.SystemKey != Key.Right
                            && e.SystemKey != Key.Left
                            && e.SystemKey != Key.Up
                            && e.SystemKey != Key.Down
                            && e.SystemKey != Key.Back
                            && e.SystemKey != Key.Snapshot
                            && e.SystemKey != Key.Divide
                            && e.SystemKey != Key.Add
                            && e.SystemKey != Key.Multiply
                            && e.SystemKey != Key.Subtract
                            && e.SystemKey != Key.Clear
                            && e.SystemKey != Key.NumPad0
                            && e.SystemKey != Key.NumPad1
                            && e.SystemKey != Key.NumPad2
                            && e.SystemKey != Key.NumPad3
                            && e.SystemKey != Key.NumPad4
                            && e.SystemKey != Key.NumPad5
                            && e.SystemKey != Key.NumPad6
                            && e.SystemKey != Key.NumPad7
                            && e.SystemKey != Key.NumPad8
                            && e.SystemKey != Key.NumPad9
                            && e.SystemKey != Key.Decimal
                            && e.SystemKey != Key.OemFinish // 英数キー
                            && e.SystemKey != Key.Capital    // 半角/全角キー
                            && e.SystemKey != Key.OemAttn    // 無変換キー
                            && e.SystemKey != Key.Zoom       // 変換キー
                            && e.SystemKey != Key.Play       // ひらがなキー
                            )
                      {
                          // ショートカットキーを作成する
                          bIsSetShortcutKey = true;
                          // Key.System is in the first exclusion list, so this is the only place
                          // an Alt combination gets its key text.
                          strKey += e.SystemKey.ToString();

                      }
                  }

                  // インテージダブルバイト以外を考慮(半角/全角CapitalをStopしたから)
                  if (e.Key == Key.ImeProcessed && e.ImeProcessedKey != Key.OemCopy && e.ImeProcessedKey != Key.Capital)
                  {
                      // ショートカットキーを作成する
                      bIsSetShortcutKey = true;
                      // Keys taken by the IME arrive as ImeProcessed, with the real key in
                      // ImeProcessedKey; OemCopy and Capital are left out.
                      strKey += e.ImeProcessedKey.ToString();
                  }
              }
              else
              {
                  //以下のキーはキー表記に含めない
                  if (e.Key == Key.LWin
                        || e.Key == Key.RWin
                        || e.Key == Key.Apps
                        || e.Key == Key.Scroll
                        || e.Key == Key.Pause
                        || e.Key == Key.Cancel
                        || e.Key == Key.Capital
                        || e.Key == Key.Capital
                        || e.Key == Key.Space
                        || e.Key == Key.Left
                        || e.Key == Key.Up
                        || e.Key == Key.Right
                        || e.Key == Key.Down
                        || e.Key == Key.NumLock
                        || e.Key == Key.NumPad0
                        || e.Key == Key.NumPad1
                        || e.Key == Key.NumPad2
                        || e.Key == Key.NumPad3
                        || e.Key == Key.NumPad4
                        || e.Key == Key.NumPad5
                        || e.Key == Key.NumPad6
                        || e.Key == Key.NumPad7
                        || e.Key == Key.NumPad8
                        || e.Key == Key.NumPad9
                        || e.Key == Key.Decimal
                        || e.Key == Key.Divide
                        || e.Key == Key.Multiply
                        || e.Key == Key.Subtract
                        || e.Key == Key.Add
                        || e.Key == Key.Clear
                        || e.Key == Key.Next
                        || e.Key == Key.Prior
                        || e.Key == Key.Home
                        || e.Key == Key.End
                        || e.Key == Key.Insert
                        || e.Key == Key.OemAttn)    // 半角/全角キー
                  {
                      // In this branch strKey is still empty, so an excluded key ends with
                      // strShortcutKey set to an empty string.
                      bIsSetShortcutKey = false;  // ショートカットキーを作成しない
                  }
                  else
                  {
                      // ショートカットキーを作成する
                      bIsSetShortcutKey = true;

                      // ImeProcessedKey
                      // インテージダブルバイトCapitalを考慮
                      if (e.Key == Key.ImeProcessed && e.ImeProcessedKey != Key.OemCopy && e.ImeProcessedKey != Key.Capital)
                      {
                          // ショートカットキーを作成する
                          bIsSetShortcutKey = true;
                          // The real key behind an IME-processed press is used as the shortcut
                          // text.
                          strKey += e.ImeProcessedKey.ToString();
                      }
                      else
                      {                
                          // A system key can arrive without modifiers, for example F10, and its
                          // SystemKey name is used. Backspace replaces the text with the
                          // E_SHORTCUT_NONE marker, which HotKeyToShowString shows as unset.
                          if (e.Key == Key.System)
                          {
                              // キー処理
                              strKey += e.SystemKey.ToString();
                          }
                          else if (e.Key == Key.Back)
                          {
                              // Backの場合
                              strKey = E_SHORTCUT_NONE;
                          }
                          else
                          {
                              // Returnの場合
                              if (e.Key == Key.Return)
                              {
                                  // Enterキー処理
                                  strKey += SHORTCUT_ENTER;
                              }
                              else
                              {
                                  // キー処理
                                  strKey += e.Key.ToString();
                              }
                          }
                      }
                  }
              }

              // 短縮キーを設置
              strShortcutKey = strKey;
            }
        }

        /// <summary>
        /// 文字列でセットされたショートカットキーのチェックを行う。
        /// システムで保割り当て済みのショートカットキーや、セット済みの
        /// ショートカットキーかどうかのチェックを行う。
        /// </summary>
        /// <param name="parts">Key名称</param>
        /// <returns>1：システム予約済みショートカットキー 2：一部システム予約済みショートカットキー  0：正常</returns>
        public static int HotKeyCheck(string parts, PSCSettings settings)
        {
            // Returns 1 for a key already assigned in settings or for a reserved combination, 2
            // for a lone key with no modifier, and 0 otherwise.
            LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:Start",MethodBase.GetCurrentMethod()));
            // INPUT_NOTHING and empty text count as no key and give 0.
            if (!parts.Equals(CommonFunc.INPUT_NOTHING) && !String.IsNullOrEmpty(parts))
            {
                List<String> splitList = new List<String>();
               
                //短縮キーを「space」で分割
                string[] splitStrs = parts.Split(' ');
                foreach (String s in splitStrs)
                {
                    if (s.Trim() != "")
                    {
                        // Tokens come from splitting on single spaces with blanks dropped, so
                        // "Ctrl + Up" gives Ctrl, +, Up.
                        splitList.Add(s);
                    }
                }

                //「+」の割り当てをしているかどうかをチェック
                bool isInputHighPointer = false;
                for (int i = 0; i < splitList.Count; i++)
                {
                    if (splitList[i].Equals("+"))
                    {
                        // "+" marks text written as modifier + key.
                        isInputHighPointer = true;
                    }
                }
                //「Ctrl」を決定したかどうかチェック
                bool isInputControl = false;
                //「Alt」を決定したかどうかチェック
                bool isInputAlt = false;
                //「Shift」を決定したかどうかチェック
                bool isInputShift = false;


                for (int i = 0; i < splitList.Count; i++)
                {
                    //「Ctrl」である場合、フラグを立てる
                    if (splitList[i].Equals("Ctrl") || splitList[i].Equals("CTRL"))
                    {
                        // Both the title-case and all-capitals spellings are accepted; no other
                        // spelling is recognised.
                        isInputControl = true;
                    }
                    //「Alt」である場合、フラグを立てる
                    if (splitList[i].Equals("Alt") || splitList[i].Equals("ALT"))
                    {
                        isInputAlt = true;
                    }
                    //「Shift」である場合、フラグを立てる
                    if (splitList[i].Equals("Shift") || splitList[i].Equals("SHIFT"))
                    {
                        isInputShift = true;
                    }
                }

                //すでにショートカットキー一覧に割り当てられている場合
                if (IsExistSameShortcutKey(parts, settings.shortcutConfigList) ||
                    IsExistSameShortcutKey(parts, settings.shortcutBatchManagerList) ||
                    IsExistSameShortcutKey(parts, settings.shortcutDrawZoneList) ||
                    IsExistSameShortcutKey(parts, settings.shortcutFieldPanelList) ||
                    IsExistSameShortcutKey(parts, settings.shortcutImageOperationList) ||
                    IsExistSameShortcutKey(parts, settings.shortcutIndexBatchOperationList) ||
                    IsExistSameShortcutKey(parts, settings.shortcutToolbarList))
                {
                    // The duplicate test compares the whole unsplit text for exact equality
                    // against seven lists, and it outranks every modifier rule below.
                    LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
                    return 1;
                }

                // Only Ctrl among the modifiers; the key that is checked is always the last token.
                if (isInputControl && !isInputShift && !isInputAlt)
                {

                    if (isInputHighPointer)
                    {
                        // For example, "Ctrl + Up" or "Ctrl + Space" gives 1, while "Ctrl + F5"
                        // falls through to 0.
                        switch (splitList[splitList.Count - 1])
                        {
                            case "Space":
                            case SHORTCUT_PAGEUP:
                            case SHORTCUT_PAGEDOWN:
                            case SHORTCUT_LARGER:
                            case SHORTCUT_SMALLER:
                            case "Up":
                            case "Left":
                            case "Down":
                            case "Right":
                                LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
                                return 1;
                            default:
                                break;
                        }
                    }

                }
                else if (!isInputControl && isInputShift && !isInputAlt && isInputHighPointer)
                {
                    // Shift with an arrow key is reserved; other Shift combinations have no case
                    // here and give 0.
                    switch (splitList[splitList.Count - 1])
                    {
                        case "Up":
                        case "Left":
                        case "Down":
                        case "Right":
                            LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
                            return 1;
                    }
                }
                else if (!isInputControl && !isInputShift && !isInputAlt && !isInputHighPointer)
                {
                    // With no modifier and no "+", the text is a lone key. Navigation keys and
                    // Space give 1, and any other lone key, such as "F5", gives 2.
                    switch (splitList[splitList.Count - 1])
                    {
                        case "Space":
                        case SHORTCUT_PAGEUP:
                        case SHORTCUT_PAGEDOWN:
                        case "Up":
                        case "Left":
                        case "Down":
                        case "Right":
                            LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
                            return 1;
                        default:
                            LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
                            return 2;
                    }
                }

                // Alt combinations, mixed modifiers and any case not matched above end here with
                // 0.
                LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
                return 0;
            }
            LoggerPSC.Default.Debug(String.Format("CommonFunc.cs {0}:End",MethodBase.GetCurrentMethod()));
            return 0;
        }

        /// <summary>
        /// 引数で指定されたショートカットキーが既に使用されているかどうかを確認する
        /// </summary>
        /// <param name="strKey">指定のショートカットキー</param>
        /// <param name="lst">ショートカットキー一覧</param>
        public static bool IsExistSameShortcutKey(string strKey, List<ShortcutInfo> lst)
        {
            // A null or empty list gives false. Otherwise each entry's strShortcutKey is compared
            // with strKey for exact, case-sensitive equality.
            bool isExist = false;

            if (lst != null && lst.Count > 0)
            {
                isExist = lst.Exists(si => si.strShortcutKey.Equals(strKey));
            }

            return isExist;
        }
        #region ExpandDemo年 3月 31日
        /// <summary>
        /// SharePointのURLがCMIS連携先であるかどうかを判断する
        /// </summary>
        /// <param name="url">SharePointのURL</param>
        /// <returns>true:CMISである false:CMISではない</returns>
        public static Boolean IsLinkSharePointWithCMIS(string url)
        {
            //CMISであるかどうかのフラグ
            bool isCMIS = false;

            // The URL counts as CMIS when it contains the REQUEST_REPOSITORIES text anywhere,
            // case-sensitively. A null url throws inside Contains and is caught as false.
            try
            {
                //現在の出力設定がSharePointを表すURLの場合は以下の判定を行う。
                if (url.Contains(REQUEST_REPOSITORIES) == true)
                {
                    isCMIS = true;
                }
            }
            catch
            {
                isCMIS = false;
            }

            return isCMIS;
        }
        #endregion
    }
}
