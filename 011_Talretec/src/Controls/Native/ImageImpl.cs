/*
 * A WPF Image control that takes its picture from an Image model object and keeps Source in step
 * with it during OnRender. On render it adopts the model's bitmap, or chooses between the model's
 * Source and TintColorSource. By default it defers that assignment to a Render-priority dispatcher
 * callback. It can also wrap a directly set Source in a new model. After the base draw it paints
 * an optional overlay and then an optional custom painter on top. The IsImageChanged flag is
 * raised by Image, OverlayImage and IsEnabled changes and cleared when Source is reassigned. While
 * the flag is set, the skin check is skipped. Dispose detaches the handler, clears bindings and
 * releases the model, overlay and painter.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    public class ImageImpl : System.Windows.Controls.Image, IDisposable
    {
        static ImageImpl()
        {
            // Gives ImageImpl its own default style key so themes can target it apart from the
            // base Image.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageImpl), new FrameworkPropertyMetadata(typeof(ImageImpl)));
        }

        /// <summary>
        /// IsForcedDelayRender starts true, so unless a caller sets it false, OnRender posts the
        /// Source assignment instead of doing it inline.
        /// </summary>
        public ImageImpl()
        {
            IsEnabledChanged += ImageImpl_IsEnabledChanged;

            IsImageChanged = false;

            IsForcedDelayRender = true;
        }

        /// <summary>
        /// Flags the change and invalidates, so the next OnRender picks the Source again; this only
        /// happens when a model is present.
        /// </summary>
        private void ImageImpl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (Image != null)
            {
                IsImageChanged = true;
                InvalidateVisual();
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Cleanup runs once; the disposed flag makes later calls return immediately.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #region == Privates ==

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // Bindings are removed before Image and OverlayImage are set to null as local
                // values.
                BindingOperations.ClearAllBindings(this);

                if (Image != null)
                {
                    Image = null;
                }

                if (OverlayImage != null)
                {
                    OverlayImage = null;
                }

                this.Painter = null;
            }

            disposed = true;
        }
        #endregion

        #endregion

        #region == PreRenderer ==
        private void UnregisterEvent()
        {
            IsEnabledChanged -= ImageImpl_IsEnabledChanged;
        }
        #endregion

        #region == OnMouseEnter ==
        /// <summary>
        /// Only when the model has an Engine and the framework reports the "DevMode" option,
        /// hovering shows the dev window and logs the file name, the full DefaultPath and a blank
        /// separator line.
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            if (this.Image != null && this.Image.Engine != null)
            {
                if (this.Image.Engine.Framework.IsOption("DevMode"))
                {
                    DevWindow devWin = Talretec.Util.DevModeUtil.GetDevWindow();
                    devWin.Show();
                    devWin.AddText(System.IO.Path.GetFileName(Image.DefaultPath));
                    devWin.AddText(Image.DefaultPath);
                    devWin.AddText("\n");
                }
            }
        }
        #endregion

        #region == OnCreateAutomationPeer ==
        /// <summary>
        /// Returning null keeps the image out of the automation tree, and
        /// FrameWindowImplAutomationPeer's null check then skips it.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return null;
        }
        #endregion

        #region == OnRender ==
        protected override void OnRender(DrawingContext dc)
        {
            // For example, with a model set, Source still null and a BitmapImage available, this
            // pass only adopts the bitmap. The tint/source choice waits for a later render.
            if (Image != null && Source == null && Image.BitmapImage != null)
            {
                this.Source = Image.BitmapImage;
            }
            else if (Image != null)
            {
                // The skin is compared only when a settled image is already shown, meaning Source
                // is set and no change is pending.
                if (Image.IsValid == true && Source != null && IsImageChanged == false)
                {
                    IsChangedSkin();
                }

                // The thumbnail flag is copied to the model on every render before a source is
                // picked.
                Image.IsThumbnails = this.IsThumbnail;

                if (Image.IsValid == true && IsForcedDelayRender == false)
                {
                    IsImageChanged = false;

                    Source = Image.IsTintColor == false ? Image.Source : Image.TintColorSource;
                }
                else
                {
                    // The deferred path runs after this render pass. The lambda checks Image again
                    // because it may have been cleared, for example by Dispose, before the
                    // callback runs.
                    Dispatcher.BeginInvoke(
                        System.Windows.Threading.DispatcherPriority.Render,
                        new Action(() =>
                        {
                            if (Image != null)
                            {
                                IsImageChanged = false;

                                Source = Image.IsTintColor == false ? Image.Source : Image.TintColorSource;
                            }
                        }));
                }
            }
            else if (Image == null && Source != null)
            {
                // A Source set directly with no model is wrapped in a new model, then read back
                // through it so tinting applies the same way.
                Image = new Image(Source);
                Source = Image.IsTintColor == false ? Image.Source : Image.TintColorSource;
            }

            // The base draws Source first, so the overlay and then Painter layer on top in that
            // order.
            base.OnRender(dc);

            if (IsOverlay == true)
            {
                this.DrawOverlayImage(dc);
            }

            if (Painter != null)
            {
                Painter.Paint(dc);
            }
        }

        private void DrawOverlayImage(DrawingContext drawingContext)
        {
            if (this.OverlayImage != null)
            {
                // The overlay is drawn at the origin at its own Width and Height, not scaled to
                // the control's size.
                drawingContext.DrawImage(OverlayImage.Source, new Rect(0, 0, OverlayImage.Width, OverlayImage.Height));
            }
        }

        /// <summary>
        /// Compares the cached skinName with the engine's current SkinName. On a difference it
        /// drops the model's TintColorSource and caches the new name. Because skinName starts null,
        /// the first check against a non-null SkinName counts as a change.
        /// </summary>
        private bool IsChangedSkin()
        {
            if (Image != null && Image.Engine != null && skinName != Image.Engine.PathManager.SkinName)
            {
                Image.TintColorSource = null;

                skinName = Image.Engine.PathManager.SkinName;

                return true;
            }

            return false;
        }
        #endregion

        #region == Properties ==
        #region Offset - Image offset
        private Point Offset { get; set; }
        #endregion

        #region IsImageChanged - Judge Image changed
        /// <summary>
        /// True after a non-null Image or OverlayImage is set or IsEnabled changes; reset to false
        /// when Source is reassigned from the model.
        /// </summary>
        private bool IsImageChanged { get; set; }
        #endregion

        #region IPainter - Painter Interface
        /// <summary>
        /// A hook for custom drawing, called last in OnRender with the same DrawingContext.
        /// </summary>
        public interface IPainter
        {
            void Paint(DrawingContext drawingContext);
        }
        #endregion
        #endregion

        #region == DependencyProperty ==
        #region Image
        /// <summary>
        /// AffectsRender means that assigning Image invalidates the control, which reruns OnRender
        /// and the Source selection.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(Image), typeof(ImageImpl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, ImagePropertyChanged));

        public Image Image
        {
            get { return (Image)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        #endregion

        #region IsThumbnail
        /// <summary>
        /// A plain CLR property: changing it triggers no redraw, and the value reaches the model on
        /// the next render.
        /// </summary>
        public bool IsThumbnail { get; set; }
        #endregion

        #region OverlayImage
        public static readonly DependencyProperty OverlayImageProperty =
            DependencyProperty.Register("OverlayImage", typeof(Image), typeof(ImageImpl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OverlayImagePropertyChanged));

        public Image OverlayImage
        {
            get { return (Image)GetValue(OverlayImageProperty); }
            set { SetValue(OverlayImageProperty, value); }
        }
        #endregion

        #region IsOverlay
        /// <summary>
        /// Registered without AffectsRender, so toggling IsOverlay does not by itself redraw the
        /// control.
        /// </summary>
        public static readonly DependencyProperty IsOverlayProperty =
            DependencyProperty.Register("IsOverlay", typeof(bool), typeof(ImageImpl), new PropertyMetadata(false));

        public bool IsOverlay
        {
            get { return (bool)GetValue(IsOverlayProperty); }
            set { SetValue(IsOverlayProperty, value); }
        }
        #endregion

        #region ImagePropertyChanged
        /// <summary>
        /// Only a non-null new model raises the flag; setting Image to null leaves the flag as it
        /// was.
        /// </summary>
        private static void ImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as ImageImpl).Image != null)
            {
                (d as ImageImpl).IsImageChanged = true;
            }
        }
        #endregion

        #region OverlayImagePropertyChanged
        private static void OverlayImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as ImageImpl).OverlayImage != null)
            {
                (d as ImageImpl).IsImageChanged = true;
            }
        }
        #endregion

        #region IsForcedDelayRender
        /// <summary>
        /// When false and the model is valid, Source is assigned inline during OnRender instead of
        /// through the dispatcher.
        /// </summary>
        public bool IsForcedDelayRender { get; set; }
        #endregion

        #region Painter
        public IPainter Painter { get; set; }
        #endregion

        #region == Privates ==
        private bool disposed = false;
        private string skinName;
        #endregion

        #endregion
    }
}
