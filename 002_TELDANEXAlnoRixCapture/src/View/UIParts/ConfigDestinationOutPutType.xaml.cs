/*
 * Code-behind for an output-type control that expects its host to supply a
 * ConfigDestinationOutPutTypeViewModel as DataContext. On load it hands that view model a
 * reference to this view.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ConfigDestinationOutPutType.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigDestinationOutPutType : UserControl
    {
        public ConfigDestinationOutPutTypeViewModel VM
        {
            get { return DataContext as ConfigDestinationOutPutTypeViewModel; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigDestinationOutPutType()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // VM comes from DataContext, so it must already be set before Loaded fires.
            VM.view = this;
            DataContext = VM;
        }
    }
}
