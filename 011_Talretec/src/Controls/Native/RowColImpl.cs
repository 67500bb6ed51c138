/*
 * Provides WPF controls for a row-by-column grid picker, a text-highlight item, a tree-depth
 * toolbar, and UI Automation peers for two of them. RowColImpl reads its cell size, spacing,
 * margins, pens and brush from Engine.SkinManager.Dic, falling back to fixed values. It sizes
 * itself from ColCount and RowCount and draws one rectangle per cell at positions supplied by its
 * RowCol owner. A cell is drawn as selected when it lies inside the owner's own RowCount and
 * ColCount. TreeAgentImpl measures how deep a TreeViewImpl is, builds one numbered toggle button
 * per level, and expands or collapses tree items down to the chosen level. Each control's Dispose
 * clears its references once, guarded by a disposed flag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Exposes a RowColImpl to UI Automation as a Text element with no children, named by the
    /// owner's RowColText.
    /// </summary>
    public class RowColImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public RowColImplAutomationPeer(RowColImpl owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "RowColImpl";
        }

        protected override string GetNameCore()
        {
            // Both a non-RowColImpl owner and an empty RowColText give an empty string, so the
            // reported name is never null.
            RowColImpl rowColImpl = Owner as RowColImpl;
            if (null == rowColImpl)
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(rowColImpl.RowColText))
            {
                return rowColImpl.RowColText;
            }

            return string.Empty;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Text;
        }

        /// <summary>
        /// The cells are drawn in OnRender rather than being child elements, so null reports that
        /// there are no automation children.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
    }

    /// <summary>
    /// Grid-size picker surface; every layout value comes through Engine, so Engine must be set
    /// before the control is measured or rendered.
    /// </summary>
    public sealed class RowColImpl : ContentControl, IDisposable, IEventLocker, IMeasureSupportable
    {
        #region Privates

        /// <summary>
        /// Supplies the area to clear, each cell's rectangle and the current selection size (its
        /// RowCount and ColCount) during OnRender.
        /// </summary>
        private RowCol owner;

        private Pen itemBorderPen;
        private Pen selectedItemBorderPen;
        private Brush selectedItemBrush;

        /// <summary>
        /// Cache for TextHeight; the value 0 means "not computed yet".
        /// </summary>
        private double textHeight;

        #endregion

        #region Properties

        private Engine Engine { get; set; }

        /// <summary>
        /// Changes go through OnTextChanged, which notifies automation clients listening for focus
        /// changes.
        /// </summary>
        public static readonly DependencyProperty RowColTextProperty =
            DependencyProperty.Register("RowColText", typeof(string), typeof(RowColImpl), new PropertyMetadata(string.Empty, OnTextChanged));

        public string RowColText
        {
            get { return (string)GetValue(RowColTextProperty); }
            set { SetValue(RowColTextProperty, value); }
        }

        /// <summary>
        /// Read from the skin dictionary on every access, not cached; without a skin entry it is 2
        /// on each side.
        /// </summary>
        public Thickness ItemMargin
        {
            get
            {
                if (Engine.SkinManager.Dic["_RowCol.Border.Margin"] != null)
                {
                    return (Thickness)Engine.SkinManager.Dic["_RowCol.Border.Margin"];
                }
                else
                {
                    return new Thickness(2, 2, 2, 2);
                }
            }
        }

        /// <summary>
        /// The skin entry must be a boxed int, because the direct cast throws for any other type;
        /// 16 when absent.
        /// </summary>
        public int ItemSize
        {
            get
            {
                if (Engine.SkinManager.Dic["_RowCol.Item.Size"] != null)
                {
                    return (int)Engine.SkinManager.Dic["_RowCol.Item.Size"];
                }
                else
                {
                    return 16;
                }
            }
        }

        /// <summary>
        /// Gap added after every cell in MeasureOverride; 2 when the skin has no entry.
        /// </summary>
        public int SpaceSize
        {
            get
            {
                if (Engine.SkinManager.Dic["_RowCol.Space.Size"] != null)
                {
                    return (int)Engine.SkinManager.Dic["_RowCol.Space.Size"];
                }
                else
                {
                    return 2;
                }
            }
        }

        /// <summary>
        /// Lazily cached: the first read takes the skin value, or 1 when absent, and a later set
        /// replaces it and requests a new measure.
        /// </summary>
        private int? minColCount = null;
        public int MinColCount
        {
            get
            {
                if (!minColCount.HasValue)
                {
                    var minColCountObj = Engine.SkinManager.Dic["_RowCol.MinColCount"];
                    minColCount = minColCountObj == null ? 1 : (int)minColCountObj;
                }
                return minColCount.Value;
            }
            set
            {
                minColCount = value;
                InvalidateMeasure();
            }
        }

        private int? minRowCount = null;
        public int MinRowCount
        {
            get
            {
                if (!minRowCount.HasValue)
                {
                    object minRowCountObj = Engine.SkinManager.Dic["_RowCol.MinRowCount"];
                    minRowCount = minRowCountObj == null ? 1 : (int)minRowCountObj;
                }
                return minRowCount.Value;
            }
            set
            {
                minRowCount = value;
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// Until it is set, the column count falls back to MinColCount. Setting it also invalidates
        /// the visual, because OnRender draws one cell per column. Nothing here clamps it between
        /// MinColCount and MaxColCount.
        /// </summary>
        private int? colCount = null;
        public int ColCount
        {
            get
            {
                if (!colCount.HasValue)
                    colCount = MinColCount;
                return colCount.Value;
            }
            set
            {
                colCount = value;
                InvalidateMeasure();
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Same lazy rule as ColCount, falling back to MinRowCount.
        /// </summary>
        private int? rowCount = null;
        public int RowCount
        {
            get
            {
                if (!rowCount.HasValue)
                    rowCount = MinRowCount;
                return rowCount.Value;
            }
            set
            {
                rowCount = value;
                InvalidateMeasure();
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Lazily cached like MinColCount, with 10 as the default when the skin has no entry.
        /// </summary>
        private int? maxColCount = null;
        public int MaxColCount
        {
            get
            {
                if (!maxColCount.HasValue)
                {
                    object maxColCountObj = Engine.SkinManager.Dic["_RowCol.MaxColCount"];
                    maxColCount = maxColCountObj == null ? 10 : (int)maxColCountObj;
                }
                return maxColCount.Value;
            }
            set
            {
                maxColCount = value;
                InvalidateMeasure();
            }
        }

        private int? maxRowCount = null;
        public int MaxRowCount
        {
            get
            {
                if (!maxRowCount.HasValue)
                {
                    object maxRowCountObj = Engine.SkinManager.Dic["_RowCol.MaxRowCount"];
                    maxRowCount = maxRowCountObj == null ? 10 : (int)maxRowCountObj;
                }
                return maxRowCount.Value;
            }
            set
            {
                maxRowCount = value;
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// Pen for unselected cells, cached after the first read; a black 1-pixel pen when the skin
        /// has none.
        /// </summary>
        public Pen ItemBorderPen
        {
            get
            {
                if (null == itemBorderPen)
                {
                    var itemBorderObj = Engine.SkinManager.Dic["_RowCol.Item.Border"];
                    itemBorderPen = itemBorderObj == null ? new Pen(Brushes.Black, 1) : (Pen)itemBorderObj;
                }
                return itemBorderPen;
            }
        }

        /// <summary>
        /// Pen for selected cells, cached the same way with the same black 1-pixel fallback.
        /// </summary>
        public Pen SelectedItemBorderPen
        {
            get
            {
                if (null == selectedItemBorderPen)
                {
                    var selectedItemBorderObj = Engine.SkinManager.Dic["_RowCol.Item.Border.Selected"];
                    selectedItemBorderPen = selectedItemBorderObj == null ? new Pen(Brushes.Black, 1) : (Pen)selectedItemBorderObj;
                }
                return selectedItemBorderPen;
            }
        }

        /// <summary>
        /// Fill for selected cells, taken from the shared "Control.Background.HOver" skin key, or
        /// white.
        /// </summary>
        public Brush SelectedItemBrush
        {
            get
            {
                if (null == selectedItemBrush)
                {
                    var selectedItemBrushObj = Engine.SkinManager.Dic["Control.Background.HOver"];
                    selectedItemBrush = selectedItemBrushObj == null ? Brushes.White : (Brush)selectedItemBrushObj;
                }
                return selectedItemBrush;
            }
        }

        /// <summary>
        /// Height of the text band above the grid, including its top and bottom margins. With no
        /// skin entries it is 20 + 1 + 1 = 22. The result is cached only because it becomes
        /// nonzero, so a skin height and margins that sum to 0 are recomputed on every read.
        /// </summary>
        public double TextHeight
        {
            get
            {
                if (textHeight == 0.0d)
                {
                    var textHeightObj = Engine.SkinManager.Dic["_RowCol.Text.Height"];
                    textHeight = textHeightObj == null ? 20 : (double)textHeightObj;

                    var textMarginObj = Engine.SkinManager.Dic["_RowCol.Text.Margin"];
                    var textMargin = textMarginObj == null ? new Thickness(1, 1, 1, 1) : (Thickness)textMarginObj;
                    textHeight += textMargin.Bottom + textMargin.Top;
                }
                return textHeight;
            }
        }

        /// <summary>
        /// Left offset of the first cell. With the defaults (SpaceSize 2, margin 2) it is 2 / 2 + 2
        /// = 3, and integer division drops any odd half.
        /// </summary>
        public int StartX
        {
            get
            {
                return SpaceSize / 2 + (int)ItemMargin.Left;
            }
        }

        /// <summary>
        /// Top offset of the first cell, below the text band. With the defaults it is 1 + 22 + 2 =
        /// 25, and TextHeight is truncated to an int.
        /// </summary>
        public int StartY
        {
            get
            {
                return SpaceSize / 2 + (int)TextHeight + (int)ItemMargin.Top;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Points the default style key at this type so the theme's style for RowColImpl applies.
        /// </summary>
        static RowColImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RowColImpl), new FrameworkPropertyMetadata(typeof(RowColImpl)));
        }

        /// <summary>
        /// Engine must be non-null here, since the initial text is read at once from the
        /// "IDS_Cancel" string resource.
        /// </summary>
        public RowColImpl(Engine engine, RowCol owner)
        {
            this.Engine = engine;
            this.owner = owner;

            this.RowColText = this.Engine.StringManager.GetString("IDS_Cancel", false);
        }

        #endregion

        #region Public Method

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion

        #region Privates Dispose

        private bool disposed = false;
        /// <summary>
        /// Runs once. It drops the references and cached values, so the getters that read Engine
        /// cannot be used afterwards. Setting RowColText to null triggers OnTextChanged, which
        /// returns early for empty text.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.Engine = null;

                this.owner = null;

                this.itemBorderPen = null;
                this.selectedItemBorderPen = null;
                this.selectedItemBrush = null;

                this.RowColText = null;
                this.minColCount = null;
                this.minRowCount = null;
                this.colCount = null;
                this.rowCount = null;
                this.maxColCount = null;
                this.maxRowCount = null;

                this.automationPeer = null;
            }

            this.disposed = true;
        }

        #endregion

        #region IEventLocker 

        /// <summary>
        /// Stored flag only; RowColImpl itself never reads it.
        /// </summary>
        public bool IsEventLock
        {
            get;
            set;
        }

        #endregion 

        /// <summary>
        /// Starts at MeasureMode.All and is only stored and returned here.
        /// </summary>
        MeasureMode measureMode = MeasureMode.All;
        public MeasureMode MeasureMode
        {
            get { return measureMode; }
            set { measureMode = value; }
        }

        public bool IsSupportDefaultWidth
        {
            get { return true; }
        }

        public bool IsResizeable
        {
            get { return true; }
        }

        #region FrameworkElement Override

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        /// <summary>
        /// The constraint is ignored, so the size depends only on the counts and the skin. With the
        /// defaults and a 1x1 grid, width = 16 + 2 + 2*2 = 22 and height = 16 + 2 + 22 + 2*2 = 44.
        /// Width doubles the left margin and height doubles the bottom margin.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);

            var width = ItemSize * ColCount + SpaceSize * ColCount + ItemMargin.Left * 2;
            var height = ItemSize * RowCount + SpaceSize * RowCount + TextHeight + ItemMargin.Bottom * 2;

            return new Size(width, height);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Aliased edges keep the one-pixel cell borders from being anti-aliased into blurred
            // two-pixel lines.
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);

            // A transparent fill over the owner's whole area makes the gaps between cells
            // hit-testable, so mouse input there still reaches this control.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, owner.ActualWidth, owner.ActualHeight));

            // Draws every cell of this control's grid and selects those inside the owner's counts.
            // For example, a 5x5 grid with an owner of 2 rows and 3 columns fills 6 cells.
            for (int row = 0; row < this.RowCount; row++)
            {
                for (int col = 0; col < this.ColCount; col++)
                {
                    DrawItem(drawingContext, owner.GetItemRect(row, col), ItemBorderPen, SelectedItemBorderPen, SelectedItemBrush,
                        (row < owner.RowCount && col < owner.ColCount));
                }
            }
        }

        /// <summary>
        /// The peer is created once and reused, so every call returns the same instance.
        /// </summary>
        private RowColImplAutomationPeer automationPeer;
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (null == automationPeer)
            {
                automationPeer = new RowColImplAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// Selected cells get the fill and the selected pen; other cells get no fill (so they are
        /// transparent inside) and the normal pen.
        /// </summary>
        private void DrawItem(DrawingContext drawingContext, Rect itemRect, Pen itemBorderPen, Pen selectedItemBorderPen, Brush selectedItemBrush, bool isSelected)
        {
            drawingContext.DrawRectangle(
                isSelected ? selectedItemBrush : null,
                isSelected ? selectedItemBorderPen : itemBorderPen,
                itemRect);
        }

        /// <summary>
        /// Does nothing for empty text. Otherwise it creates the peer and raises
        /// AutomationFocusChanged only when some automation client is listening for that event, so
        /// clients can read the new name.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RowColImpl rowColListBox = d as RowColImpl;
            if (null == rowColListBox)
                return;

            if (string.IsNullOrEmpty(rowColListBox.RowColText))
                return;
            if (AutomationPeer.ListenerExists(AutomationEvents.AutomationFocusChanged))
            {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(rowColListBox);
                if (null != peer)
                {
                    peer.RaiseAutomationEvent(AutomationEvents.AutomationFocusChanged);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds the highlight text, fonts, margin, three expressions with two delimiters, and a
    /// description as dependency properties, for use in its style template.
    /// </summary>
    sealed class HighlightItemImpl : ContentControl, IEventLocker, IDisposable
    {
        public static readonly DependencyProperty HighlightSizeProperty =
            DependencyProperty.Register("HighlightSize", typeof(double), typeof(HighlightItemImpl), new PropertyMetadata(0d));

        public static readonly DependencyProperty HighlightFontFamilyProperty =
            DependencyProperty.Register("HighlightFontFamily", typeof(FontFamily), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty HighlightMarginProperty =
            DependencyProperty.Register("HighlightMargin", typeof(Thickness), typeof(HighlightItemImpl),
            new PropertyMetadata(default(Thickness)));

        public static readonly DependencyProperty HighlightProperty =
            DependencyProperty.Register("Highlight", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty ContentsFontSizeProperty =
            DependencyProperty.Register("ContentsFontSize", typeof(double), typeof(HighlightItemImpl),
            new PropertyMetadata(0d));

        public static readonly DependencyProperty ContentsFontFamilyProperty =
            DependencyProperty.Register("ContentsFontFamily", typeof(FontFamily), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty Expression1Property =
            DependencyProperty.Register("Expression1", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty Delimiter1Property =
            DependencyProperty.Register("Delimiter1", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty Expression2Property =
            DependencyProperty.Register("Expression2", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty Delimiter2Property =
            DependencyProperty.Register("Delimiter2", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty Expression3Property =
            DependencyProperty.Register("Expression3", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(HighlightItemImpl),
            new PropertyMetadata(null));

        public static readonly DependencyProperty EnableWrapDescriptionProperty =
            DependencyProperty.Register("EnableWrapDescription", typeof(bool), typeof(HighlightItemImpl),
            new PropertyMetadata(false));

        public double HighlightSize
        {
            get { return (double)GetValue(HighlightSizeProperty); }
            set { SetValue(HighlightSizeProperty, value); }
        }

        public FontFamily HighlightFontFamily
        {
            get { return (FontFamily)GetValue(HighlightFontFamilyProperty); }
            set { SetValue(HighlightFontFamilyProperty, value); }
        }

        public Thickness HighlightMargin
        {
            get { return (Thickness)GetValue(HighlightMarginProperty); }
            set { SetValue(HighlightMarginProperty, value); }
        }

        public string Highlight
        {
            get { return (string)GetValue(HighlightProperty); }
            set { SetValue(HighlightProperty, value); }
        }

        public double ContentsFontSize
        {
            get { return (double)GetValue(ContentsFontSizeProperty); }
            set { SetValue(ContentsFontSizeProperty, value); }
        }

        public FontFamily ContentsFontFamily
        {
            get { return (FontFamily)GetValue(ContentsFontFamilyProperty); }
            set { SetValue(ContentsFontFamilyProperty, value); }
        }

        public string Expression1
        {
            get { return (string)GetValue(Expression1Property); }
            set { SetValue(Expression1Property, value); }
        }

        public string Delimiter1
        {
            get { return (string)GetValue(Delimiter1Property); }
            set { SetValue(Delimiter1Property, value); }
        }

        public string Expression2
        {
            get { return (string)GetValue(Expression2Property); }
            set { SetValue(Expression2Property, value); }
        }

        public string Delimiter2
        {
            get { return (string)GetValue(Delimiter2Property); }
            set { SetValue(Delimiter2Property, value); }
        }

        public string Expression3
        {
            get { return (string)GetValue(Expression3Property); }
            set { SetValue(Expression3Property, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public bool EnableWrapDescription
        {
            get { return (bool)GetValue(EnableWrapDescriptionProperty); }
            set { SetValue(EnableWrapDescriptionProperty, value); }
        }

        static HighlightItemImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HighlightItemImpl), new FrameworkPropertyMetadata(typeof(HighlightItemImpl)));
        }

        /// <summary>
        /// Not focusable, so keyboard focus skips the item.
        /// </summary>
        public HighlightItemImpl()
        {
            this.Focusable = false;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// Runs once and nulls the string properties; fonts, sizes and the margin are left as they
        /// are.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.Highlight = null;
                this.Expression1 = null;
                this.Delimiter1 = null;
                this.Expression2 = null;
                this.Delimiter2 = null;
                this.Expression3 = null;
                this.Description = null;
            }

            this.disposed = true;
        }

        #region IEventLocker 

        public bool IsEventLock
        {
            get;
            set;
        }

        #endregion 
    }

    /// <summary>
    /// Toolbar that sets how many levels of TreeView are expanded. TreeView must be assigned before
    /// the template is applied, because OnApplyTemplate counts the depth from it.
    /// </summary>
    public sealed class TreeAgentImpl : ContentControl, IDisposable, IEventLocker
    {
        private ToggleButton partExpander;

        private StackPanel partPanel;

        private ImageImpl partImage;

        /// <summary>
        /// The tree being measured and expanded; it is never created or checked for null here.
        /// </summary>
        private TreeViewImpl treeView;

        private Style style;

        public static readonly DependencyProperty TreeViewDepthProperty =
            DependencyProperty.Register("TreeViewDepth", typeof(int), typeof(TreeAgentImpl), new PropertyMetadata(0));

        public TreeViewImpl TreeView
        {
            get
            {
                return treeView;
            }
            set
            {
                treeView = value;
            }
        }

        /// <summary>
        /// Only this CLR setter updates Visibility. A depth below 2 collapses the toolbar, since
        /// DrawNumberButton would create no buttons for it. A binding or a direct SetValue on the
        /// property skips this check.
        /// </summary>
        public int TreeViewDepth
        {
            get
            {
                return (int)GetValue(TreeViewDepthProperty);
            }
            set
            {
                SetValue(TreeViewDepthProperty, value);
                if (value < 2)
                    Visibility = Visibility.Collapsed;
                else
                    Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Stays -1 until TreeViewExpand stores the last requested level.
        /// </summary>
        private int selectedIndex = -1;
        public int SelectedIndex
        {
            get { return selectedIndex; }
        }

        public event EventHandler Commanding;

        static TreeAgentImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeAgentImpl), new FrameworkPropertyMetadata(typeof(TreeAgentImpl)));
        }

        /// <summary>
        /// Each instance loads TreeAgent.xaml and takes "NumberToggleStyle" for the numbered
        /// buttons; the style is null if that key is not a Style.
        /// </summary>
        public TreeAgentImpl()
        {
            ResourceDictionary dic = new ResourceDictionary();
            dic.Source = new Uri("/Talretec.Foundation.UI;component/Themes/TreeAgent.xaml", UriKind.RelativeOrAbsolute);
            style = dic["NumberToggleStyle"] as Style;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;
        /// <summary>
        /// Runs once: it detaches the handlers, disposes the image part, and drops the remaining
        /// references.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                partExpander = null;
                partPanel = null;
                if (partImage != null)
                {
                    partImage.Dispose();
                    partImage = null;
                }
                treeView = null;
                style = null;
            }

            disposed = true;
        }

        /// <summary>
        /// Detaches from the template parts and from every numbered button, so the removed elements
        /// no longer call back into this control.
        /// </summary>
        private void UnregisterEvent()
        {
            if (partExpander != null)
            {
                partExpander.Click -= partExpander_Click;
            }
            if (partImage != null)
            {
                partImage.MouseDown -= partImage_MouseDown;
            }

            ResetPartPanelEvent();

            Commanding.Dispose();
        }

        /// <summary>
        /// Casts every child of partPanel to ToggleButton, so the panel may hold only the buttons
        /// made by DrawNumberButton.
        /// </summary>
        private void ResetPartPanelEvent()
        {
            if (partPanel != null)
            {
                foreach (var item in partPanel.Children)
                {
                    ((ToggleButton)item).Click -= button_Clicked;
                }
            }
        }

        #region IEventLocker 

        public bool IsEventLock
        {
            get;
            set;
        }

        #endregion 

        /// <summary>
        /// The template must provide PART_Expander, PART_Panel and PART_Image of the expected
        /// types. The expander starts checked. Old button handlers are removed before the panel is
        /// cleared, then the depth is recounted and the buttons rebuilt.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            partExpander = GetTemplateChild("PART_Expander") as ToggleButton;
            partExpander.Click += new RoutedEventHandler(partExpander_Click);
            partExpander.IsChecked = true;

            partPanel = GetTemplateChild("PART_Panel") as StackPanel;

            partImage = GetTemplateChild("PART_Image") as ImageImpl;
            partImage.MouseDown += new MouseButtonEventHandler(partImage_MouseDown);

            ResetPartPanelEvent();
            partPanel.Children.Clear();
            TreeViewDepth = CountDepth(0, treeView);
            DrawNumberButton();
        }

        /// <summary>
        /// Checked expands to level 7 and unchecked collapses to level 0. For example, level 0
        /// collapses every item, because level &lt; 0 is never true in TreeViewExpand.
        /// </summary>
        private void partExpander_Click(object sender, RoutedEventArgs e)
        {
            if (partExpander.IsChecked == true)
                SetSelectedIndex(7);
            else if (partExpander.IsChecked == false)
                SetSelectedIndex(0);
        }

        private void partImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OnCommanding(e);
        }

        /// <summary>
        /// The button's content is the int stored by DrawNumberButton, unboxed here as the level to
        /// expand to.
        /// </summary>
        private void button_Clicked(object sender, RoutedEventArgs e)
        {
            ToggleButton button = sender as ToggleButton;
            if (button == null)
                return;

            SetSelectedIndex((int)button.Content);
        }

        /// <summary>
        /// Suppressed while IsEventLock is set. The mouse event is marked handled only when someone
        /// subscribes to Commanding, and the mouse arguments are passed on as the event data.
        /// </summary>
        private void OnCommanding(RoutedEventArgs e)
        {
            if (!this.IsEventLock)
            {
                EventHandler handler = Commanding;
                if (handler != null)
                {
                    e.Handled = true;
                    handler(this, e);
                }
            }
        }

        /// <summary>
        /// Builds buttons numbered 1 to TreeViewDepth - 1; for example, a depth of 4 gives buttons
        /// 1, 2 and 3. Old handlers are removed first so the discarded buttons hold no references
        /// to this control.
        /// </summary>
        public void DrawNumberButton()
        {
            if (partPanel == null)
                return;

            ResetPartPanelEvent();
            partPanel.Children.Clear();
            for (int i = 1; i < TreeViewDepth; i++)
            {
                ToggleButton button = new ToggleButton();
                button.Style = style;
                button.Content = i;
                partPanel.Children.Add(button);
                button.Click += new RoutedEventHandler(button_Clicked);
            }
        }

        /// <summary>
        /// Walks the whole tree recursively, expanding items whose level is below expandLevel and
        /// collapsing the rest. With expandLevel 2, the root's children (level 0) and grandchildren
        /// (level 1) open and deeper items close. Every child must be a TreeViewItemImpl, and
        /// selectedIndex is set on every recursive call.
        /// </summary>
        public void TreeViewExpand(int level, int expandLevel, ItemsControl treeViewItem)
        {
            selectedIndex = expandLevel;
            if (treeViewItem.Items != null && 0 < treeViewItem.Items.Count)
            {
                foreach (ItemsControl item in treeViewItem.Items)
                {
                    if (level < expandLevel)
                        (item as TreeViewItemImpl).IsExpanded = true;
                    else
                        (item as TreeViewItemImpl).IsExpanded = false;

                    TreeViewExpand(level + 1, expandLevel, item);
                }
            }
        }

        /// <summary>
        /// Returns the level of the deepest item reached through Items, where an item with no
        /// children returns its own level. For example, a root whose children each have leaf
        /// children gives 2, and a root with no items gives 0.
        /// </summary>
        public int CountDepth(int level, ItemsControl treeViewItem)
        {
            int maxLevel = 0;
            if (treeViewItem.Items != null && 0 < treeViewItem.Items.Count)
            {
                foreach (ItemsControl item in treeViewItem.Items)
                {
                    int currentLevel = CountDepth(level + 1, item);
                    if (maxLevel < currentLevel)
                        maxLevel = currentLevel;
                }
                return maxLevel;
            }
            return level;
        }

        /// <summary>
        /// External entry point: -1 is ignored, and 7 and 0 set the expander to match before the
        /// tree is expanded.
        /// </summary>
        public void SetSelectButton(int index)
        {
            if (index == -1)
                return;

            if (index == 7)
                partExpander.IsChecked = true;
            else if (index == 0)
                partExpander.IsChecked = false;

            SetSelectedIndex(index);
        }

        /// <summary>
        /// Checks the button whose number equals index and unchecks the others. Any match also
        /// checks the expander. An index without a button, such as 7 or 0, leaves every button
        /// unchecked. The tree is then expanded to that level.
        /// </summary>
        private void SetSelectedIndex(int index)
        {
            foreach (ToggleButton button in partPanel.Children)
            {
                if (index.ToString().Equals(button.Content.ToString()))
                {
                    button.IsChecked = true;
                    partExpander.IsChecked = true;
                }
                else
                {
                    button.IsChecked = false;
                }
            }
            TreeViewExpand(0, index, treeView);
        }
    }
    
    /// <summary>
    /// Reports the fixed class name "UndoRedoImpl" and name "UndoRedo", and exposes the owner's
    /// Scroll element as its only automation child.
    /// </summary>
    public class UndoRedoImplAutomationPeer : GuidFrameworkElementAutomationPeer
    {
        public UndoRedoImplAutomationPeer(UndoRedoImpl owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "UndoRedoImpl";
        }

        protected override string GetNameCore()
        {
            return "UndoRedo";
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            UndoRedoImpl undoRedoImpl = Owner as UndoRedoImpl;
            if (null == undoRedoImpl || null == undoRedoImpl.Scroll || null == undoRedoImpl.Scroll)
            {
                return null;
            }

            // Stays null when Scroll has no automation peer, which reports no children.
            List<AutomationPeer> children = null;
            AutomationPeer scrollPeer = UIElementAutomationPeer.CreatePeerForElement(undoRedoImpl.Scroll);
            if (null != scrollPeer)
            {
                if (null == children)
                {
                    children = new List<AutomationPeer>();
                }
                children.Add(scrollPeer);
            }
            return children;
        }
    }
}
