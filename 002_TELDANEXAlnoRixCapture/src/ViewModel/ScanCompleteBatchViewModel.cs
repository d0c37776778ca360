/*
 * Supplies the dialog's window title, read once from GlobalVariablesModel.GetWinTitleInfo at
 * creation and settable with change notification, and a text direction that is right-to-left for
 * Arabic-style languages and left-to-right for every other language.
 */
using TELDANEX.AlnoRix.Capture.Model;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    class ScanCompleteBatchViewModel : WorkspaceViewModel
    {
        #region MainWindowTitle
        /// <summary>
        /// Evaluated once per instance at construction; later changes to the global title are not
        /// picked up.
        /// </summary>
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();

        /// <summary>
        /// Main window title show model name
        /// </summary>
        public string MainWindowTitle
        {
            get { return m_strMainWindowTitle; }

            set { m_strMainWindowTitle = value; OnPropertyChanged("MainWindowTitle"); }
        }

        /// <summary>
        /// Language FlowDirection
        /// </summary>
        public FlowDirection FlowDirec
        {
            get
            {
                // The direction is read from the global language style on each get, and no change
                // is raised, so bindings read it once.
                if (GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    return FlowDirection.RightToLeft;
                }
                else
                {
                    return FlowDirection.LeftToRight;
                }
            }
        }
        #endregion
    }
}
