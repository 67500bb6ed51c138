/*
 * Fills a text box with the category axis crossing value from the cached axis-label parameter set,
 * and enables the box only when a value may be typed. It goes from the current frame to its UI
 * helper, then to the set and its nested item 40961, and returns early when any of them is
 * missing. A crossing mode of 0 or 1 in item 40969 disables the box.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    class AxisCrossesCategoryAtUpdater:HslUpdater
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
            //从UIHelper缓存的坐标轴标签参数列表中查找参数
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axisLabel);
            if (paraSet == null)
                return;
            if (!paraSet.ItemExist(40961))//XlAxisType_category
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
            // Defaults to 1 when item 40970 is absent. The clamp below raises a stored 0.5 or -3
            // to 1, while a stored 2.5 shows as "2.5".
            double crossesAt = 1;
            if (axisSet.ItemExist(40970))//CrossesAt
            {
                crossesAt = axisSet.GetDouble(40970);
            }
            //专题要求，最小为1
            if (crossesAt < 1) crossesAt = 1;
            ITalretecTextEditable text = widget as ITalretecTextEditable;
            if (text != null)
            {
                text.IsEnabled = isEnabled;
                text.Text = crossesAt.ToString();
            }
            // The nested set is disposed before the set it was taken from.
            axisSet.Dispose();
            axisSet = null;
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
