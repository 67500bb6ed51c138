/*
 * Stacks children vertically in a one-column grid, one per row. Each row is star-sized when its
 * child stretches vertically and auto-sized otherwise. When visual children change, rows are
 * assigned in order, VisualChildrenChanged is raised, and the rows are rebuilt. PopupBorder also
 * calls UpdateChildren before every measure.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    internal sealed class PopupPanel : Grid , IDisposable
    {
        #region Static Member

        /// <summary>
        /// GridLength is a struct, so each assignment from these shared values copies them.
        /// </summary>
        private static GridLength fillGridLength = new GridLength(1, GridUnitType.Star);

        private static GridLength fitGridLength = new GridLength(1, GridUnitType.Auto);

        #endregion Static Member

        #region Constructor

        static PopupPanel()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupPanel), new FrameworkPropertyMetadata(typeof(PopupPanel)));
        }

        /// <summary>
        /// A single star column gives every child the full width.
        /// </summary>
        public PopupPanel()
            : base()
        {
            var column0 = new ColumnDefinition();
            column0.Width = fillGridLength;
            this.ColumnDefinitions.Add(column0);
        }

        #endregion Constructor

        #region Event

        /// <summary>
        /// Raised with null event args after row indexes are reassigned and before the base handler
        /// runs.
        /// </summary>
        public event EventHandler VisualChildrenChanged;

        #endregion Event

        #region Private Member

        private bool disposed;

        #endregion Private Member

        #region Public Methods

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
                this.UnregisterEvent();


            }

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            this.VisualChildrenChanged.Dispose();
        }

        #endregion Public Methods

        #region Protected Method

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            int count = 0;
            // Null entries are skipped so the row numbers of the remaining children stay
            // contiguous.
            foreach (UIElement child in this.Children)
            {
                if (child != null)
                {
                    Grid.SetRow(child, count++);
                }
            }

            var handler = VisualChildrenChanged;
            if (handler != null)
            {
                handler(this, null);
            }

            base.OnVisualChildrenChanged(visualAdded, visualRemoved);

            UpdateChildren();
        }

        /// <summary>
        /// Recreates every row on each call. A non-FrameworkElement child keeps a default
        /// RowDefinition, which is star-sized. Example: a top-aligned title followed by a
        /// stretching list gives rows Auto and 1*, so the list takes the remaining height.
        /// </summary>
        public void UpdateChildren()
        {
            this.RowDefinitions.Clear();

            for (int i = 0; i < this.Children.Count; i++)
            {
                this.RowDefinitions.Add(new RowDefinition());
            }

            FrameworkElement child = null;
            for (int i = 0; i < this.Children.Count; i++)
            {
                child = this.Children[i] as FrameworkElement;
                if (child != null)
                {
                    if (child.VerticalAlignment == VerticalAlignment.Stretch)
                    {
                        this.RowDefinitions[i].Height = fillGridLength;
                    }
                    else
                    {
                        this.RowDefinitions[i].Height = fitGridLength;
                    }
                }
            }
        }

        #endregion Protected Method
    }
}
