/*
 * Sends the shadow angle as the inherited float set under kShadowPreset, keyed by kShadowAngle.
 */
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextShadowAngleActor : TextShadowBaseActor
    {
        #region Constructor & Destructor

        public TextShadowAngleActor()
            : base((int)TalretecShadowBaseItemID.kShadowAngle)
        {

        }

        #endregion
    }

}
