using System;
using System.Windows;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Interaction logic for ScanSavePasswordView.xaml: asks for the password of a saved PDF.
    /// The caller reads txtPsw after the dialog closes with OK.
    /// </summary>
    public partial class ScanSavePasswordView : Window
    {
        /// <summary>
        /// ScanSavePasswordView を初期化します。
        /// </summary>
        public ScanSavePasswordView()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanSavePasswordView.ErrorCode:{0}", ex.Message));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new ScanSavePasswordViewModel();
                this.txtPsw.Focus();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnOK_Click.ErrorCode:{0}", ex.Message));
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to BtnCancel_Click.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
