/*
 * Supplies the layout direction for the aborted-confirmation view from the global language style
 * flags.
 */
using System.Windows;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    /// <summary>
    /// ConfigConfirmAbortedViewModelクラス
    /// </summary>
    internal class ConfigConfirmAbortedViewModel : WorkspaceViewModel
    {
        /// <summary>
        /// 言語設定の向きの制御
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // Right-to-left applies only under the Arabic style, and the value is recomputed
                // on every read without any change notification.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle == true)
                    return FlowDirection.RightToLeft;
                else
                    return FlowDirection.LeftToRight;
            }
        }
    }
}
