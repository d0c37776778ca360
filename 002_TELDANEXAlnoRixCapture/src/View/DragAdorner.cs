/*
 * Adorner that draws one rectangle as a drag ghost over the adorned element and moves it with a
 * translate transform. Depending on the constructor, the rectangle is painted with a translucent
 * VisualBrush copy of an element or with an image from the application's resources. XCenter and
 * YCenter form an anchor that is subtracted from positions assigned to LeftOffset and TopOffset.
 * Each assignment asks the parent AdornerLayer to update, which reads GetDesiredTransform again
 * and applies the new offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using TELDANEX.AlnoRix.Capture.View.UIParts;

namespace TELDANEX.AlnoRix.Capture.View
{
    /// <summary>
    /// Adorner クラス
    /// </summary>
    public class DragAdorner : Adorner
    {
        /// <summary>
        /// The only visual child; GetVisualChild returns it for any index.
        /// </summary>
        protected UIElement _child;
        /// <summary>
        /// Anchor point subtracted from values assigned to LeftOffset and TopOffset.
        /// </summary>
        protected double XCenter;
        protected double YCenter;
        private double _leftOffset;
        private double _topOffset;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">a</param>
        public DragAdorner(UIElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">Type:System.windows.UIElement</param>
        /// <param name="adornElement">Adorner Object</param>
        /// <param name="opacity">透過設定</param>
        /// <param name="dragPos">point</param>
        public DragAdorner(UIElement owner, UIElement adornElement, double opacity, Point dragPos)
            : base(owner)
        {
            try
            {
                // The VisualBrush paints a live image of adornElement at the given opacity.
                VisualBrush brush = new VisualBrush(adornElement);
                brush.Opacity = opacity;

                // Sizes the rectangle to the element's full descendant bounds.
                Rect r = VisualTreeHelper.GetDescendantBounds(adornElement);

                Rectangle rect = new Rectangle()
                {
                    Width = r.Width,
                    Height = r.Height
                };
                // A fixed anchor that ignores dragPos; for example, assigning 125 to LeftOffset
                // gives a horizontal translation of 100.
                XCenter = 25;
                YCenter = 215;

                rect.Fill = brush;
                _child = rect;
            }
            catch (ArgumentException)
            {
                return;
            }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="opacity"></param>
        /// <param name="dragPos"></param>
        public DragAdorner(UIElement owner, double opacity, Point dragPos)
            : base(owner)
        {
            AdornerGhost generateElement = new AdornerGhost();

            VisualBrush brush = new VisualBrush(generateElement);
            brush.Opacity = opacity;

            Rect r = VisualTreeHelper.GetDescendantBounds(generateElement);

            Rectangle rect = new Rectangle()
            {
                Width = 100,
                Height = 100
            };
            // The anchor comes from dragPos, with 100 added to Y; for example, with dragPos
            // (40,30), assigning 200 to TopOffset gives a vertical translation of 70.
            XCenter = dragPos.X;
            YCenter = dragPos.Y + 100;
            SolidColorBrush sb = new SolidColorBrush();
            sb.Color = Colors.Red;

            ImageBrush ib = new ImageBrush();
            ib.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,/assets/graywindow_over.png"));
            rect.Fill = ib;
            _child = rect;
        }

        /// <summary>
        /// The getter returns the value after subtraction, not the value assigned; with XCenter 25,
        /// assigning 125 reads back 100.
        /// </summary>
        public double LeftOffset
        {
            get
            {
                return _leftOffset;
            }
            set
            {
                _leftOffset = value - XCenter;
                UpdatePosition();
            }
        }

        public double TopOffset
        {
            get
            {
                return _topOffset;
            }
            set
            {
                _topOffset = value - YCenter;
                UpdatePosition();
            }
        }

        /// <summary>
        /// Without a parent AdornerLayer the offset is stored but not redrawn until the layer next
        /// updates.
        /// </summary>
        private void UpdatePosition()
        {
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Update(AdornedElement);
            }
        }


        #region Override

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Size MeasureOverride(Size finalSize)
        {
            _child.Measure(finalSize);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The child is always placed at the origin; movement comes only from the transform in
            // GetDesiredTransform.
            _child.Arrange(new Rect(_child.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // Added after the base transform, so the offset moves the ghost relative to the
            // adorned element's position.
            result.Children.Add(new TranslateTransform(_leftOffset, _topOffset));
            return result;
        }
        #endregion
    }
}
