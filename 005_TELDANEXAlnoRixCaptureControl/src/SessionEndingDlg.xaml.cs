using System.Windows;

namespace TELDANEX.AlnoRix.Capture.Control
{
    /// <summary>
    /// Shown modally while Windows is logging off or shutting down.
    /// </summary>
    public partial class SessionEndingDlg : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SessionEndingDlg()
        {
            InitializeComponent();
        }
    }
}
