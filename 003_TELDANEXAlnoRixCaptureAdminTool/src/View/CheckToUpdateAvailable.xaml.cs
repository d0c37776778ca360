using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using System.Text.RegularExpressions;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// CheckToUpdateAvailable.xaml の相互作用ロジック
    /// </summary>
    public partial class CheckToUpdateAvailable : Window
    {
        /// <summary>
        /// The duplicate of the timer object to give AutoHide function.
        /// </summary>
        private System.Threading.Timer timer;

        /// <summary>
        /// The magnitude of the flag relation to the close.
        /// </summary>
        private bool requireClose;

        /// <summary>
        /// The View Model Check ToUpdateAvailable View.
        /// </summary>
        public CheckToUpdateAvailableViewModel VM;

        /// <summary>
        /// The subordination information of the application. 
        /// </summary>
        private Arguments Arguments
        {
            get
            {
                // Shared resource filled in by the constructor from the command-line arguments;
                // null if the resource is missing or has another type.
                return this.FindResource("Arguments") as Arguments;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CheckToUpdateAvailable()
        {

            try
            {
                //Get command line argument.
                string[] commandLineArgs = System.Environment.GetCommandLineArgs();
                // The resource is looked up before InitializeComponent, so it has to come from
                // application or theme resources rather than this window's XAML.
                Arguments arguments = (Arguments)this.FindResource("Arguments");
                Arguments argument = new Arguments(commandLineArgs);
                // Copies into the shared resource instance so every FindResource lookup sees the
                // parsed values.
                argument.CopyTo(arguments);

                // Initialize the screen.
                InitializeComponent();
                VM = new CheckToUpdateAvailableViewModel();
                this.DataContext = VM;
                ((CheckToUpdateAvailableViewModel)this.DataContext).view = this;
            }
            catch (Exception e)
            {
                // Any failure is only logged, so the window can open without VM or an initialized
                // UI.
                LoggerPSC.Default.Error(String.Format("Failed to CheckToUpdateAvailable.ErrorCode:{0}", e.Message));
            }
        }

        /// <summary>
        /// Execute in the window Load.
        /// </summary>
        /// <param name="sender">Object to transmit events.</param>
        /// <param name="e">Information about the RoutedEvent.</param>
        private void windowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set timer object and time to hide.
                timer = new System.Threading.Timer(timerCallback, null, (this.Arguments.ShowupTime + this.Arguments.HoldingTime) * 1000, -1);

                // show IOCheckToUpdateAvailable window
                Utilities.m_bIsCheckToUpdateAcaliableWindowShow = true;
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CheckToUpdateAvailable_windowLoaded.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        /// Execute in the window Unload.
        /// </summary>
        /// <param name="sender">Object to transmit events.</param>
        /// <param name="e">Information about the RoutedEvent.</param>
        private void UnWindowLoad(object sender, RoutedEventArgs e)
        {
            // hide IOCheckToUpdateAvailable window
            Utilities.m_bIsCheckToUpdateAcaliableWindowShow = false;
        }

        private void Link_Click(object sender, RoutedEventArgs e)
        {
            // VM is null if the constructor failed, and then this click throws.
            Utilities.StartLink(this.VM.ShowLinkString);
        }

        /// <summary>
        /// The method of Auto Hide.
        /// </summary>
        /// <param name="obj">The parameter which does not have the meaning in this case.</param>
        private void timerCallback(object obj)
        {
            try
            {
                // The timer fires on a thread-pool thread, so the storyboard and Close must run on
                // the UI thread.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    // Two-phase hide: the first tick starts the fade-out and re-arms the timer for
                    // CloseTime seconds; the second tick closes the window.
                    if (!this.requireClose)
                    {
                        this.BeginStoryboard((Storyboard)(this.FindResource("OnUnloaded1")));
                        timer.Change((this.FindResource("Arguments") as Arguments).CloseTime * 1000, -1);
                        this.requireClose = true;
                    }
                    else
                    {
                        timer.Dispose();
                        // The timer is disposed before Close so no further callback can arrive
                        // after the window is gone.
                        this.Close();
                    }
                }));
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(String.Format("Failed to CheckToUpdateAvailable_windowLoaded.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
