/*
 * Wraps a lazily created FloatingWorkspaceImpl window that hosts one Workspace view, and forwards
 * open state, position, size, z-order and layout direction to it. Assigning a workspace makes this
 * view its parent and puts its native element into the window. Updates and lookups are passed to
 * that workspace, and the window's Resized routed event is re-raised as RectChanged.
 */
using System;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// Popup window holding a workspace that was dragged out of its docking panel.
    /// </summary>
    public sealed class FloatingWorkspace : View
    {
        private FloatingWorkspaceImpl impl;
        private Workspace workspace;
        private bool disposed;

        public FloatingWorkspace(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Raised when the window was resized.
        /// </summary>
        public event EventHandler RectChanged;

        public Workspace Workspace
        {
            get { return this.workspace; }
            set
            {
                this.workspace = value;
                // Clearing the workspace touches the window only if it already exists, so setting
                // null never creates one.
                if (this.workspace != null)
                {
                    this.workspace.Parent = this;
                    GetImpl().Workspace = this.workspace.GetNativeImpl();
                }
                else if (this.impl != null)
                {
                    this.impl.Workspace = null;
                }
            }
        }

        public IntPtr Hwnd
        {
            // Reading the handle creates the window if it has not been created yet.
            get { return GetImpl().Hwnd; }
        }

        public bool IsOpen
        {
            get { return GetImpl().IsOpen; }
            set { GetImpl().IsOpen = value; }
        }

        public void Move(double dipX, double dipY)
        {
            GetImpl().Move(dipX, dipY);
        }

        public void Resize(Rect dipRect)
        {
            GetImpl().Resize(dipRect);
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

        public void UseRtlLayout(bool useRtl)
        {
            // true maps to RightToLeft and false to LeftToRight. The direction is set on the
            // window element, so its content inherits it through WPF's FlowDirection inheritance.
            GetImpl().FlowDirection = useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // Only the hosted workspace is searched.
            return Find(id, descendant, this.workspace);
        }

        public override void Update(int flag)
        {
            if (this.workspace != null)
                this.workspace.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private FloatingWorkspaceImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The window is created against the engine's current frame at first use. The
                // as-cast gives null if that frame's native element is not a FrameWindowImpl.
                FrameWindowImpl frameImpl = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
                this.impl = new FloatingWorkspaceImpl(this.Engine, frameImpl);
                this.impl.Resized += Impl_Resized;
            }

            return this.impl;
        }

        private void Impl_Resized(object sender, RoutedEventArgs e)
        {
            if (this.RectChanged != null)
                this.RectChanged(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.Resized -= Impl_Resized;
                    this.impl.IsOpen = false;
                    this.impl.Dispose();
                    this.impl = null;
                }

                // The workspace is only dropped here, not disposed, and RectChanged loses its
                // subscribers.
                this.workspace = null;
                this.RectChanged = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
