/*
 * Keeps two process-wide flags: one marks that a scan operation is running, the other that the
 * driver side has been started. Each flag lives in its own small object, which also serves as the
 * lock for changing it. LockExecute is a test-and-set: it throws when the running flag is already
 * on, so only one caller gets through until UnlockExecute clears it. A caller that takes the flag
 * and never clears it leaves every later LockExecute throwing. SetInitFlag records the started
 * state, CheckInit turns a missing start into an exception, and the two status methods read the
 * flags without locking.
 */
using TELDANEX.ScandAllPRO;

namespace TELDANEX.ScandAllPRO
{
    /// <summary>
    /// ScandAllAPI本体クラス
    /// </summary>
    public class ScandAllApi
    {
        #region 公開メソッド

        /// <summary>
        /// 排他処理を行う。
        /// 既に他処理が開始している場合は、エラーにして処理を抜ける。
        /// </summary>
        internal static void LockExecute()
        {
            // Checking and setting inside one lock means two threads cannot both see the flag off
            // and both proceed.
            lock (isExecute)
            {
                // 処理実行中ならエラー
                if (isExecute.isExecuteScan)
                {
                    // The flag is left as it is here, so the caller that already holds it keeps
                    // it.
                    throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_IS_EXECUTE);
                }

                // 処理実行中状態に移行させる。
                isExecute.isExecuteScan = true;
            }
        }

        /// <summary>
        /// 処理実行中状態をOFFにする。
        /// </summary>
        internal static void UnlockExecute()
        {
            lock (isExecute)
            {
                // Clears the flag unconditionally; nothing records which caller set it, so any
                // call releases it.
                isExecute.isExecuteScan = false;
            }
        }

        /// <summary>
        /// 処理実行中状態かを取得する
        /// </summary>
        /// <returns>true:処理実行中</returns>
        internal static bool IsExecuteStatus()
        {
            // Read without the lock, so the value can change right after it is returned.
            return isExecute.isExecuteScan;
        }

        /// <summary>
        /// ドライバの機能が起動されているかのフラグをセットする
        /// </summary>
        /// <param name="isOn">フラグオン</param>
        internal static void SetInitFlag(bool isOn)
        {
            lock (isInit)
            {
                // 引数のフラグをセット
                isInit.isInitScanInstance = isOn;
            }
        }

        /// <summary>
        /// InitScanInstanceされていない場合は、エラーを投げる
        /// </summary>
        internal static void CheckInit()
        {
            lock (isInit)
            {
                //ドライバの機能が起動されていない場合
                if (!isInit.isInitScanInstance)
                {
                    //初期化エラーを返す
                    throw new ScandAllPROException(ScandAllPROException.SCANDALLPRO_ERR_NOT_INIT);
                }
            }
        }



        /// <summary>
        /// ドライバから制御可能か判別する
        /// </summary>
        /// <returns>true:制御可能,false:ドライバから制御不可能</returns>
        internal static bool IsInitStatus()
        {
            return isInit.isInitScanInstance;
        }

        #endregion

        #region フィールド
        /// <summary>
        /// スキャン処理の実行状態
        /// </summary>
        private class SyncExecuteClass
        {
            /// <summary>
            /// True＝処理実行中
            /// </summary>
            internal bool isExecuteScan = false;
        }
        /// <summary>
        /// Assigned only at type initialization and never replaced, so the same instance serves as
        /// the lock for every call.
        /// </summary>
        private static SyncExecuteClass isExecute = new SyncExecuteClass();

        /// <summary>
        /// 初期化フラグ
        /// </summary>
        private class SyncInitClass
        {
            /// <summary>
            /// True＝初期化中
            /// </summary>
            internal bool isInitScanInstance = false;
        }
        private static SyncInitClass isInit = new SyncInitClass();
        #endregion
    }

}
