/*
 * Highlights and reports the UI Automation element under the mouse when it lies inside a given
 * parent window. Mouse hook events reach MouseCapture, which checks the process and window
 * containment, outlines a newly hovered element with _drawRect and passes it to the callback as
 * App. When AutomationElement.FromPoint throws there, _bHtml is set. HtmlCapture, which runs on
 * each timer tick, then polls the cursor, makes the same containment checks, outlines the element
 * in green and reports it as Html. KeyboardCapture either stops that polling and hides both
 * outlines, or restarts it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Automation;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;

namespace SPLiberationLib
{
    public class UICapture : CaptureBase
    {
        public enum ElementType
        {
            App,
            Html,
        }

        /// <summary>
        /// Holds the last element reported by either path. Comparing against it skips redrawing the
        /// outline for the same element, but the callback still runs every time.
        /// </summary>
        protected AutomationElement _lastElement;
        protected AutomationElement _father;
        protected System.Windows.Forms.Timer _timer;
        protected bool _bHtml;
        protected DrawRect _htmlRect;

        public UICapture(AutomationElement father, CapturedControl handleFunc)
            : base(handleFunc)
        {
            _father = father;
            _htmlRect = new DrawRect(Color.LightGreen);

            _timer = new System.Windows.Forms.Timer();
            _timer.Tick += new EventHandler(HtmlCapture);
            // Enabled is set to false, and then Start() sets it back to true, so the timer ticks
            // from construction on. HtmlCapture returns at once while _bHtml is false.
            _timer.Enabled = false;
            _timer.Interval = 1;
            _timer.Start();
        }

        public override void Dispose()
        {
            base.Dispose();

            _timer.Stop();
            _timer.Dispose();
            _htmlRect.Dispose();
        }

        protected void HtmlCapture(object sender, EventArgs e)
        {
            // Outside HTML mode, each tick only hides the green outline.
            if (!_bHtml)
            {
                _htmlRect.Hide();
                return;
            }

            AutomationElement ae = null;
            IntPtr nativehwnd = IntPtr.Zero;
            // The cursor is polled because a timer tick carries no mouse event data.
            System.Drawing.Point pos = Cursor.Position;

            nativehwnd = NativeFunctions.WindowFromPoint(pos.X, pos.Y);
            if (nativehwnd == IntPtr.Zero || CommonFuncs.IsSelfWindow(nativehwnd))
            {
                return;
            }

            // FromPoint can still throw here. That tick is then skipped and the next tick tries
            // again.
            try
            {
                ae = AutomationElement.FromPoint(new System.Windows.Point(pos.X, pos.Y));
            }
            catch
            {
                return;
            }

            nativehwnd = new IntPtr(ae.Current.NativeWindowHandle);
            // The element is handled only when _htmlRect.IsForegroundWindow returns false for its
            // window handle.
            if (!_htmlRect.IsForegroundWindow(nativehwnd))
            {
                // An element with its own window must sit in a child window of the parent. An
                // element without a window is checked by CommonFuncs.IsChild against the parent
                // element instead.
                if (nativehwnd != IntPtr.Zero)
                {
                    if (!NativeFunctions.IsChild(
                        new IntPtr(_father.Current.NativeWindowHandle) ,nativehwnd))
                    {
                        return;
                    }
                }

                if (nativehwnd == IntPtr.Zero)
                {
                    if (!CommonFuncs.IsChild(ae, _father))
                    {
                        return;
                    }
                }

                if (!ae.Equals(_lastElement))
                {
                    Rect rect = ae.Current.BoundingRectangle;

                    // The casts truncate the double bounds to int, so 10.7 becomes 10.
                    Rectangle showRect = Rectangle.FromLTRB((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
                    _htmlRect.Show(showRect);
                }

                if (_handleFunc != null)
                {
                    _handleFunc(ae, ElementType.Html);
                }

                _lastElement = ae;
            }
        }

        protected override void MouseCapture(IntPtr wParam, IntPtr lParam)
        {
            NativeFunctions.MouseHookStruct mouseHook = (NativeFunctions.MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(NativeFunctions.MouseHookStruct));
            IntPtr nativehwnd = NativeFunctions.WindowFromPoint(mouseHook.pt.X, mouseHook.pt.Y);

            if (nativehwnd == IntPtr.Zero || CommonFuncs.IsSelfWindow(nativehwnd))
                return;

            AutomationElement ae = null;

            try
            {
                ae = AutomationElement.FromPoint(new System.Windows.Point(mouseHook.pt.X, mouseHook.pt.Y));
                // A successful lookup leaves HTML mode, so the timer path stops reporting.
                _bHtml = false;
            }
            catch
            {              
                // A failed lookup switches to HTML mode: the normal outline is hidden and
                // HtmlCapture handles the following ticks.
                _drawRect.Hide();
                _bHtml = true;
                return;
            }

            nativehwnd = new IntPtr(ae.Current.NativeWindowHandle);
            if (!_drawRect.IsForegroundWindow(nativehwnd))
            {
                // Only this path also requires the element to belong to the same process as the
                // parent.
                if (ae.Current.ProcessId != _father.Current.ProcessId)
                {
                    return;
                }

                if (nativehwnd != IntPtr.Zero)
                {
                    if (!NativeFunctions.IsChild(
                        new IntPtr(_father.Current.NativeWindowHandle), nativehwnd))
                    {
                        return;
                    }
                }

                if (nativehwnd == IntPtr.Zero)
                {
                    if (!CommonFuncs.IsChild(ae, _father))
                    {
                        return;
                    }
                }

                if (!ae.Equals(_lastElement))
                {
                    Rect rect = ae.Current.BoundingRectangle;

                    Rectangle showRect = Rectangle.FromLTRB((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
                    _drawRect.Show(showRect);
                }

                if (_handleFunc != null)
                {
                    _handleFunc(ae, ElementType.App);
                }

                _lastElement = ae;
            }
        }

        protected override void KeyboardCapture(IntPtr wParam, IntPtr lParam)
        {
            // lParam is read as an int. Zero stops the polling and hides both outlines, and any
            // other value re-enables the timer.
            if (!Convert.ToBoolean(lParam.ToInt32()))
            {
                _drawRect.Hide();
                _htmlRect.Hide();
                _timer.Enabled = false;
            }
            else
            {
                _timer.Enabled = true;
            }
        }
    }
}
