/*
 * Border around a floating workspace that lets the user resize the workspace by dragging its edges
 * and corners. When no drag is active, mouse moves test the pointer against edge bands and set a
 * matching resize cursor. Mouse down inside a band records the start point and rectangle and
 * captures the mouse. Later moves compute a new rectangle from those start values, clamp it, and
 * pass it to the parent's Move and Resize. Mouse up releases the capture. The same state fields
 * are shared by all handlers, and Dispose unhooks them.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    internal sealed class WorkspaceBorder : Border, IDisposable
    {
        /// <summary>
        /// Each flag marks that the pointer was inside that edge's band at the last non-drag move;
        /// they stay fixed during a drag and choose which edges move.
        /// </summary>
        private bool inLeft = false,
            inTop = false,
            inRight = false,
            inBottom = false;

        private Point lastMousePoint;
        /// <summary>
        /// Caps the resized area at three quarters of the primary screen area; see maxHeight below.
        /// </summary>
        private const double RestrictPercentage = 3d / 4d;
        private const int s_EdgetSize = 5;

        #region Visual State
        /// <summary>
        /// WorkspaceBorder가 드래깅중일 경우.
        /// </summary>
        public bool IsDragging
        {
            get { return (bool)GetValue(IsDraggingProperty); }
            set { SetValue(IsDraggingProperty, value); }
        }
        /// <summary>
        /// IsDragging follows drag-and-drop over the border (DragEnter and DragLeave) and is
        /// separate from the edge-resize drag tracked by isDragStarted.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.Register(
            "IsDragging",
            typeof(bool),
            typeof(WorkspaceBorder),
            new PropertyMetadata(false));
        #endregion

        public Engine Engine { get; private set; }
        public WorkspaceBorder(Engine engine)
        {
            this.Engine = engine;
            this.DragEnter += WorkspaceBorder_DragEnter;
            this.DragLeave += WorkspaceBorder_DragLeave;
            this.PreviewMouseDown += ResizableBorder_PreviewMouseDown;
            this.PreviewMouseMove += ResizableBorder_PreviewMouseMove;
            this.PreviewMouseUp += ResizableBorder_PreviewMouseUp;
            this.MouseLeave += ResizableBorder_MouseLeave;
        }
        static WorkspaceBorder()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WorkspaceBorder), new FrameworkPropertyMetadata(typeof(WorkspaceBorder)));
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();
                this.Engine = null;
            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            this.DragEnter -= WorkspaceBorder_DragEnter;
            this.DragLeave -= WorkspaceBorder_DragLeave;
            this.PreviewMouseDown -= ResizableBorder_PreviewMouseDown;
            this.PreviewMouseMove -= ResizableBorder_PreviewMouseMove;
            this.PreviewMouseUp -= ResizableBorder_PreviewMouseUp;
            this.MouseLeave -= ResizableBorder_MouseLeave;
        }
        #region Event Handlers
        void WorkspaceBorder_DragLeave(object sender, DragEventArgs e)
        {
            IsDragging = false;
        }
        void WorkspaceBorder_DragEnter(object sender, DragEventArgs e)
        {
            IsDragging = true;
        }

        bool isDragStarted = false;
        Rect startCtrlRect;
        void ResizableBorder_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Only a press inside an edge band starts a resize, while every press brings the
            // parent workspace to the top.
            if (inLeft || inTop || inRight || inBottom)
            {
                lastMousePoint = (this as FrameworkElement).GetScreenPoint(e.GetPosition(this));
                startCtrlRect = this.GetScreenRect();

                // The guard captures the mouse only once per drag, even if another button is
                // pressed while dragging.
                if (!isDragStarted)
                {
                    this.CaptureMouse();
                    isDragStarted = true;
                }
            }
            (this.Parent as FloatingWorkspaceImpl).SetTopMost();
        }

        void ResizableBorder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            Point point = (this as FrameworkElement).GetScreenPoint(e.GetPosition(this));

            if (!isDragStarted)
            {
                Rect rect = this.GetScreenRect();

                // A band runs from the outer edge inward by the border thickness plus 5 units.
                // Near a corner two flags are true at once, which selects the diagonal cursors
                // below.
                inTop = rect.Top <= point.Y && (rect.Top + this.BorderThickness.Top + 5 >= point.Y);
                inLeft = rect.Left <= point.X && (rect.Left + this.BorderThickness.Left + 5 >= point.X);
                inBottom = rect.Bottom >= point.Y && (rect.Bottom - this.BorderThickness.Bottom - 5 <= point.Y);
                inRight = rect.Right >= point.X && (rect.Right - this.BorderThickness.Right - 5 <= point.X);

                if ((inLeft && inTop) || (inBottom && inRight))
                {
                    this.Cursor = Cursors.SizeNWSE;
                }
                else if ((inRight && inTop) || (inBottom && inLeft))
                {
                    this.Cursor = Cursors.SizeNESW;
                }
                else if (inTop || inBottom)
                {
                    this.Cursor = Cursors.SizeNS;
                }
                else if (inRight || inLeft)
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
            else
            {
                FloatingWorkspaceImpl pWorkspace = this.Parent as FloatingWorkspaceImpl;

                double minWidth = (double)this.Engine
                    .SkinManager
                    .Dic["_FloatingWorkspace.MinWidth"];
                double minHeight = (double)this.Engine
                    .SkinManager
                    .Dic["_FloatingWorkspace.MinHeight"];

                // Deltas are measured from the mouse-down point, not from the previous move, so
                // each move recomputes the rectangle from startCtrlRect. A positive delta means
                // the pointer moved left or up.
                double deltaX = lastMousePoint.X - point.X;
                double deltaY = lastMousePoint.Y - point.Y;

                double left = startCtrlRect.X;
                double top = startCtrlRect.Y;
                double width = startCtrlRect.Width;
                double height = startCtrlRect.Height;

                if (inLeft)
                {
                    // When the left edge is dragged, the right side stays fixed. For example, with
                    // width 300 and minWidth 200, moving the pointer 150 right gives deltaX -150,
                    // which is clamped to -100, so left moves by 100 and width becomes 200.
                    if (width + deltaX < minWidth)
                    {
                        deltaX = minWidth - width;
                    }

                    left -= deltaX;
                    width += deltaX;
                }
                else if (inRight)
                {
                    // When the right edge is dragged, width changes by -deltaX; if the result
                    // would fall below minWidth, deltaX is set to width - minWidth, which leaves
                    // exactly the minimum width.
                    if (width - deltaX < minWidth)
                    {
                        deltaX = width - minWidth;
                    }

                    width -= deltaX;
                }

                if (inTop)
                {
                    if (height + deltaY < minHeight)
                    {
                        deltaY = minHeight - height;
                    }

                    top -= deltaY;
                    height += deltaY;
                }
                else if (inBottom)
                {
                    if (height - deltaY < minHeight)
                    {
                        deltaY = height - minHeight;
                    }

                    height -= deltaY;
                }

                // Inflate adds Margin.Left to each horizontal side and Margin.Top to each vertical
                // side, so the rectangle passed to the parent includes the margin.
                Rect resizeRect = Rect.Inflate(new Rect(left, top, width, height), this.Margin.Left, this.Margin.Top);

                double right = resizeRect.Right;
                resizeRect.Width = Math.Min(resizeRect.Width, SystemParameters.PrimaryScreenWidth);
                if (inLeft)
                {
                    // After the width is capped, the right edge stays anchored when the left edge
                    // is dragged.
                    resizeRect.X = right - resizeRect.Width;
                }
                // Height is limited so that width times height stays within 75% of the primary
                // screen area. For example, on 1920x1080 a width of 1920 allows at most 810, while
                // a width of 960 allows 1620, which the screen-height cap then lowers to 1080.
                double maxHeight = RestrictPercentage * SystemParameters.PrimaryScreenWidth * SystemParameters.PrimaryScreenHeight / resizeRect.Width;

                double bottom = resizeRect.Bottom;
                resizeRect.Height = Math.Min(resizeRect.Height, SystemParameters.PrimaryScreenHeight);
                resizeRect.Height = Math.Min(resizeRect.Height, maxHeight);
                if (inTop)
                {
                    resizeRect.Y = bottom - resizeRect.Height;
                }

                // A drag on the top or left edge also moves the origin, so Move runs before
                // Resize.
                if (inTop || inLeft)
                {
                    pWorkspace.Move(resizeRect.X, resizeRect.Y);
                }
                pWorkspace.Resize(resizeRect);
            }
        }

        void ResizableBorder_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);
            if (isDragStarted)
            {
                isDragStarted = false;
                this.ReleaseMouseCapture();
            }
        }

        void ResizableBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        #endregion

        public Rect GetContentRect(Rect dipParentRect)
        {
            // GetContentRect and GetParentRect are inverses. On each axis both sides shrink or
            // grow by the left or top margin plus border thickness; with margin 2 and border 3, a
            // 100x100 parent rect gives a 90x90 content rect offset by 5.
            return Rect.Inflate(dipParentRect, -(this.Margin.Left + BorderThickness.Left), -(this.Margin.Top + BorderThickness.Top));
        }
        public Rect GetParentRect(Rect dipChildRect)
        {
            return Rect.Inflate(dipChildRect, this.Margin.Left + BorderThickness.Left, this.Margin.Top + BorderThickness.Top);
        }
    }
}
