/*
 * Sizes a window that shows a data grid with up to twenty fill-in columns, and keeps its main grid
 * row and the grid's columns fitted to the window. The constructor only builds the XAML tree and
 * hooks Loaded. WindowLoaded then installs the size handler and runs it once, passes the window to
 * the shared Utilities menu helper, and focuses OK. On every resize the handler recomputes the row
 * height and then the column widths from the view model's fieldDBFillinCount. The handler is
 * removed on Unloaded, and each step logs exceptions instead of letting them escape.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using TELDANEX.AlnoRix.Capture.Model;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Proc.Interface;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using TELDANEX.AlnoRix.Capture.ViewModel;
using TELDANEX.AlnoRix.Capture.Util;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ScanFieldDBFillinView.xaml 的交互逻辑
    /// </summary>
    public partial class ScanFieldDBFillinView : Window
    {
        /// <summary>
        /// Kept in a field so that the Unloaded handler can detach the same delegate instance that
        /// was attached to SizeChanged.
        /// </summary>
        private SizeChangedEventHandler sizeChangedEventHandler;

        /// <summary>
        /// ViewModel
        /// </summary>
        public ScanFieldDBFillinViewModel VM
        {
            get
            {
                // Null when DataContext is unset or holds another type; columnWidthCalculate reads
                // fieldDBFillinCount through this property.
                return this.DataContext as ScanFieldDBFillinViewModel;
            }
        }

        /// <summary>
        /// スキャン画面のフィールド修正ビューのコンストラクタ
        /// </summary>
        /// <exception cref="">なし</exception>
        /// <remarks>なし</remarks>
        public ScanFieldDBFillinView()
        {
            // Exceptions from InitializeComponent are logged rather than rethrown, so construction
            // still returns a window.
            try
            {

                InitializeComponent();

                // スキャン画面のフィールド修正ビューのLoaded
                this.Loaded += new System.Windows.RoutedEventHandler(WindowLoaded);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to ScanFieldDBFillinView.ErrorCode:{0}", ex.Message));
            }

        }

        /// <summary>
        /// ハンドラの初期化
        /// </summary>
        private void InitHandler()
        {
            try
            {
                // アンロードイベント
                this.Unloaded += delegate
                {
                    // The Unloaded subscription is made before the size delegate is created, but
                    // the closure reads the field only when the unload happens, so by then it sees
                    // the assigned handler.
                    if (this.sizeChangedEventHandler != null)
                    {
                        this.SizeChanged -= this.sizeChangedEventHandler;
                    }
                };

                // サイズ変更イベント
                this.sizeChangedEventHandler = delegate
                {
                    // Reserves 70 units below the main row, so a 500-high window gives a 430-high
                    // row. Before layout RenderSize can be 0, giving -70, and then the fixed 290
                    // is used instead.
                    double height = this.RenderSize.Height - 70;
                    if (height < 0.0)
                    {
                        height = 290;
                    }
                    this.ScanFieldDBFillinViewMain.Height = new GridLength(height);
                    // Column widths come from the grid's ActualWidth, so they are recomputed after
                    // the row height on each resize.
                    this.columnWidthCalculate();
                };

                // SIzeの変更
                this.SizeChanged += this.sizeChangedEventHandler;
                // Called once directly, with null arguments, so the layout is applied on load
                // without waiting for a first resize; the delegate ignores its arguments.
                this.sizeChangedEventHandler(this, null);
            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to InitHandler.ErrorCode:{0}", ex.Message));
            }
        }

        /// <summary>
        ///  スキャン画面のフィールド修正ビューのLoaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        private void WindowLoaded(object sender, System.Windows.RoutedEventArgs ex)
        {
            try
            {
                // Runs after Loaded, when RenderSize and ActualWidth carry real layout values for
                // the first sizing pass.
                InitHandler();
                // メニュー無効
                TELDANEX.AlnoRix.Capture.Util.Utilities.Instance.ChangeFieldDBFillinWindowMenuItemEnabled(this);
                // OKボタンにフォーカス
                btnOk.Focus();

            }
            catch (Exception exception)
            {
                LoggerPSC.Default.Error(string.Format("Failed to WindowLoaded.ErrorCode:{0}", exception.Message));
            }

        }

        /// <summary>
        /// フィールド修正画面のカラム幅を設定する
        /// </summary>
        private void columnWidthCalculate()
        {
            try
            {
                //カラム数が４件以下
                if (this.VM.fieldDBFillinCount <= 4)
                {
                    // With four or fewer fields, the grid width less 2 is split equally; e.g.
                    // ActualWidth 602 and a count of 3 give 200 per column. All four columns get
                    // that width whatever the count.
                    DBFillin1.Width = (dataGridDBFillin.ActualWidth - 2) / this.VM.fieldDBFillinCount;
                    DBFillin2.Width = (dataGridDBFillin.ActualWidth - 2) / this.VM.fieldDBFillinCount;
                    DBFillin3.Width = (dataGridDBFillin.ActualWidth - 2) / this.VM.fieldDBFillinCount;
                    DBFillin4.Width = (dataGridDBFillin.ActualWidth - 2) / this.VM.fieldDBFillinCount;
                }
                else
                {
                    // With more than four fields, each of the twenty columns gets a fixed 120, a
                    // total of 2400 however wide the grid is.
                    DBFillin1.Width = 120;
                    DBFillin2.Width = 120;
                    DBFillin3.Width = 120;
                    DBFillin4.Width = 120;
                    DBFillin5.Width = 120;
                    DBFillin6.Width = 120;
                    DBFillin7.Width = 120;
                    DBFillin8.Width = 120;
                    DBFillin9.Width = 120;
                    DBFillin10.Width = 120;
                    DBFillin11.Width = 120;
                    DBFillin12.Width = 120;
                    DBFillin13.Width = 120;
                    DBFillin14.Width = 120;
                    DBFillin15.Width = 120;
                    DBFillin16.Width = 120;
                    DBFillin17.Width = 120;
                    DBFillin18.Width = 120;
                    DBFillin19.Width = 120;
                    DBFillin20.Width = 120;
                }

            }
            catch (Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to columnWidthCalculate.ErrorCode:{0}", ex.Message));
            }
        }
    }
}
