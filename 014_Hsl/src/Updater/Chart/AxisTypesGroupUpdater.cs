/*
 * Disables the axis type group while the current chart is 3D and enables it otherwise. Nothing
 * happens when there is no current frame or UI helper.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    class AxisTypesGroupUpdater:HslUpdater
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
                //3D模式下，禁用坐标轴类型的组
                widget.IsEnabled = false;
            }
            else
            {
                widget.IsEnabled = true;
            }
        }
    }
}
