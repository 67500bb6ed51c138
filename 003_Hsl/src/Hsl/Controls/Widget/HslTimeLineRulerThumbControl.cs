/*
 * Shows one animation's time range as a fixed-width button on a timeline canvas, and converts
 * between time spans and pixel distances at the current ViewLevel and UnitSize. A change to
 * UnitSize, ViewLevel, TimeLineStartTime, StartTime or EndTime reruns PlaceOnCanvas, which sets
 * Width and Canvas.Left from those values. Edits come in through GetClickAction, GetDeltaTime,
 * MoveMe and MoveThumb, because the control ignores its own mouse moves. While a mouse button is
 * held, a 50 ms timer switches to the UI thread and asks the enclosing ruler's notifier to scroll
 * when the thumb nears either edge of the scroll viewer's viewport.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Timers;
namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 动画窗格中时间轴区域中表示单个动画的时间范围的Thumb控件
    /// </summary>
    public class HslTimeLineRulerThumbControl:Button,IDisposable
    {
        /// <summary>
        /// Auto-scroll timer. Mouse down starts it, mouse up or leave stops it, and Dispose
        /// releases it.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// CalculateWidth turns this pixel width into a duration and back again. The drawn width
        /// therefore stays about 20 px whatever StartTime and EndTime are, apart from millisecond
        /// truncation.
        /// </summary>
        public static readonly double ThumbFixedWidth = 20.0;
        /// <summary>
        /// Cached by the first successful lookup in DoAutoScroll and cleared by Dispose.
        /// </summary>
        private ITimeLineNotify Notifier;
        private bool disposed;
        #region 依赖属性
        /// <summary>
        /// Default of 5 pixels per scale step. ConvertTimeToDistance multiplies by it and
        /// ConvertDistanceToTime divides by it.
        /// </summary>
        public static readonly DependencyProperty UnitSizeProperty =
                  DependencyProperty.Register("UnitSize", typeof(double), typeof(HslTimeLineRulerThumbControl),
                       new UIPropertyMetadata(5.0, OnUnitSizeChanged));
        /// <summary>
        /// Defaults to Milliseconds, where one UnitSize step stands for 100 ms.
        /// </summary>
        public static readonly DependencyProperty ViewLevelProperty =
                  DependencyProperty.Register("ViewLevel", typeof(TimeLineViewLevel), typeof(HslTimeLineRulerThumbControl),
                       new UIPropertyMetadata(TimeLineViewLevel.Milliseconds, OnViewLevelChanged));
        /// <summary>
        /// DateTime.MinValue is the unset default that GetPlacementInfo checks for.
        /// </summary>
        public static readonly DependencyProperty TimeLineStartTimeProperty =
                  DependencyProperty.Register("TimeLineStartTime", typeof(DateTime), typeof(HslTimeLineRulerThumbControl),
                       new UIPropertyMetadata(DateTime.MinValue, OnTimeValueChanged));
        public static readonly DependencyProperty StartTimeProperty =
                  DependencyProperty.Register("StartTime", typeof(DateTime), typeof(HslTimeLineRulerThumbControl),
                       new UIPropertyMetadata(DateTime.MinValue, OnTimeValueChanged));
        /// <summary>
        /// Defaults to five minutes after StartTime's default. PlaceOnCanvas does not read it, but
        /// a change still reruns placement through OnTimeValueChanged.
        /// </summary>
        public static readonly DependencyProperty EndTimeProperty =
                  DependencyProperty.Register("EndTime", typeof(DateTime), typeof(HslTimeLineRulerThumbControl),
                       new UIPropertyMetadata(DateTime.MinValue.AddMinutes(5.0), OnTimeValueChanged));
        /// <summary>
        /// Width in pixels of the grab zone at each end of the thumb. DoAutoScroll also uses it as
        /// the margin from the viewport edges, and changing it repositions nothing.
        /// </summary>
        public static readonly DependencyProperty EditBorderThresholdProperty =
                  DependencyProperty.Register("EditBorderThreshold", typeof(double), typeof(HslTimeLineRulerThumbControl),
                       new UIPropertyMetadata(4.0, OnEditThresholdChanged));
        public double UnitSize
        {
            get { return (double)GetValue(UnitSizeProperty); }
            set { SetValue(UnitSizeProperty, value); }
        }
        /// <summary>
        /// 定位
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnUnitSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HslTimeLineRulerThumbControl thumb = d as HslTimeLineRulerThumbControl;
            if (thumb != null)
            {
                thumb.PlaceOnCanvas();
            }
        }
        public TimeLineViewLevel ViewLevel
        {
            get { return (TimeLineViewLevel)GetValue(ViewLevelProperty); }
            set { SetValue(ViewLevelProperty, value); }
        }
        private static void OnViewLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HslTimeLineRulerThumbControl thumb = d as HslTimeLineRulerThumbControl;
            if (thumb != null)
            {
                thumb.PlaceOnCanvas();
            }
        }
        public DateTime TimeLineStartTime
        {
            get { return (DateTime)GetValue(TimeLineStartTimeProperty); }
            set { SetValue(TimeLineStartTimeProperty, value); }
        }
        private static void OnTimeValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HslTimeLineRulerThumbControl thumb = d as HslTimeLineRulerThumbControl;
            if (thumb != null)
            {
                thumb.PlaceOnCanvas();
            }
        }
        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }
        public DateTime EndTime
        {
            get { return (DateTime)GetValue(EndTimeProperty); }
            set { SetValue(EndTimeProperty, value); }
        }
        public double EditBorderThreshold
        {
            get { return (double)GetValue(EditBorderThresholdProperty); }
            set { SetValue(EditBorderThresholdProperty, value); }
        }
        private static void OnEditThresholdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        #region 构造和析构
        static HslTimeLineRulerThumbControl()
        {
            // Makes WPF look up the default style keyed by this type instead of Button's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslTimeLineRulerThumbControl), new FrameworkPropertyMetadata(typeof(HslTimeLineRulerThumbControl)));
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public HslTimeLineRulerThumbControl()
        {
            // 订阅事件
            timer = new System.Timers.Timer();
            // 50 ms gives about 20 auto-scroll checks a second while a button is held.
            timer.Interval = 50;
            timer.Elapsed += timer_Tick;
        }
        /// <summary>
        /// 释放函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// 释放函数
        /// </summary>
        /// <param name="bDisposing"></param>
        protected virtual void Dispose(bool bDisposing)
        {
            // Repeated calls return here, so the timer is stopped and disposed only once.
            if (disposed)
            {
                return;
            }
            if (bDisposing)
            {
                Notifier = null;

                // 释放timer
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    timer = null;
                }
            }
            disposed = true;
        }
        #endregion
        #region 内部方法
        /// <summary>
        /// 根据TimeLineStartTime和StartTime确认元素在Canvas中的使用的Left位置和长度
        /// </summary>
        internal void PlaceOnCanvas()
        {
            // A width that is not positive, including the 0.0 that CalculateWidth returns on
            // failure, leaves the current Width unchanged.
            double width = CalculateWidth();
            if (width > 0)
            {
                Width = width;
            }

            double pos = CalculateLeftPosition();
            // A StartTime earlier than TimeLineStartTime gives a negative position, and the thumb
            // then keeps its previous Left.
            if (pos >= 0)
            {
                Canvas.SetLeft(this, pos);
            }
        }
        /// <summary>
        /// 计算该元素的长度
        /// </summary>
        /// <returns></returns>
        internal double CalculateWidth()
        {
            try
            {
                DateTime start = StartTime;
                // Round-trips ThumbFixedWidth through a duration. With UnitSize 5 at Milliseconds,
                // 20 px becomes 400 ms and then 400 / 100 * 5 = 20 px again. With UnitSize 3 it
                // becomes 666 ms after truncation, which gives 19.98 px.
                var util = start.AddMilliseconds(ConvertDistanceToTime(ThumbFixedWidth).TotalMilliseconds);
                TimeSpan span = util.Subtract(start);
                return ConvertTimeToDistance(span);
            }
            catch (System.Exception)
            {
                // AddMilliseconds throws ArgumentOutOfRangeException when the sum leaves the
                // DateTime range, for example when StartTime is near MaxValue. The 0.0 returned
                // here makes PlaceOnCanvas keep the old width.
                return 0.0;
            }
        }
        /// <summary>
        /// 计算该元素距离起始位置的距离
        /// </summary>
        /// <returns></returns>
        public double CalculateLeftPosition()
        {
            // Offset of StartTime from the timeline origin. For example, 2 s after it at Seconds
            // level with UnitSize 5 gives 10 px.
            TimeSpan span = StartTime.Subtract(TimeLineStartTime);
            return ConvertTimeToDistance(span);
        }
  
        /// <summary>
        /// 将时间长度转换为距离(长度)
        /// </summary>
        /// <param name="span"></param>
        /// <returns></returns>
        public double ConvertTimeToDistance(TimeSpan span)
        {
            TimeLineViewLevel viewLevel = ViewLevel;
            double unit = UnitSize;
            // A ViewLevel that no case matches falls through with a result equal to UnitSize, the
            // width of one step.
            double result = unit;
            switch (viewLevel)
            {
                case TimeLineViewLevel.Milliseconds:
                    // Milliseconds level measures in 100 ms steps, so 250 ms with UnitSize 5 gives
                    // 2.5 * 5 = 12.5 px.
                    result = (span.TotalMilliseconds / 100) * unit;
                    break;
                case TimeLineViewLevel.Seconds:
                    result = span.TotalSeconds * unit;
                    break;
                case TimeLineViewLevel.Minutes:
                    result = span.TotalMinutes * unit;
                    break;
                case TimeLineViewLevel.Hours:
                    result = span.TotalHours * unit;
                    break;
                case TimeLineViewLevel.Days:
                    result = span.TotalDays * unit;
                    break;
                case TimeLineViewLevel.Weeks:
                    result = (span.TotalDays / 7) * unit;
                    break;
                case TimeLineViewLevel.Months:
                    // Months and Years use fixed 30-day and 365-day lengths, not calendar lengths.
                    result = (span.TotalDays / 30) * unit;
                    break;
                case TimeLineViewLevel.Years:
                    result = (span.TotalDays / 365) * unit;
                    break;
            }
            return result;
        }
 
       /// <summary>
       /// 将长度转换为时间间距
       /// </summary>
       /// <param name="distance"></param>
       /// <returns></returns>
        public TimeSpan ConvertDistanceToTime(double distance)
        {
            TimeLineViewLevel viewLevel = ViewLevel;
            double unit = UnitSize;
            // A ViewLevel that no case matches leaves the result at 0, which gives a zero
            // TimeSpan.
            double result = 0;
            switch (viewLevel)
            {
                case TimeLineViewLevel.Milliseconds:
                    result = (distance / unit) * 100;
                    break;
                case TimeLineViewLevel.Seconds:
                    result = (distance / unit) * 1000;
                    break;
                case TimeLineViewLevel.Minutes:
                    result = (distance / unit) * 1000 * 60;
                    break;
                case TimeLineViewLevel.Hours:
                    result = (distance / unit) * 1000 * 60 * 60;
                    break;
                case TimeLineViewLevel.Days:
                    result = (distance / unit) * 1000 * 60 * 60 * 24;
                    break;
                case TimeLineViewLevel.Weeks:
                    result = (distance / unit) * 1000 * 60 * 60 * 24 * 7;
                    break;
                case TimeLineViewLevel.Months:
                    result = (distance / unit) * 1000 * 60 * 60 * 24 * 30;
                    break;
                case TimeLineViewLevel.Years:
                    result = (distance / unit) * 1000 * 60 * 60 * 24 * 365;
                    break;
            }
            // The cast drops fractional milliseconds before scaling to 100 ns ticks, at 10,000
            // ticks per millisecond. At Milliseconds level with UnitSize 5, 12.5 px gives exactly
            // 250 ms, while 0.12 px gives 2.4 ms, truncated to 2 ms.
            long lresult = (long)(result) * 10000;
            return new TimeSpan(lresult);
        }
       

        #endregion 
         #region Mouse event overrides
        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Base handling runs first, then the auto-scroll timer starts. Its ticks arrive on
            // another thread and are switched back to the UI thread in timer_Tick.
            base.OnMouseDown(e);
            timer.Start();
        }
        /// <summary>
        /// 鼠标释放
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Stopping here ends the auto-scroll checks when the button is released.
            timer.Stop();
            base.OnMouseUp(e);
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Leaving the thumb stops the timer in the same way a release does.
            timer.Stop();
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // don't allow dragging of this control
            // since we need to implement dragging in the hsltimelineruler
            // hence just override this event and dont do anything.
        }
        #endregion
 
        #region 动作处理
        /// <summary>
        /// 获取点击的动作类型
        /// </summary>
        /// <returns></returns>
        internal TimeLineAction GetClickAction()
        {
            // The position is relative to the thumb. With threshold 4 and Width 20, x below 4
            // stretches the start, x above 16 stretches the end, and x from 4 to 16 moves the
            // thumb.
            double pos = Mouse.GetPosition(this).X;
            double thr = EditBorderThreshold;
            if (pos < thr)
            {
                return TimeLineAction.StretchStart;
            }
            else if (pos > (Width - thr))
            {
                return TimeLineAction.StretchEnd;
            }
            return TimeLineAction.Move;
        }
        /// <summary>
        /// 计算调整后的时间
        /// </summary>
        /// <param name="deltaX"></param>
        /// <returns></returns>
        internal TimeSpan GetDeltaTime(double deltaX)
        {
            // A drag of 10 px at Seconds level with UnitSize 5 gives 2 s, with fractional
            // milliseconds dropped.
            return ConvertDistanceToTime(deltaX);

        }
        /// <summary>
        /// 计算当前元素相关信息
        /// </summary>
        /// <param name="left"></param>
        /// <param name="width"></param>
        /// <param name="end"></param>
        internal void GetPlacementInfo(ref double left, ref double width, ref double end)
        {
            // These values come from the current layout, and Canvas.GetLeft returns NaN if Left
            // was never set.
            left = Canvas.GetLeft(this);
            width = Width;
            end = left + Width;
            // While the timeline origin is still the unset DateTime.MinValue default, a nominal
            // 0-to-1 placement is reported instead of layout values.
            if (TimeLineStartTime == DateTime.MinValue)
            {
                left = 0;
                width = 1;
                end = 1;
            }
        }
        /// <summary>
        /// 将当前元素移动一定距离
        /// </summary>
        /// <param name="deltaX"></param>
        internal void MoveMe(double deltaX)
        {
            // Example with UnitSize 5 at Milliseconds: Left 30 and deltaX 10 give offset 40, which
            // is 800 ms. StartTime then becomes origin + 800 ms and EndTime origin + 1200 ms.
            double offset = Canvas.GetLeft(this);
            offset += deltaX;
            // The clamp keeps the thumb from moving left of the timeline origin.
            if (offset < 0)
            {
                offset = 0;
            }
            // Left is set now, but assigning StartTime below triggers OnTimeValueChanged. That
            // callback recomputes Left from the truncated time, so the final Left can differ
            // slightly from offset.
            Canvas.SetLeft(this, offset);
            //แปลง offset (pixel) เป็นเวลา
            TimeSpan span = ConvertDistanceToTime(offset);
            DateTime baseTimeNoTime = TimeLineStartTime;
            DateTime end = StartTime;
            // spanOld is the duration of ThumbFixedWidth at the current scale, not EndTime minus
            // StartTime. The new EndTime therefore always sits one thumb width of time after
            // StartTime.
            var util = StartTime.AddMilliseconds(ConvertDistanceToTime(ThumbFixedWidth).TotalMilliseconds);
            TimeSpan spanOld = util.Subtract(end);

            //StartTimeを動かす
            StartTime = baseTimeNoTime.Add(span);

            //EndTimeを動かす
            end = StartTime;
            EndTime = end.Add(spanOld);
        }

        /// <summary>
        /// 用于拖动直接Bar使其变化的东西
        /// </summary>
        /// <param name="position"></param>
        internal void MoveThumb(double position)
        {
            //แปลง offset (pixel) เป็นเวลา
            TimeSpan span = ConvertDistanceToTime(position);
            // Unlike MoveMe, position here is absolute and not clamped, and Left changes only
            // through the StartTime change callback. EndTime again lands one thumb width of time
            // after StartTime.
            DateTime baseTime = TimeLineStartTime;
            StartTime = baseTime.AddMilliseconds(span.TotalMilliseconds);
            EndTime = baseTime.AddMilliseconds(span.TotalMilliseconds + ConvertDistanceToTime(ThumbFixedWidth).TotalMilliseconds);
        }
        #endregion

        #region 自动滚动
        /// <summary>
        /// 获取时间轴控件
        /// </summary>
        /// <returns></returns>
        private HslAnimationTimelineRulerImpl GetTimelineRuler()
        {
            bool bFind = false;

            // Walks up the visual tree one parent at a time. The loop stops at the first
            // HslAnimationTimelineRulerImpl, or returns null once a parent is missing or is not a
            // FrameworkElement.
            FrameworkElement ancestorElem = VisualTreeHelper.GetParent(this) as FrameworkElement;
            do
            {
                if (ancestorElem == null)
                    break;

                if (ancestorElem is HslAnimationTimelineRulerImpl)
                {
                    bFind = true;
                    break;
                }

                ancestorElem = VisualTreeHelper.GetParent(ancestorElem) as FrameworkElement;

            } while (true);

            if (bFind)
            {
                return ancestorElem as HslAnimationTimelineRulerImpl;
            }

            return null;
        }
        /// <summary>
        /// 获取通知接口
        /// </summary>
        /// <returns></returns>
        private ITimeLineNotify GetNotifier()
        {
            HslAnimationTimelineRulerImpl pRuler = GetTimelineRuler();
            if (pRuler != null)
            {
                return pRuler.GetNotifier();
            }

            return null;
        }
        /// <summary>
        /// 处理自动滚动
        /// </summary>
        private void DoAutoScroll()
        {
            // The notifier is looked up when first needed and cached afterwards. Without a ruler
            // ancestor, nothing scrolls.
            if (this.Notifier == null)
            {
                Notifier = GetNotifier();
                if (Notifier == null)
                    return;
            }

            double pos = this.CalculateLeftPosition();
            // A thumb at or before the timeline origin never triggers auto-scroll.
            if (pos <= 0)
            {
                return;
            }

            double target = pos + this.CalculateWidth();
            // The logical Parent must be an HslTimeLineRulerControl or null here, and null ends
            // the check.
            var timelineRectl = (HslTimeLineRulerControl)this.Parent;
            if (timelineRectl == null)
                return;

            var pParentScrollViewer = timelineRectl.GetParentScrollViewer();
            if (pParentScrollViewer == null)
                return;

            double offset = pParentScrollViewer.HorizontalOffset;
            double viewrect = pParentScrollViewer.ViewportWidth;
            double thr = EditBorderThreshold;
            // Example with HorizontalOffset 100, ViewportWidth 300 and threshold 4: a right edge
            // at or beyond 396 requests true, and a left edge at or before 104 requests false.
            // Each test is independent, so one tick can send both.
            if (offset + viewrect - thr <= target)
            {
                Notifier.Notify_SetAbstractScroll(true);
            }
            if (offset + thr >= pos)
            {
                Notifier.Notify_SetAbstractScroll(false);
            }
        }
        /// <summary>
        /// timer处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Elapsed is raised on a thread-pool thread. Invoke runs DoAutoScroll on the UI
            // thread, which owns the dependency properties and the scroll viewer that it reads.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                DoAutoScroll();
            }));
        }
        #endregion
  }
}
