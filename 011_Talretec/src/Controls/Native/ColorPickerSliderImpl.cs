/*
 * Implements a WPF Slider used as one channel of a color picker. It fills a collection of gradient
 * stops showing the colors the slider runs across, either from HSL values or from an RGB color. It
 * raises ColorChanged on every value change and SelectedColorChanged when a thumb drag ends. Its
 * own mouse handling lets a press on the track capture the mouse, then maps pointer moves to
 * values while the thumb itself is not dragging. OnApplyTemplate must have run before such moves,
 * because that handling reads the template's track and thumb.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Color Picker Slider
    /// </summary>
    public sealed class ColorPickerSliderImpl : Slider, IDisposable
    {
        /// <summary>
        /// Both are set in OnApplyTemplate and read by OnMouseMove, so the template must supply a
        /// Track named PART_Track.
        /// </summary>
        private Track track;
        private Thumb thumb;

        /// <summary>
        /// No default value is registered, so the instance constructor gives each slider its own
        /// collection rather than all sliders sharing one.
        /// </summary>
        private static readonly DependencyProperty BrushGradientStopsProperty =
            DependencyProperty.Register("BrushGradientStops", typeof(GradientStopCollection), typeof(ColorPickerSliderImpl));

        /// <summary>
        /// Defaults to red; nothing in this class reads or writes it, so it only holds what outside
        /// code assigns.
        /// </summary>
        private static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(ColorPickerSliderImpl), 
            new FrameworkPropertyMetadata(Colors.Red));

        /// <summary>
        /// Slider Chang Color Event
        /// </summary>
        public event EventHandler ColorChanged;

        /// <summary>
        /// Slider Selected Color Event
        /// </summary>
        public event EventHandler SelectedColorChanged;

        public GradientStopCollection BrushGradientStops
        {
            get
            {
                return (GradientStopCollection)GetValue(ColorPickerSliderImpl.BrushGradientStopsProperty);
            }
            set
            {
                SetValue(ColorPickerSliderImpl.BrushGradientStopsProperty, value);
            }
        }

        public Color Color
        {
            get
            {
                return (Color)GetValue(ColorPickerSliderImpl.ColorProperty);
            }
            set
            {
                SetValue(ColorPickerSliderImpl.ColorProperty, value);
            }
        }

        /// <summary>
        /// Static Constructor
        /// </summary>
        static ColorPickerSliderImpl()
        {
            // Makes WPF look up a theme style keyed to this type instead of reusing the plain
            // Slider style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerSliderImpl),
                new FrameworkPropertyMetadata(typeof(ColorPickerSliderImpl)));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ColorPickerSliderImpl()
        {
            // SetGradientStops clears and appends to this collection, so it has to exist before
            // any caller fills it.
            if (this.BrushGradientStops == null)
            {
                this.BrushGradientStops = new GradientStopCollection();
            }
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here and does nothing.
            if (disposed) return;
            if (disposing)
            {
                this.UnregisterEvent();

                if (this.BrushGradientStops != null)
                {
                    // The collection is emptied before it is dropped, so any brush still holding
                    // the same instance shows no stops. Afterwards the property is null, and
                    // SetGradientStops would fail on its first Clear.
                    this.BrushGradientStops.Clear();
                    this.BrushGradientStops = null;
                }

                track = null;
                thumb = null;
            }
            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.ColorChanged.Dispose();
            this.SelectedColorChanged.Dispose();
        }

        /// <summary>
        /// OnApplyTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.track = this.GetTemplateChild("PART_Track") as Track;
            // Read straight from the found track, so the thumb reference follows whatever thumb
            // the template's track holds.
            this.thumb = track.Thumb;
        }

        /// <summary>
        /// On Value Changed
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // Guards against raising ColorChanged when the value was set to the same number.
            if (oldValue != newValue)
            {
                // Color Changed Event
                if (this.ColorChanged != null)
                {
                    this.ColorChanged(this, null);
                }
            }
        }

        /// <summary>
        /// OnThumbDragCompleted
        /// </summary>
        /// <param name="e"></param>
        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            // ColorChanged fires on every value step, while this event fires once per finished
            // thumb drag; together they separate live updates from the end of a drag.
            base.OnThumbDragCompleted(e);
            // Selected Color Changed Event
            if (this.SelectedColorChanged != null)
            {
                this.SelectedColorChanged(this, null);
            }
        }

        /// <summary>
        /// OnPreviewMouseLeftButtonDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Focus is taken on every left press. Capture is taken only when the base handler
            // marked the press handled, and OnMouseMove follows the pointer only while this
            // capture is held.
            Keyboard.Focus(this);
            if (e.Handled)
            {
                this.CaptureMouse();
            }
        }

        /// <summary>
        /// OnMouseMove
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Only events raised on the slider itself are handled here. Moves during a thumb drag
            // are skipped because the Thumb then drives the value itself.
            if (e.LeftButton == MouseButtonState.Pressed && e.Source == this &&
                this.thumb.IsDragging == false && Mouse.Captured == this)
            {
                Point p = e.GetPosition(this.track);
                // Subtracting half the thumb width makes the thumb's centre, not its left edge,
                // follow the pointer.
                double value = this.track.ValueFromDistance(p.X - this.thumb.ActualWidth / 2, p.Y);
                // Clamped into the range, e.g. with Minimum 0 and Maximum 255 a computed 300
                // becomes 255 and -5 becomes 0.
                this.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, value));
            }
        }

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends the capture taken on the press, which also stops the drag tracking in
            // OnMouseMove.
            if (Mouse.Captured == this)
            {
                this.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// SetGradientStops
        /// </summary>
        /// <param name="type"></param>
        /// <param name="hue"></param>
        /// <param name="saturation"></param>
        /// <param name="luminance"></param>
        /// <param name="alpha"></param>
        public void SetGradientStops(SliderType type, float hue, float saturation, float luminance, byte alpha)
        {
            // Old stops are removed first. A type this overload doesn't handle, such as Red,
            // leaves the collection empty.
            this.BrushGradientStops.Clear();

            // Seven stops at roughly sixths of the length carry hues 0, 60, 120, 180, 240, 300 and
            // 0 again. The strip therefore ends on the color it starts with, and the hue argument
            // is unused here.
            if (type == SliderType.Hue)
            {
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(0.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 0.0));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(60.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 0.16f));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(120.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 0.33f));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(180.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 0.50));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(240.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 0.66f));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(300.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 0.83f));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(0.0f, saturation, luminance,
                    alpha, 1.0f, 1.0f), 1.0));
            }
            else if (type == SliderType.Saturation)
            {
                // Sweeps saturation from 0 to 1 at the given hue and luminance.
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, 0.0f, luminance,
                    alpha, 1.0f, 1.0f), 0.0));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, 1.0f, luminance,
                    alpha, 1.0f, 1.0f), 1.0));
            }
            else if (type == SliderType.Luminance)
            {
                // The middle stop at luminance 0.5 makes the strip pass through the full-strength
                // color between the dark and light ends, instead of blending straight across.
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, saturation, 0.0f,
                    alpha, 1.0f, 1.0f), 0.0));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, saturation, 0.5f,
                    alpha, 1.0f, 1.0f), 0.5));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, saturation, 1.0f,
                    alpha, 1.0f, 1.0f), 1.0));
            }
            else if (type == SliderType.Alpha)
            {
                // The alpha argument is ignored here; the strip always runs from fully transparent
                // (0) to opaque (255).
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, saturation, luminance,
                    0, 1.0f, 1.0f), 0.0));
                this.BrushGradientStops.Add(new GradientStop(ColorUtil.HslToRgb(hue, saturation, luminance,
                    255, 1.0f, 1.0f), 1.0));
            }
        }

        /// <summary>
        /// SetGradientStops
        /// </summary>
        /// <param name="type"></param>
        /// <param name="color"></param>
        public void SetGradientStops(SliderType type, Color color)
        {
            // Channel strips built from an RGB color: one channel sweeps 0 to 255 while the others
            // stay as in the color. Hue, Saturation and Luminance types leave the collection
            // empty.
            this.BrushGradientStops.Clear();

            if (type == SliderType.Alpha)
            {
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb((byte)0,
                    color.R, color.G, color.B), 0.0));
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb((byte)255,
                    color.R, color.G, color.B), 1.0));
            }
            else if (type == SliderType.Red)
            {
                // E.g. for color A=255, R=10, G=20, B=30 the red strip runs from (255, 0, 20, 30)
                // to (255, 255, 20, 30).
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb(color.A,
                    (byte)0, color.G, color.B), 0.0));
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb(color.A,
                    (byte)255, color.G, color.B), 1.0));
            }
            else if (type == SliderType.Green)
            {
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb(color.A,
                    color.R, (byte)0, color.B), 0.0));
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb(color.A,
                    color.R, (byte)255, color.B), 1.0));
            }
            else if (type == SliderType.Blue)
            {
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb(color.A,
                    color.R, color.G, (byte)0), 0.0));
                this.BrushGradientStops.Add(new GradientStop(Color.FromArgb(color.A,
                    color.R, color.G, (byte)255), 1.0));
            }
        }
    }
}
