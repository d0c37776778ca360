/*
 * Collects page paths and index file paths across calls and passes them to an external program as
 * quoted command-line arguments. Callers reach the single instance through Instance and call Init
 * to empty both lists. They then call Add one or more times and finish with Start, which fills the
 * configured argument template and launches the program. A launch failure is rethrown as a
 * PSCException carrying the program path. Start does not clear the lists, so a second Start
 * without Init passes the same paths again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using TELDANEX.AlnoRix.Capture.API.Util;
using System.Reflection;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// 関連アプリ連携
    /// </summary>
    public class LaunchApp
    {
        /// <summary>
        /// シングルトン
        /// </summary>
        private static LaunchApp instance;

        /// <summary>
        /// 保存予定ページパスリスト
        /// </summary>
        private List<string> savePagesPathList;

        /// <summary>
        /// インデックスファイルパスリスト
        /// </summary>
        private List<string> indexFilePathList;

        /// <summary>
        /// シングルトンオブジェクト取得
        /// </summary>
        public static LaunchApp Instance
        {
            get
            {
                // Created on first access and reused after that, so both lists are shared by every
                // caller of Instance.
                if (instance == null)
                {
                    instance = new LaunchApp();
                }
                return instance;
            }
        }

        /// <summary>
        /// 非公開コンストラクタ
        /// </summary>
        private LaunchApp()
        {
            this.savePagesPathList = new List<string>();
            this.indexFilePathList = new List<string>();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            this.savePagesPathList.Clear();
            this.indexFilePathList.Clear();
        }

        /// <summary>
        /// リストにデータを追加
        /// </summary>
        /// <param name="_savePageslList"></param>
        /// <param name="_indexFilePathList"></param>
        public void Add(string[] _savePageslList, string[] _indexFilePathList)
        {
            if (_savePageslList != null && _savePageslList.Length > 0)
            {
                // Page paths are appended as given, duplicates included, unlike the index paths
                // below.
                this.savePagesPathList.AddRange(_savePageslList);
            }

            if (_indexFilePathList != null && _indexFilePathList.Length > 0)
            {
                //重複するデータは追加しない
                foreach (string indexFilePath in _indexFilePathList)
                {
                    // Linear search with default string equality, which is case-sensitive, so
                    // paths that differ only in letter case are both kept.
                    if (this.indexFilePathList.IndexOf(indexFilePath) < 0)
                    {
                        this.indexFilePathList.Add(indexFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// 実身保存指定のアプリケーションを起動する
        /// </summary>
        /// <param name="programPath">起動するアプリケーションのフルパス</param>
        /// <param name="arguments">起動引数</param>
        public void Start(string programPath, string arguments)
        {
            try
            {
                // Disposing the Process object only releases this side's handle. The launched
                // program keeps running, and Start does not wait for it.
                using (Process p = new Process())
                {
                    ProcessStartInfo psi = new ProcessStartInfo();

                    psi.FileName = programPath; //ファイル名を指定する
                    psi.Arguments = GetStartArguments(arguments, this.savePagesPathList.ToArray(), this.indexFilePathList.ToArray());

                    p.StartInfo = psi;
                    p.Start();  //アプリケーションを起動する
                }
            }
            catch (Exception ex)
            {
                throw PSCException.GetPSCEx(MethodBase.GetCurrentMethod()
                    , ex
                    , 1121
                    , 62
                    , new string[] { programPath }
                    );
            }
        }

        /// <summary>
        /// 起動する関連アプリケーションに渡すコマンド引数生成
        /// </summary>
        /// <param name="arguments">起動引数定義</param>
        /// <param name="savePages">保存予定ページパスリスト</param>
        /// <param name="indexFiles">インデックスファイルパスリスト</param>
        /// <returns></returns>
        private string GetStartArguments(string arguments, string[] savePages, string[] indexFiles)
        {
            // Placeholder mode: %f becomes the page paths and %i the index paths. For example,
            // -open %f with pages a.tif and b.tif becomes -open "a.tif" "b.tif".
            if (arguments.Contains("%f") || arguments.Contains("%i"))
            {
                arguments = arguments.Replace("%f", this.ArrayToString(savePages));
                arguments = arguments.Replace("%i", this.ArrayToString(indexFiles));
            }
            else
            {
                // Without placeholders only the page paths are appended after a space, and index
                // paths are not passed at all. With an empty page list this leaves a single
                // trailing space.
                arguments += string.Format(" {0}", this.ArrayToString(savePages));
            }
            return arguments;
        }

        /// <summary>
        /// ボタンオプションで指定したプログラムに渡す引数列を処理して返します
        /// </summary>
        /// <param name="strArray"></param>
        /// <returns></returns>
        private string ArrayToString(string[] strArray)
        {
            StringBuilder sb = new StringBuilder();
            if ((strArray != null) && (strArray.Length > 0))
            {
                foreach (string str in strArray)
                {
                    sb.Append(string.Format("\"{0}\" ", str)); //指定したプログラムに渡す引数列
                }
            }
            char[] paramArray = new char[] { ' ' };
            // Each path is wrapped in double quotes and followed by a space, then the last space
            // is trimmed. So {a, b} yields "a" "b", and an empty or null array yields an empty
            // string.
            return sb.ToString().TrimEnd(paramArray);
        }
    }
}
