/*
 * Enables the move-down button only when at least one row is selected and the lowest selected row
 * is not the last row.
 */
namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceOrderDownUpdater : AnimationWorkspaceButtonBase
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (timelineList == null)
                return false;

            if (timelineList.GetSelectedItemsCount() < 1)
            {
                return false;
            }

            int lastSelectIndex = timelineList.GetBottomSelectIndex();
            int itemCount = timelineList.GetCount();
            // Example: with 5 rows, a bottom selection at index 4 (the last) disables the button,
            // while index 3 leaves it enabled.
            if (lastSelectIndex >= itemCount - 1)
            {
                return false;
            }
            return true;
        }
    }
}
