/*
 * Wraps a WPF TabItem whose header follows the Caption property and which also carries two images
 * and a ContainerType tag. Images set through the Image and SelectedImage setters are counted up
 * when assigned and disposed when replaced. Dispose clears both images and the content, so the tab
 * no longer holds them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the TabItem widget: a captioned tab header with an image, and the page's
    /// panel as content.
    /// </summary>
    public sealed class TabItemImpl : TabItem, IDisposable
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(TabItemImpl), new PropertyMetadata(null, OnCaptionChanged));

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(Image), typeof(TabItemImpl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedImageProperty =
            DependencyProperty.Register("SelectedImage", typeof(Image), typeof(TabItemImpl), new PropertyMetadata(null));

        public static readonly DependencyProperty ContainerTypeProperty =
            DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(TabItemImpl), new PropertyMetadata(ContainerType.None));

        static TabItemImpl()
        {
            // Makes WPF look up a default style keyed by TabItemImpl instead of reusing TabItem's,
            // so the control's template must come from a style defined for this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabItemImpl), new FrameworkPropertyMetadata(typeof(TabItemImpl)));
        }

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public Image Image
        {
            get { return (Image)GetValue(ImageProperty); }
            // The current value is passed as the old one, so the counting happens only through
            // this setter. A binding or style that calls SetValue on ImageProperty directly
            // bypasses it.
            set { SetImage(ImageProperty, this.Image, value); }
        }

        public Image SelectedImage
        {
            get { return (Image)GetValue(SelectedImageProperty); }
            set { SetImage(SelectedImageProperty, this.SelectedImage, value); }
        }

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        /// <summary>
        /// Images are reference counted: the one replaced is released, the new one is held.
        /// </summary>
        private void SetImage(DependencyProperty property, Image oldImage, Image newImage)
        {
            // Assigning the image already held does nothing; without this check that image would
            // be disposed and then stored again.
            if (oldImage == newImage)
                return;

            if (oldImage != null)
                oldImage.Dispose();

            SetValue(property, newImage);
            // The count is raised only after the value is stored and never for null, so setting
            // null just releases the old image.
            if (newImage != null)
                newImage.RefCount++;
        }

        private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TabItemImpl)d).Header = e.NewValue;
        }

        public void Dispose()
        {
            // Going through the setters disposes any held images; dropping Content detaches the
            // panel from this tab.
            this.Image = null;
            this.SelectedImage = null;
            this.Content = null;
        }
    }
}
