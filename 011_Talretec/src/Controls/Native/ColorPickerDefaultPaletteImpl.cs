/*
 * Drives a color-picker dropdown built from six palette grids (document, theme main and detail,
 * standard, recent and user colors) plus an optional theme-selection popup button. OnApplyTemplate
 * finds the palettes in the control template, builds the theme button and calls InitColorsPalette,
 * which fills any empty color collection with defaults, sizes each grid and subscribes shared
 * handlers. After that, a selection in one palette is stored in currentColorRef, pushed to the
 * other grids and reported through CurrentColorChanged. Arrow-key handlers share colIndex and
 * isLast so focus can move between grids while keeping the column. SetColorTheme reloads the saved
 * theme and rebuilds the main and detail colors when it changes.
 */
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    public sealed class ColorPickerDefaultPaletteImpl : System.Windows.Controls.ContentControl, IDisposable, IEventLocker
    {
        /// <summary>
        /// Palette grids taken from the template in OnApplyTemplate; they stay null until the
        /// template is applied, which is why the property setters null-check them.
        /// </summary>
        DefaultPaletteImpl documentColorsPalette;
        DefaultPaletteImpl mainColorsPalette;
        DefaultPaletteImpl detailColorsPalette;
        DefaultPaletteImpl standardColorsPalette;
        DefaultPaletteImpl recentColorsPalette;
        DefaultPaletteImpl userColorsPalette;

        // 테마색
        ColorThemeInfo colorThemeInfo;

        // 키보드 선택 특이 Grid
        int colIndex;
        /// <summary>
        /// colIndex and isLast carry arrow-key state from ColorsPalette_KeyDown in the palette that
        /// loses focus to ColorsPalette_GotKeyboardFocus in the one that gains it: colIndex is the
        /// target column or offset, and isLast asks the next grid to start from its last row.
        /// </summary>
        bool isLast;

        public MenuItem button;

        /// <summary>
        /// Host for the theme popup button. When the template has no such part, DownButton is never
        /// built and SetColorTheme returns at once.
        /// </summary>
        ContentControl partExpander;
        /// <summary>
        /// Makes Dispose(bool) run its cleanup only once.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Supplies the RecentManager, PathManager, StringManager and Framework services used for
        /// saved colors, text and options.
        /// </summary>
        Engine Engine { get; set; }
        /// <summary>
        /// Key under which RecentManager stores and returns this picker's color theme in
        /// SetColorTheme.
        /// </summary>
        public string Id { get; set; }

        ColorInfo currentColorRef;
        /// <summary>
        /// Writing this pushes the value into all six palettes before it is stored, so every grid
        /// marks the same color. Selections made by the user go through
        /// ColorsPalette_SelectedColorChanged, which sets the backing field directly.
        /// </summary>
        public ColorInfo CurrentColorRef
        {
            get { return currentColorRef; }
            set
            {
                if (documentColorsPalette != null)
                    documentColorsPalette.SetSelectedColorInfo(value);
                if (mainColorsPalette != null)
                    mainColorsPalette.SetSelectedColorInfo(value);
                if (detailColorsPalette != null)
                    detailColorsPalette.SetSelectedColorInfo(value);
                if (standardColorsPalette != null)
                    standardColorsPalette.SetSelectedColorInfo(value);
                if (recentColorsPalette != null)
                    recentColorsPalette.SetSelectedColorInfo(value);
                if (userColorsPalette != null)
                    userColorsPalette.SetSelectedColorInfo(value);

                this.currentColorRef = value;
            }
        }

        ColorScheme colorSchemeRef;
        /// <summary>
        /// Sets the scheme on every item of the document, main, detail, standard and recent
        /// collections, then redraws this control and each palette so the cells repaint with it.
        /// </summary>
        public ColorScheme ColorSchemeRef
        {
            get { return colorSchemeRef; }
            set
            {
                this.colorSchemeRef = value;
                if (this.DocumentColors != null)
                {
                    foreach (ColorInfo item in this.DocumentColors)
                        item.ColorSchemeRef = value;
                }
                if (this.MainColors != null)
                {
                    foreach (ColorInfo item in this.MainColors)
                        item.ColorSchemeRef = value;
                }
                if (this.DetailColors != null)
                {
                    foreach (ColorInfo item in this.DetailColors)
                        item.ColorSchemeRef = value;
                }
                if (this.StandardColors != null)
                {
                    foreach (ColorInfo item in this.StandardColors)
                        item.ColorSchemeRef = value;
                }
                if (this.RecentColors != null)
                {
                    foreach (ColorInfo item in this.RecentColors)
                        item.ColorSchemeRef = value;
                }

                this.InvalidateVisual();
                if (documentColorsPalette != null)
                    documentColorsPalette.InvalidateVisual();
                if (mainColorsPalette != null)
                    mainColorsPalette.InvalidateVisual();
                if (detailColorsPalette != null)
                    detailColorsPalette.InvalidateVisual();
                if (standardColorsPalette != null)
                    standardColorsPalette.InvalidateVisual();
                if (recentColorsPalette != null)
                    recentColorsPalette.InvalidateVisual();
                if (userColorsPalette != null)
                    userColorsPalette.InvalidateVisual();
            }
        }

        /// <summary>
        /// Native implementation of DownButton; it carries the tooltip and is placed as the content
        /// of partExpander.
        /// </summary>
        public ButtonMenuImpl ColorPopupImpl { get; set; }

        // 테마 색
        static readonly DependencyProperty DocumentColorsProperty = DependencyProperty.Register("DocumentColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerDefaultPaletteImpl));
        static readonly DependencyProperty MainColorsProperty = DependencyProperty.Register("MainColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerDefaultPaletteImpl));
        static readonly DependencyProperty DetailColorsProperty = DependencyProperty.Register("DetailColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerDefaultPaletteImpl));
        static readonly DependencyProperty StandardColorsProperty = DependencyProperty.Register("StandardColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerDefaultPaletteImpl));
        static readonly DependencyProperty RecentColorsProperty = DependencyProperty.Register("RecentColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerDefaultPaletteImpl));
        static readonly DependencyProperty UserColorsProperty = DependencyProperty.Register("UserColors", typeof(ObservableCollection<ColorInfo>), typeof(ColorPickerDefaultPaletteImpl));
        /// <summary>
        /// Defaults to true, so the theme path in InitColorsPalette is taken unless a caller turns
        /// it off before the template is applied.
        /// </summary>
        static readonly DependencyProperty IsColorThemeProperty = DependencyProperty.Register("IsColorTheme", typeof(bool), typeof(ColorPickerDefaultPaletteImpl), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The color collections are dependency properties with no default value. They stay null
        /// until a Set method or InitColorsPalette creates them.
        /// </summary>
        public ObservableCollection<ColorInfo> DocumentColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(DocumentColorsProperty); }
            set { SetValue(DocumentColorsProperty, value); }
        }
        public ObservableCollection<ColorInfo> MainColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(MainColorsProperty); }
            set { SetValue(MainColorsProperty, value); }
        }
        public ObservableCollection<ColorInfo> DetailColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(DetailColorsProperty); }
            set { SetValue(DetailColorsProperty, value); }
        }
        public ObservableCollection<ColorInfo> StandardColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(StandardColorsProperty); }
            set { SetValue(StandardColorsProperty, value); }
        }
        public ObservableCollection<ColorInfo> RecentColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(RecentColorsProperty); }
            set { SetValue(RecentColorsProperty, value); }
        }
        public ObservableCollection<ColorInfo> UserColors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(UserColorsProperty); }
            set { SetValue(UserColorsProperty, value); }
        }
        public bool IsColorTheme
        {
            get { return (bool)GetValue(IsColorThemeProperty); }
            set { SetValue(IsColorThemeProperty, value); }
        }
        /// <summary>
        /// Popup button that lists the color themes; it is created only when the template contains
        /// the expander part.
        /// </summary>
        public ColorPopupButton DownButton { get; set; }

        // 현재 팔레트에서 색 변경되면 발생
        public event EventHandler CurrentColorChanged;
        // 테마색 정보 변경되면 발생 (테마 버튼이 생성된 시점을 Impl에서 알기 위해)
        public event EventHandler ColorThemePopupCreated;

        #region Constructor/Destructor

        /// <summary>
        /// Overrides the default style key so that WPF looks up this type's own theme style, which
        /// must provide the PART_ elements read in OnApplyTemplate.
        /// </summary>
        static ColorPickerDefaultPaletteImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerDefaultPaletteImpl), new FrameworkPropertyMetadata(typeof(ColorPickerDefaultPaletteImpl)));
        }

        /// <summary>
        /// Only stores the engine and hooks Loaded; the palettes are set up later, in
        /// OnApplyTemplate.
        /// </summary>
        public ColorPickerDefaultPaletteImpl(Engine engine)
        {
            this.Engine = engine;
            this.Loaded += new RoutedEventHandler(ColorPickerDefaultPaletteImpl_Loaded);
        }

        /// <summary>
        /// Reloads the user colors every time the control is loaded. WPF can raise Loaded more than
        /// once, for example after the control is removed from the tree and added back, so the list
        /// is read fresh each time.
        /// </summary>
        void ColorPickerDefaultPaletteImpl_Loaded(object sender, RoutedEventArgs e)
        {
            SetUserColors(this.Engine.RecentManager.GetUserColors(this.Engine.PathManager.AppName, null));
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the color items, the palettes and the popup button.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Detaches the handlers before anything is disposed, so a palette cannot call back into
        /// this object while it is being torn down. Every ColorInfo in a collection is disposed
        /// before the collection is cleared and set to null, because the Set methods give the items
        /// to this control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "currentColorRef")]
        void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // Must run while the palette fields are still set; the null checks inside skip the
                // palettes that were never created.
                UnregisterEvent();

                this.Engine = null;
                this.Id = null;
                if (this.currentColorRef != null)
                {
                    this.currentColorRef.Close();
                    this.currentColorRef = null;
                }
                if (this.colorSchemeRef != null)
                    this.colorSchemeRef = null;
                // Each collection follows the same order: dispose the items, clear the list, then
                // null the property so a later Set call starts from a new collection.
                if (this.DocumentColors != null)
                {
                    foreach (ColorInfo item in this.DocumentColors)
                        item.Dispose();
                    this.DocumentColors.Clear();
                    this.DocumentColors = null;
                }
                if (this.MainColors != null)
                {
                    foreach (ColorInfo item in this.MainColors)
                        item.Dispose();
                    this.MainColors.Clear();
                    this.MainColors = null;
                }
                if (this.DetailColors != null)
                {
                    foreach (ColorInfo item in this.DetailColors)
                        item.Dispose();
                    this.DetailColors.Clear();
                    this.DetailColors = null;
                }
                if (this.StandardColors != null)
                {
                    foreach (ColorInfo item in this.StandardColors)
                        item.Dispose();
                    this.StandardColors.Clear();
                    this.StandardColors = null;
                }
                if (this.RecentColors != null)
                {
                    foreach (ColorInfo item in this.RecentColors)
                        item.Dispose();
                    this.RecentColors.Clear();
                    this.RecentColors = null;
                }
                // The palettes are disposed after the collections, because until then a palette
                // may still be showing those items.
                if (this.documentColorsPalette != null)
                {
                    this.documentColorsPalette.Dispose();
                    this.documentColorsPalette = null;
                }
                if (this.mainColorsPalette != null)
                {
                    this.mainColorsPalette.Dispose();
                    this.mainColorsPalette = null;
                }
                if (this.detailColorsPalette != null)
                {
                    this.detailColorsPalette.Dispose();
                    this.detailColorsPalette = null;
                }
                if (this.standardColorsPalette != null)
                {
                    this.standardColorsPalette.Dispose();
                    this.standardColorsPalette = null;
                }
                if (this.recentColorsPalette != null)
                {
                    this.recentColorsPalette.Dispose();
                    this.recentColorsPalette = null;
                }
                if (this.userColorsPalette != null)
                {
                    this.userColorsPalette.Dispose();
                    this.userColorsPalette = null;
                }
                if (this.colorThemeInfo != null)
                {
                    this.colorThemeInfo = null;
                }
                // The button is disposed but its reference is kept.
                if (this.DownButton != null)
                    this.DownButton.Dispose();
                if (this.automationPeer != null)
                    this.automationPeer = null;
                if (this.ColorPopupImpl != null)
                    this.ColorPopupImpl = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// Each removal builds a new delegate. This still detaches the earlier subscription because
        /// delegates compare equal when their target and method match.
        /// </summary>
        void UnregisterEvent()
        {
            // Mirrors the constructor's Loaded subscription.
            this.Loaded -= new RoutedEventHandler(ColorPickerDefaultPaletteImpl_Loaded);
            
            if (documentColorsPalette != null)
            {
                documentColorsPalette.RaiseAutomationPeer -= new EventHandler(ColorsPalette_RaiseAutomationPeer);
                documentColorsPalette.HighlightedColorChanged -= new EventHandler(ColorsPalette_HighlightedColorChanged);
                documentColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
                documentColorsPalette.KeyDown -= new KeyEventHandler(ColorsPalette_KeyDown);
                documentColorsPalette.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
                documentColorsPalette.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            }
            if (mainColorsPalette != null)
            {
                mainColorsPalette.RaiseAutomationPeer -= new EventHandler(ColorsPalette_RaiseAutomationPeer);
                mainColorsPalette.HighlightedColorChanged -= new EventHandler(ColorsPalette_HighlightedColorChanged);
                mainColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
                mainColorsPalette.KeyDown -= new KeyEventHandler(ColorsPalette_KeyDown);
                mainColorsPalette.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
                mainColorsPalette.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            }
            if (detailColorsPalette != null)
            {
                detailColorsPalette.RaiseAutomationPeer -= new EventHandler(ColorsPalette_RaiseAutomationPeer);
                detailColorsPalette.HighlightedColorChanged -= new EventHandler(ColorsPalette_HighlightedColorChanged);
                detailColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
                detailColorsPalette.KeyDown -= new KeyEventHandler(ColorsPalette_KeyDown);
                detailColorsPalette.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
                detailColorsPalette.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            }
            if (standardColorsPalette != null)
            {
                standardColorsPalette.RaiseAutomationPeer -= new EventHandler(ColorsPalette_RaiseAutomationPeer);
                standardColorsPalette.HighlightedColorChanged -= new EventHandler(ColorsPalette_HighlightedColorChanged);
                standardColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
                standardColorsPalette.KeyDown -= new KeyEventHandler(ColorsPalette_KeyDown);
                standardColorsPalette.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
                standardColorsPalette.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            }
            if (recentColorsPalette != null)
            {
                recentColorsPalette.RaiseAutomationPeer -= new EventHandler(ColorsPalette_RaiseAutomationPeer);
                recentColorsPalette.HighlightedColorChanged -= new EventHandler(ColorsPalette_HighlightedColorChanged);
                recentColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
                recentColorsPalette.KeyDown -= new KeyEventHandler(ColorsPalette_KeyDown);
                recentColorsPalette.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
                recentColorsPalette.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            }
            if (userColorsPalette != null)
            {
                userColorsPalette.RaiseAutomationPeer -= new EventHandler(ColorsPalette_RaiseAutomationPeer);
                userColorsPalette.HighlightedColorChanged -= new EventHandler(ColorsPalette_HighlightedColorChanged);
                userColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
                userColorsPalette.KeyDown -= new KeyEventHandler(ColorsPalette_KeyDown);
                userColorsPalette.GotKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
                userColorsPalette.LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            }

            if (this.DownButton != null)
            {
                this.DownButton.SubmenuOpened -= new RoutedEventHandler(themePopup_Opened);
            }
            ExtensionMethods.Dispose(this.CurrentColorChanged);
            ExtensionMethods.Dispose(this.ColorThemePopupCreated);
        }

        #endregion
        
        #endregion

        #region IEventLocker Members

        /// <summary>
        /// When true, ColorsPalette_SelectedColorChanged still updates the palettes but does not
        /// raise CurrentColorChanged.
        /// </summary>
        public bool IsEventLock { get; set; }

        #endregion

        #region Override Methods

        AutomationPeer automationPeer;
        /// <summary>
        /// Creates the peer once and returns that same instance from then on, so UI Automation
        /// clients keep one peer for this control.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
                automationPeer = new ColorPickerDefaultPaletteImplAutomationPeer(this);
            return automationPeer;
        }

        /// <summary>
        /// Every palette part must exist and be a DefaultPaletteImpl: each result is used right
        /// away, so a missing part throws. Only RaiseAutomationPeer is hooked here; the other
        /// palette events are subscribed in InitColorsPalette.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.documentColorsPalette = this.GetTemplateChild("PART_DocumentColorsPalette") as DefaultPaletteImpl;
            this.documentColorsPalette.RaiseAutomationPeer += new EventHandler(ColorsPalette_RaiseAutomationPeer);

            this.mainColorsPalette = this.GetTemplateChild("PART_MainColorsPalette") as DefaultPaletteImpl;
            this.mainColorsPalette.RaiseAutomationPeer += new EventHandler(ColorsPalette_RaiseAutomationPeer);

            this.detailColorsPalette = this.GetTemplateChild("PART_DetailColorsPalette") as DefaultPaletteImpl;
            this.detailColorsPalette.RaiseAutomationPeer += new EventHandler(ColorsPalette_RaiseAutomationPeer);

            this.standardColorsPalette = this.GetTemplateChild("PART_StandardColorsPalette") as DefaultPaletteImpl;
            this.standardColorsPalette.RaiseAutomationPeer += new EventHandler(ColorsPalette_RaiseAutomationPeer);

            this.recentColorsPalette = this.GetTemplateChild("PART_RecentColorsPalette") as DefaultPaletteImpl;
            this.recentColorsPalette.RaiseAutomationPeer += new EventHandler(ColorsPalette_RaiseAutomationPeer);

            this.userColorsPalette = this.GetTemplateChild("PART_UserColorsPalette") as DefaultPaletteImpl;
            this.userColorsPalette.RaiseAutomationPeer += new EventHandler(ColorsPalette_RaiseAutomationPeer);

            // The expander is optional; the theme features depend on whether it is present.
            partExpander = GetTemplateChild("PART_ColorExpander") as ContentControl;

            if (partExpander != null)
            {
                // DownButton and ColorPopupImpl must exist before InitColorsPalette runs, because
                // SetColorTheme reads DownButton.Items to decide whether the theme popup still has
                // to be filled.
                this.DownButton = ColorPopupButton.Create(this.Engine);
                this.DownButton.ButtonStyle = ButtonStyle.Combo;
                this.DownButton.Height = -2;
                this.DownButton.SubmenuOpened += new RoutedEventHandler(themePopup_Opened);
                this.DownButton.ToButton();
                this.ColorPopupImpl = this.DownButton.GetNativeImpl() as ButtonMenuImpl;
                this.ColorPopupImpl.ToolTip = this.Engine.StringManager.GetString("IDS_ThemeColorSet", false);
                // ToolTipService measures this delay in milliseconds, so the tooltip appears 700
                // ms after the pointer rests on the button.
                ToolTipService.SetInitialShowDelay(this.ColorPopupImpl, 700);
                this.partExpander.Content = this.ColorPopupImpl;
            }

            // Runs last, once every palette field is set, because InitColorsPalette uses all six
            // palettes directly.
            this.InitColorsPalette();
        }

        /// <summary>
        /// Clears the highlight of the palette that loses focus. The shared navigation state is
        /// kept only while focus moves to another palette, so that palette's GotKeyboardFocus can
        /// use it.
        /// </summary>
        void ColorsPalette_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(e.NewFocus is DefaultPaletteImpl))
            {
                this.colIndex = 0;
                this.isLast = false;
            }
            (sender as DefaultPaletteImpl).HighlightedIndex = -1;
        }

        /// <summary>
        /// Sets a highlight only while an arrow key is held down, so focus reaching a grid by mouse
        /// or another key shows no highlighted cell.
        /// </summary>
        void ColorsPalette_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            DefaultPaletteImpl focusPalette = sender as DefaultPaletteImpl;
            if (Keyboard.IsKeyDown(Key.Down) || Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right) || Keyboard.IsKeyDown(Key.Up))
            {
                if (this.isLast)
                {
                    // colIndex is negative here, so this counts back from the end of the grid. For
                    // example, in a 5×10 grid colIndex −7 gives 50 − 7 = 43, which is row 4,
                    // column 3. colIndex −1 after a Left key gives the last cell.
                    focusPalette.HighlightedIndex = focusPalette.RowCount * focusPalette.ColCount + this.colIndex;
                    this.isLast = false;
                }
                else
                {
                    focusPalette.HighlightedIndex = this.colIndex;
                }
            }
        }

        /// <summary>
        /// Moves the highlight inside the grid, which is stored row by row, so Up and Down change
        /// the index by ColCount. A move that would leave the grid clears the highlight and records
        /// where the next palette should start.
        /// </summary>
        void ColorsPalette_KeyDown(object sender, KeyEventArgs e)
        {
            DefaultPaletteImpl focusPalette = sender as DefaultPaletteImpl;
            // Acts only when the palette element itself has keyboard focus.
            if (focusPalette.IsFocused)
            {
                if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
                {
                    // Left and Right change the index by one; Up and Down change it by one row
                    // width. In a 10-column grid, Down from index 3 gives 13.
                    int tIndex = focusPalette.HighlightedIndex;
                    if (e.Key == Key.Left)
                    {
                        tIndex--;
                    }
                    else if (e.Key == Key.Right)
                    {
                        tIndex++;
                    }
                    else if (e.Key == Key.Up)
                    {
                        tIndex -= focusPalette.ColCount;
                    }
                    else if (e.Key == Key.Down)
                    {
                        tIndex += focusPalette.ColCount;
                    }

                    // Valid indices run from 0 to RowCount × ColCount − 1. A move that stays in
                    // range is consumed so that WPF does not also move focus.
                    if (-1 < tIndex && tIndex < focusPalette.RowCount * focusPalette.ColCount)
                    {
                        focusPalette.HighlightedIndex = tIndex;
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // Every exit from the grid clears this palette's highlight first, so at
                        // most the destination grid shows a cell.
                        focusPalette.HighlightedIndex = -1;
                        if (e.Key == Key.Left)
                        {
                            // Left from the first cell moves focus up explicitly. isLast with
                            // colIndex −1 makes the previous palette highlight its last cell.
                            this.isLast = true;
                            this.colIndex = -1;
                            focusPalette.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
                            e.Handled = true;
                            return;
                        }
                        else if (e.Key == Key.Right)
                        {
                            // Right from the last cell moves focus down and starts the next
                            // palette at index 0.
                            this.colIndex = 0;
                            focusPalette.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                            e.Handled = true;
                            return;
                        }
                        else if (e.Key == Key.Up)
                        {
                            // Up is left unhandled, so WPF's own directional navigation moves
                            // focus. tIndex here is the column minus ColCount (for example 3 − 10
                            // = −7), which GotKeyboardFocus adds to the size of the grid above to
                            // land in its bottom row.
                            this.isLast = true;
                            this.colIndex = tIndex;
                            return;
                        }
                        else if (e.Key == Key.Down)
                        {
                            // Down is also left to WPF's navigation. The remainder keeps the
                            // column: index 13 in a 10-column grid gives column 3, and the palette
                            // below highlights index 3.
                            this.colIndex = tIndex % focusPalette.ColCount;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Work happens only when some UI Automation client listens for focus changes. The focus
        /// event is then raised on this control's peer rather than the palette's.
        /// </summary>
        void ColorsPalette_RaiseAutomationPeer(object sender, EventArgs e)
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                AutomationPeer colorPeer = UIElementAutomationPeer.CreatePeerForElement(this);
                if (colorPeer != null)
                    colorPeer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
            }
        }

        /// <summary>
        /// Keeps at most one highlighted cell across all six palettes by resetting every palette
        /// except the sender to −1.
        /// </summary>
        void ColorsPalette_HighlightedColorChanged(object sender, EventArgs e)
        {
            DefaultPaletteImpl highlightPalette = sender as DefaultPaletteImpl;
            if (sender as DefaultPaletteImpl != documentColorsPalette)
                documentColorsPalette.HighlightedIndex = -1;
            if (highlightPalette != mainColorsPalette)
                mainColorsPalette.HighlightedIndex = -1;
            if (highlightPalette != detailColorsPalette)
                detailColorsPalette.HighlightedIndex = -1;
            if (highlightPalette != standardColorsPalette)
                standardColorsPalette.HighlightedIndex = -1;
            if (highlightPalette != recentColorsPalette)
                recentColorsPalette.HighlightedIndex = -1;
            if (highlightPalette != userColorsPalette)
                userColorsPalette.HighlightedIndex = -1;
        }

        /// <summary>
        /// Shared selection handler for all palettes; it keeps currentColorRef and the other grids
        /// in step with the palette the user clicked.
        /// </summary>
        void ColorsPalette_SelectedColorChanged(object sender, EventArgs e)
        {
            DefaultPaletteImpl selecter = sender as DefaultPaletteImpl;
            ColorInfo color = selecter.GetSelectedColorInfo();
            // A palette with no selection is ignored, and no event is raised.
            if (color == null)
                return;

            // The other palettes are updated only when the color differs from the current one.
            // CurrentColorChanged is still raised below when the same color is picked again.
            if (!color.Equals(currentColorRef))
            {
                // The stored reference is a new ColorInfo built from the palette's item, not the
                // palette's item itself.
                currentColorRef = new ColorInfo(color);
                if (selecter != documentColorsPalette)
                    documentColorsPalette.SetSelectedColorInfo(currentColorRef);
                if (selecter != mainColorsPalette)
                    mainColorsPalette.SetSelectedColorInfo(currentColorRef);
                if (selecter != detailColorsPalette)
                    detailColorsPalette.SetSelectedColorInfo(currentColorRef);
                if (selecter != standardColorsPalette)
                    standardColorsPalette.SetSelectedColorInfo(currentColorRef);
            }

            // The event is suppressed while IsEventLock is set, and when nothing is subscribed.
            if (!IsEventLock && CurrentColorChanged != null)
                CurrentColorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs each time the theme popup opens. It checks the entry whose Index matches the
        /// current theme, unchecks the others and closes any nested submenu left open.
        /// </summary>
        void themePopup_Opened(object sender, EventArgs e)
        {
            ColorThemeItemImpl selectImpl = null;
            if (this.ColorPopupImpl != null)
            {
                foreach (object item in this.DownButton.Items)
                {
                    selectImpl = item as ColorThemeItemImpl;
                    if (selectImpl != null)
                    {
                        // colorThemeInfo is set by InitColorsPalette or SetColorTheme before the
                        // popup can be opened.
                        if (selectImpl.Index == this.colorThemeInfo.Index)
                            selectImpl.IsChecked = true;
                        else
                            selectImpl.IsChecked = false;
                        selectImpl.IsSubmenuOpen = false;
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Order matters. The theme info must be known before SetThemeColors reads
        /// colorThemeInfo.Index, and each collection must be filled before its palette's ColCount
        /// is read from the collection's Count.
        /// </summary>
        void InitColorsPalette()
        {
            // Outside theme mode a new ColorThemeInfo is used, so SetThemeColors works from that
            // object's Index.
            if (this.IsColorTheme)
                SetColorTheme();
            else
                this.colorThemeInfo = new ColorThemeInfo();

            // Collections that are already set are kept. Only null ones are filled, with defaults
            // built from an empty source.
            if (DocumentColors == null)
                SetDocumentColors(null);
            documentColorsPalette.RowCount = 1;
            documentColorsPalette.ColCount = DocumentColors.Count;
            documentColorsPalette.HighlightedColorChanged += new EventHandler(ColorsPalette_HighlightedColorChanged);
            documentColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);
            documentColorsPalette.KeyDown += new KeyEventHandler(ColorsPalette_KeyDown);
            documentColorsPalette.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
            documentColorsPalette.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            documentColorsPalette.SetSelectedColorInfo(currentColorRef);

            // Main and detail colors are built together by SetThemeColors, so one call fills
            // whichever of the two is missing.
            if (MainColors == null || DetailColors == null)
                SetThemeColors(null);
            mainColorsPalette.RowCount = 1;
            mainColorsPalette.ColCount = MainColors.Count;
            mainColorsPalette.HighlightedColorChanged += new EventHandler(ColorsPalette_HighlightedColorChanged);
            mainColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);
            mainColorsPalette.KeyDown += new KeyEventHandler(ColorsPalette_KeyDown);
            mainColorsPalette.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
            mainColorsPalette.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            mainColorsPalette.SetSelectedColorInfo(currentColorRef);
            // Integer division gives the number of detail rows, for example 50 detail colors ÷ 10
            // main colors = 5 rows. MainColors must not be empty here, or the division throws.
            detailColorsPalette.RowCount = DetailColors.Count / MainColors.Count;
            detailColorsPalette.ColCount = MainColors.Count;
            detailColorsPalette.HighlightedColorChanged += new EventHandler(ColorsPalette_HighlightedColorChanged);
            detailColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);
            detailColorsPalette.KeyDown += new KeyEventHandler(ColorsPalette_KeyDown);
            detailColorsPalette.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
            detailColorsPalette.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            detailColorsPalette.SetSelectedColorInfo(currentColorRef);

            if (StandardColors == null)
                SetStandardColors(null);
            standardColorsPalette.RowCount = 1;
            standardColorsPalette.ColCount = StandardColors.Count;
            standardColorsPalette.HighlightedColorChanged += new EventHandler(ColorsPalette_HighlightedColorChanged);
            standardColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);
            standardColorsPalette.KeyDown += new KeyEventHandler(ColorsPalette_KeyDown);
            standardColorsPalette.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
            standardColorsPalette.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            standardColorsPalette.SetSelectedColorInfo(currentColorRef);

            // Recent and user colors start empty, so their grids have ColCount 0 until
            // SetRecentColors or SetUserColors fills them.
            if (RecentColors == null)
                RecentColors = new ObservableCollection<ColorInfo>();
            recentColorsPalette.RowCount = 1;
            recentColorsPalette.ColCount = RecentColors.Count;
            recentColorsPalette.HighlightedColorChanged += new EventHandler(ColorsPalette_HighlightedColorChanged);
            recentColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);
            recentColorsPalette.KeyDown += new KeyEventHandler(ColorsPalette_KeyDown);
            recentColorsPalette.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
            recentColorsPalette.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            recentColorsPalette.SetSelectedColorInfo(currentColorRef);

            if (UserColors == null)
                UserColors = new ObservableCollection<ColorInfo>();
            userColorsPalette.RowCount = 1;
            userColorsPalette.ColCount = UserColors.Count;
            userColorsPalette.HighlightedColorChanged += new EventHandler(ColorsPalette_HighlightedColorChanged);
            userColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);
            userColorsPalette.KeyDown += new KeyEventHandler(ColorsPalette_KeyDown);
            userColorsPalette.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_GotKeyboardFocus);
            userColorsPalette.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(ColorsPalette_LostKeyboardFocus);
            userColorsPalette.SetSelectedColorInfo(currentColorRef);

            // Loads the saved user colors once the palettes exist, so SetUserColors can also size
            // userColorsPalette.
            SetUserColors(this.Engine.RecentManager.GetUserColors(this.Engine.PathManager.AppName, null));
        }

        /// <summary>
        /// Replaces the document colors. Existing items are disposed, and the passed items are
        /// added as they are, after their scheme and description are set. Null or an empty array
        /// leaves the list empty.
        /// </summary>
        public void SetDocumentColors(ColorInfo[] documentColors)
        {
            if (this.DocumentColors == null)
                this.DocumentColors = new ObservableCollection<ColorInfo>();
            // The old items are disposed before Clear, because once removed from the collection
            // they can no longer be reached.
            foreach (ColorInfo item in this.DocumentColors)
                item.Dispose();
            this.DocumentColors.Clear();

            // The given ColorInfo objects themselves are stored and later disposed by this
            // control, so callers should not keep using them.
            if (documentColors != null && documentColors.Length != 0)
            {
                for (int i = 0; i < documentColors.Length; i++)
                {
                    documentColors[i].ColorSchemeRef = colorSchemeRef;
                    documentColors[i].Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, documentColors[i], null, -1);
                    DocumentColors.Add(documentColors[i]);
                }
            }

            if (documentColorsPalette != null)
            {
                documentColorsPalette.InvalidateVisual();
            }
        }

        /// <summary>
        /// Rebuilds both the main row and the detail shades. With no input it uses the current
        /// theme from ColorTheme.Infos, otherwise the given colors.
        /// </summary>
        public void SetThemeColors(ColorInfo[] themeColors)
        {
            if (this.MainColors == null)
                this.MainColors = new ObservableCollection<ColorInfo>();
            foreach (ColorInfo item in this.MainColors)
                item.Dispose();
            this.MainColors.Clear();

            if (this.DetailColors == null)
                this.DetailColors = new ObservableCollection<ColorInfo>();
            foreach (ColorInfo item in this.DetailColors)
                item.Dispose();
            this.DetailColors.Clear();

            ColorInfo a = null;
            // Null and empty input both mean "use the current theme".
            if (themeColors == null || themeColors.Length == 0)
            {
                // colorThemeInfo must be set and its Index must be valid in ColorTheme.Infos.
                ColorTheme.ColorThemeInfo thisThemeInfo = ColorTheme.Infos[this.colorThemeInfo.Index];
                if (thisThemeInfo.Colors == null)
                {
                    SetGradationThemeColors();
                }
                else
                {
                    // Only the first ColorTheme.ColCount fixed theme colors are used; each is tied
                    // to the current scheme.
                    for (int i = 0; i < ColorTheme.ColCount; i++)
                    {
                        a = new ColorInfo(thisThemeInfo.Colors[i], this.colorSchemeRef);
                        a.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, a, null, -1);
                        MainColors.Add(a);
                    }
                }
            }
            else
            {
                // Caller-supplied colors are used as given. The detail loop below reads
                // MainColors[0] to MainColors[ColorTheme.ColCount − 1], so at least that many must
                // be passed.
                for (int i = 0; i < themeColors.Length; i++)
                {
                    themeColors[i].ColorSchemeRef = colorSchemeRef;
                    themeColors[i].Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, themeColors[i], null, -1);
                    MainColors.Add(themeColors[i]);
                }
            }

            // SetGradationThemeColors fills DetailColors itself, so this step runs only for fixed
            // or caller-supplied main colors.
            if (DetailColors.Count == 0)
            {
                for (int i = 0; i < ColorTheme.RowCount - 1; i++)
                {
                    for (int j = 0; j < ColorTheme.ColCount; j++)
                    {
                        // Detail cells are stored row by row. The cell at row i and column j is a
                        // shade of main color j at level i, so with 10 columns detail index 23 is
                        // level 2 of main color 3.
                        a = ColorTheme.GetThemeColor(this.MainColors[j].ArgbValue, i);
                        a.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, a, this.MainColors[j], i);
                        DetailColors.Add(a);
                    }
                }
            }

            if (mainColorsPalette != null)
                mainColorsPalette.InvalidateVisual();
            if (detailColorsPalette != null)
                detailColorsPalette.InvalidateVisual();
        }

        /// <summary>
        /// Builds a gradient theme from colorThemeInfo.Color. Row 0 fills MainColors and each later
        /// row is added to DetailColors, which gives ColorTheme.RowCount − 1 detail rows, as the
        /// fixed-theme path does.
        /// </summary>
        void SetGradationThemeColors()
        {
            float H, S, L;
            // The base color's hue and saturation are kept for every gradient cell; only the
            // lightness changes.
            ColorUtil.RgbToHsl(colorThemeInfo.Color, out H, out S, out L);

            ColorInfo a;
            // semiDetail counts the cells in columns 1 and after. For example, 10 columns and 6
            // rows give 9 × 6 = 54.
            int semiDetail = (ColorTheme.ColCount - 1) * ColorTheme.RowCount;
            float LbyStep = 0.0f;
            for (int baseColumnIndex = 0; baseColumnIndex < ColorTheme.RowCount; baseColumnIndex++)
            {
                for (int i = 0; i < ColorTheme.ColCount; i++)
                {
                    // Column 0 is a separate column: opaque black on the main row, then shades of
                    // MainColors[0] below it. Rows are built in order, so MainColors[0] already
                    // exists when these shades read it.
                    if (i == 0)
                    {
                        if (baseColumnIndex == 0)
                            a = new ColorInfo(Color.FromArgb(255, 0, 0, 0));
                        else
                            a = ColorTheme.GetThemeColor(this.MainColors[0].ArgbValue, baseColumnIndex - 1);
                    }
                    else
                    {
                        // Lightness rises evenly from L to 1, down each column and then across.
                        // The position is k = (i − 1) × RowCount + row. With L = 0.4, 54 cells and
                        // 6 rows, column 2 row 3 gives k = 9, so 0.4 + 9 × 0.6 / 53 ≈ 0.502. The
                        // last cell (k = 53) reaches exactly 1.
                        LbyStep = L + (1 - L) / (semiDetail - 1) * ((i - 1) * ColorTheme.RowCount + baseColumnIndex);
                        a = new ColorInfo(ColorUtil.HslToRgb(H, S, LbyStep, 255, 1f, 1f));
                    }
                    // Detail descriptions refer to the main color of the same column, which row 0
                    // has already added.
                    if (baseColumnIndex == 0)
                    {
                        a.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, a, null, -1);
                        MainColors.Add(a);
                    }
                    else
                    {
                        a.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, a, this.MainColors[i], baseColumnIndex - 1);
                        DetailColors.Add(a);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the standard colors. When none are given, a fixed list of ten opaque colors is
        /// used.
        /// </summary>
        public void SetStandardColors(ColorInfo[] standardColors)
        {
            if (this.StandardColors == null)
                this.StandardColors = new ObservableCollection<ColorInfo>();
            foreach (ColorInfo item in this.StandardColors)
                item.Dispose();
            this.StandardColors.Clear();

            ColorInfo cInfo = null;
            // Null and an empty array both select the built-in list.
            if (standardColors == null || standardColors.Length == 0)
            {
                Color[] colorItems = new Color[]{
					Color.FromArgb(255, 0, 0, 0) , 
					Color.FromArgb(255, 255, 0, 0) , 
					Color.FromArgb(255, 255, 102, 0) , 
					Color.FromArgb(255, 255, 255, 0) , 
					Color.FromArgb(255, 186, 255, 26) , 
					Color.FromArgb(255, 0, 128, 0) , 							
					Color.FromArgb(255, 66, 199, 241) , 							
					Color.FromArgb(255, 0, 0, 255) , 
					Color.FromArgb(255, 27, 23, 96) , 
					Color.FromArgb(255, 128, 0, 128)
				};
                foreach (Color c in colorItems)
                {
                    cInfo = new ColorInfo(c, this.colorSchemeRef);
                    cInfo.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, cInfo, null, -1);
                    StandardColors.Add(cInfo);
                }
            }
            else
            {
                // Caller-supplied items are stored as they are and later disposed by this control.
                for (int i = 0; i < standardColors.Length; i++)
                {
                    standardColors[i].ColorSchemeRef = colorSchemeRef;
                    standardColors[i].Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, standardColors[i], null, -1);
                    StandardColors.Add(standardColors[i]);
                }
            }
        }

        /// <summary>
        /// recentColors must not be null, because its Count is read directly. The items are stored
        /// as given, with recent-color descriptions.
        /// </summary>
        public void SetRecentColors(List<ColorInfo> recentColors)
        {
            if (this.RecentColors == null)
                this.RecentColors = new ObservableCollection<ColorInfo>();
            foreach (ColorInfo item in this.RecentColors)
                item.Dispose();
            this.RecentColors.Clear();

            // Each item receives the current scheme so it matches the other palettes.
            for (int i = 0; i < recentColors.Count; i++)
            {
                recentColors[i].ColorSchemeRef = colorSchemeRef;
                recentColors[i].Desc = ColorTheme.CreateRecentColorDesc(this.Engine.StringManager, recentColors[i]);
                RecentColors.Add(recentColors[i]);
            }

            // The recent grid is one row whose width follows the item count.
            if (recentColorsPalette != null)
                recentColorsPalette.ColCount = RecentColors.Count;
        }

        /// <summary>
        /// userColors must not be null. Its items are added unchanged, with no scheme or
        /// description set here.
        /// </summary>
        public void SetUserColors(List<ColorInfo> userColors)
        {
            if (this.UserColors == null)
                this.UserColors = new ObservableCollection<ColorInfo>();
            foreach (ColorInfo item in this.UserColors)
                item.Dispose();
            this.UserColors.Clear();
            // Old user items are disposed first, so the list always holds exactly the new entries.
            for (int i = 0; i < userColors.Count; i++)
                this.UserColors.Add(userColors[i]);

            // The width is capped at 10 columns. For example, 3 colors give ColCount 3 and 14
            // colors give ColCount 10.
            if (userColorsPalette != null)
                userColorsPalette.ColCount = (this.UserColors.Count < 10) ? this.UserColors.Count : 10;
        }

        /// <summary>
        /// Loads this picker's saved theme and updates both the popup entries and the theme colors
        /// to match it.
        /// </summary>
        public void SetColorTheme()
        {
            // Does nothing outside theme mode or when the template has no expander.
            if (!IsColorTheme || partExpander == null)
                return;

            // Keeps the previous theme so the code below can tell whether the color or the index
            // changed.
            ColorThemeInfo currentColorThemeInfo = this.colorThemeInfo;
            int defIndex = 0;
            // By default the theme at index 0 is used. When the engine option is on, the index of
            // the theme whose Name matches the fixed key is used instead; the loop does not stop
            // early, so if several match, the last one wins.
            if (this.Engine != null && this.Engine.Framework.IsOption("MndOfficeColorSet"))
            {
                for (int i = 0; i < ColorTheme.Infos.Length; i++)
                {
                    if (ColorTheme.Infos[i].Name == "IDS_ColorThemeOffice")
                        defIndex = i;
                }
            }
            // Returns the stored theme for Id, or the one at defIndex.
            this.colorThemeInfo = this.Engine.RecentManager.GetColorThemeInfo(this.Id, defIndex);
            // An empty popup has not been filled with theme entries yet. The event lets the owner
            // fill it, and the palettes are left to InitColorsPalette's own SetThemeColors call.
            if (this.DownButton == null || this.DownButton.Items == null || this.DownButton.Items.Count == 0)
            {
                if (ColorThemePopupCreated != null)
                    ColorThemePopupCreated(this, EventArgs.Empty);
                return;
            }

            // Two kinds of change are tracked: a new base color, which affects gradient entries,
            // and a different theme index.
            bool isColorChanged = (this.colorThemeInfo.Color != currentColorThemeInfo.Color) ? true : false;
            bool isColorThemeChanged = (this.colorThemeInfo.Index == currentColorThemeInfo.Index) ? false : true;
            ColorThemeItemImpl colorThemeItem = null;
            // With the popup open, the check marks and gradient previews are updated, then the
            // chosen entry's submenu and the popup are closed.
            if (this.DownButton.IsSubmenuOpen)
            {
                ColorThemeItemImpl selectImpl = null;
                foreach (object item in this.DownButton.Items)
                {
                    colorThemeItem = item as ColorThemeItemImpl;
                    if (colorThemeItem != null)
                    {
                        if (colorThemeItem.Index == this.colorThemeInfo.Index)
                        {
                            colorThemeItem.IsChecked = true;
                            selectImpl = colorThemeItem;
                        }
                        else
                            colorThemeItem.IsChecked = false;
                        colorThemeItem.SetGradationColor(this.colorThemeInfo.Color);
                    }
                }

                selectImpl.IsSubmenuOpen = false;
                this.DownButton.IsSubmenuOpen = false;
            }
            else if (isColorChanged == true)
            {
                // With the popup closed, only the gradient previews need the new base color; the
                // check marks are reset by themePopup_Opened the next time it opens.
                foreach (object item in this.DownButton.Items)
                {
                    colorThemeItem = item as ColorThemeItemImpl;
                    if (colorThemeItem != null)
                        colorThemeItem.SetGradationColor(this.colorThemeInfo.Color);
                }
            }

            // The theme colors are rebuilt, and the current color is selected again in the two
            // grids whose items were replaced.
            if (isColorChanged || isColorThemeChanged)
            {
                this.SetThemeColors(null);

                mainColorsPalette.SetSelectedColorInfo(currentColorRef);
                detailColorsPalette.SetSelectedColorInfo(currentColorRef);
            }
        }

        /// <summary>
        /// Called when a theme entry is highlighted. An entry with an expander opens its submenu;
        /// any other entry closes every open expandable submenu in the popup.
        /// </summary>
        public void HighlightColorThemeItem(FrameworkElement colorThemeItem)
        {
            ColorThemeItemImpl item = colorThemeItem as ColorThemeItemImpl;
            // A non-ColorThemeItemImpl argument and an entry without an expander both take the
            // closing branch.
            if (item != null && item.HasExpander == true)
                item.IsSubmenuOpen = true;
            else
            {
                foreach (object tempItem in this.DownButton.Items)
                {
                    item = tempItem as ColorThemeItemImpl;
                    if (item != null && item.HasExpander == true)
                        item.IsSubmenuOpen = false;
                }
            }
        }

        /// <summary>
        /// Closes the theme popup if it exists.
        /// </summary>
        public void CloseThemePopup()
        {
            if (this.DownButton != null)
                this.DownButton.IsSubmenuOpen = false;
        }

        /// <summary>
        /// Returns the tooltip of the first palette, in the order document, main, detail, standard,
        /// recent, whose tooltip is not empty, with commas turned into spaces ("a,b" becomes "a
        /// b"). Returns an empty string when none has one.
        /// </summary>
        public string GetHighlightColorToolTip()
        {
            string toolTip = string.Empty;
            // The order of the checks sets the priority when more than one palette has a tooltip.
            if (documentColorsPalette != null && !string.IsNullOrEmpty(documentColorsPalette.ToolTipString))
                toolTip = documentColorsPalette.ToolTipString.Replace(",", " ");
            else if (mainColorsPalette != null && !string.IsNullOrEmpty(mainColorsPalette.ToolTipString))
                toolTip = mainColorsPalette.ToolTipString.Replace(",", " ");
            else if (detailColorsPalette != null && !string.IsNullOrEmpty(detailColorsPalette.ToolTipString))
                toolTip = detailColorsPalette.ToolTipString.Replace(",", " ");
            else if (standardColorsPalette != null && !string.IsNullOrEmpty(standardColorsPalette.ToolTipString))
                toolTip = standardColorsPalette.ToolTipString.Replace(",", " ");
            else if (recentColorsPalette != null && !string.IsNullOrEmpty(recentColorsPalette.ToolTipString))
                toolTip = recentColorsPalette.ToolTipString.Replace(",", " ");

            return toolTip;
        }

        #endregion
    }
}
