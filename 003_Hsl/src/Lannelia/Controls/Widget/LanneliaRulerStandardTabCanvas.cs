namespace Lannelia.Controls.Widget
{
    using Lannelia.Controls.ViewModel;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// The standard (default) tab stops of a ruler: a mark every NormalTabSize from the object's
    /// start, up to the object's size. Pressing a mark starts moving the standard tab; while it
    /// moves the marks follow TabStandardMovePos. Horizontal rulers place the marks along X,
    /// vertical ones along Y.
    /// </summary>
    public class LanneliaRulerStandardTabCanvas : Canvas, IDisposable
    {
        public static readonly DependencyProperty IsVerticalProperty = DependencyProperty.Register("IsVertical", typeof(bool), typeof(LanneliaRulerStandardTabCanvas), new PropertyMetadata(false));
        public delegate void ChangeStandartTabHandler(object sender, LanneliaChangeStandardTabEventArgs e);
        public event ChangeStandartTabHandler StartStandardTab;

        /// <summary>
        /// Length of a mark across the ruler, and its thickness.
        /// </summary>
        private const double MarkLength = 4;
        private const double MarkThickness = 1;
        private bool disposed = false;

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            ClearMarks();
            this.DataContext = null;
            disposed = true;
        }

        /// <summary>
        /// Draws the marks at the standard tab size.
        /// </summary>
        public void UpdateTab()
        {
            var vm = this.DataContext as LanneliaRulerViewModel;
            if (vm == null) return;
            DrawMarks(vm.NormalTabSize, vm.ObjectSize);
        }

        /// <summary>
        /// Draws the marks at the size the standard tab is being moved to.
        /// </summary>
        public void UpdateMoveTab()
        {
            var vm = this.DataContext as LanneliaRulerViewModel;
            if (vm == null) return;
            DrawMarks(vm.TabStandardMovePos, vm.ObjectSize);
        }

        /// <summary>
        /// The marks take their colour from the skin, so they are drawn again.
        /// </summary>
        public void ChangedSkin()
        {
            UpdateTab();
        }

        /// <summary>
        /// Mark k (from 1) stands at k * tabSize; a size of 0 or less draws none.
        /// </summary>
        private void DrawMarks(double tabSize, double objectSize)
        {
            ClearMarks();
            if (tabSize <= 0)
            {
                return;
            }
            Brush brush = LanneliaControlEngineSite.Instance.Engine != null
                ? LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Ruler.Graduation"] as Brush
                : null;
            int index = 1;
            for (double position = tabSize; position <= objectSize; position = tabSize * ++index)
            {
                var mark = new Rectangle();
                mark.Fill = brush ?? Brushes.Black;
                mark.Tag = index;
                if (IsVertical)
                {
                    mark.Width = MarkLength;
                    mark.Height = MarkThickness;
                    SetTop(mark, position);
                }
                else
                {
                    mark.Width = MarkThickness;
                    mark.Height = MarkLength;
                    SetLeft(mark, position);
                }
                mark.MouseLeftButtonDown += mark_MouseLeftButtonDown;
                this.Children.Add(mark);
            }
        }

        private void ClearMarks()
        {
            foreach (UIElement child in this.Children)
            {
                child.MouseLeftButtonDown -= mark_MouseLeftButtonDown;
            }
            this.Children.Clear();
        }

        /// <summary>
        /// Reports the pressed mark's index and position, and keeps the press from reaching the
        /// ruler below, which would add a user tab.
        /// </summary>
        private void mark_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var mark = sender as Rectangle;
            if (mark == null || StartStandardTab == null)
            {
                return;
            }
            var args = new LanneliaChangeStandardTabEventArgs();
            args.Index = (int)mark.Tag;
            args.Position = IsVertical ? GetTop(mark) : GetLeft(mark);
            StartStandardTab(this, args);
            e.Handled = true;
        }
    }
}
