/*
 * Attached properties that mirror a PasswordBox's text into a bindable Password property, because
 * PasswordBox.Password is not a dependency property. Setting Attach to true subscribes
 * PasswordChanged, which copies the box's text into Password. A change to Password from a binding
 * is written back into the box. IsUpdating is raised around the copy so the write-back does not
 * reassign the box the value it just produced.
 */
#region using

using System.Windows;
using System.Windows.Controls;

#endregion

namespace TELDANEX.AlnoRix.Capture.AdminTool.Util
{
    /// <summary>
    /// パスワードヘルパー
    /// </summary>
	public static class PasswordHelper
    {
        #region 属性
        /// <summary>
        /// The default is the empty string, and every change runs OnPasswordPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty = 
            DependencyProperty.RegisterAttached("Password"
            , typeof(string)
            , typeof(PasswordHelper)
            , new FrameworkPropertyMetadata(string.Empty, OnPasswordPropertyChanged));

        /// <summary>
        /// Each change runs Attach, which adds or removes the PasswordChanged subscription.
        /// </summary>
        public static readonly DependencyProperty AttachProperty = 
            DependencyProperty.RegisterAttached("Attach"
            , typeof(bool)
            , typeof(PasswordHelper)
            , new PropertyMetadata(false, Attach));

        /// <summary>
        /// Private flag that is true only during PasswordChanged, telling OnPasswordPropertyChanged
        /// that the new value came from the box itself.
        /// </summary>
        private static readonly DependencyProperty IsUpdatingProperty = 
            DependencyProperty.RegisterAttached("IsUpdating"
            , typeof(bool)
            , typeof(PasswordHelper));
        #endregion

        #region get/set method

        /// <summary>
        ///　アタッチを設定
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="value"></param>
        public static void SetAttach(DependencyObject dp, bool value)
        {
            dp.SetValue(AttachProperty, value);
        }

        /// <summary>
        /// アタッチを取得
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        public static bool GetAttach(DependencyObject dp)
        {
            return (bool)dp.GetValue(AttachProperty);
        }

        /// <summary>
        /// パスワードを取得
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        public static string GetPassword(DependencyObject dp)
        {
            return (string)dp.GetValue(PasswordProperty);
        }

        /// <summary>
        /// パスワードを設定
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="value"></param>
        public static void SetPassword(DependencyObject dp, string value)
        {
            dp.SetValue(PasswordProperty, value);
        }

        /// <summary>
        /// 更新中フラグを取得
        /// </summary>
        /// <param name="dp"></param>
        /// <returns></returns>
        private static bool GetIsUpdating(DependencyObject dp)
        {
            return (bool)dp.GetValue(IsUpdatingProperty);
        }

        /// <summary>
        /// 更新中フラグを設定
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="value"></param>
        private static void SetIsUpdating(DependencyObject dp, bool value)
        {
            dp.SetValue(IsUpdatingProperty, value);
        }

        #endregion
        /// <summary>
        /// パスワード欄が変更する場合のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private static void OnPasswordPropertyChanged(DependencyObject sender , DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing first keeps the assignment below from raising PasswordChanged and
            // looping back into SetPassword. Removing a handler that is not subscribed does
            // nothing, and doing -= before += keeps the handler from being added twice.
            var passwordBox = sender as PasswordBox;

            //パスワード欄変更時のイベント解除
            passwordBox.PasswordChanged -= PasswordChanged;

            //更新中でない場合、文字列を設定する。
            if (!(bool)GetIsUpdating(passwordBox))
            {
                // Skipped when the value came from the box, so the box is not reassigned its own
                // text.
                passwordBox.Password = (string)e.NewValue;
            }
            //パスワード欄変更時のイベント追加
            passwordBox.PasswordChanged += PasswordChanged;
        }
        /// <summary>
        /// パスワード欄更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private static void Attach(DependencyObject sender , DependencyPropertyChangedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            // Does nothing on any element that is not a PasswordBox.
            if (passwordBox == null) { return; }

            //旧データがtrueの場合
            if ((bool)e.OldValue)
            {
                //パスワード欄変更時のイベント解除
                passwordBox.PasswordChanged -= PasswordChanged;
            }

            //新データがtrueの場合
            if ((bool)e.NewValue)
            {
                //パスワード欄変更時のイベント追加
                passwordBox.PasswordChanged += PasswordChanged;
            }
        }
        /// <summary>
        /// 文字列を設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private static void PasswordChanged(object sender , RoutedEventArgs e)
        {
            // The flag is set before SetPassword, whose change callback runs synchronously, and
            // cleared after it, so only this write is marked as coming from the box.
            var passwordBox = sender as PasswordBox;

            //更新に設定する。
            SetIsUpdating(passwordBox , true);
            //パスワードを設定する。
            SetPassword(passwordBox , passwordBox.Password);
            //更新から解除する。
            SetIsUpdating(passwordBox , false);
        }
    }
}
