/*
 * Sends the reflection size ratio as the inherited float set under kReflectionPreset, keyed by
 * kReflectionSizeRatio.
 */
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionSizeActor : TextReflectionBaseActor
    {
        #region Constructor & Destructor

        public TextReflectionSizeActor()
            : base((int)TalretecReflectionBaseItemID.kReflectionSizeRatio)
        {

        }

        #endregion
    }

}
