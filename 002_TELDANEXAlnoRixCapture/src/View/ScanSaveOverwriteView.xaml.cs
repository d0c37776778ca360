using System;
using System.Windows;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Interaction logic for ScanSaveOverwriteView.xaml: asks what to do with a file on FTP
    /// release. iWindowFlg 0 asks about a file that already exists (overwrite 2, skip 0, stop 1);
    /// iWindowFlg 1 reports a failed upload (skip 1, stop 2). bApply applies the answer to the
    /// files that follow.
    /// </summary>
    public partial class ScanSaveOverwriteView : Window
    {
        /// <summary>Answer: overwrite (iWindowFlg 0).</summary>
        private const int OVERWRITE_WARNING_OVERWRITE = 2;
        /// <summary>Answer: skip (iWindowFlg 0).</summary>
        private const int OVERWRITE_WARNING_SKIP = 0;
        /// <summary>Answer: stop (iWindowFlg 0).</summary>
        private const int OVERWRITE_WARNING_STOP = 1;
        /// <summary>Answer: skip (iWindowFlg 1).</summary>
        private const int PARA_FILEWARNING_SKIP = 1;
        /// <summary>Answer: stop (iWindowFlg 1).</summary>
        private const int PARA_FILEWARNING_STOP = 2;

        /// <summary>
        /// The answer; in as the current value, out as the chosen one.
        /// </summary>
        public int iResult { get; set; }

        /// <summary>
        /// Whether the answer applies to the following files too.
        /// </summary>
        public bool bApply { get; set; }

        /// <summary>
        /// 0: the file already exists, 1: the upload failed.
        /// </summary>
        public int iWindowFlg { get; set; }

        /// <summary>
        /// The name of the file concerned.
        /// </summary>
        public string strFileName { get; set; }

        /// <summary>
        /// ScanSaveOverwriteView を初期化します。
        /// </summary>
        public ScanSaveOverwriteView()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanSaveOverwriteView.ErrorCode:{0}", ex.Message));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DataContext = new ScanSaveOverwriteViewModel();
                this.chkApply.IsChecked = this.bApply;
                if (this.iWindowFlg == 0)
                {
                    this.txtMessage.Text = string.Format(Properties.Strings.MsgAskToOverwrite, this.strFileName);
                    this.BtnOverwrite.Visibility = Visibility.Visible;
                }
                else
                {
                    this.txtMessage.Text = string.Format(Properties.Strings.MsgReleaseFTPFailedToUpload, this.strFileName);
                    this.BtnOverwrite.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Window_Loaded.ErrorCode:{0}", ex.Message));
            }
        }

        private void Answer(int result)
        {
            try
            {
                this.iResult = result;
                this.bApply = this.chkApply.IsChecked == true;
                this.DialogResult = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Answer.ErrorCode:{0}", ex.Message));
            }
        }

        private void BtnOverwrite_Click(object sender, RoutedEventArgs e)
        {
            this.Answer(OVERWRITE_WARNING_OVERWRITE);
        }

        private void BtnSkip_Click(object sender, RoutedEventArgs e)
        {
            this.Answer(this.iWindowFlg == 0 ? OVERWRITE_WARNING_SKIP : PARA_FILEWARNING_SKIP);
        }

        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            this.Answer(this.iWindowFlg == 0 ? OVERWRITE_WARNING_STOP : PARA_FILEWARNING_STOP);
        }
    }
}
