/*
 * Sends reflection transparency as a float set keyed by kReflectionTransparency. Unlike the glow
 * and shadow transparency actors, it keeps the base float layout.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextReflectionTransparencyActor : TextReflectionBaseActor
    {
        #region Constructor & Destructor

        public TextReflectionTransparencyActor()
            : base((int)TalretecReflectionBaseItemID.kReflectionTransparency)
        {

        }

        #endregion
    }

}
