/*
 * Separator control that carries extra layout and caption settings as dependency properties, with
 * their defaults fixed once in the static constructor. The caption also drives the automation
 * peer. That peer is created on first request and reused after that. Dispose clears the caption
 * and the cached peer once; later calls do nothing.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    public sealed class SeparatorImpl : Separator, IDisposable
    {
        public static readonly DependencyProperty ContainerTypeProperty;

        public static readonly DependencyProperty OrientationProperty;

        public static readonly DependencyProperty CaptionProperty;

        public static readonly DependencyProperty IsExpanderStyleProperty;

        public static readonly DependencyProperty SizeStyleProperty;

        public static readonly DependencyProperty BorderProperty;

        private AutomationPeer automationPeer;

        private bool disposed;

        /// <summary>
        /// Typed wrapper over the dependency property. Bindings, styles and animations read and
        /// write the property directly and bypass this getter and setter, so logic placed here
        /// would not run for them; the same holds for the wrappers below.
        /// </summary>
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

        public Orientation Orientation
        {
            get
            {
                return (Orientation)GetValue(OrientationProperty);
            }
            set
            {
                SetValue(OrientationProperty, value);
            }
        }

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

        public bool IsExpanderStyle
        {
            get
            {
                return (bool)GetValue(IsExpanderStyleProperty);
            }
            set
            {
                SetValue(IsExpanderStyleProperty, value);
            }
        }

        public SeparatorSizeStyle SizeStyle
        {
            get
            {
                return (SeparatorSizeStyle)GetValue(SizeStyleProperty);
            }
            set
            {
                SetValue(SizeStyleProperty, value);
            }
        }

        public bool Border
        {
            get
            {
                return (bool)GetValue(BorderProperty);
            }
            set
            {
                SetValue(BorderProperty, value);
            }
        }

        /// <summary>
        /// Defaults are no container type, horizontal, no caption, not expander style, large size
        /// and border shown. Overriding the default style key makes WPF look up the theme style
        /// keyed by this type instead of the base Separator style.
        /// </summary>
        static SeparatorImpl()
        {
            ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(SeparatorImpl), new PropertyMetadata(ContainerType.None));
            OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(SeparatorImpl), new PropertyMetadata(Orientation.Horizontal));
            CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(SeparatorImpl), new PropertyMetadata(null));
            IsExpanderStyleProperty = DependencyProperty.Register("IsExpanderStyle", typeof(bool), typeof(SeparatorImpl), new PropertyMetadata(false));
            SizeStyleProperty = DependencyProperty.Register("SizeStyle", typeof(SeparatorSizeStyle), typeof(SeparatorImpl), new PropertyMetadata(SeparatorSizeStyle.Large));
            BorderProperty = DependencyProperty.Register("Border", typeof(bool), typeof(SeparatorImpl), new PropertyMetadata(true));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SeparatorImpl), new FrameworkPropertyMetadata(typeof(SeparatorImpl)));
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls harmless. Clearing Caption also makes the peer
        /// fall back to its generic name.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    Caption = null;
                    automationPeer = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Returns the same peer instance on every call after the first. Dispose drops it, so a
        /// later request builds a new one.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new SeparatorImplAutomationPeer(this);
            }

            return automationPeer;
        }
    }
}
