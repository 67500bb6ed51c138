/*
 * Shows the top and bottom bevel group boxes of a 3D format panel only when the UI helper reports
 * that bevels are supported, and hides both otherwise.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Shape
{
    class Shape3DEffectPanelUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if(widget == null)
            {
                return;
            }
            var frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            var uiHelper = frame.GetUIHelper();
            if(uiHelper == null)
            {
                return;
            }
            // Both group boxes must be found, or neither visibility is changed.
            var groupTop = widget.Find("IDC_ShapeBevelTop", true) as GroupBox;
            if (groupTop == null)
            {
                return;
            }
            var groupBottom = widget.Find("IDC_ShapeBevelBottom", true) as GroupBox;
            if (groupBottom == null)
            {
                return;
            }
            if (!uiHelper.IsSupportedBevel())
            {
                groupTop.Visibility = AttrType.Visibility.Hidden;
                groupBottom.Visibility = AttrType.Visibility.Hidden;
                return;
            }
            // Visibility is restored on every supported update because an earlier call may have
            // hidden the groups.
            groupTop.Visibility = AttrType.Visibility.Visible;
            groupBottom.Visibility = AttrType.Visibility.Visible;
        }
    }
}
