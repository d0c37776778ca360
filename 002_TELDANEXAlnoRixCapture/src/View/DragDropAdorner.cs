/*
 * Draws a copy of a dragged element at the mouse position as an adorner over that element. The
 * constructor keeps the adorned element and turns off hit testing. Each render reads the cursor's
 * screen position through Win32 and converts it to local coordinates. It then paints a
 * highlight-coloured rectangle under a visual snapshot of the element, sized to the element's
 * actual width and height.
 */
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// ドラッグアンドドロップ時に使用するアドーナー
    /// </summary>
    public class DragDropAdorner : Adorner
    {
        #region 非公開変数

        /// <summary>
        /// ドラッグ開始要素
        /// </summary>
        private FrameworkElement mDraggedElement;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// ドラッグアンドドロップ時に使用するアドーナー
        /// </summary>
        /// <param name="parent"></param>
        public DragDropAdorner(UIElement parent) : base(parent)
        {
            // The drawn copy sits under the cursor, so this keeps it from taking mouse hits meant
            // for elements beneath it.
            this.IsHitTestVisible = false;
            // If the parent is not a FrameworkElement, this stays null and OnRender draws nothing.
            mDraggedElement = parent as FrameworkElement;

        }

        #endregion

        #region 公開関数

        /// <summary>
        /// ドラッグ中のマウスの画像を描画する。
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            //Parentがnullの場合
            if (mDraggedElement == null)
            {
                return;
            }

            //画面座標点取得
            Win32.POINT point = new Win32.POINT();
            if (Win32.GetCursorPos(ref point) == false)
            {
                return;
            }

            //指定したポイントにある物をドラッグしていると判断して、そのものを描画する
            Point drawPoint = PointFromScreen(new Point(point.X, point.Y));
            Rect rect = new Rect(drawPoint.X, drawPoint.Y, mDraggedElement.ActualWidth, mDraggedElement.ActualHeight);

            drawingContext.PushOpacity(1);

            //描画する
            var backBrush = mDraggedElement.TryFindResource(SystemColors.HighlightBrushKey) as Brush;
            // If the system highlight brush cannot be found, only the element image is drawn, with
            // no background.
            if (backBrush != null)
            {
                drawingContext.DrawRectangle(backBrush, new Pen(Brushes.Transparent, 0), rect);
            }
            
            drawingContext.DrawRectangle(new VisualBrush(mDraggedElement), new Pen(Brushes.Transparent, 0), rect);
            // Pop undoes the PushOpacity above.
            drawingContext.Pop();

        }

        #endregion
    }
}
