/*
 * Enables the effects button only when the base updater allows it and the current frame reports
 * its fixed action as enabled; with no frame the button is disabled.
 */
using HslAppModule;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;

namespace Hsl.Updater.Shape
{
    // 特殊效果按钮
    class ShapeEffectButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return false;

            return frame.IsEnabledAction(33658, true);
        }
    }
}
