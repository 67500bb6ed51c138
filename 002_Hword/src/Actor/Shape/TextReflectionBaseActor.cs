/*
 * Fixes the action to kReflectionPreset, and each subclass passes the reflection item id that
 * becomes the set id.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionBaseActor : TextEffectFrameActor
    {
        #region Constructor & Destructor

        public TextReflectionBaseActor(int ItemId)
            : base((int)TalretecShapeActionSet.kReflectionPreset, ItemId)
        {

        }

        #endregion
    }

}
