/*
 * Keeps an undo/redo history of batch states, up to ten deep copies, with currCacheIndex marking
 * the state in view. DoneEdit drops any redo entries past the current one, appends a copy and
 * moves the index, discarding the oldest entry when the list is full. Undo and Redo move the index
 * by one and return a fresh copy of the entry there. Copies are made both when storing and when
 * returning, so a caller's later edits do not change the stored history. Clear empties the list
 * and returns the index to -1.
 */
using System;
using System.Collections;
using System.Reflection;
using TELDANEX.AlnoRix.Capture.API.Util;
using TELDANEX.AlnoRix.Capture.TWAIN;

namespace TELDANEX.AlnoRix.Capture.API.Batch
{
    /// <summary>
    /// BatchCacheMangerクラス
    /// </summary>
    public class BatchCacheManager
    {
        #region メンバ変数
        /// <summary>保持数</summary>
        private const int cacheSize = 10;
        /// <summary>シングルトン用インスタンス</summary>
        private static BatchCacheManager instance = null;
        /// <summary>batchInfo保持用のリスト</summary>
        private ArrayList batchInfoList;
        /// <summary>現在のキャッシュのindex</summary>
        private int currCacheIndex = -1;

        #endregion
        #region プロパティ

        /// <summary>
        /// インスタンスを取得する。
        /// </summary>
        public static BatchCacheManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BatchCacheManager();
                }
                return instance;
            }
        }

        #endregion
        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ(privateのみ)
        /// </summary>
        private BatchCacheManager()
        {
            batchInfoList = ArrayList.Synchronized(new ArrayList());
        }
        #endregion

        #region メソッド

        /// <summary>
        /// キャッシュをクリアする
        /// </summary>
        public void Clear()
        {
            Logger.Default.Debug(string.Format("BatchCacheManager.cs Start:{0}", MethodBase.GetCurrentMethod()));

            batchInfoList.Clear();
            // -1 means nothing is in view; the next DoneEdit raises it to 0.
            currCacheIndex = -1;

            Logger.Default.Debug(string.Format("BatchCacheManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// Undo可能かを判定する
        /// </summary>
        public bool IsEnableUndo()
        {
            Logger.Default.Debug(string.Format("BatchCacheManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            Logger.Default.Debug(string.Format("BatchCacheManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            // Index 0 is the oldest state kept and cannot itself be undone, so undo needs at least
            // two entries.
            return (this.currCacheIndex > 0);
        }

        /// <summary>
        /// Redoできるかを判定する
        /// </summary>
        public bool IsEnableRedo()
        {
            Logger.Default.Debug(string.Format("BatchCacheManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            Logger.Default.Debug(string.Format("BatchCacheManager.cs End:{0}", MethodBase.GetCurrentMethod()));
            // True only when entries exist after the current one, which happens after Undo and
            // lasts until the next DoneEdit.
            return (this.currCacheIndex + 1 < this.batchInfoList.Count);
        }

        /// <summary>
        /// redoする
        /// </summary>
        public void Redo(out BatchInfo batchInfo)
        {
            Logger.Default.Debug(string.Format("BatchCacheManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            BatchInfo tmpBatch = null;
            batchInfo = null;
            if (IsEnableRedo())
            {
                tmpBatch = this.batchInfoList[this.currCacheIndex + 1] as BatchInfo;
                // The index advances even if the entry is not a BatchInfo, in which case null is
                // returned.
                if (tmpBatch != null)
                {
                    batchInfo = CommonFunc.Instance.DeepCopy<BatchInfo>(tmpBatch);
                }
                currCacheIndex++;
            }
            Logger.Default.Debug(string.Format("BatchCacheManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// undoする
        /// </summary>
        public void Undo(out BatchInfo batchInfo)
        {
            Logger.Default.Debug(string.Format("BatchCacheManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            BatchInfo tmpBatch = null;
            batchInfo = null;
            if (IsEnableUndo())
            {
                tmpBatch = this.batchInfoList[this.currCacheIndex - 1] as BatchInfo;
                if (tmpBatch != null)
                {
                    batchInfo = CommonFunc.Instance.DeepCopy<BatchInfo>(tmpBatch);
                }
                currCacheIndex--;
            }
            Logger.Default.Debug(string.Format("BatchCacheManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// 編集の確定を行う
        /// </summary>
        public void DoneEdit(BatchInfo batchInfo)
        {
            Logger.Default.Debug(string.Format("BatchCacheManager.cs Start:{0}", MethodBase.GetCurrentMethod()));
            BatchInfo copiedBatchInfo = CommonFunc.Instance.DeepCopy<BatchInfo>(batchInfo);

            //表示中のキャッシュより後のアクションを削除
            if (this.currCacheIndex + 1 < batchInfoList.Count)
            {
                this.batchInfoList.RemoveRange(currCacheIndex + 1, batchInfoList.Count - (currCacheIndex + 1));
            }

            //キャッシュ数が最大数より小さい場合は、インデックスを更新する
            if (this.batchInfoList.Count < cacheSize)
            {
                currCacheIndex++;
            }
            else
            {
                //もしキャッシュ数を超えた場合、先頭のリソースを削除する
                this.batchInfoList.RemoveAt(0);
            }

            //キャッシュに格納する。
            this.batchInfoList.Add(copiedBatchInfo);
            Logger.Default.Debug(string.Format("BatchCacheManager.cs End:{0}", MethodBase.GetCurrentMethod()));
        }
        #endregion
    }
}
