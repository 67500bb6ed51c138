/*
 * Copies engine property 114 into a Check's IsChecked, starting from true before the read.
 * WSStyleListUpdater reads the same property to choose its preview mode.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Style
{
    internal class ShowPreviewStyleUpdater : HwordUpdater
    {

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Check check = widget as Check;
            if (check == null)
            {
                return;
            }
            bool is_show = true;
            HwordApp.Instance.EngineSiteProxy.GetProperty(114, ref is_show);
            check.IsChecked = is_show;
        }
    }
}
