/*
 * Enables or disables a widget from the marker icon type in subset 40983 of the cached series set.
 * Types 10 and 11 disable it, and any other type, or a missing subset or type, enables it. It
 * applies the same test as the marker format and size updaters but changes only the enabled state.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// 设置颜色ComboEdit根据标记类型确定是否可编辑，小于10时启用，大于时不启用
    /// </summary>
    class MarkerTypesEnableUpdater : HslUpdater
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
            // Starts enabled, so only a stored 10 or 11 turns the widget off.
            bool isEnabled = true;
            if (paraSet.ItemExist(40983))//XlMarkersValue
            {
                TalretecParameterSet markerSet = paraSet.GetItemSet(40983);
                if (markerSet.ItemExist(40961))//IconType
                {
                    int type = (int)markerSet.GetUInt(40961);
                    if (type == 10 || type == 11)
                    {
                        isEnabled = false;
                    }
                }
                markerSet.Dispose();
                markerSet = null;
            }
            if (widget != null)
            { 
                widget.IsEnabled = isEnabled;
            }

            paraSet.Dispose();
            paraSet = null;
        }
    }
}
