/*
 * Picks a window when the left mouse button is released and reports it. MouseCapture takes the
 * foreground window rather than the point under the cursor. It skips windows for which
 * CommonFuncs.IsSelfWindow is true and any window whose class, or an ancestor's class, is in an
 * exclusion list. It then outlines the window and calls the handler with a null element type.
 * Keyboard events are ignored.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace SPLiberationLib
{
    public class WindowCapture : CaptureBase
    {
        private const int WM_LBUTTONUP = 0x0202;

        public WindowCapture(CapturedControl handleFunc)
            : base(handleFunc)
        {
            // Field initializers run before this body, so the arrays are already filled when they
            // are copied into the lists.
            _exceptClassNameList.AddRange(_exceptClassNames);
            _exceptFatherClassNameList.AddRange(_exceptFatherClassNames);
        }

        protected override void MouseCapture(IntPtr wParam, IntPtr lParam)
        {
            // Acts only on WM_LBUTTONUP, so every other mouse message returns here.
            if ((int)wParam != WM_LBUTTONUP)
                return;

            IntPtr hwnd = NativeFunctions.GetForegroundWindow();

            if (hwnd == IntPtr.Zero || CommonFuncs.IsSelfWindow(hwnd))
                return;

            AutomationElement self = AutomationElement.FromHandle(hwnd);
            // TrueCondition gives the raw view, so GetParent walks every ancestor up to the root,
            // where it returns null and the loop ends.
            TreeWalker walker = new TreeWalker(Condition.TrueCondition);

            AutomationElement father = walker.GetParent(self);
            if (_exceptClassNameList.Exists(x => StringComparer.CurrentCulture.Equals(x, self.Current.ClassName)))
                return;

            while (father != null)
            {
                if (_exceptFatherClassNameList.Exists(x => StringComparer.CurrentCulture.Equals(x, father.Current.ClassName)))
                    return;
                father = walker.GetParent(father);
            }

            Rect rect = self.Current.BoundingRectangle;

            Rectangle showRect = Rectangle.FromLTRB((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom);
            _drawRect.Show(showRect);

            if (_handleFunc != null)
            {
                _handleFunc(self, null);
            }
        }

        protected override void KeyboardCapture(IntPtr wParam, IntPtr lParam)
        { 
        }

        protected List<string> _exceptClassNameList = new List<string>();
        protected List<string> _exceptFatherClassNameList = new List<string>();
        protected string[] _exceptClassNames = { "#32769", "Shell_TrayWnd", "Progman", "SideBar_AppBarWindow",
            "DV2ControlHost", "tooltips_class32", "WorkerW"};

        protected string[] _exceptFatherClassNames = {"SideBar_AppBarWindow"};
    }
}
