/*
 * Draws grids of color swatches and combines two of them into a color picker. Each
 * StandardPaletteImpl paints its Colors list row by row in OnRender. It tracks a hover or keyboard
 * HighlightedIndex and a committed SelectedIndex, and raises SelectedColorChanged when a highlight
 * is committed by mouse-up, Space or Return. ColorPickerStandardPaletteImpl takes a one-row main
 * palette and a twelve-row detail palette from its template, fills both with generated HSL colors,
 * and keeps the two selections and its CurrentColorRef in step whenever either palette reports a
 * change. While a cell is highlighted, rendering loads that cell's description into the palette's
 * tooltip and raises RaiseAutomationPeer, which the picker turns into a focus-changed automation
 * event whose name is that tooltip text.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Swatch grid in which a cell's index is row * ColCount + column. RowCount and ColCount are
    /// plain fields, so changing them neither re-measures nor repaints by itself, and Colors must
    /// hold at least RowCount * ColCount entries before the grid is rendered.
    /// </summary>
    public sealed class StandardPaletteImpl : System.Windows.Controls.ContentControl, IDisposable
    {
        #region Variables
        /// <summary>
        /// Raised after a highlighted cell is committed as the selection; RaiseAutomationPeer is
        /// raised from OnRender each time a highlighted cell is drawn.
        /// </summary>
        public event EventHandler SelectedColorChanged;
        public event EventHandler RaiseAutomationPeer;
        /// <summary>
        /// Registered without AffectsRender, so replacing the collection or adding items to it does
        /// not repaint the grid on its own.
        /// </summary>
        private static readonly DependencyProperty ColorsProperty = DependencyProperty.Register(
            "Colors", typeof(ObservableCollection<ColorInfo>), typeof(StandardPaletteImpl));
        private ToolTip tooltip;
        private int rowCount;
        private int colCount;
        #endregion

        #region Properties
        public ObservableCollection<ColorInfo> Colors
        {
            get { return (ObservableCollection<ColorInfo>)GetValue(ColorsProperty); }
            set { SetValue(ColorsProperty, value); }
        }

        // 현재 행 수
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; }
        }

        // 현재 열 수
        public int ColCount
        {
            get { return colCount; }
            set { colCount = value; }
        }

        /// <summary>
        /// -1 means no cell is highlighted; AffectsRender makes every change repaint, which is how
        /// hover and arrow-key moves become visible.
        /// </summary>
        private static readonly DependencyProperty HighlightedIndexProperty = DependencyProperty.Register(
            "HighlightedIndex", typeof(int), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsRender));
        public int HighlightedIndex
        {
            get { return (int)GetValue(HighlightedIndexProperty); }
            set { SetValue(HighlightedIndexProperty, value); }
        }

        /// <summary>
        /// -1 means nothing is selected; every change repaints the selection outline.
        /// </summary>
        private static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex", typeof(int), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.AffectsRender));
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Cell size in device-independent units, used by MeasureOverride, OnRender and hit
        /// testing; with the default 0 the control measures to nothing.
        /// </summary>
        private static readonly DependencyProperty CellWidthProperty = DependencyProperty.Register(
            "CellWidth", typeof(int), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(0));
        public int CellWidth
        {
            get { return (int)GetValue(CellWidthProperty); }
            set { SetValue(CellWidthProperty, value); }
        }

        private static readonly DependencyProperty CellHeightProperty = DependencyProperty.Register(
            "CellHeight", typeof(int), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(0));
        public int CellHeight
        {
            get { return (int)GetValue(CellHeightProperty); }
            set { SetValue(CellHeightProperty, value); }
        }

        // 하이라이트 색상 표시 펜
        private static readonly DependencyProperty HighlightPenProperty = DependencyProperty.Register(
            "HighlightPen", typeof(Pen), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPenChanged)));
        public Pen HighlightPen
        {
            get { return (Pen)GetValue(HighlightPenProperty); }
            set { SetValue(HighlightPenProperty, value); }
        }
        /// <summary>
        /// OnRender draws with this private Pen, not with HighlightPen; OnPenChanged copies the
        /// brush and thickness into it, so it stays an empty Pen until HighlightPen is first set.
        /// </summary>
        private Pen highlightPenCache = new Pen();

        // 선택된 색상 표시 펜
        private static readonly DependencyProperty SelectPenProperty = DependencyProperty.Register(
            "SelectPen", typeof(Pen), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPenChanged)));
        public Pen SelectPen
        {
            get { return (Pen)GetValue(SelectPenProperty); }
            set { SetValue(SelectPenProperty, value); }
        }
        /// <summary>
        /// Private drawing copy of SelectPen, filled in by OnPenChanged.
        /// </summary>
        private Pen selectPenCache = new Pen();

        // 선택된 색상 표시를 위한 내부 테두리
        private static readonly DependencyProperty InnerPenProperty = DependencyProperty.Register(
            "InnerPen", typeof(Pen), typeof(StandardPaletteImpl),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPenChanged)));
        public Pen InnerPen
        {
            get { return (Pen)GetValue(InnerPenProperty); }
            set { SetValue(InnerPenProperty, value); }
        }
        /// <summary>
        /// Private drawing copy of InnerPen, drawn over both the selection and the highlight
        /// outlines.
        /// </summary>
        private Pen innerPenCache = new Pen();
        #endregion

        #region StandardPaletteImpl 생성자

        /// <summary>
        /// Ties the control to its themed default style and lengthens how long its tooltip may stay
        /// open: ShowDuration is in milliseconds, so 10000000 is about 2.8 hours.
        /// </summary>
        static StandardPaletteImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StandardPaletteImpl), new FrameworkPropertyMetadata(typeof(StandardPaletteImpl)));

            ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(StandardPaletteImpl), new FrameworkPropertyMetadata(10000000));
        }

        public StandardPaletteImpl()
        {
            // Aliased edges keep swatch boundaries and outlines on whole pixels instead of
            // blending neighbouring colors.
            SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            // A single ToolTip is kept and reused; OnRender rewrites its Content and offsets for
            // each highlighted cell, and Relative placement measures those offsets from this
            // control's top-left corner.
            this.tooltip = new ToolTip();
            this.tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            ToolTip = tooltip;

            // The dashed focus rectangle is suppressed; gaining keyboard focus instead sets a
            // highlighted cell.
            FocusVisualStyle = null;
        }
        #endregion StandardPaletteImpl 생성자

        #region Dispose

        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;

        /// <summary>
        /// The disposed flag makes any later call a no-op. Every ColorInfo in Colors is disposed,
        /// so objects previously returned by GetSelectedColorInfo are disposed too.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
                this.highlightPenCache = null;
                this.selectPenCache = null;
                this.innerPenCache = null;
                if (this.tooltip != null)
                {
                    this.tooltip = null;
                    this.ToolTip = null;
                }
                if (this.Colors != null)
                {
                    foreach (ColorInfo colorInfo in this.Colors)
                    {
                        colorInfo.Dispose();
                    }
                    this.Colors.Clear();
                    this.Colors = null;
                }
                this.HighlightPen = null;
                this.SelectPen = null;
                this.InnerPen = null;
            }
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            SelectedColorChanged.Dispose();
            RaiseAutomationPeer.Dispose();
        }
        #endregion Dispose


        /// <summary>
        /// Shared callback for the three pen properties; e.Property picks which cache to update.
        /// The cached Pen object is kept and only its Brush and Thickness are overwritten. A null
        /// new value returns early, so the cache keeps its previous look. None of these properties
        /// affects render, so the change shows on the next repaint.
        /// </summary>
        private static void OnPenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            StandardPaletteImpl palette = (StandardPaletteImpl)d;
            if (e.NewValue == null)
            {
                return;
            }

            Pen newPen = e.NewValue as Pen;
            if (e.Property == HighlightPenProperty)
            {
                palette.highlightPenCache.Brush = newPen.Brush;
                palette.highlightPenCache.Thickness = CoordinateUtil.RoundLayoutValue(newPen.Thickness, true);
            }
            else if (e.Property == SelectPenProperty)
            {
                palette.selectPenCache.Brush = newPen.Brush;
                palette.selectPenCache.Thickness = CoordinateUtil.RoundLayoutValue(newPen.Thickness, true);
            }
            else if (e.Property == InnerPenProperty)
            {
                palette.innerPenCache.Brush = newPen.Brush;
                palette.innerPenCache.Thickness = CoordinateUtil.RoundLayoutValue(newPen.Thickness, true);
            }
        }

        #region StandardPaletteImpl event handlers

        /// <summary>
        /// Keyboard focus arriving while the Up key is down starts at the last cell, otherwise at
        /// the first; with 12 rows of 20 that last cell is index 239.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (Keyboard.IsKeyDown(Key.Up))
            {
                HighlightedIndex = (RowCount * ColCount) - 1;
            }
            else
            {
                HighlightedIndex = 0;
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            HighlightedIndex = -1;
        }

        /// <summary>
        /// Keys act only while this control itself has focus. Arrows move by one cell sideways or
        /// by ColCount vertically, and a move is applied and handled only if it stays within 0 to
        /// RowCount*ColCount-1. Rows are not bounded: with 20 columns, Right from index 19 goes to
        /// 20, the first cell of the next row. In a one-row palette, 20 is out of range and the key
        /// stays unhandled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (IsFocused)
            {
                // Space or Return commits the current highlight; with nothing highlighted
                // SetSelectedIndex does nothing.
                if ((e.Key == Key.Space) || (e.Key == Key.Return))
                {
                    SetSelectedIndex();
                    return;
                }

                int newIndex = HighlightedIndex;

                if (e.Key == Key.Left)
                {
                    newIndex--;
                }
                else if (e.Key == Key.Right)
                {
                    newIndex++;
                }
                else if (e.Key == Key.Up)
                {
                    newIndex -= ColCount;
                }
                else if (e.Key == Key.Down)
                {
                    newIndex += ColCount;
                }

                // Example: Up from index 5 with 20 columns gives -15, so the highlight stays and
                // the key is left unhandled.
                if ((-1 < newIndex) && (newIndex < (RowCount * ColCount)))
                {
                    HighlightedIndex = newIndex;
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Pressing and moving only update the highlight, so dragging across swatches previews each
        /// one; the commit happens in OnMouseLeftButtonUp.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this);
            SetHighlightedIndex(p);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            SetHighlightedIndex(p);
        }

        /// <summary>
        /// Hit-tests again at the release point before committing, so the cell under the pointer on
        /// release is selected even if another cell was pressed.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(this);
            SetHighlightedIndex(p);
            SetSelectedIndex();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // With the highlight at -1, the next OnRender empties and closes the tooltip.
            HighlightedIndex = -1;
        }

        /// <summary>
        /// Emptying Content here stops GetHighlightColorToolTip from reporting a description after
        /// the tooltip has closed.
        /// </summary>
        protected override void OnToolTipClosing(ToolTipEventArgs e)
        {
            base.OnToolTipClosing(e);
            if (this.tooltip != null) {
                this.tooltip.Content = null;
                this.tooltip.IsOpen = false;
            }
        }

        /// <summary>
        /// Paints in three layers: every swatch, then the selection outline, then the highlighted
        /// swatch with its own outlines, so a highlight sits above any selection border. Each
        /// outline rectangle is grown by half its pen thickness on every side. Because strokes are
        /// centred on the rectangle edge, the stroke lies just outside the cell. For example, with
        /// thickness 2 on a cell at x=24 and width 12, the rectangle spans 23 to 37 and the stroke
        /// covers 22–24 and 36–38.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            Rect rect = new Rect();

            int index = 0;
            // Reads the rowCount and colCount fields directly; index runs through 0 to
            // rowCount*colCount-1 in row order, so Colors needs at least that many entries.
            for (int row = 0; row < rowCount; row++)
            {
                rect = new Rect(0, CellHeight * row, CellWidth, CellHeight);
                for (int col = 0; col < colCount; col++)
                {
                    dc.DrawRectangle(new SolidColorBrush(Colors[index].ArgbValue), null, rect);
                    rect.Offset(CellWidth, 0);
                    index++;
                }
            }

            if (SelectedIndex != -1)
            {
                // Recovers the cell from its index: with 20 columns, index 47 is column 7 of row
                // 2.
                int colIndex = SelectedIndex % ColCount;
                int rowIndex = SelectedIndex / ColCount;

                rect = new Rect(CellWidth * colIndex - selectPenCache.Thickness / 2, CellHeight * rowIndex - selectPenCache.Thickness / 2, CellWidth + selectPenCache.Thickness, CellHeight + selectPenCache.Thickness);
                dc.DrawRectangle(null, selectPenCache, rect);

                // The inner pen's rectangle is sized from its own thickness, so its stroke also
                // starts at the cell edge. A thinner inner pen drawn after a thicker selection pen
                // covers the part nearest the cell.
                rect = new Rect(CellWidth * colIndex - innerPenCache.Thickness / 2, CellHeight * rowIndex - innerPenCache.Thickness / 2, CellWidth + innerPenCache.Thickness, CellHeight + innerPenCache.Thickness);
                dc.DrawRectangle(null, innerPenCache, rect);
            }

            if (HighlightedIndex != -1)
            {
                int colIndex = HighlightedIndex % ColCount;
                int rowIndex = HighlightedIndex / ColCount;

                // The swatch is repainted before its outlines, which covers any selection outline
                // from a neighbouring cell that spilled over this one.
                rect = new Rect(CellWidth * colIndex, CellHeight * rowIndex, CellWidth, CellHeight);
                dc.DrawRectangle(new SolidColorBrush(Colors[HighlightedIndex].ArgbValue), null, rect);

                rect = new Rect(CellWidth * colIndex - highlightPenCache.Thickness / 2, CellHeight * rowIndex - highlightPenCache.Thickness / 2, CellWidth + highlightPenCache.Thickness, CellHeight + highlightPenCache.Thickness);
                dc.DrawRectangle(null, highlightPenCache, rect);

                rect = new Rect(CellWidth * colIndex - innerPenCache.Thickness / 2, CellHeight * rowIndex - innerPenCache.Thickness / 2, CellWidth + innerPenCache.Thickness, CellHeight + innerPenCache.Thickness);
                dc.DrawRectangle(null, innerPenCache, rect);

                // ToolTip 설정
                if (this.tooltip != null)
                {
                    // Offsets come from the inner-pen rectangle just built, so the tooltip opens
                    // at the cell's left edge, 10 units below its outline.
                    this.tooltip.Content = Colors[HighlightedIndex].Desc;
                    this.tooltip.HorizontalOffset = rect.Left;
                    this.tooltip.VerticalOffset = rect.Bottom + 10;
                }

                // Raised on every repaint that has a highlight, not only when the index changes;
                // the picker uses it to announce the highlighted color.
                if (this.RaiseAutomationPeer != null)
                {
                    this.RaiseAutomationPeer(this, EventArgs.Empty);
                }
            }
            else
            {
                // ToolTip 설정
                if (this.tooltip != null)
                {
                    // Without a highlight there is no description to show, so the tooltip is
                    // emptied and closed.
                    this.tooltip.Content = null;
                    this.tooltip.IsOpen = false;
                }
            }
        }
        /// <summary>
        /// Ignores the available size and fixes Width and Height to the grid; for example, 20
        /// columns of 12-unit cells give a width of 240. Setting these properties keeps the control
        /// at that size in later layout passes.
        /// </summary>
        protected override Size MeasureOverride(Size sizeAvailable)
        {
            this.Width = CellWidth * ColCount;
            this.Height = CellHeight * RowCount;
            return new Size(this.Width, this.Height);
        }

        /// <summary>
        /// Points outside the control's actual bounds are ignored and keep the current highlight.
        /// Inside the bounds, integer division picks the cell: with 12-unit cells, (30, 15) gives
        /// column 2 and row 1, which is index 22 in a 20-column grid.
        /// </summary>
        private void SetHighlightedIndex(Point point)
        {
            if (point.X >= 0 && point.X < this.ActualWidth && point.Y >= 0 && point.Y < this.ActualHeight)
            {
                int column = (int)(point.X / CellWidth);
                int row = (int)(point.Y / CellHeight);
                HighlightedIndex = row * ColCount + column;
                // Focus is taken because OnKeyDown acts only while IsFocused, but not when
                // Util.FindParent returns a FloatingPopupImpl for this control.
                if (Util.FindParent<FloatingPopupImpl>(this) == null)
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Does nothing when no cell is highlighted. Otherwise the highlight becomes SelectedIndex
        /// and is cleared, so the next render closes the tooltip, and SelectedColorChanged is
        /// raised with null event args.
        /// </summary>
        private void SetSelectedIndex()
        {
            if (HighlightedIndex != -1)
            {
                SelectedIndex = HighlightedIndex;
                HighlightedIndex = -1;
                if (this.SelectedColorChanged != null)
                {
                    this.SelectedColorChanged(this, null);
                }
            }
        }
        #endregion StandardPaletteImpl event handlers

        /// <summary>
        /// Returns the same object held in Colors, or null when nothing is selected.
        /// </summary>
        public ColorInfo GetSelectedColorInfo()
        {
            if (SelectedIndex == -1)
            {
                return null;
            }
            return Colors[SelectedIndex];
        }

        /// <summary>
        /// Matches by ColorInfo.Equals, so an equal copy such as the picker's CurrentColorRef still
        /// finds its cell. The first match wins; null or no match leaves the selection at -1.
        /// Colors must be non-null whenever colorInfo is non-null.
        /// </summary>
        public void SetSelectedColorInfo(ColorInfo colorInfo)
        {
            SelectedIndex = -1;
            if (colorInfo != null)
            {
                for (int n = 0; n < Colors.Count; n++)
                {
                    if (colorInfo.Equals(Colors[n]))
                    {
                        SelectedIndex = n;
                        break;
                    }
                }
            }
        }
    } // StandardPaletteImpl

    /// <summary>
    /// Hosts the main and detail palettes taken from the template and holds the current color;
    /// nothing in this class reads IsEventLock.
    /// </summary>
    public sealed class ColorPickerStandardPaletteImpl : System.Windows.Controls.Control, IDisposable, IEventLocker
    {
        /// <summary>
        /// Supplies the StringManager used to build every swatch description, so it must be set
        /// before the template is applied.
        /// </summary>
        private Engine Engine { get; set; }
        public event EventHandler CurrentColorChanged;
        private StandardPaletteImpl mainColorsPalette;
        private StandardPaletteImpl detailColorsPalette;
        private ColorInfo currentColorRef;
        private ColorScheme colorSchemeRef;
        private AutomationPeer automationPeer = null;

        static ColorPickerStandardPaletteImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPickerStandardPaletteImpl), new FrameworkPropertyMetadata(typeof(ColorPickerStandardPaletteImpl)));
        }

        public ColorPickerStandardPaletteImpl(Engine engine)
        {
            this.Engine = engine;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

   
        private bool disposed = false;

        /// <summary>
        /// Unhooks the palette handlers, closes the stored current color, and disposes both
        /// palettes, which also disposes every generated ColorInfo.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "currentColorRef")]
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
                this.Engine = null;
                if (this.currentColorRef != null)
                {
                    this.currentColorRef.Close();
                    this.currentColorRef = null;
                }
                this.colorSchemeRef = null;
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
                this.automationPeer = null;
            }
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.mainColorsPalette != null)
            { 
                this.mainColorsPalette.RaiseAutomationPeer -= Palette_RaiseAutomationPeer;
                this.mainColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
            }
            if (this.detailColorsPalette != null)
            {
                this.detailColorsPalette.RaiseAutomationPeer -= Palette_RaiseAutomationPeer;
                this.detailColorsPalette.SelectedColorChanged -= new EventHandler(ColorsPalette_SelectedColorChanged);
            }
            this.CurrentColorChanged.Dispose();
        }

        public bool IsEventLock
        {
            get;
            set;
        }

        # region Properties
        /// <summary>
        /// Both palettes re-match their selection before the value is stored. A color missing from
        /// a palette clears that palette's mark, and null clears both. The setter does not raise
        /// CurrentColorChanged.
        /// </summary>
        public ColorInfo CurrentColorRef
        {
            get
            {
                return currentColorRef;
            }
            set
            {
                if (mainColorsPalette != null)
                {
                    mainColorsPalette.SetSelectedColorInfo(value);
                }
                if (detailColorsPalette != null)
                {
                    detailColorsPalette.SetSelectedColorInfo(value);
                }
                currentColorRef = value;
            }
        }

        /// <summary>
        /// Stored first so palettes initialised later pass the scheme to their new ColorInfo
        /// objects; swatches that already exist get it assigned directly.
        /// </summary>
        public ColorScheme ColorSchemeRef
        {
            get
            {
                return colorSchemeRef;
            }
            set
            {
                colorSchemeRef = value;
                if (mainColorsPalette != null && mainColorsPalette.Colors != null)
                {
                    foreach (ColorInfo colorInfo in mainColorsPalette.Colors)
                    {
                        colorInfo.ColorSchemeRef = value;
                    }
                }
                if (detailColorsPalette != null && detailColorsPalette.Colors != null)
                {
                    foreach (ColorInfo colorInfo in detailColorsPalette.Colors)
                    {
                        colorInfo.ColorSchemeRef = value;
                    }
                }
                InvalidateVisual();
            }
        }
        #endregion Properties

        /// <summary>
        /// The peer is created once and reused for every later request, including those from
        /// Palette_RaiseAutomationPeer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new ColorPickerStandardPaletteImplAutomationPeer(this);
            }
            return this.automationPeer;
        }

        /// <summary>
        /// Main must be initialised before detail, because InitDetailColorsPalette reads
        /// mainColorsPalette.ColCount for its row stride and hue step. Both template parts must be
        /// StandardPaletteImpl instances, since each Init method uses its palette without a null
        /// check.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            mainColorsPalette = this.GetTemplateChild("PART_MainColorsPalette") as StandardPaletteImpl;
            InitMainColorsPalette();
            detailColorsPalette = this.GetTemplateChild("PART_DetailColorsPalette") as StandardPaletteImpl;
            InitDetailColorsPalette();

        }

        # region Event handlers
        /// <summary>
        /// The sender has just committed a selection, so GetSelectedColorInfo returns non-null
        /// here. Only when that color differs from the current one is a copy stored and the other
        /// palette re-matched, which marks an equal swatch there or clears its old mark.
        /// CurrentColorChanged fires even when the same color is picked again.
        /// </summary>
        void ColorsPalette_SelectedColorChanged(object sender, EventArgs e)
        {
            StandardPaletteImpl node = sender as StandardPaletteImpl;
            ColorInfo colorInfo = node.GetSelectedColorInfo();
            if (!colorInfo.Equals(currentColorRef))
            {
                currentColorRef = new ColorInfo(colorInfo);
                if (node == mainColorsPalette)
                {
                    detailColorsPalette.SetSelectedColorInfo(currentColorRef);
                }
                else if (node == detailColorsPalette)
                {
                    mainColorsPalette.SetSelectedColorInfo(currentColorRef);
                }
            }

            if (this.CurrentColorChanged != null)
            {
                this.CurrentColorChanged(this, EventArgs.Empty);
            }
        }
        #endregion Event handlers

        /// <summary>
        /// Clears the list first so that reapplying the template does not append a second set.
        /// Twenty columns give a hue step of 360/20 = 18 degrees, so columns 2 to 19 run through
        /// hues 0, 18 and so on up to 306. Each swatch gets the current scheme and a Desc, and the
        /// stored current color is re-matched last.
        /// </summary>
        void InitMainColorsPalette()
        {
            mainColorsPalette.RaiseAutomationPeer += Palette_RaiseAutomationPeer;
            if (mainColorsPalette.Colors == null)
            {
                mainColorsPalette.Colors = new ObservableCollection<ColorInfo>();
            }
            mainColorsPalette.Colors.Clear();
            mainColorsPalette.RowCount = 1;
            mainColorsPalette.ColCount = 20;
            mainColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);

            Color[] colors = new Color[mainColorsPalette.ColCount];

            // Theme color: Black(Hsl(0,0,0,255)), White(Hsl(0,0,1,255)), Color(Hsl(0~359,1,0.5,255))
            float delta = 360f / mainColorsPalette.ColCount;

            colors[0] = ColorUtil.HslToRgb(0, 0, 0, 255, 1);
            colors[1] = ColorUtil.HslToRgb(0, 0, 1, 255, 1);

            for (int n = 2; n < mainColorsPalette.ColCount; n++)
            {
                colors[n] = ColorUtil.HslToRgb(delta * (n - 2), 1f, 0.5f, 255, 1);
            }

            ColorInfo colorInfoRef = null;

            for (int n = 0; n < mainColorsPalette.ColCount; n++)
            {
                colorInfoRef = new ColorInfo(colors[n], this.colorSchemeRef);
                colorInfoRef.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, colorInfoRef, null, -1);
                mainColorsPalette.Colors.Add(colorInfoRef);
            }

            mainColorsPalette.SetSelectedColorInfo(currentColorRef);
        }

        /// <summary>
        /// Builds 12 rows of 20 using the main palette's 20-column stride. Columns 0 and 1 of each
        /// row are greys, and columns 2 to 19 reuse the main palette's 18-degree hue steps.
        /// </summary>
        void InitDetailColorsPalette()
        {
            detailColorsPalette.RaiseAutomationPeer += Palette_RaiseAutomationPeer;
            if (detailColorsPalette.Colors == null)
            {
                detailColorsPalette.Colors = new ObservableCollection<ColorInfo>();
            }
            detailColorsPalette.Colors.Clear();
            detailColorsPalette.RowCount = 12;
            detailColorsPalette.ColCount = 20;
            detailColorsPalette.SelectedColorChanged += new EventHandler(ColorsPalette_SelectedColorChanged);

            Color[] colors = new Color[detailColorsPalette.RowCount * detailColorsPalette.ColCount];

            // Each row's grey pair is colorValue in column 0 and colorValue + 128 in column 1,
            // both truncated to bytes. Row 0 gives 127 and 255, row 1 gives 115 and 243, and row
            // 11, after eleven steps of 11.54, gives 0 and 128.
            float colorValue = 127;  // 255 / 2
            float delta = 360f / mainColorsPalette.ColCount;
            float deltaSaturation = 0.52f;
            float deltaLighting = 0.86f;

            // Rows 0 to 6 raise saturation by 0.08 while lightness falls by 0.06 per row, so row 6
            // reaches saturation 1.00 and lightness 0.50, up to float rounding.
            for (int row = 0; row < 7; row++)
            {
                colors[row * mainColorsPalette.ColCount] = Color.FromArgb(255, (byte)colorValue, (byte)colorValue, (byte)colorValue);
                colors[row * mainColorsPalette.ColCount + 1] = Color.FromArgb(255, (byte)(colorValue + 128), (byte)(colorValue + 128), (byte)(colorValue + 128));

                for (int col = 2; col < mainColorsPalette.ColCount; col++)
                {
                    colors[row * mainColorsPalette.ColCount + col] = ColorUtil.HslToRgb(delta * (col - 2), deltaSaturation, deltaLighting, 255, 1);
                }

                colorValue -= 11.54f;
                deltaSaturation += 0.08f;   // 0.52 => 0.6 => 0.68 => 0.76
                deltaLighting -= 0.06f; // 0.86 => 0.8 => 0.74 => 0.68
            }

            // Rows 7 to 11 restart at saturation 0.92 and lower it, while lightness keeps falling
            // from 0.44 to 0.20, giving the darker shades.
            deltaSaturation = 0.92f;
            for (int row = 7; row < detailColorsPalette.RowCount; row++)
            {
                colors[row * mainColorsPalette.ColCount] = Color.FromArgb(255, (byte)colorValue, (byte)colorValue, (byte)colorValue);
                colors[row * mainColorsPalette.ColCount + 1] = Color.FromArgb(255, (byte)(colorValue + 128), (byte)(colorValue + 128), (byte)(colorValue + 128));

                for (int col = 2; col < mainColorsPalette.ColCount; col++)
                {
                    colors[row * mainColorsPalette.ColCount + col] = ColorUtil.HslToRgb(delta * (col - 2), deltaSaturation, deltaLighting, 255, 1);
                }

                colorValue -= 11.54f;
                deltaSaturation -= 0.08f;   // 0.84 => 0.76 => 0.68 => 0.6
                deltaLighting -= 0.06f;
            }

            ColorInfo colorInfoRef = null;

            // Wraps the colors in row order, so list index row * 20 + col matches the grid index
            // StandardPaletteImpl uses for drawing and hit testing.
            for (int row = 0; row < detailColorsPalette.RowCount; row++)
            {
                for (int col = 0; col < detailColorsPalette.ColCount; col++)
                {
                    colorInfoRef = new ColorInfo(colors[row * detailColorsPalette.ColCount + col], this.colorSchemeRef);
                    colorInfoRef.Desc = ColorTheme.CreateColorDesc(this.Engine.StringManager, colorInfoRef, null, -1);
                    detailColorsPalette.Colors.Add(colorInfoRef);
                }
            }

            detailColorsPalette.SetSelectedColorInfo(currentColorRef);
        }

        /// <summary>
        /// Each palette's tooltip Content holds the highlighted cell's Desc and is cleared when
        /// nothing is highlighted. Only string content is reported, and the main palette wins when
        /// both have one. Returns empty when either palette or its tooltip is missing.
        /// </summary>
        public string GetHighlightColorToolTip()
        {
            if (this.mainColorsPalette == null || this.detailColorsPalette == null)
            {
                return string.Empty;
            }

            var mainTooltip = this.mainColorsPalette.ToolTip as ToolTip;
            var detailTooltip = this.detailColorsPalette.ToolTip as ToolTip;
            
            if (mainTooltip == null || detailTooltip == null)
            {
                return string.Empty;
            }

            var toolTip = string.Empty;
            if (mainTooltip.Content is string)
            {
                toolTip = mainTooltip.Content as string;
            }
            else if (detailTooltip.Content is string)
            {
                toolTip = detailTooltip.Content as string;
            }
            return toolTip;
        }

        /// <summary>
        /// Raised by either palette while it draws a highlight. The ListenerExists check skips peer
        /// creation when no automation client is listening. The event comes from this picker's
        /// peer, whose name is read back through GetHighlightColorToolTip.
        /// </summary>
        void Palette_RaiseAutomationPeer(object sender, EventArgs e)
        {
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(this);
                if (peer != null)
                {
                    peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                }
            }
        }
    } // ColorPickerStandardPaletteImpl
}
