/*
 * Reuses the animation list updater but replaces its update: any List widget with an Id simply has
 * its selection cleared to -1.
 */
using Hsl.Define;
using Hsl.Util;
using Talretec.Controls;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Animation
{
    class AddAnimationListUpdater : AnimationListUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            List e = widget as List;
            if (e == null || e.Id == null)
            {
                return;
            }
            e.SelectedIndex = -1;            
        }
    }
}
