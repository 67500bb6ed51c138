/*
 * Hosts a slide editor and a resizable thumbnail strip in a two-column grid; column 0 holds the
 * thumbnails and a snapper button that stands in for them when they are minimized. The column
 * width is stored in the layout manager's NormalViewProperty as a ratio of the grid's ActualWidth
 * scaled by FixedUnit, together with a splitter state (minimized, restored or maximized). Each
 * resize path writes that ratio and state first and then re-derives the column width from them:
 * splitter drags, ratio calls from a split-layout host, explicit size calls, and loading saved
 * properties. Events are hooked in the constructor and unhooked in Dispose, and most public calls
 * simply forward to the editor view or the thumbnail view when that view exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Hsl.Layout.Animation;
using System.Diagnostics.CodeAnalysis;

namespace Hsl.Layout
{
    /// <summary>
    /// HslMasterLayout.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HslMasterLayout : Grid, IHslViewLayout, Hsl.View.IHslThumbnailViewSite, IDisposable
    {
        /// <summary>
        /// Source of NormalViewProperty and FrameProxy; nulled in Dispose, after which the methods
        /// that check it return early.
        /// </summary>
        private HslLayoutManager m_LayoutManager;		
        /// <summary>
        /// Created lazily by CreateEditorViewHost and reused, so InitLayout never builds a second
        /// editor.
        /// </summary>
        private HslScrollView	  m_EditorView;
        private Hsl.View.HslThumbnailMasterLayoutView	m_ThumbnailView;
        /// <summary>
        /// Sits in SnapperPane and is only visible while the thumbnails are minimized; its Restore
        /// event brings the thumbnail column back.
        /// </summary>
        private HslLayoutExpandButton	m_SnapButton = null;
        private WorkspaceManager workspaceManager;
        /// <summary>
        /// True from a splitter DragStarted until the first DragDelta, so the editor gets
        /// OnEnterSizeMove and ResizingStarted once per drag rather than on every delta.
        /// </summary>
        private bool isResizeDragStarted;
        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool disposed;

        public HslScrollView EditorView
        {
            get {
                return m_EditorView;
            }
        }
        public HslMasterLayout(HslLayoutManager layoutManager, WorkspaceManager workspaceManager)
        {
            // The named panes (SnapperPane, EditorViewPane, ThumbnailViewPane,
            // GridSplitterThumbnail) exist only after this call, so it must run before the snap
            // button is added or events are hooked.
            InitializeComponent();

            m_LayoutManager = layoutManager;
            this.workspaceManager = workspaceManager;

            // construct the snapper button
            m_SnapButton = new HslLayoutExpandButton();
            Canvas.SetTop(m_SnapButton, 0);
            this.SnapperPane.Children.Add(m_SnapButton);

            // Runs after m_SnapButton and workspaceManager are assigned, because RegisterEvent
            // skips any handler whose source is still null.
            RegisterEvent();
        }
        public void Dispose()
        {
            // Disposing is always true on this path, so handlers are removed and child views are
            // disposed.
            this.Dispose(true);
        }
        private void RegisterEvent()
        {
            // The editor view gets keyboard focus once the grid has been loaded into the visual
            // tree.
            this.Loaded += HslMasterLayout_Loaded;

            if (m_SnapButton != null)
                m_SnapButton.Restore += SnapButton_Restore;

            if (null != ThumbnailViewPane)
                ThumbnailViewPane.SizeChanged += ThumbnailViewPane_SizeChanged;

            // The workspace edge drag is relayed to the editor as a resize so it can treat an
            // outer resize like a splitter drag.
            if(workspaceManager != null)
            {
                this.workspaceManager.EdgeDragStart += workspaceManager_EdgeDragStart;
                this.workspaceManager.EdgeDragEnd += workspaceManager_EdgeDragEnd;
            }

            if(HslApp.Instance.Current.FrameWindow != null)
            {
                HslApp.Instance.Current.FrameWindow.StateChanged += FrameWindow_StateChanged;
            }
        }

        /// <summary>
        /// Mirrors RegisterEvent handler by handler; it depends on m_SnapButton and
        /// workspaceManager still being set, which is why Dispose calls it before clearing them.
        /// </summary>
        private void UnregisterEvent()
        {
            this.Loaded -= HslMasterLayout_Loaded;

            if (m_SnapButton != null)
                m_SnapButton.Restore -= SnapButton_Restore;

            if (null != ThumbnailViewPane)
                ThumbnailViewPane.SizeChanged -= ThumbnailViewPane_SizeChanged;

            if (workspaceManager != null)
            {
                this.workspaceManager.EdgeDragStart -= workspaceManager_EdgeDragStart;
                this.workspaceManager.EdgeDragEnd -= workspaceManager_EdgeDragEnd;
            }

            if (HslApp.Instance.Current.FrameWindow != null)
            {
                HslApp.Instance.Current.FrameWindow.StateChanged -= FrameWindow_StateChanged;
            }
        }

        private void Dispose(bool disposing)
        {
            // Only the first call does any work; later calls return before touching fields that
            // are already null.
            if (this.disposed)
                return;

            if (disposing)
            {
                // Must come first: unhooking reads workspaceManager and m_SnapButton, which the
                // next lines set to null.
                UnregisterEvent();

                m_LayoutManager = null;
                this.workspaceManager = null;
                // The panes are emptied before the views are disposed, so the grid no longer holds
                // disposed elements as children.
                EditorViewPane.Children.Clear();
                ThumbnailViewPane.Children.Clear();

                if (null != m_SnapButton)
                {
                    m_SnapButton.Dispose();
                    m_SnapButton = null;
                }

                if (null != m_EditorView)
                {
                    m_EditorView.Dispose();
                    m_EditorView = null;
                }

                if (null != this.m_ThumbnailView)
                {
                    m_ThumbnailView.Dispose();
                    m_ThumbnailView = null;
                }
            }

            this.disposed = true;
        }

        private void HslMasterLayout_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusEditorView();
        }

        private void SnapButton_Restore(object sender, EventArgs e)
        {
            SetRestore();
        }

        private void ThumbnailViewPane_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // While the splitter is moving the pane resizes on every delta; the thumbnail view is
            // resized once in DragCompleted instead.
            if (this.GridSplitterThumbnail.IsDragging)
                return;

            if (this.m_ThumbnailView != null)
            {
                this.m_ThumbnailView.UpdateViewSize();
            }
        }
        
        private void gridSplitterThumbnail_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            isResizeDragStarted = true;
        }
        
        private void gridSplitterThumbnail_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            isResizeDragStarted = false;

            // At the end of a drag the new width is saved as a ratio, but only if the column is at
            // least ThumbnailViewMin wide, so a drag that ended in the collapsed area does not
            // overwrite the stored restore width.
            if (null != m_LayoutManager)
            {
                if (this.ActualWidth > 0)
                {
                    if (GetVerticalMinWidth() <= ColumnDefinitions[0].Width.Value)
                    {
                        // Example: a 240-wide column in a 1200-wide grid with a FixedUnit of 1000
                        // stores 240 / 1200 * 1000 = 200.
                        double ratio = ColumnDefinitions[0].Width.Value / this.ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                        m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(true, ratio, false);
                    }
                }

                // A minimized or maximized state becomes restored once the drag leaves the column
                // short of its MaxWidth; a column still at MaxWidth keeps its state.
                if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState != HslNormalViewProperty.HslSplitterBarState.eSplitterRestored)
                {
                    if (ColumnDefinitions[0].Width.Value != ColumnDefinitions[0].MaxWidth)
                    {
                        m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
                    }
                }

                if (this.m_ThumbnailView != null)
                {
                    this.m_ThumbnailView.UpdateViewSize();
                }
            }

            if(null != this.m_EditorView)
                this.m_EditorView.ResizingCompleted();
        }
        
        private void gridSplitterThumbnail_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (null != this.m_EditorView)
            {
                // The flag is cleared right after this block, so the start notifications are sent
                // only on the first delta of each drag.
                if (this.isResizeDragStarted)
                {
                    this.m_EditorView.OnEnterSizeMove();
                    this.m_EditorView.ResizingStarted();
                }
                this.m_EditorView.ResizingDelta();
            }
            this.isResizeDragStarted = false;

            // While minimized, dragging to the right past 80% of the gap between ThumbnailViewMin
            // and SideRegionMinWidth reopens the strip at its minimum width; for example, with a
            // minimum of 150 and a side region of 30 the limit is (150 - 30) * 0.8 = 96.
            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
            {
                double limitX = (GetVerticalMinWidth() - m_LayoutManager.NormalViewProperty.SideRegionMinWidth) * 0.8;

                if (e.HorizontalChange > limitX)
                {
                    // SetRestore sizes the column from RestoreVerticalRatio, so the ratio is
                    // swapped to the minimum-width ratio for that call and then put back, and the
                    // user's saved restore width survives.
                    double backupRatio = m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
                    m_LayoutManager.NormalViewProperty.RestoreVerticalRatio = (GetVerticalMinWidth() / this.ActualWidth) * m_LayoutManager.NormalViewProperty.FixedUnit;
                    SetRestore();
                    m_LayoutManager.NormalViewProperty.RestoreVerticalRatio = backupRatio;
                }
            }
            else
            {
                // While open, a drag larger than ThumbnailViewMin minus SideRegionMinWidth in
                // either direction collapses the strip, but only if the column is already no wider
                // than ThumbnailViewMin.
                double limitX = GetVerticalMinWidth() - m_LayoutManager.NormalViewProperty.SideRegionMinWidth;

                if (Math.Abs(e.HorizontalChange) > limitX)
                {
                    if (GetVerticalMinWidth() >= ColumnDefinitions[0].Width.Value)
                    {
                        SetMinimized();
                    }
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SetRestore();
        }

        private void workspaceManager_EdgeDragStart(object sender, MouseEventArgs e)
        {
            // An outer edge drag is reported to the editor in the same order as a splitter drag:
            // size-move entry, then resizing start.
            this.OnEnterSizeMove();
            this.ResizingStarted();
        }

        private void workspaceManager_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            this.ResizingCompleted();
        }

        /// <summary>
        /// A change of the frame window's state (for example maximizing) changes the available
        /// size, so the thumbnail view recomputes its layout.
        /// </summary>
        public void FrameWindow_StateChanged(object sender, EventArgs e)
        {
            if (null != this.m_ThumbnailView)
            {
                this.m_ThumbnailView.UpdateViewSize();
            }
        }

        #region IHslViewLayout Members

        public void InitLayout()
        {
            // Each pane is filled only when empty, so repeated InitLayout calls reuse the views
            // already present.
            if (EditorViewPane.Children.Count == 0)
            {
                EditorViewPane.Children.Add(CreateEditorViewHost() as FrameworkElement);
                EditorViewPane.Children[0].Visibility = Visibility.Visible;
            }
            
            if (ThumbnailViewPane.Children.Count == 0)
            {
                // Builds the thumbnail view in the open state without animation; at this point the
                // column width is applied only if the grid already has a non-zero ActualWidth.
                ShowThumbnailView(false, false);
                ThumbnailViewPane.Children[0].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Reapplies the stored splitter state; SetMinimized pins the column to SideRegionMinWidth,
        /// and SetSideRegion then rebuilds the column bounds and width for that state.
        /// </summary>
        public void ResetLayout()
        {
            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
                SetMinimized();
            else
                SetRestore();

            SetSideRegion(false);

            if (null != this.m_ThumbnailView)
            {
                this.m_ThumbnailView.ResetView();
            }
        }

        public bool CloseActiveObject()
        {
            if (m_EditorView == null)
                return false;
            
            return m_EditorView.CloseActiveObject();
        }

        /// <summary>
        /// Called when this layout becomes active: the thumbnail scroll position is reset, the
        /// stored splitter state is reapplied, the editor gets focus, rulers follow the frame
        /// setting, and the flow direction is set last.
        /// </summary>
        public void SetActiveLayout(bool isRTLView)
        {
            if (m_ThumbnailView != null)
            {
                m_ThumbnailView.ResetScrollPos();
            }

            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
                SetMinimized();
            else
                SetRestore();

            SetSideRegion(true);

            if (m_EditorView != null)
            {
                m_EditorView.SetFocus();
                m_EditorView.VisibleRuler(m_LayoutManager.FrameProxy.IsUseRuler());
            }

            SetRTLView(isRTLView);
        }

        public void UpdateLayoutFrame(bool isRTLView)
        {
            if (null != m_EditorView)
                m_EditorView.VisibleRuler(m_LayoutManager.FrameProxy.IsUseRuler());

            SetRTLView(isRTLView);
        }

        /// <summary>
        /// Copies the current thumbnail bounds from NormalViewProperty onto column 0 before
        /// SetVerticalViewProperty sets a width within them.
        /// </summary>
        public void UpdateSizeLayout()
        {
            ColumnDefinitions[0].MaxWidth = GetVerticalMaxWidth();
            ColumnDefinitions[0].MinWidth = GetVerticalMinWidth();
            
            SetVerticalViewProperty();
        }

        /// <summary>
        /// Stores the requested width as a ratio of the current ActualWidth and reapplies it, so
        /// the pixel width is kept only until the grid width changes.
        /// </summary>
        public void SetThumbnailViewWidth(double width)
        {
            double ratio = width / this.ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
            m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(true, ratio, true);
            SetColumnWidthRatio(false, false);
        }

        public void SetFocusEditorView()
        {
            if (null == this.EditorView)
                return;

            this.EditorView.SetFocus();
        }

        public void SetFocusActiveView()
        {
            if (null == this.m_LayoutManager)
                return;

            if (null == this.m_LayoutManager.FrameProxy)
                return;

            // The frame reports its active view as an int that is cast to ActiveViewType; any
            // other view type leaves focus unchanged.
            switch ((Hsl.HslDocProperty.ActiveViewType)this.m_LayoutManager.FrameProxy.GetActiveViewStyle())
            {
                case Hsl.HslDocProperty.ActiveViewType.VIEW_SLIDE:
                    if (this.EditorView != null)
                        this.EditorView.SetFocus();
                    break;
                case Hsl.HslDocProperty.ActiveViewType.VIEW_THUMBNAIL:
                    if (this.m_ThumbnailView != null)
                        this.m_ThumbnailView.SetFocus();
                    break;
            }
        }

        /// <summary>
        /// isSave true writes the editor and thumbnail properties; false reads them back and
        /// reapplies the column layout.
        /// </summary>
        public void Serialize(bool isSave)
        {
            if (isSave)
                SaveViewProperty();
            else
                LoadViewProperty();
        }

        public bool IsRestoreLayout()
		{
			return false;
		}

        public void RestoreLayout()
        {
        }

        #endregion

        #region IHslView Members

        public void DestroyMediaController()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.DestroyMediaController();
        }

        public void InvalidateView()
        {
            if(null != this.m_EditorView)
                this.m_EditorView.InvalidateView();
        }

        #endregion

        #region ISkinChangedSite
        public void ChangedSkin()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.ChangedSkin();

            // After a skin change the editor view is invalidated so it repaints with the new skin.
            this.InvalidateView();
        }
        #endregion

        #region IHslViewAccessibility

        public void SetFocusNextView()
        {
            if (this.EditorView.IsFocused == true)
                this.m_ThumbnailView.SetFocus();
            else if (this.m_ThumbnailView.IsFocused == true)
                this.EditorView.SetFocus();
        }

        public void SetFocusPrevView()
        {
            if (this.EditorView.IsFocused == true)
                this.m_ThumbnailView.SetFocus();
            else if (this.m_ThumbnailView.IsFocused == true)
                this.EditorView.SetFocus();
        }

        #endregion

        #region IHslThumbnailViewSite Members

        public object GetView(int viewStyle)
        {
            // The int view style is mapped to the editor for VIEW_SLIDE and the thumbnail view for
            // VIEW_THUMBNAIL; any other value yields null.
            switch ((Hsl.HslDocProperty.ActiveViewType)viewStyle)
            {
                case Hsl.HslDocProperty.ActiveViewType.VIEW_SLIDE:
                    return this.EditorView;

                case Hsl.HslDocProperty.ActiveViewType.VIEW_THUMBNAIL:
                    return this.m_ThumbnailView;
            }
            return null;
        }

        public Point GetScrollDevicePos(int pageIndex)
        {
            return new System.Windows.Point();
        }

        public void OnIdle()
        {
            if (null != this.m_ThumbnailView)
                this.m_ThumbnailView.OnIdle();
        }
        #endregion

        #region IHslViewSite Members

        public bool OnEnterSizeMove()
        {
            if (null == this.m_EditorView)
                return false;

            return m_EditorView.OnEnterSizeMove();
        }

        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (null == this.m_LayoutManager)
                return;

            if (null == this.m_LayoutManager.FrameProxy)
                return;

            // Only when the thumbnail view is active: a wheel message over the editor, not over
            // the thumbnails, is sent to the editor's window so the editor scrolls instead.
            if (this.m_LayoutManager.FrameProxy.GetActiveViewStyle() == (int)Hsl.HslDocProperty.ActiveViewType.VIEW_THUMBNAIL)
            {
                // The low 16 bits of lParam are used as x and the next 16 bits as y; for example,
                // 0x00C80064 gives (100, 200).
                System.Windows.Point pt = new Point(lParam.ToInt32() & 0xffff, (lParam.ToInt32() >> 16) & 0xffff);

                Hsl.View.HslThumbnailView thumbnailView = this.GetView((int)Hsl.HslDocProperty.ActiveViewType.VIEW_THUMBNAIL) as Hsl.View.HslThumbnailView;

                if (thumbnailView != null)
                {
                    if (!thumbnailView.View.IsMouseOver)
                    {
                        HslScrollView editView;
                        editView = this.GetView((int)Hsl.HslDocProperty.ActiveViewType.VIEW_SLIDE) as HslScrollView;
                        if (editView != null)
                        {
                            if (editView.ViewHost.ViewProxy.IsMouseOver(pt))
                            {
                                // Setting handled before SendMessage marks the message as consumed
                                // for the caller, so the wheel event reaches only the editor
                                // window.
                                handled = true;
                                NativeMethods.SendMessage(editView.ViewHost.Handle, msg, wParam, lParam);
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region IHslViewResizeSite

        public void ResizingStarted()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.ResizingStarted();
        }

        public void ResizingCompleted()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.ResizingCompleted();
        }

        public void ResizingDelta()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.ResizingDelta();
        }
        

        #endregion

        #region IHslNormalViewSite Members

        public void ToggleShowHideNoteTextView()
        {
        }

        public bool IsShowSlideNoteTextView()
        {
            return false;
        }

        #endregion

        #region ISplitLayoutSite 멤버
        /// <summary>
        /// The incoming ratio 0 minimizes the strip and 100 maximizes it; any other value is scaled
        /// by 1000 and stored as the restore ratio.
        /// </summary>
        public void OnChangedSplitter(bool vert, float ratio)
        {
            // 0~1 to 0~1000.
            if (ratio == 0f)
            {
                this.SetMinimized();
                return;
            }
            else if (ratio == 100f)
            {
                SetRestore();
                // SetRestore sizes the column from the stored ratio first; it is then overridden
                // with the full ThumbnailViewMax, and the state is changed to maximized.
                this.ColumnDefinitions[0].Width = new GridLength(GetVerticalMaxWidth());
                m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                return;
            }

            // Example: ratio 0.2 gives 200; with a 1200-wide grid and a FixedUnit of 1000 that is
            // 240 wide, and if ThumbnailViewMax is 180 the stored value becomes 180 / 1200 * 1000
            // = 150.
            double ratioTemp = ratio * 1000f;
            double thumbnailViewSize = this.ActualWidth * ratioTemp / m_LayoutManager.NormalViewProperty.FixedUnit;
            if (GetVerticalMaxWidth() < thumbnailViewSize)
                ratioTemp = GetVerticalMaxWidth() / this.ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;

            m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(m_LayoutManager.NormalViewProperty.IsOutlineIcon, ratioTemp, false);
            this.ColumnDefinitions[0].Width = new GridLength(this.ActualWidth * this.GetRestoreVerticalRatio() / m_LayoutManager.NormalViewProperty.FixedUnit);
            m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            SetRestore();
        }

        /// <summary>
        /// Inverse of OnChangedSplitter: minimized returns 0, maximized returns 100, and restored
        /// returns the stored ratio divided by 1000, so a stored 200 is reported as 0.2.
        /// </summary>
        public float GetSplitterRatio(bool vert)
        {
            switch (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState)
            {
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized:
                    return 0f;

                case HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized:
                    return 100f;

                case HslNormalViewProperty.HslSplitterBarState.eSplitterRestored:
                    return (float)(this.GetRestoreVerticalRatio() / 1000);
            }

            return 0f;
        }
        #endregion

        #region ISplitLayoutImpl 멤버
        public void NotifyStartDrag()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.NotifyStartDrag();
        }

        public void NotifyEndDrag()
        {
            if (null != this.m_EditorView)
                this.m_EditorView.NotifyEndDrag();
        }
        #endregion

        /// <summary>
        /// The width is applied at once, but it is stored as the restore ratio only while the
        /// editor column still has positive width once the splitter is taken into account; a width
        /// of zero or less is ignored.
        /// </summary>
        public void SetThumbnailSize(Size size)
        {
            if(size.Width > 0)
            {
                this.ColumnDefinitions[0].Width = new GridLength(size.Width);
                if (this.ActualWidth - this.ColumnDefinitions[0].Width.Value - this.GridSplitterThumbnail.ActualWidth > 0)
                {
                    double ratio = this.ColumnDefinitions[0].Width.Value / this.ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                    m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(m_LayoutManager.NormalViewProperty.IsOutlineIcon, ratio, true);
                }
            }
        }

        /// <summary>
        /// NormalViewProperty recomputes ThumbnailViewMax and ThumbnailViewMin from the grid size
        /// and the given max and min, and column 0 takes those bounds unless the snapper is
        /// showing, in which case it stays pinned to SideRegionMinWidth.
        /// </summary>
        public void SetThumbnailMaxMinSize(double max, double min)
        {
            m_LayoutManager.NormalViewProperty.UpdateThumbnailViewMaxMin(new System.Windows.Size(this.ActualWidth, this.ActualHeight), max, min);

            if (this.SnapperPane.Visibility != Visibility.Visible)
            {
                this.ColumnDefinitions[0].MaxWidth = this.GetVerticalMaxWidth();
                this.ColumnDefinitions[0].MinWidth = this.GetVerticalMinWidth();
            }
            else
            {
                this.ColumnDefinitions[0].MaxWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
                this.ColumnDefinitions[0].MinWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
            }
        }

        #region 레이아웃 생성
        private FrameworkElement CreateEditorViewHost()
        {
            // The editor is built once with the VIEW_SLIDE style and the pane's margin; later
            // calls return the same instance.
            if (m_EditorView == null)
            {
                m_EditorView = new HslScrollView(
                    m_LayoutManager.FrameProxy,
                    (int)HslDocProperty.ActiveViewType.VIEW_SLIDE,
                    Visibility.Hidden,
                    Visibility.Collapsed,
                    this.EditorViewPane.Margin, 
                    true);
            }

            return m_EditorView;
        }

        private FrameworkElement CreateThumbnailView()
        {
            // The thumbnail view gets this object as its site, which is how it reaches GetView,
            // OnIdle and the other site members.
            if (m_ThumbnailView == null)
                m_ThumbnailView = new Hsl.View.HslThumbnailMasterLayoutView(m_LayoutManager.FrameProxy, (int)Hsl.HslDocProperty.ActiveViewType.VIEW_THUMBNAIL, this);

            return m_ThumbnailView.View;
        }
        #endregion

        #region 레이아웃 속성 저장

        private void SaveViewProperty()
        {
            if (this.m_EditorView != null)
                this.m_EditorView.Serialize(true);

            if (this.m_ThumbnailView != null)
                this.m_ThumbnailView.Serialize(true);
        }

        /// <summary>
        /// 레이아웃 속성 불러오기.
        /// </summary>
        private void LoadViewProperty()
        {
            // Ensures the thumbnail view exists and its pane holds it before the views read their
            // saved properties; SetVerticalViewProperty then applies the loaded splitter state to
            // the column.
            this.SetSideRegion(false);

            if (this.m_EditorView != null)
                this.m_EditorView.Serialize(false);
            
            if (this.m_ThumbnailView != null)
                this.m_ThumbnailView.Serialize(false);

            this.SetVerticalViewProperty();
        }
        #endregion
        #region 보기 속성 설정

        private void SetSideRegion(bool isAnimation)
        {
            bool isMinimized = false;

            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
                isMinimized = true;

            ShowThumbnailView(isMinimized, isAnimation);
        }
        
        /// <summary>
        /// Puts the current thumbnail element into the pane, replacing any other child, then
        /// derives the column bounds from the view's sizes at zoom 1.5 (maximum) and 0.1 (minimum)
        /// before setting the width.
        /// </summary>
        private void ShowThumbnailView(bool isMinimized, bool isAnimation)
        {
            if (ThumbnailViewPane.Children.Count == 0)
            {
                ThumbnailViewPane.Children.Add(CreateThumbnailView() as FrameworkElement);
            }
            else if (ThumbnailViewPane.Children[0] != m_ThumbnailView.View)
            {
                ThumbnailViewPane.Children.Clear();
                ThumbnailViewPane.Children.Add(CreateThumbnailView() as FrameworkElement);
            }

            SetThumbnailMaxMinSize(m_ThumbnailView.GetZoomSize(1.5f).Width, m_ThumbnailView.GetZoomSize(0.1f).Width);
            SetColumnWidthRatio(isMinimized, isAnimation);
        }

        private void SetVerticalViewProperty()
        {
            // Before the first layout pass ActualWidth is 0 and no width can be derived, so the
            // column is left as it is.
            if (this.ActualWidth == 0)
            {
                return;
            }

            switch (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState)
            {
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized:
                    ColumnDefinitions[0].Width = new GridLength(GetVerticalMinWidth());
                    SetMinimized();
                    break;

                case HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized:
                    ColumnDefinitions[0].Width = new GridLength(GetVerticalMaxWidth());
                    break;

                case HslNormalViewProperty.HslSplitterBarState.eSplitterRestored:
                    // Example: with a stored ratio of 200, a FixedUnit of 1000 and a 1200-wide
                    // grid, the column becomes 240, capped at ThumbnailViewMax.
                    ColumnDefinitions[0].Width = new GridLength((ActualWidth * GetRestoreVerticalRatio() / m_LayoutManager.NormalViewProperty.FixedUnit));
                    if (ColumnDefinitions[0].Width.Value > GetVerticalMaxWidth())
                        ColumnDefinitions[0].Width = new GridLength(GetVerticalMaxWidth());
                    break;
            }
        }

        private double GetVerticalMaxWidth()
        {
            return this.m_LayoutManager.NormalViewProperty.ThumbnailViewMax;
        }

        private double GetVerticalMinWidth()
        {
            return this.m_LayoutManager.NormalViewProperty.ThumbnailViewMin;
        }

        private double GetRestoreVerticalRatio()
        {
            return this.m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
        }

        private void SetColumnWidthRatio(bool isMinimized, bool isAnimation)
        {
            // Returns without touching the width or the splitter state when the grid has no width
            // yet or the chosen ratio is 0.
            if (this.ActualWidth == 0)
                return;

            double ratio = 1.0;

            // A minimized request uses the ThumbnailViewMin width as its ratio; otherwise the
            // stored restore ratio is used, so the resulting width scales with the current grid
            // width.
            if (isMinimized)
                ratio = (this.m_LayoutManager.NormalViewProperty.ThumbnailViewMin / this.ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit);
            else
                ratio = m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
            if (ratio == 0)
                return;

            isAnimation = false;

            if (isAnimation)
            {
                HslGridLengthAnimation animation = new HslGridLengthAnimation();
                animation.From = ColumnDefinitions[0].Width;
                animation.To = new GridLength(this.ActualWidth * ratio / m_LayoutManager.NormalViewProperty.FixedUnit);
                animation.Duration = TimeSpan.FromSeconds(1);
                animation.FillBehavior = FillBehavior.HoldEnd;
                animation.Completed += animation_Complate;
                ColumnDefinitions[0].BeginAnimation(ColumnDefinition.WidthProperty, animation);
            }
            else
            {
                ColumnDefinitions[0].Width = new GridLength(this.ActualWidth * ratio / m_LayoutManager.NormalViewProperty.FixedUnit);
            }

            // The splitter state is written to match the width just applied, so a former maximized
            // state becomes restored.
            if (isMinimized)
                m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
            else
                m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
        }

        private void animation_Complate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Setting the minimum, maximum and width to the same SideRegionMinWidth fixes the column
        /// at the snapper's width until SetRestore or SetThumbnailMaxMinSize changes the bounds.
        /// </summary>
        private void SetMinimized()
        {
            m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
            this.ThumbnailViewPane.Visibility = Visibility.Collapsed;
            this.SnapperPane.Visibility = Visibility.Visible;
            this.ColumnDefinitions[0].MaxWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
            this.ColumnDefinitions[0].MinWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
            this.ColumnDefinitions[0].Width = new GridLength(m_LayoutManager.NormalViewProperty.SideRegionMinWidth);
        }

        private void SetRestore()
        {
            // The snapper must be collapsed and the state set to restored before SetSideRegion
            // runs: otherwise SetThumbnailMaxMinSize would keep the side-region bounds and
            // SetSideRegion would pass isMinimized as true.
            this.ThumbnailViewPane.Visibility = Visibility.Visible;
            this.SnapperPane.Visibility = Visibility.Collapsed;
            m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            SetSideRegion(true);
        }
        #endregion

        #region HslViewSite 코드
        private void SetRTLView(bool isRTLView)
        {
            // With RightToLeft the grid mirrors its columns, so the thumbnail column and the
            // snapper appear on the right of the editor.
            if (isRTLView == true)
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            else
                this.FlowDirection = System.Windows.FlowDirection.LeftToRight;
        }
        #endregion
    }
}
