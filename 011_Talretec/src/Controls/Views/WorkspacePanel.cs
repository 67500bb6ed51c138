using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// The left or right docking area of a frame window. It stacks docked workspaces from top
    /// to bottom and tells the workspace manager where a dragged workspace would dock.
    /// </summary>
    public sealed class WorkspacePanel : View
    {
        /// <summary>
        /// Width of the band along the frame edge that accepts a workspace while the panel holds
        /// none (and so has no width of its own).
        /// </summary>
        private const double s_DockingCheckSize = 30;

        private WorkspacePanelImpl impl;
        private List<Workspace> workspaces = new List<Workspace>();
        private bool disposed;

        public WorkspacePanel(Engine engine)
            : base(engine)
        {
        }

        public Dock Dock
        {
            get { return GetImpl().Dock; }
            set { GetImpl().Dock = value; }
        }

        /// <summary>
        /// Hint the panel shows while a workspace is dragged near it.
        /// </summary>
        public DockingPosition DockingPosition
        {
            get { return GetImpl().DockingPosition; }
            set { GetImpl().DockingPosition = value; }
        }

        /// <summary>
        /// False folds the panel to its expander button.
        /// </summary>
        public bool Expand
        {
            get { return GetImpl().Expand; }
            set { GetImpl().Expand = value; }
        }

        public int GetCount()
        {
            return this.workspaces.Count;
        }

        public Workspace GetAt(int index)
        {
            if (index < 0 || index >= this.workspaces.Count)
                return null;

            return this.workspaces[index];
        }

        public int IndexOf(Workspace workspace)
        {
            return this.workspaces.IndexOf(workspace);
        }

        public void Add(Workspace workspace)
        {
            Insert(this.workspaces.Count, workspace);
        }

        public void Insert(int index, Workspace workspace)
        {
            if (workspace == null || this.workspaces.Contains(workspace))
                return;

            if (index < 0 || index > this.workspaces.Count)
                index = this.workspaces.Count;

            workspace.Parent = this;
            this.workspaces.Insert(index, workspace);
            GetImpl().Items.Insert(index, workspace.GetNativeImpl());
            SetExpandVisibility();
        }

        public void Remove(Workspace workspace)
        {
            if (workspace == null || !this.workspaces.Remove(workspace))
                return;

            workspace.Parent = null;
            GetImpl().Items.Remove(workspace.GetNativeImpl());
            SetExpandVisibility();
        }

        /// <summary>
        /// The expander button shows only while the panel holds a workspace.
        /// </summary>
        public void SetExpandVisibility()
        {
            GetImpl().ExpandVisibility = this.workspaces.Count > 0;
            GetImpl().ChangeSelectedWorkspace();
        }

        public void UseRtlLayout(bool useRtl)
        {
            GetImpl().FlowDirection = useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        /// <summary>
        /// True when the pointer is over the panel (or, for an empty panel, over the band along
        /// the frame edge); index is where the dragged workspace goes: before the first workspace
        /// whose middle lies below the pointer.
        /// </summary>
        public bool CheckDocking(MouseEventArgs e, out int index)
        {
            index = -1;
            if (!IsOverDockingArea(e, 0))
                return false;

            index = this.workspaces.Count;
            for (int i = 0; i < this.workspaces.Count; i++)
            {
                FrameworkElement native = this.workspaces[i].GetNativeImpl();
                Point point = e.GetPosition(native);
                if (point.Y < native.ActualHeight / 2)
                {
                    index = i;
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the docking hint when the pointer is near the panel without being over it yet,
        /// and clears it otherwise. True while the hint is shown.
        /// </summary>
        public bool CheckDockingPosition(MouseEventArgs e)
        {
            if (IsOverDockingArea(e, s_DockingCheckSize))
            {
                this.DockingPosition = this.Dock == Dock.Left ? DockingPosition.Left : DockingPosition.Right;
                return true;
            }

            this.DockingPosition = DockingPosition.None;
            return false;
        }

        /// <summary>
        /// True when workspace, docked here, is dragged over another workspace of this panel;
        /// index is the position of that other workspace, which SwitchWorkspaces then moves
        /// past the dragged one.
        /// </summary>
        public bool CheckSwitching(Workspace workspace, MouseEventArgs e, out int index)
        {
            index = -1;
            if (workspace == null || !this.workspaces.Contains(workspace) || !IsOverDockingArea(e, 0))
                return false;

            for (int i = 0; i < this.workspaces.Count; i++)
            {
                Workspace other = this.workspaces[i];
                if (other == workspace)
                    continue;

                FrameworkElement native = other.GetNativeImpl();
                Point point = e.GetPosition(native);
                if (point.Y >= 0 && point.Y <= native.ActualHeight)
                {
                    index = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when a workspace docked here is dragged out of the panel.
        /// </summary>
        public bool CheckFloating(Workspace workspace, MouseEventArgs e)
        {
            if (workspace == null || !this.workspaces.Contains(workspace))
                return false;

            return !IsOverDockingArea(e, 0);
        }

        private bool IsOverDockingArea(MouseEventArgs e, double margin)
        {
            FrameworkElement native = GetImpl();
            if (native.Visibility != System.Windows.Visibility.Visible)
                return false;

            Point point = e.GetPosition(native);
            double width = Math.Max(native.ActualWidth, s_DockingCheckSize);
            double height = native.ActualHeight;

            if (point.Y < -margin || point.Y > height + margin)
                return false;

            if (this.Dock == Dock.Left)
                return point.X >= -margin && point.X <= width + margin;

            return point.X >= native.ActualWidth - width - margin && point.X <= native.ActualWidth + margin;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return Find(id, descendant, this.workspaces.ToArray());
        }

        public override void Update(int flag)
        {
            foreach (Workspace workspace in this.workspaces)
                workspace.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private WorkspacePanelImpl GetImpl()
        {
            if (this.impl == null)
                this.impl = new WorkspacePanelImpl(this.Engine);

            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                foreach (Workspace workspace in this.workspaces)
                    workspace.Dispose();
                this.workspaces.Clear();

                if (this.impl != null)
                {
                    this.impl.Items.Clear();
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
