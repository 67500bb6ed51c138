using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Caption-bar button of the frame window, the menu bar and dialogs (fold, minimise,
    /// restore, close). Its caption is the tooltip text; its image is drawn by the template.
    /// </summary>
    public class TitleButtonImpl : Button, IDisposable
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(TitleButtonImpl), new PropertyMetadata(null, OnCaptionChanged));

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(ImageSource), typeof(TitleButtonImpl), new PropertyMetadata(null));

        static TitleButtonImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleButtonImpl), new FrameworkPropertyMetadata(typeof(TitleButtonImpl)));
        }

        public TitleButtonImpl()
        {
            this.Focusable = false;
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Called by the owning title bar or dialog when it is disposed: drops the image and the
        /// tooltip and any command bound to the button.
        /// </summary>
        public void Dispose()
        {
            ClearValue(ImageProperty);
            ClearValue(CaptionProperty);
            this.ToolTip = null;
            this.Command = null;
            this.CommandParameter = null;
        }

        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TitleButtonImpl)d).ToolTip = e.NewValue;
        }
    }
}
