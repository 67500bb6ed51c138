/*
 * Draws a square of every saturation and luminance for the current Hue and lets the user pick a
 * point in it by mouse. Saturation runs from 0 at the left edge to 1 at the right, and luminance
 * from 1 at the top to 0 at the bottom. A left press captures the mouse, and each captured move
 * updates the values and raises ColorChanged. The release also raises SelectedColorChanged.
 * SaturationOffset and LuminanceOffset convert the current values back into pixel positions. They
 * are refreshed when Saturation or Luminance changes and after each render, since they also depend
 * on the rendered size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// SaturationLuminanceSelectorImpl
    /// </summary>
    public sealed class SaturationLuminanceSelectorImpl : FrameworkElement, IDisposable
    {
        /// <summary>
        /// AffectsRender makes a Hue change redraw the square; the offsets don't depend on hue, so
        /// no callback is needed.
        /// </summary>
        private static readonly DependencyProperty HueProperty = DependencyProperty.Register("Hue", typeof(float), typeof(SaturationLuminanceSelectorImpl),
            new FrameworkPropertyMetadata(0.0f, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// The callback keeps SaturationOffset in step whenever Saturation is set, whether by mouse
        /// or from outside.
        /// </summary>
        private static readonly DependencyProperty SaturationProperty = DependencyProperty.Register("Saturation", typeof(float), typeof(SaturationLuminanceSelectorImpl),
            new FrameworkPropertyMetadata(1.0f, new PropertyChangedCallback(OnSaturationChanged)));

        private static readonly DependencyProperty LuminanceProperty = DependencyProperty.Register("Luminance", typeof(float), typeof(SaturationLuminanceSelectorImpl),
            new FrameworkPropertyMetadata(0.5f, new PropertyChangedCallback(OnLuminanceChanged)));

        /// <summary>
        /// Pixel positions derived from Saturation and Luminance; they start at 0 until a render or
        /// value change sets them.
        /// </summary>
        public static readonly DependencyProperty SaturationOffsetProperty = DependencyProperty.Register("SaturationOffset", typeof(double), typeof(SaturationLuminanceSelectorImpl),
            new UIPropertyMetadata(0.0));

        public static readonly DependencyProperty LuminanceOffsetProperty = DependencyProperty.Register("LuminanceOffset", typeof(double), typeof(SaturationLuminanceSelectorImpl),
            new UIPropertyMetadata(0.0));

        /// <summary>
        /// Slider Chang Color Event
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// Slider Selected Color Event
        /// </summary>
        public event EventHandler SelectedColorChanged;

        public float Hue
        {
            get
            {
                return (float)GetValue(SaturationLuminanceSelectorImpl.HueProperty);
            }
            set
            {
                SetValue(SaturationLuminanceSelectorImpl.HueProperty, value);
            }
        }

        public float Saturation
        {
            get
            {
                return (float)GetValue(SaturationLuminanceSelectorImpl.SaturationProperty);
            }
            set
            {
                SetValue(SaturationLuminanceSelectorImpl.SaturationProperty, value);
            }
        }

        public float Luminance
        {
            get
            {
                return (float)GetValue(SaturationLuminanceSelectorImpl.LuminanceProperty);
            }
            set
            {
                SetValue(SaturationLuminanceSelectorImpl.LuminanceProperty, value);
            }
        }

        public double SaturationOffset
        {
            get
            {
                return (double)GetValue(SaturationLuminanceSelectorImpl.SaturationOffsetProperty);
            }
            set
            {
                SetValue(SaturationLuminanceSelectorImpl.SaturationOffsetProperty, value);
            }
        }

        public double LuminanceOffset
        {
            get
            {
                return (double)GetValue(SaturationLuminanceSelectorImpl.LuminanceOffsetProperty);
            }
            set
            {
                SetValue(SaturationLuminanceSelectorImpl.LuminanceOffsetProperty, value);
            }
        }

        /// <summary>
        /// Static Constructor
        /// </summary>
        static SaturationLuminanceSelectorImpl()
        {
            // Makes WPF look up a style keyed to this type rather than to FrameworkElement.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SaturationLuminanceSelectorImpl),
                new FrameworkPropertyMetadata(typeof(SaturationLuminanceSelectorImpl)));
        }

        private bool disposed = false; 
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Repeat calls return here without doing anything.
            if (disposed) return;
            if (disposing)
            {
                this.UnregisterEvent();
            }
            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.ColorChanged.Dispose();
            this.SelectedColorChanged.Dispose();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A press while capture is already held is ignored, so the capture taken on the first
            // press is kept.
            if (this.IsMouseCaptured == false)
            {
                this.SetSaturationLuminance(e.GetPosition(this));
                Mouse.Capture(this);
            }
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only moves with the button down during this element's capture change the values.
            if (this.IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
            {
                this.SetSaturationLuminance(e.GetPosition(this));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (this.IsMouseCaptured)
            {
                // The release point is applied before SelectedColorChanged, so handlers see the
                // final values, and capture is released only afterwards.
                this.SetSaturationLuminance(e.GetPosition(this));
                if (this.SelectedColorChanged != null)
                {
                    this.SelectedColorChanged(this, null);
                }
                this.ReleaseMouseCapture();
            }
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Sizes are truncated to whole pixels, e.g. 200.7 becomes 200.
            int width = (int)this.ActualWidth;
            int height = (int)this.ActualHeight;

            // each 4 bytes for one pixel
            int stride = width * 4;

            // With zero width or height no bitmap is built, but the offsets below are still
            // refreshed.
            if (width > 0 && height > 0)
            {
                byte[] data = new byte[height * stride];

                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        // i/width gives saturation 0 at the left up to (width-1)/width at the
                        // right column. (height-j)/height gives luminance 1 on the top row down to
                        // 1/height on the bottom row.
                        Color color = ColorUtil.HslToRgb(this.Hue, (float)i / width, (float)(height - j) / height, 255, 1.0f, 1.0f);

                        // Rows are stride bytes apart, e.g. width 200 gives stride 800, so pixel
                        // (i=10, j=3) starts at 3*800+40 = 2440.
                        int pixelIndex = j * stride + i * 4;
                        // Bytes are written blue, green, red, alpha, the order PixelFormats.Bgra32
                        // expects.
                        data[pixelIndex] = color.B;
                        data[pixelIndex + 1] = color.G;
                        data[pixelIndex + 2] = color.R;
                        data[pixelIndex + 3] = color.A;
                    }
                }

                BitmapSource bitmap = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, data, stride);
                dc.DrawImage(bitmap, new Rect(0, 0, width, height));
            }

            // The size can change without Saturation or Luminance changing, so the offsets are
            // recomputed after every render.
            this.SetSaturationOffset();
            this.SetLuminanceOffset();
        }

        public static void OnSaturationChanged(Object o, DependencyPropertyChangedEventArgs e)
        {
            SaturationLuminanceSelectorImpl impl = o as SaturationLuminanceSelectorImpl;

            impl.SetSaturationOffset();
        }

        public static void OnLuminanceChanged(Object o, DependencyPropertyChangedEventArgs e)
        {
            SaturationLuminanceSelectorImpl impl = o as SaturationLuminanceSelectorImpl;

            impl.SetLuminanceOffset();
        }

        private void SetSaturationLuminance(Point p)
        {
            // The point is clamped into the element, e.g. with size 200x100 the point (250, 25)
            // becomes (200, 25), giving saturation 1.0 and luminance (100-25)/100 = 0.75.
            p.X = Math.Min(Math.Max(p.X, 0), this.ActualWidth);
            p.Y = Math.Min(Math.Max(p.Y, 0), this.ActualHeight);

            // Setting these properties also runs their change callbacks, so the offsets update
            // before ColorChanged is raised.
            this.Saturation = (float)(p.X / this.ActualWidth);
            this.Luminance = (float)((this.ActualHeight - p.Y) / this.ActualHeight);

            // Color Changed Event
            if (this.ColorChanged != null)
            {
                this.ColorChanged(this, null);
            }
        }

        private void SetSaturationOffset()
        {
            // E.g. saturation 0.5 on a 200-wide element puts the offset at 100.
            this.SaturationOffset = this.Saturation * this.ActualWidth;
        }

        private void SetLuminanceOffset()
        {
            // Inverse of the luminance mapping: luminance 0.75 on a 100-high element gives offset
            // 25, measured from the top.
            this.LuminanceOffset = (1.0f - this.Luminance) * this.ActualHeight;
        }
    }
}
