using System;
using System.Collections.Generic;
using System.ServiceModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Storage.Interface.Bean;

namespace TELDANEX.AlnoRix.Capture.Storage.Interface.Interface
{
    #region プロフィール管理用IF
    /// <summary>
    /// プロフィール管理用IF
    /// </summary>
    [ServiceContract()]
    public interface IProfile
    {
        #region ドキュメントプロフィール編集

        /// <summary>
        /// プロフィールリストダイアログ表示時のドキュメントプロフィール一覧の取得
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        List<DocumentProfileInfo> GetDocumentProfileList(RequestMessage request);

        /// <summary>
        /// ドキュメントプロフィール編集　
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        SvcResult EditDocumentProfile(RequestMessage request);

        /// <summary>
        /// ドキュメントプロフィール編集終了(保存ボタン)　
        /// </summary>
        /// <param name="request"></param>
        /// <param name="docProfileInfo"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        SvcResult EndDocumentProfileEdit(RequestMessage request, DocumentProfileInfo docProfileInfo);

        /// <summary>
        /// ドキュメントプロフィール編集終了(エラー発生)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool CloseDocumentProfileEdit(RequestMessage request);
        /// <summary>
        /// ドキュメントプロフィール削除
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool DeleteDocumentProfile(RequestMessage request);

        /// <summary>
        /// Batch Scan開始の時の書類プロフィールのステータス 変更
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        SvcResult CheckProfileBeforeBatchScan(RequestMessage request);

        /// <summary>
        /// ドキュメントプロフィールステータス変更
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        SvcResult ChangeDocumentProfileStatus(RequestMessage request);
        #endregion

        #region ジョブ管理

        /// <summary>
        /// 中断後の処理（ジョブフォルダをテラコピー終了後 中断ジョブリストに追加
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool AfterJobSuspend(RequestMessage request);
        /// <summary>
        /// 中断ジョブリストの取得
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        List<SuspendJobBean> GetJobList(RequestMessage request);

        /// <summary>
        /// 文書中断情報の更新
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        SvcResult EditSuspendedJob(RequestMessage request);
        /// <summary>
        /// リリースジョブ準備終了
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool EndJobRelease(RequestMessage request);
        /// <summary>
        /// ジョブキャンセル
        /// </summary>
        /// <param name="request"></param>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        void CancelJob(RequestMessage request);

        /// <summary>
        /// 中断されたジョブの削除
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool DeleteSuspendJob(RequestMessage request);

        /// <summary>
        /// Clientダウン等でプロフィールのステータスをアイドルに変更する
        /// </summary>
        /// <param name="request"></param>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        void ClearUserDocumentProfileStatus(RequestMessage request);
        /// <summary>
        /// Takes plain strings instead of a RequestMessage, so no user, IP or role travels with
        /// this call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool EditJobInfo(string strJobID, string strComNodeName, string strVal);
        /// <summary>
        /// Path list for a suspended job, keyed by the passed bean.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        List<string> GetServerJobFilePathList(SuspendJobBean suspendJobBean);
        #endregion

        /// <summary>
        /// プロフィール設定ファイル先を取得する。
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        List<String> GetProfileFilePathList(RequestMessage request);

        /// <summary>
        /// File names go in directly, not a RequestMessage. The parameter name is misspelled but is
        /// part of the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        List<string> GetProfileIconPathsList(string[] documenTypeFileNameList);

        /// <summary>
        /// プロフィールに対象のジョブが存在するかどうかの判断
        /// </summary>
        /// <param name="profileName"></param>
        /// <param name="includeReleasedJob"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        bool IsProfileHasJob(string profileName, bool includeReleasedJob);

        /// <summary>
        /// Client が Connectする
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        bool Connect();

        /// <summary>
        /// ClientからStorageへのKeep Aliveを送信する
        /// </summary>
        /// <param name="request"></param>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        void KeepAlive(RequestMessage request);

        /// <summary>
        /// サーバー負荷調査
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        bool CheckAddNewDoc();

        /// <summary>
        /// リリース制御ようのポートを取得する
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        string GetReleaseControlPort();

        /// <summary>
        /// リリース制御ようのポートを設定する
        /// </summary>
        /// <param name="port"></param>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        void SetReleaseControlPort(string port);

        /// <summary>
        /// イメージリリースパスの空き容量を取得する
        /// </summary>
        /// <returns>空き容量</returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        Int64 GetDiskFreeSpace();

        /// <summary>
        /// Storageのバージョンを取得する
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        string GetStorageVersion();

        /// <summary>
        /// Servrで対応するClientのバージョンリストを取得する
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        string[] GetSupportClientVersionList();

        /// <summary>
        /// ScannerプロフィールのPathを取得する
        /// </summary>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        string GetScannerProfilePath();

