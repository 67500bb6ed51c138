/*
 * A virtualizing panel for a thumbnail ItemsControl that places items in fixed-size cells, either
 * as a single stack or as a wrapping grid, and handles its own scrolling through IScrollInfo.
 * MeasureOverride works out the item size by measuring one realized container, then sets the
 * viewport and extent and adjusts the extent around an auto scrollbar. ArrangeOverride computes
 * the visible index range plus 25 preloaded items, realizes those containers through the recycling
 * generator, drops the others, and places each child at its cell shifted by the scroll offset.
 * Scroll offsets live in m_Offset, which the Set*Offset methods and the ScrollChanged handler
 * clamp to the extent. IsStopMeasureChild freezes offsets and takes a snapshot that a later
 * measure uses to rescale the offset. OnInitialized must run first to capture the owning
 * ItemsControl, and Dispose detaches the handlers.
 */
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

using System.Windows.Controls.Primitives;

namespace Lannelia.Controls.Widget
{
    using Lannelia.Controls.ViewModel;
    using System.Windows.Threading;

    /// <summary>
    /// 重写IScrollInfo的VirtualizingPanel类
    /// </summary>
    class LanneliaVirtualizingPanel : VirtualizingPanel, IScrollInfo, IHslThumbnailPanel, IDisposable
    {
        /// <summary>
        /// Size of every cell. A zero width or height makes the next MeasureOverride derive it
        /// again from a measured container. Setting it here does not invalidate layout.
        /// </summary>
        public Size ItemSize
        {
            get { return m_ItemSize; }
            set { m_ItemSize = value; }
        }

        /// <summary>
        /// 列数
        /// </summary>
        public int? ColCount { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int? RowCount { get; set; }

        /// <summary>
        /// 方向(添加、移动)
        /// </summary>
        public Orientation Orientation { get; set; }

        /// <summary>
        /// 可显示区域
        /// </summary>
        public Size UserViewport { get; set; }

        /// <summary>
        /// 偏移
        /// </summary>
        public Point UserOffset { get; set; }

        /// <summary>
        /// 控件
        /// </summary>
        protected ItemsControl ItemsControl { get { return m_ItemsControl; } }

        /// <summary>
        /// 起始缩略图序号
        /// </summary>
        public int StartItemIndex { get { return m_StartItemIndex; } }

        /// <summary>
        /// 结束缩略图序号
        /// </summary>
        public int EndItemIndex { get { return m_EndItemIndex; } }

        /// <summary>
        /// True (the default) gives one item per row when vertical, or one per column when
        /// horizontal, with the cell stretched across the viewport. False gives a wrapping grid.
        /// Each change runs SetStackPanel through OnIsStackChanged.
        /// </summary>
        public bool IsStack
        {
            get { return (bool)GetValue(IsStackProperty); }
            set { SetValue(IsStackProperty, value); }
        }

        public static readonly DependencyProperty IsStackProperty =
            DependencyProperty.Register(
                "IsStack",
                typeof(bool),
                typeof(LanneliaVirtualizingPanel), new PropertyMetadata(true, OnIsStackChanged));
        #region 变量

        #region 【_s_ 静态变量】

        #endregion

        #region 【_n_ 变量】

        #endregion

        /// <summary>
        /// 预加载数量
        /// </summary>
        private const int m_ExtraCount = 25;
        /// <summary>
        /// 数据
        /// </summary>
        private ItemsControl m_ItemsControl;
        /// <summary>
        /// 控件生成器
        /// </summary>
        private IRecyclingItemContainerGenerator m_Generator;

        /// <summary>
        /// 是否禁止更新子项
        /// </summary>
        private bool m_IsStopMeasureChild = false;
        /// <summary>
        /// Set when MeasureOverride has forced the extent to viewport + 1 to keep an auto scrollbar
        /// visible. The next pass that finds the bar hidden forces the extent once more and then
        /// clears the flag.
        /// </summary>
        private bool m_IsCorrect;
        /// <summary>
        /// 偏移
        /// </summary>
        private Point m_Offset = new Point(0, 0);
        /// <summary>
        /// 可显示区域
        /// </summary>
        private Size m_Viewport = new Size(0, 0);
        /// <summary>
        /// 拉伸区域
        /// </summary>
        private Size m_Extent = new Size(0, 0);
        /// <summary>
        /// 当前的子项的位置
        /// </summary>
        private int m_StartItemIndex = 0;
        /// <summary>
        /// 当前的子项的位置
        /// </summary>
        private int m_EndItemIndex = 0;
        /// <summary>
        /// 子项大小
        /// </summary>
        private Size m_ItemSize = new Size(0, 0);
        /// <summary>
        /// False until MeasureOverride finishes with a non-zero item size, and cleared again by a
        /// Reset in OnItemsChanged. While it is false, GetItemCountPerRow returns ColCount when
        /// that is positive, and GetItemCountPerColumn returns RowCount.
        /// </summary>
        private bool m_IsInitSize;
        #endregion

        #region 属性

        #region 【_s_ 静态属性】

        #endregion

        #region 【_n_ 属性】

        #endregion

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public LanneliaVirtualizingPanel()
        {
            // The user viewport and offset start at zero. GetVisibleRange and
            // GetVisibleRangeContained read them only when there is no ScrollOwner.
            Orientation = Orientation.Vertical;
            UserViewport = new Size(0, 0);
            UserOffset = new Point(0, 0);
        }

        /// <summary>
        /// Held by MeasureChildren and CleanUpChildren so that realizing and removing containers do
        /// not interleave.
        /// </summary>
        private object m_ThisLock = new object();

        #endregion

        #region IScrollInfo

        private ScrollViewer scrollOwner;
        /// <summary>
        /// The setter subscribes scrollOwner_ScrollChanged for each non-null value it gets.
        /// UnregisterEvent detaches it only from the owner held at that time.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get { return scrollOwner; }
            set
            {
                scrollOwner = value;
                if (scrollOwner != null)
                {
                    scrollOwner.ScrollChanged += scrollOwner_ScrollChanged;
                }
            }
        }

