/*
 * An internal MenuItem subclass that only points its default style key at its own type, so WPF
 * resolves its theme style by this class instead of MenuItem's.
 */
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    internal class DummyMenuItemImpl : MenuItem
    {
        #region constructors

        /// <summary>
        /// static constructor
        /// </summary>
        static DummyMenuItemImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DummyMenuItemImpl),
                new FrameworkPropertyMetadata(typeof(DummyMenuItemImpl)));
        }

        #endregion
    }
}
