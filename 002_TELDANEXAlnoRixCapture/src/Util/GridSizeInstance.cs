using System;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture
{
    /// <summary>
    /// The widths of the list panes of the profile lists and the browse view, kept in the settings.
    /// </summary>
    public static class GridSizeInstance
    {
        /// <summary>
        /// The narrowest browse list.
        /// </summary>
        private const double MIN_BROWSE_LIST_WIDTH = 198d;

        /// <summary>
        /// The width a profile list takes when it has no room beside the summary.
        /// </summary>
        private const double DEFAULT_DOC_LIST_WIDTH = 512d;

        /// <summary>
        /// The width of the thumbnail list of the browse view.
        /// </summary>
        public static double BrowseViewGridWidth()
        {
            return Math.Max(GlobalVariablesModel.settings.m_dBrowseListWidth, MIN_BROWSE_LIST_WIDTH);
        }

        /// <summary>
        /// The width of the profile list: the saved width beside the summary, else all the room
        /// the main window gives.
        /// </summary>
        /// <param name="bShowSummaryChecked">the summary has just been switched on</param>
        public static double GetDocListViewGridWidth(bool bShowSummaryChecked)
        {
            double dAvailable = GetAvailableWidth();
            if (!GlobalVariablesModel.settings.m_bShowSummaryForView)
            {
                return dAvailable > 0 ? dAvailable : DEFAULT_DOC_LIST_WIDTH;
            }
            if (bShowSummaryChecked && dAvailable > 0 && GlobalVariablesModel.settings.m_dDocListWidth > dAvailable)
            {
                GlobalVariablesModel.settings.m_dDocListWidth = DEFAULT_DOC_LIST_WIDTH;
            }
            return GlobalVariablesModel.settings.m_dDocListWidth;
        }

        /// <summary>
        /// Keeps the width of the profile list while the summary is shown beside it.
        /// </summary>
        public static void SetDocListViewGridWidth(double dWidth, bool bShowSummaryChecked)
        {
            if (GlobalVariablesModel.settings.m_bShowSummaryForView && dWidth > 0)
            {
                GlobalVariablesModel.settings.m_dDocListWidth = dWidth;
            }
        }

        /// <summary>
        /// The width of the main window less its margins (29 and 30), 0 before it is shown.
        /// </summary>
        private static double GetAvailableWidth()
        {
            if (App.mainWin == null)
            {
                return 0d;
            }
            return App.mainWin.RenderSize.Width - 29d - 30d;
        }
    }
}
