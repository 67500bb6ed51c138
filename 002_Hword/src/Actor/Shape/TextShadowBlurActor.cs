/*
 * Sends shadow blur as the inherited float set, keyed by kShadowBlur.
 */
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
    class TextShadowBlurActor : TextShadowBaseActor
    {
        #region Constructor & Destructor

        public TextShadowBlurActor()
            : base((int)TalretecShadowBaseItemID.kShadowBlur)
        {

        }

        #endregion
    }

}
