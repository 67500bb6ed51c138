/*
 * Declares a paragraph number toggle actor whose behaviour comes entirely from HslActor.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class ToggleParaNumberActor : HslActor
    {
    }
}
