/*
 * Dialog window that MainWindow shows modally while the session ends; only its layout is loaded.
 */
using System.Windows;

namespace TELDANEX.AlnoRix.Capture.DetectProc
{
    /// <summary>
    /// SessionEndingDlg.xaml の相互作用ロジック
    /// </summary>
    public partial class SessionEndingDlg : Window
    {
        public SessionEndingDlg()
        {
            InitializeComponent();
        }
    }
}
