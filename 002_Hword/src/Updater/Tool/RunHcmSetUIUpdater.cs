using Talretec.Controls.Widgets;

namespace Hword.Updater.Tool
{
    internal class RunHcmSetUIUpdater : HwordIsVisibleUpdater
    {
        public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
        {
            // Hidden only when both the LightSize and TalroTo options are set.
            if (!widget.Engine.Framework.IsOption("LightSize") || !widget.Engine.Framework.IsOption("TalroTo")) 
                return true;

            return false;
        }
    }
}
