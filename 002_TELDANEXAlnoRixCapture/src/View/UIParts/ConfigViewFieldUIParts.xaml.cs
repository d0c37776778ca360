/*
 * Code-behind for a field configuration user control: it loads its XAML content and offers typed
 * access to its data context.
 */
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using log4net;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ConfigViewFieldUIParts.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfigViewFieldUIParts : UserControl
    {
        /// <summary>
        /// Indexフィールド横文字列
        /// </summary>
        private string strIndexFieldName = string.Empty;

        /// <summary>
        /// Indexフィールド品質文字列
        /// </summary>
        private string strIndexFieldQuailit = string.Empty;

        /// <summary>
        /// ConfigViewFieldUIParts
        /// </summary>
        public ConfigViewFieldUIParts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ViewModel実体
        /// </summary>
        private ConfigViewFieldUIPartsViewModel VM
        {
            // Returns null rather than throwing when DataContext is not a
            // ConfigViewFieldUIPartsViewModel, because of the as cast; callers must check for
            // null.
            get { return this.DataContext as ConfigViewFieldUIPartsViewModel; }
        }
    }
}
