/*
 * On visibility refresh, gives the widget and its sibling separator the same visibility. The
 * separator is found by name under the parent menu item.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation;
using Talretec.Controls.Views;

namespace Hword.Updater.Translate
{
    /// <summary>
    /// Shows the expert-translation item and its separator only when service flag 4 is set and the
    /// TalroTo option is off.
    /// </summary>
    class TranslateExpertUpdater : HwordFrameUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            MenuItemBase pParentItem = widget.Parent as MenuItemBase;
            // Without a MenuItemBase parent nothing changes, because the separator lookup needs
            // that parent.
            if (pParentItem == null)
                return;

            // The search includes descendants. If no separator is found, only the widget itself is
            // updated.
            Widget pSeparator = pParentItem.Find("separator_TranslateExpert", true) as Widget;

            if (frame.FrameProxy.GetTranslateManager().IsServiceInfoFlags(4) == true)
            {
                // The option is queried separately for widget and separator, and each query picks
                // ONLY when the option is set and MAX otherwise.
                widget.Visibility = (widget.Engine.Framework.IsOption("TalroTo")) ? AttrType.Visibility.ONLY : AttrType.Visibility.MAX;
                if (pSeparator != null)
                    pSeparator.Visibility = (widget.Engine.Framework.IsOption("TalroTo")) ? AttrType.Visibility.ONLY : AttrType.Visibility.MAX;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.ONLY;

                if (pSeparator != null)
                    pSeparator.Visibility = AttrType.Visibility.ONLY;
            }
        }
    }
}