        /// <summary>
        /// ScannerProfileを編集する(AdminからのRequestのみ受ける)
        /// ProfileがすでにLockされていたらLockの人を伝えて終了する。
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        SvcResult EditScannerProfile(RequestMessage request);

        /// <summary>
        /// ScannerProfileの編集を終了し、ロックを解除する(AdminからのRequestのみ受ける)
        /// </summary>
        /// <param name="request"></param>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        void EndEditScannerProfile(RequestMessage request);

        /// <summary>
        /// ドキュメントプロフィールファイルのエントリを更新する
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        bool UpdateDocumentProfile(RequestMessage request);

        /// <summary>
        /// サンプルプロフィールを編集する
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(StorageEx))]
        SvcResult ResetSampleProfile(RequestMessage request);

        /// <summary>
        /// Liveness check of another client, as distinct from KeepAlive, which reports the caller
        /// itself.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        bool IsClientAlive(RequestMessage request);

        /// <summary>
        /// Uses EventMessage and EventLogType from the request.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        void ReportEvent(RequestMessage request);

        /// <summary>
        /// Takes a RequestMessage so the service knows who asks; the counter value is an int.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        int GetBatchCounter(RequestMessage request);

        /// <summary>
        /// Paired with RequestType.GET_MAX_PROFILE_NUM.
        /// </summary>
        [OperationContract()]
        [FaultContract(typeof(StorageEx))]
        int GetMaxDocumentProfileNumber(RequestMessage request);
    }
    #endregion

    #region Transmission 用IF
    /// <summary>
    /// Transfer contract. Unlike IProfile it declares no FaultContract, so a service exception
    /// reaches the client as an untyped fault; outcomes are expected in TransmissionState and
    /// ExMessage. SetTransChecker returns a key that SetAuthorization and CloseTransChecker take,
    /// so the call order is open, authorize, then close.
    /// </summary>
    [ServiceContract()]
    public interface ITransmission
    {
        /// <summary>
        /// アップロード
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="authorization"></param>
        /// <returns></returns>   
        [OperationContract]
        FileTransmissionMessage UploadFile(FileTransmissionMessage msg, TransmissionAuthorization authorization);
        /// <summary>
        /// ダウンロード　
        /// </summary>
        /// <param name="downloadFileName">ダウンロードしたいファイル名 （ジョブファイルの場合ジョブ番号）</param>
        /// <param name="transmissionState">送信状態</param>
        /// <param name="authorization">認証書</param>
        /// <param name="doMd5Check">MD5チェックを行うか</param>
        /// <returns>ファイルトラスミッションメージ　</returns>
        [OperationContract]
        FileTransmissionMessage DownloadFile(string downloadFileName, TransmissionState transmissionState, TransmissionAuthorization authorization, bool doMd5Check);


        /// <summary>
        /// ファイルの情報を参照
        /// </summary>
        /// <param name="fi">ファイル log id</param>
        /// <returns>サーバーに保存された　ファイルinfo</returns>
        [OperationContract]
        FileInfoCheckMessage GetFileInfoOnStorage(FileInfoCheckMessage fi);

        /// <summary>
        /// ファイル参照
        /// </summary>
        /// <param name="fileFullName">リファレンスしたいファイルフルパス</param>
        /// <param name="md5">MD5コード</param>
        /// <returns>ファイルあり/なし</returns>
        [OperationContract]
        bool CheckFile(string fileFullName, string md5);

        /// <summary>
        /// ファイルチェック開始
        /// </summary>
        /// <param name="fielList">チェック対象ファイルリスト</param>
        /// <returns>キー</returns>
        [OperationContract]
        string SetTransChecker(string[] fielList);
        
        /// <summary>
        /// 認証状態の記憶
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="authorization">認証情報</param>
        [OperationContract]
        void SetAuthorization(string key, TransmissionAuthorization authorization);

        /// <summary>
        /// ファイルチェック終了
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>成功/失敗</returns>
        [OperationContract]
        bool CloseTransChecker(string key);

        /// <summary>
        /// ファイル存在チェック
        /// </summary>
        /// <param name="fileName">ファイル log id</param>
        /// <returns>ファイルがあるかどうか</returns>
        [OperationContract]
        bool IsFileExistOnServer(string fileName);

        /// <summary>
        /// プロフィールアップロード終了の処理
        /// </summary>
        /// <param name="profielName">プロフィール名</param>
        /// <returns>失敗リスト</returns>
        [OperationContract]
        string DoProfileUploadEnd(string profielName);

        /// <summary>
        /// ダウンロードファイル最終アクセス時刻更新
        /// </summary>
        /// <param name="authorization">認証書</param>
        /// <returns>成功/失敗</returns>
        [OperationContract]
        bool RefreshDownloadTime(TransmissionAuthorization authorization);
    }
    #endregion
}
