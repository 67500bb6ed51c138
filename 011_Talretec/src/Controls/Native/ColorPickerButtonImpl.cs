/*
 * A content control for a color-picker button. It exposes caption, image, corner radius, checked
 * state and caption visibility as dependency properties for its default style to bind to.
 * Left-button release and the Space key both raise the same Commanding event, and Dispose detaches
 * those handlers and clears the caption and image.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ColorPickerPart의 Impl
    /// </summary>
    public sealed class ColorPickerButtonImpl
        : ContentControl, IDisposable
    {
        /// <summary>
        /// Caption Property
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
                   DependencyProperty.Register("Caption", typeof(string), typeof(ColorPickerButtonImpl),
                   new PropertyMetadata());

        /// <summary>
        /// Image Property
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
                   DependencyProperty.Register("Image", typeof(ImageSource), typeof(ColorPickerButtonImpl),
                   new PropertyMetadata());

        /// <summary>
        /// CornerRadius Property
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
                   DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(ColorPickerButtonImpl),
                   new PropertyMetadata(new CornerRadius(0)));

        /// <summary>
        /// IsChecked Property
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
                   DependencyProperty.Register("IsChecked", typeof(bool), typeof(ColorPickerButtonImpl),
                   new PropertyMetadata(false));

        /// <summary>
        /// CaptionPanelVisibility Property
        /// </summary>
        public static readonly DependencyProperty CaptionVisibilityProperty =
                   DependencyProperty.Register("CaptionVisibility", typeof(Visibility), typeof(ColorPickerButtonImpl),
                   new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Caption
        /// </summary>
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

        /// <summary>
        /// Image
        /// </summary>
        public ImageSource Image
        {
            get
            {
                return (ImageSource)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }

        /// <summary>
        /// CornerRadius
        /// </summary>
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// IsChecked
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// CaptionPanelVisibility
        /// </summary>
        public Visibility CaptionVisibility
        {
            get
            {
                return (Visibility)GetValue(CaptionVisibilityProperty);
            }
            set
            {
                SetValue(CaptionVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 정적 생성자.
        /// </summary>
        static ColorPickerButtonImpl()
        {
            // Makes WPF look up the default style keyed by this type, which supplies the template
            // that uses the properties above.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerButtonImpl),
                                                        new FrameworkPropertyMetadata(typeof(ColorPickerButtonImpl)));
        }
        /// <summary>
        /// 생성자.
        /// </summary>
        public ColorPickerButtonImpl()
        {
            // Both handlers are attached for the control's lifetime and removed in UnregisterEvent
            // during Dispose.
            MouseLeftButtonUp += ColorPickerButtonImpl_MouseLeftButtonUp;
            KeyDown += ColorPickerButtonImpl_KeyDown;
        }

        /// <summary>
        /// Space is marked handled only when Commanding has a subscriber, so with no subscriber the
        /// key keeps routing.
        /// </summary>
        void ColorPickerButtonImpl_KeyDown(object sender, KeyEventArgs e)
        {
            // spacebar 입력 시 Command 처리
            if (Key.Space == e.Key)
            {
                if (Commanding != null)
                {
                    Commanding(this, e);
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Unlike the Space path, the mouse event is never marked handled, so it continues to route
        /// after Commanding runs.
        /// </summary>
        void ColorPickerButtonImpl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Commanding != null)
            {
                Commanding(this, e);
            }
        }

        /// <summary>
        /// ColorPickerPart.
        /// ColorButton용 Command Event
        /// </summary>
        public event EventHandler Commanding;
        /// <summary>
        /// 리소스 해제.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 리소스 해제.
        /// </summary>
        /// <param name="disposing">Managed 리소스 해제 여부.</param>
        private bool disposed = false;
        /// <summary>
        /// Guarded by the disposed flag so only the first call does any work. Only the managed path
        /// detaches handlers and clears the properties and the cached peer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                Caption = null;
                if (Image != null)
                {
                    Image = null;
                }
                automationPeer = null;
            }
            disposed = true;
        }

        /// <summary>
        /// ColorButton에 등록된 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
            MouseLeftButtonUp -= ColorPickerButtonImpl_MouseLeftButtonUp;
            KeyDown -= ColorPickerButtonImpl_KeyDown;
            Commanding.Dispose();
        }

        private AutomationPeer automationPeer;
        /// <summary>
        /// The peer is created once and reused, so automation clients always see the same instance.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ColorPickerButtonImplAutomationPeer(this);
            }
            return automationPeer;
        }
    }
}
