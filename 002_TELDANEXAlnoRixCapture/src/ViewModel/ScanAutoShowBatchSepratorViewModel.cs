/*
 * Supplies the dialog's window title, read once from GlobalVariablesModel.GetWinTitleInfo when the
 * view model is created; setting MainWindowTitle raises a change so the bound title refreshes.
 */
using System.Windows;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Properties;

namespace TELDANEX.AlnoRix.Capture.ViewModel
{
    class ScanAutoShowBatchSepratorViewModel : WorkspaceViewModel
    {
        #region MainWindowTitle
        public string m_strMainWindowTitle = GlobalVariablesModel.GetWinTitleInfo();

        /// <summary>
        /// Main window title show model name
        /// </summary>
        public string MainWindowTitle
        {
            get { return m_strMainWindowTitle; }

            set { m_strMainWindowTitle = value; OnPropertyChanged("MainWindowTitle"); }
        }
        #endregion

    }
}
