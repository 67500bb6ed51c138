/*
 * An observable collection of tree view items that adds nothing beyond ObservableCollection's
 * change notifications.
 */
using System.Collections.ObjectModel;


namespace Lannelia.Controls.Widget
{
    public class SelectedItemsCollection : ObservableCollection<LanneliaThumbnailTreeViewItem>
    {
        public SelectedItemsCollection()
        {
        }
    }
}
