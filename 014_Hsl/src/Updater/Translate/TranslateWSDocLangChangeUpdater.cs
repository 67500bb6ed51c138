/*
 * Enables a document-language combo only while it holds items. The command is reported available
 * only when the current frame is loaded and its active layout is one of six listed types.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;

namespace Hsl.Updater.Translate
{
    class TranslateWSDocLangChangeUpdater : HslUpdater
    {
        ////////////////////////////////////////////////////////////////////////////
        //
        //  protected members
        //
        ////////////////////////////////////////////////////////////////////////////
        #region protected members

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Combo pCombo))
            {
                return;
            }

            // Enabling first and then disabling on an empty list means each update works the state
            // out again. For example, a combo refilled from 0 items to 3 becomes enabled again.
            pCombo.IsEnabled = true;

            if (pCombo.Count == 0)
            {
                pCombo.IsEnabled = false;
            }
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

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

            int active = hslFrame.LayoutManager.GetActiveLayoutType();

            // Any layout other than EXCELL_EDIT and the five slide layouts reports disabled. A
            // base refusal, a missing or unloaded frame, or a missing layout manager reports
            // disabled earlier.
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
