/*
 * Lays out child elements, each holding a nested LanneliaThumbnailViewCtrlVirtualizingPanel, at
 * rectangles computed by a layout strategy, and animates them between positions. Each measure pass
 * gives every child an attached Order: its collection index, or during a drag a number shifted
 * around the dragged child. It then measures the children and stores the strategy's rectangle for
 * each order as DesiredPosition, whose change animates the arranged Position. With a ScrollOwner
 * set, each pass also hands every nested panel the part of the viewport it covers, and scroll
 * events trigger new passes. A drag runs StartReordering, then DoReordering as the pointer moves,
 * then StopReordering.
 */
using Hsl.Controls.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Contract for drag reordering: a session starts with StartReordering, is updated by either
    /// DoReordering overload and ends with StopReordering, while the reset methods discard orders
    /// or cached sizes between passes.
    /// </summary>
    public interface IHslReorderPanel
    {
        void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem);

        int DoReordering(Point insPos, Point mousePos, bool defaultStyle, MouseEventArgs e);

        int DoReordering();

        void StopReordering();

        void ResetReordering();

        void ResetMeasureCache();
    }

    /// <summary>
    /// Children are not the thumbnail panels themselves; each child is searched for a nested
    /// virtualizing panel, and IDisposable serves to detach the ScrollChanged handler.
    /// </summary>
    public class LanneliaThumbnailViewCtrlPanel : Panel, IHslReorderPanel, IHslThumbnailPanel, IDisposable
    {
        #region IHslReorderPanel Members
        /// <summary>
        /// True between StartReordering and StopReordering; it makes MeasureOverride run
        /// ReorderOthers instead of resetting orders, and lets MeasureChildren use cached sizes.
        /// </summary>
        private bool m_IsStartReordering;
        private UIElement m_DragObject;
        /// <summary>
        /// Child desired sizes indexed by Order, not by collection position, so entry i matches the
        /// strategy's rectangle i; during a drag it is reused while its length still equals the
        /// child count.
        /// </summary>
        private Size[] m_ChildMeasures;
        /// <summary>
        /// Desired size of the first child from the last real measure; during a drag with a valid
        /// cache it is used as every child's size.
        /// </summary>
        private Size? m_CacheChildMeasure;
        /// <summary>
        /// Turns the ordered size list into a rectangle per index and a total size, and maps a
        /// point back to an index during drags.
        /// </summary>
        private readonly IHslThumbnailLayoutStrategy m_LayoutStrategy = new LanneliaThumbnailLayoutStrategy();
        /// <summary>
        /// Set by StartReordering or ResetMeasureCache and cleared by StopReordering;
        /// MeasureChildren reads it only while reordering.
        /// </summary>
        private bool m_ValidChildMeasuresCache;
        #endregion

        public LanneliaThumbnailViewCtrlPanel()
        {
            // Vertical makes GetItemRect accumulate sections along Y; any other value makes it
            // accumulate them along X.
            this.Orientation = Orientation.Vertical;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes later calls do nothing. UnregisterEvent must run before
        /// scrollOwner is cleared, because it needs that reference to detach the handler.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                m_DragObject = null;

                if (null != scrollOwner)
                    scrollOwner = null;
            }

            disposed = true;
        }

        #endregion

        #region Protected Members

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        /// <summary>
        /// Orders are assigned first because both MeasureChildren and the loop below sort children
        /// by Order; the strategy's rectangle for index i is applied to the i-th child in that
        /// sort.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // An empty panel returns the base result and touches no orders, sizes or positions;
            // MeasureChildren relies on this to always find a first child.
            if (this.Children.Count == 0)
                return base.MeasureOverride(constraint);

            if (m_IsStartReordering)
            {
                ReorderOthers();
            }
            else
            {
                InitializeEmptyOrder();
            }

            Size[] childMeasures = MeasureChildren(constraint);
            m_LayoutStrategy.Calculate(constraint, childMeasures);

            int idx = -1;
            IEnumerable<UIElement> childs = from UIElement ch in this.Children
                                            orderby GetOrder(ch)
                                            select ch;
            foreach (UIElement ch in childs)
            {
                idx++;

                Rect desiredPosition = m_LayoutStrategy.GetPosition(idx);

                // Setting DesiredPosition fires OnDesiredPositionChanged, which animates Position,
                // so a change of order shows as a slide rather than a jump.
                SetDesiredPosition(ch, desiredPosition);


                if (null != scrollOwner)
                {
                    // Starts as the viewport in panel coordinates and is trimmed below to the part
                    // that overlaps this child.
                    Rect viewport = new Rect(scrollOwner.HorizontalOffset, scrollOwner.VerticalOffset, scrollOwner.ViewportWidth, scrollOwner.ViewportHeight);

                    var visualChild = ch as Visual;
                    if (visualChild != null)
                    {
                        var child = GetChildPanel(visualChild);
                        if (child != null)
                        {
                            if (viewport.IsEmpty)
                            {
                                child.UserViewport = new Size(0, 0);
                            }
                            else
                            {
                                // The width shrinks by how far the child's left edge lies right of
                                // the viewport's left edge, or drops to zero if the child starts
                                // past it. Example: offset 0, viewport 300, Left 0 and child width
                                // 280 give 300, and the two minimums reduce it to 280.
                                if (viewport.Width >= desiredPosition.Left - scrollOwner.HorizontalOffset)
                                    viewport.Width -= desiredPosition.Left - scrollOwner.HorizontalOffset;
                                else
                                    viewport.Width = 0;

                                viewport.Width = Math.Min(viewport.Width, desiredPosition.Width);
                                viewport.Width = Math.Min(viewport.Width, scrollOwner.ViewportWidth);

                                // Same trim on the vertical axis. VerticalOffset 100,
                                // ViewportHeight 400, child Top 350 and Height 200 give 400 − 250
                                // = 150, and both minimums keep 150.
                                if (viewport.Height >= desiredPosition.Top - scrollOwner.VerticalOffset)
                                    viewport.Height -= desiredPosition.Top - scrollOwner.VerticalOffset;
                                else
                                    viewport.Height = 0;

                                viewport.Height = Math.Min(viewport.Height, desiredPosition.Height);
                                viewport.Height = Math.Min(viewport.Height, scrollOwner.ViewportHeight);

                                child.UserViewport = viewport.Size;
                            }

                            child.SetHorizontalOffset(scrollOwner.HorizontalOffset);
                            child.SetVerticalOffset(scrollOwner.VerticalOffset);

                            // Viewport origin in the child's coordinates: with VerticalOffset 100
                            // and Top 350 the Y is −250, because the child starts 250 below the
                            // viewport top.
                            child.UserOffset = new Point(scrollOwner.HorizontalOffset - desiredPosition.Left, scrollOwner.VerticalOffset - desiredPosition.Top);
                            // The nested panel is remeasured so its next pass uses the new
                            // viewport size and offsets.
                            child.InvalidateMeasure();
                        }
                    }
                }
            }

            // The strategy's total size; the code below may raise one dimension to viewport + 1 to
            // steer the scroll owner's Auto scroll bar.
            Size resultSize = m_LayoutStrategy.ResultSize;

            if (null != scrollOwner)
            {
                // Only one axis is corrected per pass; the horizontal case is checked only when
                // the vertical bar is not set to Auto.
                if (scrollOwner.VerticalScrollBarVisibility == ScrollBarVisibility.Auto)
                {
                    if (scrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        // The bar is shown but the strategy's height fits the viewport, so the
                        // code tests whether the content would still fill the viewport if the
                        // bar's width were given back to the children.
                        if (scrollOwner.ViewportHeight >= m_LayoutStrategy.ResultSize.Height)
                        {
                            // Width to give back: the system scroll bar width, or for
                            // LanneliaAnimationScrollViewer its own bar's actual width plus its
                            // left and right margins.
                            double verticalWidth = SystemParameters.ScrollWidth;

                            LanneliaAnimationScrollViewer aniScrollOwner = scrollOwner as LanneliaAnimationScrollViewer;
                            if (aniScrollOwner != null)
                            {
                                if (aniScrollOwner.AniVerticalScrollBar != null)
                                {
                                    verticalWidth = aniScrollOwner.AniVerticalScrollBar.ActualWidth + aniScrollOwner.AniVerticalScrollBar.Margin.Left + aniScrollOwner.AniVerticalScrollBar.Margin.Right;
                                }
                            }

                            Size widenedConstraint = constraint;
                            widenedConstraint.Width += verticalWidth;

                            Size childSize = new Size(0, 0);
                            foreach (var child in Children)
                            {
                                var visualChild = child as Visual;
                                if (visualChild != null)
                                {
                                    var cpanel = GetChildPanel(visualChild);
                                    if (cpanel != null)
                                    {
                                        var cpItemSize = cpanel.ItemSize;
                                        // ItemSize is zeroed for this trial measure at the wider
                                        // constraint and restored right after, leaving the nested
                                        // panel's own setting as it was.
                                        cpanel.ItemSize = new Size(0, 0);
                                        cpanel.Measure(widenedConstraint);
                                        childSize.Width += cpanel.DesiredSize.Width;
                                        childSize.Height += cpanel.DesiredSize.Height;
                                        cpanel.ItemSize = cpItemSize;
                                    }

                                }
                            }

                            // If the summed nested heights at the wider width reach the viewport,
                            // reporting ViewportHeight + 1 (601 for a 600 viewport) keeps the
                            // content taller than the viewport, so the Auto bar stays visible;
                            // m_IsCorrect records that this was done.
                            if (childSize.Height >= scrollOwner.ViewportHeight)
                            {
                                resultSize.Height = scrollOwner.ViewportHeight + 1;
                                m_IsCorrect = true;
                            }


                        }
                    }
                    else
                    {
                        // A pass with the bar hidden applies the earlier correction once more and
                        // clears the flag, so the pass after it reports the strategy's height
                        // again.
                        if (m_IsCorrect)
                        {
                            resultSize.Height = scrollOwner.ViewportHeight + 1;
                            m_IsCorrect = false;
                        }
                    }
                }
                else if (scrollOwner.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto)
                {
                    if (scrollOwner.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
                    {
                        // Horizontal mirror of the vertical case: the bar's height, either the
                        // system value or the animated bar's actual height plus its top and bottom
                        // margins, is added to the constraint, and a summed width reaching the
                        // viewport yields ViewportWidth + 1.
                        if (scrollOwner.ViewportWidth >= m_LayoutStrategy.ResultSize.Width)
                        {
                            double horizontHeight = SystemParameters.ScrollHeight;

                            LanneliaAnimationScrollViewer aniScrollOwner = scrollOwner as LanneliaAnimationScrollViewer;
                            if (aniScrollOwner != null)
                            {
                                if (aniScrollOwner.AniHorizontalScrollBar != null)
                                {
                                    horizontHeight = aniScrollOwner.AniHorizontalScrollBar.ActualHeight + aniScrollOwner.AniHorizontalScrollBar.Margin.Top + aniScrollOwner.AniHorizontalScrollBar.Margin.Bottom;
                                }
                            }

                            Size tallerConstraint = constraint;
                            tallerConstraint.Height += horizontHeight;

                            Size childSize = new Size(0, 0);
                            foreach (var child in Children)
                            {
                                var visualChild = child as Visual;
                                if (visualChild != null)
                                {
                                    var cpanel = GetChildPanel(visualChild);
                                    if (cpanel != null)
                                    {
                                        var cpItemSize = cpanel.ItemSize;
                                        cpanel.ItemSize = new Size(0, 0);
                                        cpanel.Measure(tallerConstraint);
                                        childSize.Width += cpanel.DesiredSize.Width;
                                        childSize.Height += cpanel.DesiredSize.Height;
                                        cpanel.ItemSize = cpItemSize;
                                    }

                                }
                            }

                            if (childSize.Width >= scrollOwner.ViewportWidth)
                            {
                                resultSize.Width = scrollOwner.ViewportWidth + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    else
                    {
                        if (m_IsCorrect)
                        {
                            resultSize.Width = scrollOwner.ViewportWidth + 1;
                            m_IsCorrect = false;
                        }
                    }
                }
            }
            return resultSize;
        }
        /// <summary>
        /// Set when MeasureOverride raised a dimension to viewport + 1 while a bar was visible;
        /// read and cleared on a later pass where that bar is hidden.
        /// </summary>
        bool m_IsCorrect = false;

        /// <summary>
        /// Children are arranged at Position, which may be mid-animation. Before Position is ever
        /// set, DesiredPosition is used instead, and a child with neither (NaN top) is not
        /// arranged.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.Children.Count == 0)
                return base.ArrangeOverride(finalSize);

            IEnumerable<UIElement> childs = from UIElement ch in this.Children
                                            orderby GetOrder(ch)
                                            select ch;

            foreach (UIElement ch in childs)
            {

                Rect rc = GetPosition(ch);
                if (double.IsNaN(rc.Top))
                    rc = GetDesiredPosition(ch);

                if (!double.IsNaN(rc.Top))
                    ch.Arrange(rc);

            }

            return base.ArrangeOverride(finalSize);
        }

        private void UnregisterEvent()
        {
            if (null != scrollOwner)
                scrollOwner.ScrollChanged -= scrollOwner_ScrollChanged;
        }


        #endregion


        #region Public Members

        /// <summary>
        /// Setting a viewer subscribes to its ScrollChanged, so scrolling and resizing start new
        /// layout passes; MeasureOverride, GetVisibleThumbnailIndex and GetItemRect use this
        /// viewer's offsets or bounds.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get { return scrollOwner; }
            set
            {
                scrollOwner = value;
                if (null != scrollOwner)
                    scrollOwner.ScrollChanged += scrollOwner_ScrollChanged;
            }
        }

        /// <summary>
        /// Current Order slot of the dragged child; -1 outside a drag.
        /// </summary>
        private int m_DragObjectIndex = -1;
        /// <summary>
        /// Order the dragged child had when the drag began; it is returned when the pointer maps to
        /// no slot and restored by the parameterless DoReordering.
        /// </summary>
        private int m_StartIndex = -1;
        private bool isExistNewItem = false;

        /// <summary>
        /// Orders are reset to collection positions before the drag state is stored, so
        /// ReorderOthers starts from a gap-free 0..n−1 sequence. isValidChildCache decides whether
        /// measure passes during the drag may reuse sizes instead of measuring children.
        /// </summary>
        public void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem)
        {
            InitializeOrder();
            InitializeEmptyOrder();

            this.m_IsStartReordering = true;
            this.m_DragObject = dragObject;
            this.m_DragObjectIndex = startIndex;
            this.m_StartIndex = startIndex;
            this.m_ValidChildMeasuresCache = isValidChildCache;
            this.isExistNewItem = isExistNewItem;
        }

        public int DoReordering(Point adornerPos, Point mousePos, bool isDefaultStyle, MouseEventArgs e)
        {
            if (null == this.m_DragObject)
            {
                m_DragObjectIndex = -1;
                return m_DragObjectIndex;
            }

            // With the default style the strategy is also given the current slot, otherwise -1. A
            // result of -1 returns the start index and leaves all orders unchanged.
            int idx = m_LayoutStrategy.GetIndex(adornerPos, isDefaultStyle ? m_DragObjectIndex : -1, isDefaultStyle);
            if (idx == -1)
            {
                return m_StartIndex;
            }

            if (m_DragObjectIndex == idx)
                return m_DragObjectIndex;

            // Changing Order remeasures the parent (AffectsParentMeasure), and that pass's
            // ReorderOthers moves the other children out of the new slot.
            SetOrder(this.m_DragObject, idx);
            this.m_DragObjectIndex = idx;

            return m_DragObjectIndex;
        }

        /// <summary>
        /// Puts the dragged child back at its start slot; the remeasure this triggers renumbers the
        /// others around it, and the start slot is returned.
        /// </summary>
        public int DoReordering()
        {
            SetOrder(this.m_DragObject, m_StartIndex);
            return m_StartIndex;
        }

        /// <summary>
        /// Clears the drag state; the forced measure then runs InitializeEmptyOrder, so every order
        /// reverts to its collection position.
        /// </summary>
        public void StopReordering()
        {
            this.m_DragObject = null;
            m_DragObjectIndex = -1;
            this.m_IsStartReordering = false;
            this.m_StartIndex = -1;

            this.m_ValidChildMeasuresCache = false;
            this.isExistNewItem = false;
            InvalidateMeasure();
        }

        /// <summary>
        /// Resets orders to collection positions and drops the size array, so the next
        /// MeasureChildren allocates a new one.
        /// </summary>
        public void ResetReordering()
        {
            InitializeOrder();
            InitializeEmptyOrder();
            m_ChildMeasures = null;
        }

        /// <summary>
        /// Drops the size array but marks the cache valid, so a measure during a drag fills every
        /// entry from m_CacheChildMeasure without measuring, provided that size was captured
        /// earlier.
        /// </summary>
        public void ResetMeasureCache()
        {
            m_ChildMeasures = null;
            m_ValidChildMeasuresCache = true;
        }

        /// <summary>
        /// Setting the value pushes it to every nested virtualizing panel found under the children;
        /// the getter returns only the stored value.
        /// </summary>
        public bool IsStopMeasureChild
        {
            get { return m_IsStopMeasureChild; }
            set
            {
                m_IsStopMeasureChild = value;
                foreach (var child in this.Children)
                {
                    var visualChild = child as Visual;
                    if (visualChild != null)
                    {
                        var subPanel = this.GetChildPanel(visualChild);
                        if (subPanel != null)
                        {
                            subPanel.IsStopMeasureChild = m_IsStopMeasureChild;
                        }
                    }
                }
            }
        }


        private bool m_IsStopMeasureChild = false;

        public Orientation Orientation { get; set; }

        /// <summary>
        /// Each nested panel reinitialises its item size before this panel is invalidated, so the
        /// next pass measures with the reset sizes.
        /// </summary>
        public void InitItemSize()
        {
            foreach (var child in this.Children)
            {
                var visualChild = child as Visual;
                if (visualChild != null)
                {
                    var subPanel = this.GetChildPanel(visualChild);
                    if (subPanel != null)
                    {
                        subPanel.InitItemSize();
                    }
                }
            }

            InvalidateMeasure();
            InvalidateArrange();
        }

        /// <summary>
        /// index is a child position, not a thumbnail index. The answer comes from that child's
        /// nested panel for its item 0, and 1 is returned when the index is out of range or the
        /// nested panel is missing or empty.
        /// </summary>
        public int GetItemCountPerRow(int index, bool isMax)
        {
            if (index < 0 || index >= Children.Count)
                return 1;

            var visualChild = Children[index];
            if (visualChild != null)
            {
                var subPanel = this.GetChildPanel(visualChild);
                if (subPanel != null)
                {
                    if (subPanel.Children.Count > 0)
                        return subPanel.GetItemCountPerRow(0, isMax);
                }
            }

            return 1;
        }

        /// <summary>
        /// Combines the nested panels' visible ranges into global thumbnail indices by adding the
        /// item counts of earlier sections. Sections of 5 and 8 items, with first local 3 in the
        /// first and last local 2 in the second, give (3, 7). Returns (-1, -1) when nothing
        /// qualifies, and needs ScrollOwner to be an ancestor of the nested panels.
        /// </summary>
        public System.Collections.Generic.KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect)
        {
            int firstVisibleItemIndex = -1;
            int lastVisibleItemIndex = -1;

            bool isCalcIndex = false;
            int itemCountPerRow = 0;

            foreach (var child in this.Children)
            {
                var subPanel = GetChildPanel(child as Visual);

                if (subPanel != null)
                {
                    int subEndItemIndex = subPanel.GetItemCount();

                    if (subEndItemIndex > 0)
                    {
                        var subVisibleInfo = subPanel.GetVisibleThumbnailIndex(isIntersect);

                        Rect rc_subPanel = subPanel.TransformToAncestor(scrollOwner).TransformBounds(new Rect(new Point(0, 0), subPanel.RenderSize));

                        Rect rc_Panel = new Rect(new Point(0, 0), scrollOwner.RenderSize);
                        // Only sections whose bounds overlap the scroll viewer's rectangle
                        // contribute; the first one with a valid range fixes the first index, and
                        // each later one may move the last index.
                        if (rc_Panel.IntersectsWith(rc_subPanel))
                        {
                            if (!isCalcIndex)
                            {
                                if (subVisibleInfo.Key != -1 && subVisibleInfo.Key <= subEndItemIndex)
                                {
                                    firstVisibleItemIndex = itemCountPerRow + subVisibleInfo.Key;
                                    isCalcIndex = true;
                                }
                            }

                            if (isCalcIndex)
                            {
                                if (subVisibleInfo.Value != -1 && subVisibleInfo.Value <= subEndItemIndex)
                                    lastVisibleItemIndex = itemCountPerRow + subVisibleInfo.Value;
                            }
                        }

                        // Every non-empty section adds its count, visible or not, so later offsets
                        // stay global.
                        itemCountPerRow += subEndItemIndex;
                    }
                }
            }

            return new System.Collections.Generic.KeyValuePair<int, int>(firstVisibleItemIndex, lastVisibleItemIndex);
        }


        /// <summary>
        /// Turns a global thumbnail index into a rectangle by walking the sections in collection
        /// order and adding up the sizes of the sections before the matching one. When no section
        /// matches, the result is an origin rectangle of the common item size.
        /// </summary>
        public Rect GetItemRect(int index)
        {
            Size itemSize = GetItemSize();
            Rect rcItem = new Rect(0, 0, itemSize.Width, itemSize.Height);

            Size accumulationSize = new Size(0, 0);

            int idx = 0;

            foreach (var child in this.Children)
            {
                var uchild = child as UIElement;
                if (uchild != null)
                {
                    var subPanel = GetChildPanel(child as Visual);
                    if (subPanel != null)
                    {
                        Rect rc_subPanel = subPanel.TransformToAncestor(scrollOwner).TransformBounds(new Rect(new Point(0, 0), subPanel.RenderSize));

                        if (this.Orientation == Orientation.Vertical)
                        {
                            // The index belongs to this section when it lies between the section's
                            // first global index and that index plus EndItemIndex.
                            if ((index >= idx) && (index <= idx + subPanel.EndItemIndex))
                            {
                                // When the child is exactly as tall as its nested panel, the
                                // rectangle is placed at the section's top with the common item
                                // size.
                                if (uchild.RenderSize.Height == subPanel.RenderSize.Height)
                                {
                                    rcItem.Y = accumulationSize.Height;
                                }
                                else
                                {
                                    rcItem = subPanel.GetItemRect(index - idx);
                                    if (rcItem.Width == 0)
                                        rcItem.Width = itemSize.Width;

                                    if (rcItem.Height == 0)
                                        rcItem.Height = itemSize.Height;

                                    // Otherwise the nested panel's rectangle is shifted by the
                                    // earlier sections' heights plus the child's extra height over
                                    // its panel. An earlier section of 200, this child 230 tall
                                    // with a 200-tall panel, and local Y 120 give 120 + 200 + 30 =
                                    // 350.
                                    rcItem.Y += accumulationSize.Height + (uchild.RenderSize.Height - subPanel.RenderSize.Height);
                                }

                                // For the section's first item the extra height is subtracted
                                // again, so that rectangle starts at the section's top.
                                if (idx == index)
                                    rcItem.Y -= uchild.RenderSize.Height - subPanel.RenderSize.Height;
                            }
                            else
                            {
                                // Sections before the target add their full height; sections after
                                // it also add height, but rcItem is no longer changed.
                                accumulationSize.Height += uchild.RenderSize.Height;
                            }
                        }
                        else
                        {
                            // Horizontal layout follows the same rules along X, but has no
                            // shortcut for equal sizes.
                            if ((index >= idx) && (index <= idx + subPanel.EndItemIndex))
                            {
                                rcItem = subPanel.GetItemRect(index - idx);
                                if (rcItem.Width == 0)
                                    rcItem.Width = itemSize.Width;

                                if (rcItem.Height == 0)
                                    rcItem.Height = itemSize.Height;

                                rcItem.X += accumulationSize.Width + (uchild.RenderSize.Width - subPanel.RenderSize.Width);
                            }
                            else
                            {
                                accumulationSize.Width += uchild.RenderSize.Width;
                            }

                            if (idx == index)
                                rcItem.X -= uchild.RenderSize.Width - subPanel.RenderSize.Width;
                        }

                        // idx advances by the section's item count, so it holds the global index
                        // of the next section's first item.
                        idx += subPanel.GetItemCount();
                    }

                }


            }

            return rcItem;
        }

        /// <summary>
        /// Item size of the first nested panel that has children; (0, 0) when there is none.
        /// </summary>
        public Size GetItemSize()
        {
            foreach (var child in this.Children)
            {
                var subPanel = GetChildPanel(child as Visual);
                if (subPanel != null)
                {
                    if (subPanel.Children.Count > 0)
                    {
                        return subPanel.GetItemSize();
                    }
                }
            }

            return new Size(0, 0);
        }
        #endregion


        #region Private Members

        /// <summary>
        /// A child's slot in layout order, where -1 means unassigned. AffectsParentMeasure makes
        /// any change remeasure the panel, and that remeasure drives reordering.
        /// </summary>
        public static readonly DependencyProperty OrderProperty = DependencyProperty.RegisterAttached("Order",
                                                            typeof(int),
                                                            typeof(LanneliaThumbnailViewCtrlPanel),
                                                            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        /// <summary>
        /// Arranged rectangle, animated toward DesiredPosition, with NaN meaning never set.
        /// AffectsParentArrange makes each animation tick rearrange the panel.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached("Position",
                                                            typeof(Rect),
                                                            typeof(LanneliaThumbnailViewCtrlPanel),
                                                            new FrameworkPropertyMetadata(new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN),
                                                                                            FrameworkPropertyMetadataOptions.AffectsParentArrange));

        /// <summary>
        /// Target rectangle from the layout strategy; its change callback starts moving Position
        /// toward it.
        /// </summary>
        public static readonly DependencyProperty DesiredPositionProperty = DependencyProperty.RegisterAttached("DesiredPosition",
                                                            typeof(Rect),
                                                            typeof(LanneliaThumbnailViewCtrlPanel),
                                                            new FrameworkPropertyMetadata(new Rect(Double.NaN, Double.NaN, Double.NaN, Double.NaN),
                                                                                            OnDesiredPositionChanged));
        public bool IsStack
        {
            get { return (bool)GetValue(IsStackProperty); }
            set { SetValue(IsStackProperty, value); }
        }

        /// <summary>
        /// Changes are forwarded to the layout strategy through SetStackPanel; no measure or
        /// arrange flag is registered on this property.
        /// </summary>
        public static readonly DependencyProperty IsStackProperty =
            DependencyProperty.Register("IsStack", typeof(bool), typeof(LanneliaThumbnailViewCtrlPanel), new PropertyMetadata(false,OnIsStackChanged));

        private static void OnIsStackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as LanneliaThumbnailViewCtrlPanel;
            if (panel == null)
                return;

            var isStack = (bool)e.NewValue;
            panel.SetStackPanel(isStack);
        }

        /// <summary>
        /// Looks under a child with HslSearchControl.GetDescendantByType; returns null for a null
        /// child or when the result is not a LanneliaThumbnailViewCtrlVirtualizingPanel.
        /// </summary>
        private LanneliaThumbnailViewCtrlVirtualizingPanel GetChildPanel(Visual child)
        {
            if (child == null)
                return null;

            return HslSearchControl.GetDescendantByType(child, typeof(LanneliaThumbnailViewCtrlVirtualizingPanel)) as LanneliaThumbnailViewCtrlVirtualizingPanel;
        }

        /// <summary>
        /// Child bounds in this panel's coordinates. If the transform throws, the message is shown
        /// in a message box and an empty origin rectangle is returned.
        /// </summary>
        private Rect GetItemRect(UIElement child)
        {
            if (child == null)
                return new Rect(0, 0, 0, 0);

            Rect rc = new Rect(0, 0, 0, 0);
            try
            {
                rc = child.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return new Rect(0, 0, 0, 0);
            }

            return rc;
        }
        #region MeasureChildren

        /// <summary>
        /// Returns sizes in Order order. During a drag with a valid cache it may return the
        /// previous array as it is or fill every slot with one cached size; otherwise it measures
        /// all children.
        /// </summary>
        private Size[] MeasureChildren(Size constraint)
        {
            if (m_IsStartReordering)
            {
                // Reuse needs the array length to equal the child count, so adding or removing
                // children during a drag forces a fresh measure.
                if (m_ValidChildMeasuresCache && m_ChildMeasures != null && Children.Count == m_ChildMeasures.Length)
                {
                    return m_ChildMeasures;
                }
            }

            // The array is kept when its length fits and reallocated otherwise; its entries are
            // overwritten below either way.
            if ((m_ChildMeasures == null) || (Children.Count != m_ChildMeasures.Length))
            {
                m_ChildMeasures = new Size[Children.Count];
            }

            bool cacheChildMeasure = false;

            if (m_IsStartReordering)
            {
                // Treats all children as the same size: a cached 160×120 with 4 children gives
                // four 160×120 entries without any Measure call.
                if (m_ValidChildMeasuresCache && m_CacheChildMeasure.HasValue)
                {
                    for (int i = 0; i < Children.Count; i++)
                        m_ChildMeasures[i] = m_CacheChildMeasure.Value;

                    cacheChildMeasure = true;
                }
            }

            if (!cacheChildMeasure)
            {
                foreach (var ch in from UIElement ch in Children where ch != null select ch)
                {
                    // Children are measured in collection order, then their sizes are read in
                    // Order order, so entry i lines up with strategy index i.
                    ch.Measure(constraint);
                }

                int index = 0;
                foreach (var size in
                            from UIElement ch
                            in
                                from UIElement ch in Children
                                where ch != null
                                orderby GetOrder(ch)
                                select ch
                            select ch.DesiredSize)
                {
                    m_ChildMeasures[index++] = size;
                }

                // The cached size comes from the first child in collection order, not in Order
                // order; MeasureOverride only gets here with at least one child.
                var firstChild = (from UIElement ch
                                      in Children
                                  where ch != null
                                  select ch).First();

                if (firstChild != null)
                {
                    m_CacheChildMeasure = firstChild.DesiredSize;
                }
            }

            return m_ChildMeasures;
        }
        #endregion

        /// <summary>
        /// Renumbers every child except the dragged one as 0, 1, 2… in current Order order,
        /// skipping the number the dragged child holds. A0 B1 C2 D3 with B set to 3 sorts as A0 C2
        /// B3 D3 (ties keep collection order). A stays 0, C becomes 1, B is skipped and D becomes
        /// 2, giving A0 C1 D2 B3.
        /// </summary>
        private void ReorderOthers()
        {
            int order = GetOrder(m_DragObject);
            int nextIndex = 0;

            IEnumerable<UIElement> childs = from UIElement ch
                                            in Children
                                            orderby GetOrder(ch)
                                            select ch;

            foreach (var child in childs.Where(child => child != null))
            {
                // The skip is checked before the dragged-child test, so no other child is given
                // the held number, including when that number is 0.
                if (nextIndex == order)
                    nextIndex++;

                if (child == m_DragObject)
                {

                    continue;
                }

                var childOrder = GetOrder(child);
                // Only changed values are written, because each write remeasures the parent.
                if (nextIndex != childOrder)
                {
                    SetOrder(child, nextIndex);
                }

                nextIndex++;
            }
        }

        /// <summary>
        /// 	Initializes the reordering order, i.e. reset all child element orders to -1.
        /// </summary>
        private void InitializeOrder()
        {
            foreach (UIElement ch in Children)
            {
                SetOrder(ch, -1);
            }
        }

        /// <summary>
        /// 	Gives each child element its position in the collection as order.
        /// </summary>
        private void InitializeEmptyOrder()
        {
            int order = 0;

            foreach (UIElement ch in Children)
            {
                SetOrder(ch, order++);
            }
        }

        /// <summary>
        /// Desireds the position changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The e.</param>
        private static void OnDesiredPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Rect rc = (Rect)e.NewValue;
            AnimateToPosition(d, rc);
        }

        /// <summary>
        /// Animates to position.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="desiredPosition">The desired position.</param>
        private static void AnimateToPosition(DependencyObject d, Rect desiredPosition)
        {
            // Position is read as its effective value, so a move that begins mid-animation
            // continues from where the child currently is.
            Rect currentPosition = GetPosition(d);

            if (double.IsNaN(currentPosition.X))
            {
                // Set it immediately if there is no pervious position
                SetPosition(d, desiredPosition);
            }
            else
            {
                // Each move lasts 50 ms and decelerates over its second half (ratio 0.5); d must
                // be a UIElement for BeginAnimation.
                TimeSpan duration = TimeSpan.FromMilliseconds(50);
                var animation = new RectAnimation(currentPosition, desiredPosition, new Duration(duration))
                {
                    DecelerationRatio = 0.5
                };

                ((UIElement)d).BeginAnimation(PositionProperty, animation);
            }
        }

        private static int GetOrder(DependencyObject obj)
        {
            // Children never given an order read the default -1 and so sort before every assigned
            // slot.
            return (int)obj.GetValue(OrderProperty);
        }

        private static void SetOrder(DependencyObject obj, int value)
        {
            obj.SetValue(OrderProperty, value);
        }

        private static Rect GetDesiredPosition(DependencyObject obj)
        {
            return (Rect)obj.GetValue(DesiredPositionProperty);
        }

        private static void SetDesiredPosition(DependencyObject obj, Rect value)
        {
            obj.SetValue(DesiredPositionProperty, value);
        }

        private static Rect GetPosition(DependencyObject obj)
        {
            return (Rect)obj.GetValue(PositionProperty);
        }

        private static void SetPosition(DependencyObject obj, Rect value)
        {
            obj.SetValue(PositionProperty, value);
        }

        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        #region
        {
            // Viewport or extent size changes reset every nested panel's item size and redo
            // measure, arrange and rendering; offset-only changes redo measure and arrange, so
            // MeasureOverride passes each nested panel its new viewport slice.
            if ((e.ViewportWidthChange != 0) || (e.ViewportHeightChange != 0) || (e.ExtentWidthChange != 0) || (e.ExtentHeightChange != 0))
            {
                foreach (var child in this.Children)
                {
                    var visualChild = child as Visual;
                    if (visualChild != null)
                    {
                        var subPanel = this.GetChildPanel(visualChild);
                        if (subPanel != null)
                        {
                            subPanel.InitItemSize();
                        }
                    }
                }

                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }

            if ((e.VerticalChange != 0) || (e.HorizontalChange != 0))
            {
                InvalidateMeasure();
                InvalidateArrange();
            }
        }
        #endregion

        /// <summary>
        /// Sets whether the layout uses a stack arrangement.
        /// </summary>
        /// <param name="isStack">if set to <c>true</c> [is stack].</param>
        public void SetStackPanel(bool isStack)
        {
            if (this.m_LayoutStrategy != null)
            {
                m_LayoutStrategy.SetStackPanel(isStack);
            }
        }

        #region IDisposable Members

        private bool disposed = false;
        /// <summary>
        /// Set only through ScrollOwner; while it is null, MeasureOverride skips all viewport and
        /// scroll bar work.
        /// </summary>
        private ScrollViewer scrollOwner;

        #endregion
        #endregion

    }
}
