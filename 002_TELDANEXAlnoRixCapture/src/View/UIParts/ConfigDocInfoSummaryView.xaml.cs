/*
 * Code-behind for a document-info summary control built from a document type and a driver type.
 * The constructor creates the view model and links it back to the view. Each load renews that link
 * and has the view model fill its information list. Unload forces a garbage collection and only
 * logs any error. Any selection in the list is cleared as soon as it is made.
 */
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ConfigDocInfoSummaryView.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigDocInfoSummaryView : UserControl
    {
        /// <summary>
        /// ViewModelインスタンス
        /// </summary>
        public ConfigDocInfoSummaryViewModel VM
        {
            get { return DataContext as ConfigDocInfoSummaryViewModel; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="docType">DocumentTypeBeanオブジェクト</param>
        /// <param name="driverType">DriverType</param>
        public ConfigDocInfoSummaryView(DocumentTypeBean docType, DocumentTypeBean.DRIVER_TYPE driverType)
        {
            InitializeComponent();
            DataContext = new ConfigDocInfoSummaryViewModel(docType, driverType);
            VM.view = this;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            VM.view = this;
            DataContext = VM;
            // This runs on every Loaded event rather than once in the constructor, so it runs
            // again whenever the control is loaded again.
            VM.SetInformationList();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //強制的に全オブジェクトのGCを行う
                GC.Collect();
                GC.SuppressFinalize(true);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("ConfigDocInfoSummaryView.Error:{0}", ex.Message));
            }
        }

        private void ListBox_Changed(object sender, SelectionChangedEventArgs e)
        {
            testScanInformationList.SelectedIndex = -1;
        }
    }
}
