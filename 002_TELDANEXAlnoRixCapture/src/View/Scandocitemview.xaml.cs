using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Interaction logic for ScanDocItemView.xaml
    /// </summary>
    public partial class ScanDocItemView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ScanDocItemView()
        {
            // A failure in InitializeComponent is logged rather than thrown, so the item template
            // still builds, though its named parts may be null.
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanDocItemView.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A click on the tile goes to its view model, which starts the batch scan in single-click
        /// mode (or the test scan in the profile editor).
        /// </summary>
        private void ItemMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ScanDocItemViewModel vm = DataContext as ScanDocItemViewModel;
                if (vm != null)
                {
                    vm.ItemClickedDown(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemMouseLeftButtonDown.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A double click on the tile starts the batch scan when single-click mode is off.
        /// </summary>
        private void ItemMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ScanDocItemViewModel vm = DataContext as ScanDocItemViewModel;
                if (vm != null)
                {
                    vm.ItemDoubleClick(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemMouseDoubleClick.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// A touch on the tile; the view model ignores the mouse events a touch raises.
        /// </summary>
        private void ItemTouchDown(object sender, TouchEventArgs e)
        {
            try
            {
                ScanDocItemViewModel vm = DataContext as ScanDocItemViewModel;
                if (vm != null)
                {
                    vm.ItemTouchedDown(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ItemTouchDown.ErrorCode:{0}", ex.Message));
            }
        }

        private void MouseEnteredEvent(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                // Hover highlight; MouseLeavedEvent restores the white background. Both brushes
                // are shared global instances, not per item.
                PanelBorder.Background = GlobalVariablesModel.m_brushItemBackground;
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MouseEnteredEvent.ErrorCode:{0}", ex.Message));
            }
        }

        private void MouseLeavedEvent(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                PanelBorder.Background = GlobalVariablesModel.m_brushInfoBarWhite;
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to MouseLeavedEvent.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
