/*
 * Shows the current frame's launcher, when it has one, and fully refreshes it; execution reports
 * success even without a launcher.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class TemplateDlgActor : HslActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (HslApp.FrameManager.CurrentFrame.Launcher != null)
            {
                HslApp.FrameManager.CurrentFrame.Launcher.Show(null, false);
                // Update runs after Show with the All level, so the launcher is refreshed fully
                // once it is visible.
                HslApp.FrameManager.CurrentFrame.Launcher.Update((int)View.UpdateLevel.All);
            }
            return true;
        }
    }
}
