/*
 * Extends the WPF ScrollBar by finding PART_NextButton and PART_PrevButton in its template and
 * re-raising their clicks as NextButtonClicked and PrevButtonClicked, with the bar as sender and
 * empty event args. The static helpers copy Minimum, Value, Maximum and ViewportSize into a
 * ScrollBarInfo and back, so one bar's position can be applied to another. Dispose detaches the
 * button handlers before dropping the references.
 */
using Talretec.Controls.Widgets;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RepeatButton = System.Windows.Controls.Primitives.RepeatButton;
using ScrollBar = System.Windows.Controls.Primitives.ScrollBar;

namespace Talretec.Controls.Native
{
    public sealed class ScrollBarImpl : ScrollBar, IDisposable, IEventLocker
    {
        #region ##### Private Fields #####
        /// <summary>
        /// Public fields filled by OnApplyTemplate. They stay null when the template has no element
        /// of that name.
        /// </summary>
        public RepeatButton partNextButton = null;
        public RepeatButton partPrevButton = null;

        #endregion ##### Private Fields #####

        #region ##### Public Event #####
        public event System.EventHandler NextButtonClicked;
        public event System.EventHandler PrevButtonClicked;

        #endregion ##### Public Event #####

        #region ##### Ctor/Dtor #####

        /// <summary>
        /// Makes WPF look up a style keyed by ScrollBarImpl rather than the ScrollBar style.
        /// </summary>
        static ScrollBarImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollBarImpl), new FrameworkPropertyMetadata(typeof(ScrollBarImpl)));
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers are removed while the button references still exist, then the
                // references are dropped.
                UnregisterEvent();

                if (this.partNextButton != null)
                    this.partNextButton = null;

                if (this.partPrevButton != null)
                    this.partPrevButton = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Only buttons found in the template had handlers attached, so null buttons are skipped.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.partNextButton != null)
                this.partNextButton.Click -= partNexeButton_Click;

            if (this.partPrevButton != null)
                this.partPrevButton.Click -= partPrevButton_Click;

            this.NextButtonClicked.Dispose();
            this.PrevButtonClicked.Dispose();
        }
        #endregion ##### Ctor/Dtor #####
        #region ##### Interface IEventLocker #####
        public bool IsEventLock
        {
            get;
            set;
        }
        #endregion ##### Interface IEventLocker #####
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // This is a direct cast, so a missing element gives null, but an element of another
            // type under that name throws InvalidCastException.
            this.partNextButton = (RepeatButton)this.Template.FindName("PART_NextButton", this);
            if (this.partNextButton != null)
                this.partNextButton.Click += partNexeButton_Click;

            this.partPrevButton = (RepeatButton)this.Template.FindName("PART_PrevButton", this);
            if (this.partPrevButton != null)
                this.partPrevButton.Click += partPrevButton_Click;
        }

        /// <summary>
        /// The routed arguments are dropped, and subscribers receive EventArgs.Empty with this bar
        /// as sender.
        /// </summary>
        private void partNexeButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.NextButtonClicked != null)
                this.NextButtonClicked(this, System.EventArgs.Empty);
        }

        private void partPrevButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.PrevButtonClicked != null)
                this.PrevButtonClicked(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// 이벤트 동기화를 위해서 인스턴스를 생성하여 넘겨준다.
        /// </summary>
        public static ScrollBarInfo GetScrollBarInfo(ScrollBarImpl impl)
        {
            // Returns null for a null bar. Otherwise it takes a snapshot of the four range values,
            // which later changes to the bar do not affect.
            if (impl == null)
                return null;

            return new ScrollBarInfo()
            {
                Minimum = impl.Minimum,
                Value = impl.Value,
                Maximum = impl.Maximum,
                ViewportSize = impl.ViewportSize
            };
        }

        /// <summary>
        /// 프로퍼티에 이벤트 값을 세팅
        /// </summary>
        public static void SetScrollBarInfo(ScrollBarImpl impl, ScrollBarInfo info)
        {
            // Neither argument is checked for null. The four values are written in this order:
            // Minimum, Value, Maximum, ViewportSize.
            impl.Minimum = info.Minimum;
            impl.Value = info.Value;
            impl.Maximum = info.Maximum;
            impl.ViewportSize = info.ViewportSize;
        }
    }
}
