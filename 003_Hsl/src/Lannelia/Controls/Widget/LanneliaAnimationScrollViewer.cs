/*
 * Scrolls its content with an animation instead of jumping to each new offset, and converts a
 * bound number by subtracting 200. Wheel, keyboard and template scroll-bar input all end up
 * writing TargetVerticalOffset or TargetHorizontalOffset. Each target callback clamps the value to
 * that bar's range, picks a duration from IsAnimate and calls AnimateScroller. AnimateScroller
 * animates VerticalScrollOffset or HorizontalScrollOffset, and their callbacks move the real
 * ScrollViewer offset on every frame and raise ComplateAnimate at the end. OnApplyTemplate must
 * run first, because the callbacks read the two template scroll bars found there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// 动画滚动ScrollViewer
    /// </summary>
    [TemplatePart(Name = "PART_AniVerticalScrollBar", Type = typeof(Talretec.Controls.Native.ScrollBarImpl))]
    [TemplatePart(Name = "PART_AniHorizontalScrollBar", Type = typeof(Talretec.Controls.Native.ScrollBarImpl))]
    public class LanneliaAnimationScrollViewer : ScrollViewer, IDisposable
    {
        /// <summary>
        /// 目标纵向位置
        /// </summary>
        public static readonly DependencyProperty TargetVerticalOffsetProperty =
            DependencyProperty.Register("TargetVerticalOffset", typeof(double), typeof(LanneliaAnimationScrollViewer),
            new PropertyMetadata(0.0, OnTargetVerticalOffsetChanged));

        /// <summary>
        /// 目标横向位置
        /// </summary>
        public static readonly DependencyProperty TargetHorizontalOffsetProperty =
            DependencyProperty.Register("TargetHorizontalOffset", typeof(double), typeof(LanneliaAnimationScrollViewer),
            new PropertyMetadata(0.0, OnTargetHorizontalOffsetChanged));

        /// <summary>
        /// 动画对象横向位置
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollOffsetProperty =
            DependencyProperty.Register("HorizontalScrollOffset", typeof(double), typeof(LanneliaAnimationScrollViewer),
            new PropertyMetadata(0.0, OnHorizontalScrollOffsetChanged));

        /// <summary>
        /// 动画对象纵向位置
        /// </summary>
        public static readonly DependencyProperty VerticalScrollOffsetProperty =
            DependencyProperty.Register("VerticalScrollOffset", typeof(double), typeof(LanneliaAnimationScrollViewer),
            new PropertyMetadata(0.0, OnVerticalScrollOffsetChanged));

        /// <summary>
        /// 滚动时间
        /// </summary>
        public static readonly DependencyProperty ScrollingTimeProperty =
            DependencyProperty.Register("ScrollingTime", typeof(TimeSpan), typeof(LanneliaAnimationScrollViewer),
            new PropertyMetadata(new TimeSpan(0, 0, 0, 0, 300)));

        /// <summary>
        /// 滚动方式
        /// </summary>
        public static readonly DependencyProperty ScrollingSplineProperty =
            DependencyProperty.Register("ScrollingSpline", typeof(KeySpline), typeof(LanneliaAnimationScrollViewer),
            new PropertyMetadata(new KeySpline(0.024, 0.914, 0.717, 1.0)));

        /// <summary>
        /// 是否允许键盘滚动
        /// </summary>
        public static readonly DependencyProperty CanKeyboardScrollProperty =
           DependencyProperty.Register("CanKeyboardScroll", typeof(bool), typeof(LanneliaAnimationScrollViewer),
           new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Set by the first Dispose(bool) call so that later calls return at once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// 纵向滚动条是否正在动画化,滚动动画是否完成
        /// </summary>
        public bool IsAnimateVerticalScroll { get; private set; }

        /// <summary>
        /// 横向滚动条是否正在动画化,滚动动画是否完成
        /// </summary>
        public bool IsAnimateHorizontalScroll { get; private set; }

        /// <summary>
        /// 是否启用滚动动画
        /// </summary>
        public bool IsAnimate { get; set; }

        /// <summary>
        /// 动画形式滚动条
        /// </summary>
        public Talretec.Controls.Native.ScrollBarImpl AniVerticalScrollBar { get; private set; }

        /// <summary>
        /// 动画形式滚动条
        /// </summary>
        public Talretec.Controls.Native.ScrollBarImpl AniHorizontalScrollBar { get; private set; }

        /// <summary>
        /// 目标纵向位置
        /// </summary>
        public double TargetVerticalOffset
        {
            get { return (double)GetValue(TargetVerticalOffsetProperty); }
            set { SetValue(TargetVerticalOffsetProperty, value); }
        }

        /// <summary>
        /// 目标横向位置
        /// </summary>
        public double TargetHorizontalOffset
        {
            get { return (double)GetValue(TargetHorizontalOffsetProperty); }
            set { SetValue(TargetHorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// 横向位置
        /// </summary>
        public double HorizontalScrollOffset
        {
            get { return (double)GetValue(HorizontalScrollOffsetProperty); }
            set { SetValue(HorizontalScrollOffsetProperty, value); }
        }

        /// <summary>
        /// 纵向位置
        /// </summary>
        public double VerticalScrollOffset
        {
            get { return (double)GetValue(VerticalScrollOffsetProperty); }
            set { SetValue(VerticalScrollOffsetProperty, value); }
        }

        /// <summary>
        /// 滚动时间
        /// </summary>
        public TimeSpan ScrollingTime
        {
            get { return (TimeSpan)GetValue(ScrollingTimeProperty); }
            set { SetValue(ScrollingTimeProperty, value); }
        }

        /// <summary>
        /// 滚动方式
        /// </summary>
        public KeySpline ScrollingSpline
        {
            get { return (KeySpline)GetValue(ScrollingSplineProperty); }
            set { SetValue(ScrollingSplineProperty, value); }
        }

        /// <summary>
        /// 是否允许键盘滚动
        /// </summary>
        public bool CanKeyboardScroll
        {
            get { return (bool)GetValue(CanKeyboardScrollProperty); }
            set { SetValue(CanKeyboardScrollProperty, value); }
        }

        /// <summary>
        /// 隐藏显示事件
        /// </summary>
        public event DependencyPropertyChangedEventHandler VisibleChanged;

        /// <summary>
        /// 动画结束事件
        /// </summary>
        public event EventHandler ComplateAnimate;

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static LanneliaAnimationScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaAnimationScrollViewer), new FrameworkPropertyMetadata(typeof(LanneliaAnimationScrollViewer)));
        }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public LanneliaAnimationScrollViewer()
        {
            IsAnimateHorizontalScroll = false;
            IsAnimateVerticalScroll = false;
            IsAnimate = true;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Passes true so that the event handlers are removed and the template scroll bars are
            // disposed as well.
            Dispose(true);
        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Removes the handlers before the bars are released, while AniVerticalScrollBar
                // can still be reached to detach its IsVisibleChanged handler.
                UnregisterEvent();
                if (AniVerticalScrollBar != null)
                {
                    AniVerticalScrollBar.Dispose();
                    AniVerticalScrollBar = null;
                }

                if (AniHorizontalScrollBar != null)
                {
                    AniHorizontalScrollBar.Dispose();
                    AniHorizontalScrollBar = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// 重载模板接口
        /// </summary>
        public override void OnApplyTemplate()
        {
            // A new template can replace the parts, so both animation flags are cleared and the
            // parts are looked up again before handlers are attached to them.
            base.OnApplyTemplate();
            IsAnimateHorizontalScroll = false;
            IsAnimateVerticalScroll = false;
            // If the template has no part of the expected type, the property keeps its earlier
            // value.
            if (GetTemplateChild("PART_AniVerticalScrollBar") is Talretec.Controls.Native.ScrollBarImpl aniVertical)
            {
                AniVerticalScrollBar = aniVertical;
            }
            if (GetTemplateChild("PART_AniHorizontalScrollBar") is Talretec.Controls.Native.ScrollBarImpl aniHorizontal)
            {
                AniHorizontalScrollBar = aniHorizontal;
            }

            // Attaches the wheel, key, value-changed and visibility handlers once the parts are
            // known.
            RegisterEvent();
        }

        /// <summary>
        /// 纵向滚动条值改变
        /// </summary>
        /// <param name="sender">VScrollBar</param>
        /// <param name="e">RoutedPropertyChangedEventArgs</param>
        private void VScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;
            // Skips values this control set itself, since AnimateScroller writes the clamped
            // target into the bar's Value.
            if (newValue != TargetVerticalOffset)
            {
                // The difference is rounded to three places so that steps of exactly 1.0 and 0.1
                // still match after floating-point error. These two sizes are read as page and
                // line steps and are turned into real distances. For example, old 40 and new 41
                // with ViewportHeight 300 gives a target of 340, and a step of 0.1 gives 56.
                double step = Math.Round(newValue - oldValue, 3);
                if (step == 1.0)
                {
                    TargetVerticalOffset = oldValue + ViewportHeight;
                }
                else if (step == -1.0)
                {
                    TargetVerticalOffset = oldValue - ViewportHeight;
                }
                else if (step == 0.1)
                {
                    TargetVerticalOffset = oldValue + 16;
                }
                else if (step == -0.1)
                {
                    TargetVerticalOffset = oldValue - 16;
                }
                else
                {
                    // Any other change, such as dragging the thumb, takes the bar's new value as
                    // the target unchanged.
                    TargetVerticalOffset = newValue;
                }
            }
        }

        /// <summary>
        /// Same mapping as the vertical handler, with ViewportWidth used for page steps and 16 for
        /// line steps.
        /// </summary>
        private void HScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;
            if (newValue != TargetHorizontalOffset)
            {
                double step = Math.Round(newValue - oldValue, 3);
                if (step == 1.0)
                {
                    TargetHorizontalOffset = oldValue + ViewportWidth;
                }
                else if (step == -1.0)
                {
                    TargetHorizontalOffset = oldValue - ViewportWidth;
                }
                else if (step == 0.1)
                {
                    TargetHorizontalOffset = oldValue + 16;
                }
                else if (step == -0.1)
                {
                    TargetHorizontalOffset = oldValue - 16;
                }
                else
                {
                    TargetHorizontalOffset = newValue;
                }
            }
        }

        /// <summary>
        /// Turns a wheel turn into a new target offset, clamped to the scrollable range, and marks
        /// the event handled so the base ScrollViewer does not also scroll.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //将滚轮事件转移到动画化滑轮
            var scrollViewer = sender as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }
            // Wheel input always animates, even if IsAnimate was turned off earlier.
            scrollViewer.IsAnimate = true;
            // The offset moves by a third of Delta, against its sign. A Delta of 120 (one notch
            // toward the user's screen) lowers the target by 40, and -120 raises it by 40.
            double wheelChange = e.Delta;
            // The wheel moves the horizontal bar only when it is not Disabled and there is no
            // vertical content to scroll; otherwise it moves the vertical one.
            if (scrollViewer.HorizontalScrollBarVisibility != ScrollBarVisibility.Disabled && scrollViewer.ScrollableHeight <= 0)
            {
                // Works from the current target rather than the live offset, so quick notches add
                // up even while an earlier animation is still running.
                double newHOffset = scrollViewer.TargetHorizontalOffset - wheelChange / 3;
                // Clamps to the range 0 to ScrollableWidth. For example, a target of 10 with a
                // Delta of 120 gives -30, which becomes 0.
                if (newHOffset < 0)
                {
                    scrollViewer.TargetHorizontalOffset = 0;
                }
                else if (newHOffset > scrollViewer.ScrollableWidth)
                {
                    scrollViewer.TargetHorizontalOffset = scrollViewer.ScrollableWidth;
                }
                else
                {
                    scrollViewer.TargetHorizontalOffset = newHOffset;
                }
            }
            else
            {
                // The same arithmetic is applied vertically and clamped to 0 to ScrollableHeight.
                double newVOffset = scrollViewer.TargetVerticalOffset - wheelChange / 3;
                if (newVOffset < 0)
                {
                    scrollViewer.TargetVerticalOffset = 0;
                }
                else if (newVOffset > scrollViewer.ScrollableHeight)
                {
                    scrollViewer.TargetVerticalOffset = scrollViewer.ScrollableHeight;
                }
                else
                {
                    scrollViewer.TargetVerticalOffset = newVOffset;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Turns arrow and page keys into target offsets when CanKeyboardScroll is true. Other keys
        /// leave the event unhandled, so it keeps routing.
        /// </summary>
        private void ScrollViewer_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //用键盘滚动滚动条
            var scrollViewer = sender as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }
            if (!scrollViewer.CanKeyboardScroll)
            {
                return;
            }

            // Keyboard input always animates, like the wheel.
            scrollViewer.IsAnimate = true;
            Key k = e.Key;

            // Starts from both current targets, so a key press made during an animation steps on
            // from where the last press aimed.
            Point ptNewOffset = new Point(scrollViewer.TargetHorizontalOffset, scrollViewer.TargetVerticalOffset);

            switch (k)
            {
                case Key.Down:
                    // Line steps are 16 units and page steps are one viewport; each result is
                    // clamped by NormalizeScrollPos.
                    ptNewOffset.Y = NormalizeScrollPos(scrollViewer, ptNewOffset.Y + 16, Orientation.Vertical);
                    break;
                case Key.Next:
                    ptNewOffset.Y = NormalizeScrollPos(scrollViewer, ptNewOffset.Y + scrollViewer.ViewportHeight, Orientation.Vertical);
                    break;
                case Key.Up:
                    ptNewOffset.Y = NormalizeScrollPos(scrollViewer, ptNewOffset.Y - 16, Orientation.Vertical);
                    break;
                case Key.Prior:
                    ptNewOffset.Y = NormalizeScrollPos(scrollViewer, ptNewOffset.Y - scrollViewer.ViewportHeight, Orientation.Vertical);
                    break;
                case Key.Right:
                    ptNewOffset.X = NormalizeScrollPos(scrollViewer, ptNewOffset.X + 16, Orientation.Horizontal);
                    break;
                case Key.Left:
                    ptNewOffset.X = NormalizeScrollPos(scrollViewer, ptNewOffset.X - 16, Orientation.Horizontal);
                    break;
                // Home, End and every unlisted key return without setting Handled.
                case Key.End:
                case Key.Home:
                    return;
                default:
                    return;
            }
            //应用新的目标位置
            if (ptNewOffset.Y != scrollViewer.TargetVerticalOffset)
            {
                scrollViewer.TargetVerticalOffset = ptNewOffset.Y;
            }
            if (ptNewOffset.X != scrollViewer.TargetHorizontalOffset)
            {
                scrollViewer.TargetHorizontalOffset = ptNewOffset.X;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Any visibility change of the vertical template bar clears both animation flags and is
        /// passed on through VisibleChanged with this control as the sender.
        /// </summary>
        private void LanneliaAnimationScrollViewer_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = sender as LanneliaAnimationScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.IsAnimateVerticalScroll = false;
                scrollViewer.IsAnimateHorizontalScroll = false;
            }
            if (VisibleChanged != null)
            {
                VisibleChanged(this, e);
            }
        }

        /// <summary>
        /// 置动画滑动纵轴位置的目标偏离值
        /// </summary>
        private static void OnTargetVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // The incoming value is clamped into the vertical bar's Minimum to Maximum range. A
            // NaN makes Math.Min return NaN, so NaN is caught here and replaced by Minimum.
            double newValue = Math.Min(scrollViewer.AniVerticalScrollBar.Maximum, (double)e.NewValue);
            if (double.IsNaN(newValue))
            {
                newValue = scrollViewer.AniVerticalScrollBar.Minimum;
            }
            else
            {
                newValue = Math.Max(scrollViewer.AniVerticalScrollBar.Minimum, newValue);
            }
            // ScrollingTime is overwritten on each target change: 300 ms when IsAnimate is true,
            // otherwise zero, so the key frame is reached at once.
            if (scrollViewer.IsAnimate)
            {
                scrollViewer.ScrollingTime = new TimeSpan(0, 0, 0, 0, 300);
            }
            else
            {
                scrollViewer.ScrollingTime = new TimeSpan(0);
            }
            // The clamped value is passed on and is not written back, so TargetVerticalOffset can
            // stay outside the bar's range.
            scrollViewer.AnimateScroller(scrollViewer, newValue, true);
        }

        /// <summary>
        /// 置动画滑动横轴位置的目标偏离值
        /// </summary>
        private static void OnTargetHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // The value is clamped to the horizontal bar's range in the same way, but without the
            // NaN case.
            double newValue = Math.Min(scrollViewer.AniHorizontalScrollBar.Maximum, (double)e.NewValue);
            newValue = Math.Max(scrollViewer.AniHorizontalScrollBar.Minimum, newValue);
            if (scrollViewer.IsAnimate)
            {
                scrollViewer.ScrollingTime = new TimeSpan(0, 0, 0, 0, 300);
            }
            else
            {
                scrollViewer.ScrollingTime = new TimeSpan(0);
            }
            scrollViewer.AnimateScroller(scrollViewer, newValue, false);
        }

        /// <summary>
        /// Runs on each animation frame of VerticalScrollOffset and moves the real scroll position
        /// to that frame's value.
        /// </summary>
        private static void OnVerticalScrollOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
            // The animation's last value equals the bar's Value set in AnimateScroller, so a match
            // marks the end of the animation and raises ComplateAnimate.
            if (scrollViewer.AniVerticalScrollBar.Value == (double)e.NewValue)
            {
                scrollViewer.IsAnimateVerticalScroll = false;
                scrollViewer.ComplateScrollAnimation();
            }
        }

        private static void OnHorizontalScrollOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scrollViewer = d as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // Same frame-by-frame step for the horizontal axis.
            scrollViewer.ScrollToHorizontalOffset((double)e.NewValue);
            if (scrollViewer.AniHorizontalScrollBar.Value == (double)e.NewValue)
            {
                scrollViewer.IsAnimateHorizontalScroll = false;
                scrollViewer.ComplateScrollAnimation();
            }
        }

        /// <summary>
        /// 公共接口，类初始化
        /// </summary>
        public void Init()
        {
            // Writing the targets resets both axes through their callbacks. A dependency property
            // callback fires only when the value changes, so an axis already at 0 does nothing.
            TargetVerticalOffset = 0;
            TargetHorizontalOffset = 0;
        }

        /// <summary>
        /// 公共接口，完成滚动动画事件
        /// </summary>
        public void ComplateScrollAnimation()
        {
            // Raised with null event arguments, so handlers must not rely on the args.
            if (ComplateAnimate != null)
            {
                ComplateAnimate(this, null);
            }
        }


        /// <summary>
        /// Requires the template to supply PART_AniVerticalScrollBar, since its IsVisibleChanged is
        /// attached without a null check.
        /// </summary>
        private void RegisterEvent()
        {
            if (AniVerticalScrollBar != null)
            {
                AniVerticalScrollBar.ValueChanged += VScrollBar_ValueChanged;
            }
            if (AniHorizontalScrollBar != null)
            {
                AniHorizontalScrollBar.ValueChanged += HScrollBar_ValueChanged;
            }
            // The handlers are attached to this control, so the sender cast in each handler yields
            // this instance.
            PreviewMouseWheel += ScrollViewer_PreviewMouseWheel;
            PreviewKeyDown += ScrollViewer_PreviewKeyDown;
            AniVerticalScrollBar.IsVisibleChanged += LanneliaAnimationScrollViewer_IsVisibleChanged;
        }

        /// <summary>
        /// Detaches the wheel, key and visibility handlers.
        /// </summary>
        private void UnregisterEvent()
        {
            PreviewMouseWheel -= ScrollViewer_PreviewMouseWheel;
            PreviewKeyDown -= ScrollViewer_PreviewKeyDown;
            if (AniVerticalScrollBar != null)
            {
                AniVerticalScrollBar.IsVisibleChanged -= LanneliaAnimationScrollViewer_IsVisibleChanged;
            }
        }

        /// <summary>
        /// 判断滚动条是否超出范围，并返回正确的数值
        /// </summary>
        private double NormalizeScrollPos(LanneliaAnimationScrollViewer thisScroll, double scrollChange, Orientation orientation)
        {
            // Clamps a proposed offset to the range 0 to ScrollableHeight or 0 to ScrollableWidth.
            // For example, 396 with ScrollableHeight 390 gives 390, -10 gives 0, and any positive
            // value gives 0 when nothing can scroll.
            double newScrollValue = scrollChange;
            if (scrollChange < 0)
            {
                newScrollValue = 0.0;
            }
            if (orientation == Orientation.Vertical)
            {
                if (scrollChange > thisScroll.ScrollableHeight)
                {
                    newScrollValue = thisScroll.ScrollableHeight;
                }
            }
            else
            {
                if (scrollChange > thisScroll.ScrollableWidth)
                {
                    newScrollValue = thisScroll.ScrollableWidth;
                }
            }
            return newScrollValue;
        }

        /// <summary>
        /// 动画位置变化
        /// </summary>
        private void AnimateScroller(object objectToScroll, double newValue, bool isVertical)
        {
            var scrollViewer = objectToScroll as LanneliaAnimationScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            // The TimeSpan converts implicitly to a KeyTime, so a zero duration puts the single
            // key frame at time 0.
            KeyTime keyTime = scrollViewer.ScrollingTime;
            KeySpline keySpline = scrollViewer.ScrollingSpline;
            if (isVertical)
            {
                // A single spline key frame with no starting value, so the animation runs from the
                // property's current value, including one that is mid-animation.
                var toDoubleAnimation = new DoubleAnimationUsingKeyFrames();
                var toDoubleKeyFrame = new SplineDoubleKeyFrame(newValue, keyTime, keySpline);
                toDoubleAnimation.KeyFrames.Add(toDoubleKeyFrame);
                // The bar shows the target at once, while the content catches up through the
                // animation. OnVerticalScrollOffsetChanged compares against this value to detect
                // completion.
                scrollViewer.AniVerticalScrollBar.Value = newValue;
                // When the offset is already at the target, no animation starts and no completion
                // event is raised.
                if (scrollViewer.VerticalScrollOffset == newValue)
                {
                    scrollViewer.IsAnimateVerticalScroll = false;
                    return;
                }
                // BeginAnimation's default handoff replaces a running animation on the same
                // property, so the new run starts from the current animated value.
                scrollViewer.BeginAnimation(VerticalScrollOffsetProperty, toDoubleAnimation);

                // Set after BeginAnimation; OnVerticalScrollOffsetChanged clears it when the last
                // frame lands on the target.
                scrollViewer.IsAnimateVerticalScroll = true;
            }
            else
            {
                var toDoubleAnimation = new DoubleAnimationUsingKeyFrames();
                var toDoubleKeyFrame = new SplineDoubleKeyFrame(newValue, keyTime, keySpline);
                toDoubleAnimation.KeyFrames.Add(toDoubleKeyFrame);
                // The horizontal axis follows the same order: show the target on the bar, skip if
                // already there, otherwise animate HorizontalScrollOffset.
                scrollViewer.AniHorizontalScrollBar.Value = newValue;
                if (scrollViewer.HorizontalScrollOffset == newValue)
                {
                    scrollViewer.IsAnimateHorizontalScroll = false;
                    return;
                }
                scrollViewer.BeginAnimation(HorizontalScrollOffsetProperty, toDoubleAnimation);
                scrollViewer.IsAnimateHorizontalScroll = true;
            }
        }
    }


    /// <summary>
    /// Converts a bound value to a double and subtracts 200; for example, 350 becomes 150. It is
    /// one-way, and ProvideValue lets XAML use it inline as a markup extension.
    /// </summary>
    public class TimelineOffsetConverter : MarkupExtension, System.Windows.Data.IValueConverter
    {
        #region IValueConverter

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToDouble(value) - 200.0;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        private static TimelineOffsetConverter _instance;

        #region MarkupExtension

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
        /// <returns>
        /// The object value to set on the property where the extension is applied.
        /// </returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Every markup use gets one shared instance, created lazily on first use.
            return _instance ?? (_instance = new TimelineOffsetConverter());
        }

        #endregion
    }


}
