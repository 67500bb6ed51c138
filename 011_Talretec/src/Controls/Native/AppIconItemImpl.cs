/*
 * A list item container that adds nothing to the ListBoxItem it extends.
 */
namespace Talretec.Controls.Native
{
    internal class AppIconItemImpl : System.Windows.Controls.ListBoxItem
    {
        public AppIconItemImpl() : base()
        {

        }
    }
}
