/*
 * Decides whether a text box zone widget is visible from the selected chart form and the current
 * shape selection, starting from visible.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class TextBoxZoneUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {

                return;
            }

            //是否是图表，图表不支持如下功能
            Talretec.Foundation.Interface.AttrType.Visibility visiable = Talretec.Foundation.Interface.AttrType.Visibility.Visible;

            int selectChartForm = uiHelper.GetSelectedChartForm();
            // Any chart form other than -1 collapses the widget. With -1, the widget also
            // collapses when exactly one shape is selected and its object type is 19, and it stays
            // visible for any other count or type.
            if(selectChartForm != -1)
            {
                visiable = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
            else
            {
                if(frame.FrameProxy.GetSelectShapeCount() == 1)
                {
                    if(frame.FrameProxy.GetObjectTypeAtFirst() == 19)
                    {
                        visiable = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                    }
                }
            }
            widget.Visibility = visiable;
        }
    }
}
