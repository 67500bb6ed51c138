/*
 * Sends shadow transparency under kShadowPreset as a signed integer kTransparency item. The float
 * is truncated, so 55.9 becomes 55.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextShadowTransparencyActor : TextShadowBaseActor
    {
        protected override TalretecParameterSet CreateTalretecParameterSet(float value, int setId)
        {
            TalretecParameterSet set = new TalretecParameterSet(setId);
            set.SetInt(setId, (int)TalretecShadowParamItemID.kTransparency, (int)(value));
            return set;
        }

        public TextShadowTransparencyActor()
            : base((int)TalretecShadowBaseItemID.kShadowTransparency)
        {

        }
    }

}
