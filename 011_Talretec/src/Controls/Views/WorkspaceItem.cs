using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// A pane of a docked or floating workspace (find, styles, object properties...). Its
    /// content panel is built from XmlText the first time it opens. Opening attaches it to a
    /// workspace through the WorkspaceManager; closing detaches it again.
    /// </summary>
    public class WorkspaceItem : View, ITalretecWorkspaceItem, ILazyView, IVisibilityObject
    {
        private WorkspaceItemImpl impl;
        private Image largeImage;
        private bool isInitialized;
        private bool disposed;

        public WorkspaceItem(Engine engine)
            : base(engine)
        {
            this.WorkspaceIndex = -1;
        }

        #region Events

        /// <summary>
        /// Raised once, when the pane opens for the first time and its content is loaded.
        /// </summary>
        public event EventHandler Initialized;

        /// <summary>
        /// Raised after the pane has updated its content.
        /// </summary>
        public event EventHandler Updated;

        /// <summary>
        /// Raised whenever the pane is opened, also while already open.
        /// </summary>
        public event EventHandler RequestOpened
        {
            add { GetImpl().RequestOpened += value; }
            remove { GetImpl().RequestOpened -= value; }
        }

        /// <summary>
        /// Raised with the pane as sender when it is opened, selected or closed.
        /// </summary>
        public event EventHandler VisibilityChanged
        {
            add { GetImpl().VisibilityChanged += value; }
            remove { GetImpl().VisibilityChanged -= value; }
        }

        /// <summary>
        /// Raised when the pane's content is laid out and shown (WPF Loaded of the native pane);
        /// the sender is the native pane.
        /// </summary>
        public event RoutedEventHandler Loaded
        {
            add { GetImpl().Loaded += value; }
            remove { GetImpl().Loaded -= value; }
        }

        /// <summary>
        /// Raised when the pane moves to another window; the sender is the new parent window
        /// handle (boxed IntPtr).
        /// </summary>
        public event EventHandler ParentChanged;

        #endregion

        #region Properties

        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        /// <summary>
        /// Small image, shown in the workspace tab.
        /// </summary>
        public Image Image
        {
            get { return GetImpl().Image; }
            set { GetImpl().Image = value; }
        }

        public Image SelectedImage
        {
            get { return GetImpl().SelectedImage; }
            set { GetImpl().SelectedImage = value; }
        }

        /// <summary>
        /// Large image, shown where the pane is offered in menus.
        /// </summary>
        public Image LargeImage
        {
            get { return this.largeImage; }
            set
            {
                if (this.largeImage == value) return;
                if (this.largeImage != null) this.largeImage.Dispose();
                this.largeImage = value;
                if (this.largeImage != null) this.largeImage.RefCount++;
            }
        }

        public Workspace Workspace
        {
            get { return GetImpl().Workspace; }
            set { GetImpl().Workspace = value; }
        }

        public WorkspaceManager WorkspaceManager
        {
            get { return GetImpl().WorkspaceManager; }
            set { GetImpl().WorkspaceManager = value; }
        }

        public AttrType.Dock Dock
        {
            get { return GetImpl().Dock; }
            set { GetImpl().Dock = value; }
        }

        public double? DockingWorkspaceMinWidth
        {
            get { return GetImpl().DockingWorkspaceMinWidth; }
            set { GetImpl().DockingWorkspaceMinWidth = value; }
        }

        public int? ContentMinWidth
        {
            set { GetImpl().CotentMinWidth = value; }
        }

        public int? ContentMinHeight
        {
            set { GetImpl().ContentMinHeight = value; }
        }

        public bool? IsSerializable
        {
            get { return GetImpl().IsSerializable; }
            set { GetImpl().IsSerializable = value; }
        }

        public bool NeedToShowOnStart
        {
            get { return GetImpl().NeedToShowOnStart; }
            set { GetImpl().NeedToShowOnStart = value; }
        }

        /// <summary>
        /// Index of the docked workspace the pane was last in, or -1.
        /// </summary>
        public int WorkspaceIndex { get; set; }

        public Panel Panel
        {
            get { return GetImpl().Panel; }
            set { GetImpl().Panel = value; }
        }

        public bool IsStretched
        {
            get { return GetImpl().IsStretched; }
        }

        public bool IsSelected
        {
            get { return GetImpl().IsSelected; }
        }

        public bool Floating
        {
            get { return this.Workspace != null && this.Workspace.Floating; }
        }

        public bool IsDisabled
        {
            get { return GetImpl().IsDisabled; }
            set { GetImpl().IsDisabled = value; }
        }

        /// <summary>
        /// Visible when the pane is open and selected, Hidden when open behind another pane of
        /// its workspace, Collapsed when closed.
        /// </summary>
        public AttrType.Visibility VisibilityStatus
        {
            get { return GetImpl().GetVisibilityStatus(); }
            set
            {
                if (value == AttrType.Visibility.Collapsed)
                    CloseWorkspaceItem();
                else
                    OpenWorkspaceItem(null, value);
            }
        }

        #endregion

        #region ILazyView

        public string XmlText
        {
            get { return GetImpl().XmlText; }
            set { GetImpl().XmlText = value; }
        }

        public ILazyViewCreater LazyViewCreater
        {
            get { return GetImpl().LazyViewCreater; }
            set { GetImpl().LazyViewCreater = value; }
        }

        public List<View> Children
        {
            get { return GetImpl().Children; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a widget to the pane's panel (a vertical Linear when it has none yet).
        /// </summary>
        public void Add(Widget widget)
        {
            GetImpl().Add(this, widget);
        }

        /// <summary>
        /// Opens the pane: it is attached to the given workspace (or, with none, where it was last
        /// or by its Dock) and shown as visibility says. Its content loads on first opening.
        /// </summary>
        public void OpenWorkspaceItem(Workspace workspace, AttrType.Visibility visibility)
        {
            if (!OnBeforeShowVisibilityStatus())
                return;

            if (this.Workspace == null && this.WorkspaceManager != null)
                this.WorkspaceManager.AttachWorkspaceItem(this, workspace);

            GetImpl().SetVisibilityStatus(this, visibility);

            if (!this.isInitialized)
            {
                this.isInitialized = true;
                if (this.Initialized != null)
                    this.Initialized(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Closes the pane and detaches it from its workspace.
        /// </summary>
        public void CloseWorkspaceItem()
        {
            GetImpl().SetVisibilityStatus(this, AttrType.Visibility.Collapsed);

            if (this.WorkspaceManager != null)
                this.WorkspaceManager.DetatchWorkspaceItem(this);
            else if (this.Workspace != null)
                this.Workspace.Remove(this);
        }

        /// <summary>
        /// Called after the user closed the pane from its workspace.
        /// </summary>
        public virtual void NotifyClose()
        {
        }

        /// <summary>
        /// Called when the workspace holding the pane changed size.
        /// </summary>
        public virtual void NotifySizeChanged()
        {
        }

        /// <summary>
        /// Called when the frame or the floating window holding the pane moved.
        /// </summary>
        public virtual void NotifyLocationChanged()
        {
        }

        /// <summary>
        /// Called before the frame disposes its panes.
        /// </summary>
        public virtual void OnItemDisposing()
        {
        }

        /// <summary>
        /// Whether the pane can be used in the current state of the program.
        /// </summary>
        public virtual bool IsUsable()
        {
            return true;
        }

        /// <summary>
        /// Asked before the pane is shown; false keeps it closed.
        /// </summary>
        public virtual bool OnBeforeShowVisibilityStatus()
        {
            return IsUsable();
        }

        /// <summary>
        /// Refreshes the caption of a pane that is not shown (Update is only sent to open panes).
        /// </summary>
        public virtual void UpdateCaption()
        {
            if (this.Workspace != null && this.IsSelected)
                this.Workspace.Caption = this.Caption;
        }

        public void RaiseParentChangedEvent(IntPtr parentHandle)
        {
            if (this.ParentChanged != null)
                this.ParentChanged(parentHandle, EventArgs.Empty);
        }

        public void EnableNativeViews(bool enable)
        {
            if (this.Panel != null)
                this.Panel.IsEnabled = enable;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.Id == id)
                return this;

            // As Dialog.Find: the item's own panel answers, for its direct children too.
            if (this.Panel != null)
                return this.Panel.Find(id, descendant);

            return null;
        }

        public override void Update(int flag)
        {
            if (this.Panel != null)
                this.Panel.Update(flag);

            if (this.Updated != null)
                this.Updated(this, EventArgs.Empty);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private WorkspaceItemImpl GetImpl()
        {
            if (this.impl == null)
                this.impl = new WorkspaceItemImpl(this.Engine);

            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.LargeImage = null;
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion
    }
}
