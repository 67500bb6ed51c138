/*
 * Sends shadow distance as the inherited float set under kShadowPreset, keyed by kShadowDistance.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextShadowDistanceActor : TextShadowBaseActor
    {
        #region Constructor & Destructor

        public TextShadowDistanceActor()
            : base((int)TalretecShadowBaseItemID.kShadowDistance)
        {

        }

        #endregion
    }

}
