/*
 * Applies solid-fill transparency: the inherited OnRun executes kSetSolidFillTransparency with the
 * fill set built here.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextFillColorTransparencyActor : TextEffectFrameActor
    {
        protected override TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            // Without a UI helper, no set is built and null is returned to OnRun.
            if (uiHelper == null)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)TalretecShapeItemID.kFill);
            // The setId argument is not used. The alpha is stored as an unsigned value truncated
            // from the float, so 37.8 becomes 37.
            set.SetUInt((int)TalretecShapeItemID.kSolidFillTransparency, (int)TalretecColorBaseItemID.kAlpha, (int)value);
            return set;
        }

        #region Constructor & Destructor

        public TextFillColorTransparencyActor()
            : base((int)TalretecShapeActionSet.kSetSolidFillTransparency, (int)TalretecShapeItemID.kSolidFillTransparency)
        {

        }

        #endregion

    }

}
