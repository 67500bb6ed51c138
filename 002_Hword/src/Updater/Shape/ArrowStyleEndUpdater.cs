/*
 * Works out which entry of the line-end arrow style list matches the current non-chart selection.
 * It reads item 563 from the base-object parameter set and remaps the stored style to a list
 * position. The result is -1 for charts or when the item is absent, and the button updater derived
 * from this class reuses it.
 */
using Talretec.Controls.Widgets;
using Hword.Util;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    class ArrowStyleEndUpdater : HwordSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HwordUIHelper pUIHelper = HwordFrame.GetUIHelper();
            if (pUIHelper == null) return -1;

            int ret = -1;
            HwordFrame pFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy pMarker = pFrame.Marker;
            SelectionType type = pMarker.GetSelectionType();

            if (type != SelectionType.eSelectionChart)
            {        
                TalretecParameterSet paraSet = pUIHelper.GetParameterSet(ParameterType.eParaSetBaseObject, -1, -1);
                if (paraSet == null) return -1;
                // A missing item leaves ret at -1, and the set is still disposed below.
                if (paraSet.ItemExist(563))
                {
                    ret = paraSet.GetUInt(563);
                    // The list order differs from the stored order: 0→0, 1→2, 2→3, 3→4, 4→5, 5→1,
                    // so stored style 5 sits second in the list. Values above 5 have no case and
                    // pass through unchanged.
                    switch (ret)
                    {
                        case 0:
                            {
                                ret = 0;
                                break;
                            }
                        case 1:
                            {
                                ret = 2;
                                break;
                            }
                        case 2:
                            {
                                ret = 3;
                                break;
                            }
                        case 3:
                            {
                                ret = 4;
                                break;
                            }
                        case 4:
                            {
                                ret = 5;
                                break;
                            }
                        case 5:
                            {
                                ret = 1;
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
