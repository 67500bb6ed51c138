/*
 * Keeps a row of gradient-type toggle buttons in step with the current gradient style. Each button
 * is checked when the style mapped from its id equals GetStyle from GradientStyleUpdater. Six
 * subclasses set IsPen and type to target the fill or line gradients of shapes, text and markers.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 渐变类型按钮组
    class GradientTypeUpdater : GradientStyleUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Widgets that are not buttons are ignored, so a panel given this updater is left
            // unchanged.
            Button button = widget as Button;
            if (null == button)
                return;

            int styleIndex = GetStyle();

            // For example, a GetStyle of 2 checks IDC_Gradient_Square and unchecks the other
            // three, because each button compares only its own mapped value.
            button.IsChecked = GetButtonStyle(button.Id) == styleIndex;
        }

        protected virtual int GetButtonStyle(string id)
        {
            switch (id)
            {
                case "IDC_Gradient_Linear": return 0;
                case "IDC_Gradient_Radar": return 1;
                case "IDC_Gradient_Square": return 2;
                case "IDC_Gradient_Path": return 3;
                default:
                    break;
            }
            // An unknown id maps to -1, which matches only when GetStyle also returns -1.
            return -1;
        }
    }

    // 填充渐变
    class FillGradientTypeUpdater : GradientTypeUpdater
    {
        public FillGradientTypeUpdater()
        {
            IsPen = false;
            type = ParameterType.SHAPE_FILL_GRADIENT;
        }
    }

    // 轮廓渐变
    class OutlineGradientTypeUpdater : GradientTypeUpdater
    {
        public OutlineGradientTypeUpdater()
        {
            IsPen = true;
            type = ParameterType.SHAPE_LINE_GRADIENT;
        }
    }

    // 文字填充渐变
    class TextGradientTypeUpdater : GradientTypeUpdater
    {
        public TextGradientTypeUpdater()
        {
            IsPen = false;
            type = ParameterType.TEXT_FILL_GRADIENT;
        }
    }

    // 文字边框渐变
    class TextOutlineGradientTypeUpdater : GradientTypeUpdater
    {
        public TextOutlineGradientTypeUpdater()
        {
            IsPen = true;
            type = ParameterType.TEXT_LINE_GRADIENT;
        }
    }

    // 标记填充渐变
    class MarkerFillGradientTypeUpdater : GradientTypeUpdater
    {
        public MarkerFillGradientTypeUpdater()
        {
            IsPen = false;
            type = ParameterType.MARKER_FILL_GRADIENT;
        }
    }

    // 标记边框渐变
    class MarkerOutlineGradientTypeUpdater : GradientTypeUpdater
    {
        public MarkerOutlineGradientTypeUpdater()
        {
            IsPen = true;
            type = ParameterType.MARKER_LINE_GRADIENT;
        }
    }
}
