/*
 * Executes the bound action with the given set, or with a new set keyed by ActionId when none is
 * given. The set is disposed afterwards in both cases, including a set passed in by the caller.
 */
using System;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextFillEmptyActor : HwordActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (set == null)
            {
                set = new TalretecParameterSet(ActionId);

            }

            bool isExecute = Action.Execute(set);
            set.Dispose();

            return isExecute;
        }
    }

}
