/*
 * Hosts one of three colour panels (default palette, standard palette or spectrum) inside a lazily
 * built native ColorPickerImpl. It creates the matching panel the first time the style changes to
 * it and swaps it in as the content. The current colour and colour scheme live here and are pushed
 * to every panel created so far. When a panel reports a new colour, it is copied to the other
 * panels and passed on through OnCommanding to an enclosing ColorButton, the bound command and
 * CurrentColorChanged subscribers. IsEventLock stops that passing-on while the picker itself is
 * setting colours.
 */
using System;

using Windows = System.Windows;
using Input = System.Windows.Input;

using Talretec.Controls.Native;
using Manager = Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets {
    public sealed class ColorPicker : Widget {
        private ColorPickerImpl impl;
        private ColorPickerDefaultPalette defaultPalette;
        private ColorPickerStandardPalette standardPalette;
        private ColorPickerSpectrum spectrum;
        private ColorInfo currentColor;
        private ColorScheme colorScheme;
        private bool isSubColorPicker;
        private bool disposed;

        /// <summary>
        /// The setter holds IsEventLock while it pushes the colour to the panels, so any change
        /// event raised back during the push is dropped by OnCommanding instead of being treated as
        /// a user pick.
        /// </summary>
        public ColorInfo CurrentColor {
            get { return currentColor; }
            set {
                IsEventLock = true;
                currentColor = value;
                if (currentColor != null) {
                    currentColor.ColorSchemeRef = colorScheme;
                }
                if (defaultPalette != null) {
                    defaultPalette.CurrentColor = currentColor;
                }
                if (standardPalette != null) {
                    standardPalette.CurrentColor = currentColor;
                }
                if (spectrum != null) {
                    spectrum.CurrentColor = currentColor;
                }
                IsEventLock = false;
                GetImpl().InvalidateVisual();
            }
        }

        /// <summary>
        /// The scheme is shared by reference with the current colour and every existing panel, so
        /// panels created later get it in impl_ColorPickerStyleChanged.
        /// </summary>
        public ColorScheme ColorScheme {
            get {
                return colorScheme;
            }
            set {
                colorScheme = value;
                if (currentColor != null) {
                    currentColor.ColorSchemeRef = colorScheme;
                }
                if (defaultPalette != null) {
                    defaultPalette.ColorSchemeRef = colorScheme;
                }
                if (standardPalette != null) {
                    standardPalette.ColorSchemeRef = colorScheme;
                }
                if (spectrum != null) {
                    spectrum.ColorSchemeRef = colorScheme;
                }
                GetImpl().InvalidateVisual();
            }
        }

        /// <summary>
        /// Switching the style and refreshing through Update(-1) happen under the event lock, so
        /// nothing inside is reported as a user colour change.
        /// </summary>
        public ColorPickerStyle Style {
            get {
                return GetImpl().ColorPickerStyle;
            }
            set {
                IsEventLock = true;
                GetImpl().ColorPickerStyle = value;
                Update(-1);
                IsEventLock = false;
            }
        }

        /// <summary>
        /// Write-only; it is forwarded only to the default palette and does nothing until that
        /// palette exists.
        /// </summary>
        public System.Collections.Generic.List<ColorInfo> RecentColors {
            set {
                if (defaultPalette != null) {
                    defaultPalette.SetRecentColors(value);
                }
            }
        }

        /// <summary>
        /// Forwarded to the default palette and to the spectrum, each only if it has been created.
        /// </summary>
        public System.Collections.Generic.List<ColorInfo> UserColors {
            set {
                if (defaultPalette != null) {
                    defaultPalette.SetUserColors(value);
                }
                if (spectrum != null) {
                    spectrum.SetUserColors(value);
                }
            }
        }

        /// <summary>
        /// Setting true turns off the default palette's colour-theme section; setting false does
        /// not turn it back on. When the palette does not exist yet, only the flag is stored.
        /// </summary>
        public bool IsSubColorPicker {
            get {
                return isSubColorPicker;
            }
            set {
                isSubColorPicker = value;
                if (defaultPalette != null) {
                    if (value) {
                        defaultPalette.IsColorTheme = false;
                    }
                }
            }
        }

        /// <summary>
        /// The constructor is private, so instances come only from Create, which always runs Init.
        /// </summary>
        private ColorPicker(Engine engine) : base(engine) {
        }

        public static ColorPicker Create(Engine engine) {
            ColorPicker colorPicker = new ColorPicker(engine);
            colorPicker.Init();
            return colorPicker;
        }

        protected override void Init() {
            base.Init();
            // Calling GetImpl here creates the native implementation and hooks its events before
            // the starting style is set.
            GetImpl().ColorPickerStyle = ColorPickerStyle.DefaultPalette;
            IsSubColorPicker = false;
        }

        /// <summary>
        /// Events are unhooked before impl is disposed because UnregisterEvent dereferences impl.
        /// The current colour and scheme are disposed here along with the panels.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposed) {
                return;
            }

            if (disposing) {
                UnregisterEvent();

                if (currentColor != null) {
                    currentColor.Dispose();
                    currentColor = null;
                }
                if (colorScheme != null) {
                    colorScheme.Dispose();
                    colorScheme = null;
                }
                if (defaultPalette != null) {
                    defaultPalette.Dispose();
                    defaultPalette = null;
                }
                if (standardPalette != null) {
                    standardPalette.Dispose();
                    standardPalette = null;
                }
                if (spectrum != null) {
                    spectrum.Dispose();
                    spectrum = null;
                }
                if (impl != null) {
                    impl.Dispose();
                    impl = null;
                }

                RecentColors = null;
                UserColors = null;
            }
            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Each detach builds a new delegate for the same handler method, which removes the
        /// subscription made in GetImpl or in impl_ColorPickerStyleChanged.
        /// </summary>
        private void UnregisterEvent() {
            impl.MouseUp -= new Input.MouseButtonEventHandler(impl_MouseUp);
            impl.ColorPickerStyleChanged -= new EventHandler(impl_ColorPickerStyleChanged);
            impl.SpuitColorSelected -= new EventHandler(impl_SpuitColorSelected);
            if (defaultPalette != null) {
                defaultPalette.CurrentColorChanged -= new EventHandler(impl_CurrentColorChanged);
            }
            if (standardPalette != null) {
                standardPalette.CurrentColorChanged -= new EventHandler(impl_CurrentColorChanged);
            }
            if (spectrum != null) {
                spectrum.CurrentColorChanged -= new EventHandler(impl_CurrentColorChanged);
                spectrum.Closed -= new EventHandler(spectrum_Closed);
            }
            CurrentColorChanged.Dispose();
        }

        public override string Id {
            get {
                return base.Id;
            }
            set {
                base.Id = value;
                if (defaultPalette != null) {
                    defaultPalette.Id = value;
                }
            }
        }

        public override bool IsSupportMnemonic {
            get {
                return false;
            }
        }

        public event EventHandler CurrentColorChanged;

        /// <summary>
        /// Always returns null, so lookups by id do not search this picker's panels.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant) {
            return null;
        }

        /// <summary>
        /// Only the panel that matches the current style receives the update; hidden panels are not
        /// refreshed.
        /// </summary>
        public override void Update(int flag) {
            base.Update(flag);

            if (defaultPalette != null && Style == ColorPickerStyle.DefaultPalette) {
                defaultPalette.Update(flag);
            }
            if (standardPalette != null && Style == ColorPickerStyle.StandardPalette) {
                standardPalette.Update(flag);
            }
            if (spectrum != null && Style == ColorPickerStyle.Spectrum) {
                spectrum.Update(flag);
            }
        }

        public override Windows.FrameworkElement GetNativeImpl() {
            return GetImpl();
        }

        /// <summary>
        /// Marking the event handled stops the mouse-up from travelling further up the element tree
        /// after the theme popup is closed.
        /// </summary>
        private void impl_MouseUp(object sender, Input.MouseButtonEventArgs e) {
            if (Style == ColorPickerStyle.DefaultPalette) {
                if (defaultPalette != null) {
                    defaultPalette.CloseThemePopup();
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Panels are created the first time their style is selected and then reused. The two
        /// palettes get the current colour only when created, since later changes reach them
        /// through CurrentColor and impl_CurrentColorChanged, while the spectrum is given it again
        /// on each switch.
        /// </summary>
        private void impl_ColorPickerStyleChanged(object sender, EventArgs e) {
            if (Style == ColorPickerStyle.DefaultPalette) {
                if (defaultPalette == null) {
                    defaultPalette = ColorPickerDefaultPalette.Create(Engine);
                    defaultPalette.CurrentColorChanged += new EventHandler(impl_CurrentColorChanged);
                    defaultPalette.CurrentColor = CurrentColor;
                    defaultPalette.ColorSchemeRef = ColorScheme;
                }
                GetImpl().Content = defaultPalette.GetNativeImpl();
            } else if (Style == ColorPickerStyle.StandardPalette) {
                if (standardPalette == null) {
                    standardPalette = ColorPickerStandardPalette.Create(Engine);
                    standardPalette.CurrentColorChanged += new EventHandler(impl_CurrentColorChanged);
                    standardPalette.CurrentColor = CurrentColor;
                    standardPalette.ColorSchemeRef = ColorScheme;
                }
                GetImpl().Content = standardPalette.GetNativeImpl();
            } else if (Style == ColorPickerStyle.Spectrum) {
                if (spectrum == null) {
                    spectrum = ColorPickerSpectrum.Create(Engine);
                    spectrum.CurrentColorChanged += new EventHandler(impl_CurrentColorChanged);
                    spectrum.Closed += new EventHandler(spectrum_Closed);
                    spectrum.ColorSchemeRef = ColorScheme;
                }
                spectrum.CurrentColor = CurrentColor;
                GetImpl().Content = spectrum.GetNativeImpl();
            }

            // 최근에 사용한 사용자 설정 색상 표시
            System.Collections.Generic.List<ColorInfo> userColors;
            // User colours are reloaded from the recent manager on every style switch, so both
            // panels that take them show the stored list.
            userColors = Engine.RecentManager.GetUserColors(Engine.PathManager.AppName, null);
            UserColors = userColors;

            // Inside a floating popup, focus is handed back to the editing view after the switch.
            if (Util.FindAncestor<Controls.Views.FloatingPopup>(this) != null) {
                Engine.FrameSite.CurrentFrame.FocusEditingView();
            }
        }

        /// <summary>
        /// The sender carries the picked Media.Color itself. CurrentColor releases the lock before
        /// OnCommanding runs, so the pick is reported, and then the enclosing menu is closed.
        /// </summary>
        private void impl_SpuitColorSelected(object sender, EventArgs e) {
            CurrentColor = new ColorInfo((Windows.Media.Color)sender);
            OnCommanding(e);
            MenuItemBaseImpl.CloseRootMenu(GetImpl());
        }

        /// <summary>
        /// The panel that raised the event is the source of the new colour; the other panels are
        /// updated, but not the sender, so the change does not loop back to it.
        /// </summary>
        private void impl_CurrentColorChanged(object sender, EventArgs e) {
            if (sender == defaultPalette) {
                currentColor = defaultPalette.CurrentColor;
            } else if (sender == standardPalette) {
                currentColor = standardPalette.CurrentColor;
            } else if (sender == spectrum) {
                currentColor = spectrum.CurrentColor;
            }
            if (defaultPalette != null && sender != defaultPalette) {
                defaultPalette.CurrentColor = currentColor;
            }
            if (standardPalette != null && sender != standardPalette) {
                standardPalette.CurrentColor = currentColor;
            }
            if (spectrum != null && sender != spectrum) {
                spectrum.CurrentColor = currentColor;
            }
            OnCommanding(e);
            // A pick from either palette closes the enclosing menu unless this is a sub-picker;
            // the spectrum instead closes it through its Closed event.
            if (sender == defaultPalette || sender == standardPalette) {
                if (!IsSubColorPicker) {
                    MenuItemBaseImpl.CloseRootMenu(GetImpl());
                }
            }
        }

        private void spectrum_Closed(object sender, EventArgs e) {
            MenuItemBaseImpl.CloseRootMenu(GetImpl());
        }

        /// <summary>
        /// Does nothing while IsEventLock is set. Otherwise the nearest ColorButton ancestor takes
        /// the colour only if it has no Updater, the bound command runs through the actor manager,
        /// and then CurrentColorChanged subscribers are notified, in that order.
        /// </summary>
        private void OnCommanding(EventArgs e) {
            if (!IsEventLock) {
                ColorButton colorButton;
                colorButton = FindColorButton();
                if (colorButton != null) {
                    if (colorButton.Updater == null) {
                        colorButton.ColorInfo = CurrentColor;
                    }
                }

                Util.FindAncestor<Controls.Views.FloatingPopup>(this);

                if (CommandRef != null) {
                    Engine.ActorManager.Run(this, null);   // 우선 이벤트 처리
                }
                if (CurrentColorChanged != null) {
                    CurrentColorChanged(this, e);
                }
            }
        }

        /// <summary>
        /// The handlers are attached only in the branch that creates impl, so each is subscribed
        /// once no matter how often GetImpl is called.
        /// </summary>
        private ColorPickerImpl GetImpl() {
            if (impl == null) {
                impl = new ColorPickerImpl(Engine);
                impl.MouseUp += new Input.MouseButtonEventHandler(impl_MouseUp);
                impl.ColorPickerStyleChanged += new EventHandler(impl_ColorPickerStyleChanged);
                impl.SpuitColorSelected += new EventHandler(impl_SpuitColorSelected);
                impl.SpuitCursorPath = Engine.PathManager.SkinCursorPath + "spuit.cur";
            }
            return impl;
        }

        /// <summary>
        /// defaultPalette is used without a null check, so it must already exist, which happens
        /// once the DefaultPalette style has been shown.
        /// </summary>
        public void SetDefaultPaletteColors(ColorInfo[] mainColors, ColorInfo[] standardColors) {
            defaultPalette.SetColors(mainColors, standardColors);
        }

        /// <summary>
        /// Walks up the Parent chain and returns the nearest ColorButton, or null if there is none.
        /// </summary>
        private ColorButton FindColorButton() {
            for (ITalretecView parent = Parent; parent != null; parent = parent.Parent) {
                if (parent is ColorButton) {
                    return parent as ColorButton;
                }
            }
            return null;
        }
    }
}
