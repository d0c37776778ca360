/*
 * Code-behind for a rectangle user control that creates its own ExRectangleViewModel as data
 * context and hands that view model a back-reference to the control, so view-model code can reach
 * the view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TELDANEX.AlnoRix.Capture.Control.Interface;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.ViewModel;
using System;

namespace TELDANEX.AlnoRix.Capture.View.UIParts
{
    /// <summary>
    /// ExRectangle.xaml の相互作用ロジック
    /// </summary>
    public partial class ExRectangle : UserControl
    {
        /// <summary>
        /// ExRectangle
        /// </summary>
        public ExRectangle()
        {
            // A failure in InitializeComponent or in creating the view model is logged and
            // swallowed, so the control is still constructed, possibly without content or a view
            // model.
            try
            {
                InitializeComponent();
                //创建 ViewModel
                this.DataContext = new ExRectangleViewModel();
                // VM reads DataContext back through an as cast; the back-reference is set only
                // when that yields the view model.
                if (this.VM != null)
                    VM.view = this;
            }
            catch (Exception ex)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Error(string.Format("Failed to ExRectangle.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// SelectedFieldType
        /// </summary>
        public string SelectedFieldType { get; set; }

        /// <summary>
        /// ViewModel実体
        /// </summary>
        public ExRectangleViewModel VM
        {
            // Public for outside access to the view model; returns null if DataContext has since
            // been replaced with another type.
            get { return this.DataContext as ExRectangleViewModel; }
        }

        /// <summary>
        /// "extRectangle_Loaded" event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        /// <returns>void</returns>
        private void extRect_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
