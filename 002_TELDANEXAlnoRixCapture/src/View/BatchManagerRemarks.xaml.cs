/*
 * Code-behind for the batch manager remarks window, which hands itself to its view model as the
 * data context.
 */
using System.Windows;
using TELDANEX.AlnoRix.Capture.ViewModel;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Interaction logic for BatchManagerRemarks.xaml
    /// </summary>
    public partial class BatchManagerRemarks : Window
    {
        public BatchManagerRemarks()
        {
            InitializeComponent();
            this.DataContext = new BatchManagerRemarksViewModel(this);
        }
    }
}
