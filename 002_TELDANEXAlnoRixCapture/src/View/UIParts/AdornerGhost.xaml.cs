/*
 * Code-behind for a user control that only loads its XAML-defined content through
 * InitializeComponent when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// AdornerGhost.xaml の相互作用ロジック
    /// </summary>
    public partial class AdornerGhost : UserControl
    {
        public AdornerGhost()
        {
            InitializeComponent();
        }
    }
}
