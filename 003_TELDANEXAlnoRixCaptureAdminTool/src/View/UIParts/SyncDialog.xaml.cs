/*
 * Shows a modal wait dialog that closes once its public Complete flag is set. From Loaded on, a
 * DispatcherTimer checks the flag every 50 ms on the UI thread. When the flag is set, the timer
 * stops and result becomes the DialogResult. If the window closes any other way, the Closed
 * handler stops the timer.
 */
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View.UIParts
{
    /// <summary>
    /// SyncDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class SyncDialog : Window
    {
        System.Windows.Threading.DispatcherTimer timer;

        public bool Complete { get; set; }
        public bool result { get; set; }

        public SyncDialog()
        {
            // Both flags are set here, not on Loaded, so a result set before the dialog was shown
            // is kept.
            Complete = false;
            result = true;

            InitializeComponent();
            Closed += Window_Closed;
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            if (timer != null)
            {
                timer.Stop();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = System.TimeSpan.FromMilliseconds(50);
            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void timer_Tick(object sender, System.EventArgs e)
        {
            if (Complete)
            {
                timer.Stop();

                // For a window opened with ShowDialog, setting DialogResult closes it and makes
                // ShowDialog return this value.
                DialogResult = result;
            }
        }
    }
}
