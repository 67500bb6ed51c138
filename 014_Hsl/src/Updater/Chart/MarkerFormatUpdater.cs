/*
 * Sets the selected entry and enabled state of a select widget from the icon type in item 40961 of
 * marker subset 40983 of the cached series set. Types 10 and 11 disable the widget and select
 * index 0. Any other type is used directly as the selected index.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// 设置颜色ComboEdit根据标记类型确定是否可编辑，小于10时启用，大于时不启用
    /// </summary>
    class MarkerFormatUpdater : HslUpdater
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
            //从UIHelper缓存的系列参数列表中查找参数
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_series);
            if (paraSet == null)
                return;
            // Defaults to 0 when the marker subset or type is absent, which selects index 0 and
            // leaves the widget enabled.
            int type = 0;
            if (paraSet.ItemExist(40983))//XlMarkersValue
            {
                TalretecParameterSet markerSet = paraSet.GetItemSet(40983);
                if (markerSet.ItemExist(40961))//IconType
                {
                    type = markerSet.GetUInt(40961);
                }
                markerSet.Dispose();
                markerSet = null;
            }
            ITalretecSelectEditable combo = widget as ITalretecSelectEditable;
            if (combo != null)
            {
                // For example, type 11 selects 0 with the widget disabled, while type 3 selects
                // index 3 with it enabled.
                if (type == 10 || type == 11)
                {
                    combo.IsEnabled = false;
                    combo.SelectedIndex = 0;
                }
                else
                {
                    combo.IsEnabled = true;
                    combo.SelectedIndex = type;
                }
            }
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
