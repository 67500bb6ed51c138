using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using Hsl.Controls.Widget;
using Hsl.Define;
using Hsl.Updater.Workspace;

namespace Hsl.Updater.Workspace
{
    /// <summary>
    /// Enables the preview button in the animation layouts once the timeline list is cached,
    /// leaving the decision to the animation base.
    /// </summary>
    class AnimationWorkspaceRunPreviewUpdater : AnimationWorkspaceButtonBase
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (timelineList == null)
                return false;
            if (timelineList.GetCount() < 0)
                return false;

            var current = HslApp.Instance.Current;
            if (current == null)
                return false;

            var workspaceManager = current.FrameProxy.GetWorkspaceManager();
            if (workspaceManager == null)
                return false;

            // Uses the same animation base the list's notifier holds when one exists, so the check
            // reads the state the list was built from; otherwise it wraps the workspace manager's
            // base.
            AnimationTimelineNotifier animNotifier = timelineList.GetNotifier() as AnimationTimelineNotifier;

            HslWSAnimationBase animBase = null;
            if (animNotifier != null)
            {
                animBase = animNotifier.AnimationBase;
            }
            else
            {
                animBase = new HslWSAnimationBase(workspaceManager.GetAnimationBase());
            }
            if (animBase == null) return false;

            return animBase.IsEnablePreviewBtn();
        }
    }
}
