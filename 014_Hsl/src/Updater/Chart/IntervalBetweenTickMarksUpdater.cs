/*
 * Writes item 40963 of the cached axis-label set into a text box as integer text. The widget is
 * left unchanged when the item, set, helper or frame is missing, and its enabled state is never
 * changed here.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Chart
{
    class IntervalBetweenTickMarksUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;
            //从UIHelper缓存的坐标轴参数列表中查找参数
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axisLabel);
            if (paraSet == null)
                return;
            // The early return also disposes the set, so every path after GetChartSet releases it.
            if (!paraSet.ItemExist(40963))//TickLabelSpacingValue
            {
                paraSet.Dispose();
                paraSet = null;
                return;
            }
            // A stored 2 shows as "2".
            int tickMarkSpacing = paraSet.GetUInt(40963);
            ITalretecTextEditable text = widget as ITalretecTextEditable;
            if (text != null)
                text.Text = tickMarkSpacing.ToString();
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
