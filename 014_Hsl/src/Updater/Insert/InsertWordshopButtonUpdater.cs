/*
 * Enables the button only when the base check passes, a current frame exists and that frame
 * enables ACTION_INSERT_WORDSHOP. GetDRMCommandName supplies "InsertWordshopButton".
 */
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Insert
{
    class InsertWordshopButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction((int)ActionID.ACTION_INSERT_WORDSHOP, true);
        }

        protected override string GetDRMCommandName()
        {
            return "InsertWordshopButton"; ;
        }
    }
}
