using System;
using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Small helpers the controls call as extension methods.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Called on an event's delegate field when its owner is disposed. The field is cleared by
        /// the owner; the delegate itself holds nothing to release, and a null delegate (an event
        /// nobody subscribed to) is allowed.
        /// </summary>
        public static void Dispose(this Delegate handler)
        {
        }

        /// <summary>
        /// Same as Dispose(Delegate) for the typed item events (SearchComboImpl.Commanding).
        /// </summary>
        public static void Dispose<T>(this ItemEventHandler<T> handler)
        {
        }

        /// <summary>
        /// The key that was really pressed: for Alt combinations WPF reports Key.System, while
        /// the input method and dead keys report their own placeholders.
        /// </summary>
        public static Key GetRealKey(this KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.System:
                    return e.SystemKey;
                case Key.ImeProcessed:
                    return e.ImeProcessedKey;
                case Key.DeadCharProcessed:
                    return e.DeadCharProcessedKey;
                default:
                    return e.Key;
            }
        }

        /// <summary>
        /// Nearest visual ancestor of type T, or null.
        /// </summary>
        public static T FindParent<T>(this DependencyObject from)
            where T : class
        {
            return Util.FindParent<T>(from);
        }

        /// <summary>
        /// Nearest logical ancestor of type T, or null (Util.FindLogicalParent).
        /// </summary>
        public static T FindLogicalParent<T>(this DependencyObject from)
            where T : class
        {
            return Util.FindLogicalParent<T>(from);
        }

        /// <summary>
        /// First visual descendant of type T, depth first, or null (Util.FindChild).
        /// </summary>
        public static T FindChild<T>(this DependencyObject from)
            where T : DependencyObject
        {
            return Util.FindChild<T>(from);
        }
    }
}
