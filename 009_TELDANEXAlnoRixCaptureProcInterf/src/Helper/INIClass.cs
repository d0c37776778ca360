/*
 * Reads and writes values in an INI file through the Win32 private-profile functions, using the
 * path fixed at construction, and cuts full scanner names down to a short model name by string
 * trimming. Reads return an empty string when the file is absent, so a missing file never shows up
 * to callers as an error. GetShortScannerName works on its argument alone and does not touch the
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
namespace TELDANEX.AlnoRix.Capture.Proc.Interface.Helper
{
    /// <summary>
    /// スキャナ名称を取得するため、ドライバインストール情報著ファイルを読み込む。
    /// </summary>
    public class INIClass
    {
        /// <summary>
        /// INI実体を読み込む
        /// </summary>
        public string inipath;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INIのパスを取るコンストラクタ
        /// </summary>
        /// <param name="INIPath">スキャナ設定メンテナンス情報（_Hide_ini_）のパス</param>
        public INIClass(string INIPath)
        {
            inipath = INIPath;
        }

        /// <summary>
        /// 短縮名称を取得ｓる
        /// </summary>
        /// <param name="strScannerName">フルネーム</param>
        /// <returns>短縮名前</returns>
        public string GetShortScannerName(string strScannerName)
        {
            // Example: "PELVITIA fi-7160 + iCube" becomes "fi-7160". "AlnoRix_IP fi-6130 #2"
            // becomes "ALNORIX IP fi-6130".
            string strName = strScannerName;

            //スキャナ名分割
            //先頭の[PELVITIA ]を削除
            if (strName.ToUpper().StartsWith("PELVITIA "))
            {
                // The prefix test ignores case because it compares the upper-cased text, but the
                // cut is by length, so the rest of the name keeps its original casing.
                strName = strName.Substring("PELVITIA ".Length);
            }
            if (strName.ToUpper().StartsWith("ALNORIX_IP"))
            {
                // The prefix is matched without a trailing space, so the separator that followed
                // it stays at the front of the remainder and supplies the space after the
                // upper-cased replacement.
                strName = strName.Substring("ALNORIX_IP".Length);
                strName = "ALNORIX IP" + strName;
            }
            //末尾の[ + iCube]または[PLUS]を削除
            if (strName.ToUpper().EndsWith(" + ICUBE"))
            {
                strName = strName.Substring(0,
                    strName.Count() - " + ICUBE".Length);
            }
            else if (strName.ToUpper().EndsWith(" PLUS"))
            {
                strName = strName.Substring(0,
                    strName.Count() - " PLUS".Length);
            }

            //[ #]以降を末尾から削除
            int nSharpIndex = strName.IndexOf(" #");
            if (nSharpIndex != -1)
            {
                // Everything from the first " #" onward is dropped, and this runs after the suffix
                // checks, so "X-100 PLUS #2" loses only " #2" here and keeps " PLUS".
                strName = strName.Substring(0, nSharpIndex);
            }

            //機種番号の後ろのアルファベットを削除
            char[] trimName = { 'A', 'E', 'e', 'i', 'd', 'j' };
            // TrimEnd removes every trailing character in the set, not just one: "X-100A" becomes
            // "X-100", and so does "X-100Ad". The match is case-sensitive, so a trailing 'a'
            // stays.
            strName = strName.TrimEnd(trimName);

            return strName;
        }

        /// <summary>
        /// INIに入れる
        /// </summary>
        /// <param name="Section">セクション名</param>
        /// <param name="Key">キー名</param>
        /// <param name="Value">設定値名</param>

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.inipath);
        }

        /// <summary>
        /// ドライバインストール情報著ファイルに値を読み込む
        /// </summary>
        /// <param name="Section">セクション名</param>
        /// <param name="Key">>キー名</param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(500);
            //ドライバインストール情報著ファイルが存在すれば読み込む。
            if (ExistINIFile())
            {
                // The 500-character buffer limits how much of a value is read; a missing key
                // yields the empty default.
                GetPrivateProfileString(Section, Key, "", temp, 500, this.inipath);
            }
            return temp.ToString();
        }

        /// <summary>
        /// ドライバインストール情報著ファイル存在するかのチェック
        /// </summary>
        /// <returns>存在すれば、true、存在しないならfalse</returns>
        public bool ExistINIFile()
        {
            return File.Exists(this.inipath);
        }
    }
}
