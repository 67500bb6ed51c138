/*
 * Enables a translation-language combo only while it has items. The command is reported available
 * only for a loaded current frame with a layout manager whose active layout is EXCELL_EDIT or one
 * of the slide preview, edit, show, sorter or notes layouts.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;

namespace Hsl.Updater.Translate
{
    class TranslateWSTranslateLangChangeUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Combo combo))
            {
                return;
            }

            // Re-enabling before the count test lets a combo that has gained items since the last
            // update become usable again. A combo with Count 0 ends up disabled.
            combo.IsEnabled = true;

            if (combo.Count == 0)
            {
                combo.IsEnabled = false;
            }
        }

        protected override bool OnIsEnabled()
        {
            // A refusal from the base updater wins before any frame check runs.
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
    }
}
