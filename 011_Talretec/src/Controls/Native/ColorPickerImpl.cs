/*
 * The page shown is held in the ColorPickerStyle dependency property; the three page buttons only
 * set it, and its change callback raises ColorPickerStyleChanged, so setting the property from
 * code raises the same event. OnApplyTemplate finds the buttons and the eyedropper part, each
 * optional, and hooks them after unhooking those of a previous template. An eyedropper run is
 * started by its button and ended either by a picked colour, which is then passed on through
 * SpuitColorSelected, or by a cancel. Dispose unhooks the parts, ends any run still going and
 * drops the listeners.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the ColorPicker widget. Buttons of the template switch the page shown
    /// (default palette, standard palette, spectrum); the eyedropper button picks a colour from
    /// the screen.
    /// </summary>
    [TemplatePart(Name = "PART_DefaultPaletteButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_StandardPaletteButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_SpectrumButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_SpuitButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Spuit", Type = typeof(ColorPickerSpuitImpl))]
    public sealed class ColorPickerImpl : ContentControl, IDisposable
    {
        /// <summary>
        /// Starts on DefaultPalette; the callback runs only when the value changes, so selecting
        /// the page already shown raises no event.
        /// </summary>
        public static readonly DependencyProperty ColorPickerStyleProperty =
            DependencyProperty.Register("ColorPickerStyle", typeof(ColorPickerStyle), typeof(ColorPickerImpl),
                new PropertyMetadata(ColorPickerStyle.DefaultPalette, OnColorPickerStyleChanged));

        /// <summary>
        /// Eyedropper part of the current template; null when the template has none, and then the
        /// eyedropper button does nothing.
        /// </summary>
        private ColorPickerSpuitImpl spuit;
        private AutomationPeer automationPeer;
        private bool disposed;

        /// <summary>
        /// Points the default style key at this type so the theme style holding the PART_ elements
        /// is applied.
        /// </summary>
        static ColorPickerImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerImpl), new FrameworkPropertyMetadata(typeof(ColorPickerImpl)));
        }

        public ColorPickerImpl(Engine engine)
        {
            this.Engine = engine;
        }

        /// <summary>
        /// Raised after the page changed.
        /// </summary>
        public event EventHandler ColorPickerStyleChanged;

        /// <summary>
        /// Raised with the picked colour (a boxed Color) as sender when the eyedropper picked one.
        /// </summary>
        public event EventHandler SpuitColorSelected;

        public Engine Engine { get; private set; }

        public ColorPickerStyle ColorPickerStyle
        {
            get { return (ColorPickerStyle)GetValue(ColorPickerStyleProperty); }
            set { SetValue(ColorPickerStyleProperty, value); }
        }

        /// <summary>
        /// Cursor file the eyedropper shows.
        /// </summary>
        public string SpuitCursorPath { get; set; }

        public ButtonBase DefaultPaletteButtonSite { get; private set; }

        public ButtonBase StandardPaletteButtonSite { get; private set; }

        public ButtonBase SpectrunButtonSite { get; private set; }

        public ButtonBase SpuitButtonSite { get; private set; }

        public override void OnApplyTemplate()
        {
            // The old template's parts are unhooked before the new ones are looked up, since the
            // fields are then overwritten.
            UnregisterTemplateEvents();
            base.OnApplyTemplate();

            this.DefaultPaletteButtonSite = GetTemplateChild("PART_DefaultPaletteButton") as ButtonBase;
            this.StandardPaletteButtonSite = GetTemplateChild("PART_StandardPaletteButton") as ButtonBase;
            this.SpectrunButtonSite = GetTemplateChild("PART_SpectrumButton") as ButtonBase;
            this.SpuitButtonSite = GetTemplateChild("PART_SpuitButton") as ButtonBase;
            this.spuit = GetTemplateChild("PART_Spuit") as ColorPickerSpuitImpl;

            // Each part is optional; a missing one is simply left unhooked.
            if (this.DefaultPaletteButtonSite != null)
                this.DefaultPaletteButtonSite.Click += DefaultPaletteButton_Click;
            if (this.StandardPaletteButtonSite != null)
                this.StandardPaletteButtonSite.Click += StandardPaletteButton_Click;
            if (this.SpectrunButtonSite != null)
                this.SpectrunButtonSite.Click += SpectrumButton_Click;
            if (this.SpuitButtonSite != null)
                this.SpuitButtonSite.Click += SpuitButton_Click;
            if (this.spuit != null)
            {
                this.spuit.SelectedColorChanged += Spuit_SelectedColorChanged;
                this.spuit.Canceled += Spuit_Canceled;
            }
        }

        private static void OnColorPickerStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorPickerImpl picker = (ColorPickerImpl)d;
            if (picker.ColorPickerStyleChanged != null)
                picker.ColorPickerStyleChanged(picker, EventArgs.Empty);
        }

        private void DefaultPaletteButton_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the property; the change callback raises ColorPickerStyleChanged.
            this.ColorPickerStyle = ColorPickerStyle.DefaultPalette;
        }

        private void StandardPaletteButton_Click(object sender, RoutedEventArgs e)
        {
            this.ColorPickerStyle = ColorPickerStyle.StandardPalette;
        }

        private void SpectrumButton_Click(object sender, RoutedEventArgs e)
        {
            this.ColorPickerStyle = ColorPickerStyle.Spectrum;
        }

        private void SpuitButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.spuit == null)
                return;

            // The cursor path is copied at every start, so a new SpuitCursorPath applies from the
            // next run.
            this.spuit.CursorPath = this.SpuitCursorPath;
            this.spuit.Start();
        }

        private void Spuit_SelectedColorChanged(object sender, EventArgs e)
        {
            // The run is ended before the event is raised, so handlers see the eyedropper stopped;
            // the sender is the picked colour, not this control.
            this.spuit.End();
            if (this.SpuitColorSelected != null)
                this.SpuitColorSelected(this.spuit.Color, EventArgs.Empty);
        }

        private void Spuit_Canceled(object sender, EventArgs e)
        {
            // A cancel ends the run without raising any event.
            this.spuit.End();
        }

        private void UnregisterTemplateEvents()
        {
            if (this.DefaultPaletteButtonSite != null)
                this.DefaultPaletteButtonSite.Click -= DefaultPaletteButton_Click;
            if (this.StandardPaletteButtonSite != null)
                this.StandardPaletteButtonSite.Click -= StandardPaletteButton_Click;
            if (this.SpectrunButtonSite != null)
                this.SpectrunButtonSite.Click -= SpectrumButton_Click;
            if (this.SpuitButtonSite != null)
                this.SpuitButtonSite.Click -= SpuitButton_Click;
            if (this.spuit != null)
            {
                this.spuit.SelectedColorChanged -= Spuit_SelectedColorChanged;
                this.spuit.Canceled -= Spuit_Canceled;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Created on the first request and reused for later ones.
            if (this.automationPeer == null)
                this.automationPeer = new ColorPickerImplAutomationPeer(this);

            return this.automationPeer;
        }

        public void Dispose()
        {
            // A second call does nothing.
            if (this.disposed)
                return;

            UnregisterTemplateEvents();
            // Ends an eyedropper run that may still be going before the part is let go.
            if (this.spuit != null)
            {
                this.spuit.End();
                this.spuit = null;
            }

            // Releases the hosted content along with the listeners and the engine below.
            this.Content = null;
            this.ColorPickerStyleChanged = null;
            this.SpuitColorSelected = null;
            this.automationPeer = null;
            this.Engine = null;
            this.disposed = true;
        }
    }
}
