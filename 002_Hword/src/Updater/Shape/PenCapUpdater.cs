/*
 * Enables the pen cap list and selects its entry for the current selection. IsEnabled blocks chart
 * selections whose pen cannot be set. OnGetSelectedIndex reads cap item 40964 from the chart
 * parameter set for charts and item 560 from the base-object set for other objects, remapping only
 * the latter to list order. A missing item leaves the list at -1.
 */
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class PenCapUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// Returns false without a UI helper, or for a chart when Is3DChartPenEnable reports false;
        /// every non-chart selection is enabled.
        /// </summary>
        public override bool IsEnabled(HwordCommand command)
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return false;

            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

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

            int ret = -1;
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            if (type == SelectionType.eSelectionChart)
            {
                TalretecParameterSet pParaSet = pUIHelper.GetParameterSet(ParameterType.eParaSetChart, -1, -1);
                if (pParaSet == null)
                    return -1;

                if (pParaSet.ItemExist(40964))
                    {
                        // Chart cap values are used as the list position just as stored.
                        ret = pParaSet.GetUInt(40964);
                    }
                    pParaSet.Dispose();
                    pParaSet = null;
            }
            else
            {
                TalretecParameterSet paraSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
                if (paraSet == null) return -1;
                if (paraSet.ItemExist(560))
                {
                    ret = paraSet.GetUInt(560);
                    // Shape cap values rotate into list order: 0→1, 1→2, 2→0, so stored 2 selects
                    // the first entry. Values beyond 2 pass through unchanged.
                    switch (ret)
                    {
                        case 0:
                            {
                                ret = 1;
                                break;
                            }
                        case 1:
                            {
                                ret = 2;
                                break;
                            }
                        case 2:
                            {
                                ret = 0;
                                break;
                            }
                    }
                }
                // The set is released whether or not item 560 was present.
                paraSet.Dispose();
                paraSet = null;
            }


        
            return ret;
        }
    }
}
