/*
 * Code-behind for a working-job item control, whose only logic is the constructor loading its XAML
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// WorkingJobItemView.xaml の相互作用ロジック
    /// </summary>
    public partial class WorkingJobItemView : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WorkingJobItemView()
        {
            InitializeComponent();
        }
    }
}
