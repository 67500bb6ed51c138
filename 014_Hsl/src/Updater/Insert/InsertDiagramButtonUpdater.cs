/*
 * Enables the button only if the base check passes, a current frame exists and that frame reports
 * ACTION_INSERT_DIAGRAM_NEW as enabled; otherwise it answers false.
 */
using Hsl.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Insert
{
    class InsertDiagramButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction((int)HslAppModule.ActionID.ACTION_INSERT_DIAGRAM_NEW, true);
        }
    }
}
