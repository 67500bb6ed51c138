/*
 * Turns the chosen combo item into an anchor value and stores it as item 528 of a new set 34; the
 * group index is not used.
 */
using Hser = TalretecParameterSetModule;
using HDF_CD = HwordDefine.HwordCoreDef;

namespace Hword.Actor.Shape
{
    class ShapeRelativeWidthComboActor : HwordSelectEditableActor
    {
        protected override Hser.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            Hser.TalretecParameterSet parameterSet = new Hser.TalretecParameterSet(34);
            HDF_CD.AnchorValue rType = HDF_CD.AnchorValue.ANCHOR_MARGIN;
            // Items 0 to 5 map in order to margin, page, left margin, right margin, inside margin
            // and outside margin, so item 2 yields ANCHOR_MARGIN_LEFT. Any other index keeps the
            // ANCHOR_MARGIN default.
            switch (itemIndex)
            {
                case 0:
                    rType = HDF_CD.AnchorValue.ANCHOR_MARGIN;
                    break;
                case 1:
                    rType = HDF_CD.AnchorValue.ANCHOR_PAGE;
                    break;
                case 2:
                    rType = HDF_CD.AnchorValue.ANCHOR_MARGIN_LEFT;
                    break;
                case 3:
                    rType = HDF_CD.AnchorValue.ANCHOR_MARGIN_RIGHT;
                    break;
                case 4:
                    rType = HDF_CD.AnchorValue.ANCHOR_MARGIN_INSIDE;
                    break;
                case 5:
                    rType = HDF_CD.AnchorValue.ANCHOR_MARGIN_OUTSIDE;
                    break;
                default:
                    break;
            }

            parameterSet.SetInt(528,
                5, (int)rType);

            return parameterSet;
        }
    }
}
