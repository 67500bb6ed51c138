/*
 * Wraps a lazily created FloatingToolBarImpl window and builds its content from XmlText when the
 * bar is opened through IsOpen. Opening first asks LazyViewCreater for child views of the ToolBar
 * container type. The first child's native element then becomes the window's content; any other
 * children are kept only in Children. Updates reach the children only while the window is open,
 * and a click on the close button closes the window and raises Closed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// A tool bar in its own small window that the program shows over the frame (for example
    /// during a slide show rehearsal). Its content is built from XmlText when it first opens.
    /// </summary>
    public sealed class FloatingToolBar : View, ILazyView
    {
        private FloatingToolBarImpl impl;
        private List<View> children;
        private bool disposed;

        public FloatingToolBar(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Raised when the user closed the tool bar with its close button.
        /// </summary>
        public event EventHandler Closed;

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public bool IsOpen
        {
            get { return GetImpl().IsOpen; }
            set
            {
                // Children are loaded before the window opens, so its content is in place when it
                // shows; closing skips loading.
                if (value)
                    LoadChildren();

                GetImpl().IsOpen = value;
            }
        }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        public List<View> Children
        {
            get
            {
                if (this.children == null)
                    this.children = new List<View>();

                return this.children;
            }
        }

        public void Move(double dipX, double dipY)
        {
            GetImpl().Move(dipX, dipY);
        }

        public Rect GetRect()
        {
            return GetImpl().GetRect();
        }

        public void Show()
        {
            GetImpl().Show();
        }

        public void Hide()
        {
            GetImpl().Hide();
        }

        public void SetFontFamily(FontFamily fontFamily)
        {
            GetImpl().SetFontFamily(fontFamily);
        }

        private void LoadChildren()
        {
            if (string.IsNullOrEmpty(this.XmlText) || this.LazyViewCreater == null)
                return;

            // Child views are requested for the ToolBar container type, where FloatingPopup asks
            // for Submenu.
            this.LazyViewCreater.CreateChildViews(this, ContainerType.ToolBar);

            // The first child is the tool bar's content; it is normally its single panel.
            if (this.Children.Count > 0 && this.Children[0] != null)
            {
                this.Children[0].Parent = this;
                GetImpl().SetContent(this.Children[0].GetNativeImpl());
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.children == null)
                return this.Id == id ? this : null;

            return Find(id, descendant, this.children.ToArray());
        }

        public override void Update(int flag)
        {
            // Checking children first means a bar that never loaded children returns without
            // creating its window; a closed bar also skips updates.
            if (this.children == null || !GetImpl().IsOpen)
                return;

            foreach (View child in this.children)
                child.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private FloatingToolBarImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new FloatingToolBarImpl(this.Engine);
                this.impl.ClickedCloseButton += Impl_ClickedCloseButton;
            }

            return this.impl;
        }

        private void Impl_ClickedCloseButton(object sender, EventArgs e)
        {
            // The window's state is set directly, bypassing this class's IsOpen setter, so closing
            // does not trigger a child load.
            GetImpl().IsOpen = false;
            if (this.Closed != null)
                this.Closed(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.impl != null)
                {
                    // The handler is unhooked before the window is closed and disposed, so nothing
                    // the window raises during shutdown reaches this object.
                    this.impl.ClickedCloseButton -= Impl_ClickedCloseButton;
                    this.impl.IsOpen = false;
                    this.impl.Dispose();
                    this.impl = null;
                }

                if (this.children != null)
                {
                    foreach (View child in this.children)
                        child.Dispose();
                    this.children.Clear();
                    this.children = null;
                }

                // Clearing the event drops its subscribers, so the disposed bar keeps no
                // references to its listeners.
                this.Closed = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
