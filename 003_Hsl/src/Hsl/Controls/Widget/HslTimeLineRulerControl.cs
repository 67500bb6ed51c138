/*
 * Draws a seconds scale and keeps one thumb per timeline item, pushing StartDate and UnitSize down
 * to every thumb when they change. The thumb's drag runs through this ruler: a press on a thumb
 * records it and captures the mouse here, each move shifts it by the pixel change since the last
 * move, and the release ends the capture. The width, left-edge and played-time helpers look only
 * at the first child thumb. Scrolling goes through the nearest ScrollViewer above, which the row
 * controls also scroll.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The seconds ruler above the animation rows: a tick and a number every second at UnitSize
    /// pixels a second, and a HslTimeLineRulerThumbControl per item that marks the preview's
    /// played time. The thumb does not drag itself; this control moves it with the mouse.
    /// </summary>
    public class HslTimeLineRulerControl : Canvas, IDisposable
    {
        /// <summary>
        /// Read only when Items is set; no collection change events are subscribed, so the thumbs
        /// are built once per assignment.
        /// </summary>
        private ObservableCollection<ITimeLineDataItem> m_Items;
        /// <summary>
        /// Pixels per second; at the default 5, the tick for second 3 is at x = 15.
        /// </summary>
        private double m_UnitSize = 5.0;
        private DateTime m_StartDate;
        /// <summary>
        /// Non-null from a thumb press until the left button is released on the ruler.
        /// </summary>
        private HslTimeLineRulerThumbControl m_DragThumb;
        /// <summary>
        /// In ruler coordinates, so the move deltas do not depend on where the thumb sits.
        /// </summary>
        private double m_LastX;
        private bool disposed = false;

        public DateTime StartDate
        {
            get { return m_StartDate; }
            // OnRender does not use StartDate, since ticks always count from 0, so only the thumbs
            // are updated and the ruler is not redrawn.
            set { m_StartDate = value; PlaceThumbs(); }
        }

        public double UnitSize
        {
            get { return m_UnitSize; }
            // The tick spacing depends on UnitSize, so the ruler must render again.
            set { m_UnitSize = value; PlaceThumbs(); InvalidateVisual(); }
        }

        /// <summary>
        /// One thumb per item, from the item's start and end time.
        /// </summary>
        public ObservableCollection<ITimeLineDataItem> Items
        {
            get { return m_Items; }
            set
            {
                m_Items = value;
                // The old thumbs are unhooked and disposed first; a null value just leaves the
                // ruler empty.
                ClearThumbs();
                if (m_Items == null)
                    return;
                foreach (ITimeLineDataItem item in m_Items)
                {
                    var thumb = new HslTimeLineRulerThumbControl();
                    thumb.ViewLevel = TimeLineViewLevel.Seconds;
                    thumb.UnitSize = m_UnitSize;
                    thumb.TimeLineStartTime = m_StartDate;
                    if (item.StartTime.HasValue)
                        thumb.StartTime = item.StartTime.Value;
                    if (item.EndTime.HasValue)
                        thumb.EndTime = item.EndTime.Value;
                    // Gives the thumb a defined left edge before it places itself.
                    SetLeft(thumb, 0);
                    // Removed again in ClearThumbs, which is the only place thumbs leave the
                    // ruler.
                    thumb.PreviewMouseLeftButtonDown += thumb_PreviewMouseLeftButtonDown;
                    Children.Add(thumb);
                    thumb.PlaceOnCanvas();
                }
            }
        }

        public void Dispose()
        {
            if (disposed)
                return;
            ClearThumbs();
            m_Items = null;
            disposed = true;
        }

        /// <summary>
        /// With several items, only the first item's thumb is used by the helpers below.
        /// </summary>
        private HslTimeLineRulerThumbControl GetThumb()
        {
            return Children.Count > 0 ? Children[0] as HslTimeLineRulerThumbControl : null;
        }

        private void ClearThumbs()
        {
            foreach (UIElement child in Children)
            {
                var thumb = child as HslTimeLineRulerThumbControl;
                if (thumb != null)
                {
                    thumb.PreviewMouseLeftButtonDown -= thumb_PreviewMouseLeftButtonDown;
                    thumb.Dispose();
                }
            }
            Children.Clear();
        }

        private void PlaceThumbs()
        {
            foreach (UIElement child in Children)
            {
                var thumb = child as HslTimeLineRulerThumbControl;
                if (thumb != null)
                {
                    thumb.TimeLineStartTime = m_StartDate;
                    thumb.UnitSize = m_UnitSize;
                }
            }
        }

        public double GetThumbControlWidth()
        {
            HslTimeLineRulerThumbControl thumb = GetThumb();
            return thumb != null ? thumb.Width : 0.0;
        }

        /// <summary>
        /// The thumb's left edge on the ruler; 0 without a thumb.
        /// </summary>
        public double GetMyLeft()
        {
            HslTimeLineRulerThumbControl thumb = GetThumb();
            if (thumb == null)
                return 0.0;
            double left = GetLeft(thumb);
            return double.IsNaN(left) ? 0.0 : left;
        }

        /// <summary>
        /// The nearest ScrollViewer above the ruler, of any ScrollViewer type.
        /// </summary>
        public ScrollViewer GetParentScrollViewer()
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is ScrollViewer))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as ScrollViewer;
        }

        /// <summary>
        /// The ruler is as wide as the widest row (maxWidth); it scrolls to pos, or by deltaX from
        /// where it is when isAbs is false.
        /// </summary>
        public void UpdateScrollPos(double maxWidth, double pos, double deltaX, bool isAbs)
        {
            // A maxWidth of 0 or less keeps the current width.
            if (maxWidth > 0)
                Width = maxWidth;
            ScrollViewer scroll = GetParentScrollViewer();
            // Only the relative scroll is clamped: from offset 30 a deltaX of -50 gives 0, while
            // an absolute pos is passed as given.
            if (scroll != null)
                scroll.ScrollToHorizontalOffset(isAbs ? pos : Math.Max(0, scroll.HorizontalOffset + deltaX));
        }

        /// <summary>
        /// Scrolls by pos to the right (positive) or to the left.
        /// </summary>
        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            ScrollViewer scroll = GetParentScrollViewer();
            if (scroll != null)
                scroll.ScrollToHorizontalOffset(Math.Max(0, scroll.HorizontalOffset + (positive ? pos : -pos)));
        }

        /// <summary>
        /// Puts the thumb at the preview's played time, in milliseconds from the start.
        /// </summary>
        public void UpdateAnimScrollPos(int playedMsec)
        {
            HslTimeLineRulerThumbControl thumb = GetThumb();
            if (thumb == null)
                return;
            // A negative played time is treated as 0 ms.
            thumb.MoveThumb(thumb.ConvertTimeToDistance(TimeSpan.FromMilliseconds(Math.Max(0, playedMsec))));
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Without this, a UnitSize of 0 would never end the loop, since second * 0 stays
            // within any width.
            if (m_UnitSize <= 0)
                return;
            var pen = new Pen(Brushes.Gray, 1);
            // An explicit Width, as set by UpdateScrollPos, wins over the laid-out ActualWidth.
            double width = double.IsNaN(Width) ? ActualWidth : Width;
            double height = ActualHeight;
            // With width 23 and UnitSize 5, seconds 0 to 4 are drawn at x 0, 5, 10, 15, 20; second
            // 5 at 25 lies past the width. Each tick is 4 pixels high at the bottom, its number at
            // the top one pixel to the right.
            for (int second = 0; second * m_UnitSize <= width; second++)
            {
                double x = second * m_UnitSize;
                dc.DrawLine(pen, new Point(x, height), new Point(x, height - 4));
                var text = new FormattedText(second.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture,
                    FlowDirection.LeftToRight, new Typeface("tahoma"), 9, Brushes.Gray, Talretec.Controls.CoordinateUtil.PixelsPerDip);
                dc.DrawText(text, new Point(x + 1, 0));
            }
        }

        private void thumb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The preview event reaches this handler before the thumb's own handlers; capturing on
            // the ruler routes later moves and the release here, even outside the thumb.
            m_DragThumb = sender as HslTimeLineRulerThumbControl;
            m_LastX = e.GetPosition(this).X;
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag only moves while the left button is held.
            if (m_DragThumb == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            double x = e.GetPosition(this).X;
            // The thumb gets the change since the last move, so x going from 100 to 104 moves it 4
            // pixels, and the steps add up over the drag.
            m_DragThumb.MoveMe(x - m_LastX);
            m_LastX = x;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // A release that did not end a thumb drag changes nothing.
            if (m_DragThumb == null)
                return;
            m_DragThumb = null;
            ReleaseMouseCapture();
        }
    }
}
