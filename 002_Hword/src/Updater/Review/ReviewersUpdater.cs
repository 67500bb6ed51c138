/*
 * Sets each reviewer item's check state from the marker by passing the item's caption as the
 * author name. It depends on the captions that ReviewersButtonUpdater gives these items.
 */
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Review
{
    /// <summary>
    /// 검토
    /// </summary>
    class ReviewersUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            MenuItemBase oMenuItem = widget as MenuItemBase;
            if (oMenuItem == null)
                return;

            if (HwordApp.Marker == null)
                return;

            string sName = oMenuItem.Caption;
            oMenuItem.IsChecked = HwordApp.Marker.IsCheckedAuthor(sName);
        }
    }
}
