using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Tab row of a workspace. While a tab is dragged along the row it tells the workspace the
    /// position the tab would move to.
    /// </summary>
    public sealed class ArrangePanel : StackPanel
    {
        private int draggedIndex = -1;

        public ArrangePanel()
        {
            this.Orientation = Orientation.Horizontal;
        }

        /// <summary>
        /// The workspace the row belongs to.
        /// </summary>
        public FrameworkElement ParentControl { get; set; }

        public bool IsReordering
        {
            get { return this.draggedIndex != -1; }
        }

        /// <summary>
        /// Starts dragging the tab under the pointer.
        /// </summary>
        public void StartReordering(MouseButtonEventArgs e)
        {
            this.draggedIndex = IndexAt(e);
        }

        /// <summary>
        /// Index of the tab the pointer is over while dragging, or -1 when it is over the dragged
        /// tab itself, off the row, or no drag runs.
        /// </summary>
        public int DoReordering(MouseEventArgs e)
        {
            if (this.draggedIndex == -1)
                return -1;

            int index = IndexAt(e);
            if (index == -1 || index == this.draggedIndex)
                return -1;

            this.draggedIndex = index;
            return index;
        }

        public void StopReordering()
        {
            this.draggedIndex = -1;
        }

        private int IndexAt(MouseEventArgs e)
        {
            Point point = e.GetPosition(this);
            if (point.Y < 0 || point.Y > this.ActualHeight)
                return -1;

            double left = 0;
            for (int i = 0; i < this.Children.Count; i++)
            {
                UIElement child = this.Children[i];
                if (child.Visibility == Visibility.Collapsed)
                    continue;

                double width = child.RenderSize.Width;
                if (point.X >= left && point.X < left + width)
                    return i;

                left += width;
            }

            return -1;
        }
    }
}
