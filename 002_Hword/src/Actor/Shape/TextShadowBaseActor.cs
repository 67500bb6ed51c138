/*
 * Fixes the action to kShadowPreset, and each subclass passes the shadow item id that becomes the
 * set id.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextShadowBaseActor : TextEffectFrameActor
    {
        #region Constructor & Destructor

        public TextShadowBaseActor(int ItemId)
            : base((int)TalretecShapeActionSet.kShadowPreset, ItemId)
        {

        }

        #endregion
    }

}
