/*
 * Checks the text-only paste option exactly when the current paste MIME type is plain text. This
 * is the complement of the keep-everything item.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Edit
{
    /// <summary>
    /// 텍스트만
    /// </summary>
    class PasteSpecialTextOnlyUpdater : HwordFrameUpdater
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

            // Only the plain-text type sets the check. Every other type clears it.
            oMenuItem.IsChecked = HwordSmartTagManager.Inst.CurrentPasteMimeType == HwordDefine.MIME_TYPE.TEXT_PLAIN;
        }
    }
}
