using System;
using System.Windows.Controls;
using System.Windows.Input;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ConfigDocItemView.xaml
    /// </summary>
    public partial class ConfigDocItemView : UserControl
    {
        public ConfigDocItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ConfigDocItem_MouseEnter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigDocItem_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                ((ConfigDocItemViewModel)this.DataContext).FunctionPanelVisbility = System.Windows.Visibility.Visible;
                ((ConfigDocItemViewModel)this.DataContext).EditBtnVisbility = System.Windows.Visibility.Visible;
                // The hover background is a shared brush, so every item highlights with the same
                // color.
                PanelBorder.Background = GlobalVariablesModel.m_brushItemBackground;              
                
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ConfigDocItem_MouseEnter.ErrorCode:{0}", ex.Message));
            }
                        
        }

        /// <summary>
        /// ConfigDocItem_MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigDocItem_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                ((ConfigDocItemViewModel)this.DataContext).FunctionPanelVisbility = System.Windows.Visibility.Hidden;
                ((ConfigDocItemViewModel)this.DataContext).EditBtnVisbility = System.Windows.Visibility.Hidden;
                PanelBorder.Background = GlobalVariablesModel.m_brushInfoBarWhite;             
                
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ConfigDocItem_MouseLeave.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Selects this profile before a tile button acts, so Edit, Clone and Delete take this tile's profile.
        /// </summary>
        private void ConfigDocItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((ConfigDocItemViewModel)this.DataContext).ItemClickedDown(sender, e);
        }

        /// <summary>
        /// Ends the click started in ConfigDocItem_PreviewMouseLeftButtonDown.
        /// </summary>
        private void ConfigDocItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((ConfigDocItemViewModel)this.DataContext).ItemClickedUp(sender, e);
        }

        /// <summary>
        /// Opens this profile for editing on a double click.
        /// </summary>
        private void ConfigDocItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((ConfigDocItemViewModel)this.DataContext).ItemDoubleClick(sender, e);
        }

        /// <summary>
        /// Selects this profile on touch, as ConfigDocItem_PreviewMouseLeftButtonDown does for the mouse.
        /// </summary>
        private void ConfigDocItem_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            ((ConfigDocItemViewModel)this.DataContext).ItemTouchedDown(sender, e);
        }

        /// <summary>
        /// Ends the touch started in ConfigDocItem_PreviewTouchDown.
        /// </summary>
        private void ConfigDocItem_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            ((ConfigDocItemViewModel)this.DataContext).ItemTouchedUp(sender, e);
        }
    }
}
