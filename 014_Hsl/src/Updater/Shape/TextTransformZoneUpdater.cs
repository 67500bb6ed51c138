/*
 * Hides the text transform zone whenever the UI helper's GetSelectedChartForm returns anything
 * other than -1, and shows it otherwise. With no current frame or UI helper, the widget's
 * visibility is left unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    //变换区更新器
    class TextTransformZoneUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
            {
                return;
            }

            HslUIHelper uiHelper = frame.GetUIHelper();

            if (uiHelper == null)
            {
                return;
            }

            if (uiHelper.GetSelectedChartForm() != -1)
            {
                widget.Visibility = AttrType.Visibility.Collapsed;

                return;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
        }
    }
}
