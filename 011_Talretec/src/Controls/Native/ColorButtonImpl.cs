/*
 * Shows a color swatch on a button in one of two ways. When IsColorFill is set, OnApplyTemplate
 * inserts a star column into the template's content grid, hides the caption, and stacks three
 * things in that cell: a caption text block, a bordered color fill, and, for the Zone container, a
 * highlight border. Otherwise the button registers itself as the painter of its image part, and
 * Paint draws a colored strip along the image's bottom edge. Changes to ColorInfo and IsDontCare
 * flow through ResetColorInfo, which updates the fill, border and text, or repaints the image. The
 * file also holds the automation peer for ColorPickerButtonImpl.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using Talretec.Controls.Widgets;
using Border = System.Windows.Controls.Border;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ColorButtonImpl.
    /// The implementation of Color button.
    /// </summary>
    [TemplatePart(Name = "PART_ContentGrid", Type = typeof(Grid))]
    public sealed class ColorButtonImpl
        : ButtonImpl, ImageImpl.IPainter
    {
        /// <summary>
        /// Indicates whether the color is filled into the label area.
        /// </summary>
        public bool IsColorFill { get; set; }

        /// <summary>
        /// Indicates whether the color is in the "don't care" state.
        /// </summary>
        private bool isDontCare;
        /// <summary>
        /// A new value is stored only when it differs from the old one. The display is refreshed
        /// here only while ColorInfo is null; with a ColorInfo set, the new state appears at the
        /// next ResetColorInfo call, which comes from a ColorInfo change or a template apply.
        /// </summary>
        public bool IsDontCare
        {
            get
            {
                return isDontCare;
            }
            set
            {
                if (isDontCare != value)
                {
                    isDontCare = value;

                    if (ColorInfo == null)
                    {
                        ResetColorInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates the value of the ColorInfo property that uses dependent properties as a backing store.
        /// </summary>
        public ColorInfo ColorInfo
        {
            get { return (ColorInfo)GetValue(ColorInfoProperty); }
            set { SetValue(ColorInfoProperty, value); }
        }
        /// <summary>
        /// Registered with a null default and OnColorInfoChanged, so every assignment that changes
        /// the value, including the one in the constructor, refreshes the visuals and raises
        /// ColorChanged.
        /// </summary>
        private static readonly DependencyProperty ColorInfoProperty =
            DependencyProperty.Register("ColorInfo", typeof(ColorInfo)
                                       , typeof(ColorButtonImpl)
                                       , new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnColorInfoChanged)));

        /// <summary>
        /// Cached after the first read from the skin dictionary, with 0 meaning "not loaded yet". A
        /// skin value of 0 would therefore be looked up again on every access.
        /// </summary>
        private double colorHeight;
        private double ColorHeight
        {
            get
            {
                if (colorHeight == 0)
                {
                    colorHeight = (double)this.Engine.SkinManager.Dic["_ColorButton.Color.Height"];
                }
                return colorHeight;
            }
        }

        /// <summary>
        /// Loaded lazily from the skin dictionary on first use, with null meaning "not loaded yet".
        /// </summary>
        private Pen borderPen;
        private Pen BorderPen
        {
            get
            {
                if (borderPen == null)
                {
                    borderPen = (Pen)this.Engine.SkinManager.Dic["_ColorButton.Color.Border"];
                }
                return borderPen;
            }
        }

        private Border colorFillBorder;
        private TextBlock colorFillTextBlock;
        private Grid partContentGrid;

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="engine">호환성 라이브러리 엔진.</param>
        public ColorButtonImpl(Engine engine)
        {
            this.Engine = engine;
            IsColorFill = false;
            // Replacing the null default runs OnColorInfoChanged at once. IsColorFill is still
            // false at this point, so that call only invalidates PartImage if it exists.
            ColorInfo = new ColorInfo(Colors.Transparent);
        }

        /// <summary>
        /// 리소스 해제.
        /// </summary>
        /// <param name="disposing">Managed 리소스 해제 여부.</param>
        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls no-ops. On the managed path it disposes
        /// ColorChanged and ColorInfo, then drops the engine, the brushes, the created elements and
        /// the cached peer. The Caption binding is cleared before the text block is released. The
        /// base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                if (ColorInfo != null)
                {
                    ColorInfo.Dispose();
                    ColorInfo = null;
                }

                this.Engine = null;
                borderPen = null;
                colorFillBorder = null;

                if (colorFillTextBlock != null)
                {
                    BindingOperations.ClearAllBindings(colorFillTextBlock);
                    colorFillTextBlock = null;
                }

                partContentGrid = null;
                automationPeer = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// ColorButton에 등록된 이벤트를 해제한다.
        /// </summary>
        private void UnregisterEvent()
        {
            ColorChanged.Dispose();
        }

        /// <summary>
        /// ImageImpl.IPainter.Paint 구현 메서드.
        /// </summary>
        void ImageImpl.IPainter.Paint(DrawingContext drawingContext)
        {
            // Runs whenever PartImage renders, and PartImage is invalidated by ResetColorInfo. It
            // does nothing until the image part exists.
            DrawingGroup backingStore = new DrawingGroup();
            double colorPickerHeight = ColorHeight;

            if (PartImage == null)
            {
                return;
            }

            backingStore.Transform = Transform.Identity;

            // Color Region를 그린다.
            Rect colorRect = new Rect(0
                                    , PartImage.ActualHeight - colorPickerHeight
                                    , Math.Max(PartImage.ActualWidth, PartImage.MinWidth)
                                    , colorPickerHeight);
            // A solid brush is used only when Argb holds a Color; a null ColorInfo or any other
            // Argb value gives a transparent fill with the skin border. For example, with an image
            // 20 high and a color height of 4, the rectangle starts at y = 16 and spans the larger
            // of ActualWidth and MinWidth.
            backingStore.Children.Add(new GeometryDrawing(ColorInfo != null && ColorInfo.Argb is Color
                                                          ? (Brush)new SolidColorBrush((Color)ColorInfo.Argb)
                                                          : (Brush)Brushes.Transparent
                                                        , BorderPen
                                                        , new RectangleGeometry(colorRect)));
            drawingContext.DrawDrawing(backingStore);
            RenderOptions.SetEdgeMode(backingStore, EdgeMode.Aliased);
        }

        private AutomationPeer automationPeer;
        /// <summary>
        /// One peer is created per control and reused on later calls.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new ColorButtonImplAutomationPeer(this);
            }
            return automationPeer;
        }

        /// <summary>
        /// 템플릿이 적용된 후 호출된다.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // May be null if the template lacks the part. In that case the color-fill layout is
            // skipped, and the image painter is used if an image part exists.
            partContentGrid = this.GetTemplateChild("PART_ContentGrid") as Grid;

            if (IsColorFill && partContentGrid != null)
            {   // 2. RibbonPalette에 들어서는 ColorButton인 경우 label 색상칠 하고 text는 미출력
                ColumnDefinition colorFillColumnDef = new ColumnDefinition();
                colorFillColumnDef.Width = new GridLength(1, GridUnitType.Star);
                // Inserting at index 0 shifts every template column right by one, so index 2 below
                // refers to the template's second column, which is switched to Auto width.
                partContentGrid.ColumnDefinitions.Insert(0, colorFillColumnDef);
                partContentGrid.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Auto);

                if (PartCaption != null)
                {
                    PartCaption.Visibility = Visibility.Collapsed;
                }

                colorFillBorder = new Border();
                // Starts with the current color so the fill is right before ResetColorInfo runs at
                // the end of OnApplyTemplate.
                colorFillBorder.Background = ColorInfo != null && ColorInfo.Argb is Color
                                            ? (Brush)new SolidColorBrush((Color)ColorInfo.Argb)
                                            : (Brush)Brushes.Transparent;
                colorFillBorder.BorderBrush = (Brush)this.Engine.SkinManager.Dic["Control.Border.Default"];
                colorFillBorder.BorderThickness = new Thickness(1);
                
                colorFillTextBlock = new TextBlock();
                Binding binding = new Binding();
                binding.Source = this;
                binding.Path = new PropertyPath("Caption");
                binding.Mode = BindingMode.OneWay;
                // A one-way binding makes the text follow this control's Caption. The block starts
                // collapsed, and ResetColorInfo alone decides when it shows.
                colorFillTextBlock.SetBinding(TextBlock.TextProperty, binding);
                colorFillTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
                colorFillTextBlock.VerticalAlignment = VerticalAlignment.Center;
                colorFillTextBlock.Visibility = Visibility.Collapsed;

                // The font size is applied only when the skin defines one, otherwise the default
                // is kept.
                if (this.Engine.SkinManager.Dic["_ColorButton.Font.Size"] != null)
                {
                    colorFillTextBlock.FontSize = (double)this.Engine.SkinManager.Dic["_ColorButton.Font.Size"];
                }

                // Palette buttons get a fixed square fill from the skin and switch to the Zone
                // container, which enables the highlight border below. Other styles get a 1-pixel
                // inset and the skin's minimum control width.
                if (ButtonStyle == ButtonStyle.Palette)
                {
                    UseLayoutRounding = true;
                    ContainerType = ContainerType.Zone;
                    colorFillBorder.Width = (double)this.Engine.SkinManager.Dic["_ColorButton.ColorFill.Size"];
                    colorFillBorder.Height = (double)this.Engine.SkinManager.Dic["_ColorButton.ColorFill.Size"];
                    Margin = new Thickness(6, 2, 6, 2);
                }
                else
                {
                    colorFillBorder.Margin = new Thickness(1);
                    MinWidth = (double)this.Engine.SkinManager.Dic["Control.MinWidth"];
                }

                // color & border & textArea 순서 중요.
                partContentGrid.Children.Add(colorFillTextBlock);
                // None of these children set a grid column, so all share the inserted star column.
                // Later children render above earlier ones, so an opaque fill covers the caption
                // text, and the text shows only while the fill background is null or transparent.
                partContentGrid.Children.Add(colorFillBorder);

                // In this method, ContainerType becomes Zone only through the Palette branch
                // above, unless it was already Zone before the template was applied.
                if (ContainerType == ContainerType.Zone)
                {
                    // Mouse Over, Selected 시 테두리 처리.
                    var borderSelected = new Border()
                    {
                        BorderThickness = new Thickness(1),
                    };
                    // One setter is shared by both triggers, so the border takes the selected
                    // brush whenever the nearest ColorButtonImpl ancestor is hovered or checked,
                    // and reverts when neither is true.
                    var selectedSetter = new Setter()
                    {
                        Property = Border.BorderBrushProperty,
                        Value = (Brush)this.Engine.SkinManager.Dic["_ColorButton.Inner.Border.Selected"]
                    };
                    Binding mouseOverBinding = new Binding()
                    {
                        Path = new PropertyPath("IsMouseOver"),
                        RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.FindAncestor, typeof(ColorButtonImpl), 1)
                    };
                    
                    Binding isCheckedBinding = new Binding()
                    {
                        Path = new PropertyPath("IsChecked"),
                        RelativeSource = new System.Windows.Data.RelativeSource(System.Windows.Data.RelativeSourceMode.FindAncestor, typeof(ColorButtonImpl), 1)
                    };
                    var mouseOverTrigger = new DataTrigger
                    {
                        Binding = mouseOverBinding,
                        Value = true
                    };
                    mouseOverTrigger.Setters.Add(selectedSetter);

                    var isCheckedTrigger = new DataTrigger
                    {
                        Binding = isCheckedBinding,
                        Value = true
                    };
                    isCheckedTrigger.Setters.Add(selectedSetter);

                    Style style = new Style(); 
                    style.Triggers.Add(mouseOverTrigger);
                    style.Triggers.Add(isCheckedTrigger);
                    borderSelected.Style = style;

                    // Added last, so the highlight border draws above both the fill and the text.
                    partContentGrid.Children.Add(borderSelected);
                }
            }
            else if (PartImage != null)
            {
                // 1. RibbonGallery Tool item(Groupable Palette)에 들어서는 ColorButton인 경우
                // 2. RibbonMenu Item에 들어서는 ColorButton인 경우 Width 조절 편의를 위해 ColorBox는 색상 표시를 위해 Paint 호출.
                PartImage.Painter = this;
            }

            // Brings the elements created above, or the image painter, in line with the current
            // ColorInfo and IsDontCare.
            ResetColorInfo();
        }

        /// <summary>
        /// ColorChanged event.
        /// </summary>
        public event DependencyPropertyChangedEventHandler ColorChanged;
        /// <summary>
        /// The visuals are refreshed before ColorChanged is raised, so handlers see the updated
        /// swatch. The handler receives the original property-change arguments with the old and new
        /// ColorInfo.
        /// </summary>
        private static void OnColorInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var impl = d as ColorButtonImpl;
            impl.ResetColorInfo();

            if (impl.ColorChanged != null)
            {
                impl.ColorChanged(impl, e);
            }
        }

        /// <summary>
        /// Reset Color Information
        /// </summary>
        private void ResetColorInfo()
        {
            // Color-fill mode works only with the elements built in OnApplyTemplate. Before the
            // template is applied both are null and nothing changes.
            if (IsColorFill)
            {
                // 2. RibbonPalette에 들어서는 ColorButton인 경우 label 색상칠 하고 text는 미출력
                if (colorFillBorder != null)
                {
                    if (ColorInfo == null)
                    {
                        colorFillBorder.Background = null;
                    }
                    else
                    {
                        // As in Paint, a ColorInfo whose Argb is not a Color gives a transparent
                        // background.
                        colorFillBorder.Background = ColorInfo.Argb is Color
                                                    ? (Brush)new SolidColorBrush((Color)ColorInfo.Argb)
                                                    : (Brush)Brushes.Transparent;
                    }

                    // In the "don't care" state the fill loses its border, and below the caption
                    // text is hidden as well.
                    if (IsDontCare == true)
                    {
                        colorFillBorder.BorderBrush = Brushes.Transparent;
                    }
                    else
                    {
                        colorFillBorder.BorderBrush = (Brush)this.Engine.SkinManager.Dic["Control.Border.Default"];   
                    }
                }

                // 글자를 보여주는 경우 : . . 
                if (colorFillTextBlock != null)
                {
                    if (IsDontCare == true)
                    {
                        colorFillTextBlock.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // The caption shows only when there is no color, meaning ColorInfo is null
                        // or its Argb is null, and CaptionVisibility is unset or Visible. For
                        // example, a null Argb with CaptionVisibility Collapsed keeps the text
                        // hidden.
                        if ((ColorInfo == null
                          || (ColorInfo != null && ColorInfo.Argb == null))
                         && (CaptionVisibility.HasValue == false
                          || (CaptionVisibility.HasValue == true && CaptionVisibility.Value == Visibility.Visible)))
                        {
                            colorFillTextBlock.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            colorFillTextBlock.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            else
            {   // 1. RibbonGallery Tool item(Groupable Palette)에 들어서는 ColorButton인 경우
                // Image mode has no elements to update; invalidating the image makes Paint run
                // again with the current ColorInfo.
                if (PartImage != null)
                {
                    PartImage.InvalidateVisual();
                }
            }
        }
    }

    /// <summary>
    /// ColorPickerButtonImpl의 Automation 객체
    /// </summary>
    public sealed class ColorPickerButtonImplAutomationPeer : FrameworkElementAutomationPeer, System.Windows.Automation.Provider.IInvokeProvider
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="owner"></param>
        public ColorPickerButtonImplAutomationPeer(ColorPickerButtonImpl owner)
            : base(owner)
        { }
        protected override string GetClassNameCore()
        {
            // A fixed class name, independent of the owner's state.
            return "ColorPickerButtonImpl";
        }
        /// <summary>
        /// The name is the owner's tooltip only when that tooltip is a non-empty string. A ToolTip
        /// object, any other type, or no tooltip gives an empty name.
        /// </summary>
        protected override string GetNameCore()
        {
            var o = Owner as ColorPickerButtonImpl;
            if (o == null || o.ToolTip == null || (o.ToolTip != null && o.ToolTip is string == false))
            {
                return string.Empty;
            }
            else
            {
                var toolTip = o.ToolTip as string;
                if (string.IsNullOrEmpty(toolTip))
                {
                    return string.Empty;
                }
                else
                {
                    return toolTip;    
                }
            }
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }
        /// <summary>
        /// Returning null reports the button as a leaf with no automation children.
        /// </summary>
        protected override System.Collections.Generic.List<AutomationPeer> GetChildrenCore()
        {
            return null;
        }
        /// <summary>
        /// The invoke pattern is advertised, but invoking through automation performs no action.
        /// </summary>
        void System.Windows.Automation.Provider.IInvokeProvider.Invoke()
        { }
    }
}
