/*
 * Declares a delegate type mapping an input element to a touch point.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TELDANEX.AlnoRix.Capture.View
{
    internal delegate TouchPoint GetPositionDelegate(IInputElement element);
}
