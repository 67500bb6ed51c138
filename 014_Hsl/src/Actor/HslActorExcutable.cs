/*
 * Decides whether an actor's action should really run. For a previous-type command, a fixed set of
 * action ids is reported as not executable; every other id, and every other command type, is
 * reported as executable.
 */
using Talretec.Controls;


namespace Hsl.Actor
{
    /// <summary>
    ///  previous로 들어왔을때 추가적으로 액션을 안해도 되는 액터id를 제외시키는 클래스
    /// </summary>
    class HslActorExcutable
    {
        public static bool IsRealExcutive(RunEventArgs args, int actionId)
        {

            // Only previous-type commands are filtered. For any other command type the switch is
            // skipped, so true is returned even for the listed ids.
            if (CommandTypeUtil.IsPrevious(args.CommandType) == true)
            {
                switch (actionId)
                {
                    case 33437:
                    case 33438:
                    case 33937:
                    case 33938:
                    case 33939:
                    case 33940:
                    case 45458:
                    case 45460:
                    case 45461:
                    case 45463:
                    case 45558:
                    case 45567:
                    case 45568:
                    case 45569:
                    case 45682:
                    case 45768:
                        // Callers such as HslNumberEditableActor stop without executing anything
                        // when this returns false.
                        return false;
                    default:
                        break;
                }
            }

            return true;
        }
    }
}
