/*
 * Collapses the axis position group while the current chart is 3D and shows it otherwise. The
 * crossing and type groups are only disabled in that case. The group is left unchanged when there
 * is no current frame or UI helper.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    class AxisPositionGroupUpdater:HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;
            if (uiHelper.Is3DChart())
            {
                //3D模式下，隐藏坐标轴位置的组
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
        }
    }
}
