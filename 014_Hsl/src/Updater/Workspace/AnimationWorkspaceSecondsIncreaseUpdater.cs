/*
 * Enables the button that doubles the timeline's seconds unit size only while the doubled value
 * stays at or below the maximum.
 */
using Hsl.Define;
using Hsl.Updater.Workspace;

namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceSecondsIncreaseUpdater : AnimationWorkspaceButtonBase
    {
        /// <summary>
        /// Left empty, so no timeline list is cached; only the layout and the unit size decide the
        /// state.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            double currentUnitValue = HslApp.Instance.WorkspaceProperty.GetProperty(HslDef.HslWorkspaceProperty.HSL_TIMELINE_SECONDS_UNITSIZE);
            // Example: a size of 40 doubles to 80, so the button is enabled only if the maximum is
            // 80 or more.
            if(currentUnitValue*2 > HslAnimationDef.TimeLineSecondsUnitSizeMax )
			{
				return false;
			}
            return true;
        }
    }
}
