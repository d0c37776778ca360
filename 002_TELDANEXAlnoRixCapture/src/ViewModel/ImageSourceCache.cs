/*
 * Hands out a shared ImageSourceCache held only through a weak reference, so the garbage collector
 * can reclaim it once no caller holds it, and the next call then creates and registers a new one.
 * Each call builds a candidate first and returns either the live registered instance or that
 * candidate. A nested entity pairs an ImageSource with its key and a use counter.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Reflection;
using System.Windows.Media;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// キャッシュの機能を提供します。
    /// </summary>
    internal class ImageSourceCache
    {
        #region "private fields"
        // ImageSourceCacheをシングルトンに
        static WeakReference singleton_ImageSourceCache;
        #endregion

        #region "public methods"
        /// <summary>
        /// インスタンスを生成する
        /// </summary>
        public static ImageSourceCache singleton()
        {
            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Built before the check so there is something to return if registration throws; when
            // a live instance already exists, this candidate is discarded.
            ImageSourceCache createItem = new ImageSourceCache();
            try
            {
                // A null reference means first use, and IsAlive false means the earlier instance
                // was collected; either way the candidate is registered.
                if (singleton_ImageSourceCache != null && singleton_ImageSourceCache.IsAlive)
                {
                    LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
                    return singleton_ImageSourceCache.Target as ImageSourceCache;
                }
                else
                {
                    singleton_ImageSourceCache = new WeakReference(createItem);
                }

            }
            catch (Exception ex)
            {
                // On failure the candidate is still returned, just not registered.
                LoggerPSC.Default.Error(string.Format("Failed to singleton.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("ScanBrowseItemViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
            return createItem;

        }
        #endregion

        #region "private Class"
        /// <summary>
        /// キャッシング対象のイメージソースを保持するためのエンティティとなるクラス
        /// </summary>
        private class ImageSourceCacheItem
        {
            /// <summary>
            /// このアイテムがキャッシングデータとして使用された回数をカウント
            /// </summary>
            public uint cachedCount { get; set; }
            /// <summary>
            /// この参照データを取得するためのkey
            /// </summary>
            public string key { get; set; }
            /// <summary>
            /// キャッシュの対象となるImageSource
            /// </summary>
            public ImageSource imageSource { get; set; }
        }   // end of class ImageSourceCacheItem
        #endregion
    }   // end of class ImageSourceCache

}   // end of namespace TELDANEX.AlnoRix.Capture.ViewModel
