/*
 * Enables the move-up button only when at least one row is selected and the topmost selected row
 * is below the first row.
 */
namespace Hsl.Updater.Workspace
{
    class AnimationWorkspaceOrderUpUpdater : AnimationWorkspaceButtonBase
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

            // An index of 0 means the top selection is already the first row; a negative index
            // also disables the button.
            if (timelineList.GetTopSelectIndex() <= 0)
            {
                return false;
            }
            return true;
        }
    }
}
