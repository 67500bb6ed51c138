/*
 * Overrides CollapseTalroToUpdater's visibility handling so the help widget gets Visibility.ONLY
 * on every visibility refresh.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSHelpUpdater : CollapseTalroToUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            widget.Visibility = AttrType.Visibility.ONLY;
        }
    }
}
