/*
 * Maps the stored marker icon type in subset 40983 of the cached series set to one of three combo
 * entries. Type 11 gives index 0, type 10 gives 1, and everything else gives 2. It returns -1 when
 * the frame, helper or set is missing.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新标记类型Combo
    /// </summary>
    class MarkerTypesUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;
            //从UIHelper缓存的系列参数列表中查找参数
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_series);
            if (paraSet == null)
                return -1;
            // Also used when the marker subset or type is absent. For example, type 3 gives index
            // 2.
            int selectedIndex = 2; //默认是自动
            if (paraSet.ItemExist(40983))//XlMarkersValue
            {
                TalretecParameterSet markerSet = paraSet.GetItemSet(40983);
                if (markerSet.ItemExist(40961))//IconType
                {
                    int type = (int)markerSet.GetUInt(40961);
                    if (type == 11)//XlMarkerStyle_None
                    {
                        selectedIndex = 0; //无标记类型
                    }
                    else if (type == 10)//XlMarkerStyle_Automatic
                    {
                        selectedIndex = 1; //颜色下的默认值
                    }
                }
                markerSet.Dispose();
                markerSet = null;
            }
            paraSet.Dispose();
            paraSet = null;
            return selectedIndex;
        }
    }
}
