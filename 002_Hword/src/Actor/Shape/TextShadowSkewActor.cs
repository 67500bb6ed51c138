/*
 * Sends the shadow skew under kShadowPreset as a signed integer kValue item rather than the base
 * float.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextShadowSkewActor : TextShadowBaseActor
    {
        #region Override

        protected override TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            // The cast truncates toward zero, so a skew of -12.8 is sent as -12.
            set.SetInt(setId, (int)TalretecShadowParamItemID.kValue, (int)value);
            return set;
        }

        #endregion

        #region Constructor & Destructor

        public TextShadowSkewActor()
            : base((int)TalretecShadowBaseItemID.kShadowSkew)
        {

        }

        #endregion
    }

}
