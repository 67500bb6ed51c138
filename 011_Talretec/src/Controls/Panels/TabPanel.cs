/*
 * Shows one child widget at a time by setting that child's native element as the content of a
 * TabPanelImpl, which is created on first use. The first added child becomes the content, and
 * SelectChildPanel swaps the content and records SelectedIndex. Update forwards only to the child
 * at SelectedIndex, and disposal disposes every child and then the impl.
 */
using System;
using System.Collections.Generic;

using Talretec.Controls.Native;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Panels
{
    public sealed class TabPanel : Panel,IWidgetCollection
    {
        /// <summary>
        /// Created by GetImpl on first use and released in Dispose.
        /// </summary>
        private TabPanelImpl impl;
        private List<Widget> children;
        private bool disposed;

        #region property
        /// <summary>
        /// -1 means no selection. It is set by SelectChildPanel, and setting it directly does not
        /// change the shown content.
        /// </summary>
        public int SelectedIndex
        {
            get;
            set;
        }
        #endregion

        #region construct
        private TabPanel(Engine engine) : base(engine)
        {
        }

        /// <summary>
        /// The constructor is private so that Init always runs after base construction; without it
        /// the children list would be null.
        /// </summary>
        public static TabPanel Create(Engine engine)
        {
            var panel = new TabPanel(engine);
            panel.Init();
            return panel;
        }

        protected override void Init()
        {
            base.Init();
            this.children = new List<Widget>();
            this.SelectedIndex = -1;
        }

        #endregion

        /// <summary>
        /// Every child is disposed before the list is cleared. The flag is set after the base call,
        /// so a second call returns at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // 清除引用
                if (null != this.children && 0 < this.children.Count)
                {
                    foreach (Widget child in children)
                    {
                        child.Dispose();
                    }
                    children.Clear();
                    this.children = null;
                }
                if (null != this.impl)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// Depth-first in add order: each child's own id is checked before its descendants, and the
        /// first match is returned.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            if (null == this.children)
            {
                return null;
            }

            foreach (Widget child in children)
            {
                if (child.Id == id)
                {
                    return child;
                }

                if (descendant)
                {
                    Talretec.Foundation.Interface.ITalretecView view = child.Find(id, descendant);
                    if (null != view)
                    {
                        return view;
                    }
                }
            }

            return null;
        }

        public override void Update(int flag)
        {
            // A hidden panel skips the update entirely, selected child included.
            if (this.Visibility != Foundation.Interface.AttrType.Visibility.Visible)
            {
                return;
            }

            base.Update(flag);

            // Removing children does not reset SelectedIndex, so it is checked against the count here.
            if (this.SelectedIndex != -1 && this.SelectedIndex < this.Children.Count)
            {
                this.Children[this.SelectedIndex].Update(flag);
            }
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public override Talretec.Foundation.Interface.ITalretecWidget GetAt(int index)
        {
            return this.children[index];
        }

        public override void Add(Foundation.Interface.ITalretecWidget widget)
        {
            // A null widget is ignored; Button widgets are first switched by ToButton.
            if (null == widget)
            {
                return;
            }
            if (widget is Talretec.Controls.Widgets.Button)
            {
                (widget as Talretec.Controls.Widgets.Button).ToButton();
            }
            // The first child becomes the content but SelectedIndex stays -1, so Update does not
            // reach it until it is selected.
            if (0 == this.children.Count)
            {
                GetImpl().Content = (widget as Talretec.Controls.Views.View).GetNativeImpl();
            }

            widget.Parent = this;
            this.children.Add((Widget)widget);
            ApplyItemMargin((Widget)widget);
        }

        public override int Count
        {
            get
            {
                if (this.children != null)
                {
                    return this.children.Count;
                }

                return 0;
            }
        }

        public override List<Widget> Children
        {
            get
            {
                return this.children;
            }
        }

        IList<Widget> IWidgetCollection.Children
        {
            get
            {
                return this.Children;
            }
        }

        public void SelectChildPanel(int index)
        {
            this.SelectedIndex = -1;
            // The reset comes first, so an out-of-range index leaves no selection while the
            // previous content stays on screen.
            if (0 <= index && index < this.children.Count)
            {
                this.GetImpl().Content = this.children[index].GetNativeImpl();
                this.SelectedIndex = index;
                // The update with flag -1 runs once the new content and index are in place.
                Update(-1);
            }
        }

        public void SelectChildPanel(string id)
        {
            this.SelectedIndex = -1;
            // The first child with a matching id wins; if no child matches, no selection remains.
            for (int i = 0; i < this.children.Count; i++)
            {
                if (this.children[i].Id == id)
                {
                    this.GetImpl().Content = this.children[i].GetNativeImpl();
                    this.SelectedIndex = i;
                    Update(-1);
                    break;
                }
            }
        }

        public int Remove(Widget widget)
        {
            // Returns the child's former index, or -1 when it is absent. The widget is not
            // disposed, and the displayed content is not changed.
            int returnVal = this.children.IndexOf(widget);
            if (returnVal != -1)
            {
                this.children.Remove(widget);
                return returnVal;
            }

            return -1;
        }

        public void RemoveAt(int index)
        {
            if (0 <= index && index < this.children.Count)
            {
                this.children.RemoveAt(index);
            }
        }

        /// <summary>
        /// Children are dropped without being disposed, and the current content stays set.
        /// </summary>
        public void Clear()
        {
            children.Clear();
        }

        private TabPanelImpl GetImpl()
        {
            if (null == this.impl)
            {
                this.impl = new TabPanelImpl();
            }

            return this.impl;
        }
    }
}
