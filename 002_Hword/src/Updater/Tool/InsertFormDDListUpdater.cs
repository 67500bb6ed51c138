/*
 * Ties a Button's enabled state to HwordUtil.IsEnabeldFormField on every update; a widget that is
 * not a Button is left alone.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Tool
{
    internal class InsertFormDDListUpdater : HwordUpdater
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
