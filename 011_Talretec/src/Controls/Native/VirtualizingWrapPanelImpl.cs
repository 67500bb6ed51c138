/*
 * Lays out the items of its owning ItemsControl as a grid of equal cells, filled left to right and
 * then top to bottom, and serves as its own IScrollInfo for a ScrollViewer. MeasureOverride finds
 * the cell size, either from ListImpl.ItemSize or by realizing and measuring one item, then picks
 * a column count and sets viewport and extent. ArrangeOverride realizes containers for the needed
 * index range through the recycling generator, trims those outside it in virtual mode, and places
 * each one with GetChildRect. Settings copied from a ListImpl owner in OnInitialized apply until
 * isInitSize is set by the first measure. The scroll methods clamp offsets against extent and
 * viewport and invalidate layout so the visible range is regenerated.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    public class VirtualizingWrapPanelImpl : VirtualizingPanel, IScrollInfo, IDisposable
    {
        ItemsControl itemsControl;
        IRecyclingItemContainerGenerator generator;

        Point offset = new Point(0, 0);
        Size viewport = new Size(0, 0);
        Size extent = new Size(0, 0);
        /// <summary>
        /// The cell size shared by every item. It stays zero until MeasureOverride gets it from
        /// GetLargestItemSize, and a zero in either dimension makes MeasureOverride fall back to
        /// the base panel.
        /// </summary>
        Size itemSize = new Size(0, 0);
        /// <summary>
        /// False before the first MeasureOverride and again after a Reset. While false, the owner's
        /// RowCount and ColCount override the counts derived from the viewport.
        /// </summary>
        bool isInitSize;
        public Size ItemSize
        {
            get { return itemSize; }
        }

        public bool FixColCount { get; set; }
        public int? ColCount { get; set; }
        public int? RowCount { get; set; }

        /// <summary>
        /// Rounds up so a partial last row counts: 10 items in 3 columns give ceiling(3.33) = 4
        /// rows. Zero columns give zero rows instead of a division by zero.
        /// </summary>
        static int CalcRowCount(int totalCount, int colCount)
        {
            if (colCount == 0)
                return 0;
            else
                return (int)Math.Ceiling(totalCount / (double)colCount);
        }

        /// <summary>
        /// With fixed columns, caps ColCount at the item count, so 5 items with ColCount 8 give 5.
        /// Otherwise divides the extent width by the largest item width, which calls
        /// GetLargestItemSize and may realize a container. It returns 0 when that size is empty or
        /// the extent is unbounded.
        /// </summary>
        public int CurrentColCount
        {
            get
            {
                if (FixColCount)
                    return Math.Min(itemsControl.Items.Count, ColCount.Value);

                var itemSize = GetLargestItemSize(itemsControl as ListImpl);
                if (itemSize.Width == 0 || itemSize.Height == 0)
                    return 0;

                if (double.IsNaN(extent.Width) || double.IsPositiveInfinity(extent.Width))
                    return 0;

                return CalcColCount(extent.Width, itemSize.Width);
            }
        }

        /// <summary>
        /// The ratio passes through CoordinateUtil.CalcExactDecimal and is then truncated to whole
        /// columns. A zero item width or an unbounded width yields 0.
        /// </summary>
        static int CalcColCount(double width, double itemWidth)
        {
            if (itemWidth == 0)
                return 0;

            if (double.IsNaN(width) || double.IsPositiveInfinity(width))
                return 0;

            return (int)CoordinateUtil.CalcExactDecimal(width / itemWidth);
        }

        ItemsAlignType ItemsAlign { get; set; }

        public bool IsDelayRender { get; set; }

        /// <summary>
        /// Serializes MeasureChildren and CleanUpChildren.
        /// </summary>
        object thisLock = new object();

        bool disposed;

        /// <summary>
        /// Raised once for each index that MeasureChildren walks, with the item index as the event
        /// source, whether or not that container was newly realized.
        /// </summary>
        public event RoutedEventHandler ItemGenerated;

        public VirtualizingWrapPanelImpl()
        {
            IsDelayRender = false;
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
        }

        // Protected implementation of Dispose pattern.
        void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // The handlers are unhooked first because they refer to itemsControl and
                // scrollOwner, which are cleared on the next lines.
                UnregisterEvent();
                this.itemsControl = null;
                this.generator = null;
                this.ColCount = null;
                this.RowCount = null;
                this.thisLock = null;
                this.scrollOwner = null;
            }
            this.disposed = true;
        }

        void UnregisterEvent()
        {
            if (scrollOwner != null)
                scrollOwner.ScrollChanged -= scrollOwner_ScrollChanged;
            if (itemsControl != null)
            {
                itemsControl.SizeChanged -= itemsControl_SizeChanged;
                itemsControl.Items.CurrentChanged -= Items_CurrentChanged;
            }
            ItemGenerated = null;
        }

        /// <summary>
        /// Realizes containers for the inclusive item range given as {start, end}, in order. Newly
        /// realized containers are inserted into InternalChildren at the slot matching their
        /// generator position, prepared, and measured at ItemSize.
        /// </summary>
        void MeasureChildren(object args)
        {
            lock (thisLock)
            {
                var startEndIndex = args as int[];
                var startIndex = startEndIndex[0];
                var endIndex = startEndIndex[1];

                if (this.itemsControl == null || this.itemsControl.Items.Count == 0)
                    return;

                GeneratorPosition startPos = GetGenerator().GeneratorPositionFromIndex(startIndex);

                // An offset of 0 means startIndex already has a realized container at
                // startPos.Index. Otherwise, the first new container goes right after the realized
                // child at startPos.Index. For example, position (2, 1) puts it at child index 3.
                int childIndex = (startPos.Offset == 0) ? startPos.Index : startPos.Index + 1;
                using (this.GetGenerator().StartAt(startPos, GeneratorDirection.Forward, true))
                {
                    for (int i = startIndex; i <= endIndex; i++, ++childIndex)
                    {
                        bool newlyRealized;

                        var child = this.GetGenerator().GenerateNext(out newlyRealized) as UIElement;
                        // Ends the whole walk as soon as the generator yields no UIElement.
                        if (child == null)
                            return;

                        if (newlyRealized)
                        {
                            // Appends when the slot lies past the end of the children list and
                            // inserts otherwise, which keeps the children in item order.
                            if (this.InternalChildren.Count <= childIndex)
                                this.AddInternalChild(child);
                            else
                                this.InsertInternalChild(childIndex, child);
                            this.GetGenerator().PrepareItemContainer(child);

                            // Measure method will cause this Element.Visibility be Visible eventually, if not currently.
                            child.Measure(this.ItemSize);
                        }

                        if (this.ItemGenerated != null)
                            this.ItemGenerated(this, new RoutedEventArgs(null, i));
                    }
                }
            }//lock
        }

        /// <summary>
        /// Walks the children from last to first, so removing one does not shift indexes still to
        /// be visited. Each child whose item index falls outside the inclusive range is removed
        /// from both the generator and InternalChildren.
        /// </summary>
        void CleanUpChildren(object args)
        {
            lock (thisLock)
            {
                var startEndIndex = args as int[];
                var startIndex = startEndIndex[0];
                var endIndex = startEndIndex[1];

                for (int i = this.InternalChildren.Count - 1; 0 <= i; i--)
                {
                    GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
                    int itemIndex = GetGenerator().IndexFromGeneratorPosition(childGeneratorPos);

                    // -1 means the generator maps no item to this child, so the child is kept.
                    if (itemIndex != -1)
                    {
                        // not available item, it's prepared adhocly.
                        if (itemIndex < startIndex || endIndex < itemIndex)
                        {
                            GetGenerator().Remove(childGeneratorPos, 1);
                            RemoveInternalChildRange(i, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an item index to its cell: row = index / colCount and column = index % colCount.
        /// Example: with 3 columns and a 100x40 cell, item 7 is in row 2, column 1, at X 100, Y 80
        /// when the offset is 0. An out-of-range index or a non-positive count returns Rect.Empty.
        /// </summary>
        Rect GetChildRect(int itemIndex, int rowCount, int colCount)
        {
            if (itemIndex < 0 || itemIndex > this.itemsControl.Items.Count - 1)
                return Rect.Empty;

            if (rowCount <= 0 || colCount <= 0)
                return Rect.Empty;

            Rect rect = new Rect(ItemSize);
            // A single fixed column stretches to the scroll viewer's viewport width, so
            // ScrollOwner must be set in that case.
            if (colCount == 1 && FixColCount)
                rect.Width = this.ScrollOwner.ViewportWidth;

            int row;
            int col;

            row = itemIndex / colCount;
            col = itemIndex % colCount;

            // Default packs cells from the left. Fill splits the viewport into colCount equal
            // slots and centres each cell in its slot; with a viewport of 400, 3 columns and width
            // 100, the slot is 133.3 and the first X is 16.7. Right shifts every cell by the
            // viewport width modulo the cell width. Any other value leaves X at 0.
            if (ItemsAlign == ItemsAlignType.Default)
                rect.X = rect.Width * col;

            else if (ItemsAlign == ItemsAlignType.Fill)
                rect.X = (viewport.Width / colCount) * col + ((viewport.Width / colCount) - rect.Width) / 2;

            else if (ItemsAlign == ItemsAlignType.Right)
                rect.X = rect.Width * col + viewport.Width % ItemSize.Width;

            // Subtracting the scroll offset places the children in viewport coordinates rather
            // than extent coordinates.
            rect.Y = rect.Height * row - offset.Y;

            return rect;
        }

        /// <summary>
        /// Before the first measure, a positive RowCount is returned. After that, it returns the
        /// number of whole cells that fit the viewport height, at least 1, or every item when the
        /// height is unbounded. The result is capped at the item count; for example, a viewport of
        /// 130 with cells of 40 gives 3.
        /// </summary>
        int GetItemCountPerColumn()
        {
            if (RowCount != null && RowCount > 0 && !isInitSize)
                return RowCount.Value;

            var count_y = 0;

            if (Double.IsInfinity(viewport.Height))
                count_y = this.itemsControl.Items.Count;

            else
                count_y = Math.Max(1, (int)Math.Floor(viewport.Height / ItemSize.Height));

            count_y = Math.Min(count_y, this.itemsControl.Items.Count);

            return count_y;
        }

        /// <summary>
        /// A positive ColCount wins before the first measure, and ColCount always wins with fixed
        /// columns. Otherwise it returns the whole cells across the viewport width, at least 1,
        /// capped at the item count.
        /// </summary>
        int GetItemCountPerRow()
        {
            if (!isInitSize && 0 < ColCount)
                return ColCount.Value;

            if (FixColCount)
                return ColCount.Value;

            var count_x = 0;

            if (viewport.Width == Double.PositiveInfinity)
                // WorkspacePanel의 경우, viewport.Width는 항상 infinity이다. 이 경우, itemsControl.Items.Count로 사이즈를 잡는다.
                count_x = this.itemsControl.Items.Count;

            else
                count_x = Math.Max(1, (int)(Math.Floor(CoordinateUtil.CalcExactDecimal(viewport.Width / ItemSize.Width))));

            count_x = Math.Min(count_x, this.itemsControl.Items.Count);

            return count_x;
        }

        /// <summary>
        /// Converts the vertical offset into whole rows: first = floor(offset / height) * perRow
        /// and last = ceiling((offset + viewport) / height) * perRow - 1. Both ends are then
        /// widened by preLoadCount and clamped to [0, count - 1]. Example: offset 85, viewport 130,
        /// cell 40, 3 per row, preload 5 and 50 items give 6..17, widened to 1..22.
        /// </summary>
        void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex, int preLoadCount)
        {
            int totalItemCount = this.itemsControl.Items.Count;

            int itemCountPerRow = this.GetItemCountPerRow();
            int itemCountPerColumn = this.GetItemCountPerColumn();

            firstVisibleItemIndex = ((int)Math.Floor(this.offset.Y / this.ItemSize.Height)) * itemCountPerRow;

            // An unbounded viewport height makes the row count infinite, so the range extends to
            // the last item.
            if (Double.IsInfinity(Math.Ceiling((this.offset.Y + this.viewport.Height) / this.ItemSize.Height)))
                lastVisibleItemIndex = totalItemCount - 1;
            else
                lastVisibleItemIndex = ((int)(Math.Ceiling((this.offset.Y + this.viewport.Height) / this.ItemSize.Height)) * itemCountPerRow) - 1;

            firstVisibleItemIndex -= preLoadCount;
            lastVisibleItemIndex += preLoadCount;

            firstVisibleItemIndex = firstVisibleItemIndex < 0 ? 0 : firstVisibleItemIndex;

            lastVisibleItemIndex = totalItemCount <= lastVisibleItemIndex ?
                totalItemCount - 1 : lastVisibleItemIndex;
        }

        /// <summary>
        /// Only a width change alters how many columns fit, so height changes are ignored.
        /// </summary>
        private void itemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
                this.InvalidateMeasure();
        }

        ScrollViewer scrollOwner;
        /// <summary>
        /// Resets offset.Y to 0, or to extent minus viewport, when the viewer reports an offset
        /// outside that range, and otherwise leaves it alone. Any change to the viewport or extent
        /// size triggers a full relayout.
        /// </summary>
        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalOffset < 0 || extent.Height <= viewport.Height)
                offset.Y = 0;
            else if (extent.Height <= e.VerticalOffset + viewport.Height)
                offset.Y = extent.Height - viewport.Height;

            if (e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0 || e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0)
            {
                this.InvalidateMeasure();
                this.InvalidateArrange();
                this.InvalidateVisual();
            }
        }

        private void Items_CurrentChanged(object sender, EventArgs e)
        {
            this.InvalidateMeasure();
        }

        /// <summary>
        /// When the ListImpl gives a nonzero ItemSize in both dimensions, the method returns it
        /// plus the style's template margin from application resources; with a margin of 4 on each
        /// side, 100x40 becomes 108x48. Otherwise it realizes one container and uses its desired
        /// size for any dimension ItemSize leaves at zero. It returns 0x0 when ItemSize is null and
        /// there are no items.
        /// </summary>
        public Size GetLargestItemSize(ListImpl listImpl)
        {
            if (listImpl == null)
                return new Size(0, 0);

            var requiredItemSize = listImpl.ItemSize;

            if (listImpl == null && requiredItemSize == null)
                return new Size(0, 0);

            if (requiredItemSize != null && requiredItemSize.Value.Width != 0 && requiredItemSize.Value.Height != 0)
            {
                var retVal = requiredItemSize.Value;
                var thick = new Thickness();

                // These resource keys must exist and hold Thickness values for these styles. Other
                // styles add no margin.
                if (listImpl.ListItemStyle == Widgets.ListItemStyle.CheckableText)
                    thick = (Thickness)Application.Current.Resources["_List.BottomTextTemplate.Margin"];

                else if (listImpl.ListItemStyle == Widgets.ListItemStyle.IconOnly)
                    thick = (Thickness)Application.Current.Resources["_List.IconOnlyTemplate.Margin"];

                if (requiredItemSize != null)
                {
                    retVal.Width += thick.Left + thick.Right;
                    retVal.Height += thick.Top + thick.Bottom;
                }

                return retVal;
            }
            else if (requiredItemSize == null)
            {
                if (listImpl.Items.Count == 0)
                    return new Size(0, 0);
            }

            int index = 0;
            int preferredMaxTextLength = 0;
            Data itemData = null;

            // For text styles, the item with the longest Caption is measured, and ties keep the
            // earliest index. Other styles measure item 0, and CheckableText is searched only when
            // the panel is not virtual.
            if (listImpl.ListItemStyle == Widgets.ListItemStyle.TextOnly 
                || (!IsVirtual && listImpl.ListItemStyle == Widgets.ListItemStyle.CheckableText)
                || listImpl.ListItemStyle == Widgets.ListItemStyle.IconText
                || listImpl.ListItemStyle == Widgets.ListItemStyle.CheckableTextOnly
                || listImpl.ListItemStyle == Widgets.ListItemStyle.Command)
            {
                for (int i = 0; i < listImpl.Items.Count; i++)
                {
                    itemData = listImpl.Items[i] as Data;

                    if (itemData != null && !string.IsNullOrEmpty(itemData.Caption) && preferredMaxTextLength < itemData.Caption.Length)
                    {
                        preferredMaxTextLength = itemData.Caption.Length;
                        index = i;
                    }
                }
            }
            GeneratorPosition startPos = GetGenerator().GeneratorPositionFromIndex(index);
            Size requireItemSize;
            using (this.GetGenerator().StartAt(startPos, GeneratorDirection.Forward, true))
            {
                bool newlyRealized;
                var child = this.GetGenerator().GenerateNext(out newlyRealized) as UIElement;

                // A newly realized container is added to InternalChildren and stays there, and
                // only in that case is the itemSize field written. A container that was already
                // realized contributes its existing DesiredSize.
                if (newlyRealized)
                {
                    this.AddInternalChild(child);
                    this.GetGenerator().PrepareItemContainer(child);

                    if (requiredItemSize != null)
                    {
                        var item = requiredItemSize.Value;

                        // A zero dimension in ItemSize is measured without a constraint, so the
                        // container reports its natural size along that axis.
                        child.Measure(new Size(
                            (item.Width != 0) ? item.Width : double.PositiveInfinity,
                            (item.Height != 0) ? item.Height : double.PositiveInfinity)
                        );

                        itemSize.Width = 0 == item.Width ? itemSize.Width = child.DesiredSize.Width : item.Width;
                        itemSize.Height = 0 == item.Height ? itemSize.Height = child.DesiredSize.Height : item.Height;
                    }

                    else
                    {
                        child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                        itemSize.Width = child.DesiredSize.Width;
                        itemSize.Height = child.DesiredSize.Height;
                    }
                }

                var width = (requiredItemSize != null && requiredItemSize.Value.Width != 0)
                        ? requiredItemSize.Value.Width : child.DesiredSize.Width;
                var height = (requiredItemSize != null && requiredItemSize.Value.Height != 0)
                        ? requiredItemSize.Value.Height : child.DesiredSize.Height;

                requireItemSize = new Size(width, height);
            }
            return requireItemSize;
        }

        /// <summary>
        /// Layout settings are copied only from a ListImpl owner. Other owners keep the default
        /// values: no fixed columns, null counts and the default enum alignment.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.itemsControl = ItemsControl.GetItemsOwner(this);
            if (this.itemsControl == null)
                return;

            if (this.itemsControl is ListImpl)
            {
                this.RowCount = (this.itemsControl as ListImpl).RowCount;
                this.ColCount = (this.itemsControl as ListImpl).ColCount;
                this.ItemsAlign = (this.itemsControl as ListImpl).ItemsAlign;
                this.FixColCount = (this.itemsControl as ListImpl).IsFixColCount;
            }

            // Both subscriptions are removed in Dispose through UnregisterEvent.
            this.itemsControl.SizeChanged += this.itemsControl_SizeChanged;
            this.itemsControl.Items.CurrentChanged += new EventHandler(Items_CurrentChanged);
        }

        /// <summary>
        /// A Reset clears isInitSize, so the owner's counts apply again until the next measure.
        /// Remove, Replace and Move drop the affected containers at the position the generator
        /// reports. Adds are not handled here; their containers come from the next MeasureChildren.
        /// </summary>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    isInitSize = false;
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
                case NotifyCollectionChangedAction.Move:
                    RemoveInternalChildRange(args.OldPosition.Index, args.ItemUICount);
                    break;
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // When DataTemplate is DataTrigger-Setter based,
            // it's not managed properly as normalized stretch
            if (ItemSize.Width == 0 || ItemSize.Height == 0)
                itemSize = GetLargestItemSize(itemsControl as ListImpl);

            // last condition has nothing to do with Default (GridView) and ListView. ColCount, RowCount is always > 1 on ListImpl.OnLoaded.
            // it's from wrap's default condition and itemSize is not determined.
            if (ItemSize.Width == 0 || ItemSize.Height == 0)
                return base.MeasureOverride(constraint);

            int newRowCount;
            int newColCount;
            // With fixed columns, the viewport width is forced to exactly those columns regardless
            // of the constraint; 3 columns of 100 give 300.
            if (FixColCount)
            {
                if (ColCount == null)
                    newColCount = 1;
                else
                    newColCount = ColCount.Value;
                newColCount = Math.Max(1, newColCount);
                this.viewport.Width = newColCount * itemSize.Width;
            }
            else
            {
                if (itemsControl == null || itemsControl.Items.Count == 0)
                    newColCount = 1;
                else
                {
                    // An unbounded width puts every item in one row. Otherwise it uses the whole
                    // cells that fit the constraint, at least 1; for example, a width of 350 with
                    // cells of 100 gives 3.
                    newColCount = constraint.Width ==
                    Double.PositiveInfinity ? itemsControl.Items.Count :
                    (int)Math.Floor(CoordinateUtil.CalcExactDecimal(constraint.Width / ItemSize.Width));
                    newColCount = Math.Max(1, newColCount);
                }

                this.viewport.Width = CoordinateUtil.CalcExactDecimal(constraint.Width);
            }

            this.viewport.Height = constraint.Height;
            // From here on, GetItemCountPerRow and GetItemCountPerColumn derive their counts from
            // the viewport rather than the owner's settings, except for fixed columns.
            isInitSize = true;

            // The extent is colCount cells wide and ceiling(count / colCount) cells tall. For
            // example, 10 items in 3 columns with cells 40 high give 4 rows, or 160.
            this.extent.Width = Decimal.ToDouble(new Decimal(newColCount * itemSize.Width));
            if (itemsControl == null || itemsControl.Items.Count == 0)
                this.extent.Height = ItemSize.Height;
            else
                this.extent.Height = Math.Ceiling(itemsControl.Items.Count / (double)newColCount) * ItemSize.Height;

            // Brings an offset that now lies past a shrunken extent back inside it; the setters
            // then clamp it against the viewport as well.
            if (extent.Width < offset.X)
                SetHorizontalOffset(extent.Width);
            if (extent.Height < offset.Y)
                SetVerticalOffset(extent.Height);

            // Y size is determined variously.
            // it can be calculated with viewport's Y for fitting items into 1 page, 
            // or extent's Y for maximum page that contains all items.
            // in any way, margin can be continue to all items.
            if (ScrollOwner != null)
                ScrollOwner.InvalidateScrollInfo();

            // The full extent, not the constraint, is reported as the desired size.
            return extent;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The viewport can only grow here, up to the arranged width.
            if (viewport.Width < finalSize.Width)
                viewport.Width = finalSize.Width;

            // Virtual mode realizes the visible rows plus 5 items on each side, or none extra with
            // IsDelayRender. It trims every other container and positions each child by its
            // generator item index.
            if (IsVirtual)
            {
                if (this.itemsControl == null || this.itemsControl.Items.Count == 0)
                    return finalSize;

                int firstVisibleItemIndex = -1;
                int lastVisibleItemIndex = -1;

                var preloadCount = IsDelayRender ? 0 : 5;

                GetVisibleRange(out firstVisibleItemIndex, out lastVisibleItemIndex, preloadCount);
                MeasureChildren(new int[] { firstVisibleItemIndex, lastVisibleItemIndex });
                CleanUpChildren(new int[] { firstVisibleItemIndex, lastVisibleItemIndex });

                int rowCount = GetItemCountPerColumn();
                int colCount = GetItemCountPerRow();
                for (int i = 0; i < this.InternalChildren.Count; i++)
                {
                    // Get the index of the current child item.
                    GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
                    int itemIndex = GetGenerator().IndexFromGeneratorPosition(childGeneratorPos);

                    // Position the child item in the layout.
                    this.InternalChildren[i].Arrange(GetChildRect(itemIndex, rowCount, colCount));
                }
            }
            else
            {
                // Non-virtual mode never removes containers. With IsDelayRender it realizes only
                // the visible range.
                if (IsDelayRender)
                {
                    int firstVisibleItemIndex = -1;
                    int lastVisibleItemIndex = -1;

                    GetVisibleRange(out firstVisibleItemIndex, out lastVisibleItemIndex, 0);
                    MeasureChildren(new int[] { firstVisibleItemIndex, lastVisibleItemIndex });
                }
                // in nonVirtual mode, generating children need not only viewport's items. because, some of Control's visibility be changed to hidden.
                else
                {
                    MeasureChildren(new int[] { 0, itemsControl.Items.Count - 1 });
                }

                int rowCount = GetItemCountPerColumn();
                int colCount = GetItemCountPerRow();
                if (IsDelayRender)
                {
                    for (int i = 0; i < this.InternalChildren.Count; i++)
                    {
                        // Get the index of the current child item.
                        GeneratorPosition childGeneratorPos = new GeneratorPosition(i, 0);
                        int itemIndex = GetGenerator().IndexFromGeneratorPosition(childGeneratorPos);

                        // Position the child item in the layout.
                        this.InternalChildren[i].Arrange(GetChildRect(itemIndex, rowCount, colCount));
                    }
                }
                else
                {
                    // Relies on the children being kept in item order, so the child index serves
                    // as the item index without a generator lookup.
                    for (int i = 0; i < this.InternalChildren.Count; i++)
                        this.InternalChildren[i].Arrange(GetChildRect(i, rowCount, colCount));
                }
            }

            return finalSize;
        }

        /// <summary>
        /// Animates the item's existing TranslateTransform to (x, y) over AnimationDuration, easing
        /// X with acceleration 0.2 and deceleration 0.8. The cast requires RenderTransform to be a
        /// TranslateTransform.
        /// </summary>
        void Animate(UIElement item, double x, double y)
        {
            // Animate to a new coordinate using transform.
            TranslateTransform tt = (TranslateTransform)item.RenderTransform;
            var animationX = new DoubleAnimation(x, this.AnimationDuration);
            animationX.AccelerationRatio = 0.2;
            animationX.DecelerationRatio = 0.8;
            var animationY = new DoubleAnimation(y, this.AnimationDuration);
            tt.BeginAnimation(TranslateTransform.XProperty, animationX);
            tt.BeginAnimation(TranslateTransform.YProperty, animationY);
        }

        /// <summary>
        /// Subscribes to ScrollChanged on each viewer assigned; Dispose unhooks the current viewer.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get { return this.scrollOwner; }
            set
            {
                scrollOwner = value;
                if (scrollOwner != null)
                    scrollOwner.ScrollChanged += scrollOwner_ScrollChanged;
            }
        }

        public bool CanHorizontallyScroll { get; set; }
        public bool CanVerticallyScroll { get; set; }

        public double HorizontalOffset
        {
            get { return this.offset.X; }
        }

        public double VerticalOffset
        {
            get { return this.offset.Y; }
        }

        public double ViewportHeight
        {
            get { return this.viewport.Height; }
        }

        public double ViewportWidth
        {
            get { return this.viewport.Width; }
        }

        public double ExtentHeight
        {
            get { return this.extent.Height; }
        }

        public double ExtentWidth
        {
            get { return this.extent.Width; }
        }

        /// <summary>
        /// A line step moves by one cell height or width, and the setter clamps the result.
        /// </summary>
        public void LineDown()
        {
            SetVerticalOffset(VerticalOffset + ItemSize.Height);
        }

        public void LineLeft()
        {
            SetHorizontalOffset(HorizontalOffset - ItemSize.Width);
        }

        public void LineRight()
        {
            SetHorizontalOffset(HorizontalOffset + ItemSize.Width);
        }

        public void LineUp()
        {
            SetVerticalOffset(VerticalOffset - ItemSize.Height);
        }

        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            return new Rect();
        }

        public void MouseWheelDown()
        {
            LineDown();
        }

        public void MouseWheelUp()
        {
            LineUp();
        }

        public void MouseWheelLeft()
        {
            LineLeft();
        }

        public void MouseWheelRight()
        {
            LineRight();
        }

        /// <summary>
        /// A page step moves by 80% of the viewport, so a viewport 500 high pages by 400.
        /// </summary>
        public void PageDown()
        {
            SetVerticalOffset(VerticalOffset + viewport.Height * 0.8);
        }

        public void PageUp()
        {
            SetVerticalOffset(VerticalOffset - viewport.Height * 0.8);
        }

        public void PageLeft()
        {
            SetHorizontalOffset(HorizontalOffset - viewport.Width * 0.8);
        }

        public void PageRight()
        {
            SetHorizontalOffset(HorizontalOffset + viewport.Width * 0.8);
        }

        /// <summary>
        /// Clamps the offset to [0, extent - viewport], using 0 for NaN, negative input or content
        /// that fits. For example, with an extent of 600 and a viewport of 400, a request of 350
        /// gives 200. Measure is invalidated only in virtual or delayed mode once all sizes are
        /// nonzero.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || extent.Width <= viewport.Width)
                offset = 0;
            else if (extent.Width <= offset + viewport.Width)
                offset = extent.Width - viewport.Width;

            this.offset.X = offset;

            if (ScrollOwner != null)
                ScrollOwner.InvalidateScrollInfo();

            if (viewport.Width != 0 && viewport.Height != 0 && extent.Width != 0 && extent.Height != 0 &&
                (IsVirtual || IsDelayRender))
            {
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Uses the same clamping as the horizontal setter. It also always invalidates arrange,
        /// because GetChildRect subtracts offset.Y from every child.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || extent.Height <= viewport.Height)
                offset = 0;
            else if (extent.Height <= offset + viewport.Height)
                offset = extent.Height - viewport.Height;

            this.offset.Y = offset;

            if (ScrollOwner != null)
                ScrollOwner.InvalidateScrollInfo();

            if (viewport.Width != 0 && viewport.Height != 0 && extent.Width != 0 && extent.Height != 0 &&
                (IsVirtual || IsDelayRender))
            {
                this.InvalidateMeasure();
            }

            this.InvalidateArrange();
        }

        /// <summary>
        /// Caches the generator on first use. Children is read first because a VirtualizingPanel's
        /// ItemContainerGenerator stays null until Children has been accessed.
        /// </summary>
        private IRecyclingItemContainerGenerator GetGenerator()
        {
            if (generator == null)
            {
                UIElementCollection children = Children;
                IItemContainerGenerator icg = ItemContainerGenerator;
                generator = icg as IRecyclingItemContainerGenerator;
            }

            return generator;
        }

        /// <summary>
        /// Defaults to true, which selects virtual mode in ArrangeOverride and lets offset changes
        /// trigger a new measure.
        /// </summary>
        public static readonly DependencyProperty IsVirtualProperty = DependencyProperty.Register(
            "IsVirtual", typeof(bool), typeof(VirtualizingWrapPanelImpl), new PropertyMetadata(true));

        public bool IsVirtual
        {
            get { return (bool)GetValue(IsVirtualProperty); }
            set { SetValue(IsVirtualProperty, value); }
        }

        public static readonly DependencyProperty AnimationDurationProperty = DependencyProperty.Register(
            "AnimationDuration", typeof(Duration), typeof(VirtualizingWrapPanelImpl), new PropertyMetadata(Duration.Automatic));

        public Duration AnimationDuration
        {
            get { return (Duration)GetValue(AnimationDurationProperty); }
            set { SetValue(AnimationDurationProperty, value); }
        }
    }
}