        /// <summary>
        /// These flags are only stored. No code in this class reads them.
        /// </summary>
        public bool CanHorizontallyScroll { get; set; }

        public bool CanVerticallyScroll { get; set; }

        /// <summary>
        /// Offsets come from m_Offset, and the viewport and extent from the sizes MeasureOverride
        /// computes.
        /// </summary>
        public double HorizontalOffset { get { return m_Offset.X; } }

        public double VerticalOffset { get { return m_Offset.Y; } }

        public double ViewportHeight { get { return m_Viewport.Height; } }

        public double ViewportWidth { get { return m_Viewport.Width; } }

        public double ExtentHeight { get { return m_Extent.Height; } }

        public double ExtentWidth { get { return m_Extent.Width; } }

        /// <summary>
        /// Scrolls by one item height. SetVerticalOffset clamps the result to the extent.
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

        /// <summary>
        /// Each wheel notch maps to one line step, so it moves by one item size.
        /// </summary>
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
        /// Moves by 80% of the viewport, so 20% of the previous view stays on screen. With a
        /// 500-pixel viewport, a page is 400 pixels.
        /// </summary>
        public void PageDown()
        {
            SetVerticalOffset(VerticalOffset + m_Viewport.Height * 0.8);
        }

        public void PageUp()
        {
            SetVerticalOffset(VerticalOffset - m_Viewport.Height * 0.8);
        }

        public void PageLeft()
        {
            SetHorizontalOffset(HorizontalOffset - m_Viewport.Width * 0.8);
        }

        public void PageRight()
        {
            SetHorizontalOffset(HorizontalOffset + m_Viewport.Width * 0.8);
        }

        /// <summary>
        /// The offset is clamped first. NaN, a negative value, or content that fits the viewport
        /// gives 0. A value past the end gives extent − viewport; for example, extent 1000,
        /// viewport 300 and a request of 900 give 700.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || m_Extent.Width <= m_Viewport.Width)
                offset = 0;
            else if (m_Extent.Width <= offset + m_Viewport.Width)
            {
                offset = m_Extent.Width - m_Viewport.Width;
            }

            // While measuring is frozen, the request is dropped completely and nothing is
            // invalidated.
            if (!m_IsStopMeasureChild)
                m_Offset.X = offset;
            else
                return;

            // The owner must read the new offset back, and the arrange pass must run again,
            // because ArrangeOverride recomputes which items are realized from m_Offset.
            if (ScrollOwner != null)
                ScrollOwner.InvalidateScrollInfo();

            InvalidateArrange();
        }

        /// <summary>
        /// Same clamping as the horizontal case. With extent 2000, viewport 600 and a request of
        /// 1700, the offset becomes 1400; a request of −10 becomes 0.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            if (double.IsNaN(offset) || offset < 0 || m_Extent.Height <= m_Viewport.Height)
                offset = 0;
            else if (m_Extent.Height <= offset + m_Viewport.Height)
            {
                offset = m_Extent.Height - m_Viewport.Height;
            }

            if (!m_IsStopMeasureChild)
                m_Offset.Y = offset;
            else
                return;

            if (ScrollOwner != null)
                ScrollOwner.InvalidateScrollInfo();

