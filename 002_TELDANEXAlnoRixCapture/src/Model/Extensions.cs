using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

namespace TELDANEX.AlnoRix.Capture.Model
{
    /// <summary>
    /// extension method for Visual
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Gets the DPI for a given visual.
        /// </summary>
        /// <param name="visual">Visual to query.</param>
        /// <returns>DPI structure containing the DPI's of the screen.</returns>
        public static Dpi GetSystemDpi(this Visual visual)
        {
            Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", "Extensions", System.Reflection.MethodBase.GetCurrentMethod()));
            // FromVisual returns null while the visual is not connected to a presentation source,
            // for example before its window is shown.
            PresentationSource source = PresentationSource.FromVisual(visual);

            if (source?.CompositionTarget != null)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "Extensions", System.Reflection.MethodBase.GetCurrentMethod()));
                Dpi defaultDpi = Dpi.Default;
                // TransformToDevice gives device pixels per device-independent unit; at 150%
                // scaling M11 = 1.5, so 96 * 1.5 = 144. The uint cast truncates any fraction.
                return new Dpi((uint) (defaultDpi.X*source.CompositionTarget.TransformToDevice.M11), (uint) (Dpi.Default.Y*source.CompositionTarget.TransformToDevice.M22));
            }
            Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "Extensions", System.Reflection.MethodBase.GetCurrentMethod()));
                // Without a source the result is 96 x 96, the same as 100% scaling.
                return Dpi.Default;
        }

        /// <summary>
        /// Gets the DPI scaling factor for a given visual.
        /// </summary>
        /// <param name="visual">Visual to query</param>
        /// <returns>Point representing the X and Y scaling factors</returns>
        public static Point GetDpiScaleFactor(this Visual visual)
        {
            Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:Start", "Extensions", System.Reflection.MethodBase.GetCurrentMethod()));
            PresentationSource source = PresentationSource.FromVisual(visual);
            if (source?.CompositionTarget != null)
            {
                Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "Extensions", System.Reflection.MethodBase.GetCurrentMethod()));
                Matrix matrix = source.CompositionTarget.TransformToDevice;
                return new Point(matrix.M11, source.CompositionTarget.TransformToDevice.M22);
            }
            Proc.Interface.Utilities.LoggerPSC.Default.Debug(string.Format("{0}.cs {1}:End", "Extensions", System.Reflection.MethodBase.GetCurrentMethod()));
                // (1, 1) is the factor that matches the 96 x 96 fallback of GetSystemDpi.
                return new Point(1, 1);
        }

        /// <summary>
        /// The elements of a type below the given element in the visual tree, depth first.
        /// </summary>
        /// <param name="root">Element to search under.</param>
        /// <returns>The matching descendants.</returns>
        public static IEnumerable<T> Descendants<T>(this DependencyObject root) where T : DependencyObject
        {
            // Lazy, depth-first and pre-order. The root itself is never yielded, and a matching
            // element's own children are still searched. Each tree level adds a nested iterator.
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T descendant in Descendants<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
