/*
 * Keeps a list of WindowListItem widgets in step with the ItemsControl's Items, holding each
 * widget at the same index as its native element. This lets the two collections be inserted into
 * and cleared together.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the WindowList widget: one menu entry per open document window.
    /// </summary>
    public sealed class WindowListImpl : System.Windows.Controls.ItemsControl, IDisposable
    {
        private readonly List<WindowListItem> children = new List<WindowListItem>();

        public WindowListImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public List<WindowListItem> Children
        {
            get { return this.children; }
        }

        public void AddItem(WindowListItem item)
        {
            InsertItem(this.children.Count, item);
        }

        public void InsertItem(int index, WindowListItem item)
        {
            // A null item is ignored. An index outside 0..Count makes List.Insert throw before
            // Items is touched, so the two collections stay aligned.
            if (item == null)
                return;

            this.children.Insert(index, item);
            this.Items.Insert(index, item.GetNativeImpl());
        }

        public void ClearItem()
        {
            // Each widget is disposed before both collections are emptied.
            foreach (WindowListItem item in this.children)
                item.Dispose();

            this.children.Clear();
            this.Items.Clear();
        }

        public void Dispose()
        {
            ClearItem();
            this.Engine = null;
        }
    }
}
