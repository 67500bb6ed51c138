using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Hsl.Controls.Util;
using Lannelia.Controls.Widget;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The bars of one animation row: a HslTimeLineBarControl per item, placed on the canvas by
    /// its time from StartDate at UnitSize pixels a second, and a guideline at the first bar's
    /// start for the selected effect group.
    /// </summary>
    public class HslTimeLineControl : Canvas, IDisposable
    {
        private ObservableCollection<ITimeLineDataItem> m_Items;
        private double m_UnitSize = 1.0;
        private DateTime m_StartDate;
        private readonly Line m_Guideline;
        private bool disposed = false;

        public HslTimeLineControl()
        {
            ClipToBounds = true;
            m_Guideline = new Line { Stroke = Brushes.Gray, StrokeThickness = 1, StrokeDashArray = new DoubleCollection { 2, 2 }, Visibility = Visibility.Hidden, IsHitTestVisible = false };
            SetZIndex(m_Guideline, 1);
            Children.Add(m_Guideline);
        }

        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; ReDrawChildrensBackground(true, false); }
        }

        public double UnitSize
        {
            get { return m_UnitSize; }
            set { m_UnitSize = value; ReDrawChildrensBackground(true, false); }
        }

        /// <summary>
        /// Setting the items builds one bar per item; later additions and removals follow.
        /// </summary>
        public ObservableCollection<ITimeLineDataItem> Items
        {
            get { return m_Items; }
            set
            {
                if (m_Items != null)
                    m_Items.CollectionChanged -= Items_CollectionChanged;
                m_Items = value;
                if (m_Items != null)
                    m_Items.CollectionChanged += Items_CollectionChanged;
                BuildBars();
            }
        }

        public void Dispose()
        {
            if (disposed)
                return;
            if (m_Items != null)
                m_Items.CollectionChanged -= Items_CollectionChanged;
            m_Items = null;
            ClearBars();
            disposed = true;
        }

        #region bars
        public int GetTimeLineBarControlCount()
        {
            return Children.Count - 1;
        }

        /// <summary>
        /// The bar at index, in item order; null outside the bars.
        /// </summary>
        public HslTimeLineBarControl GetTimeLineBarControlAt(int index)
        {
            if (index < 0 || index >= GetTimeLineBarControlCount())
                return null;
            return Children[index + 1] as HslTimeLineBarControl;
        }

        public HslTimeLineBarControl GetFirstTimeLineBar()
        {
            return GetTimeLineBarControlAt(0);
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildBars();
        }

        private void BuildBars()
        {
            ClearBars();
            if (m_Items == null)
                return;
            foreach (ITimeLineDataItem item in m_Items)
            {
                var bar = new HslTimeLineBarControl(this, item);
                Children.Add(bar);
                bar.Place();
            }
        }

        private void ClearBars()
        {
            while (Children.Count > 1)
            {
                var bar = Children[1] as HslTimeLineBarControl;
                Children.RemoveAt(1);
                if (bar != null)
                    bar.Dispose();
            }
        }

        /// <summary>
        /// Distance from StartDate at the current scale: UnitSize pixels a second.
        /// </summary>
        internal double TimeToDistance(DateTime time)
        {
            return (time - m_StartDate).TotalSeconds * m_UnitSize;
        }

        internal TimeSpan DistanceToTime(double distance)
        {
            return m_UnitSize > 0 ? TimeSpan.FromSeconds(distance / m_UnitSize) : TimeSpan.Zero;
        }

        /// <summary>
        /// Redraws every bar: with isScale it is placed again at the current scale, with isPlaying
        /// it is shown as the step the preview is playing. Bars without an end reach the visible
        /// end.
        /// </summary>
        public void ReDrawChildrensBackground(bool isScale, bool isPlaying)
        {
            ScrollViewer scroll = GetParentScrollViewer();
            double visibleEnd = scroll != null ? scroll.HorizontalOffset + scroll.ViewportWidth : ActualWidth;
            for (int i = 0; i < GetTimeLineBarControlCount(); i++)
            {
                GetTimeLineBarControlAt(i).DrawBackground(isScale, isPlaying, visibleEnd);
            }
            if (m_Guideline.Visibility == Visibility.Visible)
                drawGuideline(true);
        }

        /// <summary>
        /// Redraws the bars at their places; with isScroll after the view scrolled.
        /// </summary>
        public void DrawBackGround(bool isScroll)
        {
            ReDrawChildrensBackground(isScroll, false);
        }

        public void drawGuideline(bool isShow)
        {
            HslTimeLineBarControl bar = GetFirstTimeLineBar();
            if (!isShow || bar == null)
            {
                m_Guideline.Visibility = Visibility.Hidden;
                return;
            }
            double x = GetLeft(bar);
            m_Guideline.X1 = m_Guideline.X2 = x;
            m_Guideline.Y1 = 0;
            m_Guideline.Y2 = ActualHeight;
            m_Guideline.Visibility = Visibility.Visible;
        }
        #endregion

        #region scroll
        /// <summary>
        /// The nearest ScrollViewer above this row, of any ScrollViewer type.
        /// </summary>
        public ScrollViewer GetParentScrollViewer()
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is ScrollViewer))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as ScrollViewer;
        }

        public double GetMyScrollOffset()
        {
            ScrollViewer scroll = GetParentScrollViewer();
            return scroll != null ? scroll.HorizontalOffset : 0.0;
        }

        public void SetMyScrollOffset(double offset)
        {
            ScrollViewer scroll = GetParentScrollViewer();
            if (scroll != null)
                scroll.ScrollToHorizontalOffset(offset);
        }

        /// <summary>
        /// Scrolls so that the first bar's start is in view.
        /// </summary>
        public void SetMyScrollPos()
        {
            ScrollViewer scroll = GetParentScrollViewer();
            HslTimeLineBarControl bar = GetFirstTimeLineBar();
            if (scroll == null || bar == null)
                return;
            double left = GetLeft(bar);
            if (left < scroll.HorizontalOffset || left > scroll.HorizontalOffset + scroll.ViewportWidth)
                scroll.ScrollToHorizontalOffset(left);
        }

        /// <summary>
        /// The row is as wide as the widest row (maxWidth) and scrolled to pos.
        /// </summary>
        public void UpdateScrollPos(double maxWidth, double pos)
        {
            if (maxWidth > 0)
                Width = maxWidth;
            SetMyScrollOffset(pos);
        }

        /// <summary>
        /// Scrolls by pos to the right (positive) or to the left.
        /// </summary>
        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            SetMyScrollOffset(Math.Max(0, GetMyScrollOffset() + (positive ? pos : -pos)));
        }
        #endregion
    }

    /// <summary>
    /// One bar of a timeline row. The main bar can be moved and its ends stretched with the
    /// mouse, the text-delay bar's end can be stretched; on release the row reports the new times.
    /// Repeat bars follow the main bar and are not dragged themselves.
    /// </summary>
    public class HslTimeLineBarControl : Border, IDisposable
    {
        private HslTimeLineControl m_Owner;
        private TimeLineAction m_Action;
        private double m_LastX;
        private bool m_IsDragging;
        private bool disposed = false;

        /// <summary>
        /// Distance from either end within which a press stretches instead of moving.
        /// </summary>
        public static readonly double EditBorderThreshold = 4.0;

        public HslTimeLineBarControl(HslTimeLineControl owner, ITimeLineDataItem data)
        {
            m_Owner = owner;
            Data = data;
            Height = 12;
            Margin = new Thickness(2, 4, 0, 5);
            BorderThickness = new Thickness(1);
            BorderBrush = Brushes.DimGray;
            DrawBackground(false, false, 0);
        }

        public ITimeLineDataItem Data { get; private set; }

        public bool IsIndefiniteTime { get { return Data != null && Data.IsIndefiniteTime; } }

        public bool IsIndefiniteRepeatCount { get { return Data != null && Data.IsIndefiniteRepeatCount; } }

        public void Dispose()
        {
            if (disposed)
                return;
            m_Owner = null;
            Data = null;
            disposed = true;
        }

        /// <summary>
        /// Left edge at the start time; width from start to end, at least one pixel.
        /// </summary>
        internal void Place()
        {
            if (m_Owner == null || Data == null || !Data.StartTime.HasValue)
                return;
            double left = Math.Max(0, m_Owner.TimeToDistance(Data.StartTime.Value));
            Canvas.SetLeft(this, left);
            if (Data.EndTime.HasValue)
                Width = Math.Max(1, m_Owner.TimeToDistance(Data.EndTime.Value) - left);
        }

        /// <summary>
        /// With isScale the bar is placed again; isPlaying marks it as the playing step. A bar
        /// without an end (indefinite time or repeat) reaches visibleLength.
        /// </summary>
        public void DrawBackground(bool isScale, bool isPlaying, double visibleLength)
        {
            if (isScale)
                Place();
            Background = isPlaying ? Brushes.Orange : (Data != null && Data.IsTextDelayControl ? Brushes.LightSteelBlue : Brushes.SteelBlue);
            if ((IsIndefiniteTime || IsIndefiniteRepeatCount) && visibleLength > 0)
            {
                double left = Canvas.GetLeft(this);
                if (double.IsNaN(left))
                    left = 0;
                Width = Math.Max(1, visibleLength - left);
            }
        }

        /// <summary>
        /// Repeat bars and bars without times are not dragged.
        /// </summary>
        private bool CanDrag()
        {
            return Data != null && Data.StartTime.HasValue && Data.EndTime.HasValue
                && (Data.TimelineBarNumber == 0 || Data.IsTextDelayControl);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (!CanDrag() || e.ClickCount > 1)
                return;
            double x = e.GetPosition(this).X;
            if (Data.IsTextDelayControl)
                m_Action = TimeLineAction.StretchEnd;
            else if (x < EditBorderThreshold)
                m_Action = TimeLineAction.StretchStart;
            else if (x > ActualWidth - EditBorderThreshold)
                m_Action = TimeLineAction.StretchEnd;
            else
                m_Action = TimeLineAction.Move;
            m_LastX = e.GetPosition(m_Owner).X;
            m_IsDragging = CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_IsDragging || m_Owner == null)
                return;
            double x = e.GetPosition(m_Owner).X;
            TimeSpan delta = m_Owner.DistanceToTime(x - m_LastX);
            m_LastX = x;
            DateTime start = Data.StartTime.Value;
            DateTime end = Data.EndTime.Value;
            switch (m_Action)
            {
                case TimeLineAction.Move:
                    // A move keeps the length and stops at the row's start.
                    if (start + delta < m_Owner.StartDate)
                        delta = m_Owner.StartDate - start;
                    Data.StartTime = start + delta;
                    Data.EndTime = end + delta;
                    break;
                case TimeLineAction.StretchStart:
                    if (start + delta >= end)
                        return;
                    Data.StartTime = start + delta < m_Owner.StartDate ? m_Owner.StartDate : start + delta;
                    break;
                case TimeLineAction.StretchEnd:
                    if (end + delta <= start)
                        return;
                    Data.EndTime = end + delta;
                    break;
            }
            Place();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!m_IsDragging)
                return;
            m_IsDragging = false;
            ReleaseMouseCapture();
            bool isTextDelay = Data.IsTextDelayControl;
            if (isTextDelay)
                Data.TextDelay = (uint)Math.Round((Data.EndTime.Value - Data.StartTime.Value).TotalMilliseconds);
            var row = HslSearchControl.GetParent(this, typeof(LanneliaAnimationTimelineListItem), false) as LanneliaAnimationTimelineListItem;
            if (row != null)
                row.Notify_OnMove(isTextDelay);
        }
    }
}
