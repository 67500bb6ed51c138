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
        /// Builds an outline-fill set holding a solid colour fill. Ownership of set1 passes to the
        /// caller.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set1 = new TalretecParameterSet((int)TalretecShapeItemID.kOutlineFill);
            TalretecParameterSet set2 = new TalretecParameterSet((int)TalretecFillItemID.kColorFillType);
            TalretecParameterSet set3 = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
            // Each child set is attached before it is disposed. set3 is nested inside set2, and
            // set2 inside set1.
            set1.SetItemSet((int)TalretecShapeItemID.kOutlineFill, set2);
            set2.SetItemSet((int)TalretecColorItemID.kColor, set3);
            set3.Dispose();
            set3 = null;
            set2.Dispose();
            set2 = null;
            return set1;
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
