/*
 * Copies engine property 115 into a Check widget's IsChecked. The value starts as false before the
 * read. Widgets that are null or not a Check are ignored.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Style
{
    internal class DisabledLinkedStylesUpdater : HwordUpdater
    {

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            Check check = widget as Check;
            if (check == null)
            {
                return;
            }
            bool isDisabled = false;
            HwordApp.Instance.EngineSiteProxy.GetProperty(115, ref isDisabled);
            check.IsChecked = isDisabled;
        }
    }
}
