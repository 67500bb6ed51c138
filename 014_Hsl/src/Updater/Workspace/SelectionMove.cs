/*
 * Enables the object list's move up and move down commands. The two updaters carry the same
 * checks. The base HslUpdater check must pass, and the current frame must exist, be loaded and
 * have a layout manager. The active layout must be normal, note, master, handout master, note
 * master or outline. Neither updater looks at which object is selected or where it sits in the
 * list.
 */
using Hsl.Layout;

namespace Hsl.Updater.Workspace
{
    class SelectionObjectListMoveUPUpdater : HslUpdater
    {
        /// <summary>
        /// Any failed guard returns false, and since LAYOUT_HANDOUT is not listed, the button is
        /// disabled there.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (frame.IsLoaded == false)
            {
                return false;
            }

            if (frame.LayoutManager == null)
            {
                return false;
            }

            int nActiveLayout = frame.LayoutManager.GetActiveLayoutType();

            switch (nActiveLayout)
            {
                case HslLayoutManager.LAYOUT_NORMAL:
                case HslLayoutManager.LAYOUT_NOTE:
                case HslLayoutManager.LAYOUT_MASTER:
                case HslLayoutManager.LAYOUT_HANDOUT_MASTER:
                case HslLayoutManager.LAYOUT_NOTE_MASTER:
                case HslLayoutManager.LAYOUT_OUTLINE:
                    {
                        return true;
                    }
                default:
                    break;
            }

            return false;
        }
    }

    class SelectionObjectListMoveDOWNUpdater : HslUpdater
    {
        /// <summary>
        /// Repeats the move-up check step for step. Changing the layout list in one updater but not
        /// the other makes the two buttons disagree.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (frame.IsLoaded == false)
            {
                return false;
            }

            if (frame.LayoutManager == null)
            {
                return false;
            }

            int nActiveLayout = frame.LayoutManager.GetActiveLayoutType();

            switch (nActiveLayout)
            {
                case HslLayoutManager.LAYOUT_NORMAL:
                case HslLayoutManager.LAYOUT_NOTE:
                case HslLayoutManager.LAYOUT_MASTER:
                case HslLayoutManager.LAYOUT_HANDOUT_MASTER:
                case HslLayoutManager.LAYOUT_NOTE_MASTER:
                case HslLayoutManager.LAYOUT_OUTLINE:
                    {
                        return true;
                    }
                default:
                    break;
            }

            return false;
        }
    }

}
