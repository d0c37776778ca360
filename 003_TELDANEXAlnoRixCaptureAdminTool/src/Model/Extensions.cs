/*
 * Reads the device transform of the window that presents a visual to get its display scale; a
 * visual with no presentation source or composition target gets unscaled values instead.
 */
using System.Windows;
using System.Windows.Media;

namespace TELDANEX.AlnoRix.Capture.AdminTool.Model
{
    public static class Extensions
    {
        public static Dpi GetSystemDpi(this Visual visual)
        {
            var source = PresentationSource.FromVisual(visual);

            if (source != null && source.CompositionTarget != null)
            {
                Dpi defaultDpi = Dpi.Default;
                // M11 and M22 are the horizontal and vertical device scales; the uint cast
                // truncates each product, so 121.25 becomes 121.
                return new Dpi((uint)(defaultDpi.X * source.CompositionTarget.TransformToDevice.M11),
                               (uint)(Dpi.Default.Y * source.CompositionTarget.TransformToDevice.M22));
            }

            return Dpi.Default;
        }

        public static Point GetDpiScaleFactor(this Visual visual)
        {
            var source = PresentationSource.FromVisual(visual);

            if (source != null && source.CompositionTarget != null)
            {
                // Gets the X and Y scale factors from the transform matrix
                Matrix matrix = source.CompositionTarget.TransformToDevice;
                return new Point(matrix.M11, source.CompositionTarget.TransformToDevice.M22);
            }

            // A factor of (1, 1) means no scaling, matching the Dpi.Default fallback of
            // GetSystemDpi.
            return new Point(1, 1);
        }
    }
}
