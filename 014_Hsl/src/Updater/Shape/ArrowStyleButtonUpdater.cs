/*
 * Enables the two-end arrow button only while a current frame exists and that frame reports its
 * fixed numeric action as enabled.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 两端箭头按钮
    class ArrowStyleButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return false;

            return frame.IsEnabledAction(45454, true);
        }
    }
}
