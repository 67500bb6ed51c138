/*
 * Wraps a lazily created FloatingPopupImpl window and forwards caption, font, open state, position
 * and z-order calls to it. Its focus and close notifications are re-raised with this popup as the
 * sender. The window is created on first use of any member and is tied to whatever frame the
 * engine reports as current at that moment. Each time the window raises Openning, child views are
 * built from XmlText through LazyViewCreater and their native elements are placed in the window's
 * content. Dispose unhooks the window, empties its content and disposes it, then disposes the
 * child views.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// A menu torn off into a small captioned window that floats over the frame. Its items are
    /// built from XmlText when it first opens.
    /// </summary>
    public class FloatingPopup : View, ILazyView
    {
        private FloatingPopupImpl impl;
        private List<View> children;
        private bool disposed;

        public FloatingPopup(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Raised when the popup was clicked while the frame did not have focus.
        /// </summary>
        public event EventHandler Focused;

        /// <summary>
        /// Raised when the popup was closed by its close button or ClosePopup.
        /// </summary>
        public event EventHandler Closed;

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        public FontFamily FontFamily
        {
            get { return GetImpl().FontFamily; }
            set { GetImpl().FontFamily = value; }
        }

        public bool IsOpen
        {
            get { return GetImpl().IsOpen; }
            set { GetImpl().IsOpen = value; }
        }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        public List<View> Children
        {
            get
            {
                // The list is created on first read so that LazyViewCreater can fill it. Code that
                // only checks for children reads the field instead, so no empty list is allocated.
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

        public void SetTopMost()
        {
            GetImpl().SetTopMost();
        }

        public void MoveCursorPos(bool isMoveCursor)
        {
            GetImpl().MoveCursorPos(isMoveCursor);
        }

        public void ClosePopup()
        {
            GetImpl().ClosePopup();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // With no children, only this popup's own Id can match; otherwise the shared Find
            // overload searches the children.
            if (this.children == null)
                return this.Id == id ? this : null;

            return Find(id, descendant, this.children.ToArray());
        }

        public override void Update(int flag)
        {
            if (this.children == null)
                return;

            foreach (View child in this.children)
                child.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private FloatingPopupImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The as-cast yields null if the current frame's native element is not a
                // FrameWindowImpl, and that null is passed on to the window.
                FrameWindowImpl frameImpl = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
                this.impl = new FloatingPopupImpl(this.Engine, frameImpl);
                this.impl.Openning += Impl_Openning;
                this.impl.Focused += Impl_Focused;
                this.impl.Close += Impl_Close;
            }

            return this.impl;
        }

        /// <summary>
        /// The items are built on the first opening; a context menu among them gives its items.
        /// </summary>
        private void Impl_Openning(object sender, RoutedEventArgs e)
        {
            // Without markup or a creater nothing is built, and the window opens with whatever
            // content it already has.
            if (string.IsNullOrEmpty(this.XmlText) || this.LazyViewCreater == null)
                return;

            this.LazyViewCreater.CreateChildViews(this, ContainerType.Submenu);

            foreach (View child in this.Children)
            {
                // Every child, context menus included, gets this popup as its Parent.
                child.Parent = this;
                // A context menu's own native element is not added. Its entries are added one by
                // one, so they sit directly in the popup's content list next to the other
                // children.
                ContextMenu menu = child as ContextMenu;
                if (menu != null)
                {
                    foreach (MenuItemBase item in menu.Items)
                        this.impl.Content.Items.Add(item.GetNativeImpl());
                }
                else
                {
                    this.impl.Content.Items.Add(child.GetNativeImpl());
                }
            }
        }

        private void Impl_Focused(object sender, EventArgs e)
        {
            if (this.Focused != null)
                this.Focused(this, EventArgs.Empty);
        }

        private void Impl_Close(object sender, EventArgs e)
        {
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
                    this.impl.Openning -= Impl_Openning;
                    this.impl.Focused -= Impl_Focused;
                    this.impl.Close -= Impl_Close;
                    // Content is emptied before the window and the children are disposed, so the
                    // children's native elements are detached from it first.
                    this.impl.Content.Items.Clear();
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
            }

            base.Dispose(disposing);
            // The flag is set after base.Dispose, so a second call returns at the top without
            // touching released members.
            this.disposed = true;
        }
    }
}
