/*
 * Fills a text box with the axis-crossing value taken from the axis set nested in the value major
 * grid line chart set, and enables the box only when the crossing mode allows a typed value. The
 * lookup goes frame, UI helper, chart set, nested axis set, and returns at the first missing
 * piece. Both sets are disposed once they have been read.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class AxisCrossesValueAtUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return;
            HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(HslAppModule.ParameterType.ValueMajorGridLine);
            if (chartSet == null)
                return;
            if (!chartSet.ItemExist(40961))
            {
                chartSet.Dispose();
                chartSet = null;
                return;
            }
            TalretecParameterSet axisSet = chartSet.GetItemSet(40961);

            // The box is enabled by default. Only a crossing mode of 0 or 1 disables it, so an
            // absent mode or a mode of 2 leaves it editable.
            bool b = true;
            if (axisSet.ItemExist(40969))
            {
                int nDataAxisCross = axisSet.GetUInt(40969);
                if (nDataAxisCross == 0 || nDataAxisCross == 1)  //自动 或 分类
                    b = false;
            }

            // An absent value shows as "0", because 0.0 formats without decimals.
            double dData = 0.0;
            if (axisSet.ItemExist(40970))
                dData = axisSet.GetDouble(40970);

            // A widget that is not a text box gets no change, but both sets are still disposed
            // below.
            var textEditable = widget as ITalretecTextEditable;
            if (textEditable != null)
            {
                textEditable.IsEnabled = b;
                textEditable.Text = dData.ToString();
            }

            axisSet.Dispose();
            axisSet = null;
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
