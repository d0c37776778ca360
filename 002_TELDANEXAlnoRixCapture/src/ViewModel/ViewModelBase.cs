/*
 * Gives view models a shared base: raising PropertyChanged for a named property, a debug-only
 * check that a name matches a real property, a display name, and a Dispose that hands cleanup to
 * an overridable OnDispose. When notifying or checking fails, the error is written to the log
 * instead of being thrown to the caller.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// Viewmodelの基底クラス
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {

        /// <summary>
        /// プロパティ変更時のイベント
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region メソッド

        /// <summary>
        /// プロパティ変更時の処理を行います
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            try
            {
                // The handler is copied to a local first, so a subscriber removed between the null
                // check and the call cannot leave a null delegate to invoke.
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    var e = new PropertyChangedEventArgs(propertyName);
                    handler(this, e);
                }
            }
            catch (Exception e)
            {
                //Viewmodelだからといって例外をスローしない。
                LoggerPSC.Default.Error(String.Format("Failed to OnPropertyChanged.ErrorCode:{0}", e.Message));
                return;
            }
        }

        /// <summary>
        /// オブジェクトのプロパティが存在するかどうかを確認する
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            try
            {
                // TypeDescriptor looks the name up among the object's properties as data binding
                // sees them, and returns null when nothing matches. Because the method is marked
                // Conditional("DEBUG"), calls to it are dropped from builds that do not define
                // that symbol.
                if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                {
                    string msg = "Invalid property name: " + propertyName;
                    // Even when throwing is enabled, the exception is caught by the catch below.
                    // An unknown name therefore always ends as a logged error and never reaches
                    // the caller.
                    if (this.ThrowOnInvalidPropertyName)
                        throw new Exception(msg);
                }
            }
            catch (Exception e)
            {
                //内部ログ（テキストログ）を出す
                //Viewmodelだからといって例外をスローしない。
                LoggerPSC.Default.Error(String.Format("Failed to VerifyPropertyName.ErrorCode:{0}", e.Message));
                return;
            }
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// プロパティ名が未登録の場合に、例外がスローされるかどうかを取得または設定します。
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName
        {
            get;
            private set;
        }

        /// <summary>
        /// 表示名を取得または設定します
        /// </summary>
        public virtual string DisplayName { get; protected set; }
        #endregion

        #region IDisposable メンバ
        /// <summary>
        /// オブジェクトの破棄を行います。継承先はOnDisposeをオーバライドして処理を追加してください。
        /// </summary>
        public void Dispose()
        {
            // Subclasses put their cleanup in OnDispose. WorkspaceViewModel calls Dispose on a
            // workspace just before removing it from its parent collection.
            this.OnDispose();
        }

        /// <summary>
        /// オブジェクト破棄時の処理を行います。
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        #endregion
    }
}
