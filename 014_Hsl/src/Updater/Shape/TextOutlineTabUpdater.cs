/*
 * Reuses the line-tab page selection for the text outline, taking the brush type from the text
 * brush instead of the pen. The tab is disabled when pictures are selected.
 */
using TalretecOfficeModule;
using System;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 形状 -文字 - 文字轮廓Tab。
    /// </summary>
    internal class TextOutlineTabUpdater : LineTabUpdater
    {
        protected override Boolean OnIsEnabled()
        {
            // The base condition is checked first. A missing frame or a picture selection then
            // disables the tab.
            if (!base.OnIsEnabled())
            {
                return false;
            }
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            if (HslAppModule.HslEnableUtilHelper.IsSelectedPictures(frame.FrameProxy))
            {
                return false;
            }
            return true;
        }

        protected override Int32 GetPenBrushType()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }
            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return -1;
            }
            // GetTextBrushType(true) takes the place of the pen brush type, and the same chart
            // adjustment as in the base method then applies.
            Int32 brushType = helper.GetTextBrushType(true);
            //如果选中的是图表类型，且当前的线条画笔类型为图片，那么将显示选项改到实线上
            if (helper.GetSelectedChartForm() != -1 && brushType == 7)
            {
                brushType = 3;
            }
            return brushType;
        }
    }
}
