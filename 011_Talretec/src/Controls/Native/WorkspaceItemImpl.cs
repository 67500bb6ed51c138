/*
 * Implements one tab page of a workspace: a content control that holds a single Panel of widgets,
 * the caption and images for the tab, and flags telling whether the page is open and selected. The
 * page's content can be created lazily. When XmlText is set, LoadChild asks LazyViewCreater to
 * build child views and adopts a lone Panel child through the Panel setter. SetVisibilityStatus
 * opens or closes the page: opening selects it in its workspace, loads children and raises
 * RequestOpened, and VisibilityChanged follows any state change. Each image setter adds one
 * reference to the new image and disposes the old one.
 */
#region  Imports

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using Panel = Talretec.Controls.Panels.Panel;
using Dock = Talretec.Foundation.Interface.AttrType.Dock;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

#endregion

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Sealed content control for one workspace tab. Its Content setter, its Panel setter and
    /// Dispose share the panel, the minimum-size and the image state.
    /// </summary>
    public sealed class WorkspaceItemImpl : ContentControl, IDisposable
    {
        /// <summary>
        /// Caption dependency property.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(WorkspaceItemImpl),
                new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Image dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(Image), typeof(WorkspaceItemImpl),
                new PropertyMetadata(null));

        /// <summary>
        /// SelectedImage dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedImageProperty =
            DependencyProperty.Register("SelectedImage", typeof(Image), typeof(WorkspaceItemImpl),
                new PropertyMetadata(null));

        /// <summary>
        /// IsDragging dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.Register("IsDragging", typeof(bool), typeof(WorkspaceItemImpl),
                new PropertyMetadata(false));

        /// <summary>
        /// Engine
        /// </summary>
        public Engine Engine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dragging.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dragging; otherwise, <c>false</c>.
        /// </value>
        public bool IsDragging
        {
            get { return (bool)GetValue(IsDraggingProperty); }
            set { SetValue(IsDraggingProperty, value); }
        }

        public Dock Dock { get; set; }

        // Workspace限制宽度
        public double? DockingWorkspaceMinWidth { get; set; }

        private int? contentMinWidth = null;
        /// <summary>
        /// The minimum is stored and, when content exists, applied to it at once; the Content
        /// setter applies it again to any later content. Content must be a FrameworkElement here,
        /// because the cast result is used directly.
        /// </summary>
        public int? CotentMinWidth
        {
            private get { return this.contentMinWidth; }
            set
            {
                this.contentMinWidth = value;
                if (base.Content != null && contentMinWidth != null)
                {
                    (base.Content as FrameworkElement).MinWidth = (double)contentMinWidth;
                }
            }
        }

        private int? contentMinHeight = null;
        /// <summary>
        /// Works like CotentMinWidth, but for the content's MinHeight.
        /// </summary>
        public int? ContentMinHeight
        {
            private get { return this.contentMinHeight; }
            set
            {
                this.contentMinHeight = value;
                if (base.Content != null && contentMinHeight != null)
                {
                    (base.Content as FrameworkElement).MinHeight = (double)contentMinHeight;
                }
            }
        }

        public string Caption
        {          
            get { return (string)GetValue(CaptionProperty); }
            set
            {
                SetValue(CaptionProperty, value); 

                // A caption set on the selected page is also copied to the owning workspace's
                // Caption; an unselected page only stores it.
                if (this.Workspace != null && this.IsSelected)
                {
                    Workspace.Caption = value;
                }
            }
        }

        /// <summary>
        /// Image.
        /// </summary>
        public Image Image
        {
            get { return (Image)GetValue(ImageProperty); }
            set
            {
                // Setting the same image does nothing, so its RefCount is not raised twice.
                // Otherwise the previous image is disposed, and the new one has its RefCount
                // incremented. Setting null only releases the old image.
                if (this.Image == value) return;
                if (null != this.Image) this.Image.Dispose();
                this.SetValue(ImageProperty, value);
                if (null != value) value.RefCount++;
            }
        }

        /// <summary>
        /// SelectedImage.
        /// </summary>
        public Image SelectedImage
        {
            get { return (Image)GetValue(SelectedImageProperty); }
            set
            {
                // Uses the same reference handling as Image.
                if (this.SelectedImage == value) return;
                if (null != this.SelectedImage) this.SelectedImage.Dispose();
                this.SetValue(SelectedImageProperty, value);
                if (null != value) value.RefCount++;
            }
        }

        /// <summary>
        /// IsSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
                DependencyProperty.Register("IsSelected", typeof(bool), typeof(WorkspaceItemImpl),
                    new PropertyMetadata(false));

        /// <summary>
        /// IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// WorkspaceBase
        /// </summary>
        public Workspace Workspace { get; set; }

        /// <summary>
        /// WorkspaceBaseImpl panel 是否膨胀
        /// </summary>
        public bool IsStretched { get; set; }

        /// <summary>
        /// 是否自动显示横向滚动条
        /// </summary>
        public bool IsAutoHorizScrollBar { get; set; }

        /// <summary>
        /// Marker.
        /// </summary>
        public object Marker { get; set; }

        /// <summary>
        /// This hides ContentControl.Content, so only assignments made through this type reapply
        /// the stored minimum width and height. Assignments through base.Content or ContentProperty
        /// skip that step.
        /// </summary>
        public object Content {
            get { return base.Content;  }
            set {
                base.Content = value;

                if (base.Content != null)
                {
                    if (this.CotentMinWidth != null)
                    {
                        (base.Content as FrameworkElement).MinWidth = (double)this.CotentMinWidth;
                    }

                    if (this.ContentMinHeight != null)
                    {
                        (base.Content as FrameworkElement).MinHeight = (double)this.ContentMinHeight;
                    }
                }
            }
        }

        public bool? IsSerializable { get; set; }

        public bool NeedToShowOnStart { get; set; }

        /// <summary>
        /// Replacing the panel first unhooks the old panel's focus handler, disposes it, clears
        /// Content and resets IsStretched. It then hooks the new panel's native element, makes it
        /// the content and recomputes IsStretched. Setting null just tears down the old panel.
        /// </summary>
        public Panel Panel
        {
            get { return this.panel; }
            set
            {
                if (this.panel != null)
                {
                    this.panel.GetNativeImpl().IsKeyboardFocusWithinChanged -= WorkspaceItemImpl_IsKeyboardFocusWithinChanged;
                    this.panel.Dispose();
                    this.panel = null;
                    this.Content = null;
                    this.IsStretched = false;
                }

                this.panel = value;
                if (this.panel != null)
                {
                    this.panel.GetNativeImpl().IsKeyboardFocusWithinChanged += WorkspaceItemImpl_IsKeyboardFocusWithinChanged;

                    this.Content = this.panel.GetNativeImpl();

                    if (this.panel.GetNativeImpl() is ScrollImpl)
                        (this.panel.GetNativeImpl() as ScrollImpl).IsKeyboardInMenu = true;

                    // Passing null makes CalcResizeType scan every widget already in the new
                    // panel, not just one.
                    CalcResizeType(null);
                }
            }
        }

        public event DependencyPropertyChangedEventHandler WorkspaceItemIsKeyboardFocusWithinChanged;

        Panel panel;

        private bool disposed;

        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkspaceItemImpl(Engine engine)
        {
            this.Engine = engine;
            this.IsStretched = false;
            this.IsAutoHorizScrollBar = true;
        }

        static WorkspaceItemImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WorkspaceItemImpl), new FrameworkPropertyMetadata(typeof(WorkspaceItemImpl)));
        }

        #region "IDisposable"
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Caption is cleared while Workspace is still set, so a selected page also clears the
        /// workspace's caption. Setting the images to null through their setters disposes them,
        /// releasing this item's references. The panel and the workspace are disposed through their
        /// fields directly.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                this.UnregisterEvent();
                this.Caption = null;
                this.Image = null;
                this.SelectedImage = null;
                this.contentMinWidth = null;
                this.contentMinHeight = null;

                // The field is used instead of the Panel setter, so the panel is disposed without
                // touching Content or IsStretched.
                if (this.panel != null)
                {
                    this.panel.Dispose();
                    this.panel = null;
                }

                if (this.Workspace != null)
                {
                    this.Workspace.Dispose();
                    this.Workspace = null;
                }
                
                this.Marker = null;
                this.Engine = null;
                this.XmlText = null;
                this.LazyViewCreater = null;
                if (this.children != null)
                {
                    this.children.Clear();
                    this.children = null;
                }
                this.IVisibilityControlImage = null;
                this.WorkspaceManager = null;

                this.automationPeer = null;
            }           

            this.disposed = true;
        }

        /// <summary>
        /// The focus handler is removed before Dispose drops the panel; the panel's native element
        /// would otherwise still reference this item.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.panel != null)
            {
                this.panel.GetNativeImpl().IsKeyboardFocusWithinChanged -= WorkspaceItemImpl_IsKeyboardFocusWithinChanged;
            }

            this.WorkspaceItemIsKeyboardFocusWithinChanged.Dispose();
            this.RequestOpened.Dispose();
            this.VisibilityChanged.Dispose();
            this.SelectionChanged.Dispose();
        }
        #endregion

        #region "Workspace2Xaml.xaml.cs"
        /// <summary>
        /// Raised by SetVisibilityStatus on every open, with the WorkspaceItem widget as sender and
        /// null args.
        /// </summary>
        public event EventHandler RequestOpened;

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        /// <summary>
        /// Always reports Workspace; the setter ignores any value.
        /// </summary>
        public ContainerType ContainerType {
            get { return ContainerType.Workspace; }
            set { }
        }

        List<View> children;
        /// <summary>
        /// Created on first access. LoadChild reads it after CreateChildViews and uses it only when
        /// it holds exactly one view.
        /// </summary>
        public List<View> Children {
            get {
                if (this.children == null)
                {
                    this.children = new List<View>();
                }

                return this.children;
            }
        }

        /// <summary>
        /// Uses the same reference handling as Image: dispose the old image, then add one reference
        /// to the new one.
        /// </summary>
        public Image IVisibilityControlImage
        {
            get { return this.iVisibilityControlImage; }
            set
            {
                if (this.iVisibilityControlImage == value) return;
                if (null != this.iVisibilityControlImage) this.iVisibilityControlImage.Dispose();
                this.iVisibilityControlImage = value;
                if (null != this.iVisibilityControlImage) this.iVisibilityControlImage.RefCount++;
            }
        }

        Image iVisibilityControlImage;
        bool isOpen;

        /// <summary>
        /// Combines the two flags. Open and selected gives Visible, open but not selected gives
        /// Hidden, and closed gives Collapsed, whatever IsSelected holds.
        /// </summary>
        public Visibility GetVisibilityStatus()
        {
            if (this.isOpen)
            {
                if (this.IsSelected)
                    return AttrType.Visibility.Visible;
                else
                    return AttrType.Visibility.Hidden;
            }

            return AttrType.Visibility.Collapsed;
        }

        /// <summary>
        /// Visible and Hidden both count as open. Opening makes this item its workspace's selected
        /// item, loads lazy children and raises RequestOpened. Any other value only clears the open
        /// flag and unloads nothing.
        /// </summary>
        public void SetVisibilityStatus(WorkspaceItem widget, Visibility value)
        {
            bool oldValue = this.isOpen;

            if ((value == AttrType.Visibility.Visible)
                        || (value == AttrType.Visibility.Hidden))
            {
                isOpen = true;

                if (this.Workspace != null)
                {
                    (this.Workspace.GetNativeImpl() as WorkspaceImpl).SetSelectedItem(this);
                }

                LoadChild(widget);
                //回调
                if (this.RequestOpened != null)
                {
                    this.RequestOpened(widget, null);
                }
            }
            else
            {
                isOpen = false;
            }

            // 切换workspace时 isOpen, IsSelected 状态不变，也需要刷新tabpanel的状态
            bool isWorkspaceSelectChange = false;
            // VisibilityChanged also fires when nothing here changed but the workspace's
            // SelectedIndex differs from this widget's index. For example, re-showing an already
            // open item raises the event only in that case.
            if (this.Workspace != null && this.Workspace.IndexOf(widget) != this.Workspace.SelectedIndex)
                isWorkspaceSelectChange = true;

            if (this.VisibilityChanged != null && (oldValue != this.isOpen || isWorkspaceSelectChange))
            {
                this.VisibilityChanged(widget, null);
            }
        }

        public bool IsDisabled { get; set; }

        public WorkspaceManager WorkspaceManager { get; set; }

        /// <summary>
        /// 自动化
        /// </summary>
        AutomationPeer automationPeer;

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new WorkspaceItemImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // IsEnabled changes are copied to the content element. Returning early skips nothing,
            // because each call reports a single property.
            if (e.Property == Control.IsEnabledProperty)
            {
                FrameworkElement child = this.Content as FrameworkElement;
                if (child != null)
                {
                    child.IsEnabled = (bool)e.NewValue;
                    return;
                }
            }

            // Changes to IsSelected raise SelectionChanged with this item as sender.
            if (e.Property == WorkspaceItemImpl.IsSelectedProperty)
            {
                if (this.SelectionChanged != null)
                {
                    this.SelectionChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Relays focus changes from the panel's native element, with this item as sender and the
        /// original event args.
        /// </summary>
        public void WorkspaceItemImpl_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (WorkspaceItemIsKeyboardFocusWithinChanged != null)
            {
                WorkspaceItemIsKeyboardFocusWithinChanged(this, e);
            }
        }

        /// <summary>
        /// Does nothing without XmlText. Otherwise views are created for the given item each time.
        /// When exactly one view results, it is assigned through the Panel setter, which disposes
        /// any earlier panel; a non-Panel view therefore sets Panel to null.
        /// </summary>
        public void LoadChild(WorkspaceItem workspaceItem)
        {
            if (!String.IsNullOrEmpty(this.XmlText))
            {
                this.LazyViewCreater.CreateChildViews(workspaceItem, ContainerType.Workspace);
                if (this.Children != null && this.Children.Count == 1)
                {
                    this.Panel = this.Children[0] as Panel;
                }
            }            
        }

        /// <summary>
        /// Null widgets are ignored. Lazy children are loaded first so that a declared panel is
        /// reused. Only if no panel exists is a vertical Linear created, with Width -2 and Height
        /// -1.
        /// </summary>
        public void Add(WorkspaceItem workspaceItem, Widget widget)
        {
            if (widget == null) return;

            LoadChild(workspaceItem);

            if (this.Panel == null)
            {
                Linear linear = Linear.Create(this.Engine);
                linear.Vert = true;
                linear.Width = -2;
                linear.Height = -1;
                this.Panel = linear;
            }

            this.Panel.Add(widget);

            this.CalcResizeType(widget);
        }

        /// <summary>
        /// IsStretched only ever turns on here, and once it is set, later calls return at once;
        /// only the Panel setter resets it. With a widget, only that widget is checked. With null,
        /// the panel is scanned until the first vertically stretching widget, so a Top, Stretch,
        /// Top panel is marked stretched at the second widget.
        /// </summary>
        public void CalcResizeType(Widget widget)
        {
            if (this.Panel == null || IsStretched)
            {
                return;
            }

            if (widget != null)
            {
                if (widget.GetNativeImpl().VerticalAlignment == System.Windows.VerticalAlignment.Stretch)
                {
                    this.IsStretched = true;
                }

                return;
            }

            for (int i=0;i< Panel.Count;i++)
            {
                widget = Panel.GetAt(i) as Widget;

                if (widget.GetNativeImpl().VerticalAlignment == System.Windows.VerticalAlignment.Stretch)
                {
                    this.IsStretched = true;
                    return;
                }
            }

            return;
        }

        /// <summary>
        /// Raised by SetVisibilityStatus with the WorkspaceItem widget as sender, when the open
        /// flag flips or the workspace's selection differs.
        /// </summary>
        public event EventHandler VisibilityChanged;
        /// <summary>
        /// 自动化
        /// </summary>
        public event EventHandler SelectionChanged;
        #endregion
    }
}
