/*
 * Modal waiting window. In callback mode it checks the main window's getCallBackResult flag once a
 * second and closes itself with a true dialog result as soon as the flag is set. In the other mode
 * no timer runs and the window stays until closed another way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace TELDANEX.AlnoRix.Capture.Proc
{
    /// <summary>
    /// CallBackDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CallBackDialog : Window
    {
        #region Private Property

        private MainWindow MainWin { get { return App.mainWin; } }

        #endregion

        #region Private Variable

        private DispatcherTimer timer;
        private bool isCallBackMode = true;

        #endregion

        #region Constructor

        public CallBackDialog()
        {
            InitializeComponent();
            isCallBackMode = true;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the component is initialized before the
        /// mode is overridden.
        /// </summary>
        public CallBackDialog(bool isCallBackMode)
            : this()
        {
            this.isCallBackMode = isCallBackMode;
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (isCallBackMode)
            {
                timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 1);
                timer.Tick += new EventHandler(timer_Tick);
                timer.Start();
                // Stops polling if the window is closed before the flag is set.
                Closed += (s, args) => timer.Stop();
            }
        }

        /// <summary>
        /// tick event for reading callback result
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (MainWin.getCallBackResult)
            {
                timer.Stop();
                // Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog
                // return true.
                DialogResult = true;
            }
        }

        #endregion
    }
}
