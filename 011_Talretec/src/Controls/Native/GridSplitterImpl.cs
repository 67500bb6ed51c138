/*
 * Supplies a grid splitter that uses the theme style registered for its own type, stretches across
 * its cell and resizes the rows or columns on both sides of it. It also carries an event-lock flag
 * and a dispose guard that only records that disposal has run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using Size = System.Windows.Size;
using GridSplitter = System.Windows.Controls.GridSplitter;

namespace Talretec.Controls.Native
{
    public class GridSplitterImpl : GridSplitter, IDisposable, IEventLocker
    {
        static GridSplitterImpl()
        {
            // Points the default style key at this type, so the style defined for GridSplitterImpl
            // replaces the base splitter's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridSplitterImpl), new FrameworkPropertyMetadata(typeof(GridSplitterImpl)));
        }

        public GridSplitterImpl() : base()
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            ResizeBehavior = GridResizeBehavior.PreviousAndNext;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        #region Implementation of IEventLocker

        public bool IsEventLock { get; set; }

        #endregion
    }
}
