/*
 * Turns a colour picked from a list into an outline fill set and binds the picker to
 * PROPERTY_TEXT_OUTLINE_COLOR. The colour sits inside a colour-fill set, which sits inside the
 * outline-fill set.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextOutlineColorListActor : HwordColorPickerActor
    {
        #region Override

        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet outlineFillSet = new TalretecParameterSet((int)TalretecShapeItemID.kOutlineFill);
            TalretecParameterSet fillSet = new TalretecParameterSet((int)TalretecFillItemID.kColorFillType);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            // The fill set is attached to the outline set before the colour is attached to the
            // fill set. Both inner sets are disposed only after attaching, and the outline set is
            // returned undisposed.
            outlineFillSet.SetItemSet((int)TalretecShapeItemID.kOutlineFill, fillSet);
            fillSet.SetItemSet((int)TalretecColorItemID.kColor, colorSet);
            colorSet.Dispose();
            colorSet = null;
            fillSet.Dispose();
            fillSet = null;
            return outlineFillSet;
        }

        #endregion

        #region Constructor & Destructor

        public TextOutlineColorListActor()
            : base(FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR)
        {

        }

        #endregion
    }

}
