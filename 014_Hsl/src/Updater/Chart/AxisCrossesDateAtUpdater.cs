/*
 * Fills a text box with the time axis crossing value from the cached axis-site parameter set, and
 * disables the box when item 40969 holds mode 0 or 1. It returns early when the frame, helper, set
 * or item 40961 is missing. The nested set is disposed before its parent.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    class AxisCrossesDateAtUpdater:HslUpdater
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
            //从UIHelper缓存的坐标轴交叉参数列表中查找参数
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axisSite);
            if (paraSet == null)
                return;
            if (!paraSet.ItemExist(40961))//XlAxisType_time
            {
                paraSet.Dispose();
                paraSet = null;
                return;
            }
            TalretecParameterSet axisSet = paraSet.GetItemSet(40961);
            bool isEnabled = true;
            if (axisSet.ItemExist(40969))//XlAxisCrosses
            {
                int index = (int)axisSet.GetUInt(40969);
                if (index == 0 || index == 1)
                {
                    isEnabled = false;
                }
            }
            // Unlike the category version, the value is shown as stored text with no minimum
            // applied. An empty string remains when neither item exists.
            string crossesAtText = "";
            // Item 40972 wins over item 40970 when both are present.
            if (paraSet.ItemExist(40972))//CrossesAt_IsTimeScale
            {
                crossesAtText = paraSet.GetString(40972);
            }
            else if (paraSet.ItemExist(40970))//CrossesAt
            {
                crossesAtText = paraSet.GetString(40970);
            }
            ITalretecTextEditable text = widget as ITalretecTextEditable;
            if (text != null)
            {
                text.IsEnabled = isEnabled;
                text.Text = crossesAtText;
            }
            axisSet.Dispose();
            axisSet = null;
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
