/*
 * Supplies the scan-suspend confirmation dialog with its window title, captured from
 * GetWinTitleInfo when the object is created. It also gives a flow direction that is right-to-left
 * when the global Arabic-style flag is set.
 */
using TELDANEX.AlnoRix.Capture.Model;
using static TELDANEX.AlnoRix.Capture.Util.Const;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// <para>クラス名：ScanSuspendBatchViewModel</para>
    /// <para>クラス概要：スキャン中断確認画面のViewModelのクラス</para>
    /// </summary>    
    internal class ScanSuspendBatchViewModel : ViewModel.WorkspaceViewModel
    {
        /// <summary>ウィンドウタイトル</summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();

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
                m_strMainWindowTitle = value;
                // The view sees the new title only when it is set through this property, not
                // through the public field.
                OnPropertyChanged("MainWindowTitle");
            }
        }

        // メッセージ表示のフロー方向(Arabic用)
        public FlowDirection FlowDirec
        {
            get
            {
                // The flag is read on every get, with no change notification.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }

                return FlowDirection.LeftToRight;
            }
        }
    }
}
