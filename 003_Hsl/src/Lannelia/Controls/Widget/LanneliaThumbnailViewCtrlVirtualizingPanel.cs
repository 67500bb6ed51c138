/*
 * Lays out thumbnail containers on top of LanneliaVirtualizingPanel and lets one dragged element
 * be reordered live. Each realized child carries an attached Order; outside a drag the children
 * are numbered consecutively from StartItemIndex, and during a drag ReorderOthers renumbers the
 * others around the dragged element's slot. While reordering, measure asks the layout strategy for
 * the rect of each order and stores it as DesiredPosition, whose change callback animates the
 * attached Position that arrange then uses. Callers run StartReordering, then DoReordering on each
 * move (or the parameterless overload to go back to the start slot), then StopReordering, which
 * clears the drag state and remeasures.
 */
using Hsl.Controls.Widget;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Lannelia.Controls.Widget
{
    internal class LanneliaThumbnailViewCtrlVirtualizingPanel : LanneliaVirtualizingPanel, IHslReorderPanel
    {
        /// <summary>
        /// Order is the logical slot of a child and remeasures the panel when set; Position is the
        /// animated rect used by arrange; DesiredPosition is the target rect. NaN rects mark a
        /// position that has not been set yet.
        /// </summary>
        public static readonly DependencyProperty OrderProperty = DependencyProperty.RegisterAttached("Order", typeof(int), typeof(LanneliaThumbnailViewCtrlVirtualizingPanel), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached("Position", typeof(Rect), typeof(LanneliaThumbnailViewCtrlVirtualizingPanel), new FrameworkPropertyMetadata(new Rect(double.NaN, double.NaN, double.NaN, double.NaN), FrameworkPropertyMetadataOptions.AffectsParentArrange));
        public static readonly DependencyProperty DesiredPositionProperty = DependencyProperty.RegisterAttached("DesiredPosition", typeof(Rect), typeof(LanneliaThumbnailViewCtrlVirtualizingPanel), new FrameworkPropertyMetadata(new Rect(double.NaN, double.NaN, double.NaN, double.NaN), OnDesiredPositionChanged));

        // Dependency Property
        public bool IsSection
        {
            get { return (bool)GetValue(IsSectionProperty); }
            set { SetValue(IsSectionProperty, value); }
        }

        /// <summary>
        /// True for a panel listing the items of one section group: GetItemCount reads the group's
        /// ItemCount and no scroll offset is applied to positions.
        /// </summary>
        public static readonly DependencyProperty IsSectionProperty =
            DependencyProperty.Register("IsSection", typeof(bool), typeof(LanneliaThumbnailViewCtrlVirtualizingPanel), new PropertyMetadata(false));

        /// <summary>
        /// m_DragObjectIndex is the dragged element's current slot and m_StartIndex its slot when
        /// the drag began; both are -1 outside a drag.
        /// </summary>
        private int m_DragObjectIndex = -1;
        private UIElement m_DragObject = null;
        private int m_StartIndex = -1;
        private readonly IHslThumbnailLayoutStrategy m_LayoutStrategy = new LanneliaThumbnailLayoutStrategy();
        private bool m_IsStartReordering = false;
        private bool m_ValidChildMeasuresCache = false;
        private Size[] m_ChildMeasures = null;
        /// <summary>
        /// Set for a drag during which a new item exists; DoReordering then keeps the dragged
        /// element out of the last slot.
        /// </summary>
        private bool isExistNewItem = false;

        protected override Size MeasureOverride(Size constraint)
        {
            if(this.Children.Count == 0)
            {
                return base.MeasureOverride(constraint);
            }

            // The base measure always runs first so realization and virtualization happen before
            // orders are assigned.
            Size measureResult = base.MeasureOverride(constraint);
            // 순서 정렬
            if(m_IsStartReordering)
            {
                ReorderOthers();
            }
            else
            {
                InitializeEmptyOrder();
            }

            if (m_IsStartReordering)
            {
                Size[] childMeasures = MeasureChildren(constraint);
                m_LayoutStrategy.Calculate(constraint, childMeasures);
                // Children with order -1 get no position; each other child's rect comes from the
                // strategy's result for its order.
                foreach (UIElement child in this.Children.OfType<UIElement>().OrderBy(GetOrder))
                {
                    int order = GetOrder(child);
                    if(order == -1)
                    {
                        continue;
                    }
                    var childPosition = m_LayoutStrategy.GetPosition(order);

                    // The strategy works in content coordinates, so rects are shifted by the
                    // scroll offsets into panel coordinates; DoReordering adds the same offsets
                    // back to the mouse point.
                    if (IsSection == false)
                        childPosition.Offset(-HorizontalOffset, -VerticalOffset);
                    SetDesiredPosition(child, childPosition);
                    order++;
                }
                // During a drag the panel's desired size is the strategy's result rather than the
                // base measure.
                return m_LayoutStrategy.ResultSize;
            }

            return measureResult;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.Children.Count == 0)
            {
                return base.ArrangeOverride(finalSize);
            }

            if (m_IsStartReordering)
            {
                foreach (UIElement child in this.Children.OfType<UIElement>().OrderBy(GetOrder))
                {
                    Rect childRect = GetPosition(child);

                    // Before the first animated update Position is still NaN, so the target
                    // DesiredPosition is used; a child with neither rect is left unarranged.
                    if (double.IsNaN(childRect.Top))
                    {
                        childRect = GetDesiredPosition(child);
                    }

                    if (double.IsNaN(childRect.Top) == false)
                        child.Arrange(childRect);
                }
                return finalSize;
            }

            return base.ArrangeOverride(finalSize);
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);

            switch(args.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        // A generator position with a nonzero offset lies after the realized item
                        // at Index, so it maps one child later; for Index 3 and Offset 1 the new
                        // container goes to index 4.
                        int insertIndex = args.Position.Offset == 0 ? args.Position.Index : args.Position.Index + 1;

                        if (insertIndex >= 0)
                        {
                            using (GetGenerator().StartAt(args.Position, GeneratorDirection.Forward, true))
                            {
                                bool newlyRealized;
                                UIElement element = GetGenerator().GenerateNext(out newlyRealized) as UIElement;
                                if (newlyRealized)
                                {
                                    // Appends when the index is past the current children,
                                    // otherwise inserts at it; the container is prepared only when
                                    // it was newly realized. Actions other than Add are left to
                                    // the base class.
                                    if (this.InternalChildren.Count <= insertIndex)
                                    {
                                        AddInternalChild(element);
                                    }
                                    else
                                    {
                                        InsertInternalChild(insertIndex, element);
                                    }

                                    GetGenerator().PrepareItemContainer(element);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the dragged container from being removed while a drag is in progress; with no drag
        /// or an index outside the children, removal is allowed.
        /// </summary>
        protected override bool IsAvaliableRemove(int index)
        {
            if(m_DragObject == null)
            {
                return true;
            }

            if (index < 0 || index >= InternalChildren.Count)
            {
                return true;
            }

            if (m_DragObject == InternalChildren[index])
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Forwards the stack layout choice to the strategy so its positions match the base panel's
        /// mode.
        /// </summary>
        protected override void SetStackPanel(bool isStack)
        {
            base.SetStackPanel(isStack);
            if(m_LayoutStrategy != null)
            {
                m_LayoutStrategy.SetStackPanel(isStack);
            }
        }

        public override int GetItemCount()
        {
            // 섹션 리스트일 경우
            if (IsSection == true)
            {
                var group = DataContext as CollectionViewGroup;
                if(group != null)
                {
                    return group.ItemCount;
                }
            }
            else
            {
                if (ItemsControl == null) return 0;
                if (ItemsControl.Items == null) return 0;

                return ItemsControl.Items.Count;
            }

            return 0;
        }

        /// <summary>
        /// Clearing and then renumbering leaves every realized child numbered consecutively from
        /// StartItemIndex before the drag begins.
        /// </summary>
        public void StartReordering(UIElement dragObject, int startIndex, bool isValidChildCache, bool isExistNewItem)
        {
            InitializeOrder();
            InitializeEmptyOrder();

            m_IsStartReordering = true;
            m_DragObject = dragObject;
            m_DragObjectIndex = startIndex;
            m_StartIndex = startIndex;
            m_ValidChildMeasuresCache = isValidChildCache;
            this.isExistNewItem = isExistNewItem;
        }

        /// <summary>
        /// Returns the slot the dragged element now occupies, or -1 when no drag is active.
        /// </summary>
        public int DoReordering(Point adornerPosition, Point mousePosition, bool isDefaultStyle, MouseEventArgs e)
        {
            if(m_DragObject == null)
            {
                m_DragObjectIndex = -1;
                return m_DragObjectIndex;
            }

            if (IsSection == false)
            {
                adornerPosition.X += HorizontalOffset;
                adornerPosition.Y += VerticalOffset;
            }
            else
            {
                // For a section panel, the adorner's Y is shifted by the difference between the
                // given mouse Y and the mouse Y relative to this panel.
                adornerPosition.Y -= mousePosition.Y - e.GetPosition(this).Y;
            }
            
            // The current drag index is passed to the strategy only in the default style;
            // otherwise -1 is passed.
            int index = m_LayoutStrategy.GetIndex(adornerPosition, (isDefaultStyle == true ? m_DragObjectIndex : -1), isDefaultStyle);
            if(index == -1)
            {
                // When the strategy finds no slot, the start index is returned but the dragged
                // element's order is left unchanged.
                return m_StartIndex;
            }

            //새로운 아이템이 생겼을 때
            if (isExistNewItem && index == GetItemCount() - 1 && IsSection == false)
            {
                index--;
            }

            if(m_DragObjectIndex == index)
            {
                return m_DragObjectIndex;
            }
            
            // Setting Order remeasures the panel through AffectsParentMeasure, and ReorderOthers
            // then shifts the others around the new slot.
            SetOrder(m_DragObject, index);
            m_DragObjectIndex = index;
            return m_DragObjectIndex;
        }

        /// <summary>
        /// Returns the dragged element to its starting slot, as when a drop is abandoned.
        /// </summary>
        public int DoReordering()
        {
            SetOrder(m_DragObject, m_StartIndex);
            m_DragObjectIndex = m_StartIndex;
            return m_StartIndex;
        }

        public void StopReordering()
        {
            m_DragObject = null;
            m_DragObjectIndex = -1;
            m_IsStartReordering = false;
            m_StartIndex = -1;
            m_ChildMeasures = null;
            m_ValidChildMeasuresCache = false;
            isExistNewItem = false;

            // Clearing m_IsStartReordering sends the next measure and arrange back to the base
            // layout and consecutive numbering.
            InvalidateMeasure();
        }

        public void ResetReordering()
        {
            InitializeOrder();
            InitializeEmptyOrder();
            m_ChildMeasures = null;
        }

        /// <summary>
        /// Marks the cache valid with no array, so the next MeasureChildren rebuilds it at ItemSize
        /// for every item without measuring any child, and later calls reuse it while the item
        /// count holds.
        /// </summary>
        public void ResetMeasureCache()
        {
            m_ChildMeasures = null;
            m_ValidChildMeasuresCache = true;
        }

        private static void OnDesiredPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Rect desiredPosition = (Rect)e.NewValue;
            AnimateToPosition(d, desiredPosition);
        }

        /// <summary>
        /// A child with no Position yet jumps straight to the target; otherwise Position animates
        /// over 50 ms, decelerating through the second half.
        /// </summary>
        private static void AnimateToPosition(DependencyObject d, Rect desiredPosition)
        {
            Rect position = GetPosition(d);
            if(double.IsNaN(position.X))
            {
                SetPosition(d, desiredPosition);
                return;
            }

            TimeSpan duration = TimeSpan.FromMilliseconds(50);
            RectAnimation animation = new RectAnimation(position, desiredPosition, new Duration(duration));
            animation.DecelerationRatio = 0.5;
            ((UIElement)d).BeginAnimation(PositionProperty, animation);
        }

        /// <summary>
        /// Returns one size per item, indexed by order; the cached array is reused only when marked
        /// valid and its length equals the current item count.
        /// </summary>
        private Size[] MeasureChildren(Size constraint)
        {
            if(m_IsStartReordering == false)
            {
                return null;
            }

            int itemCount = GetItemCount();

            if(m_ValidChildMeasuresCache == true && m_ChildMeasures != null && itemCount  == m_ChildMeasures.Length)
            {
                return m_ChildMeasures;
            }

            // 잘못된 배열 제거
            if((m_ChildMeasures == null) || (itemCount != m_ChildMeasures.Length))
            {
                m_ChildMeasures = new Size[itemCount];
            }

            // 성능 향상
            // 아이템 마다 Measure()를 호출하지 않고 지정 사이즈로 캐쉬한다.
            // Collection 갱신 시 ResetMeasureCache 처리를 권장한다.
            // Every item starts at the fixed size; without caching the realized children are then
            // measured over it.
            for(int i = 0; i < m_ChildMeasures.Length; ++i)
            {
                m_ChildMeasures[i] = this.ItemSize;
            }

            // Without a valid cache, realized children with an order inside the array are measured
            // and their desired size replaces the default at that order.
            if(m_ValidChildMeasuresCache == false)
            {
                foreach(UIElement child in Children)
                {
                    int childOrder = GetOrder(child);
                    if(childOrder < 0 || childOrder >= m_ChildMeasures.Length)
                    {
                        continue;
                    }

                    child.Measure(constraint);
                    m_ChildMeasures[childOrder] = child.DesiredSize;
                }
            }
            return m_ChildMeasures;
        }

        /// <summary>
        /// Numbers the non-dragged children consecutively while skipping the dragged element's
        /// order. Example: StartItemIndex 10, children A, B, D, C with D dragged at order 11 gives
        /// A 10, B 12, C 13. If the drag began before the realized range, numbering starts one
        /// lower, never below 0.
        /// </summary>
        private void ReorderOthers()
        {
            if(m_DragObject == null)
            {
                return;
            }

            int order = StartItemIndex;

            if (m_StartIndex < StartItemIndex)
            {
                order--;
            }


            if (order < 0)
            {
                order = 0;
            }

            int dragOrder = GetOrder(m_DragObject);

            foreach(UIElement child in Children)
            {
                if(order == dragOrder)
                {
                    order++;
                }

                if(child != m_DragObject)
                {
                    SetOrder(child, order);
                    order++;
                }
            }
        }

        /// <summary>
        /// Sets every child's order to -1, which measure and arrange treat as unplaced.
        /// </summary>
        private void InitializeOrder()
        {
            foreach(var child in Children)
            {
                SetOrder((UIElement)child, -1);
            }
        }

        /// <summary>
        /// Numbers the children in collection order starting at StartItemIndex, matching their item
        /// indices outside a drag.
        /// </summary>
        private void InitializeEmptyOrder()
        {
            int order = StartItemIndex;
            foreach(UIElement child in Children)
            {
                SetOrder(child, order++);
            }
        }

        private static int GetOrder(DependencyObject obj)
        {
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

        private bool disposed = false;
        /// <summary>
        /// The finalizer passes false, so only the base cleanup and the disposed flag run; the drag
        /// reference is cleared only on an explicit dispose.
        /// </summary>
        ~LanneliaThumbnailViewCtrlVirtualizingPanel()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposed == true)
            {
                return;
            }

            if(disposing == true)
            {
                m_DragObject = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }
    }
}
