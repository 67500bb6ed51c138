/*
 * Shows content whose drawing comes from RenderEventOccured subscribers, which receive the
 * DrawingContext after the base control has rendered. The mouse handlers turn the left button into
 * a press-and-click cycle kept in IsPressed. Pressing raises DownClicked once, releasing raises
 * Clicked only while still pressed, and leaving the control clears the press so that no click
 * follows. MeasureOverride reads the optional DefaultWidth and DefaultHeight according to
 * MeasureMode. Dispose unhooks the mouse handlers and clears the defaults and the cached
 * automation peer.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// 이미지 표시 위젯
    /// </summary>
    public sealed class OwnerDrawWidgetImpl : ContentControl, IDisposable, IEventLocker, IMeasureSupportable
    {
        /// <summary>
        /// Border 보임/숨김 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty BorderVisibilityProperty =
             DependencyProperty.Register("BorderVisibility", typeof(bool), typeof(OwnerDrawWidgetImpl), new PropertyMetadata(false));

        /// <summary>
        /// Checkable DependencyProperty
        /// </summary>
        public static readonly DependencyProperty CheckableProperty =
            DependencyProperty.Register("Checkable", typeof(bool), typeof(OwnerDrawWidgetImpl), new PropertyMetadata(false));

        /// <summary>
        /// IsChecked DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(OwnerDrawWidgetImpl), new PropertyMetadata(false));

        /// <summary>
        /// IsPressed DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(OwnerDrawWidgetImpl), new PropertyMetadata(false));

        /// <summary>
        /// Automation Peer 객체
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// Border 보임/숨김
        /// </summary>
        public bool BorderVisibility
        {
            get
            {
                return (bool)this.GetValue(BorderVisibilityProperty);
            }

            set
            {
                this.SetValue(BorderVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 체크 가능 여부
        /// </summary>
        public bool Checkable
        {
            get
            {
                return (bool)this.GetValue(CheckableProperty);
            }

            set
            {
                this.SetValue(CheckableProperty, value);
            }
        }

        /// <summary>
        /// 체크됨/체크해제
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return (bool)this.GetValue(IsCheckedProperty);
            }

            set
            {
                this.SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// 눌림 여부
        /// </summary>
        public bool IsPressed
        {
            get
            {
                return (bool)this.GetValue(IsPressedProperty);
            }

            set
            {
                this.SetValue(IsPressedProperty, value);
            }
        }

        /// <summary>
        /// Set Default width..
        /// </summary>
        public double? DefaultWidth { private get; set; }

        /// <summary>
        /// Set Default Height
        /// </summary>
        public double? DefaultHeight { private get; set; }

        /// <summary>
        /// Disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// OnRender Event Occured
        /// </summary>
        public event ItemEventHandler<DrawingContext> RenderEventOccured;

        /// <summary>
        /// Clicked Event
        /// </summary>
        public event RoutedEventHandler Clicked;

        /// <summary>
        /// Down Clicked Event
        /// </summary>
        public event MouseButtonEventHandler DownClicked;

        /// <summary>
        /// 정적 생성자
        /// </summary>
        static OwnerDrawWidgetImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OwnerDrawWidgetImpl), new FrameworkPropertyMetadata(typeof(OwnerDrawWidgetImpl)));
        }

        /// <summary>
        /// 생성자
        /// </summary>
        public OwnerDrawWidgetImpl()
        {
            // The three mouse handlers attached here are the same ones that UnregisterEvent
            // detaches during Dispose.
            this.MouseLeftButtonDown += OwnerDrawWidgetImpl_MouseLeftButtonDown;
            this.MouseLeftButtonUp += OwnerDrawWidgetImpl_MouseLeftButtonUp;
            this.MouseLeave += OwnerDrawWidgetImpl_MouseLeave;
        }

        /// <summary>
        /// 해제 패턴
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose Pattern
        /// </summary>
        /// <param name="disposing">disposing flag</param>
        private void Dispose(bool disposing)
        {
            // A second Dispose call does nothing, so the handlers are detached only once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // Clearing both defaults sends any later measure pass straight to the base
                // MeasureOverride.
                DefaultWidth = null;
                DefaultHeight = null;

                this.automationPeer = null;
            }

            disposed = true;
        }

        /// <summary>
        /// 등록한 이벤트 핸들러 제거
        /// </summary>
        private void UnregisterEvent()
        {
            this.MouseLeftButtonDown -= OwnerDrawWidgetImpl_MouseLeftButtonDown;
            this.MouseLeftButtonUp -= OwnerDrawWidgetImpl_MouseLeftButtonUp;
            this.MouseLeave -= OwnerDrawWidgetImpl_MouseLeave;

            RenderEventOccured.Dispose();
            Clicked.Dispose();
            DownClicked.Dispose();
        }

        /// <summary>
        /// 이벤트 잠금 플래그
        /// </summary>
        public bool IsEventLock { get; set; }

        /// <summary>
        /// 위젯 측정 모드
        /// </summary>
        private MeasureMode measureMode;

        /// <summary>
        /// Chooses the branch taken in MeasureOverride; any mode other than DialogMin or
        /// DialogDefault measures as if no defaults were set.
        /// </summary>
        public MeasureMode MeasureMode
        {
            get
            {
                return this.measureMode;
            }

            set
            {
                this.measureMode = value;
            }
        }

        /// <summary>
        /// 위젯 측정 기본값 사용 여부
        /// </summary>
        public bool IsSupportDefaultWidth
        {
            get
            {
                // A null DefaultWidth compares unequal to 0.0, so this is true whenever
                // DefaultWidth is unset or nonzero and false only when it is exactly 0.
                if (DefaultWidth == 0.0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 리사이즈 가능여부
        /// </summary>
        public bool IsResizeable
        {
            get
            {
                // The widget always reports itself as not resizable.
                return false;
            }
        }

        /// <summary>
        /// Automation Peer 생성
        /// </summary>
        /// <returns>Automation Peer</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created on first request and the same instance is returned afterwards,
            // until Dispose clears it.
            if (this.automationPeer == null)
            {
                this.automationPeer = new OwnerDrawWidgetImplAutomationPeer(this);
            }

            return this.automationPeer;
        }

        /// <summary>
        /// Measure Override
        /// </summary>
        /// <param name="constraint">size constraint</param>
        /// <returns>Result Size</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // With neither default set, MeasureMode is ignored and measuring is left to the base
            // control.
            if (!DefaultWidth.HasValue && !DefaultHeight.HasValue)
            {
                return base.MeasureOverride(constraint);
            }

            switch (this.MeasureMode)
            {
                // Each dimension that has a default is fixed at 100, both in the size offered to
                // the content and in the size reported. For example, with only DefaultWidth set
                // and a constraint of 400x300, the content is measured at 100x300, and the result
                // is 100 wide and as tall as the content's desired height.
                case MeasureMode.DialogMin:
                    {
                        Size restrictSize =
                            base.MeasureOverride(
                                               new Size(
                                                   DefaultWidth.HasValue ? 100 : constraint.Width,
                                                   DefaultHeight.HasValue ? 100 : constraint.Height));

                        return new Size(
                            DefaultWidth.HasValue ? 100 : restrictSize.Width,
                            DefaultHeight.HasValue ? 100 : restrictSize.Height);
                    }

                case MeasureMode.DialogDefault:
                    {
                        // Each missing default falls back to the constraint in the same dimension.
                        double defaultWidth = DefaultWidth.HasValue ? DefaultWidth.Value : constraint.Width;
                        double defaultHeight = DefaultHeight.HasValue ? DefaultHeight.Value : constraint.Height;

                        // An explicit Width or Height wins. Otherwise an infinite constraint is
                        // replaced by the default, and a finite one by the larger of the two. For
                        // example, DefaultWidth 200 with a width constraint of 150 offers 200, and
                        // with an infinite constraint it also offers 200.
                        Size restrictSize =
                                base.MeasureOverride(
                                            new Size(
                                                !double.IsNaN(this.Width) ? this.Width : double.IsInfinity(constraint.Width) ? defaultWidth : Math.Max(defaultWidth, constraint.Width),
                                                !double.IsNaN(this.Height) ? this.Height : double.IsInfinity(constraint.Height) ? defaultHeight : Math.Max(defaultHeight, constraint.Height)));

                        // The reported size is never smaller than a set default. For example,
                        // DefaultWidth 200 with a desired content width of 180 reports 200, and
                        // with 260 it reports 260. An explicit Width is reported unchanged.
                        return new Size(
                            !double.IsNaN(this.Width) ? this.Width : DefaultWidth.HasValue ? Math.Max(DefaultWidth.Value, restrictSize.Width) : restrictSize.Width,
                            !double.IsNaN(this.Height) ? this.Height : DefaultHeight.HasValue ? Math.Max(DefaultHeight.Value, restrictSize.Height) : restrictSize.Height);
                    }
            }

            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// 랜더 시 일어나는 이벤트
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Without a subscriber the widget draws only what its base control renders.
            if (this.RenderEventOccured != null)
            {
                this.RenderEventOccured(this, drawingContext);
            }
        }

        /// <summary>
        /// 마우스 다운시
        /// </summary>
        /// <param name="sender">sender 객체</param>
        /// <param name="e">이벤트 인자</param>
        private void OwnerDrawWidgetImpl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DownClicked fires only on the change from not pressed to pressed, so a repeated down
            // event while still pressed raises it once.
            if (this.IsPressed == false && this.DownClicked != null)
            {
                this.DownClicked(this, e);
            }

            // Sets the pressed state that the button-up and leave handlers check.
            this.IsPressed = true;
        }

        /// <summary>
        /// 마우스 떼면
        /// </summary>
        /// <param name="sender">sender 객체</param>
        /// <param name="e">이벤트 인자</param>
        private void OwnerDrawWidgetImpl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicked fires only if the button went down on this control and the pointer has not
            // left it since; an up event without a matching down is ignored.
            if (this.IsPressed == true && this.Clicked != null)
            {
                this.Clicked(this, e);
            }

            // Every button-up ends the press, whether or not a click was raised.
            this.IsPressed = false;
        }

        /// <summary>
        /// 마우스 커서 벗어나면
        /// </summary>
        /// <param name="sender">sender 객체</param>
        /// <param name="e">이벤트 인자</param>
        private void OwnerDrawWidgetImpl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the control cancels a press in progress, so releasing the button afterwards
            // raises no Clicked.
            this.IsPressed = false;
        }
    }
}
