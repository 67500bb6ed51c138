/*
 * Enables the pen join list and selects its entry for the current selection, following the same
 * scheme as the cap list. Charts are blocked when their pen cannot be set, and they read join item
 * 40965 of the chart parameter set. Other objects read item 561 of the base-object set. Both
 * stored values are remapped to list order through different tables, and -1 is returned when the
 * item or set is missing.
 */
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Shape
{
    class PenJoinUpdater : HwordSelectEditableUpdater
    {

        /// <summary>
        /// Returns false only without a UI helper, or for a chart whose pen cannot be set.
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

                if (pParaSet.ItemExist(40965))
                {
                    // Chart join values index a lookup table: 0→2, 1→0, 2→1, so the stored value
                    // must lie in 0 to 2 for the array access to succeed.
                    int val = pParaSet.GetUInt(40965);
                    int[] valList = { 2, 0, 1 };
                    ret = valList[val];
                }
                pParaSet.Dispose();
                pParaSet = null;
            }
            else
            {
                TalretecParameterSet paraSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
                if (paraSet == null) return -1;
                if (paraSet.ItemExist(561))
                {
                    ret = paraSet.GetUInt(561);
                    // Shape join values use a different order: 0→1, 1→2, 2→0, so stored 1 selects
                    // index 2, and other values pass through.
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
                paraSet.Dispose();
                paraSet = null;
            }

            return ret;
        }
    }
}
