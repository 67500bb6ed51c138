/*
 * Drives a Button's IsEnabled from HwordUtil.IsEnabeldFormField whenever OnUpdate runs; any other
 * widget is ignored.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Tool
{
    internal class ResetFormFieldsUpdater : HwordUpdater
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
