/*
 * Enables the button that halves the timeline's seconds unit size only while the halved value
 * stays at or above the minimum.
 */
using Hsl.Define;
using Hsl.Updater.Workspace;

namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceSecondsDecreaseUpdater : AnimationWorkspaceButtonBase
    {
        /// <summary>
        /// Left empty, so this button never looks up the timeline list; its state depends only on
        /// the layout and the unit size.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            double currentUnitValue = HslApp.Instance.WorkspaceProperty.GetProperty(HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
            // Example: a size of 40 halves to 20, so the button is enabled only if the minimum is
            // 20 or less.
            if (currentUnitValue /2 < HslAnimationDef.TimeLineSecondsUnitSizeMin)
			{
				return false;
			}
            return true;
        }
    }
}
