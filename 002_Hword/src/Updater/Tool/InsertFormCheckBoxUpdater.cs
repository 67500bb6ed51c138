/*
 * Enables a Button only when HwordUtil.IsEnabeldFormField returns true and disables it otherwise;
 * non-Button widgets stay unchanged.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Tool
{
    internal class InsertFormCheckBoxUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            button.IsEnabled = HwordUtil.IsEnabeldFormField();
        }
    }
}
