/*
 * Enables the preset button only when the base check passes, a current frame exists, its UI helper
 * is an HslUIHelper and that helper's ContainsImage returns true.
 */
using Talretec.Controls;

using TalretecOfficeModule;
using HslAppModule;

namespace Hsl.Updater.Picture
{
    class PictureEffectPresetButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            HslUIHelper uiHelper = frame.GetUIHelper() as HslUIHelper;
            if (uiHelper == null)
                return false;

            return uiHelper.ContainsImage();
        }
    }
}
