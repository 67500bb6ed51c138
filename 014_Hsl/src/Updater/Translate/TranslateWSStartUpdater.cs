/*
 * Controls the translate start button. It is enabled only for a loaded frame whose active view
 * style is not 7, whose active layout is EXCELL_EDIT or a slide layout, and whose UI helper
 * reports slide translation. Its caption switches between the cancel and translate strings
 * according to the translation state.
 */
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;

namespace Hsl.Updater.Translate
{
    class TranslateWSStartUpdater : HslUpdater
    {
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

            // A view style of 7 disables the button before the layout manager is consulted.
            if (hslFrame.FrameProxy.GetActiveViewStyle() == 7)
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

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
            {
                return false;
            }

            // Once every frame and layout check passes, the answer comes from IsSlideTranslate. A
            // missing UI helper disables the button.
            return uiHelper.IsSlideTranslate();
        }

        ////////////////////////////////////////////////////////////////////////////
        //
        //  protected members
        //
        ////////////////////////////////////////////////////////////////////////////
        #region protected members

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Button))
            {
                return;
            }
            Button button = widget as Button;
            if (button is null)
            {
                return;
            }

            // The caption changes only when a current frame exists; without one, the button keeps
            // its previous caption.
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
            {
                return;
            }

            // Translation state 3 switches the caption to the cancel string. Every other state,
            // including 0, shows the translate caption.
            if (hslFrame.FrameProxy.GetTranslateManager().GetTranslateState() == 3)
            {
                button.Caption = HslApp.StringManager.GetString("IDS_CancelTranslate");
            }
            else
            {
                button.Caption = HslApp.StringManager.GetString("IDS_TranslateCaption");
            }
        }

        #endregion
    }
}
