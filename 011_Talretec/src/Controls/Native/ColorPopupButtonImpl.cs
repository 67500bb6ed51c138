using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Drop-down button of the colour picker that lists the colour themes (ColorThemeItemImpl
    /// items). ButtonMenuImpl lets Escape and Alt keep routing while its submenu is closed, so the
    /// picker's own keyboard handling still sees them. It keeps ButtonImpl's style.
    /// </summary>
    public sealed class ColorPopupButtonImpl : ButtonImpl
    {
        /// <summary>
        /// On opening, keyboard focus goes to the checked theme (the current one), so the arrow
        /// keys start from it; with none checked the menu keeps WPF's default.
        /// </summary>
        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            base.OnSubmenuOpened(e);

            foreach (object item in this.Items)
            {
                ColorThemeItemImpl theme = item as ColorThemeItemImpl;
                if (theme != null && theme.IsChecked)
                {
                    Dispatcher.BeginInvoke(new System.Action(() => Keyboard.Focus(theme)),
                        System.Windows.Threading.DispatcherPriority.Input);
                    break;
                }
            }
        }
    }
}
