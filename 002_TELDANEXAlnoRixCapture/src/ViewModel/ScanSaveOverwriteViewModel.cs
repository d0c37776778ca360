/*
 * Supplies the overwrite-confirmation dialog with its window title and text direction. The title
 * is read once from GetWinTitleInfo when the object is created. The flow direction follows the
 * global Arabic-style flag.
 */
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// <para>クラス名：ScanSaveOverwriteViewModel</para>
    /// <para>クラス概要：スキャン保存上書き処理画面のViewModelのクラス</para>
    /// </summary>    
    internal class ScanSaveOverwriteViewModel : ViewModel.WorkspaceViewModel
    {
        /// <summary>ウィンドウタイトル</summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();

        // メッセージ表示のフロー方向(Arabic用)
        public FlowDirection FlowDirec
        {
            get
            {
                // The flag is checked each time the property is read, and no change notification
                // is raised for it, so a change in language takes effect only when the binding
                // reads it again.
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
                // Assigning the public field directly bypasses this notification; setting the
                // property updates the bound title.
                m_strMainWindowTitle = value;
                OnPropertyChanged("MainWindowTitle");
            }
        }

        #region "コマンドメソッド"
        #endregion

    }
}
