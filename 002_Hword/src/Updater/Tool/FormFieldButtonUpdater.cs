/*
 * Sets a Button's IsEnabled to the result of HwordUtil.IsEnabeldFormField on each update; widgets
 * that are not a Button are ignored.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Tool
{ 
    internal class FormFieldButtonUpdater : HwordUpdater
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
