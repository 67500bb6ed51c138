/*
 * A templated WPF content control that exposes a string header and relays clicks from two page
 * buttons and scroll and value changes from two scroll bars as its own events, with itself as
 * sender. OnApplyTemplate looks up the named template parts, subscribes to them, and pushes in any
 * scroll-bar info that was assigned before the parts existed. AddHorizontalOffset and
 * AddVerticalOffset move a scroll bar from code while its event lock is set, so the offset-changed
 * events report only other value changes. Dispose unsubscribes from the parts and clears the
 * buffered info and the header.
 */
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// These names must match the x:Name values in the control template, because OnApplyTemplate
    /// looks each one up by the same string.
    /// </summary>
    [TemplatePart(Name = "PART_HorizScrollBar", Type = typeof(ScrollBarImpl))]
    [TemplatePart(Name = "PART_VertScrollBar", Type = typeof(ScrollBarImpl))]
    [TemplatePart(Name = "PART_PageUp", Type = typeof(DocumentTabButtonImpl))]
    [TemplatePart(Name = "PART_PageDown", Type = typeof(DocumentTabButtonImpl))]
    internal sealed class DocumentDiffDocImpl : ContentControl, IDisposable
    {
        public string Header
        {
            get
            {
                return (string)GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }

        /// <summary>
        /// While the template has not been applied, the setter keeps the value in
        /// horizScrollBarInfo, and OnApplyTemplate later hands it to the scroll bar.
        /// </summary>
        public ScrollBarInfo HorizScrollBarInfo
        {
            get { return ScrollBarImpl.GetScrollBarInfo(partHorizScrollBar); }
            set
            {
                if (partHorizScrollBar == null)
                    horizScrollBarInfo = value;
                else
                    ScrollBarImpl.SetScrollBarInfo(partHorizScrollBar, value);
            }
        }

        /// <summary>
        /// Buffers the value in vertScrollBarInfo until a template provides the vertical scroll
        /// bar, mirroring HorizScrollBarInfo.
        /// </summary>
        public ScrollBarInfo VertScrollBarInfo
        {
            get { return ScrollBarImpl.GetScrollBarInfo(partVertScrollBar); }
            set
            {
                if (partVertScrollBar == null)
                    vertScrollBarInfo = value;
                else
                    ScrollBarImpl.SetScrollBarInfo(partVertScrollBar, value);
            }
        }

        /// <summary>
        /// Template parts stay null until OnApplyTemplate finds them, and stay null if the template
        /// lacks them, so every use checks for null first.
        /// </summary>
        ScrollBarImpl partHorizScrollBar;
        ScrollBarImpl partVertScrollBar;
        DocumentTabButtonImpl partPageUp;
        DocumentTabButtonImpl partPageDown;
        /// <summary>
        /// Hold values assigned before the template existed; OnApplyTemplate clears them once they
        /// have been applied to the real scroll bars.
        /// </summary>
        ScrollBarInfo horizScrollBarInfo;
        ScrollBarInfo vertScrollBarInfo; 
        public event EventHandler<EventArgs> PageUpClicked;
        public event EventHandler<EventArgs> PageDownClicked;
        public event EventHandler<ScrollEventArgs> HorizScrollbarScrolling;
        public event EventHandler<RoutedPropertyChangedEventArgs<double>> HorizScrollOffsetChanged;
        public event EventHandler<ScrollEventArgs> VertScrollbarScrolling;
        public event EventHandler<RoutedPropertyChangedEventArgs<double>> VertScrollOffsetChanged;

        /// <summary>
        /// The default style key override makes WPF look up this type's own default style, which
        /// supplies the template containing the PART_ elements.
        /// </summary>
        static DocumentDiffDocImpl()
        {
            HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(DocumentDiffDocImpl));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentDiffDocImpl), new FrameworkPropertyMetadata(typeof(DocumentDiffDocImpl)));
        }

        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing after the first.
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                horizScrollBarInfo = null;
                vertScrollBarInfo = null;
                // Assigning null goes through SetValue, so the Header dependency property is
                // cleared as well.
                Header = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Removes the same handlers that OnApplyTemplate added, using the same null checks, so
        /// parts missing from the template are skipped.
        /// </summary>
        void UnregisterEvent()
        {
            if (partPageUp != null)
                partPageUp.Click -= partPageUp_Click;
            if (partPageDown != null)
                partPageDown.Click -= partPageDown_Click;

            if (partHorizScrollBar != null)
            {
                partHorizScrollBar.Scroll -= partHorizScrollBar_Scroll;
                partHorizScrollBar.ValueChanged -= partHorizScrollBar_ValueChanged;
            }
            if (partVertScrollBar != null)
            {
                partVertScrollBar.Scroll -= partVertScrollBar_Scroll;
                partVertScrollBar.ValueChanged -= partVertScrollBar_ValueChanged;
            }

            PageUpClicked.Dispose();
            PageDownClicked.Dispose();
            HorizScrollbarScrolling.Dispose();
            HorizScrollOffsetChanged.Dispose();
            VertScrollbarScrolling.Dispose();
            VertScrollOffsetChanged.Dispose();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName returns null for a missing part, which the checks below accept; an element
            // with this name but another type makes the cast throw.
            partPageUp = (DocumentTabButtonImpl)Template.FindName("PART_PageUp", this);
            if (partPageUp != null)
                partPageUp.Click += partPageUp_Click;
            partPageDown = (DocumentTabButtonImpl)Template.FindName("PART_PageDown", this);
            if (partPageDown != null)
                partPageDown.Click += partPageDown_Click;

            partHorizScrollBar = (ScrollBarImpl)Template.FindName("PART_HorizScrollBar", this);
            if (partHorizScrollBar != null)
            {
                partHorizScrollBar.Scroll += partHorizScrollBar_Scroll;
                partHorizScrollBar.ValueChanged += partHorizScrollBar_ValueChanged;

                // Replays a value set before the template was applied, then clears the buffer so
                // later sets go straight to the scroll bar.
                if (horizScrollBarInfo != null)
                {
                    HorizScrollBarInfo = horizScrollBarInfo;
                    horizScrollBarInfo = null;
                }
            }

            partVertScrollBar = (ScrollBarImpl)Template.FindName("PART_VertScrollBar", this);
            if (partVertScrollBar != null)
            {
                partVertScrollBar.Scroll += partVertScrollBar_Scroll;
                partVertScrollBar.ValueChanged += partVertScrollBar_ValueChanged;

                if (vertScrollBarInfo != null)
                {
                    VertScrollBarInfo = vertScrollBarInfo;
                    vertScrollBarInfo = null;
                }
            }
        }

        void partPageUp_Click(object sender, RoutedEventArgs e)
        {
            if (PageUpClicked != null)
                PageUpClicked(this, e);
        }

        void partPageDown_Click(object sender, RoutedEventArgs e)
        {
            if (PageDownClicked != null)
                PageDownClicked(this, e);
        }

        void partHorizScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (HorizScrollbarScrolling != null)
                HorizScrollbarScrolling(this, e);
        }

        void partHorizScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // IsEventLock is set only while AddHorizontalOffset changes the value, so offsets
            // moved from code do not raise HorizScrollOffsetChanged; user-driven changes still do.
            if (HorizScrollOffsetChanged != null && partHorizScrollBar != null && !partHorizScrollBar.IsEventLock)
                HorizScrollOffsetChanged(this, e);
        }

        void partVertScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            if (VertScrollbarScrolling != null)
                VertScrollbarScrolling(this, e);
        }

        void partVertScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (VertScrollOffsetChanged != null && partVertScrollBar != null && !partVertScrollBar.IsEventLock)
                VertScrollOffsetChanged(this, e);
        }

        public void AddHorizontalOffset(double offset)
        {
            // The new value must stay in the range from 0 up to, but not including, Maximum, or
            // the call does nothing: with Value 10 and Maximum 100, an offset of -15 gives -5 and
            // is ignored, while 20 gives 30 and is applied.
            if (partHorizScrollBar != null && partHorizScrollBar.Value + offset >= 0 && partHorizScrollBar.Value + offset < partHorizScrollBar.Maximum)
            {
                // The lock is set before the change and released after it, so the ValueChanged
                // handler sees it as true and skips the event.
                partHorizScrollBar.IsEventLock = true;
                partHorizScrollBar.Value += offset;
                partHorizScrollBar.IsEventLock = false;
            }
        }

        public void AddVerticalOffset(double offset)
        {
            // Same range rule as the horizontal case: the result must be at least 0 and below
            // Maximum, otherwise the call has no effect.
            if (partVertScrollBar != null && partVertScrollBar.Value + offset >= 0 && partVertScrollBar.Value + offset < partVertScrollBar.Maximum)
            {
                partVertScrollBar.IsEventLock = true;
                partVertScrollBar.Value += offset;
                partVertScrollBar.IsEventLock = false;
            }
        }


        /// <summary>
        /// Assigned in the static constructor rather than inline, which is why it is declared
        /// readonly without an initializer.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty;
        bool disposed;
    }
}
