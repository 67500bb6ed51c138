/*
 * Enables or disables a Button from HwordUtil.IsEnabeldFormField each time OnUpdate runs; widgets
 * of other types are skipped.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Tool
{
    internal class InsertFormTextInputUpdater : HwordUpdater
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
