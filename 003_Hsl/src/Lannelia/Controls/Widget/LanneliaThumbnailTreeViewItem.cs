using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Hsl.Controls.ViewModel;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Container of a master (or of a layout under it) in the master/layout thumbnail tree. It has
    /// its own multi-selection flag, IsItemSelected, which keeps the tree's SelectedItems in step;
    /// with IsEventLock set the next change leaves SelectedItems alone (the tree then clears it
    /// itself).
    /// </summary>
    public class LanneliaThumbnailTreeViewItem : TreeViewItem
    {
        public static readonly DependencyProperty IsItemSelectedProperty =
            DependencyProperty.Register("IsItemSelected", typeof(bool), typeof(LanneliaThumbnailTreeViewItem),
            new PropertyMetadata(false, OnIsItemSelectedChanged));

        public bool IsItemSelected
        {
            get { return (bool)GetValue(IsItemSelectedProperty); }
            set { SetValue(IsItemSelectedProperty, value); }
        }

        public bool IsEventLock { get; set; }

        /// <summary>
        /// The part that shows the thumbnail itself (the header), without the layouts under it.
        /// </summary>
        public UIElement Content
        {
            get { return GetTemplateChild("PART_Header") as UIElement; }
        }

        /// <summary>
        /// The border around the header.
        /// </summary>
        public FrameworkElement ContentBorder
        {
            get { return (GetTemplateChild("Bd") as FrameworkElement) ?? this; }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new LanneliaThumbnailTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is LanneliaThumbnailTreeViewItem;
        }

        /// <summary>
        /// A master is an item whose data is not a layout.
        /// </summary>
        public bool IsMaster()
        {
            var item = DataContext as HslThumbnailTreeItem;
            return item != null && !item.IsLayout;
        }

        public int GetChildCount()
        {
            return Items.Count;
        }

        public LanneliaThumbnailTreeViewItem GetChildItem(int index)
        {
            if (index < 0 || index >= Items.Count)
                return null;
            return ItemContainerGenerator.ContainerFromIndex(index) as LanneliaThumbnailTreeViewItem;
        }

        public LanneliaThumbnailTreeViewItem GetChildItem(HslThumbnailTreeItem item)
        {
            return ItemContainerGenerator.ContainerFromItem(item) as LanneliaThumbnailTreeViewItem;
        }

        private static void OnIsItemSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewItem = (LanneliaThumbnailTreeViewItem)d;
            if (viewItem.IsEventLock)
            {
                viewItem.IsEventLock = false;
                return;
            }
            LanneliaThumbnailTreeViewCtrl tree = viewItem.GetTree();
            if (tree == null || tree.SelectedItems == null)
                return;
            if ((bool)e.NewValue)
            {
                if (!tree.SelectedItems.Contains(viewItem))
                    tree.SelectedItems.Add(viewItem);
            }
            else
            {
                tree.SelectedItems.Remove(viewItem);
            }
        }

        private LanneliaThumbnailTreeViewCtrl GetTree()
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is LanneliaThumbnailTreeViewCtrl))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as LanneliaThumbnailTreeViewCtrl;
        }
    }
}
