/*
 * Reads and writes keys of one INI file through the Win32 profile functions in kernel32. The
 * file's path is fixed at construction.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    public class INIClass
    {
        public string inipath;

        //書き込み
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(
            string section, string key, string val, string filePath);

        //読み込み
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section, string key, string def,
            StringBuilder retVal, int size, string filePath);

        public INIClass(string INIPath)
        {
            inipath = INIPath;
        }

        /// <summary>
        /// iniファイルへの書き込み
        /// </summary>
        /// <param name="Section">項目名(Section名)</param>
        /// <param name="Key">キー名</param>
        /// <param name="Value">書き込む値</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // Unlike IniReadValue, this does not check that the file exists first. The Win32 call
            // creates the file when needed, and its return value is discarded.
            WritePrivateProfileString(Section, Key, Value, this.inipath);
        }

        /// <summary>
        /// iniファイルへの読み込み
        /// </summary>
        /// <param name="Section">項目名(Section名)</param>
        /// <param name="Key">キー名</param>
        public string IniReadValue(string Section, string Key)
        {
            // Values that don't fit the 500-character buffer come back cut short.
            StringBuilder temp = new StringBuilder(500);

            // With no file on disk, the API is not called and the empty buffer gives "". A missing
            // section or key also yields "" through the empty default.
            if (this.ExistINIFile())
            {
                GetPrivateProfileString(Section, Key, "", temp, 500, this.inipath);
            }

            return temp.ToString();
        }

        /// <summary>
        /// iniファイルが存在するかどうか
        /// </summary>
        /// <returns>[true:存在する][false:存在しない]</returns>
        public bool ExistINIFile()
        {
            return File.Exists(this.inipath);
        }


    }
}
