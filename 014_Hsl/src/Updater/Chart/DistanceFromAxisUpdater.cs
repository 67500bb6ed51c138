/*
 * Shows the label distance from item 40966 of the cached axis-label set in a text box, and
 * disables the widget for 3D charts. When the item is absent, the method returns before the
 * enabled state is touched.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新标签距坐标轴距离编辑框
    /// </summary>
    class DistanceFromAxisUpdater : HslUpdater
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
            if (!paraSet.ItemExist(40966))//Distance
            {
                paraSet.Dispose();
                paraSet = null;
                return;
            }
            // Written as integer text; for example, a stored 100 shows "100".
            int distance = paraSet.GetUInt(40966);
            ITalretecTextEditable text = widget as ITalretecTextEditable;
            if (text != null)
                text.Text = distance.ToString();
            //3D图表，该选项不可用
            if (uiHelper.Is3DChart())
            {
                // The enabled toggle applies to the widget even when it is not a text editor.
                widget.IsEnabled = false;
            }
            else
            {
                widget.IsEnabled = true;
            }
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
