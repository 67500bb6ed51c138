/*
 * Sends reflection distance as the inherited float set under kReflectionPreset, keyed by
 * kReflectionDistance.
 */
using Talretec.Foundation.Interface;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionDistanceActor : TextReflectionBaseActor
    {
        #region Constructor & Destructor

        public TextReflectionDistanceActor()
            : base((int)TalretecReflectionBaseItemID.kReflectionDistance)
        {

        }

        #endregion
    }

}
