/*
 * Code-behind for the station settings page. The constructor hooks a resize handler to the main
 * window, runs it once for the first layout, and removes it when the control unloads. On load, the
 * page hands itself to the view model and sets the Save button from the view model's flag.
 * StorageFolder_KeyDown blocks every key except Tab.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.AdminTool.Util;
using TELDANEX.AlnoRix.Capture.AdminTool.ViewModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.AdminTool.View
{
    /// <summary>
    /// SettingsStationSettingsView.xaml ã¸ã®ç¸äºä½ç¨ãã¸ã㯠
    /// </summary>
    public partial class SettingsStationSettingsView : UserControl
    {
        /// <summary> Stationç»é¢ã»ã¥ã¼ UIã®ã¨ãªã¢é«ãã®å¤ </summary>
        private const int STATIONRENDERSIZEHEIGHT = 154;
        /// <summary> Stationç»é¢ã»ã¥ã¼ UIã®ã¨ãªã¢å¹ã®å¤ </summary>
        private const int STATIONRENDERSIZEWIDTH = 670;
        /// <summary> Stationç»é¢ã»ã¥ã¼ ã©ã¤ã³å¹å </summary>
        private const int STATIONRENDERLINEWIDTH = 194;
        /// <summary>
        /// Kept in a field so the same delegate can be removed from the main window in the Unloaded
        /// handler.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        public SettingsStationSettingsViewModel VM
        {
            get { return DataContext as SettingsStationSettingsViewModel; }
        }

        /// <summary>
        /// ã³ã³ã¹ãã©ã¯ã¿
        /// </summary>
        public SettingsStationSettingsView()
        {
            InitializeComponent();
            // The main window must be a MainWindow; otherwise win is null and the first call to
            // the handler below fails.
            MainWindow win = System.Windows.Application.Current.MainWindow as MainWindow;                       
            sizeChangedEventHandler = (param0, param1) =>
            {
                //è¨­å®ç»é¢éƒé«ãã¯ãã¤ã³ãã¦ã»ã¥ã¼ã®éãé«ãã¯154å¼ã
                double layoutSettingHeight = win.RenderSize.Height - STATIONRENDERSIZEHEIGHT;

                //ãã¤ã³ãã¦ã»ã¥ã¼éãé«ãã¯154ããå°ãªãå ´åã¯ãåºå®é«ãã¯154
                if (layoutSettingHeight < 0)
                {
                    // Window height 600 gives 446; a height of 100 gives -54, so the fixed 154 is
                    // used instead.
                    layoutSettingHeight = STATIONRENDERSIZEHEIGHT;
                }

                //ãã¤ã³ãã¦ã»ã¥ã¼é«ãã«åããã¦é«ãã¯å¤æ´
                layoutSettingRoot.Height = new System.Windows.GridLength(layoutSettingHeight);
                //ãã¤ã³ãã¦ã»ã¥ã¼å¹ã«åããã¦ã©ã¤ã³ã®é·ãã¯å¤æ´
                ProcessSettingLIne.Width = win.RenderSize.Width - STATIONRENDERLINEWIDTH;
                // Both lines get the same width, e.g. window width 800 gives 606.
                StorageLine.Width = win.RenderSize.Width - STATIONRENDERLINEWIDTH;
            };
            win.SizeChanged += sizeChangedEventHandler;
            // The handler ignores its arguments, so calling it with null sizes the page now,
            // before any resize.
            sizeChangedEventHandler(this, null);
            this.Unloaded += (param0, param1) =>
            {
                if (sizeChangedEventHandler != null)
                {
                    // Unhooking stops the main window from holding this control and resizing a
                    // page that is no longer shown.
                    win.SizeChanged -= sizeChangedEventHandler;
                }
            };
        }
        /// <summary>
        /// Stationã¢ã¸ã¥ã¼ã«ã®åæåå¦ç
        /// </summary>
        private void WindowLoad(object sender, RoutedEventArgs ex)
        {
            // The view model reaches the Save button through its view.
            VM.view = this;
            // VM is read from DataContext and is null if that is not a
            // SettingsStationSettingsViewModel.
            ToolButtonView.SaveButton.IsEnabled = Utilities.IsDocumentTypeModify(VM.m_bIsSaveButtonIsEnable);
        }
        private void StorageFolder_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Tab)
            {
                // Marking every key except Tab as handled keeps it from reaching the box, so its
                // text can't be typed while Tab still moves focus.
                e.Handled = true;
            }
        }
    }
}
