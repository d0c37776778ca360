using System;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Interaction logic for ScanSuspendBatchView.xaml: asks for the reason and the comment of a
    /// batch suspend.
    /// </summary>
    public partial class ScanSuspendBatchView : Window
    {
        /// <summary>
        /// The operator's comment, read after the dialog closes with OK.
        /// </summary>
        public string SuspendComment { get; set; }

        /// <summary>
        /// The chosen reason: the combo box index, in the order of Const.SCANSUSPEND_REASON
        /// (will resume, image quality, others).
        /// </summary>
        public int SuspendReason { get; set; }

        /// <summary>
        /// ScanSuspendBatchView を初期化します。
        /// </summary>
        public ScanSuspendBatchView()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanSuspendBatchView.ErrorCode:{0}", ex.Message));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new ScanSuspendBatchViewModel();
                this.txtReason.Text = Properties.Strings.StrSuspendReason;
                this.cmbReason.Items.Add(Properties.Strings.ScanSuspendComboWillResume);
                this.cmbReason.Items.Add(Properties.Strings.ScanSuspendComboImageQuality);
                this.cmbReason.Items.Add(Properties.Strings.ScanSuspendComboOthers);
                this.cmbReason.SelectedIndex = this.SuspendReason;
                this.txtComment.Text = this.SuspendComment;
                this.cmbReason.Focus();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        private void cmbReason_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbReason.SelectedIndex >= 0)
            {
                this.SuspendReason = this.cmbReason.SelectedIndex;
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SuspendComment = this.txtComment.Text;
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
