/*
 * Makes the user catalog management command available only when the base updater agrees and the
 * current frame is loaded, has a layout manager, and shows EXCELL_EDIT or a slide layout.
 */
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.UserCatalog
{
    class ManageUsertCatalogUpdater : HslUpdater
    {
        ////////////////////////////////////////////////////////////////////////////
        //
        //  protected members
        //
        ////////////////////////////////////////////////////////////////////////////
        #region protected members

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            // A missing current frame disables the command before the loaded and layout checks
            // run.
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return false;
            }

            if (hslFrame.IsLoaded == false)
            {
                return false;
            }

            if (hslFrame.LayoutManager is null)
            {
                return false;
            }

            // Any of the six listed layout types passes; for example, SLIDE_NOTES enables the
            // command. Any other type returns false, even for a loaded frame.
            int active = hslFrame.LayoutManager.GetActiveLayoutType();

            if (active != HslUIHelper.LayoutType.EXCELL_EDIT &&
                active != HslUIHelper.LayoutType.SLIDE_PREVIEW &&
                active != HslUIHelper.LayoutType.SLIDE_EDIT &&
                active != HslUIHelper.LayoutType.SLIDE_SHOW &&
                active != HslUIHelper.LayoutType.SLIDE_SORTER &&
                active != HslUIHelper.LayoutType.SLIDE_NOTES)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
