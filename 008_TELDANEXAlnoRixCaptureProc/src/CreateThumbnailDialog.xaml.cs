/*
 * Shows a wait dialog that closes itself once thumbnail creation has caught up. On load it starts
 * a 100 ms dispatcher timer, and each tick compares the main window's CreateThumbnailCnt with
 * ThreadCreateImage.CreateFileCnt.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// サムネイル作成通知
    /// </summary>
    public partial class CreateThumbnailDialog : Window
    {
        private MainWindow MainWin
        {
            get { return App.mainWin; }
        }

        private DispatcherTimer timer;

        public CreateThumbnailDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ロード時の処理を行います
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.timer = new DispatcherTimer();
            this.timer.Interval = TimeSpan.FromMilliseconds(100);
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.timer.Start();
        }

        /// <summary>
        /// タイマー発生時の処理を行います
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (this.MainWin.CreateThumbnailCnt == ThreadCreateImage.CreateFileCnt)
            {
                //作成済み件数と通知件数が等しければ終了する
                this.timer.Stop();
                // Setting DialogResult closes the window and returns true to the caller when it
                // was opened with ShowDialog. The timer is stopped first so no later tick runs
                // against the closed dialog.
                this.DialogResult = true;
            }
        }
    }
}
