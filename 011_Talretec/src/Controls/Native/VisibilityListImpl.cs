using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the VisibilityList widget: one check entry per tool bar, tool box or pane
    /// the user can show or hide.
    /// </summary>
    public sealed class VisibilityListImpl : System.Windows.Controls.ItemsControl, IDisposable
    {
        private readonly List<VisibilityListItem> children = new List<VisibilityListItem>();

        public List<VisibilityListItem> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// The entries (widgets); their elements are the control's own items.
        /// </summary>
        public new IList<VisibilityListItem> Items
        {
            get { return this.children; }
        }

        public void AddItem(VisibilityListItem item)
        {
            if (item == null)
                return;

            this.children.Add(item);
            base.Items.Add(item.GetNativeImpl());
        }

        public void Clear()
        {
            foreach (VisibilityListItem item in this.children)
                item.Dispose();

            this.children.Clear();
            base.Items.Clear();
        }

        public void Update(int flag)
        {
            foreach (VisibilityListItem item in this.children)
                item.Update(flag);
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
