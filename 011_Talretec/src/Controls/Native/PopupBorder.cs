/*
 * Frames popup content, measures it in several passes, and lets the user resize it by dragging its
 * edges. OnApplyTemplate takes the content as a PopupPanel, looks up the root border, scroll part
 * and floating bar in the template, and hooks this control's preview mouse events. MeasureOverride
 * switches the scroll part and every panel child between measure modes to find a minimum and a
 * default size. The IsClearedForMeasure and IsDefaultMeasured flags decide whether a later pass
 * measures from scratch or keeps the current width. While dragging, the mouse handlers write an
 * explicit Width and Height onto the root border, clamped to the monitor work area,
 * MinWidth/MinHeight and fixed caps.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Widgets;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Template parts are found by name in OnApplyTemplate. The floating bar is checked for null,
    /// but PART_Root is used without a check once the content is a PopupPanel and during drag
    /// resizing.
    /// </summary>
    [TemplatePart(Name = "PART_Root", Type = typeof(Border))]
    [TemplatePart(Name = "PART_Scroll", Type = typeof(ScrollImpl))]
    [TemplatePart(Name = "PART_FloatingBar", Type = typeof(Border))]
    public class PopupBorder : ContentControl, IDisposable
    {
        #region DependencyProperty

        /// <summary>
        /// With the default None, drag resizing is off and the measure pass never captures MinWidth
        /// or MinHeight.
        /// </summary>
        public static readonly DependencyProperty ResizeTypeProperty =
            DependencyProperty.Register("ResizeType",
            typeof(ResizeType),
            typeof(PopupBorder),
            new PropertyMetadata(ResizeType.None));

        /// <summary>
        /// When true, the popup grows upward: the top edge becomes the grab handle, and
        /// OwnerPopup's VerticalOffset is moved so the bottom edge stays in place.
        /// </summary>
        public static readonly DependencyProperty IsReverseProperty =
            DependencyProperty.Register("IsReverse",
            typeof(bool),
            typeof(PopupBorder),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsShadowEffectProperty =
            DependencyProperty.Register("IsShadowEffect",
            typeof(bool),
            typeof(PopupBorder),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty IsFloatingPopupProperty =
            DependencyProperty.Register("IsFloatingPopup",
            typeof(bool),
            typeof(PopupBorder),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty PopupBorderThicknessProperty = DependencyProperty.Register("PopupBorderThickness",
            typeof(Thickness),
            typeof(PopupBorder),
            new FrameworkPropertyMetadata(new Thickness(1)));

        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType",
            typeof(ContainerType),
            typeof(PopupBorder),
            new FrameworkPropertyMetadata(Talretec.Controls.ContainerType.None));

        /// <summary>
        /// 소속된 Popup 설정
        /// </summary>
        public Popup OwnerPopup { get; set; }

        public ResizeType ResizeType
        {
            get { return (ResizeType)GetValue(ResizeTypeProperty); }
            set { SetValue(ResizeTypeProperty, value); }
        }

        public bool IsReverse
        {
            get { return (bool)GetValue(IsReverseProperty); }
            set { SetValue(IsReverseProperty, value); }
        }

        public bool IsShadowEffect
        {
            get { return (bool)GetValue(IsShadowEffectProperty); }
            set { SetValue(IsShadowEffectProperty, value); }
        }

        public bool IsFloatingPopup
        {
            get { return (bool)GetValue(IsFloatingPopupProperty); }
            set { SetValue(IsFloatingPopupProperty, value); }
        }

        public Thickness PopupBorderThickness
        {
            get { return (Thickness)GetValue(PopupBorderThicknessProperty); }
            set { SetValue(PopupBorderThicknessProperty, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        #endregion DependencyProperty

        #region Static Member

        /// <summary>
        /// Keys the default style to this type, so the theme style supplies the template that holds
        /// the named parts.
        /// </summary>
        static PopupBorder()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupBorder), new FrameworkPropertyMetadata(typeof(PopupBorder)));
        }

        #endregion Static Member

        #region Constructor

        #endregion Constructor

        #region Public Method

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls return at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Handlers are removed before floatingBorder is set to null, because
                // UnregisterEvent needs that reference to detach the floating bar's handler.
                this.UnregisterEvent();

                this.partRoot = null;

                if (this.partScroll != null)
                {
                    this.partScroll.Dispose();
                    this.partScroll = null;
                }

                if (this.popupPanel != null)
                {
                    this.popupPanel.Dispose();    
                    this.popupPanel = null;
                }

                this.OwnerPopup = null;

                this.floatingBorder = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            this.PreviewMouseLeftButtonDown -= PopupBorder_PreviewMouseLeftButtonDown;
            this.PreviewMouseMove -= PopupBorder_PreviewMouseMove;
            this.PreviewMouseUp -= PopupBorder_PreviewMouseUp;

            if (this.floatingBorder != null)
            {
                this.floatingBorder.PreviewMouseLeftButtonDown -= floatingBorder_PreviewMouseLeftButtonDown;
            }            

            this.FloatingButtonClick.Dispose();
        }

        /// <summary>
        /// Only content that is a PopupPanel turns on the custom measuring; any other content
        /// leaves popupPanel null, and MeasureOverride then falls back to the base measure.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.popupPanel = this.Content as PopupPanel;
            this.partRoot = this.Template.FindName("PART_Root", this) as Border;
            this.partScroll = this.Template.FindName("PART_Scroll", this) as ScrollImpl;
            this.floatingBorder = this.Template.FindName("PART_FloatingBar", this) as Border;

            if (this.floatingBorder != null)
            {
                this.floatingBorder.PreviewMouseLeftButtonDown += floatingBorder_PreviewMouseLeftButtonDown;
            }

            this.PreviewMouseLeftButtonDown += this.PopupBorder_PreviewMouseLeftButtonDown;
            this.PreviewMouseMove += PopupBorder_PreviewMouseMove;
            this.PreviewMouseUp += PopupBorder_PreviewMouseUp;
        }

        /// <summary>
        /// Setting this to false also resets IsDefaultMeasured. Trace: ResetMeasure sets it to
        /// true, the next MeasureOverride sets it back to false, and IsDefaultMeasured becomes
        /// false, so later passes keep taking the full path until IsDefaultMeasured is set to true
        /// again.
        /// </summary>
        public bool IsClearedForMeasure
        {
            set
            {
                this.isClearedForMeasure = value;
                if (!this.isClearedForMeasure)
                {
                    IsDefaultMeasured = false;
                }
            }
            get { return this.isClearedForMeasure; }
        }

        /// <summary>
        /// Setting this to true with resizing on and a PopupPanel present switches the scroll part
        /// and every child to Completed mode. It then pins the root to the current actual size
        /// minus its margins and measures again. Example: ActualWidth 300 with left and right
        /// margins of 5 gives a root width of 290.
        /// </summary>
        public bool IsDefaultMeasured
        {
            get { return this.isDefaultMeasured; }
            set
            {
                this.isDefaultMeasured = value;


                // The field is already stored when this returns, so with ResizeType None the flag
                // still changes; only the freezing step is skipped.
                if (this.ResizeType == ResizeType.None)
                {
                    return; 
                }

                if (this.isDefaultMeasured)
                {
                    if (this.popupPanel != null)
                    {
                        Util.SetMeasureMode(this.partScroll, MeasureMode.Completed);

                        foreach (FrameworkElement child in this.popupPanel.Children)
                        {
                            Util.SetMeasureMode(child, MeasureMode.Completed);
                        }


                        this.partRoot.Width = this.ActualWidth
                        - this.partRoot.Margin.Left
                        - this.partRoot.Margin.Right;

                        this.partRoot.Height = this.ActualHeight
                        - this.partRoot.Margin.Top
                        - this.partRoot.Margin.Bottom;

                        this.InvalidateMeasure();
                    }
                }
            }
        }
        


        #endregion Public Method

        #region Private Member

        public Border partRoot;

        private FrameworkElement floatingBorder;

        private ScrollImpl partScroll;

        private PopupPanel popupPanel;



        /// <summary>
        /// The grab mode chosen at mouse down; it stays fixed for the whole drag.
        /// </summary>
        private HitTestMode hitTestMode = HitTestMode.None;
        /// <summary>
        /// Screen point of the press. Every move is measured from here, not from the previous move.
        /// </summary>
        private Point start;
        /// <summary>
        /// Screen rectangle of the control at the press. New sizes are built from these edges plus
        /// the mouse delta.
        /// </summary>
        private Rect startCtrlRect;
        /// <summary>
        /// Width, in screen units, of the grab band inside each edge.
        /// </summary>
        private const int s_EdgetSize = 15;

        private bool isClearedForMeasure = false;
        private bool isDefaultMeasured = false;
       
        /// <summary>
        /// True from a captured press until the mouse is released.
        /// </summary>
        private bool isDragStarted = false;
        private bool disposed;

        #endregion Private Member

        #region Protected Method

        /// <summary>
        /// The full path runs when the control has never been rendered, when it was cleared, or
        /// when no default size has been recorded yet. It measures in DialogMin and DialogDefault
        /// modes and may set MinWidth and MinHeight. Otherwise the width is usually held at the
        /// previous desired width.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (this.popupPanel == null)
            {
                return base.MeasureOverride(constraint);
            }

            // Rows are rebuilt first, so row heights match the children's current alignment.
            this.popupPanel.UpdateChildren();

            if ((this.RenderSize.Width == 0 && this.RenderSize.Height == 0) || this.IsClearedForMeasure || !this.IsDefaultMeasured)
            {
                // Cleared before measuring; the setter also resets IsDefaultMeasured to false.
                IsClearedForMeasure = false;

                var popupBorderSize = constraint;
                
                // With more than one child, if any child fails IsSupportDefaultWidth, the children
                // are measured in DialogMin mode under the constraint. The width from that pass,
                // together with the constraint's full height, becomes the size for the default
                // pass.
                if (this.popupPanel.Children.Count > 1)
                {
                    bool handle = true;
                    foreach (FrameworkElement child in this.popupPanel.Children)
                    {
                        // The loop stops at the first child that returns false, so handle ends
                        // false whenever any child fails.
                        handle = Util.IsSupportDefaultWidth(child);
                        if (!handle)
                        {
                            break;
                        }
                    }
                    
                    if (!handle)
                    {
                        Util.SetMeasureMode(this.partScroll, MeasureMode.DialogMin);

                        foreach (FrameworkElement child in this.popupPanel.Children)
                        {
                            Util.SetMeasureMode(child, MeasureMode.DialogMin);
                        }


                        popupBorderSize = base.MeasureOverride(constraint);
                        popupBorderSize.Height = constraint.Height;
                    }
                }

                if (ResizeType != ResizeType.None)
                {
                    // Runs only while both minimums are zero. After MinHeight is set here, later
                    // passes skip this block.
                    if (this.MinWidth == 0 && this.MinHeight == 0)
                    {
                        Util.SetMeasureMode(this.partScroll, MeasureMode.DialogMin);

                        foreach (FrameworkElement child in this.popupPanel.Children)
                        {
                            Util.SetMeasureMode(child, MeasureMode.DialogMin);
                        }

                        // 100000 in each direction serves as an unbounded measure, so DesiredSize
                        // is the root's natural DialogMin size.
                        partRoot.Measure(new Size(100000, 100000));
                        var sizeTemp = partRoot.DesiredSize;
                        this.MinHeight = sizeTemp.Height;
                    }
                }



                // The pass whose result is returned always uses DialogDefault mode.
                Util.SetMeasureMode(this.partScroll, MeasureMode.DialogDefault);

                foreach (FrameworkElement child in this.popupPanel.Children)
                {
                    Util.SetMeasureMode(child, MeasureMode.DialogDefault);
                }

                var resultSize = base.MeasureOverride(popupBorderSize);
                if (ResizeType != ResizeType.None)
                {
                    // Captured only on the first full pass, so the first default width becomes the
                    // narrowest width a drag can reach.
                    if (this.MinWidth == 0)
                    {
                        this.MinWidth = resultSize.Width;
                    }
                }

                return resultSize;
            }
            else
            {
                // This branch is reached only when IsClearedForMeasure is false and
                // IsDefaultMeasured is true.
                if (this.ResizeType == ResizeType.None)
                {
                    bool handle = false;
                    foreach (FrameworkElement child in this.popupPanel.Children)
                    {
                        // The loop stops at the first child for which ContainResizeable returns
                        // true.
                        handle = Util.ContainResizeable(child);
                        if (handle)
                        {
                            break;
                        }
                    }
                    
                    if (handle)
                    {
                        return base.MeasureOverride(constraint);
                    }
                    else if (IsClearedForMeasure)
                    {
                        IsClearedForMeasure = false;
                        return base.MeasureOverride(constraint);
                    }
                    else
                    {
                        // Keeps the previously measured desired width and lets only the height
                        // follow the constraint, so the popup does not change width.
                        return base.MeasureOverride(new Size(this.DesiredSize.Width, constraint.Height));
                    }
                }
                else
                {
                    // Height-only resizing also locks the width to the last desired width; other
                    // resize types fall through to a plain measure.
                    if (ResizeType == ResizeType.HeightWithScroll || ResizeType == ResizeType.Height)
                    {
                        return base.MeasureOverride(new Size(this.DesiredSize.Width, constraint.Height));
                    }
                }
            }

            return base.MeasureOverride(constraint);

        }

        /// <summary>
        /// With resizing on and no explicit Width on this control, the root width follows the new
        /// render width minus its margins. Example: new width 400 with margins 4 and 4 gives a root
        /// width of 392.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            if (this.ResizeType != ResizeType.None)
            {
                if (this.partRoot != null)
                {
                    if (double.IsNaN(this.Width))
                    {
                        this.partRoot.Width = sizeInfo.NewSize.Width
                               - this.partRoot.Margin.Left
                               - this.partRoot.Margin.Right;
                    }
                }
            }

            base.OnRenderSizeChanged(sizeInfo);
        }

        #endregion Protected Method

        #region Event

        /// <summary>
        /// Raised when the floating bar is pressed; the sender is this control, not the bar.
        /// </summary>
        public event MouseButtonEventHandler FloatingButtonClick;

        private void floatingBorder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var handler = FloatingButtonClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Positions are turned into screen coordinates so they can be compared with the screen
        /// rectangle and the work area, and they stay stable while the control resizes under the
        /// pointer. Capturing the mouse keeps move and up events arriving after the pointer leaves
        /// the control. Marking the event handled keeps the press from reaching the content.
        /// </summary>
        private void PopupBorder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if (ResizeType == ResizeType.None)
            { 
                return; 
            }

            this.start = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            this.startCtrlRect = CoordinateUtil.GetScreenRect(this);
            this.hitTestMode = HitTest(startCtrlRect, start);

            if (!this.isDragStarted)
            {
                if (hitTestMode != HitTestMode.None)
                {
                    this.CaptureMouse();
                    this.isDragStarted = true;
                    this.Cursor = GetCursor(hitTestMode);
                    e.Handled = true;
                }
            }
        }

        private void PopupBorder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            // The root is never made wider than 1500 or taller than 950, whatever the monitor
            // size.
            double limitWidth = 1500;
            double limitHeight = 950;

            if (ResizeType == ResizeType.None)
            { 
                return; 
            }
            var current = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));

            if (!this.isDragStarted)//마우스좌표에 따른 커서 모양 표시만 담당
            {
                var rect = CoordinateUtil.GetScreenRect(this);
                this.Cursor = GetCursor(HitTest(rect, current));
                return;
            }

            // A press outside every grab band starts a drag with mode None, so moves are ignored
            // until release.
            if (hitTestMode == HitTestMode.None)
            { 
                return; 
            }

            double deltaWidth = 0;
            double deltaHeight = 0;

            // Height mode ignores horizontal movement. The width is still recomputed below, from
            // the starting rectangle, which resets it to the starting width.
            if (hitTestMode == HitTestMode.Height)
            {
                deltaHeight = current.Y - start.Y;
            }
            else
            {
                deltaWidth = current.X - start.X;
                deltaHeight = current.Y - start.Y;
            }

            //현재 Monitor의 WorkArea크기 가져오기
            var workingRect = CoordinateUtil.GetWorkingRect(startCtrlRect);
            // Shrinks the work area by 5 at the top and at the bottom, so the popup stops 5 short
            // of the vertical edges.
            workingRect.Inflate(0, -5);

            // In left-to-right layout the right edge moves and the left edge stays. Example: left
            // 100, right 400, deltaWidth 50 and a work-area right of 1920 give fixedWidth 350.
            // MinWidth is applied before the margins are subtracted, and the result is capped at
            // 1500.
            if (this.FlowDirection == FlowDirection.LeftToRight)
            {
                var fixedWidth = Math.Min(this.startCtrlRect.Right + deltaWidth, workingRect.Right)
                    - this.startCtrlRect.Left;

                partRoot.Width = Math.Min(Math.Max(MinWidth, fixedWidth)
                    - (partRoot.Margin.Left + partRoot.Margin.Right),
                    limitWidth);
            }
            else
            {
                // In right-to-left layout the left edge moves and is stopped at the work-area left
                // edge, while the right edge stays fixed.
                var desireLeft = this.startCtrlRect.Left + deltaWidth;
                desireLeft = Math.Max(desireLeft, workingRect.Left);
                var fixedWidth = startCtrlRect.Right - desireLeft;

                partRoot.Width = Math.Min(Math.Max(MinWidth, fixedWidth)
                    - (partRoot.Margin.Left + partRoot.Margin.Right),
                    limitWidth);
            }

            if (!IsReverse)//정방향
            {
                // The bottom edge follows the mouse but cannot pass the work-area bottom. Example:
                // top 200, bottom 500 and deltaHeight 100 give fixedHeight 400.
                var fixedHeight = Math.Min(startCtrlRect.Bottom + deltaHeight, workingRect.Bottom)
                    - startCtrlRect.Top;

                partRoot.Height = Math.Min(Math.Max(MinHeight, fixedHeight)
                    - (partRoot.Margin.Top + partRoot.Margin.Bottom),
                    limitHeight);
            }
            else
            {
                // Reverse mode moves the top edge, stopped at the work-area top, while the bottom
                // stays fixed.
                var desireTop = this.startCtrlRect.Top + deltaHeight;
                desireTop = Math.Max(desireTop, workingRect.Top);
                var fixedHeight = startCtrlRect.Bottom - desireTop;

                partRoot.Height = Math.Min(Math.Max(MinHeight, fixedHeight)
                    - (partRoot.Margin.Top + partRoot.Margin.Bottom),
                    limitHeight);

                if (this.OwnerPopup != null)
                {
                    // Moves the popup up by the growth in height so its bottom stays at the
                    // starting bottom edge.
                    OwnerPopup.VerticalOffset = startCtrlRect.Bottom - partRoot.Height - (partRoot.Margin.Top + partRoot.Margin.Bottom);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Returns the height from the control's current top down to 5 above the work-area bottom,
        /// but not less than MinHeight, minus the root's vertical margins. Unlike dragging, the 950
        /// cap is not applied. partRoot must already be set.
        /// </summary>
        public double CalcMaxHeightForExpander()
        {
            Rect startCtrlRect = CoordinateUtil.GetScreenRect(this);
            Rect workingRect = CoordinateUtil.GetWorkingRect(startCtrlRect);
            workingRect.Inflate(0, -5);

            double height0 = workingRect.Bottom - startCtrlRect.Top;

            var processed = Math.Max(MinHeight, height0)
                    - (partRoot.Margin.Top + partRoot.Margin.Bottom);

            return processed;
        }

        /// <summary>
        /// Ends a drag and releases capture. The cursor is not reset here; the next move outside a
        /// drag sets it again through hit-testing.
        /// </summary>
        private void PopupBorder_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            if (ResizeType == ResizeType.None)
            { 
                return; 
            }

            if (this.isDragStarted)
            {
                this.ReleaseMouseCapture();

                this.isDragStarted = false;
                this.hitTestMode = HitTestMode.None;
                e.Handled = true;
            }
        }

        #endregion Event

        #region HitTest

        /// <summary>
        /// Checks whether a screen point lies in a 15-unit band inside an edge. For height-only
        /// types, reverse mode accepts the top band at any X, while forward mode needs the bottom
        /// band within the rectangle's width. For other types, a corner on the side where the width
        /// grows gives a diagonal mode, and the rest of the edge gives Height. Example: rectangle
        /// left 100, right 400, bottom 500, left-to-right and forward, with point (395, 490), gives
        /// AllNWSE.
        /// </summary>
        private HitTestMode HitTest(Rect ctrlRect, Point screenPoint)
        {
            var isHeightBeginEdge = ctrlRect.Top <= screenPoint.Y && ctrlRect.Top + s_EdgetSize >= screenPoint.Y;
            var isHeightEndEdge = ctrlRect.Bottom >= screenPoint.Y && ctrlRect.Bottom - s_EdgetSize <= screenPoint.Y;

            if (ResizeType == ResizeType.HeightWithScroll || ResizeType == ResizeType.Height)
            {
                if ((IsReverse && isHeightBeginEdge)
                    || (!IsReverse && isHeightEndEdge && ctrlRect.Right >= screenPoint.X && ctrlRect.Left <= screenPoint.X))
                {
                    return HitTestMode.Height;
                }
            }
            else
            {
                var isWidthBeginEdge = ctrlRect.Left <= screenPoint.X && ctrlRect.Left + s_EdgetSize >= screenPoint.X;
                var isWidthEndEdge = ctrlRect.Right >= screenPoint.X && ctrlRect.Right - s_EdgetSize <= screenPoint.X;
                var isInside = ctrlRect.Left + s_EdgetSize <= screenPoint.X && ctrlRect.Right - s_EdgetSize >= screenPoint.X;

                // The band at the far corner is neither a width edge nor inside, so it returns
                // None.
                if (IsReverse && isHeightBeginEdge)
                {
                    if ((this.FlowDirection == FlowDirection.LeftToRight && isWidthEndEdge))
                    {
                        return HitTestMode.AllNESW;
                    }

                    if ((this.FlowDirection == FlowDirection.RightToLeft && isWidthBeginEdge))
                    {
                        return HitTestMode.AllNWSE;
                    }

                    if (isInside)
                    {
                        return HitTestMode.Height;
                    }
                }
                else if (!IsReverse && isHeightEndEdge)
                {
                    if ((this.FlowDirection == FlowDirection.LeftToRight && isWidthEndEdge))
                    {
                        return HitTestMode.AllNWSE;
                    }

                    if ((this.FlowDirection == FlowDirection.RightToLeft && isWidthBeginEdge))
                    {
                        return HitTestMode.AllNESW;
                    }

                    if (isInside)
                    {
                        return HitTestMode.Height;
                    }
                }
            }

            return HitTestMode.None;
        }

        /// <summary>
        /// Diagonal modes show a directional arrow while hovering and SizeAll while dragging. The
        /// press handler sets isDragStarted before calling this, so a drag shows SizeAll from the
        /// moment of the press.
        /// </summary>
        private Cursor GetCursor(HitTestMode hitTestMode)
        {
            switch (hitTestMode)
            {
                case HitTestMode.None:
                    return Cursors.Arrow;
                case HitTestMode.Height:
                    return Cursors.SizeNS;
                case HitTestMode.AllNESW:
                    if (!this.isDragStarted)
                    {
                        return Cursors.SizeNESW;
                    }
                    else
                    {
                        return Cursors.SizeAll;
                    }
                case HitTestMode.AllNWSE:
                    if (!this.isDragStarted)
                    {
                        return Cursors.SizeNWSE;
                    }
                    else
                    {
                        return Cursors.SizeAll;
                    }
                default:
                    return Cursors.Arrow;

            }
        }

        /// <summary>
        /// Removes the explicit root height and marks the control cleared, so the next measure
        /// takes the full path and works out the height again; the width is kept.
        /// </summary>
        public void ResetHeightMeasure()
        {
            if (this.partRoot != null)
            {
                IsClearedForMeasure = true;
                this.partRoot.Height = double.NaN;
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Like ResetHeightMeasure, but also removes the explicit root width, so both dimensions
        /// are measured again.
        /// </summary>
        public void ResetMeasure()
        {
            if (this.partRoot != null)
            {
                IsClearedForMeasure = true;
                this.partRoot.Width = double.NaN;
                this.partRoot.Height = double.NaN;
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Both diagonal modes resize width and height together; the names follow the cursor's
        /// diagonal.
        /// </summary>
        private enum HitTestMode
        {
            None = 0,
            Height = 1,
            AllNESW = 2,
            AllNWSE = 3,
        }

        #endregion HitTest
    }
}
