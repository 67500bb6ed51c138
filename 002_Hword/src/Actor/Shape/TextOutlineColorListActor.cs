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

        /// <summary>
        /// Builds the same nested outline colour set as TextOutlineColorActor, but for the colour
        /// picker list.
        /// </summary>
        protected override TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            TalretecParameterSet set1 = new TalretecParameterSet((int)TalretecShapeItemID.kOutlineFill);
            TalretecParameterSet set2 = new TalretecParameterSet((int)TalretecFillItemID.kColorFillType);
            TalretecParameterSet set3 = HwordParameterSetUtil.ToColorParameterSet(colorInfo);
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

        public TextOutlineColorListActor()
            : base(FrameProperty.PROPERTY_TEXT_OUTLINE_COLOR)
        {

        }

        #endregion
    }

}
