/*
 * On every OnVisible pass the widget becomes Visible when GetMacroVisibility returns 1 and
 * Collapsed for any other value.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Tool
{
    internal class MacroRunnerDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            int nMarcoVisibility = HwordApp.Instance.EngineSiteProxy.GetMacroVisibility();
            if (nMarcoVisibility == 1)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
        }
    }
}
