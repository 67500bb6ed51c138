/*
 * Sends reflection blur as the inherited float set keyed by kReflectionBlur, using every inherited
 * step unchanged.
 */
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionBlurActor : TextReflectionBaseActor
    {
        #region Constructor & Destructor

        public TextReflectionBlurActor()
            : base((int)TalretecReflectionBaseItemID.kReflectionBlur)
        {

        }

        #endregion
    }

}
