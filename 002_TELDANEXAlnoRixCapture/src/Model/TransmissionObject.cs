using System;
using System.Collections.Generic;
using System.IO;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.TransmissionService;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// 転送格納クラス
    /// </summary>
    public class TransmissionObject
    {
        /// <summary>
        /// 転送位置を表します。
        /// </summary>
        public TransmissionPosition Position;

        /// <summary>
        /// アップロードの場合は、jobIDを格納します。(なるべくInitUploadByJobIdメソッドを通して初期化してください)
        /// </summary>
        public string JobId;

        /// <summary>
        /// アップロードの場合は、該当サブフォルダ(JobBeanから取得します)。
        /// </summary>
        public string JobSubFolder;

        /// <summary>
        /// アップロードの場合は、プロファイル名。
        /// </summary>
        public string ProfileName;

        /// <summary>
        /// アップロードの場合は、バッチ名。
        /// </summary>
        public string JobBatchName;

        /// <summary>
        /// 送信元ファイルリスト(フルパス)。
        /// </summary>
        public List<string> LocalFileNameList;

        /// <summary>
        /// 送信先ファイルリスト(フルパス)。
        /// <para>ダウンロードの場合のみに使用します。</para>
        /// </summary>
        public List<string> ServerFileNameList;

        /// <summary>
        /// 転送サービスの認証情報。
        /// </summary>
        public TransmissionAuthorization Authorization;

        /// <summary>
        /// 共通通信操作情報。
        /// </summary>
        public CommonFunc.CONFIG_MODE ConfigMode;

        /// <summary>
        /// 転送プロセスに異常があった場合、ここで保持します。
        /// </summary>
        public Exception TransEx;

        /// <summary>
        /// テストジョグ印刷データの場合true、それ以外はfalse
        /// </summary>
        public bool IsTestJob;

        /// <summary>
        /// ジョブ情報
        /// </summary>
        public SuspendJobBean SuspendJobBean;

        /// <summary>
        /// 転送完了イベントの遅延実施を行うかどうか設定する。
        /// <para>限定的な対応方法になるため、プロファイルの転送時のみ指定すること (それ以外では指定しないこと)。</para>
        /// </summary>
        public bool DoDelayToCallCompletedEvent;

        /// <summary>
        /// プロファイルICリーダのロックを行うかどうか
        /// <para>限定的な対応方法になるため、プロファイルの転送時のみ指定すること (それ以外では指定しないこと)</para>
        /// </summary>
        public bool DoLockProfile;

        /// <summary>
        /// ジョブ転送時のジョブ構成ファイルの転送を停止するかどうか
        /// <para>限定的な対応方法になるため、ジョブ転送時のみ指定すること (それ以外では指定しないこと)</para>
        /// </summary>
        public bool DoNotDownloadAllFile;

        /// <summary>
        /// 再開指示ファイルの転送を停止するかどうか
        /// </summary>
        public bool DoNotUploadConfigJob;

        /// <summary>
        /// Gets or sets the プロファイルの転送かどうかを決めるキー
        /// </summary>
        public string Key;

        /// <summary>
        /// Gets or sets a value indicating whether 現在実施中の転送シーケンスで中止可能かどうかを制御するフラグ
        /// </summary>
        public bool DoCheckAbort;

        /// <summary>
        /// Gets or sets a value indicating whether 中止可能な箇所で実施しているかどうかのフラグ
        /// <para>プロファイルの転送はすべて中止可能とする</para>
        /// </summary>
        public bool Aborted;

        /// <summary>
        /// Gets or sets a value indicating whether 再開指示ファイルをインポートするかどうかのフラグ
        /// </summary>
        public bool DoImportProfile = true;

        /// <summary>
        /// Gets or sets 現在のアップロードジョブ処理詳細処理区分
        /// </summary>
        public CommonFunc.PROCESS_TYPE UploadJobProcType = CommonFunc.PROCESS_TYPE.PROC_ERROR;

        /// <summary>
        /// 転送格納クラス
        /// </summary>
        public TransmissionObject()
        {
            // Both lists start empty, so callers can Add without null checks.
            LocalFileNameList = new List<string>();
            ServerFileNameList = new List<string>();
        }

        /// <summary>
        /// 転送格納クラス
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="isProfileUpload">The is profile upload.</param>
        public TransmissionObject(string key, bool isProfileUpload)
        {
            // This constructor does not run the parameterless one. Only LocalFileNameList is set
            // by the upload initialisers, and ServerFileNameList stays null.
            this.InitUpload(key, isProfileUpload);
        }

        #region Init Method
        /// <summary>
        /// アップロード処理の初期化メソッド
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="isProfileUpload">The is profile upload.</param>
        public void InitUpload(string key, bool isProfileUpload)
        {
            // isProfileUpload decides how key is read: as a profile name (extension optional) or
            // as a job ID.
            if (isProfileUpload)
            {
                //プロファイルの場合
                this.InitUploadByProfileName(key);
            }
            else
            {
                this.InitUploadByJobId(key);
            }
        }

        /// <summary>
        /// 再開指示ファイルのダウンロード処理の初期化メソッド
        /// </summary>
        /// <param name="serverFileNameList">The serverFileNameList.</param>
        /// <param name="suspendJobBean">The suspendJobBean.</param>
        /// <param name="shareFolder">The shareFolder.</param>
        /// <param name="authorization">The authorization.</param>
        public TransmissionObject(string[] serverFileNameList, SuspendJobBean suspendJobBean, string shareFolder, TransmissionAuthorization authorization)
        {
            // This constructor also bypasses the parameterless one; InitDownloadJob creates both
            // lists itself.
            this.InitDownloadJob(serverFileNameList, suspendJobBean, shareFolder, authorization);
        }

        /// <summary>
        /// 再開指示ファイルのダウンロード処理の初期化メソッド
        /// </summary>
        /// <param name="serverFileNameList">The serverFileNameList.</param>
        /// <param name="suspendJobBean">The suspendJobBean.</param>
        /// <param name="shareFolder">The shareFolder.</param>
        /// <param name="authorization">The authorization.</param>
        public void InitDownloadJob(string[] serverFileNameList, SuspendJobBean suspendJobBean, string shareFolder, TransmissionAuthorization authorization)
        {
            // The lists are replaced, not cleared, so re-initialising a reused object drops
            // earlier entries. A list reference held elsewhere is left untouched.
            LocalFileNameList = new List<string>();
            ServerFileNameList = new List<string>();
            Authorization = authorization;
            // A null array throws here. LocalFileNameList is filled in the same order, so
            // LocalFileNameList[i] is the local target of ServerFileNameList[i].
            ServerFileNameList.AddRange(serverFileNameList);
            this.InitDownloadByJob(suspendJobBean, shareFolder);
        }

        /// <summary>
        /// 再開指示ファイルのダウンロード処理の初期化メソッド
        /// </summary>
        /// <param name="serverFileNameList">The serverFileNameList.</param>
        /// <param name="basicFileName">The basicFileName.</param>
        /// <param name="settingsFolder">The settingsFolder.</param>
        /// <param name="authorization">The authorization.</param>
        public TransmissionObject(string[] serverFileNameList, string basicFileName, string settingsFolder, TransmissionAuthorization authorization)
        {
            this.InitDownloadProfile(serverFileNameList, basicFileName, settingsFolder, authorization);
        }

        /// <summary>
        /// 再開指示ファイルのダウンロード処理の初期化メソッド
        /// </summary>
        /// <param name="serverFileNameList">The serverFileNameList.</param>
        /// <param name="basicFileName">The basicFileName.</param>
        /// <param name="settingsFolder">The settingsFolder.</param>
        /// <param name="authorization">The authorization.</param>
        public void InitDownloadProfile(string[] serverFileNameList, string basicFileName, string settingsFolder, TransmissionAuthorization authorization)
        {
            LocalFileNameList = new List<string>();
            ServerFileNameList = new List<string>();
            Authorization = authorization;
            ServerFileNameList.AddRange(serverFileNameList);
            this.InitDownloadByProfile(basicFileName, settingsFolder);
        }

        /// <summary>
        /// ジョブの転送処理の初期化メソッド
        /// </summary>
        /// <param name="jobId">The job id.</param>
        private void InitUploadByJobId(string jobId)
        {
            // Jobs go to the SHARE position; profiles use SETTINGS.
            Position = TransmissionPosition.SHARE;

            JobId = jobId;

            DoCheckAbort = true; // 現在のシーケンスで中止可能なときだけ、呼び出し側から中止指示が可能となる

            //共有フォルダからジョブ情報取得
            string jobPath = SuspendJobBeanManager.Instance.GetJobXMLPath(GlobalVariablesModel.GetJobShareFolder(), jobId);

            //ジョブ情報から必要情報(プロファイル名とバックアップNo)を取得する
            SuspendJobBean jobBean = SuspendJobBeanManager.Instance.LoadJobBean(jobPath);

            ProfileName = jobBean.m_DocType;

            //ローカルフォルダのパスを取得
            string backupFolder = SuspendJobBeanManager.Instance.GetJobBackupTempFolderPath(GlobalVariablesModel.GetJobShareFolder(), jobBean.m_BackupNo);

            //ローカルファイル一覧作成(ローカルを応答としていれる)
            JobSubFolder = jobBean.m_BackupNo;
            LocalFileNameList = new List<string>();

            // When the backup folder is missing, the list holds only the job XML.
            if (Directory.Exists(backupFolder))
            {
                // GetFiles takes only the top level, so subfolders of the backup folder are not
                // listed. Profiles, by contrast, are collected recursively.
                LocalFileNameList.AddRange(Directory.GetFiles(backupFolder));
            }
            // The job XML always comes last, after any backup files.
            LocalFileNameList.Add(jobPath);
        }

        /// <summary>
        /// プロファイルの転送処理の初期化メソッド
        /// </summary>
        /// <param name="profileName">The profile name.</param>
        private void InitUploadByProfileName(string profileName)
        {
            Position = TransmissionPosition.SETTINGS;
            LocalFileNameList = new List<string>();

            // The extension is stripped, so "SYS01.xml" and "SYS01" give the same set: SYS01.xml,
            // SYS01.ini, SYS01.png and the SYS01 folder.
            var profileNameWithoutExtension = Path.GetFileNameWithoutExtension(profileName);
            ProfileName = profileNameWithoutExtension;
            string profileLocalFullPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), profileNameWithoutExtension + ".xml");

            string iniLocalFullPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), profileNameWithoutExtension + ".ini");
            string pngLocalFullPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), profileNameWithoutExtension + ".png");
            string shareFolderPath = Path.Combine(GlobalVariablesModel.GetProfileFolder(), profileNameWithoutExtension);

            // The three fixed files are listed without checking that they exist.
            LocalFileNameList.Add(profileLocalFullPath);

            LocalFileNameList.Add(iniLocalFullPath);
            LocalFileNameList.Add(pngLocalFullPath);

            // Files under the folder named after the profile are appended recursively, after the
            // three fixed files.
            if (Directory.Exists(shareFolderPath))
            {
                //共有フォルダは再帰で検索し、リスト化する
                CommonFunc.GetDirFiles(shareFolderPath, ref LocalFileNameList);
            }
        }

        /// <summary>
        /// ジョブの転送処理の初期化メソッド
        /// </summary>
        /// <param name="suspendJobBean">The suspendJobBean.</param>
        /// <param name="settingsFolder">The settingsFolder.</param>
        private void InitDownloadByJob(SuspendJobBean suspendJobBean, string settingsFolder)
        {
            // The Hidden attribute is set only when this call creates the folder, so a folder that
            // already exists keeps its attributes.
            string tempBackupFolder = Path.Combine(settingsFolder, "Temp\\$$$ScandAllPRO$$$\\");
            if (!Directory.Exists(tempBackupFolder))
            {
                Directory.CreateDirectory(tempBackupFolder);
                //バックアップフォルダを非表示にする
                FileAttributes attribs = File.GetAttributes(tempBackupFolder);
                File.SetAttributes(tempBackupFolder, attribs | FileAttributes.Hidden);
            }
            // Each server file maps to exactly one local path.
            foreach (var srcFile in ServerFileNameList)
            {
                var localFilePath = this.GetDownloadFilePath(srcFile, suspendJobBean, settingsFolder);
                LocalFileNameList.Add(localFilePath);
            }
        }

        /// <summary>
        /// プロファイルの転送処理の初期化メソッド
        /// </summary>
        /// <param name="basicFileName">The basicFileName.</param>
        /// <param name="settingsFolder">The SettingsFolder.</param>
        private void InitDownloadByProfile(string basicFileName, string settingsFolder)
        {
            foreach (var srcFile in ServerFileNameList)
            {
                var localFilePath = this.GetDownloadFilePath(srcFile, basicFileName, settingsFolder);
                LocalFileNameList.Add(localFilePath);
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// ジョブをダウンロードする場合のファイルパスを返します。
        /// </summary>
        /// <param name="srcFileFullName">The srcFileFullName.</param>
        /// <param name="suspendJobBean">The suspendJobBean.</param>
        /// <param name="settingsFolder">The settingsFolder.</param>
        /// <returns>ファイルパス(ファイル名含む)</returns>
        private string GetDownloadFilePath(string srcFileFullName, SuspendJobBean suspendJobBean, string settingsFolder)
        {
            string ext = Path.GetExtension(srcFileFullName);
            string fileName = Path.GetFileName(srcFileFullName);
            string retFilePath = string.Empty;
            // XML files go to settingsFolder\JobID and all others to the temp tree under BackupNo.
            // Example: "J001.xml" with m_JobID "J01" becomes settingsFolder\J01\J001.xml.
            if (ext.ToLower().Contains(".xml"))
            {
                retFilePath = Path.Combine(settingsFolder, suspendJobBean.m_JobID, fileName);
            }
            else
            {
                retFilePath = Path.Combine(settingsFolder, "Temp\\$$$ScandAllPRO$$$\\", suspendJobBean.m_BackupNo, fileName);
            }

            return retFilePath;
        }

        /// <summary>
        /// プロファイルをダウンロードする場合のファイルパスを返します。
        /// </summary>
        /// <param name="srcFileFullName">The srcFileFullName.</param>
        /// <param name="basicFileName">The basicFileName.</param>
        /// <param name="settingsFolder">The settingsFolder.</param>
        /// <returns>ファイルパス(ファイル名含む)</returns>
        private string GetDownloadFilePath(string srcFileFullName, string basicFileName, string settingsFolder)
        {
            string ext = Path.GetExtension(srcFileFullName);
            string fileName = Path.GetFileName(srcFileFullName);
            string retFilePath = string.Empty;

            // The rules are tried in order, and the first non-empty result wins. A top-level
            // profile file (same base name, png/xml/ini/pav) goes directly under settingsFolder.
            // Example: basic "SYS01", "SYS01.pav" becomes settingsFolder\SYS01.pav.
            if (basicFileName == Path.GetFileNameWithoutExtension(fileName))
            {
                if (ext.ToLower().Contains(".png") ||
                    ext.ToLower().Contains(".xml") ||
                    ext.ToLower().Contains(".ini") ||
                    ext.ToLower().Contains(".pav")
                   )
                {
                    //例:SYS01.xml
                    retFilePath = Path.Combine(settingsFolder, fileName);
                }
            }

            // The path is kept from the last occurrence of basicFileName onward. Example:
            // "\\srv\p\SYS01\Area\a.xml" becomes settingsFolder\SYS01\Area\a.xml. LastIndexOf
            // scans only the directory part, and the file name is appended after it.
            if (string.IsNullOrEmpty(retFilePath) && !string.IsNullOrEmpty(basicFileName) && Path.GetDirectoryName(srcFileFullName).Contains(basicFileName))
            {
                retFilePath = Path.Combine(settingsFolder, Path.GetDirectoryName(srcFileFullName).Substring(Path.GetDirectoryName(srcFileFullName).LastIndexOf(basicFileName)), fileName);
            }

            // Example: "Area1.xml" with basic "SYS01" becomes
            // settingsFolder\SYS01\Area1\Area1.xml.
            if (string.IsNullOrEmpty(retFilePath) && ext.ToLower().Contains(".xml"))
            {
                //例:Xml本体
                var subFile = Path.GetFileNameWithoutExtension(fileName);
                //Xml配下のカスタムエリアフォルダに保存されるのでカスタムエリア名フォルダを結合しておく
                retFilePath = Path.Combine(settingsFolder, basicFileName, subFile, fileName);
            }

            // Files from the temp tree keep only their immediate parent folder name below the temp
            // sub-path.
            if (string.IsNullOrEmpty(retFilePath) && srcFileFullName.Contains("Temp\\$$$ScandAllPRO$$$\\"))
            {
                //例:フォルダツリー
                FileInfo fileInfo = new FileInfo(srcFileFullName);
                retFilePath = Path.Combine(settingsFolder, basicFileName, "Temp\\$$$ScandAllPRO$$$\\", fileInfo.Directory.Name, fileName);
            }

            // This fallback places the file directly under settingsFolder\basicFileName.
            if (string.IsNullOrEmpty(retFilePath))
            {
                //本来ここには来ない
                retFilePath = Path.Combine(settingsFolder, basicFileName, fileName);
            }

            return retFilePath;
        }
        #endregion
    }
}
