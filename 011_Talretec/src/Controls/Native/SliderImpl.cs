/*
 * Slider that can stretch its scale around a chosen middle value. Cur holds the value in the
 * caller's scale, while the base Value holds the thumb position. When Mid is set, ToLogical and
 * ToValue map between the two piecewise-linearly so that Mid sits at the centre of the track;
 * without Mid they pass values through unchanged. A click moves the thumb straight to the pointer
 * and takes keyboard focus. The automation peer is cached and named from Caption, Cur and
 * Mnemonic.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Slider = System.Windows.Controls.Slider;

namespace Talretec.Controls.Native
{
    public sealed class SliderImpl : Slider, IDisposable, IEventLocker, IAutomationPeerImpl
    {
        public static readonly DependencyProperty CaptionProperty;

        public static readonly DependencyProperty ContainerTypeProperty;

        public static readonly DependencyProperty IsDontCareProperty;

        public static readonly DependencyProperty MidProperty;

        public static readonly DependencyProperty HasToolTipProperty;

        private bool disposed;

        private AutomationPeer automationPeer;

        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        public ContainerType ContainerType
        {
            get
            {
                return (ContainerType)GetValue(ContainerTypeProperty);
            }
            set
            {
                SetValue(ContainerTypeProperty, value);
            }
        }

        public bool IsDontCare
        {
            get
            {
                return (bool)GetValue(IsDontCareProperty);
            }
            set
            {
                SetValue(IsDontCareProperty, value);
            }
        }

        /// <summary>
        /// Null turns the mapping off. A set value is expected strictly between Minimum and
        /// Maximum, since the formulas divide by its distance to each end.
        /// </summary>
        public double? Mid
        {
            get
            {
                return (double?)GetValue(MidProperty);
            }
            set
            {
                SetValue(MidProperty, value);
            }
        }

        /// <summary>
        /// Reads map the thumb position back through ToValue and writes go through ToLogical, so
        /// Cur and Value differ whenever Mid is set.
        /// </summary>
        public double Cur
        {
            get
            {
                return ToValue(base.Value);
            }
            set
            {
                base.Value = ToLogical(value);
            }
        }

        public bool HasToolTip
        {
            get
            {
                return (bool)GetValue(HasToolTipProperty);
            }
            set
            {
                SetValue(HasToolTipProperty, value);
            }
        }

        /// <summary>
        /// Example with Minimum 0, Maximum 100 and Mid 20: cur 10 lies below Mid and gives 10/20*50
        /// = 25, while cur 60 gives (60-20)/80*50 + 50 = 75. Values below Mid fill the lower half
        /// of the track and the rest fill the upper half.
        /// </summary>
        public double ToLogical(double cur)
        {
            if (Mid.HasValue)
            {
                double halfRange = (base.Maximum - base.Minimum) / 2.0;
                double midpoint = base.Minimum + (base.Maximum - base.Minimum) / 2.0;
                if (cur < Mid.GetValueOrDefault() && Mid.HasValue)
                {
                    return (cur - base.Minimum) / (Mid.Value - base.Minimum) * halfRange + base.Minimum;
                }
                else
                {
                    return (cur - Mid.Value) / (base.Maximum - Mid.Value) * halfRange + midpoint;
                }
            }

            return cur;
        }

        /// <summary>
        /// Inverse of ToLogical, but it picks the half by the track midpoint rather than by Mid.
        /// With the same numbers, position 25 gives 25/50*20 = 10 and position 75 gives
        /// (75-50)/50*80 + 20 = 60.
        /// </summary>
        public double ToValue(double value)
        {
            if (Mid.HasValue)
            {
                double halfRange = (base.Maximum - base.Minimum) / 2.0;
                double midpoint = base.Minimum + (base.Maximum - base.Minimum) / 2.0;
                if (value < midpoint)
                {
                    return (value - base.Minimum) / halfRange * (Mid.Value - base.Minimum) + base.Minimum;
                }

                return (value - midpoint) / halfRange * (base.Maximum - Mid.Value) + Mid.Value;
            }

            return value;
        }

        static SliderImpl()
        {
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(SliderImpl), new PropertyMetadata(null));
            ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(SliderImpl), new PropertyMetadata(ContainerType.None));
            IsDontCareProperty = DependencyProperty.Register("IsDontCare", typeof(bool), typeof(SliderImpl), new PropertyMetadata(false));
            MidProperty = DependencyProperty.Register("Mid", typeof(double?), typeof(SliderImpl), new PropertyMetadata(null));
            HasToolTipProperty = DependencyProperty.Register("HasToolTip", typeof(bool), typeof(SliderImpl), new PropertyMetadata(false));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SliderImpl), new FrameworkPropertyMetadata(typeof(SliderImpl)));
        }

        public SliderImpl()
        {
            // Lets a click on the track move the thumb directly to that point instead of stepping
            // by a page.
            base.IsMoveToPointEnabled = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    Caption = null;
                    // Clearing Mid also turns Cur back into the plain slider value.
                    Mid = null;
                    automationPeer = null;
                }

                disposed = true;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new SliderImplAutomationPeer(this);
            }

            return automationPeer;
        }

        public string Mnemonic { get; set; }

        public bool IsEventLock { get; set; }

        /// <summary>
        /// Focus is taken after the base handling, so keyboard arrows act on this slider right
        /// after a click.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            Keyboard.Focus(this);
        }
    }
}
