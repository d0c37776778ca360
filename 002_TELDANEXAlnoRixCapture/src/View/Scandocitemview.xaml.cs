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
