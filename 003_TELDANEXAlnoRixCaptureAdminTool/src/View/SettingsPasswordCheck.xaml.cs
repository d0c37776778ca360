/*
 * Password-check window that builds its own view model once it has loaded, uses it as DataContext
 * with a back-reference to the window, and chooses right-to-left layout when Const.IsArabic is
 * set, left-to-right otherwise, before focusing PasswordCheck.
 */
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// SettingsPasswordCheck.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingsPasswordCheck : Window
    {
        private SettingsPasswordCheckViewModel vm;

        public SettingsPasswordCheck()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A new view model is created each time Window_Loaded runs, replacing any earlier one.
            this.vm = new SettingsPasswordCheckViewModel();
            this.DataContext = this.vm;
            (this.DataContext as SettingsPasswordCheckViewModel).view = this;

            if (this is SettingsPasswordCheck)
            {
                if (Const.IsArabic)
                {
                    this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                }
                else
                {
                    this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
                }
                PasswordCheck.Focus();
            }
        }
    }
}
