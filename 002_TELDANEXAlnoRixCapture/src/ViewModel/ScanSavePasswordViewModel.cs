/*
 * Supplies the password-entry dialog for saving protected files with its window title and text
 * direction. The title is captured from GetWinTitleInfo when the object is created. The flow
 * direction switches to right-to-left whenever the global Arabic-style flag is set.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// <para>クラス名：ScanSavePasswordViewModel</para>
    /// <para>クラス概要：スキャン保存重要ファイルパスワード入力画面のViewModelのクラス</para>
    /// </summary>    
    internal class ScanSavePasswordViewModel : ViewModel.WorkspaceViewModel
    {
        /// <summary>ウィンドウタイトル</summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();

        // メッセージ表示のフロー方向(Arabic用)
        public FlowDirection FlowDirec
        {
            get
            {
                // The flag is read on every get, and no notification is raised, so bindings pick
                // up a change only when they read the property again.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }

                return FlowDirection.LeftToRight;
            }
        }

        /// <summary>
        /// メインウィンドウタイトル
        /// </summary>
        public string MainWindowTitle
        {
            get
            {
                return m_strMainWindowTitle;
            }
            set
            {
                // Only writes through this property notify the view; writes to the public field do
                // not.
                m_strMainWindowTitle = value;
                OnPropertyChanged("MainWindowTitle");
            }
        }

        #region "コマンドメソッド"
        #endregion

    }
}
