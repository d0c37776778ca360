/*
 * Code-behind for the about window: the constructor builds the XAML content, sets a new
 * AboutViewViewModel as DataContext, gives that view model a reference back to this window and
 * focuses the OK button, logging any exception instead of rethrowing it.
 */
using System;
using System.Windows;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// AboutView.xaml の相互作用ロジック
    /// </summary>
    public partial class AboutView : Window
    {
        public AboutViewViewModel VM
        {
            get
            {
                return (this.DataContext as AboutViewViewModel);
            }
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
                // VM reads DataContext, so this must run after the assignment above.
                this.VM.view = this;
                this.btnOk.Focus();
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to AboutView.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
