/*
 * Hosts a single HslScrollView inside EditorViewPane and forwards layout commands to it: focus,
 * resizing, ruler visibility, serialization and drag notifications. The constructor that takes
 * managers wires the control's Loaded event and the workspace manager's edge-drag events. Dispose
 * unhooks those events, empties the pane and disposes the view. The view is created lazily by
 * InitLayout, so every forwarding method first checks it for null and does nothing before then.
 * Subclasses override GetViewStyle, which chooses the style the view is created with and is
 * compared with the frame's active style when focusing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Talretec.Controls.Manager;

namespace Hsl.Layout
{
    public partial class HslOtherLayout : IHslViewLayout, IDisposable
    {
        /// <summary>
        /// Supplies the FrameProxy used to build the view and to read ruler visibility and the
        /// active view style.
        /// </summary>
        private HslLayoutManager m_LayoutManager;
        /// <summary>
        /// The only hosted view; it stays null until InitLayout runs and is set back to null on
        /// Dispose.
        /// </summary>
        private HslScrollView m_View;
        private WorkspaceManager workspaceManager;
        /// <summary>
        /// Defaults to true; subclasses pass their own value, for example false for print preview.
        /// </summary>
        private bool m_IsSupportRuler = true;

        /// <summary>
        /// Leaves both managers null and wires no events, so the fields stay at their defaults.
        /// </summary>
        public HslOtherLayout()
        {
            InitializeComponent();
        }

        public HslOtherLayout(HslLayoutManager layoutManager, bool isUseRuler, WorkspaceManager workspaceManager)
        {
            InitializeComponent();
            this.m_LayoutManager = layoutManager;
            this.m_IsSupportRuler = isUseRuler;
            this.workspaceManager = workspaceManager;
            // Events are hooked last, after workspaceManager is set, because RegisterEvent
            // subscribes only when that reference is non-null.
            RegisterEvent();
        }

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        ///  disposed
        /// </summary>
        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so events are never unhooked twice and the view
            // is never disposed twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Runs before workspaceManager is cleared, because unsubscribing needs that
                // reference.
                UnregisterEvent();

                this.m_LayoutManager = null;
                this.workspaceManager = null;
                // The view is detached from the pane before it is disposed.
                this.EditorViewPane.Children.Clear();
                if (this.m_View != null)
                {
                    this.m_View.Dispose();
                    this.m_View = null;
                }
            }

            disposed = true;
        }

        #endregion

        #region MyRegion

        private void HslOtherLayout_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusEditorView();
        }

        private void workspaceManager_EdgeDragStart(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The bool returned by OnEnterSizeMove is ignored; the view is always told resizing
            // has started afterwards.
            OnEnterSizeMove();

            ResizingStarted();
        }

        private void workspaceManager_EdgeDragEnd(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ResizingCompleted();
        }

        #endregion

        public void InitLayout()
        {
            // The host is added only while the pane is empty, so repeated calls never stack a
            // second view.
            if (this.EditorViewPane.Children.Count == 0)
            {
                this.EditorViewPane.Children.Add(CreateViewHost());
                this.EditorViewPane.Children[0].Visibility = Visibility.Visible;
            }
        }

        public void Serialize(bool isSave)
        {
            if (isSave) SaveViewProperty();
            else LoadViewProperty();
        }

        public bool IsRestoreLayout()
        {
            return false;
        }

        public void RestoreLayout()
        {
        }

        public void DestroyMediaController()
        {
            if (this.m_View != null)
                this.m_View.DestroyMediaController();
        }

        public void InvalidateView()
        {
            if (this.m_View != null)
                this.m_View.InvalidateView();
        }

        public void ChangedSkin()
        {
            InvalidateView();
        }

        public void SetActiveLayout(bool isRTLView)
        {
            // Ruler visibility comes from the frame proxy on every activation, not from
            // m_IsSupportRuler. The layout manager is used only when a view exists.
            if (this.m_View != null)
            {
                this.m_View.OnChangeLayout();
                this.m_View.SetFocus();
                this.m_View.VisibleRuler(m_LayoutManager.FrameProxy.IsUseRuler());
            }

            // Flow direction is applied even when no view has been created yet.
            SetRTLView(isRTLView);
        }

        public void UpdateLayoutFrame(bool isRTLView)
        {
            if (this.m_View != null)
                this.m_View.VisibleRuler(m_LayoutManager.FrameProxy.IsUseRuler());

            SetRTLView(isRTLView);
        }

        public void UpdateSizeLayout()
        {
        }

        public void SetThumbnailViewWidth(double width)
        {
        }

        public void SetFocusEditorView()
        {
            if (this.m_View == null) return;
            this.m_View.SetFocus();
        }

        public void SetFocusActiveView()
        {
            if (this.m_LayoutManager == null) return;
            if (this.m_LayoutManager.FrameProxy == null) return;
            // Focus moves only when this layout's style equals the frame's active style. For
            // example, a note-master layout stays unfocused while print preview is active.
            if ((GetViewStyle() == m_LayoutManager.FrameProxy.GetActiveViewStyle()) && (this.m_View != null))
                this.m_View.SetFocus();
        }

        public void SetFocusNextView()
        {
        }

        public void SetFocusPrevView()
        {
        }

        /// <summary>
        /// The viewStyle argument is ignored; the single hosted view is returned, and it may be
        /// null.
        /// </summary>
        public object GetView(int viewStyle)
        {
            return this.m_View;
        }

        public Point GetScrollDevicePos(int pageIndex)
        {
            return new Point();
        }

        public void OnIdle()
        {
        }

        public bool OnEnterSizeMove()
        {
            if (this.m_View == null) return false;

            return this.m_View.OnEnterSizeMove();
        }

        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
        }

        public void ResizingStarted()
        {
            if (this.m_View != null)
                this.m_View.ResizingStarted();
        }

        public void ResizingCompleted()
        {
            if (this.m_View != null)
                this.m_View.ResizingCompleted();
        }

        public void ResizingDelta()
        {
            if (this.m_View != null)
                this.m_View.ResizingDelta();
        }

        public void ToggleShowHideNoteTextView()
        {
        }

        public bool IsShowSlideNoteTextView()
        {
            return false;
        }

        public void OnChangedSplitter(bool vert, float ratio)
        {
        }

        public float GetSplitterRatio(bool vert)
        {
            return 0;
        }

        public virtual int GetViewStyle()
        {
            return 0;
        }

        private void RegisterEvent()
        {
            this.Loaded += HslOtherLayout_Loaded;
            
            if (this.workspaceManager != null)
            {
                this.workspaceManager.EdgeDragStart += workspaceManager_EdgeDragStart;
                this.workspaceManager.EdgeDragEnd += workspaceManager_EdgeDragEnd;
            }
        }

        private void UnregisterEvent()
        {
            this.Loaded -= HslOtherLayout_Loaded;
            
            if (this.workspaceManager != null)
            {
                this.workspaceManager.EdgeDragStart -= workspaceManager_EdgeDragStart;
                this.workspaceManager.EdgeDragEnd -= workspaceManager_EdgeDragEnd;
            }
        }

        private FrameworkElement CreateViewHost()
        {
            if (this.m_View == null)
                this.m_View = new HslScrollView(this.m_LayoutManager.FrameProxy, GetViewStyle(), Visibility.Hidden, Visibility.Collapsed, this.EditorViewPane.Margin, this.m_IsSupportRuler);

            return this.m_View;
        }

        private void SaveViewProperty()
        {
            if (m_View != null)
                m_View.Serialize(true);
        }

        private void LoadViewProperty()
        {
            if (m_View != null)
                m_View.Serialize(false);
        }

        private void SetRTLView(bool isRTLView)
        {
            // A true flag mirrors the whole control by setting FlowDirection, which child elements
            // inherit.
            if (isRTLView)
                this.FlowDirection = FlowDirection.RightToLeft;
            else
                this.FlowDirection = FlowDirection.LeftToRight;
        }

        public void NotifyStartDrag()
        {
            if (m_View == null) return;
            m_View.NotifyStartDrag();
        }

        public void NotifyEndDrag()
        {
            if (m_View == null) return;
            m_View.NotifyEndDrag();
        }
    }
}
