/*
 * Shows the widget only when GetMacroVisibility returns exactly 1. Any other value, such as 0 or
 * 2, collapses it on each OnVisible pass.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Tool
{
    internal class MacroProtectionSettingDlgUpdater : HwordUpdater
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
