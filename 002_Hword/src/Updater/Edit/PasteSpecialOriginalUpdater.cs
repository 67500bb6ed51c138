/*
 * Checks the keep-everything paste option whenever the smart-tag manager's current paste MIME type
 * is anything other than plain text. This is the exact opposite of the text-only item.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 모두 유지
    /// </summary>
    class PasteSpecialOriginalUpdater : HwordFrameUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            // Button can be assigned to MenuItemBase without a cast, so Button derives from it.
            MenuItemBase oMenuItem = button;

            // Any non-plain-text type, not only a rich one, produces a check.
            oMenuItem.IsChecked = HwordSmartTagManager.Inst.CurrentPasteMimeType != HwordDefine.MIME_TYPE.TEXT_PLAIN;
        }
    }
}
