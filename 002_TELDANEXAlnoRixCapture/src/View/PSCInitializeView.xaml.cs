/*
 * Shows a splash window that, once loaded, sets its image, centers itself on the primary screen
 * and starts a one-shot timer. The timer callback runs App.StartProc for the scan process off the
 * UI thread, then posts ClosePSCWindow to the UI dispatcher, which sets App.m_bInitializeViewClose
 * and closes the window.
 */
namespace TELDANEX.AlnoRix.Capture.View {
    using System;
using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
using System.Windows.Interop;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Model;
    using System.Threading;
    using System.Timers;
    using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
    using System.CodeDom.Compiler;
    
    public partial class PSCInitializeView : System.Windows.Window {

    /// <summary>
    /// One-shot timer created in PSC_Loaded; no Interval is set, so it fires after the 100 ms
    /// default of System.Timers.Timer.
    /// </summary>
    private System.Timers.Timer tTimer;

    PSCInitializeViewModel viewmodel;
        
        public PSCInitializeView() {
            try {
                this.InitializeComponent();
                viewmodel = new PSCInitializeViewModel();
                this.DataContext = viewmodel;
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to PSCInitializeView.ErrorCode:" + objException.Message);
		    }        
        }

        private void PSC_Loaded(object sender, RoutedEventArgs e) {
            try {
                if( viewmodel != null ) {
                    // The image URI is absolute, built from Const.CURRENTDIRECTORY, so it does not
                    // depend on the window's base URI.
                    viewmodel.ImageSource = new BitmapImage(new Uri((Const.CURRENTDIRECTORY + "\\assets\\img_splashWindow_pscLite.png")));
                }
                this.tTimer = new System.Timers.Timer();
                this.tTimer.AutoReset = false;
                this.tTimer.Elapsed += new ElapsedEventHandler(TimedEvent);
                this.tTimer.Start();

                Point pDpiScalePoint = this.GetDpiScaleFactor();
                // Left and Top first hold the primary screen size in physical pixels, and the
                // lines below turn that into device-independent units offset from the center. With
                // width 1920 and scale 1.25, Left = (960 - 412.5) / 1.25 = 438, which is 330 units
                // left of the center at 768; Top ends 145 units above the center.
                this.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                this.Top = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                double dpiScaleX = pDpiScalePoint.X;
                double dpiScaleY = pDpiScalePoint.Y;
                this.Left = (this.Left / 2 - 330 * dpiScaleX) / dpiScaleX;
                this.Top = (this.Top / 2 - 145 * dpiScaleY) / dpiScaleY;
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to PSC_Loaded.ErrorCode:" + objException.Message);
		    }
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, so the window is touched only through the
        /// dispatcher, and the culture is set on this thread before StartProc runs.
        /// </summary>
        public void TimedEvent(object source , ElapsedEventArgs e) {
            try {
		        Thread.CurrentThread.CurrentUICulture = Utilities.GetThreadCultureInfo();
				App.StartProc(CommonFunc.PROC_KEY.SCAN);
                Application.Current.Dispatcher.BeginInvoke(
                    (Action) (() =>
                        {
                            this.ClosePSCWindow();
                        }
                    )
                );
                // AutoReset is false, so the timer would not fire again; detaching and stopping
                // drop the subscription as well.
                tTimer.Elapsed -= TimedEvent;
                this.tTimer.Stop();
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to TimedEvent.ErrorCode:" + objException.Message);
		    }
        }

        private void ClosePSCWindow() {
            try {
                App.m_bInitializeViewClose = true;
                // For a window shown with ShowDialog, setting DialogResult makes ShowDialog return
                // false.
                DialogResult = false;
                this.Close();
            }
            catch (System.Exception objException) {
			    LoggerPSC.Default.Error("Failed to ClosePSCWindow.ErrorCode:" + objException.Message);
		    }        
        }
    }
}
