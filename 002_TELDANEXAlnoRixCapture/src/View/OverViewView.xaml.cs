/*
 * Window code-behind that creates its OverViewViewModel when loaded, gives the view model a
 * reference back to the window, and focuses the close button. A click on the data grid opens a
 * help topic chosen by the OverView2 text of the first selected cell's row. Errors in each handler
 * are logged instead of thrown.
 */
namespace TELDANEX.AlnoRix.Capture.View
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.Properties;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Model;

    public partial class OverViewView : Window
    {
        /// <summary>
        /// Returns null before WindowLoaded has run, or when the DataContext is of another type.
        /// </summary>
        public OverViewViewModel VM
        {
            get
            {
                return this.DataContext as OverViewViewModel;
            }
        }
        public OverViewView()
        {
            try
            {
                this.InitializeComponent();
                // The view model is created on Loaded, not here, so VM stays null until the window
                // has loaded.
                this.Loaded += WindowLoaded;
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to OverViewView.ErrorCode:{0}", ex.Message)
                    );
            }
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new OverViewViewModel();
                this.VM.view = this;
                this.btnClose.Focus();
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to OverViewView_Loaded.ErrorCode:{0}", ex.Message)
                    );
            }
        }

        private void dataGridOverView_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returns quietly when the grid has no selected cell or the first cell has no row
                // item.
                if (dataGridOverView == null || dataGridOverView.SelectedCells == null 
                    || dataGridOverView.SelectedCells.Count <= 0 || dataGridOverView.SelectedCells[0].Item == null)
                {
                    return;
                }
                // Rows that are not OverViewModel are ignored.
                OverViewModel model = dataGridOverView.SelectedCells[0].Item as OverViewModel;
                if (model != null)
                {
                    // Each help topic matches either the normal or the Basic string; for example,
                    // OverviewInfo8 text opens topic 2, and any other text opens nothing.
                    if (model.OverView2.Equals(TELDANEX.AlnoRix.Capture.Properties.Strings.OverviewInfo6) || model.OverView2.Equals(TELDANEX.AlnoRix.Capture.Properties.Strings.OverviewInfo6_Basic))
                    {
                        TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowHelp(1);

                    }
                    else if (model.OverView2.Equals(TELDANEX.AlnoRix.Capture.Properties.Strings.OverviewInfo8) || model.OverView2.Equals(TELDANEX.AlnoRix.Capture.Properties.Strings.OverviewInfo8_Basic))
                    {
                        TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowHelp(2);

                    }
                    else if (model.OverView2.Equals(TELDANEX.AlnoRix.Capture.Properties.Strings.OverviewInfo10) || model.OverView2.Equals(TELDANEX.AlnoRix.Capture.Properties.Strings.OverviewInfo10_Basic))
                    {
                        TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ShowHelp(3);
                    }
                }
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to OverViewView_Loaded.ErrorCode:{0}", ex.Message)
                    );
            }
        }
    }
}