            InvalidateArrange();
        }
        #endregion

        #region 属性设置
        /// <summary>
        /// 是否禁止更新子项
        /// </summary>
        public bool IsStopMeasureChild
        {
            get
            {
                return m_IsStopMeasureChild;
            }
            // Turning the freeze on snapshots the current offset and item size for MeasureOverride
            // to rescale from. Turning it off queues an update that hands the current offset to an
            // animated scroll viewer.
            set
            {
                // Reset on every set, so isFirstStopMeasureChild is true only for a false-to-true
                // change and never for a repeated true.
                isFirstStopMeasureChild = false;
                if (value)
                {
                    if (!m_IsStopMeasureChild)
                    {
                        isFirstStopMeasureChild = true;
                    }
                    // MeasureOverride multiplies this offset by the ratio of the new item size to
                    // originItemSize.
                    originOffset = m_Offset;
                    originItemSize = ItemSize;
                }
                else
                {
                    if (ScrollOwner != null)
                    {
                        // Queued at Render priority, so it runs after this setter returns. By then
                        // m_IsStopMeasureChild is false and m_Offset holds the value from the
                        // latest measure.
                        ScrollOwner.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (ScrollOwner is LanneliaAnimationScrollViewer)
                            {
                                var animationScrollViewer = ScrollOwner as LanneliaAnimationScrollViewer;
                                bool isAni = animationScrollViewer.IsAnimate;
                                // IsAnimate is turned off while the target offset is set, then
                                // restored to its earlier value.
                                animationScrollViewer.IsAnimate = false;
                                if (Orientation == Orientation.Vertical)
                                {
                                    animationScrollViewer.TargetVerticalOffset = m_Offset.Y;
                                }
                                else
                                {
                                    animationScrollViewer.TargetHorizontalOffset = m_Offset.X;
                                }
                                animationScrollViewer.IsAnimate = isAni;
                            }
                        }), DispatcherPriority.Render, null);
                    }
                }
                m_IsStopMeasureChild = value;
            }
        }
        /// <summary>
        /// Offset and item size captured when the freeze is turned on, plus a flag marking the
        /// first measure after a false-to-true change.
        /// </summary>
        private Point originOffset;
        private Size originItemSize;
        private bool isFirstStopMeasureChild = false;

        /// <summary>
        /// 初始化子项大小
        /// </summary>
        public void InitItemSize()
        {
            // A zero size makes the next MeasureOverride measure a container again to get the cell
            // size.
            m_ItemSize = new Size(0, 0);

            InvalidateMeasure();
            InvalidateArrange();
            InvalidateVisual();
        }

        /// <summary>
        /// 获取每列个数
        /// </summary>
        /// <param name="index">当前绘制缩略图索引</param>
        /// <param name="isMax">true-最大数量 false-绘制结束后的数量</param>
        public int GetItemCountPerRow(int index, bool isMax)
        {
            // Before the first full measure, a positive ColCount is returned as is (a null
            // ColCount compares false). After that, columns = floor(viewport width / item width)
            // with a minimum of 1, or all items if the width is infinite. isMax returns that floor
            // without capping; otherwise the value is capped at the item count. Width 350 with
            // item width 100 gives 3, and only 2 items give min(3, 2) = 2.
            if (!m_IsInitSize && ColCount > 0)
            {
                return ColCount.Value;
            }

            int count = GetItemCount();
            int colCount = 0;
            // An infinite viewport width puts every item in one row.
            if (m_Viewport.Width == double.PositiveInfinity)
            {
                colCount = count;
            }
            else
            {
                colCount = Math.Max(1, (int)Math.Floor(m_Viewport.Width / ItemSize.Width));
            }

            if (isMax)
            {
                return Math.Max(1, (int)Math.Floor(m_Viewport.Width / ItemSize.Width));
            }
            else
            {
                return Math.Min(colCount, count);
            }
        }

        /// <summary>
        /// 获取显示区域内缩略图索引(默认为完全包含)
        /// </summary>
        /// <param name="isIntersect">true-相交</param>
        public KeyValuePair<int, int> GetVisibleThumbnailIndex(bool isIntersect)
        {
            // Both ends stay -1 when GetVisibleRangeContained finds nothing visible.
            int startIndex = -1;
            int endIndex = -1;

            GetVisibleRangeContained(out startIndex, out endIndex, isIntersect);

            return new KeyValuePair<int, int>(startIndex, endIndex);
        }

        /// <summary>
        /// 获取项目矩形区域
        /// </summary>
        /// <param name="index">项目序号</param>
        public Rect GetItemRect(int index)
        {
            // The position is in unscrolled content coordinates. Vertical fills rows left to
            // right: with item 100x80 and 3 per row, index 7 gives X = 100·1 = 100 and Y = 80·2 =
            // 160.
            Size itemSize = GetItemSize();
            Rect rect = new Rect(0, 0, itemSize.Width, itemSize.Height);

            if (Orientation == Orientation.Vertical)
            {
                int rowCount = GetItemCountPerRow(0, false);
                rect.X = itemSize.Width * (index % rowCount);
                rect.Y = itemSize.Height * (index / rowCount);
            }
            else
            {
                // Horizontal fills columns top to bottom. Item index / rows gives the column and
                // item index % rows gives the row.
                int colCount = GetItemCountPerColumn();
                rect.X = itemSize.Width * (index / colCount);
                rect.Y = itemSize.Height * (index % colCount);
            }

            return rect;
        }

        /// <summary>
        /// 获取项目大小
        /// </summary>
        public Size GetItemSize()
        {
            return ItemSize;
        }
        #endregion

        #region 控件更新相关接口
        /// <summary>
        /// CleanUpChildren passes the child position here, not the item index. Returning false
        /// keeps that container realized even outside the range.
        /// </summary>
        protected virtual bool IsAvaliableRemove(int index) {
            return true;
        }
        /// <summary>
        /// Stack mode sets both counts to 1. Grid mode leaves them unchanged.
        /// </summary>
        protected virtual void SetStackPanel(bool isStack)
        {
            if (isStack)
            {
                RowCount = 1;
                ColCount = 1;
            }
        }

        /// <summary>
        /// Returns zero when there is no owning ItemsControl or no Items collection.
        /// </summary>
        public virtual int GetItemCount()
        {
            if (m_ItemsControl == null)
                return 0;

            if (m_ItemsControl.Items == null)
                return 0;

            return m_ItemsControl.Items.Count;
        }

        /// <summary>
        /// 获取子项的矩形区域
        /// </summary>
        private Rect GetChildRect(int itemIndex, int rowCount, int colCount)
        {
            // Returns Rect.Empty for an item index outside the items or for non-positive counts,
            // and ArrangeOverride then skips that child.
            if (itemIndex < 0 || itemIndex > GetItemCount() - 1)
                return Rect.Empty;

            if (rowCount <= 0 || colCount <= 0)
                return Rect.Empty;

            Rect childRect = new Rect(ItemSize);

            if (IsStack)
            {
                if (Orientation == Orientation.Vertical)
                {
                    // A stack cell spans the viewport width. With a ScrollOwner the panel scrolls
                    // by shifting children, so the offset is subtracted: index 5, height 80 and
                    // offset 100 give Y = 300.
                    childRect.Width = ViewportWidth;
                    childRect.X = 0;
                    if (ScrollOwner == null)
                        childRect.Y = childRect.Height * itemIndex;
                    else
                        childRect.Y = childRect.Height * itemIndex - m_Offset.Y;
                }
                else
                {
                    childRect.Height = ViewportHeight;
                    if (ScrollOwner == null)
                        childRect.X = childRect.Width * itemIndex;
                    else
                        childRect.X = childRect.Width * itemIndex - m_Offset.X;
                    childRect.Y = 0;
                }
            }
            else
            {
                // In the grid, row = index / colCount and column = index % colCount. Index 7 with
                // colCount 3 gives row 2 and column 1. Only the vertical offset is applied in this
                // case.
                int rIndex = itemIndex / colCount;
                int cIndex = itemIndex % colCount;

                childRect.X = childRect.Width * cIndex;
                if (ScrollOwner == null)
                    childRect.Y = childRect.Height * rIndex;
                else
                    childRect.Y = childRect.Height * rIndex - m_Offset.Y;
            }

            return childRect;
        }

        /// <summary>
        /// 获取每行个数
        /// </summary>
        private int GetItemCountPerColumn()
        {
            // Before the first full measure this returns RowCount as given. After that, rows =
            // floor(viewport height / item height) with a minimum of 1, or all items for an
            // infinite height, capped at the item count.
            if (!m_IsInitSize)
            {
                return RowCount.Value;
            }
            int count = GetItemCount();
            int rowCount = 0;
            if (double.IsInfinity(m_Viewport.Height))
            {
                rowCount = count;
            }
            else
            {
                rowCount = Math.Max(1, (int)Math.Floor(m_Viewport.Height / ItemSize.Height));
            }
            return Math.Min(rowCount, count);
        }

        /// <summary>
        /// Finds the items whose rows overlap the viewport, then widens the range by preLoadCount
        /// on each side. Any shortfall below 0 is added to the end. Example: item height 100, 4 per
        /// row, offset 250, viewport 300: first = 2·4 = 8 and last = 6·4 − 1 = 23. With 25
        /// preloaded, first would be −17, so last = 23 + 25 + 17 = 65 and first = 0, and last is
        /// then capped at count − 1.
        /// </summary>
        private void GetVisibleRange(out int firstVisibleItemIndex, out int lastVisibleItemIndex, int preLoadCount)
        {
            int count = GetItemCount();
            int rowCount = GetItemCountPerRow(0, false);
            int colCount = GetItemCountPerColumn();

            if (Orientation == Orientation.Vertical)
            {
                double offset = m_Offset.Y;
                double viewport = m_Viewport.Height;

                // With no scroll owner, the externally set UserOffset and UserViewport are used,
                // and a negative offset counts as 0.
                if (ScrollOwner == null)
                {
                    offset = UserOffset.Y;
                    viewport = UserViewport.Height;

                    if (offset < 0)
                        offset = 0;
                }

                firstVisibleItemIndex = (int)Math.Floor(offset / ItemSize.Height) * rowCount;

                // The ratio is infinite for an infinite viewport or a zero item size, and then the
                // range runs to the last item.
                if (double.IsInfinity(Math.Ceiling((offset + viewport) / ItemSize.Height)))
                {
                    lastVisibleItemIndex = count - 1;
                }
                else
                {
                    lastVisibleItemIndex = (int)Math.Ceiling((offset + viewport) / ItemSize.Height) * rowCount - 1;
                }
            }
            else
            {
                double offset = m_Offset.X;
                double viewport = m_Viewport.Width;

                if (ScrollOwner == null)
                {
                    offset = UserOffset.X;
                    viewport = UserViewport.Width;

                    if (offset < 0)
                        offset = 0;
                }

                firstVisibleItemIndex = (int)Math.Floor(offset / ItemSize.Width) * colCount;

                if (double.IsInfinity(Math.Ceiling((offset + viewport) / ItemSize.Width)))
                {
                    lastVisibleItemIndex = count - 1;
                }
                else
                {
                    lastVisibleItemIndex = (int)Math.Ceiling((offset + viewport) / ItemSize.Width) * colCount - 1;
                }
            }

            // Kept before clamping so the amount lost below zero can be moved to the end of the
            // range.
            int minTemp = firstVisibleItemIndex - preLoadCount;

            firstVisibleItemIndex = firstVisibleItemIndex - preLoadCount;
            lastVisibleItemIndex = lastVisibleItemIndex + preLoadCount;

            if (minTemp < 0)
            {
                lastVisibleItemIndex = lastVisibleItemIndex - minTemp;
            }

            firstVisibleItemIndex = firstVisibleItemIndex < 0 ? 0 : firstVisibleItemIndex;
            lastVisibleItemIndex = count <= lastVisibleItemIndex ? count - 1 : lastVisibleItemIndex;

            //获取结束索引不正确时的处理（索引小于开始索引就保持不变）
            firstVisibleItemIndex = Math.Min(firstVisibleItemIndex, lastVisibleItemIndex);
        }

        /// <summary>
        /// Rounds the first row up and, unless isIntersect is set, the last row down, so only fully
        /// visible items are counted. Example: item height 100, 4 per row, offset 250, viewport
        /// 300: first = 3·4 = 12 and last = 5·4 − 1 = 19. With isIntersect, last = 6·4 − 1 = 23 and
        /// first steps back one item, to 11.
        /// </summary>
        private void GetVisibleRangeContained(out int firstVisibleItemIndex, out int lastVisibleItemIndex, bool isIntersect)
        {
            firstVisibleItemIndex = -1;
            lastVisibleItemIndex = -1;

            int count = GetItemCount();
            int rowCount = GetItemCountPerRow(0, false);
            int colCount = GetItemCountPerColumn();

            if (Orientation == Orientation.Vertical)
            {
                double offset = m_Offset.Y;
                double viewport = m_Viewport.Height;

                if (ScrollOwner == null)
                {
                    offset = UserOffset.Y;
                    viewport = UserViewport.Height;

                    if (offset < 0)
                        offset = 0;
                }

                firstVisibleItemIndex = (int)Math.Ceiling(offset / ItemSize.Height) * rowCount;
                // A zero item height makes the division NaN or infinite, so the start is forced to
                // 0.
                if (ItemSize.Height == 0)
                {
                    firstVisibleItemIndex = 0;
                }

                if (double.IsInfinity(Math.Ceiling((offset + viewport) / ItemSize.Height)))
                {
                    lastVisibleItemIndex = count - 1;
                }
                else
                {
                    if (isIntersect)
                        lastVisibleItemIndex = (int)Math.Ceiling((offset + viewport) / ItemSize.Height) * rowCount - 1;
                    else
                        lastVisibleItemIndex = (int)Math.Floor((offset + viewport) / ItemSize.Height) * rowCount - 1;
                }
            }
            else
            {
                double offset = m_Offset.X;
                double viewport = m_Viewport.Width;

                if (ScrollOwner == null)
                {
                    offset = UserOffset.X;
                    viewport = UserViewport.Width;

                    if (offset < 0)
                        offset = 0;
                }

                firstVisibleItemIndex = (int)Math.Ceiling(offset / ItemSize.Width) * colCount;
                if (ItemSize.Width == 0)
                {
                    firstVisibleItemIndex = 0;
                }

                if (double.IsInfinity(Math.Ceiling((offset + viewport) / ItemSize.Width)))
                {
                    lastVisibleItemIndex = count - 1;
                }
                else
                {
                    if (isIntersect)
                        lastVisibleItemIndex = (int)Math.Ceiling((offset + viewport) / ItemSize.Width) * colCount - 1;
                    else
                        lastVisibleItemIndex = (int)Math.Floor((offset + viewport) / ItemSize.Width) * colCount - 1;
                }
            }

            // Steps back by one item index, not by one row.
            if (isIntersect)
            {
                firstVisibleItemIndex = firstVisibleItemIndex - 1;
            }

            if (firstVisibleItemIndex < 0)
            {
                firstVisibleItemIndex = 0;
            }
            // A start past the items means nothing is visible, and -1 reports that.
            if (firstVisibleItemIndex >= count)
            {
                firstVisibleItemIndex = -1;
            }

            // A negative end (for example, floor gave row 0) becomes -1. Otherwise the end is
            // capped at the last item.
            if (lastVisibleItemIndex < 0)
            {
                lastVisibleItemIndex = -1;
            }
            else
            {
                lastVisibleItemIndex = count <= lastVisibleItemIndex ? count - 1 : lastVisibleItemIndex;
            }
        }

        /// <summary>
        /// 获取模板最大的大小
        /// </summary>
        protected Size GetLargestItemSize(Size constraint)
        {
            // Realizes the container at the current start index (or 0) and returns its desired
            // size under the given constraint. Only that one container is measured. A newly
            // realized container is added as a child and stays until CleanUpChildren removes it.
            if (m_ItemsControl == null)
                return new Size(0, 0);

            if (GetItemCount() == 0)
                return new Size(0, 0);

            int templateIndex = m_StartItemIndex;
            if (templateIndex < 0)
            {
                templateIndex = 0;
            }

            GeneratorPosition firstPosition = GetGenerator().GeneratorPositionFromIndex(templateIndex);

            bool newlyRealized;
            UIElement template;
            // With allowStartAtRealizedItem set to true, an already realized container is returned
            // instead of a new one.
            using (GetGenerator().StartAt(firstPosition, GeneratorDirection.Forward, true))
            {
                newlyRealized = false;
                template = GetGenerator().GenerateNext(out newlyRealized) as UIElement;
                if (newlyRealized)
                {
                    AddInternalChild(template);
                    GetGenerator().PrepareItemContainer(template);
                }
                template.Measure(constraint);
                return new Size(template.DesiredSize.Width, template.DesiredSize.Height);
            }
        }
        #endregion

        #region 数据更新处理

        /// <summary>
        /// Detaches the owner's SizeChanged and CurrentChanged handlers and the current scroll
        /// owner's ScrollChanged handler.
        /// </summary>
        private void UnregisterEvent()
        {
            if (m_ItemsControl != null)
            {
                m_ItemsControl.SizeChanged -= ItemsControl_SizeChanged;
                m_ItemsControl.Items.CurrentChanged -= ItemsControl_CurrentChanged;
            }

            if (scrollOwner != null)
            {
                scrollOwner.ScrollChanged -= scrollOwner_ScrollChanged;
            }
        }

        #region 事件处理

        /// <summary>
        /// 视图滚动更改
        /// </summary>
        private void scrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // m_Offset is changed here only when the reported offset is negative, the content
            // fits, or the offset runs past the end. Otherwise the value stored by the Set*Offset
            // methods stays.
            if (Orientation == Orientation.Vertical)
            {
                if (e.VerticalOffset < 0 || m_Extent.Height <= m_Viewport.Height)
                {
                    m_Offset.Y = 0;
                }
                else if (m_Extent.Height <= e.VerticalOffset + m_Viewport.Height)
                {
                    m_Offset.Y = m_Extent.Height - m_Viewport.Height;
                }
            }
            else
            {
                if (e.HorizontalOffset < 0 || m_Extent.Width <= m_Viewport.Width)
                {
                    m_Offset.X = 0;
                }
                else if (m_Extent.Width <= e.HorizontalOffset + m_Viewport.Width)
                {
                    m_Offset.X = m_Extent.Width - m_Viewport.Width;
                }
            }

            // Any change of viewport or extent zeroes the item size so that the next measure
            // derives it again at the new size.
            if (e.ViewportWidthChange != 0 || e.ViewportHeightChange != 0 || e.ExtentWidthChange != 0 || e.ExtentHeightChange != 0)
            {
                m_ItemSize = new Size(0, 0);

                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Only a width change triggers a new measure, since the width decides how many items fit
        /// per row.
        /// </summary>
        private void ItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                InvalidateMeasure();
            }
        }

        private void ItemsControl_CurrentChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #endregion

        #region 布局相关接口

        /// <summary>
        /// The generator is looked up once and cached until Dispose clears it.
        /// </summary>
        protected IRecyclingItemContainerGenerator GetGenerator()
        {
            if (m_Generator == null)
            {
                UIElementCollection children = Children;
                m_Generator = ItemContainerGenerator as IRecyclingItemContainerGenerator;
            }
            return m_Generator;
        }

        /// <summary>
        /// 初始化子项
        /// </summary>
        private void MeasureChildren(object args)
        {
            // Expects an int[] holding {min, max}. Realizes items from min to max in order and
            // inserts each new container at the matching child position, so InternalChildren stays
            // in item order. Each container is measured at ItemSize. Returns early with no items,
            // with both bounds -1, or when the generator returns null.
            lock (m_ThisLock)
            {
                int count = GetItemCount();
                if (m_ItemsControl == null || count == 0)
                    return;

                int[] indexArgs = args as int[];
                int minIndex = indexArgs[0];
                int maxIndex = indexArgs[1];
                if (minIndex == -1 && maxIndex == -1)
                    return;

                //首个显示的View容器的位置
                GeneratorPosition firstPosition = GetGenerator().GeneratorPositionFromIndex(minIndex);
                // Offset 0 means the item already has a container at child Index. Otherwise the
                // item follows that child, so it goes at Index + 1; position (2, 1) gives child 3.
                int childIndex = (firstPosition.Offset == 0) ? firstPosition.Index : firstPosition.Index + 1;

                if (childIndex < 0)
                    return;

                bool newlyRealized;
                using (GetGenerator().StartAt(firstPosition, GeneratorDirection.Forward, true))
                {
                    for (int templateIndex = minIndex; templateIndex <= maxIndex; templateIndex++)
                    {
                        newlyRealized = false;

                        UIElement template = GetGenerator().GenerateNext(out newlyRealized) as UIElement;
                        if (template == null)
                        {
                            return;
                        }

                        if (newlyRealized)
                        {
                            //生成item后就插入布局中
                            if (InternalChildren.Count <= childIndex)
                            {
                                AddInternalChild(template);
                            }
                            else
                            {
                                InsertInternalChild(childIndex, template);
                            }
                            GetGenerator().PrepareItemContainer(template);
                        }
                        else
                        {
                            // A container the generator already has but that is missing from
                            // InternalChildren is inserted again and prepared.
                            if (!InternalChildren.Contains(template))
                            {
                                InsertInternalChild(childIndex, template);
                                GetGenerator().PrepareItemContainer(template);
                            }
                        }

                        // Every container is measured at the cell size, whatever its own content.
                        Size childSize = new Size(ItemSize.Width, ItemSize.Height);
                        template.Measure(childSize);

                        childIndex = childIndex + 1;
                    }
                }
            }
        }

        /// <summary>
        /// 移除不显示的子项
        /// </summary>
        private void CleanUpChildren(object args)
        {
            // Walks the children from last to first, so a removal does not shift positions still
            // to be visited. Items outside [min, max] are removed from both the generator and the
            // children, unless IsAvaliableRemove refuses. Children with no item index (-1) are
            // removed from the children only.
            lock (m_ThisLock)
            {
                int[] indexArgs = args as int[];
                int minIndex = indexArgs[0];
                int maxIndex = indexArgs[1];

                for (int i = this.InternalChildren.Count - 1; i >= 0; i--)
                {
                    GeneratorPosition pos = new GeneratorPosition(i, 0);
                    int templateIndex = GetGenerator().IndexFromGeneratorPosition(pos);

                    if (templateIndex != -1 && (templateIndex < minIndex || maxIndex < templateIndex))
                    {
                        if (!IsAvaliableRemove(i))
                        {
                            continue;
                        }

                        // The generator entry and the visual child are removed together so that
                        // generator positions keep matching child indexes.
                        GetGenerator().Remove(pos, 1);
                        RemoveInternalChildRange(i, 1);
                    }
                    else if (templateIndex == -1)
                    {
                        RemoveInternalChildRange(i, 1);
                    }
                }
            }
        }
        #endregion

        #region WPF界面处理

        /// <summary>
        /// Captures the items owner. Only a LanneliaThumbnailViewCtrl owner sets IsStack from its
        /// item style, sets both counts to 1 and subscribes the size and current-item events. For
        /// any other owner m_ItemsControl is set, but RowCount and ColCount stay null.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            m_ItemsControl = ItemsControl.GetItemsOwner(this);
            if (m_ItemsControl == null)
                return;

            LanneliaThumbnailViewCtrl thumbnailCtrl = m_ItemsControl as LanneliaThumbnailViewCtrl;
            if (thumbnailCtrl == null)
                return;

            // The Wrap style selects the grid; any other style selects stack mode. The change runs
            // SetStackPanel, and the counts are set to 1 right after in either case.
            if (thumbnailCtrl.ThumbnailItemStyle == LanneliaThumbnailViewCtrl.ItemStyle.Wrap)
                IsStack = false;
            else
                IsStack = true;

            RowCount = 1;
            ColCount = 1;

            //注册事件
            m_ItemsControl.SizeChanged += ItemsControl_SizeChanged;
            m_ItemsControl.Items.CurrentChanged += ItemsControl_CurrentChanged;
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            // Add does nothing here, because the next arrange realizes new items from the visible
            // range. Move removes the old child range and realizes one container at the new
            // position. Reset clears m_IsInitSize so that the counts fall back to RowCount and
            // ColCount until the next measure.
            switch (args.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    { }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    {
                        // OldPosition.Index is a child index, so the moved containers are removed
                        // from InternalChildren directly.
                        RemoveInternalChildRange(args.OldPosition.Index, args.ItemUICount);

                        // Same rule as in MeasureChildren: a non-zero offset places the container
                        // just after child Index.
                        int childIndex = (args.Position.Offset == 0) ? args.Position.Index : args.Position.Index + 1;
                        if (childIndex >= 0)
                        {
                            using (GetGenerator().StartAt(args.Position, GeneratorDirection.Forward, true))
                            {
                                bool newlyRealized = false;

                                UIElement template = GetGenerator().GenerateNext(out newlyRealized) as UIElement;
                                if (newlyRealized)
                                {
                                    //生成item后就插入布局中
                                    if (InternalChildren.Count <= childIndex)
                                    {
                                        AddInternalChild(template);
                                    }
                                    else
                                    {
                                        InsertInternalChild(childIndex, template);
                                    }
                                    GetGenerator().PrepareItemContainer(template);
                                }
                            }
                        }
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    {
                        // If the only child holds an item whose IsNew is set, just that child is
                        // removed and the reported range is ignored.
                        if (Children.Count == 1)
                        {
                            LanneliaThumbnailListBoxItem listboxItem = Children[0] as LanneliaThumbnailListBoxItem;
                            if (listboxItem != null)
                            {
                                HslThumbnailViewCtrlItem item = listboxItem.Content as HslThumbnailViewCtrlItem;
                                if (item != null && item.IsNew)
                                {
                                    RemoveInternalChildRange(0, 1);
                                    break;
                                }
                            }
                        }
                        // Removes the containers of the removed or replaced items at the reported
                        // child position.
                        RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    {
                        m_IsInitSize = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// 计算子级希望占用的大小，根据子级期望的大小来计算出自己的大小（测量阶段）
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // Without an owner, the base panel's measure is used.
            if (m_ItemsControl == null)
                return base.MeasureOverride(constraint);

            // The first measure after the freeze is turned on returns the base result, without
            // touching the extent or offset, and clears the flag.
            if (m_IsStopMeasureChild && isFirstStopMeasureChild)
            {
                isFirstStopMeasureChild = false;
                return base.MeasureOverride(constraint);
            }

            //初始化大小
            if (ItemSize.Width == 0 || ItemSize.Height == 0)
            {
                // The cell size comes from measuring one container under the incoming constraint.
                m_ItemSize = GetLargestItemSize(constraint);
            }

            //初始化大小
            if (ItemSize.Width == 0 || ItemSize.Height == 0)
                return base.MeasureOverride(constraint);

            int count = GetItemCount();
            int rowCount = 1;
            // In grid mode, items per row = floor(constraint width / item width) with a minimum of
            // 1, or all items for an infinite width. A width of 350 with 100-wide items gives 3.
            // Stack mode keeps 1.
            if (!IsStack)
            {
                int colCount = constraint.Width == double.PositiveInfinity ? count : (int)Math.Floor(constraint.Width / ItemSize.Width);
                rowCount = colCount;
                rowCount = Math.Max(1, rowCount);
            }

            // An infinite constraint falls back to the user viewport on that axis.
            if (double.IsInfinity(constraint.Width))
            {
                m_Viewport.Width = UserViewport.Width;
            }
            else
            {
                m_Viewport.Width = constraint.Width;
            }

            if (double.IsInfinity(constraint.Height))
            {
                m_Viewport.Height = UserViewport.Height;
            }
            else
            {
                m_Viewport.Height = constraint.Height;
            }

            // Vertical: extent width = items per row × item width, and extent height = ceil(count
            // / per row) × item height. 10 items, 3 per row and height 80 give 4 rows, so 320.
            if (Orientation == Orientation.Vertical)
            {
                m_Extent.Width = rowCount * ItemSize.Width;
                m_Extent.Height = Math.Ceiling((double)count / (double)rowCount) * ItemSize.Height;
            }
            else
            {
                m_Extent.Width = Math.Ceiling((double)count / (double)rowCount) * ItemSize.Width;
                m_Extent.Height = rowCount * ItemSize.Height;
            }

            // With an auto vertical bar that is showing while the content now fits, the item is
            // measured again at the width the panel would have without the bar. If the content
            // would overflow at that size, the extent is set to viewport + 1. This keeps the bar
            // visible instead of letting it hide only to be needed again at the wider size.
            if (ScrollOwner != null)
            {
                if (ScrollOwner.VerticalScrollBarVisibility == ScrollBarVisibility.Auto)
                {
                    if (ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        if (m_Viewport.Height >= m_Extent.Height)
                        {
                            // The width defaults to the system scrollbar width. An animated
                            // viewer's own bar uses its actual width plus its left and right
                            // margins.
                            double scrollBarWidth = SystemParameters.ScrollWidth;
                            LanneliaAnimationScrollViewer hScrollOwner = ScrollOwner as LanneliaAnimationScrollViewer;
                            if (hScrollOwner != null && hScrollOwner.AniVerticalScrollBar != null)
                            {
                                scrollBarWidth = hScrollOwner.AniVerticalScrollBar.ActualWidth + hScrollOwner.AniVerticalScrollBar.Margin.Left + hScrollOwner.AniVerticalScrollBar.Margin.Right;
                            }

                            Size newConstraint = constraint;
                            newConstraint.Width = newConstraint.Width + scrollBarWidth;
                            Size newItemSize = GetLargestItemSize(newConstraint);

                            if (Math.Ceiling((double)count / (double)rowCount) * newItemSize.Height > m_Viewport.Height)
                            {
                                m_Extent.Height = m_Viewport.Height + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    else
                    {
                        // Once the bar is hidden after a correction, the extent is forced to
                        // viewport + 1 one more time and the flag is cleared.
                        if (m_IsCorrect)
                        {
                            m_Extent.Height = m_Viewport.Height + 1;
                            m_IsCorrect = false;
                        }
                    }
                }
                else if (ScrollOwner.HorizontalScrollBarVisibility == ScrollBarVisibility.Auto)
                {
                    if (ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        if (m_Viewport.Width >= m_Extent.Width)
                        {
                            // Mirror of the vertical case, on the horizontal axis: the scrollbar
                            // height is added to the constraint height and the overflow is checked
                            // against the viewport width.
                            double scrollBarWidth = SystemParameters.ScrollHeight;
                            LanneliaAnimationScrollViewer hScrollOwner = ScrollOwner as LanneliaAnimationScrollViewer;
                            if (hScrollOwner != null && hScrollOwner.AniHorizontalScrollBar != null)
                            {
                                scrollBarWidth = hScrollOwner.AniHorizontalScrollBar.ActualHeight + hScrollOwner.AniHorizontalScrollBar.Margin.Top + hScrollOwner.AniHorizontalScrollBar.Margin.Bottom;
                            }

                            Size newConstraint = constraint;
                            newConstraint.Height = newConstraint.Height + scrollBarWidth;
                            Size newItemSize = GetLargestItemSize(newConstraint);

                            if (Math.Ceiling((double)count / (double)rowCount) * newItemSize.Width > m_Viewport.Width)
                            {
                                m_Extent.Width = m_Viewport.Width + 1;
                                m_IsCorrect = true;
                            }
                        }
                    }
                    else
                    {
                        if (m_IsCorrect)
                        {
                            m_Extent.Width = m_Viewport.Width + 1;
                            m_IsCorrect = false;
                        }
                    }
                }
            }

            // From here on, GetItemCountPerRow and GetItemCountPerColumn compute counts from the
            // viewport instead of returning ColCount and RowCount.
            m_IsInitSize = true;

            Size childSize = new Size(ItemSize.Width, ItemSize.Height);
            // Every existing child is measured at the cell size again, so the children follow a
            // change of ItemSize.
            foreach (UIElement element in InternalChildren)
            {
                element.Measure(childSize);
            }

            // When the extent shrinks below the offset, the offset is pulled back.
            // SetHorizontalOffset clamps it further to extent − viewport, but does nothing while
            // measuring is frozen.
            if (m_Extent.Width < m_Offset.X)
            {
                SetHorizontalOffset(m_Extent.Width);
            }

            if (m_Extent.Height < m_Offset.Y)
            {
                SetVerticalOffset(m_Extent.Height);
            }

            // While frozen, the saved offset is scaled by new item size / saved item size so the
            // same items stay in view after a resize. Saved offset 400 with item height going from
            // 100 to 50 gives 200. The result is then clamped to the extent and passed to the
            // animated viewer's target.
            if (m_IsStopMeasureChild)
            {
                if (isFirstStopMeasureChild)
                {
                    isFirstStopMeasureChild = false;
                }
                else
                {
                    if (ScrollOwner != null && ScrollOwner is LanneliaAnimationScrollViewer)
                    {
                        var animationScrollViewer = ScrollOwner as LanneliaAnimationScrollViewer;

                        if (Orientation == Orientation.Vertical)
                        {
                            // A zero saved height makes the ratio 0, which moves the offset to the
                            // start.
                            double heightRatio = originItemSize.Height == 0 ? 0 : ItemSize.Height / originItemSize.Height;
                            m_Offset.Y = originOffset.Y * heightRatio;

                            if (m_Extent.Height < m_Viewport.Height)
                            {
                                m_Offset.Y = 0;
                            }
                            else if (m_Extent.Height < m_Offset.Y)
                            {
                                m_Offset.Y = m_Extent.Height;
                            }
                            else if (m_Extent.Height - m_Offset.Y < m_Viewport.Height)
                            {
                                m_Offset.Y = m_Extent.Height - m_Viewport.Height;
                            }

                            animationScrollViewer.TargetVerticalOffset = m_Offset.Y;
                        }
                        else
                        {
                            double widthRatio = originItemSize.Width == 0 ? 0 : ItemSize.Width / originItemSize.Width;
                            m_Offset.X = originOffset.X * widthRatio;

                            if (m_Extent.Width < m_Viewport.Width)
                            {
                                m_Offset.X = 0;
                            }
                            else if (m_Extent.Width < m_Offset.X)
                            {
                                m_Offset.X = m_Extent.Width;
                            }
                            else if (m_Extent.Width - m_Offset.X < m_Viewport.Width)
                            {
                                m_Offset.X = m_Extent.Width - m_Viewport.Width;
                            }

                            animationScrollViewer.TargetHorizontalOffset = m_Offset.X;
                        }
                    }
                }
            }

            // The owner re-reads the new extent, viewport and offset.
            if (ScrollOwner != null)
                ScrollOwner.InvalidateScrollInfo();

            // The panel asks for its full extent as its desired size.
            return m_Extent;
        }

        /// <summary>
        /// 给子级设置正确的大小，确定子级的Size属性（布局阶段）
        /// 布局阶段的基本流程是，声明一个虚拟矩形，交给子级用作布局使用。
        /// 子级按照xaml申明逐个按顺序来布局。每次申明会调用Arrange方法，对子级按照虚拟矩形刷新布局。
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Without an owner or items, nothing is realized or arranged.
            if (m_ItemsControl == null)
            {
                return finalSize;
            }

            if (GetItemCount() == 0)
            {
                return finalSize;
            }

            //重算列表显示内容
            if (ViewportWidth > 0 && ViewportHeight > 0)
            {
                // The range, widened by m_ExtraCount, is kept in m_StartItemIndex and
                // m_EndItemIndex. Containers inside it are realized before the ones outside it are
                // removed.
                int minIndex = -1;
                int maxIndex = -1;
                GetVisibleRange(out minIndex, out maxIndex, m_ExtraCount);
                m_StartItemIndex = minIndex;
                m_EndItemIndex = maxIndex;
                if (m_StartItemIndex >= 0 && m_EndItemIndex >= 0)
                {
                    MeasureChildren(new int[] { minIndex, maxIndex });
                    CleanUpChildren(new int[] { minIndex, maxIndex });
                }
            }

            // Each child's item index is looked up from its child position to find its cell.
            int colCount = GetItemCountPerColumn();
            int rowCount = GetItemCountPerRow(0, false);
            for (int i = 0; i < this.InternalChildren.Count; i++)
            {
                int templateIndex = GetGenerator().IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                Rect childRect = GetChildRect(templateIndex, colCount, rowCount);
                if (childRect != Rect.Empty)
                {
                    // The child is arranged at its own desired size, which replaces the cell size
                    // GetChildRect computed, including the viewport-wide stack cell.
                    childRect.Width = this.InternalChildren[i].DesiredSize.Width;
                    childRect.Height = this.InternalChildren[i].DesiredSize.Height;

                    this.InternalChildren[i].Arrange(childRect);
                }
            }

            return finalSize;
        }

        /// <summary>
        /// Forwards the new IsStack value to the instance's SetStackPanel override.
        /// </summary>
        private static void OnIsStackChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaVirtualizingPanel target = d as LanneliaVirtualizingPanel;
            if (target == null)
                return;
            bool isStack = (bool)e.NewValue;
            target.SetStackPanel(isStack);
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Only the managed cleanup path exists, and it runs at most once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls return at once. Cleanup detaches the handlers,
        /// drops the owner, clears all generated containers and releases the scroll owner.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();

                m_ItemsControl = null;

                if (m_Generator != null)
                {
                    m_Generator.RemoveAll();
                    m_Generator = null;
                }

                // Assigning null through the setter subscribes nothing, because the setter
                // subscribes only non-null owners.
                if (ScrollOwner != null)
                    ScrollOwner = null;
            }
            disposed = true;
        }

        private bool disposed = false;
        #endregion
    }
}
