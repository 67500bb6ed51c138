/*
 * Fixes the action to kGlowPreset and leaves the item id, and so the set id, to each subclass.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextGlowBaseActor : TextEffectFrameActor
    {
        #region Constructor & Destructor

        public TextGlowBaseActor(int itemId)
            : base((int)TalretecShapeActionSet.kGlowPreset, itemId)
        {

        }

        #endregion
    }

}
