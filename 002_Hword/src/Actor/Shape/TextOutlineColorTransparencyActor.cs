/*
 * Sends outline transparency through the inherited OnRun, which runs kShapeOulineTransparency with
 * kOutlineTransparency as the set id.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextOutlineColorTransparencyActor : TextEffectFrameActor
    {
        #region Override

        protected override TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            // Writes the value as an unsigned alpha item instead of the base float, truncated so
            // that 20.6 becomes 20.
            set.SetUInt(setId, (int)TalretecColorBaseItemID.kAlpha, (int)value);
            return set;
        }

        #endregion

        #region Constructor & Destructor

        public TextOutlineColorTransparencyActor()
            : base((int)TalretecShapeActionSet.kShapeOulineTransparency, (int)TalretecShapeItemID.kOutlineTransparency)
        {

        }

        #endregion
    }

}
