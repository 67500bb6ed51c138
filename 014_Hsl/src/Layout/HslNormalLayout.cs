/*
 * Builds and drives the normal view: a three-column grid (thumbnail column, splitter, right pane)
 * whose right pane stacks the editor area, a note splitter and the note row. All persistent state
 * lives in the layout manager's NormalViewProperty: the thumbnail column's splitter state and
 * restore ratio, the note row's state and ratio, and the split type. The code converts pixel
 * widths to and from "FixedUnit parts" of the layout's width or height. Splitter drags, the
 * thumbnail list (through the site interface) and the frame all write that property.
 * SetMinimized/SetRestore, ApplySplitScreen and ApplyNoteRow then turn it back into grid sizes.
 * The layout must be filled through InitLayout after construction, and Dispose unhooks every
 * handler before it releases the views.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Hsl.Constant;
using Hsl.Define;

namespace Hsl.Layout
{
    /// <summary>
    /// The normal view (layout types 1 and 8): the slide thumbnail list on the left, and on the
    /// right the slide editor above the note text, split by a horizontal splitter. The editor area
    /// can be split into two or three panes (SplitScreen*). The thumbnail column follows the same
    /// restore / minimize rules as the slide master layout, with the widths kept in the layout
    /// manager's HslNormalViewProperty; the note row keeps its ratio in RestoreHorizontalRatio.
    /// </summary>
    public class HslNormalLayout : Grid, IHslViewLayout, Hsl.View.IHslThumbnailViewSite, IDisposable
    {
        /// <summary>
        /// Supplies NormalViewProperty and FrameProxy. Dispose sets it to null, and only some
        /// members test for that afterwards.
        /// </summary>
        private HslLayoutManager m_LayoutManager;
        /// <summary>
        /// May be null. The workspace edge-drag events are only hooked when it is not.
        /// </summary>
        private WorkspaceManager workspaceManager;

        // Column 0: thumbnail list, or the snapper strip while minimized; column 1: splitter;
        // column 2: the editor area above the note text.
        private readonly Grid ThumbnailViewPane = new Grid();
        /// <summary>
        /// Shares column 0 with ThumbnailViewPane. Only one of the two is visible at a time:
        /// SetMinimized shows the strip and SetRestore shows the list.
        /// </summary>
        private readonly Canvas SnapperPane = new Canvas();
        /// <summary>
        /// With PreviousAndNext, dragging it moves width between column 0 and column 2.
        /// </summary>
        private readonly GridSplitter GridSplitterThumbnail = new GridSplitter();
        private readonly Grid RightPane = new Grid();
        private readonly Grid EditorViewPane = new Grid();
        private readonly GridSplitter GridSplitterNote = new GridSplitter();
        private readonly Grid NoteViewPane = new Grid();

        /// <summary>
        /// These are created on first use. The second and third panes exist only while the split
        /// type needs them, and ApplySplitScreen disposes them otherwise.
        /// </summary>
        private HslScrollView m_EditorView;
        private HslScrollView m_SecondView;
        private HslScrollView m_ThirdView;
        private HslScrollView m_NoteTextView;
        private Hsl.View.HslThumbnailView m_ThumbnailView;
        private HslLayoutExpandButton m_SnapButton;
        /// <summary>
        /// Set on DragStarted so that only the first DragDelta of a drag calls OnEnterSizeMove and
        /// ResizingStarted on the editor.
        /// </summary>
        private bool isResizeDragStarted;
        private bool disposed;

        public HslScrollView EditorView
        {
            get { return m_EditorView; }
        }

        public HslNormalLayout(HslLayoutManager layoutManager, WorkspaceManager workspaceManager)
        {
            m_LayoutManager = layoutManager;
            this.workspaceManager = workspaceManager;

            // Column 0 starts with star width. It gets a pixel width once a method that needs a
            // non-zero ActualWidth (SetColumnWidthRatio, SetVerticalViewProperty and the like) has
            // run.
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            SetColumn(ThumbnailViewPane, 0);
            SetColumn(SnapperPane, 0);
            SnapperPane.Visibility = Visibility.Hidden;
            GridSplitterThumbnail.Width = 5;
            GridSplitterThumbnail.HorizontalAlignment = HorizontalAlignment.Stretch;
            GridSplitterThumbnail.VerticalAlignment = VerticalAlignment.Stretch;
            GridSplitterThumbnail.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            SetColumn(GridSplitterThumbnail, 1);
            SetColumn(RightPane, 2);

            RightPane.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            RightPane.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The note row starts at zero height. ApplyNoteRow gives it its size from the
            // property.
            RightPane.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0) });
            SetRow(EditorViewPane, 0);
            GridSplitterNote.Height = 5;
            GridSplitterNote.HorizontalAlignment = HorizontalAlignment.Stretch;
            GridSplitterNote.VerticalAlignment = VerticalAlignment.Stretch;
            GridSplitterNote.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            SetRow(GridSplitterNote, 1);
            SetRow(NoteViewPane, 2);
            RightPane.Children.Add(EditorViewPane);
            RightPane.Children.Add(GridSplitterNote);
            RightPane.Children.Add(NoteViewPane);

            Children.Add(ThumbnailViewPane);
            Children.Add(SnapperPane);
            Children.Add(GridSplitterThumbnail);
            Children.Add(RightPane);

            m_SnapButton = new HslLayoutExpandButton();
            Canvas.SetTop(m_SnapButton, 0);
            SnapperPane.Children.Add(m_SnapButton);

            // Runs after m_SnapButton is created, because it subscribes to the button's Restore
            // event.
            RegisterEvent();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Events are unhooked first so that no
        /// handler runs against the panes and views being cleared below. The views are detached
        /// from their panes before they are disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                m_LayoutManager = null;
                workspaceManager = null;
                EditorViewPane.Children.Clear();
                NoteViewPane.Children.Clear();
                ThumbnailViewPane.Children.Clear();

                if (m_SnapButton != null)
                {
                    m_SnapButton.Dispose();
                    m_SnapButton = null;
                }
                // Panes that were never created are null and are skipped.
                foreach (HslScrollView view in new[] { m_EditorView, m_SecondView, m_ThirdView, m_NoteTextView })
                {
                    if (view != null)
                        view.Dispose();
                }
                m_EditorView = m_SecondView = m_ThirdView = m_NoteTextView = null;
                if (m_ThumbnailView != null)
                {
                    m_ThumbnailView.Dispose();
                    m_ThumbnailView = null;
                }
            }
            disposed = true;
        }

        private void RegisterEvent()
        {
            Loaded += HslNormalLayout_Loaded;
            m_SnapButton.Restore += SnapButton_Restore;
            ThumbnailViewPane.SizeChanged += ThumbnailViewPane_SizeChanged;
            GridSplitterThumbnail.DragStarted += GridSplitterThumbnail_DragStarted;
            GridSplitterThumbnail.DragDelta += GridSplitterThumbnail_DragDelta;
            GridSplitterThumbnail.DragCompleted += GridSplitterThumbnail_DragCompleted;
            GridSplitterNote.DragCompleted += GridSplitterNote_DragCompleted;
            if (workspaceManager != null)
            {
                workspaceManager.EdgeDragStart += WorkspaceManager_EdgeDragStart;
                workspaceManager.EdgeDragEnd += WorkspaceManager_EdgeDragEnd;
            }
            // FrameWindow's StateChanged is only hooked if the application's current frame and its
            // window exist at this point. UnregisterEvent repeats the same check.
            if (HslApp.Instance.Current != null && HslApp.Instance.Current.FrameWindow != null)
                HslApp.Instance.Current.FrameWindow.StateChanged += FrameWindow_StateChanged;
        }

        private void UnregisterEvent()
        {
            Loaded -= HslNormalLayout_Loaded;
            if (m_SnapButton != null)
                m_SnapButton.Restore -= SnapButton_Restore;
            ThumbnailViewPane.SizeChanged -= ThumbnailViewPane_SizeChanged;
            GridSplitterThumbnail.DragStarted -= GridSplitterThumbnail_DragStarted;
            GridSplitterThumbnail.DragDelta -= GridSplitterThumbnail_DragDelta;
            GridSplitterThumbnail.DragCompleted -= GridSplitterThumbnail_DragCompleted;
            GridSplitterNote.DragCompleted -= GridSplitterNote_DragCompleted;
            if (workspaceManager != null)
            {
                workspaceManager.EdgeDragStart -= WorkspaceManager_EdgeDragStart;
                workspaceManager.EdgeDragEnd -= WorkspaceManager_EdgeDragEnd;
            }
            if (HslApp.Instance.Current != null && HslApp.Instance.Current.FrameWindow != null)
                HslApp.Instance.Current.FrameWindow.StateChanged -= FrameWindow_StateChanged;
        }

        private void HslNormalLayout_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusEditorView();
        }

        private void SnapButton_Restore(object sender, EventArgs e)
        {
            SetRestore();
        }

        /// <summary>
        /// A change of window state resizes the list's area, so the list recomputes its view size.
        /// </summary>
        private void FrameWindow_StateChanged(object sender, EventArgs e)
        {
            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();
        }

        private void ThumbnailViewPane_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Not on every drag step: DragCompleted updates the list once the drag ends.
            if (GridSplitterThumbnail.IsDragging)
                return;
            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();
        }

        private void GridSplitterThumbnail_DragStarted(object sender, DragStartedEventArgs e)
        {
            isResizeDragStarted = true;
        }

        /// <summary>
        /// Every step forwards ResizingDelta to the editor. limitX is the gap between the minimized
        /// strip and the list's minimum width. Example: ThumbnailViewMin 120 and SideRegionMinWidth
        /// 20 give limitX 100. From minimized, a drag of more than 80 px to the right reopens the
        /// list. Otherwise, a drag of more than 100 px either way, made while column 0 is no wider
        /// than 120, collapses it to the strip.
        /// </summary>
        private void GridSplitterThumbnail_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (m_EditorView != null)
            {
                if (isResizeDragStarted)
                {
                    m_EditorView.OnEnterSizeMove();
                    m_EditorView.ResizingStarted();
                }
                m_EditorView.ResizingDelta();
            }
            isResizeDragStarted = false;

            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            double limitX = GetVerticalMinWidth() - property.SideRegionMinWidth;
            if (property.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
            {
                // Out of the minimized state the list reopens at its minimum width once the drag
                // covers 80% of the gap between the strip and that width.
                if (e.HorizontalChange > limitX * 0.8 && ActualWidth > 0)
                {
                    // The restore ratio is briefly replaced by the minimum width in FixedUnit
                    // parts, so that SetRestore → ShowThumbnailView → SetColumnWidthRatio opens
                    // the list at its minimum width. Example: 120 px of 1000 px with FixedUnit
                    // 1000 gives 120. The saved ratio is then put back, so the user's last
                    // restored width is kept.
                    double backupRatio = property.RestoreVerticalRatio;
                    property.RestoreVerticalRatio = GetVerticalMinWidth() / ActualWidth * property.FixedUnit;
                    SetRestore();
                    property.RestoreVerticalRatio = backupRatio;
                }
            }
            else if (Math.Abs(e.HorizontalChange) > limitX && GetVerticalMinWidth() >= ColumnDefinitions[0].Width.Value)
            {
                SetMinimized();
            }
        }

        /// <summary>
        /// Stores the final width as the restore ratio only if the column is at least the list's
        /// minimum width. A column left exactly at MaxWidth keeps a non-restored state. The list's
        /// size is updated here once, because SizeChanged skips updates while the splitter drags.
        /// </summary>
        private void GridSplitterThumbnail_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            isResizeDragStarted = false;
            if (m_LayoutManager != null)
            {
                HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
                if (ActualWidth > 0 && GetVerticalMinWidth() <= ColumnDefinitions[0].Width.Value)
                {
                    double ratio = ColumnDefinitions[0].Width.Value / ActualWidth * property.FixedUnit;
                    property.SetRestoreVerticalRatio(true, ratio, false);
                }
                if (property.ThumbnailViewSplitterState != HslNormalViewProperty.HslSplitterBarState.eSplitterRestored
                    && ColumnDefinitions[0].Width.Value != ColumnDefinitions[0].MaxWidth)
                {
                    property.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
                }
                if (m_ThumbnailView != null)
                    m_ThumbnailView.UpdateViewSize();
            }
            if (m_EditorView != null)
                m_EditorView.ResizingCompleted();
        }

        /// <summary>
        /// RightPane.ActualHeight includes the 5 px splitter row, so the stored share is slightly
        /// below editor ÷ (editor + note). Example: with editor 600 and total 805, FixedUnit 1000
        /// gives about 745.
        /// </summary>
        private void GridSplitterNote_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The editor row's share of the right pane is kept as the horizontal restore ratio
            // (FixedUnit parts), which also decides the note row's splitter state.
            if (m_LayoutManager == null || RightPane.ActualHeight <= 0)
                return;
            double editorHeight = RightPane.RowDefinitions[0].ActualHeight;
            m_LayoutManager.NormalViewProperty.SetRestoreHorizontalRatio(editorHeight / RightPane.ActualHeight * m_LayoutManager.NormalViewProperty.FixedUnit);
            if (m_EditorView != null)
                m_EditorView.ResizingCompleted();
        }

        /// <summary>
        /// An edge drag of the workspace is handled like a splitter drag: it enters size-move and
        /// starts resizing on the editor at the start, and completes it at the end.
        /// </summary>
        private void WorkspaceManager_EdgeDragStart(object sender, MouseEventArgs e)
        {
            OnEnterSizeMove();
            ResizingStarted();
        }

        private void WorkspaceManager_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            ResizingCompleted();
        }

        #region Creation

        /// <summary>
        /// Each pane is filled only while empty, so calling this again adds nothing twice.
        /// ApplySplitScreen then rebuilds the editor pane from the split type, which replaces the
        /// editor added just above.
        /// </summary>
        public void InitLayout()
        {
            if (EditorViewPane.Children.Count == 0)
            {
                EditorViewPane.Children.Add(CreateEditorView());
            }
            if (NoteViewPane.Children.Count == 0)
            {
                NoteViewPane.Children.Add(CreateNoteTextView());
            }
            if (ThumbnailViewPane.Children.Count == 0)
            {
                ShowThumbnailView(false);
                ThumbnailViewPane.Children[0].Visibility = Visibility.Visible;
            }
            ApplySplitScreen();
            ApplyNoteRow();
        }

        /// <summary>
        /// Every editor-style pane gets the editor pane's margin. The last argument says whether
        /// the pane supports a ruler.
        /// </summary>
        private HslScrollView CreateScrollView(int viewStyle, bool isSupportRuler)
        {
            return new HslScrollView(m_LayoutManager.FrameProxy, viewStyle, Visibility.Hidden, Visibility.Collapsed, EditorViewPane.Margin, isSupportRuler);
        }

        /// <summary>
        /// Created once and reused by every ApplySplitScreen, so the main editor survives changes
        /// of split type.
        /// </summary>
        private FrameworkElement CreateEditorView()
        {
            if (m_EditorView == null)
                m_EditorView = CreateScrollView((int)ViewStyle.enumViewStyleNormal, true);
            return m_EditorView;
        }

        private FrameworkElement CreateNoteTextView()
        {
            if (m_NoteTextView == null)
                m_NoteTextView = CreateScrollView((int)ViewStyle.enumViewStyleNoteText, false);
            return m_NoteTextView;
        }

        /// <summary>
        /// The wrapper is kept in m_ThumbnailView and its View element is what goes into the pane.
        /// Passing this as the site lets the list call back into SetThumbnailSize,
        /// SetThumbnailMaxMinSize and the drag notifications.
        /// </summary>
        private FrameworkElement CreateThumbnailView()
        {
            if (m_ThumbnailView == null)
                m_ThumbnailView = new Hsl.View.HslThumbnailView(m_LayoutManager.FrameProxy, (int)ViewStyle.enumViewStyleThumbnail, this);
            return m_ThumbnailView.View;
        }

        #endregion

        #region Split screen

        public void SplitScreenNone()
        {
            SetSplitScreen(HslDef.HslSplitScreenType.eScreenTypeSplitNone);
        }

        public void SplitScreenHoriz()
        {
            SetSplitScreen(HslDef.HslSplitScreenType.eScreenTypeSplitHoriz);
        }

        public void SplitScreenVert()
        {
            SetSplitScreen(HslDef.HslSplitScreenType.eScreenTypeSplitVert);
        }

        public void SplitScreenAll()
        {
            SetSplitScreen(HslDef.HslSplitScreenType.eScreenTypeSplitAll);
        }

        private void SetSplitScreen(HslDef.HslSplitScreenType type)
        {
            // The type is stored before it is applied, because ApplySplitScreen, and later
            // ResetLayout, read it from the property.
            m_LayoutManager.NormalViewProperty.SplitScreenType = type;
            ApplySplitScreen();
        }

        /// <summary>
        /// Lays the editor panes out for the property's split type: none shows the main editor
        /// alone; horizontal stacks a second pane below it; vertical puts it to the right; all
        /// puts the main and second panes side by side above a third pane across the width.
        /// Panes no longer shown are disposed.
        /// </summary>
        private void ApplySplitScreen()
        {
            HslDef.HslSplitScreenType type = m_LayoutManager.NormalViewProperty.SplitScreenType;
            bool isSplit = m_LayoutManager.NormalViewProperty.IsSplitScreen();
            bool second = isSplit;
            bool third = type == HslDef.HslSplitScreenType.eScreenTypeSplitAll;

            // Children and grid definitions are cleared, but attached Row, Column and ColumnSpan
            // values stay on the elements. This is why each branch below sets them again
            // explicitly.
            EditorViewPane.Children.Clear();
            EditorViewPane.RowDefinitions.Clear();
            EditorViewPane.ColumnDefinitions.Clear();

            if (!second && m_SecondView != null)
            {
                m_SecondView.Dispose();
                m_SecondView = null;
            }
            if (!third && m_ThirdView != null)
            {
                m_ThirdView.Dispose();
                m_ThirdView = null;
            }

            FrameworkElement editor = CreateEditorView();
            EditorViewPane.Children.Add(editor);
            // With no split, the editor's row and column are reset to 0 because it may still carry
            // values from an earlier split.
            if (!second)
            {
                SetRow(editor, 0);
                SetColumn(editor, 0);
                return;
            }

            if (m_SecondView == null)
                m_SecondView = CreateScrollView((int)ViewStyle.enumViewStyleSplitSecond, true);
            EditorViewPane.Children.Add(m_SecondView);

            if (type == HslDef.HslSplitScreenType.eScreenTypeSplitHoriz)
            {
                EditorViewPane.RowDefinitions.Add(new RowDefinition());
                EditorViewPane.RowDefinitions.Add(new RowDefinition());
                SetRow(editor, 0);
                SetRow(m_SecondView, 1);
                return;
            }

            // Vertical and all-split both place the main and second panes in two equal columns.
            // All-split then adds two rows and a third pane spanning both columns.
            EditorViewPane.ColumnDefinitions.Add(new ColumnDefinition());
            EditorViewPane.ColumnDefinitions.Add(new ColumnDefinition());
            SetColumn(editor, 0);
            SetColumn(m_SecondView, 1);
            if (!third)
                return;

            if (m_ThirdView == null)
                m_ThirdView = CreateScrollView((int)ViewStyle.enumViewStyleSplitThird, true);
            EditorViewPane.Children.Add(m_ThirdView);
            EditorViewPane.RowDefinitions.Add(new RowDefinition());
            EditorViewPane.RowDefinitions.Add(new RowDefinition());
            SetRow(editor, 0);
            SetRow(m_SecondView, 0);
            SetRow(m_ThirdView, 1);
            SetColumnSpan(m_ThirdView, 2);
        }

        #endregion

        #region Note text row

        /// <summary>
        /// Sizes the note row from the property: minimized hides it, maximized leaves the editor
        /// its minimum, restored splits the right pane by RestoreHorizontalRatio (the editor's
        /// share in FixedUnit parts).
        /// </summary>
        private void ApplyNoteRow()
        {
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            RowDefinition editorRow = RightPane.RowDefinitions[0];
            RowDefinition noteRow = RightPane.RowDefinitions[2];
            switch (property.NoteViewSplitterState)
            {
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized:
                    editorRow.Height = new GridLength(1, GridUnitType.Star);
                    noteRow.Height = new GridLength(0);
                    NoteViewPane.Visibility = Visibility.Collapsed;
                    GridSplitterNote.Visibility = Visibility.Collapsed;
                    return;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized:
                    editorRow.Height = new GridLength(0);
                    noteRow.Height = new GridLength(1, GridUnitType.Star);
                    break;
                default:
                    // The share is clamped to 0..FixedUnit so that the note's share is never
                    // negative. Example: FixedUnit 1000 and ratio 750 give star heights 750:250,
                    // which is 3:1. A ratio of 1200 becomes 1000, which leaves the note row at
                    // zero.
                    double editorShare = Math.Max(0, Math.Min(property.FixedUnit, property.RestoreHorizontalRatio));
                    editorRow.Height = new GridLength(editorShare, GridUnitType.Star);
                    noteRow.Height = new GridLength(property.FixedUnit - editorShare, GridUnitType.Star);
                    break;
            }
            NoteViewPane.Visibility = Visibility.Visible;
            GridSplitterNote.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// On reopening, the saved ratio is kept only if it lies strictly between
        /// NoteTextViewMinRatio and NoteTextViewMaxRatio. Otherwise the midpoint is used. Example:
        /// min 200, max 800 and a saved 900 give 500.
        /// </summary>
        public void ToggleShowHideNoteTextView()
        {
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            if (property.NoteViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
            {
                property.SetRestoreHorizontalRatio(property.NoteTextViewMaxRatio > property.RestoreHorizontalRatio && property.RestoreHorizontalRatio > property.NoteTextViewMinRatio
                    ? property.RestoreHorizontalRatio
                    : (property.NoteTextViewMaxRatio + property.NoteTextViewMinRatio) / 2);
                property.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            }
            else
            {
                property.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
            }
            ApplyNoteRow();
        }

        public bool IsShowSlideNoteTextView()
        {
            // Also false once Dispose has cleared the layout manager.
            return m_LayoutManager != null
                && m_LayoutManager.NormalViewProperty.NoteViewSplitterState != HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
        }

        #endregion

        #region IHslViewLayout

        public void ResetLayout()
        {
            // Re-establishes the column from the saved state. In the minimized case, SetMinimized
            // pins the column's MinWidth and MaxWidth to the strip width. So the grid keeps it at
            // the strip width even though ShowThumbnailView then writes the list's minimum width
            // into Width.
            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
                SetMinimized();
            else
                SetRestore();
            ShowThumbnailView(IsThumbnailMinimized());
            ApplySplitScreen();
            ApplyNoteRow();
            if (m_ThumbnailView != null)
                m_ThumbnailView.ResetView();
        }

        public bool CloseActiveObject()
        {
            return m_EditorView != null && m_EditorView.CloseActiveObject();
        }

        /// <summary>
        /// The thumbnail list returns to its start scroll position, the column is rebuilt from its
        /// saved state, and the editor gets focus and the ruler setting from the frame.
        /// </summary>
        public void SetActiveLayout(bool isRTLView)
        {
            if (m_ThumbnailView != null)
                m_ThumbnailView.ResetScrollPos();

            if (IsThumbnailMinimized())
                SetMinimized();
            else
                SetRestore();
            ShowThumbnailView(IsThumbnailMinimized());
            ApplyNoteRow();

            if (m_EditorView != null)
            {
                m_EditorView.SetFocus();
                m_EditorView.VisibleRuler(m_LayoutManager.FrameProxy.IsUseRuler());
            }
            SetRTLView(isRTLView);
        }

        public void UpdateLayoutFrame(bool isRTLView)
        {
            if (m_EditorView != null)
                m_EditorView.VisibleRuler(m_LayoutManager.FrameProxy.IsUseRuler());
            SetRTLView(isRTLView);
        }

        /// <summary>
        /// The list's bounds are applied first. In the minimized state, SetVerticalViewProperty
        /// then calls SetMinimized, which pins the bounds back to the strip width.
        /// </summary>
        public void UpdateSizeLayout()
        {
            ColumnDefinitions[0].MaxWidth = GetVerticalMaxWidth();
            ColumnDefinitions[0].MinWidth = GetVerticalMinWidth();
            SetVerticalViewProperty();
        }

        /// <summary>
        /// Converts pixels to FixedUnit parts. Before layout, ActualWidth is 0 and the call is
        /// skipped, which also avoids a division by zero. SetColumnWidthRatio then applies the
        /// ratio and marks the column restored.
        /// </summary>
        public void SetThumbnailViewWidth(double width)
        {
            if (ActualWidth <= 0)
                return;
            double ratio = width / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
            m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(true, ratio, true);
            SetColumnWidthRatio(false);
        }

        public void SetFocusEditorView()
        {
            if (m_EditorView != null)
                m_EditorView.SetFocus();
        }

        /// <summary>
        /// Gives focus to the view the frame reports as active: the thumbnail list, the note text,
        /// a split pane or (any other style) the slide editor.
        /// </summary>
        public void SetFocusActiveView()
        {
            if (m_LayoutManager == null || m_LayoutManager.FrameProxy == null)
                return;
            // Styles that GetView doesn't know give null and fall through to the editor.
            object view = GetView(m_LayoutManager.FrameProxy.GetActiveViewStyle());
            if (view is Hsl.View.HslThumbnailView thumbnail)
                thumbnail.SetFocus();
            else if (view is HslScrollView scrollView)
                scrollView.SetFocus();
            else
                SetFocusEditorView();
        }

        /// <summary>
        /// Saving and loading cover the editor, the note text and the thumbnail list, but not the
        /// split panes. On load, the list is ensured to exist first so it can read its state. The
        /// column width and note row are then rebuilt from the property.
        /// </summary>
        public void Serialize(bool isSave)
        {
            if (isSave)
            {
                foreach (HslScrollView view in new[] { m_EditorView, m_NoteTextView })
                {
                    if (view != null)
                        view.Serialize(true);
                }
                if (m_ThumbnailView != null)
                    m_ThumbnailView.Serialize(true);
                return;
            }

            ShowThumbnailView(IsThumbnailMinimized());
            foreach (HslScrollView view in new[] { m_EditorView, m_NoteTextView })
            {
                if (view != null)
                    view.Serialize(false);
            }
            if (m_ThumbnailView != null)
                m_ThumbnailView.Serialize(false);
            SetVerticalViewProperty();
            ApplyNoteRow();
        }

        /// <summary>
        /// A minimized thumbnail column can be restored (the snapper strip's restore button).
        /// </summary>
        public bool IsRestoreLayout()
        {
            // Decided entirely by the property's IsRestoreVerticalSplitter.
            return m_LayoutManager != null && m_LayoutManager.NormalViewProperty.IsRestoreVerticalSplitter();
        }

        public void RestoreLayout()
        {
            SetRestore();
        }

        /// <summary>
        /// Only the slide panes are asked; the note text view is not.
        /// </summary>
        public void DestroyMediaController()
        {
            foreach (HslScrollView view in new[] { m_EditorView, m_SecondView, m_ThirdView })
            {
                if (view != null)
                    view.DestroyMediaController();
            }
        }

        public void InvalidateView()
        {
            foreach (HslScrollView view in new[] { m_EditorView, m_SecondView, m_ThirdView, m_NoteTextView })
            {
                if (view != null)
                    view.InvalidateView();
            }
        }

        public void ChangedSkin()
        {
            foreach (HslScrollView view in new[] { m_EditorView, m_SecondView, m_ThirdView, m_NoteTextView })
            {
                if (view != null)
                    view.ChangedSkin();
            }
            // Each view changes its skin first, and then all views are invalidated so they redraw
            // with it.
            InvalidateView();
        }

        /// <summary>
        /// Focus order: thumbnail list, slide editor, note text (when shown), then around.
        /// </summary>
        public void SetFocusNextView()
        {
            MoveFocus(1);
        }

        public void SetFocusPrevView()
        {
            MoveFocus(-1);
        }

        /// <summary>
        /// The current index defaults to 1, the editor, when neither the list nor the note has
        /// focus. The double modulo keeps negative steps in range. Example: from 0 with step -1,
        /// count 3 gives 2 (the note), and count 2 gives 1. If the target is 0 but there is no
        /// list, focus goes to the editor.
        /// </summary>
        private void MoveFocus(int step)
        {
            bool noteShown = IsShowSlideNoteTextView() && m_NoteTextView != null;
            int count = noteShown ? 3 : 2;
            int current = 1;
            if (m_ThumbnailView != null && m_ThumbnailView.IsFocused)
                current = 0;
            else if (noteShown && m_NoteTextView.IsFocused)
                current = 2;
            int next = ((current + step) % count + count) % count;
            if (next == 0 && m_ThumbnailView != null)
                m_ThumbnailView.SetFocus();
            else if (next == 2)
                m_NoteTextView.SetFocus();
            else
                SetFocusEditorView();
        }

        public object GetView(int viewStyle)
        {
            switch ((ViewStyle)viewStyle)
            {
                case ViewStyle.enumViewStyleNormal:
                    return m_EditorView;
                case ViewStyle.enumViewStyleNoteText:
                    return m_NoteTextView;
                case ViewStyle.enumViewStyleSplitSecond:
                    return m_SecondView;
                case ViewStyle.enumViewStyleSplitThird:
                    return m_ThirdView;
                case ViewStyle.enumViewStyleThumbnail:
                    return m_ThumbnailView;
            }
            // Any other style has no view in this layout.
            return null;
        }

        public Point GetScrollDevicePos(int pageIndex)
        {
            // Without an editor the result is the point (0, 0).
            return m_EditorView != null ? m_EditorView.GetScrollDevicePos(pageIndex) : new Point();
        }

        public void OnIdle()
        {
            if (m_ThumbnailView != null)
                m_ThumbnailView.OnIdle();
        }

        public bool OnEnterSizeMove()
        {
            return m_EditorView != null && m_EditorView.OnEnterSizeMove();
        }

        /// <summary>
        /// While the thumbnail list is active, a wheel turned over the slide editor scrolls the
        /// editor: the message is re-sent to the editor's window and marked handled.
        /// </summary>
        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (m_LayoutManager == null || m_LayoutManager.FrameProxy == null || m_ThumbnailView == null || m_EditorView == null)
                return;
            if (m_LayoutManager.FrameProxy.GetActiveViewStyle() != (int)ViewStyle.enumViewStyleThumbnail)
                return;
            if (m_ThumbnailView.View.IsMouseOver)
                return;
            Point pt = new Point(lParam.ToInt32() & 0xffff, (lParam.ToInt32() >> 16) & 0xffff);
            if (m_EditorView.ViewHost.ViewProxy.IsMouseOver(pt))
            {
                handled = true;
                NativeMethods.SendMessage(m_EditorView.ViewHost.Handle, msg, wParam, lParam);
            }
        }

        public void ResizingStarted()
        {
            if (m_EditorView != null)
                m_EditorView.ResizingStarted();
        }

        public void ResizingCompleted()
        {
            if (m_EditorView != null)
                m_EditorView.ResizingCompleted();
        }

        public void ResizingDelta()
        {
            if (m_EditorView != null)
                m_EditorView.ResizingDelta();
        }

        /// <summary>
        /// vert: the thumbnail column (ratio 0..1 of the width; 0 minimizes, 100 maximizes);
        /// otherwise the editor's share of the right pane (0..1).
        /// </summary>
        public void OnChangedSplitter(bool vert, float ratio)
        {
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            if (!vert)
            {
                property.SetRestoreHorizontalRatio(ratio * property.FixedUnit);
                ApplyNoteRow();
                return;
            }
            if (ratio == 0f)
            {
                SetMinimized();
                return;
            }
            if (ratio == 100f)
            {
                // SetRestore runs first to show the list and set its bounds. The width and the
                // maximized state are written after it, because SetRestore itself marks the column
                // restored.
                SetRestore();
                ColumnDefinitions[0].Width = new GridLength(GetVerticalMaxWidth());
                property.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                return;
            }
            if (ActualWidth <= 0)
                return;
            double ratioTemp = ratio * 1000f;
            double thumbnailViewSize = ActualWidth * ratioTemp / property.FixedUnit;
            if (GetVerticalMaxWidth() < thumbnailViewSize)
                ratioTemp = GetVerticalMaxWidth() / ActualWidth * property.FixedUnit;
            property.SetRestoreVerticalRatio(true, ratioTemp, false);
            ColumnDefinitions[0].Width = new GridLength(ActualWidth * GetRestoreVerticalRatio() / property.FixedUnit);
            property.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            SetRestore();
        }

        /// <summary>
        /// The horizontal value is the editor's share (restore ratio ÷ FixedUnit). A splitter state
        /// not listed here yields 0.
        /// </summary>
        public float GetSplitterRatio(bool vert)
        {
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            if (!vert)
                return (float)(property.RestoreHorizontalRatio / property.FixedUnit);
            switch (property.ThumbnailViewSplitterState)
            {
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized:
                    return 0f;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized:
                    return 100f;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterRestored:
                    return (float)(GetRestoreVerticalRatio() / 1000);
            }
            return 0f;
        }

        #endregion

        #region IHslThumbnailViewSite

        public void NotifyStartDrag()
        {
            if (m_EditorView != null)
                m_EditorView.NotifyStartDrag();
        }

        public void NotifyEndDrag()
        {
            if (m_EditorView != null)
                m_EditorView.NotifyEndDrag();
        }

        public void SetThumbnailSize(Size size)
        {
            // A width of zero or less is ignored. The ratio is stored only when space remains
            // right of the splitter, which also rules out dividing by a zero ActualWidth.
            if (size.Width <= 0)
                return;
            ColumnDefinitions[0].Width = new GridLength(size.Width);
            if (ActualWidth - ColumnDefinitions[0].Width.Value - GridSplitterThumbnail.ActualWidth > 0)
            {
                double ratio = ColumnDefinitions[0].Width.Value / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(true, ratio, true);
            }
        }

        public void SetThumbnailMaxMinSize(double max, double min)
        {
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            // The property works out the list's bounds from this layout's size and the two zoom
            // widths. While the strip is showing, the column stays pinned to the strip width
            // instead.
            property.UpdateThumbnailViewMaxMin(new Size(ActualWidth, ActualHeight), max, min);
            if (SnapperPane.Visibility != Visibility.Visible)
            {
                ColumnDefinitions[0].MaxWidth = GetVerticalMaxWidth();
                ColumnDefinitions[0].MinWidth = GetVerticalMinWidth();
            }
            else
            {
                ColumnDefinitions[0].MaxWidth = property.SideRegionMinWidth;
                ColumnDefinitions[0].MinWidth = property.SideRegionMinWidth;
            }
        }

        #endregion

        #region Thumbnail column

        private bool IsThumbnailMinimized()
        {
            return m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
        }

        /// <summary>
        /// The list is re-added only when it is not already the pane's first child. The widths at
        /// zoom 1.5 and 0.1 are passed as the maximum and minimum.
        /// </summary>
        private void ShowThumbnailView(bool isMinimized)
        {
            FrameworkElement list = CreateThumbnailView();
            if (ThumbnailViewPane.Children.Count == 0 || ThumbnailViewPane.Children[0] != list)
            {
                ThumbnailViewPane.Children.Clear();
                ThumbnailViewPane.Children.Add(list);
            }
            SetThumbnailMaxMinSize(m_ThumbnailView.GetZoomSize(1.5f).Width, m_ThumbnailView.GetZoomSize(0.1f).Width);
            SetColumnWidthRatio(isMinimized);
        }

        /// <summary>
        /// Skipped before layout. In the restored state the width is clamped to the list's maximum.
        /// Example: a ratio of 300 at 1000 px with FixedUnit 1000 and a 250 px maximum gives 250.
        /// </summary>
        private void SetVerticalViewProperty()
        {
            if (ActualWidth == 0)
                return;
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
                    double width = ActualWidth * GetRestoreVerticalRatio() / m_LayoutManager.NormalViewProperty.FixedUnit;
                    ColumnDefinitions[0].Width = new GridLength(Math.Min(width, GetVerticalMaxWidth()));
                    break;
            }
        }

        /// <summary>
        /// When minimized, the ratio is the minimum width in FixedUnit parts. Otherwise it is the
        /// saved restore ratio. A ratio of 0, which means nothing has been saved, leaves both the
        /// width and the state as they are.
        /// </summary>
        private void SetColumnWidthRatio(bool isMinimized)
        {
            if (ActualWidth == 0)
                return;
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            double ratio = isMinimized ? property.ThumbnailViewMin / ActualWidth * property.FixedUnit : property.RestoreVerticalRatio;
            if (ratio == 0)
                return;
            ColumnDefinitions[0].Width = new GridLength(ActualWidth * ratio / property.FixedUnit);
            property.ThumbnailViewSplitterState = isMinimized
                ? HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized
                : HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
        }

        private double GetVerticalMaxWidth()
        {
            return m_LayoutManager.NormalViewProperty.ThumbnailViewMax;
        }

        private double GetVerticalMinWidth()
        {
            return m_LayoutManager.NormalViewProperty.ThumbnailViewMin;
        }

        private double GetRestoreVerticalRatio()
        {
            return m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
        }

        /// <summary>
        /// Pinning MinWidth, MaxWidth and Width all to the strip width stops the splitter from
        /// widening the column. Widening is left to the drag handler's reopen rule.
        /// </summary>
        private void SetMinimized()
        {
            HslNormalViewProperty property = m_LayoutManager.NormalViewProperty;
            property.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
            ThumbnailViewPane.Visibility = Visibility.Collapsed;
            SnapperPane.Visibility = Visibility.Visible;
            ColumnDefinitions[0].MaxWidth = property.SideRegionMinWidth;
            ColumnDefinitions[0].MinWidth = property.SideRegionMinWidth;
            ColumnDefinitions[0].Width = new GridLength(property.SideRegionMinWidth);
        }

        /// <summary>
        /// The snapper is collapsed before ShowThumbnailView. SetThumbnailMaxMinSize checks its
        /// visibility to choose the list's bounds rather than the strip width.
        /// </summary>
        private void SetRestore()
        {
            ThumbnailViewPane.Visibility = Visibility.Visible;
            SnapperPane.Visibility = Visibility.Collapsed;
            m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            ShowThumbnailView(false);
        }

        private void SetRTLView(bool isRTLView)
        {
            // Mirrors the whole grid, so in right-to-left the thumbnail column appears on the
            // right.
            FlowDirection = isRTLView ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        #endregion
    }
}
