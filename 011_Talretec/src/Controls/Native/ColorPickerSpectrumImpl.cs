/*
 * Runs a color editor that keeps one color in step across a saturation/luminance area, a hue
 * slider, three channel sliders, three numeric spins and a six-digit hex field, alongside a row of
 * saved user colors. Input handlers rebuild the color from either the Red/Green/Blue or the
 * Hue/Saturation/Luminance dependency properties through UpdateRgbValue or UpdateHslValue, then
 * push the result back out through UpdateSliders and UpdateSpins. The shared isLocked flag stops
 * those pushes from re-entering the handlers. The combo's index 0 (RGB) or 1 (HSL) decides what
 * the three sliders, spins and captions mean. Accept raises CurrentColorChanged only when the
 * color differs, and then always raises Closed; the define keeps the SuppressMessage attribute on
 * Dispose(bool), which is conditional on CODE_ANALYSIS.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using Talretec.Util;
using Frt = Talretec.Foundation.Interface;

namespace Talretec.Controls.Native
{
    public sealed class ColorPickerSpectrumImpl : Control, IDisposable, IEventLocker
    {
        private Engine Engine { get; set; }
        /// <summary>
        /// Sets the palette's column count and is the limit handed to RecentManager whenever the
        /// user colors are saved.
        /// </summary>
        private readonly int userColorMaxCount = 10;

        /// <summary>
        /// These parts are looked up by name in OnApplyTemplate and stay null until then, which is
        /// why SetColor and Dispose check them before use.
        /// </summary>
        private SaturationLuminanceSelectorImpl saturationLuminanceSelector;
        private ColorPickerSliderImpl hueSlider;
        private ColorPickerSliderImpl slider1;
        private ColorPickerSliderImpl slider2;
        private ColorPickerSliderImpl slider3;
        private SpinImpl spin1;
        private SpinImpl spin2;
        private SpinImpl spin3;
        private EditImpl hexEdit;
        private ComboImpl colorTypeCombo;
        private TextBlock text1;
        private TextBlock text2;
        private TextBlock text3;
        private ColorPickerButtonImpl acceptButton;
        private DefaultPaletteImpl userColorsPalette;
        private ColorPickerButtonImpl addColorButton;
        private ColorPickerButtonImpl deleteColorButton;
        private LabelImpl userColor;

        /// <summary>
        /// Re-entrancy guard shared by every handler: while one handler writes spins, sliders or
        /// properties, any handler those writes trigger returns at its check instead of feeding
        /// values back.
        /// </summary>
        private bool isLocked;
        private bool disposed;

        /// <summary>
        /// Released with Close, not Dispose, when the control is disposed; the Accept handler
        /// replaces it with a copy of the accepted color.
        /// </summary>
        private ColorInfo currentColorRef;
        public ColorInfo CurrentColorRef
        {
            get
            {
                return currentColorRef;
            }

            // SetColor runs before the field is stored, so during that call currentColorRef still
            // holds the previous value.
            set
            {
                SetColor(value);
                currentColorRef = value;
            }
        }
        private ColorScheme colorSchemeRef;
        public ColorScheme ColorSchemeRef
        {
            get
            {
                return colorSchemeRef;
            }

            // Both the control and the user palette are redrawn because ColorInfo entries built
            // later (Accept, Add) take this scheme.
            set
            {
                colorSchemeRef = value;
                InvalidateVisual();
                if (userColorsPalette != null)
                {
                    userColorsPalette.InvalidateVisual();
                }
            }
        }

        #region Dependency Properties
        /// <summary>
        /// The current color as an ARGB value; UpdateRgbValue and UpdateHslValue keep it consistent
        /// with the channel and HSL properties.
        /// </summary>
        private static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(System.Windows.Media.Color), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public System.Windows.Media.Color Color
        {
            get { return (System.Windows.Media.Color)GetValue(ColorProperty); }
            private set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Only SetColor writes it, and only when it receives a null color, setting it to opaque
        /// red.
        /// </summary>
        private static readonly DependencyProperty PrevColorProperty = DependencyProperty.Register("PrevColor", typeof(System.Windows.Media.Color), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(System.Windows.Media.Colors.Red));

        public System.Windows.Media.Color PrevColor
        {
            get { return (System.Windows.Media.Color)GetValue(PrevColorProperty); }
            set { SetValue(PrevColorProperty, value); }
        }

        /// <summary>
        /// The pure hue at saturation 1 and luminance 0.5, recomputed every time Hue may have
        /// changed.
        /// </summary>
        private static readonly DependencyProperty HueBaseColorProperty = DependencyProperty.Register("HueBaseColor", typeof(System.Windows.Media.Color), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        public System.Windows.Media.Color HueBaseColor
        {
            get { return (System.Windows.Media.Color)GetValue(HueBaseColorProperty); }
            private set { SetValue(HueBaseColorProperty, value); }
        }

        /// <summary>
        /// Six hex digits of the current color, from ColorUtil.ToHexColor; the default is computed
        /// from red.
        /// </summary>
        private static readonly DependencyProperty HexProperty = DependencyProperty.Register("Hex", typeof(string), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(ColorUtil.ToHexColor(System.Windows.Media.Colors.Red)));

        public string Hex
        {
            get { return (string)GetValue(HexProperty); }
            private set { SetValue(HexProperty, value); }
        }

        /// <summary>
        /// Hue is treated as degrees by the spin mapping, where 360 maps to spin value 239.
        /// </summary>
        private static readonly DependencyProperty HueProperty = DependencyProperty.Register("Hue", typeof(float), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata((float)0f));

        public float Hue
        {
            get { return (float)GetValue(HueProperty); }
            set { SetValue(HueProperty, value); }
        }

        /// <summary>
        /// Saturation and Luminance are fractions from 0 to 1; their defaults, 1 and 0.5, describe
        /// fully saturated red together with hue 0.
        /// </summary>
        private static readonly DependencyProperty SaturationProperty = DependencyProperty.Register("Saturation", typeof(float), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(1f));

        public float Saturation
        {
            get { return (float)GetValue(SaturationProperty); }
            set { SetValue(SaturationProperty, value); }
        }

        private static readonly DependencyProperty LuminanceProperty = DependencyProperty.Register("Luminance", typeof(float), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(0.5f));

        public float Luminance
        {
            get { return (float)GetValue(LuminanceProperty); }
            set { SetValue(LuminanceProperty, value); }
        }

        /// <summary>
        /// Alpha and the three channels are ints that UpdateRgbValue casts to byte; in an unchecked
        /// context only the low eight bits survive, so 256 would become 0.
        /// </summary>
        private static readonly DependencyProperty AlphaProperty = DependencyProperty.Register("Alpha", typeof(int), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(255));

        public int Alpha
        {
            get { return (int)GetValue(AlphaProperty); }
            set { SetValue(AlphaProperty, value); }
        }

        private static readonly DependencyProperty RedProperty = DependencyProperty.Register("Red", typeof(int), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(0));

        public int Red
        {
            get { return (int)GetValue(RedProperty); }
            set { SetValue(RedProperty, value); }
        }

        private static readonly DependencyProperty GreenProperty = DependencyProperty.Register("Green", typeof(int), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(0));

        public int Green
        {
            get { return (int)GetValue(GreenProperty); }
            set { SetValue(GreenProperty, value); }
        }

        private static readonly DependencyProperty BlueProperty = DependencyProperty.Register("Blue", typeof(int), typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(0));

        public int Blue
        {
            get { return (int)GetValue(BlueProperty); }
            set { SetValue(BlueProperty, value); }
        }

        /// <summary>
        /// No default is registered, so the collection stays null until InitColorsPalette or
        /// SetUserColors creates it.
        /// </summary>
        private static readonly DependencyProperty UserColorsProperty = DependencyProperty.Register("UserColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerSpectrumImpl));

        public ObservableCollection<ColorInfo> UserColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(UserColorsProperty); }
            set { SetValue(UserColorsProperty, value); }
        }
        #endregion

        private DataSource dataSource;

        /// <summary>
        /// The engine supplies localized captions, the data source and the RecentManager and
        /// PathManager used for user colors, so it must be non-null before the template is applied.
        /// </summary>
        public ColorPickerSpectrumImpl(Engine engine)
        {
            Engine = engine;
            Focusable = false;

            // Loaded can fire more than once, and each time the user colors are reloaded from
            // storage and the palette selection is reset.
            Loaded += ColorPickerSpectrumImpl_Loaded;
        }

        #region IDisposable
        /// <summary>
        /// There is no finalizer, so only this explicit call releases the parts and event
        /// subscriptions.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "currentColorRef")]
        private void Dispose(bool disposing)
        {
            // A second Dispose call returns here, so parts are never released twice.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Dispose managed resources.
                UnregisterEvent();

                Engine = null;

                if (currentColorRef != null)
                {
                    currentColorRef.Close();
                    currentColorRef = null;
                }
                colorSchemeRef = null;

                if (saturationLuminanceSelector != null)
                {
                    saturationLuminanceSelector.Dispose();
                    saturationLuminanceSelector = null;
                }

                if (hueSlider != null)
                {
                    hueSlider.Dispose();
                    hueSlider = null;
                }
                if (slider1 != null)
                {
                    slider1.Dispose();
                    slider1 = null;
                }
                if (slider2 != null)
                {
                    slider2.Dispose();
                    slider2 = null;
                }
                if (slider3 != null)
                {
                    slider3.Dispose();
                    slider3 = null;
                }

                if (spin1 != null)
                {
                    spin1.Dispose();
                    spin1 = null;
                }
                if (spin2 != null)
                {
                    spin2.Dispose();
                    spin2 = null;
                }
                if (spin3 != null)
                {
                    spin3.Dispose();
                    spin3 = null;
                }

                if (hexEdit != null)
                {
                    hexEdit.Dispose();
                    hexEdit = null;
                }
                if (colorTypeCombo != null)
                {
                    colorTypeCombo.Dispose();
                    colorTypeCombo = null;
                }
                if (dataSource != null)
                {
                    dataSource.Dispose();
                    dataSource = null;
                }

                text1 = null;
                text2 = null;
                text3 = null;

                if (acceptButton != null)
                {
                    acceptButton.Dispose();
                    acceptButton = null;
                }

                // Clears the Hex dependency property so that it no longer holds the last color
                // text.
                Hex = null;

                if (userColorsPalette != null)
                {
                    userColorsPalette.Dispose();
                    userColorsPalette = null;
                }

                if (addColorButton != null)
                {
                    addColorButton.Dispose();
                    addColorButton = null;
                }

                if (deleteColorButton != null)
                {
                    deleteColorButton.Dispose();
                    deleteColorButton = null;
                }

                if (userColor != null)
                {
                    userColor.Dispose();
                    userColor = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Mirrors the subscriptions made in OnApplyTemplate, part by part, and skips any part that
        /// was never found.
        /// </summary>
        private void UnregisterEvent()
        {
            Loaded -= ColorPickerSpectrumImpl_Loaded;

            if (saturationLuminanceSelector != null)
            {
                saturationLuminanceSelector.ColorChanged -= Impl_ColorChanged;
            }

            if (hueSlider != null)
            {
                hueSlider.ColorChanged -= Impl_ColorChanged;
            }
            if (slider1 != null)
            {
                slider1.ColorChanged -= Impl_ColorChanged;
            }
            if (slider2 != null)
            {
                slider2.ColorChanged -= Impl_ColorChanged;
            }
            if (slider3 != null)
            {
                slider3.ColorChanged -= Impl_ColorChanged;
            }

            if (spin1 != null)
            {
                spin1.Commanding -= SpinImpl_Commanding;
                spin1.RepeatDown -= SpinImpl_RepeatDown;
                spin1.RepeatUp -= SpinImpl_RepeatUp;
                spin1.TextChanged -= SpinImpl_TextChanged;
            }
            if (spin2 != null)
            {
                spin2.Commanding -= SpinImpl_Commanding;
                spin2.RepeatDown -= SpinImpl_RepeatDown;
                spin2.RepeatUp -= SpinImpl_RepeatUp;
                spin2.TextChanged -= SpinImpl_TextChanged;
            }
            if (spin3 != null)
            {
                spin3.Commanding -= SpinImpl_Commanding;
                spin3.RepeatDown -= SpinImpl_RepeatDown;
                spin3.RepeatUp -= SpinImpl_RepeatUp;
                spin3.TextChanged -= SpinImpl_TextChanged;
            }

            if (hexEdit != null)
            {
                hexEdit.PreviewTextInput -= HexEdit_PreviewTextInput;
                hexEdit.TextChanged -= HexEdit_TextChanged;
            }
            if (colorTypeCombo != null)
            {
                colorTypeCombo.Commanding -= ColorTypeCombo_SelectionChanged;
            }

            if (acceptButton != null)
            {
                acceptButton.MouseLeftButtonUp -= AcceptButton_Click;
            }

            // The two public events are passed to the shared Dispose extension after the parts
            // have been detached.
            ExtensionMethods.Dispose(CurrentColorChanged);
            ExtensionMethods.Dispose(Closed);
        }

        /// <summary>
        /// Stored for the IEventLocker interface only; the handlers here guard with the private
        /// isLocked flag instead.
        /// </summary>
        public bool IsEventLock { get; set; }

        public event EventHandler CurrentColorChanged;
        public event EventHandler Closed;

        static ColorPickerSpectrumImpl()
        {
            // Makes WPF look up the theme style keyed by this type, and that style's template
            // supplies the PART_ elements.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(typeof(ColorPickerSpectrumImpl)));
            // With directional navigation set to None, arrow keys do not move focus between the
            // child parts.
            System.Windows.Input.KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(ColorPickerSpectrumImpl), new FrameworkPropertyMetadata(System.Windows.Input.KeyboardNavigationMode.None));
        }

        /// <summary>
        /// Every part is fetched with as and used at once, so the template must provide each PART_
        /// name with the expected type or the next line throws.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            saturationLuminanceSelector = GetTemplateChild("PART_SL") as SaturationLuminanceSelectorImpl;
            saturationLuminanceSelector.ColorChanged += Impl_ColorChanged;

            hueSlider = GetTemplateChild("PART_HueBase") as ColorPickerSliderImpl;
            hueSlider.ColorChanged += Impl_ColorChanged;
            slider1 = GetTemplateChild("PART_Slider1") as ColorPickerSliderImpl;
            slider1.ColorChanged += Impl_ColorChanged;
            slider2 = GetTemplateChild("PART_Slider2") as ColorPickerSliderImpl;
            slider2.ColorChanged += Impl_ColorChanged;
            slider3 = GetTemplateChild("PART_Slider3") as ColorPickerSliderImpl;
            slider3.ColorChanged += Impl_ColorChanged;

            spin1 = GetTemplateChild("PART_Spin1") as SpinImpl;
            spin1.IsEnabled = true;
            spin1.OnlyInteger = true;
            spin1.Commanding += SpinImpl_Commanding;
            spin1.RepeatDown += SpinImpl_RepeatDown;
            spin1.RepeatUp += SpinImpl_RepeatUp;
            spin1.TextChanged += SpinImpl_TextChanged;
            spin2 = GetTemplateChild("PART_Spin2") as SpinImpl;
            spin2.IsEnabled = true;
            spin2.OnlyInteger = true;
            spin2.Commanding += SpinImpl_Commanding;
            spin2.RepeatDown += SpinImpl_RepeatDown;
            spin2.RepeatUp += SpinImpl_RepeatUp;
            spin2.TextChanged += SpinImpl_TextChanged;
            spin3 = GetTemplateChild("PART_Spin3") as SpinImpl;
            spin3.IsEnabled = true;
            spin3.OnlyInteger = true;
            spin3.Commanding += SpinImpl_Commanding;
            spin3.RepeatDown += SpinImpl_RepeatDown;
            spin3.RepeatUp += SpinImpl_RepeatUp;
            spin3.TextChanged += SpinImpl_TextChanged;

            hexEdit = GetTemplateChild("PART_Hex") as EditImpl;
            hexEdit.PreviewTextInput += HexEdit_PreviewTextInput;
            hexEdit.TextChanged += HexEdit_TextChanged;
            colorTypeCombo = GetTemplateChild("PART_ColorType") as ComboImpl;
            // The order of the two entries matters: index 0 means RGB and index 1 means HSL in
            // every SelectedIndex test in this control.
            dataSource = new DataSource(Engine);
            dataSource.Add(new Data("RGB"));
            dataSource.Add(new Data("HSL"));
            colorTypeCombo.ItemsSource = dataSource;
            colorTypeCombo.SelectedIndex = 0;
            colorTypeCombo.ContainerType = ContainerType.ColorPicker;
            colorTypeCombo.Commanding += ColorTypeCombo_SelectionChanged;

            text1 = GetTemplateChild("PART_Text1") as TextBlock;
            text2 = GetTemplateChild("PART_Text2") as TextBlock;
            text3 = GetTemplateChild("PART_Text3") as TextBlock;

            acceptButton = GetTemplateChild("PART_AcceptButton") as ColorPickerButtonImpl;
            acceptButton.Caption = Engine.StringManager.GetString("IDS_Accept");
            acceptButton.CaptionVisibility = Visibility.Visible;
            acceptButton.MouseLeftButtonUp += AcceptButton_Click;

            // Runs before the palette is set up so that sliders, spins and captions show the
            // current color and mode from the start.
            UpdateSliders();
            UpdateSpins();
            UpdateTexts();

            userColorsPalette = GetTemplateChild("PART_UserColorsPalette") as DefaultPaletteImpl;
            // Attaches the palette handler and loads the stored user colors; it needs both Engine
            // and the palette part.
            InitColorsPalette();

            userColor = GetTemplateChild("PART_UserColorCaption") as LabelImpl;
            userColor.Caption = Engine.StringManager.GetString("IDS_StaticUserColor");
            addColorButton = GetTemplateChild("PART_AddColor") as ColorPickerButtonImpl;
            addColorButton.Caption = Engine.StringManager.GetString("IDS_Add");
            addColorButton.MouseLeftButtonUp += UserColorButton_MouseLeftButtonUp;
            deleteColorButton = GetTemplateChild("PART_DeleteColor") as ColorPickerButtonImpl;
            deleteColorButton.Caption = Engine.StringManager.GetString("IDS_Delete");
            deleteColorButton.MouseLeftButtonUp += UserColorButton_MouseLeftButtonUp;
        }

        /// <summary>
        /// Both user-color buttons share this handler and it tells them apart by sender; either way
        /// the list is reloaded from storage afterwards, which also restores the trailing white
        /// entry.
        /// </summary>
        private void UserColorButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender == addColorButton)
            {
                InsertUserColor();
            }
            else if (sender == deleteColorButton)
            {
                RemoveUserColor();
            }

            InvalidateUserColor();

            if (userColorsPalette != null)
            {
                userColorsPalette.InvalidateVisual();
            }
        }

        private void ColorPickerSpectrumImpl_Loaded(object sender, RoutedEventArgs e)
        {
            InvalidateUserColor();
            InvalidateSelectedIndex();
        }

        /// <summary>
        /// When the handler returns early on the lock, the change came from this control's own
        /// update.
        /// </summary>
        private void Impl_ColorChanged(object sender, EventArgs e)
        {
            if (isLocked)
            {
                return;
            }

            isLocked = true;

            // For the spectrum area and the hue slider the RGB values are rebuilt from the current
            // HSL properties; for the three channel sliders the rebuild follows the combo mode.
            if (sender == saturationLuminanceSelector || sender == hueSlider)
            {
                UpdateHslValue();
            }
            else if (colorTypeCombo.SelectedIndex == 0)
            {
                UpdateRgbValue();
            }
            else
            {
                UpdateHslValue();
            }

            // Sliders and spins are refreshed while still locked, so any events they raise are
            // ignored.
            UpdateSliders();
            UpdateSpins();

            isLocked = false;
        }

        private void SpinImpl_Commanding(object sender, EventArgs e)
        {
            OnCommanding(sender);
        }

        /// <summary>
        /// Only Click and PreviewMouseLeftButtonUp routed events commit the spin value, and any
        /// other routed event is ignored; RepeatUp below applies the same filter.
        /// </summary>
        private void SpinImpl_RepeatDown(object sender, RoutedEventArgs e)
        {
            if (e.RoutedEvent.Name == "Click")
            {
                OnCommanding(sender);
                return;
            }

            if (e.RoutedEvent.Name == "PreviewMouseLeftButtonUp")
            {
                OnCommanding(sender);
            }
            return;
        }

        private void SpinImpl_RepeatUp(object sender, RoutedEventArgs e)
        {
            if (e.RoutedEvent.Name == "Click")
            {
                OnCommanding(sender);
                return;
            }

            if (e.RoutedEvent.Name == "PreviewMouseLeftButtonUp")
            {
                OnCommanding(sender);
            }
            return;
        }

        /// <summary>
        /// Typing in a spin commits at once, but OnCommanding does not rewrite the spins, so the
        /// text being typed is left alone.
        /// </summary>
        private void SpinImpl_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnCommanding(sender);
        }

        /// <summary>
        /// Cancels any text input that contains a character other than 0-9, a-f or A-F.
        /// </summary>
        private void HexEdit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9a-fA-F]");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void HexEdit_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The Accept button state is set before the lock check, so it follows the text length
            // even when the text is written during another update.
            string text = hexEdit.Text;

            if (text != null && text.Length == 6)
            {
                acceptButton.IsEnabled = true;
            }
            else
            {
                acceptButton.IsEnabled = false;
            }

            if (isLocked)
            {
                return;
            }
            isLocked = true;

            try
            {
                // Only a full six-digit value is applied; for example "FF8000" gives Red 255,
                // Green 128 and Blue 0, after which HSL, sliders and spins are rebuilt from those
                // channels.
                if (text != null && text.Length == 6)
                {
                    Red = System.Convert.ToByte(text.Substring(0, 2), 16);
                    Green = System.Convert.ToByte(text.Substring(2, 2), 16);
                    Blue = System.Convert.ToByte(text.Substring(4, 2), 16);

                    UpdateRgbValue();
                    UpdateSliders();
                    UpdateSpins();
                }
            }
            catch (FormatException)
            {
            }
            catch (ArgumentException)
            {
            }
            finally
            {
                // The lock is released in finally so that a swallowed exception cannot leave the
                // control locked.
                isLocked = false;
            }
        }

        /// <summary>
        /// Switching mode changes no color value; it only re-expresses the current color on the
        /// sliders, spins and captions for the new mode.
        /// </summary>
        private void ColorTypeCombo_SelectionChanged(object sender, EventArgs e)
        {
            if (isLocked)
            {
                return;
            }
            isLocked = true;

            UpdateSliders();
            UpdateSpins();
            UpdateTexts();

            isLocked = false;
        }

        private void AcceptButton_Click(object sender, RoutedEventArgs e)
        {
            // The accepted color is rebuilt from the HSL properties plus Alpha, not read from
            // Color, and takes the current color scheme.
            ColorInfo newColor = new ColorInfo(ColorUtil.HslToRgb(Hue, Saturation, Luminance, (byte)Alpha), colorSchemeRef);
            if (!newColor.Equals(currentColorRef))
            {
                // A copy is stored, so later edits to the local ColorInfo cannot change the stored
                // reference; the setter is bypassed, so SetColor does not run again.
                currentColorRef = new ColorInfo(newColor);
                if (CurrentColorChanged != null)
                {
                    CurrentColorChanged(this, EventArgs.Empty);
                }
            }

            // Closed is raised whether or not the color changed, and it is passed null event
            // arguments.
            if (Closed != null)
            {
                Closed(this, null);
            }
        }

        private void userColorsPalette_SelectedColorChanged(object sender, EventArgs e)
        {
            DefaultPaletteImpl impl = sender as DefaultPaletteImpl;
            if (impl == null)
            {
                return;
            }

            Widgets.ColorInfo color = impl.GetSelectedColorInfo();
            if (color == null)
            {
                return;
            }

            // Opaque white is the entry InvalidateUserColor appends, so picking it leaves the
            // current color unchanged.
            if (color.ArgbValue == System.Windows.Media.Color.FromRgb(255, 255, 255))
            {
                return;
            }

            SetColor(color);
        }

        /// <summary>
        /// Loads a color into every property, from which HSL is derived from RGB, and updates only
        /// the parts that already exist, so it can run before the template has been applied.
        /// </summary>
        private void SetColor(ColorInfo color)
        {
            // The lock is set and cleared here unconditionally, not saved and restored.
            isLocked = true;

            if (color != null)
            {
                Color = color.Argb;
            }
            else
            {
                // A null color falls back to opaque red (alpha from White, channels from Red) and
                // also becomes PrevColor.
                var defaultColor = new ColorInfo(System.Windows.Media.Color.FromArgb(System.Windows.Media.Colors.White.A, System.Windows.Media.Colors.Red.R, System.Windows.Media.Colors.Red.G, System.Windows.Media.Colors.Red.B), colorSchemeRef);
                Color = defaultColor.Argb;

                PrevColor = defaultColor.Argb;
            }

            ColorUtil.RgbToHsl(Color, out float hue, out float saturation, out float luminance);
            Hue = hue;
            Saturation = saturation;
            Luminance = luminance;

            Alpha = Color.A;
            Red = Color.R;
            Green = Color.G;
            Blue = Color.B;

            HueBaseColor = ColorUtil.HslToRgb(Hue, 1.0f, 0.5f, 255);
            Hex = ColorUtil.ToHexColor(Color);

            if (slider1 != null && slider2 != null && slider3 != null)
            {
                UpdateSliders();
            }
            if (spin1 != null && spin2 != null && spin3 != null)
            {
                UpdateSpins();
            }

            if (userColorsPalette != null)
            {
                // The palette is handed the original argument, so a null color is passed through
                // unchanged.
                userColorsPalette.SetSelectedColorInfo(color);
            }

            isLocked = false;
        }

        /// <summary>
        /// In RGB mode the spin value goes straight into its channel; in HSL mode it is rescaled,
        /// for example hue spin 120 gives 120 × 360 / 239 ≈ 180.75 degrees and saturation spin 120
        /// gives 120 / 240 = 0.5.
        /// </summary>
        private void OnCommanding(object sender)
        {
            if (isLocked)
            {
                return;
            }

            isLocked = true;

            if (colorTypeCombo.SelectedIndex == 0)
            {
                if (sender == spin1)
                {
                    Red = (int)spin1.Value;
                }
                else if (sender == spin2)
                {
                    Green = (int)spin2.Value;
                }
                else if (sender == spin3)
                {
                    Blue = (int)spin3.Value;
                }
                UpdateRgbValue();
            }
            else
            {
                if (sender == spin1)
                {
                    Hue = (float)(spin1.Value * 360d / 239d);
                }
                else if (sender == spin2)
                {
                    Saturation = (float)spin2.Value / 240f;
                }
                else if (sender == spin3)
                {
                    Luminance = (float)spin3.Value / 240f;
                }
                UpdateHslValue();
            }

            // Only the sliders are refreshed here; the spins keep what the user entered.
            UpdateSliders();

            isLocked = false;
        }

        /// <summary>
        /// Treats Alpha and Red, Green, Blue as the source and derives Color, Hue, Saturation,
        /// Luminance, HueBaseColor and Hex from them.
        /// </summary>
        private void UpdateRgbValue()
        {
            Color = System.Windows.Media.Color.FromArgb((byte)Alpha, (byte)Red, (byte)Green, (byte)Blue);
            ColorUtil.RgbToHsl(Color, out float hue, out float saturation, out float luminance);

            Hue = hue;
            Saturation = saturation;
            Luminance = luminance;

            HueBaseColor = ColorUtil.HslToRgb(Hue, 1.0f, 0.5f, 255);
            Hex = ColorUtil.ToHexColor(Color);
        }

        /// <summary>
        /// The reverse of UpdateRgbValue: Color and the channels are derived from Hue, Saturation,
        /// Luminance and Alpha, and Alpha itself is not changed.
        /// </summary>
        private void UpdateHslValue()
        {
            Color = ColorUtil.HslToRgb(Hue, Saturation, Luminance, (byte)Alpha);

            Red = Color.R;
            Green = Color.G;
            Blue = Color.B;

            HueBaseColor = ColorUtil.HslToRgb(Hue, 1.0f, 0.5f, 255);
            Hex = ColorUtil.ToHexColor(Color);
        }

        private void UpdateSliders()
        {
            // The hue slider always shows the full hue range at saturation 1 and luminance 0.5,
            // whatever the mode.
            hueSlider.SetGradientStops(SliderType.Hue, Hue, 1, 0.5f, 255);
            if (colorTypeCombo.SelectedIndex == 0) // RGB
            {
                slider1.SetGradientStops(SliderType.Red, Color);
                slider2.SetGradientStops(SliderType.Green, Color);
                slider3.SetGradientStops(SliderType.Blue, Color);
            }
            else
            {
                slider1.SetGradientStops(SliderType.Hue, Hue, Saturation, Luminance, (byte)Alpha);
                slider2.SetGradientStops(SliderType.Saturation, Hue, Saturation, Luminance, (byte)Alpha);
                slider3.SetGradientStops(SliderType.Luminance, Hue, Saturation, Luminance, (byte)Alpha);
            }
        }

        private void UpdateSpins()
        {
            if (colorTypeCombo.SelectedIndex == 0)
            {
                spin1.Value = Red;
                spin2.Value = Green;
                spin3.Value = Blue;
            }
            else
            {
                // Maps the fractions to the 0–239 spin range with truncation; hue 180 gives 119
                // and saturation 0.5 gives 119, so a read back through OnCommanding (divide by
                // 240) returns slightly less than the original.
                spin1.Value = (int)(Hue * 239f / 360f);
                spin2.Value = (int)(Saturation * 239f);
                spin3.Value = (int)(Luminance * 239f);
            }
        }

        /// <summary>
        /// Only the captions' tooltips change with the mode; the caption text itself is left as the
        /// template sets it.
        /// </summary>
        private void UpdateTexts()
        {
            if (colorTypeCombo.SelectedIndex == 0)
            {
                text1.ToolTip = Engine.StringManager.GetString("IDS_Red");
                text2.ToolTip = Engine.StringManager.GetString("IDS_Green");
                text3.ToolTip = Engine.StringManager.GetString("IDS_Blue");
            }
            else
            {
                text1.ToolTip = Engine.StringManager.GetString("IDS_Hue");
                text2.ToolTip = Engine.StringManager.GetString("IDS_Saturation");
                text3.ToolTip = Engine.StringManager.GetString("IDS_Luminance");
            }
        }

        private void InitColorsPalette()
        {
            if (UserColors == null)
            {
                UserColors = new ObservableCollection<ColorInfo>();
            }

            if (userColorsPalette != null)
            {
                userColorsPalette.SelectedColorChanged += userColorsPalette_SelectedColorChanged;
                // The palette is a single row whose width is the user color limit, so with the
                // limit of 10 its indexes run from 0 to 9.
                userColorsPalette.RowCount = 1;
                userColorsPalette.ColCount = userColorMaxCount;

                InvalidateUserColor();
                InvalidateSelectedIndex();
            }
        }

        /// <summary>
        /// Replaces the list with the stored colors for this application name, then appends opaque
        /// white once unless an equal entry already exists; that white entry is the slot where the
        /// next color is added.
        /// </summary>
        private void InvalidateUserColor()
        {
            SetUserColors(Engine.RecentManager.GetUserColors(Engine.PathManager.AppName));

            ColorInfo color = new ColorInfo(System.Windows.Media.Colors.White);
            foreach (ColorInfo item in UserColors)
            {
                if (color.Equals(item))
                {
                    return;
                }
            }

            UserColors.Add(color);
        }

        private void InvalidateSelectedIndex()
        {
            // With stored colors and the palette within its column count, the last entry is
            // selected, usually the white slot; for example 3 stored colors plus white selects
            // index 3, otherwise index 0 is selected.
            if (0 < UserColors.Count && userColorsPalette.Colors.Count <= userColorsPalette.ColCount)
            {
                userColorsPalette.SelectedIndex = UserColors.Count - 1;
            }
            else
            {
                userColorsPalette.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Adding overwrites the entry at the selected index rather than appending, and a color
        /// already in the list or an out-of-range selection changes nothing.
        /// </summary>
        private void InsertUserColor()
        {
            ColorInfo color = new ColorInfo(ColorUtil.HslToRgb(Hue, Saturation, Luminance, (byte)Alpha), colorSchemeRef);
            foreach (ColorInfo item in UserColors)
            {
                if (color.Equals(item))
                {
                    return;
                }
            }

            if (userColorsPalette.SelectedIndex < 0 || UserColors.Count <= userColorsPalette.SelectedIndex)
            {
                return;
            }

            int index = userColorsPalette.SelectedIndex;
            UserColors.RemoveAt(index);
            UserColors.Insert(index, color);
            // The selection moves one to the right but is clamped to the last column, so with 10
            // columns index 9 stays at 9.
            userColorsPalette.SelectedIndex = index + 1 < userColorsPalette.ColCount ? index + 1 : userColorsPalette.ColCount - 1;
            // A copy of the list is saved with the limit of 10; the click handler then reloads
            // from storage, so the saved list becomes the displayed one.
            Engine.RecentManager.SetUserColors(Engine.PathManager.AppName, new List<ColorInfo>(UserColors), userColorMaxCount);
        }

        /// <summary>
        /// Deletes the selected entry and saves at once; an out-of-range selection leaves the list
        /// and the storage untouched.
        /// </summary>
        private void RemoveUserColor()
        {
            if (userColorsPalette.SelectedIndex < 0 || UserColors.Count <= userColorsPalette.SelectedIndex)
            {
                return;
            }
            UserColors.RemoveAt(userColorsPalette.SelectedIndex);
            Engine.RecentManager.SetUserColors(Engine.PathManager.AppName, new List<ColorInfo>(UserColors), userColorMaxCount);
        }

        /// <summary>
        /// The collection owns its entries: each old entry is disposed before the list is cleared,
        /// and userColors must be non-null because its Count is read directly.
        /// </summary>
        public void SetUserColors(List<ColorInfo> userColors)
        {
            if (UserColors == null)
            {
                UserColors = new ObservableCollection<ColorInfo>();
            }

            foreach (ColorInfo item in UserColors)
            {
                item.Dispose();
            }
            UserColors.Clear();

            for (int i = 0; i < userColors.Count; i++)
            {
                UserColors.Add(userColors[i]);
            }
        }
    }
}
