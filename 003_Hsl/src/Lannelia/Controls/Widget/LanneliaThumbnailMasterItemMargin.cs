/*
 * Master-item variant of the thumbnail margins: after the base constructor loads the standard
 * values, this replaces the number width and the list and list-box item margins with master skin
 * entries.
 */
using System.Windows;

namespace Lannelia.Controls.Widget
{
    internal class LanneliaThumbnailMasterItemMargin : LanneliaThumbnailItemMargin
    {
        public LanneliaThumbnailMasterItemMargin()
        {
            // These assignments overwrite values the base constructor already set;
            // SectionContentPadding keeps its base value.
            SetNumberWidth((double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.NumberMinSize"]);
            this.ListItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Master.Item.Margin"];
            this.ListBoxItemMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Master.ListBoxItem.Margin"];
            this.InfoPaneMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.InfoPane.Margin"];
            this.NumberGridMargin = (Thickness)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.NumberGrid.Margin"];
        }
    }
}
