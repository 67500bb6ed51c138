/*
 * Sends glow transparency under kGlowPreset, stored as an unsigned kGlowTransparency item instead
 * of the base float value.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextGlowTransparencyActor : TextGlowBaseActor
    {
        protected override TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            // The float is truncated toward zero, so 42.9 becomes 42.
            set.SetUInt(setId, (int)TalretecGlowBaseItemID.kGlowTransparency, (int)value);
            return set;
        }

        #region Constructor & Destructor

        public TextGlowTransparencyActor()
            : base((int)TalretecGlowItemID.kGlowTransparency)
        {

        }

        #endregion
    }

}
