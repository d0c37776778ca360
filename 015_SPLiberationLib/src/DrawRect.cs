/*
 * Draws a hollow rectangle on screen with four separate LineForm windows, one per edge, all
 * sharing colour, opacity and thickness. Show sizes and places each edge window from a given
 * rectangle, and Hide hides all four. Close, or Dispose, closes them and drops the references.
 */
using System;
using System.Drawing;

namespace SPLiberationLib {
    public class DrawRect : IDisposable{
        protected Color _color;
        protected int _width;
        protected LineForm _left;
        protected LineForm _top;
        protected LineForm _right;
        protected LineForm _bottom;

        public DrawRect(Color color, int width ,double opacity) {
            _width = width;
            _left = new LineForm(color, opacity);
            _top = new LineForm(color, opacity);
            _right = new LineForm(color, opacity);
            _bottom = new LineForm(color, opacity);
        }

        /// <summary>
        /// Opacity defaults to 0.7; the shorter constructors further default to a 3 pixel width and
        /// red.
        /// </summary>
        public DrawRect(Color color, int width)
            : this(color, width, 0.7) {
        }

        public DrawRect(Color color)
            : this(color, 3) { 
        }

        public DrawRect()
            : this(Color.Red) { 
        }

        public bool IsForegroundWindow(IntPtr hWnd) {
            return _left.Handle == hWnd || _top.Handle == hWnd ||
                _right.Handle == hWnd || _bottom.Handle == hWnd;
        }

        public void Show(Rectangle rect) {
            Rectangle r4 = rect;
            Rectangle r3 = rect;
            Rectangle r2 = rect;
            Rectangle r1 = rect;
            r4.Width = _width;
            r3.Height = _width;
            r2.Width = _width;
            r1.Height = _width;
            // The edges overlap at the corners. For rect (10,20,100,50) and width 3, left is
            // (10,20,3,50), top (10,20,100,3), right (107,20,3,50) and bottom (10,67,100,3).
            r2.Location = new Point(rect.Right - _width, rect.Top);
            r1.Location = new Point(rect.Left, rect.Bottom - _width);
            _left.ShowNoActivate(r4);
            _top.ShowNoActivate(r3);
            _right.ShowNoActivate(r2);
            _bottom.ShowNoActivate(r1);
        }

        public void Hide() {
            _left.Hide();
            _top.Hide();
            _right.Hide();
            _bottom.Hide();
        }

        public void Close() {
            // _left stands in for all four edges, because they are set to null together below.
            if (_left == null) {
                return;
            }
            _left.Close();
            _top.Close();
            _right.Close();
            _bottom.Close();
            
            // After this, Show, Hide and IsForegroundWindow reach null fields and throw; a second
            // Close or Dispose does nothing.
            _left = null;
            _top = null;
            _right = null;
            _bottom = null;
        }

        public void Dispose() {
            Close();
        }
    }
}
