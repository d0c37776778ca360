/*
 * Builds absolute paths to scan profile files and validates arguments for the scan API. A profile
 * type code picks the base folder: the shared or per-user application data folder, the
 * installation directory read from the registry, or a folder under shared application data.
 * CreateProfilePath joins a profile name to that folder and appends .ini. GetRegistryData reads a
 * value under HKEY_LOCAL_MACHINE, trying the plain key first and then the Wow6432Node key, and
 * throws when neither key opens or the value is empty. The remaining helpers check a window handle
 * against the calling thread, a profile type, a case-insensitive name list and four numbers.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using TELDANEX.ScandAllPRO;
using System.Windows.Forms;
using Microsoft.Win32;


namespace TELDANEX.ScandAllPRO
{
    /// <summary>
    /// ScandAllAPI補助クラス
    /// </summary>
    internal class ScandAllApiUtility
    {
        #region フィールド

        /// <summary>
        /// INI拡張子
        /// </summary>
        internal const string EXT_INI = ".ini";

        /// <summary>
        /// DSI拡張子
        /// </summary>
        internal const string EXT_DSI = ".dsi";

        /// <summary>
        /// FSI拡張子
        /// </summary>
        internal const string EXT_FSI = ".FSI";

        /// <summary>
        /// プロファイルが格納されているディレクトリ名（個人用プロファイル）
        /// </summary>
        private const string DIR_PRIVATEPROFILE = @"\ScandAllPro\";

        /// <summary>
        /// プロファイルが格納されているディレクトリ名（公開プロファイル）
        /// </summary>
        private const string DIR_PUBLICPROFILE = @"\ScandAllPRO\public_profiles\";

        /// <summary>
        /// プロファイルが格納されているディレクトリ名（簡易用プロファイル）
        /// </summary>
        private const string DIR_SIMPLEPROFILE = @"public_profiles\";

        /// <summary>
        /// プロファイルが格納されているディレクトリ名（AlnoRix Capture用プロファイル）
        /// </summary>
        private const string DIR_ALNORIX_CAPTUREPROFILE = @"\AlnoRixCapture\";

        /// <summary>
        /// AlnoRix Captureインストール情報が格納されているレジストリキー
        /// </summary>
        private const string REG_KEY_INSTDIR = @"SOFTWARE\\TELDANEX\\AlnoRix Capture";

        /// <summary>
        /// AlnoRix Captureインストール情報が格納されているレジストリキー（64Bit OSの場合）
        /// </summary>
        private const string REG_KEY_INSTDIR64 = @"SOFTWARE\\Wow6432Node\\TELDANEX\\AlnoRix Capture";

        /// <summary>
        /// AlnoRix Captureインストール情報のValue
        /// </summary>
        private const string REG_VALUE_INSTDIR = "InstallLocation";

        /// <summary>
        /// AlnoRix Captureインストール情報が格納されているレジストリキー
        /// </summary>
        private const string REG_KEY_VERSION = @"SOFTWARE\\TELDANEX\\AlnoRix Capture";

        /// <summary>
        /// AlnoRix Captureインストール情報が格納されているレジストリキー（64Bit OSの場合）
        /// </summary>
        private const string REG_KEY_VERSION64 = @"SOFTWARE\\Wow6432Node\\TELDANEX\\AlnoRix Capture";

        /// <summary>
        /// AlnoRix Captureインストール情報のValue
        /// </summary>
        private const string REG_VALUE_VERSION = "Version";

        /// <summary>
        /// バーコードの最大文字数
        /// </summary>
        private const int MAX_BARCODE_LENGTH = 128;

        /// <summary>
        /// OCR文字列の最大文字数
        /// </summary>
        private const int MAX_OCR_STRING = 64;

        /// <summary>
        /// ファイル文字列の最大文字数
        /// </summary>
        private const int FILE_PATH_MAX_LENGTH = 200;

        #endregion

        #region 動的リンクライブラリ

        /// <summary>
        /// ウインドウハンドルの検査
        /// </summary>
        /// <param name="hWnd">ウインドウハンドル</param>
        /// <returns>True:正常なウィンドウ</returns>
        [DllImport("user32.dll")]
        private static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// スレッドの取得
        /// </summary>
        /// <param name="hWnd">ウインドウハンドル</param>
        /// <param name="lpdwProcessId">ウインドウが属するプロセスのIDを受け取るDWORD型の変数へのポインタ。NULL以外を設定すること</param>
        /// <returns>ウインドウが属する、スレッドの識別子</returns>
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(
            IntPtr hWnd,
            ref uint lpdwProcessId);

        /// <summary>
        /// スレッドIDの取得
        /// </summary>
        /// <returns>現在のスレッドの、32ビットスレッド識別子</returns>
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();


        #endregion

        #region 公開メソッド

        /// <summary>
        /// プロファイルのパスを絶対パスで作成する。
        /// </summary>
        /// <param name="name">プロファイル名</param>
        /// <param name="type">プロファイルの種類< PROPERTY_SCANTYPE_XXX ></param>
        /// <returns>プロファイルへの絶対パス</returns>
        internal static string CreateProfilePath(string name, short type)
        {
            // Path.Combine joins the folder and name, then the extension is appended. For example,
            // name "A" with the private type gives "<ApplicationData>\ScandAllPro\A.ini". If name
            // is itself an absolute path, Path.Combine returns it as given and the folder is
            // dropped.
            StringBuilder path = new StringBuilder();

            // Unknown type codes throw here, before any path is built.
            string ret = GetProfilesDirectory(type);
            path.Append(Path.Combine(ret, name));
            path.Append(EXT_INI);

            return path.ToString();
        }

        /// <summary>
        /// プロファイルが格納されているディレクトリ名を絶対パスで取得する
        /// </summary>
        /// <param name="type">プロファイルの種類< PROPERTY_SCANTYPE_XXX ></param>
        /// <returns>プロファイルが格納されているディレクトリ名</returns>
        internal static string GetProfilesDirectory(short type)
        {
            // The public and private cases differ only in the special folder and subfolder passed.
            // The template case reads the registry, so it can also raise registry errors. Any
            // other value throws SCANDALLPRO_ERR_NOT_FUND_INI_TYPE.
            switch (type)
            {
                // 公開プロファイルの場合
                case ScandAllPROParameter.PROPERTY_SCANTYPE_PUBLIC:
                    return GetPrivateOrPublicProfileDirectory(
                        Environment.SpecialFolder.CommonApplicationData, DIR_PUBLICPROFILE);

                // 個人用プロファイルの場合
                case ScandAllPROParameter.PROPERTY_SCANTYPE_PRIVATE:
                    return GetPrivateOrPublicProfileDirectory(
                        Environment.SpecialFolder.ApplicationData, DIR_PRIVATEPROFILE);

                // 簡易設定プロファイルの場合
                case ScandAllPROParameter.PROPERTY_SCANTYPE_TEMPLATE:
                    return GetTemplateProfilesDirectory();
                
                // AlnoRixCapture用プロファイルの場合
                case ScandAllPROParameter.PROPERTY_SCANTYPE_VRS:
                    return GetAlnoRixCaptureProfileDirectory(
                        Environment.SpecialFolder.CommonApplicationData);

                // それ以外は不正のため
                default:
                    throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_NOT_FUND_INI_TYPE);
            }
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// 公開、または個人用プロファイルが格納されているディレクトリの絶対パスを取得する
        /// </summary>
        /// <param name="CSIDL">Environment.SpecialFolder.CommonApplicationData:公開、 Environment.SpecialFolder.ApplicationData:個人用</param>
        /// <param name="dirName">特殊フォルダに続けるフォルダの名前</param>
        /// <returns>公開、又は個人用プロファイルへの絶対パス</returns>
        private static string GetPrivateOrPublicProfileDirectory(Environment.SpecialFolder CSIDL,
            string dirName)
        {
            StringBuilder path = new StringBuilder();
            // Plain concatenation: the subfolder constants begin with a backslash. For example,
            // CommonApplicationData plus \ScandAllPRO\public_profiles\ gives
            // "<CommonApplicationData>\ScandAllPRO\public_profiles\", ending in a separator.
            path.Append(Environment.GetFolderPath(CSIDL));
            return path.Append(dirName).ToString();

        }

        /// <summary>
        /// 簡易プロファイルが格納されている絶対パスを取得する
        /// </summary>
        /// <returns>簡易プロファイルへの絶対パス</returns>
        private static string GetTemplateProfilesDirectory()
        {
            StringBuilder path = new StringBuilder();
            // GetInstallDirectory throws when the registry key or value is missing, so the
            // template type fails at this point.
            path.Append(GetInstallDirectory());

            // No separator is inserted here, so the stored install location must end in a
            // backslash for public_profiles\ to land inside it.
            return path.Append(DIR_SIMPLEPROFILE).ToString();
        }

        /// <summary>
        /// AlnoRixCapture用プロファイルが格納されているディレクトリの絶対パスを取得する
        /// </summary>
        /// <param name="CSIDL">Environment.SpecialFolder.CommonApplicationData:公開</param>
        /// <returns>AlnoRixCapture用プロファイルへの絶対パス</returns>
        private static string GetAlnoRixCaptureProfileDirectory(Environment.SpecialFolder CSIDL)
        {
            StringBuilder path = new StringBuilder();
            // The constant starts with a backslash, so this gives
            // "<CommonApplicationData>\AlnoRixCapture\", with a trailing separator.
            path.Append(Environment.GetFolderPath(CSIDL));
            return path.Append(DIR_ALNORIX_CAPTUREPROFILE).ToString();
        }

        #region パスの取得メソッドの実装

        /// <summary>
        /// AlnoRix Captureのインストールディレクトリを取得する
        /// </summary>
        /// <returns>インストールディレクトリ</returns>
        internal static string GetInstallDirectory()
        {
            // The key constants passed here are equal to those used by GetVersion; only the value
            // name differs.
            return GetRegistryData(REG_KEY_INSTDIR, REG_KEY_INSTDIR64, REG_VALUE_INSTDIR);
        }

        /// <summary>
        /// AlnoRix Captureのバージョンを取得する
        /// </summary>
        /// <returns>バージョン情報</returns>
        internal static string GetVersion()
        {
            return GetRegistryData(REG_KEY_VERSION, REG_KEY_VERSION64, REG_VALUE_VERSION);
        }

        /// <summary>
        /// レジストリ情報を取得する
        /// </summary>
        /// <param name="value">取得したい値</param>
        /// <returns>登録の内容</returns>
        private static string GetRegistryData(string key32Bit, string key64Bit, string value)
        {
            // Declared outside the try so the finally block can close whichever key was opened.
            RegistryKey regKey = null;

            try
            {
                // OpenSubKey returns null when the key cannot be opened, and only then is the
                // Wow6432Node path tried.
                regKey = Registry.LocalMachine.OpenSubKey(key32Bit);
                if (regKey == null)
                {
                    //64bit OSで32bit環境の場合は分岐してチェック
                    regKey = Registry.LocalMachine.OpenSubKey(key64Bit);

                    if (regKey == null)
                    {
                        // Neither key path opened: reported as a broken registry, a different code
                        // from the missing-value error below.
                        throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_BROKEN_REGISTRY);
                    }
                }

                // GetValue gives null for a missing value. A value stored with a non-string type
                // makes this cast throw InvalidCastException rather than a ScandAllPROException.
                string ret = (string)regKey.GetValue(value);
                // Null and empty strings are both treated as not found.
                if (string.IsNullOrEmpty(ret))
                {
                    throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_NOT_FOUND_REGISTRY);
                }

                return ret;
            }
            finally
            {
                // Runs on both the return and the throw paths, so an opened key is closed even
                // when the value lookup fails.
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// 文字列の比較（大文字小文字無視）を行う
        /// </summary>
        /// <param name="names">文字列の配列</param>
        /// <param name="value">比較対象文字列</param>
        /// <returns>True:同じ文字列が配列内にある</returns>
        internal static bool CheckSameString(string[] names, string value)
        {
            // Null or empty inputs return false instead of throwing.
            if ((names == null) || (value == null) ||
                (names.Length == 0) || (value.Length == 0))
            {
                return false;
            }

            // Only the searched value is trimmed, not the array entries. So " A" matches an entry
            // "a", but an entry "a " does not match "a". The loop runs from the last entry down,
            // and any match returns true, so order does not change the result. Comparison uses the
            // current culture, ignoring case.
            value = value.Trim();

            // 文字列の比較
            for (int i = (names.Length - 1); 0 <= i; i--)
            {
                // 大文字小文字の違いを無視して一致する場合は、True
                if (0 == string.Compare(names[i], value, true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 全フィールドがゼロか確認
        /// </summary>
        /// <param name="param1">全フィールドを確認するための値</param>
        /// <param name="param2">全フィールドを確認するための値</param>
        /// <param name="param3">全フィールドを確認するための値</param>
        /// <param name="param4">全フィールドを確認するための値</param>
        /// <returns>false:全ての値がゼロ、true:どれか一つでもゼロ以外の値がある</returns>
        internal static bool IsZeroAll(
            double param1,
            double param2,
            double param3,
            double param4)
        {
            // Returns false only when all four are zero: (0,0,0,0) gives false and (0,0,5,0) gives
            // true. -0.0 counts as zero, while NaN compares unequal and so yields true.
            if ((param1 == 0) && (param2 == 0) && (param3 == 0) && (param4 == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ウインドウハンドルのチェック
        /// </summary>
        /// <param name="hWnd">指定したウインドウのハンドル</param>
        internal static void CheckWindowHandle(IntPtr hWnd)
        {
            uint processId = 0;         //プロセスID
            uint windowThreadProcId = 0;
            uint thisThreadId = 0;

            // 指定されたウィンドウハンドルが、有効か確認
            if (!IsWindow(hWnd))
            {
                // 無効なハンドルと判定して、エラー
                throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_INVALID_HANDLE);
            }

            // The returned value is the id of the thread that created the window; the owning
            // process id is written into processId through the ref.
            windowThreadProcId = GetWindowThreadProcessId(hWnd, ref processId);
            thisThreadId = GetCurrentThreadId();

            // A valid handle created by another thread, even one in this process, gets the same
            // error code as an invalid handle, so the two cases cannot be told apart by code.
            if (windowThreadProcId != thisThreadId)
            {
                // 呼び出しスレッドが、パラメータのウインドウハンドルを作成したスレッドではないと判定して、エラー
                throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_INVALID_HANDLE);
            }
        }

        /// <summary>
        /// スキャンしてはいけないかをチェック
        /// </summary>
        /// <param name="type">プロファイルの種類< PROPERTY_SCANTYPE_XXX ></param>
        internal static void CheckTypeCanBeScaned(short type)
        {
            // The template type is rejected first with its own error. Every value other than
            // private, public and VRS then fails the range check below.
            switch (type)
            {
                // 簡易プロファイルならエラー
                case ScandAllPROParameter.PROPERTY_SCANTYPE_TEMPLATE:
                    throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_CAN_NOT_SCAN);

                default:
                    break;
            }

            // プロファイル種類の値が仕様範囲外の場合、入力エラー
            if (((type != ScandAllPROParameter.PROPERTY_SCANTYPE_PRIVATE) &&
                (type != ScandAllPROParameter.PROPERTY_SCANTYPE_PUBLIC)) &&
                (type != ScandAllPROParameter.PROPERTY_SCANTYPE_VRS))
            {
                // Reached for any type code outside the three scannable kinds.
                throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_INVALID_PROFILE);
            }
        }

        #endregion
    }
}
