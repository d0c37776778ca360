/*
 * Code-behind for a list-item user control. It offers a typed view of its data context and forces
 * a garbage collection when the control is unloaded. Any exception in that handler is written to
 * the shared error log instead of escaping.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Drawing.Imaging;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;

using Common = TELDANEX.AlnoRix.Capture.Proc.Interface;
using Control = TELDANEX.AlnoRix.Capture.Control.Interface;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ConfigDocInfoSummaryListItem.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigDocInfoSummaryListItemUIParts : UserControl
    {
        public ConfigDocInfoSummaryListItemUIParts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ViewModel実体
        /// </summary>
        private ConfigDocInfoSummaryListItemViewModel VM
        {
            // Yields null when DataContext is unset or holds another type, because the as cast
            // does not throw.
            get { return this.DataContext as ConfigDocInfoSummaryListItemViewModel; }
        }

        /// <summary>
        /// 画面のUnLoadの時、処理は以下の通り。
        /// 　1.GCの開放
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The catch keeps an exception from propagating out of the Unloaded event handler;
            // only its message is logged.
            try
            {
                //GCを開放
                System.GC.Collect();
                System.GC.SuppressFinalize(true);
            }
            catch (Exception ex)
            {
                Common.Utilities.LoggerPSC.Default.Error(string.Format("ConfigDocInfoSummaryListItemUIParts.Error:{0}", ex.Message));
            }
        }
    }
}
