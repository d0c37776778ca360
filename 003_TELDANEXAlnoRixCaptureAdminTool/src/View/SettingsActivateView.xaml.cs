using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// SettingsActivateView.xaml ã¸ã®ç¸äºä½ç¨ãã¸ã㯠
    /// </summary>
    public partial class SettingsActivateView : UserControl
    {
        /// <summary> Activateç»é¢ã»ã¥ã¼ UIã®ã¨ãªã¢é«ãã®å¤ </summary>
        private const int ACTIVATERENDERSIZEHEIGHT = 154;
        /// <summary> Activateç»é¢ã»ã¥ã¼ UIã®ã¨ãªã¢å¹ã®å¤ </summary>
        private const int ACTIVATERENDERSIZEWIDTH = 670;
        /// <summary> Activateç»é¢ã»ã¥ã¼ ã©ã¤ã³å¹å </summary>
        private const int ACTIVATERENDLICENSINGOPTIONWIDTH = 194;
        /// <summary>
        /// Null when the DataContext is unset or is not a SettingsActivateViewModel, so callers
        /// must check before use.
        /// </summary>
        public SettingsActivateViewModel VM
        {
            get { return DataContext as SettingsActivateViewModel; }            
        }

        /// <summary>
        /// ã³ã³ã¹ãã©ã¯ã¿
        /// </summary>
        public SettingsActivateView()
        {
            // Builds the XAML tree; the Loaded handler WindowLoad is wired in the markup.
            InitializeComponent();            
        }

        /// <summary>
        /// Activateã¢ã¸ã¥ã¼ã«ã®åæåå¦ç
        /// </summary>
        private void WindowLoad(object sender, RoutedEventArgs ex)
        {
            // Save button: enabled when the page before had unsaved changes or the settings differ
            // from the saved ones, as on the other pages.
            ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(VM.m_bIsSaveButtonIsEnable);
        }

    }
}
