/*
 * Enables the language-exchange button from the translate manager's state. States below 2, and
 * state 3, disable it; every other state enables it.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateLanguageExchangeUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
                return;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return;

            // Example: states 0 and 1 disable the button, state 2 enables it, state 3 disables it,
            // and state 4 enables it.
            if (frame.FrameProxy.GetTranslateManager().GetTranslateState() < 2 ||
                frame.FrameProxy.GetTranslateManager().GetTranslateState() == 3)
            {
                button.IsEnabled = false;
            }
            else
            {
                button.IsEnabled = true;
            }
        }
    }
}
