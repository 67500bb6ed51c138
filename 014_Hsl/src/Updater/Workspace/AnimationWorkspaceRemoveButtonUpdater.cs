/*
 * Enables the remove button only when the cached timeline list exists and has at least one
 * selected row.
 */
namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceRemoveButtonUpdater : AnimationWorkspaceButtonBase
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (timelineList == null)
                return false;

            if (timelineList.GetSelectedItemsCount() > 0)
            {
                return true;
            }
            return false;
        }
    }
}
