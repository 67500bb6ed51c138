/*
 * Drives the compound line-type list for the current selection: IsEnabled decides whether the list
 * can be used, and OnGetSelectedIndex picks its entry. Charts read item 40962 of the chart
 * parameter set and other objects read item 559 of the base-object set. The stored value is used
 * directly as the list position.
 */
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class LineCompoundListUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Disabled only when the UI helper is missing or a chart's pen cannot be set; every
        /// non-chart selection is enabled.
        /// </summary>
        public override bool IsEnabled(HwordCommand command)
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return false;

            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            //3D图不可以设置复合线型
            if (type == SelectionType.eSelectionChart)
            {
                bool bEnable = pUIHelper.Is3DChartPenEnable();
                if (!bEnable)
                {
                    return false;
                }   
            }
            return true;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return -1;

            // Stays -1 when the item is absent, leaving the list with no entry selected.
            int ret = -1;
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();
    
            if (type == SelectionType.eSelectionChart)
            {
                TalretecParameterSet pParaSet = pUIHelper.GetParameterSet(ParameterType.eParaSetChart, -1, -1);
                if (pParaSet == null)
                    return -1;

                if (pParaSet.ItemExist(40962))
                {
                    // No remapping here, so stored 2 selects list index 2.
                    ret = pParaSet.GetUInt(40962);
                }
                pParaSet.Dispose();
                pParaSet = null;
            }
            else
            {
                TalretecParameterSet paraSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
                if (paraSet == null) return -1;
                if (paraSet.ItemExist(559))
                {
                    ret = paraSet.GetUInt(559);
                }
                paraSet.Dispose();
                paraSet = null;
            }
            return ret;
        }

    }
}
