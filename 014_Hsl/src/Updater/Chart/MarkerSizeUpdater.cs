/*
 * Fills a number editor from marker subset 40983 of the cached series set, using the marker size
 * in item 40962 and the type in item 40961. Types 10 and 11 disable the editor and show 7 in place
 * of the stored size. Other types enable it and show the stored size.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// 设置大小IdEdit根据标记类型确定是否可编辑，小于10时启用，大于时不启用
    /// </summary>
    class MarkerSizeUpdater : HslUpdater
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
            // Both values default to 0, so when the marker subset is absent the editor is enabled
            // and shows 0.
            int markerSize = 0;
            int type = 0;
            if (paraSet.ItemExist(40983))//XlMarkersValue
            {
                TalretecParameterSet markerSet = paraSet.GetItemSet(40983);
                if (markerSet.ItemExist(40962))//IconSize
                {
                    markerSize = (int)markerSet.GetUInt(40962);
                }
                if (markerSet.ItemExist(40961))//IconType
                {
                    type = (int)markerSet.GetUInt(40961);
                }
                markerSet.Dispose();
                markerSet = null;
            }
            ITalretecNumberEditable text = widget as ITalretecNumberEditable;
            if (text != null)
            {
                // For example, type 10 with a stored size of 12 shows 7, while type 4 with size 12
                // shows 12.
                if (type == 10 || type == 11)
                {
                    text.IsEnabled = false;
                    text.Value = 7;
                }
                else
                {
                    text.IsEnabled = true;
                    text.Value = markerSize;
                }
            }
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
