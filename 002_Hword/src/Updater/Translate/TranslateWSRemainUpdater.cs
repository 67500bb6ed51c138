/*
 * Assigns Visibility.ONLY to the remaining-amount widget each time its visibility is refreshed.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSRemainUpdater : HwordUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = AttrType.Visibility.ONLY;
        }
    }
}
