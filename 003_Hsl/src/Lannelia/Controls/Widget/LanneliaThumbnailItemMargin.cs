/*
 * Loads thumbnail layout sizes from the skin dictionary when constructed and keeps the last view
 * size and scroll-bar visibility, so callers can tell whether layout inputs changed.
 * GetItemTotalMarginWidth sums the horizontal margins with a fixed border allowance.
 */
using System.Windows;

namespace Lannelia.Controls.Widget
{
    internal class LanneliaThumbnailItemMargin
    {
        public double NumberWidth { get; private set; }
        public Thickness ListItemMargin;
        public Thickness ListBoxItemMargin;
        protected Thickness InfoPaneMargin;
        protected Thickness NumberGridMargin;

        public double ThumbnailViewWidth { get; set; }
        public double ThumbnailViewHeight { get; set; }

        public System.Windows.Visibility HorizontalScrollBarVisibility { get; set; }
        public System.Windows.Visibility VerticalScrollBarVisibility { get; set; }

        public Thickness SectionContentPadding { get; private set; }

        public LanneliaThumbnailItemMargin()
        {
            // Each lookup casts the skin entry directly, so a missing key or a value of another
            // type throws during construction.
            this.NumberWidth = (double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"];
            this.ListItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.ListItem.Margin"];
            this.ListBoxItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.ListBoxItem.Margin"];
            this.InfoPaneMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.InfoPane.Margin"];
            this.NumberGridMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.NumberGrid.Margin"];
            this.SectionContentPadding = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["SectionExpander.Content.Padding"];            
        }

        /// <summary>
        /// All four values must match exactly; this method only compares and never stores the new
        /// values, so callers update the properties themselves.
        /// </summary>
        public bool IsSame(double width, double height, System.Windows.Visibility horizontalVisibility, System.Windows.Visibility verticalVisibility)
        {
            if(ThumbnailViewWidth == width
                && ThumbnailViewHeight == height
                && HorizontalScrollBarVisibility == horizontalVisibility
                && VerticalScrollBarVisibility == verticalVisibility)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public double GetItemTotalMarginWidth()
        {
            // Only horizontal sides count, and NumberGridMargin and NumberWidth are left out; e.g.
            // three margins of 2 left and 2 right give 12, plus the border allowance of 4, for 16.
            return ListItemMargin.Left + ListItemMargin.Right + ListBoxItemMargin.Left + ListBoxItemMargin.Right + InfoPaneMargin.Left + InfoPaneMargin.Right + BorderWidth;
        }

        public void SetNumberWidth(double width)
        {
            this.NumberWidth = width;
        }

        /// <summary>
        /// Fixed allowance added once to every total from GetItemTotalMarginWidth, shared by all
        /// instances.
        /// </summary>
        private static double BorderWidth = 4;
    }
}
