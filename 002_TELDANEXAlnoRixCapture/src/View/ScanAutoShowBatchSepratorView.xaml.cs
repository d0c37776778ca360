/*
 * Yes/No dialog window backed by a ScanAutoShowBatchSepratorViewModel. It shows the system
 * question icon and starts with focus on the Yes button. Yes sets DialogResult to true and No sets
 * it to false, and that result is returned to the caller of ShowDialog.
 */
namespace TELDANEX.AlnoRix.Capture.View
{
    using TELDANEX.AlnoRix.Capture.Util;
    using TELDANEX.AlnoRix.Capture.ViewModel;
    using System;
    using TELDANEX.AlnoRix.Capture.Proc.Interface;
    using TELDANEX.AlnoRix.Capture.Model;
using System.Windows.Controls;

    public partial class ScanAutoShowBatchSepratorView : System.Windows.Window
    {
        public ScanAutoShowBatchSepratorView()
        {
            try
            {
                // A failure anywhere in this setup is logged, and the window is still returned.
                this.InitializeComponent();
                this.DataContext = new ScanAutoShowBatchSepratorViewModel();
                if (!TELDANEX.AlnoRix.Capture.Model.GlobalVariablesModel.LANGUAGESTYLE.m_bArabicStyle)
                {
                    this.iconQuestion.Source = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetSystemIcon("Question");
                }
                else
                {
                    this.iconQuestion.Source = TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.GetSystemIcon("Question");
                }
                //Focus Yes button
                this.BtnYes.Focus();
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to ScanCompleteBatchView.ErrorCode:{0}", ex.Message)
                    );
            }
        }

        private void BtnYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult closes a window opened with ShowDialog; on a window not
                // shown as a dialog it throws InvalidOperationException, which is logged here.
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to BtnYes_Click.ErrorCode:{0}", ex.Message)
                    );
            }
        }

        private void BtnNo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The false result reaches the caller of ShowDialog, with the same exception
                // handling as Yes.
                this.DialogResult = false;  
            }
            catch (Exception ex)
            {
                TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities.LoggerPSC.Default.Error(
                        string.Format("Failed to BtnNo_Click.ErrorCode:{0}", ex.Message)
                    );
            }
        }
    }
}
