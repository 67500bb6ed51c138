/*
 * Adds only an empty constructor to HwordActionFrameActor.
 */
namespace Hword.Actor.Shape
{
    class TextReflectionNoneActor : HwordActionFrameActor
    {
        #region Constructor & Destructor

        public TextReflectionNoneActor()
        {

        }

        #endregion
    }

}
