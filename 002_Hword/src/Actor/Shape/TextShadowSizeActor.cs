/*
 * Sends the shadow size under kShadowPreset as a signed integer kValue item rather than the base
 * float.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextShadowSizeActor : TextShadowBaseActor
    {
        #region Override

        protected override TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            // The cast truncates toward zero, so 4.7 becomes 4 and -2.5 becomes -2.
            set.SetInt(setId, (int)TalretecShadowParamItemID.kValue, (int)value);
            return set;
        }

        #endregion

        #region Constructor & Destructor

        public TextShadowSizeActor()
            : base((int)TalretecShadowBaseItemID.kShadowSize)
        {

        }

        #endregion
    }

}
