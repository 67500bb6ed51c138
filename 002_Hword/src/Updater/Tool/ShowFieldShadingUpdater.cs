/*
 * Checks the Button when the Marker's IsDoNotShadeFormData is false and clears it when true.
 * IsEnabled follows HwordUtil.IsEnabeldFormField, as in the other form-field tools.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Tool
{
    internal class ShowFieldShadingUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }
                        
            HwordMarkerProxy Marker = HwordFrameManager.Instance.ActiveFrame.Marker;

            button.IsChecked = !Marker.IsDoNotShadeFormData();
            button.IsEnabled = HwordUtil.IsEnabeldFormField();
        }
    }
}
