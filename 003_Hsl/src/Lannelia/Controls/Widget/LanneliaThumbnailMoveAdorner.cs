/*
 * Draws drag feedback over an adorned element: either a caption text block, or an image shown as a
 * stack of up to three outlined copies plus a count badge when more than one item is dragged.
 * Position is the origin rectangle's location plus an offset, applied through GetDesiredTransform.
 * Setting OffsetLeft or OffsetTop asks the adorner layer to update. The children live in
 * m_VisualChilds, which VisualChildrenCount and GetVisualChild expose to WPF; MeasureOverride
 * sizes by the first child and ArrangeOverride shifts each copy diagonally.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Lannelia.Controls.Widget
{
    public class LanneliaThumbnailMoveAdorner : Adorner
    {
        #region 私有变量
        /// <summary>
        /// Diagonal step in pixels between stacked copies in ArrangeOverride.
        /// </summary>
        private readonly int m_Margin = 3;
        /// <summary>
        /// Height of the count badge; half of it is reserved above the stacked copies.
        /// </summary>
        private readonly int m_PageNumberHeight = 16;        
        /// <summary>
        /// Children in drawing order: back copies first, then the front copy, then the badge, which
        /// therefore draws on top.
        /// </summary>
        private List<Visual> m_VisualChilds;
        private Point m_OriginLocation;
        private Point m_Offset;
        private int m_ItemCount;
        private System.Windows.Controls.Image m_Image;
        private Size m_BorderSize;
        #endregion

        #region 构造函数
        /// <param name="uiElement">Adorned的文档页面</param>
        /// <param name="caption">标题</param>
        /// <param name="originRect">起始位置</param>
        public LanneliaThumbnailMoveAdorner(UIElement uiElement, string caption, Rect originRect)
            : base(uiElement)
        {
            this.m_VisualChilds = new List<Visual>();
            // Only the location is kept; the rectangle's size is given to the child elements.
            this.m_OriginLocation = originRect.Location;
            this.m_Offset = new Point(0, 0);

            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Width = originRect.Width;
            textBlock.Height = originRect.Height;
            textBlock.IsHitTestVisible = false;
            textBlock.Background = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Background.Move"];
            textBlock.FontSize = (double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.FontSize"];
            textBlock.Foreground = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["SectionExpander.Text.Check"];
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.TextAlignment = System.Windows.TextAlignment.Left;
            textBlock.Effect = (DropShadowEffect)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Section.Move.Effect"];
            textBlock.Text = caption;
            textBlock.Padding = new Thickness(10, 0, 0, 0);
            m_VisualChilds.Add(textBlock);
        }

        /// <param name="uiElement">Adorned的文档页面</param>
        /// <param name="imagePath">图片路径</param>
        /// <param name="originRect">起始位置</param>
        public LanneliaThumbnailMoveAdorner(UIElement uiElement, string imagePath, Rect originRect, int itemCount)
            : base(uiElement)
        {
            // UriKind.Absolute makes a relative path throw a UriFormatException here.
            Uri ImageUri = new Uri(imagePath, UriKind.Absolute);
            BitmapImage image = new BitmapImage(ImageUri);
            Init(image, originRect, itemCount);
        }

        /// <param name="uiElement">Adorned的文档页面</param>
        /// <param name="bitmap">拖动的后的对象</param>
        /// <param name="originRect">起始位置</param>
        public LanneliaThumbnailMoveAdorner(UIElement uiElement, BitmapSource bitmap, Rect originRect, int itemCount)
            : base(uiElement)
        {
            Init(bitmap, originRect, itemCount);
        }


        /// <summary>
        /// 新建对象后的动画效果
        /// </summary>
        private void LanneliaThumbnailMoveAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            DoubleAnimation fadeIn = new DoubleAnimation();
            fadeIn.From = 0;
            fadeIn.To = 1;
            fadeIn.Duration = new Duration(TimeSpan.FromSeconds(1));

            Storyboard sb = new Storyboard(); //动画根容器
            sb.Children.Add(fadeIn);
            Storyboard.SetTarget(sb, this);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath(LanneliaThumbnailMoveAdorner.OpacityProperty));
            //开始查看动画效果
            sb.Begin(this);
            
        }
        #endregion

        #region 方法

        /// <summary>
        /// Translation is applied after the base transform; e.g. an origin of (100,50) with offsets
        /// (20,-10) moves the adorner by (120,40).
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(m_OriginLocation.X + m_Offset.X, m_OriginLocation.Y + m_Offset.Y));
            return result;
        }

        /// <summary>
        /// Returns the first child's size; in the image case every copy has the origin rectangle's
        /// size, so this matches the front copy, and the badge size is not included.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            foreach (System.Windows.FrameworkElement visual in m_VisualChilds)
            {
                if(visual is System.Windows.Controls.Border)
                {
                    System.Windows.Controls.Border border = visual as System.Windows.Controls.Border;
                    border.Measure(constraint);
                    m_BorderSize = border.DesiredSize;
                }
                else
                {
                    visual.Measure(constraint);
                }
            }
            return ((UIElement)m_VisualChilds[0]).DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Trace for three dragged items: four children (two back copies, front, badge), so
            // childrenCount drops to 3 and then 2 and hasPageNumber is true; the caption case has
            // one child, giving 0 and false.
            int childrenCount = this.VisualChildrenCount - 1;
            bool hasPageNumber = false;
            if(this.VisualChildrenCount > 1)
            {
                childrenCount -= 1;
                hasPageNumber = true;
            }
            // With childrenCount 2 this starts at 6 by 6 and becomes 6 by 14 after the badge's
            // half height of 8.
            Size size = new Size(childrenCount * m_Margin, childrenCount * m_Margin);

            //有页数量
            if(hasPageNumber)
            {
                size.Height += m_PageNumberHeight/2;
            }
            int index = 0;
            foreach (System.Windows.FrameworkElement element in m_VisualChilds)
            {
                if (element is System.Windows.Controls.Border)
                {
                    // The badge sits 6 pixels in at the top edge, above the copies that were
                    // shifted down.
                    element.Arrange(new Rect(6, 0, element.DesiredSize.Width, element.DesiredSize.Height));
                }
                else
                {
                    // Earlier children are shifted further; with childrenCount 2 the back copies
                    // land at 6 and 3 and the front copy at 0, each plus 8 vertically when a badge
                    // exists.
                    Rect rect = new Rect((childrenCount - index) * m_Margin, (childrenCount - index) * m_Margin, element.DesiredSize.Width, element.DesiredSize.Height);
                    if (hasPageNumber)
                    {
                        rect.Y += m_PageNumberHeight/2;
                    }
                    element.Arrange(rect);
                }                
                index++;
            }

            // The extra room for the stack and badge is added to the size the layout offered.
            finalSize.Width += size.Width;
            finalSize.Height += size.Height;
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return m_VisualChilds[index];
        }

        /// <summary>
        /// Back copies number the smaller of itemCount minus one and two, so itemCount 5 gives two
        /// back copies and a badge showing 5; an itemCount of 1 or less gives only the front copy
        /// and no badge.
        /// </summary>
        private void Init(ImageSource bitmapSource, Rect originRect, int itemCount)
        {
            this.m_VisualChilds = new List<Visual>();
            this.m_OriginLocation = originRect.Location;
            this.m_Offset = new Point(0, 0);
            this.m_ItemCount = itemCount;

            this.m_Image = new System.Windows.Controls.Image();
            this.m_Image.Source = bitmapSource;

            // One VisualBrush over the Image fills every copy; the Image itself is never added as
            // a visual child.
            System.Windows.Media.VisualBrush visualBrush = new System.Windows.Media.VisualBrush(m_Image);
            if (itemCount > 1)
            {
                for (int index = 0; index < itemCount-1; index++)
                {
                    if (index >= 2)
                    {
                        break;
                    }
                    System.Windows.Shapes.Rectangle backCopy = new System.Windows.Shapes.Rectangle();
                    backCopy.Fill = visualBrush;
                    backCopy.Stroke = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
                    backCopy.StrokeThickness = 1;
                    backCopy.Width = originRect.Width;
                    backCopy.Height = originRect.Height;
                    backCopy.IsHitTestVisible = false;

                    m_VisualChilds.Add(backCopy);
                }
            }

            System.Windows.Shapes.Rectangle frontCopy = new System.Windows.Shapes.Rectangle();
            frontCopy.Fill = visualBrush;
            frontCopy.Stroke = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
            // The front copy has a stroke twice as thick as the back copies.
            frontCopy.StrokeThickness = 2;
            frontCopy.Width = originRect.Width;
            frontCopy.Height = originRect.Height;
            frontCopy.IsHitTestVisible = false;

            m_VisualChilds.Add(frontCopy);

            //有页数量
            if(itemCount > 1)
            {
                // Adding the badge makes the child count exceed one, which is how ArrangeOverride
                // detects it.
                System.Windows.Controls.Border border = new System.Windows.Controls.Border();
                border.Background = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
                border.Height = m_PageNumberHeight;

                System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Text = itemCount.ToString();
                textBlock.FontSize = 12;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(5, 0, 5, 0);
                textBlock.Background = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
                textBlock.Foreground = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Text.Move"];
                border.Child = textBlock;
                m_VisualChilds.Add(border);
            }            
            // With hit testing off, mouse input passes through the adorner to the elements beneath
            // it while dragging.
            this.IsHitTestVisible = false;

        }

        private void UpdateLocation()
        {
            // Update makes the layer query GetDesiredTransform again; if the adorner has no layer
            // yet, the new offset is only stored and takes effect later.
            AdornerLayer parent = Parent as AdornerLayer;
            if (parent != null)
            {
                parent.Update(this.AdornedElement);
            }
        }
        #endregion

        #region 字段属性
        /// <summary>
        /// Same sum as the translation in GetDesiredTransform, i.e. where the adorner's top-left is
        /// drawn.
        /// </summary>
        public Point CurrentPoint
        {
            get
            {
                return new Point(m_OriginLocation.X + m_Offset.X, m_OriginLocation.Y + m_Offset.Y);
            }
        }
        public double OffsetLeft
        {
            get
            {
                return m_Offset.X;
            }
            set
            {
                m_Offset.X = value;
                UpdateLocation();
            }
        }
        public double OffsetTop
        {
            get
            {
                return m_Offset.Y;
            }
            set
            {
                m_Offset.Y = value;
                UpdateLocation();
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// Must agree with m_VisualChilds, since GetVisualChild indexes that list directly.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return this.m_VisualChilds.Count;
            }
        }
        #endregion
    }
}
