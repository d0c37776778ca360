/*
 * Code-behind for the about window: the constructor loads the XAML, makes a new AboutViewViewModel
 * the DataContext, gives that view model a back-reference to this window and focuses the OK
 * button. Any exception is logged through LoggerPSC and is not rethrown.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using System;
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// AboutView.xaml コードビハインド
    /// </summary>
    public partial class AboutView : Window
    {
        /// <summary>
        /// Yields null whenever the DataContext is not an AboutViewViewModel.
        /// </summary>
        public AboutViewViewModel VM
        {
            get { return this.DataContext as AboutViewViewModel; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AboutView()
        {
            try
            {
                InitializeComponent();
                this.DataContext = new AboutViewViewModel();
                VM.view = this;

                btnOk.Focus();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AboutView.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
