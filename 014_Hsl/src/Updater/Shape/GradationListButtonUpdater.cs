/*
 * Enables the gradient-direction list buttons only for the first three gradient styles, and each
 * subclass picks a fill or line gradient of shapes, text or markers through IsPen and type.
 * GetStyle is shared with GradientTypeUpdater, whose button ids map Linear to 0, Radar to 1,
 * Square to 2 and Path to 3. OutlineGradationListUpdater keeps the fill list's grouping but reads
 * the shape line gradient.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Shape
{
    // 渐变色列表按钮模板
    class GradationListButtonUpdater : GradientStyleUpdater
    {
        protected override bool OnIsEnabled()
        {
            int styleIndex = GetStyle();

            // Under that shared numbering, Linear, Radar and Square enable the button; Path's 3 or
            // any other value disables it.
            if (styleIndex >= 0 && styleIndex <= 2)
            {
                return true;
            }

            return false;
        }
    }

    // 填充渐变方向列表按钮
    class GradationDirectionListButtonUpdater : GradationListButtonUpdater
    {
        public GradationDirectionListButtonUpdater()
        {
            // Fill subclasses set IsPen to false and line subclasses set it to true; the five
            // subclasses below change only these two fields.
            IsPen = false;
            type = ParameterType.SHAPE_FILL_GRADIENT; 
        }
    }

    // 轮廓渐变方向列表按钮
    class OutlineGradationListButtonUpdater : GradationListButtonUpdater
    {
        public OutlineGradationListButtonUpdater()
        {
            IsPen = true;
            type = ParameterType.SHAPE_LINE_GRADIENT;
        }
    }

    // 文字渐变方向列表按钮
    class TextGradationListButtonUpdater : GradationListButtonUpdater
    {
        public TextGradationListButtonUpdater()
        {
            IsPen = false;
            type = ParameterType.TEXT_FILL_GRADIENT;
        }
    }

    // 文字渐变方向列表按钮
    class TextOutlineGradationListButtonUpdater : GradationListButtonUpdater
    {
        public TextOutlineGradationListButtonUpdater()
        {
            IsPen = true;
            type = ParameterType.TEXT_LINE_GRADIENT;
        }
    }

    // 标记渐变方向列表按钮
    class MarkerGradationListButtonUpdater : GradationListButtonUpdater
    {
        public MarkerGradationListButtonUpdater()
        {
            IsPen = false;
            type = ParameterType.MARKER_FILL_GRADIENT;
        }
    }

    // 标记渐变方向列表按钮
    class MarkerOutlineGradationListButtonUpdater : GradationListButtonUpdater
    {
        public MarkerOutlineGradationListButtonUpdater()
        {
            IsPen = true;
            type = ParameterType.MARKER_LINE_GRADIENT;
        }
    }

    // 轮廓渐变方向列表
    class OutlineGradationListUpdater : FillGradationListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null) return -1;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) return -1;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            KeyValuePair<int, bool> res1 = uiHelper.GetGradientBrushIndex(ParameterType.SHAPE_LINE_GRADIENT);
            // The bool picks the group: true means group 0 and false means group 1. For example,
            // (5, false) gives group 1, so only the list whose OnGetGroupIndex returns 1 shows
            // index 5, and the other list shows -1.
            int itemId = res1.Value ? 0 : 1;
            int selectedIndex = res1.Key;
            int groupId = OnGetGroupIndex(id);
            if (groupId == itemId)
            {
                return selectedIndex;
            }

            return -1;
        }
    }
}
