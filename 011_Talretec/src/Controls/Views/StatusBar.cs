/*
 * Builds a status bar whose widgets sit in a one-row grid, one column per added widget, inside a
 * lazily created native control. Each widget, or each child of an added panel, is recorded in
 * Items with a matching priority in Priority. When the native content width changes, when a widget
 * grows, or on Add and Update, ResetItemVisibility collapses all items and then shows them in
 * descending priority while their desired widths still fit. Child views can also be loaded lazily
 * from XmlText through LazyViewCreater once the grid fires Loaded, if IsAutoLoad is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    public sealed class StatusBar : View, ILazyView
    {
        StatusBarImpl impl;
        Grid gridPanel;
        Controls.Panels.Grid mainPanel;
        private List<Widget> sortedItemsByPriority = null;

        bool disposed;
        private List<View> children;

        /// <summary>
        /// Each entry gives the priority of the Items entry at the same index, and a higher value
        /// is shown first. If there are fewer entries than items, SortedItemsByPriority pads the
        /// list with zeros.
        /// </summary>
        public List<int> Priority { private get; set; }

        private List<Widget> SortedItemsByPriority
        {
            get
            {
                // Built on first use and cached; Add resets the cache, so added items are sorted in.
                if (Items.Count != 0 && sortedItemsByPriority == null)
                {
                    // Example: Priority = [3,1,2] with 5 items. The smallest value, 1, is at index
                    // 1, so two zeros are inserted there, giving [3,0,0,1,2]. With an empty
                    // Priority, every padding zero is inserted at index 0.
                    if (Priority.Count < Items.Count)
                    {
                        List<int> pris = new List<int>(Priority);
                        pris.Sort();
                        int insertIndex = 0;
                        if (pris.Count > 0)
                            insertIndex = Priority.IndexOf(pris[0]);

                        for (int i = 0, count = Items.Count - Priority.Count; i < count; i++)
                        {
                            if (insertIndex < Priority.Count)
                                Priority.Insert(insertIndex, 0);
                            else
                                Priority.Insert(0, 0);
                        }
                    }

                    sortedItemsByPriority = new List<Widget>(Items);
                    // Sorts by descending priority, looking each widget up with Items.IndexOf.
                    // Equal priorities have no guaranteed order, because List.Sort is not stable.
                    sortedItemsByPriority.Sort(
                        delegate (Widget w1, Widget w2)
                        {
                            return Priority[Items.IndexOf(w1)] > Priority[Items.IndexOf(w2)] ? -1 : Priority[Items.IndexOf(w1)] < Priority[Items.IndexOf(w2)] ? 1 : 0;
                        });
                }

                return sortedItemsByPriority;
            }
        }

        public List<Widget> Items { get; set; }

        public bool IsAutoLoad { get; set; }

        public StatusBar(Engine engine)
            : base(engine)
        {
            this.Priority = new List<int>();
            this.Items = new List<Widget>();
            IsAutoLoad = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();

                XmlText = null;
                LazyViewCreater = null;
                if (children != null)
                {
                    children.Clear();
                    children = null;
                }
                if (mainPanel != null)
                {
                    mainPanel.Dispose();
                    mainPanel = null;
                }

                if (Items != null)
                {
                    Items.Clear();
                    Items = null;
                }

                if (Priority != null)
                {
                    Priority.Clear();
                    Priority = null;
                }

                if (sortedItemsByPriority != null)
                {
                    sortedItemsByPriority.Clear();
                    sortedItemsByPriority = null;
                }

                gridPanel = null;
                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            foreach (Widget item in Items)
            {
                item.GetNativeImpl().SizeChanged -= new SizeChangedEventHandler(childItem_SizeChanged);
            }

            if (mainPanel != null)
                mainPanel.GetNativeImpl().Loaded -= mainPanel_Loaded;
            if (this.impl != null)
                this.impl.ContentSizeChanged -= new SizeChangedEventHandler(impl_ContentSizeChanged);
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (Id == id) return this;
            return GetMainPanel().Find(id, descendant);
        }

        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Visible)
                return;
            GetMainPanel().Update(flag);

            ResetItemVisibility(GetImpl().ContentWidth);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        List<View> ILazyView.Children
        {
            get
            {
                if (this.children == null)
                    this.children = new List<View>();
                return this.children;
            }
        }

        public void Add(Widget widget)
        {
            if (widget == null)
                return;

            // If the widget has an explicit width, the column gets that width. Otherwise the
            // column gets -2 when the widget stretches horizontally and -1 when it does not; these
            // are the same values the main panel uses for its own size.
            double mainPanelWidth = !double.IsNaN(widget.Width) ? widget.Width
                : widget.GetNativeImpl().HorizontalAlignment == System.Windows.HorizontalAlignment.Stretch ? -2 : -1;
            GetMainPanel().AddCol(mainPanelWidth);
            GetMainPanel().Add(widget, 0, GetMainPanel().ColCount - 1);
            // A panel takes one column, but its children are recorded in Items one by one, so they
            // are prioritized and collapsed individually.
            if (widget is Controls.Panels.Panel)
            {
                foreach (Widget item in (widget as Controls.Panels.Panel).Children)
                {
                    Items.Add(item);
                }
            }
            else
            {
                Items.Add(widget);
            }
            // The size handler is attached to the added widget itself, which for a panel is the
            // panel and not its children. The sorted cache is then cleared so the next layout pass
            // includes the new items.
            widget.GetNativeImpl().SizeChanged += new SizeChangedEventHandler(childItem_SizeChanged);
            sortedItemsByPriority = null;

            ResetItemVisibility(GetImpl().ContentWidth);
        }

        private Controls.Panels.Grid GetMainPanel()
        {
            if (mainPanel == null)
            {
                mainPanel = Controls.Panels.Grid.Create(this.Engine);
                // The grid has one row, and every widget is placed in row 0 of a new column.
                mainPanel.AddRow(-1);
                mainPanel.Width = -2;
                mainPanel.Height = -1;

                mainPanel.GetNativeImpl().Loaded += mainPanel_Loaded;
            }
            return mainPanel;
        }

        public void LoadChildren()
        {
            if (!string.IsNullOrEmpty(XmlText))
                LazyViewCreater.CreateChildViews(this, ContainerType.StatusBar);
        }

        /// <summary>
        /// Children are loaded from XmlText every time the grid raises Loaded, as long as
        /// IsAutoLoad is true.
        /// </summary>
        void mainPanel_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAutoLoad)
            {
                LoadChildren();
            }
        }

        private Grid GetPanel()
        {
            if (gridPanel == null)
            {
                gridPanel = new Grid();
                gridPanel.Children.Add(GetMainPanel().GetNativeImpl());
            }
            return gridPanel;
        }

        private StatusBarImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new StatusBarImpl();
                impl.Content = GetPanel();
                impl.ContentSizeChanged += new SizeChangedEventHandler(impl_ContentSizeChanged);
            }
            return impl;
        }

        private void impl_ContentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResetItemVisibility(e.NewSize.Width);
        }

        void childItem_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only growth triggers a new layout pass. A widget getting narrower does not cause
            // other items to reappear.
            if (e.NewSize.Width - e.PreviousSize.Width > 0)
            {
                ResetItemVisibility(GetImpl().ContentWidth);
            }
        }

        /// <summary>
        /// Greedy fit: items are visited in priority order, and one that would push the remaining
        /// width below zero is collapsed and its width given back. Example: available 300 with
        /// widths 120, 200, 100 leaves 180 after the first, collapses the second, then shows the
        /// third with 80 left.
        /// </summary>
        private void ResetItemVisibility(double availableWidth)
        {
            if (Items.Count == 0)
                return;

            // A zero width, as reported before layout, leaves every item's visibility unchanged
            // instead of collapsing them all.
            if (availableWidth == 0)
                return;

            foreach (Widget item in Items)
                item.Visibility = AttrType.Visibility.Collapsed;

            foreach (Widget item in SortedItemsByPriority)
            {
                item.Visibility = AttrType.Visibility.Visible;
                double width = item.GetNativeImpl().DesiredSize.Width;
                availableWidth -= width;
                if (availableWidth < 0)
                {
                    item.Visibility = AttrType.Visibility.Collapsed;
                    availableWidth += width;
                }
            }
        }
    }
}
