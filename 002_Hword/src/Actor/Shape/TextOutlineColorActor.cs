using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextOutlineColorActor : HwordColorButtonActor
    {
        #region Override

        /// <summary>
        /// Builds an outline-fill set holding a solid colour fill. Ownership of outlineFillSet
        /// passes to the caller.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet outlineFillSet = new TalretecParameterSet((int)TalretecShapeItemID.kOutlineFill);
            TalretecParameterSet fillSet = new TalretecParameterSet((int)TalretecFillItemID.kColorFillType);
            TalretecParameterSet colorSet = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            // Each child set is attached before it is disposed. colorSet is nested inside
            // fillSet, and fillSet inside outlineFillSet.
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

        public TextOutlineColorActor()
            : base(FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR, "FillEmpty")
        {

        }

        #endregion
    }

}
