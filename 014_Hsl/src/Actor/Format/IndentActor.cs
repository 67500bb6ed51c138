/*
 * Declares indent and outdent actors whose behaviour comes entirely from HslActor.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class IndentActor : HslActor
    {
        public IndentActor()
        {
        }
    }

    class OutdentActor : HslActor
    {
    }
}
