/*
 * Gives outside code both read and write access to the item's highlighted state.
 */
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    public class ComboBoxItemImpl : ComboBoxItem
    {
        public bool IsHigh
        {
            get { return this.IsHighlighted; }
            set { this.IsHighlighted = value; }
        }
    }
}
