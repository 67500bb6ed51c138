using System.Windows;
using System.Windows.Media;

namespace Hsl.Updater
{
    /// <summary>
    /// Values shared by the updaters.
    /// </summary>
    internal static class UpdaterHelper
    {
        /// <summary>The index an updater reports when no entry applies (no selection).</summary>
        public const int InvalidatedInt = -1;
    }

    /// <summary>
    /// Visual-tree helpers of the updaters.
    /// </summary>
    internal static class Util
    {
        /// <summary>
        /// The nearest ancestor of element of type T in the visual tree (the logical parent where
        /// there is no visual one, as inside popups), or null.
        /// </summary>
        public static T FindParent<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = element;
            while (current != null)
            {
                DependencyObject parent = (current is Visual || current is System.Windows.Media.Media3D.Visual3D)
                    ? VisualTreeHelper.GetParent(current)
                    : null;
                if (parent == null)
                {
                    parent = LogicalTreeHelper.GetParent(current);
                }
                T match = parent as T;
                if (match != null)
                {
                    return match;
                }
                current = parent;
            }
            return null;
        }
    }
}
