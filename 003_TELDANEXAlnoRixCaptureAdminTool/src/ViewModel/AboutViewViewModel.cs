/*
 * Backs the About dialog. The constructor formats a version line from a resource string and a
 * version read from the local-machine registry. CloseAbout closes the dialog through a view that
 * is held only weakly. Both steps catch their own exceptions, so a missing registry entry or an
 * absent view ends in an empty version or a logged error rather than a crash. The window title
 * comes from a helper when the field is initialised, and the text direction comes from a global
 * language flag.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using TELDANEX.AlnoRix.Capture.AdminTool.Properties;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.AdminTool.ViewModel
{
    /// <summary>
    /// AboutView ViewModel Class
    /// </summary>
    public class AboutViewViewModel : WorkspaceViewModel
    {
        #region Properties

        /// <summary>
        /// 親画面のウインドウタイトル
        /// </summary>
        public string MainWindowTitle
        {
            get { return m_strMainWindowTitle; }
            set
            {
                m_strMainWindowTitle = value;
                OnPropertyChanged("MainWindowTitle");
            }
        }

        /// <summary>
        /// アラビア対応追加
        /// </summary>
        public FlowDirection FlowDirec
        {
            // Recomputed on each read from Const.IsArabic and never raises change notification, so
            // bindings see a changed flag only when they read again.
            get
            {
                if (Const.IsArabic)
                    return FlowDirection.RightToLeft;
                else
                    return FlowDirection.LeftToRight;
            }
        }

        /// <summary>
        /// AlnoRixCaptureLiteバージョン
        /// </summary>
        private string pSCVersion;
        public string PSCVersion
        {
            get { return pSCVersion; }
            set
            {
                pSCVersion = value;
                OnPropertyChanged("PSCVersion");
            }
        }

        /// <summary>
        /// View保持用のWeakReference
        /// </summary>
        private WeakReference _viewHolder;
        /// <summary>
        /// Held weakly so this view model does not keep a closed dialog alive; the getter returns
        /// null both before a view is assigned and after it has been collected, and assigning null
        /// drops the reference.
        /// </summary>
        public View.AboutView view
        {
            get
            {
                if (_viewHolder == null || !_viewHolder.IsAlive) return null;
                return _viewHolder.Target as View.AboutView;
            }
            set
            {
                if (value == null)
                    _viewHolder = null;
                else
                    _viewHolder = new WeakReference(value);
            }
        }

        #endregion

        #region Members

        public string m_strMainWindowTitle = Utilities.SetWinInfo();

        #endregion

        #region ICommands & Actions

        RelayCommand _Command;

        public ICommand CloseAboutCommand
        {
            get
            {
                {
                    _Command = new RelayCommand(param => { CloseAbout(); }, null);
                    return _Command;
                }
            }
        }

        #endregion

        #region Constractor
        /// <summary>
        /// 画面読み込み時処理
        /// </summary>
        public AboutViewViewModel()
        {
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            try
            {
                // GetPSCVersion returns an empty string rather than throwing, so this catch is
                // left for failures in the resource lookup or the format string.
                PSCVersion = string.Format(Strings.AboutVersion0Lite, GetPSCVersion());
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AboutViewViewModel.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        #endregion

        #region Actions

        /// <summary>
        /// バージョン情報画面を閉じる
        /// </summary>
        public void CloseAbout()
        {
            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:Start", MethodBase.GetCurrentMethod()));

            // Setting DialogResult closes a window shown with ShowDialog; if no view was assigned
            // or it has been collected, the null view throws, the error is only logged, and
            // nothing closes.
            try
            {
                //閉じる
                view.DialogResult = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to CloseAbout.ErrorCode:{0}", ex.Message));
            }

            LoggerPSC.Default.Debug(string.Format("AboutViewViewModel.cs {0}:End", MethodBase.GetCurrentMethod()));
        }

        /// <summary>
        /// AlnoRixCaptureバージョン取得
        /// </summary>
        /// <returns></returns>
        private String GetPSCVersion()
        {
            RegistryKey Key = null;
            string PSCVer = "";
            try
            {
                // レジストリからDisplayVersionの値を取得
                Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TELDANEX\\AlnoRix Capture Lite");
                // A 64-bit process reads the native registry view first; the Wow6432Node path is
                // where keys written by a 32-bit installer appear to it.
                if (Key == null)
                {
                    // 取得できなかった場合、64bit用レジストリから再取得を試す
                    Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\TELDANEX\\AlnoRix Capture Lite");
                }
                if (Key != null)
                {
                    // GetValue returns null when DisplayVersion is absent, and a value of another
                    // type makes the cast throw, which the empty catch turns into the empty
                    // default.
                    PSCVer = (string)Key.GetValue("DisplayVersion");
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (Key != null)
                {
                    Key.Close();
                }
            }

            return PSCVer;
        }
        #endregion

    }
}
