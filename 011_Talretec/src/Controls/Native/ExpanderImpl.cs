/*
 * A WPF Expander that shows or hides its content when the template's header is pressed, either at
 * once or by sliding and fading the content while the arrow image turns between 0 and 90 degrees.
 * OnApplyTemplate finds the template parts, hooks the header and check-rect mouse handlers, and
 * records any enclosing ScrollImpl, DialogImpl and PopupBorder. Each toggle then resizes those
 * containers using the content height saved at collapse and the scroll sizes taken before the
 * collapse animation. The isAni flag blocks further toggles until an animation's completion
 * handler runs. Changes to IsChecked are forwarded through Commanding unless IsEventLock is set,
 * and measuring keeps the last expanded width while collapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using System.Windows.Automation;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    [TemplatePart(Name = "PART_Header", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_Content", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_Expander", Type = typeof(ImageImpl))]
    public sealed class ExpanderImpl : Expander, Widgets.IEventLocker, Widgets.IMeasureSupportable
    {
        #region Fields

        /// <summary>
        /// Source of the skin dictionary that gives the animation duration; it is set to null on
        /// Dispose, so an animated toggle after Dispose would fail.
        /// </summary>
        private Engine Engine { get; set; }
        private FrameworkElement partContent;
        private ImageImpl partExpander;
        private FrameworkElement partCheck;
        private FrameworkElement partHeader;
        /// <summary>
        /// True from the start of an animated toggle until its completion handler runs; while it is
        /// set, OnPartHeaderMouseDown returns at once, so clicks during an animation are ignored.
        /// </summary>
        private bool isAni = false;
        /// <summary>
        /// Last rendered width while expanded, used by MeasureOverride when collapsed; 0 means the
        /// control has not yet been rendered expanded, and then no width is imposed.
        /// </summary>
        private double expandWidth = 0.0;

        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(String), typeof(ExpanderImpl),
           new PropertyMetadata(null as PropertyChangedCallback));

        public String Caption
        {
            get { return (String)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
        /// <summary>
        /// Defaults to null, and a null value is never toggled by the check rect, so checking only
        /// works once a bool has been assigned.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(Nullable<bool>), typeof(ExpanderImpl),
           new PropertyMetadata(null as Nullable<bool>, OnCheckedChanged));

        public Nullable<bool> IsChecked
        {
            get { return (Nullable<bool>)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(ExpanderImpl),
           new PropertyMetadata(ContainerType.None));

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// Content ActualHeight saved when collapsing; expanding uses it to tell the dialog or
        /// popup how far to grow. The non-animated path clears it after expanding, and null means
        /// no collapse height is held.
        /// </summary>
        private Nullable<double> OldContentHeight { get; set; }

        /// <summary>
        /// Scroll extent and viewport taken at the start of an animated collapse, before the
        /// content shrinks; the collapse completion handler and the next expand compare against
        /// them.
        /// </summary>
        private double oldScrollExtentHeight;
        private double oldScrollViewPortHeight;

        /// <summary>
        /// Enclosing containers found once in OnApplyTemplate; each stays null when the control is
        /// not inside one, and every resize branch checks for that.
        /// </summary>
        private ScrollImpl scrollImpl = null;
        private DialogImpl dialogImpl = null;
        private PopupBorder popupBorder = null;
        #endregion

        #region Constructors

        /// <summary>
        /// Raised by OnCheckedChanged with the original property-change arguments, so handlers see
        /// both the old and new IsChecked.
        /// </summary>
        public event DependencyPropertyChangedEventHandler Commanding = null;
        public bool IsEventLock { get; set; }

        /// <summary>
        /// When IsEventLock is true the change is still stored but Commanding is not raised, which
        /// lets code set IsChecked without triggering a command.
        /// </summary>
        static void OnCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ExpanderImpl control = (ExpanderImpl)d;
            if (control.IsEventLock)
            {
                return;
            }
            if (control.Commanding != null)
            {
                control.Commanding(control, e);
            }
        }
        public bool IsSupportAni { get; set; }
        static ExpanderImpl()
        {
            // Makes WPF look up the default style and template by this type rather than by
            // Expander.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpanderImpl), new FrameworkPropertyMetadata(typeof(ExpanderImpl)));
        }
        public ExpanderImpl(Engine engine)
        {
            Engine = engine;
            // Starts expanded, so ResetRotateTransform first shows the arrow at 90 degrees.
            IsExpanded = true;
        }
        public void Dispose()
        {
            Dispose(true);
        }
        private bool disposed;
        /// <summary>
        /// Runs once: the disposed flag turns a second call into a no-op. Handlers are removed
        /// before the part references are cleared, because UnregisterEvent needs partCheck and
        /// partHeader. Content is disposed when it is IDisposable.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                Caption = null;
                OldContentHeight = null;
                if (Content != null && Content is IDisposable)
                {
                    (Content as IDisposable).Dispose();
                }
                partContent = null;
                if (partExpander != null)
                {
                    partExpander.Dispose();
                    partExpander = null;
                }
                partCheck = null;
                partHeader = null;
                Content = null;
                if (Engine != null)
                {
                    Engine = null;
                }
                scrollImpl = null;
                dialogImpl = null;
                popupBorder = null;
                automationPeer = null;
            }
            disposed = true;
        }
        private void UnregisterEvent()
        {
            if (partCheck != null)
            {
                partCheck.MouseLeftButtonDown -= partCheck_MouseLeftButtonDown;
            }
            if (partHeader != null)
            {
                partHeader.MouseDown -= partHeader_MouseDown;
                partHeader.MouseEnter -= partHeader_MouseEnter;
                partHeader.MouseUp -= partHeader_MouseUp;
            }
            ExtensionMethods.Dispose(Commanding);
        }

        private Talretec.Controls.Widgets.MeasureMode measureMode;
        public Talretec.Controls.Widgets.MeasureMode MeasureMode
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
        public bool IsSupportDefaultWidth { get { return true; } }
        public bool IsResizeable { get { return false; } }

        private AutomationPeer automationPeer;
        /// <summary>
        /// The peer is cached, so repeated requests return the same instance until Dispose clears
        /// it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ExpanderImplAutomationPeer(this);
            }
            return automationPeer;
        }
        /// <summary>
        /// CheckRect is optional and null-checked, but PART_Header is cast and subscribed without a
        /// check, so the template must supply it. Ancestor lookups happen here, so they reflect the
        /// tree at template time.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            partCheck = GetTemplateChild("CheckRect") as FrameworkElement;
            if (partCheck != null)
            {
                partCheck.MouseLeftButtonDown += new MouseButtonEventHandler(partCheck_MouseLeftButtonDown);
            }
            partHeader = (FrameworkElement)Template.FindName("PART_Header", this);
            partContent = (FrameworkElement)Template.FindName("PART_Content", this);
            partExpander = (ImageImpl)Template.FindName("PART_Expander", this);

            partHeader.MouseDown += new MouseButtonEventHandler(partHeader_MouseDown);
            partHeader.MouseEnter += new MouseEventHandler(partHeader_MouseEnter);
            partHeader.MouseUp += partHeader_MouseUp;

            scrollImpl = Util.FindParent<ScrollImpl>(this);
            dialogImpl = Util.FindParent<DialogImpl>(this);
            popupBorder = Util.FindParent<PopupBorder>(this);

            // Sets the arrow's pivot and angle to match the initial IsExpanded before the first
            // arrange.
            this.ResetRotateTransform();
        }
        /// <summary>
        /// Only inside a WidgetMenuItemImpl: a mouse-up is marked handled when the control is
        /// collapsed, or when it lands outside the single child of a Border or Grid content part.
        /// That keeps such releases from bubbling to ancestors such as the menu item, so only
        /// releases over the real content get through.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (Util.FindParent<WidgetMenuItemImpl>(this) != null)
            {
                if (!IsExpanded)
                {
                    e.Handled = true;
                    return;
                }
                if (partContent != null && partContent is Border && (partContent as Border).Child != null && !Util.Contains((partContent as Border).Child as FrameworkElement, e))
                {
                    e.Handled = true;
                    return;
                }
                // The Grid case applies only when the grid holds exactly one child; with more
                // children the release is left to bubble.
                if (partContent != null && partContent is Grid && (partContent as Grid).Children.Count == 1 && (partContent as Grid).Children[0] != null && !Util.Contains((partContent as Grid).Children[0] as FrameworkElement, e))
                {
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Hovering the header reports a focus change to UI Automation, but only when a client
        /// listens, so no peer is created otherwise.
        /// </summary>
        private void partHeader_MouseEnter(object sender, MouseEventArgs e)
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                ExpanderImplAutomationPeer peer = (UIElementAutomationPeer.CreatePeerForElement(this) as ExpanderImplAutomationPeer);
                if (peer != null)
                {
                    peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                }
            }
        }
        /// <summary>
        /// In DialogMin mode outside a dialog, the content's desired height is removed from the
        /// result. While collapsed, the remembered expanded width is reported when the width is
        /// unbounded or equals it. Example: expanded at 200 wide and then collapsed, a measure with
        /// infinite width returns 200 rather than the narrower header width.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size sz = base.MeasureOverride(constraint);
            if (this.MeasureMode == Widgets.MeasureMode.DialogMin && this.dialogImpl == null)
            {
                // Assumes the template has been applied, since partContent is used without a null
                // check.
                sz.Height -= partContent.DesiredSize.Height;
            }
            if (!IsExpanded && expandWidth > 0.0)
            {
                if (constraint.Width == double.PositiveInfinity || constraint.Width == expandWidth)
                {
                    sz.Width = expandWidth;
                }
            }
            return sz;
        }
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Recorded only while expanded, so a narrower collapsed render never overwrites the
            // saved width.
            if (IsExpanded)
            {
                expandWidth = sizeInfo.NewSize.Width;
            }
        }
        protected override void OnExpanded()
        {
            base.OnExpanded();
            // On the non-animated path the arrow snaps to 90 degrees here; collapsing relies on
            // the next arrange to set 0.
            ResetRotateTransform();
        }
        protected override void OnCollapsed()
        {
            base.OnCollapsed();
        }
        private void partCheck_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A null value stays null, and true and false swap; the event is marked handled so the
            // press does not bubble further to ancestors.
            if (IsChecked != null)
                IsChecked = IsChecked == null ? (bool?)null : !IsChecked.GetValueOrDefault();
            e.Handled = true;
        }
        /// <summary>
        /// Captures the mouse so the matching MouseUp reaches the header, where partHeader_MouseUp
        /// releases the capture; the toggle happens on press, not release.
        /// </summary>
        private void partHeader_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            FrameworkElement sourceElement = sender as FrameworkElement;
            if (sourceElement != null && !sourceElement.IsMouseCaptured)
                sourceElement.CaptureMouse();
            OnPartHeaderMouseDown();
        }
        /// <summary>
        /// Public entry that toggles just like a header press, but only when the content part
        /// exists and the control sits inside a DialogImpl.
        /// </summary>
        public void OnExpanding()
        {
            if (partContent == null || dialogImpl == null)
                return;
            OnPartHeaderMouseDown();
        }
        /// <summary>
        /// Without animation, IsExpanded flips at once and the dialog gets the content height,
        /// negative to shrink and positive to grow. Example: content 120 high gives
        /// ResetDialogHeight(-120, …) on collapse and ResetDialogHeight(120, …) on expand, after
        /// which the saved height is cleared. With animation, isAni is set and the completion
        /// handlers finish the work.
        /// </summary>
        public void OnPartHeaderMouseDown()
        {
            if (isAni)
                return;
            if (!IsSupportAni)
            {
                if (IsExpanded)
                {
                    OldContentHeight = partContent.ActualHeight;
                    IsExpanded = false;
                    if (dialogImpl != null)
                    {
                        dialogImpl.ResetDialogHeight(OldContentHeight.Value * -1, true, true);
                    }
                }
                else
                {
                    IsExpanded = true;
                    if (dialogImpl != null)
                    {
                        // Falls back to the current ActualHeight when expanding without an earlier
                        // recorded collapse.
                        dialogImpl.ResetDialogHeight(OldContentHeight.HasValue ? OldContentHeight.Value : partContent.ActualHeight, true, true);
                    }
                    OldContentHeight = null;
                }
                return;
            }
            // During an animated collapse IsExpanded stays true until collapseAni_Completed, so
            // the content stays laid out while it slides up; the scroll sizes are captured before
            // any change.
            if (IsExpanded)
            {
                isAni = true;
                // The skin dictionary must hold a Duration under this key, or the cast throws.
                Duration duration = (Duration)Engine.SkinManager.Dic["_Expander.Duration"];
                OldContentHeight = partContent.ActualHeight;
                if (scrollImpl != null)
                {
                    oldScrollExtentHeight = scrollImpl.ExtentHeight;
                    oldScrollViewPortHeight = scrollImpl.ViewportHeight;
                }
                AnimationUtil.Up(partContent, duration, new EventHandler(collapseAni_Completed));
                AnimationUtil.FadeOut(partContent, duration);
                // Turns the arrow from 90 to 0 degrees, the same angles that ResetRotateTransform
                // uses for expanded and collapsed.
                AnimationUtil.Rotate(partExpander, duration, 90, 0);
            }
            else
            {
                // During an animated expand the containers are grown first, and IsExpanded is then
                // set true at once so the content is laid out before it slides down.
                isAni = true;
                if (scrollImpl == null)
                {
                    if (dialogImpl != null)
                    {
                        dialogImpl.ResetDialogHeight(OldContentHeight.HasValue ? OldContentHeight.Value : partContent.ActualHeight, true, false);
                    }
                }
                else if (scrollImpl != null && popupBorder != null && (popupBorder.ResizeType != ResizeType.HVOnly))
                {
                    if (OldContentHeight.HasValue)
                    {
                        double contentActualHeight = OldContentHeight.Value;
                        double scrollExtentHeight = scrollImpl.ExtentHeight + contentActualHeight;
                        // Three cases choose how far the popup root grows, each capped by
                        // CalcMaxHeightForExpander. A null DefaultHeight makes the first test
                        // false. First case: the default height is below the current extent, so
                        // the viewport is brought up to the default height. Example: root 300,
                        // DefaultHeight 250, viewport 200 gives 350.
                        if (0 < scrollImpl.DefaultHeight && scrollImpl.DefaultHeight < scrollImpl.ExtentHeight)
                        {
                            double toHeight = popupBorder.partRoot.Height + scrollImpl.DefaultHeight.Value - scrollImpl.ViewportHeight;
                            popupBorder.partRoot.Height = Math.Min(toHeight, popupBorder.CalcMaxHeightForExpander());
                        }
                        else if (oldScrollViewPortHeight < scrollExtentHeight && scrollImpl.ViewportHeight < oldScrollViewPortHeight)
                        {
                            double toHeight = popupBorder.partRoot.Height + oldScrollViewPortHeight - scrollImpl.ViewportHeight;
                            popupBorder.partRoot.Height = Math.Min(toHeight, popupBorder.CalcMaxHeightForExpander());
                        }
                        else if (scrollImpl.ViewportHeight < scrollExtentHeight)
                        {
                            double toHeight = popupBorder.partRoot.Height + scrollExtentHeight - scrollImpl.ExtentHeight;
                            popupBorder.partRoot.Height = Math.Min(toHeight, popupBorder.CalcMaxHeightForExpander());
                        }
                    }
                }
                Duration duration = (Duration)Engine.SkinManager.Dic["_Expander.Duration"];
                IsExpanded = true;
                AnimationUtil.Down(partContent, duration, new EventHandler(expandAni_Completed));
                AnimationUtil.FadeIn(partContent, duration);
                AnimationUtil.Rotate(partExpander, duration, 0, 90);
            }
        }
        private void partHeader_MouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            FrameworkElement sourceElement = sender as FrameworkElement;
            if (sourceElement != null && sourceElement.IsMouseCaptured)
                sourceElement.ReleaseMouseCapture();
        }
        /// <summary>
        /// Collapse finishes only here: IsExpanded becomes false and isAni is cleared. A dialog
        /// shrinks by the saved height when there is no scroll viewer or vertical scrolling is
        /// disabled. Otherwise a resizable popup loses the space the viewport would leave empty.
        /// Example: old extent 400 and content 150 leave 250; with viewport 300 the root shrinks by
        /// 50.
        /// </summary>
        private void collapseAni_Completed(object sender, EventArgs e)
        {
            IsExpanded = false;
            isAni = false;
            if ((scrollImpl == null && dialogImpl != null) ||
                (scrollImpl != null && scrollImpl.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled && dialogImpl != null))
            {
                dialogImpl.ResetDialogHeight(OldContentHeight.Value * -1, true, true);
            }
            else if (scrollImpl != null && popupBorder != null && popupBorder.ResizeType != ResizeType.HVOnly)
            {
                double scrollExtentHeight = Math.Max(oldScrollExtentHeight - OldContentHeight.Value, 0.0);
                if (scrollExtentHeight < scrollImpl.ViewportHeight)
                {
                    popupBorder.partRoot.Height -= scrollImpl.ViewportHeight - scrollExtentHeight;
                }
            }
        }
        /// <summary>
        /// The dialog is always notified with (0.0, false, true). If no collapse height was saved,
        /// the content is grown into place: by its actual height in a popup with a scroll viewer,
        /// or by its desired height in a dialog without one.
        /// </summary>
        private void expandAni_Completed(object sender, EventArgs e)
        {
            isAni = false;
            if (dialogImpl != null)
            {
                dialogImpl.ResetDialogHeight(0.0, false, true);
            }
            if (!OldContentHeight.HasValue && scrollImpl != null)
            {
                double scrollExtentHeight = scrollImpl.ExtentHeight + partContent.ActualHeight;
                if (scrollImpl.ViewportHeight < scrollExtentHeight && popupBorder != null)
                {
                    double toHeight = popupBorder.partRoot.Height + scrollExtentHeight - scrollImpl.ExtentHeight;
                    popupBorder.partRoot.Height = Math.Min(toHeight, popupBorder.CalcMaxHeightForExpander());
                }
            }
            else if (!OldContentHeight.HasValue && dialogImpl != null && partContent != null)
            {
                dialogImpl.ResetDialogHeight(partContent.DesiredSize.Height, true, false);
            }
        }

        /// <summary>
        /// Keeps a RotateTransform centred on the arrow image. If the image has not been laid out
        /// yet (width 0), it is measured with unbounded space to get a size. The angle is 0 when
        /// collapsed and 90 when expanded.
        /// </summary>
        public void ResetRotateTransform()
        {
            if (partExpander != null)
            {
                if (!(partExpander.RenderTransform is RotateTransform))
                {
                    partExpander.RenderTransform = new RotateTransform();
                }
                RotateTransform rt = (RotateTransform)partExpander.RenderTransform;
                double width = partExpander.ActualWidth;
                double height = partExpander.ActualHeight;
                if (width == 0.0)
                {
                    partExpander.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    width = partExpander.DesiredSize.Width;
                    height = partExpander.DesiredSize.Height;
                }
                rt.CenterX = width / 2.0;
                rt.CenterY = height / 2.0;
                if (IsExpanded == false)
                {
                    rt.Angle = 0;
                }
                else
                {
                    rt.Angle = 90;
                }
            }
        }
        /// <summary>
        /// Reapplies the pivot and angle after every arrange, so the centre follows any change in
        /// the image's size.
        /// </summary>
        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeBounds)
        {
            System.Windows.Size result = base.ArrangeOverride(arrangeBounds);
            this.ResetRotateTransform();
            return result;
        }
        #endregion
    }
}
