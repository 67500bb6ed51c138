/*
 * Sets the text fill tab control's selected page to the UI helper's text fill type index. It does
 * nothing when the widget is not a Tab or no UI helper exists.
 */
using Talretec.Controls.Widgets;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextFillTabUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Tab tab = widget as Tab;
            if (tab == null)
            {
                return;
            }

            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            tab.SelectedIndex = uiHelper.GetTextFillTypeIndex();
        }
    }
}
