/*
 * Shows the label spacing value from item 40964 of the cached axis-label set in a text box. The
 * box is enabled only when auto flag 40965 exists and differs from 1.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Chart
{
    class SpecifyIntervalUnitUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            //标签间距8pt等于每间隔8个分类显示标签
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
            bool isEnabled = false;
            // This is the same case in which IntervalBetweenLablesUpdater returns index 1.
            if (paraSet.ItemExist(40965) && paraSet.GetUInt(40965) != 1)//TickLabelSpacingAuto
            {
                isEnabled = true;
            }
            // Shows 0 when the item is absent. The text is written even while the box is disabled.
            int labelSpacing = 0;
            if (paraSet.ItemExist(40964))//TickLabelSpacingValue
            {
                labelSpacing = paraSet.GetUInt(40964);
            }
            ITalretecTextEditable text = widget as ITalretecTextEditable;
            if (text != null)
            {
                text.IsEnabled = isEnabled;
                text.Text = labelSpacing.ToString();
            }
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
