using System;
using System.Windows;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// SyncDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class SyncDialog : Window
    {
        /// <summary>
        /// Complete
        /// </summary>
        public bool Complete { get; set; }
        /// <summary>
        /// DialogResult
        /// </summary>
        public bool result { get; set; }

        private DispatcherTimer timer;

        public SyncDialog()
        {
            Complete = false;
            result = true;
            InitializeComponent();
        }

        /// <summary>
        /// Complete and result are set in the constructor, not here, so values set before the window
        /// loads are kept.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(50);
            timer.Tick += timer_Tick;
            timer.Start();
            Closed += (s, args) => timer.Stop();
        }

        /// <summary>
        /// Checks Complete every 50 ms on the UI thread. This lets another thread finish work
        /// without touching the window directly.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (Complete)
            {
                timer.Stop();
                // Setting DialogResult closes the window and ends ShowDialog with this value (true
                // unless changed after load).
                DialogResult = result;
            }
        }
    }
}
